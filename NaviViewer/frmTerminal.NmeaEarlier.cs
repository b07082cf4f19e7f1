/*
 * Turns a byte stream from a GNSS receiver, live or replayed, into NMEA sentences and binary
 * acknowledgements, and shows them on the form. ParseBuffer feeds each byte to ProcessNMEA.
 * ProcessNMEA collects binary replies that begin 0xB5 0x62 and compares them with known
 * acknowledgements, and it also frames text lines from '$' to line feed. Each finished line is
 * shown, optionally logged, checked with IsValid and getChecksum, and passed to ParserCmd, which
 * hands the fields to the per-sentence Process methods. An RMC sentence closes a cycle: the
 * collected values are displayed and then cleared. TProcessNMEA and TParserCmd use the same line
 * buffer to gather positions for a scatter plot, and the my*UI helpers carry every control update
 * from the receiving thread to the window's thread.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Threading;
using System.Collections;
using System.Linq;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Diagnostics;

namespace NaviViewer
{
    public partial class frmTerminal : Form
    {
        /// <summary>
        /// Toggles logging. The first click asks for a file and opens it for appending. The next
        /// click closes it under the same lock that the receive thread holds while writing a line.
        /// </summary>
        private void btnLog_Click(object sender, EventArgs e)
        {
            if (writelog == false)
            {
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    string FilePath = saveFileDialog1.FileName;
                    // The true argument opens the file in append mode, so choosing an existing log
                    // adds to its end and does not overwrite it.
                    WriteFile = new StreamWriter(FilePath, true);
                    writelog = true;
                    btnLog.Text = "S-Log";
                }
            }
            else
            {
                // Closing the writer flushes and releases the file. A new file can only be chosen
                // after this. lockMe waits for a line the receive thread is writing.
                lock (lockMe)
                {
                    WriteFile.Close();
                    writelog = false;
                }
                btnLog.Text = "Log";
            }
        }

        #region 解析NMEA协议
        /// <summary>
        /// Expects a whole sentence such as "$GPRMC,123519,A,...*6A". It takes the five characters
        /// after '$' as the sentence name, here "GPRMC", and the text between the first comma and
        /// '*' as the fields, here "123519,A,...". It then hands the fields to the matching Process
        /// method and sets a flag that records that this sentence type has been seen. Names not
        /// listed are ignored. A string shorter than seven characters, or one with no '*', makes
        /// Substring throw; the exception is only logged through Debug.
        /// </summary>
        unsafe public void ParserCmd(string NMEAString)
        {
            if (NMEAString == "")
            {
                return;
            }

            try
            {
                // Keeps the raw sentence being parsed in a field, where other members of the form
                // can read it while the Process methods run.
                curnmea = NMEAString;

                string pName = NMEAString.Substring(1, 5);
                // IndexOf('*') - 7 is the length of the field text. For "$GPGGA,1,2*7F" the '*'
                // sits at index 10, so the length is 3 and pData is "1,2".
                string pData = NMEAString.Substring(7, NMEAString.IndexOf('*') - 7);
                switch (pName.ToString())
                {
                    #region $GxGGA
                    // The four GGA variants differ only in the talker prefix, and each fills its
                    // own data object. Every one of them sets the same gga_flag.
                    case "GPGGA":
                        ProcessGPGGA(pData);
                        gga_flag = true;
                        break;
                    case "GNGGA":
                        ProcessGNGGA(pData);
                        gga_flag = true;
                        break;
                    case "GLGGA":
                        ProcessGLGGA(pData);
                        gga_flag = true;
                        break;
                    case "GBGGA":
                        ProcessGBGGA(pData);
                        gga_flag = true;
                        break;
                    #endregion

                    #region $GxGSA
                    case "GPGSA":
                        ProcessGPGSA(pData);
                        gsa_flag = true;
                        break;
                    case "GNGSA":
                        ProcessGNGSA(pData);
                        gsa_flag = true;
                        break;
                    case "GBGSA":
                        ProcessGBGSA(pData);
                        gsa_flag = true;
                        break;
                    case "GAGSA":
                        ProcessGAGSA(pData);
                        gsa_flag = true;
                        break;
                    case "GLGSA":
                        ProcessGLGSA(pData);
                        gsa_flag = true;
                        break;
                    #endregion

                    #region $GxGSV
                    case "GPGSV":
                        ProcessGPGSV(pData);
                        gsv_flag = true;
                        break;
                    case "GBGSV":
                        ProcessGBGSV(pData);
                        gsv_flag = true;
                        break;
                    case "GAGSV":
                        ProcessGAGSV(pData);
                        gsv_flag = true;
                        break;
                    case "GLGSV":
                        ProcessGLGSV(pData);
                        gsv_flag = true;
                        break;
                    #endregion

                    #region $GxRMC
                    // RMC is treated as the end of a reporting cycle. After the RMC fields are
                    // stored, everything collected since the previous RMC is displayed and then
                    // cleared. Sentences that arrive after the RMC are therefore counted in the
                    // next cycle. parserOK is set just before the test, so this block runs on
                    // every RMC.
                    case "GPRMC":
                        ProcessGPRMC(pData);
                        rmc_flag = true;
                        parserOK = true;
                        if (parserOK)
                        {
                            DisplayGeneralInfo();
                            DisplaySatellites();
                            DisplaySNR();
                            parserOK = false;
                            // Clearing only after the three Display calls matters. Reversed, the
                            // displays would show emptied values.
                            ClearAllVariables();
                        }
                        break;
                    case "GNRMC":
                        ProcessGNRMC(pData);
                        rmc_flag = true;
                        parserOK = true;
                        if (parserOK)
                        {
                            DisplayGeneralInfo();
                            DisplaySatellites();
                            DisplaySNR();
                            parserOK = false;
                            ClearAllVariables();
                        }
                        break;
                    case "GBRMC":
                        ProcessGBRMC(pData);
                        rmc_flag = true;
                        parserOK = true;
                        if (parserOK)
                        {
                            DisplayGeneralInfo();
                            DisplaySatellites();
                            DisplaySNR();
                            parserOK = false;
                            ClearAllVariables();
                        }
                        break;
                    case "GLRMC":
                        ProcessGLRMC(pData);
                        rmc_flag = true;
                        parserOK = true;
                        if (parserOK)
                        {
                            DisplayGeneralInfo();
                            DisplaySatellites();
                            DisplaySNR();
                            parserOK = false;
                            ClearAllVariables();
                        }
                        break;
                    #endregion

                    #region $GxZDA
                    // ZDA, GLL, VTG, GRS, GST and GNS sentences are not parsed here. Only their
                    // flags are set, which records that the receiver sends them.
                    case "GPZDA":
                    case "GNZDA":
                        zda_flag = true;
                        break;
                    #endregion

                    #region $GxGLL
                    case "GPGLL":
                    case "GNGLL":
                        gll_flag = true;
                        break;
                    #endregion

                    #region $GxVTG
                    case "GPVTG":
                    case "GNVTG":
                        vtg_flag = true;
                        break;
                    #endregion

                    #region $GxGRS
                    case "GNGRS":
                        grs_flag = true;
                        break;
                    #endregion

                    #region $GxGST
                    case "GNGST":
                        gst_flag = true;
                        break;
                    #endregion

                    #region $GxGNS
                    case "GNGNS":
                        gns_flag = true;
                        break;
                    #endregion
                }
            }
            catch (Exception ex)
            {
                Debug("ParserCmd:" + ex.Message);
            }

            
        }

        /// <summary>
        /// A lighter variant of ParserCmd with the same name and field splitting. It updates only
        /// the GGA and RMC data objects. It sets no flags, leaves curnmea unchanged, and never
        /// triggers the display or clear step.
        /// </summary>
        unsafe public void TParserCmd(string NMEAString)
        {
            if (NMEAString == "")
            {
                return;
            }

            try
            {
                string pName = NMEAString.Substring(1, 5);
                string pData = NMEAString.Substring(7, NMEAString.IndexOf('*') - 7);
                switch (pName.ToString())
                {
                    #region $GxGGA
                    case "GPGGA":
                        ProcessGPGGA(pData);
                        break;
                    case "GNGGA":
                        ProcessGNGGA(pData);
                        break;
                    case "GLGGA":
                        ProcessGLGGA(pData);
                        break;
                    case "GBGGA":
                        ProcessGBGGA(pData);
                        break;
                    #endregion

                    #region $GxRMC
                    case "GPRMC":
                        ProcessGPRMC(pData);
                        break;
                    case "GNRMC":
                        ProcessGNRMC(pData);
                        break;
                    case "GBRMC":
                        ProcessGBRMC(pData);
                        break;
                    case "GLRMC":
                        ProcessGLRMC(pData);
                        break;
                    #endregion
                }
            }
            catch (Exception ex)
            {
                Debug("ParserCmd:" + ex.Message);
            }

            

        }
        #endregion


        //从buffer解析nmea
        public void ParseBuffer(byte[] buffer)
        {
            // The bytes are copied to a list and then handed one at a time, in order, to
            // ProcessNMEA. ProcessNMEA keeps its framing state between calls, so a sentence split
            // over two buffers is still joined. An empty buffer does nothing, and a null buffer
            // throws in the foreach.
            ArrayList tempList = new ArrayList();
            foreach (byte b in buffer)
            {
                tempList.Add(b);
            }

            int i;
            for (i = 0; i < tempList.Count; i++)
            {
                // Each byte passes through the full state machine in ProcessNMEA. That includes
                // the per-byte SpinWait delay while a replay is playing.
                ProcessNMEA((byte)tempList[i]); // handle the byte...
            }
            tempList.Clear();
        }

        //获取当前报文的校验码
        public string getChecksum(string sentence)
        {
            try
            {
                // XORs every character after '$' up to the first '*'. For "$AB*" the sum is 0x41 ^
                // 0x42 = 0x03, which returns "03". Without a '$', IndexOf gives -1, so the sum
                // starts at the first character of the string.
                int sum = Convert.ToByte(sentence[sentence.IndexOf('$') + 1]);
                for (int i = sentence.IndexOf('$') + 2; i < sentence.IndexOf('*'); i++)
                {
                    sum ^= Convert.ToByte(sentence[i]);
                }
                // Always two uppercase hex digits, so the result can be compared character for
                // character with the checksum text a receiver sends, such as "6A".
                return sum.ToString("X2");
            }
            catch
            {
                // Convert.ToByte throws for characters above 255, and the indexer throws on a
                // string too short to hold the first character. Either way the method returns
                // null, which never equals the received text, so IsValid reports false.
                return null;
            }
        }

        //判断当前报文的校验码是否为有效的
        public Boolean IsValid(string sentence)
        {
            Boolean status;
            // Takes everything after the first '*'. Callers pass a trimmed line, so the trailing
            // CR LF is gone and only the two checksum characters remain. If characters follow
            // them, the comparison fails.
            string receivedChecksum = sentence.Substring(sentence.IndexOf("*") + 1);
            // String comparison is case-sensitive, so a lowercase checksum such as "6a" is
            // reported invalid even when its value matches.
            if (receivedChecksum == getChecksum(sentence))
            {
                status = true;
            }
            else
            {
                status = false;
            }
            return status;
        }


        #region 多种跨线程的方法

        /// <summary>
        /// Sets a control's text from any thread. Off the window's thread it re-calls itself
        /// through Invoke, which blocks the caller until the window's thread has set the text.
        /// </summary>
        private void myTextUI(string str, Control ctl)
        {
            // InvokeRequired required compares the thread ID of the 
            // calling thread to the thread ID of the creating thread. 
            // If these threads are different, it returns true. 

            if (this.InvokeRequired)
            {
                myTextUICallBack d = new myTextUICallBack(myTextUI);
                // Invoke is synchronous. While the window's thread is busy, the thread that feeds
                // bytes waits here, and incoming data is not processed in the meantime.
                this.Invoke(d, new object[] { str, ctl });
            }
            else
            {
                ctl.Text = str;
            }
        }

        private void myTextColorUI(Color color, Control ctl)
        {
            // InvokeRequired required compares the thread ID of the 
            // calling thread to the thread ID of the creating thread. 
            // If these threads are different, it returns true. 

            if (this.InvokeRequired)
            {
                myTextColorUICallBack d = new myTextColorUICallBack(myTextColorUI);
                this.Invoke(d, new object[] { color, ctl });
            }
            else
            {
                ctl.ForeColor = color;
            }
        }

        /// <summary>
        /// Enables or stops a form timer from any thread, marshalled through Invoke in the same way
        /// as the text helper above.
        /// </summary>
        private void myTimerUI(bool flag, System.Windows.Forms.Timer ctl)
        {
            if (this.InvokeRequired)
            {
                myTimerUICallBack d = new myTimerUICallBack(myTimerUI);
                this.Invoke(d, new object[] { flag, ctl });
            }
            else
            {
                ctl.Enabled = flag;
            }
        }

        private void myTextUI(string myStr, StatusStrip ctl)
        {
            if (this.InvokeRequired)
            {
                myStatusTextUICallBack d = new myStatusTextUICallBack(myTextUI);
                this.Invoke(d, new object[] { myStr, ctl });
            }
            else
            {
                // Always writes the fourth item of the status strip, so the strip must have at
                // least four items or the indexer throws.
                ctl.Items[3].Text = myStr;
            }
        }

        //要更改UI同样可以使用控件的BeginInvoke,传入的参数是一个委托，该方法用于不同线程中使用UI
        private void myUI(string myStr, ListBox ctl)
        {
            if (this.InvokeRequired)
            {
                myUICallBack d = new myUICallBack(myUI);
                // BeginInvoke queues the call and returns at once, so adding lines to the list box
                // never holds up the byte stream. Lines still appear in the order they were
                // queued.
                this.BeginInvoke(d, new object[] { myStr, ctl });
            }
            else
            {
                // consoleStopFlag is read on the window's thread when the queued call runs. A line
                // queued just before the flag was set is still dropped if it runs after the flag
                // is set.
                if (!consoleStopFlag)
                {
                    AddItemToListBox(ctl, myStr);
                }
            }
        }
        #endregion

        //
        //新建一个方法作为委托的参数
        //
        private void AddItemToListBox(ListBox listBox, Object newItem)
        {
            // Appends one line to the console list and keeps the view scrolled to the newest
            // lines. BeginUpdate and EndUpdate bracket the changes so the box is redrawn once.
            try
            {
                listBox.BeginUpdate();
                // Integer division of the control height by the row height. For example 200 / 13
                // gives 15 whole rows visible.
                int numVisibleItems = listBox.Height / listBox.ItemHeight; // items visible in view area
                // Removing the oldest item when the count reaches 500, before adding, caps the
                // list at 500 items.
                if (listBox.Items.Count >= 500)
                {
                    listBox.Items.RemoveAt(0);
                }
                listBox.Items.Add(newItem);

                if (listBox.Items.Count >= numVisibleItems)
                {
                    // Scrolls so that the last rows fill the view. With 40 items and 15 visible
                    // rows, TopIndex becomes 25, which shows items 25 to 39.
                    listBox.TopIndex = listBox.Items.Count - numVisibleItems;
                }
                listBox.EndUpdate();
            }
            catch (Exception ex)
            {
                Debug("AddItemToListBox:" + ex.Message);
            }
        }

        //
        //设计一个字节接受的控制函数
        //
        unsafe public void ProcessNMEA(byte btData)
        {
            // During replay every byte is followed by a busy wait of playrate spin iterations.
            // This paces the playback speed, costs processor time, and delays the calling thread
            // for each byte.
            if (playStatus)
            {
                Thread.SpinWait(playrate);
            }
            
            try
            {
                //判断是否是二进制命令回复
                if (btData == 0xb5)
                {
                    // 0xB5 marks a possible start of a binary reply. A fresh 1024-byte buffer is
                    // created and the byte is stored at the current binMsgLength, which the '$'
                    // handling and every completed or rejected reply set back to zero.
                    ID_B5 = true;
                    queryData = new byte[1024];
                    // Trace of a reply start: 0xB5 is stored at index 0 and the length becomes 1.
                    // The next byte, 0x62, is stored at index 1 and turns binaryMode on. The third
                    // byte is stored at index 2, and the switch below reads it at once.
                    queryData[binMsgLength++] = btData;
                }
                else if (btData == 0x62)
                {
                    // 0x62 counts as the second sync byte only after a 0xB5 has been seen.
                    // Otherwise it does nothing more here.
                    if (ID_B5)
                    {
                        binaryMode = true;
                        queryData[binMsgLength++] = btData;
                    }
                    return;
                }
                // While binaryMode is on, every byte is appended and the collected bytes are
                // checked against the known replies for the message group in the third byte.
                // Matching is attempted after each byte, so a reply is recognised as soon as its
                // last byte arrives. No length field is read.
                if (binaryMode)
                {
                    queryData[binMsgLength++] = btData;
                    // The switch runs as soon as index 2 has been written, so queryData[2] always
                    // holds a received byte here and never a leftover zero.
                    switch (queryData[2])
                    {
                        // Each case shrinks queryData to the bytes received so far, so that
                        // SequenceEqual compares exact lengths. If no match is found, the array is
                        // resized back to 1024. Array.Resize keeps the existing bytes, so
                        // collection continues where it stopped.
                        case 0x05:
                            // resize query data to msg length
                            Array.Resize<byte>(ref queryData, binMsgLength);
                            // Only a reply equal to ModeAckData and different from startAckData
                            // updates the mode button. A reply equal to startAckData is left to
                            // accumulate.
                            if (!queryData.SequenceEqual(startAckData) && queryData.SequenceEqual(ModeAckData))
                            {
                                // After a Cont0, Cont4 or PS acknowledgement, ProtocolVersion is
                                // "U8". This mode acknowledgement then leaves the button text
                                // unchanged, and the state is still reset below.
                                if (ProtocolVersion != "U8")
                                {
                                    if (EcoMode_Active == true)
                                    {
                                        myTextUI("Eco Mode", btnEcoMode);
                                    }
                                    else
                                    {
                                        myTextUI("Max Mode", btnEcoMode);
                                    }
                                }
                                binaryMode = false;
                                binMsgLength = 0;
                                // Setting queryData to null is what ends the message. The
                                // Array.Resize call below then creates a new zeroed 1024-byte
                                // array, because Array.Resize on a null reference allocates a
                                // fresh array.
                                queryData = null;
                            }
                            Array.Resize<byte>(ref queryData, 1024);
                            break;

                        // Compares the collected bytes with each known acknowledgement in turn. A
                        // match sets the mode button text and ProtocolVersion: "" after the Eco
                        // and Max replies, "U8" after the Cont0, Cont4 and PS replies. The 0x05
                        // case reads ProtocolVersion later.
                        case 0x06:
                            // resize query data to msg length
                            Array.Resize<byte>(ref queryData, binMsgLength);
                            if (queryData.SequenceEqual(EcoModeAckData))
                            {
                                EcoMode_Active = true;
                                myTextUI("Eco Mode", btnEcoMode);
                                // Clearing ProtocolVersion makes the next 0x05 mode
                                // acknowledgement update the button again.
                                ProtocolVersion = "";
                                binaryMode = false;
                                binMsgLength = 0;
                                queryData = null;
                            }
                            else if (queryData.SequenceEqual(MaxModeAckData))
                            {
                                EcoMode_Active = false;
                                myTextUI("Max Mode", btnEcoMode);
                                ProtocolVersion = "";
                                binaryMode = false;
                                binMsgLength = 0;
                                queryData = null;
                            }
                            else if (queryData.SequenceEqual(Continuous0ModeAckData))
                            {
                                myTextUI("Cont0 Mode", btnEcoMode);
                                // "U8" stops later 0x05 acknowledgements from overwriting this
                                // mode label with Eco or Max.
                                ProtocolVersion = "U8";
                                binaryMode = false;
                                binMsgLength = 0;
                                queryData = null;
                            }
                            else if (queryData.SequenceEqual(Continuous4ModeAckData))
                            {
                                myTextUI("Cont4 Mode", btnEcoMode);
                                ProtocolVersion = "U8";
                                binaryMode = false;
                                binMsgLength = 0;
                                queryData = null;
                            }
                            else if (queryData.SequenceEqual(PowerSaveModeAckData))
                            {
                                myTextUI("PS Mode", btnEcoMode);
                                ProtocolVersion = "U8";
                                binaryMode = false;
                                binMsgLength = 0;
                                queryData = null;
                            }
                            else if (queryData.SequenceEqual(GNSSAckData))
                            {
                                // gnssackflag is set when the short acknowledgement matches. While
                                // it stays set, the text framer below will not restart on
                                // '$', so the long reply that follows can be collected in
                                // binary mode.
                                gnssackflag = true;
                            }
                            // A matched acknowledgement has left queryData null. Messages longer
                            // than 106 bytes carry six per-channel enable bytes,
                            // five bytes apart at offsets 74, 79, 84, 89, 94 and 99. Each byte
                            // becomes a checkbox state, and 1 means checked.
                            if (queryData != null && queryData.Length > 106)
                            {
                                // The long reply has arrived, so text framing on '$' is
                                // allowed again.
                                gnssackflag = false;
                                if (queryData[74] == 1)
                                {
                                    gpsEnabled = true;
                                }
                                else
                                {
                                    gpsEnabled = false;
                                }
                                if (queryData[79] == 1)
                                {
                                    sbasEnabled = true;
                                }
                                else
                                {
                                    sbasEnabled = false;
                                }
                                if (queryData[84] == 1)
                                {
                                    galileoEnabled = true;
                                }
                                else
                                {
                                    galileoEnabled = false;
                                }
                                if (queryData[89] == 1)
                                {
                                    beidouEnabled = true;
                                }
                                else
                                {
                                    beidouEnabled = false;
                                }
                                if (queryData[94] == 1)
                                {
                                    qzssEnabled = true;
                                }
                                else
                                {
                                    qzssEnabled = false;
                                }
                                if (queryData[99] == 1)
                                {
                                    glonassEnabled = true;
                                }
                                else
                                {
                                    glonassEnabled = false;
                                }
                                binaryMode = false;
                                binMsgLength = 0;
                                queryData = null;
                                // gnssSettingForm receives the six states only after the binary state is
                                // reset. The call happens while queryData is null, and the resize
                                // below then recreates it.
                                gnssSettingForm.changecheckbox(gpsEnabled, sbasEnabled, galileoEnabled, beidouEnabled, qzssEnabled, glonassEnabled);
                            }
                            // Restores a 1024-byte buffer either way. After no match it is the
                            // partial reply with its bytes kept. After a match it is a new empty
                            // array.
                            Array.Resize<byte>(ref queryData, 1024);
                            break;

                        // Reads a 16-bit little-endian value from offsets 0x18 and 0x19 once more
                        // than NP_WAYPOINT_ID_LEN bytes have arrived. It scales the value to a
                        // percentage in agcP and ends the binary message.
                        case 0x0a:
                            // resize query data to msg length
                            Array.Resize<byte>(ref queryData, binMsgLength);
                            if (binMsgLength > NP_WAYPOINT_ID_LEN)
                            {
                                byte[] PWRtempbyte = new byte[2];
                                // The high byte comes from offset 0x19 and the low byte from 0x18.
                                // For 0x18 = 0xFF and 0x19 = 0x0F the value is 0x0FFF = 4095.
                                PWRtempbyte[0] = queryData[0x19];
                                PWRtempbyte[1] = queryData[0x18];
                                UInt32 PWRvalue = (UInt32)((PWRtempbyte[0] << 8) | PWRtempbyte[1]);
                                // Continuing the example, 4095 / 8191 gives about 0.49994, and
                                // multiplying by 100 stores about 49.99 in agcP.
                                agcP = (float)PWRvalue / 8191;
                                agcP = (float)(agcP * 100f);

                                binaryMode = false;
                                binMsgLength = 0;
                                queryData = null;
                            }
                            Array.Resize<byte>(ref queryData, 1024);
                            break;
                        // A third byte not handled above ends binary mode at once, so unrelated
                        // bytes after 0xB5 0x62 are not collected.
                        default:
                            binaryMode = false;
                            binMsgLength = 0;
                            queryData = null;
                            Array.Resize<byte>(ref queryData, 1024);
                            break;
                    }
                }


                //等于0xb5或者0x62放在一个NMEA解析的下面是因为防止串口读取不均匀的情况下，0xb5出现在报文的中间，单独开辟出来作为接受GNSS ACK专用的字节序列
                if (btData == '$' && !gnssackflag)
                {
                    // A '$' starts a new text line even in the middle of a binary reply, and it
                    // resets binMsgLength. The gnssackflag exception keeps a long GNSS reply,
                    // which may contain '$' bytes, from being cut short.
                    inSentence = true;
                    binMsgLength = 0;
                }
                if (inSentence)
                {
                    // Zero bytes are skipped, so they never reach the line buffer or the decoded
                    // string.
                    if (btData > 0)
                    {
                        // A line that reaches NP_MAX_DATA_LEN without a line feed is discarded.
                        // Collection restarts at the start of the buffer while inSentence stays
                        // true, so the rest of that line is gathered as a new, shorter line.
                        if (lineLength >= NP_MAX_DATA_LEN)
                        {
                            lineLength = 0; // roll it back to the begining
                            return;
                        }
                        lineBuffer[lineLength++] = btData;
                    }
                    
                    // The line feed has already been stored, so the decoded line ends with it. The
                    // line is trimmed before the checksum check.
                    if (btData == (byte)0x0A) // detect '\n' // got linefeed
                    {
                        dispStr = ""; // reset at every iteration
                        
                        #region 显示并记录接收到的报文
                        // Decodes only the bytes collected, from 0 to lineLength, with the
                        // system's default code page.
                        dispStr = System.Text.Encoding.Default.GetString(lineBuffer, 0, lineLength);

                        // Auto-detection only needs one line with a correct checksum while its
                        // timer runs. The flag is set and left for the timer handler to read.
                        if (IsValid(dispStr.Trim()) && tmAutoDetect.Enabled)
                        {
                            AutoDetectNmeaFlg = true;
                        }

                        // Receiver restart messages restart timer1 and set both fix-time labels
                        // back to "1 sec", so time to fix is counted again from the restart.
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

                        // $OK and $ERROR replies pop up a message box. It opens on the window's
                        // thread, so the thread feeding bytes goes on while it is open.
                        if (dispStr.Contains("$OK") || dispStr.Contains("$ERROR"))
                        {
                            BeginInvoke(new Action<string>(reply => MessageBox.Show(reply, "Message")), dispStr);
                        }

                        //UI显示接受数据+保存到log
                        myUI(dispStr, listBox1);
                        // The lock covers the following if statement. btnLog_Click closes the
                        // writer under the same lock, so a line is never written to a closed
                        // writer. $OK and $ERROR replies are shown but not logged.
                        lock (lockMe)
                        if (writelog && !(dispStr.Contains("$OK") || dispStr.Contains("$ERROR")))
                        {
                            WriteFile.Write(System.Text.Encoding.Default.GetString(lineBuffer, 0, lineLength));
                            WriteFile.Flush();
                        }
                        #endregion


                        #region 将当前回放的nmea写入到地图地理信息用来实时显示
                        // Only lines whose checksum matches are parsed, so a corrupted line is
                        // shown and logged but does not change any fix data.
                        if (IsValid(dispStr.Trim())) // verify checksum
                        {
                            // parse to NMEA data
                            ParserCmd(dispStr);

                            if(playStatus)
                            {
                                
                                // During replay the last position is kept for the map. The line is
                                // split as a whole, so field 0 is "$GPGGA", field 1 the time,
                                // field 2 the latitude and field 4 the longitude.
                                if (dispStr.Contains("$GPGGA") || dispStr.Contains("$GNGGA"))
                                {
                                    string[] pDataSplitStr = dispStr.Split(new char[] { ',' });
                                    if (pDataSplitStr[2] != "" && pDataSplitStr[4] != "")
                                    {
                                        // Dividing the ddmm.mmmm value by 100 puts the degrees in
                                        // the whole part and minutes / 100 in the fraction. The
                                        // steps below turn the fraction into degrees.
                                        double lat = Double.Parse(pDataSplitStr[2], CultureInfo.InvariantCulture)/100;
                                        double lon = Double.Parse(pDataSplitStr[4], CultureInfo.InvariantCulture)/100;
                                        double temp_lat = Math.Floor(lat);
                                        double float_lat = lat - temp_lat;
                                        // Example: 3112.5000 becomes 31.125, whole part 31,
                                        // fraction 0.125. Then 0.125 / 60 * 100 = 0.208333, giving
                                        // "31.20833". The N5 format uses the current culture, so
                                        // its group and decimal separators follow the system
                                        // settings.
                                        lastLat = string.Format("{0:N5}", (temp_lat + float_lat / 60.0 * 100.0));
                                        double temp_lon = Math.Floor(lon);
                                        double float_lon = lon - temp_lon;
                                        lastLon = string.Format("{0:N5}", (temp_lon + float_lon / 60.0 * 100.0));
                                    }
                                    // ggaPlay and rmcPlay pick which sentence type refreshes the
                                    // deviation view. The first type seen with its flag set clears
                                    // the other flag, so from then on only that type triggers
                                    // DisplaySatellites.
                                    if(ggaPlay)
                                    {
                                        rmcPlay = false;
                                        if (deviationForm!=null)
                                        {
                                            deviationForm.DisplaySatellites();
                                        }
                                    }
                                }
                                else if (dispStr.Contains("$GPRMC") || dispStr.Contains("$GNRMC"))
                                {
                                    // In a whole RMC line, field 2 is the status letter, so
                                    // latitude and longitude sit at fields 3 and 5, one place
                                    // later than in GGA.
                                    string[] pDataSplitStr = dispStr.Split(new char[] { ',' });
                                    if (pDataSplitStr[2] != "" && pDataSplitStr[4] != "")
                                    {
                                        double lat = Double.Parse(pDataSplitStr[3], CultureInfo.InvariantCulture)/100;
                                        double lon = Double.Parse(pDataSplitStr[5], CultureInfo.InvariantCulture)/100;
                                        double temp_lat = Math.Floor(lat);
                                        double float_lat = lat - temp_lat;
                                        lastLat = string.Format("{0:N5}", (temp_lat + float_lat / 60.0 * 100.0));
                                        double temp_lon = Math.Floor(lon);
                                        double float_lon = lon - temp_lon;
                                        lastLon = string.Format("{0:N5}", (temp_lon + float_lon / 60.0 * 100.0));
                                    }
                                    if(rmcPlay)
                                    {
                                        ggaPlay = false;
                                        if (deviationForm!=null)
                                        {
                                            deviationForm.DisplaySatellites();
                                        }
                                    }
                                }
                            }

                            
                        }
                        #endregion

                        // restart the index
                        Array.Clear(lineBuffer, 0, NP_MAX_DATA_LEN);
                        // Clearing the buffer and resetting the index and inSentence together
                        // leaves the framer waiting for the next '$'. Bytes before the next '$'
                        // are ignored.
                        inSentence = false;
                        lineLength = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug("ProcessNMEA:" + ex.Message);
            }
        }

        //获取NMEA文件绘制散点图
        unsafe public void TProcessNMEA(byte btData)
        {
            // TProcessNMEA uses the same text framing as ProcessNMEA but ignores binary replies.
            // It only collects positions into DataArray for the scatter plot. It shares lineBuffer,
            // lineLength and inSentence with ProcessNMEA, so the two must not be fed at the same time.
            if (btData == '$')
            {
                // Sets inSentence but not binMsgLength and does not check gnssackflag, since this
                // path never collects binary replies.
                inSentence = true;
            }
            if (inSentence)
            {

                // Same overflow rule as ProcessNMEA: on reaching NP_MAX_DATA_LEN, the collected
                // bytes are dropped and collection starts again at index 0.
                if (btData > 0) // if not terminator add it to the buffer
                {
                    if (lineLength >= NP_MAX_DATA_LEN)
                    {
                        lineLength = 0; // roll it back to the begining
                        return;
                    }
                    lineBuffer[lineLength++] = btData;
                }
                if (btData == (byte)0x0A) // detect '\n' // got linefeed
                {
                        dispStr = ""; // reset at every iteration
                        // Decodes the finished line. The checksum check that follows decides
                        // whether it is used for the plot.
                        dispStr = System.Text.Encoding.Default.GetString(lineBuffer, 0, lineLength);
                        // verify checksum
                        if (IsValid(dispStr.Trim())) 
                        {
                            // The first valid GGA or RMC line fixes which sentence type is
                            // plotted. Until getNMEAFlag is set again, this choice stays.
                            if (getNMEAFlag)
                            {
                                if (dispStr.Contains("$GPGGA") || dispStr.Contains("$GNGGA") || dispStr.Contains("$GLGGA") || dispStr.Contains("$BDGGA") || dispStr.Contains("$GPRMC") || dispStr.Contains("$GNRMC") || dispStr.Contains("$GLRMC") || dispStr.Contains("$BDRMC"))
                                {
                                    // Characters 3 to 5 of "$GNGGA..." are "GGA", so mainNMEA
                                    // holds the sentence type, not the talker. Only lines of that
                                    // one type pass the two tests below.
                                    mainNMEA = dispStr.Substring(3, 3);
                                    getNMEAFlag = false;
                                }
                            }

                            // With mainNMEA "GGA", a GGA line passes. An RMC line fails this test
                            // and also the RMC test, because it does not contain "GGA". Only one
                            // sentence type reaches DataArray.
                            if (dispStr.Contains("GGA") && dispStr.Contains(mainNMEA))
                            {
                                string[] pDataSplitStr = dispStr.Split(new char[] { ',' });
                                // Field 6 of a whole GGA line is the fix quality. Lines with
                                // quality "0" or without coordinates are left out of the plot.
                                if (pDataSplitStr[2] != "" && pDataSplitStr[4] != "" && pDataSplitStr[6] != "0")
                                {
                                    double lat;
                                    // TryParse uses the current culture, and both values must
                                    // parse before a point is added. A line with an unreadable
                                    // latitude or longitude is skipped without an exception.
                                    bool flaglat = double.TryParse(pDataSplitStr[2], out lat);
                                    double lon;
                                    bool flaglon = double.TryParse(pDataSplitStr[4], out lon);
                                    if (flaglat)
                                    {
                                        if (flaglon)
                                        {
                                            lat = lat / 100;
                                            lon = lon / 100;
                                            double temp_lat = Math.Floor(lat);
                                            double float_lat = lat - temp_lat;
                                            // Formatting with N6 and parsing back rounds to six
                                            // decimals. For example 3112.5000 gives 31.208333.
                                            // Both steps use the current culture.
                                            lat = double.Parse(string.Format("{0:N6}", (temp_lat + float_lat / 60.0 * 100.0)));
                                            double temp_lon = Math.Floor(lon);
                                            double float_lon = lon - temp_lon;
                                            lon = double.Parse(string.Format("{0:N6}", (temp_lon + float_lon / 60.0 * 100.0)));
                                            DataArray.Add(new double[2] {lat,lon});
                                        }
                                    }
                                }
                            }
                            else if (dispStr.Contains("RMC") && dispStr.Contains(mainNMEA))
                            {
                                string[] pDataSplitStr = dispStr.Split(new char[] { ',' });
                                // Field 2 of a whole RMC line is the status. Lines marked "V" are
                                // not plotted.
                                if (pDataSplitStr[2] != "" && pDataSplitStr[2] != "V" && pDataSplitStr[4] != "")
                                {
                                    double lat = Double.Parse(pDataSplitStr[3], CultureInfo.InvariantCulture)/100;
                                    double lon = Double.Parse(pDataSplitStr[5], CultureInfo.InvariantCulture)/100;
                                    double temp_lat = Math.Floor(lat);
                                    double float_lat = lat - temp_lat;
                                    // The same degree-minute conversion and six-decimal rounding
                                    // as the GGA branch. The RMC branch uses the invariant culture
                                    // for the first parse.
                                    lat = double.Parse(string.Format("{0:N6}", (temp_lat + float_lat / 60.0 * 100.0)));
                                    
                                    double temp_lon = Math.Floor(lon);
                                    double float_lon = lon - temp_lon;
                                    lon = double.Parse(string.Format("{0:N6}", (temp_lon + float_lon / 60.0 * 100.0)));
                                    DataArray.Add(new double[2] {lat,lon});
                                }
                            }
                        }
                        

                        // restart the index
                        Array.Clear(lineBuffer, 0, NP_MAX_DATA_LEN);
                        // Resets the shared framing state. Any line ProcessNMEA had half collected
                        // in the same buffer is lost.
                        inSentence = false;
                        dispStr = "";
                        lineLength = 0;
                }
            }

        }

        //解析ZDA协议
        public void ProcessGPZDA(GPZDAData gpzda)
        {

        }

        #region 解析RMC协议
        /// <summary>
        /// Fills GPRMC from the RMC fields. The fields are counted after the sentence name: 0 time
        /// hhmmss, 1 status, 2 latitude, 3 N/S, 4 longitude, 5 E/W, 6 speed, 7 course, 8 date
        /// ddmmyy. If an exception occurs, for a short field list or bad numbers, the catch logs
        /// it. Fields already assigned keep their new values, and the remaining ones keep their old
        /// values.
        /// </summary>
        unsafe public void ProcessGPRMC(string data)
        {
            // Splits on a literal comma, so empty fields stay in place as "" and the field indexes
            // keep their positions.
            string[] gprmc = Regex.Split(data, ",");

            try
            {
                    #region 时间信息
                    // "123519" gives Hour 12, Minute 35 and Second 19. Fractional seconds after
                    // the six digits are ignored.
                    if (gprmc[0] != "")
                    {
                        GPRMC.Hour = Convert.ToInt32(gprmc[0].Substring(0, 2));
                        GPRMC.Minute = Convert.ToInt32(gprmc[0].Substring(2, 2));
                        GPRMC.Second = Convert.ToInt32(gprmc[0].Substring(4, 2));
                    }
                    else
                    {
                        // 99 marks a missing time, a value that no real hour, minute or second can
                        // take.
                        GPRMC.Hour = 99;
                        GPRMC.Minute = 99;
                        GPRMC.Second = 99;
                    }
                    // "230394" gives Day 23, Month 3 and Year 94. Only the two-digit year is
                    // stored, and a missing date is stored as zeros.
                    if (gprmc[8] != "")
                    {
                        GPRMC.Day = Convert.ToInt32(gprmc[8].Substring(0, 2));
                        GPRMC.Month = Convert.ToInt32(gprmc[8].Substring(2, 2));
                        GPRMC.Year = Convert.ToInt32(gprmc[8].Substring(4, 2));
                    }
                    else
                    {
                        GPRMC.Day = 0;
                        GPRMC.Month = 0;
                        GPRMC.Year = 0;
                    }
                    #endregion

                    #region 定位数据
                    if (gprmc[1] != "")
                    {
                        // Convert.ToChar needs a one-character string. A longer status throws and
                        // stops parsing of the later fields.
                        GPRMC.DataValid = Convert.ToChar(gprmc[1]);
                    }
                    else
                    {
                        GPRMC.DataValid = 'V';
                    }
                    #endregion

                    #region 纬度  N（北纬）或 S（南纬）
                    // The latitude stays in ddmm.mmmm / 100 form here and is not converted to
                    // decimal degrees. For example 4807.038 is stored as 48.07038.
                    if (gprmc[2] != "")
                    {
                        GPRMC.Latitude = Convert.ToDouble(gprmc[2], CultureInfo.InvariantCulture) / 100;
                        // Any hemisphere text other than "S" counts as North, including an empty
                        // field.
                        if (gprmc[3] == "S")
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
                        GPRMC.Latitude = 0;
                    }
                    #endregion

                    #region 经度  E（东经）或 W（西经）
                    if (gprmc[4] != "")
                    {
                        GPRMC.Longitude = Convert.ToDouble(gprmc[4], CultureInfo.InvariantCulture) / 100;
                        // Here the test runs the other way: any text other than "E" counts as
                        // West. An empty latitude or longitude sets only the value to 0 and leaves
                        // the previous hemisphere unchanged.
                        if (gprmc[5] == "E")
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
                        GPRMC.Longitude = 0;
                    }
                    #endregion

                    #region 速度为km/h
                    if (gprmc[6] != "")
                    {
                        // Knots are converted to km/h with 1.852, so 10 knots is stored as 18.52.
                        GPRMC.GroundSpeed = Convert.ToDouble(gprmc[6], CultureInfo.InvariantCulture) * 1.852;
                    }
                    else
                    {
                        GPRMC.GroundSpeed = 0;
                    }
                    #endregion

                    #region 轨迹
                    if (gprmc[7] != "")
                    {
                        // The course is stored as received, in degrees, and an empty field becomes
                        // 0.
                        GPRMC.Course = Convert.ToDouble(gprmc[7], CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        GPRMC.Course = 0;
                    }
                    #endregion
            }
            catch (Exception ex)
            {
                Debug("ProcessGPRMC:" + ex.Message);
            }
        }

        /// <summary>
        /// The same field layout and rules as ProcessGPRMC, writing to the GNRMC object that
        /// ParserCmd and TParserCmd use for "GNRMC" sentences.
        /// </summary>
        unsafe public void ProcessGNRMC(string data)
        {
            string[] gnrmc = Regex.Split(data, ",");
            try
            {
                    #region 时间信息
                    if (gnrmc[0] != "")
                    {
                        GNRMC.Hour = Convert.ToInt32(gnrmc[0].Substring(0, 2));
                        GNRMC.Minute = Convert.ToInt32(gnrmc[0].Substring(2, 2));
                        GNRMC.Second = Convert.ToInt32(gnrmc[0].Substring(4, 2));
                    }
                    else
                    {
                        // A missing time is stored as 99 in each of the three parts.
                        GNRMC.Hour = 99;
                        GNRMC.Minute = 99;
                        GNRMC.Second = 99;
                    }
                    if (gnrmc[8] != "")
                    {
                        GNRMC.Day = Convert.ToInt32(gnrmc[8].Substring(0, 2));
                        GNRMC.Month = Convert.ToInt32(gnrmc[8].Substring(2, 2));
                        GNRMC.Year = Convert.ToInt32(gnrmc[8].Substring(4, 2));
                    }
                    else
                    {
                        GNRMC.Day = 0;
                        GNRMC.Month = 0;
                        GNRMC.Year = 0;
                    }
                    #endregion

                    #region 定位数据
                    if (gnrmc[1] != "")
                    {
                        GNRMC.DataValid = Convert.ToChar(gnrmc[1]);
                    }
                    else
                    {
                        GNRMC.DataValid = 'V';
                    }
                    #endregion

                    #region 纬度  N（北纬）或 S（南纬）
                    // As for GPRMC, the value is only divided by 100, and any text other than "S"
                    // counts as North.
                    if (gnrmc[2] != "")
                    {
                        GNRMC.Latitude = Convert.ToDouble(gnrmc[2], CultureInfo.InvariantCulture) / 100;
                        if (gnrmc[3] == "S")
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
                        GNRMC.Latitude = 0;
                    }
                    #endregion

                    #region 经度  E（东经）或 W（西经）
                    if (gnrmc[4] != "")
                    {
                        GNRMC.Longitude = Convert.ToDouble(gnrmc[4], CultureInfo.InvariantCulture) / 100;
                        if (gnrmc[5] == "E")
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
                        GNRMC.Longitude = 0;
                    }
                    #endregion

                    #region 速度为km/h
                    if (gnrmc[6] != "")
                    {
                        GNRMC.GroundSpeed = Convert.ToDouble(gnrmc[6], CultureInfo.InvariantCulture) * 1.852;
                    }
                    else
                    {
                        GNRMC.GroundSpeed = 0;
                    }
                    #endregion

                    #region 轨迹
                    if (gnrmc[7] != "")
                    {
                        GNRMC.Course = Convert.ToDouble(gnrmc[7], CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        GNRMC.Course = 0;
                    }
                    #endregion
            }
            catch (Exception ex)
            {
                Debug("ProcessGNRMC:" + ex.Message);
            }
        }

        /// <summary>
        /// The same parsing as ProcessGPRMC, writing to GBRMC for "GBRMC" sentences. Errors are
        /// written to the debug output with their own prefix.
        /// </summary>
        unsafe public void ProcessGBRMC(string data)
        {
            string[] gbrmc = Regex.Split(data, ",");

            try
            {
                    #region 时间信息
                    if (gbrmc[0] != "")
                    {
                        GBRMC.Hour = Convert.ToInt32(gbrmc[0].Substring(0, 2));
                        GBRMC.Minute = Convert.ToInt32(gbrmc[0].Substring(2, 2));
                        GBRMC.Second = Convert.ToInt32(gbrmc[0].Substring(4, 2));
                    }
                    else
                    {
                        GBRMC.Hour = 99;
                        GBRMC.Minute = 99;
                        GBRMC.Second = 99;
                    }
                    if (gbrmc[8] != "")
                    {
                        GBRMC.Day = Convert.ToInt32(gbrmc[8].Substring(0, 2));
                        GBRMC.Month = Convert.ToInt32(gbrmc[8].Substring(2, 2));
                        GBRMC.Year = Convert.ToInt32(gbrmc[8].Substring(4, 2));
                    }
                    else
                    {
                        GBRMC.Day = 0;
                        GBRMC.Month = 0;
                        GBRMC.Year = 0;
                    }
                    #endregion

                    #region 定位数据
                    if (gbrmc[1] != "")
                    {
                        GBRMC.DataValid = Convert.ToChar(gbrmc[1]);
                    }
                    else
                    {
                        GBRMC.DataValid = 'V';
                    }
                    #endregion

                    #region 纬度  N（北纬）或 S（南纬）
                    if (gbrmc[2] != "")
                    {
                        GBRMC.Latitude = Convert.ToDouble(gbrmc[2], CultureInfo.InvariantCulture) / 100;
                        if (gbrmc[3] == "S")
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
                        GBRMC.Latitude = 0;
                    }
                    #endregion

                    #region 经度  E（东经）或 W（西经）
                    if (gbrmc[4] != "")
                    {
                        GBRMC.Longitude = Convert.ToDouble(gbrmc[4], CultureInfo.InvariantCulture) / 100;
                        if (gbrmc[5] == "E")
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
                        GBRMC.Longitude = 0;
                    }
                    #endregion

                    #region 速度为km/h
                    if (gbrmc[6] != "")
                    {
                        GBRMC.GroundSpeed = Convert.ToDouble(gbrmc[6], CultureInfo.InvariantCulture) * 1.852;
                    }
                    else
                    {
                        GBRMC.GroundSpeed = 0;
                    }
                    #endregion

                    #region 轨迹
                    if (gbrmc[7] != "")
                    {
                        GBRMC.Course = Convert.ToDouble(gbrmc[7], CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        GBRMC.Course = 0;
                    }
                    #endregion
            }
            catch (Exception ex)
            {
                Debug("ProcessBDRMC:" + ex.Message);
            }
        }

        /// <summary>
        /// The same parsing as ProcessGPRMC, writing to GLRMC for "GLRMC" sentences.
        /// </summary>
        unsafe public void ProcessGLRMC(string data)
        {
            string[] glrmc = Regex.Split(data, ",");

            try
            {
                    #region 时间信息
                    if (glrmc[0] != "")
                    {
                        GLRMC.Hour = Convert.ToInt32(glrmc[0].Substring(0, 2));
                        GLRMC.Minute = Convert.ToInt32(glrmc[0].Substring(2, 2));
                        GLRMC.Second = Convert.ToInt32(glrmc[0].Substring(4, 2));
                    }
                    else
                    {
                        GLRMC.Hour = 99;
                        GLRMC.Minute = 99;
                        GLRMC.Second = 99;
                    }
                    if (glrmc[8] != "")
                    {
                        GLRMC.Day = Convert.ToInt32(glrmc[8].Substring(0, 2));
                        GLRMC.Month = Convert.ToInt32(glrmc[8].Substring(2, 2));
                        GLRMC.Year = Convert.ToInt32(glrmc[8].Substring(4, 2));
                    }
                    else
                    {
                        GLRMC.Day = 0;
                        GLRMC.Month = 0;
                        GLRMC.Year = 0;
                    }
                    #endregion

                    #region 定位数据
                    if (glrmc[1] != "")
                    {
                        GLRMC.DataValid = Convert.ToChar(glrmc[1]);
                    }
                    else
                    {
                        GLRMC.DataValid = 'V';
                    }
                    #endregion

                    #region 纬度  N（北纬）或 S（南纬）
                    if (glrmc[2] != "")
                    {
                        // For example 3112.5000 is stored as 31.125, with degrees in the whole
                        // part and minutes / 100 in the fraction.
                        GLRMC.Latitude = Convert.ToDouble(glrmc[2], CultureInfo.InvariantCulture) / 100;
                        if (glrmc[3] == "S")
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
                        GLRMC.Latitude = 0;
                    }
                    #endregion

                    #region 经度  E（东经）或 W（西经）
                    if (glrmc[4] != "")
                    {
                        GLRMC.Longitude = Convert.ToDouble(glrmc[4], CultureInfo.InvariantCulture) / 100;
                        if (glrmc[5] == "E")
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
                        GLRMC.Longitude = 0;
                    }
                    #endregion

                    #region 速度为km/h
                    if (glrmc[6] != "")
                    {
                        // Knots times 1.852 gives km/h. For example 5.5 knots is stored as 10.186.
                        GLRMC.GroundSpeed = Convert.ToDouble(glrmc[6], CultureInfo.InvariantCulture) * 1.852;
                    }
                    else
                    {
                        GLRMC.GroundSpeed = 0;
                    }
                    #endregion

                    #region 轨迹
                    if (glrmc[7] != "")
                    {
                        GLRMC.Course = Convert.ToDouble(glrmc[7], CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        GLRMC.Course = 0;
                    }
                    #endregion
            }
            catch (Exception ex)
            {
                Debug("ProcessGLRMC:" + ex.Message);
            }
        }
        #endregion
    }
}
