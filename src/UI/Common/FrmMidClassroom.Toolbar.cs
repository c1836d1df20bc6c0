/*
 * Handles the classroom form's toolbar and side-panel actions: a paged strip of picture boxes for
 * browsing, marking and deleting .png/.jpg files from a chosen folder, courseware and video
 * selection, ending the class, screen capture, the student desk view and video quality changes.
 * The image strip keeps file paths in _userState.BrowseImageList, the window start in
 * _userState.BrowseImageIndex, on-screen boxes in _browseImageList and spare boxes in
 * _recovery.BrowseImageList. Each paging handler reassigns box contents from the path list and
 * then calls checkSelected, so deletion marks follow files rather than boxes. Most handlers return
 * early through IsVisitorOperator before changing any state. Several state changes are sent to
 * other participants as JSON packets through ZalreVia, either to a single AnyChat id or to all
 * users.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Drawing;
using System.Timers;
using System.Threading;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using GallaVex;
using LanriLor.Utility;
using LanriLor.Model;
using LanriLor.WebReference;
using LanriLor.AnyChat;

namespace LanriLor.UI.Common
{
    public partial class FrmMidClassroom : Form
    {
        #region  //获取教室背景图片文件

        /// <summary>
        /// Fills the image strip from directoryName and creates the folder if it is absent. The
        /// path list is rebuilt on every call, BrowseImageIndex returns to 0, and at most
        /// DISPLAYIMAGE boxes are filled. Any further paths are reached through the next buttons.
        /// </summary>
        private void GetBrowseImageList(string directoryName)
        {
            //检测文件夹
            if (Directory.Exists(directoryName) == false)
            {
                Directory.CreateDirectory(directoryName);
            }

            int i;
            PictureBox img;
            // A null path list marks the first call. On that call DISPLAYIMAGE boxes are built
            // once and parked, hidden, in the recovery pool. Later calls only clear the path list
            // and reuse the existing boxes.
            if (_userState.BrowseImageList == null)
            {
                _userState.BrowseImageList = new List<string>();
                //加入PictureBox
                for (i = 0; i < DISPLAYIMAGE; i++)
                {
                    img = new PictureBox();
                    img.Height = MINHEIGHT;
                    img.Width = MINWIDTH;
                    img.BackgroundImageLayout = ImageLayout.Stretch;
                    img.MouseDoubleClick += ImageMouseDoubleClick;
                    img.Visible = false;
                    img.Parent = pnlImageList;
                    img.ForeColor = Color.FromArgb(28, 29, 32);
                    img.Image = Properties.Resources.Video_NoSelecte;
                    img.MouseClick += image_MouseClick;
                    // Tag holds the box's deletion mark as a bool, with false meaning unmarked.
                    // image_MouseClick and checkSelected read and flip it, and the Image overlay
                    // shows the same state.
                    img.Tag = false;


                    _recovery.BrowseImageList.Add(img);
                }
            }
            else
            {
                _userState.BrowseImageList.Clear();
            }

            //枚举所有文件
            DirectoryInfo dirInfo = new DirectoryInfo(directoryName);
            // Only the folder itself and its immediate subfolders are read, so files nested deeper
            // are not listed.
            DirectoryInfo[] directions = dirInfo.GetDirectories();
            List<FileInfo> fileInfoList = new List<FileInfo>(dirInfo.GetFiles());
            foreach (DirectoryInfo direction in directions)
            {
                foreach (FileInfo fileInfo in direction.GetFiles())
                {
                    fileInfoList.Add(fileInfo);
                }
            }

            // A selection sort orders the files by CreationTime, newest first: each pass finds the
            // newest remaining file and swaps it into position i. For creation times 3, 9, 5, pass
            // 0 swaps 9 to the front and pass 1 swaps 5 ahead of 3, giving 9, 5, 3. Among equal
            // times the first one found is chosen, because only a strictly later time replaces the
            // candidate.
            FileInfo[] fileInfoArray = fileInfoList.ToArray();

            //排序
            for (i = 0; i < fileInfoArray.Length - 1; i++)
            {
                int indexPublic = i;
                DateTime datetimePublic = fileInfoArray[i].CreationTime;
                for (int j = i + 1; j < fileInfoArray.Length; j++)
                {
                    if (fileInfoArray[j].CreationTime > datetimePublic)
                    {
                        datetimePublic = fileInfoArray[j].CreationTime;
                        indexPublic = j;
                    }
                }

                if (indexPublic != i)
                {
                    FileInfo tmp = fileInfoArray[i];
                    fileInfoArray[i] = fileInfoArray[indexPublic];
                    fileInfoArray[indexPublic] = tmp;
                }
            }

            // FileInfo.Extension includes the dot and is compared in lower case, so .PNG and .JPG
            // match but other extensions such as .jpeg do not.
            foreach (FileInfo fileInfo in fileInfoArray)
            {
                if (fileInfo.Extension.ToLower() == ".png"
                    || fileInfo.Extension.ToLower() == ".jpg")
                {
                    _userState.BrowseImageList.Add(fileInfo.FullName);
                }
            }

            //load
            if (_userState.BrowseImageList.Count < _browseImageList.Count)
            {
                // When the new folder has fewer images than boxes on screen, the surplus boxes are
                // taken from the end of the on-screen list, hidden and returned to the pool, so no
                // box is left without a path. For example, 4 boxes on screen and 2 paths give
                // surplusCount 2, which removes the last two boxes.
                int surplusCount = _browseImageList.Count - _userState.BrowseImageList.Count;
                for (int j = 0; j < surplusCount; j++)
                {
                    img = _browseImageList[_browseImageList.Count - 1];
                    img.Visible = false;
                    _recovery.BrowseImageList.Add(img);
                    _browseImageList.Remove(img);
                }

            }

            // len is the path count capped at DISPLAYIMAGE: with 10 paths and DISPLAYIMAGE 4 it is
            // 4, and with 2 paths it is 2.
            int len = _userState.BrowseImageList.Count > DISPLAYIMAGE ? DISPLAYIMAGE : _userState.BrowseImageList.Count;
            for (i = 0; i < len; i++)
            {
                if (_browseImageList.Count > i)
                {
                    img = _browseImageList[i];
                }
                else
                {
                    // Takes a box from the recovery pool when fewer than len boxes are on screen.
                    // The box is placed at INTERVAL * i, so with INTERVAL 211 the boxes sit at
                    // left 0, 211, 422 and 633.
                    img = _recovery.BrowseImageList[0];
                    _recovery.BrowseImageList.Remove(img);
                    img.Visible = true;
                    img.Left = INTERVAL * i;
                    _browseImageList.Add(img);
                }

                // The path is stored in BackgroundImage.Tag because selection, deletion and
                // checkSelected identify a box's file only through this tag. It must therefore be
                // set every time a box receives a new image.
                img.BackgroundImage = GetImageFile(_userState.BrowseImageList[i]);
                img.BackgroundImage.Tag = _userState.BrowseImageList[i];
            }

            // The window always restarts at the newest file, so the prior buttons are hidden and
            // the next buttons appear only when there are more paths than DISPLAYIMAGE.
            _userState.BrowseImageIndex = 0;
            //是否可见
            btnPriorOneImage.Visible = false;
            btnPriorBatchImage.Visible = false;
            if (_userState.BrowseImageList.Count > DISPLAYIMAGE)
            {
                SetImageButtonCanVisible(ButtonLocation.Right);
            }
            else
            {
                btnNextOneImage.Visible = false;
                btnNextBatchImage.Visible = false;
            }
        }


        /// <summary>
        /// Toggles a box's deletion mark. A marked box gets the unselected overlay and its path is
        /// removed from _delectPicList; an unmarked box gets the selected overlay and its path is
        /// added, with the list created on first use. The bool in Tag is flipped last, after the
        /// branch has read the old value.
        /// </summary>
        private void image_MouseClick(object sender, MouseEventArgs e)
        {
            PictureBox pb = (PictureBox)sender;
            if ((bool)pb.Tag)
            {
                pb.Image = Properties.Resources.Video_NoSelecte;
                _delectPicList.Remove((string)pb.BackgroundImage.Tag);
            }
            else
            {
                pb.Image = Properties.Resources.Video_Selected;
                if (_delectPicList == null)
                {
                    _delectPicList = new List<string>();
                }

                _delectPicList.Add((string)pb.BackgroundImage.Tag);

            }

            pb.Tag = !(bool)pb.Tag;
        }


        /// <summary>
        /// Only ever shows a pair of buttons; callers hide buttons themselves by setting Visible to
        /// false directly.
        /// </summary>
        private void SetImageButtonCanVisible(ButtonLocation buttonLocation)
        {
            switch (buttonLocation)
            {
                case ButtonLocation.Left:
                    btnPriorOneImage.Visible = true;
                    btnPriorBatchImage.Visible = true;
                    break;
                case ButtonLocation.Right:
                    btnNextOneImage.Visible = true;
                    btnNextBatchImage.Visible = true;
                    break;
            }
        }

        private void btnChooseFolder_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }

            //获取目标路径
            folderBrowserDialog.RootFolder = Environment.SpecialFolder.DesktopDirectory;
            // The dialog opens at the desktop, and cancelling it leaves both the strip and the
            // pending marks unchanged.
            if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // Pending deletion marks are cleared before loading because they hold paths from the
            // previous folder.
            if (_delectPicList != null)
            {
                _delectPicList.Clear();
            }
            GetBrowseImageList(folderBrowserDialog.SelectedPath);
            checkSelected();
        }

        /// <summary>
        /// Scrolls the strip one image back by recycling the box at position 3 as the new first box
        /// instead of reloading every box. The index is decremented first and then used: with
        /// BrowseImageIndex 2, the recycled box shows path 1 and the other boxes shift one slot
        /// right once positions are reset. Moving back always leaves a later image, which is why
        /// the next buttons are shown unconditionally.
        /// </summary>
        private void btnPriorOneImage_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }

            //移除
            PictureBox img = _browseImageList[3];
            _browseImageList.Remove(img);
            _browseImageList.Insert(0, img);
            _userState.BrowseImageIndex--;

            img.BackgroundImage = GetImageFile(_userState.BrowseImageList[_userState.BrowseImageIndex]);
            img.BackgroundImage.Tag = _userState.BrowseImageList[_userState.BrowseImageIndex];
            //重置位置
            for (int i = 0; i < DISPLAYIMAGE; i++)
            {
                // Positions are recomputed from list order because the Insert changed which box
                // sits at each index.
                _browseImageList[i].Left = INTERVAL * i;
            }

            // The prior buttons disappear once the window reaches the first path.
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

            //选中状态

            checkSelected();

        }

        /// <summary>
        /// Scrolls one image forward. The first box moves to the end and receives the path just
        /// past the window, BrowseImageIndex + DISPLAYIMAGE, which is read before the index is
        /// incremented. With index 0 and DISPLAYIMAGE 4, the moved box shows path 4 and the window
        /// becomes paths 1 to 4.
        /// </summary>
        private void btnNextOneImage_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }

            //移除
            PictureBox img = _browseImageList[0];
            _browseImageList.Remove(img);
            _browseImageList.Add(img);

            img.BackgroundImage = GetImageFile(_userState.BrowseImageList[_userState.BrowseImageIndex + DISPLAYIMAGE]);
            img.BackgroundImage.Tag = _userState.BrowseImageList[_userState.BrowseImageIndex + DISPLAYIMAGE];
            //重置位置
            for (int i = 0; i < DISPLAYIMAGE; i++)
            {
                _browseImageList[i].Left = INTERVAL * i;
            }

            // After the increment, the next buttons are hidden when the window's end equals the
            // path count; for example, 6 paths with DISPLAYIMAGE 4 stop scrolling at index 2.
            _userState.BrowseImageIndex++;

            //按钮是否可用
            if (_userState.BrowseImageIndex + DISPLAYIMAGE == _userState.BrowseImageList.Count)
            {
                btnNextOneImage.Visible = false;
                btnNextBatchImage.Visible = false;
            }
            else
            {
                SetImageButtonCanVisible(ButtonLocation.Right);
            }

            SetImageButtonCanVisible(ButtonLocation.Left);

            //选中状态

            checkSelected();

        }

        /// <summary>
        /// Pages back by a whole window, clamped at 0, and reloads every box from the new start.
        /// For example, with DISPLAYIMAGE 4 and index 3, index − 4 is −1 and becomes 0, so paths 0
        /// to 3 are shown. The prior buttons are hidden at 0 and otherwise left as they were, while
        /// the next buttons are always shown.
        /// </summary>
        private void btnPriorBatchImage_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }

            //计算item编号
            int index = _userState.BrowseImageIndex - DISPLAYIMAGE;
            if (index < 0)
            {
                index = 0;
            }
            for (int i = 0; i < DISPLAYIMAGE; i++)
            {
                _browseImageList[i].BackgroundImage = GetImageFile(_userState.BrowseImageList[i + index]);
                _browseImageList[i].BackgroundImage.Tag = _userState.BrowseImageList[i + index];
            }

            _userState.BrowseImageIndex = index;

            /*按钮是否可用*/
            if (index == 0)
            {
                btnPriorOneImage.Visible = false;
                btnPriorBatchImage.Visible = false;
            }
            SetImageButtonCanVisible(ButtonLocation.Right);

            //选中状态

            checkSelected();

        }

        /// <summary>
        /// Pages forward by a whole window, clamped so that the last window ends exactly at the
        /// final path. With 10 paths, DISPLAYIMAGE 4 and index 4, index + 4 is 8 and 8 + 4 exceeds
        /// 10, so index becomes 6 and paths 6 to 9 are shown. The next buttons are then hidden.
        /// </summary>
        private void btnNextBatchImage_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }

            //计算item编号
            int index = _userState.BrowseImageIndex + DISPLAYIMAGE;
            if (index + DISPLAYIMAGE > _userState.BrowseImageList.Count)
                index = _userState.BrowseImageList.Count - DISPLAYIMAGE;


            for (int i = 0; i < DISPLAYIMAGE; i++)
            {
                _browseImageList[i].BackgroundImage = GetImageFile(_userState.BrowseImageList[i + index]);
                _browseImageList[i].BackgroundImage.Tag = _userState.BrowseImageList[i + index];
            }

            _userState.BrowseImageIndex = index;

            SetImageButtonCanVisible(ButtonLocation.Left);

            if (_userState.BrowseImageIndex + DISPLAYIMAGE == _userState.BrowseImageList.Count)
            {
                btnNextOneImage.Visible = false;
                btnNextBatchImage.Visible = false;
            }

            //选中状态

            checkSelected();
        }

        //显示操作面包
        private void btnControl_Click(object sender, EventArgs e)
        {
            // In patrol mode the panel stays closed and a message box is shown with a 3000 ms
            // timeout. This check runs before the visitor check.
            if (_isStartPatrol)
            {
                PubUtility.MessageBoxTimeoutA(new IntPtr(0), "巡场模式下不允许的操作！", "提示", 0, 0, 3000);
                return;
            }
            if (IsVisitorOperator())
            {
                return;
            }

            // FrmClassroom_MouseDown hides the panel again when the form area is clicked.
            pnlControl.Visible = true;
        }

        //离开位置
        private void lbHandOverControl_MouseEnter(object sender, EventArgs e)
        {
            // Casts sender to Label, so this handler and its MouseLeave partner must only be wired
            // to labels. MouseLeave restores the image and the text colour.
            Label lb = (Label)sender;
            lb.Image = Properties.Resources.Video_ChangeControl2;
            lb.ForeColor = Color.White;


        }

        //进入位置
        private void lbHandOverControl_MouseLeave(object sender, EventArgs e)
        {
            Label lb = (Label)sender;
            lb.Image = Properties.Resources.Video_ChangeControl1;
            lb.ForeColor = SystemColors.ControlText;


        }

        //点击窗体区域，关闭操作面包off
        private void FrmClassroom_MouseDown(object sender, MouseEventArgs e)
        {
            pnlControl.Visible = false;
        }

        //取消操作权
        private void CancelControl()
        {
            // Gives up the operator right locally through SetControl(false), returns the
            // synchronise and apply-host buttons to their idle look and hides the push-board
            // button. It then sends an AlreadyCancelControl packet to the teacher's AnyChat id
            // only.
            SetControl(false);


            btnSynchronous.BackgroundImage = Properties.Resources.Video_Synchronization;
            btnNotSynchronous.BackgroundImage = Properties.Resources.Video_NotSynchronization;
            btnApplyHost.ForeColor = Color.FromArgb(0, 160, 233);
            btnApplyHost.Image = Properties.Resources.Video_MidOperator;
            btnApplyHost.Text = "申请主讲";
            btnPushBoard.Visible = false;
            //通知服务器

            JSONPacket packet = new JSONPacket();
            packet.Code = CODE.AlreadyCancelControl;
            packet.Nickname = _localUser.Nickname;
            ZalreVia.SendTextMessage(_teacherAndStudentUser.Teacher.AnyChatId, packet.GetJson());


        }

        //取消操作权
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
            btnPriorPPT.BackgroundImage = Properties.Resources.Video_LeftShift2;
        }

        private void btnPriorPPT_MouseLeave(object sender, EventArgs e)
        {
            btnPriorPPT.BackgroundImage = Properties.Resources.Video_LeftShift4;
        }

        private void btnNextPPT_MouseEnter(object sender, EventArgs e)
        {
            btnNextPPT.BackgroundImage = Properties.Resources.Video_MoveRight2;
        }

        private void btnNextPPT_MouseLeave(object sender, EventArgs e)
        {
            btnNextPPT.BackgroundImage = Properties.Resources.Video_MoveRight4;
        }

        private void btnMinimize_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Reports the lesson end to the web service. Any exception, including a network failure,
        /// is swallowed, so the caller gets no signal of success or failure.
        /// </summary>
        private void EndLessons()
        {
            try
            {
                LanriLor.WebReference.MyWebService curService = new LanriLor.WebReference.MyWebService();
                curService.EndLessons(0, _teacherCourse.UserOnRoomId);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Broadcasts ClassOver to all users and then tears down local state. It hides the
        /// screen-capture panel, stops the capture timers and timer1 and timer2, and closes and
        /// disposes any capture window. Finally it closes the form with DialogResult set to No for
        /// the code that opened it.
        /// </summary>
        private void ClassOver()
        {
            JSONPacket packet = new JSONPacket();
            packet.Code = CODE.ClassOver;
            packet.Nickname = _localUser.Nickname;
            ZalreVia.SendTextMessageToAll(packet.GetJson());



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
            DialogResult = DialogResult.No;
            Close();


        }
        private void btnClassIsOver_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }

            MessageBoxButtons messButton = MessageBoxButtons.OKCancel;
            DialogResult dr = MessageBox.Show("确定要下课吗?", "下课", messButton);
            if (dr == DialogResult.OK)
            {
                // The web-service call runs on its own thread so the UI does not wait on it.
                // ClassOver runs immediately without waiting for that thread, and isClassOver is
                // set before the form closes.
                Thread endLesson = new Thread(new ThreadStart(EndLessons));
                endLesson.Start();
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
            // While OPEN_FLAG is false and a capture window exists, it is already open. Instead of opening
            // another one, the existing window is restored and brought to the front by setting
            // TopMost on and then straight off.
            if (!(Utility.PubUtility.OPEN_FLAG) && _screencap != null)
            {
                _screencap.WindowState = FormWindowState.Normal;
                _screencap.TopMost = true;
                _screencap.TopMost = false;
                return;
            }

            // A false OPEN_FLAG together with a non-null _screencap is what the branch above
            // treats as an already open capture window.
            Utility.PubUtility.OPEN_FLAG = false;
            if (IsVisitorOperator())
            {
                return;
            }

            _screencap = new Screencap();
            // The capture window is shown modeless, so the classroom form stays usable while it is
            // open.
            _screencap.Show();
        }

        /// <summary>
        /// The MouseEnter and MouseLeave handlers from here on only swap a button's image and
        /// colour on enter and restore them on leave.
        /// </summary>
        private void btnPhotograph_MouseEnter(object sender, EventArgs e)
        {
            btnPhotograph.BackgroundImage = Properties.Resources.Video_Photograph1;
        }

        private void btnPhotograph_MouseLeave(object sender, EventArgs e)
        {
            btnPhotograph.BackgroundImage = Properties.Resources.Video_Photograph2;
        }

        private void btnscreencap_MouseEnter(object sender, EventArgs e)
        {
            btnscreencap.BackgroundImage = Properties.Resources.Video_screencap1;
        }

        private void btnscreencap_MouseLeave(object sender, EventArgs e)
        {
            btnscreencap.BackgroundImage = Properties.Resources.Video_screencap2;
        }

        private void btnControl_MouseEnter(object sender, EventArgs e)
        {
            btnControl.BackgroundImage = Properties.Resources.Video_Control2;
            btnControl.ForeColor = Color.FromArgb(99, 185, 224);
        }

        private void btnControl_MouseLeave(object sender, EventArgs e)
        {
            btnControl.BackgroundImage = Properties.Resources.Video_Control1;
            btnControl.ForeColor = Color.FromArgb(0, 160, 233);
        }

        private void btnClassIsOver_MouseEnter(object sender, EventArgs e)
        {
            btnClassIsOver.BackgroundImage = Properties.Resources.Video_ClassIsOver2;
        }

        private void btnClassIsOver_MouseLeave(object sender, EventArgs e)
        {
            btnClassIsOver.BackgroundImage = Properties.Resources.Video_ClassIsOver111;

        }

        //点击区域取消权限置off
        private void pnlFirstRemoteHead_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicking the remote head panel hides both operator labels. It does nothing until
            // both labels have been created.
            if (IsVisitorOperator())
            {
                return;
            }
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

        //取消举手
        private void lbRaiseHands_MouseEnter(object sender, EventArgs e)
        {
            // While the pointer is over the raise-hand label, the timer is stopped and the text
            // reads "cancel". Leaving restarts the timer and restores the raise-hand text.
            timer.Enabled = false;
            lbRaiseHands.Text = "取消";
        }

        private void lbRaiseHands_MouseLeave(object sender, EventArgs e)
        {
            timer.Enabled = true;
            lbRaiseHands.Text = "举手";
        }

        //删除图片
        private void btnDeletePic_Click(object sender, EventArgs e)
        {
            // With no image marked, a message with a 3000 ms timeout asks the user to select
            // images first, and nothing is deleted.
            if (_delectPicList == null || _delectPicList.Count == 0)
            {
                Utility.PubUtility.MessageBoxTimeoutA(new IntPtr(0), "请先选择需要删除的图片", "提示", 0, 0, 3000);
                return;
            }


            foreach (string filePath in _delectPicList)
            {
                // File.Delete does nothing for a path that no longer exists. Other I/O errors,
                // such as a locked file, propagate from here before the list is cleared.
                File.Delete(filePath);
            }
            _delectPicList.Clear();
            // The strip is rebuilt from the folder last chosen in folderBrowserDialog, so deleted
            // files drop out and the window restarts at index 0.
            GetBrowseImageList(folderBrowserDialog.SelectedPath);
            checkSelected();
        }

        /// <summary>
        ///  选中状态
        /// </summary>
        private void checkSelected()
        {
            // Re-applies deletion marks after boxes have been reused for other paths: each
            // on-screen box is marked when its BackgroundImage.Tag path is in _delectPicList and
            // unmarked otherwise. Paging moves boxes between paths, so without this call a mark
            // would stay on the box rather than on the file. Nothing changes until a first click
            // has created _delectPicList.
            if (_browseImageList == null)
            {
                return;
            }
            if (_delectPicList == null)
            {
                return;
            }

            foreach (PictureBox box in _browseImageList)
            {
                bool notSelected = true;
                foreach (string filePath in _delectPicList)
                {
                    if ((string)box.BackgroundImage.Tag == filePath)
                    {
                        box.Tag = true;
                        box.Image = Properties.Resources.Video_Selected;
                        notSelected = false;
                        break;
                    }
                }
                if (notSelected)
                {
                    box.Tag = false;
                    box.Image = Properties.Resources.Video_NoSelecte;
                }
            }
        }
        #endregion

        #region --end TabPage1

        /// <summary>显示学生桌面摄像头</summary>
        private void btnSeeStudentDesk_Click(object sender, EventArgs e)
        {
            // Switches the main view to the active student's desk camera. It refuses when that
            // camera is unavailable or when the synchronous operation is already
            // EnlargeStudentDeskVideo.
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

            //源起位置状态
            SourceVideoState sourceVideoState = GetSourceVideoState();




            // The source state is read before SwitchLocation moves the desk panel, so
            // RefreshVideoPos below receives the layout as it was before the move.
            SwitchLocation(lbRemoteDesk, pnlRemoteDesk);
            // The operation in effect is the synchronous one while synchronised and the user's own
            // one otherwise. Only EnlargeCoursewareImage needs the PPT buttons repositioned.
            CODE code = _userState.IsSynchronous ? _userState.SynchronousOperator : _userState.OwnOperator;
            switch (code)
            {
                case CODE.EnlargeCoursewareImage:
                    SetPPTButtonLocation(false);
                    break;

            }

            ZalreVia.SwitchVideo(VideoType.StudentDesk, true);

            //请求学生端提高码率
            JSONBitRate packet = new JSONBitRate();
            // A SwitchBitRate packet with HeightBitRate set to true asks the student's client for
            // the higher desk-video bitrate. It goes only to that student's AnyChat id and carries
            // the local id as RemoteAnyChatId.
            packet.RemoteAnyChatId = _localUser.AnyChatId;
            packet.Code = CODE.SwitchBitRate;
            packet.VideoType = VideoType.StudentDesk;
            packet.HeightBitRate = true;
            packet.Nickname = _localUser.Nickname;
            ZalreVia.SendTextMessage(_activeStudentUser.AnyChatId, packet.GetJson());
            RefreshVideoPos(sourceVideoState);

            // IsSeeStudentDesk and the highlighted button colours record that the desk view is on.
            _userState.IsSeeStudentDesk = true;
            btnSeeStudentDesk.BackColor = Color.FromArgb(0, 160, 233);
            btnSeeStudentDesk.ForeColor = Color.White;
        }

        #endregion

        #region //#region 操作绘本

        //选择课件
        private void btnChooseCourseware_Click(object sender, EventArgs e)
        {
            // Lets the user pick courseware or a video through ChooseCourseware. That call returns
            // the chosen index, the indexes of deleted courseware, and a type of 0 for cancel, 1
            // for courseware or 2 for video. A user with control drives the shared (synchronous)
            // state and informs others; a user without control can only change their own view, and
            // only when not synchronised.
            if (IsVisitorOperator())
            {
                return;
            }

            if (_userState.CanControl)
            {
                //检测我的课件列表，能否播放PPT
                int index;
                List<int> deleteTempList;
                int type;//0：取消选择，1：选择课件，2：选择视频
                // isFirst is read before ChooseCourseware so that the list going from empty to
                // non-empty can be detected; that transition enables CanPPT.
                bool isFirst = (_userState.CoursewareImageList.Count == 0);
                bool isSuccess = ChooseCourseware(out index, out deleteTempList, out type);
                if (isFirst && _userState.CoursewareImageList.Count > 0)
                {
                    _userState.CanPPT = true;
                }

                if (type == 1)
                {
                    // For an administrative user, a running video is stopped before courseware
                    // replaces it. The player is stopped, its three native callbacks are reset to
                    // IntPtr.Zero, the playback controls are disabled and set back to zero, and
                    // the others are sent StopVideo.
                    if (isPlaying && _userState.Administrative)
                    {
                        JCPlayer.VideoStop();//停止播放
                        JCPlayer.SetFrameCallback(IntPtr.Zero);
                        JCPlayer.SetVideoDuartionCallback(IntPtr.Zero);
                        JCPlayer.SetgetVideoPositionCallback(IntPtr.Zero);
                        _startPlay = null;
                        isPlaying = false;
                        pnlPPT.BackgroundImage = Properties.Resources.Video_NotPPT;//停止播放背景置灰
                        btnPlay.BackgroundImage = Properties.Resources.start_normal;
                        btnPlay.Enabled = false;//停止播放播放按钮置灰
                        HbarPosition.Enabled = false;//停止播放滚动条置灰
                        HbarPosition.Value = 0;//停止播放滚动条回归
                        lbCurPosition.Text = "00：00：00";//停止播放时间置灰
                        lbduration.Text = "00：00：00";


                        JSONPlayerPacket command = new JSONPlayerPacket();
                        command.Code = JCPLAYERCODE.StopVideo;
                        command.NickName = _localUser.Nickname;
                        command.Value = 0;
                        SendCommandPacket(command);

                        //切换课件，d3d画面不刷新问题。
                        pnlVideo.Parent = tabMember;
                        SetPPTButtonLocation(true);
                    }

                    if (isSuccess)
                    {
                        // The chosen courseware becomes the shared one and opens at page 0, with
                        // the next button shown only when there is more than one page.
                        // Image.FromFile throws if the page file is missing or unreadable.
                        _userState.SynchronousCoursewareImage = _userState.CoursewareImageList[index];
                        _userState.SynchronousCoursewareImageIndex = 0;
                        btnPriorPPT.Visible = false;
                        btnNextPPT.Visible = _userState.SynchronousCoursewareImage.PageCount > 1;
                        pnlPPT.BackgroundImage = Image.FromFile(_userState.SynchronousCoursewareImage.ImageFilePathList[_userState.SynchronousCoursewareImageIndex]);
                        //课件刷新显示

                        btnPushBoard.Visible = true;
                        // An administrative user refreshes the courseware state together with the
                        // deleted indexes; any other user sends the page image to the others
                        // directly.
                        if (_userState.Administrative)
                        {
                            SetCoursewareRefreshState(index, deleteTempList);
                        }
                        else
                        {
                            SendCoursewareImageData();
                        }
                    }
                    else
                    {
                        //删除课件显示
                        if (deleteTempList.Count > 0)
                        {
                            // Even without a successful choice, courseware deleted in the dialog
                            // is still removed from view.
                            SetCoursewareDeleteState(deleteTempList);
                        }

                        //取消UI绑定图片预览
                        if (isFirst && _userState.CoursewareImageList.Count > 0)
                        {
                            DisplayFirstCourseware();
                            //发送第一个课件
                            SendCoursewareImageData();
                        }

                    }
                }
                else if (type == 2)
                {
                    // Video playback only starts while synchronised; otherwise the click has no
                    // further effect.
                    if (!_userState.IsSynchronous)
                    {
                        return;
                    }
                    _userState.SynchronousVideo = _userState.CoursewareVideoList[index];
                    // Setting SynchronousOperator to PlayVideo and moving the PPT panel into place
                    // prepares the shared view. Mouse sharing is switched off, its button is
                    // greyed, and the player starts unpaused.
                    _userState.SynchronousOperator = CODE.PlayVideo;
                    SwitchLocation(lbPPT, pnlPPT);
                    //开始播放
                    btnPlay.Enabled = true;
                    HbarPosition.Enabled = true;
                    isPlaying = true;
                    _mousepic.Visible = false;
                    btnSharingMouse.ForeColor = Color.FromArgb(149, 149, 149);
                    _isShare = false;
                    isPause = false;
                    btnPlay.BackgroundImage = Properties.Resources.pause_normal;
                    ShowControlPanel();
                    // When the PPT panel is the main panel, its background is greyed and
                    // StopVideoBcakWork runs in the background while a waiting dialog is shown. A
                    // click that arrives while the worker is busy returns before starting it
                    // again.
                    if (pnlPPT == _userState.MainPanel)
                    {
                        pnlPPT.BackgroundImage = Properties.Resources.Video_NotPPT;
                        if (this.StopVideoBcakWork.IsBusy)
                        {
                            return;
                        }

                        StopVideoBcakWork.RunWorkerAsync();
                        _frmwatting = new FrmWaitting();
                        // ShowDialog blocks this handler until the waiting form closes.
                        _frmwatting.ShowDialog();
                    }
                }
            }
            else
            {
                // Without control, the user can only change their own courseware view, and only
                // while not synchronised.
                if (!_userState.IsSynchronous)
                {
                    //检测我的课件列表，能否播放PPT
                    int index;
                    bool isFirst = (_userState.CoursewareImageList.Count == 0);
                    List<int> deleteTempList;
                    int type;// 0：取消选择，1：选择课件，2：选择视频
                    bool isSuccess = ChooseCourseware(out index, out deleteTempList, out type);
                    if (isFirst && _userState.CoursewareImageList.Count > 0)
                    {
                        _userState.CanPPT = true;
                    }


                    //删除课件显示
                    if (deleteTempList.Count > 0)
                    {
                        // Unlike the controlling branch, deleted courseware is reflected here for
                        // every type, including cancel.
                        SetCoursewareDeleteState(deleteTempList);
                    }

                    if (type == 1)
                    {

                        if (isSuccess)
                        {
                            // The own courseware opens at page 0 in the local panel only; nothing
                            // is sent to others.
                            _userState.OwnCoursewareImage = _userState.CoursewareImageList[index];
                            _userState.OwnCoursewareImageIndex = 0;
                            btnPriorPPT.Visible = false;
                            btnNextPPT.Visible = _userState.OwnCoursewareImage.PageCount > 1;
                            pnlPPT.BackgroundImage = Image.FromFile(_userState.OwnCoursewareImage.ImageFilePathList[_userState.OwnCoursewareImageIndex]);
                            return;
                        }

                        //取消UI绑定图片预览
                        if (isFirst && _userState.CoursewareImageList.Count > 0)
                        {
                            // After a cancelled choice that still added the first courseware, the
                            // courseware returned by GetFirstCourseware is shown.
                            _userState.OwnCoursewareImage = GetFirstCourseware();
                            _userState.OwnCoursewareImageIndex = 0;
                            btnPriorPPT.Visible = false;
                            btnNextPPT.Visible = _userState.OwnCoursewareImage.PageCount > 1;
                            pnlPPT.BackgroundImage = Image.FromFile(_userState.OwnCoursewareImage.ImageFilePathList[_userState.OwnCoursewareImageIndex]);
                            return;
                        }
                    }
                    else if (type == 2 && !_userState.IsSynchronous)
                    {
                        // Videos cannot be played outside synchronised mode, so the user is told
                        // to synchronise first.
                        MessageBox.Show("播放视频必须在同步情况下进行，请改成与学生同步后再试");
                    }

                }


            }






        }

        /// <summary>
        /// Registers the frame, duration and position callbacks with the native player and then
        /// starts playback of the path in arg. The object parameter matches
        /// ParameterizedThreadStart, and arg must be a StringBuilder or the cast throws. The
        /// delegates handed to GetFunctionPointerForDelegate are members of the form, which keeps
        /// them reachable while the player can still call through the pointers.
        /// </summary>
        private void fnVideoStart(object arg)
        {


            JCPlayer.SetFrameCallback(Marshal.GetFunctionPointerForDelegate(frameCallback));
            JCPlayer.SetVideoDuartionCallback(Marshal.GetFunctionPointerForDelegate(getvideoduartion));
            JCPlayer.SetgetVideoPositionCallback(Marshal.GetFunctionPointerForDelegate(getvideoposition));


            StringBuilder path = (StringBuilder)arg;







            // isPlaying is set before exe_main, so the flag already reads true while the player
            // starts.
            isPlaying = true;

            JCPlayer.exe_main(path);





        }


        /// <summary>
        /// Acts only for an administrative user. If the bottom panel is not parented to the form,
        /// its click handler is called first; the video control panel is then moved onto the form
        /// at a fixed position and raised above other controls. HideControlPanel returns it to
        /// tabMember.
        /// </summary>
        private void ShowControlPanel()
        {
            if (_userState.Administrative)
            {
                if (btnButtom.Parent != this)
                {
                    btnButtom_Click(null, null);
                }

                pnlVideo.Left = 495;//495=（980-（12+13+12+157+12+151+12+13+12）-470）/2
                pnlVideo.Top = 595;
                pnlVideo.Parent = this;
                pnlVideo.BringToFront();
            }
        }

        private void HideControlPanel()
        {
            pnlVideo.Parent = tabMember;
        }

        #endregion

        #region --end TabPage2

        /// <summary>
        /// Marks the pending web request as aborted. SwitchOnRoomState reads this flag when an
        /// exception arrives.
        /// </summary>
        private void CancelWebRequest()
        {
            _webRequest.IsAbort = true;
        }

        //开关设置状态
        private bool SwitchOnRoomState()
        {
            try
            {
                // IsAbort is reset at the start so that a cancel from an earlier request does not
                // affect this one. The request sends the current room id with the chosen quality
                // and charging type, and on success the id returned by the service replaces
                // _teacherCourse.UserOnRoomId.
                _webRequest.IsAbort = false;
                LanriLor.WebReference.MyWebService curService = new LanriLor.WebReference.MyWebService();
                OnRoomStateInfo onRoomStateInfo = new OnRoomStateInfo();
                onRoomStateInfo.OnRoomType = OnRoomType.Administrator;
                onRoomStateInfo.UserOnRoomId = _teacherCourse.UserOnRoomId;
                onRoomStateInfo.VideoQuality = _webRequest.ChooseVideoQuality;//2018-10-15添加
                onRoomStateInfo.ChargingType = _webRequest.ChargingType;//2018-10-30添加
                IdResult idResult = curService.SwitchOnRoomState(0, onRoomStateInfo);

                // WebUtility.Check decides from the result's success and version flags, and a
                // false result ends the call with false.
                if (!WebUtility.Check(_webRequest, idResult.IsSuccess, idResult.IsCurrentVersion, idResult.ErrorPrompt))
                {
                    return false;
                }
                _teacherCourse.UserOnRoomId = idResult.Id;
            }
            catch (Exception ex)
            {
                // An exception that arrives after CancelWebRequest has set IsAbort is not
                // reported, and control falls through to return true. Otherwise the message is
                // kept in ErrorPrompt for the caller to show.
                if (!_webRequest.IsAbort)
                {
                    _webRequest.ErrorPrompt = ex.Message;
                    return false;
                }
            }
            return true;
        }


        private void btnChooseVideoQuality_Click(object sender, EventArgs e)
        {
            // Opens the quality dialog preset to the current quality. The chosen quality and the
            // charging type (TestFree in patrol mode, OnlyOne otherwise) are stored in _webRequest
            // before the checks below, so they remain there even when the change is refused or
            // cancelled.
            FrmChooseVideoQuality frmChooseVideoQuality = new FrmChooseVideoQuality(_configData.VideoQuality);
            if (frmChooseVideoQuality.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            _webRequest.ChooseVideoQuality = frmChooseVideoQuality.GetChooseVideoQuality();
            _webRequest.ChargingType = _isStartPatrol ? ChargingType.TestFree : ChargingType.OnlyOne;

            
            //2018-10-15码流标清只能是一对一的情况
            if (_webRequest.ChooseVideoQuality == VideoQuality.FreeAdmission || _webRequest.ChooseVideoQuality == VideoQuality.HighFreeAdmission)
            {
                
                // FreeAdmission and HighFreeAdmission are refused when _displayRemoteUserList has
                // any entries. No web request is made in that case.
                if (_displayRemoteUserList.Count>0 )
                {
                    string messageStr = "设置失败！只有一个学生的情况下才能设置标清模式！";
                    Utility.PubUtility.MessageBoxTimeoutA(new IntPtr(0), messageStr, "提示", 0, 0, 3000);
                    return;
                }
            }

            //尽在免费模式下显示免费时长
            if (_webRequest.ChooseVideoQuality != VideoQuality.FreeAdmission && _webRequest.ChooseVideoQuality != VideoQuality.HighFreeAdmission)
            {
                // Free minutes are reset to 0 for any quality other than the two free ones.
                _count.FreeMinutes = 0;
            }

            // The request runs inside FrmWebRequest, with SwitchOnRoomState as the work and
            // CancelWebRequest as the cancel action. Abort returns silently and No shows
            // ErrorPrompt; any other result goes on to apply the new settings.
            FrmWebRequest frmWebRequest = new FrmWebRequest();
            frmWebRequest.SetEven(SwitchOnRoomState, CancelWebRequest);
            DialogResult dr = frmWebRequest.ShowDialog();
            switch (dr)
            {
                case DialogResult.Abort:
                    return;

                case DialogResult.No:
                    MessageBox.Show(_webRequest.ErrorPrompt);
                    return;
            }





            //视频设置项
            ConfigUtility.ConfigData configData = ConfigUtility.GetVideoSetByQuality(_webRequest.ChooseVideoQuality);

            // Only the resolution, bitrate and frame-rate fields and the quality itself are copied
            // from the preset; all other _configData fields keep their values.
            _configData.HeadResolution = configData.HeadResolution;
            _configData.DeskResolution = configData.DeskResolution;
            _configData.HighBitrate = configData.HighBitrate;
            _configData.LowBitrate = configData.LowBitrate;
            _configData.HeadFps = configData.HeadFps;
            _configData.DeskFps = configData.DeskFps;
            _configData.VideoQuality = _webRequest.ChooseVideoQuality;

            //2018-10-15修改视屏设置
            JSONVideoSet jsonPackenjsonPacket = new JSONVideoSet();
            // SwitchVideoSet tells every user the new quality, and then the local video is stopped
            // and started again with the updated _configData.
            jsonPackenjsonPacket.Code = CODE.SwitchVideoSet;
            jsonPackenjsonPacket.Nickname = _localUser.Nickname;
            jsonPackenjsonPacket.VideoQuality = _configData.VideoQuality;
            
            //开关自己视频
            ZalreVia.SendTextMessageToAll(jsonPackenjsonPacket.GetJson());
            EndLocalVideo();
            ZalreVia.StartLocalVideo(pnlLocalHead, pnlLocalDesk, _configData, true,_localUser.AnyChatId);
        }

       
       

        #endregion





    }
}
