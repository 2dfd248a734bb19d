using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Kolokolchik;
using Xunit;

namespace LanceRing.Tests
{
    public class CheckTests
    {
        [Fact]
        public void RunNowLogsTheMatchesAndAddsARedRowWhenTheyGrow()
        {
            using (TestServer site = new TestServer(App.Page(2)))
            using (App app = new App(App.Sources(App.Target("First", site.Url))))
            {
                app.Targets.Rows[0].Selected = true;
                app.Click("запуститьПринудительноToolStripMenuItem");
                Assert.Contains("На " + site.Url + " найдено совпадений = 2", app.Log);
                Assert.Equal(new object[] { site.Url, "2" }, new[] { app.Results.Rows[0].Cells[0].Value, app.Results.Rows[0].Cells[1].Value });
                Assert.Equal(System.Drawing.Color.Red, app.Results.Rows[0].DefaultCellStyle.BackColor);
                Assert.Equal("2", app.TargetValue("First", "lastTimeFoundEntries"));
                Assert.True(Form1.isInt(app.TargetValue("First", "lastLaunchTime")));

                site.Page = App.Page(3);
                app.Targets.Rows[0].Selected = true; // the new result took the focus, and the selection with it
                app.Click("запуститьПринудительноToolStripMenuItem");
                Assert.Contains("найдено совпадений = 3", app.Log);
                Assert.Equal("3", app.Results.Rows[0].Cells[1].Value);
                Assert.Equal(2, app.Results.RowCount);
                Assert.Single(app.Messages);
            }
        }

        [Fact]
        public void ACountThatDidNotGrowAddsNoRow()
        {
            using (TestServer site = new TestServer(App.Page(2)))
            using (App app = new App(App.Sources(App.Target("First", site.Url, lastFound: "2"))))
            {
                app.Targets.Rows[0].Selected = true;
                app.Key(Keys.Return); // Enter on a row is "run now" too (the table previews nothing here: Form1 sees the key)
                Assert.Contains("найдено совпадений = 2", app.Log);
                Assert.Equal(0, app.Results.RowCount);
            }
        }

        [Fact]
        public void APageThatCantBeHadIsLoggedAndItsLaunchTimeKept()
        {
            TestServer gone = new TestServer();
            string url = gone.Url;
            gone.Dispose();
            using (App app = new App(App.Sources(App.Target("First", url))))
            {
                app.Targets.Rows[0].Selected = true;
                app.Click("запуститьПринудительноToolStripMenuItem");
                Assert.Contains("Произошла ошибка при получении " + url, app.Log);
                Assert.Equal(0, app.Results.RowCount);
                Assert.True(Form1.isInt(app.TargetValue("First", "lastLaunchTime")));
            }
        }

        [Fact]
        public void ACheckThatThrowsFreesItsThreadForTheTimer()
        {
            using (TestServer site = new TestServer(App.Page(1)))
            using (App app = new App(App.Sources(App.Target("First", site.Url))))
            {
                File.WriteAllText(Path.Combine(app.Folder, "sources.xml"), "<Targets><Target>broken");
                app.Targets.Rows[0].Selected = true;
                app.Click("запуститьПринудительноToolStripMenuItem");
                Assert.Equal(0, app.Working);
                File.WriteAllText(Path.Combine(app.Folder, "sources.xml"), App.Sources(App.Target("First", site.Url, state: "Play")));
                Assert.True(app.Pump(() => site.Requests == 1 && app.Working == 0));
                Assert.Equal(2, app.Messages.Count); // the demo notice and the check's exception
            }
        }

        [Fact]
        public void TheTimerChecksAnActiveTargetThatNeverRanAndCountsDownItsWait()
        {
            using (TestServer site = new TestServer(App.Page(1)))
            using (App app = new App(App.Sources(App.Target("First", site.Url, frequency: "7", state: "Play"))))
            {
                Assert.True(app.Pump(() => app.Log.Contains("найдено совпадений = 1") && app.Working == 0));
                Assert.True(app.Pump(() => "7".Equals(app.Targets.Rows[0].Cells[2].Value)));
                Assert.Equal(1, site.Requests);
            }
        }

        [Fact]
        public void DemoChecksOnlyTheFirstTarget()
        {
            using (TestServer first = new TestServer(App.Page(1)))
            using (TestServer second = new TestServer(App.Page(1)))
            using (App app = new App(App.Sources(App.Target("First", first.Url, state: "Play"), App.Target("Second", second.Url, state: "Play"))))
            {
                Assert.True(app.Pump(() => first.Requests == 1 && app.Working == 0));
                app.Pump(() => false, 1000);
                Assert.Equal(0, second.Requests);
                Assert.Equal("", app.TargetValue("Second", "lastLaunchTime"));
            }
        }

        [Fact]
        public void AProxyFromSettingsIsUsed()
        {
            using (TestServer proxy = new TestServer(App.Page(4)))
            using (App app = new App(App.Sources(App.Target("First", "http://watched.example/page")),
                "<Settings><Useragents></Useragents><Proxies>127.0.0.1:" + proxy.Port + "</Proxies></Settings>"))
            {
                app.Targets.Rows[0].Selected = true;
                app.Click("запуститьПринудительноToolStripMenuItem");
                Assert.Contains("Используем прокси http://127.0.0.1:" + proxy.Port + "/", app.Log);
                Assert.Contains("найдено совпадений = 4", app.Log);
                Assert.Equal("GET http://watched.example/page HTTP/1.1", proxy.RequestLine);
            }
        }

        [Fact]
        public void FindSubstringsIgnoresCaseSpansLinesAndCanKeepUniqueMatches()
        {
            string page = "<B>one</B>\n<b>t\nwo</b> <b>one</b><b>one</b>";
            Match[] all = (Match[])App.Call(typeof(Form1), "FindSubstrings", page, "<b>.*?</b>", false);
            Match[] unique = (Match[])App.Call(typeof(Form1), "FindSubstrings", page, "<b>.*?</b>", true);
            Assert.Equal(new[] { "<B>one</B>", "<b>t\nwo</b>", "<b>one</b>", "<b>one</b>" }, all.Select(m => m.Value));
            Assert.Equal(3, unique.Length);
        }

        [Fact]
        public void StripTagsRemovesTagsButTheAllowedOnes()
        {
            Assert.Equal("bold and link", Form1.strip_tags("<b>bold</b> and <a href=\"/x\">link</a>"));
            Assert.Equal("<b>bold</b> and link", Form1.strip_tags("<b>bold</b> and <a href=\"/x\">link</a>", "<b>"));
        }
    }
}
