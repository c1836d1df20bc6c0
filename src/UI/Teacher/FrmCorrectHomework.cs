/*
 * Shows a homework's student submissions in a grid, lets the teacher attach one correction file
 * per student, then uploads every file and completes the correction through the web service.
 * lbHomeworkType sets the file filter, and btnOpen assigns a chosen file to the grid's current
 * row. btnYes runs Check, stores the shared type in _webRequest and shows FrmWebRequest, which
 * runs UploadHomework and calls CancelWebRequest on cancel. _webRequest is shared by those
 * callbacks and carries the error text back to btnYes_Click, which reports success or cancel to
 * FrmMain.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using LanriLor.Model;
using LanriLor.Utility;
using LanriLor.WebReference;
using LanriLor.UI.Common;

namespace LanriLor.UI.Teacher
{
    public partial class FrmCorrectHomework : Form
    {
        /// <summary>
        /// Adds the correction type to submit, set in btnYes_Click before the upload runs.
        /// </summary>
        private class WebRequest : Model.WebRequest
        {
            public HomeworkType HomeworkType;
        }

        /// <summary>
        /// Grid row type; AlreadyCorrect shows as an extra column.
        /// </summary>
        private class Homework : Model.Homework
        {
            public bool AlreadyCorrect { get; set; }
        }

        private FrmMain _frmMain;
        private WebRequest _webRequest = new WebRequest();
        /// <summary>
        /// Backs the grid through bsHomework, one row per student in the order given to the
        /// constructor.
        /// </summary>
        private BindingList<Homework> _homeworkList;
        private int _homeworkId;

        public FrmCorrectHomework(int homeworkId, StudentHomework[] studentHomeworkList, FrmMain frmMain)
        {
            _homeworkId = homeworkId;
            _frmMain = frmMain;
            InitializeComponent();

            _homeworkList = new BindingList<Homework>();
            foreach (var item in studentHomeworkList)
            {
                var homework = new Homework();
                homework.StudentName = item.StudentName;
                // Marks rows that already have a correction on the server; FilePath still starts
                // empty, so Check requires a new file for every row anyway.
                homework.AlreadyCorrect = !string.IsNullOrEmpty(item.CorrectFilePath);
                _homeworkList.Add(homework);
            }

            bsHomework.DataSource = _homeworkList;
            // 先创建表格的句柄：否则 Mono 在显示时重新生成列，下面设置的列标题和隐藏列都会失效
            IntPtr gridHandle = dgHomework.Handle;
            dgHomework.DataSource = bsHomework;
            dgHomework.Columns["HomeworkType"].Visible = false;
            dgHomework.Columns["StudentName"].HeaderText = "学生姓名";
            dgHomework.Columns["FilePath"].HeaderText = "批改结果路径";
            dgHomework.Columns["AlreadyCorrect"].HeaderText = "已批改";

            // Choosing index 0 raises SelectedIndexChanged, which sets the button text and the
            // picture filter.
            lbHomeworkType.SelectedIndex = 0;
        }

        private void lbHomeworkType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lbHomeworkType.SelectedIndex == 0)
            {
                btnOperator.Text = "拍照";
                openFile.Filter = "jpg,png,bmp,gif,tif|*.jpg;*.png;*.gif;*.bmp";
            }
            else
            {
                btnOperator.Text = "录视频";
                openFile.Filter = "mp4|*.mp4"; ;
            }
        }

        /// <summary>
        /// Rejects a file already attached to any row, comparing paths case-insensitively, then
        /// attaches it to the row at bsHomework.Position.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            if (openFile.ShowDialog() != DialogResult.OK) return;

            string filePath = openFile.FileName.ToLower();
            foreach (var item in _homeworkList)
            {
                if (string.Equals(item.FilePath, filePath, StringComparison.OrdinalIgnoreCase))
                {
                    MessageBox.Show("此批改结果已存在，不允许重复添加！");
                    return;
                }
            }


            var homework = _homeworkList[bsHomework.Position];
            // Index 0 means picture and any other index means video.
            homework.HomeworkType = lbHomeworkType.SelectedIndex == 0 ? HomeworkType.Picture : HomeworkType.Video;
            homework.FilePath = openFile.FileName;
            homework.AlreadyCorrect = true;
            dgHomework.Refresh();
        }

        /// <summary>
        /// Each row needs a file, and all rows must share the first row's type because one type is
        /// submitted for the whole batch.
        /// </summary>
        private bool Check()
        {
            var homeworkType =_homeworkList[0].HomeworkType;
            foreach (var item in _homeworkList)
            {
                if (string.IsNullOrEmpty(item.FilePath))
                {
                    MessageBox.Show(string.Format("学生 '{0}' 还未设置批改结果！", item.StudentName));
                    return false;
                }

                if (item.HomeworkType != homeworkType)
                {
                    MessageBox.Show("添加的批改结果类型不一致！");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false with ErrorPrompt set on a service or missing-file failure; an exception
        /// after cancel returns false without a message.
        /// </summary>
        private bool UploadHomework()
        {
            bool success = false;
            try
            {

                _webRequest.IsAbort = false;
                var s = new MyWebService();
                var result = s.GetUploadFileId(0);
                if(!WebUtility.Check(_webRequest, result.IsSuccess, result.IsCurrentVersion, result.ErrorPrompt)) return false;

                // One key, the upload record's date plus its id, groups every uploaded file and is
                // sent again when completing the correction.
                string fileType = result.UploadTempFile.CreateTime.ToString("yyyy-MM-dd") + " "
                    + result.UploadTempFile.UploadTempFileId.ToString();

                foreach (var homework in _homeworkList)
                {
                    if (!File.Exists(homework.FilePath))
                    {
                        _webRequest.ErrorPrompt = homework.FilePath + " 文件不存在！";
                        return false;
                    }

                    // Each file is renamed to the student's name plus its original extension, e.g.
                    // a .png becomes StudentName.png.
                    string fileName = homework.StudentName + Path.GetExtension(homework.FilePath);
                    var fs = new FileStream(homework.FilePath, FileMode.Open, FileAccess.Read);
                    var fileBuff = new byte[fs.Length];
                    fs.Read(fileBuff, 0, fileBuff.Length);
                    fs.Close();

                    //上传文件
                    var uploadResult = s.UploadFile(0, fileType, fileName, fileBuff);
                    if (!WebUtility.Check(_webRequest, uploadResult.IsSuccess, uploadResult.IsCurrentVersion, uploadResult.ErrorPrompt)) return false;  
                }

                //提交批改
                s.CompleteCorrectHomework(0, _homeworkId, _webRequest.HomeworkType, fileType);
                success = true;
            }
            catch (Exception ex)
            {
                // After CancelWebRequest set IsAbort, the exception is ignored and success stays
                // false.
                if (!_webRequest.IsAbort)
                {
                    _webRequest.ErrorPrompt = ex.Message;
                    return false;
                }
            }

            return success;
        }

        private void CancelWebRequest()
        {
            // Lets UploadHomework tell a cancel-caused exception from a real failure.
            _webRequest.IsAbort = true;
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            if (!Check()) return;

            // This type is taken from the rows, which Check has confirmed all share one type.
            _webRequest.HomeworkType = _homeworkList[0].HomeworkType;

            var frmWebRequest = new FrmWebRequest();
            frmWebRequest.SetEven(UploadHomework, CancelWebRequest);
            var result = frmWebRequest.ShowDialog();
            // Abort means the user cancelled and nothing is shown; No shows ErrorPrompt if set;
            // any other result counts as success.
            switch (result)
            {
                case DialogResult.Abort:
                    return;
                case DialogResult.No:
                    if(_webRequest.ErrorPrompt != null) MessageBox.Show(_webRequest.ErrorPrompt);
                    return;
            }

            MessageBox.Show("作业批改成功！");
            _frmMain.CorrectHomeworkComplete();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Leaves closing this form to FrmMain.
            _frmMain.CorrectHomeworkCancel();
        }

    }
}
