/*
 * A step-by-step device check that leads the user through camera, speaker and microphone tests,
 * then shows a pass or fail summary. The constructor lists the devices into the combo boxes. The
 * start button opens a live camera preview. Each pair of yes/no buttons records a flag, sets a
 * title icon, releases the previous step's device and brings up the next step's panel. The
 * microphone step plays captured audio back through an output device and drives a level bar. At
 * the end, the three flags choose between the normal panel and the error panel; retry releases the
 * devices and returns to the start panel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Oraycn.MCapture;
using OMCS.Tools;

using Microsoft.DirectX.DirectSound;
using LumiSoft.Media.Wave;
using LanriLor.Utility;


namespace LanriLor.UI.Common
{
    public partial class FrmDeviceTest : Form
    {
        public FrmDeviceTest(FrmMain frmMain)
        {
            // Must run first, because every control touched below is created here.
            InitializeComponent();

            this._parentForm = frmMain;
            // The title bar stays hidden on the start screen and is shown once the first test
            // begins.
            plTitle.Visible = false;
            // The designer leaves tabControl1 invisible, so a panel is only seen after it is
            // re-parented onto the form itself. Each step shows its page this way and hides the
            // previous one by putting it back on its tab page.
            plStartTest.Parent = this;
            Oraycn.MCapture.GlobalUtil.SetAuthorizedUser("YOUR_USER_ID", "YOUR_PASSWORD");
            Oraycn.MFile.GlobalUtil.SetAuthorizedUser("YOUR_USER_ID", "YOUR_PASSWORD");
            #region 摄像头检测
            try
            {
                // Camera names are added in enumeration order, so cbCamera.SelectedIndex doubles
                // as the camera index passed to GetCameraCapability and CreateCameraCapturer.
                _cameras = Camera.GetCameras();
                if (_cameras.Count > 0)
                {
                    cbCamera.Items.Clear();
                    foreach (CameraInformation item in _cameras)
                    {
                        cbCamera.Items.Add(item.Name);
                    }
                    // _list is only assigned when at least one camera exists, and later code
                    // treats a non-null _list as "cameras are present".
                    _list = Camera.GetCameraCapability(0);
                    //避免循环触发
                    cbCamera.SelectedIndexChanged -= cbCamera_SelectedIndexChanged;
                    // Setting the index while the handler is detached keeps the preview from
                    // opening now; btnStartTest_Click opens it instead.
                    cbCamera.SelectedIndex = 0;
                    cbCamera.SelectedIndexChanged += cbCamera_SelectedIndexChanged;
                }
                if (_cameras.Count == 0)
                {
                    // The placeholder entry leaves the combo usable; its selection handler returns
                    // early because _cameras is empty and _list is null.
                    cbCamera.Items.Add("未检测到摄像头");
                    cbCamera.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            #endregion
            #region 扬声器检测

            try
            {
                // The return value is discarded; only an exception from the check reaches the
                // message box.
                SoundDevice.IsSoundCardInstalled();
            }
            catch (Exception ex)
            {
                MessageBox.Show("您的电脑未安装声卡" + ex.Message);
            }
            #endregion
            #region 麦克风检测

            #region mic
            try
            {
                // DirectSound output devices, kept in the same order as cbSpeaker so btnPlay_Click
                // can look up a DriverGuid by SelectedIndex.
                _playerDevices = new DevicesCollection();
                if (_playerDevices.Count > 0)
                {
                    cbSpeaker.Items.Clear();
                    for (int i = 0; i < _playerDevices.Count; i++)
                    {
                        string description = _playerDevices[i].Description;
                        cbSpeaker.Items.Add(description);
                    }
                }
                if (_playerDevices.Count == 0)
                {
                    cbSpeaker.Items.Add("未检测到扬声器");
                    cbSpeaker.SelectedIndex = 0;
                }
                foreach (var item in WaveIn.Devices)
                {
                    // Removing an unattached handler is harmless, so repeating this on each pass
                    // is fine. The handler is only re-attached below when at least one microphone
                    // was listed, so with none it stays detached.
                    cbMic.SelectedIndexChanged -= cbMic_SelectedIndexChanged;//避免循环触发
                    cbMic.Items.Add(item.Name);
                }
                if (cbMic.Items.Count > 0)
                {
                    cbMic.SelectedIndex = 0;
                    // _micCount and _speakerCount gate every later WaveIn/WaveOut creation; both
                    // must be above zero for the microphone loopback to start.
                    _micCount = WaveIn.Devices.Length;
                    cbMic.SelectedIndexChanged += cbMic_SelectedIndexChanged;
                }
                if (WaveIn.Devices.Length == 0)
                {
                    _micCount = 0;
                }
                foreach (var item in WaveOut.Devices)
                {
                    // cbOut is never shown; its SelectedIndex, set to 0 here, picks the output
                    // device that plays the microphone back.
                    cbOut.Items.Add(item.Name);
                }
                if (cbOut.Items.Count > 0)
                {
                    cbOut.SelectedIndex = 0;
                    _speakerCount = WaveOut.Devices.Length;
                }
                else
                {
                    _speakerCount = 0;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            #endregion
            #endregion
        }
        #region 字段
        private ICameraCapturer _cameraCapturer;
        private IList<CameraInformation> _cameras;
        private List<CameraCapability> _list;
        /// <summary>
        /// 摄像头检测是否正常
        /// </summary>
        private bool _isCameraNormal;
        /// <summary>
        /// 扬声器检测是否正常
        /// </summary>
        private bool _isSpeakerNormal;
        /// <summary>
        /// 麦克风检测是否正常
        /// </summary>
        private bool _isMicNormal;
        private SecondaryBuffer _secBuffer;
        private Device _secDev;
        private DevicesCollection _playerDevices;
        private WaveIn wavein;
        private WaveOut waveout;
        /// <summary>
        /// 麦克风个数
        /// </summary>
        private int _micCount;
        /// <summary>
        /// 扬声器个数
        /// </summary>
        private int _speakerCount;
        FrmMain _parentForm = null;
        #endregion
        #region 开始检测
        private void btnStartTest_Click(object sender, EventArgs e)
        {
            plTitle.Visible = true;
            lbHeading.Text = "摄像头检测";
            // Hands the start panel back to tab page 0, which hides it, and shows the camera
            // panel.
            plStartTest.Parent = tabControl1.TabPages[0];
            plCameraTest.Parent = this;

            #region cameraload

            lbChangeCamera.Visible = true;
            lbChangeCamera.Text = "正在打开摄像头，请稍后...";
            #endregion
            #region voice Load

            if (_playerDevices.Count == 0)
            {
                cbSpeaker.SelectedIndex = 0;
            }
            if (cbSpeaker.Items.Count > 0)
            {
                cbSpeaker.SelectedIndex = 0;
            }
            #endregion
            #region micLoad

            // The non-short-circuit | evaluates both counts. A missing input or a missing output
            // both add the placeholder, because the microphone step needs both. The selection this
            // causes does nothing, since the handler's count check fails.
            if (_micCount == 0 | _speakerCount == 0)
            {
                cbMic.Items.Add("未检测到麦克风");
                cbMic.SelectedIndex = 0;
            }
            #endregion


            if (_list != null)
            {
                
                // The capability list is fetched again for whatever camera is selected now.
                _list.Clear();
                _list = Camera.GetCameraCapability(cbCamera.SelectedIndex);
                // Uses the second capability's size, or the first when the camera reports only
                // one capability.
                CreateCameraCapturer(cbCamera.SelectedIndex, _list[_list.Count > 1 ? 1 : 0].VideoSize);
            }
            // The track bar is right-to-left and the label shows 100 - Value. Value 20 displays
            // "80", and btnPlay_Click turns it into a DirectSound volume of -20 * 40 = -800, i.e.
            // 8 dB of attenuation.
            barVolume.Value = 20;
            lbvolume.Text = (100 - barVolume.Value).ToString();
            lbChangeCamera.Visible = false;
        }
        #endregion
        #region 摄像头检测相关

        private void cameraCapturer_ImageCaptured(Bitmap img)
        {
            // DisplayVideo checks InvokeRequired, so this works whichever thread raises the
            // capture event.
            this.DisplayVideo(img);
        }

        private void cameraCapturer_CaptureError(Exception obj)
        {
        }

        private void DisplayVideo(Bitmap img)
        {
            if (this.InvokeRequired)
            {
                // BeginInvoke queues the frame for the UI thread without blocking the capture
                // thread.
                this.BeginInvoke(new ESBasic.CbGeneric<Bitmap>(this.DisplayVideo), new object[] { img });
            }
            else
            {
                // The old background image is taken before the swap and disposed after it, so the
                // picture box never holds a disposed bitmap. Each frame releases the previous one.
                Bitmap oldImage = (Bitmap)pbVideo.BackgroundImage;
                pbVideo.BackgroundImage = img;
                if (oldImage != null)
                {
                    oldImage.Dispose();
                }
            }
        }

        private void cbCamera_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs only when cameras exist and an item is selected; the placeholder case fails the
            // first two checks.
            if (_cameras.Count > 0 && _list != null && cbCamera.SelectedIndex != -1)
            {
                lbChangeCamera.Visible = true;
                lbChangeCamera.Text = "正在切换摄像头...";
                if (_cameraCapturer != null)
                {
                    // The running capturer is stopped and disposed before a new one is created, so
                    // two capturers are never open at once.
                    _cameraCapturer.Stop();
                    _cameraCapturer.Dispose();
                    _cameraCapturer = null;
                }
                _list.Clear();
                _list = Camera.GetCameraCapability(cbCamera.SelectedIndex);
                // Same size choice as in btnStartTest_Click: the second capability when there are
                // at least two, otherwise the first.
                CreateCameraCapturer(cbCamera.SelectedIndex, _list[_list.Count > 1 ? 1 : 0].VideoSize);
            }
        }

        private void CreateCameraCapturer(int index, Size videoSize)
        {
            _cameraCapturer = CapturerFactory.CreateCameraCapturer(index, videoSize, 5);
            _cameraCapturer.ImageCaptured += new ESBasic.CbGeneric<Bitmap>(this.cameraCapturer_ImageCaptured);
            _cameraCapturer.CaptureError += new ESBasic.CbGeneric<Exception>(this.cameraCapturer_CaptureError);
            // The status label is hidden straight after Start returns, so it is only visible while
            // this method runs.
            _cameraCapturer.Start();
            lbChangeCamera.Visible = false;
        }

        /// <summary>
        /// Public, so the owning form can release every device this form may hold. The DirectSound
        /// buffer is disposed before the device it was created on, and capture is stopped before it
        /// is disposed.
        /// </summary>
        public void Stopcapture()
        {
            //摄像头
            if (_cameraCapturer != null)
            {
                _cameraCapturer.Stop();
                _cameraCapturer.Dispose();
                _cameraCapturer = null;
            }

            //扬声器
            if (_secBuffer != null)
            {
                _secBuffer.Dispose();
                _secBuffer = null;
            }

            if (_secDev != null)
            {
                _secDev.Dispose();
                _secDev = null;
            }

            //麦克风
            if (wavein != null)
            {
                wavein.Stop();
                wavein.Dispose();
                wavein = null;
            }
            if (waveout != null)
            {
                waveout.Dispose();
                waveout = null;
            }
        }

        /// <summary>
        /// Releases only the microphone loopback pair; cbMic_SelectedIndexChanged calls it before
        /// opening the newly chosen device.
        /// </summary>
        private void Stop()
        {
            if (wavein != null)
            {
                wavein.Stop();
                wavein.Dispose();
                wavein = null;
            }
            if (waveout != null)
            {
                waveout.Dispose();
                waveout = null;
            }
        }

        private void btnInvisible_Click(object sender, EventArgs e)
        {
            plTitle.Visible = true;
            lbHeading.Text = "扬声器检测";
            // Returns the camera panel to tab page 1 and shows the speaker panel. The capturer is
            // released because the preview is no longer needed.
            plCameraTest.Parent = tabControl1.TabPages[1];
            plSpeakerTest.Parent = this;
            lbCamera.Image = Properties.Resources.FrmDeviceTest_CameraTestFailed;
            _isCameraNormal = false;
            if (_cameraCapturer != null)
            {
                _cameraCapturer.Stop();
                _cameraCapturer.Dispose();
                _cameraCapturer = null;
            }
        }

        private void btnVisible_Click(object sender, EventArgs e)
        {
            plTitle.Visible = true;
            lbHeading.Text = "扬声器检测";
            plCameraTest.Parent = tabControl1.TabPages[1];
            plSpeakerTest.Parent = this;
            lbCamera.Image = Properties.Resources.FrmDeviceTest_CameraTestPass;
            _isCameraNormal = true;
            if (_cameraCapturer != null)
            {
                _cameraCapturer.Stop();
                _cameraCapturer.Dispose();
                _cameraCapturer = null;
            }
            // With no camera, the placeholder entry cannot count as a pass even when the user
            // clicks "visible".
            if (_cameras.Count == 0)
            {
                _isCameraNormal = false;
            }
        }

        #endregion
        #region 扬声器检测相关
        private void btnInaudibility_Click(object sender, EventArgs e)
        {
            plTitle.Visible = true;
            lbHeading.Text = "麦克风";
            plSpeakerTest.Parent = tabControl1.TabPages[2];
            plMicTest.Parent = this;
            lbSpeaker.Image = Properties.Resources.FrmDeviceTest_SpeakerTestFailed;
            _isSpeakerNormal = false;

            // Only the DirectSound device is released here; the buffer stays referenced until
            // Stopcapture or btnRetry_Click.
            if (_secDev != null)
            {
                _secDev.Dispose();
                _secDev = null;
            }
            #region mic
            lbChangeMic.Visible = true;
            lbChangeMic.Text = "正在打开麦克风...";
            // The non-short-circuit & checks both counts. The loopback opens at 8000 Hz, 16-bit,
            // mono with 1024-byte capture buffers, so each BufferFull hands PCMToDb 512 samples.
            if (_micCount > 0 & _speakerCount > 0)
            {
                wavein = new WaveIn(WaveIn.Devices[cbMic.SelectedIndex], 8000, 16, 1, 1024);
                waveout = new WaveOut(WaveOut.Devices[cbOut.SelectedIndex], 8000, 16, 1);
                wavein.BufferFull += new BufferFullHandler(WhenWaveDataFull);
                wavein.Start();
            }
            else
            {
                cbMic.SelectedValue = "未检测到麦克风";
            }
            lbChangeMic.Visible = false;
            #endregion
        }

        private void btnAudibly_Click(object sender, EventArgs e)
        {
            plTitle.Visible = true;
            lbHeading.Text = "麦克风";
            plSpeakerTest.Parent = tabControl1.TabPages[2];
            plMicTest.Parent = this;
            lbSpeaker.Image = Properties.Resources.FrmDeviceTest_SpeakerTestPass;
            _isSpeakerNormal = true;
            // With no DirectSound output device, a "can hear" answer is overridden to a fail.
            if (_playerDevices.Count == 0)
            {
                _isSpeakerNormal = false;
            }
            if (_secBuffer != null)
            {
                _secBuffer.Stop();
                _secBuffer.Dispose();
            }
            if (_secDev != null)
            {
                _secDev.Dispose();
            }
            #region mic
            if (_micCount > 0 & _speakerCount > 0)
            {
                wavein = new WaveIn(WaveIn.Devices[cbMic.SelectedIndex], 8000, 16, 1, 1024);
                waveout = new WaveOut(WaveOut.Devices[cbOut.SelectedIndex], 8000, 16, 1);
                wavein.BufferFull += new BufferFullHandler(WhenWaveDataFull);
                wavein.Start();
            }
            else
            {
                cbMic.SelectedValue = "未检测到麦克风";
            }

            lbChangeMic.Visible = true;
            lbChangeMic.Text = "正在打开麦克风...";
            lbChangeMic.Visible = false;
            #endregion
        }
        #endregion
        #region 麦克风检测相关
        private void btnMicError_Click(object sender, EventArgs e)
        {
            // The title bar is hidden on the summary pages. DeviceErrorlbState fills the error
            // panel's three icons from the flags recorded at each step.
            plTitle.Visible = false;
            plMicTest.Parent = tabControl1.TabPages[3];
            plError.Parent = this;
            lbMic.Image = Properties.Resources.FrmDeviceTest_MicTestFailed;
            _isMicNormal = false;
            DeviceErrorlbState(_isCameraNormal, _isSpeakerNormal, _isMicNormal);
            if (wavein != null)
            {
                wavein.Stop();
                wavein.Dispose();
                wavein = null;
            }
            if (waveout != null)
            {
                waveout.Dispose();
                waveout = null;
            }

        }

        private void btnMicNormal_Click(object sender, EventArgs e)
        {
            plTitle.Visible = false;
            plMicTest.Parent = tabControl1.TabPages[3];
            _isMicNormal = true;
            // If the loopback could not run because a device count was zero, the speaker flag is
            // cleared. That makes isDeviceNormal false and sends the user to the error page even
            // after a "normal" answer.
            if (_micCount == 0 | _speakerCount == 0)
            {
                _isSpeakerNormal = false;
            }
            if (isDeviceNormal())
            {
                plNormal.Parent = this;
            }
            else
            {
                plError.Parent = this;
                DeviceErrorlbState(_isCameraNormal, _isSpeakerNormal, _isMicNormal);
            }
            lbMic.Image = Properties.Resources.FrmDeviceTest_MicTestPass;
            if (wavein != null)
            {
                wavein.Stop();
                wavein.Dispose();
                wavein = null;
            }
            if (waveout != null)
            {
                waveout.Dispose();
                waveout = null;
            }
        }
        #endregion
        #region 检测界面相关

        /// <summary>
        /// Sets only the error panel's icons. The normal panel's icons keep their designer image,
        /// which is why the all-pass path does not call this.
        /// </summary>
        private void DeviceErrorlbState(bool camera, bool speaker, bool mic)
        {
            if (camera)
            {
                lbCameraState.Image = Properties.Resources.FrmDeviceTest_DeviceNormal;
            }
            else
            {
                lbCameraState.Image = Properties.Resources.FrmDeviceTest_DeviceError;
            }
            if (speaker)
            {
                lbSpeakerstate.Image = Properties.Resources.FrmDeviceTest_DeviceNormal;
            }
            else
            {
                lbSpeakerstate.Image = Properties.Resources.FrmDeviceTest_DeviceError;
            }
            if (mic)
            {
                lbMicState.Image = Properties.Resources.FrmDeviceTest_DeviceNormal;
            }
            else
            {
                lbMicState.Image = Properties.Resources.FrmDeviceTest_DeviceError;
            }
        }
        private bool isDeviceNormal()
        {
            // Non-short-circuit &; true only when all three steps passed.
            return _isCameraNormal & _isSpeakerNormal & _isMicNormal;
        }



        #endregion
        #region voice
        private void btnPlay_Click(object sender, EventArgs e)
        {
            try
            {
                string file = Application.StartupPath + "\\DeviceTest\\SpeakerTest.wav";
                // Each click builds a new DirectSound device from the selected speaker's
                // DriverGuid and a new buffer from the WAV file under the startup folder. The
                // Normal cooperative level is tied to this window.
                _secDev = new Device(_playerDevices[cbSpeaker.SelectedIndex].DriverGuid);
                _secDev.SetCooperativeLevel(this, CooperativeLevel.Normal);
                _secBuffer = new SecondaryBuffer(file, _secDev);
                // DirectSound volume is in hundredths of a decibel, with 0 meaning full level. Bar
                // values 0 to 100 map to 0 through -4000, i.e. up to 40 dB quieter.
                _secBuffer.Volume = -barVolume.Value * 40;
                _secBuffer.Play(0, BufferPlayFlags.Default);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void barVolume_ValueChanged(object sender, EventArgs e)
        {
            // Before the first play there is no buffer, so moving the bar changes neither the
            // volume nor the label until a sound has been started.
            if (_secBuffer != null)
            {
                _secBuffer.Volume = -barVolume.Value * 40;
                lbvolume.Text = ((100 - barVolume.Value)).ToString();
            }
        }
        #endregion
        #region mic


        private void WhenWaveDataFull(byte[] buffer)
        {
            // The captured buffer is sent straight to the output so the user hears their own
            // voice, then measured for the level bar.
            waveout.Play(buffer, 0, buffer.Length);
            PCMToDb(buffer);
        }
        #region 麦克风
        private void PCMToDb(byte[] audioData)
        {
            try
            {
                // Byte pairs become 16-bit samples, so 1024 bytes give 512 values. An odd trailing
                // byte is dropped by the i + 1 bound.
                double[] time = new double[audioData.Length / 2];
                int j = 0;
                for (int i = 0; i + 1 < audioData.Length; i += 2)
                {
                    time[j] = BitConverter.ToInt16(audioData, i);
                    j++;
                }
                double[] result = FourierTransformer.FFTDb(time);
                double mixed = 0;
                foreach (double d in result)
                {
                    mixed += d;
                }
                // The FFT results are summed; a negative total is clamped to 0 before averaging,
                // so the average is never negative.
                if (mixed < 0)
                {
                    mixed = 0;
                }
                showResult(mixed / result.Length);
            }
            catch
            { }
        }
        private void showResult(double rs)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ESBasic.CbGeneric<double>(this.showResult), new object[] { rs });
            }
            else
            {
                // The average is doubled and clamped to 50..100, the bar's range, because
                // ProgressBar.Value throws outside Minimum..Maximum. An average of 30 gives 60; 10
                // gives 20, raised to 50; 70 gives 140, lowered to 100.
                int db = (int)(rs * 2);
                if (db < 50)
                {
                    db = 50;
                }
                if (db > 100)
                {
                    db = 100;
                }
                DecibelDisplayer.Value = db;
            }
        }
        /// <summary>
        /// 切换麦克风选项
        /// </summary>
        private void cbMic_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Switching microphones tears down the current loopback, resets the bar to its minimum
            // and opens the new input with the same format. cbOut's index still picks the output.
            if (_micCount > 0 & _speakerCount > 0)
            {
                Stop();
                DecibelDisplayer.Value = DecibelDisplayer.Minimum;
                wavein = new WaveIn(WaveIn.Devices[cbMic.SelectedIndex], 8000, 16, 1, 1024);
                waveout = new WaveOut(WaveOut.Devices[cbOut.SelectedIndex], 8000, 16, 1);
                wavein.BufferFull += new BufferFullHandler(WhenWaveDataFull);
                wavein.Start();
            }

        }
        #endregion
        #endregion
        #region 错误页面
        private void btnRetry_Click(object sender, EventArgs e)
        {
            // Releases the preview and the DirectSound objects, and stops capture before the
            // panels are reset. The flags are not cleared here because each step assigns its own
            // flag again.
            if (_cameraCapturer != null)
            {
                _cameraCapturer.Stop();
                _cameraCapturer.Dispose();
                _cameraCapturer = null;
            }
            if (_secBuffer != null)
            {
                _secBuffer.Dispose();
                _secBuffer = null;
            }
            if (_secDev != null)
            {
                _secDev.Dispose();
                _secDev = null;
            }
            if (wavein != null)
            {
                wavein.Stop();
                wavein.Dispose();
                wavein = null;
            }
            plTitle.Visible = true;
            lbHeading.Text = "摄像头检测";
            // Returns the error panel to tab page 4, shows the start panel again, and restores the
            // three untested title icons.
            plError.Parent = tabControl1.TabPages[4];
            plStartTest.Parent = this;
            lbCamera.Image = Properties.Resources.FrmDeviceTest_CameraTest;
            lbSpeaker.Image = Properties.Resources.FrmDeviceTest_SpeakerTest;
            lbMic.Image = Properties.Resources.FrmDeviceTest_MicTest;
        }

        private void btnconfirm_Click(object sender, EventArgs e)
        {

        }

        #endregion
        #region 检测正常
        private void btnStartClass_Click(object sender, EventArgs e)
        {


            // _parentForm is null only when the form was built with a null owner; the owner's
            // handler is called with null sender and args.
            if (_parentForm != null)
            {
                _parentForm.btnAllCourse_Click(null, null);
            }



        }

        #endregion
    }
}
