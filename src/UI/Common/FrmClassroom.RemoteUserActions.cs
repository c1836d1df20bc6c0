/*
 * Handles the classroom form's actions on remote participants: undoing the previous enlarged view,
 * toggling a remote student's audio and video, cancelling raised hands, promoting a bottom-row
 * student into the main student panels, reordering the visible and hidden student lists, swapping
 * single users in and out of the visible strip, choosing or deleting courseware, and tearing
 * everything down when the form closes. State is shared through _userState (synchronous versus own
 * operator, visitor and administrative flags, courseware lists), _activeStudentUser,
 * _displayRemoteUserList and _notActiveRemoteUserList. Most visible changes are mirrored to other
 * participants by sending JSON packets through ZalreVia. Reordering code often looks a neighbour
 * up in one list and reuses its position in the other, then passes a start index to
 * MoveDisplayRemoteVideo. On close, player callbacks are detached and media ended before the room
 * is left and the SDK logged out and released.
 */
using System.Linq;

namespace LanriLor.UI.Common
{
    using System.Windows.Forms;
    using System;
    using System.IO;
    using System.Net;
    using MyPlayBar;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Threading;
    using System.Timers;
    using LanriLor.Utility;
    using LanriLor.WebReference;
    using LanriLor.Model;
    using OMCS.Passive.WhiteBoard;
    using LanriLor.AnyChat;
    using ANYCHATAPI;


    /// <summary>
    /// 回到播放外部视频之前的状态(播放外部视频之前的状态是 “发给远程视频” 或者 “发送同步课件”)
    /// </summary>
    public partial class FrmClassroom
    {
        /// <summary>
        /// 教师回到之前的课件播放状态
        /// </summary>
        private void RecoveryTeacherPriorState()
        {
            // The state to undo is the operator stored for the current mode: the synchronous
            // operator while the class is synchronised, otherwise the local own operator.
            CODE removeState = _userState.IsSynchronous ? _userState.SynchronousOperator : _userState.OwnOperator;
            // Each enlarged state is undone by its matching call with false; codes without a case
            // here, such as whiteboard states, leave everything as it is.
            switch (removeState)
            {
                case CODE.EnlargeCoursewareImage:
                    // Courseware was enlarged, so the PPT buttons are put back to their
                    // non-enlarged position.
                    SetPPTButtonLocation(false);
                    break;
                case CODE.EnlargeTeacherHeadVideo:
                    ZalreVia.SwitchVideo(VideoType.TeacherHead, false);
                    break;
                case CODE.EnlargeTeacherDeskVideo:
                    ZalreVia.SwitchVideo(VideoType.TeacherDesk, false);
                    break;
                case CODE.EnlargeStudentHeadVideo:
                    ZalreVia.SwitchVideo(VideoType.StudentHead, false);
                    break;
                case CODE.EnlargeStudentDeskVideo:
                    ZalreVia.SwitchVideo(VideoType.StudentDesk, false);
                    break;
            }
        }

        /// <summary>
        /// 回到播放外部视频之前的状态(播放外部视频之前的状态是 “全屏播放这节课的外部视频”)
        /// </summary>
        private void RecoveryStudentPriorState(CODE newOperator)
        {
            CODE removeState = _userState.IsSynchronous ? _userState.SynchronousOperator : _userState.OwnOperator;
            // Unlike RecoveryTeacherPriorState, several cases return early depending on
            // newOperator, which leaves the current enlarged video switched on and skips
            // everything after the switch.
            switch (removeState)
            {
                case CODE.EnlargeCoursewareImage:
                    SetPPTButtonLocation(false);
                    break;
                case CODE.EnlargeTeacherHeadVideo:
                    // A teacher-head enlargement is kept when the new operator enlarges a student
                    // head or desk video; any other new operator shrinks it.
                    if (newOperator == CODE.EnlargeStudentHeadVideo || newOperator == CODE.EnlargeStudentDeskVideo)
                        return;
                    ZalreVia.SwitchVideo(VideoType.TeacherHead, false);
                    break;
                case CODE.EnlargeTeacherDeskVideo:
                    ZalreVia.SwitchVideo(VideoType.TeacherDesk, false);
                    break;
                case CODE.EnlargeStudentHeadVideo:
                    // The student-head enlargement is kept for any of these eight incoming codes;
                    // for example, going from student head to courseware image leaves StudentHead
                    // on, while a code outside the list, such as EnlargeTeacherDeskVideo, switches
                    // it off.
                    if (newOperator == CODE.EnlargeTeacherHeadVideo || newOperator == CODE.EnlargeStudentHeadVideo || newOperator == CODE.EnlargeStudentDeskVideo || newOperator == CODE.EnlargeOwnHeadVideo || newOperator == CODE.EnlargeOwnDeskVideo || newOperator == CODE.EnlargeCoursewareImage || newOperator == CODE.EnlargeWhiteBoard|| newOperator == CODE.PushCoursewareImageToWhiteBoard)
                        return;
                    ZalreVia.SwitchVideo(VideoType.StudentHead, false);
                    break;
                case CODE.EnlargeStudentDeskVideo:
                    // Same eight-code rule as the student head case, applied to the student desk
                    // video.
                    if (newOperator == CODE.EnlargeTeacherHeadVideo || newOperator == CODE.EnlargeStudentHeadVideo || newOperator == CODE.EnlargeStudentDeskVideo || newOperator == CODE.EnlargeOwnHeadVideo || newOperator == CODE.EnlargeOwnDeskVideo || newOperator == CODE.EnlargeCoursewareImage || newOperator == CODE.EnlargeWhiteBoard || newOperator == CODE.PushCoursewareImageToWhiteBoard)
                        return;
                    ZalreVia.SwitchVideo(VideoType.StudentDesk, false);
                    break;
                case CODE.EnlargeOwnHeadVideo:
                    // Own-video enlargements are shrunk through the StudentHead and StudentDesk
                    // video types, the same switches used for a remote student's videos.
                    ZalreVia.SwitchVideo(VideoType.StudentHead, false);
                    break;
                case CODE.EnlargeOwnDeskVideo:
                    ZalreVia.SwitchVideo(VideoType.StudentDesk, false);
                    break;
            }
        }
        private void EnlargeStudentDeskVideo()
        {
            // The source video state is read before any panel moves, so RefreshVideoPos later
            // receives the layout as it was before this enlargement.
            SourceVideoState ssh = GetSourceVideoState();

            SwitchLocation(lbRemoteDesk, pnlRemoteDesk);
            ZalreVia.SwitchVideo(VideoType.StudentDesk, true);
            // Must run before the operator is overwritten below, because it decides what to undo
            // from the operator still stored in _userState.
            RecoveryTeacherPriorState();
            RefreshVideoPos(ssh);
            // The new operator goes into the slot matching the current mode, so a later restore
            // knows to shrink the student desk video.
            if (_userState.IsSynchronous)
            {
                _userState.SynchronousOperator = CODE.EnlargeStudentDeskVideo;
            }
            else
            {
                _userState.OwnOperator = CODE.EnlargeStudentDeskVideo;
            }
        }
    }

