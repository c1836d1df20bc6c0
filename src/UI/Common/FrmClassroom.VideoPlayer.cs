/*
 * Drives playback of video courseware through the native JCPlayer inside the classroom form. The
 * player calls the static duration and position callbacks, which marshal onto the UI thread with
 * Invoke to update the labels and bars, and the position callback tears playback down once the end
 * is reached. Seek and volume changes apply locally and, for an administrative user, are
 * serialized as JSON packets and sent to every other user in the room. Switching videos runs a
 * BackgroundWorker that stops the current player behind a progress dialog, then starts
 * fnVideoStart on a new "player" thread. The static isPlaying flag is shared between the
 * callbacks, the start paths and the public accessors.
 */
using System;
using System.Text;
using System.Windows.Forms;
using ANYCHATAPI;
using Newtonsoft.Json;
using LanriLor.AnyChat;
using LanriLor.Entity;
using LanriLor.Utility;
using LanriLor.Model;
using System.Threading;
using System.Runtime.InteropServices;
using System.ComponentModel;


namespace LanriLor.UI.Common
{
    public partial class FrmClassroom :Form
    {
        #region 播放Flv课件回调函数

        /// <summary>
        /// Splits the length in seconds into hh:mm:ss, e.g. 3725 gives 1, 2, 5 and "01:02:05". It
        /// stores the length in VideoDuartion so the position callback can scale against it. The UI
        /// is touched only after the form's handle exists, because Invoke needs a handle.
        /// </summary>
        public static void VideoDuartionCallBackProc(int duartion, int volume)
        {          
            int hour = duartion / 3600;
            int miaute = (duartion % 3600) / 60;
            int c = duartion % 60;
            VideoDuartion = duartion;
            string strduration = string.Format("{0:D2}:{1:D2}:{2:D2}", hour, miaute, c);
            if (mainFrm.IsHandleCreated)
            {
                MyDelegateUI m = new MyDelegateUI(delegate
                {
                    mainFrm.lbduration.Text = strduration;
                    mainFrm.VolumeBar.Value = volume;
                    mainFrm.lbVol.Text = volume.ToString();
                });
                mainFrm.lbduration.Invoke(m);
                mainFrm.VolumeBar.Invoke(m);
                mainFrm.lbVol.Invoke(m);

            }
        }

        /// <summary>
        /// Scales the position to a 0–1000 bar value using integer division, e.g. 90 of 360 seconds
        /// gives 250. While the length is still 0, pos stays 0 so there is no division by zero.
        /// </summary>
        public static void GetVideoPositionCallbackProc(int CurrentClock)
        {
            int pos = 0;      
            int hour = CurrentClock / 3600;
            int miaute = (CurrentClock % 3600) / 60;
            int c = CurrentClock % 60;
            string currentclock = string.Format("{0:D2}:{1:D2}:{2:D2}", hour, miaute, c);
            if (VideoDuartion > 0)
            {
                pos = 1000 * CurrentClock / VideoDuartion;
            }

            // End of video is detected when the position reaches or passes the stored length.
            if (VideoDuartion > 0 && CurrentClock >= VideoDuartion)
            {

                if (mainFrm.IsHandleCreated)
                {
                    MyDelegateUI img = new MyDelegateUI(delegate
                    {
                        mainFrm.pnlPPT.BackgroundImage = LanriLor.Properties.Resources.Video_NotPPT;
                    });
                    mainFrm.pnlPPT.Invoke(img);
                }
                // Callbacks are cleared before VideoStop so the player no longer calls into these
                // methods once it is stopped. The final UI update below still runs, leaving the
                // bar at the end position, which is 1000 when the clock equals the length.
                LanriLor.AnyChat.JCPlayer.SetFrameCallback(IntPtr.Zero);
                LanriLor.AnyChat.JCPlayer.SetVideoDuartionCallback(IntPtr.Zero);
                LanriLor.AnyChat.JCPlayer.SetgetVideoPositionCallback(IntPtr.Zero);
                LanriLor.AnyChat.JCPlayer.VideoStop();
                isPlaying = false;         
            }
            if (mainFrm.IsHandleCreated)
            {
                MyDelegateUI m = new MyDelegateUI(delegate
                {
                    mainFrm.lbCurPosition.Text = currentclock;
                    mainFrm.HbarPosition.Value = pos;
                });
                mainFrm.lbCurPosition.Invoke(m);
                mainFrm.HbarPosition.Invoke(m);
            }
        }

