using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;

namespace DalleZo.Tests
{
    [Collection("ui")]
    public class EBRCFormXTests
    {
        [Fact]
        public void X1_fills_user_and_password_on_first_load_and_on_login()
        {
            Ui.run(() =>
            {
                using (Form f = Ui.open("EBRCFormX"))
                {
                    var web = f.get<WebView2>("webView21");
                    Ui.wait(() => web.CoreWebView2 != null && web.script("document.getElementById('username').value") == "\"exporter@mail.example\"");
                    Assert.Equal("\"YOUR_PASSWORD\"", web.script("document.getElementById('password').value"));
                    web.script("document.getElementById('username').value = ''; document.getElementById('password').value = ''");
                    f.click("cmdLogin");
                    Ui.wait(() => web.script("document.getElementById('password').value") == "\"YOUR_PASSWORD\"");
                }
            });
        }

        [Fact]
        public void X2_check_download_reads_every_page_and_saves_matches()
        {
            Ui.run(() =>
            {
                Ui.clearTables();
                Ui.addSale("S1", "EX/1", "", "7001", "01/01/2023");
                Ui.addSale("S2", "EX/2", "7011 LOT", "", "");
                using (Form f = Ui.open("EBRCFormX"))
                {
                    var web = f.get<WebView2>("webView21");
                    web.signIn();
                    web.openRepository();
                    f.get<TextBox>("txtFrom").Text = "01/02/2023";
                    f.get<TextBox>("txtTo").Text = "01/02/2023";
                    f.click("cmdCheck");
                    Ui.waitMessage("Done");
                }
                Assert.Equal(new[] { "P01", "P11", "P12" }, Ui.brcNumbers());
                Assert.Equal("P11,P12", Ui.sale("S2").StringValue("eBRCNo"));
                Assert.Equal("P01", Ui.sale("S1").StringValue("eBRCNo"));
                Assert.Contains("brcNo:P01,brcDate:01/02/2023", Ui.Db.executeSQL("select BRCData from BRCTable").Rows.Select(r => r.StringValue("BRCData")).First(d => d.Contains("P01")));
            });
        }
    }
}
