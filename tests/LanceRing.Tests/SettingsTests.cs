using System.IO;
using System.Windows.Forms;
using Kolokolchik;
using Xunit;

namespace LanceRing.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void F4SavesTheListsThatComeBackAfterARestartAndChecksUseTheUserAgent()
        {
            string saved;
            using (App app = new App())
            {
                app.When<FormTuning>(form =>
                {
                    App.Field<TextBox>(form, "textBox_Useragents").Text = "AgentOne/1.0\r\n\r\n";
                    App.Field<TextBox>(form, "textBox_Proxies").Text = "";
                    App.Field<Button>(form, "button_Save").PerformClick();
                });
                app.Shortcut(Keys.F4);
                Assert.Equal("Настройки сохранены", app.Messages[1]);
                saved = File.ReadAllText(Path.Combine(app.Folder, "settings.xml"));
            }
            using (TestServer site = new TestServer(App.Page(1)))
            using (App app = new App(App.Sources(App.Target("First", site.Url)), saved))
            {
                string[] agents = null;
                app.When<FormTuning>(form => agents = App.Field<TextBox>(form, "textBox_Useragents").Lines);
                app.Shortcut(Keys.F4);
                Assert.Equal("AgentOne/1.0", agents[0]);

                app.Targets.Rows[0].Selected = true;
                app.Click("запуститьПринудительноToolStripMenuItem");
                Assert.Equal("AgentOne/1.0", site.UserAgent);
            }
        }

        [Fact]
        public void ClearLogClearsTheLog()
        {
            using (App app = new App())
            {
                App.Call(app.Form, "LogOut", "a line", false);
                app.Click("очиститьЛогToolStripMenuItem1");
                Assert.Equal("", app.Log);
            }
        }

        [Fact]
        public void ClearResultsEmptiesTheResultsTable()
        {
            using (App app = new App())
            {
                app.Form.myDelegate("http://127.0.0.1:1/", "2", "now");
                app.Click("очиститьОкноРезультатовToolStripMenuItem");
                Assert.Equal(0, app.Results.RowCount);
            }
        }

        [Fact]
        public void F8ResetsEveryTargetsMatches()
        {
            using (App app = new App(App.Sources(App.Target("First", "http://127.0.0.1:1/a", lastFound: "5"), App.Target("Second", "http://127.0.0.1:1/b", lastFound: "3"))))
            {
                app.Shortcut(Keys.F8);
                Assert.Equal("0", app.TargetValue("First", "lastTimeFoundEntries"));
                Assert.Equal("0", app.TargetValue("Second", "lastTimeFoundEntries"));
                Assert.Equal("Совпадения успешно обнулены", app.Messages[1]);
            }
        }
    }
}
