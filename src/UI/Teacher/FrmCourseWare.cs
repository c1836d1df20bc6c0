/*
 * Lets a teacher manage the courseware of one teacher course in a borderless dialog. The
 * constructor fills the list panel from the given array through _utilEditCourse, and the
 * CoursewareUpload object is given that same helper together with the panel, progress bar and
 * upload/OK buttons. Upload passes the chosen file and the course id to that object. OK validates
 * the rows, copies them into _webRequest.CoursewareList, then runs UpdateCourseware, which reads
 * that field; success closes the dialog with OK, and Cancel stops the uploader first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LanriLor.Utility;

namespace LanriLor.UI.Teacher
{
    /// <summary>
    /// 互动课的课件管理：列出课件，上传新课件（UtilLectureFile 立即上传），修改名称与说明、删除，
    /// 确定时经 UpdateCourseware 保存课件列表。
    /// </summary>
    public class FrmCourseWare : Form
    {
        /// <summary>
        /// Web请求数据
        /// </summary>
        private class WebRequest : Model.WebRequest
        {
            /// <summary> 要保存的课件 </summary>
            public WebReference.Courseware[] CoursewareList;
        }

        /// <summary>
        /// Carries the list from btnYes_Click to the lambda in UpdateCourseware, which reads it
        /// only when the call runs.
        /// </summary>
        private WebRequest _webRequest = new WebRequest();

        /// <summary>
        /// 课件所属的教师课程
        /// </summary>
        private int _teacherCourseId;

        /// <summary>
        /// 课件行
        /// </summary>
        private UtilEditCourse _utilEditCourse = new UtilEditCourse();

        /// <summary>
        /// 课件上传
        /// </summary>
        private CoursewareUpload _coursewareUpload;

        private Label lbTitle;
        private Label lbHeadName;
        private Label lbHeadContent;
        private Label lbHeadUploadTime;
        private Panel plCoursewareList;
        private Button btnUpload;
        private ProgressBar pbUpload;
        private Button btnYes;
        private Button btnNo;
        private OpenFileDialog openCourseware;

        public FrmCourseWare(int teacherCourseId, WebReference.Courseware[] coursewareList)
        {
            this.InitializeComponent();
            _teacherCourseId = teacherCourseId;
            // Must follow InitializeComponent, because the panel, progress bar and buttons passed
            // here are null until it runs.
            _coursewareUpload = new CoursewareUpload(this, _utilEditCourse, plCoursewareList, pbUpload, btnUpload, btnYes);
            // With a null list the panel simply starts empty.
            if (coursewareList != null)
            {
                _utilEditCourse.SetCourseware(coursewareList, plCoursewareList);
            }
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            // A cancelled file dialog starts no upload.
            if (openCourseware.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            _coursewareUpload.Start(_teacherCourseId, openCourseware.FileName);
        }

        /// <summary>
        /// Web：保存课件列表
        /// </summary>
        private bool UpdateCourseware()
        {
            // Sends whatever btnYes_Click last stored in CoursewareList, so that field must be set
            // before this runs.
            return WebRequestUtility.Call(_webRequest, ms => ms.UpdateCourseware(0, _teacherCourseId, _webRequest.CoursewareList), null);
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            // Invalid rows leave the dialog open with nothing sent.
            if (!_utilEditCourse.CheckCourseware())
            {
                return;
            }
            _webRequest.CoursewareList = _utilEditCourse.GetCoursewareInfo();
            // If the save fails the dialog stays open, so the teacher can press OK again.
            if (!WebRequestUtility.Run(_webRequest, UpdateCourseware))
            {
                return;
            }
            MessageBox.Show("课件保存成功！");
            // Setting DialogResult closes the modal dialog, and the caller sees OK only after a
            // successful save.
            this.DialogResult = DialogResult.OK;
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            // A running upload is stopped; courseware already added by an upload stays on the
            // server.
            _coursewareUpload.Stop();
            this.DialogResult = DialogResult.Cancel;
        }

        private void InitializeComponent()
        {
            Color grey = Color.FromArgb(162, 162, 162);
            this.lbTitle = PageControls.CreateLabel("课件管理", 20, 14, 14f, Color.White);
            this.lbHeadName = PageControls.CreateLabel("课件名称", 40, 56, 12f, grey);
            this.lbHeadContent = PageControls.CreateLabel("课件说明", 270, 56, 12f, grey);
            this.lbHeadUploadTime = PageControls.CreateLabel("上传时间", 722, 56, 12f, grey);
            this.plCoursewareList = new Panel();
            this.btnUpload = PageControls.CreateTextButton("上传课件", 940, 12, 110, this.btnUpload_Click);
            this.pbUpload = new ProgressBar();
            this.btnYes = PageControls.CreateDialogButton("确定", true, 925, 428, this.btnYes_Click);
            this.btnNo = PageControls.CreateDialogButton("取消", false, 790, 428, this.btnNo_Click);
            this.openCourseware = new OpenFileDialog();
            this.SuspendLayout();
            // plCoursewareList
            this.plCoursewareList.AutoScroll = true;
            this.plCoursewareList.BackColor = Color.FromArgb(51, 51, 59);
            this.plCoursewareList.Location = new Point(10, 84);
            this.plCoursewareList.Name = "plCoursewareList";
            this.plCoursewareList.Size = new Size(1040, 330);
            // pbUpload
            this.pbUpload.Location = new Point(700, 18);
            this.pbUpload.Name = "pbUpload";
            this.pbUpload.Size = new Size(220, 18);
            this.pbUpload.Visible = false;
            // openCourseware
            this.openCourseware.Filter = "课件|*.ppt;*.pptx;*.doc;*.docx";
            this.openCourseware.Title = "选择课件";
            // FrmCourseWare
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = PageControls.DialogBack;
            this.ClientSize = new Size(1060, 472);
            this.Controls.AddRange(new Control[] { this.lbTitle, this.lbHeadName, this.lbHeadContent, this.lbHeadUploadTime,
                this.plCoursewareList, this.pbUpload, this.btnUpload, this.btnYes, this.btnNo });
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FrmCourseWare";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "课件管理";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
