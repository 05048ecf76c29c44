/// <summary>
/// The container of a track, derived from its tag number by PackageEntry.SetKindCode.
/// </summary>
internal enum FrameKind
{
    Flv,
    Mp4,
    ThreeGp,
    WebM,
    Unknown
}
