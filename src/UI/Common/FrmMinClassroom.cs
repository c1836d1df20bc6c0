/*
 * Runs the classroom window for teacher and student roles. The constructor prepares the video
 * surfaces and the capture-indicator timers, and keeps the machine awake. CreateRemoteControl
 * builds each remote user's head-video panel with its overlay labels and records that set in
 * _allRemoteUserControl. GetRemoteControl and SwitchRemoteControl hand a set from one RemoteUser
 * to another. The Operator labels open shared allow and reject labels that grant or revoke
 * control, while ApplyHost and CancelHost handle host requests and withdrawals by AnyChatId. These
 * paths share _displayRemoteUserList, _notActiveRemoteUserList, _activeStudentUser and _userState.
 */
namespace LanriLor.UI.Common {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Web;
    using System.Windows.Forms;
    using LanriLor.Model;
    using LanriLor.UI.Student;
    using LanriLor.UI.Teacher;
    using LanriLor.Utility;
    using GallaVex;
    using static LanriLor.Utility.ConfigUtility;
    using LanriLor.WhiteBoard;
    using MyPlayBar;
    using Newtonsoft.Json;
    using Application = System.Windows.Forms.Application;

    public partial class FrmMinClassroom : Form {
        private User _localUser = new User();

        /// <summary>
        /// Limit on displayed remote users who are raising hands or hold the operator role;
        /// ApplyHost replies HostFail once exactly this many are counted.
        /// </summary>
        private const int DISPLAYREMOTECOUNT = 4;
        private const int DISPLAYIMAGE = 4;
        /// <summary>
        /// At 207x117 the minimum size stays close to the 16:9 ratio of the 1280x720 standard size
        /// (1.769 against 1.778).
        /// </summary>
        private const int STANDARDHEIGHT = 720;
        private const int STANDARDWIDTH = 1280;
        private const int MINHEIGHT = 117;
        private const int MINWIDTH = 207;
        private const int INTERVAL = 216;
        private const int BROWSE_COUNT = 4;
        /// <summary>
        /// The standard Windows WM_CLOSE message value.
        /// </summary>
        private const int WM_CLOSE = 0x0010;

        private LanriLor.Utility.ConfigUtility.ConfigData _configData;
        /// <summary>
        /// Set to the instance in its constructor, so a second window replaces the reference to the
        /// first.
        /// </summary>
        public static FrmMinClassroom mainFrm;
        private Dictionary<int, string> _leaveUser = new Dictionary<int, string>();
        private Dictionary<Control, ControlLayout> _controlSourceLayoutList;
        private TeacherCourse _teacherCourse = new TeacherCourse();
        private RemoteUser _activeStudentUser;
        private Panel _pnlRemoteHead;
        private TeacherAndStudentUser _teacherAndStudentUser;
        private Dictionary<Control, bool> _formControlVisibleList;
        /// <summary>
        /// Each head-video panel maps to its set of overlay labels; CreateRemoteControl adds to it,
        /// and it has no initializer here, so it must be created before the first
        /// CreateRemoteControl call.
        /// </summary>
        private Dictionary<Panel, RemoteControl> _allRemoteUserControl;
        private object lockObj = new object();
        private RoomWebRequest _webRequest = new RoomWebRequest();
        private ButtonMouseLeave _buttonMouseLeave = new ButtonMouseLeave();
        private List<int> _repeatList = new List<int>();
        private Count _count = new Count();
        private Recovery _recovery = new Recovery();
        private UserState _userState = new UserState();
        /// <summary>
        /// Remote users whose head panels are in the front display area; ApplyHost counts raised
        /// hands and operators here, and CancelHost only moves users found here.
        /// </summary>
        private List<RemoteUser> _displayRemoteUserList = new List<RemoteUser>();
        /// <summary>
        /// Remote users who are not the active student; ApplyHost and CancelHost look up the
        /// requesting AnyChatId only in this list.
        /// </summary>
        private List<RemoteUser> _notActiveRemoteUserList = new List<RemoteUser>();
        private List<UserHeadImage> _userHeadImageList = new List<UserHeadImage>();
        private List<PictureBox> _browseImageList = new List<PictureBox>();
        private System.Timers.Timer _heartbeat;
        /// <summary>
        /// The allow and reject labels are created once, on the first Operator click, and are then
        /// reparented to whichever head panel is clicked.
        /// </summary>
        private Label _lbOpereatorYes = null;
        private Label _lbOpereatorNo = null;
        private IniFile iniFile;
        private System.Timers.Timer _classOverRemind;
        private UtilVideoFile downVideo = new UtilVideoFile();
        private List<JSONAnswer> _answerResult = new List<JSONAnswer>();
        private FrmQuestion _frmQuestion = null;
        private FrmQuestionResult _frmQuestionResult = null;
        private FrmChooseAnswer _frmChooseAnswer = null;
        private FrmRankingPublish _frmRankingPublish = null;
        private int _correctAns;
        private int _countDown;
        private List<RemoteUser> _allRemoteUserList = new List<RemoteUser>();
        private int _currentPatrolIndex = 1;
        private static Timer _questionTimer;
        private RemoteUser _currentStudent = null;
        private RemoteUser _lastStudent = null;
        private JSONPacket _json;
        private Panel _mainPanel = null;
        private Label _mainLabel = null;
        private bool _isStartPatrol = false;
        private PictureBox _pbSelectHeadImage;
        private PictureBox _mousepic = new PictureBox();
        private Image _myImg;
        private List<string> _delectPicList;
        private Screencap _screencap;
        public static Timer timerScreencap4RedPoint;
        public static Timer timerScreencap4Time;
        private bool isClassOver = false;
        private bool isHeadCameraChange;
        private bool isDeskCameraChange;
        private bool isOpenMic = true;
        private bool isPause = false;
        private bool isMute = false;
        private int tempVol = 100;
        public FrmHelp _frmHelp;
        private bool _isShare = false;
        private FrmWaitting _frmwatting;

