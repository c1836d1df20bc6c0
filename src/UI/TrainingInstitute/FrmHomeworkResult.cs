/*
 * Lists submitted homework in the top grid and the selected homework's per-student results in the
 * bottom grid. Both buttons go through RunWebRequest, which takes HomeworkId from the top grid's
 * current position. Viewing fetches the student list, and downloading fetches it again and saves
 * each corrected file into a chosen folder. After either succeeds, ShowResult refills the bottom
 * grid from the last fetch.
 */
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

        /// <summary>
        /// One request object carries the inputs (HomeworkId, FolderPath) and the results
        /// (StudentHomeworkList, DownloadCount) between the request methods and the handlers.
        /// </summary>
        private WebRequest _webRequest = new WebRequest();

        private BindingList<WebReference.Homework> _homeworkList = new BindingList<WebReference.Homework>();

        private BindingList<StudentHomework> _studentHomeworkList = new BindingList<StudentHomework>();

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
            // homeworkList must not be null, because foreach over a null array throws.
            foreach (WebReference.Homework homework in homeworkList)
            {
                _homeworkList.Add(homework);
            }
            InstituteControls.BindGrid(dgHomework, bsHomework, _homeworkList,
                "HomeworkId=", "CourseId=", "Name=作业名称", "SubmitTime=作业时间", "CounselingName=辅导老师");
            InstituteControls.BindGrid(dgResult, bsResult, _studentHomeworkList,
                "StudentId=", "SubmitFilePath=", "StudentName=学生姓名", "CorrectFilePath=批改结果");

            // RunWebRequest indexes _homeworkList by the grid position, so with no homework both
            // buttons are disabled and it is never reached.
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

        /// <summary>
        /// Web：选中作业的学生作业
        /// </summary>
        private bool GetStudentHomework()
        {
            return WebRequestUtility.Call(_webRequest, ms => ms.GetStudentHomeworkListByHomeworkId(0, _webRequest.HomeworkId),
                r => _webRequest.StudentHomeworkList = r.StudentHomeworkList);
        }

        /// <summary>
        /// Web：取学生作业并下载已批改的文件
        /// </summary>
        private bool DownloadCorrectHomework()
        {
            // Downloading always fetches the list first, so it works from the server's current
            // results rather than what the grid shows.
            if (!GetStudentHomework())
            {
                return false;
            }
            try
            {
                // One client is reused for every file, and DownloadFile replaces an existing file
                // of the same name, so two results with the same final name leave only the later
                // one.
                WebClient wc = new WebClient();
                // The count is reset so the closing message reflects only this run.
                _webRequest.DownloadCount = 0;
                foreach (StudentHomework studentHomework in _webRequest.StudentHomeworkList)
                {
                    // Homework not yet corrected has no file.
                    if (string.IsNullOrEmpty(studentHomework.CorrectFilePath))
                    {
                        continue;
                    }
                    // The stored path is turned into a URL path and appended to PubUtility.website
                    // by plain concatenation; for example, "a\\b\\123456x.doc" becomes
                    // "a/b/123456x.doc", saved as "x.doc".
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
                // Files already saved stay in the folder and the count keeps their number;
                // returning false stops the handler before ShowResult.
                if (!_webRequest.IsAbort)
                {
                    _webRequest.ErrorPrompt = ex.Message;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// 对选中的作业运行请求
        /// </summary>
        private bool RunWebRequest(FrmWebRequest.WebRequestEven webRequestEven)
        {
            // The position must be valid, which the constructor ensures by disabling both buttons
            // when there is no homework.
            _webRequest.HomeworkId = _homeworkList[bsHomework.Position].HomeworkId;
            return WebRequestUtility.Run(_webRequest, webRequestEven);
        }

        /// <summary>
        /// 显示学生作业的批改情况
        /// </summary>
        private void ShowResult()
        {
            // The placeholder text is written into the fetched objects themselves; this only runs
            // right after a fetch, on a freshly fetched list.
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
            // Cancelling the folder dialog does nothing, and no request is sent.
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
            // A count of zero means no student had a corrected file, which also covers an empty
            // student list.
            MessageBox.Show(_webRequest.DownloadCount == 0 ? "作业尚未批改！" : "批改结果已下载！");
        }

        private void InitializeComponent()
        {
            this.bsHomework = new BindingSource();
            this.bsResult = new BindingSource();
            this.dgHomework = InstituteControls.CreateGrid("dgHomework", 12, 12, 660, 220);
            this.dgResult = InstituteControls.CreateGrid("dgResult", 12, 245, 660, 220);
            this.btnResult = InstituteControls.CreateButton("btnResult", "查看批改结果", 690, 12, this.btnResult_Click);
            this.btnDownload = InstituteControls.CreateButton("btnDownload", "下载批改结果", 690, 50, this.btnDownload_Click);
            this.folderBrowserDialog = new FolderBrowserDialog();
            this.SuspendLayout();
            this.folderBrowserDialog.Description = "请选择下载的目录";
            // 
            // FrmHomeworkResult
            // 
            InstituteControls.InitPage(this, "FrmHomeworkResult", "作业批改结果");
            this.Controls.AddRange(new Control[] { this.dgHomework, this.dgResult, this.btnResult, this.btnDownload });
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
