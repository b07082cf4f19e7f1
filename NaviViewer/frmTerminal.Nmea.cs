/*
 * Turns the bytes of the receiver's stream into NMEA 0183 fields and UBX acknowledgments, and uses
 * them to drive the form's labels, console list and optional log file. ParseBuffer hands each byte
 * to ProcessNMEA. ProcessNMEA first offers the byte to the UBX frame parser, then to a line state
 * machine that collects text from '$' to LF. A line whose checksum passes goes to ParserCmd, which
 * dispatches on the five-character header to per-sentence processors and calls the display methods
 * on RMC. The line state (lineBuffer, lineLength, inSentence, dispStr) is shared with
 * TProcessNMEA, a replay path that only gathers track points, and lockMe keeps log writes apart
 * from closing the log.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Drawing;

namespace NaviViewer
{
    public partial class frmTerminal : System.Windows.Forms.Form
    {
        /// <summary>
        /// Toggles logging of received lines. When logging is off, a chosen file is opened for
        /// appending and ProcessNMEA writes raw lines to it; when it is on, the writer is closed
        /// and logging stops.
        /// </summary>
        private void btnLog_Click(object sender, EventArgs e)
        {
            if (writelog == false)
            {
                // Cancelling the dialog leaves logging off and the button text unchanged.
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // File.AppendText creates the file if it is missing and otherwise writes at
                    // its end, so an earlier log in the same file is kept.
                    WriteFile = File.AppendText(saveFileDialog1.FileName);
                    // writelog is set only after WriteFile exists, because ProcessNMEA tests
                    // writelog before it writes.
                    writelog       = true;
                    btnLog.Text = "S-Log";
                }                
            }
            else
            {
                // Closing the writer before clearing the flag releases the file so it can be
                // opened elsewhere. lockMe waits for a line the receive thread is writing.
                lock (lockMe)
                {
                    WriteFile.Close();
                    writelog = false;
                }
                btnLog.Text = "Log";                
            }
        }      

        // NMEA
        #region NMEA 0183
        // 1. Using regular expression to modify the sentence divider symbol to make all code elades (Note: Can not use ",,")
        // 2. For lastLat and lastLon are used for Map
        // 3. Add the code "if (parserOK)" to display on Form after pasering.

        public void ParserCmd(string NMEAString)
        {
            // An empty line is ignored before any slicing. A null line passes this test and then
            // throws at Substring, which ends in the catch below.
            if(NMEAString == "")
            {
                return;
            }
            try
            {
                // curnmea keeps the whole line as passed, including any trailing CR LF. It is set
                // before slicing, so it holds the latest line even when parsing fails.
                curnmea = NMEAString;
                
                // Characters 1 to 5 are the header after the '$'; for "$GPRMC,123519,A,...*6A"
                // this gives "GPRMC".
                string header = NMEAString.Substring(1, 5);
                // The body runs from index 7, just past the first comma, up to the '*'; in the
                // same example it is "123519,A,...". A line without '*' gives a negative length
                // and a line under six characters fails the header slice; both throw into the
                // catch.
                string sentence = NMEAString.Substring(7, NMEAString.IndexOf('*') - 7);
                 
                // Position, DOP and satellite sentences are processed and have their flag set, and
                // RMC also triggers the display. ZDA, GLL, VTG, GRS, GST and GNS only set a flag,
                // and any other header is ignored.
                switch (header)
                {
                    case "GPGGA": //Match case for GPS
                        ProcessGPGGA(sentence);
                        gga_flag = true;
                        break;

                    case "GNGGA": //Match case for GNSS
                        ProcessGNGGA(sentence);
                        gga_flag = true;
                        break;

                    case "GLGGA": //Match case for GNSS
                        ProcessGLGGA(sentence);
                        gga_flag = true;
                        break;

                    case "GBGGA": //Match case for GNSS
                        ProcessGBGGA(sentence);
                        gga_flag = true;
                        break;

                    case "GPGSA": //Match case for GPS
                        ProcessGPGSA(sentence);
                        gsa_flag = true;
                        break;

                    case "GNGSA": // Match case for GNSS
                        ProcessGNGSA(sentence);
                        gsa_flag = true;
                        break;

                    case "GBGSA": // Match case for GNSS
                        ProcessGBGSA(sentence);
                        gsa_flag = true;
                        break;

                    case "GAGSA": // Match case for GNSS
                        ProcessGAGSA(sentence);
                        gsa_flag = true;
                        break;

                    case "GLGSA": // Match case for GNSS
                        ProcessGLGSA(sentence);
                        gsa_flag = true;
                        break;

                    case "GPGSV": //Match case for GPGSV
                        ProcessGPGSV(sentence);
                        gsv_flag = true;
                        break;
                        
                    case "GBGSV": //Match case for GBGSV
                        ProcessGBGSV(sentence);
                        gsv_flag = true;
                        break;

                    case "GAGSV": //Match case for GAGSV
                        ProcessGAGSV(sentence);
                        gsv_flag = true;
                        break;

                    case "GLGSV": //Match case for GLGSV
                        ProcessGLGSV(sentence);
                        gsv_flag = true;
                        break;

                    // RMC closes each display cycle. The three display calls show the form's state
                    // after the GGA, GSA and GSV sentences handled since the previous RMC, and
                    // ClearAllVariables runs after them. Because parserOK is set just before the
                    // test, this block runs for every RMC that reaches this case.
                    case "GPRMC": //Match case for GPRMC
                        ProcessGPRMC(sentence);
                        rmc_flag = true;
                        parserOK = true;
                        if (parserOK)
                        {
                            //Display on Terminal Main Form
                            DisplayGeneralInfo();
                            DisplaySatellites();
                            DisplaySNR();
                            parserOK = false;
                            ClearAllVariables();
                        }
                        
                        break;
                    // Same sequence as the GPRMC case, after filling the GNRMC record.
                    case "GNRMC": //Match case for GNRMC
                        ProcessGNRMC(sentence);
                        rmc_flag = true;
                        parserOK = true;
                        if (parserOK)
                        {
                            //Display on Terminal Main Form
                            DisplayGeneralInfo();
                            DisplaySatellites();
                            DisplaySNR();
                            parserOK = false;
                            ClearAllVariables();
                        }
                        break;

                    // Same sequence as the GPRMC case, after filling the GBRMC record.
                    case "GBRMC": //Match case for GBRMC
                        ProcessGBRMC(sentence);
                        rmc_flag = true;
                        parserOK = true;
                        if (parserOK)
                        {
                            //Display on Terminal Main Form
                            DisplayGeneralInfo();
                            DisplaySatellites();
                            DisplaySNR();
                            parserOK = false;
                            ClearAllVariables();
                        }
                        break;

                    // Same sequence as the GPRMC case, after filling the GLRMC record.
                    case "GLRMC": //Match case for GLRMC
                        ProcessGLRMC(sentence);
                        rmc_flag = true;
                        parserOK = true;
                        if (parserOK)
                        {
                            //Display on Terminal Main Form
                            DisplayGeneralInfo();
                            DisplaySatellites();
                            DisplaySNR();
                            parserOK = false;
                            ClearAllVariables();
                        }
                        break;

                    // These headers get no field parsing here; their flag only records that one
                    // was seen.
                    case "GPZDA": //not visualized yet
                        zda_flag = true;
                        break;

                    case "GNZDA":
                        zda_flag = true;
                        break;

                    case "GPGLL":
                        gll_flag = true;
                        break;

                    case "GNGLL":
                        gll_flag = true;
                        break;

                    case "GPVTG":
                        vtg_flag = true;
                        break;

                    case "GNVTG":
                        vtg_flag = true;
                        break;

                    case "GNGRS":
                        grs_flag = true;
                        break;

                    case "GNGST":
                        gst_flag = true;
                        break;

                    case "GNGNS":
                        gns_flag = true;
                        break;
                    default:
                        break;

                }
            }
            catch (Exception ex)
            {
                // A slicing or processing error is reported through Debug and the line is dropped.
                // The flag for that line stays unset when the throw comes before its assignment.
                Debug("ParserCmd:" + ex.Message);
            }
        }

        /// <summary>
        /// Parses only the GGA and RMC position sentences, with the same header and body slicing as
        /// ParserCmd. It sets no flags, leaves curnmea alone and never calls the display methods,
        /// so it refreshes position data without closing a display cycle.
        /// </summary>
        public void TParserCmd(string NMEAString)
        {
            if (NMEAString == "")
            {
                return;
            }
            try
            { 
                
                string header = NMEAString.Substring(1, 5);
                // As in ParserCmd, a line without '*' or shorter than six characters throws and is
                // reported through Debug.
                string sentence = NMEAString.Substring(7, NMEAString.IndexOf('*') - 7);

                // GSA, GSV and every other header fall to default and are ignored.
                switch (header)
                {
                    case "GPGGA": //Match case for GPS
                        ProcessGPGGA(sentence);                      
                        break;

                    case "GNGGA": //Match case for GNSS
                        ProcessGNGGA(sentence);
                        break;

                    case "GLGGA": //Match case for GNSS
                        ProcessGLGGA(sentence);                      
                        break;

                    case "GBGGA": //Match case for GNSS
                        ProcessGBGGA(sentence);
                        break;

                    case "GPRMC": //Match case for GPRMC
                        ProcessGPRMC(sentence);
                        break;

                    case "GNRMC": //Match case for GNRMC
                        ProcessGNRMC(sentence);
                        break;

                    case "GBRMC": //Match case for GBRMC

                        ProcessGBRMC(sentence);
                        break;

                    case "GLRMC": //Match case for GLRMC
                        ProcessGLRMC(sentence);                       
                        break;

                    default:
                        break;

                }
            }
            catch (Exception ex)
            {
                Debug("ParserCmd:" + ex.Message);
            }
        }

        #endregion

        // Data
        #region Parser of data
        public void ParseBuffer(byte[] buffer)
        {
            // Each byte is copied into an ArrayList and then passed to ProcessNMEA in order.
            // Parser state lives in fields, so a sentence split across two buffers is completed by
            // the next call; an empty buffer does nothing.
            ArrayList mydata = new ArrayList();

            foreach (byte data in buffer)
            {
                mydata.Add(data);
            }
            for (int i = 0; i < mydata.Count; i++)
            {
                ProcessNMEA((byte)mydata[i]);
            }
            mydata.Clear();
        }

        /// <summary>
        /// This function is used to get checksum data from NMEA sentence for hand-held tools.
        /// </summary>
        public string getChecksum(string sentence)
        {
            // Computes the NMEA checksum: the XOR of every character after the first '$' up to,
            // but not including, the first '*', returned as two uppercase hex digits. For "$AB*",
            // 'A' (0x41) XOR 'B' (0x42) = 0x03, which gives "03".
            try
            {
                // The first character after '$' seeds the XOR, so the loop starts one place later.
                // Without a '$', IndexOf returns -1 and the seed is the first character of the
                // string.
                byte cs = Convert.ToByte(sentence[sentence.IndexOf('$') + 1]);

                // IndexOf('*') is recomputed on each pass. If there is no '*' it returns -1, the
                // loop body never runs, and only the seed is returned.
                for (int i = sentence.IndexOf('$') + 2; i < sentence.IndexOf('*'); i++)
                {
                    cs ^= Convert.ToByte(sentence[i]);
                }
                return cs.ToString("X2");
            }
            catch
            {
                // Any failure yields null, and IsValid treats null as a mismatch. Examples are a
                // '$' as the last character, or a character above 255 that Convert.ToByte rejects.
                return null;
            }
        }

        /// <summary>
        /// This function is used to check whether the sentence is received properly (checksum is match or not) for hand-held tools.
        /// </summary>
        public bool IsValid(string sentence)
        {
            // Compares everything after the first '*' with the computed checksum. Callers must
            // therefore trim the trailing CR LF first, and a checksum written in lowercase hex
            // never equals the "X2" output. Without a '*', the whole string is compared with the
            // two-digit checksum.
            return (sentence.Substring(sentence.IndexOf("*") + 1) == (this.getChecksum(sentence)));
        }
        #endregion

        /// <summary>
        /// Delegate shaped like the Control overload of myTextUI, so Invoke can call that overload
        /// again on the form's thread.
        /// </summary>
        public delegate void myTextUICallBack(string str, System.Windows.Forms.Control ctl);
        private void myTextUI(string str, System.Windows.Forms.Control ctl)
        {
            // Invoke blocks the calling thread until the UI thread has set the text, so the update
            // is in place before the caller continues.
            if (this.InvokeRequired)
            {
                // Building the delegate from the overloaded method group picks the Control
                // overload, because only its signature matches this delegate type.
                myTextUICallBack cb = new myTextUICallBack(this.myTextUI);
                this.Invoke(cb, new object[] { str, ctl });
            }
            else
            {
                ctl.Text = str;
            }
        }
        /// <summary>
        /// Delegate for calling myTextColorUI again on the form's thread.
        /// </summary>
        public delegate void myTextColorUICallBack(System.Drawing.Color color, System.Windows.Forms.Control ctl);
        /// <summary>
        /// Sets a control's text colour from any thread. Off the UI thread it goes through Invoke
        /// and waits for the change.
        /// </summary>
        private void myTextColorUI(System.Drawing.Color color, System.Windows.Forms.Control ctl)
        {
            if (this.InvokeRequired)
            {
                myTextColorUICallBack cb = new myTextColorUICallBack(this.myTextColorUI);
                this.Invoke(cb, new object[] { color, ctl });
            }
            else
            {
                ctl.ForeColor = color;
            }
        }

        /// <summary>
        /// Delegate for calling myTimerUI again on the form's thread.
        /// </summary>
        public delegate void myTimerUICallBack(bool flag, System.Windows.Forms.Timer ctl);
        /// <summary>
        /// Enables or disables a Windows Forms timer from any thread. The change is made on the UI
        /// thread, whose message loop runs that timer's ticks.
        /// </summary>
        private void myTimerUI(bool flag, System.Windows.Forms.Timer ctl)
        {
            if (this.InvokeRequired)
            {
                myTimerUICallBack cb = new myTimerUICallBack(this.myTimerUI);
                this.Invoke(cb, new object[] { flag, ctl });
            }
            else
            {
                ctl.Enabled = flag;
            }
        }

        /// <summary>
        /// Delegate for the StatusStrip overload of myTextUI; its signature selects that overload
        /// when the method group is converted.
        /// </summary>
        public delegate void myStatusTextUICallBack(string myStr, System.Windows.Forms.StatusStrip ctl);
        /// <summary>
        /// Writes text into the status strip's fourth item (index 3), waiting through Invoke when
        /// called off the UI thread. The strip needs at least four items, or the indexer throws.
        /// </summary>
        private void myTextUI(string myStr, System.Windows.Forms.StatusStrip ctl)
        {
            if (this.InvokeRequired)
            {
                myStatusTextUICallBack cb = new myStatusTextUICallBack(this.myTextUI);
                this.Invoke(cb, new object[] { myStr, ctl });
            }
            else
            {
                ctl.Items[3].Text = myStr;
            }
        }

        public delegate void myUIMessageBoxCallBack(string myStr);
        /// <summary>
        /// Shows a message box from any thread. Off the UI thread it posts with BeginInvoke, so the
        /// caller returns at once instead of waiting for the box to close.
        /// </summary>
        private void myMessageBox(string myStr)
        {
            if (this.InvokeRequired)
            {
                myUIMessageBoxCallBack cb = new myUIMessageBoxCallBack(this.myMessageBox);
                this.BeginInvoke(cb, new object[] { myStr });
            }
            else
            {
                MessageBox.Show(myStr);
            }
        }

        /// <summary>
        /// Delegate for calling myUI again on the form's thread.
        /// </summary>
        public delegate void myUICallBack(string myStr, System.Windows.Forms.ListBox ctl);
        /// <summary>
        /// Appends a line to a list box from any thread. BeginInvoke queues the work, so the
        /// receive thread does not wait for the list to redraw, and several lines can be queued at
        /// once.
        /// </summary>
        private void myUI(string myStr, System.Windows.Forms.ListBox ctl)
        {
            if (this.InvokeRequired)
            {
                myUICallBack cb = new myUICallBack(this.myUI);
                this.BeginInvoke(cb, new object[] { myStr, ctl });
            }
            else
            {
                // While consoleStopFlag is set, lines that reach the UI thread are dropped rather
                // than kept for later.
                if (!consoleStopFlag) AddItemToListBox(ctl, myStr);
            }
        }

        /// <summary>
        /// Appends one item, keeps at most 500 items, and scrolls so that the newest is in view.
        /// </summary>
        private void AddItemToListBox(ListBox listBox, object newItem)
        {
            try
            {
                // BeginUpdate suspends redrawing until EndUpdate, so the removal, the add and the
                // scroll appear as one change.
                listBox.BeginUpdate();
                // count is the number of whole rows that fit; for a height of 130 and an item
                // height of 13 it is 10.
                int count = listBox.Height / listBox.ItemHeight;
                // At 500 items the oldest is removed before the add, so the list never grows past
                // 500.
                if (listBox.Items.Count >= 500)
                    listBox.Items.RemoveAt(0);
                listBox.Items.Add(newItem);
                // Scrolls so the last count items are visible. With 25 items and 10 rows, TopIndex
                // becomes 15 and items 15 to 24 are shown; lists shorter than count are not
                // scrolled.
                if (listBox.Items.Count >= count) listBox.TopIndex = (listBox.Items.Count - count);
                listBox.EndUpdate();
            }
            catch (System.Exception ex)
            {
                 // A failure is only reported through Debug, and the item may not have been added.
                 Debug("AddItemToListBox:" + ex.Message);
            }
        }

        // Parse incoming data for complete sentences through a state machine protocol.
        // This is being done because I/O buffers to not contain complete full	sentences necessarily.
        public void ProcessNMEA(byte btData)
        {            
            // During replay each byte is delayed by a busy spin of playrate iterations, which sets
            // the replay speed; a larger playrate plays more slowly.
            if (playStatus)
                Thread.SpinWait(playrate);
           
            try{
                //UBLOX responses
                byte[] ubxFrame = ubx.Parse(btData);
                // Each byte goes first to the UBX frame parser, which returns a complete frame
                // once one ends and null otherwise, and then through the NMEA line machine below.
                // The prefixes are tested in order and only the first match is handled, so a frame
                // that starts with two listed prefixes goes to the earlier branch. Frames that
                // match no prefix are ignored.
                if (ubxFrame != null)
                {
                    // startup acknowledgment
                    if (UBX.StartsWith(ubxFrame, startAckData))
                    {
                    }

                    // Polling acknowledgments - each ublox type of receiver has a different command sent, so receiver ACK length is different too          
                    else if (UBX.StartsWith(ubxFrame, ModeAckData))
                    {
                        // ProtocolVersion is "U8" after a Cont0, Cont4 or PS acknowledgment and
                        // empty after Eco or Max. This generic acknowledgment therefore relabels
                        // the button only in the second case, using the last known Eco state.
                        if (ProtocolVersion != "U8")
                        {
                            if (EcoMode_Active)
                            {
                                myTextUI("Eco Mode", btnEcoMode);
                            }
                            else
                            {
                                myTextUI("Max Mode", btnEcoMode);
                            }
                        }

                    }
                    //ECO Mode for 6,7,8
                    else if (UBX.StartsWith(ubxFrame, EcoModeAckData))
                    {
                        // Records the Eco state for later generic acknowledgments and clears
                        // ProtocolVersion, so those acknowledgments relabel the button again.
                        EcoMode_Active = true;
                        myTextUI("Eco Mode", btnEcoMode);
                        ProtocolVersion = "";
                    }
                    //MAX Mode for 6,7,8
                    else if (UBX.StartsWith(ubxFrame, MaxModeAckData))
                    {
                        // Same as the Eco branch, with the Eco state cleared.
                        EcoMode_Active = false;
                        myTextUI("Max Mode", btnEcoMode);
                        ProtocolVersion = "";
                    }
                    //cont0 for 8
                    else if (UBX.StartsWith(ubxFrame, Continuous0ModeAckData))
                    {

                        // Setting ProtocolVersion to "U8" stops generic acknowledgments from
                        // overwriting this label.
                        myTextUI("Cont0 Mode", btnEcoMode);
                        ProtocolVersion = "U8";
                    }
                    //cont4 for 8
                    else if (UBX.StartsWith(ubxFrame, Continuous4ModeAckData))
                    {

                        // Same as the Cont0 branch, with its own label.
                        myTextUI("Cont4 Mode", btnEcoMode);
                        ProtocolVersion = "U8";
                    }
                    //energy for 8
                    else if (UBX.StartsWith(ubxFrame, PowerSaveModeAckData))
                    {

                        // Same as the Cont0 branch, with its own label.
                        myTextUI("PS Mode", btnEcoMode);
                        ProtocolVersion = "U8";
                    }
                    else if (UBX.StartsWith(ubxFrame, GNSSNAK))
                    {
                        // A NAK for the GNSS query resends the poll frame on the serial port. A
                        // reply that starts with M8GNSSACK is handled by the branch below.
                        comport.Write(M8GNSSPOLL, 0, M8GNSSPOLL.Length);
                    }
                    else if (UBX.StartsWith(ubxFrame, M8GNSSSETTINGNAK))
                    {
                        // The box is posted to the UI thread, so byte processing continues without
                        // waiting for it to close.
                        this.myMessageBox("GSNN Setting Failed !");
                    }
                    else if (UBX.StartsWith(ubxFrame, M8GNSSACK))
                    {
                        //m8na
                        if (gnssSettingForm != null)
                        {
                            //GNSS GP GL BD GA
                            int blockCount = ubxFrame[9];
                            // The reply carries ubxFrame[9] blocks of 8 bytes, the first at offset 10.
                            // Byte 0 of a block is the system id and byte 4 is compared with 1 to
                            // set its checkbox flag. For example, the third block starts at 10 +
                            // 2*8 = 26, so its flag is read at 30. Ids other than 0, 1, 2, 3, 5
                            // and 6 leave every flag unchanged.
                            int blockOffset = 0x0A;
                            // Nothing in this branch runs without an open settings form. If the
                            // block count points past the end of the frame, the indexer throws,
                            // the empty catch below skips the form update, and flags from earlier
                            // blocks stay changed.
                            for (int i = 0; i < blockCount; i++)
                            {
                                if (ubxFrame[blockOffset] == 0)
                                {
                                    if (ubxFrame[blockOffset + 4] == 1)
                                        gpsEnabled = true;
                                    else
                                        gpsEnabled = false;


                                }
                                else if (ubxFrame[blockOffset] == 1)
                                {
                                    if (ubxFrame[blockOffset + 4] == 1)
                                        sbasEnabled = true;
                                    else
                                        sbasEnabled = false;
                                }
                                else if (ubxFrame[blockOffset] == 2)
                                {
                                    if (ubxFrame[blockOffset + 4] == 1)
                                        galileoEnabled = true;
                                    else
                                        galileoEnabled = false;
                                }
                                else if (ubxFrame[blockOffset] == 3)
                                {
                                    if (ubxFrame[blockOffset + 4] == 1)
                                        beidouEnabled = true;
                                    else
                                        beidouEnabled = false;
                                }
                                else if (ubxFrame[blockOffset] == 5)
                                {
                                    if (ubxFrame[blockOffset + 4] == 1)
                                        qzssEnabled = true;
                                    else
                                        qzssEnabled = false;
                                }
                                else if (ubxFrame[blockOffset] == 6)
                                {
                                    if (ubxFrame[blockOffset + 4] == 1)
                                        glonassEnabled = true;
                                    else
                                        glonassEnabled = false;
                                }
                                // Each block is eight bytes long, so the offset steps past the
                                // whole block whatever its id.
                                blockOffset += 8;
                            }
                            // The raw frame is handed over together with the six flags. Flags for
                            // systems missing from this reply keep the values they had before.
                            gnssSettingForm.queryResult = ubxFrame;
                            gnssSettingForm.changecheckbox(gpsEnabled, sbasEnabled, galileoEnabled, beidouEnabled, qzssEnabled, glonassEnabled);
                        }
                    }
                    //other receiver
                    else if (UBX.StartsWith(ubxFrame, GNSSAckData))
                    {
                        //GNSS GP GL BD GA
                        if (ubxFrame[74] == 1)
                            gpsEnabled = true;
                        else
                            gpsEnabled = false;

                        // The six flags come from fixed offsets five bytes apart, 74 through 99,
                        // and any value other than 1 counts as disabled. A frame shorter than 100
                        // bytes throws partway through, and the empty catch leaves the flags
                        // already read changed.
                        if (ubxFrame[79] == 1)
                            sbasEnabled = true;
                        else
                            sbasEnabled = false;

                        if (ubxFrame[84] == 1)
                            galileoEnabled = true;
                        else
                            galileoEnabled = false;

                        if (ubxFrame[89] == 1)
                            beidouEnabled = true;
                        else
                            beidouEnabled = false;

                        if (ubxFrame[94] == 1)
                            qzssEnabled = true;
                        else
                            qzssEnabled = false;

                        if (ubxFrame[99] == 1)
                            glonassEnabled = true;
                        else
                            glonassEnabled = false;

                        // Unlike the block branch above, this branch changes the flags even when
                        // no settings form is open.
                        if (gnssSettingForm != null)
                        {
                            gnssSettingForm.queryResult = ubxFrame;
                            gnssSettingForm.changecheckbox(gpsEnabled, sbasEnabled, galileoEnabled, beidouEnabled, qzssEnabled, glonassEnabled);
                        }
                    }
                    else if (UBX.StartsWith(ubxFrame, AGCAckData))
                    {
                        // Bytes 24 and 25 form a little-endian 16-bit count, low byte first; bytes
                        // 0x00 and 0x10 give 4096.
                        UInt32 agcCount = (UInt32)(ubxFrame[25] << 8) | ubxFrame[24];
                        // The count is expressed as a percent of 8191: 4096 gives about 50.006 and
                        // 8191 gives 100.
                        agcP = (float)agcCount / 8191 * 100;
                    }
                    else if (UBX.StartsWith(ubxFrame, TimeGridAckData))
                    {
                        if (timeGridForm != null)
                        {
                            // Time-grid frames are passed whole to that form only while it exists;
                            // otherwise they are dropped.
                            timeGridForm.SetData(ubxFrame);
                        }
                    }
                }
            }
            catch { }

            // Because the UBX step has an empty catch, a malformed frame never stops this text
            // step from seeing the same byte.
            try
            {
                // look for the start of the message
                if (btData == '$') inSentence = true;

                // look for the end of the message
                if (inSentence)
                {

                    // Add the bytes to the data buffer until an EOL character
                    if (btData > 0)
                    {
                        // On overflow the partial line is dropped and the index rewinds, but inSentence
                        // stays set, so the following bytes are collected into a fresh buffer
                        // until the next LF.
                        if (lineLength >= NP_MAX_DATA_LEN) { lineLength = 0; return; }
                        // The LF itself is stored as well, so each finished line ends with LF and
                        // any CR before it. NUL bytes are not stored.
                        lineBuffer[lineLength++] = btData;
                    }
                    // A line is handled only when LF arrives, because serial reads can split a
                    // sentence across buffers. Bytes before the first start byte are dropped,
                    // since inSentence is still false.
                    if (btData == 0x0A) //important- only count when 0x0A comes.
                    {
                        // The line is decoded with the system default encoding, and dispStr holds
                        // it as the shared current line until the reset below.
                        dispStr = "";
                        dispStr = System.Text.Encoding.Default.GetString(lineBuffer, 0, lineLength);
                        // Trimming removes the CR LF before the checksum test. A valid line sets
                        // AutoDetectNmeaFlg only while tmAutoDetect is enabled; at other times the
                        // flag is left alone.
                        if (IsValid(dispStr.Trim()) && tmAutoDetect.Enabled==true) AutoDetectNmeaFlg = true;

                        // Lines containing "Starting" or "Resetting" restart timer1 and reset both
                        // fix-time labels, with no checksum required. Both checks can fire for the
                        // same line.
                        if (dispStr.Contains("Starting"))
                        {
                            myTimerUI(true, timer1);
                            myTextUI("2D:1 sec", lbl2D);
                            myTextUI("3D:1 sec", lbl3D);

                        }
                        if (dispStr.Contains("Resetting"))
                        {
                            myTimerUI(true, timer1);
                            myTextUI("2D:1 sec", lbl2D);
                            myTextUI("3D:1 sec", lbl3D);
                        }

                        // Command replies are shown in a box and kept out of the log file below;
                        // they still go to the console list. The box opens on the window's
                        // thread, so the bytes that follow are handled while it is open.
                        if (dispStr.Contains("$OK") || dispStr.Contains("$ERROR"))
                        {
                            BeginInvoke(new Action<string>(reply => MessageBox.Show(reply, "Message")), dispStr);
                        }
                        // Every complete line goes to the console list, valid or not, unless
                        // consoleStopFlag drops it.
                        myUI(dispStr, listBox1);

                        // lockMe keeps btnLog_Click from closing the writer in mid-line.
                        lock (lockMe)
                        if (writelog == true)
                        {

                            // Lines are written exactly as received, line ending included, and
                            // flushed at once so the file holds each line as soon as it arrives.
                            if (!dispStr.Contains("$OK") && !dispStr.Contains("$ERROR"))
                            {
                                WriteFile.Write(System.Text.Encoding.Default.GetString(lineBuffer, 0, lineLength));
                                WriteFile.Flush();
                            }
                        }

                        // Only checksum-valid lines are parsed or used for the map; other lines
                        // are only shown and logged.
                        if (IsValid(dispStr.Trim()))
                        {
                            // The untrimmed line is passed in. ParserCmd slices by position and
                            // stops at '*', so the trailing CR LF never reaches the processors.
                            ParserCmd(dispStr);

                            // In replay, the last position is also taken from the line here for
                            // the map, separately from what ParserCmd stores.
                            if (playStatus == true)
                            {
                                if ((dispStr.Contains("$GPGGA") == true) || (dispStr.Contains("$GNGGA") == true))
                                {
                                    // After splitting on commas, index 0 is the "$GPGGA" tag,
                                    // index 2 is the latitude and index 4 is the longitude.
                                    string[] data = dispStr.Split(',');
                                    // An empty latitude or longitude leaves lastLat and lastLon at
                                    // their previous values.
                                    if (data[2] != "" && data[4] != "")
                                    {
                                        // The raw field is ddmm.mmmm, and dividing by 100 puts the
                                        // whole degrees before the point; for example 2252.6968
                                        // becomes 22.526968.
                                        double temp0 = double.Parse(data[2], CultureInfo.InvariantCulture) / 100;//22.87828
                                        double temp1 = double.Parse(data[4], CultureInfo.InvariantCulture) / 100;//120.85146
                                        double temp2 = Math.Floor(temp0);
                                        // The fractional part holds minutes/100. Multiplying by
                                        // 100 gives minutes and dividing by 60 gives degrees:
                                        // 0.526968 becomes 52.6968 minutes, then 0.87828, so the
                                        // result is 22.87828.
                                        double temp3 = ((temp0 - temp2) / 60 * 100);
                                        // N5 formats with five decimals using the current culture,
                                        // so the decimal separator follows the user's settings.
                                        lastLat = string.Format("{0:N5}", temp2 + temp3);

                                        double temp4 = Math.Floor(temp1);
                                        double temp5 = ((temp1 - temp4) / 60 * 100);
                                        lastLon = string.Format("{0:N5}", temp4 + temp5);
                                    }
                                    // If ggaPlay and rmcPlay both start true, the first GGA or RMC
                                    // line clears the other flag. From then on only that sentence
                                    // type refreshes the deviation form.
                                    if (ggaPlay == true)
                                    {
                                        rmcPlay = false;
                                        if (deviationForm != null) deviationForm.DisplaySatellites();
                                    }

                                }
                                else if ((dispStr.Contains("$GPRMC") == true) || (dispStr.Contains("$GNRMC") == true))
                                {
                                    // In RMC, field 2 is the status, so latitude and longitude sit
                                    // at fields 3 and 5.
                                    string[] data = dispStr.Split(',');
                                    if (data[2] != "" && data[4] != "")
                                    {
                                        double temp0 = double.Parse(data[3], CultureInfo.InvariantCulture) / 100;//lat
                                        double temp1 = double.Parse(data[5], CultureInfo.InvariantCulture) / 100;//lon
                                        double temp2 = Math.Floor(temp0);
                                        double temp3 = ((temp0 - temp2) / 60 * 100);
                                        lastLat = string.Format("{0:N5}", temp2 + temp3);

                                        double temp4 = Math.Floor(temp1);
                                        double temp5 = ((temp1 - temp4) / 60 * 100);
                                        lastLon = string.Format("{0:N5}", temp4 + temp5);
                                    }
                                    // Mirrors the GGA case: an RMC line that arrives while rmcPlay
                                    // is set turns ggaPlay off.
                                    if (rmcPlay == true)
                                    {
                                        ggaPlay = false;
                                        if (deviationForm != null) deviationForm.DisplaySatellites();
                                    }

                                }
                            }
                        }
                        // A finished line resets the buffer, the length and the start flag, so
                        // bytes up to the next '$' are ignored.
                        Array.Clear(lineBuffer, 0, NP_MAX_DATA_LEN);
                        inSentence = false;
                        lineLength = 0;
                    }

                }

            }
            catch (Exception ex)
            {
                // Errors in the text step, such as a non-numeric coordinate during replay, are
                // reported through Debug.
                Debug("ProcessNMEA:" + ex.Message);
            }
        }

        /// <summary>
        /// Replay variant of ProcessNMEA that only collects track points into DataArray, with no
        /// display, logging or binary frame handling. It shares lineBuffer, lineLength and inSentence with
        /// ProcessNMEA, so the two must not run on the same stream at once.
        /// </summary>
        public void TProcessNMEA(byte btData)
        {
            // look for the start of the message
            if (btData == '$') inSentence = true;

            // look for the end of the message
            if (inSentence)
            {

                // Add the bytes to the data buffer until an EOL character
                if (btData > 0)
                {
                    // Same overflow rule as in ProcessNMEA: the partial line is dropped and
                    // collection starts over.
                    if (lineLength >= NP_MAX_DATA_LEN) { lineLength = 0; return; }
                    lineBuffer[lineLength++] = btData;
                }
                // A line ends only at LF, as in ProcessNMEA.
                if (btData == 0x0A) //important- only count when 0x0A comes.
                {
                    dispStr = "";
                    dispStr = System.Text.Encoding.Default.GetString(lineBuffer, 0, lineLength);
                    // Lines whose checksum fails are skipped with no other handling.
                    if (IsValid(dispStr.Trim()))
                    {
                        // getNMEAFlag chooses the track source once: the first valid GGA or RMC
                        // line from the GP, GN, GL or BD talkers fixes mainNMEA.
                        if(getNMEAFlag)
                        {
                            if (dispStr.Contains("$GPGGA") || dispStr.Contains("$GNGGA") || dispStr.Contains("$GLGGA") || dispStr.Contains("$BDGGA") || dispStr.Contains("$GPRMC") || dispStr.Contains("$GNRMC") || dispStr.Contains("$GLRMC") || dispStr.Contains("$BDRMC"))
                            {
                                // Characters 3 to 5 are the sentence type, so "$GNGGA..." gives
                                // "GGA" and "$GPRMC..." gives "RMC"; the talker is not kept.
                                mainNMEA = dispStr.Substring(3, 3);
                                getNMEAFlag = false;
                            }
                        }
                        // A GGA line adds a point only when mainNMEA also occurs in it, which
                        // holds when mainNMEA is "GGA". When mainNMEA is "RMC", the RMC branch
                        // supplies the points instead.
                        if (dispStr.Contains("GGA") && dispStr.Contains(mainNMEA))
                        {
                            string[] data = dispStr.Split(',');
                            // Field 6 is the GGA fix quality, where "0" means no fix; such lines
                            // are skipped, as are lines with empty coordinates.
                            if (data[2] != "" && data[4] != "" && data[6]!="0")
                            {
                                double a;
                                double b;
                                double x;
                                double y;
                                // TryParse here uses the current culture, and a field that fails
                                // to parse skips the point without any report.
                                bool ax = double.TryParse(data[2], out a);
                                bool ay = double.TryParse(data[4], out b);
                                if (ax)
                                {
                                    if (ay)
                                    {

                                        // Same ddmm.mmmm to degrees conversion as in ProcessNMEA,
                                        // so 2252.6968 becomes 22.87828.
                                        x = a / 100;//lat
                                        y = b / 100;//lon
                                        double temp0 = x;//lat
                                        double temp1 = y;//lon
                                        double temp2 = Math.Floor(temp0);
                                        double temp3 = ((temp0 - temp2) / 60 * 100);
                                        // Formatting with N6 and parsing back, both in the current
                                        // culture, rounds the value to six decimals.
                                        x = double.Parse(string.Format("{0:N6}", temp2 + temp3));

                                        double temp4 = Math.Floor(temp1);
                                        double temp5 = ((temp1 - temp4) / 60 * 100);
                                        y = double.Parse(string.Format("{0:N6}", temp4 + temp5));
                                        // Each point is stored as a two-element array, latitude
                                        // first and then longitude.
                                        DataArray.Add( new double[]{x, y} );
                                    }
                                }
                                
                            }
                        }
                        else if(dispStr.Contains("RMC") && dispStr.Contains(mainNMEA))
                        {
                            string[] data = dispStr.Split(',');
                            // In RMC, field 2 is the status; an empty or "V" status skips the
                            // line, and so does an empty field 4.
                            if (data[2] != "" && data[2]!="V" && data[4] != "")
                            {
                                // Coordinates come from fields 3 and 5, are parsed with the
                                // invariant culture, and are then converted and rounded as in the
                                // GGA branch.
                                double temp0 = double.Parse(data[3], CultureInfo.InvariantCulture) / 100;//lat
                                double temp1 = double.Parse(data[5], CultureInfo.InvariantCulture) / 100;//lon
                                double temp2 = Math.Floor(temp0);
                                double temp3 = ((temp0 - temp2) / 60 * 100);
                                temp0 = double.Parse(string.Format("{0:N6}", temp2 + temp3));

                                double temp4 = Math.Floor(temp1);
                                double temp5 = ((temp1 - temp4) / 60 * 100);
                                temp1 = double.Parse(string.Format("{0:N6}", temp4 + temp5));
                                DataArray.Add(new double[] { temp0, temp1 });
                            }
                        }
                    }
                    // The line state is reset after every complete line, valid or not, and here
                    // dispStr is emptied as well.
                    Array.Clear(lineBuffer, 0, NP_MAX_DATA_LEN);
                    inSentence = false;
                    dispStr = "";
                    lineLength = 0;
                }

            }
        }
        #region Parsing Raw Data

        #region Parsing GPZDA - GPRMC - GNRMC - GBRMC - GLRMC
        public void ProcessGPZDA(GPZDAData gpzda)
        {
        }

        /// <summary>
        /// Fills the GPRMC record from the comma-separated body that ParserCmd sliced out: time,
        /// date, status, position, speed and course. Each empty field stores a fixed default
        /// instead. Errors go to Debug, and fields written before the failing step keep their new
        /// values while later ones keep older values.
        /// </summary>
        public void ProcessGPRMC(string data)
        {
            // A plain comma pattern splits on every comma and keeps empty fields, so field
            // positions stay fixed; "123519,A,,," yields "123519", "A" and three empty strings.
            string[] words = Regex.Split(data, ",");      
            try
            {
                if (words[0] != "") //UTC POSITION METATDATA
                {
                    // Time is hhmmss and only the first six characters are read, so "123519.00"
                    // gives 12, 35 and 19 and the fractional seconds are dropped.
                    GPRMC.Hour = Convert.ToInt32(words[0].Substring(0, 2));
                    GPRMC.Minute = Convert.ToInt32(words[0].Substring(2, 2));
                    GPRMC.Second = Convert.ToInt32(words[0].Substring(4, 2));
                }

                else
                {
                    // 99 marks a missing time, a value no real hour, minute or second can take.
                    GPRMC.Hour = 99;
                    GPRMC.Minute = 99;
                    GPRMC.Second = 99;
                }

                // Field 8 is read second, so a body with fewer than nine fields fails here, after
                // the time is updated and before anything else is touched.
                if (words[8] != "") //DATE STAMP META DATA
                {
                    // The date is ddmmyy, so "230394" gives day 23, month 3 and a two-digit year
                    // of 94.
                    GPRMC.Day = Convert.ToInt32(words[8].Substring(0, 2));
                    GPRMC.Month = Convert.ToInt32(words[8].Substring(2, 2));
                    GPRMC.Year = Convert.ToInt32(words[8].Substring(4, 2));
                }
                else
                {
                    // A missing date is stored as all zeros.
                    GPRMC.Day = 0;
                    GPRMC.Month = 0;
                    GPRMC.Year = 0;
                }

                if (words[1] != "") //DATA VALID METADATA
                {
                    // Convert.ToChar needs a one-character string, so "A" is stored as 'A' and a
                    // longer field throws.
                    GPRMC.DataValid = Convert.ToChar(words[1]);
                }
                else
                {
                    // An empty status field is stored as 'V'.
                    GPRMC.DataValid = 'V';
                }

                if (words[2] != "") //LATITUDE METADATA
                {
                    // Latitude is kept as the raw ddmm.mmmm divided by 100, so 4807.038 becomes
                    // 48.07038; the minutes are not converted to decimal degrees here.
                    GPRMC.Latitude = (Convert.ToDouble(words[2], CultureInfo.InvariantCulture) / 100.0);

                    // Any value other than "S" counts as north. When the latitude is empty, the
                    // hemisphere keeps its previous value.
                    if (words[3] == "S")
                    {
                        GPRMC.LatitudeHemisphere = Cardinal.South;
                    }
                    else
                    {
                        GPRMC.LatitudeHemisphere = Cardinal.North;
                    }
                }
                else
                {
                    GPRMC.Latitude = 0.0;
                }

                if (words[4] != "") //LONGITUDE METADATA
                {
                    // Longitude is scaled the same way, so 01131.000 becomes 11.31.
                    GPRMC.Longitude = Convert.ToDouble(words[4], CultureInfo.InvariantCulture) / 100.0;
                    // Any value other than "E" counts as west, and an empty longitude leaves the
                    // hemisphere unchanged.
                    if (words[5] == "E")
                    {
                        GPRMC.LongitudeHemisphere = Cardinal.East;
                    }
                    else
                    {
                        GPRMC.LongitudeHemisphere = Cardinal.West;
                    }
                }
                else
                {
                    GPRMC.Longitude = 0.0;
                }

                if (words[6] != "") //GROUND SPEED METADATA
                {
                    // For example, 10 knots is stored as 18.52.
                    GPRMC.GroundSpeed = (Convert.ToDouble(words[6], CultureInfo.InvariantCulture) * 1.852); // nautical bridge knots to km/hr
                }
                else
                {
                    GPRMC.GroundSpeed = 0.0;
                }
                
                if (words[7] != "") //COURSE METADATA
                {
                    // Course is stored unconverted, with 0.0 for an empty field.
                    GPRMC.Course = Convert.ToDouble(words[7], CultureInfo.InvariantCulture);
                }
                else
                {
                    GPRMC.Course = 0.0;
                }
            }
            catch (Exception ex)
            {
                // The error is logged and swallowed, so ParserCmd still sets rmc_flag and runs the
                // display after a failed parse.
                Debug("ProcessGPRMC:" + ex.Message);
            }
        }

        /// <summary>
        /// Same field layout, defaults and partial-update behaviour as ProcessGPRMC, written into
        /// the GNRMC record.
        /// </summary>
        public void ProcessGNRMC(string data)
        {
            string[] words = Regex.Split(data, ",");
            try
            {
                if (words[0] != "") //UTC POSITION METATDATA
                {
                    GNRMC.Hour = Convert.ToInt32(words[0].Substring(0, 2));
                    GNRMC.Minute = Convert.ToInt32(words[0].Substring(2, 2));
                    GNRMC.Second = Convert.ToInt32(words[0].Substring(4, 2));
                }

                else
                {
                    GNRMC.Hour = 99;
                    GNRMC.Minute = 99;
                    GNRMC.Second = 99;
                }

                if (words[8] != "") //DATE STAMP META DATA
                {
                    GNRMC.Day = Convert.ToInt32(words[8].Substring(0, 2));
                    GNRMC.Month = Convert.ToInt32(words[8].Substring(2, 2));
                    GNRMC.Year = Convert.ToInt32(words[8].Substring(4, 2));
                }
                else
                {
                    GNRMC.Day = 0;
                    GNRMC.Month = 0;
                    GNRMC.Year = 0;
                }

                if (words[1] != "") //DATA VALID METADATA
                {
                    GNRMC.DataValid = Convert.ToChar(words[1]);
                }
                else
                {
                    GNRMC.DataValid = 'V';
                }

                if (words[2] != "") //LATITUDE METADATA
                {
                    GNRMC.Latitude = (Convert.ToDouble(words[2], CultureInfo.InvariantCulture) / 100.0);

                    if (words[3] == "S")
                    {
                        GNRMC.LatitudeHemisphere = Cardinal.South;
                    }
                    else
                    {
                        GNRMC.LatitudeHemisphere = Cardinal.North;
                    }
                }
                else
                {
                    GNRMC.Latitude = 0.0;
                }

                if (words[4] != "") //LONGITUDE METADATA
                {
                    GNRMC.Longitude = Convert.ToDouble(words[4], CultureInfo.InvariantCulture) / 100.0;
                    if (words[5] == "E")
                    {
                        GNRMC.LongitudeHemisphere = Cardinal.East;
                    }
                    else
                    {
                        GNRMC.LongitudeHemisphere = Cardinal.West;
                    }
                }
                else
                {
                    GNRMC.Longitude = 0.0;
                }

                if (words[6] != "") //GROUND SPEED METADATA
                {
                    GNRMC.GroundSpeed = (Convert.ToDouble(words[6], CultureInfo.InvariantCulture) * 1.852); // nautical bridge knots to km/hr
                }
                else
                {
                    GNRMC.GroundSpeed = 0.0;
                }

                if (words[7] != "") //COURSE METADATA
                {
                    GNRMC.Course = Convert.ToDouble(words[7], CultureInfo.InvariantCulture);
                }
                else
                {
                    GNRMC.Course = 0.0;
                }
            }
            catch (Exception ex)
            {
                Debug("ProcessGNRMC:" + ex.Message);
            }
        }

        /// <summary>
        /// Same field layout, defaults and partial-update behaviour as ProcessGPRMC, written into
        /// the GBRMC record.
        /// </summary>
        public void ProcessGBRMC(string data)
        {
            string[] words = Regex.Split(data, ",");
            try
            {
                if (words[0] != "") //UTC POSITION METATDATA
                {
                    GBRMC.Hour = Convert.ToInt32(words[0].Substring(0, 2));
                    GBRMC.Minute = Convert.ToInt32(words[0].Substring(2, 2));
                    GBRMC.Second = Convert.ToInt32(words[0].Substring(4, 2));
                }

                else
                {
                    GBRMC.Hour = 99;
                    GBRMC.Minute = 99;
                    GBRMC.Second = 99;
                }

                if (words[8] != "") //DATE STAMP META DATA
                {
                    GBRMC.Day = Convert.ToInt32(words[8].Substring(0, 2));
                    GBRMC.Month = Convert.ToInt32(words[8].Substring(2, 2));
                    GBRMC.Year = Convert.ToInt32(words[8].Substring(4, 2));
                }
                else
                {
                    GBRMC.Day = 0;
                    GBRMC.Month = 0;
                    GBRMC.Year = 0;
                }

                if (words[1] != "") //DATA VALID METADATA
                {
                    GBRMC.DataValid = Convert.ToChar(words[1]);
                }
                else
                {
                    GBRMC.DataValid = 'V';
                }

                if (words[2] != "") //LATITUDE METADATA
                {
                    GBRMC.Latitude = (Convert.ToDouble(words[2], CultureInfo.InvariantCulture) / 100.0);

                    if (words[3] == "S")
                    {
                        GBRMC.LatitudeHemisphere = Cardinal.South;
                    }
                    else
                    {
                        GBRMC.LatitudeHemisphere = Cardinal.North;
                    }
                }
                else
                {
                    GBRMC.Latitude = 0.0;
                }

                if (words[4] != "") //LONGITUDE METADATA
                {
                    GBRMC.Longitude = Convert.ToDouble(words[4], CultureInfo.InvariantCulture) / 100.0;
                    if (words[5] == "E")
                    {
                        GBRMC.LongitudeHemisphere = Cardinal.East;
                    }
                    else
                    {
                        GBRMC.LongitudeHemisphere = Cardinal.West;
                    }
                }
                else
                {
                    GBRMC.Longitude = 0.0;
                }

                if (words[6] != "") //GROUND SPEED METADATA
                {
                    GBRMC.GroundSpeed = (Convert.ToDouble(words[6], CultureInfo.InvariantCulture) * 1.852); // nautical bridge knots to km/hr
                }
                else
                {
                    GBRMC.GroundSpeed = 0.0;
                }

                if (words[7] != "") //COURSE METADATA
                {
                    GBRMC.Course = Convert.ToDouble(words[7], CultureInfo.InvariantCulture);
                }
                else
                {
                    GBRMC.Course = 0.0;
                }
            }
            catch (Exception ex)
            {
                Debug("ProcessBDRMC:" + ex.Message);
            }
        }

        /// <summary>
        /// Same field layout, defaults and partial-update behaviour as ProcessGPRMC, written into
        /// the GLRMC record.
        /// </summary>
        public void ProcessGLRMC(string data)
        {
            string[] words = Regex.Split(data, ",");
            try
            {
                if (words[0] != "") //UTC POSITION METATDATA
                {
                    GLRMC.Hour = Convert.ToInt32(words[0].Substring(0, 2));
                    GLRMC.Minute = Convert.ToInt32(words[0].Substring(2, 2));
                    GLRMC.Second = Convert.ToInt32(words[0].Substring(4, 2));
                }

                else
                {
                    GLRMC.Hour = 99;
                    GLRMC.Minute = 99;
                    GLRMC.Second = 99;
                }

                if (words[8] != "") //DATE STAMP META DATA
                {
                    GLRMC.Day = Convert.ToInt32(words[8].Substring(0, 2));
                    GLRMC.Month = Convert.ToInt32(words[8].Substring(2, 2));
                    GLRMC.Year = Convert.ToInt32(words[8].Substring(4, 2));
                }
                else
                {
                    GLRMC.Day = 0;
                    GLRMC.Month = 0;
                    GLRMC.Year = 0;
                }

                if (words[1] != "") //DATA VALID METADATA
                {
                    GLRMC.DataValid = Convert.ToChar(words[1]);
                }
                else
                {
                    GLRMC.DataValid = 'V';
                }

                if (words[2] != "") //LATITUDE METADATA
                {
                    GLRMC.Latitude = (Convert.ToDouble(words[2], CultureInfo.InvariantCulture) / 100.0);

                    if (words[3] == "S")
                    {
                        GLRMC.LatitudeHemisphere = Cardinal.South;
                    }
                    else
                    {
                        GLRMC.LatitudeHemisphere = Cardinal.North;
                    }
                }
                else
                {
                    GLRMC.Latitude = 0.0;
                }

                if (words[4] != "") //LONGITUDE METADATA
                {
                    GLRMC.Longitude = Convert.ToDouble(words[4], CultureInfo.InvariantCulture) / 100.0;
                    if (words[5] == "E")
                    {
                        GLRMC.LongitudeHemisphere = Cardinal.East;
                    }
                    else
                    {
                        GLRMC.LongitudeHemisphere = Cardinal.West;
                    }
                }
                else
                {
                    GLRMC.Longitude = 0.0;
                }

                if (words[6] != "") //GROUND SPEED METADATA
                {
                    GLRMC.GroundSpeed = (Convert.ToDouble(words[6], CultureInfo.InvariantCulture) * 1.852); // nautical bridge knots to km/hr
                }
                else
                {
                    GLRMC.GroundSpeed = 0.0;
                }

                if (words[7] != "") //COURSE METADATA
                {
                    GLRMC.Course = Convert.ToDouble(words[7], CultureInfo.InvariantCulture);
                }
                else
                {
                    GLRMC.Course = 0.0;
                }
            }
            catch (Exception ex)
            {
                Debug("ProcessGLRMC:" + ex.Message);
            }
        }

      
        #endregion

        #endregion
    }
}
