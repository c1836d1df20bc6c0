/*
 * Builds and manages two lists of rows on a course-editing screen, each inside a Panel passed in
 * by the caller. The student list has rows with a phone box, a name box, male and female buttons,
 * and a delete button. The courseware list has rows with a name box, a description box, an
 * upload-time label and a delete button. Rows are created in code and stacked 41 pixels apart,
 * with 1-pixel divider panels between them. Deleting a row hides it and moves it into a recovery
 * pool, and later additions reuse pooled rows before creating new controls, which keep the Panel
 * they were first created on. Rows arrive from manual adds, an Excel import, StudentInfo lists,
 * upload results or saved course data; callers validate them with CheckStudent and
 * CheckCourseware, then read them back in list order as web-service objects.
 */
using System;
using System.Windows.Forms;
using LanriLor.UI.Teacher;
using System.Collections.Generic;
using LanriLor.Model;
using System.Drawing;
using LanriLor.WebReference;
using LanriLor.UI.Student;
using LanriLor.UI;

namespace LanriLor.Utility
{
    /// <summary>
    /// Holds all row state in the two private pools below. The Create methods subscribe this
    /// instance's own handlers to every control, so clicks and deletes act on the lists of the
    /// instance that built the row.
    /// </summary>
    public class UtilEditCourse
    {
        #region 成员
        /// <summary>
        /// 学生界面控件
        /// </summary>
        private class StudentControl
        {
            /// <summary>
            /// 联系方式控件
            /// </summary>
            public TextBox Tel;
            /// <summary>
            /// 姓名控件
            /// </summary>
            public TextBox Name;
            /// <summary>
            /// 男控件
            /// </summary>
            public Button Man;
            /// <summary>
            /// 女控件
            /// </summary>
            public Button Woman;
            /// <summary>
            /// 删除按钮
            /// </summary>
            public Button Delete;
            /// <summary>
            /// 性别
            /// </summary>
            public string Sex;
        }

        /// <summary>
        /// Pool for student rows. ControlList holds the visible rows, stacked on screen in list
        /// order. RecoveryControlList holds hidden rows waiting to be reused. IntervalList holds
        /// the divider panels, where divider i belongs between row i and row i+1.
        /// </summary>
        private class Student
        {
            /// <summary>
            /// 正在使用的控件集合
            /// </summary>
            public List<StudentControl> ControlList = new List<StudentControl>();
            /// <summary>
            /// 存储可以使用控件的集合
            /// </summary>
            public List<StudentControl> RecoveryControlList = new List<StudentControl>();
            /// <summary>
            /// 行间隔线
            /// </summary>
            public List<Panel> IntervalList = new List<Panel>();
        }

        /// <summary>
        /// 课件行
        /// </summary>
        private class CoursewareControl
        {
            /// <summary>
            /// 课件ID或临时的编号
            /// </summary>
            public int Id;
            /// <summary>
            /// 名称控件
            /// </summary>
            public TextBox Name;
            /// <summary>
            /// 说明控件
            /// </summary>
            public TextBox Content;
            /// <summary>
            /// 上传时间控件
            /// </summary>
            public Label UploadTime;
            /// <summary>
            /// 页数
            /// </summary>
            public int PageCount;
            /// <summary>
            /// 删除按钮
            /// </summary>
            public Button Delete;
        }

        /// <summary>
        /// The same three-list pool for courseware rows. Dividers stay in IntervalList after
        /// deletes, and the relayout in CoursewareDeleteClick shows or hides them.
        /// </summary>
        private class Courseware
        {
            /// <summary>
            /// 正在使用的控件集合
            /// </summary>
            public List<CoursewareControl> ControlList = new List<CoursewareControl>();
            /// <summary>
            /// 存储可以使用控件的集合
            /// </summary>
            public List<CoursewareControl> RecoveryControlList = new List<CoursewareControl>();
            /// <summary>
            /// 行间隔线
            /// </summary>
            public List<Panel> IntervalList = new List<Panel>();
        }

        /// <summary>
        /// 课程基础数据
        /// </summary>
        public class BaseData
        {
            /// <summary>
            /// 教师课程ID
            /// </summary>
            public int TeacherCourseId;
            /// <summary>
            /// 开课状态
            /// </summary>
            public bool IsOpen;
            /// <summary>
            /// 年级ID
            /// </summary>
            public int GradeId;
            /// <summary>
            /// 课程ID
            /// </summary>
            public int CourseId;
            /// <summary>
            /// 课程性质
            /// </summary>
            public int CourseNatureId;
            /// <summary>
            /// 授课语言
            /// </summary>
            public int TeachingLanguageId;
            /// <summary>
            /// 课程性质标识集合
            /// </summary>
            public List<Label> CourseNatureList = new List<Label>();
            /// <summary>
            /// 授课语言标识集合
            /// </summary>
            public List<Label> TeachingLanguageList = new List<Label>();
            /// <summary>
            /// 选项按钮集合
            /// </summary>
            public List<Label> CourseLabelList = new List<Label>();
        }

