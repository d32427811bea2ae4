// Stand-in for the Microsoft.Web.WebView2 package (the Windows WebView2 control and its core),
// which needs the Windows WebView2 runtime. Each view is handed on to a page of Debian's Chromium,
// driven over the Chrome DevTools protocol; only the members that the forms use are here.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Microsoft.Web.WebView2.Core
{
    public enum CoreWebView2CapturePreviewImageFormat { Png, Jpeg }

    public class CoreWebView2NavigationCompletedEventArgs : EventArgs { }

    public class CoreWebView2NewWindowRequestedEventArgs : EventArgs
    {
        CoreWebView2 newWindow;
        public string Uri { get; internal set; }

        // As WebView2: the new window goes only into a view that has not navigated yet.
        public CoreWebView2 NewWindow
        {
            get { return newWindow; }
            set
            {
                if (value != null && value.navigated) throw new InvalidOperationException("The view has navigated already");
                newWindow = value;
            }
        }
        public bool Handled { get; set; }
    }

    /// <summary>One Chromium page, attached through the browser's DevTools connection.</summary>
    public class CoreWebView2
    {
        // Page scripts reach the program through this binding: window.open hands its URL on, so
        // that the program can choose the view that shows the new window.
        const string openScript = "window.open = function (url) { wv2open(new URL(url, location.href).href); return null; };";
        internal Browser browser;
        internal WinForms.WebView2 view;
        internal string targetId, session;
        // The height of the browser's own bar above the page in its window.
        internal int barHeight;
        internal bool navigated;

        public event EventHandler<CoreWebView2NewWindowRequestedEventArgs> NewWindowRequested;

        internal static async Task<CoreWebView2> create(Browser browser, WinForms.WebView2 view)
        {
            CoreWebView2 core = new CoreWebView2 { browser = browser, view = view };
            JToken t = await browser.send("Target.createTarget", new { url = "about:blank", newWindow = true });
            core.targetId = (string)t["targetId"];
            core.session = (string)(await browser.send("Target.attachToTarget", new { core.targetId, flatten = true }))["sessionId"];
            browser.views[core.session] = core;
            await core.send("Page.enable");
            await core.send("Runtime.enable");
            await core.send("Runtime.addBinding", new { name = "wv2open" });
            await core.send("Page.addScriptToEvaluateOnNewDocument", new { source = openScript });
            JToken bar = await core.send("Runtime.evaluate", new { expression = "window.outerHeight - window.innerHeight" });
            core.barHeight = (int?)bar["result"]?["value"] ?? 0;
            return core;
        }

        internal Task<JToken> send(string method, object args = null)
        {
            return browser.send(method, args, session);
        }

        public void Navigate(string url)
        {
            navigate(url);
        }

        internal Task navigate(string url)
        {
            navigated = true;
            foreach (string map in (ConfigurationManager.AppSettings["WebView2.UrlMap"] ?? "").Split(';'))
            {
                string[] fromTo = map.Split(new[] { '=' }, 2);
                if (fromTo.Length == 2 && url.StartsWith(fromTo[0], StringComparison.OrdinalIgnoreCase))
                    url = fromTo[1] + url.Substring(fromTo[0].Length);
            }
            return send("Page.navigate", new { url });
        }

        // Called on the connection's thread; the view's events are raised on its UI thread.
        internal void onEvent(string method, JToken args)
        {
            if (method == "Page.loadEventFired")
                view.post(view.navigationCompleted);
            else if (method == "Runtime.bindingCalled" && (string)args["name"] == "wv2open")
                view.post(async () =>
                {
                    var e = new CoreWebView2NewWindowRequestedEventArgs { Uri = (string)args["payload"] };
                    NewWindowRequested?.Invoke(this, e);
                    if (e.NewWindow != null)
                        await e.NewWindow.navigate(e.Uri);
                    else if (!e.Handled)
                    {
                        // A window of its own, shown over the view (new windows start off the screen).
                        JToken t = await browser.send("Target.createTarget", new { url = e.Uri, newWindow = true });
                        int window = (int)(await browser.send("Browser.getWindowForTarget", new { targetId = (string)t["targetId"] }))["windowId"];
                        Point at = view.PointToScreen(Point.Empty);
                        await browser.send("Browser.setWindowBounds", new { windowId = window, bounds = new { left = at.X, top = at.Y } });
                    }
                });
        }

        /// <summary>Writes a picture of the page as it shows in the view.</summary>
        public async Task CapturePreviewAsync(CoreWebView2CapturePreviewImageFormat format, Stream stream)
        {
            JToken r = await send("Page.captureScreenshot", new { format = format.ToString().ToLower() });
            byte[] data = Convert.FromBase64String((string)r["data"]);
            long start = stream.Position;
            stream.Write(data, 0, data.Length);
            // Left where the picture starts, so that it can be read from the stream at once.
            stream.Position = start;
        }

        public async Task<bool> PrintToPdfAsync(string path, object settings = null)
        {
            JToken r = await send("Page.printToPDF");
            if (r["data"] == null) return false;
            File.WriteAllBytes(path, Convert.FromBase64String((string)r["data"]));
            return true;
        }
    }

    /// <summary>
    /// A Chromium process for one user data folder (views that share a folder share its
    /// cookies), and its DevTools connection.
    /// </summary>
    internal class Browser
    {
        static readonly Dictionary<string, Task<Browser>> browsers = new Dictionary<string, Task<Browser>>();
        static readonly Dictionary<string, Process> processes = new Dictionary<string, Process>();
        internal readonly ConcurrentDictionary<string, CoreWebView2> views = new ConcurrentDictionary<string, CoreWebView2>();
        readonly ConcurrentDictionary<int, TaskCompletionSource<JObject>> pending = new ConcurrentDictionary<int, TaskCompletionSource<JObject>>();
        readonly SemaphoreSlim sending = new SemaphoreSlim(1);
        ClientWebSocket ws = new ClientWebSocket();
        string folder;
        int lastId;

        internal static Task<Browser> get(string folder)
        {
            lock (browsers)
            {
                if (!browsers.ContainsKey(folder))
                    browsers[folder] = Task.Run(() => start(folder));
                return browsers[folder];
            }
        }

        static async Task<Browser> start(string folder)
        {
            // A browser of this folder that is closing must be gone before the next one starts.
            Process old;
            lock (browsers) processes.TryGetValue(folder, out old);
            old?.WaitForExit(10000);
            // As WebView2, the browser offers to save no passwords.
            string prefs = Path.Combine(folder, "Default", "Preferences");
            if (!File.Exists(prefs))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(prefs));
                File.WriteAllText(prefs, "{\"credentials_enable_service\": false}");
            }
            string portFile = Path.Combine(folder, "DevToolsActivePort");
            // A browser that an earlier run of the program left on this folder is taken over.
            try { return await connect(folder, File.ReadAllLines(portFile)); }
            catch (Exception) { File.Delete(portFile); }
            Process p = Process.Start(new ProcessStartInfo(ConfigurationManager.AppSettings["WebView2.Browser"] ?? "chromium",
                "--remote-debugging-port=0 --user-data-dir=\"" + folder + "\" --no-sandbox --no-first-run --no-default-browser-check" +
                " --disable-background-networking --disable-component-update --disable-sync --password-store=basic" +
                " --disable-background-timer-throttling --disable-renderer-backgrounding --disable-backgrounding-occluded-windows --log-level=3 --force-device-scale-factor=1 --window-position=10000,0 about:blank")
            { UseShellExecute = false });
            lock (browsers) processes[folder] = p;
            AppDomain.CurrentDomain.ProcessExit += delegate { try { p.Kill(); } catch (Exception) { } };
            string[] port = new string[0];
            while (port.Length < 2)
            {
                await Task.Delay(100);
                if (p.HasExited) throw new InvalidOperationException("The browser ended at its start");
                try { port = File.ReadAllLines(portFile); } catch (IOException) { }
            }
            return await connect(folder, port);
        }

        static async Task<Browser> connect(string folder, string[] port)
        {
            Browser b = new Browser { folder = folder };
            await b.ws.ConnectAsync(new Uri("ws://127.0.0.1:" + port[0] + port[1]), CancellationToken.None);
            b.receive();
            return b;
        }

        /// <summary>Sends one command and gives its result; an error answer gives an empty one.</summary>
        internal async Task<JToken> send(string method, object args = null, string session = null)
        {
            int id = Interlocked.Increment(ref lastId);
            var answer = new TaskCompletionSource<JObject>(TaskCreationOptions.RunContinuationsAsynchronously);
            pending[id] = answer;
            JObject msg = new JObject { ["id"] = id, ["method"] = method, ["params"] = JObject.FromObject(args ?? new object()) };
            if (session != null) msg["sessionId"] = session;
            byte[] data = Encoding.UTF8.GetBytes(msg.ToString(Formatting.None));
            await sending.WaitAsync().ConfigureAwait(false);
            try { await ws.SendAsync(new ArraySegment<byte>(data), WebSocketMessageType.Text, true, CancellationToken.None).ConfigureAwait(false); }
            finally { sending.Release(); }
            JObject r = await answer.Task.ConfigureAwait(false);
            return r["result"] ?? new JObject();
        }

        /// <summary>Closes a view's page; the browser ends with its last view.</summary>
        internal void release(CoreWebView2 core)
        {
            views.TryRemove(core.session, out core);
            if (!views.IsEmpty)
            {
                send("Target.closeTarget", new { core.targetId });
                return;
            }
            lock (browsers) browsers.Remove(folder);
            send("Browser.close");
        }

        async void receive()
        {
            byte[] buffer = new byte[1 << 16];
            while (ws.State == WebSocketState.Open)
            {
                MemoryStream ms = new MemoryStream();
                WebSocketReceiveResult r;
                try
                {
                    do
                    {
                        r = await ws.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None).ConfigureAwait(false);
                        ms.Write(buffer, 0, r.Count);
                    } while (!r.EndOfMessage);
                }
                catch (WebSocketException) { return; }
                JObject m = JObject.Parse(Encoding.UTF8.GetString(ms.ToArray()));
                TaskCompletionSource<JObject> answer;
                CoreWebView2 view;
                if (m["id"] != null && pending.TryRemove((int)m["id"], out answer))
                    answer.SetResult(m);
                else if (m["sessionId"] != null && views.TryGetValue((string)m["sessionId"], out view))
                    view.onEvent((string)m["method"], m["params"]);
            }
        }
    }
}

