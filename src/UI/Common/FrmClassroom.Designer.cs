using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanriLor.WebReference;
using MyPlayBar;
using OMCS.Passive;
using System.Threading;
using ESBasic;
using System.Web.Services;


namespace LanriLor.UI.Common
{
    public partial class FrmClassroom : Form
    {
        /// <summary>
        /// 初始化窗体和教室控件
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmClassroom));
            this.btnPhotograph = new System.Windows.Forms.Button();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.pnlWhiteBoard = new System.Windows.Forms.Panel();
            this.whiteBoardConnector1 = new OMCS.Passive.WhiteBoard.WhiteBoardConnector();
            this.lbWhiteBoard = new System.Windows.Forms.Label();
            this.lbPPT = new System.Windows.Forms.Label();
            this.pnlPPT = new System.Windows.Forms.Panel();
            this.btnNextPPT = new System.Windows.Forms.Panel();
            this.btnPriorPPT = new System.Windows.Forms.Panel();
            this.pnlRight = new System.Windows.Forms.Panel();
            this.lbStopPatrol = new System.Windows.Forms.Label();
            this.lbPatrol = new System.Windows.Forms.Label();
            this.lbChat = new System.Windows.Forms.Label();
            this.btnChat = new System.Windows.Forms.Button();
            this.btnRight = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnMember = new System.Windows.Forms.Button();
            this.btnApplyHost = new System.Windows.Forms.Button();
            this.btnApplySpeak = new System.Windows.Forms.Button();
            this.lbLocalHead = new System.Windows.Forms.Label();
            this.pnlLocalHead = new System.Windows.Forms.Panel();
            this.btnSendChat = new System.Windows.Forms.Button();
            this.tbInputBox = new System.Windows.Forms.RichTextBox();
            this.tbChatBox = new System.Windows.Forms.RichTextBox();
            this.lbLocalDesk = new System.Windows.Forms.Label();
            this.pnlLocalDesk = new System.Windows.Forms.Panel();
            this.pbTeacherCourse = new System.Windows.Forms.PictureBox();
            this.lbCourseName = new System.Windows.Forms.Label();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPicture = new System.Windows.Forms.TabPage();
            this.btnPriorBatchImage = new System.Windows.Forms.Button();
            this.btnNextBatchImage = new System.Windows.Forms.Button();
            this.btnPriorOneImage = new System.Windows.Forms.Button();
            this.btnDeletePic = new System.Windows.Forms.Button();
            this.btnNextOneImage = new System.Windows.Forms.Button();
            this.btnChooseFolder = new System.Windows.Forms.Button();
            this.pnlImageList = new System.Windows.Forms.Panel();
            this.tabVideo = new System.Windows.Forms.TabPage();
            this.btnPriorOneVideo = new System.Windows.Forms.Button();
            this.btnCancelRaiseHands = new System.Windows.Forms.Button();
            this.btnPriorBatchVideo = new System.Windows.Forms.Button();
            this.btnNextOneVideo = new System.Windows.Forms.Button();
            this.btnNextBatchVideo = new System.Windows.Forms.Button();
            this.tabChat = new System.Windows.Forms.TabPage();
            this.pnlVideoControl = new System.Windows.Forms.TabPage();
            this.pnlVideo = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.btnVol = new System.Windows.Forms.Button();
            this.lbVol = new System.Windows.Forms.Label();
            this.VolumeBar = new MyPlayBar.MusicBar();
            this.HbarPosition = new MyPlayBar.MusicBar();
            this.btnStop = new System.Windows.Forms.Button();
            this.lbduration = new System.Windows.Forms.Label();
            this.lbCurPosition = new System.Windows.Forms.Label();
            this.btnPlay = new System.Windows.Forms.Button();
            this.btnControlMane = new System.Windows.Forms.Button();
            this.btnAnswerQuestion = new System.Windows.Forms.Button();
            this.btnPrivateVoice = new System.Windows.Forms.Button();
            this.pnlUserHeadImage = new System.Windows.Forms.Panel();
            this.tabOther = new System.Windows.Forms.TabPage();
            this.pnlLeaveUser = new System.Windows.Forms.Panel();
            this.lbLeaveUser = new System.Windows.Forms.Label();
            this.btnClosePrompt = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lbTime = new System.Windows.Forms.Label();
            this.lbTeacherName = new System.Windows.Forms.Label();
            this.lbVisitorCount = new System.Windows.Forms.Label();
            this.btnSynchronous = new System.Windows.Forms.Button();
            this.btnNotSynchronous = new System.Windows.Forms.Button();
            this.btnClassIsOver = new System.Windows.Forms.Button();
            this.btnMinimize = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.pbUser = new System.Windows.Forms.PictureBox();
            this.pbEye = new System.Windows.Forms.PictureBox();
            this.pbEnlarge = new System.Windows.Forms.PictureBox();
            this.pbTime = new System.Windows.Forms.PictureBox();
            this.pbLogo = new System.Windows.Forms.PictureBox();
            this.pnlButtom = new System.Windows.Forms.Panel();
            this.btnButtom = new System.Windows.Forms.Button();
            this.pnlHeadList = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.btnVideoBrowse = new System.Windows.Forms.Button();
            this.btnImageBrowse = new System.Windows.Forms.Button();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.btnHandOverControl = new System.Windows.Forms.Button();
            this.openWord = new System.Windows.Forms.OpenFileDialog();
            this.lbLocalName = new System.Windows.Forms.Label();
            this.btnscreencap = new System.Windows.Forms.Button();
            this.lbRemoteDesk = new System.Windows.Forms.Label();
            this.lbRemoteHead = new System.Windows.Forms.Label();
            this.pnlFirstRemoteHead = new System.Windows.Forms.Panel();
            this.lbRaiseHands = new System.Windows.Forms.Label();
            this.lbOperator = new System.Windows.Forms.Label();
            this.lbOpenSpeak = new System.Windows.Forms.Label();
            this.lbOpenVideo = new System.Windows.Forms.Label();
            this.lbNicknameDis = new System.Windows.Forms.Label();
            this.btnPushBoard = new System.Windows.Forms.Button();
            this.btnChooseCourseware = new System.Windows.Forms.Button();
            this.btnLeft = new System.Windows.Forms.Button();
            this.lbDownPrompt = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.btnSharingMouse = new System.Windows.Forms.Button();
            this.pnlRemoteDesk = new System.Windows.Forms.Panel();
            this.plScreencap_bg = new System.Windows.Forms.Panel();
            this.lbScreencapStop = new System.Windows.Forms.Label();
            this.lbScreencapPause = new System.Windows.Forms.Label();
            this.lbScreencapTime = new System.Windows.Forms.Label();
            this.pbRedPoint = new System.Windows.Forms.PictureBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btnSeeStudentDesk = new System.Windows.Forms.Button();
            this.btnChooseVideoQuality = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.lbWifi = new System.Windows.Forms.Label();
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.myWebService2 = new LanriLor.WebReference.MyWebService();
            this.TimerPatrol = new System.Windows.Forms.Timer(this.components);
            this.pnlControl = new System.Windows.Forms.Panel();
            this.lbControl = new System.Windows.Forms.Label();
            this.btnControl = new System.Windows.Forms.Button();
            this.TimerSelectHeadImage = new System.Windows.Forms.Timer(this.components);
            this.btnAnswerModel = new System.Windows.Forms.Button();
            this.lbHelp = new System.Windows.Forms.Label();
            this.StopVideoBcakWork = new System.ComponentModel.BackgroundWorker();
            this.label3 = new System.Windows.Forms.Label();
            this.pnlWhiteBoard.SuspendLayout();
            this.pnlPPT.SuspendLayout();
            this.pnlRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbTeacherCourse)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabPicture.SuspendLayout();
            this.tabVideo.SuspendLayout();
            this.pnlVideoControl.SuspendLayout();
            this.pnlVideo.SuspendLayout();
            this.tabOther.SuspendLayout();
            this.pnlLeaveUser.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbEye)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbEnlarge)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
            this.pnlButtom.SuspendLayout();
            this.pnlFirstRemoteHead.SuspendLayout();
            this.pnlLeft.SuspendLayout();
            this.plScreencap_bg.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbRedPoint)).BeginInit();
            this.pnlControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnPhotograph
            // 
            this.btnPhotograph.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnPhotograph.BackgroundImage = global::LanriLor.Properties.Resources.Video_Photograph2;
            this.btnPhotograph.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnPhotograph.FlatAppearance.BorderSize = 0;
            this.btnPhotograph.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPhotograph.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.btnPhotograph.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPhotograph.Location = new System.Drawing.Point(1537, 92);
            this.btnPhotograph.Name = "btnPhotograph";
            this.btnPhotograph.Size = new System.Drawing.Size(46, 30);
            this.btnPhotograph.TabIndex = 22;
            this.btnPhotograph.UseVisualStyleBackColor = false;
            this.btnPhotograph.Click += new System.EventHandler(this.btnVideoCut_Click);
            this.btnPhotograph.MouseEnter += new System.EventHandler(this.btnPhotograph_MouseEnter);
            this.btnPhotograph.MouseLeave += new System.EventHandler(this.btnPhotograph_MouseLeave);
            // 
            // timer
            // 
            this.timer.Enabled = true;
            this.timer.Interval = 500;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // pnlWhiteBoard
            // 
            this.pnlWhiteBoard.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.pnlWhiteBoard.BackgroundImage = global::LanriLor.Properties.Resources.Video_NotWhiteBoard;
            this.pnlWhiteBoard.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlWhiteBoard.Controls.Add(this.whiteBoardConnector1);
            this.pnlWhiteBoard.Location = new System.Drawing.Point(10, 326);
            this.pnlWhiteBoard.Margin = new System.Windows.Forms.Padding(1);
            this.pnlWhiteBoard.Name = "pnlWhiteBoard";
            this.pnlWhiteBoard.Size = new System.Drawing.Size(266, 160);
            this.pnlWhiteBoard.TabIndex = 33;
            this.pnlWhiteBoard.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pnlWhiteBoard_MouseDoubleClick);
            // 
            // whiteBoardConnector1
            // 
            this.whiteBoardConnector1.AutoAdaptiveCoursewareImageSize = true;
            this.whiteBoardConnector1.AutoReconnect = true;
            this.whiteBoardConnector1.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.whiteBoardConnector1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.whiteBoardConnector1.BackImageOfPage = null;
            this.whiteBoardConnector1.ContextMenuEnglish = false;
            this.whiteBoardConnector1.CoursewareEnabled = true;
            this.whiteBoardConnector1.CoursewareImageLocation = new System.Drawing.Point(0, 0);
            this.whiteBoardConnector1.Cursor = System.Windows.Forms.Cursors.No;
            this.whiteBoardConnector1.DisplayPageBorder = true;
            this.whiteBoardConnector1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.whiteBoardConnector1.FocusOnNewViewByOther = true;
            this.whiteBoardConnector1.IsManager = true;
            this.whiteBoardConnector1.Location = new System.Drawing.Point(0, 0);
            this.whiteBoardConnector1.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.whiteBoardConnector1.MinimumSize = new System.Drawing.Size(266, 160);
            this.whiteBoardConnector1.Name = "whiteBoardConnector1";
            this.whiteBoardConnector1.PageSize = new System.Drawing.Size(STANDARDWIDTH, STANDARDHEIGHT);
            this.whiteBoardConnector1.Size = new System.Drawing.Size(266, 160);
            this.whiteBoardConnector1.TabIndex = 0;
            this.whiteBoardConnector1.Timeout4LoadContent = 120;
            this.whiteBoardConnector1.ToolBarVisiable = true;
            this.whiteBoardConnector1.Visible = false;
            this.whiteBoardConnector1.WaitOwnerOnlineSpanInSecs = 0;
            this.whiteBoardConnector1.WatchingOnly = false;
            this.whiteBoardConnector1.ZoomFactor = OMCS.Passive.WhiteBoard.WhiteBoardZoomFactor._100;
            // 
            // lbWhiteBoard
            // 
            this.lbWhiteBoard.AutoSize = true;
            this.lbWhiteBoard.BackColor = System.Drawing.Color.Transparent;
            this.lbWhiteBoard.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.lbWhiteBoard.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.lbWhiteBoard.Location = new System.Drawing.Point(10, 299);
            this.lbWhiteBoard.Name = "lbWhiteBoard";
            this.lbWhiteBoard.Size = new System.Drawing.Size(42, 21);
            this.lbWhiteBoard.TabIndex = 32;
            this.lbWhiteBoard.Text = "白板";
            // 
            // lbPPT
            // 
            this.lbPPT.AutoSize = true;
            this.lbPPT.BackColor = System.Drawing.Color.Transparent;
            this.lbPPT.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.lbPPT.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.lbPPT.Location = new System.Drawing.Point(10, 12);
            this.lbPPT.Name = "lbPPT";
            this.lbPPT.Size = new System.Drawing.Size(39, 21);
            this.lbPPT.TabIndex = 30;
            this.lbPPT.Text = "PPT";
            // 
            // pnlPPT
            // 
            this.pnlPPT.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.pnlPPT.BackgroundImage = global::LanriLor.Properties.Resources.Video_NotPPT;
            this.pnlPPT.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlPPT.Controls.Add(this.btnNextPPT);
            this.pnlPPT.Controls.Add(this.btnPriorPPT);
            this.pnlPPT.Location = new System.Drawing.Point(10, 44);
            this.pnlPPT.Margin = new System.Windows.Forms.Padding(1);
            this.pnlPPT.Name = "pnlPPT";
            this.pnlPPT.Size = new System.Drawing.Size(266, 160);
            this.pnlPPT.TabIndex = 29;
            this.pnlPPT.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pnlPPT_MouseDoubleClick);
            this.pnlPPT.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlPPT_MouseMove);
            // 
            // btnNextPPT
            // 
            this.btnNextPPT.BackColor = System.Drawing.Color.Transparent;
            this.btnNextPPT.BackgroundImage = global::LanriLor.Properties.Resources.Video_MoveRight4;
            this.btnNextPPT.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnNextPPT.Location = new System.Drawing.Point(216, 60);
            this.btnNextPPT.Name = "btnNextPPT";
            this.btnNextPPT.Size = new System.Drawing.Size(40, 40);
            this.btnNextPPT.TabIndex = 39;
            this.btnNextPPT.Visible = false;
            this.btnNextPPT.Click += new System.EventHandler(this.btnNextImage_Click);
            this.btnNextPPT.MouseEnter += new System.EventHandler(this.btnNextPPT_MouseEnter);
            this.btnNextPPT.MouseLeave += new System.EventHandler(this.btnNextPPT_MouseLeave);
            // 
            // btnPriorPPT
            // 
            this.btnPriorPPT.BackColor = System.Drawing.Color.Transparent;
            this.btnPriorPPT.BackgroundImage = global::LanriLor.Properties.Resources.Video_LeftShift4;
            this.btnPriorPPT.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnPriorPPT.Location = new System.Drawing.Point(10, 60);
            this.btnPriorPPT.Name = "btnPriorPPT";
            this.btnPriorPPT.Size = new System.Drawing.Size(40, 40);
            this.btnPriorPPT.TabIndex = 38;
            this.btnPriorPPT.Visible = false;
            this.btnPriorPPT.Click += new System.EventHandler(this.btnPriorImage_Click);
            this.btnPriorPPT.MouseEnter += new System.EventHandler(this.btnPriorPPT_MouseEnter);
            this.btnPriorPPT.MouseLeave += new System.EventHandler(this.btnPriorPPT_MouseLeave);
            // 
            // pnlRight
            // 
            this.pnlRight.BackColor = System.Drawing.Color.FromArgb(28, 29, 32);
            this.pnlRight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlRight.BackgroundImage")));
            this.pnlRight.Controls.Add(this.lbStopPatrol);
            this.pnlRight.Controls.Add(this.lbPatrol);
            this.pnlRight.Controls.Add(this.lbChat);
            this.pnlRight.Controls.Add(this.btnChat);
            this.pnlRight.Controls.Add(this.btnRight);
            this.pnlRight.Controls.Add(this.panel1);
            this.pnlRight.Controls.Add(this.btnMember);
            this.pnlRight.Controls.Add(this.btnApplyHost);
            this.pnlRight.Controls.Add(this.btnApplySpeak);
            this.pnlRight.Controls.Add(this.lbLocalHead);
            this.pnlRight.Controls.Add(this.pnlLocalHead);
            this.pnlRight.Controls.Add(this.btnSendChat);
            this.pnlRight.Controls.Add(this.tbInputBox);
            this.pnlRight.Controls.Add(this.tbChatBox);
            this.pnlRight.Location = new System.Drawing.Point(1610, 80);
            this.pnlRight.Name = "pnlRight";
            this.pnlRight.Size = new System.Drawing.Size(310, 960);
            this.pnlRight.TabIndex = 30;
            this.pnlRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FrmClassroom_MouseDown);
            // 
            // lbStopPatrol
            // 
            this.lbStopPatrol.BackColor = System.Drawing.Color.Transparent;
            this.lbStopPatrol.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.lbStopPatrol.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.lbStopPatrol.Image = global::LanriLor.Properties.Resources.FrmClassroom_StopPatrol;
            this.lbStopPatrol.Location = new System.Drawing.Point(190, 254);
            this.lbStopPatrol.Name = "lbStopPatrol";
            this.lbStopPatrol.Size = new System.Drawing.Size(106, 29);
            this.lbStopPatrol.TabIndex = 80;
            this.lbStopPatrol.Visible = false;
            this.lbStopPatrol.Click += new System.EventHandler(this.lbStopPatrol_Click);
            // 
            // lbPatrol
            // 
            this.lbPatrol.BackColor = System.Drawing.Color.Transparent;
            this.lbPatrol.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.lbPatrol.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.lbPatrol.Image = global::LanriLor.Properties.Resources.FrmClassroom_StartPatrol;
            this.lbPatrol.Location = new System.Drawing.Point(46, 254);
            this.lbPatrol.Name = "lbPatrol";
            this.lbPatrol.Size = new System.Drawing.Size(106, 29);
            this.lbPatrol.TabIndex = 79;
            this.lbPatrol.Visible = false;
            this.lbPatrol.Click += new System.EventHandler(this.lbPatrol_Click);
            // 
            // lbChat
            // 
            this.lbChat.AutoSize = true;
            this.lbChat.BackColor = System.Drawing.Color.Transparent;
            this.lbChat.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.lbChat.ForeColor = System.Drawing.Color.Lime;
            this.lbChat.Location = new System.Drawing.Point(120, 285);
            this.lbChat.Name = "lbChat";
            this.lbChat.Size = new System.Drawing.Size(0, 19);
            this.lbChat.TabIndex = 45;
            // 
            // btnChat
            // 
            this.btnChat.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnChat.FlatAppearance.BorderSize = 0;
            this.btnChat.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnChat.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.btnChat.ForeColor = System.Drawing.Color.FromArgb(0, 160, 233);
            this.btnChat.Location = new System.Drawing.Point(57, 278);
            this.btnChat.Name = "btnChat";
            this.btnChat.Size = new System.Drawing.Size(83, 30);
            this.btnChat.TabIndex = 22;
            this.btnChat.Text = "聊天";
            this.btnChat.UseVisualStyleBackColor = false;
            this.btnChat.Click += new System.EventHandler(this.btnChat_Click);
            // 
            // btnRight
            // 
            this.btnRight.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnRight.BackgroundImage = global::LanriLor.Properties.Resources.Video_MoveRight1;
            this.btnRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnRight.FlatAppearance.BorderSize = 0;
            this.btnRight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRight.Location = new System.Drawing.Point(10, 485);
            this.btnRight.Name = "btnRight";
            this.btnRight.Size = new System.Drawing.Size(12, 19);
            this.btnRight.TabIndex = 44;
            this.btnRight.UseVisualStyleBackColor = false;
            this.btnRight.Click += new System.EventHandler(this.btnRight_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(0, 160, 233);
            this.panel1.Location = new System.Drawing.Point(56, 310);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(84, 2);
            this.panel1.TabIndex = 43;
            // 
            // btnMember
            // 
            this.btnMember.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnMember.FlatAppearance.BorderSize = 0;
            this.btnMember.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMember.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.btnMember.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnMember.Location = new System.Drawing.Point(187, 278);
            this.btnMember.Name = "btnMember";
            this.btnMember.Size = new System.Drawing.Size(84, 30);
            this.btnMember.TabIndex = 23;
            this.btnMember.Text = "成员";
            this.btnMember.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnMember.UseVisualStyleBackColor = false;
            this.btnMember.Click += new System.EventHandler(this.btnMember_Click);
            // 
            // btnApplyHost
            // 
            this.btnApplyHost.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnApplyHost.BackgroundImage = global::LanriLor.Properties.Resources.Video_Operator;
            this.btnApplyHost.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnApplyHost.FlatAppearance.BorderSize = 0;
            this.btnApplyHost.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnApplyHost.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.btnApplyHost.ForeColor = System.Drawing.Color.FromArgb(0, 160, 233);
            this.btnApplyHost.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnApplyHost.Location = new System.Drawing.Point(187, 220);
            this.btnApplyHost.Margin = new System.Windows.Forms.Padding(1);
            this.btnApplyHost.Name = "btnApplyHost";
            this.btnApplyHost.Size = new System.Drawing.Size(109, 28);
            this.btnApplyHost.TabIndex = 5;
            this.btnApplyHost.Text = "申请主讲";
            this.btnApplyHost.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnApplyHost.UseVisualStyleBackColor = false;
            this.btnApplyHost.Visible = false;
            this.btnApplyHost.Click += new System.EventHandler(this.btnApplyHost_Click);
            // 
            // btnApplySpeak
            // 
            this.btnApplySpeak.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnApplySpeak.BackgroundImage = global::LanriLor.Properties.Resources.Video_RaiseHands;
            this.btnApplySpeak.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnApplySpeak.FlatAppearance.BorderSize = 0;
            this.btnApplySpeak.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnApplySpeak.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.btnApplySpeak.ForeColor = System.Drawing.Color.FromArgb(0, 160, 233);
            this.btnApplySpeak.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnApplySpeak.Location = new System.Drawing.Point(42, 221);
            this.btnApplySpeak.Margin = new System.Windows.Forms.Padding(1);
            this.btnApplySpeak.Name = "btnApplySpeak";
            this.btnApplySpeak.Size = new System.Drawing.Size(110, 28);
            this.btnApplySpeak.TabIndex = 4;
            this.btnApplySpeak.Text = "申请发言";
            this.btnApplySpeak.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnApplySpeak.UseVisualStyleBackColor = false;
            this.btnApplySpeak.Visible = false;
            this.btnApplySpeak.Click += new System.EventHandler(this.btnApplySpeak_Click);
            // 
            // lbLocalHead
            // 
            this.lbLocalHead.AutoSize = true;
            this.lbLocalHead.BackColor = System.Drawing.Color.Transparent;
            this.lbLocalHead.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.lbLocalHead.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.lbLocalHead.Location = new System.Drawing.Point(28, 16);
            this.lbLocalHead.Name = "lbLocalHead";
            this.lbLocalHead.Size = new System.Drawing.Size(74, 21);
            this.lbLocalHead.TabIndex = 9;
            this.lbLocalHead.Text = "自已头像";
            // 
            // pnlLocalHead
            // 
            this.pnlLocalHead.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.pnlLocalHead.BackgroundImage = global::LanriLor.Properties.Resources.Video_NotHead;
            this.pnlLocalHead.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pnlLocalHead.Location = new System.Drawing.Point(33, 48);
            this.pnlLocalHead.Margin = new System.Windows.Forms.Padding(1);
            this.pnlLocalHead.Name = "pnlLocalHead";
            this.pnlLocalHead.Size = new System.Drawing.Size(266, 160);
            this.pnlLocalHead.TabIndex = 8;
            this.pnlLocalHead.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pnlLocalHead_MouseDoubleClick);
            // 
            // btnSendChat
            // 
            this.btnSendChat.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnSendChat.BackgroundImage = global::LanriLor.Properties.Resources.Video_SendOut;
            this.btnSendChat.FlatAppearance.BorderSize = 0;
            this.btnSendChat.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.btnSendChat.Location = new System.Drawing.Point(244, 905);
            this.btnSendChat.Margin = new System.Windows.Forms.Padding(1);
            this.btnSendChat.Name = "btnSendChat";
            this.btnSendChat.Size = new System.Drawing.Size(52, 28);
            this.btnSendChat.TabIndex = 7;
            this.btnSendChat.UseVisualStyleBackColor = false;
            this.btnSendChat.Click += new System.EventHandler(this.btnSendChat_Click);
            // 
            // tbInputBox
            // 
            this.tbInputBox.BackColor = System.Drawing.Color.FromArgb(28, 29, 32);
            this.tbInputBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbInputBox.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.tbInputBox.Location = new System.Drawing.Point(35, 828);
            this.tbInputBox.Margin = new System.Windows.Forms.Padding(1);
            this.tbInputBox.Name = "tbInputBox";
            this.tbInputBox.Size = new System.Drawing.Size(262, 70);
            this.tbInputBox.TabIndex = 6;
            this.tbInputBox.Text = "";
            // 
            // tbChatBox
            // 
            this.tbChatBox.BackColor = System.Drawing.Color.FromArgb(28, 29, 32);
            this.tbChatBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbChatBox.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.tbChatBox.Location = new System.Drawing.Point(35, 326);
            this.tbChatBox.Margin = new System.Windows.Forms.Padding(1);
            this.tbChatBox.Name = "tbChatBox";
            this.tbChatBox.ReadOnly = true;
            this.tbChatBox.Size = new System.Drawing.Size(262, 484);
            this.tbChatBox.TabIndex = 5;
            this.tbChatBox.Text = "";
            // 
            // lbLocalDesk
            // 
            this.lbLocalDesk.AutoSize = true;
            this.lbLocalDesk.BackColor = System.Drawing.Color.Transparent;
            this.lbLocalDesk.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.lbLocalDesk.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.lbLocalDesk.Location = new System.Drawing.Point(361, 97);
            this.lbLocalDesk.Name = "lbLocalDesk";
            this.lbLocalDesk.Size = new System.Drawing.Size(74, 21);
            this.lbLocalDesk.TabIndex = 33;
            this.lbLocalDesk.Text = "本地桌面";
            // 
            // pnlLocalDesk
            // 
            this.pnlLocalDesk.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.pnlLocalDesk.BackgroundImage = global::LanriLor.Properties.Resources.Video_Center;
            this.pnlLocalDesk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pnlLocalDesk.Location = new System.Drawing.Point(320, 130);
            this.pnlLocalDesk.Margin = new System.Windows.Forms.Padding(1);
            this.pnlLocalDesk.Name = "pnlLocalDesk";
            this.pnlLocalDesk.Size = new System.Drawing.Size(STANDARDWIDTH, STANDARDHEIGHT);
            this.pnlLocalDesk.TabIndex = 34;
            this.pnlLocalDesk.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pnlLocalDesk_MouseDoubleClick);
            // 
            // pbTeacherCourse
            // 
            this.pbTeacherCourse.BackColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.pbTeacherCourse.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pbTeacherCourse.Location = new System.Drawing.Point(871, 14);
            this.pbTeacherCourse.Name = "pbTeacherCourse";
            this.pbTeacherCourse.Size = new System.Drawing.Size(49, 38);
            this.pbTeacherCourse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbTeacherCourse.TabIndex = 0;
            this.pbTeacherCourse.TabStop = false;
            // 
            // lbCourseName
            // 
            this.lbCourseName.AutoSize = true;
            this.lbCourseName.BackColor = System.Drawing.Color.Transparent;
            this.lbCourseName.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.lbCourseName.ForeColor = System.Drawing.Color.Silver;
            this.lbCourseName.Location = new System.Drawing.Point(923, 23);
            this.lbCourseName.Name = "lbCourseName";
            this.lbCourseName.Size = new System.Drawing.Size(106, 21);
            this.lbCourseName.TabIndex = 37;
            this.lbCourseName.Text = "英语语法知识";
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPicture);
            this.tabControl.Controls.Add(this.tabVideo);
            this.tabControl.Controls.Add(this.tabChat);
            this.tabControl.Controls.Add(this.pnlVideoControl);
            this.tabControl.Controls.Add(this.tabOther);
            this.tabControl.Location = new System.Drawing.Point(315, 350);
            this.tabControl.Margin = new System.Windows.Forms.Padding(1);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(1290, 216);
            this.tabControl.TabIndex = 38;
            this.tabControl.Visible = false;
            // 
            // tabPicture
            // 
            this.tabPicture.Controls.Add(this.btnPriorBatchImage);
            this.tabPicture.Controls.Add(this.btnNextBatchImage);
            this.tabPicture.Controls.Add(this.btnPriorOneImage);
            this.tabPicture.Controls.Add(this.btnDeletePic);
            this.tabPicture.Controls.Add(this.btnNextOneImage);
            this.tabPicture.Controls.Add(this.btnChooseFolder);
            this.tabPicture.Controls.Add(this.pnlImageList);
            this.tabPicture.Location = new System.Drawing.Point(4, 22);
            this.tabPicture.Margin = new System.Windows.Forms.Padding(1);
            this.tabPicture.Name = "tabPicture";
            this.tabPicture.Padding = new System.Windows.Forms.Padding(1);
            this.tabPicture.Size = new System.Drawing.Size(1282, 190);
            this.tabPicture.TabIndex = 1;
            this.tabPicture.Text = "照片浏览";
            this.tabPicture.UseVisualStyleBackColor = true;
            // 
            // btnPriorBatchImage
            // 
            this.btnPriorBatchImage.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnPriorBatchImage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPriorBatchImage.BackgroundImage")));
            this.btnPriorBatchImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPriorBatchImage.FlatAppearance.BorderSize = 0;
            this.btnPriorBatchImage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPriorBatchImage.Location = new System.Drawing.Point(886, 7);
            this.btnPriorBatchImage.Name = "btnPriorBatchImage";
            this.btnPriorBatchImage.Size = new System.Drawing.Size(32, 32);
            this.btnPriorBatchImage.TabIndex = 22;
            this.btnPriorBatchImage.UseVisualStyleBackColor = false;
            this.btnPriorBatchImage.Visible = false;
            this.btnPriorBatchImage.Click += new System.EventHandler(this.btnPriorBatchImage_Click);
            // 
            // btnNextBatchImage
            // 
            this.btnNextBatchImage.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnNextBatchImage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnNextBatchImage.BackgroundImage")));
            this.btnNextBatchImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnNextBatchImage.FlatAppearance.BorderSize = 0;
            this.btnNextBatchImage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNextBatchImage.Location = new System.Drawing.Point(1086, 7);
            this.btnNextBatchImage.Name = "btnNextBatchImage";
            this.btnNextBatchImage.Size = new System.Drawing.Size(32, 32);
            this.btnNextBatchImage.TabIndex = 24;
            this.btnNextBatchImage.UseVisualStyleBackColor = false;
            this.btnNextBatchImage.Visible = false;
            this.btnNextBatchImage.Click += new System.EventHandler(this.btnNextBatchImage_Click);
            // 
            // btnPriorOneImage
            // 
            this.btnPriorOneImage.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnPriorOneImage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPriorOneImage.BackgroundImage")));
            this.btnPriorOneImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPriorOneImage.FlatAppearance.BorderSize = 0;
            this.btnPriorOneImage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPriorOneImage.Location = new System.Drawing.Point(942, 7);
            this.btnPriorOneImage.Name = "btnPriorOneImage";
            this.btnPriorOneImage.Size = new System.Drawing.Size(32, 32);
            this.btnPriorOneImage.TabIndex = 21;
            this.btnPriorOneImage.UseVisualStyleBackColor = false;
            this.btnPriorOneImage.Visible = false;
            this.btnPriorOneImage.Click += new System.EventHandler(this.btnPriorOneImage_Click);
            // 
            // btnDeletePic
            // 
            this.btnDeletePic.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnDeletePic.BackgroundImage = global::LanriLor.Properties.Resources.Video_Delete;
            this.btnDeletePic.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDeletePic.FlatAppearance.BorderSize = 0;
            this.btnDeletePic.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeletePic.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.btnDeletePic.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnDeletePic.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDeletePic.Location = new System.Drawing.Point(1155, 7);
            this.btnDeletePic.Name = "btnDeletePic";
            this.btnDeletePic.Size = new System.Drawing.Size(40, 29);
            this.btnDeletePic.TabIndex = 73;
            this.btnDeletePic.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDeletePic.UseVisualStyleBackColor = false;
            this.btnDeletePic.Click += new System.EventHandler(this.btnDeletePic_Click);
            // 
            // btnNextOneImage
            // 
            this.btnNextOneImage.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnNextOneImage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnNextOneImage.BackgroundImage")));
            this.btnNextOneImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnNextOneImage.FlatAppearance.BorderSize = 0;
            this.btnNextOneImage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNextOneImage.Location = new System.Drawing.Point(1026, 7);
            this.btnNextOneImage.Name = "btnNextOneImage";
            this.btnNextOneImage.Size = new System.Drawing.Size(32, 32);
            this.btnNextOneImage.TabIndex = 23;
            this.btnNextOneImage.UseVisualStyleBackColor = false;
            this.btnNextOneImage.Visible = false;
            this.btnNextOneImage.Click += new System.EventHandler(this.btnNextOneImage_Click);
            // 
            // btnChooseFolder
            // 
            this.btnChooseFolder.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnChooseFolder.BackgroundImage = global::LanriLor.Properties.Resources.Video_Folder1;
            this.btnChooseFolder.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnChooseFolder.FlatAppearance.BorderSize = 0;
            this.btnChooseFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnChooseFolder.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.btnChooseFolder.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnChooseFolder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnChooseFolder.Location = new System.Drawing.Point(1206, 7);
            this.btnChooseFolder.Name = "btnChooseFolder";
            this.btnChooseFolder.Size = new System.Drawing.Size(40, 29);
            this.btnChooseFolder.TabIndex = 72;
            this.btnChooseFolder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnChooseFolder.UseVisualStyleBackColor = false;
            this.btnChooseFolder.Click += new System.EventHandler(this.btnChooseFolder_Click);
            // 
            // pnlImageList
            // 
            this.pnlImageList.BackColor = System.Drawing.Color.FromArgb(28, 29, 32);
            this.pnlImageList.Location = new System.Drawing.Point(11, 47);
            this.pnlImageList.Name = "pnlImageList";
            this.pnlImageList.Size = new System.Drawing.Size(1262, MINHEIGHT);
            this.pnlImageList.TabIndex = 11;
            // 
            // tabVideo
            // 
            this.tabVideo.Controls.Add(this.btnPriorOneVideo);
            this.tabVideo.Controls.Add(this.btnCancelRaiseHands);
            this.tabVideo.Controls.Add(this.btnPriorBatchVideo);
            this.tabVideo.Controls.Add(this.btnNextOneVideo);
            this.tabVideo.Controls.Add(this.btnNextBatchVideo);
            this.tabVideo.Location = new System.Drawing.Point(4, 22);
            this.tabVideo.Margin = new System.Windows.Forms.Padding(1);
            this.tabVideo.Name = "tabVideo";
            this.tabVideo.Size = new System.Drawing.Size(1282, 190);
            this.tabVideo.TabIndex = 2;
            this.tabVideo.Text = "学生浏览";
            this.tabVideo.UseVisualStyleBackColor = true;
            // 
            // btnPriorOneVideo
            // 
            this.btnPriorOneVideo.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnPriorOneVideo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPriorOneVideo.BackgroundImage")));
            this.btnPriorOneVideo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPriorOneVideo.FlatAppearance.BorderSize = 0;
            this.btnPriorOneVideo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPriorOneVideo.Location = new System.Drawing.Point(1024, 7);
            this.btnPriorOneVideo.Name = "btnPriorOneVideo";
            this.btnPriorOneVideo.Size = new System.Drawing.Size(32, 32);
            this.btnPriorOneVideo.TabIndex = 65;
            this.btnPriorOneVideo.UseVisualStyleBackColor = false;
            this.btnPriorOneVideo.Visible = false;
            this.btnPriorOneVideo.Click += new System.EventHandler(this.btnPriorOneVideo_Click);
            // 
            // btnCancelRaiseHands
            // 
            this.btnCancelRaiseHands.FlatAppearance.BorderSize = 0;
            this.btnCancelRaiseHands.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancelRaiseHands.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.btnCancelRaiseHands.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnCancelRaiseHands.Image = global::LanriLor.Properties.Resources.Video_AllCancelRaiseHands;
            this.btnCancelRaiseHands.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancelRaiseHands.Location = new System.Drawing.Point(1230, 7);
            this.btnCancelRaiseHands.Name = "btnCancelRaiseHands";
            this.btnCancelRaiseHands.Size = new System.Drawing.Size(33, 29);
            this.btnCancelRaiseHands.TabIndex = 74;
            this.btnCancelRaiseHands.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancelRaiseHands.UseVisualStyleBackColor = true;
            this.btnCancelRaiseHands.Click += new System.EventHandler(this.btnCancelRaiseHands_Click);
            // 
            // btnPriorBatchVideo
            // 
            this.btnPriorBatchVideo.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnPriorBatchVideo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPriorBatchVideo.BackgroundImage")));
            this.btnPriorBatchVideo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPriorBatchVideo.FlatAppearance.BorderSize = 0;
            this.btnPriorBatchVideo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPriorBatchVideo.Location = new System.Drawing.Point(976, 7);
            this.btnPriorBatchVideo.Name = "btnPriorBatchVideo";
            this.btnPriorBatchVideo.Size = new System.Drawing.Size(32, 32);
            this.btnPriorBatchVideo.TabIndex = 64;
            this.btnPriorBatchVideo.UseVisualStyleBackColor = false;
            this.btnPriorBatchVideo.Visible = false;
            this.btnPriorBatchVideo.Click += new System.EventHandler(this.btnPriorBatchVideo_Click);
            // 
            // btnNextOneVideo
            // 
            this.btnNextOneVideo.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnNextOneVideo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnNextOneVideo.BackgroundImage")));
            this.btnNextOneVideo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnNextOneVideo.FlatAppearance.BorderSize = 0;
            this.btnNextOneVideo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNextOneVideo.Location = new System.Drawing.Point(1092, 7);
            this.btnNextOneVideo.Name = "btnNextOneVideo";
            this.btnNextOneVideo.Size = new System.Drawing.Size(32, 32);
            this.btnNextOneVideo.TabIndex = 66;
            this.btnNextOneVideo.UseVisualStyleBackColor = false;
            this.btnNextOneVideo.Visible = false;
            this.btnNextOneVideo.Click += new System.EventHandler(this.btnNextOneVideo_Click);
            // 
            // btnNextBatchVideo
            // 
            this.btnNextBatchVideo.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnNextBatchVideo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnNextBatchVideo.BackgroundImage")));
            this.btnNextBatchVideo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnNextBatchVideo.FlatAppearance.BorderSize = 0;
            this.btnNextBatchVideo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNextBatchVideo.Location = new System.Drawing.Point(1140, 7);
            this.btnNextBatchVideo.Name = "btnNextBatchVideo";
            this.btnNextBatchVideo.Size = new System.Drawing.Size(32, 32);
            this.btnNextBatchVideo.TabIndex = 67;
            this.btnNextBatchVideo.UseVisualStyleBackColor = false;
            this.btnNextBatchVideo.Visible = false;
            this.btnNextBatchVideo.Click += new System.EventHandler(this.btnNextBatchVideo_Click);
            // 
            // tabChat
            // 
            this.tabChat.Location = new System.Drawing.Point(4, 22);
            this.tabChat.Name = "tabChat";
            this.tabChat.Padding = new System.Windows.Forms.Padding(3);
            this.tabChat.Size = new System.Drawing.Size(1282, 190);
            this.tabChat.TabIndex = 3;
            this.tabChat.Text = "聊天";
            this.tabChat.UseVisualStyleBackColor = true;
            // 
            // pnlVideoControl
            // 
            this.pnlVideoControl.Controls.Add(this.pnlVideo);
            this.pnlVideoControl.Controls.Add(this.btnControlMane);
            this.pnlVideoControl.Controls.Add(this.btnAnswerQuestion);
            this.pnlVideoControl.Controls.Add(this.btnPrivateVoice);
            this.pnlVideoControl.Controls.Add(this.pnlUserHeadImage);
            this.pnlVideoControl.Location = new System.Drawing.Point(4, 22);
            this.pnlVideoControl.Name = "pnlVideoControl";
            this.pnlVideoControl.Padding = new System.Windows.Forms.Padding(3);
            this.pnlVideoControl.Size = new System.Drawing.Size(1282, 190);
            this.pnlVideoControl.TabIndex = 4;
            this.pnlVideoControl.Text = "成员";
            this.pnlVideoControl.UseVisualStyleBackColor = true;
            // 
            // pnlVideo
            // 
            this.pnlVideo.BackColor = System.Drawing.Color.FromArgb(28, 29, 32);
            this.pnlVideo.Controls.Add(this.label2);
            this.pnlVideo.Controls.Add(this.btnVol);
            this.pnlVideo.Controls.Add(this.lbVol);
            this.pnlVideo.Controls.Add(this.VolumeBar);
            this.pnlVideo.Controls.Add(this.HbarPosition);
            this.pnlVideo.Controls.Add(this.btnStop);
            this.pnlVideo.Controls.Add(this.lbduration);
            this.pnlVideo.Controls.Add(this.lbCurPosition);
            this.pnlVideo.Controls.Add(this.btnPlay);
            this.pnlVideo.Location = new System.Drawing.Point(351, 18);
            this.pnlVideo.Name = "pnlVideo";
            this.pnlVideo.Size = new System.Drawing.Size(730, 80);
            this.pnlVideo.TabIndex = 26;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.label2.Location = new System.Drawing.Point(162, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(11, 12);
            this.label2.TabIndex = 21;
            this.label2.Text = "/";
            // 
            // btnVol
            // 
            this.btnVol.BackgroundImage = global::LanriLor.Properties.Resources.volume_normal;
            this.btnVol.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnVol.FlatAppearance.BorderSize = 0;
            this.btnVol.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnVol.Location = new System.Drawing.Point(557, 44);
            this.btnVol.Name = "btnVol";
            this.btnVol.Size = new System.Drawing.Size(30, 30);
            this.btnVol.TabIndex = 20;
            this.btnVol.UseVisualStyleBackColor = true;
            this.btnVol.Click += new System.EventHandler(this.btnVol_Click);
            // 
            // lbVol
            // 
            this.lbVol.AutoSize = true;
            this.lbVol.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.lbVol.Location = new System.Drawing.Point(703, 54);
            this.lbVol.Name = "lbVol";
            this.lbVol.Size = new System.Drawing.Size(23, 12);
            this.lbVol.TabIndex = 19;
            this.lbVol.Text = "100";
            // 
            // VolumeBar
            // 
            this.VolumeBar.BackColor = System.Drawing.Color.Transparent;
            this.VolumeBar.BarWidth = 4;
            this.VolumeBar.Location = new System.Drawing.Point(581, 42);
            this.VolumeBar.MaxValue = 100D;
            this.VolumeBar.Name = "VolumeBar";
            this.VolumeBar.Size = new System.Drawing.Size(133, 35);
            this.VolumeBar.TabIndex = 18;
            this.VolumeBar.Value = 100D;
            this.VolumeBar.OnValueChanged += new MyPlayBar.MusicBar.ValueChanged(this.VolumeBar_OnValueChanged);
            // 
            // HbarPosition
            // 
            this.HbarPosition.BackColor = System.Drawing.Color.Transparent;
            this.HbarPosition.BarWidth = 4;
            this.HbarPosition.Location = new System.Drawing.Point(0, 2);
            this.HbarPosition.MaxValue = 1000D;
            this.HbarPosition.Name = "HbarPosition";
            this.HbarPosition.Size = new System.Drawing.Size(730, 35);
            this.HbarPosition.TabIndex = 14;
            this.HbarPosition.Value = 0D;
            this.HbarPosition.OnValueChanged += new MyPlayBar.MusicBar.ValueChanged(this.HbarPosition_OnValueChanged);
            // 
            // btnStop
            // 
            this.btnStop.BackgroundImage = global::LanriLor.Properties.Resources.stop_normal;
            this.btnStop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnStop.FlatAppearance.BorderSize = 0;
            this.btnStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStop.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.btnStop.Location = new System.Drawing.Point(56, 46);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(30, 30);
            this.btnStop.TabIndex = 13;
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            this.btnStop.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            this.btnStop.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            // 
            // lbduration
            // 
            this.lbduration.AutoSize = true;
            this.lbduration.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.lbduration.Location = new System.Drawing.Point(171, 56);
            this.lbduration.Name = "lbduration";
            this.lbduration.Size = new System.Drawing.Size(65, 12);
            this.lbduration.TabIndex = 12;
            this.lbduration.Text = "00：00：00";
            // 
            // lbCurPosition
            // 
            this.lbCurPosition.AutoSize = true;
            this.lbCurPosition.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.lbCurPosition.Location = new System.Drawing.Point(100, 56);
            this.lbCurPosition.Name = "lbCurPosition";
            this.lbCurPosition.Size = new System.Drawing.Size(65, 12);
            this.lbCurPosition.TabIndex = 10;
            this.lbCurPosition.Text = "00：00：00";
            // 
            // btnPlay
            // 
            this.btnPlay.BackgroundImage = global::LanriLor.Properties.Resources.start_normal;
            this.btnPlay.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnPlay.FlatAppearance.BorderSize = 0;
            this.btnPlay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPlay.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.btnPlay.Location = new System.Drawing.Point(9, 46);
            this.btnPlay.Name = "btnPlay";
            this.btnPlay.Size = new System.Drawing.Size(30, 30);
            this.btnPlay.TabIndex = 0;
            this.btnPlay.UseVisualStyleBackColor = true;
            this.btnPlay.Click += new System.EventHandler(this.btnPlay_Click);
            this.btnPlay.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            this.btnPlay.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            // 
            // btnControlMane
            // 
            this.btnControlMane.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnControlMane.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnControlMane.FlatAppearance.BorderSize = 0;
            this.btnControlMane.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(35, 37, 42);
            this.btnControlMane.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnControlMane.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel,
        ((byte)(134)));
            this.btnControlMane.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.btnControlMane.Image = global::LanriLor.Properties.Resources.FrmClassroom_RecyclingControl;
            this.btnControlMane.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnControlMane.Location = new System.Drawing.Point(22, 55);
            this.btnControlMane.Name = "btnControlMane";
            this.btnControlMane.Size = new System.Drawing.Size(135, 43);
            this.btnControlMane.TabIndex = 25;
            this.btnControlMane.Tag = "";
            this.btnControlMane.Text = "交出控制权";
            this.btnControlMane.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnControlMane.UseVisualStyleBackColor = false;
            this.btnControlMane.Visible = false;
            this.btnControlMane.Click += new System.EventHandler(this.btnControlMane_Click);
            // 
            // btnAnswerQuestion
            // 
            this.btnAnswerQuestion.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnAnswerQuestion.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnAnswerQuestion.FlatAppearance.BorderSize = 0;
            this.btnAnswerQuestion.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(35, 37, 42);
            this.btnAnswerQuestion.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAnswerQuestion.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel,
        ((byte)(134)));
            this.btnAnswerQuestion.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.btnAnswerQuestion.Image = global::LanriLor.Properties.Resources.FrmAnswerQuestion_Start;
            this.btnAnswerQuestion.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAnswerQuestion.Location = new System.Drawing.Point(163, 107);
            this.btnAnswerQuestion.Name = "btnAnswerQuestion";
            this.btnAnswerQuestion.Size = new System.Drawing.Size(135, 43);
            this.btnAnswerQuestion.TabIndex = 24;
            this.btnAnswerQuestion.Tag = "";
            this.btnAnswerQuestion.Text = "答题器";
            this.btnAnswerQuestion.UseVisualStyleBackColor = false;
            this.btnAnswerQuestion.Click += new System.EventHandler(this.btnAnswerQuestion_Click_1);
            // 
            // btnPrivateVoice
            // 
            this.btnPrivateVoice.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnPrivateVoice.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnPrivateVoice.FlatAppearance.BorderSize = 0;
            this.btnPrivateVoice.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(35, 37, 42);
            this.btnPrivateVoice.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPrivateVoice.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel,
        ((byte)(134)));
            this.btnPrivateVoice.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.btnPrivateVoice.Image = global::LanriLor.Properties.Resources.FrmPrivateVoice_Start;
            this.btnPrivateVoice.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPrivateVoice.Location = new System.Drawing.Point(22, 107);
            this.btnPrivateVoice.Name = "btnPrivateVoice";
            this.btnPrivateVoice.Size = new System.Drawing.Size(135, 43);
            this.btnPrivateVoice.TabIndex = 23;
            this.btnPrivateVoice.Tag = "start";
            this.btnPrivateVoice.Text = "私聊语音";
            this.btnPrivateVoice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnPrivateVoice.UseVisualStyleBackColor = false;
            this.btnPrivateVoice.Click += new System.EventHandler(this.btnPrivateVoice_Click);
            // 
            // pnlUserHeadImage
            // 
            this.pnlUserHeadImage.AutoScroll = true;
            this.pnlUserHeadImage.BackColor = System.Drawing.Color.Transparent;
            this.pnlUserHeadImage.Location = new System.Drawing.Point(545, 146);
            this.pnlUserHeadImage.Name = "pnlUserHeadImage";
            this.pnlUserHeadImage.Size = new System.Drawing.Size(262, 545);
            this.pnlUserHeadImage.TabIndex = 22;
            // 
            // tabOther
            // 
            this.tabOther.Controls.Add(this.pnlLeaveUser);
            this.tabOther.Location = new System.Drawing.Point(4, 22);
            this.tabOther.Name = "tabOther";
            this.tabOther.Padding = new System.Windows.Forms.Padding(3);
            this.tabOther.Size = new System.Drawing.Size(1282, 190);
            this.tabOther.TabIndex = 5;
            this.tabOther.Text = "其它";
            this.tabOther.UseVisualStyleBackColor = true;
            // 
            // pnlLeaveUser
            // 
            this.pnlLeaveUser.Controls.Add(this.lbLeaveUser);
            this.pnlLeaveUser.Controls.Add(this.btnClosePrompt);
            this.pnlLeaveUser.Controls.Add(this.label1);
            this.pnlLeaveUser.Location = new System.Drawing.Point(342, 38);
            this.pnlLeaveUser.Name = "pnlLeaveUser";
            this.pnlLeaveUser.Size = new System.Drawing.Size(360, 120);
            this.pnlLeaveUser.TabIndex = 133;
            this.pnlLeaveUser.Visible = false;
            // 
            // lbLeaveUser
            // 
            this.lbLeaveUser.AutoSize = true;
            this.lbLeaveUser.Location = new System.Drawing.Point(15, 40);
            this.lbLeaveUser.Name = "lbLeaveUser";
            this.lbLeaveUser.Size = new System.Drawing.Size(41, 12);
            this.lbLeaveUser.TabIndex = 2;
            this.lbLeaveUser.Text = "label2";
            // 
            // btnClosePrompt
            // 
            this.btnClosePrompt.Location = new System.Drawing.Point(260, 80);
            this.btnClosePrompt.Name = "btnClosePrompt";
            this.btnClosePrompt.Size = new System.Drawing.Size(75, 23);
            this.btnClosePrompt.TabIndex = 1;
            this.btnClosePrompt.Text = "关闭";
            this.btnClosePrompt.UseVisualStyleBackColor = true;
            this.btnClosePrompt.Click += new System.EventHandler(this.btnClosePrompt_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "提示";
            // 
            // lbTime
            // 
            this.lbTime.AutoSize = true;
            this.lbTime.BackColor = System.Drawing.Color.Transparent;
            this.lbTime.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.lbTime.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.lbTime.Location = new System.Drawing.Point(519, 96);
            this.lbTime.Name = "lbTime";
            this.lbTime.Size = new System.Drawing.Size(112, 21);
            this.lbTime.TabIndex = 43;
            this.lbTime.Text = "00时00分00秒";
            // 
            // lbTeacherName
            // 
            this.lbTeacherName.AutoSize = true;
            this.lbTeacherName.BackColor = System.Drawing.Color.Transparent;
            this.lbTeacherName.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.lbTeacherName.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.lbTeacherName.Location = new System.Drawing.Point(666, 98);
            this.lbTeacherName.Name = "lbTeacherName";
            this.lbTeacherName.Size = new System.Drawing.Size(90, 21);
            this.lbTeacherName.TabIndex = 44;
            this.lbTeacherName.Text = "老师未进入";
            // 
            // lbVisitorCount
            // 
            this.lbVisitorCount.AutoSize = true;
            this.lbVisitorCount.BackColor = System.Drawing.Color.Transparent;
            this.lbVisitorCount.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.lbVisitorCount.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.lbVisitorCount.Location = new System.Drawing.Point(785, 97);
            this.lbVisitorCount.Name = "lbVisitorCount";
            this.lbVisitorCount.Size = new System.Drawing.Size(56, 21);
            this.lbVisitorCount.TabIndex = 46;
            this.lbVisitorCount.Text = "游客 0";
            // 
            // btnSynchronous
            // 
            this.btnSynchronous.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnSynchronous.BackgroundImage = global::LanriLor.Properties.Resources.Video_Synchronization;
            this.btnSynchronous.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnSynchronous.FlatAppearance.BorderSize = 0;
            this.btnSynchronous.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSynchronous.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.btnSynchronous.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnSynchronous.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.btnSynchronous.Location = new System.Drawing.Point(1175, 92);
            this.btnSynchronous.Name = "btnSynchronous";
            this.btnSynchronous.Size = new System.Drawing.Size(62, 29);
            this.btnSynchronous.TabIndex = 47;
            this.btnSynchronous.Text = "同步";
            this.btnSynchronous.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSynchronous.UseVisualStyleBackColor = false;
            this.btnSynchronous.Visible = false;
            this.btnSynchronous.Click += new System.EventHandler(this.btnSynchronous_Click);
            // 
            // btnNotSynchronous
            // 
            this.btnNotSynchronous.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnNotSynchronous.BackgroundImage = global::LanriLor.Properties.Resources.Video_NotSynchronization;
            this.btnNotSynchronous.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnNotSynchronous.FlatAppearance.BorderSize = 0;
            this.btnNotSynchronous.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNotSynchronous.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.btnNotSynchronous.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnNotSynchronous.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnNotSynchronous.Location = new System.Drawing.Point(1243, 92);
            this.btnNotSynchronous.Name = "btnNotSynchronous";
            this.btnNotSynchronous.Size = new System.Drawing.Size(78, 27);
            this.btnNotSynchronous.TabIndex = 48;
            this.btnNotSynchronous.Text = "非同步";
            this.btnNotSynchronous.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.btnNotSynchronous.UseVisualStyleBackColor = false;
            this.btnNotSynchronous.Visible = false;
            this.btnNotSynchronous.Click += new System.EventHandler(this.btnNotSynchronous_Click);
            // 
            // btnClassIsOver
            // 
            this.btnClassIsOver.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnClassIsOver.BackgroundImage = global::LanriLor.Properties.Resources.Video_ClassIsOver111;
            this.btnClassIsOver.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnClassIsOver.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClassIsOver.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.btnClassIsOver.ForeColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnClassIsOver.Location = new System.Drawing.Point(864, 96);
            this.btnClassIsOver.Name = "btnClassIsOver";
            this.btnClassIsOver.Size = new System.Drawing.Size(56, 23);
            this.btnClassIsOver.TabIndex = 49;
            this.btnClassIsOver.UseVisualStyleBackColor = false;
            this.btnClassIsOver.Visible = false;
            this.btnClassIsOver.Click += new System.EventHandler(this.btnClassIsOver_Click);
            this.btnClassIsOver.MouseEnter += new System.EventHandler(this.btnClassIsOver_MouseEnter);
            this.btnClassIsOver.MouseLeave += new System.EventHandler(this.btnClassIsOver_MouseLeave);
            // 
            // btnMinimize
            // 
            this.btnMinimize.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnMinimize.BackgroundImage = global::LanriLor.Properties.Resources.Common_Minimize;
            this.btnMinimize.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnMinimize.FlatAppearance.BorderSize = 0;
            this.btnMinimize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMinimize.Location = new System.Drawing.Point(1845, 18);
            this.btnMinimize.Name = "btnMinimize";
            this.btnMinimize.Size = new System.Drawing.Size(18, 22);
            this.btnMinimize.TabIndex = 51;
            this.btnMinimize.UseVisualStyleBackColor = false;
            this.btnMinimize.Click += new System.EventHandler(this.btnMinimize_Click);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnClose.BackgroundImage = global::LanriLor.Properties.Resources.Common_Close;
            this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Location = new System.Drawing.Point(1876, 18);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(18, 22);
            this.btnClose.TabIndex = 53;
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // pbUser
            // 
            this.pbUser.BackColor = System.Drawing.Color.Transparent;
            this.pbUser.BackgroundImage = global::LanriLor.Properties.Resources.Video_User;
            this.pbUser.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pbUser.Location = new System.Drawing.Point(650, 98);
            this.pbUser.Name = "pbUser";
            this.pbUser.Size = new System.Drawing.Size(18, 21);
            this.pbUser.TabIndex = 65;
            this.pbUser.TabStop = false;
            // 
            // pbEye
            // 
            this.pbEye.BackColor = System.Drawing.Color.Transparent;
            this.pbEye.BackgroundImage = global::LanriLor.Properties.Resources.Video_Eye;
            this.pbEye.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pbEye.Location = new System.Drawing.Point(765, 100);
            this.pbEye.Name = "pbEye";
            this.pbEye.Size = new System.Drawing.Size(22, 16);
            this.pbEye.TabIndex = 66;
            this.pbEye.TabStop = false;
            // 
            // pbEnlarge
            // 
            this.pbEnlarge.BackColor = System.Drawing.Color.Transparent;
            this.pbEnlarge.BackgroundImage = global::LanriLor.Properties.Resources.Video_Desk;
            this.pbEnlarge.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pbEnlarge.Location = new System.Drawing.Point(341, 99);
            this.pbEnlarge.Name = "pbEnlarge";
            this.pbEnlarge.Size = new System.Drawing.Size(21, 18);
            this.pbEnlarge.TabIndex = 67;
            this.pbEnlarge.TabStop = false;
            // 
            // pbTime
            // 
            this.pbTime.BackColor = System.Drawing.Color.Transparent;
            this.pbTime.BackgroundImage = global::LanriLor.Properties.Resources.Video_Time;
            this.pbTime.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pbTime.Location = new System.Drawing.Point(500, 97);
            this.pbTime.Name = "pbTime";
            this.pbTime.Size = new System.Drawing.Size(20, 20);
            this.pbTime.TabIndex = 68;
            this.pbTime.TabStop = false;
            // 
            // pbLogo
            // 
            this.pbLogo.BackColor = System.Drawing.Color.Transparent;
            this.pbLogo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbLogo.BackgroundImage")));
            this.pbLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbLogo.Location = new System.Drawing.Point(8, 10);
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.Size = new System.Drawing.Size(90, 58);
            this.pbLogo.TabIndex = 69;
            this.pbLogo.TabStop = false;
            // 
            // pnlButtom
            // 
            this.pnlButtom.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.pnlButtom.Controls.Add(this.btnButtom);
            this.pnlButtom.Controls.Add(this.pnlHeadList);
            this.pnlButtom.Controls.Add(this.panel4);
            this.pnlButtom.Controls.Add(this.btnVideoBrowse);
            this.pnlButtom.Controls.Add(this.btnImageBrowse);
            this.pnlButtom.Location = new System.Drawing.Point(320, 858);
            this.pnlButtom.Name = "pnlButtom";
            this.pnlButtom.Size = new System.Drawing.Size(STANDARDWIDTH, 172);
            this.pnlButtom.TabIndex = 71;
            this.pnlButtom.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FrmClassroom_MouseDown);
            // 
            // btnButtom
            // 
            this.btnButtom.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnButtom.BackgroundImage = global::LanriLor.Properties.Resources.Video_Down;
            this.btnButtom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnButtom.FlatAppearance.BorderSize = 0;
            this.btnButtom.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnButtom.Location = new System.Drawing.Point(630, 13);
            this.btnButtom.Name = "btnButtom";
            this.btnButtom.Size = new System.Drawing.Size(19, 12);
            this.btnButtom.TabIndex = 72;
            this.btnButtom.UseVisualStyleBackColor = false;
            this.btnButtom.Click += new System.EventHandler(this.btnButtom_Click);
            // 
            // pnlHeadList
            // 
            this.pnlHeadList.BackColor = System.Drawing.Color.FromArgb(28, 29, 32);
            this.pnlHeadList.Location = new System.Drawing.Point(7, 45);
            this.pnlHeadList.Name = "pnlHeadList";
            this.pnlHeadList.Size = new System.Drawing.Size(1266, 121);
            this.pnlHeadList.TabIndex = 61;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.FromArgb(0, 160, 233);
            this.panel4.Location = new System.Drawing.Point(119, 34);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(80, 4);
            this.panel4.TabIndex = 42;
            this.panel4.Visible = false;
            // 
            // btnVideoBrowse
            // 
            this.btnVideoBrowse.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnVideoBrowse.FlatAppearance.BorderSize = 0;
            this.btnVideoBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnVideoBrowse.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.btnVideoBrowse.ForeColor = System.Drawing.Color.FromArgb(0, 160, 233);
            this.btnVideoBrowse.Location = new System.Drawing.Point(109, 5);
            this.btnVideoBrowse.Name = "btnVideoBrowse";
            this.btnVideoBrowse.Size = new System.Drawing.Size(100, 31);
            this.btnVideoBrowse.TabIndex = 41;
            this.btnVideoBrowse.Text = "学生状态";
            this.btnVideoBrowse.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnVideoBrowse.UseVisualStyleBackColor = false;
            this.btnVideoBrowse.Click += new System.EventHandler(this.btnVideoBrowse_Click);
            // 
            // btnImageBrowse
            // 
            this.btnImageBrowse.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnImageBrowse.FlatAppearance.BorderSize = 0;
            this.btnImageBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImageBrowse.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.btnImageBrowse.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnImageBrowse.Location = new System.Drawing.Point(2, 5);
            this.btnImageBrowse.Name = "btnImageBrowse";
            this.btnImageBrowse.Size = new System.Drawing.Size(100, 31);
            this.btnImageBrowse.TabIndex = 40;
            this.btnImageBrowse.Text = "照片浏览";
            this.btnImageBrowse.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnImageBrowse.UseVisualStyleBackColor = false;
            this.btnImageBrowse.Click += new System.EventHandler(this.btnImageBrowse_Click);
            // 
            // folderBrowserDialog
            // 
            this.folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.Personal;
            // 
            // btnHandOverControl
            // 
            this.btnHandOverControl.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnHandOverControl.BackgroundImage = global::LanriLor.Properties.Resources.Video_HandOverControl;
            this.btnHandOverControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnHandOverControl.FlatAppearance.BorderSize = 0;
            this.btnHandOverControl.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHandOverControl.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.btnHandOverControl.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnHandOverControl.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnHandOverControl.Location = new System.Drawing.Point(1327, 92);
            this.btnHandOverControl.Name = "btnHandOverControl";
            this.btnHandOverControl.Size = new System.Drawing.Size(118, 27);
            this.btnHandOverControl.TabIndex = 72;
            this.btnHandOverControl.Text = "交出控制权";
            this.btnHandOverControl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnHandOverControl.UseVisualStyleBackColor = false;
            this.btnHandOverControl.Visible = false;
            this.btnHandOverControl.Click += new System.EventHandler(this.btnHandOverControl_Click);
            // 
            // openWord
            // 
            this.openWord.Filter = "doc,docx,ppt,pptx|*.doc;*.docx;*.ppt;*.pptx";
            // 
            // lbLocalName
            // 
            this.lbLocalName.AutoSize = true;
            this.lbLocalName.BackColor = System.Drawing.Color.Transparent;
            this.lbLocalName.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.lbLocalName.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.lbLocalName.Location = new System.Drawing.Point(101, 39);
            this.lbLocalName.Name = "lbLocalName";
            this.lbLocalName.Size = new System.Drawing.Size(58, 21);
            this.lbLocalName.TabIndex = 73;
            this.lbLocalName.Text = "用户名";
            // 
            // btnscreencap
            // 
            this.btnscreencap.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnscreencap.BackgroundImage = global::LanriLor.Properties.Resources.Video_screencap2;
            this.btnscreencap.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnscreencap.FlatAppearance.BorderSize = 0;
            this.btnscreencap.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnscreencap.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnscreencap.Location = new System.Drawing.Point(1474, 92);
            this.btnscreencap.Name = "btnscreencap";
            this.btnscreencap.Size = new System.Drawing.Size(58, 30);
            this.btnscreencap.TabIndex = 74;
            this.btnscreencap.UseVisualStyleBackColor = false;
            this.btnscreencap.Click += new System.EventHandler(this.btnscreencap_Click);
            this.btnscreencap.MouseEnter += new System.EventHandler(this.btnscreencap_MouseEnter);
            this.btnscreencap.MouseLeave += new System.EventHandler(this.btnscreencap_MouseLeave);
            // 
            // lbRemoteDesk
            // 
            this.lbRemoteDesk.AutoSize = true;
            this.lbRemoteDesk.BackColor = System.Drawing.Color.Transparent;
            this.lbRemoteDesk.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.lbRemoteDesk.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.lbRemoteDesk.Location = new System.Drawing.Point(10, 523);
            this.lbRemoteDesk.Name = "lbRemoteDesk";
            this.lbRemoteDesk.Size = new System.Drawing.Size(74, 21);
            this.lbRemoteDesk.TabIndex = 34;
            this.lbRemoteDesk.Text = "对方桌面";
            // 
            // lbRemoteHead
            // 
            this.lbRemoteHead.AutoSize = true;
            this.lbRemoteHead.BackColor = System.Drawing.Color.Transparent;
            this.lbRemoteHead.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.lbRemoteHead.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.lbRemoteHead.Location = new System.Drawing.Point(10, 750);
            this.lbRemoteHead.Name = "lbRemoteHead";
            this.lbRemoteHead.Size = new System.Drawing.Size(74, 21);
            this.lbRemoteHead.TabIndex = 36;
            this.lbRemoteHead.Text = "对方头像";
            // 
            // pnlFirstRemoteHead
            // 
            this.pnlFirstRemoteHead.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.pnlFirstRemoteHead.BackgroundImage = global::LanriLor.Properties.Resources.Video_NotVideo;
            this.pnlFirstRemoteHead.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pnlFirstRemoteHead.Controls.Add(this.lbRaiseHands);
            this.pnlFirstRemoteHead.Controls.Add(this.lbOperator);
            this.pnlFirstRemoteHead.Controls.Add(this.lbOpenSpeak);
            this.pnlFirstRemoteHead.Controls.Add(this.lbOpenVideo);
            this.pnlFirstRemoteHead.Controls.Add(this.lbNicknameDis);
            this.pnlFirstRemoteHead.Location = new System.Drawing.Point(10, 782);
            this.pnlFirstRemoteHead.Name = "pnlFirstRemoteHead";
            this.pnlFirstRemoteHead.Size = new System.Drawing.Size(266, 160);
            this.pnlFirstRemoteHead.TabIndex = 37;
            this.pnlFirstRemoteHead.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pnlFirstRemoteHead_MouseClick);
            this.pnlFirstRemoteHead.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pnlRemoteHead_MouseDoubleClick);
            // 
            // lbRaiseHands
            // 
            this.lbRaiseHands.AutoSize = true;
            this.lbRaiseHands.BackColor = System.Drawing.Color.Transparent;
            this.lbRaiseHands.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.lbRaiseHands.ForeColor = System.Drawing.Color.FromArgb(0, 160, 233);
            this.lbRaiseHands.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbRaiseHands.Location = new System.Drawing.Point(173, 89);
            this.lbRaiseHands.Name = "lbRaiseHands";
            this.lbRaiseHands.Size = new System.Drawing.Size(37, 20);
            this.lbRaiseHands.TabIndex = 4;
            this.lbRaiseHands.Text = "举手";
            this.lbRaiseHands.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbRaiseHands.Visible = false;
            this.lbRaiseHands.Click += new System.EventHandler(this.raiseHandsClick);
            this.lbRaiseHands.MouseEnter += new System.EventHandler(this.lbRaiseHands_MouseEnter);
            this.lbRaiseHands.MouseLeave += new System.EventHandler(this.lbRaiseHands_MouseLeave);
            // 
            // lbOperator
            // 
            this.lbOperator.BackColor = System.Drawing.Color.Transparent;
            this.lbOperator.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.lbOperator.ForeColor = System.Drawing.Color.FromArgb(0, 160, 233);
            this.lbOperator.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbOperator.Location = new System.Drawing.Point(128, 89);
            this.lbOperator.Name = "lbOperator";
            this.lbOperator.Size = new System.Drawing.Size(38, 21);
            this.lbOperator.TabIndex = 3;
            this.lbOperator.Text = "操作";
            this.lbOperator.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbOperator.Visible = false;
            // 
            // lbOpenSpeak
            // 
            this.lbOpenSpeak.BackColor = System.Drawing.Color.Transparent;
            this.lbOpenSpeak.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.lbOpenSpeak.ForeColor = System.Drawing.Color.FromArgb(0, 160, 233);
            this.lbOpenSpeak.Image = global::LanriLor.Properties.Resources.Video_NoSelecte;
            this.lbOpenSpeak.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbOpenSpeak.Location = new System.Drawing.Point(66, 89);
            this.lbOpenSpeak.Name = "lbOpenSpeak";
            this.lbOpenSpeak.Size = new System.Drawing.Size(55, 21);
            this.lbOpenSpeak.TabIndex = 2;
            this.lbOpenSpeak.Text = "语音";
            this.lbOpenSpeak.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbOpenSpeak.Visible = false;
            this.lbOpenSpeak.Click += new System.EventHandler(this.remoteOpenSpeakClick);
            // 
            // lbOpenVideo
            // 
            this.lbOpenVideo.BackColor = System.Drawing.Color.Transparent;
            this.lbOpenVideo.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.lbOpenVideo.ForeColor = System.Drawing.Color.FromArgb(0, 160, 233);
            this.lbOpenVideo.Image = global::LanriLor.Properties.Resources.Video_Selected;
            this.lbOpenVideo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbOpenVideo.Location = new System.Drawing.Point(5, 89);
            this.lbOpenVideo.Name = "lbOpenVideo";
            this.lbOpenVideo.Size = new System.Drawing.Size(55, 21);
            this.lbOpenVideo.TabIndex = 1;
            this.lbOpenVideo.Text = "视频";
            this.lbOpenVideo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbOpenVideo.Visible = false;
            this.lbOpenVideo.Click += new System.EventHandler(this.remoteOpenVideoClick);
            // 
            // lbNicknameDis
            // 
            this.lbNicknameDis.AutoSize = true;
            this.lbNicknameDis.BackColor = System.Drawing.Color.Transparent;
            this.lbNicknameDis.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.lbNicknameDis.ForeColor = System.Drawing.Color.FromArgb(0, 160, 233);
            this.lbNicknameDis.Location = new System.Drawing.Point(9, 9);
            this.lbNicknameDis.Name = "lbNicknameDis";
            this.lbNicknameDis.Size = new System.Drawing.Size(37, 20);
            this.lbNicknameDis.TabIndex = 0;
            this.lbNicknameDis.Text = "昵称";
            this.lbNicknameDis.Visible = false;
            // 
            // btnPushBoard
            // 
            this.btnPushBoard.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnPushBoard.BackgroundImage = global::LanriLor.Properties.Resources.Video_InsertWhiteBoard;
            this.btnPushBoard.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnPushBoard.FlatAppearance.BorderSize = 0;
            this.btnPushBoard.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPushBoard.Font = new System.Drawing.Font("微软雅黑", 11.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.btnPushBoard.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnPushBoard.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPushBoard.Location = new System.Drawing.Point(5, 214);
            this.btnPushBoard.Name = "btnPushBoard";
            this.btnPushBoard.Size = new System.Drawing.Size(106, 29);
            this.btnPushBoard.TabIndex = 38;
            this.btnPushBoard.Text = "插入白板";
            this.btnPushBoard.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnPushBoard.UseVisualStyleBackColor = false;
            this.btnPushBoard.Visible = false;
            this.btnPushBoard.Click += new System.EventHandler(this.btnPushBoard_Click);
            // 
            // btnChooseCourseware
            // 
            this.btnChooseCourseware.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnChooseCourseware.BackgroundImage = global::LanriLor.Properties.Resources.Video_UploadIcon;
            this.btnChooseCourseware.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnChooseCourseware.FlatAppearance.BorderSize = 0;
            this.btnChooseCourseware.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnChooseCourseware.Font = new System.Drawing.Font("微软雅黑", 11.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.btnChooseCourseware.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnChooseCourseware.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnChooseCourseware.Location = new System.Drawing.Point(179, 214);
            this.btnChooseCourseware.Name = "btnChooseCourseware";
            this.btnChooseCourseware.Size = new System.Drawing.Size(106, 29);
            this.btnChooseCourseware.TabIndex = 39;
            this.btnChooseCourseware.Text = "选择课件";
            this.btnChooseCourseware.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnChooseCourseware.UseVisualStyleBackColor = true;
            this.btnChooseCourseware.Visible = false;
            this.btnChooseCourseware.Click += new System.EventHandler(this.btnChooseCourseware_Click);
            // 
            // btnLeft
            // 
            this.btnLeft.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnLeft.BackgroundImage = global::LanriLor.Properties.Resources.Video_LeftShift1;
            this.btnLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnLeft.FlatAppearance.BorderSize = 0;
            this.btnLeft.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLeft.Location = new System.Drawing.Point(286, 486);
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.Size = new System.Drawing.Size(12, 19);
            this.btnLeft.TabIndex = 41;
            this.btnLeft.UseVisualStyleBackColor = false;
            this.btnLeft.Click += new System.EventHandler(this.btnLeft_Click);
            // 
            // lbDownPrompt
            // 
            this.lbDownPrompt.BackColor = System.Drawing.Color.Transparent;
            this.lbDownPrompt.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.lbDownPrompt.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.lbDownPrompt.Location = new System.Drawing.Point(3, 254);
            this.lbDownPrompt.Name = "lbDownPrompt";
            this.lbDownPrompt.Size = new System.Drawing.Size(75, 29);
            this.lbDownPrompt.TabIndex = 133;
            this.lbDownPrompt.Text = "正在下载";
            this.lbDownPrompt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbDownPrompt.Visible = false;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(81, 254);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(195, 29);
            this.progressBar.TabIndex = 134;
            this.progressBar.Visible = false;
            // 
            // pnlLeft
            // 
            this.pnlLeft.BackgroundImage = global::LanriLor.Properties.Resources.Video_LeftBack;
            this.pnlLeft.Controls.Add(this.btnSharingMouse);
            this.pnlLeft.Controls.Add(this.progressBar);
            this.pnlLeft.Controls.Add(this.lbDownPrompt);
            this.pnlLeft.Controls.Add(this.btnLeft);
            this.pnlLeft.Controls.Add(this.btnChooseCourseware);
            this.pnlLeft.Controls.Add(this.btnPushBoard);
            this.pnlLeft.Controls.Add(this.pnlFirstRemoteHead);
            this.pnlLeft.Controls.Add(this.lbRemoteHead);
            this.pnlLeft.Controls.Add(this.pnlRemoteDesk);
            this.pnlLeft.Controls.Add(this.lbRemoteDesk);
            this.pnlLeft.Controls.Add(this.pnlWhiteBoard);
            this.pnlLeft.Controls.Add(this.lbWhiteBoard);
            this.pnlLeft.Controls.Add(this.lbPPT);
            this.pnlLeft.Controls.Add(this.pnlPPT);
            this.pnlLeft.Location = new System.Drawing.Point(0, 80);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(309, 960);
            this.pnlLeft.TabIndex = 29;
            this.pnlLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FrmClassroom_MouseDown);
            // 
            // btnSharingMouse
            // 
            this.btnSharingMouse.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnSharingMouse.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnSharingMouse.FlatAppearance.BorderSize = 0;
            this.btnSharingMouse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSharingMouse.Font = new System.Drawing.Font("微软雅黑", 11.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.btnSharingMouse.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.btnSharingMouse.Location = new System.Drawing.Point(110, 214);
            this.btnSharingMouse.Name = "btnSharingMouse";
            this.btnSharingMouse.Size = new System.Drawing.Size(63, 29);
            this.btnSharingMouse.TabIndex = 135;
            this.btnSharingMouse.Text = "教鞭";
            this.btnSharingMouse.UseVisualStyleBackColor = true;
            this.btnSharingMouse.Visible = false;
            this.btnSharingMouse.Click += new System.EventHandler(this.btnSharingMouse_Click);
            // 
            // pnlRemoteDesk
            // 
            this.pnlRemoteDesk.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.pnlRemoteDesk.BackgroundImage = global::LanriLor.Properties.Resources.Video_NotVideo;
            this.pnlRemoteDesk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pnlRemoteDesk.Location = new System.Drawing.Point(10, 552);
            this.pnlRemoteDesk.Margin = new System.Windows.Forms.Padding(1);
            this.pnlRemoteDesk.Name = "pnlRemoteDesk";
            this.pnlRemoteDesk.Size = new System.Drawing.Size(266, 160);
            this.pnlRemoteDesk.TabIndex = 35;
            this.pnlRemoteDesk.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pnlRemoteDesk_MouseDoubleClick);
            // 
            // plScreencap_bg
            // 
            this.plScreencap_bg.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.plScreencap_bg.BackgroundImage = global::LanriLor.Properties.Resources.Video_screencap_bg;
            this.plScreencap_bg.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.plScreencap_bg.Controls.Add(this.lbScreencapStop);
            this.plScreencap_bg.Controls.Add(this.lbScreencapPause);
            this.plScreencap_bg.Controls.Add(this.lbScreencapTime);
            this.plScreencap_bg.Controls.Add(this.pbRedPoint);
            this.plScreencap_bg.Location = new System.Drawing.Point(1200, 0);
            this.plScreencap_bg.Margin = new System.Windows.Forms.Padding(1);
            this.plScreencap_bg.Name = "plScreencap_bg";
            this.plScreencap_bg.Size = new System.Drawing.Size(405, 53);
            this.plScreencap_bg.TabIndex = 9;
            this.plScreencap_bg.Visible = false;
            // 
            // lbScreencapStop
            // 
            this.lbScreencapStop.BackColor = System.Drawing.Color.Transparent;
            this.lbScreencapStop.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbScreencapStop.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.lbScreencapStop.ForeColor = System.Drawing.Color.FromArgb(229, 229, 229);
            this.lbScreencapStop.Image = global::LanriLor.Properties.Resources.Video_screencap3;
            this.lbScreencapStop.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lbScreencapStop.Location = new System.Drawing.Point(294, 8);
            this.lbScreencapStop.Name = "lbScreencapStop";
            this.lbScreencapStop.Size = new System.Drawing.Size(96, 21);
            this.lbScreencapStop.TabIndex = 70;
            this.lbScreencapStop.Text = "停止录制";
            this.lbScreencapStop.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbScreencapStop.Click += new System.EventHandler(this.lbScreencapStop_Click);
            // 
            // lbScreencapPause
            // 
            this.lbScreencapPause.BackColor = System.Drawing.Color.Transparent;
            this.lbScreencapPause.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbScreencapPause.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.lbScreencapPause.ForeColor = System.Drawing.Color.FromArgb(229, 229, 229);
            this.lbScreencapPause.Image = global::LanriLor.Properties.Resources.Video_screencap4;
            this.lbScreencapPause.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lbScreencapPause.Location = new System.Drawing.Point(163, 8);
            this.lbScreencapPause.Name = "lbScreencapPause";
            this.lbScreencapPause.Size = new System.Drawing.Size(96, 21);
            this.lbScreencapPause.TabIndex = 69;
            this.lbScreencapPause.Text = "暂停录制";
            this.lbScreencapPause.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbScreencapPause.Click += new System.EventHandler(this.lbScreencapPause_Click);
            // 
            // lbScreencapTime
            // 
            this.lbScreencapTime.AutoSize = true;
            this.lbScreencapTime.BackColor = System.Drawing.Color.Transparent;
            this.lbScreencapTime.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.lbScreencapTime.ForeColor = System.Drawing.Color.FromArgb(229, 229, 229);
            this.lbScreencapTime.Location = new System.Drawing.Point(37, 8);
            this.lbScreencapTime.Name = "lbScreencapTime";
            this.lbScreencapTime.Size = new System.Drawing.Size(96, 21);
            this.lbScreencapTime.TabIndex = 68;
            this.lbScreencapTime.Text = "00：00：00";
            // 
            // pbRedPoint
            // 
            this.pbRedPoint.BackColor = System.Drawing.Color.Transparent;
            this.pbRedPoint.BackgroundImage = global::LanriLor.Properties.Resources.Video_screencap5;
            this.pbRedPoint.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbRedPoint.Location = new System.Drawing.Point(12, 10);
            this.pbRedPoint.Name = "pbRedPoint";
            this.pbRedPoint.Size = new System.Drawing.Size(22, 18);
            this.pbRedPoint.TabIndex = 67;
            this.pbRedPoint.TabStop = false;
            // 
            // btnSeeStudentDesk
            // 
            this.btnSeeStudentDesk.BackColor = System.Drawing.Color.LightGray;
            this.btnSeeStudentDesk.FlatAppearance.BorderSize = 0;
            this.btnSeeStudentDesk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSeeStudentDesk.Location = new System.Drawing.Point(1101, 45);
            this.btnSeeStudentDesk.Name = "btnSeeStudentDesk";
            this.btnSeeStudentDesk.Size = new System.Drawing.Size(95, 23);
            this.btnSeeStudentDesk.TabIndex = 76;
            this.btnSeeStudentDesk.Text = "师生互看模式";
            this.btnSeeStudentDesk.UseVisualStyleBackColor = false;
            this.btnSeeStudentDesk.Visible = false;
            this.btnSeeStudentDesk.Click += new System.EventHandler(this.btnSeeStudentDesk_Click);
            // 
            // btnChooseVideoQuality
            // 
            this.btnChooseVideoQuality.BackColor = System.Drawing.Color.FromArgb(0, 160, 233);
            this.btnChooseVideoQuality.FlatAppearance.BorderSize = 0;
            this.btnChooseVideoQuality.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnChooseVideoQuality.Font = new System.Drawing.Font("微软雅黑", 11.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel,
        ((byte)(134)));
            this.btnChooseVideoQuality.ForeColor = System.Drawing.Color.White;
            this.btnChooseVideoQuality.Location = new System.Drawing.Point(931, 96);
            this.btnChooseVideoQuality.Name = "btnChooseVideoQuality";
            this.btnChooseVideoQuality.Size = new System.Drawing.Size(92, 23);
            this.btnChooseVideoQuality.TabIndex = 77;
            this.btnChooseVideoQuality.Text = "选择视频品质";
            this.btnChooseVideoQuality.UseVisualStyleBackColor = false;
            this.btnChooseVideoQuality.Visible = false;
            this.btnChooseVideoQuality.Click += new System.EventHandler(this.btnChooseVideoQuality_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 3000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // lbWifi
            // 
            this.lbWifi.BackColor = System.Drawing.Color.Transparent;
            this.lbWifi.Image = global::LanriLor.Properties.Resources.FrmClassroom_wifi_1;
            this.lbWifi.Location = new System.Drawing.Point(1795, 19);
            this.lbWifi.Name = "lbWifi";
            this.lbWifi.Size = new System.Drawing.Size(28, 21);
            this.lbWifi.TabIndex = 78;
            this.lbWifi.Visible = false;
            // 
            // timer2
            // 
            this.timer2.Interval = 1500;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // myWebService2
            // 
            this.myWebService2.Credentials = null;
            this.myWebService2.Url = "http://203.0.113.10:8082/MyWebService.asmx";
            this.myWebService2.UseDefaultCredentials = false;
            // 
            // TimerPatrol
            // 
            this.TimerPatrol.Interval = 15000;
            this.TimerPatrol.Tick += new System.EventHandler(this.TimerPatrol_Tick);
            // 
            // pnlControl
            // 
            this.pnlControl.BackColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.pnlControl.Controls.Add(this.lbControl);
            this.pnlControl.Location = new System.Drawing.Point(1329, 62);
            this.pnlControl.Name = "pnlControl";
            this.pnlControl.Size = new System.Drawing.Size(95, 30);
            this.pnlControl.TabIndex = 59;
            this.pnlControl.Visible = false;
            // 
            // lbControl
            // 
            this.lbControl.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.lbControl.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.lbControl.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbControl.Image = global::LanriLor.Properties.Resources.Video_ChangeControl1;
            this.lbControl.Location = new System.Drawing.Point(-1, -3);
            this.lbControl.Name = "lbControl";
            this.lbControl.Size = new System.Drawing.Size(96, 36);
            this.lbControl.TabIndex = 19;
            this.lbControl.Text = "交出控制权";
            this.lbControl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbControl.Click += new System.EventHandler(this.lbHandOverControl_Click);
            this.lbControl.MouseEnter += new System.EventHandler(this.lbHandOverControl_MouseEnter);
            this.lbControl.MouseLeave += new System.EventHandler(this.lbHandOverControl_MouseLeave);
            // 
            // btnControl
            // 
            this.btnControl.BackColor = System.Drawing.Color.FromArgb(44, 46, 52);
            this.btnControl.BackgroundImage = global::LanriLor.Properties.Resources.Video_Control1;
            this.btnControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnControl.FlatAppearance.BorderSize = 0;
            this.btnControl.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnControl.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.btnControl.ForeColor = System.Drawing.Color.FromArgb(0, 160, 233);
            this.btnControl.Location = new System.Drawing.Point(1327, 92);
            this.btnControl.Name = "btnControl";
            this.btnControl.Size = new System.Drawing.Size(118, 28);
            this.btnControl.TabIndex = 54;
            this.btnControl.Text = "回收控制权";
            this.btnControl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnControl.UseVisualStyleBackColor = false;
            this.btnControl.Visible = false;
            this.btnControl.Click += new System.EventHandler(this.btnControl_Click);
            this.btnControl.MouseEnter += new System.EventHandler(this.btnControl_MouseEnter);
            this.btnControl.MouseLeave += new System.EventHandler(this.btnControl_MouseLeave);
            // 
            // TimerSelectHeadImage
            // 
            this.TimerSelectHeadImage.Interval = 500;
            this.TimerSelectHeadImage.Tick += new System.EventHandler(this.TimerSelectHeadImage_Tick);
            // 
            // btnAnswerModel
            // 
            this.btnAnswerModel.BackColor = System.Drawing.Color.LightGray;
            this.btnAnswerModel.FlatAppearance.BorderSize = 0;
            this.btnAnswerModel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAnswerModel.Location = new System.Drawing.Point(1036, 96);
            this.btnAnswerModel.Name = "btnAnswerModel";
            this.btnAnswerModel.Size = new System.Drawing.Size(75, 23);
            this.btnAnswerModel.TabIndex = 102;
            this.btnAnswerModel.Text = "答题模式";
            this.btnAnswerModel.UseVisualStyleBackColor = false;
            this.btnAnswerModel.Visible = false;
            this.btnAnswerModel.Click += new System.EventHandler(this.btnAnswerModel_Click);
            // 
            // lbHelp
            // 
            this.lbHelp.BackColor = System.Drawing.Color.Transparent;
            this.lbHelp.Image = global::LanriLor.Properties.Resources.FrmClassroom_help;
            this.lbHelp.Location = new System.Drawing.Point(1756, 18);
            this.lbHelp.Name = "lbHelp";
            this.lbHelp.Size = new System.Drawing.Size(23, 24);
            this.lbHelp.TabIndex = 103;
            this.lbHelp.Click += new System.EventHandler(this.lbHelp_Click);
            // 
            // StopVideoBcakWork
            // 
            this.StopVideoBcakWork.WorkerReportsProgress = true;
            this.StopVideoBcakWork.DoWork += new System.ComponentModel.DoWorkEventHandler(this.StopVideoBcakWork_DoWork);
            this.StopVideoBcakWork.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.StopVideoBcakWork_ProgressChanged);
            this.StopVideoBcakWork.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.StopVideoBcakWork_RunWorkerCompleted);
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(134)));
            this.label3.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
            this.label3.Location = new System.Drawing.Point(318, 31);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(134, 29);
            this.label3.TabIndex = 134;
            this.label3.Text = "正在下载视频.......";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label3.Visible = false;
            // 
            // FrmClassroom
            // 
            this.AcceptButton = this.btnSendChat;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::LanriLor.Properties.Resources.Video_BackGround;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(MAXWIDTH, MAXHEIGHT);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lbHelp);
            this.Controls.Add(this.btnAnswerModel);
            this.Controls.Add(this.lbWifi);
            this.Controls.Add(this.btnChooseVideoQuality);
            this.Controls.Add(this.btnSeeStudentDesk);
            this.Controls.Add(this.plScreencap_bg);
            this.Controls.Add(this.btnControl);
            this.Controls.Add(this.btnscreencap);
            this.Controls.Add(this.lbLocalName);
            this.Controls.Add(this.pnlButtom);
            this.Controls.Add(this.pbLogo);
            this.Controls.Add(this.pbTime);
            this.Controls.Add(this.pbEnlarge);
            this.Controls.Add(this.pbEye);
            this.Controls.Add(this.pbUser);
            this.Controls.Add(this.pnlControl);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnMinimize);
            this.Controls.Add(this.btnClassIsOver);
            this.Controls.Add(this.btnNotSynchronous);
            this.Controls.Add(this.btnSynchronous);
            this.Controls.Add(this.lbVisitorCount);
            this.Controls.Add(this.lbTeacherName);
            this.Controls.Add(this.lbTime);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.lbCourseName);
            this.Controls.Add(this.pbTeacherCourse);
            this.Controls.Add(this.pnlRight);
            this.Controls.Add(this.pnlLeft);
            this.Controls.Add(this.pnlLocalDesk);
            this.Controls.Add(this.lbLocalDesk);
            this.Controls.Add(this.btnPhotograph);
            this.Controls.Add(this.btnHandOverControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(1);
            this.Name = "FrmClassroom";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Classroom";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Classroom_FormClosed);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FrmClassroom_KeyPress);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FrmClassroom_MouseDown);
            this.pnlWhiteBoard.ResumeLayout(false);
            this.pnlPPT.ResumeLayout(false);
            this.pnlRight.ResumeLayout(false);
            this.pnlRight.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbTeacherCourse)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabPicture.ResumeLayout(false);
            this.tabVideo.ResumeLayout(false);
            this.pnlVideoControl.ResumeLayout(false);
            this.pnlVideo.ResumeLayout(false);
            this.pnlVideo.PerformLayout();
            this.tabOther.ResumeLayout(false);
            this.pnlLeaveUser.ResumeLayout(false);
            this.pnlLeaveUser.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbEye)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbEnlarge)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
            this.pnlButtom.ResumeLayout(false);
            this.pnlFirstRemoteHead.ResumeLayout(false);
            this.pnlFirstRemoteHead.PerformLayout();
            this.pnlLeft.ResumeLayout(false);
            this.pnlLeft.PerformLayout();
            this.plScreencap_bg.ResumeLayout(false);
            this.plScreencap_bg.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbRedPoint)).EndInit();
            this.pnlControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
