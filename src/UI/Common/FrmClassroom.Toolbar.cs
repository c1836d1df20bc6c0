/*
 * Runs the classroom form's toolbar and side controls: paging through a folder of images and
 * marking them for deletion, choosing courseware or video, handing back control, ending the class,
 * screen recording and switching video quality. The thumbnail strip keeps two kinds of state in
 * step. _userState.BrowseImageList and BrowseImageIndex give the paths and the first one shown.
 * The reused _browseImageList tiles keep a bool selection flag in Tag and a file path in
 * BackgroundImage.Tag. _delectPicList gathers selected paths across pages, and checkSelected
 * repaints the marks after each page move. Changes are announced to other participants as JSON
 * packets sent through ZalreVia.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using LanriLor.WebReference;
using LanriLor.AnyChat;
using System.IO;
using System.Threading;
using LanriLor.Utility;
using LanriLor.Model;
using System.Text;
using Control = System.Windows.Forms.Control;
using PictureBox = System.Windows.Forms.PictureBox;
using System.Linq;
using System.Timers;

namespace LanriLor.UI.Common
{
    public partial class FrmClassroom : Form
    {
        /// <summary>
        /// Toggles a tile's selection. The bool in pb.Tag says whether the tile is marked now. The
        /// overlay Image switches between the selected and unselected marks, and the path held in
        /// BackgroundImage.Tag is removed from or added to _delectPicList. The flag is flipped only
        /// after the list is updated, so Tag must already hold a bool, as checkSelected sets it.
        /// </summary>
        private void image_MouseClick(object sender, MouseEventArgs e)
        {
            PictureBox pb = (PictureBox)sender;
            if ((bool)pb.Tag)
            {
                pb.Image = LanriLor.Properties.Resources.Video_NoSelecte;
                //删除列表中的文件路径.
                this._delectPicList.Remove((String)pb.BackgroundImage.Tag);
            }
            else
            {
                pb.Image = LanriLor.Properties.Resources.Video_Selected;
                //添加文件路径到删除列表.
                if (this._delectPicList == null)
                {
                    this._delectPicList = new List<string>();
                }
                this._delectPicList.Add((String)pb.BackgroundImage.Tag);
            }
            //将tag属性的bool变成反向的.
            pb.Tag = !(bool)pb.Tag;
        }

        /// <summary>
        /// Only makes buttons visible. Hiding a side at the start or end of the list is left to the
        /// paging handlers, which call this for the side that can still move.
        /// </summary>
        private void SetImageButtonCanVisible(ButtonLocation buttonLocation)
        {
            switch (buttonLocation)
            {
                case ButtonLocation.Left:
                    this.btnPriorOneImage.Visible = true;
                    this.btnPriorBatchImage.Visible = true;
                    break;

                case ButtonLocation.Right:
                    this.btnNextOneImage.Visible = true;
                    this.btnNextBatchImage.Visible = true;
                    break;
            }
        }

        private void btnChooseFolder_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            // Browsing starts at the desktop; cancelling the dialog leaves the current folder,
            // strip and selection untouched.
            this.folderBrowserDialog.RootFolder = Environment.SpecialFolder.DesktopDirectory;
            if (this.folderBrowserDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // Selected paths belong to the previous folder, so they are dropped before the strip
            // is reloaded, and checkSelected then clears every tile's mark.
            if (this._delectPicList != null)
            {
                this._delectPicList.Clear();
            }
            GetBrowseImageList(this.folderBrowserDialog.SelectedPath);
            this.checkSelected();
        }

        /// <summary>
        /// Steps the window back by one path without reloading every tile. The tile at position 5
        /// is moved to the front of _browseImageList and given the path at the new
        /// BrowseImageIndex. Then all tiles are laid out again at INTERVAL times their position.
        /// For example, with BrowseImageIndex 4 the index becomes 3 and the moved tile shows
        /// BrowseImageList[3]. The Next side is always shown afterwards, because stepping back
        /// leaves at least one later path.
        /// </summary>
        private void btnPriorOneImage_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            //最后一张图变成第一张.
            PictureBox pic = _browseImageList[5];
            _browseImageList.Remove(pic);
            _browseImageList.Insert(0, pic);
            // The Prior buttons are hidden once index 0 is reached, which keeps this decrement
            // from going below zero through the UI.
            _userState.BrowseImageIndex--;
            pic.BackgroundImage = GetImageFile(_userState.BrowseImageList[_userState.BrowseImageIndex]);
            pic.BackgroundImage.Tag = _userState.BrowseImageList[_userState.BrowseImageIndex];

            for (int i = 0; i < DISPLAYIMAGE; i++)
            {
                // Left positions follow list order, so after the rotation the moved tile lands at
                // Left 0 and every other tile shifts one slot right.
                _browseImageList[i].Left = INTERVAL * i;
            }

            if (_userState.BrowseImageIndex == 0)
            {
                this.btnPriorOneImage.Visible = false;
                this.btnPriorBatchImage.Visible = false;
            }
            else
            {
                SetImageButtonCanVisible(ButtonLocation.Left);
            }
            SetImageButtonCanVisible(ButtonLocation.Right);
            //检查是选中还是没选中
            this.checkSelected();
        }

        /// <summary>
        /// Mirrors the one-step move back. The first tile moves to the end and is loaded with the
        /// path just past the window, BrowseImageList[BrowseImageIndex + DISPLAYIMAGE], which is
        /// read before the index is incremented. Hiding the Next buttons when the window reaches
        /// Count is what keeps the next click from indexing past the list.
        /// </summary>
        private void btnNextOneImage_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            PictureBox pic = _browseImageList[0];
            _browseImageList.Remove(pic);
            _browseImageList.Add(pic);
            pic.BackgroundImage = GetImageFile(_userState.BrowseImageList[_userState.BrowseImageIndex + DISPLAYIMAGE]);
            pic.BackgroundImage.Tag = _userState.BrowseImageList[_userState.BrowseImageIndex + DISPLAYIMAGE];

            for (int i = 0; i < DISPLAYIMAGE; i++)
            {
                _browseImageList[i].Left = INTERVAL * i;
            }

            _userState.BrowseImageIndex++;
            // Example: with 10 paths and a window of 4, moving from index 5 to 6 gives 6 + 4 ==
            // 10, so this is the last window and the Next buttons are hidden.
            if (_userState.BrowseImageIndex + DISPLAYIMAGE == _userState.BrowseImageList.Count)
            {
                this.btnNextOneImage.Visible = false;
                this.btnNextBatchImage.Visible = false;
            }
            else
            {
                SetImageButtonCanVisible(ButtonLocation.Right);
            }
            SetImageButtonCanVisible(ButtonLocation.Left);
            //检查是选中还是没选中
            this.checkSelected();
        }

        /// <summary>
        /// Jumps back a whole window and reloads every tile in place, without rotating them. The
        /// start is clamped at 0. For example, index 3 with a window of 4 gives -1, which is
        /// clamped to 0, so paths 0 to 3 are shown and the Prior buttons are hidden.
        /// </summary>
        private void btnPriorBatchImage_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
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
            if (index == 0)
            {
                this.btnPriorOneImage.Visible = false;
                this.btnPriorBatchImage.Visible = false;
            }
            // Moving back always leaves later paths, so the Next side is made visible.
            SetImageButtonCanVisible(ButtonLocation.Right);
            //检查是选中还是没选中
            checkSelected();
        }

        /// <summary>
        /// Jumps forward a whole window. If that would run past the end, the window is pinned to
        /// the last DISPLAYIMAGE paths instead. For example, with 10 paths, a window of 4 and index
        /// 5, 9 + 4 &gt; 10, so index becomes 6 and the tiles show paths 6 to 9. Since 6 + 4 == 10,
        /// the Next buttons are hidden.
        /// </summary>
        private void btnNextBatchImage_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            int index = _userState.BrowseImageIndex + DISPLAYIMAGE;
            if (index + DISPLAYIMAGE > _userState.BrowseImageList.Count)
            {
                index = _userState.BrowseImageList.Count - DISPLAYIMAGE;
            }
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
            checkSelected();
        }

        /// <summary>
        /// Opens the pnlControl pop-up. It is refused while _isStartPatrol is set, which is checked
        /// before the visitor test. A mouse-down on the form closes it again in
        /// FrmClassroom_MouseDown.
        /// </summary>
        private void btnControl_Click(object sender, EventArgs e)
        {
            if (_isStartPatrol)
            {
                PubUtility.MessageBoxTimeoutA((IntPtr)0, "巡场模式下不允许的操作！", "提示", 0, 0, 3000);
                return;
            }
            if (IsVisitorOperator())
            {
                return;
            }
            this.pnlControl.Visible = true;
        }

        private void lbHandOverControl_MouseEnter(object sender, EventArgs e)
        {
            // Hover highlight for the hand-over label; MouseLeave restores the resting image and
            // the system text colour.
            Label lb = (Label)sender;
            lb.Image = LanriLor.Properties.Resources.Video_ChangeControl2;
            lb.ForeColor = Color.White;
        }

        private void lbHandOverControl_MouseLeave(object sender, EventArgs e)
        {
            Label lb = (Label)sender;
            lb.Image = LanriLor.Properties.Resources.Video_ChangeControl1;
            lb.ForeColor = SystemColors.ControlText;
        }

        private void FrmClassroom_MouseDown(object sender, MouseEventArgs e)
        {
            this.pnlControl.Visible = false;
        }

        /// <summary>
        /// Gives up control. SetControl(false) runs first. Then the synchronise, apply-host and
        /// push-board buttons go back to their resting images and text. Last, an
        /// AlreadyCancelControl packet with the local nickname is sent only to
        /// _teacherAndStudentUser.Teacher.AnyChatId.
        /// </summary>
        private void CancelControl()
        {
            SetControl(false);
            this.btnSynchronous.BackgroundImage = LanriLor.Properties.Resources.Video_Synchronization;
            this.btnNotSynchronous.BackgroundImage = LanriLor.Properties.Resources.Video_NotSynchronization;
            this.btnApplyHost.ForeColor = Color.FromArgb(0, 160, 233);
            this.btnApplyHost.BackgroundImage = LanriLor.Properties.Resources.Video_Operator;
            this.btnApplyHost.Text = "申请主讲";
            this.btnPushBoard.Visible = false;

            JSONPacket jp = new JSONPacket();
            jp.Code = CODE.AlreadyCancelControl;
            jp.Nickname = _localUser.Nickname;
            ZalreVia.SendTextMessage(_teacherAndStudentUser.Teacher.AnyChatId, jp.GetJson());
        }

        private void btnHandOverControl_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            CancelControl();
        }

        /// <summary>
        /// Each MouseEnter and MouseLeave pair like this one only swaps a button's background
        /// image, with Leave restoring the resting one; no state changes.
        /// </summary>
        private void btnPriorPPT_MouseEnter(object sender, EventArgs e)
        {
            btnPriorPPT.BackgroundImage = LanriLor.Properties.Resources.Video_LeftShift2;
        }

        private void btnPriorPPT_MouseLeave(object sender, EventArgs e)
        {
            btnPriorPPT.BackgroundImage = LanriLor.Properties.Resources.Video_LeftShift4;
        }

        private void btnNextPPT_MouseEnter(object sender, EventArgs e)
        {
            btnNextPPT.BackgroundImage = LanriLor.Properties.Resources.Video_MoveRight2;
        }

        private void btnNextPPT_MouseLeave(object sender, EventArgs e)
        {
            btnNextPPT.BackgroundImage = LanriLor.Properties.Resources.Video_MoveRight4;
        }

        private void btnMinimize_Click(object sender, EventArgs e)
        {
            
            this.WindowState = FormWindowState.Minimized;
        }

        // 结束课堂，下课
        private void EndLessons()
        {
            // Runs on its own thread, started from btnClassIsOver_Click, so the form can close
            // without waiting. Any exception from the service call is caught and not reported, and
            // nothing here touches the UI.
            try
            {
                MyWebService service = new MyWebService();
                service.EndLessons(0, _teacherCourse.UserOnRoomId);
            }
            catch (Exception ex) { }
        }

        // 下课要做的动作
        private void ClassOver()
        {
            // 通知学生端，我离开了, 取学生端视频，桌面视频组件.
            JSONPacket jp = new JSONPacket();
            // All participants are told through SendTextMessageToAll before local teardown begins.
            jp.Code = CODE.ClassOver;
            jp.Nickname = _localUser.Nickname;
            ZalreVia.SendTextMessageToAll(jp.GetJson());

            // Recording is shut down the same way as in lbScreencapStop_Click: the panel is
            // hidden, both recording timers stop, and the recorder form is closed and disposed if
            // one exists.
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

            // DialogResult.No is the value the caller of ShowDialog receives; Close then ends the
            // form.
            this.DialogResult = DialogResult.No;
            this.Close();
        }

        private void btnClassIsOver_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            MessageBoxButtons mb = MessageBoxButtons.OKCancel;
            DialogResult result = MessageBox.Show("确定要下课吗?", "下课", mb);
            // After confirmation, the server call runs on a new thread while isClassOver is set
            // and ClassOver closes the form on the UI thread, so closing does not wait for the web
            // request.
            if (result == DialogResult.OK)
            {
                // 告诉服务器端，我结束课程了
                Thread t = new Thread(EndLessons);

                t.Start();

                isClassOver = true;
                ClassOver();
            }
        }

        // 点击关闭了别人进入的提示，最好不再闪烁
        private void btnClosePrompt_Click(object sender, EventArgs e)
        {
            this.pnlLeaveUser.Visible = false;
        }

        private void btnscreencap_Click(object sender, EventArgs e)
        {
            // While OPEN_FLAG is false and a recorder exists, it is already open, so it is restored
            // and brought to the front instead of opening a second one; toggling TopMost raises it
            // without leaving it pinned on top.
            if (!LanriLor.Utility.PubUtility.OPEN_FLAG && _screencap != null)
            {
                _screencap.WindowState = FormWindowState.Normal;
                _screencap.TopMost = true;
                _screencap.TopMost = false;
                return;
            }
            // Clearing OPEN_FLAG here sends the next click into the restore branch above, for as
            // long as _screencap is set.
            LanriLor.Utility.PubUtility.OPEN_FLAG = false;
            if (IsVisitorOperator())
            {
                return;
            }
            // The new recorder gets the current main panel's Location and Size through
            // getRectangle before it is shown, so it follows whichever panel is main at the moment
            // of the click.
            _screencap = new GallaVex.Screencap();
            _screencap.getRectangle(_userState.MainPanel.Location, _userState.MainPanel.Size);
            _screencap.Show();
        }



        private void btnPhotograph_MouseEnter(object sender, EventArgs e)
        {
            btnPhotograph.BackgroundImage = LanriLor.Properties.Resources.Video_Photograph1;
        }

        private void btnPhotograph_MouseLeave(object sender, EventArgs e)
        {
            btnPhotograph.BackgroundImage = LanriLor.Properties.Resources.Video_Photograph2;
        }

        private void btnscreencap_MouseEnter(object sender, EventArgs e)
        {
            btnscreencap.BackgroundImage = LanriLor.Properties.Resources.Video_screencap1;
        }

        private void btnscreencap_MouseLeave(object sender, EventArgs e)
        {
            btnscreencap.BackgroundImage = LanriLor.Properties.Resources.Video_screencap2;
        }

        private void btnControl_MouseEnter(object sender, EventArgs e)
        {
            btnControl.BackgroundImage = LanriLor.Properties.Resources.Video_Control2;
            btnControl.ForeColor = Color.FromArgb(99, 185, 224);
        }

        private void btnControl_MouseLeave(object sender, EventArgs e)
        {
            btnControl.BackgroundImage = LanriLor.Properties.Resources.Video_Control1;
            btnControl.ForeColor = Color.FromArgb(0, 160, 233);
        }

        private void btnClassIsOver_MouseEnter(object sender, EventArgs e)
        {
            btnClassIsOver.BackgroundImage = LanriLor.Properties.Resources.Video_ClassIsOver2;
        }

        private void btnClassIsOver_MouseLeave(object sender, EventArgs e)
        {
            btnClassIsOver.BackgroundImage = LanriLor.Properties.Resources.Video_ClassIsOver111;
        }


        /// <summary>
        /// Hides both operator labels on a click. If either label is null, the click does nothing.
        /// </summary>
        private void pnlFirstRemoteHead_MouseClick(object sender, MouseEventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }
            //自身与远程用户异常判断
            if (_lbOpereatorNo == null)
            {
                return;
            }
            if (_lbOpereatorYes == null)
            {
                return;
            }
            this._lbOpereatorYes.Visible = false;
            this._lbOpereatorNo.Visible = false;
        }

        /// <summary>
        /// While the pointer is over the raise-hands label, timer is stopped and the label offers
        /// cancelling. MouseLeave restarts timer and restores the label text, so these two handlers
        /// must stay paired.
        /// </summary>
        private void lbRaiseHands_MouseEnter(object sender, EventArgs e)
        {
            timer.Enabled = false;
            this.lbRaiseHands.Text = "取消";
        }

        private void lbRaiseHands_MouseLeave(object sender, EventArgs e)
        {
            timer.Enabled = true;
            this.lbRaiseHands.Text = "举手";
        }

        /// <summary>
        /// 删除选中的图片.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeletePic_Click(object sender, EventArgs e)
        {
            // Null and empty both mean nothing is selected, so the user is asked to select first.
            if (this._delectPicList == null 
                || this._delectPicList.Count ==0)
            {
                PubUtility.MessageBoxTimeoutA((IntPtr)0, "请先选择需要删除的图片", "提示", 0, 0, 3000);
                return;
            }
            // Each selected path is deleted from disk, including paths selected on pages not
            // currently shown, since _delectPicList spans the whole folder.
            foreach (string str in this._delectPicList)
            {
                File.Delete(str);
            }
            this._delectPicList.Clear(); 
            // The strip is rebuilt from the folder the dialog last returned, so deleted files drop
            // out. With the list cleared, checkSelected then unmarks every tile.
            GetBrowseImageList(this.folderBrowserDialog.SelectedPath);
            this.checkSelected();
        }

        /// <summary>
        /// 检查一下此页面中是否有被选中的图片.
        /// </summary>
        private void checkSelected()
        {
            // Repaints the marks after tiles change their paths. Each tile is marked, and its bool
            // Tag set, exactly when its BackgroundImage.Tag path is found in _delectPicList by
            // string equality. With a null strip or a null list, no tile is touched.
            if (this._browseImageList == null)
            {
                return;
            }
            if (this._delectPicList == null)
            {
                return;
            }
            foreach (PictureBox pb in this._browseImageList)
            {
                bool bIsNoSelected = true;
                foreach (string path in this._delectPicList)
                {
                    if ((string)pb.BackgroundImage.Tag == path)
                    {
                        pb.Tag = true;
                        pb.Image = LanriLor.Properties.Resources.Video_Selected;
                        bIsNoSelected = false;
                        break;
                    }
                }
                if (bIsNoSelected)
                {
                    pb.Tag = false;
                    pb.Image = LanriLor.Properties.Resources.Video_NoSelecte;
                }
            }
        }

        /// <summary>
        /// Enlarges the active student's desk video. It does nothing without an active student. It
        /// refuses when that student's desk camera is unavailable or the synchronous operator
        /// already is EnlargeStudentDeskVideo.
        /// </summary>
        private void btnSeeStudentDesk_Click(object sender, EventArgs e)
        {
            //教师端无活动学生
            if (this._activeStudentUser == null)
            {
                return;
            }
            //学生桌面摄像头无法使用
            if (!this._activeStudentUser.DeskCamerasAvailable)
            {
                MessageBox.Show("学生桌面摄像头无法使用");
                return;
            }
            if (this._userState.SynchronousOperator == CODE.EnlargeStudentDeskVideo)
            {
                MessageBox.Show("当前已是放大学生桌面模式！");
                return;
            }

            //获取课件或视频的状态.
            SourceVideoState sourceVideoState = GetSourceVideoState();

            //调换视频位置
            this.SwitchLocation(this.lbRemoteDesk, this.pnlRemoteDesk);

            //如果是在课件或视频情况下显示学生桌面，将pnlPPT隐藏
            CODE operatorX = _userState.IsSynchronous ? _userState.SynchronousOperator
                       : _userState.OwnOperator;

            // 隐藏课件
            if (operatorX == CODE.EnlargeCoursewareImage)
            {
                // The operator is taken from the synchronous state when synchronised and from the
                // user's own state otherwise. When that operator is the enlarged courseware image,
                // SetPPTButtonLocation(false) runs.
                SetPPTButtonLocation(false);
            }

            // 当有远程学生而且此学生请求观看桌面视频则可
            ZalreVia.SwitchVideo(Model.VideoType.StudentDesk, true);


            // The student is asked to switch its desk video to the high bit rate. RemoteAnyChatId
            // carries the local AnyChat id, so the packet names who asked.
            JSONBitRate bitRate = new JSONBitRate();
            bitRate.RemoteAnyChatId = _localUser.AnyChatId;
            bitRate.Code = CODE.SwitchBitRate;
            bitRate.VideoType = Model.VideoType.StudentDesk;
            bitRate.HeightBitRate = true;
            bitRate.Nickname = this._localUser.Nickname;

            ZalreVia.SendTextMessage(this._activeStudentUser.AnyChatId, bitRate.GetJson());

            // The state passed here was taken by GetSourceVideoState before SwitchLocation changed
            // the panels.
            RefreshVideoPos(sourceVideoState);
            // IsSeeStudentDesk and the highlighted button colours record that the desk view is on;
            // nothing in this handler resets them.
            this._userState.IsSeeStudentDesk = true;
            btnSeeStudentDesk.BackColor = Color.FromArgb(0, 160, 233);
            btnSeeStudentDesk.ForeColor = Color.White;
        }

        private void btnChooseCourseware_Click(object sender, EventArgs e)
        {
            if (IsVisitorOperator())
            {
                return;
            }

            // Two paths. With CanControl, a choice changes the synchronous courseware or video and
            // is announced to others. Without it, only the user's own courseware view changes, and
            // only while not synchronised.
            if (this._userState.CanControl)  //真有控制权限直接播放课件或视频
            {
                int index;
                List<int> deleteList;
                int type;
                // Whether the list was empty is captured before ChooseCourseware, whose outputs
                // include deleted positions. CanPPT is switched on when the list went from empty
                // to non-empty. The branches below treat type 1 as courseware and type 2 as video.
                bool isFirstItem = (this._userState.CoursewareImageList.Count == 0);
                bool isChooseImage = ChooseCourseware(out  index, out deleteList, out type);

                //是否要选择第一个可以预览的课件
                if (isFirstItem
                    && this._userState.CoursewareImageList.Count > 0)
                {
                    this._userState.CanPPT = true;
                }
                if (type == 1) //课件
                {
                    // Picking courseware while a video plays as the administrative user stops the
                    // player first. The native callbacks are cleared with IntPtr.Zero and the play
                    // controls and position labels are reset. A StopVideo packet goes to the
                    // others, and pnlVideo is returned to pnlVideoControl.
                    if (isPlaying && this._userState.Administrative)
                    {
                        JCPlayer.VideoStop();
                        JCPlayer.SetFrameCallback(IntPtr.Zero);
                        JCPlayer.SetVideoDuartionCallback(IntPtr.Zero);
                        JCPlayer.SetgetVideoPositionCallback(IntPtr.Zero);
                        _startPlay = null;
                        isPlaying = false;
                        pnlPPT.BackgroundImage = Properties.Resources.Video_NotPPT;
                        btnPlay.BackgroundImage = Properties.Resources.start_normal;
                        btnPlay.Enabled = false;
                        ((Control)HbarPosition).Enabled = false;
                        HbarPosition.Value = 0;
                        lbCurPosition.Text = "00：00：00";
                        lbduration.Text = "00：00：00";
                        JSONPlayerPacket JCpacket = new JSONPlayerPacket();
                        JCpacket.Code = JCPLAYERCODE.StopVideo;
                        JCpacket.NickName = _localUser.Nickname;
                        JCpacket.Value = 0;
                        SendCommandPacket(JCpacket);

                        //将视频框放回pnlVideoControl的上面
                        pnlVideo.Parent = pnlVideoControl;
                        //隐藏课件
                        SetPPTButtonLocation(true);
                    }
                    if (isChooseImage)//有课件则播放课件
                    {
                        // A new choice always opens at page 0, so Prior is hidden and Next is
                        // shown only when the courseware has more than one page; the page image is
                        // loaded from its file path.
                        this._userState.SynchronousCoursewareImage = this._userState.CoursewareImageList[index];
                        this._userState.SynchronousCoursewareImageIndex = 0;
                        this.btnPriorPPT.Visible = false;
                        this.btnNextPPT.Visible = (this._userState.SynchronousCoursewareImage.PageCount > 1);

                        this.pnlPPT.BackgroundImage = Image.FromFile(this._userState.SynchronousCoursewareImage.ImageFilePathList[this._userState.SynchronousCoursewareImageIndex]);

                        this.btnPushBoard.Visible = true;
                        //如果是主讲，则发送列表刷新信息包，否则发送课件列表.
                        if (this._userState.Administrative)
                        {
                            // SetCoursewareRefreshState gets the chosen index and the deleted
                            // positions; the other branch sends the courseware data itself.
                            SetCoursewareRefreshState(index, deleteList);
                        }
                        else
                        {
                            SendCoursewareImageData();
                        }
                    }
                    else//否则让他回到选择前的课件
                    {
                        // When nothing was chosen, deletions made in the dialog are still applied.
                        // If the list has just gained its first items, the first courseware is
                        // shown and its data sent.
                        if (deleteList.Count > 0)
                        {
                            SetCoursewareDeleteState(deleteList);
                        }
                        //如果是主讲，则默认显示一个课件
                        if (isFirstItem
                            && this._userState.CoursewareImageList.Count > 0)
                        {
                            DisplayFirstCourseware();
                            SendCoursewareImageData();
                        }
                    }
                }
                else if (type == 2)//视频
                {
                    // Video is played only in synchronous mode; otherwise the choice is dropped
                    // without a message.
                    if (!this._userState.IsSynchronous)
                    {
                        return;
                    }
                    // Starting a video makes PlayVideo the synchronous operator and enables the
                    // play controls with the pause image. It also turns off mouse sharing, and for
                    // the administrative user ShowControlPanel moves the video panel onto the
                    // form.
                    this._userState.SynchronousVideo = _userState.CoursewareVideoList[index];
                    //最近操作者设为视频***********
                    this._userState.SynchronousOperator = CODE.PlayVideo;
                    this.SwitchLocation(lbPPT, pnlPPT);
                    btnPlay.Enabled = true;
                    ((Control)HbarPosition).Enabled = true;
                    isPlaying = true;
                    this._mousepic.Visible = false;
                    this.btnSharingMouse.ForeColor = Color.FromArgb(149, 149, 149);
                    this._isShare = false;
                    this.isPause = false;
                    this.btnPlay.BackgroundImage = Properties.Resources.pause_normal;
                    this.ShowControlPanel();
                    if (this.pnlPPT == this._userState.MainPanel)
                    {
                        pnlPPT.BackgroundImage = Properties.Resources.Video_NotPPT;
                        // The IsBusy check matters because RunWorkerAsync throws while a
                        // BackgroundWorker is still running; returning also skips a second waiting
                        // dialog.
                        if (StopVideoBcakWork.IsBusy)
                        {
                            return;
                        }
                        StopVideoBcakWork.RunWorkerAsync();
                        _frmwatting = new FrmWaitting();
                        this._frmwatting.ShowDialog();
                    }
                }
            }
            else //只有课件选择权限
            {
                //如果不是同步状态下，只能选择课件播放
                if (!this._userState.IsSynchronous)
                {
                    // Without control and outside synchronous mode, a choice changes only the Own
                    // courseware state shown locally and sends no packet. A video choice here only
                    // gets a message.
                    int index;
                    List<int> deleteList;
                    int type;
                    bool isDefaultItem = (this._userState.CoursewareImageList.Count == 0);
                    bool isChooseImage = ChooseCourseware(out  index, out deleteList, out type);
                    //是否要选择第一个可以预览的课件
                    if (isDefaultItem
                        && this._userState.CoursewareImageList.Count > 0)
                    {
                        this._userState.CanPPT = true;
                    }
                    if (type == 1)
                    {
                        if (deleteList.Count > 0)
                        {
                            SetCoursewareDeleteState(deleteList);
                        }
                        //有课件则播放课件
                        if (isChooseImage)
                        {
                            this._userState.OwnCoursewareImage = this._userState.CoursewareImageList[index];
                            this._userState.OwnCoursewareImageIndex = 0;
                            this.btnPriorPPT.Visible = false;
                            this.btnNextPPT.Visible = (this._userState.OwnCoursewareImage.PageCount > 1);

                            this.pnlPPT.BackgroundImage = Image.FromFile(this._userState.OwnCoursewareImage.ImageFilePathList[this._userState.OwnCoursewareImageIndex]);
                        }
                        //没有课件则显示第一个课件
                        else if (isDefaultItem
                            && this._userState.CoursewareImageList.Count > 0)
                        {
                            // With nothing chosen but a list that just became non-empty,
                            // GetFirstCourseware supplies the courseware shown at page 0.
                            this._userState.OwnCoursewareImage = GetFirstCourseware();
                            this._userState.OwnCoursewareImageIndex = 0;
                            this.btnPriorPPT.Visible = false;
                            this.btnNextPPT.Visible = (this._userState.OwnCoursewareImage.PageCount > 1);

                            this.pnlPPT.BackgroundImage = Image.FromFile(this._userState.OwnCoursewareImage.ImageFilePathList[this._userState.OwnCoursewareImageIndex]);
                        }
                    }
                    else if (type == 2 && !this._userState.IsSynchronous)
                    {
                        MessageBox.Show("播放视频必须在同步情况下进行，请改成与学生同步后再试");
                    }
                }
            }
        }

        // 播放视频、音频开始
        private void fnVideoStart(object arg)
        {
            // The object parameter matches ParameterizedThreadStart and must be a StringBuilder
            // holding the media path. The three native callbacks are registered before exe_main
            // starts playback. The delegates are members rather than locals, which keeps them
            // reachable while native code holds the pointers from GetFunctionPointerForDelegate.
            JCPlayer.SetFrameCallback(Marshal.GetFunctionPointerForDelegate(frameCallback));
            JCPlayer.SetVideoDuartionCallback(Marshal.GetFunctionPointerForDelegate(getvideoduartion));
            JCPlayer.SetgetVideoPositionCallback(Marshal.GetFunctionPointerForDelegate(getvideoposition));
            StringBuilder path = (StringBuilder)arg;
            isPlaying = true;
            JCPlayer.exe_main(path);
        }

        private void ShowControlPanel()
        {
            if (_userState.Administrative)
            {
                // For the administrative user only, pnlVideo is lifted out of pnlVideoControl onto
                // the form itself, with Left and Top in form coordinates since they are relative
                // to the new parent; HideControlPanel reverses the move.
                pnlVideo.Left = 595;
                pnlVideo.Top = 858;
                pnlVideo.Parent = this;
            }
        }

        private void HideControlPanel()
        {
            pnlVideo.Parent = this.pnlVideoControl;
        }

        // 按ESC键, 还原小窗口
        private void FrmClassroom_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Key char 27 is Escape. If the main panel is at full height (MAXHEIGHT), the handler
            // a double-click would run is called to restore it. Null sender and event arguments
            // are passed, except to the remote head handler, which receives the panel as sender.
            if (e.KeyChar == 27) // ESC Key
            {
                if (_userState.MainPanel == pnlLocalDesk)
                {
                    if (pnlLocalDesk.Height == MAXHEIGHT)
                    {
                        pnlLocalDesk_MouseDoubleClick(null, null);
                    }
                }
                else if (_userState.MainPanel == pnlPPT)
                {
                    if (pnlPPT.Height == MAXHEIGHT)
                    {
                        IsEnquireStete(this.pnlPPT, lbPPT, true);
                    }
                }
                else if (_userState.MainPanel == pnlRemoteDesk)
                {
                    if (pnlRemoteDesk.Height == MAXHEIGHT)
                    {
                        pnlRemoteDesk_MouseDoubleClick(null, null);
                    }
                }
                else if (_userState.MainPanel == _pnlRemoteHead)
                {
                    if (_pnlRemoteHead.Height == MAXHEIGHT)
                    {
                        pnlRemoteHead_MouseDoubleClick(_pnlRemoteHead, null);
                    }
                }
                else if (_userState.MainPanel == pnlWhiteBoard)
                {
                    if (pnlWhiteBoard.Height == MAXHEIGHT)
                    {
                        Canvas_MouseDoubleClick(null, null);
                    }
                }
            }
        }


        // 可以在网络连接状态下取消
        private void CancelWebRequest()
        {
            // Sets the flag that SwitchOnRoomState reads when its call fails; the request itself
            // is not stopped here.
            _webRequest.IsAbort = true;
        }

        // 切换课堂状态
        private bool SwitchOnRoomState()
        {
            try
            {
                // The flag is reset on each attempt so an earlier cancel does not hide a new
                // failure. The server receives the room id, the chosen quality and the charging
                // type. On success the returned Id replaces UserOnRoomId.
                _webRequest.IsAbort = false;

                // 请求 
                MyWebService service = new MyWebService();


                // 开始计算费用 
                OnRoomStateInfo onRoomStateInfo = new OnRoomStateInfo();
                onRoomStateInfo.OnRoomType = WebReference.OnRoomType.Administrator;
                onRoomStateInfo.UserOnRoomId = _teacherCourse.UserOnRoomId;
                onRoomStateInfo.VideoQuality = _webRequest.ChooseVideoQuality;
                onRoomStateInfo.ChargingType = _webRequest.ChargingType;
                IdResult result = service.SwitchOnRoomState(0, onRoomStateInfo);
                // WebUtility.Check judges the result from its success, version and prompt fields;
                // a false answer makes this method return false.
                if (!(WebUtility.Check((Model.WebRequest)_webRequest, result.IsSuccess, result.IsCurrentVersion, result.ErrorPrompt)))
                {
                    return false;
                }
                _teacherCourse.UserOnRoomId = result.Id;
            }
            catch (Exception ex)
            {
                // An exception counts as failure, with its message kept in ErrorPrompt, only when
                // the request was not cancelled. After a cancel, the method falls through and
                // returns true.
                if (!_webRequest.IsAbort)
                {
                    _webRequest.ErrorPrompt = ex.Message;
                    return false;
                }
            }
            return true;
        }

        // 选择视频质量
        private void btnChooseVideoQuality_Click(object sender, EventArgs e)
        {
            // The handler picks a quality, sets the charging type and refuses free modes while
            // remote users are shown. It then runs SwitchOnRoomState through FrmWebRequest, and on
            // success applies the quality's preset, broadcasts it and restarts local video.
            FrmChooseVideoQuality form = new FrmChooseVideoQuality(_configData.VideoQuality);
            if (form.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            _webRequest.ChooseVideoQuality = form.GetChooseVideoQuality();
            // 免费时段在巡场状态下按收费计算
            _webRequest.ChargingType = _isStartPatrol ? ChargingType.Charging : ChargingType.Free;

            // 如果是免费模式且已有上线学生则不允许设置
            if (_webRequest.ChooseVideoQuality == VideoQuality.FreeAdmission
                || _webRequest.ChooseVideoQuality == VideoQuality.HighFreeAdmission)
            {
                // Either free mode is refused whenever _displayRemoteUserList holds any entry.
                if (_displayRemoteUserList.Count > 0)
                {
                    string str = "设置失败！只有一个学生的情况下才能设置标清模式！";
                    PubUtility.MessageBoxTimeoutA((IntPtr)0, str, "提示", 0, 0, 3000);
                    return;
                }
            }

            // 设置免费时间为 0，使计算从头开始
            if (_webRequest.ChooseVideoQuality != VideoQuality.FreeAdmission
                && _webRequest.ChooseVideoQuality != VideoQuality.HighFreeAdmission)
            {
                _count.FreeMinutes = 0; // 因为是非标清则从头开始计费
            }

            // FrmWebRequest gets SwitchOnRoomState as the work and CancelWebRequest as the cancel
            // action. Its result decides the outcome: No shows ErrorPrompt, Abort returns with no
            // change, and any other result applies the new settings.
            FrmWebRequest frmWebRequest = new FrmWebRequest();
            frmWebRequest.SetEven(new FrmWebRequest.WebRequestEven(SwitchOnRoomState), new FrmWebRequest.CancelEven(CancelWebRequest));
            DialogResult frmWebRequestDialogResult = frmWebRequest.ShowDialog();

            switch (frmWebRequestDialogResult)
            {
                case DialogResult.No: // 失败
                    MessageBox.Show(_webRequest.ErrorPrompt);
                    break;
                case DialogResult.Abort: // 取消
                    return;
                default:
                    // Only this branch writes the chosen quality into _configData; resolutions,
                    // bit rates and frame rates come from the preset ConfigUtility returns for
                    // that quality.
                    ConfigUtility.ConfigData videoSet = ConfigUtility.GetVideoSetByQuality(_webRequest.ChooseVideoQuality);
                    _configData.HeadResolution = videoSet.HeadResolution;
                    _configData.DeskResolution = videoSet.DeskResolution;
                    _configData.HighBitrate = videoSet.HighBitrate;
                    _configData.LowBitrate = videoSet.LowBitrate;
                    _configData.HeadFps = videoSet.HeadFps;
                    _configData.DeskFps = videoSet.DeskFps;
                    _configData.VideoQuality = _webRequest.ChooseVideoQuality;
                    JSONVideoSet jsonVideoSet = new JSONVideoSet();
                    jsonVideoSet.Code = CODE.SwitchVideoSet;
                    jsonVideoSet.Nickname = this._localUser.Nickname;
                    jsonVideoSet.VideoQuality = _configData.VideoQuality;
                    ZalreVia.SendTextMessageToAll(jsonVideoSet.GetJson());// 画质改变,通知其它用户

                    // Local video is ended before it is restarted, so the new values in
                    // _configData take effect.
                    this.EndLocalVideo();
                    ZalreVia.StartLocalVideo(this.pnlLocalHead, this.pnlLocalDesk, _configData, true, _localUser.AnyChatId);
                    break;
            }

        }

        // 改变 按钮上的视频模式字符串
        private void ChangeBtnVideoQualityText(VideoQuality VideoQuality)
        {
            // Values not listed here leave the button text as it was.
            switch (VideoQuality)
            {
                case VideoQuality.FreeAdmission:
                    this.btnChooseVideoQuality.Text = "标清(免费)";
                    break;
                case VideoQuality.HighFreeAdmission:
                    this.btnChooseVideoQuality.Text = "高清(免费)";
                    break;
                case VideoQuality.High:
                    this.btnChooseVideoQuality.Text = "高清";
                    break;
                case VideoQuality.HighFluent:
                    this.btnChooseVideoQuality.Text = "高清流畅";
                    break;
                case VideoQuality.VeryHighFluent:
                    this.btnChooseVideoQuality.Text = "超清";
                    break;
            }
        }

        private void lbScreencapStop_Click(object sender, EventArgs e)
        {
            // Stops recording from the recording bar. The bar is hidden, both timers stop, the
            // elapsed-time label is reset and the recorder is closed and disposed if set.
            plScreencap_bg.Visible = false;
            timerScreencap4Time.Enabled = false;
            timerScreencap4RedPoint.Enabled = false;
            lbScreencapTime.Text = "00：00：00";
            if (_screencap != null)
            {
                _screencap.Close();
                _screencap.Dispose();
            }
        }

        private void lbScreencapPause_Click(object sender, EventArgs e)
        {
            // Requires _screencap to be set. The recorder's own pause handler runs, then both
            // timers flip together, so the elapsed time and the red point stop or resume as a
            // pair. The label alternates by comparing its current text.
            this._screencap.btnPause_Click(sender, e);
            timerScreencap4RedPoint.Enabled = !timerScreencap4RedPoint.Enabled;
            timerScreencap4Time.Enabled = !timerScreencap4Time.Enabled;
            pbRedPoint.Visible = true;
            if (lbScreencapPause.Text == "暂停录制")
            {
                lbScreencapPause.Text = "继续录制";
            }
            else
            {
                lbScreencapPause.Text = "暂停录制";
            }
        }

        
    }
}
