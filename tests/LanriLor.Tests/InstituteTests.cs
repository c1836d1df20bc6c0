using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using LanriLor.UI.TrainingInstitute;
using LanriLor.Utility;
using LanriLor.WebReference;
using Xunit;

namespace LanriLor.Tests
{
    /// <summary>
    /// The training institute's pages opened from its main window: students, groups (add and edit round trips
    /// through the main window's callbacks) and homework results. Needs the stand-in web service (stubs/start.sh).
    /// </summary>
    public class InstituteTests
    {
        /// <summary>Logs the seeded institute in and opens its main window (shown, so embedded pages load).</summary>
        private static FrmMain OpenInstituteMain()
        {
            FrmMain main = ShellUi.OpenMain<FrmMain>("institute");
            // Logging in as "institute" must set the institute flag, or the pages below would not
            // apply.
            Assert.True(PubUtility.IS_TRAININGINSTITUTE);
            return main;
        }

        private static T Page<T>(FrmMain main) where T : Form
        {
            return ShellUi.Page<T>(main);
        }

        private static string[] GridColumn(DataGridView grid, string column)
        {
            // Convert.ToString turns a null cell into an empty string, so the columns compare as
            // plain strings.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[column].Value)).ToArray();
        }

        private static void Check(CheckedListBox list, string name, bool isChecked)
        {
            // A name that is not listed gives index -1, and SetItemChecked then throws, failing
            // the test at once.
            list.SetItemChecked(list.Items.Cast<object>().Select(i => i.ToString()).ToList().IndexOf(name), isChecked);
        }

        [Fact]
        public void ManageGroup_AddedAndEditedGroupsComeBackToTheGroupPageAndAreSaved()
        {
            ShellUi.RunSta(() =>
            {
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    FrmMain main = OpenInstituteMain();
                    ShellUi.Invoke(main, "btnManageGroup_Click");
                    FrmManageGroup manage = Page<FrmManageGroup>(main);
                    ListBox groups = ShellUi.Field<ListBox>(manage, "lbGroup");
                    DataGridView members = ShellUi.Field<DataGridView>(manage, "dgStudent");
                    groups.SelectedIndex = groups.Items.Cast<object>().Select(i => i.ToString()).ToList().IndexOf("周末数学组");
                    // The seeded group's members, checked before anything is changed.
                    Assert.Equal(new[] { "李明", "张华" }, GridColumn(members, "Name"));

                    // add: the add page replaces the group page, which comes back with the new group chosen
                    string name = "新组" + DateTime.Now.Ticks;
                    ShellUi.Invoke(manage, "btnAdd_Click");
                    FrmGroupAdd add = Page<FrmGroupAdd>(main);
                    // The group page is removed from the panel while the add page is shown.
                    // Assert.Same below proves that the same instance is put back, not a new one.
                    Assert.Null(manage.Parent);
                    CheckedListBox students = ShellUi.Field<CheckedListBox>(add, "clbStudent");
                    Assert.Contains("张华", students.Items.Cast<object>().Select(i => i.ToString()));
                    ShellUi.Field<TextBox>(add, "tbName").Text = name;
                    Check(students, "李明", true);
                    ShellUi.Invoke(add, "btnYes_Click");
                    Assert.Same(manage, Page<FrmManageGroup>(main));
                    // On return the new group is selected, and the member grid shows only the
                    // student checked on the add page.
                    Assert.Equal(name, groups.SelectedItem.ToString());
                    Assert.Equal(new[] { "李明" }, GridColumn(members, "Name"));

                    // edit: renamed, one more student
                    ShellUi.Invoke(manage, "btnEdit_Click");
                    FrmGroupEdit edit = Page<FrmGroupEdit>(main);
                    CheckedListBox editStudents = ShellUi.Field<CheckedListBox>(edit, "clbStudent");
                    // The edit page opens with the group's current members already checked.
                    Assert.Equal(new[] { "李明" }, editStudents.CheckedItems.Cast<object>().Select(i => i.ToString()).ToArray());
                    ShellUi.Field<TextBox>(edit, "tbName").Text = name + "乙";
                    Check(editStudents, "张华", true);
                    ShellUi.Invoke(edit, "btnYes_Click");
                    Assert.Same(manage, Page<FrmManageGroup>(main));
                    Assert.Equal(name + "乙", groups.SelectedItem.ToString());
                    Assert.Equal(new[] { "李明", "张华" }, GridColumn(members, "Name"));
                    Assert.Empty(driver.MessageBoxTexts);

                    TrainingGroup saved = new MyWebService().GetTrainingGroupByInstituteId(0, PubUtility.USER.UserId).TrainingGroupList.Single(g => g.Name == name + "乙");
                    // Both checked students (ids 2 and 3) are saved, in any order.
                    Assert.Equal(new[] { 2, 3 }, saved.StudentIdList.OrderBy(id => id).ToArray());
                    main.Dispose();
                }
            });
        }

