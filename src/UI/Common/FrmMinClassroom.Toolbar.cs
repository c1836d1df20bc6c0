/*
 * Handles the toolbar and panel events of the mini classroom form. A strip of BROWSE_COUNT picture
 * boxes pages through the image paths in _userState.BrowseImageList, starting at BrowseImageIndex.
 * Images marked in _delectPicList can be deleted from the chosen folder, and checkSelected
 * repaints the selection marks after each change. Other handlers hand back control, end the class,
 * drive the Screencap window, pick courseware and start video playback, and switch video quality
 * through a cancellable web request. Results go out as JSON packets through ZalreVia, and timer1
 * polls the configured cameras.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using LanriLor.Utility;
using LanriLor.Model;
using LanriLor.WebReference;
using LanriLor.AnyChat;
using System.Threading;
using System.Text;
using LanriLor.Properties;
using System.Runtime.InteropServices;
using GallaVex;
using Newtonsoft.Json;
using LanriLor;
using LanriLor.UI.Common;

namespace LanriLor.UI.Common
{
    /// <summary>
    /// 迷你教室
    /// </summary>
    public partial class FrmMinClassroom: Form
    {

        /// <summary>
        /// Visitors are stopped before the dialog opens. A cancelled dialog leaves the current
        /// strip and the pending deletions untouched.
        /// </summary>
        private void btnChooseFolder_Click(object sender, EventArgs e)
        {
              if (IsVisitorOperator())
            {
                 return; 
            }
              // The folder dialog's tree is rooted at the desktop, so browsing starts from there.
              folderBrowserDialog.RootFolder = Environment.SpecialFolder.DesktopDirectory;//根文件夹为桌面
              if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
              {
                  return;
              }
              // Pending deletions are full paths in the previous folder, so they are dropped
              // before a new folder is loaded.
              if (_delectPicList != null)
              {
                  _delectPicList.Clear();
              }
              // GetBrowseImageList reloads the strip from the chosen path. checkSelected then
              // clears every mark, because the deletion list is now empty.
              GetBrowseImageList(folderBrowserDialog.SelectedPath);
              checkSelected();
        }

        /// <summary>
        /// 向上一张课件浏览图片
        /// </summary>
        private void btnPriorOneImage_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            // Rotates the strip one step back. The box in slot 3 moves to the front and is
            // reloaded with the image at the new index. Precondition: BrowseImageIndex is above 0.
            // This holds because both prior buttons are hidden below once the index reaches 0.
            PictureBox beSelectPictureBox = _browseImageList[3];//选中取消框
            _browseImageList.Remove(beSelectPictureBox);
            _browseImageList.Insert(0, beSelectPictureBox);
            // The index is decremented before loading, so the front box gets the image just before
            // the old window. For example, index 3 becomes 2, and the moved box shows image 2.
            _userState.BrowseImageIndex--;
            // BackgroundImage.Tag carries the file path. checkSelected compares this path against
            // _delectPicList.
            beSelectPictureBox.BackgroundImage = GetImageFile(_userState.BrowseImageList[_userState.BrowseImageIndex]);
            beSelectPictureBox.BackgroundImage.Tag = _userState.BrowseImageList[_userState.BrowseImageIndex];

            // After the list is reordered, each box is laid out again at INTERVAL * i, so list
            // order and screen order stay the same.
            for (int i = 0; i < BROWSE_COUNT; i++)
            {
                _browseImageList[i].Left = INTERVAL * i;
            }
            // At index 0 there is nothing earlier, so both prior buttons are hidden. Otherwise
            // SetImageButtonCanVisible decides. The right-hand buttons are always re-evaluated,
            // because stepping back makes a later image available again.
            if (_userState.BrowseImageIndex == 0)
            {
                btnPriorOneImage.Visible = false;
                btnPriorBatchImage.Visible = false;
            }
            else
            {
                SetImageButtonCanVisible(ButtonLocation.Left);
            }
            SetImageButtonCanVisible(ButtonLocation.Right);
            checkSelected();
        }

        /// <summary>
        /// 向下一张课件浏览图片
        /// </summary>
        private void btnNextOneImage_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return; 
            }
            // This is the mirror of the prior step: the leftmost box moves to the end and loads
            // the image just past the window. Index + BROWSE_COUNT is the element after the four
            // visible ones; for example, with index 2 it loads image 6 while images 3 to 6 become
            // visible.
            PictureBox beSelectPictureBox = _browseImageList[0];//选中取消框
            _browseImageList.Remove(beSelectPictureBox);
            _browseImageList.Add(beSelectPictureBox);
            beSelectPictureBox.BackgroundImage = GetImageFile(_userState.BrowseImageList[_userState.BrowseImageIndex + BROWSE_COUNT]);
            beSelectPictureBox.BackgroundImage.Tag = _userState.BrowseImageList[_userState.BrowseImageIndex + BROWSE_COUNT];

            for (int i = 0; i < BROWSE_COUNT; i++)
            {
                _browseImageList[i].Left = INTERVAL * i;
            }

            // The increment happens only after loading, because the load above reads the old index
            // plus BROWSE_COUNT.
            _userState.BrowseImageIndex++;

            // The window ends at the last image when the index plus BROWSE_COUNT equals the list
            // count. For example, with 10 images and a window of 4, index 6 hides both next
            // buttons.
            if (_userState.BrowseImageIndex + BROWSE_COUNT == _userState.BrowseImageList.Count)
            {
                btnNextOneImage.Visible = false;
                btnNextBatchImage.Visible = false;
            }
            else
            {
                SetImageButtonCanVisible(ButtonLocation.Right);
            }
            SetImageButtonCanVisible(ButtonLocation.Left);
            checkSelected();
        }

        /// <summary>
        /// 向上一批浏览图片
        /// </summary>
        private void btnPriorBatchImage_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            // Moves back by a whole window and clamps at 0. With a window of 4, index 6 gives 2,
            // and index 2 gives -2, which is clamped to 0.
            int priorIndex = _userState.BrowseImageIndex - BROWSE_COUNT;
            if (priorIndex < 0)
            {
                priorIndex = 0;
            }

            // A batch move reloads every box in place instead of rotating them. Box i shows image
            // priorIndex + i.
            for (int i = 0; i < BROWSE_COUNT; i++)
            {
                _browseImageList[i].BackgroundImage = GetImageFile(_userState.BrowseImageList[i + priorIndex]);
                _browseImageList[i].BackgroundImage.Tag = _userState.BrowseImageList[i + priorIndex];
            }
            _userState.BrowseImageIndex = priorIndex;
            // The prior buttons are hidden only when the first image is reached. Otherwise they
            // keep their current visibility.
            if (priorIndex == 0)
            {
                btnPriorOneImage.Visible = false;
                btnPriorBatchImage.Visible = false;
            }
            SetImageButtonCanVisible(ButtonLocation.Right);
            checkSelected();
        }

        /// <summary>
        /// 向下一批浏览图片
        /// </summary>
        private void btnNextBatchImage_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return; 
            }
            // Moves forward by a whole window, clamped so the window ends on the last image. With
            // 10 images, a window of 4 and index 4, the next index is 8. Since 8 + 4 > 10, it
            // becomes 6, and images 6 to 9 are shown.
            int nextIndex = _userState.BrowseImageIndex + BROWSE_COUNT;
            if (nextIndex + BROWSE_COUNT > _userState.BrowseImageList.Count)
            {
                nextIndex = _userState.BrowseImageList.Count - BROWSE_COUNT;
            }

            for (int i = 0; i < BROWSE_COUNT; i++)
            {
                _browseImageList[i].BackgroundImage = GetImageFile(_userState.BrowseImageList[i + nextIndex]);
                _browseImageList[i].BackgroundImage.Tag = _userState.BrowseImageList[i + nextIndex];
            }
            _userState.BrowseImageIndex = nextIndex;
            SetImageButtonCanVisible(ButtonLocation.Left);
            // After the clamp, reaching the end hides both next buttons. In the example above, 6 +
            // 4 = 10.
            if (_userState.BrowseImageIndex + BROWSE_COUNT == _userState.BrowseImageList.Count)
            {
                btnNextOneImage.Visible = false;
                btnNextBatchImage.Visible = false;
            }
            checkSelected();
        }

        private void btnControl_Click(object sender, EventArgs e)
        {
            // Patrol mode blocks the control panel and shows a prompt instead. This check comes
            // before the visitor check.
            if (_isStartPatrol)
            { 
                PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "巡场模式下不允许的操作！", "提示",
                                                  0, 0, 3000);
                return;
            }
            if (IsVisitorOperator())
            {
                return;
            }
            // The panel is moved onto the form itself, so it is placed in form coordinates at
            // (765, 16). BringToFront draws it over the form's other children. A mouse down on the
            // form hides it again.
            pnlControl.Visible = true;
            pnlControl.Parent = this;
            pnlControl.Location = new Point(765, 16);
            pnlControl.BringToFront(); 
        }
        /// <summary>
        /// 聚焦后发生
        /// </summary>
        private void lbHandOverControl_MouseEnter(object sender, EventArgs e)
        {
            // The sender is cast to Label, so this handler fits any label. Wiring it to a control
            // of another type would throw.
            Label lb = (Label)sender;
            lb.Image = Resources.Video_ChangeControl2;
            lb.ForeColor = Color.White;
        }

        /// <summary>
        /// 离开后发生
        /// </summary>
        private void lbHandOverControl_MouseLeave(object sender, EventArgs e)
        {
            Label lb = (Label)sender;
            lb.Image = Resources.Video_ChangeControl1;
            lb.ForeColor = SystemColors.ControlText;
        }

        private void FrmClassroom_MouseDown(object sender, MouseEventArgs e)
        {
            pnlControl.Visible = false;
        }

        /// <summary>
        /// 放弃主讲
        /// </summary>
        private void CancelControl()
        {
            // SetControl(false) gives up control locally. The buttons are then reset to their
            // "apply for host" look, and btnPushBoard is hidden. Last, an AlreadyCancelControl
            // packet goes only to the teacher's AnyChat id.
            SetControl(false);

            btnSynchronous.BackgroundImage = Resources.Video_Synchronization;
            btnNotSynchronous.BackgroundImage = Resources.Video_NotSynchronization;

            btnApplyHost.ForeColor = Color.FromArgb(0, 160, 233);
            btnApplyHost.Image = Resources.Video_MiniOperator;

            btnApplyHost.Text = "申请主讲";
            btnPushBoard.Visible = false;
            JSONPacket packet = new JSONPacket();
            packet.Code = CODE.AlreadyCancelControl;
            packet.Nickname = _localUser.Nickname;
            ZalreVia.SendTextMessage(_teacherAndStudentUser.Teacher.AnyChatId, packet.GetJson());

        }

        private void btnHandOverControl_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return; 
            }
            CancelControl();
        }

        
        private void btnPriorPPT_MouseEnter(object sender, EventArgs e)
        {
            btnPriorPPT.BackgroundImage = Resources.Video_LeftShift2;
        }

        private void btnPriorPPT_MouseLeave(object sender, EventArgs e)
        { 
            btnPriorPPT.BackgroundImage = Resources.Video_LeftShift4;
        }

        private void btnNextPPT_MouseEnter(object sender, EventArgs e)
        { 
            btnNextPPT.BackgroundImage = Resources.Video_MoveRight2;
        }

        private void btnNextPPT_MouseLeave(object sender, EventArgs e)
        { 
            btnNextPPT.BackgroundImage = Resources.Video_MoveRight4;
        }
        private void btnMinimize_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }


        /// <summary>
        /// Runs on a background thread started by btnClassIsOver_Click. Any exception from the web
        /// service is caught and dropped, so the form closes on its own path whatever the call's
        /// result.
        /// </summary>
        private void EndLessons()
        {
                try
                {
                    WebReference.MyWebService webService = new WebReference.MyWebService();
                    webService.EndLessons(0, _teacherCourse.UserOnRoomId);
                }
                catch   {
                }
        }
        /// <summary>
        /// 创建老师下课请求方程
        /// </summary>
        private void ClassOver()
        {
            // Broadcasts ClassOver to everyone, then shuts down local work. This means the
            // screen-capture bar, its two timers, the Screencap window, timer1 and timer2.
            JSONPacket json = new JSONPacket();
            json.Code = CODE.ClassOver;
            json.Nickname = _localUser.Nickname;
            ZalreVia.SendTextMessageToAll(json.GetJson());

            plScreencap_bg.Visible = false;
            timerScreencap4Time.Enabled = false;
            timerScreencap4RedPoint.Enabled = false;

            if (_screencap != null)
            {
                _screencap.Close();
                _screencap.Dispose();
            }
            timer1.Enabled = false;
            timer2.Enabled = false;
            // Setting DialogResult to No before Close lets the code that showed this form tell a
            // class ending apart from other exits.
            this.DialogResult = DialogResult.No;
            this.Close();
        }

        /// <summary>
        /// 授课结束
        /// </summary>
        private void btnClassIsOver_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            MessageBoxButtons messbutton = MessageBoxButtons.OKCancel;
            DialogResult dr = MessageBox.Show("确定要下课吗?", "下课", messbutton);
            if (dr == DialogResult.OK)
            {
                // The EndLessons web call runs on its own thread, so the form can close without
                // waiting for it. isClassOver is set before ClassOver closes the form.
                Thread thread = new Thread(EndLessons);
                thread.Start();
                isClassOver = true;
                ClassOver();
            }
        }

        private void btnClosePrompt_Click(object sender, EventArgs e)
        {
            pnlLeaveUser.Visible = false;
        }

        private void btnscreencap_Click(object sender, EventArgs e)
        {
            // OPEN_FLAG false with a Screencap window present means it already exists; it is
            // restored and raised instead of creating a second one. Setting TopMost to true and
            // then false brings it to the front without leaving it pinned on top.
            if (PubUtility.OPEN_FLAG == false && _screencap != null)
            {
                _screencap.WindowState = FormWindowState.Normal;
                _screencap.TopMost = true;
                _screencap.TopMost = false;
                return;
            }
            PubUtility.OPEN_FLAG = false;
            if (IsVisitorOperator())
            {
                return;
            }
            // A new Screencap window is shown modeless. The reference is kept in _screencap, so
            // later clicks can restore it and the pause and stop labels can control it.
            _screencap = new Screencap();
            _screencap.Show();
        }

        /// <summary>
        /// 聚焦后发生
        /// </summary>
        private void btnPhotograph_MouseEnter(object sender, EventArgs e)
        {
            btnPhotograph.BackgroundImage = Resources.Video_Photograph1;
        }
        /// <summary>
        /// 离开后发生
        /// </summary>
        private void btnPhotograph_MouseLeave(object sender, EventArgs e)
        {
            btnPhotograph.BackgroundImage = Resources.Video_Photograph2;
        }
        /// <summary>
        /// 聚焦后发生
        /// </summary>
        private void btnscreencap_MouseEnter(object sender, EventArgs e)
        {
            btnscreencap.BackgroundImage = Resources.Video_screencap1;
        }

        /// <summary>
        /// 离开后发生
        /// </summary>
        private void btnscreencap_MouseLeave(object sender, EventArgs e)
        {
            btnscreencap.BackgroundImage = Resources.Video_screencap2;
        }
        /// <summary>
        /// 聚焦后发生
        /// </summary>
        private void btnControl_MouseEnter(object sender, EventArgs e)
        {
            btnControl.BackgroundImage = Resources.Video_Control2;
            btnControl.ForeColor = Color.FromArgb(99, 185, 224);
        }

        /// <summary>
        /// 离开后发生
        /// </summary>
        private void btnControl_MouseLeave(object sender, EventArgs e)
        {
            btnControl.BackgroundImage = Resources.Video_Control1;
            btnControl.ForeColor = Color.FromArgb(0, 160, 233);
        }

        /// <summary>
        /// 聚焦后发生
        /// </summary>
        private void btnClassIsOver_MouseEnter(object sender, EventArgs e)
        {
            btnClassIsOver.BackgroundImage = Resources.Video_ClassIsOver2;
        }

        /// <summary>
        /// 离开后发生
        /// </summary>
        private void btnClassIsOver_MouseLeave(object sender, EventArgs e)
        {
            btnClassIsOver.BackgroundImage = Resources.Video_ClassIsOver111;
        }

        private void pnlFirstRemoteHead_MouseClick(object sender, MouseEventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            
            // Both prompt labels must exist before either is touched. If both do, a click on the
            // first remote head hides both.
            if (_lbOpereatorNo == null)
            {
                return; 
            }
            if (_lbOpereatorYes == null)
            {
                return; 
            }
            _lbOpereatorYes.Visible = false;
            _lbOpereatorNo.Visible = false;
        }

        private void lbRaiseHands_MouseEnter(object sender, System.EventArgs e)
        {
            // timer is paused while the pointer is over the label, and the label reads 取消 in that
            // time. Leaving restarts timer and sets the text back to 举手.
            timer.Enabled = false;
            lbRaiseHands.Text = "取消";
        }

        private void lbRaiseHands_MouseLeave(object sender, System.EventArgs e)
        {
            timer.Enabled = true;
            lbRaiseHands.Text = "举手";
        }

        private void btnDeletePic_Click(object sender, EventArgs e)
        {
            // An empty or null deletion list only shows a prompt, and no file is touched.
            if (_delectPicList == null || _delectPicList.Count == 0)
            {
                PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "请先选择需要删除的图片", "提示",
                                                   0, 0, 3000);
                return;
            }
            // Every marked file is deleted from disk in list order. The list is then cleared, and
            // the strip is reloaded from the folder last chosen in folderBrowserDialog.
            foreach (string fileFullname in _delectPicList)
            {
                File.Delete(fileFullname);
            }
            _delectPicList.Clear();
            GetBrowseImageList(folderBrowserDialog.SelectedPath);
            checkSelected();
        }

        /// <summary>
        /// 更改选择的图片
        /// </summary>
        private void checkSelected()
        {
            // Repaints the selection mark on every box in the strip. A box is marked when the path
            // in its BackgroundImage.Tag appears in _delectPicList. The box's own Tag then holds
            // the bool selection flag, and its Image holds the overlay. Every box needs a
            // BackgroundImage by this point, because its Tag is read.
            if (_browseImageList == null)
            {
                return; 
            }
            if (_delectPicList == null)
            {
                return; 
            }
             bool bChanged;

            foreach (PictureBox browsePictureBox in _browseImageList)
            {
                // Each box starts as "not found". A match sets the selected overlay and stops the
                // inner search. Boxes with no match get Tag false and the unselected overlay.
                bChanged = true;
                foreach (string fileName in _delectPicList)
                {
                    if ((string)browsePictureBox.BackgroundImage.Tag == fileName)
                    {
                        browsePictureBox.Tag = true;
                        browsePictureBox.Image = Resources.Video_Selected;
                        bChanged = false;
                        break;
                    }
                    
                }

                if (bChanged)
                {
                    browsePictureBox.Tag = false;
                    browsePictureBox.Image = Resources.Video_NoSelecte;
                }
            }
        }

        /// <summary>
        /// panel缩放
        /// </summary>
        private void TopPanelZoom()
        {
            // Toggles the top bar between expanded and collapsed. AutoClose is switched off first.
            // When collapsing, pnlTop and pnltop1 are hidden, btnTop moves onto the form at (677,
            // 5) with the down image, and lbTop moves to y 0. When expanding, btnTop goes back
            // into pnlTop at (420, 120), minimize, close and wifi are shown in front in pnltop1,
            // and lbTop moves to y 40.
            if (IsVisitorOperator())
            {
                return; 
            }
            this._userState.TopVisibleState.AutoClose = false;
            if (pnlTop.Visible == true)
            {
                pnlTop.Visible = false;
                btnTop.Left = 677;
                btnTop.Top = 5;
                btnTop.Size = new Size(84, 23);
                btnTop.BackColor = Color.FromArgb(28, 29, 32);
                btnTop.BackgroundImage = Resources.Video_Down1;
                btnTop.Parent = this;
                btnTop.BringToFront();
                btnTop.Visible = false;


                pnltop1.Visible = false;

                btnMinimize.Parent = pnltop1;
                btnMinimize.Visible = false;

                btnClose.Parent = pnltop1;
                btnClose.Visible = false;

                lbWifi.Parent = pnltop1;
                lbWifi.Visible = false;

                lbTop.Location = new Point(3, 0);
                lbTop.Parent = this;
            }
            else
            {
                btnTop.Left = 420;
                btnTop.Top = 120;
                btnTop.Size = new Size(19, 12);
                btnTop.BackColor = Color.FromArgb(44, 46, 52);
                btnTop.BackgroundImage = Resources.Video_Up;
                btnTop.Parent = pnlTop;
                btnTop.Visible = false;

                pnltop1.Visible = true;
                pnlTop.Visible = true;
                btnMinimize.Parent = pnltop1;
                btnMinimize.Visible = true;
                btnMinimize.BringToFront();

                btnClose.Parent = pnltop1;
                btnClose.Visible = true;
                btnClose.BringToFront();

                lbWifi.Parent = pnltop1;
                lbWifi.Visible = true;
                lbWifi.BringToFront();

                lbTop.Location = new Point(3, 40);
                lbTop.Parent = this;
                pnltop1.BringToFront();
            }
        }

        private void FrmMinClassroom_Shown(object sender, EventArgs e)
        {

            // Each Zoom call flips its panel. The top bar is flipped once unconditionally, while
            // the left, right and bottom panels are flipped only when the config asks to hide
            // them.
            TopPanelZoom();
            if (!_configData.DisplayLeft)
            {
                LeftPanelZoom();
            }

            if (!_configData.DisplayRight)
            {
                RightPanelZoom();
            }

            if (!_configData.DisplayButtom)
            {
                ButtomPanelZoom();
            }
        }

        private void btnTop_MouseEnter(object sender, EventArgs e)
        {
            // Hovering over an edge button flips that panel, so the next hover flips it back.
            TopPanelZoom();
        }

        private void btnButtom_MouseEnter(object sender, EventArgs e)
        {
            ButtomPanelZoom();
        }

        private void btnLeft_MouseEnter(object sender, EventArgs e)
        {
            LeftPanelZoom();
        }

        private void btnRight_MouseEnter(object sender, EventArgs e)
        {
            RightPanelZoom();
        }

        private void btnSeeStudentDesk_Click(object sender, EventArgs e)
        {
            // Two cases stop the switch: the student's desk camera is unavailable, or student-desk
            // enlargement is already the shared mode.
            if (!_activeStudentUser.DeskCamerasAvailable)
            {
                MessageBox.Show("学生桌面摄像头无法使用");
                return;
            }
            if (_userState.SynchronousOperator == CODE.EnlargeStudentDeskVideo)
            {
                MessageBox.Show("当前已是放大学生桌面模式！");
                return;
            }

            // The current layout is captured before any panel moves, so RefreshVideoPos can
            // rearrange the videos from it afterwards.
            SourceVideoState sourceState = GetSourceVideoState();

            SwitchLocation(lbRemoteDesk, pnlRemoteDesk);

            // The shared operation counts when synchronous, and the user's own operation
            // otherwise. Only an enlarged courseware image needs its PPT buttons repositioned
            // before the swap.
            CODE operateCode = _userState.IsSynchronous ? _userState.SynchronousOperator : _userState.OwnOperator;
            switch (operateCode)
            {
                case CODE.EnlargeCoursewareImage:
                    SetPPTButtonLocation(false);
                    break;
                default:
                    break;
            }

            // After switching to the student desk video, a SwitchBitRate packet is sent only to
            // the active student. It names VideoType.StudentDesk with HeightBitRate set to true.
            ZalreVia.SwitchVideo(VideoType.StudentDesk, true);
            JSONBitRate jsonBitRate = new JSONBitRate();
            jsonBitRate.RemoteAnyChatId = _localUser.AnyChatId;
            jsonBitRate.Code = CODE.SwitchBitRate;
            jsonBitRate.VideoType = VideoType.StudentDesk;
            jsonBitRate.HeightBitRate = true;
            jsonBitRate.Nickname = _localUser.Nickname;
            ZalreVia.SendTextMessage(_activeStudentUser.AnyChatId, jsonBitRate.GetJson());

            RefreshVideoPos(sourceState);

            _userState.IsSeeStudentDesk = true;
            btnSeeStudentDesk.BackColor = Color.FromArgb(0, 160, 233);
            btnSeeStudentDesk.ForeColor = Color.White;
        }


        /// <summary>
        /// There are two paths. With control, the choice becomes the shared courseware. Without
        /// control and out of sync, it becomes the user's own courseware. A user without control
        /// who is synchronous gets no action at all.
        /// </summary>
        private void btnChooseCourseware_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return; 
            }
            if (_userState.CanControl) //如果有控制权(控制权分为：本地默认控制，接收控制，收回控制权，申请控制权)
            {
                int index;
                List<int> deleteList;
                int selectCoursewareType;
                // isFirst is taken before the chooser runs, because the chooser can add images.
                // Going from no images to some enables CanPPT.
                bool isFirst = _userState.CoursewareImageList.Count == 0;
                bool choosed = ChooseCourseware(out index, out deleteList, out selectCoursewareType);
                if ((isFirst == true) && (_userState.CoursewareImageList.Count > 0))
                {
                    _userState.CanPPT = true;
                }
                // Type 1 takes index from CoursewareImageList, and type 2 takes it from
                // CoursewareVideoList.
                if (selectCoursewareType == 1)
                {
                    // When image courseware is chosen while the administrator is playing a video,
                    // playback is stopped first. The three native callbacks are cleared with
                    // IntPtr.Zero, the player UI is reset to 00：00：00, everyone gets a StopVideo
                    // packet, and pnlVideo goes back into tabMember.
                    if (isPlaying && _userState.Administrative)
                    {
                        //停止当前视频文件
                        JCPlayer.VideoStop();
                        JCPlayer.SetFrameCallback(IntPtr.Zero);
                        JCPlayer.SetVideoDuartionCallback(IntPtr.Zero);
                        JCPlayer.SetgetVideoPositionCallback(IntPtr.Zero);

                        _startPlay = null;
                        isPlaying = false;
                        pnlPPT.BackgroundImage = Resources.Video_NotPPT;
                        btnPlay.BackgroundImage = Resources.start_normal;
                        btnPlay.Enabled = false;
                        HbarPosition.Enabled = false;
                        HbarPosition.Value = 0;
                        lbCurPosition.Text = "00：00：00";
                        lbduration.Text = "00：00：00";
                        JSONPlayerPacket packet1 = new JSONPlayerPacket();
                        packet1.Code = JCPLAYERCODE.StopVideo;
                        packet1.NickName = _localUser.Nickname;
                        packet1.Value = 0;
                        SendCommandPacket(packet1);
                        pnlVideo.Parent = tabMember;
                        SetPPTButtonLocation(true);
                    }
                    if (choosed)
                    {
                        // The chosen deck becomes the shared courseware, opened at page 0. The
                        // next button shows only for decks with more than one page.
                        _userState.SynchronousCoursewareImage = _userState.CoursewareImageList[index];
                        _userState.SynchronousCoursewareImageIndex = 0;
                        btnPriorPPT.Visible = false;
                        btnNextPPT.Visible = (_userState.SynchronousCoursewareImage.PageCount > 1);
                        pnlPPT.BackgroundImage = Image.FromFile(_userState.SynchronousCoursewareImage.ImageFilePathList[_userState.SynchronousCoursewareImageIndex]);
                        btnPushBoard.Visible = true;
                        // The administrator calls SetCoursewareRefreshState with the chosen index
                        // and the deletions. Others send the courseware image data directly.
                        if (_userState.Administrative)
                        {
                            SetCoursewareRefreshState(index, deleteList);
                        }
                        else
                        {
                            SendCoursewareImageData();
                        }
                    }
                    else
                    {
                        // With nothing chosen, deletions are still applied. A first import shows
                        // the first deck and sends it to others.
                        if (deleteList.Count > 0)
                        {
                            SetCoursewareDeleteState(deleteList);
                        }
                        if ((isFirst == true) && (_userState.CoursewareImageList.Count > 0))
                        {
                            DisplayFirstCourseware();
                            SendCoursewareImageData();
                        }
                    }
                }
                else if (selectCoursewareType == 2)
                {
                    // Video starts only in synchronous mode. The chosen video becomes the shared
                    // operation, pnlPPT takes the lbPPT position, mouse sharing is switched off,
                    // and the pause icon is shown, since playback is starting.
                    if (_userState.IsSynchronous == true)
                    {
                        _userState.SynchronousVideo = _userState.CoursewareVideoList[index];
                        _userState.SynchronousOperator = CODE.PlayVideo;
                        SwitchLocation(lbPPT, pnlPPT);
                        btnPlay.Enabled = true;
                        HbarPosition.Enabled = true;
                        isPlaying = true;
                        _mousepic.Visible = false;
                        btnSharingMouse.ForeColor = Color.FromArgb(149, 149, 149);
                        _isShare = false;
                        isPause = false;
                        btnPlay.BackgroundImage = Resources.pause_normal; 
                        ShowControlPanel();
                        if (pnlPPT == _userState.MainPanel)
                        {
                            pnlPPT.BackgroundImage = Resources.Video_NotPPT;

                            // A BackgroundWorker throws if RunWorkerAsync is called while busy, so
                            // a second click returns early. ShowDialog blocks this handler until
                            // the waiting form closes.
                            if (StopVideoBcakWork.IsBusy)
                            {
                                return;
                            }
                            StopVideoBcakWork.RunWorkerAsync();
                            _frmwatting = new FrmWaitting();
                            _frmwatting.ShowDialog(); 
                            
                        }
                       
                    }
                }
            }
            else if (!_userState.IsSynchronous)
            {
                // Private path: the choice sets only the user's own courseware and its page index.
                // Nothing is sent to others.
                int index;
                List<int> deleteList;
                int selectCoursewareType;
                bool isFirst;
                bool choosed;
                isFirst = _userState.CoursewareImageList.Count == 0;
                choosed = ChooseCourseware(out index, out deleteList,
                        out selectCoursewareType);
                if (isFirst == true && _userState.CoursewareImageList.Count > 0)
                {
                    _userState.CanPPT = true;
                }
                if (selectCoursewareType == 1)
                {
                    if (deleteList.Count > 0)
                    {
                        SetCoursewareDeleteState(deleteList);
                    }
                    if (choosed)
                    {
                        _userState.OwnCoursewareImage = _userState.CoursewareImageList[index];
                        _userState.OwnCoursewareImageIndex = 0;
                        btnPriorPPT.Visible = false;
                        btnNextPPT.Visible = (_userState.OwnCoursewareImage.PageCount > 1);
                        pnlPPT.BackgroundImage = Image.FromFile(_userState.OwnCoursewareImage.ImageFilePathList[_userState.OwnCoursewareImageIndex]);
                        
                    }
                    else
                    {
                        // With nothing chosen but a first import, GetFirstCourseware supplies the
                        // deck that is opened at page 0.
                        if (isFirst == true && _userState.CoursewareImageList.Count > 0)
                        {
                            _userState.OwnCoursewareImage = GetFirstCourseware();
                            _userState.OwnCoursewareImageIndex = 0;
                            btnPriorPPT.Visible = false;
                            btnNextPPT.Visible = (_userState.OwnCoursewareImage.PageCount > 1);
                            pnlPPT.BackgroundImage = Image.FromFile(_userState.OwnCoursewareImage.ImageFilePathList[_userState.OwnCoursewareImageIndex]);
                        }
                    }
                }
                else if (selectCoursewareType == 2 && !_userState.IsSynchronous)
                {
                    // Video courseware is refused here, since playing it needs synchronous mode.
                    MessageBox.Show("播放视频必须在同步情况下进行，请改成与学生同步后再试");
                }
            }
            
        }
        //-------新增：视频播放------
        private void fnVideoStart(object arg)
        {
            //注册播放一帧的回调函数（delegate FrameCallback）
            JCPlayer.SetFrameCallback(Marshal.GetFunctionPointerForDelegate(frameCallback));
            // The three delegates are handed to native code as function pointers, so they must
            // stay reachable for as long as the player may call them.
            JCPlayer.SetVideoDuartionCallback(Marshal.GetFunctionPointerForDelegate(getvideoduartion));
            JCPlayer.SetgetVideoPositionCallback(Marshal.GetFunctionPointerForDelegate(getvideoposition));
            // arg must be a StringBuilder, or the cast throws. isPlaying is set before the player
            // starts with the path.
            var path = (StringBuilder)arg;
            isPlaying = true;
            JCPlayer.exe_main(path);
        }

        #region 视频遮罩层相关
        /// <summary>
        /// 显示视频控制面板
        /// </summary>
        private void ShowControlPanel()
        {
            // Only the administrator gets the overlay. pnlVideo moves onto the form at (488, 491)
            // in front of everything. HideControlPanel undoes this by putting it back into
            // tabMember.
            if (_userState.Administrative)
            {
                pnlVideo.Left = 488;
                pnlVideo.Top = 491;
                pnlVideo.Parent = this;
                pnlVideo.BringToFront();
            }
        }
        /// <summary>
        /// 鼠标离开视频版本隐藏控制面板
        /// </summary>
        private void HideControlPanel()
        {
            pnlVideo.Parent = tabMember;
        }
        #endregion

        private void CancelWebRequest()
        {
            // Sets the abort flag that SwitchOnRoomState reads in its catch block, so an exception
            // after cancellation is not reported as an error.
            _webRequest.IsAbort = true;
        }

        /// <summary>
        /// 切换会议室状态
        /// </summary>
        /// <returns></returns>
        private Boolean SwitchOnRoomState()
        {
            // The flag is reset on each attempt. The request marks the user as Administrator and
            // carries the current room id, the chosen quality and the charging type. On success
            // the room id is replaced with the returned id. A failed check returns false.
            try
            {
                _webRequest.IsAbort = false;
                WebReference.MyWebService webService = new WebReference.MyWebService();
                OnRoomStateInfo onRoomState = new OnRoomStateInfo();
                onRoomState.OnRoomType = OnRoomType.Administrator;
                onRoomState.UserOnRoomId = _teacherCourse.UserOnRoomId;
                onRoomState.VideoQuality = _webRequest.ChooseVideoQuality;
                onRoomState.ChargingType = _webRequest.ChargingType;
                WebReference.IdResult idResult;
                idResult = webService.SwitchOnRoomState(0, onRoomState);
                if (!WebUtility.Check(_webRequest, idResult.IsSuccess, idResult.IsCurrentVersion, idResult.ErrorPrompt))
                {
                    return false;
                }
                _teacherCourse.UserOnRoomId = idResult.Id;
            }
            catch (Exception exf)
            {
                // An exception with no abort records its message for the caller and returns false.
                // With the abort flag set, control falls through and returns true.
                if (!_webRequest.IsAbort)
                {
                    _webRequest.ErrorPrompt = exf.Message;
                    return false;
                }
            }
            return true;
        }

        private void btnChooseVideoQuality_Click(object sender, EventArgs e)
        {
            FrmChooseVideoQuality frmChooseVideoQuality = new FrmChooseVideoQuality(this._configData.VideoQuality);
            if (frmChooseVideoQuality.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            _webRequest.ChooseVideoQuality = frmChooseVideoQuality.GetChooseVideoQuality();
            // Patrol mode bills as FreeMinutes, and normal mode as Normal.
            _webRequest.ChargingType = _isStartPatrol ? ChargingType.FreeMinutes : ChargingType.Normal;  //用于区分是常规模式还是巡场备课模式
            
            // FreeAdmission and HighFreeAdmission are refused while any remote user is
            // displayed, and the message cites the one-student rule.
            if ( ((_webRequest.ChooseVideoQuality == VideoQuality.FreeAdmission || _webRequest.ChooseVideoQuality == VideoQuality.HighFreeAdmission))
                 && _displayRemoteUserList.Count > 0)
            {
                string msg = "设置失败！只有一个学生的情况下才能设置标清模式！";
                PubUtility.MessageBoxTimeoutA(IntPtr.Zero, msg, "提示",
                                                   0, 0, 3000);
                return;
            }
            // Any quality other than the two free-admission ones resets the free-minute count to
            // 0.
            if (_webRequest.ChooseVideoQuality != VideoQuality.FreeAdmission  && _webRequest.ChooseVideoQuality != VideoQuality.HighFreeAdmission)
            {
                _count.FreeMinutes = 0;
            }
            FrmWebRequest frmWebRequest = new FrmWebRequest();
            frmWebRequest.SetEven(SwitchOnRoomState, CancelWebRequest);
            // FrmWebRequest runs SwitchOnRoomState and uses CancelWebRequest for cancelling. Abort
            // stops quietly, and No shows the recorded error. Any other result goes on to apply
            // the new quality.
            switch (frmWebRequest.ShowDialog())
            {
                case DialogResult.Abort:
                    return;
                case DialogResult.No:
                    MessageBox.Show(_webRequest.ErrorPrompt);
                    return;
            }
            // The preset for the chosen quality is copied into _configData before the broadcast
            // and the restart, so StartLocalVideo opens the cameras with the new resolution,
            // bitrate and fps.
            ConfigUtility.ConfigData config = ConfigUtility.GetVideoSetByQuality(_webRequest.ChooseVideoQuality);
            _configData.HeadResolution = config.HeadResolution;
            _configData.DeskResolution = config.DeskResolution;
            _configData.HighBitrate = config.HighBitrate;
            _configData.LowBitrate = config.LowBitrate;
            _configData.HeadFps = config.HeadFps;
            _configData.DeskFps = config.DeskFps;
            _configData.VideoQuality = _webRequest.ChooseVideoQuality;
            JSONVideoSet jsonVideoSet = new JSONVideoSet();
            jsonVideoSet.Code = CODE.SwitchVideoSet;
            jsonVideoSet.Nickname = _localUser.Nickname;
            jsonVideoSet.VideoQuality = _configData.VideoQuality;
            // Everyone is told the new quality first. Then the local video is stopped and started
            // again with the new settings.
            ZalreVia.SendTextMessageToAll(jsonVideoSet.GetJson());
            this.EndLocalVideo(); 
            ZalreVia.StartLocalVideo(pnlLocalHead, pnlLocalDesk, _configData, true, _localUser.AnyChatId);
        }

        #region 桌面分享下相关--------------------begin
        private void lbScreencapPause_Click(object sender, EventArgs e)
        {
            // Precondition: _screencap exists. The click is passed to its pause handler, and both
            // bar timers are flipped together.
            _screencap.btnPause_Click(sender, e);
            timerScreencap4RedPoint.Enabled = !timerScreencap4RedPoint.Enabled;
            timerScreencap4Time.Enabled = !timerScreencap4Time.Enabled;
            pbRedPoint.Visible = true;
            //开启小红点操作
            if (lbScreencapPause.Text == "暂停录制")
            {
                lbScreencapPause.Text = "继续录制";
            }
            else
            {
                lbScreencapPause.Text = "暂停录制";
            }
            
        }
        /// <summary>
        /// 完成桌面录制
        /// </summary>
        private void lbScreencapStop_Click(object sender, EventArgs e)
        {
           // Stops recording from the bar: the bar is hidden, its two timers are stopped, and the
           // Screencap window is closed and disposed.
           plScreencap_bg.Visible = false;
           timerScreencap4Time.Enabled = false;
           timerScreencap4RedPoint.Enabled = false;
            if (_screencap != null)
            {
                _screencap.Close();
                _screencap.Dispose();
            }
        }
        #endregion---------------------------end

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Polls the camera list on each tick and looks for the configured head and desk
            // cameras by name. A null list counts as both being missing.
            string[] cameras = EnumerateCameras();
            bool headCameraAvailable = false;
            bool deskCameraAvailable = false;
            if (cameras != null)
            {
                for (int i = 0; i < cameras.Length; i++)
                {
                    if (cameras[i] == _configData.HeadCameras)
                    {
                        headCameraAvailable = true;
                    }
                    if (cameras[i] == _configData.DeskCameras)
                    {
                        deskCameraAvailable = true;
                    }
                }
            }
            // Each camera is handled on change only, using its flag. The first tick that finds a
            // camera restarts its video and sets the flag. Later present ticks do nothing. The
            // first missing tick clears the flag, shows a loss image and broadcasts a loss packet.
            // For example: present, present, missing, missing gives one restart and one broadcast.
            if (headCameraAvailable)
            {
                if (!isHeadCameraChange)
                {
                    ZalreVia.restartLocalHeadVideo(pnlLocalHead, _configData, _userState.Administrative, _localUser.AnyChatId);
                    isHeadCameraChange = true;
                }
            }
            else
            {

                if (isHeadCameraChange)
                {
                    isHeadCameraChange = false;

                    // The loss image size follows the panel: Video_Lose below STANDARDWIDTH, and
                    // Video_BigLose otherwise.
                    if (pnlLocalHead.Width < STANDARDWIDTH)
                    {
                        pnlLocalHead.BackgroundImage = Resources.Video_Lose;
                    }
                    else
                    {
                        pnlLocalHead.BackgroundImage = Resources.Video_BigLose;
                    }
                    JSONSRemote jsonRemote = new JSONSRemote();
                    jsonRemote.RemoteAnyChatId = _localUser.AnyChatId;
                    jsonRemote.Code = CODE.HeadCameraLose;
                    jsonRemote.Nickname = _localUser.Nickname;
                    ZalreVia.SendTextMessageToAll(jsonRemote.GetJson());
                }
            }
            if (deskCameraAvailable)
            {
                if (!isDeskCameraChange)
                {
                    ZalreVia.restartLocalDeskVideo(pnlLocalDesk, _configData, _userState.Administrative, _localUser.AnyChatId);
                    isDeskCameraChange = true;
                }
            }
            else
            {
                // The desk camera follows the same on-change rule as the head camera. It uses its
                // own flag and sends the DeskCameraLose code.
                if (isDeskCameraChange)
                {
                    isDeskCameraChange = false;
                    if (pnlLocalDesk.Width < STANDARDWIDTH)
                    {
                       
                        pnlLocalDesk.BackgroundImage = Resources.Video_Lose;
                    }
                    else
                    {
                        pnlLocalDesk.BackgroundImage = Resources.Video_BigLose;
                    }
                    JSONSRemote jsonRemote = new JSONSRemote();
                    jsonRemote.RemoteAnyChatId = _localUser.AnyChatId;
                    jsonRemote.Code = CODE.DeskCameraLose;
                    jsonRemote.Nickname = _localUser.Nickname;
                    ZalreVia.SendTextMessageToAll(jsonRemote.GetJson());
                }
            }

        }


    }
}
