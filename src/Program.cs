using System;
using System.Windows.Forms;

namespace MeterReading
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Any exception at startup or while running the message loop is swallowed, so the
            // process ends without a message or a log entry.
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                // The main form comes from a single shared instance rather than a new form.
                Application.Run(XtraForm1.GetFormMainInstance());
            }
            catch (Exception)
            {
            }
        }
    }
}
