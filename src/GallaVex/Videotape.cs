/*
 * A Windows Forms window that previews a chosen camera, records camera frames and microphone audio
 * into a timestamped MP4 file, and lets the user pause, resume and stop the recording. Load
 * enumerates devices into hand-built pull-down panels and starts the first camera and microphone,
 * and picking a row restarts the matching capturer. Capture callbacks run off the UI thread and
 * share the isRecording and isParsing flags with the button handlers under recordLock, so frames
 * reach the VideoFileMaker only between Start and Stop and never while paused. Stopping clears the
 * flag first, then finalizes the file on a background thread and reports back on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Oraycn.MCapture;
using Oraycn.MFile;
using OMCS.Tools;

namespace GallaVex
{
	public class Videotape : Form
	{
		private ICameraCapturer cameraCapturer;

		private IMicrophoneCapturer microphoneCapturer;

		private VideoFileMaker videoFileMaker;

		private bool isRecording = false;

		/// <summary>
		/// Pause flag: while true, capture callbacks and the clock skip recording, but the file
		/// stays open and the preview keeps updating.
		/// </summary>
		private bool isParsing = false;

		/// <summary>
		/// Guards the recording flags against the capture callbacks, so a frame cannot be
		/// half-added to the file maker while Stop is switching recording off.
		/// </summary>
		private readonly object recordLock = new object();

		private System.Windows.Forms.Timer timer;

		/// <summary>
		/// Elapsed recording time in whole seconds, reset by Start and advanced once per timer
		/// tick.
		/// </summary>
		private int seconds;

		private int frameRate = 10;

		private IList<OMCS.Tools.CameraInformation> cameras;

		/// <summary>
		/// Capabilities of the current camera, refilled by getResolution each time a camera is
		/// chosen.
		/// </summary>
		private List<OMCS.Tools.CameraCapability> list;

		private IList<OMCS.Tools.MicrophoneInformation> microphones;

		private bool cameraExits = true;

		private bool MicrophoneExits = true;

		private int cameraIndex = 0;

		private int MicrophoneIndex = 0;

		/// <summary>
		/// Counts frames added while recording. audioCount is reset on Start and used for the
		/// duration shown after Stop.
		/// </summary>
		private int videoCount;

		private int audioCount;

		private int resolutionWidth = 640;

		private int resolutionHeight = 480;

		/// <summary>
		/// Screen size is read once, when the form is constructed, and used by frmMaximized to size
		/// the preview.
		/// </summary>
		private int SH = Screen.PrimaryScreen.Bounds.Height;

		private int SW = Screen.PrimaryScreen.Bounds.Width;

		/// <summary>
		/// Last window state handled by frmMain_SizeChanged, so layout runs only when the window
		/// crosses into or out of Maximized.
		/// </summary>
		private FormWindowState tempWindowState;

		private System.ComponentModel.IContainer components;

		private PictureBox pbVideoBG;

		private Panel plVideotape;

		private Panel plVideoPullDown;

		private Label lbCameraChoose;

		private Label lbPathText;

		private Label lbTime;

		private Label lbPath;

		private Button btnPath;

		private Button btnStop;

		private Button btnPause;

		private Button btnStart;

		private Label lbVideoResourse;

		private PictureBox pbTop;

		private Label lbTitle;

		private PictureBox pbVideotape;

		private Panel plMicrophonePullDown;

		private Label lbMicrophoneChoose;

		private Label lbMicrophone;

		private Label lbChangeCamera;

		private Panel plResolutionPullDown;

		private Label lbResolutionChoose;

		private Label lbResolution;

		public Videotape()
		{
			this.InitializeComponent();
			// The control panel is reparented onto the full-window background picture box so its
			// alpha-200 dark color blends over the background.
			this.pbVideoBG.SendToBack();
			this.plVideotape.BackColor = Color.FromArgb(200, 12, 14, 20);
			this.plVideotape.Parent = this.pbVideoBG;
			this.plVideotape.BringToFront();
			// Both capture and file libraries are authorized here, before Load creates any
			// capturer and before Start creates a file maker.
			Oraycn.MCapture.GlobalUtil.SetAuthorizedUser("YOUR_USER_ID", "YOUR_PASSWORD");
			Oraycn.MFile.GlobalUtil.SetAuthorizedUser("YOUR_USER_ID", "YOUR_PASSWORD");
			// One-second UI timer that drives the elapsed-time label. It runs on the UI thread, so
			// timer_Tick can touch labels directly.
			this.timer = new System.Windows.Forms.Timer();
			this.timer.Interval = 1000;
			this.timer.Tick += this.timer_Tick;
			// Default save folder sits beside the executable and is created if missing. The path
			// label doubles as the output folder that Start reads.
			string saveFolder = AppDomain.CurrentDomain.BaseDirectory + "OffLineResources";
			if (!Directory.Exists(saveFolder))
			{
				Directory.CreateDirectory(saveFolder);
			}
			this.lbPathText.Text = saveFolder;
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			if (this.isRecording && !this.isParsing)
			{
				// Increments seconds and formats it. For example, 3725 seconds gives 01:02:05.
				// Paused ticks are skipped, so paused time is not counted.
				TimeSpan timeSpan = new TimeSpan(0, 0, this.seconds = this.seconds + 1);
				this.lbTime.Text = timeSpan.Hours.ToString("00") + ":" + timeSpan.Minutes.ToString("00") + ":" + timeSpan.Seconds.ToString("00");
			}
		}

		private void cameraCapturer_ImageCaptured(Bitmap img)
		{
			lock (this.recordLock)
			{
				if (this.isRecording && !this.isParsing)
				{
					// While recording, the preview gets its own clone, because the original bitmap
					// goes to the file maker, which was set to AutoDisposeVideoFrame. DisplayVideo
					// later disposes whatever image it replaces, so each bitmap must have a single
					// owner.
					this.DisplayVideo((Bitmap)img.Clone());
					this.videoFileMaker.AddVideoFrame(img);
					this.videoCount++;
				}
				else
				{
					// Outside recording, the captured bitmap goes straight to the preview, which
					// then owns and eventually disposes it.
					this.DisplayVideo(img);
				}
			}
		}

		private void microphoneCapturer_AudioCaptured(byte[] audioData)
		{
			lock (this.recordLock)
			{
				if (this.isRecording && !this.isParsing)
				{
					// Audio is written only under the same lock and flag test as video, so audio
					// and video start, pause and stop together.
					this.videoFileMaker.AddAudioFrame(audioData);
					this.audioCount++;
				}
			}
		}

		private void DisplayVideo(Bitmap img)
		{
			// Capture events arrive on a non-UI thread. BeginInvoke queues the call to the UI
			// thread without blocking the capturer.
			if (this.InvokeRequired)
			{
				base.BeginInvoke(new ESBasic.CbGeneric<Bitmap>(this.DisplayVideo), new object[]
				{
					img
				});
			}
			else
			{
				// The previous preview image is disposed only after the new one is installed, so
				// the picture box never shows a disposed bitmap.
				Bitmap bitmap = (Bitmap)this.pbVideotape.BackgroundImage;
				this.pbVideotape.BackgroundImage = img;
				if (bitmap != null)
				{
					bitmap.Dispose();
				}
			}
		}

		private void cameraCapturer_CaptureError(Exception obj)
		{
		}

		private void CaptureError(Exception obj)
		{
		}

		private void microphoneCapturer_CaptureError(Exception obj)
		{
		}

		/// <summary>
		/// Rebuilds the resolution pull-down from the camera's capabilities and then starts a new
		/// capturer at 640x480. Callers must stop any previous capturer first. If the camera
		/// reports no capabilities, nothing is restarted.
		/// </summary>
		private void getResolution(int index)
		{
			this.plResolutionPullDown.Controls.Clear();
			this.list = OMCS.Tools.Camera.GetCameraCapability(this.cameraIndex);
			if (this.list.Count > 0)
			{
				int rowTop = 0;
				foreach (OMCS.Tools.CameraCapability cameraCapability in this.list)
				{
					Label label;
					// Only 1920x1080, 1280x720 and 640x480 capabilities become rows. Every other
					// size is skipped.
					if ((cameraCapability.VideoSize.Width != 1920 || cameraCapability.VideoSize.Height != 1080) && (cameraCapability.VideoSize.Width != 1280 || cameraCapability.VideoSize.Height != 720) && (cameraCapability.VideoSize.Width != 640 || cameraCapability.VideoSize.Height != 480))
					{
						continue;
					}
					label = new Label();
					if (cameraCapability.VideoSize.Width == 1920 && cameraCapability.VideoSize.Height == 1080)
					{
						label.Text = "高清";
					}
					else if (cameraCapability.VideoSize.Width == 1280 && cameraCapability.VideoSize.Height == 720)
					{
						label.Text = "标清";
					}
					else
					{
						if (cameraCapability.VideoSize.Width != 640 || cameraCapability.VideoSize.Height != 480)
						{
							label.Controls.Clear();
							break;
						}
						label.Text = "流畅";
					}
					label.Font = this.lbCameraChoose.Font;
					label.Left = 0;
					label.Top = rowTop;
					label.TextAlign = ContentAlignment.MiddleLeft;
					label.Visible = true;
					label.Height = 30;
					label.Parent = this.plResolutionPullDown;
					label.MouseEnter += this.labelMouseEnter;
					label.MouseLeave += this.labelMouseLeave;
					label.Click += this.labelResolutionClick;
					label.Width = this.plResolutionPullDown.Width - 32;
					// The row's Tag carries the Size that labelResolutionClick passes to
					// CameraChange.
					label.Tag = cameraCapability.VideoSize;
					rowTop += 31;
					// Each row adds 31 pixels, and the panel height is capped at 124, which is
					// four rows. A fifth row would reach 155, so the panel stops at 124 and its
					// AutoScroll shows the rest.
					if (rowTop > 124)
					{
						this.plResolutionPullDown.Height = 124;
					}
					else
					{
						this.plResolutionPullDown.Height = rowTop;
					}
				}
				this.lbResolutionChoose.Text = "流畅";
				this.CameraChange(index, new Size(640, 480));
				this.resolutionWidth = 640;
				this.resolutionHeight = 480;
			}
		}

		/// <summary>
		/// Creates and starts a capturer at the given device index, size and frameRate, and
		/// replaces the field. Callers stop the old capturer before calling this.
		/// </summary>
		private void CameraChange(int index, Size videoSize)
		{
			this.cameraCapturer = CapturerFactory.CreateCameraCapturer(index, videoSize, this.frameRate);
			this.cameraCapturer.ImageCaptured += this.cameraCapturer_ImageCaptured;
			this.cameraCapturer.CaptureError += this.cameraCapturer_CaptureError;
			this.cameraCapturer.Start();
		}

		private void microphoneChange(int index)
		{
			this.microphoneCapturer = CapturerFactory.CreateMicrophoneCapturer(index);
			this.microphoneCapturer.AudioCaptured += this.microphoneCapturer_AudioCaptured;
			this.microphoneCapturer.CaptureError += this.microphoneCapturer_CaptureError;
			this.microphoneCapturer.Start();
		}

		/// <summary>
		/// During recording, the choice is ignored and the pull-down just closes, so the frame size
		/// never changes under an open file initialized with the old width and height.
		/// </summary>
		private void labelResolutionClick(object sender, EventArgs e)
		{
			if (this.isRecording)
			{
				this.plResolutionPullDown.Visible = false;
				return;
			}
			Label label = (Label)sender;
			Size size = (Size)label.Tag;
			this.lbResolutionChoose.Text = label.Text;
			this.plResolutionPullDown.Visible = false;
			this.lbChangeCamera.Visible = true;
			if (this.cameraCapturer != null)
			{
				this.cameraCapturer.Stop();
			}
			this.CameraChange(this.cameraIndex, size);
			this.lbChangeCamera.Visible = false;
			// The stored width and height are what Start passes to the file maker, so they must
			// match the running capturer.
			this.resolutionHeight = size.Height;
			this.resolutionWidth = size.Width;
		}

		private void btnStart_Click(object sender, EventArgs e)
		{
			try
			{
				// Audio settings for the file are 16000 bit rate and one channel. The file name is
				// DateTime.Now as a file-time tick count plus .mp4, inside the folder shown in
				// lbPathText.
				int audioBitRate = 16000;
				int nChannels = 1;
				this.seconds = 0;
				this.audioCount = 0;
				this.videoFileMaker = new VideoFileMaker();
				this.videoFileMaker.AutoDisposeVideoFrame = true;
				this.videoFileMaker.Initialize(Path.Combine(this.lbPathText.Text, DateTime.Now.ToFileTime().ToString() + ".mp4"), VideoCodecType.MPEG4, this.resolutionWidth, this.resolutionHeight, this.frameRate, VideoQuality.Normal, AudioCodecType.AAC, audioBitRate, nChannels, true);
				// Flags are raised only after Initialize succeeds. If it throws, the catch shows
				// the message and recording never begins.
				this.isRecording = true;
				this.isParsing = false;
				this.timer.Start();
				// Pause and Stop are enabled. Path and Start are greyed out so the folder and a
				// second file cannot be changed mid-recording.
				this.btnPause.ForeColor = Color.White;
				this.btnPause.BackgroundImage = LanriLor.Properties.Resources.p_白色框;
				this.btnPause.Enabled = true;
				this.btnStop.ForeColor = Color.White;
				this.btnStop.BackgroundImage = LanriLor.Properties.Resources.p_白色框;
				this.btnStop.Enabled = true;
				this.btnPath.ForeColor = Color.DimGray;
				this.btnPath.BackgroundImage = LanriLor.Properties.Resources.p_灰色_2;
				this.btnPath.Enabled = false;
				this.btnStart.ForeColor = Color.DimGray;
				this.btnStart.BackgroundImage = LanriLor.Properties.Resources.p_灰色_2;
				this.btnStart.Enabled = false;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void Videotape_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing is allowed only when not recording, and the camera capturer is stopped
			// first. During recording the close is cancelled with a message.
			if (!this.isRecording)
			{
				e.Cancel = false;
				if (this.cameraCapturer != null)
				{
					this.cameraCapturer.Stop();
				}
			}
			else
			{
				MessageBox.Show("正在录制中，退出前请先停止录制！");
				e.Cancel = true;
			}
		}

		private void Videotape_Load(object sender, EventArgs e)
		{
			try
			{
				// Each camera becomes a pull-down row whose Tag is its position in the
				// enumeration, and that index is what CameraChange uses.
				this.cameras = OMCS.Tools.Camera.GetCameras();
				if (this.cameras.Count > 0)
				{
					this.cameraExits = true;
					int rowTop = 0;
					int deviceIndex = 0;
					foreach (OMCS.Tools.CameraInformation cameraInformation in this.cameras)
					{
						Label label = new Label();
						label.Font = this.lbCameraChoose.Font;
						label.Left = 0;
						label.Top = rowTop;
						label.TextAlign = ContentAlignment.MiddleLeft;
						label.Visible = true;
						label.Text = cameraInformation.Name;
						label.Height = 30;
						label.Parent = this.plVideoPullDown;
						label.MouseEnter += this.labelMouseEnter;
						label.MouseLeave += this.labelMouseLeave;
						label.Click += this.labelCameraClick;
						label.Width = this.plVideoPullDown.Width - 32;
						label.Tag = deviceIndex;
						rowTop += 31;
						this.plVideoPullDown.Height = rowTop;
						deviceIndex++;
					}
					// The first camera is selected by default. getResolution(0) builds its
					// resolution rows and starts the preview.
					this.lbCameraChoose.Text = this.cameras[0].Name;
					this.getResolution(0);
				}
				else
				{
					this.cameraExits = false;
					MessageBox.Show("找不到摄像头！");
				}
				// Microphones are listed the same way. The first one is started immediately, so
				// audio is flowing before Start is pressed.
				this.microphones = OMCS.Tools.SoundDevice.GetMicrophones();
				if (this.microphones.Count > 0)
				{
					this.MicrophoneExits = true;
					int rowTop = 0;
					int deviceIndex = 0;
					foreach (OMCS.Tools.MicrophoneInformation microphoneInformation in this.microphones)
					{
						Label label = new Label();
						label.Font = this.lbCameraChoose.Font;
						label.Left = 0;
						label.Top = rowTop;
						label.TextAlign = ContentAlignment.MiddleLeft;
						label.Visible = true;
						label.Text = microphoneInformation.Name;
						label.Height = 30;
						label.Parent = this.plMicrophonePullDown;
						label.MouseEnter += this.labelMouseEnter;
						label.MouseLeave += this.labelMouseLeave;
						label.Click += this.labelMicrophoneClick;
						label.Width = this.plMicrophonePullDown.Width - 32;
						label.Tag = deviceIndex;
						rowTop += 31;
						this.plMicrophonePullDown.Height = rowTop;
						deviceIndex++;
					}
					this.lbMicrophoneChoose.Text = this.microphones[0].Name;
					this.microphoneChange(0);
				}
				else
				{
					this.MicrophoneExits = false;
					MessageBox.Show("找不到麦克风！");
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
			// If either device is missing, Start is disabled, since a file needs both streams.
			if (!this.cameraExits || !this.MicrophoneExits)
			{
				this.btnStart.ForeColor = Color.DimGray;
				this.btnStart.Image = LanriLor.Properties.Resources.p_灰色_2;
				this.btnStart.Enabled = false;
			}
		}

		private void labelMouseEnter(object sender, EventArgs e)
		{
			Label label = (Label)sender;
			label.BackColor = Color.FromArgb(136, 136, 136);
		}

		private void labelMouseLeave(object sender, EventArgs e)
		{
			Label label = (Label)sender;
			label.BackColor = Color.FromArgb(203, 203, 203);
		}

		private void labelCameraClick(object sender, EventArgs e)
		{
			if (this.isRecording)
			{
				this.plVideoPullDown.Visible = false;
				return;
			}
			Label label = (Label)sender;
			// Tag holds the device index set in Load. The old capturer is stopped before
			// getResolution creates the new one.
			this.cameraIndex = (int)label.Tag;
			this.lbCameraChoose.Text = label.Text;
			this.plVideoPullDown.Visible = false;
			this.lbChangeCamera.Visible = true;
			if (this.cameraCapturer != null)
			{
				this.cameraCapturer.Stop();
			}
			this.getResolution(this.cameraIndex);
			this.lbChangeCamera.Visible = false;
		}

		private void labelMicrophoneClick(object sender, EventArgs e)
		{
			Label label = (Label)sender;
			// This handler has no isRecording check, so the microphone can be switched
			// mid-recording. The new capturer feeds the same open file.
			this.MicrophoneIndex = (int)label.Tag;
			this.lbMicrophoneChoose.Text = label.Text;
			this.plMicrophonePullDown.Visible = false;
			if (this.microphoneCapturer != null)
			{
				this.microphoneCapturer.Stop();
			}
			this.microphoneChange(this.MicrophoneIndex);
		}

		private void btnPath_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
			folderBrowserDialog.ShowDialog();
			// A cancelled dialog leaves SelectedPath empty, and the current folder is then kept.
			if (folderBrowserDialog.SelectedPath != null && folderBrowserDialog.SelectedPath != "")
			{
				this.lbPathText.Text = folderBrowserDialog.SelectedPath;
			}
		}

		private void lbCameraChoose_Click(object sender, EventArgs e)
		{
			this.plVideoPullDown.Visible = true;
			this.plVideoPullDown.BringToFront();
		}

		private void lbMicrophoneChoose_Click(object sender, EventArgs e)
		{
			this.plMicrophonePullDown.Visible = true;
			this.plMicrophonePullDown.BringToFront();
		}

		private void btnStop_Click(object sender, EventArgs e)
		{
			// Clearing the flag under the lock guarantees no capture callback is still adding a
			// frame once the lock is released, so closing the file afterwards is ordered after the
			// last write.
			lock (this.recordLock)
			{
				this.isRecording = false;
			}
			this.lbTime.Text = "00:00:00";
			try
			{
				this.Cursor = Cursors.WaitCursor;
				// StopRecordAsyn runs on a thread-pool thread through the delegate's BeginInvoke,
				// so closing and flushing the file does not freeze the UI. The wait cursor stays
				// until AfterStopRecord resets it.
				new ESBasic.CbGeneric(this.StopRecordAsyn).BeginInvoke(null, null);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
			this.btnStart.ForeColor = Color.White;
			this.btnStart.BackgroundImage = LanriLor.Properties.Resources.p_白色框;
			this.btnStart.Enabled = true;
			this.btnPath.ForeColor = Color.White;
			this.btnPath.BackgroundImage = LanriLor.Properties.Resources.p_白色框;
			this.btnPath.Enabled = true;
			this.btnPause.ForeColor = Color.DimGray;
			this.btnPause.BackgroundImage = LanriLor.Properties.Resources.p_灰色_2;
			this.btnPause.Enabled = false;
			this.btnStop.ForeColor = Color.DimGray;
			this.btnStop.BackgroundImage = LanriLor.Properties.Resources.p_灰色_2;
			this.btnStop.Enabled = false;
		}

		/// <summary>
		/// Closes, disposes and drops the file maker, then reports completion. Start creates a
		/// fresh maker next time.
		/// </summary>
		private void StopRecordAsyn()
		{
			this.isRecording = false;
			this.videoFileMaker.Close(true);
			this.videoFileMaker.Dispose();
			this.videoFileMaker = null;
			this.AfterStopRecord();
		}

		private void AfterStopRecord()
		{
			if (this.InvokeRequired)
			{
				base.BeginInvoke(new ESBasic.CbGeneric(this.AfterStopRecord));
			}
			else
			{
				this.Cursor = Cursors.Default;
				// Duration is computed as audioCount × 0.02 seconds. For example, 500 audio frames
				// are shown as 10.
				MessageBox.Show("录制完成！" + (this.audioCount * 0.02).ToString() + "秒。");
			}
		}

		private void btnPause_Click(object sender, EventArgs e)
		{
			// Toggles pause without touching the file. The button text flips between its pause and
			// resume captions.
			if (this.isParsing)
			{
				this.isParsing = false;
			}
			else
			{
				this.isParsing = true;
			}
			this.btnPause.Text = ((!this.isParsing) ? "暂停录制" : "恢复录制");
		}

		/// <summary>
		/// Clicking the panel background closes all three pull-downs.
		/// </summary>
		private void plVideotape_Click(object sender, EventArgs e)
		{
			this.plMicrophonePullDown.Visible = false;
			this.plVideoPullDown.Visible = false;
			this.plResolutionPullDown.Visible = false;
		}

		/// <summary>
		/// Hover styling is applied only to enabled buttons, so greyed-out buttons keep their
		/// disabled look.
		/// </summary>
		private void btnStart_MouseEnter(object sender, EventArgs e)
		{
			if (this.btnStart.Enabled)
			{
				this.btnStart.BackgroundImage = LanriLor.Properties.Resources.p_橙色框;
				this.btnStart.ForeColor = Color.FromArgb(247, 119, 25);
			}
		}

		private void btnStart_MouseLeave(object sender, EventArgs e)
		{
			if (this.btnStart.Enabled)
			{
				this.btnStart.BackgroundImage = LanriLor.Properties.Resources.p_白色框;
				this.btnStart.ForeColor = Color.White;
			}
		}

		private void btnPause_MouseEnter(object sender, EventArgs e)
		{
			if (this.btnPause.Enabled)
			{
				this.btnPause.BackgroundImage = LanriLor.Properties.Resources.p_橙色框;
				this.btnPause.ForeColor = Color.FromArgb(247, 119, 25);
			}
		}

		private void btnPause_MouseLeave(object sender, EventArgs e)
		{
			if (this.btnPause.Enabled)
			{
				this.btnPause.BackgroundImage = LanriLor.Properties.Resources.p_白色框;
				this.btnPause.ForeColor = Color.White;
			}
		}

		private void btnStop_MouseEnter(object sender, EventArgs e)
		{
			if (this.btnStop.Enabled)
			{
				this.btnStop.BackgroundImage = LanriLor.Properties.Resources.p_橙色框;
				this.btnStop.ForeColor = Color.FromArgb(247, 119, 25);
			}
		}

		private void btnStop_MouseLeave(object sender, EventArgs e)
		{
			if (this.btnStop.Enabled)
			{
				this.btnStop.BackgroundImage = LanriLor.Properties.Resources.p_白色框;
				this.btnStop.ForeColor = Color.White;
			}
		}

		private void btnPath_MouseEnter(object sender, EventArgs e)
		{
			if (this.btnPath.Enabled)
			{
				this.btnPath.BackgroundImage = LanriLor.Properties.Resources.p_橙色框;
				this.btnPath.ForeColor = Color.FromArgb(247, 119, 25);
			}
		}

		private void btnPath_MouseLeave(object sender, EventArgs e)
		{
			if (this.btnPath.Enabled)
			{
				this.btnPath.BackgroundImage = LanriLor.Properties.Resources.p_白色框;
				this.btnPath.ForeColor = Color.White;
			}
		}

		private void lbResolutionChoose_Click(object sender, EventArgs e)
		{
			this.plResolutionPullDown.Visible = true;
			this.plResolutionPullDown.BringToFront();
		}

		private void frmMain_SizeChanged(object sender, EventArgs e)
		{
			// Layout runs on the transition into Maximized and back to Normal only. Other size
			// changes, such as minimizing, leave tempWindowState unchanged.
			if (this.tempWindowState != FormWindowState.Maximized && base.WindowState == FormWindowState.Maximized)
			{
				this.tempWindowState = FormWindowState.Maximized;
				this.frmMaximized();
			}
			else if (this.tempWindowState == FormWindowState.Maximized && base.WindowState == FormWindowState.Normal)
			{
				this.tempWindowState = FormWindowState.Normal;
				this.frmNormal();
			}
		}

		private void frmMaximized()
		{
			this.pbVideotape.Location = new Point(0, 0);
			// On screens at least 1080 tall, the preview uses a fixed 1676x943. Otherwise its
			// width is the screen width minus 244 and its height keeps 16:9. For example, 1366
			// gives 1122 by 631, and the path labels move to 654 and 643.
			if (this.SH >= 1080)
			{
				this.pbVideotape.Size = new Size(1676, 943);
				this.lbPath.Location = new Point(72, 966);
				this.lbPathText.Location = new Point(159, 955);
			}
			else
			{
				int width = this.SW - 244;
				int previewHeight = width * 9 / 16;
				this.pbVideotape.Size = new Size(width, previewHeight);
				this.lbPath.Location = new Point(72, previewHeight + 23);
				this.lbPathText.Location = new Point(159, previewHeight + 12);
			}
		}

		private void frmNormal()
		{
			// The last Location assignment wins, so the preview returns to (76,81) at 640x480,
			// matching the designer layout.
			this.pbVideotape.Location = new Point(74, 55);
			this.pbVideotape.Size = new Size(640, 480);
			this.pbVideotape.Location = new Point(76, 81);
			this.lbPath.Location = new Point(72, 586);
			this.lbPathText.Location = new Point(159, 575);
		}

		/// <summary>
		/// Disposes designer components when disposing is true, then lets Form release the rest.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the control tree. The three pull-down panels start hidden with zero height, and
		/// Load and getResolution grow them one 31-pixel row at a time. Start and Path begin
		/// enabled, Pause and Stop begin disabled. The Load, FormClosing and SizeChanged handlers
		/// are wired here.
		/// </summary>
		private void InitializeComponent()
		{
			this.plVideotape = new Panel();
			this.plResolutionPullDown = new Panel();
			this.lbResolutionChoose = new Label();
			this.lbResolution = new Label();
			this.plMicrophonePullDown = new Panel();
			this.lbMicrophoneChoose = new Label();
			this.lbMicrophone = new Label();
			this.plVideoPullDown = new Panel();
			this.lbCameraChoose = new Label();
			this.lbTime = new Label();
			this.btnPath = new Button();
			this.btnStop = new Button();
			this.btnPause = new Button();
			this.btnStart = new Button();
			this.lbVideoResourse = new Label();
			this.pbTop = new PictureBox();
			this.lbTitle = new Label();
			this.lbPathText = new Label();
			this.lbPath = new Label();
			this.lbChangeCamera = new Label();
			this.pbVideotape = new PictureBox();
			this.pbVideoBG = new PictureBox();
			this.plVideotape.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pbTop).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pbVideotape).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pbVideoBG).BeginInit();
			base.SuspendLayout();
			this.plVideotape.Controls.Add(this.plResolutionPullDown);
			this.plVideotape.Controls.Add(this.lbResolutionChoose);
			this.plVideotape.Controls.Add(this.lbResolution);
			this.plVideotape.Controls.Add(this.plMicrophonePullDown);
			this.plVideotape.Controls.Add(this.lbMicrophoneChoose);
			this.plVideotape.Controls.Add(this.lbMicrophone);
			this.plVideotape.Controls.Add(this.plVideoPullDown);
			this.plVideotape.Controls.Add(this.lbCameraChoose);
			this.plVideotape.Controls.Add(this.lbTime);
			this.plVideotape.Controls.Add(this.btnPath);
			this.plVideotape.Controls.Add(this.btnStop);
			this.plVideotape.Controls.Add(this.btnPause);
			this.plVideotape.Controls.Add(this.btnStart);
			this.plVideotape.Controls.Add(this.lbVideoResourse);
			this.plVideotape.Controls.Add(this.pbTop);
			this.plVideotape.Controls.Add(this.lbTitle);
			this.plVideotape.Dock = DockStyle.Right;
			this.plVideotape.Location = new Point(805, 0);
			this.plVideotape.Name = "plVideotape";
			this.plVideotape.Size = new Size(240, 633);
			this.plVideotape.TabIndex = 4;
			this.plVideotape.Click += this.plVideotape_Click;
			this.plResolutionPullDown.AutoScroll = true;
			this.plResolutionPullDown.BackColor = Color.FromArgb(203, 203, 203);
			this.plResolutionPullDown.BorderStyle = BorderStyle.FixedSingle;
			this.plResolutionPullDown.Location = new Point(23, 276);
			this.plResolutionPullDown.Name = "plResolutionPullDown";
			this.plResolutionPullDown.Size = new Size(197, 0);
			this.plResolutionPullDown.TabIndex = 41;
			this.plResolutionPullDown.Visible = false;
			this.lbResolutionChoose.BackColor = Color.Transparent;
			this.lbResolutionChoose.BorderStyle = BorderStyle.FixedSingle;
			this.lbResolutionChoose.FlatStyle = FlatStyle.Flat;
			this.lbResolutionChoose.Font = new System.Drawing.Font("微软雅黑", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.lbResolutionChoose.ForeColor = Color.DarkGray;
			this.lbResolutionChoose.Image = LanriLor.Properties.Resources.p_下拉按钮;
			this.lbResolutionChoose.ImageAlign = ContentAlignment.MiddleRight;
			this.lbResolutionChoose.Location = new Point(23, 243);
			this.lbResolutionChoose.Name = "lbResolutionChoose";
			this.lbResolutionChoose.Size = new Size(197, 30);
			this.lbResolutionChoose.TabIndex = 40;
			this.lbResolutionChoose.TextAlign = ContentAlignment.MiddleLeft;
			this.lbResolutionChoose.Click += this.lbResolutionChoose_Click;
			this.lbResolution.AutoSize = true;
			this.lbResolution.BackColor = Color.Transparent;
			this.lbResolution.Font = new System.Drawing.Font("微软雅黑", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.lbResolution.ForeColor = SystemColors.ActiveBorder;
			this.lbResolution.Location = new Point(19, 220);
			this.lbResolution.Name = "lbResolution";
			this.lbResolution.Size = new Size(65, 20);
			this.lbResolution.TabIndex = 39;
			this.lbResolution.Text = "分辨率：";
			this.plMicrophonePullDown.AutoScroll = true;
			this.plMicrophonePullDown.BackColor = Color.FromArgb(203, 203, 203);
			this.plMicrophonePullDown.BorderStyle = BorderStyle.FixedSingle;
			this.plMicrophonePullDown.Location = new Point(23, 207);
			this.plMicrophonePullDown.Name = "plMicrophonePullDown";
			this.plMicrophonePullDown.Size = new Size(197, 0);
			this.plMicrophonePullDown.TabIndex = 31;
			this.plMicrophonePullDown.Visible = false;
			this.lbMicrophoneChoose.BackColor = Color.Transparent;
			this.lbMicrophoneChoose.BorderStyle = BorderStyle.FixedSingle;
			this.lbMicrophoneChoose.FlatStyle = FlatStyle.Flat;
			this.lbMicrophoneChoose.Font = new System.Drawing.Font("微软雅黑", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.lbMicrophoneChoose.ForeColor = Color.DarkGray;
			this.lbMicrophoneChoose.Image = LanriLor.Properties.Resources.p_下拉按钮;
			this.lbMicrophoneChoose.ImageAlign = ContentAlignment.MiddleRight;
			this.lbMicrophoneChoose.Location = new Point(23, 174);
			this.lbMicrophoneChoose.Name = "lbMicrophoneChoose";
			this.lbMicrophoneChoose.Size = new Size(197, 30);
			this.lbMicrophoneChoose.TabIndex = 30;
			this.lbMicrophoneChoose.TextAlign = ContentAlignment.MiddleLeft;
			this.lbMicrophoneChoose.Click += this.lbMicrophoneChoose_Click;
			this.lbMicrophone.AutoSize = true;
			this.lbMicrophone.BackColor = Color.Transparent;
			this.lbMicrophone.Font = new System.Drawing.Font("微软雅黑", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.lbMicrophone.ForeColor = SystemColors.ActiveBorder;
			this.lbMicrophone.Location = new Point(19, 151);
			this.lbMicrophone.Name = "lbMicrophone";
			this.lbMicrophone.Size = new Size(65, 20);
			this.lbMicrophone.TabIndex = 29;
			this.lbMicrophone.Text = "麦克风：";
			this.plVideoPullDown.AutoScroll = true;
			this.plVideoPullDown.BackColor = Color.FromArgb(203, 203, 203);
			this.plVideoPullDown.BorderStyle = BorderStyle.FixedSingle;
			this.plVideoPullDown.Location = new Point(23, 139);
			this.plVideoPullDown.Name = "plVideoPullDown";
			this.plVideoPullDown.Size = new Size(197, 0);
			this.plVideoPullDown.TabIndex = 28;
			this.plVideoPullDown.Visible = false;
			this.lbCameraChoose.BackColor = Color.Transparent;
			this.lbCameraChoose.BorderStyle = BorderStyle.FixedSingle;
			this.lbCameraChoose.FlatStyle = FlatStyle.Flat;
			this.lbCameraChoose.Font = new System.Drawing.Font("微软雅黑", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.lbCameraChoose.ForeColor = Color.DarkGray;
			this.lbCameraChoose.Image = LanriLor.Properties.Resources.p_下拉按钮;
			this.lbCameraChoose.ImageAlign = ContentAlignment.MiddleRight;
			this.lbCameraChoose.Location = new Point(23, 106);
			this.lbCameraChoose.Name = "lbCameraChoose";
			this.lbCameraChoose.Size = new Size(197, 30);
			this.lbCameraChoose.TabIndex = 27;
			this.lbCameraChoose.TextAlign = ContentAlignment.MiddleLeft;
			this.lbCameraChoose.Click += this.lbCameraChoose_Click;
			this.lbTime.BackColor = Color.Transparent;
			this.lbTime.Font = new System.Drawing.Font("宋体", 18f);
			this.lbTime.ForeColor = Color.White;
			this.lbTime.Location = new Point(24, 566);
			this.lbTime.Name = "lbTime";
			this.lbTime.Size = new Size(192, 33);
			this.lbTime.TabIndex = 21;
			this.lbTime.Text = "00:00:00";
			this.lbTime.TextAlign = ContentAlignment.MiddleCenter;
			this.btnPath.BackColor = Color.FromArgb(63, 65, 72);
			this.btnPath.BackgroundImage = LanriLor.Properties.Resources.p_白色框;
			this.btnPath.BackgroundImageLayout = ImageLayout.Zoom;
			this.btnPath.FlatAppearance.BorderSize = 0;
			this.btnPath.FlatAppearance.MouseOverBackColor = Color.Transparent;
			this.btnPath.FlatStyle = FlatStyle.Flat;
			this.btnPath.Font = new System.Drawing.Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.btnPath.ForeColor = Color.White;
			this.btnPath.Location = new Point(54, 502);
			this.btnPath.Name = "btnPath";
			this.btnPath.Size = new Size(130, 39);
			this.btnPath.TabIndex = 18;
			this.btnPath.Text = "选择路径";
			this.btnPath.UseVisualStyleBackColor = false;
			this.btnPath.Click += this.btnPath_Click;
			this.btnPath.MouseEnter += this.btnPath_MouseEnter;
			this.btnPath.MouseLeave += this.btnPath_MouseLeave;
			this.btnStop.BackColor = Color.FromArgb(63, 65, 72);
			this.btnStop.BackgroundImage = LanriLor.Properties.Resources.p_灰色_2;
			this.btnStop.BackgroundImageLayout = ImageLayout.Zoom;
			this.btnStop.Enabled = false;
			this.btnStop.FlatAppearance.BorderSize = 0;
			this.btnStop.FlatAppearance.MouseOverBackColor = Color.Transparent;
			this.btnStop.FlatStyle = FlatStyle.Flat;
			this.btnStop.Font = new System.Drawing.Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.btnStop.ForeColor = Color.DimGray;
			this.btnStop.Location = new Point(54, 446);
			this.btnStop.Name = "btnStop";
			this.btnStop.Size = new Size(130, 39);
			this.btnStop.TabIndex = 16;
			this.btnStop.Text = "停止录制";
			this.btnStop.UseVisualStyleBackColor = false;
			this.btnStop.Click += this.btnStop_Click;
			this.btnStop.MouseEnter += this.btnStop_MouseEnter;
			this.btnStop.MouseLeave += this.btnStop_MouseLeave;
			this.btnPause.BackColor = Color.FromArgb(63, 65, 72);
			this.btnPause.BackgroundImage = LanriLor.Properties.Resources.p_灰色_2;
			this.btnPause.BackgroundImageLayout = ImageLayout.Zoom;
			this.btnPause.Enabled = false;
			this.btnPause.FlatAppearance.BorderSize = 0;
			this.btnPause.FlatAppearance.MouseOverBackColor = Color.Transparent;
			this.btnPause.FlatStyle = FlatStyle.Flat;
			this.btnPause.Font = new System.Drawing.Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.btnPause.ForeColor = Color.DimGray;
			this.btnPause.Location = new Point(54, 391);
			this.btnPause.Name = "btnPause";
			this.btnPause.Size = new Size(130, 39);
			this.btnPause.TabIndex = 15;
			this.btnPause.Text = "暂停录制";
			this.btnPause.UseVisualStyleBackColor = false;
			this.btnPause.Click += this.btnPause_Click;
			this.btnPause.MouseEnter += this.btnPause_MouseEnter;
			this.btnPause.MouseLeave += this.btnPause_MouseLeave;
			this.btnStart.BackColor = Color.FromArgb(63, 65, 72);
			this.btnStart.BackgroundImage = LanriLor.Properties.Resources.p_白色框;
			this.btnStart.BackgroundImageLayout = ImageLayout.Zoom;
			this.btnStart.FlatAppearance.BorderSize = 0;
			this.btnStart.FlatAppearance.MouseOverBackColor = Color.Transparent;
			this.btnStart.FlatStyle = FlatStyle.Flat;
			this.btnStart.Font = new System.Drawing.Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.btnStart.ForeColor = Color.White;
			this.btnStart.Location = new Point(54, 334);
			this.btnStart.Name = "btnStart";
			this.btnStart.Size = new Size(130, 39);
			this.btnStart.TabIndex = 14;
			this.btnStart.Text = "开始录制";
			this.btnStart.UseVisualStyleBackColor = false;
			this.btnStart.Click += this.btnStart_Click;
			this.btnStart.MouseEnter += this.btnStart_MouseEnter;
			this.btnStart.MouseLeave += this.btnStart_MouseLeave;
			this.lbVideoResourse.AutoSize = true;
			this.lbVideoResourse.BackColor = Color.Transparent;
			this.lbVideoResourse.Font = new System.Drawing.Font("微软雅黑", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.lbVideoResourse.ForeColor = SystemColors.ActiveBorder;
			this.lbVideoResourse.Location = new Point(19, 83);
			this.lbVideoResourse.Name = "lbVideoResourse";
			this.lbVideoResourse.Size = new Size(65, 20);
			this.lbVideoResourse.TabIndex = 9;
			this.lbVideoResourse.Text = "摄像头：";
			this.pbTop.BackColor = Color.Transparent;
			this.pbTop.BackgroundImage = LanriLor.Properties.Resources.p_实心圆;
			this.pbTop.BackgroundImageLayout = ImageLayout.Zoom;
			this.pbTop.Location = new Point(69, 30);
			this.pbTop.Name = "pbTop";
			this.pbTop.Size = new Size(22, 22);
			this.pbTop.TabIndex = 6;
			this.pbTop.TabStop = false;
			this.lbTitle.AutoSize = true;
			this.lbTitle.BackColor = Color.Transparent;
			this.lbTitle.Font = new System.Drawing.Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.lbTitle.ForeColor = SystemColors.ActiveBorder;
			this.lbTitle.Location = new Point(95, 30);
			this.lbTitle.Name = "lbTitle";
			this.lbTitle.Size = new Size(74, 21);
			this.lbTitle.TabIndex = 5;
			this.lbTitle.Text = "视频录制";
			this.lbPathText.BackColor = Color.Transparent;
			this.lbPathText.Font = new System.Drawing.Font("微软雅黑", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.lbPathText.ForeColor = Color.FromArgb(64, 64, 64);
			this.lbPathText.Location = new Point(174, 576);
			this.lbPathText.Name = "lbPathText";
			this.lbPathText.RightToLeft = RightToLeft.Yes;
			this.lbPathText.Size = new Size(540, 43);
			this.lbPathText.TabIndex = 22;
			this.lbPathText.Text = "C:\\";
			this.lbPathText.TextAlign = ContentAlignment.MiddleRight;
			this.lbPath.AutoSize = true;
			this.lbPath.BackColor = Color.Transparent;
			this.lbPath.Font = new System.Drawing.Font("微软雅黑", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.lbPath.ForeColor = Color.FromArgb(64, 64, 64);
			this.lbPath.Location = new Point(75, 587);
			this.lbPath.Name = "lbPath";
			this.lbPath.Size = new Size(79, 20);
			this.lbPath.TabIndex = 20;
			this.lbPath.Text = "保存路径：";
			this.lbChangeCamera.AutoSize = true;
			this.lbChangeCamera.BackColor = Color.Transparent;
			this.lbChangeCamera.Font = new System.Drawing.Font("微软雅黑", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.lbChangeCamera.ForeColor = Color.FromArgb(64, 64, 64);
			this.lbChangeCamera.Location = new Point(74, 55);
			this.lbChangeCamera.Name = "lbChangeCamera";
			this.lbChangeCamera.Size = new Size(116, 20);
			this.lbChangeCamera.TabIndex = 23;
			this.lbChangeCamera.Text = "正在调整摄像头...";
			this.lbChangeCamera.Visible = false;
			this.pbVideotape.BackColor = Color.Gray;
			this.pbVideotape.BackgroundImageLayout = ImageLayout.Zoom;
			this.pbVideotape.Location = new Point(76, 81);
			this.pbVideotape.Name = "pbVideotape";
			this.pbVideotape.Size = new Size(640, 480);
			this.pbVideotape.SizeMode = PictureBoxSizeMode.AutoSize;
			this.pbVideotape.TabIndex = 5;
			this.pbVideotape.TabStop = false;
			this.pbVideoBG.BackColor = SystemColors.Control;
			this.pbVideoBG.Dock = DockStyle.Fill;
			this.pbVideoBG.Location = new Point(0, 0);
			this.pbVideoBG.Name = "pbVideoBG";
			this.pbVideoBG.Size = new Size(1045, 633);
			this.pbVideoBG.TabIndex = 3;
			this.pbVideoBG.TabStop = false;
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(1045, 633);
			base.Controls.Add(this.lbChangeCamera);
			base.Controls.Add(this.pbVideotape);
			base.Controls.Add(this.plVideotape);
			base.Controls.Add(this.lbPathText);
			base.Controls.Add(this.lbPath);
			base.Controls.Add(this.pbVideoBG);
			base.FormBorderStyle = FormBorderStyle.Fixed3D;
			base.Name = "Videotape";
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "视频录制";
			base.FormClosing += this.Videotape_FormClosing;
			base.Load += this.Videotape_Load;
			base.SizeChanged += this.frmMain_SizeChanged;
			this.plVideotape.ResumeLayout(false);
			this.plVideotape.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this.pbTop).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pbVideotape).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pbVideoBG).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
