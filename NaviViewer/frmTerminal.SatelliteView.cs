/*
 * Draws a sky plot of satellites and a strip of satellite-ID chips into new bitmaps, then swaps
 * them into two picture boxes. It also updates the in-use count label and the fix-status label
 * from the parsed sentence objects (the GSV, GSA, GGA and RMC families) that the form holds as
 * shared state. DisplaySatellites rebuilds the sky plot only while the ToDisplay flag is set, and
 * clears the flag after a successful draw; the chip strip and the labels are rebuilt on every
 * call. DrawPen turns a signal-quality number into an outline pen for the sky plot. The com-port
 * helpers compare the serial port names now present with the combo box items, and repopulate and
 * reselect the list only when that set has changed. GetRegistryKey reads a port name through two
 * registry keys.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Text;
using System.Drawing;
using System.Linq;


 namespace NaviViewer
{
    public partial class frmTerminal : Form
    {
        /// <summary>
        /// Every chip row and sky-plot marker is placed from the current state of the sentence
        /// objects, so the same call twice with unchanged data produces identical images.
        /// </summary>
        private void DisplaySatellites()
        {
            // Centring both ways puts a label's middle on the given point, so an ID drawn at (x2,
            // y2) sits inside the 24-pixel disc whose top-left corner is (x2 - 12, y2 - 12).
            StringFormat drawFormat = new StringFormat();
            drawFormat.Alignment = StringAlignment.Center;
            drawFormat.LineAlignment = StringAlignment.Center;
            // drawBrush is reassigned for every satellite in the sky plot and reset to white
            // before the chip strip uses it.
            Brush drawBrush = Brushes.White;
            // One font and pen a call, disposed at the end; the brushes are the shared system ones.
            Font satFont = new Font("Verdana", 10, FontStyle.Regular), chipFont = new Font("Verdana", 8, FontStyle.Regular);
            // Black two-pixel outline shared by every chip in the lower strip.
            Pen chipPen = new Pen(Color.Black, 2);

            // ToDisplay is cleared only at the end of a successful draw, so an exception inside
            // the try leaves it set and the next call redraws the sky plot.
            if (ToDisplay)
            {
                // The bitmap has a fixed 342 by 342 size, while the centre and radius below come
                // from picSats, so markers line up with the bitmap's middle only when the picture
                // box has that size.
                bmSat = new Bitmap(342, 342);
                Graphics gr = Graphics.FromImage(bmSat);

                Pen p = new Pen(Color.White, 1);
                int x = picSats.Width / 2;
                int y = picSats.Height / 2;
                // R is the horizon radius, leaving 20 pixels of margin on each side; the division
                // is integer before conversion, e.g. a 342-pixel box gives (342 - 40) / 2 = 151
                // and a 341-pixel box gives 150.
                double R = (Math.Min(picSats.Height, picSats.Width) - 40) / 2;

                // DrawCircle runs in both branches; DrawCross is added only while lblE is visible.
                // Both receive the white pen p, which is disposed after the try.
                if (lblE.Visible)
                {
                    DrawCircle(p);
                    DrawCross(p);
                }
                else
                    DrawCircle(p);

                try
                {
                    double r; int x2, y2;
                    // The GPGSV list is drawn unconditionally; the other lists below depend on the
                    // GSA mode checks.
                    foreach (Satellite sat in GPGSV.Satellites.Values)
                    {
                        // Projection from elevation to distance from the centre: 0 degrees lands
                        // on the ring (r = R) and 90 degrees at the centre; with R = 151 an
                        // elevation of 60 gives r = 75.5.
                        r = Math.Cos(sat.Elevation * Math.PI / 180) * R;
                        // Azimuth runs clockwise from the top: 0 points straight up (y decreases)
                        // and 90 points right. E.g. with centre (171, 171), r = 75.5 and azimuth
                        // 90, the marker centre is (246, 171).
                        x2 = (int)(x + r * Math.Sin(sat.Azimuth * Math.PI / 180));
                        y2 = (int)(y - r * Math.Cos(sat.Azimuth * Math.PI / 180));

                        // Satellites marked Used get a white disc with a black ID; the others get
                        // a black disc with a silver ID, so the fill alone shows membership.
                        if (sat.Used)
                        {
                            drawBrush = Brushes.White;
                            gr.FillEllipse(drawBrush, x2 - 12, y2 - 12, 24, 24);
                            gr.DrawString(sat.Id.ToString(), satFont, Brushes.Black, new Point(x2, y2), drawFormat);
                        }
                        else
                        {
                            drawBrush = Brushes.Black;
                            gr.FillEllipse(drawBrush, x2 - 12, y2 - 12, 24, 24);
                            gr.DrawString(sat.Id.ToString(), satFont, Brushes.Silver, new Point(x2, y2), drawFormat);
                        }

                        // DrawPen returns a new Pen each time, so it is disposed right after the
                        // outline is drawn.
                        using (Pen pen = DrawPen(sat.SignalQuality)) gr.DrawEllipse(pen, x2 - 12, y2 - 12, 24, 24);
                    }

                    // While the GN solution is in mode 'A' or 'M', the GL, GB and GA lists are
                    // drawn as well, using the same projection.
                    if (GNGSA.Mode == 'A' || GNGSA.Mode == 'M')
                    {
                        foreach (Satellite sat in GLGSV.Satellites.Values)
                        {
                            r = Math.Cos(sat.Elevation * Math.PI / 180) * R;
                            x2 = (int)(x + r * Math.Sin(sat.Azimuth * Math.PI / 180));
                            y2 = (int)(y - r * Math.Cos(sat.Azimuth * Math.PI / 180));

                            if (sat.Used)
                            {
                                drawBrush = Brushes.White;
                                gr.FillEllipse(drawBrush, x2 - 12, y2 - 12, 24, 24);
                                gr.DrawString(sat.Id.ToString(), satFont, Brushes.Black, new Point(x2, y2), drawFormat);
                            }
                            else
                            {
                                drawBrush = Brushes.Black;
                                gr.FillEllipse(drawBrush, x2 - 12, y2 - 12, 24, 24);
                                gr.DrawString(sat.Id.ToString(), satFont, Brushes.Silver, new Point(x2, y2), drawFormat);
                            }

                            using (Pen pen = DrawPen(sat.SignalQuality)) gr.DrawEllipse(pen, x2 - 12, y2 - 12, 24, 24);
                        }

                        foreach (Satellite sat in GBGSV.Satellites.Values)
                        {
                            r = Math.Cos(sat.Elevation * Math.PI / 180) * R;
                            x2 = (int)(x + r * Math.Sin(sat.Azimuth * Math.PI / 180));
                            y2 = (int)(y - r * Math.Cos(sat.Azimuth * Math.PI / 180));

                            if (sat.Used)
                            {
                                // GB markers use orange and GA markers use cyan, the same colours
                                // as their rows in the chip strip.
                                drawBrush = Brushes.Orange;
                                gr.FillEllipse(drawBrush, x2 - 12, y2 - 12, 24, 24);
                                gr.DrawString(sat.Id.ToString(), satFont, Brushes.Black, new Point(x2, y2), drawFormat);
                            }
                            else
                            {
                                drawBrush = Brushes.Black;
                                gr.FillEllipse(drawBrush, x2 - 12, y2 - 12, 24, 24);
                                gr.DrawString(sat.Id.ToString(), satFont, Brushes.Orange, new Point(x2, y2), drawFormat);
                            }

                            using (Pen pen = DrawPen(sat.SignalQuality)) gr.DrawEllipse(pen, x2 - 12, y2 - 12, 24, 24);
                        }

                        foreach (Satellite sat in GAGSV.Satellites.Values)
                        {
                            r = Math.Cos(sat.Elevation * Math.PI / 180) * R;
                            x2 = (int)(x + r * Math.Sin(sat.Azimuth * Math.PI / 180));
                            y2 = (int)(y - r * Math.Cos(sat.Azimuth * Math.PI / 180));

                            if (sat.Used)
                            {
                                drawBrush = Brushes.Cyan;
                                gr.FillEllipse(drawBrush, x2 - 12, y2 - 12, 24, 24);
                                gr.DrawString(sat.Id.ToString(), satFont, Brushes.Black, new Point(x2, y2), drawFormat);
                            }
                            else
                            {
                                drawBrush = Brushes.Black;
                                gr.FillEllipse(drawBrush, x2 - 12, y2 - 12, 24, 24);
                                gr.DrawString(sat.Id.ToString(), satFont, Brushes.Cyan, new Point(x2, y2), drawFormat);
                            }

                            using (Pen pen = DrawPen(sat.SignalQuality)) gr.DrawEllipse(pen, x2 - 12, y2 - 12, 24, 24);
                        }
                    }

                    // Each GSA object's own mode also enables its list. When both the GN and GB
                    // checks pass, the GB markers are painted a second time at the same spots,
                    // which leaves the image unchanged.
                    if (GBGSA.Mode == 'A' || GBGSA.Mode == 'M')
                    {
                        foreach (Satellite sat in GBGSV.Satellites.Values)
                        {
                            r = Math.Cos(sat.Elevation * Math.PI / 180) * R;
                            x2 = (int)(x + r * Math.Sin(sat.Azimuth * Math.PI / 180));
                            y2 = (int)(y - r * Math.Cos(sat.Azimuth * Math.PI / 180));


                            if (sat.Used)
                            {
                                drawBrush = Brushes.Orange;
                                gr.FillEllipse(drawBrush, x2 - 12, y2 - 12, 24, 24);
                                gr.DrawString(sat.Id.ToString(), satFont, Brushes.Black, new Point(x2, y2), drawFormat);
                            }
                            else
                            {
                                drawBrush = Brushes.Black;
                                gr.FillEllipse(drawBrush, x2 - 12, y2 - 12, 24, 24);
                                gr.DrawString(sat.Id.ToString(), satFont, Brushes.Orange, new Point(x2, y2), drawFormat);
                            }


                            using (Pen pen = DrawPen(sat.SignalQuality)) gr.DrawEllipse(pen, x2 - 12, y2 - 12, 24, 24);
                        }
                    }

                    if (GAGSA.Mode == 'A' || GAGSA.Mode == 'M')
                    {
                        foreach (Satellite sat in GAGSV.Satellites.Values)
                        {
                            r = Math.Cos(sat.Elevation * Math.PI / 180) * R;
                            x2 = (int)(x + r * Math.Sin(sat.Azimuth * Math.PI / 180));
                            y2 = (int)(y - r * Math.Cos(sat.Azimuth * Math.PI / 180));

                            if (sat.Used)
                            {
                                drawBrush = Brushes.Cyan;
                                gr.FillEllipse(drawBrush, x2 - 12, y2 - 12, 24, 24);
                                gr.DrawString(sat.Id.ToString(), satFont, Brushes.Black, new Point(x2, y2), drawFormat);
                            }
                            else
                            {
                                drawBrush = Brushes.Black;
                                gr.FillEllipse(drawBrush, x2 - 12, y2 - 12, 24, 24);
                                gr.DrawString(sat.Id.ToString(), satFont, Brushes.Cyan, new Point(x2, y2), drawFormat);
                            }


                            using (Pen pen = DrawPen(sat.SignalQuality)) gr.DrawEllipse(pen, x2 - 12, y2 - 12, 24, 24);
                        }
                    }

                    if (GLGSA.Mode == 'A' || GLGSA.Mode == 'M')
                    {
                        foreach (Satellite sat in GLGSV.Satellites.Values)
                        {
                            r = Math.Cos(sat.Elevation * Math.PI / 180) * R;
                            x2 = (int)(x + r * Math.Sin(sat.Azimuth * Math.PI / 180));
                            y2 = (int)(y - r * Math.Cos(sat.Azimuth * Math.PI / 180));

                            if (sat.Used)
                            {
                                drawBrush = Brushes.White;
                                gr.FillEllipse(drawBrush, x2 - 12, y2 - 12, 24, 24);
                                gr.DrawString(sat.Id.ToString(), satFont, Brushes.Black, new Point(x2, y2), drawFormat);
                            }
                            else
                            {
                                drawBrush = Brushes.Black;
                                gr.FillEllipse(drawBrush, x2 - 12, y2 - 12, 24, 24);
                                gr.DrawString(sat.Id.ToString(), satFont, Brushes.Silver, new Point(x2, y2), drawFormat);
                            }


                            using (Pen pen = DrawPen(sat.SignalQuality)) gr.DrawEllipse(pen, x2 - 12, y2 - 12, 24, 24);
                        }
                    }

                    // The previous image is captured before the new bitmap is assigned, so the box
                    // never holds a disposed image.
                    Image old = picSats.Image;
                    picSats.Image = bmSat;
                    // The old bitmap is disposed on the window's thread, after any paint that uses it.
                    if (old != null) BeginInvoke(new Action(old.Dispose));

                    // Reached only after every list was drawn and the image swapped.
                    ToDisplay = false;


                }
                catch (Exception ex)
                {
                    // Any exception in the sky-plot drawing is only logged; the partly drawn
                    // bitmap is not assigned to picSats.
                    Debug("DisplaySatellites:" + ex.Message);
                }
                // Disposed outside the try, so the Graphics and pen are released whether or not
                // drawing failed.
                gr.Dispose();
                p.Dispose();
            }

            // The strip bitmap is a fixed 240 by 116. Chips are 20 pixels wide and step 14 pixels,
            // so neighbours overlap by 6, and 12 chips span 2 + 11 * 14 + 20 = 176 pixels.
            Bitmap bmSatView = new Bitmap(240, 116);

            Graphics gr1 = Graphics.FromImage(bmSatView);

            // Rows are offsets from this middle line: y1 - 50, y1 - 25, y1 and y1 + 25, chosen per
            // constellation below.
            int y1 = picSatView.Height / 2;

          


            // With a GN fix, the count is the number of nonzero GNGSA slots, e.g. {5, 12, 0, 25,
            // 0…} gives 3. Otherwise GPGGA's reported count is shown, and "0" when neither has
            // one.
            if (GNGGA.NumberOfSatellitesInUse != 0)
            {
                int num_used = 0;
                for (int i = 0; i < GNGSA.SatsInSolution.Length; i++)
                {
                    if (GNGSA.SatsInSolution[i] > 0)
                    {
                        num_used++;
                    }
                }
                myTextUI(num_used.ToString(), labelSatellitesInView);
            }
            else if (GPGGA.NumberOfSatellitesInUse != 0)
            {
                myTextUI(GPGGA.NumberOfSatellitesInUse.ToString(), labelSatellitesInView);
            }
            else
            {
                myTextUI("0", labelSatellitesInView);
            }

            // Undoes whatever colour the last sky-plot satellite left in drawBrush, so white chips
            // really are white.
            drawBrush = Brushes.White;

            // An exception, such as an index past the end of a SatsInSolution array, is logged and
            // ends chip drawing for this call; the fix label and the image swap below still run.
            try
            {

                // Only the first matching branch runs, in the order GP, GN, GB, GA, GL, so a GP
                // mode of 'A' or 'M' takes precedence over the GN layout.
                if (GPGSA.Mode == 'A' || GPGSA.Mode == 'M')
                {

                    // Slot i goes to column i of the y1 - 25 row, for as many slots as GPGGA
                    // reports in use; zero entries leave a gap.
                    for (int i = 0; i < GPGGA.NumberOfSatellitesInUse; i++)
                    {
                        if (GPGSA.SatsInSolution != null)
                        {
                            if (GPGSA.SatsInSolution[i] != 0)
                            {
                                gr1.DrawEllipse(chipPen, 2 + i * 14, y1 - 25, 20, 20);
                                gr1.FillEllipse(drawBrush, 2 + i * 14, y1 - 25, 20, 20);
                                gr1.DrawString(GPGSA.SatsInSolution[i].ToString(), chipFont, Brushes.Black, new Point(2 + i * 14 + 10, y1 + 10 - 25), drawFormat);
                            }
                        }
                    }
                    // Twelve fixed slots, where slot i maps to column i in three rows: GP at y1 -
                    // 25 (white), GA at y1 (cyan) and GB at y1 + 25 (orange). A null array skips
                    // its row.
                    for (int i = 0; i < 12; i++)
                    {
                        if (GPGSA.SatsInSolution != null)
                        {
                            if (GPGSA.SatsInSolution[i] != 0)
                            {
                                gr1.DrawEllipse(chipPen, 2 + i * 14, y1 - 25, 20, 20);
                                gr1.FillEllipse(drawBrush, 2 + i * 14, y1 - 25, 20, 20);
                                gr1.DrawString(GPGSA.SatsInSolution[i].ToString(), chipFont, Brushes.Black, new Point(2 + i * 14 + 10, y1 + 10 - 25), drawFormat);
                            }
                        }
                        if (GBGSA.SatsInSolution != null)
                        {
                            if (GBGSA.SatsInSolution[i] != 0)
                            {
                                gr1.DrawEllipse(chipPen, 2 + i * 14, y1 + 25, 20, 20);
                                gr1.FillEllipse(Brushes.Orange, 2 + i * 14, y1 + 25, 20, 20);
                                gr1.DrawString(GBGSA.SatsInSolution[i].ToString(), chipFont, Brushes.Black, new Point(2 + i * 14 + 10, y1 + 10 + 25), drawFormat);
                            }
                        }
                        if (GAGSA.SatsInSolution != null)
                        {
                            if (GAGSA.SatsInSolution[i] != 0)
                            {
                                gr1.DrawEllipse(chipPen, 2 + i * 14, y1, 20, 20);
                                gr1.FillEllipse(Brushes.Cyan, 2 + i * 14, y1, 20, 20);
                                gr1.DrawString(GAGSA.SatsInSolution[i].ToString(), chipFont, Brushes.Black, new Point(2 + i * 14 + 10, y1 + 10), drawFormat);
                            }
                        }
                    }
                }
                else if (GNGSA.Mode == 'A' || GNGSA.Mode == 'M')
                {
                    // The GN array is read as four blocks of 12. Slots 0–11 go to y1 - 50, 12–23
                    // to y1 - 25 (light blue), 24–35 to y1 + 25 (orange) and 36–47 to y1 (cyan).
                    // E.g. slot 27 lands in column 3, at x = 2 + 3 * 14 = 44.
                    for (int i = 0; i < 48; i++)
                    {
                        if (GNGSA.SatsInSolution != null)
                        {
                            if (GNGSA.SatsInSolution[i] != 0)
                            {
                                if ((i > 11) && (i < 24))
                                {
                                    gr1.DrawEllipse(chipPen, 2 + (i - 12) * 14, y1 - 25, 20, 20);
                                    gr1.FillEllipse(Brushes.LightBlue, 2 + (i - 12) * 14, y1 - 25, 20, 20);
                                    gr1.DrawString(GNGSA.SatsInSolution[i].ToString(), chipFont, Brushes.Black, new Point(2 + (i - 12) * 14 + 10, y1 - 25 + 10), drawFormat);
                                }
                                if ((i > 23) && (i < 36))
                                {
                                    gr1.DrawEllipse(chipPen, 2 + (i - 24) * 14, y1 + 25, 20, 20);
                                    gr1.FillEllipse(Brushes.Orange, 2 + (i - 24) * 14, y1 + 25, 20, 20);
                                    gr1.DrawString(GNGSA.SatsInSolution[i].ToString(), chipFont, Brushes.Black, new Point(2 + (i - 24) * 14 + 10, y1 + 10 + 25), drawFormat);
                                }
                                if ((i > 35) && (i < 48))
                                {
                                    // This block subtracts NP_MAX_CHAN to find its column, while
                                    // the other blocks subtract their literal start index.
                                    gr1.DrawEllipse(chipPen, 2 + (i - NP_MAX_CHAN) * 14, y1, 20, 20);
                                    gr1.FillEllipse(Brushes.Cyan, 2 + (i - NP_MAX_CHAN) * 14, y1, 20, 20);
                                    gr1.DrawString(GNGSA.SatsInSolution[i].ToString(), chipFont, Brushes.Black, new Point(2 + (i - NP_MAX_CHAN) * 14 + 10, y1 + 10), drawFormat);
                                }
                                //For GPS satellites IDs remain unchanged.
                                if (i < 12)
                                {
                                    gr1.DrawEllipse(chipPen, 2 + i * 14, y1 - 50, 20, 20);
                                    gr1.FillEllipse(drawBrush, 2 + i * 14, y1 - 50, 20, 20);
                                    gr1.DrawString(GNGSA.SatsInSolution[i].ToString(), chipFont, Brushes.Black, new Point(2 + i * 14 + 10, y1 + 10 - 50), drawFormat);
                                }
                            }
                        }
                    }
                }
                else if (GBGSA.Mode == 'A' || GBGSA.Mode == 'M')
                {

                    // GB alone uses a single orange row at y1, bounded by GBGGA's in-use count.
                    for (int i = 0; i < GBGGA.NumberOfSatellitesInUse; i++)
                    {
                        if (GBGSA.SatsInSolution != null)
                        {
                            if (GBGSA.SatsInSolution[i] != 0)
                            {
                                gr1.DrawEllipse(chipPen, 2 + i * 14, y1, 20, 20);
                                gr1.FillEllipse(Brushes.Orange, 2 + i * 14, y1, 20, 20);
                                gr1.DrawString(GBGSA.SatsInSolution[i].ToString(), chipFont, Brushes.Black, new Point(2 + i * 14 + 10, y1 + 10), drawFormat);
                            }
                        }
                    }
                }
                else if (GAGSA.Mode == 'A' || GAGSA.Mode == 'M')
                {

                    // GA alone scans a fixed 12 slots onto a cyan row at y1.
                    for (int i = 0; i < 12; i++)
                    {
                        if (GAGSA.SatsInSolution != null)
                        {
                            if (GAGSA.SatsInSolution[i] != 0)
                            {
                                gr1.DrawEllipse(chipPen, 2 + i * 14, y1, 20, 20);
                                gr1.FillEllipse(Brushes.Cyan, 2 + i * 14, y1, 20, 20);
                                gr1.DrawString(GAGSA.SatsInSolution[i].ToString(), chipFont, Brushes.Black, new Point(2 + i * 14 + 10, y1 + 10), drawFormat);
                            }
                        }
                    }
                }
                else if (GLGSA.Mode == 'A' || GLGSA.Mode == 'M')
                {

                    // GL alone uses a single white row at y1, bounded by GLGGA's in-use count.
                    for (int i = 0; i < GLGGA.NumberOfSatellitesInUse; i++)
                    {
                        if (GLGSA.SatsInSolution != null)
                        {
                            if (GLGSA.SatsInSolution[i] != 0)
                            {
                                gr1.DrawEllipse(chipPen, 2 + i * 14, y1, 20, 20);
                                gr1.FillEllipse(drawBrush, 2 + i * 14, y1, 20, 20);
                                gr1.DrawString(GLGSA.SatsInSolution[i].ToString(), chipFont, Brushes.Black, new Point(2 + i * 14 + 10, y1 + 10), drawFormat);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug("DisplayFixSatellites:" + ex.Message);
            }

            // A mode of 2 in any GSA object is checked first, so it wins over 3; e.g. GP = 3 and
            // GB = 2 shows "2D".
            if (GPGSA.mFixMode == 2 || GNGSA.mFixMode == 2 || GBGSA.mFixMode == 2 || GLGSA.mFixMode == 2 || GAGSA.mFixMode == 2)
            {
                myTextColorUI(Color.White, lblFixed);
                myTextUI("2D", lblFixed);
            }
            else if (GPGSA.mFixMode == 3 || GNGSA.mFixMode == 3 || GBGSA.mFixMode == 3 || GLGSA.mFixMode == 3 || GAGSA.mFixMode == 3)
            {
                myTextColorUI(Color.White, lblFixed);
                myTextUI("3D", lblFixed);
            }
            else if (GPRMC.DataValid == 'A' || GNRMC.DataValid == 'A' || GBRMC.DataValid == 'A' || GLRMC.DataValid == 'A')
            {
                myTextColorUI(Color.White, lblFixed);
                myTextUI("Fixed", lblFixed);
            }
            else
            {
                myTextColorUI(Color.Red, lblFixed);
                myTextUI("Non Fix", lblFixed);
            }


            // The per-call drawing objects are released only after all drawing and label updates
            // are done.
            gr1.Dispose();
            satFont.Dispose();
            chipFont.Dispose();
            chipPen.Dispose();
            drawFormat.Dispose();
            // Same swap as the sky plot, but it runs on every call, so a new strip bitmap replaces
            // the old one each time.
            Image oldView = picSatView.Image;
            picSatView.Image = bmSatView;
            if (oldView != null) BeginInvoke(new Action(oldView.Dispose));
        }

        /// <summary>
        /// Quality bands: 1–29 red, 30–39 yellow, 40–49 lime, 50 and up blue; zero or negative
        /// falls to silver. The caller owns the returned pen and must dispose it.
        /// </summary>
        private Pen DrawPen(int quality)
        {
            Pen p;
            if (quality > 0 && quality < 30)
                p = new Pen(Color.Red, 2);
            else if (quality >= 30 && quality < 40)
                p = new Pen(Color.Yellow, 2);
            else if (quality >= 40 && quality < 50)
                p = new Pen(Color.Lime, 2);
            else if (quality >= 50)
                p = new Pen(Color.Blue, 2);
            else
                p = new Pen(Color.Silver, 2);


            return p;
        }

        /// <summary>
        /// Each byte becomes two uppercase hex digits plus a space, so {0x0A, 0xFF} gives "0A FF "
        /// with a trailing space. The builder's capacity of three characters per byte matches that
        /// exactly.
        /// </summary>
        private string ByteArrayToHexString(byte[] data)
        {
            StringBuilder sb = new StringBuilder(data.Length * 3);
            foreach (byte b in data)
            {
                // Convert.ToString(b, 16) gives lowercase digits with no leading zero, e.g. 10 →
                // "a" → "0a" → "0a "; the uppercase conversion happens once at the end.
                sb.Append(Convert.ToString(b, 16).PadLeft(2, '0').PadRight(3, ' '));
            }
            return sb.ToString().ToUpper();
        }

        /// <summary>
        /// Refresh the list of available com ports
        /// </summary>
        private void RefreshComPortList()
        {
                // An empty or null result means the port set did not change, so the combo box is
                // left alone.
                string selected = "";
                if (comport != null)
                {
                    // With comport present, its open state decides whether the current selection
                    // is kept ahead of a newly added port.
                    selected = RefreshComPortList(cmbPortName.Items.Cast<string>(), cmbPortName.SelectedItem as string, comport.IsOpen);
                }
                else
                {
                    // Without a comport object, the port is treated as closed.
                    selected = RefreshComPortList(cmbPortName.Items.Cast<string>(), cmbPortName.SelectedItem as string, false);
                }

                // if there was an update, then update the control showing the user the available ports
                // if it fails, this normally means the port has disappeared (for example ANOTHER app opened the port ;) or was actually removed from the system...
                if (!String.IsNullOrEmpty(selected))
                {
                    // The list is rebuilt with OrderedPortNames so it matches the order used when
                    // choosing the selection; any failure while repopulating is swallowed.
                    try
                    {
                        cmbPortName.Items.Clear();
                        cmbPortName.Items.AddRange(OrderedPortNames());
                        cmbPortName.SelectedItem = selected;
                    }
                    catch { }
                }
        }

        // A single place where the ordering is set
        static string[] OrderedPortNames()
        {
            // Sorts by the number after the first three characters: COM3 has key 3 and COM10 has
            // key 10, so COM3 comes first, unlike a plain string sort. Names of three characters
            // or fewer, or with a non-numeric suffix, get key 0 and sort to the front, and ties
            // keep the order GetPortNames returned.
            return SerialPort.GetPortNames()
                .OrderBy(a => a.Length > 3 && int.TryParse(a.Substring(3), out int num) ? num : 0)
                .ToArray();
        }

        /// <summary>
        /// Returns null when the set of port names is unchanged; otherwise returns the name the
        /// combo box should select.
        /// </summary>
        string RefreshComPortList(IEnumerable<string> PreviousPortNames, string CurrentSelection, bool PortOpen)
        {
            string currentSelection = null;

            // Get the list of com ports available to this PC
            var ports = SerialPort.GetPortNames();
            // CurrentPortNo is refreshed on every call, even when nothing changed.
            CurrentPortNo = ports.Count();
            // work out if known port names have changed...
            bool updated = (PreviousPortNames.Except(ports).Count() > 0 || ports.Except(PreviousPortNames).Count() > 0);

            // if something changed
            if (updated)
            {
                // The new-port pick below reads GetPortNames again and takes the alphabetically
                // last addition, so if COM9 and COM10 both appear, "COM9" is chosen because '9'
                // sorts after '1'.
                ports = OrderedPortNames();

                // use the correct port name for anything new added
                var newest = SerialPort.GetPortNames().Except(PreviousPortNames).OrderBy(a => a).LastOrDefault();

                // if the port is open, use it as the default, otherwise try the new item, then last selection, then first in the list
                if (PortOpen)
                {
                    // An open port keeps its selection while it still exists, then falls back to a
                    // new port, then to the last name in numeric order; with no ports at all the
                    // result is null.
                    if (ports.Contains(CurrentSelection)) currentSelection = CurrentSelection;
                    else if (!String.IsNullOrEmpty(newest)) currentSelection = newest;
                    else currentSelection = ports.LastOrDefault();
                }
                else
                {
                    // A closed port prefers a newly added name over the previous selection.
                    if (!String.IsNullOrEmpty(newest)) currentSelection = newest;
                    else if (ports.Contains(CurrentSelection)) currentSelection = CurrentSelection;
                    else currentSelection = ports.LastOrDefault();
                }
            }

            return currentSelection;
        }

        /// <summary>
        /// Reads the integer value Count under the named service key and takes the entry named
        /// Count - 1. For example, with Count = 3 it reads value "2", appends it to the Enum path
        /// with "Device Parameters", and returns that key's PortName. Null is returned if either
        /// key is missing or Count is 0.
        /// </summary>
        public string GetRegistryKey()
        {
            // This finds the last added USB device

            //This is location of USB connect ports on registry
            string mRegistrykey;
            string mRegistryEntry;
            string mDeviceName;
            int mDeviceCount;

            string mLocation = "SYSTEM\\CurrentControlSet\\Services\\Ser2pl\\Enum";
            RegistryKey lModel1 = Registry.LocalMachine;
            RegistryKey lModelKey1 = lModel1.OpenSubKey(mLocation);

            string portname = null;
            if (lModelKey1 != null)
            {
                // The cast requires Count to be stored as a 32-bit integer value; a missing or
                // differently typed value throws here.
                mDeviceCount = (int)lModelKey1.GetValue("Count");

                if (mDeviceCount > 0)
                {
                    // Entries are named by their index as a string, so the highest index is read.
                    mRegistryEntry = (string)lModelKey1.GetValue((mDeviceCount - 1).ToString());

                    mRegistrykey = "SYSTEM\\CurrentControlSet\\Enum\\" + mRegistryEntry + "\\Device Parameters\\";

                    RegistryKey lModel = Registry.LocalMachine;
                    RegistryKey lModelKey = lModel.OpenSubKey(mRegistrykey);

                    if (lModelKey != null)
                    {
                        mDeviceName = (string)lModelKey.GetValue("PortName");

                        portname = mDeviceName;
                        // Each opened key is closed once its value has been read.
                        lModelKey.Close();
                    }
                }
                lModelKey1.Close();
            }
            return portname;
        }
    }
}