        private IContainer components;
        private Timer timer;
        private Panel pnlPPT;
        private Label lbPPT;
        private Panel pnlRight;
        private Button btnSendChat;
        private RichTextBox tbInputBox;
        private RichTextBox tbChatBox;
        private Label lbWhiteBoard;
        private Label lbLocalHead;
        private Panel pnlLocalHead;
        private Button btnApplyHost;
        private Button btnApplySpeak;
        private Panel pnlLocalDesk;
        private Button btnPriorPPT;
        private Button btnNextPPT;
        private TabControl tabControl;
        private TabPage tabPicture;
        private TabPage tabVideo;
        private TabPage tabChat;
        private TabPage tabMember;
        private TabPage tabOther;
        private Button btnChat;
        private Button btnMember;
        private Panel pnlUserHeadImage;
        private Panel panel1;
        private Button btnRight;
        private Panel pnlImageList;
        private Button btnNextBatchImage;
        private Button btnNextOneImage;
        private Button btnPriorBatchImage;
        private Button btnPriorOneImage;
        private Panel pnlButtom;
        private Button btnImageBrowse;
        private Button btnVideoBrowse;
        private Panel panel4;
        private Panel pnlHeadList;
        private Button btnButtom;
        private FolderBrowserDialog folderBrowserDialog;
        private Button btnChooseFolder;
        private Button btnCancelRaiseHands;
        private Panel pnlLeaveUser;
        private Label label1;
        private Button btnClosePrompt;
        private Label lbLeaveUser;
        private OpenFileDialog openWord;
        private Label lbChat;
        private Label lbRemoteDesk;
        private Label lbRemoteHead;
        private Panel pnlFirstRemoteHead;
        private Label lbRaiseHands;
        private Label lbOperator;
        private Label lbOpenSpeak;
        private Label lbOpenVideo;
        private Label lbNicknameDis;
        private Button btnPushBoard;
        private Button btnChooseCourseware;
        private Button btnLeft;
        private ProgressBar progressBar;
        private Panel pnlLeft;
        private Panel pnlRemoteDesk;
        private Button btnDeletePic;
        private Panel pnlTop;
        private PictureBox pbLogo;
        private Label lbLocalName;
        private Panel pnlControl;
        private Label lbControl;
        private PictureBox pbEnlarge;
        private Label lbLocalDesk;
        private PictureBox pbUser;
        private Label lbTeacherName;
        private PictureBox pbEye;
        private Label lbVisitorCount;
        private PictureBox pbTime;
        private Label lbTime;
        private Button btnClassIsOver;
        private Button btnSynchronous;
        private Button btnNotSynchronous;
        private Button btnHandOverControl;
        private Button btnControl;
        private Button btnscreencap;
        private Button btnPhotograph;
        private Button btnTop;
        private Panel pnlWhiteBoard;
        private OMCS.Passive.WhiteBoard.WhiteBoardConnector whiteBoardConnector1;
        private Button btnClose;
        private Button btnMinimize;
        private Label label2;
        private Panel pnltop1;
        private Label lbCourseName;
        private PictureBox pbTeacherCourse;
        private Label lbTop;
        private ToolTip toolTip;
        private Button btnSeeStudentDesk;
        private Button btnChooseVideoQuality;
        private Panel plScreencap_bg;
        private Label lbScreencapStop;
        private Label lbScreencapPause;
        private Label lbScreencapTime;
        private PictureBox pbRedPoint;
        private Timer timer1;
        private Label lbWifi;
        private Timer timer2;
        private Button btnNextBatchVideo;
        private Button btnNextOneVideo;
        private Button btnPriorOneVideo;
        private Button btnPriorBatchVideo;
        private Button btnPrivateVoice;
        private Button btnControlMane;
        private Button btnAnswerQuestion;
        private Label lbStopPatrol;
        private Label lbPatrol;
        private Timer TimerPatrol;
        private Timer TimerSelectHeadImage;
        private Button btnAnswerModel;
        private Label lbHelp;
        private Button btnSharingMouse;
        private Panel pnlVideo;
        private Label label3;
        private Button btnVol;
        private Label lbVol;
        private MusicBar VolumeBar;
        private MusicBar HbarPosition;
        private Button btnStop;
        public Label lbduration;
        private Label lbCurPosition;
        private Button btnPlay;
        private BackgroundWorker StopVideoBcakWork;
        private Label label4;
        private Label lbDownPrompt;


