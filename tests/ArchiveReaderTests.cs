/*
 * Builds small FLV files byte by byte in a fresh temporary folder, runs ArchiveReader over each
 * and checks the audio it writes to target. WriteFlv lays out the container, while Mp3Frame and
 * BigEndian supply its contents. Parse runs the reader and hands it back for assertions on
 * HasOutput and Warnings. One test also checks Crc32 against a known value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

public sealed class ArchiveReaderTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own GUID-named folder, so no two instances share files; Dispose
    /// removes the folder with everything in it.
    /// </summary>
    private readonly string directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
    private readonly string target;

    public ArchiveReaderTests()
    {
        Directory.CreateDirectory(directory);
        target = Path.Combine(directory, "audio.out");
    }

    public void Dispose()
    {
        Directory.Delete(directory, true);
    }

    // MPEG-1 layer III at 44100 Hz: 0x90 is 128 kbps (417 bytes a frame), 0x50 is 64 kbps (208).
    private static byte[] Mp3Frame(byte bitRateBits, int length)
    {
        byte[] frame = new byte[length];
        frame[0] = 0xFF;
        frame[1] = 0xFB;
        frame[2] = bitRateBits;
        return frame;
    }

    private static byte[] BigEndian(int value, int size)
    {
        // Writes the low size bytes of value, most significant first: BigEndian(500, 3) gives 00
        // 01 F4.
        return Enumerable.Range(0, size).Select(i => (byte)(value >> (8 * (size - 1 - i)))).ToArray();
    }

    // One audio tag per payload, each starting with the given format byte.
    private string WriteFlv(byte format, IEnumerable<byte[]> payloads, byte[] tail = null)
    {
        // These are the 9-byte FLV header (signature, version 1, flag 4 for audio, header size 9)
        // followed by the zero size of the tag before the first.
        List<byte> file = new List<byte> { (byte)'F', (byte)'L', (byte)'V', 1, 4, 0, 0, 0, 9, 0, 0, 0, 0 };
        foreach (byte[] payload in payloads)
        {
            file.Add(8);
            // The data size counts the format byte as well as the payload; the 7 zero bytes after
            // it are the timestamp and stream id.
            file.AddRange(BigEndian(payload.Length + 1, 3));
            file.AddRange(new byte[7]);
            file.Add(format);
            file.AddRange(payload);
            // The size of the tag just written is 11 header bytes plus the data size, so
            // payload.Length + 12.
            file.AddRange(BigEndian(payload.Length + 12, 4));
        }
        // The tail is added raw, so a test can append a malformed tag.
        file.AddRange(tail ?? new byte[0]);
        string path = Path.Combine(directory, "video.flv");
        File.WriteAllBytes(path, file.ToArray());
        return path;
    }

    private ArchiveReader Parse(string flv)
    {
        ArchiveReader reader = new ArchiveReader(flv);
        // The callback points the output at target and returns true. The reader is disposed before
        // it is returned, so assertions read target only after the reader has finished with it.
        reader.Parse((ref string path) => { path = target; return true; });
        reader.Dispose();
        return reader;
    }

    [Fact]
    public void Mp3AudioComesOutAsTheFramesWentIn()
    {
        byte[][] frames = { Mp3Frame(0x90, 417), Mp3Frame(0x90, 417) };

        // 0x2F puts codec 2 in the high nibble of the format byte; when every frame has the same
        // bit rate, the output is the frames alone.
        ArchiveReader reader = Parse(WriteFlv(0x2F, frames));

        Assert.True(reader.HasOutput());
        Assert.Equal(frames.SelectMany(f => f), File.ReadAllBytes(target));
    }

    [Fact]
    public void EarlyBitrateChangeGetsXingHeaderWithFrameCount()
    {
        byte[][] frames = { Mp3Frame(0x90, 417), Mp3Frame(0x50, 208), Mp3Frame(0x90, 417) };

        Parse(WriteFlv(0x2F, frames));

        byte[] output = File.ReadAllBytes(target);
        // The header frame is 64 kbps (208 bytes); its data starts after 4 + 32 bytes of side info.
        Assert.Equal(new byte[] { 0xFF, 0xFA, 0x50, 0x00 }, output.Take(4));
        // A fourth byte of 0x00 means stereo, which gives MPEG-1 layer III 32 bytes of side info;
        // after the tag's 4 bytes and 4 bytes of flags come the frame count at 44 and the byte
        // count at 48.
        Assert.Equal("Xing", Encoding.ASCII.GetString(output, 36, 4));
        // 3 counts the input frames, not the header frame.
        Assert.Equal(BigEndian(3, 4), output.Skip(44).Take(4));
        // 1042 is 417 + 208 + 417, the bytes of the three input frames.
        Assert.Equal(BigEndian(1042, 4), output.Skip(48).Take(4));
        Assert.Equal(frames.SelectMany(f => f), output.Skip(208));
    }

    [Fact]
    public void Format10GoesToTheRawWriter()
    {
        byte[][] payloads = { new byte[] { 0, 0x12, 0x10 }, new byte[] { 1, 0xAA, 0xBB, 0xCC } };

        // 0xAF puts codec 10 in the high nibble; the output is every byte after each format byte,
        // including the leading 0 and 1.
        ArchiveReader reader = Parse(WriteFlv(0xAF, payloads));

        Assert.True(reader.HasOutput());
        Assert.Equal(payloads.SelectMany(p => p), File.ReadAllBytes(target));
    }

    [Fact]
    public void UnsupportedFormatGivesWarningAndNoOutput()
    {
        // Codec 1 (0x12) is refused: one warning is raised, no output is produced, and target is
        // not created.
        ArchiveReader reader = Parse(WriteFlv(0x12, new[] { new byte[] { 1, 2, 3 } }));

        Assert.False(reader.HasOutput());
        Assert.Single(reader.Warnings());
        Assert.False(File.Exists(target));
    }

    [Fact]
    public void FileWithoutSignatureIsRejected()
    {
        string path = Path.Combine(directory, "video.flv");
        File.WriteAllBytes(path, Encoding.ASCII.GetBytes("NOT AN FLV FILE"));

        using (ArchiveReader reader = new ArchiveReader(path))
            Assert.Throws<ArgumentException>(() => reader.Parse((ref string p) => true));
    }

    [Fact]
    public void TagCutShortEndsTheParse()
    {
        byte[] frame = Mp3Frame(0x90, 417);
        // A tag header that announces 500 bytes, followed by only 10.
        byte[] cutTag = new byte[] { 8, 0, 1, 0xF4, 0, 0, 0, 0, 0, 0, 0 }.Concat(new byte[10]).ToArray();

        // The cut tag announces 0x0001F4 = 500 data bytes but only 10 follow; the parse stops
        // there without throwing, and only the complete frame before it reaches target.
        Parse(WriteFlv(0x2F, new[] { frame }, cutTag));

        Assert.Equal(frame, File.ReadAllBytes(target));
    }

    [Fact]
    public void Crc32MatchesTheUnreflectedCheckValue()
    {
        byte[] data = Encoding.ASCII.GetBytes("123456789");

        // The nine ASCII digits are the usual CRC test input, summed here from offset 0 over their
        // full length.
        Assert.Equal(0x89A1897Fu, Crc32.ComputeCrc(data, 0, data.Length));
    }
}
