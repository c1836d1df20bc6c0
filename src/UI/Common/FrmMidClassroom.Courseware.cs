/*
 * Handles the courseware, video-quality, speaking and layout side of the classroom form. Download
 * callbacks arrive through `Invoke` and fill `_userState.CoursewareImageList`, then pick a
 * courseware to show. Incoming JSON messages delete, refresh or switch coursewares, start or stop
 * a student's audio, and change bitrate or video quality, all working on the shared `_userState`.
 * `_userState` keeps two positions: a synchronous courseware and page that the controlling side
 * broadcasts, and an own courseware and page that a non-synchronous student browses alone. The
 * chat and member tabs are shown by moving their controls into `pnlRight` and hidden by moving
 * them back to their tab pages.
 */
namespace LanriLor.UI.Common
{
    using LanriLor.Model;
    using LanriLor.Properties;
    using LanriLor.UI;
    using LanriLor.UI.Student;
    using LanriLor.Utility;
    using LanriLor.WebReference;
    using MyPlayBar;
    using Newtonsoft.Json;
    using OMCS.Passive;
    using OMCS.Passive.WhiteBoard;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public partial class FrmMidClassroom : Form
    {
        /// <summary>
        /// Records the location, size and parent of six label/panel pairs, keyed by control, so
        /// they can be put back later. The dictionary is rebuilt on every call, so a later call
        /// replaces the earlier snapshot. `_pnlRemoteHead` is set in `InitAttribute`; if it is
        /// still null here, `Add` throws on the null key.
        /// </summary>
        private void GetSourceLayout()
        {
            Control[] controlArray = new Control[] {
                this.lbLocalHead, this.pnlLocalHead, this.lbLocalDesk, this.pnlLocalDesk, this.lbRemoteHead, this._pnlRemoteHead, this.lbRemoteDesk, this.pnlRemoteDesk, this.lbWhiteBoard, this.pnlWhiteBoard, this.lbPPT, this.pnlPPT
            };
            this._controlSourceLayoutList = new Dictionary<Control, ControlLayout>();
            foreach (Control control in controlArray)
            {
                // `ControlLayout` is filled field by field without `new`, so every one of its
                // fields must be assigned before `Add` or the code does not compile.
                ControlLayout layout;
                layout.Point = control.Location;
                layout.Size = control.Size;
                layout.Parent = control.Parent;
                this._controlSourceLayoutList.Add(control, layout);
            }
        }

        /// <summary>
        /// Broadcasts the courseware id and page index that every synchronous client should show.
        /// `SynchronousCoursewareImage` must already be set, and each caller here sets it just
        /// before the call.
        /// </summary>
        private void SendCoursewareImageData()
        {
            JSONPPT jsonString = new JSONPPT
            {
                Code = CODE.SwitchCoursewareImage,
                Nickname = this._localUser.Nickname,
                CanPPT = true,
                CoursewareId = this._userState.SynchronousCoursewareImage.CoursewareId,
                CoursewareImageIndex = this._userState.SynchronousCoursewareImageIndex
            };
            ZalreVia.SendTextMessageToAll(jsonString.GetJson());
        }

        /// <summary>
        /// Returns whichever entry the dictionary enumerates first, or null when the list is empty.
        /// Callers that use the result without a null check rely on the list holding at least one
        /// courseware.
        /// </summary>
        private LanriLor.Model.CoursewareImage GetFirstCourseware()
        {
            foreach (LanriLor.Model.CoursewareImage image in this._userState.CoursewareImageList.Values)
            {
                return image;
            }
            return null;
        }

        /// <summary>
        /// Download callback for a single courseware. The body runs through `Invoke`, so the form's
        /// controls are touched on the UI thread and the calling thread waits until it finishes.
        /// </summary>
        private void DownloadSingleCoursewareEnd(LanriLor.Model.DownloadSingleCoursewareImageResult result)
        {
            Method method = () =>
            {
                // On failure, the push and choose buttons come back only if some courseware is
                // already loaded; with an empty list they stay hidden.
                if (!result.Success)
                {
                    if (this._userState.CoursewareImageList.Count > 0)
                    {
                        this.btnPushBoard.Visible = this._userState.CanControl;
                        this.btnChooseCourseware.Visible = this._userState.CanControl || !this._userState.IsSynchronous;
                    }
                }
                else
                {
                    // `Add` throws if this courseware id is already in the list.
                    this._userState.CoursewareImageList.Add(result.CoursewareImage.CoursewareId, result.CoursewareImage);
                    this._userState.CanPPT = true;
                    this.btnChooseCourseware.Visible = this._userState.CanControl || !this._userState.IsSynchronous;
                    // Plays only when not synchronous and this is the only courseware after the
                    // add. For example, a Count going from 0 to 1 shows page 0, while a Count of 3
                    // leaves the current display alone.
                    if(!((this._userState.IsSynchronous)||(this._userState.CoursewareImageList.Count>1)))//非同步下，第一个课件插入时直接播放
                    {
                        this._userState.SynchronousCoursewareImage = this.GetFirstCourseware();
                        this._userState.SynchronousCoursewareImageIndex = 0;
                        // Own and synchronous positions both start at page 0 of the same
                        // courseware, so a later switch between modes begins from the same page.
                        this._userState.OwnCoursewareImage = this._userState.SynchronousCoursewareImage;
                        this._userState.OwnCoursewareImageIndex = 0;
                        // `Image.FromFile` throws if the page file is missing and keeps the file
                        // locked while the image is in use.
                        this.pnlPPT.BackgroundImage = Image.FromFile(this._userState.OwnCoursewareImage.ImageFilePathList[0]);
                        // The next-page button is shown only when there is more than one page; a
                        // single-page courseware hides it.
                        this.btnNextPPT.Visible = this._userState.OwnCoursewareImage.ImageFilePathList.Count > 1;
                        this.SetPPTOperator(true);
                    }
                }
            };
            this.Invoke(method);
        }

        /// <summary>
        /// Shows page 0 of the first courseware as the synchronous view. The list must not be
        /// empty, or `PageCount` is read from null; the only caller checks this first.
        /// </summary>
        private void DisplayFirstCourseware()
        {
            this._userState.SynchronousCoursewareImage = this.GetFirstCourseware();
            if (this._userState.SynchronousCoursewareImage.PageCount > 1)
            {
                this.btnNextPPT.Visible = true;
            }
            this._userState.SynchronousCoursewareImageIndex = 0;
            this.pnlPPT.BackgroundImage = Image.FromFile(this._userState.SynchronousCoursewareImage.ImageFilePathList[0]);
            this.SetPPTOperator(true);
            this.btnPushBoard.Visible = true;
        }

        /// <summary>
        /// Completion of the full courseware download. On failure the prompt is shown on the
        /// calling thread and the list is reset to empty, so later `Count` checks see zero instead
        /// of null.
        /// </summary>
        private void DownloadAllCoursewareEnd(LanriLor.Model.DownloadAllCoursewareImageResult result)
        {
            if (!result.Success)
            {
                MessageBox.Show(result.ErrorPrompt);
                this._userState.CoursewareImageList = new Dictionary<int, LanriLor.Model.CoursewareImage>();
            }
            else
            {
                Method method = () =>
                {
                    // Stores the list, and only a non-empty result enables PPT and starts a
                    // display or an enquiry.
                    bool flag = result.CoursewareImageList.Count > 0;
                    this._userState.CoursewareImageList = result.CoursewareImageList;
                    if (flag)
                    {
                        this._userState.CanPPT = true;
                        // The teacher shows the first courseware and broadcasts it. Any other side
                        // asks the teacher directly which courseware is current, and skips this
                        // when `_teacherAndStudentUser` is not yet known.
                        if (this._userState.Administrative)
                        {
                            this.DisplayFirstCourseware();
                            this.SendCoursewareImageData();
                        }
                        else if (this._teacherAndStudentUser != null)
                        {
                            JSONPacket packet = new JSONPacket
                            {
                                Code = CODE.EnquireCoursewareImage,
                                Nickname = this._localUser.Nickname
                            };
                            ZalreVia.SendTextMessage(this._teacherAndStudentUser.Teacher.AnyChatId, packet.GetJson());
                        }
                    }
                    // Whatever the result count, only the administrative side gets the choose
                    // button, and the download prompt and progress bar are hidden once loading
                    // ends.
                    this.btnChooseCourseware.Visible = this._userState.Administrative;
                    this.lbDownPrompt.Visible = false;
                    this.progressBar.Visible = false;
                };
                this.Invoke(method);
            }
        }

        /// <summary>
        /// Completion of the video list download. Failure shows the prompt and resets the list to
        /// empty; success stores the list on the UI thread through `Invoke`.
        /// </summary>
        private void DownloadAllVideoEnd(LanriLor.Model.DownloadAllVideoResult result)
        {
            if (!result.Success)
            {
                MessageBox.Show(result.ErrorPrompt);
                this._userState.CoursewareVideoList = new Dictionary<int, LanriLor.Model.CoursewareVideo>();
            }
            else
            {
                Method method = () =>
                {
                    bool flag = result.VideoList.Count > 0;
                    this._userState.CoursewareVideoList = result.VideoList;
                    if (flag && (!this._userState.Administrative && (this._teacherAndStudentUser != null)))
                    {
                        JSONPacket packet = new JSONPacket
                        {
                            Code = CODE.EnquireCoursewareVideo,
                            Nickname = this._localUser.Nickname
                        };
                    }
                };
                this.Invoke(method);
            }
        }

        /// <summary>
        /// When called off the UI thread it re-posts itself with `BeginInvoke`, which returns
        /// without waiting. Success is silent; any other result shows a message that includes the
        /// result's name.
        /// </summary>
        private void whiteBoardConnector1_ConnectEnded(ConnectResult result)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ESBasic.CbGeneric<ConnectResult>(this.whiteBoardConnector1_ConnectEnded), new object[] { result });
            }
            else if (result != ConnectResult.Succeed)
            {
                MessageBox.Show("连接失败!" + result.ToString());
            }
        }

        /// <summary>
        /// Moves the chat controls from `tabChat` into `pnlRight` at fixed pixel positions. Blue
        /// marks the active tab button, and `panel1` slides under it as the selection marker.
        /// </summary>
        private void ShowChat()
        {
            this.tbChatBox.Left = 8;
            this.tbChatBox.Top = 286;
            this.tbChatBox.Parent = this.pnlRight;
            this.tbInputBox.Left = 8;
            this.tbInputBox.Top = 639;
            this.tbInputBox.Parent = this.pnlRight;
            this.btnSendChat.Left = 159;
            this.btnSendChat.Top = 713;
            this.btnSendChat.Parent = this.pnlRight;
            this.btnChat.ForeColor = Color.FromArgb(0, 160, 233);
            this.panel1.Left = this.btnChat.Left;
        }

        /// <summary>
        /// Returns the chat controls to `tabChat` and greys the chat button. Their positions are
        /// set again by `ShowChat` when they are next shown.
        /// </summary>
        private void HideChat()
        {
            this.tbChatBox.Parent = this.tabChat;
            this.tbInputBox.Parent = this.tabChat;
            this.btnSendChat.Parent = this.tabChat;
            this.btnChat.ForeColor = Color.FromArgb(149, 149, 149);
        }

        /// <summary>
        /// Moves the member list and its buttons into `pnlRight` at fixed positions, in the same
        /// way as `ShowChat`.
        /// </summary>
        private void ShowMember()
        {
            this.pnlUserHeadImage.Left = 8;
            this.pnlUserHeadImage.Top = 286;
            this.pnlUserHeadImage.Parent = this.pnlRight;
            //在班主任端和同学端显示不太一样
            this.btnPrivateVoice.Left = 8;
            this.btnPrivateVoice.Top = 693;
            this.btnPrivateVoice.Parent = this.pnlRight;
            // Each button is brought to the top of `pnlRight`'s z-order so it draws above other
            // children, such as the head-image panel, where they overlap.
            this.btnPrivateVoice.BringToFront();
            this.btnAnswerQuestion.Left = 117;
            this.btnAnswerQuestion.Top = 693;
            this.btnAnswerQuestion.Parent = this.pnlRight;
            this.btnAnswerQuestion.BringToFront();
            this.btnControlMane.Left = 8;
            this.btnControlMane.Top = 649;
            this.btnControlMane.Parent = this.pnlRight;
            this.btnControlMane.BringToFront();
            this.btnMember.ForeColor = Color.FromArgb(0, 160, 233);
            this.panel1.Left = this.btnMember.Left;
            
            #region

            // The tooltips are set each time the member tab opens; `SetToolTip` replaces a
            // control's earlier text, so repeated calls do not stack.
            this.toolTip.ShowAlways = true;
            this.toolTip.SetToolTip(this.btnPhotograph, "截屏");
            this.toolTip.SetToolTip(this.btnscreencap, "课程录制");
            this.toolTip.SetToolTip(this.btnChooseCourseware, "选择课件");
            this.toolTip.SetToolTip(this.btnPushBoard,"插入白板");
            this.toolTip.SetToolTip(this.btnDeletePic, "删除选中图片");
            this.toolTip.SetToolTip(this.btnChooseFolder, "选择照片文件夹");
            this.toolTip.SetToolTip(this.btnCancelRaiseHands, "全部取消举手");
            this.toolTip.SetToolTip(this.btnAnswerModel,"答题模式下，您接下来的操作学生端将不再同步，结束答题后，学生端会重新获得同步。");
            this.toolTip.SetToolTip(this.lbHelp,"帮助");
            
            #endregion
        }

        /// <summary>
        /// Returns the member controls to `tabMember` and greys the member button.
        /// </summary>
        private void HideMember()
        {
            this.pnlUserHeadImage.Parent = this.tabMember;
            this.btnMember.ForeColor = Color.FromArgb(149, 149, 149);
            //在班主任端和同学端显示不完全一样
            this.btnPrivateVoice.Parent = this.tabMember;
            this.btnControlMane.Parent = this.tabMember;
            this.btnAnswerQuestion.Parent = this.tabMember;
        }

        /// <summary>
        /// Sets up the local user and role. A teacher is administrative and can both control and
        /// respond; every other user type starts with all three false.
        /// </summary>
        private void InitAttribute(int userId, string nickname, LanriLor.WebReference.UserType userType, LanriLor.Model.TeacherCourse teacherCourse, LanriLor.Utility.ConfigUtility.ConfigData configData)
        {
            this._localUser.UserId = userId;
            this._localUser.Nickname = nickname;
            this._localUser.UserType = userType;
            this._teacherCourse = teacherCourse;
            this._userState.Administrative = userType == LanriLor.WebReference.UserType.Teacher;
            this._userState.CanControl = this._userState.Administrative;
            this._userState.CanResponse = this._userState.Administrative;
            this._userState.MainLabel = this.lbLocalDesk;
            this._userState.MainPanel = this.pnlLocalDesk;
            this._userState.EnterTime = DateTime.Now;
            this._userState.IsVisitor = userType == LanriLor.WebReference.UserType.Visitor;
            // The first remote head panel becomes the current remote head panel, which
            // `GetSourceLayout` later records.
            this._pnlRemoteHead = this.pnlFirstRemoteHead;
            ANYCHATAPI.SystemSetting.PreInitD3D(this._pnlRemoteHead);
            // `RemoteControl` is a struct filled field by field; the dictionary maps a remote head
            // video panel to its overlay labels. Only the first panel is registered here.
            RemoteControl control;
            control.HeadVideo = this.pnlFirstRemoteHead;
            control.NicknameDis = this.lbNicknameDis;
            control.OpenSpeak = this.lbOpenSpeak;
            control.OpenVideo = this.lbOpenVideo;
            control.Operator = this.lbOperator;
            control.RaiseHands = this.lbRaiseHands;
            this._allRemoteUserControl = new Dictionary<Panel, RemoteControl>();
            this._allRemoteUserControl.Add(this.pnlFirstRemoteHead, control);
            this._configData = configData;
            // Student-only buttons (synchronous toggles, applying to speak or host) and
            // teacher-only buttons are toggled by the same flag, so exactly one of the two groups
            // is visible.
            this.btnSynchronous.Visible = !this._userState.Administrative;
            this.btnNotSynchronous.Visible = !this._userState.Administrative;
            this.btnApplySpeak.Visible = !this._userState.Administrative;
            this.btnApplyHost.Visible = !this._userState.Administrative;
            this.btnVideoBrowse.Visible = this._userState.Administrative;
            this.btnClassIsOver.Visible = this._userState.Administrative;
            this.btnChooseVideoQuality.Visible = this._userState.Administrative;
            this.btnPrivateVoice.Visible = this._userState.Administrative;
            this.btnAnswerQuestion.Visible = this._userState.Administrative;
            this.lbPatrol.Visible = this._userState.Administrative;
            this.btnAnswerModel.Visible = this._userState.Administrative;
            this.btnSharingMouse.Visible = this._userState.Administrative;
            this.lbLocalName.Text = nickname;
            // The download prompt and progress bar are moved into `pnlLeft` beside the push
            // button, with the bar 70 px to its right.
            this.lbDownPrompt.Left = this.btnPushBoard.Left;
            this.lbDownPrompt.Top = this.btnPushBoard.Top + 5;
            this.lbDownPrompt.Parent = this.pnlLeft;
            this.lbCourseName.Text = this._teacherCourse.Name;
            this.pbTeacherCourse.Image = this._teacherCourse.CourseImage;
            this.progressBar.Left = this.btnPushBoard.Left + 70;
            this.progressBar.Top = this.btnPushBoard.Top + 5;
            this.progressBar.Parent = this.pnlLeft;
            this.folderBrowserDialog.SelectedPath = System.Windows.Forms.Application.StartupPath + @"\PhotographImage";
            this.Text = this._teacherCourse.Name;
        }

        /// <summary>
        /// Teacher clients join the whiteboard as manager; everyone else joins watch-only. The
        /// handler is attached before `BeginConnect` so it is in place when the connect result
        /// arrives. Calling this twice attaches the handler twice.
        /// </summary>
        public void InitWhiteBoard()
        {
            this.whiteBoardConnector1.IsManager = this._userState.Administrative;
            this.whiteBoardConnector1.WatchingOnly = !this._userState.Administrative;
            this.whiteBoardConnector1.ConnectEnded += new ESBasic.CbGeneric<ConnectResult>(this.whiteBoardConnector1_ConnectEnded);
            // The room id, as text, names the whiteboard session, so every client in the same room
            // joins the same board.
            this.whiteBoardConnector1.BeginConnect(this._teacherCourse.RoomId.ToString());
            CustomToolbar.InitToolbar(this.whiteBoardConnector1);
        }

        /// <summary>
        /// Starts downloading one courseware named in an incoming message. The choose button stays
        /// hidden until `DownloadSingleCoursewareEnd` decides whether to show it again.
        /// </summary>
        private void DownloadCourseware(string jsonString)
        {
            this.lbDownPrompt.Visible = false;
            this.btnChooseCourseware.Visible = false;
            JSONDownload jsonPacket = new JSONDownload();
            jsonPacket = JsonConvert.DeserializeAnonymousType(jsonString, jsonPacket);
            new UtilLectureFile().GetCoursewareAndImageById(jsonPacket.CoursewareId, null, new UtilLectureFile.DownloadSingleCoursewareEnd(this.DownloadSingleCoursewareEnd));
        }

        /// <summary>
        /// When the message names the local user, only the local apply button changes to its
        /// speaking state. Otherwise a side with `CanResponse` starts that student's audio, and
        /// `_teacherAndStudentUser` must then be set.
        /// </summary>
        private void StartStudentSpeak(string jsonString)
        {
            JSONSRemote jsonPacket = new JSONSRemote();
            jsonPacket = JsonConvert.DeserializeAnonymousType(jsonString, jsonPacket);
            if (jsonPacket.RemoteAnyChatId == this._localUser.AnyChatId)
            {
                this.btnApplySpeak.ForeColor = Color.FromArgb(149, 149, 149);
                this.btnApplySpeak.Image = global::LanriLor.Properties.Resources.Video_MidCancelRaiseHands;
                this.btnApplySpeak.Text = "发言中...";
            }
            else if (this._userState.CanResponse)
            {
                // The list check means a repeated start message for the same student neither
                // starts audio again nor adds a duplicate entry.
                if (!this._teacherAndStudentUser.SpeakStudentList.Contains(jsonPacket.RemoteAnyChatId))
                {
                    ZalreVia.StartAudio(jsonPacket.RemoteAnyChatId);
                    this._teacherAndStudentUser.SpeakStudentList.Add(jsonPacket.RemoteAnyChatId);
                }
            }
        }

        private void StopStudentSpeak(string jsonString)
        {
            // The local button reset always runs; ending another student's audio runs only when
            // this side can respond.
            {
                JSONSRemote jsonPacket = new JSONSRemote();
                jsonPacket = JsonConvert.DeserializeAnonymousType(jsonString, jsonPacket);
                // Restores the apply button to its idle text, image and blue colour.
                if (jsonPacket.RemoteAnyChatId == this._localUser.AnyChatId)
                {
                    this.btnApplySpeak.ForeColor = Color.FromArgb(0, 160, 233);
                    this.btnApplySpeak.Image = global::LanriLor.Properties.Resources.Video_MidRaiseHands;
                    this.btnApplySpeak.Text = "申请发言";
                }
                else if (this._userState.CanResponse && this._teacherAndStudentUser.SpeakStudentList.Contains(jsonPacket.RemoteAnyChatId))
                {
                    ZalreVia.EndAudio(jsonPacket.RemoteAnyChatId);
                    this._teacherAndStudentUser.SpeakStudentList.Remove(jsonPacket.RemoteAnyChatId);
                }
            }
        }

        /// <summary>
        /// Keeps a count of who wants a video at high bitrate, and switches only when the first
        /// request arrives or the last one is withdrawn. For example, A asks and the list becomes
        /// [A], so it switches to high. B asks and the list becomes [A,B], so nothing happens. A
        /// withdraws and [B] remains, so nothing happens. B withdraws, the list empties, and it
        /// switches to low.
        /// </summary>
        private void SwitchBitRate(string jsonString)
        {
            if (this._userState.CanResponse)
            {
                JSONBitRate jsonPacket = new JSONBitRate();
                jsonPacket = JsonConvert.DeserializeAnonymousType(jsonString, jsonPacket);
                List<int> requestHeadHighBitRateList;
                CODE code;
                // A teacher keys on `TeacherHead` and a student keys on `StudentHead`; any other
                // video type falls to the desk list and the desk enlarge code.
                if (this._userState.Administrative)
                {
                    requestHeadHighBitRateList = (jsonPacket.VideoType == VideoType.TeacherHead) ? this._userState.RequestHeadHighBitRateList : this._userState.RequestDeskHighBitRateList;
                    code = (jsonPacket.VideoType == VideoType.TeacherHead) ? CODE.EnlargeTeacherHeadVideo : CODE.EnlargeTeacherDeskVideo;
                }
                else
                {
                    requestHeadHighBitRateList = (jsonPacket.VideoType == VideoType.StudentHead) ? this._userState.RequestHeadHighBitRateList : this._userState.RequestDeskHighBitRateList;
                    code = (jsonPacket.VideoType == VideoType.StudentHead) ? CODE.EnlargeOwnHeadVideo : CODE.EnlargeOwnDeskVideo;
                }
                if (jsonPacket.HeightBitRate)
                {
                    // A repeated request from the same id returns before being counted twice.
                    if (requestHeadHighBitRateList.Contains(jsonPacket.RemoteAnyChatId))
                    {
                        return;
                    }
                    requestHeadHighBitRateList.Add(jsonPacket.RemoteAnyChatId);
                    if (requestHeadHighBitRateList.Count > 1)
                    {
                        return;
                    }
                }
                else
                {
                    // A withdrawal from an id that never asked is ignored.
                    if (!requestHeadHighBitRateList.Contains(jsonPacket.RemoteAnyChatId))
                    {
                        return;
                    }
                    requestHeadHighBitRateList.Remove(jsonPacket.RemoteAnyChatId);
                    if (requestHeadHighBitRateList.Count > 0)
                    {
                        return;
                    }
                }
                // While this same video is the enlarged synchronous view, the list is still
                // updated, but the bitrate switch call is skipped.
                if (this._userState.SynchronousOperator != code)
                {
                    ZalreVia.SwitchVideo(jsonPacket.VideoType, jsonPacket.HeightBitRate);
                }
            }
        }

        /// <summary>
        /// Applies a video-quality change sent by the teacher. Nothing happens when the quality is
        /// already current, so repeated messages do not restart video.
        /// </summary>
        private void SwitchVideoSet(string jsonString)
        {
            JSONVideoSet jsonPacket = new JSONVideoSet();
            jsonPacket = JsonConvert.DeserializeAnonymousType(jsonString, jsonPacket);
            if (jsonPacket.VideoQuality != this._configData.VideoQuality)
            {
                // The six video settings are copied from the preset for the new quality, and the
                // stored quality is updated last.
                LanriLor.Utility.ConfigUtility.ConfigData data = ConfigUtility.GetVideoSetByQuality(jsonPacket.VideoQuality);
                this._configData.HeadResolution = data.HeadResolution;
                this._configData.DeskResolution = data.DeskResolution;
                this._configData.HighBitrate = data.HighBitrate;
                this._configData.LowBitrate = data.LowBitrate;
                this._configData.HeadFps = data.HeadFps;
                this._configData.DeskFps = data.DeskFps;
                this._configData.VideoQuality = jsonPacket.VideoQuality;
                // The local video is ended before it is started again, so the new resolutions,
                // bitrates and frame rates take effect.
                this.EndLocalVideo();
                ZalreVia.StartLocalVideo(this.pnlLocalHead, this.pnlLocalDesk, this._configData, false, this._localUser.AnyChatId);
                string videoQualityName = ConfigUtility.GetVideoQualityName(jsonPacket.VideoQuality);
                // The notice closes by itself after 2000 ms.
                PubUtility.MessageBoxTimeoutA(IntPtr.Zero, string.Format("{0}已经将视频切换为{1}模式", this.lbTeacherName.Text, videoQualityName), "提示", 0, 0, 2000);
            }
        }

        /// <summary>
        /// Removes the listed coursewares; ids not in the list are skipped.
        /// </summary>
        private void DeleteCourseware(string jsonString)
        {
            JSONDeleteCourseware jsonPacket = new JSONDeleteCourseware();
            jsonPacket = JsonConvert.DeserializeAnonymousType(jsonString, jsonPacket);
            foreach (int coursewareId in jsonPacket.DeleteCoursewareIdList)
            {
                if (this._userState.CoursewareImageList.ContainsKey(coursewareId))
                {
                    this._userState.CoursewareImageList.Remove(coursewareId);
                }
            }
            // With nothing left, the PPT area returns to its no-courseware image, both positions
            // are cleared and every page button is hidden.
            if (this._userState.CoursewareImageList.Count == 0)
            {
                this._userState.CanPPT = false;
                this._userState.CoursewareImageList.Clear();
                this._userState.SynchronousCoursewareImage = null;
                this._userState.OwnCoursewareImage = null;
                this.pnlPPT.BackgroundImage = Resources.Video_NotPPT;
                this._userState.CanPPT = false;
                this.btnPriorPPT.Visible = false;
                this.btnNextPPT.Visible = false;
                this.btnPushBoard.Visible = false;
            }
            else if (this._userState.CanControl)
            {
                if (this.CoursewareAlreadyDelete(this._userState.SynchronousCoursewareImage))
                {
                    this._userState.SynchronousCoursewareImage = this.GetFirstCourseware();
                    this._userState.SynchronousCoursewareImageIndex = 0;
                    this.btnPriorPPT.Visible = false;
                    this.btnNextPPT.Visible = this._userState.SynchronousCoursewareImage.PageCount > 1;
                    this.pnlPPT.BackgroundImage = Image.FromFile(this._userState.SynchronousCoursewareImage.ImageFilePathList[0]);
                    this.SendCoursewareImageData();
                }
            }
            else if (!this._userState.IsSynchronous && this.CoursewareAlreadyDelete(this._userState.OwnCoursewareImage))
            {
                this._userState.OwnCoursewareImage = this.GetFirstCourseware();
                this._userState.OwnCoursewareImageIndex = 0;
                this.btnPriorPPT.Visible = false;
                this.btnNextPPT.Visible = this._userState.OwnCoursewareImage.PageCount > 1;
                this.pnlPPT.BackgroundImage = Image.FromFile(this._userState.OwnCoursewareImage.ImageFilePathList[0]);
            }
        }

        /// <summary>
        /// Applies the same removals as `DeleteCourseware`, then also takes the controller's chosen
        /// courseware as the new synchronous one.
        /// </summary>
        private void RefreshCourseware(string jsonString)
        {
            JSONRefreshCourseware jsonPacket = new JSONRefreshCourseware();
            jsonPacket = JsonConvert.DeserializeAnonymousType(jsonString, jsonPacket);
            foreach (int coursewareId in jsonPacket.DeleteCoursewareIdList)
            {
                if (this._userState.CoursewareImageList.ContainsKey(coursewareId))
                {
                    this._userState.CoursewareImageList.Remove(coursewareId);
                }
            }
            if (this._userState.CoursewareImageList.Count == 0)
            {
                this._userState.CanPPT = false;
                this._userState.CoursewareImageList.Clear();
                this._userState.SynchronousCoursewareImage = null;
                this._userState.OwnCoursewareImage = null;
                this.pnlPPT.BackgroundImage = Resources.Video_NotPPT;
                this._userState.CanPPT = false;
                this.btnPriorPPT.Visible = false;
                this.btnNextPPT.Visible = false;
                this.btnPushBoard.Visible = false;
            }
            else
            {
                // If the chosen id is not in the local list, the synchronous selection is left as
                // it was.
                if (this._userState.CoursewareImageList.ContainsKey(jsonPacket.ChooseCoursewareId))
                {
                    this._userState.SynchronousCoursewareImage = this._userState.CoursewareImageList[jsonPacket.ChooseCoursewareId];
                    this._userState.SynchronousCoursewareImageIndex = 0;
                    // The chosen courseware is shown at page 0 only while synchronous; otherwise
                    // the student's own view is left alone.
                    if (this._userState.IsSynchronous)
                    {
                        this.btnPriorPPT.Visible = false;
                        this.btnNextPPT.Visible = this._userState.SynchronousCoursewareImage.PageCount > 1;
                        this.pnlPPT.BackgroundImage = Image.FromFile(this._userState.SynchronousCoursewareImage.ImageFilePathList[0]);
                    }
                }
                // This runs even after a choice was applied, so a non-synchronous student whose
                // own courseware was removed falls back to the first one left.
                if (!this._userState.IsSynchronous && this.CoursewareAlreadyDelete(this._userState.OwnCoursewareImage))
                {
                    this._userState.OwnCoursewareImage = this.GetFirstCourseware();
                    this._userState.OwnCoursewareImageIndex = 0;
                    this.btnPriorPPT.Visible = false;
                    this.btnNextPPT.Visible = this._userState.OwnCoursewareImage.PageCount > 1;
                    this.pnlPPT.BackgroundImage = Image.FromFile(this._userState.OwnCoursewareImage.ImageFilePathList[0]);
                }
            }
        }

        /// <summary>
        /// Puts back whichever view is currently enlarged, then restores the teacher's earlier
        /// state. The video state is read before any `SwitchLocation` call, so it reflects the
        /// layout before these moves.
        /// </summary>
        private void CancelSeeStudentDesk()
        {
            SourceVideoState sourceVideoState = this.GetSourceVideoState();
            // Only the five listed enlarge codes move a view back; any other operator value skips
            // straight to the restore steps.
            switch (this._userState.SynchronousOperator)
            {
                case CODE.EnlargeCoursewareImage:
                    this.SwitchLocation(this.lbPPT, this.pnlPPT);
                    break;

                case CODE.EnlargeWhiteBoard:
                    this.SwitchLocation(this.lbWhiteBoard, this.pnlWhiteBoard);
                    break;

                case CODE.EnlargeStudentHeadVideo:
                    this.SwitchLocation(this.lbRemoteHead, this._pnlRemoteHead);
                    break;

                case CODE.EnlargeTeacherHeadVideo:
                    this.SwitchLocation(this.lbLocalHead, this.pnlLocalHead);
                    break;

                case CODE.EnlargeTeacherDeskVideo:
                    this.SwitchLocation(this.lbLocalDesk, this.pnlLocalDesk);
                    break;
            }
            this.RecoveryTeacherPriorState();
            this.RefreshVideoPos(sourceVideoState);
        }
    }
}
