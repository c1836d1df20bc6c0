/*
 * For a normal login, each text message that AnyChat delivers is parsed as a JSON packet and
 * routed by its Code to a handler. Handlers change controls, start or stop video and audio, or
 * reply to the sender through ZalreVia. InitAnyChat sets SDK options, registers the receive
 * callbacks and then connects, and Login runs it only after the form's state and layout are
 * prepared. SetHeartbeat starts a one-minute timer that counts a teacher's free-mode minutes and
 * checks a visitor's trial time. The remaining helpers start, stop and reposition remote and local
 * video, and swap which label and panel pair fills the large main area, with _userState.MainLabel
 * and MainPanel holding the current main pair.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows.Forms;
using System.Linq;
using ANYCHATAPI;
using System.Threading;
using LanriLor.Utility;
using static LanriLor.Utility.PubUtility;
using LanriLor.WebReference;
using LanriLor.Model;
using Newtonsoft.Json;

namespace LanriLor.UI.Common
{
    /// <summary>
    /// 微课堂
    /// </summary>
    public partial class FrmMinClassroom : Form
    {
        /// <summary>
        /// SDK选项：应用GUID
        /// </summary>
        private const int SdkOptionAppGuid = 300;

        /// <summary>
        /// SDK选项：视频目录
        /// </summary>
        private const int SdkOptionVideoPath = 20;

        /// <summary>
        /// 短信接收
        /// </summary>
        private void Received_Text(int fromAnyChatId, int toAnyChatId, string jsonString, bool isserect)
        {
            // Packets are dropped before parsing for any login type other than Normal, so only
            // normal users react to classroom messages.
            if (_userState.LoginType != LoginType.Normal)
            {
                return;
            }

            JSONPacket jsonPacket;
            // DeserializeAnonymousType fills a JSONPacket from the text. Only Code and Nickname
            // are read from it here; handlers that need other fields receive jsonString and parse
            // it into their own packet types.
            try
            {
                // 遇到解析错误，丢弃数据包
                jsonPacket = JsonConvert.DeserializeAnonymousType(jsonString, new JSONPacket());
            }
            catch (Exception ex)
            {
                // The full exception text is logged and the message is dropped, so a malformed
                // packet never reaches the switch.
                Log.Append(ex.ToString(), true);
                return;
            }

            // Codes without a case fall to default and are ignored. Some cases pass the sender's
            // AnyChat id, some pass the raw JSON, and some only update controls directly.
            switch (jsonPacket.Code)
            {
                case CODE.ApplyRaiseHands:
                    ApplyRaiseHands(fromAnyChatId);
                    break;
                case CODE.CancelRaiseHands:
                    CancelRaiseHands(fromAnyChatId);
                    break;
                case CODE.RaiseHandsFail:
                    // A failed raise-hands request puts the apply-to-speak button back to its
                    // apply color, image and text.
                    btnApplySpeak.ForeColor = Color.FromArgb(0, 160, 233);
                    btnApplySpeak.Image = Properties.Resources.Video_MiniRaiseHands;
                    btnApplySpeak.Text = "申请发言";
                    break;
                case CODE.EnquireOperator:
                    EnquireOperator(fromAnyChatId, jsonPacket.Nickname);
                    break;
                case CODE.StartStudentSpeak:
                    StartStudentSpeak(jsonString);
                    break;
                case CODE.StopStudentSpeak:
                    StopStudentSpeak(jsonString);
                    break;
                case CODE.AnswerOperator:
                    AnswerOperator(jsonString);
                    break;
                case CODE.EnquireCoursewareImage:
                    EnquireCoursewareImage(fromAnyChatId);
                    break;
                case CODE.SwitchCoursewareImage:
                    SwitchCoursewareImage(jsonString);
                    break;
                case CODE.EnlargeCoursewareImage:
                    EnlargeCoursewareImage();
                    break;
                case CODE.EnlargeWhiteBoard:
                    EnlargeWhiteBoard();
                    break;
                case CODE.PushCoursewareImageToWhiteBoard:
                    PushCoursewareImageToWhiteBoard();
                    break;
                case CODE.EnlargeTeacherHeadVideo:
                    EnlargeTeacherHeadVideo();
                    break;
                case CODE.EnlargeTeacherDeskVideo:
                    // On this code the administrative user enlarges its own desk video, and every
                    // other user enlarges the teacher's remote desk video.
                    if (_userState.Administrative)
                    {
                        EnlargeTeacherOwnDeskVideo();
                    }
                    else
                    {
                        EnlargeTeacherDeskVideo();
                    }
                    break;
                case CODE.EnlargeStudentHeadVideo:
                    // The packet names whose head video to enlarge. If it names the local user,
                    // the own-video view is used. Administrative users call the overload without
                    // arguments, and others pass the parsed packet so the named remote video is
                    // enlarged. The return statements end the handler just as break would, because
                    // nothing follows the switch.
                    JSONSRemoteVideo remoteHeadVideo = JsonConvert.DeserializeAnonymousType(jsonString, new JSONSRemoteVideo());
                    if (remoteHeadVideo.RemoteAnyChatId == _localUser.AnyChatId)
                    {
                        EnlargeStudentOwnHeadVideo();
                        return;
                    }
                    if (_userState.Administrative)
                    {
                        EnlargeStudentHeadVideo();
                        return;
                    }
                    EnlargeStudentHeadVideo(remoteHeadVideo);
                    break;
                case CODE.EnlargeStudentDeskVideo:
                    // Same three-way choice as the head-video case, applied to desk video: own
                    // desk first, then the administrative overload, then the remote video named in
                    // the packet.
                    JSONSRemoteVideo remoteDeskVideo = JsonConvert.DeserializeAnonymousType(jsonString, new JSONSRemoteVideo());
                    if (remoteDeskVideo.RemoteAnyChatId == _localUser.AnyChatId)
                    {
                        EnlargeStudentOwnDeskVideo();
                        return;
                    }
                    if (_userState.Administrative)
                    {
                        EnlargeStudentDeskVideo();
                        return;
                    }
                    EnlargeStudentDeskVideo(remoteDeskVideo);
                    break;
                case CODE.ApplyHost:    // 申请主讲
                    // ApplyHost always runs first. The question dialog appears only when the
                    // requester is the student currently held in _activeStudentUser. For example,
                    // if student 7 applies while student 3 is active, only ApplyHost(7) runs.
                    ApplyHost(fromAnyChatId);
                    if (_activeStudentUser == null || _activeStudentUser.AnyChatId != fromAnyChatId)
                    {
                        break;
                    }
                    // 学生拿到控制权，询问老师且强制交出控制权
                    DialogResult dr = MessageBox.Show(jsonPacket.Nickname + "申请主讲，是否要交出控制权？", "询问框", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    // The dialog's title is the one KillMessageBox searches for. A dialog closed
                    // by WM_CLOSE does not return OK, so it takes the CancelHost path below.
                    if (dr == DialogResult.OK)
                    {
                        // Even after OK, control is handed over only while btnControl shows the
                        // recall text. Otherwise the case ends without sending the student either
                        // GetControl or CancelHost.
                        if (btnControl.Text != "回收控制权")
                        {
                            break;
                        }
                        JSONPacket getControlJsonPacket = new JSONPacket();
                        // The student-desk view is cancelled before local control is switched off
                        // and the sync buttons, control button and label switch to the handed-over
                        // state.
                        if (_userState.IsSeeStudentDesk)
                        {
                            CancelSeeStudentDesk();
                        }

                        SetControl(false);
                        btnSynchronous.BackgroundImage = Properties.Resources.Video_Synchronization;
                        btnNotSynchronous.BackgroundImage = Properties.Resources.Video_NotSynchronization;
                        btnControl.Text = "交出控制权";
                        lbControl.Text = "回收控制权";
                        // The active student's operator flag and operator label are cleared before
                        // the GetControl packet is sent to that student alone.
                        _activeStudentUser.IsOperator = false;
                        _activeStudentUser.Operator.Text = string.Empty;

                        // The packet carries this user's nickname. The return skips the CancelHost
                        // reply that follows.
                        getControlJsonPacket.Code = CODE.GetControl;
                        getControlJsonPacket.Nickname = _localUser.Nickname;
                        ZalreVia.SendTextMessage(_activeStudentUser.AnyChatId, getControlJsonPacket.GetJson());
                        return;
                    }
                    // Any result other than OK answers the same active student with CancelHost.
                    JSONPacket cJonPacket = new JSONPacket();
                    cJonPacket.Code = CODE.CancelHost;
                    cJonPacket.Nickname = _localUser.Nickname;
                    ZalreVia.SendTextMessage(_activeStudentUser.AnyChatId, cJonPacket.GetJson());
                    break;
                case CODE.CancelHost:
                    CancelHost(fromAnyChatId);
                    break;
                case CODE.Chat:
                    Chat(jsonString);
                    break;
                case CODE.SwitchVideoSet:
                    SwitchVideoSet(jsonString);
                    break;
                case CODE.SwitchBitRate:
                    SwitchBitRate(jsonString);
                    break;
                case CODE.DeleteCourseware:
                    DeleteCourseware(jsonString);
                    break;
                case CODE.RefreshCourseware:
                    RefreshCourseware(jsonString);
                    break;
                case CODE.GetControl: // 获得控制权
                    // After GetControl takes effect locally, the host button switches to its
                    // cancel state and a timed notice reports that control was granted.
                    GetControl();
                    btnApplyHost.ForeColor = Color.FromArgb(149, 149, 149);
                    btnApplyHost.Image = Properties.Resources.Video_MiniCancelOperator;
                    btnApplyHost.Text = "取消主讲";

                    PubUtility.MessageBoxTimeoutA(new IntPtr(0), "你已获得控制权！", "提示", 0, 0, 3000);
                    break;
                case CODE.CancelControl:  // 回收控制权
                    // This is the reverse of the GetControl case. Control is withdrawn and the
                    // host button returns to the same color used by the raise-hands reset, with
                    // the apply image and text.
                    CancelControl();

                    btnApplyHost.ForeColor = Color.FromArgb(0, 160, 233);
                    btnApplyHost.Image = Properties.Resources.Video_MiniOperator;
                    btnApplyHost.Text = "申请主讲";

                    PubUtility.MessageBoxTimeoutA(new IntPtr(0), "老师已回收控制权！", "提示", 0, 0, 3000);
                    break;
                case CODE.AlreadyCancelControl: // 交出控制权
                    // Control comes back through AlreadyCancelControl, and a timed notice confirms
                    // it. No button is changed in this case.
                    AlreadyCancelControl();

                    PubUtility.MessageBoxTimeoutA(new IntPtr(0), "您已取回控制权！", "提示", 0, 0, 3000);
                    break;
                case CODE.DownloadCourseware:   // 正在下载课件
                    DownloadCoursewareFile(jsonString);
                    break;
                case CODE.ClassOver:
                    // The message is built from lbCourseName before the form closes. DialogResult
                    // is set to No before Close, so the form's result reads No once it has closed.
                    string message = lbCourseName.Text + "课程已结束！";
                    DialogResult = DialogResult.No;
                    Close();
                    PubUtility.MessageBoxTimeoutA(new IntPtr(0), message, "提示", 0, 0, 3000);
                    break;
                case CODE.LimitLogin:
                    // Unlike ClassOver, this case closes the form without setting DialogResult
                    // first.
                    string message1 = "标清模式下只允许一个学生在线！";
                    Close();
                    PubUtility.MessageBoxTimeoutA(new IntPtr(0), message1, "提示", 0, 0, 3000);
                    break;
                case CODE.DeskCameraLose:
                    // An administrative user gets a notice naming the sender. Only the sender's
                    // student-desk panel is then updated, and only if one is registered.
                    if (_userState.Administrative)
                    {
						string cstr = jsonPacket.Nickname + "的桌面摄像头已丢失！";
						PubUtility.MessageBoxTimeoutA(new IntPtr(0), cstr, "提示", 0, 0, 3000);
						string strWindowContent = fromAnyChatId + "-" + PubUtility.STUDENT_DESK;
                        ANYCHATAPI.SystemSetting.PanelInfo pnlWindowContent;
                        // Panels are found in the shared PanelSet by a key of the form "<AnyChat
                        // id>-<video kind>". When no entry exists, the out value stays null and
                        // nothing changes.
                        ANYCHATAPI.SystemSetting.PanelSet.TryGetValue(strWindowContent, out pnlWindowContent);
                        if (pnlWindowContent == null)
                        {
                            break;
                        }
                        // The lost-camera image is chosen by panel height: a panel shorter than
                        // STANDARDHEIGHT gets Video_Lose, and a taller one gets Video_BigLose.
                        if (pnlWindowContent.Panel.Height < STANDARDHEIGHT)
                        {
                            pnlWindowContent.Panel.BackgroundImage = Properties.Resources.Video_Lose;
                            break;
                        }
                        pnlWindowContent.Panel.BackgroundImage = Properties.Resources.Video_BigLose;
                        break;
                    }

                    // Non-administrative users look up both the student-desk key and the
                    // teacher-desk key for the sender. Each lookup is independent, so either
                    // panel, both or neither may be updated.
                    string strTmp = fromAnyChatId + "-" + PubUtility.STUDENT_DESK;
                    string strTeacherTmp = fromAnyChatId + "-" + PubUtility.TEACHER_DESK;
                    ANYCHATAPI.SystemSetting.PanelInfo pnl;
                    ANYCHATAPI.SystemSetting.PanelInfo pnlTeacher;
                    // TryGetValue leaves pnl null when the key is absent, which the null check
                    // below relies on.
                    ANYCHATAPI.SystemSetting.PanelSet.TryGetValue(strTmp, out pnl);
                    if (pnl != null)
                    {
                        if (pnl.Panel.Height < STANDARDHEIGHT)
                        {
                            pnl.Panel.BackgroundImage = Properties.Resources.Video_Lose;
                        }
                        else
                        {
                            pnl.Panel.BackgroundImage = Properties.Resources.Video_BigLose;
                        }
                    }

                    ANYCHATAPI.SystemSetting.PanelSet.TryGetValue(strTeacherTmp, out pnlTeacher);
                    if (pnlTeacher != null)
                    {
                        if (pnlTeacher.Panel.Height < STANDARDHEIGHT)
                        {
                            pnlTeacher.Panel.BackgroundImage = Properties.Resources.Video_Lose;
                        }
                        else
                        {
                            pnlTeacher.Panel.BackgroundImage = Properties.Resources.Video_BigLose;
                        }
                    }
                    break;
                case CODE.HeadCameraLose:
                    // Same handling as DeskCameraLose, using the head-video keys STUDENT_HEAD and
                    // TEACHER_HEAD instead of the desk keys.
                    if (_userState.Administrative)
                    {
						string cstr = jsonPacket.Nickname + "的头像摄像头已丢失！";
						PubUtility.MessageBoxTimeoutA(new IntPtr(0), cstr, "提示", 0, 0, 3000);

						string strWindowContent = fromAnyChatId + "-" + PubUtility.STUDENT_HEAD;
                        ANYCHATAPI.SystemSetting.PanelInfo pnlWindowContent;
                        ANYCHATAPI.SystemSetting.PanelSet.TryGetValue(strWindowContent, out pnlWindowContent);
                        if (pnlWindowContent == null)
                        {
                            break;
                        }
                        if (pnlWindowContent.Panel.Height < STANDARDHEIGHT)
                        {
                            pnlWindowContent.Panel.BackgroundImage = Properties.Resources.Video_Lose;
                            break;
                        }
                        pnlWindowContent.Panel.BackgroundImage = Properties.Resources.Video_BigLose;
                        break;
                    }

                    // Both head keys are checked independently. Each found panel gets the small or
                    // large lost image, depending on STANDARDHEIGHT.
                    string str = fromAnyChatId + "-" + PubUtility.STUDENT_HEAD;
                    string strTeacher = fromAnyChatId + "-" + PubUtility.TEACHER_HEAD;
                    ANYCHATAPI.SystemSetting.PanelInfo pnls;
                    ANYCHATAPI.SystemSetting.PanelInfo pnlsTeacher;
                    ANYCHATAPI.SystemSetting.PanelSet.TryGetValue(str, out pnls);
                    if (pnls != null)
                    {
                        if (pnls.Panel.Height < STANDARDHEIGHT)
                        {
                            pnls.Panel.BackgroundImage = Properties.Resources.Video_Lose;
                        }
                        else
                        {
                            pnls.Panel.BackgroundImage = Properties.Resources.Video_BigLose;
                        }
                    }

                    ANYCHATAPI.SystemSetting.PanelSet.TryGetValue(strTeacher, out pnlsTeacher);
                    if (pnlsTeacher != null)
                    {
                        if (pnlsTeacher.Panel.Height < STANDARDHEIGHT)
                        {
                            pnlsTeacher.Panel.BackgroundImage = Properties.Resources.Video_Lose;
                        }
                        else
                        {
                            pnlsTeacher.Panel.BackgroundImage = Properties.Resources.Video_BigLose;
                        }
                    }

                    break;
                case CODE.StopUserAudio:
                    // Audio is stopped or started for the sender's id taken from the callback, not
                    // for any id inside the packet.
                    ZalreVia.EndAudio(fromAnyChatId);
                    break;
                case CODE.StartUserAudio:
                    ZalreVia.StartAudio(fromAnyChatId);
                    break;
				case CODE.AnswerQuestion:
					// Answer packets are parsed into JSONAnswer, and the sender's id is passed
					// along so the answer can be tied to that user.
					JSONAnswer answerJsonPacket = JsonConvert.DeserializeAnonymousType(jsonString, new JSONAnswer());
					StudentAnswerQuestion(answerJsonPacket, fromAnyChatId);
					break;
				case CODE.AnswerQuestionComplete:
					// A completion packet carries the data passed to CountResult. It uses the same
					// JSONAnswer shape as a single answer.
					JSONAnswer countDataJsonPacket = JsonConvert.DeserializeAnonymousType(jsonString, new JSONAnswer());
					CountResult(countDataJsonPacket);
					break;
				case CODE.PublishResult:
					JSONPublishResult publishResultJsonPacket = JsonConvert.DeserializeAnonymousType(jsonString, new JSONPublishResult());
					PublicRanking(publishResultJsonPacket);
                    break;
				case CODE.EnlargeStudentDeskBitRate:
                    // The bool picks the enlarged (true) or narrowed (false) setting for the
                    // student-desk video.
                    ZalreVia.SwitchVideo(VideoType.StudentDesk, true);
                    break;
				case CODE.NarrowStudentDeskBitRate:
                    ZalreVia.SwitchVideo(VideoType.StudentDesk, false);
                    break;
				case CODE.StartAnswerModel:
                    // Answer mode reuses the sync button handlers with a null sender and null
                    // args: starting answers runs the not-synchronized click, and ending runs the
                    // synchronized click.
                    btnNotSynchronous_Click(null, null);
                    break;
				case CODE.EndAnswerModel:
                    btnSynchronous_Click(null, null);
                    break;
                case CODE.ClassOverRemind:
                    // The reminder text comes from the packet's own Message field. It is passed a
                    // timeout argument of 5000, where the other notices here use 3000.
                    JSONClassOverRemind classOverRemindJsonPacket = JsonConvert.DeserializeAnonymousType(jsonString, new JSONClassOverRemind());
                    PubUtility.MessageBoxTimeoutA(new IntPtr(0), classOverRemindJsonPacket.Message, "提示", 0, 0, 5000);
                    break;
                case CODE.TurnOffMic:
                    TurnOffMic(fromAnyChatId);
                    break;
                case CODE.TurnOnMic:
                    TurnOnMic(fromAnyChatId);
                    break;
                case CODE.PlayVideo:
                    StudentStartPlayVideo(jsonString);
                    break;
                case CODE.EnquireCoursewareVideo:
                    // "AllDownload" is a sentinel meaning the sender has every video. Any other
                    // Message is treated as one video's name and appended to the chat box; for
                    // example, Nickname "A" with Message "lesson1" gives "A: 视频lesson1已下载完成".
                    JSONDonwladEndMessage donwladEndMessageJsonPacket = JsonConvert.DeserializeAnonymousType(jsonString, new JSONDonwladEndMessage());
                    if (donwladEndMessageJsonPacket.Message == "AllDownload")
                    {
                        PubUtility.MessageBoxTimeoutA(new IntPtr(0), donwladEndMessageJsonPacket.Nickname + " 视频已全部下载", "提示", 0, 0, 1500);
                        break;
                    }
                    string str1 = string.Format("{0}: {1}{2}{3}\r\n", donwladEndMessageJsonPacket.Nickname, "视频", donwladEndMessageJsonPacket.Message, "已下载完成");
                    tbChatBox.AppendText(str1);
                    // The unread counter grows only while pnlUserHeadImage is parented to
                    // pnlRight. For example, after two earlier such messages, lbChat shows "(3)".
                    if (pnlUserHeadImage.Parent == pnlRight)
                    {
                        _count.Message++;
                        lbChat.Text = "(" + _count.Message + ")";
                    }
                    break;
                default:
                    break;
            }          
        }

        /// <summary>
        /// 杀掉弹出的询问框
        /// </summary>
        private void KillMessageBox()
        {
            // FindWindow matches a top-level window titled "询问框", the title the ApplyHost dialog
            // uses. PostMessage returns without waiting, so the dialog closes when its own message
            // loop handles WM_CLOSE. If no such window exists, nothing happens.
            IntPtr ptr = FindWindow(null, "询问框");
            if (ptr != IntPtr.Zero)
            {
                PostMessage(ptr, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
            }
        }

        /// <summary>
        /// 透传数据接收
        /// </summary>      
        private void Received_TransBuffer(int userId, IntPtr buf, int len, int userValue)
        {
            // len bytes are copied from the unmanaged buffer into a managed array, so len must not
            // exceed the buffer's real size.
            byte[] tbuf = new byte[len];
            Marshal.Copy(buf, tbuf, 0, len);
           
        }

        /// <summary>
        /// 初始化AnyChat
        /// </summary>
        public void InitAnyChat()
        {
            // The video directory is a Video folder under the startup path. Each string option is
            // passed with its length.
            string path = Application.StartupPath + @"\Video";
            AnyChatCoreSDK.SetSDKOption(SdkOptionAppGuid, ZalreVia.AppGuid, ZalreVia.AppGuid.Length);
            AnyChatCoreSDK.SetSDKOption(SdkOptionVideoPath, path, path.Length);

            // The callbacks are assigned before Connect, so text and buffer messages that arrive
            // once connected reach this form's handlers.
            SystemSetting.Text_OnReceive = Received_Text;
            SystemSetting.TransBuffer_OnReceive = Received_TransBuffer;

            AnyChatCoreSDK.Connect(ZalreVia.ServerDomain, ZalreVia.ServerPort);
        }

        /// <summary>
        /// 定时发送心跳包
        /// </summary>
        public void SetHeartbeat()
        {
            // The interval is 60 × 1000 ms, one minute. AutoReset makes the timer repeat, and
            // because System.Timers.Timer has no SynchronizingObject here, Elapsed runs on a
            // thread-pool thread.
            _heartbeat = new System.Timers.Timer(60 * 1000);
            _heartbeat.Elapsed += Heartbeat;
            _heartbeat.AutoReset = true;
            _heartbeat.Enabled = true;
        }

        /// <summary>
        /// 定时心跳事件
        /// </summary>     
        private void Heartbeat(object source, ElapsedEventArgs e)
        {
            // A new web service client is created on every tick. Only the visitor branch calls it.
            WebReference.MyWebService webService = new WebReference.MyWebService();
            try
            {
                if (_userState.Administrative)  // 教师
                {
                    // In either free-admission quality, a teacher's FreeMinutes grows by one per
                    // tick, so it counts minutes spent in free mode.
                    if (_configData.VideoQuality == VideoQuality.FreeAdmission || _configData.VideoQuality == VideoQuality.HighFreeAdmission)
                    {
                        _count.FreeMinutes++;
                    }

                    // Once the counter passes 60, teacher ticks do nothing more.
                    if (_count.FreeMinutes > 60)
                    {
                        return;
                    }
                    // At exactly 60 the teacher is asked whether to continue. A Yes result resets
                    // the counter, so the next prompt comes after another 60 ticks; any other
                    // result ends the class through ClassOver.
                    if (_count.FreeMinutes == 60)
                    {
                        FrmMessageBox frmMessageBox = new FrmMessageBox("提示", "当前的标清视频已进行了 1 个小时，是否仍继续？", true, 20000);
                        frmMessageBox.SetBtnVisibile(true);
                        frmMessageBox.SetBtnText("确认");
                        frmMessageBox.ShowInTaskbar = false;
                        DialogResult result = frmMessageBox.ShowDialog();
                        if (result == DialogResult.Yes)
                        {
                            _count.FreeMinutes = 0;
                        }
                        else
                        {
                            ClassOver();
                        }
                        return;
                    }
                }
                else if (_userState.IsVisitor)  // 学生游客 
                {
                    // The value comes from the web service for the visitor's room. At 4 or more
                    // the trial-ended dialog is shown, and at 5 or more the form is also closed
                    // first.
                    double remainTime = webService.GetVisitorLessonsTime(_teacherCourse.UserOnRoomId);
                    if (remainTime >= 5)
                    {
                        Close();
                    }
                    if (remainTime >= 4)
                    {
                        FrmMessageBox frmMessageBox = new FrmMessageBox("试用时间", "试用时间已到！还想听老师讲课吗？", true, 3000);
                        frmMessageBox.SetBtnVisibile(true);
                        frmMessageBox.SetBtnText("预约");
                        frmMessageBox.ShowInTaskbar = false;                 
                        frmMessageBox.ShowDialog();
                        return;
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 登录处理
        /// </summary>       
        public void Login(int userId, string nickname, UserType userType,LanriLor.Model.TeacherCourse teacherCourse, ConfigUtility.ConfigData configData)
        {
            // InitAttribute runs first because the steps after it read the state it sets, such as
            // _userState.Administrative. The browse image list is then loaded from the folder
            // dialog's selected path.
            InitAttribute(userId, nickname, userType, teacherCourse, configData);        
            GetBrowseImageList(folderBrowserDialog.SelectedPath);
            
            // A teacher's name goes into lbTeacherName, and the video browse view is opened by
            // calling its click handler directly. Students get the image browse view instead.
            if (_userState.Administrative)
            {
                lbTeacherName.Text = nickname;
                btnVideoBrowse_Click(btnVideoBrowse, null);
            }
            else
            {
                SwitchImageBrowse();
            }

            GetSourceLayout();

            // InitAnyChat runs only after the state and layout steps, so the callbacks it
            // registers find the form already prepared.
            InitAnyChat();

            // The local user's head image is returned through the out parameter into _myImg.
            GetHeadImageFromNet(userId, userType, out _myImg);
        }

        /// <summary>
        /// 刷新远程视频的位置
        /// </summary>
        public void RefreshRemoteVideoPos(User remoteUser, VideoType videoType, Panel remotePnl)
        {
            // The head kinds check HeadCamerasAvailable and the desk kinds check
            // DeskCamerasAvailable. A remote user without the matching camera leaves the panel
            // untouched.
            switch (videoType)
            {
                case VideoType.TeacherHead:
                case VideoType.StudentHead:
                    if (remoteUser.HeadCamerasAvailable)  // 远程用户设置了头像摄像头
                    {
                        ZalreVia.RefreshRemoteVideoPos(remoteUser.AnyChatId, videoType, remotePnl);
                    }
                    break;
                case VideoType.TeacherDesk:
                case VideoType.StudentDesk:
                    if (remoteUser.DeskCamerasAvailable)  // 远程用户设置了桌面摄像头
                    {
                        ZalreVia.RefreshRemoteVideoPos(remoteUser.AnyChatId, videoType, remotePnl);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 开始远程视频，并设置远程视频的背景以及标签
        /// </summary>
        private void StartRemoteVideo(User remoteUser, VideoType videoType, Label lbPrompt, Panel pnlRemote, bool hightBitRate)
        {
            // With the matching camera, the remote video is started in pnlRemote; without it, a
            // placeholder is shown instead.
            switch (videoType)
            {
                case VideoType.TeacherHead:
                case VideoType.StudentHead:
                    if (remoteUser.HeadCamerasAvailable)  // 远程用户设置了头像摄像头
                    {
                        ZalreVia.StartRemoteVideo(remoteUser.AnyChatId, videoType, pnlRemote);
                    }
                    else
                    {
                        // With no head camera, the panel shows the user's head image, looked up by
                        // AnyChat id.
                        pnlRemote.BackgroundImage = GetUserHeadImage(remoteUser.AnyChatId);
                    }
                    // The prompt label is optional. A null label only skips setting its text.
                    if (lbPrompt != null)
                    {
                        lbPrompt.Text = remoteUser.Nickname + "（头像）";
                    }

                    break;
                case VideoType.TeacherDesk:
                case VideoType.StudentDesk:
                    if (remoteUser.DeskCamerasAvailable)  // 远程用户设置了桌面摄像头
                    {
                        ZalreVia.StartRemoteVideo(remoteUser.AnyChatId, videoType, pnlRemote);
                    }                      
                    else  // 远程用户没有设置桌面摄像头
                    {
                        // With no desk camera, the placeholder depends on panel height: at
                        // STANDARDHEIGHT or taller it gets Video_Center, and below that
                        // Video_MinLose, stretched to fit.
                        hightBitRate = pnlRemote.Height >= STANDARDHEIGHT;
                        pnlRemote.BackgroundImage = hightBitRate ? Properties.Resources.Video_Center : Properties.Resources.Video_MinLose;
                        pnlRemote.BackgroundImageLayout = ImageLayout.Stretch;
                    }

                    if (lbPrompt != null)
                    {
                        lbPrompt.Text = remoteUser.Nickname + "（桌面）";
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 结束远程视频
        /// </summary>
        private void EndRemoteVideo(User remoteUser, VideoType videoType)
        {
            // Remote video is stopped only for the kinds whose camera flag is set on the remote
            // user, matching the checks used when starting it.
            switch (videoType)
            {
                case VideoType.TeacherHead:
                case VideoType.StudentHead:
                    if (remoteUser.HeadCamerasAvailable)  // 远程用户设置了头像摄像头
                    {
                        ZalreVia.EndRemoteVideo(remoteUser.AnyChatId, videoType);
                    }
                    break;
                case VideoType.TeacherDesk:
                case VideoType.StudentDesk:
                    if (remoteUser.DeskCamerasAvailable)  // 远程用户设置了桌面摄像头
                    {
                        ZalreVia.EndRemoteVideo(remoteUser.AnyChatId, videoType);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 结束本地视频
        /// </summary>
        private void EndLocalVideo()
        {
            // The local flags come from _configData rather than a User object. Both kinds are
            // ended with student video types, and the method does not check the user's role.
            if (_configData.HeadCamerasAvailable)  // 本地用户安装了头像摄像头
            {
                ZalreVia.EndVideo(_localUser.UserId, _teacherCourse.RoomId, VideoType.StudentHead);
            }
            if (_configData.DeskCamerasAvailable)  // 本地用户安装了桌面摄像头
            {
                ZalreVia.EndVideo(_localUser.UserId, _teacherCourse.RoomId, VideoType.StudentDesk);
            }
        }

        /// <summary>
        /// 转换Panel与Label的位置
        /// </summary>
        /// <param name="newLabel">要转换位置的Label</param>
        /// <param name="newPanel">要转换位置的Panel</param>
        private void SwitchLocation(Label newLabel, Panel newPanel)
        {
            // 不是看学生桌面模式
            _userState.IsSeeStudentDesk = false;
            // The see-student-desk button is reset even when the requested panel is already the
            // main one.
            btnSeeStudentDesk.BackColor = Color.LightGray;
            btnSeeStudentDesk.ForeColor = Color.Black;

            // If the requested panel is already the main panel, only the see-desk state is reset
            // and the layout stays as it is.
            if (newPanel == _userState.MainPanel)
            {
                return;
            }

            // lb and pnl hold the outgoing main pair. Both fonts are captured now so the two
            // labels can trade them at the end.
            Label lb = _userState.MainLabel;
            Panel pnl = _userState.MainPanel;
            Font font1 = lb.Font;
            Font font2 = newLabel.Font;

            lb.Visible = true;  // 是大图标会为false

            // When a teacher moves PPT out of the main area, mouse sharing stops. Every other user
            // in _userHeadImageList is then sent an empty TransBufferEx (null buffer, length 0),
            // with replen passed by ref.
            if (_userState.Administrative && pnl == pnlPPT)  // 如果是老师，大图标是PPT，则关闭演示白板
            {
                _isShare = false;
                btnSharingMouse.ForeColor = Color.FromArgb(149, 149, 149);
                _mousepic.Visible = false;

                int replen = 1;
                foreach (var userHeadImage in _userHeadImageList)
                {
                    if (userHeadImage.AnyChatId != _localUser.AnyChatId)
                    {
                        AnyChatCoreSDK.TransBufferEx(userHeadImage.AnyChatId, null, 0, -1, -1, 0, ref replen);
                    }
                }
            }

            // PPT and the whiteboard hide the screenshot button. Any other new main panel shows it
            // and gets the Video_Center background; for PPT, the new label is also moved into
            // pnlLeft.
            if (newPanel == pnlPPT)   // 大图标是PPT，小图标截图按钮不可见
            {
                btnPhotograph.Visible = false;
                newLabel.Parent = pnlLeft;
            }
            else if (newPanel == pnlWhiteBoard)  // 则大图标是白板，小图标截图按钮不可见
            {
                btnPhotograph.Visible = false;
            }
            else   // 则大图标不是PPT，白板，小图标截图按钮可见
            {
                btnPhotograph.Visible = true;
                newPanel.BackgroundImage = Properties.Resources.Video_Center;
            }

            // The outgoing main panel gets the no-video image unless it is PPT or the whiteboard,
            // which keep their own content.
            if (pnl != pnlPPT && pnl != pnlWhiteBoard)
            {
                pnl.BackgroundImage = Properties.Resources.Video_NotVideo;
            }

            // When the outgoing main is the local desk, the two pairs directly trade location,
            // parent and size. The new main label goes into pnltop1 and its panel onto the form.
            if (_userState.MainLabel == lbLocalDesk)   //旧的大图标是本地桌面，则大图标和小图标直接互换位置
            {
                Point newLabelPoint = lb.Location;
                Point newPanelPoint = pnl.Location;
                Size newPanelSize = pnl.Size;
                lb.Location = newLabel.Location;
                lb.Parent = newLabel.Parent;
                pnl.Location = newPanel.Location;
                pnl.Parent = newPanel.Parent;
                pnl.Size = newPanel.Size;

                newLabel.Location = newLabelPoint;
                newLabel.Parent = pnltop1;

                newPanel.Location = newPanelPoint;
                newPanel.Parent = this;
                newPanel.Size = newPanelSize;

                // The whiteboard toolbar is shown when the whiteboard panel is under 500 wide and
                // hidden otherwise. For example, a width of 320 shows it and a width of 800 hides
                // it.
                if (newLabel == lbWhiteBoard)
                {
                    //白板工具条可见判断
                    if (newPanel.Width < 500)
                    {
                        CustomToolbar.ToolbarVisible(true, pnlWhiteBoard);
                    }
                    else
                    {
                        CustomToolbar.ToolbarVisible(false, pnlWhiteBoard);
                    }
                }
            }
            else   //旧的大图标不是桌面，则大图标和小图标单纯的互换tab的位置
            {
                // Before the whiteboard leaves the main area, a snapshot of it becomes its
                // background and the live connector is hidden.
                if (lb == lbWhiteBoard)  //取下图标如果是白板，白板截图
                {
                    pnlWhiteBoard.BackgroundImage = GetWhiteBoardImage();        //白板截图
                    whiteBoardConnector1.Visible = false;
                }

                // When the local desk becomes main, it takes the outgoing pair's place and size.
                // The outgoing pair is then restored from _controlSourceLayoutList, so lb and pnl
                // must both have entries there.
                if (newLabel == lbLocalDesk)   //新的大图标是本地桌面，则换位容器用现在的大图标区域的大小
                {
                    newLabel.Location = lb.Location;   //大图标位置赋给小图标
                    newLabel.Parent = pnltop1;
                    newPanel.Location = pnl.Location;  //大区域位置赋给小区域
                    newPanel.Parent = this;
                    newPanel.Size = pnl.Size;          //大区域大小赋给小区域大小

                    Point sourceLabelPoint = _controlSourceLayoutList[lb].Point;
                    Point sourcePanelPoint = _controlSourceLayoutList[pnl].Point;
                    Size sourcePanelSize = _controlSourceLayoutList[pnl].Size;
                    // In this branch the restore parent comes from the panel's entry.
                    Control sourceParent = _controlSourceLayoutList[pnl].Parent;

                    lb.Location = sourceLabelPoint;
                    lb.Parent = sourceParent;

                    pnl.Location = sourcePanelPoint;
                    pnl.Parent = sourceParent;
                    pnl.Size = sourcePanelSize;
                }
                else    //新的大图标不是桌面，则大图标和小图标容器原始化后单纯的互换tab的位置
                {
                    // Otherwise the new pair moves to the main area and the outgoing pair returns
                    // to its recorded layout. The local desk pair then fills the slot the new pair
                    // vacated, reusing its old location and parent.
                    Point newLabelPoint = newLabel.Location;
                    Point newPanelPoint = newPanel.Location;
                    Control con = newLabel.Parent;

                    newLabel.Location = lb.Location;
                    newLabel.Parent = pnltop1;

                    newPanel.Location = pnl.Location;
                    newPanel.Parent = this;
                    newPanel.Size = pnl.Size;
                    
                    Point sourceLabelPoint = _controlSourceLayoutList[lb].Point;
                    Point sourcePanelPoint = _controlSourceLayoutList[pnl].Point;
                    Size size = _controlSourceLayoutList[pnl].Size;
                    // In this branch the restore parent comes from the label's entry, not the
                    // panel's.
                    Control sourceParent = _controlSourceLayoutList[lb].Parent;

                    lb.Location = sourceLabelPoint;
                    lb.Parent = sourceParent;

                    pnl.Location = sourcePanelPoint;
                    pnl.Parent = sourceParent;
                    pnl.Size = size;

                    lbLocalDesk.Location = newLabelPoint;
                    lbLocalDesk.Parent = con;

                    pnlLocalDesk.Location = newPanelPoint;
                    pnlLocalDesk.Parent = con;
                }

                // Only one of the two pairs can be the whiteboard, because the two panels are
                // known to differ. Its toolbar is set by its width after the move.
                if (newLabel == lbWhiteBoard)
                {
                    //白板工具条可见判断
                    if (newPanel.Width < 500)
                    {
                        CustomToolbar.ToolbarVisible(true, pnlWhiteBoard);
                    }
                    else
                    {
                        CustomToolbar.ToolbarVisible(false, pnlWhiteBoard);
                    }
                }

                if (lb == lbWhiteBoard)
                {
                    //白板工具条可见判断
                    if (pnl.Width < 500)
                    {
                        CustomToolbar.ToolbarVisible(true, pnlWhiteBoard);
                    }
                    else
                    {
                        CustomToolbar.ToolbarVisible(false, pnlWhiteBoard);
                    }
                }
            }

            // The new pair is recorded as main. The new main label takes the outgoing label's font
            // and color, and the outgoing label takes the new label's former font and the fixed
            // color also used by the cancel-host button.
            _userState.MainLabel = newLabel;
            _userState.MainPanel = newPanel;
            _userState.MainLabel.Font = font1;
            _userState.MainLabel.ForeColor = lb.ForeColor;
            lb.Font = font2;
            lb.ForeColor = Color.FromArgb(149, 149, 149);
        }
       
        /// <summary>
        /// 交换两个Panel的内容
        /// </summary>
        /// <param name="sourcePanel">源</param>
        /// <param name="targetPanel">目标</param>
        private void SwitchPanelLocation(Panel sourcePanel, Panel targetPanel)
        {
            // The target's location, size and parent are saved first because the next lines
            // overwrite them. For example, a source at (0,0) sized 800×600 on the form and a
            // target at (10,500) sized 160×120 in pnlLeft end up fully exchanged.
            Point point = targetPanel.Location;
            Size size = targetPanel.Size;
            Control configPanel = targetPanel.Parent;

            targetPanel.Location = sourcePanel.Location;
            targetPanel.Size = sourcePanel.Size;
            targetPanel.Parent = sourcePanel.Parent;

            sourcePanel.Location = point;
            sourcePanel.Size = size;
            sourcePanel.Parent = configPanel;
        }
    }
}
