/*
 * Runs the classroom form's main display area. It pages courseware images, pushes the current page
 * onto the whiteboard, enlarges a video, whiteboard or PPT panel on double-click, turns action
 * sync on and off, saves screenshots, hands control over or takes it back, and updates the class
 * clock. Every handler reads and writes the shared _userState, which holds control rights
 * (CanControl, CanResponse), the sync flag, the synchronous and own operator codes, and the two
 * courseware page indexes. The enlarge handlers share one order: guard checks,
 * GetSourceVideoState, SwitchLocation, the teacher or student Recovery*PriorState,
 * RefreshVideoPos, recording the operator code, and finally a JSON packet. A controller sends that
 * packet to everyone through ZalreVia.SendTextMessageToAll, while a non-controller sends it only
 * to the teacher.
 */
using System;
using System.IO;
using System.Web;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Timers;

using Microsoft.Win32;
using Newtonsoft.Json;

using LanriLor.Model;
using LanriLor.Utility;
using LanriLor.Properties;
using ESBasic;

namespace LanriLor.UI.Common
{
    public partial class FrmClassroom : Form
    {
        #region Button Event
        /// <summary>
        /// 上翻图片事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPriorImage_Click(object sender, EventArgs e)
        {
            // A visitor gets no paging at all; the check runs before any state is touched.
            if (IsVisitorOperator()) return;
            // Any exception from the steps below, such as an image file that cannot be loaded, is
            // discarded, so the click handler never raises to the form.
            try
            {
                // A controller moves the shared synchronous page and then announces it. A
                // non-controller can only move its own page, and only while not following sync.
                if (_userState.CanControl)//控制者
                {
                    // The index is decremented without a bounds check. The lower bound is kept
                    // only because the prior button is hidden once the index reaches 0, so going
                    // from 1 to 0 hides it.
                    _userState.SynchronousCoursewareImageIndex--;
                    // After stepping back there is always a later page, so the next button is
                    // shown unconditionally.
                    btnNextPPT.Visible = true;
                    if (_userState.SynchronousCoursewareImageIndex == 0)
                    {
                        btnPriorPPT.Visible = false;
                    }
                    pnlPPT.BackgroundImage = Image.FromFile(_userState.SynchronousCoursewareImage.ImageFilePathList[_userState.SynchronousCoursewareImageIndex]);
                    // The page is announced only after the new index is set and displayed, so the
                    // data sent matches what the controller now sees.
                    SendCoursewareImageData();
                }
                else//自由者
                {
                    // While synchronous, a non-controller's click does nothing, because the shown
                    // page follows the controller.
                    if (!_userState.IsSynchronous) //切换后操作
                    {
                        // Free browsing uses OwnCoursewareImageIndex, kept separate from the
                        // synchronous index so that local paging never changes what the class is
                        // following.
                        _userState.OwnCoursewareImageIndex--;
                        btnNextPPT.Visible = true;
                        if (_userState.OwnCoursewareImageIndex == 0)
                        {
                            btnPriorPPT.Visible = false;
                        }
                        pnlPPT.BackgroundImage = Image.FromFile(_userState.OwnCoursewareImage.ImageFilePathList[_userState.OwnCoursewareImageIndex]);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// 下翻图片事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNextImage_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator()) return;
            try
            {
                if (_userState.CanControl)//控制者
                {
                    _userState.SynchronousCoursewareImageIndex++;
                    btnPriorPPT.Visible = true;
                    // The next button hides on the last page. With PageCount 5, stepping from 3 to
                    // 4 makes the index equal 4 (PageCount - 1), so the button disappears.
                    if (_userState.SynchronousCoursewareImageIndex == _userState.SynchronousCoursewareImage.PageCount - 1)
                    {
                        btnNextPPT.Visible = false;
                    }
                    pnlPPT.BackgroundImage = Image.FromFile(_userState.SynchronousCoursewareImage.ImageFilePathList[_userState.SynchronousCoursewareImageIndex]);
                    SendCoursewareImageData();
                }
                else //自由者
                {
                    if (!_userState.IsSynchronous) //切换后操作
                    {
                        _userState.OwnCoursewareImageIndex++;
                        btnPriorPPT.Visible = true;
                        if (_userState.OwnCoursewareImageIndex == _userState.OwnCoursewareImage.PageCount - 1)
                        {
                            btnNextPPT.Visible = false;
                        }
                        pnlPPT.BackgroundImage = Image.FromFile(_userState.OwnCoursewareImage.ImageFilePathList[_userState.OwnCoursewareImageIndex]);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// 图片推送到白板事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPushBoard_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator()) return;
            if (!_userState.CanControl) return;
            // The layout is switched to the whiteboard only when it is not already in front,
            // whether after an earlier push or an enlarge. Otherwise the page is simply inserted
            // into the board already shown.
            if (_userState.SynchronousOperator != CODE.PushCoursewareImageToWhiteBoard && _userState.SynchronousOperator != CODE.EnlargeWhiteBoard)
            {
                // The video state is captured before SwitchLocation changes the layout, so
                // RefreshVideoPos can reposition streams from the old arrangement.
                SourceVideoState sourceState = GetSourceVideoState();
                SwitchLocation(lbWhiteBoard, pnlWhiteBoard);
                whiteBoardConnector1.Visible = true;
                // The photograph button's visibility always follows the whiteboard connector.
                btnPhotograph.Visible = whiteBoardConnector1.Visible;
                if (_userState.Administrative)
                {
                    RecoveryTeacherPriorState();
                }
                else
                {
                    RecoveryStudentPriorState(CODE.PushCoursewareImageToWhiteBoard);
                }
                RefreshVideoPos(sourceState);
            }
            Point point = new Point();
            point.X = 0; point.Y = 0;
            Bitmap newBitmap = new Bitmap(pnlPPT.BackgroundImage);
            // The page is scaled to a fixed 1270x653 whatever its source size, then inserted at
            // the board's top-left origin.
            Image newImage = resizeImage(newBitmap, new Size(1270, 653));
            whiteBoardConnector1.InsertImage(newImage, point);
            // The operator is recorded as synchronous without checking IsSynchronous, because only
            // a controller gets past the guard above.
            _userState.SynchronousOperator = CODE.PushCoursewareImageToWhiteBoard;
            JSONPacket json = new JSONPacket();
            json.Code = CODE.PushCoursewareImageToWhiteBoard;
            json.Nickname = _localUser.Nickname;
            string strJson = json.GetJson();
            // The packet carries only the code and the sender's nickname; the image itself is not
            // sent.
            ZalreVia.SendTextMessageToAll(strJson);
        }

        /// <summary>
        /// Draws the source stretched to fill the requested size, so aspect ratio is not kept. The
        /// caller receives the new bitmap.
        /// </summary>
        private static Image resizeImage(Image imgToResize, Size size)
        {
            Bitmap b = new Bitmap(size.Width, size.Height);
            Graphics g = Graphics.FromImage((Image)b);
            //设置图像为高品质 
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            //设置InterpolationMode属性 
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            //指定高质量、低速度呈现 
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            // For example, a 1920x1080 source drawn into 1270x653 is scaled by about 0.661
            // horizontally and 0.605 vertically.
            g.DrawImage(imgToResize, 0, 0, size.Width, size.Height);
            g.Dispose();
            return (Image)b;
        }
        #endregion

        #region Panel Event
        /// <summary>
        /// 远程桌面学员头像双击放大事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pnlRemoteHead_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Patrol mode blocks this action with a message box that closes itself after 3000 ms.
            if (_isStartPatrol)
            {
                PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "巡场模式下不允许的操作！", "提示", 0, 0, 3000);
                return;
            }
            if (IsVisitorOperator()) return;
            // When CanResponse is false the double-click is ignored for both teacher and student.
            if (!_userState.CanResponse) return;
            if (_userState.Administrative)//教师操作
            {
                if (_activeStudentUser == null) return;
                Panel pnl = (Panel)sender;
                // On the teacher side the sender is either a thumbnail in the bottom head list,
                // whose Tag holds its RemoteUser, or the main remote-head panel of the active
                // student.
                if (pnl.Parent == pnlHeadList)
                {
                    // Only a controller may act on a thumbnail in the bottom list.
                    if (!_userState.CanControl) return;
                    RemoteUser remoteUser = (RemoteUser)pnl.Tag;
                    DoubleClickBottomHeadVideo(remoteUser);
                }
                else
                {
                    if (!_activeStudentUser.HeadCamerasAvailable) return;
                    // If IsEnquireStete returns true, the handler stops without enlarging.
                    if (IsEnquireStete(_pnlRemoteHead, lbRemoteHead, _activeStudentUser, VideoType.StudentHead)) return;
                    // A non-controller following sync cannot enlarge; in free mode it enlarges
                    // locally without broadcasting.
                    if (!_userState.CanControl && _userState.IsSynchronous) return;
                    EnlargeStudentHeadVideo();
                    if (_userState.CanControl)
                    {
                        // The packet includes RemoteAnyChatId, which tells receivers whose head
                        // video was enlarged.
                        JSONSRemoteVideo json = new JSONSRemoteVideo();
                        json.Code = CODE.EnlargeStudentHeadVideo;
                        json.Nickname = _localUser.Nickname;
                        json.RemoteAnyChatId = _activeStudentUser.AnyChatId;
                        ZalreVia.SendTextMessageToAll(json.GetJson());
                    }
                }
            }
            else//学生操作
            {
                // A student does nothing when StudentVideoType is already StudentHead or when the
                // teacher's head camera is unavailable.
                if (_teacherAndStudentUser.StudentVideoType == VideoType.StudentHead) return;
                if (!_teacherAndStudentUser.Teacher.HeadCamerasAvailable) return;
                if (IsEnquireStete(_pnlRemoteHead, lbRemoteHead, _teacherAndStudentUser.Teacher, VideoType.TeacherHead)) return;
                SourceVideoState sourceState = GetSourceVideoState();
                SwitchLocation(lbRemoteHead, _pnlRemoteHead);
                RecoveryStudentPriorState(CODE.EnlargeTeacherHeadVideo);
                RefreshVideoPos(sourceState);
                // A controller records the synchronous operator and broadcasts. Otherwise only
                // OwnOperator changes and the packet goes to the teacher alone.
                if (_userState.CanControl)
                {
                    _userState.SynchronousOperator = CODE.EnlargeTeacherHeadVideo;
                    JSONPacket json = new JSONPacket();
                    json.Code = CODE.EnlargeTeacherHeadVideo;
                    json.Nickname = _localUser.Nickname;
                    ZalreVia.SendTextMessageToAll(json.GetJson());
                }
                else
                {
                    _userState.OwnOperator = CODE.EnlargeTeacherHeadVideo;
                    JSONPacket json = new JSONPacket();
                    json.Code = CODE.EnlargeTeacherHeadVideo;
                    json.Nickname = _localUser.Nickname;
                    ZalreVia.SendTextMessage(_teacherAndStudentUser.Teacher.AnyChatId, json.GetJson());
                }
            }
            // Both operator labels are null-checked, and they are hidden only when both exist.
            if (_lbOpereatorNo == null) return;
            if (_lbOpereatorYes == null) return;
            _lbOpereatorYes.Visible = false; _lbOpereatorNo.Visible = false;
        }
        #endregion

        #region Other Event
        /// <summary>
        /// 设置及取消动作同步
        /// </summary>
        private void SetSynchronous()
        {
            // PPT operation is switched off before the view is changed to match the synchronous
            // state.
            if (_userState.CanPPT)
            {
                SetPPTOperator(false);
            }
            // If the local view already shows the synchronous operator, no layout moves. Only the
            // PPT page is reloaded, and only when the image set or page index differs.
            if (_userState.SynchronousOperator == _userState.OwnOperator)
            {
                if (_userState.CanPPT)
                {
                    if (_userState.SynchronousOperator == CODE.EnlargeCoursewareImage)
                    {
                        // The courseware images are compared by reference, so an equal but
                        // separate object also causes a reload.
                        if (_userState.SynchronousCoursewareImage != _userState.OwnCoursewareImage || _userState.SynchronousCoursewareImageIndex != _userState.OwnCoursewareImageIndex)
                        {
                            pnlPPT.BackgroundImage = Image.FromFile(_userState.SynchronousCoursewareImage.ImageFilePathList[_userState.SynchronousCoursewareImageIndex]);
                        }
                    }
                }
            }
            else
            {
                // Otherwise the layout is rearranged to match the synchronous operator. On the
                // teacher side, teacher video codes map to the local panels and student codes to
                // the remote panels.
                if (_userState.Administrative)
                {
                    SourceVideoState sourceState = GetSourceVideoState();
                    // A code not listed in the switch leaves the layout as it is, but
                    // RefreshVideoPos still runs with the captured state.
                    switch (_userState.SynchronousOperator)
                    {
                        case CODE.EnlargeTeacherHeadVideo: SwitchLocation(lbLocalHead, pnlLocalHead); break;
                        case CODE.EnlargeTeacherDeskVideo: SwitchLocation(lbLocalDesk, pnlLocalDesk); break;
                        case CODE.EnlargeStudentHeadVideo: SwitchLocation(lbRemoteHead, _pnlRemoteHead); break;
                        case CODE.EnlargeStudentDeskVideo: SwitchLocation(lbRemoteDesk, pnlRemoteDesk); break;
                        case CODE.EnlargeWhiteBoard:
                            SwitchLocation(lbWhiteBoard, pnlWhiteBoard);
                            whiteBoardConnector1.Visible = true;
                            btnPhotograph.Visible = whiteBoardConnector1.Visible;
                            break;
                        case CODE.EnlargeCoursewareImage:
                            SwitchLocation(lbPPT, pnlPPT);
                            if (_userState.CanPPT)
                            {
                                // The PPT page and its buttons are set up only when CanPPT is
                                // true; otherwise just the panel is moved.
                                SetPPTButtonLocation(true);
                                pnlPPT.BackgroundImage = Image.FromFile(_userState.SynchronousCoursewareImage.ImageFilePathList[_userState.SynchronousCoursewareImageIndex]);
                            }
                            break;
                    }
                    RefreshVideoPos(sourceState);
                }
                else
                {
                    // On the student side the synchronous PPT page is loaded before the switch,
                    // whatever the operator. Teacher codes map to the remote panels and Own codes
                    // to the local ones.
                    SourceVideoState sourceState = GetSourceVideoState();
                    if (_userState.SynchronousCoursewareImage != _userState.OwnCoursewareImage || _userState.SynchronousCoursewareImageIndex != _userState.OwnCoursewareImageIndex)
                    {
                        pnlPPT.BackgroundImage = Image.FromFile(_userState.SynchronousCoursewareImage.ImageFilePathList[_userState.SynchronousCoursewareImageIndex]);
                    }
                    switch (_userState.SynchronousOperator)
                    {
                        case CODE.EnlargeTeacherHeadVideo: SwitchLocation(lbRemoteHead, _pnlRemoteHead); break;
                        case CODE.EnlargeTeacherDeskVideo: SwitchLocation(lbRemoteDesk, pnlRemoteDesk); break;
                        case CODE.EnlargeOwnHeadVideo: SwitchLocation(lbLocalHead, pnlLocalHead); break;
                        case CODE.EnlargeOwnDeskVideo: SwitchLocation(lbLocalDesk, pnlLocalDesk); break;
                        case CODE.EnlargeStudentHeadVideo: SwitchLocation(lbRemoteHead, _pnlRemoteHead); break;
                        case CODE.EnlargeStudentDeskVideo: SwitchLocation(lbRemoteHead, _pnlRemoteHead); break;
                        case CODE.EnlargeWhiteBoard:
                            SwitchLocation(lbWhiteBoard, pnlWhiteBoard);
                            whiteBoardConnector1.Visible = true;
                            btnPhotograph.Visible = whiteBoardConnector1.Visible;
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
                    RefreshVideoPos(sourceState);
                }
            }
            // The sync flag and the two button icons are updated only after the view has been
            // brought into line.
            _userState.IsSynchronous = true;
            btnSynchronous.BackgroundImage = Resources.Video_Synchronization;
            btnNotSynchronous.BackgroundImage = Resources.Video_NotSynchronization;
        }
        private void CancelSynchronous()
        {
            // Leaving sync copies the synchronous operator and page into the own state, so free
            // mode starts from exactly what was on screen.
            _userState.OwnOperator = _userState.SynchronousOperator;
            if (_userState.CanPPT)
            {
                _userState.OwnCoursewareImage = _userState.SynchronousCoursewareImage;
                _userState.OwnCoursewareImageIndex = _userState.SynchronousCoursewareImageIndex;
                // Own PPT paging is enabled only after the own index has been set from the
                // synchronous one.
                SetPPTOperator(true);
            }
            // Afterwards the paging and double-click handlers take their non-synchronous branches.
            _userState.IsSynchronous = false;
            btnSynchronous.BackgroundImage = Resources.Video_NotSynchronization;
            btnNotSynchronous.BackgroundImage = Resources.Video_Synchronization;
        }

        /// <summary>
        /// Captures the whiteboard at the main panel's size, or at pnlLocalDesk's size when no main
        /// panel is set. It returns null when the connector returns none, a placeholder resource
        /// when the capture is blank, and otherwise the capture itself.
        /// </summary>
        private Bitmap GetWhiteBoardImage()
        {
            Rectangle cRect = new Rectangle(); 
            Point cLocation = new Point(0, 0); Size cSize;
            if (_userState.MainPanel == null) cSize = new Size(pnlLocalDesk.Width, pnlLocalDesk.Height);
            else cSize = new Size(_userState.MainPanel.Width, _userState.MainPanel.Height);
            cRect.Location = cLocation; cRect.Size = cSize;
            Bitmap cBitmap = whiteBoardConnector1.GetCurrentImage(cRect);
            if (cBitmap == null) return null;
            // The scan runs column by column and stops at the first pixel that is not opaque
            // white. A blank 800x600 capture costs 480000 GetPixel calls before the placeholder is
            // returned.
            for (int i = 0; i < cBitmap.Width; i++)
            {
                for (int q = 0; q < cBitmap.Height; q++)
                {            //判断指定点颜色
                    Color currentColor = cBitmap.GetPixel(i, q);
                    // Any pixel with alpha below 255 also counts as content.
                    if (currentColor.A != 255 || currentColor.R != 255 || currentColor.G != 255 || currentColor.B != 255)
                    {
                        return cBitmap;
                    }
                }
            }
            return Properties.Resources.Video_NotWhiteBoard;
        }

        private void RecordCallBack(int userId, string fileName, int param, bool recordType, int userValue)
        {
            MessageBox.Show(fileName);
        }

         
        /// <summary>
        /// Inserts the double-clicked thumbnail's background into the whiteboard at the origin. It
        /// also shows that image as pnlWhiteBoard's background only when the whiteboard is not the
        /// main panel.
        /// </summary>
        private void ImageMouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (IsVisitorOperator()) return;
            PictureBox pic = (PictureBox)sender;
            Point point = new Point();
            point.X = 0; point.Y = 0;
            whiteBoardConnector1.InsertImage(pic.BackgroundImage, point);
            if (_userState.MainPanel != pnlWhiteBoard)
            {
                pnlWhiteBoard.BackgroundImage = pic.BackgroundImage;
            }
        }

        /// <summary>
        /// //Bitmap位图类，缓冲区数据类
        /// 获取当前屏幕截图
        /// </summary>
        /// <returns></returns>
        private Bitmap CopyFromScreen()
        {
            Bitmap cBitmap;
            // When the whiteboard is in front its content is taken from the connector at the
            // connector's size. Any other main panel is copied from the screen pixels where it
            // sits, so anything drawn over it on screen is captured too.
            if (_userState.MainPanel == pnlWhiteBoard)
            {
                Rectangle cRect = new Rectangle();
                Point cLocation = new Point(0, 0);
                cRect.Location = cLocation;
                cRect.Size = whiteBoardConnector1.Size;
                cBitmap = whiteBoardConnector1.GetCurrentImage(cRect);
            }
            else
            {
                // This branch reads _userState.MainPanel's size without a null check.
                cBitmap = new Bitmap(_userState.MainPanel.Width, _userState.MainPanel.Height);
                Graphics cGraphics = Graphics.FromImage(cBitmap);//创建图形对象
                cGraphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                cGraphics.CopyFromScreen(_userState.MainPanel.PointToScreen(Point.Empty), Point.Empty, _userState.MainPanel.Size);//复制当前屏幕内容
            }
            return cBitmap;
        }

        /// <summary>
        /// 主屏截图
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnVideoCut_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator()) return;
            Bitmap bitmap = CopyFromScreen();
            string fileName = null;
            // The base folder is the folder dialog's SelectedPath. A subfolder is chosen by the
            // main panel: PublicImage for whiteboard or PPT, LocalImage for the local videos, and
            // a per-person folder otherwise.
            string filePath = folderBrowserDialog.SelectedPath;
            try
            {
                if (_userState.MainPanel == pnlWhiteBoard || _userState.MainPanel == pnlPPT)
                {
                    filePath += "\\PublicImage";
                    if (!Directory.Exists(filePath))
                    {
                        Directory.CreateDirectory(filePath);
                    }
                }
                else if (_userState.MainPanel == pnlLocalDesk || _userState.MainPanel == pnlLocalHead)
                {
                    filePath += ("\\LocalImage");
                    if (!Directory.Exists(filePath))
                    {
                        Directory.CreateDirectory(filePath);
                    }
                }
                else
                {
                    // For remote panels, a teacher saves under the active student's nickname and a
                    // student under the teacher's nickname.
                    if (_userState.Administrative)
                    {
                        filePath += "\\学生_" + _activeStudentUser.Nickname;
                    }
                    else
                    {
                        filePath += "\\老师_" + _teacherAndStudentUser.Teacher.Nickname;
                    }
                    if (!Directory.Exists(filePath))
                    {
                        Directory.CreateDirectory(filePath);
                    }
                }

            }
            catch (Exception ex)
            {
                // A failure to create the folder is reported and the screenshot is not saved.
                MessageBox.Show("Error:" + ex.Message);
                return;
            }
            // The file name is the current time in yyyy-MM-dd-HHmmssfff form, so two shots in the
            // same millisecond get the same name.
            fileName = filePath + "\\" + DateTime.Now.ToString("yyyy-MM-dd-HHmmssfff") + ".png";
            // Existence is checked before File.Create, which replaces an existing file.
            bool isExistFile = File.Exists(fileName);
            using (FileStream stream = File.Create(fileName)) bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            // saveKind is 1 when the file is new and 2 when a screenshot of the same millisecond
            // name already existed; the case below decides whether the browse strip gains a new
            // entry or only refreshes the matching thumbnail.
            int saveKind = isExistFile ? 2 : 1;
            // The browse strip is opened first, so its picture boxes exist before they are updated
            // below.
            btnImageBrowse_Click(btnImageBrowse, null);
            switch (saveKind)
            {
                case 0:
                    GetBrowseImageList(folderBrowserDialog.SelectedPath);
                    break;
                case 1:
                    // A new file goes to the front of the path list, and the strip view is reset
                    // to start at index 0.
                    _userState.BrowseImageList.Insert(0, fileName);
                    _userState.BrowseImageIndex = 0;
                    // If fewer than DISPLAYIMAGE boxes are showing, a spare box is taken from the
                    // _recovery pool and put first, and every box is re-laid at INTERVAL * i.
                    if (_browseImageList.Count < DISPLAYIMAGE)
                    {
                        PictureBox pl = _recovery.BrowseImageList[0];
                        pl.Visible = true;
                        _recovery.BrowseImageList.Remove(pl);
                        _browseImageList.Insert(0, pl);
                        for (int i = 0; i < _browseImageList.Count; i++)
                        {
                            _browseImageList[i].Left = INTERVAL * i;
                        }
                        pl.BackgroundImage = GetImageFile(fileName);
                        pl.BackgroundImage.Tag = fileName;
                    }
                    else
                    {
                        // If the strip is full, each box is reloaded from the path list's first
                        // Count entries, which shifts every thumbnail one place right.
                        for (int i = 0; i < _browseImageList.Count; i++)
                        {
                            _browseImageList[i].BackgroundImage = GetImageFile(_userState.BrowseImageList[i]);
                            _browseImageList[i].BackgroundImage.Tag = _userState.BrowseImageList[i];
                        }
                    }
                    // With the view at index 0 there is nothing earlier, so both prior buttons
                    // hide. The right-side buttons appear only when there are more paths than
                    // DISPLAYIMAGE.
                    btnPriorOneImage.Visible = false;
                    btnPriorBatchImage.Visible = false;
                    if (_userState.BrowseImageList.Count > DISPLAYIMAGE) SetImageButtonCanVisible(ButtonLocation.Right);
                    break;
                case 2:
                    // A case-insensitive match is searched only within the visible window starting
                    // at BrowseImageIndex, and only the matching box is reloaded.
                    string fileName_L = fileName.ToLower();
                    for (int i = 0; i < _browseImageList.Count; i++)
                    {
                        if (_userState.BrowseImageList[_userState.BrowseImageIndex + i].ToLower() == fileName_L)
                        {
                            _browseImageList[i].BackgroundImage = GetImageFile(fileName_L);
                            _browseImageList[i].BackgroundImage.Tag = fileName_L;
                            break;
                        }
                    }
                    break;
            }
            checkSelected();
        }
        /// <summary>
        /// 交出/回收控制权操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbHandOverControl_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator()) return;
            JSONPacket json = new JSONPacket();
            pnlControl.Visible = false;
            // The button's text serves as the control state: one text takes control back and the
            // other hands it over. A text matching neither still sends a packet, with Code left
            // unset.
            if (btnControl.Text == "回收控制权")
            {
                // Taking control back also ends any view of the student desk, resets the sync
                // icons, and clears the active student's operator flag and label before GetControl
                // is sent.
                SetControl(false);
                if (_userState.IsSeeStudentDesk)//见彼端桌面按钮显示则改变其状态
                {
                    CancelSeeStudentDesk();
                }
                btnSynchronous.BackgroundImage = Resources.Video_Synchronization;
                btnNotSynchronous.BackgroundImage = Resources.Video_NotSynchronization;
                btnControl.Text = "交出控制权";
                lbControl.Text = "回收控制权";
                _activeStudentUser.IsOperator = false;
                _activeStudentUser.Operator.Text = string.Empty;
                json.Code = CODE.GetControl;

            }
            else if (btnControl.Text == "交出控制权")
            {
                // Handing control over calls SetControl(true), swaps both texts and sends
                // CancelControl.
                SetControl(true);
                btnControl.Text = "回收控制权";
                lbControl.Text = "交出控制权";
                json.Code = CODE.CancelControl;
            }
            json.Nickname = _localUser.Nickname;
            // Only the active student receives the control packet.
            ZalreVia.SendTextMessage(_activeStudentUser.AnyChatId, json.GetJson());
        }

        private void lbRecoveryControl_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 计时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer_Tick(object sender, EventArgs e)
        {
            // Only the Hours component is shown, so after a full day it starts again from 0. For
            // example, 25 h 3 min elapsed displays as 1 时 3 分.
            TimeSpan dateDiff = DateTime.Now - _userState.EnterTime;
            lbTime.Text =string.Format("{0} 时 {1} 分 {2} 秒",dateDiff.Hours.ToString(), dateDiff.Minutes.ToString(), dateDiff.Seconds.ToString());
            // DisplayApply flips on every tick, so the raise-hand and operator markers below are
            // visible on every other tick, which makes them blink.
            _userState.DisplayApply = !_userState.DisplayApply;
            // The whiteboard preview is refreshed each tick until one capture returns non-null;
            // setting WhiteBoardImage stops further captures.
            if (!_userState.WhiteBoardImage)
            {
                Bitmap bitmap = GetWhiteBoardImage();
                if (bitmap != null)
                {
                    pnlWhiteBoard.BackgroundImage = bitmap;
                    _userState.WhiteBoardImage = true;
                }
            }
            if (_userState.Administrative)
            {
                foreach (RemoteUser remoteUser in _displayRemoteUserList)
                {
                    if (remoteUser.IsRaiseHands)
                    {
                        remoteUser.RaiseHands.Visible = _userState.DisplayApply;
                    }
                    if (remoteUser.IsOperator)
                    {
                        remoteUser.Operator.Visible = _userState.DisplayApply;
                    }
                }
            }
        }

        /// <summary>
        /// Each student with a raised hand has it cleared locally and is sent a CancelRaiseHands
        /// packet individually.
        /// </summary>
        private void btnCancelRaiseHands_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator()) return;
            JSONPacket json;
            foreach (RemoteUser remoteUser in _displayRemoteUserList)
            {
                if (remoteUser.IsRaiseHands)
                {
                    remoteUser.RaiseHands.Visible = false;
                    remoteUser.RaiseHands.Text = string.Empty;
                    remoteUser.IsRaiseHands = false;
                    json = new JSONPacket();
                    json.Code = CODE.CancelRaiseHands;
                    json.Nickname = _localUser.Nickname;
                    ZalreVia.SendTextMessage(remoteUser.AnyChatId, json.GetJson());
                }
            }
        }

