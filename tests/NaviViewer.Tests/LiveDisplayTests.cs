using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace NaviViewer.Tests
{
    /// <summary>
    /// Sentences go through frmTerminal.ParseBuffer from a thread of their own, as DoReceive hands
    /// them on, with the serial port closed so that nothing else feeds the parser.
    /// </summary>
    public class LiveDisplayTests
    {
        const string GGA = "$GPGGA,123519,4807.038,N,01131.000,E,1,04,0.9,545.4,M,46.9,M,,";
        const string GSA = "$GPGSA,A,3,04,05,09,12,,,,,,,,,2.5,1.3,2.1";
        const string GSV = "$GPGSV,1,1,04,04,40,083,46,05,30,150,38,09,60,250,42,12,15,310,25";
        const string RMC = "$GPRMC,123519,A,4807.038,N,01131.000,E,022.4,084.4,230394,003.1,W";

        internal static string Sentence(string body)
        {
            return body + "*" + App.Form.getChecksum(body + "*") + "\r\n";
        }

        internal static void Feed(params string[] lines)
        {
            var bytes = Encoding.ASCII.GetBytes(string.Concat(lines));
            var t = new Thread(() => App.Form.ParseBuffer(bytes));
            t.Start();
            t.Join();
            App.Ui(() => Application.DoEvents());
        }

        /// <summary>Closes the port and clears the records, as btnOpen_Click does before it opens one.</summary>
        internal static void ClosePort()
        {
            if (App.Ui(() => App.Form.comport.IsOpen)) App.Click("btnOpenPort");
            Thread.Sleep(100);
            App.Ui(() => App.Form.ClearAllVariables());
        }

        [Fact]
        public void OneEpochFillsTheMainWindow()
        {
            ClosePort();
            var pictures = new[] { "picSats", "picSNR", "picSatView" }.Select(App.Find<PictureBox>).ToArray();
            App.Ui(() => { foreach (var p in pictures) p.Image = null; });

            Feed(Sentence(GGA), Sentence(GSA), Sentence(GSV), Sentence(RMC));

            Assert.Equal("LAT:N 48.11730°", App.Text("lblLatitude"));
            Assert.Equal("LON:E 11.51667°", App.Text("lblLongitude"));
            Assert.Equal("ALT:545.4", App.Text("lblAltitude"));
            Assert.Equal("GMT: 12:35:19", App.Text("lblTime"));
            Assert.StartsWith("DATE: 94/03/2", App.Text("lblDate"));
            Assert.Equal("Speed:41.485 km/hr", App.Text("lblSpeed"));
            Assert.Equal("Course:84.4°", App.Text("lblCourse"));
            Assert.Equal("PDOP:2.50", App.Text("lblPDOP"));
            Assert.Equal("HDOP:1.30", App.Text("lblHDOP"));
            Assert.Equal("VDOP:2.10", App.Text("lblVDOP"));
            Assert.Equal("3D", App.Text("lblFixed"));
            Assert.Equal("4", App.Text("labelSatellitesInView"));
            var console = App.Find<ListBox>("listBox1");
            Assert.True(App.WaitFor(() => console.Items.Cast<string>().Any(s => s.StartsWith("$GPRMC,123519"))));
            Assert.All(pictures, p => Assert.NotNull(App.Ui(() => p.Image)));
        }

        [Fact]
        public void ABadChecksumIsShownButNotParsed()
        {
            ClosePort();
            Feed(Sentence(GGA), Sentence(GSA), Sentence(RMC));
            var bad = Sentence(GGA.Replace("4807.038", "1000.000")).Replace("*", "*0");
            Feed(bad, Sentence(RMC.Replace("4807.038", "1000.000")));
            Assert.Equal("LAT:N 48.11730°", App.Text("lblLatitude"));
            Assert.True(App.WaitFor(() => App.Find<ListBox>("listBox1").Items.Contains(bad)));
        }

        [Fact]
        public void AnEmptyTimeKeepsThePositionLabels()
        {
            ClosePort();
            Feed(Sentence(GGA), Sentence(RMC));
            Feed(Sentence("$GPGGA,,1000.000,N,01131.000,E,1,04,0.9,545.4,M,46.9,M,,"), Sentence(RMC));
            Assert.Equal("LAT:N 48.11730°", App.Text("lblLatitude"));
        }

        [Fact]
        public void AfterAResetTheFirstFixModeAndSatelliteCountAreDiscarded()
        {
            ClosePort();
            var epoch = Sentence(GGA) + Sentence(GSA) + Sentence(GSV) + Sentence(RMC);
            int rate = App.Form.playrate;
            bool play = App.Form.playStatus;
            try
            {
                App.Form.playrate = 1;
                App.Form.Replaybuffer = Encoding.ASCII.GetBytes(epoch);
                App.Click("button2");
                Assert.Equal("Fixed", App.Text("lblFixed"));
                Assert.Equal("0", App.Text("labelSatellitesInView"));
                Feed(epoch);
                Assert.Equal("3D", App.Text("lblFixed"));
                Assert.Equal("4", App.Text("labelSatellitesInView"));
            }
            finally
            {
                App.Form.playrate = rate;
                App.Form.playStatus = play;
                App.Form.Replaybuffer = null;
            }
        }

        [Fact]
        public void FastMovementWithoutDetectStillUpdatesTheDop()
        {
            ClosePort();
            Assert.False(App.Form.DetectFlag);
            Feed(Sentence(GSA.Replace("2.5,1.3,2.1", "4.5,3.3,2.9")), Sentence(RMC));
            Assert.Equal("PDOP:4.50", App.Text("lblPDOP"));
        }
    }
}
