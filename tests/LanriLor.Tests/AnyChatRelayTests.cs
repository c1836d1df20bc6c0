using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ANYCHATAPI;
using LanriLor.Utility;
using LanriLor.WebReference;
using Xunit;

namespace LanriLor.Tests
{
    /// <summary>
    /// Runs after the parallel tests: each instance here opens windows in an AppDomain of its own, and Mono's
    /// windowing must not start up in two domains at the same moment.
    /// </summary>
    [CollectionDefinition("AnyChat relay", DisableParallelization = true)]
    public class AnyChatRelayCollection
    {
    }

    /// <summary>
    /// Two instances of the program's own AnyChat code (FrmTest with ZalreVia and SystemSetting over the SDK stand-in),
    /// each in an AppDomain of its own (SystemSetting and ZalreVia are static, one per program), meet in one room of
    /// the AnyChat relay stand-in.
    /// </summary>
    [Collection("AnyChat relay")]
    public class AnyChatRelayTests : IDisposable
    {
        private const int RoomId = 4711;
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(20);

        private readonly Process _relay;
        private readonly int _port;
        private readonly List<AppDomain> _domains = new List<AppDomain>();

        public AnyChatRelayTests()
        {
            _port = FreePort();
            _relay = StartRelay(_port);
        }

        [Fact]
        public void TwoInstancesInOneRoomSeeEachOtherAndExchangeTextAndBuffers()
        {
            AnyChatPeer teacher = CreatePeer("teacher");
            teacher.Start(_port, 501, "王老师", UserType.Teacher, RoomId);
            Assert.True(teacher.WaitEnteredRoom(Wait), "first instance did not enter the room: " + teacher.Trace());

            AnyChatPeer student = CreatePeer("student");
            student.Start(_port, 502, "小明", UserType.Student, RoomId);
            Assert.True(student.WaitEnteredRoom(Wait), "second instance did not enter the room: " + student.Trace());

            // the newcomer finds the teacher in the online list, the teacher hears of the newcomer entering
            Assert.True(student.WaitListed("王老师", Wait), "student's list: " + student.Trace());
            Assert.True(teacher.WaitListed("小明", Wait), "teacher's list: " + teacher.Trace());
            Assert.Equal(new[] { "王老师" }, student.OnlineNicknames());
            Assert.Equal(new[] { "小明" }, teacher.OnlineNicknames());
            Assert.Equal(student.AnyChatId, teacher.OnlineAnyChatIds().Single());
            Assert.Equal(teacher.AnyChatId, student.OnlineAnyChatIds().Single());

            // text to one user and to all, and a buffer, arrive at the other's SystemSetting callbacks
            string json = "{\"Code\":1,\"Text\":\"请回答第3题\"}";
            teacher.SendTextMessage(student.AnyChatId, json);
            student.SendTextMessageToAll("{\"Code\":2}");
            byte[] image = Enumerable.Range(0, 70000).Select(i => (byte)(i * 7)).ToArray();
            teacher.SendImageToAll(image);

            Assert.True(student.WaitTexts(1, Wait), "student texts: " + student.Trace());
            Assert.True(teacher.WaitTexts(1, Wait), "teacher texts: " + teacher.Trace());
            Assert.True(student.WaitBuffers(1, Wait), "student buffers: " + student.Trace());
            Assert.Equal(new[] { teacher.AnyChatId + ">" + student.AnyChatId + " secret " + json }, student.Texts());
            Assert.Equal(new[] { student.AnyChatId + ">-1 open {\"Code\":2}" }, teacher.Texts());
            Assert.Equal(teacher.AnyChatId, student.BufferSenders().Single());
            Assert.Equal(image, student.Buffers().Single());
            Assert.Empty(teacher.Buffers());

            // the student leaves (FrmTest closes: LeaveRoom, Logout, Release); the teacher's list drops the student
            student.Close();
            Assert.True(teacher.WaitListed(null, Wait), "teacher's list after the student left: " + teacher.Trace());
        }

