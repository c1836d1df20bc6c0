/*
 * Handles the classroom form's video layout: raise-hand requests, the order of the student head
 * strip, enlarging a teacher, student, courseware or white-board panel, and bringing a late joiner
 * into the teacher's current view. Most layout changes follow the same order. GetSourceVideoState
 * first records where each video panel is and who it shows. Then SwitchLocation and the start and
 * end video calls change the layout, and RefreshVideoPos repositions only the panels whose place
 * or size changed for the same user. On the teacher (Administrative) side, EnquireOperator answers
 * a joining user with the current SynchronousOperator, speakers and courseware page. On the
 * student side, AnswerOperator replays that reply and sets CanResponse, which the EnlargeStudent
 * handlers need before they act. Shared state sits in _userState, _teacherAndStudentUser,
 * _activeStudentUser and the two remote user lists.
 */
namespace LanriLor.UI.Common
{
    using LanriLor;
    using LanriLor.AnyChat;
    using LanriLor.Model;
    using LanriLor.Properties;
    using LanriLor.UI.Teacher;
    using LanriLor.Utility;
    using static LanriLor.Utility.ConfigUtility;
    using LanriLor.WebReference;
    using MyPlayBar;
    using Newtonsoft.Json;
    using OMCS.Passive;
    using OMCS.Passive.WhiteBoard;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;

    public partial class FrmClassroom : Form
    {
        /// <summary>
        /// Handles a raise-hand request from fromAnyChatId. Requests from the current active
        /// student are ignored. If every one of the DISPLAYREMOTECOUNT displayed slots already
        /// holds a user who is raising hands or is an operator, the requester gets a RaiseHandsFail
        /// packet. Otherwise the requester's raise-hand label is shown.
        /// </summary>
        private void ApplyRaiseHands(int fromAnyChatId)
        {
            if (this._activeStudentUser == null || this._activeStudentUser.AnyChatId != fromAnyChatId)
            {
                int raiseHandsCount = 0;
                foreach (RemoteUser user in this._displayRemoteUserList)
                {
                    if (user.IsRaiseHands || user.IsOperator)
                    {
                        raiseHandsCount++;
                    }
                }
                // The test is for equality with DISPLAYREMOTECOUNT, so a fail is sent only when
                // the count of qualifying displayed users matches it exactly.
                if (raiseHandsCount == DISPLAYREMOTECOUNT)
                {
                    JSONPacket j = new JSONPacket
                    {
                        Code = CODE.RaiseHandsFail,
                        Nickname = this._localUser.Nickname
                    };
                    ZalreVia.SendTextMessage(fromAnyChatId, j.GetJson());
                }
                else
                {
                    RemoteUser requester = null;
                    // The requester is looked up in the full not-active list, not only among
                    // displayed users. An unknown id ends the call without a reply.
                    foreach (RemoteUser user in this._notActiveRemoteUserList)
                    {
                        if (user.AnyChatId == fromAnyChatId)
                        {
                            requester = user;
                            break;
                        }
                    }
                    if (requester == null)
                    {
                        return;
                    }
                    // Computed before IsRaiseHands is set on the next line, because afterwards the
                    // first operand would always be false. It is true only for an operator who was
                    // not already raising hands, and only such a user is moved to the front.
                    bool isOperator = !requester.IsRaiseHands && requester.IsOperator;
                    requester.IsRaiseHands = true;
                    requester.RaiseHands.Text = "举手";
                    requester.RaiseHands.Visible = true;
                    if (isOperator)
                    {
                        this.MoveToFrontLocation(requester);
                    }
                }
            }
        }

        /// <summary>
        /// Puts moveUser in slot 0 of the displayed strip. It also re-inserts moveUser in the full
        /// not-active list at the former index of the old first displayed user. Example: with
        /// not-active [A,B,C,D,E] and displayed [B,C,D], moving E captures index 1 (B). D is
        /// evicted and E's video starts. Removing E gives [A,B,C,D], and inserting at 1 gives
        /// [A,E,B,C,D], with displayed [E,B,C].
        /// </summary>
        private void MoveToFrontLocation(RemoteUser moveUser)
        {
            if (moveUser != this._displayRemoteUserList[0])
            {
                // Captured before either list is changed, because the removals below shift the
                // indexes.
                int firstDisplayedIndex = this._notActiveRemoteUserList.IndexOf(this._displayRemoteUserList[0]);
                // A user already on screen only changes position, so its video is left running.
                if (this._displayRemoteUserList.Contains(moveUser))
                {
                    this._displayRemoteUserList.Remove(moveUser);
                }
                else
                {
                    // The strip keeps its size: the last displayed user is evicted to make room.
                    // Its head video ends and its panel is hidden.
                    RemoteUser user = this._displayRemoteUserList[this._displayRemoteUserList.Count - 1];
                    if (user.IsVideo)
                    {
                        this.EndRemoteVideo(user, VideoType.StudentHead);
                    }
                    user.HeadVideo.Visible = false;
                    this._displayRemoteUserList.Remove(user);
                    if (moveUser.IsVideo)
                    {
                        StartRemoteVideo(moveUser, VideoType.StudentHead, null, moveUser.HeadVideo, false);
                    }
                    moveUser.HeadVideo.Visible = true;
                    // The incoming user's head panel is attached to pnlHeadList so that it appears
                    // in the strip.
                    moveUser.HeadVideo.Parent = this.pnlHeadList;
                }
                this._notActiveRemoteUserList.Remove(moveUser);
                this._displayRemoteUserList.Insert(0, moveUser);
                this._notActiveRemoteUserList.Insert(firstDisplayedIndex, moveUser);
                this.MoveDisplayRemoteVideo(0);
                this.DisplayOrder();
            }
        }

