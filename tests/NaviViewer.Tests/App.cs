using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NaviViewer.Tests
{
    /// <summary>
    /// One real main window for the whole run, created and pumped on its own STA thread; the
    /// tests reach it through Invoke. It is never closed, because its FormClosed kills the process.
    /// </summary>
    public static class App
    {
        static frmTerminal form;

        public static frmTerminal Form
        {
            get
            {
                if (form == null)
                {
                    var ready = new ManualResetEvent(false);
                    var ui = new Thread(() =>
                    {
                        form = new frmTerminal();
                        form.Show();
                        ready.Set();
                        Application.Run(form);
                    });
                    ui.SetApartmentState(ApartmentState.STA);
                    ui.IsBackground = true;
                    ui.Start();
                    ready.WaitOne();
                }
                return form;
            }
        }

        public static void Ui(Action action) { Form.Invoke(action); }

        public static T Ui<T>(Func<T> func) { return (T)Form.Invoke(func); }

        public static T Find<T>(string name) where T : Control
        {
            return Ui(() => (T)Form.Controls.Find(name, true).First());
        }

        /// <summary>A menu item by Name, at any depth (Mono's Items.Find does not look into drop-downs).</summary>
        public static ToolStripMenuItem Menu(string name)
        {
            return Ui(() => MenuItems(Form.Controls.OfType<MenuStrip>().First().Items).First(i => i.Name == name));
        }

        static System.Collections.Generic.IEnumerable<ToolStripMenuItem> MenuItems(ToolStripItemCollection items)
        {
            foreach (var item in items.OfType<ToolStripMenuItem>())
                foreach (var i in new[] { item }.Concat(MenuItems(item.DropDownItems)))
                    yield return i;
        }

        public static string Text(string name) { return Ui(() => Form.Controls.Find(name, true).First().Text); }

        public static void Click(string name) { var b = Find<Button>(name); Ui(() => b.PerformClick()); }

        /// <summary>Polls the condition on the form's thread until it holds or the time runs out.</summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds = 15000)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                if (Ui(condition)) return true;
                Thread.Sleep(100);
            }
            return false;
        }

        /// <summary>A form opened by the code under test, on any thread, found by its type or caption.</summary>
        public static Form OpenForm(Func<Form, bool> match, int milliseconds = 15000)
        {
            Form found = null;
            WaitFor(() => (found = Application.OpenForms.Cast<Form>().FirstOrDefault(match)) != null, milliseconds);
            return found;
        }

        /// <summary>Closes a form on its own thread (a message box shown by the receive thread has its own loop).</summary>
        public static void CloseForm(Form f) { f.Invoke(new Action(f.Close)); }

        /// <summary>
        /// The text of a message box the code under test shows (Mono's MessageBoxForm keeps it in
        /// msgbox_text), after closing the box; null when none shows, or none with that caption.
        /// </summary>
        public static string TakeMessage(string caption = null, int milliseconds = 5000)
        {
            var box = OpenForm(f => f.GetType().Name == "MessageBoxForm" && (caption == null || f.Text == caption), milliseconds);
            if (box == null) return null;
            var text = (string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(box);
            CloseForm(box);
            WaitFor(() => !Application.OpenForms.Cast<Form>().Contains(box), 5000);
            return text;
        }

        /// <summary>The stand-in's link; tests/run starts one there (model 8).</summary>
        public static readonly string Port = Environment.GetEnvironmentVariable("NAVI_PORT") ?? "/dev/ttyUSB0";

        /// <summary>Opens a port through btnOpenPort in General mode, closing the one open first.</summary>
        public static void OpenPort(string port = null)
        {
            if (Ui(() => Form.comport.IsOpen)) Click("btnOpenPort");
            // DoReceive looks at receiving every 16 ms; opening again before the old thread has
            // seen it stopped would leave it reading next to the new one.
            Thread.Sleep(200);
            Ui(() =>
            {
                Form.Controls.Find("cmbDetect", true)[0].Text = "General";
                Form.Controls.Find("cmbPortName", true)[0].Text = port ?? Port;
                Form.Controls.Find("cmbBaudRate", true)[0].Text = "9600";
            });
            Click("btnOpenPort");
            Assert.True(Ui(() => Form.comport.IsOpen));
        }

        /// <summary>Starts a stand-in of another model on a link of its own; dispose stops it.</summary>
        public static Process StartReceiver(string link, params string[] options)
        {
            return StartOnLink(link, Path.Combine(Root, "stubs", "gps_receiver.py") + " --link " + link + " " + string.Join(" ", options));
        }

        /// <summary>Runs python3 with these arguments and waits until the port link it makes is there.</summary>
        public static Process StartOnLink(string link, string arguments)
        {
            File.Delete(link); // a link left by a stand-in that was killed
            var p = Process.Start(new ProcessStartInfo("python3", arguments) { UseShellExecute = false });
            var watch = Stopwatch.StartNew();
            while (!File.Exists(link) && watch.ElapsedMilliseconds < 10000) Thread.Sleep(100);
            return p;
        }

        public static string Root
        {
            get
            {
                var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (!Directory.Exists(Path.Combine(dir.FullName, "stubs"))) dir = dir.Parent;
                return dir.FullName;
            }
        }
    }
}
