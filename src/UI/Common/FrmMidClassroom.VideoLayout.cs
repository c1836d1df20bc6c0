using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using LanriLor.AnyChat;
using LanriLor.Model;
using LanriLor.Properties;
using LanriLor.Utility;
using Newtonsoft.Json;
using LanriLor.WebReference;
using OMCS.Passive.WhiteBoard;
using MyPlayBar;
using Image = System.Drawing.Image;
using Button = System.Windows.Forms.Button;
using Color = System.Drawing.Color;
using Label = System.Windows.Forms.Label;
using Panel = System.Windows.Forms.Panel;

namespace LanriLor.UI.Common
{
    /// <summary>
    /// 中班教室
    /// </summary>
    public partial class FrmMidClassroom : Form
    {
        /// <summary>
        /// Handles a raise-hand request from a remote student. The student must be in
        /// _notActiveRemoteUserList, and a refusal is sent back when every display slot is already
        /// held by a raised hand or an operator.
        /// </summary>
        private void ApplyRaiseHands(int fromAnyChatId)
        {
            // The active student is already on stage, so a raise-hand request from that student is
            // ignored.
            if (_activeStudentUser != null && _activeStudentUser.AnyChatId == fromAnyChatId)
            {
                return;
            }

            // Operators count as occupying a slot even without raising a hand. With
            // DISPLAYREMOTECOUNT slots all taken this way, there is no room to bring the requester
            // forward.
            int raiseHandsCount = 0;
            foreach (RemoteUser user in _displayRemoteUserList)
            {
                if (user.IsRaiseHands || user.IsOperator)
                {
                    ++raiseHandsCount;
                }
            }
            if (raiseHandsCount == DISPLAYREMOTECOUNT)
            {
                JSONPacket package = new JSONPacket();
                package.Code = CODE.RaiseHandsFail;
                package.Nickname = _localUser.Nickname;
                ZalreVia.SendTextMessage(fromAnyChatId, package.GetJson());
                return;
            }

            RemoteUser remoteUser = null;
            foreach (RemoteUser user in _notActiveRemoteUserList)
            {
                if (user.AnyChatId == fromAnyChatId)
                {
                    remoteUser = user;
                    break;
                }
            }
            // A sender not in the list, such as an unknown id, is silently ignored.
            if (remoteUser == null)
            {
                return;
            }

            // This must be evaluated before IsRaiseHands is set below. An operator is moved to the
            // front only on the first raise, so a repeated request does not reorder the list
            // again.
            bool isMoveToFront = !remoteUser.IsRaiseHands && remoteUser.IsOperator;

            remoteUser.IsRaiseHands = true;
            remoteUser.RaiseHands.Text = "举手";
            remoteUser.RaiseHands.Visible = true;

            if (isMoveToFront)
            {
                MoveToFrontLocation(remoteUser);
            }
        }

        /// <summary>
        /// Puts moveUser in slot 0 of the displayed tiles. The number of displayed tiles stays the
        /// same, and _displayRemoteUserList must not be empty.
        /// </summary>
        private void MoveToFrontLocation(RemoteUser moveUser)
        {
            if (moveUser == _displayRemoteUserList[0])
            {
                return;
            }
            // The index is taken before any list is changed. moveUser is later re-inserted here,
            // so it takes the place of the current front user in the not-active order.
            int lastIndex = _notActiveRemoteUserList.IndexOf(_displayRemoteUserList[0]);
            if (_displayRemoteUserList.Contains(moveUser))
            {
                _displayRemoteUserList.Remove(moveUser);
            }
            else
            {
                // moveUser was not on screen, so the last displayed tile is evicted. Its video is
                // stopped and it is hidden, which keeps the displayed count unchanged.
                RemoteUser popUser = _displayRemoteUserList[_displayRemoteUserList.Count - 1];
                if (popUser.IsVideo)
                {
                    EndRemoteVideo(popUser, VideoType.StudentHead);
                }
                popUser.HeadVideo.Visible = false;
                _displayRemoteUserList.Remove(popUser);
                if (moveUser.IsVideo)
                {
                    StartRemoteVideo(moveUser, VideoType.StudentHead, null, moveUser.HeadVideo, false);
                }
                moveUser.HeadVideo.Visible = true;
                // A newly shown user's tile must be placed in the head list panel before
                // MoveDisplayRemoteVideo lays the tiles out.
                moveUser.HeadVideo.Parent = this.pnlHeadList;
            }
            _notActiveRemoteUserList.Remove(moveUser);
            _displayRemoteUserList.Insert(0, moveUser);
            _notActiveRemoteUserList.Insert(lastIndex, moveUser);
            MoveDisplayRemoteVideo(0);
            DisplayOrder();
        }

