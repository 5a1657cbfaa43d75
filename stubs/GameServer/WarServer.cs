// Stand-in of the game's server (not part of the game).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using com.storm.message;
using com.storm.message.pvp;
using Message;
using SMessage;

namespace GameServer
{
    /// <summary>
    /// The war server: a lockstep relay on 127.0.0.1. Packets travel as [ushort length][packet], each packet starting
    /// with the SSidMsg header (message id, player sid). A room waits until its human members have entered (start
    /// loading) and loaded (start game with a seed), then sends one frame every frameSeconds with the inputs received
    /// since the last one, asks for the world hash now and then, and hands each war result to resultHandler.
    /// Robot members have no connection.
    /// </summary>
    public class WarServer
    {
        public const int HASH_FRAMES = 100;

        private class Member
        {
            public MemberMsgInfo info;
            public Room room;
            public NetworkStream stream;
            public bool loaded;
            public bool resultSent;
        }

        private class Room
        {
            public string roomId;
            public List<Member> humans = new List<Member>();
            public List<SFrameCommand> commands = new List<SFrameCommand>();
            public Dictionary<int, int> hashes = new Dictionary<int, int>();
            public int frameIndex;
            public bool started;
            public bool over;
        }

        private readonly Dictionary<int, Member> __members = new Dictionary<int, Member>();
        private TcpListener __listener;
        private int __nextUid = 1;
        private int __nextRoom = 1;

        public int port { get; private set; }

        /// <summary>
        /// Seconds between two frames (the client's logicElapse; smaller runs a match faster than real time).
        /// </summary>
        public double frameSeconds = 0.066;

        /// <summary>
        /// A player's war result (playerId, the result the client reported).
        /// </summary>
        public Action<string, WCBattleFinishRequest> resultHandler;

