using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanriLor.Model;
using LanriLor.Properties;
using LanriLor.UI.Common;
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
        private UtilLectureFile _utilLectureFile = new UtilLectureFile();

        /// <summary>
        /// 正在上传
        /// </summary>
        private bool _isUploading;

        private IContainer components;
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
            if (coursewareList != null)
            {
                _utilEditCourse.SetCourseware(coursewareList, plCoursewareList);
            }
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            if (openCourseware.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            _isUploading = true;
            btnUpload.Enabled = false;
            btnYes.Enabled = false;
            pbUpload.Visible = true;
            _utilLectureFile.ImmediateUpload(_teacherCourseId, openCourseware.FileName, null, pbUpload, UploadEnd);
        }

        /// <summary>
        /// 上传结束（工作线程）
        /// </summary>
        private void UploadEnd(UploadResult result)
        {
            try
            {
                this.BeginInvoke(new Action(() =>
                {
                    _isUploading = false;
                    btnUpload.Enabled = true;
                    btnYes.Enabled = true;
                    pbUpload.Visible = false;
                    if (!result.Success)
                    {
                        MessageBox.Show(result.ErrorPrompt);
                        return;
                    }
                    _utilEditCourse.UploadEnd(result, plCoursewareList);
                }));
            }
            catch (InvalidOperationException)
            {
                // The dialog was closed while uploading.
            }
        }

        private void CancelWebRequest()
        {
            _webRequest.IsAbort = true;
        }

        /// <summary>
        /// Web：保存课件列表
        /// </summary>
        private bool UpdateCourseware()
        {
            try
            {
                _webRequest.IsAbort = false;
                WebReference.MyWebService ms = new WebReference.MyWebService();
                WebReference.Result result = ms.UpdateCourseware(0, _teacherCourseId, _webRequest.CoursewareList);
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

        private void btnYes_Click(object sender, EventArgs e)
        {
            if (!_utilEditCourse.CheckCourseware())
            {
                return;
            }
            _webRequest.CoursewareList = _utilEditCourse.GetCoursewareInfo();
            _webRequest.ErrorPrompt = null;
            FrmWebRequest frmWebRequest = new FrmWebRequest();
            frmWebRequest.SetEven(UpdateCourseware, CancelWebRequest);
            DialogResult dr = frmWebRequest.ShowDialog();
            frmWebRequest.Dispose();
            switch (dr)
            {
                case DialogResult.Abort:
                    return;
                case DialogResult.No:
                    if (_webRequest.ErrorPrompt != null)
                    {
                        MessageBox.Show(_webRequest.ErrorPrompt);
                    }
                    return;
            }
            MessageBox.Show("课件保存成功！");
            this.DialogResult = DialogResult.OK;
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            // A running upload is stopped; courseware already added by an upload stays on the
            // server.
            if (_isUploading)
            {
                _utilLectureFile.StopUpload();
            }
            this.DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 表头标签
        /// </summary>
        private static Label CreateHeadLabel(string text, int left)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.BackColor = Color.Transparent;
            label.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            label.ForeColor = Color.FromArgb(162, 162, 162);
            label.Location = new Point(left, 56);
            label.Text = text;
            return label;
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.lbTitle = new Label();
            this.lbHeadName = CreateHeadLabel("课件名称", 40);
            this.lbHeadContent = CreateHeadLabel("课件说明", 270);
            this.lbHeadUploadTime = CreateHeadLabel("上传时间", 722);
            this.plCoursewareList = new Panel();
            this.btnUpload = new Button();
            this.pbUpload = new ProgressBar();
            this.btnYes = new Button();
            this.btnNo = new Button();
            this.openCourseware = new OpenFileDialog();
            this.SuspendLayout();
            // lbTitle
            this.lbTitle.AutoSize = true;
            this.lbTitle.BackColor = Color.Transparent;
            this.lbTitle.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.lbTitle.ForeColor = Color.White;
            this.lbTitle.Location = new Point(20, 14);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Text = "课件管理";
            // plCoursewareList
            this.plCoursewareList.AutoScroll = true;
            this.plCoursewareList.BackColor = Color.FromArgb(51, 51, 59);
            this.plCoursewareList.Location = new Point(10, 84);
            this.plCoursewareList.Name = "plCoursewareList";
            this.plCoursewareList.Size = new Size(1040, 330);
            // btnUpload
            this.btnUpload.BackColor = Color.FromArgb(63, 65, 72);
            this.btnUpload.FlatAppearance.BorderSize = 1;
            this.btnUpload.FlatStyle = FlatStyle.Flat;
            this.btnUpload.Font = new Font("微软雅黑", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.btnUpload.ForeColor = Color.FromArgb(248, 119, 25);
            this.btnUpload.Location = new Point(940, 12);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new Size(110, 30);
            this.btnUpload.TabIndex = 0;
            this.btnUpload.Text = "上传课件";
            this.btnUpload.UseVisualStyleBackColor = false;
            this.btnUpload.Click += new EventHandler(this.btnUpload_Click);
            // pbUpload
            this.pbUpload.Location = new Point(700, 18);
            this.pbUpload.Name = "pbUpload";
            this.pbUpload.Size = new Size(220, 18);
            this.pbUpload.Visible = false;
            // btnYes
            this.btnYes.BackColor = Color.FromArgb(63, 65, 72);
            this.btnYes.BackgroundImage = Resources.Common_Confirm;
            this.btnYes.FlatAppearance.BorderSize = 0;
            this.btnYes.FlatStyle = FlatStyle.Flat;
            this.btnYes.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.btnYes.ForeColor = Color.White;
            this.btnYes.Location = new Point(925, 428);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new Size(125, 30);
            this.btnYes.TabIndex = 1;
            this.btnYes.Text = "确定";
            this.btnYes.UseVisualStyleBackColor = false;
            this.btnYes.Click += new EventHandler(this.btnYes_Click);
            // btnNo
            this.btnNo.BackColor = Color.FromArgb(63, 65, 72);
            this.btnNo.BackgroundImage = Resources.Common_Cancel;
            this.btnNo.FlatAppearance.BorderSize = 0;
            this.btnNo.FlatStyle = FlatStyle.Flat;
            this.btnNo.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.btnNo.ForeColor = Color.White;
            this.btnNo.Location = new Point(790, 428);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new Size(125, 30);
            this.btnNo.TabIndex = 2;
            this.btnNo.Text = "取消";
            this.btnNo.UseVisualStyleBackColor = false;
            this.btnNo.Click += new EventHandler(this.btnNo_Click);
            // openCourseware
            this.openCourseware.Filter = "课件|*.ppt;*.pptx;*.doc;*.docx";
            this.openCourseware.Title = "选择课件";
            // FrmCourseWare
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(63, 65, 72);
            this.ClientSize = new Size(1060, 472);
            this.Controls.Add(this.lbTitle);
            this.Controls.Add(this.lbHeadName);
            this.Controls.Add(this.lbHeadContent);
            this.Controls.Add(this.lbHeadUploadTime);
            this.Controls.Add(this.plCoursewareList);
            this.Controls.Add(this.pbUpload);
            this.Controls.Add(this.btnUpload);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.btnNo);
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
