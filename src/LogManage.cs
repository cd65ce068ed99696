/*
 * Acts as the static front end for logging. It holds the three handler instances, formats messages
 * and routes normal, DCU and error text into their queues, and runs the shared writer loop that
 * moves queued text to disk. The handlers must be assigned before logging starts, because every
 * routing method drops its message when the handler field is null. WriteLog consumes all three
 * queues and ends when it sees the static IsStop flag or when an exception ends its loop.
 * WriteToLog_Common is a separate one-shot append that does not use the queues.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace MeterReading
{
    public class LogManage
    {
        /// <summary>
        /// This is 100 × 1024 × 1024 bytes, i.e. 100 MiB, and it is compared against the file
        /// length before each batch is written.
        /// </summary>
        public static double LogFileMaxSize = 104857600;


        /// <summary>
        /// 【标准流程】日志处理程序
        /// </summary>
        public static LogInfoHandler LogInfoObj;

        /// <summary>
        /// 【模拟集中器】日志处理程序
        /// </summary>
        public static LogDcuHandler LogDCUObj;

        /// <summary>
        /// 【异常】日志处理程序
        /// </summary>
        public static LogErrorHandler LogErrorObj;

        /// <summary>
        /// 停止写日志
        /// </summary>
        public static bool IsStop;

        /// <summary>
        /// 向日志输出消息
        /// </summary>
        /// <param name="str"></param>
        public static void WriteToNormalLogAsLog4Net(string str, int status = 0)
        {
            
            try
            {
                // Status 0 adds a timestamp and CRLF; any other status enqueues str as given, so
                // the caller supplies its own formatting.
                if (status == 0)
                {
                    str = "[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff") + "]" + str + "\r\n";
                }
                if (LogInfoObj != null)
                {
                    LogInfoObj.EnqueueMessage(str);
                }
            }
            catch (Exception ex)
            {
                WriteToErrorLogAsLog4Net(ex);
            }
        }

        /// <summary>
        /// 向日志输出模拟集中器通信的消息
        /// </summary>
        /// <param name="str"></param>
        public static void WriteToDCULogAsLog4Net(string str)
        {
            if (LogDCUObj != null)
            {
                LogDCUObj.EnqueueMessage(str);
            }
        }


        /// <summary>
        /// 统一方法
        /// </summary>
        /// <param name="ex"></param>
        public static void HandleException(Exception ex)
        {
            WriteToErrorLogAsLog4Net(ex);
        }

        /// <summary>
        /// 向日志输出消息
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="strMsg"></param>
        public static void WriteToErrorLogAsLog4Net(Exception ex, string strMsg = "")
        {
            string strLog = string.Empty;
            if (strMsg == string.Empty)
            {
                // With no message, the full ex.ToString() text, including the stack trace, is
                // logged, so ex must not be null then. With a message, only strMsg is logged and
                // ex is ignored.
                strLog = ex.ToString();
            }
            else
            {
                strLog = strMsg;
            }

            if (LogErrorObj != null)
            {
                LogErrorObj.EnqueueMessage(strLog);
            }
        }

        /// <summary>
        /// 判空的错误，长度错误
        /// </summary>
        public static void WriteToErrorLogAsLog4Net(string debugFileName, int debugLineNumber, SdkCommon.EnumProgrammerError enumProgrammerError)
        {
            string strLog = string.Empty;
            string strErrorDescription = "错误:";
            switch (enumProgrammerError)
            {
                case SdkCommon.EnumProgrammerError.Pass:
                    strErrorDescription += "数组为空指针";
                    break;
                case SdkCommon.EnumProgrammerError.InvalidLength:
                    strErrorDescription += "字段数据长度不匹配";
                    break;
            }
            // strErrorDescription starts as "错误:" and is never empty, so a line is written for
            // every enum value; values other than the two cases get just that prefix.
            if (strErrorDescription != string.Empty)
            {
                strLog = "文件名: " + debugFileName + " ";
                strLog += "行号: " + debugLineNumber.ToString() + " ";
                strLog += strErrorDescription;
                if (LogErrorObj != null)
                {
                    LogErrorObj.EnqueueMessage(strLog);
                }
            }
        }


        public static void WriteAndPresentError(Exception ex)
        {
            WriteToErrorLogAsLog4Net(ex);
            // Shows a modal box with the full exception text, blocking the calling thread until
            // the user closes it.
            MessageBox.Show(ex.ToString(), "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void WriteLog(ref string strFullDefaultFilePath, ref ManualResetEvent mre, ConcurrentQueue<string> que)
        {
            FileStream fs = null;
            StreamWriter sw = null;
            try
            {

                while (true)
                {
                    // IsStop is checked only before waiting and during the drain, so a thread
                    // parked in WaitOne leaves only after the event is set again by a new message.
                    if (IsStop)
                    {
                        break;
                    }

                    mre.WaitOne();
                    // Reset before the drain, so a message queued during it sets the event again.
                    mre.Reset();

                    List<string> lstStr = new List<string>();

                    while (true)
                    {
                        // Drains everything queued so far into one batch, so the whole batch goes
                        // to disk in a single write and flush.
                        if (que.Count <= 0)
                        {
                            break;
                        }
                        string str;
                        if (que.TryDequeue(out str) != true)
                        {
                            break;
                        }

                        if (IsStop)
                        {
                            break;
                        }

                        lstStr.Add(str);
                    }

                    if (lstStr.Count > 0)
                    {
                        // The file is opened on the first non-empty batch and kept open between
                        // batches; FileMode.Append creates it if it does not exist.
                        if (fs == null)
                        {
                            fs = new FileStream(strFullDefaultFilePath, FileMode.Append);
                            sw = new StreamWriter(fs, Encoding.Default);
                        }

                        string strTemp = string.Join(string.Empty, lstStr.ToArray());
                        if (!File.Exists(strFullDefaultFilePath))
                        {
                            sw.Write(strTemp);
                            sw.Flush();
                        }
                        else
                        {
                            FileInfo info = new FileInfo(strFullDefaultFilePath);
                            if (info != null)
                            {
                                // The size check runs before writing, so a file can pass the limit
                                // by up to one batch. For example, a file at 99 MiB takes a 2 MiB
                                // batch and reaches 101 MiB, and the following batch triggers the
                                // roll.
                                if (info.Length / LogFileMaxSize < 1.0)
                                {
                                    sw.Write(strTemp);
                                    sw.Flush();
                                }
                                else
                                {
                                    sw.Close();
                                    fs.Close();
                                    string strDateTime = DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss fff");
                                    // The rolled file keeps the name of its handler's log ("LogInfo",
                                    // "LogDCU", "LogError"). The new path is passed back through ref
                                    // so the handler's FullDefaultFilePath follows.
                                    string strLogFileName = Path.GetFileName(strFullDefaultFilePath).Split(' ')[0] + " " + strDateTime + ".txt";
                                    strFullDefaultFilePath = Path.Combine(Path.GetDirectoryName(strFullDefaultFilePath), strLogFileName);
                                    fs = new FileStream(strFullDefaultFilePath, FileMode.Append);
                                    sw = new StreamWriter(fs, Encoding.Default);
                                    sw.Write(strTemp);
                                    sw.Flush();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends the loop for good, so this writer stops writing. The message
                // goes to the error queue, and if the failing writer was the error handler's own,
                // it stays queued.
                WriteToErrorLogAsLog4Net(ex);
            }
            finally
            {
                // sw is created in the same step that opens fs, so a non-null fs means sw exists
                // too.
                if (fs != null)
                {
                    sw.Close();
                    sw.Dispose();
                    fs.Close();
                    fs.Dispose();
                }
            }
        }

        public static bool WriteToLog_Common(string strTxtFileName, string strText)
        {
            bool result = false;
            FileStream fs = null;
            try
            {
                fs = new FileStream(strTxtFileName, FileMode.Append);
                // Uses StreamWriter's default UTF-8 encoding, unlike WriteLog, which writes with
                // Encoding.Default.
                StreamWriter sw = new StreamWriter(fs);
                // The line break comes before the text, so every call starts a new line and the
                // file begins with an empty line.
                sw.Write("\r\n" + strText);
                sw.Close();
                fs.Close();
                result = true;
            }
            catch (Exception ex)
            {
                WriteToErrorLogAsLog4Net(ex);
            }
            finally
            {
                fs?.Close();
            }
            // True only when open, write and close all succeeded; failures are logged and give
            // false.
            return result;
        }
    }
}
