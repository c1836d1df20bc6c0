/*
 * Manages the classroom form's courseware, whiteboard and incoming control messages. Download
 * callbacks fill _userState.CoursewareImageList and then choose the courseware page shown on
 * pnlPPT; when the teacher's view changes, the teacher broadcasts it through ZalreVia. Message
 * handlers deserialize a JSON packet and update shared _userState fields (speaking students,
 * high-bitrate request lists, video settings, the courseware list) before adjusting buttons.
 * ShowChat/HideChat and ShowMember/HideMember switch the right-hand tab by re-parenting controls.
 * InitAttribute must run before InitWhiteBoard, because the whiteboard reads the role and room
 * that InitAttribute stores.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections.Generic;
using LanriLor.Properties;
using LanriLor.Utility;
using LanriLor.Model;
using LanriLor.WebReference;
using System.Net.Sockets;
using OMCS.Passive;
using OMCS.Passive.WhiteBoard;
using Newtonsoft.Json;
using ESBasic;


namespace LanriLor.UI.Common
{
    public partial class FrmClassroom : Form
    {
        /// <summary>
        /// Records the location, size and parent of twelve labels and panels in a new dictionary
        /// keyed by control, capturing the starting layout. Dictionary.Add throws on duplicate or
        /// null keys, so each control may appear only once, and _pnlRemoteHead must already be
        /// assigned by InitAttribute.
        /// </summary>
        private void GetSourceLayout()
        {
            Control[] controlList = new Control[] { lbLocalHead, pnlLocalHead, lbLocalDesk, pnlLocalDesk,
                                            lbRemoteHead, _pnlRemoteHead, lbRemoteDesk, pnlRemoteDesk, lbWhiteBoard, pnlWhiteBoard, lbPPT, pnlPPT };
            _controlSourceLayoutList = new Dictionary<Control, ControlLayout>();
            foreach (Control con in controlList)
            {
                // ControlLayout is a struct created without new, so all three fields must be
                // assigned before it is added, or the compiler rejects the use.
                ControlLayout controlLayout;
                controlLayout.Point = con.Location;
                controlLayout.Size = con.Size;
                controlLayout.Parent = con.Parent;
                _controlSourceLayoutList.Add(con, controlLayout);
            }
        }

        /// <summary>
        /// Broadcasts the synchronized courseware id and page index to every room member under the
        /// SwitchCoursewareImage code. It dereferences SynchronousCoursewareImage, so callers set
        /// that first.
        /// </summary>
        private void SendCoursewareImageData()
        {
            JSONPPT sendPacket = new JSONPPT();
            sendPacket.Code = CODE.SwitchCoursewareImage;
            sendPacket.Nickname = _localUser.Nickname;
            sendPacket.CanPPT = true;
            sendPacket.CoursewareId = _userState.SynchronousCoursewareImage.CoursewareId;
            sendPacket.CoursewareImageIndex = _userState.SynchronousCoursewareImageIndex;
            ZalreVia.SendTextMessageToAll(sendPacket.GetJson());
        }

        /// <summary>
        /// Returns whichever courseware the dictionary enumerates first, or null when the list is
        /// empty. Dictionary makes no ordering promise, so this is not necessarily the lowest id.
        /// </summary>
        private CoursewareImage GetFirstCourseware()
        {
            foreach (CoursewareImage image in _userState.CoursewareImageList.Values)
            {
                return image;
            }

            return null;
        }

        /// <summary>
        /// Callback for a single courseware download started by DownloadCourseware. Invoke runs the
        /// body on the form's thread, which owns the buttons and panel it changes.
        /// </summary>
        private void DownloadSingleCoursewareEnd(DownloadSingleCoursewareImageResult result)
        {
            Method method = new Method(() =>
            {
                if (!result.Success)
                {
                    // On failure the buttons come back only if some courseware already exists;
                    // otherwise they stay hidden, as DownloadCourseware left them.
                    if (_userState.CoursewareImageList.Count > 0)
                    {
                        btnPushBoard.Visible = _userState.CanControl;
                        btnChooseCourseware.Visible = _userState.CanControl || !_userState.IsSynchronous;
                    }
                }
                else
                {
                    // Dictionary.Add throws if this courseware id is already in the list, so a
                    // second download of the same id fails at this step.
                    _userState.CoursewareImageList.Add(result.CoursewareImage.CoursewareId, result.CoursewareImage);
                    _userState.CanPPT = true;
                    btnChooseCourseware.Visible = _userState.CanControl || !_userState.IsSynchronous;

                    //主讲老师点击上传课件后，立刻打开并展示课件
                    if (!_userState.IsSynchronous && _userState.CoursewareImageList.Count == 1)
                    {
                        // A count of 1 means this is the only courseware, so it becomes both the
                        // synchronized view and the user's own view at page 0. For example, with a
                        // first upload of 3 pages, page 0 is shown and the next button appears
                        // because 3 > 1.
                        _userState.SynchronousCoursewareImage = GetFirstCourseware();
                        _userState.SynchronousCoursewareImageIndex = 0;
                        _userState.OwnCoursewareImage = _userState.SynchronousCoursewareImage;
                        _userState.OwnCoursewareImageIndex = 0;

                        pnlPPT.BackgroundImage = Image.FromFile(_userState.OwnCoursewareImage.ImageFilePathList[0]);

                        btnNextPPT.Visible = _userState.OwnCoursewareImage.ImageFilePathList.Count > 1;
                        SetPPTOperator(true);
                    }
                }
            });

            // Invoke blocks the calling thread until the UI thread has run the body.
            this.Invoke(method);
        }

        /// <summary>
        /// Requires a non-empty courseware list, because GetFirstCourseware returns null otherwise
        /// and the PageCount read would throw. It sets only the synchronized view, not
        /// OwnCoursewareImage.
        /// </summary>
        private void DisplayFirstCourseware()
        {
            _userState.SynchronousCoursewareImage = GetFirstCourseware();
            if (_userState.SynchronousCoursewareImage.PageCount > 1)
            {
                btnNextPPT.Visible = true;
            }
            _userState.SynchronousCoursewareImageIndex = 0;
            pnlPPT.BackgroundImage = Image.FromFile(_userState.SynchronousCoursewareImage.ImageFilePathList[0]);
            SetPPTOperator(true);

            btnPushBoard.Visible = true;
        }

        /// <summary>
        /// On failure the list is reset to an empty dictionary, not left null, so later Count
        /// checks read zero. On success the downloaded dictionary replaces the list wholesale.
        /// </summary>
        private void DownloadAllCoursewareEnd(DownloadAllCoursewareImageResult result)
        {
            if (!result.Success)
            {
                MessageBox.Show(result.ErrorPrompt);

                _userState.CoursewareImageList = new Dictionary<int, CoursewareImage>();
                return;
            }

            Method method = new Method(() =>
            {
                bool bExistCourseware = result.CoursewareImageList.Count > 0;
                _userState.CoursewareImageList = result.CoursewareImageList;
                if (bExistCourseware)
                {
                    _userState.CanPPT = true;

                    //主讲老师取到课件列表后，自动打开和展示
                    if (_userState.Administrative)
                    {
                        DisplayFirstCourseware();
                        SendCoursewareImageData();
                    }
                    //学生端向主讲老师请求当前课件图片.
                    else
                    {
                        if (_teacherAndStudentUser != null)
                        {
                            JSONPacket jsonPacket = new JSONPacket();
                            jsonPacket.Code = CODE.EnquireCoursewareImage;
                            jsonPacket.Nickname = _localUser.Nickname;

                            // The enquiry goes only to the teacher's AnyChatId, not to the whole
                            // room.
                            ZalreVia.SendTextMessage(_teacherAndStudentUser.Teacher.AnyChatId, jsonPacket.GetJson());
                        }
                    }
                }

                // The prompt and progress bar are hidden whether or not any courseware arrived.
                lbDownPrompt.Visible = false;
                progressBar.Visible = false;

                btnChooseCourseware.Visible = _userState.Administrative;
            });

            this.Invoke(method);
        }

        /// <summary>
        /// Same pattern as the courseware callback: a failure leaves an empty video dictionary, and
        /// a success stores result.VideoList.
        /// </summary>
        private void DownloadAllVideoEnd(DownloadAllVideoResult result)
        {
            if (!result.Success)
            {
                MessageBox.Show(result.ErrorPrompt);

                _userState.CoursewareVideoList = new Dictionary<int, CoursewareVideo>();
                return;
            }

            Method method = new Method(() =>
            {
                bool bExistVideo = result.VideoList.Count > 0;
                _userState.CoursewareVideoList = result.VideoList;
                if (bExistVideo)
                {
                    if (!_userState.Administrative && _teacherAndStudentUser != null)
                    {
                        JSONPacket jsonPacket = new JSONPacket();
                        jsonPacket.Code = CODE.EnquireCoursewareVideo;
                        jsonPacket.Nickname = _localUser.Nickname;
                    }
                }
            });

            this.Invoke(method);
        }

        /// <summary>
        /// When raised off the UI thread, it re-posts itself with BeginInvoke and returns. The
        /// re-entered call then reports any result other than Success by name.
        /// </summary>
        private void whiteBoardConnector1_ConnectEnded(ConnectResult result)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ESBasic.CbGeneric<ConnectResult>(whiteBoardConnector1_ConnectEnded), new object[] { result });
                return;
            }
            if (result != ConnectResult.Success)
            {
                MessageBox.Show("连接失败!" + result.ToString());
            }
        }

        /// <summary>
        /// Moves the chat box, input box and send button onto pnlRight at fixed positions. It uses
        /// the same tab colour as ShowMember and slides panel1 under the chat tab button.
        /// </summary>
        private void ShowChat()
        {
            tbChatBox.Left = 35;
            tbChatBox.Top = 326;
            tbChatBox.Parent = pnlRight;
            tbInputBox.Left = 35;
            tbInputBox.Top = 828;
            tbInputBox.Parent = pnlRight;
            btnSendChat.Left = 244;
            btnSendChat.Top = 905;
            btnSendChat.Parent = pnlRight;

            btnChat.ForeColor = Color.FromArgb(0, 160, 233);
            panel1.Left = btnChat.Left;
        }
        /// <summary>
        /// Only the parents change here, so ShowChat must set positions again each time it runs.
        /// </summary>
        private void HideChat()
        {
            tbChatBox.Parent = tabChat;
            tbInputBox.Parent = tabChat;
            btnSendChat.Parent = tabChat;
            btnChat.ForeColor = Color.FromArgb(149, 149, 149);
        }

        /// <summary>
        /// Moves the member controls onto pnlRight and marks the member tab. The tooltip texts are
        /// set on every call; SetToolTip replaces any existing text for each control.
        /// </summary>
        private void ShowMember()
        {
            pnlUserHeadImage.Left = 35;
            pnlUserHeadImage.Top = 326;
            pnlUserHeadImage.Parent = pnlRight;

            btnPrivateVoice.Left = 28;
            btnPrivateVoice.Top = 917;
            btnPrivateVoice.Parent = pnlRight;

            btnAnswerQuestion.Left = 168;
            btnAnswerQuestion.Top = 917;
            btnAnswerQuestion.Parent = pnlRight;

            btnControlMane.Left = 28;
            btnControlMane.Top = 871;
            btnControlMane.Parent = pnlRight;

            btnMember.ForeColor = Color.FromArgb(0, 160, 233);
            panel1.Left = btnMember.Left;

            #region 将按钮名称添加为tip

            //设置tip属性，
            toolTip.ShowAlways = true;
            toolTip.SetToolTip(btnPhotograph, "截屏");
            toolTip.SetToolTip(btnscreencap, "课程录制");
            toolTip.SetToolTip(btnChooseCourseware, "选择课件");
            toolTip.SetToolTip(btnPushBoard, "插入白板");
            toolTip.SetToolTip(btnDeletePic, "删除选中图片");
            toolTip.SetToolTip(btnChooseFolder, "选择照片文件夹");
            toolTip.SetToolTip(btnCancelRaiseHands, "全部取消举手");
            toolTip.SetToolTip(btnAnswerModel, "答题模式下，您接下来的操作学生端将不再同步，结束答题后，学生端会重新获得同步。");
            toolTip.SetToolTip(lbHelp, "帮助");
            #endregion
        }
        /// <summary>
        /// Parks the member controls back in pnlVideoControl and greys the tab with the same colour
        /// HideChat uses.
        /// </summary>
        private void HideMember()
        {
            pnlUserHeadImage.Parent = pnlVideoControl;
            btnMember.ForeColor = Color.FromArgb(149, 149, 149);
            btnPrivateVoice.Parent = pnlVideoControl;
            btnAnswerQuestion.Parent = pnlVideoControl;
            btnControlMane.Parent = pnlVideoControl;
        }

        /// <summary>
        /// Stores the user's identity and derives rights from the user type. Teacher sets
        /// Administrative, CanControl and CanResponse together; Visitor only sets IsVisitor. For a
        /// Student, all four are false, so the synchronous and apply buttons show while the
        /// teacher-only buttons stay hidden.
        /// </summary>
        private void InitAttribute(Int32 userId, String nickname, UserType userType, LanriLor.Model.TeacherCourse teacherCourse, ConfigUtility.ConfigData configData)
        {
            _localUser.UserId = userId;
            _localUser.Nickname = nickname;
            _localUser.UserType = userType;
            _teacherCourse = teacherCourse;

            _userState.Administrative = userType == UserType.Teacher;
            _userState.CanControl = _userState.Administrative;
            _userState.CanResponse = _userState.Administrative;
            // The local desk label and panel start as the main view.
            _userState.MainLabel = lbLocalDesk;
            _userState.MainPanel = pnlLocalDesk;
            _userState.EnterTime = DateTime.Now;
            _userState.IsVisitor = userType == UserType.Visitor;

            //第一个学生头像
            _pnlRemoteHead = pnlFirstRemoteHead;

            ANYCHATAPI.SystemSetting.PreInitD3D(_pnlRemoteHead);
            // RemoteControl is a struct; every field is assigned before it is stored under the
            // first remote head panel.
            RemoteControl remoteControl;
            remoteControl.HeadVideo = pnlFirstRemoteHead;
            remoteControl.NicknameDis = lbNicknameDis;
            remoteControl.OpenSpeak = lbOpenSpeak;
            remoteControl.OpenVideo = lbOpenVideo;
            remoteControl.Operator = lbOperator;
            remoteControl.RaiseHands = lbRaiseHands;
            _allRemoteUserControl = new Dictionary<Panel, RemoteControl>();
            _allRemoteUserControl.Add(pnlFirstRemoteHead, remoteControl);

            _configData = configData;

            btnSynchronous.Visible = !_userState.Administrative;
            btnNotSynchronous.Visible = !_userState.Administrative;

            //老师不能申请举手和发言
            btnApplySpeak.Visible = !_userState.Administrative;
            btnApplyHost.Visible = !_userState.Administrative;

            btnVideoBrowse.Visible = _userState.Administrative;
            btnClassIsOver.Visible = _userState.Administrative;
            btnSharingMouse.Visible = _userState.Administrative;
            btnChooseVideoQuality.Visible = _userState.Administrative;
            btnPrivateVoice.Visible = _userState.Administrative;
            btnAnswerQuestion.Visible = _userState.Administrative;
            lbPatrol.Visible = _userState.Administrative;
            btnAnswerModel.Visible = _userState.Administrative;

            lbLocalName.Text = nickname;

            // The download prompt takes the push-board button's position on pnlLeft, and the
            // progress bar sits 70 pixels to its right.
            lbDownPrompt.Left = btnPushBoard.Left;
            lbDownPrompt.Top = btnPushBoard.Top;
            lbDownPrompt.Parent = pnlLeft;

            lbCourseName.Text = _teacherCourse.Name;
            pbTeacherCourse.Image = _teacherCourse.CourseImage;

            progressBar.Left = btnPushBoard.Left + 70;
            progressBar.Top = btnPushBoard.Top;
            progressBar.Parent = pnlLeft;

            folderBrowserDialog.SelectedPath = Application.StartupPath + "\\PhotographImage";
            this.Text = _teacherCourse.Name;
        }

        /// <summary>
        /// The teacher joins as whiteboard manager and everyone else as watch-only. The
        /// ConnectEnded handler is attached before BeginConnect, so the result is not missed, and
        /// the room id string names the whiteboard room.
        /// </summary>
        public void InitWhiteBoard()
        {
            whiteBoardConnector1.IsManager = _userState.Administrative;
            whiteBoardConnector1.WatchingOnly = !_userState.Administrative;
            whiteBoardConnector1.ConnectEnded += new CbGeneric<ConnectResult>(whiteBoardConnector1_ConnectEnded);
            whiteBoardConnector1.BeginConnect(_teacherCourse.RoomId.ToString());
            CustomToolbar.InitToolbar(whiteBoardConnector1);
            whiteBoardConnector1.Canvas.MouseDoubleClick += new MouseEventHandler(Canvas_MouseDoubleClick);
        }

        /// <summary>
        /// Double-click on the canvas is refused during patrol with a timed notice. It is also
        /// refused for visitor operators and for users without response rights. Otherwise it passes
        /// the whiteboard panel and label to IsEnquireStete and zooms the whiteboard.
        /// </summary>
        private void Canvas_MouseDoubleClick(object sender, MouseEventArgs e)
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
            IsEnquireStete(pnlWhiteBoard, lbWhiteBoard, false);
            CustomToolbar.WhiteBoardZoom();
        }

        /// <summary>
        /// Hides the prompt and the choose button while the download runs;
        /// DownloadSingleCoursewareEnd brings the button back. No progress bar is passed to the
        /// downloader.
        /// </summary>
        private void DownloadCourseware(string jsonString)
        {
            lbDownPrompt.Visible = false;
            btnChooseCourseware.Visible = false;
            JSONDownload jsonPacket = JsonConvert.DeserializeAnonymousType(jsonString, new JSONDownload());
            UtilLectureFile utilLectureFile = new UtilLectureFile();
            utilLectureFile.GetCoursewareAndImageById(jsonPacket.CoursewareId, (ProgressBar)null, new UtilLectureFile.DownloadSingleCoursewareEnd(DownloadSingleCoursewareEnd));
        }

        /// <summary>
        /// 开始学生发言
        /// </summary>
        /// <param name="jsonString">包含发言学生anychatid的消息</param>
        private void StartStudentSpeak(string jsonString)
        {
            JSONSRemote jsonPacket = JsonConvert.DeserializeAnonymousType(jsonString, new JSONSRemote());
            // A packet naming this user only switches the local apply button to its speaking state
            // and returns. Audio is handled only for other students.
            if (jsonPacket.RemoteAnyChatId == _localUser.AnyChatId)
            {
                btnApplySpeak.ForeColor = Color.FromArgb(149, 149, 149);
                btnApplySpeak.BackgroundImage = Resources.Video_CancelRaiseHands;
                btnApplySpeak.Text = "发言中...";
                return;
            }
            if (!_userState.CanResponse)
            {
                return;
            }
            // SpeakStudentList makes the start idempotent: a repeated start message for the same
            // id does not open the audio a second time.
            if (!_teacherAndStudentUser.SpeakStudentList.Contains(jsonPacket.RemoteAnyChatId))
            {
                ZalreVia.StartAudio(jsonPacket.RemoteAnyChatId);
                _teacherAndStudentUser.SpeakStudentList.Add(jsonPacket.RemoteAnyChatId);
            }
        }

        /// <summary>
        /// 取消学生发言
        /// </summary>
        private void StopStudentSpeak(string jsonString)
        {
            // Users without response rights still reset their own button, but return before
            // handling audio for other students.
            JSONSRemote jsonPacket = JsonConvert.DeserializeAnonymousType(jsonString, new JSONSRemote());
            if (jsonPacket.RemoteAnyChatId == _localUser.AnyChatId)
            {
                btnApplySpeak.ForeColor = Color.FromArgb(0, 160, 233);
                btnApplySpeak.BackgroundImage = Resources.Video_RaiseHands;
                btnApplySpeak.Text = "申请发言";
                return;
            }
            if (!_userState.CanResponse)
            {
                return;
            }

            // Only ids that were started are ended, so a duplicate stop message changes nothing.
            if (_teacherAndStudentUser.SpeakStudentList.Contains(jsonPacket.RemoteAnyChatId))
            {
                ZalreVia.EndAudio(jsonPacket.RemoteAnyChatId);
                _teacherAndStudentUser.SpeakStudentList.Remove(jsonPacket.RemoteAnyChatId);
            }
        }

        /// <summary>
        /// 学生端切换视频分辨率
        /// </summary>
        /// <param name="jsonString"></param>
        private void SwitchBitRate(string jsonString)
        {
            if (!_userState.CanResponse)
            {
                return;
            }
            JSONBitRate jsonPacket = JsonConvert.DeserializeAnonymousType(jsonString, new JSONBitRate());
            List<int> anyChatIdList;
            CODE curCode;
            // On the teacher side, TeacherHead selects the head list and any other type selects
            // the desk list. On the student side, StudentHead plays that role.
            if (_userState.Administrative)
            {
                anyChatIdList = jsonPacket.VideoType == VideoType.TeacherHead ? _userState.RequestHeadHighBitRateList :
                     _userState.RequestDeskHighBitRateList;
                curCode = jsonPacket.VideoType == VideoType.TeacherHead ? CODE.SwitchTeacherHeadVideoBitRate :
                    CODE.SwitchTeacherDeskVideoBitRate;
            }
            else
            {
                anyChatIdList = jsonPacket.VideoType == VideoType.StudentHead ? _userState.RequestHeadHighBitRateList :
                    _userState.RequestDeskHighBitRateList;
                curCode = jsonPacket.VideoType == VideoType.StudentHead ? CODE.SwitchStudentHeadVideoBitRate :
                    CODE.SwitchStudentDeskVideoBitRate;
            }

            // The lists reference-count high-bitrate requests, and the stream switches only on the
            // first request and the last cancel. Example: students 5 then 7 request high: 5 makes
            // the count 1 and switches up, while 7 makes it 2 and returns. Cancels: 5 leaves 1 and
            // returns; 7 leaves 0 and switches down.
            if (jsonPacket.HeightBitRate)
            {
                if (anyChatIdList.Contains(jsonPacket.RemoteAnyChatId))
                {
                    return;//已有学生请求清晰视频 则不再切换
                }
                anyChatIdList.Add(jsonPacket.RemoteAnyChatId);
                if (anyChatIdList.Count > 1)
                {
                    return;//已有学生请求清晰视频 则不再切换
                }
            }
            else//取消请求高清视频
            {
                if (!anyChatIdList.Contains(jsonPacket.RemoteAnyChatId))
                {
                    return;//本来就未申请高清视频 则不再切换
                }
                anyChatIdList.Remove(jsonPacket.RemoteAnyChatId);
                if (anyChatIdList.Count > 0)
                {
                    return;//则不再切换
                }
            }
            //同步状态下，同步操作不执行此操作
            if (_userState.SynchronousOperator != curCode)
            {
                ZalreVia.SwitchVideo(jsonPacket.VideoType, jsonPacket.HeightBitRate);
            }
        }


        /// <summary>
        /// Ignores a packet whose quality matches the current one. Otherwise it copies the preset's
        /// resolutions, bitrates and frame rates into _configData and restarts local video so the
        /// new values take effect. It then shows a timed notice naming the teacher and the quality.
        /// </summary>
        private void SwitchVideoSet(string jsonString)
        {
            JSONVideoSet jsonPacket = JsonConvert.DeserializeAnonymousType(jsonString, new JSONVideoSet());
            if (jsonPacket.VideoQuality == _configData.VideoQuality)
            {
                return;
            }
            ConfigUtility.ConfigData temp = ConfigUtility.GetVideoSetByQuality(jsonPacket.VideoQuality);
            _configData.HeadResolution = temp.HeadResolution;
            _configData.DeskResolution = temp.DeskResolution;
            _configData.HighBitrate = temp.HighBitrate;
            _configData.LowBitrate = temp.LowBitrate;
            _configData.HeadFps = temp.HeadFps;
            _configData.DeskFps = temp.DeskFps;
            _configData.VideoQuality = jsonPacket.VideoQuality;
            // The local video is ended before it starts again with the updated _configData.
            EndLocalVideo();
            ZalreVia.StartLocalVideo(pnlLocalHead, pnlLocalDesk, _configData, false, _localUser.AnyChatId);
            string videoQualityName = ConfigUtility.GetVideoQualityName(jsonPacket.VideoQuality);
            PubUtility.MessageBoxTimeoutA(IntPtr.Zero, string.Format("{0}已经将视频切换为{1}模式", lbTeacherName.Text, videoQualityName), "提示", 0, 0, 2000);
        }

        private void DeleteCourseware(string jsonString)
        {
            // Ids not present locally are skipped, so deleting an unknown or already-deleted
            // courseware does nothing.
            JSONDeleteCourseware jsonPacket = JsonConvert.DeserializeAnonymousType(jsonString, new JSONDeleteCourseware());
            foreach (int coursewareId in jsonPacket.DeleteCoursewareIdList)
            {
                if (_userState.CoursewareImageList.ContainsKey(coursewareId))
                {
                    _userState.CoursewareImageList.Remove(coursewareId);
                }
            }

            //已经没有课件
            if (_userState.CoursewareImageList.Count == 0)
            {
                _userState.CanPPT = false;
                _userState.CoursewareImageList.Clear();
                _userState.SynchronousCoursewareImage = null;
                _userState.OwnCoursewareImage = null;
                pnlPPT.BackgroundImage = Resources.Video_NotPPT;
                _userState.CanPPT = false;
                btnPriorPPT.Visible = false;
                btnNextPPT.Visible = false;

                btnPushBoard.Visible = false;
            }
                //有课件
            else
            {
                //主讲老师
                if (_userState.CanControl)
                {
                    if (CoursewareAlreadyDelete(_userState.SynchronousCoursewareImage))
                    {
                        _userState.SynchronousCoursewareImage = GetFirstCourseware();
                        _userState.SynchronousCoursewareImageIndex = 0;
                        btnPriorPPT.Visible = false;
                        btnNextPPT.Visible = _userState.SynchronousCoursewareImage.PageCount > 1;

                        pnlPPT.BackgroundImage = Image.FromFile(_userState.SynchronousCoursewareImage.ImageFilePathList[0]);

                        SendCoursewareImageData();
                    }
                }
                else if (!_userState.IsSynchronous && CoursewareAlreadyDelete(_userState.OwnCoursewareImage))
                {
                    _userState.OwnCoursewareImage = GetFirstCourseware();
                    _userState.OwnCoursewareImageIndex = 0;
                    btnPriorPPT.Visible = false;
                    btnNextPPT.Visible = _userState.OwnCoursewareImage.PageCount > 1;

                    pnlPPT.BackgroundImage = Image.FromFile(_userState.OwnCoursewareImage.ImageFilePathList[0]);
                }
            }
        }
        /// <summary>
        /// Removes the listed ids the same way DeleteCourseware does. If ChooseCoursewareId
        /// remains, it becomes the synchronized courseware at page 0, and it is drawn only for
        /// synchronized users. Example: list {1,2,3}, delete [2], choose 3: a follower shows
        /// courseware 3, page 0, while an independent user viewing 1 stays on 1.
        /// </summary>
        private void RefreshCourseware(string jsonString)
        {
            JSONRefreshCourseware jsonPacket = JsonConvert.DeserializeAnonymousType(jsonString, new JSONRefreshCourseware());
            foreach (int coursewareId in jsonPacket.DeleteCoursewareIdList)
            {
                if (_userState.CoursewareImageList.ContainsKey(coursewareId))
                {
                    _userState.CoursewareImageList.Remove(coursewareId);
                }
            }

            //已经没有课件
            if (_userState.CoursewareImageList.Count == 0)
            {
                _userState.CanPPT = false;
                _userState.CoursewareImageList.Clear();
                _userState.SynchronousCoursewareImage = null;
                _userState.OwnCoursewareImage = null;
                pnlPPT.BackgroundImage = Resources.Video_NotPPT;
                _userState.CanPPT = false;
                btnPriorPPT.Visible = false;
                btnNextPPT.Visible = false;
                btnPushBoard.Visible = false;
            }
                //有课件
            else
            {
                if (_userState.CoursewareImageList.ContainsKey(jsonPacket.ChooseCoursewareId))
                {
                    _userState.SynchronousCoursewareImage = _userState.CoursewareImageList[jsonPacket.ChooseCoursewareId];
                    _userState.SynchronousCoursewareImageIndex = 0;
                    if (_userState.IsSynchronous)
                    {
                        btnPriorPPT.Visible = false;
                        btnNextPPT.Visible = _userState.SynchronousCoursewareImage.PageCount > 1;
                        pnlPPT.BackgroundImage = Image.FromFile(_userState.SynchronousCoursewareImage.ImageFilePathList[0]);
                    }
                }
                if (!_userState.IsSynchronous && CoursewareAlreadyDelete(_userState.OwnCoursewareImage))
                {
                    _userState.OwnCoursewareImage = GetFirstCourseware();
                    _userState.OwnCoursewareImageIndex = 0;
                    btnPriorPPT.Visible = false;
                    btnNextPPT.Visible = _userState.OwnCoursewareImage.PageCount > 1;
                    pnlPPT.BackgroundImage = Image.FromFile(_userState.OwnCoursewareImage.ImageFilePathList[0]);
                }
            }
        }

        /// <summary>
        /// Captures the video state before any layout change. It then swaps back whichever element
        /// the current synchronized operation had enlarged; any code not listed leaves the layout
        /// alone. Finally it restores the teacher's prior state and repositions the videos from the
        /// captured state.
        /// </summary>
        private void CancelSeeStudentDesk()
        {
            SourceVideoState sourceVideoState = GetSourceVideoState();
            switch (_userState.SynchronousOperator)
            {
                case CODE.EnlargeCoursewareImage:
                    SwitchLocation(lbPPT, pnlPPT);
                    break;
                case CODE.EnlargeWhiteBoard:
                    SwitchLocation(lbWhiteBoard, pnlWhiteBoard);
                    break;
                case CODE.EnlargeStudentHeadVideo:
                    SwitchLocation(lbRemoteHead, _pnlRemoteHead);
                    break;
                case CODE.EnlargeTeacherHeadVideo:
                    SwitchLocation(lbLocalHead, pnlLocalHead);
                    break;
                case CODE.EnlargeTeacherDeskVideo:
                    SwitchLocation(lbLocalDesk, pnlLocalDesk);
                    break;
            }

            RecoveryTeacherPriorState();
            RefreshVideoPos(sourceVideoState);
        }
    }
}
