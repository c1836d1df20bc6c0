/*
 * Lets the user pick a training group, course and tutor, build a grid of local image or video
 * files each tagged with a student name, and submit them as one homework. Each web call runs
 * through a modal Common.FrmWebRequest. SetEven hands it a bool callback
 * (GetTeacherListByCourseId, GetTrainingStudent or UploadHomework) and CancelWebRequest. Inputs,
 * fetched lists and error text pass between the handlers and the callbacks only through the shared
 * _webRequest field. The grid is bound through bsUpload to _homeworkList, so delete and rename act
 * on the row at bsUpload.Position. Submitting runs Check, copies the selections into _webRequest,
 * then uploads.
 */
using LanriLor.Model;
using LanriLor.Utility;
using LanriLor.WebReference;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Homework = LanriLor.Model.Homework;

namespace LanriLor.UI.TrainingInstitute {
    using User = LanriLor.WebReference.User;
    public partial class FrmSubmitHomework : Form
    {
        /// <summary>
        /// Carries the selected ids and the fetched teacher and student lists between the event
        /// handlers and the callbacks. It also carries the inherited IsAbort and ErrorPrompt, which
        /// every callback and every dialog result check use.
        /// </summary>
        private class WebRequest : Model.WebRequest
        {
            public int GroupId;
            public int CourseId;
            public int TeacherId;
            public string HomeworkName;
            public HomeworkType HomeworkType;
            public User[] TeacherList;
            public User[] StudentList;
        }
        /// <summary>
        /// One instance is shared by all requests on this form, so fields set by one request are
        /// still set for the next.
        /// </summary>
        private WebRequest _webRequest = new WebRequest();
        /// <summary>
        /// The rows of dgUpload. Because the grid is bound through bsUpload, Add, RemoveAt and
        /// Clear on this list show in the grid at once.
        /// </summary>
        private BindingList<Homework> _homeworkList;
        /// <summary>
        /// Both list boxes hold ComboBoxItem objects whose Value is the id. The selection handlers
        /// and btnYes_Click cast SelectedItem back to ComboBoxItem to read it.
        /// </summary>
        public FrmSubmitHomework(TrainingGroup[] groupList, Course[] courseList)
        {
            InitializeComponent();
            foreach (TrainingGroup tg in groupList)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Value = tg.TrainingGroupId;
                item.Text = tg.Name;
                lbGroup.Items.Add(item);
            }
            foreach (Course tg in courseList)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Value = tg.CourseId;
                item.Text = tg.Name;
                lbCourse.Items.Add(item);
            }