        /// <summary>
        /// Repositions the local camera video for the given type. Head types use pnlLocalHead and
        /// desk types use pnlLocalDesk. Each is used only when the config says that kind of camera
        /// is available. Any other video type does nothing.
        /// </summary>
        private void RefreshLocalVideoPos(VideoType videoType)
        {
            VideoType type = videoType;
            switch (type)
            {
                case LanriLor.Model.VideoType.StudentHead:
                case LanriLor.Model.VideoType.TeacherHead:
                    if (this._configData.HeadCamerasAvailable)
                    {
                        ZalreVia.RefreshLocalVideoPos(-1, this.pnlLocalHead, videoType, this._localUser.AnyChatId);
                    }
                    return;

                case LanriLor.Model.VideoType.StudentDesk:
                case LanriLor.Model.VideoType.TeacherDesk:
                    if (this._configData.DeskCamerasAvailable)
                    {
                        ZalreVia.RefreshLocalVideoPos(-1, this.pnlLocalDesk, videoType, this._localUser.AnyChatId);
                    }
                    return;
            }
        }

        /// <summary>
        /// Gives the panel's position in form coordinates and its size. When the panel is not a
        /// direct child of the form, its parent's Location is added. Example: a parent at (10,20)
        /// with the panel at (5,5) gives (15,25). Only one nesting level is added, and the parent
        /// is cast to Panel.
        /// </summary>
        private void GetPanelPointAndSize(Panel panel, out Point point, out Size size)
        {
            point = new Point();
            size = new Size();
            int x = 0;
            int y = 0;
            if (panel.Parent != this)
            {
                Point location = ((Panel) panel.Parent).Location;
                x = location.X;
                Point point3 = ((Panel) panel.Parent).Location;
                y = point3.Y;
            }
            x += panel.Location.X;
            y += panel.Location.Y;
            point.X = x;
            point.Y = y;
            size.Height = panel.Height;
            size.Width = panel.Width;
        }

        /// <summary>
        /// Records the layout before a switch so that RefreshVideoPos can later tell what moved.
        /// The local head and desk panels are always recorded. The remote panels and ids are
        /// recorded only when someone is shown there. On the teacher side that is the active
        /// student. On the student side it is the teacher, plus the enlarged student and that
        /// student's video type if there is one.
        /// </summary>
        private SourceVideoState GetSourceVideoState()
        {
            SourceVideoState state = new SourceVideoState();
            this.GetPanelPointAndSize(this.pnlLocalHead, out state.LocalHeadPoint, out state.LocalHeadSize);
            this.GetPanelPointAndSize(this.pnlLocalDesk, out state.LocalDeskPoint, out state.LocalDeskSize);
            if (this._userState.Administrative)
            {
                state.StudentOnLine = this._activeStudentUser != null;
                if (this._activeStudentUser != null)
                {
                    this.GetPanelPointAndSize(this._pnlRemoteHead, out state.RemoteHeadPoint, out state.RemoteHeadSize);
                    this.GetPanelPointAndSize(this.pnlRemoteDesk, out state.RemoteDeskPoint, out state.RemoteDeskSize);
                    state.StudentAnyChatId = this._activeStudentUser.AnyChatId;
                }
            }
            else
            {
                state.TeacherOnLine = this._teacherAndStudentUser != null;
                if (this._teacherAndStudentUser != null)
                {
                    this.GetPanelPointAndSize(this._pnlRemoteHead, out state.RemoteHeadPoint, out state.RemoteHeadSize);
                    this.GetPanelPointAndSize(this.pnlRemoteDesk, out state.RemoteDeskPoint, out state.RemoteDeskSize);
                    state.StudentOnLine = this._teacherAndStudentUser.Student != null;
                    state.TeacherAnyChatId = this._teacherAndStudentUser.Teacher.AnyChatId;
                    if (this._teacherAndStudentUser.Student != null)
                    {
                        state.StudentAnyChatId = this._teacherAndStudentUser.Student.AnyChatId;
                        state.StudentVideoType = this._teacherAndStudentUser.StudentVideoType;
                    }
                }
            }
            return state;
        }

