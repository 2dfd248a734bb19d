using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Kolokolchik;
using Xunit;

namespace LanceRing.Tests
{
    public class WindowTests
    {
        // Process.Start of an address: this Mono, with no desktop browser, answers that it can't find the file.
        const string NoBrowser = "Cannot find the specified file";

        [Fact]
        public void F1OpensTheHelpAddress()
        {
            using (App app = new App())
            {
                app.Shortcut(Keys.F1);
                Assert.Equal(NoBrowser, app.Messages[1]);
            }
        }

        [Fact]
        public void AClickOnARedResultOpensItsUrlAndClearsOnlyItsRed()
        {
            using (App app = new App())
            {
                app.Form.myDelegate("http://127.0.0.1:1/found", "2", "now");
                app.Form.myDelegate("http://127.0.0.1:1/found", "3", "now");
                Rectangle cell = app.Results.GetCellDisplayRectangle(0, 1, false);
                App.Call(app.Results, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, cell.X + 5, cell.Y + 5, 0));
                Assert.True(app.Pump(() => app.Messages.Count == 2));
                Assert.Equal(NoBrowser, app.Messages[1]);
                Assert.Equal(Color.Red, app.Results.Rows[0].DefaultCellStyle.BackColor);
                app.Form.myDelegate("http://127.0.0.1:1/found", "4", "now"); // a new result leaves the opened row white
                Assert.Equal(new[] { Color.Red, Color.Red, Color.White }, app.Results.Rows.Cast<DataGridViewRow>().Select(r => r.DefaultCellStyle.BackColor));
            }
        }

        [Fact]
        public void EscapeExitsAndHidesTheTrayIcon()
        {
            App.OnOwnThread(() =>
            {
                using (App app = new App())
                {
                    app.Key(Keys.Escape);
                    Assert.False(App.Field<NotifyIcon>(app.Form, "notifyIcon1").Visible);
                    Assert.False(app.Form.Visible);
                }
            });
        }

        [Fact]
        public void TabMovesBetweenThePanesAndUpDownMoveTheSelection()
        {
            using (App app = new App())
            {
                app.Form.myDelegate("http://127.0.0.1:1/one", "1", "now");
                app.Form.myDelegate("http://127.0.0.1:1/two", "2", "now");
                app.Targets.Focus();
                App.Call(app.Targets, "ProcessDialogKey", Keys.Tab);
                Assert.True(app.Results.Focused);

                app.Key(Keys.Down); // the focus left the results, and their selection with it: Down selects the first
                app.Key(Keys.Down);
                Assert.Equal(1, app.Results.SelectedRows.Cast<DataGridViewRow>().Single().Index);
                app.Key(Keys.Up);
                Assert.Equal(0, app.Results.SelectedRows.Cast<DataGridViewRow>().Single().Index);

                App.Call(app.Results, "ProcessDialogKey", Keys.Tab);
                Assert.True(App.Field<RichTextBox>(app.Form, "richTextBox_Logs").Focused);
            }
        }

        [Fact]
        public void CtrlTStartsTheRegexTesterFromTheWorkingFolder()
        {
            using (App app = new App())
            {
                string tester = Path.Combine(app.Folder, "RegexTester.exe");
                File.Copy(Path.Combine(App.BaseDir, "RegexTester.exe"), tester);
                app.Shortcut(Keys.Control | Keys.T);
                string pid = null;
                Assert.True(app.Pump(() => (pid = Directory.GetDirectories("/proc").Select(Path.GetFileName)
                    .FirstOrDefault(p => p.All(char.IsDigit) && ReadCommandLine(p).Contains(tester))) != null));
                System.Diagnostics.Process.GetProcessById(int.Parse(pid)).Kill();
                Assert.Single(app.Messages);
            }
        }

        static string ReadCommandLine(string pid)
        {
            try { return File.ReadAllText("/proc/" + pid + "/cmdline"); }
            catch (IOException) { return ""; }
        }
    }
}
