/// <summary>
/// Computes a table-driven, MSB-first CRC with polynomial 0x04C11DB7, initial value 0, and no final
/// XOR or bit reflection. The static constructor builds the table once.
/// </summary>
public static class Crc32
{
    private static uint[] table;

    static Crc32()
    {
        table = new uint[256];

        for (uint index = 0; index < 256; index++)
        {
            uint value = index << 24;

            for (uint bit = 0; bit < 8; bit++)
                value = (value & 0x80000000) != 0 ? (value << 1) ^ 0x04C11DB7 : value << 1;

            table[index] = value;
        }
    }

    public static uint ComputeCrc(byte[] data, int offset, int length)
    {
        uint crc = 0;

        for (int i = 0; i < length; i++)
            crc = table[((crc >> 24) ^ data[offset + i]) & 0xFF] ^ (crc << 8);

        return crc;
    }
}
