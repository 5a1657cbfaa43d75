namespace Utils
{
    /// <summary>
    /// Reads numbers out of byte buffers in the order BinaryWriter writes them (little-endian).
    /// </summary>
    public static class BitTool
    {
        /// <summary>
        /// Reads the int32 at offset and moves offset past it.
        /// </summary>
        public static int ReadInt32(byte[] bytes, ref int offset)
        {
            // Lowest byte first, so 01 00 00 00 reads as 1. Four bytes must remain past offset.
            int value = bytes[offset] | bytes[offset + 1] << 8 | bytes[offset + 2] << 16 | bytes[offset + 3] << 24;
            offset += 4;
            return value;
        }
    }
}
