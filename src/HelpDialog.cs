/*
 * Shows a borderless window with an HTML page and a name and key form, and registers the user when
 * the key is accepted. Load sets the page and fills the accepted-key list that
 * RegisterButton_Click checks, so that handler depends on Load having run. An accepted key is
 * written with the name into an INI file next to the executable through ConfigFile. Any other key
 * shows a message and clears the key box. Pressing the left button on the top strip or the bottom
 * panel drags the window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public sealed class HelpDialog : System.Windows.Forms.Form
{
    private System.Windows.Forms.TableLayoutPanel titleLayout;

    private System.Windows.Forms.PictureBox closePictureBox;

    private System.Windows.Forms.Panel bottomPanel;

    private System.Windows.Forms.WebBrowser browser;

    private System.Windows.Forms.Label titleLabel;

    private System.Windows.Forms.Label infoLabel;

    private System.Windows.Forms.Button registerButton;

    private System.Windows.Forms.TextBox nameTextBox;

    private System.Windows.Forms.Label nameLabel;

    private System.Windows.Forms.Label highlightLabel;

    private System.Windows.Forms.Label trailingLabel;

    private System.Windows.Forms.TextBox keyTextBox;

    private System.Windows.Forms.Label keyLabel;

    /// <summary>
    /// Set only when a key is accepted, then read back to open the INI file.
    /// </summary>
    private string licensePath;

    /// <summary>
    /// Null until Load runs; keys are matched by exact, case-sensitive comparison.
    /// </summary>
    private List<string> allowedKeys;

    private IContainer components = null;

    public HelpDialog()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// Builds a fresh list of seven accepted keys each time the form loads.
    /// </summary>
    private void HelpDialog_Load(object sender, EventArgs e)
    {
        string html = StringDecoder.Decode(-1266275165);
        this.browser.DocumentText = html;
        this.SetAllowedKeys(new List<string>());
        this.GetAllowedKeys().Add(StringDecoder.Decode(-1266275843));
        this.GetAllowedKeys().Add(StringDecoder.Decode(-1266275891));
        this.GetAllowedKeys().Add(StringDecoder.Decode(-1266275875));
        this.GetAllowedKeys().Add(StringDecoder.Decode(-1266276051));
        this.GetAllowedKeys().Add(StringDecoder.Decode(-1266276035));
        this.GetAllowedKeys().Add(StringDecoder.Decode(-1266276083));
        this.GetAllowedKeys().Add(StringDecoder.Decode(-1266276067));
    }

    [DllImport("user32.dll")]
    public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

    [DllImport("user32.dll")]
    public static extern bool ReleaseCapture();

    private void DragArea_MouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
        {
            HelpDialog.ReleaseCapture();
            // Releasing capture and then sending 161 (WM_NCLBUTTONDOWN) with 2 (HTCAPTION) makes
            // Windows drag the borderless form as if its title bar were pressed.
            HelpDialog.SendMessage(this.Handle, 161, 2, 0);
        }
    }

    private void Browser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
    {
    }

    private void ClosePictureBox_Click(object sender, EventArgs e)
    {
        this.Close();
    }

    private void RegisterButton_Click(object sender, EventArgs e)
    {
        // Any exception is swallowed without a message, so a failure before Close leaves the
        // dialog open.
        try
        {
            bool unknownKey = !this.GetAllowedKeys().Contains(this.keyTextBox.Text);
            if (unknownKey)
            {
                MessageBox.Show(StringDecoder.Decode(-1266274427));
                this.keyTextBox.Clear();
            }
            else
            {
                // No separator is inserted between the startup folder and the decoded part.
                this.SetLicensePath(Application.StartupPath.ToString() + StringDecoder.Decode(-1266275907));
                ConfigFile config = new ConfigFile(this.GetLicensePath());
                config.IniWriteValue(StringDecoder.Decode(-1266275958), StringDecoder.Decode(-1266275937), this.nameTextBox.Text.ToString());
                config.IniWriteValue(StringDecoder.Decode(-1266275958), StringDecoder.Decode(-1266275853), this.keyTextBox.Text.ToString());
                MessageBox.Show(StringDecoder.Decode(-1266274378));
                this.Close();
            }
        }
        catch (Exception)
        {
        }
    }

    public string GetLicensePath()
    {
        string path = this.licensePath;
        return path;
    }

    public void SetLicensePath(string path)
    {
        this.licensePath = path;
    }

    /// <summary>
    /// Returns the live list, so the Add calls in Load fill the field itself.
    /// </summary>
    public List<string> GetAllowedKeys()
    {
        List<string> keys = this.allowedKeys;
        return keys;
    }

    public void SetAllowedKeys(List<string> keys)
    {
        this.allowedKeys = keys;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Controls added to the form last dock first, so titleLayout takes the top edge and the
    /// browser docks beneath it.
    /// </summary>
    private void InitializeComponent()
    {
        this.titleLayout = new System.Windows.Forms.TableLayoutPanel();
        this.titleLabel = new System.Windows.Forms.Label();
        this.closePictureBox = new System.Windows.Forms.PictureBox();
        this.bottomPanel = new System.Windows.Forms.Panel();
        this.browser = new System.Windows.Forms.WebBrowser();
        this.infoLabel = new System.Windows.Forms.Label();
        this.nameLabel = new System.Windows.Forms.Label();
        this.nameTextBox = new System.Windows.Forms.TextBox();
        this.registerButton = new System.Windows.Forms.Button();
        this.highlightLabel = new System.Windows.Forms.Label();
        this.trailingLabel = new System.Windows.Forms.Label();
        this.keyLabel = new System.Windows.Forms.Label();
        this.keyTextBox = new System.Windows.Forms.TextBox();
        this.titleLayout.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)this.closePictureBox).BeginInit();
        this.bottomPanel.SuspendLayout();
        this.SuspendLayout();
        this.titleLayout.BackColor = System.Drawing.Color.Honeydew;
        this.titleLayout.ColumnCount = 2;
        this.titleLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent,
            100f));
        this.titleLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute,
            30f));
        this.titleLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute,
            20f));
        this.titleLayout.Controls.Add(this.titleLabel, 0, 0);
        this.titleLayout.Controls.Add(this.closePictureBox, 1, 0);
        this.titleLayout.Dock = DockStyle.Top;
        this.titleLayout.Location = new System.Drawing.Point(0, 0);
        this.titleLayout.Name = StringDecoder.Decode(-1266275976);
        this.titleLayout.RowCount = 1;
        this.titleLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
        this.titleLayout.Size = new System.Drawing.Size(450, 30);
        this.titleLayout.TabIndex = 1;
        this.titleLayout.MouseDown += this.DragArea_MouseDown;
        this.titleLabel.Anchor = AnchorStyles.None;
        this.titleLabel.AutoSize = true;
        this.titleLabel.Font = new Font(StringDecoder.Decode(-1266275538), 10f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
        this.titleLabel.Location = new System.Drawing.Point(139, 6);
        // Windows Forms reads a null Name as empty, but Mono's table layout looks its cells up by
        // Name, so the two controls in titleLayout need one that is not null.
        this.titleLabel.Name = StringDecoder.Decode(-1266275761) ?? string.Empty;
        this.titleLabel.Size = new System.Drawing.Size(142, 17);
        this.titleLabel.TabIndex = 1;
        this.titleLabel.Text = StringDecoder.Decode(-1266275573);
        this.closePictureBox.Image = ImageResources.GetCloseImage();
        this.closePictureBox.Location = new System.Drawing.Point(423, 3);
        this.closePictureBox.Name = StringDecoder.Decode(-1266275700) ?? string.Empty;
        this.closePictureBox.Size = new System.Drawing.Size(24, 24);
        this.closePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
        this.closePictureBox.TabIndex = 0;
        this.closePictureBox.TabStop = false;
        this.closePictureBox.Click += this.ClosePictureBox_Click;
        this.bottomPanel.BackColor = System.Drawing.Color.Honeydew;
        this.bottomPanel.Controls.Add(this.registerButton);
        this.bottomPanel.Controls.Add(this.keyTextBox);
        this.bottomPanel.Controls.Add(this.keyLabel);
        this.bottomPanel.Controls.Add(this.nameTextBox);
        this.bottomPanel.Controls.Add(this.nameLabel);
        this.bottomPanel.Dock = DockStyle.Bottom;
        this.bottomPanel.Location = new System.Drawing.Point(0, 196);
        this.bottomPanel.Name = StringDecoder.Decode(-1266275987);
        this.bottomPanel.Size = new System.Drawing.Size(450, 64);
        this.bottomPanel.TabIndex = 2;
        this.bottomPanel.MouseDown += this.DragArea_MouseDown;
        this.browser.Dock = DockStyle.Top;
        this.browser.Location = new System.Drawing.Point(0, 30);
        this.browser.MinimumSize = new System.Drawing.Size(20, 20);
        this.browser.Name = StringDecoder.Decode(-1266274409);
        this.browser.Size = new System.Drawing.Size(450, 126);
        this.browser.TabIndex = 3;
        this.browser.DocumentCompleted += this.Browser_DocumentCompleted;
        this.infoLabel.Anchor = AnchorStyles.None;
        this.infoLabel.AutoSize = true;
        this.infoLabel.Font = new Font(StringDecoder.Decode(-1266275538), 9.25f, FontStyle.Bold);
        this.infoLabel.Location = new System.Drawing.Point(59, 168);
        this.infoLabel.Name = StringDecoder.Decode(-1266275524);
        this.infoLabel.Size = new System.Drawing.Size(112, 15);
        this.infoLabel.TabIndex = 1;
        this.infoLabel.Text = StringDecoder.Decode(-1266274327);
        this.nameLabel.AutoSize = true;
        this.nameLabel.Font = new Font(StringDecoder.Decode(-1266275538), 9.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
        this.nameLabel.Location = new System.Drawing.Point(12, 8);
        this.nameLabel.Name = StringDecoder.Decode(-1266274366);
        this.nameLabel.Size = new System.Drawing.Size(37, 15);
        this.nameLabel.TabIndex = 0;
        this.nameLabel.Text = StringDecoder.Decode(-1266275937);
        this.nameTextBox.Location = new System.Drawing.Point(105, 5);
        this.nameTextBox.Name = StringDecoder.Decode(-1266274351);
        this.nameTextBox.Size = new System.Drawing.Size(253, 21);
        this.nameTextBox.TabIndex = 1;
        this.registerButton.Font = new Font(StringDecoder.Decode(-1266275538), 9.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
        this.registerButton.Location = new System.Drawing.Point(363, 29);
        this.registerButton.Name = StringDecoder.Decode(-1266275388);
        this.registerButton.Size = new System.Drawing.Size(75, 23);
        this.registerButton.TabIndex = 2;
        this.registerButton.Text = StringDecoder.Decode(-1266274338);
        this.registerButton.UseVisualStyleBackColor = true;
        this.registerButton.Click += this.RegisterButton_Click;
        this.highlightLabel.Anchor = AnchorStyles.None;
        this.highlightLabel.AutoSize = true;
        this.highlightLabel.Font = new Font(StringDecoder.Decode(-1266275538), 9.25f, FontStyle.Bold);
        this.highlightLabel.ForeColor = System.Drawing.Color.DarkGreen;
        this.highlightLabel.Location = new System.Drawing.Point(168, 168);
        this.highlightLabel.Name = StringDecoder.Decode(-1266274513);
        this.highlightLabel.Size = new System.Drawing.Size(35, 15);
        this.highlightLabel.TabIndex = 1;
        this.highlightLabel.Text = StringDecoder.Decode(-1266274502);
        this.trailingLabel.Anchor = AnchorStyles.None;
        this.trailingLabel.AutoSize = true;
        this.trailingLabel.Font = new Font(StringDecoder.Decode(-1266275538), 9.25f, FontStyle.Bold);
        this.trailingLabel.Location = new System.Drawing.Point(201, 168);
        this.trailingLabel.Name = StringDecoder.Decode(-1266274553);
        this.trailingLabel.Size = new System.Drawing.Size(195, 15);
        this.trailingLabel.TabIndex = 1;
        this.trailingLabel.Text = StringDecoder.Decode(-1266274542);
        this.keyLabel.AutoSize = true;
        this.keyLabel.Font = new Font(StringDecoder.Decode(-1266275538), 9.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
        this.keyLabel.Location = new System.Drawing.Point(12, 34);
        this.keyLabel.Name = StringDecoder.Decode(-1266274435);
        this.keyLabel.Size = new System.Drawing.Size(87, 15);
        this.keyLabel.TabIndex = 0;
        this.keyLabel.Text = StringDecoder.Decode(-1266274488);
        this.keyTextBox.Location = new System.Drawing.Point(105, 31);
        this.keyTextBox.Name = StringDecoder.Decode(-1266274465);
        this.keyTextBox.Size = new System.Drawing.Size(253, 21);
        this.keyTextBox.TabIndex = 1;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.White;
        this.ClientSize = new System.Drawing.Size(450, 260);
        this.Controls.Add(this.trailingLabel);
        this.Controls.Add(this.highlightLabel);
        this.Controls.Add(this.infoLabel);
        this.Controls.Add(this.browser);
        this.Controls.Add(this.bottomPanel);
        this.Controls.Add(this.titleLayout);
        this.Font = new Font(StringDecoder.Decode(-1266275538), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
        this.FormBorderStyle = FormBorderStyle.None;
        this.Name = StringDecoder.Decode(-1266274132);
        this.ShowInTaskbar = false;
        this.Text = StringDecoder.Decode(-1266274132);
        this.Load += this.HelpDialog_Load;
        this.titleLayout.ResumeLayout(false);
        this.titleLayout.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)this.closePictureBox).EndInit();
        this.bottomPanel.ResumeLayout(false);
        this.bottomPanel.PerformLayout();
        this.ResumeLayout(false);
        base.PerformLayout();
    }
}
