/*
 * Modal dialog for editing an existing course's summary fields. The caller fills it through
 * InitData with the course and the option lists before showing it. Changing the grade refetches
 * that grade's subjects through a web request. Confirming builds a new TeacherCourse from the
 * inputs, carries over the stored image path and student ids, and runs the image upload and update
 * as one request. The dialog closes with OK only after a successful save, and the caller reads the
 * result through GetTeacherCourse.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LanriLor.Utility;

namespace LanriLor.UI.Teacher
{
    /// <summary>
    /// 编辑一门自有课程的概要（名称、简介、图片、年级、学科、课程性质、授课语言、公开）。
    /// 确定时经 UpdateTeacherCourse 保存，GetTeacherCourse 返回界面要更新的名称、简介和图片。
    /// </summary>
    public class FrmCourseEdit : Form
    {
        /// <summary>
        /// Web请求数据
        /// </summary>
        private class WebRequest : Model.WebRequest
        {
            /// <summary> 要保存的课程 </summary>
            public WebReference.TeacherCourse TeacherCourse;
            /// <summary> 新选的课程图片文件（未更换为 null） </summary>
            public string ImageFile;
            /// <summary> 年级编号 </summary>
            public int GradeId;
            /// <summary> 年级的学科 </summary>
            public List<ComboBoxItem> CourseList;
        }

        /// <summary>
        /// The same request object carries the grade id for subject fetches and the course for the
        /// update.
        /// </summary>
        private WebRequest _webRequest = new WebRequest();

        /// <summary>
        /// 编辑前的课程
        /// </summary>
        private WebReference.TeacherCourse _teacherCourse;

        /// <summary>
        /// 界面上的课程图片
        /// </summary>
        private Image _courseImage;

        /// <summary>
        /// 年级变化时不重新加载学科（初始化中）
        /// </summary>
        private bool _isInit;

        private Label lbName;
        private TextBox tbName;
        private Label lbContent;
        private TextBox tbContent;
        private Label lbImage;
        private PictureBox pbCourseImage;
        private Button btnImage;
        private Label lbGrade;
        private ComboBox cbGrade;
        private Label lbCourse;
        private ComboBox cbCourse;
        private Label lbCourseNature;
        private ComboBox cbCourseNature;
        private Label lbTeachingLanguage;
        private ComboBox cbTeachingLanguage;
        private CheckBox chkIsOpen;
        private Button btnYes;
        private Button btnNo;
        private OpenFileDialog openImage;

        public FrmCourseEdit()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 填入课程数据与各选项列表
        /// </summary>
        public void InitData(WebReference.TeacherCourseResult teacherCourseResult, Image courseImage, List<ComboBoxItem> teachingLanguageList,
            List<ComboBoxItem> courseNatureList, List<ComboBoxItem> gradeList, List<ComboBoxItem> courseList)
        {
            // _isInit is raised while the combo boxes are filled, because setting cbGrade's
            // selection fires SelectedIndexChanged. Without it, that would start a subject fetch
            // instead of using the caller's courseList.
            _isInit = true;
            _teacherCourse = teacherCourseResult.TeacherCourse;
            _courseImage = courseImage;
            tbName.Text = _teacherCourse.Name;
            tbContent.Text = _teacherCourse.Content;
            pbCourseImage.BackgroundImage = courseImage;
            chkIsOpen.Checked = _teacherCourse.IsOpen;
            SetItems(cbTeachingLanguage, teachingLanguageList, _teacherCourse.TeachingLanguageId);
            SetItems(cbCourseNature, courseNatureList, _teacherCourse.CourseNatureId);
            SetItems(cbGrade, gradeList, _teacherCourse.GradeId);
            // Subjects are filled after the grade, from the list the caller supplies for the
            // course's grade.
            SetItems(cbCourse, courseList, _teacherCourse.CourseId);
            _isInit = false;
        }

        /// <summary>
        /// 编辑后的课程；ifdel 为真表示课程已删除（本窗体不删除课程）
        /// </summary>
        public Model.TeacherCourse GetTeacherCourse(out bool ifdel)
        {
            // This dialog only edits, so ifdel is always false.
            ifdel = false;
            Model.TeacherCourse teacherCourse = new Model.TeacherCourse();
            teacherCourse.TeacherCourseId = _teacherCourse.TeacherCourseId;
            teacherCourse.Name = tbName.Text.Trim();
            teacherCourse.Content = tbContent.Text.Trim();
            // CourseImage is the newly chosen picture if there is one, otherwise the image passed
            // to InitData.
            teacherCourse.CourseImage = _courseImage;
            teacherCourse.IsOpen = chkIsOpen.Checked;
            return teacherCourse;
        }

        /// <summary>
        /// 填入选项并选中 value 项（无此项时选第一项）
        /// </summary>
        private static void SetItems(ComboBox comboBox, List<ComboBoxItem> itemList, int value)
        {
            // Clearing the items resets SelectedIndex to -1, which the check after the loop relies
            // on.
            comboBox.Items.Clear();
            // A null list leaves the box empty, so GetValue returns 0 for it.
            if (itemList == null)
            {
                return;
            }
            foreach (ComboBoxItem item in itemList)
            {
                int index = comboBox.Items.Add(item);
                if (item.Value == value)
                {
                    // If several items share the value, the last match stays selected.
                    comboBox.SelectedIndex = index;
                }
            }
            // Example: a stored subject id that is not in the new grade's list leaves nothing
            // selected, so the first subject is chosen.
            if (comboBox.SelectedIndex < 0 && comboBox.Items.Count > 0)
            {
                comboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 选中项的值，未选为 0
        /// </summary>
        private static int GetValue(ComboBox comboBox)
        {
            ComboBoxItem item = comboBox.SelectedItem as ComboBoxItem;
            // SelectedItem is null when nothing is selected, which gives 0.
            return item == null ? 0 : item.Value;
        }

        /// <summary>
        /// Web：年级的学科
        /// </summary>
        private bool GetCourseListByGradeId()
        {
            // The grade id is read from _webRequest, set by the caller before Run.
            return CourseDataUtility.GetCourseList(_webRequest, _webRequest.GradeId, list => _webRequest.CourseList = list);
        }

        /// <summary>
        /// Web：上传新图片（如有）并保存课程
        /// </summary>
        private bool UpdateTeacherCourse()
        {
            WebReference.TeacherCourse teacherCourse = _webRequest.TeacherCourse;
            return CourseDataUtility.UploadCourseImage(_webRequest, teacherCourse, _webRequest.ImageFile)
                && WebRequestUtility.Call(_webRequest, ms => ms.UpdateTeacherCourse(0, teacherCourse), null);
        }

        private void cbGrade_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_isInit)
            {
                return;
            }
            // The grade is stored on _webRequest because GetCourseListByGradeId takes no arguments
            // and reads it from there.
            _webRequest.GradeId = GetValue(cbGrade);
            if (!WebRequestUtility.Run(_webRequest, GetCourseListByGradeId))
            {
                // On failure the subject box is emptied, so btnYes refuses to save until a grade's
                // subjects have loaded.
                cbCourse.Items.Clear();
                return;
            }
            // The current subject id is read before SetItems clears the box. It stays selected if
            // the new grade also has it; otherwise the first subject is picked.
            SetItems(cbCourse, _webRequest.CourseList, GetValue(cbCourse));
        }

        private void btnImage_Click(object sender, EventArgs e)
        {
            if (openImage.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            Image image = PageControls.LoadImage(openImage.FileName);
            if (image == null)
            {
                return;
            }
            // Only the path goes on the request, because the file is uploaded when the user
            // confirms.
            _webRequest.ImageFile = openImage.FileName;
            _courseImage = image;
            pbCourseImage.BackgroundImage = image;
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            if (tbName.Text.Trim() == string.Empty)
            {
                MessageBox.Show("请输入课程名称！");
                return;
            }
            if (tbContent.Text.Trim() == string.Empty)
            {
                MessageBox.Show("请输入课程简介！");
                return;
            }
            // A negative index means the subject box is empty, for example after a failed grade
            // fetch.
            if (cbCourse.SelectedIndex < 0)
            {
                MessageBox.Show("请选择学科！");
                return;
            }
            WebReference.TeacherCourse teacherCourse = new WebReference.TeacherCourse();
            teacherCourse.TeacherCourseId = _teacherCourse.TeacherCourseId;
            teacherCourse.Name = tbName.Text.Trim();
            teacherCourse.Content = tbContent.Text.Trim();
            teacherCourse.GradeId = GetValue(cbGrade);
            teacherCourse.CourseId = GetValue(cbCourse);
            teacherCourse.CourseNatureId = GetValue(cbCourseNature);
            teacherCourse.TeachingLanguageId = GetValue(cbTeachingLanguage);
            teacherCourse.IsOpen = chkIsOpen.Checked;
            // The image path and student ids are copied from the original course because this
            // dialog does not edit them. UploadCourseImage may then set the upload fields on top.
            teacherCourse.CourseImagePath = _teacherCourse.CourseImagePath;
            teacherCourse.StudentIdList = _teacherCourse.StudentIdList;
            _webRequest.TeacherCourse = teacherCourse;
            // On failure the dialog stays open, so the user can retry or cancel.
            if (!WebRequestUtility.Run(_webRequest, UpdateTeacherCourse))
            {
                return;
            }
            // Setting DialogResult on a modal form closes it and returns OK to the caller.
            this.DialogResult = DialogResult.OK;
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// 下拉框
        /// </summary>
        private static ComboBox CreateComboBox(int left, int top)
        {
            ComboBox comboBox = new ComboBox();
            comboBox.BackColor = PageControls.InputBack;
            // DropDownList allows only the listed items to be chosen, so every selection is a
            // ComboBoxItem.
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.FlatStyle = FlatStyle.Flat;
            comboBox.Font = PageControls.CreateFont(10.5f);
            comboBox.ForeColor = Color.White;
            comboBox.Location = new Point(left, top);
            comboBox.Size = new Size(150, 28);
            return comboBox;
        }

        /// <summary>
        /// Only cbGrade gets a SelectedIndexChanged handler. The other boxes are read only when the
        /// user confirms.
        /// </summary>
        private void InitializeComponent()
        {
            Color white = Color.White;
            this.lbName = PageControls.CreateLabel("课程名称：", 20, 22, 12f, white);
            this.tbName = PageControls.CreateTextBox(110, 20, 430, 28, 50, false);
            this.lbContent = PageControls.CreateLabel("课程简介：", 20, 62, 12f, white);
            this.tbContent = PageControls.CreateTextBox(110, 60, 430, 88, 500, true);
            this.lbImage = PageControls.CreateLabel("课程图片：", 20, 162, 12f, white);
            this.pbCourseImage = PageControls.CreateImageBox(110, 160);
            this.btnImage = PageControls.CreateTextButton("更换图片", 290, 222, 100, this.btnImage_Click);
            this.lbGrade = PageControls.CreateLabel("年级：", 20, 272, 12f, white);
            this.cbGrade = CreateComboBox(110, 270);
            this.lbCourse = PageControls.CreateLabel("学科：", 300, 272, 12f, white);
            this.cbCourse = CreateComboBox(390, 270);
            this.lbCourseNature = PageControls.CreateLabel("课程性质：", 20, 316, 12f, white);
            this.cbCourseNature = CreateComboBox(110, 314);
            this.lbTeachingLanguage = PageControls.CreateLabel("授课语言：", 300, 316, 12f, white);
            this.cbTeachingLanguage = CreateComboBox(390, 314);
            this.chkIsOpen = PageControls.CreateCheckBox("chkIsOpen", "公开课", 110, 356);
            this.btnYes = PageControls.CreateDialogButton("确定", true, 415, 400, this.btnYes_Click);
            this.btnNo = PageControls.CreateDialogButton("取消", false, 280, 400, this.btnNo_Click);
            this.openImage = new OpenFileDialog();
            this.SuspendLayout();
            this.tbName.Name = "tbName";
            this.tbContent.Name = "tbContent";
            this.cbGrade.Name = "cbGrade";
            this.cbGrade.SelectedIndexChanged += new EventHandler(this.cbGrade_SelectedIndexChanged);
            this.cbCourse.Name = "cbCourse";
            this.cbCourseNature.Name = "cbCourseNature";
            this.cbTeachingLanguage.Name = "cbTeachingLanguage";
            // openImage
            this.openImage.Filter = "图片|*.jpg;*.jpeg;*.png;*.bmp;*.gif";
            this.openImage.Title = "选择课程图片";
            // FrmCourseEdit
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = PageControls.DialogBack;
            this.ClientSize = new Size(560, 450);
            this.Controls.AddRange(new Control[] { this.lbName, this.tbName, this.lbContent, this.tbContent, this.lbImage,
                this.pbCourseImage, this.btnImage, this.lbGrade, this.cbGrade, this.lbCourse, this.cbCourse, this.lbCourseNature,
                this.cbCourseNature, this.lbTeachingLanguage, this.cbTeachingLanguage, this.chkIsOpen, this.btnYes, this.btnNo });
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FrmCourseEdit";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "编辑课程";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
