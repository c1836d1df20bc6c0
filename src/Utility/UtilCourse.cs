/*
 * Helpers for a course screen: the page arithmetic for a list whose first page holds up to 5 new
 * courses and whose later pages hold 8 history courses each, a reader for student registrations
 * from the first sheet of an Excel workbook, grid header labels, and a newest-first sort of
 * teacher courses. OpenExcel drives the import: it opens the workbook, has GetValidColumn locate
 * and check the header columns, then hands the column map to GetExcelData to read each data row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using LanriLor.Model;
using LanriLor.WebReference;
using TeacherCourse = LanriLor.Model.TeacherCourse;
 

namespace LanriLor.Utility
{
    public class UtilCourse
    {
        /// <summary>
        /// Has the same parameter list as a standard EventHandler, so matching click handlers can
        /// be used as this delegate.
        /// </summary>
        public delegate void CourseClick(object sender, EventArgs e);

        /// <summary>
        /// Zero-based, inclusive record positions for one page; EndIndex is already clamped to the
        /// last record.
        /// </summary>
        public struct IndexRange
        {
            public int StartIndex;
            public int EndIndex;
        }

        /// <summary>
        /// PageNumber is 1-based and PageCount is at least 1.
        /// </summary>
        public struct PageStatus
        {
            public int PageCount;
            public int PageNumber;
        }



        /// <summary>
        /// Page 1 covers records 0–4 and each later page covers 8 records, so a page's start is 5
        /// plus 8 per page after the second. Example with 20 records: page 3 starts at 5 + 1*8 =
        /// 13, its end of 20 is clamped to 19.
        /// </summary>
        public static IndexRange GetIndexRange(PageStatus pageStatus,
            int recordCount)
        {
            IndexRange indexRange;
            if (pageStatus.PageNumber == 1)
            {
                indexRange.StartIndex = 0;
                indexRange.EndIndex = 4;
            }
            else
            {
                indexRange.StartIndex = 5 + (pageStatus.PageNumber - 2) * 8;
                indexRange.EndIndex = indexRange.StartIndex + 7;
            }
            // When recordCount is 0, EndIndex becomes -1, so callers looping from StartIndex to
            // EndIndex read nothing.
            if (indexRange.EndIndex >= recordCount)
            {
                indexRange.EndIndex = recordCount - 1;
            }
            return indexRange;
        }
        /// <summary>
        /// 获取课程的列表页总页数；因为首页是新课列表，以后的页面是以后的历史课列表
        /// </summary>
        public static PageStatus GetPageStatus(int recordCount)
        {
            PageStatus pageStatus;
            pageStatus.PageNumber = 1;
            pageStatus.PageCount = 1;
            // Counts the records beyond the first page and divides them into pages of 8, rounding
            // up. Example: 20 records give temp 15, 15 / 8 = 1 and 15 % 8 = 7 adds one more, for 3
            // pages. Below 5 records temp is negative and the remainder is never positive, so the
            // count stays 1.
            int temp = recordCount - 5;
            pageStatus.PageCount += temp / 8;
            if (temp % 8 > 0)
            {
                pageStatus.PageCount += 1;
            }
            return pageStatus;
        }

        /// <summary>
        /// Each required header starts at 0 and is set to its 1-based column number when found; a
        /// second dictionary counts how often every header text appears.
        /// </summary>
        private Dictionary<string, int> GetValidColumn(Excel.Sheets sheets)
        {
            Dictionary<string, int> validColumn = new Dictionary<string, int>();
            validColumn.Add("手机号", 0);
            validColumn.Add("姓名", 0);
            validColumn.Add("性别", 0);
            Dictionary<string, int> tempValidColumn = new Dictionary<string, int>();

            Excel.Worksheet worksheet = (Excel.Worksheet)sheets.get_Item(1);
            int i = 1;
            Excel.Range range = (Excel.Range)worksheet.Cells[1, 1];
            string cellValue = range.Text.ToString().Trim();
            // The scan stops at the first blank header cell, so a required column placed after a
            // gap is not found.
            while (cellValue != string.Empty)
            {
                if (validColumn.ContainsKey(cellValue))
                {
                    validColumn[cellValue] = i;
                }
                if (tempValidColumn.ContainsKey(cellValue))
                {
                    tempValidColumn[cellValue]=tempValidColumn[cellValue]+1;
                }
                else
                {
                    tempValidColumn.Add(cellValue, 1);
                }
                ++i;
                range = (Excel.Range)worksheet.Cells[1, i];
                cellValue = range.Text.ToString().Trim();
            }
            // Every required header must appear exactly once in the scanned row; a missing or
            // repeated one shows the same error message and yields null.
            foreach (KeyValuePair<string, int> keyValuePair in validColumn)
            {
                if (!tempValidColumn.ContainsKey(keyValuePair.Key))
                {
                    MessageBox.Show("待导入的 Excel 文件格式错误！");
                    return null;
                }
                else
                {
                    if(tempValidColumn[keyValuePair.Key]>1)
                    {
                        MessageBox.Show("待导入的 Excel 文件格式错误！");
                        return null;
                    }
                }
            }
            return validColumn;
        }

        public List<StudentRegisterInfo> GetExcelData(Dictionary<string, int> validColumn, Excel.Workbook workbook)
        {
            Excel.Sheets sheets = workbook.Worksheets;
            Excel.Worksheet worksheet0 = (Excel.Worksheet)sheets.get_Item(1);

            // Row 1 is the header, so data is read from row 2 up to the used row count.
            int rowsint = worksheet0.UsedRange.Rows.Count; //得到行数  

            string cellValue;
            Excel.Range range;
            List<StudentRegisterInfo> studentRegisterInfoList = new List<StudentRegisterInfo>();
            for (int i = 2; i <= rowsint; ++i)
            {
                StudentRegisterInfo studentRegisterInfo = new StudentRegisterInfo();
                int k = validColumn["手机号"];
                range = (Excel.Range)worksheet0.Cells[i, k];
                // A cell with no value becomes an empty string; otherwise its displayed text is
                // taken, not the raw value. Blank rows are still added as entries with empty
                // fields.
                cellValue = range.Value2 == null ? string.Empty : range.Text.ToString();
                studentRegisterInfo.Tel = cellValue;

                k = validColumn["姓名"];
                range = (Excel.Range)worksheet0.Cells[i, k];
                cellValue = range.Value2 == null ? string.Empty : range.Text.ToString();
                studentRegisterInfo.Name = cellValue;

                k = validColumn["性别"];
                range = (Excel.Range)worksheet0.Cells[i, k];
                cellValue = range.Value2 == null ? string.Empty : range.Text.ToString();
                studentRegisterInfo.Sex = cellValue;
                studentRegisterInfoList.Add(studentRegisterInfo);
            }
            return studentRegisterInfoList;
        }

        /// <summary>
        /// Returns null after an error message when the header check fails or any exception is
        /// thrown; the finally block runs on every path, including the early returns.
        /// </summary>
        public List<StudentRegisterInfo> OpenExcel(string excelFilePath)
        {
            Excel.Application excelApp = new Excel.Application();
            Excel.Sheets sheets;
            Excel.Workbook workbook=null;
            // Stands in for every optional argument of the COM calls below.
            object m_objOpt = System.Reflection.Missing.Value;
            try
            {
                if (excelApp == null)
                {
                    return null;
                }
                //打开Excel文件
                workbook = excelApp.Workbooks.Open(excelFilePath, m_objOpt, m_objOpt, m_objOpt, m_objOpt, m_objOpt,
                            m_objOpt, m_objOpt, m_objOpt, m_objOpt, m_objOpt,
                            m_objOpt, m_objOpt, m_objOpt, m_objOpt);

                sheets = workbook.Worksheets;

                Excel.Worksheet worksheet = (Excel.Worksheet)sheets.get_Item(1);//读取第一张表  

                if (worksheet == null)
                {
                    return null;
                }

                int rowsint = worksheet.UsedRange.Rows.Count; //得到行数  
                int colint = worksheet.UsedRange.Columns.Count;  //得到列数  
                Dictionary<string, int> validColumn = GetValidColumn(sheets);
                if (validColumn == null)
                {
                    return null;
                }
                return GetExcelData(validColumn, workbook);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
            finally
            {
                //关闭Excel文件
                if (workbook != null)
                {
                    // The workbook is closed without saving, then the Excel process is quit and
                    // both COM wrappers are released so that no Excel instance stays running.
                    workbook.Close(false, m_objOpt, m_objOpt);
                    if (System.Runtime.InteropServices.Marshal.IsComObject(workbook)) System.Runtime.InteropServices.Marshal.ReleaseComObject(workbook);
                }
                workbook = null;
                if (excelApp != null)
                {
                    excelApp.Workbooks.Close();
                    excelApp.Quit();
                    if (System.Runtime.InteropServices.Marshal.IsComObject(excelApp)) System.Runtime.InteropServices.Marshal.ReleaseComObject(excelApp);
                }
                excelApp = null;
                // Collecting and waiting for finalizers lets any remaining runtime wrappers from
                // the cell reads release their COM references.
                GC.Collect();
                GC.WaitForPendingFinalizers();

            }
        }


        /// <summary>
        /// Only relabels headers; the named columns must already exist in the grid, for example
        /// through data binding.
        /// </summary>
        public void SetLessonsDataView(System.Windows.Forms.DataGridView dvLessons)
        {
            dvLessons.ReadOnly = true;
            dvLessons.Columns["Sequence"].HeaderText = "次序";
            dvLessons.Columns["LessonsDate"].HeaderText = "开课日期";
            dvLessons.Columns["LessonsTime"].HeaderText = "开课时间";
            dvLessons.Columns["LessonsHour"].HeaderText = "上课时数";
            dvLessons.Columns["Week"].HeaderText = string.Empty;
        }

        public void SetStudentDataView(System.Windows.Forms.DataGridView dvStudent)
        {
            dvStudent.Columns["Name"].HeaderText = "姓名";
            dvStudent.Columns["Tel"].HeaderText = "电话";
            dvStudent.Columns["Sex"].HeaderText = "性别";
        }

        public void SetLectureFileDataView(System.Windows.Forms.DataGridView dvLectureFile)
        {

        }

        /// <summary>
        /// 根据TeacherCourse中的开课时间对TeacherCourse列表按照开课时间逆序
        /// </summary>
        /// <param name="teacherCourseList">TeacherCourse列表</param>
        public static void OrderTeacherCourseDateTime(List<TeacherCourse> teacherCourseList)
        {
            // An in-place selection sort: each round finds the latest StartTime in the rest of the
            // list and swaps it into the round's position, giving descending order. Courses with
            // equal start times may change their relative order.
            for (int round = 0; round < teacherCourseList.Count - 1; round++)
            {
                int k = round;
                for (int i = round + 1; i < teacherCourseList.Count; ++i)
                {
                    if (teacherCourseList[i].StartTime > teacherCourseList[k].StartTime)
                    {
                        k = i;
                    }
                }
                if (round != k)
                {
                    TeacherCourse tempTeacherCourse = teacherCourseList[round];
                    teacherCourseList[round] = teacherCourseList[k];
                    teacherCourseList[k] = tempTeacherCourse;
                }
            }
        }
    }
}
