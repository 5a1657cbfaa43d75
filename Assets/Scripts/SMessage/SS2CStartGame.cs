/*
 * Packed eight-byte start message carrying the random seed shared by every client.
 */
using System.Runtime.InteropServices;

namespace SMessage
{
    /// <summary>
    /// 开始游戏逻辑，带各端相同的随机种子
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SS2CStartGame
    {
        public ushort id;
        public ushort playerSid;
        public uint randomSeed;
    }
}
