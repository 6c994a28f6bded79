/*
 * Drives the program's jobs beyond the list: file search, the update check against a local HTTP
 * server, the screenshot key, critical error reports and an item that fails to start. Modal
 * dialogs are handled by Answering, which runs an action while a timer clicks a named button on
 * each new form and collects each dialog's texts. A test can then assert how many dialogs appeared
 * and what they said.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Button = System.Windows.Forms.Button;
using StartComp.Controls;
using StartComp.Data.Base;
using StartComp.Data.Repositories;
using StartComp.Data.RepositoryItems;
using StartComp.Forms;
using StartComp.Properties;
using StartComp.Tools;
using StartComp.UserControls;
using Xunit;

namespace StartComp.Tests
{
    /// <summary>
    /// The program's jobs beside the list: file search, update check, screenshot, error reports and
    /// failing starts, each answered as the user answers its dialogs.
    /// </summary>
    public class ProgramTests : RegistryTest, IDisposable
    {
        SCMainForm form;

        ListView List { get { return ((SearchListView)Ui.Get(form, "searchListView")).ListView; } }

        void Start()
        {
            form = new SCMainForm();
            form.Show();
            Ui.WaitFor(() => List.Columns.Count > 0);
        }

        public void Dispose()
        {
            if (form != null) form.Close();
        }

        static IEnumerable<Control> All(Control control)
        {
            // Builds a depth-first list of every descendant control, each parent before its
            // children, so nested buttons and labels are found.
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>
        /// Runs the action while a timer answers every form it opens by clicking the button with the
        /// given text; returns each answered form's caption and texts.
        /// </summary>
        static List<string> Answering(string button, Action action)
        {
            var answered = new List<string>();
            var known = Application.OpenForms.Cast<Form>().ToList();
            // A Windows Forms timer ticks on the UI thread and keeps ticking while a modal dialog
            // runs its own message loop, so it can answer dialogs opened inside the action.
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    // ToList takes a snapshot first, since clicking or closing a dialog changes
                    // Application.OpenForms during the loop; only visible forms count.
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Except(known).Where(f => f.Visible).ToList())
                    {
                        // Adding the dialog to known keeps a later tick from recording it twice
                        // while it closes.
                        known.Add(dialog);
                        answered.Add(dialog.Text + "\n" + string.Join("\n", All(dialog).Select(c => c.Text)));
                        Button answer = All(dialog).OfType<Button>().FirstOrDefault(b => b.Text == button);
                        // A dialog without that button is closed, so an unexpected form cannot
                        // block the action.
                        if (answer != null) answer.PerformClick(); else dialog.Close();
                    }
                };
                timer.Start();
                action();
            }
            return answered;
        }

        [Fact]
        public void ShiftF3SearchesAFolderForAPatternContainingText()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            File.WriteAllText(Path.Combine(folder, "a.txt"), "hay");
            File.WriteAllText(Path.Combine(folder, "b.txt"), "hay needle hay");
            File.WriteAllText(Path.Combine(folder, "c.log"), "needle");
            Start();
            Ui.Call(form, "OnKeyUp", new KeyEventArgs(Keys.Shift | Keys.F3));
            var search = ((Panel)Ui.Get(form, "panel1")).Controls.OfType<SearchControl>().Single();
            Ui.WaitFor(() => ((Button)Ui.Get(search, "ButtonFooterLeftLeft")).Visible);

            ((TextBox)Ui.Get(search, "tbSearchDirectory")).Text = folder;
            ((TextBox)Ui.Get(search, "tbSearchFilename")).Text = "*.txt";
            ((CheckBox)Ui.Get(search, "cbFilesContainingString")).Checked = true;
            ((TextBox)Ui.Get(search, "tbFilesContainingString")).Text = "needle";
            var start = (Button)Ui.Get(search, "ButtonFooterLeftLeft");
            // No dialog may appear; waiting for the button to be enabled again lets the search
            // finish before the results are read.
            Assert.Empty(Answering("OK", () => { start.PerformClick(); Ui.WaitFor(() => start.Enabled); }));

            var results = (ListView)Ui.Get(search, "lvResults");
            // Of the three files, only b.txt both matches *.txt and contains needle; the results
            // are a virtual list, read by index up to its size.
            Assert.Equal(new[] { "b.txt" }, Enumerable.Range(0, results.VirtualListSize).Select(i => results.Items[i].Text));

            // Text that ASCII cannot hold is refused, not searched for as '?'.
            ((TextBox)Ui.Get(search, "tbFilesContainingString")).Text = "Größe";
            // Exactly one dialog appears, and its text includes the cannot-convert instruction.
            Assert.Contains(Resources.infoCanNotConvertBytesInstruction, Assert.Single(Answering("OK", () => start.PerformClick())));
        }

        [Fact]
        public void UpdateCheckOffersANewerVersionOnceWhenTheUserSkipsIt()
        {
            // Binding to port 0 lets the system pick a free port, which is then released so
            // HttpListener can take it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var uri = new Uri("http://127.0.0.1:" + port + "/versioninfo.xml");
            string latest = typeof(VersionChecker).Assembly.GetName().Version.ToString();
            using (var server = new HttpListener())
            {
                server.Prefixes.Add("http://127.0.0.1:" + port + "/");
                server.Start();
                // The server answers every request with the current value of latest, so changing
                // that variable later changes the offered version.
                Task.Run(() =>
                {
                    while (server.IsListening)
                    {
                        HttpListenerContext context = server.GetContext();
                        byte[] body = Encoding.UTF8.GetBytes("<versioninfo><latestversion>" + latest + "</latestversion>"
                            + "<latestversionurl>http://127.0.0.1:" + port + "/SetupStartComp.exe</latestversionurl></versioninfo>");
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                });
                string title = null, text = null;
                string skip = StrHlp.FormatCC(Resources.updateIgnore, "\n");

                // When the offered version equals the running assembly's version, no dialog
                // appears and the checker reports up to date.
                Assert.Empty(Answering(skip, () => VersionChecker.CheckForUpdates(uri)));
                Assert.True(VersionChecker.IsUpToDate(ref title, ref text));

                latest = "99.0.0.0";
                var dialogs = Answering(skip, () => { VersionChecker.CheckForUpdates(uri); VersionChecker.CheckForUpdates(uri); });
                Assert.StartsWith(Resources.updateCaption, Assert.Single(dialogs));
                // A setup offered over plain http is not downloaded and run.
                Assert.DoesNotContain(StrHlp.FormatCC(Resources.updateYesAuto, "\n"), dialogs[0]);
                // The checker still remembers that a newer version exists and reports the outdated
                // title.
                Assert.False(VersionChecker.IsUpToDate(ref title, ref text));
                Assert.Equal(Resources.updateInformationTitleOutdated, title);
            }
        }

        [Fact]
        public void CtrlPSavesAScreenshotOfTheWindowInPictures()
        {
            // Mono builds the pictures folder from XDG_PICTURES_DIR; a fresh one keeps runs apart.
            string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            Environment.SetEnvironmentVariable("XDG_PICTURES_DIR", Directory.CreateDirectory(Path.Combine(root, "Pictures")).FullName);
            try
            {
                Start();
                Ui.Call(form, "OnKeyUp", new KeyEventArgs(Keys.Control | Keys.P));
            }
            finally
            {
                // The variable is cleared whether or not the key handler throws, so later tests
                // use the usual pictures folder.
                Environment.SetEnvironmentVariable("XDG_PICTURES_DIR", null);
            }
            Assert.True(File.Exists(Path.Combine(root, "Pictures", "StartCompScreenshot.png")));
        }

        [Fact]
        public void ACriticalErrorIsReportedInADialogOverTheTopForm()
        {
            Assert.Equal(IntPtr.Zero, Program.FindTopFormHandle());
            // The report method is not public, so it is reached through reflection and invoked
            // with a null target as a static method.
            MethodInfo report = typeof(Program).GetMethod("ReportCriticalError", BindingFlags.Static | BindingFlags.NonPublic);
            using (var top = new Form())
            {
                top.Show();
                // The dialog raised over the shown form must be the only one and must carry both
                // the instruction and the exception message.
                var dialogs = Answering("OK", () => report.Invoke(null, new object[] { new InvalidOperationException("disk on fire") }));
                Assert.Contains(Resources.appCriticalErrorInstruction, Assert.Single(dialogs));
                Assert.Contains("disk on fire", dialogs[0]);
            }
        }

        [Fact]
        public void StartingAnItemWhoseFileIsGoneShowsTheStartError()
        {
            string file = Path.GetTempFileName();
            // The item is stored in Utilities before the window starts, so opening that collection
            // lists it.
            new RepositoryStandard(RepositoryInfo.GuidUtilities).WriteRepositoryItem(
                new RepositoryItem("Tool", Guid.NewGuid(), RepositoryInfo.GuidUtilities, new FileInfo(file), "", false));
            Start();
            var link = ((CommandPane)Ui.Get(form, "commandPane")).Controls.OfType<CommandLink>().Single(l => l.Text == "Utilities");
            Ui.Call(link, "OnClick", EventArgs.Empty);
            Ui.WaitFor(() => List.Items.Count == 1 && List.Items[0].Text == "Tool");
            // The file is removed only after the list shows the item, so starting it finds the
            // path gone.
            File.Delete(file);

            var dialogs = Answering("OK", () => Ui.Call(form, "ExecuteItem", List.Items[0]));
            Assert.StartsWith(Resources.procStartErrorMessageCaption, Assert.Single(dialogs));
            Assert.Contains(file, dialogs[0]);
        }
    }
}
