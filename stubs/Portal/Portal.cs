// Stand-in for the foreign-trade portal's e-BRC pages (a server that can't be had here): a small
// HTTP server on this machine serving the pages, element ids and functions that the forms'
// scripts use, from a certificates file and a users file read at its start.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace Portal
{
    public class PortalServer
    {
        // A certificate's values, in the order of the repository table's cells.
        static readonly string[] fields = { "brcNo", "brcDate", "bankRealisationDate", "usd", "billId", "shippingBillNo", "shippingBillDate" };
        static readonly string[] captions = { "BRC No", "BRC Date", "Bank Realisation Date", "USD", "Bill ID", "Shipping Bill No", "Shipping Bill Date" };
        readonly List<string[]> certificates;
        readonly List<string[]> users;
        readonly ConcurrentDictionary<string, string> sessions = new ConcurrentDictionary<string, string>();
        public readonly HttpListener Listener = new HttpListener();

        static void Main(string[] args)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            start(args.Length > 0 ? int.Parse(args[0]) : 18080,
                args.Length > 1 ? args[1] : Path.Combine(dir, "certificates.csv"),
                args.Length > 2 ? args[2] : Path.Combine(dir, "users.csv"));
            Console.WriteLine("Portal stand-in on http://127.0.0.1:" + (args.Length > 0 ? args[0] : "18080") + "/CP/index.jsp");
            Thread.Sleep(Timeout.Infinite);
        }

        public static PortalServer start(int port, string certificatesFile, string usersFile)
        {
            PortalServer s = new PortalServer(certificatesFile, usersFile);
            s.Listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            s.Listener.Start();
            new Thread(s.serve) { IsBackground = true }.Start();
            return s;
        }

        PortalServer(string certificatesFile, string usersFile)
        {
            certificates = read(certificatesFile);
            users = read(usersFile);
        }

        static List<string[]> read(string file)
        {
            return File.ReadAllLines(file).Skip(1).Where(l => l.Trim() != "").Select(l => l.Split(',').Select(v => v.Trim()).ToArray()).ToList();
        }

        void serve()
        {
            while (Listener.IsListening)
            {
                HttpListenerContext c;
                try { c = Listener.GetContext(); } catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(delegate { answer(c); });
            }
        }

        void answer(HttpListenerContext c)
        {
            HttpListenerRequest rq = c.Request;
            Dictionary<string, string> form = new Dictionary<string, string>();
            if (rq.HttpMethod == "POST")
                foreach (string pair in new StreamReader(rq.InputStream).ReadToEnd().Split('&'))
                {
                    string[] kv = pair.Split(new[] { '=' }, 2);
                    form[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
                }
            string user = null;
            Cookie cookie = rq.Cookies["JSESSIONID"];
            if (cookie != null) sessions.TryGetValue(cookie.Value, out user);
            string action = rq.QueryString["actionVal"];
            string html;
            if (user == null || rq.Url.AbsolutePath != "/CP/web")
                html = home(c, user, form);
            else if (action == "billRepository")
                html = repository(user);
            else if (action == "searchBRC")
                html = string.Join("\n", search(form).Select(r => string.Join(",", r)));
            else if (action == "getBankRealisationData")
                html = detail(value(form, "brcNumber"));
            else if (action == "printBRC")
                html = print(rq.QueryString["brcNumber"]);
            else
                html = page("Not found", "<p>Unknown page</p>");
            byte[] data = Encoding.UTF8.GetBytes(html);
            c.Response.ContentType = action == "searchBRC" ? "text/plain; charset=utf-8" : "text/html; charset=utf-8";
            c.Response.OutputStream.Write(data, 0, data.Length);
            c.Response.Close();
        }

        static string value(Dictionary<string, string> form, string key)
        {
            string v;
            return form.TryGetValue(key, out v) ? v : "";
        }

        static string h(string s) { return WebUtility.HtmlEncode(s); }

        static string page(string title, string body)
        {
            return "<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + h(title) + "</title></head><body>" + body + "</body></html>";
        }

        // The portal's start page: the login form when signed out, the user's home when signed in.
        string home(HttpListenerContext c, string user, Dictionary<string, string> form)
        {
            string error = "";
            if (user == null && c.Request.HttpMethod == "POST" && c.Request.Url.AbsolutePath == "/CP/index.jsp")
            {
                string[] found = users.FirstOrDefault(u => u[0] == value(form, "username") && u[1] == value(form, "password"));
                // Any captcha that is not blank passes here, whether or not it matches the letters
                // shown; a real captcha is checked against the one it displays.
                if (found == null) error = "Invalid user name or password";
                else if (value(form, "captcha").Trim() == "") error = "Please enter the captcha";
                else
                {
                    string id = Guid.NewGuid().ToString("N");
                    sessions[id] = user = found[2];
                    c.Response.Headers.Add("Set-Cookie", "JSESSIONID=" + id + "; Path=/; Max-Age=28800");
                }
            }
            if (user != null)
                return page("Foreign Trade Portal", "<p>Welcome, " + h(user) + "</p>" +
                    "<a href=\"#\" onclick=\"menuAct('web?requestType=ApplicationRH&actionVal=billRepository&screenId=90000542'); return false;\">Bill Repository</a>" +
                    "<script>function menuAct(url) { location.href = url; }</script>");
            return page("Foreign Trade Portal - Login", "<form method=\"post\" action=\"/CP/index.jsp\"><p style=\"color:red\">" + h(error) + "</p>" +
                "<p>User <input id=\"username\" name=\"username\"></p><p>Password <input id=\"password\" name=\"password\" type=\"password\"></p>" +
                "<p>Captcha <b>7XK2Q</b> <input id=\"txt_Captcha\" name=\"captcha\"></p><button id=\"signIn\" type=\"submit\">Sign In</button></form>");
        }

        string repository(string user)
        {
            string head = string.Concat(captions.Select(t => "<th>" + t + "</th>"));
            return page("Bill Repository", "<p>" + h(user) + "</p>" +
                "<select id=\"txt_selectBill\"><option value=\"\">Select</option><option>Bank Realisations (e-BRC)</option></select> <b id=\"billType\"></b>" +
                "<p>BRC No <input id=\"billOfEntryNumebr\"> From <input id=\"fromDateOfSelectedBil\"> To <input id=\"toDateOfSelectedBil\"> " +
                "<button id=\"repSearchBtn\" onclick=\"search()\">Search</button></p>" +
                "<table id=\"eBRCTable\" border=\"1\"><thead><tr>" + head + "</tr></thead><tbody></tbody></table>" +
                "<span id=\"eBRCTable_info\"></span> <a href=\"#\" id=\"eBRCTable_next\" onclick=\"show(start + 10); return false;\">Next</a>" +
                "<div id=\"showBankRealisationDetail\" style=\"display:none\"></div>" + @"<script>
var ajax = { request: function (url, data, targetId, callback) {
    fetch(url, { method: 'POST', body: new URLSearchParams(data) }).then(function (r) { return r.text(); }).then(function (t) {
        document.getElementById(targetId).innerHTML = t;
        if (callback) callback(t);
    });
} };
function $(selector) { var el = document.querySelector(selector); return { show: function () { el.style.display = ''; } }; }
var billRepositoryModule = { billTypeLabel: function (name) { document.getElementById('billType').textContent = name; } };
var found = [], start = 0;
function v(id) { return document.getElementById(id).value; }
function search() {
    document.querySelector('#eBRCTable tbody').innerHTML = '';
    var q = { number: v('billOfEntryNumebr'), from: v('fromDateOfSelectedBil'), to: v('toDateOfSelectedBil') };
    fetch('web?requestType=ApplicationRH&actionVal=searchBRC', { method: 'POST', body: new URLSearchParams(q) }).then(function (r) { return r.text(); }).then(function (t) {
        found = t.split('\n').filter(function (l) { return l != ''; }).map(function (l) { return l.split(','); });
        show(0);
    });
}
function show(s) {
    if (s > 0 && s >= found.length) return;
    start = s;
    var body = document.querySelector('#eBRCTable tbody'), rows = found.slice(s, s + 10);
    body.innerHTML = rows.length ? '' : '<tr><td colspan=""7"">No data available in table</td></tr>';
    rows.forEach(function (r) {
        var tr = body.insertRow();
        r.forEach(function (x, i) {
            var td = tr.insertCell();
            if (i > 0) { td.textContent = x; return; }
            var a = document.createElement('a');
            a.href = '#'; a.textContent = x;
            a.onclick = function () { ajax.request('web?requestType=ApplicationRH&actionVal=getBankRealisationData&screenId=90000542', { brcNumber: x }, 'showBankRealisationDetail', function () { $('#showBankRealisationDetail').show(); }); return false; };
            td.appendChild(a);
        });
    });
    document.getElementById('eBRCTable_info').textContent = 'Showing ' + (rows.length ? s + 1 : 0) + ' to ' + (s + rows.length) + ' of ' + found.length + ' entries';
}
</script>");
        }

        static DateTime date(string s)
        {
            DateTime d;
            DateTime.TryParseExact(s.Trim(), new[] { "dd/MM/yyyy", "dd/MM/yy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out d);
            return d;
        }

        // The certificates whose BRC date lies in the range (and whose number is the one asked
        // for, when one is), in file order.
        IEnumerable<string[]> search(Dictionary<string, string> form)
        {
            DateTime from = date(value(form, "from")), to = date(value(form, "to"));
            string number = value(form, "number").Trim();
            return certificates.Where(r => date(r[1]) >= from && date(r[1]) <= to && (number == "" || r[0] == number));
        }

        string detail(string number)
        {
            string[] r = certificates.FirstOrDefault(x => x[0] == number);
            if (r == null) return "<p>No certificate " + h(number) + "</p>";
            StringBuilder sb = new StringBuilder("<form id=\"eBrcForm\"><table>");
            for (int i = 0; i < fields.Length; i++)
                sb.Append("<tr><td>" + captions[i] + "</td><td><input id=\"" + fields[i] + "\"" + (i == 0 ? " name=\"brcNumber\"" : "") + " value=\"" + h(r[i]) + "\" readonly></td></tr>");
            return sb + "</table><button type=\"button\" id=\"printBtn\" onclick=\"window.open('web?requestType=ApplicationRH&amp;actionVal=printBRC&amp;brcNumber=" + Uri.EscapeDataString(r[0]) + "')\">Print</button></form>";
        }

        string print(string number)
        {
            string[] r = certificates.FirstOrDefault(x => x[0] == number);
            if (r == null) return page("e-BRC", "<p>No certificate " + h(number) + "</p>");
            return page("e-BRC " + r[0], "<div style=\"width:420px;margin:auto\"><h2>Bank Realisation Certificate</h2><table border=\"1\">" +
                string.Concat(captions.Select((t, i) => "<tr><th>" + t + "</th><td>" + h(r[i]) + "</td></tr>")) + "</table></div>");
        }
    }
}
