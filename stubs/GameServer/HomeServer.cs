// Stand-in of the game's server (not part of the game).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Message;
using Net;
using Newtonsoft.Json;

namespace GameServer
{
    /// <summary>
    /// The home server: reads the client's frames (NetClient's framing, ProtoMsgHeader's id + body), hands each
    /// request to the handler registered for its command id and keeps the players' state in memory. Each area's
    /// handlers live in a HomeServer.*.cs file with a Register* method called from the constructor.
    /// </summary>
    public partial class HomeServer
    {
        private delegate void Handler(Session session, MemoryStream memStream, int length);

        private readonly Dictionary<int, Handler> __handlers = new Dictionary<int, Handler>();
        private readonly List<Session> __sessions = new List<Session>();
        private readonly Dictionary<string, PlayerData> __players;
        private TcpListener __listener;

        public int port { get; private set; }

        public HomeServer(string playersPath)
        {
            __players = JsonConvert.DeserializeObject<List<PlayerData>>(File.ReadAllText(playersPath)).ToDictionary(p => p.account);
            RegisterLogin();
            RegisterMail();
            RegisterUnion();
            RegisterHead();
            RegisterGuide();
            RegisterSettings();
            RegisterHero();
            RegisterRank();
            RegisterActivity();
            RegisterMall();
            RegisterQuest();
            RegisterMatch();
            RegisterFriend();
            RegisterChat();
            RegisterRoom();
        }

        public void Start(int port)
        {
            __listener = new TcpListener(IPAddress.Loopback, port);
            __listener.Start();
            this.port = ((IPEndPoint)__listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true }.Start();
            warServer.Start(0);
        }

        public void Stop()
        {
            __listener.Stop();
            warServer.Stop();
            lock (__sessions) __sessions.ForEach(s => s.tcpClient.Close());
        }

        /// <summary>
        /// Registers the handler of request T under its command id (the default cmd of T).
        /// </summary>
        private void On<T>(Action<Session, T> handler) where T : new()
        {
            int msgId = Convert.ToInt32(typeof(T).GetField("cmd").GetValue(new T()));
            __handlers[msgId] = (session, memStream, length) => handler(session, ProtoMsgHeader.GetMsg<T>(memStream, length));
        }

        private static void Log(string text)
        {
            Console.WriteLine("[server] " + text);
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    var session = new Session(__listener.AcceptTcpClient());
                    lock (__sessions) __sessions.Add(session);
                    new Thread(() => Serve(session)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        /// <summary>
        /// Handles one connection's requests; all handlers run one at a time (they share the state).
        /// </summary>
        private void Serve(Session session)
        {
            try
            {
                NetClient.MsgNode node;
                while ((node = NetClient.ReadFrame(session.stream)) != null)
                {
                    lock (__handlers)
                    {
                        if (__handlers.TryGetValue(node.msgId, out Handler handler)) handler(session, node.memStream, node.length);
                        else Log("no handler for message " + node.msgId);
                    }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            lock (__sessions) __sessions.Remove(session);
            if (session.player != null) session.player.offlineTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            session.tcpClient.Close();
        }
    }
}
