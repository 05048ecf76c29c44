/*
 * Runs a borderless Windows Forms window that downloads a file from a YouTube watch link with
 * WebClient and, in extract mode, pulls the audio out of the downloaded file. A click on either
 * download button normalizes the typed id or link and loads track data through PackageInfo. It
 * then asks for a save path and starts an asynchronous download, whose progress and completion
 * events update the form. Form_Load reads options.ini into the saved folder and URL fields, and
 * the saved URL must be in the list that InitializeUrlList builds before any download starts. The
 * click handler, the completion handler and the extraction callback share the mode flag, the
 * static target path and the download path, and ResetControls clears the mode after each run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

public sealed class DownloaderForm : Form
{
    /// <summary>
    /// Chooses between the two paths: true fetches an audio track to a temp file and extracts it
    /// into the chosen file, false writes the chosen track straight to the chosen file.
    /// ConvertButton_Click sets it and ResetControls clears it.
    /// </summary>
    private bool extractMode = false;
    /// <summary>
    /// Where WebClient writes: a temp file from Path.GetTempFileName in extract mode, otherwise the
    /// same path as fullFileName.
    /// </summary>
    private String downloadPath, videoTitle;
    /// <summary>
    /// Static because GetTargetPath, the static extraction callback, must read it; it holds the
    /// path picked in the save dialog.
    /// </summary>
    private static String fullFileName;
    /// <summary>
    /// Set to null on completion and on cancel, so CancelButton_Click only calls CancelAsync while
    /// a transfer is live.
    /// </summary>
    private WebClient webClient;
    private Panel titlePanel, statusPanel;
    private TableLayoutPanel titleLayout;
    private PictureBox minimizeBox, maximizeBox, closeBox;
    private Button pasteButton;
    private Label tipLabel, statusLabel;
    private TextBox urlTextBox;
    private Button downloadButton, convertButton;
    private Label urlLabel;
    private ProgressBar progressBar;
    private Button cancelButton;
    private PackageInfo videoInfo = null;
    private IContainer components = null;
    private ToolTip toolTip;
    private Label titleLabel;
    private Button settingsButton;
    private String settingsFilePath;
    private String saveFolder;
    private String savedUrl;
    private List<String> urlList;

    public DownloaderForm()
    {
        InitializeComponent();
    }

    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

    [DllImportAttribute("user32.dll")]
    public static extern bool ReleaseCapture();

    /// <summary>
    /// Closes the form, ends the UI thread's message loop and disposes the form, in that order.
    /// </summary>
    private void CloseButton_Click(object sender, EventArgs e)
    {
        Close();
        Application.ExitThread();
        this.Dispose();
    }

    private void MaximizeButton_Click(object sender, EventArgs e)
    {
        if (WindowState != FormWindowState.Maximized)
        {
            WindowState = FormWindowState.Maximized;
        }
        else
        {
            WindowState = FormWindowState.Normal;
        }
    }

    private void MinimizeButton_Click(object sender, EventArgs e)
    {
        WindowState = FormWindowState.Minimized;
    }

    /// <summary>
    /// Wired to the form, the title layout and the progress bar in InitializeComponent. Only a left
    /// press releases mouse capture and sends a message to this form's own handle.
    /// </summary>
    private void Form_MouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
        {
            ReleaseCapture();
            SendMessage(this.Handle, 161, 2, 0);
        }
    }

    private void PasteButton_Click(object sender, EventArgs e)
    {
        // The clipboard text is trimmed before it is stored; focus moves to the box only when
        // nothing usable was pasted.
        urlTextBox.Text = Clipboard.GetText().Trim();
        if (String.IsNullOrEmpty(urlTextBox.Text))
        {
            urlTextBox.Focus();
        }
    }

    private void DisableControls()
    {
        convertButton.Enabled = false;
        downloadButton.Enabled = false;
        urlTextBox.Enabled = false;
        this.Cursor = Cursors.WaitCursor;
    }

    private void ResetControls()
    {
        // Clearing the mode here means a later click on the download button runs in non-extract
        // mode unless ConvertButton_Click sets the flag again.
        extractMode = false;
        convertButton.Enabled = true;
        downloadButton.Enabled = true;
        urlTextBox.Enabled = true;
        urlTextBox.Text = string.Empty;
        statusLabel.Text = string.Empty;
        statusLabel.Visible = true;
        this.Cursor = Cursors.Default;
        urlTextBox.Focus();
    }

    /// <summary>
    /// Raised by WebClient when the transfer ends, is cancelled or fails. Each branch ends in
    /// ResetControls, so the controls are re-enabled whatever the outcome.
    /// </summary>
    private void Download_Completed(object sender, AsyncCompletedEventArgs e)
    {
        cancelButton.Enabled = false;
        if (e.Cancelled)
        {
            MessageBox.Show("Download Cancelled.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            // Removes the partial download and, in extract mode, the empty target that
            // DownloadButton_Click created; a failed delete is ignored.
            try
            {
                // cancel
                File.Delete(downloadPath);
                if (extractMode == true)
                {
                    File.Delete(fullFileName);
                }
            }
            catch (Exception)
            {
            }
            ResetControls();
        }
        else
        {
            webClient = null;
            try
            {
                // If the file is missing, reading Length throws, and the outer catch shows that
                // message; ResetControls still runs and the status still reads "Download
                // Completed".
                var fileInfo = new FileInfo(downloadPath);
                // A transfer that ended in an error, or a finished file shorter than 4 bytes, counts
                // as a failed download. It is removed together with the extract target.
                if (e.Error != null || fileInfo.Length < 4)
                {
                    MessageBox.Show("ERROR!\r\n- Sorry! This video cannot be downloaded or does not exist on youtube!\r\n- Please check the VideoID or YouTube URL.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    fileInfo = null;
                    try
                    {
                        if (extractMode == true)
                        {
                            File.Delete(fullFileName);
                        }
                        File.Delete(downloadPath);
                    }
                    catch (Exception) { }
                    ResetControls();
                    return;
                }
                else
                {
                    // download complete
                    fileInfo = null;
                    progressBar.Value = 0;
                    if (extractMode == true)
                    {
                        // In extract mode the temp file is only an intermediate: the audio is
                        // written to fullFileName, and the temp file is then deleted.
                        ExtractAudio(downloadPath);

                        try
                        {
                            File.Delete(downloadPath);
                        }
                        catch (Exception) { }
                    }
                    Activate();
                }
            }
            catch (Exception ex)
            {
                Activate();
                MessageBox.Show("ERROR!\r\n" + ex.Message, Application.ProductName);
            }
            ResetControls();
            statusLabel.Text = "Download Completed";
        }
    }

    private void Download_ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
    {
        // Sets the bar to the event's percentage. In non-extract mode the tooltip adds the sizes
        // in whole kilobytes, e.g. 2,560,000 of 5,120,000 bytes reads "50% Completed - 2500KB /
        // 5000KB...".
        progressBar.Value = e.ProgressPercentage;
        String formattedLabel = null;
        if (extractMode == false)
        {
            formattedLabel = " - " + (e.BytesReceived / 1024) + "KB / " + (e.TotalBytesToReceive / 1024) + "KB...";
        }
        toolTip.SetToolTip(progressBar, progressBar.Value.ToString() + "% Completed" + formattedLabel);
    }

    /// <summary>
    /// Opens the downloaded file by its full path and hands Parse GetTargetPath as the callback
    /// that names the output file. Any error is shown in a message box and not rethrown, so
    /// Download_Completed still deletes the temp file.
    /// </summary>
    private void ExtractAudio(String fileName)
    {
        try
        {
            using (ArchiveReader reader = new ArchiveReader(Path.GetFullPath(fileName)))
            {
                reader.Parse(new ExtractCallback(DownloaderForm.GetTargetPath));
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show("ERROR!\r\n" + ex.Message + Environment.NewLine, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Deletes any existing file at fullFileName (errors ignored), returns that path through the
    /// ref parameter, and returns true.
    /// </summary>
    private static bool GetTargetPath(ref String file)
    {
        try
        {
            File.Delete(fullFileName);
        }
        catch (Exception) { }
        file = fullFileName;
        return true;
    }

    private void DownloadButton_Click(object sender, EventArgs e)
    {
        try
        {
            // A download starts only when the lastURL setting is non-empty and equals an entry of
            // urlList. On a first run LoadUserSettings leaves savedUrl unset, so Trim on null
            // throws, and the outer catch reports it.
            if (GetSavedUrl().Trim().Length > 0 && IsSavedUrlListed())
            {
                fullFileName = null;
                DisableControls();
                statusLabel.Text = "Searching YouTube Server...";
                statusLabel.Refresh();
                string query = urlTextBox.Text.Trim();

                if (query.StartsWith("https://www.youtube.com/watch"))
                {
                    query = "v=" + query.Substring(32);
                }
                else
                {
                    if (!query.StartsWith("v="))
                    {
                        query = "v=" + query;
                    }
                }

                // A playlist marker is turned into a plain query separator and the share suffix is
                // removed before the string becomes the query of the watch-page link that
                // PackageInfo.Load reads the id from.
                query = query.Replace("&list=", "&");
                query = query.Replace("&feature=youtu.be", "");
                // Traced example: "watch?v=abc&t=30" is first prefixed to "v=watch?v=abc&t=30",
                // then this branch turns it into "v=watch?v=abc?t=30".
                if (query.StartsWith("v=/watch"))
                {
                    query = query.Replace("t=/", "&");
                }
                else if (query.StartsWith("v=watch"))
                {
                    query = query.Replace("&t=", "?t=");
                }
                if (!query.StartsWith("v="))
                {
                    MessageBox.Show("Whoa! That's not a valid YouTube Video ID!\r\nAre you sure that was a valid Youtube video?", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ResetControls();
                    return;
                }

                String url = null;

                try
                {
                    videoInfo = PackageInfo.Load("https://www.youtube.com/watch?" + query);
                    videoTitle = videoInfo.FileName();
                    // Extract mode needs at least one audio track and download mode at least one
                    // track. An empty list is thrown as an exception, so the catch below shows it
                    // and resets the form.
                    if ((extractMode == true && videoInfo.GetAudioTracks().Length == 0) || (extractMode == false && videoInfo.GetTracks().Length == 0))
                    {
                        throw new Exception("Hmmm! Sorry! No download links found on YouTube.");
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Application.ProductName + "'s Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ResetControls();
                    return;
                }

                int index;
                fullFileName = ShowSaveFileDialog(out index);

                // ShowSaveFileDialog returns index 0 when the dialog is cancelled. Otherwise the
                // 1-based filter index, minus one, selects the track below.
                if (index == 0)
                {
                    ResetControls();
                    return;
                }

                if (extractMode == true)
                {
                    try
                    {
                        // Creates the chosen target file empty and closes its handle at once; a
                        // failure here is ignored.
                        using (File.Create(fullFileName)) { }
                    }
                    catch (Exception) { }
                    url = videoInfo.GetAudioTracks()[index - 1].Url();
                    downloadPath = Path.GetTempFileName();
                }
                else
                {
                    url = videoInfo.GetTracks()[index - 1].Url();
                    downloadPath = fullFileName;
                }

                statusLabel.Text = "Connecting to Local File System...";
                statusLabel.Refresh();

                try
                {
                    webClient = new WebClient();
                    webClient.DownloadProgressChanged += Download_ProgressChanged;
                    webClient.DownloadFileCompleted += Download_Completed;
                    cancelButton.Enabled = true;
                    // Returns at once; progress arrives in Download_ProgressChanged and the end in
                    // Download_Completed, which is why the controls stay disabled after this
                    // method returns.
                    webClient.DownloadFileAsync(new Uri(url), downloadPath);
                    statusLabel.Visible = false;
                }
                catch (Exception)
                {
                    MessageBox.Show("ERROR!\r\nHaving Trouble accessing your hard drive!\r\nMaybe you have insufficient rights to save here!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    try
                    {
                        // The same cleanup as a cancelled download: remove the download path and,
                        // in extract mode, the empty target.
                        File.Delete(downloadPath);
                        if (extractMode == true)
                        {
                            File.Delete(fullFileName);
                        }
                    }
                    catch (Exception) { }
                    ResetControls();
                }
                statusLabel.Text = String.Empty;
            }
            else
            {
                MessageBox.Show("YouTubeID or URL is required!");
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show("ERROR!\r\n" + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            ResetControls();
        }
    }

    private Boolean IsSavedUrlListed()
    {
        try
        {
            // If the list has not been built yet, Contains throws on null and the catch returns
            // false. That is the case when LoadUserSettings runs from Form_Load before
            // InitializeUrlList.
            if (GetUrlList().Contains(GetSavedUrl()) == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Builds the filter from one GetVideoQualityFormat pair per track, drops the trailing "|", and
    /// returns the chosen path with the 1-based FilterIndex; a cancelled dialog yields null and 0.
    /// </summary>
    private String ShowSaveFileDialog(out int index)
    {
        SaveFileDialog saveAs = new SaveFileDialog();
        if (extractMode == true)
        {
            saveAs.FileName = String.IsNullOrEmpty(videoTitle) ? "youtube_video" : videoTitle;
            string filter = String.Empty;
            foreach (PackageEntry q in videoInfo.GetTracks())
            {
                filter += GetVideoQualityFormat(q.KindCode());
            }
            // Cuts the final "|" left by the last pair, e.g. "MP4 640x360|*.mp4|Format 35|*.flv|"
            // becomes "MP4 640x360|*.mp4|Format 35|*.flv".
            filter = filter.Substring(0, filter.Length - 1);
            saveAs.Filter = filter;
            saveAs.DefaultExt = "3gp";
        }
        else
        {
            saveAs.FileName = String.IsNullOrEmpty(videoTitle) ? "youtube_audio" : videoTitle;
            string filter = String.Empty;
            int count = 0;
            foreach (PackageEntry q in videoInfo.GetTracks())
            {
                filter += GetVideoQualityFormat(q.KindCode());
                count++;
                // Pre-selects the track whose code is 35: with tracks coded 18 then 35, count is 2
                // and FilterIndex becomes 2.
                if (q.KindCode() == 35) saveAs.FilterIndex = count;
            }
            if (filter.Length > 0)
            {
                filter = filter.Substring(0, filter.Length - 1);
            }
            saveAs.Filter = filter;
            saveAs.DefaultExt = "m4a";
        }

        saveAs.AddExtension = true;
        saveAs.RestoreDirectory = true;

        if (saveAs.ShowDialog() == DialogResult.OK)
        {
            index = saveAs.FilterIndex;
            return saveAs.FileName;
        }
        else
        {
            index = 0;
            return null;
        }
    }

    /// <summary>
    /// The label depends on the mode. Each is a filter pair ending in "|", with the pattern of the
    /// saved file: the container when downloading, the extracted audio in extract mode. Formats
    /// not offered in the current mode, and unknown codes, give an empty string and so add nothing
    /// to the filter.
    /// </summary>
    private String GetVideoQualityFormat(byte type)
    {
        string ret = String.Empty;
        switch (type)
        {
            // mp4 
            case 18: ret = extractMode == true ? String.Empty : "MP4 640x360|*.mp4|"; break;
            case 22: ret = extractMode == true ? String.Empty : "MP4 HD 1280x720|*.mp4|"; break;
            case 37: ret = extractMode == true ? String.Empty : "MP4 Full HD 1920x1080|*.mp4|"; break;
            case 38: ret = extractMode == true ? String.Empty : "MP4 2K 2048 x 1080|*.mp4|"; break;

            // flv
            case 5: ret = extractMode == true ? "FLV 320x240 H.263/MP3|*.mp3|" : "FLV 320x240|*.flv|"; break;

            // 3gpp
            case 13: ret = extractMode == true ? String.Empty : "3GP 176x144 MPEG-4 SP/AAC|*.3gp|"; break;
            case 17: ret = extractMode == true ? String.Empty : "3GP 176x144 MPEG-4 SP/AAC|*.3gp|"; break;

            // webm, VP8+Vorbis
            case 43: ret = extractMode == true ? String.Empty : "Webm 640x360 VP8/Vorbis|*.webm|"; break;
            case 45: ret = extractMode == true ? String.Empty : "Webm 1280x720 VP8/Vorbis|*.webm|"; break;
            // webm, HD 4K
            case 46: ret = extractMode == true ? String.Empty : "Webm 4K 1920x1080 VP8/Vorbis|*.webm|"; break;

            // 3D MP4, H264+AAC
            case 82: ret = extractMode == true ? String.Empty : "3D MP4 640x360 AVC1+AAC|*.mp4|"; break;
            case 84: ret = extractMode == true ? String.Empty : "3D MP4 1280x720 AVC1+AAC|*.mp4|"; break;

            // other formats
            case 6: ret = extractMode == true ? "Format 6 (audio)|*.mp3|" : "Format 6|*.flv|"; break;
            case 34: ret = extractMode == true ? "Format 34 (audio)|*.aac|" : "Format 34|*.flv|"; break;
            case 35: ret = extractMode == true ? "Format 35 (audio)|*.aac|" : "Format 35|*.flv|"; break;
            case 36: ret = extractMode == true ? String.Empty : "Format 36|*.3gp|"; break;
            case 44: ret = extractMode == true ? String.Empty : "Format 44|*.webm|"; break;
            default: ret = String.Empty; break;
        }
        return ret;
    }

    private void ConvertButton_Click(object sender, EventArgs e)
    {
        extractMode = true;
        DownloadButton_Click(sender, e);
    }

    private void CancelButton_Click(object sender, EventArgs e)
    {
        // CancelAsync makes WebClient raise Download_Completed with Cancelled set, and that
        // handler deletes the files and resets the form.
        if (webClient != null)
        {
            webClient.CancelAsync();
        }
        webClient = null;
        progressBar.Value = 0;
    }

    private void SettingsButton_Click(object sender, EventArgs e)
    {
        HelpDialog hf = new HelpDialog();
        hf.ShowDialog();
        // Settings are read again after the dialog closes, so changes to options.ini take effect
        // without a restart.
        LoadUserSettings();
    }

    private void LoadUserSettings()
    {
        // The settings file sits next to the executable.
        SetSettingsFilePath(System.Windows.Forms.Application.StartupPath.ToString() + @"\options.ini");
        ConfigFile MyIni;

        // A new file gets default values written for both keys, but the fields are not set from
        // them, so savedUrl stays null until the next load.
        if (System.IO.File.Exists(GetSettingsFilePath()) == false)
        {
            // Create a new file     
            System.IO.File.Create(GetSettingsFilePath()).Close();
            MyIni = new ConfigFile(GetSettingsFilePath());
            MyIni.IniWriteValue("Settings", "saveTo", "c:\\youtube\\");
            MyIni.IniWriteValue("Settings", "lastURL", "c:\\youtube\\");
        }
        else
        {
            // Load the existing data 
            MyIni = new ConfigFile(GetSettingsFilePath());
            SetSaveFolder(MyIni.IniReadValue("Settings", "saveTo"));
            // An empty value is replaced by the default in the file only; the field keeps the
            // empty value for the rest of this load.
            if (GetSaveFolder().Length <= 0)
            {
                MyIni.IniWriteValue("Settings", "saveTo", "c:\\youtube\\");
            }

            SetSavedUrl(MyIni.IniReadValue("Settings", "lastURL"));
            if (GetSavedUrl().Length <= 0)
            {
                MyIni.IniWriteValue("Settings", "lastURL", "c:\\youtube\\");
            }

            // The settings button is disabled once the saved URL is one of the listed entries.
            if (IsSavedUrlListed() == true)
            {
                settingsButton.Enabled = false;
            }
        }
    }

    private void Form_Load(object sender, EventArgs e)
    {
        LoadUserSettings();
        // This runs after LoadUserSettings, so the list check inside that first load sees no list
        // yet.
        InitializeUrlList();
    }

    private void InitializeUrlList()
    {
        SetUrlList(new List<String>());
        GetUrlList().Add("mp4");
        GetUrlList().Add("m4a");
        GetUrlList().Add("mp3");
        GetUrlList().Add("3gp");
        GetUrlList().Add("flv");
        GetUrlList().Add("webm");
        GetUrlList().Add("avi");
    }
    // Getters and setters methods.					
    public String GetSettingsFilePath()
    {
        String file = this.settingsFilePath;
        return file;
    }

    public void SetSettingsFilePath(String file)
    {
        this.settingsFilePath = file;
    }
    public String GetSaveFolder()
    {
        String saveTo = this.saveFolder;
        return saveTo;
    }

    public void SetSaveFolder(String saveTo)
    {
        this.saveFolder = saveTo;
    }

    public String GetSavedUrl()
    {
        String lastURL = this.savedUrl;
        return lastURL;
    }

    public void SetSavedUrl(String lastURL)
    {
        this.savedUrl = lastURL;
    }

    public List<String> GetUrlList()
    {
        List<String> defaults = this.urlList;
        return defaults;
    }

    public void SetUrlList(List<String> defaults)
    {
        this.urlList = defaults;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the borderless 385x213 window: a title row with minimize, maximize and close images,
    /// a status panel holding the label and progress bar, and the URL box with its buttons. The
    /// button captioned "Download Audio" runs DownloadButton_Click directly. The one captioned
    /// "Download Video" goes through ConvertButton_Click, which turns on extract mode first.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DownloaderForm));
        this.titlePanel = new System.Windows.Forms.Panel();
        this.titleLayout = new System.Windows.Forms.TableLayoutPanel();
        this.minimizeBox = new System.Windows.Forms.PictureBox();
        this.maximizeBox = new System.Windows.Forms.PictureBox();
        this.closeBox = new System.Windows.Forms.PictureBox();
        this.statusPanel = new System.Windows.Forms.Panel();
        this.statusLabel = new System.Windows.Forms.Label();
        this.progressBar = new System.Windows.Forms.ProgressBar();
        this.tipLabel = new System.Windows.Forms.Label();
        this.urlLabel = new System.Windows.Forms.Label();
        this.urlTextBox = new System.Windows.Forms.TextBox();
        this.downloadButton = new System.Windows.Forms.Button();
        this.convertButton = new System.Windows.Forms.Button();
        this.cancelButton = new System.Windows.Forms.Button();
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.pasteButton = new System.Windows.Forms.Button();
        this.titleLabel = new System.Windows.Forms.Label();
        this.settingsButton = new System.Windows.Forms.Button();
        this.titlePanel.SuspendLayout();
        this.titleLayout.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.minimizeBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.maximizeBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.closeBox)).BeginInit();
        this.statusPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // panel2
        // 
        this.titlePanel.BackColor = System.Drawing.Color.Honeydew;
        this.titlePanel.Controls.Add(this.titleLayout);
        this.titlePanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.titlePanel.Location = new System.Drawing.Point(0, 0);
        this.titlePanel.Name = "panel2";
        this.titlePanel.Size = new System.Drawing.Size(385, 30);
        this.titlePanel.TabIndex = 0;
        // 
        // tableLayoutPanel1
        // 
        this.titleLayout.ColumnCount = 4;
        this.titleLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.titleLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
        this.titleLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
        this.titleLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
        this.titleLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
        this.titleLayout.Controls.Add(this.titleLabel, 0, 0);
        this.titleLayout.Controls.Add(this.minimizeBox, 1, 0);
        this.titleLayout.Controls.Add(this.maximizeBox, 2, 0);
        this.titleLayout.Controls.Add(this.closeBox, 3, 0);
        this.titleLayout.Dock = System.Windows.Forms.DockStyle.Fill;
        this.titleLayout.Location = new System.Drawing.Point(0, 0);
        this.titleLayout.Name = "tableLayoutPanel1";
        this.titleLayout.RowCount = 1;
        this.titleLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.titleLayout.Size = new System.Drawing.Size(385, 30);
        this.titleLayout.TabIndex = 0;
        this.titleLayout.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form_MouseDown);
        // 
        // pictureBox1
        // 
        this.minimizeBox.Image = ImageResources.GetMinimizeImage();
        this.minimizeBox.Location = new System.Drawing.Point(298, 3);
        this.minimizeBox.Name = "pictureBox1";
        this.minimizeBox.Size = new System.Drawing.Size(24, 24);
        this.minimizeBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
        this.minimizeBox.TabIndex = 0;
        this.minimizeBox.TabStop = false;
        this.minimizeBox.Click += new System.EventHandler(this.MinimizeButton_Click);
        // 
        // pictureBox2
        // 
        this.maximizeBox.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
        this.maximizeBox.Location = new System.Drawing.Point(328, 3);
        this.maximizeBox.Name = "pictureBox2";
        this.maximizeBox.Size = new System.Drawing.Size(24, 24);
        this.maximizeBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
        this.maximizeBox.TabIndex = 0;
        this.maximizeBox.TabStop = false;
        this.maximizeBox.Click += new System.EventHandler(this.MaximizeButton_Click);
        // 
        // pictureBox3
        // 
        this.closeBox.Image = ImageResources.GetCloseImage();
        this.closeBox.Location = new System.Drawing.Point(358, 3);
        this.closeBox.Name = "pictureBox3";
        this.closeBox.Size = new System.Drawing.Size(24, 24);
        this.closeBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
        this.closeBox.TabIndex = 0;
        this.closeBox.TabStop = false;
        this.closeBox.Click += new System.EventHandler(this.CloseButton_Click);
        // 
        // panel1
        // 
        this.statusPanel.BackColor = System.Drawing.Color.Honeydew;
        this.statusPanel.Controls.Add(this.statusLabel);
        this.statusPanel.Controls.Add(this.progressBar);
        this.statusPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.statusPanel.Location = new System.Drawing.Point(0, 183);
        this.statusPanel.Name = "panel1";
        this.statusPanel.Size = new System.Drawing.Size(385, 30);
        this.statusPanel.TabIndex = 0;
        // 
        // label1
        // 
        this.statusLabel.BackColor = System.Drawing.Color.Transparent;
        this.statusLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
        this.statusLabel.Location = new System.Drawing.Point(18, 6);
        this.statusLabel.Margin = new System.Windows.Forms.Padding(0);
        this.statusLabel.Name = "label1";
        this.statusLabel.Size = new System.Drawing.Size(316, 18);
        this.statusLabel.TabIndex = 1;
        this.statusLabel.Text = "Ready!";
        this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // progressBar1
        // 
        this.progressBar.Dock = System.Windows.Forms.DockStyle.Fill;
        this.progressBar.Location = new System.Drawing.Point(0, 0);
        this.progressBar.MarqueeAnimationSpeed = 25;
        this.progressBar.Name = "progressBar1";
        this.progressBar.Size = new System.Drawing.Size(385, 30);
        this.progressBar.TabIndex = 2;
        this.progressBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form_MouseDown);
        // 
        // label3
        // 
        this.tipLabel.AutoSize = true;
        this.tipLabel.BackColor = System.Drawing.Color.Transparent;
        this.tipLabel.Font = new System.Drawing.Font("Verdana", 8F);
        this.tipLabel.ForeColor = System.Drawing.Color.DimGray;
        this.tipLabel.Location = new System.Drawing.Point(30, 81);
        this.tipLabel.Name = "label3";
        this.tipLabel.Size = new System.Drawing.Size(304, 13);
        this.tipLabel.TabIndex = 3;
        this.tipLabel.Text = "Tip: Copy tYou[tube] Video ID / URL To Clipboard Then Click Paste Button";
        // 
        // label5
        // 
        this.urlLabel.AutoSize = true;
        this.urlLabel.BackColor = System.Drawing.Color.Transparent;
        this.urlLabel.Font = new System.Drawing.Font("Verdana", 9.5F);
        this.urlLabel.ForeColor = System.Drawing.Color.DarkBlue;
        this.urlLabel.Location = new System.Drawing.Point(106, 39);
        this.urlLabel.Name = "label5";
        this.urlLabel.Size = new System.Drawing.Size(112, 16);
        this.urlLabel.TabIndex = 5;
        this.urlLabel.Text = "Enter Video ID / URL";
        // 
        // textBox1
        // 
        this.urlTextBox.Location = new System.Drawing.Point(33, 58);
        this.urlTextBox.MaxLength = 500;
        this.urlTextBox.Name = "textBox1";
        this.urlTextBox.Size = new System.Drawing.Size(301, 20);
        this.urlTextBox.TabIndex = 4;
        // 
        // button1
        // 
        this.downloadButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(32)))));
        this.downloadButton.Location = new System.Drawing.Point(33, 119);
        this.downloadButton.Name = "button1";
        this.downloadButton.Size = new System.Drawing.Size(165, 23);
        this.downloadButton.TabIndex = 9;
        this.downloadButton.Text = "Download Audio";
        this.downloadButton.UseVisualStyleBackColor = true;
        this.downloadButton.Click += new System.EventHandler(this.DownloadButton_Click);
        // 
        // button2
        // 
        this.convertButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(32)))));
        this.convertButton.Location = new System.Drawing.Point(197, 119);
        this.convertButton.Name = "button2";
        this.convertButton.Size = new System.Drawing.Size(144, 23);
        this.convertButton.TabIndex = 10;
        this.convertButton.Text = "Download Video";
        this.convertButton.UseVisualStyleBackColor = true;
        this.convertButton.Click += new System.EventHandler(this.ConvertButton_Click);
        // 
        // button4
        // 
        this.cancelButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(32)))));
        this.cancelButton.Location = new System.Drawing.Point(33, 148);
        this.cancelButton.Name = "button4";
        this.cancelButton.Size = new System.Drawing.Size(165, 23);
        this.cancelButton.TabIndex = 9;
        this.cancelButton.Text = "Cancel Download";
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
        // 
        // button3
        // 
        this.pasteButton.BackgroundImage = ImageResources.GetPasteImage();
        this.pasteButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
        this.pasteButton.FlatAppearance.BorderSize = 0;
        this.pasteButton.Location = new System.Drawing.Point(337, 55);
        this.pasteButton.Margin = new System.Windows.Forms.Padding(0);
        this.pasteButton.Name = "button3";
        this.pasteButton.Size = new System.Drawing.Size(30, 24);
        this.pasteButton.TabIndex = 6;
        this.pasteButton.UseVisualStyleBackColor = false;
        this.pasteButton.Click += new System.EventHandler(this.PasteButton_Click);
        // 
        // label6
        // 
        this.titleLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
        this.titleLabel.AutoSize = true;
        this.titleLabel.Font = new System.Drawing.Font("Trebuchet MS", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.titleLabel.Location = new System.Drawing.Point(76, 6);
        this.titleLabel.Name = "label6";
        this.titleLabel.Size = new System.Drawing.Size(142, 17);
        this.titleLabel.TabIndex = 2;
        this.titleLabel.Text = "Norlelio YouTube Buddy";
        // 
        // button4
        // 
        this.settingsButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(32)))));
        this.settingsButton.Location = new System.Drawing.Point(197, 148);
        this.settingsButton.Name = "button4";
        this.settingsButton.Size = new System.Drawing.Size(144, 23);
        this.settingsButton.TabIndex = 9;
        this.settingsButton.Text = "Settings / Help";
        this.settingsButton.UseVisualStyleBackColor = true;
        this.settingsButton.Click += new System.EventHandler(this.SettingsButton_Click);
        // 
        // Form1
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.White;
        this.ClientSize = new System.Drawing.Size(385, 213);
        this.Controls.Add(this.settingsButton);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.downloadButton);
        this.Controls.Add(this.convertButton);
        this.Controls.Add(this.pasteButton);
        this.Controls.Add(this.tipLabel);
        this.Controls.Add(this.urlLabel);
        this.Controls.Add(this.urlTextBox);
        this.Controls.Add(this.statusPanel);
        this.Controls.Add(this.titlePanel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "Form1";
        this.Text = "Norlelio YouTube Buddy";
        this.Load += new System.EventHandler(this.Form_Load);
        this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form_MouseDown);
        this.titlePanel.ResumeLayout(false);
        this.titleLayout.ResumeLayout(false);
        this.titleLayout.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.minimizeBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.maximizeBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.closeBox)).EndInit();
        this.statusPanel.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();

    }
}
