/*
 * Handles what happens to remote participants and the classroom view in a WinForms classroom form.
 * It undoes the previously enlarged view, toggles a remote student's audio and head video from the
 * label icons, and handles cancelling a raised hand. It reorders the displayed seat list
 * (_displayRemoteUserList) and the not-active list (_notActiveRemoteUserList), and swaps a tile
 * user with _activeStudentUser. It also tears down video, audio, the whiteboard and the AnyChat
 * SDK when the form closes, and picks courseware with broadcasts of the resulting state. Most
 * handlers share _userState, whose IsSynchronous flag decides whether the synchronous or the own
 * slot is read or written. Changes other participants must see are sent as JSON text through
 * ZalreVia.SendTextMessageToAll, or SendTextMessage for a single user.
 */
using ANYCHATAPI;
using LanriLor.AnyChat;
using LanriLor.Model;
using LanriLor.Properties;
using LanriLor.Utility;
using LanriLor.WebReference;
using MyPlayBar;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.IO;
using System.Windows.Forms;

namespace LanriLor.UI.Common
{
    public partial class FrmMinClassroom : Form
    {
        #region 讲师恢复之前权限状态
        /// <summary>
        /// Reads the operator code that was last recorded, from SynchronousOperator when
        /// IsSynchronous is set and from OwnOperator otherwise. It undoes that view by calling
        /// SwitchVideo with false or SetPPTButtonLocation(false). Codes with no case here leave the
        /// view unchanged. Callers must run it before they store the new code, or it would read the
        /// new one.
        /// </summary>
        private void RecoveryTeacherPriorState()
        {
            CODE code = _userState.IsSynchronous ? _userState.SynchronousOperator : _userState.OwnOperator;
            switch (code)
            {
                case CODE.EnlargeCoursewareImage:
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
        #endregion

        #region 学员恢复之前权限状态
        /// <summary>
        /// Student version of the restore. It takes the incoming code so that some earlier views
        /// are kept instead of being switched off. For example, if the previous code was
        /// EnlargeTeacherHeadVideo and newOperator is EnlargeStudentDeskVideo, it breaks early and
        /// the teacher head view is not switched back.
        /// </summary>
        private void RecoveryStudentPriorState(CODE newOperator)
        {
            CODE code = _userState.IsSynchronous ? _userState.SynchronousOperator : _userState.OwnOperator;
            switch (code)
            {
                case CODE.EnlargeCoursewareImage:
                    SetPPTButtonLocation(false);
                    break;
                case CODE.EnlargeTeacherHeadVideo:
                    if (newOperator == CODE.EnlargeStudentHeadVideo || newOperator == CODE.EnlargeStudentDeskVideo)
                        break;
                    ZalreVia.SwitchVideo(VideoType.TeacherHead, false);
                    break;
                case CODE.EnlargeTeacherDeskVideo:
                    ZalreVia.SwitchVideo(VideoType.TeacherDesk, false);
                    break;
                case CODE.EnlargeStudentHeadVideo:
                    // The student head view is kept for any of these eight incoming codes. Any
                    // other code, such as EnlargeTeacherDeskVideo, falls through to
                    // SwitchVideo(StudentHead, false).
                    if (newOperator == CODE.EnlargeTeacherHeadVideo || newOperator == CODE.EnlargeStudentHeadVideo || newOperator == CODE.EnlargeStudentDeskVideo ||
                        newOperator == CODE.EnlargeOwnHeadVideo || newOperator == CODE.EnlargeOwnDeskVideo || newOperator == CODE.EnlargeCoursewareImage ||
                        newOperator == CODE.EnlargeWhiteBoard || newOperator == CODE.PushCoursewareImageToWhiteBoard)
                        break;
                    ZalreVia.SwitchVideo(VideoType.StudentHead, false);
                    break;
                case CODE.EnlargeStudentDeskVideo:
                    if (newOperator == CODE.EnlargeTeacherHeadVideo || newOperator == CODE.EnlargeStudentHeadVideo || newOperator == CODE.EnlargeStudentDeskVideo ||
                        newOperator == CODE.EnlargeOwnHeadVideo || newOperator == CODE.EnlargeOwnDeskVideo || newOperator == CODE.EnlargeCoursewareImage ||
                        newOperator == CODE.EnlargeWhiteBoard || newOperator == CODE.PushCoursewareImageToWhiteBoard)
                        break;
                    ZalreVia.SwitchVideo(VideoType.StudentDesk, false);
                    break;
                // The student's own head and desk views are restored through the StudentHead and
                // StudentDesk video types, with no exceptions based on newOperator.
                case CODE.EnlargeOwnHeadVideo:
                    ZalreVia.SwitchVideo(VideoType.StudentHead, false);
                    break;
                case CODE.EnlargeOwnDeskVideo:
                    ZalreVia.SwitchVideo(VideoType.StudentDesk, false);
                    break;
            }
        }
        #endregion

        #region 老师放大学员桌面视频
        /// <summary>
        /// The source video state is captured before any layout change so that RefreshVideoPos can
        /// compare against it. The prior view is undone after the desk video is switched on. The
        /// new code is stored last because RecoveryTeacherPriorState reads the stored code, so
        /// storing it earlier would make it undo the desk video itself.
        /// </summary>
        private void EnlargeStudentDeskVideo()
        {
            FrmMinClassroom.SourceVideoState sourceState = GetSourceVideoState();
            SwitchLocation(lbRemoteDesk, pnlRemoteDesk);
            ZalreVia.SwitchVideo(VideoType.StudentDesk, true);
            RecoveryTeacherPriorState();
            RefreshVideoPos(sourceState);
            if (_userState.IsSynchronous)
                _userState.SynchronousOperator = CODE.EnlargeStudentDeskVideo;
            else
                _userState.OwnOperator = CODE.EnlargeStudentDeskVideo;
        }
        #endregion

        #region 网络异步获取照片
        /// <summary>
        /// Fetches the user record with GetUserById(0, userId), then downloads the head image from
        /// PubUtility.website joined with HeadImagePath. The response is copied to memory before
        /// Image.FromStream decodes it. It returns false, with img left null, when the service
        /// check fails or any exception occurs.
        /// </summary>
        private bool GetHeadImageFromNet(int userId, UserType userType, out Image img)
        {
            img = null;
            try
            {
                MyWebService ws = new MyWebService();
                UserResult result = ws.GetUserById(0, userId);
                // WebUtility.Check receives the success flag, the version flag and the error
                // prompt. When it returns false the method stops before any download.
                if (!WebUtility.Check(result.IsSuccess, result.IsCurrentVersion, result.ErrorPrompt))
                    return false;

                WebReference.User user = result.User;
                //本地网络图片路径
                System.Net.WebRequest wReq;
                if (user.WebSiteId == 0) //校本资源库
                    wReq = System.Net.WebRequest.Create(PubUtility.website + user.HeadImagePath);
                else //机构资源库
                    wReq = System.Net.WebRequest.Create(PubUtility.website + user.HeadImagePath);
                //获取服务器上的图片   
                using (System.Net.WebResponse wResp = wReq.GetResponse())
                {
                    //把图片流转换为Bitmap      
                    img = Image.FromStream(LanriLor.Utility.WebUtility.ReadToMemory(wResp.GetResponseStream()));
                }
                return true;
            }
            catch (Exception ex)
            {
                // Every exception, from the web service or the image download, is shown in a
                // message box and turned into a false result.
                MessageBox.Show(ex.Message);
                return false;
            }
            
        }
        #endregion

        #region 右侧窗口远程语音点击
        /// <summary>
        /// The clicked label's Tag holds its RemoteUser. If the user is speaking, the icon is set
        /// to not-selected, their audio ends and StopStudentSpeak is chosen. Otherwise their audio
        /// starts, any raised hand is cleared and StartStudentSpeak is chosen. The chosen code and
        /// the user's AnyChatId are then broadcast to everyone.
        /// </summary>
        private void remoteOpenSpeakClick(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
                return;
            Label lb = (Label)sender;
            RemoteUser remoteUser = (RemoteUser)lb.Tag;

            CODE code;
            if (remoteUser.IsSpeak) // Open Close
            {
                remoteUser.OpenSpeak.Image = Resources.Video_NoSelecte;
                ZalreVia.EndAudio(remoteUser.AnyChatId);
                code = CODE.StopStudentSpeak;
            }
            else
            {
                remoteUser.OpenSpeak.Image = Resources.Video_Selected;
                ZalreVia.StartAudio(remoteUser.AnyChatId);
                code = CODE.StartStudentSpeak;
                remoteUser.RaiseHands.Visible = false;
                remoteUser.IsRaiseHands = false;
            }
            // The flag is flipped only after branching, so each branch above acted on the old
            // value.
            remoteUser.IsSpeak = !remoteUser.IsSpeak;
            JSONSRemote jSONSRemote = new JSONSRemote();
            jSONSRemote.Code = CODE.Chat;
            jSONSRemote.Nickname = _localUser.Nickname;
            // This assignment replaces the Chat code set two lines earlier, so the broadcast
            // carries the start or stop code.
            jSONSRemote.Code = code;
            jSONSRemote.RemoteAnyChatId = remoteUser.AnyChatId;
            ZalreVia.SendTextMessageToAll(jSONSRemote.GetJson());
        }
        #endregion

        #region IsVisitorOperator
        /// <summary>
        /// When the session is a visitor, shows a message box that closes itself after 3000 ms and
        /// returns true. Every caller in this file returns at once on true.
        /// </summary>
        public bool IsVisitorOperator()
        {
            if (_userState.IsVisitor)
            {
                PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "游客模式只能观看哦！", "提示", 0, 0, 3000);
                return true;
            }
            return false;
        }
        #endregion

        #region  MoveToBehindLocation
        /// <summary>
        /// Moves a user so they sit directly behind the run of raised-hand or operator users that
        /// follows them. For example, with [A, B(raised), C(operator), D] and moveUser A, the scan
        /// picks C, A is removed and reinserted at index 2, and the list becomes [B, C, A, D].
        /// </summary>
        private void MoveToBehindLocation(RemoteUser moveUser)
        {
            //显示坐席的位置
            int sourceIndex = _displayRemoteUserList.IndexOf(moveUser);

            //找到举手的位置
            RemoteUser lastRemoteUser = null;
            // The scan stops at the first user who is neither raised nor an operator. If the user
            // immediately after moveUser is such a user, lastRemoteUser stays null and nothing
            // moves.
            for (int i = sourceIndex + 1; i < _displayRemoteUserList.Count; i++)
            {
                if (!_displayRemoteUserList[i].IsRaiseHands && !_displayRemoteUserList[i].IsOperator)
                    break;
                lastRemoteUser = _displayRemoteUserList[i];
            }
            if (lastRemoteUser == null)
                return;

            int targetIndex = _displayRemoteUserList.IndexOf(lastRemoteUser);
            // The user is removed and reinserted at the last user's index, directly behind it.
            // Add is used when that index is past the end.
            _displayRemoteUserList.Remove(moveUser);
            // When lastRemoteUser was the final element, for example [A, B(raised), C(raised)],
            // targetIndex 2 equals the count after removal, so A is appended and the list becomes
            // [B, C, A].
            if (targetIndex == _displayRemoteUserList.Count)
                _displayRemoteUserList.Add(moveUser);
            else
                _displayRemoteUserList.Insert(targetIndex, moveUser);

            /** 将被动切换窗口移到第一个非显示队列中 */
            _notActiveRemoteUserList.Remove(moveUser);
            // The index is taken after moveUser is removed, and +1 places moveUser right after
            // lastRemoteUser. If lastRemoteUser is not in this list, IndexOf gives -1 and moveUser
            // goes to index 0.
            targetIndex = _notActiveRemoteUserList.IndexOf(lastRemoteUser) + 1;
            if (targetIndex == _notActiveRemoteUserList.Count)
                _notActiveRemoteUserList.Add(moveUser);
            else
                _notActiveRemoteUserList.Insert(targetIndex, moveUser);

            // The tiles are repositioned starting from the moved user's former index, the first
            // slot whose occupant changed.
            MoveDisplayRemoteVideo(sourceIndex);
        }
        #endregion

        #region 远程取消举手click
        /// <summary>
        /// Acts only while the user's hand is raised. It clears the flag and the label, then sends
        /// CancelRaiseHands only to that user. A non-operator is then moved behind the last
        /// raised-hand or operator user, while an operator keeps their place.
        /// </summary>
        private void raiseHandsClick(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
                return;
            Label lb = (Label)sender;
            RemoteUser remotUser = (RemoteUser)lb.Tag;
            if (!remotUser.IsRaiseHands)
                return;
            remotUser.IsRaiseHands = false;
            remotUser.RaiseHands.Visible = false;

            JSONPacket packet = new JSONPacket();
            packet.Code = CODE.CancelRaiseHands;
            packet.Nickname = _localUser.Nickname;
            ZalreVia.SendTextMessage(remotUser.AnyChatId, packet.GetJson());
            if (remotUser.IsOperator)
                return;
            /** 将位置移到最后一个举手或操作者的后面 */
            MoveToBehindLocation(remotUser);
        }
        #endregion

        #region 远程举手鼠标移入事件
        /// <summary>
        /// While a hand is raised, hovering stops the twinkle by clearing CanTwinkle and relabels
        /// the badge "取消" so it reads as a cancel button.
        /// </summary>
        private void raiseHands_MouseEnter(object sender, EventArgs e)
        {
            Label lb = (Label)sender;
            RemoteUser remotUser = (RemoteUser)lb.Tag;
            if (!remotUser.IsRaiseHands)
                return;
            _userState.CanTwinkle = false;
            remotUser.RaiseHands.Text = "取消";
        }
        #endregion

        #region 远程举手鼠标移出事件
        /// <summary>
        /// Reverses the hover state: twinkling is allowed again and the badge text goes back to
        /// "举手". Nothing changes if the hand is no longer raised.
        /// </summary>
        private void raiseHands_MouseLeave(object sender, EventArgs e)
        {
            Label lb = (Label)sender;
            RemoteUser remotUser = (RemoteUser)lb.Tag;
            if (!remotUser.IsRaiseHands)
                return;
            _userState.CanTwinkle = true;
            remotUser.RaiseHands.Text = "举手";
        }
        #endregion

        #region 从头像图片显示Panel中得到用户头像
        /// <summary>
        /// Linear search of _userHeadImageList by AnyChatId. It returns the first match's panel
        /// background image, or null when no entry matches.
        /// </summary>
        private Image GetUserHeadImage(int anyChatId)
        {
            foreach (UserHeadImage userHeadImage in _userHeadImageList)
            {
                if (userHeadImage.AnyChatId == anyChatId)
                    return userHeadImage.HeadImage.BackgroundImage;
            }
            return null;
        }
        #endregion
        #region  远程视频
        /// <summary>
        /// Toggles a tile's head video. Turning it off stops the stream and puts the stored head
        /// image back as the panel background. Turning it on clears the background first, then
        /// starts StudentHead video into the tile's own HeadVideo panel with no label and not
        /// enlarged.
        /// </summary>
        private void remoteOpenVideoClick(object sender, EventArgs e)
        {
            Label lb = (Label)sender;
            RemoteUser remoteUser = (RemoteUser)lb.Tag;
            if (remoteUser.IsVideo)
            {
                remoteUser.IsVideo = false;
                lb.Image = Resources.Video_NoSelecte;
                EndRemoteVideo(remoteUser, VideoType.StudentHead);
                remoteUser.HeadVideo.BackgroundImage = GetUserHeadImage(remoteUser.AnyChatId);
            }
            else
            {
                remoteUser.IsVideo = true;
                lb.Image = Resources.Video_Selected;
                remoteUser.HeadVideo.BackgroundImage = null;
                StartRemoteVideo(remoteUser, VideoType.StudentHead, null, remoteUser.HeadVideo, false);
            }
        }
        #endregion


        #region 远程两个窗口切换
        /// <summary>
        /// Swaps a double-clicked tile user with _activeStudentUser. The promoted user gets the
        /// head panel, the desk panel and audio, while the demoted user becomes a tile with its
        /// head video restarted. The layout entry, the list slots and the tile controls are then
        /// exchanged, and the start/stop speak change is broadcast. It returns whether either large
        /// panel was enlarged.
        /// </summary>
        private bool DoubleClickBottomHeadVideo(RemoteUser remoteUser)
        {
            // Both heights are read before SwitchPanelLocation changes the layout. A panel whose
            // height has reached STANDARDHEIGHT counts as enlarged.
            bool isTeacherVideo = _pnlRemoteHead.Height >= STANDARDHEIGHT;
            bool isStudentDeskVideo = pnlRemoteDesk.Height >= STANDARDHEIGHT;

            /** 改变队列 */
            int sourceIndex = _displayRemoteUserList.IndexOf(remoteUser);
            // The list is reordered only when the clicked user is not last and the next user is
            // raised or an operator. For example, [A, B(raised), C] with A clicked becomes [B, C,
            // A], and in the not-active list A goes right after C.
            if (sourceIndex < _displayRemoteUserList.Count - 1)
            {
                if (_displayRemoteUserList[sourceIndex + 1].IsRaiseHands ||
                    _displayRemoteUserList[sourceIndex + 1].IsOperator)
                {
                    // The former last user is captured before Add, because afterwards the clicked
                    // user is last.
                    RemoteUser lastRemoteUser = _displayRemoteUserList[_displayRemoteUserList.Count - 1];
                    _displayRemoteUserList.Remove(remoteUser);
                    _displayRemoteUserList.Add(remoteUser);

                    /** 将外部移动的窗口的前一个窗口移到之前moveUser的后面 */
                    _notActiveRemoteUserList.Remove(remoteUser);
                    int targetIndex = _notActiveRemoteUserList.IndexOf(lastRemoteUser) + 1;
                    if (targetIndex == _notActiveRemoteUserList.Count)
                        _notActiveRemoteUserList.Add(remoteUser);
                    else
                        _notActiveRemoteUserList.Insert(targetIndex, remoteUser);

                    // Index 0 repositions every displayed tile, since the move can shift all of
                    // them.
                    MoveDisplayRemoteVideo(0);
                }
            }

            SwitchPanelLocation(_pnlRemoteHead, remoteUser.HeadVideo);
            /** 结束所有远程视频 */
            EndRemoteVideo(_activeStudentUser, VideoType.StudentDesk);
            EndRemoteVideo(_activeStudentUser, VideoType.StudentHead);
            if (_activeStudentUser.IsSpeak) // 结束当前学员语音
            {
                ZalreVia.EndAudio(_activeStudentUser.AnyChatId);
                _activeStudentUser.IsSpeak = !_activeStudentUser.IsSpeak;
            }
            StartRemoteVideo(_activeStudentUser, VideoType.StudentHead, null, _pnlRemoteHead, false); // 开启被动切换坐标

            // isStudentDeskVideo is passed through so the desk panel keeps its enlarged or normal
            // state for the new user.
            StartRemoteVideo(remoteUser, VideoType.StudentDesk, lbRemoteDesk, pnlRemoteDesk, isStudentDeskVideo); // 开启视频

            // If the promoted user's head video was already running, it only needs repositioning.
            // Otherwise the background is cleared and the video is started with the head label and
            // the teacher-panel enlarged flag.
            if (remoteUser.IsVideo)
            {
                RefreshRemoteVideoPos(remoteUser, VideoType.StudentHead, remoteUser.HeadVideo);
                lbRemoteHead.Text = remoteUser.Nickname + "（头像）";
            }
            else
            {
                remoteUser.HeadVideo.BackgroundImage = null;
                StartRemoteVideo(remoteUser, VideoType.StudentHead, lbRemoteHead, remoteUser.HeadVideo, isTeacherVideo);
            }
            if (!remoteUser.IsSpeak) // 开启当前学员语音
            {
                ZalreVia.StartAudio(remoteUser.AnyChatId);
                remoteUser.IsSpeak = !remoteUser.IsSpeak;
            }

            /** 修改对象关系：
             *  1、首先将用户全屏头像窗口用户关系赋予双击头像窗口控件（大的 —— 小的）
             *  2、然后将用户全屏头像窗口用户关系赋予双击头像窗口用户（大的 —— 小的）
             *  3、最后将双击的用户关系赋予20度全屏头像窗口的用户关系（大的 —— 小的）
             */
            ControlLayout controlLayout = _controlSourceLayoutList[_pnlRemoteHead];
            // The layout entry is re-keyed from the old head panel to the promoted user's panel,
            // so the stored layout follows the main head role and not the control.
            _controlSourceLayoutList.Remove(_pnlRemoteHead);
            _controlSourceLayoutList.Add(remoteUser.HeadVideo, controlLayout);
            _pnlRemoteHead = remoteUser.HeadVideo;
            // When the head panel was the enlarged one, MainPanel must point at the new control,
            // or it would keep the panel that is now a tile.
            if (isTeacherVideo)
                _userState.MainPanel = _pnlRemoteHead;

            // Both indexes are read before the swap. The demoted user is written into exactly
            // these slots below.
            int activeIndex = _displayRemoteUserList.IndexOf(remoteUser);
            int notActiveIndex = _notActiveRemoteUserList.IndexOf(remoteUser);

            // 设置功能在移动前的状态
            remoteUser.NicknameDis.Visible = false;
            remoteUser.OpenVideo.Visible = false;
            remoteUser.OpenSpeak.Visible = false;
            remoteUser.Operator.Visible = false;
            remoteUser.RaiseHands.Visible = false;
            // The promoted user's raised-hand state is cleared, so it does not carry over into the
            // main panel.
            remoteUser.OpenVideo.Image = Resources.Video_Selected;
            remoteUser.RaiseHands.Text = string.Empty;
            remoteUser.IsRaiseHands = false;

            // 设置功能在移动后的状态
            _activeStudentUser.NicknameDis.Visible = true;
            // The demoted user's tile labels are made visible and styled with white text on the
            // same background color, and the nickname is placed at (5, 2).
            _activeStudentUser.NicknameDis.ForeColor = Color.White;
            _activeStudentUser.NicknameDis.BackColor = Color.FromArgb(0, 160, 233);
            _activeStudentUser.NicknameDis.Location = new Point(5, 2);


            _activeStudentUser.OpenVideo.Visible = true;
            _activeStudentUser.OpenVideo.ForeColor = Color.White;
            _activeStudentUser.OpenVideo.BackColor = Color.FromArgb(0, 160, 233);

            _activeStudentUser.OpenSpeak.Visible = true;
            _activeStudentUser.OpenSpeak.ForeColor = Color.White;
            _activeStudentUser.OpenSpeak.BackColor = Color.FromArgb(0, 160, 233);
            _activeStudentUser.OpenSpeak.Image = Resources.Video_NoSelecte;

            _activeStudentUser.Operator.ForeColor = Color.White;
            _activeStudentUser.Operator.BackColor = Color.FromArgb(0, 160, 233);

            // Operator handlers are removed and re-added each time a user is demoted to a tile, so
            // a user swapped out repeatedly keeps a single subscription.
            _activeStudentUser.Operator.MouseClick -= new System.Windows.Forms.MouseEventHandler(this.Operator_MouseClick);
            _activeStudentUser.Operator.MouseEnter -= new System.EventHandler(this.Operator_MouseEnter);
            _activeStudentUser.Operator.MouseLeave -= new System.EventHandler(this.Operator_MouseLeave);
            _activeStudentUser.Operator.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Operator_MouseClick);
            _activeStudentUser.Operator.MouseEnter += new System.EventHandler(this.Operator_MouseEnter);
            _activeStudentUser.Operator.MouseLeave += new System.EventHandler(this.Operator_MouseLeave);

            _activeStudentUser.RaiseHands.ForeColor = Color.White;
            _activeStudentUser.RaiseHands.BackColor = Color.FromArgb(0, 160, 233);
            // The raise-hand badge is given a fixed 34 by 21 size for the tile.
            _activeStudentUser.RaiseHands.Size = new System.Drawing.Size(34, 21);


            /** 交换两个用户关系 (移动+事件) */
            RemoteUser remoteUserTemp = _activeStudentUser;
            // After this swap, the local remoteUser refers to the demoted user and
            // _activeStudentUser to the promoted one.
            _activeStudentUser = remoteUser;
            remoteUser = remoteUserTemp;

            // The demoted user takes the promoted user's former positions in both lists.
            _displayRemoteUserList[activeIndex] = remoteUser;
            _notActiveRemoteUserList[notActiveIndex] = remoteUser;

            JSONSRemote jSON;
            /** 通知其他人：原有用户关闭语音，请求用户开启语音 */
            jSON = new JSONSRemote()
            {
                Nickname = _localUser.Nickname,
                Code = CODE.StartStudentSpeak,
                RemoteAnyChatId = _activeStudentUser.AnyChatId
            };
            // Start for the new active student is sent before stop for the former one.
            ZalreVia.SendTextMessageToAll(jSON.GetJson());

            jSON = new JSONSRemote()
            {
                Nickname = _localUser.Nickname,
                Code = CODE.StopStudentSpeak,
                RemoteAnyChatId = remoteUser.AnyChatId
            };
            ZalreVia.SendTextMessageToAll(jSON.GetJson());
            
            // True when the teacher head panel was enlarged, otherwise the desk panel's enlarged
            // state.
            if (isTeacherVideo)
                return true;
            return isStudentDeskVideo;
        }
        #endregion

