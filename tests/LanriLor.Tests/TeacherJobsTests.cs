/*
 * Drives the teacher side of the main window end to end and checks both the pages and what the web
 * service then returns. Each test runs on one thread through ShellUi.RunSta, logs in with
 * OpenMain, and reaches the embedded pages, their private fields and their handlers through
 * ShellUi and reflection. A ShellModalDriver wraps every test: callbacks registered with On<T>
 * before a handler runs answer the modal windows it opens, and every message box text is collected
 * for the asserts. File and folder dialogs are answered by a polling timer (Answer, PickFile)
 * instead. Temporary files made by the helpers are recorded in _files and deleted in Dispose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using LanriLor.UI.Common;
using LanriLor.UI.Teacher;
using LanriLor.Utility;
using LanriLor.WebReference;
using NPOI.XSSF.UserModel;
using Xunit;
using CourseControl = LanriLor.Utility.UtilCourseList.CourseControl;

namespace LanriLor.Tests
{
    /// <summary>
    /// The teacher's jobs from the main window as a user runs them: profile, all courses, lessons, counselling courses and
    /// homework correction, device test, system settings and help. Each goes through the pages' own handlers against the
    /// stand-in web service (stubs/start.sh). Jobs that change the teacher's own records use a newly registered teacher.
    /// </summary>
    public class TeacherJobsTests : IDisposable
    {
        /// <summary>
        /// Holds every path made by NewImage, NewRoster and NewSlides; xUnit creates a new instance
        /// for each test, so this list only ever holds one test's files.
        /// </summary>
        private readonly List<string> _files = new List<string>();

        /// <summary>
        /// Runs after each test, whether it passed or failed, so the temporary images, rosters and
        /// slides do not pile up in the temp folder.
        /// </summary>
        public void Dispose()
        {
            foreach (string file in _files)
            {
                File.Delete(file);
            }
        }

        // ---- job 1: profile ----

        [Fact]
        public void Profile_EditAfterThePasswordIsSavedAndShownWhenThePageIsOpenedAgain()
        {
            ShellUi.RunSta(() =>
            {
                // The driver has to exist before any handler that opens a modal window, because
                // its On<T> callbacks are what answer those windows; its MessageBoxTexts gathers
                // each message box text that the asserts below compare.
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    // Uses a freshly registered teacher so that saving the profile leaves the
                    // seeded "teacher" account, which the other tests log in with, unchanged.
                    string code = NewTeacher();
                    FrmMain main = OpenMain(code);
                    try
                    {
                        // The profile page is taken straight after login, without clicking btnBase
                        // first.
                        UI.Teacher.FrmBaseData page = Page<UI.Teacher.FrmBaseData>(main);
                        // This is the edit panel; the asserts tell whether it is shown by checking
                        // whether its Parent is the page.
                        Panel plDetailData = ShellUi.Field<Panel>(page, "plDetailData");

                        // a wrong password is refused, the edit panel stays hidden
                        driver.On<FrmPassword>(f =>
                        {
                            // Types a password other than 123456 and confirms, then closes the box
                            // with btnNo, so exactly one error message is expected.
                            ShellUi.Field<TextBox>(f, "tbPassword").Text = "654321";
                            ShellUi.Click(f, "btnYes");
                            ShellUi.Click(f, "btnNo");
                        });
                        // Opens the password box, which is answered by the callback registered
                        // just above.
                        ShellUi.Invoke(page, "btnUpdate_Click");
                        Assert.Equal(new[] { "密码输入错误！" }, driver.MessageBoxTexts.ToArray());
                        Assert.NotSame(page, plDetailData.Parent);

                        // With the right password the edit panel is put on the page, which the
                        // next assert checks through its Parent.
                        EnterPassword(driver, page);
                        Assert.Same(page, plDetailData.Parent);

                        // province → its cities → their districts, from the service
                        RaiseClick(ShellUi.Field<Panel>(page, "pnlProvinces").Controls.OfType<Label>().Single(l => l.Text == "江苏省"));
                        // The city labels only exist once the province click has loaded them from
                        // the service, and the districts only after the city click, so these three
                        // clicks must run in this order.
                        RaiseClick(ShellUi.Field<Panel>(page, "pnlCity").Controls.OfType<Label>().Single(l => l.Text == "苏州市"));
                        RaiseClick(ShellUi.Field<Panel>(page, "pnlDistrict").Controls.OfType<Label>().Single(l => l.Text == "姑苏区"));
                        // The sex is set by its button; the resave at the end relies on an
                        // unclicked sex not being sent at all.
                        ShellUi.Invoke(page, "btnWoman_Click");
                        ShellUi.Field<TextBox>(page, "tbTel").Text = "13712345678";

                        // the password is asked again before saving
                        ShellUi.Invoke(page, "btnSave_Click");
                        // The first save has no password in the page's own box, so it is refused
                        // with a second message.
                        Assert.Equal("请输入密码！", driver.MessageBoxTexts.Last());
                        ShellUi.Field<TextBox>(page, "tbPassword").Text = "123456";
                        // With the password filled in, the save succeeds silently: the count stays
                        // at 2, the edit panel goes away and the name label keeps the registered
                        // name.
                        ShellUi.Invoke(page, "btnSave_Click");
                        Assert.Equal(2, driver.MessageBoxTexts.Count);
                        Assert.NotSame(page, plDetailData.Parent);
                        Assert.Equal("姓名：新老师", ShellUi.Field<Label>(page, "lbName").Text);

                        // Reads the record back through a fresh login, so the asserts check what
                        // the service stored rather than what the page shows; 3, 302 and 30201 are
                        // the ids the service gives for the three places picked above.
                        var saved = new MyWebService().Login(0, code, "123456").User;
                        Assert.Equal(new[] { 3, 302, 30201 }, new[] { saved.ProvincesId, saved.CityId, saved.DistrictId });
                        Assert.Equal("13712345678", saved.Tel);
                        Assert.Equal("女", saved.Sex);

                        // another page and back: a new profile page shows what was saved
                        main.btnAllCourse_Click(null, null);
                        // Leaving for the course list and coming back must build a new profile
                        // page, which the NotSame assert proves, so the values shown come from the
                        // service and not from the old page.
                        ShellUi.Invoke(main, "btnBase_Click");
                        UI.Teacher.FrmBaseData again = Page<UI.Teacher.FrmBaseData>(main);
                        Assert.NotSame(page, again);
                        Assert.Equal("性别：女", ShellUi.Field<Label>(again, "lbSex").Text);
                        // The province, district and phone boxes are only read after the password
                        // is entered and the edit panel is opened.
                        EnterPassword(driver, again);
                        Assert.Equal("江苏省", ShellUi.Field<Button>(again, "btnProvinces").Text);
                        Assert.Equal("姑苏区", ShellUi.Field<Button>(again, "btnDistrict").Text);
                        Assert.Equal("13712345678", ShellUi.Field<TextBox>(again, "tbTel").Text);

                        // saved again untouched: nothing is lost (the sex is sent only when clicked)
                        ShellUi.Field<TextBox>(again, "tbPassword").Text = "123456";
                        // Saves the reopened page without touching anything; district, phone and
                        // sex must come back as before and no new message may appear.
                        ShellUi.Invoke(again, "btnSave_Click");
                        var resaved = new MyWebService().Login(0, code, "123456").User;
                        Assert.Equal(new object[] { 30201, "13712345678", "女" }, new object[] { resaved.DistrictId, resaved.Tel, resaved.Sex });
                        Assert.Equal(2, driver.MessageBoxTexts.Count);
                    }
                    finally
                    {
                        // Disposing the main window in finally closes its pages even when an
                        // assert above has failed.
                        main.Dispose();
                    }
                }
            });
        }

        /// <summary>
        /// The portrait and the certificate both go through the same openFileDialog, so this checks
        /// that the later certificate pick does not replace the head image.
        /// </summary>
        [Fact]
        public void Profile_PickedPortraitIsSavedAfterACertificateIsUploaded()
        {
            // Red and blue images let the two uploads be told apart later by a single pixel's
            // colour.
            string portrait = NewImage(Color.Red);
            string certificate = NewImage(Color.Blue);
            ShellUi.RunSta(() =>
            {
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    string code = NewTeacher();
                    FrmMain main = OpenMain(code);
                    try
                    {
                        UI.Teacher.FrmBaseData page = Page<UI.Teacher.FrmBaseData>(main);
                        EnterPassword(driver, page);
                        OpenFileDialog dialog = ShellUi.Field<OpenFileDialog>(page, "openFileDialog");
                        // PickFile answers the dialog while the handler is showing it; disposing
                        // it at the end of the using stops its timer, so the next pick cannot be
                        // answered with this path.
                        using (PickFile(dialog, portrait))
                        {
                            ShellUi.Invoke(page, "btnUploadHead_Click");
                        }
                        using (PickFile(dialog, certificate))
                        {
                            ShellUi.Invoke(page, "btnUploadCertificates_Click");
                        }
                        // Single proves exactly one certificate row was added; its name box must
                        // be filled before the save.
                        ShellUi.Field<Panel>(page, "plCertificatesList").Controls.OfType<TextBox>().Single().Text = "教师资格证";
                        ShellUi.Field<TextBox>(page, "tbPassword").Text = "123456";
                        ShellUi.Invoke(page, "btnSave_Click");
                        Assert.Empty(driver.MessageBoxTexts);

                        // the stored head image is the portrait, not the certificate
                        string head = new MyWebService().Login(0, code, "123456").User.HeadImagePath;
                        // Pixel (1, 1) lies inside the 64 by 48 image; red there means the stored
                        // head image is the portrait, not the blue certificate.
                        Assert.Equal(Color.Red.ToArgb(), ((Bitmap)WebUtility.GetImageFromWeb(head)).GetPixel(1, 1).ToArgb());
                    }
                    finally
                    {
                        main.Dispose();
                    }
                }
            });
        }

        // ---- job 2: all courses ----

        [Fact]
        public void AllCourses_NewCourseWithAnXlsxRosterAndConvertedCoursewareIsSavedThenDeleted()
        {
            // The headings are in the order of the values NewRoster writes (phone, name, sex);
            // NewRoster also sets _rosterTel, which the asserts below look for.
            string roster = NewRoster("手机号", "姓名", "性别");
            // Requires soffice to be runnable, since NewSlides converts a picture into a one-slide
            // .pptx.
            string slides = NewSlides();
            ShellUi.RunSta(() =>
            {
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    // Uses the seeded teacher, whose course list this test adds a course to and
                    // then deletes it from.
                    FrmMain main = OpenMain("teacher");
                    MyWebService ms = new MyWebService();
                    try
                    {
                        main.btnAllCourse_Click(null, null);
                        FrmCourse list = Page<FrmCourse>(main);
                        ShellUi.Invoke(list, "lbAddCourse_Click");
                        FrmCourseAdd add = Page<FrmCourseAdd>(main);
                        // The tick count makes the name unique, so the new row can later be found
                        // by its title alone.
                        string name = "导入课程" + DateTime.Now.Ticks;
                        ShellUi.Field<TextBox>(add, "tbName").Text = name;
                        ShellUi.Field<TextBox>(add, "tbContent").Text = "名单与课件";

                        using (PickFile(ShellUi.Field<OpenFileDialog>(add, "openExcel"), roster))
                        {
                            ShellUi.Invoke(add, "btnImportStudent_Click");
                        }
                        Panel students = ShellUi.Field<Panel>(add, "plStudentList");
                        // The imported student must show up as a visible box holding the roster's
                        // phone number.
                        Assert.Contains(students.Controls.OfType<TextBox>(), t => t.Visible && t.Text == _rosterTel);

                        // Asks the service for its current upload file id and drops cached
                        // courseware above it before uploading, so an old cache entry cannot stop
                        // the upload.
                        ForgetCachedCoursewareAfter(ms.GetUploadFileId(0).UploadTempFile.UploadTempFileId);
                        using (PickFile(ShellUi.Field<OpenFileDialog>(add, "openCourseware"), slides))
                        {
                            ShellUi.Invoke(add, "btnUpload_Click");
                        }
                        // The upload carries on after the handler returns; its private
                        // _coursewareUpload object exposes IsUploading, read here through
                        // reflection.
                        object upload = ShellUi.Field<object>(add, "_coursewareUpload");
                        Stopwatch watch = Stopwatch.StartNew();
                        // Pumps the message loop until the upload reports it is done or 60 seconds
                        // have passed, so the page can finish its work on this thread.
                        while ((bool)upload.GetType().GetProperty("IsUploading").GetValue(upload) && watch.Elapsed.TotalSeconds < 60)
                        {
                            Application.DoEvents();
                        }
                        // Any message shown during the upload is joined into the failure text, so
                        // a failed conversion explains itself.
                        Assert.True(driver.MessageBoxTexts.Count == 0, string.Join(" | ", driver.MessageBoxTexts));
                        // A one-slide file gives exactly one courseware row, whose content box is
                        // visible and still empty.
                        TextBox content = ShellUi.Field<Panel>(add, "plCoursewareList").Controls.OfType<TextBox>().Single(t => t.Visible && t.Text == string.Empty);
                        content.Text = "第一页";
                        ShellUi.Invoke(add, "btnSave_Click");
                        Assert.Empty(driver.MessageBoxTexts);

                        // Only visible rows are searched; the unique title picks exactly one.
                        CourseControl row = Rows(main).Single(c => c.CourseTitle.Text == name);
                        // The EnterClassroom button's Tag carries the course model, whose id is
                        // used for the service queries below.
                        int id = ((Model.TeacherCourse)row.EnterClassroom.Tag).TeacherCourseId;
                        TeacherCourseResult course = ms.GetTeacherCourseById(0, id);
                        Assert.Equal(new[] { _rosterTel }, course.StudentList.Select(s => s.Tel).ToArray());
                        Assert.Equal("导入学生", course.StudentList[0].Name);
                        Courseware courseware = ms.GetCoursewareListByTeacherCourseId(0, id).CoursewareList.Single();
                        Assert.Equal(1, courseware.PageCount);
                        Assert.Equal("第一页", courseware.Content);

                        // 更多 → 删除 → confirmed: the row and the course are gone
                        // the next new window, the confirmation box, is answered OK (not the main window or its pages)
                        ShellUi.Field<HashSet<Form>>(driver, "_handled").UnionWith(Application.OpenForms.Cast<Form>());
                        // On<Form> matches any form, which is why the line above must run first.
                        driver.On<Form>(f => f.DialogResult = DialogResult.OK);
                        // The row's CourseDelete control is passed as sender, which is how the
                        // handler knows which course to delete.
                        Click(Page<FrmCourse>(main), "CourseDelete_Click", row.CourseDelete);
                        Assert.Empty(driver.MessageBoxTexts);
                        // The course must be gone from the service list (by id) and from the
                        // page's visible rows (by title).
                        Assert.DoesNotContain(ms.GetCourseListByTeacherId(0, PubUtility.USER.UserId).StartCourseLessonsList, c => c.TeacherCourseId == id);
                        Assert.DoesNotContain(Rows(main), c => c.CourseTitle.Text == name);
                    }
                    finally
                    {
                        main.Dispose();
                    }
                }
            });
        }

        /// <summary>
        /// Tests the roster check without any window: one file repeats a heading, the other has an
        /// unexpected heading where sex is expected.
        /// </summary>
        [Fact]
        public void Roster_WithARepeatedOrMissingHeadingIsRefused()
        {
            string repeated = NewRoster("手机号", "姓名", "姓名");
            string missing = NewRoster("手机号", "姓名", "年级");
            ShellUi.RunSta(() =>
            {
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    // OpenExcel gives null for both files and shows the same message each time;
                    // the messages are compared in call order.
                    Assert.Null(new UtilCourse().OpenExcel(repeated));
                    Assert.Null(new UtilCourse().OpenExcel(missing));
                    Assert.Equal(new[] { "待导入的 Excel 文件格式错误！", "待导入的 Excel 文件格式错误！" }, driver.MessageBoxTexts.ToArray());
                }
            });
        }

        // ---- job 3: lessons ----

        [Fact]
        public void Lessons_ANewLessonClickedOnTheTimetableIsSaved()
        {
            ShellUi.RunSta(() =>
            {
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    // A new teacher with exactly one course, so the timetable shows exactly one
                    // course button, which the Single below relies on.
                    string code = NewTeacher();
                    MyWebService ms = new MyWebService();
                    int teacherId = ms.Login(0, code, "123456").User.UserId;
                    // A course id is reserved first and then filled by AddTeacherCourse with one
                    // student and no courseware.
                    int courseId = ms.AddTempTeacherCourse(0, teacherId).Id;
                    Result added = ms.AddTeacherCourse(0, new TeacherCourse { TeacherCourseId = courseId, Name = "排课", Content = "排课", GradeId = 22, CourseId = 2 },
                        new[] { new StudentRegisterInfo { Tel = NewTel(), Name = "排课学生", Sex = "男" } }, new Courseware[0]);
                    // On failure the service's ErrorPrompt becomes the assert message.
                    Assert.True(added.IsSuccess, added.ErrorPrompt);
                    FrmMain main = OpenMain(code);
                    try
                    {
                        ShellUi.Invoke(main, "btnLessonsEdit_Click");
                        FrmLessonsEdit page = Page<FrmLessonsEdit>(main);
                        // The values of _teacherCourseList each hold a Button field; clicking that
                        // button selects the course that new lessons belong to.
                        IDictionary courses = ShellUi.Field<IDictionary>(page, "_teacherCourseList");
                        Button courseButton = ShellUi.Field<Button>(courses.Values.Cast<object>().Single(), "Button");
                        Click(page, "button_Click", courseButton);

                        // a click on the ruler row of a day in two days at 10:00 (84 px an hour from 6:00) adds an hour
                        DateTime day = DateTime.Today.AddDays(2);
                        // DateKeyTopList maps each shown day to the y position of its row; top + 5
                        // lands inside that row, and a day not shown would throw
                        // KeyNotFoundException here.
                        int top = ((Dictionary<DateTime, int>)ShellUi.Field<object>(ShellUi.Field<object>(page, "_topLocation"), "DateKeyTopList"))[day];
                        PictureBox pbTime = ShellUi.Field<PictureBox>(page, "pbTime");
                        // x = 4 * 84 = 336 px, four hours after 6:00, so this adds a lesson at
                        // 10:00.
                        ClickRuler(page, pbTime, 4 * 84, top + 5);
                        // one too close before it is refused
                        ClickRuler(page, pbTime, 4 * 84 - 35, top + 5);
                        // x = 336 - 35 = 301 px, 35 / 84 of an hour (25 minutes) before 10:00, so
                        // 9:35; it is refused with this one message and is absent from the saved
                        // lessons.
                        Assert.Equal(new[] { "时段空间不足，无法新增上课时段！" }, driver.MessageBoxTexts.ToArray());
                        // 8:00, then 7:15: the last one ends by the nearer 8:00, not an hour on
                        ClickRuler(page, pbTime, 2 * 84, top + 5);
                        // x = 84 + 21 = 105 px, 1.25 hours after 6:00, so 7:15; with 8:00 less
                        // than an hour away it is saved as 30 minutes, as asserted below.
                        ClickRuler(page, pbTime, 84 + 21, top + 5);

                        ShellUi.Invoke(page, "btnSave_Click");
                        // The save reports success as the last message, after the earlier refusal.
                        Assert.Equal("保存成功！", driver.MessageBoxTexts.Last());
                        // Ordered by start time so the arrays compare as 7:15, 8:00 and 10:00 with
                        // lengths 30, 60 and 60 minutes.
                        Lessons[] lessons = ms.GetCourseTimeByTeacherId(0, teacherId).LessonsList.OrderBy(l => l.StartTime).ToArray();
                        Assert.Equal(new[] { day.AddHours(7.25), day.AddHours(8), day.AddHours(10) }, lessons.Select(l => l.StartTime).ToArray());
                        Assert.Equal(new[] { 30, 60, 60 }, lessons.Select(l => l.LessonsMinutes).ToArray());
                        Assert.All(lessons, l => Assert.Equal(courseId, l.TeacherCourseId));
                        // Each saved lesson belongs to the course clicked above and is for all of
                        // its students.
                        Assert.All(lessons, l => Assert.True(l.IsAllStudent));
                    }
                    finally
                    {
                        main.Dispose();
                    }
                }
            });
        }

        [Fact]
        public void Lessons_HistoryShowsTheTeachersEndedLessons()
        {
            ShellUi.RunSta(() =>
            {
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    FrmMain main = OpenMain("teacher");
                    try
                    {
                        // The expected count comes from the service before the window opens, for
                        // the same logged-in teacher.
                        int expected = new MyWebService().GetHistoryCoursesByTeacherId(0, PubUtility.USER.UserId).TeacherHistoryCourseList.Length;
                        ShellUi.Invoke(main, "btnLessonsEdit_Click");
                        // Filled only inside the callback; it stays null if the history window
                        // never opens, so the asserts below fail.
                        List<string> names = null;
                        driver.On<FrmHistoryLessons>(f =>
                        {
                            // Names are the first column of each grid row; closing the window ends
                            // the modal call, so the handler below returns.
                            names = ShellUi.Field<DataGridView>(f, "dgLessons").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToList();
                            f.Close();
                        });
                        ShellUi.Invoke(Page<FrmLessonsEdit>(main), "btnHistoryLessons_Click");
                        Assert.Empty(driver.MessageBoxTexts);
                        Assert.NotEmpty(names);
                        Assert.Equal(expected, names.Count);
                        // This course name comes from the seeded data and must be among the ended
                        // lessons.
                        Assert.Contains("初二数学提高班", names);
                    }
                    finally
                    {
                        main.Dispose();
                    }
                }
            });
        }

        // ---- job 4: counselling courses and homework correction ----

        [Fact]
        public void CounselingCourse_ChosenSubjectsAreSavedAndListed()
        {
            ShellUi.RunSta(() =>
            {
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    // A new teacher has no counselling subjects yet, so the list starts empty.
                    FrmMain main = OpenMain(NewTeacher());
                    try
                    {
                        Assert.True(ShellUi.Field<Button>(main, "btnCounselingCourse").Visible);
                        ShellUi.Invoke(main, "btnCounselingCourse_Click");
                        FrmCounselingCourse page = Page<FrmCounselingCourse>(main);
                        Assert.Empty(ShellUi.Field<ListBox>(page, "lbCourse").Items);

                        // 取消 gives the same page back
                        ShellUi.Invoke(page, "btnSetup_Click");
                        // Cancel removes the settings page and the very same list page comes back,
                        // which the Same assert checks.
                        ShellUi.Click(Page<FrmCounselingCourseSet>(main), "btnCancel");
                        Assert.Null(Page<FrmCounselingCourseSet>(main));
                        Assert.Same(page, Page<FrmCounselingCourse>(main));

                        ShellUi.Invoke(page, "btnSetup_Click");
                        FrmCounselingCourseSet set = Page<FrmCounselingCourseSet>(main);
                        // Confirming with nothing checked is refused with one message.
                        ShellUi.Invoke(set, "btnYes_Click");
                        Assert.Equal(new[] { "请选择辅导课程！" }, driver.MessageBoxTexts.ToArray());
                        CheckedListBox subjects = ShellUi.Field<CheckedListBox>(set, "clbCourse");
                        // Finds the subject by its item text; FindIndex gives -1 when the text is
                        // missing, which SetItemChecked rejects with an exception.
                        subjects.SetItemChecked(subjects.Items.Cast<ComboBoxItem>().ToList().FindIndex(i => i.Text == "物理"), true);
                        ShellUi.Invoke(set, "btnYes_Click");

                        Assert.Same(page, Page<FrmCounselingCourse>(main));
                        Assert.Null(Page<FrmCounselingCourseSet>(main));
                        // The saved subject is shown on the page and returned by the service, and
                        // only the earlier refusal appears as a message.
                        Assert.Equal(new object[] { "物理" }, ShellUi.Field<ListBox>(page, "lbCourse").Items.Cast<object>().ToArray());
                        Assert.Equal(new[] { "物理" }, new MyWebService().GetCourseByTeacherId(0, PubUtility.USER.UserId).CourseList.Select(c => c.Name).ToArray());
                        Assert.Single(driver.MessageBoxTexts);
                    }
                    finally
                    {
                        main.Dispose();
                    }
                }
            });
        }

        [Fact]
        public void Homework_DownloadedAndCorrectedFilesReachTheService()
        {
            // The homework is handed in through the service before the UI thread starts; its
            // unique name picks it out in the grid later.
            string homeworkName = HandInHomework();
            // A unique empty folder to download into, deleted in the outer finally together with
            // its files.
            string folder = Path.Combine(Path.GetTempPath(), "lanrilor-hw-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                ShellUi.RunSta(() =>
                {
                    using (ShellModalDriver driver = new ShellModalDriver())
                    {
                        FrmMain main = OpenMain("teacher");
                        MyWebService ms = new MyWebService();
                        try
                        {
                            Assert.True(ShellUi.Field<Button>(main, "btnCorrectHomework").Visible);
                            ShellUi.Invoke(main, "btnCorrectHomework_Click");
                            FrmHomework page = Page<FrmHomework>(main);
                            page.Refresh();
                            DataGridView grid = ShellUi.Field<DataGridView>(page, "dgHomework");
                            Assert.Equal("作业名称", grid.Columns["Name"].HeaderText);
                            Assert.False(grid.Columns["HomeworkId"].Visible);
                            BindingSource bsHomework = ShellUi.Field<BindingSource>(page, "bsHomework");
                            // Setting the BindingSource position selects the handed-in homework,
                            // which the download and correct handlers act on.
                            bsHomework.Position = bsHomework.List.Cast<Homework>().ToList().FindIndex(h => h.Name == homeworkName);
                            int homeworkId = ((Homework)bsHomework.Current).HomeworkId;

                            // 下载作业: every student's file, named without its time stamp
                            FolderBrowserDialog folderDialog = ShellUi.Field<FolderBrowserDialog>(page, "folderBrowserDialog");
                            // The path is preset, so answering the folder dialog only needs its OK
                            // button.
                            folderDialog.SelectedPath = folder;
                            // The folder dialog is answered by pressing its private okButton while
                            // it is shown.
                            using (Answer(folderDialog, () => ShellUi.Field<Button>(folderDialog, "okButton").PerformClick()))
                            {
                                ShellUi.Invoke(page, "btnDownload_Click");
                            }
                            Assert.Equal(new[] { "作业已下载！" }, driver.MessageBoxTexts.ToArray());
                            // One file per student of group 300, each named after the student with
                            // .png, as HandInHomework uploaded them.
                            Assert.Equal(new[] { "张华.png", "李明.png" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n).ToArray());

                            // 批改结果: each student needs a result file before it is sent
                            ShellUi.Invoke(page, "btnCorrect_Click");
                            FrmCorrectHomework correct = Page<FrmCorrectHomework>(main);
                            BindingSource rows = ShellUi.Field<BindingSource>(correct, "bsHomework");
                            // Confirming before any result file is picked is refused with a
                            // message naming a student.
                            ShellUi.Invoke(correct, "btnYes_Click");
                            Assert.StartsWith("学生 '", driver.MessageBoxTexts.Last());
                            for (int i = 0; i < rows.Count; i++)
                            {
                                // Moving the position selects the student row that btnOpen_Click
                                // attaches the picked file to.
                                rows.Position = i;
                                // Each student gets a new red image, different from the green
                                // files that were handed in.
                                using (PickFile(ShellUi.Field<OpenFileDialog>(correct, "openFile"), NewImage(Color.Red)))
                                {
                                    ShellUi.Invoke(correct, "btnOpen_Click");
                                }
                            }
                            ShellUi.Invoke(correct, "btnYes_Click");
                            // Success closes the correction page and leaves the homework page
                            // shown.
                            Assert.Equal("作业批改成功！", driver.MessageBoxTexts.Last());
                            Assert.Null(Page<FrmCorrectHomework>(main));
                            Assert.NotNull(Page<FrmHomework>(main));

                            StudentHomework[] handed = ms.GetStudentHomeworkListByHomeworkId(0, homeworkId).StudentHomeworkList;
                            Assert.Equal(2, handed.Length);
                            foreach (StudentHomework sh in handed)
                            {
                                // Substring(6) drops the first six characters of the stored file
                                // name; the rest must be the student's name with .png.
                                Assert.Equal(sh.StudentName + ".png", Path.GetFileName(sh.CorrectFilePath).Substring(6));
                                // Red at pixel (1, 1) shows the stored correction is the picked
                                // file, not the green hand-in.
                                Assert.Equal(Color.Red.ToArgb(), ((Bitmap)WebUtility.GetImageFromWeb(sh.CorrectFilePath)).GetPixel(1, 1).ToArgb());
                            }
                        }
                        finally
                        {
                            main.Dispose();
                        }
                    }
                });
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        // ---- job 5: device test ----

        [Fact]
        public void DeviceTest_CameraSpeakerAndMicrophoneWorkAndStartClassOpensTheCourses()
        {
            ShellUi.RunSta(() =>
            {
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    FrmMain main = OpenMain("teacher");
                    try
                    {
                        ShellUi.Invoke(main, "btnDeviceTest_Click");
                        FrmDeviceTest page = Page<FrmDeviceTest>(main);
                        ShellUi.Invoke(page, "btnStartTest_Click");
                        PictureBox video = ShellUi.Field<PictureBox>(page, "pbVideo");
                        // Waits up to 20 seconds for a camera frame to reach the picture box.
                        Assert.True(PumpUntil(() => video.BackgroundImage != null), "no camera picture");
                        ShellUi.Invoke(page, "btnVisible_Click");

                        ShellUi.Invoke(page, "btnAudibly_Click");
                        ProgressBar meter = ShellUi.Field<ProgressBar>(page, "DecibelDisplayer");
                        // The meter rising above its minimum means sound reached the microphone.
                        Assert.True(PumpUntil(() => meter.Value > meter.Minimum), "the microphone meter did not move");
                        ShellUi.Invoke(page, "btnMicNormal_Click");
                        // After the microphone is confirmed, plNormal is on the page.
                        Assert.Same(page, ShellUi.Field<Panel>(page, "plNormal").Parent);
                        Assert.Empty(driver.MessageBoxTexts);

                        // Starting the class from the device test opens the course list page.
                        ShellUi.Invoke(page, "btnStartClass_Click");
                        Assert.NotNull(Page<FrmCourse>(main));
                    }
                    finally
                    {
                        main.Dispose();
                    }
                }
            });
        }

        // ---- job 6: system settings and help ----

        [Fact]
        public void SystemSetting_TeachersVideoSettingsAreSavedAndShownAgain()
        {
            // The whole test runs inside ShellUi.WithoutConfigFile, and the video setting it saves
            // is read back through ConfigUtility.
            ShellUi.RunSta(() => ShellUi.WithoutConfigFile(() =>
            {
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    FrmMain main = OpenMain("teacher");
                    try
                    {
                        // Registered before the handler runs: it ticks the display option and
                        // confirms.
                        driver.On<FrmSetVideo>(f =>
                        {
                            ShellUi.Field<CheckBox>(f, "cbDisplayRight").Checked = true;
                            ShellUi.Click(f, "btnYes");
                        });
                        ShellUi.Invoke(main, "btnSystemSetting_Click");
                        // The saved configuration must now have DisplayRight set.
                        Assert.True(ConfigUtility.ReadConfigData().DisplayRight);

                        bool shownAgain = false;
                        // The second window is only read and then cancelled, so shownAgain tells
                        // whether the stored value was loaded into a new window.
                        driver.On<FrmSetVideo>(f =>
                        {
                            shownAgain = ShellUi.Field<CheckBox>(f, "cbDisplayRight").Checked;
                            ShellUi.Click(f, "btnNo");
                        });
                        ShellUi.Invoke(main, "btnSystemSetting_Click");
                        Assert.True(shownAgain);
                        Assert.Empty(driver.MessageBoxTexts);
                    }
                    finally
                    {
                        main.Dispose();
                    }
                }
            }));
        }

        [Fact]
        public void Help_CopyButtonPutsTheServiceNumberOnTheClipboard()
        {
            ShellUi.RunSta(() =>
            {
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    FrmMain main = OpenMain("teacher");
                    try
                    {
                        // Presets the clipboard so that a help box closed without copying can be
                        // told apart from one that copied.
                        Clipboard.SetText("x");
                        // Closing the help box must leave the clipboard as it was.
                        driver.On<FrmMessageBox>(f => ShellUi.Click(f, "btnClose"));
                        ShellUi.Invoke(main, "btnHelp_Click");
                        Assert.Equal("x", Clipboard.GetText());
                        // Answering Yes copies the service number to the clipboard.
                        driver.On<FrmMessageBox>(f => ShellUi.Click(f, "btnYes"));
                        ShellUi.Invoke(main, "btnHelp_Click");
                        Assert.Equal("10001000", Clipboard.GetDataObject().GetData(typeof(string)));
                    }
                    finally
                    {
                        main.Dispose();
                    }
                }
            });
        }

        // ---- helpers ----

        private string _rosterTel;

        /// <summary>Registers a new teacher (password 123456, name 新老师) and gives the account.</summary>
        private static string NewTeacher()
        {
            // The prefix and ten hex digits of a new Guid give a unique account code for each
            // call.
            string code = "tj" + Guid.NewGuid().ToString("N").Substring(0, 10);
            Assert.True(WebUtility.Register(0, new RegisterInfo { Code = code, Password = "123456", Name = "新老师", Sex = "男", Tel = "13700000000", UserType = UserType.Teacher }));
            return code;
        }

        private static string NewTel()
        {
            // 136 followed by the last eight digits of the tick count, padded with zeros, giving
            // an 11-digit number such as 13601234567.
            return "136" + (DateTime.Now.Ticks % 100000000).ToString("D8");
        }

        /// <summary>Logs in through FrmLogin's code and opens the main window (shown, so embedded pages load).</summary>
        private static FrmMain OpenMain(string code)
        {
            // Logs in and opens the main window; IS_TEACHER proves the account was taken as a
            // teacher.
            FrmMain main = ShellUi.OpenMain<FrmMain>(code);
            Assert.True(PubUtility.IS_TEACHER);
            return main;
        }

        private static T Page<T>(FrmMain main) where T : Form
        {
            // Gives null when no page of that type is shown, which several asserts rely on.
            return ShellUi.Page<T>(main);
        }

        private static List<CourseControl> Rows(FrmMain main)
        {
            // Hidden course controls are left out, so only rows the user can see are returned.
            return ShellUi.Field<List<CourseControl>>(Page<FrmCourse>(main), "_courseControlList").Where(c => c.Course.Visible).ToList();
        }

        private static void EnterPassword(ShellModalDriver driver, Form page)
        {
            // The callback is registered before btnUpdate_Click shows the password box, so it
            // answers it with the right password.
            driver.On<FrmPassword>(f =>
            {
                ShellUi.Field<TextBox>(f, "tbPassword").Text = "123456";
                ShellUi.Click(f, "btnYes");
            });
            ShellUi.Invoke(page, "btnUpdate_Click");
        }

        /// <summary>Raises a control's Click the way a mouse click does (through its event wiring).</summary>
        private static void RaiseClick(Control control)
        {
            // OnClick is protected, so it is reached through reflection; it raises the Click event
            // and runs the wired handlers.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>Calls a private click handler with the control the user clicked as sender.</summary>
        private static void Click(object owner, string handler, object sender)
        {
            // The handler must be a private instance method taking (sender, EventArgs); a wrong
            // name makes GetMethod return null and the Invoke throw.
            owner.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, new[] { sender, EventArgs.Empty });
        }

        private static void ClickRuler(FrmLessonsEdit page, PictureBox pbTime, int x, int y)
        {
            // Sends a single left click at (x, y) to pbHour_MouseClick with pbTime as sender, as a
            // click on the ruler would.
            page.GetType().GetMethod("pbHour_MouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(page, new object[] { pbTime, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        /// <summary>
        /// Runs answer on the UI thread while the dialog's window is shown, again until it closes (a busy dialog may miss
        /// the first click). Mono's dialogs are not in OpenForms, so ShellModalDriver does not see them.
        /// </summary>
        private static IDisposable Answer(CommonDialog dialog, Action answer)
        {
            // A Windows Forms timer ticks on the UI thread, so it keeps running while the dialog
            // runs its own modal loop.
            Timer timer = new Timer { Interval = 300 };
            bool shown = false;
            Stopwatch watch = Stopwatch.StartNew();
            timer.Tick += (sender, e) =>
            {
                // The dialog's private form field is read on each tick to see whether the window
                // is up.
                Form form = ShellUi.Field<Form>(dialog, "form");
                if (form != null && form.Visible)
                {
                    shown = true;
                    // The answer is repeated on every tick while the window stays visible.
                    answer();
                }
                else if (shown || watch.Elapsed.TotalSeconds > 30)
                {
                    // Stops once the window has been seen and is gone, or after 30 seconds if it
                    // never showed.
                    timer.Dispose();
                }
            };
            timer.Start();
            // Returned so a using block can stop the timer as soon as the handler returns.
            return timer;
        }

        /// <summary>Answers the showings of an open-file dialog (until disposed) as a user does: the path typed as file name, then Open.</summary>
        private static IDisposable PickFile(FileDialog dialog, string path)
        {
            return Answer(dialog, () =>
            {
                // The full path typed as the file name lets Open pick it without browsing folders.
                ShellUi.Field<ComboBox>(dialog, "fileNameComboBox").Text = path;
                ShellUi.Field<Button>(dialog, "openSaveButton").PerformClick();
            });
        }

        /// <summary>Pumps the UI thread until the condition holds (at most 20 s).</summary>
        private static bool PumpUntil(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Alternates DoEvents and a 20 ms sleep until the condition holds or 20 seconds pass.
            while (!condition() && watch.Elapsed.TotalSeconds < 20)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            // Checked once more, so the result reflects the state at the end of the wait.
            return condition();
        }

        /// <summary>
        /// Drops from the program's local courseware cache (Courseware.xml, CoursewareImage) the ids above this one: the
        /// service has not given them yet, so they are left from runs against another freshly seeded service, and the
        /// upload would stop on them (an existing page file or index entry).
        /// </summary>
        private static void ForgetCachedCoursewareAfter(int id)
        {
            string pages = Path.Combine(Application.StartupPath, "CoursewareImage");
            // Page files are named with the id before the first underscore; with id 40, 41_1.png
            // is deleted while 40_1.png and names without a numeric prefix are kept.
            foreach (string page in Directory.Exists(pages) ? Directory.GetFiles(pages) : new string[0])
            {
                int pageId;
                if (int.TryParse(Path.GetFileName(page).Split('_')[0], out pageId) && pageId > id)
                {
                    File.Delete(page);
                }
            }
            string index = Path.Combine(Application.StartupPath, "Courseware.xml");
            if (File.Exists(index))
            {
                XDocument document = XDocument.Load(index);
                // The (int) cast reads each entry's Id element; index entries above the id are
                // removed before saving.
                document.Root.Elements("Courseware").Where(e => (int)e.Element("Id") > id).Remove();
                document.Save(index);
            }
        }

        /// <summary>A one-sheet .xlsx roster with these headings and one student.</summary>
        private string NewRoster(params string[] headings)
        {
            // Kept in a field so the test can look for this phone number in the page and in the
            // service.
            _rosterTel = NewTel();
            string file = Path.Combine(Path.GetTempPath(), "lanrilor-" + Guid.NewGuid().ToString("N") + ".xlsx");
            XSSFWorkbook workbook = new XSSFWorkbook();
            NPOI.SS.UserModel.ISheet sheet = workbook.CreateSheet("学生");
            // Values are in the fixed order phone, name, sex; at most three headings can be
            // passed, or values[i] throws.
            string[] values = { _rosterTel, "导入学生", "女" };
            NPOI.SS.UserModel.IRow heading = sheet.CreateRow(0);
            NPOI.SS.UserModel.IRow student = sheet.CreateRow(1);
            for (int i = 0; i < headings.Length; i++)
            {
                heading.CreateCell(i).SetCellValue(headings[i]);
                student.CreateCell(i).SetCellValue(values[i]);
            }
            using (FileStream stream = File.Create(file))
            {
                // The workbook is written and the stream closed before the path is recorded and
                // returned.
                workbook.Write(stream);
            }
            _files.Add(file);
            return file;
        }

        /// <summary>A one-slide (landscape) .pptx, made by LibreOffice from a picture.</summary>
        private string NewSlides()
        {
            string picture = NewImage(Color.Blue);
            string dir = Path.GetDirectoryName(picture);
            // soffice runs headless and writes a .pptx with the picture's base name into the
            // picture's own folder.
            using (Process process = Process.Start(new ProcessStartInfo("soffice",
                "--headless --convert-to pptx:\"Impress MS PowerPoint 2007 XML\" --outdir \"" + dir + "\" \"" + picture + "\"") { UseShellExecute = false }))
            {
                // Waits at most 120000 ms, two minutes, for the conversion.
                Assert.True(process.WaitForExit(120000), "soffice did not finish");
            }
            // The expected output is the picture's path with .pptx, and it must exist.
            string slides = Path.ChangeExtension(picture, ".pptx");
            Assert.True(File.Exists(slides), "soffice made no .pptx");
            _files.Add(slides);
            return slides;
        }

        private string NewImage(Color color)
        {
            // A 64 by 48 image of one colour, so any pixel, such as (1, 1), shows which file it
            // is.
            string file = ShellUi.NewPng(color, 64, 48);
            _files.Add(file);
            return file;
        }

        /// <summary>The institute hands in a new homework of group 300 (张华, 李明) for the seeded teacher; gives its name.</summary>
        private string HandInHomework()
        {
            MyWebService ws = new MyWebService();
            Program.ApplySettings();
            int instituteId = ws.Login(0, "institute", "123456").User.UserId;
            int teacherId = ws.Login(0, "teacher", "123456").User.UserId;
            UploadTempFile upload = ws.GetUploadFileId(0).UploadTempFile;
            // The upload folder name is the upload's creation date as yyyy-MM-dd, a space, then
            // its upload id.
            string folder = upload.CreateTime.ToString("yyyy-MM-dd") + " " + upload.UploadTempFileId;
            foreach (WebReference.User student in ws.GetStudentListByGroupId(0, 300).UserList)
            {
                // Each student of group 300 gets a green image named after them, the same names
                // the download later produces.
                Assert.True(ws.UploadFile(0, folder, student.Name + ".png", File.ReadAllBytes(NewImage(Color.Green))).IsSuccess);
            }
            string name = "作业" + Guid.NewGuid().ToString("N").Substring(0, 6);
            // Hands in the uploaded folder as a new image homework of group 300 for the seeded
            // teacher; failure shows the service's prompt.
            Result handedIn = ws.CompleteUploadHomework(0, 300, teacherId, 2, HomeworkType.Image, folder, name);
            Assert.True(handedIn.IsSuccess, handedIn.ErrorPrompt);
            return name;
        }
    }
}
