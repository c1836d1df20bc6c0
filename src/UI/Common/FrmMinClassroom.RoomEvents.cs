/*
 * Drives the classroom form's response to the chat server: the connect, login and room-entry
 * callbacks, users entering and leaving, and the teacher's rotation of student video. Server
 * results arrive as window messages and chain in order: Connect sends the login, LoginSystem
 * stores the local id and enters the room, EnterRoom starts local video, whiteboard, downloads and
 * timers, and UserAtRoom sends each later arrival or departure to UserEnterRoom or UserLeaveRoom.
 * On the teacher side one student is active in the main panels while the others fill a row of
 * tiles. When a student leaves, EndActiveRemoteUser or EndStudentRemoteUser updates _count,
 * _displayRemoteUserList and _notActiveRemoteUserList and then calls StartReplenishVideo to fill
 * the empty tile. _repeatList holds ids of duplicate sessions so their later leave event is
 * ignored once, and _userHeadImageList keeps the side list of user rows, 42 pixels apart.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Media;
using System.Text;
using Newtonsoft.Json.Linq;

using LanriLor.WebReference;
using LanriLor.Utility;
using LanriLor.Model;
using ANYCHATAPI;
using System.Linq;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Resources;
using System.Windows.Forms.VisualStyles;

namespace LanriLor.UI.Common
{
    public partial class FrmMinClassroom : Form
    {
        /// <summary>
        /// Fills one empty video tile with the user GetReplenishUser picked. A Count of zero means
        /// there is no one left to show (the existing comment reads "all dismissed"), so only the
        /// tiles are laid out and the switch buttons are disabled.
        /// </summary>
        private void StartReplenishVideo(Replenish replenish)
        {
            //全部下课
            if (replenish.Count == 0)
            {
                // Lays out the remaining tiles from index 0, so the tiles still shown close up
                // before the switch buttons are disabled.
                MoveDisplayRemoteVideo(0);
                //禁止切换视频
                ProhibitVideoButton();
                return;
            }

            // A user added at the back is appended after all shown users. An insert goes at
            // InsertIndex, and then all tiles are laid out again, the later ones one place right.
            if (replenish.IsBehind)
            {
                //补充到前面
                MoveDisplayRemoteVideo(0);
                // The slot is computed from the list count before Add, so with 3 users shown the
                // new one is placed at slot 3, just after the last, and the list then holds 4.
                SetRemoteBehindLocation(replenish.User, _displayRemoteUserList.Count);
                if (replenish.User.IsVideo)
                {
                    // In this branch the head video is started only for a user whose video is on;
                    // the insert branch below starts it in every case.
                    StartRemoteVideo(replenish.User, VideoType.StudentHead, null, replenish.User.HeadVideo, false);
                }
                _displayRemoteUserList.Add(replenish.User);

                // With Count at 1 the forward paging buttons are hidden; the insert branch hides
                // the backward pair instead.
                if (replenish.Count == 1)
                {
                    btnNextOneVideo.Visible = false;
                    btnNextBatchVideo.Visible = false;
                }
            }
            else
            {
                //补充到后面
                SetRemoteBehindLocation(replenish.User, replenish.InsertIndex);
                // Starts the head video whether or not IsVideo is set, unlike the append branch.
                StartRemoteVideo(replenish.User, VideoType.StudentHead, null, replenish.User.HeadVideo, false);
                _displayRemoteUserList.Insert(replenish.InsertIndex, replenish.User);
                // Layout runs after Insert so the new user is already in place; inserting X at 1
                // into A, B, C gives A, X, B, C, and B and C each move one slot right.
                MoveDisplayRemoteVideo(0);

                if (replenish.Count == 1)
                {
                    btnPriorOneVideo.Visible = false;
                    btnPriorBatchVideo.Visible = false;
                }
            }
            //对显示的用户进行排序
            DisplayOrder();

        }
        //设置控制权
        private void SetControl(bool canControl)
        {
            // The two whiteboard flags are always set as opposites: whoever holds control manages
            // the board and the other side only watches it.
            whiteBoardConnector1.IsManager = canControl;
            //白板观看
            whiteBoardConnector1.WatchingOnly=!canControl;

            // The synchronous on and off buttons are visible only while the local side does not
            // hold control.
            btnSynchronous.Visible = !canControl;
            btnNotSynchronous.Visible = !canControl;

            _userState.CanControl = canControl;

            // PPT operation and the push-to-board button change only when the user may use PPT;
            // otherwise they keep their state.
            if (_userState.CanPPT)
            {
                SetPPTOperator(canControl);
                btnPushBoard.Visible = canControl;
            }

        }
        //结束当前同步用户
        private void EndActiveRemoteUser()
        {
            // Both camera streams and the microphone of the leaving active student are stopped
            // before any state is changed.
            EndRemoteVideo(_activeStudentUser, VideoType.StudentHead);
            EndRemoteVideo(_activeStudentUser, VideoType.StudentDesk);
            //结束麦克风
            ZalreVia.EndAudio(_activeStudentUser.AnyChatId);
            //如果白板被该同学控制
            if (!_userState.CanControl)
            {
                //如果同步播放没有开启
                if (!_userState.IsSynchronous)
                {
                    // Reached only when the student held the whiteboard (CanControl false).
                    // Synchronous playing is switched on if it was off, control goes back to the
                    // teacher, and the two captions are reset to the teacher-holds-control
                    // wording.
                    SetSynchronous();
                }
                SetControl(true);
                btnControl.Text = "回收控制权";
                lbControl.Text = "交出控制权";
            }

            // The count drops first, so if one student was present it reaches 0 here and the form
            // goes back to its starting layout with no active student.
            _count.EnterRemoteUser--;

            //没有用户发送连接请求
            if (_count.EnterRemoteUser == 0)
            {
                // Clearing the active user here lets the next UserEnterRoom take the reconnect
                // test against a null active student.
                _activeStudentUser = null;
                //恢复到初始布局
                RestoreLayout();

                btnControl.Visible = false;
                pnlControl.Visible = false;
                //没有用户离开
                return;
            }

            // The first displayed tile user is promoted to active, and the rest of this method
            // moves that user into the main panels.
            RemoteUser user = _displayRemoteUserList[0];

            //将自己的用户位置替换到第一个
            var layoutTemp = _controlSourceLayoutList[_pnlRemoteHead];
            // The layout entry is re-keyed from the old head panel to the promoted user's head
            // panel, so the stored layout follows the panel that is about to take the main spot.
            _controlSourceLayoutList.Remove(_pnlRemoteHead);
            _controlSourceLayoutList.Add(user.HeadVideo, layoutTemp);

            // A panel at least STANDARDHEIGHT tall counts as enlarged (main). Head and desk are
            // tested separately and both can be true.
            bool headIsMain = _pnlRemoteHead.Height >= STANDARDHEIGHT;
            bool deskIsMain = pnlRemoteDesk.Height>= STANDARDHEIGHT;
            //第一个用户可见摄像头
            bool firstHasCamera = true;
            // Example: the desk panel is main and the new user has no desk camera, so
            // firstHasCamera is false and the teacher's own desk takes the main view instead.
            if (headIsMain)
            {
                if (!user.HeadCamerasAvailable)
                {
                    firstHasCamera = false;
                }
            }
            if (deskIsMain)
            {
                if (!user.DeskCamerasAvailable)
                {
                    firstHasCamera = false;
                }
            }
            
            if (!firstHasCamera)
            {
                //如果合上是有用户摄像头的显示，且切换的用户没有摄像头
                //交换本地视频
                SwitchLocation(lbLocalDesk, pnlLocalDesk);
                // SwitchVideo is called with true for the teacher desk, and SynchronousOperator
                // records that the teacher desk is now enlarged so the broadcast below uses that
                // code.
                ZalreVia.SwitchVideo(VideoType.TeacherDesk, true);
                RefreshLocalVideoPos(VideoType.TeacherDesk);
                _userState.SynchronousOperator = CODE.EnlargeTeacherDeskVideo;
                
            }

            //交换主显示
            SwitchPanelLocation(_pnlRemoteHead, user.HeadVideo);
            // The old active student is returned through RecoveryRemoteUser before the fields
            // point to the new one; after this call _activeStudentUser no longer names the leaver.
            RecoveryRemoteUser(_activeStudentUser);

            _pnlRemoteHead = user.HeadVideo;
            _activeStudentUser = user;
            //如果是主显示是对方头像
            if (headIsMain)
            {
                // MainPanel is updated only when the head panel is main; when the desk is main it
                // keeps its current value.
                _userState.MainPanel = _pnlRemoteHead;
            }
            ////开启远程视频
            user.NicknameDis.Visible = false;
            // The tile overlays (nickname, video, speak, operator and raise-hand controls) are
            // hidden on the promoted user, and any raised hand is cleared.
            user.OpenVideo.Visible = false;
            user.OpenSpeak.Visible = false;
            user.Operator.Visible = false;
            user.RaiseHands.Visible = false;
            user.OpenVideo.Image = Properties.Resources.Video_Selected;
            user.RaiseHands.Text = string.Empty;
            user.IsRaiseHands = false;


            //重新获取用户视频（开启之前先判断，避免重复打开）
            if (user.IsVideo)//打开了视频
            {
                // A user whose video is already open is only moved into the head panel, so the
                // stream is not opened a second time.
                RefreshRemoteVideoPos(user, VideoType.StudentHead, _pnlRemoteHead);
                lbRemoteHead.Text = user.Nickname + "（头像）";
            }
            else
            {
                //在下课的时候将头像设置为默认        
                if (user.HeadCamerasAvailable)
                {
                    _pnlRemoteHead.BackgroundImage = null;
                    // Without open video, the head stream starts only if the user has a head
                    // camera; the placeholder background is cleared first so the video is not
                    // drawn over it.
                    StartRemoteVideo(user, VideoType.StudentHead, lbRemoteHead, _pnlRemoteHead, headIsMain);
                }
               
            }
            // The desk stream is always started, and is enlarged when the desk panel is main.
            StartRemoteVideo(user, VideoType.StudentDesk, lbRemoteDesk, pnlRemoteDesk, deskIsMain);
            //如果没有在说话
            if (!user.IsSpeak)
            {
                //打开对方的麦克风(保证在学生讨论的时候不能控制学生的麦克风)
                ZalreVia.StartAudio(user.AnyChatId);
                //主显示视频发送通知 通知对方打开麦克风
                JSONSRemote jsons = new JSONSRemote
                {
                    Nickname = _localUser.Nickname,
                    Code = CODE.StartStudentSpeak,
                    RemoteAnyChatId = _activeStudentUser.AnyChatId
                };
                // Starts the student's microphone locally and tells every client, through
                // StartStudentSpeak, that this student now speaks.
                ZalreVia.SendTextMessageToAll(jsons.GetJson());
            }

            //如果头像或者桌面放大了
            if (headIsMain || deskIsMain)
            {

                //通知主显示视频位置
                if (firstHasCamera)
                {
                    // With a camera, the broadcast names the promoted student as the enlarged
                    // source; otherwise it names the local user, because the teacher desk replaced
                    // it above.
                    JSONSRemoteVideo jsonsDesk = new JSONSRemoteVideo
                    {
                        Code = _userState.SynchronousOperator,
                        Nickname = _localUser.Nickname,
                        RemoteAnyChatId = user.AnyChatId
                    };
                    ZalreVia.SendTextMessageToAll(jsonsDesk.GetJson());
                }
                //如果头像放大了发送头像视频质量提高通知
                else 
                {
                    JSONSRemoteVideo jsonsHead = new JSONSRemoteVideo
                    {
                        Code = _userState.SynchronousOperator,
                        RemoteAnyChatId = _localUser.AnyChatId,
                        Nickname = _localUser.Nickname
                    };
                    ZalreVia.SendTextMessageToAll(jsonsHead.GetJson());
                }
            }
        
            // The promoted user leaves both waiting lists, then one replacement is chosen to fill
            // the tile it left.
            _displayRemoteUserList.Remove(user);
            _notActiveRemoteUserList.Remove(user);
            //补充
            {
                Replenish value = GetReplenishUser();
                StartReplenishVideo(value);
            }
        }

        //有学生发送停止接受指令（学生有可能当前不是主要显示对象）
        private void EndStudentRemoteUser(RemoteUser leaveUser)
        {
            //如果不在
            if (!_displayRemoteUserList.Contains(leaveUser))
            {
                // This branch handles a student who is waiting but not shown in a tile: no tile
                // has to be refilled, so only audio, recovery, the list and the count change.
                if (leaveUser.IsSpeak)
                {
                    ZalreVia.EndAudio(leaveUser.AnyChatId);
                }
                RecoveryRemoteUser(leaveUser);
                _notActiveRemoteUserList.Remove(leaveUser);
                _count.EnterRemoteUser--;

                // Once the waiting students number DISPLAYREMOTECOUNT or fewer, the video switch
                // buttons are disabled.
                if (_notActiveRemoteUserList.Count <= DISPLAYREMOTECOUNT)
                {
                    ProhibitVideoButton();
                }

                return;
            }
            //对方学生在视频教学区（与当前正在私聊的用户区分开来）
            if (leaveUser.IsVideo)
            {
                // A displayed student loses head video (if on) and audio, is removed from both
                // lists, and then a replacement fills the freed tile.
                EndRemoteVideo(leaveUser, VideoType.StudentHead);
            }
            if (leaveUser.IsSpeak)
            {
                ZalreVia.EndAudio(leaveUser.AnyChatId);
            }
            RecoveryRemoteUser(leaveUser);
            _count.EnterRemoteUser--;
            _displayRemoteUserList.Remove(leaveUser);
            _notActiveRemoteUserList.Remove(leaveUser);
            //补充
            Replenish value = GetReplenishUser();
            StartReplenishVideo(value);
        }

        //恢复到初始时的布局
        private void RestoreLayout()
        {
            // Nothing needs to be swapped back when the local desk is already the main panel; the
            // remote panels are still reset below.
            if (_userState.MainPanel != pnlLocalDesk)
            {
                VideoType videoType = _userState.Administrative ? VideoType.TeacherHead : VideoType.StudentHead;

                //源交换视频修改状态
                SourceVideoState oriSourceVideoState = GetSourceVideoState();


                // The local desk returns to its spot whether the main panel was the local head or
                // a remote panel; only in the local-head case is the head video also switched with
                // false.
                if (_userState.MainPanel == pnlLocalHead)
                {
                    SwitchLocation(lbLocalDesk, pnlLocalDesk);
                    ZalreVia.SwitchVideo(videoType, false);
                }
                else
                {
                    SwitchLocation(lbLocalDesk, pnlLocalDesk);
                }

                videoType = _userState.Administrative ? VideoType.TeacherDesk : VideoType.StudentDesk;

                // The desk stream is switched with false, the same form UserLeaveRoom uses once no
                // high bit-rate requests remain. Positions are then refreshed from the state
                // captured before the swaps.
                ZalreVia.SwitchVideo(videoType, false);
                RefreshVideoPos(oriSourceVideoState);
            }
            lbRemoteHead.Text = "对方头像";
            lbRemoteDesk.Text = "对方桌面";
            _pnlRemoteHead.BackgroundImage = Properties.Resources.Video_NotVideo;
            pnlRemoteDesk.BackgroundImage = Properties.Resources.Video_NotVideo;
            pnlRemoteDesk.Refresh();
            _pnlRemoteHead.Refresh();
            // SynchronousOperator is reset to the teacher desk code, the same value
            // EndActiveRemoteUser uses as its fallback.
            _userState.SynchronousOperator = CODE.EnlargeTeacherDeskVideo;
        }
        

        /// <summary>
        /// Returns a user row, taking the first spare one from _recovery.UserHeadList if there is
        /// one (made visible again and removed from the pool), otherwise building new controls with
        /// default sizes.
        /// </summary>
        private UserHeadImage GetUserHeadImage()
        {
            UserHeadImage userHeadImage = new UserHeadImage();
            if (_recovery.UserHeadList.Count > 0)
            {
                UserHeadControl control = _recovery.UserHeadList[0];
                userHeadImage.PnlHead = control.PnlHead;
                userHeadImage.PnlHead.Visible = true;
                userHeadImage.HeadImage = control.HeadImage;
                userHeadImage.HeadImage.Visible = true;
                userHeadImage.Nickname = control.Nickname;
                userHeadImage.Nickname.ForeColor = Color.FromArgb(149, 149, 149);
                userHeadImage.Nickname.Visible = true;
                userHeadImage.PrivateVioce = control.PrivateVioce;
                _recovery.UserHeadList.Remove(control);
            }
            else
            {
                userHeadImage.PnlHead = new Panel();
                userHeadImage.PnlHead.Size = new Size(192, 40);
                userHeadImage.HeadImage = new PictureBox();
                userHeadImage.HeadImage.SizeMode = PictureBoxSizeMode.StretchImage;
                userHeadImage.HeadImage.Size = new Size(35, 35);
                userHeadImage.Nickname = new Label();
                userHeadImage.Nickname.AutoSize = false;
                userHeadImage.Nickname.ForeColor = Color.FromArgb(149, 149, 149);

                userHeadImage.PrivateVioce = new Button();
                userHeadImage.PrivateVioce.AutoSize = false;
                userHeadImage.PrivateVioce.Size = new Size(50, 20);
                userHeadImage.PrivateVioce.Text = "私聊";
                userHeadImage.PrivateVioce.FlatStyle = FlatStyle.Flat;
                userHeadImage.PrivateVioce.Visible = false;
            }
            return userHeadImage;
        }

        private void AddUserHeadImage(User user)
        {
            // Each row takes 42 pixels, so with 3 rows already listed the new one goes at top 126.
            int top = _userHeadImageList.Count * 42;
            UserHeadImage headImage = GetUserHeadImage();
            headImage.PnlHead.Top = top;
            headImage.PnlHead.Parent = pnlUserHeadImage;

            Image image;
            GetHeadImageFromNet(user.UserId, user.UserType, out image);

            // The picture is cleared so only the stretched background, which is the fetched head
            // image, is shown.
            headImage.HeadImage.Image = null;
            headImage.HeadImage.BackgroundImage = image;
            headImage.HeadImage.BackgroundImageLayout = ImageLayout.Stretch;
            headImage.HeadImage.Height = 35;
            headImage.HeadImage.Width = 35;
            headImage.HeadImage.Left = 2;
            headImage.HeadImage.Top = 2;
            headImage.HeadImage.Parent = headImage.PnlHead;

            headImage.Nickname.Left = 45;
            headImage.Nickname.Top = 9;
            headImage.Nickname.Text = user.Nickname;
            headImage.Nickname.Width = 50;
            headImage.Nickname.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            headImage.Nickname.Parent = headImage.PnlHead;

            // A new button is always built here, replacing any button the pooled or fresh row
            // held, and it is hidden at first.
            headImage.PrivateVioce = new Button();
            headImage.PrivateVioce.Left = 130;
            headImage.PrivateVioce.Top = 10;
            headImage.PrivateVioce.AutoSize = false;
            headImage.PrivateVioce.Font = new Font("宋体", (float)9, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            headImage.PrivateVioce.Size = new Size(40, 20);
            headImage.PrivateVioce.FlatAppearance.BorderSize = 0;
            headImage.PrivateVioce.Text = "私聊";
            headImage.PrivateVioce.ForeColor = Color.White;
            headImage.PrivateVioce.BackColor = Color.FromArgb(0, 160, 233);
            headImage.PrivateVioce.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            headImage.PrivateVioce.FlatStyle = FlatStyle.Flat;
            headImage.PrivateVioce.Parent = headImage.PnlHead;
            headImage.PrivateVioce.Visible = false;
            // The Tag links the button back to its row, so PrivateVioce_Click can find the row and
            // the ids stored just below.
            headImage.PrivateVioce.Tag = headImage;
            headImage.PrivateVioce.Click += new EventHandler(PrivateVioce_Click);
            //存储用户ID
            headImage.UserId = user.UserId;
            //存储AnyChatId
            headImage.AnyChatId = user.AnyChatId;

            _userHeadImageList.Add(headImage);

        }
      
        //关闭，离开课堂
        private void CloseLeaveUser(int userId)
        {
        }

        //进入课堂
        private void UserEnterRoom(int remoteAnyChatId)
        {
            // Parents and visitors only raise the visitor count and get no row in the user list.
            User user = ZalreVia.GetRemoteUser(remoteAnyChatId);

            //如果是家长或者游客
            if (user.UserType == UserType.Parent || user.UserType == UserType.Visitor)
            {
                _count.EnterVisitor++;
                lbVisitorCount.Text = "游客 " + _count.EnterVisitor;
                return;
            }

            int idCount = -1;//userlist的id
            //获取当前用户数量,并刷新在线人数
            List<User> userList = ZalreVia.GetUserList(out idCount);
            // If the local user's id already appears in the server's list, the new id is put in
            // _repeatList and the method returns, so its later leave event is skipped once by
            // UserLeaveRoom.
            foreach (User oneUser in userList)
            {
                if (oneUser.UserId == _localUser.UserId)
                {
                    _repeatList.Add(remoteAnyChatId);
                    return;
                }
            }
            
            //如果老师收到
            if (_userState.Administrative)
            {
                
                //如果用户重连
                if (_activeStudentUser != null && _activeStudentUser.UserId == user.UserId)
                {
                    // The same UserId coming back, as the active student or as a waiting one,
                    // counts as a reconnect: the new session id is recorded as a repeat and
                    // nothing else changes.
                    _repeatList.Add(remoteAnyChatId);
                    return;
                }
                else
                {
                    foreach (RemoteUser oneUser in _notActiveRemoteUserList)
                    {
                        if (oneUser.UserId == user.UserId)
                        {
                            _repeatList.Add(remoteAnyChatId);
                            return;
                        }
                    }
                }
                // The first student to arrive makes the control button and the network indicator
                // visible; later arrivals find them visible already.
                StartRemoteVideo(user);
                if (!btnControl.Visible)
                {
                    btnControl.Visible = true;
                    lbWifi.Visible = true;
                }
                CloseLeaveUser(user.UserId);
                
            }
            else if (user.UserType == UserType.Teacher)
            {

                // On the student side a teacher whose UserId is already known is treated as a
                // repeat session.
                if (_teacherAndStudentUser!=null&&_teacherAndStudentUser.Teacher.UserId == user.UserId)
                {
                    _repeatList.Add(remoteAnyChatId);
                    return;
                }
                SetTeacherLineState(user);

                //询问对方是否是主讲用户
                JSONPacket jsonp = new JSONPacket();
                // Asks the teacher directly, not by broadcast, whether it is the main speaker.
                jsonp.Code = CODE.EnquireOperator;
                jsonp.Nickname = _localUser.Nickname;
                ZalreVia.SendTextMessage(user.AnyChatId, jsonp.GetJson());

                btnApplyHost.ForeColor = Color.FromArgb(0, 160, 233);
                btnApplyHost.Image = Properties.Resources.Video_MiniOperator;
                btnApplyHost.Text = "申请主讲";
                
                btnApplySpeak.Visible = true;
                btnApplyHost.Visible = true;
                CloseLeaveUser(user.UserId);

                //打开老师端的麦克风
                if (iniFile.GetString("User", "LessonId", "-1") == _teacherCourse.LessonsId+"" & "True".Equals(iniFile.GetString("User", "IsOpenMic", "True")) | iniFile.GetString("User", "LessonId", "-1") != _teacherCourse.LessonsId.ToString())
                {
                    // Because & binds tighter than |, the test reads (same lesson and IsOpenMic is
                    // "True") or (different lesson). For lesson 42, a stored LessonId of "7" opens
                    // the microphone, while "42" with IsOpenMic "False" closes it.
                    ZalreVia.StartAudio(user.AnyChatId);
                }
                else
                {
                    ZalreVia.EndAudio(user.AnyChatId);
                }
            }

            // Reached by a student arriving on the teacher side, a teacher arriving on the student
            // side, and, on the student side, by users who are neither (such as other students).
            AddUserHeadImage(user);
        }

        /// <summary>
        /// Finds the row by chat id; an id with no row (a visitor, for example) leaves the list as
        /// it is.
        /// </summary>
        private void RemoveUserHeadImage(int anyChatId)
        {
            UserHeadImage userHeadImage = null;
            foreach (UserHeadImage head in _userHeadImageList)
            {
                if (head.AnyChatId == anyChatId)
                {
                    userHeadImage = head;
                    break;
                }
            }
            if (userHeadImage == null)
            {
                return;
            }
            int index = _userHeadImageList.IndexOf(userHeadImage);
           

            _userHeadImageList.Remove(userHeadImage);
            // Each row after the removed one is moved up 40 pixels. The removed row then goes back
            // through RecoveryUserHeadImage.
            for (int i = index; i < _userHeadImageList.Count; i++)
            {
                _userHeadImageList[i].PnlHead.Top -= 40;
            }
            RecoveryUserHeadImage(userHeadImage);
        }
        //显示离开用户的提示
        private void DisplayLeaveUser(User leaveUser)
        {
            // A timed message box with 2000 as its timeout argument, so the notice goes away
            // without user action.
            PubUtility.MessageBoxTimeoutA(IntPtr.Zero, leaveUser.Nickname + "离线！", "提示", 0, 0, 2000);
        }
        //用户离开课堂
        private void UserLeaveRoom(int remoteAnyChatId)
        {
            //如果用户重复登录
            if (_repeatList.Contains(remoteAnyChatId))
            {
                // Each repeat id is taken off the list once, so a later leave with the same id is
                // handled normally.
                _repeatList.Remove(remoteAnyChatId);
                return;
            }

            if (_userState.Administrative)
            {
                // Teacher side: when the active student leaves, EndActiveRemoteUser promotes the
                // next one.
                if (_activeStudentUser!=null&&_activeStudentUser.AnyChatId == remoteAnyChatId)
                {
                    DisplayLeaveUser(_activeStudentUser);
                    EndActiveRemoteUser();
                    
                }
                else
                {
                    RemoteUser leaveUser = null;
                    // The loop has no break, so if more than one entry matched, the last match
                    // would be used.
                    foreach (RemoteUser remoteUser in _notActiveRemoteUserList)
                    {
                        if (remoteUser.AnyChatId == remoteAnyChatId)
                        {
                            leaveUser =remoteUser;
                        }
                    }
                    //该学生是当前已经下课的学生
                    if (leaveUser!=null)
                    {
                        EndStudentRemoteUser(leaveUser);
                        DisplayLeaveUser(leaveUser);
                        
                    }
                    else
                    {
                        // Any id that is neither the active student nor a listed student is
                        // counted as a visitor leaving.
                        _count.EnterVisitor--;
                        lbVisitorCount.Text = "游客 " + _count.EnterVisitor;
                    }
                }
                // A departing requester is removed from the head high bit-rate list. When the list
                // becomes empty and the teacher head is not the enlarged view, the teacher head is
                // switched with false.
                if (_userState.RequestHeadHighBitRateList.Contains(remoteAnyChatId))
                {
                    _userState.RequestHeadHighBitRateList.Remove(remoteAnyChatId);
                    if (_userState.RequestHeadHighBitRateList.Count==0&&_userState.SynchronousOperator!=CODE.EnlargeTeacherHeadVideo)
                    {
                        ZalreVia.SwitchVideo(VideoType.TeacherHead, false);
                    }
                }
                if (_userState.RequestDeskHighBitRateList.Contains(remoteAnyChatId))
                {
                    _userState.RequestDeskHighBitRateList.Remove(remoteAnyChatId);
                    if (_userState.RequestDeskHighBitRateList.Count==0&&_userState.SynchronousOperator!=CODE.EnlargeTeacherDeskVideo)
                    {
                        ZalreVia.SwitchVideo(VideoType.TeacherDesk, false);
                    }
                }
            }
            else
            {
                // Student side: the departing user's type decides the cleanup, and high bit-rate
                // requests are then handled against the local user's own head and desk.
                User user = ZalreVia.GetRemoteUser(remoteAnyChatId);
                switch (user.UserType)
                {
                    case UserType.Teacher:
                        EndTeacherVideo();
                        DisplayLeaveUser(user);
                        //关闭申请操作
                        btnApplySpeak.Visible = false;
                        btnApplyHost.Visible = false;
                        break;
                    case UserType.Student:
                        //关闭麦克风
                        if (_teacherAndStudentUser!=null && _teacherAndStudentUser.SpeakStudentList.Contains(remoteAnyChatId))
                        {
                            // The microphone is stopped only for students in the speak list, and
                            // the id is removed so the list stays in step.
                            ZalreVia.EndAudio(remoteAnyChatId);
                            _teacherAndStudentUser.SpeakStudentList.Remove(remoteAnyChatId);
                        }
                        break;
                    case UserType.Parent:
                    case UserType.Visitor:
                        _count.EnterVisitor--;
                        lbVisitorCount.Text = "游客 " + _count.EnterVisitor;
                        break;
                }
                if (_userState.RequestHeadHighBitRateList.Contains(remoteAnyChatId))
                {
                    _userState.RequestHeadHighBitRateList.Remove(remoteAnyChatId);
                    if (_userState.RequestHeadHighBitRateList.Count==0&&_userState.SynchronousOperator!=CODE.EnlargeOwnHeadVideo)
                    {
                        ZalreVia.SwitchVideo(VideoType.StudentHead, false);
                    }
                }
                if (_userState.RequestDeskHighBitRateList.Contains(remoteAnyChatId))
                {
                    _userState.RequestDeskHighBitRateList.Remove(remoteAnyChatId);
                    if (_userState.RequestDeskHighBitRateList.Count==0&&_userState.SynchronousOperator!=CODE.EnlargeOwnDeskVideo)
                    {
                        ZalreVia.SwitchVideo(VideoType.StudentDesk, false);
                    }
                }
            }
            // Runs for all leaves not skipped as repeats; RemoveUserHeadImage does nothing when
            // the id has no row.
            RemoveUserHeadImage(remoteAnyChatId);
        }

        private void UserAtRoom(Message m)
        {
            // WParam carries the remote chat id and LParam the direction: 1 is an entry, and any
            // other value is handled as a leave.
            IntPtr WParam = m.WParam;
            int remoteAnyChatId = WParam.ToInt32();
            IntPtr IParam = m.LParam;
            int enter = IParam.ToInt32();
            if (enter == 1)//链接用户进入
            {
                UserEnterRoom(remoteAnyChatId);
                
            }
            else//0
            {
                UserLeaveRoom(remoteAnyChatId);
            }
        }
       //进入课堂消息
        private void EnterRoom(Message m)
        {
            IntPtr lParam = m.LParam;
            if (lParam.ToInt32() == 0)//进入命令返回成功，开始初始化
            {
                //判断是否是信任登录（老师端或学生端），如果不是将自己禁止
                if (_userState.LoginType == LoginType.Normal)
                {
                    // A LoginType already set to Normal means the setup below has run before, so
                    // only local video is restarted.
                    ZalreVia.StartLocalVideo(pnlLocalHead, pnlLocalDesk,_configData,_userState.Administrative, _localUser.AnyChatId);
                    return;
                }

                int count;
                List<User> userList = ZalreVia.GetUserList(out count);
                foreach (User oneUser in userList)
                {
                    // The local UserId is already in the room, which means another session, so a
                    // message is shown for the 3000 timeout and the form closes.
                    if (oneUser.UserId == _localUser.UserId)
                    {
                        PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "您已经在另一部电脑登录！", "提示", 0, 0, 3000);
                        Close();
                        return;
                    }
                }
                // Setting Normal before the setup makes any later EnterRoom message take the short
                // path above.
                _userState.LoginType = LoginType.Normal;
                ZalreVia.StartLocalVideo(pnlLocalHead, pnlLocalDesk,_configData,_userState.Administrative, _localUser.AnyChatId);
                
                InitWhiteBoard();

                //初始化课程文件
                UtilLectureFile utilLectureFile = new UtilLectureFile();

                // Courseware and videos are downloaded with progress shown on the given controls,
                // and the callbacks run when each download ends.
                utilLectureFile.GetCoursewareAndImageByTeacherCourseId(_teacherCourse.TeacherCourseId, lbDownPrompt,
                progressBar, DownloadAllCoursewareEnd);
                downVideo.GetVideoByTeacherCourseId(_userState.Administrative, _teacherCourse.TeacherCourseId, label4, DownloadAllVideoEnd);
                // timer is enabled here together with the private-chat and handout timers, which
                // the existing comments describe.
                timer.Enabled = true;
                //定时器-更新私聊文件
                timer1.Enabled = true;
                //定时器-更新当前讲义文件
                timer2.Enabled = true;
                
                //定时器-发送心跳包信息
                SetHeartbeat();
                //如果是管理员端//如果是老师端
                if (_userState.Administrative)
                {
                    // The same lesson and microphone test as in UserEnterRoom, written with
                    // short-circuit operators but giving the same result.
                    if (iniFile.GetString("User", "LessonId", "-1") == _teacherCourse.LessonsId + ""&&"True".Equals(iniFile.GetString("User", "IsOpenMic", "True"))|| iniFile.GetString("User", "LessonId", "-1") != _teacherCourse.LessonsId.ToString())
                    {
                        isOpenMic = true;
                    }
                    else
                    {
                        isOpenMic = false;
                    }
                    if (isOpenMic)
                    {
                        JSONSRemote jsons = new JSONSRemote
                        {
                            RemoteAnyChatId = _localUser.AnyChatId,
                            Code = CODE.StartUserAudio,
                            Nickname = _localUser.Nickname
                        };
                        ZalreVia.SendTextMessageToAll(jsons.GetJson());
                        // After the broadcast, speak control for the local side is set to match
                        // through UserSpeakControlEx, with a first argument of -1.
                        AnyChatCoreSDK.UserSpeakControlEx(-1, true, 0, 0, string.Empty);
                    }
                    else
                    {
                        JSONSRemote jsons = new JSONSRemote
                        {
                            RemoteAnyChatId = _localUser.AnyChatId,
                            Code = CODE.StopUserAudio,
                            Nickname = _localUser.Nickname
                        };
                        ZalreVia.SendTextMessageToAll(jsons.GetJson());
                        AnyChatCoreSDK.UserSpeakControlEx(-1, false, 0, 0, string.Empty);
                    }
                }
                else
                {
                    //获取老师的id
                    User teacher = null;
                    // Takes the first teacher in the server's user list as the one whose
                    // microphone is set.
                    foreach (User user in userList)
                    {
                        if (user.UserType == UserType.Teacher)
                        {
                            teacher = user;
                            break;
                        }
                    }
                    if (teacher == null)
                    {
                        // Without a teacher the student side stops here; the class-over reminder
                        // below is for the teacher side only, so this return skips nothing else.
                        return;
                    }
                    //打开老师端的麦克风
                    if (iniFile.GetString("User", "LessonId", "-1") == _teacherCourse.LessonsId+"" & "True".Equals(iniFile.GetString("User", "IsOpenMic", "True")) | iniFile.GetString("User", "LessonId", "-1") != _teacherCourse.LessonsId.ToString())
                    {
                        ZalreVia.StartAudio(teacher.AnyChatId);
                    }
                    else
                    {
                        ZalreVia.EndAudio(teacher.AnyChatId);
                    }
                }
                //如果是管理员端
                if (_userState.Administrative)
                {
                    //下课前提醒
                    SetClassOverRemind();
                }
            }
            else
            {
                // A failed room entry is logged and the process ends with code -1.
                Log.Append("ACLogin failed. " + m.LParam, true);
                Environment.Exit(-1);
            }
        }
       
        //连接服务器消息
        private void Connect(Message m)
        {
            // Builds comma-separated login parameters: a leading 0, the user id, the numeric user
            // type, the nickname, then whether the head and desk cameras are available.
            if (m.LParam.ToInt32() == 0)//连接服务器正确
            {
                //示例参数处理
                string loginParam = string.Format("{0},{1},{2},{3},{4},{5}", 0,
                    _localUser.UserId.ToString(), ((int)_localUser.UserType).ToString(), _localUser.Nickname, _configData.HeadCamerasAvailable.ToString(),_configData.DeskCamerasAvailable.ToString());

                AnyChatCoreSDK.Login(loginParam, "", 0);
            }
            else//连接服务器失败
            {
                // A failed connection is logged and the process ends with code -1.
                Log.Append("无法连接服务器，请检查网络。" + m.LParam, true);
                Environment.Exit(-1);
            }
        }
        /// <summary>
        /// 用户登录到anychat录信息
        /// </summary>
        /// <param name="m"></param>
        private void LoginSystem(Message m)
        {
            IntPtr lParam = m.LParam;
            if (lParam.ToInt32() == 0)//链接服务器成功
            {
                // WParam carries the chat id the server gave the local user; it is stored before
                // the room is entered because later handlers compare and broadcast it.
                _localUser.AnyChatId=m.WParam.ToInt32();
                int roomId = _teacherCourse.RoomId;
                //登录用户和房间
                AnyChatCoreSDK.EnterRoom(roomId, "", 0);
            }
            else
            {
                // A failed login is logged and the process ends with code -1.
                Log.Append("ACLogin failed. " + m.LParam, true);
                Environment.Exit(-1);
            }
        }
        /// <summary>
        /// 设置用户头像
        /// </summary>
        /// <param name="userList"></param>
        private void SetUserHeadImage(List<User> userList)
        {

            // Builds the whole user list at once: the local user's row at top 0, then one row for
            // each user in the list, 42 pixels apart (0, 42, 84 and so on).
            int top = 0,left=0;
            //添加管理员/老师自己   
            UserHeadImage head = GetUserHeadImage();
            head.AnyChatId = _localUser.AnyChatId;
            // The panel, picture, label and button of this row are all new controls, so the object
            // from GetUserHeadImage is used only as the holder for the ids.
            head.PnlHead = new Panel();
            head.PnlHead.Size = new Size(192, 40);
            head.PnlHead.Top = top;
            head.PnlHead.Left = left;
            head.PnlHead.Parent = pnlUserHeadImage;

            head.HeadImage = new PictureBox();

            head.HeadImage.BackgroundImage = _myImg;
            head.HeadImage.BackgroundImageLayout = ImageLayout.Stretch;
            head.HeadImage.Height = 35;
            head.HeadImage.Width = 35;
            head.HeadImage.Left = left + 2;
            head.HeadImage.Top = top + 2;
            head.HeadImage.Parent = head.PnlHead;

            head.Nickname = new Label();
            head.Nickname.Text = "自己";
            head.Nickname.Width = 50;
            head.Nickname.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            head.Nickname.ForeColor = Color.FromArgb(149, 149, 149);
            head.Nickname.Left = 45;
            head.Nickname.Top = 9;
            head.Nickname.Parent = head.PnlHead;

            head.PrivateVioce = new Button();
            head.PrivateVioce.Left = 110;
            head.PrivateVioce.Top = 10;
            head.PrivateVioce.AutoSize = false;
            head.PrivateVioce.Size = new Size(180, 20);
            head.PrivateVioce.FlatAppearance.BorderSize = 0;
            // The caption and color show the current microphone state, using the same lesson and
            // IsOpenMic test as UserEnterRoom: red "关闭麦克风" while it is on, blue "打开麦克风" while it
            // is off.
            if (iniFile.GetString("User", "LessonId", "-1") == _teacherCourse.LessonsId+"" & "True".Equals(iniFile.GetString("User", "IsOpenMic", "True")) | iniFile.GetString("User", "LessonId", "-1") != _teacherCourse.LessonsId.ToString())
            {
                head.PrivateVioce.Text = "关闭麦克风";
                head.PrivateVioce.BackColor = Color.FromArgb(210, 39, 59);
            }
            else
            {
                head.PrivateVioce.Text = "打开麦克风";
                head.PrivateVioce.BackColor = Color.FromArgb(0, 160, 233);
            }
            head.PrivateVioce.ForeColor = Color.White;
            head.PrivateVioce.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            head.PrivateVioce.FlatStyle = FlatStyle.Flat;
            head.PrivateVioce.Parent = head.PnlHead;
            // Only the teacher side sees the microphone toggle on its own row, and
            // TurnOffMic_Click handles it.
            head.PrivateVioce.Visible = _userState.Administrative;
            head.PrivateVioce.Tag = head;
            head.PrivateVioce.Click += new EventHandler(TurnOffMic_Click);
            top += 42;
            _userHeadImageList.Add(head);

            // Every other user gets a hidden private-chat button tagged with its row, as
            // AddUserHeadImage builds it, so rows added later match these.
            foreach (User user in userList)
            {
                UserHeadImage headImage = GetUserHeadImage();
                headImage.PnlHead = new Panel();
                headImage.PnlHead.Size = new Size(192, 40);
                headImage.PnlHead.Top = top;
                headImage.PnlHead.Left = left;
                headImage.PnlHead.Parent = pnlUserHeadImage;        

                headImage.HeadImage = new PictureBox();
                headImage.HeadImage.BackgroundImageLayout = ImageLayout.Stretch;
                Image image;
                GetHeadImageFromNet(user.UserId, user.UserType, out image);
                headImage.HeadImage.BackgroundImage = image;
                headImage.HeadImage.BackgroundImageLayout = ImageLayout.Stretch;
                headImage.HeadImage.Height = 35;
                headImage.HeadImage.Width = 35;
                headImage.HeadImage.Left = 2;
                headImage.HeadImage.Top = 2;
                headImage.HeadImage.Parent = headImage.PnlHead;
                headImage.HeadImage.Tag = headImage;

                headImage.Nickname = new Label();
                headImage.Nickname.Left = 45;
                headImage.Nickname.Top = 9;
                headImage.Nickname.Text = user.Nickname;
                headImage.Nickname.Width = 50;
                headImage.Nickname.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                headImage.Nickname.ForeColor = Color.FromArgb(149, 149, 149);
                headImage.Nickname.Parent = headImage.PnlHead;
                headImage.PrivateVioce = new Button();
                headImage.PrivateVioce.Left = 130;
                headImage.PrivateVioce.Top = 10;
                headImage.PrivateVioce.AutoSize = false;
                headImage.PrivateVioce.Font = new Font("宋体", (float)9, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
                headImage.PrivateVioce.Size = new Size(40, 20);
                headImage.PrivateVioce.FlatAppearance.BorderSize = 0;
                headImage.PrivateVioce.Text =  "私聊";
                headImage.PrivateVioce.ForeColor = Color.White;
                headImage.PrivateVioce.BackColor = Color.FromArgb(0, 160, 233);
                headImage.PrivateVioce.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                headImage.PrivateVioce.FlatStyle = FlatStyle.Flat;
                headImage.PrivateVioce.Parent = headImage.PnlHead;
                headImage.PrivateVioce.Visible = false;
                headImage.PrivateVioce.Tag = headImage;
                headImage.PrivateVioce.Click += new EventHandler(PrivateVioce_Click);
                //存储用户ID
                headImage.UserId = user.UserId;
                //存储AnyChatId
                headImage.AnyChatId = user.AnyChatId;

                // Spacing stays at 42 so that AddUserHeadImage, which computes count times 42,
                // places the next row directly below.
                top += 42;

                _userHeadImageList.Add(headImage);
            }
            
        }

        
    }
}
