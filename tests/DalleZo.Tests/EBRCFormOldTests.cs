/*
 * Drives the EBRCFormOld window through its WebView2 portal page: cmdLogin fills the sign-in
 * fields, cmdCheck writes page and detail text files and stamps the sale, and button1 saves a page
 * capture. Each test opens the form, acts on it and waits on script results or files. It then
 * disposes the form before reading what was left behind.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;

namespace DalleZo.Tests
{
    public class EBRCFormOldTests
    {
        [Fact]
        public void O1_login_fills_the_portal_and_opens_new_windows_in_place()
        {
            Ui.run(() =>
            {
                using (Form f = Ui.open("EBRCFormOld"))
                {
                    var web = f.get<WebView2>("webView21");
                    web.waitPage("Captcha");
                    f.click("cmdLogin");
                    // Script results come back as quoted JSON strings, so values are compared with
                    // their quotes; the wait ends once the login click has filled the field.
                    Ui.wait(() => web.script("document.getElementById('username').value") == "\"exporter@exporter.example\"");
                    Assert.Equal("\"PASSWORD_PLACEHOLDER\"", web.script("document.getElementById('password').value"));
                    // A window opened from script must load in this same view, which is why
                    // location.search is read from webView21 itself.
                    web.script("window.open('index.jsp?print=1')");
                    Ui.wait(() => web.script("location.search") == "\"?print=1\"");
                    Assert.Equal(0.6, web.ZoomFactor);
                }
            });
        }

        [Fact]
        public void O2_check_download_writes_the_pages_and_the_details()
        {
            Ui.run(() =>
            {
                Ui.clearTables();
                Ui.addSale("S1", "EX/1", "", "7001", "01/01/2023");
                Ui.addBRC("P01", "S1", "01/02/2023");
                // Removing both outputs first means the reads below see only what this run wrote.
                File.Delete(@"D:\EBRC.txt");
                File.Delete(@"D:\EBRCData.txt");
                using (Form f = Ui.open("EBRCFormOld"))
                {
                    var web = f.get<WebView2>("webView21");
                    web.signIn("exporter@exporter.example", "PASSWORD_PLACEHOLDER");
                    web.openRepository();
                    web.slowDetail();
                    f.get<TextBox>("txtFrom").Text = "01/02/2023";
                    f.get<TextBox>("txtTo").Text = "01/02/2023";
                    f.click("cmdCheck");
                    Ui.waitMessage("Done");
                }
                // EBRC.txt holds one line per portal page, three here. Each record is number,
                // certificate date, realisation date, amount, bill id, shipping bill number and
                // shipping bill date joined by colons, and a page's records are joined by commas.
                string[] pages = File.ReadAllLines(@"D:\EBRC.txt");
                Assert.Equal(3, pages.Length);
                Assert.StartsWith("P11:01/02/2023:31/01/2023:1100.00:B-11:7011:02/01/2023,P12:", pages[1]);
                // EBRCData.txt gets only P01, the certificate added for sale S1, written as
                // name:value pairs.
                Assert.Equal(new[] { "brcNo:P01,brcDate:01/02/2023,bankRealisationDate:30/01/2023,usd:100.00,billId:B-01,shippingBillNo:7001,shippingBillDate:01/01/2023" },
                    File.ReadAllLines(@"D:\EBRCData.txt"));
                // the sale's saved certificates and the date of the last
                Assert.Equal("P01", Ui.sale("S1").StringValue("eBRCNo"));
                Assert.Equal(new System.DateTime(2023, 2, 1), Ui.sale("S1")["eBRCDate"]);
            });
        }

        [Fact]
        public void O3_button1_saves_a_cropped_capture_of_the_page()
        {
            Ui.run(() =>
            {
                // Deleting the capture first means the wait below passes only once button1 has
                // written a new file.
                File.Delete(@"D:\eb1.png");
                using (Form f = Ui.open("EBRCFormOld"))
                {
                    var web = f.get<WebView2>("webView21");
                    web.waitPage("Captcha");
                    f.click("button1");
                    Ui.wait(() => File.Exists(@"D:\eb1.png"));
                    // The capture is cropped: its width must be the view's width less 1054 pixels.
                    using (var png = new Bitmap(@"D:\eb1.png"))
                        Assert.Equal(web.Width - 1054, png.Width);
                }
            });
        }
    }
}