            _homeworkList = new BindingList<Homework>();
            this.bsUpload.DataSource = _homeworkList;
            // Attached before DataSource is assigned, so the column setup also runs for the first
            // binding.
            this.dgUpload.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(this.dgUpload_DataBindingComplete);
            this.dgUpload.DataSource = this.bsUpload;
            // Setting index 0 fires lbHomeworkType_SelectedIndexChanged, which replaces the
            // designer text of btnOperator and sets the picture filter from the start.
            this.lbHomeworkType.SelectedIndex = 0;
        }

        /// <summary>
        /// Mono makes the bound columns anew when the grid's handle is created, so they are set after every binding.
        /// </summary>
        private void dgUpload_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // The type is fixed per row when the file is added, so users cannot change it in the
            // grid.
            this.dgUpload.Columns["HomeworkType"].Visible = false;

            this.dgUpload.Columns["StudentName"].HeaderText = "学生姓名";
            this.dgUpload.Columns["FilePath"].HeaderText = "作业路径";
            // StudentName stays editable in the grid, besides being set through btnStudent.
            this.dgUpload.Columns["FilePath"].ReadOnly = true;
        }

        #region 获取讲师列表
        /// <summary>
        /// Only sets a flag. Each callback's catch block reads it and leaves ErrorPrompt alone when
        /// an exception follows a cancel.
        /// </summary>
        private void CancelWebRequest()
        {
            this._webRequest.IsAbort = true;
        }
        /// <summary>
        /// Reads CourseId, which lbCourse_SelectedIndexChanged sets before opening the dialog, and
        /// sends it with the current user's id. On success it stores the users in TeacherList. When
        /// WebUtility.Check fails it returns false.
        /// </summary>
        private bool GetTeacherListByCourseId()
        {
            bool result = false;
            try
            {
                _webRequest.IsAbort = false;
                MyWebService ws = new MyWebService();
                MultUserResult res = ws.GetTeacherListByCourseId(0, PubUtility.USER.UserId, _webRequest.CourseId);
                if (!WebUtility.Check(_webRequest, res.IsSuccess, res.IsCurrentVersion, res.ErrorPrompt))
                {
                    return false;
                }
                _webRequest.TeacherList = res.UserList;
                result = true;
            }
            catch (Exception ex)
            {
                // After a cancel, the exception is swallowed and the method returns result, which
                // is still false.
                if (!_webRequest.IsAbort)
                {
                    _webRequest.ErrorPrompt = ex.Message;
                    return false;
                }
            }
            return result;
        }
        #endregion

        private void lbCourse_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Cleared first, so a cancelled or failed fetch leaves no tutor to select and Check
            // blocks submission.
            this.lbTeacher.Items.Clear();
            ComboBoxItem item = (ComboBoxItem)this.lbCourse.SelectedItem;
            this._webRequest.CourseId = item.Value;
            Common.FrmWebRequest frm = new Common.FrmWebRequest();
            frm.SetEven(new Common.FrmWebRequest.WebRequestEven(GetTeacherListByCourseId), new Common.FrmWebRequest.CancelEven(CancelWebRequest));
            // Abort returns silently and No shows ErrorPrompt if one was set. Any other result
            // counts as success, and only then is TeacherList read.
            var result = frm.ShowDialog();
            switch (result)
            {
                case DialogResult.Abort: return;
                case DialogResult.No:
                    if (this._webRequest.ErrorPrompt != null)
                    {
                        MessageBox.Show(this._webRequest.ErrorPrompt);
                    }
                    return;
                default: break;
            }

            foreach (User tg in this._webRequest.TeacherList)
            {
                ComboBoxItem citem = new ComboBoxItem();
                citem.Value = tg.UserId;
                citem.Text = tg.Name;
                this.lbTeacher.Items.Add(citem);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // With MultiSelect off, Position follows the grid's current row. The row buttons are
            // disabled once the list is empty because they index _homeworkList by that position.
            this._homeworkList.RemoveAt(this.bsUpload.Position);
            if (this._homeworkList.Count == 0)
            {
                this.btnDelete.Enabled = false;
                this.btnStudent.Enabled = false;
            }
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            if (this.openFile.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // Lower-cased only for the duplicate test, so "C:\A.JPG" and "c:\a.jpg" count as the
            // same file. The row stores the original FileName.
            string filePath = this.openFile.FileName.ToLower();
            foreach (Homework temp in this._homeworkList)
            {
                //如果已经添加过此作业，则提示
                if (temp.FilePath != null && temp.FilePath.ToLower() == filePath)
                {
                    MessageBox.Show("此作业已存在，不允许重复添加！");
                    return;
                }
            }
            Homework clip = new Homework();
            // The type is taken from the selector at add time. Switching the selector later leaves
            // earlier rows unchanged, and Check catches the mix.
            clip.HomeworkType = ((this.lbHomeworkType.SelectedIndex == 0) ? HomeworkType.Image : HomeworkType.Video);
            // The default student name is the file name without extension, e.g. "s01.jpg" gives
            // "s01".
            clip.StudentName = Path.GetFileNameWithoutExtension(this.openFile.FileName);
            clip.FilePath = this.openFile.FileName;
            this._homeworkList.Add(clip);
            this.btnDelete.Enabled = true;
            this.btnStudent.Enabled = true;
        }

        private void lbHomeworkType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 means picture homework: the capture button and the file filter both switch
            // with the selection. Any other index means mp4 video.
            if (this.lbHomeworkType.SelectedIndex == 0)
            {
                this.btnOperator.Text = "拍照";
                this.openFile.Filter = "jpg,png,bmp,gif,tif|*.jpg;*.png;*.gif;*.bmp";
            }
            else
            {
                this.btnOperator.Text = "录视频";
                this.openFile.Filter = "mp4|*.mp4";
            }
        }

        private void btnOperator_Click(object sender, EventArgs e)
        {
            // 拍照 for picture homework, 录视频 for video homework: the files are saved in the
            // window's folder and then added with 添加作业.
            Form frm = (this.lbHomeworkType.SelectedIndex == 0) ? (Form)new GallaVex.Photograph() : new GallaVex.Videotape();
            frm.ShowDialog();
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            frm.Dispose();
        }

        #region 上传作业

        /// <summary>
        /// Checks in order and reports only the first failure.
        /// </summary>
        private bool Check()
        {
            if (this.lbGroup.SelectedItem == null)
            {
                MessageBox.Show("请选择组别！");
                return false;
            }
            if (this.lbCourse.SelectedItem == null)
            {
                MessageBox.Show("请选择课程！");
                return false;
            }
            if (this.lbTeacher.SelectedItem == null)
            {
                MessageBox.Show("请选择辅导老师！");
                return false;
            }
            if (this.tbHomeworkName.Text.Trim() == string.Empty)
            {
                MessageBox.Show("请输入作业名称！");
                return false;
            }
            if (_homeworkList.Count == 0)
            {
                MessageBox.Show("请添加作业！");
                return false;
            }
            List<string> filePathList = new List<string>();
            foreach (Homework homework in _homeworkList)
            {
                // Names are compared trimmed and lower-cased, and null counts as empty. So " S01"
                // and "s01" clash, and so do two rows with empty names. The list holds names
                // despite its variable name.
                string studentName = (homework.StudentName ?? string.Empty).Trim().ToLower();
                if (filePathList.Contains(studentName))
                {
                    MessageBox.Show("学生姓名不能重复！");
                    return false;
                }
                filePathList.Add(studentName);
            }
            // Safe to index because the list was checked non-empty above. All rows must match the
            // first, because btnYes_Click sends one type for the whole submission.
            HomeworkType homeworkType = this._homeworkList[0].HomeworkType;
            foreach (Homework homework in _homeworkList)
            {
                if (homework.HomeworkType != homeworkType)
                {
                    MessageBox.Show("添加的作业类型不一致！");
                    return false;
                }
            }
            return true;
            
        }
        /// <summary>
        /// Gets a fresh upload id, then builds uploadInfo as the CreateTime formatted "yyyy-MM-dd",
        /// a space, and the id. It uploads each file under that key and finally calls
        /// CompleteUploadHomework with the ids, type, key and name. The first failing step stops
        /// the whole sequence.
        /// </summary>
        private bool UploadHomework()
        {
            bool result = false;
            try
            {
                this._webRequest.IsAbort = false;
                MyWebService ws = new MyWebService();
                UploadTimeFileResult idResult = ws.GetUploadFileId(0);
                if (!WebUtility.Check(this._webRequest, idResult.IsSuccess, idResult.IsCurrentVersion, idResult.ErrorPrompt))
                {
                    return false;
                }
                string uploadInfo = idResult.UploadTempFile.CreateTime.ToString("yyyy-MM-dd") + " " + idResult.UploadTempFile.UploadTempFileId.ToString();
                foreach (Homework homework in _homeworkList)
                {
                    // Checked right before reading, since a file can be moved or deleted after it
                    // was added.
                    if (!File.Exists(homework.FilePath))
                    {
                        this._webRequest.ErrorPrompt = homework.FilePath + " 文件不存在！";
                        return false;
                    }

                    // The uploaded name is the trimmed student name plus the file's own extension,
                    // e.g. "s01" and "x.JPG" give "s01.JPG". Check keeps these names distinct.
                    string fileName = (homework.StudentName ?? string.Empty).Trim() + Path.GetExtension(homework. FilePath);
                    Result updateFileResult;
                    FileStream fs = new FileStream(homework.FilePath, FileMode.Open, FileAccess.Read);
                    // The whole file is read into memory and sent in one call.
                    byte[] buffer = new byte[fs.Length];
                    fs.Read(buffer, 0, buffer.Length);
                    fs.Close();
                    updateFileResult = ws.UploadFile(0, uploadInfo, fileName, buffer);
                    if (!WebUtility.Check(this. _webRequest, updateFileResult.IsSuccess, updateFileResult.IsCurrentVersion, updateFileResult.ErrorPrompt))
                    {
                        return false;
                    }
                    
                }
                // Reached only after every file was uploaded. uploadInfo ties those files to this
                // submission.
                Result completeResult = ws.CompleteUploadHomework(0,this._webRequest.GroupId,this._webRequest.TeacherId,this._webRequest.CourseId,this._webRequest.HomeworkType,uploadInfo,this._webRequest.HomeworkName);
                if (!WebUtility.Check(this._webRequest, completeResult.IsSuccess, completeResult.IsCurrentVersion, completeResult.ErrorPrompt))
                {
                    return false;
                }

                result = true;
            }
            catch (Exception ex)
            {
                if (!_webRequest.IsAbort)
                {
                    _webRequest.ErrorPrompt = ex.Message;
                    return false;
                }
            }
            return result;
        }
        /// <summary>
        /// Copies the selections into _webRequest only after validation, because the upload
        /// callback reads them from there. The type comes from the rows, not from the selector.
        /// </summary>
        private void btnYes_Click(object sender, EventArgs e)
        {
            if (!Check())
            {
                return;
            }
            ComboBoxItem groupItem = (ComboBoxItem)this.lbGroup.SelectedItem;
            this._webRequest.GroupId =groupItem .Value ;
            ComboBoxItem courseItem = (ComboBoxItem)this.lbCourse.SelectedItem;
            this._webRequest.CourseId =courseItem.Value;
            ComboBoxItem teacherItem = (ComboBoxItem)this.lbTeacher.SelectedItem;
            this._webRequest.TeacherId = teacherItem.Value;

            this._webRequest.HomeworkType = this._homeworkList[0].HomeworkType;
            this._webRequest.HomeworkName = this.tbHomeworkName.Text.Trim();
            Common.FrmWebRequest frm = new Common.FrmWebRequest();
            frm.SetEven(new Common.FrmWebRequest.WebRequestEven(UploadHomework), new Common.FrmWebRequest.CancelEven(CancelWebRequest));
            var result = frm.ShowDialog();
            switch (result)
            {
                case DialogResult.Abort: return;
                case DialogResult.No:
                    if (this._webRequest.ErrorPrompt != null)
                    {
                        MessageBox.Show(this._webRequest.ErrorPrompt);
                    }
                    return;
                default: break;
            }
            // On success the rows and the tutor list are cleared. Group, course and homework name
            // stay, but Check rejects the next submission until tutors are fetched again through
            // lbCourse.
            this._homeworkList.Clear();
            this.btnDelete.Enabled = false;
            this.btnStudent.Enabled = false;
            this.lbTeacher.Items.Clear();
            MessageBox.Show("作业提交成功！");
        }
        #endregion
        #region 获取学生列表
        /// <summary>
        /// Same pattern as GetTeacherListByCourseId, but keyed by the GroupId that
        /// lbGroup_SelectedIndexChanged sets. It fills StudentList.
        /// </summary>
        private bool GetTrainingStudent()
        {
            bool result = false;
            try
            {
                _webRequest.IsAbort = false;
                MyWebService ws = new MyWebService();
                MultUserResult res = ws.GetStudentListByGroupId(0, _webRequest.GroupId);
                if (!WebUtility.Check(_webRequest, res.IsSuccess, res.IsCurrentVersion, res.ErrorPrompt))
                {
                    return false;
                }
                _webRequest.StudentList = res.UserList;
                result = true;
            }
            catch (Exception ex)
            {
                if (!_webRequest.IsAbort)
                {
                    _webRequest.ErrorPrompt = ex.Message;
                    return false;
                }
            }
            return result;
        }
        #endregion
        private void lbGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBoxItem item = (ComboBoxItem)this.lbGroup.SelectedItem;
            // Set here for the fetch. btnYes_Click sets it again from the selection before
            // uploading.
            this._webRequest.GroupId = item.Value;
            this.lbStudent.Items.Clear();
            Common.FrmWebRequest frm = new Common.FrmWebRequest();
            frm.SetEven(new Common.FrmWebRequest.WebRequestEven(GetTrainingStudent), new Common.FrmWebRequest.CancelEven(CancelWebRequest));
            var result = frm.ShowDialog();
            switch (result)
            {
                case DialogResult.Abort: return;
                case DialogResult.No:
                    if (this._webRequest.ErrorPrompt != null)
                    {
                        MessageBox.Show(this._webRequest.ErrorPrompt);
                    }
                    return;
                default: break;
            }
            foreach (User tg in this._webRequest.StudentList)
            {
                // Students are added as plain name strings, not ComboBoxItem, so btnStudent_Click
                // reads them with ToString.
                this.lbStudent.Items.Add(tg.Name);
            }
        }

        private void btnStudent_Click(object sender, EventArgs e)
        {
            if (this.lbStudent.SelectedItem == null)
            {
                MessageBox.Show("请选择要交作业的学生！");
                return;
            }
            // Writes the chosen name into the current grid row. The button is enabled only while
            // rows exist, and Refresh redraws the grid so the new name shows.
            _homeworkList[bsUpload.Position].StudentName = this.lbStudent.SelectedItem.ToString();
            this.dgUpload.Refresh();
        }
    }
}
