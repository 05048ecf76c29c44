// Stand-in for the program's string decoder. The program hides its own strings behind
// StringDecoder.Decode(int), and the decoder is not part of its source. This stand-in decodes
// nothing: it returns null for every id, so a job that needs a hidden string stops there.
internal static class StringDecoder
{
    public static string Decode(int id)
    {
        return null;
    }
}
