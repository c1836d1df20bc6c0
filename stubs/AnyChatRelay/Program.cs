// Stand-in for the AnyChat server (the program's settings AnyChatServer/AnyChatPort point ZalreVia at it): a room relay.
// It hands out user ids at login, keeps rooms and their users, sends each newcomer the room's online list and tells the
// others who entered or left, and carries text messages (to one user or the whole room) and TransBuffer/TransBufferEx
// data (to one user) between the program instances. Usage: mono AnyChatRelay.exe [port] [address] [--stdin]
// (or ANYCHAT_RELAY_PORT / ANYCHAT_RELAY_ADDRESS); default 127.0.0.1:8906. With --stdin it ends when its standard input
// closes (a test that starts it leaves no relay behind).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ANYCHATAPI;

namespace AnyChatRelay
{
    /// <summary>
    /// Main can exit once standard input closes, takes the port and address from arguments or the
    /// environment (default 8906 on loopback), and Run accepts TCP clients forever, one background
    /// thread each. Serve reads frames and Handle acts on the op byte under one lock guarding the
    /// client list and each client's user and room fields; Client.Send serializes writes per stream
    /// and drops failures. A client keeps its first login's id (from 10001) until Logout sets it to
    /// -1. End of stream, a read error or an unknown op makes the client leave its room, telling
    /// the others, before it is removed and closed.
    /// </summary>
    internal class Program
    {
        private static int Main(string[] args)
        {
            if (args.Contains("--stdin"))
            {
                args = args.Where(a => a != "--stdin").ToArray();
                Thread watch = new Thread(() =>
                {
                    while (Console.In.ReadLine() != null)
                    {
                    }
                    Environment.Exit(0);
                }) { IsBackground = true };
                watch.Start();
            }
            string portText = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("ANYCHAT_RELAY_PORT");
            string addressText = args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("ANYCHAT_RELAY_ADDRESS");
            int port = 8906;
            if (!string.IsNullOrEmpty(portText) && !int.TryParse(portText, out port))
            {
                Console.Error.WriteLine("usage: AnyChatRelay.exe [port] [address]");
                return 2;
            }
            IPAddress address = string.IsNullOrEmpty(addressText) ? IPAddress.Loopback : IPAddress.Parse(addressText);
            Relay relay = new Relay();
            relay.Run(new IPEndPoint(address, port));
            return 0;
        }
    }

    internal class Client
    {
        public TcpClient Tcp;
        public NetworkStream Stream;
        public int UserId = -1;
        public string UserName = "";
        public int RoomId = -1;
        public readonly object WriteLock = new object();

        public void Send(byte[] frame)
        {
            try
            {
                lock (WriteLock)
                {
                    Stream.Write(frame, 0, frame.Length);
                }
            }
            catch (Exception)
            {
                // the reader thread of this client notices the broken link and cleans up
            }
        }
    }

    internal class Relay
    {
        private readonly object _lock = new object();
        private readonly List<Client> _clients = new List<Client>();
        private int _nextUserId = 10001;

        public void Run(IPEndPoint endPoint)
        {
            TcpListener listener = new TcpListener(endPoint);
            listener.Start();
            Log("listening on " + endPoint);
            while (true)
            {
                TcpClient tcp = listener.AcceptTcpClient();
                tcp.NoDelay = true;
                Client client = new Client { Tcp = tcp, Stream = tcp.GetStream() };
                lock (_lock)
                {
                    _clients.Add(client);
                }
                Thread thread = new Thread(() => Serve(client)) { IsBackground = true, Name = "relay-client" };
                thread.Start();
            }
        }

        private void Serve(Client client)
        {
            try
            {
                while (true)
                {
                    byte[] frame = RelayProtocol.Read(client.Stream);
                    if (frame == null)
                    {
                        break;
                    }
                    using (BinaryReader r = new BinaryReader(new MemoryStream(frame, 1, frame.Length - 1)))
                    {
                        Handle(client, frame[0], r);
                    }
                }
            }
            catch (Exception ex)
            {
                if (!(ex is IOException || ex is ObjectDisposedException))
                {
                    Log("client " + client.UserId + ": " + ex.Message);
                }
            }
            lock (_lock)
            {
                LeaveRoom(client);
                _clients.Remove(client);
            }
            client.Tcp.Close();
            if (client.UserId > 0)
            {
                Log("user " + client.UserId + " disconnected");
            }
        }

