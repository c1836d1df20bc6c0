/*
 * Runs a classroom window that hosts AnyChat video surfaces, a screen-recording indicator and one
 * video panel per remote user, each with overlay labels for video, voice, operate and raise-hands.
 * The constructor creates the designer controls first, then prepares the drawing panels, blocks
 * system sleep and builds the recording timers. CreateRemoteControl builds each user's panel and
 * stores its labels in _allRemoteUserControl under that panel. Host and raise-hand requests,
 * identified by AnyChat id, are matched against _notActiveRemoteUserList, change the user's flags
 * and move the user toward the front or back of the display strip. A single pair of allow and
 * refuse labels is shared by every panel and moved to whichever panel's operate label was clicked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net.Cache;

using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using ANYCHATAPI;

using LanriLor.Model;
using LanriLor.UI.Common;
using LanriLor.UI.Student;
using LanriLor.UI.Teacher;
using LanriLor.Utility;
using LanriLor.WhiteBoard;

using GallaVex;

using LanriLor;

using LanriLor.WebReference;


using OMCS.Passive.WhiteBoard;

using System.Net.NetworkInformation;

namespace LanriLor.UI.Common
{
    /// <summary>
    /// 教学课堂类 
    /// </summary>
    public partial class FrmClassroom : Form
    {
        #region 字段
        /// <summary>
        /// A栏展示视频个数
        /// </summary>
        private const int DISPLAYREMOTECOUNT = 6;
        /// <summary>
        /// 展示图片个数
        /// </summary>
        private const int DISPLAYIMAGE = 6;
        /// <summary>
        /// 标准高度
        /// </summary>
        private const int STANDARDHEIGHT = 720;
        /// <summary>
        /// 标准宽度
        /// </summary>
        private const int STANDARDWIDTH = 1280;
        /// <summary>
        /// 最大高度
        /// </summary>
        private const int MAXHEIGHT = 1040;
        /// <summary>
        /// 最大宽度
        /// </summary>
        private const int MAXWIDTH = 1920;
        /// <summary>
        /// 最小高度
        /// </summary>
        private const int MINHEIGHT = 117;
        /// <summary>
        /// 最小宽度
        /// </summary>
        private const int MINWIDTH = 207;
        /// <summary>
        /// A栏控件间隔
        /// </summary>
        private const int INTERVAL = 211;
        /// <summary>
        /// 关闭窗口消息
        /// </summary>
        private const int WM_CLOSE = 16;

        /// <summary>
        /// 配置文件信息
        /// </summary>
        private LanriLor.Utility.ConfigUtility.ConfigData _configData;
        /// <summary>
        /// 本教室窗口
        /// </summary>
        public static FrmClassroom mainFrm = null;
        /// <summary>
        /// A栏控件更正后的布局
        /// </summary>
        private Dictionary<Control, ControlLayout> _controlSourceLayoutList = new Dictionary<Control, ControlLayout>();

        /// <summary>
        /// 本地用户信息
        /// </summary>
        private User _localUser = new User();

        /// <summary>
        /// 当前活跃学生
        /// </summary>
        private RemoteUser _activeStudentUser = null;

        /// <summary>
        /// A栏远程学生父控件历史活跃Panel
        /// </summary>
        private Panel _pnlRemoteHead = null;

        /// <summary>
        /// 离开教室的学生
        /// </summary>
        private Dictionary<int, string> _leaveUser = new Dictionary<int, string>();

        /// <summary>
        /// 师生用户信息
        /// </summary>
        private TeacherAndStudentUser _teacherAndStudentUser = null;

        /// <summary>
        /// 当前教室窗口子窗口显示情况
        /// </summary>
        private Dictionary<Control, bool> _formControlVisibleList = new Dictionary<Control, bool>();

        /// <summary>
        /// 师生父控件Panel，远程音视频控制子控件
        /// </summary>
        private Dictionary<Panel, RemoteControl> _allRemoteUserControl = new Dictionary<Panel, RemoteControl>();

        /// <summary>
        /// 教师课堂相关信息
        /// </summary>
        private Model.TeacherCourse _teacherCourse = new Model.TeacherCourse();

        /// <summary>
        /// 与Web相关操作对象
        /// </summary>
        private RoomWebRequest _webRequest = new RoomWebRequest();

        /// <summary>
        /// 和课程心跳
        /// </summary>
        private System.Timers.Timer _heartbeat;

        /// <summary>
        /// 确定对学生删除操作的label
        /// </summary>
        private Label _lbOpereatorYes;

        /// <summary>
        /// 取消对学生删除操作的label
        /// </summary>
        private Label _lbOpereatorNo;

        /// <summary>
        /// 多线程锁
        /// </summary>
        private object lockObj = new object();

        /// <summary>
        /// 按钮鼠标离开类
        /// </summary>
        private ButtonMouseLeave _buttonMouseLeave = new ButtonMouseLeave();

        /// <summary>
        /// 用于画图类
        /// </summary>
        private Count _count = new Count();

        /// <summary>
        /// 图片恢复类
        /// </summary>
        private Recovery _recovery = new Recovery();

        /// <summary>
        /// 配置文件类
        /// </summary>
        private IniFile iniFile;

        /// <summary>
        /// 本教室状态信息
        /// </summary>
        private UserState _userState = new UserState();

        private System.Timers.Timer _classOverRemind;
        private LanriLor.UI.Teacher.FrmQuestion _frmQuestion;
        private LanriLor.UI.Teacher.FrmQuestionResult _frmQuestionResult;
        private LanriLor.UI.Student.FrmChooseAnswer _frmChooseAnswer;
        private LanriLor.UI.Student.FrmRankingPublish _frmRankingPublish;
        private int _correctAns;
        private int _countDown;
        private static System.Windows.Forms.Timer _questionTimer;
        private RemoteUser _currentStudent;
        private RemoteUser _lastStudent;
        private JSONPacket _json;
        private Panel _mainPanel;
        private Label _mainLabel;
        private bool _isStartPatrol;
        private PictureBox _pbSelectHeadImage;
        private Image _myImg;
        private List<string> _delectPicList;
        private GallaVex.Screencap _screencap;
        /// <summary>
        /// Static, so each new FrmClassroom replaces the timer that an earlier instance created;
        /// both recording timers are assigned in the constructor.
        /// </summary>
        public static System.Windows.Forms.Timer timerScreencap4RedPoint;
        public static System.Windows.Forms.Timer timerScreencap4Time;
        private bool isClassOver;
        private bool isHeadCameraChange;
        private bool isDeskCameraChange;
        public FrmHelp _frmHelp;
        private bool _isShare;
        private bool isPause;
        private bool isMute;
        private FrmWaitting _frmwatting;

        /// <summary>
        /// Users currently shown in the A strip. ApplyHost counts how many of them are raising
        /// hands or operating, and the cancel methods check membership here before moving a user
        /// back.
        /// </summary>
        private List<RemoteUser> _displayRemoteUserList = new List<RemoteUser>();
        /// <summary>
        /// The list that ApplyHost, CancelHost and CancelRaiseHands search by AnyChatId; a request
        /// from an id not found here is dropped without a reply.
        /// </summary>
        private List<RemoteUser> _notActiveRemoteUserList = new List<RemoteUser>();
        private List<UserHeadImage> _userHeadImageList = new List<UserHeadImage>();
        private List<PictureBox> _browseImageList = new List<PictureBox>();
        private List<int> _repeatList = new List<int>();
        private LanriLor.Utility.UtilVideoFile downVideo = new LanriLor.Utility.UtilVideoFile();
        private List<JSONAnswer> _answerResult = new List<JSONAnswer>();
        private List<RemoteUser> _allRemoteUserList = new List<RemoteUser>();
        /// <summary>
        /// Starts at 1 rather than 0.
        /// </summary>
        private int _currentPatrolIndex = 1;
        private PictureBox _mousepic = new PictureBox();
        private bool isOpenMic = true;
        private int tempVol = 100;
        #endregion

        #region 界面控件
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnPhotograph;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.Label lbPPT;
        private System.Windows.Forms.Panel pnlRight;
        private System.Windows.Forms.Button btnSendChat;
        private System.Windows.Forms.RichTextBox tbInputBox;
        private System.Windows.Forms.RichTextBox tbChatBox;
        private System.Windows.Forms.Label lbWhiteBoard;
        private System.Windows.Forms.Panel pnlWhiteBoard;
        private System.Windows.Forms.Label lbLocalHead;
        private System.Windows.Forms.Panel pnlLocalHead;
        private System.Windows.Forms.Button btnApplyHost;
        private System.Windows.Forms.Button btnApplySpeak;
        private System.Windows.Forms.Label lbLocalDesk;
        private System.Windows.Forms.Panel pnlLocalDesk;
        private System.Windows.Forms.Panel btnPriorPPT;
        private System.Windows.Forms.Panel btnNextPPT;
        private System.Windows.Forms.PictureBox pbTeacherCourse;
        private System.Windows.Forms.Label lbCourseName;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPicture;
        private System.Windows.Forms.TabPage tabVideo;
        private System.Windows.Forms.TabPage tabChat;
        private System.Windows.Forms.TabPage pnlVideoControl;
        private System.Windows.Forms.TabPage tabOther;
        private System.Windows.Forms.Label lbTime;
        private System.Windows.Forms.Label lbTeacherName;
        private System.Windows.Forms.Label lbVisitorCount;
        private System.Windows.Forms.Button btnSynchronous;
        private System.Windows.Forms.Button btnNotSynchronous;
        private System.Windows.Forms.Button btnClassIsOver;
        private System.Windows.Forms.Button btnMinimize;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnChat;
        private System.Windows.Forms.Button btnMember;
        private System.Windows.Forms.Panel pnlUserHeadImage;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnRight;
        private System.Windows.Forms.Panel pnlImageList;
        private System.Windows.Forms.PictureBox pbUser;
        private System.Windows.Forms.PictureBox pbEye;
        private System.Windows.Forms.PictureBox pbEnlarge;
        private System.Windows.Forms.PictureBox pbTime;
        private System.Windows.Forms.PictureBox pbLogo;
        private System.Windows.Forms.Button btnNextBatchImage;
        private System.Windows.Forms.Button btnNextOneImage;
        private System.Windows.Forms.Button btnPriorBatchImage;
        private System.Windows.Forms.Button btnPriorOneImage;
        private System.Windows.Forms.Panel pnlButtom;
        private System.Windows.Forms.Button btnImageBrowse;
        private System.Windows.Forms.Button btnVideoBrowse;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel pnlHeadList;
        private System.Windows.Forms.Button btnNextBatchVideo;
        private System.Windows.Forms.Button btnNextOneVideo;
        private System.Windows.Forms.Button btnPriorOneVideo;
        private System.Windows.Forms.Button btnPriorBatchVideo;
        private System.Windows.Forms.Button btnButtom;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.Button btnHandOverControl;
        private System.Windows.Forms.Button btnChooseFolder;
        private System.Windows.Forms.Button btnCancelRaiseHands;
        private System.Windows.Forms.Panel pnlLeaveUser;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnClosePrompt;
        private System.Windows.Forms.Label lbLeaveUser;
        private System.Windows.Forms.OpenFileDialog openWord;
        private System.Windows.Forms.Label lbLocalName;
        private System.Windows.Forms.Button btnscreencap;
        private System.Windows.Forms.Label lbChat;
        private System.Windows.Forms.Label lbRemoteDesk;
        private System.Windows.Forms.Label lbRemoteHead;
        private System.Windows.Forms.Panel pnlFirstRemoteHead;
        private System.Windows.Forms.Label lbRaiseHands;
        private System.Windows.Forms.Label lbOperator;
        private System.Windows.Forms.Label lbOpenSpeak;
        private System.Windows.Forms.Label lbOpenVideo;
        private System.Windows.Forms.Label lbNicknameDis;
        private System.Windows.Forms.Button btnPushBoard;
        private System.Windows.Forms.Button btnChooseCourseware;
        private System.Windows.Forms.Button btnLeft;
        private System.Windows.Forms.Label lbDownPrompt;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Panel pnlLeft;
        private System.Windows.Forms.Panel pnlRemoteDesk;
        private OMCS.Passive.WhiteBoard.WhiteBoardConnector whiteBoardConnector1;
        private System.Windows.Forms.Button btnDeletePic;
        private System.Windows.Forms.Panel plScreencap_bg;
        private System.Windows.Forms.Label lbScreencapTime;
        private System.Windows.Forms.PictureBox pbRedPoint;
        private System.Windows.Forms.Label lbScreencapStop;
        private System.Windows.Forms.Label lbScreencapPause;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button btnSeeStudentDesk;
        private System.Windows.Forms.Button btnChooseVideoQuality;
        private System.Windows.Forms.Timer timer1;
        private LanriLor.WebReference.MyWebService myWebService2;
        private System.Windows.Forms.Label lbWifi;
        private System.Windows.Forms.Timer timer2;
        private System.Windows.Forms.Button btnPrivateVoice;
        private System.Windows.Forms.Button btnAnswerQuestion;
        private System.Windows.Forms.Button btnControlMane;
        private System.Windows.Forms.Label lbPatrol;
        private System.Windows.Forms.Timer TimerPatrol;
        private System.Windows.Forms.Label lbStopPatrol;
        private System.Windows.Forms.Panel pnlControl;
        private System.Windows.Forms.Label lbControl;
        private System.Windows.Forms.Button btnControl;
        private System.Windows.Forms.Timer TimerSelectHeadImage;
        private System.Windows.Forms.Button btnAnswerModel;
        private System.Windows.Forms.Label lbHelp;
        private System.Windows.Forms.Button btnSharingMouse;
        private System.Windows.Forms.Panel pnlVideo;
        private System.Windows.Forms.Button btnPlay;
        private System.Windows.Forms.Label lbCurPosition;
        private System.Windows.Forms.Button btnStop;
        /// <summary>
        /// Public, unlike most designer controls here, so code outside the form can write the
        /// duration text.
        /// </summary>
        public System.Windows.Forms.Label lbduration;
        private MyPlayBar.MusicBar HbarPosition;
        /// <summary>
        /// Public, and prepared three ways in the constructor: as a Direct3D surface, as the player
        /// target and, when the user is not administrative, through InitPnlPPT.
        /// </summary>
        public System.Windows.Forms.Panel pnlPPT;
        private System.Windows.Forms.Button btnVol;
        private System.Windows.Forms.Label lbVol;
        private MyPlayBar.MusicBar VolumeBar;
        private System.Windows.Forms.Label label2;
        private System.ComponentModel.BackgroundWorker StopVideoBcakWork;
        private System.Windows.Forms.Label label3;
        #endregion

        #region 系统函数
        /// <summary>
        /// Win32 SetThreadExecutionState; the constructor combines the System, Display and Continus
        /// flags so that the requested state stays in force for the thread instead of only
        /// resetting the idle timer once.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "SetThreadExecutionState")]
        private static extern uint SetThreadExecutionState(ExecutionFlag flags);
        #endregion

        #region 结构
        /// <summary>
        /// 师生父控件及远程音视频控制对象
        /// </summary>
        private struct RemoteControl
        {
            /// <summary>
            /// The struct copies references to the same six controls a RemoteUser holds, so copying
            /// the struct never duplicates the controls themselves.
            /// </summary>
            public Panel HeadVideo; //师生父控件
            public Label NicknameDis; //昵称
            public Label OpenVideo; //打开视频
            public Label OpenSpeak; //打开语音
            public Label Operator; //操作
            public Label RaiseHands; //举手
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// 教学课堂构造函数
        /// </summary>
        public FrmClassroom()
        {
            #region WhiteBoardManage
            // Whiteboard management is started with the logged-in user's id before any form
            // controls exist.
            LanriLor.WhiteBoard.Manage.Init(LanriLor.Utility.PubUtility.USER.UserId);
            #endregion

            // Must run before the SystemSetting calls, because they take this.Handle and the
            // designer panels; reading Handle here forces the window handle to be created.
            InitializeComponent();
            //anychat初始化
            SystemSetting.Init(this.Handle, this);
            //anychat Direct3D视频绘制控件预配置
            SystemSetting.PreInitD3D(pnlLocalHead);
            //anychat Direct3D桌面绘制控件预配置
            SystemSetting.PreInitD3D(pnlLocalDesk);
            //anychat Direct3D桌面绘制控件预配置
            SystemSetting.PreInitD3D(pnlRemoteDesk);
            //anychat Direct3D桌面绘制控件预配置
            SystemSetting.PreInitD3D(pnlPPT);
            //播放器初始化
            SystemSetting.InitPlayer(pnlPPT);
           
            // Static reference to the most recently constructed classroom window; a second
            // instance overwrites it.
            mainFrm = this;

            //主播状态初始化LocalPanel预配置
            if (_userState.Administrative == false )
            {
                // Only the non-administrative side gets this extra PPT panel setup; the panel was
                // already given Direct3D and player setup above either way.
                SystemSetting.InitPnlPPT(pnlPPT);
            }
            
            //禁用睡眠
            FrmClassroom.SetThreadExecutionState(FrmClassroom.ExecutionFlag.System | FrmClassroom.ExecutionFlag.Display | FrmClassroom.ExecutionFlag.Continus);

            //双缓冲
            this.DoubleBuffered = true;
            // UserPaint, AllPaintingInWmPaint and DoubleBuffer together make the form paint into
            // an off-screen buffer during WM_PAINT only, which reduces flicker when video panels
            // repaint.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);

            ShowMember();
            HideChat();

            // Lets the form see key events before the focused child control does.
            KeyPreview = true;

            #region 录屏
            // Red-point timer at 500 ms: each tick flips the dot's visibility, so it blinks on for
            // half a second and off for half a second.
            timerScreencap4RedPoint = new System.Windows.Forms.Timer();
            timerScreencap4RedPoint.Tick += new EventHandler(timerScreencap4RedPoint_Tick);
            timerScreencap4RedPoint.Interval = 500;
            timerScreencap4RedPoint.Enabled = false;

            // Elapsed-time timer at 1000 ms; both timers are created disabled and do nothing until
            // Enabled is set to true.
            timerScreencap4Time = new System.Windows.Forms.Timer();
            timerScreencap4Time.Tick += new EventHandler(timerScreencap4Time_Tick);
            timerScreencap4Time.Interval = 1000;
            timerScreencap4Time.Enabled = false;
            #endregion

            // The patrol labels take the positions of the two apply buttons, so they sit exactly
            // over them in the toolbar.
            lbPatrol.Location = this.btnApplySpeak.Location;
            lbStopPatrol.Location = this.btnApplyHost.Location;

            // The ini file is read from the application's startup folder, e.g. a program in C:\App
            // uses C:\App\Config.ini.
            string iniPath = Application.StartupPath + "\\Config.ini";
            iniFile = new IniFile(iniPath);

        }
        #endregion

        #region 录屏
        /// <summary>
        /// Adds one second per tick and shows it as hours, minutes and seconds with full-width
        /// colons.
        /// </summary>
        private void timerScreencap4Time_Tick(object sender, EventArgs e)
        {
            // The counter is incremented inside the constructor call; TimeSpan normalises it, e.g.
            // 3725 seconds gives 1 hour, 2 minutes and 5 seconds, shown as 01：02：05.
            TimeSpan timeSpan = new TimeSpan(0, 0, seconds = seconds + 1);
            lbScreencapTime.Text = timeSpan.Hours.ToString("00") + "：" + timeSpan.Minutes.ToString("00") + "：" + timeSpan.Seconds.ToString("00");
        }

        /// <summary>
        /// Besides blinking the dot, the first tick also reveals the recording background panel, so
        /// the indicator appears together with the timer.
        /// </summary>
        private void timerScreencap4RedPoint_Tick(object sender, EventArgs e)
        {
            if (!plScreencap_bg.Visible)
            {
                plScreencap_bg.Visible = true;
            }
            pbRedPoint.Visible = !pbRedPoint.Visible;
        }
        #endregion
        /// <summary>
        /// 教学课堂窗口关闭前，断开anychat连接

        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // The base call runs the Closing handlers first, so any of them can still cancel; the
            // AnyChat teardown below happens only for a close that goes ahead.
            base.OnClosing(e);
            if (e.Cancel == false)
            {
                // Passes IntPtr.Zero as both the callback and user pointer for callback type 19,
                // then blocks the UI thread for 500 ms before the close continues.
                AnyChatCoreSDK.SetCallBack(19, IntPtr.Zero, IntPtr.Zero);
                System.Threading.Thread.Sleep(500);
            }
        }

        #region 创建师生远程音视频控制、初始化主播控制
        /// <summary>
        /// Builds one remote user's video panel with four control labels along its lower edge and a
        /// nickname label at the top-left, stores the controls on the user, and registers them in
        /// _allRemoteUserControl with the new panel as key.
        /// </summary>
        private void CreateRemoteControl(RemoteUser remoteUser)
        {
            // All four bottom labels share y = 89 and height 21. Their x positions are 5, 60, 115
            // and 154: video spans 5 to 55, voice 60 to 110, operate 115 to 149 and raise-hands
            // 154 to 188, leaving 5 pixels between neighbours.
            int DIS_Y = 89;
            int W = 50;
            int H = 21;

            //生成师生父控件
            remoteUser.HeadVideo = new Panel();
            // The Tag lets the panel's click handlers, and labels that reach it through Parent,
            // recover the RemoteUser that owns it.
            remoteUser.HeadVideo.Tag = remoteUser;
            remoteUser.HeadVideo.BackColor = System.Drawing.Color.Black;
            //视频控件拥有背景图片

            remoteUser.HeadVideo.BackgroundImage = Properties.Resources.Video_NotVideo;
            remoteUser.HeadVideo.BackgroundImageLayout = ImageLayout.Stretch;
            // Double-click and single-click on the panel go to separate handlers; the single-click
            // handler hides the shared allow and refuse labels.
            remoteUser.HeadVideo.MouseDoubleClick += new MouseEventHandler(pnlRemoteHead_MouseDoubleClick);
            remoteUser.HeadVideo.MouseClick += new MouseEventHandler(HeadVideo_MouseClick);

            //初始化师生父控件，为视频显示渲染做准备
            SystemSetting.PreInitD3D(remoteUser.HeadVideo);

            //生成师生父控件昵称显示标签

            remoteUser.NicknameDis = new Label();
            remoteUser.NicknameDis.AutoSize = true;
            remoteUser.NicknameDis.Location = new Point(5, 2);
            // Assigning Parent adds the label to the panel's Controls, so it draws over the video
            // area.
            remoteUser.NicknameDis.Parent = remoteUser.HeadVideo;
            remoteUser.NicknameDis.BackColor = Color.FromArgb(0, 160, 233);
            remoteUser.NicknameDis.ForeColor = Color.White;
            remoteUser.NicknameDis.Text = remoteUser.Nickname;
            remoteUser.NicknameDis.Font = lbNicknameDis.Font;

            //生成对学生音视频控制相关标签

            #region 视频控制label
            remoteUser.OpenVideo = new Label();
            // The Tag points to the user so remoteOpenVideoClick can tell which user's video to
            // toggle.
            remoteUser.OpenVideo.Tag = remoteUser;
            remoteUser.OpenVideo.Click +=new EventHandler(remoteOpenVideoClick);
            remoteUser.OpenVideo.AutoSize= false;
            remoteUser.OpenVideo.Text = "视频";
            remoteUser.OpenVideo.ImageAlign = ContentAlignment.MiddleLeft;
            remoteUser.OpenVideo.TextAlign = ContentAlignment.MiddleRight;
            remoteUser.OpenVideo.Location = new Point(5, DIS_Y);
            remoteUser.OpenVideo.Size = new Size(W, H);
            remoteUser.OpenVideo.Parent = remoteUser.HeadVideo;
            remoteUser.OpenVideo.BackColor = Color.FromArgb(0, 160, 233);
            remoteUser.OpenVideo.ForeColor = Color.White;
            remoteUser.OpenVideo.Image = Properties.Resources.Video_Selected;
            // Shown only when the user reports an available head camera; SwitchRemoteControl
            // reapplies this rule when the panel changes owner.
            remoteUser.OpenVideo.Visible = remoteUser.HeadCamerasAvailable;
            
            remoteUser.OpenSpeak = new Label();
            remoteUser.OpenSpeak.Tag = remoteUser;
            remoteUser.OpenSpeak.Click +=new EventHandler(remoteOpenSpeakClick);
            remoteUser.OpenSpeak.AutoSize = false;
            remoteUser.OpenSpeak.Text = "语音";
            remoteUser.OpenSpeak.ImageAlign = ContentAlignment.MiddleLeft;
            remoteUser.OpenSpeak.TextAlign = ContentAlignment.MiddleRight;
            remoteUser.OpenSpeak.Location = new Point(60, DIS_Y);
            remoteUser.OpenSpeak.Size = new Size(W, H);
            remoteUser.OpenSpeak.Parent = remoteUser.HeadVideo;
            remoteUser.OpenSpeak.BackColor = Color.FromArgb(0, 160, 233);
            remoteUser.OpenSpeak.ForeColor = Color.White;
            // Voice starts with the not-selected image while video starts selected.
            remoteUser.OpenSpeak.Image = Properties.Resources.Video_NoSelecte;

            #region 添加主播操作控件
            // The operate label gets no Tag, unlike the other labels; handlers reach its user
            // through Parent.Tag, the panel's Tag.
            remoteUser.Operator = new Label();
            remoteUser.Operator.AutoSize = false;
            // Hidden until the user becomes an operator.
            remoteUser.Operator.Visible = false;
            remoteUser.Operator.TextAlign = ContentAlignment.MiddleCenter;
            remoteUser.Operator.Location = new Point(115, DIS_Y);
            remoteUser.Operator.Size = new Size(34, H);
            remoteUser.Operator.Text = "操作";
            remoteUser.Operator.BackColor = Color.FromArgb(0, 160, 233);
            remoteUser.Operator.ForeColor = Color.White;
            remoteUser.Operator.Parent = remoteUser.HeadVideo;
            // Clicking opens the shared allow and refuse labels over this panel; hovering pauses
            // the form's timer and leaving resumes it.
            remoteUser.Operator.MouseClick +=new MouseEventHandler(Operator_MouseClick);
            remoteUser.Operator.MouseEnter +=new EventHandler(Operator_MouseEnter);
            remoteUser.Operator.MouseLeave +=new EventHandler(Operator_MouseLeave);
            #endregion

            remoteUser.RaiseHands = new Label();
            remoteUser.RaiseHands.Tag = remoteUser;
            remoteUser.RaiseHands.AutoSize = false;
            remoteUser.RaiseHands.TextAlign = ContentAlignment.MiddleCenter;
            remoteUser.RaiseHands.Location = new Point(154, DIS_Y);
            remoteUser.RaiseHands.Size = new Size(34, H);
            remoteUser.RaiseHands.Click += new EventHandler(raiseHandsClick);
            remoteUser.RaiseHands.MouseEnter += new EventHandler(raiseHands_MouseEnter);
            remoteUser.RaiseHands.MouseLeave += new EventHandler(raiseHands_MouseLeave);
            remoteUser.RaiseHands.Text = "举手";
            remoteUser.RaiseHands.BackColor = Color.FromArgb(0, 160, 233);
            remoteUser.RaiseHands.ForeColor = Color.White;
            remoteUser.RaiseHands.Parent = remoteUser.HeadVideo;
            // Hidden until the user raises a hand.
            remoteUser.RaiseHands.Visible = false;
            #endregion

            //制作师生用户远程音视频控制结构对象
            RemoteControl remoteControl = new RemoteControl();
            remoteControl.HeadVideo = remoteUser.HeadVideo;
            remoteControl.NicknameDis = remoteUser.NicknameDis;
            remoteControl.OpenVideo = remoteUser.OpenVideo;
            remoteControl.OpenSpeak = remoteUser.OpenSpeak;
            remoteControl.Operator = remoteUser.Operator;
            remoteControl.RaiseHands = remoteUser.RaiseHands;

            //将此师生音视频控制结构对象添加到字典中


            _allRemoteUserControl.Add(remoteControl.HeadVideo, remoteControl);
        }

        /// <summary>
        /// Leaving the operate label turns the form timer back on.
        /// </summary>
        private void Operator_MouseLeave(object sender, EventArgs e)
        {
            this.timer.Enabled = true;
        }

        /// <summary>
        /// Entering the operate label stops the form timer while the pointer stays over it.
        /// </summary>
        private void Operator_MouseEnter(object sender, EventArgs e)
        {
            this.timer.Enabled = false;
        }

        /// <summary>
        /// 清理操作控件事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void HeadVideo_MouseClick(object sender, MouseEventArgs e)
        {
            // Visitor sessions ignore the click.
            if (this.IsVisitorOperator() == true) return;
            // The shared allow and refuse labels exist only after the first operate click, so both
            // must be checked before hiding them.
            if (this._lbOpereatorNo == null) return;
            if (this._lbOpereatorYes == null) return;
            this._lbOpereatorYes.Visible = false;
            this._lbOpereatorNo.Visible = false;
        }



        /// <summary>
        /// 给主播操作控件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Operator_MouseClick(object sender, MouseEventArgs e)
        {
            // Uses one pair of allow and refuse labels for all panels, created on first use and
            // re-parented on later clicks.
            if (this.IsVisitorOperator() == true) return;

            Label lbOperator = (Label)sender;

            if (this._lbOpereatorYes == null)
            {
                this._lbOpereatorYes = new Label();

                // Allow goes 22 pixels above the operate label and refuse 44 above: with the
                // operate label at y = 89 they land at y = 67 and y = 45, stacked above it.
                this._lbOpereatorYes.Location = new Point(lbOperator.Location.X, lbOperator.Location.Y - 22);
                this._lbOpereatorYes.AutoSize = false;
                this._lbOpereatorYes.Visible = true;
                this._lbOpereatorYes.TextAlign = ContentAlignment.MiddleCenter;
                this._lbOpereatorYes.Size = lbOperator.Size;
                this._lbOpereatorYes.Text = "允许";
                this._lbOpereatorYes.BackColor = lbOperator.BackColor;
                this._lbOpereatorYes.ForeColor = lbOperator.ForeColor;
                this._lbOpereatorYes.Parent = lbOperator.Parent;
                this._lbOpereatorYes.MouseClick += new MouseEventHandler(lbOpereatorYes_MouseClick);
            }
            else
            {
                // Only Parent changes when the label is reused; the stored Location stays correct
                // because every operate label is created at the same point, (115, 89).
                this._lbOpereatorYes.Parent = lbOperator.Parent;
                this._lbOpereatorYes.Visible = true;
            }

            if (this._lbOpereatorNo == null)
            {
                this._lbOpereatorNo = new Label();

                this._lbOpereatorNo.Location = new Point(lbOperator.Location.X, lbOperator.Location.Y - 44);
                this._lbOpereatorNo.AutoSize = false;
                this._lbOpereatorNo.Visible = true;
                this._lbOpereatorNo.TextAlign = ContentAlignment.MiddleCenter;
                this._lbOpereatorNo.Size = lbOperator.Size;
                this._lbOpereatorNo.Text = "拒绝";
                this._lbOpereatorNo.BackColor = lbOperator.BackColor;
                this._lbOpereatorNo.ForeColor = lbOperator.ForeColor;
                this._lbOpereatorNo.Parent = lbOperator.Parent;
                this._lbOpereatorNo.MouseClick += new MouseEventHandler(lbOpereatorNo_MouseClick);
            }
            else
            {
                // Moving the refuse label to the clicked panel also takes it off the panel it was
                // on before.
                this._lbOpereatorNo.Parent = lbOperator.Parent;
                this._lbOpereatorNo.Visible = true;
            }
        }

        /// <summary>
        /// 取消操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void lbOpereatorNo_MouseClick(object sender, MouseEventArgs e)
        {
            if (this.IsVisitorOperator() == true) return;

            // The refuse label's parent is the panel, whose Tag is the RemoteUser set when the
            // panel was built or switched.
            Label lbOperator = (Label)sender;
            RemoteUser remoteUser = (RemoteUser)lbOperator.Parent.Tag;
            remoteUser.IsOperator = false;
            remoteUser.Operator.Visible = false;

            // Sends a CancelHost packet, carrying the local nickname, to the refused user's
            // AnyChat id.
            JSONPacket json = new JSONPacket();
            json.Code = CODE.CancelHost;
            json.Nickname = _localUser.Nickname;
            ZalreVia.SendTextMessage(remoteUser.AnyChatId, json.GetJson());

            // Both shared labels are hidden whichever one was clicked.
            this._lbOpereatorYes.Visible = false;
            this._lbOpereatorNo.Visible = false;

            // A user who is still raising a hand keeps their place in the front group; only users
            // with neither flag are moved back.
            if (remoteUser.IsRaiseHands)
                return;

            this.MoveToBehindLocation(remoteUser);
        }


        /// <summary>
        /// 设置操作者
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void lbOpereatorYes_MouseClick(object sender, MouseEventArgs e)
        {
            // Visitor sessions cannot grant operation.
            if (this.IsVisitorOperator() == true) return;

            // Without control, the hand-over handler runs once before the switch and once after
            // it; with control it runs only after.
            if (this._userState.CanControl == false)
            {
                lbHandOverControl_Click(sender, e);
            }
            // The user comes from the allow label's current parent panel, which is the panel whose
            // operate label was last clicked.
            this.DoubleClickBottomHeadVideo((RemoteUser)_lbOpereatorYes.Parent.Tag);
            lbHandOverControl_Click(sender, e);

            // Both shared labels are hidden after the grant.
            this._lbOpereatorYes.Visible = false;
            this._lbOpereatorNo.Visible = false;
        }
        #endregion

        #region 交换控件，预配置师生音视频控件和主播操作控件
        /// <summary>
        /// 切换RemoteControl 和 RemoteUser 内的控件
        /// </summary>
        /// <param name="remoteUser"></param>
        /// <param name="remoteControls"></param>
        private void SwitchRemoteControl(RemoteUser remoteUser, RemoteControl remoteControls)
        {
            // Hands an existing set of controls to a user, then re-points their Tags so every
            // click handler that reads Tag resolves to this user instead of the previous owner.
            remoteUser.HeadVideo = remoteControls.HeadVideo;

            remoteUser.NicknameDis = remoteControls.NicknameDis;
            remoteUser.OpenVideo = remoteControls.OpenVideo;
            // The operate label is reassigned but its Tag is not set, since its handlers go
            // through the parent panel's Tag.
            remoteUser.Operator = remoteControls.Operator;
            remoteUser.RaiseHands = remoteControls.RaiseHands;
            remoteUser.OpenSpeak = remoteControls.OpenSpeak;
            remoteUser.HeadVideo.Tag = remoteUser;
            remoteUser.OpenVideo.Tag = remoteUser;
            remoteUser.RaiseHands.Tag = remoteUser;
            remoteUser.OpenSpeak.Tag = remoteUser;
            // The nickname and video-label visibility are refreshed for the new owner; every other
            // label keeps its current text and visibility.
            remoteUser.NicknameDis.Text = remoteUser.Nickname;
            remoteUser.OpenVideo.Visible = remoteUser.HeadCamerasAvailable;
            }
        
        #endregion

        #region 将用户视频控件赋值到一个结构中
        /// <summary>
        /// 将用户视频控件赋值到一个结构中
        /// </summary>
        /// <param name="remoteUser"></param>
        /// <returns></returns>
        private RemoteControl GetRemoteControl(RemoteUser remoteUser)
        {
            // Captures the user's control references at the time of the call, producing the struct
            // type that SwitchRemoteControl takes; later changes to the user's fields do not
            // change the returned struct.
            RemoteControl remoteConsistentControl = new RemoteControl();
            remoteConsistentControl.HeadVideo = remoteUser.HeadVideo;
            remoteConsistentControl.NicknameDis = remoteUser.NicknameDis;
            remoteConsistentControl.OpenVideo = remoteUser.OpenVideo;
            remoteConsistentControl.Operator = remoteUser.Operator;
            remoteConsistentControl.RaiseHands = remoteUser.RaiseHands;
            remoteConsistentControl.OpenSpeak = remoteUser.OpenSpeak;
            return remoteConsistentControl;
        }
        #endregion

        #region 主播之间移换操作、收发主播操作信令
        /// <summary>
        /// 请求主播
        /// 找到请求的学生，将学生对象的isOperator属性设置为true
        /// 如果请求主播的用户并未举手的话，则将其安排到A栏前边。
        /// </summary>
        /// <param name="fromAnyChatId"></param>
        private void ApplyHost(int fromAnyChatId)
        {
            // A request from the student who is already active gets no reply and causes no change.
            if (_activeStudentUser != null && _activeStudentUser.AnyChatId == fromAnyChatId)
            {
                return;
            }

            // Counts displayed users who are raising hands or operating. When that count is 6
            // (DISPLAYREMOTECOUNT), the request is answered with HostFail and nothing else
            // changes.
            int displayCount = 0;
            foreach (RemoteUser remoteUser in _displayRemoteUserList)
            {
                if (remoteUser.IsRaiseHands || remoteUser.IsOperator)
                {
                    displayCount++;
                }
            }
            if (displayCount == DISPLAYREMOTECOUNT)
            {
                // The refusal carries the local nickname and goes only to the requesting id.
                JSONPacket json = new JSONPacket();
                json.Code = CODE.HostFail;
                json.Nickname = _localUser.Nickname;
                ZalreVia.SendTextMessage(fromAnyChatId, json.GetJson());
                return;
            }


            RemoteUser remoteUserHost = null;
            foreach (RemoteUser remoteUser in _notActiveRemoteUserList)
            {
                if (remoteUser.AnyChatId == fromAnyChatId)
                {
                    remoteUserHost = remoteUser;
                    break;
                }
            }

            // No reply is sent when the id is not in the not-active list.
            if (remoteUserHost == null)
            {
                return;
            }

            // Computed before IsOperator is set, because afterwards it would always be false. Only
            // a user with neither flag moves to the front; a user already raising hands or
            // operating stays where they are.
            bool isMove = !remoteUserHost.IsRaiseHands && !remoteUserHost.IsOperator;
            remoteUserHost.IsOperator = true;
            // Sets the operate text back, since CancelHost clears it to empty.
            remoteUserHost.Operator.Text = "操作";

            if (isMove)
            {
                this.MoveToFrontLocation(remoteUserHost);
            }
        }

        /// <summary>
        /// 取消主播
        /// </summary>
        /// <param name="fromAnyChatId"></param>
        private void CancelHost(int fromAnyChatId)
        {
            // The administrative side updates the student's flags and layout; the other side only
            // resets its own apply button and shows a notice.
            if (_userState.Administrative == true)
            {
                if (_activeStudentUser != null)
                {
                    // When the cancelling user is the active student, only the flag and text are
                    // cleared and the open message box is closed; no layout change follows.
                    if (_activeStudentUser.AnyChatId == fromAnyChatId)
                    {
                        this._activeStudentUser.IsOperator = false;
                        this._activeStudentUser.Operator.Text = String.Empty;
                        this.KillMessageBox();
                        return;
                    }
                }
               
                // Same lookup as ApplyHost: the user must be in the not-active list, otherwise the
                // request is ignored.
                RemoteUser remoteUserCancel = null;
                foreach (RemoteUser remoteUser in this._notActiveRemoteUserList)
                {
                    if (remoteUser.AnyChatId == fromAnyChatId)
                    {
                        remoteUserCancel = remoteUser;
                        break;
                    }
                }

                //昵称下边的操作的文字为：null
                //将远程用户 操作图片，不显示
                //学员是否显示举手图片，如果举手图片不显示，则调用MoveToBehindLocation（）方法
                if (remoteUserCancel == null)
                {
                    return;
                }

                // A cancel from a user who is not operating is ignored, so repeated cancels have
                // no effect.
                if (remoteUserCancel.IsOperator == false)
                {
                    return;
                }
                remoteUserCancel.IsOperator = false;
                remoteUserCancel.Operator.Text = String.Empty;
                remoteUserCancel.Operator.Visible = false;

                // A user still raising a hand stays in the front group.
                if (remoteUserCancel.IsRaiseHands)
                {
                    return;
                }

                // Only a user who is currently displayed can be moved back.
                if (!this._displayRemoteUserList.Contains(remoteUserCancel))
                {
                    return;
                }

                this.MoveToBehindLocation(remoteUserCancel);
            }
            else
            {
                //将申请主讲按钮的前景色变为蓝色
                this.btnApplyHost.ForeColor = System.Drawing.Color.FromArgb(0, 160, 233);
                //更换申请主讲的背景图片
                this.btnApplyHost.BackgroundImage = global::LanriLor.Properties.Resources.Video_Operator;
                //更换按钮文本为：申请主讲
                this.btnApplyHost.Text = "申请主讲";
                //弹出定时关闭的提示消息框
                PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "你的主讲申请已被拒绝/你已取消申请主讲", "提示", 0, 0, 3000);
                
            }

        }


        /// <summary>
        /// 取消举手
        /// </summary>
        /// <param name="fromAnyChatId"></param>
        private void CancelRaiseHands(int fromAnyChatId)
        {
            // On the administrative side a cancel only has an effect for a user found in the
            // not-active list whose hand is currently raised.
            if (_userState.Administrative == true)
            {
                RemoteUser remoteUserCancel = null;
                foreach (RemoteUser remoteUser in this._notActiveRemoteUserList)
                {
                    if (remoteUser.AnyChatId == fromAnyChatId)
                    {
                        remoteUserCancel = remoteUser;
                        break;
                    }
                }
                if (remoteUserCancel == null)
                {
                    return;
                }

                if (remoteUserCancel.IsRaiseHands == false)
                {
                    return;
                }
                remoteUserCancel.IsRaiseHands = false;
                //将显示举手的label text设置为空 将其visible属性设置为false

                remoteUserCancel.RaiseHands.Text = String.Empty;
                remoteUserCancel.RaiseHands.Visible = false;

                // A user who is still operating keeps their front position.
                if (remoteUserCancel.IsOperator)
                {
                    return;
                }
                if (_displayRemoteUserList.Contains(remoteUserCancel))
                {
                    // Reuses the raise-hands click handler for a displayed user, passing the
                    // user's raise-hands label as sender and null for the event args.
                    raiseHandsClick(remoteUserCancel.RaiseHands, null);
                }
            }
            else
            {
                //将申请发言按钮的前景色设置为蓝色
                this.btnApplySpeak.ForeColor = System.Drawing.Color.FromArgb(0, 160, 233);
                //更换按钮的背景图片
                this.btnApplySpeak.BackgroundImage = global::LanriLor.Properties.Resources.Video_RaiseHands;
                //更换按钮的文本为：申请发言

                this.btnApplySpeak.Text = "申请发言";
                //弹出错误提示消息框
                PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "你的发言申请已被拒绝", "提示", 0, 0, 3000);
            }
        }
        #endregion
    }

    }
