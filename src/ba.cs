internal interface FrameSink
{
    void WriteBlock(byte[] data, uint length);
}

/// <summary>
/// The callee may replace value through the ref parameter.
/// </summary>
public delegate bool ExtractCallback(ref string value);
