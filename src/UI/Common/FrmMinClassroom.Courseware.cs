/*
 * Runs the small classroom window's session and courseware side, reacting to window messages that
 * report connection, login, room entry, online-user changes, peer data and teacher close. The role
 * flags that InitAttribute sets in _userState decide whether each handler takes the teacher path
 * or the student path. Courseware downloads finish on worker callbacks that marshal back to the UI
 * thread before touching _userState.CoursewareImageList or the PPT panel. Peers keep each other in
 * step by exchanging JSON packets through ZalreVia, for example courseware page, video quality,
 * speaking and bit-rate requests. LinkClose reverses what the other handlers set up.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using LanriLor.Model;
using LanriLor.Properties;
using LanriLor.WebReference;
using LanriLor.Utility;
using Newtonsoft.Json;

namespace LanriLor.UI.Common
{
    /// <summary>
    /// 精简版教室
    /// </summary>
    public partial class FrmMinClassroom : Form
    {
        /// <summary>
        /// 游客根据教师状态设置线路状态标签
        /// </summary>
        private void OnLineUser()
        {
            // The visitor count comes back through the out parameter, so the label below is
            // updated from the same call that fetched the user list.
            List<User> agentUserList = ZalreVia.GetUserList(out _count.EnterVisitor);//在线用户
            lbVisitorCount.Text = "游客 " + _count.EnterVisitor.ToString();
            SetUserHeadImage(agentUserList);

            // The teacher side starts every remote student's video and shows the control and wifi
            // widgets only while at least one user is online.
            if (_userState.Administrative)
            {
                StartStudentVideo(agentUserList);
                btnControl.Visible = agentUserList.Count > 0;
                lbWifi.Visible = agentUserList.Count > 0;
                if (agentUserList.Count > 0)
                {
                    // With at least one user online, the teacher broadcasts its configured video
                    // quality, and each receiver runs SwitchVideoSet to adopt the matching
                    // resolution, bitrate and fps.
                    JSONVideoSet json = new JSONVideoSet();
                    json.Code = CODE.SwitchVideoSet;
                    json.Nickname = _localUser.Nickname;
                    json.VideoQuality = _configData.VideoQuality;
                    ZalreVia.SendTextMessageToAll(json.GetJson());
                }
            }
            else
            {
                // A student looks only for the first user whose type is Teacher; with no teacher
                // online nothing else happens.
                User teacherUser = null;
                foreach (User user in agentUserList)
                {
                    if (user.UserType == UserType.Teacher) { teacherUser = user; break; }
                }
                if (teacherUser == null) { return; }//找不到用户

                SetTeacherLineState(teacherUser);

                //是否在！
                JSONPacket json = new JSONPacket();
                json.Code = CODE.EnquireOperator;
                json.Nickname = _localUser.Nickname;
                // Asks the teacher who currently holds the operator role, so this client can sync
                // its state with the teacher's reply.
                ZalreVia.SendTextMessage(teacherUser.AnyChatId, json.GetJson());
                // & binds tighter than |, and neither short-circuits, so this reads (same lesson
                // AND IsOpenMic is "True") OR different lesson. Example: stored LessonId 12 and
                // current 12 with IsOpenMic "False" gives false | false, so the teacher audio is
                // ended. Stored 12 and current 15 gives true, so the audio is started. The "-1"
                // and "True" defaults mean a missing ini entry leaves the teacher audio open
                // unless the current LessonsId is -1.
                if (iniFile.GetString("User", "LessonId", "-1") == _teacherCourse.LessonsId.ToString() & "True".Equals(iniFile.GetString("User", "IsOpenMic", "True")) | iniFile.GetString("User", "LessonId", "-1") != _teacherCourse.LessonsId.ToString())
                {
                    ZalreVia.StartAudio(teacherUser.AnyChatId);//打开教师音频
                }
                else
                    ZalreVia.EndAudio(teacherUser.AnyChatId);//关闭教师音频
            }
        }

        /// <summary>
        /// Wraps an existing head image's panel, picture, name and private-voice controls in a new
        /// UserHeadControl. It hides them under pnlUserHeadImage and keeps them in
        /// _recovery.UserHeadList, so they stay parented after the head list is cleared.
        /// </summary>
        private void RecoveryUserHeadImage(UserHeadImage userHeadImage)
        {
            UserHeadControl  userHead= new UserHeadControl();
            userHead.PnlHead = userHeadImage.PnlHead;
            userHead.HeadImage = userHeadImage.HeadImage;
            userHead.Nickname = userHeadImage.Nickname;
            userHead.PrivateVioce = userHeadImage.PrivateVioce;
            // The panel goes back under pnlUserHeadImage, while the three child controls are
            // reattached to that panel. The whole group is hidden as a unit.
            userHead.PnlHead.Parent = pnlUserHeadImage;
            userHead.PnlHead.Visible = false;
            userHead.HeadImage.Parent = userHead.PnlHead;
            userHead.HeadImage.Visible = false;
            userHead.Nickname.Parent = userHead.PnlHead;
            userHead.Nickname.Visible = false;
            userHead.PrivateVioce.Parent = userHead.PnlHead;
            userHead.PrivateVioce.Visible = false;

            _recovery.UserHeadList.Add(userHead);
        }

        /// <summary>
        /// Tears down the session in a fixed order: force synchronous mode first, then run the
        /// role-specific video, layout and control cleanup, then reset the shared state lists,
        /// recycle head images, and finally stop audio and local video and leave the AnyChat room.
        /// </summary>
        private void LinkClose()
        {
            // Synchronous mode is restored before any layout or control changes, so the rest of
            // the teardown starts from the synchronised view.
            if (!_userState.IsSynchronous) { SetSynchronous();}//会议强制同步

            if (_userState.Administrative)//教师的话,停止视频,废弃远程视频面板
            {
                TeacherEndVideoAndAudio();
                // The layout is restored only when the teacher was viewing a student desk or had a
                // student's head or desk video enlarged, because only those states move controls
                // out of their original places.
                if (_userState.IsSeeStudentDesk || _userState.SynchronousOperator == CODE.EnlargeStudentHeadVideo || _userState.SynchronousOperator == CODE.EnlargeStudentDeskVideo)
                {
                    RestoreLayout();
                }
                _displayRemoteUserList.Clear();
                // Every inactive remote user is recycled before the list is cleared; the displayed
                // list is emptied without recycling.
                foreach (RemoteUser remoteUser in _notActiveRemoteUserList)
                {
                    RecoveryRemoteUser(remoteUser);
                }
                _notActiveRemoteUserList.Clear();
                //取消查看学生桌面
                if (_userState.IsSeeStudentDesk)
                {
                    btnSeeStudentDesk.BackColor = Color.LightGray;
                    btnSeeStudentDesk.ForeColor = Color.Black;
                    _userState.IsSeeStudentDesk = false;
                }
                // If the teacher had handed control away, the synchronous buttons are hidden and
                // the control button and label captions are reset before control is returned.
                if (!_userState.CanControl)
                {
                    btnSynchronous.Visible = false;
                    btnNotSynchronous.Visible = false;
                    btnControl.Text = "回收控制权";
                    lbControl.Text = "交出控制权";
                }
                btnControl.Visible = false;
                pnlControl.Visible = false;

                lbWifi.Visible = false;
                _userState.CanControl = true;
                _count.EnterRemoteUser = 0;
            }
            else//学生的话,停止视频,停止默写
            {
                StudentEndVideoAndAudio();
                _userState.CanResponse = false;
                timer2.Enabled = false;
                // A student who still holds control gives it up through SetControl(false) before
                // the layout is restored.
                if (_userState.CanControl) { SetControl(false); }
                RestoreLayout();
            }
            // After either branch the control flag is reset to the role default, so a teacher ends
            // holding control and a student ends without it.
            _userState.CanControl = _userState.Administrative;//控制权
            _userState.IsSynchronous = true;//恢复默认状态
            // Clearing both high-bitrate request lists resets the reference counts that
            // SwitchBitRate relies on, so the next session starts with no pending high-definition
            // requests.
            _userState.RequestHeadHighBitRateList.Clear();
            _userState.RequestDeskHighBitRateList.Clear();
            _repeatList.Clear();

            // Each head image is turned into a hidden recovery control before the list is cleared,
            // so none of its controls are dropped.
            foreach (UserHeadImage userhead in _userHeadImageList)
            {
                RecoveryUserHeadImage(userhead);
            }
            _userHeadImageList.Clear();

            ZalreVia.EndAudio(-1);//全部关闭音频
            EndLocalVideo();//停止本地视频
            ANYCHATAPI.AnyChatCoreSDK.LeaveRoom(_teacherCourse.RoomId);
        }

        /// <summary>
        /// Dispatches the custom window messages by their numeric ids to the session handlers.
        /// Every message, handled or not, is still passed to base.WndProc afterwards.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case 1225://连接服务器
                    Connect(m);
                    break;
                case 1226://登录
                    LoginSystem(m);
                    break;
                case 1227://进入房间
                    EnterRoom(m);
                    break;
                case 1231://在线用户
                    OnLineUser();
                    break;
                case 1229://其他客户端发送的数据
                    UserAtRoom(m);
                    break;
                case 1265://用户被踢,网络,远程用户状态,会议推流状态发生变化
                    // Shows a notice that closes by itself after 3000 milliseconds, so no user
                    // click is needed.
                    LanriLor.Utility.PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "网络连接已断开。", "提示", 0, 0, 3000);
                    break;
                case 1230://关闭教师
                    LinkClose();
                    break;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// 获取源始排列
        /// </summary>
        private void GetSourceLayout()
        {
            // Snapshots the location, size and parent of these twelve video, whiteboard and PPT
            // controls, so later layout switches can restore them.
            Control[] controlList = new Control[] { lbLocalHead, pnlLocalHead, lbLocalDesk, pnlLocalDesk, lbRemoteHead, _pnlRemoteHead, lbRemoteDesk, pnlRemoteDesk, lbWhiteBoard, pnlWhiteBoard, lbPPT, pnlPPT };
            // A new dictionary is built on each call, so calling this again overwrites the
            // previous snapshot instead of throwing on duplicate keys.
            _controlSourceLayoutList = new Dictionary<Control, ControlLayout>();
            // ControlLayout is filled field by field without new, so it is a value type, and each
            // Add stores its own copy even though the same variable is reused in the loop.
            ControlLayout controlLayout;
            foreach (Control control in controlList)
            {
                controlLayout.Point = control.Location;
                controlLayout.Size = control.Size;
                controlLayout.Parent = control.Parent;
                _controlSourceLayoutList.Add(control, controlLayout);//添加控件原始排列
            }
        }

        /// <summary>
        /// 发送课件到视频端,课件同步状态
        /// </summary>
        private void SendCoursewareImageData()
        {
            // Broadcasts the courseware id and page index currently in sync to every user.
            // SynchronousCoursewareImage must be set before this is called, because its
            // CoursewareId is read directly.
            JSONPPT json = new JSONPPT();
            json.Code = CODE.SwitchCoursewareImage;
            json.Nickname = _localUser.Nickname;
            json.CanPPT = true;
            json.CoursewareId = _userState.SynchronousCoursewareImage.CoursewareId;
            json.CoursewareImageIndex = _userState.SynchronousCoursewareImageIndex;
            ZalreVia.SendTextMessageToAll(json.GetJson());
        }

        /// <summary>
        /// Returns whichever courseware the dictionary enumerates first, or null when the list is
        /// empty. Callers that dereference the result rely on the list being non-empty.
        /// </summary>
        private CoursewareImage GetFirstCourseware()
        {
            foreach (CoursewareImage coursewareImage in _userState.CoursewareImageList.Values)
            {
                return coursewareImage;
            }
            return null;
        }

        /// <summary>
        /// 教师端单个课件下载完成
        /// </summary>
        private void DownloadSingleCoursewareEnd(DownloadSingleCoursewareImageResult result)
        {
            // Called on the download worker's thread; the work is wrapped in a delegate and run on
            // the UI thread through Invoke, which blocks the caller until the UI update finishes.
            DelegateMethod method = new DelegateMethod
            (
                delegate()
                {
                    if (!result.Success)
                    {
                        // On failure, the push-board and choose-courseware buttons come back only
                        // if earlier courseware exists, undoing the hiding done in
                        // DownloadCoursewareFile.
                        if (_userState.CoursewareImageList.Count > 0)//至少有一个课件！
                        {
                            btnPushBoard.Visible = _userState.CanControl;
                            btnChooseCourseware.Visible = _userState.CanControl || !_userState.IsSynchronous;
                        }
                        return;//下载失败
                    }
                    // Dictionary.Add throws if this courseware id is already present in the list.
                    _userState.CoursewareImageList.Add(result.CoursewareImage.CoursewareId, result.CoursewareImage);
                    _userState.CanPPT = true;
                    //控制端是课件,视频开启
                    if (_userState.IsSynchronous && !_userState.CanControl && _teacherAndStudentUser != null)
                    {
                        JSONPacket jsonPacket = new JSONPacket();
                        jsonPacket.Code = CODE.EnquireCoursewareImage;
                        jsonPacket.Nickname = _localUser.Nickname;
                        ZalreVia.SendTextMessage(_teacherAndStudentUser.Teacher.AnyChatId, jsonPacket.GetJson());
                    }
                    //没有显示课件--显示第一个课件
                    if (!_userState.IsSynchronous && _userState.CoursewareImageList.Count == 1)
                    {
                        _userState.SynchronousCoursewareImage = GetFirstCourseware();
                        _userState.SynchronousCoursewareImageIndex = 0;

                        _userState.OwnCoursewareImage = _userState.SynchronousCoursewareImage;
                        _userState.OwnCoursewareImageIndex = 0;

                        pnlPPT.BackgroundImage = Image.FromFile(_userState.OwnCoursewareImage.ImageFilePathList[0]);
                        btnNextPPT.Visible = _userState.OwnCoursewareImage.ImageFilePathList.Count > 1;
                        SetPPTOperator(true);
                    }
                    // The final visibility uses CanControl || IsSynchronous for both buttons.
                    btnPushBoard.Visible = _userState.CanControl || _userState.IsSynchronous;
                    btnChooseCourseware.Visible = _userState.CanControl || _userState.IsSynchronous;
                }
            );
            this.Invoke(method);//同步其他客户端
        }

        /// <summary>
        /// Shows page 0 of the first courseware on the PPT panel. It expects a non-empty list,
        /// which DownloadAllCoursewareEnd ensures by calling it only when hasData is true.
        /// </summary>
        private void DisplayFirstCourseware()
        {
            _userState.SynchronousCoursewareImage = GetFirstCourseware();
            // The next-page button is shown only when there is more than one page; it is not
            // hidden here otherwise.
            if (_userState.SynchronousCoursewareImage.PageCount > 1)
            {
                btnNextPPT.Visible = true;
            }
            _userState.SynchronousCoursewareImageIndex = 0;
            pnlPPT.BackgroundImage = Image.FromFile(_userState.SynchronousCoursewareImage.ImageFilePathList[0]);
            SetPPTOperator(true);
            btnPushBoard.Visible = true;
        }

        private void DownloadAllCoursewareEnd(DownloadAllCoursewareImageResult result)
        {
            // The failure path runs on the calling thread before any marshaling and leaves an
            // empty courseware dictionary behind, so later lookups find no entries instead of a
            // null list.
            if (!result.Success)
            {
                MessageBox.Show(result.ErrorPrompt);
                _userState.CoursewareImageList = new Dictionary<int, CoursewareImage>();
                return;
            }
            DelegateMethod method = new DelegateMethod
            (
                delegate()
                {
                    // hasData is taken from the result, whose list then replaces the current one
                    // wholesale, so earlier entries are dropped even when the new list is empty.
                    bool hasData = result.CoursewareImageList.Count > 0;
                    _userState.CoursewareImageList = result.CoursewareImageList;
                    if (hasData)
                    {
                        _userState.CanPPT = true;

                        // The teacher shows the first courseware and broadcasts it. A student
                        // instead asks the teacher which courseware is current, and only once a
                        // teacher is known.
                        if (_userState.Administrative)
                        {
                            DisplayFirstCourseware();
                            SendCoursewareImageData();
                        }
                        else
                        {
                            if (_teacherAndStudentUser != null)
                            {
                                JSONPacket json = new JSONPacket();
                                json.Code = CODE.EnquireCoursewareImage;
                                json.Nickname = _localUser.Nickname;
                                ZalreVia.SendTextMessage(_teacherAndStudentUser.Teacher.AnyChatId, json.GetJson());
                            }
                        }
                    }
                    // Once the download ends, only the teacher keeps the choose-courseware button,
                    // and the download prompt and progress bar are hidden in both roles.
                    btnChooseCourseware.Visible = _userState.Administrative;
                    lbDownPrompt.Visible = false;
                    progressBar.Visible = false;
                }
            );
            this.Invoke(method);
        }



        /// <summary>
        /// Swaps in the downloaded courseware video list on the UI thread. On failure it shows the
        /// error and leaves an empty dictionary.
        /// </summary>
        private void DownloadAllVideoEnd(DownloadAllVideoResult result)
        {
            if (!result.Success)
            {
                MessageBox.Show(result.ErrorPrompt);
                _userState.CoursewareVideoList = new Dictionary<int, CoursewareVideo>();
                return;
            }
            Method method = new Method
            (
                delegate()
                {
                    bool hasData = result.VideoList.Count > 0;
                    _userState.CoursewareVideoList = result.VideoList;
                    if (hasData)
                    {
                        if (!_userState.Administrative)
                        {
                            if (_teacherAndStudentUser != null)
                            {
                                JSONPacket json = new JSONPacket();
                                json.Code = CODE.EnquireCoursewareVideo;
                                json.Nickname = _localUser.Nickname;
                            }
                        }
                    }
                }
            );
            this.Invoke(method);
        }


        /// <summary>
        /// 白板连接回调
        /// </summary>
        /// <param name="result">结果</param>
        private void whiteBoardConnector1_ConnectEnded(OMCS.Passive.ConnectResult result)
        {
            // Connection results may arrive off the UI thread; the handler re-posts itself through
            // BeginInvoke, which does not block, and returns, so the message box below only runs
            // on the UI thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ESBasic.CbGeneric<OMCS.Passive.ConnectResult>(whiteBoardConnector1_ConnectEnded), new object[] { result });
                return;
            }

            // Any result other than Succeed is shown together with its enum name.
            if (result != OMCS.Passive.ConnectResult.Succeed)
            {
                MessageBox.Show("连接失败!" + result.ToString());
            }
        }

        /// <summary>
        /// Moves the chat box, input box and send button from the tab page onto pnlRight at fixed
        /// pixel positions, highlights the chat button, and lines panel1 up under it.
        /// </summary>
        private void ShowChat()
        {
            tbChatBox.Left = 7;
            tbChatBox.Top = 260;
            tbChatBox.Parent = pnlRight;
            tbInputBox.Left = 7;
            tbInputBox.Top = 558;
            tbInputBox.Parent = pnlRight;
            btnSendChat.Left = 147;
            btnSendChat.Top = 639;
            btnSendChat.Parent = pnlRight;
            btnChat.ForeColor = Color.FromArgb(0, 160, 233);
            panel1.Left = this.btnChat.Left;
        }

        /// <summary>
        /// Puts the chat controls back on tabChat and greys the button; the positions set by
        /// ShowChat are kept for the next time they are shown.
        /// </summary>
        private void HideChat()
        {
            tbChatBox.Parent = tabChat;
            tbInputBox.Parent = tabChat;
            btnSendChat.Parent = tabChat;
            btnChat.ForeColor = Color.FromArgb(149, 149, 149);
        }

        /// <summary>
        /// Moves the head-image panel and the private-voice, answer and control-management buttons
        /// onto pnlRight. BringToFront keeps each button above the head panel, which shares the
        /// same parent.
        /// </summary>
        private void ShowMember()
        {
            pnlUserHeadImage.Left = 25;
            pnlUserHeadImage.Top = 260;
            pnlUserHeadImage.Parent = pnlRight;

            btnPrivateVoice.Left = 15;
            btnPrivateVoice.Top = 640;
            btnPrivateVoice.Parent = pnlRight;
            btnPrivateVoice.BringToFront();

            btnAnswerQuestion.Left = 114;
            btnAnswerQuestion.Top = 640;
            btnAnswerQuestion.Parent = pnlRight;
            btnAnswerQuestion.BringToFront();

            btnControlMane.Left = 15;
            btnControlMane.Top = 600;
            btnControlMane.Parent = pnlRight;
            btnControlMane.BringToFront();

            btnMember.ForeColor = Color.FromArgb(0, 160, 233);
            panel1.Left = btnMember.Left;

            // The tooltips are registered again on each call; SetToolTip replaces any earlier text
            // for the same control.
            toolTip.ShowAlways = true;
            toolTip.SetToolTip(btnPhotograph, "截屏");
            toolTip.SetToolTip(btnscreencap, "课程录制");
            toolTip.SetToolTip(btnChooseCourseware, "选择课件");
            toolTip.SetToolTip(btnPushBoard, "插入白板");
            toolTip.SetToolTip(btnDeletePic, "删除选中图片");
            toolTip.SetToolTip(btnChooseFolder, "选择照片文件夹");
            toolTip.SetToolTip(btnCancelRaiseHands, "全部取消举手");
            toolTip.SetToolTip(btnAnswerModel, "答题模式下，您接下来的操作学生端将不再同步，结束答题后，学生端会重新获得同步。");
            toolTip.SetToolTip(lbHelp, "帮助");
        }

        private void HideMember()
        {
            // Returns the member controls to tabMember, which is the reverse of ShowMember.
            pnlUserHeadImage.Parent = tabMember;//全部头像
            btnMember.ForeColor = Color.FromArgb(149, 149, 149);
            btnPrivateVoice.Parent = tabMember;//私聊按钮
            btnAnswerQuestion.Parent = tabMember;//答疑按钮
            btnControlMane.Parent = tabMember;//控制权按钮
        }

        /// <summary>
        /// Sets up identity and role state once at the start of a session. Administrative,
        /// CanControl and CanResponse all follow from whether the user is a Teacher, and the
        /// visibility of many controls follows from that flag.
        /// </summary>
        private void InitAttribute(int userId, string nickname, UserType userType, LanriLor.Model.TeacherCourse teacherCourse, ConfigUtility.ConfigData configData)
        {
            _localUser.UserId = userId;
            _localUser.Nickname = nickname;
            _localUser.UserType = userType;
            _teacherCourse = teacherCourse;

            _userState.Administrative = userType == UserType.Teacher;
            _userState.CanControl = _userState.Administrative;
            _userState.CanResponse = _userState.Administrative;
            // The local desk label and panel start out as the main view.
            _userState.MainLabel = lbLocalDesk;
            _userState.MainPanel = pnlLocalDesk;
            _userState.EnterTime = DateTime.Now;
            _userState.IsVisitor = userType == UserType.Visitor;

            _pnlRemoteHead = pnlFirstRemoteHead;
            // The first remote head panel is prepared for Direct3D rendering before any remote
            // video is drawn into it.
            ANYCHATAPI.SystemSetting.PreInitD3D(_pnlRemoteHead);
            // RemoteControl is filled field by field without new, so it is a value type, and the
            // dictionary keeps a copy keyed by its head panel.
            RemoteControl firstRemoteControl;
            firstRemoteControl.HeadVideo = pnlFirstRemoteHead;
            firstRemoteControl.NicknameDis = lbNicknameDis;
            firstRemoteControl.OpenSpeak = lbOpenSpeak;
            firstRemoteControl.OpenVideo = lbOpenVideo;
            firstRemoteControl.Operator = lbOperator;
            firstRemoteControl.RaiseHands = lbRaiseHands;
            _allRemoteUserControl = new Dictionary<Panel, RemoteControl>();
            _allRemoteUserControl.Add(pnlFirstRemoteHead, firstRemoteControl);//添加默认显示疏面板--防止占住列表

            _configData = configData;

            // Synchronous and speak/host request buttons are for students only, and the management
            // buttons that follow are for the teacher only.
            btnSynchronous.Visible = !_userState.Administrative;
            btnNotSynchronous.Visible = !_userState.Administrative;
            btnApplySpeak.Visible = !_userState.Administrative;
            btnApplyHost.Visible = !_userState.Administrative;

            btnVideoBrowse.Visible = _userState.Administrative;
            btnClassIsOver.Visible = _userState.Administrative;
            btnChooseVideoQuality.Visible = _userState.Administrative;
            btnAnswerQuestion.Visible = _userState.Administrative;
            btnPrivateVoice.Visible = _userState.Administrative;
            lbPatrol.Visible = _userState.Administrative;
            btnAnswerModel.Visible = _userState.Administrative;
            btnSharingMouse.Visible = _userState.Administrative;

            lbLocalName.Text = nickname;//本地昵称

            // The download prompt and progress bar are placed beside btnPushBoard on pnlLeft,
            // offset 5 pixels down and, for the bar, 70 pixels right.
            lbDownPrompt.Left = btnPushBoard.Left;
            lbDownPrompt.Top = btnPushBoard.Top + 5;
            lbDownPrompt.Parent = pnlLeft;
            lbCourseName.Text = this._teacherCourse.Name;
            pbTeacherCourse.Image = this._teacherCourse.CourseImage;

            progressBar.Left = btnPushBoard.Left + 70;
            progressBar.Top = btnPushBoard.Top + 5;
            progressBar.Parent = pnlLeft;
            folderBrowserDialog.SelectedPath = Application.StartupPath + "\\PhotographImage";

            this.Text = this._teacherCourse.Name;//标题
        }
        /// <summary>
        /// 初始化白板
        /// </summary>
        public void InitWhiteBoard()
        {
            // The teacher manages the whiteboard while every other role joins as watch-only; the
            // room id is used as the whiteboard connection key.
            whiteBoardConnector1.IsManager = _userState.Administrative;
            whiteBoardConnector1.WatchingOnly = !_userState.Administrative;
            // The handler is attached before BeginConnect, so the connection result is not missed.
            whiteBoardConnector1.ConnectEnded += new ESBasic.CbGeneric<OMCS.Passive.ConnectResult>(whiteBoardConnector1_ConnectEnded);//连接完成
            whiteBoardConnector1.BeginConnect(_teacherCourse.RoomId.ToString());
            CustomToolbar.InitToolbar(whiteBoardConnector1);//工具栏
        }

        /// <summary>
        /// Hides the prompt and choose-courseware button while one courseware downloads by the id
        /// in the packet. DownloadSingleCoursewareEnd then decides whether the button returns.
        /// </summary>
        private void DownloadCoursewareFile(string jsonString)
        {
            lbDownPrompt.Visible = false;
            btnChooseCourseware.Visible = false;
            JSONDownload json = JsonConvert.DeserializeAnonymousType(jsonString, new JSONDownload());
            UtilLectureFile lectureFile = new UtilLectureFile();
            lectureFile.GetCoursewareAndImageById(json.CoursewareId, null, new UtilLectureFile.DownloadSingleCoursewareEnd(DownloadSingleCoursewareEnd));
        }

        /// <summary>
        /// If the speaker is this client, its own button switches to the speaking look. Otherwise,
        /// only a client with CanResponse opens that student's audio.
        /// </summary>
        private void StartStudentSpeak(string jsonString)
        {
            JSONSRemote sRemote = JsonConvert.DeserializeAnonymousType(jsonString, new JSONSRemote());
            if (sRemote.RemoteAnyChatId == _localUser.AnyChatId)
            {
                btnApplySpeak.ForeColor = Color.FromArgb(149, 149, 149);
                btnApplySpeak.Image = Resources.Video_MiniCancelRaiseHands;
                btnApplySpeak.Text = "发言中...";
            }
            else
            {
                if (_userState.CanResponse)//自己管理,才能关闭音频
                {
                    // SpeakStudentList records whose audio was opened here, so a repeated start
                    // packet does not call StartAudio twice.
                    if (!_teacherAndStudentUser.SpeakStudentList.Contains(sRemote.RemoteAnyChatId))
                    {
                        ZalreVia.StartAudio(sRemote.RemoteAnyChatId);
                        _teacherAndStudentUser.SpeakStudentList.Add(sRemote.RemoteAnyChatId);
                    }
                }
            }
        }

        private void StopStudentSpeak(string jsonString)
        {
            // Only the managing side closes other users' audio; any client resets its own
            // button.
            JSONSRemote sRemote = JsonConvert.DeserializeAnonymousType(jsonString, new JSONSRemote());
            if (_userState.CanResponse || sRemote.RemoteAnyChatId == _localUser.AnyChatId)//自己管理,才能关闭音频
            {
                if (sRemote.RemoteAnyChatId == _localUser.AnyChatId)
                {
                    btnApplySpeak.ForeColor = Color.FromArgb(0, 160, 233);
                    btnApplySpeak.Image = Resources.Video_MiniRaiseHands;
                    btnApplySpeak.Text = "申请发言";
                }
                else
                {
                    // Audio is ended only for ids that StartStudentSpeak added, so the list and
                    // the open audio channels stay in step.
                    if (_teacherAndStudentUser.SpeakStudentList.Contains(sRemote.RemoteAnyChatId))
                    {
                        ZalreVia.EndAudio(sRemote.RemoteAnyChatId);
                        _teacherAndStudentUser.SpeakStudentList.Remove(sRemote.RemoteAnyChatId);
                    }
                }
            }
        }

        /// <summary>
        /// Reference-counts high-definition requests per video type. The video is switched only
        /// when the first requester arrives or the last one leaves.
        /// </summary>
        private void SwitchBitRate(string jsonString)
        {
            if (!_userState.CanResponse) { return; }
            JSONBitRate json = JsonConvert.DeserializeAnonymousType(jsonString, new JSONBitRate());

            List<int> anyChatIdList;
            CODE operater;
            if (_userState.Administrative)//切换学生高低清
            {
                // The teacher maps the requested TeacherHead to the head list and the
                // enlarge-student-head operator, and anything else to the desk list and operator.
                // Students map StudentHead the same way.
                anyChatIdList = json.VideoType == VideoType.TeacherHead ? _userState.RequestHeadHighBitRateList : _userState.RequestDeskHighBitRateList;
                operater = json.VideoType == VideoType.TeacherHead ? CODE.EnlargeStudentHeadVideo : CODE.EnlargeStudentDeskVideo;
            }
            else//其他用户窗口放大,或者切换高低清
            {
                anyChatIdList = json.VideoType == VideoType.StudentHead ? _userState.RequestHeadHighBitRateList : _userState.RequestDeskHighBitRateList;
                operater = json.VideoType == VideoType.StudentHead ? CODE.EnlargeTeacherHeadVideo : CODE.EnlargeTeacherDeskVideo;
            }
            // Example: A asks for high, so the list becomes [A] with count 1 and the switch
            // happens. B asks, giving [A,B] with count 2, so it returns. A releases, giving [B],
            // so it returns. B releases, giving an empty list, so it switches to low. Duplicate
            // adds and removals of unknown ids return early.
            if (json.HeightBitRate)//切换到高清
            {
                if (anyChatIdList.Contains(json.RemoteAnyChatId)) { return; }
                anyChatIdList.Add(json.RemoteAnyChatId);
                if (anyChatIdList.Count > 1) { return; }
            }
            else//切换到低清
            {
                if (!anyChatIdList.Contains(json.RemoteAnyChatId)) { return; }
                anyChatIdList.Remove(json.RemoteAnyChatId);
                if (anyChatIdList.Count > 0) { return; }
            }
            // While that video is enlarged by the synchronous operator, the switch is skipped,
            // leaving its bitrate under the enlarge operation's control.
            if (_userState.SynchronousOperator != operater)//不是同步转换视频
            {
                ZalreVia.SwitchVideo(json.VideoType, json.HeightBitRate);
            }
        }


        /// <summary>
        /// Opens the right panel through the zoom delegate only when it is hidden. It then restarts
        /// the state's delay counter and flags it for auto close; a panel that is already visible
        /// is left alone.
        /// </summary>
        private void AutoOpenPanel(VisibleState visibleState, Panel panel, DelegateMethod panelZoom)
        {
            if (!pnlRight.Visible)
            {
                panelZoom();
                visibleState.DelayedCounter = 0;
                visibleState.AutoClose = true;
            }
        }

        private void Chat(string jsonString)
        {
            JSONChat json = JsonConvert.DeserializeAnonymousType(jsonString, new JSONChat());

            // Each message is appended as "nickname: text" followed by CRLF.
            string chat = string.Format("{0}: {1}\r\n", json.Nickname, json.Message);
            tbChatBox.AppendText(chat);

            // When the head images occupy pnlRight, the member view is showing instead of chat, so
            // the unread counter is raised and shown in brackets.
            if (pnlUserHeadImage.Parent == pnlRight)
            {
                _count.Message++;
                lbChat.Text = "(" + _count.Message + ")";
            }
            AutoOpenPanel(_userState.RightVisibleState, pnlRight, RightPanelZoom);
        }


        /// <summary>
        /// Adopts the video quality broadcast by the teacher. Resolutions, bitrates and fps come
        /// from the preset for that quality, then the local video is stopped and restarted so the
        /// new settings take effect.
        /// </summary>
        private void SwitchVideoSet(string jsonString)
        {
            JSONVideoSet json = JsonConvert.DeserializeAnonymousType(jsonString, new JSONVideoSet());
            // A quality equal to the current one is ignored, so repeated broadcasts do not restart
            // the camera.
            if (json.VideoQuality == _configData.VideoQuality) { return; }

            ConfigUtility.ConfigData configData = ConfigUtility.GetVideoSetByQuality(json.VideoQuality);
            _configData.HeadResolution = configData.HeadResolution;
            _configData.DeskResolution = configData.DeskResolution;
            _configData.HighBitrate = configData.HighBitrate;
            _configData.LowBitrate = configData.LowBitrate;
            _configData.HeadFps = configData.HeadFps;
            _configData.DeskFps = configData.DeskFps;
            _configData.VideoQuality = json.VideoQuality;              
            EndLocalVideo();
            ZalreVia.StartLocalVideo(pnlLocalHead, pnlLocalDesk, _configData, false, _localUser.AnyChatId);

            string videoSet = ConfigUtility.GetVideoQualityName(json.VideoQuality);
            // The notice names the teacher from lbTeacherName and closes by itself after 2000
            // milliseconds.
            PubUtility.MessageBoxTimeoutA(IntPtr.Zero, string.Format("{0}已经将视频切换为{1}模式", lbTeacherName.Text, videoSet), "提示", 0, 0, 2000);
        }

        /// <summary>
        /// Removes the listed courseware ids, skipping ones not present. If nothing remains, the
        /// PPT view is reset; otherwise whichever courseware this client shows is moved to the
        /// first one when CoursewareAlreadyDelete reports that it was deleted.
        /// </summary>
        private void DeleteCourseware(string jsonString)
        {
            JSONDeleteCourseware json = JsonConvert.DeserializeAnonymousType(jsonString, new JSONDeleteCourseware());
            foreach (int coursewareId in json.DeleteCoursewareIdList)
            {
                if (_userState.CoursewareImageList.ContainsKey(coursewareId))//课件中是否有删除文件
                {
                    _userState.CoursewareImageList.Remove(coursewareId);
                }
            }
            // With no courseware left, both pointers are cleared and the placeholder image and
            // hidden navigation buttons reset the PPT view.
            if (_userState.CoursewareImageList.Count == 0)
            {
                _userState.CanPPT = false;
                _userState.CoursewareImageList.Clear();
                _userState.SynchronousCoursewareImage = null;
                _userState.OwnCoursewareImage = null;
                pnlPPT.BackgroundImage = Resources.Video_NotPPT;
                _userState.CanPPT = false;
                btnPriorPPT.Visible = false;
                btnNextPPT.Visible = false;
                btnPushBoard.Visible = false;
                return;
            }
            // The controlling client repoints the synchronous courseware and broadcasts it, so
            // followers move with it. A non-synchronous follower only repoints its own view, and a
            // synchronous follower waits for that broadcast.
            if (_userState.CanControl)//计算控制状态
            {
                if (CoursewareAlreadyDelete(_userState.SynchronousCoursewareImage))
                {
                    _userState.SynchronousCoursewareImage = GetFirstCourseware();
                    _userState.SynchronousCoursewareImageIndex = 0;
                    btnPriorPPT.Visible = false;
                    btnNextPPT.Visible = _userState.SynchronousCoursewareImage.PageCount > 1;
                    pnlPPT.BackgroundImage = Image.FromFile(_userState.SynchronousCoursewareImage.ImageFilePathList[0]);
                    SendCoursewareImageData();
                }
            }
            else//计算自控状态
            {
                if (!_userState.IsSynchronous)
                {
                    if (CoursewareAlreadyDelete(_userState.OwnCoursewareImage))
                    {
                        _userState.OwnCoursewareImage = GetFirstCourseware();
                        _userState.OwnCoursewareImageIndex = 0;
                        btnPriorPPT.Visible = false;
                        btnNextPPT.Visible = _userState.OwnCoursewareImage.PageCount > 1;
                        pnlPPT.BackgroundImage = Image.FromFile(_userState.OwnCoursewareImage.ImageFilePathList[0]);
                    }
                }
            }
        }


        /// <summary>
        /// Like DeleteCourseware, but afterwards the synchronous pointer is moved to
        /// ChooseCoursewareId at page 0 when that id is still present, and the panel is redrawn
        /// only for synchronous clients.
        /// </summary>
        private void RefreshCourseware(string jsonString)
        {
            JSONRefreshCourseware json = JsonConvert.DeserializeAnonymousType(jsonString, new JSONRefreshCourseware());
            foreach (int coursewareId in json.DeleteCoursewareIdList)
            {
                if (_userState.CoursewareImageList.ContainsKey(coursewareId))//删除事理内存中的课件文件
                {
                    _userState.CoursewareImageList.Remove(coursewareId);
                }
            }
            if (_userState.CoursewareImageList.Count == 0)
            {
                _userState.CanPPT = false;
                _userState.CoursewareImageList.Clear();
                _userState.SynchronousCoursewareImage = null;
                _userState.OwnCoursewareImage = null;
                pnlPPT.BackgroundImage = Resources.Video_NotPPT;
                _userState.CanPPT = false;
                btnPriorPPT.Visible = false;
                btnNextPPT.Visible = false;
                btnPushBoard.Visible = false;
                return;
            }
            if (_userState.CoursewareImageList.ContainsKey(json.ChooseCoursewareId))//如果有这个课件
            {
                _userState.SynchronousCoursewareImage = _userState.CoursewareImageList[json.ChooseCoursewareId];
                _userState.SynchronousCoursewareImageIndex = 0;
                if (_userState.IsSynchronous)//当前为同步
                {
                    btnPriorPPT.Visible = false;
                    btnNextPPT.Visible = _userState.SynchronousCoursewareImage.PageCount > 1;
                    pnlPPT.BackgroundImage = Image.FromFile(_userState.SynchronousCoursewareImage.ImageFilePathList[0]);
                }
            }
            // A client in own mode keeps its own courseware unless it was deleted, in which case
            // it falls back to the first remaining courseware.
            if (!_userState.IsSynchronous)
            {
                if (CoursewareAlreadyDelete(_userState.OwnCoursewareImage))
                {
                    _userState.OwnCoursewareImage = GetFirstCourseware();
                    _userState.OwnCoursewareImageIndex = 0;
                    btnPriorPPT.Visible = false;
                    btnNextPPT.Visible = _userState.OwnCoursewareImage.PageCount > 1;
                    pnlPPT.BackgroundImage = Image.FromFile(_userState.OwnCoursewareImage.ImageFilePathList[0]);
                }
            }
        }

        /// <summary>
        /// 取消查看--学生桌面
        /// </summary>
        private void CancelSeeStudentDesk()
        {
            // The video state is captured before the layout changes, so RefreshVideoPos can
            // compare it against the new arrangement.
            SourceVideoState sourceState = this.GetSourceVideoState();
            // Swaps the enlarged control for the current synchronous operator back into place;
            // operators without a case here leave the layout as it is.
            switch (_userState.SynchronousOperator)
            {
                case CODE.EnlargeCoursewareImage: SwitchLocation(lbPPT, pnlPPT); break;//放大课件
                case CODE.EnlargeWhiteBoard: SwitchLocation(lbWhiteBoard, pnlWhiteBoard); break;//放大白板
                case CODE.EnlargeStudentHeadVideo: SwitchLocation(lbRemoteHead, _pnlRemoteHead); break;//放远程人头
                case CODE.EnlargeTeacherHeadVideo: SwitchLocation(lbLocalHead, pnlLocalHead); break;//放本地人头
                case CODE.EnlargeTeacherDeskVideo: SwitchLocation(lbLocalDesk, pnlLocalDesk); break;//放本地桌面
            }
            // The teacher's prior state is restored before the video positions are refreshed.
            RecoveryTeacherPriorState();
            RefreshVideoPos(sourceState);

        }
    }
}
