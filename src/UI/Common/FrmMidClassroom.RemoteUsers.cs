/*
 * Manages the classroom form's remote participants and decides which view fills the large main
 * area. Courseware page messages arrive as JSON, are checked against `_userState` and shown on the
 * PPT panel. Page enquiries are answered with the current page. Enlarge and push methods swap a
 * label/panel pair into the front view, restore the prior state and record an operator code in
 * `_userState`, which later calls read to tell what is already in front. Students who join go
 * through `StartStudentVideo` or `StartRemoteVideo`: while `_count.EnterRemoteUser` is zero the
 * joiner becomes the active student in `_pnlRemoteHead`, and later joiners get a tile in a strip
 * that shows at most `DISPLAYREMOTECOUNT` of them. `_notActiveRemoteUserList` keeps every
 * non-active joiner in join order, and the paging and replenish helpers compute, over these two
 * lists, who moves into or out of the strip.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using LanriLor.Model;
using System.Threading;
using LanriLor.AnyChat;
using Newtonsoft.Json;
using System.Windows;
using System.Resources;
using LanriLor.Properties;

namespace LanriLor.UI.Common
{
    public partial class FrmMidClassroom : Form
    {
        /// <summary>
        /// Applies a page-sync message by storing its courseware and page index as the synchronous
        /// page. `pnlPPT` is repainted only while in synchronous mode. The message is ignored when
        /// the user cannot respond, when PPT is off, or when the courseware id is not in
        /// `CoursewareImageList`. Any exception is swallowed by the empty catch. If loading the
        /// image throws, the two synchronous fields have already been updated.
        /// </summary>
        private void SwitchCoursewareImage(string jsonString)
        {
            try
            {
                if (_userState.CanResponse == false)
                {
                    return;
                }

                if (!_userState.CanPPT)
                {
                    return;
                }

                // `DeserializeAnonymousType` uses the `JSONPPT` instance only as a type template
                // and returns a newly filled `JSONPPT`.
                var jsonPPT = JsonConvert.DeserializeAnonymousType(jsonString, new JSONPPT());
                if (!_userState.CoursewareImageList.ContainsKey(jsonPPT.CoursewareId))
                {
                    return;
                }

                // The courseware is looked up by the message's id. The index is taken as sent.
                _userState.SynchronousCoursewareImage = _userState.CoursewareImageList[jsonPPT.CoursewareId];
                _userState.SynchronousCoursewareImageIndex = jsonPPT.CoursewareImageIndex;
                if (_userState.IsSynchronous)
                {
                    // The index selects a file path from `ImageFilePathList` without a range
                    // check. An index that is out of range throws, and the catch below absorbs it,
                    // leaving the previous background in place.
                    pnlPPT.BackgroundImage = Image.FromFile(_userState.SynchronousCoursewareImage.ImageFilePathList[_userState.SynchronousCoursewareImageIndex]);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Answers one peer, `fromAnyChatId`, with a `SwitchCoursewareImage` message that carries
        /// the current synchronous courseware id and page index. The receiver's
        /// `SwitchCoursewareImage` can then show the same page. `SynchronousCoursewareImage` is
        /// dereferenced whenever `CanPPT` is true.
        /// </summary>
        private void EnquireCoursewareImage(int fromAnyChatId)
        {
            if (_userState.CanPPT == false)
            {
                return;
            }

            JSONPPT jsonPPT = new JSONPPT();
            jsonPPT.Code = CODE.SwitchCoursewareImage;
            jsonPPT.Nickname = _localUser.Nickname;
            jsonPPT.CanPPT = true;
            jsonPPT.CoursewareId = _userState.SynchronousCoursewareImage.CoursewareId;
            jsonPPT.CoursewareImageIndex = _userState.SynchronousCoursewareImageIndex;
            // The message goes only to the peer that asked, not to everyone.
            ZalreVia.SendTextMessage(fromAnyChatId, jsonPPT.GetJson());
        }

        /// <summary>
        /// Brings the whiteboard to the front when in synchronous mode, unless the operator is
        /// already `EnlargeWhiteBoard` or `PushCoursewareImageToWhiteBoard`. An administrator
        /// restores the teacher's prior state. Anyone else must be able to respond, and restores
        /// the student prior state for `EnlargeWhiteBoard`. The operator ends as
        /// `EnlargeWhiteBoard` even when no swap happened. The only exception is a
        /// non-administrator who cannot respond, who returns before it is set.
        /// </summary>
        private void PushCoursewareImageToWhiteBoard()
        {
            if (_userState.Administrative)
            {
                if (_userState.IsSynchronous && _userState.SynchronousOperator != CODE.EnlargeWhiteBoard && _userState.SynchronousOperator != CODE.PushCoursewareImageToWhiteBoard)
                {
                    // The video state is captured before `SwitchLocation` changes the layout and
                    // is handed to `RefreshVideoPos` after it, so that call receives the pre-swap
                    // state.
                    SourceVideoState sourceVideoState = GetSourceVideoState();
                    SwitchLocation(lbWhiteBoard, pnlWhiteBoard);
                    whiteBoardConnector1.Visible = true;
                    // The photograph button follows the whiteboard connector's visibility, so the
                    // two appear together.
                    btnPhotograph.Visible = whiteBoardConnector1.Visible;
                    RecoveryTeacherPriorState();
                    RefreshVideoPos(sourceVideoState);
                }
            }
            else
            {
                if (_userState.CanResponse == false)
                {
                    return;
                }

                if (_userState.IsSynchronous && _userState.SynchronousOperator != CODE.EnlargeWhiteBoard && _userState.SynchronousOperator != CODE.PushCoursewareImageToWhiteBoard)
                {
                    SourceVideoState sourceVideoState = GetSourceVideoState();
                    SwitchLocation(lbWhiteBoard, pnlWhiteBoard);
                    whiteBoardConnector1.Visible = true;
                    btnPhotograph.Visible = whiteBoardConnector1.Visible;
                    RecoveryStudentPriorState(CODE.EnlargeWhiteBoard);
                    RefreshVideoPos(sourceVideoState);
                }
            }
            _userState.SynchronousOperator = CODE.EnlargeWhiteBoard;
        }

        /// <summary>
        /// 教师头像前端
        /// </summary>
        private void EnlargeTeacherHeadVideo()
        {
            // Shows the teacher's head video in front. Administrators return at once. The panel
            // swap happens only in synchronous mode when no student head or desk view is the
            // current operator. The teacher video comes from `StartTeacherVideo(head: true)` when
            // no student shares the teacher record, and from `RecoveryTeacherHeadVideo` otherwise.
            // This requires `_teacherAndStudentUser` to be set, as `SetTeacherLineState` does.
            if (_userState.Administrative)
            {
                return;
            }

            SourceVideoState sourceVideoState = GetSourceVideoState();
            if (_userState.IsSynchronous && _userState.SynchronousOperator != CODE.EnlargeStudentHeadVideo && _userState.SynchronousOperator != CODE.EnlargeStudentDeskVideo)
            {
                SwitchLocation(lbRemoteHead, _pnlRemoteHead);
                RecoveryStudentPriorState(CODE.EnlargeTeacherHeadVideo);
            }

            if (_teacherAndStudentUser.Student == null)
            {
                StartTeacherVideo(true, false);
            }
            else
            {
                RecoveryTeacherHeadVideo(true);
            }

            RefreshVideoPos(sourceVideoState);

            // The choice is shared state in synchronous mode. Otherwise it is stored in
            // `OwnOperator`, so a private view does not overwrite the synchronous operator.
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
        /// 教师课桌前端
        /// </summary>
        private void EnlargeTeacherDeskVideo()
        {
            // Shows the teacher's desk video in front for a user who can respond. The swap and
            // student-state restore happen only in synchronous mode. The teacher video starts with
            // the desk flag when no student is attached, or is recovered otherwise.
            // `SynchronousOperator` is set whether or not the mode is synchronous.
            if (_userState.CanResponse == false)
            {
                return;
            }

            SourceVideoState sourceVideoState = GetSourceVideoState();
            if (_userState.IsSynchronous)
            {
                SwitchLocation(lbRemoteDesk, pnlRemoteDesk);
                RecoveryStudentPriorState(CODE.EnlargeTeacherDeskVideo);
            }

            if (_teacherAndStudentUser.Student == null)
            {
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
        /// 白板前端
        /// </summary>
        private void EnlargeWhiteBoard()
        {
            // Brings the whiteboard to the front. An administrator swaps panels and restores the
            // teacher state, only in synchronous mode. Anyone else must be able to respond, swaps
            // only when synchronous, and then starts the teacher video with both flags false or
            // recovers the teacher head video with `false`. Both paths end with the connector and
            // photograph button visible and the operator set to `EnlargeWhiteBoard`.
            if (_userState.Administrative)
            {
                if (_userState.IsSynchronous)
                {
                    SourceVideoState sourceVideoState = GetSourceVideoState();
                    SwitchLocation(lbWhiteBoard, pnlWhiteBoard);
                    RecoveryTeacherPriorState();
                    RefreshVideoPos(sourceVideoState);
                }
            }
            else
            {
                if (_userState.CanResponse == false)
                {
                    return;
                }

                SourceVideoState sourceVideoState = GetSourceVideoState();
                if (_userState.IsSynchronous)
                {
                    SwitchLocation(lbWhiteBoard, pnlWhiteBoard);
                    RecoveryStudentPriorState(CODE.EnlargeWhiteBoard);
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
            whiteBoardConnector1.Visible = true;
            btnPhotograph.Visible = whiteBoardConnector1.Visible;
            _userState.SynchronousOperator = CODE.EnlargeWhiteBoard;
        }

        /// <summary>
        /// 课件图片前端
        /// </summary>
        private void EnlargeCoursewareImage()
        {
            // Brings the courseware image panel to the front, following the same
            // administrator/student split as `EnlargeWhiteBoard`. In addition, it calls
            // `SetPPTButtonLocation(true)` after the swap. It leaves the whiteboard connector as
            // it is. The operator is set to `EnlargeCoursewareImage` on every path except a
            // non-administrator who cannot respond.
            if (_userState.Administrative)
            {
                if (_userState.IsSynchronous)
                {
                    SourceVideoState sourceVideoState = GetSourceVideoState();
                    SwitchLocation(lbPPT, pnlPPT);
                    SetPPTButtonLocation(true);
                    RecoveryTeacherPriorState();
                    RefreshVideoPos(sourceVideoState);
                }
            }
            else
            {
                if (_userState.CanResponse == false)
                {
                    return;
                }

                SourceVideoState sourceVideoState = GetSourceVideoState();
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
        /// Shows the page buttons from the synchronous page index. For example, with 5 image paths,
        /// index 0 hides Prior and shows Next, and index 4 shows Prior and hides Next. The
        /// choose-courseware button needs both `canOperator` and the administrative role.
        /// `SynchronousCoursewareImage` must be set when `canOperator` is true.
        /// </summary>
        private void SetPPTOperator(bool canOperator)
        {
            if (canOperator)
            {
                btnPriorPPT.Visible = !(_userState.SynchronousCoursewareImageIndex <= 0);
                btnNextPPT.Visible = _userState.SynchronousCoursewareImageIndex < _userState.SynchronousCoursewareImage.ImageFilePathList.Count - 1;
            }
            else
            {
                btnPriorPPT.Visible = false;
                btnNextPPT.Visible = false;
            }
            btnChooseCourseware.Visible = canOperator & _userState.Administrative;
        }

        /// <summary>
        /// Takes control: enters synchronous mode first if needed, sets the page buttons from
        /// `PageCount`, then switches the whiteboard and buttons to controller mode through
        /// `SetControl(true)`.
        /// </summary>
        private void GetControl()
        {
            if (!_userState.IsSynchronous)
            {
                SetSynchronous();
            }

            // Both operands are `&&`, so `PageCount` is read only after `CanPPT` holds and at
            // least one courseware is loaded.
            if (_userState.CanPPT && _userState.CoursewareImageList.Count > 0 && _userState.SynchronousCoursewareImage.PageCount > 0)
            {
                btnPriorPPT.Visible = _userState.SynchronousCoursewareImageIndex != 0;
                btnNextPPT.Visible = _userState.SynchronousCoursewareImageIndex < _userState.SynchronousCoursewareImage.PageCount - 1;
            }
            SetControl(true);
        }

        /// <summary>
        /// Takes control back locally after it was handed over: enters synchronous mode if needed,
        /// switches to controller mode and changes the control button and label text.
        /// `EndActiveRemoteUser` runs the same steps.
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
        /// 学生头像前端
        /// </summary>
        private void EnlargeStudentHeadVideo()
        {
            // Puts the active student's head panel in front, switches the `StudentHead` video with
            // `true` and restores the teacher's prior state. The operator code goes to
            // `SynchronousOperator` or `OwnOperator`, depending on synchronous mode.
            SourceVideoState sourceVideoState = GetSourceVideoState();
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
        /// Copies a joining user's identity and camera flags into a new `RemoteUser`. `IsVideo`
        /// starts equal to head-camera availability, and the raise-hands, operator and speak flags
        /// start false. UI controls are not set here. `SwitchRemoteControl` or
        /// `CreateRemoteControl` attaches them afterwards.
        /// </summary>
        private RemoteUser CreateRemoteUser(User user)
        {
            return new RemoteUser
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
        }

        /// <summary>
        /// Adds a batch of joining students. While the entry count is zero, the user becomes the
        /// active student. Later users reuse the first pooled control set from `_recovery`, or get
        /// new controls. They take a strip slot while the strip has room, and are hidden otherwise.
        /// For example, with `DISPLAYREMOTECOUNT` at 4 and 7 users entering after the active one, 4
        /// tiles show, 3 stay hidden, and the next buttons appear.
        /// </summary>
        private void StartStudentVideo(List<User> userList)
        {
            // Counts tiles placed in this call and is used as the slot index for each new tile.
            int displayCount = 0;
            RemoteUser remoteUser;
            RemoteControl remoteControl;
            foreach (User user in userList)
            {
                if (_count.EnterRemoteUser == 0)
                {
                    ActiveStudentVideo(user);
                }
                else
                {
                    remoteUser = CreateRemoteUser(user);
                    // Pooled controls are taken from the front of `_recovery.RemoteUserList` and
                    // removed from it, so each control set is bound to one user at a time.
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
                        SetRemoteBehindLocation(remoteUser, displayCount);
                        StartRemoteVideo(remoteUser, VideoType.StudentHead, null, remoteUser.HeadVideo, false);
                        _displayRemoteUserList.Add(remoteUser);
                        displayCount++;
                    }
                    else
                    {
                        SetRemoteNotDisplayState(remoteUser);
                        btnNextOneVideo.Visible = true;
                        btnNextBatchVideo.Visible = true;
                    }
                    // The panel's `Tag` points back to its `RemoteUser`, so code that holds only
                    // the panel can find the user.
                    remoteUser.HeadVideo.Tag = remoteUser;
                    // Every non-active joiner, shown or hidden, is appended here. This keeps the
                    // join order that the paging and replenish methods walk.
                    _notActiveRemoteUserList.Add(remoteUser);
                }
                // The count rises for every user, including the one made active.
                _count.EnterRemoteUser++;
            }

            // If the list holds more users than the strip can show, paging forward is offered.
            if (_notActiveRemoteUserList.Count > DISPLAYREMOTECOUNT)
            {
                btnNextOneVideo.Visible = true;
                btnNextBatchVideo.Visible = true;
            }
        }

        /// <summary>
        /// 设置教师在线状态
        /// </summary>
        /// <param name="teacherUser"></param>
        private void SetTeacherLineState(User teacherUser)
        {
            // Replaces any earlier teacher record with a fresh one that has neither teacher video
            // started. It shows the teacher's name, opens the teacher's audio and counts the
            // teacher as an entry. `EndTeacherVideo` later decrements that count.
            _teacherAndStudentUser = new TeacherAndStudentUser();
            _teacherAndStudentUser.Teacher = teacherUser;
            _teacherAndStudentUser.TeacherStartHeadVideo = false;
            _teacherAndStudentUser.TeacherStartDeskVideo = false;
            lbTeacherName.Text = teacherUser.Nickname;
            ZalreVia.StartAudio(teacherUser.AnyChatId);
            _count.EnterRemoteUser++;
        }

        /// <summary>
        /// Places a visible tile in the strip at slot `index`, with its left edge at `index *
        /// INTERVAL`, so slot 2 sits at `2 * INTERVAL`. The panel is reparented into `pnlHeadList`
        /// at minimum size. The open-video button shows only when a head camera is available. `Top`
        /// is not changed.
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
            remoteUser.HeadVideo.Left = left;
            remoteUser.HeadVideo.Parent = pnlHeadList;
            remoteUser.HeadVideo.Visible = true;
        }

        /// <summary>
        /// Puts a tile into its hidden state: minimum size, not visible, and operator and
        /// raise-hands badges cleared. The parent is not changed.
        /// </summary>
        private void SetRemoteNotDisplayState(RemoteUser remoteUser)
        {
            remoteUser.HeadVideo.Height = MINHEIGHT;
            remoteUser.HeadVideo.Width = MINWIDTH;
            remoteUser.HeadVideo.Visible = false;
            remoteUser.OpenVideo.Image = Properties.Resources.Video_Selected;
            remoteUser.Operator.Text = string.Empty;
            remoteUser.Operator.Visible = false;
            remoteUser.RaiseHands.Text = string.Empty;
            remoteUser.RaiseHands.Visible = false;
        }

        /// <summary>
        /// 设置有操作权限的用户
        /// </summary>
        /// <param name="enterUser"></param>
        private void ActiveStudentVideo(User enterUser)
        {
            // Makes the entering user the active student, bound to the fixed control set that
            // `_allRemoteUserControl` holds for `_pnlRemoteHead`. A missing key makes the
            // dictionary lookup throw. The method starts head and desk video in the main labelled
            // panels with the last argument `false`, opens the student's audio, and marks the
            // student as speaking. It then broadcasts `StartStudentSpeak` with the student's
            // AnyChat id to all, and shows the control button and wifi label.
            _activeStudentUser = new RemoteUser();
            _activeStudentUser.AnyChatId = enterUser.AnyChatId;
            _activeStudentUser.IsSpeak = false;
            _activeStudentUser.Nickname = enterUser.Nickname;
            _activeStudentUser.UserId = enterUser.UserId;
            _activeStudentUser.UserType = enterUser.UserType;
            _activeStudentUser.HeadCamerasAvailable = enterUser.HeadCamerasAvailable;
            _activeStudentUser.DeskCamerasAvailable = enterUser.DeskCamerasAvailable;
            RemoteControl c = _allRemoteUserControl[_pnlRemoteHead];
            c.NicknameDis.Text = _activeStudentUser.Nickname;
            // The same user object is stored in the `Tag` of the head panel and of each button, so
            // a handler on any of them can reach it.
            c.HeadVideo.Tag = _activeStudentUser;
            c.OpenVideo.Tag = _activeStudentUser;
            c.OpenSpeak.Tag = _activeStudentUser;
            c.RaiseHands.Tag = _activeStudentUser;
            _activeStudentUser.HeadVideo = c.HeadVideo;
            _activeStudentUser.NicknameDis = c.NicknameDis;
            _activeStudentUser.OpenVideo = c.OpenVideo;
            _activeStudentUser.OpenSpeak = c.OpenSpeak;
            _activeStudentUser.Operator = c.Operator;
            _activeStudentUser.RaiseHands = c.RaiseHands;
            _activeStudentUser.IsVideo = enterUser.HeadCamerasAvailable;

            StartRemoteVideo(_activeStudentUser, VideoType.StudentHead, lbRemoteHead, _pnlRemoteHead, false);
            StartRemoteVideo(_activeStudentUser, VideoType.StudentDesk, lbRemoteDesk, pnlRemoteDesk, false);
            ZalreVia.StartAudio(_activeStudentUser.AnyChatId);
            _activeStudentUser.IsSpeak = true;
            ZalreVia.SendTextMessageToAll(new JSONSRemote { Nickname = _localUser.Nickname, Code = CODE.StartStudentSpeak, RemoteAnyChatId = _activeStudentUser.AnyChatId }.GetJson());
            btnControl.Visible = true;
            lbWifi.Visible = true;
        }

        /// <summary>
        /// Adds one student who joins after the others and follows the same path as the loop in
        /// `StartStudentVideo`. Here the slot index is the strip's current length, so the new tile
        /// goes right after the last visible one.
        /// </summary>
        private void StartRemoteVideo(User enterUser)
        {
            if (_count.EnterRemoteUser == 0)
            {
                ActiveStudentVideo(enterUser);
            }
            else
            {
                RemoteUser remoteUser = CreateRemoteUser(enterUser);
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

                // Counts displayed tiles with a raised hand. The paging buttons are revealed
                // unless `DISPLAYREMOTECOUNT` tiles are shown and every one of them has a hand
                // raised.
                int count = 0;
                foreach (RemoteUser v in _displayRemoteUserList)
                {
                    if (v.IsRaiseHands)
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
        /// Tears down the teacher session. It does nothing when no teacher record exists. It ends
        /// the teacher head video when it was started and no student shares the view, or otherwise
        /// ends the attached student's video type. It then ends the desk video if started, and the
        /// audio of the teacher and of each listed speaking student.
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
            foreach (int anyChatId in _teacherAndStudentUser.SpeakStudentList)
            {
                ZalreVia.EndAudio(anyChatId);
            }
            // The three player callbacks are set to `IntPtr.Zero` before `VideoStop`. `isPlaying`
            // is cleared, so a second call skips this block. `Sleep` blocks the calling thread for
            // 500 ms.
            if (isPlaying)
            {
                JCPlayer.SetFrameCallback(IntPtr.Zero);
                JCPlayer.SetVideoDuartionCallback(IntPtr.Zero);
                JCPlayer.SetgetVideoPositionCallback(IntPtr.Zero);
                JCPlayer.VideoStop();
                isPlaying = false;
                Thread.Sleep(500);
            }
            // After the record is cleared, `CanResponse` is false, so methods that check it ignore
            // sync requests until a teacher is set again. Control is dropped only if it was held.
            // The layout is then restored.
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
        /// Lays out the strip again from slot `index` to the end, each tile one `INTERVAL` to the
        /// right of the previous one. Tiles before `index` are untouched. For example, `index` 1
        /// with 3 tiles puts tile 1 at `INTERVAL` and tile 2 at `2 * INTERVAL`. Passing 0 closes
        /// any gap left by a removed tile.
        /// </summary>
        private void MoveDisplayRemoteVideo(int index)
        {
            int left = index * INTERVAL;
            for (; index < _displayRemoteUserList.Count; index++)
            {
                RemoteUser remoteUser = _displayRemoteUserList[index];
                remoteUser.HeadVideo.Left = left;
                left += INTERVAL;
            }
        }

        /// <summary>
        /// Detaches a leaving user from its controls. It clears the `Tag`s, hides the panel and
        /// buttons, resets images, text and flags, and reparents the head panel from the strip to
        /// the form. It then returns the control set to the `_recovery` pool, which the next joiner
        /// takes. The user is not removed from the display lists here, which callers handle.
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
            RemoteControl remoteControl = GetRemoteControl(leaveUser);
            _recovery.RemoteUserList.Add(remoteControl);
        }

        /// <summary>
        /// Chooses who fills a freed strip slot. By default it returns no user, `Count` 0 and
        /// `IsBehind` true. It first looks at hidden users after the last displayed tile in join
        /// order: `User` is the first of them and `Count` counts all of them. Only if there are
        /// none does it walk backwards from the first displayed tile that is neither raising hands
        /// nor operator, setting `IsBehind` false and `InsertIndex` to that tile's slot.
        /// </summary>
        private Replenish GetReplenishUser()
        {
            Replenish replenish = new Replenish();
            replenish.User = null;
            replenish.IsBehind = true;
            replenish.Count = 0;
            replenish.InsertIndex = 0;

            // With fewer users than slots, everyone already fits, so there is nobody to bring in.
            if (_notActiveRemoteUserList.Count < DISPLAYREMOTECOUNT)
            {
                return replenish;
            }

            RemoteUser frontUser = null;
            // Records the first tile that can be pushed aside. Its slot becomes the insertion
            // point if a user is taken from the front.
            foreach (RemoteUser u in _displayRemoteUserList)
            {
                if (!u.IsRaiseHands && !u.IsOperator)
                {
                    frontUser = u;
                    replenish.InsertIndex = _displayRemoteUserList.IndexOf(u);
                    break;
                }
            }

            RemoteUser lastRemoteUser = _displayRemoteUserList[_displayRemoteUserList.Count - 1];
            int lastUserIndex = _notActiveRemoteUserList.IndexOf(lastRemoteUser);
            int index = lastUserIndex + 1;
            RemoteUser remoteUser;
            for (int i = index; i < _notActiveRemoteUserList.Count; i++)
            {
                remoteUser = _notActiveRemoteUserList[i];
                if (!_displayRemoteUserList.Contains(remoteUser))
                {
                    if (replenish.Count == 0)
                    {
                        replenish.User = remoteUser;
                    }
                    replenish.Count++;
                }
            }

            // Users behind the strip are preferred. Front candidates are searched only when none
            // remain behind and a movable front tile exists. For example, with join order A B C D
            // E, a limit of 4 and C D E displayed, nothing is behind E. C is the front tile at
            // slot 0, so the result is B with `Count` 2, `InsertIndex` 0 and `IsBehind` false.
            if (replenish.Count > 0) { return replenish; }
            if (frontUser == null) { return replenish; }

            replenish.IsBehind = false;
            index = _notActiveRemoteUserList.IndexOf(frontUser) - 1;
            for (int i = index; i >= 0; i--)
            {
                remoteUser = _notActiveRemoteUserList[i];
                if (!_displayRemoteUserList.Contains(remoteUser))
                {
                    if (replenish.Count == 0)
                    {
                        replenish.User = remoteUser;
                    }
                    replenish.Count++;
                }
            }
            return replenish;
        }

        /// <summary>
        /// Trims the list in place to its first `keepCount` items by removing from the end. For
        /// example, `Count` 5 with `keepCount` 2 removes indices 4, 3 and 2. A `keepCount` at or
        /// above `Count` leaves the list unchanged.
        /// </summary>
        private void CutRemoteUserList(List<RemoteUser> remoteUserList, int keepCount)
        {
            for (int i = remoteUserList.Count - 1; i >= keepCount; i--)
            {
                remoteUserList.RemoveAt(i);
            }
        }

        /// <summary>
        /// Plans a next-batch page. The sources are displayed tiles that are neither raising hands
        /// nor operator, in slot order. The targets are hidden users after the last source in join
        /// order. `Count` is the smaller list size, and both lists are cut to it. For example,
        /// strip [A raised, B, C] with D E F hidden after C gives sources B C, targets D E, `Count`
        /// 2, `SourceStartIndex` 1, `SourceCount` 2 and `TargetCount` 3.
        /// </summary>
        private SwitchUser GetBehindSwitchUser()
        {
            // `SwitchUser` is a struct: each field is assigned before the value is used, which C#
            // requires for a local declared without `new`.
            SwitchUser switchUser;
            switchUser.SourceList = new List<RemoteUser>();
            switchUser.TargetList = new List<RemoteUser>();
            switchUser.SourceStartIndex = 0;
            switchUser.SourceCount = 0;
            switchUser.TargetCount = 0;
            switchUser.Count = 0;
            int i;
            for (i = 0; i < _displayRemoteUserList.Count; i++)
            {
                if (!_displayRemoteUserList[i].IsRaiseHands && !_displayRemoteUserList[i].IsOperator)
                {
                    switchUser.SourceList.Add(_displayRemoteUserList[i]);
                }
            }
            if (switchUser.SourceList.Count == 0) { return switchUser; }

            RemoteUser lastRemoteUser = switchUser.SourceList[switchUser.SourceList.Count - 1];
            int lastUserIndex = _notActiveRemoteUserList.IndexOf(lastRemoteUser);
            int index = lastUserIndex + 1;
            for (int j = index; j < _notActiveRemoteUserList.Count; j++)
            {
                if (!_displayRemoteUserList.Contains(_notActiveRemoteUserList[j]))
                {
                    switchUser.TargetList.Add(_notActiveRemoteUserList[j]);
                }
            }

            switchUser.Count = switchUser.SourceList.Count > switchUser.TargetList.Count ? switchUser.TargetList.Count : switchUser.SourceList.Count;
            // When `Count` is 0, the lists come back untrimmed with `SourceStartIndex` 0, so
            // callers must check `Count` first.
            if (switchUser.Count == 0) { return switchUser; }

            switchUser.SourceStartIndex = _displayRemoteUserList.IndexOf(switchUser.SourceList[0]);
            switchUser.SourceCount = switchUser.SourceList.Count;
            switchUser.TargetCount = switchUser.TargetList.Count;
            CutRemoteUserList(switchUser.SourceList, switchUser.Count);
            CutRemoteUserList(switchUser.TargetList, switchUser.Count);
            return switchUser;
        }

        /// <summary>
        /// Plans a previous-batch page, mirroring `GetBehindSwitchUser`. Sources are collected
        /// right to left, and targets are hidden users before the leftmost source, nearest first.
        /// After both are cut to `Count`, each list is reversed back to slot and join order. For
        /// example, strip [C, D, E] with join order A to E gives sources D E, targets A B and
        /// `Count` 2.
        /// </summary>
        private SwitchUser GetFrontSwitchUser()
        {
            SwitchUser switchUser;
            switchUser.SourceList = new List<RemoteUser>();
            switchUser.TargetList = new List<RemoteUser>();
            switchUser.SourceStartIndex = 0;
            switchUser.SourceCount = 0;
            switchUser.TargetCount = 0;
            switchUser.Count = 0;
            int i;

            for (i = _displayRemoteUserList.Count - 1; i >= 0; i--)
            {
                if (!_displayRemoteUserList[i].IsRaiseHands && !_displayRemoteUserList[i].IsOperator)
                {
                    switchUser.SourceList.Add(_displayRemoteUserList[i]);
                    // The scan runs right to left, so this ends as the slot of the leftmost source
                    // before trimming.
                    switchUser.SourceStartIndex = i;
                }
            }

            if (switchUser.SourceList.Count == 0) { return switchUser; }

            // The last item added is the leftmost source, because the list was filled right to
            // left.
            RemoteUser firstRemoteUser = switchUser.SourceList[switchUser.SourceList.Count - 1];
            int firstUserIndex = _notActiveRemoteUserList.IndexOf(firstRemoteUser);

            for (int i2 = firstUserIndex - 1; i2 >= 0; i2--)
            {
                if (!_displayRemoteUserList.Contains(_notActiveRemoteUserList[i2]))
                {
                    switchUser.TargetList.Add(_notActiveRemoteUserList[i2]);
                }
            }

            switchUser.Count = switchUser.SourceList.Count > switchUser.TargetList.Count ? switchUser.TargetList.Count : switchUser.SourceList.Count;
            if (switchUser.Count == 0) { return switchUser; }

            switchUser.SourceCount = switchUser.SourceList.Count;
            switchUser.TargetCount = switchUser.TargetList.Count;
            CutRemoteUserList(switchUser.SourceList, switchUser.Count);
            CutRemoteUserList(switchUser.TargetList, switchUser.Count);
            switchUser.SourceList.Reverse();
            switchUser.TargetList.Reverse();
            return switchUser;
        }

        /// <summary>
        /// Hides all four strip paging buttons.
        /// </summary>
        private void ProhibitVideoButton()
        {
            btnPriorOneVideo.Visible = false;
            btnPriorBatchVideo.Visible = false;
            btnNextOneVideo.Visible = false;
            btnNextBatchVideo.Visible = false;
        }

        /// <summary>
        /// Applies a `GetReplenishUser` result. With no candidate it only closes the gap and hides
        /// the paging buttons. A user from behind is appended after the re-laid-out tiles, and its
        /// video starts only if `IsVideo` is true. A user from the front is inserted at
        /// `InsertIndex`, and its video starts unconditionally. When `Count` was 1, the direction
        /// just used has no more users, so that direction's buttons are hidden. `DisplayOrder` runs
        /// after either insertion.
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
                // The slot equals the current strip length, so the new tile lands right after the
                // last tile laid out by the previous line.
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
                // The new user takes slot InsertIndex, then every tile is laid out again, so the
                // tiles from that slot on shift one slot right and the leaver's gap closes.
                SetRemoteBehindLocation(replenish.User, replenish.InsertIndex);
                StartRemoteVideo(replenish.User, VideoType.StudentHead, null, replenish.User.HeadVideo, false);
                _displayRemoteUserList.Insert(replenish.InsertIndex, replenish.User);
                MoveDisplayRemoteVideo(0);
                if (replenish.Count == 1)
                {
                    btnPriorOneVideo.Visible = false;
                    btnPriorBatchVideo.Visible = false;
                }
            }
            DisplayOrder();
        }

        /// <summary>
        /// Switches between controller and watcher. The whiteboard becomes manager or watch-only,
        /// the synchronous buttons show only to a watcher, and `CanControl` is recorded. When PPT
        /// is enabled, the page buttons and push-to-board button follow the same flag.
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
        /// 检查学生视频是否可用，返回标记
        /// </summary>
        /// <returns></returns>
        private bool StudentCamerasAvailable(bool headHightBitrate, bool deskHightBitrate, RemoteUser remoteUser)
        {
            // Returns false if a requested high-bitrate view needs a camera the student lacks. For
            // example, head requested with no head camera gives false, and neither requested gives
            // true with no side effects. On false, it first puts the local teacher's desk video in
            // front and records `EnlargeTeacherDeskVideo` as the synchronous operator. It then
            // broadcasts that code with the local AnyChat id.
            bool canOpen = true;
            if (headHightBitrate && remoteUser.HeadCamerasAvailable == false)
            {
                canOpen = false;
            }
            if (deskHightBitrate && remoteUser.DeskCamerasAvailable == false)
            {
                canOpen = false;
            }
            if (canOpen == false)
            {
                //强制开老师课桌视频
                SwitchLocation(lbLocalDesk, pnlLocalDesk);
                ZalreVia.SwitchVideo(VideoType.TeacherDesk, true);
                RefreshLocalVideoPos(VideoType.TeacherDesk);
                _userState.SynchronousOperator = CODE.EnlargeTeacherDeskVideo;
                ZalreVia.SendTextMessageToAll(new JSONSRemoteVideo { Code = CODE.EnlargeTeacherDeskVideo, RemoteAnyChatId = _localUser.AnyChatId, Nickname = _localUser.Nickname }.GetJson());
            }
            return canOpen;
        }

        /// <summary>
        /// Handles the active student leaving. It stops that student's head and desk video and
        /// audio, and takes control back if it had been handed away. When the count reaches zero,
        /// it clears the active student and resets the layout. Otherwise it promotes the leftmost
        /// strip tile to active, moves its panel into the main slot, recycles the old controls,
        /// restarts videos and audio as needed, and refills the freed strip slot.
        /// </summary>
        private void EndActiveRemoteUser()
        {
            EndRemoteVideo(_activeStudentUser, VideoType.StudentHead);
            EndRemoteVideo(_activeStudentUser, VideoType.StudentDesk);
            ZalreVia.EndAudio(_activeStudentUser.AnyChatId);
            if (_userState.CanControl == false)
            {
                if (!_userState.IsSynchronous)
                {
                    SetSynchronous();
                }
                SetControl(true);
                btnControl.Text = "回收控制权";
                lbControl.Text = "交出控制权";
            }
            _count.EnterRemoteUser--;
            if (_count.EnterRemoteUser == 0)
            {
                _activeStudentUser = null;
                RestoreLayout();
                btnControl.Visible = false;
                pnlControl.Visible = false;
                timer2.Enabled = false;
                lbWifi.Visible = false;
            }
            else
            {
                // The promoted user is the tile in strip slot 0. This assumes the strip is not
                // empty whenever the count is above zero.
                RemoteUser newActiveStudentUser = _displayRemoteUserList[0];
                // The saved layout for the main head slot is re-keyed to the panel that takes that
                // slot's place.
                ControlLayout layout = _controlSourceLayoutList[_pnlRemoteHead];
                _controlSourceLayoutList.Remove(_pnlRemoteHead);
                _controlSourceLayoutList.Add(newActiveStudentUser.HeadVideo, layout);

                // A main panel at least `STANDARDHEIGHT` tall counts as enlarged, so the promoted
                // student's matching stream is requested at high bitrate.
                bool activeHeadHightBitrate = _pnlRemoteHead.Height >= STANDARDHEIGHT;
                bool activeDeskHightBitrate = pnlRemoteDesk.Height >= STANDARDHEIGHT;
                bool canOpen = StudentCamerasAvailable(activeHeadHightBitrate, activeDeskHightBitrate, newActiveStudentUser);
                if (!canOpen)
                {
                    activeHeadHightBitrate = false;
                    activeDeskHightBitrate = false;
                }
                // Order matters: the swap and the recycling use the old `_pnlRemoteHead` and
                // `_activeStudentUser`, and both fields are reassigned only afterwards.
                SwitchPanelLocation(_pnlRemoteHead, newActiveStudentUser.HeadVideo);
                RecoveryRemoteUser(_activeStudentUser);
                _pnlRemoteHead = newActiveStudentUser.HeadVideo;
                _activeStudentUser = newActiveStudentUser;
                if (activeHeadHightBitrate)
                {
                    _userState.MainPanel = _pnlRemoteHead;
                }

                // The strip overlays are hidden because the promoted panel now fills the main head
                // slot.
                newActiveStudentUser.NicknameDis.Visible = false;
                newActiveStudentUser.OpenVideo.Visible = false;
                newActiveStudentUser.OpenSpeak.Visible = false;
                newActiveStudentUser.Operator.Visible = false;
                newActiveStudentUser.RaiseHands.Visible = false;

                newActiveStudentUser.OpenVideo.Image = Resources.Video_Selected;
                newActiveStudentUser.RaiseHands.Text = string.Empty;
                newActiveStudentUser.IsRaiseHands = false;

                // A head video that is already running only needs repositioning. Otherwise it is
                // started only if a head camera exists. The desk video is always started in
                // `pnlRemoteDesk`.
                if (newActiveStudentUser.IsVideo)
                {
                    RefreshRemoteVideoPos(newActiveStudentUser, VideoType.StudentHead, _pnlRemoteHead);
                    lbRemoteHead.Text = newActiveStudentUser.Nickname + "（头像）";
                }
                else
                {
                    if (newActiveStudentUser.HeadCamerasAvailable)
                    {
                        _pnlRemoteHead.BackgroundImage = null;
                        StartRemoteVideo(newActiveStudentUser, VideoType.StudentHead, lbRemoteHead, _pnlRemoteHead, activeHeadHightBitrate);
                    }
                }
                StartRemoteVideo(newActiveStudentUser, VideoType.StudentDesk, lbRemoteDesk, pnlRemoteDesk, activeDeskHightBitrate);
                // Audio is opened and announced only for a student not already speaking, so a
                // student who was speaking is not announced twice.
                if (newActiveStudentUser.IsSpeak == false)
                {
                    ZalreVia.StartAudio(newActiveStudentUser.AnyChatId);
                    ZalreVia.SendTextMessageToAll(new JSONSRemote { Nickname = _localUser.Nickname, Code = CODE.StartStudentSpeak, RemoteAnyChatId = _activeStudentUser.AnyChatId }.GetJson());
                }

                // The promoted user leaves both lists before replenishing, so its old slot counts
                // as free and it cannot be picked again.
                _displayRemoteUserList.Remove(newActiveStudentUser);
                _notActiveRemoteUserList.Remove(newActiveStudentUser);
                Replenish replenish = GetReplenishUser();
                StartReplenishVideo(replenish);
                // When either view is enlarged, all peers receive the current synchronous operator
                // code with the new student's AnyChat id.
                if (activeHeadHightBitrate || activeDeskHightBitrate)
                {
                    ZalreVia.SendTextMessageToAll(new JSONSRemoteVideo { Code = _userState.SynchronousOperator, Nickname = _localUser.Nickname, RemoteAnyChatId = newActiveStudentUser.AnyChatId }.GetJson());
                }
            }
        }
    }
}
