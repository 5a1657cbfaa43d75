/*
 * Two 16-bit fields laid out in order without padding, four bytes in all.
 */
using System.Runtime.InteropServices;

namespace SMessage
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SSidMsg
    {
        public ushort id;
        public ushort playerSid;
    }
}