        /// <summary>
        /// Shared by UploadEnd, SetCourseware, CoursewareDeleteClick, GetCoursewareInfo,
        /// GetCoursewareCount and CheckCourseware, all of which treat ControlList as the current
        /// courseware set.
        /// </summary>
        private Courseware _courseware = new Courseware();
        /// <summary>
        /// Shared by every student method. GetStudentInfo and CheckStudent read only ControlList,
        /// so hidden rows parked in RecoveryControlList never reach their results.
        /// </summary>
        private Student _student = new Student();
        #endregion
        #region public方法
        /// <summary>
        /// 初始Combobox的选择
        /// </summary>
        /// <param name="itemId"></param>
        /// <param name="button"></param>
        /// <param name="itemList"></param>
        public void InitItemSelect(int itemId, Button button, List<ComboBoxItem> itemList)
        {
            // Scans in list order and stops at the first item whose Value equals itemId. If
            // nothing matches, the button keeps the text it already had.
            foreach (var item in itemList)
            {
                if (item.Value == itemId)
                {
                    button.Text = item.Text;
                    break;
                }
            }

        }
        #endregion

        #region 事件
        #region 学生
        /// <summary>
        /// 文本框的Enter事件
        /// </summary>
        private void TextBoxEnter(object sender, EventArgs e)
        {
            // Sets the focus color. TextBoxLeave restores (64,64,72), the BackColor every text box
            // gets when it is created, so the pair toggles between exactly these two colors.
            TextBox textBox = (TextBox)sender;
            textBox.BackColor = Color.FromArgb(50, 52, 60);
        }

        /// <summary>
        /// 文本框的Leave事件
        /// </summary>
        private void TextBoxLeave(object sender, EventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            textBox.BackColor = Color.FromArgb(64, 64, 72);
        }

        /// <summary>
        /// 文本框的KeyPress事件
        /// </summary>
        private void TextBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            // Attached only to Tel boxes in CreateStudentControl; Name boxes get no key filter.
            ControlUtility.justAllowNumber(e);
        }

        /// <summary>
        /// 男按钮Click事件
        /// </summary>
        private void ManClick(object sender, EventArgs e)
        {
            Button manButton = (Button)sender;
            // CreateStudentControl set each button's Tag to its owning StudentControl, which is
            // how a click finds its row without searching ControlList.
            StudentControl studentConntrol = (StudentControl)manButton.Tag;
            studentConntrol.Woman.BackgroundImage = Properties.Resources.Login_NoChoice;
            studentConntrol.Man.BackgroundImage = Properties.Resources.Login_Choice;
            // GetStudentInfo sends Sex, so the images and this string are switched together to
            // keep the display and the data in step.
            studentConntrol.Sex = "男";
        }

        /// <summary>
        /// 女按钮Click事件
        /// </summary>
        private void WomanClick(object sender, EventArgs e)
        {
            Button womanButton = (Button)sender;
            // Mirror of ManClick: the selected image moves to Woman and Sex becomes "女".
            StudentControl studentConntrol = (StudentControl)womanButton.Tag;
            studentConntrol.Woman.BackgroundImage = Properties.Resources.Login_Choice;
            studentConntrol.Man.BackgroundImage = Properties.Resources.Login_NoChoice;
            studentConntrol.Sex = "女";
        }

        /// <summary>
        /// 删除按钮Click事件
        /// </summary>
        private void StudentDeleteClick(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            StudentControl studentConntrol = (StudentControl)button.Tag;
            // The row is hidden and parked at Top 0 rather than disposed, so AddStudent, the list
            // overload and LoadStudent can bring it back through GetStudentControl.
            studentConntrol.Tel.Visible = false;
            studentConntrol.Tel.Top = 0;
            studentConntrol.Name.Visible = false;
            studentConntrol.Name.Top = 0;
            studentConntrol.Man.Visible = false;
            studentConntrol.Man.Top = 0;
            studentConntrol.Woman.Visible = false;
            studentConntrol.Woman.Top = 0;
            studentConntrol.Delete.Visible = false;
            studentConntrol.Delete.Top = 0;
            int startIndex = 0;
            //切换控制集合
            if (_student.ControlList.Contains(studentConntrol))
            {
                // startIndex is the removed row's position. After Remove, the rows that were below
                // it begin at that same index, so the loop below moves exactly those rows.
                startIndex = _student.ControlList.IndexOf(studentConntrol);
                _student.ControlList.Remove(studentConntrol);
                _student.RecoveryControlList.Add(studentConntrol);
            }
            else
            {
                // By this point the row is already hidden. On this path it is not moved between
                // lists and no other row is shifted.
                MessageBox.Show("数据异常！");
                return;
            }
            // Worked example: rows sit at Top 9, 50 and 91. Deleting the middle one gives
            // startIndex 1, and the last row moves from 91 up to 50, closing the 41-pixel gap.
            for (int index = startIndex; index < _student.ControlList.Count; index++)
            {
                _student.ControlList[index].Tel.Top -= 41;
                _student.ControlList[index].Name.Top -= 41;
                _student.ControlList[index].Man.Top -= 41;
                _student.ControlList[index].Woman.Top -= 41;
                _student.ControlList[index].Delete.Top -= 41;
            }
            //请楚最后一根线
            if (_student.IntervalList.Count > 0)
            {
                // One fewer row needs one fewer divider, so the last entry is hidden and dropped
                // from the list, though the Panel stays a hidden child of the list panel. Earlier
                // dividers keep their Tops, which still fall between the shifted rows (40 in the
                // example above).
                _student.IntervalList[_student.IntervalList.Count - 1].Visible = false;
                _student.IntervalList.RemoveAt(_student.IntervalList.Count - 1);
            }
        }