        #region 防止息屏，锁屏
        /// <summary>
        /// Windows SetThreadExecutionState; the constructor combines the System, Display and
        /// Continus flags so that the request holds for this thread until it is changed.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern uint SetThreadExecutionState(ExecutionFlag flags);
        #endregion

        /// <summary>
        /// The order matters: Manage.Init runs before InitializeComponent, and
        /// ANYCHATAPI.SystemSetting.Init takes this.Handle, which makes WinForms create the window
        /// handle at that point, before the panels are prepared for D3D and the player is bound to
        /// pnlPPT.
        /// </summary>
        public FrmMinClassroom() {

            #region OMCS
            Manage.Init(PubUtility.USER.UserId);
            #endregion
            InitializeComponent();

            ANYCHATAPI.SystemSetting.Init(this.Handle, this);
            ANYCHATAPI.SystemSetting.PreInitD3D(pnlLocalHead);
            ANYCHATAPI.SystemSetting.PreInitD3D(pnlLocalDesk);
            ANYCHATAPI.SystemSetting.PreInitD3D(pnlRemoteDesk);
            ANYCHATAPI.SystemSetting.PreInitD3D(pnlPPT);
            ANYCHATAPI.SystemSetting.InitPlayer(pnlPPT);

            mainFrm = this;
            // The PPT panel is bound by InitPnlPPT only for a non-administrative user state.
            if (!_userState.Administrative) {
                ANYCHATAPI.SystemSetting.InitPnlPPT(pnlPPT);
            }



            //这段代码防止休眠，息屏
            SetThreadExecutionState(ExecutionFlag.System | ExecutionFlag.Display | ExecutionFlag.Continus);

            // Double buffering with user painting inside WM_PAINT reduces flicker while the video
            // panels redraw.
            this.DoubleBuffered = true;//设置本窗体
            this.SetStyle(ControlStyles.UserPaint, true); //自行绘制
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);//阻止重绘消息
            this.SetStyle(ControlStyles.DoubleBuffer, true);// 双缓冲设置

            ShowMember();
            HideChat();

            // Both capture timers start disabled; the 500 ms timer blinks the red dot and the 1000
            // ms timer advances the elapsed-time label.
            timerScreencap4RedPoint = new Timer();
            timerScreencap4RedPoint.Tick += new EventHandler(timerScreencap4RedPoint_Tick);
            timerScreencap4RedPoint.Interval = 500;
            timerScreencap4RedPoint.Enabled = false;

