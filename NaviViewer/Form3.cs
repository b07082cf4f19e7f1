/*
 * About dialog showing the program name with the application's product version; OK closes it.
 */
using System;
using System.Windows.Forms;

namespace NaviViewer
{
    public partial class Form3 : Form
    {
        public Form3()
        {
            InitializeComponent();
            // Runs after InitializeComponent so it replaces the designer's fixed label text.
            this.lblProduct.Text = "NaviViewer " + Application.ProductVersion;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
