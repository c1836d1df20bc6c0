/*
 * Reacts to classroom signalling and local layout commands, and manages the strip of small student
 * head tiles. AnswerOperator reads the teacher's JSON state, moves the matching panel into the
 * main area, starts the matching video, stores the operator in _userState, starts audio for the
 * listed speakers and then sets CanResponse, which the student-side Enlarge methods and
 * SwitchCoursewareImage check before acting. The Enlarge methods capture GetSourceVideoState
 * before swapping panels and hand it to RefreshVideoPos afterwards. On the teacher side, an
 * entering user is bound to the main remote panels when _count.EnterRemoteUser is zero and
 * otherwise gets a pooled or new RemoteControl tile. GetReplenishUser and the two switch-list
 * builders page through _notActiveRemoteUserList, passing over tiles whose user has raised a hand
 * or holds the operator role.
 */
using System;
using System.Windows.Forms;
using LanriLor.AnyChat;
using System.Collections.Generic;
using LanriLor.Utility;
using System.IO;
using LanriLor.Model;
using System.Threading;
using Newtonsoft.Json;
using OMCS.Passive.WhiteBoard;
using System.Drawing;

namespace LanriLor.UI.Common
{
    public partial class FrmMinClassroom : Form
    {
        #region 响应回调函数

        //响应信令
        private void AnswerOperator(string jsonString)
        {
            // The message is first read as JSONAdministrator for the fields every case shares.
            // Cases that need more fields read the same jsonString again into their own type, such
            // as JSONSRemoteVideo or JSONSynchronousVideo.
            JSONAdministrator jsonAdministrator = JsonConvert.DeserializeAnonymousType(jsonString, new JSONAdministrator());
            // Holds the student whose video this message has just started, so the speaker loop
            // below does not start that student's audio again. Zero means no student was started.
            int changeRemoteAnyChatId = 0;
            // Stays true in every case except when the enlarged student desk is the local user's
            // own desk. In that case RefreshLocalVideoPos is skipped.
            bool isPPT = true;                //是否刷新本地视频位置

            // Each handled case rearranges the panels and writes SynchronousOperator. The local
            // Enlarge methods compare that value to decide whether a panel swap is needed.
            switch (jsonAdministrator.Operator)
            {
                //放大老师头像
                case CODE.EnlargeTeacherHeadVideo:
                    SwitchLocation(lbRemoteHead, _pnlRemoteHead);
                    StartTeacherVideo(true, false);
                    _userState.SynchronousOperator = CODE.EnlargeTeacherHeadVideo;
                    break;
                //放大老师桌面
                case CODE.EnlargeTeacherDeskVideo:
                    SwitchLocation(lbRemoteDesk, pnlRemoteDesk);
                    StartTeacherVideo(false, true);
                    _userState.SynchronousOperator = CODE.EnlargeTeacherDeskVideo;
                    break;
                //放大学生头像
                case CODE.EnlargeStudentHeadVideo:
                    JSONSRemoteVideo jsonRemoteVideo = JsonConvert.DeserializeAnonymousType(jsonString, new JSONSRemoteVideo());
                    // When the enlarged student is the local user, their own head video is shown
                    // and the stored operator becomes the Own variant instead of the received
                    // code.
                    if (jsonRemoteVideo.RemoteAnyChatId == _localUser.AnyChatId)
                    {
                        StartOwnHeadVideo();
                        _userState.SynchronousOperator = CODE.EnlargeOwnHeadVideo;
                    }
                    else
                    {
                        // In this case changeRemoteAnyChatId is set so that this student is left
                        // out of the audio loop below.
                        StartTeacherAndStudentVideo(jsonRemoteVideo, VideoType.StudentHead);
                        changeRemoteAnyChatId = jsonRemoteVideo.RemoteAnyChatId;
                        _userState.SynchronousOperator = CODE.EnlargeStudentHeadVideo;
                    }
                    break;
                //放大学生桌面
                case CODE.EnlargeStudentDeskVideo:
                    JSONSRemoteVideo jsonRemoteDeskVideo = JsonConvert.DeserializeAnonymousType(jsonString, new JSONSRemoteVideo());
                    if (jsonRemoteDeskVideo.RemoteAnyChatId == _localUser.AnyChatId)
                    {
                        StartOwnDeskVideo();
                        isPPT = false;
                        _userState.SynchronousOperator = CODE.EnlargeOwnDeskVideo;
                    }
                    else
                    {
                        StartTeacherAndStudentVideo(jsonRemoteDeskVideo, VideoType.StudentDesk);
                        changeRemoteAnyChatId = jsonRemoteDeskVideo.RemoteAnyChatId;
                        _userState.SynchronousOperator = CODE.EnlargeStudentDeskVideo;
                    }
                    break;
                //放大课件
                case CODE.EnlargeCoursewareImage:
                    // Unlike the head and desk cases, this one also repositions the page buttons,
                    // and it calls StartTeacherVideo with both flags false.
                    SwitchLocation(lbPPT, pnlPPT);
                    SetPPTButtonLocation(true);
                    StartTeacherVideo(false, false);
                    _userState.SynchronousOperator = CODE.EnlargeCoursewareImage;
                    break;
                //放大白板
                case CODE.EnlargeWhiteBoard:
                // The two whiteboard codes fall through to the same body. The stored operator is
                // the code actually received, so PushCoursewareImageToWhiteBoard stays distinct
                // from EnlargeWhiteBoard in later comparisons.
                case CODE.PushCoursewareImageToWhiteBoard:
                    SwitchLocation(lbWhiteBoard, pnlWhiteBoard);
                    // The photograph button is kept visible exactly when the whiteboard connector
                    // is.
                    whiteBoardConnector1.Visible = true;
                    btnPhotograph.Visible = whiteBoardConnector1.Visible;
                    StartTeacherVideo(false, false);
                    _userState.SynchronousOperator = jsonAdministrator.Operator;
                    break;
                //播放视频
                case CODE.PlayVideo:
                    // Besides the video id, this message supplies the seek position, volume and
                    // pause flag that are applied after the player thread starts.
                    JSONSynchronousVideo jsonSynchronousVideo = JsonConvert.DeserializeAnonymousType(jsonString, new JSONSynchronousVideo());
                    SwitchLocation(lbPPT, pnlPPT);
                    StartTeacherVideo(false, false);
                    _userState.SynchronousOperator = jsonAdministrator.Operator;
                    // The synchronous video is looked up in CoursewareVideoList by
                    // CoursewareVideoId. isPlaying is set before the file check below, so
                    // EndTeacherVideo will run its player teardown once this message has been
                    // handled.
                    _userState.SynchronousVideo = _userState.CoursewareVideoList[jsonSynchronousVideo.CoursewareVideoId];
                    isPlaying = true;
                    // Playback is started only while pnlPPT is the panel recorded as
                    // _userState.MainPanel.
                    if (pnlPPT == _userState.MainPanel)
                    {
                        //如果视频不存在，则直接break
                        if (!File.Exists(_userState.SynchronousVideo.StuLocalPath))
                        {
                            // Breaking here skips only the playback below; the local video refresh,
                            // the speaker audio loop and the CanResponse flag after the switch still run.
                            break;
                        }

                        //否则继续播放视频
                        btnNextPPT.Visible = false;
                        // Hides both page buttons and replaces the slide with a video placeholder
                        // image while the clip plays.
                        btnPriorPPT.Visible = false;
                        pnlPPT.BackgroundImage = Properties.Resources.Video_NotPPT;

                        // StudentEnterRoomPlayVideo receives the raw jsonString on a separate
                        // named thread. The 500 ms sleep on this thread comes before the seek,
                        // volume and pause state from the message are applied to JCPlayer.
                        Thread studentEnterRoom = new Thread(new ParameterizedThreadStart(StudentEnterRoomPlayVideo));
                        studentEnterRoom.Name = "studentEnterRoom";
                        studentEnterRoom.Start(jsonString);

                        Thread.Sleep(500);
                        // The position field is cast to int for VideoSeekBar, which drops any
                        // fractional part.
                        JCPlayer.VideoSeekBar((int)jsonSynchronousVideo.Position);
                        JCPlayer.UpdateVol(jsonSynchronousVideo.Vol);

                        JCPlayer.PlayOrPause(jsonSynchronousVideo.IsPause);

                    }
                    break;
                //询问课件的OSS地址
                case CODE.EnquireCoursewareImage:
                    // These two codes change no layout. Like any code with no case here, they go
                    // straight to the shared steps below: local video refresh, speaker audio,
                    // CanResponse and the page sync.
                    break;
                //切换课件
                case CODE.SwitchCoursewareImage:
                    break;
            }
            if (isPPT)
            {
                // Runs for every code, including the ones that make no layout change, unless the
                // own-desk case cleared isPPT.
                RefreshLocalVideoPos(VideoType.StudentDesk);
            }
            //播放/停止当前客户端的音频
            if (jsonAdministrator.SpeakStudentList == null)
            {
                // A missing list is replaced by an empty one. This lets the Contains, Remove and
                // foreach below run safely, and it means EndTeacherVideo later iterates a non-null
                // list.
                jsonAdministrator.SpeakStudentList = new List<int>();
            }
            if (jsonAdministrator.SpeakStudentList.Contains(_localUser.AnyChatId))
            {
                // The local user is taken out so they never start their own audio. List.Remove
                // drops only the first match, so [5, 7, 5] with local id 5 becomes [7, 5].
                jsonAdministrator.SpeakStudentList.Remove(_localUser.AnyChatId);
            }
            foreach (int anyChatId in jsonAdministrator.SpeakStudentList)
            {
                // Skips the student whose video was started earlier in this call. When
                // changeRemoteAnyChatId is zero, every remaining id passes.
                if (anyChatId != changeRemoteAnyChatId)
                {
                    ZalreVia.StartAudio(anyChatId);
                }
            }
            // The stored list no longer holds the local id. EndTeacherVideo calls EndAudio on each
            // id in it.
            _teacherAndStudentUser.SpeakStudentList = jsonAdministrator.SpeakStudentList;
            // CanResponse is set only after the layout and audio steps. The student-side Enlarge
            // methods and SwitchCoursewareImage return early until it is set, and EndTeacherVideo
            // clears it again.
            _userState.CanResponse = true;
            // The page is synced only when the teacher's flag, the local CanPPT flag and a known
            // courseware id all agree. Otherwise the slide is left unchanged.
            if (jsonAdministrator.CanPPT)
            {
                if (_userState.CanPPT)
                {
                    if (_userState.CoursewareImageList.ContainsKey(jsonAdministrator.CoursewareId))
                    {
                        _userState.SynchronousCoursewareImage = _userState.CoursewareImageList[jsonAdministrator.CoursewareId];
                        // A late joiner shows the teacher's current page.
                        _userState.SynchronousCoursewareImageIndex = jsonAdministrator.CoursewareImageIndex;
                        // Image.FromFile throws for a missing file or an out-of-range
                        // CoursewareImageIndex. Unlike SwitchCoursewareImage, this path does not
                        // check IsSynchronous before redrawing the panel.
                        pnlPPT.BackgroundImage = Image.FromFile(_userState.SynchronousCoursewareImage.ImageFilePathList[jsonAdministrator.CoursewareImageIndex]);
                       
                    }
                }
            }
        }

