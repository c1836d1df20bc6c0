/*
 * Handles the classroom form's side of the AnyChat session. Text messages from the SDK are parsed
 * as JSON packets and dispatched on their Code to form handlers that update buttons, video panels,
 * chat and control hand-over. InitAnyChat registers Received_Text and Received_TransBuffer as SDK
 * callbacks before connecting, so Login must run InitAttribute first: the callbacks and the
 * heartbeat read the state it prepares (_userState, _localUser, _configData, _teacherCourse). A
 * once-a-minute heartbeat counts free-quality minutes for an administrative user or asks a web
 * service how long a visitor has attended. Remote video start, stop and repositioning are gated on
 * each user's camera availability, and SwitchLocation exchanges the main view with another
 * label/panel pair, restoring displaced controls from _controlSourceLayoutList.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ANYCHATAPI;
using LanriLor.Model;
using LanriLor.Utility;
using static LanriLor.Utility.PubUtility;
using LanriLor.WebReference;
using Newtonsoft.Json;

namespace LanriLor.UI.Common
{
    public partial class FrmMidClassroom : Form
    {
        // AnyChat回调事件
        private void Received_Text(int fromAnyChatId, int toAnyChatId, string jsonString, bool isserect)
        {
            // Only a Normal login acts on incoming text; for any other login type every packet is
            // dropped before it is parsed.
            if (_userState.LoginType != LoginType.Normal) return;
            // The payload is first read as a generic JSONPacket only to get Code and Nickname;
            // cases that need more fields parse jsonString again into their own packet type or
            // pass the raw string on.
            JSONPacket recmsg;
            try
            {
                recmsg = JsonConvert.DeserializeAnonymousType(jsonString, new JSONPacket());
            }
            catch (Exception ex)
            {
                // A payload that fails to parse is logged and discarded, so no handler runs for
                // it.
                Log.Append(ex.ToString(), true);
                return;
            }

            switch (recmsg.Code)
            {
                case (CODE.ApplyRaiseHands): //学生申请举手
                    ApplyRaiseHands(fromAnyChatId);
                    break;
                case (CODE.CancelRaiseHands): //学生申请取消举手
                    CancelRaiseHands(fromAnyChatId);
                    break;
                case CODE.RaiseHandsFail:
                    // On RaiseHandsFail the apply-speak button returns to its idle state (blue
                    // text, raise-hands image, original caption), so the user can raise a hand
                    // again.
                    btnApplySpeak.ForeColor = Color.FromArgb(0, 160, 233);
                    btnApplySpeak.Image = Properties.Resources.Video_MidRaiseHands;
                    btnApplySpeak.Text = "申请发言";
                    break;
                case CODE.EnquireOperator: //教师询问是否主讲
                    // The sender's id and nickname are forwarded so the reply can be addressed and
                    // the prompt can name the asker.
                    EnquireOperator(fromAnyChatId, recmsg.Nickname);
                    break;
                case CODE.StartStudentSpeak: //开始学生发言
                    // Start and stop speaking receive the raw JSON because those handlers parse
                    // their own fields.
                    StartStudentSpeak(jsonString);
                    break;
                case CODE.StopStudentSpeak: //取消学生发言
                    StopStudentSpeak(jsonString);
                    break;
                case CODE.AnswerOperator: //学生接听教师主讲
                    AnswerOperator(jsonString);
                    break;
                case CODE.EnquireCoursewareImage: //学生询问并刷新课件
                    EnquireCoursewareImage(fromAnyChatId);
                    break;
                case CODE.SwitchCoursewareImage: //收到切换课件消息
                    SwitchCoursewareImage(jsonString);
                    break;
                case CODE.EnlargeCoursewareImage: //收到放大课件消息
                    EnlargeCoursewareImage();
                    break;
                case CODE.EnlargeWhiteBoard: //收到放大白板消息
                    EnlargeWhiteBoard();
                    break;
                case CODE.PushCoursewareImageToWhiteBoard: //推送课件到白板
                    PushCoursewareImageToWhiteBoard();
                    break;
                case CODE.EnlargeTeacherHeadVideo: //放大教师头像视频
                    EnlargeTeacherHeadVideo();
                    break;
                case CODE.EnlargeTeacherDeskVideo: //放大教师桌面视频
                    // An administrative user enlarges its own desk video; any other user enlarges
                    // the teacher's remote desk video.
                    if (_userState.Administrative)
                    {
                        EnlargeTeacherOwnDeskVideo();
                    }
                    else
                    {
                        EnlargeTeacherDeskVideo();
                    }
                    break;
                case CODE.EnlargeStudentHeadVideo: //放大学生头像视频
                    // The packet names whose video to enlarge. If RemoteAnyChatId is the local
                    // user's own id, the local head video is enlarged; otherwise an administrative
                    // user calls the parameterless overload, and others pass msg so the remote
                    // user can be found.
                    var msg = JsonConvert.DeserializeAnonymousType(jsonString, new JSONSRemoteVideo());
                    if (msg.RemoteAnyChatId == _localUser.AnyChatId)
                    {
                        EnlargeStudentOwnHeadVideo();
                    }
                    else
                    {
                        if (_userState.Administrative)
                        {
                            EnlargeStudentHeadVideo();
                        }
                        else
                        {
                            EnlargeStudentHeadVideo(msg);
                        }
                    }
                    break;
                case CODE.EnlargeStudentDeskVideo: //放大学生桌面视频
                    // Same three-way choice as the head-video case, applied to desk video.
                    var msg1 = JsonConvert.DeserializeAnonymousType(jsonString, new JSONSRemoteVideo());
                    if (msg1.RemoteAnyChatId == _localUser.AnyChatId)
                    {
                        EnlargeStudentOwnDeskVideo();
                    }
                    else
                    {
                        if (_userState.Administrative)
                        {
                            EnlargeStudentDeskVideo();
                        }
                        else
                        {
                            EnlargeStudentDeskVideo(msg1);
                        }
                    }
                    break;
                case CODE.ApplyHost: //学生申请主讲
                    // The request is recorded first; the confirmation dialog only appears when the
                    // sender is the student who is currently active.
                    ApplyHost(fromAnyChatId);
                    if (_activeStudentUser != null && _activeStudentUser.AnyChatId == fromAnyChatId)
                    {
                        // The dialog title is the one KillMessageBox searches for, so this dialog
                        // can be closed from elsewhere. The modal Show blocks this callback until
                        // it is answered or closed.
                        var result = MessageBox.Show(recmsg.Nickname + "申请主讲，是否要交出控制权？", @"询问框",
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                        if (result == DialogResult.OK)
                        {
                            // The hand-over runs only when btnControl shows this caption; with any
                            // other caption, pressing OK changes nothing and sends nothing.
                            if (btnControl.Text == "回收控制权")
                            {
                                // Viewing the student's desk is cancelled before control moves
                                // away.
                                if (_userState.IsSeeStudentDesk)
                                {
                                    CancelSeeStudentDesk();
                                }
                                var json = new JSONPacket();
                                // The local side drops control, restores the sync button images
                                // and swaps the captions of btnControl and lbControl, then clears
                                // the student's operator mark.
                                SetControl(false);
                                btnSynchronous.BackgroundImage = Properties.Resources.Video_Synchronization;
                                btnNotSynchronous.BackgroundImage = Properties.Resources.Video_NotSynchronization;
                                btnControl.Text = "交出控制权";
                                lbControl.Text = "回收控制权";
                                _activeStudentUser.IsOperator = false;
                                _activeStudentUser.Operator.Text = string.Empty;
                                // GetControl is sent to the student with the local nickname; on
                                // the receiving client it reaches the GetControl case below.
                                json.Code = CODE.GetControl;
                                json.Nickname = _localUser.Nickname;
                                ZalreVia.SendTextMessage(_activeStudentUser.AnyChatId, json.GetJson());
                            }
                        }
                        else
                        {
                            // Declining replies with CancelHost so the student's request is
                            // withdrawn on their side.
                            var json = new JSONPacket();
                            json.Code = CODE.CancelHost;
                            json.Nickname = _localUser.Nickname;
                            ZalreVia.SendTextMessage(_activeStudentUser.AnyChatId, json.GetJson());
                        }
                    }
                    break;
                case CODE.HostFail:
                // HostFail and CancelHost are handled the same way, by clearing the sender's
                // request.
                case CODE.CancelHost: //取消申请主讲
                    CancelHost(fromAnyChatId);
                    break;
                case CODE.Chat: //教师聊天
                    // Each chat line is "Nickname: Message" plus CRLF; for example Nickname "Li"
                    // and Message "hi" append "Li: hi\r\n".
                    var chatMessage = JsonConvert.DeserializeAnonymousType(jsonString, new JSONChat());
                    var chatContent = string.Format("{0}: {1}\r\n", chatMessage.Nickname, chatMessage.Message);
                    tbChatBox.AppendText(chatContent);
                    // The unread counter in lbChat grows only while pnlUserHeadImage is parented
                    // to pnlRight; after three such messages it reads "(3)".
                    if (pnlUserHeadImage.Parent == pnlRight)
                    {
                        _count.Message++;
                        lbChat.Text = "(" + _count.Message + ")";
                    }
                    break;
                case (CODE.SwitchVideoSet): //教师切换视频设定
                    SwitchVideoSet(jsonString);
                    break;
                case (CODE.SwitchBitRate): //教师切换码率

                    SwitchBitRate(jsonString);
                    break;
                case CODE.DeleteCourseware:
                    DeleteCourseware(jsonString);
                    break;
                case CODE.RefreshCourseware:
                    RefreshCourseware(jsonString);
                    break;
                case CODE.GetControl:
                    // The local user takes control, the apply-host button switches to its cancel
                    // state, and a notice is shown through MessageBoxTimeoutA with 3000 ms as its
                    // timeout.
                    GetControl();
                    btnApplyHost.ForeColor = Color.FromArgb(149, 149, 149);
                    btnApplyHost.Image = Properties.Resources.Video_MidCancelOperator;
                    btnApplyHost.Text = "取消主讲";
                    PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "你已获得控制权！", "提示", 0, 0, 3000);
                    break;
                case CODE.CancelControl:
                    // Reverses the GetControl case: control is dropped and the apply-host button
                    // returns to its default blue state.
                    CancelControl();
                    btnApplyHost.ForeColor = Color.FromArgb(0, 160, 233);
                    btnApplyHost.Image = Properties.Resources.Video_MidOperator;
                    btnApplyHost.Text = "申请主讲";
                    PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "老师已回收控制权！", "提示", 0, 0, 3000);
                    break;
                case CODE.AlreadyCancelControl:
                    AlreadyCancelControl();
                    PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "您已取回控制权！", "提示", 0, 0, 3000);
                    break;
                case CODE.DownloadCourseware:
                    DownloadCourseware(jsonString);
                    break;
                case CODE.ClassOver:
                    // The course name is read before Close. DialogResult is set to No first, so
                    // the code that showed this form sees No.
                    string str = lbCourseName.Text + "课程已结束！";
                    DialogResult = DialogResult.No;
                    Close();
                    PubUtility.MessageBoxTimeoutA(IntPtr.Zero, str, "提示", 0, 0, 3000);
                    break;
                case CODE.LimitLogin:
                    // Unlike ClassOver, this path closes without setting DialogResult.
                    string limitLoginMessage = "标清模式下只允许一个学生在线！";
                    Close();
                    PubUtility.MessageBoxTimeoutA(IntPtr.Zero, limitLoginMessage, "提示", 0, 0, 3000);
                    break;
                case CODE.DeskCameraLose: //学生桌面视频丢失
                    // Video panels are looked up in SystemSetting.PanelSet by
                    // "<senderAnyChatId>-<suffix>". An administrative user gets a notice and
                    // updates only the student desk panel; other users update both the student and
                    // teacher desk panels for the sender.
                    if (_userState.Administrative)
                    {
                        string message = recmsg.Nickname + "的桌面摄像头已丢失！";
                        PubUtility.MessageBoxTimeoutA(IntPtr.Zero, message, "提示", 0, 0, 3000);
                        string key = fromAnyChatId + "-" + PubUtility.STUDENT_DESK;
                        ANYCHATAPI.SystemSetting.PanelInfo value;
                        // The nested if has no braces, so it belongs to the TryGetValue test; a
                        // missing key or null entry leaves every panel unchanged.
                        if (ANYCHATAPI.SystemSetting.PanelSet.TryGetValue(key, out value) && value != null)
                        if (value.Panel.Height < STANDARDHEIGHT)
                        {
                            value.Panel.BackgroundImage = Properties.Resources.Video_Lose;
                        }
                        else
                        {
                            value.Panel.BackgroundImage = Properties.Resources.Video_BigLose;
                        }
                    }
                    else
                    {
                        string studentDeskKey = fromAnyChatId + "-" + PubUtility.STUDENT_DESK;
                        string teacherDeskKey = fromAnyChatId + "-" + PubUtility.TEACHER_DESK;
                        ANYCHATAPI.SystemSetting.PanelInfo studentDeskPanel;
                        // TryGetValue leaves the out variable null when the key is absent, so the
                        // null check below covers both a missing key and a stored null.
                        ANYCHATAPI.SystemSetting.PanelSet.TryGetValue(studentDeskKey, out studentDeskPanel);
                        if (studentDeskPanel != null)
                        {
                            if (studentDeskPanel.Panel.Height < STANDARDHEIGHT)
                            {
                                studentDeskPanel.Panel.BackgroundImage = Properties.Resources.Video_Lose;
                            }
                            else
                            {
                                studentDeskPanel.Panel.BackgroundImage = Properties.Resources.Video_BigLose;
                            }
                        }
                        ANYCHATAPI.SystemSetting.PanelInfo teacherDeskPanel;
                        ANYCHATAPI.SystemSetting.PanelSet.TryGetValue(teacherDeskKey, out teacherDeskPanel);
                        if (teacherDeskPanel != null)
                        {
                            if (teacherDeskPanel.Panel.Height < STANDARDHEIGHT)
                            {
                                teacherDeskPanel.Panel.BackgroundImage = Properties.Resources.Video_Lose;
                            }
                            else
                            {
                                teacherDeskPanel.Panel.BackgroundImage = Properties.Resources.Video_BigLose;
                            }
                        }
                    }
                    break;
                case CODE.HeadCameraLose: //学生头像视频丢失
                    // Same logic as DeskCameraLose, using the head-video key suffixes.
                    if (_userState.Administrative)
                    {
                        string message = recmsg.Nickname + "的头像摄像头已丢失！";
                        PubUtility.MessageBoxTimeoutA(IntPtr.Zero, message, "提示", 0, 0, 3000);
                        string key = fromAnyChatId + "-" + PubUtility.STUDENT_HEAD;
                        ANYCHATAPI.SystemSetting.PanelInfo value;
                        if (ANYCHATAPI.SystemSetting.PanelSet.TryGetValue(key, out value) && value != null)
                        if (value.Panel.Height < STANDARDHEIGHT)
                        {
                            value.Panel.BackgroundImage = Properties.Resources.Video_Lose;
                        }
                        else
                        {
                            value.Panel.BackgroundImage = Properties.Resources.Video_BigLose;
                        }
                    }
                    else
                    {
                        string studentHeadKey = fromAnyChatId + "-" + PubUtility.STUDENT_HEAD;
                        string teacherHeadKey = fromAnyChatId + "-" + PubUtility.TEACHER_HEAD;
                        ANYCHATAPI.SystemSetting.PanelInfo studentHeadPanel;
                        ANYCHATAPI.SystemSetting.PanelSet.TryGetValue(studentHeadKey, out studentHeadPanel);
                        if (studentHeadPanel != null)
                        {
                            if (studentHeadPanel.Panel.Height < STANDARDHEIGHT)
                            {
                                studentHeadPanel.Panel.BackgroundImage = Properties.Resources.Video_Lose;
                            }
                            else
                            {
                                studentHeadPanel.Panel.BackgroundImage = Properties.Resources.Video_BigLose;
                            }
                        }
                        ANYCHATAPI.SystemSetting.PanelInfo teacherHeadPanel;
                        ANYCHATAPI.SystemSetting.PanelSet.TryGetValue(teacherHeadKey, out teacherHeadPanel);
                        if (teacherHeadPanel != null)
                        {
                            if (teacherHeadPanel.Panel.Height < STANDARDHEIGHT)
                            {
                                teacherHeadPanel.Panel.BackgroundImage = Properties.Resources.Video_Lose;
                            }
                            else
                            {
                                teacherHeadPanel.Panel.BackgroundImage = Properties.Resources.Video_BigLose;
                            }
                        }
                    }
                    break;
                case CODE.StopUserAudio: //取消用户语音
                    // Audio is stopped or resumed for the sender only, keyed by their AnyChat id.
                    ZalreVia.EndAudio(fromAnyChatId);
                    break;
                case CODE.StartUserAudio: //恢复用户语音
                    ZalreVia.StartAudio(fromAnyChatId);
                    break;
                case CODE.AnswerQuestion: //学生回答问题
                    // An answer is parsed into JSONAnswer and paired with the sender's id;
                    // completion and result packets below only need their own payload.
                    var answerResult = JsonConvert.DeserializeAnonymousType(jsonString, new JSONAnswer());
                    StudentAnswerQuestion(answerResult, fromAnyChatId);
                    break;
                case CODE.AnswerQuestionComplete: //学生回答问题完成
                    var answerResultA = JsonConvert.DeserializeAnonymousType(jsonString, new JSONAnswer());
                    CountResult(answerResultA);
                    break;
                case CODE.PublishResult: //发布结果
                    var resultJson = JsonConvert.DeserializeAnonymousType(jsonString, new JSONPublishResult());
                    PublicRanking(resultJson);
                    break;
                case CODE.EnlargeStudentDeskBitRate: //桌面视频高清
                    // Switches the student desk stream to high (true) or standard (false) quality.
                    ZalreVia.SwitchVideo(VideoType.StudentDesk, true);
                    break;
                case CODE.NarrowStudentDeskBitRate: //桌面视频标清
                    ZalreVia.SwitchVideo(VideoType.StudentDesk, false);
                    break;
                case CODE.StartAnswerModel:
                    // The answer-mode codes reuse the sync button click handlers, passing null
                    // sender and args, so those handlers must not read either one.
                    btnNotSynchronous_Click(null, null);
                    break;
                case CODE.EndAnswerModel:
                    btnSynchronous_Click(null, null);
                    break;
                case CODE.ClassOverRemind: //下课提醒
                    var classOverJson = JsonConvert.DeserializeAnonymousType(jsonString, new JSONClassOverRemind());
                    // The reminder text comes from the packet and is shown with a 5000 ms timeout,
                    // longer than the other notices.
                    PubUtility.MessageBoxTimeoutA(IntPtr.Zero, classOverJson.Message, "提示", 0, 0, 5000);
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
                    {
                        var downloadMsg = JsonConvert.DeserializeAnonymousType(jsonString, new JSONDonwladEndMessage());
                        // "AllDownload" is a marker value that shows a short notice. Any other
                        // Message is a video name, so Nickname "Wang" with Message "1" appends
                        // "Wang: 视频1已下载完成\r\n", using the same unread-counter rule as chat.
                        if (downloadMsg.Message == "AllDownload")
                        {
                            PubUtility.MessageBoxTimeoutA(IntPtr.Zero, downloadMsg.Nickname + " 视频已全部下载", "提示", 0, 0, 1500);
                        }
                        else
                        {
                            var chatContents = string.Format("{0}: {1}{2}{3}\r\n", downloadMsg.Nickname, "视频", downloadMsg.Message, "已下载完成");
                            this.tbChatBox.AppendText(chatContents);
                            if (this.pnlUserHeadImage.Parent == this.pnlRight)
                            {
                                _count.Message++;
                                this.lbChat.Text = "(" + _count.Message + ")";
                            }
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Closes the confirmation dialog opened in the ApplyHost case by finding a top-level
        /// window with that title. PostMessage only queues WM_CLOSE and returns at once; if no
        /// window matches, nothing is sent.
        /// </summary>
        private void KillMessageBox()
        {
            IntPtr ptr = FindWindow(null, "询问框");
            if (ptr != IntPtr.Zero)
            {
                PostMessage(ptr, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
            }
        }

        // 收到透明通道数据回调
        private void Received_TransBuffer(int userId, IntPtr buf, int len, int userValue)
        {
            // The SDK buffer is copied into a managed array of len bytes during the callback,
            // because the unmanaged pointer is not held after it returns; a len of 0 gives an
            // empty array.
            var recmsg = new byte[len];
            Marshal.Copy(buf, recmsg, 0, len);
        }

        /// <summary>
        /// 载入AnyChat
        /// </summary>
        public void InitAnyChat()
        {
            // The app GUID and the core SDK path (the Video folder under the startup path) are set
            // as options, with the string lengths passed, before the connection is opened.
            string videoFolder = Application.StartupPath + "\\Video";
            AnyChatCoreSDK.SetSDKOption((int)BRAC_SO.BRAC_SO_CLOUD_APPGUID, ZalreVia.AppGuid,
                ZalreVia.AppGuid.Length);
            AnyChatCoreSDK.SetSDKOption((int)BRAC_SO.BRAC_SO_CORESDK_PATH, videoFolder,
                videoFolder.Length);
            // Both callbacks are assigned before Connect so the handlers are in place when the
            // connection starts delivering data.
            SystemSetting.Text_OnReceive = Received_Text; //文本回调函数
            SystemSetting.TransBuffer_OnReceive = Received_TransBuffer; //透明通道数据回调函数
            AnyChatCoreSDK.Connect(ZalreVia.ServerDomain, ZalreVia.ServerPort);
        }

        public void SetHeartbeat()
        {
            // A 60000 ms interval makes Heartbeat run once a minute. Because no
            // SynchronizingObject is set, System.Timers.Timer raises Elapsed on a thread-pool
            // thread rather than the UI thread.
            _heartbeat = new System.Timers.Timer(60000);
            _heartbeat.Elapsed += Heartbeat; //到达时间的时候执行事件；  
            _heartbeat.AutoReset = true; //设置是执行一次（false）还是一直执行(true)；  
            _heartbeat.Enabled = true; //是否执行System.Timers.Timer.Elapsed事件；
        }

        /// <summary>
        /// Runs each minute. For an administrative user, minutes are counted only in the two
        /// free-admission qualities, but the checks below run every tick: when the count reaches
        /// exactly 60 a prompt asks whether to continue, and once it is above 60 every tick returns
        /// at once. For a visitor, the attended minutes come from the web service.
        /// </summary>
        private void Heartbeat(object source, System.Timers.ElapsedEventArgs e)
        {
            MyWebService server = new MyWebService();
            try
            {
                //计时
                if (_userState.Administrative)
                {
                    if (_configData.VideoQuality == VideoQuality.FreeAdmission || _configData.VideoQuality == VideoQuality.HighFreeAdmission)
                    {
                        // Trace: after 60 ticks in a free mode FreeMinutes is 60 and the prompt
                        // opens; Yes resets it to 0 so the cycle restarts, and any other answer
                        // calls ClassOver.
                        _count.FreeMinutes++;
                    }
                    if (_count.FreeMinutes > 60)
                    {
                        return;
                    }
                    if (_count.FreeMinutes == 60)
                    {
                        var ms = new FrmMessageBox("提示", "当前的标清视频已进行了 1 个小时，是否仍继续？", true, 20000);
                        ms.SetBtnVisibile(true);
                        ms.SetBtnText("确认");
                        var dRslt = ms.ShowDialog();
                        if (dRslt == DialogResult.Yes)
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
                else if (_userState.IsVisitor)
                {
                    // With 4 minutes only the prompt opens. At 5 or more, Close is called and the
                    // prompt is still shown afterwards.
                    var minutes = server.GetVisitorLessonsTime(_teacherCourse.UserOnRoomId);
                    if (minutes >= 5)
                    {
                        Close();
                    }
                    if (minutes >= 4)
                    {
                        var ms = new FrmMessageBox("试用时间", "试用时间已到！还想听老师讲课吗？", true, 3000);
                        ms.SetBtnVisibile(true);
                        ms.SetBtnText("预约");
                        ms.ShowInTaskbar = false;
                        ms.ShowDialog();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        // 登录程序
        public void Login(int userId, string nickname, UserType userType, LanriLor.Model.TeacherCourse teacherCourse,
            ConfigUtility.ConfigData configData)
        {
            // InitAttribute runs first because the following steps read the user state it sets.
            // The images in folderBrowserDialog's current path are listed next.
            InitAttribute(userId, nickname, userType, teacherCourse, configData);
            GetBrowseImageList(folderBrowserDialog.SelectedPath);
            // An administrative user gets the teacher name label and starts in video browsing; any
            // other user starts in image browsing.
            if (_userState.Administrative)
            {
                lbTeacherName.Text = nickname;
                btnVideoBrowse_Click(btnVideoBrowse, null);
            }
            else
            {
                SwitchImageBrowse();
            }
            // The layout is read and the SDK connected only after the browse view is chosen; the
            // user's head image is fetched last into _myImg.
            GetSourceLayout(); //获取资料布局
            InitAnyChat();
            new List<int>();
            new List<int>();
            GetHeadImageFromNet(userId, userType, out _myImg);
        }

        /// <summary>
        /// 刷新远程视频位置
        /// </summary>
        /// <param name="remoteUser"></param>
        /// <param name="videoType"></param>
        /// <param name="remotePnl"></param>
        public void RefreshRemoteVideoPos(User remoteUser, VideoType videoType, Panel remotePnl)
        {
            // Head types check the head camera and desk types the desk camera; an unavailable
            // camera or any other VideoType leaves the position unchanged.
            switch (videoType)
            {
                case VideoType.TeacherHead:
                case VideoType.StudentHead:
                    if (remoteUser.HeadCamerasAvailable)
                    {
                        ZalreVia.RefreshRemoteVideoPos(remoteUser.AnyChatId, videoType, remotePnl);
                    }
                    break;
                case VideoType.TeacherDesk:
                case VideoType.StudentDesk:
                    if (remoteUser.DeskCamerasAvailable)
                    {
                        ZalreVia.RefreshRemoteVideoPos(remoteUser.AnyChatId, videoType, remotePnl);
                    }
                    break;
            }
        }

        /// <summary>
        /// Starts the remote stream when the matching camera is available, otherwise shows a
        /// placeholder image. The prompt label, when given, is captioned with the nickname in
        /// either case.
        /// </summary>
        private void StartRemoteVideo(User remoteUser, VideoType videoType, Label lbPrompt, Panel pnlRemote,
            bool hightBitRate)
        {
            switch (videoType)
            {
                case VideoType.TeacherHead:
                case VideoType.StudentHead:
                    if (remoteUser.HeadCamerasAvailable)
                    {
                        ZalreVia.StartRemoteVideo(remoteUser.AnyChatId, videoType, pnlRemote);
                    }
                    else
                    {
                        // A panel exactly 160 px tall gets Video_Lose; any other height gets the
                        // smaller Video_MinLose.
                        pnlRemote.BackgroundImage = pnlRemote.Height == 160
                            ? Properties.Resources.Video_Lose
                            : Properties.Resources.Video_MinLose;
                    }
                    if (lbPrompt != null)
                    {
                        lbPrompt.Text = remoteUser.Nickname + "（头像）";
                    }
                    break;
                case VideoType.TeacherDesk:
                case VideoType.StudentDesk:
                    if (remoteUser.DeskCamerasAvailable)
                    {
                        ZalreVia.StartRemoteVideo(remoteUser.AnyChatId, videoType, pnlRemote);
                    }
                    else
                    {
                        // The hightBitRate parameter is reassigned from the panel height before
                        // use. For example, a panel at least STANDARDHEIGHT tall gets
                        // Video_Center, and a shorter one gets Video_MinLose.
                        hightBitRate = pnlRemote.Height >= STANDARDHEIGHT;
                        pnlRemote.BackgroundImage = hightBitRate
                            ? Properties.Resources.Video_Center
                            : Properties.Resources.Video_MinLose;
                        pnlRemote.BackgroundImageLayout = ImageLayout.Stretch;
                    }
                    if (lbPrompt != null)
                    {
                        lbPrompt.Text = remoteUser.Nickname + "（桌面）";
                    }
                    break;
            }
        }

        /// <summary>
        /// Mirrors StartRemoteVideo: a stream is ended only when the matching camera is available,
        /// and no placeholder is set.
        /// </summary>
        private void EndRemoteVideo(User remoteUser, VideoType videoType)
        {
            switch (videoType)
            {
                case VideoType.TeacherHead:
                case VideoType.StudentHead:
                    if (remoteUser.HeadCamerasAvailable)
                    {
                        ZalreVia.EndRemoteVideo(remoteUser.AnyChatId, videoType);
                    }
                    break;
                case VideoType.TeacherDesk:
                case VideoType.StudentDesk:
                    if (remoteUser.DeskCamerasAvailable)
                    {
                        ZalreVia.EndRemoteVideo(remoteUser.AnyChatId, videoType);
                    }
                    break;
            }
        }

        /// <summary>
        /// Uses the local configuration's camera flags rather than a User record, ending the
        /// student head and desk streams for this user in the course room.
        /// </summary>
        private void EndLocalVideo()
        {
            if (_configData.HeadCamerasAvailable)
            {
                ZalreVia.EndVideo(_localUser.UserId, _teacherCourse.RoomId, VideoType.StudentHead);
            }
            if (_configData.DeskCamerasAvailable)
            {
                ZalreVia.EndVideo(_localUser.UserId, _teacherCourse.RoomId, VideoType.StudentDesk);
            }
        }

        //根据按钮切换内容
        private void SwitchLocation(Label newLabel, Panel newPanel)
        {
            //取消查看学生桌面状态
            _userState.IsSeeStudentDesk = false;
            // The see-student-desk state is reset before the early return, so even selecting the
            // current main panel clears it.
            btnSeeStudentDesk.BackColor = Color.LightGray;
            btnSeeStudentDesk.ForeColor = Color.Black;
            if (newPanel == _userState.MainPanel)
            {
                return;
            }
            // Visible side buttons are moved onto the form at fixed spots (top 390; left 217 or
            // 1199) and brought to the front so they stay above the panels being swapped.
            if (pnlLeft.Visible)
            {
                btnLeft.Top = 390;
                btnLeft.Left = 217;
                btnLeft.Parent = this;
                btnLeft.BringToFront();
            }
            if (pnlRight.Visible)
            {
                btnRight.Top = 390;
                btnRight.Left = 1199;
                btnRight.Parent = this;
                btnRight.BringToFront();
            }
            Label mainLabel = _userState.MainLabel;
            Panel mainPanel = _userState.MainPanel;
            // Both fonts are captured now because they are exchanged at the end: the new main
            // label takes the old main's font.
            Font fontMain = mainLabel.Font;
            Font fontNew = newLabel.Font;
            // When the main panel has MAXHEIGHT, the old main label is shown and the new one
            // hidden.
            if (mainPanel.Height == MAXHEIGHT)
            {
                mainLabel.Visible = true;
                newLabel.Visible = false;
            }
            //老师停止白板分享
            if (_userState.Administrative && mainPanel == pnlPPT)
            {
                _isShare = false;
                btnSharingMouse.ForeColor = Color.FromArgb(149, 149, 149);
                _mousepic.Visible = false;
                int iRet = 1;
                foreach (UserHeadImage vUserHeadImage in _userHeadImageList)
                    if (vUserHeadImage.AnyChatId != _localUser.AnyChatId)
                        AnyChatCoreSDK.TransBufferEx(vUserHeadImage.AnyChatId, null, 0, -1, -1, 0, ref iRet);
            }
            // The photograph button is hidden for PPT and whiteboard; any other new panel shows it
            // and gets the Video_Center background.
            if (newPanel == pnlPPT)
            {
                btnPhotograph.Visible = false;
            }
            else if (newPanel == pnlWhiteBoard)
            {
                btnPhotograph.Visible = false;
            }
            else
            {
                btnPhotograph.Visible = true;
                newPanel.BackgroundImage = Properties.Resources.Video_Center;
            }
            // The outgoing main panel gets the no-video image unless it is PPT or whiteboard,
            // which keep their content.
            if (mainPanel != pnlPPT && mainPanel != pnlWhiteBoard)
            {
                mainPanel.BackgroundImage = Properties.Resources.Video_NotVideo;
            }
            // When the local desk is the current main, the two pairs swap location, parent and
            // size directly; the local desk takes the new pair's slot.
            if (mainLabel == lbLocalDesk)
            {
                Point oldLabelLocation = mainLabel.Location;
                Point oldPanelLocation = mainPanel.Location;
                Size size = mainPanel.Size;
                mainLabel.Location = newLabel.Location;
                mainLabel.Parent = newLabel.Parent;

                mainPanel.Location = newPanel.Location;
                mainPanel.Parent = newPanel.Parent;
                mainPanel.Size = newPanel.Size;

                newLabel.Location = oldLabelLocation;
                newLabel.Parent = this;
                newPanel.Location = oldPanelLocation;
                newPanel.Parent = this;
                newPanel.Size = size;

                // The whiteboard toolbar is shown when its panel is narrower than 500 px and
                // hidden otherwise; for example, a 320 px wide panel shows it.
                if (newLabel == lbWhiteBoard)
                {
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
            else
            {
                if (mainLabel == lbWhiteBoard)
                {
                    // A whiteboard leaving the main view keeps a snapshot as its background while
                    // its connector is hidden.
                    pnlWhiteBoard.BackgroundImage = GetWhiteBoardImage();
                    whiteBoardConnector1.Visible = false;
                }
                // When the local desk becomes main, it takes the main slot, and the old main is
                // returned to its recorded layout.
                if (newLabel == lbLocalDesk)
                {
                    newLabel.Location = mainLabel.Location;
                    newLabel.Parent = this;
                    newPanel.Location = mainPanel.Location;
                    newPanel.Parent = this;
                    newPanel.Size = mainPanel.Size;

                    // The indexer throws KeyNotFoundException for a control with no entry, so
                    // every label and panel that can be main must be recorded in
                    // _controlSourceLayoutList.
                    Point studentHeadLocation = _controlSourceLayoutList[mainLabel].Point;
                    Point studentHeadVideoLocation = _controlSourceLayoutList[mainPanel].Point;
                    Size size = _controlSourceLayoutList[mainPanel].Size;
                    Control parentControl = _controlSourceLayoutList[mainPanel].Parent;

                    mainLabel.Location = studentHeadLocation;
                    mainLabel.Parent = parentControl;

                    mainPanel.Location = studentHeadVideoLocation;
                    mainPanel.Parent = parentControl;
                    mainPanel.Size = size;

                    if (mainLabel == lbWhiteBoard)
                    {
                        if (mainPanel.Width < 500)
                        {
                            CustomToolbar.ToolbarVisible(true, pnlWhiteBoard);
                        }
                        else
                        {
                            CustomToolbar.ToolbarVisible(false, pnlWhiteBoard);
                        }
                    }
                }
                else
                {
                    // Neither pair is the local desk. The new pair takes the main slot, the old
                    // main returns to its recorded layout, and the local desk pair moves into the
                    // slot the new pair left, both parented to the new label's old parent.
                    Point oldLabelLocation = newLabel.Location;
                    Point oldPanelLocation = newPanel.Location;
                    Control oldLabelParent = newLabel.Parent;

                    newLabel.Location = mainLabel.Location;
                    newLabel.Parent = this;
                    newPanel.Location = mainPanel.Location;
                    newPanel.Parent = this;
                    newPanel.Size = mainPanel.Size;

                    Point studentHeadLocation = _controlSourceLayoutList[mainLabel].Point;
                    Point studentHeadVideoLocation = _controlSourceLayoutList[mainPanel].Point;
                    Size size = _controlSourceLayoutList[mainPanel].Size;
                    Control parentControl = _controlSourceLayoutList[mainLabel].Parent;

                    mainLabel.Location = studentHeadLocation;
                    mainLabel.Parent = parentControl;

                    mainPanel.Location = studentHeadVideoLocation;
                    mainPanel.Parent = parentControl;
                    mainPanel.Size = size;

                    lbLocalDesk.Location = oldLabelLocation;
                    lbLocalDesk.Parent = oldLabelParent;
                    pnlLocalDesk.Location = oldPanelLocation;
                    pnlLocalDesk.Parent = oldLabelParent;

                    if (newLabel == lbWhiteBoard)
                    {
                        if (newPanel.Width < 500)
                        {
                            CustomToolbar.ToolbarVisible(true, pnlWhiteBoard);
                        }
                        else
                        {
                            CustomToolbar.ToolbarVisible(false, pnlWhiteBoard);
                        }
                    }
                    if (mainLabel == lbWhiteBoard)
                    {
                        if (mainPanel.Width < 500)
                        {
                            CustomToolbar.ToolbarVisible(true, pnlWhiteBoard);
                        }
                        else
                        {
                            CustomToolbar.ToolbarVisible(false, pnlWhiteBoard);
                        }
                    }
                }
            }
            // Recording the new main pair is what lets the next call detect an already-selected
            // panel and return early.
            _userState.MainLabel = newLabel;
            _userState.MainPanel = newPanel;

            // Styles are exchanged: the new main label gets the old main's font and colour, and
            // the old main label gets the new label's font in grey (149,149,149).
            _userState.MainLabel.Font = fontMain;
            _userState.MainLabel.ForeColor = mainLabel.ForeColor;
            
            mainLabel.Font = fontNew;
            mainLabel.ForeColor = Color.FromArgb(149, 149, 149);
        }
    }

}
