/*
 * Lets the user tick courses in a checked list and saves the ticked ones through the web service.
 * The constructor adds each course as a ComboBoxItem and ticks those whose id appears in
 * courseIdList. On confirm, btnYes_Click collects the ticked ids into _chooseIdList, and
 * SetCounselingCourse then sends them from inside a FrmWebRequest dialog. The main form receives
 * the ticked items only after that request has not ended in Abort or No. Cancel, by button or by
 * the form's cancel key, goes straight to the main form and sends no request.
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
    public class FrmCounselingCourseSet : Form
    {
        FrmMain _frmMain;

        private IContainer components;
        private CheckedListBox clbCourse;
        private Button btnYes;
        private Button btnCancel;

        LanriLor.Model.WebRequest _webRequest = new LanriLor.Model.WebRequest();
        private List<int> _chooseIdList;
        public FrmCounselingCourseSet(FrmMain frmMain, List<int> courseIdList, Course[] courseList)
        {
            _frmMain = frmMain;
            InitializeComponent();

            // index follows the position of each added item, so SetItemChecked ticks the course
            // just added. For that reason it must rise for every course, ticked or not.
            int index=0;
            ComboBoxItem item;
            foreach (var course in courseList)
            {
                item = new LanriLor.Utility.ComboBoxItem();
                item.Value = course.CourseId;
                item.Text = course.Name;
                clbCourse.Items.Add(item);
                if (courseIdList.Contains(course.CourseId))
                {
                    clbCourse.SetItemChecked(index, true);
                }
                index++;
            }
        }

        private void CancelWebRequest()
        {
            _webRequest.IsAbort = true;
        }

        private bool SetCounselingCourse()
        {
            bool ret = false;
            try
            {
                _webRequest.IsAbort = false;
                LanriLor.WebReference.MyWebService service = new LanriLor.WebReference.MyWebService();
                // _chooseIdList must already be filled, and btnYes_Click fills it before it starts
                // this method. The current user's id is sent along with the chosen ids.
                Result result = service.UpdateCounselingCourse(0, PubUtility.USER.UserId, _chooseIdList.ToArray());
                if (!Utility.WebUtility.Check(_webRequest, result.IsSuccess, result.IsCurrentVersion, result.ErrorPrompt))
                {
                    return false;
                }
                ret = true;
            }
            catch (Exception ex)
            {
                // After an abort the method returns false and leaves ErrorPrompt as it was.
                if (!_webRequest.IsAbort)
                {
                    _webRequest.ErrorPrompt = ex.Message;
                    return false;
                }
            }
            return ret;
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            _chooseIdList = new List<int>();
            List<ComboBoxItem> chooseItemList = new List<ComboBoxItem>();
            ComboBoxItem item;
            for (int i = 0; i < clbCourse.Items.Count; i++)
            {
                if (clbCourse.GetItemChecked(i))
                {
                    item = (ComboBoxItem)clbCourse.Items[i];
                    _chooseIdList.Add(item.Value);
                    chooseItemList.Add(item);
                }
            }
            // When nothing is ticked, nothing is sent and the main form is not told.
            if (_chooseIdList.Count == 0)
            {
                MessageBox.Show("请选择辅导课程！");
                return;
            }

            FrmWebRequest frm = new FrmWebRequest();
            frm.SetEven(SetCounselingCourse, CancelWebRequest);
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

            // chooseItemList holds the Value and Text of each ticked course, in list order. Its
            // item type is the one that FrmCounselingCourse.SetChooseCourse accepts.
            _frmMain.SetCounselingCourseComplete(chooseItemList);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            _frmMain.SetCounselingCourseCancel();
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
            this.clbCourse = new CheckedListBox();
            this.btnYes = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // clbCourse
            // 
            this.clbCourse.FormattingEnabled = true;
            this.clbCourse.Location = new Point(24, 28);
            this.clbCourse.Name = "clbCourse";
            this.clbCourse.Size = new Size(330, 276);
            this.clbCourse.TabIndex = 0;
            // 
            // btnYes
            // 
            this.btnYes.Location = new Point(377, 28);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new Size(75, 23);
            this.btnYes.TabIndex = 1;
            this.btnYes.Text = "确定";
            this.btnYes.UseVisualStyleBackColor = true;
            this.btnYes.Click += new EventHandler(this.btnYes_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(377, 108);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // FrmCounselingCourseSet
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(771, 468);
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.clbCourse);
            this.Name = "FrmCounselingCourseSet";
            this.ResumeLayout(false);
        }
    }
}