            timerScreencap4Time = new Timer();
            timerScreencap4Time.Tick += new EventHandler(timerScreencap4Time_Tick);
            timerScreencap4Time.Interval = 1000;
            timerScreencap4Time.Enabled = false;

            // The patrol labels sit exactly over the apply buttons, so the two sets take the same
            // spots in the layout.
            lbPatrol.Location = btnApplySpeak.Location;
            lbStopPatrol.Location = btnApplyHost.Location;

            string configPath = System.Windows.Forms.Application.StartupPath + "\\Config.ini";
            iniFile = new IniFile(configPath);

        }

        /// <summary>
        /// Each tick adds one second and formats the TimeSpan as hh：mm：ss with full-width colons;
        /// for example, 3725 ticks show 01：02：05. Hours is the hours component, so at 86400 seconds
        /// the label wraps to 00：00：00.
        /// </summary>
        private void timerScreencap4Time_Tick(object sender, EventArgs e) {
            TimeSpan ts = new TimeSpan(0, 0, seconds += 1);
            lbScreencapTime.Text = ts.Hours.ToString("00") + "：" + ts.Minutes.ToString("00") + "：" + ts.Seconds.ToString("00");
        }

        /// <summary>
        /// The capture background is made visible on the first tick, and the dot then toggles every
        /// 500 ms, which gives a blink cycle of one second.
        /// </summary>
        private void timerScreencap4RedPoint_Tick(object sender, EventArgs e) {
            if (!plScreencap_bg.Visible) {
                plScreencap_bg.Visible = true;
            }
            pbRedPoint.Visible = !pbRedPoint.Visible;
        }

        #region 创建远程控制权限的视频控件