    /// <summary>
    /// 刷新视频及内部杂货
    /// </summary>
    public partial class FrmClassroom
    {
        /// <summary>
        /// 获取远程用户的头像图片
        /// </summary>
        private bool GetHeadImageFromNet(int userId, UserType userType, out Image img)
        {
            // img stays null on every failure path, so callers must check the returned flag before
            // using it.
            img = null;
            try
            {
                MyWebService ws = new MyWebService();
                // The first argument is passed as 0, as in the other MyWebService calls in this
                // form.
                UserResult userResult = ws.GetUserById(0, userId);
                // WebUtility.Check receives the success flag, version flag and error prompt; a
                // false result ends the method with no image.
                if (!LanriLor.Utility.WebUtility.Check(userResult.IsSuccess, userResult.IsCurrentVersion, userResult.ErrorPrompt))
                    return false;
                var user = userResult.User;
                System.Net.WebRequest webRequest;
                if (user.WebSiteId == 0)
                {
                    webRequest = System.Net.WebRequest.Create(PubUtility.website + user.HeadImagePath);
                }
                else
                {
                    webRequest = System.Net.WebRequest.Create(PubUtility.website + user.HeadImagePath);
                }

                // The response body is copied by ReadToMemory before decoding, and the response is
                // disposed when this block ends.
                using (var response = webRequest.GetResponse())
                {
                    img = Image.FromStream(LanriLor.Utility.WebUtility.ReadToMemory(response.GetResponseStream()));
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any error, whether from the web service, the download or the image decoding, is
                // shown in a message box and reported as false.
                MessageBox.Show(ex.Message);
                return false;
            }
        }
    }

    /// <summary>
    /// 学生的各种状态控制
    /// </summary>
    public partial class FrmClassroom
    {
        /// <summary>
        /// 打开(关闭)远程用户的声音,只有教师可以操作
        /// </summary>
        private void remoteOpenSpeakClick(object sender, EventArgs e)
        {
            // Visitors only see a timed prompt; the audio state is not touched.
            if (IsVisitorOperator())
                return;

            // The clicked label's Tag carries the RemoteUser it belongs to; the cast throws if the
            // Tag holds anything else.
            var lbSpeak = (Label)sender;
            var rmUser = (RemoteUser)lbSpeak.Tag;
            CODE code;
            // IsSpeak is read before it is flipped: true means the student is speaking now, so
            // audio ends and StopStudentSpeak is chosen; false starts audio and chooses
            // StartStudentSpeak.
            if (rmUser.IsSpeak)
            {
                rmUser.OpenSpeak.Image = Properties.Resources.Video_NoSelecte;
                ZalreVia.EndAudio(rmUser.AnyChatId);
                code = CODE.StopStudentSpeak;
            }
            else
            {
                rmUser.OpenSpeak.Image = Properties.Resources.Video_Selected;
                ZalreVia.StartAudio(rmUser.AnyChatId);
                code = CODE.StartStudentSpeak;
                //同时取消远程对象的举手状态 （解释：如果该用户已经举手显示了“举手”标志，现授权该用户发言，要隐藏“举手”标志，并发解除举手命令给该用户）
                rmUser.RaiseHands.Visible = false;
                rmUser.IsRaiseHands = false;
            }
            // The flag is flipped once after either branch, so it matches the audio call just
            // made.
            rmUser.IsSpeak = !rmUser.IsSpeak;
            var packet = new JSONSRemote();
            packet.Code = LanriLor.Model.CODE.Chat;
            packet.Nickname = _localUser.Nickname;
            // This assignment overwrites the Chat code set above, so the packet carries the start
            // or stop code chosen earlier.
            packet.Code = code;
            packet.RemoteAnyChatId = rmUser.AnyChatId;
            // Broadcast to every participant, with RemoteAnyChatId naming the student whose
            // speaking state changed.
            ZalreVia.SendTextMessageToAll(packet.GetJson());
        }

