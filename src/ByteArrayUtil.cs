/*
 * Copies all of source into destination, starting at offset.
 */
using System;

public static class ByteArrayUtil
{
    public static void CopyInto(byte[] destination, int offset, byte[] source)
    {
        Buffer.BlockCopy(source, 0, destination, offset, source.Length);
    }
}