        /// <summary>
        /// 创建远程控制权限的视频控件
        /// </summary>
        /// <param name="remoteUser"></param>
        private void CreateRemoteControl(RemoteUser remoteUser) {
            // The overlay labels share one row at y=89 and a height of 21. Video sits at x=5 and
            // speak at x=60, both 50 wide, while operator at x=115 and raise-hands at x=150 are 34
            // wide, so the row ends at x=184.
            int headControlLocationY = 89;
            int headControlWidth = 50;
            int headControlHeight = 21;

            #region 远程控制权限的视频控件

            // Tagging the panel with its user lets the click handlers and the operator labels get
            // the RemoteUser back through sender or Parent.Tag.
            remoteUser.HeadVideo = new Panel();
            remoteUser.HeadVideo.Tag = remoteUser;
            remoteUser.HeadVideo.BackColor = Color.Black;
            remoteUser.HeadVideo.BackgroundImage = LanriLor.Properties.Resources.Video_NotVideo;
            remoteUser.HeadVideo.BackgroundImageLayout = ImageLayout.Stretch;
            remoteUser.HeadVideo.MouseDoubleClick += new MouseEventHandler(pnlRemoteHead_MouseDoubleClick);
            remoteUser.HeadVideo.MouseClick += new MouseEventHandler(HeadVideo_MouseClick);

            // Each new head panel is prepared for D3D in the same way as the local panels in the
            // constructor.
            ANYCHATAPI.SystemSetting.PreInitD3D(remoteUser.HeadVideo);

            remoteUser.NicknameDis = new Label();
            remoteUser.NicknameDis.AutoSize = true;
            remoteUser.NicknameDis.Location = new Point(5, 2);
            remoteUser.NicknameDis.Parent = remoteUser.HeadVideo;
            remoteUser.NicknameDis.BackColor = Color.FromArgb(0, 160, 233);
            remoteUser.NicknameDis.ForeColor = Color.White;
            remoteUser.NicknameDis.Text = remoteUser.Nickname;
            remoteUser.NicknameDis.Font = lbNicknameDis.Font;

            remoteUser.OpenVideo = new Label();
            remoteUser.OpenVideo.Tag = remoteUser;
            remoteUser.OpenVideo.Click += new EventHandler(remoteOpenVideoClick);
            remoteUser.OpenVideo.AutoSize = false;
            remoteUser.OpenVideo.Text = "视频";
            remoteUser.OpenVideo.ImageAlign = ContentAlignment.MiddleLeft;
            remoteUser.OpenVideo.TextAlign = ContentAlignment.MiddleRight;
            remoteUser.OpenVideo.Location = new Point(5, headControlLocationY);
            remoteUser.OpenVideo.Size = new Size(headControlWidth, headControlHeight);
            remoteUser.OpenVideo.Parent = remoteUser.HeadVideo;
            remoteUser.OpenVideo.BackColor = Color.FromArgb(0, 160, 233);
            remoteUser.OpenVideo.ForeColor = Color.White;
            remoteUser.OpenVideo.Image = LanriLor.Properties.Resources.Video_Selected;
            // The video toggle appears only when the user reports an available head camera;
            // SwitchRemoteControl reapplies this rule.
            remoteUser.OpenVideo.Visible = remoteUser.HeadCamerasAvailable;

            remoteUser.OpenSpeak = new Label();
            remoteUser.OpenSpeak.Tag = remoteUser;
            remoteUser.OpenSpeak.Click += new EventHandler(remoteOpenSpeakClick);
            remoteUser.OpenSpeak.AutoSize = false;
            remoteUser.OpenSpeak.Text = "语音";
            remoteUser.OpenSpeak.ImageAlign = ContentAlignment.MiddleLeft;
            remoteUser.OpenSpeak.TextAlign = ContentAlignment.MiddleRight;
            remoteUser.OpenSpeak.Location = new Point(60, headControlLocationY);
            remoteUser.OpenSpeak.Size = new Size(headControlWidth, headControlHeight);
            remoteUser.OpenSpeak.Parent = remoteUser.HeadVideo;
            remoteUser.OpenSpeak.BackColor = Color.FromArgb(0, 160, 233);
            remoteUser.OpenSpeak.ForeColor = Color.White;
            remoteUser.OpenSpeak.Image = LanriLor.Properties.Resources.Video_NoSelecte;

            // The Operator label has no Tag and starts hidden; its handlers reach the user through
            // its parent panel's Tag.
            remoteUser.Operator = new Label();
            remoteUser.Operator.AutoSize = false;
            remoteUser.Operator.Visible = false;
            remoteUser.Operator.TextAlign = ContentAlignment.MiddleLeft;
            remoteUser.Operator.Location = new Point(115, headControlLocationY);
            remoteUser.Operator.Size = new Size(34, headControlHeight);
            remoteUser.Operator.Text = "操作";
            remoteUser.Operator.BackColor = Color.FromArgb(0, 160, 233);
            remoteUser.Operator.ForeColor = Color.White;
            remoteUser.Operator.Parent = remoteUser.HeadVideo;
            remoteUser.Operator.MouseClick += new MouseEventHandler(Operator_MouseClick);
            // Hovering the Operator label clears _userState.CanTwinkle, and leaving sets it again.
            remoteUser.Operator.MouseEnter += new EventHandler(Operator_MouseEnter);
            remoteUser.Operator.MouseLeave += new EventHandler(Operator_MouseLeave);

            // The raise-hands label starts hidden on every new panel.
            remoteUser.RaiseHands = new Label();
            remoteUser.RaiseHands.Tag = remoteUser;
            remoteUser.RaiseHands.AutoSize = false;
            remoteUser.RaiseHands.Font = lbRaiseHands.Font;
            remoteUser.RaiseHands.TextAlign = ContentAlignment.MiddleLeft;
            remoteUser.RaiseHands.Location = new Point(150, headControlLocationY);
            remoteUser.RaiseHands.Size = new Size(34, headControlHeight);
            remoteUser.RaiseHands.Click += new EventHandler(raiseHandsClick);
            remoteUser.RaiseHands.MouseEnter += new EventHandler(raiseHands_MouseEnter);
            remoteUser.RaiseHands.MouseLeave += new EventHandler(raiseHands_MouseLeave);
            remoteUser.RaiseHands.Text = "举手";
            remoteUser.RaiseHands.BackColor = Color.FromArgb(0, 160, 233);
            remoteUser.RaiseHands.ForeColor = Color.White;
            remoteUser.RaiseHands.Parent = remoteUser.HeadVideo;
            remoteUser.RaiseHands.Visible = false;

            // RemoteControl is assigned field by field with no constructor call, which compiles
            // only for a struct whose six fields are all set before use.
            RemoteControl remoteControl;
            remoteControl.HeadVideo = remoteUser.HeadVideo;
            remoteControl.NicknameDis = remoteUser.NicknameDis;
            remoteControl.OpenVideo = remoteUser.OpenVideo;
            remoteControl.OpenSpeak = remoteUser.OpenSpeak;
            remoteControl.Operator = remoteUser.Operator;
            remoteControl.RaiseHands = remoteUser.RaiseHands;
            // The key is the panel just created, so Add cannot meet a duplicate key on this path.
            _allRemoteUserControl.Add(remoteControl.HeadVideo, remoteControl);
            #endregion
        }

