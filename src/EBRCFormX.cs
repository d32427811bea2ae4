/*
 * Drives a web portal page hosted in a WebView2 control to read bank realisation certificate
 * listings and record them against sales in the database. Each step runs JavaScript in the page
 * through fun and reads back the JSON-encoded result; listing rows come back as colon-separated
 * fields, with rows joined by commas. setDataX searches a date range, pages through the listing,
 * opens each matching certificate's detail panel and saves the rows it finds. downFile saves the
 * same listing pages to a text file, which importDataX later matches without the browser. The
 * writing methods insert certificate rows and update the sale's eBRCNo and eBRCDate inside a
 * transaction on the shared connection cnn.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace DalleZo
{
    public partial class EBRCFormX : Form
    {
        /// <summary>
        /// Makes the automatic login fill run only once, on the first completed navigation; after
        /// that the Login button is the only way to fill the fields again.
        /// </summary>
        bool loginCalled = false;
        /// <summary>
        /// Set to the control's ExecuteScriptAsync in the constructor. The string it returns is
        /// JSON-encoded, so text results arrive wrapped in double quotes, which later code strips
        /// or compares against.
        /// </summary>
        Func<string, Task<string>> fun;

        /// <summary>
        /// Opened when the form is created, shared by every database step here, and closed in
        /// EBRCForm_FormClosed.
        /// </summary>
        ConnectionBase cnn = SQLCon.GetNewConnection(SqlClientFactory.Instance);

        public EBRCFormX()
        {
            InitializeComponent();

            txtFrom.Text = "23/01/2023";
            txtTo.Text = "23/01/2023";
            // Creation properties take effect only if they are set before the control creates its
            // core, and assigning Source starts that creation, so this must stay ahead of the next
            // line. The user data folder keeps the browser profile, including cookies, between
            // runs.
            webView21.CreationProperties = new Microsoft.Web.WebView2.WinForms.CoreWebView2CreationProperties()
            { UserDataFolder = @"C:\DalleZo" };
            webView21.Source = new Uri("https://www.dgft.gov.in/CP/index.jsp");
            fun = webView21.ExecuteScriptAsync;
        }

        /// <summary>
        /// Exceptions from setDataX, including those rethrown after a rollback, surface here as a
        /// message box instead of escaping the async void handler.
        /// </summary>
        private async void cmdCheck_Click(object sender, EventArgs e)
        {
            try
            {
                await setDataX();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Searches the listing for the From/To dates and walks every page. It skips certificates
        /// already stored and those it can't match to a sale, opens the detail panel of each
        /// remaining one, and saves all new rows and sale updates in one transaction at the end.
        /// </summary>
        async Task setDataX()
        {

            await fun("document.getElementById('fromDateOfSelectedBil').value='" + jsText(txtFrom.Text) + "'");
            await fun("document.getElementById('toDateOfSelectedBil').value='" + jsText(txtTo.Text) + "'");
            await fun("document.getElementById('repSearchBtn').click();");

            BatchExecute batch = new BatchExecute(cnn);
            // Both tables are read once, before any page is processed. The duplicate check
            // therefore sees only certificates stored before this run.
            DataTableEx rsSales = cnn.executeSQL("select * from SalesTable");
            DataTableEx rsBRC = cnn.executeSQL("select * from BRCTable");
            RecordSet brt = cnn.GetRS("BRCTable", "", batch);

            string msg = "";
            int sc = 0;
            // Polls every 100 ms, for at most 60000 ms (600 polls), until row 1 of the table holds
            // something other than the portal's "No data" text. A table that still shows "No data"
            // at the limit leaves msg holding that text, so the method ends without a message.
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
                if (sc >= 60000)
                    break;
            }

            // msg stays empty only if the table never got past its header row within the wait.
            if (msg == "")
            {
                MessageBox.Show("Timeout");
                return;
            }
            if (msg.contains("No data"))
                return;
            string pages = await fun("document.getElementById('eBRCTable_info').innerText");
            // Takes the text between "of" and "entries" and drops the commas. For example,
            // "Showing 1 to 10 of 1,234 entries" gives 1234.
            int entries = u.toInt(pages.split("of")[1].split("entries")[0].Replace(",", "").Trim());
            int ent = 0;
            string oldT = "";
            string bills = "";
            // Each pass reads one page and counts it as ten entries. With 25 entries, ent runs 0,
            // 10, 20, so there are three passes.
            while (ent < entries)
            {
                // Returns row 1 onward as seven cell texts joined by ':', with rows joined by ','.
                // The header row is skipped.
                string table = await fun(@"function trc() {var tab = document.getElementById('eBRCTable'); var ss = ''; for (var i = 1; i  < tab.rows.length ; i++) {var rw = tab.rows[i];ss += (ss != '' ? ',' : '');ss += rw.cells[0].innerText + ':';
        ss += rw.cells[1].innerText + ':';
        ss += rw.cells[2].innerText + ':';
        ss += rw.cells[3].innerText + ':'; 
        ss += rw.cells[4].innerText + ':'; 
        ss += rw.cells[5].innerText + ':';
        ss += rw.cells[6].innerText ;
    }
    return ss;}trc();");
                // Removes the JSON quotes around the returned string before it is split.
                table = table.Replace("\"", "");
                foreach (string srw in table.split(","))
                {
                    string[] ss = srw.split(":");
                    // Fragments with fewer than seven fields, such as the single empty one from an
                    // empty table, are skipped.
                    if (ss.Length < 7)
                        continue;

                    DateTime sdt = u.toDate(ss[6]);


                    string slid = "";
                    if (rsBRC.SelectX("BRCNo='" + ss[0] + "'", "").RowsCount != 0)
                        continue;

                    // A sale matches when its OtherRef1 starts with the shipping bill number, or
                    // when its ShippingBillNo contains that number and its ShippingDate equals the
                    // row's date. The first matching sale wins.
                    foreach (DataRow rws1 in rsSales.Rows)
                    {
                        if (rws1.StringValue("OtherRef1").StartsWith(ss[5]))
                            slid = rws1["ID"].ToString();
                        else if (rws1.StringValue("ShippingBillNo").contains(ss[5]) && rws1.DateValue("ShippingDate").TotalMilliseconds() == sdt.TotalMilliseconds())
                            slid = rws1["ID"].ToString();
                        if (slid != "")
                            break;
                    }
                    // Retry for seven-character bill numbers: the first character is dropped and
                    // only the ShippingBillNo and date rule is tried. For example, "1234567" is
                    // searched as "234567".
                    if (slid == "" && ss[5].Length == 7)
                    {
                        string t = ss[5].Substring(1);
                        foreach (DataRow rws1 in rsSales.Rows)
                        {
                            if (rws1.StringValue("ShippingBillNo").contains(t) && rws1.DateValue("ShippingDate").TotalMilliseconds() == sdt.TotalMilliseconds())
                                slid = rws1["ID"].ToString();
                            if (slid != "")
                                break;
                        }
                    }
                    if (slid == "")
                        continue;

                    // The sale ID is appended only if the list text doesn't already contain it.
                    // This list drives the sale updates after paging.
                    if (!bills.Contains(slid))
                        bills += (bills != "" ? "," : "") + slid;

                    // Calls the portal's own ajax helper to load the detail panel for one
                    // certificate, and waits up to 60 s for the panel to show this certificate
                    // before its inputs are read. A certificate whose detail never shows is left
                    // for a later run.
                    string brcFun = @"    let brcNumber = {
        'brcNumber': '" + jsText(ss[0]) + @"' ,
        'isBackSearchEnabled': true
    };ajax.request('web?requestType=ApplicationRH&actionVal=getBankRealisationData&screenId=90000542', brcNumber, 'showBankRealisationDetail', function (data) {
        $('#showBankRealisationDetail').show();
    });";
                    // sc is reset so the detail wait gets its own 60 s limit. Because the page
                    // returns JSON, the loop compares against the certificate number wrapped in
                    // quotes.
                    sc = 0;
                    await fun(brcFun);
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


                    // Collects every input in the detail form that has both an id and a value, as
                    // "id:value," pairs.
                    brcFun = @"function trf() { var ss = ''; for (var a of document.getElementById('eBrcForm').querySelectorAll('input')) if (a.id != '' && a.value != '') ss += a.id + ':' + a.value + ','; return ss; } trf();";


                    string data = await fun(brcFun);

                    // Drops the leading quote and the final comma plus closing quote. For example,
                    // the JSON result "a:1,b:2," becomes a:1,b:2.
                    data = data.Substring(1, data.Length - 3);

                    // Hides the detail panel so that the next certificate's wait starts from a
                    // closed panel.
                    await fun("document.getElementById('showBankRealisationDetail').style.display='none'");

                    // The row is only added to brt here. It reaches the database through the batch
                    // in the transaction below.
                    DataRow rw1 = brt.AddDataRow(null);
                    rw1["ID"] = u.getGUID();
                    rw1["SalesID"] = slid;
                    rw1["BRCNo"] = ss[0];
                    rw1["BRCDate"] = ss[1];
                    rw1["BankDate"] = ss[2];
                    rw1["USD"] = ss[3];
                    rw1["BillID"] = ss[4];
                    rw1["ShippingBillNo"] = ss[5];
                    rw1["ShippingDate"] = ss[6];
                    rw1["BRCData"] = data;

                }


                // The current info text is recorded before clicking Next, so that a change in it
                // shows that the next page has loaded.
                oldT = await fun("document.getElementById('eBRCTable_info').innerText");
                await fun("document.getElementById('eBRCTable_next').click();");
                sc = 0;
                while (true)
                {
                    pages = await fun("document.getElementById('eBRCTable_info').innerText");
                    if (pages != oldT)
                        break;
                    // Leaves the wait early once the info text holds the total followed by " of",
                    // so a click on the last page doesn't wait out the full limit.
                    if (pages.contains(entries.ToString() + " of"))
                        break;
                    await Task.Delay(100);
                    sc += 100;
                    if (sc >= 60000)
                    {
                        MessageBox.Show("Timeout");
                        // On timeout, ent is set to the total so the outer loop ends after this
                        // pass. The rows read so far are still saved.
                        ent = entries;
                        break;
                    }

                }
                ent += 10;
            }
            // The new certificate rows are queued into the batch first and the sales updates run
            // directly, then the batch executes. Everything commits together, or is rolled back
            // together.
            cnn.BeginTrans();
            try
            {
                // The sale updates below run straight on the connection, while the certificate
                // rows only run when the batch executes after them; all of it shares this
                // transaction.
                brt.UpdateToBatch(null);
                foreach (string bid in bills.split(","))
                {
                    // Joins the numbers of all certificate rows in brt for this sale with commas
                    // to form eBRCNo. For example, two rows give "A1,A2".
                    DataRow[] r1 = brt.Select("SalesID='" + bid + "'", "");
                    string brNo = "";
                    object dt = DBNull.Value;
                    foreach (DataRow brw in r1)
                    {
                        brNo += (brNo != "" ? "," : "") + brw["BRCNo"];
                        // When a sale has several certificates, eBRCDate takes the BRCDate of the
                        // last matching row.
                        dt = u.toDate(brw["BRCDate"]);
                    }
                    // Single quotes are doubled because the values are placed inside SQL string
                    // literals.
                    if (brNo != "")
                        cnn.executeSQL("update SalesTable set eBRCNo = '" + brNo.Replace("'", "''") + "', eBRCDate = " + cnn.mmDate(dt, 0) + " where ID = '" + bid.Replace("'", "''") + "'");

                }

                batch.BatchUpdate(false);
                cnn.CommitTrans();
            }
            catch (Exception)
            {
                cnn.RollbackTrans();
                throw;
            }
            MessageBox.Show("Done");
        }
        /// <summary>
        /// Handles one sale per search: it fills the portal's bill number and date fields from the
        /// sale, reads whatever rows appear, and commits that sale's certificates and eBRCNo in a
        /// transaction of its own. Sales are taken from those with an empty eBRCNo and a TDate in
        /// the From/To range.
        /// </summary>
        async void setData()
        {
            DataTableEx rs = cnn.executeSQL("select * from SalesTable where eBRCNo ='' and TDate between " + cnn.mmDate(txtFrom.Text, 0) + " and " + cnn.mmDate(txtTo.Text, 0));
            int count = 0;
            foreach (DataRow rws in rs.Rows)
            {
                string shipNoO = rws.StringValue("ShippingBillNo");
                // With RBINo chosen, the search uses the first space-separated word of OtherRef1
                // instead of the shipping bill number.
                if (comboBox1.Text == "RBINo")
                {
                    shipNoO = rws.StringValue("OtherRef1");
                    if (shipNoO != "")
                        shipNoO = shipNoO.split(" ")[0];

                }
                for (int i = 1; i <= 1; i++)
                {
                    bool bFound = false;
                    string shipNo = shipNoO;

                    await fun("document.getElementById('sbDate').value='" + u.ddDate(rws["ShippingDate"]) + "'");
                    await fun("document.getElementById('fromDateOfSelectedBil').value='" + u.ddDate(rws["TDate"]) + "'");
                    await fun("document.getElementById('sbNumber').value='" + jsText(shipNo) + "'");
                    // The previous sale's rows are cleared first, so that only this search's rows
                    // are read.
                    await fun("var tab = document.getElementById('eBRCTable'); while (tab.rows.length > 1) tab.deleteRow(1);");
                    await fun("document.getElementById('repSearchBtn').click();");

                    int sc = 0;
                    while (true)
                    {
                        await Task.Delay(100);
                        sc += 100;

                        string rows = await fun("document.getElementById('eBRCTable').rows.length");
                        if (u.toInt(rows) > 1)
                        {
                            string msg = await fun("document.getElementById('eBRCTable').rows[1].innerText");
                            if (!msg.contains("No data"))
                            {
                                bFound = true;
                                break;
                            }


                        }
                        // Waits only 2000 ms per sale. If nothing appears, the cleared table
                        // yields no rows and the sale is left unchanged.
                        if (sc >= 2000)
                            break;
                    }
                    if (bFound)
                        break;
                }

                // Reads six cells per row, without the shipping date read in setDataX, so the
                // length check below uses 6.
                string table = await fun(@"function trc() {var tab = document.getElementById('eBRCTable'); var ss = ''; for (var i = 1; i  < tab.rows.length ; i++) {var rw = tab.rows[i];ss += (ss != '' ? ',' : '');ss += rw.cells[0].innerText + ':';
        ss += rw.cells[1].innerText + ':';
        ss += rw.cells[2].innerText + ':';
        ss += rw.cells[3].innerText + ':'; 
        ss += rw.cells[4].innerText + ':'; 
        ss += rw.cells[5].innerText ;
    }
    return ss;}trc();");
                table = table.Replace("\"", "");

                RecordSet brt = cnn.GetRS("BRCTable", "");
                string eBRCNo = "";
                object dt = DBNull.Value;
                foreach (string srw in table.split(","))
                {
                    string[] ss = srw.split(":");
                    // Stops at the first short fragment. An empty table splits into one empty
                    // fragment, which ends the loop at once.
                    if (ss.Length < 6)
                        break;
                    DataRow rw1 = brt.AddDataRow(null);
                    rw1["ID"] = u.getGUID();
                    rw1["SalesID"] = rws["ID"];
                    rw1["BRCNo"] = ss[0];
                    rw1["BRCDate"] = ss[1];
                    rw1["BankDate"] = ss[2];
                    rw1["USD"] = ss[3];
                    rw1["BillID"] = ss[4];
                    rw1["ShippingBillNo"] = ss[5];
                    // Unlike setDataX, eBRCDate here takes the BRCDate of the first row found.
                    if (u.isNull(dt))
                        dt = u.toDate(ss[1]);
                    eBRCNo += (eBRCNo != "" ? "," : "") + ss[0];

                }
                if (eBRCNo != "")
                {
                    cnn.BeginTrans();
                    try
                    {
                        brt.UpdateToDatabase();
                        cnn.executeSQL("update SalesTable set eBRCNo = '" + eBRCNo.Replace("'", "''") + "', eBRCDate = " + cnn.mmDate(dt, 0) + " where ID = '" + Convert.ToString(rws["ID"]).Replace("'", "''") + "'");
                        cnn.CommitTrans();
                    }
                    catch (Exception)
                    {
                        cnn.RollbackTrans();
                        throw;
                    }
                }
                // Shows progress as processed/total. For example, "3/40" appears after the third
                // of 40 sales.
                lblPrg.Text = (++count).ToString() + "/" + rs.RowsCount.ToString();
            }
        }
        private static string jsText(string s)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in s ?? "")
            {
                if (c == '\\' || c == '\'' || c == '"' || c < ' ' || c == '<' || c == '>' || c == '\u2028' || c == '\u2029')
                    sb.Append("\\u").Append(((int)c).ToString("x4"));
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Fills the login fields and then focuses the captcha box, which is left for the user to
        /// type.
        /// </summary>
        async void doLogin()
        {
            await fun("document.getElementById('username').value='exporter@mail.example';");
            await fun("document.getElementById('password').value='YOUR_PASSWORD';");
            await fun("document.getElementById('txt_Captcha').focus();");
        }

        private void webView21_NavigationCompleted(object sender, Microsoft.Web.WebView2.Core.CoreWebView2NavigationCompletedEventArgs e)
        {

            if (loginCalled)
                return;
            loginCalled = true;
            doLogin();
        }

        private void cmdLogin_Click(object sender, EventArgs e)
        {
            doLogin();
        }

        private void EBRCForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            cnn.CloseConnection();
        }
        /// <summary>
        /// Reads the file written by downFile and saves its rows without the browser, using the
        /// same duplicate check and sale matching as setDataX. It runs on the UI thread, and
        /// Application.DoEvents keeps the window repainting during the long loops.
        /// </summary>
        void importDataX()
        {
            BatchExecute batch = new BatchExecute(cnn);
            DataTableEx rsSales = cnn.executeSQL("select * from SalesTable");
            DataTableEx rsBRC = cnn.executeSQL("select * from BRCTable");
            RecordSet brt = cnn.GetRS("BRCTable", "", batch);
            // Lets the ID column be null, which must happen before any rows are added to brt.
            brt.GetColumn("ID").AllowDBNull = true;
            DataRow rws1 = null;

            string bills = "";
            string inFile = @"D:\EBRC.txt";
            bool bProcess = true;
            int count = 0;
            // Each line of the file holds one listing page, in the same ':' and ',' format read by
            // setDataX.
            foreach (string srw1 in File.ReadAllLines(inFile))
            {
                foreach (string srw in srw1.split(","))
                {
                    string[] ss = srw.split(":");
                    if (ss.Length < 7)
                        continue;

                    DateTime sdt = u.toDate(ss[6]);

                    string slid = "";
                    if (rsBRC.SelectX("BRCNo='" + ss[0] + "'", "").RowsCount != 0)
                        continue;

                    // rws1 is cleared for every certificate, so a match from the previous one
                    // can't carry over.
                    rws1 = null;
                    foreach (DataRow rws in rsSales.Rows)
                    {
                        if (rws.StringValue("OtherRef1").StartsWith(ss[5]))
                            rws1 = rws;
                        else if (rws.StringValue("ShippingBillNo").contains(ss[5]) && rws.DateValue("ShippingDate").TotalMilliseconds() == sdt.TotalMilliseconds())
                            rws1 = rws;
                        if (rws1 != null)
                            break;
                    }
                    if (rws1 != null)
                        slid = rws1["ID"].ToString();

                    if (slid == "" && ss[5].Length == 7)
                    {
                        foreach (DataRow rws in rsSales.Rows)
                        {
                            if (rws.StringValue("ShippingBillNo").contains(ss[5].Substring(1)) && rws.DateValue("ShippingDate").TotalMilliseconds() == sdt.TotalMilliseconds())
                                rws1 = rws;
                            if (rws1 != null)
                                break;
                        }
                    }
                    if (rws1 != null)
                        slid = rws1["ID"].ToString();
                    if (slid == "")
                        continue;

                    if (!bills.Contains(slid))
                        bills += (bills != "" ? "," : "") + slid;

                    if (bProcess)
                    {
                        DataRow rw1 = brt.AddDataRow(null);
                        rw1["ID"] = u.getGUID();
                        rw1["SalesID"] = slid;
                        rw1["BRCNo"] = ss[0];
                        rw1["BRCDate"] = ss[1];
                        rw1["BankDate"] = ss[2];
                        rw1["USD"] = ss[3];
                        rw1["BillID"] = ss[4];
                        rw1["ShippingBillNo"] = ss[5];
                        rw1["ShippingDate"] = ss[6];
                    }

                    Application.DoEvents();
                }
                // Adds ten per line to match one page of entries, so the label shows roughly how
                // many entries have been read.
                count += 10;
                lblPrg.Text = count.ToString();

            }
            // The certificate rows are queued into the batch and the sale updates run directly,
            // all inside one transaction that is rolled back as a whole if any step throws.
            if (bProcess)
            {
                cnn.BeginTrans();
                try
                {
                    lblPrg.Text = "Updating...";
                    Application.DoEvents();
                    brt.UpdateToBatch(null);
                    count = 0;
                    foreach (string bid in bills.split(","))
                    {
                        count++;
                        lblPrg.Text = "Updating " + count.ToString();
                        Application.DoEvents();
                        DataRow[] r1 = brt.Select("SalesID='" + bid + "'", "");
                        string brNo = "";
                        object dt = DBNull.Value;
                        foreach (DataRow brw in r1)
                        {
                            brNo += (brNo != "" ? "," : "") + brw["BRCNo"];
                            // As in setDataX, eBRCDate ends up as the BRCDate of the last row for
                            // the sale.
                            dt = u.toDate(brw["BRCDate"]);
                        }
                        if (brNo != "")
                            cnn.executeSQL("update SalesTable set eBRCNo = '" + brNo.Replace("'", "''") + "', eBRCDate = " + cnn.mmDate(dt, 0) + " where ID = '" + bid.Replace("'", "''") + "'");

                    }
                    batch.BatchUpdate(false);
                    cnn.CommitTrans();
                }
                catch (Exception)
                {
                    cnn.RollbackTrans();
                    throw;
                }
            }
            MessageBox.Show("Done");
        }
        private void cmdImport_Click(object sender, EventArgs e)
        {
            // Asks for confirmation first, because the import writes to both tables.
            if (MessageBox.Show("Sure to Update?", "Update", MessageBoxButtons.YesNo) == DialogResult.No)
                return;
            importDataX();
        }

        /// <summary>
        /// Saves every listing page to a text file, one page per line, for importDataX to read
        /// later. It returns false if the listing hasn't filled after the fixed 15 s wait, and true
        /// once the file is written.
        /// </summary>
        async Task<bool> downFile()
        {
            #region Preprocess
            await fun("document.getElementById('fromDateOfSelectedBil').value='" + jsText(txtFrom.Text) + "'");
            await fun("document.getElementById('toDateOfSelectedBil').value='" + jsText(txtTo.Text) + "'");
            await fun("document.getElementById('repSearchBtn').click();");
            int sc = 0;
            await Task.Delay(15000);

            string pages = await fun("document.getElementById('eBRCTable_info').innerText");
            // The table has not filled: no entries to read.
            if (!pages.contains("of"))
            {
                MessageBox.Show("Timeout");
                return false;
            }
            int entries = u.toInt(pages.split("of")[1].split("entries")[0].Replace(",", "").Trim());
            int ent = 0;
            string oldT = "";
            #endregion
            string inFile = @"D:\EBRC.txt";
            // Any old file is removed before paging starts. The new one is written only after the
            // last page, so an exception during paging leaves no file.
            if (File.Exists(inFile))
                File.Delete(inFile);
            StringBuilderEx sb = new StringBuilderEx();
            string table;
            // Uses the same ten-per-page counting and Next-click wait as setDataX. A timeout ends
            // the loop, but the pages already read are still written.
            while (ent < entries)
            {
                table = await fun(@"function trc() {var tab = document.getElementById('eBRCTable'); var ss = ''; for (var i = 1; i  < tab.rows.length ; i++) {var rw = tab.rows[i];ss += (ss != '' ? ',' : '');ss += rw.cells[0].innerText + ':';
        ss += rw.cells[1].innerText + ':';
        ss += rw.cells[2].innerText + ':';
        ss += rw.cells[3].innerText + ':'; 
        ss += rw.cells[4].innerText + ':'; 
        ss += rw.cells[5].innerText + ':';
        ss += rw.cells[6].innerText ;
    }
    return ss;}trc();");
                table = table.Replace("\"", "");
                sb.Apd(table + "\r\n");
                oldT = await fun("document.getElementById('eBRCTable_info').innerText");
                await fun("document.getElementById('eBRCTable_next').click();");
                sc = 0;
                while (true)
                {
                    pages = await fun("document.getElementById('eBRCTable_info').innerText");
                    if (pages != oldT)
                        break;
                    if (pages.contains(entries.ToString() + " of"))
                        break;
                    await Task.Delay(100);
                    sc += 100;
                    if (sc >= 60000)
                    {
                        MessageBox.Show("Timeout");
                        ent = entries;
                        break;
                    }
                }
                ent += 10;
            }

            File.WriteAllText(inFile, sb.GetString());
            MessageBox.Show("Done");
            return true;
        }

        /// <summary>
        /// Awaits downFile only for its side effects; the returned flag isn't used here.
        /// </summary>
        async private void cmdDownload_Click(object sender, EventArgs e)
        {
            await downFile();
        }
    }
}
