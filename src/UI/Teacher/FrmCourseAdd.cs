/*
 * Builds the embedded new-course page by hand and drives it through blocking web requests. On load
 * it fetches the language, nature and grade lists plus the first grade's subjects, then fills two
 * single-choice label rows and two home-made drop-down panels. The chosen ids are kept in
 * _baseData. _webRequest holds the fetched lists and, at save time, the course, students and
 * courseware that AddTeacherCourse submits. Student and courseware rows live in UtilEditCourse,
 * and uploads run through CoursewareUpload, whose IsUploading flag blocks saving. The page ends by
 * calling AddCourseComplete with a small course model, or AddCourseCancel, on the main form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LanriLor.Model;
using LanriLor.Properties;
using LanriLor.UI.Common;
using LanriLor.Utility;

namespace LanriLor.UI.Teacher
{
    /// <summary>
    /// 新建课程页（嵌在主窗体中）：课程概要、上课学生（可从 Excel 导入）、课件（立即上传）。
    /// 课程编号来自 AddTempTeacherCourse；保存时经 AddTeacherCourse 提交，
    /// 结束于 main.AddCourseComplete(course) 或 main.AddCourseCancel()。
    /// </summary>
    public class FrmCourseAdd : Form
    {
        /// <summary>
        /// Web请求数据
        /// </summary>
        private class WebRequest : Model.WebRequest
        {
            /// <summary> 授课语言 </summary>
            public List<ComboBoxItem> TeachingLanguageList;
            /// <summary> 课程性质 </summary>
            public List<ComboBoxItem> CourseNatureList;
            /// <summary> 年级 </summary>
            public List<ComboBoxItem> GradeList;
            /// <summary> 学科 </summary>
            public List<ComboBoxItem> CourseList;
            /// <summary> 要保存的课程 </summary>
            public WebReference.TeacherCourse TeacherCourse;
            /// <summary> 上课学生 </summary>
            public WebReference.StudentRegisterInfo[] StudentList;
            /// <summary> 课件 </summary>
            public WebReference.Courseware[] CoursewareList;
            /// <summary> 课程图片文件（未选为 null） </summary>
            public string ImageFile;
        }

        /// <summary>
        /// One request object is reused for every call on this page, so its list fields persist
        /// between calls. A failed subject fetch therefore leaves the previous CourseList in place.
        /// </summary>
        private WebRequest _webRequest = new WebRequest();

        /// <summary>
        /// 主窗体
        /// </summary>
        private FrmMain _main;

        /// <summary>
        /// 课程数据（编号、年级、学科、性质、语言、公开）
        /// </summary>
        private UtilEditCourse.BaseData _baseData = new UtilEditCourse.BaseData();

        /// <summary>
        /// 学生与课件行
        /// </summary>
        private UtilEditCourse _utilEditCourse = new UtilEditCourse();

        /// <summary>
        /// 课件上传
        /// </summary>
        private CoursewareUpload _coursewareUpload;

        /// <summary>
        /// 年级下拉项
        /// </summary>
        private List<Label> _gradeLabelList = new List<Label>();

        /// <summary>
        /// 学科下拉项
        /// </summary>
        private List<Label> _courseLabelList = new List<Label>();

        /// <summary>
        /// 课程图片
        /// </summary>
        private Image _courseImage;

        private Label lbTitle;
        private Label lbName;
        private TextBox tbName;
        private Label lbContent;
        private TextBox tbContent;
        private PictureBox pbCourseImage;
        private Button btnImage;
        private Label lbGrade;
        private Button btnGrade;
        private Panel plGrade;
        private Label lbCourse;
        private Button btnCourse;
        private Panel plCourse;
        private Label lbCourseNature;
        private FlowLayoutPanel flpCourseNature;
        private Label lbTeachingLanguage;
        private FlowLayoutPanel flpTeachingLanguage;
        private CheckBox chkIsOpen;
        private Label lbStudent;
        private Label lbHeadTel;
        private Label lbHeadName;
        private Label lbHeadSex;
        private Button btnAddStudent;
        private Button btnImportStudent;
        private Panel plStudentList;
        private Label lbCourseware;
        private Button btnUpload;
        private ProgressBar pbUpload;
        private Panel plCoursewareList;
        private Button btnSave;
        private Button btnCancel;
        private OpenFileDialog openImage;
        private OpenFileDialog openExcel;
        private OpenFileDialog openCourseware;

        /// <summary>
        /// The course id arrives already assigned and is used for courseware uploads before the
        /// course itself is submitted.
        /// </summary>
        public FrmCourseAdd(int teacherCourseId, FrmMain main)
        {
            this.InitializeComponent();
            _main = main;
            _baseData.TeacherCourseId = teacherCourseId;
            _baseData.IsOpen = false;
            // Only btnUpload is passed, so only that button is disabled during an upload. Save
            // stays enabled and relies on the IsUploading check in CheckInput instead.
            _coursewareUpload = new CoursewareUpload(this, _utilEditCourse, plCoursewareList, pbUpload, btnUpload);
            this.Load += new EventHandler(this.FrmCourseAdd_Load);
        }

        #region 课程数据
        /// <summary>
        /// Web：授课语言、课程性质、年级及第一个年级的学科
        /// </summary>
        private bool GetBaseData()
        {
            try
            {
                _webRequest.IsAbort = false;
                WebReference.MyWebService ms = new WebReference.MyWebService();
                List<ComboBoxItem> teachingLanguageList, courseNatureList;
                // Both service lists are fetched as arguments before the conversion runs, so a
                // failure in either throws before any field is assigned.
                WebUtility.ConvertTeachingLanguageAndCoureNatureToItem(ms.GetTeachingLanguageList(), ms.GetCoureNatureList(), out teachingLanguageList, out courseNatureList);
                _webRequest.TeachingLanguageList = teachingLanguageList;
                _webRequest.CourseNatureList = courseNatureList;
                _webRequest.GradeList = WebUtility.GetGradeList(ms);
            }
            catch (Exception ex)
            {
                if (!_webRequest.IsAbort)
                {
                    _webRequest.ErrorPrompt = ex.Message;
                }
                return false;
            }
            // An empty grade list is not an exception but leaves nothing to choose. The load
            // handler indexes GradeList[0], so this case must fail here.
            if (_webRequest.GradeList.Count == 0)
            {
                _webRequest.ErrorPrompt = "没有可选的年级！";
                return false;
            }
            // The load succeeds only if the first grade's subjects can also be fetched.
            return GetCourseListByGradeId(_webRequest.GradeList[0].Value);
        }

        /// <summary>
        /// Web：年级的学科
        /// </summary>
        private bool GetCourseListByGradeId(int gradeId)
        {
            return CourseDataUtility.GetCourseList(_webRequest, gradeId, list => _webRequest.CourseList = list);
        }

        private void FrmCourseAdd_Load(object sender, EventArgs e)
        {
            // Without the choice lists no course can be set up, so the page is given up.
            if (!WebRequestUtility.Run(_webRequest, GetBaseData))
            {
                // AddCourseCancel is posted rather than called, so the main form replaces the page
                // only after this Load handler has returned.
                this.BeginInvoke(new Action(_main.AddCourseCancel));
                return;
            }
            SetChoiceList(flpCourseNature, _webRequest.CourseNatureList, _baseData.CourseNatureList, CourseNature_Click);
            SetChoiceList(flpTeachingLanguage, _webRequest.TeachingLanguageList, _baseData.TeachingLanguageList, TeachingLanguage_Click);
            // The first nature and language are preselected by calling the click handlers
            // directly, which both highlights the label and stores its id. An empty list leaves
            // that id unchanged.
            if (_baseData.CourseNatureList.Count > 0)
            {
                CourseNature_Click(_baseData.CourseNatureList[0], EventArgs.Empty);
            }
            if (_baseData.TeachingLanguageList.Count > 0)
            {
                TeachingLanguage_Click(_baseData.TeachingLanguageList[0], EventArgs.Empty);
            }
            // GradeList has at least one item here because GetBaseData fails on an empty list.
            _baseData.GradeId = _webRequest.GradeList[0].Value;
            _utilEditCourse.InitItemSelect(_baseData.GradeId, btnGrade, _webRequest.GradeList);
            SetCourseList(_webRequest.CourseList);
        }

        /// <summary>
        /// 单选项（课程性质、授课语言）
        /// </summary>
        private static void SetChoiceList(FlowLayoutPanel parent, List<ComboBoxItem> itemList, List<Label> labelList, EventHandler click)
        {
            foreach (ComboBoxItem item in itemList)
            {
                Label label = new Label();
                label.AutoSize = true;
                label.Cursor = Cursors.Hand;
                label.Font = new Font("微软雅黑", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
                label.ForeColor = Color.White;
                label.BackColor = Color.FromArgb(64, 64, 72);
                label.Padding = new Padding(6, 3, 6, 3);
                label.Margin = new Padding(0, 0, 10, 0);
                label.Text = item.Text;
                // The item's int Value is boxed into Tag; ChooseLabel and the click handlers later
                // unbox it with an int cast.
                label.Tag = item.Value;
                label.Click += click;
                label.Parent = parent;
                // labelList keeps every label of the row so ChooseLabel can repaint them all.
                labelList.Add(label);
            }
        }

        /// <summary>
        /// 标出选中的一项，返回其值
        /// </summary>
        private static int ChooseLabel(List<Label> labelList, Label choose)
        {
            foreach (Label label in labelList)
            {
                // Every label in the row is repainted, so after a click only the chosen label
                // shows the highlight colour and the rest show the normal background.
                label.BackColor = label == choose ? Color.FromArgb(248, 119, 25) : Color.FromArgb(64, 64, 72);
            }
            return (int)choose.Tag;
        }

        private void CourseNature_Click(object sender, EventArgs e)
        {
            _baseData.CourseNatureId = ChooseLabel(_baseData.CourseNatureList, (Label)sender);
        }

        private void TeachingLanguage_Click(object sender, EventArgs e)
        {
            _baseData.TeachingLanguageId = ChooseLabel(_baseData.TeachingLanguageList, (Label)sender);
        }

        /// <summary>
        /// 新的学科列表：选第一项
        /// </summary>
        private void SetCourseList(List<ComboBoxItem> courseList)
        {
            // Storing the list here lets the subject drop-down build its items from it the next
            // time it opens.
            _webRequest.CourseList = courseList;
            // The old subject labels are cleared and the panel is hidden, because they belong to
            // the previous grade.
            ControlUtility.ClearComboItem(_courseLabelList, plCourse);
            plCourse.Visible = false;
            // An empty subject list gives CourseId 0, and CheckInput rejects 0 as no subject
            // chosen. For example, a grade with no subjects leaves the page unsavable until
            // another grade is picked.
            _baseData.CourseId = courseList.Count > 0 ? courseList[0].Value : 0;
            // The text is cleared first so the previous grade's subject name does not carry over.
            btnCourse.Text = string.Empty;
            _utilEditCourse.InitItemSelect(_baseData.CourseId, btnCourse, courseList);
        }

        /// <summary>
        /// 打开（或收起）一个下拉面板，另一个收起
        /// </summary>
        private static void ToggleDropDown(Panel panel, Panel other, List<ComboBoxItem> itemList, List<Label> labelList, EventHandler itemClick)
        {
            // The other panel is always hidden first, so at most one drop-down is open at a time.
            other.Visible = false;
            if (panel.Visible)
            {
                panel.Visible = false;
                return;
            }
            // Items are set each time the panel opens rather than once, so the panel reflects the
            // current list, for instance new subjects after a grade change.
            ControlUtility.SetComboItem(itemList, panel, labelList, itemClick);
            panel.Visible = true;
            panel.BringToFront();
        }

        private void btnGrade_Click(object sender, EventArgs e)
        {
            ToggleDropDown(plGrade, plCourse, _webRequest.GradeList, _gradeLabelList, GradeItem_Click);
        }

        private void GradeItem_Click(object sender, EventArgs e)
        {
            plGrade.Visible = false;
            int gradeId = (int)((Label)sender).Tag;
            // Picking the current grade again skips the fetch and keeps the chosen subject.
            if (gradeId == _baseData.GradeId)
            {
                return;
            }
            // The subject fetch runs before anything changes, and the grade is committed only on
            // success. A failed fetch therefore leaves the grade, subjects and buttons as they
            // were.
            if (!WebRequestUtility.Run(_webRequest, () => GetCourseListByGradeId(gradeId)))
            {
                return;
            }
            _baseData.GradeId = gradeId;
            _utilEditCourse.InitItemSelect(gradeId, btnGrade, _webRequest.GradeList);
            SetCourseList(_webRequest.CourseList);
        }

        private void btnCourse_Click(object sender, EventArgs e)
        {
            ToggleDropDown(plCourse, plGrade, _webRequest.CourseList, _courseLabelList, CourseItem_Click);
        }

        private void CourseItem_Click(object sender, EventArgs e)
        {
            plCourse.Visible = false;
            // The item's Tag holds the subject id set from ComboBoxItem.Value.
            _baseData.CourseId = (int)((Label)sender).Tag;
            _utilEditCourse.InitItemSelect(_baseData.CourseId, btnCourse, _webRequest.CourseList);
        }

        private void btnImage_Click(object sender, EventArgs e)
        {
            if (openImage.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            Image image = PageControls.LoadImage(openImage.FileName);
            // A null image means the file could not be loaded, so the earlier choice, if any, is
            // kept.
            if (image == null)
            {
                return;
            }
            _courseImage = image;
            // Only the path is kept for the request, because the file is uploaded at save time.
            // The loaded image is shown now and handed to the main form after saving.
            _webRequest.ImageFile = openImage.FileName;
            pbCourseImage.BackgroundImage = image;
        }
        #endregion

        #region 学生
        private void btnAddStudent_Click(object sender, EventArgs e)
        {
            _utilEditCourse.AddStudent(plStudentList);
        }

        private void btnImportStudent_Click(object sender, EventArgs e)
        {
            _utilEditCourse.LoadStudent(openExcel, plStudentList);
        }
        #endregion

        #region 课件
        private void btnUpload_Click(object sender, EventArgs e)
        {
            if (openCourseware.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // The upload targets the already assigned course id, so the file is stored before the
            // course is saved.
            _coursewareUpload.Start(_baseData.TeacherCourseId, openCourseware.FileName);
        }
        #endregion

        #region 保存
        /// <summary>
        /// Web：上传课程图片（如有）并提交课程、学生与课件
        /// </summary>
        private bool AddTeacherCourse()
        {
            WebReference.TeacherCourse teacherCourse = _webRequest.TeacherCourse;
            // The && stops the chain if the image upload fails, so the course is not submitted
            // without its image. A successful upload first sets the image fields on the same
            // TeacherCourse, so they are sent with the submission.
            return CourseDataUtility.UploadCourseImage(_webRequest, teacherCourse, _webRequest.ImageFile)
                && WebRequestUtility.Call(_webRequest, ms => ms.AddTeacherCourse(0, teacherCourse, _webRequest.StudentList, _webRequest.CoursewareList), null);
        }

        /// <summary>
        /// 检查输入
        /// </summary>
        private bool CheckInput()
        {
            if (tbName.Text.Trim() == string.Empty)
            {
                MessageBox.Show("请输入课程名称！");
                return false;
            }
            if (tbContent.Text.Trim() == string.Empty)
            {
                MessageBox.Show("请输入课程简介！");
                return false;
            }
            // CourseId 0 means no subject, as set by SetCourseList when a grade has no subjects.
            if (_baseData.CourseId == 0)
            {
                MessageBox.Show("请选择学科！");
                return false;
            }
            // Saving during an upload is refused, because the new courseware row is added only
            // when the upload ends and GetCoursewareInfo would miss it.
            if (_coursewareUpload.IsUploading)
            {
                MessageBox.Show("课件正在上传，请稍候！");
                return false;
            }
            // Student and courseware rows are checked last, and only after the course fields pass.
            return _utilEditCourse.CheckStudent() && _utilEditCourse.CheckCourseware();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (!CheckInput())
            {
                return;
            }
            // The public flag is read from the checkbox only at save time.
            _baseData.IsOpen = chkIsOpen.Checked;
            WebReference.TeacherCourse teacherCourse = new WebReference.TeacherCourse();
            teacherCourse.TeacherCourseId = _baseData.TeacherCourseId;
            teacherCourse.Name = tbName.Text.Trim();
            teacherCourse.Content = tbContent.Text.Trim();
            teacherCourse.GradeId = _baseData.GradeId;
            teacherCourse.CourseId = _baseData.CourseId;
            teacherCourse.CourseNatureId = _baseData.CourseNatureId;
            teacherCourse.TeachingLanguageId = _baseData.TeachingLanguageId;
            teacherCourse.IsOpen = _baseData.IsOpen;
            // AddTeacherCourse reads only from _webRequest, so the course, students and courseware
            // are all placed on it before Run.
            _webRequest.TeacherCourse = teacherCourse;
            _webRequest.StudentList = _utilEditCourse.GetStudentInfo();
            _webRequest.CoursewareList = _utilEditCourse.GetCoursewareInfo();
            // On failure the page stays as it is, so the user can correct the input and save
            // again.
            if (!WebRequestUtility.Run(_webRequest, AddTeacherCourse))
            {
                return;
            }
            // The model for the main form is built from the submitted values plus the locally
            // loaded image. It is null if no image was chosen.
            Model.TeacherCourse course = new Model.TeacherCourse();
            course.TeacherCourseId = teacherCourse.TeacherCourseId;
            course.Name = teacherCourse.Name;
            course.Content = teacherCourse.Content;
            course.CourseImage = _courseImage;
            course.IsOpen = teacherCourse.IsOpen;
            // NoLessons is set to true for the newly created course.
            course.NoLessons = true;
            _main.AddCourseComplete(course);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Any running upload is stopped before the page is left. UploadEnd also tolerates the
            // page being closed while it posts.
            _coursewareUpload.Stop();
            _main.AddCourseCancel();
        }
        #endregion

        #region 界面
        /// <summary>
        /// 下拉按钮与其下拉面板
        /// </summary>
        private static Panel CreateDropDown(Button button)
        {
            // CreateDropDown turns the button into a drop-down button and returns its panel.
            button.BackgroundImage = Resources.Common_DropDown;
            button.BackgroundImageLayout = ImageLayout.None;
            button.ForeColor = Color.White;
            button.TextAlign = ContentAlignment.MiddleLeft;
            Panel panel = new Panel();
            panel.AutoScroll = true;
            panel.BackColor = Color.FromArgb(203, 203, 203);
            // The panel sits directly under its button, 30 pixels wider, and starts hidden. It is
            // not added to any container here; InitializeComponent adds it to the form.
            panel.Location = new Point(button.Left, button.Bottom);
            panel.Size = new Size(button.Width + 30, 15);
            panel.Visible = false;
            return panel;
        }

        /// <summary>
        /// Controls come from the PageControls helpers at fixed pixel positions. Each drop-down
        /// panel is created after its button because CreateDropDown reads the button's bounds.
        /// </summary>
        private void InitializeComponent()
        {
            Color white = Color.White;
            Color grey = Color.FromArgb(162, 162, 162);
            this.lbTitle = PageControls.CreateLabel("创建课程", 20, 8, 14f, white);
            this.lbName = PageControls.CreateLabel("课程名称：", 20, 48, 12f, white);
            this.tbName = PageControls.CreateTextBox(110, 46, 620, 28, 50, false);
            this.lbContent = PageControls.CreateLabel("课程简介：", 20, 88, 12f, white);
            this.tbContent = PageControls.CreateTextBox(110, 86, 620, 60, 500, true);
            this.pbCourseImage = PageControls.CreateImageBox(760, 46);
            this.btnImage = PageControls.CreateTextButton("选择图片", 760, 150, 100, this.btnImage_Click);
            this.lbGrade = PageControls.CreateLabel("年级：", 20, 162, 12f, white);
            this.btnGrade = PageControls.CreateTextButton(string.Empty, 110, 160, 150, this.btnGrade_Click);
            this.plGrade = CreateDropDown(this.btnGrade);
            this.lbCourse = PageControls.CreateLabel("学科：", 290, 162, 12f, white);
            this.btnCourse = PageControls.CreateTextButton(string.Empty, 350, 160, 150, this.btnCourse_Click);
            this.plCourse = CreateDropDown(this.btnCourse);
            this.chkIsOpen = PageControls.CreateCheckBox("chkIsOpen", "公开课", 540, 160);
            this.lbCourseNature = PageControls.CreateLabel("课程性质：", 20, 200, 12f, white);
            this.flpCourseNature = new FlowLayoutPanel();
            this.lbTeachingLanguage = PageControls.CreateLabel("授课语言：", 540, 200, 12f, white);
            this.flpTeachingLanguage = new FlowLayoutPanel();
            this.lbStudent = PageControls.CreateLabel("上课学生", 20, 238, 12f, white);
            this.lbHeadTel = PageControls.CreateLabel("手机号", 43, 262, 10.5f, grey);
            this.lbHeadName = PageControls.CreateLabel("姓名", 303, 262, 10.5f, grey);
            this.lbHeadSex = PageControls.CreateLabel("性别", 548, 262, 10.5f, grey);
            this.btnAddStudent = PageControls.CreateTextButton("添加学生", 840, 236, 100, this.btnAddStudent_Click);
            this.btnImportStudent = PageControls.CreateTextButton("导入Excel", 950, 236, 100, this.btnImportStudent_Click);
            this.plStudentList = new Panel();
            this.lbCourseware = PageControls.CreateLabel("课件", 20, 420, 12f, white);
            this.btnUpload = PageControls.CreateTextButton("上传课件", 950, 418, 100, this.btnUpload_Click);
            this.pbUpload = new ProgressBar();
            this.plCoursewareList = new Panel();
            this.btnSave = PageControls.CreateDialogButton("保存", true, 951, 592, this.btnSave_Click);
            this.btnCancel = PageControls.CreateDialogButton("取消", false, 816, 592, this.btnCancel_Click);
            this.openImage = new OpenFileDialog();
            this.openExcel = new OpenFileDialog();
            this.openCourseware = new OpenFileDialog();
            this.SuspendLayout();
            this.tbName.Name = "tbName";
            this.tbContent.Name = "tbContent";
            // flpCourseNature, flpTeachingLanguage
            this.flpCourseNature.BackColor = Color.Transparent;
            this.flpCourseNature.Location = new Point(110, 198);
            this.flpCourseNature.Name = "flpCourseNature";
            this.flpCourseNature.Size = new Size(420, 30);
            this.flpTeachingLanguage.BackColor = Color.Transparent;
            this.flpTeachingLanguage.Location = new Point(630, 198);
            this.flpTeachingLanguage.Name = "flpTeachingLanguage";
            this.flpTeachingLanguage.Size = new Size(300, 30);
            // plStudentList
            this.plStudentList.AutoScroll = true;
            this.plStudentList.BackColor = Color.FromArgb(64, 64, 72);
            this.plStudentList.Location = new Point(20, 284);
            this.plStudentList.Name = "plStudentList";
            this.plStudentList.Size = new Size(820, 126);
            // pbUpload
            this.pbUpload.Location = new Point(700, 424);
            this.pbUpload.Name = "pbUpload";
            this.pbUpload.Size = new Size(230, 16);
            this.pbUpload.Visible = false;
            // plCoursewareList
            this.plCoursewareList.AutoScroll = true;
            this.plCoursewareList.BackColor = Color.FromArgb(51, 51, 59);
            this.plCoursewareList.Location = new Point(20, 450);
            this.plCoursewareList.Name = "plCoursewareList";
            this.plCoursewareList.Size = new Size(1056, 130);
            // file dialogs
            this.openImage.Filter = "图片|*.jpg;*.jpeg;*.png;*.bmp;*.gif";
            this.openImage.Title = "选择课程图片";
            this.openExcel.Filter = "Excel|*.xls;*.xlsx";
            this.openExcel.Title = "导入上课学生";
            this.openCourseware.Filter = "课件|*.ppt;*.pptx;*.doc;*.docx";
            this.openCourseware.Title = "选择课件";
            // FrmCourseAdd
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(51, 51, 59);
            this.ClientSize = new Size(1096, 637);
            // The drop-down panels come first so they lie above the other controls.
            this.Controls.AddRange(new Control[] { this.plGrade, this.plCourse, this.lbTitle, this.lbName, this.tbName, this.lbContent,
                this.tbContent, this.pbCourseImage, this.btnImage, this.lbGrade, this.btnGrade, this.lbCourse, this.btnCourse,
                this.chkIsOpen, this.lbCourseNature, this.flpCourseNature, this.lbTeachingLanguage, this.flpTeachingLanguage,
                this.lbStudent, this.lbHeadTel, this.lbHeadName, this.lbHeadSex, this.btnAddStudent, this.btnImportStudent,
                this.plStudentList, this.lbCourseware, this.pbUpload, this.btnUpload, this.plCoursewareList, this.btnSave,
                this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FrmCourseAdd";
            this.Text = "创建课程";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
