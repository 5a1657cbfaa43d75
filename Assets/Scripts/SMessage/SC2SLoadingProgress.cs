/*
 * Packed five-byte message: two ushorts, then one byte of load progress from 0 to 100.
 */
using System.Runtime.InteropServices;

namespace SMessage
{
    /// <summary>
    /// 加载进度（0-100），客户端上报，服务器转发给房间内所有人
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC2SLoadingProgress
    {
        public ushort id;
        public ushort playerSid;
        public byte loadingProgress;
    }
}
