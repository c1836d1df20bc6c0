/*
 * Lists homework in a read-only grid and fetches the student submissions for the selected row from
 * the web service. The submissions are then either passed to the main form's CorrectHomework or
 * downloaded, one file each, into a chosen folder. Each action runs its request method inside a
 * FrmWebRequest dialog, which can abort through CancelWebRequest. The request methods and click
 * handlers share _webRequest, which holds the abort flag, the last error and the fetched
 * submissions. Every method finds the selected homework as _homeworkList[bsHomework.Position].
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using LanriLor.UI.Common;
using LanriLor.WebReference;
using LanriLor.Model;
using LanriLor.Utility;

namespace LanriLor.UI.Teacher
{
    public class FrmHomework : Form
    {
        /// <summary>
        /// Holds a copy of the given array. bsHomework is bound to this same list, and the grid
        /// allows no added rows, so bsHomework.Position can index it directly.
        /// </summary>
        private BindingList<LanriLor.WebReference.Homework> _homeworkList;
        private LanriLor.UI.Common.FrmMain _frmMain;
        private IContainer components;
        private BindingSource bsHomework;
        private DataGridView dgHomework;
        private Button btnCorrect;
        private FolderBrowserDialog folderBrowserDialog;
        private Button btnDownload;
        /// <summary>
        /// Hides LanriLor.Model.WebRequest inside this form and adds the submission list, so the
        /// request method can hand its result back to the click handler.
        /// </summary>
        private class WebRequest : LanriLor.Model.WebRequest
        {
            public LanriLor.WebReference.StudentHomework[] StudentHomeworkList;
        }
        private WebRequest _webRequest = new WebRequest();
        public FrmHomework(LanriLor.WebReference.Homework[] homeworkList, LanriLor.UI.Common.FrmMain frmMain)
        {
            _frmMain = frmMain;
            InitializeComponent();

            _homeworkList = new BindingList<LanriLor.WebReference.Homework>();

            foreach (var homework in homeworkList)
            {
                _homeworkList.Add(homework);
            }
            bsHomework.DataSource = _homeworkList;
            // 先创建表格的句柄：否则 Mono 在显示时重新生成列，下面设置的列标题和隐藏列都会失效
            IntPtr gridHandle = dgHomework.Handle;
            dgHomework.DataSource = bsHomework;

            // The grid builds its columns from Homework's properties, so these names must match
            // them. The Columns indexer gives null for an unknown name, and the next access then
            // throws.
            dgHomework.Columns["HomeworkId"].Visible = false;
            dgHomework.Columns["CourseId"].Visible = false;

            dgHomework.Columns["Name"].HeaderText = "作业名称";
            dgHomework.Columns["SubmitTime"].HeaderText = "作业时间";
            dgHomework.Columns["CounselingName"].HeaderText = "辅导机构";

            // With no homework, both buttons are disabled, because their request methods read
            // _homeworkList at bsHomework.Position and there would be no row to read.
            if (_homeworkList.Count > 0)
            {
                bsHomework.Position = 0;
            }
            else
            {
                btnCorrect.Enabled = false;
                btnDownload.Enabled = false;
            }
        }

        private void CancelWebRequest()
        {
            _webRequest.IsAbort = true;
        }
        /// <summary>
        /// Reads folderBrowserDialog.SelectedPath, so only btnDownload_Click runs it, after the
        /// folder dialog returns OK. Files download one after another. If one download throws, the
        /// earlier files stay on disk and the method returns false.
        /// </summary>
        private bool DownStudentHomework()
        {
            bool ret = false;

            int homeworkId = _homeworkList[bsHomework.Position].HomeworkId;

            try
            {
                _webRequest.IsAbort = false;
                LanriLor.WebReference.MyWebService service = new LanriLor.WebReference.MyWebService();
                MultStudentHomeworkResult result = service.GetStudentHomeworkListByHomeworkId(0, homeworkId);
                if (!Utility.WebUtility.Check(_webRequest, result.IsSuccess, result.IsCurrentVersion, result.ErrorPrompt))
                {
                    return false;
                }
                _webRequest.StudentHomeworkList = result.StudentHomeworkList;

                WebClient wc = new WebClient();
                string url, filePath;
                foreach (var check in result.StudentHomeworkList)
                {
                    // Swapping backslashes for slashes makes a relative URL that can follow
                    // PubUtility.website. It also lets Path.GetFileName take the last segment.
                    url = check.SubmitFilePath.Replace('\\', '/');
                    
                    filePath = Path.GetFileName(url);
                    // Keeps the name from its seventh character on, so a 20-character name becomes
                    // 14 characters. A name shorter than six characters throws, and the catch
                    // turns that into ErrorPrompt.
                    filePath = filePath.Substring(6);//去除时间特征

                    filePath = folderBrowserDialog.SelectedPath + "\\" + filePath;

                    wc.DownloadFile(PubUtility.website + url, filePath);
                }

                ret = true;
            }
            catch (Exception ex)
            {
                if (!_webRequest.IsAbort)
                {
                    _webRequest.ErrorPrompt = ex.Message;
                    return false;
                }
            }
            return ret;
        }

        /// <summary>
        /// Does the same fetch as DownStudentHomework but downloads nothing; it only fills
        /// StudentHomeworkList for btnCorrect_Click.
        /// </summary>
        private bool GetStudentHomework()
        {
            bool ret = false;

            int homeworkId = _homeworkList[bsHomework.Position].HomeworkId;

            try
            {
                _webRequest.IsAbort = false;
                LanriLor.WebReference.MyWebService service = new LanriLor.WebReference.MyWebService();
                MultStudentHomeworkResult result = service.GetStudentHomeworkListByHomeworkId(0, homeworkId);
                if (!Utility.WebUtility.Check(_webRequest, result.IsSuccess, result.IsCurrentVersion, result.ErrorPrompt))
                {
                    return false;
                }
                _webRequest.StudentHomeworkList = result.StudentHomeworkList;
                ret = true;
            }
            catch (Exception ex)
            {
                if (!_webRequest.IsAbort)
                {
                    _webRequest.ErrorPrompt = ex.Message;
                    return false;
                }
            }
            return ret;
        }

        private void btnCorrect_Click(object sender, EventArgs e)
        {
            FrmWebRequest frm = new FrmWebRequest();
            frm.SetEven(GetStudentHomework, CancelWebRequest);
            var result = frm.ShowDialog();
            if (result == DialogResult.Abort)
            {
                return;
            }

            if (result == DialogResult.No)
            {
                if (_webRequest.ErrorPrompt != null)
                {
                    MessageBox.Show(_webRequest.ErrorPrompt);
                }
                return;
            }

            // The selected row is read again here because GetStudentHomework keeps only the
            // submissions, not the homework id.
            int homeworkId = _homeworkList[bsHomework.Position].HomeworkId;
            _frmMain.CorrectHomework(homeworkId, _webRequest.StudentHomeworkList);
        }

        /// <summary>
        /// The folder must be chosen before the request starts, since DownStudentHomework reads
        /// SelectedPath while it runs. Cancelling the folder dialog sends nothing.
        /// </summary>
        private void btnDownload_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            FrmWebRequest frm = new FrmWebRequest();
            frm.SetEven(DownStudentHomework, CancelWebRequest);
            var result = frm.ShowDialog();
            if (result == DialogResult.Abort)
            {
                return;
            }

            if (result == DialogResult.No)
            {
                if (_webRequest.ErrorPrompt != null)
                {
                    MessageBox.Show(_webRequest.ErrorPrompt);
                }
                return;
            }

            MessageBox.Show("作业已下载！");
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
            this.btnCorrect = new Button();
            this.folderBrowserDialog = new FolderBrowserDialog();
            this.btnDownload = new Button();
            ((ISupportInitialize)(this.bsHomework)).BeginInit();
            ((ISupportInitialize)(this.dgHomework)).BeginInit();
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
            this.dgHomework.Size = new Size(659, 393);
            this.dgHomework.TabIndex = 0;
            // 
            // btnCorrect
            // 
            this.btnCorrect.Location = new Point(733, 12);
            this.btnCorrect.Name = "btnCorrect";
            this.btnCorrect.Size = new Size(75, 23);
            this.btnCorrect.TabIndex = 1;
            this.btnCorrect.Text = "批改结果";
            this.btnCorrect.UseVisualStyleBackColor = true;
            this.btnCorrect.Click += new EventHandler(this.btnCorrect_Click);
            // 
            // folderBrowserDialog
            // 
            this.folderBrowserDialog.Description = "请选择下载的目录";
            // 
            // btnDownload
            // 
            this.btnDownload.Location = new Point(733, 65);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new Size(75, 23);
            this.btnDownload.TabIndex = 2;
            this.btnDownload.Text = "下载作业";
            this.btnDownload.UseVisualStyleBackColor = true;
            this.btnDownload.Click += new EventHandler(this.btnDownload_Click);
            // 
            // FrmHomework
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(833, 476);
            this.Controls.Add(this.btnDownload);
            this.Controls.Add(this.btnCorrect);
            this.Controls.Add(this.dgHomework);
            this.Name = "FrmCorrectHomework";
            ((ISupportInitialize)(this.bsHomework)).EndInit();
            ((ISupportInitialize)(this.dgHomework)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
