/*
 * Hosts the single main form on its own STA background thread so tests on other threads can drive
 * it through Invoke. The first read of MainForm starts that thread and blocks until the form's
 * Shown event stores it. Ui then marshals every call onto that thread. WaitFor re-evaluates a
 * condition there every 50 ms until it holds or the time runs out.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using MeterReading;

namespace MeterReading.Tests
{
    /// <summary>
    /// 在自己的界面线程上运行程序的唯一主窗体，测试经 Invoke 操作它
    /// </summary>
    public static class FormHost
    {
        /// <summary>
        /// Set only from the Shown handler on the UI thread, so a non-null value means the form's
        /// message loop is already running.
        /// </summary>
        private static XtraForm1 form;

        public static XtraForm1 MainForm
        {
            get
            {
                if (form == null)
                {
                    ManualResetEvent shown = new ManualResetEvent(false);
                    Thread ui = new Thread(() =>
                    {
                        Control.CheckForIllegalCrossThreadCalls = true;     // Mono 的 X11 不容多线程：别的线程改动控件即抛出
                        XtraForm1 f = XtraForm1.GetFormMainInstance();
                        f.Shown += (s, e) => { form = f; shown.Set(); };
                        Application.Run(f);
                    }) { IsBackground = true };
                    ui.SetApartmentState(ApartmentState.STA);
                    ui.Start();
                    // If Shown does not fire within 30 seconds, form stays null and the getter
                    // returns null; the next access starts another thread.
                    shown.WaitOne(30000);
                }
                return form;
            }
        }

        public static T Ui<T>(Func<T> func)
        {
            return (T)MainForm.Invoke(func);
        }

        public static void Ui(Action action)
        {
            MainForm.Invoke(action);
        }

        /// <summary>
        /// 等到条件在界面线程上成立（最多 ms 毫秒）
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int ms = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                // The condition runs on the UI thread, so it can read control state without a
                // cross-thread exception.
                if (Ui(condition))
                {
                    return true;
                }
                // Only the test thread sleeps between polls; the UI thread keeps handling serial
                // data and timers meanwhile.
                Thread.Sleep(50);
            }
            return false;
        }
    }
}
