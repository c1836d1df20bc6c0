using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LanriLor.Properties;
using LanriLor.UI.Common;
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

        private IContainer components;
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
            SetItems(cbCourse, courseList, _teacherCourse.CourseId);
            _isInit = false;
        }

        /// <summary>
        /// 编辑后的课程；ifdel 为真表示课程已删除（本窗体不删除课程）
        /// </summary>
        public Model.TeacherCourse GetTeacherCourse(out bool ifdel)
        {
            ifdel = false;
            Model.TeacherCourse teacherCourse = new Model.TeacherCourse();
            teacherCourse.TeacherCourseId = _teacherCourse.TeacherCourseId;
            teacherCourse.Name = tbName.Text.Trim();
            teacherCourse.Content = tbContent.Text.Trim();
            teacherCourse.CourseImage = _courseImage;
            teacherCourse.IsOpen = chkIsOpen.Checked;
            return teacherCourse;
        }

        /// <summary>
        /// 填入选项并选中 value 项（无此项时选第一项）
        /// </summary>
        private static void SetItems(ComboBox comboBox, List<ComboBoxItem> itemList, int value)
        {
            comboBox.Items.Clear();
            if (itemList == null)
            {
                return;
            }
            foreach (ComboBoxItem item in itemList)
            {
                int index = comboBox.Items.Add(item);
                if (item.Value == value)
                {
                    comboBox.SelectedIndex = index;
                }
            }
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
            return item == null ? 0 : item.Value;
        }

        private void CancelWebRequest()
        {
            _webRequest.IsAbort = true;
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
        /// Web：上传新图片（如有）并保存课程
        /// </summary>
        private bool UpdateTeacherCourse()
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
                        _webRequest.ErrorPrompt = null;
                        return false;
                    }
                    teacherCourse.IsUploadImage = true;
                    teacherCourse.UploadImagePath = uploadPath;
                }
                WebReference.MyWebService ms = new WebReference.MyWebService();
                WebReference.Result result = ms.UpdateTeacherCourse(0, teacherCourse);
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

        private void cbGrade_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_isInit)
            {
                return;
            }
            _webRequest.GradeId = GetValue(cbGrade);
            if (!RunWebRequest(GetCourseListByGradeId))
            {
                cbCourse.Items.Clear();
                return;
            }
            SetItems(cbCourse, _webRequest.CourseList, GetValue(cbCourse));
        }

        private void btnImage_Click(object sender, EventArgs e)
        {
            if (openImage.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            Image image;
            try
            {
                // The file is read into memory so it is not kept locked.
                using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(openImage.FileName)))
                {
                    image = new Bitmap(Image.FromStream(stream));
                }
            }
            catch (Exception)
            {
                MessageBox.Show("图片格式错误！");
                return;
            }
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
            teacherCourse.CourseImagePath = _teacherCourse.CourseImagePath;
            teacherCourse.StudentIdList = _teacherCourse.StudentIdList;
            _webRequest.TeacherCourse = teacherCourse;
            if (!RunWebRequest(UpdateTeacherCourse))
            {
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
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
        /// 左列标签
        /// </summary>
        private static Label CreateLabel(string text, int top)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.BackColor = Color.Transparent;
            label.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            label.ForeColor = Color.White;
            label.Location = new Point(20, top);
            label.Text = text;
            return label;
        }

        /// <summary>
        /// 下拉框
        /// </summary>
        private static ComboBox CreateComboBox(int left, int top)
        {
            ComboBox comboBox = new ComboBox();
            comboBox.BackColor = Color.FromArgb(58, 58, 58);
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.FlatStyle = FlatStyle.Flat;
            comboBox.Font = new Font("微软雅黑", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
            comboBox.ForeColor = Color.White;
            comboBox.Location = new Point(left, top);
            comboBox.Size = new Size(150, 28);
            return comboBox;
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.lbName = CreateLabel("课程名称：", 22);
            this.tbName = new TextBox();
            this.lbContent = CreateLabel("课程简介：", 62);
            this.tbContent = new TextBox();
            this.lbImage = CreateLabel("课程图片：", 162);
            this.pbCourseImage = new PictureBox();
            this.btnImage = new Button();
            this.lbGrade = CreateLabel("年级：", 272);
            this.cbGrade = CreateComboBox(110, 270);
            this.lbCourse = CreateLabel("学科：", 272);
            this.cbCourse = CreateComboBox(390, 270);
            this.lbCourseNature = CreateLabel("课程性质：", 316);
            this.cbCourseNature = CreateComboBox(110, 314);
            this.lbTeachingLanguage = CreateLabel("授课语言：", 316);
            this.cbTeachingLanguage = CreateComboBox(390, 314);
            this.chkIsOpen = new CheckBox();
            this.btnYes = new Button();
            this.btnNo = new Button();
            this.openImage = new OpenFileDialog();
            ((ISupportInitialize)this.pbCourseImage).BeginInit();
            this.SuspendLayout();
            this.lbCourse.Left = 300;
            this.lbTeachingLanguage.Left = 300;
            // tbName
            this.tbName.BackColor = Color.FromArgb(58, 58, 58);
            this.tbName.BorderStyle = BorderStyle.FixedSingle;
            this.tbName.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.tbName.ForeColor = Color.White;
            this.tbName.Location = new Point(110, 20);
            this.tbName.MaxLength = 50;
            this.tbName.Name = "tbName";
            this.tbName.Size = new Size(430, 28);
            this.tbName.TabIndex = 0;
            // tbContent
            this.tbContent.BackColor = Color.FromArgb(58, 58, 58);
            this.tbContent.BorderStyle = BorderStyle.FixedSingle;
            this.tbContent.Font = new Font("微软雅黑", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.tbContent.ForeColor = Color.White;
            this.tbContent.Location = new Point(110, 60);
            this.tbContent.MaxLength = 500;
            this.tbContent.Multiline = true;
            this.tbContent.Name = "tbContent";
            this.tbContent.ScrollBars = ScrollBars.Vertical;
            this.tbContent.Size = new Size(430, 88);
            this.tbContent.TabIndex = 1;
            // pbCourseImage
            this.pbCourseImage.BackColor = Color.FromArgb(58, 58, 58);
            this.pbCourseImage.BackgroundImageLayout = ImageLayout.Stretch;
            this.pbCourseImage.Location = new Point(110, 160);
            this.pbCourseImage.Name = "pbCourseImage";
            this.pbCourseImage.Size = new Size(160, 90);
            this.pbCourseImage.TabStop = false;
            // btnImage
            this.btnImage.BackColor = Color.FromArgb(63, 65, 72);
            this.btnImage.FlatAppearance.BorderSize = 1;
            this.btnImage.FlatStyle = FlatStyle.Flat;
            this.btnImage.Font = new Font("微软雅黑", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.btnImage.ForeColor = Color.FromArgb(248, 119, 25);
            this.btnImage.Location = new Point(290, 220);
            this.btnImage.Name = "btnImage";
            this.btnImage.Size = new Size(100, 30);
            this.btnImage.TabIndex = 2;
            this.btnImage.Text = "更换图片";
            this.btnImage.UseVisualStyleBackColor = false;
            this.btnImage.Click += new EventHandler(this.btnImage_Click);
            // combo boxes
            this.cbGrade.Name = "cbGrade";
            this.cbGrade.TabIndex = 3;
            this.cbGrade.SelectedIndexChanged += new EventHandler(this.cbGrade_SelectedIndexChanged);
            this.cbCourse.Name = "cbCourse";
            this.cbCourse.TabIndex = 4;
            this.cbCourseNature.Name = "cbCourseNature";
            this.cbCourseNature.TabIndex = 5;
            this.cbTeachingLanguage.Name = "cbTeachingLanguage";
            this.cbTeachingLanguage.TabIndex = 6;
            // chkIsOpen
            this.chkIsOpen.AutoSize = true;
            this.chkIsOpen.BackColor = Color.Transparent;
            this.chkIsOpen.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.chkIsOpen.ForeColor = Color.White;
            this.chkIsOpen.Location = new Point(110, 356);
            this.chkIsOpen.Name = "chkIsOpen";
            this.chkIsOpen.TabIndex = 7;
            this.chkIsOpen.Text = "公开课";
            this.chkIsOpen.UseVisualStyleBackColor = false;
            // btnYes
            this.btnYes.BackColor = Color.FromArgb(63, 65, 72);
            this.btnYes.BackgroundImage = Resources.Common_Confirm;
            this.btnYes.FlatAppearance.BorderSize = 0;
            this.btnYes.FlatStyle = FlatStyle.Flat;
            this.btnYes.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.btnYes.ForeColor = Color.White;
            this.btnYes.Location = new Point(415, 400);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new Size(125, 30);
            this.btnYes.TabIndex = 8;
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
            this.btnNo.Location = new Point(280, 400);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new Size(125, 30);
            this.btnNo.TabIndex = 9;
            this.btnNo.Text = "取消";
            this.btnNo.UseVisualStyleBackColor = false;
            this.btnNo.Click += new EventHandler(this.btnNo_Click);
            // openImage
            this.openImage.Filter = "图片|*.jpg;*.jpeg;*.png;*.bmp;*.gif";
            this.openImage.Title = "选择课程图片";
            // FrmCourseEdit
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(63, 65, 72);
            this.ClientSize = new Size(560, 450);
            this.Controls.Add(this.lbName);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.lbContent);
            this.Controls.Add(this.tbContent);
            this.Controls.Add(this.lbImage);
            this.Controls.Add(this.pbCourseImage);
            this.Controls.Add(this.btnImage);
            this.Controls.Add(this.lbGrade);
            this.Controls.Add(this.cbGrade);
            this.Controls.Add(this.lbCourse);
            this.Controls.Add(this.cbCourse);
            this.Controls.Add(this.lbCourseNature);
            this.Controls.Add(this.cbCourseNature);
            this.Controls.Add(this.lbTeachingLanguage);
            this.Controls.Add(this.cbTeachingLanguage);
            this.Controls.Add(this.chkIsOpen);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.btnNo);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FrmCourseEdit";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "编辑课程";
            ((ISupportInitialize)this.pbCourseImage).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