        //客户端切换课件时回调response
        private void SwitchCoursewareImage(string jsonString)
        {
            // The empty catch absorbs any failure from deserializing, the lookup or loading the
            // image. Fields assigned before the failure keep their new values.
            try
            {
                // Page switches that arrive before AnswerOperator has run are dropped.
                if (!_userState.CanResponse)
                {
                    return;
                }
                if (!_userState.CanPPT)
                {
                    return;
                }
                JSONPPT jsonAdministrator = JsonConvert.DeserializeAnonymousType(jsonString, new JSONPPT());
                if (!_userState.CoursewareImageList.ContainsKey(jsonAdministrator.CoursewareId))
                {
                    return;
                }
                // The courseware and page index are stored even when the view is not synchronous,
                // so the stored page keeps following the teacher. The background is redrawn only
                // while synchronous.
                _userState.SynchronousCoursewareImage = _userState.CoursewareImageList[jsonAdministrator.CoursewareId];
                _userState.SynchronousCoursewareImageIndex = jsonAdministrator.CoursewareImageIndex;
                if (_userState.IsSynchronous)
                {
                    pnlPPT.BackgroundImage = Image.FromFile(_userState.SynchronousCoursewareImage.ImageFilePathList[_userState.SynchronousCoursewareImageIndex]);
                }
            }
            catch
            {

            }
        }

