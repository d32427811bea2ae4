/*
 * Automates a web portal in an embedded browser to collect bank realisation certificates and
 * record them against sales in the database. Every page action is a script run through fun, which
 * targets webView21. Results come back as JSON text and are parsed by splitting strings. The Login
 * button fills the sign-in form and sends any popup into webView21. The Check button then searches
 * a date range, pages through the results, matches rows to SalesTable by bill number and date, and
 * writes the certificate numbers back through cnn. cnn is shared by both methods and closed with
 * the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using VTLib;
using VTLib.DAL;

namespace DalleZo
{
	public class EBRCFormOld : Form
	{
		/// <summary>
		/// Set after the first doLogin, so a second login click does not attach the
		/// NewWindowRequested handler again.
		/// </summary>
		private bool loginCalled = false;

		/// <summary>
		/// ExecuteScriptAsync returns the script's result JSON-encoded, so string results arrive
		/// wrapped in double quotes; callers strip or compare with those quotes.
		/// </summary>
		private Func<string, Task<string>> fun;

		private ConnectionBase cnn = SQLCon.GetNewConnection(SqlClientFactory.Instance);

		/// <summary>
		/// Holds the address of the last window the portal asked to open.
		/// </summary>
		private string blobURL = "";

		private IContainer components = null;

		private Panel panel1;

		private Label label1;

		private Button cmdCheck;

		private TextBox txtTo;

		private Label label2;

		private TextBox txtFrom;

		private Button cmdLogin;

		private Label lblPrg;

		private ComboBox comboBox1;

		private Button button1;

		private Panel panel2;

		private WebView2 webView22;

		private WebView2 webView21;

		public EBRCFormOld()
		{
			InitializeComponent();
			txtFrom.Text = "23/01/2023";
			txtTo.Text = "23/01/2023";
			// Both views get the same user data folder, so they share one browser profile and its
			// session cookies.
			CoreWebView2CreationProperties properties = new CoreWebView2CreationProperties
			{
				UserDataFolder = "C:\\DalleZo"
			};
			webView21.CreationProperties = properties;
			webView21.Source = new Uri("https://www.dgft.gov.in/CP/index.jsp");
			webView22.CreationProperties = properties;
			webView22.Source = new Uri("https://www.dgft.gov.in/CP/index.jsp");
			fun = webView21.ExecuteScriptAsync;
		}

		private async void cmdCheck_Click(object sender, EventArgs e)
		{
			try
			{
				await setDataX();
			}
			catch (Exception ex)
			{
				// setDataX is awaited, so its failures after any await reach this handler too.
				MessageBox.Show(ex.Message);
			}
		}

		private async Task setDataX()
		{
			// The box text goes into the script unchanged, so it must already be in the format the
			// page's date field expects.
			await fun("document.getElementById('fromDateOfSelectedBil').value='" + txtFrom.Text + "'");
			await fun("document.getElementById('toDateOfSelectedBil').value='" + txtTo.Text + "'");
			await fun("document.getElementById('repSearchBtn').click();");
			BatchExecute batch = new BatchExecute(cnn, "");
			DataTableEx rsSales = cnn.executeSQL("select * from SalesTable");
			DataTableEx rsBRC = cnn.executeSQL("select * from BRCTable");
			RecordSet brt = cnn.GetRS("BRCTable", "", batch);
			string msg = "";
			int sc = 0;
			// Polls every 100 ms for up to 60000 ms, which is 600 polls, until the second table
			// row holds something other than the "No data" text. If no second row ever appears,
			// msg stays empty and the method reports a timeout.
			while (true)
			{
				await Task.Delay(100);
				sc += 100;
				string rows = await fun("document.getElementById('eBRCTable').rows.length");
				if (u.toInt(rows) > 1)
				{
					msg = await fun("document.getElementById('eBRCTable').rows[1].innerText");
					if (!msg.contains("No data"))
					{
						break;
					}
				}
				if (sc >= 60000)
				{
					break;
				}
			}
			if (msg == "")
			{
				MessageBox.Show("Timeout");
				return;
			}
			if (msg.contains("No data"))
			{
				return;
			}
			// For an info text such as "Showing 1 to 10 of 1,234 entries", the text after "of" and
			// before "entries" is " 1,234 ", which becomes 1234.
			string pages = await fun("document.getElementById('eBRCTable_info').innerText");
			int entries = u.toInt(pages.split("of")[1].split("entries")[0].Replace(",", "").Trim());
			int ent = 0;
			string oldT = "";
			string bills = "";
			string inFile = @"D:\EBRC.txt";
			string inFile1 = @"D:\EBRCData.txt";
			StringBuilderEx sb = new StringBuilderEx(0);
			StringBuilderEx sb1 = new StringBuilderEx(0);
			// ent advances by 10 per page, so the loop assumes ten rows a page: 1234 entries take
			// 124 passes.
			while (ent < entries)
			{
				// Joins the seven cells of each data row with ':' and the rows with ','. The
				// header row at index 0 is skipped.
				string table = await fun("function trc() {var tab = document.getElementById('eBRCTable'); var ss = ''; for (var i = 1; i  < tab.rows.length ; i++) {var rw = tab.rows[i];ss += (ss != '' ? ',' : '');ss += rw.cells[0].innerText + ':';" +
					"        ss += rw.cells[1].innerText + ':';" +
					"        ss += rw.cells[2].innerText + ':';" +
					"        ss += rw.cells[3].innerText + ':';" +
					"         ss += rw.cells[4].innerText + ':';" +
					"      ss += rw.cells[5].innerText + ':';" +
					"      ss += rw.cells[6].innerText ;" +
					"    }    return ss;}trc();");
				table = table.Replace("\"", "");
				sb.Apd(table + "\r\n");
				foreach (string srw in table.split(","))
				{
					string[] ss = srw.split(":");
					// ss[0] is the certificate number, ss[5] the bill number matched against
					// sales, and ss[6] the date compared with ShippingDate.
					if (ss.Length >= 7)
					{
						DateTime sdt = u.toDate(ss[6]);
						string slid = "";
						// The first sales row whose OtherRef1 starts with the bill number is
						// taken. Failing that, the first row whose ShippingBillNo contains it and
						// whose ShippingDate equals the row date to the millisecond is taken.
						foreach (DataRow rws1 in rsSales.Rows)
						{
							if (rws1.StringValue("OtherRef1").StartsWith(ss[5]))
							{
								slid = rws1["ID"].ToString();
							}
							else if (rws1.StringValue("ShippingBillNo").contains(ss[5]) && rws1.DateValue("ShippingDate").TotalMilliseconds() == sdt.TotalMilliseconds())
							{
								slid = rws1["ID"].ToString();
							}
							if (slid != "")
							{
								break;
							}
						}
						// Fallback for a seven-character bill number: "1234567" is retried as
						// "234567" against ShippingBillNo and date only.
						if (slid == "" && ss[5].Length == 7)
						{
							string t = ss[5].Substring(1);
							foreach (DataRow rws1 in rsSales.Rows)
							{
								if (rws1.StringValue("ShippingBillNo").contains(t) && rws1.DateValue("ShippingDate").TotalMilliseconds() == sdt.TotalMilliseconds())
								{
									slid = rws1["ID"].ToString();
								}
								if (slid != "")
								{
									break;
								}
							}
						}
						if (slid != "")
						{
							// bills becomes a comma-joined list of sales IDs, later used to
							// rebuild each sale's certificate list.
							if (!bills.Contains(slid))
							{
								bills += (bills != "" ? "," : "") + slid;
							}
							// The portal's own ajax call loads the detail form for one certificate
							// number. Its inputs are read once the form shows that certificate,
							// waiting up to 60 s; a certificate whose detail never shows is left
							// out.
							string brcFun = "    let brcNumber = {" +
								"        'brcNumber': '" + ss[0] + "'" +
								" ,'isBackSearchEnabled': true};" +
								"ajax.request('web?requestType=ApplicationRH&actionVal=getBankRealisationData&screenId=90000542', brcNumber, 'showBankRealisationDetail', function (data) {$('#showBankRealisationDetail').show();});";
							sc = 0;
							await fun(brcFun);
							// Waits for the detail form's brcNumber input to show this
							// certificate. Because of the JSON quoting, certificate ABC is
							// compared as "\"ABC\"".
							while (await fun("document.getElementsByName('brcNumber')[0].value") != "\"" + ss[0] + "\"" && sc < 60000)
							{
								await Task.Delay(100);
								sc += 100;
							}
							if (sc >= 60000)
							{
								MessageBox.Show("Timeout");
								// A timed-out certificate skips only its own detail; the loop goes
								// on with the next row.
								continue;
							}
							brcFun = "function trf() { var ss = ''; for (var a of document.getElementById('eBrcForm').querySelectorAll('input')) if (a.id != '' && a.value != '') ss += a.id + ':' + a.value + ','; return ss; } trf();";
							string data = await fun(brcFun);
							// Drops the leading quote and the trailing comma and quote:
							// "\"a:1,b:2,\"" (10 characters) gives "a:1,b:2". If no input has a
							// value, the result is "\"\"", Substring gets length -1 and throws,
							// and cmdCheck_Click shows the error.
							data = data.Substring(1, data.Length - 3);
							sb1.Apd(data + "\r\n");
							// Hides the detail panel again before the next certificate is loaded.
							await fun("document.getElementById('showBankRealisationDetail').style.display='none'");
						}
					}
				}
				// The info text is captured right before clicking Next. The wait loop below treats
				// any change in it as the next page having loaded.
				oldT = await fun("document.getElementById('eBRCTable_info').innerText");
				await fun("document.getElementById('eBRCTable_next').click();");
				sc = 0;
				while (true)
				{
					pages = await fun("document.getElementById('eBRCTable_info').innerText");
					if (pages != oldT)
					{
						break;
					}
					// On the last page Next leaves the info text unchanged; text containing the
					// total followed by " of" ends the wait instead.
					if (pages.contains(entries + " of"))
					{
						break;
					}
					await Task.Delay(100);
					sc += 100;
					if (sc >= 60000)
					{
						MessageBox.Show("Timeout");
						// Forces the outer loop to end after this pass.
						ent = entries;
						break;
					}
				}
				ent += 10;
			}
			Debugger.Break();
			// The raw table rows go to the first file and the detail form values to the second.
			File.WriteAllText(inFile, sb.GetString());
			File.WriteAllText(inFile1, sb1.GetString());
			Debugger.Break();
			brt.UpdateToBatch(null);
			foreach (string bid in bills.split(","))
			{
				// For each collected sales ID, the matching BRCTable rows are found. Their BRCNo
				// values are comma-joined, and the BRCDate of the last row is used.
				DataRow[] r1 = brt.Select("SalesID='" + bid + "'", "");
				string brNo = "";
				object dt = DBNull.Value;
				foreach (DataRow brw in r1)
				{
					brNo += (brNo != "" ? "," : "") + brw["BRCNo"];
					dt = u.toDate(brw["BRCDate"]);
				}
				if (brNo != "")
				{
					// Quotes in the joined certificate numbers and in the ID are doubled before
					// they go into the SQL text. The date is the BRCDate of the last matching
					// BRCTable row.
					cnn.executeSQL("update SalesTable set eBRCNo = '" + brNo.Replace("'", "''") + "', eBRCDate = " + cnn.mmDate(dt, 0) + " where ID = '" + bid.Replace("'", "''") + "'");
				}
			}
			// The queued batch is applied inside its own transaction after the per-sale updates
			// above.
			cnn.BeginTrans();
			batch.BatchUpdate(false);
			cnn.CommitTrans();
			MessageBox.Show("Done");
		}

		/// <summary>
		/// Looks up sales one by one in the date range that have no eBRCNo yet, then searches the
		/// portal for each and stores the certificates found.
		/// </summary>
		private async void setData()
		{
			DataTableEx rs = cnn.executeSQL("select * from SalesTable where eBRCNo ='' and TDate between " + cnn.mmDate(txtFrom.Text, 0) + " and " + cnn.mmDate(txtTo.Text, 0));
			int count = 0;
			foreach (DataRow rws in rs.Rows)
			{
				string shipNoO = rws.StringValue("ShippingBillNo");
				// In RBINo mode the search uses the first space-separated word of OtherRef1
				// instead of ShippingBillNo.
				if (comboBox1.Text == "RBINo")
				{
					shipNoO = rws.StringValue("OtherRef1");
					if (shipNoO != "")
					{
						shipNoO = shipNoO.split(" ")[0];
					}
				}

				// Runs exactly once; the break on bFound leaves only this inner loop.
				for (int i = 1; i <= 1; i++)
				{
					bool bFound = false;
					string shipNo = shipNoO;
					await fun("document.getElementById('sbDate').value='" + u.ddDate(rws["ShippingDate"]) + "'");
					await fun("document.getElementById('fromDateOfSelectedBil').value='" + u.ddDate(rws["TDate"]) + "'");
					await fun("document.getElementById('sbNumber').value='" + shipNo + "'");
					// The previous bill's rows are cleared first, so that only this search's rows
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
						// Each search gets at most 2000 ms (20 polls). The table is read
						// afterwards whether or not a row was found.
						if (sc >= 2000)
						{
							break;
						}
					}
					if (bFound)
					{
						break;
					}
				}
				string table = await fun("function trc() {var tab = document.getElementById('eBRCTable'); var ss = ''; for (var i = 1; i  < tab.rows.length ; i++) {var rw = tab.rows[i];ss += (ss != '' ? ',' : '');ss += rw.cells[0].innerText + ':';" +
					"        ss += rw.cells[1].innerText + ':';" +
					"        ss += rw.cells[2].innerText + ':';" +
					"        ss += rw.cells[3].innerText + ':';" +
					"         ss += rw.cells[4].innerText + ':';" +
					"      ss += rw.cells[5].innerText ;" +
					"    }    return ss;}trc();");
				table = table.Replace("\"", "");
				RecordSet brt = cnn.GetRS("BRCTable", "", null);
				string eBRCNo = "";
				object dt = DBNull.Value;
				foreach (string srw in table.split(","))
				{
					string[] ss = srw.split(":");
					// Parsing stops at the first entry with fewer than six fields, so later
					// entries are not stored.
					if (ss.Length < 6)
					{
						break;
					}
					DataRow rw1 = brt.AddDataRow(null, true);
					rw1["ID"] = u.getGUID();
					rw1["SalesID"] = rws["ID"];
					rw1["BRCNo"] = ss[0];
					rw1["BRCDate"] = ss[1];
					rw1["BankDate"] = ss[2];
					rw1["USD"] = ss[3];
					rw1["BillID"] = ss[4];
					rw1["ShippingBillNo"] = ss[5];
					// eBRCDate takes the date of the first certificate parsed for this sale.
					if (u.isNull(dt))
					{
						dt = u.toDate(ss[1]);
					}
					eBRCNo += (eBRCNo != "" ? "," : "") + ss[0];
				}
				if (eBRCNo != "")
				{
					// The inserted BRCTable rows and the SalesTable update commit together, or
					// roll back together, and only when at least one certificate was parsed.
					cnn.BeginTrans();
					try
					{
						brt.UpdateToDatabase();
						cnn.executeSQL("update SalesTable set eBRCNo = '" + eBRCNo.Replace("'", "''") + "', eBRCDate = " + cnn.mmDate(dt, 0) + " where ID = '" + rws["ID"]?.ToString().Replace("'", "''") + "'");
						cnn.CommitTrans();
					}
					catch (Exception)
					{
						cnn.RollbackTrans();
						throw;
					}
				}
				count++;
				// Shows progress as processed/total, for example "3/20".
				lblPrg.Text = count + "/" + rs.RowsCount;
			}
		}

		private async void doLogin()
		{
			// New windows the portal opens are loaded into webView21 itself. Script calls through
			// fun therefore keep targeting them. The handler is attached once, after webView21 has
			// started.
			await webView21.EnsureCoreWebView2Async();
			// loginCalled is set after this check whether or not the handler was attached, so only
			// the first call attaches it.
			if (!loginCalled)
			{
				webView21.CoreWebView2.NewWindowRequested += delegate(object s1, CoreWebView2NewWindowRequestedEventArgs e1)
				{
					blobURL = e1.Uri.ToString();
					webView22.Visible = false;
					// The popup's address replaces the current page in webView21 (a view that has
					// navigated can't be made the new window itself).
					webView21.CoreWebView2.Navigate(e1.Uri);
					e1.Handled = true;
					webView21.ZoomFactor = 0.6;
				};
			}
			loginCalled = true;

			// Fills the sign-in fields and puts focus on the captcha box, which the user types in
			// before signing in.
			await fun("document.getElementById('username').value='exporter@exporter.example';");
			await fun("document.getElementById('password').value='PASSWORD_PLACEHOLDER';");
			await fun("document.getElementById('txt_Captcha').focus();");
		}

		private void webView21_NavigationCompletedAsync(object sender, CoreWebView2NavigationCompletedEventArgs e)
		{
		}

		private void cmdLogin_Click(object sender, EventArgs e)
		{
			doLogin();
		}

		/// <summary>
		/// Releases the shared connection once the form is gone.
		/// </summary>
		private void EBRCForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			cnn.CloseConnection();
		}

		private async void button1_Click(object sender, EventArgs e)
		{
			// Injects into webView22 a script that loads an external capture library and downloads
			// a PNG of the page body.
			await webView22.ExecuteScriptAsync("var head = document.body; var script = document.createElement('script'); script.type = 'text/javascript'; script.src = 'https://files.codepedia.info/files/uploads/iScripts/html2canvas.js'; head.appendChild(script);html2canvas(document.body).then(canvas => {document.body.appendChild(canvas);let a = document.createElement('a');a.download = 'ss.png';a.href = canvas.toDataURL('image/png'); a.click(); });");
			using MemoryStream ms = new MemoryStream();
			// CapturePreviewAsync writes the PNG into the stream and leaves it at its end.
			// Image.FromStream then reads it back from its start.
			await webView21.CoreWebView2.CapturePreviewAsync(CoreWebView2CapturePreviewImageFormat.Png, ms);
			ms.Position = 0;
			using Image img = Image.FromStream(ms);
			using Bitmap bmpImage = new Bitmap(img);
			// Cuts 527 px from each side and 48 px from the top. A 1920×1080 preview gives a
			// 866×1032 area starting at (527, 48); a preview 1054 px wide or narrower gives a
			// width that is not positive, and Clone throws.
			Rectangle sourceArea = new Rectangle(527, 48, bmpImage.Width - 1054, bmpImage.Height - 48);
			using Bitmap bmp = bmpImage.Clone(sourceArea, bmpImage.PixelFormat);
			bmp.Save("D:\\eb1.png");
		}

		private void webView22_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
		{
		}

		private void webView21_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// panel1 holds the controls docked at the top. In panel2, webView22 is docked right at 477
		/// px and starts hidden, while webView21 fills the rest.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.button1 = new System.Windows.Forms.Button();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.lblPrg = new System.Windows.Forms.Label();
			this.cmdLogin = new System.Windows.Forms.Button();
			this.cmdCheck = new System.Windows.Forms.Button();
			this.txtTo = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtFrom = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.webView21 = new Microsoft.Web.WebView2.WinForms.WebView2();
			this.webView22 = new Microsoft.Web.WebView2.WinForms.WebView2();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.webView21)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.webView22)).BeginInit();
			this.SuspendLayout();
			// panel1
			this.panel1.Controls.Add(this.button1);
			this.panel1.Controls.Add(this.comboBox1);
			this.panel1.Controls.Add(this.lblPrg);
			this.panel1.Controls.Add(this.cmdLogin);
			this.panel1.Controls.Add(this.cmdCheck);
			this.panel1.Controls.Add(this.txtTo);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.txtFrom);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1317, 38);
			this.panel1.TabIndex = 0;
			// button1
			this.button1.Location = new System.Drawing.Point(1113, 13);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 8;
			this.button1.Text = "button1";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// comboBox1
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.FormattingEnabled = true;
			this.comboBox1.Items.AddRange(new object[] {
            "ShippingNo",
            "RBINo"});
			this.comboBox1.Location = new System.Drawing.Point(724, 12);
			this.comboBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(151, 24);
			this.comboBox1.TabIndex = 7;
			// lblPrg
			this.lblPrg.AutoSize = true;
			this.lblPrg.Location = new System.Drawing.Point(1003, 13);
			this.lblPrg.Name = "lblPrg";
			this.lblPrg.Size = new System.Drawing.Size(19, 16);
			this.lblPrg.TabIndex = 6;
			this.lblPrg.Text = "%";
			// cmdLogin
			this.cmdLogin.Location = new System.Drawing.Point(881, 11);
			this.cmdLogin.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.cmdLogin.Name = "cmdLogin";
			this.cmdLogin.Size = new System.Drawing.Size(100, 23);
			this.cmdLogin.TabIndex = 5;
			this.cmdLogin.Text = "Login";
			this.cmdLogin.UseVisualStyleBackColor = true;
			this.cmdLogin.Click += new System.EventHandler(this.cmdLogin_Click);
			// cmdCheck
			this.cmdCheck.Location = new System.Drawing.Point(558, 11);
			this.cmdCheck.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.cmdCheck.Name = "cmdCheck";
			this.cmdCheck.Size = new System.Drawing.Size(160, 23);
			this.cmdCheck.TabIndex = 4;
			this.cmdCheck.Text = "Check Download";
			this.cmdCheck.UseVisualStyleBackColor = true;
			this.cmdCheck.Click += new System.EventHandler(this.cmdCheck_Click);
			// txtTo
			this.txtTo.Location = new System.Drawing.Point(349, 11);
			this.txtTo.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.txtTo.Name = "txtTo";
			this.txtTo.Size = new System.Drawing.Size(192, 22);
			this.txtTo.TabIndex = 3;
			// label2
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(294, 11);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(24, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "To";
			// txtFrom
			this.txtFrom.Location = new System.Drawing.Point(81, 9);
			this.txtFrom.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.txtFrom.Name = "txtFrom";
			this.txtFrom.Size = new System.Drawing.Size(192, 22);
			this.txtFrom.TabIndex = 1;
			// label1
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(11, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(38, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "From";
			// panel2
			this.panel2.Controls.Add(this.webView21);
			this.panel2.Controls.Add(this.webView22);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 38);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(1317, 685);
			this.panel2.TabIndex = 3;
			// webView21
			this.webView21.AllowExternalDrop = true;
			this.webView21.CreationProperties = null;
			this.webView21.DefaultBackgroundColor = System.Drawing.Color.White;
			this.webView21.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webView21.Location = new System.Drawing.Point(0, 0);
			this.webView21.Name = "webView21";
			this.webView21.Size = new System.Drawing.Size(840, 685);
			this.webView21.TabIndex = 4;
			this.webView21.ZoomFactor = 1D;
			this.webView21.NavigationCompleted += new System.EventHandler<Microsoft.Web.WebView2.Core.CoreWebView2NavigationCompletedEventArgs>(this.webView21_NavigationCompleted);
			// webView22
			this.webView22.AllowExternalDrop = true;
			this.webView22.CreationProperties = null;
			this.webView22.DefaultBackgroundColor = System.Drawing.Color.White;
			this.webView22.Dock = System.Windows.Forms.DockStyle.Right;
			this.webView22.Location = new System.Drawing.Point(840, 0);
			this.webView22.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.webView22.Name = "webView22";
			this.webView22.Size = new System.Drawing.Size(477, 685);
			this.webView22.TabIndex = 3;
			this.webView22.Visible = false;
			this.webView22.ZoomFactor = 1D;
			this.webView22.NavigationCompleted += new System.EventHandler<Microsoft.Web.WebView2.Core.CoreWebView2NavigationCompletedEventArgs>(this.webView22_NavigationCompleted);
			// EBRCForm
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1317, 723);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.Name = "EBRCFormX";
			this.Text = "EBRCForm";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.EBRCForm_FormClosed);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.webView21)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.webView22)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
