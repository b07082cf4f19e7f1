/*
 * Tests the form's receiver features through its controls: opening ports, baud detection, resets,
 * power modes, AGC, log-port commands, restoring default sentences and typed commands. The checks
 * read labels, the console list and message boxes. Receiver processes answer on pseudo-terminal
 * links. Most tests use the one at App.Port; tests that need another model, option or state start
 * their own with App.StartReceiver or App.StartOnLink and end it with Stop in a finally block.
 * Because all tests share App.Form, several tests first blank the label they wait on, so that only
 * a fresh update can pass the wait, and tests that change combos or the AGC timer restore them.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace NaviViewer.Tests
{
    /// <summary>
    /// The receiver jobs of frmTerminal, driven through its buttons against the stand-in
    /// (stubs/gps_receiver.py): the model-8 one at App.Port, and stand-ins of their own on
    /// /dev/ttyUSB21 … /dev/ttyUSB24 where a test needs another model, option or state.
    /// </summary>
    public class ReceiverTests
    {
        /// <summary>
        /// Each extra receiver gets its own link, so it never clashes with the one at App.Port.
        /// </summary>
        const string Model6Link = "/dev/ttyUSB21", AgcLink = "/dev/ttyUSB22", RevertLink = "/dev/ttyUSB23", SilentLink = "/dev/ttyUSB24";

        static T Field<T>(object o, string name)
        {
            // Reads a non-public instance field. A misspelt name makes GetField return null, and
            // the call then throws NullReferenceException.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        static void Raise(Control c, string method, EventArgs e)
        {
            // Finds the protected handler, such as OnDoubleClick, by the runtime type of the event
            // args and invokes it on the UI thread, as though the control had raised the event.
            App.Ui(() => c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e }));
        }

        /// <summary>
        /// Copies the items into an array on the UI thread, so callers' LINQ queries never walk the
        /// live collection while the form adds to it.
        /// </summary>
        static string[] Console() { return App.Ui(() => App.Find<ListBox>("listBox1").Items.Cast<string>().ToArray()); }

        static void ClearConsole() { var l = App.Find<ListBox>("listBox1"); App.Ui(() => l.Items.Clear()); }

        /// <summary>
        /// Controls.Find searches child controls recursively, and the first match is used.
        /// </summary>
        static void SetText(string name, string text) { App.Ui(() => App.Form.Controls.Find(name, true)[0].Text = text); }

        /// <summary>Closes the port through btnOpenPort, if it is open, and lets the receive threads end.</summary>
        static void ClosePort()
        {
            if (App.Ui(() => App.Form.comport.IsOpen)) App.Click("btnOpenPort");
            Thread.Sleep(200);
        }

        [DllImport("libc", SetLastError = true)]
        static extern int kill(int pid, int signal);

        /// <summary>Closes the port and stops the stand-in with SIGTERM, so that it removes its link.</summary>
        static void Stop(Process p)
        {
            ClosePort();
            // Signal 15 lets the process exit by itself. If it is still running after five
            // seconds, it is killed outright.
            kill(p.Id, 15);
            if (!p.WaitForExit(5000)) p.Kill();
        }

        [Fact]
        public void OpenPortGeneralShowsTheEpochs()
        {
            // Blanking the latitude and the console means the waits below can pass only on data
            // read after this open.
            SetText("lblLatitude", "");
            ClearConsole();

            App.OpenPort();

            Assert.Equal(App.Port, App.Ui(() => App.Form.comport.PortName));
            Assert.Equal("Open", App.Ui(() => Field<ToolStripStatusLabel>(App.Form, "toolStripStatusLabel1").Text));
            Assert.Equal("&Close Port", App.Text("btnOpenPort"));
            // Both an RMC and a GGA from the GN talker must reach the console.
            Assert.True(App.WaitFor(() => Console().Any(s => s.StartsWith("$GNRMC,")) && Console().Any(s => s.StartsWith("$GNGGA,"))));
            Assert.True(App.WaitFor(() => App.Text("lblLatitude") == "LAT:N 25.03300°"), "lblLatitude: " + App.Text("lblLatitude"));
            Assert.Equal("LON:E 121.56540°", App.Text("lblLongitude"));
        }

        [Fact]
        public void ClosingAndReopeningAtOnceEndsTheOldReceiveThread()
        {
            // A port that sends nothing: the reopen clears the lists that a parse on the old
            // thread would fill, and two threads in one Dictionary break it for later tests.
            var silent = App.StartOnLink(SilentLink, "-c \"import os, pty, time; m, s = pty.openpty(); os.symlink(os.ttyname(s), '" + SilentLink + "'); time.sleep(60)\"");
            try
            {
                App.OpenPort(SilentLink);
                // The first open's receive thread is taken from the private field before the
                // reopen replaces it.
                var old = App.Ui(() => Field<Thread>(App.Form, "receiveThread"));
                // Both clicks run in one UI call, so no other message is handled between the close
                // and the reopen.
                App.Ui(() => { var b = App.Find<Button>("btnOpenPort"); b.PerformClick(); b.PerformClick(); });
                Assert.True(App.Ui(() => App.Form.comport.IsOpen));
                // Join returns false if the old thread is still running after two seconds.
                Assert.True(old.Join(2000), "the old receive thread still reads beside the new one");
            }
            finally
            {
                Stop(silent);
                // The one-liner never removes its symlink, so it is deleted here.
                File.Delete(SilentLink);
            }
        }

        [Fact]
        public void APlugEventAfterACloseByHandOpensNothing()
        {
            App.OpenPort();
            ClosePort();
            // WM_DEVICECHANGE, DBT_DEVICEARRIVAL, with a port broadcast (type 3) naming the port.
            var name = System.Text.Encoding.Unicode.GetBytes(App.Port + "\0");
            IntPtr header = Marshal.AllocHGlobal(12 + name.Length);
            try
            {
                // The int32 fields at offsets 0, 4 and 8 hold the total size, device type 3 and a
                // zero; the name follows at offset 12.
                Marshal.WriteInt32(header, 12 + name.Length);
                Marshal.WriteInt32(header, 4, 3);
                Marshal.WriteInt32(header, 8, 0);
                Marshal.Copy(name, 0, header + 12, name.Length);
                var m = Message.Create(IntPtr.Zero, 537, new IntPtr(0x8000), header);
                // WndProc is protected, so it is invoked by reflection on the UI thread, with a
                // message that has no window handle.
                App.Ui(() => typeof(frmTerminal).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(App.Form, new object[] { m }));
            }
            finally
            {
                // The block is freed once the synchronous call returns, whether or not it threw.
                Marshal.FreeHGlobal(header);
            }
            // A port closed by hand must stay closed after the arrival notice.
            Assert.False(App.Ui(() => App.Form.comport.IsOpen));
        }

        [Fact]
        public void BrDetectFindsTheReceiverAtTheFirstRate()
        {
            ClosePort();
            // The stand-in sends an epoch a second and the link keeps it while the port is
            // closed, so the first one-second probe has a whole epoch to read.
            Thread.Sleep(1200);
            try
            {
                App.Ui(() =>
                {
                    App.Form.Controls.Find("cmbDetect", true)[0].Text = "BR Detect";
                    App.Form.Controls.Find("cmbPortName", true)[0].Text = App.Port;
                    App.Form.Controls.Find("cmbBaudRate", true)[0].Text = "115200";
                });
                // The click probes rates from the selected 115200 until the receiver answers.
                App.Click("btnOpenPort");

                Assert.True(App.Ui(() => App.Form.comport.IsOpen));
                Assert.Equal(App.Port, App.Ui(() => App.Form.comport.PortName));
                // The port ends at 4800, and that rate is written back into the baud combo.
                Assert.Equal(4800, App.Ui(() => App.Form.comport.BaudRate));
                Assert.Equal("4800", App.Text("cmbBaudRate"));
                Assert.Equal("Open", App.Ui(() => Field<ToolStripStatusLabel>(App.Form, "toolStripStatusLabel1").Text));
                // Clearing after the open shows that data keeps arriving at the detected rate.
                ClearConsole();
                Assert.True(App.WaitFor(() => Console().Any(s => s.StartsWith("$GNRMC,"))));
            }
            finally
            {
                // The combos are reset even when an assertion fails, because later tests open
                // ports on the same form.
                SetText("cmbDetect", "General");
                SetText("cmbBaudRate", "9600");
            }
        }

        [Fact]
        public void HotStartCountsTheSecondsTo2DAnd3D()
        {
            App.OpenPort();
            // Timing starts only from a 3D fix, which may take up to 20 seconds after opening.
            Assert.True(App.WaitFor(() => App.Text("lblFixed") == "3D", 20000));
            ClearConsole();

            App.Click("btnHotStart");

            // The click sets Non Fix at once, before any reply arrives.
            Assert.Equal("Non Fix", App.Text("lblFixed"));
            Assert.True(App.WaitFor(() => Console().Any(s => s.Contains("Resetting (hot start)")), 5000));
            Assert.True(App.WaitFor(() => App.Text("lblFixed") == "3D", 10000));
            Thread.Sleep(2500);             // the count goes on one more tick, then stops
            // A label that does not match leaves the group empty, and int.Parse then fails the
            // test with FormatException.
            int t2 = int.Parse(Regex.Match(App.Text("lbl2D"), @"^2D:(\d+) sec$").Groups[1].Value);
            int t3 = int.Parse(Regex.Match(App.Text("lbl3D"), @"^3D:(\d+) sec$").Groups[1].Value);
            // The stand-in's hot start reaches 2D after 1 s and 3D after 2 s (warm: 3 and 5 s);
            // epochs and timer ticks both come once a second, so the two may share a tick.
            Assert.InRange(t2, 1, 2);
            // 3D cannot come before 2D, so t3 is at least t2.
            Assert.InRange(t3, t2, 4);
        }

        [Fact]
        public void AnM8PollReplyShowsCont0AndLocksEcoMax()
        {
            // With the text blanked, the wait passes only when the reply to this open's poll sets
            // it.
            SetText("btnEcoMode", "");

            App.OpenPort();

            Assert.True(App.WaitFor(() => App.Text("btnEcoMode") == "Cont0 Mode", 5000));
            App.Click("btnEcoMode");
            // The pause gives the form time to change the text if it were going to; with an M8 it
            // must stay at Cont0 Mode.
            Thread.Sleep(1000);
            Assert.Equal("Cont0 Mode", App.Text("btnEcoMode"));
        }

        [Fact]
        public void EcoMaxSwitchesTheModel6PowerMode()
        {
            var rx = App.StartReceiver(Model6Link, "--model", "6");
            try
            {
                SetText("btnEcoMode", "");
                App.OpenPort(Model6Link);
                // The model-6 receiver starts in Max mode. The loop switches it to Eco and then
                // back to Max.
                Assert.True(App.WaitFor(() => App.Text("btnEcoMode") == "Max Mode", 5000));

                foreach (var mode in new[] { "Eco Mode", "Max Mode" })
                {
                    App.Click("btnEcoMode");
                    // The text changes on the click itself, before any reply.
                    Assert.Equal(mode, App.Text("btnEcoMode"));
                    Thread.Sleep(1000);     // the ACK-ACK has come
                    // Blanking the text and reopening makes the text come from the receiver's
                    // reply again, not from the click.
                    SetText("btnEcoMode", "");
                    App.OpenPort(Model6Link); // polls CFG-RXM: the stand-in now reports this mode
                    Assert.True(App.WaitFor(() => App.Text("btnEcoMode") == mode, 5000), "after " + mode + ": " + App.Text("btnEcoMode"));
                }
            }
            finally
            {
                Stop(rx);
            }
        }

        [Fact]
        public void AgcShowsTheAgcCountAsAPercentage()
        {
            var rx = App.StartReceiver(AgcLink, "--agc", "1234");
            var poll = App.Ui(() => Field<System.Windows.Forms.Timer>(App.Form, "tmAGC"));
            try
            {
                // With the timer off, only the btnAGC reply can fill the label the first time.
                App.Ui(() => poll.Enabled = false);
                SetText("lblAGCP", "AGCP:");
                App.OpenPort(AgcLink);
                App.Click("btnAGC");
                // 1234 / 8191 = 15.07 %
                Assert.True(App.WaitFor(() => App.Text("lblAGCP") == "AGCP:15.07%", 5000), "btnAGC: " + App.Text("lblAGCP"));

                // The label is reset and the timer turned back on, so the second wait can pass
                // only through the timer's own poll.
                SetText("lblAGCP", "AGCP:");
                App.Ui(() => poll.Enabled = true);
                Assert.True(App.WaitFor(() => App.Text("lblAGCP") == "AGCP:15.07%", 5000), "tmAGC: " + App.Text("lblAGCP"));
            }
            finally
            {
                // The timer is re-enabled even on failure, because the form is shared.
                App.Ui(() => poll.Enabled = true);
                Stop(rx);
            }
        }

        [Fact]
        public void LogPortAndDumpLogRepliesShowInABoxAndTheConsole()
        {
            App.OpenPort();
            // Each case is a button, the text for cmbLogPortBaudRate and the reply prefix expected
            // both in the message and in the console. A rate of 12345 is answered with ERROR.
            var cases = new[]
            {
                Tuple.Create("btnLogPortBaudrate", "115200", "$OK,LOGPORT,115200*"),
                Tuple.Create("btnLogPortBaudrate", "12345", "$ERROR,LOGPORT,12345*"),
                Tuple.Create("btnDump", "115200", "$OK,DUMPLOG*"),
            };
            foreach (var c in cases)
            {
                ClearConsole();
                SetText("cmbLogPortBaudRate", c.Item2);
                App.Click(c.Item1);
                var message = App.TakeMessage("Message");
                // The null check keeps a missing message from throwing in StartsWith, and the
                // failure text names the case.
                Assert.True(message != null && message.StartsWith(c.Item3), c.Item1 + " " + c.Item2 + ": " + message);
                Assert.True(App.WaitFor(() => Console().Any(s => s.StartsWith(c.Item3)), 5000));
            }
        }

        [Fact]
        public void RevertBringsBackTheDefaultSentences()
        {
            var rx = App.StartReceiver(RevertLink);
            try
            {
                App.OpenPort(RevertLink);
                // CFG-MSG F0 03 (GSV) rate 0
                var gsvOff = new byte[] { 0xB5, 0x62, 0x06, 0x01, 0x03, 0x00, 0xF0, 0x03, 0x00, 0xFD, 0x15 };
                // The UBX bytes are written straight to the open port from the test thread,
                // without going through the form.
                App.Form.comport.Write(gsvOff, 0, gsvOff.Length);
                Thread.Sleep(1200);
                ClearConsole();
                // The pause before clearing drops earlier lines. Two RMCs after the clear cover at
                // least one whole epoch sent after the change, and that epoch must contain no GSV.
                Assert.True(App.WaitFor(() => Console().Count(s => s.StartsWith("$GNRMC,")) >= 2, 5000));
                Assert.DoesNotContain(Console(), s => s.Contains("GSV,"));

                App.Click("btnRevert");

                // After Revert, GSV comes back under the GP talker.
                Assert.True(App.WaitFor(() => Console().Any(s => s.StartsWith("$GPGSV,")), 5000));
            }
            finally
            {
                Stop(rx);
            }
        }

        [Fact]
        public void ACommandTypedInTheConsoleIsSentWithItsChecksum()
        {
            App.OpenPort();
            var console = App.Find<ListBox>("listBox1");
            var box = App.Find<RichTextBox>("richTextBox1");

            // Double-clicking the console shows the edit box.
            Raise(console, "OnDoubleClick", EventArgs.Empty);
            Assert.True(App.Ui(() => box.Visible));
            Raise(box, "OnDoubleClick", EventArgs.Empty);
            // Only the body is typed, without a star or checksum, and Enter sends it.
            App.Ui(() => box.Text = "$PUBX,00");
            Raise(box, "OnKeyPress", new KeyPressEventArgs('\r'));

            // Enter hides the box again, and the reply then arrives as a message.
            Assert.False(App.Ui(() => box.Visible));
            var message = App.TakeMessage("Message");
            Assert.True(message != null && message.StartsWith("$OK,PUBX*"), message);
        }
    }
}
