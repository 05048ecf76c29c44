/*
 * Writes each payload chunk unchanged to a newly created or truncated file, ignoring timestamps.
 * Close releases the file, and OutputPath lets the caller delete it.
 */
using System.IO;

internal sealed class RawFileWriter : FrameSink
{
    private string path;
    private FileStream stream;

    public RawFileWriter(string path)
    {
        this.path = path;
        stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read, 65536);
    }

    public void Write(byte[] chunk, uint timestamp)
    {
        stream.Write(chunk, 0, chunk.Length);
    }

    public void Close()
    {
        stream.Close();
    }

    public string OutputPath
    {
        get { return path; }
    }
}
