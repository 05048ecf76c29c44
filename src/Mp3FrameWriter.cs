/*
 * Writes MPEG audio chunks to a file while indexing their frames. A constant-bitrate stream is
 * copied unchanged, and a variable-bitrate one gets a seek-table header frame. AppendFrame buffers
 * each chunk and parses its frame headers. Writing is held back until 64 KiB have been seen, a
 * header frame is found in the input, or a bitrate change is detected. If the bitrate changes
 * while writing is still held back, a zeroed placeholder frame goes out first. Close then rewrites
 * it with the frame count, the byte count and a 100-point table.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class Mp3FrameWriter : FrameSink
{
    private string path;
    private FileStream stream;
    private List<string> warnings;
    /// <summary>
    /// Holds chunks that wait to be written while delayWrite is set.
    /// </summary>
    private List<byte[]> chunkBuffer;
    /// <summary>
    /// Holds the start offset of each parsed frame, counted over all chunk bytes from the start of
    /// the audio and excluding any synthesized header frame.
    /// </summary>
    private List<uint> frameOffsets;
    private uint totalFrameLength;
    private bool isVbr;
    private bool delayWrite;
    private bool hasVbrHeader;
    private bool writeVbrHeader;
    private int firstBitRate;
    private int mpegVersion;
    private int sampleRate;
    private int channelMode;
    private uint firstFrameHeader;

    public Mp3FrameWriter(string path, List<string> warnings)
    {
        this.path = path;
        stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read, 65536);
        this.warnings = warnings;
        chunkBuffer = new List<byte[]>();
        frameOffsets = new List<uint>();
        delayWrite = true;
    }

    public void AppendFrame(byte[] chunk, uint timestamp)
    {
        chunkBuffer.Add(chunk);
        ParseFrames(chunk);

        // Holding back ends after 64 KiB; after that point, a new header frame can no longer be
        // placed before the audio.
        if (delayWrite && totalFrameLength >= 65536)
            delayWrite = false;

        if (!delayWrite)
            Flush();
    }

    void FrameSink.Write(byte[] chunk, uint timestamp)
    {
        AppendFrame(chunk, timestamp);
    }

    public void Close()
    {
        Flush();

        // Only a placeholder written earlier is overwritten; a header found in the input is left
        // as is.
        if (writeVbrHeader)
        {
            stream.Seek(0L, SeekOrigin.Begin);
            WriteVbrHeader(false);
        }

        stream.Close();
    }

    public string OutputPath
    {
        get { return path; }
    }

    private void Flush()
    {
        foreach (byte[] chunk in chunkBuffer)
            stream.Write(chunk, 0, chunk.Length);

        chunkBuffer.Clear();
    }

    private void ParseFrames(byte[] buffer)
    {
        int[] mpeg1BitRates = { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320, 0 };
        int[] mpeg2BitRates = { 0, 8, 16, 24, 32, 40, 48, 56, 64, 80, 96, 112, 128, 144, 160, 0 };
        int[] mpeg1SampleRates = { 44100, 48000, 32000, 0 };
        int[] mpeg2SampleRates = { 22050, 24000, 16000, 0 };
        int[] mpeg25SampleRates = { 11025, 12000, 8000, 0 };

        int offset = 0;
        int remaining = buffer.Length;

        // Each chunk must start on a frame boundary. Parsing stops at the first invalid header or
        // at a frame that overruns the chunk; the rest of the chunk is still written but not
        // indexed.
        while (remaining >= 4)
        {
            ulong header = (ulong)ByteOrder.ToUInt32(buffer, offset) << 32;

            if (BitReader.Read(ref header, 11) != 2047)
                break;

            int version = BitReader.Read(ref header, 2);
            int layer = BitReader.Read(ref header, 2);
            BitReader.Read(ref header, 1);
            int bitRate = BitReader.Read(ref header, 4);
            int rate = BitReader.Read(ref header, 2);
            int padding = BitReader.Read(ref header, 1);
            BitReader.Read(ref header, 1);
            int mode = BitReader.Read(ref header, 2);

            // Rejects the reserved version, any layer other than Layer III, a free or bad bitrate
            // index, and the reserved sample-rate index.
            if (version == 1 || layer != 1 || bitRate == 0 || bitRate == 15 || rate == 3)
                break;

            // Version 3 is MPEG-1; versions 2 and 0 are MPEG-2 and MPEG-2.5, which share one
            // bitrate table.
            bitRate = (version == 3 ? mpeg1BitRates[bitRate] : mpeg2BitRates[bitRate]) * 1000;

            if (version == 3)
                rate = mpeg1SampleRates[rate];
            else if (version == 2)
                rate = mpeg2SampleRates[rate];
            else
                rate = mpeg25SampleRates[rate];

            int frameLength = GetFrameLength(version, bitRate, rate, padding);
            if (frameLength > remaining)
                break;

            bool isVbrHeaderFrame = false;
            // Only the first frame is checked for an existing header marker, at the end of its
            // side information.
            if (frameOffsets.Count == 0)
            {
                int headerOffset = offset + GetFrameDataOffset(version, mode);
                if (ByteOrder.ToUInt32(buffer, headerOffset) == 0x58696E67)
                {
                    isVbrHeaderFrame = true;
                    // An existing header means none is synthesized, so buffering stops at once.
                    delayWrite = false;
                    hasVbrHeader = true;
                }
            }

            if (!isVbrHeaderFrame)
            {
                if (firstBitRate == 0)
                {
                    firstBitRate = bitRate;
                    mpegVersion = version;
                    sampleRate = rate;
                    channelMode = mode;
                    firstFrameHeader = ByteOrder.ToUInt32(buffer, offset);
                }
                else if (!isVbr && bitRate != firstBitRate)
                {
                    isVbr = true;

                    if (!hasVbrHeader)
                    {
                        if (delayWrite)
                        {
                            // This works only while nothing has reached the stream, so the
                            // placeholder lands before every buffered chunk.
                            WriteVbrHeader(true);
                            writeVbrHeader = true;
                            delayWrite = false;
                        }
                        else
                        {
                            // It is too late to insert a header here, so only a warning is
                            // recorded.
                            warnings.Add(StringDecoder.Decode(-1266277734));
                        }
                    }
                }
            }

            frameOffsets.Add(totalFrameLength + (uint)offset);

            offset += frameLength;
            remaining -= frameLength;
        }

        // The whole chunk length is counted, including any bytes after the last parsed frame.
        totalFrameLength += (uint)buffer.Length;
    }

    private void WriteVbrHeader(bool isPlaceholder)
    {
        // The header frame is sized for 64 kbps without padding; MPEG-1 at 44100 Hz gives
        // 144*64000/44100 = 208 bytes.
        byte[] frame = new byte[GetFrameLength(mpegVersion, 64000, sampleRate, 0)];

        if (!isPlaceholder)
        {
            uint header = firstFrameHeader;
            int dataOffset = GetFrameDataOffset(mpegVersion, channelMode);

            // Clears bit 16, the bitrate index and the padding bit. It then sets index 5 for
            // MPEG-1 or 8 for MPEG-2/2.5, both 64 kbps, which matches the frame size above.
            header &= 0xFFFE0DFF;
            header |= (uint)((mpegVersion == 3 ? 5 : 8) << 12);

            ByteArrayUtil.CopyInto(frame, 0, ByteOrder.GetBytes(header));
            ByteArrayUtil.CopyInto(frame, dataOffset, ByteOrder.GetBytes(0x58696E67));
            // Flags value 7 marks the frame count, byte count and table as present.
            ByteArrayUtil.CopyInto(frame, dataOffset + 4, ByteOrder.GetBytes(7u));
            ByteArrayUtil.CopyInto(frame, dataOffset + 8, ByteOrder.GetBytes((uint)frameOffsets.Count));
            ByteArrayUtil.CopyInto(frame, dataOffset + 12, ByteOrder.GetBytes(totalFrameLength));

            for (int i = 0; i < 100; i++)
            {
                // Entry i is the byte position of the frame i percent of the way through, scaled
                // to 0-255. With 1000 frames, i=50 takes frame 500; at offset 400000 of 800000
                // bytes, it stores 128.
                int frameIndex = (int)(i / 100d * frameOffsets.Count);
                frame[dataOffset + 16 + i] = (byte)((double)frameOffsets[frameIndex] / totalFrameLength * 256d);
            }
        }

        stream.Write(frame, 0, frame.Length);
    }

    private int GetFrameLength(int version, int bitRate, int rate, int padding)
    {
        // For example, MPEG-1 at 128 kbps and 44100 Hz gives 144*128000/44100 = 417, plus one if
        // padded.
        return (version == 3 ? 144 : 72) * bitRate / rate + padding;
    }

    private int GetFrameDataOffset(int version, int mode)
    {
        // This is four header bytes plus the side information: 17 bytes for MPEG-1 mono or 32 for
        // other modes, and 9 or 17 for MPEG-2/2.5.
        return 4 + (version == 3 ? (mode == 3 ? 17 : 32) : (mode == 3 ? 9 : 17));
    }
}