        #region  EndRemoteAllHeadVideoAndAudio

        /// <summary>
        /// For every displayed user, stops head video if IsVideo is set and audio if IsSpeak is
        /// set. The flags themselves are left unchanged.
        /// </summary>
        private void EndRemoteAllHeadVideoAndAudio()
        {
            foreach (RemoteUser remoteUser in _displayRemoteUserList)
            {
                if (remoteUser.IsVideo)
                    EndRemoteVideo(remoteUser, VideoType.StudentHead);
                if (remoteUser.IsSpeak)
                    ZalreVia.EndAudio(remoteUser.AnyChatId);
            }
        }
        #endregion

        #region ReleaseAnyChat
        /// <summary>
        /// Logs out of AnyChat before releasing the SDK.
        /// </summary>
        public void ReleaseAnyChat()
        {
            AnyChatCoreSDK.Logout();
            AnyChatCoreSDK.Release();
        }
        #endregion

        #region TeacherEndVideoAndAudio
        /// <summary>
        /// Ends the active student's head video, desk video and audio, then clears the reference so
        /// a later call skips this block. Finally it stops every displayed tile's video and audio.
        /// </summary>
        private void TeacherEndVideoAndAudio()
        {
            if (_activeStudentUser != null)
            {
                EndRemoteVideo(_activeStudentUser, VideoType.StudentHead);
                EndRemoteVideo(_activeStudentUser, VideoType.StudentDesk);
                ZalreVia.EndAudio(_activeStudentUser.AnyChatId);
                _activeStudentUser = null;
            }
            EndRemoteAllHeadVideoAndAudio();
        }
        #endregion

