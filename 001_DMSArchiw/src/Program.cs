using System;
using System.Windows.Forms;

namespace DMSArchiw
{
    static class Program
    {
        /// <summary>
        /// Reads the stored window size and position and the last admin mode, then runs the
        /// main window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            ParProg.OdczytStart();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new mdiMenu());
        }
    }
}