        /// <summary>
        /// 增加一个学生
        /// </summary>
        public void AddStudent(Panel plStudentList)
        {
            StudentControl studentConttrol;
            //在集合中寻找控件
            if (_student.RecoveryControlList.Count > 0)
            {
                // A recovered row comes back visible with both texts cleared. Otherwise a fresh
                // row is created on plStudentList.
                studentConttrol = GetStudentControl();
            }
            else
            {
                studentConttrol = CreateStudentControl(plStudentList);
            }
            // New rows default to male, setting the Man image and the Sex string together.
            studentConttrol.Woman.BackgroundImage = Properties.Resources.Login_NoChoice;
            studentConttrol.Man.BackgroundImage = Properties.Resources.Login_Choice;
            studentConttrol.Sex = "男";
            _student.ControlList.Add(studentConttrol);
            //控制分割线的数量
            if (_student.ControlList.Count - 1 > _student.IntervalList.Count)
            {
                // A divider is created only when rows would outnumber dividers by two or more,
                // keeping at least Count - 1 of them. Dividers left from earlier adds or loads are
                // reused instead. The new divider is 20 pixels narrower than the panel.
                Panel panelInterval = new Panel();
                panelInterval.BackColor = Color.FromArgb(116, 116, 116);
                panelInterval.Height = 1;
                panelInterval.Width = plStudentList.Width - 20;
                panelInterval.Parent = plStudentList;
                _student.IntervalList.Add(panelInterval);
            }
            // location is where the new row's 41-pixel slot starts. It stays 0 for the first row,
            // so that row's controls land at Top 9.
            int location = 0;
            //设置上一个分割线的位置和可视状态
            if (_student.ControlList.Count > 1)
            {
                // Worked example: if the previous row's Name is at Top 50, location becomes 82,
                // the divider under that row goes to 81 and this row's controls go to 91. This
                // keeps rows 41 pixels apart (9, 50, 91, ...).
                location = _student.ControlList[_student.ControlList.Count - 2].Name.Top + 32;
                // Index Count - 2 is the divider between the previous row and this one. The
                // divider check above guarantees that this index exists.
                _student.IntervalList[_student.ControlList.Count - 2].Top = location - 1;
                _student.IntervalList[_student.ControlList.Count - 2].Visible = true;
            }
            //位置的偏移
            studentConttrol.Tel.Top = location + 9;
            studentConttrol.Name.Top = location + 9;
            studentConttrol.Man.Top = location + 9;
            studentConttrol.Woman.Top = location + 9;
            studentConttrol.Delete.Top = location + 9;
            // Scrolls to the bottom so the new row is in view. PerformLayout then lays out the
            // panel again after the Top changes.
            plStudentList.VerticalScroll.Value = plStudentList.VerticalScroll.Maximum;
            plStudentList.PerformLayout();
        }

        /// <summary>
        /// 自动继续学生列表
        /// </summary>
        public void AddStudent(Panel plStudentList, List<StudentInfo> studentinfolist)
        {
            // Adds a batch of StudentInfo as rows, skipping any entry whose Tel exactly equals an
            // existing row's Tel text. Placement follows the same rules as the single-row
            // overload.
            foreach (StudentInfo info in studentinfolist)
            {
                bool isHave = false;
                foreach (StudentControl control in _student.ControlList)
                {
                    // Each new row's Tel.Text is filled in before the next entry is checked, so a
                    // phone number repeated inside studentinfolist is also added only once.
                    if (info.Tel == control.Tel.Text)
                    {
                        isHave = true;
                        break;
                    }
                }
                if (isHave == true)
                {
                    continue;
                }

                StudentControl studentConttrol;
                //在集合中寻找控件
                if (_student.RecoveryControlList.Count > 0)
                {
                    studentConttrol = GetStudentControl();
                }
                else
                {
                    studentConttrol = CreateStudentControl(plStudentList);
                }
                // Sex keeps the incoming value as it is. Any value other than "男" shows the Woman
                // button as selected.
                studentConttrol.Sex = info.Sex;
                if ("男".Equals(info.Sex))
                {
                    studentConttrol.Woman.BackgroundImage = Properties.Resources.Login_NoChoice;
                    studentConttrol.Man.BackgroundImage = Properties.Resources.Login_Choice;
                }
                else
                {
                    studentConttrol.Man.BackgroundImage = Properties.Resources.Login_NoChoice;
                    studentConttrol.Woman.BackgroundImage = Properties.Resources.Login_Choice;
                }
                _student.ControlList.Add(studentConttrol);
                //控制分割线的数量
                if (_student.ControlList.Count - 1 > _student.IntervalList.Count)
                {
                    Panel panelInterval = new Panel();
                    panelInterval.BackColor = Color.FromArgb(116, 116, 116);
                    panelInterval.Height = 1;
                    panelInterval.Width = plStudentList.Width - 20;
                    panelInterval.Parent = plStudentList;
                    _student.IntervalList.Add(panelInterval);
                }
                int location = 0;
                //设置上一个分割线的位置和可视状态
                if (_student.ControlList.Count > 1)
                {
                    // Each entry lands 41 pixels below the previous row's Name, as in the
                    // single-row overload, because location is taken from that row's Top.
                    location = _student.ControlList[_student.ControlList.Count - 2].Name.Top + 32;
                    _student.IntervalList[_student.ControlList.Count - 2].Top = location - 1;
                    _student.IntervalList[_student.ControlList.Count - 2].Visible = true;
                }
                studentConttrol.Name.Text = info.Name;
                studentConttrol.Tel.Text = info.Tel;

                //位置的偏移
                studentConttrol.Tel.Top = location + 9;
                studentConttrol.Name.Top = location + 9;
                studentConttrol.Man.Top = location + 9;
                studentConttrol.Woman.Top = location + 9;
                studentConttrol.Delete.Top = location + 9;
            }
            // Scrolling and layout run once after the whole batch instead of once per row.
            plStudentList.VerticalScroll.Value = plStudentList.VerticalScroll.Maximum;
            plStudentList.PerformLayout();
        }