        #region StudentEndVideoAndAudio
        /// <summary>
        /// Student-side teardown. With no student present, only the teacher head video is ended,
        /// and only if it was started. With a student, that student's video of their recorded type
        /// and their audio are ended. The teacher desk video, the teacher audio and each listed
        /// speaker are ended after that. The object is nulled so a second call does nothing.
        /// </summary>
        private void StudentEndVideoAndAudio()
        {
            int studentAnyChatId = 0;
            if (_teacherAndStudentUser != null)
            {
                // 关闭远程视频
                if (_teacherAndStudentUser.Student == null) // 没有学生只能关闭讲师视频
                {
                    if (_teacherAndStudentUser.TeacherStartHeadVideo)
                        EndRemoteVideo(_teacherAndStudentUser.Teacher, VideoType.TeacherHead);
                }
                else // 有学生关闭学生相关视频
                {
                    EndRemoteVideo(_teacherAndStudentUser.Student, _teacherAndStudentUser.StudentVideoType);
                    ZalreVia.EndAudio(_teacherAndStudentUser.Student.AnyChatId);
                    //远程视频的情况只能判断一个学生
                    studentAnyChatId = _teacherAndStudentUser.Student.AnyChatId;
                }

                if (_teacherAndStudentUser.TeacherStartDeskVideo)
                    EndRemoteVideo(_teacherAndStudentUser.Teacher, VideoType.TeacherDesk);
                //说话的情况可以判断多个讲师
                ZalreVia.EndAudio(_teacherAndStudentUser.Teacher.AnyChatId);
                // The student whose audio was already ended is skipped. For example, if the
                // student is 7 and SpeakStudentList is [7, 9], only 9 is ended here. With no
                // student, studentAnyChatId stays 0, so every listed id other than 0 is ended.
                foreach (int remoteAnyChatId in _teacherAndStudentUser.SpeakStudentList)
                {
                    if (remoteAnyChatId != studentAnyChatId)
                        ZalreVia.EndAudio(remoteAnyChatId);
                }

                _teacherAndStudentUser = null;
            }
        }
        #endregion

