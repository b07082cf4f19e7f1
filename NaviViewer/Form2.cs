using System;
using System.Windows.Forms;

namespace NaviViewer
{
    public partial class Form2 : Form
    {
        frmTerminal form1;
        CheckBox[] checkBoxes;
        // u-blox NMEA message ids, in the same order as checkBoxes.
        byte[] msgIds = new byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x0D };

        /// <summary>
        /// Each box starts checked when frmTerminal has seen that sentence type.
        /// </summary>
        public Form2(frmTerminal _form1)
        {
            InitializeComponent();
            form1 = _form1;

            checkBoxes = new CheckBox[] { checkBoxGGA, checkBoxGLL, checkBoxGSA, checkBoxGSV, checkBoxRMC,
                                          checkBoxVTG, checkBoxGRS, checkBoxGST, checkBoxZDA, checkBoxGNS };

            checkBoxGGA.Checked = form1.gga_flag;
            checkBoxGLL.Checked = form1.gll_flag;
            checkBoxGSA.Checked = form1.gsa_flag;
            checkBoxGSV.Checked = form1.gsv_flag;
            checkBoxRMC.Checked = form1.rmc_flag;
            checkBoxVTG.Checked = form1.vtg_flag;
            checkBoxGRS.Checked = form1.grs_flag;
            checkBoxGST.Checked = form1.gst_flag;
            checkBoxZDA.Checked = form1.zda_flag;
            checkBoxGNS.Checked = form1.gns_flag;
        }

        /// <summary>
        /// Sends one CFG-MSG per sentence type: rate 1 for a checked box, 0 to switch it off.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (this.form1.comport.IsOpen)
            {
                for (int i = 0; i < checkBoxes.Length; i++)
                {
                    // CFG-MSG: class 06, id 01, length 3, payload {0xF0, msgId, rate}
                    byte[] dataToWrite = new byte[] { 0xB5, 0x62, 0x06, 0x01, 0x03, 0x00, 0xF0, msgIds[i], 0x00, 0x00, 0x00 };
                    dataToWrite[8] = (byte)(checkBoxes[i].Checked ? 1 : 0);
                    UBX.SetChecksum(dataToWrite, dataToWrite.Length);

                    this.form1.comport.Write(dataToWrite, 0, dataToWrite.Length);
                }
            }

            this.Close();
        }
    }
}
