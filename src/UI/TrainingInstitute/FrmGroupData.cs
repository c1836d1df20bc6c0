using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanriLor.UI.Common;
using LanriLor.Utility;
using LanriLor.WebReference;

namespace LanriLor.UI.TrainingInstitute
{
    /// <summary>
    /// 添加组别页与修改组别页共用的界面：组名与机构学生的勾选列表。
    /// 学生列表在页面显示时经 GetStudentListByInstituteId 取得；取不到时页面经 Cancel 退出。
    /// </summary>
    public class FrmGroupData : Form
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

        protected WebRequest _webRequest = new WebRequest();

        /// <summary>
        /// 主窗体
        /// </summary>
        protected FrmMain _main;

        /// <summary>
        /// 打开时已选的学生编号
        /// </summary>
        private List<int> _chooseStudentIdList = new List<int>();

        private IContainer components;
        private Label lbName;
        protected TextBox tbName;
        private Label lbStudent;
        private CheckedListBox clbStudent;
        private Button btnYes;
        private Button btnCancel;

        /// <summary>
        /// 仅供设计器
        /// </summary>
        protected FrmGroupData()
        {
            this.InitializeComponent();
        }

        protected FrmGroupData(FrmMain main, string name, IEnumerable<Student> studentList)
            : this()
        {
            _main = main;
            tbName.Text = name;
            if (studentList != null)
            {
                foreach (Student student in studentList)
                {
                    _chooseStudentIdList.Add(student.StudentId);
                }
            }
            this.Load += new EventHandler(this.FrmGroupData_Load);
        }

        protected void CancelWebRequest()
        {
            _webRequest.IsAbort = true;
        }

        /// <summary>
        /// Web：机构的学生
        /// </summary>
        private bool GetStudentListByInstituteId()
        {
            try
            {
                _webRequest.IsAbort = false;
                MyWebService ms = new MyWebService();
                MultUserResult result = ms.GetStudentListByInstituteId(0, PubUtility.USER.UserId);
                if (!WebUtility.Check(_webRequest, result.IsSuccess, result.IsCurrentVersion, result.ErrorPrompt))
                {
                    return false;
                }
                _webRequest.StudentList = result.UserList;
            }
            catch (Exception ex)
            {
                if (!_webRequest.IsAbort)
                {
                    _webRequest.ErrorPrompt = ex.Message;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// 运行请求；失败时提示，返回是否成功
        /// </summary>
        protected bool RunWebRequest(FrmWebRequest.WebRequestEven webRequestEven)
        {
            _webRequest.ErrorPrompt = null;
            FrmWebRequest frmWebRequest = new FrmWebRequest();
            frmWebRequest.SetEven(webRequestEven, CancelWebRequest);
            DialogResult dr = frmWebRequest.ShowDialog();
            frmWebRequest.Dispose();
            if (dr == DialogResult.No && _webRequest.ErrorPrompt != null)
            {
                MessageBox.Show(_webRequest.ErrorPrompt);
            }
            return dr == DialogResult.OK;
        }

        private void FrmGroupData_Load(object sender, EventArgs e)
        {
            if (!RunWebRequest(GetStudentListByInstituteId))
            {
                this.BeginInvoke(new Action(Cancel));
                return;
            }
            foreach (WebReference.User user in _webRequest.StudentList)
            {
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
                result.Add((Student)item);
            }
            return result;
        }

        /// <summary>
        /// 保存（由页面实现），成功后调用主窗体
        /// </summary>
        protected virtual void Save(string name, List<Student> studentList)
        {
        }

        /// <summary>
        /// 放弃（由页面实现），调用主窗体
        /// </summary>
        protected virtual void Cancel()
        {
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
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
            _webRequest.StudentIdList = studentList.ConvertAll(s => s.StudentId).ToArray();
            Save(name, studentList);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Cancel();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbName = new Label();
            this.tbName = new TextBox();
            this.lbStudent = new Label();
            this.clbStudent = new CheckedListBox();
            this.btnYes = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lbName
            // 
            this.lbName.AutoSize = true;
            this.lbName.Location = new Point(12, 15);
            this.lbName.Name = "lbName";
            this.lbName.Text = "组名";
            // 
            // tbName
            // 
            this.tbName.Location = new Point(80, 12);
            this.tbName.MaxLength = 20;
            this.tbName.Name = "tbName";
            this.tbName.Size = new Size(240, 21);
            this.tbName.TabIndex = 0;
            // 
            // lbStudent
            // 
            this.lbStudent.AutoSize = true;
            this.lbStudent.Location = new Point(12, 48);
            this.lbStudent.Name = "lbStudent";
            this.lbStudent.Text = "组别学生";
            // 
            // clbStudent
            // 
            this.clbStudent.CheckOnClick = true;
            this.clbStudent.FormattingEnabled = true;
            this.clbStudent.Location = new Point(80, 48);
            this.clbStudent.Name = "clbStudent";
            this.clbStudent.Size = new Size(240, 340);
            this.clbStudent.TabIndex = 1;
            // 
            // btnYes
            // 
            this.btnYes.Location = new Point(245, 400);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new Size(75, 23);
            this.btnYes.TabIndex = 2;
            this.btnYes.Text = "确定";
            this.btnYes.UseVisualStyleBackColor = true;
            this.btnYes.Click += new EventHandler(this.btnYes_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(160, 400);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // FrmGroupData
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(800, 550);
            this.Controls.Add(this.lbName);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.lbStudent);
            this.Controls.Add(this.clbStudent);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.btnCancel);
            this.Name = "FrmGroupData";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