        /// <summary>
        /// 加载Excel导入上课学生
        /// </summary>
        public void LoadStudent(OpenFileDialog openExcel, Panel plStudentList)
        {
            // Cancelling the dialog leaves the current rows untouched.
            if (openExcel.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            //获取基础数据
            UtilCourse uitlCourse = new UtilCourse();
            // A null result returns silently with no message, and an empty list shows a message.
            // In both cases the existing rows stay on screen, because nothing has been hidden yet.
            List<WebReference.StudentRegisterInfo> studentList = uitlCourse.OpenExcel(openExcel.FileName);
            if (studentList == null)
            {
                return;
            }
            if (studentList.Count == 0)
            {
                MessageBox.Show("未找到导入的学生资料！");
                return;
            }
            //隐藏现有的学生资料控件
            foreach (Panel control in _student.IntervalList)
            {
                // The import replaces the whole list. Every divider is hidden and parked at Top 0,
                // and only those needed between imported rows are shown again below.
                control.Visible = false;
                control.Top = 0;
            }
            // Current rows are appended to RecoveryControlList in list order, behind any rows
            // already waiting there. The loop below reuses them first-in, first-out through
            // GetStudentControl before it creates any new control.
            foreach (var item in _student.ControlList)
            {
                item.Tel.Visible = false;
                item.Tel.Top = 0;
                item.Name.Visible = false;
                item.Name.Top = 0;
                item.Man.Visible = false;
                item.Man.Top = 0;
                item.Woman.Visible = false;
                item.Woman.Top = 0;
                item.Delete.Visible = false;
                item.Delete.Top = 0;
                _student.RecoveryControlList.Add(item);
            }
            _student.ControlList.Clear();
            //设置分割线
            if (studentList.Count - 1 > _student.IntervalList.Count)
            {
                // Tops dividers up to Count - 1. For example, 5 students with 2 existing dividers
                // gives addNum = 5 - 2 - 1 = 2, for 4 in total. Surplus dividers from a longer
                // earlier list stay hidden.
                int addNum = studentList.Count - _student.IntervalList.Count - 1;
                for (int k = 0; k < addNum; k++)
                {
                    Panel panelInterval = new Panel();
                    panelInterval.BackColor = Color.FromArgb(116, 116, 116);
                    panelInterval.Height = 1;
                    panelInterval.Width = plStudentList.Width - 20;
                    panelInterval.Parent = plStudentList;
                    _student.IntervalList.Add(panelInterval);
                }
            }
            //循环取值
            StudentControl studentConttrol;
            // top is the current row's slot start and tj its index. Row i ends at Top 41*i+9 and
            // divider i at 41*(i+1)-1, e.g. 40, 81, 122.
            int top = 0;
            int tj = 0;
            foreach (var item in studentList)
            {
                if (_student.RecoveryControlList.Count == 0)
                {
                    studentConttrol = CreateStudentControl(plStudentList);
                }
                else
                {
                    studentConttrol = GetStudentControl();
                }
                studentConttrol.Tel.Text = item.Tel;
                studentConttrol.Name.Text = item.Name;
                // Any Sex other than "女", including null, is stored and shown as "男".
                if (item.Sex == "女")
                {
                    studentConttrol.Woman.BackgroundImage = LanriLor.Properties.Resources.Login_Choice;
                    studentConttrol.Man.BackgroundImage = LanriLor.Properties.Resources.Login_NoChoice;
                    studentConttrol.Sex = "女";
                }
                else
                {
                    studentConttrol.Woman.BackgroundImage = LanriLor.Properties.Resources.Login_NoChoice;
                    studentConttrol.Man.BackgroundImage = LanriLor.Properties.Resources.Login_Choice;
                    studentConttrol.Sex = "男";
                }

                studentConttrol.Tel.Top = top + 9;
                studentConttrol.Name.Top = top + 9;
                studentConttrol.Man.Top = top + 9;
                studentConttrol.Woman.Top = top + 9;
                studentConttrol.Delete.Top = top + 9;
                studentConttrol.Tel.Visible = true;
                studentConttrol.Name.Visible = true;
                studentConttrol.Man.Visible = true;
                studentConttrol.Woman.Visible = true;
                studentConttrol.Delete.Visible = true;
                _student.ControlList.Add(studentConttrol);
                top += 41;
                // The last row gets no divider below it, so only dividers 0 to Count-2 are shown.
                if (tj < studentList.Count - 1)
                {
                    _student.IntervalList[tj].Top = top - 1;
                    _student.IntervalList[tj].Visible = true;
                }
                tj++;
            }
        }
        #region 验证
        /// <summary>
        /// 检查学生控件
        /// </summary>
        public bool CheckStudent()
        {

            // Rows are checked in list order. The first failure shows one message and returns
            // false, so only one problem is reported per call.
            if (_student.ControlList.Count == 0)
            {
                MessageBox.Show("请输入上课的学生");
                return false;
            }
            string tel;
            foreach (var item in _student.ControlList)
            {
                tel = item.Tel.Text.Trim();
                if (tel == string.Empty)
                {
                    MessageBox.Show("请输入手机号！");
                    return false;
                }
                // Tel is trimmed first. Together with MaxLength 11 on the Tel box, a typed number
                // passes only when it is exactly 11 characters long.
                if (tel.Length < 11)
                {
                    MessageBox.Show("请输入完整的手机号！");
                    return false;
                }
                // Name only has to be non-blank after trimming; typing is capped by MaxLength 16
                // on the box.
                if (item.Name.Text.Trim() == string.Empty)
                {
                    MessageBox.Show("请输入姓名！");
                    return false;
                }
            }
            return true;
        }
        #endregion

        /// <summary>
        /// 获取学生信息
        /// </summary>
        public WebReference.StudentRegisterInfo[] GetStudentInfo()
        {
            // Builds one StudentRegisterInfo per row in ControlList order, top to bottom. Tel and
            // Name are trimmed, and Sex is passed as last set by the click handlers or loaders.
            // Pooled hidden rows are not included.
            var result = new List<WebReference.StudentRegisterInfo>();
            WebReference.StudentRegisterInfo info;
            foreach (var item in _student.ControlList)
            {
                info = new StudentRegisterInfo();
                info.Tel = item.Tel.Text.Trim();
                info.Name = item.Name.Text.Trim();
                info.Sex = item.Sex;
                result.Add(info);
            }
            return result.ToArray();
        }
        #endregion

        #region 课件
        #region 按钮
        /// <summary>
        /// 创建学生控件
        /// </summary>
        private StudentControl CreateStudentControl(Panel plStudentList)
        {
            // Builds a full row on plStudentList with columns at Left 23, 283, 528, 602 and 720.
            // New controls start visible at Top 0, so every caller sets Top right after.
            StudentControl studentConttrol = new StudentControl();
            //联系方式
            studentConttrol.Tel = new TextBox();
            studentConttrol.Tel.BackColor = Color.FromArgb(64, 64, 72);
            studentConttrol.Tel.ForeColor = Color.White;
            studentConttrol.Tel.Enter += TextBoxEnter;
            studentConttrol.Tel.Leave += TextBoxLeave;
            // Only Tel gets the KeyPress filter. Its MaxLength of 11 matches the length
            // CheckStudent requires.
            studentConttrol.Tel.KeyPress += TextBoxKeyPress;
            studentConttrol.Tel.Width = 150;
            studentConttrol.Tel.MaxLength = 11;
            studentConttrol.Tel.BorderStyle = BorderStyle.FixedSingle;
            studentConttrol.Tel.Left = 23;
            studentConttrol.Tel.Parent = plStudentList;
            studentConttrol.Tel.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));

