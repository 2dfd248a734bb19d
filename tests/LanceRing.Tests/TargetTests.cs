using System.Linq;
using System.Windows.Forms;
using Kolokolchik;
using Xunit;

namespace LanceRing.Tests
{
    public class TargetTests
    {
        static void Fill(SettingsForm form, string name, string url, string regex, string frequency, bool enter = false)
        {
            App.Field<TextBox>(form, "textBox_target_name").Text = name;
            App.Field<TextBox>(form, "textBox_URL").Text = url;
            App.Field<TextBox>(form, "textBox_reg_content").Text = regex;
            App.Field<TextBox>(form, "textBox_freq_min").Text = frequency;
            if (enter) // Enter in a field saves too
                App.Call(form, "ProcessDialogKey", Keys.Return);
            else
                App.Field<Button>(form, "button_add_source").PerformClick();
        }

        [Fact]
        public void F2AddsTargetsEditsOneAndLoadsOne()
        {
            using (App app = new App())
            {
                string loadedUrl = null;
                app.When<SettingsForm>(form =>
                {
                    Fill(form, "First", "http://127.0.0.1:1/first", "<b>(\\d+)</b>", "5");
                    Fill(form, "Second", "http://127.0.0.1:1/second", "x", "7");
                    Fill(form, "First", "http://127.0.0.1:1/first2", "y", "15");
                    App.Field<ComboBox>(form, "comboBox_Targets").SelectedIndex = 1;
                    App.Field<Button>(form, "button_Load").PerformClick();
                    loadedUrl = App.Field<TextBox>(form, "textBox_URL").Text;
                });
                app.Shortcut(Keys.F2);

                Assert.Equal(new[] { "Вы работаете с демо версией программы. Она позволяет работать только с одной целью. Для снятия ограничения, программу необходимо активировать!",
                    "Новая цель создана", "Новая цель создана", "Цель отредактирована" }, app.Messages);
                Assert.Equal("http://127.0.0.1:1/second", loadedUrl);
                Assert.Equal("http://127.0.0.1:1/first2", app.TargetValue("First", "URL"));
                Assert.Equal("15", app.TargetValue("First", "frequency"));
                Assert.Equal("Pause", app.TargetValue("Second", "state"));
                Assert.Equal("15", app.Targets.Rows[0].Cells[1].Value);
            }
        }

        [Fact]
        public void SettingsFormRefusesEmptyFieldsBadUrlBadRegexAndNonIntegerFrequency()
        {
            using (App app = new App())
            {
                app.When<SettingsForm>(form =>
                {
                    Fill(form, "T", "", "x", "5");
                    Fill(form, "T", "not a url", "x", "5");
                    Fill(form, "T", "http://127.0.0.1:1/", "(unclosed", "5");
                    Fill(form, "T", "http://127.0.0.1:1/", "x", "1.5", enter: true);
                });
                app.Shortcut(Keys.F2);

                Assert.Equal(new[] { "Для добавления цели необходимо заполнить все поля", "Неправильный формат ввода URL",
                    "Неправильный формат ввода Регулярного выражения", "Неправильный формат ввода Частоты" }, app.Messages.Skip(1));
                Assert.Null(app.TargetValue("T", "URL"));
            }
        }

        [Fact]
        public void DeleteRemovesTheSelectedTarget()
        {
            using (App app = new App(App.Sources(App.Target("First", "http://127.0.0.1:1/a"), App.Target("Second", "http://127.0.0.1:1/b"))))
            {
                app.Targets.Rows[0].Selected = true;
                app.Shortcut(Keys.Delete);

                Assert.Null(app.TargetValue("First", "URL"));
                Assert.Equal("Second", app.Targets.Rows.Cast<DataGridViewRow>().Single().Cells[0].Value);
            }
        }

        [Fact]
        public void CtrlSpaceAndAClickOnTheStateSwitchATarget()
        {
            using (App app = new App(App.Sources(App.Target("First", "http://127.0.0.1:1/a", frequency: "30", lastLaunch: "99999999"))))
            {
                app.Targets.Rows[0].Selected = true;
                app.Shortcut(Keys.Control | Keys.Space);
                Assert.Equal("Play", app.TargetValue("First", "state"));
                Assert.NotEqual("Приостановлен", app.Targets.Rows[0].Cells[2].Value);

                System.Drawing.Rectangle cell = app.Targets.GetCellDisplayRectangle(3, 0, false);
                App.Call(app.Targets, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, cell.X + 5, cell.Y + 5, 0));
                Assert.Equal("Pause", app.TargetValue("First", "state"));
                Assert.Equal("Приостановлен", app.Targets.Rows[0].Cells[2].Value);
            }
        }

        [Fact]
        public void F12SwitchesAllOnAndF11AllOff()
        {
            using (App app = new App(App.Sources(App.Target("First", "http://127.0.0.1:1/a", lastLaunch: "99999999"))))
            {
                app.Shortcut(Keys.F12);
                Assert.Equal("Play", app.TargetValue("First", "state"));
                app.Shortcut(Keys.F11);
                Assert.Equal("Pause", app.TargetValue("First", "state"));
                Assert.Equal("Приостановлен", app.Targets.Rows[0].Cells[2].Value);
            }
        }
    }
}