        #region LeaveRoom
        /** 离开房间 */
        private void LeaveRoom()
        {
            // Reports leaving the room to the web service with UserOnRoomId. Any exception is
            // discarded. FormClosed runs it on its own thread.
            try
            {
                MyWebService ws = new MyWebService();
                ws.LeaveRoom(0, _teacherCourse.UserOnRoomId);
            }
            catch(Exception )
            {
               
            }
        }
        #endregion

        #region 课堂窗口关闭事件
        /// <summary>
        /// Any login type other than Normal takes a short path: whiteboard disconnect, then AnyChat
        /// LeaveRoom, Logout and Release, returning before player, heartbeat or stream teardown.
        /// The normal path stops the player, download and heartbeat, then role-specific remote
        /// streams and local audio and video. After that it disconnects the whiteboard and runs the
        /// same AnyChat sequence.
        /// </summary>
        private void Classroom_FormClosed(object sender, FormClosedEventArgs e)
        {
            #region //游客处理
            if (_userState.LoginType != LoginType.Normal)
            {
                //与白板断开连接
                whiteBoardConnector1.Disconnect();
                AnyChatCoreSDK.LeaveRoom(_teacherCourse.RoomId);
                AnyChatCoreSDK.Logout();
                AnyChatCoreSDK.Release();
                return;
            }
            #endregion


            #region //视频系关闭与释放

            //关闭声卡
            if (isPlaying)
            {
                // The frame, duration and position callbacks are set to IntPtr.Zero before
                // FfplayQuit. The 500 ms sleep follows the quit before teardown continues.
                JCPlayer.SetFrameCallback(IntPtr.Zero);
                JCPlayer.SetVideoDuartionCallback(IntPtr.Zero);
                JCPlayer.SetgetVideoPositionCallback(IntPtr.Zero);
                JCPlayer.FfplayQuit();
                isPlaying = false;                
                Thread.Sleep(500);
            }

            if (downVideo != null)
            {
                downVideo.ThreadAbort();
            }
            _heartbeat.Enabled = false;
            _heartbeat.Dispose();


            // Administrative selects the teacher teardown. Every other user takes the student
            // teardown.
            if (_userState.Administrative) // 讲师处理
                TeacherEndVideoAndAudio();
            else
                StudentEndVideoAndAudio();

            ZalreVia.EndAudio(-1); // 结束本地音频
            EndLocalVideo();// 结束本地视频
            #endregion

            //与白板断开连接
            whiteBoardConnector1.Disconnect();

            // Remote and local streams were ended above while still in the room. Leaving, logging
            // out and releasing come last, in that order.
            AnyChatCoreSDK.LeaveRoom(_teacherCourse.RoomId);
            AnyChatCoreSDK.Logout();
            AnyChatCoreSDK.Release();
            if (!isClassOver)
            {
                // The server call runs on a new thread, so closing does not wait for it. It is
                // skipped once isClassOver is set.
                Thread leaveRoomThd = new Thread(new ThreadStart(LeaveRoom));
                leaveRoomThd.Start();
            }
            //强制关闭提示框

            if(_classOverRemind!=null)
            {
                _classOverRemind.Enabled = false;
                _classOverRemind.Dispose();
            }
            SystemSetting.ReleaseD3D();

        }
        #endregion

