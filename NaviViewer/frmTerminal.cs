/*
 * Main window of a serial-port viewer for satellite receiver output. A port is opened in one of
 * four ways: by hand in one of four detection modes, from the port saved in the registry at
 * startup, or again when a device is plugged back in. Each open starts a background reader that
 * polls the port and hands every chunk to ParseBuffer. The UI thread and reader threads share
 * comport, receiving, receiveThread, the static PortInfo map of port name to baud text, and
 * Debug's lock. Every open clears state first, then sets receiving, then starts a new thread; that
 * new thread makes any older reader stop. The class also draws the sky-plot background, formats
 * latitude and longitude, and maps signal quality to chart colours.
 */
namespace NaviViewer
{
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using NaviViewer.Properties;
using Microsoft.Win32;
using System.Text;
using System.Linq;

    public partial class frmTerminal : Form
    {
        //UBX message definition
        private const int NP_MAX_CMD_LEN = 8;
        /// <summary>
        /// Length of data, lineBuffer and the buffer port_DataReceived reads into, so each of those
        /// reads takes at most 100 bytes; NP_MAX_CMD_LEN above sizes command.
        /// </summary>
        private const int NP_MAX_DATA_LEN = 100;
        private const int NP_MAX_CHAN = 36;
        private const int NP_WAYPOINT_ID_LEN = 32;

        private string dispStr = "";
        public int playrate = 50000;  // default
        private Form6 gnssSettingForm;

        private Form7 timeGridForm;
        private IContainer components;

        private byte[] command = new byte[NP_MAX_CMD_LEN];

        public int CommandCount;
        private byte[] data = new byte[NP_MAX_DATA_LEN];
        private byte[] lineBuffer = new byte[NP_MAX_DATA_LEN];

        private int lineLength;
        private bool inSentence;

        public byte[] Replaybuffer;

        public GPGGAData GPGGA;
        public GNGGAData GNGGA;
        public GBGGAData GBGGA;
        public GLGGAData GLGGA;
        public GPGSAData GPGSA ;
        public GNGSAData GNGSA ;
        public GBGSAData GBGSA ;
        public GAGSAData GAGSA ;
        public GLGSAData GLGSA ;
        /// <summary>
        /// Only the four GSV fields are created with the form; every other sentence field starts at
        /// its type's default value until something assigns it.
        /// </summary>
        public GPGSVData GPGSV = new GPGSVData();
        public GLGSVData GLGSV = new GLGSVData();
        public GBGSVData GBGSV = new GBGSVData();
        public GAGSVData GAGSV = new GAGSVData();
        public GPRMBData GPRMB;
        public GPRMCData GPRMC;
        public GNRMCData GNRMC;
        public GBRMCData GBRMC;
        public GLRMCData GLRMC;
        public GPZDAData GPZDA;       

        public bool gga_flag;
        public bool gsa_flag;
        public bool rmc_flag;
        public bool gll_flag;
        public bool gsv_flag;
        public bool vtg_flag;
        public bool zda_flag;
        public bool gns_flag;
        public bool gst_flag;
        public bool grs_flag;

        public bool gpsEnabled;
        public bool sbasEnabled;
        public bool galileoEnabled;
        public bool beidouEnabled;
        public bool qzssEnabled;
        public bool glonassEnabled;

        private bool consoleStopFlag;
        public static System.IO.StreamWriter WriteFile;
        public static System.IO.StreamWriter WriteFile2;
        public bool writelog;
        public bool ToDisplay;
        private bool ToDisplaySNR;
        private bool CmdMode;
        private int CurrentPortNo;
        
        private bool ClearGPGSAGarbageFlg;
        private bool ClearGNGSAGarbageFlg;
        private bool ClearBDGSAGarbageFlg;
        private bool ClearGLGSAGarbageFlg;
        private bool ClearGPGGAGarbageFlg;
        private bool ClearGNGGAGarbageFlg;
        private bool ClearBDGGAGarbageFlg;
        private bool ClearGLGGAGarbageFlg;

        /// <summary>
        /// btnOpen_Click sets this to false before trying detection candidates. A candidate port
        /// and rate are kept only if the flag turns true during the one-second wait after that
        /// candidate is opened.
        /// </summary>
        private bool AutoDetectNmeaFlg;
        private bool parserOK;

