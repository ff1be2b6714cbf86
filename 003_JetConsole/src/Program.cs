using System;
using System.Windows.Forms;

namespace JetConsole
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Runs the form's message loop until the window closes; STAThread is needed by the
            // script file dialog.
            Application.Run(new JetConsole());
        }
    }
}
