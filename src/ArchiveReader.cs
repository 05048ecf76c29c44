/*
 * Pulls the audio stream out of a tagged container file and writes it to a separate file. Parse
 * checks the file signature, seeks to the data offset given in the header, then walks the tags in
 * order. The first audio tag decides which FrameSink gets every audio payload, through
 * GetAudioWriter and the caller's ExtractCallback. All reads go through the Read* helpers, which
 * keep fileOffset in step with the stream so the remaining-byte checks need no stream queries.
 * Parse closes and keeps the output; Dispose closes it and deletes the file if Parse never reached
 * its end.
 */
using System;
using System.Collections.Generic;
using System.IO;

public sealed class ArchiveReader : IDisposable
{
    private string inputPath;
    private string baseDirectory;
    private string outputBasePath;
    private ExtractCallback extractCallback;
    private FileStream stream;
    private long fileOffset;
    private long fileLength;
    private FrameSink audioWriter;
    private List<uint> timestamps;
    private bool hasOutput;
    private List<string> warnings;

    public ArchiveReader(string path)
    {
        inputPath = path;
        // The output directory defaults to the input's folder. BaseDirectory(string) must change
        // it before Parse runs, because Parse fixes outputBasePath from it.
        baseDirectory = Path.GetDirectoryName(path);
        warnings = new List<string>();
        stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read, 65536);
        fileOffset = 0L;
        fileLength = stream.Length;
    }

    public string BaseDirectory()
    {
        return baseDirectory;
    }

    public void BaseDirectory(string value)
    {
        baseDirectory = value;
    }

    public List<string> Warnings()
    {
        return warnings;
    }

    public bool HasOutput()
    {
        return hasOutput;
    }

    public void Parse(ExtractCallback callback)
    {
        // This is the output path without an extension, e.g. dir/clip.flv gives dir/clip;
        // GetAudioWriter appends the extension.
        outputBasePath = Path.Combine(baseDirectory, Path.GetFileNameWithoutExtension(inputPath));
        extractCallback = callback;
        timestamps = new List<uint>();

        Seek(0L);

        // The first four bytes must equal a fixed signature; any other value throws.
        if (ReadUInt32() != 0x464C5601)
            throw new ArgumentException(StringDecoder.Decode(-1266278108));

        // A header byte is skipped, then a four-byte offset to the tag data is read.
        ReadUInt8();
        uint dataOffset = ReadUInt32();

        Seek(dataOffset);
        // Skips the four-byte size field that comes before the first tag.
        ReadUInt32();

        while (fileOffset < fileLength)
        {
            if (!ReadTag())
                break;
            // Each tag is followed by a four-byte size field, which is skipped; fewer than four
            // bytes left ends the walk.
            if (fileLength - fileOffset < 4L)
                break;
            ReadUInt32();
        }

        // Closes without deleting and clears audioWriter, so a later Dispose leaves the file in
        // place.
        CloseOutput(false);
    }

    private void CloseOutput(bool deleteOutput)
    {
        if (audioWriter == null)
            return;

        audioWriter.Close();

        // OutputPath is null for NullSink, so there is nothing to delete; errors from File.Delete
        // are swallowed.
        if (deleteOutput && audioWriter.OutputPath != null)
        {
            try
            {
                File.Delete(audioWriter.OutputPath);
            }
            catch
            {
            }
        }

        audioWriter = null;
    }

    private bool ReadTag()
    {
        // A tag header is 11 bytes; a shorter tail ends parsing.
        if (fileLength - fileOffset < 11L)
            return false;

        uint tagType = ReadUInt8();
        uint dataSize = ReadUInt24();
        uint timestamp = ReadUInt24();
        // The fourth timestamp byte is the high byte: 0x123456 with extension 0x01 gives
        // 0x01123456.
        timestamp |= ReadUInt8() << 24;
        // Skips three header bytes that are not used here.
        ReadUInt24();

        // Empty tags have no media-info byte and are skipped.
        if (dataSize == 0)
            return true;

        if (fileLength - fileOffset < dataSize)
            return false;

        // The first body byte describes the payload and is not passed to the writer, hence
        // dataSize--.
        uint mediaInfo = ReadUInt8();
        dataSize--;
        byte[] data = ReadBytes((int)dataSize);

        // Only type 8 tags reach a writer; the bodies of other tags are read and dropped.
        if (tagType == 8)
        {
            // The writer is chosen once, from the first audio tag; the media-info byte of later
            // tags is ignored.
            if (audioWriter == null)
            {
                audioWriter = GetAudioWriter(mediaInfo);
                hasOutput = !(audioWriter is NullSink);
            }
            audioWriter.Write(data, timestamp);
        }

        return true;
    }

    private FrameSink GetAudioWriter(uint mediaInfo)
    {
        // The format is the top four bits, e.g. 0x2F gives 2.
        uint format = mediaInfo >> 4;
        string path;
        string codecName;
        FrameSink writer;

        if (format == 2 || format == 14)
        {
            path = outputBasePath + StringDecoder.Decode(-1266278045);
            if (!RequestPath(ref path))
                writer = new NullSink();
            else
                writer = new Mp3FrameWriter(path, warnings);
        }
        else if (format == 10)
        {
            path = outputBasePath + StringDecoder.Decode(-1266278036);
            if (!RequestPath(ref path))
                writer = new NullSink();
            else
                writer = new RawFileWriter(path);
        }
        else
        {
            // Unsupported formats add a single warning, because the NullSink stays assigned for
            // all later tags.
            if (format == 1)
                codecName = StringDecoder.Decode(-1266278023);
            else if (format == 4 || format == 5 || format == 6)
                codecName = StringDecoder.Decode(-1266278075);
            else
                codecName = StringDecoder.Decode(-1266278060) + format.ToString();

            warnings.Add(StringDecoder.Decode(-1266277726) + codecName + StringDecoder.Decode(-1266277758));
            writer = new NullSink();
        }

        return writer;
    }

    private bool RequestPath(ref string path)
    {
        // The callback may replace the path, or return false to skip extraction.
        return extractCallback(ref path);
    }

    private void Seek(long offset)
    {
        stream.Seek(offset, SeekOrigin.Begin);
        fileOffset = offset;
    }

    private uint ReadUInt8()
    {
        fileOffset++;
        return (uint)stream.ReadByte();
    }

    private uint ReadUInt24()
    {
        byte[] buffer = new byte[4];
        // The three bytes fill positions 1 to 3 of a zeroed four-byte buffer, so ToUInt32 sees a
        // zero leading byte.
        stream.Read(buffer, 1, 3);
        fileOffset += 3L;
        return ByteOrder.ToUInt32(buffer, 0);
    }

    private uint ReadUInt32()
    {
        byte[] buffer = new byte[4];
        stream.Read(buffer, 0, 4);
        fileOffset += 4L;
        return ByteOrder.ToUInt32(buffer, 0);
    }

    private byte[] ReadBytes(int length)
    {
        byte[] buffer = new byte[length];
        stream.Read(buffer, 0, length);
        fileOffset += length;
        return buffer;
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    private void Dispose(bool disposing)
    {
        if (!disposing)
            return;

        if (stream != null)
        {
            stream.Close();
            stream = null;
        }

        // If Parse did not finish, audioWriter is still set and its partial file is deleted.
        CloseOutput(true);
    }
}