        /// <summary>
        /// Only head and desk types are handled, and only when the matching camera kind is
        /// configured; otherwise nothing happens. Head types draw into pnlLocalHead and desk types
        /// into pnlLocalDesk.
        /// </summary>
        private void RefreshLocalVideoPos(VideoType videoType)
        {
            switch (videoType)
            {

                case VideoType.TeacherHead:
                case VideoType.StudentHead:
                    if (_configData.HeadCamerasAvailable)
                    {
                        ZalreVia.RefreshLocalVideoPos(-1, pnlLocalHead, videoType,
                                                   _localUser.AnyChatId);
                    }
                    break;
                case VideoType.TeacherDesk:
                case VideoType.StudentDesk:
                    if (_configData.DeskCamerasAvailable)
                    {
                        ZalreVia.RefreshLocalVideoPos(-1, pnlLocalDesk, videoType,
                                                    _localUser.AnyChatId);
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns the panel's position relative to the form. Only one parent level is added, so
        /// the panel must sit directly on the form or inside a Panel that does. Any other parent
        /// type makes the cast throw. Example: parent at (10, 20) and panel at (5, 5) gives (15,
        /// 25).
        /// </summary>
        private void GetPanelPointAndSize(Panel panel, out Point point, out Size size)
        {
            point = new Point();
            size = new Size();

            int x = 0;
            int y = 0;

            if (panel.Parent != this)
            {
                Panel preParent = (Panel)panel.Parent;
                x = preParent.Location.X;
                y = preParent.Location.Y;
            }
            x += panel.Location.X;
            y += panel.Location.Y;

            point.X = x;
            point.Y = y;
            size.Height = panel.Height;
            size.Width = panel.Width;
        }

        /// <summary>
        /// Snapshots panel positions, sizes and the users shown, before a layout switch.
        /// RefreshVideoPos compares this against the new layout and repositions only the videos
        /// whose panel actually moved.
        /// </summary>
        private SourceVideoState GetSourceVideoState()
        {
            SourceVideoState sourceVideoState = new SourceVideoState();

            GetPanelPointAndSize(pnlLocalHead, out sourceVideoState.LocalHeadPoint, out sourceVideoState.LocalHeadSize);
            GetPanelPointAndSize(pnlLocalDesk, out sourceVideoState.LocalDeskPoint, out sourceVideoState.LocalDeskSize);

            if (_userState.Administrative)
            {
                // On the administrative side only the active student's panels are recorded. They
                // are recorded only when a student is on stage, and the remote point and size
                // otherwise stay at their defaults.
                sourceVideoState.StudentOnLine = (_activeStudentUser != null);

                if (_activeStudentUser != null)
                {
                    GetPanelPointAndSize(_pnlRemoteHead, out sourceVideoState.RemoteHeadPoint, out sourceVideoState.RemoteHeadSize);
                    GetPanelPointAndSize(pnlRemoteDesk, out sourceVideoState.RemoteDeskPoint, out sourceVideoState.RemoteDeskSize);
                    sourceVideoState.StudentAnyChatId = _activeStudentUser.AnyChatId;
                }
            }
            else
            {
                // On the student side the remote panels belong to the teacher. When a student is
                // also on stage, the student's id and video type are kept so a later comparison
                // can tell whether the same stream still occupies the head panel.
                sourceVideoState.TeacherOnLine = (_teacherAndStudentUser != null);

                if (_teacherAndStudentUser != null)
                {
                    GetPanelPointAndSize(_pnlRemoteHead, out sourceVideoState.RemoteHeadPoint, out sourceVideoState.RemoteHeadSize);
                    GetPanelPointAndSize(pnlRemoteDesk, out sourceVideoState.RemoteDeskPoint, out sourceVideoState.RemoteDeskSize);
                    sourceVideoState.StudentOnLine = (_teacherAndStudentUser.Student != null);

                    sourceVideoState.TeacherAnyChatId = _teacherAndStudentUser.Teacher.AnyChatId;

                    if (_teacherAndStudentUser.Student != null)
                    {
                        sourceVideoState.StudentAnyChatId = _teacherAndStudentUser.Student.AnyChatId;
                        sourceVideoState.StudentVideoType = _teacherAndStudentUser.StudentVideoType;
                    }
                }
            }
            return sourceVideoState;
        }

        /// <summary>
        /// Must compute the position exactly as GetPanelPointAndSize does. Otherwise every
        /// comparison with a snapshot would report a change.
        /// </summary>
        private bool NeedsRefresh(Panel panel, Point sourcePoint, Size sourceSize)
        {
            int x = 0;
            int y = 0;

            if (panel.Parent != this)
            {
                Panel preParent = (Panel)panel.Parent;
                x = preParent.Location.X;
                y = preParent.Location.Y;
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
        /// The user id check comes first. If the panel now holds a different user, that user's
        /// video was already started into the panel, so no reposition is reported. Only a user who
        /// stayed in place but whose panel moved or resized needs refreshing.
        /// </summary>
        private bool NeedsRefresh(Panel panel,int newAnychatId, Point sourcePoint, Size sourceSize,int sourceAnyChatId)
        {
            if (newAnychatId != sourceAnyChatId)
            {
                return false;
            }

            int x = 0;
            int y = 0;

            if (panel.Parent != this)
            {
                Panel preParent = (Panel)panel.Parent;
                x = preParent.Location.X;
                y = preParent.Location.Y;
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
        /// Moves native video output to follow panels whose geometry changed since the snapshot.
        /// The local types differ by side: the administrative side uses the teacher types, the
        /// student side uses the student types.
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
                    if (NeedsRefresh(_pnlRemoteHead,_activeStudentUser.AnyChatId, sourceVideoState.RemoteHeadPoint, sourceVideoState.RemoteHeadSize,sourceVideoState.StudentAnyChatId))
                    {
                        RefreshRemoteVideoPos(_activeStudentUser, VideoType.StudentHead, _pnlRemoteHead);
                    }
                    if (NeedsRefresh(pnlRemoteDesk, _activeStudentUser.AnyChatId,sourceVideoState.RemoteDeskPoint, sourceVideoState.RemoteDeskSize,sourceVideoState.StudentAnyChatId))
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

                // The snapshot and the current state must agree on who is shown. The student
                // stream is refreshed only if the student and their video type are unchanged. The
                // teacher head is refreshed only when no student was or is on stage. The desk
                // panel always shows the teacher.
                if (sourceVideoState.TeacherOnLine && _teacherAndStudentUser != null)
                {
                    if (sourceVideoState.StudentOnLine && _teacherAndStudentUser.Student != null)
                    {
                        bool nr = NeedsRefresh(_pnlRemoteHead, _teacherAndStudentUser.Student.AnyChatId,sourceVideoState.RemoteHeadPoint, sourceVideoState.RemoteHeadSize,sourceVideoState.StudentAnyChatId);
                        if (nr && _teacherAndStudentUser.StudentVideoType == sourceVideoState.StudentVideoType)
                        {
                            RefreshRemoteVideoPos(_teacherAndStudentUser.Student, _teacherAndStudentUser.StudentVideoType, _pnlRemoteHead);
                        }
                    }
                    if (!sourceVideoState.StudentOnLine && _teacherAndStudentUser.Student == null)
                    {
                        if (NeedsRefresh(_pnlRemoteHead, _teacherAndStudentUser.Teacher.AnyChatId,sourceVideoState.RemoteHeadPoint, sourceVideoState.RemoteHeadSize,sourceVideoState.TeacherAnyChatId))
                        {
                            RefreshRemoteVideoPos(_teacherAndStudentUser.Teacher, VideoType.TeacherHead, _pnlRemoteHead);
                        }
                    }
                    if (NeedsRefresh(pnlRemoteDesk, _teacherAndStudentUser.Teacher.AnyChatId, sourceVideoState.RemoteDeskPoint, sourceVideoState.RemoteDeskSize,sourceVideoState.TeacherAnyChatId))
                    {
                        RefreshRemoteVideoPos(_teacherAndStudentUser.Teacher, VideoType.TeacherDesk, pnlRemoteDesk);
                    }
                }
            }
        }

        private void StartOwnHeadVideo()
        {
            // The snapshot must be taken before SwitchLocation changes the layout, or
            // RefreshVideoPos would find nothing to move.
            SourceVideoState sourceVideoState = GetSourceVideoState();

            SwitchLocation(lbLocalHead, pnlLocalHead);
            ZalreVia.SwitchVideo(VideoType.StudentHead, true);

            // Starts only the teacher streams that are not already running, both at normal bit
            // rate.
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
        /// The teacher's desk goes to the desk panel, and the named student replaces the teacher in
        /// the head panel at high bit rate, with their audio started.
        /// </summary>
        private void StartTeacherAndStudentVideo(JSONSRemoteVideo header, VideoType studentVideoType)
        {
            SourceVideoState sourceVideoState = GetSourceVideoState();

            SwitchLocation(lbRemoteHead, _pnlRemoteHead);

            StartRemoteVideo(_teacherAndStudentUser.Teacher, VideoType.TeacherDesk, lbRemoteDesk, pnlRemoteDesk, false);
            // The flag stops a later StartTeacherVideo from starting the desk stream a second
            // time.
            _teacherAndStudentUser.TeacherStartDeskVideo = true;

            _teacherAndStudentUser.Student = ZalreVia.GetRemoteUser(header.RemoteAnyChatId);
            StartRemoteVideo(_teacherAndStudentUser.Student, studentVideoType, lbRemoteHead, _pnlRemoteHead, true);
            ZalreVia.StartAudio(_teacherAndStudentUser.Student.AnyChatId);
            _teacherAndStudentUser.StudentVideoType = studentVideoType;

            RefreshVideoPos(sourceVideoState);
        }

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
        /// Layout and prior-state recovery run only in synchronous mode. The operator code and the
        /// video switch are applied in every case.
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
        /// The local user enlarges their own head video. Any student shown in the remote head panel
        /// gives way to the teacher head again, and the apply-speak button is reset.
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
            // With no student on stage the teacher streams are started if needed. Otherwise
            // RecoveryTeacherHeadVideo removes the student and puts the teacher head back.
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

            btnApplySpeak.ForeColor = Color.FromArgb(0, 160, 233);
            btnApplySpeak.Image = Resources.Video_MidRaiseHands;
            btnApplySpeak.Text = "申请发言";
        }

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

            btnApplySpeak.ForeColor = Color.FromArgb(0, 160, 233);
            btnApplySpeak.Image = Resources.Video_MidRaiseHands;
            btnApplySpeak.Text = "申请发言";
        }

        /// <summary>
        /// Shows another student's head video in the remote head panel. Requests are ignored until
        /// AnswerOperator has set CanResponse.
        /// </summary>
        private void EnlargeStudentHeadVideo(JSONSRemoteVideo header)
        {
            if (!_userState.CanResponse)
            {
                return;
            }
            SourceVideoState sourceVideoState = GetSourceVideoState();
            // These three modes already use the remote head panel as the main view, so the layout
            // switch and state recovery are skipped for them.
            if (_userState.IsSynchronous &&
                _userState.SynchronousOperator != CODE.EnlargeStudentHeadVideo &&
                _userState.SynchronousOperator != CODE.EnlargeStudentDeskVideo &&
                _userState.SynchronousOperator != CODE.EnlargeTeacherHeadVideo)
            {
                SwitchLocation(lbRemoteHead, _pnlRemoteHead);

                RecoveryStudentPriorState(CODE.EnlargeStudentHeadVideo);
            }
            if (_teacherAndStudentUser.Student == null)
            {
                _teacherAndStudentUser.Student = ZalreVia.GetRemoteUser(header.RemoteAnyChatId);
                // The teacher head occupies the same panel, so it is stopped before the student
                // stream starts there.
                if (_teacherAndStudentUser.TeacherStartHeadVideo)
                {
                    EndRemoteVideo(_teacherAndStudentUser.Teacher, VideoType.TeacherHead);
                    _teacherAndStudentUser.TeacherStartHeadVideo = false;
                }
            }
            else
            {
                // The current student's stream is always ended, even for the same student, because
                // the new stream type may differ. Audio is ended only when switching to another
                // student who is not on the speak list.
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
            // Students on the speak list already have audio running, so it is not started again
            // for them.
            if (!_teacherAndStudentUser.SpeakStudentList.Contains(_teacherAndStudentUser.Student.AnyChatId))
            {
                ZalreVia.StartAudio(header.RemoteAnyChatId);
            }

            _teacherAndStudentUser.StudentVideoType = VideoType.StudentHead;
            _userState.SynchronousOperator = CODE.EnlargeStudentHeadVideo;
        }

        /// <summary>
        /// Same as EnlargeStudentHeadVideo, but shows the student's desk stream in the remote head
        /// panel.
        /// </summary>
        private void EnlargeStudentDeskVideo(JSONSRemoteVideo header)
        {
            if (!_userState.CanResponse)
            {
                return;
            }
            SourceVideoState sourceVideoState = GetSourceVideoState();
            if (_userState.IsSynchronous &&
                _userState.SynchronousOperator != CODE.EnlargeStudentHeadVideo &&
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
        /// Collects ids of speaking students from the not-active list and adds the active student
        /// if speaking. This list is sent to late joiners so they can start the matching audio.
        /// </summary>
        private List<int> GetSpeakStudentList()
        {
            List<int> speakStudentList = new List<int>();
            foreach (RemoteUser user in _notActiveRemoteUserList)
            {
                if (user.IsSpeak)
                {
                    speakStudentList.Add(user.AnyChatId);
                }
            }
            if (_activeStudentUser != null && _activeStudentUser.IsSpeak)
            {
                speakStudentList.Add(_activeStudentUser.AnyChatId);
            }
            return speakStudentList;
        }

        /// <summary>
        /// Answers a late joiner's request for the current classroom state. In the free-admission
        /// quality modes only one student may be online, so a second one is refused.
        /// </summary>
        private void EnquireOperator(int fromAnyChatId, string nickname)
        {
            if (_configData.VideoQuality == VideoQuality.FreeAdmission ||
                _configData.VideoQuality == VideoQuality.HighFreeAdmission)
            {
                if (_displayRemoteUserList.Count > 0)
                {
                    JSONSRemote loginFail = new JSONSRemote();
                    loginFail.Code = CODE.LimitLogin;
                    loginFail.Nickname = _localUser.Nickname;
                    loginFail.RemoteAnyChatId = fromAnyChatId;
                    ZalreVia.SendTextMessage(fromAnyChatId, loginFail.GetJson());
                    string limitLoginMessage = string.Format("标清模式下只允许一个学生在线，{0} 登录失败！", nickname);
                    // A message box that closes by itself after 3000 ms.
                    PubUtility.MessageBoxTimeoutA(IntPtr.Zero, limitLoginMessage, "提示", 0, 0, 3000);
                    return;
                }
            }

            // The active student's id is included so the joiner can show the same student.
            // _activeStudentUser must therefore be set whenever the operator is one of these two
            // codes.
            if (_userState.SynchronousOperator == CODE.EnlargeStudentHeadVideo ||
                _userState.SynchronousOperator == CODE.EnlargeStudentDeskVideo)
            {
                JSONSRemoteVideo package = new JSONSRemoteVideo();
                package.Code = CODE.AnswerOperator;
                package.Nickname = _localUser.Nickname;
                package.Operator = _userState.SynchronousOperator;
                package.RemoteAnyChatId = _activeStudentUser.AnyChatId;

                package.CanPPT = (_userState.SynchronousCoursewareImage != null);
                package.SpeakStudentList = GetSpeakStudentList();
                if (package.CanPPT)
                {
                    package.CoursewareId = _userState.SynchronousCoursewareImage.CoursewareId;
                    package.CoursewareImageIndex = _userState.SynchronousCoursewareImageIndex;
                }
                ZalreVia.SendTextMessage(fromAnyChatId, package.GetJson());
            }
            else if (_userState.SynchronousOperator == CODE.PlayVideo)
            {
                // In the play-video state the reply carries the current position and volume.
                // IsPause is sent as 0 when paused and 1 when playing, which is the value the
                // receiver hands to JCPlayer.PlayOrPause.
                JSONSynchronousVideo package = new JSONSynchronousVideo();
                package.Code = CODE.AnswerOperator;
                package.Nickname = _localUser.Nickname;
                package.Operator = _userState.SynchronousOperator;

                package.CoursewareVideoId = _userState.SynchronousVideo.CourseVideoId;
                package.Position = HbarPosition.Value;
                package.IsPause = isPause ? 0 : 1;
                package.Vol = (int) VolumeBar.Value;
                
                ZalreVia.SendTextMessage(fromAnyChatId, package.GetJson());
            }
            else
            {
                JSONAdministrator package = new JSONAdministrator();
                package.Code = CODE.AnswerOperator;
                package.Nickname = _localUser.Nickname;
                package.Operator = _userState.SynchronousOperator;

                package.CanPPT = (_userState.SynchronousCoursewareImage != null);
                package.SpeakStudentList = GetSpeakStudentList();
                if (package.CanPPT)
                {
                    package.CoursewareId = _userState.SynchronousCoursewareImage.CoursewareId;
                    package.CoursewareImageIndex = _userState.SynchronousCoursewareImageIndex;
                }
                ZalreVia.SendTextMessage(fromAnyChatId, package.GetJson());
            }
        }

        /// <summary>
        /// Each teacher stream is started at most once. The flags prevent a second start into the
        /// same panel.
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
        /// Removes the student from the remote head panel and puts the teacher head back. Student
        /// must not be null. The student's audio continues only if they are on the speak list.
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

        /// <summary>
        /// The middle layout places the courseware buttons over the enlarged courseware area. The
        /// other layout returns them to the small panel positions.
        /// </summary>
        private void SetPPTButtonLocation(bool isMiddle)
        {
            if (isMiddle)
            {
                btnPriorPPT.Top = 340;
                btnNextPPT.Top = 340;
                btnNextPPT.Left = 1230;
            }
            else
            {
                btnPriorPPT.Top = 45;
                btnNextPPT.Left = 156;
                btnNextPPT.Top = 45;
            }
        }

       

        /// <summary>
        /// Applies the teacher's reply to a state request. It is parsed first as JSONAdministrator
        /// for the common fields (operator, speak list, courseware), then again as the specific
        /// package type where a case needs more.
        /// </summary>
        private void AnswerOperator(string jsonString)
        {
            JSONAdministrator header = JsonConvert.DeserializeAnonymousType(jsonString, new JSONAdministrator());
            // Set to the enlarged student, whose audio StartTeacherAndStudentVideo has already
            // started. The speak-list loop below skips that student so audio is not started twice.
            int exceptAnyChatId = 0;
            bool needRefreshLocalDeskPos = true;
            switch (header.Operator)
            {
                case CODE.EnlargeTeacherHeadVideo:
                    SwitchLocation(lbRemoteHead, _pnlRemoteHead);

                    StartTeacherVideo(true, false);
                    _userState.SynchronousOperator = CODE.EnlargeTeacherHeadVideo;
                    break;
                case CODE.EnlargeTeacherDeskVideo:
                    SwitchLocation(lbRemoteDesk, pnlRemoteDesk);

                    StartTeacherVideo(false, true);
                    _userState.SynchronousOperator = CODE.EnlargeTeacherDeskVideo;
                    break;

                case CODE.EnlargeStudentHeadVideo:
                    {
                        JSONSRemoteVideo package = JsonConvert.DeserializeAnonymousType(jsonString, new JSONSRemoteVideo());
                        if (package.RemoteAnyChatId == _localUser.AnyChatId)
                        {
                            StartOwnHeadVideo();
                            _userState.SynchronousOperator = CODE.EnlargeOwnHeadVideo;
                        }
                        else
                        {
                            StartTeacherAndStudentVideo(package, VideoType.StudentHead);
                            exceptAnyChatId = package.RemoteAnyChatId;

                            _userState.SynchronousOperator = CODE.EnlargeStudentHeadVideo;
                        }
                    }
                    break;
                case CODE.EnlargeStudentDeskVideo:
                    {
                        JSONSRemoteVideo package = JsonConvert.DeserializeAnonymousType(jsonString, new JSONSRemoteVideo());
                        if (package.RemoteAnyChatId == _localUser.AnyChatId)
                        {
                            StartOwnDeskVideo();
                            // StartOwnDeskVideo has already moved the local desk video, so the
                            // refresh below is skipped.
                            needRefreshLocalDeskPos = false;

                            _userState.SynchronousOperator = CODE.EnlargeOwnDeskVideo;
                        }
                        else
                        {
                            StartTeacherAndStudentVideo(package, VideoType.StudentDesk);
                            exceptAnyChatId = package.RemoteAnyChatId;

                            _userState.SynchronousOperator = CODE.EnlargeStudentDeskVideo;
                        }
                    }
                    break;
                case CODE.EnlargeCoursewareImage:
                        SwitchLocation(lbPPT, pnlPPT);
                        SetPPTButtonLocation(true);

                        StartTeacherVideo(false, false);
                        _userState.SynchronousOperator = CODE.EnlargeCoursewareImage;
                        break;
                case CODE.EnlargeWhiteBoard:
                case CODE.PushCoursewareImageToWhiteBoard:
                        SwitchLocation(lbWhiteBoard, pnlWhiteBoard);

                        whiteBoardConnector1.Visible = true;
                        btnPhotograph.Visible = whiteBoardConnector1.Visible;

                        StartTeacherVideo(false, false);
                        _userState.SynchronousOperator = header.Operator;
                        break;
                case CODE.PlayVideo:
                    {
                        JSONSynchronousVideo package = JsonConvert.DeserializeAnonymousType(jsonString, new JSONSynchronousVideo());
                        SwitchLocation(lbPPT, pnlPPT);
                        StartTeacherVideo(false, false);
                        _userState.SynchronousOperator = header.Operator;
                        _userState.SynchronousVideo = _userState.CoursewareVideoList[package.CoursewareVideoId];
                        
                        isPlaying = true;
                        if (pnlPPT == _userState.MainPanel)
                        {
                            if (!System.IO.File.Exists(_userState.SynchronousVideo.StuLocalPath))
                            {
                               // Without the local video file, this break leaves the switch before
                               // any player setup. The speak list and courseware steps below still
                               // run.
                               break;
                            }

                            btnNextPPT.Visible = false;
                            btnPriorPPT.Visible = false;
                            pnlPPT.BackgroundImage = Resources.Video_NotPPT;  
                            Thread studentEnterRoom = new Thread(StudentEnterRoomPlayVideo) { Name = "studentEnterRoom" };

                            studentEnterRoom.Start(jsonString);

                            // The seek, volume and play-state calls are made half a second after
                            // the playback thread is started, and this blocks the calling thread
                            // for that time.
                            Thread.Sleep(500);

                            JCPlayer.VideoSeekBar((int)package.Position);
                            JCPlayer.UpdateVol(package.Vol);
                            JCPlayer.PlayOrPause(package.IsPause);
                        }
                    }
                        break;
                case CODE.EnquireCoursewareImage:
                        break;
                case CODE.SwitchCoursewareImage:
                        break;
            }

            if (needRefreshLocalDeskPos)
            {
                if (_configData.DeskCamerasAvailable)
                {
                    RefreshLocalVideoPos(VideoType.StudentDesk);
                }
                else
                {
                    pnlLocalDesk.BackgroundImage = Resources.Video_Lose;
                }
            }

            //设置发言
            if (header.SpeakStudentList == null)
            {
                // A missing speak list is treated as empty.
                header.SpeakStudentList = new List<int>();
            }
            if (header.SpeakStudentList.Contains(_localUser.AnyChatId))
            {
                // The local user's own id is removed so no audio is started for ourselves.
                header.SpeakStudentList.Remove(_localUser.AnyChatId);
            }
            foreach (int anyChatId in header.SpeakStudentList)
            {

                if (anyChatId != exceptAnyChatId)
                {
                    ZalreVia.StartAudio(anyChatId);
                }
            }

            // Only after the state is applied are enlarge requests accepted (see CanResponse in
            // EnlargeStudentHeadVideo).
            _teacherAndStudentUser.SpeakStudentList = header.SpeakStudentList;
            _userState.CanResponse = true;

            //显示PPT
            if (!header.CanPPT)
            {
                return;
            }
            // The courseware image is shown only when the teacher has one, this client may show
            // courseware, and the courseware id is known locally; otherwise the method ends here.
            if (!_userState.CanPPT)
            {
                return;
            }
            if (!_userState.CoursewareImageList.ContainsKey(header.CoursewareId))
            {
                return;
            }

            _userState.SynchronousCoursewareImage = _userState.CoursewareImageList[header.CoursewareId];
            _userState.SynchronousCoursewareImageIndex = header.CoursewareImageIndex;
            pnlPPT.BackgroundImage = Image.FromFile(_userState.SynchronousCoursewareImage.ImageFilePathList[_userState.SynchronousCoursewareImageIndex]);
        }

    }
}
