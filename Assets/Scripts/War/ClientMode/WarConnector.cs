/*
 * Carries the client side of a battle. Connect opens the socket and starts a background thread,
 * which splits the stream into packets and queues them under a lock. The game thread drains that
 * queue with Receive. The input methods queue commands, which Post packs into one frame message,
 * and Send prefixes each payload with its length. Close, a failed write or the end of the stream
 * clears the connected flag; after that, sends are skipped without error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using SMessage;
using UnityEngine;
using War.ClientMode.FrameInput;

namespace War.ClientMode
{
    /// <summary>
    /// 与战斗服的TCP连接。每个包在线上为 [ushort 长度][包]，包以 SSidMsg 头（消息号、玩家sid）开始；
    /// 接收线程排队，游戏线程按序取出。
    /// 也是本地玩家的帧输入：操作攒到 Post 时作为一个输入帧（SFrameMsg + SFrameCommand[]）发出
    /// </summary>
    public class WarConnector : IWarFrameInput
    {
        public const byte MOVE = 1;         //value: 朝向角度（0为+z，顺时针）
        public const byte END_MOVE = 2;
        public const byte SKILL = 3;        //value: 技能下标
        public const byte TALENT = 4;       //value: 天赋下标

        /// <summary>
        /// Stamped on every header and command sent.
        /// </summary>
        private ushort __playerSid;
        private List<SFrameCommand> __commands = new List<SFrameCommand>();
        /// <summary>
        /// Movement state, used to drop repeated Move calls that have the same rounded angle.
        /// </summary>
        private bool __isMoving;
        private int __lastRotate;
        private TcpClient __tcpClient;
        private NetworkStream __stream;
        /// <summary>
        /// Volatile because the receive thread clears it while the game thread reads it.
        /// </summary>
        private volatile bool __connected;
        /// <summary>
        /// Shared with the receive thread and always accessed under a lock on itself.
        /// </summary>
        private readonly Queue<byte[]> __packets = new Queue<byte[]>();

        public WarConnector(ushort playerSid)
        {
            __playerSid = playerSid;
        }

        public bool Connect(string ip, int port)
        {
            try
            {
                __tcpClient = new TcpClient();
                // Disables Nagle batching so each small frame message goes out at once.
                __tcpClient.NoDelay = true;
                __tcpClient.Connect(ip, port);
            }
            catch (Exception e) when (e is SocketException || e is ArgumentException)
            {
                // Only socket and argument errors are turned into false; any other exception
                // propagates.
                return false;
            }
            __stream = __tcpClient.GetStream();
            __connected = true;
            // A background thread, so it does not keep the process alive on exit.
            new Thread(ReceiveLoop) { IsBackground = true, Name = "WarConnector" }.Start();
            return true;
        }

        public bool IsConnected()
        {
            return __connected;
        }

        public unsafe void Send(byte* data, int length)
        {
            if (!__connected) return;
            byte[] bytes = new byte[length + 2];
            // Little-endian length prefix: a 300-byte payload writes 0x2C, then 0x01. The length
            // must fit in 16 bits.
            bytes[0] = (byte)length;
            bytes[1] = (byte)(length >> 8);
            for (int i = 0; i < length; ++i) bytes[i + 2] = data[i];
            try
            {
                __stream.Write(bytes, 0, bytes.Length);
            }
            catch (IOException)
            {
                // A failed write drops the connection.
                Close();
            }
        }

        /// <summary>
        /// 取出下一个收到的包，没有则返回null
        /// </summary>
        public byte[] Receive()
        {
            lock (__packets) return __packets.Count == 0 ? null : __packets.Dequeue();
        }

        /// <summary>
        /// 发送只有消息头的包
        /// </summary>
        public unsafe void Send(ushort msgId)
        {
            SSidMsg msg = new SSidMsg();
            msg.id = msgId;
            msg.playerSid = __playerSid;
            Send((byte*)&msg, sizeof(SSidMsg));
        }

        public void BeginMove()
        {
            // Resets the last angle so the next Move is not dropped as a repeat while already
            // moving.
            __lastRotate = int.MinValue;
        }

        public void Move(float rotate)
        {
            // Rounded to whole degrees, so 44.6 and 45.2 both give 45. An unchanged angle while
            // moving sends nothing.
            int value = Mathf.RoundToInt(rotate);
            if (__isMoving && value == __lastRotate) return;
            __isMoving = true;
            __lastRotate = value;
            __Push(MOVE, value);
        }

        public void EndMove()
        {
            // Only a started move is ended, so repeated EndMove calls send a single END_MOVE.
            if (!__isMoving) return;
            __isMoving = false;
            __Push(END_MOVE, 0);
        }

        public void OnSkillInput(int index)
        {
            __Push(SKILL, index);
        }

        public void OnAddTalent(int index)
        {
            __Push(TALENT, index);
        }

        /// <summary>
        /// 把攒下的操作作为一个输入帧发出（每帧调用）
        /// </summary>
        public unsafe void Post()
        {
            int count = __commands.Count;
            if (count == 0) return;
            // The header is followed directly by the commands. Three commands take
            // sizeof(SFrameMsg) + 3·sizeof(SFrameCommand) bytes, built on the stack.
            int size = sizeof(SFrameMsg) + count * sizeof(SFrameCommand);
            byte* buffer = stackalloc byte[size];
            SFrameMsg* msg = (SFrameMsg*)buffer;
            msg->id = Message.MessageId.MSG_C2S_INPUT_FRAME;
            msg->playerSid = __playerSid;
            msg->frameIndex = 0;
            msg->commandCount = (ushort)count;
            SFrameCommand* commands = (SFrameCommand*)(buffer + sizeof(SFrameMsg));
            for (int i = 0; i < count; ++i) commands[i] = __commands[i];
            // Cleared even if Send then skips because the link is down, so those inputs are not
            // sent later.
            __commands.Clear();
            Send(buffer, size);
        }

        private void __Push(byte type, int value)
        {
            SFrameCommand command = new SFrameCommand();
            command.playerSid = __playerSid;
            command.type = type;
            command.value = value;
            __commands.Add(command);
        }

        public void Close()
        {
            // Closing the client also breaks the receive thread's blocking read, which ends its
            // loop.
            __connected = false;
            if (__tcpClient != null) __tcpClient.Close();
        }

        private void ReceiveLoop()
        {
            try
            {
                byte[] head = new byte[2];
                // Each packet is a two-byte length followed by that many bytes. A zero length
                // queues an empty array.
                while (ReadFull(head))
                {
                    byte[] packet = new byte[head[0] | head[1] << 8];
                    // The stream ended partway through a packet; the partial packet is discarded.
                    if (!ReadFull(packet)) break;
                    lock (__packets) __packets.Enqueue(packet);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            // Reached on end of stream, on read errors, or after Close.
            __connected = false;
        }

        private bool ReadFull(byte[] buffer)
        {
            for (int read = 0, n; read < buffer.Length; read += n)
            {
                // Read may return fewer bytes than asked, so it loops. A result of 0 means the
                // peer closed the stream.
                if ((n = __stream.Read(buffer, read, buffer.Length - read)) <= 0) return false;
            }
            return true;
        }
    }
}
