using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace NaviViewer
{
    public partial class Form4 : Form
    {
        #region My Class Object

        public frmTerminal form1;

        // Settings shared with Property; the values here are Property's first-run defaults.
        public float scale = 1;
        public int points = 100;
        public double latitude;
        public double longitude;
        public string refMode = "Current";

        // Sums of the latitudes and longitudes of the points on the plot, refreshed by each redraw.
        public double Acculat;
        public double Acculon;

        // Live points from DisplaySatellites, and the track handed over by TDisplaySatellites. They
        // are kept apart, so forgetting one leaves the other.
        List<double[]> livePoints = new List<double[]>();
        List<double[]> trackPoints = new List<double[]>();
        // Set by TDisplaySatellites with a non-empty track; a live point or a clear switches back.
        bool showTrack;

        const double MetresPerDegree = 111320.0;

        #endregion

        #region Contructor

        public Form4(frmTerminal _form1)
        {
            InitializeComponent();

            form1 = _form1;

            LoadRegistry();
            UpdateImage();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Adds the point form1.lastLat, form1.lastLon, keeps the newest points and redraws. It may
        /// be called on the serial receive thread, so the position is read first and the rest runs
        /// on the window's thread. A missing position adds nothing.
        /// </summary>
        public void DisplaySatellites()
        {
            if (form1 == null || form1.lastLat == null || form1.lastLon == null)
            {
                return;
            }

            double lat = double.Parse(form1.lastLat);
            double lon = double.Parse(form1.lastLon);

            AddPoint(lat, lon);
        }

        /// <summary>
        /// Plots the newest points of a whole track of {latitude, longitude} pairs. An empty track
        /// leaves the live points on the plot.
        /// </summary>
        public void TDisplaySatellites(List<double[]> data)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => TDisplaySatellites(data)));
                return;
            }

            // A copy is kept, because the caller clears and refills its list on the next replay.
            trackPoints = (data == null) ? new List<double[]>() : new List<double[]>(data);
            showTrack = trackPoints.Count > 0;

            UpdateImage();
        }

        /// <summary>
        /// Forgets the track handed over earlier; the live points stay.
        /// </summary>
        public void TClear()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(TClear));
                return;
            }

            trackPoints.Clear();
            showTrack = false;
        }

        /// <summary>
        /// Forgets the live points and blanks the plot.
        /// </summary>
        public void ClearImage()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(ClearImage));
                return;
            }

            livePoints.Clear();
            showTrack = false;
            Acculat = 0.0;
            Acculon = 0.0;

            UpdateImage();
        }

        /// <summary>
        /// Redraws the plot with the current scale, points and reference mode.
        /// </summary>
        public void UpdateImage()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(UpdateImage));
                return;
            }

            // Only the newest points are plotted, so a smaller count set in Property takes effect at
            // once.
            List<double[]> src = showTrack ? trackPoints : livePoints;
            int n = Math.Min(src.Count, Math.Max(points, 0));
            List<double[]> pts = src.GetRange(src.Count - n, n);

            Acculat = 0.0;
            Acculon = 0.0;
            foreach (double[] p in pts)
            {
                Acculat += p[0];
                Acculon += p[1];
            }

            double refLat;
            double refLon;
            GetReference(pts, out refLat, out refLon);

            // Equirectangular offsets in metres: north from latitude, east from longitude shrunk
            // by the cosine of the reference latitude.
            double cosLat = Math.Cos(refLat * Math.PI / 180.0);
            double[] north = new double[n];
            double[] east = new double[n];
            double sum = 0.0;
            for (int i = 0; i < n; i++)
            {
                north[i] = (pts[i][0] - refLat) * MetresPerDegree;
                east[i] = (pts[i][1] - refLon) * MetresPerDegree * cosLat;
                sum += Math.Sqrt(north[i] * north[i] + east[i] * east[i]);
            }
            double mean = (n > 0) ? sum / n : 0.0;

            lblInfo.Text = string.Format("Points: {0}  Mean distance: {1:F3} m", n, mean);

            DrawPlot(north, east);
        }

        #endregion

        #region 副程式

        void AddPoint(double lat, double lon)
        {
            if (this.IsDisposed)
            {
                return;
            }

            // The same marshalling as Form7.InvokeRadioButtonChecked: re-run on the window's
            // thread when called from the serial thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => AddPoint(lat, lon)));
                return;
            }

            livePoints.Add(new double[] { lat, lon });
            if (livePoints.Count > Math.Max(points, 0))
            {
                livePoints.RemoveRange(0, livePoints.Count - Math.Max(points, 0));
            }
            showTrack = false;

            UpdateImage();
        }

        /// <summary>
        /// "User" and "Get last point" use latitude and longitude, "Current" the newest point,
        /// "Center" the mean and "Median" the separate medians of latitude and longitude. With no
        /// point, the modes that need one fall back to latitude and longitude.
        /// </summary>
        void GetReference(List<double[]> pts, out double refLat, out double refLon)
        {
            refLat = latitude;
            refLon = longitude;

            if (pts.Count == 0)
            {
                return;
            }

            if (refMode == "Current")
            {
                refLat = pts[pts.Count - 1][0];
                refLon = pts[pts.Count - 1][1];
            }
            else if (refMode == "Center")
            {
                refLat = Acculat / pts.Count;
                refLon = Acculon / pts.Count;
            }
            else if (refMode == "Median")
            {
                List<double> lats = new List<double>();
                List<double> lons = new List<double>();
                foreach (double[] p in pts)
                {
                    lats.Add(p[0]);
                    lons.Add(p[1]);
                }
                refLat = Median(lats);
                refLon = Median(lons);
            }
        }

        static double Median(List<double> values)
        {
            values.Sort();
            int m = values.Count / 2;
            return (values.Count % 2 == 1) ? values[m] : (values[m - 1] + values[m]) / 2.0;
        }

        /// <summary>
        /// The outer circle stands for scale metres, the inner one for half of it. Points outside
        /// the picture are clipped.
        /// </summary>
        void DrawPlot(double[] north, double[] east)
        {
            int w = Math.Max(picDeviation.Width, 1);
            int h = Math.Max(picDeviation.Height, 1);
            Bitmap bmp = new Bitmap(w, h);

            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);

                float cx = w / 2f;
                float cy = h / 2f;
                float r = Math.Max(Math.Min(w, h) / 2f - 20f, 1f);

                g.DrawEllipse(Pens.Gray, cx - r, cy - r, 2 * r, 2 * r);
                g.DrawEllipse(Pens.LightGray, cx - r / 2, cy - r / 2, r, r);
                g.DrawLine(Pens.LightGray, cx - r, cy, cx + r, cy);
                g.DrawLine(Pens.LightGray, cx, cy - r, cx, cy + r);
                g.DrawString("N", this.Font, Brushes.Black, cx - 4, cy - r - 16);
                g.DrawString(scale + " m", this.Font, Brushes.Black, cx + r * 0.71f, cy - r * 0.71f - 12);

                // A scale of 0 or less has no size, so only the circles are drawn.
                if (scale > 0)
                {
                    double k = r / scale;
                    for (int i = 0; i < north.Length; i++)
                    {
                        double x = cx + east[i] * k;
                        double y = cy - north[i] * k;
                        if (x >= -2 && x <= w + 2 && y >= -2 && y <= h + 2)
                        {
                            g.FillEllipse(Brushes.Red, (float)x - 2, (float)y - 2, 4, 4);
                        }
                    }
                }
            }

            Image old = picDeviation.Image;
            picDeviation.Image = bmp;
            if (old != null)
            {
                old.Dispose();
            }
        }

        /// <summary>
        /// Takes the values Property saves, if the key exists. Values may be numbers (first run) or
        /// strings (saved by Property's OK); an empty or unreadable value keeps the default.
        /// </summary>
        void LoadRegistry()
        {
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\NaviViewerUb\\View");
            if (key == null)
            {
                return;
            }

            float f;
            int i;
            double d;
            if (float.TryParse(RegString(key, "Radius"), out f)) scale = f;
            if (int.TryParse(RegString(key, "Points"), out i)) points = i;
            if (double.TryParse(RegString(key, "Latitude"), out d)) latitude = d;
            if (double.TryParse(RegString(key, "Longitude"), out d)) longitude = d;

            string mode = RegString(key, "Mode");
            if (mode == "Current" || mode == "User" || mode == "Get last point" || mode == "Median" || mode == "Center")
            {
                refMode = mode;
            }

            key.Close();
        }

        static string RegString(Microsoft.Win32.RegistryKey key, string name)
        {
            object value = key.GetValue(name);
            return (value == null) ? "" : value.ToString();
        }

        #endregion

        #region Event

        private void btnProperty_Click(object sender, EventArgs e)
        {
            Property frm = new Property(this);
            frm.ShowDialog();
        }

        private void picDeviation_Resize(object sender, EventArgs e)
        {
            // The picture grows when the form is scaled to the system font, so the plot is drawn
            // again at the new size.
            UpdateImage();
        }

        /// <summary>
        /// frmTerminal opens the window only while opened is false, so closing resets it and deviationForm.
        /// </summary>
        private void Form4_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (form1 != null)
            {
                form1.opened = false;
                form1.deviationForm = null;
            }
        }

        #endregion
    }
}
