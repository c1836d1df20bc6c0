/*
 * Classroom tools in one part of the main form: camera listing, a periodic link-quality and
 * courseware-panel refresh, private voice, a timed quiz with result and ranking dialogs, control
 * hand-over, patrolling student desktops, a shared pointer, room-wide microphone commands,
 * end-of-class reminders and synchronized video playback. Handlers change the local UI, then tell
 * remote users through ZalreVia text messages built from JSON packet objects, or through raw
 * AnyChatCoreSDK buffers for the pointer. Several handlers keep their mode in a button caption or
 * Tag string, so those literals double as state flags. Patrol state is set up by lbPatrol_Click,
 * advanced by TimerPatrol through SwitchNextStudent and cleared by EndSwitchNextStudent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ANYCHATAPI;
using LanriLor.AnyChat;
using LanriLor.Model;
using LanriLor.UI.Student;
using LanriLor.UI.Teacher;
using LanriLor.Utility;
using LanriLor.WebReference;
using Newtonsoft.Json;
using System.IO;
using LanriLor;
using System.Threading;


namespace LanriLor.UI.Common
{
    /// <summary>
    /// 主界面
    /// </summary>
    public partial class FrmMinClassroom : Form
    {
        #region 枚举可用摄像头
        /// <summary>
        /// 枚举可用摄像头
        /// </summary>
        /// <returns></returns>
        private string[] EnumerateCameras()
        {
            // Stays null when enumeration fails or finds no device, so callers get null rather
            // than an empty array. If an exception is caught below, it is returned as it stands,
            // possibly partly filled.
            string[] dsNames = null;
            int videoCount = -1;
            try
            {
                // Two-call pattern: passing a null array asks only for the device count in videoCount,
                // so the pointer array can be sized before the second call fills it.
                int ret = ANYCHATAPI.AnyChatCoreSDK.EnumVideoCapture(null, ref videoCount);
                // A non-zero return code counts as failure, and so does a count of zero; both
                // return the null array.
                if (ret != 0 || videoCount == 0)
                {
                    return dsNames;
                }
                IntPtr[] paraArr = new IntPtr[videoCount];
                // The second call fills one native string pointer per device into paraArr.
                ret = ANYCHATAPI.AnyChatCoreSDK.EnumVideoCapture(paraArr, ref videoCount);
                dsNames = new string[videoCount];
                for (int i = 0; i < videoCount; i++)
                {
                    IntPtr dsPtr = paraArr[i];
                    // Each pointer is read as an ANSI C string. A null or empty name leaves its
                    // slot null, so the array length equals the device count but entries may be
                    // null.
                    string dsname = Marshal.PtrToStringAnsi(dsPtr);
                    if (!string.IsNullOrEmpty(dsname))
                    {
                        dsNames[i] = dsname;
                    }
                }
                if (paraArr != null)
                {
                    // Pointers are released with Marshal.FreeHGlobal only after every name has
                    // been copied into a managed string, and each slot is zeroed afterwards.
                    for (int i = 0; i < videoCount; i++)
                    {
                        Marshal.FreeHGlobal(paraArr[i]);
                        paraArr[i] = IntPtr.Zero;
                    }

                }
            }
            catch (Exception ex)
            {
                // Any exception is shown to the user instead of being rethrown.
                MessageBox.Show(ex.Message);
            }
            return dsNames;

        }
        #endregion
        

        #region 心跳包，监控视频连接状态
        /// <summary>
        /// 心跳包，监控视频连接状态
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            // Starts at -1, so if the query leaves it unchanged the default branch hides the
            // indicator.
            int level = -1;
            AnyChatCoreSDK.QueryUserState(_localUser.AnyChatId, 12, ref level, 4);
            // Levels 5 and 4 share the strongest icon, and 3 down to 0 each get their own icon.
            // Any other value hides the label.
            switch (level)
            {
                case 5://优
                case 4://良
                    lbWifi.Image = LanriLor.Properties.Resources.FrmClassroom_wifi_1;
                    break;
                case 3://中
                    lbWifi.Image = LanriLor.Properties.Resources.FrmClassroom_wifi_2;
                    break;
                case 2://差
                    lbWifi.Image = LanriLor.Properties.Resources.FrmClassroom_wifi_3;
                    break;
                case 1://很差
                    lbWifi.Image = LanriLor.Properties.Resources.FrmClassroom_wifi_4;
                    break;
                case 0://断开
                    lbWifi.Image = LanriLor.Properties.Resources.FrmClassroom_wifi_5;
                    break;
                default:
                    lbWifi.Visible = false;
                    break;
            }

            #region 当教学为课件时，显示课件控制区
            // Each tick also re-evaluates the courseware player controls. They show only while the
            // PPT panel is the main panel and a video is playing; otherwise they are hidden.
            if (pnlPPT == _userState.MainPanel && isPlaying)
                ShowControlPanel();
            else
                HideControlPanel(); 
            #endregion
        }
        #endregion

        #region 私聊 一元夺宝事件

        /// <summary>
        /// 私聊
        /// </summary>
        private void PrivateVioce_Click(object sender, EventArgs e)
        {
            // The clicked button carries its UserHeadImage in Tag. Its caption acts as state: only
            // the idle caption starts a private chat, so later clicks do nothing until
            // btnPrivateVoice_Click resets it.
            Button btn = (Button)sender;
            UserHeadImage childUser = (UserHeadImage)btn.Tag;
            if (btn.Text == "私聊")
            {
                // Every other remote participant gets a StopUserAudio message, has its audio ended
                // locally and has its private-chat button hidden. The chosen participant has audio
                // started. The local user's own head is skipped in both branches.
                foreach (UserHeadImage userhead in _userHeadImageList)
                {
                    if (userhead.AnyChatId != childUser.AnyChatId)
                    {
                        if (userhead.AnyChatId != _localUser.AnyChatId)
                        {
                            //关闭音频
                            JSONSRemote json = new JSONSRemote();
                            json.RemoteAnyChatId = _localUser.AnyChatId;
                            json.Code = CODE.StopUserAudio;
                            json.Nickname = _localUser.Nickname;

                            ZalreVia.SendTextMessage(userhead.AnyChatId, json.GetJson());
                            ZalreVia.EndAudio(userhead.AnyChatId);
                            userhead.PrivateVioce.Visible = false;
                        }
                    }
                    else if (userhead.AnyChatId == childUser.AnyChatId)
                    {
                        if (childUser.AnyChatId != _localUser.AnyChatId)
                        {
                            //打开音频
                            ZalreVia.StartAudio(childUser.AnyChatId);
                        }
                    }
                }
                // The in-progress caption and red colour mark this head as the one in private
                // chat, and also block further clicks.
                btn.Text = "私聊中";
                btn.BackColor = Color.FromArgb(210, 39, 59);

            }

        }

        /// <summary>
        /// 一元夺宝私聊
        /// </summary>
        private void btnPrivateVoice_Click(object sender, EventArgs e)
        {
            // The head list includes the local user, so a count of one or less means there is no
            // remote participant to chat with.
            if (_userHeadImageList.Count <= 1)
            {
                return;
            }

            Button btn = (Button)sender;

            // Tag holds the mode as a string. "start" shows the per-student buttons and flips Tag
            // to "end"; any other value ends private chat and flips it back to "start".
            if ((string)btn.Tag == "start")
            {
                //显示开始按钮

                foreach (UserHeadImage userhead in _userHeadImageList)
                {
                    if (userhead.AnyChatId != _localUser.AnyChatId)
                    {
                        userhead.PrivateVioce.Visible = true;
                    }

                }

                btn.Image = LanriLor.Properties.Resources.FrmPrivateVoice_End;
                btn.Tag = "end";
            }
            else
            {
                //显示正在私聊的按钮

                foreach (UserHeadImage userhead in _userHeadImageList)
                {
                    // Ending resets each remote head's button to the idle caption and blue colour.
                    // It also sends StartUserAudio so each student restores the audio it stopped.
                    if (userhead.AnyChatId != _localUser.AnyChatId)
                    {
                        userhead.PrivateVioce.Visible = false;

                        userhead.PrivateVioce.Text = "私聊";
                        userhead.PrivateVioce.BackColor = Color.FromArgb(0, 160, 233);

                        //恢复音频
                        JSONSRemote json = new JSONSRemote();
                        json.RemoteAnyChatId = _localUser.AnyChatId;
                        json.Code = CODE.StartUserAudio;
                        json.Nickname = _localUser.Nickname;

                        ZalreVia.SendTextMessage(userhead.AnyChatId, json.GetJson());
                    }

                }


                // Of the remote students, only the active student has audio started locally by
                // this method.
                ZalreVia.StartAudio(_activeStudentUser.AnyChatId);
                btn.Image = LanriLor.Properties.Resources.FrmPrivateVoice_Start;
                btn.Tag = "start";
            }
        }
        #endregion
        
        #region 答题器 一元夺宝事件

        /// <summary>
        /// 答题器
        /// </summary>
        private void BtnAnswerQuestion_Click(object sender, EventArgs e)
        {
            // Needs at least one remote participant besides the local user, since the head list
            // includes the local user.
            if (_userHeadImageList.Count <= 1)
            {
                return;
            }        
            // The busy caption set below blocks a second question while one is still running.
            if (btnAnswerQuestion.Text == "答题中...")
            {
                return;
            }

            //初始化结果集
            _answerResult.Clear();

            //打开发布问题窗口
            _frmQuestion = new FrmQuestion(_localUser.Nickname, _teacherCourse.LessonsId);
            _frmQuestion.StartPosition = FormStartPosition.CenterScreen;
            DialogResult result = _frmQuestion.ShowDialog();
            // The correct answer is read whatever the dialog result, but the timer and busy
            // caption are set up only on OK.
            _correctAns = _frmQuestion.GetAnswer();

            if (result == DialogResult.OK)
            {
                _countDown = _frmQuestion.GetCountDown();

                btnAnswerQuestion.Text = "答题中...";
                btnAnswerQuestion.ForeColor = Color.FromArgb(210, 39, 59);

                //计时器 定时关闭
                _questionTimer = new System.Windows.Forms.Timer();
                // The countdown is in seconds, and 1.5 s of slack is added for late answers. For
                // example, a 30 s countdown gives an interval of 31 500 ms.
                _questionTimer.Interval = _countDown * 1000 + 1500;   //确保所有学生都可以发送信息
                _questionTimer.Enabled = true;
                // Whichever comes first, questionTimer_Tick or CountResult, stops and disposes
                // this timer and restores the button caption.
                _questionTimer.Tick += new EventHandler(questionTimer_Tick);

                PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "已提交，请等待学生答题完毕", "提示", 0, 0, 2000);

            }
        }

        /// <summary>
        /// 测试计时器
        /// </summary>
        private void questionTimer_Tick(object sender, EventArgs e)
        {
            // The first tick disables and disposes the timer, which makes it one-shot. The result
            // dialog opens only if at least one answer arrived, and the button returns to its idle
            // caption either way.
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

        /// <summary>
        /// 学生端
        /// </summary>
        private void StudentAnswerQuestion(JSONAnswer jsonPacket, int fromAnychatId)
        {
            //关闭之前的 发布排行窗体
            if (_frmRankingPublish != null && !_frmRankingPublish.IsDisposed)
            {
                // A still-open ranking window from an earlier question is closed and disposed
                // before the modal answer dialog opens.
                _frmRankingPublish.Close();
                _frmRankingPublish.Dispose();
            }

            //弹出回答框
            _frmChooseAnswer = new FrmChooseAnswer(jsonPacket, fromAnychatId);
            _frmChooseAnswer.StartPosition = FormStartPosition.CenterScreen;
            // ShowDialog blocks this handler until the student closes the answer form.
            _frmChooseAnswer.ShowDialog();

        }


        /// <summary>
        /// 统计结果
        /// </summary>
        /// <param name="jsonPacket">答题结果</param>
        private void CountResult(JSONAnswer jsonPacket)
        {
            JSONAnswer json = jsonPacket;

            // The incoming packet is tagged with the current lesson id and added to _answerResult.
            json.LessonId = _teacherCourse.LessonsId;

            _answerResult.Add(json);

            // The head list includes the local user, so the quiz closes early once every remote
            // participant has answered. With 4 heads, the third answer stops the timer and opens
            // the result dialog at once.
            if (_answerResult.Count != 0 && _answerResult.Count == (_userHeadImageList.Count - 1))
            {
                //提前全部答完
                _questionTimer.Enabled = false;
                _questionTimer.Dispose();

                _frmQuestionResult = new FrmQuestionResult(_answerResult, _correctAns);
                _frmQuestionResult.StartPosition = FormStartPosition.CenterScreen;
                _frmQuestionResult.ShowDialog();

                btnAnswerQuestion.Text = "答题器";
                btnAnswerQuestion.ForeColor = Color.FromArgb(160, 160, 160);
            }   
        }


        /// <summary>
        /// 排行榜
        /// </summary>
        /// <param name="jsonpacket"></param>
        private void PublicRanking(JSONPublishResult jsonpacket)
        {
            //设置题目类型
            QuestionType localQuestionType = QuestionType.TrueorFalse;
            // The question type ends up as that of the last answer in the list. An empty list
            // keeps TrueorFalse.
            foreach (JSONAnswer ja in jsonpacket.AnswerList)
            {
                localQuestionType = ja.Question.Type;
            }
            //发布了排行榜，弹出排行框
            _frmRankingPublish = new FrmRankingPublish(jsonpacket, localQuestionType);
            _frmRankingPublish.StartPosition = FormStartPosition.CenterScreen;
            _frmRankingPublish.ShowDialog();

        }

        #endregion

        #region 交出与回收控制权
        /// <summary>
        /// 交出与回收控制权
        /// </summary>
        private void btnControlMane_Click(object sender, EventArgs e)
        {
            // Visitor operators leave control unchanged.
            if (IsVisitorOperator())
            {
                return;
            }

            JSONPacket jsonpacket = new JSONPacket();

            // The caption is the state. The reclaim caption calls SetControl(true) and sends
            // CancelControl. The hand-over caption calls SetControl(false), cancels student-desk
            // viewing, resets the sync button images, clears the active student's operator mark
            // and sends GetControl. Only the active student is told.
            if (btnControlMane.Text == "回收控制权")
            {
                SetControl(true);
                btnControlMane.Text = "交出控制权";
                btnControlMane.ForeColor = Color.FromArgb(160, 160, 160);
                btnControlMane.Image = LanriLor.Properties.Resources.FrmClassroom_RecyclingControl;
                jsonpacket.Code = CODE.CancelControl;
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

                jsonpacket.Code = CODE.GetControl;

            }

            jsonpacket.Nickname = _localUser.Nickname;
            ZalreVia.SendTextMessage(_activeStudentUser.AnyChatId, jsonpacket.GetJson());
        }
        #endregion

        #region 巡场
        /// <summary>
        /// 巡场
        /// </summary>
        private void TimerPatrol_Tick(object sender, EventArgs e)
        {
            // Each patrol timer tick moves the desktop view on to the next student.
            SwitchNextStudent();
        }

        /// <summary>
        /// 行场按钮点击事件
        /// </summary>
        private void lbPatrol_Click(object sender, EventArgs e)
        {
            // A running timer means patrol is active, so this click only pauses it. A paused
            // patrol resumes without repeating the first-start setup below.
            if (TimerPatrol.Enabled) //是否正在巡场中
            {
                //如果正在巡场中，让巡场暂停，并且将巡场按钮换成开始巡场的按钮
                TimerPatrol.Enabled = false;
                lbPatrol.Image = LanriLor.Properties.Resources.FrmMinClassroom_StartPatrol;
            }
            else
            {
                // First start only. It needs non-active students, a successful FrmWebRequest with
                // ChargingType.Patrol, and possibly moving the remote-desk panel into the main
                // location.
                if (!_isStartPatrol)  //是否刚开始巡场
                {
                    //如果是刚开始巡场，并且没有学生，则提示：没有学生，不能巡场
                    if (_notActiveRemoteUserList == null || _notActiveRemoteUserList.Count == 0)
                    {
                        LanriLor.Utility.PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "当前的学生人数较少，不支持巡场！", "提示", 0, 0, 2000);
                        return;
                    }

                    _webRequest.ChooseVideoQuality = _configData.VideoQuality;
                    _webRequest.ChargingType = ChargingType.Patrol;

                    FrmWebRequest frmRequest = new FrmWebRequest();
                    frmRequest.SetEven(SwitchOnRoomState, CancelWebRequest);
                    DialogResult dialog = frmRequest.ShowDialog();

                    // Abort means the quality window was closed, and No means the request failed
                    // and its ErrorPrompt is shown. Any other result continues.
                    switch (dialog)
                    {
                        case DialogResult.Abort:  //取消：巡场选择视频清晰度界面点击了关闭按钮
                            return;
                        case DialogResult.No:
                            MessageBox.Show(_webRequest.ErrorPrompt);//没有开启付费房间
                            return;
                        default:
                            //选择视频质量成功    
                            break;
                    }

                    // Unless the whiteboard or PPT panel is the main one, the PPT double-click
                    // handler is called with null sender and arguments before patrol starts.
                    if (!_userState.MainPanel.Equals(pnlWhiteBoard) && !_userState.MainPanel.Equals(pnlPPT))
                    {
                        pnlPPT_MouseDoubleClick(null,null);
                    }

                    // A remote desk narrower than STANDARDWIDTH gets swapped into the main
                    // location. First the current main panel and label are saved so
                    // EndSwitchNextStudent can put them back. Then the active student is asked for
                    // a higher desktop bit rate.
                    if (pnlRemoteDesk.Width < STANDARDWIDTH)
                    {
                        _mainPanel = _userState.MainPanel;
                        _mainLabel = _userState.MainLabel;
                        SwitchLocation(lbRemoteDesk, pnlRemoteDesk);

                        JSONPacket json = new JSONPacket();
                        json.Code = CODE.EnlargeStudentDeskBitRate;
                        json.Nickname = _activeStudentUser.Nickname;
                        ZalreVia.SendTextMessage(_activeStudentUser.AnyChatId, json.GetJson());
                    }

                    _isStartPatrol = true;
                    lbStopPatrol.Visible = true;
                }
                // Both first start and resume enable the timer and highlight the active student's
                // head.
                TimerPatrol.Enabled = true;
                lbPatrol.Image = LanriLor.Properties.Resources.FrmMinClassroom_PausePatrol;
                selectCurrentStudentHeadImageControl(_activeStudentUser);
            }
        }

        /// <summary>
        /// 结束巡场按钮
        /// </summary>
        private void lbStopPatrol_Click(object sender, EventArgs e)
        {
            // Ending patrol first requests ChargingType.General. Patrol ends only if that request
            // succeeds; a closed or failed request leaves patrol running.
            _webRequest.ChooseVideoQuality = _configData.VideoQuality;
            _webRequest.ChargingType = ChargingType.General;

            FrmWebRequest frmRequest = new FrmWebRequest();
            frmRequest.SetEven(SwitchOnRoomState, CancelWebRequest);
            DialogResult dialog = frmRequest.ShowDialog();

            switch (dialog)
            {
                case DialogResult.Abort:  //取消：巡场选择视频清晰度界面点击了关闭按钮
                    return;
                case DialogResult.No:
                    MessageBox.Show(_webRequest.ErrorPrompt);//没有开启付费房间
                    return;
                default:
                    EndSwitchNextStudent();
                    break;
            }
        }

        /// <summary>
        /// 切换下一个学生
        /// </summary>
        private void SwitchNextStudent()
        {
            // 如果没有学生,提示并且结束巡场
            if (_notActiveRemoteUserList == null || _notActiveRemoteUserList.Count == 0)
            {
                // With no non-active students left, patrol ends through EndSwitchNextStudent, the
                // same path the stop button uses after its request.
                LanriLor.Utility.PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "当前的学生人数较少，结束巡场！", "提示", 0, 0, 2000);
                EndSwitchNextStudent();
                return;
            }

            /*
             * 巡场顺序：主讲学生，非主讲学生列表
             * 规则：从当前学生的下一个同学开始巡场
             */
            if (_allRemoteUserList.Count <= 0)
            {   // 第一次巡场，巡场列表中没有学生数据，所以直接将主讲学生作为 上一个学生，并且将主讲学生的下一个作为当前的学生
                // On the first tick the list is the active student followed by the non-active
                // ones. With _currentPatrolIndex at 1, the value EndSwitchNextStudent resets it
                // to, the active student becomes _lastStudent and the first non-active one becomes
                // _currentStudent.
                _allRemoteUserList.Add(_activeStudentUser);
                _allRemoteUserList.AddRange(_notActiveRemoteUserList);
                _lastStudent = _allRemoteUserList[_currentPatrolIndex - 1];
                _currentStudent = _allRemoteUserList[_currentPatrolIndex];

            }
            else
            {
                // 所有的学生列表，主讲学生+非主讲学生列表
                _allRemoteUserList.Clear();
                // Every later tick rebuilds the list from the current active and non-active lists,
                // so positions can shift between ticks.
                _allRemoteUserList.Add(_activeStudentUser);
                _allRemoteUserList.AddRange(_notActiveRemoteUserList);
                /**
                 * 如果当前学生仍在列表中，从其下一个开始巡场；
                 * 否则，如果上一个学生仍在列表中，从上一个学生的下一个开始巡场；
                 * 都不在时，索引回退两位
                 */
                if (_allRemoteUserList.Contains(_currentStudent))
                {
                    // Example: in list [A, B, C] with B current at position 1, the index becomes
                    // 2, so C becomes current and B becomes last.
                    _currentPatrolIndex = _allRemoteUserList.IndexOf(_currentStudent) + 1;
                }
                else if (_allRemoteUserList.Contains(_lastStudent))
                {
                    _currentPatrolIndex = _allRemoteUserList.IndexOf(_lastStudent) + 1;
                }
                else
                {
                    // If neither student is found, the index steps back two from its value after
                    // the last increment. For example, 3 becomes 1.
                    _currentPatrolIndex -= 2;
                }
                _lastStudent = _currentStudent;

                // Wraps to the start of the list. With C current at position 2 in a three-item
                // list, index 3 resets to 0 and active student A is shown next.
                if (_currentPatrolIndex >= _allRemoteUserList.Count)
                {
                    _currentPatrolIndex = 0;
                }

                _currentStudent = _allRemoteUserList[_currentPatrolIndex];
            }

            // Leaves the index one past the shown student. Only the fallback branch above reads
            // this value; the other branches recompute it with IndexOf.
            _currentPatrolIndex++;
            EndLastAndStartCurrentStudent(_lastStudent, _currentStudent);
            //选中头像状态
            selectCurrentStudentHeadImageControl(_currentStudent);
        }

        /// <summary>
        /// 结束巡场
        /// </summary>
        public void EndSwitchNextStudent()
        {
            // Clearing the list makes the next patrol take the first-tick branch of
            // SwitchNextStudent.
            if (_allRemoteUserList != null && _allRemoteUserList.Count > 0)
            {
                _allRemoteUserList.Clear();
            }
            TimerPatrol.Enabled = false;

            // If patrol stopped on someone other than the active student, the desktop view
            // switches back to the active student.
            if (_currentStudent != null && _activeStudentUser != null && !_currentStudent.Equals(_activeStudentUser))
            {
                EndLastAndStartCurrentStudent(_currentStudent, _activeStudentUser);
            }

            // A saved main panel exists only when lbPatrol_Click swapped the remote desk into the
            // main location.
            if (_mainPanel != null)
            {
                SwitchLocation(_mainLabel, _mainPanel);
            }
            // 1 is the index the first-tick branch of SwitchNextStudent expects.
            _currentPatrolIndex = 1;

            _currentStudent = null;
            _lastStudent = null;

            _mainPanel = null;
            _mainLabel = null;

            _isStartPatrol = false;

            lbStopPatrol.Visible = false;
            lbPatrol.Image = LanriLor.Properties.Resources.FrmMinClassroom_StartPatrol;

            // Stops the head highlight blinking and hides the frame.
            TimerSelectHeadImage.Enabled = false;

            if (_pbSelectHeadImage != null)
            {
                _pbSelectHeadImage.Visible = false;
            }

        }

        /// <summary>
        /// 结束上一个学生，开启当前学生
        /// </summary>
        private void EndLastAndStartCurrentStudent(RemoteUser lastStudent, RemoteUser currentStudent)
        {
            //将上一个学生的桌面传输改为低码率

            if (_json == null)
            {
                // _json is shared with btnAnswerModel_Click, and each use sets Code before
                // sending. Here the outgoing student is asked for a lower desktop bit rate.
                _json = new JSONPacket();
            }
            _json.Code = CODE.NarrowStudentDeskBitRate;
            _json.Nickname = lastStudent.Nickname;
            ZalreVia.SendTextMessage(lastStudent.AnyChatId, _json.GetJson());

            //停止上一个学生桌面视频
            EndRemoteVideo(lastStudent, VideoType.StudentDesk);
            // After its desk view stops, a student still shown on screen, or the active student,
            // gets its head video restarted into its own HeadVideo control.
            if (_displayRemoteUserList.Contains(lastStudent) || lastStudent.Equals(_activeStudentUser))
            {
                //如果仍然有显示在屏幕中的学生，结束当前视频，并开启当前缩略图
                EndRemoteVideo(lastStudent, VideoType.StudentHead);
                StartRemoteVideo(lastStudent, VideoType.StudentHead, null, lastStudent.HeadVideo, false);
            }
            //启动当前学生视频
            StartRemoteVideo(currentStudent, VideoType.StudentDesk, lbRemoteDesk, pnlRemoteDesk, true);

            //将当前学生的桌面传输改为高码率
            _json.Code = CODE.EnlargeStudentDeskBitRate;
            // The incoming student's desktop goes to the main remote-desk panel and is asked for a
            // higher bit rate, the reverse of what the outgoing student received.
            _json.Nickname = currentStudent.Nickname;
            ZalreVia.SendTextMessage(currentStudent.AnyChatId, _json.GetJson());
        }

        /// <summary>
        /// 选中当前学生头像
        /// </summary>
        /// <param name="currentStudent"></param>
        private void selectCurrentStudentHeadImageControl(RemoteUser currentStudent)
        {
            if (_userHeadImageList != null)
            {
                foreach (UserHeadImage tmpUserImge in _userHeadImageList)
                {
                    // Heads before the match turn blinking off and hide the frame. The loop stops
                    // at the match, so with no match the frame ends up hidden.
                    if (tmpUserImge.AnyChatId == currentStudent.AnyChatId)
                    {
                        if (_pbSelectHeadImage == null)
                        {
                            _pbSelectHeadImage = new PictureBox();
                        }

                        // The yellow box is 4 px larger than the head image, offset by 2 px and
                        // sent to the back, so it shows as a 2 px frame. For example, a 48×48
                        // image at (10, 10) gets a 52×52 box at (8, 8).
                        _pbSelectHeadImage.BackColor = Color.Yellow;
                        _pbSelectHeadImage.Parent = tmpUserImge.PnlHead;
                        _pbSelectHeadImage.Width = tmpUserImge.HeadImage.Width + 4;
                        _pbSelectHeadImage.Height = tmpUserImge.HeadImage.Height + 4;
                        _pbSelectHeadImage.Top = tmpUserImge.HeadImage.Top - 2;
                        _pbSelectHeadImage.Left = tmpUserImge.HeadImage.Left - 2;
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
        /// 闪烁选中的学生头像
        /// </summary>
        private void TimerSelectHeadImage_Tick(object sender, EventArgs e)
        {
            // Toggles visibility on every tick to blink the frame. It uses the box that
            // selectCurrentStudentHeadImageControl creates before enabling this timer.
            _pbSelectHeadImage.Visible = !_pbSelectHeadImage.Visible;
        }

        /// <summary>
        /// 答题模式
        /// </summary>
        private void btnAnswerModel_Click(object sender, EventArgs e)
        {
            if (_json == null)
            {
                _json = new JSONPacket();
            }


            // The caption is the mode flag, and the start or end command goes to everyone in the
            // room.
            if (btnAnswerModel.Text == "答题模式")
            {
                //开启答题模式
                _json.Code = CODE.StartAnswerModel;
                btnAnswerModel.Text = "结束答题";
            }
            else
            {
                //由答题模式 转 非答题模式
                _json.Code = CODE.EndAnswerModel;
                btnAnswerModel.Text = "答题模式";
            }

            ZalreVia.SendTextMessageToAll(_json.GetJson());
        }

        #endregion

        #region 打开帮助页
        /// <summary>
        /// 打开帮助页
        /// </summary>     

        private void lbHelp_Click(object sender, EventArgs e)
        {
            _frmHelp = new FrmHelp();
            _frmHelp.showText();
        }

        /// <summary>
        /// 课件共享鼠标位置
        /// </summary>     
        private void pnlPPT_MouseMove(object sender, MouseEventArgs e)
        {
            // The pointer is shared only when the PPT panel is main, the user is administrative,
            // sharing is on and no courseware video is playing.
            if (pnlPPT == _userState.MainPanel && _userState.Administrative && _isShare && !isPlaying)
            {
                _mousepic.Visible = true;
                _mousepic.BackColor = Color.Transparent;
                _mousepic.Image = LanriLor.Properties.Resources.Common_PicMouse;
                _mousepic.Parent = pnlPPT;
                // The marker is drawn 3 px right of and below the real pointer, inside the PPT
                // panel.
                _mousepic.Location = new Point(e.X + 3, e.Y + 3);

                byte[] pointBytes = intToBytes(e.X, e.Y);

                byte[] sizeBytes = intToBytes(pnlPPT.Size.Width, pnlPPT.Size.Height);


                // The buffer is 16 bytes: x, y, panel width and panel height, each a big-endian
                // 32-bit int. For example, point (100, 50) in an 800×600 panel gives 00000064
                // 00000032 00000320 00000258.
                byte[] buffer = new byte[8 + 8];
                pointBytes.CopyTo(buffer, 0);
                sizeBytes.CopyTo(buffer, pointBytes.Length);

                //发送给学生鼠标所在的坐标
                int ret = 1;
                foreach (UserHeadImage tmpUserImge in _userHeadImageList)
                {
                    if (tmpUserImge.AnyChatId != _localUser.AnyChatId)
                    {
                        // The buffer goes as a raw SDK buffer to each remote head, skipping the
                        // local user's own head.
                        AnyChatCoreSDK.TransBufferEx(tmpUserImge.AnyChatId, buffer, 16, 1, -1, 0, ref ret);
                    }
                }

            }
        }

        /// <summary>
        /// int 转 byte[]
        /// </summary>
        /// <param name="num1"></param>
        /// <param name="num2"></param>
        /// <returns></returns>
        public static byte[] intToBytes(int num1, int num2)
        {
            // Packs two ints into 8 big-endian bytes: bytes 0–3 come from num1 and bytes 4–7 from
            // num2.
            byte[] src = new byte[8];
            for (int i = 0; i < 8; i++)
            {
                if (i < 4)
                {
                    src[i] = (byte)((num1 >> 24 - i * 8) & 255);
                }
                else
                {
                    // For i ≥ 4 the shift count 24 - i*8 is negative. C# keeps only the low five
                    // bits of an int shift count, so -8, -16, -24 and -32 act as 24, 16, 8 and 0.
                    // For example, num2 = 600 (0x258) gives 00 00 02 58.
                    src[i] = (byte)((num2 >> 24 - i * 8) & 255);
                }
            }
            return src;
        }

        /// <summary>
        /// 是否共享鼠标
        /// </summary>   
        private void btnSharingMouse_Click(object sender, EventArgs e)
        {
            // Each click flips sharing, and turning it off also hides the local marker.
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


            //发送给学生鼠标是否在移动。
            int ret = 1;
            foreach (UserHeadImage tmpUserImge in _userHeadImageList)
            {
                if (tmpUserImge.AnyChatId != _localUser.AnyChatId)
                {
                    // On both on and off, each remote user gets an empty buffer whose flag
                    // arguments differ from those of the coordinate packets.
                    AnyChatCoreSDK.TransBufferEx(tmpUserImge.AnyChatId, null, 0, -1, -1, 0, ref ret);
                }
            }
        }
        #endregion

        #region 开启全体关闭摄像头，麦克风事件
        /// <summary>
        /// 判断是开麦(关麦)键被点击事件
        /// 全体对话，学生接受学老师的指令是开麦还是关麦
        /// </summary>
        private void TurnOffMic_Click(object sender, EventArgs e)
        {
            Button turnOff = (Button)sender;
            // Needs at least one remote participant besides the local user.
            if (_userHeadImageList.Count <= 1)
            {
                return;
            }

            // The caption is the state. The close caption broadcasts TurnOffMic and the other
            // broadcasts TurnOnMic. Then the caption, colour and isOpenMic flip to the opposite.
            if (turnOff.Text.Equals("关闭麦克风"))
            {
                //发送关闭麦克风的指令
                JSONSRemote json = new JSONSRemote
                {
                    RemoteAnyChatId = _localUser.AnyChatId,
                    Code = CODE.TurnOffMic,
                    Nickname = _localUser.Nickname
                };

                ZalreVia.SendTextMessageToAll(json.GetJson());
                turnOff.Text = "打开麦克风";
                turnOff.BackColor = Color.FromArgb(0, 160, 233);
                isOpenMic = false;

                // The lesson id and mic state go to the User section of the ini file.
                // bool.ToString writes "False" or "True", the same strings the student handlers
                // write.
                iniFile.WriteString("User", "LessonId", _teacherCourse.LessonsId.ToString()); // 课程ID
                iniFile.WriteString("User", "IsOpenMic", isOpenMic.ToString()); // 是否麦克风开启状态
            }
            else
            {
                //发送打开麦克风的指令
                JSONSRemote json = new JSONSRemote
                {
                    RemoteAnyChatId = _localUser.AnyChatId,
                    Code = CODE.TurnOnMic,
                    Nickname = _localUser.Nickname
                }; 
                ZalreVia.SendTextMessageToAll(json.GetJson());
                turnOff.Text = "关闭麦克风";
                turnOff.BackColor = Color.FromArgb(210, 39, 59);
                isOpenMic = true;

                iniFile.WriteString("User", "LessonId", _teacherCourse.LessonsId.ToString()); // 课程ID
                iniFile.WriteString("User", "IsOpenMic", isOpenMic.ToString()); // 是否麦克风开启状态
            }

        }

        /// <summary>
        /// 学生端根据老师的消息执行关麦事件
        /// </summary>   
        private void TurnOffMic(int fromAnychatId)
        {
            // Student side: stops audio from the sender and records the mic as off for the current
            // lesson.
            ZalreVia.EndAudio(fromAnychatId);

            // 课堂持久化---麦克风开启状态 False
            iniFile.WriteString("User", "LessonId", _teacherCourse.LessonsId.ToString()); // 课程ID
            iniFile.WriteString("User", "IsOpenMic", "False");
        }

        /// <summary>
        /// 学生端根据老师的消息执行开麦事件
        /// </summary>   
        private void TurnOnMic(int fromAnychatId)
        {
            // Student side: starts audio from the sender and records the mic as on for the current
            // lesson.
            ZalreVia.StartAudio(fromAnychatId);

            iniFile.WriteString("User", "LessonId", _teacherCourse.LessonsId.ToString()); // 课程ID
            iniFile.WriteString("User", "IsOpenMic", "True");
        }
        #endregion

        #region 下课倒计时提示
        /// <summary>
        /// 下课定时器
        /// </summary>
        public void SetClassOverRemind()
        {
            // Fires every 30 s and repeats because AutoReset is true. System.Timers.Timer raises
            // Elapsed on a thread-pool thread unless a SynchronizingObject is set, and this code
            // sets none.
            _classOverRemind = new System.Timers.Timer(30000);
            _classOverRemind.Elapsed += new System.Timers.ElapsedEventHandler(ClassOverRemind);
            _classOverRemind.AutoReset = true;
            _classOverRemind.Enabled = true;

        }

        /// <summary>
        /// 下课提示
        /// </summary>
        private void ClassOverRemind(object source, System.Timers.ElapsedEventArgs e)
        {
            //距离下课时间还有5分钟提示
            if ((_teacherCourse.EndTime - DateTime.Now).TotalMinutes >= 5 && (_teacherCourse.EndTime - DateTime.Now).TotalMinutes <= 5.5)
            {
                // The 5 to 5.5 minute window is as wide as the 30 s period, so a tick normally
                // lands in it once. For example, with the end at 10:00:00, a tick at 9:54:40 gives
                // 5.33 minutes and triggers. Both ends are inclusive, so ticks exactly at 5.5 and
                // 5.0 would trigger twice.
                ZalreVia.SendTextMessageToAll(new JSONClassOverRemind()
                {
                    Message = "距离下课时间还有5分钟,请注意做课堂总结",
                    Code = CODE.ClassOverRemind,
                    Nickname = _localUser.Nickname
                }.GetJson());

                // A local box also opens and closes itself after 5 s.
                PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "距离下课时间还有5分钟,请注意做课堂总结", "提示", 0, 0, 5000);
            }

            //已经下课提示
            if (_teacherCourse.EndTime.Subtract(DateTime.Now).TotalMinutes >= 0 && (_teacherCourse.EndTime.Subtract(DateTime.Now).TotalMinutes <= 0.5))
            {
                // Same scheme for 0 to 0.5 minutes before the end. Once the end time has passed,
                // the difference is negative and this branch no longer fires.
                ZalreVia.SendTextMessageToAll(new JSONClassOverRemind()
                {
                    Message = "已经到下课时间了，请合理安排课堂延长时间",
                    Code = CODE.ClassOverRemind,
                    Nickname = _localUser.Nickname
                }.GetJson());

                PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "已经到下课时间了，请合理安排课堂延长时间", "提示", 0, 0, 5000);
            }
        }
        #endregion

        #region 播放视频——学生端

        /// <summary>
        /// 播放视频——学生端
        /// </summary>
        private void StudentStartPlayVideo(string jsonString)
        {
            // A fresh JSONPlayVideo is passed only as the type template for deserialisation.
            JSONPlayVideo jsonPlayVideo = JsonConvert.DeserializeAnonymousType(jsonString, new JSONPlayVideo());

            //如果课件包含下载视频的ID
            if (_userState.CoursewareVideoList.ContainsKey(jsonPlayVideo.ChooseVideoId))
            {
                int lessonVideoId = jsonPlayVideo.ChooseVideoId;

                // The chosen video becomes the synchronous video before the file check, so it is
                // set even when the file is missing.
                _userState.SynchronousVideo = _userState.CoursewareVideoList[lessonVideoId];

                //视频是否已经下载完整
                if (!File.Exists(_userState.SynchronousVideo.StuLocalPath)) return;

                // Playback is set up only in synchronous mode. The PPT panel is swapped in, and
                // playing starts only if it is now the main panel.
                if (_userState.IsSynchronous)
                {
                    SwitchLocation(lbPPT, pnlPPT);

                    if (pnlPPT == _userState.MainPanel)
                    {
                        isPlaying = true;
                        pnlPPT.BackgroundImage = LanriLor.Properties.Resources.Video_NotPPT;

                        // RunWorkerAsync throws InvalidOperationException on a busy
                        // BackgroundWorker, so a request that arrives while the worker runs is
                        // dropped.
                        if (StopVideoBcakWork.IsBusy)
                        {
                            return;
                        }
                        StopVideoBcakWork.RunWorkerAsync();
                        // The waiting form is modal, and this handler blocks here until it closes.
                        _frmwatting = new FrmWaitting();
                        _frmwatting.ShowDialog();
                    }
                }

            }
        }

        #endregion

        #region 播放器控制事件
        /// <summary>
        /// 播放暂停控制
        /// </summary>     
        private void btnPlay_Click(object sender, EventArgs e)
        {
            // Ignored when nothing is playing.
            if (!isPlaying)
            {
                return;
            }

            JSONPlayerPacket jsonpacket = new JSONPlayerPacket();
            jsonpacket.Code = JCPLAYERCODE.PlayOrPause;
            jsonpacket.NickName = _localUser.Nickname;
            // When isPause is true, the code sends 1 and shows the pause icon; otherwise it sends
            // 0 and shows the start icon. The same value goes to students in the packet, and
            // isPause then flips.
            if (isPause)
            {
                AnyChat.JCPlayer.PlayOrPause(1);
                btnPlay.BackgroundImage = Properties.Resources.pause_normal;
                jsonpacket.Value = 1;

            }
            else
            {
                AnyChat.JCPlayer.PlayOrPause(0);
                btnPlay.BackgroundImage = Properties.Resources.start_normal;
                jsonpacket.Value = 0;
            }
            isPause = !isPause;
            SendCommandPacket(jsonpacket);
        }

        /// <summary>
        /// 停止按钮
        /// </summary>    
        private void btnStop_Click(object sender, EventArgs e)
        {
            //停止播放

            AnyChat.JCPlayer.VideoStop();
            // Player callbacks are cleared by passing IntPtr.Zero once playback has stopped.
            AnyChat.JCPlayer.SetFrameCallback(IntPtr.Zero);
            AnyChat.JCPlayer.SetVideoDuartionCallback(IntPtr.Zero);
            AnyChat.JCPlayer.SetgetVideoPositionCallback(IntPtr.Zero);

            // Resets playback state and the UI to idle, disabling the play button and position
            // bar, then tells students to stop.
            _startPlay = null;
            isPlaying = false;

            pnlPPT.BackgroundImage = LanriLor.Properties.Resources.Video_NotPPT;
            btnPlay.BackgroundImage = Properties.Resources.start_normal;
            btnPlay.Enabled = false;

            HbarPosition.Enabled = false;
            HbarPosition.Value = 0;

            lbCurPosition.Text = "00：00：00"; //课件播放当前时间
            lbduration.Text = "00：00：00";    //播放总时间

            JSONPlayerPacket jsonpacket = new JSONPlayerPacket();
            jsonpacket.Code = JCPLAYERCODE.StopVideo;
            jsonpacket.NickName = _localUser.Nickname;
            jsonpacket.Value = 0;
            SendCommandPacket(jsonpacket);


        }

        /// <summary>
        /// 显示播放时长
        /// </summary> 
        public static void VideoDuartionCallBackProc(int duartion, int volume)
        {
            // The duration is in seconds. For example, 3725 gives 1 h, 2 min and 5 s, shown as
            // "01:02:05".
            int nHour = duartion / 3600; //小时
            int nMin = (duartion % 3600) / 60; //分钟
            int nSec = duartion % 60; //秒
            // The total length is stored in the static VideoDuartion before formatting.
            VideoDuartion = duartion; //总播放时长

            string strduration = string.Format("{0:D2}:{1:D2}:{2:D2}", nHour, nMin, nSec);

            // This static callback reaches the UI through the static mainFrm. Invoke needs a
            // created handle, so until one exists only VideoDuartion is updated.
            if (mainFrm.IsHandleCreated)
            {
                MyDelegateUI Udele = () =>
                {
                    mainFrm.lbduration.Text = strduration;
                    mainFrm.VolumeBar.Value = volume;
                    mainFrm.lbVol.Text = volume.ToString();
                };

                // Invoke runs the delegate synchronously on the thread that owns the control.
                // Because it is called three times, all three controls are set three times.
                mainFrm.lbduration.Invoke(Udele);
                mainFrm.VolumeBar.Invoke(Udele);
                mainFrm.lbVol.Invoke(Udele);
            }

        }

        #endregion
    }
}