        /// <summary>
        /// PPT双击放大事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pnlPPT_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (_isStartPatrol)
            {
                PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "巡场模式下不允许的操作！", "提示", 0, 0, 3000);
                return;
            }
            if (IsVisitorOperator()) return;
            if (!_userState.CanResponse) return;
            // This IsEnquireStete overload takes a bool instead of a user and video type; a true
            // result ends the handler.
            if (IsEnquireStete(pnlPPT, lbPPT, true)) return;
            if (!_userState.CanControl && _userState.IsSynchronous) return;
            // A non-null CoursewareVideoList turns on CanPPT even when no courseware images are
            // loaded.
            if (_userState.CoursewareVideoList != null) _userState.CanPPT = true;
            if (!_userState.CanPPT)
            {
                // A null image list is reported as a download still in progress. A loaded list
                // with no PPT gives the teacher a prompt to upload and the student a plain notice.
                if (_userState.CoursewareImageList == null)
                {
                    PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "PPT 尚未完成下载，请等候！", "提示", 0, 0, 3000);
                }
                else
                {
                    if (_userState.Administrative)
                        PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "当前没有 PPT 可用，请上传！", "提示", 0, 0, 3000);
                    else
                        PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "当前没有 PPT 可用！", "提示", 0, 0, 3000);
                }
                return;
            }
            SourceVideoState sourceState = GetSourceVideoState();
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
            RefreshVideoPos(sourceState);
            // While a video is playing on the teacher side, the operator code stored is PlayVideo
            // rather than EnlargeCoursewareImage. The broadcast below still sends
            // EnlargeCoursewareImage.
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
            if (_userState.CanControl)//控制者
            {
                JSONPacket json = new JSONPacket();
                json.Code = CODE.EnlargeCoursewareImage;
                json.Nickname = _localUser.Nickname;
                ZalreVia.SendTextMessageToAll(json.GetJson());
            }
        }

        /// <summary>
        /// 白板双击放大事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pnlWhiteBoard_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (_isStartPatrol)
            {
                PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "巡场模式下不允许的操作！", "提示", 0, 0, 3000);
                return;
            }
            if (IsVisitorOperator()) return;
            if (!_userState.CanResponse) return;
            if (IsEnquireStete(pnlWhiteBoard, lbWhiteBoard, false)) return;
            if (!_userState.CanControl && _userState.IsSynchronous) return;
            SourceVideoState sourceState = GetSourceVideoState();
            SwitchLocation(lbWhiteBoard, pnlWhiteBoard);
            whiteBoardConnector1.Visible = true;
            btnPhotograph.Visible = whiteBoardConnector1.Visible;
            if (_userState.Administrative)
            {
                RecoveryTeacherPriorState();
            }
            else
            {
                RecoveryStudentPriorState(CODE.EnlargeWhiteBoard);
            }
            RefreshVideoPos(sourceState);
            if (_userState.IsSynchronous)
            {
                _userState.SynchronousOperator = CODE.EnlargeWhiteBoard;
            }
            else
            {
                _userState.OwnOperator = CODE.EnlargeWhiteBoard;
            }
            // A non-controller changes its layout and operator code locally and sends nothing.
            if (!_userState.CanControl) return;//非控制者
            JSONPacket json = new JSONPacket();
            json.Code = CODE.EnlargeWhiteBoard;
            json.Nickname = _localUser.Nickname;
            ZalreVia.SendTextMessageToAll(json.GetJson());
        }

        private void pnlRemoteDesk_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (IsVisitorOperator()) return;
            if (!_userState.CanResponse) return;
            if (_userState.Administrative)
            {
                if (_activeStudentUser == null) return;
                if (IsEnquireStete(pnlRemoteDesk, lbRemoteDesk, _activeStudentUser, VideoType.StudentDesk)) return;
            }
            else if (IsEnquireStete(pnlRemoteDesk, lbRemoteDesk, _teacherAndStudentUser.Teacher, VideoType.TeacherDesk)) return;
            if (!_userState.CanControl && _userState.IsSynchronous) return;
            if (_userState.Administrative)//教师操作
            {
                // The desk camera check comes after the sync check, so a non-controller following
                // sync returns before it.
                if (!_activeStudentUser.DeskCamerasAvailable) return;
                EnlargeStudentDeskVideo();
                if (_userState.CanControl)//控制者
                {
                    JSONSRemoteVideo json = new JSONSRemoteVideo();
                    json.Code = CODE.EnlargeStudentDeskVideo;
                    json.Nickname = _localUser.Nickname;
                    json.RemoteAnyChatId = _activeStudentUser.AnyChatId;
                    ZalreVia.SendTextMessageToAll(json.GetJson());
                }
            }
            else//学生操作
            {
                SourceVideoState sourceState = GetSourceVideoState();
                SwitchLocation(lbRemoteDesk, pnlRemoteDesk);
                RecoveryStudentPriorState(CODE.EnlargeTeacherDeskVideo);
                RefreshVideoPos(sourceState);
                // A synchronous student records the synchronous operator and broadcasts. In free
                // mode the student instead asks the teacher for a SwitchBitRate with HeightBitRate
                // set for TeacherDesk, naming the local user as RemoteAnyChatId.
                if (_userState.IsSynchronous)
                {
                    _userState.SynchronousOperator = CODE.EnlargeTeacherDeskVideo;
                    JSONPacket json = new JSONPacket();
                    json.Code = CODE.EnlargeTeacherDeskVideo;
                    json.Nickname = _localUser.Nickname;
                    ZalreVia.SendTextMessageToAll(json.GetJson());
                }
                else
                {
                    _userState.OwnOperator = CODE.EnlargeTeacherDeskVideo;
                    JSONBitRate json = new JSONBitRate();
                    json.RemoteAnyChatId = _localUser.AnyChatId;
                    json.Code = CODE.SwitchBitRate;
                    json.VideoType = VideoType.TeacherDesk;
                    json.HeightBitRate = true;
                    json.Nickname = _localUser.Nickname;
                    ZalreVia.SendTextMessage(_teacherAndStudentUser.Teacher.AnyChatId, json.GetJson());
                }
            }
        }
        #endregion

        #region Other Method
        private void HideFormControl()
        {
            // A new dictionary is created on each call, recording the current visibility of six
            // buttons before they are hidden so that state can be restored later.
            _formControlVisibleList = new Dictionary<Control, bool>();
            _formControlVisibleList.Add(btnSynchronous, btnSynchronous.Visible);
            _formControlVisibleList.Add(btnNotSynchronous, btnNotSynchronous.Visible);
            _formControlVisibleList.Add(btnControl, btnControl.Visible);
            _formControlVisibleList.Add(btnPhotograph, btnPhotograph.Visible);
            _formControlVisibleList.Add(btnClassIsOver, btnClassIsOver.Visible);
            _formControlVisibleList.Add(btnChooseVideoQuality, btnChooseVideoQuality.Visible);
            
            pbTime.Visible = false; lbTime.Visible = false;
            pbTeacherCourse.Visible = false; lbCourseName.Visible = false;
            lbLocalName.Visible = false;
            pbUser.Visible = false; lbTeacherName.Visible = false;
            pbEye.Visible = false; lbVisitorCount.Visible = false;
            pbEnlarge.Visible = false;
            btnSynchronous.Visible = false; btnNotSynchronous.Visible = false;
            btnControl.Visible = false; btnControlMane.Visible = false;
            btnPhotograph.Visible = false; btnscreencap.Visible = false;
            btnClassIsOver.Visible = false;
            pbLogo.Visible = false; btnMinimize.Visible = false;
            btnClose.Visible = false;
            btnChooseVideoQuality.Visible = false;
            lbWifi.Visible = false;
            btnAnswerModel.Visible = false;
            lbHelp.Visible = false;

            // The side and bottom panels are collapsed through their own toggle handlers with null
            // arguments. Each is called only while its panel is visible, because the handler
            // toggles it.
            if (pnlLeft.Visible) btnLeft_Click(null, null);
            if (pnlRight.Visible) btnRight_Click(null, null);
            if (pnlButtom.Visible) btnButtom_Click(null, null);
            HideControlPanel();
            label3.Visible = false;
        }
        #endregion
    }
}
