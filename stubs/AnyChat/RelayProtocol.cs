// Stand-in for the AnyChat server protocol: the framing shared by the AnyChatCoreSDK stand-in (stubs/AnyChat) and the
// room relay (stubs/AnyChatRelay), which compiles this same file. A frame is an Int32 length (little-endian) followed by
// that many bytes: one op byte, then the op's fields written with BinaryWriter (strings length-prefixed UTF-8).
using System;
using System.IO;

namespace ANYCHATAPI
{
    internal static class RelayProtocol
    {
        // client -> relay
        public const byte Login = 1;          // string user, string password
        public const byte EnterRoom = 2;      // int roomId, string password
        public const byte LeaveRoom = 3;      // int roomId
        public const byte Logout = 4;         // (nothing)
        public const byte Text = 5;           // int toUserId (-1 = all), bool secret, string message
        public const byte Buffer = 6;         // int toUserId, byte[] data
        public const byte BufferEx = 7;       // int toUserId, byte[] data, int wParam, int lParam, int flags, int taskId

        // relay -> client
        public const byte LoginResult = 101;  // int userId, int errorCode
        public const byte EnterResult = 102;  // int roomId, int errorCode
        public const byte OnlineUsers = 103;  // int roomId, int count, count x (int userId, string userName)
        public const byte UserAtRoom = 104;   // int userId, string userName, bool entered
        public const byte TextFrom = 105;     // int fromUserId, int toUserId, bool secret, string message
        public const byte BufferFrom = 106;   // int fromUserId, byte[] data
        public const byte BufferExFrom = 107; // int fromUserId, byte[] data, int wParam, int lParam, int taskId

        public const int MaxFrame = 16 * 1024 * 1024;

        /// <summary>
        /// Builds one frame: op byte plus the fields the writer action adds.
        /// </summary>
        public static byte[] Build(byte op, Action<BinaryWriter> fields)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter w = new BinaryWriter(ms))
                {
                    w.Write(0);
                    w.Write(op);
                    if (fields != null)
                    {
                        fields(w);
                    }
                    w.Flush();
                    byte[] frame = ms.ToArray();
                    BitConverter.GetBytes(frame.Length - 4).CopyTo(frame, 0);
                    return frame;
                }
            }
        }

        /// <summary>
        /// Reads one frame body (op byte first); null at the end of the stream.
        /// </summary>
        public static byte[] Read(Stream stream)
        {
            byte[] head = ReadExactly(stream, 4);
            if (head == null)
            {
                return null;
            }
            int length = BitConverter.ToInt32(head, 0);
            if (length < 1 || length > MaxFrame)
            {
                throw new InvalidDataException("bad frame length " + length);
            }
            return ReadExactly(stream, length);
        }

        public static void WriteBytes(BinaryWriter w, byte[] data, int length)
        {
            if (data == null || length <= 0)
            {
                w.Write(0);
                return;
            }
            length = Math.Min(length, data.Length);
            w.Write(length);
            w.Write(data, 0, length);
        }

        public static byte[] ReadBytes(BinaryReader r)
        {
            int length = r.ReadInt32();
            return r.ReadBytes(length);
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int offset = 0;
            while (offset < count)
            {
                int n = stream.Read(buffer, offset, count - offset);
                if (n <= 0)
                {
                    return null;
                }
                offset += n;
            }
            return buffer;
        }
    }
}