        /// <summary>
        /// 判断是否为游客，游客操作时显示提示信息
        /// </summary>
        public bool IsVisitorOperator()
        {
            // Returns true for visitors after showing a prompt with 3000 as its timeout argument;
            // callers return immediately on true.
            if (_userState.IsVisitor)
            {
                PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "游客模式只能观看哦！", "提示", 0, 0, 3000);
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 移动远程视频的位置
    /// </summary>
    public partial class FrmClassroom
    {
        /// <summary>
        /// 将当前远程用户移动到其后紧跟的举手或操作中用户的后面
        /// </summary>
        /// <param name="moveUser">移动的远程用户</param>
        private void MoveToBehindLocation(RemoteUser moveUser)
        {
            // Moves moveUser to the end of the run of raised-hand or operator users that directly
            // follows it. Example: list A, B(raised), C(operator), D; moving A scans B and C,
            // stops at D, and gives B, C, A, D.
            int index = _displayRemoteUserList.IndexOf(moveUser);
            RemoteUser remoteUser = null;
            for (int i = index + 1; i < _displayRemoteUserList.Count; i++)
            {
                if (!_displayRemoteUserList[i].IsRaiseHands && !_displayRemoteUserList[i].IsOperator)
                    break;
                remoteUser = _displayRemoteUserList[i];
            }
            // No raised or operator user directly follows, so the order already holds and nothing
            // moves.
            if (remoteUser == null)
                return;

            // subIndex is read before removal; removing moveUser, which sits earlier, shifts
            // remoteUser down one, so inserting at the old index places moveUser just after it. In
            // the example C is at 2, removing A leaves B, C, D, and inserting at 2 gives B, C, A,
            // D.
            int subIndex = _displayRemoteUserList.IndexOf(remoteUser);
            _displayRemoteUserList.Remove(moveUser);
            // When remoteUser was last, its old index equals the reduced count, so moveUser is
            // appended.
            if (subIndex == _displayRemoteUserList.Count)
                _displayRemoteUserList.Add(moveUser);
            else
                _displayRemoteUserList.Insert(subIndex, moveUser);

            // The hidden list gets the same move keyed on remoteUser's position there; this lands
            // moveUser after remoteUser only if moveUser also stands before remoteUser in this
            // list, otherwise it ends up just before it.
            subIndex = _notActiveRemoteUserList.IndexOf(remoteUser);
            _notActiveRemoteUserList.Remove(moveUser);
            if (subIndex == _notActiveRemoteUserList.Count)
                _notActiveRemoteUserList.Add(moveUser);
            else
                _notActiveRemoteUserList.Insert(subIndex, moveUser);

            // Panels are re-laid out from moveUser's original index, the first slot whose occupant
            // changed.
            MoveDisplayRemoteVideo(index);
        }
    }

    /// <summary>
    /// 用户状态处理
    /// </summary>
    public partial class FrmClassroom
    {
        /// <summary>
        /// 点击“取消”操作
        /// </summary>
        private void raiseHandsClick(object sender, EventArgs e)
        {
            // Clicking the hand label cancels a raised hand: the flag and label are cleared, the
            // cancel command goes to that user, and a non-operator is moved behind any raised or
            // operator neighbours.
            if (IsVisitorOperator())
                return;

            var lbHands = (Label)sender;
            var rmUser = (RemoteUser)lbHands.Tag;
            // Clicks on a label whose user has no raised hand are ignored.
            if (!rmUser.IsRaiseHands)
                return;

            rmUser.IsRaiseHands = false;
            rmUser.RaiseHands.Visible = false;

            var packet = new JSONPacket();
            packet.Code = CODE.CancelRaiseHands;
            packet.Nickname = _localUser.Nickname;
            // Sent to the single AnyChat id with SendTextMessage, unlike the broadcast used for
            // speak changes.
            ZalreVia.SendTextMessage(rmUser.AnyChatId, packet.GetJson());
            // Operators keep their place in the order even after their hand is lowered.
            if (rmUser.IsOperator)
                return;

            MoveToBehindLocation(rmUser);
        }

        /// <summary>
        /// 鼠标移上“取消”文字
        /// </summary>
        private void raiseHands_MouseEnter(object sender, EventArgs e)
        {
            var lbHands = (Label)sender;
            var rmUser = (RemoteUser)lbHands.Tag;
            if (!rmUser.IsRaiseHands)
                return;

            // Hovering over a raised hand stops the timer and shows the cancel text; MouseLeave
            // restarts the timer and restores the hand text, so these two handlers work as a pair.
            timer.Enabled = false;
            rmUser.RaiseHands.Text = "取消";
        }

        /// <summary>
        /// 鼠标离开“取消”文字
        /// </summary>
        private void raiseHands_MouseLeave(object sender, EventArgs e)
        {
            var lbHands = (Label)sender;
            var rmUser = (RemoteUser)lbHands.Tag;
            if (!rmUser.IsRaiseHands)
                return;

            // Re-enables the timer that MouseEnter paused, only for users with a raised hand.
            timer.Enabled = true;
            rmUser.RaiseHands.Text = "举手";
        }
    }

    /// <summary>
    /// 获取用户头像，根用户是否开启视频
    /// </summary>
    public partial class FrmClassroom
    {
        /// <summary>
        /// 通过AnyChatId ，获取用户的头像
        /// </summary>
        /// <param name="anyChatId">用户id</param>
        /// <returns>头像(或 null)</returns>
        private System.Drawing.Image GetUserHeadImage(int anyChatId)
        {
            // Linear search by AnyChatId; the first match wins, and null is returned when the user
            // has no entry, leaving the panel with no background image.
            foreach (UserHeadImage userHeadImage in _userHeadImageList)
            {
                if (userHeadImage.AnyChatId == anyChatId)
                    return userHeadImage.HeadImage.BackgroundImage;
            }
            return null;
        }
        /// <summary>
        /// 打开(关闭)远程用户的视频,只有教师可以操作
        /// </summary>
        private void remoteOpenVideoClick(object sender, EventArgs e)
        {
            var lbVideo = (Label)sender;
            var rmUser = (RemoteUser)lbVideo.Tag;
            // Turning the head video off ends the stream and puts the cached head image back as
            // the panel background; turning it on clears the background before the stream is
            // started in that panel.
            if (rmUser.IsVideo)
            {
                rmUser.IsVideo = false;
                lbVideo.Image = LanriLor.Properties.Resources.Video_NoSelecte;
                EndRemoteVideo(rmUser, VideoType.StudentHead);
                rmUser.HeadVideo.BackgroundImage = GetUserHeadImage(rmUser.AnyChatId);
            }
            else
            {
                rmUser.IsVideo = true;
                lbVideo.Image = LanriLor.Properties.Resources.Video_Selected;
                rmUser.HeadVideo.BackgroundImage = null;
                StartRemoteVideo(rmUser, VideoType.StudentHead, null, rmUser.HeadVideo, false);
            }
        }
    }

    /// <summary>
    /// 根据用户状态如何管理远程用户视频
    /// </summary>
    public partial class FrmClassroom
    {
        /// <summary>
        /// 切换底部远程人员视频到上部
        /// </summary>
        private void DoubleClickBottomHeadVideo(RemoteUser remoteUser)
        {
            // A panel counts as maximized when its height reaches STANDARDHEIGHT; these flags
            // decide whether the promoted student's videos start maximized and whether a sync
            // packet is sent at the end.
            bool sourceHeadMaximized = _pnlRemoteHead.Height >= STANDARDHEIGHT;
            bool sourceDeskMaximized = pnlRemoteDesk.Height >= STANDARDHEIGHT;

            // When StudentCamerasAvailable returns false, both flags are cleared, so the videos
            // start at normal size and no video packet is broadcast.
            bool cameraAvailable = StudentCamerasAvailable(sourceHeadMaximized, sourceDeskMaximized, remoteUser);
            if (!cameraAvailable)
            {
                sourceHeadMaximized = false;
                sourceDeskMaximized = false;
            }

            // 如果替换的源头,后面还有举手或操作中的用户,应调整显示的位置
            int bottomIndex = _displayRemoteUserList.IndexOf(remoteUser);
            // Only a user that is not already last, and whose next neighbour is raised or an
            // operator, is pushed to the end.
            if (bottomIndex < _displayRemoteUserList.Count - 1)
            {
                if (_displayRemoteUserList[bottomIndex + 1].IsRaiseHands || _displayRemoteUserList[bottomIndex + 1].IsOperator)
                {
                    // 将该用户移到显示列表的最后
                    RemoteUser lastDisplayRemoteUser = _displayRemoteUserList[_displayRemoteUserList.Count - 1];
                    // Example: display list A, B(raised), C with A double-clicked becomes B, C, A;
                    // in the hidden list A is then reinserted right after C, the former last
                    // display user.
                    _displayRemoteUserList.Remove(remoteUser);
                    _displayRemoteUserList.Add(remoteUser);

                    _notActiveRemoteUserList.Remove(remoteUser);
                    // If the former last display user is absent from the hidden list, IndexOf
                    // gives -1 and the insert index becomes 0.
                    int insertIndex = _notActiveRemoteUserList.IndexOf(lastDisplayRemoteUser) + 1;
                    if (insertIndex == _notActiveRemoteUserList.Count)
                        _notActiveRemoteUserList.Add(remoteUser);
                    else
                        _notActiveRemoteUserList.Insert(insertIndex, remoteUser);

                    // Relayout starts at 0 because the moved user may have come from any slot.
                    MoveDisplayRemoteVideo(0);
                }
            }

            //交换主源头
            SwitchPanelLocation(_pnlRemoteHead, remoteUser.HeadVideo);
            // After the panels swap places, the outgoing student's head panel sits in the bottom
            // row and shows the small lost-video image if it has no camera, while the promoted
            // user's panel shows the large one.
            if (!_activeStudentUser.HeadCamerasAvailable)
            {
                _pnlRemoteHead.BackgroundImage = LanriLor.Properties.Resources.Video_MinLose; //还原到没有视频状态
            }
            if (!remoteUser.HeadCamerasAvailable)
            {
                remoteUser.HeadVideo.BackgroundImage = LanriLor.Properties.Resources.Video_Lose;
            }

            // Both streams of the outgoing student are stopped before any of the promoted
            // student's streams start.
            EndRemoteVideo(_activeStudentUser, VideoType.StudentDesk);
            EndRemoteVideo(_activeStudentUser, VideoType.StudentHead);

            //结束声音
            if (_activeStudentUser.IsSpeak)
            {
                // The outgoing student's audio ends and StopStudentSpeak is broadcast, in the same
                // way as remoteOpenSpeakClick.
                ZalreVia.EndAudio(_activeStudentUser.AnyChatId);
                _activeStudentUser.IsSpeak = !_activeStudentUser.IsSpeak;
                var packetAudio = new JSONSRemote();
                packetAudio.Nickname = _localUser.Nickname;
                packetAudio.Code = LanriLor.Model.CODE.StopStudentSpeak;
                packetAudio.RemoteAnyChatId = _activeStudentUser.AnyChatId;
                ZalreVia.SendTextMessageToAll(packetAudio.GetJson());
            }

            //开启待调整用户视频
            StartRemoteVideo(_activeStudentUser, VideoType.StudentHead, null, _pnlRemoteHead, false);
            // The outgoing student's head now plays unmaximized in its old panel, and the promoted
            // student's desk takes the desk panel, maximized if the desk panel was maximized
            // before.
            StartRemoteVideo(remoteUser, VideoType.StudentDesk, lbRemoteDesk, pnlRemoteDesk, sourceDeskMaximized);
            // If the promoted student's head video was already running in its bottom panel it is
            // only repositioned; otherwise it is started now with the head label and the maximized
            // flag.
            if (remoteUser.IsVideo)
            {
                RefreshRemoteVideoPos(remoteUser, VideoType.StudentHead, remoteUser.HeadVideo);
                lbRemoteHead.Text = remoteUser.Nickname + "（头像）";
            }
            else
            {
                remoteUser.HeadVideo.BackgroundImage = null;
                StartRemoteVideo(remoteUser, VideoType.StudentHead, lbRemoteHead, remoteUser.HeadVideo, sourceHeadMaximized);
            }


            //开启声音
            if (!remoteUser.IsSpeak)
            {
                // The promoted student is given audio and StartStudentSpeak is broadcast, unless
                // it was already speaking.
                ZalreVia.StartAudio(remoteUser.AnyChatId);
                remoteUser.IsSpeak = !remoteUser.IsSpeak;

                var packetAudio = new JSONSRemote();
                packetAudio.Nickname = _localUser.Nickname;
                packetAudio.Code = LanriLor.Model.CODE.StartStudentSpeak;
                packetAudio.RemoteAnyChatId = remoteUser.AnyChatId;
                ZalreVia.SendTextMessageToAll(packetAudio.GetJson());
            }


            // The layout record is re-keyed from the old head panel to the promoted user's panel,
            // which now occupies the main head position; the indexer throws if _pnlRemoteHead has
            // no entry.
            ControlLayout layout = _controlSourceLayoutList[_pnlRemoteHead];
            _controlSourceLayoutList.Remove(_pnlRemoteHead);
            _controlSourceLayoutList.Add(remoteUser.HeadVideo, layout);

            // From here on _pnlRemoteHead refers to the promoted user's panel, and it also becomes
            // the main panel when the head was maximized.
            _pnlRemoteHead = remoteUser.HeadVideo;
            if (sourceHeadMaximized)
                _userState.MainPanel = _pnlRemoteHead;

            // Both indexes are read before the swap so the demoted student can take the promoted
            // one's slot in each list.
            int subIndex = _displayRemoteUserList.IndexOf(remoteUser);
            int notActiveIndex = _notActiveRemoteUserList.IndexOf(remoteUser);
            // The promoted user's bottom-row controls are hidden and its raised hand cleared,
            // while the demoted user's controls are shown with the bottom-row colours and a fresh
            // not-speaking icon.
            remoteUser.NicknameDis.Visible = false;
            remoteUser.OpenVideo.Visible = false;
            remoteUser.OpenSpeak.Visible = false;
            remoteUser.Operator.Visible = false;
            remoteUser.RaiseHands.Visible = false;
            remoteUser.OpenVideo.Image = LanriLor.Properties.Resources.Video_Selected;
            remoteUser.RaiseHands.Text = string.Empty;
            remoteUser.IsRaiseHands = false;
            _activeStudentUser.NicknameDis.Visible = true;
            _activeStudentUser.NicknameDis.ForeColor = Color.White;
            _activeStudentUser.NicknameDis.BackColor = Color.FromArgb(0, 160, 233);
            _activeStudentUser.NicknameDis.Location = new Point(5, 2);
            _activeStudentUser.OpenVideo.Visible = true;
            _activeStudentUser.OpenVideo.ForeColor = Color.White;
            _activeStudentUser.OpenVideo.BackColor = Color.FromArgb(0, 160, 233);
            _activeStudentUser.OpenSpeak.Visible = true;
            _activeStudentUser.OpenSpeak.ForeColor = Color.White;
            _activeStudentUser.OpenSpeak.BackColor = Color.FromArgb(0, 160, 233);
            _activeStudentUser.OpenSpeak.Image = LanriLor.Properties.Resources.Video_NoSelecte;
            _activeStudentUser.Operator.ForeColor = Color.White;
            _activeStudentUser.Operator.BackColor = Color.FromArgb(0, 160, 233);
            // These handlers are attached every time a student is demoted to the bottom row;
            // any earlier attachment is removed first, so each handler is attached once.
            _activeStudentUser.Operator.MouseClick -= Operator_MouseClick;
            _activeStudentUser.Operator.MouseEnter -= Operator_MouseEnter;
            _activeStudentUser.Operator.MouseLeave -= Operator_MouseLeave;
            _activeStudentUser.Operator.MouseClick += Operator_MouseClick;
            _activeStudentUser.Operator.MouseEnter += Operator_MouseEnter;
            _activeStudentUser.Operator.MouseLeave += Operator_MouseLeave;
            _activeStudentUser.RaiseHands.ForeColor = Color.White;
            _activeStudentUser.RaiseHands.BackColor = Color.FromArgb(0, 160, 233);
            _activeStudentUser.RaiseHands.Size = new System.Drawing.Size(34, 21);

            // Swaps roles: the promoted user becomes _activeStudentUser and the demoted one takes
            // its index in both lists, so neither list changes length.
            RemoteUser tpUser = _activeStudentUser;
            _activeStudentUser = remoteUser;
            remoteUser = tpUser;
            _displayRemoteUserList[subIndex] = remoteUser;
            _notActiveRemoteUserList[notActiveIndex] = remoteUser;

            // Other clients are told only when a panel was maximized; the packet carries the
            // current synchronous operator and the new active student's id.
            if (sourceHeadMaximized || sourceDeskMaximized)
            {
                var videoPacket = new JSONSRemoteVideo();
                videoPacket.Code = _userState.SynchronousOperator;
                videoPacket.Nickname = _localUser.Nickname;
                videoPacket.RemoteAnyChatId = _activeStudentUser.AnyChatId;
                ZalreVia.SendTextMessageToAll(videoPacket.GetJson());
            }
        }
    }

    /// <summary>
    /// 退出时，结束现有的音频与视频
    /// </summary>
    public partial class FrmClassroom
    {
        /// <summary>
        /// 结束所有远程用户播放中的视频及音频(不包括摄像头)
        /// </summary>
        private void EndRemoteAllHeadVideoAndAudio()
        {
            // Only users in the visible list are covered, and only streams whose flags are set are
            // ended; the flags themselves are left unchanged.
            foreach (RemoteUser remoteUser in _displayRemoteUserList)
            {
                if (remoteUser.IsVideo) EndRemoteVideo(remoteUser, VideoType.StudentHead);
                if (remoteUser.IsSpeak) ZalreVia.EndAudio(remoteUser.AnyChatId);
            }
        }
    }

    /// <summary>
    /// AnyChat Core SDK 资源释放通用方法(防止重复写)
    /// </summary>
    public partial class FrmClassroom
    {
        /// <summary>
        /// 注销登录,并释放 AnyChat Core SDK资源
        /// </summary>
        public void ReleaseAnyChat()
        {
            // 先注销再释放
            AnyChatCoreSDK.Logout();
            AnyChatCoreSDK.Release();
        }
        /// <summary>
        /// 退出窗口前, 如果是教师则离开课堂前，应该把所有远程的音视频关闭
        /// </summary>
        private void TeacherEndVideoAndAudio()
        {
            if (_activeStudentUser != null)    // 如果没有控制用户 _activeStudentUser就是空
            {
                // The controlling student's head, desk and audio are ended, then the reference is
                // cleared so a second call only touches the visible list.
                EndRemoteVideo(_activeStudentUser, VideoType.StudentHead);
                EndRemoteVideo(_activeStudentUser, VideoType.StudentDesk);
                ZalreVia.EndAudio(_activeStudentUser.AnyChatId);
                _activeStudentUser = null;
            }
            EndRemoteAllHeadVideoAndAudio();
        }
        private void StudentEndVideoAndAudio()
        {
            // Stays 0 when the teacher controls, so the loop below ends audio for every listed
            // speaker.
            int controlAnyChatId = 0;
            if (_teacherAndStudentUser != null)    // 如果没有控制用户 _teacherAndStudentUser就是空
            {
                if (_teacherAndStudentUser.Student == null)     // 如果控制用户是教师
                {
                    // The teacher's head video is ended only if it was started.
                    if (_teacherAndStudentUser.TeacherStartHeadVideo) EndRemoteVideo(_teacherAndStudentUser.Teacher, VideoType.TeacherHead);
                }
                else     // 如果控制用户是学生
                {
                    // For a controlling student, the stream of the recorded type is ended with its
                    // audio, and its id is kept so the loop does not end that audio twice.
                    EndRemoteVideo(_teacherAndStudentUser.Student, _teacherAndStudentUser.StudentVideoType);
                    ZalreVia.EndAudio(_teacherAndStudentUser.Student.AnyChatId);
                    controlAnyChatId = _teacherAndStudentUser.Student.AnyChatId;
                }
                if (_teacherAndStudentUser.TeacherStartDeskVideo) EndRemoteVideo(_teacherAndStudentUser.Teacher, VideoType.TeacherDesk);
                // The teacher's audio is ended whichever user controls.
                ZalreVia.EndAudio(_teacherAndStudentUser.Teacher.AnyChatId);
                foreach (var anyChatId in _teacherAndStudentUser.SpeakStudentList)
                {
                    if (anyChatId == controlAnyChatId)
                        continue;
                    ZalreVia.EndAudio(anyChatId);
                }
                // Clearing the reference makes a repeat call do nothing.
                _teacherAndStudentUser = null;
            }
        }
    }

    /// <summary>
    /// 其它杂货
    /// </summary>
    public partial class FrmClassroom
    {
        /// <summary>
        /// 管理员离开课堂
        /// </summary>
        private void LeaveRoom()
        {
            // Runs on a separate thread from the close handler; every exception is swallowed so
            // the thread ends without a prompt.
            try
            {
                var ws = new MyWebService();
                ws.LeaveRoom(0, _teacherCourse.UserOnRoomId);
            }
            catch (Exception) { } // 网络不好，屏蔽错误提示
        }

        /// <summary>
        /// 班级关闭时，释放课堂相关资源
        /// </summary>
        private void Classroom_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Non-normal logins skip the player, timers and media teardown and only disconnect the
            // whiteboard, leave the room, log out and release the SDK.
            if (_userState.LoginType != LoginType.Normal)
            {
                whiteBoardConnector1.Disconnect();
                AnyChatCoreSDK.LeaveRoom(_teacherCourse.RoomId);
                AnyChatCoreSDK.Logout();
                AnyChatCoreSDK.Release();
                return;
            }
            if (isPlaying)
            {
                // Frame, duration and position callbacks are detached before FfplayQuit, so none
                // of them is still wired up while the player stops.
                JCPlayer.SetFrameCallback(IntPtr.Zero);
                JCPlayer.SetVideoDuartionCallback(IntPtr.Zero);
                JCPlayer.SetgetVideoPositionCallback(IntPtr.Zero);
                JCPlayer.FfplayQuit();
                Thread.Sleep(500);// 等半秒钟，让播放器先退下。不然退出了，回调函数还在调。
            }
            if (downVideo != null)
            {
                downVideo.ThreadAbort();
            }
            _heartbeat.Enabled = false; //防止未知原因导致心跳一直不停
            _heartbeat.Dispose(); //关掉定时器，释放资源
            //若是老师则结束
            if (_userState.Administrative)
                TeacherEndVideoAndAudio();
            else
                StudentEndVideoAndAudio();
            // Called with -1 after the per-user teardown, before the local video ends.
            ZalreVia.EndAudio(-1);
            // Local media ends before the whiteboard disconnects and the room is left; Logout and
            // Release come last, after which no SDK calls follow.
            EndLocalVideo();
            whiteBoardConnector1.Disconnect();
            AnyChatCoreSDK.LeaveRoom(_teacherCourse.RoomId);
            AnyChatCoreSDK.Logout();
            AnyChatCoreSDK.Release();
            // When the class is not marked over, the server is told of the departure on a new
            // thread, so the web call does not hold up closing.
            if (!isClassOver)
            {
                var t = new Thread(LeaveRoom);
                t.Start();
            }
            //如果提示下课窗口未关闭则关闭之
            if (_classOverRemind != null)
            {
                // The class-over timer is stopped before it is disposed.
                _classOverRemind.Enabled = false;
                _classOverRemind.Dispose();  //销毁定时器
            }
            //解除对dll中d3d8的占用
            SystemSetting.ReleaseD3D();
        }
    }

