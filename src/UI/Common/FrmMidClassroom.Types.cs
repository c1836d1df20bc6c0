/*
 * Declares the helper types and shared static state that the classroom form uses to track remote
 * users, their on-screen controls, video layout and the current user's permissions. RemoteUser and
 * UserHeadImage pair a user's controls with its state. RemoteControl and UserHeadControl hold the
 * same controls without the state, and Recovery keeps lists of them. SwitchUser and Replenish
 * carry the counts and indexes for moving users between lists. The static fields hold playback
 * state and three player callback delegates created once per type.
 */
using LanriLor.Model;
using LanriLor.WebReference;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace LanriLor.UI.Common
{
	public partial class FrmMidClassroom : Form
	{
		/// <summary>
		/// Adds a chosen video quality and a charging type to the base request fields.
		/// </summary>
		private class RoomWebRequest : WebRequest
		{
			public VideoQuality ChooseVideoQuality
			{
				get;
				set;
			}

			public ChargingType ChargingType
			{
				get;
				set;
			}
		}

		/// <summary>
		/// One flag per paging button, each for a single image or a batch in either direction.
		/// </summary>
		private class ButtonMouseLeave
		{
			public bool PriorOneImage;

			public bool PriorBatchImage;

			public bool NextOneImage;

			public bool NextBatchImage;
		}

		private enum ButtonLocation
		{
			Left,
			Right
		}

		public enum LoginType
		{
			Not,
			Normal,
			Repeat,
			Fail
		}

		private delegate void MyDelegateUI();

		private delegate void Method();

		/// <summary>
		/// Records a control's position, size and parent together.
		/// </summary>
		private struct ControlLayout
		{
			public Point Point;

			public Size Size;

			public Control Parent;
		}

		/// <summary>
		/// The Flags attribute lets values be combined with a bitwise OR: System | Display gives 3,
		/// and adding Continus sets the top bit, so System | Continus gives 0x80000001.
		/// </summary>
		[Flags]
		private enum ExecutionFlag : uint
		{
			System = 1u,
			Display = 2u,
			Continus = 0x80000000u
		}

		/// <summary>
		/// Joins a User with the controls that show it and booleans for its video, speaking,
		/// operator and raised-hand state.
		/// </summary>
		private class RemoteUser : User
		{
			public Panel HeadVideo;

			public Label NicknameDis;

			public Label OpenVideo;

			public Label OpenSpeak;

			public Label Operator;

			public Label RaiseHands;

			public bool IsVideo;

			public bool IsOperator;

			public bool IsRaiseHands;

			public bool IsSpeak;
		}

		private class UserHeadImage
		{
			public PictureBox HeadImage;

			public Label Nickname;

			public Button PrivateVioce;

			public Panel PnlHead;

			public int UserId;

			public int AnyChatId;
		}

		/// <summary>
		/// Holds the same six controls as RemoteUser but no user data or state flags.
		/// </summary>
		private struct RemoteControl
		{
			public Panel HeadVideo;

			public Label NicknameDis;

			public Label OpenVideo;

			public Label OpenSpeak;

			public Label Operator;

			public Label RaiseHands;
		}

		private struct UserHeadControl
		{
			public PictureBox HeadImage;

			public Label Nickname;

			public Button PrivateVioce;

			public Panel PnlHead;
		}

		/// <summary>
		/// Describes a transfer from SourceList to TargetList, starting at SourceStartIndex, with
		/// the counts involved.
		/// </summary>
		private struct SwitchUser
		{
			public List<RemoteUser> SourceList;

			public List<RemoteUser> TargetList;

			public int SourceStartIndex;

			public int SourceCount;

			public int TargetCount;

			public int Count;
		}

		/// <summary>
		/// Places one user at InsertIndex, with IsBehind marking the side.
		/// </summary>
		private struct Replenish
		{
			public RemoteUser User;

			public bool IsBehind;

			public int InsertIndex;

			public int Count;
		}

		/// <summary>
		/// Keeps local and remote head and desk video bounds with the presence and ids of the
		/// teacher and the student.
		/// </summary>
		private class SourceVideoState
		{
			public Point LocalHeadPoint;

			public Size LocalHeadSize;

			public Point LocalDeskPoint;

			public Size LocalDeskSize;

			public Point RemoteHeadPoint;

			public Size RemoteHeadSize;

			public Point RemoteDeskPoint;

			public Size RemoteDeskSize;

			public bool StudentOnLine;

			public bool TeacherOnLine;

			public int TeacherAnyChatId;

			public int StudentAnyChatId;

			public VideoType StudentVideoType;
		}

		private class UserState
		{
			public bool Administrative;

			public bool CanControl;

			public bool CanPPT;

			/// <summary>
			/// Starts true, and SynchronousOperator starts at EnlargeTeacherDeskVideo, before
			/// anything else is set.
			/// </summary>
			public bool IsSynchronous = true;

			public Dictionary<int, CoursewareImage> CoursewareImageList;

			public Dictionary<int, CoursewareVideo> CoursewareVideoList;

			public CoursewareVideo SynchronousVideo;

			public bool CanResponse;

			public bool WhiteBoardImage;

			public bool DisplayApply;

			/// <summary>
			/// Both id lists start empty, while the courseware dictionaries and BrowseImageList
			/// start as null until assigned.
			/// </summary>
			public List<int> RequestHeadHighBitRateList = new List<int>();

			public List<int> RequestDeskHighBitRateList = new List<int>();

			public Label MainLabel;

			public Panel MainPanel;

			public CODE SynchronousOperator = CODE.EnlargeTeacherDeskVideo;

			public CoursewareImage SynchronousCoursewareImage;

			public int SynchronousCoursewareImageIndex;

			public CODE OwnOperator;

			public CoursewareImage OwnCoursewareImage;

			public int OwnCoursewareImageIndex;

			public List<string> BrowseImageList;

			public int BrowseImageIndex;

			public DateTime EnterTime;

			public bool IsVisitor;

			public bool IsSeeStudentDesk;

			public LoginType LoginType;
		}

		private class TeacherAndStudentUser
		{
			public User Teacher;

			public User Student;

			public List<int> SpeakStudentList = new List<int>();

			public bool TeacherStartDeskVideo;

			public bool TeacherStartHeadVideo;

			public VideoType StudentVideoType;
		}

		/// <summary>
		/// Lists of control sets, kept apart from any user data.
		/// </summary>
		private class Recovery
		{
			public List<RemoteControl> RemoteUserList = new List<RemoteControl>();

			public List<UserHeadControl> UserHeadList = new List<UserHeadControl>();

			public List<PictureBox> BrowseImageList = new List<PictureBox>();
		}

		private class Count
		{
			public int EnterRemoteUser;

			public int EnterVisitor;

			public int Message;

			public int FreeMinutes;
		}

		/// <summary>
		/// Starts at -1, a value no duration of zero or more can take.
		/// </summary>
		private static int VideoDuartion = -1;

		private static bool isPlaying = false;

		private static Thread _startPlay = null;

		public static int seconds = 0;

		/// <summary>
		/// Each delegate is held in a static field, so it stays referenced for as long as the type
		/// is loaded.
		/// </summary>
		private static LanriLor.AnyChat.JCPlayer.FrameCallBack frameCallback = new LanriLor.AnyChat.JCPlayer.FrameCallBack(ANYCHATAPI.SystemSetting.FrameCallBackProc);

		private static LanriLor.AnyChat.JCPlayer.VideoDuartionCallBack getvideoduartion = new LanriLor.AnyChat.JCPlayer.VideoDuartionCallBack(VideoDuartionCallBackProc);

		private static LanriLor.AnyChat.JCPlayer.GetVideoPositionCallback getvideoposition = new LanriLor.AnyChat.JCPlayer.GetVideoPositionCallback(GetVideoPositionCallbackProc);
	}
}
