/// <summary>
/// Discards all audio; its null OutputPath means nothing gets deleted, and ArchiveReader reports no
/// output.
/// </summary>
internal sealed class NullSink : FrameSink
{
    public NullSink()
    {
    }

    public void Write(byte[] chunk, uint timestamp)
    {
    }

    public void Close()
    {
    }

    public string OutputPath
    {
        get { return null; }
    }
}
