/*
 * Exercises the student's course list and timetable pages by calling their private click handlers,
 * after logging student1 in through OpenStudentMain. Rows on the course list are found through the
 * Model.StudentCourse kept in each row's EnterClassroom.Tag, matched by TeacherCourseId. The
 * accept/refuse test sets course 101's answer back to NoConfirm on the service in a finally block,
 * so the next run starts from the same state. The timetable test compares the buttons laid out on
 * the month grid with the lessons the service returns for the month.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LanriLor.UI.Common;
using LanriLor.UI.Student;
using LanriLor.Utility;
using LanriLor.WebReference;
using Xunit;

namespace LanriLor.Tests
{
    /// <summary>
    /// The student's jobs from the main window: my courses (accept, refuse) and the timetable. The profile page and the
    /// history lessons are in ShellTests. Needs the stand-in web service (stubs/start.sh).
    /// </summary>
    public class StudentJobsTests
    {
        /// <summary>
        /// The seeded course the student is invited to; the first test checks it starts out
        /// unanswered (NoConfirm).
        /// </summary>
        private const int InvitedCourseId = 101;

        private static FrmMain OpenStudentMain()
        {
            Program.ApplySettings();
            Program.SetLoginUser(ShellUi.Login("student1", "123456").GetLoginResult());
            return new FrmMain();
        }

        /// <summary>
        /// Returns null when no row has that TeacherCourseId and throws when more than one does.
        /// Every row's Tag is cast to Model.StudentCourse.
        /// </summary>
        private static UtilCourseList.StuCourseControl Row(FrmMyCourse page, int teacherCourseId)
        {
            return ShellUi.Field<List<UtilCourseList.StuCourseControl>>(page, "_studentControlList")
                .SingleOrDefault(c => ((Model.StudentCourse)c.EnterClassroom.Tag).TeacherCourseId == teacherCourseId);
        }

        /// <summary>Calls a private click handler with the control the user clicked as sender.</summary>
        private static void Click(object owner, string handler, object sender)
        {
            // The row's own button is passed as sender, so the handler can tell which course was
            // clicked. A wrong handler name makes GetMethod return null, and the call then fails.
            owner.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, new[] { sender, EventArgs.Empty });
        }

        [Fact]
        public void MyCourse_AcceptedInvitationIsSavedAndRefusedCourseLeavesTheListAfterRefresh()
        {
            ShellUi.RunSta(() =>
            {
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    FrmMain main = OpenStudentMain();
                    int studentId = PubUtility.USER.UserId;
                    MyWebService service = new MyWebService();
                    try
                    {
                        ShellUi.Invoke(main, "btnAllCourse_Click");
                        FrmMyCourse page = ShellUi.Field<Panel>(main, "plForm").Controls.OfType<FrmMyCourse>().Single();
                        Assert.Equal(Accepttype.NoConfirm, ((Model.StudentCourse)Row(page, InvitedCourseId).EnterClassroom.Tag).Accepttype);

                        // 接受 → confirm → saved; the list is fetched again and shows the course accepted
                        JobsUi.AnswerMessageBox(driver, "OK");
                        Click(page, "CourseAccept_Click", Row(page, InvitedCourseId).CourseAccept);
                        // After the refresh the same page instance is still shown, so the list is
                        // rebuilt in place.
                        Assert.Same(page, ShellUi.Field<Panel>(main, "plForm").Controls.OfType<FrmMyCourse>().Single());
                        Assert.Equal(Accepttype.Accept, ((Model.StudentCourse)Row(page, InvitedCourseId).EnterClassroom.Tag).Accepttype);
                        Assert.Contains(service.GetCourseTimeByStudentId(0, studentId).TeacherCourseList, c => c.TeacherCourseId == InvitedCourseId);

                        // 拒绝 → confirm → saved; after the refresh the course has no row
                        JobsUi.AnswerMessageBox(driver, "OK");
                        // The row is looked up again because the refresh after the accept built
                        // new row controls.
                        Click(page, "CourseDelete_Click", Row(page, InvitedCourseId).CourseDelete);
                        Assert.Null(Row(page, InvitedCourseId));
                        Assert.DoesNotContain(service.GetCourseListByStudentId(0, studentId).StartCourseLessonsList, c => c.TeacherCourseId == InvitedCourseId);
                        Assert.Empty(driver.MessageBoxTexts);
                    }
                    finally
                    {
                        // Runs even when an assertion fails, putting the invitation back to
                        // unanswered.
                        service.UpdateAccepttype(0, studentId, InvitedCourseId, Accepttype.NoConfirm);
                        main.Dispose();
                    }
                }
            });
        }

        [Fact]
        public void MyCourse_NoCoursesShowsOneBuyButtonAfterARefresh()
        {
            ShellUi.RunSta(() =>
            {
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    Program.ApplySettings();
                    // A fresh 11-character account code ("s" plus ten hex digits) gives a student
                    // who has no courses.
                    string code = "s" + Guid.NewGuid().ToString("N").Substring(0, 10);
                    Assert.True(WebUtility.Register(0, new RegisterInfo { Code = code, Password = "123456", Name = "新学生", UserType = UserType.Student }));
                    Program.SetLoginUser(ShellUi.Login(code, "123456").GetLoginResult());
                    FrmMain main = new FrmMain();
                    ShellUi.Invoke(main, "btnAllCourse_Click");
                    // The second click runs while the course page is already shown, which
                    // exercises the refresh path that the test name refers to.
                    ShellUi.Invoke(main, "btnAllCourse_Click");
                    FrmMyCourse page = ShellUi.Field<Panel>(main, "plForm").Controls.OfType<FrmMyCourse>().Single();
                    // With no courses, the list panel holds exactly one buy button.
                    Assert.Single(ShellUi.Field<Panel>(page, "pnlCourseList").Controls.OfType<Button>(), b => b.Text == "购买课程");
                    Assert.Empty(driver.MessageBoxTexts);
                    main.Dispose();
                }
            });
        }

        [Fact]
        public void Timetable_OpensWithALessonEarlierThisMonthAndShowsTheLessonsFromToday()
        {
            ShellUi.RunSta(() =>
            {
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    FrmMain main = OpenStudentMain();
                    Lessons[] lessons = new MyWebService().GetCourseTimeByStudentId(0, PubUtility.USER.UserId).LessonsList;
                    DateTime today = DateTime.Today;
                    // The seeded lesson from 7 days ago falls in the current month only after the
                    // 7th. On the 5th it would belong to last month, so the check is skipped.
                    if (today.Day > 7)
                    {
                        // the service gives the whole month, the days before today too (the seed has a lesson 7 days ago)
                        Assert.Contains(lessons, l => l.StartTime < today);
                    }

                    ShellUi.Invoke(main, "btnLessonsEdit_Click");
                    Assert.Empty(driver.MessageBoxTexts);
                    FrmViewAllCourse page = ShellUi.Field<Panel>(main, "plForm").Controls.OfType<FrmViewAllCourse>().Single();
                    // Only lessons from today up to the end of the month are expected as buttons.
                    Lessons[] shown = lessons.Where(l => l.StartTime >= today && l.StartTime.Month == today.Month).ToArray();
                    Assert.NotEmpty(shown);
                    Button[] buttons = LessonButtons(page).ToArray();
                    Assert.Equal(shown.Length, buttons.Length);
                    // Only lessons starting at 06:00 or later are checked for text. A 9:05 lesson
                    // must show a button beginning with " 9:05 ".
                    foreach (Lessons lesson in shown.Where(l => l.StartTime.Hour >= 6))
                    {
                        Assert.Contains(buttons, b => b.Text.StartsWith(string.Format(" {0}:{1:00} ", lesson.StartTime.Hour, lesson.StartTime.Minute)));
                    }
                    main.Dispose();
                }
            });
        }

        /// <summary>The lesson buttons laid out on the month grid.</summary>
        private static IEnumerable<Button> LessonButtons(FrmViewAllCourse page)
        {
            // The buttons sit in the TimeSlotList of each day held in the editor's
            // TopKeyDayTimeList dictionary, reached by reflection.
            object editor = ShellUi.Field<object>(page, "_editor");
            IEnumerable<object> days = ((System.Collections.IDictionary)ShellUi.Field<object>(editor, "TopKeyDayTimeList")).Values.Cast<object>();
            return days.SelectMany(d => ShellUi.Field<List<Button>>(d, "TimeSlotList"));
        }
    }
}