    /// <summary>
    /// 用户切换(只向一名用户 或 向最后的用户切换)
    /// </summary>
    public partial class FrmClassroom
    {
        /// <summary>
        /// 向“待转换用户” 最后一次 观看区 移动
        /// </summary>
        private void SwitchSingleUserToFront(SwitchUser switchUser)
        {
            // 最后一个源头用户(UI操作中的可见用户中的最后一位用户)
            RemoteUser lastSourceUser = switchUser.SourceList[switchUser.SourceList.Count - 1];
            // 最后一个目标用户(UI操作中的可见用户中的最后一位用户)
            RemoteUser lastTargetUser = switchUser.TargetList[switchUser.TargetList.Count - 1];

            // 结束源头视频
            if (lastSourceUser.IsVideo)
                EndRemoteVideo(lastSourceUser, VideoType.StudentHead);
            // 设置源头显示隐藏状态
            SetRemoteNotDisplayState(lastSourceUser);
            // Takes the last user of SourceList out of the visible strip; its head video ends only
            // if it was on.
            _displayRemoteUserList.Remove(lastSourceUser);

            // With a block of several sources, the target fills the block start and panels after
            // it move from SourceStartIndex + 1; with one source the target is appended. Example:
            // SourceStartIndex 2 and SourceCount 3 put the target at 2 and relayout from 3.
            if (switchUser.SourceCount > 1) // 目标UI替换了源头位置, 应在源头索引后显示(块用户移动中, 被移动的后一位用户)
            {
                SetRemoteBehindLocation(lastTargetUser, switchUser.SourceStartIndex);
                _displayRemoteUserList.Insert(switchUser.SourceStartIndex, lastTargetUser);
                MoveDisplayRemoteVideo(switchUser.SourceStartIndex + 1);
            }
            else
            {
                SetRemoteBehindLocation(lastTargetUser, _displayRemoteUserList.Count);
                _displayRemoteUserList.Add(lastTargetUser);
            }
            //开启视频
            if (lastTargetUser.IsVideo)
                StartRemoteVideo(lastTargetUser, VideoType.StudentHead, null, lastTargetUser.HeadVideo, false);
        }

