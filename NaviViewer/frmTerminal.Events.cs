/*
 * Handles the terminal form's events and parses GGA sentences for two constellations. ProcessGLGGA
 * and ProcessGBGGA fill the shared GLGGA and GBGGA records field by field. The start buttons, the
 * replay buttons and ClearAllVariables reset those records and the other shared ones, and clear
 * the sky plots. The buttons also set the garbage flags, so the next sentence of each kind
 * discards its stale content once. Replay reads a whole log into Replaybuffer and feeds it byte by
 * byte to ProcessNMEA or TProcessNMEA, while Application.DoEvents lets the pause button flip
 * playStatus. Other handlers write fixed byte commands or text commands to comport, open dialogs
 * and change the layout.
 */
using System;
using System.Globalization;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace NaviViewer
{
    public partial class frmTerminal : Form
    {
        /// <summary>
        /// Parses one GLGGA sentence whose name and leading comma are already removed, so s[0] is
        /// the UTC time. Each field is tested for empty text before conversion, and an empty field
        /// gets a default. A conversion error or a missing field is caught and passed to Debug, so
        /// fields set before it keep their new values and later fields stay as they were.
        /// </summary>
        public void ProcessGLGGA(String data) {
            try {
                // Splitting on a plain comma keeps empty fields as empty strings, so positions
                // never shift. An input with fewer than nine fields throws
                // IndexOutOfRangeException at the first missing index.
                string[] s = System.Text.RegularExpressions.Regex.Split(data, ",");
                if (s[0] != "") {
                    // The time is hhmmss, so "123519.00" gives 12, 35 and 19, and the fractional
                    // seconds are ignored. Text shorter than six characters makes Substring throw.
                    GLGGA.Hour = Convert.ToInt32(s[0].Substring(0, 2));
                    GLGGA.Minute = Convert.ToInt32(s[0].Substring(2, 2));
                    GLGGA.Second = Convert.ToInt32(s[0].Substring(4, 2));
                }
                else {
                    // An empty time field sets all three parts to 99, a value no real hour, minute
                    // or second can take, just as ClearAllVariables does.
                    GLGGA.Hour = 99;
                    GLGGA.Minute = 99;
                    GLGGA.Second = 99;
                }
                if (s[1] != "") {
                    // The field is ddmm.mmmm, so dividing by 100 keeps degrees in the integer part
                    // and minutes/100 in the fraction. For example, "4807.038" gives 48.07038, not
                    // the decimal degrees 48.1173. InvariantCulture makes the dot the decimal
                    // separator whatever the system locale is.
                    GLGGA.Latitude = Convert.ToDouble(s[1], CultureInfo.InvariantCulture) / 100;
                    // Any hemisphere text other than "S", including an empty field, counts as
                    // North. When the latitude field itself is empty, the hemisphere keeps its
                    // previous value.
                    if (s[2] == "S") GLGGA.LatitudeHemisphere = Cardinal.South;
                    else GLGGA.LatitudeHemisphere = Cardinal.North;
                }
                else GLGGA.Latitude = 0.0;
                if (s[3] != "") {
                    GLGGA.Longitude = Convert.ToDouble(s[3], CultureInfo.InvariantCulture) / 100;
                    // Any text other than "E", including an empty field, counts as West.
                    if (s[4] == "E") GLGGA.LongitudeHemisphere = Cardinal.East;
                    else GLGGA.LongitudeHemisphere = Cardinal.West;
                }
                else GLGGA.Longitude = 0.0;

                if (s[5] != "") {
                    GLGGA.GPSQuality = Convert.ToInt32(s[5]);
                    // Quality 6 writes "DR" in white on label1, and any other non-empty quality
                    // clears label1. An empty quality field leaves label1 as it was. ProcessGBGGA
                    // writes the same label, so whichever sentence arrives last decides its text.
                    if (GLGGA.GPSQuality == 6) {
                        myTextColorUI(Color.White, label1);
                        myTextUI("DR", label1);
                    }
                    else myTextUI("", label1);
                }
                else GLGGA.GPSQuality = 0;

                if (s[6] != "") {
                    // Once a start command or replay has set ClearGLGGAGarbageFlg, the first
                    // non-empty satellite count is stored as 0 and the flag is cleared. Only later
                    // sentences report their count.
                    if (!ClearGLGGAGarbageFlg)
                        GLGGA.NumberOfSatellitesInUse
                            = Convert.ToInt32(s[6]);
                    else {
                        GLGGA.NumberOfSatellitesInUse = 0;
                        ClearGLGGAGarbageFlg = false;
                    }
                }
                else GLGGA.NumberOfSatellitesInUse = 0;

                if (s[7] != "") {
                    GLGGA.HDOP = Convert.ToDouble(s[7], CultureInfo.InvariantCulture);
                }
                else GLGGA.HDOP = 0.0;

                if (s[8] != "") {
                    // The altitude is taken as it stands; the units field that follows it is not
                    // read.
                    GLGGA.Altitude = Convert.ToDouble(s[8], CultureInfo.InvariantCulture);
                }
                else GLGGA.Altitude = 0.0;
            }
            catch (Exception ex) {
                // Failures are only logged, so the caller never learns that a sentence was dropped
                // part way.
                Debug("ProcessGLGGA:" + ex.Message);
            }
        }

        /// <summary>
        /// Parses the same way as ProcessGLGGA, but writes into GBGGA and uses ClearBDGGAGarbageFlg
        /// for the one-time satellite-count discard. Its log messages carry the prefix
        /// "ProcessBDGGA".
        /// </summary>
        public void ProcessGBGGA(String data) {
            try {
                string[] s = System.Text.RegularExpressions.Regex.Split(data, ",");
                if (s[0] != "") {
                    GBGGA.Hour = Convert.ToInt32(s[0].Substring(0, 2));
                    GBGGA.Minute = Convert.ToInt32(s[0].Substring(2, 2));
                    GBGGA.Second = Convert.ToInt32(s[0].Substring(4, 2));
                }
                else {
                    GBGGA.Hour = 99;
                    GBGGA.Minute = 99;
                    GBGGA.Second = 99;
                }
                if (s[1] != "") {
                    GBGGA.Latitude = Convert.ToDouble(s[1], CultureInfo.InvariantCulture) / 100;
                    if (s[2] == "S") GBGGA.LatitudeHemisphere = Cardinal.South;
                    else GBGGA.LatitudeHemisphere = Cardinal.North;
                }
                else GBGGA.Latitude = 0.0;
                if (s[3] != "") {
                    GBGGA.Longitude = Convert.ToDouble(s[3], CultureInfo.InvariantCulture) / 100;
                    if (s[4] == "E") GBGGA.LongitudeHemisphere = Cardinal.East;
                    else GBGGA.LongitudeHemisphere = Cardinal.West;
                }
                else GBGGA.Longitude = 0.0;

                if (s[5] != "") {
                    GBGGA.GPSQuality = Convert.ToInt32(s[5]);
                    // Writes the same label1 as ProcessGLGGA, so the two sentences overwrite each
                    // other's "DR" text.
                    if (GBGGA.GPSQuality == 6) {
                        myTextColorUI(Color.White, label1);
                        myTextUI("DR", label1);
                    }
                    else myTextUI("", label1);
                }
                else GBGGA.GPSQuality = 0;

                // The flag read here is ClearBDGGAGarbageFlg, which the start and replay handlers
                // set together with the other GGA flags.
                if (s[6] != "") {
                    if (!ClearBDGGAGarbageFlg)
                        GBGGA.NumberOfSatellitesInUse
                            = Convert.ToInt32(s[6]);
                    else {
                        GBGGA.NumberOfSatellitesInUse = 0;
                        ClearBDGGAGarbageFlg = false;
                    }
                }
                else GBGGA.NumberOfSatellitesInUse = 0;

                if (s[7] != "") {
                    GBGGA.HDOP = Convert.ToDouble(s[7], CultureInfo.InvariantCulture);
                }
                else GBGGA.HDOP = 0.0;

                if (s[8] != "") {
                    GBGGA.Altitude = Convert.ToDouble(s[8], CultureInfo.InvariantCulture);
                }
                else GBGGA.Altitude = 0.0;
            }
            catch (Exception ex) {
                Debug("ProcessBDGGA:" + ex.Message);
            }
        }

        public void Reset() {
        }

        /// <summary>
        /// Puts the shared GGA, RMC, GSA and GSV records back to their no-position values: times to
        /// 99, dates and DOPs to 0, mFixMode to 1, Mode to a space, and satellite lists emptied.
        /// Unlike the start buttons, it leaves the garbage flags, labels and images untouched.
        /// </summary>
        public void ClearAllVariables() {
            GPGGA.Hour = 99;
            GPGGA.Minute = 99;
            GPGGA.Second = 99;
            GPGGA.NumberOfSatellitesInUse = 0;
            GPRMC.Year = 0;
            GPRMC.Month = 0;
            GPRMC.Day = 0;
            GPGSA.HDOP = 0;
            GPGSA.PDOP = 0;
            GPGSA.VDOP = 0;
            GPGSA.mFixMode = 1;
            GPGSA.Mode = ' ';
            GPGSV.SatellitesInView = 0;
            GPGSV.TotalNumberOfMessages = 0;
            GPGSV.Satellites.Clear();

            GNGGA.Hour = 99;
            GNGGA.Minute = 99;
            GNGGA.Second = 99;
            GNGGA.NumberOfSatellitesInUse = 0;
            GNRMC.Year = 0;
            GNRMC.Month = 0;
            GNRMC.Day = 0;
            GNGSA.HDOP = 0;
            GNGSA.PDOP = 0;
            GNGSA.VDOP = 0;
            GNGSA.mFixMode = 1;
            GNGSA.Mode = ' ';
            GLGSV.SatellitesInView = 0;
            GLGSV.TotalNumberOfMessages = 0;
            GLGSV.Satellites.Clear();
            // GNGSA gets fresh zeroed arrays, 48 slots for SatsInSolution and two counters for
            // Count, while the start buttons set SatsInSolution to null. Code that reads it can
            // therefore meet either form.
            GNGSA.SatsInSolution = new int[48];
            GNGSA.Count = new int[2];
            GNGSA.Count[0] = 0;
            GNGSA.Count[1] = 0;

            GBGGA.Hour = 99;
            GBGGA.Minute = 99;
            GBGGA.Second = 99;
            GBGGA.NumberOfSatellitesInUse = 0;
            GBRMC.Year = 0;
            GBRMC.Month = 0;
            GBRMC.Day = 0;
            GBGSA.HDOP = 0;
            GBGSA.PDOP = 0;
            GBGSA.VDOP = 0;
            GBGSA.mFixMode = 1;
            GBGSA.Mode = ' ';
            GBGSV.SatellitesInView = 0;
            GBGSV.TotalNumberOfMessages = 0;
            GBGSV.Satellites.Clear();

            GAGSA.HDOP = 0;
            GAGSA.PDOP = 0;
            GAGSA.VDOP = 0;
            GAGSA.mFixMode = 1;
            GAGSA.Mode = ' ';
            GAGSV.SatellitesInView = 0;
            GAGSV.TotalNumberOfMessages = 0;
            GAGSV.Satellites.Clear();

            GLGGA.Hour = 99;
            GLGGA.Minute = 99;
            GLGGA.Second = 99;
            GLGGA.NumberOfSatellitesInUse = 0;
            GLRMC.Year = 0;
            GLRMC.Month = 0;
            GLRMC.Day = 0;
            GLGSA.HDOP = 0;
            GLGSA.PDOP = 0;
            GLGSA.VDOP = 0;
            GLGSA.mFixMode = 1;
            GLGSA.Mode = ' ';
            GLGSV.SatellitesInView = 0;
            GLGSV.TotalNumberOfMessages = 0;
            GLGSV.Satellites.Clear();
        }

        /// <summary>
        /// Decodes with code page 1252, one character per byte, and keeps only the text before the
        /// first NUL, so {0x41, 0x42, 0x00, 0x43} gives "AB". A buffer with no NUL is returned
        /// whole, and an empty buffer gives an empty string.
        /// </summary>
        private string BytesToString(byte[] buffer) {
            string text = Encoding.GetEncoding(1252).GetString(buffer);
            return text.Split('\0')[0];
        }

        /// <summary>
        /// Counts ticks in startCount, shown as seconds, and stops each time label once its state
        /// is reached. While lblFixed reads "Non Fix", both labels follow the count. At "2D" only
        /// the 3D label still moves, and other states leave both labels as they are.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e) {
            ++startCount;
            if (lblFixed.Text == "Non Fix") {
                lbl2D.Text = "2D:" + startCount + " sec";
                lbl3D.Text = "3D:" + startCount + " sec";
            }
            else if (lblFixed.Text == "2D") {
                lbl3D.Text = "3D:" + startCount + " sec";
            }
            else {
                // A "3D" state already showing on the first tick after a start sets both labels to
                // 1 sec. At any later count the labels keep what they last showed.
                if (lblFixed.Text == "3D" && startCount == 1) {
                    lbl2D.Text = "2D:" + startCount + " sec";
                    lbl3D.Text = "3D:" + startCount + " sec";
                }
            }
        }

        /// <summary>
        /// Acts only with the port open. It clears every piece of state the display shows, then
        /// writes a fixed 14-byte command. Only this handler also marks all four RMC records
        /// invalid with 'N'. The warm and hot start handlers do the same reset without that step
        /// and differ from it only in their bytes.
        /// </summary>
        private void btnColdStart_Click(object sender, EventArgs e) {
            if (comport.IsOpen) {
                GPRMC.DataValid = 'N';
                GNRMC.DataValid = 'N';
                GBRMC.DataValid = 'N';
                GLRMC.DataValid = 'N';

                GPGSV.Satellites.Clear();
                GLGSV.Satellites.Clear();
                GBGSV.Satellites.Clear();
                GAGSV.Satellites.Clear();

                // Each flag is cleared by the parser that reads it. ProcessGLGGA and ProcessGBGGA
                // show the GGA case, where the next satellite count is read as 0.
                ClearGPGSAGarbageFlg = true;
                ClearGNGSAGarbageFlg = true;
                ClearBDGSAGarbageFlg = true;
                ClearGLGSAGarbageFlg = true;
                ClearGPGGAGarbageFlg = true;
                ClearGNGGAGarbageFlg = true;
                ClearBDGGAGarbageFlg = true;
                ClearGLGGAGarbageFlg = true;
                GPGSA.mFixMode = 1;
                GNGSA.mFixMode = 1;
                GBGSA.mFixMode = 1;
                GAGSA.mFixMode = 1;
                GLGSA.mFixMode = 1;

                // SatsInSolution becomes null here, while ClearAllVariables gives GNGSA a zeroed
                // array instead.
                GPGSA.SatsInSolution = null;
                GNGSA.SatsInSolution = null;
                GBGSA.SatsInSolution = null;
                GAGSA.SatsInSolution = null;
                GLGSA.SatsInSolution = null;
                GPGGA.NumberOfSatellitesInUse = 0;
                GNGGA.NumberOfSatellitesInUse = 0;
                GBGGA.NumberOfSatellitesInUse = 0;
                GLGGA.NumberOfSatellitesInUse = 0;
                // Restarting startCount makes timer1_Tick measure the time labels from this
                // command.
                startCount = 0;

                picSats.Image = null;
                picSNR.Image = null;
                picSatView.Image = null;
                lblFixed.ForeColor = Color.Red;
                // Returning lblFixed to "Non Fix" makes timer1_Tick update both time labels again.
                lblFixed.Text = "Non Fix";
                labelSatellitesInView.Text = "0";
                lbl2D.Text = "2D:" + "0 sec";
                lbl3D.Text = "3D:" + "0 sec";

                byte[] buffer
                    = new byte[] { 0xB5, 0x62, 0x06, 0x04, 0x04, 0x00, 0xFF, 0x87, 0x02, 0x00, 0x96, 0xF9, 0x0D, 0x0A };
                // The command is written last, after all local state has been reset.
                comport.Write(buffer, 0, buffer.Length);
            }
        }

        /// <summary>
        /// Performs the same reset as btnColdStart_Click but keeps the RMC validity flags, then
        /// writes its own fixed 14-byte command.
        /// </summary>
        private void btnWarmStart_Click(object sender, EventArgs e) {
            if (comport.IsOpen) {
                GPGSV.Satellites.Clear();
                GLGSV.Satellites.Clear();
                GBGSV.Satellites.Clear();
                GAGSV.Satellites.Clear();

                ClearGPGSAGarbageFlg = true;
                ClearGNGSAGarbageFlg = true;
                ClearBDGSAGarbageFlg = true;
                ClearGLGSAGarbageFlg = true;
                ClearGPGGAGarbageFlg = true;
                ClearGNGGAGarbageFlg = true;
                ClearBDGGAGarbageFlg = true;
                ClearGLGGAGarbageFlg = true;
                GPGSA.mFixMode = 1;
                GNGSA.mFixMode = 1;
                GBGSA.mFixMode = 1;
                GAGSA.mFixMode = 1;
                GLGSA.mFixMode = 1;

                GPGSA.SatsInSolution = null;
                GNGSA.SatsInSolution = null;
                GBGSA.SatsInSolution = null;
                GAGSA.SatsInSolution = null;
                GLGSA.SatsInSolution = null;
                GPGGA.NumberOfSatellitesInUse = 0;
                GNGGA.NumberOfSatellitesInUse = 0;
                GBGGA.NumberOfSatellitesInUse = 0;
                GLGGA.NumberOfSatellitesInUse = 0;
                startCount = 0;

                picSats.Image = null;
                picSNR.Image = null;
                picSatView.Image = null;
                lblFixed.ForeColor = Color.Red;
                lblFixed.Text = "Non Fix";
                labelSatellitesInView.Text = "0";
                lbl2D.Text = "2D:" + "0 sec";
                lbl3D.Text = "3D:" + "0 sec";

                byte[] buffer
                    = new byte[] { 0xB5, 0x62, 0x06, 0x04, 0x04, 0x00, 0x01, 0x00, 0x02, 0x00, 0x11, 0x6C, 0x0D, 0x0A };
                comport.Write(buffer, 0, buffer.Length);
            }
        }

        /// <summary>
        /// Performs the same reset as btnWarmStart_Click, then writes its own fixed 14-byte
        /// command.
        /// </summary>
        private void btnHotStart_Click(object sender, EventArgs e) {
            if (comport.IsOpen) {
                GPGSV.Satellites.Clear();
                GLGSV.Satellites.Clear();
                GBGSV.Satellites.Clear();
                GAGSV.Satellites.Clear();

                ClearGPGSAGarbageFlg = true;
                ClearGNGSAGarbageFlg = true;
                ClearBDGSAGarbageFlg = true;
                ClearGLGSAGarbageFlg = true;
                ClearGPGGAGarbageFlg = true;
                ClearGNGGAGarbageFlg = true;
                ClearBDGGAGarbageFlg = true;
                ClearGLGGAGarbageFlg = true;
                GPGSA.mFixMode = 1;
                GNGSA.mFixMode = 1;
                GBGSA.mFixMode = 1;
                GAGSA.mFixMode = 1;
                GLGSA.mFixMode = 1;

                GPGSA.SatsInSolution = null;
                GNGSA.SatsInSolution = null;
                GBGSA.SatsInSolution = null;
                GAGSA.SatsInSolution = null;
                GLGSA.SatsInSolution = null;
                GPGGA.NumberOfSatellitesInUse = 0;
                GNGGA.NumberOfSatellitesInUse = 0;
                GBGGA.NumberOfSatellitesInUse = 0;
                GLGGA.NumberOfSatellitesInUse = 0;
                startCount = 0;

                picSats.Image = null;
                picSNR.Image = null;
                picSatView.Image = null;
                lblFixed.ForeColor = Color.Red;
                lblFixed.Text = "Non Fix";
                labelSatellitesInView.Text = "0";
                lbl2D.Text = "2D:" + "0 sec";
                lbl3D.Text = "3D:" + "0 sec";

                byte[] buffer
                    = new byte[] { 0xB5, 0x62, 0x06, 0x04, 0x04, 0x00, 0x00, 0x00, 0x02, 0x00, 0x10, 0x68, 0x0D, 0x0A };
                comport.Write(buffer, 0, buffer.Length);
            }
        }

        private void toolStripMenuItem4_Click(object sender, EventArgs e) {
            // Form5 gets this form as a constructor argument and is shown modally, centred on it.
            Form5 f5 = new Form5(this);
            f5.StartPosition = FormStartPosition.CenterParent;
            f5.ShowDialog();
        }

        private void toolStripMenuItem5_Click(object sender, EventArgs e) {
            // The settings dialog is kept in gnssSettingForm so other code can reach it. Each
            // click replaces it with a new instance.
            gnssSettingForm = new Form6(this);
            gnssSettingForm.StartPosition = FormStartPosition.CenterParent;
            gnssSettingForm.ShowDialog();
        }

        private void timeGridToolStripMenuItem_Click(object sender, EventArgs e) {
            // Like the settings dialog, the time grid dialog is stored in a field and replaced on
            // each click.
            timeGridForm = new Form7(this);
            timeGridForm.StartPosition = FormStartPosition.CenterParent;
            timeGridForm.ShowDialog();
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e) {
        }

        private void tmiNMEASetting_Click(object sender, EventArgs e) {
            // Form2 is shown modally at its default start position.
            Form2 f2 = new Form2(this);
            f2.ShowDialog();
        }

        private void cmbPortName_Click(object sender, EventArgs e) {
            // Clicking the port list rebuilds it first, so ports attached since the last click
            // appear.
            RefreshComPortList();
        }

        private void tmAutoDetect_Tick(object sender, EventArgs e) {
        }

        private void tmiAbout_Click(object sender, EventArgs e) {
            Form3 f3 = new Form3();
            f3.ShowDialog();
        }

        /// <summary>
        /// Saves the port settings under HKCU\Software\NaviViewerUb\PortInfo and then ends the
        /// process. The key is opened for writing but not created, so nothing is saved when it does
        /// not already exist.
        /// </summary>
        private void frmTerminal_FormClosed(object sender, FormClosedEventArgs e) {
            try {
                Microsoft.Win32.RegistryKey key
                    = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\NaviViewerUb\PortInfo", true);
                if (key != null) {
                    if (PortInfo.Count != 0) {
                        // Every entry writes the same two values, so with several ports only the
                        // last one in PortInfo's enumeration order stays in the registry.
                        foreach (string port in PortInfo.Keys) {
                            key.SetValue("Port", port);
                            key.SetValue("BaudRate", PortInfo[port]);
                        }
                    }
                    else {
                        // With no port recorded, the text "NULL" and "0" are stored as the port
                        // and the baud rate.
                        key.SetValue("Port", "NULL");
                        key.SetValue("BaudRate", "0");
                    }
                }
                if (key != null) key.Close();
                Debug("FClose:");
                // Kill ends the process at once, stopping any thread or timer still running. If a
                // registry call throws first, the catch logs it and this handler does not kill the
                // process.
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
            catch (Exception ex) {
                Debug("frmTerminal_FormClosed:" + ex.Message);
            }
        }

        private void listBox1_Click(object sender, EventArgs e) {
            // Each click flips consoleStopFlag; richTextBox1_KeyPress sets it back to false after
            // sending a command.
            consoleStopFlag = !consoleStopFlag;
            dispStr = "";
        }

        private void listBox1_DoubleClick(object sender, EventArgs e) {
            // Shows the command box; a double click on it then starts command mode.
            richTextBox1.Visible = true;
        }

        private void listBox1_KeyPress(object sender, KeyPressEventArgs e) {
        }

        private void richTextBox1_DoubleClick(object sender, EventArgs e) {
            // Starts command mode and empties the box, so the next Enter sends only what is typed
            // after this double click.
            CmdMode = true;
            richTextBox1.Clear();
        }

        /// <summary>
        /// Only Enter in command mode does anything. All lines are joined without separators, then
        /// "*", the checksum and CRLF are appended, so "$ABC,1" becomes "$ABC,1*", then getChecksum
        /// of that text, then "\r\n". Afterwards command mode ends, the console flag is cleared and
        /// the box is hidden, so each command needs a new double click.
        /// </summary>
        private void richTextBox1_KeyPress(object sender, KeyPressEventArgs e) {
            if (e.KeyChar == '\r') {
                if (CmdMode) {
                    string cmdstr = "";
                    for (int i = 0; i < richTextBox1.Lines.Count(); i++) cmdstr += richTextBox1.Lines[i];
                    cmdstr += "*";
                    // getChecksum receives the text including the trailing "*".
                    cmdstr += getChecksum(cmdstr);
                    cmdstr += "\r\n";
                    comport.Write(cmdstr);
                    richTextBox1.Clear();
                    CmdMode = false;
                    consoleStopFlag = false;
                    richTextBox1.Visible = false;
                }
            }
        }

        private void richTextBox1_Click(object sender, EventArgs e) {
        }

        private void frmTerminal_Load(object sender, EventArgs e) {
            // Making panel1 a child of picSats lets transparent controls on it paint over the
            // satellite picture instead of the form background.
            panel1.Parent = picSats;
        }

        /// <summary>
        /// Toggles the N, E, S and W labels and redraws the overlay to match. Hiding them draws the
        /// cross in black and the circle in white. Showing them moves the labels onto panel1 with a
        /// transparent background and draws both shapes in white. picSats.Image is assigned bmSat
        /// again after each redraw.
        /// </summary>
        private void panel1_Click(object sender, EventArgs e) {
            if (lblE.Visible) {
                lblE.Visible = false;
                lblS.Visible = false;
                lblW.Visible = false;
                lblN.Visible = false;
                // Each pen is disposed right after drawing, since a Pen holds a GDI handle.
                Pen blackPen = new Pen(Color.Black, 1f);
                DrawCross(blackPen);
                blackPen.Dispose();
                Pen whitePen = new Pen(Color.White, 1f);
                DrawCircle(whitePen);
                whitePen.Dispose();
                picSats.Image = bmSat;
            }
            else {
                lblE.Visible = true;
                lblS.Visible = true;
                lblW.Visible = true;
                lblN.Visible = true;
                // Moving the labels onto panel1 is what makes Color.Transparent show panel1's
                // content rather than what lies behind the form.
                lblE.Parent = panel1;
                lblE.BackColor = Color.Transparent;
                lblS.Parent = panel1;
                lblS.BackColor = Color.Transparent;
                lblW.Parent = panel1;
                lblW.BackColor = Color.Transparent;
                lblN.Parent = panel1;
                lblN.BackColor = Color.Transparent;
                Pen whitePen = new Pen(Color.White, 1f);
                DrawCross(whitePen);
                DrawCircle(whitePen);
                whitePen.Dispose();
                picSats.Image = bmSat;
            }
        }

        /// <summary>
        /// Switches between a compact 220x490 view, showing the satellite picture and panel6
        /// without the menu and list, and the full 427x710 view. It resizes Form.ActiveForm, the
        /// form that has focus when the double click arrives. flag_zoomin flips after each switch,
        /// so the next double click does the opposite.
        /// </summary>
        private void panel1_DoubleClick(object sender, EventArgs e) {
            if (flag_zoomin) {
                Form.ActiveForm.Width = 220;
                Form.ActiveForm.Height = 490;
                picSats.Location = new Point(0, 0);
                panel6.Location = new Point(0, 221);
                menuStrip1.Hide();
                listBox1.Hide();
            }
            else {
                Form.ActiveForm.Width = 427;
                Form.ActiveForm.Height = 710;
                picSats.Location = new Point(0, 27);
                panel6.Location = new Point(0, 246);
                menuStrip1.Show();
                listBox1.Show();
            }
            flag_zoomin = !flag_zoomin;
        }

        /// <summary>
        /// Selected items are joined in index order with no separator and then trimmed. If nothing
        /// is selected, the text is empty, and Clipboard.SetText throws ArgumentNullException for
        /// empty text. This handler does not catch that exception.
        /// </summary>
        private void Copy_Click(object sender, EventArgs e) {
            string str = "";
            foreach (int index in listBox1.SelectedIndices)
                str += listBox1.Items[index] as String;
            Clipboard.SetText(str.Trim());
        }

        /// <summary>
        /// Resets agcP to 0 and writes a fixed 10-byte request. tmAGC_Tick sends the same bytes on
        /// every tick.
        /// </summary>
        private void btnAGC_Click(object sender, EventArgs e) {
            if (comport.IsOpen) {
                agcP = 0;
                byte[] message =
                    new byte[] { 0xB5, 0x62, 0x0A, 0x09, 0x00, 0x00, 0x13, 0x43, 0x0D, 0x0A };
                comport.Write(message, 0, message.Length);
            }
        }

        private void tmAGC_Tick(object sender, EventArgs e) {
            if (comport.IsOpen) {
                // An exception from Write, such as the port closing between the IsOpen check and
                // the write, is swallowed so the timer keeps ticking.
                try {
                    agcP = 0;
                    byte[] message =
                                       new byte[] { 0xB5, 0x62, 0x0A, 0x09, 0x00, 0x00, 0x13, 0x43, 0x0D, 0x0A };
                    comport.Write(message, 0, message.Length);
                }
                catch {
                }
            }
        }

        /// <summary>
        /// Does nothing when ProtocolVersion is "U8". EcoMode_Active records which of two fixed
        /// 12-byte commands was sent last, and each click sends the other one. The flag and button
        /// text change before the write, so a write that throws still leaves them flipped.
        /// </summary>
        private void btnEcoMode_Click(object sender, EventArgs e) {
            if (comport.IsOpen && ProtocolVersion != "U8") {
                if (!EcoMode_Active) {
                    EcoMode_Active = true;
                    btnEcoMode.Text = "Eco Mode";
                    byte[] message = new byte[] { 0xB5, 0x62, 0x06, 0x11, 0x02, 0x00, 0x00, 0x04, 0x1D, 0x85, 0x0D, 0x0A };
                    comport.Write(message, 0, message.Length);
                }
                else {
                    EcoMode_Active = false;
                    btnEcoMode.Text = "Max Mode";
                    byte[] message = new byte[] { 0xB5, 0x62, 0x06, 0x11, 0x02, 0x00, 0x00, 0x00, 0x19, 0x81, 0x0D, 0x0A };
                    comport.Write(message, 0, message.Length);
                }
            }
        }

        private void btnLogPortBaudrate_Click(object sender, EventArgs e) {
            if (comport.IsOpen) {
                // Sends "$LOGPORT," followed by the selected baud text, with no checksum. An empty
                // selection sends "$LOGPORT," alone.
                comport.Write("$LOGPORT," + cmbLogPortBaudRate.Text + "\r\n");
            }
        }

        private void btnDump_Click(object sender, EventArgs e) {
            if (comport.IsOpen) {
                // Sends the plain text command with CRLF and no checksum.
                comport.Write("$DUMPLOG\r\n");
            }
        }

        /// <summary>
        /// Loads a whole log file and replays it through the NMEA parser. First it clears
        /// satellites, fix labels and images as the start buttons do. It also sets every GGA and
        /// RMC latitude and longitude to 999, beyond any real coordinate, and clears the deviation
        /// window's image and accumulators. The replay runs inside this handler, so the UI stays
        /// live only through Application.DoEvents.
        /// </summary>
        private void button1_Click(object sender, EventArgs e) {
            if (openFileDialog1.ShowDialog() == DialogResult.OK) {
                myTextUI("Stop", btnStop);
                //======鎖存名單清除====//
                GPGSV.Satellites.Clear();
                GLGSV.Satellites.Clear();
                GBGSV.Satellites.Clear();
                GAGSV.Satellites.Clear();

                ClearGPGSAGarbageFlg = true;
                ClearGNGSAGarbageFlg = true;
                ClearBDGSAGarbageFlg = true;
                ClearGPGGAGarbageFlg = true;
                ClearGNGGAGarbageFlg = true;
                ClearBDGGAGarbageFlg = true;
                ClearGLGGAGarbageFlg = true;
                GPGSA.mFixMode = 1;
                GNGSA.mFixMode = 1;
                GBGSA.mFixMode = 1;
                GAGSA.mFixMode = 1;
                GPGSA.SatsInSolution = null;
                GNGSA.SatsInSolution = null;
                GBGSA.SatsInSolution = null;
                GAGSA.SatsInSolution = null;
                GPGGA.NumberOfSatellitesInUse = 0;
                GLGGA.NumberOfSatellitesInUse = 0;
                GBGGA.NumberOfSatellitesInUse = 0;
                startCount = 0;
                picSats.Image = null;
                picSNR.Image = null;
                picSatView.Image = null;
                lblFixed.ForeColor = Color.Red;
                lblFixed.Text = "Non Fix";
                labelSatellitesInView.Text = "0";
                lbl2D.Text = "2D:" + "0 sec";
                lbl3D.Text = "3D:" + "0 sec";
                //======鎖存名單清除====//

                //======軌跡畫面清除====//
                GPGGA.Latitude = 999;
                GPGGA.Longitude = 999;
                GPRMC.Latitude = 999;
                GPRMC.Longitude = 999;
                GNGGA.Latitude = 999;
                GNGGA.Longitude = 999;
                GNRMC.Latitude = 999;
                GNRMC.Longitude = 999;
                GLGGA.Latitude = 999;
                GLGGA.Longitude = 999;
                GLRMC.Latitude = 999;
                GLRMC.Longitude = 999;
                GBGGA.Latitude = 999;
                GBGGA.Longitude = 999;
                GBRMC.Latitude = 999;
                GBRMC.Longitude = 999;
                ggaPlay = true;
                rmcPlay = true;

                if (deviationForm != null) {
                    deviationForm.Acculat = 0.0;
                    deviationForm.Acculon = 0.0;
                    deviationForm.ClearImage();
                }
                //======軌跡畫面清除====//
                playStatus = true;
                myTextUI("Stop", btnStop);
                #region RePlay
                string fileName = openFileDialog1.FileName;
                // The file is opened with FileMode.Open, read with one Read call sized to its
                // length, and closed before playback starts.
                System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open);
                byte[] buffer = new byte[fs.Length];
                fs.Read(buffer, 0, buffer.Length);
                // Replaybuffer keeps the data for button2_Click and also identifies the current
                // replay, which the loop's Replaybuffer == buffer test relies on.
                Replaybuffer = buffer;
                fs.Close();
                getNMEAFlag = true;
                mainNMEA = "";
                // button1 stays disabled until this replay ends or btnStop_Click pauses it.
                button1.Enabled = false;
                // DataArray is emptied here and handed to the deviation window after the loop.
                DataArray.Clear();
                // Bytes are fed one at a time. While paused, k is decremented so the same byte is
                // retried, and DoEvents keeps the UI responsive so Resume can be clicked. A replay
                // started from inside DoEvents replaces Replaybuffer, and this loop then ends.
                for (int k = 0; k < buffer.Length && Replaybuffer == buffer; k++) {
                    // In onlydeviation mode, DoEvents is called only while paused, so during
                    // playback clicks wait until the loop ends.
                    if (!onlydeviation) {
                        if (playStatus) {
                            Application.DoEvents();
                            ProcessNMEA(buffer[k]);
                        }
                        else {
                            Application.DoEvents();
                            k--;
                        }
                    }
                    else {
                        if (playStatus) {
                            TProcessNMEA(buffer[k]);
                        }
                        else {
                            Application.DoEvents();
                            k--;
                        }
                    }
                }
                // After the loop ends, whether finished or cut short by a newer replay, an open
                // deviation window is cleared and given DataArray.
                if (deviationForm != null) {
                    deviationForm.TClear();
                    deviationForm.TDisplaySatellites(DataArray);
                }
                button1.Enabled = true;
                #endregion RePlay
            }
        }

        /// <summary>
        /// Opens the deviation window unless it is already open; closing it resets opened.
        /// </summary>
        private void tmiDeviation_Click(object sender, EventArgs e) {
            if (!opened) {
                deviationForm = new Form4(this);
                deviationForm.Show();
                opened = true;
                // Setting playStatus also resumes a replay paused by btnStop_Click, because the
                // replay loops test it on every byte.
                playStatus = true;
            }
        }

        /// <summary>
        /// Pausing re-enables the replay button, so a new file can be started while the old loop is
        /// still spinning; the old loop ends when the new replay is done.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e) {
            playStatus = !playStatus;
            if (playStatus) {
                myTextUI("Stop", btnStop);
            }
            else {
                myTextUI("Resume", btnStop);
                button1.Enabled = true;
            }
        }

        private void btnLevel_Click(object sender, EventArgs e) {
            // Toggles usersetlevel between 1 and 2. Any other value is left alone and the button
            // text stays unchanged.
            if (usersetlevel == 1) {
                usersetlevel = 2;
                myTextUI("signal L2", btnLevel);
            }
            else if (usersetlevel == 2) {
                usersetlevel = 1;
                myTextUI("signal L1", btnLevel);
            }
        }

        private void trackBar1_Scroll(object sender, EventArgs e) {
            playrate = trackBar1.Value;
        }

        /// <summary>
        /// Replays the buffer kept by the last button1_Click, after the same reset. Unlike
        /// button1_Click, it leaves button1 enabled, always uses ProcessNMEA whatever onlydeviation
        /// is, and has no Replaybuffer == buffer test. With no file loaded yet it does nothing.
        /// </summary>
        private void button2_Click(object sender, EventArgs e) {
            if (Replaybuffer != null && Replaybuffer.Length > 0) {
                GPGSV.Satellites.Clear();
                GLGSV.Satellites.Clear();
                GBGSV.Satellites.Clear();
                GAGSV.Satellites.Clear();

                ClearGPGSAGarbageFlg = true;
                ClearGNGSAGarbageFlg = true;
                ClearBDGSAGarbageFlg = true;
                ClearGPGGAGarbageFlg = true;
                ClearGNGGAGarbageFlg = true;
                ClearBDGGAGarbageFlg = true;
                ClearGLGGAGarbageFlg = true;
                GPGSA.mFixMode = 1;
                GNGSA.mFixMode = 1;
                GBGSA.mFixMode = 1;
                GAGSA.mFixMode = 1;
                GPGSA.SatsInSolution = null;
                GNGSA.SatsInSolution = null;
                GBGSA.SatsInSolution = null;
                GAGSA.SatsInSolution = null;
                GPGGA.NumberOfSatellitesInUse = 0;
                GLGGA.NumberOfSatellitesInUse = 0;
                GBGGA.NumberOfSatellitesInUse = 0;
                startCount = 0;
                picSats.Image = null;
                picSNR.Image = null;
                picSatView.Image = null;
                lblFixed.ForeColor = Color.Red;
                lblFixed.Text = "Non Fix";
                labelSatellitesInView.Text = "0";
                lbl2D.Text = "2D:" + "0 sec";
                lbl3D.Text = "3D:" + "0 sec";
                //======軌跡畫面清除====//
                GPGGA.Latitude = 999;
                GPGGA.Longitude = 999;
                GPRMC.Latitude = 999;
                GPRMC.Longitude = 999;
                GNGGA.Latitude = 999;
                GNGGA.Longitude = 999;
                GNRMC.Latitude = 999;
                GNRMC.Longitude = 999;
                GLGGA.Latitude = 999;
                GLGGA.Longitude = 999;
                GLRMC.Latitude = 999;
                GLRMC.Longitude = 999;
                GBGGA.Latitude = 999;
                GBGGA.Longitude = 999;
                GBRMC.Latitude = 999;
                GBRMC.Longitude = 999;
                ggaPlay = true;
                rmcPlay = true;
                if (deviationForm != null) {
                    deviationForm.Acculat = 0.0;
                    deviationForm.Acculon = 0.0;
                    deviationForm.ClearImage();
                }
                //======軌跡畫面清除====//
                playStatus = true;
                myTextUI("Stop", btnStop);
                getNMEAFlag = true;
                mainNMEA = "";
                DataArray.Clear();
                // Both branches replay the same way. When the deviation window is open, it is
                // cleared before the replay and given DataArray after it.
                if (deviationForm != null)
                {
                    deviationForm.TClear();
                    // Pausing works as in button1_Click: the index steps back, so the same byte is
                    // retried after DoEvents.
                    for (int k = 0; k < Replaybuffer.Length; k++) {
                        if (playStatus) {
                            Application.DoEvents();
                            ProcessNMEA(Replaybuffer[k]);
                        }
                        else {
                            Application.DoEvents();
                            k--;
                        }
                    }
                    deviationForm.TDisplaySatellites(DataArray);
                }
                else {
                    for (int k = 0; k < Replaybuffer.Length; k++) {
                        if (playStatus) {
                            Application.DoEvents();
                            ProcessNMEA(Replaybuffer[k]);
                        }
                        else {
                            Application.DoEvents();
                            k--;
                        }
                    }
                }
            }
        }

        private void textBox1_TextChanged(object sender, EventArgs e) {
            double speed;
            // Parses with the current culture. Text that does not parse, including an empty box,
            // keeps the previous setwarnspeed.
            if (Double.TryParse(textBox1.Text, out speed))
                setwarnspeed = speed;
        }

        /// <summary>
        /// Toggles detection logging. Turning it on asks for a file and opens a StreamWriter that
        /// appends to it, and cancelling the dialog turns the flag back off. Turning it off closes
        /// WriteFile2. Since a cancelled dialog resets DetectFlag, the close branch runs only after
        /// a file was opened.
        /// </summary>
        private void button3_Click(object sender, EventArgs e) {
            DetectFlag = !DetectFlag;
            if (DetectFlag) {
                if (saveFileDialog1.ShowDialog() == DialogResult.OK) {
                    WriteFile2 = new System.IO.StreamWriter(saveFileDialog1.FileName, true);
                    myTextUI("Done", button3);
                }
                else DetectFlag = false;
            }
            else {
                WriteFile2.Close();
                myTextUI("Detect", button3);
            }
        }

        private void button4_Click(object sender, EventArgs e) {
            // onlydeviation makes button1_Click feed TProcessNMEA instead of ProcessNMEA. The
            // button text "nomal" or "fixdev" names the mode a further click switches to.
            onlydeviation = !onlydeviation;
            if (onlydeviation) {
                myTextUI("nomal", button4);
            }
            else {
                myTextUI("fixdev", button4);
            }
        }

        private void btnRevert_Click(object sender, EventArgs e) {
            if (comport.IsOpen) {
                // Writes a fixed 21-byte command. Unlike the start commands, it has no trailing CR
                // LF.
                byte[] buffer = new byte[] { 0xB5, 0x62, 0x06, 0x09, 0x0D, 0x00, 0xFF, 0xFF, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0xFF, 0xFF, 0x00, 0x00, 0x03, 0x1B, 0x9A };
                comport.Write(buffer, 0, buffer.Length);
            }
        }
    }
}
