using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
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
            /// <summary> 要加载学科的年级 </summary>
            public int GradeId;
            /// <summary> 要保存的课程 </summary>
            public WebReference.TeacherCourse TeacherCourse;
            /// <summary> 上课学生 </summary>
            public WebReference.StudentRegisterInfo[] StudentList;
            /// <summary> 课件 </summary>
            public WebReference.Courseware[] CoursewareList;
            /// <summary> 课程图片文件（未选为 null） </summary>
            public string ImageFile;
        }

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
        private UtilLectureFile _utilLectureFile = new UtilLectureFile();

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

        /// <summary>
        /// 正在上传课件
        /// </summary>
        private bool _isUploading;

        private IContainer components;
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

        public FrmCourseAdd(int teacherCourseId, FrmMain main)
        {
            this.InitializeComponent();
            _main = main;
            _baseData.TeacherCourseId = teacherCourseId;
            _baseData.IsOpen = false;
            this.Load += new EventHandler(this.FrmCourseAdd_Load);
        }

        #region 课程数据
        private void CancelWebRequest()
        {
            _webRequest.IsAbort = true;
        }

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
                WebUtility.ConvertTeachingLanguageAndCoureNatureToItem(ms.GetTeachingLanguageList(), ms.GetCoureNatureList(), out teachingLanguageList, out courseNatureList);
                _webRequest.TeachingLanguageList = teachingLanguageList;
                _webRequest.CourseNatureList = courseNatureList;
                _webRequest.GradeList = WebUtility.GetGradeList(ms);
                if (_webRequest.GradeList.Count == 0)
                {
                    _webRequest.ErrorPrompt = "没有可选的年级！";
                    return false;
                }
                _webRequest.CourseList = WebUtility.GetCourseListByGradeId(ms, _webRequest.GradeList[0].Value);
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

        /// <summary>
        /// Web：年级的学科
        /// </summary>
        private bool GetCourseListByGradeId()
        {
            try
            {
                _webRequest.IsAbort = false;
                WebReference.MyWebService ms = new WebReference.MyWebService();
                _webRequest.CourseList = WebUtility.GetCourseListByGradeId(ms, _webRequest.GradeId);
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

        /// <summary>
        /// 运行请求；失败时提示，返回是否成功
        /// </summary>
        private bool RunWebRequest(FrmWebRequest.WebRequestEven webRequestEven)
        {
            _webRequest.ErrorPrompt = null;
            FrmWebRequest frmWebRequest = new FrmWebRequest();
            frmWebRequest.SetEven(webRequestEven, CancelWebRequest);
            DialogResult dr = frmWebRequest.ShowDialog();
            frmWebRequest.Dispose();
            if (dr == DialogResult.No && _webRequest.ErrorPrompt != null)
            {
                MessageBox.Show(_webRequest.ErrorPrompt);
            }
            return dr == DialogResult.OK;
        }

        private void FrmCourseAdd_Load(object sender, EventArgs e)
        {
            // Without the choice lists no course can be set up, so the page is given up.
            if (!RunWebRequest(GetBaseData))
            {
                this.BeginInvoke(new Action(_main.AddCourseCancel));
                return;
            }
            SetChoiceList(flpCourseNature, _webRequest.CourseNatureList, _baseData.CourseNatureList, CourseNature_Click);
            SetChoiceList(flpTeachingLanguage, _webRequest.TeachingLanguageList, _baseData.TeachingLanguageList, TeachingLanguage_Click);
            if (_baseData.CourseNatureList.Count > 0)
            {
                CourseNature_Click(_baseData.CourseNatureList[0], EventArgs.Empty);
            }
            if (_baseData.TeachingLanguageList.Count > 0)
            {
                TeachingLanguage_Click(_baseData.TeachingLanguageList[0], EventArgs.Empty);
            }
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
                label.Tag = item.Value;
                label.Click += click;
                label.Parent = parent;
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
            _webRequest.CourseList = courseList;
            ControlUtility.ClearComboItem(_courseLabelList, plCourse);
            plCourse.Visible = false;
            _baseData.CourseId = courseList.Count > 0 ? courseList[0].Value : 0;
            btnCourse.Text = string.Empty;
            _utilEditCourse.InitItemSelect(_baseData.CourseId, btnCourse, courseList);
        }

        private void btnGrade_Click(object sender, EventArgs e)
        {
            plCourse.Visible = false;
            if (plGrade.Visible)
            {
                plGrade.Visible = false;
                return;
            }
            ControlUtility.SetComboItem(_webRequest.GradeList, plGrade, _gradeLabelList, GradeItem_Click);
            plGrade.Visible = true;
            plGrade.BringToFront();
        }

        private void GradeItem_Click(object sender, EventArgs e)
        {
            plGrade.Visible = false;
            int gradeId = (int)((Label)sender).Tag;
            if (gradeId == _baseData.GradeId)
            {
                return;
            }
            _webRequest.GradeId = gradeId;
            if (!RunWebRequest(GetCourseListByGradeId))
            {
                return;
            }
            _baseData.GradeId = gradeId;
            _utilEditCourse.InitItemSelect(gradeId, btnGrade, _webRequest.GradeList);
            SetCourseList(_webRequest.CourseList);
        }

        private void btnCourse_Click(object sender, EventArgs e)
        {
            plGrade.Visible = false;
            if (plCourse.Visible)
            {
                plCourse.Visible = false;
                return;
            }
            ControlUtility.SetComboItem(_webRequest.CourseList, plCourse, _courseLabelList, CourseItem_Click);
            plCourse.Visible = true;
            plCourse.BringToFront();
        }

        private void CourseItem_Click(object sender, EventArgs e)
        {
            plCourse.Visible = false;
            _baseData.CourseId = (int)((Label)sender).Tag;
            _utilEditCourse.InitItemSelect(_baseData.CourseId, btnCourse, _webRequest.CourseList);
        }

        private void btnImage_Click(object sender, EventArgs e)
        {
            if (openImage.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            try
            {
                // The file is read into memory so it is not kept locked.
                using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(openImage.FileName)))
                {
                    _courseImage = new Bitmap(Image.FromStream(stream));
                }
            }
            catch (Exception)
            {
                MessageBox.Show("图片格式错误！");
                return;
            }
            _webRequest.ImageFile = openImage.FileName;
            pbCourseImage.BackgroundImage = _courseImage;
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
            _isUploading = true;
            btnUpload.Enabled = false;
            pbUpload.Visible = true;
            _utilLectureFile.ImmediateUpload(_baseData.TeacherCourseId, openCourseware.FileName, null, pbUpload, UploadEnd);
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
                // The page was closed while uploading.
            }
        }
        #endregion

        #region 保存
        /// <summary>
        /// Web：上传课程图片（如有）并提交课程、学生与课件
        /// </summary>
        private bool AddTeacherCourse()
        {
            try
            {
                _webRequest.IsAbort = false;
                WebReference.TeacherCourse teacherCourse = _webRequest.TeacherCourse;
                if (_webRequest.ImageFile != null)
                {
                    string uploadPath;
                    // UploadImage shows its own message on failure.
                    if (!WebUtility.UploadImage(teacherCourse.TeacherCourseId, _webRequest.ImageFile, out uploadPath))
                    {
                        return false;
                    }
                    teacherCourse.IsUploadImage = true;
                    teacherCourse.UploadImagePath = uploadPath;
                }
                WebReference.MyWebService ms = new WebReference.MyWebService();
                WebReference.Result result = ms.AddTeacherCourse(0, teacherCourse, _webRequest.StudentList, _webRequest.CoursewareList);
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
            if (_baseData.CourseId == 0)
            {
                MessageBox.Show("请选择学科！");
                return false;
            }
            if (_isUploading)
            {
                MessageBox.Show("课件正在上传，请稍候！");
                return false;
            }
            return _utilEditCourse.CheckStudent() && _utilEditCourse.CheckCourseware();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (!CheckInput())
            {
                return;
            }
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
            _webRequest.TeacherCourse = teacherCourse;
            _webRequest.StudentList = _utilEditCourse.GetStudentInfo();
            _webRequest.CoursewareList = _utilEditCourse.GetCoursewareInfo();
            if (!RunWebRequest(AddTeacherCourse))
            {
                return;
            }
            Model.TeacherCourse course = new Model.TeacherCourse();
            course.TeacherCourseId = teacherCourse.TeacherCourseId;
            course.Name = teacherCourse.Name;
            course.Content = teacherCourse.Content;
            course.CourseImage = _courseImage;
            course.IsOpen = teacherCourse.IsOpen;
            course.NoLessons = true;
            _main.AddCourseComplete(course);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (_isUploading)
            {
                _utilLectureFile.StopUpload();
            }
            _main.AddCourseCancel();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 界面
        /// <summary>
        /// 白色标签
        /// </summary>
        private static Label CreateLabel(string text, int left, int top, float size, Color color)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.BackColor = Color.Transparent;
            label.Font = new Font("微软雅黑", size, FontStyle.Regular, GraphicsUnit.Point, 134);
            label.ForeColor = color;
            label.Location = new Point(left, top);
            label.Text = text;
            return label;
        }

        /// <summary>
        /// 橙色文字按钮
        /// </summary>
        private static Button CreateButton(string text, int left, int top, int width, EventHandler click)
        {
            Button button = new Button();
            button.BackColor = Color.FromArgb(63, 65, 72);
            button.FlatAppearance.BorderSize = 1;
            button.FlatStyle = FlatStyle.Flat;
            button.Font = new Font("微软雅黑", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
            button.ForeColor = Color.FromArgb(248, 119, 25);
            button.Location = new Point(left, top);
            button.Size = new Size(width, 28);
            button.Text = text;
            button.UseVisualStyleBackColor = false;
            button.Click += click;
            return button;
        }

        /// <summary>
        /// 下拉按钮与其下拉面板
        /// </summary>
        private static Panel CreateDropDown(Button button)
        {
            button.BackgroundImage = Resources.Common_DropDown;
            button.BackgroundImageLayout = ImageLayout.None;
            button.ForeColor = Color.White;
            button.TextAlign = ContentAlignment.MiddleLeft;
            Panel panel = new Panel();
            panel.AutoScroll = true;
            panel.BackColor = Color.FromArgb(203, 203, 203);
            panel.Location = new Point(button.Left, button.Bottom);
            panel.Size = new Size(button.Width + 30, 15);
            panel.Visible = false;
            return panel;
        }

        private void InitializeComponent()
        {
            Color white = Color.White;
            Color grey = Color.FromArgb(162, 162, 162);
            this.components = new Container();
            this.lbTitle = CreateLabel("创建课程", 20, 8, 14f, white);
            this.lbName = CreateLabel("课程名称：", 20, 48, 12f, white);
            this.tbName = new TextBox();
            this.lbContent = CreateLabel("课程简介：", 20, 88, 12f, white);
            this.tbContent = new TextBox();
            this.pbCourseImage = new PictureBox();
            this.btnImage = CreateButton("选择图片", 760, 150, 100, this.btnImage_Click);
            this.lbGrade = CreateLabel("年级：", 20, 162, 12f, white);
            this.btnGrade = CreateButton(string.Empty, 110, 160, 150, this.btnGrade_Click);
            this.plGrade = CreateDropDown(this.btnGrade);
            this.lbCourse = CreateLabel("学科：", 290, 162, 12f, white);
            this.btnCourse = CreateButton(string.Empty, 350, 160, 150, this.btnCourse_Click);
            this.plCourse = CreateDropDown(this.btnCourse);
            this.lbCourseNature = CreateLabel("课程性质：", 20, 200, 12f, white);
            this.flpCourseNature = new FlowLayoutPanel();
            this.lbTeachingLanguage = CreateLabel("授课语言：", 540, 200, 12f, white);
            this.flpTeachingLanguage = new FlowLayoutPanel();
            this.chkIsOpen = new CheckBox();
            this.lbStudent = CreateLabel("上课学生", 20, 238, 12f, white);
            this.lbHeadTel = CreateLabel("手机号", 43, 262, 10.5f, grey);
            this.lbHeadName = CreateLabel("姓名", 303, 262, 10.5f, grey);
            this.lbHeadSex = CreateLabel("性别", 548, 262, 10.5f, grey);
            this.btnAddStudent = CreateButton("添加学生", 840, 236, 100, this.btnAddStudent_Click);
            this.btnImportStudent = CreateButton("导入Excel", 950, 236, 100, this.btnImportStudent_Click);
            this.plStudentList = new Panel();
            this.lbCourseware = CreateLabel("课件", 20, 420, 12f, white);
            this.btnUpload = CreateButton("上传课件", 950, 418, 100, this.btnUpload_Click);
            this.pbUpload = new ProgressBar();
            this.plCoursewareList = new Panel();
            this.btnSave = new Button();
            this.btnCancel = new Button();
            this.openImage = new OpenFileDialog();
            this.openExcel = new OpenFileDialog();
            this.openCourseware = new OpenFileDialog();
            ((ISupportInitialize)this.pbCourseImage).BeginInit();
            this.SuspendLayout();
            // tbName
            this.tbName.BackColor = Color.FromArgb(64, 64, 72);
            this.tbName.BorderStyle = BorderStyle.FixedSingle;
            this.tbName.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.tbName.ForeColor = white;
            this.tbName.Location = new Point(110, 46);
            this.tbName.MaxLength = 50;
            this.tbName.Name = "tbName";
            this.tbName.Size = new Size(620, 28);
            this.tbName.TabIndex = 0;
            // tbContent
            this.tbContent.BackColor = Color.FromArgb(64, 64, 72);
            this.tbContent.BorderStyle = BorderStyle.FixedSingle;
            this.tbContent.Font = new Font("微软雅黑", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.tbContent.ForeColor = white;
            this.tbContent.Location = new Point(110, 86);
            this.tbContent.MaxLength = 500;
            this.tbContent.Multiline = true;
            this.tbContent.Name = "tbContent";
            this.tbContent.ScrollBars = ScrollBars.Vertical;
            this.tbContent.Size = new Size(620, 60);
            this.tbContent.TabIndex = 1;
            // pbCourseImage
            this.pbCourseImage.BackColor = Color.FromArgb(64, 64, 72);
            this.pbCourseImage.BackgroundImageLayout = ImageLayout.Stretch;
            this.pbCourseImage.Location = new Point(760, 46);
            this.pbCourseImage.Name = "pbCourseImage";
            this.pbCourseImage.Size = new Size(160, 90);
            this.pbCourseImage.TabStop = false;
            // flpCourseNature, flpTeachingLanguage
            this.flpCourseNature.BackColor = Color.Transparent;
            this.flpCourseNature.Location = new Point(110, 198);
            this.flpCourseNature.Name = "flpCourseNature";
            this.flpCourseNature.Size = new Size(420, 30);
            this.flpTeachingLanguage.BackColor = Color.Transparent;
            this.flpTeachingLanguage.Location = new Point(630, 198);
            this.flpTeachingLanguage.Name = "flpTeachingLanguage";
            this.flpTeachingLanguage.Size = new Size(300, 30);
            // chkIsOpen
            this.chkIsOpen.AutoSize = true;
            this.chkIsOpen.BackColor = Color.Transparent;
            this.chkIsOpen.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.chkIsOpen.ForeColor = white;
            this.chkIsOpen.Location = new Point(540, 160);
            this.chkIsOpen.Name = "chkIsOpen";
            this.chkIsOpen.Text = "公开课";
            this.chkIsOpen.UseVisualStyleBackColor = false;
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
            // btnSave
            this.btnSave.BackColor = Color.FromArgb(63, 65, 72);
            this.btnSave.BackgroundImage = Resources.Common_Confirm;
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.FlatStyle = FlatStyle.Flat;
            this.btnSave.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.btnSave.ForeColor = white;
            this.btnSave.Location = new Point(951, 592);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(125, 30);
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // btnCancel
            this.btnCancel.BackColor = Color.FromArgb(63, 65, 72);
            this.btnCancel.BackgroundImage = Resources.Common_Cancel;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.btnCancel.ForeColor = white;
            this.btnCancel.Location = new Point(816, 592);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(125, 30);
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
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
            this.Controls.Add(this.plGrade);
            this.Controls.Add(this.plCourse);
            this.Controls.Add(this.lbTitle);
            this.Controls.Add(this.lbName);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.lbContent);
            this.Controls.Add(this.tbContent);
            this.Controls.Add(this.pbCourseImage);
            this.Controls.Add(this.btnImage);
            this.Controls.Add(this.lbGrade);
            this.Controls.Add(this.btnGrade);
            this.Controls.Add(this.lbCourse);
            this.Controls.Add(this.btnCourse);
            this.Controls.Add(this.chkIsOpen);
            this.Controls.Add(this.lbCourseNature);
            this.Controls.Add(this.flpCourseNature);
            this.Controls.Add(this.lbTeachingLanguage);
            this.Controls.Add(this.flpTeachingLanguage);
            this.Controls.Add(this.lbStudent);
            this.Controls.Add(this.lbHeadTel);
            this.Controls.Add(this.lbHeadName);
            this.Controls.Add(this.lbHeadSex);
            this.Controls.Add(this.btnAddStudent);
            this.Controls.Add(this.btnImportStudent);
            this.Controls.Add(this.plStudentList);
            this.Controls.Add(this.lbCourseware);
            this.Controls.Add(this.pbUpload);
            this.Controls.Add(this.btnUpload);
            this.Controls.Add(this.plCoursewareList);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FrmCourseAdd";
            this.Text = "创建课程";
            ((ISupportInitialize)this.pbCourseImage).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
