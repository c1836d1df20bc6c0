using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LanriLor.UI.TrainingInstitute;
using LanriLor.Utility;
using LanriLor.WebReference;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LanriLor.Tests
{
    /// <summary>
    /// The training institute's jobs not covered by InstituteTests: deleting a group and submitting homework (files,
    /// student names, upload; the delete button; the 拍照/录视频 button). Needs the stand-in web service (stubs/start.sh).
    /// </summary>
    public class InstituteJobsTests
    {
        private static FrmMain OpenInstituteMain()
        {
            return ShellUi.OpenMain<FrmMain>("institute");
        }

        private static T Page<T>(FrmMain main) where T : Form
        {
            // Single() fails the test if the panel holds no page of that type, or more than one.
            return ShellUi.Field<Panel>(main, "plForm").Controls.OfType<T>().Single();
        }

        private static void Select(ListBox list, string text)
        {
            // A text that is not in the list gives IndexOf -1, which clears the selection rather
            // than throwing.
            list.SelectedIndex = list.Items.Cast<object>().Select(i => i.ToString()).ToList().IndexOf(text);
        }

        /// <summary>Clicks a button through its Click event (as the user's click does), also when the page is not shown.</summary>
        private static void RaiseClick(Button button)
        {
            // OnClick is protected, so it is reached through reflection. It raises Click directly,
            // without PerformClick's check that the button can be selected.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { EventArgs.Empty });
        }

        /// <summary>添加作业 with the file chosen in the open dialog.</summary>
        private static void AddHomework(ShellModalDriver driver, FrmSubmitHomework page, string filePath)
        {
            // The file answer is registered first because the open dialog appears inside
            // btnOpen_Click and would otherwise block.
            JobsUi.PickFile(driver, filePath);
            ShellUi.Invoke(page, "btnOpen_Click");
        }

        private static string NewFile(string name)
        {
            // A fresh folder per call lets the same file name be used again. The name is kept
            // because the page names a new row after the file (the delete test sees "b" for
            // b.jpg). The four bytes are only file content.
            string path = Path.Combine(Path.GetTempPath(), "sjobs-" + DateTime.Now.Ticks, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 });
            return path;
        }

        [Fact]
        public void ManageGroup_DeletedGroupLeavesTheListAndTheService()
        {
            ShellUi.RunSta(() =>
            {
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    FrmMain main = OpenInstituteMain();
                    string name = "删除组" + DateTime.Now.Ticks;
                    MyWebService service = new MyWebService();
                    // The group is made directly through the service, so this test depends only on
                    // the delete path. Student id 2 is a seeded student.
                    Assert.True(service.AddTrainingGroupStudent(0, PubUtility.USER.UserId, name, new[] { 2 }).IsSuccess);
                    ShellUi.Invoke(main, "btnManageGroup_Click");
                    FrmManageGroup manage = Page<FrmManageGroup>(main);
                    ListBox groups = ShellUi.Field<ListBox>(manage, "lbGroup");
                    Select(groups, name);

                    // No keeps the group; Yes deletes it
                    JobsUi.AnswerMessageBox(driver, "No");
                    ShellUi.Invoke(manage, "btnDelete_Click");
                    // After "No" the group must still be listed.
                    Assert.Contains(name, groups.Items.Cast<object>().Select(i => i.ToString()));
                    JobsUi.AnswerMessageBox(driver, "Yes");
                    ShellUi.Invoke(manage, "btnDelete_Click");
                    Assert.DoesNotContain(name, groups.Items.Cast<object>().Select(i => i.ToString()));
                    // The deletion must also reach the service, not only the list box.
                    Assert.DoesNotContain(service.GetTrainingGroupByInstituteId(0, PubUtility.USER.UserId).TrainingGroupList, g => g.Name == name);
                    // Apart from the two answered confirmations, no message box may appear.
                    Assert.Empty(driver.MessageBoxTexts);
                    main.Dispose();
                }
            });
        }

        [Fact]
        public void SubmitHomework_UploadsEachStudentsFileUnderItsNameAndRefusesRepeatedNames()
        {
            ShellUi.RunSta(() =>
            {
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    FrmMain main = OpenInstituteMain();
                    ShellUi.Invoke(main, "btnSubmitHomework_Click");
                    FrmSubmitHomework page = Page<FrmSubmitHomework>(main);
                    ListBox students = ShellUi.Field<ListBox>(page, "lbStudent");
                    Select(ShellUi.Field<ListBox>(page, "lbGroup"), "周末数学组");
                    // The seeded group's members, in the order the page lists them.
                    Assert.Equal(new[] { "李明", "张华" }, students.Items.Cast<object>().Select(i => i.ToString()).ToArray());
                    Select(ShellUi.Field<ListBox>(page, "lbCourse"), "数学");
                    Select(ShellUi.Field<ListBox>(page, "lbTeacher"), "王老师");
                    string homeworkName = "作业" + DateTime.Now.Ticks;
                    ShellUi.Field<TextBox>(page, "tbHomeworkName").Text = homeworkName;
                    AddHomework(driver, page, NewFile("a.jpg"));
                    AddHomework(driver, page, NewFile("b.png"));

                    // 设置姓名: both rows 李明 first, then the second one 张华
                    BindingSource rows = ShellUi.Field<BindingSource>(page, "bsUpload");
                    // Both rows get 李明, so the first btnYes must be refused for the repeated name.
                    Select(students, "李明");
                    rows.Position = 0;
                    ShellUi.Invoke(page, "btnStudent_Click");
                    rows.Position = 1;
                    ShellUi.Invoke(page, "btnStudent_Click");
                    ShellUi.Invoke(page, "btnYes_Click");
                    // Position is still 1 here, so only the second row is renamed to 张华 before the
                    // second submit.
                    Select(students, "张华");
                    ShellUi.Invoke(page, "btnStudent_Click");
                    // the rows added as pictures stay pictures when the selector is switched to video
                    ShellUi.Field<ListBox>(page, "lbHomeworkType").SelectedIndex = 1;
                    ShellUi.Invoke(page, "btnYes_Click");
                    // The first submit was refused and the second one succeeded, in that order.
                    Assert.Equal(new[] { "学生姓名不能重复！", "作业提交成功！" }, driver.MessageBoxTexts.ToArray());
                    // A successful submit empties the row list, and the row buttons are disabled
                    // because nothing is left to act on.
                    Assert.Empty(ShellUi.Field<BindingList<Model.Homework>>(page, "_homeworkList"));
                    Assert.False(ShellUi.Field<Button>(page, "btnDelete").Enabled);
                    Assert.False(ShellUi.Field<Button>(page, "btnStudent").Enabled);

                    MyWebService service = new MyWebService();
                    // The homework is found by its unique name. The course chosen as 数学 is
                    // expected to be stored as course id 2.
                    Homework homework = service.GetHomeworkListByInstituteId(0, PubUtility.USER.UserId).HomeworkList.Single(h => h.Name == homeworkName);
                    Assert.Equal(2, homework.CourseId);
                    StudentHomework[] submitted = service.GetStudentHomeworkListByHomeworkId(0, homework.HomeworkId).StudentHomeworkList;
                    // The service stores each file under the student's name with the source file's
                    // extension: a.jpg becomes …李明.jpg.
                    Assert.EndsWith("李明.jpg", submitted.Single(s => s.StudentName == "李明").SubmitFilePath);
                    Assert.EndsWith("张华.png", submitted.Single(s => s.StudentName == "张华").SubmitFilePath);
                    string state = Path.Combine(Environment.GetEnvironmentVariable("LANRILOR_DATA") ?? Path.Combine(Path.GetTempPath(), "lanrilor-data"), "state.json");
                    // HomeworkRow keeps the type as its enum name, so it is parsed back with
                    // Enum.Parse.
                    string storedType = (string)JObject.Parse(File.ReadAllText(state))["Homeworks"].Single(h => (int)h["HomeworkId"] == homework.HomeworkId)["HomeworkType"];
                    // Picture, although the selector was on video at submit time: rows keep the
                    // type they were added with.
                    Assert.Equal(HomeworkType.Picture, (HomeworkType)Enum.Parse(typeof(HomeworkType), storedType));
                    main.Dispose();
                }
            });
        }

        [Fact]
        public void SubmitHomework_DeleteRemovesTheChosenRowAndTheTypeButtonOpensCameraOrRecorder()
        {
            ShellUi.RunSta(() =>
            {
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    FrmMain main = OpenInstituteMain();
                    ShellUi.Invoke(main, "btnSubmitHomework_Click");
                    FrmSubmitHomework page = Page<FrmSubmitHomework>(main);
                    // the grid's columns as the constructor sets them, kept once the grid is shown
                    DataGridView grid = ShellUi.Field<DataGridView>(page, "dgUpload");
                    // The handle exists because the page is shown inside the main window, so the
                    // checks below apply to the live grid.
                    Assert.True(grid.IsHandleCreated);
                    Assert.Equal(new[] { "学生姓名", "作业路径" }, grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.HeaderText).ToArray());
                    Assert.True(grid.Columns["FilePath"].ReadOnly);
                    AddHomework(driver, page, NewFile("a.jpg"));
                    AddHomework(driver, page, NewFile("b.jpg"));
                    BindingList<Model.Homework> list = ShellUi.Field<BindingList<Model.Homework>>(page, "_homeworkList");
                    Button delete = ShellUi.Field<Button>(page, "btnDelete");
                    ShellUi.Field<BindingSource>(page, "bsUpload").Position = 0;
                    RaiseClick(delete);
                    // Deleting at position 0 removes the row for a.jpg and leaves b.
                    Assert.Equal(new[] { "b" }, list.Select(h => h.StudentName).ToArray());
                    // The second delete removes the last row, and the button is then disabled.
                    RaiseClick(delete);
                    Assert.Empty(list);
                    Assert.False(delete.Enabled);

                    // 图片 → 拍照 opens the camera window; a photo is saved in its folder
                    Button operate = ShellUi.Field<Button>(page, "btnOperator");
                    string folder = null;
                    string[] before = null;
                    Assert.Equal("拍照", operate.Text);
                    driver.On<GallaVex.Photograph>(f =>
                    {
                        // This is a Windows Forms timer, so Tick runs on the camera window's UI
                        // thread. It polls every 100 ms until the preview picture has an image,
                        // and only then takes a photo.
                        Timer wait = new Timer { Interval = 100 };
                        wait.Tick += (s, e) =>
                        {
                            if (ShellUi.Field<PictureBox>(f, "pbPhotograph").BackgroundImage == null)
                            {
                                return;
                            }
                            wait.Stop();
                            folder = ShellUi.Field<Label>(f, "lbPathText").Text;
                            // The folder's files are listed before the shot so that the new photo
                            // can be found by difference.
                            before = Directory.GetFiles(folder);
                            ShellUi.Invoke(f, "btnPhotograph_Click");
                            f.Close();
                        };
                        wait.Start();
                    });
                    RaiseClick(operate);
                    // folder and before are set inside the handler, so this line relies on the
                    // camera window having closed before RaiseClick returned.
                    string[] photos = Directory.GetFiles(folder).Except(before).ToArray();
                    Assert.Single(photos);
                    Assert.EndsWith(".jpeg", photos[0]);
                    // The photo is removed so that test files do not pile up in the camera's
                    // folder.
                    File.Delete(photos[0]);
                    // The only message box is the success message for the photo.
                    Assert.Equal(new[] { "拍照成功" }, driver.MessageBoxTexts.ToArray());

                    // 视频 → 录视频 opens the video recorder
                    ShellUi.Field<ListBox>(page, "lbHomeworkType").SelectedIndex = 1;
                    // Index 1 switches the button's text, and its action, to the recorder.
                    Assert.Equal("录视频", operate.Text);
                    bool recorder = false;
                    // The recorder is closed as soon as it opens; the test only checks that it
                    // appeared.
                    driver.On<GallaVex.Videotape>(f => { recorder = true; f.Close(); });
                    RaiseClick(operate);
                    Assert.True(recorder);
                    main.Dispose();
                }
            });
        }
    }
}
