/*
 * Defines message id constants and the framing for protobuf messages, where each message is a
 * 32-bit id followed by the serialized body. WriteMsg builds that layout and GetMsg reads it back.
 * Both WriteMsg overloads share one static writer and its MemoryStream, so each call overwrites
 * the bytes returned by the previous one.
 */
using System.IO;
using ProtoBuf;
using ProtoBuf.Meta;
using Utils;
namespace Message
{
    public class MessageId
    {
        // 帧同步操作，由客户端上传
        public const ushort MSG_C2S_INPUT_FRAME = 1001;

        // 服务器广播按帧号排序的同步指令
        public const ushort MSG_S2C_UPDATE_FRAME = 1002;

        // 客户端请求进入战斗房间
        public const ushort MSG_C2S_ENTER_ROOM = 1003;

        // 服务器指示客户端开始加载游戏资源和数据
        public const ushort MSG_S2C_START_LOADING = 1004;

        // 客户端告知服务器自身资源和数据加载完毕
        public const ushort MSG_C2S_LOAD_COMPLETE = 1005;

        // 服务器指示客户端开始游戏逻辑
        public const ushort MSG_S2C_START_GAME = 1007;

        // 客户端加载进度上报
        public const ushort MSG_C2S_LOADING_PROGRESS = 1008;

        // 服务器发送的世界初始状态
        public const ushort MSG_S2C_INIT_FRAME = 1101;

        // 客户端发送的战斗结果
        public const ushort MSG_C2S_WAR_RESULT = 1105;

        // 服务器请求客户端发送世界哈希值
        public const ushort MSG_S2C_REQUEST_HASH_VALUE = 1106;

        // 客户端发送的世界哈希值
        public const ushort MSG_C2S_HASH_VALUE = 1107;

        // 客户端请求重连
        public const ushort MSG_C2S_RECONNECT = 1108;

        public const ushort MSG_S2C_ERROR = 5000;
    }

    public class UDPMsgHelper
    {
        /// <summary>
        /// Static, so every caller shares this one stream and writer.
        /// </summary>
        public static MemoryStream memStream = new MemoryStream();
        public static BinaryWriter memWriter = new BinaryWriter(memStream);
    }

    public class ProtoMsgHeader
    {
        public static PBMessageSerializer serializer = new PBMessageSerializer();
        public static BinaryWriter memWriter = new BinaryWriter(new MemoryStream());

        /// <summary>
        /// 获取MsgId
        /// </summary>
        public static int GetMsgId(byte[] msgBytes, int offset)
        {
            // Reads the id from the four bytes at offset; BitTool advances only this method's copy
            // of offset, not the caller's.
            return BitTool.ReadInt32(msgBytes, ref offset);
        }

        public static T GetMsg<T>(MemoryStream msgMem, int length) where T : new()
        {
            T message = new T();
            // Expects one message starting at position 0. The body length is length minus the four
            // id bytes, so a 20-byte message deserializes 16 bytes.
            msgMem.Seek(0, SeekOrigin.Begin);
            msgMem.Position += 4; // 跳过 MsgId
            return (T)serializer.Deserialize(msgMem, message, typeof(T), length - 4);
        }


        public static byte[] WriteMsg(int msgId, object msg, out ushort length)
        {
            // Rewinds rather than clearing, so older bytes past the new end stay in the buffer and
            // only length marks where this message ends.
            memWriter.BaseStream.Seek(0, SeekOrigin.Begin);

            memWriter.Write(msgId);
            serializer.Serialize(memWriter.BaseStream, msg);

            MemoryStream memStream = memWriter.BaseStream as MemoryStream;
            length = (ushort)memStream.Position;
            // GetBuffer returns the stream's whole internal array, which can be longer than the
            // message; only the first length bytes belong to it.
            return memStream.GetBuffer();
        }
        /// <summary>
        /// 写Index包
        /// </summary>
        public static byte[] WriteMsg(int msgId,int index, object msg, out ushort length)
        {
            memWriter.BaseStream.Seek(0, SeekOrigin.Begin);

            memWriter.Write(msgId);
            // The index goes in as a second 32-bit value between the id and the body.
            memWriter.Write(index);
            serializer.Serialize(memWriter.BaseStream, msg);

            MemoryStream memStream = memWriter.BaseStream as MemoryStream;
            length = (ushort)memStream.Position;
            return memStream.GetBuffer();
        }

    }
}
