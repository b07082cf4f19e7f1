using System;
using System.Windows.Forms;

namespace NaviViewer
{
    public partial class Form7 : Form
    {
        frmTerminal form1;
        byte[] originalData;
        public Form7(frmTerminal _form1)
        {
            InitializeComponent();
            form1 = _form1;
        }

        /// <summary>
        /// Called with a received configuration packet, which is kept so that Save Config can edit
        /// and resend it; the field read is little-endian at offset 34.
        /// </summary>
        public void SetData(byte[] data)
        {
            this.originalData = data; // Store the original data for later use
            byte protocolType = data[7]; // 将data[7]的值赋给protocolType
            UInt32 numericValue = BitConverter.ToUInt32(data, 34);
            // Any other value of byte 7 leaves both buttons unchecked and Save Config hidden.
            if (protocolType == 0)   // 0为UBLOX NEO-6M协议
            {
                numericValue = (numericValue >> 7) & 0x1;
                if (numericValue == 0)
                {
                    InvokeRadioButtonChecked(this.radioButtonUTC, btnOK, true);
                }
                else
                {
                    InvokeRadioButtonChecked(this.radioButtonGPS, btnOK, true);
                }
            }
            else if(protocolType == 1)   // 1为UBLOX NEO-M8U协议
            {
                // This reads a 4-bit field starting at bit 7. Values above 1 select neither
                // button, so Save Config stays hidden.
                numericValue = (numericValue >> 7) & 0xF;
                if (numericValue == 0)
                {
                    InvokeRadioButtonChecked(this.radioButtonUTC, btnOK, true);
                }
                else if (numericValue == 1)
                {
                    InvokeRadioButtonChecked(this.radioButtonGPS, btnOK, true);
                }
            }
        }

        // This method checks if the Invoke is required and then uses it safely to set the Checked property
        private static void InvokeRadioButtonChecked(RadioButton radioButton, Button btnOK , bool isChecked)
        {
            // Packets may arrive off the UI thread, so the call is re-run on the control's thread.
            if (radioButton.InvokeRequired)
            {
                radioButton.Invoke(new Action(() => InvokeRadioButtonChecked(radioButton, btnOK , isChecked)));
            }
            else
            {
                radioButton.Checked = isChecked;
                // Save Config is shown only after a setting has been read, so it cannot send a
                // packet that was never loaded.
                btnOK.Visible = true;
            }
        }

        private void Form7_Load(object sender, EventArgs e)
        {
            // Construct the byte data to be written
            byte[] dataToWrite = new byte[] { 0xB5, 0x62, 0x06, 0x31, 0x01, 0x00, 0x00, 0x00, 0x00, 0x0D, 0x0A };
            // Length 9 puts the checksum at indices 7 and 8, covering bytes 2 to 6. The trailing
            // 0x0D 0x0A is outside it.
            UBX.SetChecksum(dataToWrite, 9);

            // Check if the port is open and write the data
            if (this.form1.comport.IsOpen)
            {
                this.form1.comport.Write(dataToWrite, 0, dataToWrite.Length);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Only write data if originalData is not null
            if (originalData != null)
            {
                if (this.radioButtonUTC.Checked)
                {
                    // Force timegrid to UTC
                    originalData[34] = (byte)(originalData[34] & ~(1 << 7));
                    // Keeps bits 8 to 10 of the field and clears bits 11 to 15.
                    originalData[35] = (byte)(originalData[35] & 0x07);

                    // The checksum must be recomputed after the edits above, or the receiver would
                    // reject the packet.
                    UBX.SetChecksum(originalData, originalData.Length);

                    if (this.form1.comport.IsOpen)
                    {
                        this.form1.comport.Write(originalData, 0, originalData.Length);
                    }

                    // Close does not end this handler, so the BBR write below still runs.
                    this.Close();

                }
                else if (this.radioButtonGPS.Checked)
                {
                    // Force timegrid to GPS
                    originalData[34] = (byte)(originalData[34] | (1 << 7));
                    originalData[35] = (byte)(originalData[35] & 0x07);

                    UBX.SetChecksum(originalData, originalData.Length);

                    if (this.form1.comport.IsOpen)
                    {
                        this.form1.comport.Write(originalData, 0, originalData.Length);
                    }

                    this.Close();
                }
            }

            // This is sent even when no setting was loaded.
            if (checkBoxBBR.Checked)
            {
                // Construct the byte data to be written
                byte[] dataToWrite = new byte[] { 0xB5, 0x62, 0x06, 0x09, 0x0D, 0x00, 0x00, 0x00, 0x00, 0x00, 0xFF, 0xFF, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x03, 0x1D, 0xAB };

                // Check if the port is open and write the data
                if (this.form1.comport.IsOpen)
                {
                    this.form1.comport.Write(dataToWrite, 0, dataToWrite.Length);
                }
            }
        }
    }
}
