/*
 * Runs the classroom window's chrome, side panels and button handlers. It hides or shows the
 * toolbar when a video panel toggles full screen, and handles double-clicks on the local desk and
 * head camera panels. It also handles host and speaking requests and chat, swaps the image and
 * video strips in the bottom panel, pages the remote student head videos, switches sync mode, and
 * closes the window. HideFormControl and ShowFormControl share _formControlVisibleList: the hide
 * fills it and the show restores from it and sets it to null, so they must be called in
 * hide-then-show pairs. Video switches in the double-click handlers run under lockObj, and only
 * users with control rights broadcast the result to the other participants.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LanriLor.Model;
using System.Threading;
using LanriLor.Utility;
using Newtonsoft.Json;
using System.Drawing.Imaging;

namespace LanriLor.UI.Common
{
    /// <summary>
    /// 中间部分
    /// </summary>
    public partial class FrmMidClassroom : Form
    {
        #region 控制
        /// <summary>
        /// 隐藏控件
        /// </summary>
        private void HideFormControl()
        {

            // Records the current visibility of the seven buttons whose state changes at runtime,
            // so ShowFormControl can restore their real values instead of forcing them on. Calling
            // HideFormControl twice in a row replaces the snapshot with all-false values, and
            // those buttons then stay hidden after the next show.
            _formControlVisibleList = new Dictionary<Control, bool>();

            _formControlVisibleList.Add(btnSynchronous, btnSynchronous.Visible);
            _formControlVisibleList.Add(btnNotSynchronous, btnNotSynchronous.Visible);
            _formControlVisibleList.Add(btnControl, btnControl.Visible);
            _formControlVisibleList.Add(btnPhotograph, btnPhotograph.Visible);
            _formControlVisibleList.Add(btnClassIsOver, btnClassIsOver.Visible);
            _formControlVisibleList.Add(btnSeeStudentDesk, btnSeeStudentDesk.Visible);
            _formControlVisibleList.Add(btnChooseVideoQuality, btnChooseVideoQuality.Visible);


            // Every chrome control is hidden here, including the seven recorded above.
            // ShowFormControl turns the unrecorded ones back on unconditionally.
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
            btnMinimize.Visible = false;
            btnClose.Visible = false;
            btnChooseVideoQuality.Visible = false;
            lbWifi.Visible = false;
            btnAnswerModel.Visible = false;
            lbHelp.Visible = false;

            // The side panels are collapsed through their toggle handlers so the toggle buttons
            // also move to their collapsed spots. The handlers ignore sender and args, but each
            // returns early when IsVisitorOperator() is true, leaving that panel as it is.
            if (pnlLeft.Visible)
            {
                btnLeft_Click(null, null);
            }
            if (pnlRight.Visible)
            {
                btnRight_Click(null, null);
            }
            if (pnlButtom.Visible)
            {
                btnButtom_Click(null, null);
            }

            // ShowFormControl calls ShowControlPanel again only while isPlaying is true.
            HideControlPanel();
            label3.Visible = false; 
        }

        /// <summary>
        /// 显示控件
        /// </summary>
        private void ShowFormControl()
        {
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
            btnMinimize.Visible = true;
            btnClose.Visible = true;
            lbWifi.Visible = true;
            btnAnswerModel.Visible = true;
            lbHelp.Visible = true;

            // Mirrors the hide: a panel is toggled only when it is currently hidden, so each check
            // ends with the panel open, unless the visitor check in the handler stops it.
            if (!pnlLeft.Visible)
            {
                btnLeft_Click(null, null);
            }
            if (!pnlRight.Visible)
            {
                btnRight_Click(null, null);
            }
            if (!pnlButtom.Visible)
            {
                btnButtom_Click(null, null);
            }

            // Puts back the visibility recorded by HideFormControl. Buttons shown or hidden
            // elsewhere since the hide are overwritten with the recorded values.
            foreach (var item in this._formControlVisibleList)
            {
                item.Key.Visible = item.Value;
            }

            // The snapshot is used only once. A second ShowFormControl without a HideFormControl
            // in between would run foreach over null.
            this._formControlVisibleList = null;

            // The control panel comes back only while something is playing, matching
            // HideControlPanel in the hide.
            if (isPlaying)
            {
                this.ShowControlPanel();
            }
        }

        /// <summary>
        /// 切换全屏
        /// </summary>
        /// <returns></returns>
        private bool IsEnquireStete(Panel panel, Label label, bool isPPT)
        {
            // The panel's height is the state. Below STANDARDHEIGHT the panel sits in a small slot
            // and the method returns false, letting the caller go on to swap it into the main
            // position. Equal to MAXHEIGHT means full screen, which is restored to standard. Any
            // other height, normally STANDARDHEIGHT, is expanded. True means the double-click was
            // used up by the toggle.
            if (panel.Height < STANDARDHEIGHT) { return false; }

            // Example: a panel at STANDARDHEIGHT is double-clicked and takes the else branch,
            // moving to (10, 30) at MAXWIDTH by MAXHEIGHT. The next double-click sees MAXHEIGHT
            // and lands here, going back to (81, 118) at standard size with the chrome shown.
            if (panel.Height == MAXHEIGHT)
            {
                panel.Left = 81;
                panel.Top = 118;
                panel.Height = STANDARDHEIGHT;
                panel.Width = STANDARDWIDTH;

                ShowFormControl();

                label.Visible = true;

                // The PPT prior and next buttons follow the layout: Top 340 and next-button Left
                // 1230 at standard size, against 380 and 1370 when full screen.
                if (isPPT)
                {
                    this.btnPriorPPT.Top = 340;
                    this.btnNextPPT.Top = 340;
                    this.btnNextPPT.Left = 1230;
                }

            }
            else
            {
                // When expanding, the chrome is hidden before the panel grows. When restoring, the
                // panel shrinks first and the chrome is shown afterwards.
                HideFormControl();

                label.Visible = false;

                panel.Left = 10;
                panel.Top = 30;
                panel.Height = MAXHEIGHT;
                panel.Width = MAXWIDTH;


                if (isPPT)
                {
                    //ppt窗口调整，调整用两个相对按钮
                    this.btnPriorPPT.Top = 380;
                    this.btnNextPPT.Top = 380;
                    this.btnNextPPT.Left = 1370;
                }
            }
            return true;
        }

        /// <summary>
        /// 切换全屏
        /// </summary>
        /// <returns></returns>
        private bool IsEnquireStete(Panel panel, Label label, VideoType videoType)
        {
            // Same height rule as the PPT overload. Here RefreshLocalVideoPos is called after the
            // new geometry is set in both branches, and when restoring it runs before
            // ShowFormControl.
            if (panel.Height < STANDARDHEIGHT) { return false; }

            if (panel.Height == MAXHEIGHT)
            {
                panel.Left = 81;
                panel.Top = 118;
                panel.Height = STANDARDHEIGHT;
                panel.Width = STANDARDWIDTH;

                RefreshLocalVideoPos(videoType);
                ShowFormControl();

                label.Visible = true;

            }
            else
            {
                HideFormControl();

                label.Visible = false;

                panel.Left = 10;
                panel.Top = 30;
                panel.Height = MAXHEIGHT;
                panel.Width = MAXWIDTH;

                RefreshLocalVideoPos(videoType);
            }
            return true;
        }


        private bool IsEnquireStete(Panel panel, Label label, User user, VideoType videoType)
        {
            // Remote variant of the same toggle: RefreshRemoteVideoPos receives the user, the
            // video type and the resized panel itself after each geometry change.
            if (panel.Height < STANDARDHEIGHT) { return false; }

            if (panel.Height == MAXHEIGHT)
            {
                panel.Left = 81;
                panel.Top = 118;
                panel.Height = STANDARDHEIGHT;
                panel.Width = STANDARDWIDTH;

                RefreshRemoteVideoPos(user, videoType, panel);
                ShowFormControl();
                label.Visible = true;

            }
            else
            {
                HideFormControl();

                label.Visible = false;

                panel.Left = 10;
                panel.Top = 30;
                panel.Height = MAXHEIGHT;
                panel.Width = MAXWIDTH;
                RefreshRemoteVideoPos(user, videoType, panel);
            }
            return true;
        }

        /// <summary>
        /// 操作本地桌面摄像头
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pnlLocalDesk_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Patrol mode refuses the action with a message box that closes after 3000 ms.
            // Visitors and users whose state disallows responding are ignored without a message.
            if (_isStartPatrol) { PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "巡场模式下不允许的操作！", "提示", 0, 0, 3000); return; }

            if (IsVisitorOperator()) { return; }

            if (!_userState.CanResponse) { return; }

            // The role picks the video type: administrators use TeacherDesk and everyone else
            // StudentDesk. Here it is used only when the panel toggles full screen.
            VideoType desVideoType = _userState.Administrative ? VideoType.TeacherDesk : VideoType.StudentDesk;

            // A panel already at standard or full size only toggles full screen and nothing else
            // happens. Only a panel in a small slot goes on to be switched into the main position.
            if (IsEnquireStete(pnlLocalDesk, lbLocalDesk, desVideoType)) { return; }

            // In synchronous mode, a user without control rights cannot change the layout locally.
            if (!_userState.CanControl && _userState.IsSynchronous) { return; }

            #region 执行操作

            CODE code;
            // Reading the source state, moving the panel, switching the video, refreshing
            // positions and recording the operator happen as one step under lockObj, against any
            // other code that locks the same object.
            lock (lockObj)
            {
                if (_userState.Administrative)
                {
                    #region 管理员操作
                    // The source video state is captured before SwitchLocation moves the panel, so
                    // RefreshVideoPos works from the layout as it was before the swap.
                    SourceVideoState sourceVideoState = GetSourceVideoState();
                    SwitchLocation(lbLocalDesk, pnlLocalDesk);

                    RecoveryTeacherPriorState();
                    ZalreVia.SwitchVideo(VideoType.TeacherDesk, true);

                    RefreshVideoPos(sourceVideoState);
                    // Synchronous mode records the enlarged view in SynchronousOperator and own
                    // mode records it in OwnOperator, so each mode keeps its own last view.
                    if (_userState.IsSynchronous)
                    {
                        _userState.SynchronousOperator = CODE.EnlargeTeacherDeskVideo;//教师放大桌面
                    }
                    else
                    {
                        _userState.OwnOperator = CODE.EnlargeTeacherDeskVideo;
                    }

                    code = CODE.EnlargeTeacherDeskVideo;
                    #endregion
                }
                else
                {
                    #region 非管理员操作

                    // Without desk cameras a student's double-click does nothing further. The
                    // return leaves the lock, which the language releases, and nothing is sent.
                    if (_configData.DeskCamerasAvailable == false) { return; }

                    SourceVideoState sourceVideoState = GetSourceVideoState();
                    SwitchLocation(lbLocalDesk, pnlLocalDesk);
                    ZalreVia.SwitchVideo(VideoType.StudentDesk, true);

                    // Unlike the administrator branch, the video is switched before the prior
                    // state is recovered. Locally the view is recorded as EnlargeOwnDeskVideo,
                    // while the packet sent below carries EnlargeStudentDeskVideo.
                    RecoveryStudentPriorState(CODE.EnlargeTeacherHeadVideo);
                    RefreshVideoPos(sourceVideoState);

                    if (_userState.IsSynchronous)
                    {
                        _userState.SynchronousOperator = CODE.EnlargeOwnDeskVideo;
                    }
                    else
                    {
                        _userState.OwnOperator = CODE.EnlargeOwnDeskVideo;
                    }

                    code = CODE.EnlargeStudentDeskVideo;
                    #endregion
                }
            }

            #endregion

            // Only users with control rights broadcast. The packet carries the chosen code plus
            // the local AnyChatId and nickname, so receivers know whose view was enlarged.
            if (!_userState.CanControl) { return; }

            JSONSRemoteVideo obj = new JSONSRemoteVideo
            {
                Code = code,
                RemoteAnyChatId = _localUser.AnyChatId,
                Nickname = this._localUser.Nickname
            };
            ZalreVia.SendTextMessageToAll(obj.GetJson());
            
        }

        /// <summary>
        /// 操作本地头像摄像头
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pnlLocalHead_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (_isStartPatrol) { PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "巡场模式下不允许的操作！", "提示", 0, 0, 3000); return; }

            if (IsVisitorOperator()) { return; }

            if (!_userState.CanResponse) { return; }

            // The role picks the head video type the same way as the desk handler. It is used only
            // for the full-screen toggle.
            VideoType desVideoType = _userState.Administrative ? VideoType.TeacherHead : VideoType.StudentHead;

            if (IsEnquireStete(pnlLocalHead, lbLocalHead, desVideoType)) { return; }

            if (!_userState.CanControl && _userState.IsSynchronous) { return; }

            CODE code;
            lock (lockObj)
            {
                // Only the administrator branch switches the head video into the main position; it
                // mirrors the desk handler with TeacherHead and EnlargeTeacherHeadVideo.
                if (_userState.Administrative)
                {
                    #region 管理员操作
                    SourceVideoState sourceVideoState = GetSourceVideoState();
                    this.SwitchLocation(lbLocalHead, pnlLocalHead);

                    RecoveryTeacherPriorState();
                    ZalreVia.SwitchVideo(VideoType.TeacherHead, true);

                    RefreshVideoPos(sourceVideoState);
                    if (_userState.IsSynchronous)
                    {
                        _userState.SynchronousOperator = CODE.EnlargeTeacherHeadVideo;//老师放大头像
                    }
                    else
                    {
                        _userState.OwnOperator = CODE.EnlargeTeacherHeadVideo;
                    }

                    code = CODE.EnlargeTeacherHeadVideo;
                    #endregion
                }
                else
                {
                    #region 非管理员操作

                    // For a non-administrator the handler leaves here. A student's own head panel
                    // can therefore only be toggled full screen and is never swapped into the main
                    // slot or broadcast.
                    return;

                    #endregion
                }
            }

            // Same broadcast rule as the desk handler: without control rights, the change stays
            // local.
            if (!_userState.CanControl) { return; }

            JSONSRemoteVideo obj = new JSONSRemoteVideo
            {
                Code = code,
                RemoteAnyChatId = _localUser.AnyChatId,
                Nickname = this._localUser.Nickname
            };
            ZalreVia.SendTextMessageToAll(obj.GetJson());

            
        }

        #endregion


        

        #region 举手和聊天



        /// <summary>
        /// 申请主讲
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnApplyHost_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator()) { return; }

            // The button's text is a three-state switch. "申请主讲" sends ApplyHost to the teacher and
            // turns the button into a grey cancel button. "取消申请" sends CancelHost and turns it
            // back to blue. "取消主讲" releases control through CancelControl. Any other text does
            // nothing, so these strings must match the ones set on the button exactly.
            if (btnApplyHost.Text == "申请主讲")
            {
                JSONPacket job = new JSONPacket();
                job.Code = CODE.ApplyHost;
                job.Nickname = this._localUser.Nickname;
                // The null check comes after the packet is built but before anything changes, so
                // with no teacher known nothing is sent and the button keeps its text.
                if (_teacherAndStudentUser == null) { return; }
                ZalreVia.SendTextMessage(_teacherAndStudentUser.Teacher.AnyChatId, job.GetJson());

                // Grey (149, 149, 149) marks a pending request and blue (0, 160, 233) the idle
                // state; the browse tabs below use the same pair for inactive and active.
                btnApplyHost.ForeColor = Color.FromArgb(149, 149, 149);
                btnApplyHost.Image = LanriLor.Properties.Resources.Video_MidCancelOperator;
                btnApplyHost.Text = "取消申请";
            }
            else if (btnApplyHost.Text == "取消申请")
            {
                JSONPacket job = new JSONPacket();
                job.Code = CODE.CancelHost;
                job.Nickname = this._localUser.Nickname;
                ZalreVia.SendTextMessage(_teacherAndStudentUser.Teacher.AnyChatId, job.GetJson());


                btnApplyHost.ForeColor = Color.FromArgb(0, 160, 233);
                btnApplyHost.Image = LanriLor.Properties.Resources.Video_MidOperator;
                btnApplyHost.Text = "申请主讲";
            }
            else if (btnApplyHost.Text == "取消主讲")
            {
                CancelControl();
            }

        }

        /// <summary>
        /// 发送聊天
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSendChat_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator()) { return; }

            // Empty or whitespace-only input is cleared from the box and not sent.
            if (tbInputBox.Text.Trim() == null || tbInputBox.Text.Trim() == "")
            {

                tbInputBox.Text = null;
                return;
            }


            JSONChat tempJob = new JSONChat();
            tempJob.Code = CODE.Chat;
            tempJob.Nickname = this._localUser.Nickname;
            // The message goes to everyone untrimmed, while the local echo below uses the trimmed
            // text. For example, " hi " is sent as " hi " and appears as "自己: hi" followed by CRLF
            // in tbChatBox.
            tempJob.Message = tbInputBox.Text;

            ZalreVia.SendTextMessageToAll(tempJob.GetJson());




            string tempMessage = string.Format("{0}: {1}\r\n", "自己", tbInputBox.Text.Trim());

            tbChatBox.AppendText(tempMessage);

            tbInputBox.Text = null;
        }

        /// <summary>
        /// 申请发言
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnApplySpeak_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator()) { return; }

            // Two-state version of the host request switch: "申请发言" sends ApplyRaiseHands to the
            // teacher and "取消发言" sends CancelRaiseHands. Each flips the button's colour, image and
            // text to the other state.
            if (btnApplySpeak.Text == "申请发言")
            {
                JSONPacket job = new JSONPacket();
                job.Code = CODE.ApplyRaiseHands;
                job.Nickname = this._localUser.Nickname;
                if (_teacherAndStudentUser == null) { return; }
                ZalreVia.SendTextMessage(_teacherAndStudentUser.Teacher.AnyChatId, job.GetJson());
                btnApplySpeak.ForeColor = Color.FromArgb(149, 149, 149);
                btnApplySpeak.Image = LanriLor.Properties.Resources.Video_MidCancelRaiseHands;
                btnApplySpeak.Text = "取消发言";
            }
            else if (btnApplySpeak.Text == "取消发言")
            {
                JSONPacket job = new JSONPacket();
                job.Code = CODE.CancelRaiseHands;
                job.Nickname = this._localUser.Nickname;
                ZalreVia.SendTextMessage(_teacherAndStudentUser.Teacher.AnyChatId, job.GetJson());

                btnApplySpeak.ForeColor = Color.FromArgb(0, 160, 233);
                btnApplySpeak.Image = LanriLor.Properties.Resources.Video_MidRaiseHands;
                btnApplySpeak.Text = "申请发言";
            }
        }

        #endregion


        #region 面板切换

        /// <summary>
        /// 切换到图片预览面板
        /// </summary>
        private void SwitchImageBrowse()
        {
            // The image strip and the video head strip take turns in pnlButtom. The active set is
            // reparented into pnlButtom and the other set is moved onto its tab page, tabVideo or
            // tabPicture.
            pnlHeadList.Parent = this.tabVideo;
            btnCancelRaiseHands.Parent = this.tabVideo;
            btnNextBatchVideo.Parent = this.tabVideo;
            btnNextOneVideo.Parent = this.tabVideo;
            btnPriorBatchVideo.Parent = this.tabVideo;
            btnPriorOneVideo.Parent = this.tabVideo;
            btnVideoBrowse.ForeColor = Color.FromArgb(149, 149, 149);

            pnlImageList.Parent = this.pnlButtom;
            btnChooseFolder.Parent = this.pnlButtom;
            btnDeletePic.Parent = this.pnlButtom;
            btnPriorOneImage.Parent = this.pnlButtom;
            btnPriorBatchImage.Parent = this.pnlButtom;
            btnNextOneImage.Parent = this.pnlButtom;
            btnNextBatchImage.Parent = this.pnlButtom;
            btnImageBrowse.ForeColor = Color.FromArgb(0, 160, 233);

            // panel4 follows the active browse button, placed 10 pixels right of that button's
            // left edge.
            panel4.Left = btnImageBrowse.Left + 10;
        }

        /// <summary>
        /// 显示图片预览
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnImageBrowse_Click(object sender, EventArgs e)
        {
            // Only administrators can open the image browser; the video browser below has no role
            // check.
            if (IsVisitorOperator()) { return; }
            if (!_userState.Administrative) { return; }
            SwitchImageBrowse();
        }

        /// <summary>
        /// 显示视频预览
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnVideoBrowse_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator()) { return; }

            // Reverse of SwitchImageBrowse: the image controls go to tabPicture and the head list
            // and its paging buttons move into pnlButtom.
            pnlImageList.Parent = this.tabPicture;
            btnChooseFolder.Parent = this.tabPicture;
            btnDeletePic.Parent = this.tabPicture;
            btnPriorOneImage.Parent = this.tabPicture;
            btnPriorBatchImage.Parent = this.tabPicture;
            btnNextOneImage.Parent = this.tabPicture;
            btnNextBatchImage.Parent = this.tabPicture;
            btnImageBrowse.ForeColor = Color.FromArgb(149, 149, 149);

            pnlHeadList.Parent = this.pnlButtom;
            btnCancelRaiseHands.Parent = this.pnlButtom;
            btnPriorOneVideo.Parent = this.pnlButtom;
            btnPriorBatchVideo.Parent = this.pnlButtom;
            btnNextOneVideo.Parent = this.pnlButtom;
            btnNextBatchVideo.Parent = this.pnlButtom;
            btnVideoBrowse.ForeColor = Color.FromArgb(0, 160, 233);

            panel4.Left = btnVideoBrowse.Left + 10;
        }

        #endregion

        #region 面板切换按钮


        /// <summary>
        /// 查看前一位用户
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPriorOneVideo_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator()) { return; }

            //如果当前能显示的全都是举手状态，则提示
            SwitchUser switchUser = GetFrontSwitchUser();

            // SourceList holds displayed users that may be paged out and TargetList holds users
            // waiting in this direction. An empty source means every shown user has a raised hand;
            // an empty target means nobody is left to bring in. The source check runs first.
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

            // One-step paging moves one user, so the button state gets the target count reduced by
            // one.
            SwitchSingleUserToFront(switchUser);

            SetPriorButtonState(switchUser.TargetCount - 1);

            // DisplayOrder runs last, after the display list and locations have changed.
            DisplayOrder();
        }

        /// <summary>
        /// 查看后一位用户
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNextOneVideo_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator()) { return; }

            //如果当前能显示的全都是举手状态，则提示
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

            SwitchSingleUserToBehind(switchUser);

            SetNextButtonState(switchUser.TargetCount - 1);

            DisplayOrder();
        }



        /// <summary>
        /// 查看前一屏用户
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPriorBatchVideo_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator()) { return; }

            //如果当前能显示的全都是举手状态，则提示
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

            // A batch of one reuses the single-user swap.
            if (switchUser.Count == 1)
            {
                SwitchSingleUserToFront(switchUser);
            }
            else
            {
                #region 原始用户处理
                // Each outgoing user's head video is ended before the user is marked as not
                // displayed and removed from _displayRemoteUserList.
                foreach (var user in switchUser.SourceList)
                {
                    if (user.IsVideo)
                    {
                        EndRemoteVideo(user, VideoType.StudentHead);
                    }
                    SetRemoteNotDisplayState(user);

                    _displayRemoteUserList.Remove(user);
                }
                #endregion

                #region 目标用户处理
                // If every swappable displayed user left, the targets are appended after the
                // remaining users and each video starts as its user is placed. Otherwise the
                // targets are inserted from SourceStartIndex to fill the freed slots. For example,
                // start index 2 with three targets fills slots 2 to 4, then
                // MoveDisplayRemoteVideo(5) handles the users after them before any target video
                // starts.
                if (switchUser.SourceCount == switchUser.Count)
                {
                    var displayUserCount = _displayRemoteUserList.Count;

                    foreach (var user in switchUser.TargetList)
                    {
                        SetRemoteBehindLocation(user, displayUserCount);

                        _displayRemoteUserList.Add(user);

                        if (user.IsVideo)
                        {
                            StartRemoteVideo(user, VideoType.StudentHead, null, user.HeadVideo, false);
                        }

                        displayUserCount++;
                    }
                }
                else
                {
                    var displayStartIndex = switchUser.SourceStartIndex;
                    foreach (var user in switchUser.TargetList)
                    {
                        SetRemoteBehindLocation(user, displayStartIndex);
                        _displayRemoteUserList.Insert(displayStartIndex, user);
                        displayStartIndex++;
                    }

                    MoveDisplayRemoteVideo(displayStartIndex);

                    foreach (var user in switchUser.TargetList)
                    {
                        if (user.IsVideo)
                        {
                            StartRemoteVideo(user, VideoType.StudentHead, null, user.HeadVideo, false);
                        }
                    }
                }

                #endregion
            }

            // The prior button state gets the target count minus the number of users just brought
            // in.
            SetPriorButtonState(switchUser.TargetCount - switchUser.Count);

            DisplayOrder();
        }

        /// <summary>
        /// 查看后一屏用户
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNextBatchVideo_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator()) { return; }

            //如果当前能显示的全都是举手状态，则提示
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



            if (switchUser.Count == 1)
            {
                SwitchSingleUserToBehind(switchUser);
            }
            else
            {
                #region 原始用户处理
                // Same removal of outgoing users as the prior batch.
                foreach (var user in switchUser.SourceList)
                {
                    if (user.IsVideo)
                    {
                        EndRemoteVideo(user, VideoType.StudentHead);
                    }
                    SetRemoteNotDisplayState(user);

                    _displayRemoteUserList.Remove(user);
                }

                // When more users were swappable than the batch size, the users remaining from
                // SourceStartIndex are repositioned before the targets are appended.
                if (switchUser.SourceCount > switchUser.Count)
                {
                    MoveDisplayRemoteVideo(switchUser.SourceStartIndex);
                }
                #endregion

                #region 目标用户处理
                {
                    // Targets always go to the end here, each placed at the next index after the
                    // current list. The video starts before the user is added to the list.
                    var displayUserCount = _displayRemoteUserList.Count;

                    foreach (var user in switchUser.TargetList)
                    {
                        SetRemoteBehindLocation(user, displayUserCount);
                        if (user.IsVideo)
                        {
                            StartRemoteVideo(user, VideoType.StudentHead, null, user.HeadVideo, false);
                        }
                        _displayRemoteUserList.Add(user);
                        displayUserCount++;
                    }
                }
                #endregion
            }

            // As in the prior batch, the next button state gets the target count minus the batch
            // size.
            SetNextButtonState(switchUser.TargetCount - switchUser.Count);

            DisplayOrder();
        }

        #endregion

        #region 动作


        /// <summary>
        /// 同步数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSynchronous_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator()) { return; }

            if (!_userState.CanResponse) { return; }

            // Clicking the button for the mode already active does nothing, so SetSynchronous runs
            // only on a real change.
            if (_userState.IsSynchronous) { return; }

            SetSynchronous();
        }

        /// <summary>
        /// 不同步数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNotSynchronous_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator()) { return; }

            if (!_userState.CanResponse) { return; }

            // Likewise, CancelSynchronous runs only when synchronous mode is active.
            if (!_userState.IsSynchronous) { return; }

            CancelSynchronous();
        }

        #region 跳转登录窗口

        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, EventArgs e)
        {

            // While the player runs, its frame, duration and position callbacks are cleared before
            // FfplayQuit. An administrator also sends StopVideo with value 0 to the others. The
            // 500 ms sleep blocks the UI thread before closing continues.
            if (isPlaying == true)
            {
                LanriLor.AnyChat.JCPlayer.SetFrameCallback(IntPtr.Zero);
                LanriLor.AnyChat.JCPlayer.SetVideoDuartionCallback(IntPtr.Zero);
                LanriLor.AnyChat.JCPlayer.SetgetVideoPositionCallback(IntPtr.Zero);
                LanriLor.AnyChat.JCPlayer.FfplayQuit();

                if (_userState.Administrative == true)
                {
                    JSONPlayerPacket obj = new JSONPlayerPacket();
                    obj.Code = JCPLAYERCODE.StopVideo;
                    obj.NickName = this._localUser.Nickname;
                    obj.Value = 0;
                    SendCommandPacket(obj);
                }

                Thread.Sleep(500);
            }

            // Any download thread is stopped through ThreadAbort before the form closes.
            if (downVideo != null)
            {
                downVideo.ThreadAbort();
            }

            this.plScreencap_bg.Visible = false;
            timerScreencap4Time.Enabled = false;
            timerScreencap4RedPoint.Enabled = false;
            // The screen-capture window is closed and disposed, and all the form's timers are
            // stopped so none fires during or after closing.
            if (_screencap != null)
            {
                _screencap.Close();
                _screencap.Dispose();
            }

            timer1.Enabled = false;
            timer2.Enabled = false;
            TimerPatrol.Enabled = false;

            // DialogResult.No is set before Close so a caller using ShowDialog gets No as the
            // result.
            this.DialogResult = DialogResult.No;
            this.Close();
        }
        #endregion

        #endregion

        #region 窗口按钮

        /// <summary>
        /// 成员个数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMember_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator()) { return; }
            HideChat();
            ShowMember();
        }

        /// <summary>
        /// 聊天顯示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnChat_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator()) { return; }
            HideMember();
            ShowChat();

            // Opening the chat clears lbChat and resets _count.Message to 0.
            this.lbChat.Text = null;
            _count.Message = 0;
        }

        /// <summary>
        /// 左边面板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLeft_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator()) { return; }
            // Collapsed, the toggle sits at the form's left edge at x 0 with the darker (28, 29,
            // 32) background and a right-arrow image. Expanded, it sits at x 217 with the lighter
            // (44, 46, 52) background and is brought to the front so the panel does not cover it.
            if (this.pnlLeft.Visible)
            {
                this.pnlLeft.Visible = false;

                this.btnLeft.Left = 0;
                this.btnLeft.Top = 390;
                this.btnLeft.Size = new Size(23, 84);
                this.btnLeft.BackColor = Color.FromArgb(28, 29, 32);
                this.btnLeft.BackgroundImage = LanriLor.Properties.Resources.Video_MoveRight5;
                this.btnLeft.Parent = this;
            }
            else
            {
                this.btnLeft.Left = 217;
                this.btnLeft.Top = 390;
                this.btnLeft.Size = new Size(23, 84);
                this.btnLeft.BackColor = Color.FromArgb(44, 46, 52);
                this.btnLeft.BackgroundImage = LanriLor.Properties.Resources.Video_LeftShift5;
                this.btnLeft.Parent = this;
                this.btnLeft.BringToFront();
                this.pnlLeft.Visible = true;
            }
        }

        /// <summary>
        /// 右边面板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRight_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator()) { return; }

            // Right-side counterpart: collapsed the toggle sits at x 1415 and expanded at x 1199,
            // with the same colours and the images swapped.
            if (this.pnlRight.Visible == true)
            {
                this.pnlRight.Visible = false;


                this.btnRight.Left = 1415;
                this.btnRight.Top = 390;
                this.btnRight.BackgroundImage = LanriLor.Properties.Resources.Video_LeftShift5;
                this.btnRight.Size = new Size(23, 84);
                this.btnRight.BackColor = Color.FromArgb(28, 29, 32);
                this.btnRight.Parent = this;
            }
            else
            {
                this.btnRight.Left = 1199;
                this.btnRight.Top = 390;
                this.btnRight.BackgroundImage = LanriLor.Properties.Resources.Video_MoveRight5;
                this.btnRight.Size = new Size(23, 84);
                this.btnRight.BackColor = Color.FromArgb(44, 46, 52);
                this.btnRight.Parent = this;
                this.btnRight.BringToFront();
                this.pnlRight.Visible = true;
            }
        }

        /// <summary>
        /// 悬挂图片预览下方面板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnButtom_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator()) { return; }

            // Collapsed, the toggle belongs to the form at (680, 815), sized 84 by 23. Expanded,
            // it becomes a child of pnlButtom at (477, 13), sized 19 by 12. Those coordinates are
            // relative to pnlButtom because Left and Top are read in the new parent's client area.
            if (this.pnlButtom.Visible == true)
            {
                this.pnlButtom.Visible = false;

                this.btnButtom.Left = 680;
                this.btnButtom.Top = 815;
                this.btnButtom.Size = new Size(84, 23);
                this.btnButtom.BackColor = Color.FromArgb(28, 29, 32);
                this.btnButtom.BackgroundImage = LanriLor.Properties.Resources.Video_Up1;
                this.btnButtom.Parent = this;
                this.btnButtom.BringToFront();
            }
            else
            {
                this.btnButtom.Left = 477;
                this.btnButtom.Top = 13;
                this.btnButtom.Size = new Size(19, 12);
                this.btnButtom.BackColor = Color.FromArgb(44, 46, 52);
                this.btnButtom.BackgroundImage = LanriLor.Properties.Resources.Video_Down;
                this.btnButtom.Parent = this.pnlButtom;
                this.pnlButtom.Visible = true;
            }
        }

        
        #endregion

        #region Common


        private Image GetImageFile(string imageFile)
        {
            // The file is read through File (not GDI+), so the path's "\\" separators map on Mono.
            // The image is drawn into a new 32-bit ARGB bitmap and the loaded file image is
            // disposed.
            Image img = Image.FromStream(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(imageFile)));
            // The copy has the source image's width and height in 32-bit ARGB and does not depend
            // on the loaded image, which is disposed right after. The caller owns the returned
            // bitmap and should dispose it.
            Image desktopImage = new Bitmap(img.Width, img.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            Graphics g = Graphics.FromImage(desktopImage);
            g.DrawImage(img, 0, 0);
            g.Flush();
            g.Dispose();
            img.Dispose();

            return desktopImage;
        }

        #endregion
    }
}