        private void Operator_MouseLeave(object sender, EventArgs e) {
            _userState.CanTwinkle = true;
        }

        private void Operator_MouseEnter(object sender, EventArgs e) {
            _userState.CanTwinkle = false;
        }

        /// <summary>
        /// 点击授权操作人对话框的关闭按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HeadVideo_MouseClick(object sender, MouseEventArgs e) {

            // Any click on a head panel hides the allow and reject labels; nothing happens for a
            // visitor operator or before those labels exist.
            if (IsVisitorOperator()) {
                return;
            }
            if (_lbOpereatorNo == null) {
                return;
            }
            if (_lbOpereatorYes == null) {
                return;
            }
            _lbOpereatorYes.Visible = false;
            _lbOpereatorNo.Visible = false;
        }

        /// <summary>
        /// 选择授权操作人同意或是拒绝
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Operator_MouseClick(object sender, MouseEventArgs e) {

            // The allow label is placed 22 px above the clicked Operator label and the reject
            // label 44 px above it, so with the operator at (115,89) they land at (115,67) and
            // (115,45). Their location is set only when they are created, and later clicks just
            // reparent them to the clicked panel.
            if (IsVisitorOperator()) {
                return;
            }

            Label operator1 = (Label)sender;
            #region 第一次点击操作权限的同意按钮
            if (_lbOpereatorYes == null) {
                _lbOpereatorYes = new Label();
                _lbOpereatorYes.Location = new Point(operator1.Location.X, operator1.Location.Y - 22);
                _lbOpereatorYes.AutoSize = false;
                _lbOpereatorYes.Visible = true;
                _lbOpereatorYes.TextAlign = ContentAlignment.MiddleCenter;
                _lbOpereatorYes.Size = operator1.Size;
                _lbOpereatorYes.Text = "允许";
                _lbOpereatorYes.BackColor = operator1.BackColor;
                _lbOpereatorYes.ForeColor = operator1.ForeColor;
                _lbOpereatorYes.Parent = operator1.Parent;
                _lbOpereatorYes.MouseClick += new MouseEventHandler(lbOpereatorYes_MouseClick);
            } else {
                _lbOpereatorYes.Parent = operator1.Parent;
                _lbOpereatorYes.Visible = true;
            }
            #endregion

            #region 第一次点击操作权限的拒绝按钮
            if (_lbOpereatorNo == null) {
                _lbOpereatorNo = new Label();
                _lbOpereatorNo.Location = new Point(operator1.Location.X, operator1.Location.Y - 44);
                _lbOpereatorNo.AutoSize = false;
                _lbOpereatorNo.Visible = true;
                _lbOpereatorNo.TextAlign = ContentAlignment.MiddleCenter;
                _lbOpereatorNo.Size = operator1.Size;
                _lbOpereatorNo.Text = "拒绝";
                _lbOpereatorNo.BackColor = operator1.BackColor;
                _lbOpereatorNo.ForeColor = operator1.ForeColor;
                _lbOpereatorNo.Parent = operator1.Parent;
                _lbOpereatorNo.MouseClick += new MouseEventHandler(lbOpereatorNo_MouseClick);
            } else {
                _lbOpereatorNo.Parent = operator1.Parent;
                _lbOpereatorNo.Visible = true;
            }
            #endregion
        }

        /// <summary>
        /// The RemoteUser comes from the Tag of the label's parent head panel. The user loses
        /// operator status, a CancelHost packet carrying the local nickname goes to that user's
        /// AnyChatId, and both choice labels are hidden.
        /// </summary>
        private void lbOpereatorNo_MouseClick(object sender, MouseEventArgs e) {

            if (IsVisitorOperator()) {
                return;
            }

            Label lbOpereatorNo = (Label)sender;
            RemoteUser remoteUser = (RemoteUser)(lbOpereatorNo.Parent).Tag;
            #region 取消操作人
            remoteUser.IsOperator = false;
            remoteUser.Operator.Visible = false;
            JSONPacket jsonPacket = new JSONPacket();
            jsonPacket.Code = CODE.CancelHost;
            jsonPacket.Nickname = _localUser.Nickname;
            ZalreVia.SendTextMessage(remoteUser.AnyChatId, jsonPacket.GetJson());
            #endregion

            _lbOpereatorYes.Visible = false;
            _lbOpereatorNo.Visible = false;

            // A user who is still raising hands stays in the front area; otherwise the head panel
            // moves back.
            if (remoteUser.IsRaiseHands) {
                return;
            }
            MoveToBehindLocation(remoteUser);
        }


        /// <summary>
        /// Control is handed over first when the local user does not hold it, and then
        /// DoubleClickBottomHeadVideo acts on the user tagged on the allow label's parent panel.
        /// </summary>
        private void lbOpereatorYes_MouseClick(object sender, MouseEventArgs e) {

            if (IsVisitorOperator()) {
                return;
            }

            JSONSRemoteVideo jsonMessage;


            if (!_userState.CanControl) {
                lbHandOverControl_Click(sender, e);
            }

            bool result = DoubleClickBottomHeadVideo((RemoteUser)_lbOpereatorYes.Parent.Tag);

            // On success, every user receives the code in _userState.SynchronousOperator together
            // with _activeStudentUser's AnyChatId, so _activeStudentUser must be set whenever the
            // call returns true.
            if (result) {
                jsonMessage = new JSONSRemoteVideo();
                jsonMessage.Code = _userState.SynchronousOperator;
                jsonMessage.Nickname = _localUser.Nickname;
                jsonMessage.RemoteAnyChatId = _activeStudentUser.AnyChatId;
                ZalreVia.SendTextMessageToAll(jsonMessage.GetJson());
            }

            // This handover call runs whatever the result, after the conditional call above.
            lbHandOverControl_Click(sender, e);
            _lbOpereatorYes.Visible = false;
            _lbOpereatorNo.Visible = false;
        }
        #endregion

        #region 远程控制权限的视频控件的切换
        /// <summary>
        /// 远程控制权限的视频控件的切换
        /// </summary>
        /// <param name="remoteUser"></param>
        /// <param name="remoteControls"></param>
        private void SwitchRemoteControl(RemoteUser remoteUser, RemoteControl remoteControls) {
            // The user takes over an existing label set. The Tags are then repointed so that click
            // handlers resolve to this user, and the nickname text and the video-button visibility
            // are refreshed from the user's own data.
            remoteUser.HeadVideo = remoteControls.HeadVideo;
            remoteUser.NicknameDis = remoteControls.NicknameDis;
            remoteUser.OpenVideo = remoteControls.OpenVideo;
            remoteUser.Operator = remoteControls.Operator;
            remoteUser.RaiseHands = remoteControls.RaiseHands;
            remoteUser.OpenSpeak = remoteControls.OpenSpeak;

            remoteUser.HeadVideo.Tag = remoteUser;
            remoteUser.OpenVideo.Tag = remoteUser;
            remoteUser.RaiseHands.Tag = remoteUser;
            remoteUser.OpenSpeak.Tag = remoteUser;
            remoteUser.NicknameDis.Text = remoteUser.Nickname;
            remoteUser.OpenVideo.Visible = remoteUser.HeadCamerasAvailable;
        }

        #endregion

        #region 获取当前远程控制权限的视频控件
        /// <summary>
        /// 获取当前远程控制权限的视频控件
        /// </summary>
        /// <param name="remoteUser">远程用户</param>
        /// <returns></returns>
        private RemoteControl GetRemoteControl(RemoteUser remoteUser) {
            // The six control references are copied into a struct value, so changing the returned
            // value's fields does not touch the user, but both still point to the same controls.
            RemoteControl remoteControl;
            remoteControl.HeadVideo = remoteUser.HeadVideo;
            remoteControl.NicknameDis = remoteUser.NicknameDis;
            remoteControl.OpenVideo = remoteUser.OpenVideo;
            remoteControl.Operator = remoteUser.Operator;
            remoteControl.RaiseHands = remoteUser.RaiseHands;
            remoteControl.OpenSpeak = remoteUser.OpenSpeak;
            return remoteControl;
        }
        #endregion

        #region 申请主讲
        private void ApplyHost(int fromAnyChatId) {

            // A request from the current active student is ignored.
            if (_activeStudentUser != null && _activeStudentUser.AnyChatId == fromAnyChatId) {
                return;
            }
            int count = 0;
            // Only displayed users who are raising hands or are operators are counted; with
            // DISPLAYREMOTECOUNT at 4, a fourth such user makes the next request get HostFail
            // back. The test is for equality, so it relies on the count never going past the
            // limit.
            foreach (RemoteUser item in _displayRemoteUserList) {
                if (item.IsRaiseHands || item.IsOperator) {
                    count++;
                }
            }
            if (count == DISPLAYREMOTECOUNT) {
                JSONPacket json = new JSONPacket();
                json.Code = CODE.HostFail;
                json.Nickname = _localUser.Nickname;
                ZalreVia.SendTextMessage(fromAnyChatId, json.GetJson());
                return;
            }
            RemoteUser remoteUser = null;
            // Only users who are not active are searched, and an unknown AnyChatId returns without
            // any reply.
            foreach (RemoteUser item in _notActiveRemoteUserList) {
                if (item.AnyChatId == fromAnyChatId) {
                    remoteUser = item;
                    break;
                }
            }

            if (remoteUser == null) {
                return;
            }

            // This is worked out before IsOperator is set: a user who was already raising hands or
            // operating is already in front and is not moved again.
            bool isNotRaiseHands = !remoteUser.IsRaiseHands && !remoteUser.IsOperator;

            remoteUser.IsOperator = true;
            remoteUser.Operator.Text = "操作";
            #region 判断是否需要将远程用户移动到显示区
            if (isNotRaiseHands) {
                MoveToFrontLocation(remoteUser);
            }
            //显示给学生操作权限的框体
            AutoOpenPanel(_userState.ButtomVisibleState, pnlButtom, ButtomPanelZoom);

            #endregion
        }

        /// <summary>
        /// 取消主讲
        /// </summary>
        /// <param name="fromAnyChatId"></param>
        private void CancelHost(int fromAnyChatId) {
            // On the administrative side, a withdrawal by the active student only clears the flag
            // and text and closes the open message box; the panel is not moved.
            if (_userState.Administrative) {
                if (_activeStudentUser != null) {
                    if (_activeStudentUser.AnyChatId == fromAnyChatId) {
                        _activeStudentUser.IsOperator = false;
                        _activeStudentUser.Operator.Text = string.Empty;
                        KillMessageBox(); //关闭"操作权消息"框 
                        return;
                    }
                }
                RemoteUser remoteUser = null;
                foreach (RemoteUser item in _notActiveRemoteUserList) {
                    if (item.AnyChatId == fromAnyChatId) {
                        remoteUser = item;
                        break;
                    }
                }

                if (remoteUser == null) {
                    return;
                }

                // Users who are not operators are left unchanged, so a repeated CancelHost does
                // nothing.
                if (!remoteUser.IsOperator) {
                    return;
                }
                remoteUser.IsOperator = false;
                remoteUser.Operator.Text = string.Empty;
                remoteUser.Operator.Visible = false;
                // After operator status is cleared, a user with a raised hand stays in front, and
                // a user not in the display list has nothing to move.
                if (remoteUser.IsRaiseHands) {
                    return;
                }
                if (!_displayRemoteUserList.Contains(remoteUser)) {
                    return;
                }
                MoveToBehindLocation(remoteUser);
            } else {
                // On the other side, the apply button goes back to its idle text, colour and icon,
                // and a notice is shown with a 3000 ms timeout argument.
                btnApplyHost.ForeColor = Color.FromArgb(0, 160, 233);
                btnApplyHost.Image = LanriLor.Properties.Resources.Video_MiniOperator;
                btnApplyHost.Text = "申请主讲";
                PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "你的主讲申请已被拒绝/你已取消申请主讲", "提示", 0, 0, 3000);
            }
        }
        #endregion
    }
}
