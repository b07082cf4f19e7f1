using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace NaviViewer.Tests
{
    /// <summary>
    /// Form6, the GNSS settings dialog behind toolStripMenuItem5, against stand-ins of its own:
    /// the boxes fill from the receiver's reply (CFG-GNSS after the NAKed VALGET on an M8,
    /// CFG-VALGET on an M9) and OK writes them back.
    /// </summary>
    public class GnssSettingTests
    {
        static readonly string[] Boxes = { "checkBoxGPS", "checkBoxSBAS", "checkBoxGalileo", "checkBoxBeiDou", "checkBoxQZSS", "checkBoxGLONASS" };

        /// <summary>Opens the dialog through the menu; ShowDialog blocks the UI call, so it is posted.</summary>
        static Form6 OpenDialog()
        {
            var item = App.Menu("toolStripMenuItem5");
            App.Form.BeginInvoke(new Action(() => item.PerformClick()));
            var f = (Form6)App.OpenForm(x => x is Form6 && x.Visible);
            Assert.NotNull(f);
            return f;
        }

        static CheckBox Box(Form f, string name) { return (CheckBox)f.Controls.Find(name, true)[0]; }

        /// <summary>The checked boxes, e.g. "GPS SBAS QZSS GLONASS".</summary>
        static string Checked(Form f)
        {
            return App.Ui(() => string.Join(" ", Boxes.Where(n => Box(f, n).Checked).Select(n => n.Substring(8))));
        }

        static void ExpectBoxes(Form6 f, string expected)
        {
            App.WaitFor(() => Checked(f) == expected, 5000);
            Assert.Equal(expected, Checked(f));
        }

        /// <summary>Sets boxes on the dialog's thread and presses OK; the dialog closes.</summary>
        static void SetAndOk(Form6 f, params string[] changes)
        {
            f.Invoke(new Action(() =>
            {
                foreach (var c in changes) Box(f, "checkBox" + c.TrimStart('+', '-')).Checked = c[0] == '+';
                ((Button)f.Controls.Find("btnOK", true)[0]).PerformClick();
            }));
            Assert.True(App.WaitFor(() => !Application.OpenForms.Cast<Form>().Contains(f), 5000));
        }

        /// <summary>Closes what a failed test may have left open and the port, as the run started.</summary>
        static void CleanUp(Process rx, string link = null)
        {
            foreach (var f in App.Ui(() => Application.OpenForms.Cast<Form>().Where(x => x != App.Form).ToArray()))
                App.CloseForm(f);
            if (App.Ui(() => App.Form.comport.IsOpen)) App.Click("btnOpenPort");
            if (rx != null) { rx.Kill(); rx.WaitForExit(); File.Delete(link); }
        }

        [Fact]
        public void Model8BoxesShowTheReceiverAndOkSetsIt()
        {
            const string link = "/dev/ttyUSB41";
            var rx = App.StartReceiver(link, "--model", "8");
            try
            {
                App.OpenPort(link);
                var f = OpenDialog();
                ExpectBoxes(f, "GPS SBAS QZSS GLONASS");            // the M8 stand-in's defaults
                Assert.Equal(0x3E, App.Ui(() => f.queryResult[3]));  // VALGET NAKed, CFG-GNSS polled
                SetAndOk(f, "+Galileo", "-SBAS");

                f = OpenDialog();
                ExpectBoxes(f, "GPS Galileo QZSS GLONASS");
                App.CloseForm(f);
            }
            finally { CleanUp(rx, link); }
        }

        [Fact]
        public void Model9BoxesShowTheReceiverAndOkSetsIt()
        {
            const string link = "/dev/ttyUSB42";
            var rx = App.StartReceiver(link, "--model", "9");
            try
            {
                App.OpenPort(link);
                var f = OpenDialog();
                ExpectBoxes(f, "GPS SBAS Galileo QZSS GLONASS");    // the M9 stand-in's defaults
                Assert.Equal(0x8B, App.Ui(() => f.queryResult[3]));  // answered by CFG-VALGET
                SetAndOk(f, "+BeiDou", "-GLONASS", "-QZSS");

                f = OpenDialog();
                ExpectBoxes(f, "GPS SBAS Galileo BeiDou");
                App.CloseForm(f);
            }
            finally { CleanUp(rx, link); }
        }

        [Fact]
        public void Model8RefusingFourMajorSystemsShowsTheFailure()
        {
            const string link = "/dev/ttyUSB43";
            var rx = App.StartReceiver(link, "--model", "8");
            try
            {
                App.OpenPort(link);
                var f = OpenDialog();
                ExpectBoxes(f, "GPS SBAS QZSS GLONASS");
                SetAndOk(f, "+Galileo", "+BeiDou");                   // GPS, Galileo, BeiDou, GLONASS

                Assert.Equal("GSNN Setting Failed !", App.TakeMessage());
            }
            finally { CleanUp(rx, link); }
        }

        [Fact]
        public void OkBeforeAnyReplyJustCloses()
        {
            try
            {
                if (App.Ui(() => App.Form.comport.IsOpen)) App.Click("btnOpenPort");
                SetAndOk(OpenDialog(), "+GPS");   // nothing to build a command from: no throw, closes
            }
            finally { CleanUp(null); }
        }
    }
}