        /// <summary>
        /// Loop condition for DoReceive. It is set true just before each reader thread starts, and
        /// set false when the port is closed by hand, when the open port's device is unplugged, or
        /// when a detection candidate gets no answer.
        /// </summary>
        private bool receiving;
        public SerialPort comport = new SerialPort();
        /// <summary>
        /// Only the thread stored here keeps reading. Each open stores a new thread, and DoReceive
        /// compares against this field on every pass.
        /// </summary>
        private Thread receiveThread;
        public bool playStatus;
        public bool onlydeviation;
        public string lastLat;
        public string lastLon;
        public bool DetectFlag;
        public Form4 deviationForm;
        private int startCount;
        private float agcP;
        private bool EcoMode_Active;
        Settings settings = Settings.Default;
        public bool opened;

        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private ToolStripStatusLabel toolStripStatusLabel3;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem tmiDeviation;
        private Panel panel2;
        private Panel panel3;
        private Panel panel4;
        private Panel panel5;
        private Panel panel6;
        private ComboBox cmbDetect;
        private Button btnHotStart;
        private Button btnWarmStart;
        private Button btnOpenPort;
        private Button btnColdStart;
        private Button btnEcoMode;
        private Button btnLog;
        private Label lbl3D;
        private Label lbl2D;
        private ComboBox cmbPortName;
        private ComboBox cmbBaudRate;
        private Label labelSatellitesInView;
        private PictureBox picSNR;
        private Label lblLongitude;
        private Label lblLatitude;
        private Label lblAltitude;
        private Label lblVDOP;
        private Label lblHDOP;
        private Label lblPDOP;
        private Label lblCourse;
        private Label lblSpeed;
        private PictureBox picSatView;
        private SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Timer timer1;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem tmiNMEASetting;
        private ToolStripMenuItem helpToolStripMenuItem1;
        private ToolStripMenuItem tmiAbout;
        private System.Windows.Forms.Timer tmAutoDetect;
        private ToolStripStatusLabel toolStripStatusLabel4;
        private ListBox listBox1;
        private Button btnAGC;
        private RichTextBox richTextBox1;
        private System.Windows.Forms.Timer tmAGC;
        private PictureBox picSats;
        private Panel panel1;
        private Label lblS;
        private Label lblN;
        private Label lblW;
        private Label lblE;
        private Label lblFixed;
        private Label lblDate;
        private Label lblTime;
        private Label lblTimeLocal;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem Copy;
        private Label lblAGCP;
        private ComboBox cmbLogPortBaudRate;
        private OpenFileDialog openFileDialog1;
        private Button btnDump;
        private Button btnLogPortBaudrate;
        private Button btnStop;
        private Button button1;
        private PictureBox picLogo;
        private TrackBar trackBar1;
        private Button button2;
        private TextBox textBox1;
        private Button button3;
        private Button button4;
        private Label label1;
        private Button btnRevert;
        private Button btnLevel;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripMenuItem timeGridToolStripMenuItem;

        /// <summary>
        /// Debug writes only while this is non-null, so nothing is logged until something assigns a
        /// writer.
        /// </summary>
        public static StreamWriter DebugFile;

        /// <summary>
        /// Static, so it is shared by every instance. Opens add an entry and a close by hand clears
        /// it, as does each detection candidate that gets no answer. WndProc reads it on a plug
        /// event to choose the port and rate to reopen.
        /// </summary>
        public static Dictionary<string, string> PortInfo = new Dictionary<string, string>();

        /// <summary>
        /// Guards DebugFile so that lines from the UI thread and from reader threads are never
        /// written at the same time.
        /// </summary>
        private static readonly object lockMe = new object();

        private Color[] LogMsgTypeColor = new Color[5] { Color .Blue , Color.Cyan, Color .Black,Color .Orange, Color .Red};

        /// <summary>
        /// Backing image for picSats. DrawCircle and DrawCross paint into it and the constructor
        /// assigns it once, so both drawing calls change what picSats shows.
        /// </summary>
        private Bitmap bmSat = new Bitmap(342,342);

        private bool flag_zoomin = true;

        public int usersetlevel = 1;

        public double setwarnspeed = 0.1;
        public string curnmea = "";

        private bool ggaPlay = true;

        private bool rmcPlay = true;

        private string ProtocolVersion = "";

