namespace LanriLor.UI.Common
{
    partial class FrmDeviceTest
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.plStartTest = new System.Windows.Forms.Panel();
            this.btnStartTest = new System.Windows.Forms.Button();
            this.lbTips = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.plCameraTest = new System.Windows.Forms.Panel();
            this.lbChangeCamera = new System.Windows.Forms.Label();
            this.pbVideo = new System.Windows.Forms.PictureBox();
            this.btnVisible = new System.Windows.Forms.Button();
            this.btnInvisible = new System.Windows.Forms.Button();
            this.lbCameraTips = new System.Windows.Forms.Label();
            this.lbError1 = new System.Windows.Forms.Label();
            this.cbCamera = new System.Windows.Forms.ComboBox();
            this.lbCamareList = new System.Windows.Forms.Label();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.plSpeakerTest = new System.Windows.Forms.Panel();
            this.lbvolume = new System.Windows.Forms.Label();
            this.barVolume = new System.Windows.Forms.TrackBar();
            this.label2 = new System.Windows.Forms.Label();
            this.lbClickStart = new System.Windows.Forms.Label();
            this.btnPlay = new System.Windows.Forms.Button();
            this.lbChangeSpeaker = new System.Windows.Forms.Label();
            this.btnAudibly = new System.Windows.Forms.Button();
            this.btnInaudibility = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cbSpeaker = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.plMicTest = new System.Windows.Forms.Panel();
            this.cbOut = new System.Windows.Forms.ComboBox();
            this.DecibelDisplayer = new System.Windows.Forms.ProgressBar();
            this.label6 = new System.Windows.Forms.Label();
            this.lbWarning = new System.Windows.Forms.Label();
            this.lbChangeMic = new System.Windows.Forms.Label();
            this.btnMicNormal = new System.Windows.Forms.Button();
            this.btnMicError = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.cbMic = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.plError = new System.Windows.Forms.Panel();
            this.btnRetry = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.lbMi = new System.Windows.Forms.Label();
            this.lbMicState = new System.Windows.Forms.Label();
            this.lbSp = new System.Windows.Forms.Label();
            this.lbSpeakerstate = new System.Windows.Forms.Label();
            this.lbCa = new System.Windows.Forms.Label();
            this.lbCameraState = new System.Windows.Forms.Label();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.plNormal = new System.Windows.Forms.Panel();
            this.btnStartClass = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lbMicState1 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.lbSpeakerstate1 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.lbCameraState1 = new System.Windows.Forms.Label();
            this.plTitle = new System.Windows.Forms.Panel();
            this.lbMic = new System.Windows.Forms.Label();
            this.lbSpeaker = new System.Windows.Forms.Label();
            this.lbCamera = new System.Windows.Forms.Label();
            this.lbNetwork = new System.Windows.Forms.Label();
            this.lbHeading = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.plStartTest.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.plCameraTest.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbVideo)).BeginInit();
            this.tabPage3.SuspendLayout();
            this.plSpeakerTest.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barVolume)).BeginInit();
            this.tabPage4.SuspendLayout();
            this.plMicTest.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.plError.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.plNormal.SuspendLayout();
            this.plTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabControl1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tabControl1.Location = new System.Drawing.Point(0, 87);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1097, 550);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.TabStop = false;
            this.tabControl1.Visible = false;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(59)))));
            this.tabPage1.Controls.Add(this.plStartTest);
            this.tabPage1.Location = new System.Drawing.Point(4, 26);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(1089, 520);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "开始检测";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // plStartTest
            // 
            this.plStartTest.Controls.Add(this.btnStartTest);
            this.plStartTest.Controls.Add(this.lbTips);
            this.plStartTest.Controls.Add(this.label1);
            this.plStartTest.Location = new System.Drawing.Point(-4, 0);
            this.plStartTest.Name = "plStartTest";
            this.plStartTest.Size = new System.Drawing.Size(1093, 524);
            this.plStartTest.TabIndex = 0;
            // 
            // btnStartTest
            // 
            this.btnStartTest.FlatAppearance.BorderSize = 0;
            this.btnStartTest.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStartTest.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnStartTest.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(118)))), ((int)(((byte)(28)))));
            this.btnStartTest.Image = global::LanriLor.Properties.Resources.FrmDeviceTest_BtnBorder;
            this.btnStartTest.Location = new System.Drawing.Point(482, 410);
            this.btnStartTest.Name = "btnStartTest";
            this.btnStartTest.Size = new System.Drawing.Size(130, 44);
            this.btnStartTest.TabIndex = 2;
            this.btnStartTest.Text = "开始检测";
            this.btnStartTest.UseVisualStyleBackColor = true;
            this.btnStartTest.Click += new System.EventHandler(this.btnStartTest_Click);
            // 
            // lbTips
            // 
            this.lbTips.AutoSize = true;
            this.lbTips.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lbTips.ForeColor = System.Drawing.Color.White;
            this.lbTips.Location = new System.Drawing.Point(401, 303);
            this.lbTips.Name = "lbTips";
            this.lbTips.Size = new System.Drawing.Size(309, 20);
            this.lbTips.TabIndex = 1;
            this.lbTips.Text = "为了给您带来更好的体验，请先检测设备哟！";
            // 
            // label1
            // 
            this.label1.Image = global::LanriLor.Properties.Resources.FrmDeviceTest_PreTestImg;
            this.label1.Location = new System.Drawing.Point(463, 148);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(159, 143);
            this.label1.TabIndex = 0;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.plCameraTest);
            this.tabPage2.Location = new System.Drawing.Point(4, 26);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(1089, 520);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "摄像头检测";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // plCameraTest
            // 
            this.plCameraTest.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(59)))));
            this.plCameraTest.Controls.Add(this.lbChangeCamera);
            this.plCameraTest.Controls.Add(this.pbVideo);
            this.plCameraTest.Controls.Add(this.btnVisible);
            this.plCameraTest.Controls.Add(this.btnInvisible);
            this.plCameraTest.Controls.Add(this.lbCameraTips);
            this.plCameraTest.Controls.Add(this.lbError1);
            this.plCameraTest.Controls.Add(this.cbCamera);
            this.plCameraTest.Controls.Add(this.lbCamareList);
            this.plCameraTest.Location = new System.Drawing.Point(-2, -2);
            this.plCameraTest.Name = "plCameraTest";
            this.plCameraTest.Size = new System.Drawing.Size(1093, 524);
            this.plCameraTest.TabIndex = 1;
            // 
            // lbChangeCamera
            // 
            this.lbChangeCamera.AutoSize = true;
            this.lbChangeCamera.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbChangeCamera.ForeColor = System.Drawing.Color.DarkGray;
            this.lbChangeCamera.Location = new System.Drawing.Point(557, 97);
            this.lbChangeCamera.Name = "lbChangeCamera";
            this.lbChangeCamera.Size = new System.Drawing.Size(116, 20);
            this.lbChangeCamera.TabIndex = 29;
            this.lbChangeCamera.Text = "正在切换摄像头...";
            // 
            // pbVideo
            // 
            this.pbVideo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(14)))), ((int)(((byte)(16)))));
            this.pbVideo.BackgroundImage = global::LanriLor.Properties.Resources.Video_NotHead;
            this.pbVideo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbVideo.Location = new System.Drawing.Point(276, 141);
            this.pbVideo.Name = "pbVideo";
            this.pbVideo.Size = new System.Drawing.Size(267, 188);
            this.pbVideo.TabIndex = 28;
            this.pbVideo.TabStop = false;
            // 
            // btnVisible
            // 
            this.btnVisible.FlatAppearance.BorderSize = 0;
            this.btnVisible.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnVisible.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnVisible.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(118)))), ((int)(((byte)(28)))));
            this.btnVisible.Image = global::LanriLor.Properties.Resources.FrmDeviceTest_BtnBorder;
            this.btnVisible.Location = new System.Drawing.Point(427, 475);
            this.btnVisible.Name = "btnVisible";
            this.btnVisible.Size = new System.Drawing.Size(130, 44);
            this.btnVisible.TabIndex = 27;
            this.btnVisible.Text = "可以看到";
            this.btnVisible.UseVisualStyleBackColor = true;
            this.btnVisible.Click += new System.EventHandler(this.btnVisible_Click);
            // 
            // btnInvisible
            // 
            this.btnInvisible.FlatAppearance.BorderSize = 0;
            this.btnInvisible.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInvisible.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnInvisible.ForeColor = System.Drawing.Color.White;
            this.btnInvisible.Image = global::LanriLor.Properties.Resources.FrmDeviceTest_DisableBtnBorder;
            this.btnInvisible.Location = new System.Drawing.Point(276, 475);
            this.btnInvisible.Name = "btnInvisible";
            this.btnInvisible.Size = new System.Drawing.Size(130, 44);
            this.btnInvisible.TabIndex = 26;
            this.btnInvisible.Text = "还看不到";
            this.btnInvisible.UseVisualStyleBackColor = true;
            this.btnInvisible.Click += new System.EventHandler(this.btnInvisible_Click);
            // 
            // lbCameraTips
            // 
            this.lbCameraTips.Image = global::LanriLor.Properties.Resources.FrmDeviceTest_CameraTips;
            this.lbCameraTips.Location = new System.Drawing.Point(273, 367);
            this.lbCameraTips.Name = "lbCameraTips";
            this.lbCameraTips.Size = new System.Drawing.Size(418, 76);
            this.lbCameraTips.TabIndex = 25;
            // 
            // lbError1
            // 
            this.lbError1.AutoSize = true;
            this.lbError1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbError1.ForeColor = System.Drawing.Color.White;
            this.lbError1.Location = new System.Drawing.Point(272, 332);
            this.lbError1.Name = "lbError1";
            this.lbError1.Size = new System.Drawing.Size(302, 21);
            this.lbError1.TabIndex = 24;
            this.lbError1.Text = "如果您看不到视频,请按以下方式排查问题";
            // 
            // cbCamera
            // 
            this.cbCamera.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCamera.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cbCamera.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbCamera.FormattingEnabled = true;
            this.cbCamera.Location = new System.Drawing.Point(276, 93);
            this.cbCamera.Name = "cbCamera";
            this.cbCamera.Size = new System.Drawing.Size(267, 29);
            this.cbCamera.TabIndex = 23;
            this.cbCamera.SelectedIndexChanged += new System.EventHandler(this.cbCamera_SelectedIndexChanged);
            // 
            // lbCamareList
            // 
            this.lbCamareList.AutoSize = true;
            this.lbCamareList.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbCamareList.ForeColor = System.Drawing.Color.White;
            this.lbCamareList.Location = new System.Drawing.Point(212, 97);
            this.lbCamareList.Name = "lbCamareList";
            this.lbCamareList.Size = new System.Drawing.Size(58, 21);
            this.lbCamareList.TabIndex = 22;
            this.lbCamareList.Text = "摄像头";
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.plSpeakerTest);
            this.tabPage3.Location = new System.Drawing.Point(4, 26);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(1089, 520);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "扬声器检测";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // plSpeakerTest
            // 
            this.plSpeakerTest.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(59)))));
            this.plSpeakerTest.Controls.Add(this.lbvolume);
            this.plSpeakerTest.Controls.Add(this.barVolume);
            this.plSpeakerTest.Controls.Add(this.label2);
            this.plSpeakerTest.Controls.Add(this.lbClickStart);
            this.plSpeakerTest.Controls.Add(this.btnPlay);
            this.plSpeakerTest.Controls.Add(this.lbChangeSpeaker);
            this.plSpeakerTest.Controls.Add(this.btnAudibly);
            this.plSpeakerTest.Controls.Add(this.btnInaudibility);
            this.plSpeakerTest.Controls.Add(this.label3);
            this.plSpeakerTest.Controls.Add(this.label4);
            this.plSpeakerTest.Controls.Add(this.cbSpeaker);
            this.plSpeakerTest.Controls.Add(this.label5);
            this.plSpeakerTest.Location = new System.Drawing.Point(-2, -2);
            this.plSpeakerTest.Name = "plSpeakerTest";
            this.plSpeakerTest.Size = new System.Drawing.Size(1093, 524);
            this.plSpeakerTest.TabIndex = 2;
            // 
            // lbvolume
            // 
            this.lbvolume.AutoSize = true;
            this.lbvolume.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbvolume.ForeColor = System.Drawing.Color.White;
            this.lbvolume.Location = new System.Drawing.Point(634, 223);
            this.lbvolume.Name = "lbvolume";
            this.lbvolume.Size = new System.Drawing.Size(28, 21);
            this.lbvolume.TabIndex = 34;
            this.lbvolume.Text = "50";
            // 
            // barVolume
            // 
            this.barVolume.LargeChange = 0;
            this.barVolume.Location = new System.Drawing.Point(276, 223);
            this.barVolume.Maximum = 100;
            this.barVolume.Name = "barVolume";
            this.barVolume.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.barVolume.Size = new System.Drawing.Size(342, 45);
            this.barVolume.TabIndex = 33;
            this.barVolume.TabStop = false;
            this.barVolume.TickStyle = System.Windows.Forms.TickStyle.None;
            this.barVolume.ValueChanged += new System.EventHandler(this.barVolume_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(429, 152);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(198, 21);
            this.label2.TabIndex = 32;
            this.label2.Text = "点击按钮,你能听到声音吗?";
            // 
            // lbClickStart
            // 
            this.lbClickStart.AutoSize = true;
            this.lbClickStart.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbClickStart.ForeColor = System.Drawing.Color.White;
            this.lbClickStart.Location = new System.Drawing.Point(228, 152);
            this.lbClickStart.Name = "lbClickStart";
            this.lbClickStart.Size = new System.Drawing.Size(42, 21);
            this.lbClickStart.TabIndex = 31;
            this.lbClickStart.Text = "点击";
            // 
            // btnPlay
            // 
            this.btnPlay.FlatAppearance.BorderSize = 0;
            this.btnPlay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPlay.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnPlay.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(118)))), ((int)(((byte)(28)))));
            this.btnPlay.Image = global::LanriLor.Properties.Resources.FrmDeviceTest_BtnBorder;
            this.btnPlay.Location = new System.Drawing.Point(276, 141);
            this.btnPlay.Name = "btnPlay";
            this.btnPlay.Size = new System.Drawing.Size(130, 44);
            this.btnPlay.TabIndex = 30;
            this.btnPlay.Text = "播放声音";
            this.btnPlay.UseVisualStyleBackColor = true;
            this.btnPlay.Click += new System.EventHandler(this.btnPlay_Click);
            // 
            // lbChangeSpeaker
            // 
            this.lbChangeSpeaker.AutoSize = true;
            this.lbChangeSpeaker.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbChangeSpeaker.ForeColor = System.Drawing.Color.DarkGray;
            this.lbChangeSpeaker.Location = new System.Drawing.Point(633, 97);
            this.lbChangeSpeaker.Name = "lbChangeSpeaker";
            this.lbChangeSpeaker.Size = new System.Drawing.Size(116, 20);
            this.lbChangeSpeaker.TabIndex = 29;
            this.lbChangeSpeaker.Text = "正在切换扬声器...";
            this.lbChangeSpeaker.Visible = false;
            // 
            // btnAudibly
            // 
            this.btnAudibly.FlatAppearance.BorderSize = 0;
            this.btnAudibly.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAudibly.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnAudibly.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(118)))), ((int)(((byte)(28)))));
            this.btnAudibly.Image = global::LanriLor.Properties.Resources.FrmDeviceTest_BtnBorder;
            this.btnAudibly.Location = new System.Drawing.Point(427, 475);
            this.btnAudibly.Name = "btnAudibly";
            this.btnAudibly.Size = new System.Drawing.Size(130, 44);
            this.btnAudibly.TabIndex = 27;
            this.btnAudibly.Text = "可以听到";
            this.btnAudibly.UseVisualStyleBackColor = true;
            this.btnAudibly.Click += new System.EventHandler(this.btnAudibly_Click);
            // 
            // btnInaudibility
            // 
            this.btnInaudibility.FlatAppearance.BorderSize = 0;
            this.btnInaudibility.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInaudibility.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnInaudibility.ForeColor = System.Drawing.Color.White;
            this.btnInaudibility.Image = global::LanriLor.Properties.Resources.FrmDeviceTest_DisableBtnBorder;
            this.btnInaudibility.Location = new System.Drawing.Point(276, 475);
            this.btnInaudibility.Name = "btnInaudibility";
            this.btnInaudibility.Size = new System.Drawing.Size(130, 44);
            this.btnInaudibility.TabIndex = 26;
            this.btnInaudibility.Text = "还听不到";
            this.btnInaudibility.UseVisualStyleBackColor = true;
            this.btnInaudibility.Click += new System.EventHandler(this.btnInaudibility_Click);
            // 
            // label3
            // 
            this.label3.Image = global::LanriLor.Properties.Resources.FrmDeviceTest_SpeakerTips;
            this.label3.Location = new System.Drawing.Point(273, 303);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(400, 139);
            this.label3.TabIndex = 25;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(272, 276);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(378, 21);
            this.label4.TabIndex = 24;
            this.label4.Text = "温馨提示：如果您无法听见声音，请按以下方式排查";
            // 
            // cbSpeaker
            // 
            this.cbSpeaker.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSpeaker.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbSpeaker.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbSpeaker.FormattingEnabled = true;
            this.cbSpeaker.Location = new System.Drawing.Point(276, 93);
            this.cbSpeaker.Name = "cbSpeaker";
            this.cbSpeaker.Size = new System.Drawing.Size(342, 29);
            this.cbSpeaker.TabIndex = 23;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Location = new System.Drawing.Point(212, 97);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(58, 21);
            this.label5.TabIndex = 22;
            this.label5.Text = "扬声器";
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.plMicTest);
            this.tabPage4.Location = new System.Drawing.Point(4, 26);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(1089, 520);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "麦克风检测";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // plMicTest
            // 
            this.plMicTest.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(59)))));
            this.plMicTest.Controls.Add(this.cbOut);
            this.plMicTest.Controls.Add(this.DecibelDisplayer);
            this.plMicTest.Controls.Add(this.label6);
            this.plMicTest.Controls.Add(this.lbWarning);
            this.plMicTest.Controls.Add(this.lbChangeMic);
            this.plMicTest.Controls.Add(this.btnMicNormal);
            this.plMicTest.Controls.Add(this.btnMicError);
            this.plMicTest.Controls.Add(this.label10);
            this.plMicTest.Controls.Add(this.label11);
            this.plMicTest.Controls.Add(this.cbMic);
            this.plMicTest.Controls.Add(this.label12);
            this.plMicTest.Location = new System.Drawing.Point(-2, -2);
            this.plMicTest.Name = "plMicTest";
            this.plMicTest.Size = new System.Drawing.Size(1093, 524);
            this.plMicTest.TabIndex = 3;
            // 
            // cbOut
            // 
            this.cbOut.FormattingEnabled = true;
            this.cbOut.Location = new System.Drawing.Point(276, 52);
            this.cbOut.Name = "cbOut";
            this.cbOut.Size = new System.Drawing.Size(121, 25);
            this.cbOut.TabIndex = 33;
            this.cbOut.Visible = false;
            // 
            // DecibelDisplayer
            // 
            this.DecibelDisplayer.Location = new System.Drawing.Point(276, 217);
            this.DecibelDisplayer.Minimum = 50;
            this.DecibelDisplayer.Name = "DecibelDisplayer";
            this.DecibelDisplayer.Size = new System.Drawing.Size(342, 17);
            this.DecibelDisplayer.TabIndex = 32;
            this.DecibelDisplayer.Value = 50;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Location = new System.Drawing.Point(212, 173);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(493, 21);
            this.label6.TabIndex = 31;
            this.label6.Text = "对着麦克风从1数到10，您能听到自己的声音并且看到进度条滚动吗?";
            // 
            // lbWarning
            // 
            this.lbWarning.AutoSize = true;
            this.lbWarning.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbWarning.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lbWarning.Location = new System.Drawing.Point(276, 133);
            this.lbWarning.Name = "lbWarning";
            this.lbWarning.Size = new System.Drawing.Size(410, 21);
            this.lbWarning.TabIndex = 30;
            this.lbWarning.Text = "请选择正确的麦克风选项，选择禁用会导致麦克风不可用";
            // 
            // lbChangeMic
            // 
            this.lbChangeMic.AutoSize = true;
            this.lbChangeMic.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbChangeMic.ForeColor = System.Drawing.Color.DarkGray;
            this.lbChangeMic.Location = new System.Drawing.Point(633, 97);
            this.lbChangeMic.Name = "lbChangeMic";
            this.lbChangeMic.Size = new System.Drawing.Size(116, 20);
            this.lbChangeMic.TabIndex = 29;
            this.lbChangeMic.Text = "正在切换麦克风...";
            this.lbChangeMic.Visible = false;
            // 
            // btnMicNormal
            // 
            this.btnMicNormal.FlatAppearance.BorderSize = 0;
            this.btnMicNormal.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMicNormal.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnMicNormal.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(118)))), ((int)(((byte)(28)))));
            this.btnMicNormal.Image = global::LanriLor.Properties.Resources.FrmDeviceTest_BtnBorder;
            this.btnMicNormal.Location = new System.Drawing.Point(427, 475);
            this.btnMicNormal.Name = "btnMicNormal";
            this.btnMicNormal.Size = new System.Drawing.Size(130, 44);
            this.btnMicNormal.TabIndex = 27;
            this.btnMicNormal.Text = "可以听到";
            this.btnMicNormal.UseVisualStyleBackColor = true;
            this.btnMicNormal.Click += new System.EventHandler(this.btnMicNormal_Click);
            // 
            // btnMicError
            // 
            this.btnMicError.FlatAppearance.BorderSize = 0;
            this.btnMicError.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMicError.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnMicError.ForeColor = System.Drawing.Color.White;
            this.btnMicError.Image = global::LanriLor.Properties.Resources.FrmDeviceTest_DisableBtnBorder;
            this.btnMicError.Location = new System.Drawing.Point(276, 475);
            this.btnMicError.Name = "btnMicError";
            this.btnMicError.Size = new System.Drawing.Size(130, 44);
            this.btnMicError.TabIndex = 26;
            this.btnMicError.Text = "还听不到";
            this.btnMicError.UseVisualStyleBackColor = true;
            this.btnMicError.Click += new System.EventHandler(this.btnMicError_Click);
            // 
            // label10
            // 
            this.label10.Image = global::LanriLor.Properties.Resources.FrmDeviceTest_MicTips;
            this.label10.Location = new System.Drawing.Point(273, 303);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(400, 139);
            this.label10.TabIndex = 25;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label11.ForeColor = System.Drawing.Color.White;
            this.label11.Location = new System.Drawing.Point(272, 264);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(378, 21);
            this.label11.TabIndex = 24;
            this.label11.Text = "温馨提示：如果您无法听见声音，请按以下方式排查";
            // 
            // cbMic
            // 
            this.cbMic.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMic.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbMic.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbMic.FormattingEnabled = true;
            this.cbMic.Location = new System.Drawing.Point(276, 93);
            this.cbMic.Name = "cbMic";
            this.cbMic.Size = new System.Drawing.Size(342, 29);
            this.cbMic.TabIndex = 23;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label12.ForeColor = System.Drawing.Color.White;
            this.label12.Location = new System.Drawing.Point(212, 97);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(58, 21);
            this.label12.TabIndex = 22;
            this.label12.Text = "麦克风";
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.plError);
            this.tabPage5.Location = new System.Drawing.Point(4, 26);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Size = new System.Drawing.Size(1089, 520);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "检测错误显示";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // plError
            // 
            this.plError.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(59)))));
            this.plError.Controls.Add(this.btnRetry);
            this.plError.Controls.Add(this.label7);
            this.plError.Controls.Add(this.lbMi);
            this.plError.Controls.Add(this.lbMicState);
            this.plError.Controls.Add(this.lbSp);
            this.plError.Controls.Add(this.lbSpeakerstate);
            this.plError.Controls.Add(this.lbCa);
            this.plError.Controls.Add(this.lbCameraState);
            this.plError.Location = new System.Drawing.Point(-2, -2);
            this.plError.Name = "plError";
            this.plError.Size = new System.Drawing.Size(1093, 524);
            this.plError.TabIndex = 1;
            // 
            // btnRetry
            // 
            this.btnRetry.FlatAppearance.BorderSize = 0;
            this.btnRetry.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRetry.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnRetry.ForeColor = System.Drawing.Color.White;
            this.btnRetry.Image = global::LanriLor.Properties.Resources.FrmDeviceTest_DisableBtnBorder;
            this.btnRetry.Location = new System.Drawing.Point(466, 358);
            this.btnRetry.Name = "btnRetry";
            this.btnRetry.Size = new System.Drawing.Size(130, 44);
            this.btnRetry.TabIndex = 28;
            this.btnRetry.Text = "重新检测";
            this.btnRetry.UseVisualStyleBackColor = true;
            this.btnRetry.Click += new System.EventHandler(this.btnRetry_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label7.ForeColor = System.Drawing.Color.White;
            this.label7.Location = new System.Drawing.Point(313, 278);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(458, 21);
            this.label7.TabIndex = 6;
            this.label7.Text = "您的上课环境有异常，请重新检测或尽快与技术人员进行联系！";
            // 
            // lbMi
            // 
            this.lbMi.AutoSize = true;
            this.lbMi.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbMi.ForeColor = System.Drawing.Color.White;
            this.lbMi.Location = new System.Drawing.Point(665, 173);
            this.lbMi.Name = "lbMi";
            this.lbMi.Size = new System.Drawing.Size(72, 27);
            this.lbMi.TabIndex = 5;
            this.lbMi.Text = "麦克风";
            // 
            // lbMicState
            // 
            this.lbMicState.Image = global::LanriLor.Properties.Resources.FrmDeviceTest_DeviceNormal;
            this.lbMicState.Location = new System.Drawing.Point(619, 167);
            this.lbMicState.Name = "lbMicState";
            this.lbMicState.Size = new System.Drawing.Size(40, 40);
            this.lbMicState.TabIndex = 4;
            // 
            // lbSp
            // 
            this.lbSp.AutoSize = true;
            this.lbSp.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbSp.ForeColor = System.Drawing.Color.White;
            this.lbSp.Location = new System.Drawing.Point(538, 173);
            this.lbSp.Name = "lbSp";
            this.lbSp.Size = new System.Drawing.Size(72, 27);
            this.lbSp.TabIndex = 3;
            this.lbSp.Text = "扬声器";
            // 
            // lbSpeakerstate
            // 
            this.lbSpeakerstate.Image = global::LanriLor.Properties.Resources.FrmDeviceTest_DeviceNormal;
            this.lbSpeakerstate.Location = new System.Drawing.Point(492, 167);
            this.lbSpeakerstate.Name = "lbSpeakerstate";
            this.lbSpeakerstate.Size = new System.Drawing.Size(40, 40);
            this.lbSpeakerstate.TabIndex = 2;
            // 
            // lbCa
            // 
            this.lbCa.AutoSize = true;
            this.lbCa.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbCa.ForeColor = System.Drawing.Color.White;
            this.lbCa.Location = new System.Drawing.Point(403, 173);
            this.lbCa.Name = "lbCa";
            this.lbCa.Size = new System.Drawing.Size(72, 27);
            this.lbCa.TabIndex = 1;
            this.lbCa.Text = "摄像头";
            // 
            // lbCameraState
            // 
            this.lbCameraState.Image = global::LanriLor.Properties.Resources.FrmDeviceTest_DeviceNormal;
            this.lbCameraState.Location = new System.Drawing.Point(357, 167);
            this.lbCameraState.Name = "lbCameraState";
            this.lbCameraState.Size = new System.Drawing.Size(40, 40);
            this.lbCameraState.TabIndex = 0;
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.plNormal);
            this.tabPage6.Location = new System.Drawing.Point(4, 26);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Size = new System.Drawing.Size(1089, 520);
            this.tabPage6.TabIndex = 5;
            this.tabPage6.Text = "检测正常显示";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // plNormal
            // 
            this.plNormal.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(59)))));
            this.plNormal.Controls.Add(this.btnStartClass);
            this.plNormal.Controls.Add(this.label8);
            this.plNormal.Controls.Add(this.label9);
            this.plNormal.Controls.Add(this.lbMicState1);
            this.plNormal.Controls.Add(this.label14);
            this.plNormal.Controls.Add(this.lbSpeakerstate1);
            this.plNormal.Controls.Add(this.label16);
            this.plNormal.Controls.Add(this.lbCameraState1);
            this.plNormal.Location = new System.Drawing.Point(-2, -2);
            this.plNormal.Name = "plNormal";
            this.plNormal.Size = new System.Drawing.Size(1093, 524);
            this.plNormal.TabIndex = 2;
            // 
            // btnStartClass
            // 
            this.btnStartClass.FlatAppearance.BorderSize = 0;
            this.btnStartClass.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStartClass.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnStartClass.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(118)))), ((int)(((byte)(28)))));
            this.btnStartClass.Image = global::LanriLor.Properties.Resources.FrmDeviceTest_BtnBorder;
            this.btnStartClass.Location = new System.Drawing.Point(466, 358);
            this.btnStartClass.Name = "btnStartClass";
            this.btnStartClass.Size = new System.Drawing.Size(130, 44);
            this.btnStartClass.TabIndex = 37;
            this.btnStartClass.Text = "开始上课";
            this.btnStartClass.UseVisualStyleBackColor = true;
            this.btnStartClass.Click += new System.EventHandler(this.btnStartClass_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label8.ForeColor = System.Drawing.Color.White;
            this.label8.Location = new System.Drawing.Point(374, 287);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(330, 21);
            this.label8.TabIndex = 36;
            this.label8.Text = "您的上课环境检测已经完成，请开始上课吧！";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label9.ForeColor = System.Drawing.Color.White;
            this.label9.Location = new System.Drawing.Point(665, 173);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(72, 27);
            this.label9.TabIndex = 35;
            this.label9.Text = "麦克风";
            // 
            // lbMicState1
            // 
            this.lbMicState1.Image = global::LanriLor.Properties.Resources.FrmDeviceTest_DeviceNormal;
            this.lbMicState1.Location = new System.Drawing.Point(619, 167);
            this.lbMicState1.Name = "lbMicState1";
            this.lbMicState1.Size = new System.Drawing.Size(40, 40);
            this.lbMicState1.TabIndex = 34;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label14.ForeColor = System.Drawing.Color.White;
            this.label14.Location = new System.Drawing.Point(538, 173);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(72, 27);
            this.label14.TabIndex = 33;
            this.label14.Text = "扬声器";
            // 
            // lbSpeakerstate1
            // 
            this.lbSpeakerstate1.Image = global::LanriLor.Properties.Resources.FrmDeviceTest_DeviceNormal;
            this.lbSpeakerstate1.Location = new System.Drawing.Point(492, 167);
            this.lbSpeakerstate1.Name = "lbSpeakerstate1";
            this.lbSpeakerstate1.Size = new System.Drawing.Size(40, 40);
            this.lbSpeakerstate1.TabIndex = 32;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label16.ForeColor = System.Drawing.Color.White;
            this.label16.Location = new System.Drawing.Point(403, 173);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(72, 27);
            this.label16.TabIndex = 31;
            this.label16.Text = "摄像头";
            // 
            // lbCameraState1
            // 
            this.lbCameraState1.Image = global::LanriLor.Properties.Resources.FrmDeviceTest_DeviceNormal;
            this.lbCameraState1.Location = new System.Drawing.Point(357, 167);
            this.lbCameraState1.Name = "lbCameraState1";
            this.lbCameraState1.Size = new System.Drawing.Size(40, 40);
            this.lbCameraState1.TabIndex = 30;
            // 
            // plTitle
            // 
            this.plTitle.BackColor = System.Drawing.Color.Transparent;
            this.plTitle.BackgroundImage = global::LanriLor.Properties.Resources.FrmDeviceTest_TitleBg;
            this.plTitle.Controls.Add(this.lbMic);
            this.plTitle.Controls.Add(this.lbSpeaker);
            this.plTitle.Controls.Add(this.lbCamera);
            this.plTitle.Controls.Add(this.lbNetwork);
            this.plTitle.Controls.Add(this.lbHeading);
            this.plTitle.Location = new System.Drawing.Point(0, 6);
            this.plTitle.Name = "plTitle";
            this.plTitle.Size = new System.Drawing.Size(1096, 75);
            this.plTitle.TabIndex = 1;
            // 
            // lbMic
            // 
            this.lbMic.Image = global::LanriLor.Properties.Resources.FrmDeviceTest_MicTest;
            this.lbMic.Location = new System.Drawing.Point(1054, 17);
            this.lbMic.Name = "lbMic";
            this.lbMic.Size = new System.Drawing.Size(34, 34);
            this.lbMic.TabIndex = 4;
            // 
            // lbSpeaker
            // 
            this.lbSpeaker.Image = global::LanriLor.Properties.Resources.FrmDeviceTest_SpeakerTest;
            this.lbSpeaker.Location = new System.Drawing.Point(1004, 17);
            this.lbSpeaker.Name = "lbSpeaker";
            this.lbSpeaker.Size = new System.Drawing.Size(34, 34);
            this.lbSpeaker.TabIndex = 3;
            // 
            // lbCamera
            // 
            this.lbCamera.BackColor = System.Drawing.Color.Transparent;
            this.lbCamera.Image = global::LanriLor.Properties.Resources.FrmDeviceTest_CameraTest;
            this.lbCamera.Location = new System.Drawing.Point(951, 15);
            this.lbCamera.Name = "lbCamera";
            this.lbCamera.Size = new System.Drawing.Size(34, 34);
            this.lbCamera.TabIndex = 2;
            // 
            // lbNetwork
            // 
            this.lbNetwork.Location = new System.Drawing.Point(899, 15);
            this.lbNetwork.Name = "lbNetwork";
            this.lbNetwork.Size = new System.Drawing.Size(34, 34);
            this.lbNetwork.TabIndex = 1;
            this.lbNetwork.Text = "label1";
            this.lbNetwork.Visible = false;
            // 
            // lbHeading
            // 
            this.lbHeading.BackColor = System.Drawing.Color.Transparent;
            this.lbHeading.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lbHeading.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lbHeading.ForeColor = System.Drawing.Color.White;
            this.lbHeading.Location = new System.Drawing.Point(21, 27);
            this.lbHeading.Name = "lbHeading";
            this.lbHeading.Size = new System.Drawing.Size(100, 23);
            this.lbHeading.TabIndex = 0;
            this.lbHeading.Text = "Test";
            this.lbHeading.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FrmDeviceTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(59)))));
            this.ClientSize = new System.Drawing.Size(1096, 637);
            this.Controls.Add(this.plTitle);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmDeviceTest";
            this.Text = "FrmDeviceTest";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.plStartTest.ResumeLayout(false);
            this.plStartTest.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.plCameraTest.ResumeLayout(false);
            this.plCameraTest.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbVideo)).EndInit();
            this.tabPage3.ResumeLayout(false);
            this.plSpeakerTest.ResumeLayout(false);
            this.plSpeakerTest.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barVolume)).EndInit();
            this.tabPage4.ResumeLayout(false);
            this.plMicTest.ResumeLayout(false);
            this.plMicTest.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.plError.ResumeLayout(false);
            this.plError.PerformLayout();
            this.tabPage6.ResumeLayout(false);
            this.plNormal.ResumeLayout(false);
            this.plNormal.PerformLayout();
            this.plTitle.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Panel plTitle;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Panel plError;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.Label lbHeading;
        private System.Windows.Forms.Label lbMic;
        private System.Windows.Forms.Label lbSpeaker;
        private System.Windows.Forms.Label lbCamera;
        private System.Windows.Forms.Label lbNetwork;
        private System.Windows.Forms.Panel plNormal;
        private System.Windows.Forms.Panel plStartTest;
        private System.Windows.Forms.Label lbTips;
        private System.Windows.Forms.Button btnStartTest;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel plCameraTest;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cbSpeaker;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel plSpeakerTest;
        private System.Windows.Forms.Panel plMicTest;
        private System.Windows.Forms.ComboBox cbMic;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label lbChangeMic;
        private System.Windows.Forms.Button btnMicNormal;
        private System.Windows.Forms.Button btnMicError;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label lbChangeSpeaker;
        private System.Windows.Forms.Button btnAudibly;
        private System.Windows.Forms.Button btnInaudibility;
        private System.Windows.Forms.Label lbChangeCamera;
        private System.Windows.Forms.PictureBox pbVideo;
        private System.Windows.Forms.Button btnVisible;
        private System.Windows.Forms.Button btnInvisible;
        private System.Windows.Forms.Label lbCameraTips;
        private System.Windows.Forms.Label lbError1;
        private System.Windows.Forms.ComboBox cbCamera;
        private System.Windows.Forms.Label lbCamareList;
        private System.Windows.Forms.Label lbvolume;
        private System.Windows.Forms.TrackBar barVolume;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbClickStart;
        private System.Windows.Forms.Button btnPlay;
        private System.Windows.Forms.Label lbWarning;
        private System.Windows.Forms.ProgressBar DecibelDisplayer;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cbOut;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lbMi;
        private System.Windows.Forms.Label lbMicState;
        private System.Windows.Forms.Label lbSp;
        private System.Windows.Forms.Label lbSpeakerstate;
        private System.Windows.Forms.Label lbCa;
        private System.Windows.Forms.Label lbCameraState;
        private System.Windows.Forms.Button btnRetry;
        private System.Windows.Forms.Button btnStartClass;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lbMicState1;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label lbSpeakerstate1;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label lbCameraState1;
    }
}
