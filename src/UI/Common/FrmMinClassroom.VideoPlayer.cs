/*
 * Drives the video-player controls of the minimized classroom form and keeps the other
 * participants in step with them. A static position callback from the player formats the elapsed
 * time, moves the position bar, and stops the player once the end is reached. The seek, volume and
 * mute handlers apply each change to the local player first and then pass a JSON packet to
 * SendCommandPacket, which sends it out only when the local user is administrative. Switching
 * videos runs through a BackgroundWorker that stops any running player and reports progress to a
 * waiting form; its completion handler then starts a new "player" thread. Students start playback
 * directly through StudentEnterRoomPlayVideo.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Threading;
using ANYCHATAPI;
using LanriLor;
using LanriLor.Utility;
using LanriLor.Model;
using System.Text;
using System.Media;
using Newtonsoft.Json;
using MyPlayBar;
using LanriLor.UI.Common;

namespace LanriLor.UI.Common
{
    /// <summary>
    /// 最小化教室窗体
    /// </summary>
    public partial class FrmMinClassroom : Form
    {
        #region 变量

        #region static

        /* 获取视频当前播放时间回调函数 */
        public static void GetVideoPositionCallbackProc(int CurrentClock)
        {
            // The clock is whole seconds split into hours, minutes and seconds; for example, 3725
            // becomes 01:02:05.
            int hh = CurrentClock / 3600;
            int mm = (CurrentClock % 3600) / 60;
            int ss = CurrentClock % 60;
            string currentclock = string.Format("{0:D2}:{1:D2}:{2:D2}", hh, mm, ss);
            int pos = 0;
            // Scales the clock to thousandths of the stored duration, so 90 seconds into a
            // 360-second video gives 250.
            pos = (int)(1000 * CurrentClock / VideoDuartion);
            // End of video is detected when the position reaches or passes the stored length. The
            // callbacks are cleared before VideoStop so the player stops reporting into this form.
            if (VideoDuartion > 0 && CurrentClock >= VideoDuartion)
            {
                //窗口处于非视讯状态
                if (mainFrm.IsHandleCreated)
                {
                    // The background is swapped on the panel's own UI thread through Invoke.
                    mainFrm.pnlPPT.Invoke(new MethodInvoker(delegate { mainFrm.pnlPPT.BackgroundImage = LanriLor.Properties.Resources.Video_NotPPT; }));
                }
                LanriLor.AnyChat.JCPlayer.SetFrameCallback(System.IntPtr.Zero);
                LanriLor.AnyChat.JCPlayer.SetVideoDuartionCallback(System.IntPtr.Zero);
                LanriLor.AnyChat.JCPlayer.SetgetVideoPositionCallback(System.IntPtr.Zero);
                LanriLor.AnyChat.JCPlayer.VideoStop();
                // Clearing the shared flag here lets GetIsPlayingVideo report that playback has
                // ended.
                FrmMinClassroom.isPlaying = false;
            }
            MyDelegateUI D = null;
            if (mainFrm.IsHandleCreated)
            {
                if (D == null)
                {
                    D = delegate
                    {
                        mainFrm.lbCurPosition.Text = currentclock;
                        mainFrm.HbarPosition.Value = pos;
                    };
                }
                // Invoke runs the delegate on the thread that owns each control's handle, and the
                // same delegate updates both the label and the bar.
                mainFrm.lbCurPosition.Invoke(D);
                mainFrm.HbarPosition.Invoke(D);
            }
        }
        #endregion
        #endregion
        #region 事件
        private void HbarPosition_OnValueChanged(MusicBar sender, double Value)
        {
            // The bar value is truncated to an int before seeking, and that same integer is what
            // the other participants receive.
            LanriLor.AnyChat.JCPlayer.VideoSeekBar((int)Value);
            JSONPlayerPacket packet = new JSONPlayerPacket();
            packet.Code = JCPLAYERCODE.SeekPosition;
            packet.NickName = _localUser.Nickname;
            packet.Value = (int)Value;
            this.SendCommandPacket(packet);
        }


        /// <summary>
        /// 放音量槽
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="Value"></param>
        private void VolumeBar_OnValueChanged(MusicBar sender, double Value)
        {
            //主动拉音量槽时,把标签值也改变
            lbVol.Text = ((int)Value).ToString();

            // Values of 100 or more are applied and sent as 100, while the label above still shows
            // the value before clamping.
            if ((int)Value >= 100)
            {
                Value = 100;
            }
            LanriLor.AnyChat.JCPlayer.UpdateVol((int)Value);
            JSONPlayerPacket packet = new JSONPlayerPacket();
            packet.Code = JCPLAYERCODE.UpdateVolume;
            packet.NickName = _localUser.Nickname;
            packet.Value = (int)Value;
            this.SendCommandPacket(packet);
        }
        private void SendCommandPacket(JSONPlayerPacket packet)
        {
            if (_userState.Administrative)
            {
                // Flags is passed by reference to each TransBufferEx call.
                int Flags = 1;
                // The packet is serialized once and the same buffer is reused for every recipient.
                byte[] commandPacketBuffer = ByteConvertHelper.StringToBytes(Newtonsoft.Json.JsonConvert.SerializeObject(packet));
                int commandPacketBufferLen = commandPacketBuffer.Length;
                // Each entry in _userHeadImageList gets the packet except the local user's own
                // entry, so an empty list sends nothing.
                foreach (UserHeadImage userHeadImage in _userHeadImageList)
                {
                    if (userHeadImage.AnyChatId != _localUser.AnyChatId)
                    {
                        AnyChatCoreSDK.TransBufferEx(userHeadImage.AnyChatId, commandPacketBuffer, commandPacketBufferLen, 2, -1, 0, ref Flags);
                    }
                }
            }
        }
        /// <summary>
        /// 静音的响应事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnVol_Click(object sender, EventArgs e)
        {
            // Both branches send an UpdateVolume packet, so muting reaches the others as a volume
            // of 0.
            JSONPlayerPacket packet = new JSONPlayerPacket();
            packet.Code = JCPLAYERCODE.UpdateVolume;
            packet.NickName = _localUser.Nickname;
            if (isMute) //已经设置过静音后,再点击设置非静音
            {
                btnVol.BackgroundImage = LanriLor.Properties.Resources.volume_normal;
                VolumeBar.Value = tempVol;
                lbVol.Text = tempVol.ToString();
                LanriLor.AnyChat.JCPlayer.UpdateVol(tempVol);
                packet.Value = tempVol;
            }
            else
            {
                // The current volume is saved before muting so the next click can restore it.
                tempVol = (int)VolumeBar.Value;
                btnVol.BackgroundImage = LanriLor.Properties.Resources.volume_mute;
                VolumeBar.Value = 0;
                lbVol.Text = "0";
                LanriLor.AnyChat.JCPlayer.UpdateVol(0);
                packet.Value = (int)0;
            }
            // The flag flips only after the visuals and player volume have been set, so the branch
            // above always reflects the state before the click.
            this.isMute = !this.isMute;
            this.SendCommandPacket(packet);
        }

        /// <summary>
        /// 鼠标Enter事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_MouseEnter(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            // On the play button, isPause selects the start image while paused and the pause image
            // while playing; any other button gets the stop image.
            if (btn == btnPlay)
            {
                if (isPause)
                {
                    btn.BackgroundImage = LanriLor.Properties.Resources.start_focus;
                }
                else
                {
                    btn.BackgroundImage = LanriLor.Properties.Resources.pause_focus;
                }
            }
            else
            {
                btn.BackgroundImage = LanriLor.Properties.Resources.stop_focus;
            }
        }

        /// <summary>
        /// 鼠标离开事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_MouseLeave(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            // Mirrors btn_MouseEnter with the normal images, so leaving a button undoes its focus
            // look.
            if (btn == btnPlay)
            {
                if (isPause)
                {
                    btn.BackgroundImage = LanriLor.Properties.Resources.start_normal;
                }
                else
                {
                    btn.BackgroundImage = LanriLor.Properties.Resources.pause_normal;
                }
            }
            else
            {
                btn.BackgroundImage = LanriLor.Properties.Resources.stop_normal;
            }
        }


        private void StopVideoBcakWork_DoWork(object sender, DoWorkEventArgs e)
        {
            // Only the administrative side calls SetPlayVideo with the synchronized course video
            // id.
            if (_userState.Administrative)
            {
                this.SetPlayVideo(_userState.SynchronousVideo.CourseVideoId);
            }
            // The old player is stopped only when a player thread was started earlier; otherwise
            // the method returns without waiting or reporting progress.
            if (_startPlay != null)
            {
                LanriLor.AnyChat.JCPlayer.SetFrameCallback(System.IntPtr.Zero);
                LanriLor.AnyChat.JCPlayer.SetVideoDuartionCallback(System.IntPtr.Zero);
                LanriLor.AnyChat.JCPlayer.SetgetVideoPositionCallback(System.IntPtr.Zero);
                LanriLor.AnyChat.JCPlayer.VideoStop();
                // Waits 21 steps of 100 ms (about 2.1 s) and reports 0, 5, … 100 percent, so the
                // progress bar is full before the new player starts.
                for (int i = 0; i <= 20; i++)
                {
                    System.Threading.Thread.Sleep(100);
                    this.StopVideoBcakWork.ReportProgress(i * 5);
                }
            }
        }

        private void StopVideoBcakWork_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A failure in DoWork is shown to the user and no new player is started; a cancelled
            // run also starts nothing.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.ToString());
            }
            else if (!e.Cancelled)
            {
                _frmwatting.Close();
                btnNextPPT.Visible = false;
                btnPriorPPT.Visible = false;
                string path = "";
                // Administrators play from LocalPath and students from StuLocalPath of the same
                // synchronized video.
                if (_userState.Administrative) //管理员
                {
                    path = _userState.SynchronousVideo.LocalPath;
                }
                else
                {
                    path = _userState.SynchronousVideo.StuLocalPath;
                }
                StringBuilder filename = new StringBuilder();
                // The capacity of 8 is only the starting size; Append grows the builder to fit the
                // whole path.
                filename.Capacity = 8;
                filename.Append(path);
                // The new thread is named "player" and receives the path builder as its start
                // argument for fnVideoStart.
                _startPlay = new Thread(new ParameterizedThreadStart(fnVideoStart));
                _startPlay.Name = "player";
                _startPlay.Start(filename);
            }
        }

        private void StopVideoBcakWork_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // ProgressChanged comes from ReportProgress in DoWork and is skipped when no waiting
            // form exists.
            if (this._frmwatting != null)
            {
                this._frmwatting.SetProgressBarValue(e.ProgressPercentage);
            }
        }


        /// <summary>
        /// 学生端同步教师端播放视频
        /// </summary>
        /// <param name="arg">视频路径</param>
        private void StudentEnterRoomPlayVideo(object arg)
        {
            // The callbacks are registered before exe_main so the player can report from the
            // start. The delegates must stay reachable while registered, because
            // GetFunctionPointerForDelegate does not keep them alive.
            LanriLor.AnyChat.JCPlayer.SetFrameCallback(System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(frameCallback));
            LanriLor.AnyChat.JCPlayer.SetVideoDuartionCallback(System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(getvideoduartion));
            LanriLor.AnyChat.JCPlayer.SetgetVideoPositionCallback(System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(getvideoposition));
            // The argument's string form is parsed as a JSONSynchronousVideo, and its
            // CoursewareVideoId then selects the student path from CoursewareVideoList.
            JSONSynchronousVideo synchronousVideo = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(arg.ToString(), new JSONSynchronousVideo());
            StringBuilder filename = new StringBuilder();
            filename.Capacity = 8;
            filename.Append(_userState.CoursewareVideoList[synchronousVideo.CoursewareVideoId].StuLocalPath);
            // The flag is set before exe_main because the position callback clears it when the
            // video ends.
            isPlaying = true;
            LanriLor.AnyChat.JCPlayer.exe_main(filename);
        }
        #endregion
        #region 方法
        #region Label回调函数
        public void SetLabelDownloadEnd(bool isVisible)
        {
            // Invoke needs a live window handle, so the call does nothing once the form is
            // disposed or before its handle exists.
            if (this.IsDisposed || !this.IsHandleCreated)
            {
                return;
            }
            Method _method = new Method(delegate()
            {
                label4.Visible = isVisible;
            });
            // Marshals the visibility change onto the form's UI thread.
            this.Invoke(_method);
        }
        #endregion

        /// <summary>
        /// 学生端课件下载完毕,发送一个完成提醒消息,告诉教师,我下载完毕了.--2015年1月29日03:24:18
        /// </summary>
        /// <param name="VideoName"></param>
        public void DownloadVideoEndMessage(string VideoName)
        {
            // Nothing is sent until the teacher/student pairing is known.
            if (_teacherAndStudentUser != null)
            {
                JSONDonwladEndMessage _message = new JSONDonwladEndMessage();
                // The message carries the EnquireCoursewareVideo code, the local user's name and
                // the video name, and goes to the teacher's AnyChatId.
                _message.Code = CODE.EnquireCoursewareVideo;
                _message.Nickname = PubUtility.USER.Name;
                _message.Message = VideoName;
                ZalreVia.SendTextMessage(_teacherAndStudentUser.Teacher.AnyChatId, _message.GetJson());
            }
        }
        /// <summary>
        /// 设置播放状态
        /// </summary>
        /// <param name="isplaying"></param>
        public static void SetIsPlayingVideo(Boolean isplaying)
        {
            // Writes the static flag that the position callback and StudentEnterRoomPlayVideo also
            // change.
            FrmMinClassroom.isPlaying = isplaying;
        }
        public static Boolean GetIsPlayingVideo()
        {
            return FrmMinClassroom.isPlaying;
        }



        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose call, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
