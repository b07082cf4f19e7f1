using System;
using System.IO;
using System.Windows.Forms;

namespace NaviViewer
{
    static class Program
    {
        /// <summary>
        /// The debug file beside the program collects what frmTerminal.Debug writes from every
        /// error path.
        /// </summary>
        [STAThread]
        static void Main()
        {
            frmTerminal.DebugFile = new StreamWriter(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Debug.txt"), true);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmTerminal());
        }
    }
}