        /// <summary>
        /// 向“待转换用户” 最后一次 参考区 移动
        /// </summary>
        private void SwitchSingleUserToBehind(SwitchUser switchUser)
        {
            // 第一个源头用户
            RemoteUser lastSourceUser = switchUser.SourceList[0];
            // 第一个目标用户
            RemoteUser lastTargetUser = switchUser.TargetList[0];

            // 结束源头视频
            if (lastSourceUser.IsVideo)
                EndRemoteVideo(lastSourceUser, VideoType.StudentHead);
            // 设置源头显示隐藏状态
            SetRemoteNotDisplayState(lastSourceUser);
            // Works on the first source and first target, where the front variant uses the last of
            // each.
            _displayRemoteUserList.Remove(lastSourceUser);
            // With a block of sources, the remaining panels are re-laid out from SourceStartIndex
            // to close the gap; the target always goes to the end.
            if (switchUser.SourceCount > 1)
            {
                MoveDisplayRemoteVideo(switchUser.SourceStartIndex);
            }
            // 显示当前待设置用户
            SetRemoteBehindLocation(lastTargetUser, _displayRemoteUserList.Count);
            // 开启视频
            if (lastTargetUser.IsVideo)
                StartRemoteVideo(lastTargetUser, VideoType.StudentHead, null, lastTargetUser.HeadVideo, false);
            // The target is added only after its panel is placed at the old count and its video
            // started.
            _displayRemoteUserList.Add(lastTargetUser);
        }
    }

