using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LanriLor.Entity;
using LanriLor.Model;
using LanriLor.UI.Common;
using LanriLor.Utility;
using LanriLor.WebReference;
using Xunit;

namespace LanriLor.Tests
{
    /// <summary>The classroom tests: forms that enter rooms of the AnyChat relay stand-in run one at a time.</summary>
    [CollectionDefinition("AnyChat relay", DisableParallelization = true)]
    public class AnyChatRelayCollection
    {
    }

    /// <summary>
    /// Helpers for driving forms: an STA thread per test, private members, a login through FrmLogin's code.
    /// </summary>
    internal static class ShellUi
    {
        /// <summary>
        /// Runs body on a new STA thread made the program's UI thread (all tests share one process); the forms it leaves
        /// open are closed at the end, and a hung thread is stopped so that it shows nothing during later tests.
        /// </summary>
        public static void RunSta(Action body)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    UseThisThreadForUi();
                    body();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                finally
                {
                    CloseOwnForms();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            if (!thread.Join(TimeSpan.FromSeconds(90)))
            {
                thread.Abort();
                thread.Join(TimeSpan.FromSeconds(10));
                throw new TimeoutException("the test's UI thread did not finish");
            }
            if (error != null)
            {
                throw new Exception(error.Message, error);
            }
        }