        /// <summary>
        /// Uses the same form-relative position as GetPanelPointAndSize. It returns true as soon as
        /// x, y, height or width differs from the recorded value, and false when all four match.
        /// </summary>
        private bool NeedsRefresh(Panel panel, Point sourcePoint, Size sourceSize)
        {
            int x = 0;
            int y = 0;
            if (panel.Parent != this)
            {
                Point location = ((Panel) panel.Parent).Location;
                x = location.X;
                Point point2 = ((Panel) panel.Parent).Location;
                y = point2.Y;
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
        /// The remote-panel form of the check returns false when the panel now shows a different
        /// user than the one recorded. Only a panel that still shows the same user is repositioned
        /// after it moves or resizes.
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
                Point location = ((Panel) panel.Parent).Location;
                x = location.X;
                Point point2 = ((Panel) panel.Parent).Location;
                y = point2.Y;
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
        /// Compares the current layout with the recorded one and repositions only the videos whose
        /// panels changed. The teacher side refreshes its local panels with teacher video types,
        /// and the student side with student types.
        /// </summary>
        private void RefreshVideoPos(SourceVideoState sourceVideoState)
        {
            if (this._userState.Administrative)
            {
                if (this.NeedsRefresh(this.pnlLocalHead, sourceVideoState.LocalHeadPoint, sourceVideoState.LocalHeadSize))
                {
                    this.RefreshLocalVideoPos(VideoType.TeacherHead);
                }
                if (this.NeedsRefresh(this.pnlLocalDesk, sourceVideoState.LocalDeskPoint, sourceVideoState.LocalDeskSize))
                {
                    this.RefreshLocalVideoPos(VideoType.TeacherDesk);
                }
                // Remote panels on the teacher side are refreshed only if a student was active
                // both before and now.
                if (sourceVideoState.StudentOnLine && (this._activeStudentUser != null))
                {
                    if (this.NeedsRefresh(this._pnlRemoteHead, this._activeStudentUser.AnyChatId, sourceVideoState.RemoteHeadPoint, sourceVideoState.RemoteHeadSize, sourceVideoState.StudentAnyChatId))
                    {
                        this.RefreshRemoteVideoPos(this._activeStudentUser, VideoType.StudentHead, this._pnlRemoteHead);
                    }
                    if (this.NeedsRefresh(this.pnlRemoteDesk, this._activeStudentUser.AnyChatId, sourceVideoState.RemoteDeskPoint, sourceVideoState.RemoteDeskSize, sourceVideoState.StudentAnyChatId))
                    {
                        this.RefreshRemoteVideoPos(this._activeStudentUser, VideoType.StudentDesk, this.pnlRemoteDesk);
                    }
                }
            }
            else
            {
                if (this.NeedsRefresh(this.pnlLocalHead, sourceVideoState.LocalHeadPoint, sourceVideoState.LocalHeadSize))
                {
                    this.RefreshLocalVideoPos(VideoType.StudentHead);
                }
                if (this.NeedsRefresh(this.pnlLocalDesk, sourceVideoState.LocalDeskPoint, sourceVideoState.LocalDeskSize))
                {
                    this.RefreshLocalVideoPos(VideoType.StudentDesk);
                }
                if (sourceVideoState.TeacherOnLine && (this._teacherAndStudentUser != null))
                {
                    // On the student side the remote head shows the enlarged student only if one
                    // was present both before and now. The video type must also be unchanged. A
                    // switch between head and desk is a different stream, so it is not simply
                    // moved.
                    if (sourceVideoState.StudentOnLine && (this._teacherAndStudentUser.Student != null))
                    {
                        bool needsRefresh = this.NeedsRefresh(this._pnlRemoteHead, this._teacherAndStudentUser.Student.AnyChatId, sourceVideoState.RemoteHeadPoint, sourceVideoState.RemoteHeadSize, sourceVideoState.StudentAnyChatId);
                        if (needsRefresh && (this._teacherAndStudentUser.StudentVideoType == sourceVideoState.StudentVideoType))
                        {
                            this.RefreshRemoteVideoPos(this._teacherAndStudentUser.Student, this._teacherAndStudentUser.StudentVideoType, this._pnlRemoteHead);
                        }
                    }
                    // The teacher's head is refreshed in the remote head panel only when no
                    // student occupied it, either before or now.
                    if ((!sourceVideoState.StudentOnLine && (this._teacherAndStudentUser.Student == null)) && this.NeedsRefresh(this._pnlRemoteHead, this._teacherAndStudentUser.Teacher.AnyChatId, sourceVideoState.RemoteHeadPoint, sourceVideoState.RemoteHeadSize, sourceVideoState.TeacherAnyChatId))
                    {
                        this.RefreshRemoteVideoPos(this._teacherAndStudentUser.Teacher, VideoType.TeacherHead, this._pnlRemoteHead);
                    }
                    // The remote desk panel always shows the teacher's desk, so it is checked
                    // against the teacher's id.
                    if (this.NeedsRefresh(this.pnlRemoteDesk, this._teacherAndStudentUser.Teacher.AnyChatId, sourceVideoState.RemoteDeskPoint, sourceVideoState.RemoteDeskSize, sourceVideoState.TeacherAnyChatId))
                    {
                        this.RefreshRemoteVideoPos(this._teacherAndStudentUser.Teacher, VideoType.TeacherDesk, this.pnlRemoteDesk);
                    }
                }
            }
        }

        /// <summary>
        /// Student side: the local student is the enlarged one. The snapshot is taken before
        /// SwitchLocation so that RefreshVideoPos can see the change. The teacher's videos are
        /// started at normal bit rate if they are not already running.
        /// </summary>
        private void StartOwnHeadVideo()
        {
            SourceVideoState sourceVideoState = this.GetSourceVideoState();
            this.SwitchLocation(this.lbLocalHead, this.pnlLocalHead);
            ZalreVia.SwitchVideo(VideoType.StudentHead, true);
            this.StartTeacherVideo(false, false);
            this.RefreshVideoPos(sourceVideoState);
        }

        /// <summary>
        /// Desk counterpart of StartOwnHeadVideo, using the local desk label and panel and the
        /// StudentDesk video.
        /// </summary>
        private void StartOwnDeskVideo()
        {
            SourceVideoState sourceVideoState = this.GetSourceVideoState();
            this.SwitchLocation(this.lbLocalDesk, this.pnlLocalDesk);
            ZalreVia.SwitchVideo(VideoType.StudentDesk, true);
            this.StartTeacherVideo(false, false);
            this.RefreshVideoPos(sourceVideoState);
        }

        /// <summary>
        /// Student side: another student is enlarged in the remote head panel while the teacher's
        /// desk plays in the remote desk panel. TeacherStartDeskVideo is set so that a later
        /// StartTeacherVideo does not start the desk stream again. The student is resolved from
        /// header.RemoteAnyChatId, given the bit-rate flag set to true, and has audio started.
        /// </summary>
        private void StartTeacherAndStudentVideo(JSONSRemoteVideo header, VideoType studentVideoType)
        {
            SourceVideoState sourceVideoState = this.GetSourceVideoState();
            this.SwitchLocation(this.lbRemoteHead, this._pnlRemoteHead);
            this.StartRemoteVideo(this._teacherAndStudentUser.Teacher, VideoType.TeacherDesk, this.lbRemoteDesk, this.pnlRemoteDesk, false);
            this._teacherAndStudentUser.TeacherStartDeskVideo = true;
            this._teacherAndStudentUser.Student = ZalreVia.GetRemoteUser(header.RemoteAnyChatId);
            this.StartRemoteVideo(this._teacherAndStudentUser.Student, studentVideoType, this.lbRemoteHead, this._pnlRemoteHead, true);
            ZalreVia.StartAudio(this._teacherAndStudentUser.Student.AnyChatId);
            this._teacherAndStudentUser.StudentVideoType = studentVideoType;
            this.RefreshVideoPos(sourceVideoState);
        }

        /// <summary>
        /// Teacher side: enlarges the teacher's own head camera. The earlier state is restored
        /// before SynchronousOperator is overwritten, and the local switch uses the StudentHead
        /// type.
        /// </summary>
        private void EnlargeTeacherOwnHeadVideo()
        {
            SourceVideoState sourceVideoState = this.GetSourceVideoState();
            this.SwitchLocation(this.lbLocalHead, this.pnlLocalHead);
            this.RecoveryTeacherPriorState();
            this._userState.SynchronousOperator = CODE.EnlargeTeacherHeadVideo;
            ZalreVia.SwitchVideo(VideoType.StudentHead, true);
            this.RefreshVideoPos(sourceVideoState);
        }

        /// <summary>
        /// Teacher side: SwitchLocation, the state restore and the reposition run only in
        /// synchronous mode. SynchronousOperator and the video switch are always set.
        /// </summary>
        private void EnlargeTeacherOwnDeskVideo()
        {
            if (this._userState.IsSynchronous)
            {
                SourceVideoState sourceVideoState = this.GetSourceVideoState();
                this.SwitchLocation(this.lbLocalDesk, this.pnlLocalDesk);
                this.RecoveryTeacherPriorState();
                this.RefreshVideoPos(sourceVideoState);
            }
            this._userState.SynchronousOperator = CODE.EnlargeTeacherDeskVideo;
            ZalreVia.SwitchVideo(VideoType.TeacherDesk, true);
        }

        /// <summary>
        /// Student side: enlarges the local head camera. Layout changes and the prior-state restore
        /// happen only in synchronous mode. If no other student holds the remote head panel, the
        /// teacher's videos are started. If one does, RecoveryTeacherHeadVideo removes that student
        /// and puts the teacher's head back.
        /// </summary>
        private void EnlargeStudentOwnHeadVideo()
        {
            SourceVideoState sourceVideoState = this.GetSourceVideoState();
            if (this._userState.IsSynchronous)
            {
                this.SwitchLocation(this.lbLocalHead, this.pnlLocalHead);
                this.RecoveryStudentPriorState(CODE.EnlargeOwnHeadVideo);
            }
            ZalreVia.SwitchVideo(VideoType.StudentHead, true);
            if (this._teacherAndStudentUser.Student == null)
            {
                this.StartTeacherVideo(false, false);
            }
            else
            {
                this.RecoveryTeacherHeadVideo(false);
            }
            this.RefreshVideoPos(sourceVideoState);
            this._userState.SynchronousOperator = CODE.EnlargeOwnHeadVideo;
            // Returns the apply-to-speak button to its default colour, image and caption.
            this.btnApplySpeak.ForeColor = Color.FromArgb(0, 160, 233);
            this.btnApplySpeak.BackgroundImage = Resources.Video_RaiseHands;
            this.btnApplySpeak.Text = "申请发言";
        }

        /// <summary>
        /// Desk counterpart of EnlargeStudentOwnHeadVideo, with the same button reset.
        /// </summary>
        private void EnlargeStudentOwnDeskVideo()
        {
            SourceVideoState sourceVideoState = this.GetSourceVideoState();
            if (this._userState.IsSynchronous)
            {
                this.SwitchLocation(this.lbLocalDesk, this.pnlLocalDesk);
                this.RecoveryStudentPriorState(CODE.EnlargeOwnDeskVideo);
            }
            ZalreVia.SwitchVideo(VideoType.StudentDesk, true);
            if (this._teacherAndStudentUser.Student == null)
            {
                this.StartTeacherVideo(false, false);
            }
            else
            {
                this.RecoveryTeacherHeadVideo(false);
            }
            this.RefreshVideoPos(sourceVideoState);
            this._userState.SynchronousOperator = CODE.EnlargeOwnDeskVideo;
            this.btnApplySpeak.ForeColor = Color.FromArgb(0, 160, 233);
            this.btnApplySpeak.BackgroundImage = Resources.Video_RaiseHands;
            this.btnApplySpeak.Text = "申请发言";
        }

        /// <summary>
        /// Student side: shows the student named in header in the remote head panel, using that
        /// student's head camera. Nothing happens until CanResponse is set, and only AnswerOperator
        /// sets it here. SwitchLocation is skipped when the current operator is already a student
        /// enlargement or the teacher's head, because those modes already use the remote head
        /// panel.
        /// </summary>
        private void EnlargeStudentHeadVideo(JSONSRemoteVideo header)
        {
            if (this._userState.CanResponse)
            {
                SourceVideoState sourceVideoState = this.GetSourceVideoState();
                if (this._userState.IsSynchronous && ((((this._userState.SynchronousOperator != CODE.EnlargeStudentHeadVideo) && (this._userState.SynchronousOperator != CODE.EnlargeStudentDeskVideo)) && (this._userState.SynchronousOperator != CODE.EnlargeTeacherHeadVideo))))
                {
                    this.SwitchLocation(this.lbRemoteHead, this._pnlRemoteHead);
                    this.RecoveryStudentPriorState(CODE.EnlargeStudentHeadVideo);
                }
                // No student was shown, so the teacher's head video, which shares this panel, is
                // stopped and its flag is cleared.
                if (this._teacherAndStudentUser.Student == null)
                {
                    this._teacherAndStudentUser.Student = ZalreVia.GetRemoteUser(header.RemoteAnyChatId);
                    if (this._teacherAndStudentUser.TeacherStartHeadVideo)
                    {
                        this.EndRemoteVideo(this._teacherAndStudentUser.Teacher, VideoType.TeacherHead);
                        this._teacherAndStudentUser.TeacherStartHeadVideo = false;
                    }
                }
                else
                {
                    // The shown student's current stream is always stopped. If a different student
                    // takes over, the old one's audio ends, unless that student is in the speaker
                    // list, whose audio stays on.
                    this.EndRemoteVideo(this._teacherAndStudentUser.Student, this._teacherAndStudentUser.StudentVideoType);
                    if (this._teacherAndStudentUser.Student.AnyChatId != header.RemoteAnyChatId)
                    {
                        if (!this._teacherAndStudentUser.SpeakStudentList.Contains(this._teacherAndStudentUser.Student.AnyChatId))
                        {
                            ZalreVia.EndAudio(this._teacherAndStudentUser.Student.AnyChatId);
                        }
                        this._teacherAndStudentUser.Student = ZalreVia.GetRemoteUser(header.RemoteAnyChatId);
                    }
                }
                this.StartRemoteVideo(this._teacherAndStudentUser.Student, VideoType.StudentHead, this.lbRemoteHead, this._pnlRemoteHead, true);
                this.RefreshVideoPos(sourceVideoState);
                // Audio is skipped for a student in the speaker list. AnswerOperator has already
                // started audio for every listed speaker.
                if (!this._teacherAndStudentUser.SpeakStudentList.Contains(this._teacherAndStudentUser.Student.AnyChatId))
                {
                    ZalreVia.StartAudio(header.RemoteAnyChatId);
                }
                this._teacherAndStudentUser.StudentVideoType = VideoType.StudentHead;
                this._userState.SynchronousOperator = CODE.EnlargeStudentHeadVideo;
            }
        }

        /// <summary>
        /// Desk counterpart of EnlargeStudentHeadVideo. The student's desk stream still goes into
        /// the remote head panel.
        /// </summary>
        private void EnlargeStudentDeskVideo(JSONSRemoteVideo header)
        {
            if (this._userState.CanResponse)
            {
                SourceVideoState sourceVideoState = this.GetSourceVideoState();
                if (this._userState.IsSynchronous && ((((this._userState.SynchronousOperator != CODE.EnlargeStudentHeadVideo) && (this._userState.SynchronousOperator != CODE.EnlargeStudentDeskVideo)) && (this._userState.SynchronousOperator != CODE.EnlargeTeacherHeadVideo))))
                {
                    this.SwitchLocation(this.lbRemoteHead, this._pnlRemoteHead);
                    this.RecoveryStudentPriorState(CODE.EnlargeStudentDeskVideo);
                }
                if (this._teacherAndStudentUser.Student == null)
                {
                    this._teacherAndStudentUser.Student = ZalreVia.GetRemoteUser(header.RemoteAnyChatId);
                    if (this._teacherAndStudentUser.TeacherStartHeadVideo)
                    {
                        this.EndRemoteVideo(this._teacherAndStudentUser.Teacher, VideoType.TeacherHead);
                        this._teacherAndStudentUser.TeacherStartHeadVideo = false;
                    }
                }
                else
                {
                    this.EndRemoteVideo(this._teacherAndStudentUser.Student, this._teacherAndStudentUser.StudentVideoType);
                    if (this._teacherAndStudentUser.Student.AnyChatId != header.RemoteAnyChatId)
                    {
                        if (!this._teacherAndStudentUser.SpeakStudentList.Contains(this._teacherAndStudentUser.Student.AnyChatId))
                        {
                            ZalreVia.EndAudio(this._teacherAndStudentUser.Student.AnyChatId);
                        }
                        this._teacherAndStudentUser.Student = ZalreVia.GetRemoteUser(header.RemoteAnyChatId);
                    }
                }
                this.StartRemoteVideo(this._teacherAndStudentUser.Student, VideoType.StudentDesk, this.lbRemoteHead, this._pnlRemoteHead, true);
                this.RefreshVideoPos(sourceVideoState);
                if (!this._teacherAndStudentUser.SpeakStudentList.Contains(this._teacherAndStudentUser.Student.AnyChatId))
                {
                    ZalreVia.StartAudio(header.RemoteAnyChatId);
                }
                this._userState.SynchronousOperator = CODE.EnlargeStudentDeskVideo;
                this._teacherAndStudentUser.StudentVideoType = VideoType.StudentDesk;
            }
        }

        /// <summary>
        /// Collects the ids of speaking users: every speaking user in the not-active list, then the
        /// active student if that student is speaking. The list is empty when no one speaks.
        /// </summary>
        private List<int> GetSpeakStudentList()
        {
            List<int> list = new List<int>();
            foreach (RemoteUser user in this._notActiveRemoteUserList)
            {
                if (user.IsSpeak)
                {
                    list.Add(user.AnyChatId);
                }
            }
            if ((this._activeStudentUser != null) && this._activeStudentUser.IsSpeak)
            {
                list.Add(this._activeStudentUser.AnyChatId);
            }
            return list;
        }

        private void EnquireOperator(int fromAnyChatId, string nickname)
        {
            // In these two quality modes only one student may be online. A second student is
            // rejected, and a notice shows for 3000 ms.
            if ((this._configData.VideoQuality == VideoQuality.FreeAdmission) || (this._configData.VideoQuality == VideoQuality.HighFreeAdmission))
            {
                if (this._displayRemoteUserList.Count > 0)
                {
                    JSONSRemote e = new JSONSRemote();
                    e.Code = CODE.LimitLogin;
                    e.Nickname = this._localUser.Nickname;
                    e.RemoteAnyChatId = fromAnyChatId;
                    ZalreVia.SendTextMessage(fromAnyChatId, e.GetJson());
                    string text = string.Format("标清模式下只允许一个学生在线，{0} 登录失败！", nickname);
                    PubUtility.MessageBoxTimeoutA(IntPtr.Zero, text, "提示", 0, 0, 3000);
                    return;
                }
            }
            // Teacher side reply to a joining user. With a student enlarged, the reply also
            // carries the active student's id so the receiver can start that student's stream.
            if ((this._userState.SynchronousOperator == CODE.EnlargeStudentHeadVideo) || (this._userState.SynchronousOperator == CODE.EnlargeStudentDeskVideo))
            {
                JSONSRemoteVideo j = new JSONSRemoteVideo();
                j.Code = CODE.AnswerOperator;
                j.Nickname = this._localUser.Nickname;
                j.Operator = this._userState.SynchronousOperator;
                j.RemoteAnyChatId = this._activeStudentUser.AnyChatId;
                // CanPPT tells the receiver whether a courseware image is on display. The
                // courseware id and page index are filled in only then.
                j.CanPPT = this._userState.SynchronousCoursewareImage != null;
                j.SpeakStudentList = this.GetSpeakStudentList();
                if (j.CanPPT)
                {
                    j.CoursewareId = this._userState.SynchronousCoursewareImage.CoursewareId;
                    j.CoursewareImageIndex = this._userState.SynchronousCoursewareImageIndex;
                }
                ZalreVia.SendTextMessage(fromAnyChatId, j.GetJson());
            }
            else if (this._userState.SynchronousOperator == CODE.PlayVideo)
            {
                //这里发出课件视频
                JSONSynchronousVideo j = new JSONSynchronousVideo();
                j.Code = CODE.AnswerOperator;
                j.Nickname = this._localUser.Nickname;
                j.Operator = this._userState.SynchronousOperator;
                j.CoursewareVideoId = this._userState.SynchronousVideo.CourseVideoId;
                // The playback position comes from HbarPosition. The pause flag is encoded as 0
                // when paused and 1 when playing. AnswerOperator passes this flag unchanged to
                // JCPlayer.PlayOrPause.
                j.Position = HbarPosition.Value;
                j.IsPause = isPause ? 0 : 1;
                j.Vol = (int)VolumeBar.Value;
                ZalreVia.SendTextMessage(fromAnyChatId, j.GetJson());
            }
            else
            {
                // Every other operator uses the general reply, which carries the operator, the
                // speakers and the courseware page.
                JSONAdministrator j = new JSONAdministrator();
                j.Code = CODE.AnswerOperator;
                j.Nickname = this._localUser.Nickname;
                j.Operator = this._userState.SynchronousOperator;
                j.CanPPT = this._userState.SynchronousCoursewareImage != null;
                j.SpeakStudentList = this.GetSpeakStudentList();
                if (j.CanPPT)
                {
                    j.CoursewareId = this._userState.SynchronousCoursewareImage.CoursewareId;
                    j.CoursewareImageIndex = this._userState.SynchronousCoursewareImageIndex;
                }
                ZalreVia.SendTextMessage(fromAnyChatId, j.GetJson());
            }
        }

        /// <summary>
        /// Starts the teacher's head and desk videos in the remote panels. The TeacherStart flags
        /// make repeated calls start each stream only once. The flags say which panel gets the
        /// higher bit rate, and AnswerOperator sets true for the enlarged one.
        /// </summary>
        private void StartTeacherVideo(bool headHightBitRate, bool deskHightBitRate)
        {
            if (!this._teacherAndStudentUser.TeacherStartHeadVideo)
            {
                this.StartRemoteVideo(this._teacherAndStudentUser.Teacher, VideoType.TeacherHead, this.lbRemoteHead, this._pnlRemoteHead, headHightBitRate);
                this._teacherAndStudentUser.TeacherStartHeadVideo = true;
            }
            if (!this._teacherAndStudentUser.TeacherStartDeskVideo)
            {
                this.StartRemoteVideo(this._teacherAndStudentUser.Teacher, VideoType.TeacherDesk, this.lbRemoteDesk, this.pnlRemoteDesk, deskHightBitRate);
                this._teacherAndStudentUser.TeacherStartDeskVideo = true;
            }
        }

        /// <summary>
        /// Needs _teacherAndStudentUser.Student to be set, because it is dereferenced before being
        /// cleared. The student's stream is stopped, and its audio too unless the student is a
        /// speaker. The teacher's head is then restarted in the remote head panel without checking
        /// TeacherStartHeadVideo.
        /// </summary>
        private void RecoveryTeacherHeadVideo(bool headHightBitRate)
        {
            this.EndRemoteVideo(this._teacherAndStudentUser.Student, this._teacherAndStudentUser.StudentVideoType);
            if (!this._teacherAndStudentUser.SpeakStudentList.Contains(this._teacherAndStudentUser.Student.AnyChatId))
            {
                ZalreVia.EndAudio(this._teacherAndStudentUser.Student.AnyChatId);
            }
            this._teacherAndStudentUser.Student = null;
            this.StartRemoteVideo(this._teacherAndStudentUser.Teacher, VideoType.TeacherHead, this.lbRemoteHead, this._pnlRemoteHead, headHightBitRate);
            this._teacherAndStudentUser.TeacherStartHeadVideo = true;
        }

        /// <summary>
        /// Places the slide navigation buttons at fixed pixel positions. When the slide panel is
        /// enlarged (isMiddle), both buttons sit at top 340 and the next button at left 1230.
        /// Otherwise both sit at top 68 and the next button at left 216. The prior button's Left is
        /// not changed.
        /// </summary>
        private void SetPPTButtonLocation(bool isMiddle)
        {
            if (isMiddle)
            {
                this.btnPriorPPT.Top = 340;
                this.btnNextPPT.Top = 340;
                this.btnNextPPT.Left = 1230;
            }
            else
            {
                this.btnPriorPPT.Top = 68;
                this.btnNextPPT.Left = 216;
                this.btnNextPPT.Top = 68;
            }
        }

        /// <summary>
        /// Student side: rebuilds the teacher's current view from the AnswerOperator reply. The
        /// base packet is read first to get the operator. Student enlargement and video playback
        /// read the same JSON again as their richer packet types.
        /// </summary>
        private void AnswerOperator(string jsonString)
        {
            JSONAdministrator header = JsonConvert.DeserializeAnonymousType<JSONAdministrator>(jsonString, new JSONAdministrator());
            // Holds the id of a student whose audio StartTeacherAndStudentVideo has already
            // started, so the speaker loop below skips that id. It stays 0 when no other student
            // is enlarged.
            int enlargedStudentId = 0;
            // Set to false when the local desk is enlarged, because StartOwnDeskVideo has already
            // laid out that panel.
            bool refreshLocalDesk = true;
            switch (header.Operator)
            {
                case CODE.EnlargeTeacherHeadVideo:
                    this.SwitchLocation(this.lbRemoteHead, this._pnlRemoteHead);
                    this.StartTeacherVideo(true, false);
                    this._userState.SynchronousOperator = CODE.EnlargeTeacherHeadVideo;
                    break;

                case CODE.EnlargeTeacherDeskVideo:
                    this.SwitchLocation(this.lbRemoteDesk, this.pnlRemoteDesk);
                    this.StartTeacherVideo(false, true);
                    this._userState.SynchronousOperator = CODE.EnlargeTeacherDeskVideo;
                    break;

                case CODE.EnlargeStudentHeadVideo:
                {
                    JSONSRemoteVideo remoteVideo = JsonConvert.DeserializeAnonymousType<JSONSRemoteVideo>(jsonString, new JSONSRemoteVideo());
                    if (remoteVideo.RemoteAnyChatId == this._localUser.AnyChatId)
                    {
                        this.StartOwnHeadVideo();
                        // When the enlarged student is the local user, the operator is stored in
                        // its own-video form, not as EnlargeStudentHeadVideo.
                        this._userState.SynchronousOperator = CODE.EnlargeOwnHeadVideo;
                    }
                    else
                    {
                        this.StartTeacherAndStudentVideo(remoteVideo, VideoType.StudentHead);
                        enlargedStudentId = remoteVideo.RemoteAnyChatId;
                        this._userState.SynchronousOperator = CODE.EnlargeStudentHeadVideo;
                    }
                    break;
                }
                case CODE.EnlargeStudentDeskVideo:
                {
                    JSONSRemoteVideo remoteVideo = JsonConvert.DeserializeAnonymousType<JSONSRemoteVideo>(jsonString, new JSONSRemoteVideo());
                    if (remoteVideo.RemoteAnyChatId == this._localUser.AnyChatId)
                    {
                        this.StartOwnDeskVideo();
                        refreshLocalDesk = false;
                        this._userState.SynchronousOperator = CODE.EnlargeOwnDeskVideo;
                    }
                    else
                    {
                        this.StartTeacherAndStudentVideo(remoteVideo, VideoType.StudentDesk);
                        enlargedStudentId = remoteVideo.RemoteAnyChatId;
                        this._userState.SynchronousOperator = CODE.EnlargeStudentDeskVideo;
                    }
                    break;
                }
                case CODE.EnlargeCoursewareImage:
                    this.SwitchLocation(this.lbPPT, this.pnlPPT);
                    this.SetPPTButtonLocation(true);
                    this.StartTeacherVideo(false, false);
                    this._userState.SynchronousOperator = CODE.EnlargeCoursewareImage;
                    break;

                case CODE.EnlargeWhiteBoard:
                case CODE.PushCoursewareImageToWhiteBoard:
                    this.SwitchLocation(this.lbWhiteBoard, this.pnlWhiteBoard);
                    ((Control) this.whiteBoardConnector1).Visible = true;
                    // The photograph button is shown only while the white board is visible.
                    this.btnPhotograph.Visible = ((Control) this.whiteBoardConnector1).Visible;
                    this.StartTeacherVideo(false, false);
                    this._userState.SynchronousOperator = header.Operator;
                    break;

                case CODE.PlayVideo:
                    JSONSynchronousVideo videoData = JsonConvert.DeserializeAnonymousType<JSONSynchronousVideo>(jsonString, new JSONSynchronousVideo());
                    this.SwitchLocation(this.lbPPT, this.pnlPPT);
                    this.StartTeacherVideo(false, false);
                    this._userState.SynchronousOperator = header.Operator;
                    // The video is looked up by the id sent in the reply. isPlaying is set before
                    // the checks below, whether or not playback actually starts.
                    this._userState.SynchronousVideo = this._userState.CoursewareVideoList[videoData.CoursewareVideoId];
                    isPlaying = true;
                    // Playback is set up only when the slide panel is the main panel and the local
                    // file exists. Otherwise playback is skipped, but speakers and CanResponse are
                    // still set below.
                    if (pnlPPT == this._userState.MainPanel)
                    {
                        if (!File.Exists(this._userState.SynchronousVideo.StuLocalPath))
                        {
                            break;
                        }
                        btnNextPPT.Visible = false;
                        btnPriorPPT.Visible = false;
                        pnlPPT.BackgroundImage = Resources.Video_NotPPT;
                        // Playback starts on a separate thread that is given the full JSON. The
                        // calling thread then waits one second before it applies the seek
                        // position, volume and pause flag from the reply.
                        ParameterizedThreadStart start = new ParameterizedThreadStart(StudentEnterRoomPlayVideo);
                        new Thread(start) { Name = "studentEnterRoom" }.Start(jsonString);
                        Thread.Sleep(1000);
                        JCPlayer.VideoSeekBar((int)videoData.Position);
                        JCPlayer.UpdateVol(videoData.Vol);
                        JCPlayer.PlayOrPause(videoData.IsPause);
                    }
                    break;

                // These operators change no layout. Only the local desk, speaker and courseware
                // steps below run.
                case CODE.SwitchCoursewareImage:
                case CODE.EnquireCoursewareImage:
                    break;
            }
            // With no desk camera, the local desk panel shows a placeholder image and is not
            // repositioned.
            if (refreshLocalDesk)
            {
                if (this._configData.DeskCamerasAvailable)
                {
                    this.RefreshLocalVideoPos(VideoType.StudentDesk);
                }
                else
                {
                    this.pnlLocalDesk.BackgroundImage = Resources.Video_Lose;
                }
            }
            // A reply without speakers is treated as an empty list, so the removal and loop below
            // work.
            if (header.SpeakStudentList == null)
            {
                header.SpeakStudentList = new List<int>();
            }
            // The local user is removed from the speaker list, so a student never starts audio for
            // itself. The trimmed list is also what gets stored.
            if (header.SpeakStudentList.Contains(this._localUser.AnyChatId))
            {
                header.SpeakStudentList.Remove(this._localUser.AnyChatId);
            }
            foreach (int speakerId in header.SpeakStudentList)
            {
                if (speakerId != enlargedStudentId)
                {
                    ZalreVia.StartAudio(speakerId);
                }
            }
            // The Enlarge handlers later use this list to decide whether a student's audio should
            // be started or ended.
            this._teacherAndStudentUser.SpeakStudentList = header.SpeakStudentList;
            // From here on, the EnlargeStudent handlers respond to the teacher's commands.
            this._userState.CanResponse = true;
            // The page is restored only when both the teacher's reply and the local state allow
            // courseware, and the courseware id is known locally. CoursewareImageIndex is used
            // directly as the index into the image file list.
            if (header.CanPPT && this._userState.CanPPT)
            {
                if (this._userState.CoursewareImageList.ContainsKey(header.CoursewareId))
                {
                    this._userState.SynchronousCoursewareImage = this._userState.CoursewareImageList[header.CoursewareId];
                    // A late joiner shows the teacher's current page.
                    this._userState.SynchronousCoursewareImageIndex = header.CoursewareImageIndex;
                    this.pnlPPT.BackgroundImage = Image.FromFile(this._userState.SynchronousCoursewareImage.ImageFilePathList[header.CoursewareImageIndex]);
                }
            }
        }
    }
}
