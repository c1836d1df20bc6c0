using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using LanriLor.UI.Common;
using LanriLor.Utility;
using LanriLor.WebReference;
using WebUtility = LanriLor.Utility.WebUtility;

namespace LanriLor.UI.TrainingInstitute
{
    /// <summary>
    /// 作业批改结果页：机构提交过的作业；查看选中作业每个学生的批改情况，
    /// 并把已批改的文件下载到选定的文件夹。
    /// </summary>
    public class FrmHomeworkResult : Form
    {
        /// <summary>
        /// Web请求数据
        /// </summary>
        private class WebRequest : Model.WebRequest
        {
            /// <summary> 作业编号 </summary>
            public int HomeworkId;
            /// <summary> 学生作业 </summary>
            public StudentHomework[] StudentHomeworkList;
            /// <summary> 下载文件夹 </summary>
            public string FolderPath;
            /// <summary> 下载的文件数 </summary>
            public int DownloadCount;
        }

        private WebRequest _webRequest = new WebRequest();

        private BindingList<WebReference.Homework> _homeworkList = new BindingList<WebReference.Homework>();

        private BindingList<StudentHomework> _studentHomeworkList = new BindingList<StudentHomework>();

        private IContainer components;
        private DataGridView dgHomework;
        private BindingSource bsHomework;
        private DataGridView dgResult;
        private BindingSource bsResult;
        private Button btnResult;
        private Button btnDownload;
        private FolderBrowserDialog folderBrowserDialog;

        public FrmHomeworkResult(WebReference.Homework[] homeworkList)
        {
            this.InitializeComponent();
            foreach (WebReference.Homework homework in homeworkList)
            {
                _homeworkList.Add(homework);
            }
            bsHomework.DataSource = _homeworkList;
            dgHomework.DataSource = bsHomework;
            dgHomework.Columns["HomeworkId"].Visible = false;
            dgHomework.Columns["CourseId"].Visible = false;
            dgHomework.Columns["Name"].HeaderText = "作业名称";
            dgHomework.Columns["SubmitTime"].HeaderText = "作业时间";
            dgHomework.Columns["CounselingName"].HeaderText = "辅导机构";

            bsResult.DataSource = _studentHomeworkList;
            dgResult.DataSource = bsResult;
            dgResult.Columns["StudentId"].Visible = false;
            dgResult.Columns["SubmitFilePath"].Visible = false;
            dgResult.Columns["StudentName"].HeaderText = "学生姓名";
            dgResult.Columns["CorrectFilePath"].HeaderText = "批改结果";

            if (_homeworkList.Count > 0)
            {
                bsHomework.Position = 0;
            }
            else
            {
                btnResult.Enabled = false;
                btnDownload.Enabled = false;
            }
        }

        private void CancelWebRequest()
        {
            _webRequest.IsAbort = true;
        }

