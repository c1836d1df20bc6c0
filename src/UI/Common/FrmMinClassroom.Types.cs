/*
 * Declares the nested helper types and static playback fields that the partial FrmMinClassroom
 * form builds on. RemoteUser extends User with the panel and labels that show one remote
 * participant and flags for that participant's video, speech, operator and raised-hand state.
 * RemoteControl and UserHeadControl group those controls as values, and Recovery keeps lists of
 * them. UserState gathers one participant's session flags, courseware selections and a
 * VisibleState per screen edge. The static fields are shared by every instance of the form, and
 * the player callbacks are created once when the type initialises.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using LanriLor.AnyChat;
using LanriLor.Model;
using LanriLor.WebReference;

using Label = System.Windows.Forms.Label;

namespace LanriLor.UI.Common {
    public partial class FrmMinClassroom : Form {
        /// <summary>
        /// Holds one flag for each navigation button, one-step or batch, backward or forward, and
        /// every flag starts false.
        /// </summary>
        private class ButtonMouseLeave {
            public bool PriorOneImage;

            public bool PriorBatchImage;

            public bool NextOneImage;

            public bool NextBatchImage;
        }

        private enum ButtonLocation {
            Left,

            Right
        }

        /// <summary>
        /// Plain counters that start at zero, and because this is a class, every holder of one
        /// reference sees the same counts.
        /// </summary>
        private class Count {
            public int EnterRemoteUser;

            public int EnterVisitor;

            public int Message;

            public int FreeMinutes;
        }

        private delegate void DelegateMethod();

        /// <summary>
        /// Each value is a separate bit, so they combine with |, and System | Display | Continus
        /// gives 2147483651u; the uint base keeps the top bit from making the value negative.
        /// </summary>
        [Flags]
        private enum ExecutionFlag : uint {
            System = 1u,

            Display = 2u,

            Continus = 2147483648u
        }

        /// <summary>
        /// Not is the default value 0, so a fresh UserState reports LoginType.Not until something
        /// assigns its LoginType.
        /// </summary>
        public enum LoginType {
            Not,

            Normal,

            Repeat,

            Fail
        }

        private delegate void Method();

        private delegate void MyDelegateUI();

        /// <summary>
        /// All three lists start empty rather than null, so code can add to them at once.
        /// </summary>
        private class Recovery {
            public List<RemoteControl> RemoteUserList = new List<RemoteControl>();

            public List<UserHeadControl> UserHeadList = new List<UserHeadControl>();

            public List<PictureBox> BrowseImageList = new List<PictureBox>();
        }

        /// <summary>
        /// As a struct held in a List, the indexer returns a copy, so to change a field, read the
        /// element, modify it and write it back at the same index; assigning a field through the
        /// indexer does not compile.
        /// </summary>
        private struct RemoteControl {
            public Panel HeadVideo;

            public Label NicknameDis;

            public Label OpenVideo;

            public Label OpenSpeak;

            public Label Operator;

            public Label RaiseHands;
        }

        /// <summary>
        /// Unlike RemoteControl, this is a class, so a RemoteUser placed in several lists is one
        /// shared object, and a flag changed through one list shows in all of them.
        /// </summary>
        private class RemoteUser : User {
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

        /// <summary>
        /// Copying this struct copies InsertIndex, Count and IsBehind, but User still refers to the
        /// same RemoteUser object.
        /// </summary>
        private struct Replenish {
            public RemoteUser User;

            public bool IsBehind;

            public int InsertIndex;

            public int Count;
        }

        private class RoomWebRequest : LanriLor.Model.WebRequest {
            public VideoQuality ChooseVideoQuality {
                get;
                set;
            }

            public ChargingType ChargingType {
                get;
                set;
            }
        }

        /// <summary>
        /// Until they are assigned, every Point and Size here is (0,0), both online flags are false
        /// and both AnyChat ids are 0.
        /// </summary>
        private class SourceVideoState {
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

        /// <summary>
        /// Copies of this struct duplicate the index and count fields but share SourceList and
        /// TargetList, so changes to either list show through every copy.
        /// </summary>
        private struct SwitchUser {
            public List<RemoteUser> SourceList;

            public List<RemoteUser> TargetList;

            public int SourceStartIndex;

            public int SourceCount;

            public int TargetCount;

            public int Count;
        }

        private class TeacherAndStudentUser {
            public User Teacher;

            public User Student;

            public bool TeacherStartDeskVideo;

            public bool TeacherStartHeadVideo;

            public VideoType StudentVideoType;

            public List<int> SpeakStudentList = new List<int>();
        }

        private struct ControlLayout {
            public Point Point;

            public Size Size;

            public Control Parent;
        }

        private struct UserHeadControl {
            public PictureBox HeadImage;

            public Label Nickname;

            public Button PrivateVioce;

            public Panel PnlHead;
        }

        /// <summary>
        /// Carries the same four controls as UserHeadControl plus UserId and AnyChatId, and as a
        /// class it is shared by reference.
        /// </summary>
        private class UserHeadImage {
            public PictureBox HeadImage;

            public Label Nickname;

            public Button PrivateVioce;

            public Panel PnlHead;

            public int UserId;

            public int AnyChatId;
        }

        /// <summary>
        /// IsSynchronous and CanTwinkle start true, and SynchronousOperator starts at
        /// EnlargeTeacherDeskVideo, while the two courseware dictionaries and BrowseImageList stay
        /// null until assigned. Each of the four edges gets its own VisibleState, so their counters
        /// never interfere.
        /// </summary>
        private class UserState {
            public bool IsSynchronous = true;
            public bool Administrative;
            public bool CanControl;
            public bool CanPPT;
            public Dictionary<int, CoursewareImage> CoursewareImageList;
            public Dictionary<int, CoursewareVideo> CoursewareVideoList;
            public CoursewareVideo SynchronousVideo;
            public CODE SynchronousOperator = CODE.EnlargeTeacherDeskVideo;
            public bool CanResponse;
            public VisibleState LeftVisibleState = new VisibleState();
            public VisibleState RightVisibleState = new VisibleState();
            public VisibleState TopVisibleState = new VisibleState();
            public VisibleState ButtomVisibleState = new VisibleState();
            public bool WhiteBoardImage;
            public bool CanTwinkle = true;
            public List<int> RequestHeadHighBitRateList = new List<int>();
            public List<int> RequestDeskHighBitRateList = new List<int>();
            public bool DisplayApply;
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
            public bool IsVisitor;
            public bool AllVisible;
            public bool IsSeeStudentDesk;
            public FrmMinClassroom.LoginType LoginType;
        }

        private class UserWebRequest : LanriLor.Model.WebRequest {
            public int UserId;
            public int AnyChatId;
        }

        private class VisibleState {
            public int DelayedCounter;
            public bool AutoClose;
        }

        /// <summary>
        /// These static fields are shared by all FrmMinClassroom instances and start at -1, false,
        /// null and 0.
        /// </summary>
        private static int VideoDuartion = -1;

        private static bool isPlaying = false;

        private static Thread _startPlay = null;

        public static int seconds = 0;

        /// <summary>
        /// The callback delegates live in static fields, so each instance stays reachable for the
        /// life of the process and is never collected while something still holds it.
        /// </summary>
        private static JCPlayer.FrameCallBack frameCallback = new JCPlayer.FrameCallBack(global::ANYCHATAPI.SystemSetting.FrameCallBackProc);

        private static JCPlayer.VideoDuartionCallBack getvideoduartion = new JCPlayer.VideoDuartionCallBack(FrmMinClassroom.VideoDuartionCallBackProc);

        private static JCPlayer.GetVideoPositionCallback getvideoposition = new JCPlayer.GetVideoPositionCallback(FrmMinClassroom.GetVideoPositionCallbackProc);
    }
}
