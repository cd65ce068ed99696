/*
 * Runs the external module program stubs/device/module.py once per test process. It points the
 * program at a per-process port path and answer-table file, and reconnects the shared form to that
 * port for each test. Connect rewrites the table before every connection, so each test supplies
 * its own answers. Press finds a button anywhere in the form and clicks it on the UI thread. Sent
 * pulls the bytes of the newest matching send line back out of the message pane.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using static MeterReading.Tests.FormHost;

namespace MeterReading.Tests
{
    /// <summary>
    /// 模块替身 stubs/device/module.py：每个测试写自己的应答表，程序经串口与它通信
    /// </summary>
    public static class ModuleHost
    {
        /// <summary>
        /// The process id keeps port paths apart when several test processes run at once. Connect
        /// waits for a file to appear at this path.
        /// </summary>
        public static readonly string Port = Path.Combine(Path.GetTempPath(), "ttyMODULE" + Process.GetCurrentProcess().Id);
        private static readonly string TablePath = Port + ".txt";
        /// <summary>
        /// Started on the first Connect and killed when the test process exits.
        /// </summary>
        private static Process module;

        private static string RepoRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "device", "module.py")))
            {
                // Moves up one directory per step. TrimEnd('/') stops the trailing separator of
                // BaseDirectory from counting as a level.
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            }
            return dir;
        }

        /// <summary>
        /// 写应答表，按规约打开串口（必要时先关闭），清空两个窗格
        /// </summary>
        public static XtraForm1 Connect(string protocol, string table)
        {
            File.WriteAllText(TablePath, table);
            if (module == null)
            {
                module = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(RepoRoot(), "stubs", "device", "module.py") + "\" -t \"" + TablePath + "\" \"" + Port + "\"")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                });
                // Output is redirected and drained with an empty handler, so the program never
                // blocks on a full pipe.
                module.OutputDataReceived += (s, e) => { };
                module.BeginOutputReadLine();
                AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { module.Kill(); } catch (Exception) { } };
                // Waits up to about 10 seconds (100 × 100 ms) for the port file, then carries on
                // either way.
                for (int i = 0; i < 100 && !File.Exists(Port); i++)
                {
                    Thread.Sleep(100);
                }
            }
            XtraForm1 form = MainForm;
            Ui(() =>
            {
                if (form.serialPort.IsOpen)
                {
                    // Clicking connect while the port is open closes it, so the later click
                    // reopens it with the new protocol and port.
                    form.btnConnect.PerformClick();
                }
                form.comboProtocol.Text = protocol;
                form.comboPort.Text = Port;
                form.richTextBoxOutPut.Clear();
                form.richTextBoxMsg.Clear();
                form.btnConnect.PerformClick();
            });
            return form;
        }

        /// <summary>
        /// 像用户一样：选中按钮所在的页并按下
        /// </summary>
        public static void Press(string text)
        {
            Ui(() =>
            {
                Button button = AllControls(MainForm).OfType<Button>().First(b => b.Text == text);
                // Checks every ancestor, so when tab pages are nested the outermost one is the
                // last selected.
                for (Control c = button; c != null; c = c.Parent)
                {
                    if (c is TabPage page)
                    {
                        MainForm.xtraTabControl1.SelectedTab = page;
                    }
                }
                button.PerformClick();
            });
        }

        public static System.Collections.Generic.IEnumerable<Control> AllControls(Control root)
        {
            foreach (Control c in root.Controls)
            {
                yield return c;
                foreach (Control d in AllControls(c))
                {
                    yield return d;
                }
            }
        }

        /// <summary>
        /// 报文窗格中带某标签的发送帧
        /// </summary>
        public static byte[] Sent(string label)
        {
            string line = Ui(() => MainForm.richTextBoxMsg.Lines).Last(l => l.Contains("发送" + label + ": "));
            // The hex begins after "发送", the label and ": ", which is label.Length + 4 characters
            // past the match.
            return Dlt645Tests.Hex(line.Substring(line.IndexOf("发送" + label + ": ") + label.Length + 4));
        }
    }
}
