/*
 * Lets the signed-in teacher view and edit their profile through three panels: a read-only
 * summary, an edit form with dropdown pickers, tag chips and grade/course chips, and a certificate
 * strip. It switches panels by changing their Parent. Designer pages of the hidden tab control
 * hold the inactive panels, and the active one is moved onto the form at x 306. The edit data
 * loads once, on the first confirmed btnUpdate_Click, and dropdown choices are kept in _baseData.
 * Saving runs CheckInput and then Save, which builds a TeacherInfo and calls UpdateTeacher;
 * btnSave_Click then copies the new values into PubUtility.USER. Tag chips, course chips and
 * certificate controls are recycled through paired ControlList and RecoveryControlList collections
 * instead of being disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LanriLor.Utility;
using LanriLor.Model;
using LanriLor.Entity;
using System.IO;

namespace LanriLor.UI.Teacher
{
    public partial class FrmBaseData : Form
    {
        /// <summary>
        /// One certificate in the strip: its thumbnail, its editable name box and the id it
        /// carries. The id comes from the server listing or from AddUploadImage, and Save sends it
        /// back as TeacherCertificatesId.
        /// </summary>
        private class CertificatesControl
        {
            public int Id { get; set; }

            public PictureBox Image { get; set; }

            /// <summary>
            /// CheckInput rejects a save while any listed certificate has a blank trimmed name in
            /// this box.
            /// </summary>
            public TextBox Name { get; set; }
        }

        /// <summary>
        /// One chip: a panel whose background SetPersonalLabelControl paints, the text label and a
        /// small delete button. Both Panel.Tag and Delete.Tag point back to this object so click
        /// handlers can recover it from the sender.
        /// </summary>
        private class PersonalLabelControl
        {
            public Panel Panel;

            public Label Label;

            public Button Delete;
        }

        /// <summary>
        /// A chip that also carries the grade and course ids it stands for. CreateCourseControl
        /// re-points the Tags at this subtype so the cast in CourseDeleteClick succeeds.
        /// </summary>
        private class CourseControl : PersonalLabelControl
        {
            public GradeCourse GradeCourse;
        }

        /// <summary>
        /// Flow-layout state for tag chips. It holds the position for the next chip, the visible
        /// chips in display order, and hidden chips waiting to be reused.
        /// </summary>
        private class PersonalLabel
        {
            /// <summary>
            /// X position for the next chip; wrapping resets it to lbPersonalLabel.Left and moves
            /// Top down 30.
            /// </summary>
            public int Left;

            public int Top;

            /// <summary>
            /// Visible chips in order; Save joins their texts, and its count enforces the five-tag
            /// limit.
            /// </summary>
            public List<PersonalLabelControl> ControlList = new List<PersonalLabelControl>();

            /// <summary>
            /// Chips removed by delete, hidden but not disposed; AppendPersonalLabel reuses index 0
            /// before creating a new chip.
            /// </summary>
            public List<PersonalLabelControl> RecoveryControlList = new List<PersonalLabelControl>();
        }

        /// <summary>
        /// Same layout and recycling scheme as PersonalLabel, for grade/course chips laid out under
        /// lbGradeCourse.
        /// </summary>
        private class Course
        {
            public int Left;

            public int Top;

            public List<CourseControl> ControlList = new List<CourseControl>();

            public List<CourseControl> RecoveryControlList = new List<CourseControl>();
        }

        /// <summary>
        /// State of the certificate strip, which shows at most four thumbnails at a time.
        /// </summary>
        private class Certificates
        {
            /// <summary>
            /// Index in ControlList of the leftmost visible certificate; the visible window is
            /// StartIndex through StartIndex + 3.
            /// </summary>
            public int StartIndex;

            /// <summary>
            /// Index of the certificate shown in pbEnlargeImage, updated by clicks, uploads and
            /// paging.
            /// </summary>
            public int EnlargeIndex;

            public List<CertificatesControl> ControlList = new List<CertificatesControl>();

            /// <summary>
            /// Deleted certificate controls, hidden with their name cleared, and reused by
            /// GetCertificatesControl.
            /// </summary>
            public List<CertificatesControl> RecoveryControlList = new List<CertificatesControl>();
        }

        /// <summary>
        /// Edit-panel selections that no text box holds, plus flags that control loading and
        /// head-picture upload.
        /// </summary>
        private class BaseData
        {
            /// <summary>
            /// Stays null until a sex button is clicked, and btnSave_Click then keeps the user's
            /// previous value.
            /// </summary>
            public string Sex;

            /// <summary>
            /// Copied into TeacherInfo by Save; no shown code in this form assigns it.
            /// </summary>
            public int SchoolId;

            /// <summary>
            /// Ids chosen through the dropdown panels; option labels carry their id in Tag.
            /// </summary>
            public int TeachIdentityId;

            public int ProfessionalTitlesId;

            public int ProvincesId;

            /// <summary>
            /// City and district are reset to 0 whenever the parent province or city changes.
            /// </summary>
            public int CityId;

            public int DistrictId;

            /// <summary>
            /// Option labels that ControlUtility fills into pnlCity and pnlDistrict, and clears
            /// from them.
            /// </summary>
            public List<Label> CityList = new List<Label>();

            public List<Label> DistrictList = new List<Label>();

            /// <summary>
            /// Toggled by btnIsOpen_Click. When true, CheckInput requires at least one tag and one
            /// course chip, and Save sends both.
            /// </summary>
            public bool IsOpen;

            /// <summary>
            /// Set after the first full load so that later btnUpdate_Click calls only swap panels.
            /// </summary>
            public bool AlreadyRead;

            /// <summary>
            /// True after a head picture was chosen and uploaded; Save then uploads HeadImagePath
            /// again and sends the returned path.
            /// </summary>
            public bool IsUploadImage;

            public string HeadImagePath;
        }


        /// <summary>
        /// The five dropdown panels that CloseDropDown hides; the order does not matter.
        /// </summary>
        private List<Panel> _dropDownList;

        private PersonalLabel _personalLabel = new PersonalLabel();

        private Course _course = new Course();

        private Certificates _certificates = new Certificates();

        private BaseData _baseData = new BaseData();

        /// <summary>
        /// Picture box passed in by the caller; btnSave_Click sets its BackgroundImage to the saved
        /// head picture.
        /// </summary>
        private PictureBox _userHeadImage;

        public FrmBaseData(PictureBox userHeadImage)
        {
            this.InitializeComponent();

            // The recharge box is prepared by ControlUtility, and the name, address and
            // introduction boxes get their length limits.
            ControlUtility.InitTextBox(this.tbRecharge);
            ControlUtility.SetLengthLimit(this.tbName, this.tbAddress, this.tbSelfIntroduction);

            this._dropDownList = new List<Panel>();
            this._dropDownList.Add(this.pnlTeachIdentity);
            this._dropDownList.Add(this.pnlProfessionalTitles);
            this._dropDownList.Add(this.pnlProvinces);
            this._dropDownList.Add(this.pnlCity);
            this._dropDownList.Add(this.pnlDistrict);

            // Making the overlay a child of the head picture lets it draw on top at (-2, -1)
            // relative to that picture.
            this.pbImageHead2.Parent = this.pbHeadImage1;
            this._userHeadImage = userHeadImage;

            // Moves the summary panel out of its tab page onto the form; every view switch uses
            // this same Parent swap.
            this.plBaseData.Left = 306;
            this.plBaseData.Parent = this;

            UserInfo userInfo = PubUtility.USER;
            this.lbCode.Text = "帐号：" + userInfo.Code;
            this.lbName.Text = "姓名：" + userInfo.Name;
            this.pbHeadImage1.Image = PubUtility.headImage;

            LanriLor.WebReference.MyWebService ws = new LanriLor.WebReference.MyWebService();

            double balance = 0d;
            this.lbCoinBalance.Text = "课币余额：" + balance + "元";

            // The designer text of lbSex is only a prefix, so the sex is appended only when the
            // user record has one.
            if (!string.IsNullOrEmpty(userInfo.Sex))
            {
                this.lbSex.Text += userInfo.Sex;
            }
        }

        /// <summary>
        /// Adds WS_EX_COMPOSITED so Windows paints the form and all its children double-buffered.
        /// This reduces flicker while panels are re-parented and chips are moved.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams parameters = base.CreateParams;
                parameters.ExStyle |= 0x02000000;		// WS_EX_COMPOSITED

                return parameters;
            }
        }

        /// <summary>
        /// Fetches the teacher's grade/course pairs, groups them by grade, and appends one course
        /// chip per grade, named from gradeList and courseList. It returns false only when the
        /// service call throws. A grade or course id missing from the name maps throws
        /// KeyNotFoundException outside the try block.
        /// </summary>
        private bool GetGradeCourseList(int userId, Dictionary<int, string> gradeList, Dictionary<int, string> courseList)
        {
            Dictionary<int, GradeCourse> tmpGradeCourseList = new Dictionary<int, GradeCourse>();

            try
            {
                LanriLor.WebReference.MyWebService ws = new LanriLor.WebReference.MyWebService();
                LanriLor.WebReference.MultTeacherGradeCourseResult result = ws.GetGradeCourseListByTeacherId(0, userId);

                foreach (LanriLor.WebReference.TeacherGradeCourse teacherGradeCourse in result.TeacherGradeCourseList)
                {
                    GradeCourse gradeCourse;
                    // Grouping example: the pairs (1,10), (1,11) and (2,10) become grade 1 with
                    // [10, 11] and grade 2 with [10].
                    if (tmpGradeCourseList.ContainsKey(teacherGradeCourse.GradeId))
                    {
                        gradeCourse = tmpGradeCourseList[teacherGradeCourse.GradeId];
                    }
                    else
                    {
                        gradeCourse = new GradeCourse();
                        gradeCourse.GradeId = teacherGradeCourse.GradeId;
                        gradeCourse.CourseIdList = new List<int>();

                        tmpGradeCourseList.Add(teacherGradeCourse.GradeId, gradeCourse);
                    }

                    gradeCourse.CourseIdList.Add(teacherGradeCourse.CourseId);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }

            foreach (KeyValuePair<int, GradeCourse> keyValuePair in tmpGradeCourseList)
            {
                // The separator goes after every course whose id differs from the last id in the
                // list. For example, [10, 11] gives grade name + colon + course10 + separator +
                // course11.
                int maxIndex = keyValuePair.Value.CourseIdList[keyValuePair.Value.CourseIdList.Count - 1];

                string gradeCourseName = gradeList[keyValuePair.Key] + "：";
                foreach (int courseId in keyValuePair.Value.CourseIdList)
                {
                    gradeCourseName += courseList[courseId];

                    if (courseId != maxIndex)
                    {
                        gradeCourseName += "、";
                    }
                }

                this.AppendCourse(gradeCourseName, keyValuePair.Value);
            }

            return true;
        }


        /// <summary>
        /// Checks the edit form in a fixed order; the first failure shows a message and returns
        /// false, so Save never runs on invalid input.
        /// </summary>
        private bool CheckInput()
        {
            if (this.tbName.Text.Trim() == string.Empty)
            {
                MessageBox.Show("请输入姓名");
                return false;
            }

            if (this.tbPassword.Text.Trim() == string.Empty)
            {
                MessageBox.Show("请输入密码！");
                return false;
            }

            short teacherYear;
            // Teaching years may be blank, but otherwise they must parse as a short. The
            // designer's MaxLength of 2 keeps the value small enough for Save's Convert.ToInt32.
            if (this.tbTeacherYear.Text.Trim() != string.Empty && !short.TryParse(this.tbTeacherYear.Text, out teacherYear))
            {
                MessageBox.Show("教龄输入错误！");
                return false;
            }

            // Tags and courses are required only for a public profile; a private one may have
            // none.
            if (this._baseData.IsOpen)
            {
                if (this._personalLabel.ControlList.Count == 0)
                {
                    MessageBox.Show("请输入个人标签！");
                    return false;
                }

                if (this._course.ControlList.Count == 0)
                {
                    MessageBox.Show("请选择公开的年级和课程！");
                    return false;
                }
            }

            // Only controls in ControlList are checked; recycled ones are hidden and their names
            // were cleared on delete.
            foreach (CertificatesControl certificatesControl in this._certificates.ControlList)
            {
                if (certificatesControl.Name.Text.Trim() == string.Empty)
                {
                    MessageBox.Show("请输入证件名称！");
                    return false;
                }
            }

            // The file must still exist, because Save uploads it again from this path.
            if (this._baseData.IsUploadImage && !System.IO.File.Exists(this._baseData.HeadImagePath))
            {
                MessageBox.Show(this._baseData.HeadImagePath + " 文件不存在！");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the full TeacherInfo request and sends it with UpdateTeacher. It returns false if
        /// the head-picture upload fails or the service throws, in which case the exception message
        /// is shown. Its caller runs CheckInput first.
        /// </summary>
        private bool Save()
        {
            string personalLabel = string.Empty;
            List<LanriLor.WebReference.TeacherGradeCourse> teacherGradeCourseList = new List<LanriLor.WebReference.TeacherGradeCourse>();

            // For a private profile the course array and the tag string are left empty.
            if (this._baseData.IsOpen)
            {
                // Flattens each chip's GradeCourse into one record per course. For example, grade
                // 1 with [10, 11] gives (1,10) and (1,11).
                foreach (CourseControl courseControl in this._course.ControlList)
                {
                    foreach (int courseId in courseControl.GradeCourse.CourseIdList)
                    {
                        LanriLor.WebReference.TeacherGradeCourse teacherGradeCourse = new LanriLor.WebReference.TeacherGradeCourse();
                        teacherGradeCourse.GradeId = courseControl.GradeCourse.GradeId;
                        teacherGradeCourse.CourseId = courseId;

                        teacherGradeCourseList.Add(teacherGradeCourse);
                    }
                }

                // Indexing the last element depends on CheckInput having required at least one tag
                // when IsOpen is set. Tags are joined with CRLF and no trailing break, so
                // ["a","b"] becomes "a\r\nb". The last element is matched by reference.
                PersonalLabelControl lastPersonalLabelControl = this._personalLabel.ControlList[this._personalLabel.ControlList.Count - 1];
                foreach (PersonalLabelControl personalLabelControl in this._personalLabel.ControlList)
                {
                    personalLabel += personalLabelControl.Label.Text;

                    if (personalLabelControl != lastPersonalLabelControl)
                    {
                        personalLabel += "\r\n";
                    }
                }
            }

            List<LanriLor.WebReference.TeacherCertificates> teacherCertificatesList = new List<LanriLor.WebReference.TeacherCertificates>();
            foreach (CertificatesControl certificatesControl in this._certificates.ControlList)
            {
                LanriLor.WebReference.TeacherCertificates teacherCertificates = new LanriLor.WebReference.TeacherCertificates();
                teacherCertificates.TeacherCertificatesId = certificatesControl.Id;
                teacherCertificates.Name = certificatesControl.Name.Text;

                teacherCertificatesList.Add(teacherCertificates);
            }

            LanriLor.WebReference.MyWebService ws = new LanriLor.WebReference.MyWebService();
            LanriLor.WebReference.TeacherInfo teacherInfo = new LanriLor.WebReference.TeacherInfo();

            teacherInfo.IsUploadImage = this._baseData.IsUploadImage;
            // The head picture was already uploaded when it was picked; this upload supplies the
            // path the update records.
            if (this._baseData.IsUploadImage)
            {
                string path;
                if (!LanriLor.Utility.WebUtility.UploadImage(LanriLor.Utility.PubUtility.USER.UserId, this._baseData.HeadImagePath, out path))
                {
                    return false;
                }

                teacherInfo.UploadImagePath = path;
            }

            teacherInfo.TeacherId = LanriLor.Utility.PubUtility.USER.UserId;
            teacherInfo.Code = this.tbCode.Text.Trim();
            teacherInfo.Name = this.tbName.Text.Trim();
            teacherInfo.Tel = this.tbTel.Text.Trim();
            teacherInfo.Password = this.tbPassword.Text.Trim();
            // A blank years box leaves TeacherYear at its default value.
            if (this.tbTeacherYear.Text.Trim() != string.Empty)
            {
                teacherInfo.TeacherYear = Convert.ToInt32(this.tbTeacherYear.Text.Trim());
            }
            teacherInfo.SchoolId = this._baseData.SchoolId;
            teacherInfo.TenureSchool = this.tbTenureSchool.Text.Trim();
            teacherInfo.TeachIdentityId = this._baseData.TeachIdentityId;
            teacherInfo.ProfessionalTitlesId = this._baseData.ProfessionalTitlesId;
            teacherInfo.Sex = this._baseData.Sex;
            teacherInfo.ProvincesId = this._baseData.ProvincesId;
            // The place names come from the button texts, which the dropdown handlers keep in step
            // with the ids and clear when a parent choice changes.
            teacherInfo.Provinces = this.btnProvinces.Text;
            teacherInfo.CityId = this._baseData.CityId;
            teacherInfo.City = this.btnCity.Text;
            teacherInfo.DistrictId = this._baseData.DistrictId;
            teacherInfo.District = this.btnDistrict.Text;
            teacherInfo.Address = this.tbAddress.Text.Trim();
            teacherInfo.SelfIntroduction = this.tbSelfIntroduction.Text.Trim();
            teacherInfo.PersonalLabel = personalLabel;
            teacherInfo.IsOpen = this._baseData.IsOpen;
            teacherInfo.TeacherCertificatesList = teacherCertificatesList.ToArray();
            teacherInfo.TeacherGradeCourseList = teacherGradeCourseList.ToArray();

            try
            {
                ws.UpdateTeacher(0, teacherInfo);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }

            return true;
        }


        /// <summary>
        /// Hides the clicked tag chip, moves it to the recycle list, and re-flows the remaining
        /// chips from the start of the section.
        /// </summary>
        private void PersonalLabelDeleteClick(object sender, EventArgs e)
        {
            this.CloseDropDown(null);

            Button button = (Button)sender;
            PersonalLabelControl personalLabelControl = (PersonalLabelControl)button.Tag;

            personalLabelControl.Panel.Visible = false;
            this._personalLabel.ControlList.Remove(personalLabelControl);
            this._personalLabel.RecoveryControlList.Add(personalLabelControl);

            // 重排个人标签
            this._personalLabel.Left = this.lbPersonalLabel.Left;
            this._personalLabel.Top = this.lbPersonalLabel.Top + 20;
            foreach (PersonalLabelControl tmpPersonalLabelControl in this._personalLabel.ControlList)
            {
                tmpPersonalLabelControl.Panel.Location = new Point(this._personalLabel.Left, this._personalLabel.Top);
                this._personalLabel.Left += tmpPersonalLabelControl.Panel.Width + 20;

                if (this._personalLabel.Left > 745)
                {
                    this._personalLabel.Left = this.lbPersonalLabel.Left;
                    this._personalLabel.Top += 30;
                }
            }
        }

        /// <summary>
        /// Builds the hidden controls for one chip, parented to plDetailData. Clicks on the panel
        /// or label close any open dropdown. The delete handler is passed in so course chips can
        /// share this builder.
        /// </summary>
        private PersonalLabelControl CreatePersonalLabelControl(EventHandler deleteClick)
        {
            PersonalLabelControl personalLabelControl = new PersonalLabelControl();

            personalLabelControl.Panel = new Panel();
            personalLabelControl.Panel.BackColor = System.Drawing.Color.Transparent;
            personalLabelControl.Panel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            personalLabelControl.Panel.Visible = false;
            personalLabelControl.Panel.Tag = personalLabelControl;
            personalLabelControl.Panel.Click += new System.EventHandler(this.plDetailData_Click);
            // The chip stays invisible until a caller sizes, positions and shows it.
            personalLabelControl.Panel.Parent = this.plDetailData;

            personalLabelControl.Label = new Label();
            personalLabelControl.Label.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            personalLabelControl.Label.Location = new System.Drawing.Point(4, 2);
            personalLabelControl.Label.Click += new System.EventHandler(this.plDetailData_Click);
            personalLabelControl.Label.Parent = personalLabelControl.Panel;

            personalLabelControl.Delete = new Button();
            personalLabelControl.Delete.Size = new Size(14, 14);
            personalLabelControl.Delete.FlatStyle = FlatStyle.Flat;
            personalLabelControl.Delete.FlatAppearance.BorderSize = 0;
            personalLabelControl.Delete.BackgroundImage = LanriLor.Properties.Resources.BaseData_Delete;
            personalLabelControl.Delete.Tag = personalLabelControl;
            personalLabelControl.Delete.Click += deleteClick;
            personalLabelControl.Delete.Parent = personalLabelControl.Panel;

            return personalLabelControl;
        }

        /// <summary>
        /// Sizes a chip to its measured text and paints its background from three image slices into
        /// a new bitmap. It is called on every reuse, so a recycled chip takes its new text's
        /// width.
        /// </summary>
        private void SetPersonalLabelControl(PersonalLabelControl personalLabelControl, string text)
        {
            // The label is given this same font, so the measured width matches what the label
            // draws.
            Font font = new Font("微软雅黑", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            Graphics graphics = this.CreateGraphics();
            SizeF sf = graphics.MeasureString(text, font);

            // The width is the text width plus 30, rounded up to a multiple of 5. Example: a
            // measured 47.6 gives 47 + 30 = 77; 77 % 5 = 2, so 3 is added, giving 80.
            int width = (int)sf.Width + 30;
            int temp = width % 5;
            if (temp != 0)
            {
                width += 5 - temp;
            }

            personalLabelControl.Panel.Size = new Size(width, 21);
            personalLabelControl.Label.Font = font;
            personalLabelControl.Label.Text = text;
            personalLabelControl.Label.Width = (int)sf.Width + 5;

            Bitmap tmpBitMap = new Bitmap(width, 21);
            Graphics tmpGraphics = Graphics.FromImage(tmpBitMap);
            tmpGraphics.DrawImage(LanriLor.Properties.Resources.BaseData_Left, 0, 0);
            int left;
            for (left = 10; left < width - 10; left += 10)
            {
                tmpGraphics.DrawImage(LanriLor.Properties.Resources.BaseData_Middle, left, 0);
            }
            left = width - 10;
            tmpGraphics.DrawImage(LanriLor.Properties.Resources.BaseData_Right, left, 0);

            personalLabelControl.Panel.BackgroundImage = tmpBitMap;

            // The delete button sits 7 px left of the right cap's x, 3 px from the top.
            personalLabelControl.Delete.Location = new Point(left - 7, 3);
        }

        /// <summary>
        /// Shows a new tag chip at the flow cursor, reusing a recycled chip when one exists.
        /// </summary>
        private void AppendPersonalLabel(string personalLabel)
        {
            PersonalLabelControl personalLabelControl;
            if (this._personalLabel.RecoveryControlList.Count > 0)
            {
                personalLabelControl = this._personalLabel.RecoveryControlList[0];
                this._personalLabel.RecoveryControlList.Remove(personalLabelControl);
            }
            else
            {
                personalLabelControl = this.CreatePersonalLabelControl(this.PersonalLabelDeleteClick);
            }
            this.SetPersonalLabelControl(personalLabelControl, personalLabel);

            // 换行
            if (this._personalLabel.Left + personalLabelControl.Panel.Width > 745)
            {
                this._personalLabel.Left = this.lbPersonalLabel.Left;
                this._personalLabel.Top += 30;
            }
            // 设置位置
            personalLabelControl.Panel.Left = this._personalLabel.Left;
            personalLabelControl.Panel.Top = this._personalLabel.Top;
            // 显示
            personalLabelControl.Panel.Visible = true;
            // A 20 px gap follows each chip.
            this._personalLabel.Left += personalLabelControl.Panel.Width + 20;

            this._personalLabel.ControlList.Add(personalLabelControl);
        }

        /// <summary>
        /// Loads the teacher's certificates from the service into the strip. Every image is fetched
        /// before any control is created, so a failed download returns false without building a
        /// partial strip. The first four thumbnails are placed at x 30, 212, 394 and 576, the rest
        /// are hidden, and btnNext is shown only when there are more than four.
        /// </summary>
        private bool GetCertificatesList(int teacherId)
        {
            LanriLor.WebReference.MyWebService ws = new LanriLor.WebReference.MyWebService();
            LanriLor.WebReference.MultTeacherCertificatesResult result = ws.GetCertificatesListByTeacherId(0, teacherId);

            // 先适量一遍，确保全部可以读取
            List<Image> imageList = new List<Image>();
            Image image;
            foreach (LanriLor.WebReference.TeacherCertificates teacherCertificates in result.TeacherCertificatesList)
            {
                if (!LanriLor.Utility.WebUtility.GetImageFromNet(teacherCertificates.ImagePath, out image))
                {
                    return false;
                }

                imageList.Add(image);
            }

            // 第一个作为预览图
            if (imageList.Count > 0)
            {
                // The preview shows the first certificate; with no certificates the preview keeps
                // its current image.
                this.pbEnlargeImage.Image = imageList[0];
            }

            int i = 0;
            int left = 30;
            CertificatesControl certificatesControl;
            foreach (LanriLor.WebReference.TeacherCertificates teacherCertificates in result.TeacherCertificatesList)
            {
                certificatesControl = this.CreateCertificatesControl();

                certificatesControl.Id = teacherCertificates.TeacherCertificatesId;
                certificatesControl.Image.Image = imageList[i];
                certificatesControl.Name.Text = teacherCertificates.Name;

                if (i < 4)
                {
                    certificatesControl.Image.Left = left;
                    certificatesControl.Name.Left = left;
                }
                else
                {
                    certificatesControl.Image.Visible = false;
                    certificatesControl.Name.Visible = false;
                }

                this._certificates.ControlList.Add(certificatesControl);

                i++;
                // Each slot is 182 px apart: a 174 px thumbnail plus an 8 px gap.
                left += 182;
            }

            this.btnNext.Visible = result.TeacherCertificatesList.Length > 4;

            return true;
        }

        /// <summary>
        /// Hides every dropdown panel except keep; passing null hides all five.
        /// </summary>
        private void CloseDropDown(Panel keep)
        {
            foreach (Panel panel in this._dropDownList)
            {
                if (keep == null || keep != panel)
                {
                    panel.Visible = false;
                }
            }
        }

        /// <summary>
        /// The option label's Tag holds the id as a boxed int, and its Text becomes the button
        /// caption.
        /// </summary>
        private void TeachIdentityClick(object sender, EventArgs e)
        {
            this.CloseDropDown(null);

            Label lb = (Label)sender;

            this._baseData.TeachIdentityId = (int)lb.Tag;
            this.btnTeachIdentity.Text = lb.Text;
        }

        private void ProfessionalTitlesClick(object sender, EventArgs e)
        {
            this.CloseDropDown(null);

            Label lb = (Label)sender;

            this._baseData.ProfessionalTitlesId = (int)lb.Tag;
            this.btnProfessionalTitles.Text = lb.Text;
        }

        /// <summary>
        /// Choosing the current province does nothing. The city list is fetched before any state
        /// changes, so a failed fetch leaves the old selection untouched. On success the city and
        /// district choices are cleared and the district options are emptied, because they belonged
        /// to the old province.
        /// </summary>
        private void ProvincesClick(object sender, EventArgs e)
        {
            this.CloseDropDown(null);

            Label lb = (Label)sender;
            int newProvincesId = (int)lb.Tag;

            if (newProvincesId == this._baseData.ProvincesId)
            {
                return;
            }

            List<ComboBoxItem> cityComboBoxItemList;
            if (!WebUtility.GetCityList(newProvincesId, out cityComboBoxItemList))
            {
                return;
            }

            this._baseData.ProvincesId = (int)lb.Tag;
            this.btnProvinces.Text = lb.Text;

            ControlUtility.SetComboItem(cityComboBoxItemList, this.pnlCity, this._baseData.CityList, this.CityClick);

            this._baseData.CityId = 0;
            this.btnCity.Text = string.Empty;

            this._baseData.DistrictId = 0;
            this.btnDistrict.Text = string.Empty;

            ControlUtility.ClearComboItem(this._baseData.DistrictList, this.pnlDistrict);
        }

        /// <summary>
        /// Same pattern one level down: a new city refills the district options and clears the
        /// chosen district.
        /// </summary>
        private void CityClick(object sender, EventArgs e)
        {
            this.CloseDropDown(null);

            Label lb = (Label)sender;
            int newCityId = (int)lb.Tag;

            if (newCityId == this._baseData.CityId)
            {
                return;
            }

            List<ComboBoxItem> districtComboBoxItemList;
            if (!WebUtility.GetDistrictList(newCityId, out districtComboBoxItemList))
            {
                return;
            }

            this._baseData.CityId = (int)lb.Tag;
            this.btnCity.Text = lb.Text;

            ControlUtility.SetComboItem(districtComboBoxItemList, this.pnlDistrict, this._baseData.DistrictList, this.DistrictClick);

            this._baseData.DistrictId = 0;
            this.btnDistrict.Text = string.Empty;
        }

        private void DistrictClick(object sender, EventArgs e)
        {
            this.CloseDropDown(null);

            Label lb = (Label)sender;

            this._baseData.DistrictId = (int)lb.Tag;
            this.btnDistrict.Text = lb.Text;
        }


        /// <summary>
        /// Asks for the current password, then opens the edit panel. The first time it loads every
        /// lookup list and fills the form; later times it only swaps panels, keeping any unsaved
        /// edits.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            LanriLor.UI.Common.FrmPassword frmPassword = new LanriLor.UI.Common.FrmPassword(PubUtility.USER.Password);
            DialogResult dr = frmPassword.ShowDialog();
            frmPassword.Dispose();

            if (dr != DialogResult.OK)
            {
                return;
            }

            // 以前已经读取过老师的详细信息
            if (this._baseData.AlreadyRead)
            {
                // Clears the pending-upload flag, so a head picture picked earlier but not saved
                // is not uploaded at the next save.
                this._baseData.IsUploadImage = false;
                this.plBaseData.Parent = this.tabControl1.TabPages[0];
                this.plDetailData.Parent = this;
                this.btnUploadHead.Visible = true;

                return;
            }

            LanriLor.WebReference.MyWebService ws = new LanriLor.WebReference.MyWebService();
            UserInfo userInfo = PubUtility.USER;
            // The teacher record supplies teacher-only fields; account fields come from
            // PubUtility.USER, which btnSave_Click keeps current.
            LanriLor.WebReference.TeacherResult result = ws.GetTeacherById(0, userInfo.UserId);

            LanriLor.WebReference.Teacher teacher = result.Teacher;

            // 身份列表
            List<ComboBoxItem> identityComboBoxItemList;
            // All lookup lists are fetched before the form is touched. Any failure returns with
            // nothing filled and AlreadyRead still false, so the next click retries the whole
            // load.
            if (!WebUtility.GetTeachIdentityList(out identityComboBoxItemList))
            {
                return;
            }
            // 职称列表
            List<ComboBoxItem> professionalTitlesComboBoxItemList;
            if (!WebUtility.GetProfessionalTitlesList(out professionalTitlesComboBoxItemList))
            {
                return;
            }
            // 省份列表
            List<ComboBoxItem> provincesComboBoxItemList;
            if (!WebUtility.GetProvincesList(out provincesComboBoxItemList))
            {
                return;
            }
            // 城市列表
            List<ComboBoxItem> cityComboBoxItemList = null;
            // City and district lists are fetched only for nonzero ids; otherwise they stay null
            // and the guarded blocks below skip them.
            if (userInfo.ProvincesId != 0 && !WebUtility.GetCityList(userInfo.ProvincesId, out cityComboBoxItemList))
            {
                return;
            }
            // 县市列表
            List<ComboBoxItem> districtComboBoxItemList = null;
            if (userInfo.CityId != 0 && !WebUtility.GetDistrictList(userInfo.CityId, out districtComboBoxItemList))
            {
                return;
            }

            // 设置省
            ControlUtility.SetComboItem(provincesComboBoxItemList, this.pnlProvinces, this.ProvincesClick);
            this._baseData.ProvincesId = userInfo.ProvincesId;
            this.btnProvinces.Text = ControlUtility.GetComboItemName(userInfo.ProvincesId, provincesComboBoxItemList);
            // Positive ids match the nonzero fetch guards above, so the lists used here were
            // loaded.
            if (userInfo.ProvincesId > 0)
            {
                // 设置城市
                ControlUtility.SetComboItem(cityComboBoxItemList, this.pnlCity, this._baseData.CityList, this.CityClick);
                this._baseData.CityId = userInfo.CityId;
                this.btnCity.Text = ControlUtility.GetComboItemName(userInfo.CityId, cityComboBoxItemList);
                
            }
            if (userInfo.CityId > 0)
            {
                // 设置县市
                ControlUtility.SetComboItem(districtComboBoxItemList, this.pnlDistrict, this._baseData.DistrictList, this.DistrictClick);
                this._baseData.DistrictId = userInfo.DistrictId;
                this.btnDistrict.Text = ControlUtility.GetComboItemName(userInfo.DistrictId, districtComboBoxItemList);
            }

            // 填写基本信息
            this.tbCode.Text = userInfo.Code;
            this.tbName.Text = userInfo.Name;
            this.tbTel.Text = userInfo.Tel;
            this.tbAddress.Text = userInfo.Address;
            this.tbTenureSchool.Text = teacher.TenureSchool;
            this.tbSelfIntroduction.Text = teacher.SelfIntroduction;
            this.tbTeacherYear.Text = teacher.TeacherYear.ToString();

            // 设置身份
            ControlUtility.SetComboItem(identityComboBoxItemList, this.pnlTeachIdentity, this.TeachIdentityClick);
            this._baseData.TeachIdentityId = teacher.TeachIdentityId;
            this.btnTeachIdentity.Text = ControlUtility.GetComboItemName(teacher.TeachIdentityId, identityComboBoxItemList);

            // 设置职称
            ControlUtility.SetComboItem(professionalTitlesComboBoxItemList, this.pnlProfessionalTitles, this.ProfessionalTitlesClick);
            this._baseData.ProfessionalTitlesId = teacher.ProfessionalTitlesId;
            this.btnProfessionalTitles.Text = ControlUtility.GetComboItemName(teacher.ProfessionalTitlesId, professionalTitlesComboBoxItemList);

            // 设置性别
            bool isMale;
            // An empty sex is displayed as male, but _baseData.Sex stays null, so saving without a
            // click keeps the stored value.
            if (string.IsNullOrEmpty(userInfo.Sex))
            {
                isMale = true;
            }
            else
            {
                isMale = userInfo.Sex == "男";
            }
            if (isMale)
            {
                this.btnMan.Image = LanriLor.Properties.Resources.BaseData_Choice;
                this.btnWoman.Image = LanriLor.Properties.Resources.BaseData_NotChoice;
            }
            else
            {
                this.btnMan.Image = LanriLor.Properties.Resources.BaseData_NotChoice;
                this.btnWoman.Image = LanriLor.Properties.Resources.BaseData_Choice;
            }

            // Marks the data loaded and swaps views: the summary goes back into its tab page, and
            // the edit panel moves onto the form at x 306.
            this._baseData.AlreadyRead = true;
            this._baseData.IsUploadImage = false;
            this.plBaseData.Parent = this.tabControl1.TabPages[0];
            this.plDetailData.Left = 306;
            this.plDetailData.Parent = this;
            this.btnUploadHead.Visible = true;
        }

        /// <summary>
        /// Handles both save buttons; the designer wires btnSave and btnSave2 here. It validates,
        /// saves, copies the saved values into the session user, and returns to the summary view
        /// with the certificate and edit panels back in their tab pages.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            this.CloseDropDown(null);

            if (!this.CheckInput())
            {
                return;
            }

            if (!this.Save())
            {
                return;
            }

            this.lbName.Text = "姓名：" + this.tbName.Text.Trim();
            // 保存后的资料记入登录用户，再次打开资料页时显示的是新资料
            UserInfo userInfo = PubUtility.USER;
            userInfo.Name = this.tbName.Text.Trim();
            userInfo.Tel = this.tbTel.Text.Trim();
            userInfo.Password = this.tbPassword.Text.Trim();
            userInfo.Address = this.tbAddress.Text.Trim();
            // Keeps the previous sex when neither sex button was clicked during this edit.
            userInfo.Sex = this._baseData.Sex ?? userInfo.Sex;
            userInfo.ProvincesId = this._baseData.ProvincesId;
            userInfo.CityId = this._baseData.CityId;
            userInfo.DistrictId = this._baseData.DistrictId;
            // Both the session's head image and the caller's picture box take the picture
            // currently shown, whether or not it changed.
            PubUtility.headImage = this.pbHeadImage1.Image;
            this.plDetailData.Parent = this.tabControl1.TabPages[1];
            this.plCertificates.Parent = this.tabControl1.TabPages[2];
            this.plBaseData.Parent = this;
            this.btnUploadHead.Visible = false;
            this._userHeadImage.BackgroundImage = this.pbHeadImage1.Image;
        }

        /// <summary>
        /// Uploads the chosen file at once. Only if that succeeds does it show the picture and
        /// record the path for the second upload that Save performs.
        /// </summary>
        private void btnUploadHead_Click(object sender, EventArgs e)
        {
            this.CloseDropDown(null);

            if (this.openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            string tmp;
            if (!WebUtility.UploadImage(PubUtility.USER.UserId, this.openFileDialog.FileName, out tmp))
            {
                return;
            }

            this.pbHeadImage1.Load(this.openFileDialog.FileName);

            this._baseData.HeadImagePath = this.openFileDialog.FileName;
            this._baseData.IsUploadImage = true;
        }

        /// <summary>
        /// Re-flows course chips from just below lbGradeCourse, using the same place-then-wrap rule
        /// as tag deletion.
        /// </summary>
        private void RearrangeCourse()
        {
            this._course.Left = this.lbGradeCourse.Left;
            this._course.Top = this.lbGradeCourse.Top + 20;
            foreach (CourseControl courseControl in this._course.ControlList)
            {
                courseControl.Panel.Location = new Point(this._course.Left, this._course.Top);
                this._course.Left += courseControl.Panel.Width + 20;

                if (this._course.Left > 745)
                {
                    this._course.Left = this.lbGradeCourse.Left;
                    this._course.Top += 30;
                }
            }
        }

        /// <summary>
        /// Hides the clicked course chip, recycles it, and re-flows the rest.
        /// </summary>
        private void CourseDeleteClick(object sender, EventArgs e)
        {
            this.CloseDropDown(null);

            Button button = (Button)sender;
            CourseControl courseControl = (CourseControl)button.Tag;

            courseControl.Panel.Visible = false;
            this._course.ControlList.Remove(courseControl);
            this._course.RecoveryControlList.Add(courseControl);

            // 重排年级课程
            this.RearrangeCourse();
        }

        /// <summary>
        /// Builds the chip controls with the shared builder and copies them into a CourseControl.
        /// It re-points both Tags so handlers cast to the subtype; the temporary
        /// PersonalLabelControl is then discarded.
        /// </summary>
        private CourseControl CreateCourseControl()
        {
            CourseControl courseControl = new CourseControl();

            PersonalLabelControl personalLabelControl = this.CreatePersonalLabelControl(this.CourseDeleteClick);

            courseControl.Panel = personalLabelControl.Panel;
            courseControl.Label = personalLabelControl.Label;
            courseControl.Delete = personalLabelControl.Delete;

            courseControl.Panel.Tag = courseControl;
            courseControl.Delete.Tag = courseControl;

            return courseControl;
        }

        private void AppendCourse(string gradeCourseName, GradeCourse gradeCourse)
        {
            CourseControl courseControl;
            // 有还没有显示的控件可用
            if (this._course.RecoveryControlList.Count > 0)
            {
                courseControl = this._course.RecoveryControlList[0];
                this._course.RecoveryControlList.Remove(courseControl);
            }
            // 没有可用的控件，则创建并初始化个人标签控件
            else
            {
                courseControl = this.CreateCourseControl();
            }

            // The grade set is attached before sizing, so it always matches the chip's text.
            courseControl.GradeCourse = gradeCourse;
            this.SetPersonalLabelControl(courseControl, gradeCourseName);

            // 换行
            if (this._course.Left + courseControl.Panel.Width > 745)
            {
                this._course.Left = this.lbGradeCourse.Left;
                this._course.Top += 30;
            }

            // 设置位置
            courseControl.Panel.Left = this._course.Left;
            courseControl.Panel.Top = this._course.Top;
            // 显示
            courseControl.Panel.Visible = true;
            this._course.Left += courseControl.Panel.Width + 20;

            this._course.ControlList.Add(courseControl);
        }


        /// <summary>
        /// Allows at most five tags. The entered text is read before Dispose, and it is used only
        /// when the dialog returned OK.
        /// </summary>
        private void btnPersonalLabel_Click(object sender, EventArgs e)
        {
            this.CloseDropDown(null);

            if (this._personalLabel.ControlList.Count == 5)
            {
                MessageBox.Show("个人标签不能超过 5 个！");
                return;
            }

            FrmPersonalLabel frmPersonalLabel = new FrmPersonalLabel();
            DialogResult dr = frmPersonalLabel.ShowDialog();
            string personalLabel = frmPersonalLabel.GetText();
            frmPersonalLabel.Dispose();

            if (dr != DialogResult.OK)
            {
                return;
            }

            this.AppendPersonalLabel(personalLabel);
        }

        /// <summary>
        /// Opens the grade/course picker after loading its data. If a chip for the chosen grade
        /// exists, it is updated only when the chosen course set differs; otherwise a new chip is
        /// appended.
        /// </summary>
        private void btnCourse_Click(object sender, EventArgs e)
        {
            this.CloseDropDown(null);

            FrmChooseCourse frmChooseCourse = new FrmChooseCourse();
            // 获得年级课程列表
            if (!frmChooseCourse.GetGradeCourse())
            {
                frmChooseCourse.Dispose();
                return;
            }

            DialogResult dr = frmChooseCourse.ShowDialog();
            if (dr == DialogResult.OK)
            {
                string gradeCourseName;
                GradeCourse gradeCourse;
                frmChooseCourse.GetChooseGradeCourse(out gradeCourseName, out gradeCourse);

                bool append = true;
                // 是否修改某个年级课程
                foreach (CourseControl courseControl in this._course.ControlList)
                {
                    if (courseControl.GradeCourse.GradeId == gradeCourse.GradeId)
                    {
                        append = false;
                        // A change is detected when any chosen course is missing from the chip or
                        // the counts differ. Example: existing [10, 11] and chosen [10] give
                        // different counts, so the chip is replaced. An empty chosen list skips
                        // the loop and leaves the chip unchanged.
                        foreach (int tmpCourseId in gradeCourse.CourseIdList)
                        {
                            if (!courseControl.GradeCourse.CourseIdList.Contains(tmpCourseId) || courseControl.GradeCourse.CourseIdList.Count != gradeCourse.CourseIdList.Count)
                            {
                                courseControl.GradeCourse = gradeCourse;
                                this.SetPersonalLabelControl(courseControl, gradeCourseName);
                                this.RearrangeCourse();
                                break;
                            }
                        }

                        // Only the first chip for the grade is considered, whether or not it
                        // changed.
                        break;
                    }
                }

                if (append)
                {
                    this.AppendCourse(gradeCourseName, gradeCourse);
                }
            }

            frmChooseCourse.Dispose();
        }

        /// <summary>
        /// Toggles public mode and shows or hides the tag and course sections and their visible
        /// chips to match. Recycled chips are not in the lists, so they stay hidden.
        /// </summary>
        private void btnIsOpen_Click(object sender, EventArgs e)
        {
            this.CloseDropDown(null);

            this._baseData.IsOpen = !this._baseData.IsOpen;

            this.pbPersonalLabel.Visible = this._baseData.IsOpen;
            this.pbGradeCourse.Visible = this._baseData.IsOpen;
            this.lbPersonalLabel.Visible = this._baseData.IsOpen;
            this.lbGradeCourse.Visible = this._baseData.IsOpen;
            this.btnPersonalLabel.Visible = this._baseData.IsOpen;
            this.btnCourse.Visible = this._baseData.IsOpen;

            foreach (PersonalLabelControl personalLabelControl in this._personalLabel.ControlList)
            {
                personalLabelControl.Panel.Visible = this._baseData.IsOpen;
            }

            foreach (CourseControl courseControl in this._course.ControlList)
            {
                courseControl.Panel.Visible = this._baseData.IsOpen;
            }

            this.btnIsOpen.BackgroundImage = this._baseData.IsOpen ? LanriLor.Properties.Resources.Common_Selected : LanriLor.Properties.Resources.Common_NoSelected;
        }

        /// <summary>
        /// Switches from the edit panel to the certificate panel, placed at x 306.
        /// </summary>
        private void lbCertificates_Click(object sender, EventArgs e)
        {
            this.CloseDropDown(null);

            this.plDetailData.Parent = this.tabControl1.TabPages[1];
            this.plCertificates.Left = 306;
            this.plCertificates.Parent = this;
        }

        /// <summary>
        /// Switches back from certificates to the edit panel.
        /// </summary>
        private void lbBaseData_Click(object sender, EventArgs e)
        {
            this.plCertificates.Parent = this.tabControl1.TabPages[2];
            this.plDetailData.Parent = this;
        }

        /// <summary>
        /// Shows the clicked thumbnail in the preview and records its index.
        /// </summary>
        private void ImageClick(object sender, EventArgs e)
        {
            PictureBox pb = (PictureBox)sender;
            CertificatesControl certificatesControl = (CertificatesControl)pb.Tag;

            this._certificates.EnlargeIndex = this._certificates.ControlList.IndexOf(certificatesControl);
            this.pbEnlargeImage.Image = certificatesControl.Image.Image;
        }

        /// <summary>
        /// One shared delete button is moved over the hovered thumbnail at y 95 and tagged with its
        /// certificate. The other certificate-area controls hide it again through
        /// plCertificates_MouseEnter.
        /// </summary>
        private void ImageMouseEnter(object sender, EventArgs e)
        {
            PictureBox pb = (PictureBox)sender;
            CertificatesControl certificatesControl = (CertificatesControl)pb.Tag;

            this.btnDeleteCertificates.Tag = certificatesControl;
            this.btnDeleteCertificates.Parent = this.plCertificatesList;
            this.btnDeleteCertificates.Top = 95;
            this.btnDeleteCertificates.Left = pb.Left;
            this.btnDeleteCertificates.BringToFront();
            this.btnDeleteCertificates.Visible = true;
        }

        /// <summary>
        /// Creates a 174×116 thumbnail at y 5 and a 14-character name box at y 132 inside
        /// plCertificatesList. Callers set Left and visibility. The thumbnail's Tag links back to
        /// its certificate.
        /// </summary>
        private CertificatesControl CreateCertificatesControl()
        {
            CertificatesControl certificatesControl = new CertificatesControl();

            PictureBox pb = new PictureBox();
            pb.Size = new System.Drawing.Size(174, 116);
            pb.Top = 5;
            pb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            pb.Click += new System.EventHandler(this.ImageClick);
            pb.MouseEnter += new System.EventHandler(this.ImageMouseEnter);
            pb.Parent = this.plCertificatesList;
            pb.Tag = certificatesControl;

            TextBox textBox = new TextBox();
            textBox.Width = 174;
            textBox.Top = 132;
            textBox.MaxLength = 14;
            textBox.MouseEnter += new System.EventHandler(this.plCertificates_MouseEnter);
            textBox.Parent = this.plCertificatesList;
            ControlUtility.SetLengthLimit(textBox);

            certificatesControl.Image = pb;
            certificatesControl.Name = textBox;

            return certificatesControl;
        }

        /// <summary>
        /// Takes the first recycled certificate control and makes it visible. The caller must check
        /// that the recycle list is not empty.
        /// </summary>
        private CertificatesControl GetCertificatesControl()
        {
            CertificatesControl certificatesControl = this._certificates.RecoveryControlList[0];
            certificatesControl.Image.Visible = true;
            certificatesControl.Name.Visible = true;

            this._certificates.RecoveryControlList.Remove(certificatesControl);

            return certificatesControl;
        }

        /// <summary>
        /// Uploads a new certificate image, then shows it at the end of the strip and in the
        /// preview. Nothing changes if the dialog is cancelled or the upload fails.
        /// </summary>
        private void btnUploadCertificates_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            int id;
            if (!WebUtility.AddUploadImage(WebUtility.IdType.AddCertificatesImage, PubUtility.USER.UserId, this.openFileDialog.FileName, out id))
            {
                return;
            }

            CertificatesControl certificatesControl;
            if (this._certificates.RecoveryControlList.Count > 0)
            {
                certificatesControl = this.GetCertificatesControl();
            }
            else
            {
                certificatesControl = this.CreateCertificatesControl();
            }

            certificatesControl.Id = id;
            certificatesControl.Image.Load(this.openFileDialog.FileName);

            this._certificates.ControlList.Add(certificatesControl);
            this._certificates.EnlargeIndex = this._certificates.ControlList.Count - 1;
            this.pbEnlargeImage.Image = certificatesControl.Image.Image;

            // With at most four certificates the new one takes slot Count - 1; the third one, for
            // example, lands at 30 + 2 × 182 = 394.
            if (this._certificates.ControlList.Count <= 4)
            {
                int left = 30 + (this._certificates.ControlList.Count - 1) * 182;
                certificatesControl.Image.Left = left;
                certificatesControl.Name.Left = left;
            }
            else
            {
                // With more than four, the window scrolls so the last four show. Example: with 6
                // certificates StartIndex becomes 2, indexes 0 and 1 are hidden, and 2 to 5 are
                // placed at 30, 212, 394 and 576.
                this._certificates.StartIndex = this._certificates.ControlList.Count - 4;

                // 隐藏最前面的
                int i;
                for (i = 0; i < this._certificates.StartIndex; i++)
                {
                    certificatesControl = this._certificates.ControlList[i];
                    certificatesControl.Image.Visible = false;
                    certificatesControl.Name.Visible = false;
                }

                // 设置显示的位置
                int left = 30;
                for (i = this._certificates.StartIndex; i < this._certificates.ControlList.Count; i++)
                {
                    certificatesControl = this._certificates.ControlList[i];
                    certificatesControl.Image.Visible = true;
                    certificatesControl.Name.Visible = true;

                    certificatesControl.Image.Left = left;
                    certificatesControl.Name.Left = left;

                    left += 182;
                }

                this.btnPrior.Visible = true;
                this.btnNext.Visible = false;
            }
        }

        /// <summary>
        /// Scrolls the window one certificate left; btnPrior is visible only while StartIndex is
        /// above 0. Example: StartIndex 2 becomes 1, index 5 is hidden, index 1 is shown, and
        /// indexes 1 to 4 are placed again.
        /// </summary>
        private void btnPrior_Click(object sender, EventArgs e)
        {
            // 开始位置减 1
            this._certificates.StartIndex--;

            // 隐藏结束的
            CertificatesControl certificatesControl = this._certificates.ControlList[this._certificates.StartIndex + 4];
            certificatesControl.Image.Visible = false;
            certificatesControl.Name.Visible = false;
            // 显示开始的
            certificatesControl = this._certificates.ControlList[this._certificates.StartIndex];
            certificatesControl.Image.Visible = true;
            certificatesControl.Name.Visible = true;

            // 设置显示的位置
            int left = 30;
            int i;
            for (i = 0; i < 4; i++)
            {
                certificatesControl = this._certificates.ControlList[this._certificates.StartIndex + i];
                certificatesControl.Image.Left = left;
                certificatesControl.Name.Left = left;

                left += 182;
            }

            // 默认的放大图片设置为最前面的
            this._certificates.EnlargeIndex = this._certificates.StartIndex;
            this.pbEnlargeImage.Image = this._certificates.ControlList[this._certificates.StartIndex].Image.Image;

            // Next is always shown afterwards, because the certificate just scrolled out on the
            // right still exists.
            this.btnPrior.Visible = this._certificates.StartIndex != 0;
            this.btnNext.Visible = true;
        }

        /// <summary>
        /// Scrolls the window one certificate right. The Visible rule for btnNext ensures
        /// StartIndex + 4 is a valid index when this runs. Example: StartIndex 0 with 5
        /// certificates hides index 0, shows index 4, and ends at StartIndex 1.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            // 隐藏最左边的
            CertificatesControl certificatesControl = this._certificates.ControlList[this._certificates.StartIndex];
            certificatesControl.Image.Visible = false;
            certificatesControl.Name.Visible = false;
            // 最右边控件，显示
            certificatesControl = this._certificates.ControlList[this._certificates.StartIndex + 4];
            certificatesControl.Image.Visible = true;
            certificatesControl.Name.Visible = true;

            // 起始位置加 1
            this._certificates.StartIndex++;

            // 设置显示的位置
            int left = 30;
            int i;
            for (i = 0; i < 4; i++)
            {
                certificatesControl = this._certificates.ControlList[this._certificates.StartIndex + i];
                certificatesControl.Image.Left = left;
                certificatesControl.Name.Left = left;

                left += 182;
            }

            // 默认的放大图片设置为最后面的
            this._certificates.EnlargeIndex = this._certificates.StartIndex + 3;
            this.pbEnlargeImage.Image = this._certificates.ControlList[this._certificates.EnlargeIndex].Image.Image;

            this.btnNext.Visible = this._certificates.StartIndex + 4 < this._certificates.ControlList.Count;
            this.btnPrior.Visible = true;
        }

        private void plCertificates_MouseEnter(object sender, EventArgs e)
        {
            this.btnDeleteCertificates.Visible = false;
        }

        /// <summary>
        /// Hides and recycles the certificate under the shared delete button, then re-lays out the
        /// visible window and resets the preview.
        /// </summary>
        private void btnDeleteCertificates_Click(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            CertificatesControl certificatesControl = (CertificatesControl)button.Tag;

            certificatesControl.Image.Visible = false;

            certificatesControl.Name.Visible = false;
            certificatesControl.Name.Text = string.Empty;

            this._certificates.ControlList.Remove(certificatesControl);
            this._certificates.RecoveryControlList.Add(certificatesControl);

            this.btnDeleteCertificates.Visible = false;

            if (this._certificates.ControlList.Count == 0)
            {
                this.pbEnlargeImage.Image = null;
            }
            else
            {
                // 最左边证件被删除
                if (this._certificates.StartIndex > 0 && this._certificates.StartIndex + 4 > this._certificates.ControlList.Count)
                {
                    this._certificates.StartIndex--;
                }
                // topIndex is the exclusive end of the window: StartIndex + 4 when more than four
                // remain, else the count. With 3 left and StartIndex 0, indexes 0 to 2 are laid
                // out.
                int topIndex = this._certificates.ControlList.Count > 4 ? this._certificates.StartIndex + 4 : this._certificates.ControlList.Count;

                // 重排证件
                int left = 30;
                for (int i = this._certificates.StartIndex; i < topIndex; i++)
                {
                    certificatesControl = this._certificates.ControlList[i];
                    certificatesControl.Image.Left = left;
                    certificatesControl.Name.Left = left;
                    certificatesControl.Image.Visible = true;
                    certificatesControl.Name.Visible = true;

                    left += 182;
                }

                // After a delete the preview always returns to the first certificate.
                this.pbEnlargeImage.Image = this._certificates.ControlList[0].Image.Image;

                this.btnPrior.Visible = this._certificates.StartIndex != 0;
                this.btnNext.Visible = this._certificates.ControlList.Count > 4 && topIndex != this._certificates.ControlList.Count;
            }
        }

        private void btnSchool_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Toggles the province list and closes the other dropdowns. It is brought to the front
        /// before being shown so it draws over neighbouring controls; the city, district, title and
        /// identity buttons follow the same pattern.
        /// </summary>
        private void btnProvinces_Click(object sender, EventArgs e)
        {
            this.CloseDropDown(this.pnlProvinces);

            if (!this.pnlProvinces.Visible)
            {
                this.pnlProvinces.BringToFront();
            }
            this.pnlProvinces.Visible = !this.pnlProvinces.Visible;
        }

        private void btnCity_Click(object sender, EventArgs e)
        {
            this.CloseDropDown(this.pnlCity);

            if (!this.pnlCity.Visible)
            {
                this.pnlCity.BringToFront();
            }
            this.pnlCity.Visible = !this.pnlCity.Visible;
        }

        private void btnDistrict_Click(object sender, EventArgs e)
        {
            this.CloseDropDown(this.pnlDistrict);

            if (!this.pnlDistrict.Visible)
            {
                this.pnlDistrict.BringToFront();
            }
            this.pnlDistrict.Visible = !this.pnlDistrict.Visible;
        }

        /// <summary>
        /// Records the sex and swaps the two choice images; btnWoman_Click mirrors this.
        /// </summary>
        private void btnMan_Click(object sender, EventArgs e)
        {
            this.CloseDropDown(null);

            this._baseData.Sex = "男";

            this.btnMan.Image = LanriLor.Properties.Resources.BaseData_Choice;
            this.btnWoman.Image = LanriLor.Properties.Resources.BaseData_NotChoice;
        }

        private void btnWoman_Click(object sender, EventArgs e)
        {
            this.CloseDropDown(null);

            this._baseData.Sex = "女";

            this.btnMan.Image = LanriLor.Properties.Resources.BaseData_NotChoice;
            this.btnWoman.Image = LanriLor.Properties.Resources.BaseData_Choice;
        }

        /// <summary>
        /// Many labels, lines and the panel background route clicks here, so clicking empty space
        /// closes any open dropdown.
        /// </summary>
        private void plDetailData_Click(object sender, EventArgs e)
        {
            this.CloseDropDown(null);
        }

        private void btnRecharge_Click(object sender, EventArgs e)
        {
            this.CloseDropDown(null);
        }

        private void tbRecharge_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Key filtering for the recharge box is left to ControlUtility.justAllowNumber.
            ControlUtility.justAllowNumber(e);
        }

        /// <summary>
        /// Refills the combo box with the entries of listOnit that contain its current text, as a
        /// case-sensitive substring match where empty text matches every entry. It then moves the
        /// caret to the end and opens the dropdown.
        /// </summary>
        public void selectCombobox(ComboBox combox, List<string> listOnit)
        {
            List<string> schoolList = new List<string>();
            combox.Items.Clear();
            schoolList.Clear();

            foreach (var str in listOnit)
            {
                if (str.Contains(combox.Text))
                    schoolList.Add(str);
            }

            combox.Items.AddRange(schoolList.ToArray());
            combox.SelectionStart = combox.Text.Length;
            Cursor = Cursors.Default;
            combox.DroppedDown = true;
        }

        private void btnProfessionalTitles_Click(object sender, EventArgs e)
        {
            this.CloseDropDown(this.pnlProfessionalTitles);

            if (!this.pnlProfessionalTitles.Visible)
            {
                this.pnlProfessionalTitles.BringToFront();
            }
            this.pnlProfessionalTitles.Visible = !this.pnlProfessionalTitles.Visible;
        }

        private void btnTeachIdentity_Click(object sender, EventArgs e)
        {
            this.CloseDropDown(this.pnlTeachIdentity);

            if (!this.pnlTeachIdentity.Visible)
            {
                this.pnlTeachIdentity.BringToFront();
            }
            this.pnlTeachIdentity.Visible = !this.pnlTeachIdentity.Visible;
        }
    }
}
