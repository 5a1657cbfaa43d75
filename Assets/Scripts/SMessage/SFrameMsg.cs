/*
 * Packed ten-byte frame header; commandCount SFrameCommand records of seven bytes each follow it
 * in the same buffer.
 */
using System.Runtime.InteropServices;

namespace SMessage
{
    /// <summary>
    /// 帧消息头：客户端上传的操作（MSG_C2S_INPUT_FRAME）或服务器广播的一帧（MSG_S2C_UPDATE_FRAME），
    /// 后面紧跟 commandCount 个 SFrameCommand
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SFrameMsg
    {
        public ushort id;
        public ushort playerSid;
        public int frameIndex;
        public ushort commandCount;
    }
}
