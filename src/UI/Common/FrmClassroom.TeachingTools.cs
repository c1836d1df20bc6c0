/*
 * Runs the classroom form's teaching tools. These are timers that watch the local cameras, network
 * quality and the end of the lesson, plus handlers for private voice chat, quizzes, patrol,
 * handing over control, a shared mouse pointer, the microphone, and playing courseware video. Most
 * commands travel to other participants as JSON text through ZalreVia, and the shared pointer goes
 * as a raw byte buffer through AnyChatCoreSDK.TransBufferEx. Handlers keep state in form fields,
 * so order matters. A quiz starts in btnAnswerQuestion_Click_1, and CountResult or
 * questionTimer_Tick ends it. Patrol starts in lbPatrol_Click, advances on each TimerPatrol tick
 * through SwitchNextStudent, and EndSwitchNextStudent resets all of its fields.
 */
#region namespace

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using LanriLor.AnyChat;
using LanriLor.Model;
using LanriLor.Properties;
using LanriLor.UI.Student;
using LanriLor.UI.Teacher;
using LanriLor.Utility;
using LanriLor.WebReference;
using MyPlayBar;
using Newtonsoft.Json;
using OMCS.Passive;
using ANYCHATAPI;
using ESBasic;
using Image = System.Drawing.Image;
using Point = System.Drawing.Point;

#endregion

namespace LanriLor.UI.Common
{
    public partial class FrmClassroom : Form
    {
        #region 创建摄像头窗口

        /// <summary>
        /// Polls the capture devices and compares their names with the configured head and desk
        /// cameras. isHeadCameraChange and isDeskCameraChange work as "currently running" flags. A
        /// camera that reappears is restarted once, and a camera that vanishes gets the lost image
        /// and one broadcast, not one per tick.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // A null result comes back when enumeration fails or finds no device, and then both
            // cameras count as missing.
            var agrs = EnumerateCameras();
            bool headIsExit = false;
            bool deskIsExit = false;
            if (agrs != null)
            {
                for (int i = 0; i < agrs.Length; i++)
                {
                    // A camera matches only if the device name string is exactly the configured
                    // one.
                    if (agrs[i] == _configData.HeadCameras)
                    {
                        headIsExit = true;
                    }
                    if (agrs[i] == _configData.DeskCameras)
                    {
                        deskIsExit = true;
                    }
                }
            }
            if (headIsExit)
            {
                // Restarts only on the change from missing to present, so a camera that stays
                // present is not restarted on every tick.
                if (!isHeadCameraChange)
                {
                    ZalreVia.restartLocalHeadVideo(pnlLocalHead, _configData, _userState.Administrative, _localUser.AnyChatId);
                    isHeadCameraChange = true;
                }
            }
            else
            {
                if (isHeadCameraChange)
                {
                    isHeadCameraChange = false;
                    // A panel narrower than STANDARDWIDTH is in the small layout and gets the
                    // small placeholder; a wider one gets the large image.
                    if (pnlLocalHead.Width < STANDARDWIDTH)
                    {
                        pnlLocalHead.BackgroundImage = Resources.Video_Lose;
                    }
                    else
                    {
                        pnlLocalHead.BackgroundImage = Resources.Video_BigLose;
                    }

                    //摄像头丢失发送到分屏
                    ZalreVia.SendTextMessageToAll(new JSONSRemote { RemoteAnyChatId = _localUser.AnyChatId, Code = CODE.HeadCameraLose, Nickname = _localUser.Nickname }.GetJson());

                }
            }

            if (deskIsExit)
            {
                if (!isDeskCameraChange)
                {
                    // Same edge-triggered restart as the head camera, using the desk panel and its
                    // own flag.
                    ZalreVia.restartLocalDeskVideo(pnlLocalDesk, _configData, _userState.Administrative, _localUser.AnyChatId);
                    isDeskCameraChange = true;
                }
            }
            else
            {
                if (isDeskCameraChange)
                {
                    isDeskCameraChange = false;
                    if (pnlLocalDesk.Width < STANDARDWIDTH)
                    {
                        pnlLocalDesk.BackgroundImage = Resources.Video_Lose;
                    }
                    else
                    {
                        pnlLocalDesk.BackgroundImage = Resources.Video_BigLose;
                    }
                    // Tells every participant that the desk camera is gone, carrying the local
                    // AnyChat id and nickname so the receiver knows whose camera was lost.
                    ZalreVia.SendTextMessageToAll(new JSONSRemote { RemoteAnyChatId = _localUser.AnyChatId, Code = CODE.DeskCameraLose, Nickname = _localUser.Nickname }.GetJson());

                }
            }

        }

        /// <summary>
        /// Uses the SDK's two-call pattern. The first call passes a null buffer only to learn the
        /// device count, and the second fills an array of that many native string pointers. It
        /// returns null when the first call fails or reports zero devices. A slot stays null when
        /// its pointer yields an empty string.
        /// </summary>
        private String[] EnumerateCameras()
        {

            String[] videoArray = null;
            // Starts at -1; the first SDK call overwrites it through the ref argument.
            Int32 videoCount = -1;
            try
            {
                Int32 ret = AnyChatCoreSDK.EnumVideoCapture(null, ref videoCount);
                if (((ret != 0)) || (videoCount == 0))
                    return videoArray;

                IntPtr[] buffer = new IntPtr[videoCount];
                ret = AnyChatCoreSDK.EnumVideoCapture(buffer, ref videoCount);
                // Sized from the count given back by the second call, which is also the bound for
                // the copy loop and the free loop.
                videoArray = new String[videoCount];
                for (int i = 0; i < videoCount; i++)
                {
                    IntPtr p = buffer[i];
                    // Copies the native ANSI string into a managed string, so videoArray stays
                    // usable after the native pointers are freed below.
                    string strPtr = Marshal.PtrToStringAnsi(p);
                    if (!string.IsNullOrEmpty(strPtr))
                    {
                        videoArray[i] = strPtr;
                    }
                }

                if (buffer != null)
                {
                    for (int i = 0; i < videoCount; i++)
                    {
                        // Each pointer is freed only after its string has been copied, and the
                        // slot is zeroed so the array holds no released address.
                        Marshal.FreeHGlobal(buffer[i]);
                        buffer[i] = IntPtr.Zero;
                    }
                }
            }
            catch (Exception exp)
            {
                // On any exception the user sees the message, and the method returns whatever
                // array was built so far, which may be null.
                MessageBox.Show(exp.Message);
            }
            return videoArray;
        }
        #endregion