namespace Microsoft.Web.WebView2.WinForms
{
    using Microsoft.Web.WebView2.Core;

    public class CoreWebView2CreationProperties
    {
        public string UserDataFolder { get; set; }
    }

    /// <summary>
    /// The view: a control whose page shows in a Chromium window laid over it, sized to it and
    /// hidden with it.
    /// </summary>
    public class WebView2 : Control, ISupportInitialize
    {
        readonly SynchronizationContext ui;
        Task starting;
        Uri source;
        double zoom = 1;

        public WebView2()
        {
            ui = SynchronizationContext.Current;
        }

        public CoreWebView2CreationProperties CreationProperties { get; set; }
        public bool AllowExternalDrop { get; set; }
        public Color DefaultBackgroundColor { get; set; }
        public CoreWebView2 CoreWebView2 { get; private set; }
        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;

        public Uri Source
        {
            get { return source; }
            set { source = value; go(); }
        }

        public double ZoomFactor
        {
            get { return zoom; }
            set { zoom = value; place(); }
        }

        async void go()
        {
            await EnsureCoreWebView2Async();
            await CoreWebView2.navigate(source.AbsoluteUri);
        }

        public Task EnsureCoreWebView2Async(object environment = null)
        {
            return starting ?? (starting = start());
        }

        async Task start()
        {
            string folder = Path.GetFullPath(CreationProperties?.UserDataFolder ?? Application.ExecutablePath + ".WebView2");
            Browser b = await Browser.get(folder);
            CoreWebView2 = await CoreWebView2.create(b, this);
            if (IsDisposed)
                CoreWebView2.browser.release(CoreWebView2);
            else
                place();
        }

