/*
 * Drives the classroom form's reaction to remote users and to synchronization messages. It
 * switches which area is enlarged: the whiteboard, the courseware image, or a teacher or student
 * video. It also keeps one active student in the main head and desk panels and a strip of student
 * thumbnails. _displayRemoteUserList holds the thumbnails laid out in pnlHeadList,
 * _notActiveRemoteUserList holds every non-active student in arrival order, and
 * _recovery.RemoteUserList pools thumbnail controls freed by leavers so later arrivals reuse them.
 * _count.EnterRemoteUser counts arrivals, and while it is zero the next student becomes the active
 * one instead of a thumbnail. Most layout changes capture GetSourceVideoState before
 * SwitchLocation and pass it to RefreshVideoPos afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using OMCS.Passive;
using LanriLor.AnyChat;
using LanriLor.Model;
using LanriLor.Properties;
using System.Security.Cryptography;

namespace LanriLor.UI.Common
{
    public partial class FrmClassroom : Form
    {
        /// <summary>
        /// Applies a courseware-page message from a peer, but only when the local user may respond
        /// and may show PPT. If the courseware id is known locally, the courseware and page become
        /// the synchronized ones, and the page file is loaded into pnlPPT only in synchronous mode.
        /// Any exception is swallowed. A failure while loading the file therefore leaves the
        /// synchronized courseware and index updated but the picture unchanged.
        /// </summary>
        private void SwitchCoursewareImage(string jsonString)
        {
            try
            {
                if (!_userState.CanResponse)
                {
                    return;
                }
                if (!_userState.CanPPT)
                {
                    return;
                }
                // The JSONPPT instance only supplies the target type to Newtonsoft; the
                // deserialized message is a new object.
                var jsonPPT = JsonConvert.DeserializeAnonymousType(jsonString, new JSONPPT());
                // Ids missing from the local CoursewareImageList are ignored, so a page index is
                // only applied to courseware this client already holds.
                if (!_userState.CoursewareImageList.ContainsKey(jsonPPT.CoursewareId))
                {
                    return;
                }
                _userState.SynchronousCoursewareImage = _userState.CoursewareImageList[jsonPPT.CoursewareId];
                _userState.SynchronousCoursewareImageIndex = jsonPPT.CoursewareImageIndex;
                // Outside synchronous mode the page is only remembered here, not displayed.
                if (_userState.IsSynchronous)
                {
                    pnlPPT.BackgroundImage = Image.FromFile(_userState.SynchronousCoursewareImage.ImageFilePathList[_userState.SynchronousCoursewareImageIndex]);
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Tells one peer which courseware is shown, at the current page.
        /// </summary>
        private void EnquireCoursewareImage(int fromAnyChatId)
        {
            // The reply goes only to the asking peer. It reads SynchronousCoursewareImage
            // directly, so that value is expected to be set whenever CanPPT is true.
            if (!_userState.CanPPT)
            {
                return;
            }
            var jsonPPT = new JSONPPT();
            jsonPPT.Code = CODE.SwitchCoursewareImage;
            jsonPPT.Nickname = _localUser.Nickname;
            jsonPPT.CanPPT = true;
            jsonPPT.CoursewareId = _userState.SynchronousCoursewareImage.CoursewareId;
            jsonPPT.CoursewareImageIndex = _userState.SynchronousCoursewareImageIndex;
            ZalreVia.SendTextMessage(fromAnyChatId, jsonPPT.GetJson());
        }
        /// <summary>
        /// Brings the whiteboard forward after courseware is pushed to it. Admins restore the
        /// teacher's prior state. Students must be able to respond and restore their prior state
        /// under the whiteboard code. The swap happens only in synchronous mode and only when
        /// neither the whiteboard nor a push is already the enlarged item. Unless a student returns
        /// early, the operator ends as EnlargeWhiteBoard.
        /// </summary>
        private void PushCoursewareImageToWhiteBoard()
        {
            if (_userState.Administrative)
            {
                // Skips the panel swap when the whiteboard is already the enlarged item.
                if (_userState.IsSynchronous && _userState.SynchronousOperator != CODE.EnlargeWhiteBoard
                    && _userState.SynchronousOperator != CODE.PushCoursewareImageToWhiteBoard)
                {
                    // The video state is captured before SwitchLocation moves panels, so
                    // RefreshVideoPos receives the layout from before the swap.
                    var sourceVideoState = GetSourceVideoState();
                    SwitchLocation(lbWhiteBoard, pnlWhiteBoard);
                    whiteBoardConnector1.Visible = true;
                    // The photograph button is shown together with the whiteboard connector.
                    btnPhotograph.Visible = whiteBoardConnector1.Visible;
                    RecoveryTeacherPriorState();
                    RefreshVideoPos(sourceVideoState);
                }
            }
            else
            {
                if (!_userState.CanResponse)
                {
                    return;
                }
                if (_userState.IsSynchronous && _userState.SynchronousOperator != CODE.EnlargeWhiteBoard
                    && _userState.SynchronousOperator != CODE.PushCoursewareImageToWhiteBoard)
                {
                    var sourceVideoState = GetSourceVideoState();
                    SwitchLocation(lbWhiteBoard, pnlWhiteBoard);
                    whiteBoardConnector1.Visible = true;
                    btnPhotograph.Visible = whiteBoardConnector1.Visible;
                    RecoveryStudentPriorState(CODE.EnlargeWhiteBoard);
                    RefreshVideoPos(sourceVideoState);
                }
            }
            // Records EnlargeWhiteBoard rather than the push code, so a later push is treated as
            // already enlarged and skips the swap. This line also runs for an admin outside
            // synchronous mode.
            _userState.SynchronousOperator = CODE.EnlargeWhiteBoard;
        }
        /// <summary>
        /// Student-side enlargement of the teacher's head video; admins return at once. The panel
        /// swap is skipped while a student's head or desk video is the synchronized enlargement,
        /// but the video is still started or restored and repositioned. The operator goes to
        /// SynchronousOperator in synchronous mode, otherwise to OwnOperator.
        /// </summary>
        private void EnlargeTeacherHeadVideo()
        {
            if (_userState.Administrative)
            {
                return;
            }
            var sourceVideoState = GetSourceVideoState();
            if (_userState.IsSynchronous && _userState.SynchronousOperator != CODE.EnlargeStudentHeadVideo && _userState.SynchronousOperator != CODE.EnlargeStudentDeskVideo)
            {
                SwitchLocation(lbRemoteHead, _pnlRemoteHead);
                RecoveryStudentPriorState(CODE.EnlargeTeacherHeadVideo);
            }
            // With no student linked in _teacherAndStudentUser, the teacher's stream is started
            // with the head flag set and the desk flag clear. Otherwise
            // RecoveryTeacherHeadVideo(true) is used instead.
            if (_teacherAndStudentUser.Student == null)
            {
                StartTeacherVideo(true, false);
            }
            else
            {
                RecoveryTeacherHeadVideo(true);
            }
            RefreshVideoPos(sourceVideoState);
            if (_userState.IsSynchronous)
            {
                _userState.SynchronousOperator = CODE.EnlargeTeacherHeadVideo;
            }
            else
            {
                _userState.OwnOperator = CODE.EnlargeTeacherHeadVideo;
            }
        }
        /// <summary>
        /// Enlarges the teacher's desk video. Unlike the head variant it has no admin check but
        /// requires CanResponse. It swaps panels only in synchronous mode, yet it records
        /// EnlargeTeacherDeskVideo in SynchronousOperator in both modes.
        /// </summary>
        private void EnlargeTeacherDeskVideo()
        {
            if (!_userState.CanResponse)
            {
                return;
            }
            var sourceVideoState = GetSourceVideoState();
            if (_userState.IsSynchronous)
            {
                SwitchLocation(lbRemoteDesk, pnlRemoteDesk);
                RecoveryStudentPriorState(CODE.EnlargeTeacherDeskVideo);
            }
            if (_teacherAndStudentUser.Student == null)
            {
                // Head flag clear and desk flag set, the opposite of the head-video variant.
                StartTeacherVideo(false, true);
            }
            else
            {
                RecoveryTeacherHeadVideo(true);
            }
            RefreshVideoPos(sourceVideoState);
            _userState.SynchronousOperator = CODE.EnlargeTeacherDeskVideo;
        }
        /// <summary>
        /// Enlarges the whiteboard. For admins the swap and teacher-state restore happen only in
        /// synchronous mode. Students need CanResponse, swap only in synchronous mode, and then
        /// start or restore teacher video with both flags false. Both paths then show the connector
        /// and photograph button and record EnlargeWhiteBoard.
        /// </summary>
        private void EnlargeWhiteBoard()
        {
            if (_userState.Administrative)
            {
                if (_userState.IsSynchronous)
                {
                    var sourceVideoState = GetSourceVideoState();
                    SwitchLocation(lbWhiteBoard, pnlWhiteBoard);
                    RecoveryTeacherPriorState();
                    RefreshVideoPos(sourceVideoState);
                }
            }
            else
            {
                if (!_userState.CanResponse)
                {
                    return;
                }
                var sourceVideoState = GetSourceVideoState();
                if (_userState.IsSynchronous)
                {
                    SwitchLocation(lbWhiteBoard, pnlWhiteBoard);
                    RecoveryStudentPriorState(CODE.EnlargeWhiteBoard);
                }
                // Both flags are false here, unlike the head and desk variants, which each set
                // one.
                if (_teacherAndStudentUser.Student == null)
                {
                    StartTeacherVideo(false, false);
                }
                else
                {
                    RecoveryTeacherHeadVideo(false);
                }
                RefreshVideoPos(sourceVideoState);
            }
            whiteBoardConnector1.Visible = true;
            btnPhotograph.Visible = whiteBoardConnector1.Visible;
            _userState.SynchronousOperator = CODE.EnlargeWhiteBoard;
        }
        /// <summary>
        /// Same pattern as EnlargeWhiteBoard but for pnlPPT. The PPT buttons are moved with
        /// SetPPTButtonLocation(true) before the prior state is restored.
        /// </summary>
        private void EnlargeCoursewareImage()
        {
            if (_userState.Administrative)
            {
                if (_userState.IsSynchronous)
                {
                    var sourceVideoState = GetSourceVideoState();
                    SwitchLocation(lbPPT, pnlPPT);
                    SetPPTButtonLocation(true);
                    RecoveryTeacherPriorState();
                    RefreshVideoPos(sourceVideoState);
                }
            }
            else
            {
                if (!_userState.CanResponse)
                {
                    return;
                }
                var sourceVideoState = GetSourceVideoState();
                if (_userState.IsSynchronous)
                {
                    SwitchLocation(lbPPT, pnlPPT);
                    SetPPTButtonLocation(true);
                    RecoveryStudentPriorState(CODE.EnlargeCoursewareImage);
                }
                if (_teacherAndStudentUser.Student == null)
                {
                    StartTeacherVideo(false, false);
                }
                else
                {
                    RecoveryTeacherHeadVideo(false);
                }
                RefreshVideoPos(sourceVideoState);
            }
            _userState.SynchronousOperator = CODE.EnlargeCoursewareImage;
        }
        /// <summary>
        /// Shows the page buttons only for a user who can operate. For a 5-page courseware at index
        /// 0, prior is hidden and next is shown (0 &lt; 4); at index 4, prior is shown and next is
        /// hidden. When canOperator is true, SynchronousCoursewareImage must be set.
        /// </summary>
        private void SetPPTOperator(bool canOperator)
        {
            if (canOperator)
            {
                btnPriorPPT.Visible = _userState.SynchronousCoursewareImageIndex > 0;
                btnNextPPT.Visible = _userState.SynchronousCoursewareImageIndex < _userState.SynchronousCoursewareImage.ImageFilePathList.Count - 1;
            }
            else
            {
                btnPriorPPT.Visible = false;
                btnNextPPT.Visible = false;
            }
            // Courseware choice requires both the operate right and admin rights; the & operator
            // evaluates both bools with the same result as &&.
            btnChooseCourseware.Visible = canOperator & _userState.Administrative;
        }
        /// <summary>
        /// Takes control for the local user, forcing synchronous mode first if needed, then
        /// enabling control through SetControl(true).
        /// </summary>
        private void GetControl()
        {
            if (!_userState.IsSynchronous)
            {
                SetSynchronous();
            }
            // Reading PageCount only happens when courseware is loaded and PPT is allowed.
            if (_userState.CanPPT && _userState.CoursewareImageList.Count > 0
                && _userState.SynchronousCoursewareImage.PageCount > 0)
            {
                btnPriorPPT.Visible = _userState.SynchronousCoursewareImageIndex != 0;
                btnNextPPT.Visible = (_userState.SynchronousCoursewareImageIndex < _userState.SynchronousCoursewareImage.PageCount - 1);
            }
            SetControl(true);
        }
        /// <summary>
        /// Enters control the same way as GetControl, without touching PPT buttons, then sets the
        /// captions of btnControl and lbControl.
        /// </summary>
        private void AlreadyCancelControl()
        {
            if (!_userState.IsSynchronous)
            {
                SetSynchronous();
            }
            SetControl(true);
            btnControl.Text = "回收控制权";
            lbControl.Text = "交出控制权";
        }
        /// <summary>
        /// Enlarges the active student's head panel, switches the StudentHead stream on through
        /// ZalreVia, and restores the teacher's prior state. There is no admin or CanResponse
        /// check. The operator is stored in SynchronousOperator or OwnOperator depending on the
        /// mode.
        /// </summary>
        private void EnlargeStudentHeadVideo()
        {
            var sourceVideoState = GetSourceVideoState();
            SwitchLocation(lbRemoteHead, _pnlRemoteHead);
            ZalreVia.SwitchVideo(VideoType.StudentHead, true);
            RecoveryTeacherPriorState();
            RefreshVideoPos(sourceVideoState);
            if (_userState.IsSynchronous)
            {
                _userState.SynchronousOperator = CODE.EnlargeStudentHeadVideo;
            }
            else
            {
                _userState.OwnOperator = CODE.EnlargeStudentHeadVideo;
            }
        }
        /// <summary>
        /// Copies identity and camera flags from the User and clears the hand, operator and speak
        /// flags. IsVideo starts true only if a head camera exists. The UI controls are attached
        /// afterwards by SwitchRemoteControl or CreateRemoteControl.
        /// </summary>
        private RemoteUser CreateRemoteUser(User user)
        {
            var remoteUser = new RemoteUser
            {
                UserId = user.UserId,
                AnyChatId = user.AnyChatId,
                UserType = user.UserType,
                Nickname = user.Nickname,
                IsVideo = user.HeadCamerasAvailable,
                IsRaiseHands = false,
                IsOperator = false,
                IsSpeak = false,
                HeadCamerasAvailable = user.HeadCamerasAvailable,
                DeskCamerasAvailable = user.DeskCamerasAvailable
            };
            return remoteUser;
        }
        /// <summary>
        /// Handles a batch of students entering. While the arrival count is zero, the first student
        /// becomes the active one. Each later student gets a pooled or new control and becomes a
        /// thumbnail while fewer than DISPLAYREMOTECOUNT are shown; the rest stay hidden and the
        /// next buttons appear. displayOrder starts at zero, so slots are counted from the left
        /// edge and the strip is expected to be empty. For example, with count zero and
        /// DISPLAYREMOTECOUNT + 2 users, one becomes active, DISPLAYREMOTECOUNT fill slots and one
        /// stays hidden.
        /// </summary>
        private void StartStudentVideo(List<User> userList)
        {
            int displayOrder = 0;
            foreach (var user in userList)
            {
                if (_count.EnterRemoteUser == 0)
                {
                    ActiveStudentVideo(user);
                }
                else
                {
                    var remoteUser = CreateRemoteUser(user);
                    // A control freed by an earlier leaver is reused before a new one is created.
                    if (_recovery.RemoteUserList.Count > 0)
                    {
                        var remoteControl = _recovery.RemoteUserList[0];
                        SwitchRemoteControl(remoteUser, remoteControl);
                        // Removing it from the pool keeps the same control from being given to two
                        // users.
                        _recovery.RemoteUserList.Remove(remoteControl);
                    }
                    else
                    {
                        CreateRemoteControl(remoteUser);
                    }
                    if (_displayRemoteUserList.Count < DISPLAYREMOTECOUNT)
                    {
                        SetRemoteBehindLocation(remoteUser, displayOrder);
                        StartRemoteVideo(remoteUser, VideoType.StudentHead, null, remoteUser.HeadVideo, false);
                        _displayRemoteUserList.Add(remoteUser);
                        displayOrder++;
                    }
                    else
                    {
                        SetRemoteNotDisplayState(remoteUser);
                        btnNextOneVideo.Visible = true;
                        btnNextBatchVideo.Visible = true;
                    }
                    // The Tag lets code that only holds the head video control reach its
                    // RemoteUser.
                    remoteUser.HeadVideo.Tag = remoteUser;
                    _notActiveRemoteUserList.Add(remoteUser);
                }
                // The count rises for the active student and for thumbnail students alike.
                _count.EnterRemoteUser++;
            }
            // The paging buttons appear when there are more non-active students than thumbnail
            // slots.
            if (_notActiveRemoteUserList.Count > DISPLAYREMOTECOUNT)
            {
                btnNextOneVideo.Visible = true;
                btnNextBatchVideo.Visible = true;
            }
        }
        /// <summary>
        /// Starts a fresh teacher pairing with neither teacher stream marked as started, and shows
        /// the teacher's name. It opens the teacher's audio. The teacher also counts toward
        /// _count.EnterRemoteUser, which EndTeacherVideo decrements.
        /// </summary>
        private void SetTeacherLineState(User teacherUser)
        {
            _teacherAndStudentUser = new TeacherAndStudentUser();
            _teacherAndStudentUser.Teacher = teacherUser;
            _teacherAndStudentUser.TeacherStartHeadVideo = false;
            _teacherAndStudentUser.TeacherStartDeskVideo = false;
            lbTeacherName.Text = teacherUser.Nickname;
            ZalreVia.StartAudio(teacherUser.AnyChatId);
            _count.EnterRemoteUser++;
        }
        /// <summary>
        /// Places a thumbnail in slot index of pnlHeadList at Left = index * INTERVAL + 2 and Top
        /// 2, at MINWIDTH by MINHEIGHT. For slot 2 that is 2 * INTERVAL + 2. The open-video button
        /// is visible only when the user has a head camera.
        /// </summary>
        private void SetRemoteBehindLocation(RemoteUser remoteUser, int index)
        {
            int left = index * INTERVAL;
            remoteUser.NicknameDis.Visible = true;
            remoteUser.OpenVideo.Image = Resources.Video_Selected;
            remoteUser.OpenVideo.Visible = remoteUser.HeadCamerasAvailable;
            remoteUser.OpenSpeak.Visible = true;
            remoteUser.HeadVideo.Height = MINHEIGHT;
            remoteUser.HeadVideo.Width = MINWIDTH;
            remoteUser.HeadVideo.Left = left + 2;
            remoteUser.HeadVideo.Top = 2;
            remoteUser.HeadVideo.Parent = pnlHeadList;
            remoteUser.HeadVideo.Visible = true;
        }
        /// <summary>
        /// Keeps a user off the strip: the head video is shrunk and hidden, and the operator and
        /// raise-hands labels are cleared and hidden. The IsRaiseHands and IsOperator flags are
        /// left unchanged.
        /// </summary>
        private void SetRemoteNotDisplayState(RemoteUser remoteUser)
        {
            remoteUser.HeadVideo.Height = MINHEIGHT;
            remoteUser.HeadVideo.Width = MINWIDTH;
            remoteUser.HeadVideo.Visible = false;
            remoteUser.OpenVideo.Image = Resources.Video_Selected;
            remoteUser.Operator.Text = string.Empty;
            remoteUser.Operator.Visible = false;
            remoteUser.RaiseHands.Text = string.Empty;
            remoteUser.RaiseHands.Visible = false;
        }
        /// <summary>
        /// Makes a student the active one by binding it to the fixed control set registered for
        /// _pnlRemoteHead. Every control's Tag points back to the new user. It starts head and desk
        /// video into the main panels and opens the student's audio. It then broadcasts
        /// StartStudentSpeak with the student's AnyChat id and shows btnControl and lbWifi.
        /// </summary>
        private void ActiveStudentVideo(User enterUser)
        {
            _activeStudentUser = new RemoteUser();
            _activeStudentUser.AnyChatId = enterUser.AnyChatId;
            _activeStudentUser.IsSpeak = false;
            _activeStudentUser.Nickname = enterUser.Nickname;
            _activeStudentUser.UserId = enterUser.UserId;
            _activeStudentUser.UserType = enterUser.UserType;
            _activeStudentUser.HeadCamerasAvailable = enterUser.HeadCamerasAvailable;
            _activeStudentUser.DeskCamerasAvailable = enterUser.DeskCamerasAvailable;
            var remoteControl = _allRemoteUserControl[_pnlRemoteHead];
            remoteControl.NicknameDis.Text = _activeStudentUser.Nickname;
            remoteControl.HeadVideo.Tag = _activeStudentUser;
            remoteControl.OpenVideo.Tag = _activeStudentUser;
            remoteControl.OpenSpeak.Tag = _activeStudentUser;
            remoteControl.RaiseHands.Tag = _activeStudentUser;
            _activeStudentUser.HeadVideo = remoteControl.HeadVideo;
            _activeStudentUser.NicknameDis = remoteControl.NicknameDis;
            _activeStudentUser.OpenVideo = remoteControl.OpenVideo;
            _activeStudentUser.OpenSpeak = remoteControl.OpenSpeak;
            _activeStudentUser.Operator = remoteControl.Operator;
            _activeStudentUser.RaiseHands = remoteControl.RaiseHands;
            _activeStudentUser.IsVideo = enterUser.HeadCamerasAvailable;
            StartRemoteVideo(_activeStudentUser, VideoType.StudentHead, lbRemoteHead,
                _pnlRemoteHead, false);
            StartRemoteVideo(_activeStudentUser, VideoType.StudentDesk, lbRemoteDesk,
                pnlRemoteDesk, false);
            ZalreVia.StartAudio(_activeStudentUser.AnyChatId);
            // EndActiveRemoteUser tests IsSpeak before opening audio for a promoted student.
            _activeStudentUser.IsSpeak = true;
            var json = new JSONSRemote
            {
                Nickname = _localUser.Nickname,
                Code = CODE.StartStudentSpeak,
                RemoteAnyChatId = _activeStudentUser.AnyChatId
            };
            ZalreVia.SendTextMessageToAll(json.GetJson());
            btnControl.Visible = true;
            lbWifi.Visible = true;
        }
        /// <summary>
        /// Handles a single student entering. It follows the same rules as StartStudentVideo,
        /// except that the new thumbnail goes in the slot right after the shown ones. The next
        /// buttons are shown unless the number of raised hands among shown thumbnails reaches
        /// DISPLAYREMOTECOUNT, which needs a full strip with every hand raised.
        /// </summary>
        private void StartRemoteVideo(User enterUser)
        {
            if (_count.EnterRemoteUser == 0)
            {
                ActiveStudentVideo(enterUser);
            }
            else
            {
                var remoteUser = CreateRemoteUser(enterUser);
                RemoteControl remoteControl;
                if (_recovery.RemoteUserList.Count > 0)
                {
                    remoteControl = _recovery.RemoteUserList[0];
                    SwitchRemoteControl(remoteUser, remoteControl);
                    _recovery.RemoteUserList.Remove(remoteControl);
                }
                else
                {
                    CreateRemoteControl(remoteUser);
                }
                if (_displayRemoteUserList.Count < DISPLAYREMOTECOUNT)
                {
                    SetRemoteBehindLocation(remoteUser, _displayRemoteUserList.Count);
                    StartRemoteVideo(remoteUser, VideoType.StudentHead, null, remoteUser.HeadVideo, false);
                    _displayRemoteUserList.Add(remoteUser);
                }
                else
                {
                    SetRemoteNotDisplayState(remoteUser);
                }                  
                _notActiveRemoteUserList.Add(remoteUser);
                var count = 0;
                foreach (var remoteItem in _displayRemoteUserList)
                {
                    if (remoteItem.IsRaiseHands)
                    {
                        count++;
                    }
                }
                if (count < DISPLAYREMOTECOUNT)
                {
                    btnNextOneVideo.Visible = true;
                    btnNextBatchVideo.Visible = true;
                }
            }
            _count.EnterRemoteUser++;
        }
        /// <summary>
        /// Tears down the teacher side when the teacher leaves; it does nothing if no pairing
        /// exists. With a linked student, that student's video of StudentVideoType is ended instead
        /// of the teacher's head video. The teacher's desk video is ended only if it was started.
        /// Audio from the teacher and every speaking student is closed, and local playback is
        /// stopped. The pairing is then cleared, responding and control are withdrawn, the layout
        /// is restored, and the arrival count drops by one.
        /// </summary>
        private void EndTeacherVideo()
        {
            if (_teacherAndStudentUser == null)
            {
                return;
            }
            if (_teacherAndStudentUser.Student == null)
            {
                if (_teacherAndStudentUser.TeacherStartHeadVideo)
                {
                    EndRemoteVideo(_teacherAndStudentUser.Teacher, VideoType.TeacherHead);
                }
            }
            else
            {
                EndRemoteVideo(_teacherAndStudentUser.Student, _teacherAndStudentUser.StudentVideoType);
            }
            if (_teacherAndStudentUser.TeacherStartDeskVideo)
            {
                EndRemoteVideo(_teacherAndStudentUser.Teacher, VideoType.TeacherDesk);
            }
            ZalreVia.EndAudio(_teacherAndStudentUser.Teacher.AnyChatId);
            foreach (var anyId in _teacherAndStudentUser.SpeakStudentList)
            {
                ZalreVia.EndAudio(anyId);
            }
            // The frame, duration and position callbacks are unregistered with IntPtr.Zero before
            // VideoStop. The 500 ms sleep blocks the calling thread.
            if (isPlaying)
            {
                JCPlayer.SetFrameCallback(IntPtr.Zero);
                JCPlayer.SetVideoDuartionCallback(IntPtr.Zero);
                JCPlayer.SetgetVideoPositionCallback(IntPtr.Zero);
                JCPlayer.VideoStop();
                isPlaying = false;
                Thread.Sleep(500);
            }
            _teacherAndStudentUser = null;
            lbTeacherName.Text = "老师已离线";
            _userState.CanResponse = false;
            timer2.Enabled = false;
            if (_userState.CanControl)
            {
                SetControl(false);
            }
            RestoreLayout();
            _count.EnterRemoteUser--;
        }
        /// <summary>
        /// Re-lays thumbnails from position index to the end of the strip, changing only Left. Each
        /// one starts at index * INTERVAL and moves INTERVAL further right per item. For index 1
        /// with three thumbnails, items 1 and 2 land at INTERVAL and 2 * INTERVAL.
        /// </summary>
        private void MoveDisplayRemoteVideo(int index)
        {
            int left = index * INTERVAL;
            while (index < _displayRemoteUserList.Count)
            {
                var item = _displayRemoteUserList[index];
                item.HeadVideo.Left = left;
                left += INTERVAL;
                index++;
            }
        }
        /// <summary>
        /// Clears a leaver's control set: tags removed, overlays hidden and reset, flags cleared.
        /// The head video is reparented from pnlHeadList to the form. The set then goes back to the
        /// pool for the next arrival. The user is not removed from any list here; callers do that.
        /// </summary>
        private void RecoveryRemoteUser(RemoteUser leaveUser)
        {
            leaveUser.HeadVideo.Tag = null;
            leaveUser.HeadVideo.Visible = false;
            leaveUser.HeadVideo.Parent = this;
            leaveUser.NicknameDis.Visible = false;
            leaveUser.OpenVideo.Tag = null;
            leaveUser.OpenVideo.Visible = false;
            leaveUser.OpenVideo.Image = Resources.Video_Selected;
            leaveUser.Operator.Tag = null;
            leaveUser.Operator.Visible = false;
            leaveUser.Operator.Text = string.Empty;
            leaveUser.IsOperator = false;
            leaveUser.RaiseHands.Tag = null;
            leaveUser.RaiseHands.Visible = false;
            leaveUser.RaiseHands.Text = string.Empty;
            leaveUser.IsRaiseHands = false;
            leaveUser.OpenSpeak.Tag = null;
            leaveUser.OpenSpeak.Image = Resources.Video_NoSelecte;
            leaveUser.OpenSpeak.Visible = false;
            leaveUser.IsSpeak = false;
            var remoteControl = GetRemoteControl(leaveUser);
            _recovery.RemoteUserList.Add(remoteControl);
        }
        /// <summary>
        /// Picks a hidden student to fill a strip slot that has just been vacated. When fewer
        /// non-active students than DISPLAYREMOTECOUNT exist, none can be hidden and Count stays 0.
        /// It first searches after the last shown thumbnail in arrival order. Otherwise it searches
        /// backwards before the first thumbnail that is neither raising a hand nor operator, and
        /// sets IsBehind false. User is the nearest hidden one and Count is how many are hidden on
        /// that side. With arrivals A to F and D, E, F shown, nothing follows F, so C is chosen,
        /// Count is 3 and InsertIndex is 0.
        /// </summary>
        private Replenish GetReplenishUser()
        {
            var replenish = new Replenish();
            replenish.User = null;
            replenish.IsBehind = true;
            replenish.Count = 0;
            replenish.InsertIndex = 0;
            if (_notActiveRemoteUserList.Count < DISPLAYREMOTECOUNT)
            {
                return replenish;
            }
            RemoteUser firstRemoteUser = null;
            foreach (var item in _displayRemoteUserList)
            {
                if (!item.IsRaiseHands && !item.IsOperator)
                {
                    firstRemoteUser = item;
                    replenish.InsertIndex = _displayRemoteUserList.IndexOf(item);
                    break;
                }
            }
            // Expects at least one shown thumbnail.
            var lastRemoteUser = _displayRemoteUserList[_displayRemoteUserList.Count - 1];
            var lastIndex = _notActiveRemoteUserList.IndexOf(lastRemoteUser) + 1;
            for (var index = lastIndex; index < _notActiveRemoteUserList.Count; index++)
            {
                var item = _notActiveRemoteUserList[index];
                if (!_displayRemoteUserList.Contains(item))
                {
                    if (replenish.Count == 0)
                    {
                        replenish.User = item;
                    }
                    replenish.Count++;
                }
            }
            if (replenish.Count > 0)
            {
                return replenish;
            }
            // Without an unpinned thumbnail there is no insertion point, so the result stays empty
            // with IsBehind true.
            if (firstRemoteUser == null)
            {
                return replenish;
            }
            replenish.IsBehind = false;
            var firstIndex = _notActiveRemoteUserList.IndexOf(firstRemoteUser) - 1;
            for (var index = firstIndex; index >= 0; index--)
            {
                var item = _notActiveRemoteUserList[index];
                if (!_displayRemoteUserList.Contains(item))
                {
                    if (replenish.Count == 0)
                    {
                        replenish.User = item;
                    }
                    replenish.Count++;
                }
            }
            return replenish;
        }
        /// <summary>
        /// Trims a list to its first keepCount items by removing from the end. Count 5 with
        /// keepCount 2 removes indexes 4, 3 and 2; a keepCount at or above Count removes nothing.
        /// </summary>
        private void CutRemoteUserList(List<RemoteUser> remoteUserList, int keepCount)
        {
            for (var index = remoteUserList.Count - 1; index >= keepCount; index--)
            {
                remoteUserList.RemoveAt(index);
            }
        }
        /// <summary>
        /// Plans paging forward. Sources are shown thumbnails not pinned by a raised hand or
        /// operator role, in display order. Targets are hidden students after the last source in
        /// arrival order. Count is the smaller of the two sizes, both lists are trimmed to it, and
        /// SourceCount and TargetCount keep the untrimmed sizes. With sources B, C, D and only E
        /// hidden after them, Count is 1 and B pairs with E.
        /// </summary>
        private SwitchUser GetBehindSwitchUser()
        {
            var switchUser = new SwitchUser();
            switchUser.SourceList = new List<RemoteUser>();
            switchUser.TargetList = new List<RemoteUser>();
            switchUser.SourceStartIndex = 0;
            switchUser.SourceCount = 0;
            switchUser.TargetCount = 0;
            switchUser.Count = 0;
            for (var index = 0; index < _displayRemoteUserList.Count; index++)
            {
                if (_displayRemoteUserList[index].IsRaiseHands || _displayRemoteUserList[index].IsOperator)
                {
                    continue;
                }
                switchUser.SourceList.Add(_displayRemoteUserList[index]);
            }
            if (switchUser.SourceList.Count == 0)
            {
                return switchUser;
            }
            var lastSource = switchUser.SourceList[switchUser.SourceList.Count - 1];
            // Pinned thumbnails after the last source are skipped by the Contains check, since
            // they are already on the strip.
            var lastIndex = _notActiveRemoteUserList.IndexOf(lastSource) + 1;
            for (var index = lastIndex; index < _notActiveRemoteUserList.Count; index++)
            {
                if (!_displayRemoteUserList.Contains(_notActiveRemoteUserList[index]))
                {
                    switchUser.TargetList.Add(_notActiveRemoteUserList[index]);
                }
            }
            switchUser.Count = switchUser.SourceList.Count > switchUser.TargetList.Count ? switchUser.TargetList.Count : switchUser.SourceList.Count;
            if (switchUser.Count == 0)
            {
                return switchUser;
            }
            switchUser.SourceStartIndex = _displayRemoteUserList.IndexOf(switchUser.SourceList[0]);
            switchUser.SourceCount = switchUser.SourceList.Count;
            switchUser.TargetCount = switchUser.TargetList.Count;
            CutRemoteUserList(switchUser.SourceList, switchUser.Count);
            CutRemoteUserList(switchUser.TargetList, switchUser.Count);
            return switchUser;
        }
        /// <summary>
        /// Plans paging backward, mirroring GetBehindSwitchUser. Scanning from the end builds the
        /// sources right to left, so SourceStartIndex ends at the lowest unpinned position. Targets
        /// are collected backwards from the leftmost source, nearest first. Trimming keeps the
        /// rightmost sources and the nearest targets, and Reverse restores left-to-right order.
        /// With arrivals A, D, E, F and D, E, F shown and free, Count is 1 and F pairs with A.
        /// </summary>
        private SwitchUser GetFrontSwitchUser()
        {
            var switchUser = new SwitchUser();
            switchUser.SourceList = new List<RemoteUser>();
            switchUser.TargetList = new List<RemoteUser>();
            switchUser.SourceStartIndex = 0;
            switchUser.SourceCount = 0;
            switchUser.TargetCount = 0;
            switchUser.Count = 0;
            for (var index = _displayRemoteUserList.Count - 1; index >= 0; index--)
            {
                if (_displayRemoteUserList[index].IsRaiseHands || _displayRemoteUserList[index].IsOperator)
                {
                    continue;
                }
                switchUser.SourceList.Add(_displayRemoteUserList[index]);
                switchUser.SourceStartIndex = index;
            }
            if (switchUser.SourceList.Count == 0)
            {
                return switchUser;
            }
            var lastSource = switchUser.SourceList[switchUser.SourceList.Count - 1];
            var lastIndex = _notActiveRemoteUserList.IndexOf(lastSource);
            for (var index = lastIndex - 1; index >= 0; index--)
            {
                if (!_displayRemoteUserList.Contains(_notActiveRemoteUserList[index]))
                {
                    switchUser.TargetList.Add(_notActiveRemoteUserList[index]);
                }
            }
            switchUser.Count = switchUser.SourceList.Count > switchUser.TargetList.Count ? switchUser.TargetList.Count : switchUser.SourceList.Count;
            if (switchUser.Count == 0)
            {
                return switchUser;
            }
            switchUser.SourceCount = switchUser.SourceList.Count;
            switchUser.TargetCount = switchUser.TargetList.Count;
            CutRemoteUserList(switchUser.SourceList, switchUser.Count);
            CutRemoteUserList(switchUser.TargetList, switchUser.Count);
            switchUser.SourceList.Reverse();
            switchUser.TargetList.Reverse();
            return switchUser;
        }
        /// <summary>
        /// Hides all four paging buttons.
        /// </summary>
        private void ProhibitVideoButton()
        {
            btnPriorOneVideo.Visible = false;
            btnPriorBatchVideo.Visible = false;
            btnNextOneVideo.Visible = false;
            btnNextBatchVideo.Visible = false;
        }
        /// <summary>
        /// Applies a GetReplenishUser result. With Count 0 the remaining thumbnails are closed up
        /// and paging is hidden. A behind result is appended at the right end, and its video starts
        /// only if IsVideo is set. If it was the last hidden student, the next buttons are hidden.
        /// In a front result, DisplayOrder runs after either placement.
        /// </summary>
        private void StartReplenishVideo(Replenish replenish)
        {
            if (replenish.Count == 0)
            {
                MoveDisplayRemoteVideo(0);
                ProhibitVideoButton();
                return;
            }
            if (replenish.IsBehind)
            {
                MoveDisplayRemoteVideo(0);
                SetRemoteBehindLocation(replenish.User, _displayRemoteUserList.Count);
                if (replenish.User.IsVideo)
                {
                    StartRemoteVideo(replenish.User, VideoType.StudentHead, null, replenish.User.HeadVideo, false);
                }
                _displayRemoteUserList.Add(replenish.User);
                if (replenish.Count == 1)
                {
                    btnNextOneVideo.Visible = false;
                    btnNextBatchVideo.Visible = false;
                }
            }
            else
            {
                // The new thumbnail is inserted at InsertIndex, then all are re-laid out, so the
                // ones from that slot on shift one slot right and the leaver's gap closes.
                SetRemoteBehindLocation(replenish.User, replenish.InsertIndex);
                // Unlike the behind branch, this starts the head stream without checking IsVideo.
                StartRemoteVideo(replenish.User, VideoType.StudentHead, null, replenish.User.HeadVideo, false);
                _displayRemoteUserList.Insert(replenish.InsertIndex, replenish.User);
                MoveDisplayRemoteVideo(0);
                // A Count of 1 means the inserted student was the only one hidden before the
                // strip, so the prior buttons are hidden.
                if (replenish.Count == 1)
                {
                    btnPriorOneVideo.Visible = false;
                    btnPriorBatchVideo.Visible = false;
                }
            }
            DisplayOrder();
        }
        /// <summary>
        /// Switches the local user between controlling and watching. The whiteboard connector
        /// becomes manager or watch-only, and the sync buttons are shown only while not in control.
        /// CanControl records the choice, and PPT and push-board buttons follow it when PPT is
        /// allowed.
        /// </summary>
        private void SetControl(bool canControl)
        {
            whiteBoardConnector1.IsManager = canControl;
            whiteBoardConnector1.WatchingOnly = !canControl;
            btnSynchronous.Visible = !canControl;
            btnNotSynchronous.Visible = !canControl;
            _userState.CanControl = canControl;
            if (_userState.CanPPT)
            {
                SetPPTOperator(canControl);
                btnPushBoard.Visible = canControl;
            }
        }
        /// <summary>
        /// Checks that a student has the cameras needed for the streams that are to be large. For
        /// example, a large head panel for a student without a head camera returns false. On false
        /// it enlarges the local teacher desk video, records EnlargeTeacherDeskVideo and broadcasts
        /// it with the local AnyChat id. With both flags false it returns true and changes nothing.
        /// </summary>
        private bool StudentCamerasAvailable(bool headHightBitrate, bool deskHightBitrate, RemoteUser remoteUser)
        {
            bool available = true;
            if (headHightBitrate && !remoteUser.HeadCamerasAvailable)
            {
                available = false;
            }
            if (deskHightBitrate && !remoteUser.DeskCamerasAvailable)
            {
                available = false;
            }
            if (!available)
            {
                SwitchLocation(lbLocalDesk, pnlLocalDesk);
                ZalreVia.SwitchVideo(VideoType.TeacherDesk, true);
                RefreshLocalVideoPos(VideoType.TeacherDesk);
                _userState.SynchronousOperator = CODE.EnlargeTeacherDeskVideo;
                var jsonRemoteVideo = new JSONSRemoteVideo
                {
                    Code = CODE.EnlargeTeacherDeskVideo,
                    RemoteAnyChatId = _localUser.AnyChatId,
                    Nickname = _localUser.Nickname
                };
                ZalreVia.SendTextMessageToAll(jsonRemoteVideo.GetJson());
            }
            return available;
        }
        /// <summary>
        /// Handles the active student leaving. If the local user had given control away, control is
        /// reclaimed with synchronous mode and the captions reset. When no arrivals remain, the
        /// main area is reset and control and wifi UI hidden. Otherwise the first shown thumbnail
        /// is promoted to active student and the strip is refilled. Further arrivals are expected
        /// to leave at least one thumbnail to promote.
        /// </summary>
        private void EndActiveRemoteUser()
        {
            EndRemoteVideo(_activeStudentUser, VideoType.StudentHead);
            EndRemoteVideo(_activeStudentUser, VideoType.StudentDesk);
            ZalreVia.EndAudio(_activeStudentUser.AnyChatId);
            if (!_userState.CanControl)
            {
                if (!_userState.IsSynchronous)
                {
                    SetSynchronous();
                }
                SetControl(true);
                btnControlMane.Text = "交出控制权";
                btnControl.Text = "回收控制权";
                lbControl.Text = "交出控制权";
            }
            _count.EnterRemoteUser--;
            if (_count.EnterRemoteUser == 0)
            {
                _activeStudentUser = null;
                RestoreLayout();
                btnControl.Visible = false;
                btnControlMane.Visible = false;
                pnlControl.Visible = false;
                timer2.Enabled = false;
                lbWifi.Visible = false;
                return;
            }
            var firstDisplayUser = _displayRemoteUserList[0];
            // The layout entry stored under the old main head panel is re-keyed to the promoted
            // thumbnail's HeadVideo, which becomes the new main head panel.
            var sourceData = _controlSourceLayoutList[_pnlRemoteHead];
            _controlSourceLayoutList.Remove(_pnlRemoteHead);
            _controlSourceLayoutList.Add(firstDisplayUser.HeadVideo, sourceData);
            // A panel at least STANDARDHEIGHT tall counts as large and requests high bitrate. If
            // only the head panel is enlarged, only the head stream is high.
            var headHightBitrate = _pnlRemoteHead.Height >= STANDARDHEIGHT;
            var deskHightBitrate = pnlRemoteDesk.Height >= STANDARDHEIGHT;
            var available = StudentCamerasAvailable(headHightBitrate, deskHightBitrate, firstDisplayUser);
            // After a fallback the teacher desk holds the main area, so both student streams
            // request low bitrate.
            if (!available)
            {
                headHightBitrate = false;
                deskHightBitrate = false;
            }
            // The swap runs before RecoveryRemoteUser hides the old head panel and returns it to
            // the pool.
            SwitchPanelLocation(_pnlRemoteHead, firstDisplayUser.HeadVideo);
            RecoveryRemoteUser(_activeStudentUser);
            _pnlRemoteHead = firstDisplayUser.HeadVideo;
            _activeStudentUser = firstDisplayUser;
            // MainPanel moves to the new head panel only when that panel is large.
            if (headHightBitrate)
            {
                _userState.MainPanel = _pnlRemoteHead;
            }
            // The overlays that belong to a thumbnail are hidden because the control now acts as
            // the main head panel; any raised hand is cleared.
            firstDisplayUser.NicknameDis.Visible = false;
            firstDisplayUser.OpenVideo.Visible = false;
            firstDisplayUser.OpenSpeak.Visible = false;
            firstDisplayUser.Operator.Visible = false;
            firstDisplayUser.RaiseHands.Visible = false;
            firstDisplayUser.OpenVideo.Image = Resources.Video_Selected;
            firstDisplayUser.RaiseHands.Text = string.Empty;
            firstDisplayUser.IsRaiseHands = false;
            // IsVideo means the head stream already runs from the thumbnail, so it is only
            // repositioned. Otherwise it is started if a head camera exists, after clearing the
            // panel background.
            if (firstDisplayUser.IsVideo)
            {
                RefreshRemoteVideoPos(firstDisplayUser, VideoType.StudentHead, _pnlRemoteHead);
                lbRemoteHead.Text = firstDisplayUser.Nickname + "（头像）";
            }
            else
            {
                if (firstDisplayUser.HeadCamerasAvailable)
                {
                    _pnlRemoteHead.BackgroundImage = null;
                    StartRemoteVideo(firstDisplayUser, VideoType.StudentHead, lbRemoteHead, _pnlRemoteHead, headHightBitrate);
                }
            }
            StartRemoteVideo(firstDisplayUser, VideoType.StudentDesk, lbRemoteDesk, 
                pnlRemoteDesk, deskHightBitrate);
            // A student who was already speaking keeps their audio; otherwise audio opens and
            // StartStudentSpeak is broadcast, as in ActiveStudentVideo.
            if (!firstDisplayUser.IsSpeak)
            {
                ZalreVia.StartAudio(firstDisplayUser.AnyChatId);
                var jsonRemote = new JSONSRemote
                {
                    Nickname = _localUser.Nickname,
                    Code = CODE.StartStudentSpeak,
                    RemoteAnyChatId = _activeStudentUser.AnyChatId
                };
                ZalreVia.SendTextMessageToAll(jsonRemote.GetJson());
            }
            // The promoted student leaves both lists before GetReplenishUser, so its vacated slot
            // and the hidden counts are seen correctly.
            _displayRemoteUserList.Remove(firstDisplayUser);
            _notActiveRemoteUserList.Remove(firstDisplayUser);
            var replenish = GetReplenishUser();
            StartReplenishVideo(replenish);
            // Peers are told the current synchronized operator along with the new student's id,
            // but only when a large stream was requested.
            if (headHightBitrate || deskHightBitrate)
            {
                var jsonRemoteVideo = new JSONSRemoteVideo
                {
                    Code = _userState.SynchronousOperator,
                    Nickname = _localUser.Nickname,
                    RemoteAnyChatId = firstDisplayUser.AnyChatId
                };
                ZalreVia.SendTextMessageToAll(jsonRemoteVideo.GetJson());
            }
        }
    }
}