        #region// 切换单个用户到最顶部
        /// <summary>
        /// Takes the last user of the source and target lists. The outgoing user's head video is
        /// stopped, the user is set to not-displayed and removed from the display list. With
        /// SourceCount above 1, the incoming user is inserted at SourceStartIndex and the tiles
        /// after it shift by one from SourceStartIndex + 1. Otherwise the incoming user is appended
        /// at the end. Their head video is restarted if it was on.
        /// </summary>
        private void SwitchSingleUserToFront(SwitchUser switchUser)
        {
            /** 切换前最后一位用户移动到最开始位置（被动切换用户克隆的需要移到开始位置） */
            RemoteUser sourceRemoteUser = switchUser.SourceList[switchUser.SourceList.Count - 1];
            RemoteUser targetRemoteUser = switchUser.TargetList[switchUser.TargetList.Count - 1];

            if (sourceRemoteUser.IsVideo)
                EndRemoteVideo(sourceRemoteUser, VideoType.StudentHead);
            SetRemoteNotDisplayState(sourceRemoteUser);             // 将移动出去的窗口显示状态设置为非显示
            _displayRemoteUserList.Remove(sourceRemoteUser);            // 将切换门外的用户移出队列

            if (switchUser.SourceCount > 1)	// 此时存在有举手者，讲师在下一位
            {
                SetRemoteBehindLocation(targetRemoteUser, switchUser.SourceStartIndex);    // 将移动到最顶上的用户添加到底端
                _displayRemoteUserList.Insert(switchUser.SourceStartIndex, targetRemoteUser);
                MoveDisplayRemoteVideo(switchUser.SourceStartIndex + 1);        // 将移动的前一位到后一位的用户之间用户向上平移一个坐标
            }
            else // 此时无举手者，讲师移动到了头部
            {
                SetRemoteBehindLocation(targetRemoteUser, _displayRemoteUserList.Count);	// 将移动到到头部用户添加到底端
                _displayRemoteUserList.Add(targetRemoteUser);
            }
            if (targetRemoteUser.IsVideo)
                StartRemoteVideo(targetRemoteUser, VideoType.StudentHead, null, targetRemoteUser.HeadVideo, false);
        }
        #endregion

