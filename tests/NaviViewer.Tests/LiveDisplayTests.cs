/*
 * Feeds NMEA text to the shared form's parser and then reads back its labels, console list and
 * drawn pictures through App. Sentence turns a body into a complete line, and Feed and FeedIn run
 * ParseBuffer on a worker thread and wait for it to finish. Pixels and Runs count colours in a
 * PictureBox image. Every test calls ClosePort before it feeds anything, because one form and its
 * records serve all tests and each test expects to see only the sentences it parsed itself.
 */
using System;
using System.Drawing;
using System.Globalization;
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
        /// <summary>
        /// Together these make one epoch with a 3D fix, four satellites and the position 4807.038
        /// N, 01131.000 E. Tests build variants of it with string.Replace.
        /// </summary>
        const string GGA = "$GPGGA,123519,4807.038,N,01131.000,E,1,04,0.9,545.4,M,46.9,M,,";
        const string GSA = "$GPGSA,A,3,04,05,09,12,,,,,,,,,2.5,1.3,2.1";
        const string GSV = "$GPGSV,1,1,04,04,40,083,46,05,30,150,38,09,60,250,42,12,15,310,25";
        const string RMC = "$GPRMC,123519,A,4807.038,N,01131.000,E,022.4,084.4,230394,003.1,W";

        internal static string Sentence(string body)
        {
            // The checksum comes from the form's own getChecksum over the body and its star. The
            // line therefore carries the checksum the form computes, unless a test alters it
            // afterwards.
            return body + "*" + App.Form.getChecksum(body + "*") + "\r\n";
        }

        internal static void Feed(params string[] lines)
        {
            var bytes = Encoding.ASCII.GetBytes(string.Concat(lines));
            // A fresh thread keeps the parse off both the test thread and the UI thread, as with
            // received data. Join returns only after the whole buffer is parsed.
            var t = new Thread(() => App.Form.ParseBuffer(bytes));
            t.Start();
            t.Join();
            // DoEvents on the UI thread handles any messages queued there during the parse, so the
            // asserts that follow read the updated controls.
            App.Ui(() => Application.DoEvents());
        }

        /// <summary>Feed, from a thread of a culture that may write decimal commas.</summary>
        static void FeedIn(CultureInfo culture, params string[] lines)
        {
            var bytes = Encoding.ASCII.GetBytes(string.Concat(lines));
            // Only the parse thread gets the given culture; the test thread keeps its own.
            var t = new Thread(() => App.Form.ParseBuffer(bytes)) { CurrentCulture = culture };
            t.Start();
            t.Join();
            App.Ui(() => Application.DoEvents());
        }

        /// <summary>The GSV sentences for inView satellites numbered from firstId, all at SNR 40.</summary>
        static string[] Gsv(string talker, int inView, int firstId, string signal = null)
        {
            // One GSV sentence holds at most four satellites, so the count rounds up: 9 in view
            // gives (9 + 3) / 4 = 3 sentences.
            int count = (inView + 3) / 4;
            return Enumerable.Range(0, count).Select(m =>
            {
                var body = "$" + talker + "GSV," + count + "," + (m + 1) + "," + inView.ToString("00");
                // Sentence m lists indices m*4 up to the smaller of inView and m*4+4. With firstId
                // 65 and 9 in view, the third sentence lists only satellite 73.
                for (int i = m * 4; i < Math.Min(inView, m * 4 + 4); i++) body += "," + (firstId + i).ToString("00") + ",40,090,40";
                return Sentence(signal == null ? body : body + "," + signal);
            }).ToArray();
        }

        /// <summary>How many pixels of a picture have the colour.</summary>
        static int Pixels(string picture, Color color)
        {
            // The image is copied into a Bitmap on the UI thread and then read from the copy.
            // Index i walks the pixels row by row, with x = i % Width and y = i / Width.
            using (var bmp = App.Ui(() => new Bitmap(App.Find<PictureBox>(picture).Image)))
                return Enumerable.Range(0, bmp.Width * bmp.Height).Count(i => bmp.GetPixel(i % bmp.Width, i / bmp.Width).ToArgb() == color.ToArgb());
        }

        /// <summary>How many separate runs of the colour cross row y of a picture: one per bar.</summary>
        static int Runs(string picture, int y, Color color)
        {
            // A pixel starts a run when it has the colour and the pixel to its left, if there is
            // one, does not. Three bars crossing the row therefore give three starts.
            using (var bmp = App.Ui(() => new Bitmap(App.Find<PictureBox>(picture).Image)))
                return Enumerable.Range(0, bmp.Width).Count(x => bmp.GetPixel(x, y).ToArgb() == color.ToArgb() && (x == 0 || bmp.GetPixel(x - 1, y).ToArgb() != color.ToArgb()));
        }

        /// <summary>Closes the port and clears the records, as btnOpen_Click does before it opens one.</summary>
        internal static void ClosePort()
        {
            // The open button toggles the port, so it is clicked only while the port is open.
            if (App.Ui(() => App.Form.comport.IsOpen)) App.Click("btnOpenPort");
            Thread.Sleep(100);
            App.Ui(() => App.Form.ClearAllVariables());
        }

        [Fact]
        public void OneEpochFillsTheMainWindow()
        {
            ClosePort();
            var pictures = new[] { "picSats", "picSNR", "picSatView" }.Select(App.Find<PictureBox>).ToArray();
            // Clearing the images first lets the last assertion show that this epoch drew each of
            // them.
            App.Ui(() => { foreach (var p in pictures) p.Image = null; });

            Feed(Sentence(GGA), Sentence(GSA), Sentence(GSV), Sentence(RMC));

            // 4807.038 means 48 degrees and 7.038 minutes: 48 + 7.038 / 60 = 48.11730. In the same
            // way, 01131.000 gives 11 + 31 / 60 = 11.51667.
            Assert.Equal("LAT:N 48.11730°", App.Text("lblLatitude"));
            Assert.Equal("LON:E 11.51667°", App.Text("lblLongitude"));
            Assert.Equal("ALT:545.4", App.Text("lblAltitude"));
            Assert.Equal("GMT: 12:35:19", App.Text("lblTime"));
            Assert.StartsWith("DATE: 94/03/2", App.Text("lblDate"));
            // The RMC speed of 022.4 knots times 1.852 is 41.4848 km/h, which is shown as 41.485.
            Assert.Equal("Speed:41.485 km/hr", App.Text("lblSpeed"));
            Assert.Equal("Course:84.4°", App.Text("lblCourse"));
            Assert.Equal("PDOP:2.50", App.Text("lblPDOP"));
            Assert.Equal("HDOP:1.30", App.Text("lblHDOP"));
            Assert.Equal("VDOP:2.10", App.Text("lblVDOP"));
            Assert.Equal("3D", App.Text("lblFixed"));
            Assert.Equal("4", App.Text("labelSatellitesInView"));
            var console = App.Find<ListBox>("listBox1");
            // WaitFor polls, because the console list may fill later than the labels.
            Assert.True(App.WaitFor(() => console.Items.Cast<string>().Any(s => s.StartsWith("$GPRMC,123519"))));
            Assert.All(pictures, p => Assert.NotNull(App.Ui(() => p.Image)));
        }

        [Fact]
        public void ABadChecksumIsShownButNotParsed()
        {
            ClosePort();
            Feed(Sentence(GGA), Sentence(GSA), Sentence(RMC));
            // The GGA's latitude moves to 1000.000, and the 0 inserted after the star puts an
            // extra digit in front of the computed checksum.
            var bad = Sentence(GGA.Replace("4807.038", "1000.000")).Replace("*", "*0");
            // This RMC carries the same changed latitude with a valid checksum, yet the label is
            // still expected to show the first GGA's value.
            Feed(bad, Sentence(RMC.Replace("4807.038", "1000.000")));
            Assert.Equal("LAT:N 48.11730°", App.Text("lblLatitude"));
            // Contains compares the whole line as built, CR LF included.
            Assert.True(App.WaitFor(() => App.Find<ListBox>("listBox1").Items.Contains(bad)));
        }

        [Fact]
        public void AnEmptyTimeKeepsThePositionLabels()
        {
            ClosePort();
            Feed(Sentence(GGA), Sentence(RMC));
            // The time field is empty and the latitude has changed; the label must keep 48.11730.
            Feed(Sentence("$GPGGA,,1000.000,N,01131.000,E,1,04,0.9,545.4,M,46.9,M,,"), Sentence(RMC));
            Assert.Equal("LAT:N 48.11730°", App.Text("lblLatitude"));
        }

        [Fact]
        public void AfterAResetTheFirstFixModeAndSatelliteCountAreDiscarded()
        {
            ClosePort();
            // The same bytes go both into the replay buffer and into Feed.
            var epoch = Sentence(GGA) + Sentence(GSA) + Sentence(GSV) + Sentence(RMC);
            int rate = App.Form.playrate;
            bool play = App.Form.playStatus;
            try
            {
                App.Form.playrate = 1;
                App.Form.Replaybuffer = Encoding.ASCII.GetBytes(epoch);
                // The replay buffer holds a 3D epoch with four satellites, yet right after the
                // click the label reads Fixed and the count reads 0. Only the epoch fed afterwards
                // sets 3D and 4.
                App.Click("button2");
                Assert.Equal("Fixed", App.Text("lblFixed"));
                Assert.Equal("0", App.Text("labelSatellitesInView"));
                Feed(epoch);
                Assert.Equal("3D", App.Text("lblFixed"));
                Assert.Equal("4", App.Text("labelSatellitesInView"));
            }
            finally
            {
                // The replay settings are restored even if an assertion fails, because later tests
                // use the same form.
                App.Form.playrate = rate;
                App.Form.playStatus = play;
                App.Form.Replaybuffer = null;
            }
        }

        [Fact]
        public void AnAfternoonRmcShowsTheUtcHourOnA24HourClock()
        {
            ClosePort();
            // The hour 14 must be shown as 14, not as 2.
            Feed(Sentence(RMC.Replace("123519", "143519")));
            Assert.Equal("GMT: 14:35:19", App.Text("lblTime"));
        }

        [Fact]
        public void SouthernAndWesternFixesKeepBothHemispheres()
        {
            // The talker is put in front of both the expected and the actual text, so a failure
            // names the talker.
            foreach (var talker in new[] { "GP", "GN", "GL", "GB" })
            {
                ClosePort();
                // The RMC here is the plain GP one with N and E, so the S and W in the labels have
                // to come from the GGA.
                Feed(Sentence(GGA.Replace("$GP", "$" + talker).Replace(",N,", ",S,").Replace(",E,", ",W,")), Sentence(RMC));
                Assert.Equal(talker + " LAT:S 48.11730°", talker + " " + App.Text("lblLatitude"));
                Assert.Equal(talker + " LON:W 11.51667°", talker + " " + App.Text("lblLongitude"));
            }
            foreach (var talker in new[] { "GP", "GN", "GB", "GL" })
            {
                ClosePort();
                Feed(Sentence(RMC.Replace("$GP", "$" + talker).Replace(",N,", ",S,").Replace(",E,", ",W,")));
                // Reads the form's public field named after the talker, such as GNRMC, and then
                // reads that record's hemisphere fields by reflection.
                object rmc = App.Ui(() => typeof(frmTerminal).GetField(talker + "RMC").GetValue(App.Form));
                Func<string, object> field = name => rmc.GetType().GetField(name).GetValue(rmc);
                Assert.Equal(talker + " South West", talker + " " + field("LatitudeHemisphere") + " " + field("LongitudeHemisphere"));
            }
        }

        [Fact]
        public void DecimalPointsAreReadAlikeWhereTheCultureWritesCommas()
        {
            ClosePort();
            // The sentences still use decimal points, while the labels are expected with de-DE
            // commas around the same digits.
            FeedIn(new CultureInfo("de-DE"), Sentence(GGA), Sentence(GSA), Sentence(RMC));
            Assert.Equal("LAT:N 48,11730°", App.Text("lblLatitude"));
            Assert.Equal("LON:E 11,51667°", App.Text("lblLongitude"));
            Assert.Equal("ALT:545,4", App.Text("lblAltitude"));
            Assert.Equal("PDOP:2,50", App.Text("lblPDOP"));
            Assert.Equal("Speed:41,485 km/hr", App.Text("lblSpeed"));
        }

        [Fact]
        public void LevelOneLeavesOutTheSatellitesOfTheOtherSignal()
        {
            ClosePort();
            // Precondition: the level setting is 1.
            Assert.Equal(1, App.Form.usersetlevel);
            // Level 1 leaves out BeiDou B2 ("B") and Galileo E5 ("1") and takes B1 ("1") and E1 ("7").
            Feed(Gsv("GB", 4, 11, "B").Concat(Gsv("GA", 4, 21, "1")).ToArray());
            // Neither GBGSV nor GAGSV may hold a satellite after sentences with signal B and
            // signal 1.
            Assert.Equal(0, App.Ui(() => App.Form.GBGSV.Satellites.Count + App.Form.GAGSV.Satellites.Count));
            Feed(Gsv("GB", 4, 11, "1").Concat(Gsv("GA", 4, 21, "7")).ToArray());
            // Four BeiDou plus four Galileo satellites give 8.
            Assert.Equal(8, App.Ui(() => App.Form.GBGSV.Satellites.Count + App.Form.GAGSV.Satellites.Count));
        }

        [Fact]
        public void AGalileoOnlyFixShowsItsChips()
        {
            ClosePort();
            Feed(Sentence("$GAGSA,A,3,03,05,,,,,,,,,,,2.5,1.3,2.1"), Sentence(RMC));
            // More than 50 cyan pixels in the sky view count as a drawn Galileo chip.
            Assert.True(Pixels("picSatView", Color.Cyan) > 50, "no Galileo chip");
        }

        [Fact]
        public void CombinedModeFitsEveryRowOfSignalBarsOnTheCanvas()
        {
            // Nine GLONASS and twelve BeiDou satellites share one width, which must fit the
            // twelve BeiDou bars (orange strips at the foot of the 240 row).
            ClosePort();
            // Nine GLONASS satellites need 3 GSV sentences (65 to 73) and twelve BeiDou satellites
            // need 3 (01 to 12). The GNGSA lists no satellites.
            Feed(new[] { Sentence("$GNGSA,A,3,,,,,,,,,,,,,2.5,1.3,2.1") }.Concat(Gsv("GL", 9, 65)).Concat(Gsv("GB", 12, 1)).Concat(new[] { Sentence(RMC) }).ToArray());
            // Row 236 crosses the orange strips, and twelve separate runs mean twelve bars, none
            // merged into another or pushed off the canvas.
            Assert.Equal(12, Runs("picSNR", 236, Color.Orange));
        }

        [Fact]
        public void EachNewFrameReleasesTheSkyAndFixPicturesItReplaces()
        {
            ClosePort();
            var epoch = new[] { Sentence(GGA), Sentence(GSA), Sentence(GSV), Sentence(RMC) };
            Feed(epoch);
            var names = new[] { "picSats", "picSatView" };
            // Keeps the images that are shown after the first epoch.
            var old = names.Select(n => App.Ui(() => App.Find<PictureBox>(n).Image)).ToArray();
            Feed(epoch);
            // Reading Width on a disposed System.Drawing image throws ArgumentException, and a
            // live image never reports a negative width. The function is therefore true only for a
            // disposed image.
            Func<Image, bool> disposed = image => { try { return image.Width < 0; } catch (ArgumentException) { return true; } };
            for (int i = 0; i < names.Length; i++)
                Assert.True(App.WaitFor(() => disposed(old[i]), 2000), names[i] + " keeps the image it replaced");
        }

        [Fact]
        public void FastMovementWithoutDetectStillUpdatesTheDop()
        {
            ClosePort();
            // Precondition: DetectFlag is off.
            Assert.False(App.Form.DetectFlag);
            Feed(Sentence(GSA.Replace("2.5,1.3,2.1", "4.5,3.3,2.9")), Sentence(RMC));
            Assert.Equal("PDOP:4.50", App.Text("lblPDOP"));
        }
    }
}
