/*
 * Byte-packed reply to the battle server carrying the world hash computed at a given frame.
 */
using System.Runtime.InteropServices;

namespace SMessage
{
    /// <summary>
    /// 回应服务器的哈希请求：运行到第 frameIndex 帧时的世界哈希
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC2SHashValue
    {
        public ushort id;
        public ushort playerSid;
        public int frameIndex;
        public int hashValue;
    }
}
