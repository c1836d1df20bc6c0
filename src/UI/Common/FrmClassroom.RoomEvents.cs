/*
 * Handles the classroom form's connection lifecycle and room membership events, for the teacher
 * (administrative) side and the student side. WndProc routes incoming window messages by id.
 * Connect logs in on success, LoginSystem stores the local AnyChatId and enters the room,
 * EnterRoom starts local video, and on the first entry it also starts the whiteboard, downloads,
 * timers and microphone state. OnLineUser then builds the roster of users already present. Later
 * arrivals and departures arrive through UserAtRoom and go to UserEnterRoom and UserLeaveRoom,
 * which keep the remote-user lists, visitor count, high-bit-rate request lists and the column of
 * 60-pixel head rows in step. Head-row controls are not disposed here: RecoveryUserHeadImage hides
 * them into _recovery.UserHeadList, and AddUserHeadImage and GetUserHeadImage take them back out,
 * while _repeatList and LinkClose handle duplicate arrivals and the final reset.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using LanriLor.Utility;
using LanriLor.Model;
using LanriLor.WebReference;

namespace LanriLor.UI.Common
{
    public partial class FrmClassroom : Form
    {
        /// <summary>
        /// 结束学生方用户并恢复
        /// </summary>
        /// <param name="leaveUser"></param>
        private void EndStudentRemoteUser(RemoteUser leaveUser)
        {
            // There are two paths. A user who is not currently displayed only needs audio ended
            // and bookkeeping. A displayed user also has its video ended and leaves a display slot
            // that StartReplenishVideo then fills.
            if (!_displayRemoteUserList.Contains(leaveUser)) //点名用户未显示
            {
                if (leaveUser.IsSpeak)
                {
                    ZalreVia.EndAudio(leaveUser.AnyChatId);
                }
                RecoveryRemoteUser(leaveUser);
                // The leaving user is dropped from _notActiveRemoteUserList and EnterRemoteUser
                // falls by one. The comparison with DISPLAYREMOTECOUNT uses the list's count after
                // this removal, so the button is disabled as soon as the remaining count reaches
                // that limit.
                _notActiveRemoteUserList.Remove(leaveUser);
                _count.EnterRemoteUser--;
                //数量小于等于6时禁用视频按钮
                if (_notActiveRemoteUserList.Count <= DISPLAYREMOTECOUNT)
                {
                    ProhibitVideoButton();
                }
                return;
            }
            // For a displayed user, video and audio are ended before RecoveryRemoteUser takes back
            // the user's controls.
            if (leaveUser.IsVideo)//点名用户已显示且视频未被关闭
            {
                EndRemoteVideo(leaveUser, VideoType.StudentHead);
            }
            if (leaveUser.IsSpeak)
            {
                ZalreVia.EndAudio(leaveUser.AnyChatId);
            }
            RecoveryRemoteUser(leaveUser);
            _count.EnterRemoteUser--;
            // Both lists are updated before GetReplenishUser runs, so any list it reads no longer
            // holds the leaving user. Its result goes straight to StartReplenishVideo.
            _displayRemoteUserList.Remove(leaveUser);
            _notActiveRemoteUserList.Remove(leaveUser);
            Replenish replenishUser = GetReplenishUser();
            StartReplenishVideo(replenishUser);
        }

        /// <summary>
        /// 恢复布局
        /// </summary>
        private void RestoreLayout()
        {
            // No panels are swapped when the local desk panel is already the main panel. In every
            // case the remote labels and images below are still reset.
            if (_userState.MainPanel != pnlLocalDesk)
            {
                VideoType localDevice = _userState.Administrative ? VideoType.TeacherHead : VideoType.StudentHead;
                // The video state is captured before SwitchLocation moves the panels and is handed
                // to RefreshVideoPos afterwards, so the refresh starts from the state as it was
                // before the swap.
                SourceVideoState sourceVideoState = GetSourceVideoState();
                // When the local head was the main panel, the head video is also switched with
                // false, in addition to the desk video below. Any other main panel only needs the
                // panels moved back.
                if (_userState.MainPanel == pnlLocalHead)
                {
                    SwitchLocation(lbLocalDesk, pnlLocalDesk);
                    ZalreVia.SwitchVideo(localDevice, false);
                }
                else
                {
                    SwitchLocation(lbLocalDesk, pnlLocalDesk);
                }
                // localDevice is reassigned to the desk source for the same side: TeacherDesk when
                // Administrative, StudentDesk otherwise.
                localDevice = _userState.Administrative ? VideoType.TeacherDesk : VideoType.StudentDesk;
                ZalreVia.SwitchVideo(localDevice, false);
                RefreshVideoPos(sourceVideoState);
            }
            lbRemoteHead.Text = "对方头像";
            lbRemoteDesk.Text = "对方桌面";
            _pnlRemoteHead.BackgroundImage = Properties.Resources.Video_NotVideo;
            pnlRemoteDesk.BackgroundImage = Properties.Resources.Video_NotVideo;
            pnlRemoteDesk.Refresh();
            _pnlRemoteHead.Refresh();
            // UserLeaveRoom compares SynchronousOperator before switching a teacher video off, so
            // resetting it here to EnlargeTeacherDeskVideo affects that later decision.
            _userState.SynchronousOperator = CODE.EnlargeTeacherDeskVideo;
        }

        /// <summary>
        /// 新建成员头像
        /// </summary>
        /// <param name="user">用户</param>
        private void AddUserHeadImage(User user)
        {
            // Rows are stacked 60 pixels apart in list order, so the new row goes below the last
            // one. For example, with three rows already listed (self plus two users), the new
            // panel gets Top 180.
            int topPosition = _userHeadImageList.Count * 60;
            UserHeadImage userHeadImage = new UserHeadImage();
            // Pooled controls from RecoveryUserHeadImage are reused first, always taking index 0.
            // Their panel is already parented to pnlUserHeadImage, with its children under it, so
            // only visibility and colour are restored here.
            if (_recovery.UserHeadList.Count > 0)
            {
                UserHeadControl userHeadControl = _recovery.UserHeadList[0];
                userHeadImage.PnlHead = userHeadControl.PnlHead;
                userHeadImage.PnlHead.Visible = true;
                userHeadImage.HeadImage = userHeadControl.HeadImage;
                userHeadImage.HeadImage.Visible = true;
                userHeadImage.Nickname = userHeadControl.Nickname;
                userHeadImage.Nickname.ForeColor = Color.FromArgb(149, 149, 149);
                userHeadImage.Nickname.Visible = true;
                userHeadImage.PrivateVioce = userHeadControl.PrivateVioce;
                _recovery.UserHeadList.Remove(userHeadControl);
            }
            else
            {
                // With an empty pool, a fresh 262x60 panel is built and parented to
                // pnlUserHeadImage. The picture box and label are parented to it further down,
                // which covers both branches.
                userHeadImage.PnlHead = new Panel();
                userHeadImage.PnlHead.Size = new Size(262, 60);
                userHeadImage.PnlHead.Parent = pnlUserHeadImage;
                userHeadImage.HeadImage = new PictureBox();
                userHeadImage.HeadImage.SizeMode = PictureBoxSizeMode.StretchImage;
                userHeadImage.HeadImage.Size = new Size(60, 50);
                userHeadImage.Nickname = new Label();
                userHeadImage.Nickname.AutoSize = false;
                userHeadImage.Nickname.ForeColor = Color.FromArgb(149, 149, 149);
            }
            userHeadImage.PnlHead.Top = topPosition;
            Image headImage;
            // GetHeadImageFromNet picks the image from the user id and type. It is shown as a
            // stretched background while Image is cleared, so a reused picture box keeps no
            // earlier foreground image.
            GetHeadImageFromNet(user.UserId, user.UserType, out headImage);
            userHeadImage.HeadImage.Image = null;
            userHeadImage.HeadImage.BackgroundImage = headImage;
            userHeadImage.HeadImage.BackgroundImageLayout = ImageLayout.Stretch;
            userHeadImage.HeadImage.Left = 2;
            userHeadImage.HeadImage.Top = 2;
            userHeadImage.HeadImage.Parent = userHeadImage.PnlHead;
            userHeadImage.Nickname.Text = user.Nickname;
            userHeadImage.Nickname.Width = 60;
            userHeadImage.Nickname.TextAlign = ContentAlignment.MiddleCenter;
            userHeadImage.Nickname.Left = 65;
            userHeadImage.Nickname.Top = 14;
            userHeadImage.Nickname.Parent = userHeadImage.PnlHead;
            // A new private-chat button is created in both branches and starts hidden. Its Tag
            // holds the row, which PrivateVioce_Click can reach through the clicked button.
            userHeadImage.PrivateVioce = new Button();
            userHeadImage.PrivateVioce.Left = 202;
            userHeadImage.PrivateVioce.Top = 15;
            userHeadImage.PrivateVioce.AutoSize = false;
            userHeadImage.PrivateVioce.Size = new Size(60, 20);
            userHeadImage.PrivateVioce.FlatAppearance.BorderSize = 0;
            userHeadImage.PrivateVioce.Text = "私聊";
            userHeadImage.PrivateVioce.ForeColor = Color.White;
            userHeadImage.PrivateVioce.BackColor = Color.FromArgb(0, 160, 233);
            userHeadImage.PrivateVioce.TextAlign = ContentAlignment.MiddleCenter;
            userHeadImage.PrivateVioce.FlatStyle = FlatStyle.Flat;
            userHeadImage.PrivateVioce.Parent = userHeadImage.PnlHead;
            userHeadImage.PrivateVioce.Visible = false;
            userHeadImage.PrivateVioce.Tag = userHeadImage;
            userHeadImage.PrivateVioce.Click += new EventHandler(PrivateVioce_Click);
            // UserId and AnyChatId are stored on the row because RemoveUserHeadImage later finds
            // rows by AnyChatId.
            userHeadImage.UserId = user.UserId;
            userHeadImage.AnyChatId = user.AnyChatId;
            _userHeadImageList.Add(userHeadImage);
        }

        private void CloseLeaveUser(int userId)
        {
        }

        private void UserEnterRoom(int remoteAnyChatId)
        {
            // The arrival is classified by the user record ZalreVia returns for the id. Parents
            // and visitors are only counted and get no head row, because the return skips
            // AddUserHeadImage.
            User remoteUser = ZalreVia.GetRemoteUser(remoteAnyChatId);
            if (remoteUser.UserType == UserType.Parent || remoteUser.UserType == UserType.Visitor)
            {
                _count.EnterVisitor++;
                lbVisitorCount.Text = "游客 " + _count.EnterVisitor;
                return;
            }
            // If any listed user already has the local user's UserId, the arrival's id goes into
            // _repeatList and nothing else happens. UserLeaveRoom later swallows that id's
            // departure once.
            int onlineCount;
            List<User> userList = ZalreVia.GetUserList(out onlineCount);
            foreach (User user in userList)
            {
                if (user.UserId == _localUser.UserId)
                {
                    _repeatList.Add(remoteAnyChatId);
                    return;
                }
            }
            // On the administrative side, a user who is already the active student or already in
            // _notActiveRemoteUserList is treated as a repeat. Otherwise the remote video starts,
            // and btnControl and lbWifi are shown if they were hidden.
            if (_userState.Administrative)
            {
                if (_activeStudentUser != null && _activeStudentUser.UserId == remoteUser.UserId)
                {
                    _repeatList.Add(remoteAnyChatId);
                    return;
                }
                foreach (RemoteUser remote in _notActiveRemoteUserList)
                {
                    if (remote.UserId == remoteUser.UserId)
                    {
                        _repeatList.Add(remoteAnyChatId);
                        return;
                    }
                }
                StartRemoteVideo(remoteUser);
                if (!btnControl.Visible)
                {
                    btnControl.Visible = true;
                    lbWifi.Visible = true;
                }
                CloseLeaveUser(remoteUser.UserId);
            }
            else //学生方
            {
                // On the student side only a teacher's arrival needs handling; other students fall
                // through to AddUserHeadImage. A teacher already recorded in
                // _teacherAndStudentUser counts as a repeat.
                if (remoteUser.UserType == UserType.Teacher)
                {
                    if (_teacherAndStudentUser != null)
                    {
                        if (_teacherAndStudentUser.Teacher.UserId == remoteUser.UserId)
                        {
                            _repeatList.Add(remoteAnyChatId);
                            return;
                        }
                    }
                    SetTeacherLineState(remoteUser);
                    // The teacher is sent an EnquireOperator packet carrying the local nickname.
                    // The apply buttons are then reset to their initial colour, image and text and
                    // shown.
                    JSONPacket json = new JSONPacket();
                    json.Code = CODE.EnquireOperator;
                    json.Nickname = _localUser.Nickname;
                    ZalreVia.SendTextMessage(remoteUser.AnyChatId, json.GetJson());
                    btnApplyHost.ForeColor = Color.FromArgb(0, 160, 233);
                    btnApplyHost.BackgroundImage = Properties.Resources.Video_Operator;
                    btnApplyHost.Text = "申请主讲";
                    btnApplySpeak.Visible = true;
                    btnApplyHost.Visible = true;
                    CloseLeaveUser(remoteUser.UserId);
                    // This microphone rule is shared with EnterRoom, SetUserHeadImage and
                    // OnLineUser: audio starts unless the saved LessonId equals this lesson and
                    // IsOpenMic is not "True". For example, saved "-1" (the default) and lesson 42
                    // differ, so audio starts, while saved "42" with IsOpenMic "False" ends it. A
                    // missing IsOpenMic key also defaults to "True".
                    if ((iniFile.GetString("User", "LessonId", "-1") == (_teacherCourse.LessonsId.ToString()) && ("True".Equals(iniFile.GetString("User", "IsOpenMic", "True")))) || (iniFile.GetString("User", "LessonId", "-1") != (_teacherCourse.LessonsId.ToString())))
                    {
                        ZalreVia.StartAudio(remoteUser.AnyChatId);
                    }
                    else
                    {
                        ZalreVia.EndAudio(remoteUser.AnyChatId);
                    }
                }
            }
            // Administrative-side arrivals and student-side arrivals of any non-visitor type reach
            // here, unless they were treated as repeats. Each gets a row appended below the
            // existing ones.
            AddUserHeadImage(remoteUser);
        }

        /// <summary>
        /// 删除头像
        /// </summary>
        /// <param name="anyChatId">用户的AnyChatId</param>
        private void RemoveUserHeadImage(int anyChatId)
        {
            // Only the first row with the AnyChatId is taken. An id with no row, such as a
            // visitor's, leaves the list untouched.
            UserHeadImage userHeadImage = null;
            foreach (UserHeadImage uh in _userHeadImageList)
            {
                if (uh.AnyChatId == anyChatId)
                {
                    userHeadImage = uh;
                    break;
                }
            }
            if (userHeadImage == null)
            {
                return;
            }
            // Every row after the removed one moves up 60 pixels to close the gap. For example,
            // removing index 1 of four rows at 0, 60, 120 and 180 leaves rows at 0, 60 and 120.
            // The removed row's controls are then pooled.
            int position = _userHeadImageList.IndexOf(userHeadImage);
            _userHeadImageList.Remove(userHeadImage);
            for (int i = position; i < _userHeadImageList.Count; i++)
            {
                _userHeadImageList[i].PnlHead.Top -= 60;
            }
            RecoveryUserHeadImage(userHeadImage);
        }

        private void DisplayLeaveUser(User leaveUser)
        {
            // Shows the nickname in a message box through PubUtility.MessageBoxTimeoutA, passing a
            // timeout argument of 2000.
            PubUtility.MessageBoxTimeoutA(new IntPtr(0), leaveUser.Nickname + "离线！", "提示", 0, 0, 2000);
        }

        private void UserLeaveRoom(int remoteAnyChatId)
        {
            // A departure whose id was recorded as a repeat is consumed once and skips all other
            // cleanup, including head-row removal, since UserEnterRoom made no row for it.
            if (_repeatList.Contains(remoteAnyChatId))
            {
                _repeatList.Remove(remoteAnyChatId);
                return;
            }
            if (_userState.Administrative)
            {
                // The active student is ended through EndActiveRemoteUser, and any other known
                // student goes through EndStudentRemoteUser. An id matching neither is taken as a
                // visitor and decrements the visitor count.
                if (_activeStudentUser != null && _activeStudentUser.AnyChatId == remoteAnyChatId)
                {
                    DisplayLeaveUser(_activeStudentUser);
                    EndActiveRemoteUser();
                }
                else
                {
                    RemoteUser leaveUser = null;
                    // The loop has no break, so if several entries share the id, the last one
                    // found is used.
                    foreach (RemoteUser remoteUser in _notActiveRemoteUserList)
                    {
                        if (remoteUser.AnyChatId == remoteAnyChatId)
                        {
                            leaveUser = remoteUser;
                        }
                    }
                    if (leaveUser != null)
                    {
                        EndStudentRemoteUser(leaveUser);
                        DisplayLeaveUser(leaveUser);
                    }
                    else
                    {
                        _count.EnterVisitor--;
                        lbVisitorCount.Text = "游客 " + _count.EnterVisitor;
                    }
                }
                // A leaving id is removed from each request list that holds it. When a list
                // becomes empty, the matching teacher video is switched with false, unless
                // SynchronousOperator names that same video as enlarged.
                if (_userState.RequestHeadHighBitRateList.Contains(remoteAnyChatId))
                {
                    _userState.RequestHeadHighBitRateList.Remove(remoteAnyChatId);
                    if (_userState.RequestHeadHighBitRateList.Count == 0 && _userState.SynchronousOperator != CODE.EnlargeTeacherHeadVideo)
                    {
                        ZalreVia.SwitchVideo(VideoType.TeacherHead, false);
                    }
                }
                if (_userState.RequestDeskHighBitRateList.Contains(remoteAnyChatId))
                {
                    _userState.RequestDeskHighBitRateList.Remove(remoteAnyChatId);
                    if (_userState.RequestDeskHighBitRateList.Count == 0 && _userState.SynchronousOperator != CODE.EnlargeTeacherDeskVideo)
                    {
                        ZalreVia.SwitchVideo(VideoType.TeacherDesk, false);
                    }
                }
            }
            else
            {
                // On the student side, the leaving user's type decides the cleanup. A leaving
                // teacher ends the teacher video and hides both apply buttons.
                User leaveUser = ZalreVia.GetRemoteUser(remoteAnyChatId);
                switch (leaveUser.UserType)
                {
                    case UserType.Teacher:
                        EndTeacherVideo();
                        DisplayLeaveUser(leaveUser);
                        btnApplySpeak.Visible = false;
                        btnApplyHost.Visible = false;
                        break;
                    case UserType.Student:
                        if (_teacherAndStudentUser != null)
                        {
                            // A student found in SpeakStudentList has its audio ended and is
                            // removed from the list; other students need nothing here.
                            if (_teacherAndStudentUser.SpeakStudentList.Contains(remoteAnyChatId))
                            {
                                ZalreVia.EndAudio(remoteAnyChatId);
                                _teacherAndStudentUser.SpeakStudentList.Remove(remoteAnyChatId);
                            }
                        }
                        break;
                    case UserType.Visitor:
                    case UserType.Parent:
                        _count.EnterVisitor--;
                        lbVisitorCount.Text = "游客 " + _count.EnterVisitor;
                        break;
                }
                // This is the same request-list rule as on the administrative side, but checked
                // against the local student's own head and desk videos and their enlarge codes.
                if (_userState.RequestHeadHighBitRateList.Contains(remoteAnyChatId))
                {
                    _userState.RequestHeadHighBitRateList.Remove(remoteAnyChatId);
                    if (_userState.RequestHeadHighBitRateList.Count == 0 && _userState.SynchronousOperator != CODE.EnlargeOwnHeadVideo)
                    {
                        ZalreVia.SwitchVideo(VideoType.StudentHead, false);
                    }
                }
                if (_userState.RequestDeskHighBitRateList.Contains(remoteAnyChatId))
                {
                    _userState.RequestDeskHighBitRateList.Remove(remoteAnyChatId);
                    if (_userState.RequestDeskHighBitRateList.Count == 0 && _userState.SynchronousOperator != CODE.EnlargeOwnDeskVideo)
                    {
                        ZalreVia.SwitchVideo(VideoType.StudentDesk, false);
                    }
                }
            }
            // Runs for every departure that was not a repeat, and does nothing for ids without a
            // row.
            RemoveUserHeadImage(remoteAnyChatId);
        }

        private void UserAtRoom(Message m)
        {
            // WParam carries the user id and LParam the state: 1 routes to UserEnterRoom, and any
            // other value to UserLeaveRoom.
            IntPtr wParam = m.WParam;
            int n = wParam.ToInt32();
            if (m.LParam.ToInt32() != 1)//在线 
            {
                UserLeaveRoom(n);
            }
            else
            {
                UserEnterRoom(n);
            }
        }

        private void EnterRoom(Message m)
        {
            IntPtr lParam = m.LParam;
            // LParam 0 means success. Any other value is logged and the process exits with code
            // -1.
            if (lParam.ToInt32() == 0) //房间成功
            {
                // LoginType is set to Normal after the first successful pass. Any later entry then
                // only restarts local video and skips the duplicate-login check, downloads, timers
                // and microphone setup below.
                if (_userState.LoginType == LoginType.Normal)
                {
                    ZalreVia.StartLocalVideo(pnlLocalHead, pnlLocalDesk, _configData, _userState.Administrative, _localUser.AnyChatId);
                }
                else
                {
                    int onlineCount;
                    List<User> userList = ZalreVia.GetUserList(out onlineCount);
                    // If the user list already holds the local UserId, a message is shown and the
                    // form closes before any setup runs.
                    foreach (User user in userList)
                    {
                        if (user.UserId == _localUser.UserId)
                        {
                            PubUtility.MessageBoxTimeoutA(new IntPtr(0), "您已经在另一部电脑登录！", "提示", 0, 0, 3000);
                            this.Close();
                            return;
                        }
                    }
                    _userState.LoginType = LoginType.Normal;
                    ZalreVia.StartLocalVideo(pnlLocalHead, pnlLocalDesk, _configData, _userState.Administrative, _localUser.AnyChatId);
                    InitWhiteBoard();
                    // Courseware and videos are fetched by TeacherCourseId, with progress on
                    // lbDownPrompt, progressBar and label3, and with DownloadAllCoursewareEnd and
                    // DownloadAllVideoEnd passed as callbacks. The three timers and the heartbeat
                    // start right after these calls.
                    UtilLectureFile utilLectureFile = new UtilLectureFile();
                    utilLectureFile.GetCoursewareAndImageByTeacherCourseId(_teacherCourse.TeacherCourseId, this.lbDownPrompt, this.progressBar, DownloadAllCoursewareEnd);
                    downVideo.GetVideoByTeacherCourseId(_userState.Administrative, _teacherCourse.TeacherCourseId, this.label3, DownloadAllVideoEnd);
                    this.timer.Enabled = true;
                    this.timer1.Enabled = true;
                    this.timer2.Enabled = true;
                    SetHeartbeat();
                    if (_userState.Administrative)
                    {
                        // This uses the same microphone rule as UserEnterRoom. The result is kept
                        // in isOpenMic and broadcast to all users as StartUserAudio or
                        // StopUserAudio with the local id. UserSpeakControlEx is then called with
                        // the matching flag.
                        if ((iniFile.GetString("User", "LessonId", "-1") == (_teacherCourse.LessonsId.ToString()) && ("True".Equals(iniFile.GetString("User", "IsOpenMic", "True")))) || (iniFile.GetString("User", "LessonId", "-1") != (_teacherCourse.LessonsId.ToString())))
                        {
                            isOpenMic = true;
                        }
                        else
                        {
                            isOpenMic = false;
                        }
                        if (isOpenMic)
                        {
                            JSONSRemote js = new JSONSRemote();
                            js.RemoteAnyChatId = _localUser.AnyChatId;
                            js.Code = CODE.StartUserAudio;
                            js.Nickname = _localUser.Nickname;
                            ZalreVia.SendTextMessageToAll(js.GetJson());
                            ANYCHATAPI.AnyChatCoreSDK.UserSpeakControlEx(-1, true, 0, 0, string.Empty);
                        }
                        else
                        {
                            JSONSRemote js = new JSONSRemote();
                            js.RemoteAnyChatId = _localUser.AnyChatId;
                            js.Code = CODE.StopUserAudio;
                            js.Nickname = _localUser.Nickname;
                            ZalreVia.SendTextMessageToAll(js.GetJson());
                            ANYCHATAPI.AnyChatCoreSDK.UserSpeakControlEx(-1, false, 0, 0, string.Empty);
                        }
                    }
                    else
                    {
                        // The first Teacher in the list is used. With no teacher, the method
                        // returns; only the administrative countdown comes after this, so nothing
                        // else is skipped.
                        User teacher = null;
                        foreach (User user in userList)
                        {
                            if (user.UserType == UserType.Teacher)
                            {
                                teacher = user;
                                break;
                            }
                        }
                        if (teacher == null) return;
                        if ((iniFile.GetString("User", "LessonId", "-1") == (_teacherCourse.LessonsId.ToString()) && ("True".Equals(iniFile.GetString("User", "IsOpenMic", "True")))) || (iniFile.GetString("User", "LessonId", "-1") != (_teacherCourse.LessonsId.ToString())))
                        {
                            ZalreVia.StartAudio(teacher.AnyChatId);
                        }
                        else
                        {
                            ZalreVia.EndAudio(teacher.AnyChatId);
                        }
                    }
                    if (_userState.Administrative)
                    {
                        SetClassOverRemind();//倒计时
                    }
                }
            }
            else
            {
                Log.Append("ACLogin failed. " + m.LParam.ToInt32(), true);
                Environment.Exit(-1);
            }
        }

        private void Connect(Message m)
        {
            // Connect, LoginSystem and EnterRoom form a chain. Connect calls Login on a zero
            // LParam and LoginSystem calls EnterRoom on a zero LParam. A nonzero value in either
            // logs the value and exits with -1.
            IntPtr lParam = m.LParam;
            if (lParam.ToInt32() == 0)
            {
                // The login string is comma-separated: a leading 0, then UserId, the numeric
                // UserType, Nickname and the two camera-available values from _configData. For
                // example, user 17, type 2, named Tom gives a string starting "0,17,2,Tom," and
                // followed by the two values.
                string str = string.Format("0,{0},{1},{2},{3},{4}", _localUser.UserId, (int)_localUser.UserType, _localUser.Nickname, _configData.HeadCamerasAvailable, _configData.DeskCamerasAvailable);
                ANYCHATAPI.AnyChatCoreSDK.Login(str, "", 0);
            }
            else
            {
                Log.Append("无法连接服务器，请检查网络。" + m.LParam.ToInt32(), true);
                Environment.Exit(-1);
            }
        }

        private void LoginSystem(Message m)
        {
            IntPtr lParam = m.LParam;
            if (lParam.ToInt32() == 0)
            {
                // The WParam of a successful login becomes the local AnyChatId. EnterRoom,
                // SetUserHeadImage and the microphone broadcast read it later, and it is set here
                // before EnterRoom is requested.
                _localUser.AnyChatId = m.WParam.ToInt32();
                ANYCHATAPI.AnyChatCoreSDK.EnterRoom(_teacherCourse.RoomId, "", 0);
            }
            else
            {
                Log.Append("ACLogin failed. " + m.LParam.ToInt32(), true);
                Environment.Exit(-1);
            }
        }

        private UserHeadImage GetUserHeadImage()
        {
            // Takes index 0 from the pool when the pool has entries, and otherwise builds
            // unparented controls. Unlike AddUserHeadImage, it sets no position, parent or user
            // ids.
            UserHeadImage userHeadImage = new UserHeadImage();
            if (_recovery.UserHeadList.Count > 0)
            {
                UserHeadControl userHeadControl = _recovery.UserHeadList[0];
                userHeadImage.PnlHead = userHeadControl.PnlHead;
                userHeadImage.PnlHead.Visible = true;
                userHeadImage.HeadImage = userHeadControl.HeadImage;
                userHeadImage.HeadImage.Visible = true;
                userHeadImage.Nickname = userHeadControl.Nickname;
                userHeadImage.Nickname.ForeColor = Color.FromArgb(149, 149, 149);
                userHeadImage.Nickname.Visible = true;
                userHeadImage.PrivateVioce = userHeadControl.PrivateVioce;
                _recovery.UserHeadList.Remove(userHeadControl);
            }
            else
            {
                userHeadImage.PnlHead = new Panel();
                userHeadImage.PnlHead.Size = new Size(262, 60);
                userHeadImage.HeadImage = new PictureBox();
                userHeadImage.HeadImage.SizeMode = PictureBoxSizeMode.StretchImage;
                userHeadImage.HeadImage.Size = new Size(60, 50);
                userHeadImage.Nickname = new Label();
                userHeadImage.Nickname.AutoSize = false;
                userHeadImage.Nickname.ForeColor = Color.FromArgb(149, 149, 149);
                userHeadImage.PrivateVioce = new Button();
                userHeadImage.PrivateVioce.AutoSize = false;
                userHeadImage.PrivateVioce.Size = new Size(60, 20);
                userHeadImage.PrivateVioce.Text = "私聊";
                userHeadImage.PrivateVioce.FlatStyle = FlatStyle.Flat;
                userHeadImage.PrivateVioce.Visible = false;
            }
            return userHeadImage;
        }

        /// <summary>
        /// 设置在线用户的头像
        /// </summary>
        /// <param name="userList"></param>
        private void SetUserHeadImage(List<User> userList)
        {
            // The local user's row always comes first at Top 0, and each listed user follows 60
            // pixels lower; for example, the second listed user lands at Top 120.
            int topPosition = 0;
            int leftPosition = 0;
            //自己的头像
            UserHeadImage selfHeadImage = GetUserHeadImage();
            selfHeadImage.AnyChatId = _localUser.AnyChatId;
            selfHeadImage.PnlHead = new Panel();
            selfHeadImage.PnlHead.Size = new Size(262, 60);
            selfHeadImage.PnlHead.Top = topPosition;
            selfHeadImage.PnlHead.Left = leftPosition;
            selfHeadImage.PnlHead.Parent = pnlUserHeadImage;
            selfHeadImage.HeadImage = new PictureBox();
            selfHeadImage.HeadImage.BackgroundImage = _myImg;
            selfHeadImage.HeadImage.BackgroundImageLayout = ImageLayout.Stretch;
            selfHeadImage.HeadImage.Height = 50;
            selfHeadImage.HeadImage.Width = 60;
            selfHeadImage.HeadImage.Left = leftPosition + 2;
            selfHeadImage.HeadImage.Top = topPosition + 2;
            selfHeadImage.HeadImage.Parent = selfHeadImage.PnlHead;
            selfHeadImage.Nickname = new Label();
            selfHeadImage.Nickname.Text = "自己";
            selfHeadImage.Nickname.Width = 60;
            selfHeadImage.Nickname.TextAlign = ContentAlignment.MiddleCenter;
            selfHeadImage.Nickname.ForeColor = Color.FromArgb(149, 149, 149);
            selfHeadImage.Nickname.Left = 65;
            selfHeadImage.Nickname.Top = 14;
            selfHeadImage.Nickname.Parent = selfHeadImage.PnlHead;
            selfHeadImage.PrivateVioce = new Button();
            selfHeadImage.PrivateVioce.Left = 190;
            selfHeadImage.PrivateVioce.Top = 15;
            selfHeadImage.PrivateVioce.AutoSize = false;
            selfHeadImage.PrivateVioce.Size = new Size(180, 20);
            selfHeadImage.PrivateVioce.FlatAppearance.BorderSize = 0;
            // The local row's button reflects the shared microphone rule. It shows the
            // close-microphone text in red when the rule says open, and the open-microphone text
            // in blue otherwise. It is visible only on the administrative side, and its clicks go
            // to TurnOffMic_Click.
            if ((iniFile.GetString("User", "LessonId", "-1") == (_teacherCourse.LessonsId.ToString()) && ("True".Equals(iniFile.GetString("User", "IsOpenMic", "True")))) || (iniFile.GetString("User", "LessonId", "-1") != (_teacherCourse.LessonsId.ToString())))
            {
                selfHeadImage.PrivateVioce.Text = "关闭麦克风";
                selfHeadImage.PrivateVioce.BackColor = Color.FromArgb(210, 39, 59);
            }
            else
            {
                selfHeadImage.PrivateVioce.Text = "打开麦克风";
                selfHeadImage.PrivateVioce.BackColor = Color.FromArgb(0, 160, 233);
            }
            selfHeadImage.PrivateVioce.ForeColor = Color.White;
            selfHeadImage.PrivateVioce.TextAlign = ContentAlignment.MiddleLeft;
            selfHeadImage.PrivateVioce.FlatStyle = FlatStyle.Flat;
            selfHeadImage.PrivateVioce.Parent = selfHeadImage.PnlHead;
            selfHeadImage.PrivateVioce.Visible = _userState.Administrative;
            selfHeadImage.PrivateVioce.Tag = selfHeadImage;
            selfHeadImage.PrivateVioce.Click += new EventHandler(TurnOffMic_Click);
            topPosition += 60;
            _userHeadImageList.Add(selfHeadImage);
            //在线用户的头像
            foreach (User user in userList)
            {
                UserHeadImage userHeadImage = GetUserHeadImage();
                userHeadImage.PnlHead = new Panel();
                userHeadImage.PnlHead.Size = new Size(262, 60);
                userHeadImage.PnlHead.Top = topPosition;
                userHeadImage.PnlHead.Left = leftPosition;
                userHeadImage.PnlHead.Parent = pnlUserHeadImage;
                userHeadImage.HeadImage = new PictureBox();
                userHeadImage.HeadImage.BackgroundImageLayout = ImageLayout.Stretch;
                Image headImage;
                GetHeadImageFromNet(user.UserId, user.UserType, out headImage);
                userHeadImage.HeadImage.BackgroundImage = headImage;
                userHeadImage.HeadImage.BackgroundImageLayout = ImageLayout.Stretch;
                userHeadImage.HeadImage.Height = 50;
                userHeadImage.HeadImage.Width = 60;
                userHeadImage.HeadImage.Left = 2;
                userHeadImage.HeadImage.Top = 2;
                userHeadImage.HeadImage.Parent = userHeadImage.PnlHead;
                // The picture box and button Tags both point to the row object, which also holds
                // the user's UserId and AnyChatId.
                userHeadImage.HeadImage.Tag = userHeadImage; //为头像设置标志
                userHeadImage.Nickname = new Label();
                userHeadImage.Nickname.Left = 65;
                userHeadImage.Nickname.Top = 14;
                userHeadImage.Nickname.Text = user.Nickname;
                userHeadImage.Nickname.Width = 60;
                userHeadImage.Nickname.TextAlign = ContentAlignment.MiddleCenter;
                userHeadImage.Nickname.ForeColor = Color.FromArgb(149, 149, 149);
                userHeadImage.Nickname.Parent = userHeadImage.PnlHead;
                userHeadImage.PrivateVioce = new Button();
                userHeadImage.PrivateVioce.Left = 202;
                userHeadImage.PrivateVioce.Top = 15;
                userHeadImage.PrivateVioce.AutoSize = false;
                userHeadImage.PrivateVioce.Size = new Size(60, 20);
                userHeadImage.PrivateVioce.FlatAppearance.BorderSize = 0;
                userHeadImage.PrivateVioce.Text = "私聊";
                userHeadImage.PrivateVioce.ForeColor = Color.White;
                userHeadImage.PrivateVioce.BackColor = Color.FromArgb(0, 160, 233);
                userHeadImage.PrivateVioce.TextAlign = ContentAlignment.MiddleCenter;
                userHeadImage.PrivateVioce.FlatStyle = FlatStyle.Flat;

                userHeadImage.PrivateVioce.Parent = userHeadImage.PnlHead;
                userHeadImage.PrivateVioce.Visible = false;
                userHeadImage.PrivateVioce.Tag = userHeadImage;
                userHeadImage.PrivateVioce.Click += new EventHandler(PrivateVioce_Click);
                userHeadImage.UserId = user.UserId;
                userHeadImage.AnyChatId = user.AnyChatId;
                topPosition += 60;
                _userHeadImageList.Add(userHeadImage);
            }
        }

        private void OnLineUser()
        {
            // The out value from GetUserList is written straight into the visitor counter, and the
            // label shows it.
            List<User> userList = ZalreVia.GetUserList(out _count.EnterVisitor);
            lbVisitorCount.Text = "游客 " + _count.EnterVisitor;
            SetUserHeadImage(userList);
            // On the administrative side, student videos start for the listed users. btnControl
            // and lbWifi are shown only when at least one user is listed, and in that case the
            // current VideoQuality is broadcast to all users.
            if (_userState.Administrative)
            {
                StartStudentVideo(userList);
                btnControl.Visible = userList.Count > 0;
                lbWifi.Visible = userList.Count > 0;
                if (userList.Count > 0)
                {
                    ZalreVia.SendTextMessageToAll(new JSONVideoSet()
                    {
                        Code = CODE.SwitchVideoSet,
                        Nickname = _localUser.Nickname,
                        VideoQuality = _configData.VideoQuality
                    }.GetJson());
                }
            }
            else
            {
                // On the student side only the first teacher matters. It gets the line state set,
                // an EnquireOperator packet, and audio started or ended by the shared microphone
                // rule; with no teacher, nothing more happens.
                User teacher = null;
                foreach (User user in userList)
                {
                    if (user.UserType == UserType.Teacher)
                    {
                        teacher = user;
                        break;
                    }
                }
                if (teacher == null)
                {
                    return;
                }
                SetTeacherLineState(teacher);
                JSONPacket json = new JSONPacket();
                json.Code = CODE.EnquireOperator;
                json.Nickname = _localUser.Nickname;
                ZalreVia.SendTextMessage(teacher.AnyChatId, json.GetJson());
                if ((iniFile.GetString("User", "LessonId", "-1") == (_teacherCourse.LessonsId.ToString()) && ("True".Equals(iniFile.GetString("User", "IsOpenMic", "True")))) || (iniFile.GetString("User", "LessonId", "-1") != (_teacherCourse.LessonsId.ToString())))
                {
                    ZalreVia.StartAudio(teacher.AnyChatId);
                }
                else
                {
                    ZalreVia.EndAudio(teacher.AnyChatId);
                }
            }
        }

        private void RecoveryUserHeadImage(UserHeadImage userHeadImage)
        {
            // Hides the row's four controls, keeps them parented under pnlUserHeadImage, and adds
            // them to _recovery.UserHeadList for AddUserHeadImage and GetUserHeadImage to reuse.
            UserHeadControl userHeadControl = new UserHeadControl();
            userHeadControl.PnlHead = userHeadImage.PnlHead;
            userHeadControl.HeadImage = userHeadImage.HeadImage;
            userHeadControl.Nickname = userHeadImage.Nickname;
            userHeadControl.PrivateVioce = userHeadImage.PrivateVioce;
            userHeadControl.PnlHead.Parent = pnlUserHeadImage;
            userHeadControl.PnlHead.Visible = false;
            userHeadControl.HeadImage.Parent = userHeadControl.PnlHead;
            userHeadControl.HeadImage.Visible = false;
            userHeadControl.Nickname.Parent = userHeadControl.PnlHead;
            userHeadControl.Nickname.Visible = false;
            userHeadControl.PrivateVioce.Parent = userHeadControl.PnlHead;
            userHeadControl.PrivateVioce.Visible = false;
            _recovery.UserHeadList.Add(userHeadControl);
        }

        private void LinkClose()
        {
            // SetSynchronous runs only when synchronous mode is off. IsSynchronous is set to true
            // at the end in either case.
            if (!_userState.IsSynchronous)
            {
                SetSynchronous();
            }
            if (_userState.Administrative)
            {
                // The layout is restored only while the student desk is being viewed or a student
                // video is enlarged. This happens before the remote lists are cleared and each
                // not-active user is recovered.
                TeacherEndVideoAndAudio();
                //大视频若是学生则恢复布局
                if (_userState.IsSeeStudentDesk || _userState.SynchronousOperator == CODE.EnlargeStudentHeadVideo || _userState.SynchronousOperator == CODE.EnlargeStudentDeskVideo)
                {
                    RestoreLayout();
                }
                _displayRemoteUserList.Clear();
                foreach (RemoteUser remoteUser in _notActiveRemoteUserList)
                {
                    RecoveryRemoteUser(remoteUser);
                }
                _notActiveRemoteUserList.Clear();
                if (_userState.IsSeeStudentDesk)
                {
                    btnSeeStudentDesk.BackColor = Color.LightGray;
                    btnSeeStudentDesk.ForeColor = Color.Black;
                    _userState.IsSeeStudentDesk = false;
                }
                // The control texts are reset when CanControl is false, before CanControl becomes
                // true and the remote-user counter returns to zero.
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
            else
            {
                // The student side ends its streams, stops responding, disables timer2, gives up
                // control if it holds it, and always restores the layout.
                StudentEndVideoAndAudio();
                _userState.CanResponse = false;
                timer2.Enabled = false;
                if (_userState.CanControl)
                {
                    SetControl(false);
                }
                RestoreLayout();
            }
            // The shared reset follows. CanControl ends equal to Administrative, both request
            // lists and _repeatList are emptied, and every head row is pooled before the list is
            // cleared. Audio and local video are ended before LeaveRoom, which is the last step.
            _userState.CanControl = _userState.Administrative;
            _userState.IsSynchronous = true;
            _userState.RequestHeadHighBitRateList.Clear();
            _userState.RequestDeskHighBitRateList.Clear();
            _repeatList.Clear();
            foreach (UserHeadImage userHeadImage in _userHeadImageList)
            {
                RecoveryUserHeadImage(userHeadImage);
            }
            _userHeadImageList.Clear();
            ZalreVia.EndAudio(-1);
            EndLocalVideo();
            ANYCHATAPI.AnyChatCoreSDK.LeaveRoom(_teacherCourse.RoomId);
        }

        protected override void WndProc(ref Message m)
        {
            // Known message ids go to the lifecycle handlers. Every message, handled or not, is
            // still passed to base.WndProc afterwards.
            switch (m.Msg)
            {
                case 1225:
                    Connect(m);
                    break;
                case 1226:
                    LoginSystem(m);
                    break;
                case 1227:
                    EnterRoom(m);
                    break;
                case 1231:
                    OnLineUser();
                    break;
                case 1229:
                    UserAtRoom(m);
                    break;
                case 1265:
                    // This id only shows a message box. State is reset only on the id handled by
                    // LinkClose.
                    PubUtility.MessageBoxTimeoutA(new IntPtr(0), "网络连接已断开。", "提示", 0, 0, 3000);
                    break;
                case 1230:
                    LinkClose();
                    break;
            }
            base.WndProc(ref m);
        }
    }
}
