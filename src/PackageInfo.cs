/*
 * Builds a list of downloadable streams from a page URL. Load reads a query parameter from the URL
 * and downloads an info document for it. It parses that document as a query string, then derives a
 * file name and one PackageEntry per piece of an encoded stream list. ParseFileName and
 * ParseStreams read videoInfo, so FetchInfo must run first.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

internal sealed class PackageInfo
{
    #region vars

    private string videoId;
    private NameValueCollection videoInfo;
    private string title;
    private string fileName;
    private List<PackageEntry> tracks = new List<PackageEntry>();

    #endregion

    #region ctor

    private PackageInfo()
    {

    }

    #endregion

    #region static

    public static PackageInfo Load(string url)
    {
        PackageInfo self = new PackageInfo();
        // Title holds the URL that was passed to Load; nothing here replaces it.
        self.Title(url);
        // If the parameter is missing, videoId stays null.
        self.videoId = HttpUtility.ParseQueryString(new Uri(self.Title()).Query)[StringDecoder.Decode(-1266278192)];

        self.FetchInfo();
        self.ParseFileName();
        self.ParseStreams();

        return self;
    }

    #endregion

    #region publics

    public string Title()
    {
        return title;
    }

    public string FileName()
    {
        return fileName;
    }

    public PackageEntry[] GetTracks()
    {
        return tracks.ToArray();
    }

    public PackageEntry[] GetAudioTracks()
    {
        // Only entries of kind Flv are returned.
        return tracks.FindAll(IsAudioTrack).ToArray();
    }

    #endregion

    #region privs

    private void Title(string value)
    {
        title = value;
    }

    private void FileName(string value)
    {
        fileName = value;
    }

    private static bool IsAudioTrack(PackageEntry entry)
    {
        return entry.Kind() == FrameKind.Flv;
    }

    private void FetchInfo()
    {
        string response = Download(string.Format(StringDecoder.Decode(-1266278184), videoId));
        videoInfo = HttpUtility.ParseQueryString(response);
    }

    private void ParseFileName()
    {
        // A missing field gives an empty name. A regex then strips matches, slashes become '-',
        // and an empty result falls back to videoId.
        FileName(videoInfo[StringDecoder.Decode(-1266278273)] ?? string.Empty);
        FileName(Regex.Replace(FileName(), StringDecoder.Decode(-1266278325), string.Empty));
        FileName(FileName().Replace('\\', '-').Replace('/', '-').Trim());

        if (string.IsNullOrEmpty(FileName()))
            FileName(videoId);
    }

    private string Download(string url)
    {
        WebRequest request = WebRequest.Create(url);
        using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
            return new StreamReader(response.GetResponseStream(), Encoding.UTF8).ReadToEnd();
    }

    private void ParseStreams()
    {
        string streamMap = videoInfo[StringDecoder.Decode(-1266278306)];

        // With no stream list, tracks stays empty.
        if (!string.IsNullOrEmpty(streamMap))
        {
            List<string> streams = new List<string>(Regex.Split(streamMap, StringDecoder.Decode(-1266278015)));
            streams.ForEach(ParseStream);
        }
    }

    private void ParseStream(string stream)
    {
        // Blank pieces from the split are skipped.
        if (string.IsNullOrEmpty(stream.Trim()))
            return;

        NameValueCollection values = HttpUtility.ParseQueryString(stream);

        string link = values[StringDecoder.Decode(-1266278007)];
        string ftag = values[StringDecoder.Decode(-1266277997)];
        string signature = values[StringDecoder.Decode(-1266277988)];
        string extra = values[StringDecoder.Decode(-1266277914)];

        // Throws if the field is missing, non-numeric or above 255.
        byte tag = byte.Parse(ftag);

        link = string.Format(StringDecoder.Decode(-1266277894), link, extra, signature);

        // The assembled link is URL-decoded twice before it is parsed.
        Uri decoded = new Uri(HttpUtility.UrlDecode(HttpUtility.UrlDecode(link)));
        tracks.Add(new PackageEntry(decoded.ToString(), tag));
    }

    #endregion
}
