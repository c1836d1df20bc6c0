/*
 * Declares the nested types and static fields behind the classroom form: request parameters,
 * per-user control bindings, saved layout positions, session state, counters, small enums and
 * structs, and static callback delegates for the JCPlayer video player. Reference-type holders
 * start their lists empty so callers can add to them at once, while the value-type structs copy
 * their fields on assignment. The static members are shared by every form instance. A plain User
 * class outside the form is the base for RemoteUser.
 */
using System;
using System.Collections.Generic; //需要引入的集合类
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ANYCHATAPI;
using LanriLor.AnyChat;
using LanriLor.Model;
using LanriLor.UI.Common;
using LanriLor.WebReference;


namespace LanriLor.UI.Common
{
    public partial class FrmClassroom : Form
    {
        /// <summary>
        /// Adds the chosen video quality, charging type and time to the fields inherited from
        /// WebRequest.
        /// </summary>
        private class RoomWebRequest : WebRequest
        {
            public VideoQuality ChooseVideoQuality { get; set; }
            public ChargingType ChargingType { get; set; }//收费方式
            public DateTime ChooseTime { get; set; }//选择的时间
        }

        /// <summary>
        /// Four separate flags, all false when a new instance is created.
        /// </summary>
        private class ButtonMouseLeave
        {
            public bool PriorOneImage;
            public bool PriorBatchImage;
            public bool NextOneImage;
            public bool NextBatchImage;
        }

        /// <summary>
        /// 音视频服务器上的用户
        /// </summary>
        private class RemoteUser : User
        {
            /// <summary>
            /// 视频控件
            /// </summary>
            public Panel HeadVideo;
            /// <summary>
            /// 昵称
            /// </summary>
            public Label NicknameDis;
            /// <summary>
            /// 是否有视频
            /// </summary>
            public bool IsVideo;
            /// <summary>
            /// 视频状态控件
            /// </summary>
            public Label OpenVideo;
            /// <summary>
            /// 是否带操作权
            /// </summary>
            public bool IsOperator;
            /// <summary>
            /// 操作状态控件
            /// </summary>
            public Label Operator;
            /// <summary>
            /// 是否举手
            /// </summary>
            public bool IsRaiseHands;
            /// <summary>
            /// 举手状态控件
            /// </summary>
            public Label RaiseHands;
            /// <summary>
            /// 是否发言
            /// </summary>
            public bool IsSpeak;
            /// <summary>
            /// 发言状态控件
            /// </summary>
            public Label OpenSpeak;
        }

        /// <summary>
        /// 用户头像动态显示列表
        /// </summary>
        private class UserHeadImage
        {
            public Panel PnlHead;
            public PictureBox HeadImage;
            public Label Nickname;
            public Button PrivateVioce;
            /// <summary>
            /// UserId and AnyChatId are kept apart, so one person is identified by two independent
            /// integers.
            /// </summary>
            public int UserId;
            public int AnyChatId;
        }

        /// <summary>
        /// 保存随讲用户视频状态
        /// </summary>
        private class SourceVideoState
        {
            /// <summary>
            /// Point and Size are value types, so saving them here keeps a copy that later moves or
            /// resizes of the live controls do not change.
            /// </summary>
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

            /// <summary>
            /// A value of 0 is what an unset id holds, because int fields default to zero.
            /// </summary>
            public int TeacherAnyChatId;
            public int StudentAnyChatId;

            public VideoType StudentVideoType;
        }

        /// <summary>
        /// 保存当前登录系统的用户信息
        /// </summary>
        private class UserState
        {
            /// <summary>
            /// 随讲状态
            /// </summary>
            public bool IsSynchronous = true;
            /// <summary>
            /// 获取或设置管理员状态
            /// </summary>
            public bool Administrative;
            /// <summary>
            /// Defaults to false, like every bool field here that has no initializer.
            /// </summary>
            public bool CanControl;
            /// <summary>
            /// 是否允许操作PPT
            /// </summary>
            public bool CanPPT;
            /// <summary>
            /// 随讲前自己的操作
            /// </summary>
            public CODE SynchronousOperator = CODE.EnlargeTeacherDeskVideo;
            /// <summary>
            /// These two dictionaries have no initializer, so they stay null until assigned and
            /// must be checked before use.
            /// </summary>
            public Dictionary<int, CoursewareImage> CoursewareImageList;
            public Dictionary<int, CoursewareVideo> CoursewareVideoList;
            /// <summary>
            /// 当前播放的视频
            /// </summary>
            public CoursewareVideo SynchronousVideo;
            /// <summary>
            /// 是否允许学生回答
            /// </summary>
            public bool CanResponse;
            /// <summary>
            /// 是否正在显示白板图片
            /// </summary>
            public bool WhiteBoardImage;
            /// <summary>
            /// 学生申请状态
            /// </summary>
            public bool DisplayApply;
            /// <summary>
            /// Created empty, so ids can be added or looked up without a null check.
            /// </summary>
            public List<int> RequestHeadHighBitRateList = new List<int>();
            public List<int> RequestDeskHighBitRateList = new List<int>();
            public Label MainLabel;
            public Panel MainPanel;
            public CoursewareImage SynchronousCoursewareImage;
            public int SynchronousCoursewareImageIndex;
            public CODE OwnOperator;
            public CoursewareImage OwnCoursewareImage;
            public int OwnCoursewareImageIndex;
            public List<string> BrowseImageList;
            public int BrowseImageIndex;
            public DateTime EnterTime;
            /// <summary>
            /// 是否游客
            /// </summary>
            public bool IsVisitor;
            /// <summary>
            /// 是否看学生桌面
            /// </summary>
            public bool IsSeeStudentDesk;
            /// <summary>
            /// A new UserState starts with LoginType.Not, because an enum field defaults to the
            /// member whose value is 0.
            /// </summary>
            public LoginType LoginType;
        }

