/*
 * Tests EBRCFormX. It fills the portal login on first load and again on cmdLogin. Check Download
 * reads every repository page and saves matched certificates to BRCTable and the sales' eBRCNo.
 * Download writes one line per page to EBRC.txt, and Import loads that file after a confirmation.
 * openSignedIn signs in, opens the repository and sets the day-first range, leaving each test to
 * press its button. The import tests then pin down which sale a certificate goes to.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;

namespace DalleZo.Tests
{
    public class EBRCFormXTests
    {
        static Form openSignedIn(string from, string to)
        {
            Form f = Ui.open("EBRCFormX");
            var web = f.get<WebView2>("webView21");
            web.signIn();
            web.openRepository();
            f.get<TextBox>("txtFrom").Text = from;
            f.get<TextBox>("txtTo").Text = to;
            return f;
        }

        [Fact]
        public void X1_fills_user_and_password_on_first_load_and_on_login()
        {
            Ui.run(() =>
            {
                using (Form f = Ui.open("EBRCFormX"))
                {
                    var web = f.get<WebView2>("webView21");
                    // CoreWebView2 is null until the view has initialised, so it is checked before
                    // any script runs.
                    Ui.wait(() => web.CoreWebView2 != null && web.script("document.getElementById('username').value") == "\"exporter@mail.example\"");
                    Assert.Equal("\"YOUR_PASSWORD\"", web.script("document.getElementById('password').value"));
                    // Clearing both fields shows that the values that follow come from cmdLogin
                    // and not from the first load.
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
                // S2 has no shipping bill or date, but its OtherRef1 starts with 7011. That is how
                // P11 and P12, whose shipping bill is 7011, reach it.
                Ui.addSale("S2", "EX/2", "7011 LOT", "", "");
                using (Form f = openSignedIn("01/02/2023", "01/02/2023"))
                {
                    f.get<WebView2>("webView21").slowDetail();
                    f.click("cmdCheck");
                    Ui.waitMessage("Done");
                }
                // Across the three pages only P01, P11 and P12 are saved; the other records find
                // no sale.
                Assert.Equal(new[] { "P01", "P11", "P12" }, Ui.brcNumbers());
                Assert.Equal("P11,P12", Ui.sale("S2").StringValue("eBRCNo"));
                Assert.Equal("P01", Ui.sale("S1").StringValue("eBRCNo"));
                // BRCData keeps each certificate as name:value pairs with the same fields as the
                // colon-separated records in EBRC.txt.
                Assert.Equal("brcNo:P01,brcDate:01/02/2023,bankRealisationDate:30/01/2023,usd:100.00,billId:B-01,shippingBillNo:7001,shippingBillDate:01/01/2023",
                    Ui.Db.executeSQL("select * from BRCTable").SelectX("BRCNo='P01'", "").Rows[0].StringValue("BRCData"));
            });
        }

        [Fact]
        public void Check_download_of_a_range_without_certificates_saves_nothing()
        {
            Ui.run(() =>
            {
                Ui.clearTables();
                Ui.addSale("S1", "EX/1", "", "7001", "01/01/2023");
                using (Form f = openSignedIn("01/01/2020", "31/12/2020"))
                {
                    var web = f.get<WebView2>("webView21");
                    f.click("cmdCheck");
                    // An empty range shows the table's empty text. Waiting a further second gives
                    // the form time to react, and it must then have shown no message and saved
                    // nothing.
                    web.waitPage("No data available in table");
                    var sw = System.Diagnostics.Stopwatch.StartNew();
                    Ui.wait(() => sw.ElapsedMilliseconds > 1000);
                }
                Assert.Empty(Ui.Messages);
                Assert.Empty(Ui.brcNumbers());
            });
        }

        [Fact]
        public void Check_download_shows_an_error_and_saves_nothing()
        {
            Ui.run(() =>
            {
                Ui.clearTables();
                Ui.addSale("S1", "EX/1", "", "7030", "04/01/2023");
                // P30 has no amount, which BRCTable's USD can't take
                using (Form f = openSignedIn("05/02/2023", "05/02/2023"))
                {
                    f.click("cmdCheck");
                    // Any message is accepted because the error text isn't fixed. Single requires
                    // exactly one message, and it must not be Done.
                    Ui.wait(() => Ui.Messages.Count > 0, 90);
                }
                Assert.NotEqual("Done", Ui.Messages.Single());
                Assert.Empty(Ui.brcNumbers());
            });
        }

        [Fact]
        public void X3_download_file_writes_a_line_a_page()
        {
            Ui.run(() =>
            {
                File.Delete(@"D:\EBRC.txt");
                using (Form f = openSignedIn("01/02/2023", "01/02/2023"))
                {
                    f.click("cmdDownload");
                    Ui.waitMessage("Done");
                }
                string[] lines = File.ReadAllLines(@"D:\EBRC.txt");
                // Three pages give three lines, and records are joined by commas, so the first
                // page's ten records split into ten parts.
                Assert.Equal(3, lines.Length);
                Assert.Equal(10, lines[0].Split(',').Length);
                Assert.StartsWith("P01:01/02/2023:30/01/2023:100.00:B-01:7001:01/01/2023,P02:", lines[0]);
                Assert.StartsWith("P11:01/02/2023:31/01/2023:1100.00:B-11:7011:02/01/2023,P12:01/02/2023:31/01/2023:1200.00:B-12:7011:02/01/2023,P13:", lines[1]);
                // The last page holds only P21, so its line has no comma.
                Assert.Equal("P21:01/02/2023:31/01/2023:2100.00:B-21:7021:02/01/2023", lines[2]);
            });
        }

        [Fact]
        public void X4_import_asks_first_then_saves_the_file_in_one_go()
        {
            Ui.run(() =>
            {
                Ui.clearTables();
                Ui.addSale("S1", "EX/1", "", "7001", "13/01/2023");
                Ui.write(@"D:\EBRC.txt", "P01:01/02/2023:30/01/2023:100.00:B-01:7001:13/01/2023,P02:01/02/2023:30/01/2023:200.00:B-02:7002:13/01/2023");
                using (Form f = Ui.open("EBRCFormX"))
                {
                    // With No, the form asks Sure to Update? once and saves nothing; the second
                    // click is answered Yes.
                    Ui.Answer = "No";
                    f.click("cmdImport");
                    Assert.Equal(new[] { "Sure to Update?" }, Ui.Messages);
                    Assert.Empty(Ui.brcNumbers());
                    Ui.Answer = "Yes";
                    f.click("cmdImport");
                    Assert.Equal("Done", Ui.Messages.Last());
                    // Of the two records only P01 fits S1: bill 7001 of 13/01/2023. P02 carries
                    // bill 7002, so one update is counted.
                    Assert.Equal("Updating 1", f.get<Label>("lblPrg").Text);
                }
                Assert.Equal(new[] { "P01" }, Ui.brcNumbers());
                System.Data.DataRow s1 = Ui.sale("S1");
                Assert.Equal("P01", s1.StringValue("eBRCNo"));
                // eBRCDate is the certificate's date
                Assert.Equal(new System.DateTime(2023, 2, 1), s1["eBRCDate"]);
                // the portal's dates land day first
                Assert.Equal(new System.DateTime(2023, 2, 1), Ui.Db.executeSQL("select * from BRCTable").Rows[0]["BRCDate"]);
            });
        }

        [Fact]
        public void Import_matches_each_certificate_to_the_first_fitting_sale()
        {
            Ui.run(() =>
            {
                Ui.clearTables();
                Ui.addSale("A1", "EX/1", "", "8001", "10/01/2023");
                Ui.addSale("A2", "EX/2", "", "8001", "10/01/2023");
                Ui.addSale("B1", "EX/3", "8002 LOT", "", "01/03/2023");
                // C1's date 11/01/2023 differs from R3's 10/01/2023, so R3 finds no sale and is
                // not saved.
                Ui.addSale("C1", "EX/4", "", "8003", "11/01/2023");
                // D1's bill is 234567; R4 carries 1234567, which fits once its first character is
                // dropped.
                Ui.addSale("D1", "EX/5", "", "234567", "12/01/2023");
                Ui.addSale("E1", "EX/6", "", "8005", "10/01/2023");
                // R5 is saved beforehand under another sale, so E1, which fits R5's bill and date,
                // must end with no number.
                Ui.addBRC("R5", "X", "01/02/2023");
                Ui.write(@"D:\EBRC.txt",
                    "R1:01/02/2023:30/01/2023:1:B1:8001:10/01/2023,R2:01/02/2023:30/01/2023:2:B2:8002:10/01/2023,R3:01/02/2023:30/01/2023:3:B3:8003:10/01/2023",
                    "R4:01/02/2023:30/01/2023:4:B4:1234567:12/01/2023,R5:01/02/2023:30/01/2023:5:B5:8005:10/01/2023,R6:01/02/2023:30/01/2023:6:B6:8001:10/01/2023");
                using (Form f = Ui.open("EBRCFormX"))
                {
                    f.click("cmdImport");
                    Ui.waitMessage("Done");
                }
                // the first fitting sale wins, and gets all its certificates
                Assert.Equal("R1,R6", Ui.sale("A1").StringValue("eBRCNo"));
                Assert.Equal("", Ui.sale("A2").StringValue("eBRCNo"));
                // an OtherRef1 prefix needs no date; a shipping bill number needs its date
                Assert.Equal("R2", Ui.sale("B1").StringValue("eBRCNo"));
                Assert.Equal("", Ui.sale("C1").StringValue("eBRCNo"));
                // seven characters are tried again without the first
                Assert.Equal("R4", Ui.sale("D1").StringValue("eBRCNo"));
                // a certificate already saved is skipped
                Assert.Equal("", Ui.sale("E1").StringValue("eBRCNo"));
                // The saved numbers are R1, R2, R4 and R6 from the file plus the earlier R5; R3 is
                // absent because it fitted no sale.
                Assert.Equal(new[] { "R1", "R2", "R4", "R5", "R6" }, Ui.brcNumbers());
            });
        }
    }
}
