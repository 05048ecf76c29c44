using System.Drawing;

/// <summary>
/// The title row and Paste button art, embedded from Resources/ under the file's own name. The
/// original art is not part of the source, so each file is a flat-colour placeholder.
/// </summary>
internal static class ImageResources
{
    public static Image GetMinimizeImage()
    {
        return Load("minimize.png");
    }

    public static Image GetCloseImage()
    {
        return Load("close.png");
    }

    public static Image GetPasteImage()
    {
        return Load("paste.png");
    }

    private static Image Load(string name)
    {
        return Image.FromStream(typeof(ImageResources).Assembly.GetManifestResourceStream(name));
    }
}
