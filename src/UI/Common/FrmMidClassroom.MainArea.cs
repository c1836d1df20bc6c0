/*
 * Runs the main teaching area of the classroom form: double-clicking a video, courseware or
 * whiteboard panel moves it into the main area, the page buttons step through courseware slide
 * images, and screenshots of the main panel are saved and added to the image browser strip. Most
 * enlarge handlers follow one sequence: guard checks (patrol mode, visitor, CanResponse,
 * IsEnquireStete, control versus synchronous), GetSourceVideoState, SwitchLocation, restoring the
 * prior teacher or student state, RefreshVideoPos with the captured state, recording an operator
 * code, then sending a JSON packet through ZalreVia. _userState keeps a synchronous view, changed
 * by a user with control and shared with everyone, and an own view used when not synchronous;
 * SetSynchronous and CancelSynchronous move between the two. A timer updates elapsed time, blinks
 * the raise-hand and operator labels, and takes a whiteboard snapshot.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Web;
using System.Web.Services.Description;
using System.Windows.Forms;
using LanriLor.Model;
using LanriLor.Properties;
using LanriLor.Utility;
using OMCS.Passive.WhiteBoard;
using Newtonsoft.Json;

namespace LanriLor.UI.Common
{
	public partial class FrmMidClassroom : Form
	{
		/// <summary>
		/// Sends a TransBufferEx call with a null buffer of length 0 to every user in
		/// _userHeadImageList except the local one, matched by AnyChatId, then broadcasts a
		/// PlayVideo packet carrying the chosen video id to all users.
		/// </summary>
		private void SetPlayVideo(int videoId)
		{
            // taskId is passed by ref to TransBufferEx for each remote user, so it may carry a value
            // returned by the SDK from one call into the next.
            int taskId = 1;
            foreach (FrmMidClassroom.UserHeadImage current in this._userHeadImageList)
			{
				if (current.AnyChatId != this._localUser.AnyChatId)
				{
					ANYCHATAPI.AnyChatCoreSDK.TransBufferEx(current.AnyChatId, null, 0, -1, -1, 0, ref taskId);
				}
            }
            var jsonPlayVideo = new JSONPlayVideo()
            {
                Code = CODE.PlayVideo,
                Nickname = _localUser.Nickname,
                ChooseVideoId = videoId
            };
            ZalreVia.SendTextMessageToAll(jsonPlayVideo.GetJson());
        }

		/// <summary>
		/// A user with control moves the shared slide index and broadcasts it through
		/// SendCoursewareImageData; a user without control moves only the own index, and only when
		/// not synchronous. A non-controlling synchronous user changes nothing. Any exception, such
		/// as a missing image file, is caught and ignored.
		/// </summary>
		private void btnPriorImage_Click(object sender, EventArgs e)
		{
			if (this.IsVisitorOperator())
			{
				return;
			}
			try
			{
				if (this._userState.CanControl)
				{
					// Example: with 5 pages at index 1, pressing prior moves to index 0, which
					// hides the prior button while the next button stays visible.
					this._userState.SynchronousCoursewareImageIndex--;
					this.btnNextPPT.Visible = true;
					if (this._userState.SynchronousCoursewareImageIndex == 0)
					{
						this.btnPriorPPT.Visible = false;
					}
					// The page is reloaded from its file path each time, so ImageFilePathList must
					// hold one path per page index.
					this.pnlPPT.BackgroundImage = Image.FromFile(this._userState.SynchronousCoursewareImage.ImageFilePathList[this._userState.SynchronousCoursewareImageIndex]);
					this.SendCoursewareImageData();
				}
				else if (!this._userState.IsSynchronous)
				{
					this._userState.OwnCoursewareImageIndex--;
					this.btnNextPPT.Visible = true;
					if (this._userState.OwnCoursewareImageIndex == 0)
					{
						this.btnPriorPPT.Visible = false;
					}
					this.pnlPPT.BackgroundImage = Image.FromFile(this._userState.OwnCoursewareImage.ImageFilePathList[this._userState.OwnCoursewareImageIndex]);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Mirror of btnPriorImage_Click: the controlling user advances and broadcasts the shared
		/// index, a non-synchronous user advances only the own index, and errors are swallowed.
		/// </summary>
		private void btnNextImage_Click(object sender, EventArgs e)
		{
			if (this.IsVisitorOperator())
			{
				return;
			}
			try
			{
				if (this._userState.CanControl)
				{
					this._userState.SynchronousCoursewareImageIndex++;
					this.btnPriorPPT.Visible = true;
					// The last page is PageCount - 1; with PageCount 5, stepping from index 3 to 4
					// hides the next button.
					if (this._userState.SynchronousCoursewareImageIndex == this._userState.SynchronousCoursewareImage.PageCount - 1)
					{
						this.btnNextPPT.Visible = false;
					}
					this.pnlPPT.BackgroundImage = Image.FromFile(this._userState.SynchronousCoursewareImage.ImageFilePathList[this._userState.SynchronousCoursewareImageIndex]);
					this.SendCoursewareImageData();
				}
				else if (!this._userState.IsSynchronous)
				{
					this._userState.OwnCoursewareImageIndex++;
					this.btnPriorPPT.Visible = true;
					if (this._userState.OwnCoursewareImageIndex == this._userState.OwnCoursewareImage.PageCount - 1)
					{
						this.btnNextPPT.Visible = false;
					}
					this.pnlPPT.BackgroundImage = Image.FromFile(this._userState.OwnCoursewareImage.ImageFilePathList[this._userState.OwnCoursewareImageIndex]);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Only a user with control may push. The slide currently shown in pnlPPT is copied onto
		/// the whiteboard at the top-left corner and the PushCoursewareImageToWhiteBoard code is
		/// broadcast to everyone.
		/// </summary>
		private void btnPushBoard_Click(object sender, EventArgs e)
		{
			if (this.IsVisitorOperator())
			{
				return;
			}
			if (!this._userState.CanControl)
			{
				return;
			}
			FrmMidClassroom.SourceVideoState sourceVideoState;
			// If the shared view is not already the whiteboard, it is first moved into the main
			// area, the same way a whiteboard double-click does, so the inserted slide is visible.
			if (this._userState.SynchronousOperator != CODE.PushCoursewareImageToWhiteBoard && this._userState.SynchronousOperator != CODE.EnlargeWhiteBoard)
			{
				sourceVideoState = this.GetSourceVideoState();
				this.SwitchLocation(this.lbWhiteBoard, this.pnlWhiteBoard);
				this.whiteBoardConnector1.Visible = true;
				// The photograph button is shown only while the whiteboard control is visible.
				this.btnPhotograph.Visible = this.whiteBoardConnector1.Visible;
				if (this._userState.Administrative)
				{
					this.RecoveryTeacherPriorState();
				}
				else
				{
					this.RecoveryStudentPriorState(CODE.PushCoursewareImageToWhiteBoard);
				}
				this.RefreshVideoPos(sourceVideoState);
			}
			Point location = default(Point);
			location.X = 0;
			location.Y = 0;
			// This needs a background image on pnlPPT; with none, constructing the Bitmap throws
			// and the push does not happen.
			Bitmap bitmap = new Bitmap(this.pnlPPT.BackgroundImage);
			// The target size is fixed and ignores the source aspect ratio; a 1024x768 slide is
			// stretched by about 1.24 horizontally and squeezed to about 0.85 vertically.
			Image image = FrmMidClassroom.resizeImage(bitmap, new Size(1270, 653));
			this.whiteBoardConnector1.InsertImage(image, location);
			this._userState.SynchronousOperator = CODE.PushCoursewareImageToWhiteBoard;
			JSONPacket jsonPacket = new JSONPacket
			{
				Code = CODE.PushCoursewareImageToWhiteBoard,
				Nickname = this._localUser.Nickname
			};
			ZalreVia.SendTextMessageToAll(jsonPacket.GetJson());
		}

		/// <summary>
		/// Draws the whole source image into a new bitmap of exactly the requested size using
		/// high-quality bicubic interpolation; aspect ratio is not kept. The Graphics object is
		/// disposed before the new bitmap is returned to the caller.
		/// </summary>
		private static Image resizeImage(Image imgToResize, Size size)
		{
			Bitmap bitmap = new Bitmap(size.Width, size.Height);
			Graphics graphics = Graphics.FromImage(bitmap);
			graphics.CompositingQuality = CompositingQuality.HighQuality;
			graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
			graphics.SmoothingMode = SmoothingMode.HighQuality;
			graphics.DrawImage(imgToResize, 0, 0, size.Width, size.Height);
			graphics.Dispose();
			return bitmap;
		}

		/// <summary>
		/// Shared handler for the large remote head panel and for head panels in pnlHeadList. For
		/// the teacher, a bottom-list panel calls DoubleClickBottomHeadVideo with the RemoteUser in
		/// its Tag, and the large panel enlarges the active student's head video. For a student, it
		/// enlarges the teacher's head video, broadcasting when in control and otherwise telling
		/// only the teacher.
		/// </summary>
		private void pnlRemoteHead_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (this._isStartPatrol)
			{
				PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "巡场模式下不允许的操作！", "提示", 0, 0, 3000);
				return;
			}
			if (this.IsVisitorOperator())
			{
				return;
			}
			if (!this._userState.CanResponse)
			{
				return;
			}
			if (this._userState.Administrative)
			{
				if (this._activeStudentUser == null)
				{
					return;
				}
				// Panels inside pnlHeadList carry their RemoteUser in Tag; other panels take the
				// active-student branch.
				Panel panel = (Panel)sender;
				if (panel.Parent == this.pnlHeadList)
				{
					if (!this._userState.CanControl)
					{
						return;
					}
					FrmMidClassroom.RemoteUser remote = (FrmMidClassroom.RemoteUser)panel.Tag;
					this.DoubleClickBottomHeadVideo(remote);
				}
				else
				{
					if (!this._activeStudentUser.HeadCamerasAvailable)
					{
						return;
					}
					if (this.IsEnquireStete(this._pnlRemoteHead, this.lbRemoteHead, this._activeStudentUser, VideoType.StudentHead))
					{
						return;
					}
					// A synchronous user without control follows the shared view and may not
					// change the main area.
					if (!this._userState.CanControl && this._userState.IsSynchronous)
					{
						return;
					}
					this.EnlargeStudentHeadVideo();
					if (this._userState.CanControl)
					{
						// The packet names the student by RemoteAnyChatId so receivers know whose
						// head video to enlarge.
						JSONSRemoteVideo jsonSRemoteVideo = new JSONSRemoteVideo
						{
							Code = CODE.EnlargeStudentHeadVideo,
							Nickname = this._localUser.Nickname,
							RemoteAnyChatId = this._activeStudentUser.AnyChatId
						};
						ZalreVia.SendTextMessageToAll(jsonSRemoteVideo.GetJson());
					}
				}
			}
			else
			{
				// Nothing happens while the student head video is the current student video type.
				if (this._teacherAndStudentUser.StudentVideoType == VideoType.StudentHead)
				{
					return;
				}
				if (!this._teacherAndStudentUser.Teacher.HeadCamerasAvailable)
				{
					return;
				}
				if (this.IsEnquireStete(this._pnlRemoteHead, this.lbRemoteHead, this._teacherAndStudentUser.Teacher, VideoType.TeacherHead))
				{
					return;
				}
				FrmMidClassroom.SourceVideoState sourceVideoState = this.GetSourceVideoState();
				this.SwitchLocation(this.lbRemoteHead, this._pnlRemoteHead);
				this.RecoveryStudentPriorState(CODE.EnlargeTeacherHeadVideo);
				this.RefreshVideoPos(sourceVideoState);
				// With control, the shared operator is set and everyone is told; without control,
				// only the own operator changes and the packet goes to the teacher alone.
				if (this._userState.CanControl)
				{
					this._userState.SynchronousOperator = CODE.EnlargeTeacherHeadVideo;
					JSONPacket jsonPacket = new JSONPacket
					{
						Code = CODE.EnlargeTeacherHeadVideo,
						Nickname = this._localUser.Nickname
					};
					ZalreVia.SendTextMessageToAll(jsonPacket.GetJson());
				}
				else
				{
					this._userState.OwnOperator = CODE.EnlargeTeacherHeadVideo;
					JSONPacket jsonPacket;
					jsonPacket = new JSONPacket
					{
						Code = CODE.EnlargeTeacherHeadVideo,
						Nickname = this._localUser.Nickname
					};
					ZalreVia.SendTextMessage(this._teacherAndStudentUser.Teacher.AnyChatId, jsonPacket.GetJson());
				}
			}
			// The early returns above skip hiding these labels; both labels must exist before
			// either is hidden.
			if (this._lbOpereatorNo == null)
			{
				return;
			}
			if (this._lbOpereatorYes == null)
			{
				return;
			}
			this._lbOpereatorYes.Visible = false;
			this._lbOpereatorNo.Visible = false;
		}

		/// <summary>
		/// Re-enters synchronous mode. Own slide paging is switched off with SetPPTOperator(false)
		/// when slides are available. If the shared and own operators already match, only a
		/// differing slide is reloaded; otherwise the panel matching SynchronousOperator is moved
		/// into the main area, framed by GetSourceVideoState and RefreshVideoPos.
		/// </summary>
		private void SetSynchronous()
		{
			if (this._userState.CanPPT)
			{
				this.SetPPTOperator(false);
			}
			if (this._userState.SynchronousOperator == this._userState.OwnOperator)
			{
				// Reloads only when the courseware view is enlarged and either the courseware
				// object or the page index differs from the own view.
				if (this._userState.CanPPT && this._userState.SynchronousOperator == CODE.EnlargeCoursewareImage && (this._userState.SynchronousCoursewareImage != this._userState.OwnCoursewareImage || this._userState.SynchronousCoursewareImageIndex != this._userState.OwnCoursewareImageIndex))
				{
					this.pnlPPT.BackgroundImage = Image.FromFile(this._userState.SynchronousCoursewareImage.ImageFilePathList[this._userState.SynchronousCoursewareImageIndex]);
				}
			}
			else
			{
				if (this._userState.Administrative)
				{
					FrmMidClassroom.SourceVideoState sourceVideoState = this.GetSourceVideoState();
					switch (this._userState.SynchronousOperator)
					{
					case CODE.EnlargeTeacherHeadVideo:
						this.SwitchLocation(this.lbLocalHead, this.pnlLocalHead);
						break;
					case CODE.EnlargeTeacherDeskVideo:
						this.SwitchLocation(this.lbLocalDesk, this.pnlLocalDesk);
						break;
					case CODE.EnlargeStudentHeadVideo:
						this.SwitchLocation(this.lbRemoteHead, this._pnlRemoteHead);
						break;
					case CODE.EnlargeStudentDeskVideo:
						this.SwitchLocation(this.lbRemoteDesk, this.pnlRemoteDesk);
						break;
					case CODE.EnlargeWhiteBoard:
						this.SwitchLocation(this.lbWhiteBoard, this.pnlWhiteBoard);
						this.whiteBoardConnector1.Visible = true;
						this.btnPhotograph.Visible = this.whiteBoardConnector1.Visible;
						break;
					case CODE.EnlargeCoursewareImage:
						this.SwitchLocation(this.lbPPT, this.pnlPPT);
						if (this._userState.CanPPT)
						{
							this.SetPPTButtonLocation(true);
							this.pnlPPT.BackgroundImage = Image.FromFile(this._userState.SynchronousCoursewareImage.ImageFilePathList[this._userState.SynchronousCoursewareImageIndex]);
						}
						break;
					}
					this.RefreshVideoPos(sourceVideoState);
				}
				else
				{
					FrmMidClassroom.SourceVideoState sourceVideoState2 = this.GetSourceVideoState();
					// A student reloads a differing slide before the switch, whatever the shared
					// operator is.
					if (this._userState.SynchronousCoursewareImage != this._userState.OwnCoursewareImage || this._userState.SynchronousCoursewareImageIndex != this._userState.OwnCoursewareImageIndex)
					{
						this.pnlPPT.BackgroundImage = Image.FromFile(this._userState.SynchronousCoursewareImage.ImageFilePathList[this._userState.SynchronousCoursewareImageIndex]);
					}
					switch (this._userState.SynchronousOperator)
					{
					case CODE.EnlargeTeacherHeadVideo:
						this.SwitchLocation(this.lbRemoteHead, this._pnlRemoteHead);
						break;
					case CODE.EnlargeTeacherDeskVideo:
						this.SwitchLocation(this.lbRemoteDesk, this.pnlRemoteDesk);
						break;
					case CODE.EnlargeOwnHeadVideo:
						this.SwitchLocation(this.lbLocalHead, this.pnlLocalHead);
						break;
					case CODE.EnlargeOwnDeskVideo:
						this.SwitchLocation(this.lbLocalDesk, this.pnlLocalDesk);
						break;
					case CODE.EnlargeStudentHeadVideo:
						this.SwitchLocation(this.lbRemoteHead, this._pnlRemoteHead);
						break;
					case CODE.EnlargeStudentDeskVideo:
						this.SwitchLocation(this.lbRemoteHead, this._pnlRemoteHead);
						break;
					case CODE.EnlargeWhiteBoard:
						this.SwitchLocation(this.lbWhiteBoard, this.pnlWhiteBoard);
						this.whiteBoardConnector1.Visible = true;
						this.btnPhotograph.Visible = this.whiteBoardConnector1.Visible;
						break;
					case CODE.EnlargeCoursewareImage:
						this.SwitchLocation(this.lbPPT, this.pnlPPT);
						if (this._userState.CanPPT)
						{
							this.SetPPTButtonLocation(true);
							this.pnlPPT.BackgroundImage = Image.FromFile(this._userState.SynchronousCoursewareImage.ImageFilePathList[this._userState.SynchronousCoursewareImageIndex]);
						}
						break;
					}
					this.RefreshVideoPos(sourceVideoState2);
				}
			}
			this._userState.IsSynchronous = true;
			this.btnSynchronous.BackgroundImage = Resources.Video_Synchronization;
			this.btnNotSynchronous.BackgroundImage = Resources.Video_NotSynchronization;
		}

		/// <summary>
		/// Leaving synchronous mode copies the shared operator, courseware and page index into the
		/// own state, so the user continues from what is shown and own paging is turned back on.
		/// </summary>
		private void CancelSynchronous()
		{
			this._userState.OwnOperator = this._userState.SynchronousOperator;
			if (this._userState.CanPPT)
			{
				this._userState.OwnCoursewareImage = this._userState.SynchronousCoursewareImage;
				this._userState.OwnCoursewareImageIndex = this._userState.SynchronousCoursewareImageIndex;
				this.SetPPTOperator(true);
			}
			this._userState.IsSynchronous = false;
			this.btnSynchronous.BackgroundImage = Resources.Video_NotSynchronization;
			this.btnNotSynchronous.BackgroundImage = Resources.Video_Synchronization;
		}

		/// <summary>
		/// Captures a region of the whiteboard sized like the main panel. Returns null when the
		/// capture is null, the capture itself when any pixel differs from opaque white, and
		/// otherwise the placeholder resource image.
		/// </summary>
		private Bitmap GetWhiteBoardImage()
		{
			bool hasContent = false;
			Rectangle rect = default(Rectangle);
			Point location = new Point(0, 0);
			Size size;
			// When no main panel is set, the size of pnlLocalDesk is used instead.
			if (this._userState.MainPanel == null)
			{
				size = new Size(this.pnlLocalDesk.Width, this.pnlLocalDesk.Height);
			}
			else
			{
				size = new Size(this._userState.MainPanel.Width, this._userState.MainPanel.Height);
			}
			rect.Location = location;
			rect.Size = size;
			Bitmap currentImage = this.whiteBoardConnector1.GetCurrentImage(rect);
			Bitmap result;
			if (currentImage == null)
			{
				result = null;
			}
			else
			{
				// Scans column by column and stops at the first non-white pixel; a blank 800x600
				// capture makes all 480,000 GetPixel calls.
				for (int i = 0; i < currentImage.Width; i++)
				{
					for (int j = 0; j < currentImage.Height; j++)
					{
						Color pixel = currentImage.GetPixel(i, j);
						// Any transparency (A below 255) also counts as content.
						if (pixel.A != 255 || pixel.R != 255 || pixel.G != 255 || pixel.B != 255)
						{
							hasContent = true;
							break;
						}
					}
					if (hasContent)
					{
						break;
					}
				}
				if (hasContent)
				{
					result = currentImage;
				}
				else
				{
					result = Resources.Video_NotWhiteBoard;
				}
			}
			return result;
		}

		/// <summary>
		/// Shows the file name passed to the record callback in a message box; the other parameters
		/// are not used.
		/// </summary>
		private void RecordCallBack(int userId, string fileName, int param, bool recordType, int userValue)
		{
			MessageBox.Show(fileName);
		}

		/// <summary>
		/// Inserts the double-clicked thumbnail at the whiteboard's top-left corner without
		/// resizing, unlike btnPushBoard_Click. When the whiteboard is not in the main area, its
		/// small panel also shows the image as background.
		/// </summary>
		private void ImageMouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (this.IsVisitorOperator())
			{
				return;
			}
			PictureBox pictureBox = (PictureBox)sender;
			Point location = default(Point);
			location.X = 0;
			location.Y = 0;
			this.whiteBoardConnector1.InsertImage(pictureBox.BackgroundImage, location);
			if (this._userState.MainPanel != this.pnlWhiteBoard)
			{
				this.pnlWhiteBoard.BackgroundImage = pictureBox.BackgroundImage;
			}
		}

		/// <summary>
		/// When the whiteboard is the main panel, its image is read from the whiteboard control at
		/// the control's size; otherwise screen pixels under the main panel are copied, so any
		/// window overlapping it is captured too. MainPanel must be set for the second branch.
		/// </summary>
		private Bitmap CopyFromScreen()
		{
			Bitmap result;
			if (this._userState.MainPanel == this.pnlWhiteBoard)
			{
				Rectangle rect = default(Rectangle);
				Point location = new Point(0, 0);
				rect.Location = location;
				rect.Size = this.whiteBoardConnector1.Size;
				result = this.whiteBoardConnector1.GetCurrentImage(rect);
			}
			else
			{
				result = new Bitmap(this._userState.MainPanel.Width, this._userState.MainPanel.Height);
                Graphics graphics = Graphics.FromImage(result);
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.CopyFromScreen(this._userState.MainPanel.PointToScreen(Point.Empty), Point.Empty, this._userState.MainPanel.Size);
			}
			return result;
		}

		/// <summary>
		/// Saves a PNG screenshot of the main panel under folderBrowserDialog.SelectedPath, in a
		/// subfolder chosen by the main panel, then opens the image browser and updates its
		/// thumbnails.
		/// </summary>
		private void btnVideoCut_Click(object sender, EventArgs e)
		{
			if (this.IsVisitorOperator())
			{
				return;
			}
			Bitmap bitmap = this.CopyFromScreen();
			string imageFilePath = null;
			string saveDir = this.folderBrowserDialog.SelectedPath;
			try
			{
				// If creating the folder fails, the error is shown and nothing is saved.
				if (this._userState.MainPanel == this.pnlWhiteBoard || this._userState.MainPanel == this.pnlPPT)
				{
					// Whiteboard and courseware shots go to PublicImage, for example
					// D:\Shots\PublicImage when the selected path is D:\Shots.
					saveDir += "\\PublicImage";
					if (!Directory.Exists(saveDir))
					{
						Directory.CreateDirectory(saveDir);
					}
				}
				else if (this._userState.MainPanel == this.pnlLocalDesk || this._userState.MainPanel == this.pnlLocalHead)
				{
					saveDir += "\\LocalImage";
					if (!Directory.Exists(saveDir))
					{
						Directory.CreateDirectory(saveDir);
					}
				}
				else
				{
					// Remote video shots go to a folder named with a fixed prefix and the nickname
					// of the active student (teacher side) or of the teacher (student side).
					if (this._userState.Administrative)
					{
						saveDir = saveDir + "\\学生_" + this._activeStudentUser.Nickname;
					}
					else
					{
						saveDir = saveDir + "\\老师_" + this._teacherAndStudentUser.Teacher.Nickname;
					}
					if (!Directory.Exists(saveDir))
					{
						Directory.CreateDirectory(saveDir);
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error:" + ex.Message);
				return;
			}
			// The timestamp has millisecond resolution, for example "2024-01-05-093012045.png".
			// Two captures within the same millisecond map to the same path, and isExistFile is then
			// true.
			imageFilePath = saveDir + "\\" + DateTime.Now.ToString("yyyy-MM-dd-HHmmssfff") + ".png";
			// Checked before File.Create, which creates or overwrites the file, so it records
			// whether this save replaced an existing image.
			bool isExistFile = File.Exists(imageFilePath);
			using (FileStream stream = File.Create(imageFilePath)) bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
			// 1 means a new file to add to the list; 2 means an existing file whose thumbnail may
			// need refreshing.
			int saveKind = isExistFile ? 2 : 1;
			this.btnImageBrowse_Click(this.btnImageBrowse, null);
			switch (saveKind)
			{
			case 0:
				this.GetBrowseImageList(this.folderBrowserDialog.SelectedPath);
				break;
			case 1:
				// The new path goes to the front and the window resets to index 0, so the newest
				// shot is shown first.
				this._userState.BrowseImageList.Insert(0, imageFilePath);
				this._userState.BrowseImageIndex = 0;
				// While fewer thumbnails are shown than DISPLAYIMAGE, a spare PictureBox from the
				// recovery list is prepended and every box is laid out again at INTERVAL * i, so
				// the third box sits at 2 * INTERVAL.
				if (this._browseImageList.Count < DISPLAYIMAGE)
				{
					PictureBox item = this._recovery.BrowseImageList[0];
					item.Visible = true;
					this._recovery.BrowseImageList.Remove(item);
					this._browseImageList.Insert(0, item);
					for (int i = 0; i < this._browseImageList.Count; i++)
					{
						this._browseImageList[i].Left = INTERVAL * i;
					}
					item.BackgroundImage = this.GetImageFile(imageFilePath);
					item.BackgroundImage.Tag = imageFilePath;
				}
				else
				{
					// When the strip is full, every visible box is reloaded from the first paths,
					// which moves each older image one place right.
					for (int j = 0; j < this._browseImageList.Count; j++)
					{
						this._browseImageList[j].BackgroundImage = this.GetImageFile(this._userState.BrowseImageList[j]);
						this._browseImageList[j].BackgroundImage.Tag = this._userState.BrowseImageList[j];
					}
				}
				// At index 0 nothing lies to the left, so the prior buttons are hidden; the right
				// buttons appear only when more than DISPLAYIMAGE images exist.
				this.btnPriorOneImage.Visible = false;
				this.btnPriorBatchImage.Visible = false;
				if (this._userState.BrowseImageList.Count > DISPLAYIMAGE)
				{
					this.SetImageButtonCanVisible(FrmMidClassroom.ButtonLocation.Right);
				}
				break;
			case 2:
			{
				// Paths are compared case-insensitively, and only the visible window starting at
				// BrowseImageIndex is searched, so an overwritten file off screen keeps its old
				// thumbnail until it scrolls into view.
				string lowerPath = imageFilePath.ToLower();
				for (int k = 0; k < this._browseImageList.Count; k++)
				{
					if (this._userState.BrowseImageList[this._userState.BrowseImageIndex + k].ToLower() == lowerPath)
					{
						this._browseImageList[k].BackgroundImage = this.GetImageFile(lowerPath);
						this._browseImageList[k].BackgroundImage.Tag = lowerPath;
						break;
					}
				}
				break;
			}
			}
			this.checkSelected();
		}

		/// <summary>
		/// The teacher toggles control for the active student according to the current text of
		/// btnControl. Taking control back also ends desk viewing, resets the synchronous button
		/// images and clears the student's operator flag; both branches swap the two label texts
		/// and send the result only to that student.
		/// </summary>
		private void lbHandOverControl_Click(object sender, EventArgs e)
		{
			if (this.IsVisitorOperator())
			{
				return;
			}
			JSONPacket jsonPacket = new JSONPacket();
			this.pnlControl.Visible = false;
			if (this.btnControl.Text == "回收控制权")
			{
				this.SetControl(false);
				if (this._userState.IsSeeStudentDesk)
				{
					this.CancelSeeStudentDesk();
				}
				this.btnSynchronous.BackgroundImage = Resources.Video_Synchronization;
				this.btnNotSynchronous.BackgroundImage = Resources.Video_NotSynchronization;
				this.btnControl.Text = "交出控制权";
				this.lbControl.Text = "回收控制权";
				this._activeStudentUser.IsOperator = false;
				this._activeStudentUser.Operator.Text = string.Empty;
				jsonPacket.Code = CODE.GetControl;
			}
			else if (this.btnControl.Text == "交出控制权")
			{
				this.SetControl(true);
				this.btnControl.Text = "回收控制权";
				this.lbControl.Text = "交出控制权";
				jsonPacket.Code = CODE.CancelControl;
			}
			jsonPacket.Nickname = this._localUser.Nickname;
			ZalreVia.SendTextMessage(this._activeStudentUser.AnyChatId, jsonPacket.GetJson());
		}

		private void lbRecoveryControl_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Elapsed time uses TimeSpan components, so Hours runs 0 to 23 and a session of 25 h 3 min
		/// shows 1 hour.
		/// </summary>
		private void timer_Tick(object sender, EventArgs e)
		{
			TimeSpan timeSpan = DateTime.Now - this._userState.EnterTime;
			this.lbTime.Text = string.Format("{0} 时 {1} 分 {2} 秒", timeSpan.Hours.ToString(), timeSpan.Minutes.ToString(), timeSpan.Seconds.ToString());
			// DisplayApply flips on each tick, so the raise-hand and operator labels below are
			// visible on every other tick and appear to blink.
			this._userState.DisplayApply = !this._userState.DisplayApply;
			// The whiteboard snapshot is retried on each tick until one is not null; after that
			// WhiteBoardImage stays true and no further snapshots are taken here.
			if (!this._userState.WhiteBoardImage)
			{
				Bitmap whiteBoardImage = this.GetWhiteBoardImage();
				if (whiteBoardImage != null)
				{
					this.pnlWhiteBoard.BackgroundImage = whiteBoardImage;
					this._userState.WhiteBoardImage = true;
				}
			}
			if (this._userState.Administrative)
			{
				foreach (FrmMidClassroom.RemoteUser current in this._displayRemoteUserList)
				{
					if (current.IsRaiseHands)
					{
						current.RaiseHands.Visible = this._userState.DisplayApply;
					}
					if (current.IsOperator)
					{
						current.Operator.Visible = this._userState.DisplayApply;
					}
				}
			}
		}

		/// <summary>
		/// Clears every displayed raised hand and sends a CancelRaiseHands packet separately to
		/// each student who had one.
		/// </summary>
		private void btnCancelRaiseHands_Click(object sender, EventArgs e)
		{
			if (this.IsVisitorOperator())
			{
				return;
			}
			foreach (FrmMidClassroom.RemoteUser current in this._displayRemoteUserList)
			{
				if (current.IsRaiseHands)
				{
					current.RaiseHands.Visible = false;
					current.RaiseHands.Text = string.Empty;
					current.IsRaiseHands = false;
					JSONPacket jsonPacket = new JSONPacket();
					jsonPacket.Code = CODE.CancelRaiseHands;
					jsonPacket.Nickname = this._localUser.Nickname;
					ZalreVia.SendTextMessage(current.AnyChatId, jsonPacket.GetJson());
				}
			}
		}

		/// <summary>
		/// Enlarges the courseware panel. A courseware video list switches on CanPPT; without
		/// slides, one of three timed messages explains why (still downloading, teacher should
		/// upload, or none available).
		/// </summary>
		private void pnlPPT_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (this._isStartPatrol)
			{
				PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "巡场模式下不允许的操作！", "提示", 0, 0, 3000);
				return;
			}
			if (this.IsVisitorOperator())
			{
				return;
			}
			if (!this._userState.CanResponse)
			{
				return;
			}
			if (this.IsEnquireStete(this.pnlPPT, this.lbPPT, true))
			{
				return;
			}
			if (!this._userState.CanControl && this._userState.IsSynchronous)
			{
				return;
			}
			if (this._userState.CoursewareVideoList != null)
			{
				this._userState.CanPPT = true;
			}
			if (!this._userState.CanPPT)
			{
				if (this._userState.CoursewareImageList == null)
				{
					PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "PPT 尚未完成下载，请等候！", "提示", 0, 0, 3000);
					return;
				}
				if (this._userState.Administrative)
				{
					PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "当前没有 PPT 可用，请上传！", "提示", 0, 0, 3000);
					return;
				}
				PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "当前没有 PPT 可用！", "提示", 0, 0, 3000);
				return;
			}
			else
			{
				FrmMidClassroom.SourceVideoState sourceVideoState = this.GetSourceVideoState();
				this.SwitchLocation(this.lbPPT, this.pnlPPT);
				this.SetPPTButtonLocation(true);
				if (this._userState.Administrative)
				{
					this.RecoveryTeacherPriorState();
				}
				else
				{
					this.RecoveryStudentPriorState(CODE.EnlargeCoursewareImage);
				}
				this.RefreshVideoPos(sourceVideoState);
				// While a video is playing on the teacher side, the operator code becomes
				// PlayVideo, yet the broadcast below still uses EnlargeCoursewareImage.
				if (FrmMidClassroom.isPlaying && this._userState.Administrative)
				{
					if (this._userState.IsSynchronous)
					{
						this._userState.SynchronousOperator = CODE.PlayVideo;
					}
					else
					{
						this._userState.OwnOperator = CODE.PlayVideo;
					}
				}
				else if (this._userState.IsSynchronous)
				{
					this._userState.SynchronousOperator = CODE.EnlargeCoursewareImage;
				}
				else
				{
					this._userState.OwnOperator = CODE.EnlargeCoursewareImage;
				}
				if (this._userState.CanControl)
				{
					JSONPacket jsonPacket = new JSONPacket
					{
						Code = CODE.EnlargeCoursewareImage,
						Nickname = this._localUser.Nickname
					};
					ZalreVia.SendTextMessageToAll(jsonPacket.GetJson());
				}
				return;
			}
		}

		/// <summary>
		/// Enlarges the whiteboard after collapsing any open side panels, records the code in the
		/// shared or own operator, and broadcasts only when the user has control.
		/// </summary>
		private void pnlWhiteBoard_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (this._isStartPatrol)
			{
				PubUtility.MessageBoxTimeoutA(IntPtr.Zero, "巡场模式下不允许的操作！", "提示", 0, 0, 3000);
				return;
			}
			if (this.IsVisitorOperator())
			{
				return;
			}
			if (!this._userState.CanResponse)
			{
				return;
			}
			if (this.IsEnquireStete(this.pnlWhiteBoard, this.lbWhiteBoard, false))
			{
				return;
			}
			if (!this._userState.CanControl && this._userState.IsSynchronous)
			{
				return;
			}
			this.pnlHide();
			FrmMidClassroom.SourceVideoState sourceVideoState = this.GetSourceVideoState();
			this.SwitchLocation(this.lbWhiteBoard, this.pnlWhiteBoard);
			this.whiteBoardConnector1.Visible = true;
			this.btnPhotograph.Visible = this.whiteBoardConnector1.Visible;
			if (this._userState.Administrative)
			{
				this.RecoveryTeacherPriorState();
			}
			else
			{
				this.RecoveryStudentPriorState(CODE.EnlargeWhiteBoard);
			}
			this.RefreshVideoPos(sourceVideoState);
			if (this._userState.IsSynchronous)
			{
				this._userState.SynchronousOperator = CODE.EnlargeWhiteBoard;
			}
			else
			{
				this._userState.OwnOperator = CODE.EnlargeWhiteBoard;
			}
			if (!this._userState.CanControl)
			{
				return;
			}
			JSONPacket jsonPacket = new JSONPacket
			{
				Code = CODE.EnlargeWhiteBoard,
				Nickname = this._localUser.Nickname
			};
			ZalreVia.SendTextMessageToAll(jsonPacket.GetJson());
		}

		/// <summary>
		/// Calls the click handler of each left, right and bottom panel that is currently visible,
		/// passing null sender and event arguments.
		/// </summary>
		private void pnlHide()
		{
			if (this.pnlLeft.Visible)
			{
				this.btnLeft_Click(null, null);
			}
			if (this.pnlRight.Visible)
			{
				this.btnRight_Click(null, null);
			}
			if (this.pnlButtom.Visible)
			{
				this.btnButtom_Click(null, null);
			}
		}

		/// <summary>
		/// The teacher enlarges the active student's desk video when that camera is available and
		/// broadcasts it with the student's id if in control. A student enlarges the teacher's desk
		/// video, either sharing it or asking the teacher for a higher bit rate for the teacher
		/// desk stream.
		/// </summary>
		private void pnlRemoteDesk_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (this.IsVisitorOperator())
			{
				return;
			}
			if (!this._userState.CanResponse)
			{
				return;
			}
			if (this._userState.Administrative)
			{
				if (this._activeStudentUser == null)
				{
					return;
				}
				if (this.IsEnquireStete(this.pnlRemoteDesk, this.lbRemoteDesk, this._activeStudentUser, VideoType.StudentDesk))
				{
					return;
				}
			}
			else if (this.IsEnquireStete(this.pnlRemoteDesk, this.lbRemoteDesk, this._teacherAndStudentUser.Teacher, VideoType.TeacherDesk))
			{
				return;
			}
			if (!this._userState.CanControl && this._userState.IsSynchronous)
			{
				return;
			}
			if (this._userState.Administrative)
			{
				if (!this._activeStudentUser.DeskCamerasAvailable)
				{
					return;
				}
				this.EnlargeStudentDeskVideo();
				if (this._userState.CanControl)
				{
					JSONSRemoteVideo jsonSRemoteVideo = new JSONSRemoteVideo
					{
						Code = CODE.EnlargeStudentDeskVideo,
						Nickname = this._localUser.Nickname,
						RemoteAnyChatId = this._activeStudentUser.AnyChatId
					};
					ZalreVia.SendTextMessageToAll(jsonSRemoteVideo.GetJson());
					return;
				}
			}
			else
			{
				FrmMidClassroom.SourceVideoState sourceVideoState = this.GetSourceVideoState();
				this.SwitchLocation(this.lbRemoteDesk, this.pnlRemoteDesk);
				this.RecoveryStudentPriorState(CODE.EnlargeTeacherDeskVideo);
				this.RefreshVideoPos(sourceVideoState);
				// Reaching here while synchronous implies control, because the earlier guard
				// returns for synchronous users without it.
				if (this._userState.IsSynchronous)
				{
					this._userState.SynchronousOperator = CODE.EnlargeTeacherDeskVideo;
					JSONPacket jsonPacket = new JSONPacket
					{
						Code = CODE.EnlargeTeacherDeskVideo,
						Nickname = this._localUser.Nickname
					};
					ZalreVia.SendTextMessageToAll(jsonPacket.GetJson());
					return;
				}
				this._userState.OwnOperator = CODE.EnlargeTeacherDeskVideo;
				// In own mode, the teacher alone is asked for the high bit rate of the teacher
				// desk stream, and the request carries the local user's id.
				JSONBitRate jsonBitRate = new JSONBitRate
				{
					RemoteAnyChatId = this._localUser.AnyChatId,
					Code = CODE.SwitchBitRate,
					VideoType = VideoType.TeacherDesk,
					HeightBitRate = true,
					Nickname = this._localUser.Nickname
				};
				ZalreVia.SendTextMessage(this._teacherAndStudentUser.Teacher.AnyChatId, jsonBitRate.GetJson());
			}
		}
	}
}