        [Fact]
        public void TeachersSharedPointerIsShownScaledOnTheStudentsCoursewarePanel()
        {
            AnyChatPeer teacher = CreatePeer("pointer-teacher");
            teacher.Start(_port, 505, "李老师", UserType.Teacher, RoomId + 1);
            Assert.True(teacher.WaitEnteredRoom(Wait), teacher.Trace());
            AnyChatPeer student = CreatePeer("pointer-student");
            student.Start(_port, 506, "小华", UserType.Student, RoomId + 1);
            Assert.True(student.WaitEnteredRoom(Wait), student.Trace());
            Assert.True(teacher.WaitListed("小华", Wait), teacher.Trace());
            Size panel = student.UseWhiteBoardPanelForCourseware();

            // the teacher's pointer at the middle of a 640x480 courseware panel, packed as FrmClassroom packs it
            teacher.SendPointer(student.AnyChatId, 320, 240, 640, 480);
            Assert.True(student.WaitPointerAt(new Point(panel.Width / 2 + 3, panel.Height / 2 + 3), Wait), student.Trace());

            // switching the sharing off sends an empty buffer: the pointer goes away
            teacher.SendPointerSharingToggle(student.AnyChatId);
            Assert.True(student.WaitPointerAt(null, Wait), student.Trace());
        }

        [Fact]
        public void LocalCameraFramesAreDrawnIntoTheRegisteredPanel()
        {
            AnyChatPeer peer = CreatePeer("camera");
            peer.Start(_port, 503, "小红", UserType.Student, RoomId);
            Assert.True(peer.WaitEnteredRoom(Wait), peer.Trace());
            // StartLocalVideo registered the head panel as "<own id>-0"; the virtual camera's frames are painted into it
            Assert.True(peer.WaitHeadPanelPainted(Wait), peer.Trace());
        }

        public void Dispose()
        {
            foreach (AppDomain domain in _domains)
            {
                try
                {
                    AnyChatPeer peer = (AnyChatPeer)domain.GetData("peer");
                    peer.Close();
                    AppDomain.Unload(domain);
                }
                catch (Exception)
                {
                    // a domain whose windows do not close in time is left to the process end
                }
            }
            if (!_relay.HasExited)
            {
                _relay.Kill();
            }
            _relay.Dispose();
        }

        private AnyChatPeer CreatePeer(string name)
        {
            AppDomainSetup setup = new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.SetupInformation.ApplicationBase,
                ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile,
            };
            AppDomain domain = AppDomain.CreateDomain("anychat-" + name, null, setup);
            _domains.Add(domain);
            AnyChatPeer peer = (AnyChatPeer)domain.CreateInstanceAndUnwrap(typeof(AnyChatPeer).Assembly.FullName, typeof(AnyChatPeer).FullName);
            domain.SetData("peer", peer);
            return peer;
        }

        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Starts the relay stand-in (AnyChatRelay.exe next to the tests, else its build output under stubs/, else the
        /// path in ANYCHATRELAY_EXE) on the port and waits until it listens.
        /// </summary>
        private static Process StartRelay(int port)
        {
            string exe = FindRelay();
            Assert.True(exe != null, "AnyChatRelay.exe not found: build stubs/AnyChatRelay/AnyChatRelay.csproj or set ANYCHATRELAY_EXE");
            // --stdin: the relay ends with this process, even when the run is cut short
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\" " + port + " 127.0.0.1 --stdin")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            Process relay = Process.Start(info);
            string line = relay.StandardOutput.ReadLine();
            if (line == null || !line.Contains("listening on"))
            {
                relay.WaitForExit(5000);
                Assert.True(false, "relay did not start: " + line + relay.StandardError.ReadToEnd());
            }
            relay.StandardOutput.ReadToEndAsync();
            relay.StandardError.ReadToEndAsync();
            return relay;
        }

