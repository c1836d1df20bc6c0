/*
 * Handles the classroom form's AnyChat traffic and the placement of its video panels. Login sets
 * up state, records the source layout and calls InitAnyChat, which registers Received_Text and
 * Received_TransBuffer as SDK callbacks before connecting. Each incoming text message is parsed
 * into a JSONPacket, switched on its Code, and either handled inline or passed to another handler
 * together with the raw JSON so that handler can parse a richer packet type. SetHeartbeat drives
 * Heartbeat once a minute, which counts free viewing time on the administrative side or checks a
 * visitor's trial hours. SwitchLocation and SwitchPanelLocation move labels and panels between the
 * main position and their recorded source layout, tracked through _userState.MainLabel and
 * MainPanel.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows.Forms;
using ANYCHATAPI;
using LanriLor.Model;
using LanriLor.Utility;
using static LanriLor.Utility.PubUtility;
using LanriLor.WebReference;
using Newtonsoft.Json;
using Application = System.Windows.Forms.Application;
using Button = System.Windows.Forms.Button;
using Control = System.Windows.Forms.Control;
using Font = System.Drawing.Font;
using Label = System.Windows.Forms.Label;

namespace LanriLor.UI.Common
{
    public partial class FrmClassroom
    {
        /// <summary>
        /// 接收文本消息
        /// </summary>
        /// <param name="fromAnyChatId"></param>
        /// <param name="toAnyChatId"></param>
        /// <param name="jsonString"></param>
        /// <param name="isserect"></param>
        private void Received_Text(int fromAnyChatId, int toAnyChatId, string jsonString, bool isserect)
        {
            //观看者不执行接收文本消息
            if (_userState.LoginType != LoginType.Normal)
                return;

            // The first parse reads only the common fields, Code and Nickname. Cases that need
            // more fields parse jsonString again into their own packet type.
            JSONPacket packet;
            try
            { packet = JsonConvert.DeserializeAnonymousType(jsonString, new JSONPacket()); }
            catch(Exception ex)
            {
                // A string that cannot be parsed is logged and dropped here, so it never reaches
                // the switch below.
                Log.Append(ex.ToString(), true);
                return;
            }
                

            // There is no default branch, so any Code not listed below is ignored.
            switch (packet.Code)
            {
                case CODE.ApplyRaiseHands:          //其他人申请举手发言
                    {
                        // The sender's AnyChat id is the only thing passed on; it identifies whose
                        // hand went up.
                        ApplyRaiseHands(fromAnyChatId);
                        break;
                    }
                case CODE.CancelRaiseHands:         //其他人取消申请举手发言
                    {
                        CancelRaiseHands(fromAnyChatId);
                        break;
                    }
                case CODE.RaiseHandsFail:           //老师不允许发言
                    {
                        // The teacher refused, so the apply-to-speak button goes back to its idle
                        // colour, image and text, and the user can ask again.
                        btnApplySpeak.ForeColor = System.Drawing.Color.FromArgb(0, 160, 233);
                        btnApplySpeak.BackgroundImage = Properties.Resources.Video_RaiseHands;
                        btnApplySpeak.Text = "申请发言";
                        break;
                    }
                case CODE.EnquireOperator:          //其他人询问谁是主讲
                    {
                        // Both the asker's id and nickname are passed on; nothing else in the
                        // packet is used.
                        EnquireOperator(fromAnyChatId, packet.Nickname);
                        break;
                    }
                case CODE.StartStudentSpeak:        // 学生开始发言
                    {
                        // The speak start and stop handlers get the raw JSON, not the parsed
                        // packet.
                        StartStudentSpeak(jsonString);
                        break;
                    }
                case CODE.StopStudentSpeak:         // 学生结束发言
                    {
                        StopStudentSpeak(jsonString);
                        break;
                    }
                case CODE.AnswerOperator:           //询问主讲人回复
                    {
                        AnswerOperator(jsonString);
                        break;
                    }
                case CODE.EnquireCoursewareImage:   //询问课件图片
                    {
                        EnquireCoursewareImage(fromAnyChatId);
                        break;
                    }
                case CODE.SwitchCoursewareImage:    //询问课件图片回复
                    {
                        SwitchCoursewareImage(jsonString);
                        break;
                    }
                case CODE.EnlargeCoursewareImage:   //老师推送课件图片
                    {
                        EnlargeCoursewareImage();
                        break;
                    }
                case CODE.EnlargeWhiteBoard:       //老师让大家显示白板
                    {
                        EnlargeWhiteBoard();
                        break;
                    }
                case CODE.PushCoursewareImageToWhiteBoard:  //老师推送课件图片让大家在白板上显示
                    {
                        PushCoursewareImageToWhiteBoard();
                        break;
                    }
                case CODE.EnlargeTeacherHeadVideo:       //老师放大/缩小老师头像视频
                    {
                        EnlargeTeacherHeadVideo();
                        break;
                    }
                case CODE.EnlargeTeacherDeskVideo:       //老师放大/缩小老师桌面视频
                    {
                        // The same code takes a different handler depending on whether this side
                        // is the administrative one.
                        if (_userState.Administrative)
                            EnlargeTeacherOwnDeskVideo();
                        else
                            EnlargeTeacherDeskVideo();
                        break;
                    }
                case CODE.EnlargeStudentHeadVideo:       //老师放大/缩小学生头像视频
                    {
                        // The message is parsed again as JSONSRemoteVideo to get RemoteAnyChatId,
                        // which picks one of three paths. If it equals the local id (say both are
                        // 1005), the local user's own head video is enlarged. Otherwise the
                        // administrative side calls the parameterless overload, and every other
                        // side passes the packet so the handler knows which student is meant.
                        var packet1 = JsonConvert.DeserializeAnonymousType(jsonString, new JSONSRemoteVideo());
                        if (packet1.RemoteAnyChatId == _localUser.AnyChatId)    //教室管理员自己申请放大自己视频
                            EnlargeStudentOwnHeadVideo();
                        else
                        {
                            if (_userState.Administrative)      //教室管理员收到放大学生消息，需将该视频放大
                                EnlargeStudentHeadVideo();
                            else
                                EnlargeStudentHeadVideo(packet1);
                        }
                        break;
                    }
                case CODE.EnlargeStudentDeskVideo:       //老师放大/缩小学生桌面视频
                    {
                        // This follows the same three-way choice as the head-video case, applied
                        // to the student desk video.
                        var packet1 = JsonConvert.DeserializeAnonymousType(jsonString, new JSONSRemoteVideo());
                        if (packet1.RemoteAnyChatId == _localUser.AnyChatId)    //教室管理员自己申请放大自己视频
                            EnlargeStudentOwnDeskVideo();
                        else
                        {
                            if (_userState.Administrative)      //教室管理员收到放大学生消息，需将该视频放大
                                EnlargeStudentDeskVideo();
                            else
                                EnlargeStudentDeskVideo(packet1);
                        }
                        break;
                    }
                case CODE.ApplyHost:                //申请主讲
                    {
                        // ApplyHost always runs first. The confirmation below appears only when
                        // the requester is the student who currently holds _activeStudentUser.
                        ApplyHost(fromAnyChatId);
                        if (_activeStudentUser != null && _activeStudentUser.AnyChatId == fromAnyChatId)
                        {
                            // The dialog title "询问框" is the exact window title KillMessageBox
                            // searches for, so this dialog can be closed from code. Changing one
                            // without the other breaks that link.
                            DialogResult result = MessageBox.Show(packet.Nickname + "申请主讲，是否要交出控制权？",
                                "询问框", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                            if (result == DialogResult.OK)
                            {
                                // The control button's text is the state marker here. Control is
                                // reclaimed only while it reads "回收控制权", so any rewording of these
                                // strings must change the check too.
                                if (btnControl.Text == "回收控制权")
                                {
                                    // Any student desk viewing is left before control moves.
                                    if (_userState.IsSeeStudentDesk)
                                        CancelSeeStudentDesk();
                                    var msgUsed = new JSONPacket();

                                    // This resets the local control state, then flips the button
                                    // and label texts, clears the student's operator flag and its
                                    // on-screen marker, and tells that student with GetControl.
                                    SetControl(false);
                                    btnSynchronous.BackgroundImage = Properties.Resources.Video_Synchronization;
                                    btnNotSynchronous.BackgroundImage = Properties.Resources.Video_NotSynchronization;
                                    btnControl.Text = "交出控制权";
                                    lbControl.Text = "回收控制权";
                                    _activeStudentUser.IsOperator = false;
                                    _activeStudentUser.Operator.Text = string.Empty;

                                    msgUsed.Code = CODE.GetControl;
                                    msgUsed.Nickname = _localUser.Nickname;
                                    // GetControl goes only to the active student, not to every
                                    // user.
                                    ZalreVia.SendTextMessage(_activeStudentUser.AnyChatId, msgUsed.GetJson());
                                }
                            }
                            else
                            {
                                // When the teacher chooses Cancel, the student is told with
                                // CancelHost and control stays where it is.
                                var msg = new JSONPacket();
                                msg.Code = CODE.CancelHost;
                                msg.Nickname = _localUser.Nickname;
                                ZalreVia.SendTextMessage(_activeStudentUser.AnyChatId, msg.GetJson());
                            }
                        }
                        break;
                    }
                case CODE.CancelHost:               //取消申请主讲
                    {
                        CancelHost(fromAnyChatId);
                        break;
                    }
                case CODE.Chat:                     //聊天
                    {
                        // The message is parsed again as JSONChat to get Message, then written as
                        // one line in the form "nickname: message" followed by CRLF.
                        var packet2 = JsonConvert.DeserializeAnonymousType(jsonString, new JSONChat());
                        string str = string.Format("{0}: {1}\r\n", packet2.Nickname, packet2.Message);
                        tbChatBox.AppendText(str);
                        // The unread counter grows only while pnlUserHeadImage is parented to
                        // pnlRight. For example, a counter at 2 becomes 3 and lbChat shows "(3)".
                        if (pnlUserHeadImage.Parent == pnlRight)        //未读消息数显示
                        {
                            _count.Message++;
                            lbChat.Text = "(" + _count.Message + ")";
                        }
                        break;
                    }
                case CODE.SwitchVideoSet:           //高清标清切换
                    {
                        SwitchVideoSet(jsonString);
                        break;
                    }
                case CODE.SwitchBitRate:            //调整视频码率
                    {
                        SwitchBitRate(jsonString);
                        break;
                    }
                case CODE.DeleteCourseware:         //刪除课件
                    {
                        DeleteCourseware(jsonString);
                        break;
                    }
                case CODE.RefreshCourseware:        //刷新课件
                    {
                        RefreshCourseware(jsonString);
                        break;
                    }
                case CODE.GetControl:               //获取主讲权限
                    {
                        // After GetControl, the apply-host button switches to its cancel look, and
                        // a notice closes itself after 3000 ms.
                        GetControl();
                        btnApplyHost.ForeColor = System.Drawing.Color.FromArgb(149, 149, 149);
                        btnApplyHost.BackgroundImage = Properties.Resources.Video_CancelOperator;
                        btnApplyHost.Text = "取消主讲";
                        PubUtility.MessageBoxTimeoutA(new IntPtr(0), "你已获得控制权！", "提示", 0, 0, 3000);
                        break;
                    }
                case CODE.CancelControl:            //老师取消控制权
                    {
                        // This is the reverse of GetControl: the apply-host button goes back to
                        // its apply look and text.
                        CancelControl();
                        btnApplyHost.ForeColor = System.Drawing.Color.FromArgb(0, 160, 233);
                        btnApplyHost.BackgroundImage = Properties.Resources.Video_Operator;
                        btnApplyHost.Text = "申请主讲";
                        PubUtility.MessageBoxTimeoutA(new IntPtr(0), "老师已回收控制权！", "提示", 0, 0, 3000);
                        break;
                    }
                case CODE.AlreadyCancelControl:     //放弃控制权成功
                    {
                        // Only the state change and a 3000 ms notice happen here; the buttons are
                        // left as they are.
                        AlreadyCancelControl();
                        PubUtility.MessageBoxTimeoutA(new IntPtr(0), "您已取回控制权！", "提示", 0, 0, 3000);
                        break;
                    }
                case CODE.DownloadCourseware:       //某学生下载完课件或视频，求赞+1
                    {
                        // The raw JSON goes to DownloadCourseware, which parses whatever it needs
                        // from it.
                        DownloadCourseware(jsonString);
                        break;
                    }
                case CODE.ClassOver:                //课程结束
                    {
                        // The notice text is built from lbCourseName before Close, and the notice
                        // is shown after the form has closed. DialogResult No lets whatever showed
                        // this form tell a finished class apart from other ways of closing.
                        string str = lbCourseName.Text + "课程已结束！";
                        DialogResult = DialogResult.No;
                        Close();
                        PubUtility.MessageBoxTimeoutA(new IntPtr(0), str, "提示", 0, 0, 3000);
                        break;
                    }
                case CODE.LimitLogin:               //课程有人多点登录了
                    {
                        // Unlike ClassOver, this closes the form without setting DialogResult.
                        const string str = "标清模式下只允许一个学生在线！";
                        Close();
                        PubUtility.MessageBoxTimeoutA(new IntPtr(0), str, "提示", 0, 0, 3000);
                        break;
                    }
                case CODE.DeskCameraLose:           //桌面摄像头丢失
                    {
                        // The administrative side gets a popup naming the sender and marks only
                        // that student's desk panel as lost. Other sides mark both the
                        // student-desk and the teacher-desk panel, since the sender could fill
                        // either role.
                        if (_userState.Administrative)
                        {
                            string str = packet.Nickname + "的桌面摄像头已丢失！";
                            PubUtility.MessageBoxTimeoutA(new IntPtr(0), str, "提示", 0, 0, 3000);
                            // Panel keys have the form "<AnyChat id>-<role constant>". For sender
                            // 1005, the key is "1005-" followed by STUDENT_DESK.
                            var studentDeskKey = fromAnyChatId + "-" + PubUtility.STUDENT_DESK;
                            ANYCHATAPI.SystemSetting.PanelInfo panelInfo;
                            // When the key is missing, TryGetValue leaves panelInfo null, so the
                            // panel is skipped and no error is raised.
                            ANYCHATAPI.SystemSetting.PanelSet.TryGetValue(studentDeskKey, out panelInfo);
                            if (panelInfo != null)
                            {
                                // Panels shorter than STANDARDHEIGHT get the small lost image; all
                                // others get the big one.
                                if (panelInfo.Panel.Height < STANDARDHEIGHT) //小视频
                                    panelInfo.Panel.BackgroundImage = Properties.Resources.Video_Lose;
                                else
                                    panelInfo.Panel.BackgroundImage = Properties.Resources.Video_BigLose;
                            }
                        }
                        else
                        {
                            var studentDeskKey = fromAnyChatId + "-" + PubUtility.STUDENT_DESK;
                            var teacherDeskKey = fromAnyChatId + "-" + PubUtility.TEACHER_DESK;
                            ANYCHATAPI.SystemSetting.PanelInfo panelInfo1;
                            ANYCHATAPI.SystemSetting.PanelSet.TryGetValue(studentDeskKey, out panelInfo1);
                            if (panelInfo1 != null)
                            {
                                if (panelInfo1.Panel.Height < STANDARDHEIGHT) //小视频
                                    panelInfo1.Panel.BackgroundImage = Properties.Resources.Video_Lose;
                                else
                                    panelInfo1.Panel.BackgroundImage = Properties.Resources.Video_BigLose;
                            }
                            ANYCHATAPI.SystemSetting.PanelInfo panelInfo2;
                            ANYCHATAPI.SystemSetting.PanelSet.TryGetValue(teacherDeskKey, out panelInfo2);
                            if (panelInfo2 != null)
                            {
                                if (panelInfo2.Panel.Height < STANDARDHEIGHT) //小视频
                                    panelInfo2.Panel.BackgroundImage = Properties.Resources.Video_Lose;
                                else
                                    panelInfo2.Panel.BackgroundImage = Properties.Resources.Video_BigLose;
                            }
                        }
                        break;
                    }
                case CODE.HeadCameraLose:    //头像摄像头丢失
                    {
                        // This uses the same key and image logic as the desk-camera case, applied
                        // to head panels.
                        if (_userState.Administrative)
                        {
                            string str = packet.Nickname + "的头像摄像头已丢失！";
                            PubUtility.MessageBoxTimeoutA(new IntPtr(0), str, "提示", 0, 0, 3000);
                            var studentHeadKey = fromAnyChatId + "-" + PubUtility.STUDENT_HEAD;
                            ANYCHATAPI.SystemSetting.PanelInfo panelInfo;
                            ANYCHATAPI.SystemSetting.PanelSet.TryGetValue(studentHeadKey, out panelInfo);
                            if (panelInfo != null)
                            {
                                if (panelInfo.Panel.Height < STANDARDHEIGHT) //小视频
                                    panelInfo.Panel.BackgroundImage = Properties.Resources.Video_Lose;
                                else
                                    panelInfo.Panel.BackgroundImage = Properties.Resources.Video_BigLose;
                            }
                        }
                        else
                        {
                            var studentHeadKey = fromAnyChatId + "-" + PubUtility.STUDENT_HEAD;
                            var teacherHeadKey = fromAnyChatId + "-" + PubUtility.TEACHER_HEAD;
                            ANYCHATAPI.SystemSetting.PanelInfo panelInfo1;
                            ANYCHATAPI.SystemSetting.PanelSet.TryGetValue(studentHeadKey, out panelInfo1);
                            if (panelInfo1 != null)
                            {
                                if (panelInfo1.Panel.Height < STANDARDHEIGHT) //小视频
                                    panelInfo1.Panel.BackgroundImage = Properties.Resources.Video_Lose;
                                else
                                    panelInfo1.Panel.BackgroundImage = Properties.Resources.Video_BigLose;
                            }
                            ANYCHATAPI.SystemSetting.PanelInfo panelInfo2;
                            ANYCHATAPI.SystemSetting.PanelSet.TryGetValue(teacherHeadKey, out panelInfo2);
                            if (panelInfo2 != null)
                            {
                                if (panelInfo2.Panel.Height < STANDARDHEIGHT) //小视频
                                    panelInfo2.Panel.BackgroundImage = Properties.Resources.Video_Lose;
                                else
                                    panelInfo2.Panel.BackgroundImage = Properties.Resources.Video_BigLose;
                            }
                        }
                        break;
                    }
                case CODE.StopUserAudio:                                //禁用学生音频
                    {
                        // Audio is stopped or started for the sender's AnyChat id, not for the
                        // local user.
                        ZalreVia.EndAudio(fromAnyChatId);
                        break;
                    }
                case CODE.StartUserAudio:                               //启用学生音频
                    {
                        ZalreVia.StartAudio(fromAnyChatId);
                        break;
                    }
                case CODE.AnswerQuestion:                               //学生答题返回
                    {
                        // The answer is parsed as JSONAnswer and passed on together with the
                        // sender's id, so the result can be tied to that student.
                        var packetAnswer = JsonConvert.DeserializeAnonymousType(jsonString, new JSONAnswer());
                        StudentAnswerQuestion(packetAnswer,fromAnyChatId);
                        break;
                    }
                case CODE.AnswerQuestionComplete:               //发表统计
                    {
                        // The completed-answer message reuses JSONAnswer and is sent on for
                        // counting.
                        var answerJson = JsonConvert.DeserializeAnonymousType(jsonString, new JSONAnswer());
                        CountResult(answerJson);
                        break;
                    }
                case CODE.PublishResult:                       //发表排名
                    {
                        // The ranking message is parsed as JSONPublishResult before being shown.
                        var publishJson = JsonConvert.DeserializeAnonymousType(jsonString, new JSONPublishResult());
                        PublicRanking(publishJson);
                        break;
                    }
                case CODE.EnlargeStudentDeskBitRate:        //高清放大学生桌面
                    {
                        // The enlarge and narrow codes only switch the student desk stream to the
                        // high-bitrate mode or back, using the flag true or false.
                        ZalreVia.SwitchVideo(VideoType.StudentDesk, true);
                        break;
                    }
                case CODE.NarrowStudentDeskBitRate:         //取消高清放大学生桌面
                    {
                        ZalreVia.SwitchVideo(VideoType.StudentDesk, false);
                        break;
                    }
                case CODE.StartAnswerModel:                         //开启异步答题模式
                    {
                        // The button click handlers are called with null sender and args. Any
                        // change that makes those handlers read sender or e will get null when
                        // reached from here.
                        btnNotSynchronous_Click(null, null);
                        break;
                    }

                case CODE.EndAnswerModel:                           //关闭异步答题模式
                    {
                        btnSynchronous_Click(null, null);
                        break;
                    }
                case CODE.ClassOverRemind:                          //老师阻止学生下课
                    {
                        // The teacher's reminder text is shown for 5000 ms, longer than the other
                        // 3000 ms notices.
                        var packet1 = JsonConvert.DeserializeAnonymousType(jsonString, new JSONClassOverRemind());
                        PubUtility.MessageBoxTimeoutA(new IntPtr(0), packet1.Message, "提示", 0, 0, 5000);
                        break;
                    }
                case CODE.TurnOffMic:                              //老师关闭学员音频
                    {
                        TurnOffMic(fromAnyChatId);
                        break;
                    }
                case CODE.TurnOnMic:                              //老师打开学员音频
                    {
                        TurnOnMic(fromAnyChatId);
                        break;
                    }
                case CODE.PlayVideo:                              //学生端播放视频
                    {
                        StudentStartPlayVideo(jsonString);                                              
                        break;
                    }
                case CODE.EnquireCoursewareVideo:                 //询问课件视频
                    {
                        // A Message of "AllDownload" means every video has been downloaded, and it
                        // gets a short 1500 ms popup. Any other value is taken as a video name and
                        // written to the chat box, with the same unread-count rule as chat
                        // messages.
                        var packet1 = JsonConvert.DeserializeAnonymousType(jsonString, new JSONDonwladEndMessage());
                        if (packet1.Message == "AllDownload")
                        {
                            PubUtility.MessageBoxTimeoutA(new IntPtr(0), packet1.Nickname+" 视频已全部下载", "提示", 0, 0, 1500);
                        }
                        else
                        {
                            var str = string.Format("{0}: {1}{2}{3}\r\n", packet1.Nickname, "视频",packet1.Message, "已下载完成");
                            tbChatBox.AppendText(str);
                            if (pnlUserHeadImage.Parent == pnlRight)        //未读消息数显示
                            {
                                _count.Message++;
                                lbChat.Text = "(" + _count.Message + ")";
                            }
                        }

                    }
                    // This break sits outside the case's braces; it still ends the case.
                    break;
            }
        }


        /// <summary>
        /// 杀死消息程序
        /// </summary>
        private void KillMessageBox()
        {
            // This finds a top-level window whose title is exactly "询问框", with any class name. If
            // none exists, nothing happens; if one does, WM_CLOSE is posted without waiting for it
            // to be handled.
            IntPtr ptrProcess = FindWindow(null, "询问框");
            if (ptrProcess != IntPtr.Zero)
            {
                PostMessage(ptrProcess, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
            }
        }

        #region 处理AnyChat回调事件

        /// <summary>
        /// 接收透明通道数据
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="buf"></param>
        /// <param name="len"></param>
        /// <param name="userValue"></param>
        private void Received_TransBuffer(int userId, IntPtr buf, int len, int userValue)
        {
            // This copies len bytes from the unmanaged SDK buffer into a managed array. A len of 0
            // gives an empty array.
            var buffer = new byte[len];
            Marshal.Copy(buf, buffer, 0, len);
        }
        #endregion

        /// <summary>
        /// 初始化AnyChat并登录
        /// </summary>
        public void InitAnyChat()
        {
            // The folder path is the program's startup directory plus "\Video".
            string filePath = Application.StartupPath + "\\Video";
            // Each string option is passed together with its length, and both options are set
            // before Connect.
            AnyChatCoreSDK.SetSDKOption(300, ZalreVia.AppGuid, ZalreVia.AppGuid.Length);
            AnyChatCoreSDK.SetSDKOption(20, filePath, filePath.Length);

            // The callbacks are assigned before Connect, so events that arrive once the connection
            // starts reach these handlers.
            SystemSetting.Text_OnReceive = Received_Text;
            SystemSetting.TransBuffer_OnReceive = Received_TransBuffer;
            AnyChatCoreSDK.Connect(ZalreVia.ServerDomain, ZalreVia.ServerPort);
        }
        /// <summary>
        /// 设置心跳包
        /// </summary>
        public void SetHeartbeat()
        {
            // The interval is 60000 ms, one minute, and AutoReset makes it repeat. No
            // SynchronizingObject is set, so Elapsed is raised on a thread-pool thread.
            this._heartbeat = new System.Timers.Timer(60000);
            this._heartbeat.Elapsed += new ElapsedEventHandler(Heartbeat);
            this._heartbeat.AutoReset = true;
            this._heartbeat.Enabled = true;
        }

        /// <summary>
        /// 每分钟维持一次心跳
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void Heartbeat(object source, ElapsedEventArgs e)
        {
            // Any exception raised in this tick, including one from the web service, is caught and
            // ignored. The timer keeps firing each minute either way.
            var webService = new LanriLor.WebReference.MyWebService();
            try
            {
                // The counter grows only in the two free-admission quality modes. In any other
                // mode it stays where it is, and the hour prompt never appears.
                if (_userState.Administrative)      
                {
                    //标清免费播放时间计数
                    if (_configData.VideoQuality==VideoQuality.FreeAdmission
                        || _configData.VideoQuality == VideoQuality.HighFreeAdmission)
                        _count.FreeMinutes++;
                    // Once the count passes 60, every later tick returns at once. This makes 60
                    // the only tick that prompts.
                    if (_count.FreeMinutes > 60)    //本次已经登录的时间大于1小时
                    {
                        return;
                    }

                    // For example, after 60 free-mode ticks the prompt appears. Yes resets the
                    // count to 0 and starts another hour; any other result calls ClassOver.
                    if (_count.FreeMinutes == 60)   //已登录1小时
                    {
                        var frmMessageBox = new FrmMessageBox("提示",
                            "当前的标清视频已进行了 1 个小时，是否仍继续？", true, 20000);
                        frmMessageBox.SetBtnVisibile(true);
                        frmMessageBox.SetBtnText("确认");
                        frmMessageBox.ShowInTaskbar = false;
                        DialogResult dialogResult = frmMessageBox.ShowDialog();
                        if (dialogResult == DialogResult.Yes)   //选择"继续"时
                        {
                            _count.FreeMinutes = 0;
                        }
                        else
                        {
                            ClassOver();                        //选择"下课"或20秒未做操作时
                        }
                    }
                }
                else if (_userState.IsVisitor)
                {
                    // The visitor's hours come from the web service on every tick. The 4 check is
                    // not an else, so at 5 or more Close runs and then the trial dialog is shown
                    // too. At exactly 4, only the dialog is shown.
                    var hour = webService.GetVisitorLessonsTime(_teacherCourse.UserOnRoomId);
                    if (hour >= 5)
                    {
                        Close();
                    }
                    if(hour >= 4)
                    {
                        var frmMessageBox = new FrmMessageBox("试用时间", "试用时间已到！还想听老师讲课吗？", true, 3000);
                        frmMessageBox.SetBtnVisibile(true);
                        frmMessageBox.SetBtnText("预约");
                        frmMessageBox.ShowInTaskbar = false;
                        frmMessageBox.ShowDialog();
                    }
                }
            }
            catch (Exception)
            {
                
            }
        }

        #region 开始登录，获取属性，显示视频

        /// <summary>
        /// 开始登录AnyChat，获取相应属性
        /// </summary>
        /// <param name="userId">登录用户的userId</param>
        /// <param name="nickname">登录用户的昵称</param>
        /// <param name="userType">登录用户的类型</param>
        /// <param name="teacherCourse">授课信息</param>
        /// <param name="configData">队列参数配置信息</param>
        public void Login(int userId, string nickname, UserType userType, LanriLor.Model.TeacherCourse teacherCourse, ConfigUtility.ConfigData configData)
        {
            //初始化实例
            InitAttribute(userId, nickname, userType, teacherCourse, configData);
            //获取当前登录者的图片
            GetBrowseImageList(folderBrowserDialog.SelectedPath);
            // InitAttribute runs first because this line and everything after it read the state it
            // creates. GetSourceLayout records the layout that SwitchLocation later restores, and
            // it runs before InitAnyChat connects. The administrative side shows the teacher name
            // and opens video browsing by calling the button handler directly; other sides get
            // image browsing.
            if (_userState.Administrative)
            {
                lbTeacherName.Text = nickname;
                btnVideoBrowse_Click(btnVideoBrowse, null);
            }
            else
            {
                SwitchImageBrowse();
            }
            //获取界面相关源位置布局参数
            GetSourceLayout();
            //AnyChat登陆及初始化
            InitAnyChat();
            // The head image is fetched only after connecting and is written straight into _myImg
            // through the out parameter.
            GetHeadImageFromNet(userId, userType, out _myImg);
        }

        #endregion

        #region 刷新远程用户视频位置

        /// <summary>
        /// 刷新远程用户视频位置
        /// </summary>
        /// <param name="remoteUser">远程用户</param>
        /// <param name="videoType">视频类型</param>
        /// <param name="remotePnl">存放远程用视频源的panel</param>
        public void RefreshRemoteVideoPos(User remoteUser, VideoType videoType, Panel remotePnl)
        {
            // Head types need HeadCamerasAvailable and desk types need DeskCamerasAvailable. A
            // user without that camera, or a VideoType not listed here, leaves the panel as it is.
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
        #endregion

        #region 开启远程用户视频

        /// <summary>
        /// 开启远程用户视频（待学生不做控制权时，远程视频控件都会是非即时刷新状态，需外部强制刷新）
        /// </summary>
        /// <param name="remoteUser">远程用户</param>
        /// <param name="videoType">该用户的什么类型的视频</param>
        /// <param name="lbPrompt">提示标签</param>
        /// <param name="pnlRemote">存放视频的Panel</param>
        /// <param name="hightBitRate">是否高码率</param>
        private void StartRemoteVideo(User remoteUser, VideoType videoType
            , Label lbPrompt, Panel pnlRemote, bool hightBitRate)
        {
            // When the camera is available, the SDK is asked to render into pnlRemote. When it is
            // not, a placeholder image is set instead, and the label text is set in both cases.
            switch (videoType)
            {
                case VideoType.TeacherHead:
                case VideoType.StudentHead:  //请求远程用户的头像视频
                    {
                        if (remoteUser.HeadCamerasAvailable)
                        {
                            ZalreVia.StartRemoteVideo(remoteUser.AnyChatId, videoType, pnlRemote);
                        }
                        else
                        {
                            // Only a panel exactly 160 high gets Video_Lose; every other height
                            // gets Video_MinLose.
                            pnlRemote.BackgroundImage = pnlRemote.Height == 160 ? Properties.Resources.Video_Lose : Properties.Resources.Video_MinLose;
                        }
                        if (lbPrompt != null)
                        {
                            lbPrompt.Text = remoteUser.Nickname + "（头像）";
                        }
                        break;
                    }
                case VideoType.TeacherDesk:
                case VideoType.StudentDesk: //请求远程用户的桌面视频
                    {
                        if (remoteUser.DeskCamerasAvailable)
                        {
                            ZalreVia.StartRemoteVideo(remoteUser.AnyChatId, videoType, pnlRemote);
                        }
                        else//无桌面摄像头
                        {
                            // The flag is recomputed from the panel's height, whatever the caller
                            // passed. A panel at least STANDARDHEIGHT tall shows Video_Center, and
                            // a shorter one shows Video_Lose.
                            hightBitRate = pnlRemote.Height >= STANDARDHEIGHT;
                            if (hightBitRate)
                            {
                                pnlRemote.BackgroundImage = Properties.Resources.Video_Center;
                            }
                            else
                            {
                                pnlRemote.BackgroundImage = Properties.Resources.Video_Lose;
                            }
                        }
                        if (lbPrompt != null)
                        {
                            lbPrompt.Text = remoteUser.Nickname + "（桌面）";
                        }
                        break;
                    }
            }
        }


        #endregion

        #region 结束远程视频

        /// <summary>
        /// 结束远程用户视频
        /// </summary>
        /// <param name="remoteUser">远程用户</param>
        /// <param name="videoType">该用户的什么类型的视频</param>
        private void EndRemoteVideo(User remoteUser, VideoType videoType)
        {
            // The end request is gated by the same camera flags as the start request, so a video
            // that was never started is never ended.
            switch (videoType)
            {
                case VideoType.TeacherHead:
                case VideoType.StudentHead:  //请求远程用户的头像视频
                    {
                        if (remoteUser.HeadCamerasAvailable)
                            ZalreVia.EndRemoteVideo(remoteUser.AnyChatId, videoType);
                        break;
                    }
                case VideoType.TeacherDesk:
                case VideoType.StudentDesk: //请求远程用户的桌面视频
                    {
                        if (remoteUser.DeskCamerasAvailable)
                            ZalreVia.EndRemoteVideo(remoteUser.AnyChatId, videoType);
                        break;
                    }
            }
        }

        /// <summary>
        /// 结束本地视频
        /// </summary>
        private void EndLocalVideo()
        {
            // The local cameras are checked through _configData, not a User, and both streams
            // always end as the student types for this user in this room.
            if (_configData.HeadCamerasAvailable)
            {
                ZalreVia.EndVideo(_localUser.UserId, _teacherCourse.RoomId, VideoType.StudentHead);
            }
            if (_configData.DeskCamerasAvailable)
            {
                ZalreVia.EndVideo(_localUser.UserId, _teacherCourse.RoomId, VideoType.StudentDesk);
            }
        }

        #endregion

        #region 位置切换逻辑

        /// <summary>
        /// 将新的标签和面板切换到主位置，原主位置的控件回到其源布局位置（或与老师桌面交换位置）。
        /// 切换时，主要是对位置和大小的交换，并交换两个标签的字体格式。
        /// </summary>
        /// <param name="newLabel"></param>
        /// <param name="newPanel"></param>
        private void SwitchLocation(Label newLabel, Panel newPanel)
        {
            // Every call resets the see-student-desk state and its button colours, even when
            // newPanel is already the main panel and nothing else changes.
            _userState.IsSeeStudentDesk = false;
            btnSeeStudentDesk.BackColor = Color.LightGray;
            btnSeeStudentDesk.ForeColor = System.Drawing.Color.Black;

            //不一样时对换
            if (newPanel != _userState.MainPanel)
            {
                #region 初始化

                // This captures what currently sits in the main position before anything moves.
                Label oldLabel = _userState.MainLabel;  //屏幕原显示的主位置
                Panel oldPanel = _userState.MainPanel;

                // Both fonts are saved now because the moves below do not touch fonts. The final
                // swap uses the saved new-label font.
                Font labelOldFont = oldLabel.Font;
                Font labelNewFont = newLabel.Font;

                //camera与插入图片不一样，只需要切换被隐藏的label/video
                if (oldPanel.Height == MAXHEIGHT)
                {
                    // When the old main panel is at MAXHEIGHT, its label becomes visible again and
                    // the new label is hidden.
                    oldLabel.Visible = true;
                    newLabel.Visible = false;
                }
                #endregion

                // A panel leaving the main position gets the no-video placeholder, except the PPT
                // and whiteboard panels, which keep their content.
                if (oldPanel != pnlPPT && oldPanel != pnlWhiteBoard)
                {
                    oldPanel.BackgroundImage = global::LanriLor.Properties.Resources.Video_NotVideo;
                }

                //判断如果按下资源按钮，IsMouseShare属性和按钮状态回复到不按下状态（快捷方式没有触发下述方法）。
                if (_userState.Administrative && oldPanel == pnlPPT)
                {
                    // When the administrative side moves the PPT panel out, mouse sharing stops.
                    // Every other user in _userHeadImageList is told with an empty TransBufferEx
                    // call, and ret is passed by reference on each call.
                    _isShare = false;
                    btnSharingMouse.ForeColor = Color.FromArgb(149, 149, 149);
                    _mousepic.Visible = false;
                    int ret = 1;
                    foreach (var x in _userHeadImageList)
                    {
                        if (x.AnyChatId != _localUser.AnyChatId)
                        {
                            AnyChatCoreSDK.TransBufferEx(x.AnyChatId, null, 0, -1, -1, 0, ref ret);  //告知学生端取消分享
                        }
                    }
                }

                #region 对交换位置和图片资源加载的操作

                // There are three cases. When the local desk is the old main, new and old simply
                // swap location, parent and size. When the new one is the local desk, it takes the
                // main spot and the old one goes back to its recorded source layout. Otherwise the
                // new one takes the main spot, the old one goes back to its source, and the local
                // desk fills the spot the new one left.
                if (_userState.MainLabel == lbLocalDesk)
                {
                    #region 对交换位置和图片资源加载的操作

                    Point oldLabelLocation = oldLabel.Location;
                    Point oldPanelLocation = oldPanel.Location;
                    Size oldPanelSize = oldPanel.Size;
                    //source老师主讲区为 lbLocalDesk 和 pnlLocalDesk

                    oldLabel.Location = newLabel.Location;  //lbLocalDesk移动位置
                    // The old controls move into the new controls' parents, while the new controls
                    // are parented to the form itself, which hosts the main position.
                    oldLabel.Parent = newLabel.Parent;
                    oldPanel.Location = newPanel.Location;  //pnlLocalDesk移动位置
                    oldPanel.Parent = newPanel.Parent;
                    oldPanel.Size = newPanel.Size;

                    newLabel.Location = oldLabelLocation;
                    newLabel.Parent = this;

                    newPanel.Location = oldPanelLocation;
                    newPanel.Parent = this;
                    newPanel.Size = oldPanelSize;

                    // The whiteboard toolbar is shown only when the whiteboard panel is narrower
                    // than 500. For example, width 320 shows it and width 800 hides it.
                    if (newLabel==lbWhiteBoard)
                    {
                        if (newPanel.Width < 500)//小视频
                        {
                            CustomToolbar.ToolbarVisible(true, pnlWhiteBoard);
                        }
                        else
                        {
                            CustomToolbar.ToolbarVisible(false, pnlWhiteBoard);
                        }
                    }
                    #endregion
                }
                else
                {
                    if (oldLabel == lbWhiteBoard)
                    {
                        // The whiteboard leaving main keeps a snapshot from GetWhiteBoardImage as
                        // its background, and the live connector is hidden.
                        pnlWhiteBoard.BackgroundImage = GetWhiteBoardImage();
                        whiteBoardConnector1.Visible = false;
                    }

                    if (newLabel == lbLocalDesk)
                    {
                        // The new control's location and size are copied from the old one before
                        // the old one is moved away.
                        newLabel.Location = oldLabel.Location;
                        newLabel.Parent = this;

                        newPanel.Location = oldPanel.Location;
                        newPanel.Parent = this;
                        newPanel.Size = oldPanel.Size;

                        // These lookups need entries in _controlSourceLayoutList for both the old
                        // label and the old panel. In this branch the parent comes from the
                        // panel's entry.
                        Point studentHeadLocation = _controlSourceLayoutList[oldLabel].Point;
                        Point studentHeadVideoLocation = _controlSourceLayoutList[oldPanel].Point;
                        Size studentHeadVideoSize = _controlSourceLayoutList[oldPanel].Size;
                        Control parentControl = _controlSourceLayoutList[oldPanel].Parent;

                        oldLabel.Location = studentHeadLocation;
                        oldLabel.Parent = parentControl;
                        oldPanel.Location = studentHeadVideoLocation;
                        oldPanel.Parent = parentControl;
                        oldPanel.Size = studentHeadVideoSize;

                        if (oldLabel == lbWhiteBoard)
                        {
                            if (oldPanel.Width < 500)//小视频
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
                        // Despite their names, these hold the new label's and panel's current
                        // spot. They are saved before the overwrite so the local desk can move
                        // into that spot afterwards.
                        Point oldLabelLocation = newLabel.Location;
                        Point oldPanelLocation = newPanel.Location;
                        Control oldLabelParent = newLabel.Parent;

                        newLabel.Location = oldLabel.Location;
                        newLabel.Parent = this;

                        newPanel.Location = oldPanel.Location;
                        newPanel.Parent = this;
                        newPanel.Size = oldPanel.Size;

                        Point studentHeadLocation = _controlSourceLayoutList[oldLabel].Point;
                        Point studentHeadVideoLocation = _controlSourceLayoutList[oldPanel].Point;
                        Size studentHeadVideoSize = _controlSourceLayoutList[oldPanel].Size;
                        // In this branch the parent comes from the label's entry, not the panel's.
                        Control parentControl = _controlSourceLayoutList[oldLabel].Parent;

                        oldLabel.Location = studentHeadLocation;
                        oldLabel.Parent = parentControl;

                        oldPanel.Location = studentHeadVideoLocation;
                        oldPanel.Parent = parentControl;
                        oldPanel.Size = studentHeadVideoSize;

                        // The local desk takes over the new control's old location and parent, but
                        // its size is left unchanged.
                        lbLocalDesk.Location = oldLabelLocation;
                        lbLocalDesk.Parent = oldLabelParent;
                        pnlLocalDesk.Location = oldPanelLocation;
                        pnlLocalDesk.Parent = oldLabelParent;

                        // Both panels are checked, because either the incoming or the outgoing one
                        // may be the whiteboard, and its toolbar rule depends on where it ends up.
                        if (newLabel == lbWhiteBoard)
                        {
                            if (newPanel.Width < 500)//小视频
                            {
                                CustomToolbar.ToolbarVisible(true, pnlWhiteBoard);
                            }
                            else
                            {
                                CustomToolbar.ToolbarVisible(false, pnlWhiteBoard);
                            }
                        }

                        if (oldLabel == lbWhiteBoard)
                        {
                            if (oldPanel.Width < 500)//小视频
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
                #endregion

                #region 重新计算当前主位置
                // The main state is updated only after all moves, so the branches above always
                // read the previous main controls.
                _userState.MainLabel = newLabel;
                _userState.MainPanel = newPanel;
                #endregion

                #region 切换两个主控件内容的字体格式

                // The new main label takes the old main label's font and colour. The old label
                // gets the new label's previous font and the grey 149,149,149.
                _userState.MainLabel.Font = oldLabel.Font;
                _userState.MainLabel.ForeColor = oldLabel.ForeColor;

                oldLabel.Font = labelNewFont;
                oldLabel.ForeColor = Color.FromArgb(149, 149, 149);

                #endregion
            }
        }



        /// <summary>
        /// 交换两个控件的位置和当前父窗体
        /// </summary>
        /// <param name="sourcePanel">要交换终止位置和父窗口的Panel</param>
        /// <param name="targetPanel">要交换位置和父窗口的Panel</param>
        private void SwitchPanelLocation(Panel sourcePanel, Panel targetPanel)
        {
            // The target's location, size and parent are saved before being overwritten, so the
            // swap is exact in both directions.
            Point targetPoint = targetPanel.Location;
            Size targetSize = targetPanel.Size;
            Control targetParent = targetPanel.Parent;

            targetPanel.Location = sourcePanel.Location;
            targetPanel.Size = sourcePanel.Size;
            targetPanel.Parent = sourcePanel.Parent;

            sourcePanel.Location = targetPoint;
            sourcePanel.Size = targetSize;
            sourcePanel.Parent = targetParent;
        }


        
        #endregion
    }
}
