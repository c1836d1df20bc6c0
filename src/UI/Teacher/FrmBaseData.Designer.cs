namespace LanriLor.UI.Teacher
{
    partial class FrmBaseData
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmBaseData));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.plBaseData = new System.Windows.Forms.Panel();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lbSex = new System.Windows.Forms.Label();
            this.lbName = new System.Windows.Forms.Label();
            this.lbCode = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.plDetailData = new System.Windows.Forms.Panel();
            this.pnlTeachIdentity = new System.Windows.Forms.Panel();
            this.btnTeachIdentity = new System.Windows.Forms.Button();
            this.pnlProfessionalTitles = new System.Windows.Forms.Panel();
            this.btnProfessionalTitles = new System.Windows.Forms.Button();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.lbPassword = new System.Windows.Forms.Label();
            this.tbTenureSchool = new System.Windows.Forms.TextBox();
            this.btnWoman = new System.Windows.Forms.Button();
            this.btnMan = new System.Windows.Forms.Button();
            this.pnlDistrict = new System.Windows.Forms.Panel();
            this.pnlCity = new System.Windows.Forms.Panel();
            this.btnDistrict = new System.Windows.Forms.Button();
            this.btnCity = new System.Windows.Forms.Button();
            this.pnlProvinces = new System.Windows.Forms.Panel();
            this.btnProvinces = new System.Windows.Forms.Button();
            this.btnIsOpen = new System.Windows.Forms.Button();
            this.pbGradeCourse = new System.Windows.Forms.PictureBox();
            this.pbPersonalLabel = new System.Windows.Forms.PictureBox();
            this.pictureBox10 = new System.Windows.Forms.PictureBox();
            this.pictureBox8 = new System.Windows.Forms.PictureBox();
            this.pictureBox7 = new System.Windows.Forms.PictureBox();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lbCertificates = new System.Windows.Forms.Label();
            this.pictureBox9 = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbAddress = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.tbSelfIntroduction = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.lbAddress = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lbSchool = new System.Windows.Forms.Label();
            this.tbTel = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.lbName2 = new System.Windows.Forms.Label();
            this.tbTeacherYear = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbCode = new System.Windows.Forms.TextBox();
            this.lbCode2 = new System.Windows.Forms.Label();
            this.btnCourse = new System.Windows.Forms.Button();
            this.btnPersonalLabel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.lbGradeCourse = new System.Windows.Forms.Label();
            this.lbPersonalLabel = new System.Windows.Forms.Label();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.plCertificates = new System.Windows.Forms.Panel();
            this.pbEnlargeImage = new System.Windows.Forms.PictureBox();
            this.btnDeleteCertificates = new System.Windows.Forms.Button();
            this.btnUploadCertificates = new System.Windows.Forms.Button();
            this.btnSave2 = new System.Windows.Forms.Button();
            this.plCertificatesList = new System.Windows.Forms.Panel();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnPrior = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.pictureBox22 = new System.Windows.Forms.PictureBox();
            this.lbBaseData = new System.Windows.Forms.Label();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.pbHeadImage1 = new System.Windows.Forms.PictureBox();
            this.label9 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.tbRecharge = new System.Windows.Forms.TextBox();
            this.btnRecharge = new System.Windows.Forms.Button();
            this.btnRecharge50 = new System.Windows.Forms.Button();
            this.btnRecharge100 = new System.Windows.Forms.Button();
            this.btnRecharge200 = new System.Windows.Forms.Button();
            this.btnRecharge500 = new System.Windows.Forms.Button();
            this.btnUploadHead = new System.Windows.Forms.Button();
            this.lbCoinBalance = new System.Windows.Forms.Label();
            this.pbImageHead2 = new System.Windows.Forms.PictureBox();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.plBaseData.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.plDetailData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbGradeCourse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPersonalLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).BeginInit();
            this.tabPage3.SuspendLayout();
            this.plCertificates.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbEnlargeImage)).BeginInit();
            this.plCertificatesList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbHeadImage1)).BeginInit();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImageHead2)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tabControl1.Location = new System.Drawing.Point(350, 40);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(938, 663);
            this.tabControl1.TabIndex = 62;
            this.tabControl1.Visible = false;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.plBaseData);
            this.tabPage1.Location = new System.Drawing.Point(4, 29);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(930, 630);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "基本资料显示";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // plBaseData
            // 
            this.plBaseData.BackColor = System.Drawing.Color.Transparent;
            this.plBaseData.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.plBaseData.Controls.Add(this.btnUpdate);
            this.plBaseData.Controls.Add(this.label1);
            this.plBaseData.Controls.Add(this.lbSex);
            this.plBaseData.Controls.Add(this.lbName);
            this.plBaseData.Controls.Add(this.lbCode);
            this.plBaseData.Location = new System.Drawing.Point(0, 0);
            this.plBaseData.Name = "plBaseData";
            this.plBaseData.Size = new System.Drawing.Size(800, 632);
            this.plBaseData.TabIndex = 55;
            // 
            // btnUpdate
            // 
            this.btnUpdate.BackColor = System.Drawing.Color.Transparent;
            this.btnUpdate.BackgroundImage = global::LanriLor.Properties.Resources.BaseData_Modify;
            this.btnUpdate.FlatAppearance.BorderSize = 0;
            this.btnUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUpdate.Location = new System.Drawing.Point(692, 517);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(80, 39);
            this.btnUpdate.TabIndex = 89;
            this.btnUpdate.UseVisualStyleBackColor = false;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.label1.Location = new System.Drawing.Point(33, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 21);
            this.label1.TabIndex = 76;
            this.label1.Text = "基本资料";
            // 
            // lbSex
            // 
            this.lbSex.AutoSize = true;
            this.lbSex.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbSex.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.lbSex.Location = new System.Drawing.Point(34, 128);
            this.lbSex.Name = "lbSex";
            this.lbSex.Size = new System.Drawing.Size(51, 20);
            this.lbSex.TabIndex = 34;
            this.lbSex.Text = "性别：";
            // 
            // lbName
            // 
            this.lbName.AutoSize = true;
            this.lbName.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbName.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.lbName.Location = new System.Drawing.Point(34, 102);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(51, 20);
            this.lbName.TabIndex = 33;
            this.lbName.Text = "姓名：";
            // 
            // lbCode
            // 
            this.lbCode.AutoSize = true;
            this.lbCode.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbCode.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.lbCode.Location = new System.Drawing.Point(34, 75);
            this.lbCode.Name = "lbCode";
            this.lbCode.Size = new System.Drawing.Size(51, 20);
            this.lbCode.TabIndex = 32;
            this.lbCode.Text = "帐号：";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.plDetailData);
            this.tabPage2.Location = new System.Drawing.Point(4, 29);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(930, 630);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "基本资料修改";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // plDetailData
            // 
            this.plDetailData.BackColor = System.Drawing.Color.Transparent;
            this.plDetailData.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.plDetailData.Controls.Add(this.pnlTeachIdentity);
            this.plDetailData.Controls.Add(this.btnTeachIdentity);
            this.plDetailData.Controls.Add(this.pnlProfessionalTitles);
            this.plDetailData.Controls.Add(this.btnProfessionalTitles);
            this.plDetailData.Controls.Add(this.tbPassword);
            this.plDetailData.Controls.Add(this.lbPassword);
            this.plDetailData.Controls.Add(this.tbTenureSchool);
            this.plDetailData.Controls.Add(this.btnWoman);
            this.plDetailData.Controls.Add(this.btnMan);
            this.plDetailData.Controls.Add(this.pnlDistrict);
            this.plDetailData.Controls.Add(this.pnlCity);
            this.plDetailData.Controls.Add(this.btnDistrict);
            this.plDetailData.Controls.Add(this.btnCity);
            this.plDetailData.Controls.Add(this.pnlProvinces);
            this.plDetailData.Controls.Add(this.btnProvinces);
            this.plDetailData.Controls.Add(this.btnIsOpen);
            this.plDetailData.Controls.Add(this.pbGradeCourse);
            this.plDetailData.Controls.Add(this.pbPersonalLabel);
            this.plDetailData.Controls.Add(this.pictureBox10);
            this.plDetailData.Controls.Add(this.pictureBox8);
            this.plDetailData.Controls.Add(this.pictureBox7);
            this.plDetailData.Controls.Add(this.pictureBox6);
            this.plDetailData.Controls.Add(this.pictureBox5);
            this.plDetailData.Controls.Add(this.pictureBox4);
            this.plDetailData.Controls.Add(this.pictureBox3);
            this.plDetailData.Controls.Add(this.pictureBox2);
            this.plDetailData.Controls.Add(this.pictureBox1);
            this.plDetailData.Controls.Add(this.lbCertificates);
            this.plDetailData.Controls.Add(this.pictureBox9);
            this.plDetailData.Controls.Add(this.label3);
            this.plDetailData.Controls.Add(this.label2);
            this.plDetailData.Controls.Add(this.tbAddress);
            this.plDetailData.Controls.Add(this.label14);
            this.plDetailData.Controls.Add(this.tbSelfIntroduction);
            this.plDetailData.Controls.Add(this.label6);
            this.plDetailData.Controls.Add(this.lbAddress);
            this.plDetailData.Controls.Add(this.label7);
            this.plDetailData.Controls.Add(this.lbSchool);
            this.plDetailData.Controls.Add(this.tbTel);
            this.plDetailData.Controls.Add(this.label8);
            this.plDetailData.Controls.Add(this.tbName);
            this.plDetailData.Controls.Add(this.lbName2);
            this.plDetailData.Controls.Add(this.tbTeacherYear);
            this.plDetailData.Controls.Add(this.label5);
            this.plDetailData.Controls.Add(this.tbCode);
            this.plDetailData.Controls.Add(this.lbCode2);
            this.plDetailData.Controls.Add(this.btnCourse);
            this.plDetailData.Controls.Add(this.btnPersonalLabel);
            this.plDetailData.Controls.Add(this.btnSave);
            this.plDetailData.Controls.Add(this.lbGradeCourse);
            this.plDetailData.Controls.Add(this.lbPersonalLabel);
            this.plDetailData.Location = new System.Drawing.Point(0, 0);
            this.plDetailData.Name = "plDetailData";
            this.plDetailData.Size = new System.Drawing.Size(800, 770);
            this.plDetailData.TabIndex = 0;
            this.plDetailData.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // pnlTeachIdentity
            // 
            this.pnlTeachIdentity.AutoScroll = true;
            this.pnlTeachIdentity.BackColor = System.Drawing.Color.FromArgb(63, 65, 72);
            this.pnlTeachIdentity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlTeachIdentity.Location = new System.Drawing.Point(491, 227);
            this.pnlTeachIdentity.Name = "pnlTeachIdentity";
            this.pnlTeachIdentity.Size = new System.Drawing.Size(275, 24);
            this.pnlTeachIdentity.TabIndex = 292;
            this.pnlTeachIdentity.Visible = false;
            // 
            // btnTeachIdentity
            // 
            this.btnTeachIdentity.BackColor = System.Drawing.Color.FromArgb(63, 65, 72);
            this.btnTeachIdentity.FlatAppearance.BorderSize = 0;
            this.btnTeachIdentity.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTeachIdentity.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnTeachIdentity.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnTeachIdentity.Image = global::LanriLor.Properties.Resources.Common_DropDown;
            this.btnTeachIdentity.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnTeachIdentity.Location = new System.Drawing.Point(491, 199);
            this.btnTeachIdentity.Name = "btnTeachIdentity";
            this.btnTeachIdentity.Size = new System.Drawing.Size(275, 28);
            this.btnTeachIdentity.TabIndex = 291;
            this.btnTeachIdentity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTeachIdentity.UseVisualStyleBackColor = false;
            this.btnTeachIdentity.Click += new System.EventHandler(this.btnTeachIdentity_Click);
            // 
            // pnlProfessionalTitles
            // 
            this.pnlProfessionalTitles.AutoScroll = true;
            this.pnlProfessionalTitles.BackColor = System.Drawing.Color.FromArgb(63, 65, 72);
            this.pnlProfessionalTitles.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlProfessionalTitles.Location = new System.Drawing.Point(100, 227);
            this.pnlProfessionalTitles.Name = "pnlProfessionalTitles";
            this.pnlProfessionalTitles.Size = new System.Drawing.Size(260, 24);
            this.pnlProfessionalTitles.TabIndex = 290;
            this.pnlProfessionalTitles.Visible = false;
            // 
            // btnProfessionalTitles
            // 
            this.btnProfessionalTitles.BackColor = System.Drawing.Color.FromArgb(63, 65, 72);
            this.btnProfessionalTitles.FlatAppearance.BorderSize = 0;
            this.btnProfessionalTitles.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnProfessionalTitles.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnProfessionalTitles.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnProfessionalTitles.Image = global::LanriLor.Properties.Resources.Common_DropDown;
            this.btnProfessionalTitles.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnProfessionalTitles.Location = new System.Drawing.Point(100, 199);
            this.btnProfessionalTitles.Name = "btnProfessionalTitles";
            this.btnProfessionalTitles.Size = new System.Drawing.Size(260, 28);
            this.btnProfessionalTitles.TabIndex = 289;
            this.btnProfessionalTitles.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnProfessionalTitles.UseVisualStyleBackColor = false;
            this.btnProfessionalTitles.Click += new System.EventHandler(this.btnProfessionalTitles_Click);
            // 
            // tbPassword
            // 
            this.tbPassword.BackColor = System.Drawing.Color.FromArgb(63, 65, 72);
            this.tbPassword.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbPassword.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbPassword.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.tbPassword.Location = new System.Drawing.Point(100, 117);
            this.tbPassword.MaxLength = 20;
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.Size = new System.Drawing.Size(260, 19);
            this.tbPassword.TabIndex = 286;
            // 
            // lbPassword
            // 
            this.lbPassword.AutoSize = true;
            this.lbPassword.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbPassword.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.lbPassword.Location = new System.Drawing.Point(20, 117);
            this.lbPassword.Name = "lbPassword";
            this.lbPassword.Size = new System.Drawing.Size(59, 20);
            this.lbPassword.TabIndex = 285;
            this.lbPassword.Text = "密  码：";
            // 
            // tbTenureSchool
            // 
            this.tbTenureSchool.BackColor = System.Drawing.Color.FromArgb(63, 65, 72);
            this.tbTenureSchool.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbTenureSchool.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbTenureSchool.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.tbTenureSchool.Location = new System.Drawing.Point(100, 162);
            this.tbTenureSchool.MaxLength = 40;
            this.tbTenureSchool.Name = "tbTenureSchool";
            this.tbTenureSchool.Size = new System.Drawing.Size(260, 19);
            this.tbTenureSchool.TabIndex = 283;
            // 
            // btnWoman
            // 
            this.btnWoman.FlatAppearance.BorderSize = 0;
            this.btnWoman.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnWoman.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnWoman.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnWoman.Image = global::LanriLor.Properties.Resources.BaseData_NotChoice;
            this.btnWoman.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWoman.Location = new System.Drawing.Point(200, 242);
            this.btnWoman.Name = "btnWoman";
            this.btnWoman.Size = new System.Drawing.Size(50, 26);
            this.btnWoman.TabIndex = 278;
            this.btnWoman.Text = "女";
            this.btnWoman.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnWoman.UseVisualStyleBackColor = true;
            this.btnWoman.Click += new System.EventHandler(this.btnWoman_Click);
            // 
            // btnMan
            // 
            this.btnMan.FlatAppearance.BorderSize = 0;
            this.btnMan.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMan.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnMan.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnMan.Image = global::LanriLor.Properties.Resources.BaseData_Choice;
            this.btnMan.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMan.Location = new System.Drawing.Point(100, 242);
            this.btnMan.Name = "btnMan";
            this.btnMan.Size = new System.Drawing.Size(50, 26);
            this.btnMan.TabIndex = 277;
            this.btnMan.Text = "男";
            this.btnMan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnMan.UseVisualStyleBackColor = true;
            this.btnMan.Click += new System.EventHandler(this.btnMan_Click);
            // 
            // pnlDistrict
            // 
            this.pnlDistrict.AutoScroll = true;
            this.pnlDistrict.BackColor = System.Drawing.Color.FromArgb(63, 65, 72);
            this.pnlDistrict.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlDistrict.Location = new System.Drawing.Point(260, 308);
            this.pnlDistrict.Name = "pnlDistrict";
            this.pnlDistrict.Size = new System.Drawing.Size(110, 23);
            this.pnlDistrict.TabIndex = 276;
            this.pnlDistrict.Visible = false;
            // 
            // pnlCity
            // 
            this.pnlCity.AutoScroll = true;
            this.pnlCity.BackColor = System.Drawing.Color.FromArgb(63, 65, 72);
            this.pnlCity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlCity.Location = new System.Drawing.Point(160, 308);
            this.pnlCity.Name = "pnlCity";
            this.pnlCity.Size = new System.Drawing.Size(95, 24);
            this.pnlCity.TabIndex = 275;
            this.pnlCity.Visible = false;
            // 
            // btnDistrict
            // 
            this.btnDistrict.BackColor = System.Drawing.Color.FromArgb(63, 65, 72);
            this.btnDistrict.FlatAppearance.BorderSize = 0;
            this.btnDistrict.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDistrict.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnDistrict.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnDistrict.Image = ((System.Drawing.Image)(resources.GetObject("btnDistrict.Image")));
            this.btnDistrict.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDistrict.Location = new System.Drawing.Point(260, 280);
            this.btnDistrict.Name = "btnDistrict";
            this.btnDistrict.Size = new System.Drawing.Size(110, 28);
            this.btnDistrict.TabIndex = 274;
            this.btnDistrict.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDistrict.UseVisualStyleBackColor = false;
            this.btnDistrict.Click += new System.EventHandler(this.btnDistrict_Click);
            // 
            // btnCity
            // 
            this.btnCity.BackColor = System.Drawing.Color.FromArgb(63, 65, 72);
            this.btnCity.FlatAppearance.BorderSize = 0;
            this.btnCity.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCity.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnCity.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnCity.Image = ((System.Drawing.Image)(resources.GetObject("btnCity.Image")));
            this.btnCity.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCity.Location = new System.Drawing.Point(160, 280);
            this.btnCity.Name = "btnCity";
            this.btnCity.Size = new System.Drawing.Size(95, 28);
            this.btnCity.TabIndex = 272;
            this.btnCity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCity.UseVisualStyleBackColor = false;
            this.btnCity.Click += new System.EventHandler(this.btnCity_Click);
            // 
            // pnlProvinces
            // 
            this.pnlProvinces.AutoScroll = true;
            this.pnlProvinces.BackColor = System.Drawing.Color.FromArgb(63, 65, 72);
            this.pnlProvinces.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlProvinces.Location = new System.Drawing.Point(80, 308);
            this.pnlProvinces.Name = "pnlProvinces";
            this.pnlProvinces.Size = new System.Drawing.Size(75, 24);
            this.pnlProvinces.TabIndex = 270;
            this.pnlProvinces.Visible = false;
            // 
            // btnProvinces
            // 
            this.btnProvinces.BackColor = System.Drawing.Color.FromArgb(63, 65, 72);
            this.btnProvinces.FlatAppearance.BorderSize = 0;
            this.btnProvinces.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnProvinces.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnProvinces.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnProvinces.Image = ((System.Drawing.Image)(resources.GetObject("btnProvinces.Image")));
            this.btnProvinces.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnProvinces.Location = new System.Drawing.Point(80, 280);
            this.btnProvinces.Name = "btnProvinces";
            this.btnProvinces.Size = new System.Drawing.Size(75, 28);
            this.btnProvinces.TabIndex = 269;
            this.btnProvinces.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnProvinces.UseVisualStyleBackColor = false;
            this.btnProvinces.Click += new System.EventHandler(this.btnProvinces_Click);
            // 
            // btnIsOpen
            // 
            this.btnIsOpen.BackgroundImage = global::LanriLor.Properties.Resources.Common_NoSelected;
            this.btnIsOpen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnIsOpen.FlatAppearance.BorderSize = 0;
            this.btnIsOpen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnIsOpen.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnIsOpen.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnIsOpen.Location = new System.Drawing.Point(20, 588);
            this.btnIsOpen.Name = "btnIsOpen";
            this.btnIsOpen.Size = new System.Drawing.Size(90, 23);
            this.btnIsOpen.TabIndex = 262;
            this.btnIsOpen.Text = "公开资料";
            this.btnIsOpen.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnIsOpen.UseVisualStyleBackColor = true;
            this.btnIsOpen.Visible = false;
            this.btnIsOpen.Click += new System.EventHandler(this.btnIsOpen_Click);
            // 
            // pbGradeCourse
            // 
            this.pbGradeCourse.Image = global::LanriLor.Properties.Resources.BaseData_SolidLine;
            this.pbGradeCourse.Location = new System.Drawing.Point(20, 484);
            this.pbGradeCourse.Name = "pbGradeCourse";
            this.pbGradeCourse.Size = new System.Drawing.Size(745, 5);
            this.pbGradeCourse.TabIndex = 261;
            this.pbGradeCourse.TabStop = false;
            this.pbGradeCourse.Visible = false;
            this.pbGradeCourse.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // pbPersonalLabel
            // 
            this.pbPersonalLabel.Image = global::LanriLor.Properties.Resources.BaseData_SolidLine;
            this.pbPersonalLabel.Location = new System.Drawing.Point(20, 391);
            this.pbPersonalLabel.Name = "pbPersonalLabel";
            this.pbPersonalLabel.Size = new System.Drawing.Size(745, 5);
            this.pbPersonalLabel.TabIndex = 260;
            this.pbPersonalLabel.TabStop = false;
            this.pbPersonalLabel.Visible = false;
            this.pbPersonalLabel.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // pictureBox10
            // 
            this.pictureBox10.Image = global::LanriLor.Properties.Resources.BaseData_DottedLine;
            this.pictureBox10.Location = new System.Drawing.Point(415, 232);
            this.pictureBox10.Name = "pictureBox10";
            this.pictureBox10.Size = new System.Drawing.Size(350, 5);
            this.pictureBox10.TabIndex = 259;
            this.pictureBox10.TabStop = false;
            this.pictureBox10.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // pictureBox8
            // 
            this.pictureBox8.Image = global::LanriLor.Properties.Resources.BaseData_DottedLine;
            this.pictureBox8.Location = new System.Drawing.Point(415, 190);
            this.pictureBox8.Name = "pictureBox8";
            this.pictureBox8.Size = new System.Drawing.Size(350, 5);
            this.pictureBox8.TabIndex = 258;
            this.pictureBox8.TabStop = false;
            this.pictureBox8.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // pictureBox7
            // 
            this.pictureBox7.Image = global::LanriLor.Properties.Resources.BaseData_DottedLine;
            this.pictureBox7.Location = new System.Drawing.Point(415, 148);
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.Size = new System.Drawing.Size(350, 5);
            this.pictureBox7.TabIndex = 257;
            this.pictureBox7.TabStop = false;
            this.pictureBox7.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // pictureBox6
            // 
            this.pictureBox6.Image = global::LanriLor.Properties.Resources.BaseData_DottedLine;
            this.pictureBox6.Location = new System.Drawing.Point(415, 106);
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.Size = new System.Drawing.Size(350, 5);
            this.pictureBox6.TabIndex = 256;
            this.pictureBox6.TabStop = false;
            this.pictureBox6.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // pictureBox5
            // 
            this.pictureBox5.Image = global::LanriLor.Properties.Resources.BaseData_DottedLine;
            this.pictureBox5.Location = new System.Drawing.Point(20, 274);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(350, 5);
            this.pictureBox5.TabIndex = 255;
            this.pictureBox5.TabStop = false;
            this.pictureBox5.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // pictureBox4
            // 
            this.pictureBox4.Image = global::LanriLor.Properties.Resources.BaseData_DottedLine;
            this.pictureBox4.Location = new System.Drawing.Point(20, 232);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(350, 5);
            this.pictureBox4.TabIndex = 254;
            this.pictureBox4.TabStop = false;
            this.pictureBox4.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::LanriLor.Properties.Resources.BaseData_DottedLine;
            this.pictureBox3.Location = new System.Drawing.Point(20, 190);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(350, 5);
            this.pictureBox3.TabIndex = 253;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::LanriLor.Properties.Resources.BaseData_DottedLine;
            this.pictureBox2.Location = new System.Drawing.Point(20, 148);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(350, 5);
            this.pictureBox2.TabIndex = 252;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::LanriLor.Properties.Resources.BaseData_DottedLine;
            this.pictureBox1.Location = new System.Drawing.Point(20, 106);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(350, 5);
            this.pictureBox1.TabIndex = 251;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // lbCertificates
            // 
            this.lbCertificates.AutoSize = true;
            this.lbCertificates.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbCertificates.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.lbCertificates.Location = new System.Drawing.Point(159, 24);
            this.lbCertificates.Name = "lbCertificates";
            this.lbCertificates.Size = new System.Drawing.Size(74, 22);
            this.lbCertificates.TabIndex = 250;
            this.lbCertificates.Text = "证件上传";
            this.lbCertificates.Visible = false;
            this.lbCertificates.Click += new System.EventHandler(this.lbCertificates_Click);
            // 
            // pictureBox9
            // 
            this.pictureBox9.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox9.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox9.Image")));
            this.pictureBox9.Location = new System.Drawing.Point(8, 48);
            this.pictureBox9.Name = "pictureBox9";
            this.pictureBox9.Size = new System.Drawing.Size(100, 2);
            this.pictureBox9.TabIndex = 248;
            this.pictureBox9.TabStop = false;
            this.pictureBox9.Visible = false;
            this.pictureBox9.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.ForeColor = System.Drawing.Color.FromArgb(247, 119, 25);
            this.label3.Location = new System.Drawing.Point(20, 23);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(74, 22);
            this.label3.TabIndex = 247;
            this.label3.Text = "基本资料";
            this.label3.Visible = false;
            this.label3.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.label2.Location = new System.Drawing.Point(20, 246);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 20);
            this.label2.TabIndex = 245;
            this.label2.Text = "性  别：";
            this.label2.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // tbAddress
            // 
            this.tbAddress.BackColor = System.Drawing.Color.FromArgb(83, 84, 87);
            this.tbAddress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbAddress.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbAddress.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.tbAddress.Location = new System.Drawing.Point(20, 310);
            this.tbAddress.MaxLength = 255;
            this.tbAddress.Multiline = true;
            this.tbAddress.Name = "tbAddress";
            this.tbAddress.Size = new System.Drawing.Size(350, 70);
            this.tbAddress.TabIndex = 242;
            this.tbAddress.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label14.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.label14.Location = new System.Drawing.Point(415, 283);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(144, 20);
            this.label14.TabIndex = 241;
            this.label14.Text = "自我介绍(150字以内):";
            this.label14.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // tbSelfIntroduction
            // 
            this.tbSelfIntroduction.BackColor = System.Drawing.Color.FromArgb(83, 84, 87);
            this.tbSelfIntroduction.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbSelfIntroduction.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbSelfIntroduction.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.tbSelfIntroduction.Location = new System.Drawing.Point(415, 310);
            this.tbSelfIntroduction.MaxLength = 300;
            this.tbSelfIntroduction.Multiline = true;
            this.tbSelfIntroduction.Name = "tbSelfIntroduction";
            this.tbSelfIntroduction.Size = new System.Drawing.Size(350, 70);
            this.tbSelfIntroduction.TabIndex = 239;
            this.tbSelfIntroduction.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label6.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.label6.Location = new System.Drawing.Point(415, 204);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(59, 20);
            this.label6.TabIndex = 238;
            this.label6.Text = "身  份：";
            this.label6.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // lbAddress
            // 
            this.lbAddress.AutoSize = true;
            this.lbAddress.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbAddress.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.lbAddress.Location = new System.Drawing.Point(20, 283);
            this.lbAddress.Name = "lbAddress";
            this.lbAddress.Size = new System.Drawing.Size(59, 20);
            this.lbAddress.TabIndex = 231;
            this.lbAddress.Text = "地  址：";
            this.lbAddress.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label7.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.label7.Location = new System.Drawing.Point(20, 204);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(59, 20);
            this.label7.TabIndex = 229;
            this.label7.Text = "职  称：";
            this.label7.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // lbSchool
            // 
            this.lbSchool.AutoSize = true;
            this.lbSchool.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbSchool.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.lbSchool.Location = new System.Drawing.Point(20, 162);
            this.lbSchool.Name = "lbSchool";
            this.lbSchool.Size = new System.Drawing.Size(79, 20);
            this.lbSchool.TabIndex = 227;
            this.lbSchool.Text = "任教学校：";
            this.lbSchool.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // tbTel
            // 
            this.tbTel.BackColor = System.Drawing.Color.FromArgb(63, 65, 72);
            this.tbTel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbTel.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbTel.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.tbTel.Location = new System.Drawing.Point(491, 78);
            this.tbTel.MaxLength = 11;
            this.tbTel.Name = "tbTel";
            this.tbTel.ReadOnly = true;
            this.tbTel.Size = new System.Drawing.Size(275, 19);
            this.tbTel.TabIndex = 226;
            this.tbTel.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label8.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.label8.Location = new System.Drawing.Point(415, 78);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(65, 20);
            this.label8.TabIndex = 225;
            this.label8.Text = "手机号：";
            this.label8.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // tbName
            // 
            this.tbName.BackColor = System.Drawing.Color.FromArgb(63, 65, 72);
            this.tbName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbName.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbName.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.tbName.Location = new System.Drawing.Point(491, 120);
            this.tbName.MaxLength = 20;
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(275, 19);
            this.tbName.TabIndex = 224;
            this.tbName.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // lbName2
            // 
            this.lbName2.AutoSize = true;
            this.lbName2.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbName2.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.lbName2.Location = new System.Drawing.Point(415, 120);
            this.lbName2.Name = "lbName2";
            this.lbName2.Size = new System.Drawing.Size(59, 20);
            this.lbName2.TabIndex = 223;
            this.lbName2.Text = "姓  名：";
            this.lbName2.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // tbTeacherYear
            // 
            this.tbTeacherYear.BackColor = System.Drawing.Color.FromArgb(63, 65, 72);
            this.tbTeacherYear.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbTeacherYear.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbTeacherYear.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.tbTeacherYear.Location = new System.Drawing.Point(491, 162);
            this.tbTeacherYear.MaxLength = 2;
            this.tbTeacherYear.Name = "tbTeacherYear";
            this.tbTeacherYear.Size = new System.Drawing.Size(275, 19);
            this.tbTeacherYear.TabIndex = 222;
            this.tbTeacherYear.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.label5.Location = new System.Drawing.Point(415, 160);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(59, 20);
            this.label5.TabIndex = 221;
            this.label5.Text = "教  龄：";
            this.label5.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // tbCode
            // 
            this.tbCode.BackColor = System.Drawing.Color.FromArgb(63, 65, 72);
            this.tbCode.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbCode.Enabled = false;
            this.tbCode.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbCode.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.tbCode.Location = new System.Drawing.Point(100, 78);
            this.tbCode.MaxLength = 11;
            this.tbCode.Name = "tbCode";
            this.tbCode.ReadOnly = true;
            this.tbCode.Size = new System.Drawing.Size(260, 19);
            this.tbCode.TabIndex = 218;
            this.tbCode.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // lbCode2
            // 
            this.lbCode2.AutoSize = true;
            this.lbCode2.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbCode2.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.lbCode2.Location = new System.Drawing.Point(20, 78);
            this.lbCode2.Name = "lbCode2";
            this.lbCode2.Size = new System.Drawing.Size(59, 20);
            this.lbCode2.TabIndex = 217;
            this.lbCode2.Text = "帐  号：";
            this.lbCode2.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // btnCourse
            // 
            this.btnCourse.FlatAppearance.BorderSize = 0;
            this.btnCourse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCourse.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnCourse.ForeColor = System.Drawing.Color.FromArgb(247, 119, 25);
            this.btnCourse.Location = new System.Drawing.Point(716, 493);
            this.btnCourse.Name = "btnCourse";
            this.btnCourse.Size = new System.Drawing.Size(50, 33);
            this.btnCourse.TabIndex = 215;
            this.btnCourse.Text = "添加";
            this.btnCourse.UseVisualStyleBackColor = true;
            this.btnCourse.Visible = false;
            this.btnCourse.Click += new System.EventHandler(this.btnCourse_Click);
            // 
            // btnPersonalLabel
            // 
            this.btnPersonalLabel.FlatAppearance.BorderSize = 0;
            this.btnPersonalLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPersonalLabel.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnPersonalLabel.ForeColor = System.Drawing.Color.FromArgb(247, 119, 25);
            this.btnPersonalLabel.Location = new System.Drawing.Point(716, 401);
            this.btnPersonalLabel.Name = "btnPersonalLabel";
            this.btnPersonalLabel.Size = new System.Drawing.Size(50, 33);
            this.btnPersonalLabel.TabIndex = 214;
            this.btnPersonalLabel.Text = "添加";
            this.btnPersonalLabel.UseVisualStyleBackColor = true;
            this.btnPersonalLabel.Visible = false;
            this.btnPersonalLabel.Click += new System.EventHandler(this.btnPersonalLabel_Click);
            // 
            // btnSave
            // 
            this.btnSave.BackgroundImage = global::LanriLor.Properties.Resources.BaseData_Save;
            this.btnSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Location = new System.Drawing.Point(305, 584);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(220, 32);
            this.btnSave.TabIndex = 213;
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // lbGradeCourse
            // 
            this.lbGradeCourse.AutoSize = true;
            this.lbGradeCourse.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbGradeCourse.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.lbGradeCourse.Location = new System.Drawing.Point(17, 492);
            this.lbGradeCourse.Name = "lbGradeCourse";
            this.lbGradeCourse.Size = new System.Drawing.Size(79, 20);
            this.lbGradeCourse.TabIndex = 189;
            this.lbGradeCourse.Text = "任职课程：";
            this.lbGradeCourse.Visible = false;
            this.lbGradeCourse.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // lbPersonalLabel
            // 
            this.lbPersonalLabel.AutoSize = true;
            this.lbPersonalLabel.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbPersonalLabel.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.lbPersonalLabel.Location = new System.Drawing.Point(18, 399);
            this.lbPersonalLabel.Name = "lbPersonalLabel";
            this.lbPersonalLabel.Size = new System.Drawing.Size(79, 20);
            this.lbPersonalLabel.TabIndex = 186;
            this.lbPersonalLabel.Text = "个人标签：";
            this.lbPersonalLabel.Visible = false;
            this.lbPersonalLabel.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.plCertificates);
            this.tabPage3.Location = new System.Drawing.Point(4, 29);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(930, 630);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "上传证件";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // plCertificates
            // 
            this.plCertificates.BackColor = System.Drawing.Color.Transparent;
            this.plCertificates.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.plCertificates.Controls.Add(this.pbEnlargeImage);
            this.plCertificates.Controls.Add(this.btnDeleteCertificates);
            this.plCertificates.Controls.Add(this.btnUploadCertificates);
            this.plCertificates.Controls.Add(this.btnSave2);
            this.plCertificates.Controls.Add(this.plCertificatesList);
            this.plCertificates.Controls.Add(this.label4);
            this.plCertificates.Controls.Add(this.pictureBox22);
            this.plCertificates.Controls.Add(this.lbBaseData);
            this.plCertificates.Location = new System.Drawing.Point(0, 0);
            this.plCertificates.Name = "plCertificates";
            this.plCertificates.Size = new System.Drawing.Size(800, 770);
            this.plCertificates.TabIndex = 1;
            this.plCertificates.MouseEnter += new System.EventHandler(this.plCertificates_MouseEnter);
            // 
            // pbEnlargeImage
            // 
            this.pbEnlargeImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbEnlargeImage.Location = new System.Drawing.Point(174, 80);
            this.pbEnlargeImage.Name = "pbEnlargeImage";
            this.pbEnlargeImage.Size = new System.Drawing.Size(459, 306);
            this.pbEnlargeImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbEnlargeImage.TabIndex = 255;
            this.pbEnlargeImage.TabStop = false;
            this.pbEnlargeImage.MouseEnter += new System.EventHandler(this.plCertificates_MouseEnter);
            // 
            // btnDeleteCertificates
            // 
            this.btnDeleteCertificates.BackColor = System.Drawing.Color.FromArgb(63, 65, 72);
            this.btnDeleteCertificates.FlatAppearance.BorderSize = 0;
            this.btnDeleteCertificates.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeleteCertificates.ForeColor = System.Drawing.Color.White;
            this.btnDeleteCertificates.Image = global::LanriLor.Properties.Resources.BaseData_CertificatesDelete;
            this.btnDeleteCertificates.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDeleteCertificates.Location = new System.Drawing.Point(592, 596);
            this.btnDeleteCertificates.Name = "btnDeleteCertificates";
            this.btnDeleteCertificates.Size = new System.Drawing.Size(55, 25);
            this.btnDeleteCertificates.TabIndex = 254;
            this.btnDeleteCertificates.Text = "删除";
            this.btnDeleteCertificates.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDeleteCertificates.UseVisualStyleBackColor = false;
            this.btnDeleteCertificates.Visible = false;
            this.btnDeleteCertificates.Click += new System.EventHandler(this.btnDeleteCertificates_Click);
            // 
            // btnUploadCertificates
            // 
            this.btnUploadCertificates.BackColor = System.Drawing.Color.Transparent;
            this.btnUploadCertificates.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUploadCertificates.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnUploadCertificates.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnUploadCertificates.Location = new System.Drawing.Point(10, 584);
            this.btnUploadCertificates.Name = "btnUploadCertificates";
            this.btnUploadCertificates.Size = new System.Drawing.Size(114, 32);
            this.btnUploadCertificates.TabIndex = 253;
            this.btnUploadCertificates.Text = "上传证件";
            this.btnUploadCertificates.UseVisualStyleBackColor = false;
            this.btnUploadCertificates.Click += new System.EventHandler(this.btnUploadCertificates_Click);
            this.btnUploadCertificates.MouseEnter += new System.EventHandler(this.plCertificates_MouseEnter);
            // 
            // btnSave2
            // 
            this.btnSave2.BackgroundImage = global::LanriLor.Properties.Resources.BaseData_Save;
            this.btnSave2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnSave2.FlatAppearance.BorderSize = 0;
            this.btnSave2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave2.Location = new System.Drawing.Point(305, 584);
            this.btnSave2.Name = "btnSave2";
            this.btnSave2.Size = new System.Drawing.Size(220, 32);
            this.btnSave2.TabIndex = 252;
            this.btnSave2.UseVisualStyleBackColor = true;
            this.btnSave2.Click += new System.EventHandler(this.btnSave_Click);
            this.btnSave2.MouseEnter += new System.EventHandler(this.plCertificates_MouseEnter);
            // 
            // plCertificatesList
            // 
            this.plCertificatesList.BackgroundImage = global::LanriLor.Properties.Resources.BaseDataDottedlineFrame;
            this.plCertificatesList.Controls.Add(this.btnNext);
            this.plCertificatesList.Controls.Add(this.btnPrior);
            this.plCertificatesList.Location = new System.Drawing.Point(10, 405);
            this.plCertificatesList.Name = "plCertificatesList";
            this.plCertificatesList.Size = new System.Drawing.Size(780, 160);
            this.plCertificatesList.TabIndex = 251;
            this.plCertificatesList.MouseEnter += new System.EventHandler(this.plCertificates_MouseEnter);
            // 
            // btnNext
            // 
            this.btnNext.FlatAppearance.BorderSize = 0;
            this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNext.Image = global::LanriLor.Properties.Resources.BaseData_Next;
            this.btnNext.Location = new System.Drawing.Point(760, 68);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(20, 24);
            this.btnNext.TabIndex = 1;
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Visible = false;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            this.btnNext.MouseEnter += new System.EventHandler(this.plCertificates_MouseEnter);
            // 
            // btnPrior
            // 
            this.btnPrior.FlatAppearance.BorderSize = 0;
            this.btnPrior.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPrior.Image = global::LanriLor.Properties.Resources.BaseData_Prior;
            this.btnPrior.Location = new System.Drawing.Point(0, 68);
            this.btnPrior.Name = "btnPrior";
            this.btnPrior.Size = new System.Drawing.Size(20, 24);
            this.btnPrior.TabIndex = 0;
            this.btnPrior.UseVisualStyleBackColor = true;
            this.btnPrior.Visible = false;
            this.btnPrior.Click += new System.EventHandler(this.btnPrior_Click);
            this.btnPrior.MouseEnter += new System.EventHandler(this.plCertificates_MouseEnter);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.ForeColor = System.Drawing.Color.FromArgb(247, 119, 25);
            this.label4.Location = new System.Drawing.Point(158, 23);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(74, 22);
            this.label4.TabIndex = 250;
            this.label4.Text = "证件上传";
            this.label4.MouseEnter += new System.EventHandler(this.plCertificates_MouseEnter);
            // 
            // pictureBox22
            // 
            this.pictureBox22.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox22.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox22.Image")));
            this.pictureBox22.Location = new System.Drawing.Point(146, 48);
            this.pictureBox22.Name = "pictureBox22";
            this.pictureBox22.Size = new System.Drawing.Size(100, 2);
            this.pictureBox22.TabIndex = 248;
            this.pictureBox22.TabStop = false;
            this.pictureBox22.MouseEnter += new System.EventHandler(this.plCertificates_MouseEnter);
            // 
            // lbBaseData
            // 
            this.lbBaseData.AutoSize = true;
            this.lbBaseData.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbBaseData.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.lbBaseData.Location = new System.Drawing.Point(20, 23);
            this.lbBaseData.Name = "lbBaseData";
            this.lbBaseData.Size = new System.Drawing.Size(74, 22);
            this.lbBaseData.TabIndex = 247;
            this.lbBaseData.Text = "基本资料";
            this.lbBaseData.Click += new System.EventHandler(this.lbBaseData_Click);
            this.lbBaseData.MouseEnter += new System.EventHandler(this.plCertificates_MouseEnter);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "jpg,png,bmp,gif,tif|*.jpg;*.png;*.gif;*.bmp";
            this.openFileDialog.Title = "aaaa";
            // 
            // pbHeadImage1
            // 
            this.pbHeadImage1.BackColor = System.Drawing.Color.Transparent;
            this.pbHeadImage1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbHeadImage1.InitialImage = null;
            this.pbHeadImage1.Location = new System.Drawing.Point(97, 48);
            this.pbHeadImage1.Name = "pbHeadImage1";
            this.pbHeadImage1.Size = new System.Drawing.Size(131, 131);
            this.pbHeadImage1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbHeadImage1.TabIndex = 76;
            this.pbHeadImage1.TabStop = false;
            this.pbHeadImage1.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label9.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.label9.Location = new System.Drawing.Point(28, 365);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(79, 20);
            this.label9.TabIndex = 82;
            this.label9.Text = "我要充值：";
            this.label9.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.FromArgb(63, 65, 72);
            this.panel4.BackgroundImage = global::LanriLor.Properties.Resources.BaseData_HandCharge;
            this.panel4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panel4.Controls.Add(this.tbRecharge);
            this.panel4.Location = new System.Drawing.Point(31, 388);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(150, 43);
            this.panel4.TabIndex = 91;
            this.panel4.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // tbRecharge
            // 
            this.tbRecharge.BackColor = System.Drawing.Color.FromArgb(63, 65, 72);
            this.tbRecharge.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbRecharge.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbRecharge.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.tbRecharge.Location = new System.Drawing.Point(12, 12);
            this.tbRecharge.MaxLength = 5;
            this.tbRecharge.Name = "tbRecharge";
            this.tbRecharge.Size = new System.Drawing.Size(125, 19);
            this.tbRecharge.TabIndex = 83;
            this.tbRecharge.Text = "请输入充值数额(元)";
            this.tbRecharge.Click += new System.EventHandler(this.plDetailData_Click);
            this.tbRecharge.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbRecharge_KeyPress);
            // 
            // btnRecharge
            // 
            this.btnRecharge.BackColor = System.Drawing.Color.FromArgb(63, 65, 72);
            this.btnRecharge.BackgroundImage = global::LanriLor.Properties.Resources.BaseData_Recharge;
            this.btnRecharge.FlatAppearance.BorderSize = 0;
            this.btnRecharge.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRecharge.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnRecharge.Location = new System.Drawing.Point(195, 388);
            this.btnRecharge.Name = "btnRecharge";
            this.btnRecharge.Size = new System.Drawing.Size(91, 43);
            this.btnRecharge.TabIndex = 92;
            this.btnRecharge.UseVisualStyleBackColor = false;
            this.btnRecharge.Click += new System.EventHandler(this.btnRecharge_Click);
            // 
            // btnRecharge50
            // 
            this.btnRecharge50.BackColor = System.Drawing.Color.FromArgb(63, 65, 72);
            this.btnRecharge50.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnRecharge50.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRecharge50.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnRecharge50.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnRecharge50.Location = new System.Drawing.Point(31, 443);
            this.btnRecharge50.Name = "btnRecharge50";
            this.btnRecharge50.Size = new System.Drawing.Size(56, 43);
            this.btnRecharge50.TabIndex = 93;
            this.btnRecharge50.Text = "50元";
            this.btnRecharge50.UseVisualStyleBackColor = false;
            // 
            // btnRecharge100
            // 
            this.btnRecharge100.BackColor = System.Drawing.Color.FromArgb(63, 65, 72);
            this.btnRecharge100.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnRecharge100.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRecharge100.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnRecharge100.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnRecharge100.Location = new System.Drawing.Point(91, 443);
            this.btnRecharge100.Name = "btnRecharge100";
            this.btnRecharge100.Size = new System.Drawing.Size(61, 43);
            this.btnRecharge100.TabIndex = 94;
            this.btnRecharge100.Text = "100元";
            this.btnRecharge100.UseVisualStyleBackColor = false;
            // 
            // btnRecharge200
            // 
            this.btnRecharge200.BackColor = System.Drawing.Color.FromArgb(63, 65, 72);
            this.btnRecharge200.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnRecharge200.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRecharge200.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnRecharge200.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnRecharge200.Location = new System.Drawing.Point(157, 443);
            this.btnRecharge200.Name = "btnRecharge200";
            this.btnRecharge200.Size = new System.Drawing.Size(60, 43);
            this.btnRecharge200.TabIndex = 95;
            this.btnRecharge200.Text = "200元";
            this.btnRecharge200.UseVisualStyleBackColor = false;
            // 
            // btnRecharge500
            // 
            this.btnRecharge500.BackColor = System.Drawing.Color.FromArgb(63, 65, 72);
            this.btnRecharge500.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnRecharge500.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRecharge500.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnRecharge500.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnRecharge500.Location = new System.Drawing.Point(222, 443);
            this.btnRecharge500.Name = "btnRecharge500";
            this.btnRecharge500.Size = new System.Drawing.Size(64, 43);
            this.btnRecharge500.TabIndex = 96;
            this.btnRecharge500.Text = "500元";
            this.btnRecharge500.UseVisualStyleBackColor = false;
            // 
            // btnUploadHead
            // 
            this.btnUploadHead.BackColor = System.Drawing.Color.Transparent;
            this.btnUploadHead.BackgroundImage = global::LanriLor.Properties.Resources.BaseData_UploadHead;
            this.btnUploadHead.FlatAppearance.BorderSize = 0;
            this.btnUploadHead.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUploadHead.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnUploadHead.Location = new System.Drawing.Point(122, 209);
            this.btnUploadHead.Name = "btnUploadHead";
            this.btnUploadHead.Size = new System.Drawing.Size(80, 39);
            this.btnUploadHead.TabIndex = 178;
            this.btnUploadHead.UseVisualStyleBackColor = false;
            this.btnUploadHead.Visible = false;
            this.btnUploadHead.Click += new System.EventHandler(this.btnUploadHead_Click);
            // 
            // lbCoinBalance
            // 
            this.lbCoinBalance.AutoSize = true;
            this.lbCoinBalance.BackColor = System.Drawing.Color.Transparent;
            this.lbCoinBalance.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbCoinBalance.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.lbCoinBalance.Location = new System.Drawing.Point(28, 508);
            this.lbCoinBalance.Name = "lbCoinBalance";
            this.lbCoinBalance.Size = new System.Drawing.Size(121, 20);
            this.lbCoinBalance.TabIndex = 179;
            this.lbCoinBalance.Text = "课币余额：500 元";
            this.lbCoinBalance.Click += new System.EventHandler(this.plDetailData_Click);
            // 
            // pbImageHead2
            // 
            this.pbImageHead2.BackColor = System.Drawing.Color.Transparent;
            this.pbImageHead2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbImageHead2.BackgroundImage")));
            this.pbImageHead2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbImageHead2.InitialImage = null;
            this.pbImageHead2.Location = new System.Drawing.Point(-2, -1);
            this.pbImageHead2.Name = "pbImageHead2";
            this.pbImageHead2.Size = new System.Drawing.Size(134, 134);
            this.pbImageHead2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbImageHead2.TabIndex = 180;
            this.pbImageHead2.TabStop = false;
            // 
            // FrmBaseData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.BackgroundImage = global::LanriLor.Properties.Resources.BaseData_Background;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(1354, 711);
            this.Controls.Add(this.pbImageHead2);
            this.Controls.Add(this.lbCoinBalance);
            this.Controls.Add(this.btnUploadHead);
            this.Controls.Add(this.btnRecharge500);
            this.Controls.Add(this.btnRecharge200);
            this.Controls.Add(this.btnRecharge100);
            this.Controls.Add(this.btnRecharge50);
            this.Controls.Add(this.btnRecharge);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.pbHeadImage1);
            this.Controls.Add(this.tabControl1);
            this.Name = "FrmBaseData";
            this.Text = "老师基本资料设置";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.plBaseData.ResumeLayout(false);
            this.plBaseData.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.plDetailData.ResumeLayout(false);
            this.plDetailData.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbGradeCourse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPersonalLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).EndInit();
            this.tabPage3.ResumeLayout(false);
            this.plCertificates.ResumeLayout(false);
            this.plCertificates.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbEnlargeImage)).EndInit();
            this.plCertificatesList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbHeadImage1)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImageHead2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Panel plBaseData;
        private System.Windows.Forms.Label lbSex;
        private System.Windows.Forms.Label lbName;
        private System.Windows.Forms.Label lbCode;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.PictureBox pbHeadImage1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.TextBox tbRecharge;
        private System.Windows.Forms.Button btnRecharge;
        private System.Windows.Forms.Button btnRecharge50;
        private System.Windows.Forms.Button btnRecharge100;
        private System.Windows.Forms.Button btnRecharge200;
        private System.Windows.Forms.Button btnRecharge500;
        private System.Windows.Forms.Button btnUploadHead;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel plDetailData;
        private System.Windows.Forms.Label lbAddress;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lbSchool;
        private System.Windows.Forms.TextBox tbTel;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.Label lbName2;
        private System.Windows.Forms.TextBox tbTeacherYear;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbCode;
        private System.Windows.Forms.Label lbCode2;
        private System.Windows.Forms.Button btnCourse;
        private System.Windows.Forms.Button btnPersonalLabel;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label lbGradeCourse;
        private System.Windows.Forms.Label lbPersonalLabel;
        private System.Windows.Forms.TextBox tbSelfIntroduction;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox tbAddress;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbCoinBalance;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.PictureBox pictureBox9;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Label lbCertificates;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.PictureBox pictureBox6;
        private System.Windows.Forms.PictureBox pictureBox7;
        private System.Windows.Forms.PictureBox pictureBox8;
        private System.Windows.Forms.PictureBox pictureBox10;
        private System.Windows.Forms.PictureBox pbPersonalLabel;
        private System.Windows.Forms.PictureBox pbGradeCourse;
        private System.Windows.Forms.Button btnIsOpen;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Panel plCertificates;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.PictureBox pictureBox22;
        private System.Windows.Forms.Label lbBaseData;
        private System.Windows.Forms.Panel plCertificatesList;
        private System.Windows.Forms.Button btnSave2;
        private System.Windows.Forms.Button btnUploadCertificates;
        private System.Windows.Forms.Button btnDeleteCertificates;
        private System.Windows.Forms.Button btnPrior;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.PictureBox pbEnlargeImage;
        private System.Windows.Forms.Panel pnlProvinces;
        private System.Windows.Forms.Button btnProvinces;
        private System.Windows.Forms.Button btnCity;
        private System.Windows.Forms.Button btnDistrict;
        private System.Windows.Forms.Panel pnlCity;
        private System.Windows.Forms.Panel pnlDistrict;
        private System.Windows.Forms.Button btnMan;
        private System.Windows.Forms.Button btnWoman;
        private System.Windows.Forms.PictureBox pbImageHead2;
        private System.Windows.Forms.TextBox tbTenureSchool;
        private System.Windows.Forms.TextBox tbPassword;
        private System.Windows.Forms.Label lbPassword;
        private System.Windows.Forms.Panel pnlProfessionalTitles;
        private System.Windows.Forms.Button btnProfessionalTitles;
        private System.Windows.Forms.Panel pnlTeachIdentity;
        private System.Windows.Forms.Button btnTeachIdentity;
    }
}
