/*
 * Event handlers and helpers for the classroom form's main display area, all coordinated through
 * the shared _userState object. Double-clicking a video, whiteboard or courseware panel moves it
 * into the main area through the same sequence each time: GetSourceVideoState, SwitchLocation,
 * then the teacher or student prior-state recovery, then RefreshVideoPos. After that the handler
 * records the operation in SynchronousOperator while synchronized, otherwise in OwnOperator. When
 * the local user holds control, the new layout is also broadcast as a JSON packet through
 * ZalreVia. SetSynchronous and CancelSynchronous move the view between the shared and the local
 * state, and a timer handles elapsed time, blinking labels and auto-hiding panels.
 */
using ESBasic;
using LanriLor.Model;
using LanriLor.Properties;
using LanriLor.Utility;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
namespace LanriLor.UI.Common
{
	public partial class FrmMinClassroom : Form
	{
        /// <summary>
        /// Moves the courseware forward one page. With control it advances the shared page and
        /// broadcasts it; unsynchronized without control it advances only the local copy;
        /// synchronized without control it does nothing.
        /// </summary>
        private void btnNextImage_Click(object sender, EventArgs e)
        {

            // Visitors may not page through courseware.
            if (IsVisitorOperator())
            {
                return;
            }

            // Any failure, such as loading the page image file, is caught and ignored, so the
            // index may already have advanced when the picture did not change.
            try
            {
                if (_userState.CanControl)
                {
                    // The index is raised before the image is loaded. For example, on a 5-page
                    // deck, going from index 3 to 4 equals PageCount - 1, so the next button is
                    // hidden.
                    _userState.SynchronousCoursewareImageIndex++;
                    // Once we have moved forward, a previous page exists, so the back button is
                    // shown.
                    btnPriorPPT.Visible = true;
                    if (_userState.SynchronousCoursewareImageIndex == _userState.SynchronousCoursewareImage.PageCount - 1)
                    {
                        btnNextPPT.Visible = false;
                    }
                    pnlPPT.BackgroundImage = Image.FromFile(_userState.SynchronousCoursewareImage.ImageFilePathList[_userState.SynchronousCoursewareImageIndex]);
                    // Only the controlling side broadcasts the new page, so other clients follow
                    // the shared index.
                    SendCoursewareImageData();
                }
                else if (!_userState.IsSynchronous)
                {
                    // Unsynchronized path: only the local copy of the courseware and its index
                    // change, and nothing is sent.
                    _userState.OwnCoursewareImageIndex++;
                    btnPriorPPT.Visible = true;
                    if (_userState.OwnCoursewareImageIndex == _userState.OwnCoursewareImage.PageCount - 1)
                    {
                        btnNextPPT.Visible = false;
                    }
                    pnlPPT.BackgroundImage = Image.FromFile(_userState.OwnCoursewareImage.ImageFilePathList[_userState.OwnCoursewareImageIndex]);
                }
            }
            catch { }
        }


        /// <summary>
        /// Copies the current courseware page onto the whiteboard and tells every client. The
        /// whiteboard is first brought into the main area if it is not already there.
        /// </summary>
        private void btnPushBoard_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
                return;
            if (!_userState.CanControl)
                return;
            // The layout is switched only when the whiteboard is not already the main view, which
            // is the case unless the last shared operation was a push or a whiteboard enlargement.
            if (_userState.SynchronousOperator != CODE.PushCoursewareImageToWhiteBoard && _userState.SynchronousOperator != CODE.EnlargeWhiteBoard)
            {
                SourceVideoState sourceVideoState = GetSourceVideoState();
                SwitchLocation(lbWhiteBoard, pnlWhiteBoard);
                ((Control)whiteBoardConnector1).Visible = true;
                btnPhotograph.Visible = ((Control)whiteBoardConnector1).Visible;
                if (_userState.Administrative)
                {
                    RecoveryTeacherPriorState();
                }
                else
                {
                    RecoveryStudentPriorState(CODE.PushCoursewareImageToWhiteBoard);
                }
                // RefreshVideoPos needs the state captured before SwitchLocation so it can
                // reposition videos relative to the previous layout.
                RefreshVideoPos(sourceVideoState);
            }
            Point p = new Point();
            p.X = 0;
            p.Y = 0;
            // The PPT background is copied into a new bitmap before resizing, so the panel's own
            // image is left untouched.
            var now=new Bitmap(pnlPPT.BackgroundImage);
            // The page is stretched to a fixed 1270 by 653 size and inserted at the whiteboard
            // origin (0,0).
            var newbmp = resizeImage(now, new Size(1270, 653));
            whiteBoardConnector1.InsertImage(newbmp, p);
            // The operator is set to the push code, so a second push skips the layout switch
            // above.
            _userState.SynchronousOperator = CODE.PushCoursewareImageToWhiteBoard;
            JSONPacket json = new JSONPacket();
            json.Code = CODE.PushCoursewareImageToWhiteBoard;
            json.Nickname = _localUser.Nickname;
            // The push itself sends only the code and nickname. The image is inserted locally.
            ZalreVia.SendTextMessageToAll(json.GetJson());
        }
        //课件图片缩放成固定大小
        private static Image resizeImage(Image imgToResize, Size size)
        {
            Bitmap b = new Bitmap(size.Width, size.Height);
            Graphics g = Graphics.FromImage(b);
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.DrawImage(imgToResize, 0, 0, size.Width, size.Height);
            // The Graphics object is released before the bitmap is returned, and the caller owns
            // the new bitmap.
            g.Dispose();
            return b;
        }

