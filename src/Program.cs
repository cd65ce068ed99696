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
            // Any exception at startup or while running the message loop is logged and shown
            // before the process ends.
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                // The main form comes from a single shared instance rather than a new form.
                Application.Run(XtraForm1.GetFormMainInstance());
            }
            catch (Exception ex)
            {
                LogManage.WriteAndPresentError(ex);
            }
        }
    }
}
