/*
 * Runs a video player that is shared across a classroom session. Local button and slider handlers
 * drive JCPlayer, and when the local user is administrative, SendCommandPacket broadcasts each
 * action as a JSON packet to every other participant. Static callbacks registered with the player
 * report the length and the current position, which are formatted as hh:mm:ss and written to
 * mainFrm's controls through Invoke. A background worker first stops any earlier playback while
 * filling a waiting progress bar, then starts playback on a separate thread named "player". The
 * static isPlaying flag is shared by the callbacks, the handlers and the static accessors.
 */
using LanriLor.AnyChat;
using LanriLor.Properties;
using LanriLor.Utility;
using LanriLor.Model;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Linq;

namespace LanriLor.UI.Common
{
    public partial class FrmMidClassroom : Form
    {
        #region 播放器控制
        /// <summary>
        /// 停止视频播放
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnStop_Click(object sender, EventArgs e)
        {
            // Playback is stopped and all three player callbacks are cleared before the controls
            // are reset, so no callback can write the old position or length back afterwards.
            JCPlayer.VideoStop();
            JCPlayer.SetFrameCallback(IntPtr.Zero);
            JCPlayer.SetVideoDuartionCallback(IntPtr.Zero);
            JCPlayer.SetgetVideoPositionCallback(IntPtr.Zero);
            // Clearing _startPlay makes StopVideoBcakWork_DoWork skip its stop-and-wait step the
            // next time synchronized playback begins.
            _startPlay = null;
            isPlaying = false;
            this.pnlPPT.BackgroundImage = Resources.Video_NotPPT;
            this.btnPlay.BackgroundImage = Resources.start_normal;
            this.btnPlay.Enabled = false;
            this.HbarPosition.Enabled = false;
            this.HbarPosition.Value = 0;
            this.lbCurPosition.Text = "00：00：00";
            this.lbduration.Text = "00：00：00";
            // Other participants get a StopVideo packet with value 0. SendCommandPacket sends it
            // only if the local user is administrative.
            JSONPlayerPacket packet = new JSONPlayerPacket();
            packet.Code = JCPLAYERCODE.StopVideo;
            packet.NickName = _localUser.Nickname;
            packet.Value = 0;
            //发送数据包
            SendCommandPacket(packet);
        }

        /// <summary>
        /// 开始播放回调函数
        /// </summary>
        /// <param name="duartion"></param>
        /// <param name="volume"></param>
        public static void VideoDuartionCallBackProc(int duartion, int volume)
        {
            // Converts seconds to hh:mm:ss, for example 3725 gives 1 hour, 2 minutes and 5
            // seconds, shown as "01:02:05".
            int hour = duartion / 3600;
            int minute = (duartion % 3600) / 60;
            int second = duartion % 60;
            // The stored length is the divisor that GetVideoPositionCallbackProc uses to scale the
            // progress bar and the value it checks to detect the end of the video.
            VideoDuartion = duartion;
            string strduration = string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minute, second);
            #region 获取正确的视频窗体句柄
            // Invoke needs a window handle, so the update is dropped if the form's handle does not
            // exist yet.
            if (!mainFrm.IsHandleCreated)
                return;
            #endregion
            // The label and slider updates run through Invoke on the thread that owns the
            // controls.
            MyDelegateUI del = delegate ()
            {
                mainFrm.lbduration.Text = strduration;
                mainFrm.VolumeBar.Value = volume;
                mainFrm.lbVol.Text = volume.ToString();
            };
            mainFrm.lbduration.Invoke(del);
            mainFrm.VolumeBar.Invoke(del);
            mainFrm.lbVol.Invoke(del);
        }

