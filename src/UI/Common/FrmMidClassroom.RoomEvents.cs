/*
 * Handles the video server's window messages for the classroom form and drives the whole session
 * from them: connect, log in, enter the course room, track users arriving and leaving, and tear
 * the session down when the link closes. WndProc routes each message to a handler, and success at
 * each step starts the next one: a connect result triggers Login, a login result stores the local
 * AnyChat id and calls EnterRoom, and a room-entry result starts local video, downloads and
 * timers. Teacher sessions (_userState.Administrative) and student sessions take separate branches
 * throughout. These branches share _userState, _count, _repeatList and the stacked list of
 * 60-pixel head-image rows. Those rows get their controls from the _recovery.UserHeadList pool
 * where it has any, and return them to it when they are removed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using ANYCHATAPI;
using Newtonsoft.Json;
using LanriLor.WebReference;
using LanriLor.Model;
using LanriLor.Utility;

namespace LanriLor.UI.Common
{
    /// <summary>
    /// 第二版本小班课，不带白板
    /// </summary>
    public partial class FrmMidClassroom : Form
    {
       

        #region 视频服务器消息
        /// <summary>
        /// Message ids matched against m.Msg in WndProc; the handlers read each result from the
        /// message's WParam and LParam.
        /// </summary>
        private const int MsgConnect = 1225;
        private const int MsgLoginSystem = 1226;
        private const int MsgEnterRoom = 1227;
        private const int MsgUserAtRoom = 1229;
        private const int MsgLinkClose = 1230;
        private const int MsgOnlineUser = 1231;
        private const int MsgNetworkBroken = 1265;

        /// <summary>
        /// Dispatches the video messages to their handlers, then always passes the message to
        /// base.WndProc, so these ids and every ordinary window message still get default
        /// processing.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            switch (m.Msg)
            {
                case MsgConnect:
                    Connect(m);
                    break;
                case MsgLoginSystem:
                    LoginSystem(m);
                    break;
                case MsgEnterRoom:
                    EnterRoom(m);
                    break;
                case MsgOnlineUser:
                    OnLineUser();
                    break;
                case MsgUserAtRoom:
                    UserAtRoom(m);
                    break;
                case MsgNetworkBroken:
                    // A broken network only shows a box that closes itself after 3000 ms; no
                    // session state is reset here.
                    PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "网络连接已断开。", "提示", 0, 0, 3000);
                    break;
                case MsgLinkClose:
                    LinkClose();
                    break;
            }
            base.WndProc(ref m);
        }
        #endregion

        #region 教师结束课调用
        /// <summary>
        /// 离开教室时调用的部分。
        /// </summary>
        private void LinkClose()
        {
            //1.恢复同步主讲操作
            if (!_userState.IsSynchronous)
            {
                // Step 1: the local view is first put back in step with the presenter, so the
                // layout steps below start from the synchronous state.
                SetSynchronous();
            }
            //2.恢复布局
            if (_userState.Administrative)
            {
                // Teacher branch: stops the teacher-side audio and video with remote users before
                // the remote lists are emptied.
                TeacherEndVideoAndAudio();
                //未同步的操作恢复
                if (_userState.IsSeeStudentDesk || _userState.SynchronousOperator == CODE.EnlargeStudentHeadVideo || _userState.SynchronousOperator == CODE.EnlargeStudentDeskVideo)
                {
                    // The layout is only rebuilt if the teacher was looking at a student's desk or
                    // had a student's head or desk video enlarged; otherwise it is already the
                    // default.
                    RestoreLayout();
                }
                _displayRemoteUserList.Clear();

                // Each student who was not the active one is handed to RecoveryRemoteUser before
                // the list is cleared, so no entry is dropped while still attached to its
                // controls.
                foreach (RemoteUser user in _notActiveRemoteUserList)
                {
                    
                        RecoveryRemoteUser(user);
                    
                }
                _notActiveRemoteUserList.Clear();

                if (_userState.IsSeeStudentDesk)
                {
                    btnSeeStudentDesk.BackColor = Color.LightGray;
                    btnSeeStudentDesk.ForeColor = Color.Black;
                    _userState.IsSeeStudentDesk = false;
                }
                // CanControl false means the teacher had handed control to a student; the sync
                // buttons are hidden and the control captions reset to their initial texts before
                // CanControl is set back to true below.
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
                // The remote-user count goes back to zero because both remote lists were just
                // emptied.
                _count.EnterRemoteUser = 0;
            }
            else
            {
                // Student branch: stops the student-side media, turns off responding and timer2,
                // and gives up control first if this student was holding it.
                StudentEndVideoAndAudio();
                _userState.CanResponse = false;
                timer2.Enabled = false;

                if (_userState.CanControl)
                {
                    SetControl(false);
                }
                RestoreLayout();
            }
            // Common reset for both roles: a teacher keeps control and a student loses it, the
            // view is marked synchronous, and the high-bit-rate requester lists and
            // duplicate-entry ids are emptied so a later session starts clean.
            _userState.CanControl = _userState.Administrative;
            _userState.IsSynchronous = true;
            _userState.RequestHeadHighBitRateList.Clear();
            _userState.RequestDeskHighBitRateList.Clear();
            _repeatList.Clear();
            //3.恢复用户头像
            foreach (UserHeadImage user in _userHeadImageList)
            {
                // Step 3: every head-image row is hidden and returned to the control pool, so the
                // next SetUserHeadImage or AddUserHeadImage reuses these controls.
                RecoveryUserHeadImage(user);
            }
            // After the rows are cleared, all audio is ended with -1, local video is stopped, and
            // only then is the course room left, which makes leaving the room the last step.
            _userHeadImageList.Clear();
            //4.关闭音频
            ZalreVia.EndAudio(-1);
            //5.关闭视频
            EndLocalVideo();
            //6.退出房间
            AnyChatCoreSDK.LeaveRoom(_teacherCourse.RoomId);
        }
        #endregion

        #region 修改后的Connect LoginSystem EnterRoom GetTeacherMessage GetStudentMessage
        /// <summary>
        /// Handles the connect result: LParam 0 means connected, and login starts at once; any
        /// other value is logged with its code and the process exits with -1.
        /// </summary>
        private void Connect(System.Windows.Forms.Message m)
        {
            if (m.LParam.ToInt32() == 0)
            {
                // Packs the local identity into the login name as
                // "0,userId,userType,nickname,headCams,deskCams"; for example user 17 of type 2
                // called n1 with one head and one desk camera gives "0,17,2,n1,1,1".
                string str = string.Format("0,{0},{1},{2},{3},{4}",
                    _localUser.UserId.ToString(), ((int)_localUser.UserType).ToString(),
                    _localUser.Nickname, _configData.HeadCamerasAvailable.ToString(),
                    _configData.DeskCamerasAvailable.ToString());
                // The packed string goes in the user-name argument with an empty password; the
                // result arrives later as MsgLoginSystem.
                AnyChatCoreSDK.Login(str, "", 0);
            }
            else
            {
                Log.Append("无法连接服务器，请检查网络。" + m.LParam.ToInt32(), true);
                // Environment.Exit ends the process immediately, so no later message from this
                // session is handled.
                Environment.Exit(-1);
            }
        }

        /// <summary>
        /// Handles the login result. On success (LParam 0), WParam carries the id the video server
        /// assigned to this user.
        /// </summary>
        private void LoginSystem(System.Windows.Forms.Message m)
        {          
            if (m.LParam.ToInt32() == 0)
            {
                // The stored AnyChatId is used afterwards for local video, for audio control
                // packets and to find this user's own head row.
                _localUser.AnyChatId = m.WParam.ToInt32();

                // Entering the course room produces MsgEnterRoom, handled by EnterRoom.
                AnyChatCoreSDK.EnterRoom(_teacherCourse.RoomId, "", 0);
               
            }
            else
            {
                Log.Append("ACLogin failed. " + m.LParam.ToInt32(), true);
                Environment.Exit(-1);
            }
        }

        /// <summary>
        /// Handles the room-entry result. A second entry in the same form only restarts local
        /// video, while the first one sets up the whole class.
        /// </summary>
        private void EnterRoom(System.Windows.Forms.Message m)
        {
            if (m.LParam.ToInt32() == 0)
            {
                // LoginType is set to Normal during the first entry below, so a later re-entry
                // takes this early return and skips the downloads, the timers and
                // SetClassOverRemind.
                if (_userState.LoginType == LoginType.Normal)
                {
                    ZalreVia.StartLocalVideo(pnlLocalHead, pnlLocalDesk,
                        _configData, _userState.Administrative, _localUser.AnyChatId);
                    return;
                }

                int i;
                // Checks whether a listed room user has the local user's id; if so the same
                // account is already in the room from another computer, and this form closes after
                // a 3 second notice.
                List<User> userList = ZalreVia.GetUserList(out i);
                foreach (User user in userList)
                {
                    if (user.UserId == _localUser.UserId)
                    {
                        PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "您已经在另一部电脑登录！", "提示", 0, 0, 3000);
                        Close();
                        return;
                    }
                }
                // The login type is marked Normal before any other setup, so a second MsgEnterRoom
                // takes the short path above.
                _userState.LoginType = LoginType.Normal;
                ZalreVia.StartLocalVideo(pnlLocalHead, pnlLocalDesk, _configData, _userState.Administrative, _localUser.AnyChatId);

             
                InitWhiteBoard();

                // The courseware and video downloads report progress into the given labels and
                // progress bar and call DownloadAllCoursewareEnd and DownloadAllVideoEnd when they
                // finish.
                UtilLectureFile utilLecture = new UtilLectureFile();
                utilLecture.GetCoursewareAndImageByTeacherCourseId(_teacherCourse.TeacherCourseId,
                    lbDownPrompt, progressBar,
                    new UtilLectureFile.DownloadAllCoursewareEnd(DownloadAllCoursewareEnd));

                downVideo.GetVideoByTeacherCourseId(_userState.Administrative, _teacherCourse.TeacherCourseId,
                    label3, new UtilVideoFile.DownloadAllVideoEnd(DownloadAllVideoEnd));

                // The three timers and the heartbeat start only after a successful first entry.
                timer.Enabled = true;
                timer1.Enabled = true;
                timer2.Enabled = true;
                SetHeartbeat();

                if (_userState.Administrative)
                {
                  
                    // Since & binds tighter than |, the mic is on when (the stored LessonId equals
                    // this lesson and IsOpenMic is "True") or the stored LessonId is another
                    // lesson; e.g. no stored lesson gives the fallback "-1", which differs, so the
                    // mic is on.
                    if (Convert.ToString(iniFile.GetString("User", "LessonId", "-1")) == _teacherCourse.LessonsId.ToString()
                         & ("True").Equals(Convert.ToString(iniFile.GetString("User", "IsOpenMic", "True")))
                        | (Convert.ToString(iniFile.GetString("User", "LessonId", "-1")) != _teacherCourse.LessonsId.ToString()))
                    {                      
                        isOpenMic = true;
                    }
                    else
                    {
                        isOpenMic = false;
                    }
                    if (isOpenMic)
                    {
                        // The teacher broadcasts StartUserAudio carrying its own AnyChatId so
                        // students can react, then sets speaking for user -1 through
                        // UserSpeakControlEx.
                        JSONSRemote j = new JSONSRemote();
                        j.RemoteAnyChatId = _localUser.AnyChatId;
                        j.Code = CODE.StartUserAudio;
                        j.Nickname = _localUser.Nickname;
                        ZalreVia.SendTextMessageToAll(j.GetJson());
                        AnyChatCoreSDK.UserSpeakControlEx(-1, true, 0, 0, string.Empty);
                    }
                    else
                    {
                        // Same broadcast with StopUserAudio when the saved setting keeps the mic
                        // off.
                        JSONSRemote j = new JSONSRemote();
                        j.RemoteAnyChatId = _localUser.AnyChatId;
                        j.Code = CODE.StopUserAudio;
                        j.Nickname = _localUser.Nickname;
                        ZalreVia.SendTextMessageToAll(j.GetJson());
                        AnyChatCoreSDK.UserSpeakControlEx(-1, false, 0, 0, string.Empty);
                    }
                }
                else
                {
                    // A student looks for the first teacher in the room; with no teacher present
                    // it returns, and audio is set when the teacher arrives in UserEnterRoom.
                    User user = null;
                    foreach (User u in userList)
                    {
                        if (u.UserType == UserType.Teacher)
                        {
                            user = u;
                            break;
                        }
                    }
                    if (user == null)
                    {
                        return;
                    }
                    // Unlike the teacher branch, this student check reads only IsOpenMic and
                    // ignores the stored LessonId.
                    if (("True").Equals(Convert.ToString(iniFile.GetString("User", "IsOpenMic", "True"))))
                    {
                        ZalreVia.StartAudio(user.AnyChatId);
                    }
                    else
                    {
                        ZalreVia.EndAudio(user.AnyChatId);
                    }
                }

            }
            else
            {
                // A failed room entry is logged and ends the process, so the SetClassOverRemind
                // call below runs only after a successful first entry.
                Log.Append("ACLogin failed. " + m.LParam.ToInt32(), true);
                Environment.Exit(-1);
            }
            if (_userState.Administrative)
            {
                SetClassOverRemind();
            }
        }

        #endregion

        #region 用户进入离开房间的事件
        /// <summary>
        /// 当用户进入离开教室都是调用
        /// </summary>
        /// <param name="m"></param>
        private void UserAtRoom(System.Windows.Forms.Message m)
        {
            // WParam is the remote user's AnyChat id; an LParam of 1 means the user entered, and
            // any other value is treated as leaving.
            int remoteAnyChatId = m.WParam.ToInt32();
            if (m.LParam.ToInt32() != 1)
            {
                UserLeaveRoom(remoteAnyChatId);
            }
            else
            {
                UserEnterRoom(remoteAnyChatId);
            }
        }
      
        #region 用户离开房间
        /// <summary>
        /// 用户进入房间
        /// </summary>
        /// <param name="remoteAnyChatId"></param>
        private void UserEnterRoom(int remoteAnyChatId)
        {
            // Handles a remote arrival. Visitors and parents only update the visitor count, and
            // duplicates of users already shown are recorded in _repeatList; every other arrival
            // is wired into video or audio and given a head row.
            User remoteUser = ZalreVia.GetRemoteUser(remoteAnyChatId);

            // Visitors and parents get no head row and no video; they return before
            // AddUserHeadImage.
            if (remoteUser.UserType == UserType.Visitor || remoteUser.UserType == UserType.Parent)
            {
                _count.EnterVisitor++;
                lbVisitorCount.Text = "游客 " + _count.EnterVisitor.ToString();
                return;
            }
            else
            {
                int onlineUserCount;
                // If any listed user has the local user's id, this form closes and the arrival is
                // not processed further.
                List<User> userList = ZalreVia.GetUserList(out onlineUserCount);
                foreach (User user in userList)
                {
                    if (user.UserId == _localUser.UserId)
                    {
                        this.Close();
                        return;
                    }
                }
               
                if (_userState.Administrative)
                {
                    // A second connection of a user already shown (as the active student or in the
                    // not-active list) is ignored, but its AnyChat id is stored so the matching
                    // leave event is also ignored in UserLeaveRoom.
                    if (_activeStudentUser != null && _activeStudentUser.UserId == remoteUser.UserId)
                    {
                        _repeatList.Add(remoteAnyChatId);
                        return;
                    }
                    else
                    {
                        foreach (RemoteUser user in _notActiveRemoteUserList)
                        {
                            if (user.UserId == remoteUser.UserId)
                            {
                                _repeatList.Add(remoteAnyChatId);
                                return;
                            }
                        }
                        // A new student gets remote video; the control button and wifi label
                        // appear with the first student.
                        StartRemoteVideo(remoteUser);
                        if (!btnControl.Visible)
                        {
                            btnControl.Visible = true;
                            lbWifi.Visible = true;
                        }
                        CloseLeaveUser(remoteUser.UserId);
                    }
                }
                else
                {
                    // On a student's side only a teacher's arrival is acted on; another student
                    // falls through to get just a head row.
                    switch (remoteUser.UserType)
                    {
                        case UserType.Teacher:   
                            // A repeated teacher connection is handled like a repeated student
                            // above: its id goes to _repeatList and nothing else changes.
                            if (_teacherAndStudentUser != null && _teacherAndStudentUser.Teacher.UserId == remoteUser.UserId)
                            {
                                _repeatList.Add(remoteAnyChatId);
                                return;
                            }
                            SetTeacherLineState(remoteUser);
                            // The new student asks the teacher who the current operator is, and
                            // the host and speak buttons are reset to their initial look.
                            JSONPacket jp = new JSONPacket();
                            jp.Code = CODE.EnquireOperator;
                            jp.Nickname = _localUser.Nickname;
                            ZalreVia.SendTextMessage(remoteUser.AnyChatId, jp.GetJson());
                            btnApplyHost.ForeColor = Color.FromArgb(0, 160, 233);
                            btnApplyHost.Image = Properties.Resources.Video_MidOperator;
                            btnApplyHost.Text = "申请主讲";
                            btnApplySpeak.Visible = true;
                            btnApplyHost.Visible = true;

                            CloseLeaveUser(remoteUser.UserId);

                            // Same mic rule as in EnterRoom's teacher branch: listen to the
                            // teacher unless the saved setting for this same lesson says the mic
                            // is off.
                            if (Convert.ToString(iniFile.GetString("User", "LessonId", "-1")) == _teacherCourse.LessonsId.ToString()
                                && ("True").Equals(Convert.ToString(iniFile.GetString("User", "IsOpenMic", "True")))
                                || (Convert.ToString(iniFile.GetString("User", "LessonId", "-1")) != _teacherCourse.LessonsId.ToString()))
                            {
                                ZalreVia.StartAudio(remoteUser.AnyChatId);
                            }
                            else
                            {
                                ZalreVia.EndAudio(remoteUser.AnyChatId);
                            }
                            break;
                    }
                }
               
            }
            // The head row is appended at the bottom of the stacked list; the early returns above
            // mean visitors, parents and duplicates never get one.
            AddUserHeadImage(remoteUser);
        }

        /// <summary>
        /// 用户离开房间
        /// </summary>
        /// <param name="remoteAnyChatId"></param>
        private void UserLeaveRoom(int remoteAnyChatId)
        {
            // A leave that matches a stored duplicate removes one occurrence of that id and stops,
            // so the user's first connection stays fully displayed.
            if (_repeatList.Contains(remoteAnyChatId))
            {
                _repeatList.Remove(remoteAnyChatId);
                return;
            }

            
            // Teacher side: the leaving id is checked against the active student, then the
            // not-active list, and is counted as a visitor if it is in neither.
            if (_userState.Administrative)
            {
                if (_activeStudentUser != null && _activeStudentUser.AnyChatId == remoteAnyChatId)
                {
                    DisplayLeaveUser(_activeStudentUser);
                    EndActiveRemoteUser();
                }
                else
                {
                    // The loop has no break, so if two entries shared an AnyChat id the last one
                    // found would be chosen.
                    RemoteUser leaveUser = null;
                    foreach (RemoteUser user in _notActiveRemoteUserList)
                    {
                        if (user.AnyChatId == remoteAnyChatId)
                        {
                            leaveUser = user;
                        }
                    }
                    if (leaveUser != null)
                    {
                        EndStudentRemoteUser(leaveUser);
                        DisplayLeaveUser(leaveUser);
                    }
                    else
                    {
                        // Any id not found in either student list is treated as a visitor, so the
                        // visitor counter goes down by one.
                        _count.EnterVisitor--;
                        lbVisitorCount.Text = "游客 " + _count.EnterVisitor.ToString();
                    }
                }

                // The leaver is removed from the head-video high-bit-rate requesters; once none
                // remain, the teacher head video is switched with false unless the head video is
                // currently enlarged. The desk check below follows the same rule.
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
                // Student side: the leaver's type is looked up by AnyChat id and each type is
                // handled separately.
                User u = ZalreVia.GetRemoteUser(remoteAnyChatId);
                switch (u.UserType)
                {
                    case UserType.Teacher:
                        EndTeacherVideo();
                        DisplayLeaveUser(u);

                        btnApplySpeak.Visible = false;
                        btnApplyHost.Visible = false;
                        break;
                    case UserType.Student:
                        // A leaving student who was in the speaking list has its audio ended and
                        // is removed from that list.
                        if (_teacherAndStudentUser != null && _teacherAndStudentUser.SpeakStudentList.Contains(remoteAnyChatId))
                        {
                            ZalreVia.EndAudio(remoteAnyChatId);
                            _teacherAndStudentUser.SpeakStudentList.Remove(remoteAnyChatId);
                        }
                        break;
                    case UserType.Parent:
                    case UserType.Visitor:
                        _count.EnterVisitor--;
                        lbVisitorCount.Text = "游客 " + _count.EnterVisitor.ToString();
                        break;
                }
                // The same high-bit-rate bookkeeping as the teacher branch, applied to this
                // student's own head and desk video and kept on while that video is enlarged.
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
            // The head row is removed last for every role; if the id has no row,
            // RemoveUserHeadImage does nothing.
            RemoveUserHeadImage(remoteAnyChatId);
        }
        #endregion
        #endregion
      
        #region 在线用户
        /// <summary>
        /// Handles the list of users already online: refreshes the visitor count, builds all head
        /// rows, then starts video or audio according to the role.
        /// </summary>
        private void OnLineUser()
        {
            // The out argument writes the visitor count straight into _count.EnterVisitor.
            List<User> userList = ZalreVia.GetUserList(out _count.EnterVisitor);
            lbVisitorCount.Text = "游客 " + _count.EnterVisitor.ToString();

            SetUserHeadImage(userList);
           
            if (_userState.Administrative)
            {
                // Teacher: starts student videos and shows the control button and wifi label only
                // when at least one listed user exists, then broadcasts its video quality so all
                // clients use the same setting.
                StartStudentVideo(userList);

                btnControl.Visible = userList.Count > 0;
                lbWifi.Visible = userList.Count > 0;
                if (userList.Count > 0)
                {
                    JSONVideoSet jf = new JSONVideoSet();
                    jf.Code = CODE.SwitchVideoSet;
                    jf.Nickname = _localUser.Nickname;
                    jf.VideoQuality = _configData.VideoQuality;
                    ZalreVia.SendTextMessageToAll(jf.GetJson());                    
                }
            }
            else
            {
                // Student: the first teacher in the list is chosen; with none it returns, because
                // audio and operator queries need a teacher id.
                User user = null;
                foreach (User u in userList)
                {
                    if (u.UserType == UserType.Teacher)
                    {
                        user = u;
                        break;
                    }
                }
                if (user == null)
                {
                    return;
                }
                SetTeacherLineState(user);

                // Asks the teacher for the current operator, then applies the same mic rule used
                // in UserEnterRoom.
                JSONPacket jp = new JSONPacket();
                jp.Code = CODE.EnquireOperator;
                jp.Nickname = _localUser.Nickname;
                ZalreVia.SendTextMessage(user.AnyChatId, jp.GetJson());
                if (Convert.ToString(iniFile.GetString("User", "LessonId", "-1")) == _teacherCourse.LessonsId.ToString()
                            && ("True").Equals(Convert.ToString(iniFile.GetString("User", "IsOpenMic", "True")))
                            || (Convert.ToString(iniFile.GetString("User", "LessonId", "-1")) != _teacherCourse.LessonsId.ToString()))
                {
                    ZalreVia.StartAudio(user.AnyChatId);
                }
                else
                {
                    ZalreVia.EndAudio(user.AnyChatId);
                }

            }
        }
        #endregion

        #region 获取头像并显示
        /// <summary>
        /// 获取头像并显示
        /// </summary>
        /// <param name="userList"></param>
        private void SetUserHeadImage(List<User> userList)
        {
            // Builds the head list from the top: the local user's row at y=0, then one row per
            // listed user at 60, 120 and so on; three remote users end at y=180.
            int pnlHeadImageTop = 0;
            int pnlHeadImageLeft = 0;

            // The local row takes pooled controls when the pool has any; its panel, picture, label
            // and button are all replaced with new controls below.
            UserHeadImage headImage = GetUserHeadImage();
            headImage.AnyChatId = _localUser.AnyChatId;
            headImage.PnlHead = new Panel();
            headImage.PnlHead.Size = new Size(201, 60);
            headImage.PnlHead.Top = pnlHeadImageTop;
            headImage.PnlHead.Left = pnlHeadImageLeft;
            headImage.PnlHead.Parent = pnlUserHeadImage;

            //创建头像图片
            headImage.HeadImage = new PictureBox();
            headImage.HeadImage.BackgroundImage = _myImg;
            headImage.HeadImage.BackgroundImageLayout = ImageLayout.Stretch;
            headImage.HeadImage.Height = 50;
            headImage.HeadImage.Width = 60;
            // In the local row the button is a mic toggle, not private chat, and it stays visible
            // only for the teacher.
            headImage.HeadImage.Left = pnlHeadImageLeft + 2;
            headImage.HeadImage.Top = pnlHeadImageTop + 2;
            headImage.HeadImage.Parent = headImage.PnlHead;

            //创建昵称标签
            headImage.Nickname = new Label();
            headImage.Nickname.Text = "自己";
            headImage.Nickname.Width = 60;
            headImage.Nickname.TextAlign = ContentAlignment.MiddleCenter;
            headImage.Nickname.ForeColor = Color.FromArgb(149, 149, 149);
            headImage.Nickname.Left = 65;
            headImage.Nickname.Top = 14;
            headImage.Nickname.Parent = headImage.PnlHead;

            //创建私聊按钮
            headImage.PrivateVioce = new Button();
            headImage.PrivateVioce.Left = 110;
            headImage.PrivateVioce.Top = 15;
            headImage.PrivateVioce.AutoSize = false;
            headImage.PrivateVioce.Size = new System.Drawing.Size(115, 20);
            headImage.PrivateVioce.FlatAppearance.BorderSize = 0;
            // The button caption follows the same mic rule as EnterRoom: red "关闭麦克风" when the mic
            // starts on, blue "打开麦克风" otherwise.
            if (Convert.ToString(iniFile.GetString("User", "LessonId", "-1")) == _teacherCourse.LessonsId.ToString()
                && ("True").Equals(Convert.ToString(iniFile.GetString("User", "IsOpenMic", "True")))
                || (Convert.ToString(iniFile.GetString("User", "LessonId", "-1")) != _teacherCourse.LessonsId.ToString()))
            {
                headImage.PrivateVioce.Text = "关闭麦克风";
                headImage.PrivateVioce.BackColor = Color.FromArgb(210, 39, 59);
              
            }
            else
            {
                headImage.PrivateVioce.Text = "打开麦克风";
                headImage.PrivateVioce.BackColor = Color.FromArgb(0, 160, 233);
            }
            headImage.PrivateVioce.ForeColor = Color.White;
            headImage.PrivateVioce.TextAlign = ContentAlignment.MiddleCenter;
            headImage.PrivateVioce.FlatStyle = FlatStyle.Flat;


            headImage.PrivateVioce.Parent = headImage.PnlHead;
            headImage.PrivateVioce.Visible = _userState.Administrative;
            // The button's Tag holds its row so TurnOffMic_Click can find the row from the sender.
            headImage.PrivateVioce.Tag = headImage;
            headImage.PrivateVioce.Click += new System.EventHandler(TurnOffMic_Click);

            // Moves the next row 60 pixels down, the fixed height of every row panel.
            pnlHeadImageTop += 60;
            _userHeadImageList.Add(headImage);

            //创建头像
            UserHeadImage userHead;

            foreach (User user in userList)
            {
               userHead = GetUserHeadImage();
                userHead.PnlHead = new Panel();
                userHead.PnlHead.Size = new Size(201, 60);
                userHead.PnlHead.Top = pnlHeadImageTop;
                userHead.PnlHead.Left = pnlHeadImageLeft;
                userHead.PnlHead.Parent = pnlUserHeadImage;

                //创建头像图片
                userHead.HeadImage = new PictureBox();
                userHead.HeadImage.BackgroundImageLayout = ImageLayout.Stretch;
                Image im;
                // Each remote user's picture is loaded by user id and type through
                // GetHeadImageFromNet.
                GetHeadImageFromNet(user.UserId, user.UserType, out im);
                userHead.HeadImage.BackgroundImage = im;
                userHead.HeadImage.BackgroundImageLayout = ImageLayout.Stretch;
                userHead.HeadImage.Height = 50;
                userHead.HeadImage.Width = 60;
                userHead.HeadImage.Left = 2;
                userHead.HeadImage.Top = 2;
                userHead.HeadImage.Parent = userHead.PnlHead;
                userHead.HeadImage.Tag = userHead;

                //创建昵称标签
                userHead.Nickname = new Label();
                userHead.Nickname.Left = 65;
                userHead.Nickname.Top = 14;
                userHead.Nickname.Text = user.Nickname;
                userHead.Nickname.Width = 60;
                userHead.Nickname.TextAlign = ContentAlignment.MiddleCenter;
                userHead.Nickname.ForeColor = Color.FromArgb(149, 149, 149);
                userHead.Nickname.Parent = userHead.PnlHead;

                //创建私聊按钮
                userHead.PrivateVioce = new Button();
                userHead.PrivateVioce.Left = 143;
                userHead.PrivateVioce.Top = 15;
                userHead.PrivateVioce.AutoSize = false;
                userHead.PrivateVioce.Size = new System.Drawing.Size(52, 20);
                userHead.PrivateVioce.FlatAppearance.BorderSize = 0;
                userHead.PrivateVioce.Text = "私聊";
                userHead.PrivateVioce.ForeColor = Color.White;
                userHead.PrivateVioce.BackColor = Color.FromArgb(0, 160, 233);
                userHead.PrivateVioce.TextAlign = ContentAlignment.MiddleCenter;
                userHead.PrivateVioce.FlatStyle = FlatStyle.Flat;


                userHead.PrivateVioce.Parent = userHead.PnlHead;
                // The private-chat button starts hidden, and its Tag points back to the row for
                // PrivateVioce_Click.
                userHead.PrivateVioce.Visible = false;
                userHead.PrivateVioce.Tag = userHead;
                userHead.PrivateVioce.BringToFront();
                userHead.PrivateVioce.Click += new System.EventHandler(PrivateVioce_Click);

                // Both ids are stored on the row: RemoveUserHeadImage looks rows up by AnyChatId.
                userHead.UserId = user.UserId;
                userHead.AnyChatId = user.AnyChatId;

                pnlHeadImageTop += 60;
                _userHeadImageList.Add(userHead);
            }
        }
        #endregion

        #region 添加用户头像
        /// <summary>
        /// 在头像列表末尾添加进入房间的用户
        /// </summary>
        /// <param name="user"></param>
        private void AddUserHeadImage(User user)
        {
            // The new row goes directly below the last one; with 4 rows it is placed at y=240,
            // which assumes the rows are packed with no gaps, as RemoveUserHeadImage keeps them.
            int pnlHeadImageTop = _userHeadImageList.Count * 60;

            UserHeadImage userHead = new UserHeadImage();
            UserHeadControl control;
            // Takes the first pooled control set when one exists, making it visible again and
            // removing it from the pool so no two rows share controls.
            if (_recovery.UserHeadList.Count > 0)
            {
                control = _recovery.UserHeadList[0];
                userHead.PnlHead = control.PnlHead;
                userHead.PnlHead.Visible = true;
                userHead.HeadImage = control.HeadImage;
                userHead.HeadImage.Visible = true;
                userHead.Nickname = control.Nickname;
                userHead.Nickname.ForeColor = Color.FromArgb(149, 149, 149);
                userHead.Nickname.Visible = true;
                userHead.PrivateVioce = control.PrivateVioce;
                _recovery.UserHeadList.Remove(control);
            }
            else
            {
                // Without pooled controls a new panel, picture and label are created, and the code
                // below positions them.
                userHead.PnlHead = new Panel();
                userHead.PnlHead.Size = new Size(201, 60);
                userHead.PnlHead.Parent = pnlUserHeadImage;

                userHead.HeadImage = new PictureBox();
                userHead.HeadImage.SizeMode = PictureBoxSizeMode.StretchImage;
                userHead.HeadImage.Size = new Size(60, 50);

                userHead.Nickname = new Label();
                userHead.Nickname.AutoSize = false;
                userHead.Nickname.ForeColor = Color.FromArgb(149, 149, 149);
            }
            userHead.PnlHead.Top = pnlHeadImageTop;

            //创建头像图片
            Image im;
            GetHeadImageFromNet(user.UserId, user.UserType, out im);
            // Clears any foreground Image left on a reused PictureBox so only the new background
            // picture shows.
            userHead.HeadImage.Image = null;
            userHead.HeadImage.BackgroundImage = im;
            userHead.HeadImage.BackgroundImageLayout = ImageLayout.Stretch;
            userHead.HeadImage.Left = 2;
            userHead.HeadImage.Top = 2;
            userHead.HeadImage.Parent = userHead.PnlHead;

            //创建昵称标签
            userHead.Nickname.Text = user.Nickname;
            userHead.Nickname.Width = 60;
            userHead.Nickname.TextAlign = ContentAlignment.MiddleCenter;
            userHead.Nickname.Left = 65;
            userHead.Nickname.Top = 14;
            userHead.Nickname.Parent = userHead.PnlHead;

            //创建私聊按钮
            userHead.PrivateVioce = new Button();
            userHead.PrivateVioce.Left = 143;
            userHead.PrivateVioce.Top = 15;
            userHead.PrivateVioce.AutoSize = false;
            userHead.PrivateVioce.Size = new System.Drawing.Size(52, 20);
            userHead.PrivateVioce.FlatAppearance.BorderSize = 0;
            userHead.PrivateVioce.Text = "私聊";
            userHead.PrivateVioce.ForeColor = Color.White;
            userHead.PrivateVioce.BackColor = Color.FromArgb(0, 160, 233);
            userHead.PrivateVioce.TextAlign = ContentAlignment.MiddleCenter;
            userHead.PrivateVioce.FlatStyle = FlatStyle.Flat;
            userHead.PrivateVioce.Parent = userHead.PnlHead;
            userHead.PrivateVioce.Visible = false;
            userHead.PrivateVioce.Tag = userHead;
            userHead.PrivateVioce.BringToFront();
            userHead.PrivateVioce.Click += new System.EventHandler(PrivateVioce_Click);

            userHead.UserId = user.UserId;
            userHead.AnyChatId = user.AnyChatId;

            _userHeadImageList.Add(userHead);
        }
        #endregion

        #region 关闭离开的用户
        /// <summary>
        /// Called after a student or teacher arrival with that user's id.
        /// </summary>
        private void CloseLeaveUser(int userId)
        {
        }
        #endregion
        #region 显示离开的用户
        /// <summary>
        /// Shows "&lt;nickname&gt;离线！" in a box that closes itself after 2000 ms.
        /// </summary>
        private void DisplayLeaveUser(User leaveUser)
        {
            PubUtility.MessageBoxTimeoutA(IntPtr.Zero, leaveUser.Nickname + "离线！", "提示", 0, 0, 2000);
        }
        #endregion
        #region 从用户头像群删除用户头像
        /// <summary>
        /// Removes the row with the given AnyChat id, moves later rows up, and returns the row's
        /// controls to the pool; an unknown id changes nothing.
        /// </summary>
        private void RemoveUserHeadImage(int anyChatId)
        {
            UserHeadImage userHead = null;
            foreach (UserHeadImage userHeadImage in _userHeadImageList)
            {
                if (userHeadImage.AnyChatId == anyChatId)
                {
                    userHead = userHeadImage;
                    break;
                }
            }
            if (userHead == null)
            {
                return;
            }
            // The index is read before removal, so the loop starts at the row that took the
            // removed row's place.
            int index = _userHeadImageList.IndexOf(userHead);
            _userHeadImageList.Remove(userHead);

            // Every row after the removed one moves up 60 pixels; removing the row at y=60 from
            // rows at 0, 60, 120, 180 leaves rows at 0, 60, 120.
            for (int i = index; i < _userHeadImageList.Count; i++)
            {
                _userHeadImageList[i].PnlHead.Top = _userHeadImageList[i].PnlHead.Top - 60;
            }
            // The controls go back to the pool only after the layout shift, so a later
            // AddUserHeadImage can reuse them.
            RecoveryUserHeadImage(userHead);
        }
        #endregion

        #region 获取用户头像控件
        /// <summary>
        /// Returns a row object with controls taken from the first pooled entry, or new ones when
        /// the pool is empty; no row is added to _userHeadImageList here.
        /// </summary>
        private UserHeadImage GetUserHeadImage()
        {
            UserHeadImage headImage = new UserHeadImage();
            // Pooled controls are made visible again and taken out of the pool, so no two rows get
            // the same control.
            if (_recovery.UserHeadList.Count > 0)
            {
                UserHeadControl control = _recovery.UserHeadList[0];
                headImage.PnlHead = control.PnlHead;
                headImage.PnlHead.Visible = true;
                headImage.HeadImage = control.HeadImage;
                headImage.HeadImage.Visible = true;
                headImage.Nickname = control.Nickname;
                headImage.Nickname.ForeColor = Color.FromArgb(149, 149, 149);
                headImage.Nickname.Visible = true;
                headImage.PrivateVioce = control.PrivateVioce;
                _recovery.UserHeadList.Remove(control);
            }
            else
            {
                // New controls come without a parent or position; callers set these.
                headImage.PnlHead = new Panel();
                headImage.PnlHead.Size = new Size(201, 60);

                headImage.HeadImage = new PictureBox();
                headImage.HeadImage.SizeMode = PictureBoxSizeMode.StretchImage;
                headImage.HeadImage.Size = new Size(50, 50);

                headImage.Nickname = new Label();
                headImage.Nickname.AutoSize = false;
                headImage.Nickname.ForeColor = Color.FromArgb(149, 149, 149);

                headImage.PrivateVioce = new Button();
                headImage.PrivateVioce.AutoSize = false;
                headImage.PrivateVioce.Size = new System.Drawing.Size(52, 20);
                headImage.PrivateVioce.Text = "私聊";
                headImage.PrivateVioce.FlatStyle = FlatStyle.Flat;
                headImage.PrivateVioce.Visible = false;
            }
            return headImage;
        }
        #endregion

        #region 回收用户头像
        /// <summary>
        /// Puts a row's controls back into the pool: each one is reparented under its panel, the
        /// panel under pnlUserHeadImage, and all are hidden so they stay on the form ready for
        /// reuse.
        /// </summary>
        private void RecoveryUserHeadImage(UserHeadImage userHeadImage)
        {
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
            // Once pooled, GetUserHeadImage or AddUserHeadImage takes these controls first before
            // creating new ones.
            _recovery.UserHeadList.Add(userHeadControl);
        }
        #endregion

        #region 恢复主讲界面
        /// <summary>
        /// Puts the local desk video back in the main panel, resets the remote video captions and
        /// placeholders, and marks the teacher desk view as the synchronous operation.
        /// </summary>
        private void RestoreLayout() //同步时显示
        {
            // Nothing is swapped when the local desk is already in the main panel; only the remote
            // placeholders and operator are reset.
            if (_userState.MainPanel != pnlLocalDesk)
            {
                VideoType videoType = _userState.Administrative ? VideoType.TeacherHead : VideoType.StudentHead;
                // The video positions are captured before SwitchLocation so RefreshVideoPos can
                // redraw from the layout as it was before the swap.
                SourceVideoState svs = GetSourceVideoState();

                // If the local head was the main video, the head stream of this role is also
                // switched with false; for any other main panel only the desk is moved back.
                if (_userState.MainPanel == pnlLocalHead)
                {
                    SwitchLocation(lbLocalDesk, pnlLocalDesk);
                    ZalreVia.SwitchVideo(videoType, false);
                }
                else
                {
                    SwitchLocation(lbLocalDesk, pnlLocalDesk);
                }
                // The desk stream of this role is then switched with false in both cases.
                videoType = _userState.Administrative ? VideoType.TeacherDesk : VideoType.StudentDesk;
                ZalreVia.SwitchVideo(videoType, false);
                RefreshVideoPos(svs);
            }
            lbRemoteHead.Text = "对方头像";
            lbRemoteDesk.Text = "对方桌面";

            // Both remote panels show the no-video placeholder until a remote stream is attached
            // again.
            _pnlRemoteHead.BackgroundImage = Properties.Resources.Video_NotVideo;
            pnlRemoteDesk.BackgroundImage = Properties.Resources.Video_NotVideo;
            pnlRemoteDesk.Refresh();
            _pnlRemoteHead.Refresh();

            // Always leaves the operator set to EnlargeTeacherDeskVideo, which the high-bit-rate
            // checks in UserLeaveRoom compare against.
            _userState.SynchronousOperator = CODE.EnlargeTeacherDeskVideo;
        }
        #endregion

        #region 结束视频
        /// <summary>
        /// Removes a leaving student on the teacher side, stopping only the media that student was
        /// using.
        /// </summary>
        private void EndStudentRemoteUser(RemoteUser leaveUser)
        {
            // A displayed student has its video ended if shown and its audio ended if speaking,
            // and leaves both lists; GetReplenishUser then picks a user for the freed slot and
            // StartReplenishVideo starts it.
            if (_displayRemoteUserList.Contains(leaveUser))
            {
                if (leaveUser.IsVideo)
                {
                    EndRemoteVideo(leaveUser, VideoType.StudentHead);
                }
                if (leaveUser.IsSpeak)
                {
                    ZalreVia.EndAudio(leaveUser.AnyChatId);
                }
                RecoveryRemoteUser(leaveUser);

                _count.EnterRemoteUser--;
                _displayRemoteUserList.Remove(leaveUser);
                _notActiveRemoteUserList.Remove(leaveUser);
               
                Replenish replenish = GetReplenishUser();
                StartReplenishVideo(replenish);
            }
            else
            {
                // A student who was not displayed needs no video shutdown, only audio if it was
                // speaking, plus removal and the count update.
                if (leaveUser.IsSpeak)
                {
                    ZalreVia.EndAudio(leaveUser.AnyChatId);
                }
                RecoveryRemoteUser(leaveUser);

                _notActiveRemoteUserList.Remove(leaveUser);

                _count.EnterRemoteUser--;

                // When the number of not-active students falls to DISPLAYREMOTECOUNT or below,
                // ProhibitVideoButton is called.
                if (_notActiveRemoteUserList.Count <= DISPLAYREMOTECOUNT)
                {
                    ProhibitVideoButton();
                }
            }
        }
        #endregion
    }
}
