/*
 * Settings dialog that edits view parameters on a Form4 instance and keeps them under a per-user
 * registry key. The constructor builds the controls, stores the Form4 reference and then fills the
 * fields from the registry, creating the key with defaults on first run. Changing the reference
 * mode enables the latitude and longitude boxes only for "User". OK copies the non-empty fields
 * and the mode into Form4, writes the text of all five controls back to the same key, asks Form4
 * to redraw and closes the dialog.
 */
using System;
using System.Windows.Forms;

namespace NaviViewer
{
    public partial class Property : Form
    {
        #region My Class Object

        /// <summary>
        /// Form4 receives the values on OK, and its form1 supplies the last latitude and longitude
        /// used by some reference modes.
        /// </summary>
        Form4 form4;

        #endregion

        #region Contructor

        public Property(Form4 _form4)
        {
            InitializeComponent();

            form4 = _form4;

            // Must run after InitializeComponent, because it writes into the controls created
            // there.
            LoadRegistry();
        }

        #endregion

        #region Button event

        private void btnOK_Click(object sender, EventArgs e)
        {
            // An empty box is skipped, so Form4 keeps its previous value. Parsing uses the current
            // culture, so "1.5" and "1,5" read differently depending on locale.
            if (txtDistance.Text != "")
            {
                form4.scale = float.Parse(txtDistance.Text);
            }

            if (txtPoints.Text != "")
            {
                form4.points = int.Parse(txtPoints.Text);
            }

            if (txtLatitude.Text != "")
            {
                form4.latitude = double.Parse(txtLatitude.Text);
            }

            if (txtLongitude.Text != "")
            {
                form4.longitude = double.Parse(txtLongitude.Text);
            }

            // The combo box allows typing, so text matching none of the five entries leaves
            // Form4's refMode unchanged.
            if (cboPosition.Text == "Current")
            {
                form4.refMode = "Current";
            }
            else if (cboPosition.Text == "User")
            {
                form4.refMode = "User";
            }
            else if (cboPosition.Text == "Get last point")
            {
                form4.refMode = "Get last point";
            }
            else if (cboPosition.Text == "Median")
            {
                form4.refMode = "Median";
            }
            else if (cboPosition.Text == "Center")
            {
                form4.refMode = "Center";
            }

            // Values are stored as the raw control text, so they are strings here, while the
            // first-run defaults in LoadRegistry are integers; reading back through ToString
            // handles both kinds.
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\NaviViewerUb\\View", true);

            if (key != null)
            {
                key.SetValue("Latitude", txtLatitude.Text);
                key.SetValue("Longitude", txtLongitude.Text);
                key.SetValue("Radius", txtDistance.Text);
                key.SetValue("Points", txtPoints.Text);
                key.SetValue("Mode", cboPosition.Text);
            }

            key.Close();

            // Called after every Form4 field is set, so the redraw uses the new values.
            form4.UpdateImage();

            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        #region 副程式

        void LoadRegistry()
        {
            // If the key is missing it is created with defaults equal to the designer's initial
            // texts (0, 0, 1, 100, "Current"), and the controls keep those texts.
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\NaviViewerUb\\View", true);
            if (key == null)
            {
                key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\NaviViewerUb\\View");

                key.SetValue("Latitude", 0);
                key.SetValue("Longitude", 0);
                key.SetValue("Radius", 1);
                key.SetValue("Points", 100);
                key.SetValue("Mode", "Current");
            }
            else
            {
                txtLatitude.Text = key.GetValue("Latitude").ToString();
                txtLongitude.Text = key.GetValue("Longitude").ToString();
                txtDistance.Text = key.GetValue("Radius").ToString();
                txtPoints.Text = key.GetValue("Points").ToString();
                cboPosition.Text = key.GetValue("Mode").ToString();
            }

            key.Close();

            // Matches the enabling rules of the selection handler but does not pull the last point
            // from form1, so the saved coordinates stay shown.
            if (cboPosition.Text == "Current")
            {
                txtLatitude.Enabled = false;
                txtLongitude.Enabled = false;
            }
            else if (cboPosition.Text == "User")
            {
                txtLatitude.Enabled = true;
                txtLongitude.Enabled = true;
            }
            else if (cboPosition.Text == "Get last point")
            {
                txtLatitude.Enabled = false;
                txtLongitude.Enabled = false;
            }
            else if (cboPosition.Text == "Median")
            {
                txtLatitude.Enabled = false;
                txtLongitude.Enabled = false;
            }
            else if (cboPosition.Text == "Center")
            {
                txtLatitude.Enabled = false;
                txtLongitude.Enabled = false;
            }
        }

        #endregion

        /// <summary>
        /// "Get last point", "Median" and "Center" each overwrite both boxes with form1's lastLat
        /// and lastLon and lock them; "Current" locks them without changing their text.
        /// </summary>
        private void cboPosition_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboPosition.Text == "Current")
            {
                txtLatitude.Enabled = false;
                txtLongitude.Enabled = false;
            }
            else if (cboPosition.Text == "User")
            {
                txtLatitude.Enabled = true;
                txtLongitude.Enabled = true;
            }
            else if (cboPosition.Text == "Get last point")
            {
                txtLatitude.Text = form4.form1.lastLat;
                txtLongitude.Text = form4.form1.lastLon;

                txtLatitude.Enabled = false;
                txtLongitude.Enabled = false;
            }
            else if (cboPosition.Text == "Median")
            {
                txtLatitude.Text = form4.form1.lastLat;
                txtLongitude.Text = form4.form1.lastLon;

                txtLatitude.Enabled = false;
                txtLongitude.Enabled = false;
            }
            else if (cboPosition.Text == "Center")
            {
                txtLatitude.Text = form4.form1.lastLat;
                txtLongitude.Text = form4.form1.lastLon;

                txtLatitude.Enabled = false;
                txtLongitude.Enabled = false;
            }
        }
    }
}
