/*
 * Drives FrmMidClassroom end to end through reflection. Each test opens the form inside
 * ShellUi.RunSta with RunForm, joins raw relay clients into a room of its own, and waits with Pump
 * until the form's private fields or controls reflect the packets exchanged. RunRoom chooses which
 * side the form plays. As teacher, the body gets the form and its room. As student, a relay client
 * takes the teacher's role first and the student-side callback opens the form itself. Private
 * handlers are invoked by name with Call and state is read by name with Get, so renaming a field
 * or handler in the form breaks these tests. Notices the form pops up are closed by a timer, and
 * their text is gathered in a shared list that assertions search.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LanriLor.Entity;
using LanriLor.Model;
using LanriLor.UI.Common;
using LanriLor.Utility;
using LanriLor.WebReference;
using Newtonsoft.Json.Linq;
using Xunit;
using static LanriLor.Tests.ClassroomTests;
using static LanriLor.Tests.RoomUi;

namespace LanriLor.Tests
{
    /// <summary>
    /// The classroom's jobs in FrmMidClassroom (the middle-screen classroom, 4 student tiles, no ESC key, 1422x800 full
    /// screen). As in ClassroomTests, one form enters a room of the AnyChat relay stand-in as FrmCourse / FrmMyCourse
    /// start it, and the other side is a raw relay client (ClassroomTests.RelayPeer). Each test uses a room of its own.
    /// </summary>
    [Collection("AnyChat relay")]
    public class MidClassroomTests
    {
        /// <summary>
        /// Static and never cleared, so it holds notices from every test run so far. An assertion
        /// on it only proves that some notice with that text appeared, not that it came from the
        /// current test.
        /// </summary>
        private static readonly List<string> _notices = new List<string>();
        /// <summary>
        /// Base room number per process: TickCount &amp; 0xffff is 0..65535, so the base lies
        /// between 760000 and 1415350 in steps of 10. Interlocked.Increment then hands each test
        /// the next number, so rooms never repeat within one run.
        /// </summary>
        private static int _nextRoom = 760000 + (Environment.TickCount & 0xffff) * 10;

        /// <summary>
        /// User ids passed to RelayPeer.Join; the hands test picks ids 2 to 6 and 100 by itself.
        /// </summary>
        private const int TeacherId = 1;
        private const int StudentId = 2;
        private const int Student2Id = 3;

        // ---------- job 1: enter ----------

        [Fact]
        public void Enter_TheTeacherSeesTheStudentInTheMemberListAndHisVideo()
        {
            // The form is the teacher's. One joining student must reach the head list, become the
            // active student and get its head video panel registered under its AnyChat id joined
            // to the student-head stream name.
            RunRoom(true, (frm, room) =>
            {
                using (RelayPeer student = RelayPeer.Join(room, StudentId, UserType.Student, "李明"))
                {
                    Pump(() => HeadNames(frm).Contains("李明"), "member list");
                    // The label check below only means something once the active student exists,
                    // hence this wait.
                    Pump(() => Get(frm, "_activeStudentUser") != null, "active student");
                    Assert.Contains("李明", ((Label)Get(frm, "lbRemoteHead")).Text);
                    // the student's head stream is drawn into the panel the active student holds
                    Pump(() => ANYCHATAPI.SystemSetting.PanelSet.ContainsKey(student.AnyChatId + "-" + PubUtility.STUDENT_HEAD), "student video");
                }
            });
        }

        [Fact]
        public void Enter_ASecondLoginOfTheSameStudentClosesItsClassroom()
        {
            // The teacher here is a relay client; the body is empty because RunRoom ignores it
            // when teacher is false.
            RunRoom(false, (frm, room) => { }, teacher =>
            {
                // A relay client joins under StudentId before the form opens in the same room as a
                // student, and the test expects the room to treat the form as a second login of
                // that student.
                using (RelayPeer first = RelayPeer.Join(teacher.Room, StudentId, UserType.Student, "李明"))
                {
                    // waitEntered is false because the form is expected to close during entry, so
                    // the entered state is not waited for.
                    RunForm(false, teacher.Room, frm =>
                    {
                        // A closed classroom may be disposed or only hidden, so either counts.
                        Pump(() => frm.IsDisposed || !frm.Visible, "the second login closes");
                        // The closing notice is caught by the CloseNotices timer, which records
                        // its text in _notices before closing it.
                        Assert.Contains(_notices, n => n.Contains("您已经在另一部电脑登录"));
                    }, waitEntered: false);
                }
            });
        }

        // ---------- job 2: video and layout ----------

        [Fact]
        public void Layout_TheEnlargedHeadKeepsItsHighBitRateWhenAStudentLetsGoAndASecondDoubleClickGoesFullScreen()
        {
            // The form is the teacher's; its head panel is enlarged, asked for at high bit rate by
            // a student, released, and then toggled to full screen and back.
            RunRoom(true, (frm, room) =>
            {
                using (RelayPeer student = RelayPeer.Join(room, StudentId, UserType.Student, "李明"))
                {
                    Pump(() => Get(frm, "_activeStudentUser") != null, "active student");
                    Panel head = (Panel)Get(frm, "pnlLocalHead");
                    // The private handler is called directly with a left-button, two-click event.
                    // The first double-click enlarges the teacher head: the student gets
                    // EnlargeTeacherHeadVideo and pnlLocalHead becomes the user state's MainPanel.
                    Call(frm, "pnlLocalHead_MouseDoubleClick", head, new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                    student.WaitFor(CODE.EnlargeTeacherHeadVideo);
                    Assert.Same(head, Get(Get(frm, "_userState"), "MainPanel"));
                    // Bit rate read once the head is enlarged. It must equal videoInfo.HighBitRate
                    // and still be the same after the student's request is released.
                    int high = HeadBitRate();
                    // the student asks for the teacher's head at high bit rate and lets go again: the teacher still
                    // shows it enlarged, so it stays high
                    int me = MyId(frm);
                    // The list reference is read once, so the Pumps below only see the form's
                    // changes while it adds to and removes from this same instance rather than
                    // replacing it.
                    List<int> requests = (List<int>)Get(Get(frm, "_userState"), "RequestHeadHighBitRateList");
                    // HeightBitRate true asks for the teacher head at high bit rate, and the
                    // requester's AnyChat id must enter the request list.
                    student.Send(me, new JSONBitRate { Code = CODE.SwitchBitRate, Nickname = "李明", RemoteAnyChatId = student.AnyChatId, VideoType = VideoType.TeacherHead, HeightBitRate = true }.GetJson());
                    Pump(() => requests.Contains(student.AnyChatId), "high bit-rate request");
                    // The same packet with false releases the request, which empties the list. The
                    // head is still the main panel, so the rate checked next must stay high.
                    student.Send(me, new JSONBitRate { Code = CODE.SwitchBitRate, Nickname = "李明", RemoteAnyChatId = student.AnyChatId, VideoType = VideoType.TeacherHead, HeightBitRate = false }.GetJson());
                    Pump(() => requests.Count == 0, "request let go");
                    Assert.Equal(ZalreVia.videoInfo.HighBitRate, high);
                    Assert.Equal(high, HeadBitRate());
                    // the enlarged panel goes full screen (1422x800) and back
                    Call(frm, "pnlLocalHead_MouseDoubleClick", head, new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                    // Once enlarged, double-clicks toggle the head: the second one makes it 800
                    // pixels high (full screen), and the third brings it back to the 720-pixel
                    // enlarged height.
                    Assert.Equal(800, head.Height);
                    Call(frm, "pnlLocalHead_MouseDoubleClick", head, new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                    Assert.Equal(720, head.Height);
                }
            });
        }

        [Fact]
        public void Layout_AStudentLeavingAfterPagingBringsTheHiddenOneInFrontWithEachTileInItsOwnSlot()
        {
            // LeaveAfterPaging is given four. The positions it returns must be 0, 211, 422 and
            // 633: four slots 211 apart, each tile in a slot of its own after the hidden student
            // is brought forward.
            RunRoom(true, (frm, room) => Assert.Equal(new[] { 0, 211, 422, 633 }, LeaveAfterPaging(frm, room, 4)));
        }

        // ---------- job 3: chat ----------

        [Fact]
        public void Chat_MessagesReachTheOtherSideWithTheirSender()
        {
            // Student side: the form enters as the student, and the relay client acts as the
            // teacher who sends and receives chat.
            RunRoom(false, (frm, room) => { }, teacher =>
            {
                RunForm(false, teacher.Room, frm =>
                {
                    // EnquireOperator from the form shows it has entered and spoken in the room,
                    // so the chat goes out only after that.
                    teacher.Peer.WaitFor(CODE.EnquireOperator);
                    teacher.Peer.SendAll(new JSONChat { Code = CODE.Chat, Nickname = "王老师", Message = "同学们好" }.GetJson());
                    Control box = (Control)Get(frm, "tbChatBox");
                    // Received lines read as the sender's nickname, a colon and the message. The
                    // student's own lines use a fixed self label instead of its nickname, as the
                    // last assertion shows.
                    Pump(() => box.Text.Contains("王老师: 同学们好"), "received chat");
                    ((Control)Get(frm, "tbInputBox")).Text = "老师好";
                    // The send handler is called with a null sender. The packet the teacher gets
                    // must carry the form's nickname and the typed text.
                    Call(frm, "btnSendChat_Click", null, EventArgs.Empty);
                    JObject chat = teacher.Peer.WaitFor(CODE.Chat);
                    Assert.Equal("李明", (string)chat["Nickname"]);
                    Assert.Equal("老师好", (string)chat["Message"]);
                    Assert.Contains("自己: 老师好", box.Text);
                });
            });
        }

        // ---------- job 4: raise hands and control ----------

        [Fact]
        public void Hands_AnApplicantComesToTheFrontAndIsGrantedSpeechWhileARaisedHandBehindTheTilesStaysBehind()
        {
            // Six students join and one of them becomes the active student, so five wait and, with
            // four tiles, exactly one of them is out of view.
            RunRoom(true, (frm, room) =>
            {
                List<RelayPeer> students = new List<RelayPeer>();
                try
                {
                    // the seeded users 2..6 and one more
                    for (int i = 0; i < 6; i++)
                    {
                        // The first five use ids 2 to 6; the sixth uses 100.
                        students.Add(RelayPeer.Join(room, i < 5 ? 2 + i : 100, UserType.Student, "学生" + i));
                    }
                    Pump(() => NotActive(frm).Count == 5, "five waiting students");
                    RelayPeer last = students[5];
                    // The last joiner is expected to be the waiting student left out of the tiles
                    // before it applies.
                    object user = NotActive(frm).First(u => (int)Get(u, "AnyChatId") == last.AnyChatId);
                    Assert.DoesNotContain(user, Displayed(frm));
                    // ApplyHost from the hidden student makes it an operator and moves it to the
                    // first tile. That pushes one of the other waiting students out of the
                    // displayed list.
                    last.Send(MyId(frm), new JSONPacket { Code = CODE.ApplyHost, Nickname = "学生5" }.GetJson());
                    Pump(() => (bool)Get(user, "IsOperator"), "operator");
                    Assert.Same(user, Displayed(frm)[0]);
                    // the student pushed behind the tiles raises a hand: not an operator, so it stays behind
                    object behind = NotActive(frm).Single(u => !Displayed(frm).Contains(u));
                    RelayPeer behindPeer = students.Single(s => s.AnyChatId == (int)Get(behind, "AnyChatId"));
                    // A raised hand sets IsRaiseHands and changes the hand label text. The student
                    // stays out of the tiles because it is not an operator.
                    behindPeer.Send(MyId(frm), new JSONPacket { Code = CODE.ApplyRaiseHands, Nickname = "举手的学生" }.GetJson());
                    Pump(() => (bool)Get(behind, "IsRaiseHands"), "hand raised");
                    Assert.DoesNotContain(behind, Displayed(frm));
                    Assert.Equal("举手", ((Label)Get(behind, "RaiseHands")).Text);
                    // Speech is granted through the applicant's OpenSpeak control. The first
                    // student's client sees every StartStudentSpeak, and the loop below reads them
                    // until one names the applicant.
                    Call(frm, "remoteOpenSpeakClick", Get(user, "OpenSpeak"), EventArgs.Empty);
                    // (the active student was given speech on entry: skip that packet)
                    while ((int)students[0].WaitFor(CODE.StartStudentSpeak)["RemoteAnyChatId"] != last.AnyChatId)
                    {
                    }
                }
                finally
                {
                    // Disposed in finally so a failed assertion does not leave clients in the room
                    // for the form's close.
                    students.ForEach(s => s.Dispose());
                }
            });
        }

        [Fact]
        public void Hands_AStudentsRefusedApplicationFreesTheButtonAndControlComesAndGoes()
        {
            RunRoom(false, (frm, room) => { }, teacher =>
            {
                RunForm(false, teacher.Room, frm =>
                {
                    teacher.Peer.WaitFor(CODE.EnquireOperator);
                    // Read right after the form's EnquireOperator arrives, so it is taken as the
                    // form's AnyChat id and used as the target of every reply below.
                    int student = teacher.Peer.LastFrom;
                    Pump(() => ((Dictionary<int, CoursewareImage>)Get(Get(frm, "_userState"), "CoursewareImageList"))?.Count > 0, "courseware downloaded");
                    // Sent once the courseware list is filled. The answer names courseware 800 and
                    // page 0, and the user state must then hold a synchronous page.
                    teacher.Peer.Send(student, new JSONAdministrator
                    {
                        Code = CODE.AnswerOperator, Nickname = "王老师", Operator = CODE.EnlargeTeacherDeskVideo, CanPPT = true,
                        CoursewareId = 800, CoursewareImageIndex = 0, SpeakStudentList = new List<int>()
                    }.GetJson());
                    Pump(() => Get(Get(frm, "_userState"), "SynchronousCoursewareImage") != null, "the teacher's page");
                    Button apply = (Button)Get(frm, "btnApplyHost");
                    // Applying sends ApplyHost to the teacher and switches the button to its
                    // cancel label.
                    Call(frm, "btnApplyHost_Click", apply, EventArgs.Empty);
                    teacher.Peer.WaitFor(CODE.ApplyHost);
                    Assert.Equal("取消申请", apply.Text);
                    // all four tiles are taken: the teacher answers HostFail
                    teacher.Peer.Send(student, new JSONPacket { Code = CODE.HostFail, Nickname = "王老师" }.GetJson());
                    // HostFail must put the button back to its apply label so the student can
                    // apply again.
                    Pump(() => apply.Text == "申请主讲", "apply button freed");
                    // the teacher hands over control and takes it back
                    teacher.Peer.Send(student, new JSONPacket { Code = CODE.GetControl, Nickname = "王老师" }.GetJson());
                    // GetControl sets the user state's CanControl flag, and CancelControl clears
                    // it again.
                    Pump(() => (bool)Get(Get(frm, "_userState"), "CanControl"), "control");
                    teacher.Peer.Send(student, new JSONPacket { Code = CODE.CancelControl, Nickname = "王老师" }.GetJson());
                    Pump(() => !(bool)Get(Get(frm, "_userState"), "CanControl"), "control back");
                });
            });
        }

        // ---------- job 5: whiteboard ----------

        [Fact]
        public void Whiteboard_TheCoursewarePageIsPushedOntoTheWhiteboardAndEnlarged()
        {
            RunRoom(true, (frm, room) =>
            {
                using (RelayPeer student = RelayPeer.Join(room, StudentId, UserType.Student, "李明"))
                {
                    // The whiteboard steps below start only after the courseware page is shown.
                    Pump(() => Get(Get(frm, "_userState"), "SynchronousCoursewareImage") != null, "courseware shown");
                    // Double-clicking the whiteboard enlarges it: the student gets
                    // EnlargeWhiteBoard and pnlWhiteBoard becomes MainPanel before the page is
                    // pushed.
                    Call(frm, "pnlWhiteBoard_MouseDoubleClick", Get(frm, "pnlWhiteBoard"), new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                    student.WaitFor(CODE.EnlargeWhiteBoard);
                    Assert.Same(Get(frm, "pnlWhiteBoard"), Get(Get(frm, "_userState"), "MainPanel"));
                    Call(frm, "btnPushBoard_Click", null, EventArgs.Empty);
                    // The push handler must send PushCoursewareImageToWhiteBoard to the student.
                    student.WaitFor(CODE.PushCoursewareImageToWhiteBoard);
                }
            });
        }

        // ---------- job 6: courseware ----------

        [Fact]
        public void Courseware_TheTeachersPagesReachTheStudentAndALateJoinerAsksForTheCurrentPage()
        {
            RunRoom(true, (frm, room) =>
            {
                // As teacher, the courseware is downloaded and shown on entry, before any student
                // joins.
                Pump(() => Get(Get(frm, "_userState"), "SynchronousCoursewareImage") != null, "courseware downloaded on entry");
                using (RelayPeer late = RelayPeer.Join(room, StudentId, UserType.Student, "李明"))
                {
                    Pump(() => Get(frm, "_activeStudentUser") != null, "student");
                    // Two page turns send two SwitchCoursewareImage packets. The first is dropped
                    // and the second must carry index 2, so pages count from 0 and start at 0.
                    Call(frm, "btnNextImage_Click", null, EventArgs.Empty);
                    Call(frm, "btnNextImage_Click", null, EventArgs.Empty);
                    late.WaitFor(CODE.SwitchCoursewareImage);
                    Assert.Equal(2, (int)late.WaitFor(CODE.SwitchCoursewareImage)["CoursewareImageIndex"]);
                    // A late EnquireCoursewareImage is answered with the current page, still index
                    // 2.
                    late.Send(MyId(frm), new JSONPacket { Code = CODE.EnquireCoursewareImage, Nickname = "李明" }.GetJson());
                    Assert.Equal(2, (int)late.WaitFor(CODE.SwitchCoursewareImage)["CoursewareImageIndex"]);
                }
            });
        }

        [Fact]
        public void Courseware_ALateStudentJoinsOnTheTeachersPage()
        {
            RunRoom(false, (frm, room) => { }, teacher =>
            {
                RunForm(false, teacher.Room, frm =>
                {
                    teacher.Peer.WaitFor(CODE.EnquireOperator);
                    Pump(() => ((Dictionary<int, CoursewareImage>)Get(Get(frm, "_userState"), "CoursewareImageList"))?.Count > 0, "courseware downloaded");
                    // AnswerOperator with CoursewareImageIndex 2: the late student form must adopt
                    // index 2, the third page, as its synchronous page.
                    teacher.Peer.Send(teacher.Peer.LastFrom, new JSONAdministrator
                    {
                        Code = CODE.AnswerOperator, Nickname = "王老师", Operator = CODE.EnlargeTeacherDeskVideo, CanPPT = true,
                        CoursewareId = 800, CoursewareImageIndex = 2, SpeakStudentList = new List<int>()
                    }.GetJson());
                    Pump(() => (int)Get(Get(frm, "_userState"), "SynchronousCoursewareImageIndex") == 2, "late joiner on page 3");
                });
            });
        }

        // ---------- job 7: courseware video ----------

        [Fact]
        public void Video_TheTeacherPlaysACoursewareVideoAndItsControlsReachTheStudent()
        {
            RunRoom(true, (frm, room) =>
            {
                using (RelayPeer student = RelayPeer.Join(room, StudentId, UserType.Student, "李明"))
                {
                    // Both the video list and the shown courseware are waited for before the
                    // selection dialog opens.
                    Pump(() => ((Dictionary<int, CoursewareVideo>)Get(Get(frm, "_userState"), "CoursewareVideoList"))?.Count > 0, "videos downloaded");
                    Pump(() => Get(Get(frm, "_userState"), "SynchronousCoursewareImage") != null, "courseware shown");
                    // 选择课件: the dialog's play button picks the first video
                    WhenOpen<FrmSelectLecture>(dialog => Call(dialog, "btnPlayVideo_Click", null, EventArgs.Empty));
                    // WhenOpen is registered before the click so that the dialog the choose
                    // handler opens is answered as soon as it appears.
                    Call(frm, "btnChooseCourseware_Click", null, EventArgs.Empty);
                    // The id sent in PlayVideo must match the video the form keeps as its
                    // synchronous video.
                    int chosen = (int)student.WaitFor(CODE.PlayVideo)["ChooseVideoId"];
                    Assert.Equal(chosen, ((CoursewareVideo)Get(Get(frm, "_userState"), "SynchronousVideo")).CourseVideoId);
                    // _startPlay is a private static field of the form; the test waits until it is
                    // set before sending player commands.
                    Pump(() => typeof(FrmMidClassroom).GetField("_startPlay", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null) != null, "the player");
                    Call(frm, "btnPlay_Click", null, EventArgs.Empty);
                    // Player commands arrive through WaitForBuffer, not as text packets; they are
                    // parsed as JSON and their Code is compared with the JCPLAYERCODE value.
                    Assert.Equal((int)JCPLAYERCODE.PlayOrPause, (int)JObject.Parse(student.WaitForBuffer(2))["Code"]);
                    Call(frm, "btnStop_Click", null, EventArgs.Empty);
                    Assert.Equal((int)JCPLAYERCODE.StopVideo, (int)JObject.Parse(student.WaitForBuffer(2))["Code"]);
                }
            });
        }

        // ---------- job 8: questions ----------

        [Fact]
        public void Questions_AllAnswersInShowTheResultsAndTheRankingIsPublished()
        {
            RunRoom(true, (frm, room) =>
            {
                using (RelayPeer student = RelayPeer.Join(room, StudentId, UserType.Student, "李明"))
                {
                    Pump(() => HeadNames(frm).Contains("李明"), "member list");
                    // Before the answer arrives, a new Timer is put in the form's private static
                    // _questionTimer.
                    typeof(FrmMidClassroom).GetField("_questionTimer", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, new Timer());
                    bool shown = false;
                    // WhenOpen handles the result dialog: shown records that it opened, and after
                    // the export thread ends the ranking is published and the dialog closed.
                    WhenOpen<UI.Teacher.FrmQuestionResult>(result =>
                    {
                        shown = true;
                        // its .xlsx export runs on a thread of its own, over the answer list that publishing clears
                        Pump(() => !((System.Threading.Thread)Get(result, "_thread")).IsAlive, "excel export");
                        Call(result, "lbPublish_Click", null, EventArgs.Empty);
                        result.Close();
                    });
                    // The only student answering completes the answers, which opens the result
                    // dialog; publishing then sends the ranking to the student as PublishResult.
                    student.Send(MyId(frm), new JSONAnswer
                    {
                        Code = CODE.AnswerQuestionComplete, Nickname = "李明", Countdown = 12, QuestionRemarks = "",
                        Question = new Question { Type = QuestionType.Choice, Answer = 1 }
                    }.GetJson());
                    JObject ranking = student.WaitFor(CODE.PublishResult);
                    Assert.True(shown);
                    Assert.Equal(201, (int)ranking["AnswerList"][0]["LessonId"]);
                }
            });
        }

        // ---------- job 9: screenshot ----------

        [Fact]
        public void Photo_TheScreenshotIsSavedAndListedInTheStrip()
        {
            RunRoom(true, (frm, room) =>
            {
                string folder = Path.Combine(Application.StartupPath, "PhotographImage");
                // Existing png files are counted first, since the folder may already hold older
                // screenshots; the count is zero when the folder does not exist yet.
                int before = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.png", SearchOption.AllDirectories).Length : 0;
                Call(frm, "btnVideoCut_Click", null, EventArgs.Empty);
                string[] files = Directory.GetFiles(folder, "*.png", SearchOption.AllDirectories);
                Assert.Equal(before + 1, files.Length);
                // The newest file by write time is taken as the one just saved. It must appear by
                // file name in BrowseImageList, and it is deleted so the folder does not grow from
                // run to run.
                string newest = files.OrderBy(File.GetLastWriteTimeUtc).Last();
                Assert.Contains(Path.GetFileName(newest), ((List<string>)Get(Get(frm, "_userState"), "BrowseImageList")).Select(Path.GetFileName));
                File.Delete(newest);
            });
        }

        // ---------- job 10: video quality and patrol ----------

        [Fact]
        public void Patrol_StepsToTheNextStudentAndStops()
        {
            // Patrol calls RunForm directly rather than RunRoom, so that it can pass
            // NewTeacherStay as userOnRoomId.
            int room = System.Threading.Interlocked.Increment(ref _nextRoom);
            RunForm(true, room, frm =>
            {
                using (RelayPeer a = RelayPeer.Join(room, StudentId, UserType.Student, "李明"))
                using (RelayPeer b = RelayPeer.Join(room, Student2Id, UserType.Student, "张华"))
                {
                    // One of the two students is active, so a single waiting student means both
                    // have entered.
                    Pump(() => NotActive(frm).Count == 1, "two students");
                    Call(frm, "lbPatrol_Click", null, EventArgs.Empty);
                    Assert.True(((Timer)Get(frm, "TimerPatrol")).Enabled);
                    // The Tick handler is called directly instead of waiting out the timer. One
                    // step sends EnlargeStudentDeskBitRate to the second student and
                    // NarrowStudentDeskBitRate to the first.
                    Call(frm, "TimerPatrol_Tick", null, EventArgs.Empty);
                    b.WaitFor(CODE.EnlargeStudentDeskBitRate);
                    a.WaitFor(CODE.NarrowStudentDeskBitRate);
                    // Stopping the patrol must disable TimerPatrol again.
                    Call(frm, "lbStopPatrol_Click", null, EventArgs.Empty);
                    Assert.False(((Timer)Get(frm, "TimerPatrol")).Enabled);
                }
            }, NewTeacherStay());
        }

        [Fact]
        public void Quality_AStudentRestartsWithTheTeachersNewVideoSet()
        {
            RunRoom(false, (frm, room) => { }, teacher =>
            {
                RunForm(false, teacher.Room, frm =>
                {
                    teacher.Peer.WaitFor(CODE.EnquireOperator);
                    // SwitchVideoSet sent to the whole room: the student form must store the new
                    // quality in _configData, together with the head resolution ConfigUtility
                    // gives for that quality.
                    teacher.Peer.SendAll(new JSONVideoSet { Code = CODE.SwitchVideoSet, Nickname = "王老师", VideoQuality = VideoQuality.VeryHighFluent }.GetJson());
                    Pump(() => ((ConfigUtility.ConfigData)Get(frm, "_configData")).VideoQuality == VideoQuality.VeryHighFluent, "new video set");
                    Assert.Equal(ConfigUtility.GetVideoSetByQuality(VideoQuality.VeryHighFluent).HeadResolution, ((ConfigUtility.ConfigData)Get(frm, "_configData")).HeadResolution);
                });
            });
        }

        // ---------- job 11: class over and help ----------

        [Fact]
        public void ClassOver_TheTeachersClassOverClosesTheStudentsClassroom()
        {
            RunRoom(false, (frm, room) => { }, teacher =>
            {
                RunForm(false, teacher.Room, frm =>
                {
                    teacher.Peer.WaitFor(CODE.EnquireOperator);
                    // The reminder notice is matched later by a substring of its text, once
                    // CloseNotices has recorded it.
                    teacher.Peer.SendAll(new JSONClassOverRemind { Code = CODE.ClassOverRemind, Nickname = "王老师", Message = "距离下课时间还有5分钟,请注意做课堂总结" }.GetJson());
                    Pump(() => _notices.Any(n => n.Contains("5分钟")), "the reminder");
                    // ClassOver must close the student form and leave DialogResult.No on it.
                    teacher.Peer.SendAll(new JSONPacket { Code = CODE.ClassOver, Nickname = "王老师" }.GetJson());
                    Pump(() => frm.IsDisposed || !frm.Visible, "class over closes the classroom");
                    Assert.Equal(DialogResult.No, frm.DialogResult);
                });
            });
        }

        [Fact]
        public void ClassOver_AStudentLeavingIsSeenLeavingAndHelpShowsItsText()
        {
            RunRoom(true, (frm, room) =>
            {
                RelayPeer student = RelayPeer.Join(room, StudentId, UserType.Student, "李明");
                Pump(() => HeadNames(frm).Contains("李明"), "member list");
                // Disposing the client takes the student out of the room. The head list must drop
                // the student and no active student may remain.
                student.Dispose();
                Pump(() => !HeadNames(frm).Contains("李明"), "student left");
                Assert.Null(Get(frm, "_activeStudentUser"));
                Call(frm, "lbHelp_Click", null, EventArgs.Empty);
                Form help = (Form)Get(frm, "_frmHelp");
                // The expected help text comes from the same web service call, and only its first
                // four characters are matched against the help form's text.
                string expected = new MyWebService().GetHelpTxt(0).HelpTxt;
                Pump(() => AllText(help).Contains(expected.Substring(0, 4)), "help text");
                help.Close();
            });
        }

        // ---------- harness ----------

        private sealed class TeacherPeer
        {
            /// <summary>
            /// Room is the room the teacher-side relay client joined, and Peer is that client,
            /// handed to the student-side callback.
            /// </summary>
            public int Room;
            public RelayPeer Peer;
        }

        /// <summary>
        /// With teacher: the form is the teacher's in a fresh room. Without: a relay peer is the teacher of a fresh
        /// room and studentSide runs (it opens the student's form with RunForm).
        /// </summary>
        private static void RunRoom(bool teacher, Action<FrmMidClassroom, int> body, Action<TeacherPeer> studentSide = null)
        {
            // Every call takes the next room number, so no two tests share a room.
            int room = System.Threading.Interlocked.Increment(ref _nextRoom);
            if (teacher)
            {
                RunForm(true, room, frm => body(frm, room));
                return;
            }
            // The teacher client is disposed only after studentSide returns, which is after the
            // student form has closed.
            using (RelayPeer peer = RelayPeer.Join(room, TeacherId, UserType.Teacher, "王老师"))
            {
                studentSide(new TeacherPeer { Room = room, Peer = peer });
            }
        }

        /// <summary>As FrmCourse / FrmMyCourse start the classroom: new FrmMidClassroom, Login, shown.</summary>
        private static void RunForm(bool teacher, int room, Action<FrmMidClassroom> body, int userOnRoomId = 0, bool waitEntered = true)
        {
            // The form is built, used and closed inside ShellUi.RunSta, and body runs there too,
            // so it can touch the form's controls directly.
            ShellUi.RunSta(() =>
            {
                // The course is built for this room and userOnRoomId, and every form starts with
                // the High video set.
                Model.TeacherCourse course = Course(teacher, room, userOnRoomId);
                ConfigUtility.ConfigData data = VideoSet(VideoQuality.High);
                // The notice timer starts before the form, so notices raised during entry are
                // closed too; finally stops it.
                Timer boxes = CloseNotices();
                FrmMidClassroom frm = new FrmMidClassroom();
                try
                {
                    frm.Login(PubUtility.USER.UserId, PubUtility.USER.Name, teacher ? UserType.Teacher : UserType.Student, course, data);
                    frm.Show();
                    if (waitEntered)
                    {
                        PumpEntered(frm);
                    }
                    body(frm);
                }
                finally
                {
                    // The form is closed only if it has not already closed itself, as it does on
                    // class over or a second login.
                    if (!frm.IsDisposed)
                    {
                        frm.Close();
                    }
                    // A Pump whose condition is always true gives the message loop one more turn,
                    // so the close completes before the notice timer stops.
                    Pump(() => true, "closed");
                    boxes.Stop();
                }
            });
        }

        /// <summary>Closes the timed notices ("提示") the jobs show, so that a test does not wait out their seconds.</summary>
        private static Timer CloseNotices()
        {
            // Ticks every 300 ms while the timer runs.
            Timer timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                // Only forms on this thread (InvokeRequired false) with the notice caption, or
                // with a type name containing MessageBox, are closed. ToList copies the matches
                // first because closing changes OpenForms during the loop.
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired && (f.Text == "提示" || f.GetType().Name.Contains("MessageBox"))).ToList())
                {
                    // The text is recorded before Close, while the form's controls still exist.
                    _notices.Add(AllText(open));
                    open.Close();
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>The bit rate the SDK stand-in holds for the local teacher head stream.</summary>
        private static int HeadBitRate()
        {
            // _localStreamInfo is a private static map from stream to info type to value; the
            // bit-rate value of the teacher head stream is returned.
            object all = typeof(ANYCHATAPI.AnyChatCoreSDK).GetField("_localStreamInfo", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            Dictionary<int, int> info = ((Dictionary<int, Dictionary<int, int>>)all)[PubUtility.TEACHER_HEAD];
            return info[(int)ANYCHATAPI.AnyChatCoreSDK.TYPE_STREAMINFO.VIDEO_STREAMINFO_VIDEO_BITRATE];
        }

        private static int MyId(FrmMidClassroom frm)
        {
            // The form's own AnyChat id, the address every packet aimed at the form is sent to.
            return (int)Get(Get(frm, "_localUser"), "AnyChatId");
        }

        /// <summary>
        /// NotActive and Displayed copy the form's private lists into new lists, so a returned list
        /// does not follow later changes; conditions in Pump call them again each time.
        /// </summary>
        private static List<object> NotActive(FrmMidClassroom frm)
        {
            return ((System.Collections.IEnumerable)Get(frm, "_notActiveRemoteUserList")).Cast<object>().ToList();
        }

        private static List<object> Displayed(FrmMidClassroom frm)
        {
            return ((System.Collections.IEnumerable)Get(frm, "_displayRemoteUserList")).Cast<object>().ToList();
        }

        private static List<string> HeadNames(FrmMidClassroom frm)
        {
            // The Nickname label text of each entry in the form's head image list, in list order.
            return ((System.Collections.IEnumerable)Get(frm, "_userHeadImageList")).Cast<object>()
                .Select(h => ((Label)Get(h, "Nickname")).Text).ToList();
        }
    }
}
