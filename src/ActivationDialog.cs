/*
 * Takes a purse, an email and an optional dealer from the user, posts them with a processor
 * identifier as a form-encoded body through WebLoader, and shows the server's reply in the
 * read-only result box.
 */
using System;
using System.Windows.Forms;

namespace Kolokolchik
{
    public partial class ActivationDialog : Form
    {
        public ActivationDialog()
        {
            InitializeComponent();
            richTextBox_result.Text = "";
        }

        private void button_Activate_Click(object sender, EventArgs e)
        {
            richTextBox_result.Text = "";
            WebLoader webLoader = new WebLoader();

            // Purse and email must be non-blank after trimming; the dealer may be empty and is
            // then sent as an empty agent value.
            if (String.IsNullOrEmpty(textBox_WMPurse.Text.Trim()))
            {
                MessageBox.Show("Необходимо указать Webmoney кошелек с которого вы осуществили оплату!");
                return;
            }

            if (String.IsNullOrEmpty(textBox_email.Text.Trim()))
            {
                MessageBox.Show("Необходимо указать ваш email, на который будет прислан файл активации!");
                return;
            }

            // Each user value goes through Uri.EscapeDataString, so an ampersand or equals sign
            // typed by the user cannot split the body into extra fields.
            String data = "purse=";
            data += Uri.EscapeDataString(textBox_WMPurse.Text.Trim());
            data += "&email=";
            data += Uri.EscapeDataString(textBox_email.Text.Trim());
            data += "&cpuID=";
            data += UniParserGeneral.CPUInfo();
            data += "&agent=";
            data += Uri.EscapeDataString(textBox_Dealer.Text.Trim());
            

            if ( !webLoader.LoadPageHttpWebRequest( "http://activation.example/activate.php" , "POST" ,  data , "Mozilla/4.0 (compatible; MSIE 6.0; America Online Browser 1.1; rev1.1; Windows NT 5.1;)" , null ) )
            {
                MessageBox.Show("Ошибка при отправке запроса на активацию. Проверьте свое интернет соединение или свяжитесь с автором программы по ICQ 100000001");
            }

            // This runs even after a failed request. The box then shows whatever body was read,
            // which is empty unless the failure came after reading.
            richTextBox_result.Text = webLoader.getResponseHTML();
        }

        private void ActivationDialog_Load(object sender, EventArgs e)
        {
            richTextBox_result.Text = "";
        }

        
    }
}