        #region// 切换单个用户到最底部
        // 切换单个用户到最底部
        private void SwitchSingleUserToBehind(SwitchUser switchUser)
        {
            // Mirror of SwitchSingleUserToFront, using the first element of each list. The
            // incoming user is always appended and placed at the current count. Tiles from
            // SourceStartIndex shift only when SourceCount is above 1.
            RemoteUser sourceRemoteUser = switchUser.SourceList[0];
            RemoteUser targetRemoteUser = switchUser.TargetList[0];
            if (sourceRemoteUser.IsVideo)
                EndRemoteVideo(sourceRemoteUser, VideoType.StudentHead);
            SetRemoteNotDisplayState(sourceRemoteUser);             // 将移动出去的窗口显示状态设置为非显示
                                                                    // 因为此时至少有两个队列中的元素，最后一位移动而另外的一位平移
            _displayRemoteUserList.Remove(sourceRemoteUser);

            if (switchUser.SourceCount > 1)	// 此时存在有举手者，讲师在下一位,下一位平移
                MoveDisplayRemoteVideo(switchUser.SourceStartIndex);
            SetRemoteBehindLocation(targetRemoteUser, _displayRemoteUserList.Count);	// 将移动到到头部用户添加到底端
            if (targetRemoteUser.IsVideo)
                StartRemoteVideo(targetRemoteUser, VideoType.StudentHead, null, targetRemoteUser.HeadVideo, false);
            _displayRemoteUserList.Add(targetRemoteUser);
        }
        #endregion

