// Stand-in for RegexTester.exe, the outside regex tester that LanceRing starts from its
// working folder (Ctrl+T). A window with a pattern, a text and the pattern's matches in the
// text, found with the options of Form1.FindSubstrings (Singleline, IgnoreCase).
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace RegexTester
{
    public class TesterForm : Form
    {
        private readonly TextBox textBox_Pattern = new TextBox();
        private readonly TextBox textBox_Text = new TextBox();
        private readonly ListBox listBox_Matches = new ListBox();

        public TesterForm()
        {
            Text = "Тестилка регулярных выражений";
            ClientSize = new Size(500, 400);
            textBox_Pattern.SetBounds(10, 10, 480, 20);
            textBox_Text.Multiline = true;
            textBox_Text.ScrollBars = ScrollBars.Both;
            textBox_Text.SetBounds(10, 40, 480, 170);
            listBox_Matches.SetBounds(10, 220, 480, 170);
            textBox_Pattern.TextChanged += (s, e) => ShowMatches();
            textBox_Text.TextChanged += (s, e) => ShowMatches();
            Controls.AddRange(new Control[] { textBox_Pattern, textBox_Text, listBox_Matches });
        }

        private void ShowMatches()
        {
            listBox_Matches.Items.Clear();
            if (textBox_Pattern.Text == "")
                return;
            try
            {
                Regex re = new Regex(textBox_Pattern.Text, RegexOptions.Singleline | RegexOptions.IgnoreCase);
                foreach (Match match in re.Matches(textBox_Text.Text))
                    listBox_Matches.Items.Add(match.Value);
            }
            catch (ArgumentException ex)
            {
                listBox_Matches.Items.Add("Ошибка: " + ex.Message);
            }
        }

        [STAThread]
        static void Main()
        {
            Application.Run(new TesterForm());
        }
    }
}
