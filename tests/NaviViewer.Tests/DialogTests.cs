using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace NaviViewer.Tests
{
    /// <summary>
    /// Form2 (NMEA Setting) and Form5 (Power Mode), opened through frmTerminal's menu against a
    /// model-8 stand-in of their own. The menu click runs by BeginInvoke, since ShowDialog holds it.
    /// </summary>
    public class DialogTests
    {
        static readonly string[] Types = { "GGA", "GLL", "GSA", "GSV", "RMC", "VTG", "GRS", "GST", "ZDA", "GNS" };
        // What the stand-in sends by default.
        static readonly string[] Default = { "GGA", "GLL", "GSA", "GSV", "RMC", "VTG" };

        static FieldInfo Field(string name) { return typeof(frmTerminal).GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance); }
        static FieldInfo Flag(string type) { return Field(type.ToLower() + "_flag"); }

        /// <summary>
        /// Runs the body with the port open on a fresh model-8 stand-in at link (with link null: with
        /// the port closed), then closes what the body left open, stops the stand-in and puts back
        /// the port, the combo boxes and the power-mode state as they were.
        /// </summary>
        static void WithReceiver(string link, Action body)
        {
            var f = App.Form;
            var forms = App.Ui(() => Application.OpenForms.Cast<Form>().ToArray());
            var combos = new[] { "cmbDetect", "cmbPortName", "cmbBaudRate" };
            var texts = combos.Select(App.Text).ToArray();
            bool wasOpen = App.Ui(() => f.comport.IsOpen);
            string port = App.Ui(() => f.comport.PortName), eco = App.Text("btnEcoMode");
            object version = Field("ProtocolVersion").GetValue(f), active = Field("EcoMode_Active").GetValue(f);
            Process rx = null;
            try
            {
                if (wasOpen) App.Click("btnOpenPort");
                if (link != null)
                {
                    rx = App.StartReceiver(link, "--model", "8");
                    App.OpenPort(link);
                }
                body();
            }
            finally
            {
                foreach (var d in App.Ui(() => Application.OpenForms.Cast<Form>().Except(forms).ToArray())) App.CloseForm(d);
                if (App.Ui(() => f.comport.IsOpen)) App.Click("btnOpenPort");
                if (rx != null)
                {
                    rx.Kill();
                    rx.WaitForExit(5000);
                    File.Delete(link);
                }
                if (wasOpen) App.OpenPort(port);
                Thread.Sleep(300);      // lets the last posted console lines and replies land
                App.Ui(() =>
                {
                    for (int i = 0; i < combos.Length; i++) f.Controls.Find(combos[i], true)[0].Text = texts[i];
                    if (!wasOpen)
                    {
                        f.Controls.Find("btnEcoMode", true)[0].Text = eco;
                        Field("ProtocolVersion").SetValue(f, version);
                        Field("EcoMode_Active").SetValue(f, active);
                    }
                });
            }
        }

        /// <summary>Clicks the menu item and returns the dialog it shows.</summary>
        static T Open<T>(string menu) where T : Form
        {
            var item = App.Menu(menu);
            App.Form.BeginInvoke(new Action(item.PerformClick));
            var dialog = (T)App.OpenForm(x => x is T);
            Assert.NotNull(dialog);
            return dialog;
        }

        static TC Control<TC>(Form dialog, string name) where TC : Control
        {
            return (TC)dialog.Invoke(new Func<Control>(() => dialog.Controls.Find(name, true).Single()));
        }

        static void Ok(Form dialog)
        {
            var ok = Control<Button>(dialog, "btnOK");
            dialog.Invoke(new Action(ok.PerformClick));
            Assert.True(App.WaitFor(() => !Application.OpenForms.Cast<Form>().Contains(dialog)));
        }

        static int SecondOfDay(string hhmmss) { return int.Parse(hhmmss.Substring(0, 2)) * 3600 + int.Parse(hhmmss.Substring(2, 2)) * 60 + int.Parse(hhmmss.Substring(4, 2)); }

        /// <summary>
        /// The console lines of the first stand-in epoch stamped two or more seconds after now,
        /// from its GGA to its RMC (which holds its GSA, GST, ZDA and GSV lines).
        /// </summary>
        static string[] NextEpoch()
        {
            int now = (int)DateTime.UtcNow.TimeOfDay.TotalSeconds;
            var console = App.Find<ListBox>("listBox1");
            string[] epoch = null;
            Assert.True(App.WaitFor(() =>
            {
                var lines = console.Items.Cast<object>().Select(o => o.ToString()).ToList();
                int rmc = lines.FindIndex(l =>
                {
                    int at = l.IndexOf("$GNRMC,");
                    if (at < 0 || l.Length < at + 13) return false;
                    int d = (SecondOfDay(l.Substring(at + 7, 6)) - now + 86400) % 86400;
                    return d >= 2 && d < 3600;
                });
                if (rmc < 0) return false;
                string stamp = lines[rmc].Substring(lines[rmc].IndexOf("$GNRMC,") + 7, 9);
                int gga = lines.FindLastIndex(rmc, l => l.Contains("$GNGGA," + stamp));
                epoch = lines.Skip(gga).Take(rmc - gga + 1).ToArray();
                return gga >= 0;
            }));
            return epoch;
        }

        [Fact]
        public void NmeaSettingBoxesShowTheTypesSeen()
        {
            var f = App.Form;
            var saved = App.Ui(() => Types.Select(t => (bool)Flag(t).GetValue(f)).ToArray());
            try
            {
                WithReceiver("/dev/ttyUSB51", () =>
                {
                    // The flags are never reset, so earlier sentences would show; start from none.
                    App.Ui(() => { foreach (var t in Types) Flag(t).SetValue(f, false); });
                    Assert.True(App.WaitFor(() => Default.All(t => (bool)Flag(t).GetValue(f))));
                    var dialog = Open<Form2>("tmiNMEASetting");
                    var boxes = (string[])dialog.Invoke(new Func<string[]>(() => Types.Where(t => Control<CheckBox>(dialog, "checkBox" + t).Checked).ToArray()));
                    App.CloseForm(dialog);
                    Assert.Equal(Default, boxes);
                });
            }
            finally
            {
                App.Ui(() => { for (int i = 0; i < Types.Length; i++) if (saved[i]) Flag(Types[i]).SetValue(f, true); });
            }
        }

        [Fact]
        public void NmeaSettingOkSwitchesSentencesOnAndOff()
        {
            // The stand-in is this test's own and stops with it, so GSV need not be turned on again.
            WithReceiver("/dev/ttyUSB52", () =>
            {
                Assert.Contains(NextEpoch(), l => l.Contains("GSV,"));
                var dialog = Open<Form2>("tmiNMEASetting");
                dialog.Invoke(new Action(() =>
                {
                    Control<CheckBox>(dialog, "checkBoxGSV").Checked = false;
                    Control<CheckBox>(dialog, "checkBoxZDA").Checked = true;
                }));
                Ok(dialog);
                var epoch = NextEpoch();
                Assert.DoesNotContain(epoch, l => l.Contains("GSV,"));
                Assert.Contains(epoch, l => l.Contains("$GNZDA,"));
                Assert.Contains(epoch, l => l.Contains("$GNGSA,"));
            });
        }

        [Fact]
        public void PowerSaveOnAnM8ShowsPsMode()
        {
            WithReceiver("/dev/ttyUSB53", () =>
            {
                Assert.True(App.WaitFor(() => App.Text("btnEcoMode") == "Cont0 Mode"));
                var dialog = Open<Form5>("toolStripMenuItem4");
                dialog.Invoke(new Action(() => Control<RadioButton>(dialog, "radioButtonPowerSave").Checked = true));
                Ok(dialog);
                Assert.True(App.WaitFor(() => App.Text("btnEcoMode") == "PS Mode"));
            });
        }

        [Fact]
        public void WithThePortClosedOkOnlyCloses()
        {
            WithReceiver(null, () =>
            {
                Ok(Open<Form2>("tmiNMEASetting"));
                var dialog = Open<Form5>("toolStripMenuItem4");
                dialog.Invoke(new Action(() => Control<RadioButton>(dialog, "radioButtonPowerSave").Checked = true));
                Ok(dialog);
            });
        }
    }
}
