/*
 * Handles the minimized classroom window's own UI. It collapses and restores the window's controls
 * and enlarges the local desk or head video, broadcasting the new layout as JSON when the user has
 * control. Apply-host and apply-speak buttons use their own text as state, chat messages are sent,
 * and the remote head-video strip pages by one user or by a batch. HideFormControl saves six
 * buttons' visibility into _formControlVisibleList, and ShowFormControl reads that dictionary and
 * then sets it to null, so the two calls have to alternate. The panel zoom methods each toggle one
 * side panel, turn off its AutoClose and write the new visibility to _configData. Image browsing
 * loads PNG and JPG files, newest first, into picture boxes taken from a reusable pool, and
 * clicking a box toggles its path in _delectPicList.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ESBasic;
using System.Threading;
using LanriLor.AnyChat;
using LanriLor.Model;
using LanriLor.Utility;
using Newtonsoft.Json;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Net.Sockets;

namespace LanriLor.UI.Common
{
    public partial class FrmMinClassroom
    {
        /// <summary>
        /// 隐藏表单控件
        /// </summary>
        private void HideFormControl()
        {
            #region 保存控件可视状态
            // Only these six buttons have their current visibility saved, because ShowFormControl
            // restores them from this dictionary rather than forcing them visible. The dictionary
            // is rebuilt on every call, so a second call before ShowFormControl would record the
            // already-hidden false values.
            _formControlVisibleList = new Dictionary<Control, bool>();
            _formControlVisibleList.Add(btnSynchronous, btnSynchronous.Visible);
            _formControlVisibleList.Add(btnNotSynchronous, btnNotSynchronous.Visible);
            _formControlVisibleList.Add(btnControl, btnControl.Visible);
            _formControlVisibleList.Add(btnPhotograph, btnPhotograph.Visible);
            _formControlVisibleList.Add(btnClassIsOver, btnClassIsOver.Visible);
            _formControlVisibleList.Add(btnSeeStudentDesk, btnSeeStudentDesk.Visible);
            #endregion
            #region 最小化课堂
            // These labels, picture boxes and buttons are hidden without saving their state.
            // ShowFormControl sets the non-button ones back to true unconditionally.
            pbTime.Visible = false;
            lbTime.Visible = false;
            pbTeacherCourse.Visible = false;
            lbCourseName.Visible = false;
            lbLocalName.Visible = false;
            pbUser.Visible = false;
            lbTeacherName.Visible = false;
            pbEye.Visible = false;
            lbVisitorCount.Visible = false;
            pbEnlarge.Visible = false;
            btnSynchronous.Visible = false;
            btnNotSynchronous.Visible = false;
            btnControl.Visible = false;
            btnPhotograph.Visible = false;
            btnscreencap.Visible = false;
            btnClassIsOver.Visible = false;
            pbLogo.Visible = false;
            #endregion
            //隐藏左、上、下、右四方面板
            if (pnlLeft.Visible)
            {
                // Each zoom method toggles its panel, so it is called only while the panel is
                // visible, which leaves it hidden. Calling it on an already hidden panel would
                // show it instead. For visitor operators the zoom methods return early and the
                // panels stay as they were.
                LeftPanelZoom();
            }
            if (pnlRight.Visible)
            {
                RightPanelZoom();
            }
            if (pnlButtom.Visible)
            {
                ButtomPanelZoom();
            }
            if (pnlTop.Visible)
            {
                TopPanelZoom();
            }
            HideControlPanel();
            label3.Visible = false;
        }

        /// <summary>
        /// 显示课堂的状态
        /// </summary>
        private void ShowFormControl()
        {
            // These come back visible whatever state they were in before HideFormControl ran. The
            // six saved buttons are handled separately below.
            pbTime.Visible = true;
            lbTime.Visible = true;
            pbTeacherCourse.Visible = true;
            lbCourseName.Visible = true;
            lbLocalName.Visible = true;
            pbUser.Visible = true;
            lbTeacherName.Visible = true;
            pbEye.Visible = true;
            lbVisitorCount.Visible = true;
            pbEnlarge.Visible = true;
            btnscreencap.Visible = true;
            pbLogo.Visible = true;
            // Mirrors HideFormControl: only hidden panels are toggled, so every side panel ends up
            // visible.
            if (!pnlLeft.Visible)
            {
                LeftPanelZoom();
            }
            if (!pnlRight.Visible)
            {
                RightPanelZoom();
            }
            if (!pnlButtom.Visible)
            {
                ButtomPanelZoom();
            }
            if (!pnlTop.Visible)
            {
                TopPanelZoom();
            }
            // Puts each saved button back to the visibility recorded by HideFormControl.
            // _formControlVisibleList must be non-null here, so HideFormControl must have run
            // since the last ShowFormControl.
            foreach (KeyValuePair<Control, bool> item in _formControlVisibleList)
            {
                item.Key.Visible = item.Value;
            }
            _formControlVisibleList = null;
            // The player control panel that HideFormControl hid is shown again only while a video
            // is playing.
            if (isPlaying)
            {
                ShowControlPanel();
            }
        }

        /// <summary>
        /// 在本地视频界面中鼠标双击响应事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pnlLocalDesk_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // The guards run in order. Patrol mode shows a message box that closes itself after
            // 3000 ms, while visitors, users who cannot respond, and a panel in enquire state all
            // return silently.
            if (true == _isStartPatrol)//巡场模式下不允许操作
            {
                PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "巡场模式下不允许的操作！", "提示", 0, 0, 3000);
                return;
            }
            if (IsVisitorOperator())
            {
                return;
            }
            if (!_userState.CanResponse)
            {
                return;
            }

            if (IsEnquireStete(pnlLocalDesk))
            {
                return;
            }
            // In synchronous mode only a user who holds control may change the layout; anyone else
            // is blocked before any local change.
            if (!_userState.CanControl && _userState.IsSynchronous)
            {
                return;
            }
            CODE code;
            SourceVideoState state;
            // Capturing the source video state, swapping the panel, switching the video and
            // repositioning are done together under lockObj. GetSourceVideoState is read before
            // SwitchLocation so RefreshVideoPos gets the positions from before the swap.
            lock (lockObj)
            {
                // The administrative branch switches the TeacherDesk video and restores the
                // teacher's prior state. It records and broadcasts the same code,
                // EnlargeTeacherDeskVideo.
                if (_userState.Administrative)
                {
                    state = GetSourceVideoState();
                    SwitchLocation(lbLocalDesk, pnlLocalDesk);
                    RecoveryTeacherPriorState();
                    ZalreVia.SwitchVideo(VideoType.TeacherDesk, true);
                    RefreshVideoPos(state);
                    // The operator code goes into SynchronousOperator or OwnOperator depending on
                    // the mode, so the shared layout and the user's own layout are tracked
                    // separately.
                    if (_userState.IsSynchronous)
                    {
                        _userState.SynchronousOperator = CODE.EnlargeTeacherDeskVideo;
                    }
                    else
                    {
                        _userState.OwnOperator = CODE.EnlargeTeacherDeskVideo;
                    }
                    code = CODE.EnlargeTeacherDeskVideo;
                }
                else
                {
                    // The non-administrative branch switches the StudentDesk video and passes
                    // EnlargeTeacherHeadVideo to RecoveryStudentPriorState. It records
                    // EnlargeOwnDeskVideo locally but broadcasts EnlargeStudentDeskVideo.
                    state = GetSourceVideoState();
                    SwitchLocation(lbLocalDesk, pnlLocalDesk);
                    ZalreVia.SwitchVideo(VideoType.StudentDesk, true);
                    RecoveryStudentPriorState(CODE.EnlargeTeacherHeadVideo);
                    RefreshVideoPos(state);
                    if (_userState.IsSynchronous)
                    {
                        _userState.SynchronousOperator = CODE.EnlargeOwnDeskVideo;
                    }
                    else
                    {
                        _userState.OwnOperator = CODE.EnlargeOwnDeskVideo;
                    }
                    code = CODE.EnlargeStudentDeskVideo;
                }
            }
            // Without control the change stays local. Only a controlling user tells the other
            // clients about the new layout.
            if (!_userState.CanControl)
            {
                return;
            }
            // The packet identifies the sender by AnyChatId and Nickname alongside the enlarge
            // code, and it is sent to all users.
            JSONSRemoteVideo remoteVideo = new JSONSRemoteVideo();
            remoteVideo.Code = code;
            remoteVideo.RemoteAnyChatId = _localUser.AnyChatId;
            remoteVideo.Nickname = _localUser.Nickname;
            ZalreVia.SendTextMessageToAll(remoteVideo.GetJson());
        }

        /// <summary>
        /// 在本地摄像头视频界面中鼠标双击响应事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pnlLocalHead_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Same guard sequence as the desk double-click: patrol mode, visitor, can-respond,
            // enquire state on pnlLocalHead, then synchronous without control.
            if (true == _isStartPatrol)//巡场模式下不允许操作
            {
                PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "巡场模式下不允许的操作！", "提示", 0, 0, 3000);
                return;
            }
            if (IsVisitorOperator())
            {
                return;
            }
            if (!_userState.CanResponse)
            {
                return;
            }

            if (IsEnquireStete(pnlLocalHead))
            {
                return;
            }
            if (!_userState.CanControl && _userState.IsSynchronous)
            {
                return;
            }
            CODE code;
            SourceVideoState state;
            lock (lockObj)
            {
                // Only the administrative branch exists here, so for other users a double-click on
                // the head panel changes nothing after the guards pass.
                if (_userState.Administrative)
                {
                    state = GetSourceVideoState();
                    SwitchLocation(lbLocalHead, pnlLocalHead);
                    RecoveryTeacherPriorState();
                    ZalreVia.SwitchVideo(VideoType.TeacherHead, true);
                    RefreshVideoPos(state);
                    if (_userState.IsSynchronous)
                    {
                        _userState.SynchronousOperator = CODE.EnlargeTeacherHeadVideo;
                    }
                    else
                    {
                        _userState.OwnOperator = CODE.EnlargeTeacherHeadVideo;
                    }
                    code = CODE.EnlargeTeacherHeadVideo;
                    // Unlike the desk handler, the control check and broadcast happen inside the
                    // lock. A user without control returns after the local swap.
                    if (!_userState.CanControl)
                    {
                        return;
                    }
                    JSONSRemoteVideo remoteVideo = new JSONSRemoteVideo();
                    remoteVideo.Code = code;
                    remoteVideo.RemoteAnyChatId = _localUser.AnyChatId;
                    remoteVideo.Nickname = _localUser.Nickname;
                    ZalreVia.SendTextMessageToAll(remoteVideo.GetJson());
                }
            }
        }

        /// <summary>
        /// 申请主讲按钮单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnApplyHost_Click(object sender, EventArgs e)
        {
            // The button's text is its state. "申请主讲" sends ApplyHost to the teacher, "取消申请" sends
            // CancelHost, and "取消主讲" calls CancelControl. Any other text does nothing.
            if (IsVisitorOperator())
            {
                return;
            }
            if (this.btnApplyHost.Text == "申请主讲")
            {
                JSONPacket packet = new JSONPacket();
                packet.Code = CODE.ApplyHost;
                packet.Nickname = _localUser.Nickname;
                // With no teacher/student user information the request is dropped and the button
                // keeps its text, so the user can click again later.
                if(_teacherAndStudentUser==null)
                {
                    return;
                }
                ZalreVia.SendTextMessage(_teacherAndStudentUser.Teacher.AnyChatId, packet.GetJson());
                // Grey text and the cancel icon mark a pending request. The cancel branch below
                // restores the blue (0, 160, 233) and the normal icon.
                this.btnApplyHost.ForeColor = Color.FromArgb(149, 149, 149);
                this.btnApplyHost.Image = global::LanriLor.Properties.Resources.Video_MiniCancelOperator;
                this.btnApplyHost.Text = "取消申请";
            }
            else if (this.btnApplyHost.Text == "取消申请")
            {
                JSONPacket packet = new JSONPacket();
                packet.Code = CODE.CancelHost;
                packet.Nickname = _localUser.Nickname;
                ZalreVia.SendTextMessage(_teacherAndStudentUser.Teacher.AnyChatId, packet.GetJson());
                this.btnApplyHost.ForeColor = Color.FromArgb(0, 160, 233);
                this.btnApplyHost.Image = global::LanriLor.Properties.Resources.Video_MiniOperator;
                this.btnApplyHost.Text = "申请主讲";
            }
            else if (this.btnApplyHost.Text == "取消主讲")//取消主讲：无论是学生还是取得主讲的老师
            {
                CancelControl();
            }
        }

        /// <summary>
        /// 发送聊天单击响应事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSendChat_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            // Input that is empty or only whitespace is cleared and nothing is sent.
            if (this.tbInputBox.Text.Trim() == null || this.tbInputBox.Text.Trim() == "")
            {
                this.tbInputBox.Text = null;
                return;
            }
            JSONChat chat = new JSONChat();
            chat.Code = CODE.Chat;
            chat.Nickname = _localUser.Nickname;
            chat.Message = tbInputBox.Text;
            // The untrimmed text is broadcast to all users. The local echo below uses the trimmed
            // text with the "自己" prefix, because the sender's own message is shown directly rather
            // than received back.
            ZalreVia.SendTextMessageToAll(chat.GetJson());

            //在本地显示聊天
            String strMessage = string.Format("{0}: {1}\r\n", "自己", tbInputBox.Text.Trim());
            this.tbChatBox.AppendText(strMessage);
            this.tbInputBox.Text = null;
        }

        /// <summary>
        /// 申请发言按钮单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnApplySpeak_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            // Uses the same text-driven toggle as btnApplyHost_Click, with ApplyRaiseHands and
            // CancelRaiseHands sent to the teacher. There is no third state, so other texts are
            // ignored.
            if (this.btnApplySpeak.Text == "申请发言")
            {
                JSONPacket packet = new JSONPacket();
                packet.Code = CODE.ApplyRaiseHands;
                packet.Nickname = _localUser.Nickname;
                if (_teacherAndStudentUser == null)
                {
                    return;
                }
                ZalreVia.SendTextMessage(_teacherAndStudentUser.Teacher.AnyChatId, packet.GetJson());
                this.btnApplySpeak.ForeColor = Color.FromArgb(149, 149, 149);
                this.btnApplySpeak.Image = global::LanriLor.Properties.Resources.Video_MiniCancelRaiseHands;
                this.btnApplySpeak.Text = "取消发言";
            }
            else if (this.btnApplySpeak.Text == "取消发言")
            {
                JSONPacket packet = new JSONPacket();
                packet.Code = CODE.CancelRaiseHands;
                packet.Nickname = _localUser.Nickname;
                ZalreVia.SendTextMessage(_teacherAndStudentUser.Teacher.AnyChatId, packet.GetJson());
                this.btnApplySpeak.ForeColor = Color.FromArgb(0, 160, 233);
                this.btnApplySpeak.Image = global::LanriLor.Properties.Resources.Video_MiniRaiseHands;
                this.btnApplySpeak.Text = "申请发言";
            }
        }

        /// <summary>
        /// 切换至图片主菜单
        /// </summary>
        private void SwitchImageBrowse()
        {
            // The video-strip controls are parked on tabVideo and the image-strip controls move
            // onto pnlButtom. Swapping parents means only one set sits in the bottom panel at a
            // time.
            this.pnlHeadList.Parent = tabVideo;
            this.btnCancelRaiseHands.Parent = tabVideo;
            this.btnNextBatchVideo.Parent = tabVideo;
            this.btnNextOneVideo.Parent = tabVideo;
            this.btnPriorBatchVideo.Parent = tabVideo;
            this.btnPriorOneVideo.Parent = tabVideo;
            this.btnVideoBrowse.ForeColor = Color.FromArgb(149, 149, 149);

            this.pnlImageList.Parent = pnlButtom;
            this.btnChooseFolder.Parent = pnlButtom;
            this.btnDeletePic.Parent = pnlButtom;
            this.btnPriorOneImage.Parent = pnlButtom;
            this.btnPriorBatchImage.Parent = pnlButtom;
            this.btnNextOneImage.Parent = pnlButtom;
            this.btnNextBatchImage.Parent = pnlButtom;
            this.btnImageBrowse.ForeColor = Color.FromArgb(0, 160, 233);
            // panel4 is moved to 10 px right of the active tab button's left edge, marking which
            // strip is shown.
            panel4.Left = btnImageBrowse.Left + 10;
        }

        private void btnImageBrowse_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            // Only administrative users can switch the bottom panel to images.
            if (!_userState.Administrative)
            {
                return;
            }
            SwitchImageBrowse();
        }

        private void btnVideoBrowse_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            // Reverse of SwitchImageBrowse: the image controls go back to tabPicture and the video
            // controls return to pnlButtom. There is no administrative check, so any non-visitor
            // can switch back to video.
            this.pnlImageList.Parent = tabPicture;
            this.btnChooseFolder.Parent = tabPicture;
            this.btnDeletePic.Parent = tabPicture;
            this.btnPriorOneImage.Parent = tabPicture;
            this.btnPriorBatchImage.Parent = tabPicture;
            this.btnNextOneImage.Parent = tabPicture;
            this.btnNextBatchImage.Parent = tabPicture;
            this.btnImageBrowse.ForeColor = Color.FromArgb(149, 149, 149);

            this.pnlHeadList.Parent = pnlButtom;
            this.btnCancelRaiseHands.Parent = pnlButtom;
            this.btnPriorOneVideo.Parent = pnlButtom;
            this.btnPriorBatchVideo.Parent = pnlButtom;
            this.btnNextOneVideo.Parent = pnlButtom;
            this.btnNextBatchVideo.Parent = pnlButtom;
            this.btnVideoBrowse.ForeColor = Color.FromArgb(0, 160, 233);
            panel4.Left = btnVideoBrowse.Left + 10;
        }

        private void btnPriorOneVideo_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            // GetFrontSwitchUser returns the displayed users that can leave (SourceList) and the
            // hidden users that can come in (TargetList). An empty SourceList means every shown
            // user is raising hands. An empty TargetList means nothing remains on that side.
            SwitchUser switchUser = GetFrontSwitchUser();
            if (switchUser.SourceList.Count == 0)
            {
                PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "当前显示的用户全都是举手状态，不允许翻页！", "提示", 0, 0, 3000);
                return;
            }
            if (switchUser.TargetList.Count == 0)
            {
                PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "当前已显示所有的用户，不允许翻页！", "提示", 0, 0, 3000);
                return;
            }
            SwitchSingleUserToFront(switchUser);
            // One user was moved, so the prior buttons are set from the remaining count. For
            // example, a TargetCount of 5 passes 4.
            SetPriorButtonState(switchUser.TargetCount - 1);
            DisplayOrder();
        }

        private void btnNextOneVideo_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            SwitchUser switchUser = GetBehindSwitchUser();
            if (switchUser.SourceList.Count == 0)
            {
                PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "当前显示的用户全都是举手状态，不允许翻页！", "提示", 0, 0, 3000);
                return;
            }
            if (switchUser.TargetList.Count == 0)
            {
                PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "当前已显示所有的用户，不允许翻页！", "提示", 0, 0, 3000);
                return;
            }
            // Same flow as the prior-one handler, taking users from the behind side and updating
            // the next buttons.
            SwitchSingleUserToBehind(switchUser);
            SetNextButtonState(switchUser.TargetCount - 1);
            DisplayOrder();
        }

        private void btnPriorBatchVideo_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            SwitchUser switchUser = GetFrontSwitchUser();
            if (switchUser.SourceList.Count == 0)
            {
                PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "当前显示的用户全都是举手状态，不允许翻页！", "提示", 0, 0, 3000);
                return;
            }
            if (switchUser.TargetList.Count == 0)
            {
                PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "当前已显示所有的用户，不允许翻页！", "提示", 0, 0, 3000);
                return;
            }
            // A batch of one reuses the single-user swap. Otherwise each source user's head video
            // is ended, the user is marked not displayed and removed from _displayRemoteUserList.
            if (switchUser.Count == 1)
            {
                SwitchSingleUserToFront(switchUser);
            }
            else
            {
                foreach (RemoteUser user in switchUser.SourceList)
                {
                    if (user.IsVideo)
                    {
                        EndRemoteVideo(user, VideoType.StudentHead);
                    }
                    SetRemoteNotDisplayState(user);
                    _displayRemoteUserList.Remove(user);
                }
                // If the whole batch came from the source, the targets are appended from the new
                // end of the list and each user's video starts as it is placed. Otherwise they are
                // inserted at SourceStartIndex. For example, a start of 2 with 3 targets inserts
                // at 2, 3 and 4, then MoveDisplayRemoteVideo(5) shifts the users after the block.
                // Their videos start only after every target is in place.
                if (switchUser.SourceCount == switchUser.Count)
                {
                    int index = _displayRemoteUserList.Count;
                    foreach (RemoteUser user in switchUser.TargetList)
                    {
                        SetRemoteBehindLocation(user, index);
                        _displayRemoteUserList.Add(user);
                        if (user.IsVideo)
                        {
                            StartRemoteVideo(user, VideoType.StudentHead, null, user.HeadVideo, false);
                        }
                        index++;
                    }
                }
                else
                {
                    int index = switchUser.SourceStartIndex;
                    foreach (RemoteUser user in switchUser.TargetList)
                    {
                        SetRemoteBehindLocation(user, index);
                        _displayRemoteUserList.Insert(index, user);
                        index++;
                    }
                    MoveDisplayRemoteVideo(index);
                    foreach (RemoteUser user in switchUser.TargetList)
                    {
                        if (user.IsVideo)
                        {
                            StartRemoteVideo(user, VideoType.StudentHead, null, user.HeadVideo, false);
                        }
                    }
                }
            }
            // The prior buttons get the count left after moving a full batch, TargetCount minus
            // Count.
            SetPriorButtonState(switchUser.TargetCount - switchUser.Count);
            DisplayOrder();
        }

        private void btnNextBatchVideo_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            SwitchUser switchUser = GetBehindSwitchUser();
            if (switchUser.SourceList.Count == 0)
            {
                PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "当前显示的用户全都是举手状态，不允许翻页！", "提示", 0, 0, 3000);
                return;
            }
            if (switchUser.TargetList.Count == 0)
            {
                PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "当前已显示所有的用户，不允许翻页！", "提示", 0, 0, 3000);
                return;
            }
            // A batch of one reuses the single-user swap. Otherwise the source users' videos are
            // ended and the users are removed, just as in the prior-batch handler.
            if (switchUser.Count == 1)
            {
                SwitchSingleUserToBehind(switchUser);
            }
            else
            {
                foreach (RemoteUser user in switchUser.SourceList)
                {
                    if (user.IsVideo)
                    {
                        EndRemoteVideo(user, VideoType.StudentHead);
                    }
                    SetRemoteNotDisplayState(user);
                    _displayRemoteUserList.Remove(user);
                }
                // When more source users remain than were removed, MoveDisplayRemoteVideo shifts
                // the survivors from SourceStartIndex to close the gap. The targets are then
                // always appended at the end, with video started before each one is added to the
                // list.
                if (switchUser.SourceCount > switchUser.Count)
                {
                    MoveDisplayRemoteVideo(switchUser.SourceStartIndex);
                }
                int index = _displayRemoteUserList.Count;
                foreach (RemoteUser user in switchUser.TargetList)
                {
                    SetRemoteBehindLocation(user, index);
                    if (user.IsVideo)
                    {
                        StartRemoteVideo(user, VideoType.StudentHead, null, user.HeadVideo, false);
                    }
                    _displayRemoteUserList.Add(user);
                    index++;
                }
            }
            // The next buttons get TargetCount minus Count, the users still available behind.
            SetNextButtonState(switchUser.TargetCount - switchUser.Count);
            DisplayOrder();
        }

        /// <summary>
        /// 同步设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSynchronous_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            if (!_userState.CanResponse)
            {
                return;
            }
            // Clicking while already synchronous does nothing, so SetSynchronous runs only on a
            // real change. btnNotSynchronous_Click is the mirror image.
            if (_userState.IsSynchronous)
            {
                return;
            }
            SetSynchronous();
        }

        /// <summary>
        /// 取消同步
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNotSynchronous_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            if (!_userState.CanResponse)
            {
                return;
            }
            if (!_userState.IsSynchronous)
            {
                return;
            }
            CancelSynchronous();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // While playing, the frame, duration and position callbacks are set to IntPtr.Zero
            // before FfplayQuit. An administrative user also broadcasts StopVideo with Value 0
            // through SendCommandPacket. The thread then waits 500 ms before teardown continues.
            if (isPlaying)
            {
                JCPlayer.SetFrameCallback(IntPtr.Zero);
                JCPlayer.SetVideoDuartionCallback(IntPtr.Zero);
                JCPlayer.SetgetVideoPositionCallback(IntPtr.Zero);
                JCPlayer.FfplayQuit();
                if(_userState.Administrative)
                {
                    JSONPlayerPacket packet = new JSONPlayerPacket();
                    packet.Code = JCPLAYERCODE.StopVideo;
                    packet.NickName = _localUser.Nickname;
                    packet.Value = 0;
                    SendCommandPacket(packet);
                }
                Thread.Sleep(500);
            }
            // The download worker, the screen-capture panel and timers, and _screencap are shut
            // down before the form closes.
            if (downVideo != null)
            {
                downVideo.ThreadAbort();
            }
            plScreencap_bg.Visible = false;
            timerScreencap4Time.Enabled = false;
            timerScreencap4RedPoint.Enabled = false;
            if (_screencap != null)
            {
                _screencap.Close();
                _screencap.Dispose();
            }
            timer1.Enabled = false;
            timer2.Enabled = false;
            TimerPatrol.Enabled = false;
            // DialogResult is set to No before Close, so a caller that showed this form as a
            // dialog sees No.
            DialogResult = System.Windows.Forms.DialogResult.No;
            this.Close();
        }
        /// <summary>
        /// 成员界面选项卡按钮单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMember_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            HideChat();
            ShowMember();
        }

        private void btnChat_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            HideMember();
            ShowChat();
            // Opening chat clears the unread indicator text and resets _count.Message to 0.
            lbChat.Text = null;
            _count.Message = 0;
        }

        private void LeftPanelZoom()
        {
            // The visitor check also applies when HideFormControl or ShowFormControl calls this,
            // so a visitor's panels are never toggled.
            if (IsVisitorOperator())
            {
                return;
            }
            // Any manual toggle turns off AutoClose for the left panel.
            _userState.LeftVisibleState.AutoClose = false;
            if (pnlLeft.Visible)
            {
                // When the panel hides, btnLeft is reparented to the form at x=0 so it stays
                // clickable. When it shows, btnLeft sits at x=204 next to the panel and is brought
                // to the front.
                pnlLeft.Visible = false;
                pnlLeft.BringToFront();
                btnLeft.Left = 0;
                btnLeft.Top = 347;
                btnLeft.Size = new System.Drawing.Size(27, 66);
                btnLeft.BackColor = Color.FromArgb(28, 29, 32);
                btnLeft.Image = global::LanriLor.Properties.Resources.Video_MoveRight5;
                btnLeft.Parent = this;
            }
            else
            {
                btnLeft.Left = 204;
                btnLeft.Top = 347;
                btnLeft.Size = new System.Drawing.Size(27, 66);
                btnLeft.BackColor = Color.FromArgb(44, 46, 52);
                btnLeft.Image = global::LanriLor.Properties.Resources.Video_LeftShift1;
                btnLeft.BringToFront();
                pnlLeft.Visible = true;
            }
            // The resulting visibility is stored in _configData.DisplayLeft.
            _configData.DisplayLeft = pnlLeft.Visible;
        }
        
        private void RightPanelZoom()
        {
            if (IsVisitorOperator())
            {
                return;
            }
            // Same toggle as LeftPanelZoom for the right side. The button sits at x=1339 on the
            // form when the panel is hidden and at x=1136 when it is shown, and the state goes to
            // _configData.DisplayRight.
            _userState.RightVisibleState.AutoClose = false;
            if (pnlRight.Visible)
            {
                pnlRight.Visible = false;
                btnRight.Left = 1339;
                btnRight.Top = 347;
                btnRight.Image = global::LanriLor.Properties.Resources.Video_LeftShift5;
                btnRight.Size = new System.Drawing.Size(27, 66);
                btnRight.BackColor = Color.FromArgb(28, 29, 32);
                btnRight.Parent = this;
            }
            else
            {
                btnRight.Left = 1136;
                btnRight.Top = 347;
                btnRight.Image = global::LanriLor.Properties.Resources.Video_MoveRight1;
                btnRight.Size = new System.Drawing.Size(27, 66);
                btnRight.BackColor = Color.FromArgb(44, 46, 52);
                btnRight.BringToFront();
                pnlRight.Visible = true;
            }
            _configData.DisplayRight = pnlRight.Visible;
        }

        private void ButtomPanelZoom()
        {
            if (IsVisitorOperator())
            {
                return;
            }
            // Hiding puts btnButtom on the form at (645, 712) at 84x22. Showing places pnlButtom
            // at (255, 553) on the form and moves the button inside the panel at (420, 10) at
            // 19x12, so it travels with the panel.
            _userState.ButtomVisibleState.AutoClose = false;
            if (pnlButtom.Visible)
            {
                pnlButtom.Visible = false;
                btnButtom.Left = 645;
                btnButtom.Top = 712;
                btnButtom.Size = new System.Drawing.Size(84, 22);
                btnButtom.BackColor = Color.FromArgb(28, 29, 32);
                btnButtom.Image = global::LanriLor.Properties.Resources.Video_Up1;
                btnButtom.Parent = this;
                btnButtom.BringToFront();
            }
            else
            {
                pnlButtom.Visible = true;
                pnlButtom.Parent = this;
                pnlButtom.BringToFront();
                pnlButtom.Location = new System.Drawing.Point(255, 553);
                btnButtom.Left = 420;
                btnButtom.Top = 10;
                btnButtom.Size = new System.Drawing.Size(19, 12);
                btnButtom.BackColor = Color.FromArgb(44, 46, 52);
                btnButtom.Image = global::LanriLor.Properties.Resources.Video_Down;
                btnButtom.Parent = pnlButtom;
            }
            // The resulting visibility is stored in _configData.DisplayButtom.
            _configData.DisplayButtom = pnlButtom.Visible;
        }

        private Image GetImageFile(string imageFile)
        {
            // The file is read through File (not GDI+), so the path's "\\" separators map on Mono.
            // The image is copied into a new 32bpp bitmap and the original is disposed.
            Image image = Image.FromStream(new MemoryStream(File.ReadAllBytes(imageFile)));
            // The picture is drawn at (0, 0) into a new bitmap of the same size, then the Graphics
            // and the decoded source are disposed. The caller owns the returned bitmap.
            Image image2 = new Bitmap(image.Width, image.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Graphics g = Graphics.FromImage(image2);
            g.DrawImage(image, 0, 0);
            g.Flush();
            g.Dispose();
            image.Dispose();
            return image2;
        }

        private void GetBrowseImageList(string directoryName)
        {
            // A missing folder is created, so an absent folder simply yields an empty image list.
            if (!Directory.Exists(directoryName))
            {
                Directory.CreateDirectory(directoryName);
            }
            // The first call builds the pool: BROWSE_COUNT hidden picture boxes go into
            // _recovery.BrowseImageList, each with Tag=false as its selection flag and the
            // not-selected overlay. Later calls only clear the path list and reuse the boxes.
            if (_userState.BrowseImageList == null)
            {
                _userState.BrowseImageList = new List<string>();
                for (int i = 0; i < BROWSE_COUNT; i++)
                {
                    System.Windows.Forms.PictureBox pb = new System.Windows.Forms.PictureBox();
                    pb.Height = MINHEIGHT;
                    pb.Width = MINWIDTH;
                    pb.BackgroundImageLayout = ImageLayout.Stretch;
                    pb.MouseDoubleClick += new MouseEventHandler(ImageMouseDoubleClick);
                    pb.Visible = false;
                    pb.Parent = pnlImageList;
                    pb.ForeColor = Color.FromArgb(28, 29, 32);
                    pb.Image = global::LanriLor.Properties.Resources.Video_NoSelecte;
                    pb.MouseClick += new MouseEventHandler(image_MouseClick);
                    pb.Tag = false;
                    _recovery.BrowseImageList.Add(pb);
                }
            }
            else
            {
                _userState.BrowseImageList.Clear();
            }
            // Files come from the folder itself plus one level of subfolders. Deeper folders are
            // not searched.
            DirectoryInfo dir = new DirectoryInfo(directoryName);
            DirectoryInfo[] dirInfos = dir.GetDirectories();
            List<FileInfo> files = new List<FileInfo>(dir.GetFiles());
            foreach (DirectoryInfo item in dirInfos)
            {
                foreach (FileInfo file in item.GetFiles())
                {
                    files.Add(file);
                }
            }
            FileInfo[] listInfo = files.ToArray();
            // Selection sort by CreationTime, newest first. For creation times [1, 3, 2], the
            // first pass swaps to [3, 1, 2] and the second to [3, 2, 1]. The strict > keeps the
            // earliest-found file among equal times.
            for (int i = 0; i < listInfo.Length - 1; i++)
            {
                int n = i;
                DateTime t = listInfo[i].CreationTime;
                for (int j = i + 1; j < listInfo.Length; j++)
                {
                    if (listInfo[j].CreationTime > t)
                    {
                        t = listInfo[j].CreationTime;
                        n = j;
                    }
                }
                if (n != i)
                {
                    FileInfo tempInfo = listInfo[i];
                    listInfo[i] = listInfo[n];
                    listInfo[n] = tempInfo;
                }
            }
            foreach (FileInfo info in listInfo)
            {
                // Only .png and .jpg files are kept, with the extension compared in lower case.
                if (info.Extension.ToLower() == ".png" || info.Extension.ToLower() == ".jpg")
                {
                    _userState.BrowseImageList.Add(info.FullName);
                }
            }
            //移除控件
            if (_userState.BrowseImageList.Count < _browseImageList.Count)
            {
                // Boxes beyond the new image count are taken from the end of _browseImageList,
                // hidden and returned to the pool. For example, 5 shown boxes and 3 images return
                // 2 boxes.
                int surplusCount = _browseImageList.Count - _userState.BrowseImageList.Count;
                for (int i = 0; i < surplusCount; i++)
                {
                    System.Windows.Forms.PictureBox pictureBox = _browseImageList[_browseImageList.Count - 1];
                    pictureBox.Visible = false;
                    _recovery.BrowseImageList.Add(pictureBox);
                    _browseImageList.Remove(pictureBox);
                }
            }
            // At most BROWSE_COUNT images are shown. Existing boxes are reused by index, and
            // missing ones are taken from the front of the pool, made visible and placed at
            // INTERVAL * i.
            int length = _userState.BrowseImageList.Count > BROWSE_COUNT ? BROWSE_COUNT : _userState.BrowseImageList.Count;
            for (int i = 0; i < length; i++)
            {
                System.Windows.Forms.PictureBox pictureBox;
                if (_browseImageList.Count > i)
                {
                    pictureBox = _browseImageList[i];
                }
                else
                {
                    pictureBox = _recovery.BrowseImageList[0];
                    _recovery.BrowseImageList.Remove(pictureBox);
                    pictureBox.Visible = true;
                    pictureBox.Left = INTERVAL * i;
                    _browseImageList.Add(pictureBox);
                }
                pictureBox.BackgroundImage = GetImageFile(_userState.BrowseImageList[i]);
                // The file path is kept on the background image's Tag so image_MouseClick can add
                // or remove it in _delectPicList.
                pictureBox.BackgroundImage.Tag = _userState.BrowseImageList[i];
            }
            // Browsing restarts at index 0 with the prior buttons hidden. The next buttons appear
            // only when there are more images than BROWSE_COUNT.
            _userState.BrowseImageIndex = 0;
            btnPriorOneImage.Visible = false;
            btnPriorBatchImage.Visible = false;
            if (_userState.BrowseImageList.Count > BROWSE_COUNT)
            {
                SetImageButtonCanVisible(ButtonLocation.Right);
            }
            else
            {
                btnNextOneImage.Visible = false;
                btnNextBatchImage.Visible = false;
            }
        }
        void image_MouseClick(object sender, MouseEventArgs e)
        {
            // The box's bool Tag is its selection flag. Selecting adds the image path to
            // _delectPicList, creating the list on first use, and deselecting removes it.
            System.Windows.Forms.PictureBox pictureBox = (System.Windows.Forms.PictureBox)sender;
            if ((bool)pictureBox.Tag)
            {
                pictureBox.Image = global::LanriLor.Properties.Resources.Video_NoSelecte;
                _delectPicList.Remove((string)pictureBox.BackgroundImage.Tag);
            }
            else
            {
                pictureBox.Image = global::LanriLor.Properties.Resources.Video_Selected;
                if (_delectPicList == null)
                {
                    _delectPicList = new List<string>();
                }
                _delectPicList.Add((string)pictureBox.BackgroundImage.Tag);
            }
            // The flag is flipped after the list update, so the next click takes the opposite
            // branch.
            pictureBox.Tag = !(bool)pictureBox.Tag;
        }

        private void SetImageButtonCanVisible(ButtonLocation buttonLocation)
        {
            // Only shows buttons and never hides them. Left reveals the prior pair, Right reveals
            // the next pair, and any other value does nothing.
            switch (buttonLocation)
            {
                case ButtonLocation.Left:
                    {
                        btnPriorOneImage.Visible = true;
                        btnPriorBatchImage.Visible = true;
                        break;
                    }
                case ButtonLocation.Right:
                    {
                        btnNextOneImage.Visible = true;
                        btnNextBatchImage.Visible = true;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }
    }
}
