/*
 * Handles the classroom form's interactive behaviour. It toggles a video panel between its
 * standard size and full screen, swaps a local desk or head video into the main position and
 * broadcasts that change, and sends chat, host and raise-hand requests. It also pages remote
 * student videos and swaps the bottom panel between the video list and the image list. Other
 * handlers collapse or expand the side and bottom panels, shut down playback and close the form,
 * and load the image browse list. Shared state lives in _userState, _displayRemoteUserList,
 * _formControlVisibleList, and _browseImageList with its spare pool in _recovery.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LanriLor.AnyChat;
using LanriLor.Utility;
using LanriLor.Model;
using System.Drawing;
using System.Threading;
using System.IO;
using LanriLor.Properties;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Linq;

namespace LanriLor.UI.Common
{
    public partial class FrmClassroom : Form
    {
        //显示移动和全屏状态过程中是否需要显示窗体的其他控件
        private void ShowFormControl()
        {
            // The header controls are made visible without any condition; the saved visibility
            // list applied further down can still turn any of them off again.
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
            btnClose.Visible = true;
            btnMinimize.Visible = true;
            lbWifi.Visible = true;
            btnAnswerModel.Visible = true;
            lbHelp.Visible = true;
            // The panel toggle handlers flip state, so each is called only while its panel is
            // hidden; this leaves every panel visible. Those handlers return at once for a
            // visitor, so for a visitor the panels stay as they were.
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
            // Saved entries are applied after the fixed list, so for a control in both, the saved
            // value wins.
            foreach (var v in _formControlVisibleList)
            {
                v.Key.Visible = v.Value;
            }
            // The list is usable for one restore only; ShowFormControl needs it filled again
            // before it next runs, or the foreach meets a null list.
            _formControlVisibleList = null;
            if (isPlaying)
                ShowControlPanel();
        }
        #region 移动和全屏

        /// <summary>
        /// Toggles a panel between standard and full-screen layout. A panel shorter than
        /// STANDARDHEIGHT is treated as a thumbnail: nothing changes and false tells the caller to
        /// go on and swap it into the main position. A panel at exactly MAXHEIGHT is restored to
        /// (320, 131) at standard size. Any other height of at least STANDARDHEIGHT goes full
        /// screen at (0, 0). Both toggle branches return true, so the caller stops there.
        /// </summary>
        private bool IsEnquireStete(Panel panel, Label label, bool isPPT)
        {
            if (panel.Height < STANDARDHEIGHT)
            {
                return false;
            }
            if (panel.Height == MAXHEIGHT)
            {
                panel.Left = 320;
                panel.Top = 131;
                panel.Height = STANDARDHEIGHT;
                panel.Width = STANDARDWIDTH;
                ShowFormControl();
                label.Visible = true;
                if (isPPT)
                {
                    // In PPT mode the previous and next slide buttons are moved to match the panel
                    // size: top 340 with the next button at x 1230 when restored, top 500 with x
                    // 1870 in full screen.
                    btnPriorPPT.Top = 340;
                    btnNextPPT.Top = 340;
                    btnNextPPT.Left = 1230;
                }
            }
            else
            {
                label.Visible = false;
                HideFormControl();
                panel.Left = 0;
                panel.Top = 0;
                panel.Height = MAXHEIGHT;
                panel.Width = MAXWIDTH;
                // Reparenting btnButtom onto the enlarged panel places the bottom toggle inside
                // the full-screen area.
                btnButtom.Parent = panel;
                if (isPPT)
                {
                    btnPriorPPT.Top = 500;
                    btnNextPPT.Top = 500;
                    btnNextPPT.Left = 1870;
                }
            }
            return true;
        }

        /// <summary>
        /// Same toggle as the PPT overload, restoring to top 130 instead of 131.
        /// RefreshLocalVideoPos runs after every resize so the local video is redrawn in the
        /// panel's new bounds.
        /// </summary>
        private bool IsEnquireStete(Panel panel, Label label, VideoType videoType)
        {
            if (panel.Height < STANDARDHEIGHT)
            {
                return false;
            }
            if (panel.Height == MAXHEIGHT)
            {
                panel.Left = 320;
                panel.Top = 130;
                panel.Height = STANDARDHEIGHT;
                panel.Width = STANDARDWIDTH;
                // When restoring, the video is repositioned before ShowFormControl brings the
                // other controls back.
                RefreshLocalVideoPos(videoType);
                ShowFormControl();
                label.Visible = true;
            }
            else
            {
                label.Visible = false;
                HideFormControl();
                panel.Left = 0;
                panel.Top = 0;
                panel.Height = MAXHEIGHT;
                panel.Width = MAXWIDTH;
                btnButtom.Parent = panel;
                RefreshLocalVideoPos(videoType);
            }
            return true;
        }

        /// <summary>
        /// Remote-video form of the toggle: the user and panel go to RefreshRemoteVideoPos so that
        /// user's video follows the resized panel.
        /// </summary>
        private bool IsEnquireStete(Panel panel, Label label, User user, VideoType videoType)
        {
            if (panel.Height < STANDARDHEIGHT)
            {
                return false;
            }
            if (panel.Height == MAXHEIGHT)
            {
                panel.Left = 320;
                panel.Top = 130;
                panel.Height = STANDARDHEIGHT;
                panel.Width = STANDARDWIDTH;
                RefreshRemoteVideoPos(user, videoType, panel);
                ShowFormControl();
                label.Visible = true;
            }
            else
            {
                label.Visible = false;
                HideFormControl();
                panel.Left = 0;
                panel.Top = 0;
                panel.Height = MAXHEIGHT;
                panel.Width = MAXWIDTH;
                // Here btnButtom only records the panel in its Tag; its Parent is left unchanged.
                btnButtom.Tag = panel;
                RefreshRemoteVideoPos(user, videoType, panel);
            }
            return true;
        }

        /// <summary>
        /// Guards are checked in order: patrol mode shows a timed prompt, then visitors and users
        /// who cannot respond are ignored silently. After that, a standard-sized desk panel only
        /// toggles full screen. A thumbnail goes on to be swapped into the main position.
        /// </summary>
        private void pnlLocalDesk_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (_isStartPatrol)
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
            // The teacher's desk camera and a student's own desk camera use different video types
            // for the same panel.
            VideoType videoType = _userState.Administrative ? VideoType.TeacherDesk : VideoType.StudentDesk;
            if (IsEnquireStete(pnlLocalDesk, lbLocalDesk, videoType))
            {
                return;
            }
            // In synchronous mode only a user who holds control may change the layout; others stop
            // here with the layout untouched.
            if ((!_userState.CanControl) && _userState.IsSynchronous)
            {
                return;
            }
            CODE code;
            // The swap, the video switch and the operator bookkeeping run under lockObj, so other
            // code holding the same lock never sees them half done.
            lock (lockObj)
            {
                if (_userState.Administrative)
                {
                    // The video state is read before SwitchLocation moves the panel, and that same
                    // snapshot is passed to RefreshVideoPos after the switch.
                    SourceVideoState state = GetSourceVideoState();
                    SwitchLocation(lbLocalDesk, pnlLocalDesk);
                    RecoveryTeacherPriorState();
                    ZalreVia.SwitchVideo(VideoType.TeacherDesk, true);
                    RefreshVideoPos(state);
                    // The chosen operation is stored in SynchronousOperator or OwnOperator
                    // depending on whether the class is in synchronous mode.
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
                    // A student without desk cameras returns here; the lock statement releases
                    // lockObj on the way out.
                    if (!_configData.DeskCamerasAvailable)
                    {
                        return;
                    }
                    SourceVideoState state = GetSourceVideoState();
                    SwitchLocation(lbLocalDesk, pnlLocalDesk);
                    ZalreVia.SwitchVideo(VideoType.StudentDesk, true);
                    // In the student branch SwitchVideo runs before the prior state is restored,
                    // the reverse of the teacher branch. The code stored locally is
                    // EnlargeOwnDeskVideo, while the code broadcast below is
                    // EnlargeStudentDeskVideo.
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
            // Only a user holding control broadcasts. Without control the swap above stays local,
            // which is reached only outside synchronous mode.
            if (!_userState.CanControl)
            {
                return;
            }
            // The broadcast carries the sender's AnyChat id and nickname alongside the operation
            // code.
            JSONSRemoteVideo jrv = new JSONSRemoteVideo();
            jrv.Code = code;
            jrv.RemoteAnyChatId = _localUser.AnyChatId;
            jrv.Nickname = _localUser.Nickname;
            ZalreVia.SendTextMessageToAll(jrv.GetJson());
        }

        /// <summary>
        /// Same guard chain and full-screen toggle as the desk handler. After that only the teacher
        /// branch does anything: a student's thumbnail head double-click changes nothing. The
        /// broadcast is sent while lockObj is still held.
        /// </summary>
        private void pnlLocalHead_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (_isStartPatrol)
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
            VideoType videoType = _userState.Administrative ? VideoType.TeacherHead : VideoType.StudentHead;
            if (IsEnquireStete(pnlLocalHead, lbLocalHead, videoType))
            {
                return;
            }
            if ((!_userState.CanControl) && _userState.IsSynchronous)
            {
                return;
            }
            CODE code;
            lock (lockObj)
            {
                if (_userState.Administrative)
                {
                    SourceVideoState state = GetSourceVideoState();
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
                    // This return and the send below both happen inside the lock.
                    if (!_userState.CanControl)
                    {
                        return;
                    }
                    JSONSRemoteVideo jrv = new JSONSRemoteVideo();
                    jrv.Code = code;
                    jrv.RemoteAnyChatId = _localUser.AnyChatId;
                    jrv.Nickname = _localUser.Nickname;
                    ZalreVia.SendTextMessageToAll(jrv.GetJson());
                }
            }
        }

        #endregion

        #region 聊天事件

        /// <summary>
        /// The button's text doubles as its state. With the apply text, it sends ApplyHost to the
        /// teacher only and switches to the grey cancel look. With the cancel text, it sends
        /// CancelHost and restores the blue apply look. With the cancel-hosting text, it hands
        /// control back through CancelControl. Any other text does nothing.
        /// </summary>
        private void btnApplyHost_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            if (btnApplyHost.Text == "申请主讲")
            {
                JSONPacket jp = new JSONPacket();
                jp.Code = CODE.ApplyHost;
                jp.Nickname = _localUser.Nickname;
                // If the teacher is not known yet, nothing is sent and the button keeps its apply
                // text.
                if (_teacherAndStudentUser == null)
                {
                    return;
                }
                ZalreVia.SendTextMessage(_teacherAndStudentUser.Teacher.AnyChatId, jp.GetJson());
                btnApplyHost.ForeColor = Color.FromArgb(149, 149, 149);
                btnApplyHost.BackgroundImage = Resources.Video_CancelOperator;
                btnApplyHost.Text = "取消申请";
            }
            else if (btnApplyHost.Text == "取消申请")
            {
                JSONPacket jp = new JSONPacket();
                jp.Code = CODE.CancelHost;
                jp.Nickname = _localUser.Nickname;
                // Unlike the apply branch, this branch reads the teacher without a null check.
                ZalreVia.SendTextMessage(_teacherAndStudentUser.Teacher.AnyChatId, jp.GetJson());
                btnApplyHost.ForeColor = Color.FromArgb(0, 160, 233);
                btnApplyHost.BackgroundImage = Resources.Video_Operator;
                btnApplyHost.Text = "申请主讲";
            }
            else if (btnApplyHost.Text == "取消主讲")
            {
                CancelControl();
            }
        }

        /// <summary>
        /// Blank or whitespace-only input just clears the box. Otherwise the untrimmed text goes to
        /// everyone and a trimmed echo is added locally under the self label. For example, "  hi "
        /// is sent as is and shows as "自己: hi" followed by a line break.
        /// </summary>
        private void btnSendChat_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            if (tbInputBox.Text.Trim() == null || tbInputBox.Text.Trim() == "")
            {
                tbInputBox.Text = null;
                return;
            }
            JSONChat jp = new JSONChat();
            jp.Code = CODE.Chat;
            jp.Nickname = _localUser.Nickname;
            jp.Message = tbInputBox.Text;
            ZalreVia.SendTextMessageToAll(jp.GetJson());
            string str = string.Format("{0}: {1}\r\n", "自己", tbInputBox.Text.Trim());
            tbChatBox.AppendText(str);
            tbInputBox.Text = null;
        }

        /// <summary>
        /// Two-state version of the host button: the text switches between the apply-to-speak and
        /// cancel-speak labels, sending ApplyRaiseHands or CancelRaiseHands to the teacher.
        /// </summary>
        private void btnApplySpeak_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            if (btnApplySpeak.Text == "申请发言")
            {
                JSONPacket jp = new JSONPacket();
                jp.Code = CODE.ApplyRaiseHands;
                jp.Nickname = _localUser.Nickname;
                if (_teacherAndStudentUser == null)
                {
                    return;
                }
                ZalreVia.SendTextMessage(_teacherAndStudentUser.Teacher.AnyChatId, jp.GetJson());
                btnApplySpeak.ForeColor = Color.FromArgb(149, 149, 149);
                btnApplySpeak.BackgroundImage = Resources.Video_CancelRaiseHands;
                btnApplySpeak.Text = "取消发言";
            }
            else if (btnApplySpeak.Text == "取消发言")
            {
                JSONPacket jp = new JSONPacket();
                jp.Code = CODE.CancelRaiseHands;
                jp.Nickname = _localUser.Nickname;
                ZalreVia.SendTextMessage(_teacherAndStudentUser.Teacher.AnyChatId, jp.GetJson());
                btnApplySpeak.ForeColor = Color.FromArgb(0, 160, 233);
                btnApplySpeak.BackgroundImage = Resources.Video_RaiseHands;
                btnApplySpeak.Text = "申请发言";
            }
        }

        #endregion

        /// <summary>
        /// Moves the image list and its paging buttons into pnlButtom and parks the video list and
        /// its buttons on tabVideo. The active button turns blue and the inactive one grey, and
        /// panel4 is placed 10 pixels right of the active button. btnVideoBrowse_Click performs the
        /// exact inverse.
        /// </summary>
        private void SwitchImageBrowse()
        {
            pnlHeadList.Parent = tabVideo;
            btnCancelRaiseHands.Parent = tabVideo;
            btnNextBatchVideo.Parent = tabVideo;
            btnNextOneVideo.Parent = tabVideo;
            btnPriorBatchVideo.Parent = tabVideo;
            btnPriorOneVideo.Parent = tabVideo;
            btnVideoBrowse.ForeColor = Color.FromArgb(149, 149, 149);
            pnlImageList.Parent = pnlButtom;
            btnChooseFolder.Parent = pnlButtom;
            btnDeletePic.Parent = pnlButtom;
            btnPriorOneImage.Parent = pnlButtom;
            btnPriorBatchImage.Parent = pnlButtom;
            btnNextOneImage.Parent = pnlButtom;
            btnNextBatchImage.Parent = pnlButtom;
            btnImageBrowse.ForeColor = Color.FromArgb(0, 160, 233);
            panel4.Left = btnImageBrowse.Left + 10;
        }

        private void btnImageBrowse_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            // Only administrative users may switch to image browsing; switching back to videos has
            // no such check.
            if (!_userState.Administrative)
                return;
            SwitchImageBrowse();
        }

        private void btnVideoBrowse_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            pnlImageList.Parent = tabPicture;
            btnChooseFolder.Parent = tabPicture;
            btnDeletePic.Parent = tabPicture;
            btnPriorOneImage.Parent = tabPicture;
            btnPriorBatchImage.Parent = tabPicture;
            btnNextOneImage.Parent = tabPicture;
            btnNextBatchImage.Parent = tabPicture;
            btnImageBrowse.ForeColor = Color.FromArgb(149, 149, 149);
            pnlHeadList.Parent = pnlButtom;
            btnCancelRaiseHands.Parent = pnlButtom;
            btnPriorOneVideo.Parent = pnlButtom;
            btnPriorBatchVideo.Parent = pnlButtom;
            btnNextOneVideo.Parent = pnlButtom;
            btnNextBatchVideo.Parent = pnlButtom;
            btnVideoBrowse.ForeColor = Color.FromArgb(0, 160, 233);
            panel4.Left = btnVideoBrowse.Left + 10;
        }

        /// <summary>
        /// Pages one user toward the front. GetFrontSwitchUser supplies the displayed users that
        /// may be swapped out (SourceList) and the hidden users that would come in (TargetList). An
        /// empty source list means every shown user has a raised hand; an empty target list means
        /// nobody is left to show. Either case shows a timed prompt and changes nothing.
        /// </summary>
        private void btnPriorOneVideo_Click(object sender, EventArgs e)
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
            SwitchSingleUserToFront(switchUser);
            // One target has been used, so TargetCount - 1 remain; for example, 4 waiting users
            // leave 3, which decides whether the prior buttons stay available.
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
            SwitchSingleUserToBehind(switchUser);
            SetNextButtonState(switchUser.TargetCount - 1);
            DisplayOrder();
        }

        /// <summary>
        /// Pages a whole batch toward the front. A batch of one reuses the single-step path.
        /// Otherwise each source user has its video stopped if running, is marked not displayed and
        /// is removed from the display list. The targets are then either appended at the end or
        /// inserted where the sources began.
        /// </summary>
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
            if (switchUser.Count == 1)
            {
                SwitchSingleUserToFront(switchUser);
            }
            else
            {
                foreach (RemoteUser ru in switchUser.SourceList)
                {
                    if (ru.IsVideo)
                    {
                        EndRemoteVideo(ru, VideoType.StudentHead);
                    }
                    SetRemoteNotDisplayState(ru);
                    _displayRemoteUserList.Remove(ru);
                }
                // When every source user left, the targets are appended starting at the current
                // list length, and each video starts as it is added.
                if (switchUser.SourceCount == switchUser.Count)
                {
                    int index = _displayRemoteUserList.Count;

                    foreach (RemoteUser ru in switchUser.TargetList)
                    {
                        SetRemoteBehindLocation(ru, index);
                        _displayRemoteUserList.Add(ru);
                        if (ru.IsVideo)
                        {
                            StartRemoteVideo(ru, VideoType.StudentHead, null, ru.HeadVideo, false);
                        }
                        index++;
                    }

                }
                else
                {
                    // Otherwise the targets are inserted from SourceStartIndex. For example, with
                    // SourceStartIndex 2 and three targets they land at 2, 3 and 4, index ends at
                    // 5, and MoveDisplayRemoteVideo shifts the users from 5 onward before any
                    // target video starts.
                    int index = switchUser.SourceStartIndex;
                    foreach (RemoteUser ru in switchUser.TargetList)
                    {

                        SetRemoteBehindLocation(ru, index);
                        _displayRemoteUserList.Insert(index, ru);
                        index++;
                    }
                    MoveDisplayRemoteVideo(index);

                    foreach (RemoteUser ru in switchUser.TargetList)
                    {
                        if (ru.IsVideo)
                        {
                            StartRemoteVideo(ru, VideoType.StudentHead, null, ru.HeadVideo, false);
                        }
                    }
                }
            }
            // TargetCount - Count users remain waiting after this batch.
            SetPriorButtonState(switchUser.TargetCount - switchUser.Count);
            DisplayOrder();
        }

        /// <summary>
        /// Pages a batch toward the back. Sources are stopped and removed as in the prior-batch
        /// handler. If more sources exist than the batch size, the users left behind are shifted
        /// down from SourceStartIndex. Targets are always appended at the end, with each video
        /// started before the user is added to the list.
        /// </summary>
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
            if (switchUser.Count == 1)
            {
                SwitchSingleUserToBehind(switchUser);
            }
            else
            {
                foreach (RemoteUser ru in switchUser.SourceList)
                {
                    if (ru.IsVideo)
                    {
                        EndRemoteVideo(ru, VideoType.StudentHead);
                    }
                    SetRemoteNotDisplayState(ru);
                    _displayRemoteUserList.Remove(ru);
                }
                if (switchUser.SourceCount > switchUser.Count)
                {
                    MoveDisplayRemoteVideo(switchUser.SourceStartIndex);
                }
                int index = _displayRemoteUserList.Count;
                foreach (RemoteUser ru in switchUser.TargetList)
                {

                    SetRemoteBehindLocation(ru, index);
                    if (ru.IsVideo)
                    {
                        StartRemoteVideo(ru, VideoType.StudentHead, null, ru.HeadVideo, false);
                    }
                    _displayRemoteUserList.Add(ru);
                    index++;
                }
            }
            SetNextButtonState(switchUser.TargetCount - switchUser.Count);
            DisplayOrder();
        }

        /// <summary>
        /// Both synchronous buttons do nothing when the class is already in the requested mode.
        /// </summary>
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
            if (_userState.IsSynchronous)
            {
                return;
            }
            SetSynchronous();
        }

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

        /// <summary>
        /// Closes the form whether or not the user is a visitor. During playback, the player's
        /// frame, duration and position callbacks are set to IntPtr.Zero before FfplayQuit. A
        /// teacher also broadcasts StopVideo with value 0. The form then aborts any download
        /// thread, stops the screen-capture timers, closes and disposes the screen capture, and
        /// stops the remaining timers before closing.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            if (isPlaying)
            {
                JCPlayer.SetFrameCallback(IntPtr.Zero);
                JCPlayer.SetVideoDuartionCallback(IntPtr.Zero);
                JCPlayer.SetgetVideoPositionCallback(IntPtr.Zero);
                JCPlayer.FfplayQuit();
                if (_userState.Administrative)
                {
                    JSONPlayerPacket jpp = new JSONPlayerPacket();
                    jpp.Code = JCPLAYERCODE.StopVideo;
                    jpp.NickName = _localUser.Nickname;
                    jpp.Value = 0;
                    SendCommandPacket(jpp);
                }
                Thread.Sleep(500);//释放资源有一定延迟
            }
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
            // Setting DialogResult to No before Close means a caller using ShowDialog receives No.
            DialogResult = System.Windows.Forms.DialogResult.No;
            this.Close();
        }

        private void btnMember_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            HideChat();
            ShowMember();
        }

        /// <summary>
        /// Opening chat clears the unread label and resets the unread message counter to zero.
        /// </summary>
        private void btnChat_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            HideMember();
            ShowChat();
            lbChat.Text = null;
            _count.Message = 0;
        }

        /// <summary>
        /// A hidden parent hides its children, so collapsing pnlLeft moves btnLeft onto the form at
        /// its left edge as a 23x84 tab. Expanding puts it back inside the panel as a 12x19 arrow
        /// at (286, 486), reparenting it before the panel is shown.
        /// </summary>
        private void btnLeft_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            if (pnlLeft.Visible)
            {
                pnlLeft.Visible = false;
                btnLeft.Left = 0;
                btnLeft.Top = 534;
                btnLeft.Size = new Size(23, 84);
                btnLeft.BackColor = Color.FromArgb(28, 29, 32);
                btnLeft.BackgroundImage = Resources.Video_MoveRight5;
                btnLeft.Parent = this;

            }
            else
            {
                btnLeft.Left = 286;
                btnLeft.Top = 486;
                btnLeft.Size = new Size(12, 19);
                btnLeft.BackColor = Color.FromArgb(44, 46, 52);
                btnLeft.BackgroundImage = Resources.Video_LeftShift1;
                btnLeft.Parent = pnlLeft;
                pnlLeft.Visible = true;
            }
        }

        /// <summary>
        /// Mirror of the left toggle. The collapsed tab sits at x 1895 on the form; when expanded,
        /// the arrow sits at x 10 inside pnlRight.
        /// </summary>
        private void btnRight_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            if (pnlRight.Visible)
            {
                pnlRight.Visible = false;
                btnRight.Left = 1895;
                btnRight.Top = 534;
                btnRight.BackgroundImage = Resources.Video_LeftShift5;
                btnRight.Size = new Size(23, 84);
                btnRight.BackColor = Color.FromArgb(28, 29, 32);
                btnRight.Parent = this;
            }
            else
            {
                btnRight.Left = 10;
                btnRight.Top = 486;
                btnRight.BackgroundImage = Resources.Video_MoveRight1;
                btnRight.Size = new Size(12, 19);
                btnRight.BackColor = Color.FromArgb(44, 46, 52);
                btnRight.Parent = pnlRight;
                pnlRight.Visible = true;
            }
        }

        /// <summary>
        /// Same pattern vertically. The collapsed 84x23 tab sits at (920, 1015) on the form; when
        /// expanded, the 19x12 arrow sits at (630, 13) inside pnlBottom.
        /// </summary>
        private void btnButtom_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            if (pnlButtom.Visible)
            {
                pnlButtom.Visible = false;
                btnButtom.Left = 920;
                btnButtom.Top = 1015;
                btnButtom.Size = new Size(84, 23);
                btnButtom.BackColor = Color.FromArgb(28, 29, 32);
                btnButtom.BackgroundImage = Resources.Video_Up1;
                btnButtom.Parent = this;

            }
            else
            {
                btnButtom.Left = 630;
                btnButtom.Top = 13;
                btnButtom.Size = new Size(19, 12);
                btnButtom.BackColor = Color.FromArgb(44, 46, 52);
                btnButtom.BackgroundImage = Resources.Video_Down;
                btnButtom.Parent = pnlButtom;
                pnlButtom.Visible = true;
            }
        }

        /// <summary>
        /// Reads the whole file into memory, decodes it, draws it onto a new 32-bit ARGB bitmap and
        /// disposes the decoded source. The caller owns the returned bitmap. A missing file or data
        /// that is not an image throws out of this method.
        /// </summary>
        private Image GetImageFile(string imageFile)
        {
            // The file is read through File (not GDI+), so the path's "\\" separators map on Mono.
            // Drawing it into a new Bitmap and disposing the source gives an independent copy.
            Image image = global::System.Drawing.Image.FromStream(new MemoryStream(File.ReadAllBytes(imageFile)));
            Image image1 = new System.Drawing.Bitmap(
                image.Width,
                image.Height,
                System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Graphics g = global::System.Drawing.Graphics.FromImage(image1);
            g.DrawImage(image, 0, 0);
            g.Flush();
            g.Dispose();
            image.Dispose();
            return image1;

        }

        //刷新浏览照片列表
        private void GetBrowseImageList(string directoryName)
        {
            // A missing folder is created, so the scan below sees an empty directory instead of
            // failing.
            if (!Directory.Exists(directoryName))
            {
                Directory.CreateDirectory(directoryName);
            }
            // On the first call the path list is created and DISPLAYIMAGE hidden picture boxes are
            // built into the _recovery pool. Each box has click and double-click handlers, Tag
            // false and the not-selected image. Later calls only clear the path list and reuse the
            // existing boxes.
            if (_userState.BrowseImageList == null)
            {
                _userState.BrowseImageList = new List<string>();
                for (int i = 0; i < DISPLAYIMAGE; i++)
                {
                    PictureBox pb = new PictureBox();
                    pb.Height = MINHEIGHT;
                    pb.Width = MINWIDTH;
                    pb.BackgroundImageLayout = ImageLayout.Stretch;
                    pb.MouseDoubleClick += new MouseEventHandler(ImageMouseDoubleClick);
                    pb.Visible = false;
                    pb.Parent = pnlImageList;
                    pb.ForeColor = Color.FromArgb(28, 29, 32);
                    pb.Image = Resources.Video_NoSelecte;
                    pb.MouseClick += new MouseEventHandler(image_MouseClick);
                    pb.Tag = false;
                    _recovery.BrowseImageList.Add(pb);//创建预存储的对象
                }
            }
            else
            {
                _userState.BrowseImageList.Clear();
            }

            //获取文件
            System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(directoryName);
            // Files are collected from the folder itself and from its immediate subfolders only;
            // deeper levels are not scanned.
            System.IO.DirectoryInfo[] dirInfos = dir.GetDirectories();
            List<System.IO.FileInfo> fileInfoList = new List<System.IO.FileInfo>(dir.GetFiles());
            foreach (System.IO.DirectoryInfo dirInfo in dirInfos)
            {
                System.IO.FileInfo[] fileInfos = dirInfo.GetFiles();
                foreach (System.IO.FileInfo fileInfo in fileInfos)
                {
                    fileInfoList.Add(fileInfo);
                }
            }
            FileInfo[] fifs = fileInfoList.ToArray();
            //排序
            for (int i = 0; i < fifs.Length - 1; i++)
            {
                int m = i;
                DateTime temp = fifs[i].CreationTime;
                for (int j = i + 1; j < fifs.Length; j++)
                {
                    if (fifs[j].CreationTime > temp)
                    {
                        temp = fifs[j].CreationTime;
                        m = j;
                    }
                }
                if (m != i)
                {
                    FileInfo fi = fifs[i];
                    fifs[i] = fifs[m];
                    fifs[m] = fi;
                }
            }
            // Filtering happens after sorting, so the path list keeps the newest-first order.
            // Extensions are compared in lower case, so ".PNG" and ".Jpg" are accepted too.
            foreach (System.IO.FileInfo fileInfo in fifs)
            {
                if (fileInfo.Extension.ToLower() == ".png" ||
                    fileInfo.Extension.ToLower() == ".jpg")
                {
                    _userState.BrowseImageList.Add(fileInfo.FullName);
                }
            }

            // Surplus boxes are hidden and returned to the pool from the end. For example, 5
            // visible boxes and 3 images return the last 2.
            if (_userState.BrowseImageList.Count < _browseImageList.Count)
            {
                int count = _browseImageList.Count - _userState.BrowseImageList.Count;
                for (int i = 0; i < count; i++)
                {
                    PictureBox pb = _browseImageList[_browseImageList.Count - 1];
                    pb.Visible = false;
                    _recovery.BrowseImageList.Add(pb);//回收控件
                    _browseImageList.Remove(pb);
                }
            }
            // At most DISPLAYIMAGE images are shown at once; the rest are reached by paging.
            int maxCount = _userState.BrowseImageList.Count > DISPLAYIMAGE ? DISPLAYIMAGE : _userState.BrowseImageList.Count;
            for (int i = 0; i < maxCount; i++)
            {
                PictureBox pb;
                if (_browseImageList.Count > i)
                {
                    pb = _browseImageList[i];
                }
                else
                {
                    // A missing box is taken from the front of the pool, made visible and placed
                    // INTERVAL * i from the left. Boxes already on screen keep their position.
                    pb = _recovery.BrowseImageList[0];
                    _recovery.BrowseImageList.Remove(pb);
                    pb.Visible = true;
                    pb.Left = INTERVAL * i;
                    _browseImageList.Add(pb);
                }
                // Each shown box gets a freshly loaded bitmap, and the bitmap's Tag records the
                // file path it came from.
                pb.BackgroundImage = GetImageFile(_userState.BrowseImageList[i]);
                pb.BackgroundImage.Tag = _userState.BrowseImageList[i];
            }
            // The view restarts at the first image, so the previous buttons are hidden. The next
            // buttons are offered only when more images exist than fit in the display.
            _userState.BrowseImageIndex = 0;
            btnPriorOneImage.Visible = false;
            btnPriorBatchImage.Visible = false;
            if(_userState.BrowseImageList.Count > DISPLAYIMAGE)
            {
                SetImageButtonCanVisible(ButtonLocation.Right);
            }
            else
            {
                btnNextOneImage.Visible = false;
                btnNextBatchImage.Visible = false;
            }
        }
    }
}