        /// <summary>Runs a script in the page and gives its completion value as JSON ("null" for none or an error).</summary>
        public async Task<string> ExecuteScriptAsync(string script)
        {
            await EnsureCoreWebView2Async();
            JToken r = await CoreWebView2.send("Runtime.evaluate", new { expression = script, replMode = true, returnByValue = true });
            JToken value = r["exceptionDetails"] == null ? r["result"]?["value"] : null;
            return value == null ? "null" : value.ToString(Formatting.None);
        }

        internal void post(Action a)
        {
            if (ui == null) a();
            else ui.Post(delegate { a(); }, null);
        }

        internal void navigationCompleted()
        {
            NavigationCompleted?.Invoke(this, new CoreWebView2NavigationCompletedEventArgs());
        }

        // Lays the page's window over the control, or minimises it while the control is hidden,
        // and renders the page at the control's size and zoom.
        async void place()
        {
            CoreWebView2 core = CoreWebView2;
            if (core == null) return;
            bool shown = IsHandleCreated && Visible;
            Rectangle r = shown ? RectangleToScreen(ClientRectangle) : Rectangle.Empty;
            double z = zoom;
            int window = (int)(await core.browser.send("Browser.getWindowForTarget", new { core.targetId }))["windowId"];
            // A window is moved only in its normal state.
            await core.browser.send("Browser.setWindowBounds", new { windowId = window, bounds = new { windowState = "normal" } });
            if (shown)
            {
                await core.browser.send("Browser.setWindowBounds", new { windowId = window, bounds = new { left = r.X, top = r.Y, width = r.Width, height = r.Height } });
                await core.send("Page.bringToFront");
            }
            else
            {
                // Off the screen as well, for a display without a window manager to minimise it.
                await core.browser.send("Browser.setWindowBounds", new { windowId = window, bounds = new { left = 10000, top = 0 } });
                await core.browser.send("Browser.setWindowBounds", new { windowId = window, bounds = new { windowState = "minimized" } });
            }
            // The page fills what the window shows of it: the control's width, its height less the bar.
            if (Width > 0 && Height > core.barHeight)
                await core.send("Emulation.setDeviceMetricsOverride", new { width = (int)(Width / z), height = (int)((Height - core.barHeight) / z), deviceScaleFactor = z, mobile = false });
        }

        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); place(); }
        protected override void OnVisibleChanged(EventArgs e) { base.OnVisibleChanged(e); place(); }
        protected override void OnSizeChanged(EventArgs e) { base.OnSizeChanged(e); place(); }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing && CoreWebView2 != null)
                CoreWebView2.browser.release(CoreWebView2);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