        [Fact]
        public void GroupAdd_RefusesAGroupWithoutStudentsAndCancelKeepsTheGroupPage()
        {
            ShellUi.RunSta(() =>
            {
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    FrmMain main = OpenInstituteMain();
                    ShellUi.Invoke(main, "btnManageGroup_Click");
                    FrmManageGroup manage = Page<FrmManageGroup>(main);
                    int count = ShellUi.Field<ListBox>(manage, "lbGroup").Items.Count;
                    ShellUi.Invoke(manage, "btnAdd_Click");
                    FrmGroupAdd add = Page<FrmGroupAdd>(main);
                    // The first Yes has no name and the second has a name but no student, giving
                    // the two messages in that order.
                    ShellUi.Invoke(add, "btnYes_Click");
                    ShellUi.Field<TextBox>(add, "tbName").Text = "空组";
                    ShellUi.Invoke(add, "btnYes_Click");
                    Assert.Equal(new[] { "请输入组名！", "请选择组别的学生！" }, driver.MessageBoxTexts.ToArray());
                    ShellUi.Invoke(add, "btnCancel_Click");
                    Assert.Same(manage, Page<FrmManageGroup>(main));
                    // Cancel and the refused attempts leave the group count unchanged.
                    Assert.Equal(count, ShellUi.Field<ListBox>(manage, "lbGroup").Items.Count);
                    main.Dispose();
                }
            });
        }

        [Fact]
        public void ManageStudent_SavesANewStudentAndRefusesAnIncompletePhoneNumber()
        {
            ShellUi.RunSta(() =>
            {
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    FrmMain main = OpenInstituteMain();
                    ShellUi.Invoke(main, "btnManageStudent_Click");
                    FrmManageStudent page = Page<FrmManageStudent>(main);
                    DataGridView grid = ShellUi.Field<DataGridView>(page, "dgStudent");
                    Assert.Contains("李明", GridColumn(grid, "Name"));
                    // registered students come with their phone number and sex
                    int seeded = Array.IndexOf(GridColumn(grid, "Name"), "李明");
                    // Phone and sex come from the seeded registration, read from the same row
                    // index.
                    Assert.Equal(new[] { "13800000002", "男" }, new[] { GridColumn(grid, "Tel")[seeded], GridColumn(grid, "Sex")[seeded] });

                    string name = "新生" + DateTime.Now.Ticks % 10000;
                    ShellUi.Invoke(page, "btnAdd_Click");
                    // btnAdd appends a new empty row at the end of the grid.
                    DataGridViewRow row = grid.Rows[grid.Rows.Count - 1];
                    // Seven digits are refused as an incomplete phone number.
                    row.Cells["Tel"].Value = "1390000";
                    row.Cells["Name"].Value = name;
                    ShellUi.Invoke(page, "btnSave_Click");
                    Assert.Equal(new[] { "请输入完整的手机号！" }, driver.MessageBoxTexts.ToArray());

                    // "137" plus eight zero-padded digits makes 11 digits; for example, ticks
                    // ending 00001234 give 13700001234.
                    row.Cells["Tel"].Value = "137" + (DateTime.Now.Ticks % 100000000).ToString("D8");
                    ShellUi.Invoke(page, "btnSave_Click");
                    Assert.Equal("保存成功！", driver.MessageBoxTexts.Last());
                    // reloaded from the service: the new student is registered
                    BindingList<StudentRegisterInfo> list = ShellUi.Field<BindingList<StudentRegisterInfo>>(page, "_studentList");
                    // A non-zero StudentId shows that the list was reloaded with the id the
                    // service assigned.
                    Assert.NotEqual(0, list.Single(s => s.Name == name).StudentId);
                    Assert.Contains(new MyWebService().GetStudentListByInstituteId(0, PubUtility.USER.UserId).UserList, u => u.Name == name);
                    main.Dispose();
                }
            });
        }

        [Fact]
        public void HomeworkResult_ShowsWhichStudentsHomeworkIsCorrected()
        {
            ShellUi.RunSta(() =>
            {
                // This test calls the service before any window is opened, so settings are applied
                // first.
                Program.ApplySettings();
                // a homework of the seeded group for the seeded teacher, corrected for 李明 only
                MyWebService ms = new MyWebService();
                string homeworkName = "作业" + DateTime.Now.Ticks;
                string folder = Upload(ms, "李明.jpg", "张华.jpg");
                // The uploaded homework is then looked up in teacher 1's list by its unique name.
                Assert.True(ms.CompleteUploadHomework(0, 300, 1, 2, HomeworkType.Picture, folder, homeworkName).IsSuccess);
                int homeworkId = ms.GetHomeworkListByTeacherId(0, 1).HomeworkList.Single(h => h.Name == homeworkName).HomeworkId;
                // A correction is uploaded for 李明 only, so 张华 stays uncorrected.
                Assert.True(ms.CompleteCorrectHomework(0, homeworkId, HomeworkType.Picture, Upload(ms, "李明.jpg")).IsSuccess);

                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    FrmMain main = OpenInstituteMain();
                    ShellUi.Invoke(main, "btnHomeworkResult_Click");
                    FrmHomeworkResult page = Page<FrmHomeworkResult>(main);
                    DataGridView homework = ShellUi.Field<DataGridView>(page, "dgHomework");
                    int row = GridColumn(homework, "Name").ToList().IndexOf(homeworkName);
                    // the institute sees the counselling teacher, under the page's own header
                    Assert.Equal("王老师", GridColumn(homework, "CounselingName")[row]);
                    Assert.Equal("辅导老师", homework.Columns["CounselingName"].HeaderText);
                    // The homework row is selected through the binding source before btnResult
                    // reads it.
                    ShellUi.Field<BindingSource>(page, "bsHomework").Position = row;
                    ShellUi.Invoke(page, "btnResult_Click");
                    Assert.Empty(driver.MessageBoxTexts);
                    DataGridView result = ShellUi.Field<DataGridView>(page, "dgResult");
                    string[] students = GridColumn(result, "StudentName");
                    string[] corrections = GridColumn(result, "CorrectFilePath");
                    // Sorted, because the result grid's order is not fixed.
                    Assert.Equal(new[] { "张华", "李明" }, students.OrderBy(s => s).ToArray());
                    Assert.EndsWith(".jpg", corrections[Array.IndexOf(students, "李明")]);
                    // An uncorrected student shows 未批改 instead of a file path.
                    Assert.Equal("未批改", corrections[Array.IndexOf(students, "张华")]);
                    main.Dispose();
                }
            });
        }

        /// <summary>Uploads small files into a new upload folder, as the homework forms do; returns the folder.</summary>
        private static string Upload(MyWebService ms, params string[] fileNames)
        {
            UploadTempFile upload = ms.GetUploadFileId(0).UploadTempFile;
            // The key has the "yyyy-MM-dd id" form that Store.UploadFolder maps to a folder under
            // uploads/ on the service.
            string folder = upload.CreateTime.ToString("yyyy-MM-dd") + " " + upload.UploadTempFileId;
            foreach (string fileName in fileNames)
            {
                // Three bytes are enough content; only the file names matter to the homework
                // calls.
                Assert.True(ms.UploadFile(0, folder, fileName, new byte[] { 1, 2, 3 }).IsSuccess);
            }
            return folder;
        }
    }
}