        #endregion 播放Flv课件回调函数

        #region 控件变化事件

        /// <summary>
        /// Seeks the local player and then broadcasts the same truncated integer position, so the
        /// other users move to the same spot.
        /// </summary>
        private void HbarPosition_OnValueChanged(MyPlayBar.MusicBar sender, double Value)
        {
            LanriLor.AnyChat.JCPlayer.VideoSeekBar((int)Value);
            JSONPlayerPacket packet = new JSONPlayerPacket();
            packet.Code = JCPLAYERCODE.SeekPosition;
            packet.NickName = _localUser.Nickname;
            packet.Value = (int)Value;
            SendCommandPacket(packet);
        }

        /// <summary>
        /// Sends nothing at all unless the local user is administrative. The packet is serialized
        /// once and sent to every user in _userHeadImageList except the local user. dwLen is passed
        /// by ref to the SDK call.
        /// </summary>
        private void SendCommandPacket(JSONPlayerPacket packet)
        {
            if (_userState.Administrative)
            {
                int dwLen = 1;
                Byte[] bSend = ByteConvertHelper.StringToBytes(JsonConvert.SerializeObject(packet));
                int iLen = bSend.Length;
                foreach (var v in _userHeadImageList)
                {
                    if (v.AnyChatId != _localUser.AnyChatId)
                    {
                        ANYCHATAPI.AnyChatCoreSDK.TransBufferEx(v.AnyChatId, bSend, iLen, 2, -1, 0, ref dwLen);
                    }
                }
            }
        }

        /// <summary>
        /// Toggles mute and remembers the pre-mute volume in tempVol. For example, at 60 muting
        /// sets the bar and player to 0 and stores 60, and unmuting restores 60. The chosen value
        /// is broadcast in either case.
        /// </summary>
        private void btnVol_Click(object sender, EventArgs e)
        {
            JSONPlayerPacket packet = new JSONPlayerPacket();
            packet.Code = JCPLAYERCODE.UpdateVolume;
            packet.NickName = _localUser.Nickname;
            if (isMute)
            {
                btnVol.BackgroundImage = LanriLor.Properties.Resources.volume_normal;
                VolumeBar.Value = tempVol;
                lbVol.Text = tempVol.ToString();
                LanriLor.AnyChat.JCPlayer.UpdateVol(tempVol);
                packet.Value = tempVol;
            }
            else
            {
                tempVol = (int)VolumeBar.Value;
                btnVol.BackgroundImage = LanriLor.Properties.Resources.volume_mute;
                VolumeBar.Value = 0;
                lbVol.Text = "0";
                LanriLor.AnyChat.JCPlayer.UpdateVol(0);
                packet.Value = 0;
            }
            isMute = !isMute;
            SendCommandPacket(packet);
        }

        /// <summary>
        /// Each bar movement updates the label and the player, then broadcasts the new volume as an
        /// integer.
        /// </summary>
        private void VolumeBar_OnValueChanged(MyPlayBar.MusicBar sender, double Value)
        {
            lbVol.Text = ((int)Value).ToString();
            LanriLor.AnyChat.JCPlayer.UpdateVol((int)Value);
            JSONPlayerPacket packet = new JSONPlayerPacket();
            packet.Code = JCPLAYERCODE.UpdateVolume;
            packet.NickName = _localUser.Nickname;
            packet.Value = (int)Value;
            SendCommandPacket(packet);
        }
        #endregion 播放控件变化事件

        #region 按钮事件

