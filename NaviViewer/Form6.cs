using System;
using System.Windows.Forms;

namespace NaviViewer
{
    public partial class Form6 : Form
    {
        frmTerminal form1;
        // The raw GNSS reply stored by ProcessNMEA: CFG-GNSS (06 3E) from a u-blox 8 or
        // CFG-VALGET (06 8B) from a u-blox 9. OK builds the set command from a copy of it.
        public byte[] queryResult;

        public Form6(frmTerminal _form1)
        {
            InitializeComponent();
            form1 = _form1;
        }

        /// <summary>
        /// Called from the receive thread with the enables of GPS, SBAS, Galileo, BeiDou, QZSS and
        /// GLONASS, in that order.
        /// </summary>
        public void changecheckbox(bool gps, bool sbas, bool galileo, bool beidou, bool qzss, bool glonass)
        {
            InvokeCheckBoxChecked(this.checkBoxGPS, gps);
            InvokeCheckBoxChecked(this.checkBoxSBAS, sbas);
            InvokeCheckBoxChecked(this.checkBoxGalileo, galileo);
            InvokeCheckBoxChecked(this.checkBoxBeiDou, beidou);
            InvokeCheckBoxChecked(this.checkBoxQZSS, qzss);
            InvokeCheckBoxChecked(this.checkBoxGLONASS, glonass);
        }

        // This method checks if the Invoke is required and then uses it safely to set the Checked property
        private static void InvokeCheckBoxChecked(CheckBox checkBox, bool isChecked)
        {
            // Packets may arrive off the UI thread, so the call is re-run on the control's thread.
            if (checkBox.InvokeRequired)
            {
                checkBox.Invoke(new Action(() => InvokeCheckBoxChecked(checkBox, isChecked)));
            }
            else
            {
                checkBox.Checked = isChecked;
            }
        }

        private void Form6_Load(object sender, EventArgs e)
        {
            // CFG-VALGET poll: version 0, layer RAM, position 0, key 0x1031FFFF (all of the
            // CFG-SIGNAL group). A receiver without VALGET NAKs it and frmTerminal then sends the
            // M8 CFG-GNSS poll itself.
            byte[] dataToWrite = new byte[] { 0xB5, 0x62, 0x06, 0x8B, 0x08, 0x00, 0x00, 0x00, 0x00, 0x00, 0xFF, 0xFF, 0x31, 0x10, 0x00, 0x00 };
            UBX.SetChecksum(dataToWrite, dataToWrite.Length);

            // Check if the port is open and write the data
            if (this.form1.comport.IsOpen)
            {
                this.form1.comport.Write(dataToWrite, 0, dataToWrite.Length);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // With nothing received yet there is nothing to build the command from.
            byte[] reply = queryResult;
            if (reply != null)
            {
                // Edit a copy, so that a second OK starts again from the receiver's reply.
                byte[] dataToWrite = (byte[])reply.Clone();
                if (dataToWrite[3] == 0x3E)
                {
                    // CFG-GNSS: dataToWrite[9] blocks of 8 bytes from offset 10, gnssId at byte 0
                    // and the enable bit at bit 0 of the flags byte 4. The other bits are kept.
                    int blockCount = dataToWrite[9];
                    int blockOffset = 0x0A;
                    for (int i = 0; i < blockCount && blockOffset + 8 <= dataToWrite.Length - 2; i++)
                    {
                        CheckBox box = BoxOfGnssId(dataToWrite[blockOffset]);
                        if (box != null)
                        {
                            if (box.Checked)
                                dataToWrite[blockOffset + 4] = (byte)(dataToWrite[blockOffset + 4] | 0x01);
                            else
                                dataToWrite[blockOffset + 4] = (byte)(dataToWrite[blockOffset + 4] & ~0x01);
                        }
                        blockOffset += 8;
                    }
                }
                else if (dataToWrite[3] == 0x8B)
                {
                    // CFG-VALGET reply to CFG-VALSET: version 0, layers RAM, 2 reserved bytes;
                    // the key/value pairs stay as received.
                    dataToWrite[3] = 0x8A;
                    dataToWrite[6] = 0x00;
                    dataToWrite[7] = 0x01;
                    dataToWrite[8] = 0x00;
                    dataToWrite[9] = 0x00;
                    // The ENA values of GPS, SBAS, Galileo, BeiDou, QZSS and GLONASS.
                    dataToWrite[74] = (byte)(checkBoxGPS.Checked ? 1 : 0);
                    dataToWrite[79] = (byte)(checkBoxSBAS.Checked ? 1 : 0);
                    dataToWrite[84] = (byte)(checkBoxGalileo.Checked ? 1 : 0);
                    dataToWrite[89] = (byte)(checkBoxBeiDou.Checked ? 1 : 0);
                    dataToWrite[94] = (byte)(checkBoxQZSS.Checked ? 1 : 0);
                    dataToWrite[99] = (byte)(checkBoxGLONASS.Checked ? 1 : 0);
                }

                // The checksum must be recomputed after the edits above, or the receiver would
                // reject the packet.
                UBX.SetChecksum(dataToWrite, dataToWrite.Length);

                if (this.form1.comport.IsOpen)
                {
                    this.form1.comport.Write(dataToWrite, 0, dataToWrite.Length);
                }
            }

            this.Close();
        }

        // gnssId 0 GPS, 1 SBAS, 2 Galileo, 3 BeiDou, 5 QZSS, 6 GLONASS; other ids are left alone.
        private CheckBox BoxOfGnssId(byte gnssId)
        {
            switch (gnssId)
            {
                case 0: return checkBoxGPS;
                case 1: return checkBoxSBAS;
                case 2: return checkBoxGalileo;
                case 3: return checkBoxBeiDou;
                case 5: return checkBoxQZSS;
                case 6: return checkBoxGLONASS;
                default: return null;
            }
        }
    }
}
