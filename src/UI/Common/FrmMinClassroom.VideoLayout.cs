/*
 * Handles the classroom form's video layout: students raising hands and cancelling, the order of
 * the remote head videos on display, and which local or remote stream fills which panel. Most
 * switching methods follow the same order. They take a snapshot with GetSourceVideoState, move
 * panels and start or end streams, and then call RefreshVideoPos, which repositions only the
 * streams whose panel moved or resized while still showing the same user. The administrative side
 * works from _activeStudentUser and the paired _displayRemoteUserList and
 * _notActiveRemoteUserList. The other side works from _teacherAndStudentUser, meaning its Student,
 * its StudentVideoType and its Teacher*Video flags. EnquireOperator replies to a newly joined user
 * with the current synchronous operation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LanriLor;
using LanriLor.WebReference;
using LanriLor.Utility;
using LanriLor.Model;
using ESBasic;

namespace LanriLor.UI.Common
{
    public partial class FrmMinClassroom : Form
    {
        #region 举手通知 取消举手通知

        /// <summary>
        /// On the administrative side, the sender is looked up in _notActiveRemoteUserList and its
        /// raise-hand marker is cleared. Nothing happens if the sender is not listed or had no hand
        /// raised. On the other side, the same message means the local speaking request was
        /// refused. The apply button is put back to its idle colour, image and text, and a timed
        /// message box is shown with 3000 as its last argument.
        /// </summary>
        private void CancelRaiseHands(int fromAnyChatId)
        {
            if (_userState.Administrative)
            {
                RemoteUser remoteUser = null;
                foreach (RemoteUser remoteu in this._notActiveRemoteUserList)
                {
                    if (remoteu.AnyChatId == fromAnyChatId)
                    {
                        remoteUser = remoteu;
                        break;
                    }
                }
                if (remoteUser == null)
                {
                    return;
                }
                if (!remoteUser.IsRaiseHands)
                {
                    return;
                }
                remoteUser.IsRaiseHands = false;
                remoteUser.RaiseHands.Text = string.Empty;
                remoteUser.RaiseHands.Visible = false;
                // Operators stop here. Only a non-operator who is still in the display list goes
                // on to raiseHandsClick, which is called with its marker label and a null event
                // argument so that the click handler's logic is reused.
                if (remoteUser.IsOperator)
                {
                    return;
                }
                if (this._displayRemoteUserList.Contains(remoteUser))
                {
                    raiseHandsClick(remoteUser.RaiseHands, null);
                }
            }
            else
            {
                this.btnApplySpeak.ForeColor = Color.FromArgb(0, 160, 233);
                this.btnApplySpeak.Image = Properties.Resources.Video_MiniRaiseHands;
                this.btnApplySpeak.Text = "申请发言";
                PubUtility.MessageBoxTimeoutA((IntPtr)0, "你的发言申请已被拒绝", "提示", 0, 0, 3000);
            }


            return;
        }


        /// <summary>
        /// Requests from the student who is already active are ignored. Display users who have a
        /// hand raised or are operators are counted, and if the count equals DISPLAYREMOTECOUNT the
        /// sender is sent a RaiseHandsFail packet. Otherwise the sender's marker is shown.
        /// </summary>
        private void ApplyRaiseHands(int fromAnyChatId)
        {
            if (_activeStudentUser != null && _activeStudentUser.AnyChatId == fromAnyChatId)
            {
                return;
            }
            int displayCount = 0;
            foreach (RemoteUser remoteu in _displayRemoteUserList)
            {
                if (remoteu.IsRaiseHands || remoteu.IsOperator)
                {
                    displayCount++;
                }
            }
            //如果已经有4个学生在视频中（4个人的视频已经显示了），则拒绝之后申请的所有人。不再显示视频
            if (displayCount == DISPLAYREMOTECOUNT)
            {
                JSONPacket packet = new JSONPacket();
                packet.Code = CODE.RaiseHandsFail;
                packet.Nickname = _localUser.Nickname;
                ZalreVia.SendTextMessage(fromAnyChatId, packet.GetJson());
                return;
            }
            RemoteUser remoteUser = null;
            foreach (RemoteUser remoteu in this._notActiveRemoteUserList)
            {
                if (remoteu.AnyChatId == fromAnyChatId)
                {
                    remoteUser = remoteu;
                    break;
                }
            }

            if (remoteUser == null)
            {
                return;
            }
            // isMove is computed before IsRaiseHands is set. As a result, only an operator who had
            // no hand raised is moved to the front. A repeated request, or one from a
            // non-operator, leaves the order as it was.
            bool isMove = !remoteUser.IsRaiseHands && remoteUser.IsOperator;
            remoteUser.IsRaiseHands = true;
            remoteUser.RaiseHands.Text = "举手";

            // The Operator label's font is copied so that both markers are drawn in the same font.
            remoteUser.RaiseHands.Font = remoteUser.Operator.Font;
            remoteUser.RaiseHands.Visible = true;
            if (isMove)
            {
                MoveToFrontLocation(remoteUser);
            }
            // This runs only after the marker is visible. It passes the bottom panel's stored
            // visibility state and ButtomPanelZoom as the delegate.
            AutoOpenPanel(_userState.ButtomVisibleState, pnlButtom, new DelegateMethod(ButtomPanelZoom));
            return;
        }
        #endregion

        /// <summary>
        /// Puts moveUser at index 0 of _displayRemoteUserList, and puts it into
        /// _notActiveRemoteUserList at the position the former front user held.
        /// _displayRemoteUserList must not be empty. Example: display [A,B,C,D] and list
        /// [A,B,C,D,E], moving E. The index is 0, D is dropped from display, display becomes
        /// [E,A,B,C] and the list becomes [E,A,B,C,D].
        /// </summary>
        private void MoveToFrontLocation(RemoteUser moveUser)
        {
            if (moveUser == _displayRemoteUserList[0])
            {
                return;
            }
            // The front user's position is captured before anything is removed, so the insertion
            // below uses that user's position from before the move.
            int index = _notActiveRemoteUserList.IndexOf(_displayRemoteUserList[0]);
            if (_displayRemoteUserList.Contains(moveUser))
            {
                _displayRemoteUserList.Remove(moveUser);
            }
            else
            {
                // moveUser was not on display, so the last displayed user gives up its slot. That
                // user's stream is ended if it was running and its head panel is hidden. Then
                // moveUser's stream is started in its own head panel without high bitrate, and the
                // panel is placed in pnlHeadList.
                RemoteUser lastDisplayUser = _displayRemoteUserList[_displayRemoteUserList.Count - 1];
                if (lastDisplayUser.IsVideo)
                {
                    EndRemoteVideo(lastDisplayUser, VideoType.StudentHead);
                }
                lastDisplayUser.HeadVideo.Visible = false;
                _displayRemoteUserList.Remove(lastDisplayUser);
                if (moveUser.IsVideo)
                {
                    StartRemoteVideo(moveUser, VideoType.StudentHead, null, moveUser.HeadVideo, false);
                }
                moveUser.HeadVideo.Visible = true;
                moveUser.HeadVideo.Parent = pnlHeadList;
            }
            _notActiveRemoteUserList.Remove(moveUser);
            _displayRemoteUserList.Insert(0, moveUser);
            _notActiveRemoteUserList.Insert(index, moveUser);
            // After the lists are reordered, the remote videos are repositioned starting at index
            // 0, and then DisplayOrder is applied.
            MoveDisplayRemoteVideo(0);
            DisplayOrder();
        }

        #region 刷新视频位置

        /// <summary>
        /// Head types refresh the stream in pnlLocalHead and desk types refresh it in pnlLocalDesk.
        /// Each is done only if the configuration reports that kind of camera as available. Any
        /// other VideoType does nothing. The first argument is always -1 and the local user's id is
        /// passed with it.
        /// </summary>
        private void RefreshLocalVideoPos(VideoType videoType)
        {
            switch (videoType)
            {
                case VideoType.TeacherHead:
                case VideoType.StudentHead:
                    if (_configData.HeadCamerasAvailable)
                    {
                        ZalreVia.RefreshLocalVideoPos(-1, pnlLocalHead, videoType, _localUser.AnyChatId);
                    }
                    return;
                case VideoType.TeacherDesk:
                case VideoType.StudentDesk:
                    if (_configData.DeskCamerasAvailable)
                    {
                        ZalreVia.RefreshLocalVideoPos(-1, pnlLocalDesk, videoType, _localUser.AnyChatId);
                    }
                    return;
            }
        }

        /// <summary>
        /// Gives the panel's position in form coordinates. If the panel sits inside another panel,
        /// the parent's location is added. Example: parent at (100,20) and panel at (5,10) gives
        /// (105,30). Only one level of nesting is included, and the parent is cast to Panel.
        /// </summary>
        private void GetPanelPointAndSize(Panel panel, out Point point, out Size size)
        {
            point = new Point();
            size = new Size();
            int x = 0;
            int y = 0;
            if (panel.Parent != this)
            {
                x = ((Panel)panel.Parent).Location.X;
                y = ((Panel)panel.Parent).Location.Y;
            }
            x += panel.Location.X;
            y += panel.Location.Y;
            point.X = x;
            point.Y = y;
            size.Height = panel.Height;
            size.Width = panel.Width;
        }


        /// <summary>
        /// 切换视频之前获取视频控件状态
        /// </summary>
        /// <returns></returns>
        private SourceVideoState GetSourceVideoState()
        {
            SourceVideoState state = new SourceVideoState();
            GetPanelPointAndSize(pnlLocalHead, out state.LocalHeadPoint, out state.LocalHeadSize);
            GetPanelPointAndSize(pnlLocalDesk, out state.LocalDeskPoint, out state.LocalDeskSize);
            // The administrative side records the remote panel geometry only while an active
            // student exists. Otherwise StudentOnLine stays false and the remote fields keep their
            // default values.
            if (_userState.Administrative)
            {
                state.StudentOnLine = _activeStudentUser != null;
                if (_activeStudentUser != null)
                {
                    GetPanelPointAndSize(_pnlRemoteHead, out state.RemoteHeadPoint, out state.RemoteHeadSize);
                    GetPanelPointAndSize(pnlRemoteDesk, out state.RemoteDeskPoint, out state.RemoteDeskSize);
                    state.StudentAnyChatId = _activeStudentUser.AnyChatId;
                }
                return state;
            }
            // The non-administrative side records the remote geometry and the teacher id whenever
            // a teacher-and-student pair exists. It records the student id and video type only
            // when a student is set in that pair.
            state.TeacherOnLine = _teacherAndStudentUser != null;
            if (_teacherAndStudentUser != null)
            {
                GetPanelPointAndSize(_pnlRemoteHead, out state.RemoteHeadPoint, out state.RemoteHeadSize);
                GetPanelPointAndSize(pnlRemoteDesk, out state.RemoteDeskPoint, out state.RemoteDeskSize);
                state.StudentOnLine = _teacherAndStudentUser.Student != null;
                state.TeacherAnyChatId = _teacherAndStudentUser.Teacher.AnyChatId;
                if (_teacherAndStudentUser.Student != null)
                {
                    state.StudentAnyChatId = _teacherAndStudentUser.Student.AnyChatId;
                    state.StudentVideoType = _teacherAndStudentUser.StudentVideoType;
                }
            }
            return state;
        }

        /// <summary>
        /// Returns true if the panel's form-relative X, Y, height or width differs from the
        /// snapshot. The position is computed the same way as in GetPanelPointAndSize, so the
        /// snapshot and the comparison use the same coordinates.
        /// </summary>
        private bool NeedsRefresh(Panel panel, Point sourcePoint, Size sourceSize)
        {
            int x = 0;
            int y = 0;
            if (panel.Parent != this)
            {
                x = ((Panel)panel.Parent).Location.X;
                y = ((Panel)panel.Parent).Location.Y;
            }
            x += panel.Location.X;
            y += panel.Location.Y;
            if (x != sourcePoint.X)
            {
                return true;
            }
            if (y != sourcePoint.Y)
            {
                return true;
            }
            if (panel.Height != sourceSize.Height)
            {
                return true;
            }
            if (panel.Width != sourceSize.Width)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// This overload returns false whenever the panel's current user differs from the user in
        /// the snapshot, whatever the geometry. Example: snapshot id 7 and current id 7 with width
        /// going from 320 to 640 gives true. A current id of 9 gives false.
        /// </summary>
        private bool NeedsRefresh(Panel panel, int newAnychatId, Point sourcePoint, Size sourceSize, int sourceAnyChatId)
        {
            if (newAnychatId != sourceAnyChatId)
            {
                return false;
            }
            int x = 0;
            int y = 0;
            if (panel.Parent != this)
            {
                x = ((Panel)panel.Parent).Location.X;
                y = ((Panel)panel.Parent).Location.Y;
            }
            x += panel.Location.X;
            y += panel.Location.Y;
            if (x != sourcePoint.X)
            {
                return true;
            }
            if (y != sourcePoint.Y)
            {
                return true;
            }
            if (panel.Height != sourceSize.Height)
            {
                return true;
            }
            if (panel.Width != sourceSize.Width)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Compares the current layout with the snapshot taken before a switch. Each stream whose
        /// panel moved or resized is repositioned. The administrative side refreshes local streams
        /// as teacher types and the active student's head and desk streams. The other side
        /// refreshes local streams as student types and the remote streams of the
        /// teacher-and-student pair.
        /// </summary>
        private void RefreshVideoPos(SourceVideoState sourceVideoState)
        {
            if (_userState.Administrative)
            {
                if (NeedsRefresh(pnlLocalHead, sourceVideoState.LocalHeadPoint, sourceVideoState.LocalHeadSize))
                {
                    RefreshLocalVideoPos(VideoType.TeacherHead);
                }
                if (NeedsRefresh(pnlLocalDesk, sourceVideoState.LocalDeskPoint, sourceVideoState.LocalDeskSize))
                {
                    RefreshLocalVideoPos(VideoType.TeacherDesk);
                }
                if (sourceVideoState.StudentOnLine && _activeStudentUser != null)
                {
                    if (NeedsRefresh(_pnlRemoteHead, _activeStudentUser.AnyChatId, sourceVideoState.RemoteHeadPoint, sourceVideoState.RemoteHeadSize, sourceVideoState.StudentAnyChatId))
                    {
                        RefreshRemoteVideoPos(_activeStudentUser, VideoType.StudentHead, _pnlRemoteHead);
                    }
                    if (NeedsRefresh(pnlRemoteDesk, _activeStudentUser.AnyChatId, sourceVideoState.RemoteDeskPoint, sourceVideoState.RemoteDeskSize, sourceVideoState.StudentAnyChatId))
                    {
                        RefreshRemoteVideoPos(_activeStudentUser, VideoType.StudentDesk, pnlRemoteDesk);
                    }
                }
            }
            else
            {
                if (NeedsRefresh(pnlLocalHead, sourceVideoState.LocalHeadPoint, sourceVideoState.LocalHeadSize))
                {
                    RefreshLocalVideoPos(VideoType.StudentHead);
                }
                if (NeedsRefresh(pnlLocalDesk, sourceVideoState.LocalDeskPoint, sourceVideoState.LocalDeskSize))
                {
                    RefreshLocalVideoPos(VideoType.StudentDesk);
                }
                if (sourceVideoState.TeacherOnLine && _teacherAndStudentUser != null)
                {
                    if (sourceVideoState.StudentOnLine && _teacherAndStudentUser.Student != null)
                    {
                        // A student stream is refreshed only if the student was set both before
                        // and after the switch, the user is the same and the video type is
                        // unchanged.
                        bool refreshStudent = NeedsRefresh(_pnlRemoteHead, _teacherAndStudentUser.Student.AnyChatId, sourceVideoState.RemoteHeadPoint, sourceVideoState.RemoteHeadSize, sourceVideoState.StudentAnyChatId);
                        if (refreshStudent && _teacherAndStudentUser.StudentVideoType == sourceVideoState.StudentVideoType)
                        {
                            RefreshRemoteVideoPos(_teacherAndStudentUser.Student, _teacherAndStudentUser.StudentVideoType, _pnlRemoteHead);
                        }
                    }
                    // The teacher's head stream in the remote head panel is considered only if no
                    // student was set before the switch or after it.
                    if (!sourceVideoState.StudentOnLine && _teacherAndStudentUser.Student == null && NeedsRefresh(_pnlRemoteHead, _teacherAndStudentUser.Teacher.AnyChatId, sourceVideoState.RemoteHeadPoint, sourceVideoState.RemoteHeadSize, sourceVideoState.TeacherAnyChatId))
                    {
                        RefreshRemoteVideoPos(_teacherAndStudentUser.Teacher, VideoType.TeacherHead, _pnlRemoteHead);
                    }
                    // The teacher's desk panel is compared whenever the pair exists, because the
                    // desk panel is always linked to the teacher's id.
                    if (NeedsRefresh(pnlRemoteDesk, _teacherAndStudentUser.Teacher.AnyChatId, sourceVideoState.RemoteDeskPoint, sourceVideoState.RemoteDeskSize, sourceVideoState.TeacherAnyChatId))
                    {
                        RefreshRemoteVideoPos(_teacherAndStudentUser.Teacher, VideoType.TeacherDesk, pnlRemoteDesk);
                    }
                }
            }
        }

        /// <summary>
        /// The snapshot has to be taken before SwitchLocation. Otherwise RefreshVideoPos would find
        /// no difference and skip the repositioning. StartTeacherVideo starts only teacher streams
        /// that are not running yet, and none of them at high bitrate.
        /// </summary>
        private void StartOwnHeadVideo()
        {
            SourceVideoState sourceVideoState = GetSourceVideoState();
            SwitchLocation(lbLocalHead, pnlLocalHead);
            ZalreVia.SwitchVideo(VideoType.StudentHead, true);
            StartTeacherVideo(false, false);
            RefreshVideoPos(sourceVideoState);
        }

        private void StartOwnDeskVideo()
        {
            SourceVideoState sourceVideoState = GetSourceVideoState();
            SwitchLocation(lbLocalDesk, pnlLocalDesk);
            ZalreVia.SwitchVideo(VideoType.StudentDesk, true);
            StartTeacherVideo(false, false);
            RefreshVideoPos(sourceVideoState);
        }

        /// <summary>
        /// The teacher's desk stream goes to pnlRemoteDesk and the student is looked up by
        /// header.RemoteAnyChatId. The student's stream goes to the remote head panel at high
        /// bitrate and the student's audio is started. StudentVideoType is set before
        /// RefreshVideoPos, which checks it against the snapshot.
        /// </summary>
        private void StartTeacherAndStudentVideo(JSONSRemoteVideo header, VideoType studentVideoType)
        {
            SourceVideoState sourceVideoState = GetSourceVideoState();
            SwitchLocation(lbRemoteHead, _pnlRemoteHead);
            StartRemoteVideo(_teacherAndStudentUser.Teacher, VideoType.TeacherDesk, lbRemoteDesk, pnlRemoteDesk, false);
            _teacherAndStudentUser.TeacherStartDeskVideo = true;
            _teacherAndStudentUser.Student = ZalreVia.GetRemoteUser(header.RemoteAnyChatId);
            StartRemoteVideo(_teacherAndStudentUser.Student, studentVideoType, lbRemoteHead, _pnlRemoteHead, true);
            ZalreVia.StartAudio(_teacherAndStudentUser.Student.AnyChatId);
            _teacherAndStudentUser.StudentVideoType = studentVideoType;
            RefreshVideoPos(sourceVideoState);
        }

        /// <summary>
        /// Swaps the local head label and panel, then recovers the teacher's prior state. It then
        /// records EnlargeTeacherHeadVideo and switches the local video before the positions are
        /// refreshed.
        /// </summary>
        private void EnlargeTeacherOwnHeadVideo()
        {
            SourceVideoState sourceVideoState = GetSourceVideoState();
            SwitchLocation(lbLocalHead, pnlLocalHead);
            RecoveryTeacherPriorState();
            _userState.SynchronousOperator = CODE.EnlargeTeacherHeadVideo;
            ZalreVia.SwitchVideo(VideoType.StudentHead, true);
            RefreshVideoPos(sourceVideoState);
        }

        /// <summary>
        /// The layout swap, the prior-state recovery and the position refresh happen only in
        /// synchronous mode. The operator code and the video switch happen in every case.
        /// </summary>
        private void EnlargeTeacherOwnDeskVideo()
        {
            if (_userState.IsSynchronous)
            {
                SourceVideoState sourceVideoState = GetSourceVideoState();
                SwitchLocation(lbLocalDesk, pnlLocalDesk);
                RecoveryTeacherPriorState();
                RefreshVideoPos(sourceVideoState);
            }
            _userState.SynchronousOperator = CODE.EnlargeTeacherDeskVideo;
            ZalreVia.SwitchVideo(VideoType.TeacherDesk, true);
        }

        /// <summary>
        /// The swap and the student's prior-state recovery happen only in synchronous mode. If no
        /// student is set, the teacher streams are started. Otherwise the student's stream is ended
        /// and the teacher's head is shown again. The operator code is stored after the refresh,
        /// and the apply button is put back to its idle look.
        /// </summary>
        private void EnlargeStudentOwnHeadVideo()
        {
            SourceVideoState sourceVideoState = GetSourceVideoState();
            if (_userState.IsSynchronous)
            {
                SwitchLocation(lbLocalHead, pnlLocalHead);
                RecoveryStudentPriorState(CODE.EnlargeOwnHeadVideo);
            }
            ZalreVia.SwitchVideo(VideoType.StudentHead, true);
            if (_teacherAndStudentUser.Student == null)
            {
                StartTeacherVideo(false, false);
            }
            else
            {
                RecoveryTeacherHeadVideo(false);
            }
            RefreshVideoPos(sourceVideoState);
            _userState.SynchronousOperator = CODE.EnlargeOwnHeadVideo;

            this.btnApplySpeak.ForeColor = Color.FromArgb(0, 160, 233);
            this.btnApplySpeak.Image = Properties.Resources.Video_MiniRaiseHands;
            this.btnApplySpeak.Text = "申请发言";
        }

        /// <summary>
        /// This is the desk version of EnlargeStudentOwnHeadVideo. It follows the same steps, but
        /// with StudentDesk, pnlLocalDesk and EnlargeOwnDeskVideo.
        /// </summary>
        private void EnlargeStudentOwnDeskVideo()
        {
            SourceVideoState sourceVideoState = GetSourceVideoState();
            if (_userState.IsSynchronous)
            {
                SwitchLocation(lbLocalDesk, pnlLocalDesk);
                RecoveryStudentPriorState(CODE.EnlargeOwnDeskVideo);
            }
            ZalreVia.SwitchVideo(VideoType.StudentDesk, true);
            if (_teacherAndStudentUser.Student == null)
            {
                StartTeacherVideo(false, false);
            }
            else
            {
                RecoveryTeacherHeadVideo(false);
            }
            RefreshVideoPos(sourceVideoState);
            _userState.SynchronousOperator = CODE.EnlargeOwnDeskVideo;

            this.btnApplySpeak.ForeColor = Color.FromArgb(0, 160, 233);
            this.btnApplySpeak.Image = Properties.Resources.Video_MiniRaiseHands;
            this.btnApplySpeak.Text = "申请发言";
        }

        /// <summary>
        /// Ignored unless CanResponse is set. The remote-head swap and prior-state recovery run
        /// only in synchronous mode, and only when the current operator is neither of the two
        /// student-enlarge codes nor EnlargeTeacherHeadVideo.
        /// </summary>
        private void EnlargeStudentHeadVideo(JSONSRemoteVideo header)
        {
            if (!_userState.CanResponse)
            {
                return;
            }
            SourceVideoState sourceVideoState = GetSourceVideoState();
            if (_userState.IsSynchronous && _userState.SynchronousOperator != CODE.EnlargeStudentHeadVideo && _userState.SynchronousOperator != CODE.EnlargeStudentDeskVideo && _userState.SynchronousOperator != CODE.EnlargeTeacherHeadVideo)
            {
                SwitchLocation(lbRemoteHead, _pnlRemoteHead);
                RecoveryStudentPriorState(CODE.EnlargeStudentHeadVideo);
            }
            // If no student was shown, the new student is looked up and the teacher's head stream
            // is ended, because the remote head panel will now show the student. If a student was
            // shown, that student's stream is ended. If the id differs, the old student's audio is
            // also ended unless the old student is in SpeakStudentList, and the student is then
            // replaced.
            if (_teacherAndStudentUser.Student == null)
            {
                _teacherAndStudentUser.Student = ZalreVia.GetRemoteUser(header.RemoteAnyChatId);
                if (_teacherAndStudentUser.TeacherStartHeadVideo)
                {
                    EndRemoteVideo(_teacherAndStudentUser.Teacher, VideoType.TeacherHead);
                    _teacherAndStudentUser.TeacherStartHeadVideo = false;
                }
            }
            else
            {
                EndRemoteVideo(_teacherAndStudentUser.Student, _teacherAndStudentUser.StudentVideoType);
                if (_teacherAndStudentUser.Student.AnyChatId != header.RemoteAnyChatId)
                {
                    if (!_teacherAndStudentUser.SpeakStudentList.Contains(_teacherAndStudentUser.Student.AnyChatId))
                    {
                        ZalreVia.EndAudio(_teacherAndStudentUser.Student.AnyChatId);
                    }
                    _teacherAndStudentUser.Student = ZalreVia.GetRemoteUser(header.RemoteAnyChatId);
                }
            }
            StartRemoteVideo(_teacherAndStudentUser.Student, VideoType.StudentHead, lbRemoteHead, _pnlRemoteHead, true);
            RefreshVideoPos(sourceVideoState);
            // Audio is started only for a student who is not already in SpeakStudentList. At this
            // point the student's id equals header.RemoteAnyChatId.
            if (!_teacherAndStudentUser.SpeakStudentList.Contains(_teacherAndStudentUser.Student.AnyChatId))
            {
                ZalreVia.StartAudio(header.RemoteAnyChatId);
            }
            _teacherAndStudentUser.StudentVideoType = VideoType.StudentHead;
            _userState.SynchronousOperator = CODE.EnlargeStudentHeadVideo;
        }

        /// <summary>
        /// Same flow as EnlargeStudentHeadVideo, except that the student's desk stream is shown in
        /// the remote head panel and StudentDesk is recorded.
        /// </summary>
        private void EnlargeStudentDeskVideo(JSONSRemoteVideo header)
        {
            if (!_userState.CanResponse)
            {
                return;
            }
            SourceVideoState sourceVideoState = GetSourceVideoState();
            if (_userState.IsSynchronous && _userState.SynchronousOperator != CODE.EnlargeStudentHeadVideo &&
                _userState.SynchronousOperator != CODE.EnlargeStudentDeskVideo &&
                _userState.SynchronousOperator != CODE.EnlargeTeacherHeadVideo)
            {
                SwitchLocation(lbRemoteHead, _pnlRemoteHead);
                RecoveryStudentPriorState(CODE.EnlargeStudentDeskVideo);
            }
            if (_teacherAndStudentUser.Student == null)
            {
                _teacherAndStudentUser.Student = ZalreVia.GetRemoteUser(header.RemoteAnyChatId);
                if (_teacherAndStudentUser.TeacherStartHeadVideo)
                {
                    EndRemoteVideo(_teacherAndStudentUser.Teacher, VideoType.TeacherHead);
                    _teacherAndStudentUser.TeacherStartHeadVideo = false;
                }
            }
            else
            {
                EndRemoteVideo(_teacherAndStudentUser.Student, _teacherAndStudentUser.StudentVideoType);
                if (_teacherAndStudentUser.Student.AnyChatId != header.RemoteAnyChatId)
                {
                    if (!_teacherAndStudentUser.SpeakStudentList.Contains(_teacherAndStudentUser.Student.AnyChatId))
                    {
                        ZalreVia.EndAudio(_teacherAndStudentUser.Student.AnyChatId);
                    }
                    _teacherAndStudentUser.Student = ZalreVia.GetRemoteUser(header.RemoteAnyChatId);
                }
            }
            StartRemoteVideo(_teacherAndStudentUser.Student, VideoType.StudentDesk, lbRemoteHead, _pnlRemoteHead, true);
            RefreshVideoPos(sourceVideoState);
            if (!_teacherAndStudentUser.SpeakStudentList.Contains(_teacherAndStudentUser.Student.AnyChatId))
            {
                ZalreVia.StartAudio(header.RemoteAnyChatId);
            }
            _userState.SynchronousOperator = CODE.EnlargeStudentDeskVideo;
            _teacherAndStudentUser.StudentVideoType = VideoType.StudentDesk;
        }

        /// <summary>
        /// Collects the ids of the users in _notActiveRemoteUserList who have IsSpeak set, and adds
        /// the active student if that student is speaking. The list is empty when nobody is
        /// speaking.
        /// </summary>
        private List<int> GetSpeakStudentList()
        {
            List<int> anyChatList = new List<int>();
            foreach (RemoteUser remoteUser in _notActiveRemoteUserList)
            {
                if (remoteUser.IsSpeak)
                {
                    anyChatList.Add(remoteUser.AnyChatId);
                }
            }
            if (_activeStudentUser != null && _activeStudentUser.IsSpeak)
            {
                anyChatList.Add(_activeStudentUser.AnyChatId);
            }
            return anyChatList;
        }

        /// <summary>
        /// In the FreeAdmission and HighFreeAdmission quality modes, a newcomer is turned away with
        /// LimitLogin while any user is on display, and a timed message naming the newcomer is
        /// shown. Otherwise the reply depends on the current synchronous operation. Every reply
        /// carries the current speaking list.
        /// </summary>
        private void EnquireOperator(int fromAnyChatId, string nickname)
        {
            if (_configData.VideoQuality == VideoQuality.FreeAdmission || _configData.VideoQuality == VideoQuality.HighFreeAdmission)
            {
                if (_displayRemoteUserList.Count > 0)
                {
                    JSONSRemote onlyOne = new JSONSRemote();
                    onlyOne.Code = CODE.LimitLogin;
                    onlyOne.Nickname = _localUser.Nickname;
                    onlyOne.RemoteAnyChatId = fromAnyChatId;
                    ZalreVia.SendTextMessage(fromAnyChatId, onlyOne.GetJson());
                    string msg = string.Format("标清模式下只允许一个学生在线，{0} 登录失败！", nickname);
                    PubUtility.MessageBoxTimeoutA((IntPtr)0, msg, "提示", 0, 0, 3000);
                    return;
                }
            }
            if (_userState.SynchronousOperator == CODE.EnlargeStudentHeadVideo || _userState.SynchronousOperator == CODE.EnlargeStudentDeskVideo)
            {
                // A student-enlarge operation replies with the active student's id, so this branch
                // expects _activeStudentUser to be set. Courseware fields are added only when a
                // synchronous courseware image exists.
                JSONSRemoteVideo remoteVideo = new JSONSRemoteVideo();
                remoteVideo.Code = CODE.AnswerOperator;
                remoteVideo.Nickname = _localUser.Nickname;
                remoteVideo.Operator = _userState.SynchronousOperator;
                remoteVideo.RemoteAnyChatId = _activeStudentUser.AnyChatId;
                remoteVideo.CanPPT = _userState.SynchronousCoursewareImage != null;
                remoteVideo.SpeakStudentList = GetSpeakStudentList();
                if (remoteVideo.CanPPT)
                {
                    remoteVideo.CoursewareId = _userState.SynchronousCoursewareImage.CoursewareId;
                    remoteVideo.CoursewareImageIndex = _userState.SynchronousCoursewareImageIndex;
                }
                ZalreVia.SendTextMessage(fromAnyChatId, remoteVideo.GetJson());
                return;
            }
            if (_userState.SynchronousOperator == CODE.PlayVideo)
            {
                JSONSynchronousVideo synchronousVideo = new JSONSynchronousVideo();
                synchronousVideo.Code = CODE.AnswerOperator;
                synchronousVideo.Nickname = _localUser.Nickname;
                synchronousVideo.Operator = _userState.SynchronousOperator;
                synchronousVideo.CoursewareVideoId = _userState.SynchronousVideo.CourseVideoId;
                synchronousVideo.Position = HbarPosition.Value;
                // The pause flag is inverted on the wire: a paused player sends 0 and a playing
                // one sends 1.
                synchronousVideo.IsPause = isPause ? 0 : 1;

                // The volume and the current position of the playback bar are sent so that the
                // newcomer can resume at the same point.
                synchronousVideo.Vol = (int)VolumeBar.Value;
                synchronousVideo.SpeakStudentList = GetSpeakStudentList();

                ZalreVia.SendTextMessage(fromAnyChatId, synchronousVideo.GetJson());
                return;
            }
            // Any other operation gets the general reply, with courseware fields added only when a
            // synchronous image is set.
            JSONAdministrator administrator = new JSONAdministrator();
            administrator.Code = CODE.AnswerOperator;
            administrator.Nickname = _localUser.Nickname;
            administrator.Operator = _userState.SynchronousOperator;
            administrator.CanPPT = _userState.SynchronousCoursewareImage != null;
            administrator.SpeakStudentList = GetSpeakStudentList();
            if (administrator.CanPPT)
            {
                administrator.CoursewareId = _userState.SynchronousCoursewareImage.CoursewareId;
                administrator.CoursewareImageIndex = _userState.SynchronousCoursewareImageIndex;
            }
            ZalreVia.SendTextMessage(fromAnyChatId, administrator.GetJson());
        }

        /// <summary>
        /// Each teacher stream is started only if its flag is false, and the flag is then set.
        /// Repeated calls therefore leave running streams alone, and the bitrate arguments affect
        /// only streams started in this call.
        /// </summary>
        private void StartTeacherVideo(bool headHightBitRate, bool deskHightBitRate)
        {
            if (!_teacherAndStudentUser.TeacherStartHeadVideo)
            {
                StartRemoteVideo(_teacherAndStudentUser.Teacher, VideoType.TeacherHead, lbRemoteHead, _pnlRemoteHead, headHightBitRate);
                _teacherAndStudentUser.TeacherStartHeadVideo = true;
            }
            if (!_teacherAndStudentUser.TeacherStartDeskVideo)
            {
                StartRemoteVideo(_teacherAndStudentUser.Teacher, VideoType.TeacherDesk, lbRemoteDesk, pnlRemoteDesk, deskHightBitRate);
                _teacherAndStudentUser.TeacherStartDeskVideo = true;
            }
        }

        /// <summary>
        /// Requires a student to be set. The student's stream is ended, and the audio too unless
        /// the student is in SpeakStudentList. Student is cleared, and the teacher's head is
        /// started again in the remote head panel whatever the value of TeacherStartHeadVideo.
        /// </summary>
        private void RecoveryTeacherHeadVideo(bool headHightBitRate)
        {
            EndRemoteVideo(_teacherAndStudentUser.Student, _teacherAndStudentUser.StudentVideoType);
            if (!_teacherAndStudentUser.SpeakStudentList.Contains(_teacherAndStudentUser.Student.AnyChatId))
            {
                ZalreVia.EndAudio(_teacherAndStudentUser.Student.AnyChatId);
            }
            _teacherAndStudentUser.Student = null;
            StartRemoteVideo(_teacherAndStudentUser.Teacher, VideoType.TeacherHead, lbRemoteHead, _pnlRemoteHead, headHightBitRate);
            _teacherAndStudentUser.TeacherStartHeadVideo = true;
        }

        #endregion

        /// <summary>
        /// The middle position puts both buttons at top 340 and the next button at left 1230.
        /// Otherwise both go to top 50 and the next button to left 147. The prior button's Left is
        /// never changed here.
        /// </summary>
        private void SetPPTButtonLocation(bool isMiddle)
        {
            if (isMiddle)
            {
                this.btnPriorPPT.Top = 340;
                this.btnNextPPT.Top = 340;
                btnNextPPT.Left = 1230;
                return;
            }
            this.btnPriorPPT.Top = 50;
            this.btnNextPPT.Left = 147;
            this.btnNextPPT.Top = 50;
        }
    }
}
