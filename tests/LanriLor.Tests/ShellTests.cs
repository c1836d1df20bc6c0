/*
 * Drives the program's start-up path and its shared dialogs end to end. Each test runs its body
 * through ShellUi.RunSta and opens the program's real forms. While ShowDialog blocks, a
 * ShellModalDriver answers the modal dialogs and collects the texts of the message boxes that
 * appear. Login tests call Program.ApplySettings before logging in, then Program.SetLoginUser, so
 * that PubUtility's user flags and USER describe the account before any main window is built. The
 * profile test changes a phone number on the service and puts the old one back in a finally block.
 * The camera and video tests run inside ShellUi.WithoutConfigFile and read back what ConfigUtility
 * wrote.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LanriLor.UI.Common;
using LanriLor.Utility;
using LanriLor.WebReference;
using Xunit;

namespace LanriLor.Tests
{
    /// <summary>
    /// The start (login, main windows with their profile page) and the shared dialogs, driven through the
    /// program's own code. Tests that log in need the stand-in web service on 127.0.0.1:8081 (stubs/start.sh).
    /// </summary>
    public class ShellTests
    {
        // ---- FrmWebRequest ----

        [Fact]
        public void WebRequest_GivesOkOrNoFromTheRequestRunOffTheUiThread()
        {
            ShellUi.RunSta(() =>
            {
                int uiThread = Thread.CurrentThread.ManagedThreadId;
                // requestThread starts equal to the UI thread, so if the request delegate never
                // ran, the NotEqual check below fails instead of passing by default.
                int requestThread = uiThread;
                FrmWebRequest frmOk = new FrmWebRequest();
                // The first delegate is the request, and its bool decides between OK and No; the
                // second is the cancel callback. This request records the thread it ran on.
                frmOk.SetEven(() => { requestThread = Thread.CurrentThread.ManagedThreadId; return true; }, () => { });
                // No driver is set up, so the dialog has to close on its own once the request
                // finishes; ShowDialog returns that outcome.
                Assert.Equal(DialogResult.OK, frmOk.ShowDialog());
                Assert.NotEqual(uiThread, requestThread);

                FrmWebRequest frmNo = new FrmWebRequest();
                frmNo.SetEven(() => false, () => { });
                Assert.Equal(DialogResult.No, frmNo.ShowDialog());

                // a request that throws is a failure too
                FrmWebRequest frmThrow = new FrmWebRequest();
                frmThrow.SetEven(() => { throw new InvalidOperationException("x"); }, () => { });
                Assert.Equal(DialogResult.No, frmThrow.ShowDialog());
            });
        }

        [Fact]
        public void WebRequest_CancelTellsTheCallerFirstThenStopsTheRequestAndGivesAbort()
        {
            ShellUi.RunSta(() =>
            {
                bool cancelled = false;
                bool cancelledBeforeStop = false;
                // started lets the driver wait until the request is really running before it
                // presses Cancel. Without it, the click could land before the worker starts and
                // the abort path would never be taken.
                ManualResetEvent started = new ManualResetEvent(false);
                ManualResetEvent stopped = new ManualResetEvent(false);
                FrmWebRequest frm = new FrmWebRequest();
                frm.SetEven(() =>
                {
                    try
                    {
                        started.Set();
                        // The 30-second sleep keeps the request busy while Cancel is pressed; the
                        // abort interrupts it long before the sleep ends.
                        Thread.Sleep(30000);
                        return true;
                    }
                    catch (ThreadAbortException)
                    {
                        // Captures whether the cancel callback had already run when the abort
                        // reached this thread. That is how the test proves the caller is told
                        // first and the request is stopped after.
                        cancelledBeforeStop = cancelled;
                        stopped.Set();
                        throw;
                    }
                }, () => cancelled = true);
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    driver.On<FrmWebRequest>(f =>
                    {
                        // Waits at most 5 seconds. If the request never starts, Cancel is still
                        // clicked, and the assertions after the dialog fail.
                        started.WaitOne(5000);
                        ShellUi.Click(f, "btnCancel");
                    });
                    Assert.Equal(DialogResult.Abort, frm.ShowDialog());
                }
                Assert.True(cancelled);
                // The abort arrives on the other thread and may land after ShowDialog has
                // returned, so this waits up to 5 seconds for the catch block to run.
                Assert.True(stopped.WaitOne(5000), "the request thread was not stopped");
                Assert.True(cancelledBeforeStop);
            });
        }

        // ---- FrmMessageBox (the classroom's time limits rest on: only the action button gives Yes) ----

        [Fact]
        public void MessageBox_ActionButtonGivesYesCloseAndTimeoutDoNot()
        {
            ShellUi.RunSta(() =>
            {
                // With the third argument true and no driver to press anything, this dialog has to
                // close by itself; whatever result that produces must not be Yes.
                FrmMessageBox timed = new FrmMessageBox("提示", "当前的标清视频已进行了 1 个小时，是否仍继续？", true, 300);
                timed.SetBtnVisibile(true);
                timed.SetBtnText("确认");
                Assert.NotEqual(DialogResult.Yes, timed.ShowDialog());

                FrmMessageBox action = new FrmMessageBox("帮助", "text", false, 0);
                action.SetBtnVisibile(true);
                action.SetBtnText("复制到剪切板");
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    driver.On<FrmMessageBox>(f =>
                    {
                        // Checks that SetBtnText renamed the action button before clicking it.
                        Assert.Equal("复制到剪切板", ShellUi.Field<Button>(f, "btnYes").Text);
                        ShellUi.Click(f, "btnYes");
                    });
                    Assert.Equal(DialogResult.Yes, action.ShowDialog());
                }

                FrmMessageBox closed = new FrmMessageBox("帮助", "text", false, 0);
                closed.SetBtnVisibile(true);
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    // The close button gives some result other than Yes, so callers that test for
                    // Yes treat a close as a refusal.
                    driver.On<FrmMessageBox>(f => ShellUi.Click(f, "btnClose"));
                    Assert.NotEqual(DialogResult.Yes, closed.ShowDialog());
                }
            });
        }

        // ---- the login ----

        [Fact]
        public void Login_RefusesAnEmptyAccountOrPasswordWithoutAskingTheServer()
        {
            ShellUi.RunSta(() =>
            {
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    // The form is created inside the using block, so the driver is already
                    // collecting message boxes when the first click runs.
                    FrmLogin frm = new FrmLogin();
                    // the placeholders count as empty
                    ShellUi.Invoke(frm, "btnYes_Click");
                    // With the account filled and the password still a placeholder, the second
                    // click gets the password prompt.
                    ShellUi.Field<TextBox>(frm, "tbCode").Text = "student1";
                    ShellUi.Invoke(frm, "btnYes_Click");
                    // An account made only of spaces counts as empty even when a password is
                    // given, which is why the third prompt is the account one again.
                    ShellUi.Field<TextBox>(frm, "tbCode").Text = "   ";
                    ShellUi.Field<TextBox>(frm, "tbPassword").Text = "123456";
                    ShellUi.Invoke(frm, "btnYes_Click");
                    Assert.Equal(new[] { "帐号不能为空", "密码不能为空", "帐号不能为空" }, driver.MessageBoxTexts.ToArray());
                    Assert.NotEqual(DialogResult.OK, frm.DialogResult);
                    // GetLoginResult stays null when no login succeeded.
                    Assert.Null(frm.GetLoginResult());
                }
            });
        }

        [Fact]
        public void Login_WrongPasswordShowsTheServersPromptAndStaysOpen()
        {
            ShellUi.RunSta(() =>
            {
                Program.ApplySettings();
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    // ShellUi.Login returns the form after submitting the credentials. The
                    // server's prompt is the only message box, and the form does not close with
                    // OK.
                    FrmLogin frm = ShellUi.Login("student1", "wrong");
                    Assert.Equal(new[] { "帐号或密码错误！" }, driver.MessageBoxTexts.ToArray());
                    Assert.NotEqual(DialogResult.OK, frm.DialogResult);
                    Assert.Null(frm.GetLoginResult());
                }
            });
        }

        [Fact]
        public void Login_StudentGetsTheMainWindowWithTheStudentProfilePage()
        {
            ShellUi.RunSta(() =>
            {
                Program.ApplySettings();
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    FrmLogin frm = ShellUi.Login("student1", "123456");
                    Assert.Equal(DialogResult.OK, frm.DialogResult);
                    // SetLoginUser fills PubUtility.USER and the role flags from the login result;
                    // the next three checks read them back.
                    Program.SetLoginUser(frm.GetLoginResult());
                    Assert.False(PubUtility.IS_TEACHER);
                    Assert.False(PubUtility.IS_TRAININGINSTITUTE);
                    Assert.Equal("student1", PubUtility.USER.Code);

                    // The FrmMain constructor already puts the student profile page into plForm.
                    // Single fails if the page is missing or appears twice.
                    FrmMain main = new FrmMain();
                    Panel plForm = ShellUi.Field<Panel>(main, "plForm");
                    UI.Student.FrmBaseData page = plForm.Controls.OfType<UI.Student.FrmBaseData>().Single();
                    Assert.Equal("姓名：" + PubUtility.USER.Name, ShellUi.Field<Label>(page, "lbName").Text);
                    Assert.Equal("帐号：student1", ShellUi.Field<Label>(page, "lbCode").Text);
                    Assert.Empty(driver.MessageBoxTexts);
                    main.Dispose();
                }
            });
        }

        [Fact]
        public void StudentProfile_EditAfterThePasswordIsSavedOnTheServer()
        {
            ShellUi.RunSta(() =>
            {
                Program.ApplySettings();
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    // Uses student2, whose phone number is changed here and restored in the
                    // finally block.
                    Program.SetLoginUser(ShellUi.Login("student2", "123456").GetLoginResult());
                    string oldTel = PubUtility.USER.Tel;
                    FrmMain main = new FrmMain();
                    // The window is shown because Control.Visible reads false while any parent is
                    // hidden; otherwise plEdit.Visible could never read true.
                    main.Show();
                    UI.Student.FrmBaseData page = ShellUi.Field<Panel>(main, "plForm").Controls.OfType<UI.Student.FrmBaseData>().Single();
                    Panel plEdit = ShellUi.Field<Panel>(page, "plEdit");
                    try
                    {
                        // the re-authentication gate
                        driver.On<FrmPassword>(f => ShellUi.Click(f, "btnNo"));
                        ShellUi.Invoke(page, "btnUpdate_Click");
                        Assert.False(plEdit.Visible);
                        // The second handler enters the right password, and this time the edit
                        // panel opens.
                        driver.On<FrmPassword>(f =>
                        {
                            ShellUi.Field<TextBox>(f, "tbPassword").Text = "123456";
                            ShellUi.Click(f, "btnYes");
                        });
                        ShellUi.Invoke(page, "btnUpdate_Click");
                        Assert.True(plEdit.Visible);

                        // a name is required
                        ShellUi.Field<TextBox>(page, "tbName").Text = " ";
                        ShellUi.Invoke(page, "btnSave_Click");
                        Assert.Equal(new[] { "姓名不能为空！" }, driver.MessageBoxTexts.ToArray());
                        // The panel stays open after a refused save so the user can correct the
                        // name.
                        Assert.True(plEdit.Visible);

                        ShellUi.Field<TextBox>(page, "tbName").Text = PubUtility.USER.Name;
                        ShellUi.Field<TextBox>(page, "tbTel").Text = "13912345678";
                        ShellUi.Invoke(page, "btnSave_Click");
                        // Last is used because the name prompt from the previous step is still in
                        // the list.
                        Assert.Equal("保存成功！", driver.MessageBoxTexts.Last());
                        Assert.False(plEdit.Visible);
                        Assert.Equal("电话：13912345678", ShellUi.Field<Label>(page, "lbTel").Text);
                        // Reads the student back from the service, proving the new number was
                        // saved there and not only shown in the label.
                        Assert.Equal("13912345678", new MyWebService().GetStudentById(0, PubUtility.USER.UserId).User.Tel);
                    }
                    finally
                    {
                        // Fetches the current record and writes the old phone number back, even
                        // when an assertion above has failed.
                        UserInfoResult result = new MyWebService().GetStudentById(0, PubUtility.USER.UserId);
                        result.User.Tel = oldTel;
                        new MyWebService().UpdateStudent(0, result.User, string.Empty);
                        main.Dispose();
                    }
                }
            });
        }

        [Fact]
        public void Login_InstituteGetsTheInstituteMainWindowWithItsProfilePage()
        {
            ShellUi.RunSta(() =>
            {
                Program.ApplySettings();
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    FrmLogin frm = ShellUi.Login("institute", "123456");
                    Program.SetLoginUser(frm.GetLoginResult());
                    Assert.True(PubUtility.IS_TRAININGINSTITUTE);
                    Assert.False(PubUtility.IS_TEACHER);

                    // An institute account gets the TrainingInstitute main window, which holds the
                    // common FrmBaseData page rather than the student one.
                    UI.TrainingInstitute.FrmMain main = new UI.TrainingInstitute.FrmMain();
                    Panel plForm = ShellUi.Field<Panel>(main, "plForm");
                    UI.Common.FrmBaseData page = plForm.Controls.OfType<UI.Common.FrmBaseData>().Single();
                    Assert.Equal("姓名：" + PubUtility.USER.Name, ShellUi.Field<Label>(page, "lbName").Text);
                    Assert.Empty(driver.MessageBoxTexts);
                    main.Dispose();
                }
            });
        }

        // ---- camera and video settings, through ConfigUtility (their callers) ----

        [Fact]
        public void SetCameras_ChosenCamerasAreSavedAndNotAskedForAgain()
        {
            ShellUi.RunSta(() => ShellUi.WithoutConfigFile(() =>
            {
                // Takes the first camera the machine enumerates, so this test needs at least one
                // camera present.
                string camera = ZalreVia.EnumerateCameras()[0];
                ConfigUtility.CamerasData camerasData;
                int shown = 0;
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    driver.On<FrmSetCameras>(f =>
                    {
                        shown++;
                        // no desk camera
                        ShellUi.Field<ComboBox>(f, "cbDeskCameras").SelectedIndex = 0;
                        ShellUi.Click(f, "btnYes");
                    });
                    // With no config file, IsSetupCameras has to ask, so the dialog appears once.
                    Assert.True(ConfigUtility.IsSetupCameras(out camerasData));
                }
                Assert.Equal(1, shown);
                // No head camera was chosen in the handler, yet HeadCameras equals the first
                // camera, so the dialog must preselect it.
                Assert.Equal(camera, camerasData.HeadCameras);
                Assert.True(camerasData.HeadCamerasAvailable);
                Assert.False(camerasData.DeskCamerasAvailable);
                Assert.Equal(camera, ConfigUtility.ReadConfigData().HeadCameras);

                // with a head and a desk camera saved, the next check is silent
                ConfigUtility.ConfigData configData = ConfigUtility.ReadConfigData();
                // Reuses the same camera as the desk camera, so both cameras are now set in the
                // saved file.
                configData.DeskCameras = camera;
                ConfigUtility.WriteConfigData(configData);
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    // If the dialog appeared again, this handler would increase shown; shown still
                    // being 1 afterwards proves it stayed closed.
                    driver.On<FrmSetCameras>(f => { shown++; ShellUi.Click(f, "btnNo"); });
                    Assert.True(ConfigUtility.IsSetupCameras(out camerasData));
                }
                Assert.Equal(1, shown);
            }));
        }

        [Fact]
        public void SetVideo_ChosenQualityGivesItsVideoSettingsAndIsSaved()
        {
            ShellUi.RunSta(() => ShellUi.WithoutConfigFile(() =>
            {
                ConfigUtility.ConfigData configData;
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    driver.On<FrmSetVideo>(f =>
                    {
                        ComboBox quality = ShellUi.Field<ComboBox>(f, "cbVideoQuality");
                        // Picks the item by its Value rather than by its position, so the test
                        // does not depend on the order of the list.
                        quality.SelectedItem = quality.Items.Cast<ComboBoxItem>().Single(i => i.Value == (int)VideoQuality.HighFluent);
                        ShellUi.Field<CheckBox>(f, "cbDisplayRight").Checked = true;
                        ShellUi.Click(f, "btnYes");
                    });
                    Assert.True(ConfigUtility.IsSetupCamerasAndVideoQuality(out configData));
                }
                Assert.Equal(VideoQuality.HighFluent, configData.VideoQuality);
                // HighFluent has to turn into a bitrate of 1200K and 10 frames per second; these
                // checks pin that mapping in ConfigUtility.
                Assert.Equal("1200K", configData.HighBitrate);
                Assert.Equal(10, configData.HeadFps);
                Assert.True(configData.HeadCamerasAvailable);
                Assert.True(configData.DisplayRight);
                ConfigUtility.ConfigData saved = ConfigUtility.ReadConfigData();
                Assert.Equal(VideoQuality.HighFluent, saved.VideoQuality);
                Assert.True(saved.DisplayRight);

                // cancel: nothing saved, the caller is told no
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    driver.On<FrmSetVideo>(f =>
                    {
                        ComboBox quality = ShellUi.Field<ComboBox>(f, "cbVideoQuality");
                        // The selection is changed before No is pressed, so the HighFluent quality
                        // still read afterwards proves the changed choice was not written.
                        quality.SelectedIndex = 0;
                        ShellUi.Click(f, "btnNo");
                    });
                    Assert.False(ConfigUtility.IsSetupCamerasAndVideoQuality(out configData));
                }
                Assert.Equal(VideoQuality.HighFluent, ConfigUtility.ReadConfigData().VideoQuality);
            }));
        }

        // ---- history lessons, from the student's timetable page ----

        [Fact]
        public void HistoryLessons_StudentSeesPastLessonsLatestFirst()
        {
            ShellUi.RunSta(() =>
            {
                Program.ApplySettings();
                using (ShellModalDriver driver = new ShellModalDriver())
                {
                    Program.SetLoginUser(ShellUi.Login("student1", "123456").GetLoginResult());
                    // The service's own history list gives the number of rows the grid should
                    // show.
                    MultStudentHistoryCourseResult expected = new MyWebService().GetHistoryCoursesByStudentId(0, PubUtility.USER.UserId);
                    FrmMain main = new FrmMain();
                    // Opens the timetable page, where the history button is.
                    ShellUi.Invoke(main, "btnLessonsEdit_Click");
                    UI.Student.FrmViewAllCourse page = ShellUi.Field<Panel>(main, "plForm").Controls.OfType<UI.Student.FrmViewAllCourse>().Single();
                    List<string> firstColumn = null;
                    DateTime[] startTimes = null;
                    driver.On<FrmHistoryLessons>(f =>
                    {
                        DataGridView grid = ShellUi.Field<DataGridView>(f, "dgLessons");
                        // Column 0 and the start-time strings in column 3 are copied inside the
                        // handler because the form is closed right after.
                        firstColumn = grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToList();
                        startTimes = grid.Rows.Cast<DataGridViewRow>().Select(r => DateTime.Parse((string)r.Cells[3].Value)).ToArray();
                        // Closing the form ends the modal loop, so btnHistoryLessons_Click returns
                        // and the checks below can run.
                        f.Close();
                    });
                    ShellUi.Invoke(page, "btnHistoryLessons_Click");
                    Assert.Empty(driver.MessageBoxTexts);
                    Assert.NotNull(firstColumn);
                    Assert.NotEmpty(firstColumn);
                    Assert.Equal(expected.StudentHistoryCourseList.Length, firstColumn.Count);
                    // Comparing with a copy sorted newest first checks the latest-first order;
                    // equal start times are allowed in any order.
                    Assert.Equal(startTimes.OrderByDescending(t => t).ToArray(), startTimes);
                    main.Dispose();
                }
            });
        }
    }
}
