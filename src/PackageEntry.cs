/// <summary>
/// Holds a stream URL with its numeric kind code and a duration. Setting the code also derives the
/// FrameKind, so the code and the kind always agree.
/// </summary>
internal sealed class PackageEntry
{
    private byte kindCode;
    private string url;
    private FrameKind kind;
    private long duration;

    public PackageEntry(string url, byte tag)
    {
        Url(url);
        // Running through SetKindCode means kind is set from the start.
        SetKindCode(tag);
    }

    public string Url()
    {
        return url;
    }

    public void Url(string value)
    {
        url = value;
    }

    public FrameKind Kind()
    {
        return kind;
    }

    /// <summary>
    /// This setter is private, so kind changes only through SetKindCode.
    /// </summary>
    private void Kind(FrameKind value)
    {
        kind = value;
    }

    public byte KindCode()
    {
        return kindCode;
    }

    public void SetKindCode(byte value)
    {
        kindCode = value;

        switch (value)
        {
            case 5:
            case 6:
            case 34:
            case 35:
                Kind(FrameKind.Flv);
                break;
            case 18:
            case 22:
            case 37:
            case 38:
            case 82:
            case 84:
                Kind(FrameKind.Mp4);
                break;
            case 13:
            case 17:
            case 36:
                Kind(FrameKind.ThreeGp);
                break;
            case 43:
            case 45:
            case 46:
                Kind(FrameKind.WebM);
                break;
            // Codes not listed here map to Unknown.
            default:
                Kind(FrameKind.Unknown);
                break;
        }
    }

    public long Duration()
    {
        return duration;
    }

    public void Duration(long value)
    {
        duration = value;
    }
}
