/*
 * Drives the program's WinForms windows in-process. DownloaderForm and HelpDialog are shown, their
 * private controls, fields and handlers are reached by reflection, and buttons are clicked with
 * PerformClick. CloseModals closes any modal boxes a click opens and returns them, so a test can
 * read their text. All tests share the options.ini beside the test host, which is deleted before
 * and after each test, so a test acts as a first start unless it calls Start twice.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public sealed class FormTests : IDisposable
{
    // Under the test host, Application.StartupPath is the host's folder, so that is where the
    // program keeps options.ini during these tests.
    private static readonly string settingsPath = Path.Combine(Application.StartupPath, "options.ini");

    public FormTests()
    {
        File.Delete(settingsPath);
    }

    public void Dispose()
    {
        File.Delete(settingsPath);
    }

    private static T Field<T>(object owner, string name)
    {
        // Looks up private instance members only; if a field is renamed, GetField returns null and
        // GetValue throws NullReferenceException.
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    private static object Call(object owner, string name, params object[] arguments)
    {
        // Invoke wraps any exception the handler throws in TargetInvocationException, so a
        // throwing handler still fails the test.
        return owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, arguments);
    }

    // Show raises Load, which reads options.ini as a start does.
    private static DownloaderForm Start()
    {
        DownloaderForm form = new DownloaderForm();
        form.Show();
        return form;
    }

    // Runs action while a timer closes each modal form it opens, so no test waits on one.
    private static List<Form> CloseModals(Action action)
    {
        List<Form> closed = new List<Form>();
        using (Timer timer = new Timer { Interval = 50 })
        {
            // A WinForms Timer ticks through the message loop, which ShowDialog keeps running
            // while a modal is open, so the tick can close it; each tick closes every open modal
            // and records it.
            timer.Tick += (sender, e) =>
            {
                foreach (Form modal in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    closed.Add(modal);
                    modal.Close();
                }
            };
            timer.Start();
            // action runs on this thread; if it opens no modal, the returned list is empty.
            action();
        }
        return closed;
    }

    private static string MessageText(Form box)
    {
        // The boxes are the program's own forms, read through their msgbox_text field; a system
        // MessageBox would not appear in Application.OpenForms.
        return Field<string>(box, "msgbox_text");
    }

    [Fact]
    public void FirstStartCreatesTheSettingsFile()
    {
        using (DownloaderForm form = Start())
        {
            ConfigFile ini = new ConfigFile(settingsPath);
            Assert.Equal(@"c:\youtube\", ini.IniReadValue("Settings", "saveTo"));
            Assert.Equal(@"c:\youtube\", ini.IniReadValue("Settings", "lastURL"));
            // GetSavedUrl stays null on the start that wrote the defaults; a later start returns
            // the written value.
            Assert.Null(form.GetSavedUrl());
        }
    }

    [Fact]
    public void NextStartReadsTheSettingsBack()
    {
        // The first start writes options.ini, so the second start reads the defaults back.
        Start().Dispose();

        using (DownloaderForm form = Start())
        {
            Assert.Equal(@"c:\youtube\", form.GetSaveFolder());
            Assert.Equal(@"c:\youtube\", form.GetSavedUrl());
        }
    }

    [Fact]
    public void PressingTheMouseToDragRaisesNoError()
    {
        MouseEventArgs press = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
        using (DownloaderForm form = Start())
        using (HelpDialog dialog = new HelpDialog())
        {
            // Passes if neither drag handler throws on a left press at (5, 5).
            Call(form, "Form_MouseDown", form, press);
            Call(dialog, "DragArea_MouseDown", dialog, press);
        }
    }

    [Fact]
    public void PastePutsTheTrimmedClipboardTextInTheIdBox()
    {
        using (DownloaderForm form = Start())
        {
            // The leading spaces and the trailing line break must be trimmed off.
            Clipboard.SetText("  dQw4w9WgXcQ \r\n");
            Field<Button>(form, "pasteButton").PerformClick();

            Assert.Equal("dQw4w9WgXcQ", Field<TextBox>(form, "urlTextBox").Text);
        }
    }

    [Fact]
    public void DownloadIsRefusedWithTheSavedDefaultKey()
    {
        Start().Dispose();

        using (DownloaderForm form = Start())
        {
            Field<TextBox>(form, "urlTextBox").Text = "dQw4w9WgXcQ";
            List<Form> boxes = CloseModals(() => Field<Button>(form, "downloadButton").PerformClick());

            // The click is refused with exactly one box even though an id has been typed, and the
            // id box stays enabled.
            Assert.Equal(new[] { "YouTubeID or URL is required!" }, boxes.Select(MessageText));
            Assert.True(Field<TextBox>(form, "urlTextBox").Enabled);
        }
    }

    [Fact]
    public void AFailedFirstStartClickShowsItsErrorAndResetsTheForm()
    {
        using (DownloaderForm form = Start())
        {
            List<Form> boxes = CloseModals(() => Field<Button>(form, "convertButton").PerformClick());

            // On a first start, the convert click fails with one ERROR! box, and extractMode is
            // false afterwards.
            Assert.StartsWith("ERROR!", MessageText(Assert.Single(boxes)));
            Assert.False(Field<bool>(form, "extractMode"));
        }
    }

    // Code behind the licence check: the completion handler after a finished transfer and after
    // one that broke off.
    [Fact]
    public void CompletionKeepsAFinishedDownloadAndRemovesABrokenOffOne()
    {
        string file = Path.GetTempFileName();
        File.WriteAllBytes(file, new byte[5000]);
        using (DownloaderForm form = Start())
        {
            // downloadPath is set directly so the handler works on a 5000-byte temp file;
            // completion args with no error and no cancellation model a finished transfer, which
            // keeps the file and shows no box.
            form.GetType().GetField("downloadPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, file);
            Assert.Empty(CloseModals(() => Call(form, "Download_Completed", form, new System.ComponentModel.AsyncCompletedEventArgs(null, false, null))));
            Assert.True(File.Exists(file));
            Assert.Equal("Download Completed", Field<Label>(form, "statusLabel").Text);

            // A WebException as the Error models a transfer that broke off: the handler shows one
            // ERROR! box, deletes the partial file and clears the status.
            System.ComponentModel.AsyncCompletedEventArgs broken = new System.ComponentModel.AsyncCompletedEventArgs(new System.Net.WebException("Expecting chunk trailer."), false, null);
            List<Form> boxes = CloseModals(() => Call(form, "Download_Completed", form, broken));

            Assert.StartsWith("ERROR!", MessageText(Assert.Single(boxes)));
            Assert.False(File.Exists(file));
            Assert.Equal(string.Empty, Field<Label>(form, "statusLabel").Text);
        }
    }

    [Fact]
    public void HelpDialogRefusesATypedKey()
    {
        using (HelpDialog dialog = new HelpDialog())
        {
            dialog.Show();
            TextBox keyBox = Field<TextBox>(dialog, "keyTextBox");
            keyBox.Text = "ABCD-1234-EFGH";

            // Registering the typed key shows one box, clears the key box and leaves the dialog
            // open.
            List<Form> boxes = CloseModals(() => Field<Button>(dialog, "registerButton").PerformClick());

            Assert.Single(boxes);
            Assert.Equal(string.Empty, keyBox.Text);
            Assert.True(dialog.Visible);
        }
    }

    [Fact]
    public void SettingsButtonOpensHelpAndRereadsTheSettingsAfter()
    {
        using (DownloaderForm form = Start())
        {
            // saveTo is changed on disk after Load has read it, so the assertion after the click
            // shows the form read the file again once HelpDialog closed.
            new ConfigFile(settingsPath).IniWriteValue("Settings", "saveTo", "/tmp/videos/");
            List<Form> dialogs = CloseModals(() => Field<Button>(form, "settingsButton").PerformClick());

            Assert.IsType<HelpDialog>(Assert.Single(dialogs));
            Assert.Equal("/tmp/videos/", form.GetSaveFolder());
        }
    }

    [Fact]
    public void EveryQualityLabelMakesAFilterTheSaveDialogTakes()
    {
        // The form is never shown, so Load does not read options.ini in this test.
        using (DownloaderForm form = new DownloaderForm())
        using (SaveFileDialog dialog = new SaveFileDialog())
        {
            foreach (bool extractMode in new[] { false, true })
            {
                form.GetType().GetField("extractMode", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, extractMode);
                for (int code = 0; code < 256; code++)
                {
                    // The Filter setter throws ArgumentException on a malformed filter, so the
                    // test passes only if every non-empty label, for all 256 codes in both modes,
                    // makes a valid filter without its last character; empty labels are skipped.
                    string label = (string)Call(form, "GetVideoQualityFormat", (byte)code);
                    // ShowSaveFileDialog joins the labels and cuts the last character.
                    if (label.Length > 0)
                        dialog.Filter = label.Substring(0, label.Length - 1);
                }
            }
        }
    }
}
