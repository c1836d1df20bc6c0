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
    /// 学生管理页：机构的学生名册。已有学生只显示姓名；新学生（手动添加或从 Excel 导入）填手机号、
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

        private WebRequest _webRequest = new WebRequest();

        /// <summary>
        /// 名册（表格数据）
        /// </summary>
        private BindingList<StudentRegisterInfo> _studentList = new BindingList<StudentRegisterInfo>();

        private IContainer components;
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
            bsStudent.DataSource = _studentList;
            dgStudent.DataSource = bsStudent;
            dgStudent.Columns["StudentId"].Visible = false;
            dgStudent.Columns["Tel"].HeaderText = "手机号";
            dgStudent.Columns["Name"].HeaderText = "姓名";
            dgStudent.Columns["Sex"].HeaderText = "性别";
            this.Load += new EventHandler(this.FrmManageStudent_Load);
        }

        private void CancelWebRequest()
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
        /// Web：保存名册
        /// </summary>
        private bool SetTrainingStudent()
        {
            try
            {
                _webRequest.IsAbort = false;
                MyWebService ms = new MyWebService();
                Result result = ms.SetTrainingStudent(0, PubUtility.USER.UserId, _webRequest.RegisterList);
                if (!WebUtility.Check(_webRequest, result.IsSuccess, result.IsCurrentVersion, result.ErrorPrompt))
                {
                    return false;
                }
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
        private bool RunWebRequest(FrmWebRequest.WebRequestEven webRequestEven)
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

        /// <summary>
        /// 从服务器重新加载名册
        /// </summary>
        private void LoadStudent()
        {
            if (!RunWebRequest(GetStudentListByInstituteId))
            {
                return;
            }
            _studentList.Clear();
            foreach (WebReference.User user in _webRequest.StudentList)
            {
                StudentRegisterInfo info = new StudentRegisterInfo();
                info.StudentId = user.UserId;
                info.Name = user.Name;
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
            e.Cancel = _studentList[e.RowIndex].StudentId != 0;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            StudentRegisterInfo info = new StudentRegisterInfo();
            info.Sex = "男";
            _studentList.Add(info);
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
            if (studentList == null)
            {
                return;
            }
            if (studentList.Count == 0)
            {
                MessageBox.Show("未找到导入的学生资料！");
                return;
            }
            foreach (StudentRegisterInfo info in studentList)
            {
                _studentList.Add(info);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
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
            List<string> telList = new List<string>();
            foreach (StudentRegisterInfo info in _studentList)
            {
                if (info.StudentId != 0)
                {
                    continue;
                }
                string tel = info.Tel == null ? string.Empty : info.Tel.Trim();
                long number;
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
            dgStudent.EndEdit();
            if (!CheckStudent())
            {
                return;
            }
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
            if (!RunWebRequest(SetTrainingStudent))
            {
                return;
            }
            MessageBox.Show("保存成功！");
            LoadStudent();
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
            this.components = new Container();
            this.dgStudent = new DataGridView();
            this.bsStudent = new BindingSource(this.components);
            this.btnAdd = new Button();
            this.btnImport = new Button();
            this.btnDelete = new Button();
            this.btnSave = new Button();
            this.openExcel = new OpenFileDialog();
            ((ISupportInitialize)(this.dgStudent)).BeginInit();
            ((ISupportInitialize)(this.bsStudent)).BeginInit();
            this.SuspendLayout();
            // 
            // dgStudent
            // 
            this.dgStudent.AllowUserToAddRows = false;
            this.dgStudent.AllowUserToDeleteRows = false;
            this.dgStudent.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgStudent.Location = new Point(12, 12);
            this.dgStudent.MultiSelect = false;
            this.dgStudent.Name = "dgStudent";
            this.dgStudent.RowTemplate.Height = 23;
            this.dgStudent.Size = new Size(600, 420);
            this.dgStudent.TabIndex = 0;
            this.dgStudent.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.dgStudent_CellBeginEdit);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new Point(630, 12);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(90, 23);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "添加学生";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // btnImport
            // 
            this.btnImport.Location = new Point(630, 50);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new Size(90, 23);
            this.btnImport.TabIndex = 2;
            this.btnImport.Text = "导入Excel";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new EventHandler(this.btnImport_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new Point(630, 88);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(90, 23);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.Text = "删除学生";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new Point(630, 409);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(90, 23);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // openExcel
            // 
            this.openExcel.Filter = "Excel|*.xls;*.xlsx";
            this.openExcel.Title = "导入学生";
            // 
            // FrmManageStudent
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(800, 550);
            this.Controls.Add(this.dgStudent);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnSave);
            this.Name = "FrmManageStudent";
            this.Text = "学生管理";
            ((ISupportInitialize)(this.dgStudent)).EndInit();
            ((ISupportInitialize)(this.bsStudent)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