            //姓名
            studentConttrol.Name = new TextBox();
            studentConttrol.Name.BackColor = Color.FromArgb(64, 64, 72);
            studentConttrol.Name.ForeColor = Color.White;
            studentConttrol.Name.Enter += TextBoxEnter;
            studentConttrol.Name.Leave += TextBoxLeave;
            studentConttrol.Name.Width = 128;
            studentConttrol.Name.BorderStyle = BorderStyle.FixedSingle;
            studentConttrol.Name.Left = 283;
            studentConttrol.Name.MaxLength = 16;
            studentConttrol.Name.Parent = plStudentList;
            studentConttrol.Name.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            ControlUtility.SetLengthLimit(studentConttrol.Name);

            //男
            studentConttrol.Man = new Button();
            studentConttrol.Man.BackColor = Color.FromArgb(64, 64, 72);
            studentConttrol.Man.BackgroundImageLayout = ImageLayout.None;
            studentConttrol.Man.FlatAppearance.BorderSize = 0;
            studentConttrol.Man.FlatStyle = FlatStyle.Flat;
            studentConttrol.Man.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            studentConttrol.Man.ForeColor = Color.White;
            studentConttrol.Man.Left = 528;
            studentConttrol.Man.Parent = plStudentList;
            studentConttrol.Man.TextAlign = ContentAlignment.MiddleRight;
            studentConttrol.Man.Size = new Size(47, 22);
            studentConttrol.Man.Text = "男";
            studentConttrol.Man.Click += ManClick;
            // Each button's Tag points back to its StudentControl. ManClick, WomanClick and
            // StudentDeleteClick rely on this to find the row from sender.
            studentConttrol.Man.Tag = studentConttrol;

            //女
            studentConttrol.Woman = new Button();
            studentConttrol.Woman.BackColor = Color.FromArgb(64, 64, 72);
            studentConttrol.Woman.BackgroundImageLayout = ImageLayout.None;
            studentConttrol.Woman.FlatAppearance.BorderSize = 0;
            studentConttrol.Woman.FlatStyle = FlatStyle.Flat;
            studentConttrol.Woman.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            studentConttrol.Woman.ForeColor = Color.White;
            studentConttrol.Woman.Left = 602;
            studentConttrol.Woman.Parent = plStudentList;
            studentConttrol.Woman.TextAlign = ContentAlignment.MiddleRight;
            studentConttrol.Woman.Size = new Size(47, 22);
            studentConttrol.Woman.Text = "女";
            studentConttrol.Woman.Click += WomanClick;
            studentConttrol.Woman.Tag = studentConttrol;