        private static string FindRelay()
        {
            string env = Environment.GetEnvironmentVariable("ANYCHATRELAY_EXE");
            if (!string.IsNullOrEmpty(env) && File.Exists(env))
            {
                return env;
            }
            string here = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            if (File.Exists(Path.Combine(here, "AnyChatRelay.exe")))
            {
                return Path.Combine(here, "AnyChatRelay.exe");
            }
            for (DirectoryInfo dir = new DirectoryInfo(here); dir != null; dir = dir.Parent)
            {
                foreach (string candidate in new[]
                {
                    Path.Combine(dir.FullName, "stubs", "AnyChatRelay", "bin", "Debug", "net48", "AnyChatRelay.exe"),
                    Path.Combine(dir.FullName, "stubs", "AnyChatRelay", "bin", "Release", "net48", "AnyChatRelay.exe"),
                    Path.Combine(dir.FullName, "bin", "AnyChatRelay", "debug", "AnyChatRelay.exe"),
                    Path.Combine(dir.FullName, "bin", "AnyChatRelay", "release", "AnyChatRelay.exe"),
                })
                {
                    if (File.Exists(candidate))
                    {
                        return candidate;
                    }
                }
            }
            return null;
        }
    }

    /// <summary>
    /// One program instance in its own AppDomain: FrmTest on its own UI thread, logged in through the program's code,
    /// with receivers set on SystemSetting as the classrooms set them.
    /// </summary>
    public class AnyChatPeer : MarshalByRefObject
    {
        private readonly object _lock = new object();
        private readonly List<string> _texts = new List<string>();
        private readonly List<int> _bufferSenders = new List<int>();
        private readonly List<byte[]> _buffers = new List<byte[]>();
        private readonly ManualResetEventSlim _started = new ManualResetEventSlim();
        private FrmTest _form;
        private Thread _thread;
        private Exception _error;

        public int AnyChatId
        {
            get { return OnUi(() => LocalUser().AnyChatId); }
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Start(int port, int userId, string nickname, UserType userType, int roomId)
        {
            LanriLor.Program.ApplySettings();
            ZalreVia.ServerPort = port;
            _thread = new Thread(() =>
            {
                try
                {
                    _form = new FrmTest();
                    SystemSetting.Text_OnReceive = (from, to, message, secret) =>
                    {
                        lock (_lock)
                        {
                            _texts.Add(from + ">" + to + (secret ? " secret " : " open ") + message);
                        }
                    };
                    SystemSetting.TransBuffer_OnReceive = (from, buf, len, userValue) =>
                    {
                        byte[] data = new byte[len];
                        Marshal.Copy(buf, data, 0, len);
                        lock (_lock)
                        {
                            _bufferSenders.Add(from);
                            _buffers.Add(data);
                        }
                    };
                    ConfigUtility.ConfigData config = ConfigUtility.GetVideoSetByQuality(VideoQuality.FreeAdmission);
                    config.HeadCameras = ZalreVia.EnumerateCameras()[0];
                    config.HeadCamerasAvailable = true;
                    config.DeskCameras = string.Empty;
                    config.DeskCamerasAvailable = false;
                    _form.Login(userId, nickname, userType, roomId, config);
                    _started.Set();
                    Application.Run(_form);
                }
                catch (Exception ex)
                {
                    _error = ex;
                    _started.Set();
                }
            });
            _thread.SetApartmentState(ApartmentState.STA);
            _thread.IsBackground = true;
            _thread.Start();
            _started.Wait();
        }

        public bool WaitEnteredRoom(TimeSpan timeout)
        {
            // FrmTest shows its AnyChat id in the title once logged in, and starts the local video on entering the room
            return Poll(timeout, () => OnUi(() => SystemSetting.PanelSet.ContainsKey(LocalUser().AnyChatId + "-" + PubUtility.STUDENT_HEAD)));
        }

        /// <summary>
        /// Waits until the form's user list holds the nickname (null: until it is empty).
        /// </summary>
        public bool WaitListed(string nickname, TimeSpan timeout)
        {
            return Poll(timeout, () => nickname == null ? OnlineNicknames().Length == 0 : OnlineNicknames().Contains(nickname));
        }

        public bool WaitTexts(int count, TimeSpan timeout)
        {
            return Poll(timeout, () => Texts().Length >= count);
        }

        public bool WaitBuffers(int count, TimeSpan timeout)
        {
            return Poll(timeout, () => Buffers().Length >= count);
        }

        public bool WaitHeadPanelPainted(TimeSpan timeout)
        {
            return Poll(timeout, () => OnUi(() =>
            {
                Panel panel = (Panel)Field("localHeadPnl");
                using (Bitmap shot = new Bitmap(panel.Width, panel.Height))
                {
                    panel.DrawToBitmap(shot, new Rectangle(0, 0, panel.Width, panel.Height));
                    // the generated frame's background colour (40, 60, 90) fills the panel
                    Color c = shot.GetPixel(panel.Width - 5, panel.Height - 5);
                    return c.R == 40 && c.G == 60 && c.B == 90;
                }
            }));
        }

        /// <summary>
        /// Shows the teacher's pointer on the form's white-board panel, as a student's classroom does with its courseware
        /// panel; gives the panel's size.
        /// </summary>
        public Size UseWhiteBoardPanelForCourseware()
        {
            return OnUi(() =>
            {
                Panel panel = (Panel)Field("whiteBoardPanel");
                SystemSetting.InitPnlPPT(panel);
                return panel.Size;
            });
        }

        public void SendPointer(int anyChatId, int x, int y, int width, int height)
        {
            OnUi(() =>
            {
                byte[] packet = new byte[16];
                LanriLor.UI.Common.FrmClassroom.intToBytes(x, y).CopyTo(packet, 0);
                LanriLor.UI.Common.FrmClassroom.intToBytes(width, height).CopyTo(packet, 8);
                int taskId = 1;
                return AnyChatCoreSDK.TransBufferEx(anyChatId, packet, (uint)16, 1, -1, 0, ref taskId);
            });
        }

        public void SendPointerSharingToggle(int anyChatId)
        {
            OnUi(() =>
            {
                int taskId = 1;
                return AnyChatCoreSDK.TransBufferEx(anyChatId, null, (uint)0, -1, -1, 0, ref taskId);
            });
        }

        /// <summary>
        /// Waits until a visible picture on the white-board panel sits at the location (null: until none is visible).
        /// </summary>
        public bool WaitPointerAt(Point? location, TimeSpan timeout)
        {
            return Poll(timeout, () => OnUi(() =>
            {
                Panel panel = (Panel)Field("whiteBoardPanel");
                PictureBox pointer = panel.Controls.OfType<PictureBox>().FirstOrDefault(p => p.Visible);
                return location == null ? pointer == null : pointer != null && pointer.Location == location.Value;
            }));
        }

        public string[] OnlineNicknames()
        {
            return OnUi(() => RemoteItems().Select(i => i.Text).ToArray());
        }

        public int[] OnlineAnyChatIds()
        {
            return OnUi(() => RemoteItems().Select(i => i.Value).ToArray());
        }

        public void SendTextMessage(int anyChatId, string message)
        {
            OnUi(() =>
            {
                ZalreVia.SendTextMessage(anyChatId, message);
                return 0;
            });
        }

        public void SendTextMessageToAll(string message)
        {
            OnUi(() =>
            {
                ZalreVia.SendTextMessageToAll(message);
                return 0;
            });
        }

        public void SendImageToAll(byte[] image)
        {
            OnUi(() =>
            {
                ZalreVia.SendImageToAll(image);
                return 0;
            });
        }

        public string[] Texts()
        {
            lock (_lock)
            {
                return _texts.ToArray();
            }
        }

        public int[] BufferSenders()
        {
            lock (_lock)
            {
                return _bufferSenders.ToArray();
            }
        }

        public byte[][] Buffers()
        {
            lock (_lock)
            {
                return _buffers.ToArray();
            }
        }

        public void Close()
        {
            if (_form != null && !_form.IsDisposed && _form.IsHandleCreated)
            {
                try
                {
                    _form.Invoke((MethodInvoker)_form.Close);
                }
                catch (Exception)
                {
                    // already closed
                }
            }
            if (_thread != null)
            {
                _thread.Join(TimeSpan.FromSeconds(5));
            }
        }

        public string Trace()
        {
            string state = _error != null ? _error.ToString() : "";
            try
            {
                state += " id=" + AnyChatId + " list=[" + string.Join(",", OnlineNicknames()) + "] texts=" + Texts().Length + " buffers=" + Buffers().Length;
            }
            catch (Exception ex)
            {
                state += " " + ex.Message;
            }
            return state;
        }

        private User LocalUser()
        {
            return (User)Field("_localUser");
        }

        private IEnumerable<ComboBoxItem> RemoteItems()
        {
            return ((ListBox)Field("lbRemote")).Items.Cast<ComboBoxItem>();
        }

        private object Field(string name)
        {
            return typeof(FrmTest).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_form);
        }

        private T OnUi<T>(Func<T> read)
        {
            if (_form == null || _form.IsDisposed)
            {
                throw new InvalidOperationException("the form is not running");
            }
            return (T)_form.Invoke(read);
        }

        private static bool Poll(TimeSpan timeout, Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (true)
            {
                try
                {
                    if (condition())
                    {
                        return true;
                    }
                }
                catch (InvalidOperationException)
                {
                    // the form is not up yet
                }
                if (watch.Elapsed > timeout)
                {
                    return false;
                }
                Thread.Sleep(100);
            }
        }
    }
}
