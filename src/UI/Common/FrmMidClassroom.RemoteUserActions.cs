/*
 * Manages the remote-student side of the classroom form. It swaps video panels between the main
 * slots and student tiles, undoes the previous enlarged view, and toggles a student's audio and
 * head video, broadcasting JSON messages through ZalreVia. It reorders the displayed and
 * not-active student lists when a raised hand is cancelled or a tile is double-clicked into the
 * main view. It also shuts down the player, heartbeat, per-user media and the AnyChat session when
 * the form closes, sets the paging buttons, and runs the courseware selection dialog and its
 * delete and refresh broadcasts. The methods share state through _userState,
 * _displayRemoteUserList, _notActiveRemoteUserList, _activeStudentUser, _pnlRemoteHead and
 * _controlSourceLayoutList.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using System.Media;
using LanriLor.Utility;
using LanriLor.Model;
using LanriLor.Properties;
using LanriLor.WebReference;
using OMCS.Passive;
using System.Runtime.InteropServices;
using System.Threading;
using Newtonsoft.Json;
using OMCS.Passive.WhiteBoard;
using LanriLor.AnyChat;
using ANYCHATAPI;

namespace LanriLor.UI.Common
{
    public partial class FrmMidClassroom : Form
    {
        #region Property

        /// <summary>
        /// UI Control display location
        /// </summary>
        /// <param name="sourcePanel">Source control</param>
        /// <param name="targetPanel">Target control</param>
        private void SwitchPanelLocation(Panel sourcePanel, Panel targetPanel)
        {
            // The target's location, size and parent are saved first because the target is
            // overwritten with the source's values next; without the copies, the source would get
            // its own values back and the two panels would end up in the same place.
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

        /// <summary>
        /// Restore the teacher the prior state
        /// </summary>
        private void RecoveryTeacherPriorState()
        {
            // In synchronous mode the shared operator is the one on screen, otherwise the user's
            // own operator is. Only an enlarged courseware or video view is undone; any other code
            // returns with nothing changed.
            CODE operatorCode = _userState.IsSynchronous ? _userState.SynchronousOperator : _userState.OwnOperator;

            switch (operatorCode)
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
                default:
                    return;
            }
        }

        /// <summary>
        /// Restore the student prior State
        /// </summary>
        /// <param name="newOperator">New operator after restoring the prior state</param>
        private void RecoveryStudentPriorState(CODE newOperator)
        {
            // The same operator choice as for the teacher, but newOperator decides whether the
            // current enlarged view is kept instead of shrunk.
            CODE operatorCode = _userState.IsSynchronous ? _userState.SynchronousOperator : _userState.OwnOperator;

            switch (operatorCode)
            {
                case CODE.EnlargeCoursewareImage:
                    SetPPTButtonLocation(false);
                    break;
                case CODE.EnlargeTeacherHeadVideo:
                    // An enlarged teacher head stays enlarged when the next operation enlarges a
                    // student head or desk video; for any other new operator it is shrunk.
                    if (newOperator == CODE.EnlargeStudentHeadVideo
                        || newOperator == CODE.EnlargeStudentDeskVideo)
                        return;
                    ZalreVia.SwitchVideo(VideoType.TeacherHead, false);
                    break;
                case CODE.EnlargeTeacherDeskVideo:
                    ZalreVia.SwitchVideo(VideoType.TeacherDesk, false);
                    break;
                case CODE.EnlargeStudentHeadVideo:
                    // An enlarged student head stays as it is for any of the eight listed new
                    // operators. For example, going from EnlargeStudentHeadVideo to
                    // EnlargeCoursewareImage returns without shrinking it; only other codes shrink
                    // it.
                    if (newOperator == CODE.EnlargeTeacherHeadVideo
                        || newOperator == CODE.EnlargeStudentHeadVideo
                        || newOperator == CODE.EnlargeStudentDeskVideo
                        || newOperator == CODE.EnlargeOwnHeadVideo
                        || newOperator == CODE.EnlargeOwnDeskVideo
                        || newOperator == CODE.EnlargeCoursewareImage
                        || newOperator == CODE.EnlargeWhiteBoard
                        || newOperator == CODE.PushCoursewareImageToWhiteBoard)
                        return;
                    ZalreVia.SwitchVideo(VideoType.StudentHead, false);
                    break;
                case CODE.EnlargeStudentDeskVideo:
                    if (newOperator == CODE.EnlargeTeacherHeadVideo
                        || newOperator == CODE.EnlargeStudentHeadVideo
                        || newOperator == CODE.EnlargeStudentDeskVideo
                        || newOperator == CODE.EnlargeOwnHeadVideo
                        || newOperator == CODE.EnlargeOwnDeskVideo
                        || newOperator == CODE.EnlargeCoursewareImage
                        || newOperator == CODE.EnlargeWhiteBoard
                        || newOperator == CODE.PushCoursewareImageToWhiteBoard)
                        return;
                    ZalreVia.SwitchVideo(VideoType.StudentDesk, false);
                    break;
                // The local student's own head and desk views use the student video slots, so
                // undoing them shrinks VideoType.StudentHead or StudentDesk.
                case CODE.EnlargeOwnHeadVideo:
                    ZalreVia.SwitchVideo(VideoType.StudentHead, false);
                    break;
                case CODE.EnlargeOwnDeskVideo:
                    ZalreVia.SwitchVideo(VideoType.StudentDesk, false);
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Amplification student desk video
        /// </summary>
        private void EnlargeStudentDeskVideo()
        {
            // The video state is read before the swap so that RefreshVideoPos can restore labels
            // and borders against the layout as it was before the desk panel moved.
            SourceVideoState state = GetSourceVideoState();

            SwitchLocation(lbRemoteDesk, pnlRemoteDesk);
            ZalreVia.SwitchVideo(VideoType.StudentDesk, true);
            // The prior view is undone before the operator code is overwritten below, because
            // RecoveryTeacherPriorState reads that code. If the order were reversed, it would read
            // EnlargeStudentDeskVideo and shrink the desk video that was just enlarged.
            RecoveryTeacherPriorState();

            //Refresh three states (display label control and border) before displaying video control
            RefreshVideoPos(state);

            // The code is stored in the same slot (synchronous or own) that the recovery methods
            // read, so the next switch undoes this enlargement.
            if (_userState.IsSynchronous)
                _userState.SynchronousOperator = CODE.EnlargeStudentDeskVideo;
            else
                _userState.OwnOperator = CODE.EnlargeStudentDeskVideo;
        }

        #endregion

        /// <summary>
        /// Looks up the user record by ID through the web service, then downloads the head image
        /// from PubUtility.website plus the user's HeadImagePath. It returns false with img left
        /// null when the result check fails or when any exception occurs.
        /// </summary>
        private bool GetHeadImageFromNet(int userId, UserType userType, out Image img)
        {
            img = null;
            try
            {
                MyWebService myWebService = new MyWebService();
                UserResult userResult = myWebService.GetUserById(0, userId);
                // When WebUtility.Check rejects the result's success flag, version flag or error
                // prompt, no image request is made.
                if (!LanriLor.Utility.WebUtility.Check(userResult.IsSuccess, userResult.IsCurrentVersion, userResult.ErrorPrompt))
                    return false;
                LanriLor.WebReference.User user = userResult.User;
                System.Net.WebRequest getImageWebRequest;
                if (user.WebSiteId == 0)
                    getImageWebRequest = System.Net.WebRequest.Create(PubUtility.website + user.HeadImagePath);
                else
                    getImageWebRequest = System.Net.WebRequest.Create(PubUtility.website + user.HeadImagePath);
                // The image is built from what ReadToMemory returns for the response stream, and
                // the response is disposed when the using block ends.
                using (WebResponse webResponse = getImageWebRequest.GetResponse())
                    img = Image.FromStream(LanriLor.Utility.WebUtility.ReadToMemory(webResponse.GetResponseStream()));
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, such as a network error, an unreadable image or a missing user
                // record, is shown to the user in a message box and reported as false.
                MessageBox.Show(ex.Message);
                return false;
            }
        }

        #region Click event

        /// <summary>
        /// Control remote audio
        /// </summary>
        private void remoteOpenSpeakClick(object sender, EventArgs e)
        {
            // Visitors only see the timed notice, and nothing is toggled.
            if (IsVisitorOperator())
                return;

            // The sender must be a Label whose Tag holds the RemoteUser; any other sender makes
            // the cast throw.
            Label controlLabel = (Label)sender;
            RemoteUser remoteUser = (RemoteUser)controlLabel.Tag;

            CODE code;
            // A speaking student is muted and StopStudentSpeak is chosen. Otherwise audio starts
            // and any raised hand is cleared, because being allowed to speak answers the raised
            // hand.
            if (remoteUser.IsSpeak)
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

            // The flag is flipped only after either branch has run, so it matches the audio state
            // that was just set.
            remoteUser.IsSpeak = !remoteUser.IsSpeak;

            JSONSRemote jsonRemote = new JSONSRemote();
            jsonRemote.Code = CODE.Chat;
            jsonRemote.Nickname = _localUser.Nickname;
            jsonRemote.Code = code;
            jsonRemote.RemoteAnyChatId = remoteUser.AnyChatId;
            // The message carries the chosen start or stop code and the student's AnyChatId, and
            // it goes to every user in the room.
            ZalreVia.SendTextMessageToAll(jsonRemote.GetJson());
        }

        /// <summary>
        /// Returns true, after showing a notice box that closes itself after 3000 ms, when the
        /// local user is a visitor. The click handlers call it first so that visitors cannot change
        /// anything.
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

        /// <summary>
        /// RemoteUser To behind (After all the user can not be raised hands and the operator flag)
        /// </summary>
        /// <param name="moveUser">Remote user to be moved</param>
        private void MoveToBehindLocation(RemoteUser moveUser)
        {
            // Moves the user behind the run of directly following users who are raising hands or
            // are operators, so those users keep priority. For example, with [A, B(raised),
            // C(operator), D], moving A stops the loop at D; newIndexUser is C at index 2, and
            // after A is removed Insert(2, A) gives [B, C, A, D].
            int oldIndex = _displayRemoteUserList.IndexOf(moveUser);
            RemoteUser newIndexUser = null;
            for (int index = oldIndex + 1; index < _displayRemoteUserList.Count; index++)
            {
                if (!_displayRemoteUserList[index].IsRaiseHands && !_displayRemoteUserList[index].IsOperator)
                    break;
                newIndexUser = _displayRemoteUserList[index];
            }

            // When the next user is neither raising hands nor an operator, no move is needed and
            // the order stays as it is.
            if (newIndexUser == null)
                return;

            int newIndex = _displayRemoteUserList.IndexOf(newIndexUser);

            _displayRemoteUserList.Remove(moveUser);
            // newIndex is read before the removal, and moveUser stood before newIndexUser, so that
            // index now falls just after newIndexUser. When newIndexUser was last, the index
            // equals Count and the user is appended.
            if (newIndex == _displayRemoteUserList.Count)
                _displayRemoteUserList.Add(moveUser);
            else
                _displayRemoteUserList.Insert(newIndex, moveUser);

            // The not-active list gets the same move, based on newIndexUser's position there. The
            // user lands just after newIndexUser only if it also stood before that user in this
            // list.
            newIndex = _notActiveRemoteUserList.IndexOf(newIndexUser);

            _notActiveRemoteUserList.Remove(moveUser);
            if (newIndex == _notActiveRemoteUserList.Count)
                _notActiveRemoteUserList.Add(moveUser);
            else
                _notActiveRemoteUserList.Insert(newIndex, moveUser);

            // Tiles are redrawn from the moved user's old index onward, because every tile from
            // there on has shifted by one.
            MoveDisplayRemoteVideo(oldIndex);
        }

        private void raiseHandsClick(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
                return;

            Label controlLabel = (Label)sender;
            RemoteUser user = (RemoteUser)controlLabel.Tag;

            // Only a raised hand can be cancelled; clicking the label otherwise does nothing.
            if (!user.IsRaiseHands)
                return;

            user.IsRaiseHands = false;
            user.RaiseHands.Visible = false;
            JSONPacket jsonPacket = new JSONPacket();
            jsonPacket.Code = CODE.CancelRaiseHands;
            jsonPacket.Nickname = _localUser.Nickname;
            // The cancel message goes only to that student, whereas speak changes are sent to
            // everyone.
            ZalreVia.SendTextMessage(user.AnyChatId, jsonPacket.GetJson());

            // Operators keep their place. Other users are pushed behind the remaining run of
            // raised-hand and operator users.
            if (user.IsOperator)
                return;

            MoveToBehindLocation(user);
        }

        private void raiseHands_MouseEnter(object sender, EventArgs e)
        {
            Label controlLabel = (Label)sender;
            RemoteUser user = (RemoteUser)controlLabel.Tag;

            if (!user.IsRaiseHands)
                return;

            // While the pointer is over a raised hand, the timer is paused and the label shows the
            // cancel caption. MouseLeave below restarts the timer and restores the raise-hand
            // caption.
            timer.Enabled = false;
            user.RaiseHands.Text = "取消";
        }

        private void raiseHands_MouseLeave(object sender, EventArgs e)
        {
            Label controlLabel = (Label)sender;
            RemoteUser user = (RemoteUser)controlLabel.Tag;

            if (!user.IsRaiseHands)
                return;

            timer.Enabled = true;
            user.RaiseHands.Text = "举手";
        }

        private Image GetUserHeadImage(int anyChatId)
        {
            // Searches _userHeadImageList linearly and returns the background image of the first
            // entry with a matching AnyChatId. It returns null when no entry matches, which leaves
            // the tile with no background.
            foreach (UserHeadImage userHeadImage in _userHeadImageList)
            {
                if (userHeadImage.AnyChatId == anyChatId)
                    return userHeadImage.HeadImage.BackgroundImage;
            }
            return null;
        }

        /// <summary>
        /// Control remote video
        /// </summary>
        private void remoteOpenVideoClick(object sender, EventArgs e)
        {
            Label controlLabel = (Label)sender;
            RemoteUser remoteUser = (RemoteUser)controlLabel.Tag;

            // Toggles only the head video, with no visitor check and no message sent. Turning the
            // video off puts the cached head image back on the tile; turning it on clears the
            // background before the video starts into HeadVideo.
            if (remoteUser.IsVideo)
            {
                remoteUser.IsVideo = false;
                controlLabel.Image = Resources.Video_NoSelecte;
                EndRemoteVideo(remoteUser, VideoType.StudentHead);

                remoteUser.HeadVideo.BackgroundImage = GetUserHeadImage(remoteUser.AnyChatId);
            }
            else
            {
                remoteUser.IsVideo = true;
                controlLabel.Image = Resources.Video_Selected;
                remoteUser.HeadVideo.BackgroundImage = null;
                StartRemoteVideo(remoteUser, VideoType.StudentHead, null, remoteUser.HeadVideo, false);
            }
        }

        /// <summary>
        /// Bottommost double-click event of remote video
        /// </summary>
        /// <param name="remoteUser">RemoteUser</param>
        private void DoubleClickBottomHeadVideo(RemoteUser remoteUser)
        {
            // A main panel counts as enlarged when its height is at least STANDARDHEIGHT. These
            // flags decide whether the new videos start enlarged and whether a sync message is
            // sent at the end.
            bool enlargeHeadCameras=_pnlRemoteHead.Height >= STANDARDHEIGHT;
            bool enlargeDeskCameras = pnlRemoteDesk.Height >= STANDARDHEIGHT; 
            // When the student has no usable cameras, both flags drop to false. The videos then
            // start at normal size and no JSONSRemoteVideo message is sent.
            bool hasCameras = StudentCamerasAvailable(enlargeHeadCameras,enlargeDeskCameras , remoteUser);
            if (!hasCameras)
            {
                enlargeHeadCameras = false;
                enlargeDeskCameras = false; 
            }

            // If the user right after the clicked one is raising hands or is an operator, the
            // clicked user moves to the end of the display list and all tiles are redrawn from
            // index 0. For example, clicking A in [A, B(raised), C] gives [B, C, A].
            int activeIndex = _displayRemoteUserList.IndexOf(remoteUser);
            if(activeIndex<_displayRemoteUserList.Count-1)
            {
                if (_displayRemoteUserList[activeIndex+1].IsRaiseHands || _displayRemoteUserList[activeIndex + 1].IsOperator)
                {
                    RemoteUser fristUser = _displayRemoteUserList[_displayRemoteUserList.Count - 1];
                    _displayRemoteUserList.Remove(remoteUser);
                    _displayRemoteUserList.Add(remoteUser);

                    _notActiveRemoteUserList.Remove(remoteUser);
                    // In the not-active list the user is placed right after whoever was last in
                    // the display list. If that user is not found, IndexOf returns -1, so the
                    // index becomes 0 and the user goes to the front.
                    int frontIndex = _notActiveRemoteUserList.IndexOf(fristUser) + 1;
                    if (frontIndex == _notActiveRemoteUserList.Count)
                        _notActiveRemoteUserList.Add(remoteUser);
                    else
                        _notActiveRemoteUserList.Insert(frontIndex, remoteUser);
                    MoveDisplayRemoteVideo(0);
                }
            }

            // The clicked user's head tile trades location, size and parent with the main head
            // panel. The tile becomes the main view, and the old main panel moves into the tile's
            // spot.
            SwitchPanelLocation(_pnlRemoteHead, remoteUser.HeadVideo);
            // When a camera is unavailable, a placeholder is shown instead: Video_MinLose on the
            // old active student's panel, now in the small slot, and Video_Lose on the clicked
            // user's panel, now in the main slot.
            if (!_activeStudentUser.HeadCamerasAvailable)
                _pnlRemoteHead.BackgroundImage = Resources.Video_MinLose;
            if (!remoteUser.HeadCamerasAvailable)
                remoteUser.HeadVideo.BackgroundImage = Resources.Video_Lose;

            // Both videos of the old active student are stopped. Its head video is then restarted
            // alone into _pnlRemoteHead, which still refers to the old panel now sitting at the
            // tile position.
            EndRemoteVideo(_activeStudentUser, VideoType.StudentDesk);
            EndRemoteVideo(_activeStudentUser, VideoType.StudentHead);

            // Only the student in the main view speaks through this path: the old active student's
            // audio is stopped and announced, and the new one's is started and announced.
            if (_activeStudentUser.IsSpeak)
            {
                ZalreVia.EndAudio(_activeStudentUser.AnyChatId);
                _activeStudentUser.IsSpeak = !_activeStudentUser.IsSpeak;
                ZalreVia.SendTextMessageToAll(
                    new JSONSRemote()
                    {
                        Nickname = _localUser.Nickname,
                        Code = CODE.StopStudentSpeak,
                        RemoteAnyChatId = _activeStudentUser.AnyChatId
                    }.GetJson());
            }
            StartRemoteVideo(_activeStudentUser, VideoType.StudentHead, null, _pnlRemoteHead, false);
            // The new student's desk video starts in the main desk panel, enlarged only when the
            // desk panel was enlarged and cameras are available.
            StartRemoteVideo(remoteUser, VideoType.StudentDesk, lbRemoteDesk, pnlRemoteDesk, enlargeDeskCameras);

            // A head video that is already running is only repositioned in its new panel;
            // otherwise it is started there, using the enlargement flag computed above.
            if (remoteUser.IsVideo)
            {
                RefreshRemoteVideoPos(remoteUser, VideoType.StudentHead, remoteUser.HeadVideo);
                lbRemoteHead.Text = remoteUser.Nickname + "（头像）";
            }
            else
            {
                remoteUser.HeadVideo.BackgroundImage = null;
                StartRemoteVideo(remoteUser, VideoType.StudentHead, lbRemoteHead, remoteUser.HeadVideo, enlargeHeadCameras);
            }

            if (!remoteUser.IsSpeak)
            {
                ZalreVia.StartAudio(remoteUser.AnyChatId);
                remoteUser.IsSpeak = !remoteUser.IsSpeak;
                ZalreVia.SendTextMessageToAll(
                    new JSONSRemote()
                    {
                        Nickname = _localUser.Nickname,
                        Code = CODE.StartStudentSpeak,
                        RemoteAnyChatId = remoteUser.AnyChatId
                    }.GetJson());
            }

            // The layout entry stored under the old main head panel is moved to the clicked user's
            // HeadVideo, which now fills the main slot, and _pnlRemoteHead is pointed at that
            // panel. The old key is removed first so that each panel keeps a single entry.
            ControlLayout controlLayout = _controlSourceLayoutList[_pnlRemoteHead];
            _controlSourceLayoutList.Remove(_pnlRemoteHead);
            _controlSourceLayoutList.Add(remoteUser.HeadVideo, controlLayout);
            _pnlRemoteHead = remoteUser.HeadVideo;
            // MainPanel is updated only when the head panel was the enlarged one.
            if (enlargeHeadCameras)
                _userState.MainPanel = _pnlRemoteHead;

            // The indexes are read after any reordering above, so the swap below writes the old
            // active student into the clicked user's current slot in both lists.
            int oldIndex = _displayRemoteUserList.IndexOf(remoteUser);
            int notActiveIndex = _notActiveRemoteUserList.IndexOf(remoteUser);

            // The new main-view student's tile controls are hidden and its raised hand is cleared,
            // since it no longer shows as a tile.
            remoteUser.NicknameDis.Visible = false;
            remoteUser.OpenVideo.Visible = false;
            remoteUser.OpenSpeak.Visible = false;
            remoteUser.Operator.Visible = false;
            remoteUser.RaiseHands.Visible = false;
            remoteUser.OpenVideo.Image = Resources.Video_Selected;
            remoteUser.RaiseHands.Text = string.Empty;
            remoteUser.IsRaiseHands = false;

            // The old active student becomes a tile again, with its label, video and speak
            // controls shown in white on blue (0, 160, 233) and its speak icon reset to off.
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
            _activeStudentUser.OpenSpeak.Image = Resources.Video_NoSelecte;
            _activeStudentUser.Operator.ForeColor = Color.White;
            _activeStudentUser.Operator.BackColor = Color.FromArgb(0, 160, 233);
            // The handlers are removed before being added, so repeated swaps never attach the same
            // handler twice. Removing a handler that was never attached has no effect.
            _activeStudentUser.Operator.MouseClick -= new MouseEventHandler(Operator_MouseClick);
            _activeStudentUser.Operator.MouseEnter -= new EventHandler(Operator_MouseEnter);
            _activeStudentUser.Operator.MouseLeave -= new EventHandler(Operator_MouseLeave);
            _activeStudentUser.Operator.MouseClick += new MouseEventHandler(Operator_MouseClick);
            _activeStudentUser.Operator.MouseEnter += new EventHandler(Operator_MouseEnter);
            _activeStudentUser.Operator.MouseLeave += new EventHandler(Operator_MouseLeave);
            _activeStudentUser.RaiseHands.ForeColor = Color.White;
            _activeStudentUser.RaiseHands.BackColor = Color.FromArgb(0, 160, 233);
            _activeStudentUser.RaiseHands.Size = new Size(34, 21);

            // The clicked user becomes _activeStudentUser. The local remoteUser now holds the old
            // active student, who takes the clicked user's place in both lists.
            RemoteUser temp = _activeStudentUser;
            _activeStudentUser = remoteUser;
            remoteUser = temp;
            _displayRemoteUserList[oldIndex] = remoteUser;
            _notActiveRemoteUserList[notActiveIndex] = remoteUser;

            // When either main panel was enlarged, the current SynchronousOperator is broadcast
            // together with the new active student's AnyChatId.
            if (enlargeHeadCameras || enlargeDeskCameras)
                ZalreVia.SendTextMessageToAll(
                    new JSONSRemoteVideo()
                    {
                        Code = _userState.SynchronousOperator,
                        Nickname = _localUser.Nickname,
                        RemoteAnyChatId = _activeStudentUser.AnyChatId
                    }.GetJson());
        }

        private void EndRemoteAllHeadVideoAndAudio()
        {
            // Ends the head video and audio of each displayed user whose flag is set; the flags
            // themselves are left unchanged here.
            foreach (RemoteUser remoteUser in _displayRemoteUserList)
            {
                if (remoteUser.IsVideo)
                    EndRemoteVideo(remoteUser, VideoType.StudentHead);
                if (remoteUser.IsSpeak)
                    ZalreVia.EndAudio(remoteUser.AnyChatId);
            }
        }

        #endregion

        /// <summary>
        /// Close the AnyChat audio and video
        /// </summary>
        public void ReleaseAnyChat()
        {
            // Logs out of the AnyChat core before releasing it.
            AnyChatCoreSDK.Logout();
            AnyChatCoreSDK.Release();
        }

        #region Classroom_FormClosed

        private void TeacherEndVideoAndAudio()
        {
            // On the teacher side, the active student's head video, desk video and audio are ended
            // and the reference is cleared, and then every displayed user's head video and audio
            // are ended.
            if (_activeStudentUser != null)
            {
                EndRemoteVideo(_activeStudentUser, VideoType.StudentHead);
                EndRemoteVideo(_activeStudentUser, VideoType.StudentDesk);
                ZalreVia.EndAudio(_activeStudentUser.AnyChatId);
                _activeStudentUser = null;
            }
            EndRemoteAllHeadVideoAndAudio();
        }

        private void StudentEndVideoAndAudio()
        {
            // userId records the student whose audio has already been ended, so the speaker loop
            // below skips that ID; it stays 0 when there is no paired student.
            int userId = 0;
            if (_teacherAndStudentUser != null)
            {
                // Without a paired student, only the teacher's head video is ended, and only if it
                // was started. With one, that student's video of its recorded type and its audio
                // are ended.
                if (_teacherAndStudentUser.Student == null)
                {
                    if (_teacherAndStudentUser.TeacherStartHeadVideo)
                        EndRemoteVideo(_teacherAndStudentUser.Teacher, VideoType.TeacherHead);
                }
                else
                {
                    EndRemoteVideo(_teacherAndStudentUser.Student, _teacherAndStudentUser.StudentVideoType);
                    ZalreVia.EndAudio(_teacherAndStudentUser.Student.AnyChatId);
                    userId = _teacherAndStudentUser.Student.AnyChatId;
                }
                // The teacher's desk video is ended only if it was started, while the teacher's
                // audio is ended whenever a pair exists.
                if (_teacherAndStudentUser.TeacherStartDeskVideo)
                    EndRemoteVideo(_teacherAndStudentUser.Teacher, VideoType.TeacherDesk);
                ZalreVia.EndAudio(_teacherAndStudentUser.Teacher.AnyChatId);

                foreach (int anyChatId in _teacherAndStudentUser.SpeakStudentList)
                {
                    if (anyChatId != userId)
                        ZalreVia.EndAudio(anyChatId);
                }
                // The pair is cleared, so a second call does nothing.
                _teacherAndStudentUser = null;
            }
        }

        /// <summary>
        /// Student leaving
        /// </summary>
        private void LeaveRoom()
        {
            // Tells the web service that this room seat has been left. Any exception is swallowed,
            // so a failure does not surface on the background thread started at close.
            try
            {
                MyWebService myWebService = new MyWebService();
                myWebService.LeaveRoom(0, _teacherCourse.UserOnRoomId);
            }
            catch (Exception)
            {
            }
        }

        private void Classroom_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Any login type other than Normal only disconnects the whiteboard and leaves, logs
            // out of and releases AnyChat. The player, heartbeat, per-user media and the
            // leave-room notice are handled only for Normal logins.
            if (_userState.LoginType != LoginType.Normal)
            {
                whiteBoardConnector1.Disconnect();
                AnyChatCoreSDK.LeaveRoom(_teacherCourse.RoomId);
                AnyChatCoreSDK.Logout();
                AnyChatCoreSDK.Release();
            }
            else
            {
                if (isPlaying)
                {
                    // The player callbacks are set to IntPtr.Zero before the player quits, and the
                    // thread then sleeps 500 ms before the teardown continues.
                    AnyChat.JCPlayer.SetFrameCallback(IntPtr.Zero);
                    AnyChat.JCPlayer.SetVideoDuartionCallback(IntPtr.Zero);
                    AnyChat.JCPlayer.SetgetVideoPositionCallback(IntPtr.Zero);
                    AnyChat.JCPlayer.FfplayQuit();
                    isPlaying = false;
                    Thread.Sleep(500);
                }

                if (downVideo != null)
                {
                    downVideo.ThreadAbort();
                }

                // The heartbeat timer is stopped and disposed before the media shutdown.
                _heartbeat.Enabled = false;
                _heartbeat.Dispose();

                // The role-specific media endings, EndAudio(-1) and the local video end all run
                // before LeaveRoom, Logout and Release, which close the AnyChat session those
                // calls go through.
                if (_userState.Administrative)
                    TeacherEndVideoAndAudio();
                else
                    StudentEndVideoAndAudio();
                ZalreVia.EndAudio(-1);
                EndLocalVideo();
                whiteBoardConnector1.Disconnect();
                AnyChatCoreSDK.LeaveRoom(_teacherCourse.RoomId);
                AnyChatCoreSDK.Logout();
                AnyChatCoreSDK.Release();

                // The leave-room web call runs on its own thread, only when the class is not over,
                // so closing the form does not wait on the request.
                if (!isClassOver)
                {
                    Thread thread = new Thread(new ThreadStart(LeaveRoom));
                    thread.Start();
                }

                if (_classOverRemind != null)
                {
                    _classOverRemind.Enabled = false;
                    _classOverRemind.Dispose();

                }

                SystemSetting.ReleaseD3D();
            }
        }

        #endregion

        /// <summary>
        ///Single user into the front
        /// </summary>
        /// <param name="switchUser">The operator switches the user</param>
        private void SwitchSingleUserToFront(SwitchUser switchUser)
        {
            // Takes the last user of each list. The source's head video is stopped and its tile
            // hidden. With more than one source shown, the target is inserted at SourceStartIndex
            // and the tiles after it are redrawn; otherwise it is appended. The target's head
            // video restarts if it is on.
            RemoteUser sourceUser = switchUser.SourceList[switchUser.SourceList.Count - 1];
            RemoteUser targetUser = switchUser.TargetList[switchUser.TargetList.Count - 1];

            if (sourceUser.IsVideo)
                EndRemoteVideo(sourceUser, VideoType.StudentHead);
            SetRemoteNotDisplayState(sourceUser);
            _displayRemoteUserList.Remove(sourceUser);

            if (switchUser.SourceCount > 1)
            {
                SetRemoteBehindLocation(targetUser, switchUser.SourceStartIndex);
                _displayRemoteUserList.Insert(switchUser.SourceStartIndex, targetUser);
                MoveDisplayRemoteVideo(switchUser.SourceStartIndex + 1);
            }
            else
            {
                SetRemoteBehindLocation(targetUser, _displayRemoteUserList.Count);
                _displayRemoteUserList.Add(targetUser);
            }
            if (targetUser.IsVideo)
                StartRemoteVideo(targetUser, VideoType.StudentHead, null, targetUser.HeadVideo, false);
        }

        /// <summary>
        /// Single user behind
        /// </summary>
        /// <param name="switchUser">The operator switches the user</param>
        private void SwitchSingleUserToBehind(SwitchUser switchUser)
        {
            // Takes the first user of each list. The source is removed and, when more than one
            // source is shown, the tiles from SourceStartIndex are redrawn because they shifted
            // left. The target then goes to the end.
            RemoteUser sourceUser = switchUser.SourceList[0];
            RemoteUser targetUser = switchUser.TargetList[0];

            if (sourceUser.IsVideo)
                EndRemoteVideo(sourceUser, VideoType.StudentHead);
            SetRemoteNotDisplayState(sourceUser);
            _displayRemoteUserList.Remove(sourceUser);
            if (switchUser.SourceCount > 1)
                MoveDisplayRemoteVideo(switchUser.SourceStartIndex);

            // The target is placed at Count before the Add below, which is the index it will hold.
            SetRemoteBehindLocation(targetUser, _displayRemoteUserList.Count);
            if (targetUser.IsVideo)
                StartRemoteVideo(targetUser, VideoType.StudentHead, null, targetUser.HeadVideo, false);
            _displayRemoteUserList.Add(targetUser);
        }

        /// <summary>
        /// Prior to switching user navigation
        /// </summary>
        private void SetPriorButtonState(int surplusReplenishCount)
        {
            // Paging back always shows the next buttons, and a surplusReplenishCount of zero hides
            // the prior buttons; SetNextButtonState mirrors this.
            btnNextOneVideo.Visible = true;
            btnNextBatchVideo.Visible = true;

            if (surplusReplenishCount == 0)
            {
                btnPriorOneVideo.Visible = false;
                btnPriorBatchVideo.Visible = false;
            }
        }

        /// <summary>
        /// Switching the user navigation
        /// </summary>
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

        /// <summary>
        /// Display the student order
        /// </summary>
        private void DisplayOrder()
        {
            // Joins nicknames with ", " and adds the first one without a separator because the
            // string is still empty; for example, A, B, C gives "A, B, C". The not-active list is
            // joined the same way.
            string display = string.Empty;
            foreach (RemoteUser user in _displayRemoteUserList)
            {
                if (string.IsNullOrEmpty(display))
                    display += user.Nickname;
                else
                    display += ", " + user.Nickname;
            }

            string notActive = string.Empty;
            foreach (RemoteUser user in _notActiveRemoteUserList)
            {
                if (string.IsNullOrEmpty(notActive))
                    notActive += user.Nickname;
                else
                    notActive += ", " + user.Nickname;
            }
        }

        /// <summary>
        /// Courseware is not exist in local list
        /// </summary>
        /// <param name="coursewareImage">Whether the courseware courseware image in the local list have been deleted</param>
        /// <returns></returns>
        private bool CoursewareAlreadyDelete(CoursewareImage coursewareImage)
        {
            // Compares with == against every value in the image list and returns true when there
            // is no match. A null argument counts as deleted unless the list holds a null value.
            foreach (CoursewareImage item in _userState.CoursewareImageList.Values)
            {
                if (coursewareImage == item)
                    return false;
            }
            return true;
        }

        /// <summary>
        ///Open the selection of courseware form
        /// </summary>
        /// <param name="coursewareId">Courseware id, not never the selected courseware, the courseware ID is -1</param>
        /// <param name="deleteCoursewareIdList">Delete courseware id list</param>
        /// <param name="isChooseCouseware">Whether the selected Courseware</param>
        /// <returns>Whether the selected Courseware</returns>
        private bool ChooseCourseware(out int coursewareId, out List<int> deleteCoursewareIdList, out int isChooseCouseware)
        {
            // The dialog is given the course ID, the image list, the administrative flag and the
            // video list before it is shown modally.
            FrmSelectLecture fsl = new FrmSelectLecture();
            fsl.ShowInTaskbar = false;
            fsl.getTeacherCourseIdAndCoursewareImageListAndIsStudent(_teacherCourse.TeacherCourseId, _userState.CoursewareImageList, _userState.Administrative);
            fsl.ShowCoursewareList(_userState.CoursewareImageList);
            fsl.getCoursewareVideoList(_userState.CoursewareVideoList);
            fsl.ShowVideoList(_userState.CoursewareVideoList);

            DialogResult dr = fsl.ShowDialog();
            // OK means courseware was chosen. The deleted IDs are first removed from the local
            // image list; when none are left, the PPT panel shows a placeholder, both current
            // images are cleared and the PPT buttons are hidden.
            if (dr == DialogResult.OK)
            {
                deleteCoursewareIdList = fsl.GetDeleteCoursewareIdList();

                if (deleteCoursewareIdList.Count > 0)
                {
                    foreach (int deleteCoursewareId in deleteCoursewareIdList)
                        _userState.CoursewareImageList.Remove(deleteCoursewareId);

                    if (_userState.CoursewareImageList.Count == 0)
                    {
                        pnlPPT.BackgroundImage = Resources.Video_NotPPT;
                        _userState.SynchronousCoursewareImage = null;
                        _userState.OwnCoursewareImage = null;
                        _userState.CanPPT = false;
                        btnPriorPPT.Visible = false;
                        btnNextPPT.Visible = false;
                        btnPushBoard.Visible = false;
                    }
                    else if (dr != DialogResult.OK)
                    {
                        CoursewareImage fristCoursewareImage = GetFirstCourseware();
                        if ((_userState.CanControl && CoursewareAlreadyDelete(_userState.SynchronousCoursewareImage)))
                        {
                            //below the Teacher modification image since other students end EnlargeStudentDeskVideo (enquire courseware image) cmd 
                            coursewareId = fristCoursewareImage.CoursewareId;
                            isChooseCouseware = 1;
                            return true;
                        }
                        else if ((!_userState.IsSynchronous && CoursewareAlreadyDelete(_userState.OwnCoursewareImage)))
                        {
                            //In synchronous mode, a separate look at PPT to delete the images, teachers and other students, look at the order in a synchronized manner or other appropriate student image
                            _userState.OwnCoursewareImage = CoursewareAlreadyDelete(_userState.SynchronousCoursewareImage) ? fristCoursewareImage : _userState.SynchronousCoursewareImage;
                            _userState.OwnCoursewareImageIndex = 0;
                            pnlPPT.BackgroundImage = Image.FromFile(_userState.OwnCoursewareImage.ImageFilePathList[0]);
                            btnPriorPPT.Visible = false;
                            btnNextPPT.Visible = _userState.OwnCoursewareImage.ImageFilePathList.Count > 1;
                        }
                    }
                }

                // After the deletions are handled, the chosen courseware ID is returned with
                // choice flag 1.
                coursewareId = fsl.GetChooseCoursewareId();
                isChooseCouseware = 1;
                return dr == DialogResult.OK;
            }
            else if (dr == System.Windows.Forms.DialogResult.Yes)
            {
                coursewareId = fsl.GetChooseVideoId();
                deleteCoursewareIdList = fsl.GetDeleteCoursewareIdList();
                isChooseCouseware = 2;
                return true;
            }
            else
            {
                // Any other result, such as cancelling or closing the dialog, returns false with
                // choice flag -1. The out parameters are still filled from the dialog because
                // every out parameter must be assigned.
                coursewareId = fsl.GetChooseCoursewareId();
                deleteCoursewareIdList = fsl.GetDeleteCoursewareIdList();
                isChooseCouseware = -1;
                return false;
            }
        }

        #region Courseware

        /// <summary>
        /// Set deleted image state
        /// </summary>
        /// <param name="deleteCoursewareIdList">Deleted image ID list</param>
        private void SetCoursewareDeleteState(List<int> deleteCoursewareIdList)
        {
            // The deleted IDs are sent to everyone in the room under the DeleteCourseware code.
            JSONDeleteCourseware jsonDeleteCourseware = new JSONDeleteCourseware();
            jsonDeleteCourseware.Code = CODE.DeleteCourseware;
            jsonDeleteCourseware.Nickname = _localUser.Nickname;
            jsonDeleteCourseware.DeleteCoursewareIdList = deleteCoursewareIdList;
            ZalreVia.SendTextMessageToAll(jsonDeleteCourseware.GetJson());
        }

        /// <summary>
        /// Set the image update state
        /// </summary>
        /// <param name="coursewareId">Courseware ID</param>
        /// <param name="deleteCoursewareIdList">Deleted image ID list</param>
        private void SetCoursewareRefreshState(int coursewareId, List<int> deleteCoursewareIdList)
        {
            // A single RefreshCourseware message carries both the chosen courseware ID and the
            // deleted IDs to everyone in the room.
            JSONRefreshCourseware jsonRefreshCourseware = new JSONRefreshCourseware();
            jsonRefreshCourseware.Code = CODE.RefreshCourseware;
            jsonRefreshCourseware.Nickname = _localUser.Nickname;
            jsonRefreshCourseware.ChooseCoursewareId = coursewareId;
            jsonRefreshCourseware.DeleteCoursewareIdList = deleteCoursewareIdList;
            ZalreVia.SendTextMessageToAll(jsonRefreshCourseware.GetJson());
        }

        #endregion
    }
}