        private byte[] startAckData = new byte[] { 0xb5, 0x62, 0x05, 0x01, 0x02, 0x00, 0x06, 0x04, 0x12, 0x3b };
        private byte[] agcAckData = new byte[] { 0xb5, 0x62, 0x0a, 0x09 };
        private byte[] EcoModeAckData = new byte[] { 0xb5, 0x62, 0x06, 0x11, 0x02, 0x00, 0x00, 0x04, 0x1d, 0x85 };
        private byte[] MaxModeAckData = new byte[] { 0xb5, 0x62, 0x06, 0x11, 0x02, 0x00, 0x00, 0x00, 0x19, 0x81 };
        private byte[] Continuous0ModeAckData = new byte[] { 0xb5, 0x62, 0x06, 0x11, 0x02, 0x00, 0x08, 0x00, 0x21, 0x91 };
        private byte[] Continuous4ModeAckData = new byte[] { 0xb5, 0x62, 0x06, 0x11, 0x02, 0x00, 0x08, 0x04, 0x25, 0x95 };
        private byte[] PowerSaveModeAckData = new byte[] { 0xb5, 0x62, 0x06, 0x11, 0x02, 0x00, 0x08, 0x01, 0x22, 0x92 };
        private byte[] GNSSAckData = new byte[] { 0xb5, 0x62, 0x06, 0x8b };
        private byte[] GNSSNAK = new byte[] { 0xb5, 0x62, 0x05, 0x00, 0x02, 0x00, 0x06, 0x8b };
        private byte[] M8GNSSPOLL = new byte[] { 0xb5, 0x62, 0x06, 0x3e, 0x00, 0x00, 0x44, 0xd2 };
        private byte[] M8GNSSACK = new byte[] { 0xb5, 0x62, 0x06, 0x3e };
        private byte[] M8GNSSSETTINGNAK = new byte[] { 0xb5, 0x62, 0x05, 0x00, 0x02, 0x00, 0x06, 0x3e };
        private byte[] AGCAckData = new byte[] { 0xb5, 0x62, 0x0a, 0x09 };
        private byte[] TimeGridAckData = new byte[] { 0xb5, 0x62, 0x06, 0x31 };

        private UBX ubx = new UBX();

        private byte[] ModeAckData = new byte[] { 0xb5, 0x62, 0x05, 0x01, 0x02, 0x00, 0x06, 0x11 };

        private List<double[]> DataArray = new List<double[]>();

        private bool getNMEAFlag = true;

        private string mainNMEA = "";

        /// <summary>
        /// Startup runs in order: load settings, build controls, fill port and rate boxes, set
        /// button text, draw the plot background, then try to reopen the port saved in the
        /// registry.
        /// </summary>
        public frmTerminal()
        {
            // Reload comes first so that InitializeControlValues reads the saved BaudRate and
            // PortName.
            this.settings.Reload();
            this.InitializeComponent();
            this.InitializeControlValues();
            // EnableControls runs before the registry reopen below, so that branch sets the button
            // text itself once the port is open.
            this.EnableControls();

            //SatView Circle
            Pen pen = new Pen (Color.White , 1f);
            // The pen is white and 1 pixel wide. DrawCircle fills bmSat before the image is handed
            // to picSats.
            this.DrawCircle(pen);
            this.picSats.Image = this.bmSat;

            // The key is opened writable. If it is missing, it is created with the values "NULL"
            // and "0", and those are exactly the values that make the reopen branch below skip. So
            // the first run never opens a port.
            RegistryKey portInfoKey = Registry.CurrentUser.OpenSubKey("Software\\NaviViewerUb\\PortInfo", true);
            if (portInfoKey == null)
            {             
                portInfoKey = Registry.CurrentUser.CreateSubKey("Software\\NaviViewerUb\\PortInfo");
                portInfoKey.SetValue("Port", "NULL");
                portInfoKey.SetValue("BaudRate", "0");
            }
            else if ((string)portInfoKey.GetValue("Port") != "NULL" && (string)portInfoKey.GetValue("BaudRate") != "0" && !this.comport.IsOpen)
            {
                try
                {
                    // State is cleared before anything can arrive from the new port.
                    this.ClearAllVariables();                   
                    this.comport.DataBits = 8;
                    this.comport.StopBits = StopBits.One;
                    this.comport.Parity = Parity.None;
                    this.comport.PortName = (string)portInfoKey.GetValue("Port");
                    this.comport.BaudRate = int.Parse((string)portInfoKey.GetValue("BaudRate"));
                    this.comport.Open();
                    // receiving must be true before Start, or the new thread's first loop check
                    // would end it at once.
                    this.receiving = true;
                    this.receiveThread = new Thread(new ThreadStart(this.DoReceive));
                    this.receiveThread.IsBackground = true;
                    this.receiveThread.Start();
                    if (this.comport.IsOpen)
                    {                       
                        // The same bytes are written after a successful open in btnOpen_Click.
                        byte[] rxmPoll = new byte[] { 0xb5, 0x62, 0x06, 0x11, 0x00, 0x00, 0x17, 0x4b, 0x0d, 0x0a };                                              
                        this.comport.Write(rxmPoll, 0, rxmPoll.Length);              
                    }
                    // Recording the port here lets a later plug event in WndProc reopen it at this
                    // rate.
                    PortInfo.Add((string)portInfoKey.GetValue("Port"), (string)portInfoKey.GetValue("BaudRate"));

                    this.toolStripStatusLabel1.Text = "Open";
                    this.toolStripStatusLabel2.Text = (string)portInfoKey.GetValue("Port");
                    this.toolStripStatusLabel3.Text = "BR:" + (string)portInfoKey.GetValue("BaudRate") + "bps";

                    this.cmbPortName.Text = (string)portInfoKey.GetValue("Port");
                    this.cmbBaudRate.Text = (string)portInfoKey.GetValue("BaudRate");
                    this.btnOpenPort.Text = "&Close Port";
                }
                catch (System.Exception ex)
                {
                    // Any failure, such as a missing port or a rate that does not parse, is only
                    // logged, and the form still opens.
                    Debug("AutoOpenPort:" + ex.Message);                   
                }
            }
            // The key is closed on both paths: after it is created and after the reopen attempt.
            portInfoKey.Close();
        }