        /// <summary>
        /// 获取当前视频进度回调
        /// </summary>
        /// <param name="CurrentClock"></param>
        public static void GetVideoPositionCallbackProc(int CurrentClock)
        {
            int pos = 0;
            int hour = CurrentClock / 3600;
            int minute = (CurrentClock % 3600) / 60;
            int second = CurrentClock % 60;
            string currentclock = string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minute, second);
            // Scales the position to thousandths of the length, for example 50 seconds into a
            // 200-second video gives 250.
            pos = 1000 * CurrentClock / VideoDuartion;
            // End of video is detected when the position reaches or passes the stored length.
            if (VideoDuartion > 0 && CurrentClock >= VideoDuartion)
            {
                // The end-of-video cleanup still unregisters the callbacks and stops the player
                // when the form has no handle; only the panel image change is skipped.
                if (mainFrm.IsHandleCreated)
                {
                    MyDelegateUI endDel = delegate ()
                    {
                        mainFrm.pnlPPT.BackgroundImage = Resources.Video_NotPPT;
                    };
                    mainFrm.pnlPPT.Invoke(endDel);
                }
                JCPlayer.SetFrameCallback(IntPtr.Zero);
                JCPlayer.SetVideoDuartionCallback(IntPtr.Zero);
                JCPlayer.SetgetVideoPositionCallback(IntPtr.Zero);
                JCPlayer.VideoStop();
                isPlaying = false;
            }
            #region 获取正确的视频窗体句柄
            // Reached even after end-of-video cleanup, so the final position is still written to
            // the label and the bar.
            if (!mainFrm.IsHandleCreated)
                return;
            #endregion
            MyDelegateUI del = delegate ()
            {
                mainFrm.lbCurPosition.Text = currentclock;
                mainFrm.HbarPosition.Value = pos;
            };
            mainFrm.lbCurPosition.Invoke(del);
            mainFrm.HbarPosition.Invoke(del);
        }
        #endregion

        #region 进度条控制
        /// <summary>
        /// 调节进度条
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="Value"></param>
        private void HbarPosition_OnValueChanged(MyPlayBar.MusicBar sender, double Value)
        {
            // Seeks the local player first, then sends the same value as a SeekPosition packet to
            // the other participants.
            JCPlayer.VideoSeekBar((int)Value);
            JSONPlayerPacket packet = new JSONPlayerPacket();
            packet.Code = JCPLAYERCODE.SeekPosition;
            packet.NickName = _localUser.Nickname;
            packet.Value = (int)Value;
            //发送数据包
            SendCommandPacket(packet);
        }

        /// <summary>
        /// Sends only when _userState.Administrative is true; for other users, every call does
        /// nothing. The packet is serialized to JSON, converted to bytes once, and sent to each
        /// entry in _userHeadImageList except the local user's own AnyChatId.
        /// </summary>
        private void SendCommandPacket(JSONPlayerPacket packet)
        {
            if (_userState.Administrative)
            {
                // bufferId is passed by ref to every TransBufferEx call in the loop.
                int bufferId = 1;
                byte[] objBuffer = ByteConvertHelper.StringToBytes(JsonConvert.SerializeObject(packet));
                int tbyteLen = objBuffer.Length;

                //发送视频进度条
                foreach (var item in _userHeadImageList)
                {
                    if (item.AnyChatId != _localUser.AnyChatId)
                    {
                        ANYCHATAPI.AnyChatCoreSDK.TransBufferEx(item.AnyChatId, objBuffer, tbyteLen, 2, -1, 0, ref bufferId);
                    }
                }
            }
            
        }
        #endregion

        #region 调节音量
        /// <summary>
        /// 调节mute
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnVol_Click(object sender, EventArgs e)
        {
            JSONPlayerPacket packet = new JSONPlayerPacket();
            packet.Code = JCPLAYERCODE.UpdateVolume;
            packet.NickName = _localUser.Nickname;
            // Toggles mute. Muting saves the current slider value in tempVol and sets 0; unmuting
            // restores tempVol. For example, a slider at 60 sends 0 on mute and 60 on unmute.
            if (isMute)
            {
                #region 默认mute按钮显示
                this.btnVol.BackgroundImage = Resources.volume_normal;
                #endregion
                #region 显示滑块未变化前的值
                this.VolumeBar.Value = tempVol;
                this.lbVol.Text = tempVol.ToString();
                #endregion
                //调节视频音量
                JCPlayer.UpdateVol(tempVol);
                packet.Value = tempVol;
            }
            else
            {
                #region 保存当前滑块值
                tempVol = (int)this.VolumeBar.Value;
                #endregion
                #region 显示mute
                this.btnVol.BackgroundImage = Resources.volume_mute;
                #endregion
                #region 显示滑块为0
                this.VolumeBar.Value = 0;
                this.lbVol.Text = "0";
                #endregion
                //调节视频音量
                JCPlayer.UpdateVol(0);
                packet.Value = 0;
            }
            // The flag flips only after the UI and the player are updated, so the branch above
            // always reads the state from before the click.
            isMute = !isMute;

            //发送数据包
            SendCommandPacket(packet);
        }
        /// <summary>
        /// 滑动滑块调节音量
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="Value"></param>
        private void VolumeBar_OnValueChanged(MyPlayBar.MusicBar sender, double Value)
        {
            // The label shows the raw slider value. The player and the packet receive the value
            // capped at 100.
            this.lbVol.Text = ((int)Value).ToString();
            if ((int)Value >= 100)
            {
                Value = 100;
            }
            JCPlayer.UpdateVol((int)Value);
            JSONPlayerPacket packet = new JSONPlayerPacket();
            packet.Code = JCPLAYERCODE.UpdateVolume;
            packet.NickName = _localUser.Nickname;
            packet.Value = (int)Value;
            //发送数据包
            SendCommandPacket(packet);

        }
        #endregion

        #region 播放器按钮事件鼠标经过与离开
        /// <summary>
        /// The play button's image depends on isPause. Any other button gets the stop image, so
        /// these handlers suit only the play and stop buttons.
        /// </summary>
        void btn_MouseEnter(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            if (btn == btnPlay)
            {
                if (isPause)
                {
                    btn.BackgroundImage = Resources.start_focus;
                }
                else
                {
                    btn.BackgroundImage = Resources.pause_focus;
                }
                return;
            }
            else
            {
                btn.BackgroundImage = Resources.stop_focus;
            }
        }
        void btn_MouseLeave(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            if (btn == btnPlay)
            {
                if (isPause)
                {
                    btn.BackgroundImage = Resources.start_normal;
                }
                else
                {
                    btn.BackgroundImage = Resources.pause_normal;
                }
                return;
            }
            else
            {
                btn.BackgroundImage = Resources.stop_normal;
            }
        }
        #endregion

        #region 利用AnyChat SDK视频同步播放
        /// <summary>
        /// Runs on the BackgroundWorker thread. If a player thread was started before, its
        /// callbacks are cleared and playback is stopped.
        /// </summary>
        private void StopVideoBcakWork_DoWork(object sender, DoWorkEventArgs e)
        {
            if (_userState.Administrative)
            {
                SetPlayVideo(_userState.SynchronousVideo.CourseVideoId);
            }

            if (_startPlay != null)
            {
                JCPlayer.SetFrameCallback(IntPtr.Zero);
                JCPlayer.SetVideoDuartionCallback(IntPtr.Zero);
                JCPlayer.SetgetVideoPositionCallback(IntPtr.Zero);
                JCPlayer.VideoStop();

                // Waits 21 times 100 ms, about 2.1 seconds, reporting 0 to 100 in steps of 5.
                // ReportProgress requires WorkerReportsProgress to be enabled on the worker.
                for (int i = 0; i <= 20; i++)
                {
                    System.Threading.Thread.Sleep(100);
                    StopVideoBcakWork.ReportProgress(i * 5);
                }
            }
        }

        /// <summary>
        /// 开始同步播放
        /// </summary>
        /// <param name="sender"></param>
        private void StopVideoBcakWork_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A failure in DoWork only shows the exception text; no playback thread is started.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.ToString());
            }
            else if (!e.Cancelled)
            {
                _frmwatting.Close();
                #region 隐藏ppt切换按钮
                this.btnNextPPT.Visible = false;
                this.btnPriorPPT.Visible = false;
                #endregion
                string localurl="";
                // Administrative users play from LocalPath; other users play from StuLocalPath.
                if(_userState.Administrative)
                    localurl = _userState.SynchronousVideo.LocalPath;
                else
                    localurl = _userState.SynchronousVideo.StuLocalPath;
                StringBuilder aa = new StringBuilder();
                aa.Capacity = 8;
                aa.Append(localurl);
                // Starts fnVideoStart on a new thread and passes the path in a StringBuilder. The
                // handle is kept in _startPlay, which marks that playback was started.
                _startPlay = new System.Threading.Thread(fnVideoStart);
                _startPlay.Name = "player";
                _startPlay.Start(aa);
            }
        }

        /// <summary>
        /// 停止之前播放视频
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StopVideoBcakWork_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Progress is ignored if there is no waiting form.
            if (_frmwatting != null)
                _frmwatting.SetProgressBarValue(e.ProgressPercentage);
        }

        //学生同步视频播放
        private void StudentEnterRoomPlayVideo(object arg)
        {
            // The player calls back through raw function pointers, so the delegates referenced
            // here must stay reachable for as long as they are registered.
            JCPlayer.SetFrameCallback(Marshal.GetFunctionPointerForDelegate(frameCallback));
            JCPlayer.SetVideoDuartionCallback(Marshal.GetFunctionPointerForDelegate(getvideoduartion));
            JCPlayer.SetgetVideoPositionCallback(Marshal.GetFunctionPointerForDelegate(getvideoposition));
            // arg is read as JSON through ToString. Its CoursewareVideoId indexes
            // _userState.CoursewareVideoList to find the student's local file.
            JSONSynchronousVideo sv = JsonConvert.DeserializeAnonymousType(arg.ToString(), new JSONSynchronousVideo());
            StringBuilder aa = new StringBuilder();
            aa.Capacity = 8;
            aa.Append(_userState.CoursewareVideoList[sv.CoursewareVideoId].StuLocalPath);
            // isPlaying is set before exe_main is called with the file path.
            isPlaying = true;
            JCPlayer.exe_main(aa);
        }
        #endregion

        public void SetLabelDownloadEnd(bool isVisible)
        {
            // Returns before Invoke, which needs a live window handle.
            if (this.IsDisposed || !this.IsHandleCreated)
            {
                return;
            }
            Method Control = delegate
            {
                label3.Visible = isVisible;
            };
            this.Invoke(Control);
        }


        /// <summary>
        /// 下载完成后发送下载完成消息给教师端
        /// </summary>
        /// <param name="VideoName"></param>
        public  void DownloadVideoEndMessage(string VideoName)
        {
            // Nothing is sent unless the teacher/student pairing is known. The message goes as
            // text to the teacher's AnyChatId, with code EnquireCoursewareVideo and the video
            // name.
            if (_teacherAndStudentUser != null)
            {
               JSONDonwladEndMessage    data = new JSONDonwladEndMessage();
                data.Code = CODE.EnquireCoursewareVideo;
                data.Nickname = PubUtility.USER.Name;
               data.Message = VideoName;
                ZalreVia.SendTextMessage(_teacherAndStudentUser.Teacher.AnyChatId, data.GetJson());
            }
        }
        /// <summary>
        /// 设置是否正在播放视频
        /// </summary>
        /// <param name="isplaying"></param>
        public static void SetIsPlayingVideo(bool isplaying)
        {
            // These static accessors read and write the same flag that the player callbacks and
            // the stop paths change.
            isPlaying = isplaying;
        }
        /// <summary>
        /// 获取是否正在播放视频
        /// </summary>
        /// <returns></returns>
        public static bool GetIsPlayingVideo()
        {
            return isPlaying;
        }

        /// <summary>
        /// Disposes the designer's component container when disposing is true, then lets the base
        /// Form release its handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
