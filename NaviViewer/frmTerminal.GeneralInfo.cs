/*
 * Refreshes the form's labels with position, altitude, date and time, course, speed and precision
 * values taken from the GGA, RMC and GSA objects of several constellations. It also appends
 * curnmea to WriteFile2 when logging is on and a speed is over the limit. Each group of blocks
 * writes to the same set of labels, so a later valid source overwrites an earlier one. Any
 * exception is reported through Debug, and the rest of the update is skipped.
 */
using System;
using System.Globalization;
using System.IO.Ports;
using System.Net.Sockets;
using System.Windows.Forms;

namespace NaviViewer
{
    public partial class frmTerminal : Form
    {
        #region subroutines
        /// <summary>
        /// The blocks run in a fixed order: GP, GN, GB, then GL for position and time, and GP, GN,
        /// GB, GA, then GL for precision. The last valid source in that order supplies what the
        /// labels finally show. A source that fails its validity test leaves the labels as the
        /// previous source or call set them.
        /// </summary>
        private void DisplayGeneralInfo()
        {
            try
            {
                // All three time fields must differ from 99. Latitude and longitude are signed
                // before formatting, so a latitude of 25.03 with a South hemisphere is passed to
                // dispLAT as -25.03.
                if (GPGGA.Hour != 99 && GPGGA.Minute != 99 && GPGGA.Second != 99)
                { // A field of 99 marks an invalid reading.
                    myTextUI(dispLAT(GPGGA.LatitudeHemisphere == Cardinal.South ? -GPGGA.Latitude : GPGGA.Latitude), lblLatitude);
                    myTextUI(dispLON(GPGGA.LongitudeHemisphere == Cardinal.West ? -GPGGA.Longitude : GPGGA.Longitude), lblLongitude);
                    myTextUI("ALT:" + GPGGA.Altitude, lblAltitude);
                }

                // When both GP and GN are valid, these writes replace the GP values shown just
                // before.
                if (GNGGA.Hour != 99 && GNGGA.Minute != 99 && GNGGA.Second != 99)
                { // A field of 99 marks an invalid reading.
                    myTextUI(dispLAT(GNGGA.LatitudeHemisphere == Cardinal.South ? -GNGGA.Latitude : GNGGA.Latitude), lblLatitude);
                    myTextUI(dispLON(GNGGA.LongitudeHemisphere == Cardinal.West ? -GNGGA.Longitude : GNGGA.Longitude), lblLongitude);
                    myTextUI("ALT:" + GNGGA.Altitude, lblAltitude);
                }

                if (GBGGA.Hour != 99 && GBGGA.Minute != 99 && GBGGA.Second != 99)
                { // A field of 99 marks an invalid reading.
                    myTextUI(dispLAT(GBGGA.LatitudeHemisphere == Cardinal.South ? -GBGGA.Latitude : GBGGA.Latitude), lblLatitude);
                    myTextUI(dispLON(GBGGA.LongitudeHemisphere == Cardinal.West ? -GBGGA.Longitude : GBGGA.Longitude), lblLongitude);
                    myTextUI("ALT:" + GBGGA.Altitude, lblAltitude);
                }

                if (GLGGA.Hour != 99 && GLGGA.Minute != 99 && GLGGA.Second != 99)
                { // A field of 99 marks an invalid reading.
                    myTextUI(dispLAT(GLGGA.LatitudeHemisphere == Cardinal.South ? -GLGGA.Latitude : GLGGA.Latitude), lblLatitude);
                    myTextUI(dispLON(GLGGA.LongitudeHemisphere == Cardinal.West ? -GLGGA.Longitude : GLGGA.Longitude), lblLongitude);
                    myTextUI("ALT:" + GLGGA.Altitude, lblAltitude);
                }

                // objTimeStamp is rebuilt by each valid RMC block and is not read after them.
                DateTime objTimeStamp = DateTime.MinValue;
                // A zero year, month or day skips the block. The year is stored as an offset from
                // 2000, so 24 becomes 2024. Values the DateTime constructor rejects, such as month
                // 13 or hour 24, throw an exception. That jumps to the catch and also skips every
                // later RMC and GSA block.
                if (GPRMC.Year != 0 && GPRMC.Month != 0 && GPRMC.Day != 0)
                {
                    objTimeStamp = new DateTime(GPRMC.Year + 2000, GPRMC.Month, GPRMC.Day, GPRMC.Hour, GPRMC.Minute, GPRMC.Second, DateTimeKind.Utc);
                    // The format uses the current culture, which replaces "/" with its own date
                    // separator.
                    myTextUI("DATE: " + string.Format("{0:yy/MM/dd}", objTimeStamp.ToLocalTime()), this.lblDate);
                    // In the en-GB culture, hh is a 12-hour clock and tt is the AM/PM designator.
                    // The square brackets are copied literally around the designator.
                    myTextUI(string.Format(CultureInfo.GetCultureInfo("en-GB"), "{0:[tt]:hh:mm:ss}", objTimeStamp.ToLocalTime()), this.lblTimeLocal);
                    // The timestamp is already marked UTC, so ToUniversalTime returns it
                    // unchanged. The GMT label therefore shows the parsed time as received.
                    myTextUI("GMT: " + string.Format("{0:HH:mm:ss}", objTimeStamp.ToUniversalTime()), this.lblTime);
                    myTextUI("Course:" + GPRMC.Course.ToString("F1") + "°", lblCourse);
                    myTextUI("Speed:" + GPRMC.GroundSpeed.ToString("F3") + " km/hr", lblSpeed);
                    // Lines are logged only while Detect has a file open (DetectFlag). The check
                    // is strictly greater, so a speed equal to the limit is not logged.
                    // Every RMC source that is valid and over the limit writes the same curnmea,
                    // so one call can log the line more than once.
                    if (DetectFlag && GPRMC.GroundSpeed > setwarnspeed)
                    {
                        WriteFile2.WriteLine(curnmea);
                    }
                    
                }

                // A valid GN record overwrites the date, time, course and speed shown from GP.
                if (GNRMC.Year != 0 && GNRMC.Month != 0 && GNRMC.Day != 0)
                {
                    objTimeStamp = new DateTime(GNRMC.Year + 2000, GNRMC.Month, GNRMC.Day, GNRMC.Hour, GNRMC.Minute, GNRMC.Second, DateTimeKind.Utc);
                    myTextUI("DATE: " + string.Format("{0:yy/MM/dd}", objTimeStamp.ToLocalTime()), this.lblDate);
                    myTextUI(string.Format(CultureInfo.GetCultureInfo("en-GB"), "{0:[tt]:hh:mm:ss}", objTimeStamp.ToLocalTime()), this.lblTimeLocal);
                    myTextUI("GMT: " + string.Format("{0:HH:mm:ss}", objTimeStamp.ToUniversalTime()), this.lblTime);
                    myTextUI("Course:" + GNRMC.Course.ToString("F1") + "°", lblCourse);
                    myTextUI("Speed:" + GNRMC.GroundSpeed.ToString("F3") + " km/hr", lblSpeed);
                // The speed threshold, the DetectFlag condition and the logging of curnmea follow
                // the same rule as in the GP block.
                if (DetectFlag && GNRMC.GroundSpeed > setwarnspeed)
                    {
                        WriteFile2.WriteLine(curnmea);
                    }

                }

                // A valid GB record replaces what GP or GN wrote.
                if (GBRMC.Year != 0 && GBRMC.Month != 0 && GBRMC.Day != 0)
                {
                    objTimeStamp = new DateTime(GBRMC.Year + 2000, GBRMC.Month, GBRMC.Day, GBRMC.Hour, GBRMC.Minute, GBRMC.Second, DateTimeKind.Utc);
                    myTextUI("DATE: " + string.Format("{0:yy/MM/dd}", objTimeStamp.ToLocalTime()), this.lblDate);
                    myTextUI(string.Format(CultureInfo.GetCultureInfo("en-GB"), "{0:[tt]:hh:mm:ss}", objTimeStamp.ToLocalTime()), this.lblTimeLocal);
                    myTextUI("GMT: " + string.Format("{0:HH:mm:ss}", objTimeStamp.ToUniversalTime()), this.lblTime);
                    myTextUI("Course:" + GBRMC.Course.ToString("F1") + "°", lblCourse);
                    myTextUI("Speed:" + GBRMC.GroundSpeed.ToString("F3") + " km/hr", lblSpeed);
                    if (DetectFlag && GBRMC.GroundSpeed > setwarnspeed)
                    {
                        WriteFile2.WriteLine(curnmea);
                    }

                }

                // GL comes last, so when it is valid its date, time, course and speed are the ones
                // left on screen.
                if (GLRMC.Year != 0 && GLRMC.Month != 0 && GLRMC.Day != 0)
                {
                    objTimeStamp = new DateTime(GLRMC.Year + 2000, GLRMC.Month, GLRMC.Day, GLRMC.Hour, GLRMC.Minute, GLRMC.Second, DateTimeKind.Utc);
                    myTextUI("DATE: " + string.Format("{0:yy/MM/dd}", objTimeStamp.ToLocalTime()), this.lblDate);
                    myTextUI(string.Format(CultureInfo.GetCultureInfo("en-GB"), "{0:[tt]:hh:mm:ss}", objTimeStamp.ToLocalTime()), this.lblTimeLocal);
                    myTextUI("GMT: " + string.Format("{0:HH:mm:ss}", objTimeStamp.ToUniversalTime()), this.lblTime);
                    myTextUI("Course:" + GLRMC.Course.ToString("F1") + "°", lblCourse);
                    myTextUI("Speed:" + GLRMC.GroundSpeed.ToString("F3") + " km/hr", lblSpeed);
                    if (DetectFlag && GLRMC.GroundSpeed > setwarnspeed)
                    {
                        WriteFile2.WriteLine(curnmea);
                    }

                }

                // A PDOP of zero marks this source as having no data yet, and the whole block is
                // skipped.
                if (GPGSA.PDOP != 0)
                {
                    // 99.99 is checked by exact double equality. On a match, PDOP, HDOP and VDOP
                    // are zeroed in the shared object itself, so the labels show 0.00. On the next
                    // call PDOP is 0, and this block stays skipped until a new value arrives.
                    if (GPGSA.PDOP == 99.99)
                    {
                        GPGSA.PDOP = GPGSA.HDOP = GPGSA.VDOP = 0;
                    }
                    myTextUI("PDOP:" + GPGSA.PDOP.ToString("F2"), lblPDOP);
                    myTextUI("HDOP:" + GPGSA.HDOP.ToString("F2"), lblHDOP);
                    myTextUI("VDOP:" + GPGSA.VDOP.ToString("F2"), lblVDOP);
                    // The AGCP label is written only when agcP is nonzero. Each valid GSA block
                    // writes the same agcP, so the value simply repeats.
                    if (agcP != 0)
                    {

                        myTextUI("AGCP:" + agcP.ToString("F2") + "%", lblAGCP);
                    }
                }

                // A valid GN record replaces the precision values shown from GP.
                if (GNGSA.PDOP != 0)
                {
                    if (GNGSA.PDOP == 99.99)
                    {
                        GNGSA.PDOP = GNGSA.HDOP = GNGSA.VDOP = 0;
                    }
                    myTextUI("PDOP:" + GNGSA.PDOP.ToString("F2"), lblPDOP);
                    myTextUI("HDOP:" + GNGSA.HDOP.ToString("F2"), lblHDOP);
                    myTextUI("VDOP:" + GNGSA.VDOP.ToString("F2"), lblVDOP);
                    if (agcP != 0)
                    {

                        myTextUI("AGCP:" + agcP.ToString("F2") + "%", lblAGCP);
                    }
                }

                // A valid GB record overwrites the GP and GN precision values.
                if (GBGSA.PDOP != 0)
                {
                    if (GBGSA.PDOP == 99.99)
                    {
                        GBGSA.PDOP = GBGSA.HDOP = GBGSA.VDOP = 0;
                    }
                    myTextUI("PDOP:" + GBGSA.PDOP.ToString("F2"), lblPDOP);
                    myTextUI("HDOP:" + GBGSA.HDOP.ToString("F2"), lblHDOP);
                    myTextUI("VDOP:" + GBGSA.VDOP.ToString("F2"), lblVDOP);
                    if (agcP != 0)
                    {

                        myTextUI("AGCP:" + agcP.ToString("F2") + "%", lblAGCP);
                    }
                }

                // GA appears only among the precision sources; no GA position or time is read
                // here.
                if (GAGSA.PDOP != 0)
                {
                    if (GAGSA.PDOP == 99.99)
                    {
                        GAGSA.PDOP = GAGSA.HDOP = GAGSA.VDOP = 0;
                    }
                    myTextUI("PDOP:" + GAGSA.PDOP.ToString("F2"), lblPDOP);
                    myTextUI("HDOP:" + GAGSA.HDOP.ToString("F2"), lblHDOP);
                    myTextUI("VDOP:" + GAGSA.VDOP.ToString("F2"), lblVDOP);
                    if (agcP != 0)
                    {

                        myTextUI("AGCP:" + agcP.ToString("F2") + "%", lblAGCP);
                    }
                }

                // GL is the final precision source, so its values remain when it is valid.
                if (GLGSA.PDOP != 0)
                {
                    if (GLGSA.PDOP == 99.99)
                    {
                        GLGSA.PDOP = GLGSA.HDOP = GLGSA.VDOP = 0;
                    }
                    myTextUI("PDOP:" + GLGSA.PDOP.ToString("F2"), lblPDOP);
                    myTextUI("HDOP:" + GLGSA.HDOP.ToString("F2"), lblHDOP);
                    myTextUI("VDOP:" + GLGSA.VDOP.ToString("F2"), lblVDOP);
                    if (agcP != 0)
                    {

                        myTextUI("AGCP:" + agcP.ToString("F2") + "%", lblAGCP);
                    }
                }


            }
            catch (Exception E)
            {
                // Labels already written before the exception keep their new text, and later
                // blocks are not run for this call.
                Debug("DisplayGeneralInfo:" + E.Message);
            }
        }
        #endregion
    }
}
