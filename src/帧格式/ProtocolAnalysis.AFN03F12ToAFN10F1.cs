/*
 * Decodes the unit-data bytes of several 3762 protocol replies and reports (AFN 03H queries, AFN
 * 06H reports and AFN 10H F1) into the result objects held on the ProtocolDll instance passed in.
 * Each method copies the input, replaces its target object with a new one, then calls
 * SdkCommon.Basic_analysis once per field in frame order. Each call passes the working copy by
 * ref, along with a byte count and a delegate that moves tempData into the result object. Counts
 * read earlier, such as an ID length or a message length, set the size of later reads, so the
 * calls cannot be reordered. Multi-byte numbers and addresses arrive low byte first and are
 * reversed before conversion. Any exception is written to the error log and shown through
 * prodll.form1, and the method returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MeterReading.帧格式
{
    public partial class ProtocolAnalysis
    {
        /// <summary>
        /// 3762协议查询本地主节点通信模块ID号(AFN03H-F12)信息解析
        /// </summary>
        /// <param name="byteUnitData"></param>
        /// <param name="prodll"></param>
        /// <returns></returns>
        public bool Analysis_AFN3F12(byte[] byteUnitData, ProtocolDll prodll)
        {
            // Reads a 2-byte vendor code, a 1-byte ID length, a 1-byte ID type and then an ID of
            // the stated length. Returns true only when all four reads finish without throwing.
            bool functionReturnValue = false;
            try
            {
                //深拷贝
                byte[] byteUnitData2 = (byteUnitData != null ? byteUnitData.ToArray() : null);
                // tempData holds the bytes handed to the current delegate. Any value a later read
                // depends on must be copied into the result object inside the delegate, as
                // IdLength is below.
                byte[] tempData = null;

                //内存初始化
                prodll.StuAFN03F12Up = new ProtocolDll.AFN03F12Up();

                //2byte:表示厂商代码。byte0为厂商代码低字节，byte1为厂商代码高字节
                SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 2, delegate ()
                {
                    //先翻转
                    Array.Reverse(tempData);

                    //ASCII 转换为字符串
                    prodll.StuAFN03F12Up.ManufactoryCode = SdkCommon.GetAsciiStringByBuffer(tempData);     //模块厂商代码
                });

                //1byte:表示ID的字节数
                SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 1, delegate ()
                {
                    // IdLength is kept as the raw byte because it becomes the byte count of the ID
                    // read below; a length of 8, for example, makes that read take the next eight
                    // bytes.
                    prodll.StuAFN03F12Up.IdLength = tempData[0];                       //ID长度
                });

                //1byte:ID类型标识,0：Chipid，1：MAC地址，2.wifi的mac地址，3：ASCII码表示的moduleid
                SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 1, delegate ()
                {
                    // IdStyle chooses the decoding below. Styles 0, 1 and 2 give a hex string and
                    // 3 gives ASCII. Any other value leaves Id as the new object had it.
                    prodll.StuAFN03F12Up.IdStyle = tempData[0];                        //ID标识
                });

                //nbyte:表示实际的ID。为一个无类型定义变量，个数为前面表示ID的字节数
                SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, prodll.StuAFN03F12Up.IdLength, delegate ()
                {
                    // Both branches reverse the bytes first because the ID is sent low byte first:
                    // bytes sent as 66 55 44 33 22 11 are put in the order 11 22 33 44 55 66
                    // before formatting.
                    if (prodll.StuAFN03F12Up.IdStyle == 0 |
                        prodll.StuAFN03F12Up.IdStyle == 1 |
                        prodll.StuAFN03F12Up.IdStyle == 2)
                    {
                        // Chipid，MAC地址，wifi的mac地址分析
                        //倒转
                        Array.Reverse(tempData);

                        // Chip IDs and both kinds of MAC address are formatted from the reversed
                        // bytes using base 16 and a space between bytes, as the call's arguments
                        // request.
                        prodll.StuAFN03F12Up.Id = SdkCommon.ByteArrayToString(tempData, 16, " "); //十六进制字符串
                    }
                    else if (prodll.StuAFN03F12Up.IdStyle == 3)
                    {
                        //ASCII码表示的moduleid，解码成ASCII码
                        //倒转
                        Array.Reverse(tempData);

                        // Style 3 carries the module ID as ASCII text. It is reversed before
                        // decoding, in the same way as the vendor code above.
                        prodll.StuAFN03F12Up.Id = SdkCommon.GetAsciiStringByBuffer(tempData);//ASCII
                    }
                });

                // Reached only when every read above completed. A style outside 0 to 3 still
                // counts as success, with Id left unset.
                functionReturnValue = true;                                      //解析成功
            }
            catch (Exception error)
            {
                // The result object was already replaced at the start, so after a failure it holds
                // whichever fields were read before the exception.
                LogManage.WriteToErrorLogAsLog4Net(error);
                prodll.form1.DoDisplayToRichBox("3762协议查询本地主节点通信模块ID号信息解析异常: " + error.Message);
                functionReturnValue = false;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// 3762协议查询宽带载波通信参数解析
        /// </summary>
        /// <param name="byteUnitData"></param>
        /// <param name="prodll"></param>
        /// <returns></returns>
        public bool Analysis_AFN3F16(byte[] byteUnitData, ProtocolDll prodll)
        {
            // Reads a single byte, the main node's working frequency band, and stores it
            // unconverted.
            bool functionReturnValue = false;
            try
            {
                //深拷贝
                byte[] byteUnitData2 = (byteUnitData != null ? byteUnitData.ToArray() : null);
                byte[] tempData = null;

                //内存初始化
                prodll.StuAFN03F16Up = new ProtocolDll.AFN3F16Up();

                //1byte表示主节点工作频段
                SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 1, delegate ()
                {
                    //主节点频段
                    prodll.StuAFN03F16Up.FrequencyBand = tempData[0];
                });

                // Only one byte is read, so any further bytes in the input are not examined.
                functionReturnValue = true;                                      //解析成功

            }
            catch (Exception error)
            {
                LogManage.WriteToErrorLogAsLog4Net(error);
                prodll.form1.DoDisplayToRichBox("3762协议查询宽带载波通信参数解析异常: " + error.Message);
                functionReturnValue = false;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// 3762协议查询无线频段解析
        /// </summary>
        /// <param name="byteUnitData"></param>
        /// <param name="prodll"></param>
        /// <returns></returns>
        public bool Analysis_AFN3F17(byte[] byteUnitData, ProtocolDll prodll)
        {
            // Reads two consecutive single-byte fields, the modulation mode and then the channel
            // count, and stores each as the raw byte. No range check is made on the channel count.
            bool functionReturnValue = false;
            try
            {
                //深拷贝
                byte[] byteUnitData2 = (byteUnitData != null ? byteUnitData.ToArray() : null);
                byte[] tempData = null;

                //内存初始化
                prodll.StuAFN03F17Up = new ProtocolDll.AFN03F17Up();

                //1byte表示 运行工作模式
                SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 1, delegate ()
                {
                    //调制方式
                    prodll.StuAFN03F17Up.modulationManner = tempData[0];
                });

                //1byte表示信道数量：0－7，8为逸出。
                SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 1, delegate ()
                {
                    //信道数量
                    prodll.StuAFN03F17Up.channelNum = tempData[0];
                });

                // Success here means both single-byte reads returned without an exception.
                functionReturnValue = true;                                      //解析成功

            }
            catch (Exception error)
            {
                LogManage.WriteToErrorLogAsLog4Net(error);
                prodll.form1.DoDisplayToRichBox("3762协议查询无线频段解析异常: " + error.Message);
                functionReturnValue = false;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// 3762协议查询无线相关发射功率解析
        /// </summary>
        /// <param name="byteUnitData"></param>
        /// <param name="prodll"></param>
        /// <returns></returns>
        public bool Analysis_AFNF3F48(byte[] byteUnitData, ProtocolDll prodll)
        {
            // Skips one leading byte, then reads six 2-byte entries and keeps only the second byte
            // of each in BandSendPower, so a complete reply yields a list of six power values.
            bool functionReturnValue = false;
            try
            {
                //深拷贝
                byte[] byteUnitData2 = (byteUnitData != null ? byteUnitData.ToArray() : null);
                byte[] tempData = null;

                //内存初始化
                prodll.StuAFNF3F48Up = new ProtocolDll.AFNF3F48Up();

                //1byte表示 信道数量：0－7，8为逸出。
                SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 1, delegate ()
                {

                });

                //2 byte x6 {表示 信号频段（2byte数据的高字节）和发射功率}
                prodll.StuAFNF3F48Up.BandSendPower = new List<byte>();
                // The channel-count byte just read has an empty delegate, so it is consumed and
                // discarded. The loop count is fixed at six regardless of its value.
                for (int i = 0; i < 6; i++)
                {
                    SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 2, delegate ()
                    {
                        // tempData[1] is the high byte of the low-byte-first pair. For a pair sent
                        // as 03 14, the list gets 0x14 and the 03 is discarded.
                        prodll.StuAFNF3F48Up.BandSendPower.Add(tempData[1]);    //取2byte数据的高字节 即为发射功率
                    });
                }

                // BandSendPower was created before the loop, so it exists even if a later entry
                // fails.
                functionReturnValue = true;                                      //解析成功

            }
            catch (Exception error)
            {
                LogManage.WriteToErrorLogAsLog4Net(error);
                prodll.form1.DoDisplayToRichBox("3762协议查询无线频段解析异常: " + error.Message);
                functionReturnValue = false;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// 3762协议查询无线组网方式解析
        /// </summary>
        /// <param name="byteUnitData"></param>
        /// <param name="prodll"></param>
        /// <returns></returns>
        public bool Analysis_AFN3F18(byte[] byteUnitData, ProtocolDll prodll)
        {
            // Reads one byte, the dual-mode networking mode, and stores it unchanged.
            bool functionReturnValue = false;
            try
            {
                //深拷贝
                byte[] byteUnitData2 = (byteUnitData != null ? byteUnitData.ToArray() : null);
                byte[] tempData = null;

                //内存初始化
                prodll.StuAFN03F18Up = new ProtocolDll.AFN03F18Up();

                //1byte表示运行工作模式
                SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 1, delegate ()
                {
                    //运行工作模式
                    prodll.StuAFN03F18Up.DualModeNetManner = tempData[0];
                });

                // No other field follows the networking-mode byte.
                functionReturnValue = true;                           //解析成功

            }
            catch (Exception error)
            {
                LogManage.WriteToErrorLogAsLog4Net(error);
                prodll.form1.DoDisplayToRichBox("3762协议查询无线组网方式解析异常: " + error.Message);
                functionReturnValue = false;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// 3762协议查询场强门限解析
        /// </summary>
        /// <param name="byteUnitData"></param>
        /// <param name="prodll"></param>
        /// <returns></returns>
        public bool Analysis_AFN3F100(byte[] byteUnitData, ProtocolDll prodll)
        {
            // Reads one byte, the field-strength threshold, and stores the raw value with no unit
            // conversion.
            bool functionReturnValue = false;
            try
            {
                //深拷贝
                byte[] byteUnitData2 = (byteUnitData != null ? byteUnitData.ToArray() : null);
                byte[] tempData = null;

                //内存初始化
                prodll.StuAFN03F100Up = new ProtocolDll.AFN03F100Up();

                //1byte表示场强门限
                SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 1, delegate ()
                {
                    //场强门限
                    prodll.StuAFN03F100Up.FieldIntensityThreshold = tempData[0];
                });

                functionReturnValue = true;                                      //解析成功

            }
            catch (Exception error)
            {
                LogManage.WriteToErrorLogAsLog4Net(error);
                prodll.form1.DoDisplayToRichBox("3762协议查询场强门限解析异常: " + error.Message);
                functionReturnValue = false;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// 3762协议上报从节点信息解析(AFN06HF1)
        /// </summary>
        /// <param name="byteUnitData"></param>
        /// <param name="prodll"></param>
        /// <returns></returns>
        public bool Analysis_AFN06F1(byte[] byteUnitData, ProtocolDll prodll)
        {
            // Reads a 1-byte node count n, then n records of 9 bytes each: a 6-byte address, a
            // 1-byte protocol type and a 2-byte meter count. For n = 2 the unit data is 1 + 2 × 9
            // = 19 bytes.
            bool functionReturnValue = false;

            try
            {
                //深拷贝
                byte[] byteUnitData2 = (byteUnitData != null ? byteUnitData.ToArray() : null);
                byte[] tempData = null;

                //内存初始化
                prodll.StuAFN06F1Up = new ProtocolDll.AFN06F1Up();

                //第1 个字节为本次上传总节点数 n
                SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 1, delegate ()
                {
                    // TotalNodeNumber both sizes the ReportNode array and bounds the loop, so a
                    // count of 0 gives an empty array and no further reads.
                    prodll.StuAFN06F1Up.TotalNodeNumber = tempData[0];                            //从节点总数
                });

                //一、组织每个从节点的数据结构
                prodll.StuAFN06F1Up.ReportNode = new ProtocolDll.ClassSlaveNode[prodll.StuAFN06F1Up.TotalNodeNumber];
                // Each record is read in full before the next begins, which matches the frame
                // layout of back-to-back 9-byte records.
                for (int i = 0; i <= prodll.StuAFN06F1Up.TotalNodeNumber - 1; i++)
                {
                    // A new ClassSlaveNode is placed in slot i before the delegates below write to
                    // ReportNode[i].
                    prodll.StuAFN06F1Up.ReportNode[i] = new ProtocolDll.ClassSlaveNode();

                    //6 byte 表示节点地址
                    SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 6, delegate ()
                    {
                        //倒转、转成16进制、宽字符
                        Array.Reverse(tempData);
                        // The address is sent low byte first. Reversing puts the most significant
                        // byte first before it is turned into text.
                        prodll.StuAFN06F1Up.ReportNode[i].Address = SdkCommon.ByteArrayToString(tempData);
                    });

                    //1 byte 表示通信协议类型
                    SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 1, delegate ()
                    {
                        //通信协议类型
                        prodll.StuAFN06F1Up.ReportNode[i].CommuType = tempData[0];
                    });

                    //2 byte 表示电能表数量
                    SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 2, delegate ()
                    {
                        //先翻转

                        //宽字符
                        Array.Reverse(tempData);
                        // The meter count follows the same reverse-then-parse-as-hex rule as the
                        // other 2-byte counts in this file, so bytes 0C 00 give 12.
                        prodll.StuAFN06F1Up.ReportNode[i].NodeNumber = Convert.ToInt32(SdkCommon.ByteArrayToString(tempData), 16);
                    });
                }

                functionReturnValue = true;     //解析成功
            }
            catch (Exception error)
            {
                // ReportNode was allocated up front, so a failure part way through leaves the
                // later slots as the array creation left them.
                LogManage.WriteToErrorLogAsLog4Net(error);
                prodll.form1.DoDisplayToRichBox("3762协议上报从节点信息解析异常: " + error.Message);
                functionReturnValue = false;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// 3762协议上报抄读数据解析(AFN06HF2)
        /// </summary>
        /// <param name="byteUnitData"></param>
        /// <param name="prodll"></param>
        /// <returns></returns>
        public bool Analysis_AFN06F2(byte[] byteUnitData, ProtocolDll prodll)
        {
            // Reads, in order, a 2-byte counter, a 1-byte protocol type, a 2-byte elapsed time, a
            // 1-byte frame length L and then L bytes of the embedded 645 frame.
            bool functionReturnValue = false;

            try
            {
                //深拷贝
                byte[] byteUnitData2 = (byteUnitData != null ? byteUnitData.ToArray() : null);
                byte[] tempData = null;

                //内存初始化
                prodll.StuAFN06F2Up = new ProtocolDll.AFN06F2Up();

                //2 byte，表示本次抄读节点结果信息的抄读次数
                SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 2, delegate ()
                {
                    //倒转
                    Array.Reverse(tempData);
                    //转成16进制
                    // The 2-byte count arrives low byte first. After reversal it is read as hex,
                    // so bytes 2C 01 give 0x012C = 300.
                    prodll.StuAFN06F2Up.NodeNum = Convert.ToInt32(SdkCommon.ByteArrayToString(tempData), 16);                  //此次读抄计数器
                });

                //1 byte，表示本次抄读节点通信协议类型
                SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 1, delegate ()
                {
                    // The protocol type is stored as the raw byte with no label lookup.
                    prodll.StuAFN06F2Up.CommunicationType = tempData[0];                                 //通信协议类型
                });

                //2 byte，表示本次抄读电能表数据所花费的时间
                SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 2, delegate ()
                {
                    //倒转
                    Array.Reverse(tempData);

                    //转成16进制
                    // The same little-endian rule as the counter: bytes 0A 00 give 10.
                    prodll.StuAFN06F2Up.CommuTime = Convert.ToInt32(SdkCommon.ByteArrayToString(tempData), 16);               //抄读所花费的时间
                });

                //1 byte，表示 645 报文长度
                SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 1, delegate ()
                {
                    //转成16进制
                    prodll.StuAFN06F2Up.FrameLength = Convert.ToByte(SdkCommon.ByteArrayToString(tempData.ToArray()), 16);
                });

                //M byte，表示报文
                SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, prodll.StuAFN06F2Up.FrameLength, delegate ()
                {
                    // FrameLength, parsed from the hex text of its single byte so that 0x1E gives
                    // 30, is the byte count of this read. ToArray stores the frame in an array of
                    // its own rather than the one held in tempData.
                    prodll.StuAFN06F2Up.ByteArray645Data = tempData.ToArray();                   //User 区域7～N
                });

                // The embedded 645 frame is kept as raw bytes and is not decoded here.
                functionReturnValue = true;                                      //解析成功
            }
            catch (Exception error)
            {
                // A failure while reading the frame leaves ByteArray645Data unset on the new
                // object.
                LogManage.WriteToErrorLogAsLog4Net(error);
                prodll.form1.DoDisplayToRichBox("3762协议上报抄读数据解析异常: " + error.Message);
                functionReturnValue = false;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// 3762协议上报路由工况变动信息解析(AFN06HF3)
        /// </summary>
        /// <param name="byteUnitData"></param>
        /// <param name="prodll"></param>
        /// <returns></returns>
        public bool Analysis_AFN06F3(byte[] byteUnitData, ProtocolDll prodll)
        {
            // Reads one byte, the route task type, and keeps only a text label for it; the raw
            // byte is not stored.
            bool functionReturnValue = false;
            try
            {
                //深拷贝
                byte[] byteUnitData2 = (byteUnitData != null ? byteUnitData.ToArray() : null);
                byte[] tempData = null;

                //内存初始化
                prodll.StuAFN06F3Up = new ProtocolDll.AFN06F3Up();

                //1 byte，电表信息变动类型
                SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 1, delegate ()
                {
                    // 1, 2 and 3 label the end of a meter-reading, meter-search or
                    // area-identification task. Every other value, 0 included, gets the unknown
                    // label.
                    switch (tempData[0])
                    {
                        case 1:
                            prodll.StuAFN06F3Up.RouteTaskTypeStr = "抄表任务结束";
                            break;
                        case 2:
                            prodll.StuAFN06F3Up.RouteTaskTypeStr = "搜表任务结束";
                            break;
                        case 3:
                            prodll.StuAFN06F3Up.RouteTaskTypeStr = "台区识别任务结束";
                            break;
                        default:
                            prodll.StuAFN06F3Up.RouteTaskTypeStr = "未知";
                            break;
                    }
                });

                functionReturnValue = true;                                      //解析成功
            }
            catch (Exception error)
            {
                LogManage.WriteToErrorLogAsLog4Net(error);
                prodll.form1.DoDisplayToRichBox("3762协议上报路由工况变动信息解析异常: " + error.Message);
                functionReturnValue = false;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// 3762协议上报从节点信息及设备类型解析(AFN06HF4)
        /// </summary>
        /// <param name="byteUnitData"></param>
        /// <param name="prodll"></param>
        /// <returns></returns>
        public bool Analysis_AFN06F4(byte[] byteUnitData, ProtocolDll prodll)
        {
            // Reads a 1-byte received-node count, then loops over node records until the working
            // buffer is empty. Each record has a 6-byte address, a 1-byte protocol type, a 2-byte
            // index, a 1-byte device type, a 1-byte total child count and a 1-byte count m. These
            // are followed by m child entries of 7 bytes each.
            bool functionReturnValue = false;

            try
            {
                //深拷贝
                byte[] byteUnitData2 = (byteUnitData != null ? byteUnitData.ToArray() : null);
                byte[] tempData = null;

                //内存初始化
                prodll.StuAFN06F4Up = new ProtocolDll.AFN06F4Up();

                //1 byte：表示本帧报文接收到的节点数N
                SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 1, delegate ()
                {
                    // RevNodeCount is stored but does not bound the loop below; the remaining
                    // length drives it.
                    prodll.StuAFN06F4Up.RevNodeCount = tempData[0];
                });

                // The loop ends only when byteUnitData2 becomes null or empty, which relies on
                // each Basic_analysis call shortening it through the ref parameter. Every pass
                // writes into the same NodeAddress, Index and other fields, so after several
                // records they hold the last record's values.
                while (byteUnitData2 != null && byteUnitData2.Length != 0)
                {
                    //6 byte：表示节点地址
                    SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 6, delegate ()
                    {
                        //倒转。转成16进制。宽字符
                        Array.Reverse(tempData);
                        prodll.StuAFN06F4Up.NodeAddress = SdkCommon.ByteArrayToString(tempData);
                    });

                    //1 byte：表示节点通信协议类型
                    SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 1, delegate ()
                    {
                        prodll.StuAFN06F4Up.CommunicationType = tempData[0];
                    });

                    //2 byte：表示节点序号
                    SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 2, delegate ()
                    {
                        //倒转
                        Array.Reverse(tempData);
                        //转成16进制
                        // The node index is little-endian: bytes 05 00 give 5.
                        prodll.StuAFN06F4Up.Index = Convert.ToInt32(SdkCommon.ByteArrayToString(tempData), 16);
                    });

                    //1 byte：表示设备类型
                    SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 1, delegate ()
                    {
                        // The device type is kept as the raw byte; the label lookup for device
                        // types belongs to the AFN06F5 method, not this one.
                        prodll.StuAFN06F4Up.DevType = tempData[0];
                    });

                    //1 byte：表示当前时间下本主节点下挂的从节点总数
                    SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 1, delegate ()
                    {
                        // ChildNodeCount is the total now attached under the main node, not the
                        // number of child entries in this frame; that number is read next.
                        prodll.StuAFN06F4Up.ChildNodeCount = tempData[0];
                    });

                    //1 byte：本次上报的子节点 m
                    SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 1, delegate ()
                    {
                        prodll.StuAFN06F4Up.ThisPacketTransNodeCount = tempData[0];
                    });

                    // m sets how many 7-byte child entries follow, so for m = 3 the next 21 bytes
                    // belong to this record's children.
                    int childCount = prodll.StuAFN06F4Up.ThisPacketTransNodeCount;       //基于效率考虑中途重新赋值

                    ProtocolDll.AFN06F4CHILD[] childAFN06F4 = null;
                    // When m is 0 the method returns true at once, without reading any bytes that
                    // may remain for later records.
                    if (childCount > 0)
                    {
                        childAFN06F4 = new ProtocolDll.AFN06F4CHILD[childCount];    //令AFN06F4CHILD包含m个对象
                        if (childAFN06F4 == null || childAFN06F4.Length == 0)
                        {
                            continue;
                        }
                        // Children are read in order, each a 6-byte address followed by one
                        // protocol-type byte.
                        for (int J = 0; J <= childAFN06F4.Length - 1; J++)
                        {

                            // Each element gets its own AFN06F4CHILD before the delegates below
                            // fill childAFN06F4[J].
                            childAFN06F4[J] = new ProtocolDll.AFN06F4CHILD();
                            //6 byte：表示节点地址
                            SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 6, delegate ()
                            {
                                //倒转、转成16进制、宽字符
                                Array.Reverse(tempData);
                                // The child address is reversed like the parent address, because
                                // it is also sent low byte first.
                                childAFN06F4[J].ChildNodeAddress = SdkCommon.ByteArrayToString(tempData);
                            });

                            //1 byte：表示子节点通信协议类型
                            SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 1, delegate ()
                            {
                                childAFN06F4[J].ChildCommunicationType = tempData[0];
                            });
                        }
                        // This array replaces any from an earlier pass, so only the last record's
                        // children remain on the result.
                        prodll.StuAFN06F4Up.StuChildAfn06f4 = childAFN06F4;
                    }
                    else
                    {
                        functionReturnValue = true;                                      //解析成功
                        return functionReturnValue;
                    }
                }

                functionReturnValue = true;                                      //解析成功
            }
            catch (Exception error)
            {
                // A failure mid-loop leaves the fields holding whatever the last record, fully or
                // partly read, put there.
                LogManage.WriteToErrorLogAsLog4Net(error);
                prodll.form1.DoDisplayToRichBox("3762协议上报从节点信息及设备类型解析异常: " + error.Message);
                functionReturnValue = false;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// 3762协议从节点事件上报解析(AFN06HF5)
        /// </summary>
        /// <param name="byteUnitData"></param>
        /// <param name="prodll"></param>
        /// <returns></returns>
        public bool Analysis_AFN06F5(byte[] byteUnitData, ProtocolDll prodll)
        {
            // Reads a device type, a protocol type and a message length L, and stores the next L
            // bytes as raw message data. For protocol types 4 and 5 it then parses those same
            // bytes again into event or rejection details. Each field is also passed to
            // PrintAnalyzeDetail with a label.
            bool functionReturnValue = false;
            // tempStr is shared by the label switches, and each one resets it before choosing.
            string tempStr = string.Empty;
            List<ProtocolDll.DefineAddrAndStatus> addrStatusList = null;
            // i numbers the entries in the printed labels. It is incremented before printing, so
            // the first entry is labelled 1.
            int i = 0;
            try
            {
                //深拷贝
                byte[] byteUnitData2 = (byteUnitData != null ? byteUnitData.ToArray() : null);
                byte[] tempData = null;

                prodll.StuAFN06F5Up = new ProtocolDll.AFN06F5Up();           //组织数据结构

                //1 byte，表示设备类型
                SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 1, delegate ()
                {

                    PrintAnalyzeDetail(tempData, "从节点设备类型");    //打印

                    prodll.StuAFN06F5Up.DeviceType = tempData[0];

                    tempStr = string.Empty;
                    // Values 0 to 5 name the collector, meter and four kinds of communication
                    // unit; any other value gets the reserved label.
                    switch (prodll.StuAFN06F5Up.DeviceType)
                    {
                        case 0: tempStr = "采集器"; break;
                        case 1: tempStr = "电能表"; break;
                        case 2: tempStr = "高速载波(HPLC)通信单元"; break;
                        case 3: tempStr = "窄带载波通信单元"; break;
                        case 4: tempStr = "微功率无线通信单元"; break;
                        case 5: tempStr = "双模通信单元"; break;
                        default: tempStr = "保留"; break;
                    }
                    prodll.StuAFN06F5Up.DeviceTypeStr = tempStr;
                });

                //1 byte，表示通信协议类型
                SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 1, delegate ()
                {

                    PrintAnalyzeDetail(tempData, "通信协议类型");     //打印
                    prodll.StuAFN06F5Up.CommunicateType = tempData[0];

                    tempStr = string.Empty;
                    // Values 0 to 5 have labels and there is no default case, so a type above 5
                    // leaves tempStr as the empty string set just before.
                    switch (prodll.StuAFN06F5Up.CommunicateType)
                    {
                        case 0: tempStr = "保留"; break;
                        case 1: tempStr = "DL/T645-1997"; break;
                        case 2: tempStr = "DL/T645-2007"; break;
                        case 3: tempStr = "DL/T698.45"; break;
                        case 4: tempStr = "从节点停、复电事件报文"; break;
                        case 5: tempStr = "拒绝节点信息上报报文"; break;
                    }
                    prodll.StuAFN06F5Up.CommunicateTypeStr = tempStr;
                });

                //1byte - 报文长度(L)
                SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 1, delegate ()
                {
                    // MessageLength is the byte count of the raw message read below.
                    prodll.StuAFN06F5Up.MessageLength = tempData[0];

                    PrintAnalyzeDetail(tempData, "报文长度");      //打印
                });

                //M byte - 报文内容
                byte[] byteUnitDataBody = (byteUnitData2 != null ? byteUnitData2.ToArray() : null);
                // The message is read from byteUnitDataBody, a copy of the remaining bytes, so
                // byteUnitData2 is not moved past it. The branches below parse the same bytes
                // again, field by field. For type 4, device 0 and one meter, L = 8: the copy
                // yields all 8 bytes while byteUnitData2 still starts at the event-type byte.
                SdkCommon.Basic_analysis(ref byteUnitDataBody, ref tempData, prodll.StuAFN06F5Up.MessageLength, delegate ()
                {
                    prodll.StuAFN06F5Up.ByteArrayMessageData = tempData.ToArray();

                    PrintAnalyzeDetail(prodll.StuAFN06F5Up.ByteArrayMessageData, "报文内容");         //打印
                });

                // Type 4 is a power-off or power-restore event: one event-type byte, then entries
                // whose layout depends on the device type read first.
                if (prodll.StuAFN06F5Up.CommunicateType == 4)        //从节点停、复电事件报文
                {
                    prodll.StuAFN06F5Up.MsgContent = new ProtocolDll.MessageContent();

                    //1 byte，表示通信单元事件类型
                    SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 1, delegate ()
                    {
                        //打印
                        PrintAnalyzeDetail(tempData, "通信单元事件类型");

                        prodll.StuAFN06F5Up.MsgContent.ComunicateEventType = tempData[0];
                        tempStr = string.Empty;
                        // 1 is a power-off event and 2 a restore; any other value gets the
                        // reserved label.
                        switch (prodll.StuAFN06F5Up.MsgContent.ComunicateEventType)
                        {
                            case 1: tempStr = "停电事件"; break;
                            case 2: tempStr = "复电事件"; break;
                            default: tempStr = "保留"; break;
                        }

                        prodll.StuAFN06F5Up.MsgContent.ComunicateType = tempStr;      // 通信单元事件类型
                    });


                    // Device type 0 (collector) sends 7-byte entries, a meter address plus one
                    // power-status byte. Every other device type sends bare 6-byte addresses.
                    if (prodll.StuAFN06F5Up.DeviceType == 0)   //采集器0x00 - 透抄报文传出从节点发生了事件的电能表的地址
                    {
                        prodll.StuAFN06F5Up.MsgContent.StuMsgWithSlave0 = new ProtocolDll.MsgWithSlave0();

                        addrStatusList = new List<ProtocolDll.DefineAddrAndStatus>();
                        ProtocolDll.DefineAddrAndStatus stuDefineAddrAndStatus = new ProtocolDll.DefineAddrAndStatus();

                        // The entry count is not sent, so entries are read until byteUnitData2 is
                        // null or empty.
                        while (byteUnitData2 != null && byteUnitData2.Length != 0)
                        {
                            //6 byte，表示该电能表的地址
                            stuDefineAddrAndStatus = new ProtocolDll.DefineAddrAndStatus();
                            // A new DefineAddrAndStatus is made each pass so that each list entry
                            // is a separate object. The delegates write into whichever instance
                            // the variable holds at that moment.
                            SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 6, delegate ()
                            {
                                //打印
                                i++;
                                PrintAnalyzeDetail(tempData, "第 " + i.ToString() + " 个电能表地址");
                                // Reversing a copy leaves tempData in wire order, as printed just
                                // above, while the stored address is built from the reversed
                                // bytes.
                                byte[] reversedAddr = tempData.ToArray();

                                //倒转
                                Array.Reverse(reversedAddr);

                                stuDefineAddrAndStatus.MeterAddr = SdkCommon.ByteArrayToString(reversedAddr);
                            });


                            //1 byte，表示该电能表的通信状态，（0：停电，1：未停电）
                            SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 1, delegate ()
                            {
                                //打印
                                PrintAnalyzeDetail(tempData, "第 " + i.ToString() + " 个电能表带电状态");
                                stuDefineAddrAndStatus.BytePowerStatus = tempData[0];
                                // Only 0 means power off; every non-zero status byte is labelled
                                // as still powered.
                                if (tempData[0] == 0)
                                {
                                    stuDefineAddrAndStatus.StrPowerStatus = "停电";
                                }
                                else
                                {
                                    stuDefineAddrAndStatus.StrPowerStatus = "未停电";
                                }
                            });

                            // The entry is added after both of its reads, so a failure between
                            // them leaves it out of the list.
                            addrStatusList.Add(stuDefineAddrAndStatus);
                        }
                        prodll.StuAFN06F5Up.MsgContent.StuMsgWithSlave0.StuDefineAddrAndStatus = addrStatusList.ToArray();
                    }
                    else
                    {
                        // For devices other than a collector, each entry is only an address, and
                        // the count of events is the count of addresses read.
                        prodll.StuAFN06F5Up.MsgContent.StuMsgWithSlaveNo0 = new ProtocolDll.MsgWithSlaveNo0();
                        List<string> listAddr = new List<string>();

                        while (byteUnitData2 != null && byteUnitData2.Length != 0)
                        {
                            //6 byte，表示该电能表的地址
                            SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 6, delegate ()
                            {
                                //打印
                                i++;
                                PrintAnalyzeDetail(tempData, "第 " + i.ToString() + " 个电能表地址");
                                //倒转
                                Array.Reverse(tempData);
                                listAddr.Add(SdkCommon.ByteArrayToString(tempData));
                            });
                        }
                        prodll.StuAFN06F5Up.MsgContent.StuMsgWithSlaveNo0.StrArrayComunicateAddr = listAddr.ToArray();
                        // HappenCount is the number of addresses actually parsed, for example 3
                        // when 18 bytes follow the event-type byte.
                        prodll.StuAFN06F5Up.MsgContent.StuMsgWithSlaveNo0.HappenCount = listAddr.Count;
                    }
                }
                else if (prodll.StuAFN06F5Up.CommunicateType == 5)   //拒绝节点信息上报报文
                {
                    // Type 5 reports rejected nodes: a count byte n, then 7-byte entries made of a
                    // 6-byte address and a 1-byte device type.
                    prodll.StuAFN06F5Up.MsgContent_2 = new ProtocolDll.MessageContent_2();

                    //1 byte，表示本次上报个数 n
                    SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 1, delegate ()
                    {
                        //打印
                        PrintAnalyzeDetail(tempData, "本次上报个数n");
                        // Number is stored as sent; the entries below are read until the buffer
                        // ends, not n times.
                        prodll.StuAFN06F5Up.MsgContent_2.Number = tempData[0];      //本次上报个数
                    });


                    prodll.StuAFN06F5Up.MsgContent_2.StuMsgWithSlave_2 = new ProtocolDll.MsgWithSlave_2();
                    while (byteUnitData2 != null && byteUnitData2.Length != 0)
                    {
                        //6 byte，表示该节点的地址 Am
                        List<string> listStrNodeAddressRejected = new List<string>();

                        //1 byte，表示该节点的设备类型 Dm，
                        List<byte> listByteNodeType = new List<byte>();

                        // The inner loop reads every remaining address and type pair, so the outer
                        // body finishes in one pass. The two arrays are then assigned once with
                        // matching positions: NodeType[k] is the type of NodeAddressRejected[k].
                        while (byteUnitData2 != null && byteUnitData2.Length != 0)
                        {
                            SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 6, delegate ()
                            {
                                //打印
                                i++;
                                PrintAnalyzeDetail(tempData, "第 " + i.ToString() + " 个节点地址");
                                //倒转
                                Array.Reverse(tempData);
                                listStrNodeAddressRejected.Add(SdkCommon.ByteArrayToString(tempData));
                            });

                            //1 byte，表示该节点的设备类型 Dm
                            SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 1, delegate ()
                            {
                                //打印
                                PrintAnalyzeDetail(tempData.Take(1).ToArray(), "第 " + i.ToString() + " 个节点类型");

                                // Only the first byte of tempData is printed, matching the 1-byte
                                // read.
                                listByteNodeType.Add(tempData[0]);
                            });
                        }
                        prodll.StuAFN06F5Up.MsgContent_2.StuMsgWithSlave_2.NodeAddressRejected = listStrNodeAddressRejected.ToArray();
                        prodll.StuAFN06F5Up.MsgContent_2.StuMsgWithSlave_2.NodeType = listByteNodeType.ToArray();
                    }
                }

                // For other protocol types, parsing stops after the raw message, and neither
                // MsgContent nor MsgContent_2 is assigned here.
                functionReturnValue = true;                                      //解析成功

            }
            catch (Exception error)
            {
                // Any PrintAnalyzeDetail calls made before the exception have already run, so
                // their output stays in place.
                LogManage.WriteToErrorLogAsLog4Net(error);
                prodll.form1.DoDisplayToRichBox("3762协议从节点事件上报解析异常: " + error.Message);
                functionReturnValue = false;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// 3762协议查询从节点数量解析(AFN10HF1)
        /// </summary>
        /// <param name="byteUnitData"></param>
        /// <param name="prodll"></param>
        /// <returns></returns>
        public bool Analysis_AFN10F1(byte[] byteUnitData, ProtocolDll prodll)
        {
            // Reads two 2-byte low-byte-first values: the current slave node count, then its
            // maximum.
            bool functionReturnValue = false;

            try
            {
                //深拷贝
                byte[] byteUnitData2 = (byteUnitData != null ? byteUnitData.ToArray() : null);
                byte[] tempData = null;

                //内存初始化
                prodll.StuAFN10F1Up = new ProtocolDll.AFN10F1Up();

                //2byte  表示从节点数量
                SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 2, delegate ()
                {
                    //先翻转
                    Array.Reverse(tempData);

                    //转成16进制
                    // The node count is little-endian, as are all the 2-byte fields here: bytes E8
                    // 03 give 1000.
                    prodll.StuAFN10F1Up.RevNodeCount = Convert.ToInt32(SdkCommon.ByteArrayToString(tempData), 16);              //从节点数量
                });

                //2byte  表示从节点数量最大值
                SdkCommon.Basic_analysis(ref byteUnitData2, ref tempData, 2, delegate ()
                {
                    //先翻转
                    Array.Reverse(tempData);

                    //转成16进制
                    // The maximum count follows the current count directly, in the same byte
                    // order.
                    prodll.StuAFN10F1Up.RevRouteMaxCount = Convert.ToInt32(SdkCommon.ByteArrayToString(tempData), 16);         //从节点数量最大值
                });

                // Success needs both 2-byte reads to finish; no check is made that the count is
                // within the maximum.
                functionReturnValue = true;                                      //解析成功
            }
            catch (Exception error)
            {
                // A failure on the second value leaves RevNodeCount already set on the new object.
                LogManage.WriteToErrorLogAsLog4Net(error);
                prodll.form1.DoDisplayToRichBox("3762协议查询从节点数量解析异常: " + error.Message);
                functionReturnValue = false;
            }

            return functionReturnValue;
        }
    }
}