        /// <summary>Sets the calling thread up as Application.Run's thread would be on a user's machine.</summary>
        public static void UseThisThreadForUi()
        {
            // Mono's file dialogs fall back to the Desktop folder; where there is none they show a box and never open
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop, Environment.SpecialFolderOption.DoNotVerify));
            // BackgroundWorkers report back to this thread: Mono's WindowsFormsSynchronizationContext posts through one
            // static control, made on the first UI thread of the process (an earlier test's, gone by now)
            Control poster = new Control();
            poster.CreateControl();
            typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, poster);
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        /// <summary>Closes the forms made on this thread that are still open (Application.OpenForms is the whole process's).</summary>
        private static void CloseOwnForms()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired).ToList())
            {
                try
                {
                    form.Dispose();
                }
                catch (Exception)
                {
                    // a form whose own clean-up fails is gone all the same
                }
            }
        }

        public static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>Calls a private event handler (sender null, EventArgs.Empty).</summary>
        public static void Invoke(object owner, string handler)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null,
                    new[] { typeof(object), typeof(EventArgs) }, null);
                if (method != null)
                {
                    method.Invoke(owner, new object[] { null, EventArgs.Empty });
                    return;
                }
            }
            throw new MissingMethodException(owner.GetType().Name, handler);
        }

        public static void Click(Form form, string button)
        {
            Field<Button>(form, button).PerformClick();
        }

        /// <summary>Logs the user in through FrmLogin's code and opens the main window of its kind (shown, so embedded pages load).</summary>
        public static TMain OpenMain<TMain>(string code) where TMain : Form, new()
        {
            Program.ApplySettings();
            Program.SetLoginUser(Login(code, "123456").GetLoginResult());
            TMain main = new TMain();
            main.Show();
            return main;
        }

        /// <summary>The page of type T the main window shows in its plForm panel (null when none).</summary>
        public static T Page<T>(Form main) where T : Form
        {
            return Field<Panel>(main, "plForm").Controls.OfType<T>().SingleOrDefault();
        }

        /// <summary>Fills FrmLogin and presses its login button (server prompts go to the open ShellModalDriver).</summary>
        public static FrmLogin Login(string code, string password)
        {
            FrmLogin frm = new FrmLogin();
            Field<TextBox>(frm, "tbCode").Text = code;
            Field<TextBox>(frm, "tbPassword").Text = password;
            Invoke(frm, "btnYes_Click");
            return frm;
        }

        /// <summary>A new PNG file of one colour in the temp folder (the caller deletes it).</summary>
        public static string NewPng(System.Drawing.Color color, int width, int height)
        {
            string file = Path.Combine(Path.GetTempPath(), "lanrilor-" + Guid.NewGuid().ToString("N") + ".png");
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height))
            {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
                {
                    g.Clear(color);
                }
                bitmap.Save(file, System.Drawing.Imaging.ImageFormat.Png);
            }
            return file;
        }

        /// <summary>Runs body with no Config.ini (the program's path), restoring the file afterwards.</summary>
        public static void WithoutConfigFile(Action body)
        {
            string path = Application.StartupPath + "\\Config.ini";
            string backup = File.Exists(path) ? File.ReadAllText(path) : null;
            File.Delete(path);
            try
            {
                body();
            }
            finally
            {
                File.Delete(path);
                if (backup != null)
                {
                    File.WriteAllText(path, backup);
                }
            }
        }
    }

    /// <summary>
    /// Answers modal windows while the test's UI thread sits in ShowDialog / MessageBox.Show: each visible form is
    /// offered to the next expected step (run after the tick returns); message boxes nobody expects are recorded and closed.
    /// </summary>
    internal sealed class ShellModalDriver : IDisposable
    {
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();
        private readonly List<KeyValuePair<Type, Action<Form>>> _steps = new List<KeyValuePair<Type, Action<Form>>>();
        private readonly HashSet<Form> _handled = new HashSet<Form>();
        public readonly List<string> MessageBoxTexts = new List<string>();
        public Exception Error;

        public ShellModalDriver()
        {
            this._timer.Interval = 100;
            this._timer.Tick += this.Tick;
            this._timer.Start();
        }

        public void On<T>(Action<T> action) where T : Form
        {
            this._steps.Add(new KeyValuePair<Type, Action<Form>>(typeof(T), f => action((T)f)));
        }

        private void Tick(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                // forms of other threads (an earlier test's leftovers) are not this test's
                if (!form.Visible || form.InvokeRequired || this._handled.Contains(form))
                {
                    continue;
                }
                if (this._steps.Count > 0 && this._steps[0].Key.IsInstanceOfType(form))
                {
                    Action<Form> action = this._steps[0].Value;
                    this._steps.RemoveAt(0);
                    this._handled.Add(form);
                    form.BeginInvoke((Action)(() =>
                    {
                        try
                        {
                            action(form);
                        }
                        catch (Exception ex)
                        {
                            this.Error = ex;
                            form.Close();
                        }
                    }));
                    return;
                }
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                if (text != null)
                {
                    this._handled.Add(form);
                    this.MessageBoxTexts.Add((string)text.GetValue(form));
                    form.Close();
                    return;
                }
            }
        }

        public void Dispose()
        {
            this._timer.Stop();
            this._timer.Dispose();
            if (this.Error != null)
            {
                throw new Exception(this.Error.Message, this.Error);
            }
        }
    }

    /// <summary>Helpers of the job tests: answering the dialogs Mono's WinForms shows with forms of its own, as a user does.</summary>
    internal static class JobsUi
    {
        /// <summary>Clicks the button (text "OK", "Yes", "No", ...) of the next message box.</summary>
        public static void AnswerMessageBox(ShellModalDriver driver, string button)
        {
            On(driver, "MessageBox+MessageBoxForm", f => Click(f, button));
        }

        /// <summary>Answers the next open-file dialog: the path typed into the file name box, then Open.</summary>
        public static void PickFile(ShellModalDriver driver, string path)
        {
            // typed again until the dialog closes: a reused dialog may still be setting itself up when first answered
            On(driver, "CommonDialog+DialogForm", f =>
            {
                bool closed = false;
                EventHandler hidden = (s, e) => closed |= !f.Visible;
                f.VisibleChanged += hidden;
                System.Windows.Forms.Timer retry = new System.Windows.Forms.Timer { Interval = 200 };
                retry.Tick += (s, e) =>
                {
                    if (closed)
                    {
                        f.VisibleChanged -= hidden;
                        retry.Dispose();
                        return;
                    }
                    ComboBox fileName = Controls(f).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                    Button open = Controls(f).OfType<Button>().FirstOrDefault(b => b.Text == "Open");
                    if (fileName != null && open != null)
                    {
                        fileName.Text = path;
                        open.PerformClick();
                    }
                };
                retry.Start();
            });
        }

        /// <summary>
        /// A step for forms of a System.Windows.Forms-internal type only (not the pages shown meanwhile). A file dialog
        /// reuses its form, so the form is answered again the next time it is shown.
        /// </summary>
        private static void On(ShellModalDriver driver, string formType, Action<Form> action)
        {
            Type type = typeof(Form).Assembly.GetType("System.Windows.Forms." + formType, true);
            HashSet<Form> handled = ShellUi.Field<HashSet<Form>>(driver, "_handled");
            ShellUi.Field<List<KeyValuePair<Type, Action<Form>>>>(driver, "_steps").Add(new KeyValuePair<Type, Action<Form>>(type, f =>
            {
                handled.Remove(f);
                action(f);
            }));
        }

        private static void Click(Form form, string text)
        {
            Controls(form).OfType<Button>().First(b => b.Text.Replace("&", string.Empty) == text).PerformClick();
        }

        private static IEnumerable<Control> Controls(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
        }
    }

    /// <summary>
    /// Helpers of the classroom tests (FrmClassroom, FrmMidClassroom, FrmMinClassroom): the course and video set the
    /// course pages hand to the classroom's Login, and the dialogs the classroom opens.
    /// </summary>
    internal static class RoomUi
    {
        /// <summary>Makes the seeded teacher (id 1) or student1 (id 2) the user and gives today's lesson of course 100 in the room.</summary>
        public static Model.TeacherCourse Course(bool teacher, int room, int userOnRoomId = 0)
        {
            Program.ApplySettings();
            PubUtility.USER = new UserInfo { UserId = teacher ? 1 : 2, Name = teacher ? "王老师" : "李明", Code = teacher ? "teacher" : "student1" };
            Model.TeacherCourse course = teacher ? new Model.TeacherCourse() : new StudentCourse();
            course.TeacherCourseId = 100;
            course.LessonsId = 201;
            course.RoomId = room;
            course.UserOnRoomId = userOnRoomId;
            course.Name = "初二数学提高班";
            course.StartTime = DateTime.Now;
            course.EndTime = DateTime.Now.AddHours(2);
            return course;
        }

        /// <summary>The video set of the quality, with the first camera for head and desk.</summary>
        public static ConfigUtility.ConfigData VideoSet(VideoQuality quality)
        {
            ConfigUtility.ConfigData data = ConfigUtility.GetVideoSetByQuality(quality);
            string camera = ZalreVia.EnumerateCameras().First();
            data.HeadCameras = camera;
            data.DeskCameras = camera;
            data.HeadCamerasAvailable = true;
            data.DeskCamerasAvailable = true;
            data.VideoQuality = quality;
            return data;
        }

        /// <summary>Once a form of type T (of this test's thread, meeting the condition) opens, runs action on it.</summary>
        public static void WhenOpen<T>(Action<T> action, Func<T, bool> which = null) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T open = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && !f.InvokeRequired && (which == null || which(f)));
                if (open != null)
                {
                    timer.Stop();
                    action(open);
                }
            };
            timer.Start();
        }

        /// <summary>
        /// The stay record FrmCourse gets from TeacherGetCourseRoomId, for the paid patrol request: a new teacher with a
        /// lesson of his own (new records; the form's LeaveRoom closes the stay).
        /// </summary>
        public static int NewTeacherStay()
        {
            MyWebService ws = new MyWebService();
            string code = "m" + Guid.NewGuid().ToString("N").Substring(0, 10);
            Assert.True(WebUtility.Register(0, new RegisterInfo { Code = code, Password = "123456", Name = "周老师", Sex = "男", Tel = "13700000000", UserType = UserType.Teacher }));
            int teacherId = ws.Login(0, code, "123456").User.UserId;
            int courseId = ws.AddTempTeacherCourse(0, teacherId).Id;
            ws.AddTeacherCourse(0, new WebReference.TeacherCourse { TeacherCourseId = courseId, Name = "巡场", Content = "巡场", GradeId = 31, CourseId = 4 }, new StudentRegisterInfo[0], new Courseware[0]);
            ws.UpdateLessons(0, teacherId, new RegisterInfo[0], new[] { new TeacherCourseInfo { TeacherCourseId = courseId } },
                new[] { new LessonsInfo { TeacherCourseId = courseId, StartTime = DateTime.Now.AddMinutes(5), Minutes = 90, IsAllStudent = true } });
            int lessonsId = ws.GetCourseListByTeacherId(0, teacherId).StartCourseLessonsList.Single().LessonsId;
            TeacherCourseRoomResult stay = ws.TeacherGetCourseRoomId(0, new UserOnRoomInfo { LessonsId = lessonsId, UserId = teacherId, OnRoomType = OnRoomType.Administrator, VideoQuality = VideoQuality.High });
            Assert.True(stay.IsSuccess, stay.ErrorPrompt);
            return stay.UserOnRoomId;
        }

        /// <summary>Students of their own (the member list loads each one's head image from the service), named 学生0, 学生1, ...</summary>
        public static int[] NewStudents(int count)
        {
            Program.ApplySettings();
            string tag = "cls" + Environment.TickCount;
            return Enumerable.Range(0, count).Select(i => new MyWebService().Register(0, new RegisterInfo
            {
                Code = tag + "_" + i, Password = "123456", Name = "学生" + i, UserType = UserType.Student
            }).Id).ToArray();
        }

        /// <summary>
        /// The teacher's form fills its strip of the given number of tiles with new students, one more hidden behind it,
        /// and the first is the active student. The strip is paged one on, so the first waiting student is hidden in front,
        /// and the second tile's student leaves: the hidden one comes back in front. Gives the tiles' lefts.
        /// </summary>
        public static List<int> LeaveAfterPaging(Form frm, int room, int tiles)
        {
            Func<string, List<object>> list = name => ((System.Collections.IEnumerable)Get(frm, name)).Cast<object>().ToList();
            List<ClassroomTests.RelayPeer> students = NewStudents(tiles + 2).Select((id, i) => ClassroomTests.RelayPeer.Join(room, id, UserType.Student, "学生" + i)).ToList();
            try
            {
                Pump(() => list("_notActiveRemoteUserList").Count == tiles + 1, "waiting students");
                Call(frm, "btnNextOneVideo_Click", null, EventArgs.Empty);
                object hidden = list("_notActiveRemoteUserList")[0];
                Assert.DoesNotContain(hidden, list("_displayRemoteUserList"));
                object leaver = list("_displayRemoteUserList")[1];
                students.Single(s => s.AnyChatId == (int)Get(leaver, "AnyChatId")).Dispose();
                Pump(() => !list("_notActiveRemoteUserList").Contains(leaver), "student left");
                Assert.Same(hidden, list("_displayRemoteUserList")[0]);
                return list("_displayRemoteUserList").Select(u => ((Control)Get(u, "HeadVideo")).Left).ToList();
            }
            finally
            {
                students.ForEach(s => s.Dispose());
            }
        }

        /// <summary>How long a test waits for one step of a job.</summary>
        public static readonly TimeSpan Wait = TimeSpan.FromSeconds(15);

        /// <summary>Runs the message loop until the condition holds.</summary>
        public static void Pump(Func<bool> done, string what)
        {
            DateTime end = DateTime.Now + Wait;
            while (true)
            {
                Application.DoEvents();
                if (done())
                {
                    return;
                }
                if (DateTime.Now > end)
                {
                    throw new TimeoutException("waited for: " + what);
                }
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Pumps until the classroom form has entered its room and its courseware and video downloads have ended, so that
        /// no download ends on a form the test has closed.
        /// </summary>
        public static void PumpEntered(Form frm)
        {
            Pump(() => Get(Get(frm, "_userState"), "LoginType").ToString() == "Normal", "entered the room");
            Pump(() => Get(Get(frm, "_userState"), "CoursewareImageList") != null && Get(Get(frm, "_userState"), "CoursewareVideoList") != null, "downloads ended");
        }

        /// <summary>The classroom form's head-image rows (the own row first).</summary>
        public static List<object> Heads(Form frm)
        {
            return ((System.Collections.IEnumerable)Get(frm, "_userHeadImageList")).Cast<object>().ToList();
        }

        /// <summary>Mono's Control.Visible also asks the parents; this is the control's own flag.</summary>
        public static bool Shown(Control control)
        {
            FieldInfo field = typeof(Control).GetField("is_visible", BindingFlags.Instance | BindingFlags.NonPublic);
            return field == null ? control.Visible : (bool)field.GetValue(control);
        }

        /// <summary>A private field or property of the owner (or of its base types).</summary>
        public static object Get(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                {
                    return field.GetValue(owner);
                }
                PropertyInfo property = type.GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (property != null)
                {
                    return property.GetValue(owner);
                }
            }
            throw new MissingMemberException(owner.GetType().Name, name);
        }

        public static void Set(object owner, string name, object value)
        {
            owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(owner, value);
        }

        /// <summary>Calls the form's own method (a handler or a step of a job) by name.</summary>
        public static object Call(object owner, string name, params object[] args)
        {
            MethodInfo method = owner.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .First(m => m.Name == name && m.GetParameters().Length == args.Length);
            try
            {
                return method.Invoke(owner, args);
            }
            catch (TargetInvocationException ex)
            {
                throw new Exception(name + ": " + ex.InnerException, ex.InnerException);
            }
        }

        /// <summary>The texts of the control and all controls inside it.</summary>
        public static string AllText(Control control)
        {
            return control.Text + string.Concat(control.Controls.Cast<Control>().Select(AllText));
        }
    }
}