    /// <summary>
    /// 用户状态处理
    /// </summary>
    public partial class FrmClassroom
    {
        /// <summary>
        /// 设置按钮为上一个
        /// </summary>
        private void SetPriorButtonState(int surplusReplenishCount)
        {
            // Moving back always makes the next buttons visible; the prior buttons are hidden only
            // when surplusReplenishCount is exactly 0, and are left as they are otherwise.
            btnNextOneVideo.Visible = true;
            btnNextBatchVideo.Visible = true;
            if (surplusReplenishCount == 0)
            {
                btnPriorOneVideo.Visible = false;
                btnPriorBatchVideo.Visible = false;
            }
        }

        /// <summary>
        /// 设置按钮为下一个
        /// </summary>
        private void SetNextButtonState(int surplusReplenishCount)
        {
            // Mirror of SetPriorButtonState: the prior buttons are shown, and the next buttons are
            // hidden only at a count of exactly 0.
            btnPriorOneVideo.Visible = true;
            btnPriorBatchVideo.Visible = true;
            if (surplusReplenishCount == 0)
            {
                btnNextOneVideo.Visible = false;
                btnNextBatchVideo.Visible = false;
            }
        }
    }

    /// <summary>
    /// 杂货
    /// </summary>
    public partial class FrmClassroom
    {
        private void DisplayOrder()
        {
            // Builds comma-separated nicknames of the visible and hidden lists into local strings,
            // for example A, B, C.
            string displayOrder = string.Empty;
            foreach (var item in _displayRemoteUserList)
            {
                if (string.IsNullOrEmpty(displayOrder))
                    displayOrder += item.Nickname;
                else
                    displayOrder += ", " + item.Nickname;
            }
            string hideOrder = string.Empty;
            foreach (var item in _notActiveRemoteUserList)
            {
                if (string.IsNullOrEmpty(hideOrder))
                    hideOrder += item.Nickname;
                else
                    hideOrder += ", " + item.Nickname;
            }
        }