        private void Handle(Client client, byte op, BinaryReader r)
        {
            lock (_lock)
            {
                switch (op)
                {
                    case RelayProtocol.Login:
                        {
                            string user = r.ReadString();
                            r.ReadString();
                            if (client.UserId < 0)
                            {
                                client.UserId = _nextUserId++;
                            }
                            client.UserName = user;
                            Log("user " + client.UserId + " logged in as \"" + user + "\"");
                            client.Send(RelayProtocol.Build(RelayProtocol.LoginResult, w => { w.Write(client.UserId); w.Write(0); }));
                            break;
                        }
                    case RelayProtocol.EnterRoom:
                        {
                            int roomId = r.ReadInt32();
                            r.ReadString();
                            if (client.UserId < 0)
                            {
                                client.Send(RelayProtocol.Build(RelayProtocol.EnterResult, w => { w.Write(roomId); w.Write(ErrorNotLoggedIn); }));
                                break;
                            }
                            LeaveRoom(client);
                            List<Client> others = InRoom(roomId, client);
                            client.RoomId = roomId;
                            Log("user " + client.UserId + " entered room " + roomId + " (" + others.Count + " other(s))");
                            client.Send(RelayProtocol.Build(RelayProtocol.EnterResult, w => { w.Write(roomId); w.Write(0); }));
                            client.Send(RelayProtocol.Build(RelayProtocol.OnlineUsers, w =>
                            {
                                w.Write(roomId);
                                w.Write(others.Count);
                                foreach (Client other in others)
                                {
                                    w.Write(other.UserId);
                                    w.Write(other.UserName);
                                }
                            }));
                            byte[] entered = RelayProtocol.Build(RelayProtocol.UserAtRoom, w => { w.Write(client.UserId); w.Write(client.UserName); w.Write(true); });
                            foreach (Client other in others)
                            {
                                other.Send(entered);
                            }
                            break;
                        }
                    case RelayProtocol.LeaveRoom:
                        {
                            int roomId = r.ReadInt32();
                            if (roomId == -1 || roomId == client.RoomId)
                            {
                                LeaveRoom(client);
                            }
                            break;
                        }
                    case RelayProtocol.Logout:
                        LeaveRoom(client);
                        Log("user " + client.UserId + " logged out");
                        client.UserId = -1;
                        client.UserName = "";
                        break;
                    case RelayProtocol.Text:
                        {
                            int to = r.ReadInt32();
                            bool secret = r.ReadBoolean();
                            string message = r.ReadString();
                            int from = client.UserId;
                            byte[] frame = RelayProtocol.Build(RelayProtocol.TextFrom, w => { w.Write(from); w.Write(to); w.Write(secret); w.Write(message); });
                            foreach (Client target in Targets(client, to))
                            {
                                target.Send(frame);
                            }
                            break;
                        }
                    case RelayProtocol.Buffer:
                        {
                            int to = r.ReadInt32();
                            byte[] data = RelayProtocol.ReadBytes(r);
                            int from = client.UserId;
                            byte[] frame = RelayProtocol.Build(RelayProtocol.BufferFrom, w => { w.Write(from); RelayProtocol.WriteBytes(w, data, data.Length); });
                            foreach (Client target in Targets(client, to))
                            {
                                target.Send(frame);
                            }
                            break;
                        }
                    case RelayProtocol.BufferEx:
                        {
                            int to = r.ReadInt32();
                            byte[] data = RelayProtocol.ReadBytes(r);
                            int wParam = r.ReadInt32();
                            int lParam = r.ReadInt32();
                            r.ReadInt32();
                            int taskId = r.ReadInt32();
                            int from = client.UserId;
                            byte[] frame = RelayProtocol.Build(RelayProtocol.BufferExFrom, w =>
                            {
                                w.Write(from);
                                RelayProtocol.WriteBytes(w, data, data.Length);
                                w.Write(wParam);
                                w.Write(lParam);
                                w.Write(taskId);
                            });
                            foreach (Client target in Targets(client, to))
                            {
                                target.Send(frame);
                            }
                            break;
                        }
                    default:
                        throw new InvalidDataException("unknown op " + op);
                }
            }
        }

        private const int ErrorNotLoggedIn = 208;

        /// <summary>
        /// The users a message goes to: the one named (in the sender's room, or anywhere when the sender is in no room),
        /// or, for -1, everyone else in the sender's room.
        /// </summary>
        private List<Client> Targets(Client sender, int to)
        {
            if (sender.UserId < 0)
            {
                return new List<Client>();
            }
            if (to == -1)
            {
                return sender.RoomId < 0 ? new List<Client>() : InRoom(sender.RoomId, sender);
            }
            return _clients.Where(c => c.UserId == to && c != sender && (sender.RoomId < 0 || c.RoomId == sender.RoomId)).ToList();
        }

        private List<Client> InRoom(int roomId, Client except)
        {
            return _clients.Where(c => c.RoomId == roomId && c != except && c.UserId >= 0).ToList();
        }

        private void LeaveRoom(Client client)
        {
            if (client.RoomId < 0)
            {
                return;
            }
            List<Client> others = InRoom(client.RoomId, client);
            Log("user " + client.UserId + " left room " + client.RoomId);
            client.RoomId = -1;
            byte[] left = RelayProtocol.Build(RelayProtocol.UserAtRoom, w => { w.Write(client.UserId); w.Write(client.UserName); w.Write(false); });
            foreach (Client other in others)
            {
                other.Send(left);
            }
        }

        private static void Log(string text)
        {
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + text);
        }
    }
}
