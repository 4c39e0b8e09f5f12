using System;
using System.Threading;
using System.Windows.Forms;

namespace FirmwareUpgrade
{
    /// <summary>
    /// Single-instance entry point. The named mutex lets a second launch detect the first and exit
    /// instead of opening the same serial port again.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                bool isNew;
                // isNew is false when another process already holds a mutex with this name, so
                // only the first instance runs the form.
                Mutex mutex = new Mutex(false, "SyviTor", out isNew);
                if (isNew)
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new MainFrm());
                    // Keeps the mutex reachable until the window closes, so a collection can't
                    // release it while the program runs.
                    GC.KeepAlive(mutex);
                }
                else
                {
                    MessageBox.Show("The SW is already running, please don't run it repeatedly.", "Notice", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception ex)
            {
                // Any startup or form exception ends up here and is only written to the console,
                // so the process then exits quietly.
                Console.WriteLine("Application run init throws exception:" + ex.Message);
            }
        }

        public static Language fuLanguage = new Language();
    }
}
