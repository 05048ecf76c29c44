/// <summary>
/// Receives timestamped byte blocks, then is closed; reports where its output goes.
/// </summary>
internal interface FrameSink
{
    void Write(byte[] data, uint timestamp);

    void Close();

    string OutputPath { get; }
}

public delegate bool ExtractCallback(ref string value);