        //询问课件的OSS地址
        private void EnquireCoursewareImage(int fromAnyChatId)
        {
            // The reply goes only to the asking user. It uses the SwitchCoursewareImage code with
            // the current courseware id and page index, which is the same JSONPPT shape that
            // SwitchCoursewareImage parses.
            if (!_userState.CanPPT)
            {
                return;
            }
            JSONPPT jsonAdministrator = new JSONPPT();
            jsonAdministrator.Code = CODE.SwitchCoursewareImage;
            jsonAdministrator.Nickname = _localUser.Nickname;
            jsonAdministrator.CanPPT = true;
            // Reads CoursewareId from SynchronousCoursewareImage, so a courseware must already be
            // selected when CanPPT is true.
            jsonAdministrator.CoursewareId = _userState.SynchronousCoursewareImage.CoursewareId;
            jsonAdministrator.CoursewareImageIndex = _userState.SynchronousCoursewareImageIndex;
            ZalreVia.SendTextMessage(fromAnyChatId, jsonAdministrator.GetJson());
        }

        #endregion 响应回调函数

        #region 发送相关信令、响应事件等

        #region 控制函数

        //推送课件到白板
        private void PushCoursewareImageToWhiteBoard()
        {
            // The administrative branch restores with RecoveryTeacherPriorState. The student
            // branch first waits for CanResponse and then restores with RecoveryStudentPriorState.
            if (_userState.Administrative)
            {
                // The panel swap happens only when the view is synchronous and neither whiteboard
                // operator is already active. In every other case only the operator below is
                // updated.
                if (_userState.IsSynchronous && _userState.SynchronousOperator != CODE.EnlargeWhiteBoard && _userState.SynchronousOperator != CODE.PushCoursewareImageToWhiteBoard)
                {
                    // The source state is captured before SwitchLocation so that RefreshVideoPos
                    // can reposition videos relative to the layout as it was.
                    SourceVideoState sourceVideoState = GetSourceVideoState();
                    SwitchLocation(lbWhiteBoard, pnlWhiteBoard);
                    whiteBoardConnector1.Visible = true;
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
            // Records EnlargeWhiteBoard rather than the push code, and does so even when nothing
            // was swapped.
            _userState.SynchronousOperator = CODE.EnlargeWhiteBoard;
        }

        //放大老师头像
        private void EnlargeTeacherHeadVideo()
        {
            // Unlike the other student-side Enlarge methods, this one has no CanResponse check.
            // The panel swap is skipped while a student head or desk video is the synchronous
            // operator.
            SourceVideoState sourceVideoState = GetSourceVideoState();
            if (_userState.IsSynchronous && _userState.SynchronousOperator != CODE.EnlargeStudentHeadVideo && _userState.SynchronousOperator != CODE.EnlargeStudentDeskVideo)
            {
                SwitchLocation(lbRemoteHead, _pnlRemoteHead);
                RecoveryStudentPriorState(CODE.EnlargeTeacherHeadVideo);
            }
            // A null Student means no student video has taken the teacher's slot, so the teacher
            // head is started directly. Otherwise RecoveryTeacherHeadVideo(true) is called.
            if (_teacherAndStudentUser.Student == null)
            {
                StartTeacherVideo(true, false);
            }
            else
            {
                RecoveryTeacherHeadVideo(true);
            }
            RefreshVideoPos(sourceVideoState);

            // While synchronous, the choice is stored as the shared SynchronousOperator. Otherwise
            // it goes to OwnOperator, which leaves the synced value untouched.
            if (_userState.IsSynchronous)
            {
                _userState.SynchronousOperator = CODE.EnlargeTeacherHeadVideo;
            }
            else
            {
                _userState.OwnOperator = CODE.EnlargeTeacherHeadVideo;
            }
        }

        //放大老师桌面
        private void EnlargeTeacherDeskVideo()
        {
            if (!_userState.CanResponse)
            {
                return;
            }
            SourceVideoState sourceVideoState = GetSourceVideoState();
            // Unlike EnlargeTeacherHeadVideo, this swap depends only on IsSynchronous and not on
            // which operator is current.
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
            // Always writes SynchronousOperator, even when the view is not synchronous.
            _userState.SynchronousOperator = CODE.EnlargeTeacherDeskVideo;
        }

        //放大白板
        private void EnlargeWhiteBoard()
        {
            if (_userState.Administrative)
            {
                // The teacher swaps the panel only while synchronous. The student branch always
                // refreshes videos, starting the teacher video with both flags false or calling
                // RecoveryTeacherHeadVideo(false).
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
                if (!_userState.CanResponse)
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
            // Both branches end with the whiteboard connector and photograph button visible, even
            // if no panel was swapped.
            whiteBoardConnector1.Visible = true;
            btnPhotograph.Visible = whiteBoardConnector1.Visible;
            _userState.SynchronousOperator = CODE.EnlargeWhiteBoard;
        }

        //放大课件图片
        private void EnlargeCoursewareImage()
        {
            // Follows the same teacher and student split as EnlargeWhiteBoard, but also moves the
            // page buttons with SetPPTButtonLocation(true) whenever the slide panel is swapped.
            if (_userState.Administrative)
            {
                //如果是教师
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
                if (!_userState.CanResponse)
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

        //是否可以进行翻页操作（老师或拥有翻页权限的学生)
        private void SetPPTOperator(bool canOperator)
        {
            if (canOperator)
            {
                // Prior is shown only above page 0, and Next only below the last path index. For
                // example, 5 paths at index 4 show Prior only. SynchronousCoursewareImage must be
                // non-null when canOperator is true.
                btnPriorPPT.Visible = _userState.SynchronousCoursewareImageIndex > 0;
                btnNextPPT.Visible = _userState.SynchronousCoursewareImageIndex < _userState.SynchronousCoursewareImage.ImageFilePathList.Count - 1;
            }
            else
            {
                btnPriorPPT.Visible = false;
                btnNextPPT.Visible = false;
            }
            // Choosing a courseware requires both operator rights and the administrative role. The
            // non-short-circuit & gives the same result here as && for two bools.
            btnChooseCourseware.Visible = canOperator & _userState.Administrative;
        }

        #endregion 控制函数

        //获得控制权后执行的动作
        private void GetControl()
        {
            //切换到同步状态
            if (!_userState.IsSynchronous)
            {
                // Switching to synchronous first means the page state read below is the shared
                // one.
                SetSynchronous();
            }
            //如果有课件，则显示课件操作的按钮
            if (_userState.CanPPT && _userState.CoursewareImageList.Count > 0 && _userState.SynchronousCoursewareImage.PageCount > 0)
            {
                // The buttons are set only when a courseware with pages exists. This bound uses
                // PageCount, whereas SetPPTOperator uses ImageFilePathList.Count.
                btnPriorPPT.Visible = _userState.SynchronousCoursewareImageIndex == 0 ? false : true;
                btnNextPPT.Visible = _userState.SynchronousCoursewareImageIndex < _userState.SynchronousCoursewareImage.PageCount - 1;
            }
            SetControl(true);
        }

        //收回操作权限后恢复原状态的视图
        private void AlreadyCancelControl()
        {
            if (!_userState.IsSynchronous)
            {
                SetSynchronous();
            }

            // Like GetControl, this leaves the view synchronous with control enabled. It then
            // swaps the button and label captions to the reclaim and hand-over wording.
            SetControl(true);

            btnControl.Text = "回收控制权";
            lbControl.Text = "交出控制权";
        }

        //放大学生头像（点击studentHead）
        private void EnlargeStudentHeadVideo()
        {
            // The panel is swapped locally first. ZalreVia.SwitchVideo then requests forwarding of
            // the student head through the server, and the teacher's prior state is restored
            // before RefreshVideoPos.
            var sourceVideoState = GetSourceVideoState();
            //前端切换
            SwitchLocation(lbRemoteHead, _pnlRemoteHead);
            //服务器转发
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

        #endregion 发送相关信令、响应事件等

        #region 增删备修改等操作

        //创建远程学生用户
        private RemoteUser CreateRemoteUser(User user)
        {
            // Copies identity and camera availability, and starts with no raised hand, operator
            // role or speaking. IsVideo mirrors head camera availability. The control fields are
            // filled later by SwitchRemoteControl or CreateRemoteControl.
            RemoteUser remoteUser = new RemoteUser()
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

        //老师端，开始学生用户的视频（多个学生）
        private void StartStudentVideo(List<User> userList)
        {
            // Counts only the tiles placed during this call, so slot offsets start from zero in
            // each call.
            int index = 0;                          //后面的序号
            foreach (User user in userList)
            {
                // The user who enters while the counter is zero becomes the active student in the
                // main remote panels. Every later user becomes a small tile.
                if (_count.EnterRemoteUser == 0)
                {
                    ActiveStudentVideo(user);
                }
                else
                {
                    RemoteUser remoteUser = CreateRemoteUser(user);
                    // A control returned by RecoveryRemoteUser is reused first, and the first
                    // pooled entry is taken. A new control is created only when the pool is empty.
                    if (_recovery.RemoteUserList.Count > 0)
                    {
                        RemoteControl remoteControl = _recovery.RemoteUserList[0];
                        SwitchRemoteControl(remoteUser, remoteControl);
                        _recovery.RemoteUserList.Remove(remoteControl);
                    }
                    else
                    {
                        //创建新的RemoteControl
                        CreateRemoteControl(remoteUser);
                    }

                    // Users beyond DISPLAYREMOTECOUNT visible tiles are kept hidden, and the
                    // next-page buttons are shown for them.
                    if (_displayRemoteUserList.Count < DISPLAYREMOTECOUNT)
                    {
                        SetRemoteBehindLocation(remoteUser, index);          //设置后面的位置
                        StartRemoteVideo(remoteUser, VideoType.StudentHead, null, remoteUser.HeadVideo, false); //启动学生头像的视频
                        _displayRemoteUserList.Add(remoteUser);
                        index++;
                    }
                    else
                    {
                        SetRemoteNotDisplayState(remoteUser);
                        btnNextOneVideo.Visible = true;
                        btnNextBatchVideo.Visible = true;
                    }
                    // The Tag ties the head video control back to its RemoteUser.
                    remoteUser.HeadVideo.Tag = remoteUser;
                    // Every non-active user joins this ordered roster, including visible ones. The
                    // paging methods walk this roster, while _displayRemoteUserList holds only the
                    // visible subset.
                    _notActiveRemoteUserList.Add(remoteUser);
                }
                // Incremented for every user, including the active one, so only one user per call
                // can take the active path.
                _count.EnterRemoteUser++;
            }
            if (_notActiveRemoteUserList.Count > DISPLAYREMOTECOUNT)
            {
                btnNextOneVideo.Visible = true;
                btnNextBatchVideo.Visible = true;
            }
        }

        //设置老师在线状态
        private void SetTeacherLineState(User teacherUser)
        {
            // Replaces any previous teacher record, with both video flags false. Starting the
            // teacher's audio and incrementing the counter means a student entering afterwards
            // does not find the counter at zero.
            _teacherAndStudentUser = new TeacherAndStudentUser();
            _teacherAndStudentUser.Teacher = teacherUser;
            _teacherAndStudentUser.TeacherStartHeadVideo = false;
            _teacherAndStudentUser.TeacherStartDeskVideo = false;
            lbTeacherName.Text = teacherUser.Nickname;
            ZalreVia.StartAudio(teacherUser.AnyChatId);
            _count.EnterRemoteUser++;
        }

        //设置后面的位置
        private void SetRemoteBehindLocation(RemoteUser remoteUser, int index)
        {
            // The horizontal offset is index × INTERVAL. For example, slot 2 sits at 2 × INTERVAL.
            int left = index * INTERVAL;
            remoteUser.NicknameDis.Visible = true;
            remoteUser.OpenVideo.Image = Properties.Resources.Video_Selected;
            remoteUser.OpenVideo.Visible = remoteUser.HeadCamerasAvailable;
            remoteUser.OpenSpeak.Visible = true;
            remoteUser.HeadVideo.Height = MINHEIGHT;
            remoteUser.HeadVideo.Width = MINWIDTH;
            remoteUser.HeadVideo.Left = left;
            // Reparenting moves the tile into the head strip. RecoveryRemoteUser later moves it
            // back to the form.
            remoteUser.HeadVideo.Parent = pnlHeadList;
            remoteUser.HeadVideo.Visible = true;
        }

        //设置后面的不显示状态
        private void SetRemoteNotDisplayState(RemoteUser remoteUser)
        {
            // A hidden tile keeps the small size and clears its operator and raised-hand labels,
            // so it shows no stale text when it becomes visible.
            remoteUser.HeadVideo.Height = MINHEIGHT;
            remoteUser.HeadVideo.Width = MINWIDTH;
            remoteUser.HeadVideo.Visible = false;
            remoteUser.OpenVideo.Image = Properties.Resources.Video_Selected;
            remoteUser.Operator.Text = System.String.Empty;
            remoteUser.Operator.Visible = false;
            remoteUser.RaiseHands.Text = System.String.Empty;
            remoteUser.RaiseHands.Visible = false;
        }

        //激活学生
        private void ActiveStudentVideo(User enterUser)
        {
            // The active student is bound to the control registered for _pnlRemoteHead. Each child
            // control's Tag points back to this user.
            _activeStudentUser = new RemoteUser();
            _activeStudentUser.AnyChatId = enterUser.AnyChatId;
            _activeStudentUser.IsSpeak = false;
            _activeStudentUser.Nickname = enterUser.Nickname;
            _activeStudentUser.UserId = enterUser.UserId;
            _activeStudentUser.UserType = enterUser.UserType;
            _activeStudentUser.HeadCamerasAvailable = enterUser.HeadCamerasAvailable;
            _activeStudentUser.DeskCamerasAvailable = enterUser.DeskCamerasAvailable;
            RemoteControl remoteControl = _allRemoteUserControl[_pnlRemoteHead];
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
            // Both head and desk videos of the active student are started in the main remote
            // panels, with their labels.
            StartRemoteVideo(_activeStudentUser, VideoType.StudentHead, lbRemoteHead, _pnlRemoteHead, false);
            StartRemoteVideo(_activeStudentUser, VideoType.StudentDesk, lbRemoteDesk, pnlRemoteDesk, false);
            // The active student's audio starts, and StartStudentSpeak is sent to everyone with
            // that student's AnyChat id.
            ZalreVia.StartAudio(_activeStudentUser.AnyChatId);
            _activeStudentUser.IsSpeak = true;
            JSONSRemote jsonRemoteSpeak = new JSONSRemote();
            jsonRemoteSpeak.Nickname = _localUser.Nickname;
            jsonRemoteSpeak.Code = CODE.StartStudentSpeak;
            jsonRemoteSpeak.RemoteAnyChatId = _activeStudentUser.AnyChatId;
            ZalreVia.SendTextMessageToAll(jsonRemoteSpeak.GetJson());
            btnControl.Visible = true;
            lbWifi.Visible = true;
        }

        //老师端，开始远程视频（单个学生）
        private void StartRemoteVideo(User enterUser)
        {
            // Single-user form of StartStudentVideo. A new tile takes slot
            // _displayRemoteUserList.Count, which places it after the last visible tile.
            if (_count.EnterRemoteUser == 0)
            {
                ActiveStudentVideo(enterUser);
            }
            else
            {
                RemoteUser remoteUser = CreateRemoteUser(enterUser);
                if (_recovery.RemoteUserList.Count > 0)
                {
                    RemoteControl remoteControl = _recovery.RemoteUserList[0];
                    SwitchRemoteControl(remoteUser, remoteControl);
                    _recovery.RemoteUserList.Remove(remoteControl);
                }
                else
                {
                    //创建新的RemoteControl
                    CreateRemoteControl(remoteUser);
                }

                if (_displayRemoteUserList.Count < DISPLAYREMOTECOUNT)
                {
                    SetRemoteBehindLocation(remoteUser, _displayRemoteUserList.Count);
                    StartRemoteVideo(remoteUser, VideoType.StudentHead, null, remoteUser.HeadVideo, false); //启动学生头像的视频
                    _displayRemoteUserList.Add(remoteUser);
                }
                else
                {
                    SetRemoteNotDisplayState(remoteUser);
                }
                _notActiveRemoteUserList.Add(remoteUser);
                // Counts raised hands among the visible tiles. The paging buttons are shown when
                // that count is below DISPLAYREMOTECOUNT.
                int RaiseHandsCount = 0;
                foreach (var item in _displayRemoteUserList)
                {
                    if (item.IsRaiseHands)
                    {
                        RaiseHandsCount++;
                    }
                }
                if (RaiseHandsCount < DISPLAYREMOTECOUNT)
                {
                    btnNextOneVideo.Visible = true;
                    btnNextBatchVideo.Visible = true;
                }
            }
            _count.EnterRemoteUser++;
        }

        //离开/结束老师端的视频
        private void EndTeacherVideo()
        {
            // Returns at once once the teacher record has been cleared, so a second call does
            // nothing.
            if (_teacherAndStudentUser == null)
            {
                return;
            }
            //如果学生为空，则代表老师开启视频（不管是否正在开启）
            if (_teacherAndStudentUser.Student == null)
            {
                // With no student in the slot, only the teacher head is ended, and only if it was
                // started. Otherwise the student's video of the stored type is ended.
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
            // Ends the teacher's audio, then every speaker stored by AnswerOperator.
            ZalreVia.EndAudio(_teacherAndStudentUser.Teacher.AnyChatId);
            foreach (int anyChatId in _teacherAndStudentUser.SpeakStudentList)
            {
                ZalreVia.EndAudio(anyChatId);
            }

            if (isPlaying)
            {
                // The player callbacks are cleared with IntPtr.Zero before VideoStop, and the 500
                // ms sleep follows the stop.
                JCPlayer.SetFrameCallback(IntPtr.Zero);
                JCPlayer.SetVideoDuartionCallback(IntPtr.Zero);
                JCPlayer.SetgetVideoPositionCallback(IntPtr.Zero);
                JCPlayer.VideoStop();
                isPlaying = false;
                Thread.Sleep(500);
            }
            // Clearing the record makes the next call return early. Resetting CanResponse makes
            // student-side handlers ignore input until the next AnswerOperator.
            _teacherAndStudentUser = null;
            lbTeacherName.Text = "老师已离线";
            _userState.CanResponse = false;
            timer2.Enabled = false;
            if (_userState.CanControl)
            {
                SetControl(false);
            }
            RestoreLayout();
            // Undoes the increment made by SetTeacherLineState.
            _count.EnterRemoteUser--;
        }

        //移动index之后的所有小头像
        private void MoveDisplayRemoteVideo(int index)
        {
            // Lays out tiles from index onward so that tile i sits at i × INTERVAL. For example,
            // index 1 puts tiles 1, 2 and 3 at INTERVAL, 2 × INTERVAL and 3 × INTERVAL.
            int left = index * INTERVAL;
            for (; index < _displayRemoteUserList.Count; index++)
            {
                RemoteUser remoteUser = _displayRemoteUserList[index];
                remoteUser.HeadVideo.Left = left;
                left = left + INTERVAL;
            }
        }

        //用户离开房间时回收其控件
        private void RecoveryRemoteUser(RemoteUser leaveUser)
        {
            // Tags are cleared, the controls hidden and reparented to the form, and texts, images
            // and flags reset, so a reused control carries nothing from its previous user.
            leaveUser.HeadVideo.Tag = null;
            leaveUser.HeadVideo.Visible = false;
            leaveUser.HeadVideo.Parent = this;
            leaveUser.NicknameDis.Visible = false;
            leaveUser.OpenVideo.Tag = null;
            leaveUser.OpenVideo.Visible = false;
            leaveUser.OpenVideo.Image = Properties.Resources.Video_Selected;
            leaveUser.Operator.Tag = null;
            leaveUser.Operator.Visible = false;
            leaveUser.Operator.Text = System.String.Empty;
            leaveUser.IsOperator = false;
            leaveUser.RaiseHands.Tag = null;
            leaveUser.RaiseHands.Visible = false;
            leaveUser.RaiseHands.Text = System.String.Empty;
            leaveUser.IsRaiseHands = false;
            leaveUser.OpenSpeak.Tag = null;
            leaveUser.OpenSpeak.Image = Properties.Resources.Video_NoSelecte;
            leaveUser.OpenSpeak.Visible = false;
            leaveUser.IsSpeak = false;
            RemoteControl remoteControl = GetRemoteControl(leaveUser);
            // The pooled control is taken back, first entry first, by StartStudentVideo and
            // StartRemoteVideo.
            _recovery.RemoteUserList.Add(remoteControl);
        }

        //获取替补的学生
        private Replenish GetReplenishUser()
        {
            // The defaults mean no user found, a forward direction, a count of zero and insertion
            // at slot 0.
            Replenish replenish = new Replenish();
            replenish.User = null;
            replenish.IsBehind = true;
            replenish.Count = 0;
            replenish.InsertIndex = 0;

            //如果备用的用户集合里面不足4个，直接退出
            if (_notActiveRemoteUserList.Count < DISPLAYREMOTECOUNT)
            {
                return replenish;
            }
            // Finds the first visible tile that has no raised hand and no operator role, and
            // records its display index as InsertIndex.
            RemoteUser firstRemoteUser = null;
            foreach (RemoteUser remoteUser in _displayRemoteUserList)
            {
                if (!remoteUser.IsRaiseHands && !remoteUser.IsOperator)
                {
                    firstRemoteUser = remoteUser;
                    replenish.InsertIndex = _displayRemoteUserList.IndexOf(remoteUser);
                    break;
                }
            }

            // Scans the roster forward from just past the last visible tile. The first hidden user
            // found is User, and Count is how many were found. For example, roster [A…F] with
            // [A,B,C,D] visible gives User E and Count 2.
            RemoteUser lastRemoteUser = _displayRemoteUserList[_displayRemoteUserList.Count - 1];
            int index = _notActiveRemoteUserList.IndexOf(lastRemoteUser) + 1;
            for (; index < _notActiveRemoteUserList.Count; index++)
            {
                RemoteUser remoteUser = _notActiveRemoteUserList[index];
                if (!_displayRemoteUserList.Contains(remoteUser))
                {
                    if (replenish.Count == 0)
                    {
                        replenish.User = remoteUser;
                    }
                    replenish.Count++;
                }
            }
            if (replenish.Count > 0)
            {
                return replenish;
            }
            if (firstRemoteUser == null)
            {
                return replenish;
            }
            // With nothing ahead, the scan runs backward from the first replaceable tile. For
            // example, roster [A…F] with [C,D,E,F] visible and C replaceable gives User B, Count 2
            // and IsBehind false.
            replenish.IsBehind = false;
            index = _notActiveRemoteUserList.IndexOf(firstRemoteUser) - 1;
            for (; index >= 0; index--)
            {
                RemoteUser remoteUser = _notActiveRemoteUserList[index];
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

        //切片列表
        private void CutRemoteUserList(List<RemoteUser> remoteUserList, int keepCount)
        {
            // Removes items from the end down to keepCount. For 5 items and keepCount 3, indices 4
            // and 3 are removed. A keepCount at or above the count removes nothing.
            for (int i = remoteUserList.Count - 1; i >= keepCount; i--)
            {
                remoteUserList.RemoveAt(i);
            }
        }

        //获取向后切换的列表
        private SwitchUser GetBehindSwitchUser()
        {
            SwitchUser switchUser = new SwitchUser();
            switchUser.SourceList = new List<RemoteUser>();      //被换下的List
            switchUser.TargetList = new List<RemoteUser>();      //换上来的List
            switchUser.SourceStartIndex = 0;
            switchUser.SourceCount = 0;
            switchUser.TargetCount = 0;
            switchUser.Count = 0;

            int index;
            // The sources are the replaceable visible tiles, in display order.
            for (index = 0; index < _displayRemoteUserList.Count; index++)
            {
                if (!_displayRemoteUserList[index].IsRaiseHands && !_displayRemoteUserList[index].IsOperator)
                {
                    switchUser.SourceList.Add(_displayRemoteUserList[index]);
                }
            }

            //如果没有可切换的学生，直接return
            if (switchUser.SourceList.Count == 0)
            {
                return switchUser;
            }
            RemoteUser lastRemoteUser = switchUser.SourceList[switchUser.SourceList.Count - 1];
            // The targets are the hidden roster users after the last source's roster position,
            // nearest first.
            int lastIndex = _notActiveRemoteUserList.IndexOf(lastRemoteUser) + 1;
            for (int i = lastIndex; i < _notActiveRemoteUserList.Count; i++)
            {
                if (!_displayRemoteUserList.Contains(_notActiveRemoteUserList[i]))
                {
                    switchUser.TargetList.Add(_notActiveRemoteUserList[i]);
                }
            }

            // Count is the smaller of the two list sizes. For example, 3 sources and 5 targets
            // give Count 3.
            switchUser.Count = switchUser.SourceList.Count > switchUser.TargetList.Count ? switchUser.TargetList.Count : switchUser.SourceList.Count;
            if (switchUser.Count == 0)
            {
                return switchUser;
            }
            // SourceStartIndex is the display index of the first source. SourceCount and
            // TargetCount keep the sizes before both lists are trimmed to Count.
            switchUser.SourceStartIndex = _displayRemoteUserList.IndexOf(switchUser.SourceList[0]);
            switchUser.SourceCount = switchUser.SourceList.Count;
            switchUser.TargetCount = switchUser.TargetList.Count;

            CutRemoteUserList(switchUser.SourceList, switchUser.Count);
            CutRemoteUserList(switchUser.TargetList, switchUser.Count);
            return switchUser;
        }

        //获取向前切换的列表
        private SwitchUser GetFrontSwitchUser()
        {
            SwitchUser switchUser = new SwitchUser();
            switchUser.SourceList = new List<RemoteUser>();      //被换下的List
            switchUser.TargetList = new List<RemoteUser>();      //换上来的List
            switchUser.SourceStartIndex = 0;
            switchUser.SourceCount = 0;
            switchUser.TargetCount = 0;
            switchUser.Count = 0;

            int index;
            // Walks backward, so SourceList is in reverse display order and SourceStartIndex
            // finishes at the lowest replaceable index.
            for (index = _displayRemoteUserList.Count - 1; index >= 0; index--)
            {
                if (!_displayRemoteUserList[index].IsRaiseHands && !_displayRemoteUserList[index].IsOperator)
                {
                    switchUser.SourceList.Add(_displayRemoteUserList[index]);
                    switchUser.SourceStartIndex = index;
                }
            }
            if (switchUser.SourceList.Count == 0)
            {
                return switchUser;
            }

            // The last entry is the first replaceable tile in display order. Targets are gathered
            // backward from its roster position, nearest first.
            RemoteUser firstRemoteUser = switchUser.SourceList[switchUser.SourceList.Count - 1];
            int firstIndex = _notActiveRemoteUserList.IndexOf(firstRemoteUser);
            for (int i = firstIndex - 1; i >= 0; i--)
            {
                if (!_displayRemoteUserList.Contains(_notActiveRemoteUserList[i]))
                {
                    switchUser.TargetList.Add(_notActiveRemoteUserList[i]);
                }
            }

            switchUser.Count = switchUser.SourceList.Count > switchUser.TargetList.Count ? switchUser.TargetList.Count : switchUser.SourceList.Count;
            if (switchUser.Count == 0)
            {
                return switchUser;
            }
            // SourceStartIndex was already set in the collection loop, so only the untrimmed sizes
            // are recorded here.
            switchUser.SourceCount = switchUser.SourceList.Count;
            switchUser.TargetCount = switchUser.TargetList.Count;

            CutRemoteUserList(switchUser.SourceList, switchUser.Count);
            CutRemoteUserList(switchUser.TargetList, switchUser.Count);

            // Trimming keeps the first Count entries of each reversed list, and reversing restores
            // forward order. For example, sources [F,E,D] with targets [C,B] become [E,F] and
            // [B,C].
            switchUser.SourceList.Reverse();
            switchUser.TargetList.Reverse();
            return switchUser;
        }

        //隐藏切换头像的按钮
        private void ProhibitVideoButton()
        {
            // Hides all four head-paging buttons, both prior and next, single and batch.
            btnPriorOneVideo.Visible = false;
            btnPriorBatchVideo.Visible = false;
            btnNextOneVideo.Visible = false;
            btnNextBatchVideo.Visible = false;
        }

        #endregion 增删备修改等操作
    }
}
