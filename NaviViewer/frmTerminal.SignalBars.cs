/*
 * Draws a per-satellite signal bar chart into the picSNR PictureBox from four satellite lists, one
 * each in GPGSV, GLGSV, GBGSV and GAGSV, and the Mode characters of five GSA objects. A first pass
 * finds the largest signal value for scaling. A second pass counts the non-zero bars and sets the
 * bar widths. A third pass draws the rows of bars and the axes onto a new bitmap, which then
 * replaces the shown image. The satellite lists and the ToDisplaySNR flag are shared with the rest
 * of the form: this method only reads and clears the lists, and it resets the flag after a
 * finished frame.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace NaviViewer
{
    public partial class frmTerminal : Form
    {
        /// <summary>
        /// Renders one frame of the signal-strength chart into picSNR, then empties the four
        /// satellite lists so the next frame starts from fresh sentences. It does nothing unless
        /// ToDisplaySNR is set, and it clears that flag only after a full draw.
        /// </summary>
        private void DisplaySNR()
        {
            // One StringFormat is shared by every label, and it centres the text both ways on the
            // point given to DrawString. The value and id labels therefore sit centred over and
            // under each bar.
            var sf = new System.Drawing.StringFormat();
            sf.Alignment = System.Drawing.StringAlignment.Center;
            sf.LineAlignment = System.Drawing.StringAlignment.Center;
            if (ToDisplaySNR == true)
            {
                // GPS bars get their own scale from GPVmaxSNR. The other systems share SVmaxSNR,
                // so their bar heights can be compared with each other but not with the GPS row.
                float GPVmaxSNR = 0;
                float SVmaxSNR = 0;
                // ToArray iterates over an array copy of the values, not over the dictionary
                // itself. Both maxima start at 0, so a list that is empty or all zero leaves its
                // maximum at 0.
                foreach (Satellite sat in GPGSV.Satellites.Values.ToArray())
                {
                    if (GPVmaxSNR < System.Convert.ToSingle(sat.SignalQuality))
                    {
                        GPVmaxSNR = System.Convert.ToSingle(sat.SignalQuality);
                    }
                }
                // A GNGSA mode of 'A' or 'M' feeds GLONASS, BeiDou and Galileo into the shared
                // maximum. A system can be counted again by its own GSA block below; that makes no
                // difference to a maximum.
                if (GNGSA.Mode == 'A' || GNGSA.Mode == 'M')
                {
                    foreach (Satellite sat in GLGSV.Satellites.Values.ToArray())
                    {
                        if (SVmaxSNR < System.Convert.ToSingle(sat.SignalQuality))
                        {
                            SVmaxSNR = System.Convert.ToSingle(sat.SignalQuality);
                        }
                    }
                    foreach (Satellite sat in GBGSV.Satellites.Values.ToArray())
                    {
                        if (SVmaxSNR < System.Convert.ToSingle(sat.SignalQuality))
                        {
                            SVmaxSNR = System.Convert.ToSingle(sat.SignalQuality);
                        }
                    }
                    foreach (Satellite sat in GAGSV.Satellites.Values.ToArray())
                    {
                        if (SVmaxSNR < System.Convert.ToSingle(sat.SignalQuality))
                        {
                            SVmaxSNR = System.Convert.ToSingle(sat.SignalQuality);
                        }
                    }
                }
                // The single-system blocks are independent ifs, not else-ifs. Any mix of active
                // modes adds its lists into the same SVmaxSNR.
                if (GBGSA.Mode == 'A' || GBGSA.Mode == 'M')
                {
                    foreach (Satellite sat in GBGSV.Satellites.Values.ToArray())
                    {
                        if (SVmaxSNR < System.Convert.ToSingle(sat.SignalQuality))
                        {
                            SVmaxSNR = System.Convert.ToSingle(sat.SignalQuality);
                        }
                    }
                }
                if (GAGSA.Mode == 'A' || GAGSA.Mode == 'M')
                {
                    foreach (Satellite sat in GAGSV.Satellites.Values.ToArray())
                    {
                        if (SVmaxSNR < System.Convert.ToSingle(sat.SignalQuality))
                        {
                            SVmaxSNR = System.Convert.ToSingle(sat.SignalQuality);
                        }
                    }
                }
                if (GLGSA.Mode == 'A' || GLGSA.Mode == 'M')
                {
                    foreach (Satellite sat in GLGSV.Satellites.Values.ToArray())
                    {
                        if (SVmaxSNR < System.Convert.ToSingle(sat.SignalQuality))
                        {
                            SVmaxSNR = System.Convert.ToSingle(sat.SignalQuality);
                        }
                    }
                }
                {
                    // The canvas is 216 by 400 px, but nothing is drawn below y = 240. The chart
                    // uses x from 2 (left axis) to 215 (right axis).
                    var img = new System.Drawing.Bitmap(216, 400);
                    using (System.Drawing.Graphics gra = System.Drawing.Graphics.FromImage(img))
                    {
                        gra.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
                        gra.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                        // Clearing to the system Control colour lets the chart blend with the
                        // form's background.
                        gra.Clear(System.Drawing.SystemColors.Control);
                        // This check runs after the bitmap is created. On this path nothing is
                        // assigned to picSNR, so the previous image stays on screen and the new
                        // one is disposed.
                        if (GPGSV.Satellites.Values.Count == 0 && GLGSV.Satellites.Values.Count == 0 && GBGSV.Satellites.Values.Count == 0 && GAGSV.Satellites.Values.Count == 0)
                        {
                            img.Dispose();
                            return;
                        }
                        {
                            float x = 0;
                            float y = 0;
                            // The counters include only satellites with a non-zero SignalQuality,
                            // which are the only ones drawn below. Zero-signal entries therefore
                            // take no horizontal space.
                            int gpsBars = 0;
                            int glonassBars = 0;
                            int beidouBars = 0;
                            int galileoBars = 0;
                            // These loops read the live dictionaries with no ToArray copy, unlike
                            // the maximum pass above.
                            foreach (Satellite sat in GPGSV.Satellites.Values)
                            {
                                if (sat.SignalQuality != 0)
                                {
                                    gpsBars = gpsBars + 1;
                                }
                            }
                            foreach (Satellite sat in GLGSV.Satellites.Values)
                            {
                                if (sat.SignalQuality != 0)
                                {
                                    glonassBars = glonassBars + 1;
                                }
                            }
                            foreach (Satellite sat in GBGSV.Satellites.Values)
                            {
                                if (sat.SignalQuality != 0)
                                {
                                    beidouBars = beidouBars + 1;
                                }
                            }
                            foreach (Satellite sat in GAGSV.Satellites.Values)
                            {
                                if (sat.SignalQuality != 0)
                                {
                                    galileoBars = galileoBars + 1;
                                }
                            }
                            // Each bar takes two slots of width x, a gap then the bar, so n bars
                            // need 2·n·x px. Up to 8 bars use a fixed 13 px width, since 8·2·13 =
                            // 208 fits in 214. Above 8 the width shrinks, and the division is
                            // integer division: for 10 GPS bars, 214 / 20 = 10, not 10.7.
                            if (gpsBars > 8)
                            {
                                // Example: 20 GPS bars gives 214 / 40 = 5 (integer), so x = 5.0
                                // and the row spans 2 + 20·2·5 = 202 px.
                                x = 214 / (gpsBars * 2);
                            }
                            else
                            {
                                x = 13;
                            }
                            // Only one shared width y is used for every non-GPS row. In combined
                            // mode it follows the system with the most bars, GLONASS before
                            // BeiDou before Galileo on a tie, so every row fits the canvas.
                            if (GNGSA.Mode == 'A' || GNGSA.Mode == 'M')
                            {
                                // The >= comparisons give the tie order. With 12 GLONASS, 12
                                // BeiDou and 9 Galileo bars, the GLONASS branch wins and y = 214 /
                                // 24 = 8.
                                if (glonassBars > 8 && glonassBars >= beidouBars && glonassBars >= galileoBars)
                                {
                                    y = 214 / (glonassBars * 2);
                                }
                                else if (beidouBars > 8 && beidouBars >= galileoBars)
                                {
                                    // This branch runs only when GLONASS did not win, either
                                    // because it has 8 bars or fewer or because it has fewer bars
                                    // than another system. Example: GLONASS 5, BeiDou 10, Galileo
                                    // 10 gives y = 214 / 20 = 10.
                                    y = 214 / (beidouBars * 2);
                                }
                                else if (galileoBars > 8)
                                {
                                    y = 214 / (galileoBars * 2);
                                }
                                else
                                {
                                    y = 13;
                                }
                            }
                            // Each single-system block overwrites y, so when several modes are
                            // active the last matching block sets the width: GLONASS over Galileo
                            // over BeiDou over GNGSA.
                            if (GBGSA.Mode == 'A' || GBGSA.Mode == 'M')
                            {
                                if (beidouBars > 8)
                                {
                                    y = 214 / (beidouBars * 2);
                                }
                                else
                                {
                                    y = 13;
                                }
                            }
                            if (GAGSA.Mode == 'A' || GAGSA.Mode == 'M')
                            {
                                if (galileoBars > 8)
                                {
                                    y = 214 / (galileoBars * 2);
                                }
                                else
                                {
                                    y = 13;
                                }
                            }
                            // Example: GLGSA active with 9 GLONASS bars gives y = 214 / 18 = 11.
                            // Any value set by the earlier blocks is replaced.
                            if (GLGSA.Mode == 'A' || GLGSA.Mode == 'M')
                            {
                                if (glonassBars > 8)
                                {
                                    y = 214 / (glonassBars * 2);
                                }
                                else
                                {
                                    y = 13;
                                }
                            }
                            {
                                // startpoint.X is the left edge of the current two-slot cell, and
                                // the bar is drawn one slot to its right. startpoint.Y is
                                // recomputed as the bar top for every satellite.
                                var startpoint = new System.Drawing.PointF(2, 0);

                                {
                                    float h;
                                    if (GLGSV.Satellites.Values.Count != 0)
                                    {
                                        h = GPGSV.Satellites.Values.Count + GLGSV.Satellites.Values.Count;
                                    }
                                    else if (GBGSV.Satellites.Values.Count != 0)
                                    {
                                        h = GPGSV.Satellites.Values.Count + GBGSV.Satellites.Values.Count;
                                    }
                                    else if (GAGSV.Satellites.Values.Count != 0)
                                    {
                                        h = GPGSV.Satellites.Values.Count + GAGSV.Satellites.Values.Count;
                                    }
                                    // Any exception from the drawing loops is caught and logged.
                                    // Execution then continues to the axes and the image swap, so
                                    // a partly drawn frame is still shown and the lists are still
                                    // cleared.
                                    try
                                    {
                                        // The GPS row has its baseline at y = 60 and is at most 40
                                        // px tall. Above it, up to 20 px stay free for the value
                                        // labels.
                                        foreach (Satellite sat in GPGSV.Satellites.Values)
                                        {
                                            if (sat.SignalQuality != 0)
                                            {
                                                // Bar height is the signal scaled to 40 px at the
                                                // row maximum. Example: SNR 30 with GPVmaxSNR 45
                                                // gives h = 30·40/45 ≈ 26.67.
                                                h = System.Convert.ToSingle(sat.SignalQuality) * 40 / GPVmaxSNR;
                                                // The top edge is the baseline minus the height.
                                                // With h ≈ 26.67 the bar spans y ≈ 33.33 to 60.
                                                startpoint.Y = 60 - h;
                                                // The fill colour comes from GetChartItemColor,
                                                // which takes the signal as an Int16. The bar starts
                                                // one slot width to the right of startpoint.X,
                                                // leaving a gap before it.
                                                gra.FillRectangle(new System.Drawing.SolidBrush(GetChartItemColor(System.Convert.ToInt16(sat.SignalQuality))), startpoint.X + x, startpoint.Y, x, h);
                                                // Ids 193 to 202 get an 8 px purple band along the
                                                // bottom of the bar, drawn over the signal colour.
                                                // The id range tests do not overlap, so a bar gets
                                                // at most one band.
                                                if (sat.Id >= 193 && sat.Id <= 202)
                                                {
                                                    gra.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.Purple), startpoint.X + x, startpoint.Y + h - 8, x, 8);
                                                }
                                                // Ids 33 to 64 get the same 8 px band in blue. Other
                                                // GPS-row ids keep only the signal colour.
                                                if (sat.Id >= 33 && sat.Id <= 64)
                                                {
                                                    gra.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.Blue), startpoint.X + x, startpoint.Y + h - 8, x, 8);
                                                }
                                                // The black outline is drawn after the fills so the
                                                // band does not cover the border.
                                                gra.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Black, 1), startpoint.X + x, startpoint.Y, x, h);
                                                // The signal value label is centred horizontally on
                                                // the bar (X + x + x/2) and 5 px above its top.
                                                // Example with x = 13 on the first bar: 2 + 13 + 6.5
                                                // = 21.5.
                                                gra.DrawString(System.Convert.ToInt16(sat.SignalQuality).ToString(), new System.Drawing.Font("Verdana", 7, System.Drawing.FontStyle.Regular), new System.Drawing.SolidBrush(System.Drawing.Color.Black), new System.Drawing.PointF(startpoint.X + x + x / 2, startpoint.Y - 5), sf);
                                                // The satellite id label is centred 7 px below the
                                                // bar bottom, which is the row baseline, so it falls
                                                // in the strip under the axis line.
                                                gra.DrawString(System.Convert.ToInt16(sat.Id).ToString(), new System.Drawing.Font("Verdana", 7, System.Drawing.FontStyle.Regular), new System.Drawing.SolidBrush(System.Drawing.Color.Black), new System.Drawing.PointF(startpoint.X + x + x / 2, startpoint.Y + h + 7), sf);
                                                // Each bar moves the cursor by two slots. Example
                                                // with x = 13: cells start at 2, 28, 54, and so on,
                                                // with bars at 15, 41, 67.
                                                startpoint.X = startpoint.X + x * 2;
                                            }
                                        }
                                        // Every row starts again at the left axis, since each row
                                        // loop leaves startpoint.X after its last bar.
                                        startpoint.X = 2;
                                        // In combined mode three rows are drawn, all sharing width
                                        // y and scale SVmaxSNR. GLONASS has its baseline at 120,
                                        // Galileo at 180 and BeiDou at 240.
                                        if (GNGSA.Mode == 'A' || GNGSA.Mode == 'M')
                                        {
                                            // Only GLONASS satellites with ids 65 to 88 get the
                                            // light-blue band. Other ids in this list get just the
                                            // signal colour and outline.
                                            foreach (Satellite sat in GLGSV.Satellites.Values)
                                            {
                                                if (sat.SignalQuality != 0)
                                                {
                                                    // SVmaxSNR is the largest signal across all the
                                                    // non-GPS lists that were included. The tallest bar
                                                    // among them reaches the full 40 px, and the others
                                                    // are shorter in proportion.
                                                    h = System.Convert.ToSingle(sat.SignalQuality) * 40 / SVmaxSNR;
                                                    // The baseline at 120 matches the horizontal axis
                                                    // drawn there after the loops.
                                                    startpoint.Y = 120 - h;
                                                    gra.FillRectangle(new System.Drawing.SolidBrush(GetChartItemColor(System.Convert.ToInt16(sat.SignalQuality))), startpoint.X + y, startpoint.Y, y, h);
                                                    if (sat.Id >= 65 && sat.Id <= 88)
                                                    {
                                                        gra.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.LightBlue), startpoint.X + y, startpoint.Y + h - 8, y, 8);
                                                    }
                                                    gra.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Black, 1), startpoint.X + y, startpoint.Y, y, h);
                                                    gra.DrawString(System.Convert.ToInt16(sat.SignalQuality).ToString(), new System.Drawing.Font("Verdana", 7, System.Drawing.FontStyle.Regular), new System.Drawing.SolidBrush(System.Drawing.Color.Black), new System.Drawing.PointF(startpoint.X + y + y / 2, startpoint.Y - 5), sf);
                                                    gra.DrawString(System.Convert.ToInt16(sat.Id).ToString(), new System.Drawing.Font("Verdana", 7, System.Drawing.FontStyle.Regular), new System.Drawing.SolidBrush(System.Drawing.Color.Black), new System.Drawing.PointF(startpoint.X + y + y / 2, startpoint.Y + h + 7), sf);
                                                    startpoint.X = startpoint.X + y * 2;
                                                }
                                            }
                                            startpoint.X = 2;
                                            // Every BeiDou bar gets an orange band, with no id
                                            // test.
                                            foreach (Satellite sat in GBGSV.Satellites.Values)
                                            {
                                                if (sat.SignalQuality != 0)
                                                {
                                                    h = System.Convert.ToSingle(sat.SignalQuality) * 40 / SVmaxSNR;
                                                    // BeiDou sits on the lowest baseline, 240, which is
                                                    // the bottom horizontal axis line.
                                                    startpoint.Y = 240 - h;
                                                    gra.FillRectangle(new System.Drawing.SolidBrush(GetChartItemColor(System.Convert.ToInt16(sat.SignalQuality))), startpoint.X + y, startpoint.Y, y, h);
                                                    gra.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.Orange), startpoint.X + y, startpoint.Y + h - 8, y, 8);
                                                    gra.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Black, 1), startpoint.X + y, startpoint.Y, y, h);
                                                    gra.DrawString(System.Convert.ToInt16(sat.SignalQuality).ToString(), new System.Drawing.Font("Verdana", 7, System.Drawing.FontStyle.Regular), new System.Drawing.SolidBrush(System.Drawing.Color.Black), new System.Drawing.PointF(startpoint.X + y + y / 2, startpoint.Y - 5), sf);
                                                    gra.DrawString(System.Convert.ToInt16(sat.Id).ToString(), new System.Drawing.Font("Verdana", 7, System.Drawing.FontStyle.Regular), new System.Drawing.SolidBrush(System.Drawing.Color.Black), new System.Drawing.PointF(startpoint.X + y + y / 2, startpoint.Y + h + 7), sf);
                                                    startpoint.X = startpoint.X + y * 2;
                                                }
                                            }
                                            startpoint.X = 2;
                                            // Every Galileo bar gets a cyan band, with no id test.
                                            // In combined mode this row sits between GLONASS and
                                            // BeiDou.
                                            foreach (Satellite sat in GAGSV.Satellites.Values)
                                            {
                                                if (sat.SignalQuality != 0)
                                                {
                                                    h = System.Convert.ToSingle(sat.SignalQuality) * 40 / SVmaxSNR;
                                                    // The baseline at 180 puts the Galileo row in the
                                                    // third band of the chart.
                                                    startpoint.Y = 180 - h;
                                                    gra.FillRectangle(new System.Drawing.SolidBrush(GetChartItemColor(System.Convert.ToInt16(sat.SignalQuality))), startpoint.X + y, startpoint.Y, y, h);
                                                    gra.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.Cyan), startpoint.X + y, startpoint.Y + h - 8, y, 8);
                                                    gra.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Black, 1), startpoint.X + y, startpoint.Y, y, h);
                                                    gra.DrawString(System.Convert.ToInt16(sat.SignalQuality).ToString(), new System.Drawing.Font("Verdana", 7, System.Drawing.FontStyle.Regular), new System.Drawing.SolidBrush(System.Drawing.Color.Black), new System.Drawing.PointF(startpoint.X + y + y / 2, startpoint.Y - 5), sf);
                                                    gra.DrawString(System.Convert.ToInt16(sat.Id).ToString(), new System.Drawing.Font("Verdana", 7, System.Drawing.FontStyle.Regular), new System.Drawing.SolidBrush(System.Drawing.Color.Black), new System.Drawing.PointF(startpoint.X + y + y / 2, startpoint.Y + h + 7), sf);
                                                    startpoint.X = startpoint.X + y * 2;
                                                }
                                            }
                                            // The reset lets any single-system row drawn next
                                            // begin at the left axis.
                                            startpoint.X = 2;
                                        }
                                        if (GBGSA.Mode == 'A' || GBGSA.Mode == 'M')
                                        {
                                            // Each row above ends with startpoint.X back at 2, so
                                            // this loop starts at the left axis.
                                            foreach (Satellite sat in GBGSV.Satellites.Values)
                                            {
                                                if (sat.SignalQuality != 0)
                                                {
                                                    // The single-system rows share the baseline at 120
                                                    // with each other and with the combined GLONASS row,
                                                    // so when more than one mode is active their bars
                                                    // are drawn in the same band.
                                                    h = System.Convert.ToSingle(sat.SignalQuality) * 40 / SVmaxSNR;
                                                    // The row spans y = 80 to 120 at most, the same
                                                    // height band as the GLONASS row in combined mode.
                                                    startpoint.Y = 120 - h;
                                                    gra.FillRectangle(new System.Drawing.SolidBrush(GetChartItemColor(System.Convert.ToInt16(sat.SignalQuality))), startpoint.X + y, startpoint.Y, y, h);
                                                    gra.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.Orange), startpoint.X + y, startpoint.Y + h - 8, y, 8);
                                                    gra.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Black, 1), startpoint.X + y, startpoint.Y, y, h);
                                                    gra.DrawString(System.Convert.ToInt16(sat.SignalQuality).ToString(), new System.Drawing.Font("Verdana", 7, System.Drawing.FontStyle.Regular), new System.Drawing.SolidBrush(System.Drawing.Color.Black), new System.Drawing.PointF(startpoint.X + y + y / 2, startpoint.Y - 5), sf);
                                                    gra.DrawString(System.Convert.ToInt16(sat.Id).ToString(), new System.Drawing.Font("Verdana", 7, System.Drawing.FontStyle.Regular), new System.Drawing.SolidBrush(System.Drawing.Color.Black), new System.Drawing.PointF(startpoint.X + y + y / 2, startpoint.Y + h + 7), sf);
                                                    startpoint.X = startpoint.X + y * 2;
                                                }
                                            }
                                        }
                                        // The Galileo-only row draws at baseline 120, not 180. It
                                        // keeps the cyan band from the combined layout.
                                        if (GAGSA.Mode == 'A' || GAGSA.Mode == 'M')
                                        {
                                            foreach (Satellite sat in GAGSV.Satellites.Values)
                                            {
                                                if (sat.SignalQuality != 0)
                                                {
                                                    h = System.Convert.ToSingle(sat.SignalQuality) * 40 / SVmaxSNR;
                                                    startpoint.Y = 120 - h;
                                                    gra.FillRectangle(new System.Drawing.SolidBrush(GetChartItemColor(System.Convert.ToInt16(sat.SignalQuality))), startpoint.X + y, startpoint.Y, y, h);
                                                    gra.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.Cyan), startpoint.X + y, startpoint.Y + h - 8, y, 8);
                                                    gra.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Black, 1), startpoint.X + y, startpoint.Y, y, h);
                                                    gra.DrawString(System.Convert.ToInt16(sat.SignalQuality).ToString(), new System.Drawing.Font("Verdana", 7, System.Drawing.FontStyle.Regular), new System.Drawing.SolidBrush(System.Drawing.Color.Black), new System.Drawing.PointF(startpoint.X + y + y / 2, startpoint.Y - 5), sf);
                                                    gra.DrawString(System.Convert.ToInt16(sat.Id).ToString(), new System.Drawing.Font("Verdana", 7, System.Drawing.FontStyle.Regular), new System.Drawing.SolidBrush(System.Drawing.Color.Black), new System.Drawing.PointF(startpoint.X + y + y / 2, startpoint.Y + h + 7), sf);
                                                    startpoint.X = startpoint.X + y * 2;
                                                }
                                            }
                                        }
                                        // The GLONASS-only row repeats the combined GLONASS
                                        // drawing, with the same 65 to 88 id test for the
                                        // light-blue band.
                                        if (GLGSA.Mode == 'A' || GLGSA.Mode == 'M')
                                        {
                                            foreach (Satellite sat in GLGSV.Satellites.Values)
                                            {
                                                if (sat.SignalQuality != 0)
                                                {
                                                    h = System.Convert.ToSingle(sat.SignalQuality) * 40 / SVmaxSNR;
                                                    startpoint.Y = 120 - h;
                                                    gra.FillRectangle(new System.Drawing.SolidBrush(GetChartItemColor(System.Convert.ToInt16(sat.SignalQuality))), startpoint.X + y, startpoint.Y, y, h);
                                                    if (sat.Id >= 65 && sat.Id <= 88)
                                                    {
                                                        gra.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.LightBlue), startpoint.X + y, startpoint.Y + h - 8, y, 8);
                                                    }
                                                    gra.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Black, 1), startpoint.X + y, startpoint.Y, y, h);
                                                    gra.DrawString(System.Convert.ToInt16(sat.SignalQuality).ToString(), new System.Drawing.Font("Verdana", 7, System.Drawing.FontStyle.Regular), new System.Drawing.SolidBrush(System.Drawing.Color.Black), new System.Drawing.PointF(startpoint.X + y + y / 2, startpoint.Y - 5), sf);
                                                    gra.DrawString(System.Convert.ToInt16(sat.Id).ToString(), new System.Drawing.Font("Verdana", 7, System.Drawing.FontStyle.Regular), new System.Drawing.SolidBrush(System.Drawing.Color.Black), new System.Drawing.PointF(startpoint.X + y + y / 2, startpoint.Y + h + 7), sf);
                                                    startpoint.X = startpoint.X + y * 2;
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        // Only the exception message is passed on, with a prefix
                                        // naming this method. The stack trace is not kept.
                                        Debug("DisplaySNR:" + e.Message);
                                    }
                                    // The axes are drawn after the bars, so they sit on top of any
                                    // bar edges at the baselines. This vertical line from 0 to 120
                                    // is covered again by the longer lines that follow.
                                    gra.DrawLine(new System.Drawing.Pen(System.Drawing.Color.Black, 2), new System.Drawing.Point(2, 0), new System.Drawing.Point(2, 120));
                                    gra.DrawLine(new System.Drawing.Pen(System.Drawing.Color.Black, 2), new System.Drawing.Point(2, 60), new System.Drawing.Point(216, 60));
                                    gra.DrawLine(new System.Drawing.Pen(System.Drawing.Color.Black, 2), new System.Drawing.Point(2, 120), new System.Drawing.Point(216, 120));
                                    // The vertical axis at x = 2 is drawn three times, to 120, 180
                                    // and 240. Only the longest one, to 240, shows.
                                    gra.DrawLine(new System.Drawing.Pen(System.Drawing.Color.Black, 2), new System.Drawing.Point(2, 0), new System.Drawing.Point(2, 180));
                                    gra.DrawLine(new System.Drawing.Pen(System.Drawing.Color.Black, 2), new System.Drawing.Point(2, 0), new System.Drawing.Point(2, 240));
                                    gra.DrawLine(new System.Drawing.Pen(System.Drawing.Color.Black, 2), new System.Drawing.Point(2, 180), new System.Drawing.Point(216, 180));
                                    gra.DrawLine(new System.Drawing.Pen(System.Drawing.Color.Black, 2), new System.Drawing.Point(2, 240), new System.Drawing.Point(216, 240));
                                    // The right border at x = 215 runs the full chart height, 0 to
                                    // 240. The horizontal lines run to 216, the canvas edge.
                                    gra.DrawLine(new System.Drawing.Pen(System.Drawing.Color.Black, 2), new System.Drawing.Point(215, 0), new System.Drawing.Point(215, 240));
                                    // The bitmap goes to the PictureBox without being disposed
                                    // here, because the control keeps displaying it. The one it
                                    // replaces is disposed on the window's thread, after any
                                    // paint that uses it.
                                    System.Drawing.Image old = picSNR.Image;
                                    picSNR.Image = img;
                                    if (old != null) BeginInvoke(new Action(old.Dispose));
                                    // Clearing the four dictionaries here means the next frame
                                    // shows only satellites reported after this point.
                                    GPGSV.Satellites.Clear();
                                    GLGSV.Satellites.Clear();
                                    GBGSV.Satellites.Clear();
                                    GAGSV.Satellites.Clear();
                                    // Resetting the flag here means a later call draws nothing
                                    // until other code sets ToDisplaySNR again. The early return
                                    // for empty lists skips this line, so the flag stays set.
                                    ToDisplaySNR = false;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
