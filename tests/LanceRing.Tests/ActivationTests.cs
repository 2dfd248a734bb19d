using System.Net;
using System.Windows.Forms;
using Kolokolchik;
using Xunit;

namespace LanceRing.Tests
{
    public class ActivationTests
    {
        static void Send(ActivationDialog dialog, string purse, string email)
        {
            App.Field<TextBox>(dialog, "textBox_WMPurse").Text = purse;
            App.Field<TextBox>(dialog, "textBox_email").Text = email;
            App.Field<TextBox>(dialog, "textBox_Dealer").Text = "dealer 1";
            App.Field<Button>(dialog, "button_Activate").PerformClick();
        }

        [Fact]
        public void TheActivationRequestIsPostedAndTheServersRefusalShown()
        {
            IWebProxy systemProxy = WebRequest.DefaultWebProxy;
            // the activation server's host reaches this server as Mono's http_proxy setting would take it there
            using (TestServer server = new TestServer("Активация отклонена"))
            using (App app = new App())
            {
                WebRequest.DefaultWebProxy = new WebProxy(server.Url);
                try
                {
                    string shown = null;
                    app.When<ActivationDialog>(dialog =>
                    {
                        Send(dialog, "Z123456789012", "user@example.org");
                        shown = App.Field<RichTextBox>(dialog, "richTextBox_result").Text;
                    });
                    app.Click("активацияToolStripMenuItem1");
                    Assert.Equal("Активация отклонена", shown);
                    Assert.Equal("POST http://activation.example/activate.php HTTP/1.1", server.RequestLine);
                    Assert.Equal("purse=Z123456789012&email=user%40example.org&cpuID=" + UniParserGeneral.CPUInfo() + "&agent=dealer%201", server.Body);
                    Assert.Matches("^[A-Za-z0-9-]+$", UniParserGeneral.CPUInfo());
                    Assert.False(UniParserGeneral.IsActivationFilePresent());
                }
                finally
                {
                    WebRequest.DefaultWebProxy = systemProxy;
                }
            }
        }

        [Fact]
        public void PurseAndEmailAreRequiredAndAFailedRequestIsSaid()
        {
            using (App app = new App())
            {
                TestServer gone = new TestServer();
                gone.Dispose();
                IWebProxy systemProxy = WebRequest.DefaultWebProxy;
                WebRequest.DefaultWebProxy = new WebProxy(gone.Url);
                try
                {
                    app.When<ActivationDialog>(dialog =>
                    {
                        Send(dialog, " ", "user@example.org");
                        Send(dialog, "Z1", "");
                        Send(dialog, "Z1", "user@example.org");
                    });
                    app.Click("активацияToolStripMenuItem1");
                }
                finally
                {
                    WebRequest.DefaultWebProxy = systemProxy;
                }
                Assert.Equal("Необходимо указать Webmoney кошелек с которого вы осуществили оплату!", app.Messages[1]);
                Assert.Equal("Необходимо указать ваш email, на который будет прислан файл активации!", app.Messages[2]);
                Assert.StartsWith("Ошибка при отправке запроса на активацию.", app.Messages[3]);
            }
        }
    }
}
