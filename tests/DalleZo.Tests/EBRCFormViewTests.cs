/*
 * Exercises EBRCFormView. It signs in to the portal, lists the certificates of a date range that
 * have no PDF in a folder, and steps through them on the portal with cmdNext or F8. The helpers
 * sign in and wait until panel3 is enabled and the bill box reads the e-BRC choice. They also seed
 * one sale with three certificates and read the form's private rst table by reflection. Tests can
 * therefore check the list the form holds, not just the screen.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;
using VTControl.Controls;

namespace DalleZo.Tests
{
    public class EBRCFormViewTests
    {
        /// <summary>
        /// Script values come back quoted, so the expected text keeps its quotes.
        /// </summary>
        const string eBRC = "\"Bank Realisations (e-BRC)\"";

        static void waitRepository(Form f)
        {
            var web = f.get<WebView2>("webView21");
            // The repository counts as open only when panel3 is enabled and the page has billType
            // with the e-BRC selection. The JavaScript && yields the box's value only when
            // billType exists and null otherwise, so the comparison fails until the page is ready.
            Ui.wait(() => f.get<Panel>("panel3").Enabled && web.script("document.getElementById('billType') && document.getElementById('txt_selectBill').value") == eBRC);
        }

        static Form openSignedIn()
        {
            Form f = Ui.open("EBRCFormView");
            var web = f.get<WebView2>("webView21");
            web.signIn("user@mail.example", "PASSWORD_PLACEHOLDER");
            waitRepository(f);
            return f;
        }

        /// <summary>Lists the certificates of February 2023 into the form, with the PDFs of the folder.</summary>
        static DataTableEx download(Form f, params string[] pdfs)
        {
            // The folder is rebuilt on each call, so only the PDFs named by the test exist in it;
            // they are written as empty files.
            string folder = Path.GetFullPath("pdfs");
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            Directory.CreateDirectory(folder);
            foreach (string pdf in pdfs) File.WriteAllText(Path.Combine(folder, pdf), "");
            f.get<DateControl>("txtSDate").EditValue = new DateTime(2023, 2, 1);
            f.get<DateControl>("txtEDate").EditValue = new DateTime(2023, 2, 28);
            Ui.Folder = folder;
            f.click("cmdGenerateReport");
            // rst is a private instance field of EBRCFormView, read by reflection; after
            // cmdGenerateReport it holds the listed certificates.
            return (DataTableEx)typeof(EBRCFormView).GetField("rst", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
        }

        static void addCertificates()
        {
            Ui.clearTables();
            // The last date, 01/04/2024, shows up as 01.04.24 in the PDF names used below.
            Ui.addSale("S1", "EX/12", "", "7101", "05/01/2023", "01/04/2024");
            Ui.addBRC("Q02", "S1", "03/02/2023");
            Ui.addBRC("Q01", "S1", "02/02/2023");
            // Z09, dated 10/03/2023, lies outside the February range and is never listed.
            Ui.addBRC("Z09", "S1", "10/03/2023");
        }

        [Fact]
        public void V1_a_signed_in_page_enables_the_download_and_opens_the_repository()
        {
            Ui.run(() =>
            {
                // The first form is disposed once signed in. The second, opened with keepSession,
                // must reach the repository without a login and with cmdLogin disabled.
                openSignedIn().Dispose();
                using (Form f = Ui.open("EBRCFormView", keepSession: true))
                {
                    waitRepository(f);
                    Assert.False(f.get<Button>("cmdLogin").Enabled);
                }
            });
        }

        [Fact]
        public void V2_login_fills_the_portal_and_opens_the_repository_once_signed_in()
        {
            Ui.run(() =>
            {
                using (Form f = Ui.open("EBRCFormView"))
                {
                    var web = f.get<WebView2>("webView21");
                    web.waitPage("Captcha");
                    Assert.False(f.get<Panel>("panel3").Enabled);
                    f.click("cmdLogin");
                    Ui.wait(() => web.script("document.getElementById('username').value") == "\"user@mail.example\"");
                    Assert.Equal("\"PASSWORD_PLACEHOLDER\"", web.script("document.getElementById('password').value"));
                    web.script("document.getElementById('txt_Captcha').value = 'ABCD'; document.getElementById('signIn').click()");
                    waitRepository(f);
                }
            });
        }

        [Fact]
        public void V3_download_lists_the_certificates_of_the_range_without_a_pdf()
        {
            Ui.run(() =>
            {
                addCertificates();
                using (Form f = openSignedIn())
                {
                    // Q02 already has a PDF in the folder, so of the February certificates only
                    // Q01 is listed, carrying its sale's bill EX/12.
                    DataTableEx listed = download(f, "Q02-1-EX.12-01.04.24.pdf");
                    Assert.Equal(new[] { "Q01" }, listed.Rows.Select(r => r.StringValue("BRCNo")));
                    Assert.Equal("EX/12", listed.Rows[0].StringValue("BillNo"));
                }
            });
        }

        [Fact]
        public void V4_generate_and_F8_show_each_listed_certificate_on_the_portal()
        {
            Ui.run(() =>
            {
                addCertificates();
                // VID is read from BRCTable because it is part of the expected clipboard text.
                string vid = Ui.Db.executeSQL("select * from BRCTable").SelectX("BRCNo='Q01'", "").Rows[0].StringValue("VID");
                using (Form f = openSignedIn())
                {
                    download(f);
                    f.click("cmdNext");
                    // The title shows position over count: with no PDFs both Q01 and Q02 are
                    // listed, giving 1/2 after the first step.
                    Ui.wait(() => f.Text == "1/2");
                    Assert.Equal("Q01", f.get<Label>("lblEBRC").Text);
                    // The clipboard gets the PDF name: certificate, VID, bill EX/12 as EX.12 and
                    // 01/04/2024 as 01.04.24.
                    Assert.Equal("Q01-" + vid + "-EX.12-01.04.24", Clipboard.GetText());
                    Assert.Equal("\"Q01\"", f.get<WebView2>("webView21").script("document.getElementsByName('brcNumber')[0].value"));
                    // F8 is pressed with cmdNext focused and must advance like a click, to 2/2 and
                    // Q02.
                    f.get<Button>("cmdNext").Focus();
                    Ui.key(f, "F8");
                    Ui.wait(() => f.Text == "2/2");
                    Assert.Equal("Q02", f.get<Label>("lblEBRC").Text);
                }
            });
        }

        [Fact]
        public void Generate_moves_on_from_a_certificate_the_portal_lacks()
        {
            Ui.run(() =>
            {
                Ui.clearTables();
                Ui.addSale("S1", "EX/12", "", "7101", "05/01/2023");
                Ui.addBRC("Q09", "S1", "04/02/2023");
                using (Form f = openSignedIn())
                {
                    download(f);
                    f.click("cmdNext");
                    // Q09 is not on the portal, yet the form must still move on to 1/1 within the
                    // longer wait limit.
                    Ui.wait(() => f.Text == "1/1", 90);
                }
            });
        }

        [Fact]
        public void Generate_off_the_repository_page_says_wrong_page()
        {
            Ui.run(() =>
            {
                addCertificates();
                using (Form f = openSignedIn())
                {
                    download(f);
                    var web = f.get<WebView2>("webView21");
                    // Navigating to index.jsp leaves the repository, so the next step must stop
                    // with Wrong Page Selected.
                    web.script("location.href = 'index.jsp'");
                    web.waitPage("Welcome");
                    f.click("cmdNext");
                    Ui.waitMessage("Wrong Page Selected");
                }
            });
        }
    }
}
