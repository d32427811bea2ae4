/*
 * Tests the two-view EBRCForm. Login fills the portal in webView21, and a window opened from the
 * page loads in webView22, which then takes the first view's place. Check Download reads the
 * repository and, depending on the comboBox2 choice, records certificates or only saves captures.
 * Import reads EBRC.txt into the tables. The checkDownload helper seeds one sale, runs the check
 * and asserts on the capture file, so each test asserts only on tables and messages.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;

namespace DalleZo.Tests
{
    public class EBRCFormTests
    {
        [Fact]
        public void F1_login_fills_the_portal_and_sends_new_windows_to_the_second_view()
        {
            Ui.run(() =>
            {
                using (Form f = Ui.open("EBRCForm"))
                {
                    var web1 = f.get<WebView2>("webView21");
                    var web2 = f.get<WebView2>("webView22");
                    web1.waitPage("Captcha");
                    f.click("cmdLogin");
                    Ui.wait(() => web1.script("document.getElementById('password').value") == "\"YOUR_PASSWORD\"");
                    Assert.Equal("\"exporter@mail.example\"", web1.script("document.getElementById('username').value"));
                    // After the login click, focus must sit in the captcha box.
                    Assert.Equal("\"txt_Captcha\"", web1.script("document.activeElement.id"));
                    web1.script("window.open('index.jsp?print=1')");
                    // Unlike EBRCFormOld, the new window must load in webView22, and the form
                    // swaps visibility so only the second view shows.
                    Ui.wait(() => web2.script("location.search") == "\"?print=1\"");
                    Assert.True(web2.Visible);
                    Assert.False(web1.Visible);
                }
            });
        }

        /// <summary>
        /// Runs Check Download over three pages, up to Q01 on 02/02/2023, with the choice given and
        /// slow details, and checks the capture when Login was clicked.
        /// </summary>
        static void checkDownload(string choice, bool login = true)
        {
            Ui.clearTables();
            Ui.addSale("S1", "EX/21", "", "7101", "05/01/2023");
            // The capture is named after the sale's bill EX/21 with the slash turned into a dash,
            // so a stale file is removed first.
            File.Delete(@"e:\ebrc\EX-21.png");
            using (Form f = Ui.open("EBRCForm"))
            {
                var web = f.get<WebView2>("webView21");
                web.signIn();
                web.openRepository();
                web.slowDetail();
                // Without this click no print window reaches webView22. That is why the no-login
                // case expects no capture and a Timeout message.
                if (login)
                    f.click("cmdLogin");
                f.get<ComboBox>("comboBox2").Text = choice;
                f.get<TextBox>("txtFrom").Text = "01/02/2023";
                f.get<TextBox>("txtTo").Text = "02/02/2023";
                f.click("cmdCheck");
                // The longer wait limit covers three pages read with slow details.
                Ui.waitMessage("Done", 150);
                if (!login)
                    Assert.False(File.Exists(@"e:\ebrc\EX-21.png"));
                else using (var png = new Bitmap(@"e:\ebrc\EX-21.png"))
                    Assert.Equal(f.get<WebView2>("webView22").Width - 1054, png.Width);
            }
        }

        [Fact]
        public void F2_check_download_prints_each_match_and_saves_it()
        {
            Ui.run(() =>
            {
                checkDownload("Update eBRC No.");
                // With the update choice, Q01 reaches BRCTable, the sale's eBRCNo, and the BRCData
                // column of the table's first row as a name:value record.
                Assert.Equal(new[] { "Q01" }, Ui.brcNumbers());
                Assert.Equal("Q01", Ui.sale("S1").StringValue("eBRCNo"));
                Assert.StartsWith("brcNo:Q01,", Ui.Db.executeSQL("select * from BRCTable").Rows[0].StringValue("BRCData"));
            });
        }

        [Fact]
        public void Check_download_without_the_update_choice_only_saves_the_captures()
        {
            Ui.run(() =>
            {
                checkDownload("Scan to Database");
                // Scan to Database leaves both tables untouched; the capture was still asserted
                // inside checkDownload.
                Assert.Empty(Ui.brcNumbers());
                Assert.Equal("", Ui.sale("S1").StringValue("eBRCNo"));
            });
        }

        [Fact]
        public void Check_download_without_login_times_out_on_the_print_and_still_saves()
        {
            Ui.run(() =>
            {
                checkDownload("Update eBRC No.", login: false);
                // The missing print window yields Timeout, yet the run carries on to Done and
                // still records Q01 on the sale.
                Assert.Equal(new[] { "Timeout", "Done" }, Ui.Messages);
                Assert.Equal("Q01", Ui.sale("S1").StringValue("eBRCNo"));
            });
        }

        [Fact]
        public void Check_download_off_the_repository_page_says_timeout()
        {
            Ui.run(() =>
            {
                using (Form f = Ui.open("EBRCForm"))
                {
                    f.get<WebView2>("webView21").signIn();
                    f.click("cmdCheck");
                    // Off the repository page the check gives up with a single Timeout message.
                    Ui.waitMessage("Timeout", 90);
                    Assert.Equal(new[] { "Timeout" }, Ui.Messages);
                }
            });
        }

        [Fact]
        public void F3_import_saves_each_line_of_the_file()
        {
            Ui.run(() =>
            {
                Ui.clearTables();
                Ui.addSale("S1", "EX/1", "", "7001", "01/01/2023");
                // Each line holds one record, and both carry S1's shipping bill 7001 and date
                // 01/01/2023.
                Ui.write(@"D:\EBRC.txt", "P01:01/02/2023:30/01/2023:100.00:B-01:7001:01/01/2023", "P02:01/02/2023:30/01/2023:200.00:B-02:7001:01/01/2023");
                using (Form f = Ui.open("EBRCForm"))
                    f.click("cmdImport");
                // One Done per line shows the import saves line by line; the sale's eBRCNo joins
                // the numbers with commas in file order, giving P01,P02.
                Assert.Equal(new[] { "Done", "Done" }, Ui.Messages);
                Assert.Equal(new[] { "P01", "P02" }, Ui.brcNumbers());
                Assert.Equal("P01,P02", Ui.sale("S1").StringValue("eBRCNo"));
            });
        }
    }
}
