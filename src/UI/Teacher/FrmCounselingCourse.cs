/*
 * Shows course names in a list box and, when its button is clicked, fetches the course list from
 * the web service so the main form can continue with both lists. lbCourse and _courseIdList stay
 * in step: item i of the list box names the course whose id is entry i of the list, whether the
 * constructor or SetChooseCourse filled them. The fetch runs inside a FrmWebRequest dialog, which
 * calls GetAllCourse and, to abort, CancelWebRequest. Both of those write _webRequest, and the
 * click handler reads it afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanriLor.UI.Common;
using LanriLor.WebReference;
using LanriLor.Model;
using LanriLor.Utility;

namespace LanriLor.UI.Teacher
{
    public class FrmCounselingCourse: Form
    {
        FrmMain _frmMain;

        private IContainer components;
        private ListBox lbCourse;
        private Button btnSetup;

        /// <summary>
        /// Adds CourseList to the shared request state so GetAllCourse can pass the fetched courses
        /// to btnSetup_Click.
        /// </summary>
        private class WebRequest : LanriLor.Model.WebRequest
        {
            public LanriLor.WebReference.Course[] CourseList;
        }
        private WebRequest _webRequest = new WebRequest();
        private List<int> _courseIdList;
        public FrmCounselingCourse(FrmMain frmMain, Course[] courseList)
        {
            _frmMain = frmMain;
            InitializeComponent();

            _courseIdList = new List<int>();
            foreach (var course in courseList)
            {
                _courseIdList.Add(course.CourseId);
                lbCourse.Items.Add(course.Name);
            }
        }

        public void SetChooseCourse(List<LanriLor.Utility.ComboBoxItem> chooseItemList)
        {
            lbCourse.Items.Clear();
            _courseIdList = new List<int>();
            foreach (var course in chooseItemList)
            {
                _courseIdList.Add(course.Value);
                lbCourse.Items.Add(course.Text);
            }
        }
        private void CancelWebRequest()
        {
            _webRequest.IsAbort = true;
        }

        /// <summary>
        /// Returns true only when the call succeeds and WebUtility.Check accepts the result. An
        /// exception stores its message in ErrorPrompt, unless CancelWebRequest has set IsAbort; in
        /// that case the method returns false with no new message.
        /// </summary>
        private bool GetAllCourse()
        {
            bool ret = false;
            try
            {
                // Reset first, so that an abort from an earlier run does not silence this run's
                // errors.
                _webRequest.IsAbort = false;
                LanriLor.WebReference.MyWebService service = new LanriLor.WebReference.MyWebService();
                MultCourseResult result = service.GetCourseList(0);
                if (!Utility.WebUtility.Check(_webRequest, result.IsSuccess, result.IsCurrentVersion, result.ErrorPrompt))
                {
                    return false;
                }
                _webRequest.CourseList = result.CourseList;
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
        private void btnSetup_Click(object sender, EventArgs e)
        {
            FrmWebRequest frm = new FrmWebRequest();
            frm.SetEven(GetAllCourse, CancelWebRequest);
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

            // Any result other than Abort or No ends here: the ids shown now and the fetched list
            // go to the main form.
            _frmMain.SetCounselingCourse(_courseIdList, _webRequest.CourseList);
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
            this.lbCourse = new ListBox();
            this.btnSetup = new Button();
            this.SuspendLayout();
            // 
            // lbCourse
            // 
            this.lbCourse.FormattingEnabled = true;
            this.lbCourse.ItemHeight = 12;
            this.lbCourse.Location = new Point(88, 44);
            this.lbCourse.Name = "lbCourse";
            this.lbCourse.Size = new Size(272, 232);
            this.lbCourse.TabIndex = 0;
            // 
            // btnSetup
            // 
            this.btnSetup.Location = new Point(383, 44);
            this.btnSetup.Name = "btnSetup";
            this.btnSetup.Size = new Size(75, 23);
            this.btnSetup.TabIndex = 1;
            this.btnSetup.Text = "设置";
            this.btnSetup.UseVisualStyleBackColor = true;
            this.btnSetup.Click += new EventHandler(this.btnSetup_Click);
            // 
            // FrmCounselingCourse
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(934, 466);
            this.Controls.Add(this.btnSetup);
            this.Controls.Add(this.lbCourse);
            this.Name = "FrmCounselingCourse";
            this.Text = "FrmCounselingCourse";
            this.ResumeLayout(false);
        }
    }
}
