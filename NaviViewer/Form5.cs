using System;
using System.Windows.Forms;

namespace NaviViewer
{
    public partial class Form5 : Form
    {
        frmTerminal form1;
        public Form5(frmTerminal _form1)
        {
            InitializeComponent();
            form1 = _form1;
        }

        /// <summary>
        /// Writes CFG-RXM set for the chosen power mode of a u-blox 8, then polls CFG-RXM so the
        /// main window's power button shows the receiver's answer. With no mode chosen nothing is sent.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            int lpMode = -1;
            if (this.radioButtonCont0.Checked)
            {
                lpMode = 0;     // Continuous (Cont0 Mode)
            }
            else if (this.radioButtonCont4.Checked)
            {
                lpMode = 4;     // Continuous (Cont4 Mode)
            }
            else if (this.radioButtonPowerSave.Checked)
            {
                lpMode = 1;     // Power Save Mode
            }

            if (lpMode >= 0 && this.form1.comport.IsOpen)
            {
                // CFG-RXM set: class 06, id 11, length 2, payload {0x08, lpMode}
                byte[] dataToWrite = new byte[] { 0xB5, 0x62, 0x06, 0x11, 0x02, 0x00, 0x08, (byte)lpMode, 0x00, 0x00 };
                UBX.SetChecksum(dataToWrite, dataToWrite.Length);
                this.form1.comport.Write(dataToWrite, 0, dataToWrite.Length);

                // The same CFG-RXM poll that frmTerminal sends after opening a port
                byte[] rxmPoll = new byte[] { 0xb5, 0x62, 0x06, 0x11, 0x00, 0x00, 0x17, 0x4b, 0x0d, 0x0a };
                this.form1.comport.Write(rxmPoll, 0, rxmPoll.Length);
            }

            this.Close();
        }
    }
}