        public void Start(int port)
        {
            __listener = new TcpListener(IPAddress.Loopback, port);
            __listener.Start();
            this.port = ((IPEndPoint)__listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            __listener.Stop();
            lock (__members)
                foreach (Member member in __members.Values) member.stream?.Close();
        }

        /// <summary>
        /// Makes a room of both groups' members: gives each a war sid (uid) and fills the room ids and this server's address.
        /// </summary>
        public void CreateRoom(NotifyWarInfoResponse msg)
        {
            lock (__members)
            {
                var room = new Room { roomId = "room" + __nextRoom++ };
                foreach (MemberMsgInfo info in msg.groupInfos1.memberInfos.Concat(msg.groupInfos2.memberInfos))
                {
                    info.uid = __nextUid++;
                    var member = new Member { info = info, room = room };
                    __members[info.uid] = member;
                    if (!info.robot) room.humans.Add(member);
                }
                msg.roomId = room.roomId;
                msg.pvpRoomId = "pvp" + room.roomId;
                msg.ip = "127.0.0.1";
                msg.port = port;
            }
        }

        private static void Log(string text)
        {
            Console.WriteLine("[war] " + text);
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient client = __listener.AcceptTcpClient();
                    client.NoDelay = true;
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { }      // stopped before the first accept
        }

        private void Serve(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            Member member = null;
            try
            {
                byte[] packet;
                while ((packet = Read(stream)) != null)
                {
                    SSidMsg head = MemoryMarshal.Read<SSidMsg>(packet);
                    lock (__members)
                    {
                        if (member == null && (!__members.TryGetValue(head.playerSid, out member) || member.info.robot)) break;
                        OnPacket(member, stream, head.id, packet);
                    }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            client.Close();
            if (member == null) return;
            lock (__members)
            {
                member.stream = null;
                if (member.room.humans.All(m => m.stream == null)) member.room.over = true;
            }
        }

        private void OnPacket(Member member, NetworkStream stream, ushort id, byte[] packet)
        {
            Room room = member.room;
            switch (id)
            {
                case MessageId.MSG_C2S_ENTER_ROOM:
                    member.stream = stream;
                    Log(room.roomId + ": " + member.info.name + " entered");
                    if (!room.humans.All(m => m.stream != null)) break;
                    Broadcast(room, Bytes(new SSidMsg { id = MessageId.MSG_S2C_START_LOADING }));
                    foreach (Member robot in __members.Values.Where(m => m.room == room && m.info.robot))   // robots have nothing to load
                        Broadcast(room, Bytes(new SC2SLoadingProgress { id = MessageId.MSG_C2S_LOADING_PROGRESS, playerSid = (ushort)robot.info.uid, loadingProgress = 100 }));
                    break;
                case MessageId.MSG_C2S_LOADING_PROGRESS:
                    Broadcast(room, packet);
                    break;
                case MessageId.MSG_C2S_LOAD_COMPLETE:
                    member.loaded = true;
                    if (!room.started && room.humans.All(m => m.loaded)) StartGame(room);
                    break;
                case MessageId.MSG_C2S_INPUT_FRAME:
                    int count = MemoryMarshal.Read<SFrameMsg>(packet).commandCount;
                    for (int i = 0; i < count; i++)
                    {
                        SFrameCommand command = MemoryMarshal.Read<SFrameCommand>(packet.AsSpan(Unsafe.SizeOf<SFrameMsg>() + i * Unsafe.SizeOf<SFrameCommand>()));
                        command.playerSid = (ushort)member.info.uid;
                        room.commands.Add(command);
                    }
                    break;
                case MessageId.MSG_C2S_HASH_VALUE:
                    SC2SHashValue hash = MemoryMarshal.Read<SC2SHashValue>(packet);
                    if (!room.hashes.TryAdd(hash.frameIndex, hash.hashValue) && room.hashes[hash.frameIndex] != hash.hashValue)
                        Log(room.roomId + ": out of sync at frame " + hash.frameIndex);
                    break;
                case MessageId.MSG_C2S_WAR_RESULT:
                    OnWarResult(member, packet);
                    break;
            }
        }

        private void StartGame(Room room)
        {
            room.started = true;
            uint seed = (uint)Environment.TickCount | 1;
            Log(room.roomId + ": start, seed " + seed);
            Broadcast(room, Bytes(new SS2CStartGame { id = MessageId.MSG_S2C_START_GAME, randomSeed = seed }));
            new Thread(() => FrameLoop(room)) { IsBackground = true }.Start();
        }

        /// <summary>
        /// One frame every frameSeconds with the commands received since the last frame, until the room is over.
        /// </summary>
        private void FrameLoop(Room room)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (true)
            {
                double wait = (room.frameIndex + 1) * frameSeconds - clock.Elapsed.TotalSeconds;
                if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
                lock (__members)
                {
                    if (room.over) return;
                    int headSize = Unsafe.SizeOf<SFrameMsg>(), commandSize = Unsafe.SizeOf<SFrameCommand>();
                    byte[] frame = new byte[headSize + room.commands.Count * commandSize];
                    var head = new SFrameMsg { id = MessageId.MSG_S2C_UPDATE_FRAME, frameIndex = room.frameIndex++, commandCount = (ushort)room.commands.Count };
                    MemoryMarshal.Write(frame, in head);
                    for (int i = 0; i < room.commands.Count; i++)
                    {
                        SFrameCommand command = room.commands[i];
                        MemoryMarshal.Write(frame.AsSpan(headSize + i * commandSize), in command);
                    }
                    room.commands.Clear();
                    Broadcast(room, frame);
                    if (room.frameIndex % HASH_FRAMES == 0) Broadcast(room, Bytes(new SSidMsg { id = MessageId.MSG_S2C_REQUEST_HASH_VALUE }));
                }
            }
        }

        /// <summary>
        /// SC2SWarResult: sid, hash, win camp, data length, then the data ProtoMsgHeader.WriteMsg(id, index, msg) wrote.
        /// </summary>
        private void OnWarResult(Member member, byte[] packet)
        {
            const int dataOffset = 11;
            int hash = BitConverter.ToInt32(packet, 4);
            int dataLength = BitConverter.ToUInt16(packet, 9);
            // GetMsg skips 4 bytes (here the index after the message id) and reads the body
            var result = ProtoMsgHeader.GetMsg<WCBattleFinishRequest>(new MemoryStream(packet, dataOffset + 4, dataLength - 4), dataLength - 4);
            Log(member.room.roomId + ": result of " + member.info.name + ": win camp " + (sbyte)packet[8] + ", scores "
                + result.groupInfo1.teamScore + ":" + result.groupInfo2.teamScore + ", " + result.time + " s, hash " + hash);
            member.resultSent = true;
            if (member.room.humans.All(m => m.resultSent)) member.room.over = true;
            resultHandler?.Invoke(member.info.playerId, result);
        }

        private static byte[] Bytes<T>(T msg) where T : struct
        {
            byte[] bytes = new byte[Unsafe.SizeOf<T>()];
            MemoryMarshal.Write(bytes, in msg);
            return bytes;
        }

        private static void Broadcast(Room room, byte[] packet)
        {
            byte[] frame = new byte[packet.Length + 2];
            BitConverter.GetBytes((ushort)packet.Length).CopyTo(frame, 0);
            packet.CopyTo(frame, 2);
            foreach (Member member in room.humans)
            {
                try
                {
                    member.stream?.Write(frame, 0, frame.Length);
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                {
                    member.stream = null;
                }
            }
        }

        private static byte[] Read(Stream stream)
        {
            byte[] head = new byte[2];
            if (!ReadFull(stream, head)) return null;
            byte[] packet = new byte[BitConverter.ToUInt16(head, 0)];
            return ReadFull(stream, packet) ? packet : null;
        }

        private static bool ReadFull(Stream stream, byte[] buffer)
        {
            for (int read = 0, n; read < buffer.Length; read += n)
            {
                if ((n = stream.Read(buffer, read, buffer.Length - read)) <= 0) return false;
            }
            return true;
        }
    }
}
