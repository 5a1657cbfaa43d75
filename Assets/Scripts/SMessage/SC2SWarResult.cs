/*
 * Packed war-result message whose data buffer is NET_MAX_DATA_SIZE bytes long, of which only
 * dataLength bytes are used.
 */
using System.Runtime.InteropServices;

namespace SMessage
{
    /// <summary>
    /// 战斗结果：世界哈希、胜利阵营和结算数据（ProtoMsgHeader 写的 WCBattleFinishRequest），只发送 GetSize() 字节
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public unsafe struct SC2SWarResult
    {
        public ushort id;
        public ushort playerSid;
        public int hashValue;
        public byte winCamp;
        public ushort dataLength;
        public fixed byte data[GameDefine.NET_MAX_DATA_SIZE];

        public SC2SWarResult(ushort playerSid, int hashValue, byte winCamp, ushort dataLength, byte* data)
        {
            id = Message.MessageId.MSG_C2S_WAR_RESULT;
            this.playerSid = playerSid;
            this.hashValue = hashValue;
            this.winCamp = winCamp;
            this.dataLength = dataLength;
            // Precondition: data points to at least dataLength bytes, and dataLength is no more
            // than NET_MAX_DATA_SIZE.
            fixed (byte* dest = this.data)
            {
                for (int i = 0; i < dataLength; ++i) dest[i] = data[i];
            }
        }

        public int GetSize()
        {
            // With Pack = 1 the header is 2+2+4+1+2 = 11 bytes, so the result is 11 plus
            // dataLength; 40 data bytes give 51.
            return sizeof(SC2SWarResult) - GameDefine.NET_MAX_DATA_SIZE + dataLength;
        }
    }
}
