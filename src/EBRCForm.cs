/*
 * Drives a web portal in an embedded browser to collect export bank realisation certificates,
 * matches each one to a SalesTable row, and stores it in BRCTable while writing its number and
 * date back to the sales row. The user clicks Login first, which attaches the new-window handler
 * and fills the login fields. Check Download then runs setDataX: it searches a date range, walks
 * the result pages, and opens each certificate's detail and print view. For each print view it
 * waits on the eBRCNo flag, which webView22_NavigationCompleted clears after saving a cropped
 * screenshot named after billNo. Import runs importDataX, which matches lines read from a text
 * file in the same way.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using System.Data.SqlClient;

namespace DalleZo
{
    public partial class EBRCForm : Form
    {
        /// <summary>
        /// Stops the NewWindowRequested handler from being attached again when Login is clicked
        /// more than once.
        /// </summary>
        bool loginCalled = false;
        /// <summary>
        /// Runs a script in webView21 and returns its result as JSON text, so a string result
        /// arrives wrapped in double quotes; the comparisons and trimming below rely on that.
        /// </summary>
        Func<string, Task<string>> fun;
        ConnectionBase cnn;
        /// <summary>
        /// Holds the certificate being printed. It is non-empty while setDataX waits for the print
        /// view, and webView22_NavigationCompleted sets it back to empty.
        /// </summary>
        string eBRCNo = "";
        /// <summary>
        /// BillNo of the last matched sales row, used as the screenshot file name. While it is
        /// empty, navigations in webView22 are not captured.
        /// </summary>
        string billNo = "";
        public EBRCForm()
        {
            InitializeComponent();

            // One connection serves the whole form and is closed in EBRCForm_FormClosed.
            cnn = SQLCon.GetNewConnection(SqlClientFactory.Instance);
            // Default dates go unchanged into the page's date inputs, so they must be in the
            // format the page expects.
            txtFrom.Text = "23/01/2023";
            txtTo.Text = "23/01/2023";

            // Both views use one user data folder and so share one browser profile, which lets the
            // print window in webView22 use the session signed in through webView21.
            CoreWebView2CreationProperties a = new CoreWebView2CreationProperties { UserDataFolder = @"C:\DalleZo" };

            webView21.CreationProperties = a;
            webView21.Source = new Uri("https://www.dgft.gov.in/CP/index.jsp");
            webView21.Dock = DockStyle.Fill;

            // webView22 starts hidden at 60% zoom. Its first load of the portal is not captured
            // because billNo is still empty.
            webView22.CreationProperties = a;
            webView22.Dock = DockStyle.Fill;
            webView22.ZoomFactor = 0.6;
            webView22.Source = new Uri("https://www.dgft.gov.in/CP/index.jsp");

            // Binds scripting to webView21 only, so no script below runs in the print view.
            fun = webView21.ExecuteScriptAsync;

        }

        /// <summary>
        /// setDataX is async void, so the click returns at its first await while the search keeps
        /// running on the UI thread.
        /// </summary>
        private void cmdCheck_Click(object sender, EventArgs e)
        {

            setDataX();
        }
        /// <summary>
        /// Reads D:\EBRC.txt. Each line holds comma-separated records, and each record holds seven
        /// colon-separated fields: BRC number, BRC date, bank date, USD, bill ID, shipping bill
        /// number and shipping date.
        /// </summary>
        void importDataX()
        {
            var btc = new BatchExecute(cnn);
            DataTableEx rsSales = cnn.executeSQL("select * from SalesTable");
            // rsBRC is read once, so only certificates stored before this run count as already
            // known.
            DataTableEx rsBRC = cnn.executeSQL("select * from BRCTable");

            // Editable record set on BRCTable; new certificate rows are appended to it and written
            // at commit.
            RecordSet sBRC = cnn.GetRS("BRCTable", "", btc);

            DataRow rwSales=null;
            string strText="";
            string fileName = @"D:\EBRC.txt";
            bool bDataUpdate = true;

            foreach (string str in File.ReadAllLines(fileName))
            {
                foreach (string st in str.split(","))
                {
                    string[] ss = st.split(":");
                    // Records with fewer than seven fields are skipped.
                    if (ss.Length < 7) continue;
                    DateTime dt = u.toDate(ss[6]);
                    string slid = "";
                    // A certificate already in BRCTable is skipped. Single quotes are doubled for
                    // the filter.
                    if(rsBRC.SelectX("BRCNo='"+ss[0].Replace("'", "''")+"'","").RowsCount>0)
                    {
                        continue;
                    }
                    rwSales = null;
                    // The first pass takes the first sales row whose OtherRef1 starts with the
                    // shipping bill number, or whose ShippingBillNo contains it and whose
                    // ShippingDate equals the parsed date to the millisecond.
                    foreach (DataRow rws in rsSales.Rows)
                    {
                        if (rws.StringValue("OtherRef1").StartsWith(ss[5]))
                            rwSales = rws;
                        else if (rws.StringValue("ShippingBillNo").contains(ss[5]) && rws.DateValue("ShippingDate").TotalMilliseconds() == dt.TotalMilliseconds()) rwSales = rws;
                        if (rwSales != null) break;
                    }
                    if (rwSales != null)
                        slid = rwSales["ID"].ToString();
                    // Fallback for seven-character numbers: the first character is dropped and the
                    // search repeats with the date check, e.g. "1234567" is looked for as
                    // "234567".
                    if (slid == "" && ss[5].Length==7)
                    {
                        foreach (DataRow rws in rsSales.Rows)
                        {
                            if (rws.StringValue("ShippingBillNo").contains(ss[5].Substring(1)) && rws.DateValue("ShippingDate").TotalMilliseconds() == dt.TotalMilliseconds()) rwSales = rws;
                            if (rwSales != null) break;
                        }
                    }
                    if (rwSales != null)
                        slid = rwSales["ID"].ToString();
                    // A record that matches no sales row is not stored at all.
                    if (slid == "") continue;
                    // Builds a comma list of the matched sales IDs, adding each ID once.
                    if(!strText.Contains(slid))
                        strText += (strText != "" ? "," : "") + slid;
                    if (bDataUpdate)
                    {
                        DataRow rwb = sBRC.AddDataRow();
                        rwb["ID"] = u.getGUID();
                        rwb["SalesID"] = slid;
                        rwb["BRCNo"] = ss[0];
                        rwb["BRCDate"] = ss[1];
                        rwb["BankDate"] = ss[2];
                        rwb["USD"] = ss[3];
                        rwb["BillID"] = ss[4];
                        rwb["ShippingBillNo"] = ss[5];
                        rwb["ShippingDate"] = ss[6];
                    }
                }                
                // This block runs after each line of the file, so each line is saved in its own
                // transaction and shows its own Done message. strText keeps growing across lines,
                // so sales rows matched on earlier lines are updated again.
                if(bDataUpdate)
                {
                    cnn.BeginTrans();
                    try
                    {
                        sBRC.UpdateToBatch();

                        foreach (string str1 in strText.split(","))
                        {
                            // Gathers the new rows for this sales ID. eBRCNo receives their
                            // numbers joined by commas, and eBRCDate the date of the last one.
                            DataRow[] rws = sBRC.Select("SalesID='" + str1 + "'","");
                            string brc = "";
                            object dts = DBNull.Value;
                            foreach (DataRow rw in rws)
                            {
                                brc += (brc != "" ? "," : "") + rw["BRCNo"].ToString();
                                dts = u.toDate(rw["BRCDate"]);
                            }
                            if (brc != "")
                                cnn.executeSQL("update SalesTable set eBRCNo = '" + brc.Replace("'", "''") + "', eBRCDate = " + cnn.mmDate(dts) + " where ID = '" + str1.Replace("'", "''") + "'");
                        }
                        // Runs the batched statements inside the open transaction, before the
                        // commit.
                        btc.BatchUpdate();
                        cnn.CommitTrans();
                    }
                    catch (Exception)
                    {
                        // Undoes both the inserts and the sales updates, then rethrows to the
                        // Import click handler.
                        cnn.RollbackTrans();
                        throw;
                    }
                }
                MessageBox.Show("Done");

            }

        }

        private async void setDataX()
        {
            
            // Fills the portal's date range and starts the search. The results table is polled
            // below, because these scripts return before the page has loaded.
            await fun("document.getElementById('fromDateOfSelectedBil').value='" + txtFrom.Text + "'");
            await fun("document.getElementById('toDateOfSelectedBil').value='" + txtTo.Text + "'");
            await fun("document.getElementById('repSearchBtn').click();");

            var batch = new BatchExecute(cnn);
            DataTableEx rsSales = cnn.executeSQL("select * from SalesTable");
            DataTableEx rsBRC = cnn.executeSQL("select * from BRCTable");
            var brt = cnn.GetRS("BRCTable", "", batch);
            string msg="";
            int sc = 0;

            DataRow rwSales = null;

            // Polls every 100 ms, for up to 60 s in total (sc counts the elapsed milliseconds),
            // until the table has a second row whose text is not the "No data" placeholder.
            while (true)
            {
                await Task.Delay(100);
                sc += 100;
                string rows = await fun("document.getElementById('eBRCTable').rows.length");
                if (u.toInt(rows) > 1)
                {
                    msg = await fun("document.getElementById('eBRCTable').rows[1].innerText");
                    if (!msg.contains("No data"))
                        break;
                }
                if (sc >= 60000) break;
            }
            // msg is empty only if no second row appeared within 60 s. If "No data" stayed until
            // the timeout, the method returns without a message.
            if (msg == "")
            {
                MessageBox.Show("Timeout");
                return;
            }
            if (msg.contains("No data")) return;

            string pages = await fun("document.getElementById('eBRCTable_info').innerText");
            // Takes the total count from the text between "of" and "entries", with commas removed:
            // "Showing 1 to 10 of 1,234 entries" gives 1234.
            int entries = u.toInt(pages.split("of")[1].split("entries")[0].Replace(",", "").Trim());
            int ent = 0;
            string oldT = "";
            string bills = "";

            StringBuilderEx sb = new StringBuilderEx();
            StringBuilderEx sb1 = new StringBuilderEx();
            // Only the "Update eBRC No." choice writes to the database. The other choices still
            // walk every page and print view.
            bool bDataUpdate = comboBox2.Text.StartsWith("Update");
            string data;

            while (ent < entries)
            {
                // Joins the first seven cells of each row with colons and the rows with commas,
                // the same record format importDataX reads from its file.
                string tableFun = @"function trc() {var tab = document.getElementById('eBRCTable');";
                tableFun += "var ss = ''; for (var i = 1; i  < tab.rows.length ; i++) {var rw = tab.rows[i];ss += (ss != '' ? ',' : '');";
                tableFun += "ss += rw.cells[0].innerText + ':';";
                tableFun += "ss += rw.cells[1].innerText + ':';";
                tableFun += "ss += rw.cells[2].innerText + ':';";
                tableFun += "ss += rw.cells[3].innerText + ':'; ";
                tableFun += "ss += rw.cells[4].innerText + ':';";
                tableFun += "ss += rw.cells[5].innerText + ':';";
                tableFun += "ss += rw.cells[6].innerText ;" + "   }    return ss;}trc();";
                string table = await fun(tableFun);
                // Removes all double quotes, including the JSON wrapping of the result.
                table = table.Replace(@"""", "");
                sb.Apd(table + "\r\n");
                foreach (string strw in table.split(","))
                {
                    string[] ss = strw.split(":");
                    if (ss.Length < 7) continue;
                    DateTime dt = u.toDate(ss[6]);
                    string slid = "";
                    if (rsBRC.SelectX("BRCNo='" + ss[0].Replace("'", "''") + "'", "").RowsCount > 0)
                    {
                        continue;
                    }
                    rwSales = null;
                    foreach (DataRow rws in rsSales.Rows)
                    {
                        if (rws.StringValue("OtherRef1").StartsWith(ss[5]))
                            rwSales = rws;
                        else if (rws.StringValue("ShippingBillNo").contains(ss[5]) && rws.DateValue("ShippingDate").TotalMilliseconds() == dt.TotalMilliseconds()) rwSales = rws;
                        if (rwSales != null) break;
                    }
                    if (rwSales != null)
                        slid = rwSales["ID"].ToString();
                    if (slid == "" && ss[5].Length == 7)
                    {
                        foreach (DataRow rws in rsSales.Rows)
                        {
                            if (rws.StringValue("ShippingBillNo").contains(ss[5].Substring(1)) && rws.DateValue("ShippingDate").TotalMilliseconds() == dt.TotalMilliseconds()) rwSales = rws;
                            if (rwSales != null) break;
                        }
                    }
                    if (rwSales != null)
                        slid = rwSales["ID"].ToString();
                    if (slid == "") continue;
                    if (!bills.Contains(slid))
                        bills += (bills != "" ? "," : "") + slid;
                    // Set before printing so the screenshot for this certificate is named after
                    // the matched sales row.
                    billNo = rwSales["BillNo"].ToString();

                    // Shows the detail panel, then calls the page's own ajax request with the
                    // certificate number to fill it.
                    await fun("document.getElementById('showBankRealisationDetail').style.display='';");
                    eBRCNo = ss[0];
                    string brcFun = @"
    let brcNumber = {
        'brcNumber': '" + ss[0] + @"' ,
        'isBackSearchEnabled': true
    };

    ajax.request('web?requestType=ApplicationRH&actionVal=getBankRealisationData&screenId=90000542', brcNumber, 'showBankRealisationDetail', function (data) {
        $('#showBankRealisationDetail').show();
    });";
                    sc = 0;
                    await fun(brcFun);
                    // Waits up to 60 s for the detail form of this certificate before its inputs are
                    // read. A certificate whose detail never shows is left for a later run.
                    while (await fun("document.getElementsByName('brcNumber')[0].value") != "\"" + ss[0] + "\"" && sc < 60000)
                    {
                        await Task.Delay(100);
                        sc += 100;
                    }
                    if (sc >= 60000)
                    {
                        MessageBox.Show("Timeout");
                        continue;
                    }
                    // Collects every input in eBrcForm that has both an id and a value, as
                    // "id:value," pairs.
                    brcFun = "function trf() { var ss = ''; for (var a of document.getElementById('eBrcForm' + '').querySelectorAll('input')) if (a.id != '' && a.value != '') ss += a.id + ':' + a.value + ','; return ss; } trf();";
                    data = await fun(brcFun);
                    // Removes the leading quote and the trailing comma and quote: "\"a:1,b:2,\""
                    // (10 chars) gives "a:1,b:2". If no input qualified, the result has two
                    // characters and Substring throws.
                    data = data.Substring(1, data.Length - 3);
                    sb1.Apd(data + "\r\n");
                    await fun("document.getElementById('printBtn').tagName;");
                    // The portal opens the print view as a new window, which the handler from
                    // doLogin loads into webView22.
                    await fun("document.getElementById('printBtn').click();");
                    await Task.Delay(1000);
                    // eBRCNo acts as a busy flag. webView22_NavigationCompleted clears it after
                    // the screenshot step, so this waits up to 60 s until the print window has
                    // loaded. The NewWindowRequested handler from doLogin must already be attached
                    // so the print window opens in webView22.
                    sc = 0;
                    while (eBRCNo != "" && sc < 60000)
                    {
                        await Task.Delay(100);
                        sc += 100;
                    }
                    // After a timeout the certificate is still saved below, and eBRCNo is
                    // overwritten by the next certificate.
                    if (eBRCNo != "")
                        MessageBox.Show("Timeout");
                    // Hides the detail panel again before the next certificate.
                    await fun("document.getElementById('showBankRealisationDetail').style.display='none';");
                    if (bDataUpdate)
                    {
                        DataRow rw = brt.AddDataRow();
                        rw["ID"] = u.getGUID();
                        rw["SalesID"] = slid;
                        rw["BRCNo"] = ss[0];
                        rw["BRCDate"] = ss[1];
                        rw["BankDate"] = ss[2];
                        rw["USD"] = ss[3];
                        rw["BillID"] = ss[4];
                        rw["ShippingBillNo"] = ss[5];
                        rw["ShippingDate"] = ss[6];
                        // BRCData keeps the id:value list from the detail form; importDataX leaves
                        // this column unset.
                        rw["BRCData"] = data;
                    }
                }

                // Remembers the paging text, clicks next and polls until the text changes. On the
                // last page the text may stay the same, so text containing "23 of" with 23 entries
                // also ends the wait.
                oldT = await fun("document.getElementById('eBRCTable_info').innerText");
                await fun("document.getElementById('eBRCTable_next').click();");
                sc = 0;
                while (true)
                {
                    pages = await fun("document.getElementById('eBRCTable_info').innerText");
                    if (pages != oldT) break;
                    if (pages.contains(entries.ToString() + " of"))
                        break;
                    await Task.Delay(100);
                    sc += 100;
                    if (sc >= 60000)
                    {
                        MessageBox.Show("Timeout");
                        // A paging timeout ends the outer loop by making ent reach entries.
                        ent = entries; break;
                    }
                }
                // Assumes 10 rows per page: with 23 entries the loop runs at ent 0, 10 and 20, so
                // it covers three pages.
                ent += 10;
            }

            if (bDataUpdate)
            {
                // The new certificate rows and the sales updates are committed in one transaction,
                // or rolled back together.
                cnn.BeginTrans();
                try
                {
                    brt.UpdateToBatch();
                
                    // Each sales row gets all its certificate numbers joined by commas. eBRCDate
                    // takes the BRCDate of the last certificate found.
                    foreach (string str1 in bills.split(","))
                    {
                        DataRow[] rws = brt.Select("SalesID='" + str1 + "'","");
                        string brc = "";
                        object dt = DBNull.Value;
                        foreach(DataRow rw in rws)
                        {
                            brc += (brc != "" ? "," : "") + rw["BRCNo"].ToString();
                            dt = u.toDate(rw["BRCDate"]);
                        }
                        if (brc!="")
                            cnn.executeSQL("update SalesTable set eBRCNo = '" + brc.Replace("'", "''") + "', eBRCDate = " + cnn.mmDate(dt) + " where ID = '" + str1.Replace("'", "''") + "'");
                    }
                    // Runs the batched statements inside the open transaction, before the commit.
                    batch.BatchUpdate();
                    cnn.CommitTrans();
                }
                catch (Exception)
                {
                    // The rethrown exception leaves an async void method, so it is raised on the
                    // UI thread's context instead of reaching the click handler.
                    cnn.RollbackTrans();
                    throw;
                }
            }
            // Shown whether or not anything was saved.
            MessageBox.Show("Done");
        }

        private async void doLogin()
        {
            // Windows the portal opens, such as the print view, are shown in webView22 in place of
            // a separate window, by loading their address there (webView22 has navigated, so it
            // can't be made the new window itself). The screenshot handler swaps the views back.
            // The handler is attached once, after webView21 has started.
            await webView21.EnsureCoreWebView2Async();
            // Attached only on the first call; later calls just refill the login fields.
            if (!loginCalled)
                webView21.CoreWebView2.NewWindowRequested += delegate (object s1,CoreWebView2NewWindowRequestedEventArgs e1)
                {
                    try
                    {
                        webView21.Visible = false;
                        webView22.Visible = true;
                        // Loads the requested address in webView22. Setting Handled stops the
                        // default popup window from opening.
                        webView22.CoreWebView2.Navigate(e1.Uri);
                        e1.Handled = true;
                        webView22.ZoomFactor = 0.6;
                    }catch(Exception)
                    {
                        // A failure here breaks into an attached debugger, and the views may stay
                        // swapped.
                        System.Diagnostics.Debugger.Break();
                    }
                };
            loginCalled = true;

            // Fills the login fields and moves focus to the captcha box, so the user types the
            // captcha and signs in by hand.
            await fun("document.getElementById('username').value='exporter@mail.example';");
            await fun("document.getElementById('password').value='YOUR_PASSWORD';");
            await fun("document.getElementById('txt_Captcha').focus();");
        }

        private void cmdLogin_Click(object sender, EventArgs e)
        {
            doLogin();
        }

        private void EBRCForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Releases the connection shared by both import paths.
            cnn.CloseConnection();
        }

        private async void webView22_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            // Skips navigations made before any certificate has matched, such as webView22's first
            // load. billNo is not cleared afterwards, so later navigations in webView22 are
            // captured too.
            if (billNo == "") return;
            try
            {
                using MemoryStream ms = new MemoryStream();
                // Waits 2 s so the page has time to render before the capture.
                await Task.Delay(2000);
                await webView22.CoreWebView2.CapturePreviewAsync(CoreWebView2CapturePreviewImageFormat.Png, ms);
                // The capture leaves the stream at its end; the picture is read from its start.
                ms.Position = 0;
                using Image img = Image.FromStream(ms);
                using Bitmap bmpImage = new Bitmap(img);
                // Keeps the middle of the capture by cutting 527 px from the left and right and 48
                // px from the top: a 1600x900 capture gives 546x852. A capture narrower than 1055
                // px throws here, and the catch below handles it.
                Rectangle sourceArea = new Rectangle(527, 48, bmpImage.Width - 1054, bmpImage.Height - 48);
                using Bitmap bmp = bmpImage.Clone(sourceArea, bmpImage.PixelFormat);
                // Slashes in the bill number become hyphens ("AB/12" gives "AB-12.png"). A
                // repeated bill number overwrites its earlier file.
                bmp.Save(@"e:\ebrc\" + billNo.Replace("/", "-") + ".png");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // This runs outside the try block, so the views are swapped back and the wait in
            // setDataX is released even when the capture or save throws.
            webView21.Visible = true;
            webView22.Visible = false;
            eBRCNo = "";
        }

        private void cmdImport_Click(object sender, EventArgs e)
        {
            // Runs synchronously, so the form stops responding until the whole file has been
            // processed.
            importDataX();
        }
    }
}