            //删除
            studentConttrol.Delete = new Button();
            studentConttrol.Delete.BackgroundImage = LanriLor.Properties.Resources.CourseEdit_Delete;
            studentConttrol.Delete.BackColor = Color.FromArgb(64, 64, 72);
            studentConttrol.Delete.BackgroundImageLayout = ImageLayout.None;
            studentConttrol.Delete.FlatAppearance.BorderSize = 0;
            studentConttrol.Delete.FlatStyle = FlatStyle.Flat;
            studentConttrol.Delete.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            studentConttrol.Delete.ForeColor = Color.White;
            studentConttrol.Delete.Left = 720;
            studentConttrol.Delete.Parent = plStudentList;
            studentConttrol.Delete.TextAlign = ContentAlignment.MiddleRight;
            studentConttrol.Delete.Size = new Size(57, 23);
            studentConttrol.Delete.Text = "删除";
            studentConttrol.Delete.Click += StudentDeleteClick;
            studentConttrol.Delete.Tag = studentConttrol;
            return studentConttrol;
        }

        /// <summary>
        /// 获取学生控件
        /// </summary>
        private StudentControl GetStudentControl()
        {
            // Precondition: RecoveryControlList is non-empty, otherwise the [0] index throws. All
            // three callers check Count first. This takes the oldest parked row, shows it again
            // and clears both texts; Sex, images and Top are left for the caller to set.
            StudentControl studentConttrol = _student.RecoveryControlList[0];
            _student.RecoveryControlList.Remove(studentConttrol);
            studentConttrol.Tel.Visible = true;
            studentConttrol.Name.Visible = true;
            studentConttrol.Man.Visible = true;
            studentConttrol.Woman.Visible = true;
            studentConttrol.Delete.Visible = true;
            studentConttrol.Tel.Text = string.Empty;
            studentConttrol.Name.Text = string.Empty;
            return studentConttrol;
        }

        /// <summary>
        /// 删除按钮Click事件
        /// </summary>
        private void CoursewareDeleteClick(object sender, EventArgs e)
        {
            Button deleteButton = (Button)sender;
            // Same Tag lookup as for student rows: the button's Tag is its CoursewareControl.
            CoursewareControl coursewareControl = (CoursewareControl)deleteButton.Tag;
            coursewareControl.Name.Visible = false;
            coursewareControl.Name.Top = 0;
            coursewareControl.Content.Visible = false;
            coursewareControl.Content.Top = 0;
            coursewareControl.UploadTime.Visible = false;
            coursewareControl.UploadTime.Top = 0;
            coursewareControl.Delete.Visible = false;
            coursewareControl.Delete.Top = 0;
            // Unlike the student delete, the whole remaining list is laid out again from scratch
            // below, instead of only shifting the rows that followed.
            _courseware.ControlList.Remove(coursewareControl);
            _courseware.RecoveryControlList.Add(coursewareControl);
            //定位循环
            foreach (var item in _courseware.IntervalList)
            {
                // All dividers are hidden first, so any beyond the new Count - 1 stay hidden after
                // the list shrinks.
                item.Top = 0;
                item.Visible = false;
            }
            // Row i goes to Top 41*i+9, UploadTime to 41*i+12 and divider i to 41*(i+1). For
            // example, with two rows left the Names are at 9 and 50 and divider 0 is at 41.
            int top = 0;
            int number = 0;
            foreach (var item in _courseware.ControlList)
            {
                item.Name.Top = top + 9;
                item.Content.Top = top + 9;
                item.UploadTime.Top = top + 12;
                item.Delete.Top = top + 9;
                top += 41;
                if (number < _courseware.ControlList.Count - 1)
                {
                    _courseware.IntervalList[number].Top = top;
                    _courseware.IntervalList[number].Visible = true;
                }
                number++;
            }
        }

        /// <summary>
        /// 创建课件控件
        /// </summary>
        private CoursewareControl CreateCoursewareControl(Panel plCoursewareList)
        {
            // Builds a courseware row on plCoursewareList with Name at Left 30, Content at 260,
            // the UploadTime label at 712 and Delete at 957. The caller sets Top, Id and PageCount
            // afterwards.
            CoursewareControl coursewareControl = new CoursewareControl();
            //名称
            coursewareControl.Name = new TextBox();
            coursewareControl.Name.BackColor = Color.FromArgb(64, 64, 72);
            coursewareControl.Name.ForeColor = Color.FromArgb(244, 244, 244);
            // Shares the student focus handlers, which toggle between the (64,64,72) set here and
            // the lighter focus color.
            coursewareControl.Name.Enter += TextBoxEnter;
            coursewareControl.Name.Leave += TextBoxLeave;
            coursewareControl.Name.Width = 220;
            coursewareControl.Name.BorderStyle = BorderStyle.None;
            coursewareControl.Name.Left = 30;
            coursewareControl.Name.Parent = plCoursewareList;
            coursewareControl.Name.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));

            //说明
            coursewareControl.Content = new TextBox();
            coursewareControl.Content.BackColor = Color.FromArgb(64, 64, 72);
            coursewareControl.Content.ForeColor = Color.FromArgb(244, 244, 244);
            coursewareControl.Content.Enter += TextBoxEnter;
            coursewareControl.Content.Leave += TextBoxLeave;
            coursewareControl.Content.Width = 420;
            coursewareControl.Content.BorderStyle = BorderStyle.None;
            coursewareControl.Content.Left = 260;
            coursewareControl.Content.Parent = plCoursewareList;
            coursewareControl.Content.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));

            //上传时间
            coursewareControl.UploadTime = new Label();
            // AutoSize lets the label fit the formatted time text that is set later.
            coursewareControl.UploadTime.AutoSize = true;
            coursewareControl.UploadTime.BackColor = Color.FromArgb(51, 51, 59);
            coursewareControl.UploadTime.ForeColor = Color.FromArgb(244, 244, 244);
            coursewareControl.UploadTime.Left = 712;
            coursewareControl.UploadTime.Parent = plCoursewareList;
            coursewareControl.UploadTime.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));

            //删除按钮
            coursewareControl.Delete = new Button();
            coursewareControl.Delete.Image = global::LanriLor.Properties.Resources.CourseEdit_Delete;
            coursewareControl.Delete.ImageAlign = ContentAlignment.MiddleLeft;
            coursewareControl.Delete.BackColor = Color.FromArgb(51, 51, 59);
            coursewareControl.Delete.FlatAppearance.BorderSize = 0;
            coursewareControl.Delete.FlatStyle = FlatStyle.Flat;
            coursewareControl.Delete.Font = new Font("微软雅黑", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            coursewareControl.Delete.ForeColor = Color.White;
            coursewareControl.Delete.Left = 957;
            coursewareControl.Delete.Parent = plCoursewareList;
            coursewareControl.Delete.TextAlign = ContentAlignment.MiddleRight;
            coursewareControl.Delete.Size = new Size(63, 28);
            coursewareControl.Delete.Text = "删除";
            coursewareControl.Delete.Click += CoursewareDeleteClick;
            // Tag back-reference used by CoursewareDeleteClick to find this row.
            coursewareControl.Delete.Tag = coursewareControl;
            return coursewareControl;
        }

        /// <summary>
        /// 获取课件控件
        /// </summary>
        private CoursewareControl GetCoursewareControl()
        {
            // Same precondition as GetStudentControl: UploadEnd calls this only when the pool is
            // non-empty. Both text boxes are cleared, so a reused row starts with no description,
            // just like a new one.
            CoursewareControl coursewareControl = _courseware.RecoveryControlList[0];
            _courseware.RecoveryControlList.Remove(coursewareControl);
            coursewareControl.Name.Visible = true;
            coursewareControl.Content.Visible = true;
            coursewareControl.Content.Text = string.Empty;
            coursewareControl.UploadTime.Visible = true;
            coursewareControl.Delete.Visible = true;
            coursewareControl.Name.Text = string.Empty;
            return coursewareControl;
        }
        #endregion

        /// <summary>
        /// 课件上传结束
        /// </summary>
        public void UploadEnd(UploadResult result, Panel plCoursewareList)
        {
            #region 创建控件
            // Each upload adds one row at the bottom. Id, name, time and page count come from
            // result.Model, and Content starts empty, so CheckCourseware fails until the user
            // fills it in.
            CoursewareControl coursewareControl;
            if (_courseware.RecoveryControlList.Count > 0)
            {
                coursewareControl = GetCoursewareControl();
            }
            else
            {
                coursewareControl = CreateCoursewareControl(plCoursewareList);
            }
            // The Id from the upload result is what GetCoursewareInfo later returns as
            // CoursewareId.
            coursewareControl.Id = result.Model.CoursewareId;
            coursewareControl.Name.Text = result.Model.Name;

            // SetCourseware uses the same format string, so uploaded and loaded rows show time
            // alike.
            coursewareControl.UploadTime.Text = result.Model.UploadTime.ToString("yyyy-MM-dd HH:mm");
            coursewareControl.PageCount = result.Model.PageCount;
            _courseware.ControlList.Add(coursewareControl);
            //控制分割线的数量
            if (_courseware.ControlList.Count - 1 > _courseware.IntervalList.Count)
            {
                // Same rule as the student list: a divider is added only when fewer than Count - 1
                // exist. Dividers kept hidden after deletes are reused first.
                Panel panelInterval = new Panel();
                panelInterval.BackColor = Color.FromArgb(116, 116, 116);
                panelInterval.Height = 1;
                panelInterval.Width = plCoursewareList.Width;
                panelInterval.Parent = plCoursewareList;
                _courseware.IntervalList.Add(panelInterval);
            }
            // The slot start comes from the row count, not from the previous row's Top. The third
            // row gets (3 - 1) * 41 = 82, the divider above it goes to 81 and its text boxes to
            // 91.
            int location = (_courseware.ControlList.Count - 1) * 41;
            //设置上一个分割线的位置和可视状态
            if (_courseware.ControlList.Count > 1)
            {
                _courseware.IntervalList[_courseware.ControlList.Count - 2].Top = location - 1;
                _courseware.IntervalList[_courseware.ControlList.Count - 2].Visible = true;
            }
            coursewareControl.Name.Top = location + 9;
            coursewareControl.Content.Top = location + 9;
            coursewareControl.UploadTime.Top = location + 9;
            // Here UploadTime uses +9 and Delete +6. CoursewareDeleteClick and SetCourseware use
            // +12 and +9, and the next delete repositions every row with those offsets.
            coursewareControl.Delete.Top = location + 6;
            #endregion
        }

        /// <summary>
        /// 获取课件信息
        /// </summary>
        public WebReference.Courseware[] GetCoursewareInfo()
        {
            // Returns one Courseware per row in ControlList order. Name and Content are trimmed,
            // Id and PageCount pass through unchanged, and the upload time is not copied back.
            var result = new List<WebReference.Courseware>();
            WebReference.Courseware info;
            foreach (var item in _courseware.ControlList)
            {
                info = new WebReference.Courseware();
                info.CoursewareId = item.Id;
                info.Name = item.Name.Text.Trim();
                info.Content = item.Content.Text.Trim();
                info.PageCount = item.PageCount;
                result.Add(info);
            }
            return result.ToArray();
        }

        /// <summary>
        /// 获取课件的数量
        /// </summary>
        public int GetCoursewareCount()
        {
            // Counts only visible rows; deleted rows waiting in the recovery pool are excluded.
            return _courseware.ControlList.Count;
        }
        #region 验证
        /// <summary>
        /// 检查课件
        /// </summary>
        public bool CheckCourseware()
        {
            // An empty ControlList passes, unlike CheckStudent. Otherwise the first row with a
            // blank name or description stops the check with a single message.
            foreach (var item in _courseware.ControlList)
            {
                if (item.Name.Text.Trim() == string.Empty)
                {
                    MessageBox.Show("请输入课件名称！");
                    return false;
                }
                if (item.Content.Text.Trim() == string.Empty)
                {
                    MessageBox.Show("请输入课件说明！");
                    return false;
                }
            }
            return true;
        }
        #endregion
        #endregion

        #region 课程概要
        /// <summary>
        /// 上课时长分钟的文本框KeyPress事件
        /// </summary>
        private void ClassMinuteKeyPress(object sender, KeyPressEventArgs e)
        {
            // Key code 8 is Backspace, and 48 to 57 are the digits '0' to '9'. Any other key is
            // swallowed by setting Handled.
            if (e.KeyChar != 8)
            {
                if (e.KeyChar < 48 || e.KeyChar > 57)
                {
                    e.Handled = true;
                    return;
                }
                e.Handled = false;
            }
            else
            {
                e.Handled = false;
            }
        }
        #endregion
        /// <summary>
        /// 播放上课学生名单资料
        /// </summary>
        public void SetStudent(StudentRegisterInfo[] studentList, Panel plStudentList)
        {
            // Fills the student list from saved data, always creating new controls rather than
            // drawing from the pool. Nothing is cleared first, and row and divider indices both
            // start at 0, so rows and dividers line up only when both lists start empty.
            int top = 0;
            int tj = 0;
            //创建分割线
            for (int f = 0; f < studentList.Length - 1; f++)
            {
                // Appends exactly Length - 1 dividers, one between each pair of rows. An empty
                // array adds none, and the loop below then adds no rows.
                Panel panelInterval = new Panel();
                panelInterval.BackColor = Color.FromArgb(116, 116, 116);
                panelInterval.Height = 1;
                panelInterval.Width = plStudentList.Width - 20;
                panelInterval.Parent = plStudentList;
                _student.IntervalList.Add(panelInterval);
            }
            tj = 0;
            //加载学生
            foreach (var item in studentList)
            {
                StudentControl studentConttrol = CreateStudentControl(plStudentList);
                studentConttrol.Tel.Text = item.Tel;
                studentConttrol.Name.Text = item.Name;
                // Any Sex other than "女" is shown and stored as "男", as in LoadStudent.
                if (item.Sex == "女")
                {
                    studentConttrol.Woman.BackgroundImage = LanriLor.Properties.Resources.Login_Choice;
                    studentConttrol.Man.BackgroundImage = LanriLor.Properties.Resources.Login_NoChoice;
                    studentConttrol.Sex = "女";
                }
                else
                {
                    studentConttrol.Woman.BackgroundImage = LanriLor.Properties.Resources.Login_NoChoice;
                    studentConttrol.Man.BackgroundImage = LanriLor.Properties.Resources.Login_Choice;
                    studentConttrol.Sex = "男";
                }

                studentConttrol.Tel.Top = top + 9;
                studentConttrol.Name.Top = top + 9;
                studentConttrol.Man.Top = top + 9;
                studentConttrol.Woman.Top = top + 9;
                studentConttrol.Delete.Top = top + 9;
                studentConttrol.Tel.Visible = true;
                studentConttrol.Name.Visible = true;
                studentConttrol.Man.Visible = true;
                studentConttrol.Woman.Visible = true;
                studentConttrol.Delete.Visible = true;
                _student.ControlList.Add(studentConttrol);
                top += 41;
                // Divider tj goes 1 pixel above the next row's slot, at 40, 81, 122 and so on. No
                // divider is placed after the last row.
                if (tj < studentList.Length - 1)
                {
                    _student.IntervalList[tj].Top = top - 1;
                    _student.IntervalList[tj].Visible = true;
                }
                tj++;
            }
        }

        /// <summary>
        /// 播放课件资料
        /// </summary>
        public void SetCourseware(WebReference.Courseware[] coursewareFileList, Panel plCoursewareList)
        {
            // Loads saved courseware with new controls, adding one divider for each row after the
            // first, placed directly at the top of that row's slot.
            CoursewareControl coursewareControl;
            foreach (var item in coursewareFileList)
            {
                coursewareControl = CreateCoursewareControl(plCoursewareList);
                coursewareControl.Id = item.CoursewareId;
                coursewareControl.Name.Text = item.Name;
                coursewareControl.Content.Text = item.Content;
                coursewareControl.UploadTime.Text = item.UploadTime.ToString("yyyy-MM-dd HH:mm");
                coursewareControl.PageCount = item.PageCount;
                _courseware.ControlList.Add(coursewareControl);
                // Row n (counting from 0) starts at 41*n. With three files, the Names land at 9,
                // 50 and 91 and the dividers at 40 and 81.
                int top = (_courseware.ControlList.Count - 1) * 41;
                if (_courseware.ControlList.Count > 1)
                {
                    Panel panelInterval = new Panel();
                    panelInterval.BackColor = Color.FromArgb(116, 116, 116);
                    panelInterval.Height = 1;
                    panelInterval.Width = plCoursewareList.Width;
                    panelInterval.Top = top - 1;
                    panelInterval.Visible = true;
                    panelInterval.Parent = plCoursewareList;
                    _courseware.IntervalList.Add(panelInterval);
                }
                coursewareControl.Name.Top = top + 9;
                coursewareControl.Content.Top = top + 9;
                // These UploadTime and Delete offsets (+12, +9) match the relayout in
                // CoursewareDeleteClick.
                coursewareControl.UploadTime.Top = top + 12;
                coursewareControl.Delete.Top = top + 9;
            }
        }

        #endregion
    }
}
