/*
 * Drives the deviation window end to end. Each test opens a Scene, which closes the port and
 * snapshots the main form's replay state. It then writes the View settings to the registry and
 * opens the window through its menu item. Synthetic GGA/RMC logs are pushed in through RePlay, the
 * receive thread or a fixdev file replay. The window's results are read back from its info label
 * (point count and mean distance) and from its plot bitmap (red points against the outer circle).
 * They are compared with figures computed here by a haversine distance, so the window's own
 * arithmetic is never reused.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace NaviViewer.Tests
{
    /// <summary>
    /// The deviation window (Form4) opened through the Deviation menu item, fed by the replay
    /// buttons, by the receive thread and by a fixdev replay, and set up through its Property
    /// dialog. The port stays closed so that only the test's sentences reach the window.
    /// </summary>
    public class DeviationTests
    {
        /// <summary>
        /// Registry key under HKEY_CURRENT_USER that holds the window's settings; SetView writes it
        /// and the last test deletes it to get first-run values.
        /// </summary>
        const string ViewKey = "Software\\NaviViewerUb\\View";

        // Five epochs near 25°N 121.5°E, in steps of 1e-5 degree (about 1.1 m north, 1.0 m east).
        static readonly int[][] Track = { new[] { 0, 0 }, new[] { 3, 0 }, new[] { 0, 3 }, new[] { 3, 3 }, new[] { 9, 6 } };

        /// <summary>
        /// Track offsets become degrees, so (9, 6) is 25.00009°N, 121.50006°E.
        /// </summary>
        static double Lat(int[] p) { return 25.0 + p[0] * 1e-5; }
        static double Lon(int[] p) { return 121.5 + p[1] * 1e-5; }

        /// <summary>A GGA and an RMC sentence per epoch, as a receiver logs them.</summary>
        static string[] Log(IEnumerable<int[]> epochs)
        {
            var lines = new List<string>();
            int s = 0;
            foreach (var p in epochs)
            {
                // Each epoch gets its own second, stamped 120000.00 to 120004.00 for the five
                // epochs, and its GGA and RMC share that stamp.
                string time = "1200" + (s++).ToString("00") + ".00";
                // NMEA positions are degrees and minutes (ddmm.mmmm), and 1e-5 degree is 0.0006
                // minute, so offset 3 gives 2500.0018, that is 25°00.0018' or 25.00003°; the
                // invariant culture keeps the dot as the decimal sign.
                string lat = (2500 + p[0] * 0.0006).ToString("0000.0000", CultureInfo.InvariantCulture);
                string lon = (12130 + p[1] * 0.0006).ToString("00000.0000", CultureInfo.InvariantCulture);
                lines.Add(LiveDisplayTests.Sentence("$GPGGA," + time + "," + lat + ",N," + lon + ",E,1,08,0.9,50.0,M,20.0,M,,"));
                lines.Add(LiveDisplayTests.Sentence("$GPRMC," + time + ",A," + lat + ",N," + lon + ",E,0.0,0.0,010124,,,A"));
            }
            return lines.ToArray();
        }

        /// <summary>
        /// The lines are joined with nothing added between them, into one ASCII byte run.
        /// </summary>
        static byte[] Bytes(string[] lines) { return Encoding.ASCII.GetBytes(string.Concat(lines)); }

        /// <summary>Great-circle distance in metres, independent of the window's own arithmetic.</summary>
        static double Metres(double lat1, double lon1, double lat2, double lon2)
        {
            // Haversine formula on a sphere of mean Earth radius; one 1e-5 degree step north is
            // about 1.11 m.
            const double R = 6371008.8, rad = Math.PI / 180;
            double a = Math.Pow(Math.Sin((lat2 - lat1) * rad / 2), 2) + Math.Cos(lat1 * rad) * Math.Cos(lat2 * rad) * Math.Pow(Math.Sin((lon2 - lon1) * rad / 2), 2);
            return 2 * R * Math.Asin(Math.Sqrt(a));
        }

        /// <summary>
        /// Mean distance of the given points from a reference, the figure the label's last number
        /// is checked against.
        /// </summary>
        static double Mean(IEnumerable<int[]> pts, double refLat, double refLon)
        {
            return pts.Average(p => Metres(Lat(p), Lon(p), refLat, refLon));
        }

        static double Median(IEnumerable<double> values)
        {
            var v = values.OrderBy(x => x).ToArray();
            // Middle value for an odd count, the average of the two middle values for an even one:
            // {3, 1, 2} gives 2, {4, 1, 3, 2} gives 2.5.
            return v.Length % 2 == 1 ? v[v.Length / 2] : (v[v.Length / 2 - 1] + v[v.Length / 2]) / 2;
        }

        /// <summary>Captures the shared state the window's paths change and puts it back.</summary>
        sealed class Scene : IDisposable
        {
            readonly bool play, only;
            readonly int rate;
            readonly byte[] buffer;
            readonly string stopText, fixdevText;
            readonly Form[] before;

            public Scene()
            {
                LiveDisplayTests.ClosePort();
                CloseDeviation();
                var f = App.Form;
                // Forms already open are remembered so that Dispose closes only dialogs opened
                // during the test.
                before = App.Ui(() => Application.OpenForms.Cast<Form>().ToArray());
                play = App.Ui(() => f.playStatus);
                only = App.Ui(() => f.onlydeviation);
                rate = App.Ui(() => f.playrate);
                buffer = App.Ui(() => f.Replaybuffer);
                stopText = App.Text("btnStop");
                fixdevText = App.Text("button4");
                // Replays run at rate 1 during the test; the saved rate is put back in Dispose.
                App.Ui(() => f.playrate = 1);
            }

            public void Dispose()
            {
                // Property or the file dialog left open by a failed step, then the window.
                foreach (var d in App.Ui(() => Application.OpenForms.Cast<Form>().Where(d => d.Modal && !before.Contains(d)).ToArray())) App.CloseForm(d);
                // The deviation window is closed after any leftover modal dialog, and then the
                // flags, buffer and the two button captions are restored from the snapshot.
                CloseDeviation();
                var f = App.Form;
                App.Ui(() =>
                {
                    f.playStatus = play;
                    f.onlydeviation = only;
                    f.playrate = rate;
                    f.Replaybuffer = buffer;
                    f.Controls.Find("btnStop", true)[0].Text = stopText;
                    f.Controls.Find("button4", true)[0].Text = fixdevText;
                });
            }
        }

        static void CloseDeviation()
        {
            var w = App.Ui(() => App.Form.deviationForm);
            // The field can still point at a window already closed, so a disposed one is left
            // alone.
            if (w != null && App.Ui(() => !w.IsDisposed)) App.CloseForm(w);
        }

        /// <summary>The values Property saves, as strings, as its OK stores them.</summary>
        static void SetView(string radius, string points, string mode, string lat = "0", string lon = "0")
        {
            // CreateSubKey opens the key or creates it if missing, so this also works after the
            // key tree has been deleted.
            using (var key = Registry.CurrentUser.CreateSubKey(ViewKey))
            {
                key.SetValue("Latitude", lat);
                key.SetValue("Longitude", lon);
                key.SetValue("Radius", radius);
                key.SetValue("Points", points);
                key.SetValue("Mode", mode);
            }
        }

        static Form4 OpenDeviation()
        {
            var item = App.Menu("tmiDeviation");
            App.Ui(() => item.PerformClick());
            // The menu click must both set the main form's deviationForm field and show that
            // window, or the test fails here.
            var w = App.Ui(() => App.Form.deviationForm);
            Assert.NotNull(w);
            Assert.True(App.Ui(() => w.Visible && Application.OpenForms.Cast<Form>().Contains(w)));
            return w;
        }

        /// <summary>Replays a log from Replaybuffer through RePlay (button2).</summary>
        static void Replay(string[] lines)
        {
            var bytes = Bytes(lines);
            // The buffer is set on the UI thread before the click, so RePlay reads this log.
            App.Ui(() => App.Form.Replaybuffer = bytes);
            App.Click("button2");
        }

        /// <summary>The number of points and the mean distance the window writes in its label.</summary>
        static Tuple<int, double> Info(Form4 w)
        {
            string text = App.Ui(() => w.Controls.Find("lblInfo", true).First().Text);
            // Every integer or decimal in the label is taken, with a comma decimal turned into a
            // dot; the first is the point count and the last the mean distance, so a label holding
            // 5 and 1,234 yields (5, 1.234).
            var numbers = Regex.Matches(text, @"\d+(?:[.,]\d+)?").Cast<Match>().Select(m => m.Value.Replace(',', '.')).ToArray();
            Assert.True(numbers.Length >= 2, text);
            return Tuple.Create(int.Parse(numbers[0]), double.Parse(numbers[numbers.Length - 1], CultureInfo.InvariantCulture));
        }

        static void AssertInfo(Form4 w, int points, double mean)
        {
            var info = Info(w);
            Assert.Equal(points, info.Item1);
            // The tolerance is 1% of the expected mean plus 2 mm: for an expected 1.5 m, readings
            // from 1.483 to 1.517 m pass.
            Assert.True(Math.Abs(info.Item2 - mean) <= 0.01 * mean + 0.002, "mean distance " + info.Item2 + " m, expected " + mean.ToString("F3") + " m");
        }

        /// <summary>Opens Property from the window's Property button, lets set fill it, and clicks OK.</summary>
        static void SetProperty(Form4 w, Action<Func<string, Control>> set)
        {
            var button = App.Ui(() => w.Controls.OfType<Button>().First(b => b.Text == "Property"));
            // Posted with BeginInvoke so the UI thread can run the dialog while this thread waits
            // for it in OpenForm.
            App.Form.BeginInvoke(new Action(() => button.PerformClick()));
            var dialog = App.OpenForm(f => f is Property);
            Assert.NotNull(dialog);
            // The fields are filled and OK is clicked on the dialog's thread; the caller's action
            // receives a lookup of controls by name.
            dialog.Invoke(new Action(() =>
            {
                set(name => dialog.Controls.Find(name, true).First());
                ((Button)dialog.Controls.Find("btnOK", true).First()).PerformClick();
            }));
            // OK must have closed the dialog before the label is read.
            Assert.True(App.WaitFor(() => !Application.OpenForms.OfType<Property>().Any()));
        }

        static void Mode(Func<string, Control> c, string mode)
        {
            var box = (ComboBox)c("cboPosition");
            // IndexOf gives -1 for a caption the box lacks, which leaves nothing selected.
            box.SelectedIndex = box.Items.IndexOf(mode);
        }

        /// <summary>
        /// How far from the plot's centre the farthest point lies, in pixels, and the radius of the
        /// outer circle, found as the first drawn pixel from the left on the middle row.
        /// </summary>
        static Tuple<double, double> Spread(Form4 w)
        {
            // The image is copied on the UI thread, so the pixel scan runs on a private bitmap.
            using (var bmp = App.Ui(() => new Bitmap(w.Controls.OfType<PictureBox>().First().Image)))
            {
                double cx = bmp.Width / 2.0, cy = bmp.Height / 2.0, far = -1;
                for (int y = 0; y < bmp.Height; y++)
                    for (int x = 0; x < bmp.Width; x++)
                    {
                        var c = bmp.GetPixel(x, y);
                        // Strongly red pixels are taken as plotted points; far stays -1 if none is
                        // drawn.
                        if (c.R > 200 && c.G < 80 && c.B < 80) far = Math.Max(far, Math.Sqrt((x - cx) * (x - cx) + (y - cy) * (y - cy)));
                    }
                int row = bmp.Height / 2, left = 0;
                while (left < bmp.Width / 2 && bmp.GetPixel(left, row).GetBrightness() > 0.95f) left++;
                return Tuple.Create(far, cx - left);
            }
        }

        static void AssertOuterCircle(Form4 w, double farthestMetres, double radiusMetres)
        {
            var s = Spread(w);
            // Pixel distance scales with metres over the set radius: a point 5 m away with radius
            // 10 m and a 100 px circle should sit 50 px from the centre, give or take 4 px.
            double expected = farthestMetres / radiusMetres * s.Item2;
            Assert.True(Math.Abs(s.Item1 - expected) <= 4, "farthest point at " + s.Item1.ToString("F1") + " px, expected " + expected.ToString("F1") + " px (circle " + s.Item2 + " px)");
        }

        [Fact]
        public void RePlayPlotsOnePointPerEpochAroundTheNewestPoint()
        {
            using (new Scene())
            {
                SetView("10", "100", "Current");
                var w = OpenDeviation();
                Replay(Log(Track));
                Replay(Log(Track));

                // GGA and RMC of an epoch give one point, and the second replay starts afresh.
                var last = Track.Last();
                AssertInfo(w, 5, Mean(Track, Lat(last), Lon(last)));
                // The farthest point from (9, 6) is (0, 0), about 11.7 m away (10.0 m north, 6.05
                // m east), so it is expected at 1.17 circle radii from the centre.
                AssertOuterCircle(w, Track.Max(p => Metres(Lat(p), Lon(p), Lat(last), Lon(last))), 10);
            }
        }

        [Fact]
        public void PropertyOkRedrawsWithTheNewPointsAndRadius()
        {
            using (new Scene())
            {
                SetView("10", "3", "Current");
                var w = OpenDeviation();
                Replay(Log(Track));
                var last = Track.Last();
                // Points 3 keeps only the last three epochs: (0, 3), (3, 3) and (9, 6).
                var newest = Track.Skip(2).ToArray();
                AssertInfo(w, 3, Mean(newest, Lat(last), Lon(last)));

                // Only the newest points were kept, so a larger count brings back no older ones.
                SetProperty(w, c => c("txtPoints").Text = "100");
                AssertInfo(w, 3, Mean(newest, Lat(last), Lon(last)));

                SetProperty(w, c => c("txtPoints").Text = "2");
                // Lowering the count to 2 drops the oldest kept point, leaving (3, 3) and (9, 6).
                newest = Track.Skip(3).ToArray();
                AssertInfo(w, 2, Mean(newest, Lat(last), Lon(last)));
                double farthest = newest.Max(p => Metres(Lat(p), Lon(p), Lat(last), Lon(last)));
                AssertOuterCircle(w, farthest, 10);

                SetProperty(w, c => c("txtDistance").Text = "20");
                AssertInfo(w, 2, Mean(newest, Lat(last), Lon(last)));
                // With a 20 m radius the same point must sit at half the fraction of the circle it
                // had at 10 m, while the label stays unchanged.
                AssertOuterCircle(w, farthest, 20);
            }
        }

        [Fact]
        public void EachReferenceModeMovesTheReference()
        {
            using (new Scene())
            {
                SetView("10", "3", "Current");
                var w = OpenDeviation();
                Replay(Log(Track));
                var newest = Track.Skip(2).ToArray();

                SetProperty(w, c => Mode(c, "Center"));
                // Center is the plain average of the kept points' latitudes and of their
                // longitudes.
                AssertInfo(w, 3, Mean(newest, newest.Average(p => Lat(p)), newest.Average(p => Lon(p))));

                SetProperty(w, c => Mode(c, "Median"));
                // Median works on each axis separately: latitudes 25.00000, 25.00003, 25.00009 and
                // longitudes 121.50003, 121.50003, 121.50006 give (25.00003, 121.50003).
                AssertInfo(w, 3, Mean(newest, Median(newest.Select(Lat)), Median(newest.Select(Lon))));

                SetProperty(w, c => { Mode(c, "User"); c("txtLatitude").Text = "25.00009"; c("txtLongitude").Text = "121.5"; });
                AssertInfo(w, 3, Mean(newest, 25.00009, 121.5));

                // "Get last point" takes the last position once; a later replay that ends
                // elsewhere leaves the reference where it was.
                var last = Track.Last();
                SetProperty(w, c => Mode(c, "Get last point"));
                AssertInfo(w, 3, Mean(newest, Lat(last), Lon(last)));
                var reversed = Track.Reverse().ToArray();
                Replay(Log(reversed));
                // The reversed replay keeps its last three epochs, (0, 3), (3, 0) and (0, 0), and
                // they are measured against (9, 6), the point taken earlier.
                AssertInfo(w, 3, Mean(reversed.Skip(2), Lat(last), Lon(last)));
            }
        }

        [Fact]
        public void PositionsFromTheReceiveThreadArePlottedOnceTheWindowIsOpen()
        {
            using (new Scene())
            {
                SetView("10", "100", "Current");
                var w = OpenDeviation();
                var label = App.Ui(() => w.Controls.Find("lblInfo", true).First());
                bool offThread = false;
                // Records whether any text change ran off the UI thread, where InvokeRequired is
                // true.
                EventHandler changed = (s, e) => offThread |= label.InvokeRequired;
                App.Ui(() => label.TextChanged += changed);
                try
                {
                    LiveDisplayTests.Feed(Log(Track.Take(3)));
                }
                finally
                {
                    // Removed in finally, so a failing feed leaves no handler attached to the
                    // label.
                    App.Ui(() => label.TextChanged -= changed);
                }
                // Three epochs were fed, so the newest, (0, 3), is the Current reference.
                var last = Track[2];
                AssertInfo(w, 3, Mean(Track.Take(3), Lat(last), Lon(last)));
                Assert.False(offThread, "the receive thread wrote the window's label itself instead of invoking");
            }
        }

        [Fact]
        public void FixdevReplayPlotsTheNewestPointsOfTheTrack()
        {
            // A unique temporary file name, deleted in the finally below even when an assertion
            // fails.
            string file = Path.Combine(Path.GetTempPath(), "deviation-" + Guid.NewGuid().ToString("N") + ".txt");
            using (new Scene())
            {
                try
                {
                    SetView("10", "3", "Current");
                    var w = OpenDeviation();
                    // The first click on button4 must turn onlydeviation on; the second click
                    // below must turn it off again.
                    App.Click("button4");
                    Assert.True(App.Ui(() => App.Form.onlydeviation));

                    File.WriteAllBytes(file, Bytes(Log(Track)));
                    PlayFile(file);
                    var newest = Track.Skip(2).ToArray();
                    var last = Track.Last();
                    AssertInfo(w, 3, Mean(newest, Lat(last), Lon(last)));

                    // Back in normal mode, RePlay shows its own points, not the old track.
                    App.Click("button4");
                    Assert.False(App.Ui(() => App.Form.onlydeviation));
                    Replay(Log(Track.Take(2)));
                    // Two epochs replayed in normal mode give two points, measured from the second
                    // one, (3, 0).
                    AssertInfo(w, 2, Mean(Track.Take(2), Lat(Track[1]), Lon(Track[1])));
                }
                finally
                {
                    File.Delete(file);
                }
            }
        }

        /// <summary>
        /// Play (button1) with its file dialog answered: Mono's dialog is a managed form, so the
        /// file name goes into its editable combo box and Open is clicked.
        /// </summary>
        static void PlayFile(string file)
        {
            // The loaded buffer must end up exactly this long.
            long length = new FileInfo(file).Length;
            // Clearing the buffer lets the wait below tell a fresh load from the previous replay's
            // data.
            App.Ui(() => App.Form.Replaybuffer = null);
            var play = App.Find<Button>("button1");
            // Posted so the file dialog can come up while this thread looks for it.
            App.Form.BeginInvoke(new Action(() => play.PerformClick()));
            var dialog = App.OpenForm(f => f.Text == "Open" && f.Controls.OfType<ComboBox>().Any());
            Assert.NotNull(dialog);
            dialog.Invoke(new Action(() =>
            {
                // The path goes into the editable drop-down that is not the directory selector.
                dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown && !(c.GetType().Name == "DirComboBox")).Text = file;
                dialog.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            }));
            // Loading is done once the whole file is in Replaybuffer and the Play button is
            // enabled again.
            Assert.True(App.WaitFor(() => App.Form.Replaybuffer != null && App.Form.Replaybuffer.Length == length && play.Enabled));
        }

        [Fact]
        public void ClosingLetsDeviationOpenANewWindowWithTheSavedSettings()
        {
            using (new Scene())
            {
                // Without the key, the window starts with Property's first-run values.
                Registry.CurrentUser.DeleteSubKeyTree(ViewKey, false);
                var first = OpenDeviation();
                // First-run values: scale 1, 100 points, Current mode.
                Assert.Equal(Tuple.Create(1f, 100, "Current"), App.Ui(() => Tuple.Create(first.scale, first.points, first.refMode)));
                Replay(Log(Track));
                var last = Track.Last();
                AssertInfo(first, 5, Mean(Track, Lat(last), Lon(last)));

                // These settings are stored on OK and must outlast the window.
                SetProperty(first, c => { Mode(c, "Center"); c("txtPoints").Text = "3"; c("txtDistance").Text = "10"; });
                App.CloseForm(first);
                // Closing must clear the opened flag and the main form's reference to the window,
                // so that Deviation builds a new one.
                Assert.True(App.Ui(() => !App.Form.opened && App.Form.deviationForm == null));

                var second = OpenDeviation();
                Assert.NotSame(first, second);
                Replay(Log(Track));
                var newest = Track.Skip(2).ToArray();
                // The new window uses the saved Center mode, 3 points and 10 m, so the last three
                // epochs are measured from their average.
                AssertInfo(second, 3, Mean(newest, newest.Average(p => Lat(p)), newest.Average(p => Lon(p))));
                AssertOuterCircle(second, newest.Max(p => Metres(Lat(p), Lon(p), newest.Average(q => Lat(q)), newest.Average(q => Lon(q)))), 10);
            }
        }
    }
}
