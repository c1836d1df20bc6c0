/*
 * Shows an institute's student roster in an editable grid and sends the whole roster back to the
 * service. Loading asks the service for the institute's users and turns each one into a
 * StudentRegisterInfo row that carries its UserId as StudentId. Rows added by hand or imported
 * from Excel start with StudentId 0, and the grid lets the user edit only those rows. Saving
 * commits the open cell edit, validates the new rows, sends trimmed copies of every row through
 * SetTrainingStudent, and reloads from the server on success. Both requests share one _webRequest
 * object, whose StudentList and RegisterList carry data between the request methods and the page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanriLor.Utility;
using LanriLor.WebReference;

namespace LanriLor.UI.TrainingInstitute
{
    /// <summary>
    /// 学生管理页：机构的学生名册。已有学生只读显示手机号、姓名、性别；新学生（手动添加或从 Excel 导入）填手机号、
    /// 姓名、性别。保存经 SetTrainingStudent 提交整份名册（StudentId 为 0 的按手机号找到或注册）。
    /// </summary>
    public class FrmManageStudent : Form
    {
        /// <summary>
        /// Web请求数据
        /// </summary>
        private class WebRequest : Model.WebRequest
        {
            /// <summary> 机构的学生 </summary>
            public WebReference.User[] StudentList;
            /// <summary> 要保存的名册 </summary>
            public StudentRegisterInfo[] RegisterList;
        }

        /// <summary>
        /// Every request on this page reuses this object. WebRequestUtility clears its abort flag
        /// and error prompt for each call, and its two array fields carry data into and out of the
        /// service calls.
        /// </summary>
        private WebRequest _webRequest = new WebRequest();

        /// <summary>
        /// 名册（表格数据）
        /// </summary>
        private BindingList<StudentRegisterInfo> _studentList = new BindingList<StudentRegisterInfo>();

        private DataGridView dgStudent;
        private BindingSource bsStudent;
        private Button btnAdd;
        private Button btnImport;
        private Button btnDelete;
        private Button btnSave;
        private OpenFileDialog openExcel;

        public FrmManageStudent()
        {
            this.InitializeComponent();
            // The "StudentId=" spec has an empty header, so the id column is hidden while Tel,
            // Name and Sex show with their Chinese headers.
            InstituteControls.BindGrid(dgStudent, bsStudent, _studentList, "StudentId=", "Tel=手机号", "Name=姓名", "Sex=性别");
            this.Load += new EventHandler(this.FrmManageStudent_Load);
        }

        /// <summary>
        /// Web：机构的学生
        /// </summary>
        private bool GetStudentListByInstituteId()
        {
            // Runs inside WebRequestUtility.Run. The lambda stores UserList only after the answer
            // has passed the success and version check.
            return WebRequestUtility.Call(_webRequest, ms => ms.GetStudentListByInstituteId(0, PubUtility.USER.UserId), r => _webRequest.StudentList = r.UserList);
        }

        /// <summary>
        /// Web：保存名册
        /// </summary>
        private bool SetTrainingStudent()
        {
            // done is null because only the common Result fields of this answer matter here.
            return WebRequestUtility.Call(_webRequest, ms => ms.SetTrainingStudent(0, PubUtility.USER.UserId, _webRequest.RegisterList), null);
        }

        /// <summary>
        /// 从服务器重新加载名册
        /// </summary>
        private void LoadStudent()
        {
            // On failure or cancel the method returns before Clear, so the grid keeps its previous
            // rows.
            if (!WebRequestUtility.Run(_webRequest, GetStudentListByInstituteId))
            {
                return;
            }
            _studentList.Clear();
            // Each server user becomes a row carrying its UserId as StudentId. Any nonzero id
            // makes that row read-only through dgStudent_CellBeginEdit.
            foreach (WebReference.User user in _webRequest.StudentList)
            {
                StudentRegisterInfo info = new StudentRegisterInfo();
                info.StudentId = user.UserId;
                info.Name = user.Name;
                info.Sex = user.Sex;
                info.Tel = user.Tel;
                _studentList.Add(info);
            }
        }

        private void FrmManageStudent_Load(object sender, EventArgs e)
        {
            LoadStudent();
        }

        /// <summary>
        /// 已注册的学生只读
        /// </summary>
        private void dgStudent_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Cancels any edit on a row whose StudentId is nonzero. The grid row index is used
            // directly as the index into _studentList.
            e.Cancel = _studentList[e.RowIndex].StudentId != 0;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            StudentRegisterInfo info = new StudentRegisterInfo();
            // Starts the row with a sex that already passes CheckStudent, leaving only Tel and
            // Name to fill in.
            info.Sex = "男";
            _studentList.Add(info);
            // Makes the new row current, so pressing Delete right afterwards removes it.
            bsStudent.Position = _studentList.Count - 1;
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            if (openExcel.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            UtilCourse utilCourse = new UtilCourse();
            List<StudentRegisterInfo> studentList = utilCourse.OpenExcel(openExcel.FileName);
            // A null list ends the import with no message here, while an empty list reports that
            // no student data was found.
            if (studentList == null)
            {
                return;
            }
            if (studentList.Count == 0)
            {
                MessageBox.Show("未找到导入的学生资料！");
                return;
            }
            // Imported rows are appended as they are and are validated only when saving.
            foreach (StudentRegisterInfo info in studentList)
            {
                _studentList.Add(info);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Position is -1 when there is no current row.
            if (bsStudent.Position < 0 || _studentList.Count == 0)
            {
                return;
            }
            _studentList.RemoveAt(bsStudent.Position);
        }

        /// <summary>
        /// 检查新学生：手机号 11 位数字、姓名、性别男或女、手机号不重复
        /// </summary>
        private bool CheckStudent()
        {
            // Collects the trimmed numbers of the new rows seen so far. Registered rows are
            // skipped before they reach this list, so the duplicate check compares new rows only
            // with each other.
            List<string> telList = new List<string>();
            foreach (StudentRegisterInfo info in _studentList)
            {
                if (info.StudentId != 0)
                {
                    continue;
                }
                string tel = info.Tel == null ? string.Empty : info.Tel.Trim();
                long number;
                // Example: " 12345678901 " trims to 11 digits and passes, while "1234567890" has
                // 10 characters and fails. The first failing row stops the whole check and shows
                // its message.
                if (tel.Length != 11 || !long.TryParse(tel, out number))
                {
                    MessageBox.Show("请输入完整的手机号！");
                    return false;
                }
                if (telList.Contains(tel))
                {
                    MessageBox.Show("手机号 " + tel + " 重复！");
                    return false;
                }
                telList.Add(tel);
                if (info.Name == null || info.Name.Trim() == string.Empty)
                {
                    MessageBox.Show("请输入姓名！");
                    return false;
                }
                if (info.Sex != "男" && info.Sex != "女")
                {
                    MessageBox.Show("性别请填写“男”或“女”！");
                    return false;
                }
            }
            return true;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Commits the cell being edited so that its value is in _studentList before validation
            // runs.
            dgStudent.EndEdit();
            if (!CheckStudent())
            {
                return;
            }
            // Trimmed copies are sent so the grid rows keep their text as typed. Registered rows
            // go out too, with their StudentId, so the service receives the whole roster.
            List<StudentRegisterInfo> registerList = new List<StudentRegisterInfo>();
            foreach (StudentRegisterInfo info in _studentList)
            {
                StudentRegisterInfo register = new StudentRegisterInfo();
                register.StudentId = info.StudentId;
                register.Name = info.Name == null ? null : info.Name.Trim();
                register.Sex = info.Sex;
                register.Tel = info.Tel == null ? null : info.Tel.Trim();
                registerList.Add(register);
            }
            _webRequest.RegisterList = registerList.ToArray();
            if (!WebRequestUtility.Run(_webRequest, SetTrainingStudent))
            {
                return;
            }
            MessageBox.Show("保存成功！");
            // The reload replaces every row with the server's list, so rows saved as new come back
            // with whatever ids the server returns.
            LoadStudent();
        }

        private void InitializeComponent()
        {
            this.bsStudent = new BindingSource();
            this.dgStudent = InstituteControls.CreateGrid("dgStudent", 12, 12, 600, 420);
            this.btnAdd = InstituteControls.CreateButton("btnAdd", "添加学生", 630, 12, this.btnAdd_Click);
            this.btnImport = InstituteControls.CreateButton("btnImport", "导入Excel", 630, 50, this.btnImport_Click);
            this.btnDelete = InstituteControls.CreateButton("btnDelete", "删除学生", 630, 88, this.btnDelete_Click);
            this.btnSave = InstituteControls.CreateButton("btnSave", "保存", 630, 409, this.btnSave_Click);
            this.openExcel = new OpenFileDialog();
            this.SuspendLayout();
            // New rows are edited in place; registered students are refused in CellBeginEdit.
            this.dgStudent.ReadOnly = false;
            this.dgStudent.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.dgStudent_CellBeginEdit);
            this.openExcel.Filter = "Excel|*.xls;*.xlsx";
            this.openExcel.Title = "导入学生";
            // 
            // FrmManageStudent
            // 
            InstituteControls.InitPage(this, "FrmManageStudent", "学生管理");
            this.Controls.AddRange(new Control[] { this.dgStudent, this.btnAdd, this.btnImport, this.btnDelete, this.btnSave });
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