        /// <summary>
        /// 判断指定课件是否已经被删除
        /// UserState中CoursewareImageList客户端课件列表，指定的课件是否已经被删除
        /// </summary>
        /// <param name="coursewareImage">被检查是否已经被删除的课件</param>
        /// <returns>true被删除，false没被删除</returns>
        private bool CoursewareAlreadyDelete(CoursewareImage coursewareImage)
        {
            foreach (CoursewareImage item in _userState.CoursewareImageList.Values)
            {
                // Comparison is by reference, not id, so a separate CoursewareImage object with
                // the same content still counts as deleted.
                if ((object)coursewareImage == (object)item)
                    return false;
            }
            return true;
        }
    }

    public partial class FrmClassroom
    {
        /// <summary>
        /// 选择课件
        /// </summary>
        /// <param name="coursewareId">返回选择视频的id</param>
        /// <param name="deleteCoursewareIdList">要删除的courseImageId</param>
        /// <param name="isChooseCouseware">是否选择课件</param>
        /// <returns>true为刷新，false为取消</returns>
        private bool ChooseCourseware(out int coursewareId, out List<int> deleteCoursewareIdList, out int isChooseCouseware)
        {
            // Opens the picker seeded with the current courseware and video lists; OK picks
            // courseware and gives 1, Yes picks a video and gives 2, anything else cancels and
            // gives -1.
            var formSelectLecture = new FrmSelectLecture();
            formSelectLecture.ShowInTaskbar = false;
            formSelectLecture.getTeacherCourseIdAndCoursewareImageListAndIsStudent(_teacherCourse.TeacherCourseId, _userState.CoursewareImageList, _userState.Administrative);
            formSelectLecture.ShowCoursewareList(_userState.CoursewareImageList);
            formSelectLecture.getCoursewareVideoList(_userState.CoursewareVideoList);
            formSelectLecture.ShowVideoList(_userState.CoursewareVideoList);
            var result = formSelectLecture.ShowDialog();
            if (result == DialogResult.OK)
            {
                // Only the OK branch removes deleted ids from the local list; the Yes and cancel
                // branches just read them out.
                deleteCoursewareIdList = formSelectLecture.GetDeleteCoursewareIdList();
                if (deleteCoursewareIdList.Count > 0)
                {
                    foreach (var id in deleteCoursewareIdList)
                    {
                        _userState.CoursewareImageList.Remove(id);
                    }
                    // When every courseware is gone, the PPT panel shows the no-PPT image, both
                    // current courseware references are cleared and the PPT navigation and push
                    // buttons are hidden.
                    if (_userState.CoursewareImageList.Count == 0)
                    {
                        pnlPPT.BackgroundImage = LanriLor.Properties.Resources.Video_NotPPT;
                        _userState.SynchronousCoursewareImage = null;
                        _userState.OwnCoursewareImage = null;
                        _userState.CanPPT = false;
                        btnPriorPPT.Visible = false;
                        btnNextPPT.Visible = false;
                        btnPushBoard.Visible = false;
                    }
                }
                coursewareId = formSelectLecture.GetChooseCoursewareId();
                isChooseCouseware = 1;
                // Always true here, since this branch is entered only on OK.
                return result == DialogResult.OK;
            }
            else if (result == DialogResult.Yes)
            {
                coursewareId = formSelectLecture.GetChooseVideoId();
                deleteCoursewareIdList = formSelectLecture.GetDeleteCoursewareIdList();
                isChooseCouseware = 2;
                return true;
            }
            else
            {
                coursewareId = formSelectLecture.GetChooseCoursewareId();
                deleteCoursewareIdList = formSelectLecture.GetDeleteCoursewareIdList();
                isChooseCouseware = -1;
                return false;
            }
        }

