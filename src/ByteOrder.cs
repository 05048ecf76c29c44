/// <summary>
/// Big-endian conversions: FLV and MP3 headers store their numbers most significant byte first.
/// </summary>
internal static class ByteOrder
{
    public static uint ToUInt32(byte[] buffer, int offset)
    {
        return ((uint)buffer[offset] << 24) | ((uint)buffer[offset + 1] << 16) | ((uint)buffer[offset + 2] << 8) | buffer[offset + 3];
    }

    public static byte[] GetBytes(uint value)
    {
        return new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
    }
}
