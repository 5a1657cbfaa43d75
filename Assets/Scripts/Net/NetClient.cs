using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Message;

namespace Net
{
    /// <summary>
    /// TCP client of the home server. A frame is [ushort length][int msgId][protobuf body] (the last two as
    /// ProtoMsgHeader.WriteMsg writes them); a receive thread queues the frames, the game thread dispatches them.
    /// </summary>
    public class NetClient
    {
        /// <summary>
        /// A received message: its id and the frame (id + body) that ProtoMsgHeader.GetMsg reads.
        /// </summary>
        public class MsgNode
        {
            public int msgId;
            public MemoryStream memStream;
            public int length;
        }

        private TcpClient __tcpClient;
        private NetworkStream __stream;
        /// <summary>
        /// volatile because the receive thread writes it while the game thread reads it.
        /// </summary>
        private volatile bool __connected;
        private readonly Queue<MsgNode> __msgQueue = new Queue<MsgNode>();

        public bool Connect(string ip, int port)
        {
            try
            {
                __tcpClient = new TcpClient();
                __tcpClient.Connect(ip, port);
            }
            catch (Exception e) when (e is SocketException || e is ArgumentException)
            {
                // Only address and socket failures return false; any other exception reaches the
                // caller.
                return false;
            }
            __stream = __tcpClient.GetStream();
            __connected = true;
            // A background thread, so it does not keep the process alive on exit.
            new Thread(ReceiveLoop) { IsBackground = true, Name = "NetClient" }.Start();
            return true;
        }

        public bool IsConnected()
        {
            return __connected;
        }

        public void Send(int msgId, object msg)
        {
            // After Close or a dropped connection, sends are ignored.
            if (!__connected) return;
            try
            {
                WriteFrame(__stream, msgId, msg);
            }
            catch (IOException)
            {
                // A write failure closes the connection, which also ends the receive loop.
                Close();
            }
        }

        public void Close()
        {
            __connected = false;
            __tcpClient?.Close();
        }

        /// <summary>
        /// Hands every received message to handler, on the calling (game) thread.
        /// </summary>
        public void DispatchMsgs(Action<MsgNode> handler)
        {
            while (true)
            {
                MsgNode node;
                // The lock is held only for the dequeue, so a slow handler never blocks the
                // receive thread.
                lock (__msgQueue)
                {
                    if (__msgQueue.Count == 0) return;
                    node = __msgQueue.Dequeue();
                }
                // The loop runs until the queue is empty, so messages that arrive while handlers
                // run are handled in the same call.
                handler(node);
            }
        }

        private void ReceiveLoop()
        {
            try
            {
                MsgNode node;
                // null means the peer closed the stream; the loop then ends.
                while ((node = ReadFrame(__stream)) != null)
                {
                    lock (__msgQueue) __msgQueue.Enqueue(node);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            // Reached on end of stream, on an IO error, or after Close disposes the client.
            __connected = false;
        }

        /// <summary>
        /// Writes one frame; ProtoMsgHeader's shared buffer is locked while in use.
        /// </summary>
        public static void WriteFrame(Stream stream, int msgId, object msg)
        {
            // The lock covers both writes, so frames from different threads are not interleaved
            // and the shared buffer is not reused mid-send.
            lock (ProtoMsgHeader.memWriter)
            {
                byte[] bytes = ProtoMsgHeader.WriteMsg(msgId, msg, out ushort length);
                // BitConverter uses machine byte order; ReadFrame decodes the header the same way.
                stream.Write(BitConverter.GetBytes(length), 0, 2);
                stream.Write(bytes, 0, length);
            }
        }

        /// <summary>
        /// Reads one frame; null when the stream has ended.
        /// </summary>
        public static MsgNode ReadFrame(Stream stream)
        {
            byte[] head = new byte[2];
            if (!ReadFull(stream, head)) return null;
            // The length counts the id and body, not the 2-byte header itself; e.g. a header of 30
            // means 30 more bytes follow.
            byte[] bytes = new byte[BitConverter.ToUInt16(head, 0)];
            if (!ReadFull(stream, bytes)) return null;
            return new MsgNode { msgId = ProtoMsgHeader.GetMsgId(bytes, 0), memStream = new MemoryStream(bytes), length = bytes.Length };
        }

        private static bool ReadFull(Stream stream, byte[] buffer)
        {
            for (int read = 0, n; read < buffer.Length; read += n)
            {
                // Read may return fewer bytes than asked, so the loop goes on until the buffer is
                // full; 0 means the stream has ended.
                if ((n = stream.Read(buffer, read, buffer.Length - read)) <= 0) return false;
            }
            return true;
        }
    }
}
