using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;
using Portal;

namespace DalleZo.Tests
{
    /// <summary>
    /// Runs the forms as the program does, on one UI thread for the whole run, against the portal
    /// stand-in on a loopback port and the database of the config; answers message boxes and the
    /// folder picker as a user would.
    /// </summary>
    static class Ui
    {
        static Control ui;
        public static List<string> Messages = new List<string>();
        public static string Answer = "Yes";
        public static string Folder;
        public static ConnectionBase Db;

        static void start()
        {
            PortalServer.start(18081, "test-certificates.csv", "users.csv");
            var ready = new ManualResetEvent(false);
            var t = new Thread(() =>
            {
                Thread.CurrentThread.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("en-IN");
                ui = new Control();
                ui.CreateControl();
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += delegate { answerDialogs(); };
                timer.Start();
                ready.Set();
                Application.Run();
            });
            t.SetApartmentState(ApartmentState.STA);
            t.IsBackground = true;
            t.Start();
            ready.WaitOne();
            Db = SQLCon.GetNewConnection(System.Data.SqlClient.SqlClientFactory.Instance);
        }

        static void answerDialogs()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
            {
                FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (text != null)
                {
                    Messages.Add((string)text.GetValue(f));
                    f.Controls.OfType<Button>().First(b => b.Text == Answer || b.Text == "OK").PerformClick();
                }
                else if (f.Text == "Browse For Folder")
                {
                    var picker = (FolderBrowserDialog)f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                    picker.SelectedPath = Folder;
                    f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                }
            }
        }

        /// <summary>Runs a test's steps on the UI thread.</summary>
        public static void run(Action steps)
        {
            Exception error = null;
            if (ui == null) start();
            Messages.Clear();
            Answer = "Yes";
            ui.Invoke((MethodInvoker)delegate
            {
                try { steps(); }
                catch (Exception e) { error = e; }
            });
            if (error != null) throw new Exception(error.Message, error);
        }

        /// <summary>Lets the program work until the condition holds.</summary>
        public static void wait(Func<bool> done, int seconds = 60)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done())
            {
                if (sw.Elapsed.TotalSeconds > seconds) throw new TimeoutException("waited " + seconds + " s");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static void waitMessage(string text, int seconds = 90)
        {
            wait(() => Messages.Contains(text), seconds);
        }

        /// <summary>Opens a form as the program does; signed out unless the portal session is kept.</summary>
        public static Form open(string name, bool keepSession = false)
        {
            string profile = @"C:\DalleZo";
            // The browser of the last form ends before its profile is cleared.
            wait(() => Process.GetProcessesByName("chromium").Length == 0);
            if (!keepSession && Directory.Exists(profile))
                Directory.Delete(profile, true);
            Form f = Program.createForm(name);
            if (f is EBRCFormView view)
                f.Disposed += delegate { view.childWeb.Dispose(); };
            f.Show();
            return f;
        }

        public static T get<T>(this Form f, string name) where T : Control
        {
            return (T)f.Controls.Find(name, true)[0];
        }

        public static void click(this Form f, string name)
        {
            f.get<Button>(name).PerformClick();
        }

        /// <summary>Presses a key in the form's window, as a user at the keyboard.</summary>
        public static void key(Form f, string key)
        {
            Process.Start("xdotool", "windowfocus --sync " + f.Handle + " key " + key).WaitForExit();
        }

        /// <summary>Runs a script in a view's page, as a user acting on the page.</summary>
        public static string script(this WebView2 view, string js)
        {
            Task<string> t = view.ExecuteScriptAsync(js);
            wait(() => t.IsCompleted);
            return t.Result;
        }

        /// <summary>Waits for the page of the view to show the text.</summary>
        public static void waitPage(this WebView2 view, string text)
        {
            wait(() => view.CoreWebView2 != null && view.script("document.body.innerText").Contains(text));
        }

        /// <summary>Signs in on the portal's login page, as a user typing the captcha.</summary>
        public static void signIn(this WebView2 view, string user = "exporter@mail.example", string password = "YOUR_PASSWORD")
        {
            view.waitPage("");
            view.script("document.cookie = 'JSESSIONID=; expires=Thu, 01 Jan 1970 00:00:00 GMT; path=/'; location.href = '/CP/index.jsp'");
            view.waitPage("Captcha");
            view.script("document.getElementById('username').value = '" + user + "'; document.getElementById('password').value = '" + password + "';" +
                " document.getElementById('txt_Captcha').value = 'ABCD'; document.getElementById('signIn').click()");
            view.waitPage("Welcome");
        }

        public static void openRepository(this WebView2 view)
        {
            view.script("menuAct('web?requestType=ApplicationRH&actionVal=billRepository&screenId=90000542')");
            view.waitPage("Bank Realisations (e-BRC)");
        }

        /// <summary>Makes the portal's ajax requests (the certificate details; not the search) answer a second late.</summary>
        public static void slowDetail(this WebView2 view)
        {
            view.script("var request = ajax.request; ajax.request = function (url, data, target, callback) { setTimeout(function () { request(url, data, target, callback); }, 1000); }");
        }

        public static void clearTables()
        {
            Db.executeSQL("delete from BRCTable; delete from SalesTable");
        }

        /// <summary>Adds a sale: ID, BillNo, OtherRef1, ShippingBillNo, ShippingDate, TDate.</summary>
        public static void addSale(string id, string billNo, string otherRef1, string shippingBillNo, string shippingDate, string tDate = "01/04/2024")
        {
            RecordSet rs = Db.GetRS("SalesTable", "1=0");
            System.Data.DataRow rw = rs.AddDataRow();
            rw["ID"] = id; rw["BillNo"] = billNo; rw["OtherRef1"] = otherRef1; rw["eBRCNo"] = "";
            rw["ShippingBillNo"] = shippingBillNo; rw["TDate"] = tDate;
            if (shippingDate != "") rw["ShippingDate"] = shippingDate;
            rs.UpdateToDatabase();
        }

        public static void addBRC(string brcNo, string salesId, string brcDate)
        {
            RecordSet rs = Db.GetRS("BRCTable", "1=0");
            System.Data.DataRow rw = rs.AddDataRow();
            rw["ID"] = brcNo; rw["SalesID"] = salesId; rw["BRCNo"] = brcNo; rw["BRCDate"] = brcDate;
            rs.UpdateToDatabase();
        }

        public static System.Data.DataRow sale(string id)
        {
            return Db.executeSQL("select * from SalesTable").SelectX("ID='" + id + "'", "").Rows[0];
        }

        public static string[] brcNumbers()
        {
            return Db.executeSQL("select BRCNo from BRCTable order by BRCNo").Rows.Select(r => r.StringValue("BRCNo")).ToArray();
        }

        public static void write(string file, params string[] lines)
        {
            File.WriteAllLines(file, lines);
        }
    }
}
