/// <summary>
/// Reads a header field by field from the top of a 64-bit value.
/// </summary>
internal static class BitReader
{
    /// <summary>
    /// Returns the top count bits and shifts them out, so the next call reads the following field.
    /// </summary>
    public static int Read(ref ulong value, int count)
    {
        int result = (int)(value >> (64 - count));
        value <<= count;
        return result;
    }
}