        #region// 设置上一次按钮的状态
        // 设置上一次按钮的状态
        private void SetPriorButtonState(int surplusReplenishCount)
        {
            btnNextOneVideo.Visible = true;
            btnNextBatchVideo.Visible = true;
            if (surplusReplenishCount == 0)
            {
                btnPriorOneVideo.Visible = false;
                btnPriorBatchVideo.Visible = false;
            }
        }
        #endregion

        #region// 设置下一次按钮的状态
        // 设置下一次按钮的状态
        private void SetNextButtonState(int surplusReplenishCount)
        {
            btnPriorOneVideo.Visible = true;
            btnPriorBatchVideo.Visible = true;
            if (surplusReplenishCount == 0)
            {
                btnNextOneVideo.Visible = false;
                btnNextBatchVideo.Visible = false;
            }
        }
        #endregion

        #region 调试显示坐席的次序
        /// <summary>
        /// Builds a comma-separated list of displayed nicknames, a CRLF, then the not-active
        /// nicknames. For example, display [A, B] and not-active [C] give "A, B\r\nC".
        /// </summary>
        private void DisplayOrder()
        {
            string msg = string.Empty;
            foreach (RemoteUser remoteUser in _displayRemoteUserList)
            {
                if (string.IsNullOrEmpty(msg))
                    msg = msg + remoteUser.Nickname;
                else
                    msg = msg + ", " + remoteUser.Nickname;
            }
            string notMsg = string.Empty;
            foreach (RemoteUser remoteUser in _notActiveRemoteUserList)
            {
                if (string.IsNullOrEmpty(notMsg))
                    notMsg = notMsg + remoteUser.Nickname;
                else
                    notMsg = notMsg + ", " + remoteUser.Nickname;
            }

            msg += "\r\n";
            msg += notMsg;
        }
        #endregion

        /// <summary>
        /// Compares by reference against the values in CoursewareImageList. It returns false when
        /// the image is still present and true otherwise, including for null when no null value is
        /// stored.
        /// </summary>
        private bool CoursewareAlreadyDelete(CoursewareImage coursewareImage)
        {
            foreach (CoursewareImage image in _userState.CoursewareImageList.Values)
            {
                if (coursewareImage == image)
                    return false;
            }
            return true;
        }
        #region 选择课件或视频
        /// <summary>
        /// Opens FrmSelectLecture modally with the current courseware and video lists, and always
        /// assigns all three out values. OK removes the deleted ids from CoursewareImageList and
        /// returns the chosen courseware with mode 1. Yes returns the chosen video with mode 2. Any
        /// other result returns mode -1 and false.
        /// </summary>
        private bool ChooseCourseware(out int coursewareId, out List<int> deleteCoursewareIdList, out int isChooseCouseware)
        {
            FrmSelectLecture frmSelectLecture = new FrmSelectLecture();
            frmSelectLecture.ShowInTaskbar = false;
            frmSelectLecture.getTeacherCourseIdAndCoursewareImageListAndIsStudent(_teacherCourse.TeacherCourseId, _userState.CoursewareImageList, _userState.Administrative);
            frmSelectLecture.ShowCoursewareList(_userState.CoursewareImageList);
            frmSelectLecture.getCoursewareVideoList(_userState.CoursewareVideoList);
            frmSelectLecture.ShowVideoList(_userState.CoursewareVideoList);

            DialogResult dResult = frmSelectLecture.ShowDialog();
            if (dResult == DialogResult.OK)
            {   
                //删除课件
                deleteCoursewareIdList = frmSelectLecture.GetDeleteCoursewareIdList();
                if (deleteCoursewareIdList.Count > 0)
                {
                    foreach (int deleteCoursewareId in deleteCoursewareIdList)
                        _userState.CoursewareImageList.Remove(deleteCoursewareId);
                    // When the synchronised courseware has no pages left, the panel shows
                    // Video_NotPPT. Both courseware references and CanPPT are cleared, and the
                    // page and push buttons are hidden.
                    if (_userState.SynchronousCoursewareImage.ImageFilePathList.Count == 0)
                    {
                        pnlPPT.BackgroundImage = Resources.Video_NotPPT;
                        _userState.SynchronousCoursewareImage = null;
                        _userState.OwnCoursewareImage = null;
                        _userState.CanPPT = false;
                        btnPriorPPT.Visible = false;
                        btnNextPPT.Visible = false;
                        btnPushBoard.Visible = false;
                    }
                    else if (dResult != DialogResult.OK)
                    {
                        CoursewareImage firstCourseware = GetFirstCourseware();
                        if (_userState.CanControl && CoursewareAlreadyDelete(_userState.SynchronousCoursewareImage))
                        {
                            coursewareId = firstCourseware.CoursewareId;
                            isChooseCouseware = 1;
                            return true;
                        }
                        else
                        {
                            if (!_userState.IsSynchronous)
                            {
                                if (CoursewareAlreadyDelete(_userState.OwnCoursewareImage))
                                {
                                    if (CoursewareAlreadyDelete(_userState.SynchronousCoursewareImage))
                                        _userState.OwnCoursewareImage = firstCourseware;
                                    else
                                        _userState.OwnCoursewareImage = _userState.SynchronousCoursewareImage;
                                    _userState.OwnCoursewareImageIndex = 0;
                                    pnlPPT.BackgroundImage = Image.FromFile(_userState.OwnCoursewareImage.ImageFilePathList[0]);
                                    btnPriorPPT.Visible = false;
                                    if (_userState.OwnCoursewareImage.ImageFilePathList.Count > 1)
                                        btnNextPPT.Visible = true;
                                    else
                                        btnNextPPT.Visible = false;
                                }
                            }
                        }
                    }
                }

                // deleteCoursewareIdList was already assigned at the start of the OK branch, so
                // only the chosen id and mode are set here.
                coursewareId = frmSelectLecture.GetChooseCoursewareId();
                isChooseCouseware = 1;
                return dResult == DialogResult.OK;
            }
            else if (dResult == DialogResult.Yes) //视频Yes标志  
            {
                // Yes from the dialog marks a video choice, so the video id is returned in
                // coursewareId and mode 2 tells the caller to treat it as a video.
                coursewareId = frmSelectLecture.GetChooseVideoId();
                deleteCoursewareIdList = frmSelectLecture.GetDeleteCoursewareIdList();
                isChooseCouseware = 2;
                return true;
            }
            else
            {
                coursewareId = frmSelectLecture.GetChooseCoursewareId();
                deleteCoursewareIdList = frmSelectLecture.GetDeleteCoursewareIdList();
                isChooseCouseware = -1;
                return false;
            }
        }
        #endregion