        /// <summary>
        /// Shared hover handler. The play button shows the start icon while paused and the pause
        /// icon otherwise, and any other button receiving this event gets the stop icon.
        /// </summary>
        private void btn_MouseEnter(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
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
        /// Mirrors btn_MouseEnter with the normal images, so leaving restores the state-appropriate
        /// icon.
        /// </summary>
        private void btn_MouseLeave(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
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
        #endregion 按钮事件

        #region 切换课件线程处理函数

        // 后台文件操作
        private void StopVideoBcakWork_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread. When a player thread was started earlier, it detaches the
            // callbacks, stops the video, and then waits 21 × 100 ms (about 2.1 s), reporting 0 to
            // 100 in steps of 5. When no thread was ever started, there is no wait.
            if (_userState.Administrative)
            {               
                SetPlayVideo(_userState.SynchronousVideo.CourseVideoId);                
            }
            if (_startPlay != null)
            {
                LanriLor.AnyChat.JCPlayer.SetFrameCallback(IntPtr.Zero);
                LanriLor.AnyChat.JCPlayer.SetVideoDuartionCallback(IntPtr.Zero);
                LanriLor.AnyChat.JCPlayer.SetgetVideoPositionCallback(IntPtr.Zero);
                LanriLor.AnyChat.JCPlayer.VideoStop();
                for (int i = 0; i <= 20; i++)
                {
                    System.Threading.Thread.Sleep(100);
                    StopVideoBcakWork.ReportProgress(i * 5);
                }
            }
        }
        // 操作结束
        private void StopVideoBcakWork_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            // Closes the waiting dialog and starts playback only on success. The administrative
            // user plays LocalPath and others play StuLocalPath. The StringBuilder grows past its
            // capacity of 8 when the path is appended.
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
                if (_userState.Administrative)
                {
                    path = _userState.SynchronousVideo.LocalPath;
                }
                else
                {
                    path = _userState.SynchronousVideo.StuLocalPath;
                }
                StringBuilder strfilepath = new StringBuilder();
                strfilepath.Capacity = 8;
                strfilepath.Append(path);              
                _startPlay = new Thread(new ParameterizedThreadStart(fnVideoStart));
                _startPlay.Name = "player";
                _startPlay.Start(strfilepath);  
            }
        }

        // 更新进度条
        private void StopVideoBcakWork_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The dialog may not exist, so progress is dropped rather than dereferencing null.
            if (_frmwatting != null)
            {
                _frmwatting.SetProgressBarValue(e.ProgressPercentage);
            }
        }
  
        #endregion

        #region 学生进入视频播放

        void StudentEnterRoomPlayVideo(Object arg)
        {
            // Callbacks are registered before exe_main so that duration and position reports reach
            // the UI from the start. The delegates passed to GetFunctionPointerForDelegate must
            // stay referenced for as long as the player holds these pointers.
            LanriLor.AnyChat.JCPlayer.SetFrameCallback(System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(frameCallback));//12  设置帧回调 
            LanriLor.AnyChat.JCPlayer.SetVideoDuartionCallback(System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(getvideoduartion));//17  视频总时长回调
            LanriLor.AnyChat.JCPlayer.SetgetVideoPositionCallback(System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(getvideoposition));//18  获取视频当前时长
            // arg's string form is parsed as JSON, and its CoursewareVideoId selects the entry
            // whose StuLocalPath is played. isPlaying is set before exe_main is called.
            JSONSynchronousVideo JSON = JsonConvert.DeserializeAnonymousType(arg.ToString(), new JSONSynchronousVideo());
            StringBuilder strfilepath = new StringBuilder();
            strfilepath.Capacity = 8;
            strfilepath.Append(this._userState.CoursewareVideoList[JSON.CoursewareVideoId].StuLocalPath);
            isPlaying = true;
            LanriLor.AnyChat.JCPlayer.exe_main(strfilepath);                    
        }

        #endregion

        //已将共享文件下载完标记
        public void SetLabelDownloadEnd(bool isVisible)
        {
            // Returns early when the form is disposed or has no handle, because Invoke cannot
            // marshal to the UI thread in either state.
            if (this.IsDisposed || !this.IsHandleCreated)
            {
                return;
            }
            Method method = () =>
            {
                label3.Visible = isVisible;
            };
            this.Invoke(method);
        }
        //发送解压完毕或视频下载完毕消息
        public void DownloadVideoEndMessage(string VideoName)
        {
            // Only sent when a teacher/student pairing is known. The video name travels as the
            // message body with code EnquireCoursewareVideo to the teacher's AnyChatId.
            if (_teacherAndStudentUser != null)
            {
                JSONDonwladEndMessage packet = new JSONDonwladEndMessage();
                packet.Code = CODE.EnquireCoursewareVideo;
                packet.Nickname = PubUtility.USER.Name;
                packet.Message = VideoName;
                ZalreVia.SendTextMessage(_teacherAndStudentUser.Teacher.AnyChatId, packet.GetJson());
            }
        }
        
        /// <summary>
        /// Static setter and getter over the same flag the player callbacks clear at end of video.
        /// </summary>
        public static void SetIsPlayingVideo(bool isplaying)
        {
            isPlaying = isplaying;
        }
        public static bool GetIsPlayingVideo()
        {
            return isPlaying;
        }
        /// <summary>
        /// Releases designer components only on explicit disposal, then defers to the base Form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