        #region WIFi计时器
        /// <summary>
        ///  计时检测Wifi信号强弱
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            // Starts at -1 so that, if the query does not write a value, the switch falls to the
            // default case.
            int lvlast = -1;
            // 检测本地网络质量
            AnyChatCoreSDK.QueryUserState(_localUser.AnyChatId, 12, ref lvlast, 4);
            // Levels 4 and 5 share one icon; then 3, 2, 1 and 0 each map to the next icon in
            // order. Any other value, including the untouched -1, hides the indicator.
            switch (lvlast)
            {
                case 4:
                case 5:
                    lbWifi.Image = Resources.FrmClassroom_wifi_1;
                    break;
                case 3:
                    lbWifi.Image = Resources.FrmClassroom_wifi_2;
                    break;
                case 2:
                    lbWifi.Image = Resources.FrmClassroom_wifi_3;
                    break;
                case 1:
                    lbWifi.Image = Resources.FrmClassroom_wifi_4;
                    break;
                case 0:
                    lbWifi.Image = Resources.FrmClassroom_wifi_5;
                    break;

                default:
                    // Nothing in this method sets Visible back to true.
                    lbWifi.Visible = false;
                    break;
            }

        }
        #endregion

        #region 私聊
        /// <summary>
        /// Starts a one-to-one voice chat with the student whose button was clicked; the button's
        /// Tag carries that student's UserHeadImage. It acts only while the button reads "私聊".
        /// Every other remote participant is told to stop their audio, has their audio ended and
        /// their button hidden, and audio from the chosen student is started.
        /// </summary>
        private void PrivateVioce_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            UserHeadImage user = (UserHeadImage)btn.Tag;
            if (btn.Text == "私聊")
            {
                foreach (UserHeadImage item in _userHeadImageList)
                {
                    // Non-short-circuit & is used, so all comparisons always run. Clicking one's
                    // own head image does nothing in either branch.
                    if (!(item.AnyChatId == user.AnyChatId) & !(user.AnyChatId == _localUser.AnyChatId) & !(item.AnyChatId == _localUser.AnyChatId))
                    {
                        JSONSRemote jsonsRemote = new JSONSRemote();
                        jsonsRemote.RemoteAnyChatId = _localUser.AnyChatId;
                        jsonsRemote.Code = CODE.StopUserAudio;
                        jsonsRemote.Nickname = _localUser.Nickname;
                        // The StopUserAudio packet carries the teacher's own AnyChat id, so
                        // receivers know who sent the command.
                        ZalreVia.SendTextMessage(item.AnyChatId, jsonsRemote.GetJson());
                        ZalreVia.EndAudio(item.AnyChatId);
                        item.PrivateVioce.Visible = false;
                    }
                    else if (item.AnyChatId == user.AnyChatId & !(user.AnyChatId == _localUser.AnyChatId))
                    {
                        ZalreVia.StartAudio(user.AnyChatId);
                    }
                }
                // The new text also works as state: a second click on this button no longer
                // matches "私聊", so it does nothing.
                btn.Text = "私聊中";
                btn.BackColor = Color.FromArgb(210, 39, 59);
            }
        }
        /// <summary>
        /// Switches private-voice mode on or off for the whole room, using the button Tag "start"
        /// or "end" as the state. With one head image or fewer, which leaves no remote participant,
        /// the click is ignored.
        /// </summary>
        private void btnPrivateVoice_Click(object sender, EventArgs e)
        {
            if (_userHeadImageList.Count <= 1)
            {
                return;
            }
            Button btn = (Button)sender;
            if ((string)btn.Tag == "start")
            {
                foreach (UserHeadImage item in _userHeadImageList)
                {
                    if (item.AnyChatId != _localUser.AnyChatId)
                    {
                        // Entering the mode only shows each remote participant's private-chat
                        // button; no audio changes until one of them is clicked.
                        item.PrivateVioce.Visible = true;
                    }
                }
                btn.Image = Resources.FrmPrivateVoice_End;
                btn.Text = " 结束私聊";
                btn.ForeColor = Color.FromArgb(0, 160, 233);
                btn.Tag = "end";
            }
            else
            {
                foreach (UserHeadImage item in _userHeadImageList)
                {
                    if (item.AnyChatId != _localUser.AnyChatId)
                    {
                        // Leaving the mode resets each remote button to its idle text and colour
                        // and sends StartUserAudio, so everyone's audio is restored.
                        item.PrivateVioce.Visible = false;
                        item.PrivateVioce.Text = "私聊";
                        item.PrivateVioce.BackColor = Color.FromArgb(0, 160, 233);
                        JSONSRemote jsonsRemote = new JSONSRemote();
                        jsonsRemote.RemoteAnyChatId = _localUser.AnyChatId;
                        jsonsRemote.Code = CODE.StartUserAudio;
                        jsonsRemote.Nickname = _localUser.Nickname;
                        ZalreVia.SendTextMessage(item.AnyChatId, jsonsRemote.GetJson());
                    }
                }
                // Afterwards audio is started locally only for the active student, not for every
                // remote participant.
                ZalreVia.StartAudio(_activeStudentUser.AnyChatId);
                btn.Image = Resources.FrmPrivateVoice_Start;
                btn.Text = "语音私聊";
                btn.ForeColor = Color.FromArgb(160, 160, 160);
                btn.Tag = "start";
            }
        }

        #endregion

        #region 答题
        /// <summary>
        /// Closes a ranking window that is still open, then shows the answer-choosing dialog
        /// modally. The call blocks until the student closes that dialog.
        /// </summary>
        private void StudentAnswerQuestion(JSONAnswer jsonPacket, int fromAnychatId)
        {
            if (_frmRankingPublish != null && !_frmRankingPublish.IsDisposed)
            {
                _frmRankingPublish.Close();
                _frmRankingPublish.Dispose();
            }

            _frmChooseAnswer = new FrmChooseAnswer(jsonPacket, fromAnychatId);
            _frmChooseAnswer.StartPosition = FormStartPosition.CenterScreen;
            _frmChooseAnswer.ShowDialog();
        }

        #endregion

        #region 巡场
        /// <summary>
        /// Works as a three-state toggle. While TimerPatrol runs, a click pauses it. Before patrol
        /// has started, a click runs the charging request and sets up the enlarged desk view. After
        /// a pause, a click skips setup and just resumes the timer.
        /// </summary>
        private void lbPatrol_Click(object sender, EventArgs e)
        {

            if (TimerPatrol.Enabled)
            {
                TimerPatrol.Enabled = false;
                lbPatrol.Image = Resources.FrmClassroom_StartPatrol;
                return;
            }

            if (_isStartPatrol == false)
            {
                // Patrol needs at least one student besides the active one, because it cycles
                // through them.
                if (_notActiveRemoteUserList == null || _notActiveRemoteUserList.Count == 0)
                {
                    PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "当前的学生人数较少，不支持巡场！", "提示", 0, 0, 2000);
                    return;
                }

                this._webRequest.ChooseVideoQuality = this._configData.VideoQuality;
                // Sends the charging request at the Patrol type. SwitchOnRoomState and
                // CancelWebRequest are passed to the request form as its callbacks.
                this._webRequest.ChargingType = LanriLor.WebReference.ChargingType.Patrol;
                FrmWebRequest frm1 = new FrmWebRequest();
                frm1.SetEven(new FrmWebRequest.WebRequestEven(SwitchOnRoomState), new FrmWebRequest.CancelEven(CancelWebRequest));

                DialogResult dialogResult = frm1.ShowDialog();
                // Abort returns silently and No shows the server's error. Any other result, such
                // as OK, falls through and starts patrol.
                switch (dialogResult)
                {
                    case DialogResult.Abort:
                        return;
                    case DialogResult.No:
                        MessageBox.Show(this._webRequest.ErrorPrompt);
                        return;
                }

                // Makes sure the main area shows the whiteboard or PPT before the desk panel is
                // enlarged.
                if (!_userState.MainPanel.Equals(pnlWhiteBoard) && !_userState.MainPanel.Equals(pnlPPT))
                {
                    pnlPPT_MouseDoubleClick(null, null);
                }

                if (pnlRemoteDesk.Width < STANDARDWIDTH)
                {
                    // Saves the current main panel and label, so EndSwitchNextStudent can move
                    // them back when patrol ends.
                    _mainPanel = _userState.MainPanel;
                    _mainLabel = _userState.MainLabel;
                    SwitchLocation(lbRemoteDesk, pnlRemoteDesk);
                    JSONPacket json = new JSONPacket();
                    // Asks the active student to raise their desk video bit rate, now that their
                    // desk fills the large panel.
                    json.Code = CODE.EnlargeStudentDeskBitRate;
                    json.Nickname = _activeStudentUser.Nickname;
                    ZalreVia.SendTextMessage(_activeStudentUser.AnyChatId, json.GetJson());
                }
                _isStartPatrol = true;
                lbStopPatrol.Visible = true;
            }
            // Reached both on first start and on resume from a pause.
            TimerPatrol.Enabled = true;
            lbPatrol.Image = Resources.FrmClassroom_PausePatrol;
            selectCurrentStudentHeadImageControl(_activeStudentUser);
        }

        private void TimerPatrol_Tick(object sender, EventArgs e)
        {
            SwitchNextStudent();
        }

        /// <summary>
        /// Ends patrol only after a charging request at the General type has gone through. Abort or
        /// No leaves patrol running.
        /// </summary>
        private void lbStopPatrol_Click(object sender, EventArgs e)
        {
            this._webRequest.ChooseVideoQuality = this._configData.VideoQuality;
            this._webRequest.ChargingType = LanriLor.WebReference.ChargingType.General;
            FrmWebRequest frm1 = new FrmWebRequest();
            frm1.SetEven(new FrmWebRequest.WebRequestEven(SwitchOnRoomState), new FrmWebRequest.CancelEven(CancelWebRequest));

            DialogResult dialogResult = frm1.ShowDialog();
            switch (dialogResult)
            {
                case DialogResult.Abort:
                    return;
                case DialogResult.No:
                    MessageBox.Show(this._webRequest.ErrorPrompt);
                    return;
            }

            EndSwitchNextStudent();
        }

        /// <summary>
        /// 切换到下一学生
        /// </summary>
        private void SwitchNextStudent()
        {
            if (_notActiveRemoteUserList == null || _notActiveRemoteUserList.Count == 0)
            {
                PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "当前的学生人数较少，结束巡场！", "提示", 0, 0, 2000);
                EndSwitchNextStudent();
                return;
            }

            // An empty list means this is the first tick since EndSwitchNextStudent, which left
            // _currentPatrolIndex at 1. So the previous student is list[0], the active student,
            // and the new one is list[1].
            if (_allRemoteUserList.Count <= 0)
            {
                _allRemoteUserList.Add(_activeStudentUser);
                _allRemoteUserList.AddRange(_notActiveRemoteUserList);
                _lastStudent = _allRemoteUserList[(_currentPatrolIndex - 1)];
                _currentStudent = _allRemoteUserList[_currentPatrolIndex];
            }
            else
            {
                // The list is rebuilt on every tick so students who joined or left are taken into
                // account.
                _allRemoteUserList.Clear();
                _allRemoteUserList.Add(_activeStudentUser);
                _allRemoteUserList.AddRange(_notActiveRemoteUserList);

                if (_allRemoteUserList.Contains(_currentStudent))
                {
                    // If the student on screen is still present, the next one follows them.
                    // Example: C found at 2 gives index 3.
                    _currentPatrolIndex = _allRemoteUserList.IndexOf(_currentStudent) + 1;
                }
                else if (_allRemoteUserList.Contains(_lastStudent))
                {
                    _currentPatrolIndex = _allRemoteUserList.IndexOf(_lastStudent) + 1;
                }
                else
                {
                    // If both the current and previous students have left, the index, already one
                    // past the current student, steps back two. Example: 3 becomes 1.
                    _currentPatrolIndex = _currentPatrolIndex - 2;
                }

                _lastStudent = _currentStudent;
                // Wraps to the start, for example when index 3 is reached in a three-entry list,
                // and also guards against a negative index after the step back.
                if (_currentPatrolIndex >= _allRemoteUserList.Count || _currentPatrolIndex < 0)
                {
                    _currentPatrolIndex = 0;
                }
                _currentStudent = _allRemoteUserList[_currentPatrolIndex];
            }

            // Leaves the index one past the student now shown, which the branches above rely on.
            _currentPatrolIndex++;

            EndLastAndStartCurrentStudent(_lastStudent, _currentStudent);
            selectCurrentStudentHeadImageControl(_currentStudent);

        }

        /// <summary>
        /// 结束巡场
        /// </summary>
        public void EndSwitchNextStudent()
        {
            if (_allRemoteUserList != null && _allRemoteUserList.Count != 0)
            {
                _allRemoteUserList.Clear();
            }
            TimerPatrol.Enabled = false;
            if (_currentStudent != null && _activeStudentUser != null)
            {
                // If a student other than the active one is being shown, their desk video is
                // swapped back for the active student's.
                if (!_currentStudent.Equals(_activeStudentUser))
                {
                    EndLastAndStartCurrentStudent(_currentStudent, _activeStudentUser);
                }
            }
            if (_mainPanel != null)
            {
                SwitchLocation(_mainLabel, _mainPanel);
            }
            // Reset to 1 so the next patrol starts with the active student as list[0] and the next
            // student at list[1].
            _currentPatrolIndex = 1;
            _currentStudent = null;
            _lastStudent = null;
            _mainPanel = null;
            _mainLabel = null;
            _isStartPatrol = false;
            lbStopPatrol.Visible = false;
            lbPatrol.Image = Resources.FrmClassroom_StartPatrol;
            // Stops the blinking highlight and hides its frame, so no head image stays marked.
            TimerSelectHeadImage.Enabled = false;
            if (_pbSelectHeadImage != null)
            {
                _pbSelectHeadImage.Visible = false;
            }
        }

        /// <summary>
        /// Moves the enlarged desk view from one student to another. The outgoing student is asked
        /// to lower their desk bit rate and their desk video is stopped. The incoming student's
        /// desk video starts in pnlRemoteDesk, and only then are they asked to raise their bit
        /// rate.
        /// </summary>
        private void EndLastAndStartCurrentStudent(RemoteUser lastStudent, RemoteUser currentStudent)
        {
            // _json is a shared, reused packet that btnAnswerModel_Click also writes. Code and
            // Nickname are set again before each send.
            if (_json == null)
            {
                _json = new JSONPacket();
            }
            _json.Code = CODE.NarrowStudentDeskBitRate;
            _json.Nickname = lastStudent.Nickname;
            ZalreVia.SendTextMessage(lastStudent.AnyChatId, _json.GetJson());
            EndRemoteVideo(lastStudent, VideoType.StudentDesk);
            // Only for a student whose head video is still on display, either in the displayed
            // list or as the active student: their head video is ended and started again in their
            // own HeadVideo panel.
            if (_displayRemoteUserList.Contains(lastStudent) || lastStudent.Equals(_activeStudentUser))
            {
                EndRemoteVideo(lastStudent, VideoType.StudentHead);
                StartRemoteVideo(lastStudent, VideoType.StudentHead, null, lastStudent.HeadVideo, false);
            }
            StartRemoteVideo(currentStudent, VideoType.StudentDesk, lbRemoteDesk, pnlRemoteDesk, true);
            _json.Code = CODE.EnlargeStudentDeskBitRate;
            _json.Nickname = currentStudent.Nickname;
            ZalreVia.SendTextMessage(currentStudent.AnyChatId, _json.GetJson());
        }

        /// <summary>
        /// Marks the given student's head image with a yellow frame that blinks on
        /// TimerSelectHeadImage. One PictureBox is created on first use and then reused by moving
        /// it into the matching item's PnlHead.
        /// </summary>
        private void selectCurrentStudentHeadImageControl(RemoteUser currentStudent)
        {
            if (_userHeadImageList != null)
            {
                foreach (UserHeadImage item in _userHeadImageList)
                {
                    // The loop stops at the first match. Items before it turn the timer off and
                    // hide the frame. If no item matches, the frame ends up hidden and the timer
                    // stopped.
                    if (item.AnyChatId == currentStudent.AnyChatId)
                    {
                        if (_pbSelectHeadImage == null)
                        {
                            _pbSelectHeadImage = new PictureBox();
                        }
                        _pbSelectHeadImage.BackColor = Color.Yellow;
                        _pbSelectHeadImage.Parent = item.PnlHead;
                        // Two pixels larger on each side and sent behind the image, so only a
                        // border shows. Example: a 60x60 image at (10,10) gets a 64x64 box at
                        // (8,8).
                        _pbSelectHeadImage.Width = item.HeadImage.Width + 4;
                        _pbSelectHeadImage.Height = item.HeadImage.Height + 4;
                        _pbSelectHeadImage.Top = item.HeadImage.Top - 2;
                        _pbSelectHeadImage.Left = item.HeadImage.Left - 2;
                        _pbSelectHeadImage.SendToBack();
                        // Visible is not set here; the timer's toggling makes the frame appear and
                        // disappear.
                        TimerSelectHeadImage.Enabled = true;
                        break;
                    }
                    else
                    {
                        TimerSelectHeadImage.Enabled = false;
                        if (_pbSelectHeadImage != null)
                        {
                            _pbSelectHeadImage.Visible = false;
                        }
                    }

                }
            }
        }

        private void TimerSelectHeadImage_Tick(object sender, EventArgs e)
        {
            // Flips visibility on each tick to make the blink. In this file the timer is enabled
            // only after the box has been created.
            _pbSelectHeadImage.Visible = !_pbSelectHeadImage.Visible;
        }

        #endregion

        #region 教师端统计结果
        /// <summary>
        /// Collects one student's answer, stamped with the current lesson id. When the number of
        /// collected answers equals the number of head images minus the teacher's own, it ends the
        /// quiz early. Example: 4 head images means the result appears on the third answer.
        /// </summary>
        private void CountResult(JSONAnswer jsonPacket)
        {
            jsonPacket.LessonId = _teacherCourse.LessonsId;
            // Every call adds an entry, so repeated answers from one student also count toward the
            // total.
            _answerResult.Add(jsonPacket);
            if (_answerResult.Count != 0 && _answerResult.Count == _userHeadImageList.Count - 1)
            {
                // Stopping and disposing the timer here keeps questionTimer_Tick from showing the
                // results a second time.
                _questionTimer.Enabled = false;
                _questionTimer.Dispose();
                _frmQuestionResult = new FrmQuestionResult(_answerResult, _correctAns);
                _frmQuestionResult.StartPosition = FormStartPosition.CenterScreen;
                _frmQuestionResult.ShowDialog();
                btnAnswerQuestion.Text = "答题器";
                btnAnswerQuestion.ForeColor = Color.FromArgb(160, 160, 160);
            }
        }

        #endregion

        #region 发布统计结果

        /// <summary>
        /// Takes the question type from the last answer in the list. An empty list leaves
        /// TrueorFalse.
        /// </summary>
        private void PublicRanking(JSONPublishResult jsonpacket)
        {
            QuestionType ques = QuestionType.TrueorFalse;
            foreach (JSONAnswer answer in jsonpacket.AnswerList)
            {
                ques = answer.Question.Type;
            }
            _frmRankingPublish = new FrmRankingPublish(jsonpacket, ques);
            _frmRankingPublish.StartPosition = FormStartPosition.CenterScreen;
            _frmRankingPublish.ShowDialog();

        }

        #endregion

        #region 答题器

        /// <summary>
        /// Starts a quiz. It needs at least one participant besides the teacher, and it does
        /// nothing while the button reads "答题中...", which marks a quiz in progress. Results from
        /// the previous quiz are cleared first.
        /// </summary>
        private void btnAnswerQuestion_Click_1(object sender, EventArgs e)
        {
            if (_userHeadImageList.Count <= 1)
            {
                return;
            }
            if (btnAnswerQuestion.Text == "答题中...")
            {
                return;
            }
            _answerResult.Clear();
            _frmQuestion = new FrmQuestion(_localUser.Nickname, _teacherCourse.LessonsId);
            _frmQuestion.StartPosition = FormStartPosition.CenterScreen;
            DialogResult showDialog = _frmQuestion.ShowDialog();

            // The correct answer is read whether or not the dialog returned OK; the timer starts
            // only on OK.
            _correctAns = _frmQuestion.GetAnswer();
            if (showDialog == DialogResult.OK)
            {
                _countDown = _frmQuestion.GetCountDown();
                btnAnswerQuestion.Text = "答题中...";
                btnAnswerQuestion.ForeColor = Color.FromArgb(210, 39, 59);
                _questionTimer = new System.Windows.Forms.Timer();
                // The countdown in seconds plus a 1.5 s grace period for late answers. Example: 30
                // s gives 31500 ms.
                _questionTimer.Interval = _countDown * 1000 + 1500;
                _questionTimer.Enabled = true;
                _questionTimer.Tick += new EventHandler(this.questionTimer_Tick);
                PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "已提交，请等待学生答题完毕", "提示", 0, 0, 2000);
            }
        }

        /// <summary>
        /// Acts as a one-shot deadline: the first tick stops and disposes the timer. Results are
        /// shown only if at least one answer arrived, and the button is reset either way.
        /// </summary>
        private void questionTimer_Tick(object sender, EventArgs e)
        {
            if (_answerResult != null)
            {
                _questionTimer.Enabled = false;
                _questionTimer.Dispose();
                if (_answerResult.Count > 0)
                {
                    _frmQuestionResult = new FrmQuestionResult(_answerResult, _correctAns);
                    _frmQuestionResult.StartPosition = FormStartPosition.CenterScreen;
                    _frmQuestionResult.ShowDialog();
                }
                btnAnswerQuestion.Text = "答题器";
                btnAnswerQuestion.ForeColor = Color.FromArgb(160, 160, 160);
            }
        }
        #endregion

        #region 控制权管理

        /// <summary>
        /// Toggles control between teacher and active student, using the button text as the state.
        /// Visitors are blocked first. Each branch sends the active student the matching
        /// CancelControl or GetControl code.
        /// </summary>
        private void btnControlMane_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator()) return;

            JSONPacket jsonPacket = new JSONPacket();
            if (btnControlMane.Text == "回收控制权")
            {
                // "回收控制权" means control is with the student, so the teacher takes it back and the
                // button switches to the hand-over label.
                SetControl(true);
                btnControlMane.Text = "交出控制权";
                btnControlMane.ForeColor = Color.FromArgb(160, 160, 160);
                btnControlMane.Image = Resources.FrmClassroom_RecyclingControl;
                jsonPacket.Code = CODE.CancelControl;
            }
            else if (btnControlMane.Text == "交出控制权")
            {
                // Handing control over also ends any viewing of the student's desk, resets the
                // sync buttons, and clears the student's operator flag and label.
                SetControl(false);
                if (_userState.IsSeeStudentDesk)
                {
                    CancelSeeStudentDesk();
                }
                btnSynchronous.BackgroundImage = Resources.Video_Synchronization;
                btnNotSynchronous.BackgroundImage = Resources.Video_NotSynchronization;
                btnControlMane.Text = "回收控制权";
                btnControlMane.ForeColor = Color.FromArgb(0, 160, 233);
                btnControlMane.Image = Resources.FrmClassroom_HandoverControl;
                _activeStudentUser.IsOperator = false;
                _activeStudentUser.Operator.Text = string.Empty;
                jsonPacket.Code = CODE.GetControl;
            }
            jsonPacket.Nickname = _localUser.Nickname;
            ZalreVia.SendTextMessage(_activeStudentUser.AnyChatId, jsonPacket.GetJson());
        }

        #endregion

        #region 答题模式

        /// <summary>
        /// Toggles answer mode for the whole room, using the button text as the state, and
        /// broadcasts StartAnswerModel or EndAnswerModel through the shared _json packet.
        /// </summary>
        private void btnAnswerModel_Click(object sender, EventArgs e)
        {
            if (_json == null)
            {
                _json = new JSONPacket();
            }
            if (btnAnswerModel.Text == "答题模式")
            {
                _json.Code = CODE.StartAnswerModel;
                btnAnswerModel.Text = "结束答题";
            }
            else
            {
                _json.Code = CODE.EndAnswerModel;
                btnAnswerModel.Text = "答题模式";
            }
            ZalreVia.SendTextMessageToAll(_json.GetJson());
        }
        #endregion

        #region 帮助
        private void lbHelp_Click(object sender, EventArgs e)
        {
            // A new help form is created on every click.
            _frmHelp = new FrmHelp();
            _frmHelp.showText();
        }
        #endregion

        #region 分享鼠标相关
        /// <summary>
        /// Mirrors the teacher's pointer to everyone. This happens only while PPT is the main
        /// panel, the local user is administrative, sharing is on and no courseware video is
        /// playing. The local pointer picture is drawn 3 px below and to the right of the cursor.
        /// </summary>
        private void pnlPPT_MouseMove(object sender, MouseEventArgs e)
        {
            if (_userState.MainPanel == pnlPPT && _userState.Administrative && _isShare && !isPlaying)
            {
                _mousepic.Visible = true;
                _mousepic.BackColor = Color.Transparent;
                _mousepic.Image = Resources.Common_PicMouse;
                _mousepic.Parent = pnlPPT;
                _mousepic.Location = new Point(e.X + 3, e.Y + 3);
                //鼠标坐标值的byte数组
                // The 16-byte packet is laid out as pointer X, pointer Y, panel width, panel height.
                // Sending the panel size with the point lets a receiver scale the position to its
                // own panel size.
                byte[] mouPointbyte = FrmClassroom.intToBytes(e.X, e.Y);
                //窗口大小的byte数组
                byte[] panelSizebyte = FrmClassroom.intToBytes(this.pnlPPT.Size.Width, pnlPPT.Size.Height);
                //要传输的字节数组
                byte[] tranByte = new byte[16];
                //位置坐标数组放到byte数组里
                mouPointbyte.CopyTo(tranByte, 0);
                //panel的长宽数组放到byte数组里
                panelSizebyte.CopyTo(tranByte, mouPointbyte.Length);
                // Receives the SDK's result through the ref argument, which this method does not
                // inspect.
                int returnValue = 1;

                //向房间内每个人传递鼠标时时位置
                foreach (UserHeadImage item in _userHeadImageList)
                {
                    if (item.AnyChatId != _localUser.AnyChatId)
                    {
                        // Sends the 16-byte packet to each remote participant; the teacher's own
                        // id is skipped.
                        AnyChatCoreSDK.TransBufferEx(item.AnyChatId, tranByte, 16, 1, -1, 0, ref returnValue);
                    }

                }

            }

        }

        //由于位置坐标POINT中的x，y为int型，所以进行位运算转为byte数组。
        public static byte[] intToBytes(int num1, int num2)
        {
            // Packs two ints big-endian into 8 bytes, num1 in bytes 0–3 and num2 in bytes 4–7.
            // Example: num1 = 300 gives 00 00 01 2C.
            byte[] targets = new byte[8];
            for (int i = 0; i < 8; i++)
            {
                if (i < 4)
                {
                    // Subtraction binds tighter than the shift, so this is num1 >> (24 - i*8). For
                    // i = 0..3 that is 24, 16, 8, 0.
                    targets[i] = (byte)((num1 >> 24 - i * 8) & 0xff);
                }
                else
                {
                    // Here the shift count is negative (-8, -16, -24, -32), and C# uses only its
                    // low five bits for an int. That gives 24, 16, 8 and 0, so num2 is also
                    // written most significant byte first.
                    targets[i] = (byte)((num2 >> 24 - i * 8) & 0xff);
                }
            }
            return targets;
        }

        private void btnSharingMouse_Click(object sender, EventArgs e)
        {

            // Flipping off hides the local pointer picture at once; pnlPPT_MouseMove stops sending
            // because it checks _isShare.
            _isShare = !_isShare;
            if (_isShare)
            {
                btnSharingMouse.ForeColor = Color.FromArgb(0, 160, 233);
            }
            else
            {
                btnSharingMouse.ForeColor = Color.FromArgb(149, 149, 149);
                _mousepic.Visible = false;
            }
            int executeRes = 1;
            foreach (UserHeadImage item in _userHeadImageList)
            {
                if (item.AnyChatId != _localUser.AnyChatId)
                {
                    // Either way, each remote participant receives a zero-length buffer with
                    // arguments different from those of the pointer packet.
                    AnyChatCoreSDK.TransBufferEx(item.AnyChatId, null, 0, -1, -1, 0, ref executeRes);
                }

            }

        }

        #endregion

        #region 教师自己打开或者关闭麦克风
        /// <summary>
        /// Toggles the teacher's microphone, using the button text as the state, and broadcasts
        /// TurnOffMic or TurnOnMic with the local AnyChat id. Nothing happens when no one else is
        /// in the room.
        /// </summary>
        private void TurnOffMic_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            if (_userHeadImageList.Count <= 1)
            {
                return;
            }
            if (btn.Text.Equals("关闭麦克风"))
            {
                ZalreVia.SendTextMessageToAll(new JSONSRemote { RemoteAnyChatId = _localUser.AnyChatId, Code = CODE.TurnOffMic, Nickname = _localUser.Nickname }.GetJson());
                btn.Text = "打开麦克风";
                btn.BackColor = Color.FromArgb(0, 160, 233);
                isOpenMic = false;
                //将是否打开麦克风状态用ini文件保存
                iniFile.WriteString("User", "LessonId", _teacherCourse.LessonsId.ToString());
                // bool.ToString writes "True" or "False", the same strings TurnOffMic and
                // TurnOnMic write as literals.
                iniFile.WriteString("User", "IsOpenMic", isOpenMic.ToString());
            }
            else
            {
                ZalreVia.SendTextMessageToAll(new JSONSRemote { RemoteAnyChatId = _localUser.AnyChatId, Code = CODE.TurnOnMic, Nickname = _localUser.Nickname }.GetJson());
                btn.Text = "关闭麦克风";
                btn.BackColor = Color.FromArgb(210, 39, 59);
                isOpenMic = true;
                iniFile.WriteString("User", "LessonId", _teacherCourse.LessonsId.ToString());
                iniFile.WriteString("User", "IsOpenMic", isOpenMic.ToString());
            }

        }

        /// <summary>
        /// 关闭麦克风，同时更改状态用文件存储
        /// </summary>
        /// <param name="fromAnychatId"></param>
        private void TurnOffMic(int fromAnychatId)
        {
            // Ends audio from the sending participant and stores the off state under the current
            // lesson id.
            ZalreVia.EndAudio(fromAnychatId);
            //将状态改为关闭麦克风，状态存在ini文件中
            iniFile.WriteString("User", "LessonId", _teacherCourse.LessonsId.ToString());
            iniFile.WriteString("User", "IsOpenMic", "False");
        }

        private void TurnOnMic(int fromAnychatId)
        {
            // Starts audio from the sending participant and stores the on state under the current
            // lesson id.
            ZalreVia.StartAudio(fromAnychatId);
            //将状态改为打开麦克风，状态存在ini文件中
            iniFile.WriteString("User", "LessonId", _teacherCourse.LessonsId.ToString());
            iniFile.WriteString("User", "IsOpenMic", "True");
        }
        #endregion

        #region 下课前5分钟提示
        /// <summary>
        /// 下课前5分钟提示
        /// </summary>
        public void SetClassOverRemind()
        {
            //每30秒检查一次距离下课的时间
            _classOverRemind = new System.Timers.Timer(30000);
            // Elapsed on a System.Timers.Timer runs on a thread-pool thread, and no
            // SynchronizingObject is set here. So ClassOverRemind does not run on the UI thread.
            _classOverRemind.Elapsed += new ElapsedEventHandler(ClassOverRemind);
            _classOverRemind.AutoReset = true;
            _classOverRemind.Enabled = true;
        }

        /// <summary>
        /// Checks two half-minute windows: between 5 and 5.5 minutes before the end, and between 0
        /// and 0.5 minutes before it. Each window is as wide as the 30 s interval, so a tick
        /// usually lands in each once. Example: EndTime 10:00 and a tick at 9:54:40 gives 5.33
        /// minutes and the five-minute warning.
        /// </summary>
        private void ClassOverRemind(object source, ElapsedEventArgs e)
        {
            var EndCount = (_teacherCourse.EndTime - DateTime.Now);
            // DateTime.Now is read again for each bound, so the two bounds use slightly different
            // times.
            if (EndCount.TotalMinutes >= 5 & (_teacherCourse.EndTime - DateTime.Now).TotalMinutes <= 5.5)
            {
                // Broadcasts the reminder to every participant, then shows it locally in a box
                // that closes itself after 5 seconds.
                ZalreVia.SendTextMessageToAll(new JSONClassOverRemind { Message = "距离下课时间还有5分钟,请注意做课堂总结", Code = CODE.ClassOverRemind, Nickname = _localUser.Nickname }.GetJson());
                PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "距离下课时间还有5分钟,请注意做课堂总结", "提示", 0, 0, 5000);
            }
            if (_teacherCourse.EndTime.Subtract(DateTime.Now).TotalMinutes >= 0 & _teacherCourse.EndTime.Subtract(DateTime.Now).TotalMinutes <= 0.5)
            {
                ZalreVia.SendTextMessageToAll(new JSONClassOverRemind { Message = "已经到下课时间了，请合理安排课堂延长时间", Code = CODE.ClassOverRemind, Nickname = _localUser.Nickname }.GetJson());
                PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "已经到下课时间了，请合理安排课堂延长时间", "提示", 0, 0, 5000);
            }
        }
        #endregion

        #region 学生端播放课件视频

        private void StudentStartPlayVideo(string jsonString)
        {
            // Fills a new JSONPlayVideo from the JSON, with the fresh instance used as the type
            // template.
            JSONPlayVideo playStartpacket = JsonConvert.DeserializeAnonymousType(jsonString, new JSONPlayVideo());
            if (_userState.CoursewareVideoList.ContainsKey(playStartpacket.ChooseVideoId))
            {
                int videoId = playStartpacket.ChooseVideoId;
                // Records the chosen courseware video as the synchronised one before checking for
                // the local file, so the choice is kept even when the method returns because that
                // file is missing.
                _userState.SynchronousVideo = _userState.CoursewareVideoList[videoId];

                // 判断本地视频是否存在
                if (!File.Exists(_userState.SynchronousVideo.StuLocalPath))
                    return;
                // Only a student in synchronous mode follows the teacher. PPT is brought to the
                // main area, and playback is prepared only if PPT really became the main panel.
                if (_userState.IsSynchronous)
                {
                    SwitchLocation(lbPPT, pnlPPT);
                    if (pnlPPT == _userState.MainPanel)
                    {
                        pnlPPT.BackgroundImage = Resources.Video_NotPPT;
                        isPlaying = true;

                        // If the background worker is still busy, it is not started again and no
                        // second waiting dialog opens.
                        if (StopVideoBcakWork.IsBusy)
                        {
                            return;
                        }
                        StopVideoBcakWork.RunWorkerAsync();
                        _frmwatting = new FrmWaitting();
                        // The waiting dialog is modal, so this handler blocks until the dialog is
                        // closed.
                        _frmwatting.ShowDialog();

                    }
                }


            }
            else
            {
                // A video id not found in the courseware list shows an error instead of playing.
                MessageBox.Show("视频ID不存在");
            }
        }
        #endregion

        #region 课堂播放视频

        /// <summary>
        /// Toggles play and pause of the courseware video and ignores clicks when nothing is
        /// playing. isPause holds the current state: true resumes with 1, false pauses with 0. The
        /// same value goes to the other participants so their players follow.
        /// </summary>
        private void btnPlay_Click(object sender, EventArgs e)
        {
            if (!isPlaying)
            {
                return;
            }
            JSONPlayerPacket jsonPlayerPacket = new JSONPlayerPacket();
            jsonPlayerPacket.Code = JCPLAYERCODE.PlayOrPause;
            jsonPlayerPacket.NickName = _localUser.Nickname;
            if (isPause)
            {
                JCPlayer.PlayOrPause(1);    // 播放视频
                btnPlay.BackgroundImage = Resources.pause_normal;
                jsonPlayerPacket.Value = 1;
            }
            else
            {
                JCPlayer.PlayOrPause(0);        //暂停播放
                btnPlay.BackgroundImage = Resources.start_normal;
                jsonPlayerPacket.Value = 0;
            }
            // Flipped after the branch, so the next click takes the other path.
            isPause = !isPause;
            SendCommandPacket(jsonPlayerPacket);
        }

        /// <summary>
        /// Stops the courseware video and clears the frame, duration and position callbacks by
        /// passing IntPtr.Zero. It then resets the play button, position bar and time labels, and
        /// sends StopVideo to the other participants.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            //停止播放视频
            JCPlayer.VideoStop();
            JCPlayer.SetFrameCallback(IntPtr.Zero);
            JCPlayer.SetVideoDuartionCallback(IntPtr.Zero);
            JCPlayer.SetgetVideoPositionCallback(IntPtr.Zero);
            _startPlay = null;
            // With isPlaying false, btnPlay_Click ignores clicks and pnlPPT_MouseMove may share
            // the pointer again.
            isPlaying = false;
            pnlPPT.BackgroundImage = Resources.Video_NotPPT;
            btnPlay.BackgroundImage = Resources.start_normal;
            btnPlay.Enabled = false;
            HbarPosition.Enabled = false;
            HbarPosition.Value = 0;
            lbCurPosition.Text = "00：00：00";
            lbduration.Text = "00：00：00";
            JSONPlayerPacket jsonPlayerPacket = new JSONPlayerPacket();
            jsonPlayerPacket.Code = JCPLAYERCODE.StopVideo;
            jsonPlayerPacket.NickName = _localUser.Nickname;
            jsonPlayerPacket.Value = 0;
            SendCommandPacket(jsonPlayerPacket);
        }
        #endregion
    }
}
