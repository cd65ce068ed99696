/*
 * Three logger classes, each owning a message queue and a ManualResetEvent that together feed one
 * log file in its own folder below the application's folder. EnqueueMessage adds a line and sets
 * the event. WriteLog hands the file path, event and queue to LogManage.WriteLog, which blocks in
 * a loop draining the queue to disk, so WriteLog needs a thread of its own. The constructor must
 * run first, because it creates the folder and fixes the starting file name, which
 * LogManage.WriteLog may replace through ref when it rolls to a new file. The classes differ only
 * in folder, file prefix and how each message is stamped.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;

namespace MeterReading
{
    /// <summary>
    /// 模拟集中器的日志类
    /// </summary>
    public class LogDcuHandler
    {
        /// <summary>
        /// 和DCU日志类共用这一把锁
        /// </summary>
        public static object LockObj;


        /// <summary>
        /// 日志日志队列
        /// </summary>
        public ConcurrentQueue<string> Que;

        /// <summary>
        /// 用于控制日志文件写操作的线程
        /// </summary>
        public ManualResetEvent Mre;

        /// <summary>
        /// 退出标记
        /// </summary>
        public bool IsStop;

        /// <summary>
        /// 默认文件全路径
        /// </summary>
        public string FullDefaultFilePath;

        public string LogParentFolder = @"Logs\模拟集中器日志";

        public LogDcuHandler()
        {
            Que = new ConcurrentQueue<string>();
            Mre = new ManualResetEvent(false);

            // The folder is taken from the executing assembly's location with its file name cut
            // off, whereas the other two handlers use AppDomain.CurrentDomain.BaseDirectory.
            string dllPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            string dllName = System.IO.Path.GetFileName(dllPath);
            string parentPath = dllPath.Replace(dllName, string.Empty);
            parentPath = System.IO.Path.Combine(parentPath, LogParentFolder);

            if (!Directory.Exists(parentPath))
            {
                Directory.CreateDirectory(parentPath);
            }

            // Hyphens stand in for colons because Windows file names cannot contain ':'. The space
            // after the prefix is what LogManage.WriteLog splits on to keep the prefix when it
            // starts a new file.
            string strLogFileName = "LogDCU " + DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss fff") + ".txt";
            FullDefaultFilePath = System.IO.Path.Combine(parentPath, strLogFileName);

        }

        public void WriteLog()
        {
            // Blocks for as long as the writer loop runs, so call it on a background thread after
            // construction.
            LogManage.WriteLog(ref FullDefaultFilePath, ref Mre, Que);
        }

        public void EnqueueMessage(string message)
        {
            // Only the exact empty string is skipped; a null message passes this check and still
            // produces a stamped line.
            if (message != string.Empty)
            {
                // Each entry gets its own timestamp and CRLF here, since LogManage.WriteLog joins
                // entries with no separator; setting the event then wakes the writer blocked in
                // WaitOne.
                Que.Enqueue("[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "]" + message + "\r\n");
                Mre.Set();
            }
        }
    }


    /// <summary>
    /// 异常日志类
    /// </summary>
    public class LogErrorHandler
    {
        /// <summary>
        /// 日志日志队列
        /// </summary>
        public ConcurrentQueue<string> Que;

        /// <summary>
        /// 用于控制日志文件写操作的线程
        /// </summary>
        public ManualResetEvent Mre;


        /// <summary>
        /// 退出标记
        /// </summary>
        public bool IsStop;


        /// <summary>
        /// 默认文件全路径
        /// </summary>
        public string FullDefaultFilePath;


        public string LogParentFolder = @"Logs\异常日志";

        public LogErrorHandler()
        {
            Que = new ConcurrentQueue<string>();
            Mre = new ManualResetEvent(false);

            string currentDir = AppDomain.CurrentDomain.BaseDirectory;

            string parentPath = System.IO.Path.Combine(currentDir, LogParentFolder);

            if (!Directory.Exists(parentPath))
            {
                Directory.CreateDirectory(parentPath);
            }

            string strLogFileName = "LogError " + DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss fff") + ".txt";
            FullDefaultFilePath = System.IO.Path.Combine(parentPath, strLogFileName);

        }


        public void WriteLog()
        {
            LogManage.WriteLog(ref FullDefaultFilePath, ref Mre, Que);
        }

        public void EnqueueMessage(string message)
        {
            if (message != string.Empty)
            {
                // Stamped with a comma before the milliseconds and a space after the bracket,
                // unlike the DCU log.
                Que.Enqueue("[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss,fff") + "] " + message + "\r\n");
                Mre.Set();
            }
        }
    }


    /// <summary>
    /// 标准流程日志类
    /// </summary>
    public class LogInfoHandler
    {
        /// <summary>
        /// 单线程锁
        /// </summary>
        public static object LockObj;
        /// <summary>
        /// 日志日志队列
        /// </summary>
        public ConcurrentQueue<string> Que;

        /// <summary>
        /// 用于控制日志文件写操作的线程
        /// </summary>
        public ManualResetEvent Mre;

        /// <summary>
        /// 退出标记
        /// </summary>
        public bool IsStop;

        /// <summary>
        /// 默认文件全路径
        /// </summary>
        public string FullDefaultFilePath;

        public string LogParentFolder = @"Logs\本机日志";

        public LogInfoHandler()
        {
            Que = new ConcurrentQueue<string>();
            Mre = new ManualResetEvent(false);

            string currentDir = AppDomain.CurrentDomain.BaseDirectory;

            string parentPath = System.IO.Path.Combine(currentDir, LogParentFolder);

            if (!Directory.Exists(parentPath))
            {
                Directory.CreateDirectory(parentPath);
            }

            string strLogFileName = "LogInfo " + DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss fff") + ".txt";
            FullDefaultFilePath = System.IO.Path.Combine(parentPath, strLogFileName);

        }


        public void WriteLog()
        {
            LogManage.WriteLog(ref FullDefaultFilePath, ref Mre, Que);
        }

        public void EnqueueMessage(string message)
        {
            if (message != string.Empty)
            {
                // Stored exactly as given, with no stamp or line break.
                // LogManage.WriteToNormalLogAsLog4Net adds them before calling here, unless its
                // status argument is nonzero.
                Que.Enqueue(message);
                Mre.Set();
            }
        }
    }
}
