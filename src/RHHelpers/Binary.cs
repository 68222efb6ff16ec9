namespace RHHelpers
{
    public static class Binary
    {
        /// <summary>
        /// Reads a little-endian 16-bit value: bytes 0x34, 0x12 give 0x1234.
        /// </summary>
        public static ushort Read16(byte[] data, uint offset)
        {
            return (ushort)(data[offset] | (data[offset + 1] << 8));
        }
    }
}