        /// <summary>
        /// Web：选中作业的学生作业
        /// </summary>
        private bool GetStudentHomework()
        {
            try
            {
                _webRequest.IsAbort = false;
                MyWebService ms = new MyWebService();
                MultStudentHomeworkResult result = ms.GetStudentHomeworkListByHomeworkId(0, _webRequest.HomeworkId);
                if (!WebUtility.Check(_webRequest, result.IsSuccess, result.IsCurrentVersion, result.ErrorPrompt))
                {
                    return false;
                }
                _webRequest.StudentHomeworkList = result.StudentHomeworkList;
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
        /// Web：取学生作业并下载已批改的文件
        /// </summary>
        private bool DownloadCorrectHomework()
        {
            if (!GetStudentHomework())
            {
                return false;
            }
            try
            {
                WebClient wc = new WebClient();
                _webRequest.DownloadCount = 0;
                foreach (StudentHomework studentHomework in _webRequest.StudentHomeworkList)
                {
                    // Homework not yet corrected has no file.
                    if (string.IsNullOrEmpty(studentHomework.CorrectFilePath))
                    {
                        continue;
                    }
                    string url = studentHomework.CorrectFilePath.Replace('\\', '/');
                    string fileName = Path.GetFileName(url);
                    // Stored names start with a 6-character time mark.
                    if (fileName.Length > 6)
                    {
                        fileName = fileName.Substring(6);
                    }
                    wc.DownloadFile(PubUtility.website + url, Path.Combine(_webRequest.FolderPath, fileName));
                    _webRequest.DownloadCount++;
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
            _webRequest.HomeworkId = _homeworkList[bsHomework.Position].HomeworkId;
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
        /// 显示学生作业的批改情况
        /// </summary>
        private void ShowResult()
        {
            _studentHomeworkList.Clear();
            foreach (StudentHomework studentHomework in _webRequest.StudentHomeworkList)
            {
                if (string.IsNullOrEmpty(studentHomework.CorrectFilePath))
                {
                    studentHomework.CorrectFilePath = "未批改";
                }
                _studentHomeworkList.Add(studentHomework);
            }
        }

        private void btnResult_Click(object sender, EventArgs e)
        {
            if (!RunWebRequest(GetStudentHomework))
            {
                return;
            }
            ShowResult();
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            _webRequest.FolderPath = folderBrowserDialog.SelectedPath;
            if (!RunWebRequest(DownloadCorrectHomework))
            {
                return;
            }
            ShowResult();
            MessageBox.Show(_webRequest.DownloadCount == 0 ? "作业尚未批改！" : "批改结果已下载！");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.bsHomework = new BindingSource(this.components);
            this.dgHomework = new DataGridView();
            this.bsResult = new BindingSource(this.components);
            this.dgResult = new DataGridView();
            this.btnResult = new Button();
            this.btnDownload = new Button();
            this.folderBrowserDialog = new FolderBrowserDialog();
            ((ISupportInitialize)(this.bsHomework)).BeginInit();
            ((ISupportInitialize)(this.dgHomework)).BeginInit();
            ((ISupportInitialize)(this.bsResult)).BeginInit();
            ((ISupportInitialize)(this.dgResult)).BeginInit();
            this.SuspendLayout();
            // 
            // dgHomework
            // 
            this.dgHomework.AllowUserToAddRows = false;
            this.dgHomework.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgHomework.Location = new Point(12, 12);
            this.dgHomework.MultiSelect = false;
            this.dgHomework.Name = "dgHomework";
            this.dgHomework.ReadOnly = true;
            this.dgHomework.RowTemplate.Height = 23;
            this.dgHomework.Size = new Size(660, 220);
            this.dgHomework.TabIndex = 0;
            // 
            // dgResult
            // 
            this.dgResult.AllowUserToAddRows = false;
            this.dgResult.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgResult.Location = new Point(12, 245);
            this.dgResult.MultiSelect = false;
            this.dgResult.Name = "dgResult";
            this.dgResult.ReadOnly = true;
            this.dgResult.RowTemplate.Height = 23;
            this.dgResult.Size = new Size(660, 220);
            this.dgResult.TabIndex = 1;
            // 
            // btnResult
            // 
            this.btnResult.Location = new Point(690, 12);
            this.btnResult.Name = "btnResult";
            this.btnResult.Size = new Size(90, 23);
            this.btnResult.TabIndex = 2;
            this.btnResult.Text = "查看批改结果";
            this.btnResult.UseVisualStyleBackColor = true;
            this.btnResult.Click += new EventHandler(this.btnResult_Click);
            // 
            // btnDownload
            // 
            this.btnDownload.Location = new Point(690, 50);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new Size(90, 23);
            this.btnDownload.TabIndex = 3;
            this.btnDownload.Text = "下载批改结果";
            this.btnDownload.UseVisualStyleBackColor = true;
            this.btnDownload.Click += new EventHandler(this.btnDownload_Click);
            // 
            // folderBrowserDialog
            // 
            this.folderBrowserDialog.Description = "请选择下载的目录";
            // 
            // FrmHomeworkResult
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(800, 550);
            this.Controls.Add(this.dgHomework);
            this.Controls.Add(this.dgResult);
            this.Controls.Add(this.btnResult);
            this.Controls.Add(this.btnDownload);
            this.Name = "FrmHomeworkResult";
            this.Text = "作业批改结果";
            ((ISupportInitialize)(this.bsHomework)).EndInit();
            ((ISupportInitialize)(this.dgHomework)).EndInit();
            ((ISupportInitialize)(this.bsResult)).EndInit();
            ((ISupportInitialize)(this.dgResult)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