        #region 设置课件刷新状态
        /** 设置课件刷新状态 */
        private void SetCoursewareRefreshState(int coursewareId, List<int> deleteCoursewareIdList)
        {
            JSONRefreshCourseware jSON = new JSONRefreshCourseware();
            jSON.Code = CODE.RefreshCourseware;
            jSON.Nickname = _localUser.Nickname;
            jSON.ChooseCoursewareId = coursewareId;
            jSON.DeleteCoursewareIdList = deleteCoursewareIdList;
            ZalreVia.SendTextMessageToAll(jSON.GetJson());
        }
        #endregion

        #region 设置播放视频命令
        /// <summary>
        /// For every head-image entry except the local user, calls TransBufferEx with a null,
        /// zero-length buffer and result passed by ref. Only after all of those calls does it
        /// broadcast PlayVideo with the chosen video id.
        /// </summary>
        private void SetPlayVideo(int videoId)
        {
            int result = 1;
            foreach (UserHeadImage headImage in _userHeadImageList)
            {
                if (headImage.AnyChatId != _localUser.AnyChatId)
                    AnyChatCoreSDK.TransBufferEx(headImage.AnyChatId, null, 0, -1, -1, 0, ref result);
            }
            JSONPlayVideo jSON = new JSONPlayVideo();
            jSON.Code = CODE.PlayVideo;
            jSON.Nickname = _localUser.Nickname;
            jSON.ChooseVideoId = videoId;
            ZalreVia.SendTextMessageToAll(jSON.GetJson());
        }
        #endregion

        #region 设置课件删除状态
        /** 设置课件删除状态 */
        private void SetCoursewareDeleteState(List<int> deleteCoursewareIdList)
        {
            JSONDeleteCourseware jSON = new JSONDeleteCourseware();
            jSON.Code = CODE.DeleteCourseware;
            jSON.Nickname = _localUser.Nickname;
            jSON.DeleteCoursewareIdList = deleteCoursewareIdList;
            ZalreVia.SendTextMessageToAll(jSON.GetJson());
        }
        #endregion

        #region 上一张课件图片
        /// <summary>
        /// A controller steps the synchronised page back, shows it and sends it with
        /// SendCoursewareImageData. A user in own mode steps their own page back without sending
        /// anything, and a synchronised non-controller is unaffected. For example, index 1 becomes
        /// 0, which hides the prior button and shows page 0. The index is decremented before the
        /// file load, and any exception is caught and ignored, so a failed load leaves the index
        /// already moved.
        /// </summary>
        private void btnPriorImage_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
                return;
            try
            {
                if (_userState.CanControl)
                {
                    _userState.SynchronousCoursewareImageIndex--;

                    btnNextPPT.Visible = true;
                    if (_userState.SynchronousCoursewareImageIndex == 0)
                        btnPriorPPT.Visible = false;
                    pnlPPT.BackgroundImage = Image.FromFile(_userState.SynchronousCoursewareImage.ImageFilePathList[_userState.SynchronousCoursewareImageIndex]);
                    SendCoursewareImageData();
                }
                else if (!_userState.IsSynchronous)
                {
                    _userState.OwnCoursewareImageIndex--;

                    btnNextPPT.Visible = true;
                    if (_userState.OwnCoursewareImageIndex == 0)
                        btnPriorPPT.Visible = false;
                    pnlPPT.BackgroundImage = Image.FromFile(_userState.OwnCoursewareImage.ImageFilePathList[_userState.OwnCoursewareImageIndex]);
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
