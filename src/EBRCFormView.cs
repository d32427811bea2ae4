/*
 * Drives a web portal inside an embedded WebView2 to look up bank realisation certificates one at
 * a time and save each one as a PDF. Download asks for a folder, queries BRC rows joined to their
 * sales rows between the two dates, and drops any row whose BRC number already appears in a PDF
 * path in that folder. Each Generate click or F8 then hands the current row to setDataX and
 * advances. setDataX fills the portal search through injected script, polls the result table,
 * opens the detail and clicks print. When bAutoDown is set, the print popup is loaded into
 * childWeb, and a NavigationCompleted handler saves it as a PDF named after clipData, returns the
 * main view to the start page and reports to erv whether the file exists.
 */
using Microsoft.Web.WebView2.WinForms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace DalleZo
{
    public class EBRCFormView : Form
    {
        System.Windows.Forms.Panel panel1;

        /// <summary>
        /// Rows still to be sent to the portal. It stays null until Download runs, and showEBRC
        /// moves through it one row per call.
        /// </summary>
        DataTableEx rst;
        private Label label1;
        private Button cmdCheck;
        private TextBox txtTo;
        private Label label2;
        private TextBox txtFrom;
        private WebView2 webView21;
        private Button cmdLogin;
        private Label lblPrg;
        private ComboBox comboBox1;
        private System.Windows.Forms.Panel panel2;
        private ComboBox comboBox2;
        public VTControl.Controls.DateControl txtSDate;
        public VTControl.Controls.DateControl txtEDate;
        public DevExpress.XtraEditors.SimpleButton cmdGenerateReport;
        private System.Windows.Forms.Panel panel3;
        public System.Windows.Forms.Button cmdNext;
        private Label lblEBRC;
        private System.ComponentModel.IContainer components = null;

        bool loginCalled = false;
        /// <summary>
        /// Used by Download for the BRC query and its date literals; the caller must set it before
        /// Download is clicked.
        /// </summary>
        public ConnectionBase cnn = null;
        public EBRCFormView()
        {
            InitializeComponent();
            // The WebView2 profile folder has to be set before the core is created, and that
            // happens on the first navigation started just below.
            CoreWebView2CreationProperties properties = new CoreWebView2CreationProperties()
            {
                UserDataFolder = @"C:\DalleZo"
            };
            this.webView21.CreationProperties = properties;
            this.webView21.Dock = System.Windows.Forms.DockStyle.Fill;
            // Subscribed before visit() so that the first page load already runs the login check
            // and the one-time setup.
            this.webView21.NavigationCompleted += WebView21_NavigationCompleted;
            this.visit();
            this.childWeb.NavigationCompleted += ChildWeb_NavigationCompleted;
            // F8 on the form works the same as the Generate button.
            this.KeyDown += EBRCFormView_KeyDown;
        }

        private void EBRCFormView_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.F8)
                cmdNext_Click(sender, e);
        }

        /// <summary>
        /// Runs only for a popup that CoreWebView2_NewWindowRequested redirected into childWeb. It
        /// waits 2 s for rendering and then prints to a file such as savePath D:\out with clipData
        /// B1-7-EX.45-x, giving D:\out\B1-7-EX.45-x.pdf. It clears the flag so later loads are not
        /// printed again, sends the main view back to the start page and tells erv whether the file
        /// was written.
        /// </summary>
        async private void ChildWeb_NavigationCompleted(object sender, Microsoft.Web.WebView2.Core.CoreWebView2NavigationCompletedEventArgs e)
        {
            if (this.bChildWindow)
            {
                await Task.Delay(2000);

                string file = this.savePath + @"\"+this.clipData + ".pdf";
                await this.childWeb.CoreWebView2.PrintToPdfAsync(file);
                this.bChildWindow = false;
                this.visit();
                if (!u.isNull(this.erv))
                    erv.moveNext(File.Exists(file));
            }
        }

        string eBRCNo = "";
        string billNo = "";
        /// <summary>
        /// Base name of the saved PDF and the text placed on the clipboard; setDataX sets it.
        /// </summary>
        string clipData = "";
        /// <summary>
        /// Opens the bill repository through the portal's own menu function and waits 1 s for it to
        /// load. It then selects the e-BRC bill type in three steps: it sets the input, calls the
        /// module's label function and fires a change event so the page's listeners react as they
        /// would to a user choice.
        /// </summary>
        public async Task openBRCPage()
        {
            await fun("menuAct('web?requestType=ApplicationRH&actionVal=billRepository&screenId=90000542&menuCode=90000570&auditUSFlag=true');");
            await Task.Delay(1000);
            await this.fun("document.getElementById('txt_selectBill').value = 'Bank Realisations (e-BRC)';");
            await this.fun("billRepositoryModule.billTypeLabel('Bank Realisations (e-BRC)');");
            await this.fun("document.querySelector('#txt_selectBill').dispatchEvent(new Event('change'));");
        }

        bool bInit = false;
        /// <summary>
        /// Runs after every load in the main view. While not logged in, it checks for the logged-in
        /// marker. It then hooks popups once, handles a pending print popup, and opens the BRC page
        /// when doLogin has marked a login attempt. Finding the e-BRC bill type selected also
        /// counts as being logged in.
        /// </summary>
        async private void WebView21_NavigationCompleted(object sender, Microsoft.Web.WebView2.Core.CoreWebView2NavigationCompletedEventArgs e)
        {
            if (!bLogin)
            {
                await Task.Delay(1000);
                await this.checkLogin();
            }
            if (!this.bInit)
            {
                // NewWindowRequested can only be hooked once the core exists, and childWeb needs
                // its own core so it can serve as the popup target.
                await this.childWeb.EnsureCoreWebView2Async();
                await this.webView21.EnsureCoreWebView2Async();
                webView21.CoreWebView2.NewWindowRequested += CoreWebView2_NewWindowRequested;
                bInit = true;
            }
            if (this.bChildWindow)
            {
                await Task.Delay(2000);

                string file = this.savePath + @"\"+this.clipData + ".pdf";
                await this.childWeb.CoreWebView2.PrintToPdfAsync(file);
                this.bChildWindow = false;
                this.visit();
                await openBRCPage();
                if (!u.isNull(this.erv))
                    erv.moveNext(File.Exists(file));
            }
            // Set by doLogin, so the first load after the user submits the login form opens the
            // BRC page, and only once.
            if (this.bLoginClick)
            {
                await openBRCPage();
                bLoginClick = false;
            }
            string sb = await this.fun("document.getElementById('txt_selectBill').value");
            if (sb.contains("Bank Realisations (e-BRC)"))
                this.bLogin = true;
        }

        /// <summary>
        /// Sending the view back to the start page raises NavigationCompleted again, which reruns
        /// the checks above.
        /// </summary>
        public void visit()
        {
            this.webView21.Source = new System.Uri("https://www.dgft.gov.in/CP/index.jsp");
        }
        /// <summary>
        /// ExecuteScriptAsync returns the result as JSON, so a string comes back wrapped in quotes;
        /// this is why callers test results with contains rather than equality.
        /// </summary>
        public async Task<string> fun(string s)
        {
            string rr = await this.webView21.ExecuteScriptAsync(s);
            return u.toStr(rr);
        }

        /// <summary>
        /// Set when a print popup is redirected into childWeb and cleared once it has been saved as
        /// a PDF.
        /// </summary>
        public bool bChildWindow = false;
        public bool bLogin = false;
        public bool bLoginClick = false;
        public EBRCPrints erv = null;
        public string savePath = "";
        /// <summary>
        /// Second view that receives the redirected print popups, so they can be saved without user
        /// input.
        /// </summary>
        public Microsoft.Web.WebView2.WinForms.WebView2 childWeb = new WebView2();

        /// <summary>
        /// With bAutoDown off, the popup is left to WebView2's default handling. Otherwise,
        /// assigning childWeb's core as NewWindow and marking the event handled makes the popup
        /// load inside childWeb.
        /// </summary>
        private void CoreWebView2_NewWindowRequested(object sender, Microsoft.Web.WebView2.Core.CoreWebView2NewWindowRequestedEventArgs e)
        {
            if (!bAutoDown)
                return;
            e.NewWindow = this.childWeb.CoreWebView2;
            e.Handled = true;
            bChildWindow = true;
        }
        /// <summary>
        /// Decides whether print popups go to childWeb, and whether setDataX or the PDF handler
        /// advances erv.
        /// </summary>
        bool bAutoDown = false;
        private void cmdCheck_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Fills the e-BRC search with one number and the same date for both ends, waits for
        /// results, opens the detail and presses print. It returns early, without advancing erv,
        /// when the wrong page is open, when the result stays on No data or when the detail shown
        /// belongs to another number.
        /// </summary>
        public async Task setDataX(string brcNo, string dt, string clipData = "")
        {
            string sb = await this.fun("document.getElementById('txt_selectBill').value");
            if (!sb.contains("Bank Realisations (e-BRC)"))
            {
                MessageBox.Show("Wrong Page Selected");
                return;
            }
            this.eBRCNo = brcNo;
            if (clipData == "") clipData = eBRCNo;
            this.clipData = clipData;
            Clipboard.SetText(clipData);
            // brc no search            
            await fun("document.getElementById('billOfEntryNumebr').value='" + this.eBRCNo + "'");
            await fun("document.getElementById('fromDateOfSelectedBil').value='" + dt + "'");
            await fun("document.getElementById('toDateOfSelectedBil').value='" + dt + "'");
            await fun("document.getElementById('repSearchBtn').click();");
            string msg = "";
            int sc = 0;
            // Polls every 100 ms for up to 60 s. It stops when the table has only its header row
            // or when the first row is no longer the "No data" placeholder.
            while(true)
            {
                await Task.Delay(100);
                sc += 100;
                string rows = await fun("document.getElementById('eBRCTable').rows.length");
                if (u.toInt(rows) <= 1)
                    break;
                msg = await fun("document.getElementById('eBRCTable').rows[1].innerText");
                if (!msg.contains("No data"))
                    break;
                if (sc >= 60000)
                    break;
            }

            // A table with only its header row leaves msg empty, so that case carries on; only a
            // No data row still present after the loop stops here.
            if (msg.contains("No data"))
                return;

            // Requests the detail for this BRC number straight from the portal's ajax endpoint
            // with back search enabled, then clicks the first link in the first result row and
            // allows 2 s for the detail form to load.
            string brcFun =
            "    let brcNumber = {" +
            "        'brcNumber': '"+this.eBRCNo+"' ,'isBackSearchEnabled': true"+
            "};" +
            "ajax.request('web?requestType=ApplicationRH&actionVal=getBankRealisationData&screenId=90000542', brcNumber, 'showBankRealisationDetail', function (data) {" +
            "$('#showBankRealisationDetail').show();" +
            "});";
            sc = 0;
            await this.fun(brcFun);
            await Task.Delay(200);
            await fun("document.getElementById('eBRCTable').rows[1].cells[0].querySelectorAll('a')[0].click();");
            await Task.Delay(2000);

            string detailNo = await this.fun("document.getElementsByName('brcNumber')[0].value;");
            // Protects against printing a detail left over from an earlier lookup.
            if (!detailNo.contains(this.eBRCNo))
            {
                return;
            }
            // Builds one string of id:value pairs from each input in the detail form that has both
            // an id and a value, for example a:1,b:2, with a trailing comma.
            brcFun =
                "function trf() { var ss = ''; "+
                "for (var a of document.getElementById('eBrcForm').querySelectorAll('input')) "+
                "if (a.id != '' && a.value != '') ss += "+
                "a.id + ':' + a.value + ','; return ss; } trf();";
            await fun(brcFun);
            await fun("document.getElementById('printBtn').click();");
            // Without auto download no PDF handler will run, so erv is advanced here.
            if(!bAutoDown)
                if (!u.isNull(this.erv))
                    erv.moveNext(true);
        }
        /// <summary>
        /// Variant of setDataX that checks for a change password page instead of the selected bill
        /// type and pauses an attached debugger when it finds one. It leaves this.clipData
        /// unchanged and never calls erv. Being async void, callers cannot await it.
        /// </summary>
        public async void setDataX1(string brcNo, string dt, string clipData = "")
        {
            string sb = await this.fun("document.body.innerHTML");
            if (sb.ToLower().contains("change password"))
            {
                System.Diagnostics.Debugger.Break();
                MessageBox.Show("Wrong Page Selected");
                return;
            }
            this.eBRCNo = brcNo;
            if (clipData == "") clipData = eBRCNo;
            Clipboard.SetText(clipData);
            // brc no search            
            await fun("document.getElementById('billOfEntryNumebr').value='" + this.eBRCNo + "'");
            await fun("document.getElementById('fromDateOfSelectedBil').value='" + dt + "'");
            await fun("document.getElementById('toDateOfSelectedBil').value='" + dt + "'");
            await fun("document.getElementById('repSearchBtn').click();");
            string msg = "";
            int sc = 0;
            while (true)
            {
                await Task.Delay(100);
                sc += 100;
                string rows = await fun("document.getElementById('eBRCTable').rows.length");
                if (u.toInt(rows) <= 1)
                    break;
                msg = await fun("document.getElementById('eBRCTable').rows[1].innerText");
                if (!msg.contains("No data"))
                    break;
                if (sc >= 60000)
                    break;
            }

            if (msg.contains("No data"))
                return;

            string brcFun =
            "    let brcNumber = {" +
            "        'brcNumber': '" + this.eBRCNo + "' ,'isBackSearchEnabled': true" +
            "};" +
            "ajax.request('web?requestType=ApplicationRH&actionVal=getBankRealisationData&screenId=90000542', brcNumber, 'showBankRealisationDetail', function (data) {" +
            "$('#showBankRealisationDetail').show();" +
            "});";
            sc = 0;
            await this.fun(brcFun);
            await Task.Delay(200);
            await fun("document.getElementById('eBRCTable').rows[1].cells[0].querySelectorAll('a')[0].click();");
            await Task.Delay(2000);

            string detailNo = await this.fun("document.getElementsByName('brcNumber')[0].value;");
            if (!detailNo.contains(this.eBRCNo))
            {
                return;
            }
            brcFun =
                "function trf() { var ss = ''; " +
                "for (var a of document.getElementById('eBrcForm').querySelectorAll('input')) " +
                "if (a.id != '' && a.value != '') ss += " +
                "a.id + ':' + a.value + ','; return ss; } trf();";
            await fun(brcFun);
            await fun("document.getElementById('printBtn').click();");
        }
        /// <summary>
        /// Fills the login fields and puts focus on the captcha box so the user can type it and
        /// submit the form themselves. The flag makes the next load open the BRC page.
        /// </summary>
        private async void doLogin()
        {
            await fun("document.getElementById('username').value='user@mail.example';");
            await fun("document.getElementById('password').value='PASSWORD_PLACEHOLDER';");
            await fun("document.getElementById('txt_Captcha').focus();");
            bLoginClick = true;
        }
        /// <summary>
        /// indexOf returns -1 when the marker text is missing, and that comes back as the string
        /// -1. Finding the marker disables Login, marks the session as logged in and opens the BRC
        /// page. Once logged in by either route, the Download and Generate panel is enabled.
        /// </summary>
        public async Task checkLogin()
        {
            string s = await fun("document.body.innerHTML.indexOf('Jordan')");
            if (!s.contains("-1"))
            {

                this.cmdLogin.Enabled = false;
                bLogin = true;
                await openBRCPage();
            }
            if(bLogin)
                if (!this.panel3.Enabled) this.panel3.Enabled = true;
        }
        /// <summary>
        /// Tries to detect an existing session first, and prefills the login form only when none is
        /// found.
        /// </summary>
        private async void cmdLogin_Click(object sender, EventArgs e)
        {
            await checkLogin();
            if (!bLogin)
                doLogin();
        }
        private void EBRCForm_FormClosed(object sender, FormClosedEventArgs e)
        {
        }
        /// <summary>
        /// Sends the current row to the portal and then moves to the next row. It does nothing before
        /// Download has listed the rows, or once they are used up.
        /// </summary>
        public async Task showEBRC()
        {
            if (rst == null || rst.eof()) return;
            DataRow rw = rst.Row;
            string eb = u.toStr(rst.Fields["BRCNo"]);
            string dt = rst.Row.DateValue("BRCDate").ddDate();
            // Builds the PDF name from the row. For example, BRCNo B1, VID 7, BillNo EX/45 and a
            // TDate give B1-7-EX.45-followed by the date. Slashes become dots so the name creates
            // no subfolders, and a null VID leaves an empty piece.
            string clipData = eb + "-" + rst.Fields["VID"]?.ToString() + "-" + rst.StringValue("BillNo").Replace("/", ".") + "-" + rst.Row.DateValue("TDate").ddDate().Replace("/", ".");
            lblEBRC.Text = eb;
            await this.setDataX(eb, dt, clipData);
            // The title shows the position of the row just sent, before MoveNext advances the
            // cursor.
            this.Text = rst.RowPosC() + "/" + rst.RowsCount;
            rst.MoveNext();
        }
        /// <summary>
        /// Resets erv, asks for an output folder and returns if none is chosen. It then loads the
        /// BRC rows in the date range ordered by BRCDate and removes those already downloaded.
        /// </summary>
        private async void cmdGenerateReport_Click(object sender, EventArgs e)
        {
            this.erv = null;
            FolderBrowserDialog f = new FolderBrowserDialog();
            f.ShowDialog();
            if (u.toStr(f.SelectedPath) == "") return;
            this.savePath = f.SelectedPath;
            string[] files = Directory.GetFiles(savePath, "*.pdf");
            rst = cnn.executeSQL("select b.*, s.TDate, s.BillNo from BRCTable b, SalesTable s where b.SalesID = s.ID and BRCDate between " + cnn.mmDate(txtSDate.EditValue, 0) + " and " + cnn.mmDate(txtEDate.EditValue, 0) + " order by BRCDate");
            // Walks backwards so that RemoveRowAt does not shift rows that have not been checked
            // yet. A row counts as downloaded when any PDF path in the folder contains its BRC
            // number.
            for (int i = rst.RowsCount - 1; i >= 0; i--)
            {
                DataRow rw = rst.Rows[i];
                string eb = rw.StringValue("BRCNo");
                foreach (string ff in files)
                    if (ff.Contains(eb))
                        eb = "";
                if (eb == "")
                    rst.RemoveRowAt(i);
            }
        }

        /// <summary>
        /// Starts showEBRC without awaiting it, so each press begins a new lookup right away.
        /// </summary>
        private void cmdNext_Click(object sender, EventArgs e)
        {
            showEBRC();
        }

        private void panel3_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// F8 on the Generate button itself also triggers it.
        /// </summary>
        private void cmdNext_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F8)
                cmdNext_Click(sender, e);

        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            panel1 = new System.Windows.Forms.Panel();
            panel3 = new System.Windows.Forms.Panel();
            cmdNext = new System.Windows.Forms.Button();
            lblEBRC = new Label();
            txtSDate = new VTControl.Controls.DateControl();
            cmdGenerateReport = new DevExpress.XtraEditors.SimpleButton();
            txtEDate = new VTControl.Controls.DateControl();
            lblPrg = new Label();
            cmdLogin = new Button();
            comboBox2 = new ComboBox();
            comboBox1 = new ComboBox();
            cmdCheck = new Button();
            txtTo = new TextBox();
            label2 = new Label();
            txtFrom = new TextBox();
            label1 = new Label();
            webView21 = new WebView2();
            panel2 = new System.Windows.Forms.Panel();
            panel1.SuspendLayout();
            panel3.SuspendLayout();
            ((ISupportInitialize)txtSDate.DControl.Properties.VistaTimeProperties).BeginInit();
            ((ISupportInitialize)txtSDate.DControl.Properties).BeginInit();
            ((ISupportInitialize)txtEDate.DControl.Properties.VistaTimeProperties).BeginInit();
            ((ISupportInitialize)txtEDate.DControl.Properties).BeginInit();
            ((ISupportInitialize)webView21).BeginInit();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(panel3);
            panel1.Controls.Add(lblPrg);
            panel1.Controls.Add(cmdLogin);
            panel1.Dock = System.Windows.Forms.DockStyle.Top;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(1454, 99);
            panel1.TabIndex = 0;
            // 
            // panel3
            // 
            panel3.Controls.Add(cmdNext);
            panel3.Controls.Add(lblEBRC);
            panel3.Controls.Add(txtSDate);
            panel3.Controls.Add(cmdGenerateReport);
            panel3.Controls.Add(txtEDate);
            panel3.Enabled = false;
            panel3.Location = new System.Drawing.Point(120, 10);
            panel3.Name = "panel3";
            panel3.Size = new System.Drawing.Size(1277, 72);
            panel3.TabIndex = 12;
            panel3.Paint += panel3_Paint;
            // 
            // cmdNext
            // 
            cmdNext.Location = new System.Drawing.Point(1083, 5);
            cmdNext.Margin = new System.Windows.Forms.Padding(1);
            cmdNext.MaximumSize = new System.Drawing.Size(133, 28);
            cmdNext.Name = "cmdNext";
            cmdNext.Size = new System.Drawing.Size(81, 28);
            cmdNext.TabIndex = 13;
            cmdNext.Text = "Generate";
            cmdNext.KeyDown += cmdNext_KeyDown;
            cmdNext.Click += cmdNext_Click;
            // 
            // lblEBRC
            // 
            lblEBRC.BackColor = System.Drawing.Color.Black;
            lblEBRC.Font = new Font("Microsoft Sans Serif", 13.8F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblEBRC.ForeColor = System.Drawing.Color.White;
            lblEBRC.Location = new Point(577, 2);
            lblEBRC.Name = "lblEBRC";
            lblEBRC.Size = new Size(502, 44);
            lblEBRC.TabIndex = 12;
            // 
            // txtSDate
            // 
            txtSDate.BackColor = System.Drawing.Color.Transparent;
            txtSDate.Caption = "From Date";
            txtSDate.Column = null;
            txtSDate.DControl.Dock = System.Windows.Forms.DockStyle.Fill;
            txtSDate.DControl.EditValue = new System.DateTime(2011, 6, 30, 0, 0, 0, 0);
            txtSDate.DControl.Location = new System.Drawing.Point(0, 0);
            txtSDate.DControl.Margin = new System.Windows.Forms.Padding(4);
            txtSDate.DControl.Name = "";
            txtSDate.DControl.Properties.Appearance.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold);
            txtSDate.DControl.Properties.Appearance.Options.UseFont = true;
            txtSDate.DControl.Properties.AppearanceFocused.BackColor = Color.Cyan;
            txtSDate.DControl.Properties.AppearanceFocused.BackColor2 = Color.Cyan;
            txtSDate.DControl.Properties.AppearanceFocused.ForeColor = Color.Black;
            txtSDate.DControl.Properties.AppearanceFocused.Options.UseBackColor = true;
            txtSDate.DControl.Properties.AppearanceFocused.Options.UseForeColor = true;
            txtSDate.DControl.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            txtSDate.DControl.Properties.DisplayFormat.FormatString = "dd/MM/yy";
            txtSDate.DControl.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            txtSDate.DControl.Properties.EditFormat.FormatString = "dd/MM/yy";
            txtSDate.DControl.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            txtSDate.DControl.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            txtSDate.DControl.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            txtSDate.DControl.Size = new System.Drawing.Size(126, 24);
            txtSDate.DControl.TabIndex = 0;
            txtSDate.DExtraLable.Appearance.BackColor = System.Drawing.Color.Transparent;
            txtSDate.DExtraLable.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            txtSDate.DExtraLable.Location = new System.Drawing.Point(0, 0);
            txtSDate.DExtraLable.Margin = new System.Windows.Forms.Padding(4);
            txtSDate.DExtraLable.Name = "lblExtraCap";
            txtSDate.DExtraLable.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
            txtSDate.DExtraLable.Size = new System.Drawing.Size(1, 16);
            txtSDate.DExtraLable.TabIndex = 1;
            txtSDate.DLable.Appearance.BackColor = System.Drawing.Color.Transparent;
            txtSDate.DLable.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            txtSDate.DLable.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            txtSDate.DLable.Dock = System.Windows.Forms.DockStyle.Left;
            txtSDate.DLable.Location = new System.Drawing.Point(0, 0);
            txtSDate.DLable.Margin = new System.Windows.Forms.Padding(4);
            txtSDate.DLable.Name = "lblCaption";
            txtSDate.DLable.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            txtSDate.DLable.Size = new System.Drawing.Size(86, 19);
            txtSDate.DLable.TabIndex = 0;
            txtSDate.DLable.Text = "From Date";
            txtSDate.f = null;
            txtSDate.FontLable = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            txtSDate.Grid = null;
            txtSDate.IsCompulsory = true;
            txtSDate.LayoutItem = null;
            txtSDate.lblCaption = txtSDate.DLable;
            txtSDate.lblExtraCap = txtSDate.DExtraLable;
            txtSDate.ListItems = "";
            txtSDate.ListQuery = null;
            txtSDate.Location = new System.Drawing.Point(10, 5);
            txtSDate.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            txtSDate.Name = "txtSDate";
            txtSDate.Padding = new System.Windows.Forms.Padding(1, 1, 3, 1);
            txtSDate.Size = new Size(221, 30);
            txtSDate.TabIndex = 9;
            txtSDate.TextCase = VTControl.VTModule.DTextCase.Normal;
            // 
            // cmdGenerateReport
            // 
            cmdGenerateReport.Location = new Point(443, 2);
            cmdGenerateReport.Margin = new System.Windows.Forms.Padding(1);
            cmdGenerateReport.MaximumSize = new Size(133, 28);
            cmdGenerateReport.Name = "cmdGenerateReport";
            cmdGenerateReport.Size = new Size(123, 28);
            cmdGenerateReport.TabIndex = 11;
            cmdGenerateReport.Text = "Download";
            cmdGenerateReport.Click += cmdGenerateReport_Click;
            // 
            // txtEDate
            // 
            txtEDate.BackColor = System.Drawing.Color.Transparent;
            txtEDate.Caption = "To Date";
            txtEDate.Column = null;
            txtEDate.DControl.Dock = System.Windows.Forms.DockStyle.Fill;
            txtEDate.DControl.EditValue = new System.DateTime(2011, 6, 30, 0, 0, 0, 0);
            txtEDate.DControl.Location = new System.Drawing.Point(0, 0);
            txtEDate.DControl.Margin = new System.Windows.Forms.Padding(4);
            txtEDate.DControl.Name = "";
            txtEDate.DControl.Properties.Appearance.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold);
            txtEDate.DControl.Properties.Appearance.Options.UseFont = true;
            txtEDate.DControl.Properties.AppearanceFocused.BackColor = Color.Cyan;
            txtEDate.DControl.Properties.AppearanceFocused.BackColor2 = Color.Cyan;
            txtEDate.DControl.Properties.AppearanceFocused.ForeColor = Color.Black;
            txtEDate.DControl.Properties.AppearanceFocused.Options.UseBackColor = true;
            txtEDate.DControl.Properties.AppearanceFocused.Options.UseForeColor = true;
            txtEDate.DControl.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            txtEDate.DControl.Properties.DisplayFormat.FormatString = "dd/MM/yy";
            txtEDate.DControl.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            txtEDate.DControl.Properties.EditFormat.FormatString = "dd/MM/yy";
            txtEDate.DControl.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            txtEDate.DControl.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            txtEDate.DControl.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            txtEDate.DControl.Size = new System.Drawing.Size(122, 24);
            txtEDate.DControl.TabIndex = 0;
            txtEDate.DExtraLable.Appearance.BackColor = System.Drawing.Color.Transparent;
            txtEDate.DExtraLable.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            txtEDate.DExtraLable.Location = new System.Drawing.Point(0, 0);
            txtEDate.DExtraLable.Margin = new System.Windows.Forms.Padding(4);
            txtEDate.DExtraLable.Name = "lblExtraCap";
            txtEDate.DExtraLable.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
            txtEDate.DExtraLable.Size = new System.Drawing.Size(1, 16);
            txtEDate.DExtraLable.TabIndex = 1;
            txtEDate.DLable.Appearance.BackColor = System.Drawing.Color.Transparent;
            txtEDate.DLable.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            txtEDate.DLable.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            txtEDate.DLable.Dock = System.Windows.Forms.DockStyle.Left;
            txtEDate.DLable.Location = new System.Drawing.Point(0, 0);
            txtEDate.DLable.Margin = new System.Windows.Forms.Padding(4);
            txtEDate.DLable.Name = "lblCaption";
            txtEDate.DLable.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            txtEDate.DLable.Size = new System.Drawing.Size(66, 19);
            txtEDate.DLable.TabIndex = 0;
            txtEDate.DLable.Text = "To Date";
            txtEDate.f = null;
            txtEDate.FontLable = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            txtEDate.Grid = null;
            txtEDate.IsCompulsory = true;
            txtEDate.LayoutItem = null;
            txtEDate.lblCaption = txtEDate.DLable;
            txtEDate.lblExtraCap = txtEDate.DExtraLable;
            txtEDate.ListItems = "";
            txtEDate.ListQuery = null;
            txtEDate.Location = new System.Drawing.Point(241, 5);
            txtEDate.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            txtEDate.Name = "txtEDate";
            txtEDate.Padding = new System.Windows.Forms.Padding(1, 1, 3, 1);
            txtEDate.Size = new Size(197, 30);
            txtEDate.TabIndex = 10;
            txtEDate.TextCase = VTControl.VTModule.DTextCase.Normal;
            // 
            // lblPrg
            // 
            lblPrg.AutoSize = true;
            lblPrg.Location = new System.Drawing.Point(1180, 10);
            lblPrg.Name = "lblPrg";
            lblPrg.Size = new System.Drawing.Size(19, 16);
            lblPrg.TabIndex = 6;
            lblPrg.Text = "%";
            lblPrg.Visible = false;
            // 
            // cmdLogin
            // 
            cmdLogin.Location = new System.Drawing.Point(14, 7);
            cmdLogin.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            cmdLogin.Name = "cmdLogin";
            cmdLogin.Size = new System.Drawing.Size(100, 23);
            cmdLogin.TabIndex = 5;
            cmdLogin.Text = "Login";
            cmdLogin.UseVisualStyleBackColor = true;
            cmdLogin.Click += cmdLogin_Click;
            // 
            // comboBox2
            // 
            comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBox2.FormattingEnabled = true;
            comboBox2.Items.AddRange(new object[] { "Update eBRC No.", "Scan to Database", "All" });
            comboBox2.Location = new System.Drawing.Point(952, -12);
            comboBox2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            comboBox2.Name = "comboBox2";
            comboBox2.Size = new System.Drawing.Size(151, 24);
            comboBox2.TabIndex = 8;
            comboBox2.Visible = false;
            // 
            // comboBox1
            // 
            comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBox1.FormattingEnabled = true;
            comboBox1.Items.AddRange(new object[] { "ShippingNo", "RBINo" });
            comboBox1.Location = new System.Drawing.Point(1306, -12);
            comboBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            comboBox1.Name = "comboBox1";
            comboBox1.Size = new System.Drawing.Size(151, 24);
            comboBox1.TabIndex = 7;
            comboBox1.Visible = false;
            // 
            // cmdCheck
            // 
            cmdCheck.Location = new System.Drawing.Point(1140, -12);
            cmdCheck.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            cmdCheck.Name = "cmdCheck";
            cmdCheck.Size = new System.Drawing.Size(160, 23);
            cmdCheck.TabIndex = 4;
            cmdCheck.Text = "Check Download";
            cmdCheck.UseVisualStyleBackColor = true;
            cmdCheck.Visible = false;
            cmdCheck.Click += cmdCheck_Click;
            // 
            // txtTo
            // 
            txtTo.Location = new System.Drawing.Point(754, -10);
            txtTo.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            txtTo.Name = "txtTo";
            txtTo.Size = new System.Drawing.Size(192, 22);
            txtTo.TabIndex = 3;
            txtTo.Visible = false;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(699, -10);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(24, 16);
            label2.TabIndex = 2;
            label2.Text = "To";
            // 
            // txtFrom
            // 
            txtFrom.Location = new System.Drawing.Point(486, -12);
            txtFrom.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            txtFrom.Name = "txtFrom";
            txtFrom.Size = new System.Drawing.Size(192, 22);
            txtFrom.TabIndex = 1;
            txtFrom.Visible = false;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(416, -12);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(38, 16);
            label1.TabIndex = 0;
            label1.Text = "From";
            label1.Visible = false;
            // 
            // webView21
            // 
            webView21.AllowExternalDrop = true;
            webView21.CreationProperties = null;
            webView21.DefaultBackgroundColor = System.Drawing.Color.White;
            webView21.Location = new System.Drawing.Point(14, 4);
            webView21.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            webView21.Name = "webView21";
            webView21.Size = new System.Drawing.Size(697, 442);
            webView21.TabIndex = 1;
            webView21.ZoomFactor = 1D;
            // 
            // panel2
            // 
            panel2.Controls.Add(comboBox2);
            panel2.Controls.Add(comboBox1);
            panel2.Controls.Add(webView21);
            panel2.Controls.Add(label1);
            panel2.Controls.Add(txtFrom);
            panel2.Controls.Add(cmdCheck);
            panel2.Controls.Add(label2);
            panel2.Controls.Add(txtTo);
            panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            panel2.Location = new System.Drawing.Point(0, 99);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(1454, 382);
            panel2.TabIndex = 2;
            // 
            // EBRCFormView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1454, 481);
            Controls.Add(panel2);
            Controls.Add(panel1);
            Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            Name = "EBRCFormView";
            Text = "EBRCForm";
            WindowState = System.Windows.Forms.FormWindowState.Maximized;
            FormClosed += EBRCForm_FormClosed;
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel3.ResumeLayout(false);
            ((ISupportInitialize)txtSDate.DControl.Properties.VistaTimeProperties).EndInit();
            ((ISupportInitialize)txtSDate.DControl.Properties).EndInit();
            ((ISupportInitialize)txtEDate.DControl.Properties.VistaTimeProperties).EndInit();
            ((ISupportInitialize)txtEDate.DControl.Properties).EndInit();
            ((ISupportInitialize)webView21).EndInit();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ResumeLayout(false);
        }
        #endregion
    }
}
