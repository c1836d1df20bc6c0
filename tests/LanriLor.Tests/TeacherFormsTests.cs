/*
 * Logs the seeded teacher in and drives the forms reachable from the teacher's course list,
 * profile page and timetable. Modal dialogs are answered through ShellModalDriver, and the tests
 * check both the page state and, where something is saved, what the web service then returns.
 * NewCourseRow creates a course on the service and refreshes the list, so each edit test has its
 * own row, with names made unique by DateTime.Now.Ticks. Clicks come either from private handlers
 * called by name or from Control's protected OnClick and OnMouseDown, so that the handlers wired
 * to the control run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LanriLor.UI.Common;
using LanriLor.UI.Teacher;
using LanriLor.Utility;
using LanriLor.WebReference;
using Xunit;
using CourseControl = LanriLor.Utility.UtilCourseList.CourseControl;

namespace LanriLor.Tests
{
    /// <summary>
    /// The teacher's forms opened from their pages: new course (FrmMain/FrmCourse), course edit and courseware (FrmCourse),
    /// personal tag (profile page), lesson students (timetable). Needs the stand-in web service (stubs/start.sh).
    /// </summary>
    public class TeacherFormsTests
    {
        /// <summary>Logs the seeded teacher in and opens the main window (shown, so embedded pages load).</summary>
        private static FrmMain OpenTeacherMain()
        {
            FrmMain main = ShellUi.OpenMain<FrmMain>("teacher");
            Assert.True(PubUtility.IS_TEACHER);
            return main;
        }

        private static T Page<T>(FrmMain main) where T : Form
        {
            // Returns null when no page of that type is shown; the cancel test relies on that
            // after leaving the add page.
            return ShellUi.Page<T>(main);
        }

        /// <summary>Raises a control's Click the way a mouse click does (through its event wiring).</summary>
        private static void RaiseClick(Control control)
        {
            // OnClick is protected and raises the Click event, so every handler subscribed to the
            // control runs, not just one chosen by name.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>A course of the teacher made through the service, shown on the refreshed course list.</summary>
        private static CourseControl NewCourseRow(FrmMain main, string name)
        {
            MyWebService ms = new MyWebService();
            // A temporary course is reserved first to obtain an id, which AddTeacherCourse then
            // fills in. GradeId 22 is the grade the edit test expects to stay unchanged.
            int id = ms.AddTempTeacherCourse(0, PubUtility.USER.UserId).Id;
            Result result = ms.AddTeacherCourse(0, new TeacherCourse { TeacherCourseId = id, Name = name, Content = "简介", GradeId = 22, CourseId = 2 },
                new StudentRegisterInfo[0], new Courseware[0]);
            Assert.True(result.IsSuccess, result.ErrorPrompt);
            main.btnAllCourse_Click(null, null);
            // Clicked twice, as in the buy-button test, so the course list is fetched again and
            // shows the new course.
            main.btnAllCourse_Click(null, null);
            // Matches only visible rows, by the course title.
            return ShellUi.Field<List<CourseControl>>(Page<FrmCourse>(main), "_courseControlList").Single(c => c.Course.Visible && c.CourseTitle.Text == name);
        }

        [Fact]
        public void CourseAdd_RefusesAnUnnamedCourseAndCancelGoesBackToTheCourseList()
        {
            ShellUi.RunSta(() =>
            {
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    FrmMain main = OpenTeacherMain();
                    main.btnAllCourse_Click(null, null);
                    FrmCourse page = Page<FrmCourse>(main);
                    ShellUi.Invoke(page, "lbAddCourse_Click");
                    FrmCourseAdd add = Page<FrmCourseAdd>(main);
                    // The first save has no name and gets the name prompt.
                    ShellUi.Invoke(add, "btnSave_Click");
                    // a named course still needs a student
                    ShellUi.Field<TextBox>(add, "tbName").Text = "课程";
                    ShellUi.Field<TextBox>(add, "tbContent").Text = "简介";
                    ShellUi.Invoke(add, "btnSave_Click");
                    Assert.Equal(new[] { "请输入课程名称！", "请输入上课的学生" }, driver.MessageBoxTexts.ToArray());
                    // Both refused saves leave the add page in place.
                    Assert.Same(add, Page<FrmCourseAdd>(main));

                    ShellUi.Invoke(add, "btnCancel_Click");
                    // Cancel removes the add page and brings back the very same course list page.
                    Assert.Null(Page<FrmCourseAdd>(main));
                    Assert.Same(page, Page<FrmCourse>(main));
                    main.Dispose();
                }
            });
        }

        [Fact]
        public void CourseEdit_SavesTheEditedCourseAndRenamesItsRow()
        {
            ShellUi.RunSta(() =>
            {
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    FrmMain main = OpenTeacherMain();
                    CourseControl row = NewCourseRow(main, "待编辑" + DateTime.Now.Ticks);
                    string newName = "已编辑" + DateTime.Now.Ticks;
                    string grade = null;
                    driver.On<FrmCourseEdit>(f =>
                    {
                        // The grade is read before anything is edited, which shows that the dialog
                        // loaded the course's saved grade.
                        grade = ShellUi.Field<ComboBox>(f, "cbGrade").Text;
                        ShellUi.Field<TextBox>(f, "tbName").Text = newName;
                        ShellUi.Field<CheckBox>(f, "chkIsOpen").Checked = false;
                        ShellUi.Invoke(f, "btnYes_Click");
                    });
                    // For a course that is not a website course, the edit button opens
                    // FrmCourseEdit.
                    RaiseClick(row.CourseEdit);

                    Assert.Empty(driver.MessageBoxTexts);
                    Assert.Equal("初二", grade);
                    // The row's title is renamed in place, with no new row built.
                    Assert.Equal(newName, row.CourseTitle.Text);
                    TeacherCourse saved = new MyWebService().GetTeacherCourseById(0, ((Model.TeacherCourse)row.EnterClassroom.Tag).TeacherCourseId).TeacherCourse;
                    Assert.Equal(newName, saved.Name);
                    Assert.False(saved.IsOpen);
                    Assert.Equal(22, saved.GradeId);
                    main.Dispose();
                }
            });
        }

        [Fact]
        public void CourseWare_ForAWebsiteCourseSavesTheEditedCoursewareList()
        {
            ShellUi.RunSta(() =>
            {
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    FrmMain main = OpenTeacherMain();
                    CourseControl row = NewCourseRow(main, "互动" + DateTime.Now.Ticks);
                    // a website course (FrmMain lists own courses only, so the row is marked as one)
                    Model.TeacherCourse course = (Model.TeacherCourse)row.EnterClassroom.Tag;
                    // The flag is set on the row's Tag model itself, so the same edit button now
                    // opens the courseware dialog. Ticks modulo 100000 plus 1 keeps the site id
                    // between 1 and 100000, never 0.
                    course.IsWebSite = true;
                    course.WebSitId = (int)(DateTime.Now.Ticks % 100000) + 1;
                    int shown = 0;
                    driver.On<FrmCourseWare>(f =>
                    {
                        shown++;
                        // nothing uploaded yet: an empty list is saved
                        ShellUi.Invoke(f, "btnYes_Click");
                    });
                    RaiseClick(row.CourseEdit);
                    // One click opens exactly one courseware dialog.
                    Assert.Equal(1, shown);
                    Assert.Equal(new[] { "课件保存成功！" }, driver.MessageBoxTexts.ToArray());
                    main.Dispose();
                }
            });
        }

        [Fact]
        public void PersonalLabel_RefusesAnEmptyTagAndAddsTheEnteredOne()
        {
            ShellUi.RunSta(() =>
            {
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    FrmMain main = OpenTeacherMain();
                    UI.Teacher.FrmBaseData page = Page<UI.Teacher.FrmBaseData>(main);
                    // The tag controls are counted through the ControlList of the page's
                    // _personalLabel object.
                    IList tags = ShellUi.Field<IList>(ShellUi.Field<object>(page, "_personalLabel"), "ControlList");
                    int before = tags.Count;
                    driver.On<FrmPersonalLabel>(f =>
                    {
                        ShellUi.Invoke(f, "btnYes_Click");
                        ShellUi.Field<TextBox>(f, "tbLabel").Text = "  善于启发  ";
                        // The first save with an empty box is refused; the second adds the text
                        // with its surrounding spaces trimmed.
                        ShellUi.Invoke(f, "btnYes_Click");
                    });
                    ShellUi.Invoke(page, "btnPersonalLabel_Click");
                    Assert.Equal(new[] { "个人标签不能为空" }, driver.MessageBoxTexts.ToArray());
                    Assert.Equal(before + 1, tags.Count);
                    Assert.Equal("善于启发", ShellUi.Field<Label>(tags[tags.Count - 1], "Label").Text);

                    // cancel adds nothing
                    driver.On<FrmPersonalLabel>(f => ShellUi.Invoke(f, "btnNo_Click"));
                    ShellUi.Invoke(page, "btnPersonalLabel_Click");
                    Assert.Equal(before + 1, tags.Count);
                    main.Dispose();
                }
            });
        }

        [Fact]
        public void StudentLessons_ChosenStudentsBecomeTheLessonsStudents()
        {
            ShellUi.RunSta(() =>
            {
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    FrmMain main = OpenTeacherMain();
                    ShellUi.Invoke(main, "btnLessonsEdit_Click");
                    FrmLessonsEdit page = Page<FrmLessonsEdit>(main);
                    // a lesson not yet over, of a course with more than one student
                    Button slot = null;
                    // Only buttons whose TimeSlotControl tag names that same button as its
                    // TimeSlot count, and the lesson must not be stopped.
                    foreach (Button button in AllControls(page).OfType<Button>().Where(b => b.Tag != null && b.Tag.GetType().Name == "TimeSlotControl"))
                    {
                        if (ShellUi.Field<Button>(button.Tag, "TimeSlot") == button && !ShellUi.Field<bool>(button.Tag, "IsStop"))
                        {
                            slot = button;
                            break;
                        }
                    }
                    // The seed must contain such a lesson for the test to run at all.
                    Assert.NotNull(slot);
                    // The slot's earlier student choice is kept so the ticks shown when the dialog
                    // opens can be checked against it.
                    bool wasAll = ShellUi.Field<bool>(slot.Tag, "IsAllStudent");
                    List<int> wasChosen = ShellUi.Field<List<int>>(slot.Tag, "StudentIdList");
                    string[] names = null;
                    bool[] checkedBefore = null;
                    driver.On<FrmStudentLessons>(f =>
                    {
                        CheckedListBox list = ShellUi.Field<CheckedListBox>(f, "clbStudent");
                        names = list.Items.Cast<object>().Select(i => i.ToString()).ToArray();
                        // The ticked states are copied before the loop below clears them.
                        checkedBefore = Enumerable.Range(0, list.Items.Count).Select(list.GetItemChecked).ToArray();
                        // none chosen is refused, then only the first student
                        for (int i = 0; i < list.Items.Count; i++)
                        {
                            list.SetItemChecked(i, false);
                        }
                        ShellUi.Invoke(f, "btnYes_Click");
                        list.SetItemChecked(0, true);
                        ShellUi.Invoke(f, "btnYes_Click");
                    });
                    // A right mouse-down on the slot opens the students dialog; the position (5,
                    // 5) lies inside the button.
                    typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(slot, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });

                    Assert.Equal(new[] { "请选择上课的学生！" }, driver.MessageBoxTexts.ToArray());
                    Assert.True(names.Length > 1, "the lesson's course has one student");
                    Assert.Contains("李明", names);
                    // the lesson's students were ticked when the dialog opened
                    Assert.Equal(wasAll ? names.Length : wasChosen.Count, checkedBefore.Count(c => c));
                    // Saving a single student turns the slot from all students into an explicit
                    // list of one id.
                    Assert.False(ShellUi.Field<bool>(slot.Tag, "IsAllStudent"));
                    Assert.Single(ShellUi.Field<List<int>>(slot.Tag, "StudentIdList"));
                    main.Dispose();
                }
            });
        }

        /// <summary>
        /// Walks the control tree depth first, yielding each control before its children.
        /// </summary>
        private static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in AllControls(child))
                {
                    yield return grandChild;
                }
            }
        }
    }
}