        /// <summary>
        /// 保存老师用户和学生用户的信息
        /// </summary>
        private class TeacherAndStudentUser
        {
            /// <summary>
            /// Stored as the base User type, so any User subclass, RemoteUser included, can fill
            /// these slots.
            /// </summary>
            public User Teacher;
            public User Student;

            public VideoType StudentVideoType;

            public bool TeacherStartDeskVideo;
            public bool TeacherStartHeadVideo;

            /// <summary>
            /// Created empty, so ids can be added without a null check.
            /// </summary>
            public List<int> SpeakStudentList = new List<int>();
        }

        private class Recovery
        {
            /// <summary>
            /// Each list starts empty, so Add can be called at once.
            /// </summary>
            public List<RemoteControl> RemoteUserList = new List<RemoteControl>();
            public List<UserHeadControl> UserHeadList = new List<UserHeadControl>();
            public List<PictureBox> BrowseImageList = new List<PictureBox>();
        }

        private class Count
        {
            /// <summary>
            /// Each counter starts at zero and has no upper bound.
            /// </summary>
            public int EnterRemoteUser;
            public int EnterVisitor;
            public int Message;
            public int FreeMinutes;
        }

        /// <summary>
        /// Explicit values 0 and 1, so a cast from int gives Left for 0 and Right for 1.
        /// </summary>
        private enum ButtonLocation
        {
            Left = 0,
            Right = 1
        }

        /// <summary>
        /// A struct: copying it copies the point and size values, but Parent still points to the
        /// same control.
        /// </summary>
        private struct ControlLayout
        {
            public Point Point;
            public Size Size;
            public Control Parent;
        }

        /// <summary>
        /// Values can be combined with OR; Continus is 2^31, the top bit of the uint, so System
        /// plus Continus gives 2147483649.
        /// </summary>
        [Flags]
        private enum ExecutionFlag : uint
        {
            System = 1u,
            Display = 2u,
            Continus = 2147483648u
        }

        /// <summary>
        /// Public, so code outside the form can read UserState.LoginType values.
        /// </summary>
        public enum LoginType
        {
            Not = 0,
            Normal = 1,
            Repeat = 2,
            Fail = 3
        }

        /// <summary>
        /// Both delegates take no arguments and return nothing, so either can wrap the same method.
        /// </summary>
        private delegate void Method();

        private delegate void MyDelegateUI();

        private struct Replenish
        {
            /// <summary>
            /// RemoteUser is a class, so copying this struct copies only the reference and both
            /// copies see the same user.
            /// </summary>
            public RemoteUser User;
            public bool IsBehind;
            public int InsertIndex;
            public int Count;
        }

        private struct SwitchUser
        {
            /// <summary>
            /// The two lists are references, so a copy of this struct still works on the same
            /// source and target lists.
            /// </summary>
            public List<RemoteUser> SourceList;
            public List<RemoteUser> TargetList;
            public int SourceStartIndex;
            public int SourceCount;
            public int TargetCount;
            public int Count;
        }

        /// <summary>
        /// Copying this struct copies only references to the controls; the controls themselves are
        /// not cloned.
        /// </summary>
        private struct UserHeadControl
        {
            public PictureBox HeadImage;
            public Label Nickname;
            public Button PrivateVioce;
            public Panel PnlHead;
        }

        /// <summary>
        /// Starts at -1 before any duration has been stored.
        /// </summary>
        private static int VideoDuartion = -1;
        /// <summary>
        /// Public and static, so isPlaying and seconds are shared by every FrmClassroom and can be
        /// changed from outside the class.
        /// </summary>
        public static bool isPlaying = false;
        private static Thread _startPlay = null;
        public static int seconds = 0;
        /// <summary>
        /// These three static fields hold the delegates for the JCPlayer callback types, so the
        /// delegate objects live as long as the type does.
        /// </summary>
        private static JCPlayer.FrameCallBack frameCallback = SystemSetting.FrameCallBackProc;
        private static JCPlayer.VideoDuartionCallBack getvideoduartion = VideoDuartionCallBackProc;
        private static JCPlayer.GetVideoPositionCallback getvideoposition = GetVideoPositionCallbackProc;
    }
}

namespace LanriLor
{
    /// <summary>
    /// Holds public fields with no validation; Nickname stays null until it is assigned.
    /// </summary>
    public class User
    {
        public string Nickname;
        public int UserId;
        public UserType UserType;
        public bool HeadCamerasAvailable;
        public bool DeskCamerasAvailable;
        public int AnyChatId;
    }
}