        /// <summary>
        /// 发送删除课件命令
        /// </summary>
        /// <param name="deleteCoursewareIdList">被删除的课件id</param>
        private void SetCoursewareDeleteState(List<int> deleteCoursewareIdList)
        {
            var packet = new JSONDeleteCourseware();
            packet.Code = CODE.DeleteCourseware;
            packet.Nickname = _localUser.Nickname;
            packet.DeleteCoursewareIdList = deleteCoursewareIdList;
            // Broadcasts the deleted ids so every client can drop the same courseware.
            ZalreVia.SendTextMessageToAll(packet.GetJson());
        }

        /// <summary>
        /// 发送刷新课件命令
        /// </summary>
        /// <param name="coursewareId">选择的课件ID</param>
        /// <param name="deleteCoursewareIdList">被删除的课件id</param>
        private void SetCoursewareRefreshState(int coursewareId, List<int> deleteCoursewareIdList)
        {
            var packet = new JSONRefreshCourseware();
            packet.Code = CODE.RefreshCourseware;
            packet.Nickname = _localUser.Nickname;
            packet.ChooseCoursewareId = coursewareId;
            packet.DeleteCoursewareIdList = deleteCoursewareIdList;
            // One packet carries both the chosen id and the deletions.
            ZalreVia.SendTextMessageToAll(packet.GetJson());
        }

        private void SetPlayVideo(int videoId)
        {
            int iRet = 1;
            // Sends an empty TransBufferEx to each other user in the head image list, then
            // broadcasts PlayVideo with the chosen id.
            foreach (UserHeadImage item in this._userHeadImageList)
            {
                // The local user is skipped so nothing is sent to itself.
                if (item.AnyChatId != _localUser.AnyChatId)
                {
                    AnyChatCoreSDK.TransBufferEx(item.AnyChatId, null, 0, -1, -1, 0, ref iRet);
                }
            }

            JSONPlayVideo jsonPack = new JSONPlayVideo();
            jsonPack.Code = LanriLor.Model.CODE.PlayVideo;
            jsonPack.Nickname = this._localUser.Nickname;
            jsonPack.ChooseVideoId = videoId;
            ZalreVia.SendTextMessageToAll(jsonPack.GetJson());
        }
    }
}
