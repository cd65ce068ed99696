/*
 * Reads the AFN function code and the Fn data identifier out of a complete frame. It walks the
 * frame's fields in order with a ProtocolDll parser: control field, a fixed six-byte skip, the
 * upline or downline address section, then AFN and Fn. The static method reports success as a
 * bool. The instance wrapper copies the results into its ref arguments only on success.
 */
using System;

namespace MeterReading.帧格式
{
    public class P3762_base : Protocol_base
    {
        /// <summary>
        /// 广域网的协议标识，所以用pid,每台表建议都带Pid
        /// </summary>
        public byte Pid;

        /// <summary>
        /// 获取功能码和数据标识并检验
        /// </summary>
        /// <param name="frame">完整帧</param>
        /// <param name="afn"></param>
        /// <param name="fn"></param>
        public void Common_CheckAfnAndFnByData(byte[] frame, ref int afn, ref int fn)
        {
            // These temporaries leave the caller's afn and fn unchanged when parsing fails.
            int tmpAfn = 0;
            int tmpFn = 0;
            if (Common_GetAfnAndFnByData(frame, out tmpAfn, out tmpFn))
            {
                afn = tmpAfn;
                fn = tmpFn;
            }
        }

        /// <summary>
        /// 获取功能码和数据标识
        /// </summary>
        /// <param name="frame"></param>
        /// <param name="afn"></param>
        /// <param name="fn"></param>
        /// <returns></returns>
        public static bool Common_GetAfnAndFnByData(byte[] frame, out int afn, out int fn)
        {
            afn = 0; fn = 0;
            // Each Analysis_ call advances this shared offset past the field it reads, so the call
            // order must match the frame layout.
            int count = 3; //count从AFN开始
            bool flag;
            
            try
            {   ProtocolDll parser = new ProtocolDll();

                if (frame != null && frame.Length > 0)
                {
                    // 拆分控制域
                    if (!parser.Analysis_CtrlField(frame, ref count))
                        return false;
                    count += 6;
                    // DIR 0x01 selects the upline address layout; any other value uses the
                    // downline one.
                    if (parser.CtrlFieldVal.DIR == 0x01)
                    {
                        if (!parser.Analysis_AddrUpline(frame, ref count))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (!parser.Analysis_AddrDownline(frame, ref count))
                        {
                            return false;
                        }
                    }
                    // AFN
                    if (!parser.Analysis_AFN(frame, ref count))
                        return false;
                    afn = parser.AFNVal_Recv;
                    // 数据单元标识                                
                    if (!parser.Analysis_Fn(frame, ref count))
                        return false;
                    fn = parser.FnVal_Recv;
                    flag = true;
                }
                else
                {
                    // A null or empty frame returns false with afn and fn left at zero.
                    flag = false;
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and yields false, though afn may already hold its parsed
                // value by then.
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                flag = false;
            }
            return flag;
        }
    }
}
