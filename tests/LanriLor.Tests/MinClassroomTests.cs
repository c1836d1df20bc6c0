/*
 * Drives FrmMinClassroom through its jobs against a relay room, one numbered room per test.
 * RunRoom and RunForm build the course and video set, log the form in on an STA thread, pump until
 * it has entered and finished downloading, run the test body, then close it. Relay peers play the
 * other program instances. Assertions either read the form's private state through Get and Call,
 * or wait for the packet code a peer should receive. Where a peer joins before RunForm, the form
 * finds it already present on entering. Where it joins inside RunRoom's body, it arrives after the
 * form.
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
    /// The classroom's jobs in FrmMinClassroom (the small-screen classroom FrmCourse / FrmMyCourse open below 900 px).
    /// As in ClassroomTests, the form enters a room of the AnyChat relay stand-in as the course pages start it, and the
    /// other program instance is a raw relay client (ClassroomTests.RelayPeer). Each test uses a room of its own.
    /// </summary>
    [Collection("AnyChat relay")]
    public class MinClassroomTests
    {
        /// <summary>
        /// Seeds room numbers from the low 16 bits of the tick count, so separate runs tend to
        /// start at different rooms: low bits 1234 give 812340, and the first NewRoom returns
        /// 812341; the seed always lies between 800000 and 1455350.
        /// </summary>
        private static int _nextRoom = 800000 + (Environment.TickCount & 0xffff) * 10;

        /// <summary>
        /// These match the user ids RoomUi.Course makes the form's own user (1 as teacher, 2 as
        /// student); Student2Id is only ever used by a peer.
        /// </summary>
        private const int TeacherId = 1;
        private const int StudentId = 2;
        private const int Student2Id = 3;

        // ---------- job 1: enter ----------

        [Fact]
        public void Enter_TheTeacherFindsTheWaitingStudentAndTheOwnRowCarriesTheOwnId()
        {
            int room = NewRoom();
            // The student joins before the form exists, so the teacher form must pick up a member
            // that was in the room before it entered.
            using (RelayPeer student = RelayPeer.Join(room, StudentId, UserType.Student, "李明"))
            {
                RunForm(true, room, VideoQuality.High, frm =>
                {
                    // the student already in the room is listed, shown and told the teacher's video quality
                    Assert.Equal((int)VideoQuality.High, (int)student.WaitFor(CODE.SwitchVideoSet)["VideoQuality"]);
                    // Heads reads the form's head-image rows, and each row's Nickname label must
                    // show the peer's nickname.
                    Assert.Contains("李明", Heads(frm).Select(h => ((Label)Get(h, "Nickname")).Text));
                    Assert.Equal(student.AnyChatId, (int)Get(Get(frm, "_activeStudentUser"), "AnyChatId"));
                    // The first row is the form's own, so it must carry the local AnyChat id
                    // rather than a remote one.
                    Assert.Equal(Local(frm), (int)Get(Heads(frm)[0], "AnyChatId"));
                });
            }
        }

        // ---------- job 2: video and layout ----------

        [Fact]
        public void Layout_EnlargingTheOwnHeadReachesTheStudentAndPrivateVoiceKeepsTheOwnMicToggle()
        {
            RunRoom(true, VideoQuality.High, (frm, room) =>
            {
                using (RelayPeer student = RelayPeer.Join(room, StudentId, UserType.Student, "李明"))
                {
                    // Two rows means the own row plus the student's; waiting for the active
                    // student too ensures the enlarge packet below has someone to reach.
                    Pump(() => Heads(frm).Count == 2 && Get(frm, "_activeStudentUser") != null, "student listed");
                    Panel head = (Panel)Get(frm, "pnlLocalHead");
                    // The handler is called directly with a two-click left-button event instead of
                    // a real double-click.
                    Call(frm, "pnlLocalHead_MouseDoubleClick", head, new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                    student.WaitFor(CODE.EnlargeTeacherHeadVideo);
                    // After enlarging, the shared user state's MainPanel must be the very panel
                    // that was double-clicked.
                    Assert.Same(head, Get(Get(frm, "_userState"), "MainPanel"));
                    // private voice: start shows the students' 私聊 buttons, end hides them again
                    Button own = (Button)Get(Heads(frm)[0], "PrivateVioce");
                    // The own button's text is captured before private voice starts so it can be
                    // compared once private voice ends.
                    string ownText = own.Text;
                    Button privateVoice = (Button)Get(frm, "btnPrivateVoice");
                    Call(frm, "btnPrivateVoice_Click", privateVoice, EventArgs.Empty);
                    // Shown reads the control's own visible flag, because this button's parents
                    // may be hidden while the flag is set.
                    Assert.True(Shown((Button)Get(Heads(frm)[1], "PrivateVioce")));
                    // 私聊 on the student leaves the teacher's own row alone
                    Call(frm, "PrivateVioce_Click", Get(Heads(frm)[1], "PrivateVioce"), EventArgs.Empty);
                    Assert.True(Shown(own), "the teacher's own mic toggle stays while talking privately");
                    Call(frm, "btnPrivateVoice_Click", privateVoice, EventArgs.Empty);
                    // The second click ends private voice, and the student is told to start the
                    // audio of the teacher's own AnyChat id.
                    Assert.Equal(Local(frm), (int)student.WaitFor(CODE.StartUserAudio)["RemoteAnyChatId"]);
                    Assert.Equal(ownText, own.Text);
                    Assert.True(Shown(own), "the teacher's own mic toggle stays");
                }
            });
        }

        [Fact]
        public void Layout_AStudentLeavingAfterPagingBringsTheHiddenOneInFrontWithEachTileInItsOwnSlot()
        {
            // Four tiles need six students: one active, four shown and one hidden. After paging
            // and one leaving, each tile must sit at its own left, 216 px apart: slot n at n ×
            // 216, so 0, 216, 432, 648.
            RunRoom(true, VideoQuality.High, (frm, room) => Assert.Equal(new[] { 0, 216, 432, 648 }, LeaveAfterPaging(frm, room, 4)));
        }

        // ---------- job 3: chat ----------

        [Fact]
        public void Chat_AStudentsMessageAppearsAndTheTeachersReachesTheStudent()
        {
            RunRoom(true, VideoQuality.High, (frm, room) =>
            {
                using (RelayPeer student = RelayPeer.Join(room, StudentId, UserType.Student, "李明"))
                {
                    // A chat sent before an active student exists could go unreceived, so the test
                    // waits for one first.
                    Pump(() => Get(frm, "_activeStudentUser") != null, "active student");
                    // SendAll broadcasts to the whole room; the form must print it as nickname,
                    // colon, message.
                    student.SendAll(new JSONChat { Code = CODE.Chat, Nickname = "李明", Message = "老师好" }.GetJson());
                    TextBoxBase box = (TextBoxBase)Get(frm, "tbChatBox");
                    Pump(() => box.Text.Contains("李明: 老师好"), "received chat");
                    ((TextBoxBase)Get(frm, "tbInputBox")).Text = "同学们好";
                    // The handler is called with a null sender, so it cannot rely on its sender
                    // argument.
                    Call(frm, "btnSendChat_Click", null, EventArgs.Empty);
                    JObject chat = student.WaitFor(CODE.Chat);
                    // The teacher's nickname comes from PubUtility.USER, set by RoomUi.Course.
                    Assert.Equal("王老师", (string)chat["Nickname"]);
                    Assert.Equal("同学们好", (string)chat["Message"]);
                    // The sender's own copy is shown with the 自己 prefix instead of its nickname.
                    Assert.Contains("自己: 同学们好", box.Text);
                }
            });
        }

        // ---------- job 4: raise hands and control ----------

        [Fact]
        public void Hands_AHandIsRaisedAndTheActiveStudentGetsAndLosesControl()
        {
            RunRoom(true, VideoQuality.High, (frm, room) =>
            {
                using (RelayPeer active = RelayPeer.Join(room, StudentId, UserType.Student, "李明"))
                using (RelayPeer other = RelayPeer.Join(room, Student2Id, UserType.Student, "张华"))
                {
                    // The first student becomes the active one; the second is the only entry left
                    // waiting in the strip.
                    Pump(() => NotActive(frm).Count == 1, "second student in the strip");
                    object user = NotActive(frm)[0];
                    // Send goes to one AnyChat id only, here the form's own user.
                    other.Send(Local(frm), new JSONPacket { Code = CODE.ApplyRaiseHands, Nickname = "张华" }.GetJson());
                    // The waiting student's entry is checked by reference, captured before the
                    // request.
                    Pump(() => (bool)Get(user, "IsRaiseHands"), "hand raised");
                    // the active student asks for control: the teacher's 询问框 OK hands it over
                    WhenOpen<Form>(box => box.DialogResult = DialogResult.OK, box => box.Text == "询问框");
                    active.Send(Local(frm), new JSONPacket { Code = CODE.ApplyHost, Nickname = "李明" }.GetJson());
                    active.WaitFor(CODE.GetControl);
                    // Once control is handed to the student, the teacher's own CanControl turns
                    // false.
                    Assert.False((bool)Get(Get(frm, "_userState"), "CanControl"));
                    // and the control pop-up's label takes it back
                    Call(frm, "btnControl_Click", Get(frm, "btnControl"), EventArgs.Empty);
                    // The label only exists in the pop-up, so the pop-up button is clicked first.
                    Call(frm, "lbHandOverControl_Click", Get(frm, "lbControl"), EventArgs.Empty);
                    active.WaitFor(CODE.CancelControl);
                    // Taking control back restores the teacher's CanControl.
                    Assert.True((bool)Get(Get(frm, "_userState"), "CanControl"));
                }
            });
        }

        // ---------- job 5: whiteboard ----------

        [Fact]
        public void Whiteboard_ThePageIsPushedAndTheBoardEnlarged()
        {
            RunRoom(true, VideoQuality.High, (frm, room) =>
            {
                using (RelayPeer student = RelayPeer.Join(room, StudentId, UserType.Student, "李明"))
                {
                    // The courseware image must be synchronised first, or there would be no page
                    // to push.
                    Pump(() => Get(Get(frm, "_userState"), "SynchronousCoursewareImage") != null, "courseware shown");
                    Call(frm, "pnlWhiteBoard_MouseDoubleClick", Get(frm, "pnlWhiteBoard"), new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                    student.WaitFor(CODE.EnlargeWhiteBoard);
                    // As with the head video, the double-clicked whiteboard becomes the state's
                    // MainPanel.
                    Assert.Same(Get(frm, "pnlWhiteBoard"), Get(Get(frm, "_userState"), "MainPanel"));
                    // Pushing needs a current image, which the wait above guarantees.
                    Call(frm, "btnPushBoard_Click", null, EventArgs.Empty);
                    student.WaitFor(CODE.PushCoursewareImageToWhiteBoard);
                }
            });
        }

        // ---------- job 6: courseware ----------

        [Fact]
        public void Courseware_AStudentFollowsTheTeachersPages()
        {
            int room = NewRoom();
            using (RelayPeer teacher = RelayPeer.Join(room, TeacherId, UserType.Teacher, "王老师"))
            {
                // Here the form runs as the student, and the peer is the teacher already in the
                // room.
                RunForm(false, room, VideoQuality.High, frm =>
                {
                    // On entering, the student form asks the teacher what is going on; the answer
                    // below replies to that question.
                    teacher.WaitFor(CODE.EnquireOperator);
                    Pump(() => ((Dictionary<int, CoursewareImage>)Get(Get(frm, "_userState"), "CoursewareImageList"))?.Count > 0, "courseware downloaded");
                    // LastFrom is the sender of the packet just received, which is the student
                    // form's own AnyChat id.
                    int student = teacher.LastFrom;
                    // The answer names page index 2, zero-based, so the late joiner must land on
                    // the third page.
                    teacher.Send(student, new JSONAdministrator
                    {
                        Code = CODE.AnswerOperator, Nickname = "王老师", Operator = CODE.EnlargeTeacherDeskVideo, CanPPT = true,
                        CoursewareId = 800, CoursewareImageIndex = 2, SpeakStudentList = new List<int>()
                    }.GetJson());
                    Pump(() => (int)Get(Get(frm, "_userState"), "SynchronousCoursewareImageIndex") == 2, "late joiner on page 3");
                    // A broadcast page switch to index 1 must move the already-synchronised
                    // student to the second page.
                    teacher.SendAll(new JSONPPT { Code = CODE.SwitchCoursewareImage, Nickname = "王老师", CanPPT = true, CoursewareId = 800, CoursewareImageIndex = 1 }.GetJson());
                    Pump(() => (int)Get(Get(frm, "_userState"), "SynchronousCoursewareImageIndex") == 1, "page 2");
                });
            }
        }

        // ---------- job 7: courseware video ----------

        [Fact]
        public void Video_AStudentJoiningWhileAVideoPlaysIsToldTheVideo()
        {
            RunRoom(true, VideoQuality.High, (frm, room) =>
            {
                // Both downloads must be finished, or the lecture dialog would have no video to
                // list.
                Pump(() => ((Dictionary<int, CoursewareVideo>)Get(Get(frm, "_userState"), "CoursewareVideoList"))?.Count > 0
                    && Get(Get(frm, "_userState"), "CoursewareImageList") != null, "courseware and videos downloaded");
                // The first downloaded video is the one the dialog's first list entry is expected
                // to play.
                CoursewareVideo video = ((Dictionary<int, CoursewareVideo>)Get(Get(frm, "_userState"), "CoursewareVideoList")).Values.First();
                using (RelayPeer student = RelayPeer.Join(room, StudentId, UserType.Student, "李明"))
                {
                    Pump(() => Get(frm, "_activeStudentUser") != null, "active student");
                    // FrmSelectLecture: the first video, played for everyone
                    WhenOpen<FrmSelectLecture>(select =>
                    {
                        ((ListBox)Get(select, "lbxVideo")).SelectedIndex = 0;
                        Call(select, "btnPlayVideo_Click", null, EventArgs.Empty);
                    });
                    // This opens FrmSelectLecture; the watcher registered above picks the first
                    // video and plays it.
                    Call(frm, "btnChooseCourseware_Click", null, EventArgs.Empty);
                    // The student is told the id of the chosen video.
                    Assert.Equal(video.CourseVideoId, (int)student.WaitFor(CODE.PlayVideo)["ChooseVideoId"]);
                    Call(frm, "btnPlay_Click", null, EventArgs.Empty);
                    // Play sends a player command whose Code must be PlayOrPause.
                    Assert.Equal((int)JCPLAYERCODE.PlayOrPause, (int)JObject.Parse(student.WaitForBuffer(2))["Code"]);
                    using (RelayPeer late = RelayPeer.Join(room, Student2Id, UserType.Student, "张华"))
                    {
                        Pump(() => NotActive(frm).Count == 1, "late student listed");
                        // The late student asks what is happening while the video plays; the
                        // answer must name PlayVideo and the video's id.
                        late.Send(Local(frm), new JSONPacket { Code = CODE.EnquireOperator, Nickname = "张华" }.GetJson());
                        JObject answer = late.WaitFor(CODE.AnswerOperator);
                        Assert.Equal((int)CODE.PlayVideo, (int)answer["Operator"]);
                        Assert.Equal(video.CourseVideoId, (int)answer["CoursewareVideoId"]);
                        // The speaking list must arrive as a JSON array, not null.
                        Assert.Equal(JTokenType.Array, answer["SpeakStudentList"].Type);
                    }
                    Call(frm, "btnStop_Click", null, EventArgs.Empty);
                    // Stop sends the StopVideo player command to the student.
                    Assert.Equal((int)JCPLAYERCODE.StopVideo, (int)JObject.Parse(student.WaitForBuffer(2))["Code"]);
                }
            });
        }

        [Fact]
        public void Video_AStudentEnteringWhileTheTeachersVideoPlaysPlaysItToo()
        {
            int room = NewRoom();
            using (RelayPeer teacher = RelayPeer.Join(room, TeacherId, UserType.Teacher, "王老师"))
            {
                // Student side again: the teacher peer answers the form's EnquireOperator as a
                // teacher form would while a video plays.
                RunForm(false, room, VideoQuality.High, frm =>
                {
                    teacher.WaitFor(CODE.EnquireOperator);
                    Pump(() => ((Dictionary<int, CoursewareVideo>)Get(Get(frm, "_userState"), "CoursewareVideoList"))?.Count > 0, "videos downloaded");
                    CoursewareVideo video = ((Dictionary<int, CoursewareVideo>)Get(Get(frm, "_userState"), "CoursewareVideoList")).Values.First();
                    // the teacher's EnquireOperator answer while a video plays (FrmMinClassroom.EnquireOperator)
                    teacher.Send(teacher.LastFrom, new JSONSynchronousVideo
                    {
                        Code = CODE.AnswerOperator, Nickname = "王老师", Operator = CODE.PlayVideo, CoursewareVideoId = video.CourseVideoId,
                        Position = 0, IsPause = 1, Vol = 50, SpeakStudentList = new List<int>()
                    }.GetJson());
                    // CanResponse turning true marks that the answer has been handled.
                    Pump(() => (bool)Get(Get(frm, "_userState"), "CanResponse"), "answer handled");
                    // The synchronised video must be the same object as in the downloaded list,
                    // looked up by the id in the answer.
                    Assert.Same(video, Get(Get(frm, "_userState"), "SynchronousVideo"));
                    // While a video plays, the PPT panel is the main one.
                    Assert.Same(Get(frm, "pnlPPT"), Get(Get(frm, "_userState"), "MainPanel"));
                    // and sees the teacher's cameras in the side panels
                    Assert.True((bool)Get(Get(frm, "_teacherAndStudentUser"), "TeacherStartHeadVideo"));
                });
            }
        }

        // ---------- job 8: questions ----------

        [Fact]
        public void Questions_TheAnswerIsCountedAndTheRankingPublished()
        {
            RunRoom(true, VideoQuality.High, (frm, room) =>
            {
                using (RelayPeer student = RelayPeer.Join(room, StudentId, UserType.Student, "李明"))
                {
                    // Both rows listed means the question will reach a student who can answer it.
                    Pump(() => Heads(frm).Count == 2, "member list");
                    // FrmQuestion: answer B, published to the room
                    WhenOpen<UI.Teacher.FrmQuestion>(question =>
                    {
                        // The answer is set as a field rather than through a control; 1 is the
                        // value the student's answer below also carries.
                        Set(question, "_answer", 1);
                        Call(question, "btnPublish_Click", null, EventArgs.Empty);
                    });
                    // This opens FrmQuestion, which the watcher above fills in and publishes.
                    Call(frm, "BtnAnswerQuestion_Click", null, EventArgs.Empty);
                    student.WaitFor(CODE.AnswerQuestion);
                    bool shown = false;
                    // The result window opens when the student's answer arrives, so its watcher is
                    // registered first.
                    WhenOpen<UI.Teacher.FrmQuestionResult>(result =>
                    {
                        shown = true;
                        // its .xlsx export runs on a thread of its own, over the answer list that publishing clears
                        Pump(() => !((System.Threading.Thread)Get(result, "_thread")).IsAlive, "excel export");
                        Call(result, "lbPublish_Click", null, EventArgs.Empty);
                        result.Close();
                    });
                    // The student's choice equals the published answer, so the answer is counted
                    // for the ranking.
                    student.Send(Local(frm), new JSONAnswer
                    {
                        Code = CODE.AnswerQuestionComplete, Nickname = "李明", Countdown = 12, QuestionRemarks = "",
                        Question = new Question { Type = QuestionType.Choice, Answer = 1 }
                    }.GetJson());
                    JObject ranking = student.WaitFor(CODE.PublishResult);
                    Assert.True(shown);
                    // The ranking's first entry must be the student who answered.
                    Assert.Equal("李明", (string)ranking["AnswerList"][0]["Nickname"]);
                }
            });
        }

        // ---------- job 9: screenshot ----------

        [Fact]
        public void Photo_TheScreenshotIsSavedAndListed()
        {
            RunRoom(true, VideoQuality.High, (frm, room) =>
            {
                string folder = Path.Combine(Application.StartupPath, "PhotographImage");
                // The count starts from zero when the folder does not exist yet; the screenshot
                // creates it.
                int before = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.png", SearchOption.AllDirectories).Length : 0;
                Call(frm, "btnVideoCut_Click", null, EventArgs.Empty);
                string[] files = Directory.GetFiles(folder, "*.png", SearchOption.AllDirectories);
                // Exactly one new PNG must be written, searched in subfolders too.
                Assert.Equal(before + 1, files.Length);
                // The newest file by write time is taken as the screenshot just made.
                string newest = files.OrderBy(File.GetLastWriteTimeUtc).Last();
                Assert.Contains(Path.GetFileName(newest), ((List<string>)Get(Get(frm, "_userState"), "BrowseImageList")).Select(Path.GetFileName));
                // Deleting the file keeps the folder's count as it was for later runs.
                File.Delete(newest);
            });
        }

        // ---------- job 10: video quality and patrol ----------

        [Fact]
        public void Patrol_StepsToTheNextStudentAndStops()
        {
            // the patrol switches the teacher's stay record (SwitchOnRoomState): a real stay in today's lesson, as
            // FrmCourse gets it; the classroom closes it (LeaveRoom) when it closes
            TeacherCourseRoomResult entry = new MyWebService().TeacherGetCourseRoomId(0, new UserOnRoomInfo
            {
                LessonsId = 201, UserId = TeacherId, OnRoomType = OnRoomType.Administrator, VideoQuality = VideoQuality.High
            });
            // On failure, the service's own prompt becomes the assertion message.
            Assert.True(entry.IsSuccess, entry.ErrorPrompt);
            int room = NewRoom();
            // The stay id reaches the form through course.UserOnRoomId, set by RoomUi.Course.
            RunForm(true, room, VideoQuality.High, frm =>
            {
                using (RelayPeer a = RelayPeer.Join(room, StudentId, UserType.Student, "李明"))
                using (RelayPeer b = RelayPeer.Join(room, Student2Id, UserType.Student, "张华"))
                {
                    // One student becomes active and the other waits, so the patrol has a next
                    // student to step to.
                    Pump(() => NotActive(frm).Count == 1, "two students");
                    Call(frm, "lbPatrol_Click", null, EventArgs.Empty);
                    Assert.True(((Timer)Get(frm, "TimerPatrol")).Enabled);
                    // One tick is called directly instead of waiting out the timer's interval.
                    Call(frm, "TimerPatrol_Tick", null, EventArgs.Empty);
                    // The waiting student's desk bitrate is raised and the previously active one's
                    // lowered, showing the patrol stepped on.
                    b.WaitFor(CODE.EnlargeStudentDeskBitRate);
                    a.WaitFor(CODE.NarrowStudentDeskBitRate);
                    Call(frm, "lbStopPatrol_Click", null, EventArgs.Empty);
                    Assert.False(((Timer)Get(frm, "TimerPatrol")).Enabled);
                }
            }, entry.UserOnRoomId);
        }

        // ---------- job 11: class over ----------

        [Fact]
        public void ClassOver_FiveMinutesBeforeTheEndTheTeacherRemindsTheStudents()
        {
            int room = NewRoom();
            using (RelayPeer student = RelayPeer.Join(room, StudentId, UserType.Student, "李明"))
            {
                RunForm(true, room, VideoQuality.High, frm =>
                {
                    // This packet shows the form has reached the student before the reminder is
                    // triggered.
                    student.WaitFor(CODE.SwitchVideoSet);
                    // the 30-second check, 5 minutes and a few seconds before the end (its own notice closes after 5 s)
                    ((Model.TeacherCourse)Get(frm, "_teacherCourse")).EndTime = DateTime.Now.AddMinutes(5.2);
                    // The check is called with null sender and arguments, since it takes two
                    // parameters like a timer handler.
                    Call(frm, "ClassOverRemind", null, null);
                    // An end 5.2 minutes away, about 5 min 12 s, must produce a message containing
                    // 5分钟.
                    Assert.Contains("5分钟", (string)student.WaitFor(CODE.ClassOverRemind)["Message"]);
                });
            }
        }

        [Fact]
        public void ClassOver_TheTeachersClassOverClosesTheStudentsClassroom()
        {
            int room = NewRoom();
            using (RelayPeer teacher = RelayPeer.Join(room, TeacherId, UserType.Teacher, "王老师"))
            {
                RunForm(false, room, VideoQuality.High, frm =>
                {
                    // Waiting for the student form's enquiry ensures it is in the room before
                    // class over is broadcast.
                    teacher.WaitFor(CODE.EnquireOperator);
                    teacher.SendAll(new JSONPacket { Code = CODE.ClassOver, Nickname = "王老师" }.GetJson());
                    // The form may be disposed or just hidden, so either counts as closed.
                    Pump(() => frm.IsDisposed || !frm.Visible, "class over closes the classroom");
                    // Class over closes the form with DialogResult.No.
                    Assert.Equal(DialogResult.No, frm.DialogResult);
                });
            }
        }

        // ---------- harness ----------

        private static int NewRoom()
        {
            // Interlocked keeps the numbers unique even when called from several threads; it
            // returns the incremented value.
            return System.Threading.Interlocked.Increment(ref _nextRoom);
        }

        /// <summary>
        /// The room is passed on so the body can join peers only after the form has entered.
        /// </summary>
        private static void RunRoom(bool teacher, VideoQuality quality, Action<FrmMinClassroom, int> body)
        {
            int room = NewRoom();
            RunForm(teacher, room, quality, frm => body(frm, room));
        }

        /// <summary>As FrmCourse / FrmMyCourse start the small classroom: new FrmMinClassroom, Login, Show.</summary>
        private static void RunForm(bool teacher, int room, VideoQuality quality, Action<FrmMinClassroom> body, int userOnRoomId = 0)
        {
            // RunSta gives the body its own STA UI thread and rethrows its exception on the test
            // thread.
            ShellUi.RunSta(() =>
            {
                // Course also sets PubUtility.USER, which Login reads a few steps later, so it has
                // to run first.
                Model.TeacherCourse course = Course(teacher, room, userOnRoomId);
                ConfigUtility.ConfigData data = VideoSet(quality);
                // The form is created before the try block so the finally can still close it when
                // Login or a wait throws.
                FrmMinClassroom frm = new FrmMinClassroom();
                try
                {
                    frm.Login(PubUtility.USER.UserId, PubUtility.USER.Name, teacher ? UserType.Teacher : UserType.Student, course, data);
                    frm.Show();
                    // Tests start only once the form is in the room and both downloads have ended.
                    PumpEntered(frm);
                    body(frm);
                }
                finally
                {
                    // A test such as class over may already have disposed the form.
                    if (!frm.IsDisposed)
                    {
                        frm.Close();
                    }
                    // One extra pass of the message loop lets the close messages run before the
                    // thread ends.
                    Pump(() => true, "closed");
                }
            });
        }

        /// <summary>The AnyChat id of the form's own user.</summary>
        private static int Local(FrmMinClassroom frm)
        {
            // Reads the id from the form's local user object.
            return (int)Get(Get(frm, "_localUser"), "AnyChatId");
        }


        private static List<object> NotActive(FrmMinClassroom frm)
        {
            // Copies the list so that counts and indexes stay fixed while the form keeps changing
            // its own list.
            return ((System.Collections.IEnumerable)Get(frm, "_notActiveRemoteUserList")).Cast<object>().ToList();
        }

    }
}
