// Stand-in for the AnyChat core SDK's C# binding (ANYCHATAPI.AnyChatCoreSDK): the static calls the program makes, talking
// over TCP to the room relay in stubs/AnyChatRelay (the server address the program passes to Connect). Notifications
// (CoreConfig.AnyChatNotifyMessage) reach the window given to InitSDK as messages to its WndProc, on that window's UI
// thread; text and TransBuffer/TransBufferEx data reach the callbacks set with the Set...CallBack functions, on the SDK's
// receive thread. Devices and rendering are plain: one virtual camera, no audio; each opened video stream (local or a
// remote user's) delivers a plain frame coloured by its user and stream to the video-data callback (SetCallBack type 19)
// twice a second.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace ANYCHATAPI
{
    public class AnyChatCoreSDK
    {
        #region types

        [StructLayout(LayoutKind.Sequential)]
        public struct BITMAPINFOHEADER
        {
            public int biSize;
            public int biWidth;
            public int biHeight;
            public short biPlanes;
            public short biBitCount;
            public int biCompression;
            public int biSizeImage;
            public int biXPelsPerMeter;
            public int biYPelsPerMeter;
            public int biClrUsed;
            public int biClrImportant;
        }

        /// <summary>
        /// Stream settings for SetUserStreamInfo.
        /// </summary>
        public enum TYPE_STREAMINFO
        {
            VIDEO_STREAMINFO_NAME = 1,
            VIDEO_STREAMINFO_RESOLUTION_WIDTH = 2,
            VIDEO_STREAMINFO_RESOLUTION_HEIGHT = 3,
            VIDEO_STREAMINFO_FPS = 4,
            VIDEO_STREAMINFO_VIDEO_BITRATE = 5,
            VIDEO_STREAMINFO_KEYFRAME = 6,
        }

        public delegate void TextMessage_CallBack(int fromUserId, int toUserId, bool isSecret, string message, int len, int userValue);
        public delegate void TransBuffer_CallBack(int userId, IntPtr buf, int len, int userValue);
        public delegate void TransBufferEx_CallBack(int userId, IntPtr buf, int len, int wParam, int lParam, int taskId, int userValue);
        /// <summary>
        /// Video data of one stream (SetCallBack type 19): a DIB (24 bit, bottom-up) described by bitMap.
        /// </summary>
        public delegate void VideoDataEx2_CallBack(int userId, int streamIndex, IntPtr buf, int len, BITMAPINFOHEADER bitMap, int userValue);

        public const int BRAC_CBTYPE_VIDEODATAEX2 = 19;
        public const int BRAC_USERSTATE_NETWORKSTATUS = 12;
        public const string VirtualCameraName = "Virtual Camera";

        private const int GV_ERR_SUCCESS = 0;
        private const int GV_ERR_NOTINIT = 2;
        private const int GV_ERR_INVALIDPARAM = 21;
        private const int GV_ERR_CONNECT_FAILED = 100;
        private const int GV_ERR_NOTLOGIN = 208;
        private const int GV_ERR_USERNOTEXIST = 205;

        private class VideoStream
        {
            public int UserId;
            public int StreamIndex;
            public int Width = 320;
            public int Height = 240;
        }

        #endregion

        #region state

        private static readonly object _lock = new object();
        private static IntPtr _hWnd = IntPtr.Zero;
        private static Control _window;
        private static TcpClient _tcp;
        private static NetworkStream _stream;
        private static int _connection;
        private static int _selfId = -1;
        private static string _selfName = "";
        private static int _roomId = -1;
        private static readonly Dictionary<int, string> _roomUsers = new Dictionary<int, string>();
        private static readonly Dictionary<int, string> _knownUsers = new Dictionary<int, string>();
        private static readonly Dictionary<int, string> _options = new Dictionary<int, string>();
        private static readonly Dictionary<string, VideoStream> _streams = new Dictionary<string, VideoStream>();
        private static readonly Dictionary<int, Dictionary<int, int>> _localStreamInfo = new Dictionary<int, Dictionary<int, int>>();
        private static readonly Dictionary<int, bool> _speaking = new Dictionary<int, bool>();
        private static System.Threading.Timer _videoTimer;
        private static int _taskId;

        private static TextMessage_CallBack _textCallBack;
        private static int _textUserValue;
        private static TransBuffer_CallBack _bufferCallBack;
        private static int _bufferUserValue;
        private static TransBufferEx_CallBack _bufferExCallBack;
        private static int _bufferExUserValue;
        private static VideoDataEx2_CallBack _videoCallBack;
        private static int _videoUserValue;

        private static readonly MethodInfo _wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);

        #endregion

        #region init, options, callbacks

        /// <summary>
        /// Sets the window the notification messages go to (kept as its control, so a recreated handle still gets them).
        /// </summary>
        public static int InitSDK(IntPtr hWnd, ulong funcMode)
        {
            // funcMode is ignored in this stub, unlike AnyChat, which reads its flags to choose
            // how the core runs and how it delivers notifications.
            Control window = hWnd == IntPtr.Zero ? null : Control.FromHandle(hWnd);
            lock (_lock)
            {
                _hWnd = hWnd;
                _window = window;
            }
            return GV_ERR_SUCCESS;
        }

        public static int SetSDKOption(int optName, string optValue, int optLen)
        {
            lock (_lock)
            {
                // The value is stored but nothing in this stub reads it back, so options have no
                // effect here, unlike AnyChat, which applies them to the core's behaviour.
                _options[optName] = optValue;
            }
            return GV_ERR_SUCCESS;
        }

        public static int SetTextMessageCallBack(TextMessage_CallBack callBack, int userValue)
        {
            lock (_lock)
            {
                _textCallBack = callBack;
                _textUserValue = userValue;
            }
            return GV_ERR_SUCCESS;
        }

        public static int SetTransBufferCallBack(TransBuffer_CallBack callBack, int userValue)
        {
            lock (_lock)
            {
                _bufferCallBack = callBack;
                _bufferUserValue = userValue;
            }
            return GV_ERR_SUCCESS;
        }

        public static int SetTransBufferExCallBack(TransBufferEx_CallBack callBack, int userValue)
        {
            lock (_lock)
            {
                _bufferExCallBack = callBack;
                _bufferExUserValue = userValue;
            }
            return GV_ERR_SUCCESS;
        }

        /// <summary>
        /// Sets (or, with IntPtr.Zero, clears) a callback given as a function pointer; type 19 is the video-data callback
        /// (VideoDataEx2_CallBack).
        /// </summary>
        public static int SetCallBack(int cbType, IntPtr callBack, IntPtr userValue)
        {
            // Only type 19 is accepted in this stub; any other type gets the invalid-parameter
            // error, unlike AnyChat, which supports further callback types.
            if (cbType != BRAC_CBTYPE_VIDEODATAEX2)
            {
                return GV_ERR_INVALIDPARAM;
            }
            VideoDataEx2_CallBack video = callBack == IntPtr.Zero ? null : Marshal.GetDelegateForFunctionPointer<VideoDataEx2_CallBack>(callBack);
            lock (_lock)
            {
                _videoCallBack = video;
                _videoUserValue = userValue.ToInt32();
            }
            return GV_ERR_SUCCESS;
        }

        #endregion

        #region server: connect, login, rooms

        /// <summary>
        /// Connects to the relay in the background; WM_GV_CONNECT tells the result.
        /// </summary>
        public static int Connect(string serverAddr, int port)
        {
            int connection;
            lock (_lock)
            {
                CloseConnection();
                connection = ++_connection;
            }
            Thread thread = new Thread(() => ConnectAndReceive(connection, serverAddr, port)) { IsBackground = true, Name = "AnyChat receive" };
            thread.Start();
            return GV_ERR_SUCCESS;
        }

        /// <summary>
        /// Logs in with the user string (kept by the server: GetUserName returns it); WM_GV_LOGINSYSTEM brings the own id.
        /// </summary>
        public static int Login(string userName, string password, int passEncType)
        {
            lock (_lock)
            {
                _selfName = userName ?? "";
            }
            return Send(RelayProtocol.Build(RelayProtocol.Login, w => { w.Write(userName ?? ""); w.Write(password ?? ""); }));
        }

        public static int EnterRoom(int roomId, string roomPass, int passEncType)
        {
            return Send(RelayProtocol.Build(RelayProtocol.EnterRoom, w => { w.Write(roomId); w.Write(roomPass ?? ""); }));
        }

        public static int LeaveRoom(int roomId)
        {
            lock (_lock)
            {
                if (roomId == -1 || roomId == _roomId)
                {
                    ClearRoom();
                }
            }
            return Send(RelayProtocol.Build(RelayProtocol.LeaveRoom, w => w.Write(roomId)));
        }

        public static int Logout()
        {
            Send(RelayProtocol.Build(RelayProtocol.Logout, null));
            lock (_lock)
            {
                CloseConnection();
            }
            return GV_ERR_SUCCESS;
        }

        /// <summary>
        /// Ends the connection and forgets the window and the callbacks (InitSDK and the Set...CallBack calls come again).
        /// </summary>
        public static int Release()
        {
            lock (_lock)
            {
                CloseConnection();
                _hWnd = IntPtr.Zero;
                _window = null;
                _textCallBack = null;
                _bufferCallBack = null;
                _bufferExCallBack = null;
                _videoCallBack = null;
                _localStreamInfo.Clear();
            }
            return GV_ERR_SUCCESS;
        }

        #endregion

        #region users

        /// <summary>
        /// The other users in the room: call with null for the count, then with an array of that size.
        /// </summary>
        public static int GetOnlineUser(int[] userIdArray, ref int userNum)
        {
            lock (_lock)
            {
                if (userIdArray == null)
                {
                    userNum = _roomUsers.Count;
                    return GV_ERR_SUCCESS;
                }
                int i = 0;
                foreach (int id in _roomUsers.Keys)
                {
                    if (i >= userIdArray.Length || i >= userNum)
                    {
                        break;
                    }
                    userIdArray[i++] = id;
                }
                userNum = i;
            }
            return GV_ERR_SUCCESS;
        }

        /// <summary>
        /// Copies the user's login string (GB18030, NUL-terminated when it fits) into the buffer that starts at nameBuf.
        /// </summary>
        public static int GetUserName(int userId, ref byte nameBuf, int len)
        {
            string name;
            lock (_lock)
            {
                if (userId == -1 || userId == _selfId)
                {
                    name = _selfName;
                }
                else if (!_roomUsers.TryGetValue(userId, out name) && !_knownUsers.TryGetValue(userId, out name))
                {
                    return GV_ERR_USERNOTEXIST;
                }
            }
            byte[] bytes = NameEncoding.GetBytes(name);
            int count = Math.Min(bytes.Length, len - 1);
            if (count < 0)
            {
                return GV_ERR_INVALIDPARAM;
            }
            unsafe
            {
                fixed (byte* target = &nameBuf)
                {
                    Marshal.Copy(bytes, 0, (IntPtr)target, count);
                    target[count] = 0;
                }
            }
            return GV_ERR_SUCCESS;
        }

        /// <summary>
        /// info 12 (network status): 0 = excellent while connected, 4 = very poor otherwise.
        /// </summary>
        public static int QueryUserState(int userId, int infoName, ref int infoVal, int infoLen)
        {
            if (infoName != BRAC_USERSTATE_NETWORKSTATUS)
            {
                return GV_ERR_INVALIDPARAM;
            }
            lock (_lock)
            {
                bool known = userId == -1 || userId == _selfId || _roomUsers.ContainsKey(userId);
                if (!known)
                {
                    return GV_ERR_USERNOTEXIST;
                }
                // Every known user gets the same value, taken only from whether this client's own
                // link is up, unlike AnyChat, which reports each user's own measured network
                // quality.
                infoVal = _stream != null ? 0 : 4;
            }
            return GV_ERR_SUCCESS;
        }

        #endregion

        #region text and buffers

        /// <summary>
        /// Sends text to one user, or with -1 to everyone else in the room.
        /// </summary>
        public static int SendTextMessage(int userId, bool secret, string message, int len)
        {
            return Send(RelayProtocol.Build(RelayProtocol.Text, w => { w.Write(userId); w.Write(secret); w.Write(message ?? ""); }));
        }

        public static int TransBuffer(int userId, byte[] buf, int len)
        {
            return Send(RelayProtocol.Build(RelayProtocol.Buffer, w => { w.Write(userId); RelayProtocol.WriteBytes(w, buf, len); }));
        }

        public static int TransBufferEx(int userId, byte[] buf, int len, int wParam, int lParam, int flags, ref int taskId)
        {
            int id = Interlocked.Increment(ref _taskId);
            taskId = id;
            return Send(RelayProtocol.Build(RelayProtocol.BufferEx, w =>
            {
                w.Write(userId);
                RelayProtocol.WriteBytes(w, buf, len);
                w.Write(wParam);
                w.Write(lParam);
                w.Write(flags);
                w.Write(id);
            }));
        }

        public static int TransBufferEx(int userId, byte[] buf, uint len, int wParam, int lParam, int flags, ref int taskId)
        {
            return TransBufferEx(userId, buf, (int)len, wParam, lParam, flags, ref taskId);
        }

        #endregion

        #region devices and video

        /// <summary>
        /// Lists the one virtual camera: call with null for the count, then with an array that receives one HGlobal ANSI
        /// string per camera (the caller frees them).
        /// </summary>
        public static int EnumVideoCapture(IntPtr[] deviceName, ref int deviceNum)
        {
            // The device list is fixed in this stub, unlike AnyChat, which lists the video capture
            // devices actually present on the machine.
            string[] cameras = { VirtualCameraName };
            if (deviceName == null)
            {
                deviceNum = cameras.Length;
                return GV_ERR_SUCCESS;
            }
            int count = Math.Min(Math.Min(deviceNum, deviceName.Length), cameras.Length);
            for (int i = 0; i < count; i++)
            {
                byte[] bytes = Encoding.Default.GetBytes(cameras[i]);
                IntPtr p = Marshal.AllocHGlobal(256);
                Marshal.Copy(new byte[256], 0, p, 256);
                Marshal.Copy(bytes, 0, p, Math.Min(bytes.Length, 255));
                deviceName[i] = p;
            }
            deviceNum = count;
            return GV_ERR_SUCCESS;
        }

        public static int SetUserStreamInfo(int userId, int streamIndex, int infoName, string infoValue, int infoLen)
        {
            if (userId != -1)
            {
                return GV_ERR_INVALIDPARAM;
            }
            // The string setting is accepted but dropped in this stub, whereas AnyChat applies it
            // to the local stream.
            return GV_ERR_SUCCESS;
        }

        public static int SetUserStreamInfo(int userId, int streamIndex, int infoName, ref int infoValue, int infoLen)
        {
            if (userId != -1)
            {
                return GV_ERR_INVALIDPARAM;
            }
            lock (_lock)
            {
                Dictionary<int, int> info;
                if (!_localStreamInfo.TryGetValue(streamIndex, out info))
                {
                    info = new Dictionary<int, int>();
                    _localStreamInfo[streamIndex] = info;
                }
                info[infoName] = infoValue;
            }
            return GV_ERR_SUCCESS;
        }

        /// <summary>
        /// The render window of a stream: frames go to the video-data callback, whose owner draws them.
        /// </summary>
        public static int SetVideoPosEx(int userId, IntPtr hWnd, int left, int top, int right, int bottom, int streamIndex, int flags)
        {
            // hWnd, the rectangle and the flags are ignored and nothing is drawn in this stub,
            // unlike AnyChat, which renders the stream into the given window area.
            return GV_ERR_SUCCESS;
        }

        /// <summary>
        /// Opens or closes a video stream of a user (-1 = own); an open stream delivers frames to the video-data callback.
        /// </summary>
        public static int UserCameraControlEx(int userId, bool open, int streamIndex, int flags, string strParam)
        {
            lock (_lock)
            {
                int id = userId == -1 ? -1 : userId;
                string key = id + "-" + streamIndex;
                if (!open)
                {
                    _streams.Remove(key);
                    return GV_ERR_SUCCESS;
                }
                if (id != -1 && id != _selfId && !_roomUsers.ContainsKey(id))
                {
                    return GV_ERR_USERNOTEXIST;
                }
                VideoStream stream = new VideoStream { UserId = id, StreamIndex = streamIndex };
                Dictionary<int, int> info;
                if (id == -1 && _localStreamInfo.TryGetValue(streamIndex, out info))
                {
                    int value;
                    if (info.TryGetValue((int)TYPE_STREAMINFO.VIDEO_STREAMINFO_RESOLUTION_WIDTH, out value) && value > 0)
                    {
                        stream.Width = value;
                    }
                    if (info.TryGetValue((int)TYPE_STREAMINFO.VIDEO_STREAMINFO_RESOLUTION_HEIGHT, out value) && value > 0)
                    {
                        stream.Height = value;
                    }
                }
                _streams[key] = stream;
                if (_videoTimer == null)
                {
                    _videoTimer = new System.Threading.Timer(DeliverFrames, null, 100, 500);
                }
            }
            return GV_ERR_SUCCESS;
        }

        public static int UserSpeakControl(int userId, bool open)
        {
            lock (_lock)
            {
                // Only the flag is recorded in this stub, and no audio is captured, sent or
                // played, unlike AnyChat, which opens the microphone or plays the user's voice.
                _speaking[userId] = open;
            }
            return GV_ERR_SUCCESS;
        }

        public static int UserSpeakControlEx(int userId, bool open, int streamIndex, int flags, string strParam)
        {
            return UserSpeakControl(userId, open);
        }

        #endregion

        #region internals

        private static Encoding NameEncoding
        {
            get
            {
                try
                {
                    return Encoding.GetEncoding("GB18030");
                }
                catch (Exception)
                {
                    return Encoding.UTF8;
                }
            }
        }

        private static int Send(byte[] frame)
        {
            NetworkStream stream;
            lock (_lock)
            {
                stream = _stream;
            }
            if (stream == null)
            {
                return GV_ERR_NOTINIT;
            }
            try
            {
                lock (stream)
                {
                    stream.Write(frame, 0, frame.Length);
                }
                return GV_ERR_SUCCESS;
            }
            catch (Exception)
            {
                return GV_ERR_NOTLOGIN;
            }
        }

        private static void ConnectAndReceive(int connection, string serverAddr, int port)
        {
            TcpClient tcp = new TcpClient();
            NetworkStream stream;
            try
            {
                tcp.NoDelay = true;
                tcp.Connect(serverAddr, port);
                stream = tcp.GetStream();
            }
            catch (Exception)
            {
                tcp.Close();
                lock (_lock)
                {
                    if (connection != _connection)
                    {
                        return;
                    }
                }
                Notify(CoreConfig.AnyChatNotifyMessage.WM_GV_CONNECT, 0, GV_ERR_CONNECT_FAILED);
                return;
            }
            lock (_lock)
            {
                if (connection != _connection)
                {
                    tcp.Close();
                    return;
                }
                _tcp = tcp;
                _stream = stream;
            }
            Notify(CoreConfig.AnyChatNotifyMessage.WM_GV_CONNECT, 1, GV_ERR_SUCCESS);
            try
            {
                while (true)
                {
                    byte[] frame = RelayProtocol.Read(stream);
                    if (frame == null)
                    {
                        break;
                    }
                    using (BinaryReader r = new BinaryReader(new MemoryStream(frame, 1, frame.Length - 1)))
                    {
                        Receive(frame[0], r);
                    }
                }
            }
            catch (Exception)
            {
            }
            bool broken;
            lock (_lock)
            {
                broken = connection == _connection;
                if (broken)
                {
                    CloseConnection();
                }
            }
            if (broken)
            {
                Notify(CoreConfig.AnyChatNotifyMessage.WM_GV_SDKWARNING, 0, 0);
                Notify(CoreConfig.AnyChatNotifyMessage.WM_GV_LINKCLOSE, 0, GV_ERR_CONNECT_FAILED);
            }
        }

        private static void Receive(byte op, BinaryReader r)
        {
            switch (op)
            {
                case RelayProtocol.LoginResult:
                    {
                        int userId = r.ReadInt32();
                        int error = r.ReadInt32();
                        lock (_lock)
                        {
                            _selfId = error == 0 ? userId : -1;
                        }
                        Notify(CoreConfig.AnyChatNotifyMessage.WM_GV_LOGINSYSTEM, userId, error);
                        break;
                    }
                case RelayProtocol.EnterResult:
                    {
                        int roomId = r.ReadInt32();
                        int error = r.ReadInt32();
                        lock (_lock)
                        {
                            ClearRoom();
                            if (error == 0)
                            {
                                _roomId = roomId;
                            }
                        }
                        Notify(CoreConfig.AnyChatNotifyMessage.WM_GV_ENTERROOM, roomId, error);
                        break;
                    }
                case RelayProtocol.OnlineUsers:
                    {
                        int roomId = r.ReadInt32();
                        int count = r.ReadInt32();
                        lock (_lock)
                        {
                            for (int i = 0; i < count; i++)
                            {
                                int id = r.ReadInt32();
                                _roomUsers[id] = r.ReadString();
                                _knownUsers[id] = _roomUsers[id];
                            }
                        }
                        Notify(CoreConfig.AnyChatNotifyMessage.WM_GV_ONLINEUSER, count, roomId);
                        break;
                    }
                case RelayProtocol.UserAtRoom:
                    {
                        int userId = r.ReadInt32();
                        string name = r.ReadString();
                        bool entered = r.ReadBoolean();
                        lock (_lock)
                        {
                            // a user who left stays known by name (GetUserName) while the forms handle the leave
                            _knownUsers[userId] = name;
                            if (entered)
                            {
                                _roomUsers[userId] = name;
                            }
                            else
                            {
                                _roomUsers.Remove(userId);
                                foreach (int index in new List<int> { 0, 1, 2, 3 })
                                {
                                    _streams.Remove(userId + "-" + index);
                                }
                            }
                        }
                        Notify(CoreConfig.AnyChatNotifyMessage.WM_GV_USERATROOM, userId, entered ? 1 : 0);
                        break;
                    }
                case RelayProtocol.TextFrom:
                    {
                        int from = r.ReadInt32();
                        int to = r.ReadInt32();
                        bool secret = r.ReadBoolean();
                        string message = r.ReadString();
                        TextMessage_CallBack callBack;
                        int userValue;
                        lock (_lock)
                        {
                            callBack = _textCallBack;
                            userValue = _textUserValue;
                        }
                        if (callBack != null)
                        {
                            callBack(from, to, secret, message, Encoding.Default.GetByteCount(message), userValue);
                        }
                        break;
                    }
                case RelayProtocol.BufferFrom:
                    {
                        int from = r.ReadInt32();
                        byte[] data = RelayProtocol.ReadBytes(r);
                        TransBuffer_CallBack callBack;
                        int userValue;
                        lock (_lock)
                        {
                            callBack = _bufferCallBack;
                            userValue = _bufferUserValue;
                        }
                        if (callBack != null)
                        {
                            WithNativeCopy(data, (p, n) => callBack(from, p, n, userValue));
                        }
                        break;
                    }
                case RelayProtocol.BufferExFrom:
                    {
                        int from = r.ReadInt32();
                        byte[] data = RelayProtocol.ReadBytes(r);
                        int wParam = r.ReadInt32();
                        int lParam = r.ReadInt32();
                        int taskId = r.ReadInt32();
                        TransBufferEx_CallBack callBack;
                        int userValue;
                        lock (_lock)
                        {
                            callBack = _bufferExCallBack;
                            userValue = _bufferExUserValue;
                        }
                        if (callBack != null)
                        {
                            WithNativeCopy(data, (p, n) => callBack(from, p, n, wParam, lParam, taskId, userValue));
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Hands the data to a callback as native memory valid for the duration of the call (IntPtr.Zero when empty).
        /// </summary>
        private static void WithNativeCopy(byte[] data, Action<IntPtr, int> call)
        {
            if (data.Length == 0)
            {
                call(IntPtr.Zero, 0);
                return;
            }
            IntPtr p = Marshal.AllocHGlobal(data.Length);
            try
            {
                Marshal.Copy(data, 0, p, data.Length);
                call(p, data.Length);
            }
            finally
            {
                Marshal.FreeHGlobal(p);
            }
        }

        /// <summary>
        /// Delivers the message to the registered window's WndProc on its UI thread (there is no PostMessage here).
        /// </summary>
        private static void Notify(CoreConfig.AnyChatNotifyMessage msg, int wParam, int lParam)
        {
            IntPtr hWnd;
            Control window;
            lock (_lock)
            {
                hWnd = _hWnd;
                window = _window;
            }
            if (window == null && hWnd != IntPtr.Zero)
            {
                window = Control.FromHandle(hWnd);
            }
            if (window == null || window.IsDisposed || !window.IsHandleCreated)
            {
                return;
            }
            try
            {
                window.BeginInvoke((MethodInvoker)delegate
                {
                    // nothing reaches the window once Release has run (a leave queued before it is dropped)
                    if (window.IsDisposed || _hWnd == IntPtr.Zero)
                    {
                        return;
                    }
                    Message m = Message.Create(window.Handle, (int)msg, new IntPtr(wParam), new IntPtr(lParam));
                    _wndProc.Invoke(window, new object[] { m });
                });
            }
            catch (InvalidOperationException)
            {
                // the window is going away
            }
        }

        private static void ClearRoom()
        {
            _roomId = -1;
            _roomUsers.Clear();
            List<string> remote = new List<string>();
            foreach (KeyValuePair<string, VideoStream> pair in _streams)
            {
                if (pair.Value.UserId != -1)
                {
                    remote.Add(pair.Key);
                }
            }
            foreach (string key in remote)
            {
                _streams.Remove(key);
            }
        }

        /// <summary>
        /// Called with _lock held: drops the connection and everything that belongs to it.
        /// </summary>
        private static void CloseConnection()
        {
            _connection++;
            if (_tcp != null)
            {
                _tcp.Close();
            }
            _tcp = null;
            _stream = null;
            _selfId = -1;
            _knownUsers.Clear();
            ClearRoom();
            _streams.Clear();
            _speaking.Clear();
            if (_videoTimer != null)
            {
                _videoTimer.Dispose();
                _videoTimer = null;
            }
        }

        private static void DeliverFrames(object state)
        {
            List<VideoStream> streams;
            VideoDataEx2_CallBack callBack;
            int userValue;
            int selfId;
            lock (_lock)
            {
                streams = new List<VideoStream>(_streams.Values);
                callBack = _videoCallBack;
                userValue = _videoUserValue;
                selfId = _selfId;
            }
            if (callBack == null)
            {
                return;
            }
            foreach (VideoStream stream in streams)
            {
                int userId = stream.UserId == -1 ? selfId : stream.UserId;
                BITMAPINFOHEADER header;
                byte[] dib = MakeFrame(stream.Width, stream.Height, userId, stream.StreamIndex, out header);
                try
                {
                    WithNativeCopy(dib, (p, n) => callBack(userId, stream.StreamIndex, p, n, header, userValue));
                }
                catch (Exception)
                {
                    // a failing receiver must not stop the other streams
                }
            }
        }

        /// <summary>
        /// A 24-bit DIB of one colour that tells the user and the stream apart. It draws no text (nor anything through
        /// GDI+): this runs on a timer thread, and Mono's text drawing is unsafe beside the UI thread's.
        /// </summary>
        private static byte[] MakeFrame(int width, int height, int userId, int streamIndex, out BITMAPINFOHEADER header)
        {
            int stride = (width * 3 + 3) & ~3;
            byte[] dib = new byte[stride * height];
            int user = userId & 0xFFFF;
            byte[] bgr = { (byte)(90 + user * 23 % 160), (byte)(60 + (streamIndex & 0xFF) * 90 % 160), (byte)(40 + user * 47 % 160) };
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width * 3; x++)
                {
                    dib[y * stride + x] = bgr[x % 3];
                }
            }
            header = new BITMAPINFOHEADER
            {
                biSize = Marshal.SizeOf(typeof(BITMAPINFOHEADER)),
                biWidth = width,
                biHeight = height,
                biPlanes = 1,
                biBitCount = 24,
                biSizeImage = dib.Length,
            };
            return dib;
        }

        #endregion
    }
}
