/*
 * Runs the mid-size classroom window and the tiles that show remote students. The constructor
 * prepares the whiteboard, the render panels and the player, keeps the machine awake, and builds
 * the two screen-capture timers in a stopped state. CreateRemoteControl gives each remote student
 * a black video panel with overlay labels and registers that set by panel, and GetRemoteControl
 * and SwitchRemoteControl hand such a set from one user to another. Apply-host, cancel-host and
 * cancel-raise-hands messages work one way when _userState.Administrative is set: they update the
 * matching student and move its tile to the front or the back. Otherwise they reset the local
 * request button and show a timed notice.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using MyPlayBar;
using ANYCHATAPI;

using LanriLor.Utility;
using LanriLor.Model;
using LanriLor.Properties;
using OMCS.Passive.WhiteBoard;
using static LanriLor.Utility.ConfigUtility;
using GallaVex;
using Newtonsoft.Json.Linq;

namespace LanriLor.UI.Common
{ 
    public partial class FrmMidClassroom : Form
    {
        /// <summary>
        /// Number of tiles in the display area. ApplyHost compares its count of displayed students
        /// who are raising hands or operating against this value.
        /// </summary>
        private const int DISPLAYREMOTECOUNT = 4;
        private const int DISPLAYIMAGE = 4;
        private const int STANDARDHEIGHT = 720;
        private const int STANDARDWIDTH = 1280;
        private const int MAXHEIGHT = 800;
        private const int MAXWIDTH = 1422;
        private const int MINHEIGHT = 117;
        private const int MINWIDTH = 207;
        private const int INTERVAL = 211;
        private const int WM_CLOSE = 16;

        private ConfigData _configData;
        public static FrmMidClassroom mainFrm;
        private Dictionary<Control, ControlLayout> _controlSourceLayoutList;
        /// <summary>
        /// Looked up by AnyChatId before _notActiveRemoteUserList in ApplyHost and CancelHost. A
        /// request from this student is ignored, and a cancel from it only clears its operate
        /// state.
        /// </summary>
        private RemoteUser _activeStudentUser;
        private Panel _pnlRemoteHead;
        private TeacherAndStudentUser _teacherAndStudentUser;
        private Dictionary<Control, bool> _formControlVisibleList;
        /// <summary>
        /// Maps each tile's video panel to the overlay labels built on it. CreateRemoteControl
        /// makes a new Panel for every call, so its Add never meets a key that is already present.
        /// </summary>
        private Dictionary<Panel, RemoteControl> _allRemoteUserControl;
        private System.Timers.Timer _heartbeat;
        /// <summary>
        /// The allow and reject labels are each one shared instance. Operator_MouseClick creates
        /// them the first time and afterwards only moves them onto the clicked tile. They stay null
        /// until then, which the tile click handler checks for.
        /// </summary>
        private Label _lbOpereatorYes;
        private Label _lbOpereatorNo;
        private IniFile iniFile;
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
        private Screencap _screencap;
        /// <summary>
        /// Static, and created again by every constructor. The red-point timer blinks the recording
        /// dot every 500 ms, and the time timer advances the elapsed-time label once a second.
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

        private IContainer components;
        private Button btnPhotograph;
        private System.Windows.Forms.Timer timer;
        private Panel pnlPPT;
        private Label lbPPT;
        private Panel pnlRight;
        private Button btnSendChat;
        private RichTextBox tbInputBox;
        private RichTextBox tbChatBox;
        private Label lbWhiteBoard;
        private Panel pnlWhiteBoard;
        private Label lbLocalHead;
        private Panel pnlLocalHead;
        private Button btnApplyHost;
        private Button btnApplySpeak;
        private Label lbLocalDesk;
        private Panel pnlLocalDesk;
        private Button btnPriorPPT;
        private Button btnNextPPT;
        private PictureBox pbTeacherCourse;
        private Label lbCourseName;
        private TabControl tabControl;
        private TabPage tabPicture;
        private TabPage tabVideo;
        private TabPage tabChat;
        private TabPage tabMember;
        private TabPage tabOther;
        private Label lbTime;
        private Label lbTeacherName;
        private Label lbVisitorCount;
        private Button btnSynchronous;
        private Button btnNotSynchronous;
        private Button btnClassIsOver;
        private Button btnMinimize;
        private Button btnClose;
        private Button btnChat;
        private Button btnMember;
        private Panel pnlUserHeadImage;
        private Panel panel1;
        private Button btnRight;
        private Panel pnlImageList;
        private PictureBox pbUser;
        private PictureBox pbEye;
        private PictureBox pbEnlarge;
        private PictureBox pbTime;
        private PictureBox pbLogo;
        private Button btnNextBatchImage;
        private Button btnNextOneImage;
        private Button btnPriorBatchImage;
        private Button btnPriorOneImage;
        private Panel pnlButtom;
        private Button btnImageBrowse;
        private Button btnVideoBrowse;
        private Panel panel4;
        private Panel pnlHeadList;
        private Button btnNextBatchVideo;
        private Button btnNextOneVideo;
        private Button btnPriorOneVideo;
        private Button btnPriorBatchVideo;
        private Button btnButtom;
        private FolderBrowserDialog folderBrowserDialog;
        private Button btnChooseFolder;
        private Button btnCancelRaiseHands;
        private Panel pnlLeaveUser;
        private Label label1;
        private Button btnClosePrompt;
        private Label lbLeaveUser;
        private OpenFileDialog openWord;
        private Label lbLocalName;
        private Button btnscreencap;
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
        private Label lbDownPrompt;
        private ProgressBar progressBar;
        private Panel pnlLeft;
        private Panel pnlRemoteDesk;
        private WhiteBoardConnector whiteBoardConnector1;
        private Button btnDeletePic;
        private Panel plScreencap_bg;
        private Label lbScreencapTime;
        private PictureBox pbRedPoint;
        private Label lbScreencapStop;
        private Label lbScreencapPause;
        private ToolTip toolTip;
        private Button btnSeeStudentDesk;
        private Label lbControl;
        private Panel pnlControl;
        private Button btnHandOverControl;
        private Button btnControl;
        private Button btnChooseVideoQuality;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timer2;
        private Label lbWifi;
        private Button btnPrivateVoice;
        private Button btnControlMane;
        private Button btnAnswerQuestion;
        private System.Windows.Forms.Timer TimerPatrol;
        private Label lbStopPatrol;
        private Label lbPatrol;
        private System.Windows.Forms.Timer TimerSelectHeadImage;
        private Button btnAnswerModel;
        private Label lbHelp;
        private Button btnSharingMouse;
        private Panel pnlVideo;
        private Label label2;
        private Button btnVol;
        private Label lbVol;
        private MusicBar VolumeBar;
        private MusicBar HbarPosition;
        private Button btnStop;
        public Label lbduration;
        private Label lbCurPosition;
        private Button btnPlay;
        private BackgroundWorker StopVideoBcakWork;
        private Label label3;

        /// <summary>
        /// Win32 call that tells Windows which kinds of activity it must keep awake. It is called
        /// once, from the constructor.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "SetThreadExecutionState")]
        private static extern uint SetThreadExecutionState(ExecutionFlag flags);

        private User _localUser = new User();
        private Dictionary<int, string> _leaveUser = new Dictionary<int, string>();
        private LanriLor.Model.TeacherCourse _teacherCourse = new LanriLor.Model.TeacherCourse();
        private RoomWebRequest _webRequest = new RoomWebRequest();
        private object lockObj = new object();
        private ButtonMouseLeave _buttonMouseLeave = new ButtonMouseLeave();
        private Count _count = new Count();
        private Recovery _recovery = new Recovery();
        private UserState _userState = new UserState();
        /// <summary>
        /// Students whose tiles sit in the display area. ApplyHost counts the busy ones in this
        /// list, and CancelHost and CancelRaiseHands move a tile only when its student is in it.
        /// </summary>
        private List<RemoteUser> _displayRemoteUserList = new List<RemoteUser>();
        /// <summary>
        /// The list that ApplyHost, CancelHost and CancelRaiseHands search for a message's sender;
        /// a sender not in it is ignored.
        /// </summary>
        private List<RemoteUser> _notActiveRemoteUserList = new List<RemoteUser>();
        private List<UserHeadImage> _userHeadImageList = new List<UserHeadImage>();
        private List<PictureBox> _browseImageList = new List<PictureBox>();
        private List<int> _repeatList = new List<int>();
        private UtilVideoFile downVideo = new UtilVideoFile();
        private List<JSONAnswer> _answerResult = new List<JSONAnswer>();
        private List<RemoteUser> _allRemoteUserList = new List<RemoteUser>();
        private int _currentPatrolIndex = 1;
        private PictureBox _mousepic = new PictureBox();
        private bool isOpenMic = true;
        private int tempVol = 100;

        /// <summary>
        /// Field initializers run before this body, so _userState and the other initialized fields
        /// already exist when the role check below reads them.
        /// </summary>
        public FrmMidClassroom()
        {
            LanriLor.WhiteBoard.Manage.Init(PubUtility.USER.UserId);//必须先Init
            InitializeComponent();

            // Reading this.Handle forces the form's window handle to be created, so SystemSetting
            // gets a real handle even though the form is not shown yet.
            SystemSetting.Init(this.Handle, this);
            SystemSetting.PreInitD3D(pnlLocalHead);
            SystemSetting.PreInitD3D(pnlLocalDesk);
            SystemSetting.PreInitD3D(pnlRemoteDesk);
            SystemSetting.PreInitD3D(pnlPPT);
            // The player is attached to pnlPPT after PreInitD3D has prepared that same panel.
            SystemSetting.InitPlayer(pnlPPT);
            // Static reference to the form constructed most recently.
            mainFrm = this;
            // Only the non-Administrative role sets up the PPT panel through InitPnlPPT.
            if (!_userState.Administrative)
            {
                SystemSetting.InitPnlPPT(pnlPPT);
            }

            // Continuous together with System and Display asks Windows to keep both the system and
            // the screen awake until the state is changed again.
            SetThreadExecutionState(ExecutionFlag.System | ExecutionFlag.Display | 
                ExecutionFlag.Continus);
            this.DoubleBuffered = true;

            // 解决闪烁问题
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);

            ShowMember();
            HideChat();

            // Both timers are created disabled and only get their handlers and intervals here, so
            // nothing ticks until they are enabled elsewhere.
            timerScreencap4RedPoint = new System.Windows.Forms.Timer();
            timerScreencap4RedPoint.Tick += new EventHandler(timerScreencap4RedPoint_Tick);
            timerScreencap4RedPoint.Interval = 500;
            timerScreencap4RedPoint.Enabled = false;

            timerScreencap4Time = new System.Windows.Forms.Timer();
            timerScreencap4Time.Tick += new EventHandler(timerScreencap4Time_Tick);
            timerScreencap4Time.Interval = 1000;
            timerScreencap4Time.Enabled = false;

            // Each patrol label takes the position of one of the request buttons, so the two
            // occupy the same spot on the form.
            lbPatrol.Location = btnApplySpeak.Location;
            lbStopPatrol.Location = btnApplyHost.Location;
            string myPath = Application.StartupPath + "\\Config.ini";//获取启动路径
            // The ini file is the Config.ini in the application's startup folder.
            iniFile = new IniFile(myPath);
            
        }

        #region 截屏
        /// <summary>
        /// Adds one second on each tick, so the label shows the time since counting began.
        /// </summary>
        void timerScreencap4Time_Tick(object sender, EventArgs e)
        {
            // TimeSpan normalizes the total seconds. For example, 3725 seconds gives 1 hour, 2
            // minutes and 5 seconds, shown as 01：02：05 with full-width colons.
            System.TimeSpan span = new System.TimeSpan(0, 0, seconds = seconds + 1);
            lbScreencapTime.Text = span.Hours.ToString("00") + "：" + span.Minutes.ToString("00") + "：" + span.Seconds.ToString("00");
        }

        /// <summary>
        /// Blinks the recording dot at the 500 ms interval.
        /// </summary>
        void timerScreencap4RedPoint_Tick(object sender, EventArgs e)
        {
            // The first tick reveals the capture background, so the panel appears together with
            // the first blink.
            if (!plScreencap_bg.Visible)
            {
                plScreencap_bg.Visible = true;
            }
            // Toggling each tick keeps the dot shown for half a second and hidden for half a
            // second.
            pbRedPoint.Visible = !pbRedPoint.Visible;
        }
        #endregion

        /// <summary>
        /// Calls the base method first so that Closing handlers get the chance to set Cancel.
        /// Teardown happens only when the close goes ahead.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (!e.Cancel)
            {
                AnyChatCoreSDK.SetCallBack(19, IntPtr.Zero, IntPtr.Zero);    // 解除数据回调
                // Blocks the UI thread for 500 ms after the callback is detached and before
                // closing continues.
                Thread.Sleep(500);
            }
        }

        #region CreateRemoteControl
        /// <summary>
        /// Builds one student's tile, a black panel tagged with the user and showing a no-video
        /// image, plus overlay labels for the nickname, video, speech, operate and raise-hands
        /// controls. It stores the same instances both on the user and in a RemoteControl keyed by
        /// the panel. The panel is given no parent or position here.
        /// </summary>
        private void CreateRemoteControl(RemoteUser remoteUser)
        {
            // buttonTop is the row of the overlay buttons, buttonWidth their width and buttonHeight
            // their height. Across the row, video sits at x 5, speech at 60 (5 + 50 + 5), operate
            // at 115 and raise hands at 154 (115 + 34 + 5).
            int buttonTop = 89;
            int buttonWidth = 50;
            int buttonHeight = 21;
            // Every handler attached to this panel or to its labels finds the student again
            // through a Tag, either the control's own or its parent panel's.
            remoteUser.HeadVideo = new Panel();
            remoteUser.HeadVideo.Tag = remoteUser;
            remoteUser.HeadVideo.BackColor = Color.Black;
            remoteUser.HeadVideo.BackgroundImage = Resources.Video_NotVideo;
            remoteUser.HeadVideo.BackgroundImageLayout = ImageLayout.Stretch;
            remoteUser.HeadVideo.MouseDoubleClick += new MouseEventHandler(pnlRemoteHead_MouseDoubleClick);
            remoteUser.HeadVideo.MouseClick += new MouseEventHandler(HeadVideo_MouseClick);

            // The tile's panel gets the same D3D preparation that the constructor gives the local
            // panels.
            SystemSetting.PreInitD3D(remoteUser.HeadVideo);

            // Setting Parent adds each label to the panel's Controls, so the labels move and hide
            // together with the tile.
            remoteUser.NicknameDis = new Label();
            remoteUser.NicknameDis.AutoSize = true;
            remoteUser.NicknameDis.Location = new Point(5, 2);
            remoteUser.NicknameDis.Parent = remoteUser.HeadVideo ;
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
            remoteUser.OpenVideo.Location = new Point(5, buttonTop);
            remoteUser.OpenVideo.Size = new Size(buttonWidth, buttonHeight);
            remoteUser.OpenVideo.Parent = remoteUser.HeadVideo ;
            remoteUser.OpenVideo.BackColor = Color.FromArgb(0, 160, 233);
            remoteUser.OpenVideo.ForeColor = Color.White;
            remoteUser.OpenVideo.Image = Resources.Video_Selected;
            // The video label appears only for a student whose head camera is available.
            // SwitchRemoteControl sets it again whenever the tile gets a new user.
            remoteUser.OpenVideo.Visible = remoteUser.HeadCamerasAvailable;

            remoteUser.OpenSpeak = new Label();
            remoteUser.OpenSpeak.Tag = remoteUser;
            remoteUser.OpenSpeak.Click += new EventHandler(remoteOpenSpeakClick);
            remoteUser.OpenSpeak.AutoSize = false;
            remoteUser.OpenSpeak.Text = "语音";
            remoteUser.OpenSpeak.ImageAlign = ContentAlignment.MiddleLeft;
            remoteUser.OpenSpeak.TextAlign = ContentAlignment.MiddleRight;
            remoteUser.OpenSpeak.Location = new Point(60, buttonTop);
            remoteUser.OpenSpeak.Size = new Size(buttonWidth, buttonHeight);
            remoteUser.OpenSpeak.Parent = remoteUser.HeadVideo;
            remoteUser.OpenSpeak.BackColor = Color.FromArgb(0, 160, 233);
            remoteUser.OpenSpeak.ForeColor = Color.White;
            remoteUser.OpenSpeak.Image = Resources.Video_NoSelecte;

            // The operate label gets no Tag, so its handlers and the allow and reject labels reach
            // the student through the parent panel's Tag. It starts hidden.
            remoteUser.Operator = new Label();
            remoteUser.Operator.AutoSize = false;
            remoteUser.Operator.Visible = false;
            remoteUser.Operator.TextAlign = ContentAlignment.MiddleCenter;
            remoteUser.Operator.Location = new Point(85 + 30, buttonTop);
            remoteUser.Operator.Size = new Size(34, buttonHeight);
            remoteUser.Operator.Text = "操作";
            remoteUser.Operator.BackColor = Color.FromArgb(0, 160, 233);
            remoteUser.Operator.ForeColor = Color.White;
            remoteUser.Operator.Parent = remoteUser.HeadVideo;
            remoteUser.Operator.MouseClick += new MouseEventHandler(Operator_MouseClick);
            remoteUser.Operator.MouseEnter += new EventHandler(Operator_MouseEnter);
            remoteUser.Operator.MouseLeave += new EventHandler(Operator_MouseLeave);

            // The raise-hands label starts hidden and is placed at 154, to the right of the
            // operate label.
            remoteUser.RaiseHands = new Label();
            remoteUser.RaiseHands.Tag = remoteUser;
            remoteUser.RaiseHands.AutoSize = false;
            remoteUser.RaiseHands.TextAlign = ContentAlignment.MiddleCenter;
            remoteUser.RaiseHands.Location = new Point(120 + 34, buttonTop);
            remoteUser.RaiseHands.Size = new Size(34, buttonHeight);
            remoteUser.RaiseHands.Click += new EventHandler(raiseHandsClick);
            remoteUser.RaiseHands.MouseEnter += new EventHandler(raiseHands_MouseEnter);
            remoteUser.RaiseHands.MouseLeave += new EventHandler(raiseHands_MouseLeave);
            remoteUser.RaiseHands.Text = "举手";
            remoteUser.RaiseHands.BackColor = Color.FromArgb(0, 160, 233);
            remoteUser.RaiseHands.ForeColor = Color.White;
            remoteUser.RaiseHands.Parent = remoteUser.HeadVideo;
            remoteUser.RaiseHands.Visible = false;

            // The RemoteControl holds references to the same controls as the user, not copies, so
            // changes made through either are seen by both.
            RemoteControl remoteControl = new RemoteControl();
            remoteControl.HeadVideo = remoteUser.HeadVideo;
            remoteControl.NicknameDis = remoteUser.NicknameDis;
            remoteControl.OpenVideo = remoteUser.OpenVideo;
            remoteControl.OpenSpeak = remoteUser.OpenSpeak;
            remoteControl.Operator = remoteUser.Operator;
            remoteControl.RaiseHands = remoteUser.RaiseHands;
            this._allRemoteUserControl.Add(remoteControl.HeadVideo, remoteControl);
        }
        #endregion


        #region operator事件

        /// <summary>
        /// timer is paused while the pointer is over an operate label. Leaving the label always
        /// re-enables timer, whether or not it was running before.
        /// </summary>
        void Operator_MouseLeave(object sender, EventArgs e)
        {
            timer.Enabled = true;
        }

        void Operator_MouseEnter(object sender, EventArgs e)
        {
            timer.Enabled = false;
        }

        /// <summary>
        /// Clicking anywhere on a tile closes an open allow/reject pair. Visitor operators are
        /// ignored, and so is a click made before the pair has ever been created.
        /// </summary>
        void HeadVideo_MouseClick(object sender, MouseEventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            // Both labels are created together in Operator_MouseClick, but each is checked for
            // null before it is touched.
            if (_lbOpereatorNo == null)
            {
                return;
            }
            if (_lbOpereatorYes == null)
            {
                return;
            }
            _lbOpereatorYes.Visible = false;
            _lbOpereatorNo.Visible = false;
        }

        /// <summary>
        /// Shows the shared allow and reject labels stacked above the operate label that was
        /// clicked, on the same tile, so the handlers for those labels can read the student from
        /// their Parent.Tag.
        /// </summary>
        void Operator_MouseClick(object sender, MouseEventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            Label lbOperator = (Label)sender;
            if (_lbOpereatorYes == null)
            {
                _lbOpereatorYes = new Label();
                // Placed 22 px above the operate label. With the operate label at (115, 89) from
                // CreateRemoteControl, allow lands at (115, 67) and reject 44 px up at (115, 45).
                _lbOpereatorYes.Location = new Point(lbOperator.Location.X, lbOperator.Location.Y - 22);
                _lbOpereatorYes.AutoSize = false;
                _lbOpereatorYes.Visible = true;
                _lbOpereatorYes.TextAlign = ContentAlignment.MiddleCenter;
                _lbOpereatorYes.Size = lbOperator.Size;
                _lbOpereatorYes.Text = "允许";
                _lbOpereatorYes.BackColor = lbOperator.BackColor;
                _lbOpereatorYes.ForeColor = lbOperator.ForeColor;
                _lbOpereatorYes.Parent = lbOperator.Parent;
                _lbOpereatorYes.MouseClick += new MouseEventHandler(lbOpereatorYes_MouseClick);
            }
            else
            {
                // When reused, only the parent changes and the position set at creation is kept.
                // This lines up because every tile places its operate label at the same point.
                _lbOpereatorYes.Parent = lbOperator.Parent;
                _lbOpereatorYes.Visible = true;
            }
            if (_lbOpereatorNo == null)
            {
                _lbOpereatorNo = new Label();
                _lbOpereatorNo.Location = new Point(lbOperator.Location.X, lbOperator.Location.Y - 44);
                _lbOpereatorNo.AutoSize = false;
                _lbOpereatorNo.Visible = true;
                _lbOpereatorNo.TextAlign = ContentAlignment.MiddleCenter;
                _lbOpereatorNo.Size = lbOperator.Size;
                _lbOpereatorNo.Text = "拒绝";
                _lbOpereatorNo.BackColor = lbOperator.BackColor;
                _lbOpereatorNo.ForeColor = lbOperator.ForeColor;
                _lbOpereatorNo.Parent = lbOperator.Parent;
                _lbOpereatorNo.MouseClick += new MouseEventHandler(lbOpereatorNo_MouseClick);
            }
            else
            {
                _lbOpereatorNo.Parent = lbOperator.Parent;
                _lbOpereatorNo.Visible = true;
            }
        }

        private void lbOpereatorNo_MouseClick(object sender, MouseEventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            Label lbOpereatorNo = (Label)sender;
            // The reject label's parent is the tile panel, and its Tag is the RemoteUser.
            RemoteUser remoteUser = (RemoteUser)lbOpereatorNo.Parent.Tag;
            remoteUser.IsOperator = false;
            remoteUser.Operator.Visible = false;

            // Tells the student that the request was refused: a CancelHost packet carrying the
            // local nickname is sent to the student's AnyChatId.
            JSONPacket json = new JSONPacket();
            json.Code = CODE.CancelHost;
            json.Nickname = _localUser.Nickname;
            ZalreVia.SendTextMessage(remoteUser.AnyChatId, json.GetJson());

            _lbOpereatorYes.Visible = false;
            _lbOpereatorNo.Visible = false;

            // A student who is still raising hands keeps its place. Otherwise, with no operate or
            // raise-hands state left, the tile is moved back.
            if (remoteUser.IsRaiseHands)
            {
                return;
            }

            MoveToBehindLocation(remoteUser);
        }

        /// <summary>
        /// Grants control to the student whose tile currently holds the allow label.
        /// </summary>
        private void lbOpereatorYes_MouseClick(object sender, MouseEventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            RemoteUser remoteUser = (RemoteUser)_lbOpereatorYes.Parent.Tag;
            // Without CanControl, the handover handler runs both before and after the tile is
            // brought forward. With CanControl, it runs only after.
            if (!_userState.CanControl)
            {
                lbHandOverControl_Click(sender, e);
            }
            // Runs the same handling as a double-click on the student's tile before control is
            // handed over.
            DoubleClickBottomHeadVideo(remoteUser);
            lbHandOverControl_Click(sender, e);
            _lbOpereatorYes.Visible = false;
            _lbOpereatorNo.Visible = false;
        }
        #endregion

        #region SwitchRemoteControl

        /// <summary>
        /// Binds a student to an existing set of tile controls. It retags the panel and three
        /// labels, then refreshes the nickname and video visibility. The operate and raise-hands
        /// visibility and text, and the speech image, stay as the tile's previous occupant left
        /// them.
        /// </summary>
        private void SwitchRemoteControl(RemoteUser remoteUser, RemoteControl remoteControls)
        {
            remoteUser.HeadVideo = remoteControls.HeadVideo;
            remoteUser.NicknameDis = remoteControls.NicknameDis;
            remoteUser.OpenVideo = remoteControls.OpenVideo;
            remoteUser.Operator = remoteControls.Operator;
            remoteUser.RaiseHands = remoteControls.RaiseHands;
            remoteUser.OpenSpeak = remoteControls.OpenSpeak;

            // These Tags are what the click handlers read, so without them a click would still act
            // on the previous user. The operate label has no Tag and resolves the user through the
            // panel.
            remoteUser.HeadVideo.Tag = remoteUser;
            remoteUser.OpenVideo.Tag = remoteUser;
            remoteUser.RaiseHands.Tag = remoteUser;
            remoteUser.OpenSpeak.Tag = remoteUser;

            remoteUser.NicknameDis.Text = remoteUser.Nickname;
            remoteUser.OpenVideo.Visible = remoteUser.HeadCamerasAvailable;

        }

        /// <summary>
        /// Records a user's current controls so they can be handed to another user through
        /// SwitchRemoteControl. The new RemoteControl holds references to them, not copies.
        /// </summary>
        private RemoteControl GetRemoteControl(RemoteUser remoteUser)
        {
            RemoteControl remoteControl = new RemoteControl();
            remoteControl.HeadVideo = remoteUser.HeadVideo;
            remoteControl.NicknameDis = remoteUser.NicknameDis;
            remoteControl.OpenVideo = remoteUser.OpenVideo;
            remoteControl.Operator = remoteUser.Operator;
            remoteControl.RaiseHands = remoteUser.RaiseHands;
            remoteControl.OpenSpeak = remoteUser.OpenSpeak;
            return remoteControl;
        } 
        #endregion

        #region 申请主讲,取消主讲,申请发言,取消发言
        /// <summary>
        /// Handles a student's request to become operator. It replies HostFail when the display
        /// area is full of busy students, and otherwise marks the sender as operating and brings
        /// its tile forward if needed.
        /// </summary>
        private void ApplyHost(int fromAnyChatId)
        {
            if (_activeStudentUser != null && _activeStudentUser.AnyChatId == fromAnyChatId)
            {
                return;
            }

            // For example, 3 displayed students raising hands and 1 operating make the count 4,
            // which equals DISPLAYREMOTECOUNT, so the request is refused. With 3 busy students it
            // goes on.
            int iStudentCount = 0;
            foreach (RemoteUser remoteUser in _displayRemoteUserList)
            {
                if (remoteUser.IsRaiseHands || remoteUser.IsOperator)
                {
                    ++iStudentCount;
                }
            }
            if (iStudentCount == DISPLAYREMOTECOUNT)      // 展示框中有4个学生 并且都是举手或操作，不允许申请主讲
            {
                JSONPacket json = new JSONPacket();
                json.Code = CODE.HostFail;
                json.Nickname = _localUser.Nickname;
                ZalreVia.SendTextMessage(fromAnyChatId, json.GetJson());
                return;
            }

            // The sender must be in _notActiveRemoteUserList. Otherwise the request is dropped and
            // no reply is sent.
            RemoteUser remoteUserHost = null;
            foreach (RemoteUser remoteUser in _notActiveRemoteUserList)
            {
                if (remoteUser.AnyChatId == fromAnyChatId)
                {
                    remoteUserHost = remoteUser;
                    break;
                }
            }
            if (remoteUserHost == null)
            {
                return;
            }
            // isMove is taken before IsOperator is set, so a student who already holds a front
            // slot for raising hands or operating is not moved a second time. A sender not found
            // in _notActiveRemoteUserList is ignored.
            bool isMove = !remoteUserHost.IsRaiseHands && !remoteUserHost.IsOperator;
            // The label text is set to the operate caption; in this method, only
            // MoveToFrontLocation can change the tile's position.
            remoteUserHost.IsOperator = true;
            remoteUserHost.Operator.Text = "操作";
            if (isMove)
            {
                MoveToFrontLocation(remoteUserHost);
            }
        }

        /// <summary>
        /// With Administrative set, it clears the sender's operate state when a student withdraws
        /// or is refused. Otherwise it is the student's side: it resets the apply-host button and
        /// shows a notice saying the request was rejected or cancelled.
        /// </summary>
        private void CancelHost(int fromAnyChatId)
        {
            if (_userState.Administrative)
            {
                // For the active student, only the flag and the label text are cleared and
                // KillMessageBox is called. The tile stays where it is and the label's visibility
                // is unchanged.
                if (_activeStudentUser != null && _activeStudentUser.AnyChatId == fromAnyChatId)
                {
                    _activeStudentUser.IsOperator = false;
                    _activeStudentUser.Operator.Text = string.Empty;
                    KillMessageBox();
                    return;
                }

                RemoteUser remoteUserCancel = null;
                foreach (RemoteUser remoteUser in _notActiveRemoteUserList)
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
                // A cancel from a student who is not operating changes nothing.
                if (!remoteUserCancel.IsOperator)
                {
                    return;
                }
                remoteUserCancel.IsOperator = false;
                remoteUserCancel.Operator.Text = string.Empty;
                remoteUserCancel.Operator.Visible = false;

                // The tile moves back only when the student is neither raising hands nor outside
                // the display list.
                if (remoteUserCancel.IsRaiseHands)
                {
                    return;
                }
                if (!_displayRemoteUserList.Contains(remoteUserCancel))
                {
                    return;
                }
                MoveToBehindLocation(remoteUserCancel);
            }
            else
            {
                // Restores the button to the blue used by the tile labels, with the apply-host
                // image and caption, so the student can apply again.
                btnApplyHost.ForeColor = Color.FromArgb(0, 160, 233);
                btnApplyHost.Image = Resources.Video_MidOperator;
                btnApplyHost.Text = "申请主讲";
                // The message box is given a 3000 ms timeout, so it closes by itself.
                PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "你的主讲申请已被拒绝/你已取消申请主讲", "提示", 0, 0, 3000);
            }
        }

        /// <summary>
        /// With Administrative set, it clears the sender's raised hand. Otherwise it resets the
        /// local apply-speak button and shows a notice that the request to speak was rejected.
        /// </summary>
        private void CancelRaiseHands(int fromAnyChatId)
        {
            if (_userState.Administrative)
            {
                RemoteUser remoteUserCancel = null;
                foreach (RemoteUser remoteUser in _notActiveRemoteUserList)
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
                // Cancels from students who are not raising hands are ignored.
                if (!remoteUserCancel.IsRaiseHands)
                {
                    return;
                }
                remoteUserCancel.IsRaiseHands = false;
                remoteUserCancel.RaiseHands.Text = string.Empty;
                remoteUserCancel.RaiseHands.Visible = false;
                // A student who is still operating keeps its tile as it is.
                if (remoteUserCancel.IsOperator)
                {
                    return;
                }
                // Runs the raise-hands click handler on this tile, passing the label as sender and
                // null arguments. By then IsRaiseHands is already false.
                if (_displayRemoteUserList.Contains(remoteUserCancel))
                {
                    raiseHandsClick(remoteUserCancel.RaiseHands, null);
                }
            }
            else
            {
                // Restores the apply-speak button's blue colour, image and caption, then shows a
                // notice that closes after 3000 ms.
                btnApplySpeak.ForeColor = Color.FromArgb(0, 160, 233);
                btnApplySpeak.Image = Resources.Video_MidRaiseHands;
                btnApplySpeak.Text = "申请发言";
                PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "你的发言申请已被拒绝", "提示", 0, 0, 3000);
            }
        }
        #endregion
    }
}
