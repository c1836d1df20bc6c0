/*
 * Shows a live camera preview, lets the user pick a camera and a resolution from hand-built
 * drop-down panels, and saves the frame currently on screen as a JPEG in a chosen folder. The
 * constructor lists the cameras and calls getResolution, which fills the resolution list, picks a
 * default size and starts capture through CameraChange. Each captured frame goes through
 * DisplayVideo, which moves it to the UI thread and swaps it into pbPhotograph's BackgroundImage;
 * btnPhotograph_Click saves whatever bitmap is there at that moment. The edit-after-capture choice
 * lives in the Tag strings of two picture boxes, and SizeChanged switches the preview between a
 * fixed normal layout and a maximized layout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Oraycn.MCapture;
using ESBasic;
using OMCS;
using Oraycn.MFile;

namespace GallaVex
{
    public partial class Photograph : Form
    {
        /// <summary>
        /// Replaced on every CameraChange call; callers stop the old instance before a new one is
        /// created, and it is stopped again when the form closes.
        /// </summary>
        ICameraCapturer cameraCapturer;
        bool isRecording = false;
        /// <summary>
        /// Filled once in the constructor; each camera label's Tag is an index into this list.
        /// </summary>
        IList<OMCS.Tools.CameraInformation> cameras;
        /// <summary>
        /// Capabilities of the camera last queried by getResolution; each entry becomes one label
        /// in plResolutionPullDown.
        /// </summary>
        List<OMCS.Tools.CameraCapability> list;
        /// <summary>
        /// Stays 0 until a camera label is clicked; getResolution queries capabilities for this
        /// field.
        /// </summary>
        int CameraIndex;
        int videoCount = 0;
        public Photograph()
        {
            InitializeComponent();
            // The panel is reparented onto the background picture box so its semi-transparent
            // BackColor (alpha 200) is drawn over that control rather than over the form.
            pbPhotographBG.SendToBack();
            plPhotograph.BackColor = Color.FromArgb(200, 12, 14, 20);
            plPhotograph.Parent = pbPhotographBG;
            plPhotograph.BringToFront();
            // Tag "1" marks the selected option; this starts with "no edit" selected, which
            // matches the images set in the designer.
            noChoose.Tag = "1";
            yesChoose.Tag = "0";
            //初始化保存路径
            string path = AppDomain.CurrentDomain.BaseDirectory + "OffLineResources";
            // The default folder is created up front so a photo can be saved without choosing a
            // folder first.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            this.lbPathText.Text = path;
            // Both libraries are authorized before any camera is queried or opened.
            Oraycn.MCapture.GlobalUtil.SetAuthorizedUser("YOUR_USER_ID", "YOUR_PASSWORD");
            Oraycn.MFile.GlobalUtil.SetAuthorizedUser("YOUR_USER_ID", "YOUR_PASSWORD");
            try
            {
                cameras = OMCS.Tools.Camera.GetCameras();
                if (cameras.Count > 0)
                {
                    List<string> names = new List<string>();
                    int rowTop = 0;
                    int cameraIndex = 0;
                    // Rows are 30 pixels tall and placed 31 apart, and the panel grows with them
                    // without a cap; for example, 3 cameras give tops 0, 31, 62 and a panel height
                    // of 93.
                    foreach (OMCS.Tools.CameraInformation x in cameras)
                    {
                        Label labelCamera = new Label();
                        labelCamera.Font = lbCameraChoose.Font;
                        labelCamera.Left = 0;
                        labelCamera.Top = rowTop;
                        labelCamera.TextAlign = ContentAlignment.MiddleLeft;
                        labelCamera.Visible = true;
                        labelCamera.Text = x.Name;
                        labelCamera.Height = 30;
                        labelCamera.Parent = plCameraPullDown;
                        labelCamera.MouseEnter += new EventHandler(labelMouseEnter);
                        labelCamera.MouseLeave += new EventHandler(labelMouseLeave);
                        labelCamera.Click += new EventHandler(labelCameraClick);
                        labelCamera.Width = plCameraPullDown.Width - 32;
                        // labelCameraClick reads this index back to select the camera.
                        labelCamera.Tag = cameraIndex;
                        rowTop = rowTop + 31;
                        plCameraPullDown.Height = rowTop;
                        names.Add(x.Name);
                        cameraIndex++;
                    }
                    // Loading the first camera's resolutions also starts its capture.
                    lbCameraChoose.Text = cameras[0].Name;
                    getResolution(0);

                }
                else
                {
                    MessageBox.Show("找不到摄像头！");
                }
            }
            catch (Exception ex)
            {
                // A failure while listing cameras or starting capture is only reported; the form
                // stays open without a running capturer.
                MessageBox.Show(ex.Message);
            }
        }
        #region 标签样式
        /// <summary>
        /// Shared by camera and resolution labels; the leave colour equals the drop-down panels'
        /// BackColor, which makes the hover highlight disappear.
        /// </summary>
        private void labelMouseEnter(object sender, EventArgs e)
        {
            Label labelChoose = (Label)sender;
            labelChoose.BackColor = Color.FromArgb(136,136,136);
        }
        private void labelMouseLeave(object sender, EventArgs e)
        {
            Label labelChoose = (Label)sender;
            labelChoose.BackColor = Color.FromArgb(203, 203, 203);
        }


        /// <summary>
        /// The old capturer is stopped before getResolution opens the new camera through
        /// CameraChange. The "adjusting" label is shown and hidden within this one handler.
        /// </summary>
        private void labelCameraClick(object sender, EventArgs e)
        {
            Label labelCameraChoose = (Label)sender;
            CameraIndex = (int)labelCameraChoose.Tag;
            lbCameraChoose.Text = labelCameraChoose.Text;
            plCameraPullDown.Visible = false;
            lbChangeCamera.Visible = true;
            if (cameraCapturer != null)
            {
                cameraCapturer.Stop();
            }
            getResolution(CameraIndex);
            lbChangeCamera.Visible = false;
        }
        /// <summary>
        /// The Tag holds the Size stored from the capability, so the same camera restarts at
        /// exactly that size.
        /// </summary>
        private void labelResolutionClick(object sender, EventArgs e)
        {
            Label labelResolutionChoose = (Label)sender;
            Size videoSize = (Size)labelResolutionChoose.Tag;
            lbResolutionChoose.Text = labelResolutionChoose.Text;
            plResolutionPullDown.Visible = false;
            lbChangeCamera.Visible = true;
            if (cameraCapturer != null)
            {
                cameraCapturer.Stop();
            }
            CameraChange(CameraIndex, videoSize);
            lbChangeCamera.Visible = false;
        }
        #endregion

        #region 摄像头功能部分
        /// <summary>
        /// Capabilities are read for the CameraIndex field while capture is opened on index; every
        /// caller passes CameraIndex, and both are 0 at construction. If the list is empty, no
        /// capturer is started.
        /// </summary>
        private void getResolution(int index)
        {
            // Old resolution labels are removed so lists from different cameras are not merged.
            plResolutionPullDown.Controls.Clear();
            list = OMCS.Tools.Camera.GetCameraCapability(CameraIndex);
            if (list.Count > 0)
            {
                List<string> names = new List<string>();
                int height = 0;

                foreach (OMCS.Tools.CameraCapability cameraCapability in list)
                {
                    Label labelResolution = new Label();
                    labelResolution.Font = lbCameraChoose.Font;
                    labelResolution.Left = 0;
                    labelResolution.Top = height;
                    labelResolution.TextAlign = ContentAlignment.MiddleLeft;
                    labelResolution.Visible = true;
                    labelResolution.Text = cameraCapability.VideoSize.Width + " x " + cameraCapability.VideoSize.Height;
                    labelResolution.Height = 30;
                    labelResolution.Parent = plResolutionPullDown;
                    labelResolution.MouseEnter += new EventHandler(labelMouseEnter);
                    labelResolution.MouseLeave += new EventHandler(labelMouseLeave);
                    labelResolution.Click += new EventHandler(labelResolutionClick);
                    labelResolution.Width = plResolutionPullDown.Width - 32;
                    labelResolution.Tag = cameraCapability.VideoSize;
                    height = height + 31;
                    // The panel grows 31 pixels per row up to 124 (four rows), after which
                    // AutoScroll lets the user reach the rest; for example, 6 capabilities give
                    // 186, which is capped to 124.
                    if(height > 124)
                    {
                        plResolutionPullDown.Height = 124;
                    }
                    else
                    {
                        plResolutionPullDown.Height = height;
                    }
                    names.Add(cameraCapability.VideoSize.ToString());
                }
                // The second capability is the default when there is more than one; for example,
                // in a list of [640x480, 1280x720, 320x240] the code picks 1280x720.
                OMCS.Tools.CameraCapability defaultCapability = list.Count > 1 ? list[1] : list[0];
                lbResolutionChoose.Text = defaultCapability.VideoSize.Width + " x " + defaultCapability.VideoSize.Height;
                CameraChange(index, defaultCapability.VideoSize);
            }
        }

        /// <summary>
        /// A new capturer is created on each call, and handlers are attached to that new instance
        /// only. The number 10 is passed to the factory unchanged.
        /// </summary>
        private void CameraChange(int index, Size videoSize)
        {
            cameraCapturer = CapturerFactory.CreateCameraCapturer(index, videoSize, 10);
            cameraCapturer.ImageCaptured += new CbGeneric<Bitmap>(cameraCapturer_ImageCaptured);
            cameraCapturer.CaptureError += new CbGeneric<Exception>(cameraCapturer_CaptureError);
            cameraCapturer.Start();
        }

        void cameraCapturer_ImageCaptured(Bitmap img)
        {
            // When isRecording is true, a clone of each frame is displayed and counted in
            // videoCount; otherwise the frame object received is displayed directly.
            if (this.isRecording)
            {
                DisplayVideo((Bitmap)img.Clone());
                videoCount++;
            }
            else
            {
                DisplayVideo(img);
            }
        }

        void cameraCapturer_CaptureError(Exception obj)
        {
        }

        //呈现视频图像
        private void DisplayVideo(Bitmap img)
        {
            // On a non-UI thread the call is queued with BeginInvoke and returns at once. On the
            // UI thread the new frame is assigned before the previous one is disposed, so the
            // picture box never holds a disposed bitmap; it owns the current frame until the next
            // one replaces it.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new CbGeneric<Bitmap>(DisplayVideo), new object[] { img });
            }
            else
            {
                Bitmap oldImg = (Bitmap)this.pbPhotograph.BackgroundImage;
                this.pbPhotograph.BackgroundImage = img;
                if (oldImg != null)
                {
                    oldImg.Dispose();
                }
            }
        }
        private void lbCameraChoose_Click(object sender, EventArgs e)
        {
            plCameraPullDown.Visible = true;
            // BringToFront lets the open list draw over the controls placed below it.
            plCameraPullDown.BringToFront();
        }

        /// <summary>
        /// Clicking the panel background closes both drop-down lists.
        /// </summary>
        private void plPhotograph_Click(object sender, EventArgs e)
        {
            plCameraPullDown.Visible = false;
            plResolutionPullDown.Visible = false;
        }
        private void Photograph_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = false;
            // Stopping capture here ends the flow of frames to DisplayVideo while the form is
            // closing.
            if (cameraCapturer != null)
            {
                cameraCapturer.Stop();
            }

        }
        #endregion
        private void btnPath_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.ShowDialog();
            // Only a non-empty selection replaces the path, so cancelling the dialog keeps the
            // previous folder.
            if (dialog.SelectedPath != null && dialog.SelectedPath != "")
            {
                this.lbPathText.Text = dialog.SelectedPath;
            }
        }

        /// <summary>
        /// btnPhotograph_Click reads yesChoose.Tag to decide whether to open the saved picture.
        /// </summary>
        private void yesChoose_Click(object sender, EventArgs e)
        {
            yesChoose.BackgroundImage = global::LanriLor.Properties.Resources.p_实心圆;
            noChoose.BackgroundImage = global::LanriLor.Properties.Resources.p_空心圆_状态;
            yesChoose.Tag = "1";
            noChoose.Tag = "0";

        }

        private void noChoose_Click(object sender, EventArgs e)
        {
            yesChoose.BackgroundImage = global::LanriLor.Properties.Resources.p_空心圆_状态;
            noChoose.BackgroundImage = global::LanriLor.Properties.Resources.p_实心圆;
            yesChoose.Tag = "0";
            noChoose.Tag = "1";
        }

        private void btnPhotograph_Click(object sender, EventArgs e)
        {
            // The file name is the current time as a Windows file time, a count of 100-nanosecond
            // ticks. If no frame has arrived yet, bitmap is null, Save throws, and the handler
            // shows a message and returns without saving.
            Bitmap bitmap = (Bitmap)this.pbPhotograph.BackgroundImage;
            string fileName = System.DateTime.Now.ToFileTime().ToString();
            try
            {
                bitmap.Save(Path.Combine(this.lbPathText.Text, fileName + ".jpeg"), System.Drawing.Imaging.ImageFormat.Jpeg);
            }
            catch (Exception ex)
            {
                MessageBox.Show("请等待摄像头加载完成" + e, "错误", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (yesChoose.Tag.ToString() == "1")
            {
                System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo();
                info.FileName = "mspaint.exe";
                info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Maximized;
                // The path is quoted so that folders with spaces reach the program as a single
                // argument.
                info.Arguments = "\"" + this.lbPathText.Text + "\\" + fileName + ".jpeg" + "\"";
                System.Diagnostics.Process process = new System.Diagnostics.Process();
                process.StartInfo = info;
                process.Start();
            }
            else
            {
                MessageBox.Show("拍照成功");
            }
        }
        #region 按钮样式
        /// <summary>
        /// The hover styling is applied only while the button is enabled; MouseLeave restores the
        /// default white frame.
        /// </summary>
        private void btnPhotograph_MouseEnter(object sender, EventArgs e)
        {
            if (btnPhotograph.Enabled == true)
            {
                btnPhotograph.BackgroundImage = global::LanriLor.Properties.Resources.p_橙色框;
                btnPhotograph.ForeColor = Color.FromArgb(247, 119, 25);
            }

        }

        private void btnPhotograph_MouseLeave(object sender, EventArgs e)
        {
            if (btnPhotograph.Enabled == true)
            {
                btnPhotograph.BackgroundImage = global::LanriLor.Properties.Resources.p_白色框;
                btnPhotograph.ForeColor = Color.White;
            }

        }

        private void btnPath_MouseEnter(object sender, EventArgs e)
        {
            if (btnPath.Enabled == true)
            {
                btnPath.BackgroundImage = global::LanriLor.Properties.Resources.p_橙色框;
                btnPath.ForeColor = Color.FromArgb(247, 119, 25);
            }
        }

        private void btnPath_MouseLeave(object sender, EventArgs e)
        {
            if (btnPath.Enabled == true)
            {
                btnPath.BackgroundImage = global::LanriLor.Properties.Resources.p_白色框;
                btnPath.ForeColor = Color.White;
            }
        }
        #endregion

        private void lbResolutionChoose_Click(object sender, EventArgs e)
        {
            plResolutionPullDown.Visible = true;
            plResolutionPullDown.BringToFront();
        }


        #region 窗口大小改变
        /// <summary>
        /// The primary screen size is read once, when the form is constructed.
        /// </summary>
        int SH = Screen.PrimaryScreen.Bounds.Height;
        int SW = Screen.PrimaryScreen.Bounds.Width;
        private System.Windows.Forms.FormWindowState tempWindowState;
        private void frmMain_SizeChanged(object sender, EventArgs e)
        {
            // tempWindowState records the last layout applied, so each change is applied once. A
            // minimized state matches neither branch and leaves the layout as it is.
            if (this.tempWindowState != FormWindowState.Maximized && this.WindowState == FormWindowState.Maximized)
            {
                this.tempWindowState = FormWindowState.Maximized;
                this.frmMaximized();
            }
            else if (this.tempWindowState == FormWindowState.Maximized && this.WindowState == FormWindowState.Normal)
            {
                this.tempWindowState = FormWindowState.Normal;
                this.frmNormal();
            }
        }
        private void frmMaximized()
        {
            this.pbPhotograph.Location = new Point(0, 0);
            // On screens at least 1080 pixels tall, a fixed 1676x943 preview is used. Otherwise
            // the width is the screen width minus 244 and the height is width*9/16; for example,
            // SW 1366 gives 1122x631, with lbPath at y 654 and lbPathText at y 643.
            if (SH >= 1080)
            {
                pbPhotograph.Size = new Size(1676, 943);
                this.lbPath.Location = new Point(72, 966);
                this.lbPathText.Location = new Point(159, 955);
            }
            else
            {
                int panel = SW - 244;
                int photograph = panel * 9 / 16;
                pbPhotograph.Size = new Size(panel, photograph);
                this.lbPath.Location = new Point(72, photograph + 23);
                this.lbPathText.Location = new Point(159, photograph + 12);
            }
        }
        private void frmNormal()
        {
            // The second Location assignment wins, so the preview returns to the designer's
            // position (76, 81) and size.
            this.pbPhotograph.Location = new Point(76, 53);
            this.pbPhotograph.Size = new Size(640, 480);
            this.pbPhotograph.Location = new Point(76, 81);
            this.lbPath.Location = new Point(72, 586);
            this.lbPathText.Location = new Point(159, 575);
        }
        #endregion
    }
}
