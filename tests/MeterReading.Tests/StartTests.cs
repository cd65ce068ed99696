/*
 * Checks the main window's startup state and its logging. The shared form must be the instance the
 * form class hands out. Once the port is closed, it must show five disabled tabs. It must write to
 * its message pane and have created three log folders. The test then logs an exception through
 * LogManage and polls the error-log folder for up to ten seconds until a file holds a unique
 * marker.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static MeterReading.Tests.FormHost;

namespace MeterReading.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowOpensWithDisabledTabsAndLogsWritten()
        {
            XtraForm1 form = MainForm;
            Assert.Same(form, XtraForm1.GetFormMainInstance());
            Ui(() =>
            {
                // Another test may have left the port open on the shared form; the disabled-tab
                // check only holds once it is closed.
                if (form.serialPort.IsOpen)
                {
                    form.btnConnect.PerformClick();
                }
            });
            Assert.True(Ui(() => form.Visible && !form.xtraTabControl1.Enabled && form.xtraTabControl1.TabPages.Count == 5));
            Assert.True(Ui(() => form.comboBaudrate.Items.Count > 0 && form.comboProtocol.Items.Contains("工装")));

            form.DoDisplayToRichBox("窗格测试");
            Assert.True(WaitFor(() => form.richTextBoxMsg.Text.Contains("窗格测试")));

            string logs = Path.Combine(Path.GetDirectoryName(typeof(XtraForm1).Assembly.Location), "Logs");
            foreach (string folder in new[] { "本机日志", "模拟集中器日志", "异常日志" })
            {
                Assert.True(Directory.Exists(Path.Combine(logs, folder)), folder);
            }
            // A fresh GUID keeps older entries in existing log files from matching.
            string marker = "异常测试" + Guid.NewGuid().ToString("N");
            LogManage.WriteToErrorLogAsLog4Net(new Exception(marker));
            string errorDir = Path.Combine(logs, "异常日志");
            DateTime end = DateTime.Now.AddSeconds(10);
            while (DateTime.Now < end && !Directory.GetFiles(errorDir).Any(f => ReadShared(f).Contains(marker)))
            {
                Thread.Sleep(100);
            }
            Assert.Contains(Directory.GetFiles(errorDir), f => ReadShared(f).Contains(marker));
        }

        private static string ReadShared(string file)
        {
            // FileShare.ReadWrite lets the file be read while another writer still has it open.
            using (var fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var sr = new StreamReader(fs, System.Text.Encoding.Default))
            {
                return sr.ReadToEnd();
            }
        }
    }
}
