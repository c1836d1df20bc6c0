/*
 * Drives the large-screen classroom form, FrmClassroom, through its classroom jobs on one STA
 * thread, while raw relay clients act as the other program instances in the same room. RunRoom and
 * RunForm create the form and call Login with a course for a fresh room number from NewRoom. They
 * then show the form, wait for it to enter unless told not to, run the test body and close the
 * form afterwards. RelayPeer logs in over TCP, enters the room, writes length-prefixed binary
 * frames and queues the text and buffer packets its reader thread receives. Its WaitFor methods
 * call Application.DoEvents between polls of those queues, so the form keeps handling its messages
 * on the test's own thread. The form's inner state is read, written and invoked by member name
 * through the Get, Set and Call helpers.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using LanriLor.Entity;
using LanriLor.Model;
using LanriLor.UI.Common;
using LanriLor.Utility;
using LanriLor.WebReference;
using Newtonsoft.Json.Linq;
using Xunit;
using static LanriLor.Tests.RoomUi;

namespace LanriLor.Tests
{
    /// <summary>
    /// The classroom's jobs in FrmClassroom (the large-screen classroom). One program instance's form enters a room of
    /// the AnyChat relay stand-in (stubs/start.sh) as FrmCourse / FrmMyCourse start it (Login, then shown); the other
    /// side is a raw relay client (RelayPeer) that logs in as the program's classroom does and sends the packets the
    /// other program would send. Each test uses a room of its own and changes no seed record.
    /// </summary>
    [Collection("AnyChat relay")]
    public class ClassroomTests
    {
        /// <summary>
        /// NewRoom increments this counter atomically, so every test gets a room number of its own.
        /// It starts at 700000 plus ten times the low 16 bits of Environment.TickCount. For low
        /// bits 5 the start is 700050 and the first room handed out is 700051; the largest possible
        /// start is 700000 + 65535 * 10 = 1355350.
        /// </summary>
        private static int _nextRoom = 700000 + (Environment.TickCount & 0xffff) * 10;

        /// <summary>
        /// User ids given to RelayPeer.Join: one teacher, two students and one visitor. A test that
        /// needs more students than these takes fresh ids from NewStudents.
        /// </summary>
        private const int TeacherId = 1;
        private const int StudentId = 2;
        private const int Student2Id = 3;
        private const int VisitorId = 5;

        // ---------- job 1: enter ----------

        [Fact]
        public void Enter_TeacherAndStudentSeeEachOtherAndTheTeachersHeadImageLoads()
        {
            // Teacher side: the form's own head image field _myImg must already be set once
            // RunForm has seen the form enter, before any student joins.
            RunRoom(true, VideoQuality.High, (frm, room) =>
            {
                Assert.NotNull(Get(frm, "_myImg"));
                using (RelayPeer student = RelayPeer.Join(room, StudentId, UserType.Student, "李明"))
                {
                    // the teacher's member list and the active student's panel show the newcomer
                    Pump(() => HeadNames(frm).Contains("李明"), "member list");
                    Pump(() => Get(frm, "_activeStudentUser") != null, "active student");
                    // The active student panel must point at exactly the peer that joined: its
                    // AnyChatId equals the id the relay returned to that peer at login, and the
                    // remote head label carries the peer's nickname.
                    Assert.Equal(student.AnyChatId, (int)Get(Get(frm, "_activeStudentUser"), "AnyChatId"));
                    Assert.Contains("李明", ((Label)Get(frm, "lbRemoteHead")).Text);
                }
            });
        }

        [Fact]
        public void Enter_TheStudentAsksTheTeachersOperatorAndASecondLoginOfTheSameUserIsRefused()
        {
            // Roles are swapped here: a teacher peer is in the room first and the form logs in as
            // a student, so this checks entering from the student's side.
            int room = NewRoom();
            using (RelayPeer teacher = RelayPeer.Join(room, TeacherId, UserType.Teacher, "王老师"))
            {
                // The teacher peer only has to receive EnquireOperator and never answers it; the
                // form must still list the teacher's nickname among its heads.
                RunForm(false, room, VideoQuality.High, frm =>
                {
                    // the student finds the teacher in the room and asks what he shows
                    teacher.WaitFor(CODE.EnquireOperator);
                    Pump(() => HeadNames(frm).Contains("王老师"), "member list");
                });
                // the same student already in the room: the second instance closes itself
                using (RelayPeer first = RelayPeer.Join(room, StudentId, UserType.Student, "李明"))
                {
                    // A student peer with StudentId is now in the room and a second form logs in
                    // as the same user. waitEntered is false because this form is not expected to
                    // finish entering; the body waits until it is disposed or hidden.
                    RunForm(false, room, VideoQuality.High, frm => Pump(() => frm.IsDisposed || !frm.Visible, "second login closes"), waitEntered: false);
                }
            }
        }

        // ---------- job 2: video and layout ----------

        [Fact]
        public void Layout_DoubleClickEnlargesALocalPanelTheOthersFollowAndEscRestores()
        {
            // Handlers are invoked by name with a two-click MouseEventArgs instead of real mouse
            // input.
            RunRoom(true, VideoQuality.High, (frm, room) =>
            {
                using (RelayPeer student = RelayPeer.Join(room, StudentId, UserType.Student, "李明"))
                {
                    Pump(() => Get(frm, "_activeStudentUser") != null, "active student");
                    // the teacher enlarges the active student's head: the student's program follows
                    Panel head = (Panel)Get(frm, "_pnlRemoteHead");
                    // The first double-click on the remote head must send EnlargeStudentHeadVideo
                    // naming the student peer's own AnyChatId, and _userState.MainPanel must
                    // become that very panel.
                    Call(frm, "pnlRemoteHead_MouseDoubleClick", head, new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                    Assert.Equal(student.AnyChatId, (int)student.WaitFor(CODE.EnlargeStudentHeadVideo)["RemoteAnyChatId"]);
                    Assert.Same(head, Get(Get(frm, "_userState"), "MainPanel"));
                    // a second double-click goes full screen, ESC restores
                    Call(frm, "pnlRemoteHead_MouseDoubleClick", head, new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                    // A width of at least 1900 pixels is taken as full screen; after the key press
                    // with char 27 the width must drop back below it.
                    Assert.True(head.Width >= 1900, "full screen");
                    Call(frm, "FrmClassroom_KeyPress", frm, new KeyPressEventArgs((char)27));
                    Assert.True(head.Width < 1900, "restored");
                    // the strip's 语音 label starts the student's audio for everyone
                    Call(frm, "remoteOpenSpeakClick", Get(Get(frm, "_activeStudentUser"), "OpenSpeak"), EventArgs.Empty);
                    // WaitFor accepts either StartStudentSpeak or StopStudentSpeak, so the check
                    // holds whichever way the label toggles; it only asserts that the packet names
                    // the active student.
                    Assert.Equal(student.AnyChatId, (int)student.WaitFor(CODE.StartStudentSpeak, CODE.StopStudentSpeak)["RemoteAnyChatId"]);
                }
            });
        }

        [Fact]
        public void Layout_AStudentLeavingAfterPagingBringsTheHiddenOneInFrontWithEachTileInItsOwnSlot()
        {
            // Six students join and one leaves after paging (LeaveAfterPaging). The returned
            // sequence must be i * 211 for i = 0..5, that is 0, 211, 422, 633, 844 and 1055, one
            // distinct value per tile.
            RunRoom(true, VideoQuality.High, (frm, room) => Assert.Equal(Enumerable.Range(0, 6).Select(i => i * 211), LeaveAfterPaging(frm, room, 6)));
        }

        // ---------- job 3: chat ----------

        [Fact]
        public void Chat_MessagesReachTheOtherSideWithTheirSender()
        {
            RunRoom(true, VideoQuality.High, (frm, room) =>
            {
                using (RelayPeer student = RelayPeer.Join(room, StudentId, UserType.Student, "李明"))
                {
                    Pump(() => Get(frm, "_activeStudentUser") != null, "active student");
                    // SendAll targets -1, so the chat goes to the whole room; the form must append
                    // it to tbChatBox as nickname, colon, space, message.
                    student.SendAll(new JSONChat { Code = CODE.Chat, Nickname = "李明", Message = "老师好" }.GetJson());
                    Control box = (Control)Get(frm, "tbChatBox");
                    Pump(() => box.Text.Contains("李明: 老师好"), "received chat");
                    ((Control)Get(frm, "tbInputBox")).Text = "同学们好";
                    // The button handler is invoked with a null sender. The text put in tbInputBox
                    // must reach the peer under the nickname the form logged in with, and must be
                    // echoed locally with the 自己 prefix.
                    Call(frm, "btnSendChat_Click", null, EventArgs.Empty);
                    JObject chat = student.WaitFor(CODE.Chat);
                    Assert.Equal("王老师", (string)chat["Nickname"]);
                    Assert.Equal("同学们好", (string)chat["Message"]);
                    Assert.Contains("自己: 同学们好", box.Text);
                }
            });
        }

        // ---------- job 4: raise hands and control ----------

        [Fact]
        public void Hands_AStudentRaisesAHandTheTeacherGrantsSpeechAndHandsOverControl()
        {
            // Two students join; the form makes one active and puts the other in the strip, and
            // the test waits until exactly one user is in the strip.
            RunRoom(true, VideoQuality.High, (frm, room) =>
            {
                using (RelayPeer a = RelayPeer.Join(room, StudentId, UserType.Student, "李明"))
                using (RelayPeer b = RelayPeer.Join(room, Student2Id, UserType.Student, "张华"))
                {
                    Pump(() => NotActive(frm).Count == 1, "second student in the strip");
                    object user = NotActive(frm)[0];
                    // Which peer became active is up to the form, so the strip user is matched to
                    // its peer by AnyChatId and the other peer is taken as the active one.
                    RelayPeer other = (int)Get(user, "AnyChatId") == a.AnyChatId ? a : b;
                    RelayPeer active = other == a ? b : a;
                    // The raise-hand request goes point to point to the form's own AnyChatId.
                    // AnyChatIdOfTeacher reads that id from the form, so it does not matter which
                    // peer's method looks it up.
                    other.Send(active.AnyChatIdOfTeacher(frm), new JSONPacket { Code = CODE.ApplyRaiseHands, Nickname = "张华" }.GetJson());
                    Pump(() => (bool)Get(user, "IsRaiseHands"), "hand raised");
                    Assert.Equal("举手", ((Label)Get(user, "RaiseHands")).Text);
                    // 语音 grants speech: everyone hears the student
                    Call(frm, "remoteOpenSpeakClick", Get(user, "OpenSpeak"), EventArgs.Empty);
                    // The active peer may first see StartStudentSpeak packets for other users; the
                    // loop keeps taking them until one names the strip student. Each WaitFor
                    // throws TimeoutException after Wait, so the loop cannot run forever.
                    while ((int)active.WaitFor(CODE.StartStudentSpeak)["RemoteAnyChatId"] != other.AnyChatId)
                    {
                    }
                    Assert.False((bool)Get(user, "IsRaiseHands"));

                    // the active student asks for control (操作): the teacher answers the 询问框 with OK, the student becomes manager
                    WhenOpen<Form>(box => box.DialogResult = DialogResult.OK, f => f.Text == "询问框");
                    // The WhenOpen handler is queued before ApplyHost is sent, so the modal
                    // question box gets OK as soon as it opens. The peer must then receive
                    // GetControl, and the teacher's CanControl turns false.
                    active.Send(active.AnyChatIdOfTeacher(frm), new JSONPacket { Code = CODE.ApplyHost, Nickname = "李明" }.GetJson());
                    active.WaitFor(CODE.GetControl);
                    Assert.False((bool)Get(Get(frm, "_userState"), "CanControl"));
                    // the teacher takes control back (交出/回收控制权 on the control panel)
                    Call(frm, "lbHandOverControl_Click", null, EventArgs.Empty);
                    // Taking control back must send CancelControl to the student and set
                    // CanControl to true again.
                    active.WaitFor(CODE.CancelControl);
                    Assert.True((bool)Get(Get(frm, "_userState"), "CanControl"));
                }
            });
        }

        [Fact]
        public void Hands_ASeventhRaisedHandIsRefused()
        {
            // Eight fresh student ids for this test alone, more than the constants above provide.
            int[] ids = NewStudents(8);
            RunRoom(true, VideoQuality.High, (frm, room) =>
            {
                List<RelayPeer> students = new List<RelayPeer>();
                // The peers are kept in a list and disposed in finally, so a failed assertion
                // still closes every connection.
                try
                {
                    for (int i = 0; i < 8; i++)
                    {
                        students.Add(RelayPeer.Join(room, ids[i], UserType.Student, "学生" + i));
                    }
                    // With eight students, one is active and seven wait in the strip.
                    Pump(() => NotActive(frm).Count == 7, "seven waiting students");
                    int teacher = students[0].AnyChatIdOfTeacher(frm);
                    // Peers 1 to 6 raise hands, six in all, and the test waits until six strip
                    // users show IsRaiseHands.
                    for (int i = 1; i <= 6; i++)
                    {
                        students[i].Send(teacher, new JSONPacket { Code = CODE.ApplyRaiseHands, Nickname = "学生" + i }.GetJson());
                    }
                    Pump(() => NotActive(frm).Count(u => (bool)Get(u, "IsRaiseHands")) == 6, "six hands");
                    // The eighth peer's request is the seventh hand: it must be answered with
                    // RaiseHandsFail, and the count of raised hands must stay at six.
                    students[7].Send(teacher, new JSONPacket { Code = CODE.ApplyRaiseHands, Nickname = "学生7" }.GetJson());
                    students[7].WaitFor(CODE.RaiseHandsFail);
                    Assert.Equal(6, NotActive(frm).Count(u => (bool)Get(u, "IsRaiseHands")));
                }
                finally
                {
                    students.ForEach(s => s.Dispose());
                }
            });
        }

        [Fact]
        public void Hands_AnApplicationWithdrawnBeforeTheTeacherAnswersClosesTheQuestionBox()
        {
            // The form is the teacher and a student applies for control. The modal 询问框 that
            // request opens must close by itself when the student withdraws.
            RunRoom(true, VideoQuality.High, (frm, room) =>
            {
                using (RelayPeer student = RelayPeer.Join(room, StudentId, UserType.Student, "李明"))
                {
                    Pump(() => Get(frm, "_activeStudentUser") != null, "active student");
                    int teacher = student.AnyChatIdOfTeacher(frm);
                    // Only forms of this thread (InvokeRequired false) titled 询问框 are counted, so
                    // no form of another thread is touched from here.
                    Func<bool> asking = () => Application.OpenForms.Cast<Form>().Any(f => !f.InvokeRequired && f.Text == "询问框");
                    bool asked = false;
                    // the teacher's 询问框 is modal: the student withdraws while it is open
                    System.Windows.Forms.Timer withdraw = new System.Windows.Forms.Timer { Interval = 100 };
                    // A WinForms timer still fires on this thread while the modal box runs its own
                    // message loop. On the first tick that finds the box open, it stops itself,
                    // records that the box was seen and sends CancelHost to the teacher.
                    withdraw.Tick += (s, e) =>
                    {
                        if (asking())
                        {
                            withdraw.Stop();
                            asked = true;
                            student.Send(teacher, new JSONPacket { Code = CODE.CancelHost, Nickname = "李明" }.GetJson());
                        }
                    };
                    withdraw.Start();
                    // The application is sent only after the timer has started, so the timer is
                    // already running when the box opens.
                    student.Send(teacher, new JSONPacket { Code = CODE.ApplyHost, Nickname = "李明" }.GetJson());
                    // the box closes unanswered, as cancelled: the teacher keeps control and tells the student so
                    student.WaitFor(CODE.CancelHost);
                    // The timer is disposed once CancelHost has arrived. asked proves the
                    // withdrawal came while the box was open; the box must then be gone and the
                    // active student must not be operator.
                    withdraw.Dispose();
                    Assert.True(asked);
                    Assert.False(asking());
                    Assert.False((bool)Get(Get(frm, "_activeStudentUser"), "IsOperator"));
                }
            });
        }

        [Fact]
        public void Speech_AStudentTheTeacherHasNotAnsweredYetSeesItsOwnSpeechStartAndEnd()
        {
            // Student side again: a teacher peer first, then the form as a student.
            int room = NewRoom();
            using (RelayPeer teacher = RelayPeer.Join(room, TeacherId, UserType.Teacher, "王老师"))
            {
                RunForm(false, room, VideoQuality.High, frm =>
                {
                    // the teacher never answers the student's EnquireOperator: the student may not respond yet
                    teacher.WaitFor(CODE.EnquireOperator);
                    // The form's own AnyChatId is used as RemoteAnyChatId, so the speech packets
                    // name this student.
                    int own = (int)Get(Get(frm, "_localUser"), "AnyChatId");
                    // With no AnswerOperator from the teacher, _userState.CanResponse must still
                    // be false; the speech start and stop must reach the button all the same.
                    Assert.False((bool)Get(Get(frm, "_userState"), "CanResponse"));
                    // the teacher grants the student speech and ends it again: the student's own 申请发言 button follows
                    Button apply = (Button)Get(frm, "btnApplySpeak");
                    // The start must change btnApplySpeak's text to 发言中...; the stop sent next has
                    // no visible step of its own to wait on.
                    teacher.SendAll(new JSONSRemote { Code = CODE.StartStudentSpeak, Nickname = "王老师", RemoteAnyChatId = own }.GetJson());
                    Pump(() => apply.Text == "发言中...", "speaking");
                    teacher.SendAll(new JSONSRemote { Code = CODE.StopStudentSpeak, Nickname = "王老师", RemoteAnyChatId = own }.GetJson());
                    // a chat sent after the stop shows that the stop has been handled
                    teacher.SendAll(new JSONChat { Code = CODE.Chat, Nickname = "王老师", Message = "发言结束" }.GetJson());
                    // The chat goes over the same peer connection after the stop, and the button
                    // text is checked only once the chat is shown.
                    Pump(() => ((Control)Get(frm, "tbChatBox")).Text.Contains("王老师: 发言结束"), "chat after the stop");
                    Assert.Equal("申请发言", apply.Text);
                });
            }
        }

        [Fact]
        public void Hands_HostAndHandRequestsFromAVisitorNotInTheStripAreIgnored()
        {
            // RecordTextErrors wraps the form's text packet handler, so exceptions raised while
            // the visitor's packets are handled end up in errors.
            RunRoom(true, VideoQuality.High, (frm, room) =>
            {
                List<Exception> errors = RecordTextErrors();
                Control box = (Control)Get(frm, "tbChatBox");
                // A visitor peer joins; the visitor count label must read 游客 1 and the strip must
                // stay empty.
                using (RelayPeer visitor = RelayPeer.Join(room, VisitorId, UserType.Visitor, "访客"))
                {
                    // a visitor only counts: it is neither the active student nor in the strip
                    Pump(() => ((Label)Get(frm, "lbVisitorCount")).Text == "游客 1", "visitor counted");
                    Assert.Empty(NotActive(frm));
                    // The visitor uses the form's AnyChatId only as the target of its direct
                    // requests.
                    int teacher = visitor.AnyChatIdOfTeacher(frm);
                    // (a) no student in the room yet; the visitor's chat after them shows they have been handled
                    Assert.Null(Get(frm, "_activeStudentUser"));
                    visitor.Send(teacher, new JSONPacket { Code = CODE.ApplyHost, Nickname = "访客" }.GetJson());
                    visitor.Send(teacher, new JSONPacket { Code = CODE.ApplyRaiseHands, Nickname = "访客" }.GetJson());
                    visitor.SendAll(new JSONChat { Code = CODE.Chat, Nickname = "访客", Message = "一" }.GetJson());
                    Pump(() => box.Text.Contains("访客: 一"), "visitor's first chat");
                    // Neither request may have made the packet handler throw.
                    NoErrors(errors);
                    // Case (b): a student joins and becomes active. The same requests from the
                    // visitor must not throw, must put no one in the strip and must not make the
                    // active student operator.
                    using (RelayPeer student = RelayPeer.Join(room, StudentId, UserType.Student, "李明"))
                    {
                        // (b) with an active student
                        Pump(() => Get(frm, "_activeStudentUser") != null, "active student");
                        visitor.Send(teacher, new JSONPacket { Code = CODE.ApplyHost, Nickname = "访客" }.GetJson());
                        visitor.Send(teacher, new JSONPacket { Code = CODE.ApplyRaiseHands, Nickname = "访客" }.GetJson());
                        visitor.SendAll(new JSONChat { Code = CODE.Chat, Nickname = "访客", Message = "二" }.GetJson());
                        Pump(() => box.Text.Contains("访客: 二"), "visitor's second chat");
                        // the classroom goes on: the student's chat arrives, nobody was made operator
                        student.SendAll(new JSONChat { Code = CODE.Chat, Nickname = "李明", Message = "老师好" }.GetJson());
                        Pump(() => box.Text.Contains("李明: 老师好"), "student's chat");
                        NoErrors(errors);
                        Assert.Empty(NotActive(frm));
                        Assert.False((bool)Get(Get(frm, "_activeStudentUser"), "IsOperator"));
                    }
                }
            });
        }

        // ---------- private voice ----------

        [Fact]
        public void PrivateVoice_TheChosenStudentIsHeardTheOtherIsStoppedAndTheOwnMicToggleStays()
        {
            // Two students join; the test waits for three head rows (the teacher and both
            // students) and one user in the strip.
            RunRoom(true, VideoQuality.High, (frm, room) =>
            {
                using (RelayPeer a = RelayPeer.Join(room, StudentId, UserType.Student, "李明"))
                using (RelayPeer b = RelayPeer.Join(room, Student2Id, UserType.Student, "张华"))
                {
                    Pump(() => Heads(frm).Count == 3 && NotActive(frm).Count == 1, "both students listed");
                    int teacher = a.AnyChatIdOfTeacher(frm);
                    List<object> heads = Heads(frm);
                    // heads[0] is taken as the teacher's own row. Its PrivateVioce button text is
                    // kept to compare after the private talk starts.
                    Button own = (Button)Get(heads[0], "PrivateVioce");
                    string ownText = own.Text;
                    Assert.True(Shown(own), "the teacher's mic toggle");
                    // The students' rows are picked by their peers' AnyChatId, not by position.
                    object rowA = heads.Single(h => (int)Get(h, "AnyChatId") == a.AnyChatId);
                    object rowB = heads.Single(h => (int)Get(h, "AnyChatId") == b.AnyChatId);
                    // 语音私聊 shows the students' 私聊 buttons; 私聊 on 李明 keeps him audible and stops 张华
                    Call(frm, "btnPrivateVoice_Click", Get(frm, "btnPrivateVoice"), EventArgs.Empty);
                    // After 语音私聊, the chosen student's 私聊 button must be visible.
                    Button privateA = (Button)Get(rowA, "PrivateVioce");
                    Assert.True(Shown(privateA));
                    Call(frm, "PrivateVioce_Click", privateA, EventArgs.Empty);
                    // Clicking 私聊 on the first student must send StopUserAudio to the other
                    // student, naming the teacher's AnyChatId. The clicked button must read 私聊中
                    // and the other student's button must be hidden.
                    Assert.Equal(teacher, (int)b.WaitFor(CODE.StopUserAudio)["RemoteAnyChatId"]);
                    Assert.Equal("私聊中", privateA.Text);
                    Assert.False(Shown((Button)Get(rowB, "PrivateVioce")));
                    // the teacher's own row is left alone: no stop to the teacher, the mic toggle stays as it was
                    Assert.True(Shown(own), "the teacher's own mic toggle stays");
                    // The teacher's own button must still be visible and keep the text it had
                    // before.
                    Assert.Equal(ownText, own.Text);
                }
            });
        }

        // ---------- shared pointer ----------

        [Fact]
        public void Pointer_TheTeachersSharedPointerIsShownScaledOnTheStudentsCoursewarePanel()
        {
            // The teacher-side part fills packet in and the student-side part replays it, so both
            // halves use the same bytes.
            byte[] packet = null;
            RunRoom(true, VideoQuality.High, (frm, room) =>
            {
                using (RelayPeer student = RelayPeer.Join(room, StudentId, UserType.Student, "李明"))
                {
                    Pump(() => Get(frm, "_activeStudentUser") != null, "active student");
                    // pnlPPT is double-clicked first, then pointer sharing is switched on; the
                    // student peer must receive an empty buffer with wParam -1.
                    Panel ppt = (Panel)Get(frm, "pnlPPT");
                    Call(frm, "pnlPPT_MouseDoubleClick", ppt, new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                    Call(frm, "btnSharingMouse_Click", null, EventArgs.Empty);
                    Assert.Empty(student.WaitForBufferData(-1));
                    // x, y and the panel's size; (the display's own pointer may move over the panel first: skip that packet)
                    packet = FrmClassroom.intToBytes(ppt.Width / 2, ppt.Height / 2).Concat(FrmClassroom.intToBytes(ppt.Width, ppt.Height)).ToArray();
                    // The expected bytes are intToBytes of the panel's centre followed by
                    // intToBytes of its width and height; for an 800 by 600 panel those values are
                    // 400, 300, 800 and 600. A mouse move at the centre is raised on the panel,
                    // and wParam 1 buffers are taken until one matches.
                    Mouse(ppt, "OnMouseMove", ppt.Width / 2, ppt.Height / 2);
                    // Each WaitForBufferData call throws after Wait, so a packet that never
                    // arrives ends the test with TimeoutException instead of looping forever.
                    while (!student.WaitForBufferData(1).SequenceEqual(packet))
                    {
                    }
                }
            });
            // the student's courseware panel shows the pointer at the same place of its own size; the toggle hides it
            int room2 = NewRoom();
            // Second half: the form is a student in a new room with a teacher peer.
            using (RelayPeer teacher = RelayPeer.Join(room2, TeacherId, UserType.Teacher, "王老师"))
            {
                RunForm(false, room2, VideoQuality.High, frm =>
                {
                    teacher.WaitFor(CODE.EnquireOperator);
                    Panel ppt = (Panel)Get(frm, "pnlPPT");
                    // LastFrom is the sender of the last text packet, here the student form's
                    // EnquireOperator, so the captured bytes go to that form with wParam 1.
                    teacher.SendBuffer(teacher.LastFrom, packet, 1);
                    // The pointer is found as the first visible PictureBox on the student's
                    // pnlPPT.
                    Func<PictureBox> pointer = () => ppt.Controls.OfType<PictureBox>().FirstOrDefault(p => p.Visible);
                    Pump(() => pointer() != null, "pointer shown");
                    // The expected location is the centre of this form's own panel plus 3 on each
                    // axis; for a 640 by 480 panel that is (323, 243).
                    Assert.Equal(new System.Drawing.Point(ppt.Width / 2 + 3, ppt.Height / 2 + 3), pointer().Location);
                    // An empty buffer with wParam -1 must hide the pointer again.
                    teacher.SendBuffer(teacher.LastFrom, new byte[0], -1);
                    Pump(() => pointer() == null, "pointer hidden");
                });
            }
        }

        // ---------- job 5: whiteboard ----------

        [Fact]
        public void Whiteboard_TheCoursewarePageIsPushedOntoTheWhiteboardAndEnlarged()
        {
            // The test waits until a courseware page is shown, then double-clicks the whiteboard.
            // The peer must get EnlargeWhiteBoard and MainPanel must become the whiteboard;
            // btnPushBoard must then send PushCoursewareImageToWhiteBoard.
            RunRoom(true, VideoQuality.High, (frm, room) =>
            {
                using (RelayPeer student = RelayPeer.Join(room, StudentId, UserType.Student, "李明"))
                {
                    Pump(() => Get(Get(frm, "_userState"), "SynchronousCoursewareImage") != null, "courseware shown");
                    Call(frm, "pnlWhiteBoard_MouseDoubleClick", Get(frm, "pnlWhiteBoard"), new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                    student.WaitFor(CODE.EnlargeWhiteBoard);
                    Assert.Same(Get(frm, "pnlWhiteBoard"), Get(Get(frm, "_userState"), "MainPanel"));
                    Call(frm, "btnPushBoard_Click", null, EventArgs.Empty);
                    student.WaitFor(CODE.PushCoursewareImageToWhiteBoard);
                }
            });
        }

        [Fact]
        public void Whiteboard_TheToolbarDrawsInTheChosenColourMarksAndErases()
        {
            RunRoom(true, VideoQuality.High, (frm, room) =>
            {
                // the toolbar the form put on its whiteboard (CustomToolbar.InitToolbar), clicked as a user does
                OMCS.Passive.WhiteBoard.WhiteBoardConnector board = (OMCS.Passive.WhiteBoard.WhiteBoardConnector)Get(frm, "whiteBoardConnector1");
                // The connector's _views list holds what has been drawn; its Count is checked
                // after each step.
                System.Collections.IList views = (System.Collections.IList)Get(board, "_views");
                // The toolbar controls are static non-public fields of CustomToolbar, fetched by
                // name through reflection.
                Func<string, Control> tool = name => (Control)typeof(CustomToolbar).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                Mouse(tool("PbFreeBrush"), "OnMouseClick", 5, 5);
                // The swatch with Tag 7 in pnlBGColor is clicked; the connector's _lineColor must
                // then be (255, 0, 0).
                Mouse(tool("pnlBGColor").Controls.Cast<Control>().Single(c => (int)c.Tag == 7), "OnMouseClick", 5, 5);
                Assert.Equal(System.Drawing.Color.FromArgb(255, 0, 0), (System.Drawing.Color)Get(board, "_lineColor"));
                // One free-brush stroke: down at (100, 100), a move to (150, 130), up at (200,
                // 120); it must add exactly one view.
                Mouse(board.Canvas, "OnMouseDown", 100, 100);
                Mouse(board.Canvas, "OnMouseMove", 150, 130);
                Mouse(board.Canvas, "OnMouseUp", 200, 120);
                Assert.Equal(1, views.Count);
                // 打分: the cross is put where the teacher clicks; the eraser takes it away again
                Mouse(tool("pbYesOrNo"), "OnMouseClick", 5, 5);
                // After pbYesOrNo and pbSelectTwo, a press and release at (400, 300) puts one mark
                // there, making two views.
                Mouse(tool("pbSelectTwo"), "OnMouseClick", 5, 5);
                Mouse(board.Canvas, "OnMouseDown", 400, 300);
                Mouse(board.Canvas, "OnMouseUp", 400, 300);
                Assert.Equal(2, views.Count);
                Mouse(tool("PbEraser"), "OnMouseClick", 5, 5);
                // With the eraser chosen, a click at (402, 302), two pixels off the mark on each
                // axis, must remove it and leave only the stroke.
                Mouse(board.Canvas, "OnMouseClick", 402, 302);
                Assert.Equal(1, views.Count);
            });
        }

        // ---------- job 6: courseware ----------

        [Fact]
        public void Courseware_PagesTurnOnBothSidesAndALateJoinerGetsTheCurrentPage()
        {
            // Teacher side: the form downloads the courseware on entry, and two next-page clicks
            // move it from index 0 to index 2 before a student peer joins.
            RunRoom(true, VideoQuality.High, (frm, room) =>
            {
                Pump(() => Get(Get(frm, "_userState"), "SynchronousCoursewareImage") != null, "courseware downloaded on entry");
                Call(frm, "btnNextImage_Click", null, EventArgs.Empty);
                Call(frm, "btnNextImage_Click", null, EventArgs.Empty);
                using (RelayPeer late = RelayPeer.Join(room, StudentId, UserType.Student, "李明"))
                {
                    int teacher = late.AnyChatIdOfTeacher(frm);
                    // The late peer asks with EnquireOperator, and the AnswerOperator must carry
                    // CoursewareImageIndex 2.
                    late.Send(teacher, new JSONPacket { Code = CODE.EnquireOperator, Nickname = "李明" }.GetJson());
                    JObject answer = late.WaitFor(CODE.AnswerOperator);
                    Assert.Equal(2, (int)answer["CoursewareImageIndex"]);
                    // EnquireCoursewareImage must be answered with SwitchCoursewareImage at index
                    // 2, and a prior-page click on the teacher's form must then send index 1.
                    late.Send(teacher, new JSONPacket { Code = CODE.EnquireCoursewareImage, Nickname = "李明" }.GetJson());
                    Assert.Equal(2, (int)late.WaitFor(CODE.SwitchCoursewareImage)["CoursewareImageIndex"]);
                    Call(frm, "btnPriorImage_Click", null, EventArgs.Empty);
                    Assert.Equal(1, (int)late.WaitFor(CODE.SwitchCoursewareImage)["CoursewareImageIndex"]);
                }
            });
        }

        [Fact]
        public void Courseware_AStudentFollowsTheTeachersPageAndJoinsLateOnIt()
        {
            // Student side: the form follows the teacher peer's paging.
            int room = NewRoom();
            using (RelayPeer teacher = RelayPeer.Join(room, TeacherId, UserType.Teacher, "王老师"))
            {
                RunForm(false, room, VideoQuality.High, frm =>
                {
                    teacher.WaitFor(CODE.EnquireOperator);
                    // The null-conditional keeps the condition false while CoursewareImageList is
                    // still null.
                    Pump(() => ((Dictionary<int, CoursewareImage>)Get(Get(frm, "_userState"), "CoursewareImageList"))?.Count > 0, "courseware downloaded");
                    // LastFrom now holds the student form's AnyChatId, taken from its
                    // EnquireOperator.
                    int student = teacher.LastFrom;
                    // a late joiner is answered with the teacher's page 3
                    teacher.Send(student, new JSONAdministrator
                    {
                        Code = CODE.AnswerOperator, Nickname = "王老师", Operator = CODE.EnlargeTeacherDeskVideo, CanPPT = true,
                        CoursewareId = 800, CoursewareImageIndex = 2, SpeakStudentList = new List<int>()
                    }.GetJson());
                    // The AnswerOperator, sent only to this student with CoursewareId 800 and
                    // index 2, must set SynchronousCoursewareImageIndex to 2.
                    Pump(() => (int)Get(Get(frm, "_userState"), "SynchronousCoursewareImageIndex") == 2, "late joiner on page 3");
                    // and follows the controller's paging
                    teacher.SendAll(new JSONPPT { Code = CODE.SwitchCoursewareImage, Nickname = "王老师", CanPPT = true, CoursewareId = 800, CoursewareImageIndex = 1 }.GetJson());
                    // The broadcast SwitchCoursewareImage with index 1 must then move the index to
                    // 1.
                    Pump(() => (int)Get(Get(frm, "_userState"), "SynchronousCoursewareImageIndex") == 1, "page 2");
                });
            }
        }

        [Fact]
        public void Courseware_TheTeacherDeletesOneInFrmSelectLectureAndItIsGoneOnBothSides()
        {
            // a courseware of its own on course 100, uploaded as UtilLectureFile uploads one (the seed's stays)
            Program.ApplySettings();
            // The test makes a courseware of its own through the web service: it takes an upload
            // id first and reuses it as the courseware id.
            MyWebService ws = new MyWebService();
            UploadTempFile upload = ws.GetUploadFileId(0).UploadTempFile;
            int id = upload.UploadTempFileId;
            // NewPng writes a 320 by 240 green image to a file; its bytes are uploaded and the
            // file is deleted once read.
            string page = ShellUi.NewPng(System.Drawing.Color.Green, 320, 240);
            // The upload key is the upload's creation date as yyyy-MM-dd, a space and the upload
            // id, so id 1003 gives that date followed by " 1003". The page is named after the
            // courseware with the suffix _001.jpg.
            Assert.True(ws.UploadFile(0, upload.CreateTime.ToString("yyyy-MM-dd") + " " + id, "删除用_001.jpg", File.ReadAllBytes(page)).IsSuccess);
            File.Delete(page);
            // The courseware is added to course 100 with PageCount 1; each service call must
            // report IsSuccess.
            Assert.True(ws.AddCourseware(0, 100, new Courseware { CoursewareId = id, UploadTime = upload.CreateTime, Name = "删除用", Content = "删除用", PageCount = 1 }).IsSuccess);
            // The finally block deletes the courseware on the service whether or not the checks
            // pass.
            try
            {
                // the student: the teacher's RefreshCourseware takes the deleted one from its list
                int room = NewRoom();
                using (RelayPeer teacher = RelayPeer.Join(room, TeacherId, UserType.Teacher, "王老师"))
                {
                    RunForm(false, room, VideoQuality.High, frm =>
                    {
                        // Student side first: once the courseware is downloaded, a
                        // RefreshCourseware whose DeleteCoursewareIdList holds its id must remove
                        // it from the form's list.
                        Pump(() => Coursewares(frm).ContainsKey(id), "courseware downloaded");
                        teacher.SendAll(new JSONRefreshCourseware { Code = CODE.RefreshCourseware, Nickname = "王老师", ChooseCoursewareId = 800, DeleteCoursewareIdList = new List<int> { id } }.GetJson());
                        Pump(() => !Coursewares(frm).ContainsKey(id), "deleted courseware gone");
                    });
                }
                // the teacher: 选择课件, 删除课件 (confirmed), then 打开 on another one
                RunRoom(true, VideoQuality.High, (frm, room2) =>
                {
                    using (RelayPeer student = RelayPeer.Join(room2, StudentId, UserType.Student, "李明"))
                    using (ShellModalDriver driver = new ShellModalDriver())
                    {
                        // Teacher side: the test waits for both the download and a shown page
                        // before choosing coursewares.
                        Pump(() => Coursewares(frm).ContainsKey(id) && Get(Get(frm, "_userState"), "SynchronousCoursewareImage") != null, "courseware downloaded");
                        // Queued before 选择课件 is clicked. When FrmSelectLecture opens, the new
                        // courseware is selected in lbxCourseware by its Value and the driver is
                        // set to answer the confirmation with OK. Then the delete and open
                        // handlers are invoked in that order.
                        WhenOpen<FrmSelectLecture>(select =>
                        {
                            ListBox list = (ListBox)Get(select, "lbxCourseware");
                            list.SelectedItem = list.Items.Cast<ComboBoxItem>().Single(i => i.Value == id);
                            JobsUi.AnswerMessageBox(driver, "OK");
                            Call(select, "btnDeleteCourseware_Click", null, EventArgs.Empty);
                            Call(select, "btnOpenCourseware_Click", null, EventArgs.Empty);
                        });
                        Call(frm, "btnChooseCourseware_Click", null, EventArgs.Empty);
                        // The student peer must get RefreshCourseware listing only the deleted id,
                        // the form must no longer hold it, and the service's list for course 100
                        // must not contain it.
                        Assert.Equal(id, (int)student.WaitFor(CODE.RefreshCourseware)["DeleteCoursewareIdList"].Single());
                        Assert.False(Coursewares(frm).ContainsKey(id));
                        Assert.DoesNotContain(ws.GetCoursewareListByTeacherCourseId(0, 100).CoursewareList, c => c.CoursewareId == id);
                    }
                });
            }
            finally
            {
                // Runs even after a failed check, so the courseware added above does not stay on
                // the service.
                ws.DeleteCourseware(0, id);
            }
        }

        // ---------- job 7: courseware video ----------

        [Fact]
        public void Video_TheTeacherPlaysACoursewareVideoAndItsControlsReachTheStudent()
        {
            // Teacher side with one student: the form must have its courseware videos and a shown
            // page before a video is chosen.
            RunRoom(true, VideoQuality.High, (frm, room) =>
            {
                using (RelayPeer student = RelayPeer.Join(room, StudentId, UserType.Student, "李明"))
                {
                    Pump(() => ((Dictionary<int, CoursewareVideo>)Get(Get(frm, "_userState"), "CoursewareVideoList"))?.Count > 0
                        && Get(Get(frm, "_userState"), "SynchronousCoursewareImage") != null, "courseware and videos downloaded");
                    CoursewareVideo video = ((Dictionary<int, CoursewareVideo>)Get(Get(frm, "_userState"), "CoursewareVideoList")).Values.First();
                    // The first video's file must exist at its LocalPath; the failure message is
                    // that path.
                    Assert.True(File.Exists(video.LocalPath), video.LocalPath);
                    // 选择课件: FrmSelectLecture's 播放 (Yes) on the video; the player stand-in plays it on the teacher's side
                    WhenOpen<FrmSelectLecture>(select => Call(select, "btnPlayVideo_Click", null, EventArgs.Empty));
                    // With the handler queued, 选择课件 opens FrmSelectLecture and its play handler
                    // runs. The student peer must then get PlayVideo carrying this video's
                    // CourseVideoId.
                    Call(frm, "btnChooseCourseware_Click", null, EventArgs.Empty);
                    Assert.Equal(video.CourseVideoId, (int)student.WaitFor(CODE.PlayVideo)["ChooseVideoId"]);
                    // lbduration changes from 00：00：00, written with full-width colons, once the
                    // player reports a duration.
                    Pump(() => ((Label)Get(frm, "lbduration")).Text != "00：00：00", "the video's duration from the player");
                    Call(frm, "btnPlay_Click", null, EventArgs.Empty);
                    // Player controls go as wParam 2 buffers whose UTF-8 text is JSON: play must
                    // carry JCPLAYERCODE.PlayOrPause and stop must carry JCPLAYERCODE.StopVideo.
                    Assert.Equal((int)JCPLAYERCODE.PlayOrPause, (int)JObject.Parse(student.WaitForBuffer(2))["Code"]);
                    Call(frm, "btnStop_Click", null, EventArgs.Empty);
                    Assert.Equal((int)JCPLAYERCODE.StopVideo, (int)JObject.Parse(student.WaitForBuffer(2))["Code"]);
                }
            });
        }

        // ---------- job 8: questions ----------

        [Fact]
        public void Questions_TheTeacherSeesTheResultsAndPublishesTheRanking()
        {
            // Teacher side; the student must appear in the member list before the answer is sent.
            RunRoom(true, VideoQuality.High, (frm, room) =>
            {
                using (RelayPeer student = RelayPeer.Join(room, StudentId, UserType.Student, "李明"))
                {
                    Pump(() => HeadNames(frm).Contains("李明"), "member list");
                    // The form's _questionTimer is replaced by a new Timer that is never started.
                    Set(frm, "_questionTimer", new System.Windows.Forms.Timer());
                    bool shown = false;
                    // When FrmQuestionResult opens, shown is set, the test waits for its _thread
                    // to finish, then publishes and closes the form.
                    WhenOpen<UI.Teacher.FrmQuestionResult>(result =>
                    {
                        shown = true;
                        // its .xlsx export runs on a thread of its own, over the answer list that publishing clears
                        Pump(() => !((System.Threading.Thread)Get(result, "_thread")).IsAlive, "excel export");
                        Call(result, "lbPublish_Click", null, EventArgs.Empty);
                        result.Close();
                    });
                    // the student's FrmChooseAnswer sends its answer when the time is up
                    student.Send(student.AnyChatIdOfTeacher(frm), new JSONAnswer
                    {
                        Code = CODE.AnswerQuestionComplete, Nickname = "李明", Countdown = 12, QuestionRemarks = "",
                        Question = new Question { Type = QuestionType.Choice, Answer = 1 }
                    }.GetJson());
                    // The answer goes directly to the teacher with Countdown 12 and a choice
                    // question whose answer is 1. The student must get PublishResult, whose first
                    // ranking entry carries the student's nickname and LessonId 201.
                    JObject ranking = student.WaitFor(CODE.PublishResult);
                    Assert.True(shown);
                    Assert.Equal("李明", (string)ranking["AnswerList"][0]["Nickname"]);
                    Assert.Equal(201, (int)ranking["AnswerList"][0]["LessonId"]);
                }
            });
        }

        // ---------- job 9: screenshot ----------

        [Fact]
        public void Photo_TheScreenshotIsSavedAndListedInTheStrip()
        {
            RunRoom(true, VideoQuality.High, (frm, room) =>
            {
                // Screenshots are counted as .png files in all subfolders of PhotographImage under
                // the application's folder; a missing folder counts as 0.
                string folder = Path.Combine(Application.StartupPath, "PhotographImage");
                int before = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.png", SearchOption.AllDirectories).Length : 0;
                // One click must add exactly one file.
                Call(frm, "btnVideoCut_Click", null, EventArgs.Empty);
                string[] files = Directory.GetFiles(folder, "*.png", SearchOption.AllDirectories);
                Assert.Equal(before + 1, files.Length);
                // The file with the latest write time is taken as the screenshot. It must open as
                // an image wider than 100 pixels, and its file name must be in
                // _userState.BrowseImageList.
                string newest = files.OrderBy(File.GetLastWriteTimeUtc).Last();
                using (System.Drawing.Image image = System.Drawing.Image.FromFile(newest))
                {
                    Assert.True(image.Width > 100);
                }
                Assert.Contains(Path.GetFileName(newest), ((List<string>)Get(Get(frm, "_userState"), "BrowseImageList")).Select(Path.GetFileName));
                // The screenshot is deleted once checked.
                File.Delete(newest);
            });
        }

        // ---------- job 10: video quality and patrol ----------

        [Fact]
        public void Quality_AStudentRestartsWithTheTeachersNewVideoSet()
        {
            // Student side: the teacher peer broadcasts a switch of the video set to
            // VeryHighFluent.
            int room = NewRoom();
            using (RelayPeer teacher = RelayPeer.Join(room, TeacherId, UserType.Teacher, "王老师"))
            {
                RunForm(false, room, VideoQuality.High, frm =>
                {
                    teacher.WaitFor(CODE.EnquireOperator);
                    teacher.SendAll(new JSONVideoSet { Code = CODE.SwitchVideoSet, Nickname = "王老师", VideoQuality = VideoQuality.VeryHighFluent }.GetJson());
                    // The form's _configData must take the new quality and the head resolution
                    // that GetVideoSetByQuality gives for that quality.
                    Pump(() => ((ConfigUtility.ConfigData)Get(frm, "_configData")).VideoQuality == VideoQuality.VeryHighFluent, "new video set");
                    Assert.Equal(ConfigUtility.GetVideoSetByQuality(VideoQuality.VeryHighFluent).HeadResolution, ((ConfigUtility.ConfigData)Get(frm, "_configData")).HeadResolution);
                });
            }
        }

        [Fact]
        public void Patrol_StepsToTheNextStudentAndStops()
        {
            // The form is the teacher and enters with a stay of its own from NewTeacherStay,
            // passed as userOnRoomId.
            int room = NewRoom();
            RunForm(true, room, VideoQuality.High, frm =>
            {
                using (RelayPeer a = RelayPeer.Join(room, StudentId, UserType.Student, "李明"))
                using (RelayPeer b = RelayPeer.Join(room, Student2Id, UserType.Student, "张华"))
                {
                    // With two students, one is active and the other waits in the strip.
                    Pump(() => NotActive(frm).Count == 1, "two students");
                    Call(frm, "lbPatrol_Click", null, EventArgs.Empty);
                    Assert.True(((System.Windows.Forms.Timer)Get(frm, "TimerPatrol")).Enabled);
                    // The tick is invoked directly instead of waiting for the timer. The peer that
                    // joined second must get EnlargeStudentDeskBitRate and the first must get
                    // NarrowStudentDeskBitRate.
                    Call(frm, "TimerPatrol_Tick", null, EventArgs.Empty);
                    b.WaitFor(CODE.EnlargeStudentDeskBitRate);
                    a.WaitFor(CODE.NarrowStudentDeskBitRate);
                    Call(frm, "lbStopPatrol_Click", null, EventArgs.Empty);
                    Assert.False(((System.Windows.Forms.Timer)Get(frm, "TimerPatrol")).Enabled);
                }
            }, userOnRoomId: NewTeacherStay());
        }

        // ---------- job 11: class over ----------

        [Fact]
        public void ClassOver_TheTeachersClassOverClosesTheStudentsClassroom()
        {
            // Student side: ClassOver from the teacher must close or hide the form and leave its
            // DialogResult as No.
            int room = NewRoom();
            using (RelayPeer teacher = RelayPeer.Join(room, TeacherId, UserType.Teacher, "王老师"))
            {
                RunForm(false, room, VideoQuality.High, frm =>
                {
                    teacher.WaitFor(CODE.EnquireOperator);
                    teacher.SendAll(new JSONPacket { Code = CODE.ClassOver, Nickname = "王老师" }.GetJson());
                    Pump(() => frm.IsDisposed || !frm.Visible, "class over closes the classroom");
                    Assert.Equal(DialogResult.No, frm.DialogResult);
                });
            }
        }

        [Fact]
        public void ClassOver_AStudentLeavingFirstIsSeenLeaving()
        {
            RunRoom(true, VideoQuality.High, (frm, room) =>
            {
                // No using block here, because the peer is disposed partway through. Closing its
                // connection must remove the student from the member list and clear
                // _activeStudentUser.
                RelayPeer student = RelayPeer.Join(room, StudentId, UserType.Student, "李明");
                Pump(() => HeadNames(frm).Contains("李明"), "member list");
                student.Dispose();
                Pump(() => !HeadNames(frm).Contains("李明"), "student left");
                Assert.Null(Get(frm, "_activeStudentUser"));
            });
        }

        [Fact]
        public void Help_ShowsTheServicesHelpText()
        {
            // The help window is read from _frmHelp after the click; its text must contain the
            // first four characters of the service's GetHelpTxt, which must not be empty.
            RunRoom(true, VideoQuality.High, (frm, room) =>
            {
                Call(frm, "lbHelp_Click", null, EventArgs.Empty);
                FrmHelp help = (FrmHelp)Get(frm, "_frmHelp");
                string expected = new MyWebService().GetHelpTxt(0).HelpTxt;
                Assert.False(string.IsNullOrEmpty(expected));
                Pump(() => AllText(help).Contains(expected.Substring(0, 4)), "help text");
                help.Close();
            });
        }

        // ---------- rules ----------

        [Fact]
        public void Rule_InFreeQualityASecondStudentGetsLimitLogin()
        {
            // FreeAdmission room: the first student asks with EnquireOperator and must get
            // AnswerOperator. WaitFor also accepts LimitLogin, so a wrong answer fails on the code
            // check rather than by timeout.
            RunRoom(true, VideoQuality.FreeAdmission, (frm, room) =>
            {
                using (RelayPeer first = RelayPeer.Join(room, StudentId, UserType.Student, "李明"))
                {
                    Pump(() => Get(frm, "_activeStudentUser") != null, "first student");
                    first.Send(first.AnyChatIdOfTeacher(frm), new JSONPacket { Code = CODE.EnquireOperator, Nickname = "李明" }.GetJson());
                    Assert.Equal(CODE.AnswerOperator, (CODE)(int)first.WaitFor(CODE.AnswerOperator, CODE.LimitLogin)["Code"]);
                    using (RelayPeer second = RelayPeer.Join(room, Student2Id, UserType.Student, "张华"))
                    {
                        Pump(() => NotActive(frm).Count == 1, "second student");
                        // The second student's EnquireOperator must be answered with LimitLogin
                        // naming that student's own AnyChatId.
                        second.Send(second.AnyChatIdOfTeacher(frm), new JSONPacket { Code = CODE.EnquireOperator, Nickname = "张华" }.GetJson());
                        Assert.Equal(second.AnyChatId, (int)second.WaitFor(CODE.LimitLogin)["RemoteAnyChatId"]);
                    }
                }
            });
        }

        [Fact]
        public void Rule_FreeQualityAsksToGoOnAfterAnHour()
        {
            // free quality: the minute heartbeat asks "continue?" at 60 minutes; "确认" starts the hour again
            RunRoom(true, VideoQuality.FreeAdmission, (frm, room) =>
            {
                // _count is read out, FreeMinutes is set to 59 on it and it is written back with
                // Set. If _count is a value type, the change is made on a boxed copy and reaches
                // the form only through that write-back.
                object count = Get(frm, "_count");
                count.GetType().GetField("FreeMinutes").SetValue(count, 59);
                Set(frm, "_count", count);
                bool asked = false;
                // The FrmMessageBox handler answers Yes. One Heartbeat call must bring the minutes
                // to the hour, open the box and restart FreeMinutes at 0.
                WhenOpen<FrmMessageBox>(box =>
                {
                    asked = true;
                    box.DialogResult = DialogResult.Yes;
                });
                Call(frm, "Heartbeat", null, null);
                Assert.True(asked);
                // _count is read again from the form, because a value-type count was copied by the
                // earlier Get.
                Assert.Equal(0, (int)count.GetType().GetField("FreeMinutes").GetValue(Get(frm, "_count")));
            });
            // paid quality: no limit
            RunRoom(true, VideoQuality.High, (frm, room) =>
            {
                // At High quality one heartbeat must leave FreeMinutes at 0.
                Call(frm, "Heartbeat", null, null);
                Assert.Equal(0, (int)Get(Get(frm, "_count"), "FreeMinutes"));
            });
        }

        [Fact]
        public void Rule_AVisitorIsWarnedAndClosedAfterTheTrialTime()
        {
            // within the trial (a new stay: 0 minutes) the heartbeat lets the visitor stay
            int room = NewRoom();
            // One teacher peer stays in the room for both visitor forms below.
            using (RelayPeer teacher = RelayPeer.Join(room, TeacherId, UserType.Teacher, "王老师"))
            {
                RunForm(false, room, VideoQuality.High, frm =>
                {
                    // Heartbeat is called directly once, and the form must stay open.
                    Call(frm, "Heartbeat", null, null);
                    Assert.False(frm.IsDisposed);
                }, userType: UserType.Visitor);
                // past it (the seed's ended stay 951 lasted 89 minutes): warned ("试用时间已到") and closed
                RunForm(false, room, VideoQuality.High, frm =>
                {
                    bool warned = false;
                    WhenOpen<FrmMessageBox>(box =>
                    {
                        warned = true;
                        box.Close();
                    });
                    // With stay 951, one Heartbeat must show a FrmMessageBox, which the handler
                    // closes, and must close or hide the form.
                    Call(frm, "Heartbeat", null, null);
                    Assert.True(warned);
                    Assert.True(frm.IsDisposed || !frm.Visible);
                }, userType: UserType.Visitor, userOnRoomId: 951);
            }
        }

        // ---------- harness ----------

        private static int NewRoom()
        {
            // Interlocked.Increment keeps room numbers distinct even if tests run on several
            // threads at once.
            return Interlocked.Increment(ref _nextRoom);
        }

        /// <summary>Enters a fresh room with the form and runs body with it and the room id.</summary>
        private static void RunRoom(bool teacher, VideoQuality quality, Action<FrmClassroom, int> body)
        {
            // The room number is kept so the body can pass it to RelayPeer.Join.
            int room = NewRoom();
            RunForm(teacher, room, quality, frm => body(frm, room));
        }

        /// <summary>
        /// As FrmCourse (teacher) and FrmMyCourse (student) start the classroom: a new FrmClassroom, Login with the
        /// course's room and the video set, then shown; body runs while it is open, then it is closed.
        /// </summary>
        private static void RunForm(bool teacher, int room, VideoQuality quality, Action<FrmClassroom> body, bool waitEntered = true,
            UserType? userType = null, int userOnRoomId = 0)
        {
            // The whole run happens inside ShellUi.RunSta, on the thread that creates the form, so
            // the form's messages and the peers' WaitFor pumping share that thread.
            ShellUi.RunSta(() =>
            {
                // Course and VideoSet build the course for this room (with the given stay id) and
                // the configuration for the quality.
                Model.TeacherCourse course = Course(teacher, room, userOnRoomId);
                ConfigUtility.ConfigData data = VideoSet(quality);
                FrmClassroom frm = new FrmClassroom();
                try
                {
                    // Login takes the user from PubUtility.USER; the role is userType when given,
                    // otherwise Teacher or Student according to the teacher flag.
                    frm.Login(PubUtility.USER.UserId, PubUtility.USER.Name, userType ?? (teacher ? UserType.Teacher : UserType.Student), course, data);
                    frm.Show();
                    // PumpEntered waits for the form to enter the room; a caller that expects the
                    // form to close itself passes waitEntered false.
                    if (waitEntered)
                    {
                        PumpEntered(frm);
                    }
                    body(frm);
                }
                finally
                {
                    // A form that closed itself, after a second login, class over or a trial that
                    // ran out, is already disposed and is not closed again.
                    if (!frm.IsDisposed)
                    {
                        frm.Close();
                    }
                    // One pass with a condition that is true at once, so the close's messages are
                    // handled before RunSta returns.
                    Pump(() => true, "closed");
                }
            });
        }

        /// <summary>Raises a mouse event of the control (OnMouseDown, OnMouseClick, ...) with the left button at x, y.</summary>
        private static void Mouse(Control control, string on, int x, int y)
        {
            // Looks up the protected instance method of Control by name (OnMouseDown, OnMouseMove,
            // OnMouseUp, OnMouseClick) and invokes it with a one-click left-button MouseEventArgs
            // at (x, y), so the control's own overrides and handlers run.
            typeof(Control).GetMethod(on, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        private static Dictionary<int, CoursewareImage> Coursewares(FrmClassroom frm)
        {
            // Returns an empty dictionary while CoursewareImageList is null, so callers can use
            // ContainsKey before the download finishes.
            return (Dictionary<int, CoursewareImage>)Get(Get(frm, "_userState"), "CoursewareImageList") ?? new Dictionary<int, CoursewareImage>();
        }

        private static List<object> NotActive(FrmClassroom frm)
        {
            // Copies the strip users (_notActiveRemoteUserList) into a new list, so counts and
            // indexes are taken on one snapshot.
            return ((System.Collections.IEnumerable)Get(frm, "_notActiveRemoteUserList")).Cast<object>().ToList();
        }

        /// <summary>
        /// Records the exceptions the form's handler of received text packets throws (handed on unchanged). The AnyChat
        /// layer runs the handler through BeginInvoke, and Mono keeps an exception of a BeginInvoke'd call in its
        /// IAsyncResult, which nobody ends: without this, a packet that breaks the handler would go unseen.
        /// </summary>
        private static List<Exception> RecordTextErrors()
        {
            List<Exception> errors = new List<Exception>();
            // The handler in place is kept; the test fails at once if none is set.
            ANYCHATAPI.SystemSetting.TextReceiveHandler received = ANYCHATAPI.SystemSetting.Text_OnReceive;
            Assert.NotNull(received);
            // The wrapper stays installed on the static field. Each packet goes to the kept
            // handler, and any exception is added to errors.
            ANYCHATAPI.SystemSetting.Text_OnReceive = (from, to, message, isSecret) =>
            {
                try
                {
                    received(from, to, message, isSecret);
                }
                catch (Exception ex)
                {
                    errors.Add(ex);
                    // The exception is thrown on unchanged, so the form fails the same way it
                    // would without the wrapper.
                    throw;
                }
            };
            return errors;
        }

        private static void NoErrors(List<Exception> errors)
        {
            // The failure message joins every recorded exception with line breaks.
            Assert.True(errors.Count == 0, "the packet handler threw: " + string.Join("\n", errors));
        }


        private static List<string> HeadNames(FrmClassroom frm)
        {
            // The Nickname label text of each head row in _userHeadImageList, in list order.
            return ((System.Collections.IEnumerable)Get(frm, "_userHeadImageList")).Cast<object>()
                .Select(h => ((Label)Get(h, "Nickname")).Text).ToList();
        }

        /// <summary>
        /// The other program instance in the room: a client of the relay stand-in, logged in with the login string the
        /// classroom uses ("0,userId,userType,nickname,headCamera,deskCamera"), that sends and receives the JSON packets.
        /// </summary>
        internal sealed class RelayPeer : IDisposable
        {
            /// <summary>
            /// Op codes of the frames this peer writes; each reply code is its request's code plus
            /// 100, for example OpText 5 and OpTextFrom 105.
            /// </summary>
            private const byte OpLogin = 1, OpEnterRoom = 2, OpText = 5, OpBufferEx = 7;
            private const byte OpLoginResult = 101, OpEnterResult = 102, OpTextFrom = 105, OpBufferExFrom = 107;

            private readonly TcpClient _tcp;
            private readonly NetworkStream _stream;
            /// <summary>
            /// The reader thread fills these queues and WaitFor and WaitForBufferData take from
            /// them on the test thread; BlockingCollection lets both threads use them without a
            /// lock of their own.
            /// </summary>
            private readonly BlockingCollection<JObject> _texts = new BlockingCollection<JObject>();
            private readonly BlockingCollection<Tuple<int, byte[]>> _buffers = new BlockingCollection<Tuple<int, byte[]>>();
            /// <summary>
            /// The reader thread sets these when the login and enter results arrive; Join waits on
            /// them.
            /// </summary>
            private readonly ManualResetEventSlim _loggedIn = new ManualResetEventSlim();
            private readonly ManualResetEventSlim _entered = new ManualResetEventSlim();
            private readonly Dictionary<int, string> _names = new Dictionary<int, string>();

            /// <summary>
            /// The id the relay gives at login, read from the login result.
            /// </summary>
            public int AnyChatId { get; private set; }
            /// <summary>
            /// Sender of the most recent text packet; tests use it to send back to the form that
            /// spoke last.
            /// </summary>
            public int LastFrom { get; private set; }

            private RelayPeer()
            {
                // Connects to ZalreVia.ServerDomain and ServerPort with NoDelay set, then starts
                // the reader as a background thread so it does not keep the process running.
                _tcp = new TcpClient(ZalreVia.ServerDomain, ZalreVia.ServerPort) { NoDelay = true };
                _stream = _tcp.GetStream();
                new Thread(ReadLoop) { IsBackground = true }.Start();
            }

            public static RelayPeer Join(int room, int userId, UserType type, string nickname)
            {
                // ApplySettings is called before the constructor reads the server address.
                Program.ApplySettings();
                RelayPeer peer = new RelayPeer();
                // Login frame: the login string with the user id, the numeric UserType and the
                // nickname, followed by an empty string.
                peer.Write(OpLogin, w => { w.Write(string.Format("0,{0},{1},{2},True,True", userId, (int)type, nickname)); w.Write(""); });
                Assert.True(peer._loggedIn.Wait(Wait), "peer login");
                // Enter frame: the room number and an empty string.
                peer.Write(OpEnterRoom, w => { w.Write(room); w.Write(""); });
                // entered before the next peer joins: the room (and a form in it) sees peers in the order they joined
                Assert.True(peer._entered.Wait(Wait), "peer entered");
                return peer;
            }

            /// <summary>The AnyChat id of the form's user (the teacher), as its packets show it.</summary>
            public int AnyChatIdOfTeacher(FrmClassroom frm)
            {
                return (int)Get(Get(frm, "_localUser"), "AnyChatId");
            }

            public void Send(int to, string json)
            {
                // Direct text frame: target AnyChatId, then true, then the JSON; received text
                // carries a matching boolean that the reader skips.
                Write(OpText, w => { w.Write(to); w.Write(true); w.Write(json); });
            }

            public void SendAll(string json)
            {
                // Broadcast text frame: target -1 and false.
                Write(OpText, w => { w.Write(-1); w.Write(false); w.Write(json); });
            }

            /// <summary>Pumps the form's messages until a packet with one of the codes arrives; earlier others are dropped.</summary>
            public JObject WaitFor(params CODE[] codes)
            {
                // The deadline is Wait from now. DoEvents runs the form's messages between polls
                // of up to 20 ms each.
                DateTime end = DateTime.Now + Wait;
                while (DateTime.Now < end)
                {
                    Application.DoEvents();
                    JObject packet;
                    // A taken packet whose Code was not asked for is dropped for good, so a later
                    // wait cannot see it.
                    if (_texts.TryTake(out packet, 20) && codes.Contains((CODE)(int)packet["Code"]))
                    {
                        return packet;
                    }
                }
                throw new TimeoutException("peer " + AnyChatId + " waited for " + string.Join(",", codes));
            }

            public void SendBuffer(int to, byte[] data, int wParam)
            {
                // Buffer frame: target, byte count, the bytes, wParam, then -1, 0 and 0.
                Write(OpBufferEx, w => { w.Write(to); w.Write(data.Length); w.Write(data); w.Write(wParam); w.Write(-1); w.Write(0); w.Write(0); });
            }

            /// <summary>Waits for a TransBufferEx buffer with the given wParam; answers its text.</summary>
            public string WaitForBuffer(int wParam)
            {
                return Encoding.UTF8.GetString(WaitForBufferData(wParam));
            }

            public byte[] WaitForBufferData(int wParam)
            {
                DateTime end = DateTime.Now + Wait;
                while (DateTime.Now < end)
                {
                    Application.DoEvents();
                    Tuple<int, byte[]> buffer;
                    // Buffers with a different wParam are dropped the same way.
                    if (_buffers.TryTake(out buffer, 20) && buffer.Item1 == wParam)
                    {
                        return buffer.Item2;
                    }
                }
                throw new TimeoutException("peer " + AnyChatId + " waited for a buffer " + wParam);
            }

            private void Write(byte op, Action<BinaryWriter> fields)
            {
                using (MemoryStream ms = new MemoryStream())
                using (BinaryWriter w = new BinaryWriter(ms))
                {
                    // A zero placeholder reserves the 4-byte length, followed by the op byte and
                    // the fields.
                    w.Write(0);
                    w.Write(op);
                    fields(w);
                    w.Flush();
                    byte[] frame = ms.ToArray();
                    // The length leaves out its own 4 bytes. An enter frame for room 700051 is 4 +
                    // 1 + 4 + 1 = 10 bytes (the op, an int, and the empty string's one length
                    // byte), so 6 is written at the start.
                    BitConverter.GetBytes(frame.Length - 4).CopyTo(frame, 0);
                    // The stream is locked so frames written from different threads cannot
                    // interleave.
                    lock (_stream)
                    {
                        _stream.Write(frame, 0, frame.Length);
                    }
                }
            }

            private void ReadLoop()
            {
                // Any failure, including a read that fails after Dispose closes the connection,
                // ends the loop quietly.
                try
                {
                    BinaryReader r = new BinaryReader(_stream);
                    while (true)
                    {
                        // Each frame is a 4-byte length and that many bytes; the first byte is the
                        // op code and the fields are read from the rest.
                        int length = r.ReadInt32();
                        byte[] body = r.ReadBytes(length);
                        using (BinaryReader f = new BinaryReader(new MemoryStream(body, 1, body.Length - 1)))
                        {
                            switch (body[0])
                            {
                                // Login result: the first field is this peer's AnyChatId.
                                case OpLoginResult:
                                    AnyChatId = f.ReadInt32();
                                    _loggedIn.Set();
                                    break;
                                case OpEnterResult:
                                    _entered.Set();
                                    break;
                                // Text from another member: the sender, the target (skipped), the
                                // boolean (skipped), then the JSON string.
                                case OpTextFrom:
                                    {
                                        int from = f.ReadInt32();
                                        f.ReadInt32();
                                        f.ReadBoolean();
                                        LastFrom = from;
                                        _texts.Add(JObject.Parse(f.ReadString()));
                                        break;
                                    }
                                case OpBufferExFrom:
                                    {
                                        // Buffer: the first int is discarded, then come a
                                        // length-prefixed byte array and the wParam; any later
                                        // fields are not read.
                                        f.ReadInt32();
                                        byte[] data = f.ReadBytes(f.ReadInt32());
                                        int wParam = f.ReadInt32();
                                        _buffers.Add(Tuple.Create(wParam, data));
                                        break;
                                    }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            public void Dispose()
            {
                // Closing the TCP client ends the connection;
                // ClassOver_AStudentLeavingFirstIsSeenLeaving relies on this to make a student
                // leave.
                _tcp.Close();
            }
        }
    }
}