        /// <summary>
        /// Appends one line to DebugFile, prefixed with the calling thread's ID padded to four
        /// digits (thread 12 gives "(0012)") and the time of day.
        /// </summary>
        public static void Debug(object msg)
        {
            // Enter happens before the try and Exit happens in finally, so the lock is released
            // even when writing throws.
            Monitor.Enter(lockMe);
            try
            {
                if (DebugFile != null)
                {                 
                    DebugFile.WriteLine("(" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString("D4") + ")" + DateTime.Now.ToString("HH:mm:ss ") + msg);
                    // Each line is flushed at once, so the log holds every call up to that point.
                    DebugFile.Flush();
                }
            }
            finally
            {
                Monitor.Exit(lockMe);
            }
        }

        /// <summary>
        /// Watches device-change messages to reopen the recorded port when a device arrives, and to
        /// close the open port when its device leaves.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            try
            {
                // The two wParam cases below, 32768 and 32772, are 0x8000 and 0x8004.
                if (m.Msg == 537)      // changed since USB has be plug in or plug out
                {
                    switch (m.WParam.ToInt32())
                    {
                        case 537:
                            break;
                        case 32768:   // plug 
                        case 32772:  // unpluging
                            // The first Int32 of the header is its total length in bytes, and the
                            // Int32 at offset 4 is the device type. Type 3 is the port type whose
                            // header carries dbcp_name.
                            int size = Marshal.ReadInt32(m.LParam);
                            if (Marshal.ReadInt32(m.LParam, 4) == 3)
                            {
                                // convert dbcp_name to string
                                StringBuilder deviceName = new StringBuilder();
                                // dbcp_name starts 12 bytes into the broadcast header, after the
                                // size, device type and reserved fields, and each name character
                                // is taken from the low byte of a two-byte unit. A port name
                                // outside single-byte characters would come through altered.
                                for (int i = 2 * 6; i < size; i += 2)
                                {
                                    // For "COM3" with its terminator, size is 12 + 10 = 22.
                                    // Offsets 12, 14, 16, 18 and 20 then give C, O, M, 3 and a NUL
                                    // character.
                                    deviceName.Append((char)Marshal.ReadByte(m.LParam, i));
                                }
                                // Masking leaves the event number: 32768 & 0x0FFF is 0 (plug) and
                                // 32772 & 0x0FFF is 4 (unplug).
                                int deviceEvent = m.WParam.ToInt32() & 0x0FFF;
                                if (deviceEvent == 0x0000)   // plug 
                                {
                                    // The list is refreshed first, so the port box already holds
                                    // the returning port before it is reopened.
                                    this.RefreshComPortList();
                                    // A reopen happens only if a port was recorded and nothing is
                                    // open now. Clearing PortInfo on a close by hand is what keeps
                                    // a returning device closed.
                                    if ((PortInfo != null) && (PortInfo.Count != 0) && (!this.comport.IsOpen))
                                    {
                                        foreach (string portName in PortInfo.Keys)
                                        {
                                            this.comport.PortName = portName;
                                            this.comport.BaudRate = int.Parse(PortInfo[portName]);
                                            this.toolStripStatusLabel1.Text = "Open";
                                            this.toolStripStatusLabel2.Text = portName;
                                            this.toolStripStatusLabel3.Text = "BR:" + PortInfo[portName] + "bps";
                                            this.btnOpenPort.Text = "&Close Port";
                                        }
                                        // Opening happens outside the loop, using whatever name
                                        // and rate the loop left in place. An empty PortInfo, after
                                        // a close by hand, opens nothing.
                                        this.comport.Open();
                                        // As with every other open, the new thread replaces
                                        // receiveThread, so any reader still running from before
                                        // stops.
                                        this.receiving = true;
                                        this.receiveThread = new Thread(new ThreadStart(this.DoReceive));
                                        this.receiveThread.IsBackground = true;
                                        this.receiveThread.Start();
                                    }
                                }
                                else if (deviceEvent == 0x004)    // unpluging
                                {
                                    this.RefreshComPortList();
                                    this.richTextBox1.Dispose();
                                    // The loop above also copied the trailing NUL, and TrimEnd
                                    // strips it before the comparison. Removing a different port's
                                    // device leaves the current connection alone.
                                    if (this.comport.PortName == deviceName.ToString().TrimEnd('\0'))
                                    {
                                        // PortInfo is not cleared here, so plugging the same
                                        // device back in reopens it at the recorded rate.
                                        this.receiving = false;
                                        this.lbl2D.Text = "2D:0 sec";
                                        this.lbl3D.Text = "3D:0 sec";
                                        this.toolStripStatusLabel1.Text = "Close";
                                        this.btnOpenPort.Text = "&Open Port";
                                        this.comport.Close();
                                    }
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                Debug("WndProc:" + ex.Message);          
            }
            // base.WndProc runs after the try, so every message gets default handling, including
            // one whose handling threw.
            base.WndProc(ref m);
        }




        /// <summary>
        /// Draws the three rings of radius r·cos(alpha), plus a small centre mark, into bmSat. For
        /// a 342 by 342 box, cX and cY are 171 and r is 151, giving rings of 151, about 0 and 75.
        /// </summary>
        private void DrawCircle(Pen pen)
        {
            Graphics g = Graphics.FromImage(bmSat);

            int cX = this.picSats.Width / 2;
            int cY = this.picSats.Height / 2;
            // The subtraction and halving are done in integers before the result becomes a double.
            // For a smaller side of 301, r is 130, not 130.5.
            double r = (Math.Min(this.picSats.Height, this.picSats.Width) - 40) / 2;
            // cos(π/2) is about 6e-17 rather than exactly 0. After the int casts, that ring
            // becomes a zero-size ellipse at the centre.
            double[] all_alpha = { 0, Math.PI / 2, Math.PI / 3 };
            foreach (double alpha in all_alpha)
            {
                double r1 = Math.Cos(alpha) * r;
                g.DrawEllipse(pen, (int)(cX - r1), (int)(cY - r1), (int)(2 * r1), (int)(2 * r1));

            }
            // The centre mark is two 7-pixel strokes running from 3 pixels before the centre to 3
            // after it.
            g.DrawLine(pen, new Point(cX - 3, cY), new Point(cX + 3, cY));
            g.DrawLine(pen, new Point(cX, cY - 3), new Point(cX, cY + 3));
            // Only the Graphics is released; bmSat stays alive as picSats.Image.
            g.Dispose();
        }

        /// <summary>
        /// Draws full-width axes through the centre of bmSat. The ends are inset 20 pixels
        /// horizontally and 21 vertically. Positions come from picSats' size, not the bitmap's.
        /// </summary>
        private void DrawCross(Pen pen)
        {
            Graphics g = Graphics.FromImage(bmSat);
            int cX = this.picSats.Width / 2;
            int cY = this.picSats.Height / 2;
            g.DrawLine(pen, new Point(20, cY), new Point(this.picSats.Width - 20, cY));
            g.DrawLine(pen, new Point(cX, 21), new Point(cX, this.picSats.Height - 21));
            g.Dispose();

        }

        /// <summary>
        /// The saved port is chosen if it is listed. Otherwise the last listed port is chosen; with
        /// three ports that is index 2. With no ports at all, a message box is shown and the form
        /// is closed.
        /// </summary>
        private void InitializeControlValues()
        {
            this.cmbBaudRate.Text = this.settings.BaudRate.ToString();
            // The log-port rate always starts at 115200, whatever was saved.
            this.cmbLogPortBaudRate.Text = "115200";

           this.cmbDetect.Text = "General";
     

            this.RefreshComPortList();
            if (this.cmbPortName.Items.Contains(this.settings.PortName))
            {
                this.cmbPortName.Text = this.settings.PortName;
            }
            else if (this.cmbPortName.Items.Count  > 0)
            {
                this.cmbPortName.SelectedIndex = this.cmbPortName.Items.Count -1;
            }
            else
            {
                MessageBox.Show(this, "There are no COM Ports detected on this computer.\nPlease install a COM Port and restart this app.", "No COM Ports Installed", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.Close();
            }
        }

        private void EnableControls()
        {
            if (this.comport.IsOpen)
            {
                this.btnOpenPort.Text = "&Close Port";
            }
            else
            {
                this.btnOpenPort.Text = "&Open Port";
            }
        }

        /// <summary>
        /// One button toggles the port. If it is open, it closes; otherwise it opens the port in
        /// the mode named by cmbDetect.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            // This runs before both closing and opening, so every path starts from cleared state.
            this.ClearAllVariables();
            try
            {
                if (this.comport.IsOpen)
                {
                    this.receiving = false;
                    this.lbl2D.Text = "2D:0 sec";
                    this.lbl3D.Text = "3D:0 sec";
                    this.timer1.Enabled = false;
                    this.comport.Close();   
                    this.toolStripStatusLabel1.Text = "Close";
                    // Clearing the record on a close by hand stops the next plug event from
                    // reopening the port.
                    PortInfo.Clear();
                }
                else
                {
                    this.toolStripStatusLabel1.Text = "Open";
                    this.toolStripStatusLabel2.Text = this.cmbPortName.Text;
                    this.toolStripStatusLabel3.Text = "BR:" + this.cmbBaudRate.Text + "bps";
                    this.comport.DataBits = 8;
                    this.comport.StopBits = StopBits.One;
                    this.comport.Parity = Parity.None;

                    // Text matching no case opens nothing, but the PortInfo line below still
                    // records the boxes' values.
                    switch(this.cmbDetect.Text)
                    {
                        case "General":

                            this.comport.BaudRate = int.Parse(this.cmbBaudRate.Text);
                            this.comport.PortName = this.cmbPortName.Text;
                            if (!this.comport.IsOpen)
                            {
                                this.comport.Open();
                                this.receiving = true;
                                this.receiveThread = new Thread(new ThreadStart(this.DoReceive));
                                this.receiveThread.IsBackground = true;
                                this.receiveThread.Start();
                            }
                            break;

                        case "Port Detect":

                            // Keeps the chosen rate and tries each listed port in list order until
                            // one sets AutoDetectNmeaFlg.
                            this.AutoDetectNmeaFlg = false;
                            this.comport.BaudRate = int.Parse(this.cmbBaudRate.Text);
                            for (int i = 0; i < this.cmbPortName.Items.Count; i++)
                            {
                                this.comport.PortName = this.cmbPortName.Items[i].ToString();
                                this.cmbPortName.Text = this.cmbPortName.Items[i].ToString();

                                try
                                {
                                    this.comport.Open();
                                    this.receiving = true;
                                    this.receiveThread = new Thread(new ThreadStart(this.DoReceive));
                                    this.receiveThread.IsBackground = true;
                                    this.receiveThread.Start();
                                }

                                catch
                                {
                                }
                                // The status reads Open even when Open threw. The wait below then
                                // finds the flag still false and switches the status back.
                                this.toolStripStatusLabel1.Text = "Open";
                                this.toolStripStatusLabel2.Text = this.cmbPortName.Text;
                                this.toolStripStatusLabel3.Text = "BR:" + this.cmbBaudRate.Text + "bps";
                                this.EnableControls();

                                // This sleep blocks the UI thread. Each candidate therefore
                                // freezes the form for one second, so ten ports cost up to ten
                                // seconds.
                                Thread.Sleep(1000);
                                if (!this.AutoDetectNmeaFlg)
                                {
                                    // A silent candidate is closed and the record is cleared. If
                                    // no port answers, cmbPortName is left showing the last one
                                    // tried.
                                    this.receiving = false;
                                    this.comport.Close();
                                    this.toolStripStatusLabel1.Text = "Close";
                                    this.EnableControls();
                                    PortInfo.Clear();
                                }
                                else
                                {
                                    // On success the loop stops with the port open, its reader
                                    // running and the boxes showing the winning port. The flag is
                                    // reset for the next detection.
                                    this.AutoDetectNmeaFlg = false;
                                    break;
                                }
                            }
                            break;

                        // Keeps the chosen port and tries each listed rate in order. Unlike the
                        // other modes, failures to open are logged here.
                        case "BR Detect":
                            this.AutoDetectNmeaFlg = false;
                            this.comport.PortName = this.cmbPortName.Text;
                            for (int j = 0; j < this.cmbBaudRate.Items.Count; j++)
                            {
                                this.comport.BaudRate = int.Parse(this.cmbBaudRate.Items[j].ToString());
                                this.cmbBaudRate.Text = this.cmbBaudRate.Items[j].ToString();

                                try
                                {
                                    this.comport.Open();
                                    this.receiving = true;
                                    this.receiveThread = new Thread(new ThreadStart(this.DoReceive));
                                    this.receiveThread.IsBackground = true;
                                    this.receiveThread.Start();
                                }
                                catch (System.Exception ex)
                                {
                                    Debug("BR Detect:" + ex.Message);
                                }
                                this.toolStripStatusLabel1.Text = "Open";
                                this.toolStripStatusLabel2.Text = this.cmbPortName.Text;
                                this.toolStripStatusLabel3.Text = "BR:" + this.cmbBaudRate.Text + "bps";
                                this.EnableControls();

                                Thread.Sleep(1000);
                                if (!this.AutoDetectNmeaFlg)
                                {
                                    this.receiving = false;
                                    this.comport.Close();
                                    this.toolStripStatusLabel1.Text = "Close";
                                    this.EnableControls();
                                    PortInfo.Clear();
                                }
                                else
                                {
                                    this.AutoDetectNmeaFlg = false;
                                    break;
                                }
                            }
                            break;

                        // Tries every rate on every port, so the worst case is ports × rates
                        // seconds; 3 ports and 6 rates take up to 18 seconds.
                        case "Auto Detect":

                            bool found = false;
                            this.AutoDetectNmeaFlg = false;
                            for (int k = 0; k < this.cmbPortName.Items.Count; k++)
                            {
                                this.comport.PortName = this.cmbPortName.Items[k].ToString();
                                this.cmbPortName.Text = this.cmbPortName.Items[k].ToString();
                                for (int l = 0; l < this.cmbBaudRate.Items.Count; l++)
                                {
                                    this.comport.BaudRate = int.Parse(this.cmbBaudRate.Items[l].ToString());
                                    this.cmbBaudRate.Text = this.cmbBaudRate.Items[l].ToString();

                                    try
                                    {
                                        this.comport.Open();
                                        this.receiving = true;
                                        this.receiveThread = new Thread(new ThreadStart(this.DoReceive));
                                        this.receiveThread.IsBackground = true;
                                        this.receiveThread.Start();
                                    }
                                    catch
                                    {
                                    }
                                    this.toolStripStatusLabel1.Text = "Open";
                                    this.toolStripStatusLabel2.Text = this.cmbPortName.Text;
                                    this.toolStripStatusLabel3.Text = "BR:" + this.cmbBaudRate.Text + "bps";
                                    this.EnableControls();

                                    Thread.Sleep(1000);
                                    if (!this.AutoDetectNmeaFlg)
                                    {
                                        this.receiving = false;
                                        this.comport.Close();
                                        this.toolStripStatusLabel1.Text = "Close";
                                        this.EnableControls();
                                        PortInfo.Clear();
                                    }
                                    else
                                    {
                                        // found is needed because the break below leaves only the
                                        // inner rate loop; the check after that loop then ends the
                                        // port loop.
                                        found = true;
                                        this.AutoDetectNmeaFlg = false;
                                        break;
                                    }
                                }
                                if (found)
                                {
                                    break;
                                }
                            }
                            break;

                        default:
                            break;

                    }

                    // The port is recorded even when no candidate answered, using whatever the
                    // combo boxes last showed. A name that is already recorded takes the new rate.
                    PortInfo[cmbPortName.Text] = cmbBaudRate.Text;

                    // The bytes go out only if some open succeeded. After a detection with no
                    // answer, nothing is written.
                    if (this.comport.IsOpen)
                    {
                         byte[] rxmPoll = new byte[] { 0xb5, 0x62, 0x06, 0x11, 0x00, 0x00, 0x17, 0x4b, 0x0d, 0x0a };                      
                         this.comport.Write(rxmPoll, 0, rxmPoll.Length);                     
                    }
                }
            }
            catch (System.Exception ex2)
            {
                // The error is both shown and logged. EnableControls then sets the button text
                // from the port's actual state.
                MessageBox.Show(ex2.Message, "Error");
                Debug("btnOpen_Click:" + ex2.Message);
            }
            this.EnableControls();
        }

        /// <summary>
        /// Reader loop run on its own background thread for each open. It polls the port, and each
        /// non-empty read goes to ParseBuffer as an array exactly as long as the bytes received.
        /// </summary>
        private void DoReceive()
        {
            byte[] data = new byte[1024];
            try
            {
                // A thread that a later open has replaced in receiveThread ends, even if receiving is set again.
                while (this.receiving && this.receiveThread == Thread.CurrentThread)
                {
                    if (this.comport.BytesToRead > 0)
                    {
                        // Read may return fewer bytes than BytesToRead. Shrinking the array to bytesRead
                        // makes ParseBuffer see only the bytes received.
                        int bytesRead = this.comport.Read(data, 0, data.Length);

                        Array.Resize<byte>(ref data, bytesRead);                        
                        this.ParseBuffer(data);
                        // Growing the array back allocates a new one. The array just passed to
                        // ParseBuffer is therefore never overwritten by the next Read.
                        Array.Resize<byte>(ref data, 1024);
                    }
                    // The 16 ms pause keeps the loop from spinning while no bytes are waiting.
                    Thread.Sleep(16);
                }
            }
            catch (System.Exception ex)
            {
                // Any exception, such as the port closing under a Read, ends this thread. Reading
                // resumes only when a later open starts a new one.
                Debug("DoReceive:" + ex.Message);
            }
        }

        /// <summary>
        /// Handles a serial data event by reading up to NP_MAX_DATA_LEN bytes into a fresh buffer
        /// and passing that buffer to ParseBuffer.
        /// </summary>
        private  void port_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            byte[] data = new byte[NP_MAX_DATA_LEN];

            // This check covers the port being closed between the event being raised and this
            // handler running.
            if (!this.comport.IsOpen)
            {
                return;
            }

            if (this.comport.Read(data, 0, data.Length) == 0)
            {
                return;
            }

            this.ParseBuffer(data);
        }       


        /// <summary>
        /// The whole part of the input is kept as degrees, and the fraction is multiplied by
        /// 100/60. For example, 35.30 becomes 35 + 0.3 × 100 / 60 = 35.50000, so the result is
        /// "LAT:N 35.50000°".
        /// </summary>
        private string dispLAT(double pos_dms)
        {
            double DD = Math.Floor(Math.Abs(pos_dms));
            double mm = Math.Abs(pos_dms) - DD;
            // N5 gives five decimals, with separators from the current culture.
            string dispLat = string.Format("{0:N5}", DD + mm / 60 * 100);
            // Zero counts as south. A southern value is negative; its size is split the same
            // way, so the southern figure mirrors the northern one.
            if (pos_dms > 0)
            {
                dispLat = "LAT:N " + dispLat + "°";  
            }          
            else
            {
                dispLat = "LAT:S " + dispLat + "°";  
            }
            return dispLat;
        }

        /// <summary>
        /// Same conversion as dispLAT. For example, -139.45 becomes 139 + 0.45 × 100 / 60 =
        /// 139.75000 and is shown as "LON:W 139.75000°".
        /// </summary>
        private string dispLON(double pos_dms)
        {
            double DD = Math.Floor(Math.Abs(pos_dms));
            double mm = Math.Abs(pos_dms) - DD;
            string dispLon = string.Format("{0:N5}", DD + mm / 60 * 100);
            // As in dispLAT, zero counts as west, and a western (negative) value is split by its
            // size.
            if (pos_dms > 0)
            {
                dispLon = "LON:E " + dispLon + "°";  
            }
            else
            {
                dispLon = "LON:W " + dispLon + "°";  
            }          

            return dispLon;
        }

        /// <summary>
        /// Maps a quality value to a bar colour: 1–29 is red, 30–39 yellow, 40–49 lime and 50 or
        /// more blue. Zero and negative values fall through to silver. So 29 gives red, 30 gives
        /// yellow and 0 gives silver.
        /// </summary>
        public static Color GetChartItemColor(int quality)
        {
            return quality > 0 && quality < 30
           ? Color.Red
           : (quality >= 30 && quality < 40
           ? Color.Yellow
           : (quality >= 40 && quality < 50
           ? Color.Lime
           : (quality >= 50
           ? Color.Blue
           : Color.Silver)));
        }


        
    }
}
