/// <summary>
/// Transforms data in place and returns it. Each byte is XORed with key[1], with the previous input
/// byte plus 3, and with a byte from a linear congruential generator seeded from key[0], key[2] and
/// the length.
/// </summary>
internal static class ByteScrambler
{
    public static byte[] Transform(byte[] key, byte[] data)
    {
        byte seed = key[1];
        int length = data.Length;
        byte previous = (byte)((length + 11) ^ (seed + 7));
        uint state = ((uint)key[0] | ((uint)key[2] << 8)) + ((uint)previous << 3);
        ushort randomBits = 0;

        for (int index = 0; index < length; index++)
        {
            if ((index & 1) == 0)
            {
                state = state * 214013u + 2531011u;
                // Each generator step gives 16 bits: the low byte masks an even index and the high
                // byte masks the odd index after it.
                randomBits = (ushort)(state >> 16);
            }

            byte mask = (byte)randomBits;
            randomBits >>= 8;

            byte current = data[index];
            data[index] = (byte)(current ^ seed ^ (previous + 3) ^ mask);
            previous = current;
        }

        return data;
    }
}
