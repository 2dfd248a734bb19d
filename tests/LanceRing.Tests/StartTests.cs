using System.Linq;
using System.Windows.Forms;
using Kolokolchik;
using Xunit;

namespace LanceRing.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsTheDemoNoticeThenTheFirstTargetOfSources()
        {
            using (App app = new App(App.Sources(App.Target("First", "http://127.0.0.1:1/a"), App.Target("Second", "http://127.0.0.1:1/b"))))
            {
                Assert.StartsWith("Вы работаете с демо версией программы", app.Messages.Single());
                Assert.Equal(new[] { "Задание", "Интервал", "Ждать (мин)", "Состояние" },
                    app.Targets.Columns.Cast<DataGridViewColumn>().Select(c => c.Name));
                Assert.Equal("First", app.Targets.Rows.Cast<DataGridViewRow>().Single().Cells[0].Value);
                Assert.Equal("Приостановлен", app.Targets.Rows[0].Cells[2].Value);
                Assert.True(app.Form.Visible);
            }
        }

        [Fact]
        public void AboutShowsTheProgramAndItsVersion()
        {
            using (App app = new App())
            {
                string text = null;
                app.When<FormAbout>(about => text = string.Join(" ", about.Controls.Cast<Control>().Select(c => c.Text)));
                app.Click("оПрограммеToolStripMenuItem");
                Assert.Contains("LanceRing", text);
                Assert.Contains("Версия " + typeof(Form1).Assembly.GetName().Version.ToString(3), text);
            }
        }
    }
}
