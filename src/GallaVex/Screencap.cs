/*
 * Runs a screen-recording window that captures the desktop (full screen or a region passed in
 * through getRectangle) at frameRate frames per second, with optional microphone and system sound,
 * and encodes it to an MP4 file in the chosen folder. The constructor fills a microphone drop-down
 * and sets the default save folder. btnStart_Click builds the capturers, picks one of two file
 * makers and wires the capture events. btnPause_Click and btnStop_Click then steer that pipeline
 * through the shared flags isRecording and isParsing. Frame and audio callbacks write to the file
 * only while isRecording is true and isParsing is false, and the timer counts only those seconds.
 */
using LanriLor.Properties;
using LanriLor.Utility;
using OMCS.Tools;
using Oraycn.MCapture;
using Oraycn.MFile;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GallaVex
{
    public class Screencap : System.Windows.Forms.Form
    {
        #region ---Construct---
        private System.ComponentModel.IContainer components = null;
        Panel plScreencap;
        Label lbTime;

        Button btnPath;
        Button btnStop;
        Button btnPause;
        Button btnStart;
        PictureBox pbTop;
        Label lbTitle;
        Label lbPathText;
        Label lbPath;
        Panel plMicrophonePullDown;
        Label lbMicrophoneChoose;
        Label lbMicrophone;
        Label lbNo;
        Label lbYes;
        PictureBox yesChoose;
        PictureBox noChoose;
        Label lbEditChoose;

        /// <summary>
        /// Frames per second, passed both to the desktop capturer and to the file maker so capture
        /// rate and encoded rate match.
        /// </summary>
        private int frameRate = 10;
        private int MicrophoneIndex = -1;   //麦克风的序号, -1表示不录制麦克风。

        /// <summary>
        /// Counts only seconds that passed while recording and not paused; reset at each start and
        /// reported in the stop message.
        /// </summary>
        private int seconds = 0;
        /// <summary>
        /// Set at start when the captured width or height is not a multiple of 8; it tells
        /// Form1_ImageCaptured to shrink each frame to the rounded size given to the encoder.
        /// </summary>
        private bool sizeRevised = false;
        private bool isRecording = false;
        /// <summary>
        /// Pause flag; while true, frames and audio are dropped and the timer does not count.
        /// </summary>
        private bool isParsing = false;
        #endregion

        private ISoundcardCapturer soundcardCapturer = null;//电脑声卡录音
        private IMicrophoneCapturer microphoneCapturer = null;//麦克风录音
        private IAudioMixter audioMixter = null;//混音器
        private IDesktopCapturer desktopCapturer = null;//桌面录制
        private SilenceVideoFileMaker silenceVideoFileMaker = null;//静音的无声视频合成器
        private VideoFileMaker videoFileMaker = null;
        private System.Windows.Forms.Timer timer = null;
        private IList<MicrophoneInformation> microphones = null;

        /// <summary>
        /// Cleared while a recording runs so the microphone drop-down and the region radio images
        /// ignore clicks; this keeps MicrophoneIndex and isFullScreen fixed between start and stop,
        /// which the start, frame and stop code all rely on.
        /// </summary>
        private bool isSelect = true;
        private bool isFullScreen = true;//录制区域是否为全屏，默认给为true
        private System.Drawing.Rectangle rectangle;//记录区域

        public Screencap()
        {
            InitializeComponent();

            // Both the capture library and the file library are authorized here, before
            // btnStart_Click creates any capturer or file maker.
            Oraycn.MCapture.GlobalUtil.SetAuthorizedUser("YOUR_AUTH_USER", "YOUR_AUTH_PASSWORD");
            Oraycn.MFile.GlobalUtil.SetAuthorizedUser("YOUR_AUTH_USER", "YOUR_AUTH_PASSWORD");

            // Alpha 200 makes the dark panel background partly transparent.
            plScreencap.BackColor = Color.FromArgb(200, 12, 14, 20);

            timer = new System.Windows.Forms.Timer();
            timer.Interval = 1000;
            timer.Tick += new EventHandler(timer_Tick);

            // The default save folder sits under the application base directory and is created if
            // missing, so the first recording has somewhere to write.
            string offLineResources = AppDomain.CurrentDomain.BaseDirectory + @"OffLineResources";

            if (!System.IO.Directory.Exists(offLineResources))
            {
                System.IO.Directory.CreateDirectory(offLineResources);
            }
            this.lbPathText.Text = offLineResources;

            try
            {
                this.microphones = SoundDevice.GetMicrophones();

                List<string> musicSources = new List<string>();

                // Each drop-down row is 30 pixels high and rows are 31 apart, so the panel grows
                // 31 per row; with two microphones the three rows make it 93 high.
                int top = 0;
                int index = 0;
                System.Windows.Forms.Label lb = new System.Windows.Forms.Label();
                lb.Font = lbMicrophoneChoose.Font;
                lb.Left = 0;
                lb.Top = top;
                lb.TextAlign = ContentAlignment.MiddleLeft;
                lb.Visible = true;
                lb.Text = "不录制麦克风声音";
                lb.Height = 30;
                lb.Parent = this.plMicrophonePullDown;
                lb.MouseEnter += new EventHandler(labelMouseEnter);
                lb.MouseLeave += new EventHandler(labelMouseLeave);
                lb.Click += new EventHandler(labelMicrophoneClick);
                lb.Width = this.plMicrophonePullDown.Width - 32;
                // Tag -1 marks the "no microphone" row; labelMicrophoneClick copies it into
                // MicrophoneIndex, which turns microphone capture off.
                lb.Tag = -1;
                top += 31;
                this.plMicrophonePullDown.Height = top;
                musicSources.Add("不录制麦克风声音");

                //默认项改为不录制麦克风声音
                lbMicrophoneChoose.Text = "不录制麦克风声音";

                // When at least one microphone is found, the first one becomes the selection,
                // replacing the "no microphone" text set just above.
                if (this.microphones.Count > 0)
                {
                    foreach (MicrophoneInformation m in this.microphones)
                    {
                        lb = new System.Windows.Forms.Label();
                        lb.Font = lbMicrophoneChoose.Font;
                        lb.Left = 0;
                        lb.Top = top;
                        lb.TextAlign = ContentAlignment.MiddleLeft;
                        lb.Visible = true;
                        lb.Text = m.Name;
                        lb.Height = 30;
                        lb.Parent = this.plMicrophonePullDown;
                        lb.MouseEnter += new EventHandler(labelMouseEnter);
                        lb.MouseLeave += new EventHandler(labelMouseLeave);
                        lb.Click += new EventHandler(labelMicrophoneClick);
                        lb.Width = this.plMicrophonePullDown.Width - 32;
                        // Tag holds the 0-based position in this.microphones, the index later
                        // passed to CreateMicrophoneCapturer.
                        lb.Tag = index;
                        top += 31;
                        this.plMicrophonePullDown.Height = top;
                        musicSources.Add(m.Name);
                        index++;
                    }

                    MicrophoneIndex = 0;
                    lbMicrophoneChoose.Text = this.microphones[0].Name;
                }

            }
            catch (Exception ex)
            {
                // Any failure while listing devices is shown to the user, and the form still opens
                // with whatever rows were added.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }


        private void labelMouseEnter(object sender, EventArgs e)
        {
            System.Windows.Forms.Label lb = (System.Windows.Forms.Label)sender;
            lb.BackColor = Color.FromArgb(136, 136, 136);
        }

        private void labelMouseLeave(object sender, EventArgs e)
        {
            System.Windows.Forms.Label lb = (System.Windows.Forms.Label)sender;
            lb.BackColor = Color.FromArgb(203, 203, 203);
        }

        private void labelMicrophoneClick(object sender, EventArgs e)
        {
            System.Windows.Forms.Label lb = (System.Windows.Forms.Label)sender;
            // The boxed int from Tag is unboxed here, so every row created in the constructor must
            // carry an int Tag.
            MicrophoneIndex = (int)lb.Tag;
            lbMicrophoneChoose.Text = lb.Text;
            plMicrophonePullDown.Visible = false;
        }
        void timer_Tick(object sender, EventArgs e)
        {
            if (isRecording && !isParsing)
            {
                // The counter is pre-incremented and turned into hh:mm:ss; for example 3725
                // seconds shows 01:02:05.
                TimeSpan ts = new TimeSpan(0, 0, ++seconds);
                lbTime.Text = ts.Hours.ToString("00") + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00");
            }
        }

        private void btnPath_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderDlg = new FolderBrowserDialog();
            folderDlg.ShowDialog();

            string path = folderDlg.SelectedPath;
            // An empty selection, as after cancelling the dialog, keeps the previous folder.
            if (folderDlg.SelectedPath != null && folderDlg.SelectedPath != "")
            {
                lbPathText.Text = folderDlg.SelectedPath;
            }
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            // 16000 Hz mono stays the format when neither the soundcard nor the mixer supplies
            // one, as in the microphone-only case.
            int sampleRate = 16000;
            int channelCount = 1;
            this.seconds = 0;

            System.Drawing.Size screenSize = Screen.PrimaryScreen.Bounds.Size;

            try
            {
                // A failed creation is ignored; the checks below treat a null soundcardCapturer as
                // no system sound.
                soundcardCapturer = Oraycn.MCapture.CapturerFactory.CreateSoundcardCapturer();
            }
            catch
            { }

            if (soundcardCapturer != null)
            {
                soundcardCapturer.CaptureError += new ESBasic.CbGeneric<Exception>(CaptureError);
                sampleRate = soundcardCapturer.SampleRate;
                channelCount = soundcardCapturer.ChannelCount;
            }

            if (isFullScreen)
                desktopCapturer = Oraycn.MCapture.CapturerFactory.CreateDesktopCapturer(frameRate, true);
            else
                desktopCapturer = Oraycn.MCapture.CapturerFactory.CreateDesktopCapturer(frameRate, true, rectangle);

            desktopCapturer.ImageCaptured += new ESBasic.CbGeneric<Bitmap>(Form1_ImageCaptured);

            // The capturer's own video size replaces the primary-screen size, so a region
            // recording encodes at the region's size.
            screenSize = desktopCapturer.VideoSize;

            if (MicrophoneIndex >= 0)
            {
                microphoneCapturer = Oraycn.MCapture.CapturerFactory.CreateMicrophoneCapturer(MicrophoneIndex);
                microphoneCapturer.CaptureError += new ESBasic.CbGeneric<Exception>(CaptureError);
            }

            // Exactly one audio route is wired: the mixer combining microphone and soundcard, or
            // the microphone alone, or the soundcard alone, and each feeds audioMixter_AudioMixed.
            // With neither source, no audio handler is attached.
            if (MicrophoneIndex >= 0 && soundcardCapturer != null)
            {
                audioMixter = Oraycn.MCapture.CapturerFactory.CreateAudioMixter(microphoneCapturer, soundcardCapturer, SoundcardMode4Mix.Combine, false);
                audioMixter.AudioMixed += new ESBasic.CbGeneric<byte[]>(audioMixter_AudioMixed);
                sampleRate = audioMixter.SampleRate;
                channelCount = audioMixter.ChannelCount;
            }
            else if (MicrophoneIndex >= 0)
            {
                microphoneCapturer.AudioCaptured += new ESBasic.CbGeneric<byte[]>(audioMixter_AudioMixed);
            }
            else if (soundcardCapturer != null)
            {
                soundcardCapturer.AudioCaptured += new ESBasic.CbGeneric<byte[]>(audioMixter_AudioMixed);
            }

            if (soundcardCapturer != null)
            { soundcardCapturer.Start(); }

            if (MicrophoneIndex >= 0)
            { microphoneCapturer.Start(); }

            desktopCapturer.Start();

            // Dimensions are rounded down to multiples of 8; for example 1366x768 becomes 1360x768
            // because 1366 % 8 is 6.
            this.sizeRevised = (screenSize.Width % 8 != 0) || (screenSize.Height % 8 != 0);
            if (this.sizeRevised)
            {
                screenSize = new System.Drawing.Size((screenSize.Width / 8) * 8, (screenSize.Height / 8) * 8);
            }

            // With no audio source the silent maker is used; the same condition picks the maker
            // again in Form1_ImageCaptured and btnStop_Click, so it must not change during a
            // recording.
            if (MicrophoneIndex < 0 && null == soundcardCapturer)
            {
                this.silenceVideoFileMaker = new SilenceVideoFileMaker();
                // The file name is the current time as a Windows file time, placed in the folder
                // shown in lbPathText.
                silenceVideoFileMaker.Initialize(this.lbPathText.Text + "\\" + DateTime.Now.ToFileTime().ToString() + ".mp4",
                    VideoCodecType.H264, screenSize.Width, screenSize.Height, frameRate, (VideoQuality)25);
            }
            else
            {
                videoFileMaker = new VideoFileMaker();
                videoFileMaker.Initialize(this.lbPathText.Text + "\\" + DateTime.Now.ToFileTime().ToString() + ".mp4",
                    VideoCodecType.H264, screenSize.Width, screenSize.Height, frameRate, (VideoQuality)25, AudioCodecType.AAC, sampleRate, channelCount, true);
            }

            // The flags are set only after the maker is initialized, so callbacks that fire before
            // this point are dropped instead of reaching a maker that does not exist yet.
            this.isRecording = true;
            this.isParsing = false;
            isSelect = false;

            timer.Start();

            btnPause.ForeColor = Color.White;
            btnPause.BackgroundImage = Resources.p_白色框;
            btnPause.Enabled = true;

            btnStop.ForeColor = Color.White;
            btnStop.BackgroundImage = Resources.p_白色框;
            btnStop.Enabled = true;

            btnPath.ForeColor = Color.DimGray;
            btnPath.BackgroundImage = Resources.p_灰色_2;
            btnPath.Enabled = false;

            btnStart.ForeColor = Color.DimGray;
            btnStart.BackgroundImage = Resources.p_灰色_2;
            btnStart.Enabled = false;
            // When OPEN_FLAG is false, the window is minimized and the timers on the three
            // classroom forms are enabled if they exist; the time timers also have their second
            // counters reset to 0.
            if (!PubUtility.OPEN_FLAG)
            {
                this.WindowState = FormWindowState.Minimized;
                if (LanriLor.UI.Common.FrmClassroom.timerScreencap4RedPoint != null)
                {
                    LanriLor.UI.Common.FrmClassroom.timerScreencap4RedPoint.Enabled = true;
                }

                if (LanriLor.UI.Common.FrmMidClassroom.timerScreencap4RedPoint != null)
                {
                    LanriLor.UI.Common.FrmMidClassroom.timerScreencap4RedPoint.Enabled = true;
                }

                if (LanriLor.UI.Common.FrmMinClassroom.timerScreencap4RedPoint != null)
                {
                    LanriLor.UI.Common.FrmMinClassroom.timerScreencap4RedPoint.Enabled = true;
                }

                if (LanriLor.UI.Common.FrmClassroom.timerScreencap4Time != null)
                {
                    LanriLor.UI.Common.FrmClassroom.timerScreencap4Time.Enabled = true;
                    LanriLor.UI.Common.FrmClassroom.seconds = 0;
                }

                if (LanriLor.UI.Common.FrmMidClassroom.timerScreencap4Time != null)
                {
                    LanriLor.UI.Common.FrmMidClassroom.timerScreencap4Time.Enabled = true;
                    LanriLor.UI.Common.FrmMidClassroom.seconds = 0;
                }

                if (LanriLor.UI.Common.FrmMinClassroom.timerScreencap4Time != null)
                {
                    LanriLor.UI.Common.FrmMinClassroom.timerScreencap4Time.Enabled = true;
                    LanriLor.UI.Common.FrmMinClassroom.seconds = 0;
                }
            }
        }

        void audioMixter_AudioMixed(byte[] audioData)
        {
            // Only the audio-carrying videoFileMaker receives data here, because a handler is
            // attached only when some audio source exists.
            if (this.isRecording && !this.isParsing)
            {
                videoFileMaker.AddAudioFrame(audioData);
            }
        }
        private void CaptureError(Exception obj)
        {
            // The exception is not shown; a fixed message box closes by itself after 3000 ms.
            PubUtility.MessageBoxTimeoutA(global::System.IntPtr.Zero, "未知错误发生了，请稍后再试！", "提示", 0, 0, 3000);
        }
        void Form1_ImageCaptured(Bitmap img)
        {
            if (this.isRecording && !this.isParsing)
            {
                Bitmap bitmap = img;
                // The rounded copy replaces the frame, and the original bitmap is disposed once it
                // has been copied.
                if (this.sizeRevised)
                {
                    bitmap = ESBasic.Helpers.ImageHelper.RoundSizeByNumber(img, 8);
                    img.Dispose();
                }
                // Silent recordings go to silenceVideoFileMaker and return early; all others go to
                // videoFileMaker.
                if (MicrophoneIndex < 0 && null == soundcardCapturer)
                {
                    silenceVideoFileMaker.AddVideoFrame(bitmap);
                    return;
                }
                videoFileMaker.AddVideoFrame(bitmap);
            }
        }

        public void btnPause_Click(object sender, EventArgs e)
        {
            if (this.isParsing)
            {
                this.isParsing = false;
            }
            else
            {
                this.isParsing = true;
            }
            // The button caption follows the new state, showing resume while paused and pause
            // while recording.
            btnPause.Text = this.isParsing ? "恢复录制" : "暂停录制";
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            btnStart.ForeColor = Color.White;
            btnStart.BackgroundImage = Resources.p_白色框;
            btnStart.Enabled = true;

            btnPath.ForeColor = Color.White;
            btnPath.BackgroundImage = Resources.p_白色框;
            btnPath.Enabled = true;

            btnPause.ForeColor = Color.DimGray;
            btnPause.BackgroundImage = Resources.p_灰色_2;
            btnPause.Enabled = false;

            btnStop.ForeColor = Color.DimGray;
            btnStop.BackgroundImage = Resources.p_灰色_2;
            btnStop.Enabled = false;

            lbTime.Text = "00:00:00";
            // The pause caption is reset so a paused recording that is stopped does not leave the
            // resume caption for the next one.
            btnPause.Text = "暂停录制";

            // Capture sources are stopped before the file maker is closed.
            if (soundcardCapturer != null)
            {
                soundcardCapturer.Stop();
            }

            if (MicrophoneIndex >= 0)
            { microphoneCapturer.Stop(); }
            desktopCapturer.Stop();

            // The same audio-source test as at start chooses which maker to close, matching the
            // one created there.
            if (MicrophoneIndex < 0 && null == soundcardCapturer)
                this.silenceVideoFileMaker.Close(true);
            else
                this.videoFileMaker.Close(true);

            this.isRecording = false;
            isSelect = true;
            // The reported count is the timer's active seconds, so paused time is not included.
            PubUtility.MessageBoxTimeoutA(global::System.IntPtr.Zero, "录制完成！" + seconds + "秒。", "提示", 0, 0, 3000);
        }

        private void btnStart_MouseEnter(object sender, EventArgs e)
        {
            // Hover styling applies only to enabled buttons, so a disabled button keeps its gray
            // look.
            if (btnStart.Enabled)
            {
                btnStart.BackgroundImage = Resources.p_橙色框;
                btnStart.ForeColor = Color.FromArgb(247, 119, 25);
            }
        }

        private void btnStart_MouseLeave(object sender, EventArgs e)
        {
            if (btnStart.Enabled)
            {
                btnStart.BackgroundImage = Resources.p_白色框;
                btnStart.ForeColor = Color.White;
            }

        }

        private void btnPath_MouseEnter(object sender, EventArgs e)
        {
            if (btnPath.Enabled)
            {
                btnPath.BackgroundImage = Resources.p_橙色框;
                btnPath.ForeColor = Color.FromArgb(247, 119, 25);
            }
        }

        private void btnPath_MouseLeave(object sender, EventArgs e)
        {
            if (btnPath.Enabled)
            {
                btnPath.BackgroundImage = Resources.p_白色框;
                btnPath.ForeColor = Color.White;
            }
        }

        private void btnPause_MouseEnter(object sender, EventArgs e)
        {
            if (btnPause.Enabled)
            {
                btnPause.BackgroundImage = Resources.p_橙色框;
                btnPause.ForeColor = Color.FromArgb(247, 119, 25);
            }

        }

        private void btnPause_MouseLeave(object sender, EventArgs e)
        {
            if (btnPause.Enabled)
            {
                btnPause.BackgroundImage = Resources.p_白色框;
                btnPause.ForeColor = Color.White;
            }
        }

        private void btnStop_MouseEnter(object sender, EventArgs e)
        {
            if (btnStop.Enabled)
            {
                btnStop.BackgroundImage = Resources.p_橙色框;
                btnStop.ForeColor = Color.FromArgb(247, 119, 25);
            }
        }

        private void btnStop_MouseLeave(object sender, EventArgs e)
        {
            if (btnStop.Enabled)
            {
                btnStop.BackgroundImage = Resources.p_白色框;
                btnStop.ForeColor = Color.White;
            }
        }

        private void Screencap_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing during a recording runs the normal stop path first, so the file is finalized
            // before the form goes away.
            if (this.isRecording)
            {
                this.btnStop_Click(sender, e);
            }
            e.Cancel = false;
            // The flag is set to true on every close; btnStart_Click reads it to decide whether to
            // minimize and start the classroom timers.
            PubUtility.OPEN_FLAG = true;
        }

        private void lbMicrophoneChoose_Click(object sender, EventArgs e)
        {
            // While recording, the drop-down will not open, which keeps the chosen microphone
            // fixed.
            if (!isSelect)
            {
                return;
            }
            plMicrophonePullDown.Visible = true;
            plMicrophonePullDown.BringToFront();
        }

        private void plScreencap_Click(object sender, EventArgs e)
        {
            // Clicking anywhere on the panel background closes the microphone drop-down.
            plMicrophonePullDown.Visible = false;
        }
        //获取录制区域
        public void getRectangle(Point point, Size size)
        {
            // The point and size are stored as the capture region, which is used only when
            // isFullScreen is false at the next start. The region controls stay hidden until this
            // is called, so before then recordings are full screen.
            rectangle = new System.Drawing.Rectangle(point, size);
            this.pbTop.Visible = false;
            this.lbTitle.Visible = false;

            lbEditChoose.Visible = true;
            lbYes.Visible = true;
            yesChoose.Visible = true;
            lbNo.Visible = true;
            noChoose.Visible = true;
            this.Text = "课程录制";
        }
        //只录主界面
        private void yesChoose_Click(object sender, EventArgs e)
        {
            if (!isSelect)
            {
                return;
            }

            yesChoose.BackgroundImage = Resources.p_实心圆;
            noChoose.BackgroundImage = Resources.p_空心圆_状态;

            // The region is fixed at start, so enlarging the main window afterwards does not widen
            // the recording, as the 3-second notice says.
            isFullScreen = false;
            PubUtility.MessageBoxTimeoutA(global::System.IntPtr.Zero, "当双击主界面放大至全屏时，录制的区域也只是原来主界面的区域大小。", "注意", 0, 0, 3000);
        }
        //录制全屏
        private void noChoose_Click(object sender, EventArgs e)
        {
            if (!isSelect)
            {
                return;
            }

            yesChoose.BackgroundImage = Resources.p_空心圆_状态;
            noChoose.BackgroundImage = Resources.p_实心圆;

            // Full screen is also the default set in the field, which matches noChoose's initial
            // filled image.
            isFullScreen = true;
        }

        #region --Construct--
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the capturers, file makers and timer
            // are not handled in this method.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.plScreencap = new System.Windows.Forms.Panel();
            this.plMicrophonePullDown = new System.Windows.Forms.Panel();
            this.lbMicrophoneChoose = new System.Windows.Forms.Label();
            this.lbMicrophone = new System.Windows.Forms.Label();
            this.lbPathText = new System.Windows.Forms.Label();
            this.lbPath = new System.Windows.Forms.Label();
            this.lbTime = new System.Windows.Forms.Label();
            this.btnPath = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnPause = new System.Windows.Forms.Button();
            this.btnStart = new System.Windows.Forms.Button();
            this.pbTop = new System.Windows.Forms.PictureBox();
            this.lbTitle = new System.Windows.Forms.Label();
            this.lbNo = new System.Windows.Forms.Label();
            this.lbYes = new System.Windows.Forms.Label();
            this.yesChoose = new System.Windows.Forms.PictureBox();
            this.noChoose = new System.Windows.Forms.PictureBox();
            this.lbEditChoose = new System.Windows.Forms.Label();
            this.plScreencap.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.yesChoose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.noChoose)).BeginInit();
            this.SuspendLayout();
            // 
            // plScreencap
            // 
            this.plScreencap.Controls.Add(this.lbNo);
            this.plScreencap.Controls.Add(this.lbYes);
            this.plScreencap.Controls.Add(this.yesChoose);
            this.plScreencap.Controls.Add(this.noChoose);
            this.plScreencap.Controls.Add(this.lbEditChoose);
            this.plScreencap.Controls.Add(this.plMicrophonePullDown);
            this.plScreencap.Controls.Add(this.lbMicrophoneChoose);
            this.plScreencap.Controls.Add(this.lbMicrophone);
            this.plScreencap.Controls.Add(this.lbPathText);
            this.plScreencap.Controls.Add(this.lbPath);
            this.plScreencap.Controls.Add(this.lbTime);
            this.plScreencap.Controls.Add(this.btnPath);
            this.plScreencap.Controls.Add(this.btnStop);
            this.plScreencap.Controls.Add(this.btnPause);
            this.plScreencap.Controls.Add(this.btnStart);
            this.plScreencap.Controls.Add(this.pbTop);
            this.plScreencap.Controls.Add(this.lbTitle);
            this.plScreencap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plScreencap.Location = new System.Drawing.Point(0, 0);
            this.plScreencap.Name = "plScreencap";
            this.plScreencap.Size = new System.Drawing.Size(411, 454);
            this.plScreencap.TabIndex = 5;
            this.plScreencap.Click += new System.EventHandler(this.plScreencap_Click);
            // 
            // plMicrophonePullDown
            // 
            this.plMicrophonePullDown.AutoScroll = true;
            this.plMicrophonePullDown.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(203)))), ((int)(((byte)(203)))));
            this.plMicrophonePullDown.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.plMicrophonePullDown.Location = new System.Drawing.Point(51, 137);
            this.plMicrophonePullDown.Name = "plMicrophonePullDown";
            this.plMicrophonePullDown.Size = new System.Drawing.Size(310, 0);
            this.plMicrophonePullDown.TabIndex = 34;
            this.plMicrophonePullDown.Visible = false;
            // 
            // lbMicrophoneChoose
            // 
            this.lbMicrophoneChoose.BackColor = System.Drawing.Color.Transparent;
            this.lbMicrophoneChoose.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbMicrophoneChoose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lbMicrophoneChoose.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbMicrophoneChoose.ForeColor = System.Drawing.Color.DarkGray;
            this.lbMicrophoneChoose.Image = global::LanriLor.Properties.Resources.p_下拉按钮;
            this.lbMicrophoneChoose.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbMicrophoneChoose.Location = new System.Drawing.Point(51, 106);
            this.lbMicrophoneChoose.Name = "lbMicrophoneChoose";
            this.lbMicrophoneChoose.Size = new System.Drawing.Size(310, 30);
            this.lbMicrophoneChoose.TabIndex = 33;
            this.lbMicrophoneChoose.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbMicrophoneChoose.Click += new System.EventHandler(this.lbMicrophoneChoose_Click);
            // 
            // lbMicrophone
            // 
            this.lbMicrophone.AutoSize = true;
            this.lbMicrophone.BackColor = System.Drawing.Color.Transparent;
            this.lbMicrophone.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbMicrophone.ForeColor = System.Drawing.SystemColors.ActiveBorder;
            this.lbMicrophone.Location = new System.Drawing.Point(47, 82);
            this.lbMicrophone.Name = "lbMicrophone";
            this.lbMicrophone.Size = new System.Drawing.Size(93, 20);
            this.lbMicrophone.TabIndex = 32;
            this.lbMicrophone.Text = "麦克风选择：";
            // 
            // lbPathText
            // 
            this.lbPathText.BackColor = System.Drawing.Color.Transparent;
            this.lbPathText.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbPathText.ForeColor = System.Drawing.SystemColors.ActiveBorder;
            this.lbPathText.Location = new System.Drawing.Point(46, 372);
            this.lbPathText.Name = "lbPathText";
            this.lbPathText.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lbPathText.Size = new System.Drawing.Size(315, 42);
            this.lbPathText.TabIndex = 28;
            this.lbPathText.Text = "C:\\";
            this.lbPathText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbPath
            // 
            this.lbPath.AutoSize = true;
            this.lbPath.BackColor = System.Drawing.Color.Transparent;
            this.lbPath.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbPath.ForeColor = System.Drawing.SystemColors.ActiveBorder;
            this.lbPath.Location = new System.Drawing.Point(44, 346);
            this.lbPath.Name = "lbPath";
            this.lbPath.Size = new System.Drawing.Size(79, 20);
            this.lbPath.TabIndex = 27;
            this.lbPath.Text = "保存路径：";
            // 
            // lbTime
            // 
            this.lbTime.BackColor = System.Drawing.Color.Transparent;
            this.lbTime.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTime.ForeColor = System.Drawing.Color.White;
            this.lbTime.Location = new System.Drawing.Point(110, 310);
            this.lbTime.Name = "lbTime";
            this.lbTime.Size = new System.Drawing.Size(192, 33);
            this.lbTime.TabIndex = 21;
            this.lbTime.Text = "00:00:00";
            this.lbTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnPath
            // 
            this.btnPath.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(65)))), ((int)(((byte)(72)))));
            this.btnPath.BackgroundImage = global::LanriLor.Properties.Resources.p_白色框;
            this.btnPath.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnPath.FlatAppearance.BorderSize = 0;
            this.btnPath.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnPath.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPath.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnPath.ForeColor = System.Drawing.Color.White;
            this.btnPath.Location = new System.Drawing.Point(231, 168);
            this.btnPath.Name = "btnPath";
            this.btnPath.Size = new System.Drawing.Size(130, 39);
            this.btnPath.TabIndex = 18;
            this.btnPath.Text = "选择路径";
            this.btnPath.UseVisualStyleBackColor = false;
            this.btnPath.Click += new System.EventHandler(this.btnPath_Click);
            this.btnPath.MouseEnter += new System.EventHandler(this.btnPath_MouseEnter);
            this.btnPath.MouseLeave += new System.EventHandler(this.btnPath_MouseLeave);
            // 
            // btnStop
            // 
            this.btnStop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(65)))), ((int)(((byte)(72)))));
            this.btnStop.BackgroundImage = global::LanriLor.Properties.Resources.p_灰色_2;
            this.btnStop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnStop.Enabled = false;
            this.btnStop.FlatAppearance.BorderSize = 0;
            this.btnStop.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStop.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnStop.ForeColor = System.Drawing.Color.DimGray;
            this.btnStop.Location = new System.Drawing.Point(231, 242);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(130, 39);
            this.btnStop.TabIndex = 16;
            this.btnStop.Text = "停止录制";
            this.btnStop.UseVisualStyleBackColor = false;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            this.btnStop.MouseEnter += new System.EventHandler(this.btnStop_MouseEnter);
            this.btnStop.MouseLeave += new System.EventHandler(this.btnStop_MouseLeave);
            // 
            // btnPause
            // 
            this.btnPause.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(65)))), ((int)(((byte)(72)))));
            this.btnPause.BackgroundImage = global::LanriLor.Properties.Resources.p_灰色_2;
            this.btnPause.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnPause.Enabled = false;
            this.btnPause.FlatAppearance.BorderSize = 0;
            this.btnPause.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnPause.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPause.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnPause.ForeColor = System.Drawing.Color.DimGray;
            this.btnPause.Location = new System.Drawing.Point(51, 242);
            this.btnPause.Name = "btnPause";
            this.btnPause.Size = new System.Drawing.Size(130, 39);
            this.btnPause.TabIndex = 15;
            this.btnPause.Text = "暂停录制";
            this.btnPause.UseVisualStyleBackColor = false;
            this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
            this.btnPause.MouseEnter += new System.EventHandler(this.btnPause_MouseEnter);
            this.btnPause.MouseLeave += new System.EventHandler(this.btnPause_MouseLeave);
            // 
            // btnStart
            // 
            this.btnStart.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(65)))), ((int)(((byte)(72)))));
            this.btnStart.BackgroundImage = global::LanriLor.Properties.Resources.p_白色框;
            this.btnStart.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnStart.FlatAppearance.BorderSize = 0;
            this.btnStart.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnStart.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStart.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnStart.ForeColor = System.Drawing.Color.White;
            this.btnStart.Location = new System.Drawing.Point(51, 168);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(130, 39);
            this.btnStart.TabIndex = 14;
            this.btnStart.Text = "开始录制";
            this.btnStart.UseVisualStyleBackColor = false;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            this.btnStart.MouseEnter += new System.EventHandler(this.btnStart_MouseEnter);
            this.btnStart.MouseLeave += new System.EventHandler(this.btnStart_MouseLeave);
            // 
            // pbTop
            // 
            this.pbTop.BackColor = System.Drawing.Color.Transparent;
            this.pbTop.BackgroundImage = global::LanriLor.Properties.Resources.p_实心圆;
            this.pbTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbTop.Location = new System.Drawing.Point(149, 33);
            this.pbTop.Name = "pbTop";
            this.pbTop.Size = new System.Drawing.Size(22, 22);
            this.pbTop.TabIndex = 6;
            this.pbTop.TabStop = false;
            // 
            // lbTitle
            // 
            this.lbTitle.AutoSize = true;
            this.lbTitle.BackColor = System.Drawing.Color.Transparent;
            this.lbTitle.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTitle.ForeColor = System.Drawing.SystemColors.ActiveBorder;
            this.lbTitle.Location = new System.Drawing.Point(175, 33);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(74, 21);
            this.lbTitle.TabIndex = 5;
            this.lbTitle.Text = "屏幕录制";
            // 
            // lbNo
            // 
            this.lbNo.AutoSize = true;
            this.lbNo.BackColor = System.Drawing.Color.Transparent;
            this.lbNo.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbNo.ForeColor = System.Drawing.SystemColors.ActiveBorder;
            this.lbNo.Location = new System.Drawing.Point(280, 38);
            this.lbNo.Name = "lbNo";
            this.lbNo.Size = new System.Drawing.Size(65, 20);
            this.lbNo.TabIndex = 40;
            this.lbNo.Text = "全屏录制";
            this.lbNo.Visible = false;
            // 
            // lbYes
            // 
            this.lbYes.AutoSize = true;
            this.lbYes.BackColor = System.Drawing.Color.Transparent;
            this.lbYes.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbYes.ForeColor = System.Drawing.SystemColors.ActiveBorder;
            this.lbYes.Location = new System.Drawing.Point(150, 38);
            this.lbYes.Name = "lbYes";
            this.lbYes.Size = new System.Drawing.Size(93, 20);
            this.lbYes.TabIndex = 39;
            this.lbYes.Text = "只录制主界面";
            this.lbYes.Visible = false;
            // 
            // yesChoose
            // 
            this.yesChoose.BackColor = System.Drawing.Color.Transparent;
            this.yesChoose.BackgroundImage = global::LanriLor.Properties.Resources.p_空心圆_状态;
            this.yesChoose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.yesChoose.Location = new System.Drawing.Point(245, 42);
            this.yesChoose.Name = "yesChoose";
            this.yesChoose.Size = new System.Drawing.Size(13, 13);
            this.yesChoose.TabIndex = 38;
            this.yesChoose.TabStop = false;
            this.yesChoose.Visible = false;
            this.yesChoose.Click += new System.EventHandler(this.yesChoose_Click);
            // 
            // noChoose
            // 
            this.noChoose.BackColor = System.Drawing.Color.Transparent;
            this.noChoose.BackgroundImage = global::LanriLor.Properties.Resources.p_实心圆;
            this.noChoose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.noChoose.Location = new System.Drawing.Point(348, 42);
            this.noChoose.Name = "noChoose";
            this.noChoose.Size = new System.Drawing.Size(13, 13);
            this.noChoose.TabIndex = 37;
            this.noChoose.TabStop = false;
            this.noChoose.Visible = false;
            this.noChoose.Click += new System.EventHandler(this.noChoose_Click);
            // 
            // lbEditChoose
            // 
            this.lbEditChoose.AutoSize = true;
            this.lbEditChoose.BackColor = System.Drawing.Color.Transparent;
            this.lbEditChoose.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbEditChoose.ForeColor = System.Drawing.SystemColors.ActiveBorder;
            this.lbEditChoose.Location = new System.Drawing.Point(47, 38);
            this.lbEditChoose.Name = "lbEditChoose";
            this.lbEditChoose.Size = new System.Drawing.Size(107, 20);
            this.lbEditChoose.TabIndex = 36;
            this.lbEditChoose.Text = "录制区域选择：";
            this.lbEditChoose.Visible = false;
            // 
            // Screencap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(411, 454);
            this.Controls.Add(this.plScreencap);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "Screencap";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "屏幕录制";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Screencap_FormClosing);
            this.plScreencap.ResumeLayout(false);
            this.plScreencap.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.yesChoose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.noChoose)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