        /// <summary>
        /// Returns true when the panel is at STANDARDHEIGHT. In that case it also flips AllVisible
        /// and zooms every edge panel whose visibility differs, so double-clicking that panel shows
        /// or hides the edge panels instead of changing the layout.
        /// </summary>
        private bool IsEnquireStete(Panel panel)
        {
            if (panel.Height == STANDARDHEIGHT)
            {
                // AllVisible is the target state. Each edge panel is zoomed only when its current
                // Visible value disagrees with it, so panels already in the target state are left
                // alone.
                _userState.AllVisible = !_userState.AllVisible;
                if (_userState.AllVisible != pnlTop.Visible)
                {
                    TopPanelZoom();
                }
                if (_userState.AllVisible != pnlButtom.Visible)
                {
                    ButtomPanelZoom();
                }
                if (_userState.AllVisible != pnlLeft.Visible)
                {
                    LeftPanelZoom();
                }
                if (_userState.AllVisible != pnlRight.Visible)
                {
                    RightPanelZoom();
                }
            }
            // Callers use a true result to stop before any layout switch.
            return (panel.Height == STANDARDHEIGHT);
        }

        /// <summary>
        /// Handles a double-click on either a student's head video or a teacher's head video. For a
        /// teacher, a click in the bottom head list and a click on the main remote head panel take
        /// different paths; a student only toggles or enlarges the teacher head.
        /// </summary>
        private void pnlRemoteHead_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // During patrol mode the action is refused with a message that closes itself after
            // 3000 ms.
            if (_isStartPatrol)
            {
                PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "巡场模式下不允许的操作！", "提示", 0, 0, 3000);
                return;
            }
            if (this.IsVisitorOperator())
            {
                return;
            }
            if (!_userState.CanResponse)
            {
                return;
            }
            if (_userState.Administrative)
            {
                if (_activeStudentUser == null)
                {
                    return;
                }
                // A panel inside pnlHeadList carries its RemoteUser in Tag. Any other sender is
                // treated as the remote head panel.
                Panel panel = (Panel)sender;
                if (panel.Parent == pnlHeadList)
                {
                    if (!_userState.CanControl)
                    {
                        return;
                    }
                    RemoteUser remoteUser = (RemoteUser)panel.Tag;
                    // The packet is broadcast only when DoubleClickBottomHeadVideo reports
                    // success. It carries whatever SynchronousOperator that call left behind,
                    // together with the active student's id.
                    bool result = DoubleClickBottomHeadVideo(remoteUser);
                    if (result)
                    {
                        JSONSRemoteVideo jsonsremoteVideo = new JSONSRemoteVideo();
                        jsonsremoteVideo.Code = _userState.SynchronousOperator;
                        jsonsremoteVideo.Nickname = _localUser.Nickname;
                        jsonsremoteVideo.RemoteAnyChatId = _activeStudentUser.AnyChatId;
                        ZalreVia.SendTextMessageToAll(jsonsremoteVideo.GetJson());
                    }
                }
                else
                {
                    // Enlarging requires the student's head camera to be available.
                    if (!_activeStudentUser.HeadCamerasAvailable)
                    {
                        return;
                    }
                    if (IsEnquireStete(_pnlRemoteHead))
                    {
                        return;
                    }
                    // Without control, a synchronized teacher may not change the shared layout.
                    if (!_userState.CanControl && _userState.IsSynchronous)
                    {
                        return;
                    }
                    EnlargeStudentHeadVideo();
                    // Only the controlling side broadcasts, so receivers can enlarge the same
                    // student by id.
                    if (_userState.CanControl)
                    {
                        JSONSRemoteVideo jsonsremoteVideo2 = new JSONSRemoteVideo();
                        jsonsremoteVideo2.Code = CODE.EnlargeStudentHeadVideo;
                        jsonsremoteVideo2.Nickname = _localUser.Nickname;
                        jsonsremoteVideo2.RemoteAnyChatId = _activeStudentUser.AnyChatId;
                        ZalreVia.SendTextMessageToAll(jsonsremoteVideo2.GetJson());
                    }
                }
            }
            else
            {
                // A synchronized student showing one of these operations only toggles the edge
                // panels. IsEnquireStete acts only if the panel is at standard height, and its
                // result is ignored.
                if (_userState.IsSynchronous)
                switch (_userState.SynchronousOperator)
                {
                    case CODE.EnlargeStudentHeadVideo:
                    case CODE.EnlargeStudentDeskVideo:
                        {
                            IsEnquireStete(_pnlRemoteHead);
                            break;

                        }
                    case CODE.EnlargeTeacherHeadVideo:
                        {
                            IsEnquireStete(_pnlRemoteHead);
                        }
                        break;
                }
                // An unsynchronized student either toggles the edge panels (panel already at
                // standard height) or moves the teacher head into the main area, recording it only
                // in OwnOperator.
                if (!_userState.IsSynchronous)
                {
                    if (IsEnquireStete(_pnlRemoteHead))
                    {
                        return;
                    }
                    SourceVideoState sourceVideoState = GetSourceVideoState();
                    SwitchLocation(lbRemoteHead, _pnlRemoteHead);
                    RecoveryStudentPriorState(CODE.EnlargeTeacherHeadVideo);
                    RefreshVideoPos(sourceVideoState);
                    _userState.OwnOperator = CODE.EnlargeTeacherHeadVideo;
                }
            }

            // The operator yes/no labels are hidden after every double-click that gets past the
            // early returns, when both labels exist.
            if (_lbOpereatorNo != null && _lbOpereatorYes != null)
            {
                _lbOpereatorYes.Visible = false;
                _lbOpereatorNo.Visible = false;
            }
        }

        /// <summary>
        /// Enters synchronized mode by rebuilding the local layout to match SynchronousOperator. If
        /// the layout already matches, at most the courseware page is reloaded.
        /// </summary>
        private void SetSynchronous()
        {
            // While synchronized, the local PPT paging controls are turned off.
            if (_userState.CanPPT)
            {
                SetPPTOperator(false);
            }
            // Same operator on both sides: the panels are already in place. Only a differing
            // courseware or page index needs reloading, and only while the courseware is the main
            // view.
            if (_userState.SynchronousOperator == _userState.OwnOperator)
            {
                if (_userState.CanPPT && (_userState.SynchronousOperator == CODE.EnlargeCoursewareImage) && ((_userState.SynchronousCoursewareImage != (_userState.OwnCoursewareImage)) || (_userState.SynchronousCoursewareImageIndex != _userState.OwnCoursewareImageIndex)))
                {
                    pnlPPT.BackgroundImage = Image.FromFile(_userState.SynchronousCoursewareImage.ImageFilePathList[_userState.SynchronousCoursewareImageIndex]);
                }
            }
            else
            {
                SourceVideoState sourceVideoState;
                if (_userState.Administrative)
                {
                    sourceVideoState = GetSourceVideoState();
                    // On the teacher side, the local panels show the teacher and the remote panels
                    // show the active student.
                    switch (_userState.SynchronousOperator)
                    {
                        case CODE.EnlargeTeacherHeadVideo:
                            SwitchLocation(lbLocalHead, pnlLocalHead);
                            break;
                        case CODE.EnlargeTeacherDeskVideo:
                            SwitchLocation(lbLocalDesk, pnlLocalDesk);
                            break;
                        case CODE.EnlargeStudentHeadVideo:
                            SwitchLocation(lbRemoteHead, _pnlRemoteHead);
                            break;
                        case CODE.EnlargeStudentDeskVideo:
                            SwitchLocation(lbRemoteDesk, pnlRemoteDesk);
                            break;
                        case CODE.EnlargeWhiteBoard:
                            SwitchLocation(lbWhiteBoard, pnlWhiteBoard);
                            ((Control)whiteBoardConnector1).Visible = true;
                            btnPhotograph.Visible = ((Control)whiteBoardConnector1).Visible;
                            break;
                        case CODE.EnlargeCoursewareImage:
                            SwitchLocation(lbPPT, pnlPPT);
                            if (_userState.CanPPT)
                            {
                                // PPT navigation buttons are placed for the main-area layout
                                // before the shared page is loaded.
                                SetPPTButtonLocation(true);
                                pnlPPT.BackgroundImage = Image.FromFile(_userState.SynchronousCoursewareImage.ImageFilePathList[_userState.SynchronousCoursewareImageIndex]);
                            }
                            break;
                    }
                    // Repositioning uses the state captured before the switch.
                    RefreshVideoPos(sourceVideoState);
                }
                else
                {
                    sourceVideoState = GetSourceVideoState();
                    // A student always reloads the shared page when it differs from its own, even
                    // if the courseware is not the main view.
                    if (_userState.SynchronousCoursewareImage != _userState.OwnCoursewareImage || _userState.SynchronousCoursewareImageIndex != _userState.OwnCoursewareImageIndex)
                    {
                        pnlPPT.BackgroundImage = Image.FromFile(_userState.SynchronousCoursewareImage.ImageFilePathList[_userState.SynchronousCoursewareImageIndex]);
                    }
                    // On the student side the mapping is reversed: local panels show the student,
                    // remote panels show the teacher. Either student-video operation maps to the
                    // remote head panel.
                    switch (_userState.SynchronousOperator)
                    {
                        case CODE.EnlargeTeacherHeadVideo:
                            SwitchLocation(lbRemoteHead, _pnlRemoteHead);
                            break;
                        case CODE.EnlargeTeacherDeskVideo:
                            SwitchLocation(lbRemoteDesk, pnlRemoteDesk);
                            break;
                        case CODE.EnlargeOwnHeadVideo:
                            SwitchLocation(lbLocalHead, pnlLocalHead);
                            break;
                        case CODE.EnlargeOwnDeskVideo:
                            SwitchLocation(lbLocalDesk, pnlLocalDesk);
                            break;
                        case CODE.EnlargeStudentHeadVideo:
                        case CODE.EnlargeStudentDeskVideo:
                            SwitchLocation(lbRemoteHead, _pnlRemoteHead);
                            break;
                        case CODE.EnlargeWhiteBoard:
                            SwitchLocation(lbWhiteBoard, pnlWhiteBoard);
                            ((Control)whiteBoardConnector1).Visible = true;
                            btnPhotograph.Visible = ((Control)whiteBoardConnector1).Visible;
                            break;
                        case CODE.EnlargeCoursewareImage:
                            SwitchLocation(lbPPT, pnlPPT);
                            if (_userState.CanPPT)
                            {
                                SetPPTButtonLocation(true);
                                pnlPPT.BackgroundImage = Image.FromFile(_userState.SynchronousCoursewareImage.ImageFilePathList[_userState.SynchronousCoursewareImageIndex]);
                            }
                            break;

                    }


                    RefreshVideoPos(sourceVideoState);
                }
            }
            // The flag is set only after the layout change, and the two buttons swap images to
            // mark the active mode.
            _userState.IsSynchronous = true;
            this.btnSynchronous.BackgroundImage = Properties.Resources.Video_Synchronization;
            this.btnNotSynchronous.BackgroundImage = Properties.Resources.Video_NotSynchronization;
        }

        /// <summary>
        /// Leaves synchronized mode by copying the shared operator, courseware and page into the
        /// local state. The view stays where it was and further changes are local only.
        /// </summary>
        private void CancelSynchronous()
        {
            _userState.OwnOperator = _userState.SynchronousOperator;
            if (_userState.CanPPT)
            {
                _userState.OwnCoursewareImage = _userState.SynchronousCoursewareImage;
                _userState.OwnCoursewareImageIndex = _userState.SynchronousCoursewareImageIndex;
                // Local PPT paging is turned back on, starting from the page that was being
                // shared.
                SetPPTOperator(true);
            }
            _userState.IsSynchronous = false;
            this.btnSynchronous.BackgroundImage = Properties.Resources.Video_NotSynchronization;
            this.btnNotSynchronous.BackgroundImage = Properties.Resources.Video_Synchronization;
        }

        /// <summary>
        /// Captures the whiteboard over the main panel's size, or pnlLocalDesk's size when no main
        /// panel is set. It returns null when capture fails and the capture when any pixel is not
        /// opaque white; otherwise it returns a placeholder resource image.
        /// </summary>
        private Bitmap GetWhiteBoardImage()
        {
            Rectangle rect;
            rect = new Rectangle();
            Point location = new Point(0, 0);
            Size size;
            if (_userState.MainPanel == null)
            {
                size = new Size(pnlLocalDesk.Width, pnlLocalDesk.Height);
            }
            else
            {
                size = new Size(_userState.MainPanel.Width, _userState.MainPanel.Height);
            }
            rect.Location = location;
            rect.Size = size;
            Bitmap currentImage = whiteBoardConnector1.GetCurrentImage(rect);
            if (currentImage == null)
            {
                return null;
            }
            // The scan runs column by column and stops at the first pixel that is not exactly ARGB
            // (255,255,255,255). For example, a pixel of (255,255,255,254) at (0,0) returns the
            // capture immediately.
            for (int i = 0; i < currentImage.Width; i++)
            {
                for (int j = 0; j < currentImage.Height; j++)
                {
                    Color pixel = currentImage.GetPixel(i, j);
                    if (pixel.A != 255 || pixel.R != 255 || pixel.G != 255 || pixel.B != 255)
                    {
                        return currentImage;
                    }
                }
            }
            // An all-white capture is replaced by a placeholder, so the result is non-null
            // whenever capture succeeded.
            return Resources.Video_NotWhiteBoard;
        }

        private void RecordCallBack(int userId, string fileName, int param, bool recordType, int userValue)
        {
            MessageBox.Show(fileName);
        }

        /// <summary>
        /// Inserts a double-clicked image thumbnail onto the whiteboard at the origin.
        /// </summary>
        private void ImageMouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            PictureBox pictureBox = (PictureBox)sender;
            Point location = new Point(0, 0);
            whiteBoardConnector1.InsertImage(pictureBox.BackgroundImage, location);
            // When the whiteboard is not the main view, its small panel also shows the inserted
            // image as a preview.
            if (_userState.MainPanel != pnlWhiteBoard)
            {
                pnlWhiteBoard.BackgroundImage = pictureBox.BackgroundImage;
            }
        }

        /// <summary>
        /// Returns a picture of the main area. For the whiteboard it asks the connector for its
        /// full-size image; otherwise it copies the main panel's screen pixels. The else branch
        /// requires MainPanel to be non-null.
        /// </summary>
        private Bitmap CopyFromScreen()
        {
            Bitmap bitmap;
            if (_userState.MainPanel == pnlWhiteBoard)
            {
                Rectangle rect;
                rect = new Rectangle();
                Point location = new Point(0, 0);
                rect.Location = location;
                rect.Size = ((Control)whiteBoardConnector1).Size;
                bitmap = whiteBoardConnector1.GetCurrentImage(rect);
            }
            else
            {
                bitmap = new Bitmap(_userState.MainPanel.Width, _userState.MainPanel.Height);
                Graphics graphics = Graphics.FromImage(bitmap);
                graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                // CopyFromScreen reads actual screen pixels at the panel's screen position, so
                // anything drawn over that region is captured too.
                graphics.CopyFromScreen(_userState.MainPanel.PointToScreen(Point.Empty), Point.Empty, _userState.MainPanel.Size);
            }
            return bitmap;
        }

        #region 保存截屏
        /// <summary>
        /// Saves a screenshot of the main area as a PNG in a subfolder of the chosen folder, then
        /// updates the thumbnail strip and the list of browsed images.
        /// </summary>
        private void btnVideoCut_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }

            // The edge panels are hidden and the thread pauses 1200 ms before the capture is
            // taken.
            allPanelZoom();
            Thread.Sleep(1200);
            Bitmap cutImage = CopyFromScreen();
            string imageFilePath = null;
            string saveDir = folderBrowserDialog.SelectedPath;//截图保存的位置
            try
            {
                // The subfolder depends on the main panel: PublicImage for the whiteboard or
                // courseware, LocalImage for the local cameras, otherwise a folder named after the
                // active student (teacher side) or the teacher (student side).
                if (_userState.MainPanel == pnlWhiteBoard || _userState.MainPanel == pnlPPT)
                {
                    saveDir = saveDir + "\\PublicImage";
                    if (!Directory.Exists(saveDir))
                    {
                        Directory.CreateDirectory(saveDir);
                    }
                }
                else if (_userState.MainPanel == pnlLocalDesk || _userState.MainPanel == pnlLocalHead)
                {
                    saveDir = saveDir + "\\LocalImage";
                    if (!Directory.Exists(saveDir))
                    {
                        Directory.CreateDirectory(saveDir);
                    }
                }
                else
                {
                    if (_userState.Administrative)
                    {
                        // This branch dereferences _activeStudentUser, so the teacher side needs
                        // an active student.
                        saveDir = saveDir + "\\学生_" + _activeStudentUser.Nickname;
                    }
                    else
                    {
                        saveDir = saveDir + "\\老师_" + _teacherAndStudentUser.Teacher.Nickname;
                    }
                  
                    if (!Directory.Exists(saveDir))
                    {
                        Directory.CreateDirectory(saveDir);
                    }
                }
            }
            catch (Exception ex)
            {
                // If folder creation fails, a message is shown and nothing is saved.
                MessageBox.Show("Error:" + ex.Message);
                return;
            }
            // The file name is the current time down to milliseconds in yyyy-MM-dd-HHmmssfff form
            // plus .png.
            imageFilePath = saveDir + "\\" + DateTime.Now.ToString("yyyy-MM-dd-HHmmssfff") + ".png";
            // Existence is checked before File.Create, so the flag reports whether this name was
            // already in use and is now being overwritten.
            bool isExistFile = File.Exists(imageFilePath);
            using (FileStream stream = File.Create(imageFilePath)) cutImage.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            // A new file gives kind 1 (insert at the head of the list), an overwritten file gives
            // kind 2 (refresh the matching thumbnail).
            int saveKind = isExistFile ? 2 : 1;
            btnImageBrowse_Click(btnImageBrowse, null);
            switch (saveKind)
            {
                case 0:
                    GetBrowseImageList(folderBrowserDialog.SelectedPath);
                    break;
                case 1:
                    // The new path goes first in the browse list and the view scrolls back to the
                    // start.
                    _userState.BrowseImageList.Insert(0, imageFilePath);
                    _userState.BrowseImageIndex = 0;
                    // With free thumbnail slots, a PictureBox is taken from the _recovery pool,
                    // put at the front, and every thumbnail is re-laid out at INTERVAL * i. For
                    // example, with INTERVAL 100, the third box sits at Left 200.
                    if (_browseImageList.Count < BROWSE_COUNT)
                    {
                        PictureBox pictureBox = _recovery.BrowseImageList[0];
                        pictureBox.Visible = true;
                        _recovery.BrowseImageList.Remove(pictureBox);
                        _browseImageList.Insert(0, pictureBox);
                        for (int i = 0; i < _browseImageList.Count; i++)
                        {
                            _browseImageList[i].Left = INTERVAL * i;
                        }
                        pictureBox.BackgroundImage = GetImageFile(imageFilePath);
                        pictureBox.BackgroundImage.Tag = imageFilePath;
                    }
                    else
                    {
                        // With all slots full, each thumbnail reloads from the list, which has
                        // shifted by one, so the oldest visible image drops off the right end.
                        for (int j = 0; j < _browseImageList.Count; j++)
                        {
                            _browseImageList[j].BackgroundImage = GetImageFile(_userState.BrowseImageList[j]);
                            _browseImageList[j].BackgroundImage.Tag = _userState.BrowseImageList[j];
                        }
                    }
                    // The view is at the start, so the back buttons are hidden. Forward buttons
                    // appear only when there are more images than slots.
                    btnPriorOneImage.Visible = false;
                    btnPriorBatchImage.Visible = false;
                    if (_userState.BrowseImageList.Count > BROWSE_COUNT)
                    {
                        SetImageButtonCanVisible(ButtonLocation.Right);
                    }
                    break;
                case 2:
                    {
                        // Paths are compared in lowercase against the visible window, starting at
                        // BrowseImageIndex. Only the first match is reloaded.
                        string lowerPath = imageFilePath.ToLower();
                        for (int k = 0; k < _browseImageList.Count; k++)
                        {
                            if (_userState.BrowseImageList[_userState.BrowseImageIndex + k].ToLower() == lowerPath)
                            {
                                _browseImageList[k].BackgroundImage = GetImageFile(lowerPath);
                                _browseImageList[k].BackgroundImage.Tag = lowerPath;
                                break;
                            }
                        }
                        break;
                    }
            }
            // The thumbnail selection state is checked again after the strip changes.
            checkSelected();//检查缩略图选中状态
        }

        /// <summary>
        /// 按保存截图按钮，其他图标都要缩进去
        /// </summary>
        private void allPanelZoom()
        {
            // Each edge panel is hidden and its toggle button is re-parented to the form at fixed
            // coordinates with an expand icon, so the panel can still be reopened.
            pnlTop.Visible = false;  //上缩进
            lbTop.Location = new Point(3, 0);
            pnltop1.Visible = false;
            pnlButtom.Visible = false;  //下缩进
            btnButtom.Left = 645;
            btnButtom.Top = 712;
            btnButtom.Size = new Size(84, 23);
            btnButtom.BackColor = Color.FromArgb(28, 29, 32);
            btnButtom.Image = Resources.Video_Up1;
            btnButtom.Parent = this;
            btnButtom.BringToFront();
            pnlLeft.Visible = false;//左缩进
            btnLeft.Left = 0;
            btnLeft.Top = 347;
            btnLeft.Size = new Size(27, 66);
            btnLeft.BackColor = Color.FromArgb(28, 29, 32);
            btnLeft.Image = Resources.Video_MoveRight5;
            btnLeft.Parent = this;
            pnlRight.Visible = false;//右缩进
            btnRight.Left = 1339;
            btnRight.Top = 347;
            btnRight.Image = Resources.Video_LeftShift5;
            btnRight.Size = new Size(27, 66);
            btnRight.BackColor = Color.FromArgb(28, 29, 32);
            btnRight.Parent = this;
        }
        #endregion

        /// <summary>
        /// Toggles control between the teacher and the active student based on btnControl's
        /// caption. The resulting packet goes only to that student.
        /// </summary>
        private void lbHandOverControl_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            JSONPacket jsonpacket = new JSONPacket();
            pnlControl.Visible = false;
            // The "reclaim control" caption means the student holds control. The teacher takes it
            // back, stops viewing the student's desk if needed, clears the student's operator mark
            // and sends GetControl.
            if (btnControl.Text == "回收控制权")
            {
                SetControl(false);
                if (_userState.IsSeeStudentDesk)
                {
                    CancelSeeStudentDesk();
                }
                this.btnSynchronous.BackgroundImage = Properties.Resources.Video_Synchronization;
                this.btnNotSynchronous.BackgroundImage = Properties.Resources.Video_NotSynchronization;
                btnControl.Text = "交出控制权";
                lbControl.Text = "回收控制权";
                _activeStudentUser.IsOperator = false;
                _activeStudentUser.Operator.Text = string.Empty;
                jsonpacket.Code = CODE.GetControl;
            }
            else if (btnControl.Text == "交出控制权")
            {
                // The "hand over control" caption means the teacher gives control to the student.
                // The captions swap and CancelControl is sent.
                SetControl(true);
                btnControl.Text = "回收控制权";
                lbControl.Text = "交出控制权";
                jsonpacket.Code = CODE.CancelControl;
            }
            jsonpacket.Nickname = _localUser.Nickname;
            ZalreVia.SendTextMessage(_activeStudentUser.AnyChatId, jsonpacket.GetJson());
        }

        private void lbRecoveryControl_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Counts timer ticks while auto-close is on and the panel is visible, and calls the zoom
        /// delegate once the count reaches 20. The counter is not reset here, so every later
        /// qualifying tick calls it again.
        /// </summary>
        private void AutoClosePanel(VisibleState visibleState, Panel panel, DelegateMethod panelZoom)
        {
            if (visibleState.AutoClose && panel.Visible)
            {
                visibleState.DelayedCounter++;
                if (visibleState.DelayedCounter >= 20)
                {
                    panelZoom();
                }
            }
        }

        /// <summary>
        /// Runs on each timer tick. It shows elapsed class time, loads the whiteboard preview once,
        /// advances the auto-close counters and, when blinking is on, toggles the teacher's
        /// raise-hand and operator labels.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            TimeSpan timeSpan = DateTime.Now - _userState.EnterTime;
            // Only the Hours, Minutes and Seconds components are shown. For example, 1 h 2 min 5 s
            // displays as "1 时 2 分 5 秒".
            lbTime.Text = string.Format("{0} 时 {1} 分 {2} 秒", timeSpan.Hours.ToString(), timeSpan.Minutes.ToString(), timeSpan.Seconds.ToString());
            // The preview is taken until one capture succeeds. Because GetWhiteBoardImage returns
            // a placeholder for a blank board, the first successful capture ends these attempts.
            if (!_userState.WhiteBoardImage)
            {
                Bitmap whiteBoardImage = GetWhiteBoardImage();
                if (whiteBoardImage != null)
                {
                    pnlWhiteBoard.BackgroundImage = whiteBoardImage;
                    _userState.WhiteBoardImage = true;
                }
            }
            // Only the bottom and right panels auto-close on this timer.
            AutoClosePanel(_userState.ButtomVisibleState, pnlButtom, new DelegateMethod(ButtomPanelZoom));
            AutoClosePanel(_userState.RightVisibleState, pnlRight, new DelegateMethod(RightPanelZoom));

            if (!_userState.CanTwinkle)
            {
                return;
            }
            // DisplayApply flips on every tick, so raise-hand and operator labels blink at the
            // timer's interval.
            _userState.DisplayApply = !_userState.DisplayApply;
            if (_userState.Administrative)
            {
                foreach (RemoteUser current in _displayRemoteUserList)
                {
                    if (current.IsRaiseHands)
                    {
                        current.RaiseHands.Visible = _userState.DisplayApply;
                    }
                    if (current.IsOperator)
                    {
                        current.Operator.Visible = _userState.DisplayApply;
                    }
                }
            }
        }

        /// <summary>
        /// Clears every raised hand shown in the list and sends CancelRaiseHands to each affected
        /// user individually.
        /// </summary>
        private void btnCancelRaiseHands_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            foreach (RemoteUser current in _displayRemoteUserList)
            {
                if (current.IsRaiseHands)
                {
                    current.RaiseHands.Visible = false;
                    current.RaiseHands.Text = string.Empty;
                    current.IsRaiseHands = false;
                    JSONPacket jsonpacket = new JSONPacket();
                    jsonpacket.Code = CODE.CancelRaiseHands;
                    jsonpacket.Nickname = _localUser.Nickname;
                    ZalreVia.SendTextMessage(current.AnyChatId, jsonpacket.GetJson());
                }
            }
        }

        /// <summary>
        /// Brings the courseware into the main area, or shows a message when no courseware is
        /// ready.
        /// </summary>
        private void pnlPPT_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (_isStartPatrol)
            {
                PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "巡场模式下不允许的操作！", "提示", 0, 0, 3000);
                return;
            }
            if (this.IsVisitorOperator())
            {
                return;
            }
            if (!_userState.CanResponse)
            {
                return;
            }
            if (IsEnquireStete(pnlPPT))
            {
                return;
            }
            if (!_userState.CanControl && _userState.IsSynchronous)
            {
                return;
            }
            // A non-null courseware video list is enough to allow the courseware view.
            if (_userState.CoursewareVideoList != null)
            {
                _userState.CanPPT = true;
            }
            if (_userState.CanPPT)
            {
                SourceVideoState sourceVideoState = GetSourceVideoState();
                SwitchLocation(lbPPT, pnlPPT);
                SetPPTButtonLocation(true);
                if (_userState.Administrative)
                {
                    RecoveryTeacherPriorState();
                }
                else
                {
                    RecoveryStudentPriorState(CODE.EnlargeCoursewareImage);
                }
                RefreshVideoPos(sourceVideoState);
                // While a video plays on the teacher side, the operation is recorded as PlayVideo;
                // otherwise as EnlargeCoursewareImage. Either way it goes into the shared or the
                // own slot depending on the synchronized state.
                if (isPlaying && _userState.Administrative)
                {
                    if (_userState.IsSynchronous)
                    {
                        _userState.SynchronousOperator = CODE.PlayVideo;
                    }
                    else
                    {
                        _userState.OwnOperator = CODE.PlayVideo;
                    }
                }
                else
                {
                    if (_userState.IsSynchronous)
                    {
                        _userState.SynchronousOperator = CODE.EnlargeCoursewareImage;
                    }
                    else
                    {
                        _userState.OwnOperator = CODE.EnlargeCoursewareImage;
                    }
                }
                if (_userState.CanControl)
                {
                    // The broadcast code is always EnlargeCoursewareImage, even when PlayVideo was
                    // recorded locally.
                    JSONPacket jsonpacket = new JSONPacket();
                    jsonpacket.Code = CODE.EnlargeCoursewareImage;
                    jsonpacket.Nickname = _localUser.Nickname;
                    ZalreVia.SendTextMessageToAll(jsonpacket.GetJson());
                }
            }
            else
            {
                // A null image list means the download is still in progress. Otherwise the teacher
                // is asked to upload and a student is told none is available.
                if (_userState.CoursewareImageList == null)
                {
                    PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "PPT 尚未完成下载，请等候！", "提示", 0, 0, 3000);
                }
                else if (_userState.Administrative)
                {
                    PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "当前没有 PPT 可用，请上传！", "提示", 0, 0, 3000);
                }
                else
                {
                    PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "当前没有 PPT 可用！", "提示", 0, 0, 3000);
                }
            }
        }

        /// <summary>
        /// Brings the whiteboard into the main area, shows its control and photograph button,
        /// records EnlargeWhiteBoard, and broadcasts it when the local user holds control.
        /// </summary>
        private void pnlWhiteBoard_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (_isStartPatrol)
            {
                PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "巡场模式下不允许的操作！", "提示", 0, 0, 3000);
                return;
            }
            if (this.IsVisitorOperator())
            {
                return;
            }

            if (!_userState.CanResponse)
            {
                return;
            }
            if (IsEnquireStete(pnlWhiteBoard))
            {
                return;
            }
            if (!_userState.CanControl && _userState.IsSynchronous)
            {
                return;
            }
            SourceVideoState sourceVideoState = GetSourceVideoState();
            SwitchLocation(lbWhiteBoard, pnlWhiteBoard);
            ((Control)whiteBoardConnector1).Visible = true;
            btnPhotograph.Visible = ((Control)whiteBoardConnector1).Visible;
            if (_userState.Administrative)
            {
                RecoveryTeacherPriorState();
            }
            else
            {
                RecoveryStudentPriorState(CODE.EnlargeWhiteBoard);
            }
            RefreshVideoPos(sourceVideoState);
            // The operation lands in the shared slot while synchronized, so SetSynchronous and
            // CancelSynchronous can compare it with the own slot later.
            if (_userState.IsSynchronous)
            {
                _userState.SynchronousOperator = CODE.EnlargeWhiteBoard;
            }
            else
            {
                _userState.OwnOperator = CODE.EnlargeWhiteBoard;
            }
            if (!_userState.CanControl)
            {
                return;
            }
            JSONPacket jsonpacket = new JSONPacket();
            jsonpacket.Code = CODE.EnlargeWhiteBoard;
            jsonpacket.Nickname = _localUser.Nickname;
            ZalreVia.SendTextMessageToAll(jsonpacket.GetJson());
        }

        /// <summary>
        /// Handles a double-click on the remote desk video. A teacher enlarges the active student's
        /// desk; a student brings the teacher's desk into the main area.
        /// </summary>
        private void pnlRemoteDesk_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.IsVisitorOperator())
            {
                return;
            }
            if (!_userState.CanResponse)
            {
                return;
            }
            if (_userState.Administrative)
            {
                if (_activeStudentUser == null)
                {
                    return;
                }
                if (IsEnquireStete(pnlRemoteDesk))
                {
                    return;
                }
            }
            else if (IsEnquireStete(pnlRemoteDesk))
            {
                return;
            }
            // Synchronized users without control stop here, so the student's synchronized branch
            // below runs only with control.
            if (!_userState.CanControl && _userState.IsSynchronous)
            {
                return;
            }
            if (_userState.Administrative)
            {
                // If the student has no desk camera, the teacher's double-click does nothing
                // further.
                if (_activeStudentUser.DeskCamerasAvailable)
                {
                    EnlargeStudentDeskVideo();
                    if (_userState.CanControl)
                    {
                        JSONSRemoteVideo jsonsremoteVideo = new JSONSRemoteVideo();
                        jsonsremoteVideo.Code = CODE.EnlargeStudentDeskVideo;
                        jsonsremoteVideo.Nickname = _localUser.Nickname;
                        jsonsremoteVideo.RemoteAnyChatId = _activeStudentUser.AnyChatId;
                        ZalreVia.SendTextMessageToAll(jsonsremoteVideo.GetJson());
                    }
                    return;
                }
            }
            else
            {
                SourceVideoState sourceVideoState = GetSourceVideoState();
                SwitchLocation(lbRemoteDesk, pnlRemoteDesk);
                RecoveryStudentPriorState(CODE.EnlargeTeacherDeskVideo);
                RefreshVideoPos(sourceVideoState);
                // A synchronized student with control records the shared operation and broadcasts
                // it to all.
                if (_userState.IsSynchronous)
                {
                    _userState.SynchronousOperator = CODE.EnlargeTeacherDeskVideo;
                    JSONPacket jsonpacket = new JSONPacket();
                    jsonpacket.Code = CODE.EnlargeTeacherDeskVideo;
                    jsonpacket.Nickname = _localUser.Nickname;
                    ZalreVia.SendTextMessageToAll(jsonpacket.GetJson());
                }
                else
                {
                    _userState.OwnOperator = CODE.EnlargeTeacherDeskVideo;
                    // An unsynchronized student sends a SwitchBitRate request only to the teacher
                    // for the teacher desk video, with HeightBitRate set to true and the student's
                    // own id as RemoteAnyChatId.
                    JSONBitRate jsonBitRate = new JSONBitRate();
                    jsonBitRate.RemoteAnyChatId = _localUser.AnyChatId;
                    jsonBitRate.Code = CODE.SwitchBitRate;
                    jsonBitRate.VideoType = VideoType.TeacherDesk;
                    jsonBitRate.HeightBitRate = true;
                    jsonBitRate.Nickname = _localUser.Nickname;
                    ZalreVia.SendTextMessage(_teacherAndStudentUser.Teacher.AnyChatId, jsonBitRate.GetJson());
                }
            }
        }
    }
}
