/*
 * Packed seven-byte player input: sender id, input type byte and a 32-bit value.
 */
using System.Runtime.InteropServices;

namespace SMessage
{
    /// <summary>
    /// 一个玩家的一个操作（类型见 NetFrameInput）
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SFrameCommand
    {
        public ushort playerSid;
        public byte type;
        public int value;
    }
}
