/*
 * Wraps one immediate courseware upload for a course page. Start disables the given buttons, shows
 * the progress bar and hands UploadEnd to UtilLectureFile as its completion callback. UploadEnd
 * posts back to the owner control's thread, restores the controls, and then either shows the error
 * or adds the new courseware row through UtilEditCourse. IsUploading is the state shared with the
 * page: the page checks it before saving, and Stop uses it to decide whether there is anything to
 * cancel.
 */
using System;
using System.Windows.Forms;
using LanriLor.Model;
using LanriLor.Utility;

namespace LanriLor.UI.Teacher
{
    /// <summary>
    /// 课件的立即上传（UtilLectureFile）：上传期间停用按钮、显示进度条，
    /// 结束后在界面线程把新课件加入 UtilEditCourse 的课件行，失败时提示。
    /// </summary>
    internal class CoursewareUpload
    {
        private UtilLectureFile _utilLectureFile = new UtilLectureFile();
        private UtilEditCourse _utilEditCourse;
        private Control _owner;
        private Panel _plCoursewareList;
        private ProgressBar _progressBar;
        private Button[] _buttonList;

        /// <summary>
        /// 正在上传
        /// </summary>
        public bool IsUploading { get; private set; }

        public CoursewareUpload(Control owner, UtilEditCourse utilEditCourse, Panel plCoursewareList, ProgressBar progressBar, params Button[] buttonList)
        {
            _owner = owner;
            _utilEditCourse = utilEditCourse;
            _plCoursewareList = plCoursewareList;
            _progressBar = progressBar;
            _buttonList = buttonList;
        }

        /// <summary>
        /// 开始上传课件到教师课程
        /// </summary>
        public void Start(int teacherCourseId, string fileName)
        {
            // The flag is raised before the upload begins, so a save or cancel during the transfer
            // already sees it.
            SetUploading(true);
            _utilLectureFile.ImmediateUpload(teacherCourseId, fileName, null, _progressBar, UploadEnd);
        }

        /// <summary>
        /// 停止正在进行的上传
        /// </summary>
        public void Stop()
        {
            // Stop does nothing when no upload is running, so a cancel button can call it without
            // checking first.
            if (IsUploading)
            {
                _utilLectureFile.StopUpload();
            }
        }

        private void SetUploading(bool isUploading)
        {
            IsUploading = isUploading;
            _progressBar.Visible = isUploading;
            foreach (Button button in _buttonList)
            {
                button.Enabled = !isUploading;
            }
        }

        /// <summary>
        /// 上传结束（工作线程）
        /// </summary>
        private void UploadEnd(UploadResult result)
        {
            try
            {
                // The callback arrives on a worker thread, and WinForms controls may only be
                // changed on the thread that owns them, so all UI work is posted through
                // BeginInvoke on the owner.
                _owner.BeginInvoke(new Action(() =>
                {
                    // Controls are restored before the result is checked, so the buttons come back
                    // and the bar hides on failure as well as on success.
                    SetUploading(false);
                    if (!result.Success)
                    {
                        MessageBox.Show(result.ErrorPrompt);
                        return;
                    }
                    _utilEditCourse.UploadEnd(result, _plCoursewareList);
                }));
            }
            catch (InvalidOperationException)
            {
                // The page was closed while uploading.
            }
        }
    }
}
