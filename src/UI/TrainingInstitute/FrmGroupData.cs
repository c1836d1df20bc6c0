/*
 * Shared form behind the add and edit group pages. The constructor records the ids of the group's
 * current students. Load fetches the institute's students and lists them, checking the recorded
 * ids. Confirm checks the trimmed name and that at least one student is checked, writes both into
 * the shared request object, and calls the subclass's Save, which sends the request and reports to
 * the main form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanriLor.Utility;

namespace LanriLor.UI.TrainingInstitute
{
    /// <summary>
    /// 添加组别页与修改组别页共用的界面：组名与机构学生的勾选列表。
    /// 学生列表在页面显示时经 GetStudentListByInstituteId 取得；取不到时页面经 Cancel 退出。
    /// </summary>
    public abstract class FrmGroupData : Form
    {
        /// <summary>
        /// Web请求数据
        /// </summary>
        protected class WebRequest : Model.WebRequest
        {
            /// <summary> 机构的学生 </summary>
            public WebReference.User[] StudentList;
            /// <summary> 组名 </summary>
            public string Name;
            /// <summary> 选中的学生编号 </summary>
            public int[] StudentIdList;
            /// <summary> 新组别编号 </summary>
            public int TrainingGroupId;
        }

        /// <summary>
        /// The request object is shared with subclasses: this class fills StudentList, Name and
        /// StudentIdList, and FrmGroupAdd reads TrainingGroupId back from it.
        /// </summary>
        protected WebRequest _webRequest = new WebRequest();

        /// <summary>
        /// 主窗体
        /// </summary>
        protected FrmMain _main;

        /// <summary>
        /// 打开时已选的学生编号
        /// </summary>
        private List<int> _chooseStudentIdList = new List<int>();

        private Label lbName;
        protected TextBox tbName;
        private Label lbStudent;
        private CheckedListBox clbStudent;
        private Button btnYes;
        private Button btnCancel;

        /// <summary>
        /// 初始化：组名与已选的学生（添加时为空）
        /// </summary>
        protected FrmGroupData(FrmMain main, string name, IEnumerable<Student> studentList)
        {
            this.InitializeComponent();
            _main = main;
            tbName.Text = name;
            // A null list, as the add page passes, records no ids, so no student starts checked.
            if (studentList != null)
            {
                foreach (Student student in studentList)
                {
                    _chooseStudentIdList.Add(student.StudentId);
                }
            }
            // The student fetch runs on Load, when the page is shown, not when it is constructed.
            this.Load += new EventHandler(this.FrmGroupData_Load);
        }

        /// <summary>
        /// Web：机构的学生
        /// </summary>
        private bool GetStudentListByInstituteId()
        {
            return WebRequestUtility.Call(_webRequest, ms => ms.GetStudentListByInstituteId(0, PubUtility.USER.UserId), r => _webRequest.StudentList = r.UserList);
        }

        private void FrmGroupData_Load(object sender, EventArgs e)
        {
            if (!WebRequestUtility.Run(_webRequest, GetStudentListByInstituteId))
            {
                // BeginInvoke defers Cancel until the Load handler has returned, so the main
                // form's response runs outside the Load event.
                this.BeginInvoke(new Action(Cancel));
                return;
            }
            foreach (WebReference.User user in _webRequest.StudentList)
            {
                // Only institute students are listed; for example, recorded ids {2, 9} with
                // institute students {1, 2, 3} check 2, while 9 is not shown and is not sent on
                // save.
                clbStudent.Items.Add(new Student(user.UserId, user.Name), _chooseStudentIdList.Contains(user.UserId));
            }
        }

        /// <summary>
        /// 勾选的学生
        /// </summary>
        protected List<Student> GetChooseStudentList()
        {
            List<Student> result = new List<Student>();
            foreach (object item in clbStudent.CheckedItems)
            {
                // Every item added in Load is a Student, so this cast holds.
                result.Add((Student)item);
            }
            return result;
        }

        /// <summary>
        /// 保存，成功后调用主窗体
        /// </summary>
        protected abstract void Save(string name, List<Student> studentList);

        /// <summary>
        /// 放弃，调用主窗体
        /// </summary>
        protected abstract void Cancel();

        private void btnYes_Click(object sender, EventArgs e)
        {
            // Trimming means a name of only spaces is rejected, and the trimmed name is what gets
            // saved.
            string name = tbName.Text.Trim();
            if (name == string.Empty)
            {
                MessageBox.Show("请输入组名！");
                return;
            }
            List<Student> studentList = GetChooseStudentList();
            if (studentList.Count == 0)
            {
                MessageBox.Show("请选择组别的学生！");
                return;
            }
            _webRequest.Name = name;
            // Ids are sent in list order, the same order as the studentList passed to Save.
            _webRequest.StudentIdList = studentList.ConvertAll(s => s.StudentId).ToArray();
            // Save sends the request itself; if it fails, the subclass returns and the page stays
            // open unchanged.
            Save(name, studentList);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Cancel();
        }

        /// <summary>
        /// InitPage receives the runtime type name, so FrmGroupAdd and FrmGroupEdit each pass their
        /// own class name; the name box accepts at most 20 characters.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbName = InstituteControls.CreateLabel("lbName", "组名", 12, 15);
            this.tbName = new TextBox();
            this.lbStudent = InstituteControls.CreateLabel("lbStudent", "组别学生", 12, 48);
            this.clbStudent = new CheckedListBox();
            this.btnYes = InstituteControls.CreateButton("btnYes", "确定", 230, 400, this.btnYes_Click);
            this.btnCancel = InstituteControls.CreateButton("btnCancel", "取消", 130, 400, this.btnCancel_Click);
            this.SuspendLayout();
            // 
            // tbName
            // 
            this.tbName.Location = new Point(80, 12);
            this.tbName.MaxLength = 20;
            this.tbName.Name = "tbName";
            this.tbName.Size = new Size(240, 21);
            // 
            // clbStudent
            // 
            this.clbStudent.CheckOnClick = true;
            this.clbStudent.FormattingEnabled = true;
            this.clbStudent.Location = new Point(80, 48);
            this.clbStudent.Name = "clbStudent";
            this.clbStudent.Size = new Size(240, 340);
            // 
            // FrmGroupData
            // 
            InstituteControls.InitPage(this, this.GetType().Name, string.Empty);
            this.Controls.AddRange(new Control[] { this.lbName, this.tbName, this.lbStudent, this.clbStudent, this.btnYes, this.btnCancel });
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
