/*
 * Gathers the classroom form's teaching-tool handlers: screen-recording controls, polling of local
 * cameras and connection state, private voice chat, a timed quiz, control hand-over, a patrol that
 * rotates student desk video, mouse-pointer sharing, microphone switching, class-end reminders and
 * playback of a shared courseware video. Most handlers keep their on/off state in a button's Text
 * or Tag, or in form fields such as isHeadCameraChange, _isShare, isPause or _currentPatrolIndex,
 * and tell other participants by sending JSON packets or raw buffers through ZalreVia or
 * AnyChatCoreSDK. The quiz runs through BtnAnswerQuestion_Click, then CountResult or
 * questionTimer_Tick. The patrol runs through lbPatrol_Click, TimerPatrol_Tick into
 * SwitchNextStudent, and ends in EndSwitchNextStudent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ANYCHATAPI;
using System.Drawing;
using LanriLor.UI;
using System.Runtime.InteropServices;
using LanriLor.Utility;
using System.Threading;
using LanriLor.Model;
using LanriLor.UI.Common;
using LanriLor.UI.Teacher;
using LanriLor.WebReference;
using LanriLor.UI.Student;
using LanriLor.AnyChat;
using System.IO;
using MyPlayBar;
using Newtonsoft.Json;
using System.Runtime.InteropServices.ComTypes;
using System.Drawing.Printing;
using System.Security.Cryptography.X509Certificates;
using System.IO.Compression;
using System.Xml.Linq;
using System.Drawing.Imaging;

namespace LanriLor.UI.Common
{
    public partial class FrmMidClassroom : Form
    {
        /// <summary>
        /// Passes the click on to the recorder's own pause handler, then flips both timers so
        /// elapsed time and the blinking red dot stop or resume with the recording.
        /// </summary>
        private void lbScreencapPause_Click(object sender, EventArgs e)
        {
            this._screencap.btnPause_Click(sender, e);
            timerScreencap4RedPoint.Enabled = !timerScreencap4RedPoint.Enabled;
            timerScreencap4Time.Enabled = !timerScreencap4Time.Enabled;
            // Forced visible so the dot cannot stay hidden while paused, in case the blink timer
            // last left it off.
            pbRedPoint.Visible = true;
            // The label caption is the only record of paused or recording here, so its two texts
            // must match the ones tested and set below.
            if (this.lbScreencapPause.Text == "暂停录制")
            {
                this.lbScreencapPause.Text = "继续录制";
            }
            else
            {
                this.lbScreencapPause.Text = "暂停录制";
            }

        }
        /// <summary>
        /// Hides the recording bar and stops both recording timers before closing and disposing the
        /// recorder, so no tick runs against the closed recorder.
        /// </summary>
        private void lbScreencapStop_Click(object sender, EventArgs e)
        {
            this.plScreencap_bg.Visible = false;
            timerScreencap4Time.Enabled = false;
            timerScreencap4RedPoint.Enabled = false;
            if (_screencap != null)
            {
                _screencap.Close();
                _screencap.Dispose();
            }
        }
        /// <summary>
        /// Polls the devices on each tick and compares their names with the configured head and
        /// desk camera names. isHeadCameraChange and isDeskCameraChange record whether that
        /// camera's video was last restarted (true) or reported lost (false). A change is acted on
        /// only when the camera's presence differs from its flag, so each appearance restarts the
        /// video once and each loss is shown and broadcast once.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            string[] cameraArray = EnumerateCameras();
            bool headCameraBoolean = false;
            bool deskCameraBoolean = false;
            // A null array (no devices, or enumeration failed) leaves both flags false, so it is
            // handled as if both cameras were lost.
            if (cameraArray != null)
            {
                for (int i = 0; i < cameraArray.Length; i++)
                {
                    if (cameraArray[i] == _configData.HeadCameras)
                    {
                        headCameraBoolean = true;
                    }
                    if (cameraArray[i] == _configData.DeskCameras)
                    {
                        deskCameraBoolean = true;
                    }
                }
            }
            if (headCameraBoolean)
            {
                // Also fires on the first tick that finds the camera, because the flag starts out
                // false.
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
                    // The panel width picks the lost-video image: below STANDARDWIDTH the small
                    // image is used, otherwise the large one.
                    if (pnlLocalHead.Width < STANDARDWIDTH)
                    {
                        pnlLocalHead.BackgroundImage = LanriLor.Properties.Resources.Video_Lose;
                    }
                    else
                    {
                        pnlLocalHead.BackgroundImage = LanriLor.Properties.Resources.Video_BigLose;
                    }
                    // Tells every participant that this user's head camera is gone, so they can
                    // update their view of it.
                    JSONSRemote jsonPacket = new JSONSRemote();
                    jsonPacket.RemoteAnyChatId = _localUser.AnyChatId;
                    jsonPacket.Code = CODE.HeadCameraLose;
                    jsonPacket.Nickname = _localUser.Nickname;
                    ZalreVia.SendTextMessageToAll(jsonPacket.GetJson());
                }
            }
            if (deskCameraBoolean)
            {
                if (!isDeskCameraChange)
                {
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
                        pnlLocalDesk.BackgroundImage = LanriLor.Properties.Resources.Video_Lose;
                    }
                    else
                    {
                        pnlLocalDesk.BackgroundImage = LanriLor.Properties.Resources.Video_BigLose;
                    }
                    JSONSRemote jsonPacket = new JSONSRemote();
                    jsonPacket.RemoteAnyChatId = _localUser.AnyChatId;
                    jsonPacket.Code = CODE.DeskCameraLose;
                    jsonPacket.Nickname = _localUser.Nickname;
                    ZalreVia.SendTextMessageToAll(jsonPacket.GetJson());
                }
            }
        }
        /// <summary>
        /// Returns the names of the capture devices, or null when the SDK reports an error, when it
        /// finds no devices, or when an exception is raised (its message is then shown in a message
        /// box). The first EnumVideoCapture call passes a null array only to learn the count. The
        /// second call fills an array of that size with pointers to ANSI strings.
        /// </summary>
        private string[] EnumerateCameras()
        {
            string[] cameraNameArray = null;
            int cameraNumberInt = -1;
            try
            {
                IntPtr[] cameras;
                int ret = AnyChatCoreSDK.EnumVideoCapture(null, ref cameraNumberInt);
                if (ret != 0 || cameraNumberInt == 0)
                {
                    return cameraNameArray;
                }
                cameras = new IntPtr[cameraNumberInt];
                ret = AnyChatCoreSDK.EnumVideoCapture(cameras, ref cameraNumberInt);
                // Sized to the device count; any device whose name comes back empty keeps a null
                // slot, so callers must allow null entries.
                cameraNameArray = new string[cameraNumberInt];
                for (int i = 0; i < cameraNumberInt; i++)
                {
                    IntPtr temp = cameras[i];
                    string cameraName = Marshal.PtrToStringAnsi(temp);
                    if (!string.IsNullOrEmpty(cameraName))
                    {
                        cameraNameArray[i] = cameraName;
                    }
                }
                // Each name pointer is released with FreeHGlobal once its string has been copied,
                // and the slot is zeroed so it cannot be used again.
                if (cameras != null)
                {
                    for (int i = 0; i < cameraNumberInt; i++)
                    {
                        Marshal.FreeHGlobal(cameras[i]);
                        cameras[i] = IntPtr.Zero;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return cameraNameArray;
        }
        /// <summary>
        /// Maps the integer the SDK returns for the local user into one of five signal icons, then
        /// shows or hides the playback control panel.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            int index = -1;
            // index starts at -1, so if the query leaves it unset the default branch hides the
            // icon.
            AnyChatCoreSDK.QueryUserState(_localUser.AnyChatId, 12, ref index, sizeof(int));
            switch (index)
            {
                // Values 4 and 5 share the first image. Smaller values step through images 2 to 5,
                // and anything outside 0 to 5 hides the label.
                case 4:
                case 5:
                    lbWifi.Image = LanriLor.Properties.Resources.FrmClassroom_wifi_1;
                    break;
                case 3:
                    lbWifi.Image = LanriLor.Properties.Resources.FrmClassroom_wifi_2;
                    break;
                case 2:
                    lbWifi.Image = LanriLor.Properties.Resources.FrmClassroom_wifi_3;
                    break;
                case 1:
                    lbWifi.Image = LanriLor.Properties.Resources.FrmClassroom_wifi_4;
                    break;
                case 0:
                    lbWifi.Image = LanriLor.Properties.Resources.FrmClassroom_wifi_5;
                    break;
                default:
                    lbWifi.Visible = false;
                    break;
            }
            // The control panel is shown only while the PPT panel is the main panel and a video is
            // playing. Otherwise it is hidden on every tick.
            if (_userState.MainPanel == pnlPPT && isPlaying)
            {
                ShowControlPanel();
            }
            else
            {
                HideControlPanel();
            }
        }
        /// <summary>
        /// Handles a head image's private-chat button, whose Tag holds that user's UserHeadImage.
        /// It acts only while the button shows the idle caption. Every other remote user is told to
        /// stop audio, has their audio ended locally and has their button hidden. The chosen user's
        /// audio is started.
        /// </summary>
        private void PrivateVioce_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            UserHeadImage btnTag = (UserHeadImage)btn.Tag;
            if (btn.Text == "私聊")
            {
                foreach (var userHeadImage in _userHeadImageList)
                {
                    // Skips the chosen user and the local user. If the chosen user is the local
                    // user, no one matches, and only the caption and colour change.
                    if (!(userHeadImage.AnyChatId == btnTag.AnyChatId) && !(btnTag.AnyChatId == _localUser.AnyChatId) && !(userHeadImage.AnyChatId == _localUser.AnyChatId))
                    {
                        JSONSRemote jsonPacket = new JSONSRemote();
                        jsonPacket.RemoteAnyChatId = _localUser.AnyChatId;
                        jsonPacket.Code = CODE.StopUserAudio;
                        jsonPacket.Nickname = _localUser.Nickname;
                        ZalreVia.SendTextMessage(userHeadImage.AnyChatId, jsonPacket.GetJson());
                        ZalreVia.EndAudio(userHeadImage.AnyChatId);
                        userHeadImage.PrivateVioce.Visible = false;
                    }
                    else if (userHeadImage.AnyChatId == btnTag.AnyChatId && !(btnTag.AnyChatId == _localUser.AnyChatId))
                    {
                        ZalreVia.StartAudio(btnTag.AnyChatId);
                    }
                }
                // The new caption makes later clicks on this button do nothing, until
                // btnPrivateVoice_Click restores the idle caption.
                btn.Text = "私聊中";
                btn.BackColor = Color.FromArgb(210, 39, 59);
            }
        }
        /// <summary>
        /// Toggles private-voice mode, with its state kept in the button's Tag as "start" or "end".
        /// It needs more than one entry in _userHeadImageList, since the local user is one of the
        /// entries.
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
                // Starting only reveals the per-user private-chat buttons on the remote users'
                // head images. No audio changes until one of them is clicked.
                foreach (var item in _userHeadImageList)
                {
                    if (item.AnyChatId != _localUser.AnyChatId)
                    {
                        item.PrivateVioce.Visible = true;
                    }
                }
                btn.Image = LanriLor.Properties.Resources.FrmPrivateVoice_End;
                btn.Text = "结束私聊";
                btn.ForeColor = Color.FromArgb(0, 160, 233);
                btn.Tag = "end";
            }
            else
            {
                // Ending resets each remote user's button to its idle caption and colour and sends
                // StartUserAudio to that user. It then starts only the active student's audio
                // locally.
                foreach (var item in _userHeadImageList)
                {
                    if (item.AnyChatId != _localUser.AnyChatId)
                    {
                        item.PrivateVioce.Visible = false;
                        item.PrivateVioce.Text = "私聊";
                        item.PrivateVioce.BackColor = Color.FromArgb(0, 160, 233);
                        JSONSRemote jsonPacket = new JSONSRemote();
                        jsonPacket.RemoteAnyChatId = _localUser.AnyChatId;
                        jsonPacket.Code = CODE.StartUserAudio;
                        jsonPacket.Nickname = _localUser.Nickname;
                        ZalreVia.SendTextMessage(item.AnyChatId, jsonPacket.GetJson());
                    }
                }
                ZalreVia.StartAudio(_activeStudentUser.AnyChatId);
                btn.Image = LanriLor.Properties.Resources.FrmPrivateVoice_Start;
                btn.Text = "私聊语音";
                btn.ForeColor = Color.FromArgb(160, 160, 160);
                btn.Tag = "start";
            }
        }
        /// <summary>
        /// Opens the quiz dialog and, if it is submitted, starts a countdown after which the
        /// collected answers are shown. It returns at once with fewer than two entries in
        /// _userHeadImageList, or while a quiz is already running, which the button caption
        /// records.
        /// </summary>
        private void BtnAnswerQuestion_Click(object sender, EventArgs e)
        {
            if (_userHeadImageList.Count <= 1)
            {
                return;
            }
            if (btnAnswerQuestion.Text == "答题中...")
            {
                return;
            }
            // Answers from the last quiz are cleared before the dialog opens, because CountResult
            // adds to this same list.
            _answerResult.Clear();
            _frmQuestion = new LanriLor.UI.Teacher.FrmQuestion(_localUser.Nickname, _teacherCourse.LessonsId);
            _frmQuestion.StartPosition = FormStartPosition.CenterScreen;
            var result = _frmQuestion.ShowDialog();
            // The correct answer is read even when the dialog is cancelled, so _correctAns always
            // holds the latest dialog's value.
            _correctAns = _frmQuestion.GetAnswer();
            if (result == DialogResult.OK)
            {
                _countDown = _frmQuestion.GetCountDown();
                btnAnswerQuestion.Text = "答题中...";
                btnAnswerQuestion.ForeColor = Color.FromArgb(210, 39, 59);
                _questionTimer = new System.Windows.Forms.Timer();
                // The countdown seconds plus a 1.5 s margin. For example, a 30-second countdown
                // gives 31,500 ms before questionTimer_Tick shows the results.
                _questionTimer.Interval = _countDown * 1000 + 1500;
                _questionTimer.Enabled = true;
                _questionTimer.Tick += new EventHandler(questionTimer_Tick);
                PubUtility.MessageBoxTimeoutA(new IntPtr(0), "已提交，请等待学生答题完毕", "提示", 0, (ushort)0, 2000);
            }
        }
        /// <summary>
        /// Runs once when the quiz countdown expires: it stops and disposes its timer, shows the
        /// results window only if at least one answer arrived, then restores the quiz button's idle
        /// caption and colour.
        /// </summary>
        private void questionTimer_Tick(object sender, EventArgs e)
        {
            if (_answerResult != null)
            {
                _questionTimer.Enabled = false;
                _questionTimer.Dispose();
                if (_answerResult.Count > 0)
                {
                    _frmQuestionResult = new LanriLor.UI.Teacher.FrmQuestionResult(_answerResult, _correctAns);
                    _frmQuestionResult.StartPosition = FormStartPosition.CenterScreen;
                    _frmQuestionResult.ShowDialog();
                }
                btnAnswerQuestion.Text = "答题器";
                btnAnswerQuestion.ForeColor = Color.FromArgb(160, 160, 160);
            }
        }
        /// <summary>
        /// Student side of the quiz. It closes any ranking window still open from an earlier quiz,
        /// then shows the answer-choice window modally for the question received from
        /// fromAnychatId.
        /// </summary>
        private void StudentAnswerQuestion(JSONAnswer jsonPacket, int fromAnychatId)
        {
            if (_frmRankingPublish != null && !_frmRankingPublish.IsDisposed)
            {
                _frmRankingPublish.Close();
                _frmRankingPublish.Dispose();
            }
            _frmChooseAnswer = new LanriLor.UI.Student.FrmChooseAnswer(jsonPacket, fromAnychatId);
            _frmChooseAnswer.StartPosition = FormStartPosition.CenterScreen;
            _frmChooseAnswer.ShowDialog();
        }
        /// <summary>
        /// Records one student's answer, stamped with this lesson's id. When answers equal the
        /// head-image count minus the local user, the results are shown at once. For example, 4
        /// head images finish the quiz on the 3rd answer. The countdown timer is then stopped and
        /// disposed so questionTimer_Tick does not show them again.
        /// </summary>
        private void CountResult(JSONAnswer jsonPacket)
        {
            jsonPacket.LessonId = _teacherCourse.LessonsId;
            _answerResult.Add(jsonPacket);
            if (_answerResult.Count != 0 && _answerResult.Count == _userHeadImageList.Count - 1)
            {
                _questionTimer .Enabled= false;
                _questionTimer.Dispose();
                _frmQuestionResult = new LanriLor.UI.Teacher.FrmQuestionResult(_answerResult, _correctAns);
                _frmQuestionResult.StartPosition = FormStartPosition.CenterScreen;
                _frmQuestionResult.ShowDialog();
                btnAnswerQuestion.Text = "答题器";
                btnAnswerQuestion.ForeColor = Color.FromArgb(160, 160, 160);
            }
        }
        /// <summary>
        /// Shows the published ranking. The question type passed on is the type of the last answer
        /// in the list, or TrueorFalse when the list is empty.
        /// </summary>
        private void PublicRanking(JSONPublishResult jsonpacket)
        {
            var type = QuestionType.TrueorFalse;
            foreach (var item in jsonpacket.AnswerList)
            {
                type = item.Question.Type;
            }
            _frmRankingPublish = new LanriLor.UI.Student.FrmRankingPublish(jsonpacket, type);
            _frmRankingPublish.StartPosition = FormStartPosition.CenterScreen;
            _frmRankingPublish.ShowDialog();
        }
        /// <summary>
        /// Toggles control between the teacher and the active student, using the button caption as
        /// the state. Taking control back sends CancelControl. Handing it over sends GetControl,
        /// after leaving any student-desk view and clearing the active student's operator marker.
        /// If the caption matches neither text, a packet with no code set is still sent. Visitors
        /// are stopped by IsVisitorOperator.
        /// </summary>
        private void btnControlMane_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            JSONPacket jsonPacket = new JSONPacket();
            if (btnControlMane.Text == "回收控制权")
            {
                SetControl(true);
                btnControlMane.Text = "交出控制权";
                btnControlMane.ForeColor = Color.FromArgb(160, 160, 160);
                btnControlMane.Image = LanriLor.Properties.Resources.FrmClassroom_RecyclingControl;
                jsonPacket.Code = CODE.CancelControl;
            }
            else if (btnControlMane.Text == "交出控制权")
            {
                SetControl(false);
                if (_userState.IsSeeStudentDesk)
                {
                    CancelSeeStudentDesk();
                }
                btnSynchronous.BackgroundImage = LanriLor.Properties.Resources.Video_Synchronization;
                btnNotSynchronous.BackgroundImage = LanriLor.Properties.Resources.Video_NotSynchronization;
                btnControlMane.Text = "回收控制权";
                btnControlMane.ForeColor = Color.FromArgb(0, 160, 233);
                btnControlMane.Image = LanriLor.Properties.Resources.FrmClassroom_HandoverControl;
                _activeStudentUser.IsOperator = false;
                _activeStudentUser.Operator.Text = string.Empty;
                jsonPacket.Code = CODE.GetControl;
            }
            jsonPacket.Nickname = _localUser.Nickname;
            ZalreVia.SendTextMessage(_activeStudentUser.AnyChatId, jsonPacket.GetJson());
        }
        /// <summary>
        /// Each patrol interval moves the desk view on to the next student.
        /// </summary>
        private void TimerPatrol_Tick(object sender, EventArgs e)
        {
            SwitchNextStudent();
        }
        /// <summary>
        /// Pauses the patrol if its timer runs, otherwise starts or resumes it. _isStartPatrol
        /// tells a first start, which needs the web request and the panel setup, apart from a
        /// resume after a pause, which only restarts the timer.
        /// </summary>
        private void lbPatrol_Click(object sender, EventArgs e)
        {
            if (TimerPatrol.Enabled == true)
            {
                TimerPatrol.Enabled = false;
                lbPatrol.Image = LanriLor.Properties.Resources.FrmMinClassroom_StartPatrol;
                
            }
            else
            {
                if (_isStartPatrol == false)
                {
                    // A patrol needs at least one student besides the active one.
                    if (_notActiveRemoteUserList == null || _notActiveRemoteUserList.Count == 0)
                    {
                        PubUtility.MessageBoxTimeoutA(new IntPtr(0), "当前的学生人数较少，不支持巡场！", "提示", 0, (ushort)0, 2000);
                        return;
                    }
                    // The web request runs with the patrol charging type. Abort returns silently,
                    // No shows the server's error text, and any other result goes on to start the
                    // patrol.
                    _webRequest.ChooseVideoQuality = _configData.VideoQuality;
                    _webRequest.ChargingType = ChargingType.Patrol;
                    FrmWebRequest frmWebRequest = new FrmWebRequest();
                    frmWebRequest.SetEven(SwitchOnRoomState, CancelWebRequest);
                    DialogResult successResult = frmWebRequest.ShowDialog();
                    switch (successResult)
                    {
                        case DialogResult.Abort:
                            return;
                        case DialogResult.No:
                            MessageBox.Show(_webRequest.ErrorPrompt);
                            return;
                        default:
                            break;
                    }
                    // Makes sure the main panel is the whiteboard or the PPT panel, by running the
                    // PPT double-click handler, before the remote desk panel is moved.
                    if (!_userState.MainPanel.Equals(pnlWhiteBoard) && !_userState.MainPanel.Equals(pnlPPT))
                    {
                        pnlPPT_MouseDoubleClick(null, null);
                    }
                    // A remote desk panel narrower than STANDARDWIDTH is not in the large area.
                    // The current main panel and label are saved so EndSwitchNextStudent can put
                    // them back. The desk is then enlarged and the active student is asked for a
                    // higher desk bit rate.
                    if (pnlRemoteDesk.Width < STANDARDWIDTH)
                    {
                        _mainPanel = _userState.MainPanel;
                        _mainLabel = _userState.MainLabel;
                        SwitchLocation(lbRemoteDesk, pnlRemoteDesk);
                        JSONPacket jsonPacket = new JSONPacket();
                        jsonPacket.Code = CODE.EnlargeStudentDeskBitRate;
                        jsonPacket.Nickname = _activeStudentUser.Nickname;
                        ZalreVia.SendTextMessage(_activeStudentUser.AnyChatId, jsonPacket.GetJson());
                    }
                    _isStartPatrol = true;
                    lbStopPatrol.Visible = true;
                }
                TimerPatrol.Enabled = true;
                lbPatrol.Image = LanriLor.Properties.Resources.FrmMinClassroom_PausePatrol;
                selectCurrentStudentHeadImageControl(_activeStudentUser);
            }
        }
        /// <summary>
        /// Stops the patrol only after the web request has switched the charging type back to
        /// General. On Abort or No the patrol keeps running.
        /// </summary>
        private void lbStopPatrol_Click(object sender, EventArgs e)
        {
            _webRequest.ChooseVideoQuality = _configData.VideoQuality;
            _webRequest.ChargingType = ChargingType.General;
            FrmWebRequest frmWebRequest = new FrmWebRequest();
            frmWebRequest.SetEven(SwitchOnRoomState, CancelWebRequest);
            DialogResult successResult = frmWebRequest.ShowDialog();
            switch (successResult)
            {
                case DialogResult.Abort:
                    return;
                case DialogResult.No:
                    MessageBox.Show(_webRequest.ErrorPrompt);
                    return;
                default:
                    EndSwitchNextStudent();
                    break;
            }
        }
        /// <summary>
        /// Picks the next student in a ring made of the active student followed by the non-active
        /// students, and moves the enlarged desk video from the previous student to that one.
        /// _currentPatrolIndex always points one slot past _currentStudent. The ring is rebuilt on
        /// every call, so students who join or leave are taken into account.
        /// </summary>
        private void SwitchNextStudent()
        {
            if (_notActiveRemoteUserList == null || _notActiveRemoteUserList.Count == 0)
            {
                PubUtility.MessageBoxTimeoutA(new IntPtr(0), "当前的学生人数较少，结束巡场！", "提示", 0, (ushort)0, 2000);
                EndSwitchNextStudent();
                return;
            }
            // The first call after EndSwitchNextStudent relies on _currentPatrolIndex being 1. For
            // example, with active A and others B and C, the ring is [A,B,C], last is A, current
            // is B, and the index becomes 2.
            if (_allRemoteUserList.Count <= 0)
            {
                _allRemoteUserList.Add(_activeStudentUser);
                _allRemoteUserList.AddRange(_notActiveRemoteUserList);
                _lastStudent = _allRemoteUserList[_currentPatrolIndex - 1];
                _currentStudent = _allRemoteUserList[_currentPatrolIndex];
            }
            else
            {
                _allRemoteUserList.Clear();
                _allRemoteUserList.Add(_activeStudentUser);
                _allRemoteUserList.AddRange(_notActiveRemoteUserList);
                // The position is found again in the rebuilt ring. If the current student is still
                // present, the next one follows them. If not, the next one follows the last
                // student. If both are gone, the index steps back two from its stored value, to
                // the slot before where the current student was.
                if (_allRemoteUserList.Contains(_currentStudent))
                {
                    _currentPatrolIndex = _allRemoteUserList.IndexOf(_currentStudent) + 1;
                }
                else if (_allRemoteUserList.Contains(_lastStudent))
                {
                    _currentPatrolIndex = _allRemoteUserList.IndexOf(_lastStudent) + 1;
                }
                else
                {
                    _currentPatrolIndex = _currentPatrolIndex - 2;
                }
                _lastStudent = _currentStudent;
                // Wraps at the end. Continuing the example with [A,B,C]: after C the index is 3,
                // which resets to 0, and A is patrolled again.
                if (_currentPatrolIndex >= _allRemoteUserList.Count)
                {
                    _currentPatrolIndex = 0;
                }
                _currentStudent = _allRemoteUserList[_currentPatrolIndex];
            }
            _currentPatrolIndex++;
            EndLastAndStartCurrentStudent(_lastStudent, _currentStudent);
            selectCurrentStudentHeadImageControl(_currentStudent);
        }
        /// <summary>
        /// Ends the patrol and restores the state from before it started. The desk view goes back
        /// to the active student if another student was shown, the saved main panel is moved back,
        /// and the highlight blink stops. _currentPatrolIndex returns to 1 because the first
        /// SwitchNextStudent call reads slot index minus one.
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
                if (!_currentStudent.Equals(_activeStudentUser))
                {
                    EndLastAndStartCurrentStudent(_currentStudent, _activeStudentUser);
                }
            }
            if (_mainPanel != null)
            {
                SwitchLocation(_mainLabel, _mainPanel);
            }
            _currentPatrolIndex = 1;
            _currentStudent = null;
            _lastStudent = null;
            _mainPanel = null;
            _mainLabel = null;
            _isStartPatrol = false;
            lbStopPatrol.Visible = false;
            lbPatrol.Image = LanriLor.Properties.Resources.FrmMinClassroom_StartPatrol;
            TimerSelectHeadImage.Enabled = false;
            if (_pbSelectHeadImage != null)
            {
                _pbSelectHeadImage.Visible = false;
            }
        }
        /// <summary>
        /// Moves the enlarged desk view from lastStudent to currentStudent. The previous student is
        /// asked to lower their desk bit rate and their desk video is ended. If they are still
        /// displayed or are the active student, their head video is ended and restarted in their
        /// own head panel. The new student's desk video is then started in the remote desk panel,
        /// and they are asked to raise their bit rate.
        /// </summary>
        private void EndLastAndStartCurrentStudent(RemoteUser lastStudent, RemoteUser currentStudent)
        {
            // The shared _json packet is reused, so its Code and Nickname are overwritten before
            // each send.
            if (_json == null)
            {
                _json = new JSONPacket();
            }
            _json.Code = CODE.NarrowStudentDeskBitRate;
            _json.Nickname = lastStudent.Nickname;
            ZalreVia.SendTextMessage(lastStudent.AnyChatId, _json.GetJson());
            EndRemoteVideo(lastStudent, VideoType.StudentDesk);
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
        /// Puts a blinking yellow frame behind the head image of the student whose AnyChatId
        /// matches. The frame is 4 pixels larger than the image and offset by 2, so a 2-pixel
        /// border shows on each side. Entries checked before the match hide the frame and stop the
        /// blink, and the match turns the blink back on. With no match, the frame ends up hidden
        /// and still.
        /// </summary>
        private void selectCurrentStudentHeadImageControl( RemoteUser  currentStudent)
        {
            if (_userHeadImageList != null)
            {
                foreach (var item in _userHeadImageList)
                {
                    if (item.AnyChatId == currentStudent.AnyChatId)
                    {
                        if (_pbSelectHeadImage == null)
                        {
                            _pbSelectHeadImage = new PictureBox();
                        }
                        _pbSelectHeadImage.BackColor = Color.Yellow;
                        _pbSelectHeadImage.Parent = item.PnlHead;
                        _pbSelectHeadImage.Width = item.HeadImage.Width + 4;
                        _pbSelectHeadImage.Height = item.HeadImage.Height + 4;
                        _pbSelectHeadImage.Top = item.HeadImage.Top - 2;
                        _pbSelectHeadImage.Left = item.HeadImage.Left - 2;
                        // Sent to the back so the frame shows only around the edges of the head
                        // image.
                        _pbSelectHeadImage.SendToBack();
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
        /// <summary>
        /// Blinks the patrol highlight by flipping its visibility on each tick. It relies on
        /// _pbSelectHeadImage already existing, since only selectCurrentStudentHeadImageControl
        /// enables this timer.
        /// </summary>
        private void TimerSelectHeadImage_Tick(object sender, EventArgs e)
        {
            _pbSelectHeadImage.Visible = !_pbSelectHeadImage.Visible;
        }
        /// <summary>
        /// Toggles answer mode for every participant, keeping the state in the button caption, and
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
        private void lbHelp_Click(object sender, EventArgs e)
        {
            _frmHelp = new FrmHelp();
            _frmHelp.showText();
        }
        /// <summary>
        /// While the PPT panel is the main panel, the local user has administrative rights, mouse
        /// sharing is on and no video is playing, shows a pointer image 3 pixels below and to the
        /// right of the mouse. It sends each remote user a 16-byte buffer: x, y, then the panel
        /// width and height. Each value takes four bytes, packed by intToBytes. Sending the panel
        /// size lets receivers scale the position to their own panel.
        /// </summary>
        private void pnlPPT_MouseMove(object sender, MouseEventArgs e)
        {
            if (_userState.MainPanel == pnlPPT && _userState.Administrative && _isShare && !isPlaying)
            {
                _mousepic.Visible = true;
                _mousepic.BackColor = Color.Transparent;
                _mousepic.Image = Properties.Resources.Common_PicMouse;
                _mousepic.Parent = pnlPPT;
                _mousepic.Location = new Point(e.X + 3, e.Y + 3);
                byte[] pointBytes = intToBytes(e.X, e.Y);
                byte[] sizeBytes = intToBytes(pnlPPT.Size.Width, pnlPPT.Size.Height);
                byte[] buf = new byte[16];
                pointBytes.CopyTo(buf, 0);
                sizeBytes.CopyTo(buf, pointBytes.Length);
                int result = 1;
                for (int j = 0; j < _userHeadImageList.Count; j++)
                {
                    if (_userHeadImageList[j].AnyChatId != _localUser.AnyChatId)
                    {
                        AnyChatCoreSDK.TransBufferEx(_userHeadImageList[j].AnyChatId, buf, 16, 1, -1, 0, ref result);
                    }
                }
            }
        }
        /// <summary>
        /// Packs two ints into 8 big-endian bytes: num1 fills bytes 0 to 3 and num2 fills bytes 4
        /// to 7. For i of 4 or more, the shift 24 - i*8 is negative, but C# masks an int shift
        /// count to 5 bits, so -8, -16 and -24 act as 24, 16 and 8. For example, (1, 256) gives 00
        /// 00 00 01 00 00 01 00.
        /// </summary>
        public static byte[] intToBytes(int num1, int num2)
        {
            byte[] bigbyte = new byte[8];
            for (int i = 0; i < 8; i++)
            {
                if (i < 4)
                    bigbyte[i] = (byte)((num1 >> (24 - i * 8)) & 0xff);
                else
                    bigbyte[i] = (byte)((num2 >> (24 - i * 8)) & 0xff);
            }
            return bigbyte;
        }
        /// <summary>
        /// Toggles pointer sharing and hides the local pointer image when sharing is turned off. On
        /// every toggle, on or off, each remote user is sent a zero-length buffer through
        /// TransBufferEx.
        /// </summary>
        private void btnSharingMouse_Click(object sender, EventArgs e)
        {
            _isShare = !_isShare;
            if (_isShare == true)
            {
                btnSharingMouse.ForeColor = Color.FromArgb(0, 160, 233);
            }
            else
            {
                btnSharingMouse.ForeColor = Color.FromArgb(149, 149, 149);
                _mousepic.Visible = false;
            }
            int res = 1;
            for (int i = 0; i < _userHeadImageList.Count; i++)
            {
                if (_userHeadImageList[i].AnyChatId != _localUser.AnyChatId)
                {
                    AnyChatCoreSDK.TransBufferEx(_userHeadImageList[i].AnyChatId, null, 0, -1, -1, 0, ref res);
                }
            }

        }
        /// <summary>
        /// Turns the microphone off or on for all participants by broadcasting TurnOffMic or
        /// TurnOnMic, with the button caption as the state. The lesson id and the new state are
        /// written to the "User" section of the ini file. It does nothing with fewer than two
        /// entries in _userHeadImageList.
        /// </summary>
        private void TurnOffMic_Click(object sender, EventArgs e)
        {
            Button bt = (Button)sender;
            if (_userHeadImageList.Count <= 1) return;
            if (bt.Text.Equals("关闭麦克风"))
            {
                JSONSRemote jsonPacket = new JSONSRemote();
                jsonPacket.RemoteAnyChatId = _localUser.AnyChatId;
                jsonPacket.Code = CODE.TurnOffMic;
                jsonPacket.Nickname = _localUser.Nickname;
                ZalreVia.SendTextMessageToAll(jsonPacket.GetJson());
                bt.Text = "打开麦克风";
                bt.BackColor = Color.FromArgb(0, 160, 233);
                isOpenMic = false;
                iniFile.WriteString("User", "LessonId", this._teacherCourse.LessonsId.ToString());
                iniFile.WriteString("User", "IsOpenMic", isOpenMic.ToString());
            }
            else
            {
                JSONSRemote jsonPacket = new JSONSRemote();
                jsonPacket.RemoteAnyChatId = _localUser.AnyChatId;
                jsonPacket.Code = CODE.TurnOnMic;
                jsonPacket.Nickname = _localUser.Nickname;
                ZalreVia.SendTextMessageToAll(jsonPacket.GetJson());
                bt.Text = "关闭麦克风";
                bt.BackColor = Color.FromArgb(210, 39, 59);
                isOpenMic = true;
                iniFile.WriteString("User", "LessonId", this._teacherCourse.LessonsId.ToString());
                iniFile.WriteString("User", "IsOpenMic", isOpenMic.ToString());
            }
        }
        /// <summary>
        /// Receiving end of TurnOffMic: it ends the sender's audio locally and stores "False" with
        /// this lesson's id in the ini file.
        /// </summary>
        private void TurnOffMic(int fromAnychatId)
        {
            ZalreVia.EndAudio(fromAnychatId);
            iniFile.WriteString("User", "LessonId", this._teacherCourse.LessonsId.ToString());
            iniFile.WriteString("User", "IsOpenMic", "False");
        }
        /// <summary>
        /// Receiving end of TurnOnMic: it starts the sender's audio locally and stores "True" with
        /// this lesson's id.
        /// </summary>
        private void TurnOnMic(int fromAnychatId)
        {
            ZalreVia.StartAudio(fromAnychatId);
            iniFile.WriteString("User", "LessonId", this._teacherCourse.LessonsId.ToString());
            iniFile.WriteString("User", "IsOpenMic", "True");
        }
        /// <summary>
        /// Starts a repeating 30-second timer that checks the time left in the class. A
        /// System.Timers.Timer raises Elapsed on a thread-pool thread unless a SynchronizingObject
        /// is set.
        /// </summary>
        public void SetClassOverRemind()
        {
            //距离下课5分钟提示老师
            _classOverRemind = new System.Timers.Timer(30000);
            _classOverRemind.Elapsed += new System.Timers.ElapsedEventHandler(ClassOverRemind);
            _classOverRemind.AutoReset = true;
            _classOverRemind.Enabled = true;
        }
        /// <summary>
        /// Each window is half a minute wide, matching the 30-second interval, so one tick falls in
        /// it. The first window, 5 to 5.5 minutes left, sends and shows the five-minute warning.
        /// The second, 0 to 0.5 minutes left, sends and shows the class-over notice. Each message
        /// is broadcast to all participants and shown locally for 5 seconds.
        /// </summary>
        private void ClassOverRemind(object source, System.Timers.ElapsedEventArgs e)
        {
            var result = _teacherCourse.EndTime - DateTime.Now;
            if (result.TotalMinutes >= 5 && (_teacherCourse.EndTime - DateTime.Now).TotalMinutes <= 5.5)
            {
                JSONClassOverRemind jsonClient = new JSONClassOverRemind();
                jsonClient.Message = "距离下课时间还有5分钟,请注意做课堂总结";
                jsonClient.Code = CODE.ClassOverRemind;
                jsonClient.Nickname = _localUser.Nickname;
                ZalreVia.SendTextMessageToAll(jsonClient.GetJson());
                PubUtility.MessageBoxTimeoutA(new IntPtr(0), "距离下课时间还有5分钟,请注意做课堂总结", "提示", 0, (ushort)0, 5000);
            }
            if (_teacherCourse.EndTime.Subtract(System.DateTime.Now).TotalMinutes >= 0 && _teacherCourse.EndTime.Subtract(System.DateTime.Now).TotalMinutes <= 0.5)
            {
                JSONClassOverRemind jsonClient = new JSONClassOverRemind();
                jsonClient.Message = "已经到下课时间了，请合理安排课堂延长时间";
                jsonClient.Code = CODE.ClassOverRemind;
                jsonClient.Nickname = _localUser.Nickname;
                ZalreVia.SendTextMessageToAll(jsonClient.GetJson());
                PubUtility.MessageBoxTimeoutA(new IntPtr(0), "已经到下课时间了，请合理安排课堂延长时间", "提示", 0, (ushort)0, 5000);
            }
        }
        /// <summary>
        /// Starts playback of a courseware video on a student's side. Nothing happens unless the id
        /// is in CoursewareVideoList, the student's local file exists and synchronous mode is on.
        /// </summary>
        private void StudentStartPlayVideo(string jsonString)//学生开始播课
        {
            JSONPlayVideo jsoplayvideo = JsonConvert.DeserializeAnonymousType(jsonString, new JSONPlayVideo());
            if (_userState.CoursewareVideoList.ContainsKey(jsoplayvideo.ChooseVideoId))
            {
                int id = jsoplayvideo.ChooseVideoId;
                _userState.SynchronousVideo = _userState.CoursewareVideoList[id];
                if (!File.Exists(_userState.SynchronousVideo.StuLocalPath))//判断本地播课是否存在
                {
                    return;
                }
                if (_userState.IsSynchronous)
                {
                    SwitchLocation(lbPPT, pnlPPT);
                    // SwitchLocation may leave a different panel as the main one. Playback is set
                    // up only when PPT really became the main panel.
                    if (pnlPPT == _userState.MainPanel)
                    {
                        isPlaying = true;
                        pnlPPT.BackgroundImage = LanriLor.Properties.Resources.Video_NotPPT;
                        //创建loading窗口，禁用父窗口
                        if (StopVideoBcakWork.IsBusy)
                        {
                            return;
                        }
                        StopVideoBcakWork.RunWorkerAsync();
                        _frmwatting = new FrmWaitting();
                        _frmwatting.ShowDialog();
                    }
                }
            }
        }
        /// <summary>
        /// Plays or pauses the shared video, then sends the same action to the other participants
        /// with the value used locally. Clicks are ignored unless a video is playing. For example,
        /// with isPause true, PlayOrPause(1) is called, the pause image is shown, Value 1 is sent
        /// and isPause becomes false.
        /// </summary>
        private void btnPlay_Click(object sender, EventArgs e)
        {
            if (!isPlaying)
            {
                return;
            }
            JSONPlayerPacket jp = new JSONPlayerPacket();
            jp.Code = JCPLAYERCODE.PlayOrPause;
            jp.NickName = _localUser.Nickname;
            if (isPause)
            {
                JCPlayer.PlayOrPause(1);
                btnPlay.BackgroundImage = LanriLor.Properties.Resources.pause_normal;
                jp.Value = 1;
            }
            else
            {
                JCPlayer.PlayOrPause(0);
                btnPlay.BackgroundImage = LanriLor.Properties.Resources.start_normal;
                jp.Value = 0;
            }
            isPause = !isPause;
            SendCommandPacket(jp);
        }
    }
}
