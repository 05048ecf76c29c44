/*
 * Starts the Windows Forms app on an STA thread and runs DownloaderForm until it closes.
 */
using System;
using System.Windows.Forms;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(new DownloaderForm());
    }
}
