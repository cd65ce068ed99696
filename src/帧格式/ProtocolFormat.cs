/*
 * Assembles one downlink frame of the 376.2 local communication protocol in a caller-supplied
 * List<byte>. FormatFrame376_2 appends, in order: the control byte, the six-byte info field built
 * by SetRSection, twelve address bytes when CommuIdentify is 1, the AFN byte, two DT bytes and a
 * command body chosen by Format_Data. It then appends a byte-sum checksum and finally wraps
 * everything with 0x68, a two-byte length and 0x16. The header and body steps read their inputs
 * from the shared ProtocolDll object: ProPara for header fields and one StuAFNxxFyDown member per
 * command. SetRSection, Format_Addr and Format_Data_Afn14F2 also write values back into that
 * object. Each step catches and logs its own exceptions, so a failing step leaves fallback or
 * missing bytes instead of throwing; the checksum must be taken before the header is inserted,
 * which fixes the order of the last two calls.
 */
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MeterReading.帧格式
{
    /// <summary>
    /// 要注意处理的帧域和不处理的帧域
    /// </summary>
    public class ProtocolFormat
    {
        public byte[] ByteArrayDataRegion;

        /// <summary>
        /// 按376.2协议组帧
        /// </summary>
        /// <param name="frame">待封装的帧</param>
        /// <returns>返回封装后的376.2帧</returns>
        public List<byte> FormatFrame376_2(List<byte> frame, ProtocolDll pro376)
        {
            // The finished layout is 0x68, length low, length high, C, six info bytes, twelve
            // address bytes only when CommuIdentify is 1, AFN, two DT bytes, data, CS, 0x16. Any
            // bytes that frame already holds on entry stay in front of C and count toward both CS
            // and L.
            try
            {
                //把控制域加入到帧中
                Format_Ctrl(frame, pro376);
                //把用户数据域用到的信息域加入到帧中
                Format_R_Info(frame, pro376);
                //广播不需要填加通讯地址域
                if (pro376.ProPara.CommuIdentify == 1)
                {
                    // For any CommuIdentify other than 1 the address field is left out entirely,
                    // so the frame is twelve bytes shorter and AFN follows the info field
                    // directly.
                    Format_Addr(frame, pro376);
                }
                //把AFN加入到帧中
                Format_AFN(frame, pro376);
                //把FN加入到帧中
                Format_DT(frame, pro376);
                //添加数据域
                Format_Data(frame, pro376);
                //添加CS域
                Format_CS(frame);
                //添加L域
                Format_Length(frame);
            }
            catch (Exception ex)
            {
                // Only exceptions that escape the helpers land here; each helper has its own
                // catch, so this path is rarely reached, and it leaves frame in whatever state the
                // failing step left it.
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议组帧异常: " + ex.Message);
            }
            // The list passed in is mutated and returned as the same instance, not a copy.
            return frame;
        }
        /// <summary>
        /// 格式化控制域C
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Ctrl(List<byte> frame, ProtocolDll pro376)
        {
            try
            {
                // Dir lands in bit 7, Prm in bit 6 and Communication in the low bits, all ORed
                // without masking. Example: Dir 0, Prm 1, Communication 3 gives 0x40 | 0x03 =
                // 0x43. A combined value above 255, such as Dir 2, makes Convert.ToByte throw.
                byte ctrl = Convert.ToByte((pro376.ProPara.Dir << 7) | (pro376.ProPara.Prm << 6) |
                    pro376.ProPara.Communication);
                frame.Add(ctrl);
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议控制域组帧异常: " + ex.Message);
                // Appending 0x00 on failure keeps the control field one byte wide, so every later
                // field stays at its expected offset.
                frame.Add(0x00);
            }
            return frame;
        }

        /// <summary>
        /// 格式化R
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_R_Info(List<byte> frame, ProtocolDll pro376)
        {
            try
            {
                // SetRSection rebuilds ProPara.ByteArrayRinfo from the downline settings and
                // returns false only if its own work threw.
                bool needR = SetRSection(pro376);

                // When SetRSection fails, no info bytes are appended at all, so AFN and the rest
                // shift six bytes toward the front.
                if (needR)
                {
                    for (int i = 0; i < pro376.ProPara.ByteArrayRinfo.Length; i++)
                    {
                        frame.Add(pro376.ProPara.ByteArrayRinfo[i]);
                    }
                }
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议信息域组帧异常: " + ex.Message);
                // Six 0x01 bytes keep the info field at its six-byte width when copying the array
                // throws.
                frame.Add(0x01);
                frame.Add(0x01);
                frame.Add(0x01);
                frame.Add(0x01);
                frame.Add(0x01);
                frame.Add(0x01);
            }
            return frame;
        }
        /// <summary>
        /// 增加行政区划码和地址域
        /// </summary>
        /// <param name="frame"></param>
        /// <param name="pro"></param>
        private List<byte> Format_Addr(List<byte> frame, ProtocolDll pro376)
        {
            // The list length is captured before any address byte is added, so the catch can
            // remove exactly the bytes this method appended.
            int start = frame.Count;
            try
            {
                // Terminal address first, then meter address, six bytes each, copied in array
                // order without the Array.Reverse used for body addresses. An array shorter than
                // six bytes throws here and ends in the twelve-zero fallback.
                frame.Add(pro376.ProPara.ByteArrayTerminalAddress[0]);
                frame.Add(pro376.ProPara.ByteArrayTerminalAddress[1]);
          
                frame.Add(pro376.ProPara.ByteArrayTerminalAddress[2]);
                frame.Add(pro376.ProPara.ByteArrayTerminalAddress[3]);
                frame.Add(pro376.ProPara.ByteArrayTerminalAddress[4]);
                frame.Add(pro376.ProPara.ByteArrayTerminalAddress[5]);
                frame.Add(pro376.ProPara.ByteArrayMeterAddress[0]);
                frame.Add(pro376.ProPara.ByteArrayMeterAddress[1]);
                frame.Add(pro376.ProPara.ByteArrayMeterAddress[2]);
                frame.Add(pro376.ProPara.ByteArrayMeterAddress[3]);
                frame.Add(pro376.ProPara.ByteArrayMeterAddress[4]);
                frame.Add(pro376.ProPara.ByteArrayMeterAddress[5]);

                // As a side effect, both addresses are written back into ProPara as text through
                // SdkCommon.ByteArrayToString, so other code reading StrTerminalAddress or
                // MeterAddress sees the values just framed.
                pro376.ProPara.StrTerminalAddress = SdkCommon.ByteArrayToString(pro376.ProPara.ByteArrayTerminalAddress, 16, string.Empty);

                pro376.ProPara.MeterAddress = SdkCommon.ByteArrayToString(pro376.ProPara.ByteArrayMeterAddress, 16, string.Empty);

            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议地址域组帧异常: " + ex.Message);
                // Twelve zeros hold the width of both addresses. If the exception happened part
                // way through, the bytes already added are taken out first.
                frame.RemoveRange(start, frame.Count - start);
                frame.Add(0x00);
                frame.Add(0x00);
                frame.Add(0x00);
                frame.Add(0x00);
                frame.Add(0x00);
                frame.Add(0x00);
                frame.Add(0x00);
                frame.Add(0x00);
                frame.Add(0x00);
                frame.Add(0x00);
                frame.Add(0x00);
                frame.Add(0x00);
            }
            return frame;
        }
        /// <summary>
        /// 格式化AFN
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_AFN(List<byte> frame, ProtocolDll pro376)
        {
            try
            {
                // A single byte, appended immediately after the address field or, in broadcast
                // frames, directly after the info field.
                frame.Add(pro376.ProPara.Afn);
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议AFN组帧异常: " + ex.Message);
                frame.Add(0x00);
            }
            return frame;
        }

        /// <summary>
        /// 格式化DT
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_DT(List<byte> frame, ProtocolDll pro376)
        {
            try
            {
                // Fn is encoded as one bit within a group of eight plus a group number. Example:
                // Fn 1 gives 0x01, 0x00; Fn 9 gives 0x01, 0x01; Fn 48 gives 1 << 7 = 0x80, then 47
                // / 8 = 5.
                int fnId = pro376.ProPara.Fn;
                // For Fn 0, (fnId - 1) % 8 is -1; C# masks the shift count to 31, and casting 1 <<
                // 31 to byte gives 0. Since -1 / 8 is 0, Fn 0 encodes as 0x00, 0x00.
                frame.Add((byte)(1 << ((fnId - 1) % 8)));
                frame.Add((byte)((fnId - 1) / 8));
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议FN组帧异常: " + ex.Message);
                // Two zero bytes keep the DT field two bytes wide on failure.
                frame.Add(0x00);
                frame.Add(0x00);
            }
            return frame;
        }
        /// <summary>
        /// 根据AFN和FN格式化数据域
        /// </summary>
        /// <param name="frame"></param>
        /// <param name="pro376"></param>
        /// <returns></returns>
        public List<byte> Format_Data(List<byte> frame, ProtocolDll pro376)
        {
            try
            {
                // The AFN and Fn pair picks one builder that appends the data unit. Unknown AFNs,
                // unknown Fn values, and several listed cases append nothing, which gives a frame
                // with an empty data unit. The builders' return values are ignored; they work on
                // frame in place, so a builder that returns null after a failure still leaves any
                // bytes it appended.
                switch (pro376.ProPara.Afn)
                {
                    //AFN = 0	确认和否认
                    case AFN00H_CMD.AFN:
                        // For AFN 0x00, only Fn 1 and Fn 2 produce a body; any other Fn leaves it
                        // empty.
                        if (pro376.ProPara.Fn == 1)
                        {
                            Format_Data_Afn00F1(frame, pro376);//确认
                        }
                        else if (pro376.ProPara.Fn == 2)
                        {
                            Format_Data_Afn00F2(frame, pro376);//否认
                        }
                        break;
                    //中继路由
                    case 0x01:
                        // AFN 0x01 adds no data bytes for any Fn.
                        break;
                    //数据转发
                    case AFN02H_CMD.AFN:
                        // Only Fn 1 produces a body under AFN 0x02.
                        switch (pro376.ProPara.Fn)
                        {
                            //转发通信协议数据帧
                            case 1:
                                Format_Data_Afn02F1(frame, pro376);
                                break;
                            default:
                                break;
                        }
                        break;
                    //查询
                    case 0x12:
                        // AFN 0x12 adds no data bytes.
                        break;
                    //路由数据
                    case AFN13H_CMD.AFN:
                        // Only Fn AFN13H.F1 produces a body under AFN 0x13.
                        switch (pro376.ProPara.Fn)
                        {
                            //监控从节点
                            case AFN13H.F1: Format_Data_Afn13F1(frame, pro376); break;
                            default:
                                break;
                        }
                        break;
                    //请求实时主动上报
                    case AFN14H_CMD.AFN:
                        // Fn F1 to F4 each have a builder; any other Fn under this AFN falls
                        // through the inner switch without a body.
                        switch (pro376.ProPara.Fn)
                        {
                            //路由抄读
                            case AFN14H.F1: Format_Data_Afn14F1(frame, pro376); break;
                            //路由请求集中
                            case AFN14H.F2: Format_Data_Afn14F2(frame, pro376); break;
                            //请求依通信延迟修正通信数据
                            case AFN14H.F3: Format_Data_Afn14F3(frame, pro376); break;
                            //路由请求交采信息(A 相电流、电压、有功功率等)
                            case AFN14H.F4: Format_Data_Afn14F4(frame, pro376); break;
                        }
                        break;
                    //文件传输
                    case AFN15H_CMD.AFN:
                        // Only Fn F1 produces a body under this AFN.
                        switch (pro376.ProPara.Fn)
                        {
                            //国网传输文件
                            case AFN15H.F1: Format_Data_Afn15F1(frame, pro376); break;
                        }
                        break;

                    //透明转发命令-并发抄表
                    case AFNF1H_CMD.AFN:
                        // Only Fn F1 produces a body under this AFN.
                        switch (pro376.ProPara.Fn)
                        {
                            //并发抄表
                            case AFNF1H.F1: Format_Data_AfnF1F1(frame, pro376); break;
                        }
                        break;
                    //南网320M协议
                    case 0xF2:
                        // AFN 0xF2 adds no data bytes, including for Fn 100.
                        switch (pro376.ProPara.Fn)
                        {
                            case 100:
                                break;

                        }
                        break;


                    //下行 宽带载波
                    case AFNF3H_CMD.AFN:
                        // Fn 48 and Fn 49 both call the same builder, which ignores caller data,
                        // so both give an identical body.
                        switch (pro376.ProPara.Fn)
                        {
                            //限制CCO发射功率
                            case AFNF3H.F48: Format_Data_AfnF3F48(frame, pro376); break;
                            //读取CCO发射功率   
                            case 49: Format_Data_AfnF3F48(frame, pro376); break;

                        }
                        break;


                    //自定义
                    case 0xF4:
                        // AFN 0xF4 adds no data bytes for Fn 52, 53, 54 or any other value.
                        switch (pro376.ProPara.Fn)
                        {
                            case 52:
                                break;
                            case 53:
                                break;
                            case 54:
                                break;

                        }
                        break;
                    //厂内调试命令
                    case 0xF5:
                        // Fn 48 and Fn 49 share one builder; Fn 52 and Fn 54 have their own
                        // builders, and 50, 51, 53 and all other values add nothing.
                        switch (pro376.ProPara.Fn)
                        {
                            //限制CCO发射功率       
                            case 48: Format_Data_AfnF5F48(frame, pro376); break;
                            //设置CCO发射功率  
                            case 49: Format_Data_AfnF5F48(frame, pro376); break;

                            case 50:
                                break;
                            case 51:
                                break;

                            //设置资产编号
                            case 52: Format_Data_AfnF5F52(frame, pro376); break;

                            case 53:
                                break;
                            //设置MAC地址    
                            case 54: Format_Data_AfnF5F54(frame, pro376); break;
                            default:
                                break; ;

                        }
                        break;




                    //配置参数
                    case AFN03H_CMD.AFN:
                        // Fn F3, F6, F9 and F11 have builders under AFN 0x03; any other Fn gives
                        // an empty body.
                        switch (pro376.ProPara.Fn)
                        {
                            //查询从节点侦听信息
                            case AFN03H.F3: Format_Data_Afn03F3(frame, pro376); break;

                            case AFN03H.F6: Format_Data_Afn03F6(frame, pro376); break; 
                            case AFN03H.F9: Format_Data_Afn03F9(frame, pro376); break; 
                            case AFN03H.F11: Format_Data_Afn03F11(frame, pro376); break; 
                            default:
                                break;
                        }
                        break;
                    //控制命令（本地通信模块）
                    case 0x04:
                        switch (pro376.ProPara.Fn)
                        {
                            // Only Fn 1 and Fn 3 produce a body under AFN 0x04.
                            case 1: Format_Data_Afn04F1(frame, pro376); break; 
                            case 3: Format_Data_Afn04F3(frame, pro376); break; 
                            default:
                                break;
                        }
                        break;
                    //控制命令（集中式路由器）
                    case 0x05:
                        switch (pro376.ProPara.Fn)
                        {
                            //设置主节点地址
                            case 1: Format_Data_Afn05F1(frame, pro376); break;
                            //设置允许/禁止从节点主动上报
                            case 2: Format_Data_Afn05F2(frame, pro376); break;
                            //启动广播
                            case 3: Format_Data_Afn05F3(frame, pro376); break;
                            // Fn 4 writes the single OverTime byte from StuAFN05F4Down.
                            case 4: Format_Data_Afn05F4(frame, pro376); break;

                            //设置无线通信参数
                            case 5: Format_Data_Afn05F5(frame, pro376); break; 

                            //设置允许/禁止台体识别
                            case 6: Format_Data_Afn05F6(frame, pro376); break;

                            //设置宽带载波通信参数
                            case 16 : Format_Data_Afn05F16(frame, pro376); break;
                            //设置无线频段
                            case 17 : Format_Data_Afn05F17(frame, pro376); break;
                            // Fn 18 is built inline as a single byte taken from StuAFN05F18Down.
                            case 18: frame.Add(pro376.StuAFN05F18Down.DualModeNetManner); break;


                            //设置场强门限
                            case 100: Format_Data_Afn05F100(frame, pro376); break;
                            //设置中心时间
                            case 101: Format_Data_Afn05F101(frame, pro376); break;

                            default:
                                break;
                        }
                        break;
                    //查询
                    case AFN10H_CMD.AFN:
                        // Each listed Fn has its own builder; all other Fn values under AFN 0x10
                        // give an empty body.
                        switch (pro376.ProPara.Fn)
                        {
                            //查询从节点信息
                            case AFN10H.F2: Format_Data_Afn10F2(frame, pro376); break;
                            //查询指定从节点的上一级中继路由信息
                            case AFN10H.F3: Format_Data_Afn10F3(frame, pro376); break;

                            //查询未抄读成功的从节点信息
                            case AFN10H.F5: Format_Data_Afn10F5(frame, pro376); break;
                            //查询主动注册的从节点信息
                            case AFN10H.F6: Format_Data_Afn10F6(frame, pro376); break;
                            //查询从节点ID 号信息
                            case AFN10H.F7: Format_Data_Afn10F7(frame, pro376); break;

                            //查询HPLC载波模块从节点信息
                            case AFN10H.F20: Format_Data_Afn10F20(frame, pro376); break;
                            //查询网络拓扑关系
                            case AFN10H.F21: Format_Data_Afn10F21(frame, pro376); break;
                            //查询相线信息
                            case AFN10H.F31: Format_Data_Afn10F31(frame, pro376); break;
                            //查询设备ID信息  
                            case AFN10H.F40: Format_Data_Afn10F40(frame, pro376); break;

                            //查询微功率无线从节点信息
                            case AFN10H.F101: Format_Data_Afn10F101(frame, pro376); break;
                            //查询HPLC载波模块节点信息
                            case AFN10H.F104: Format_Data_Afn10F104(frame, pro376); break;
                            //查询宽带载波芯片信息
                            case AFN10H.F112: Format_Data_Afn10F112(frame, pro376); break;

                            default:
                                break;
                        }
                        break;
                    //控制
                    case 0x11:
                        // Fn 1 to 5 and 100 have builders under AFN 0x11; the Fn 4 builder returns
                        // nothing, which does not matter here because the result is not used.
                        switch (pro376.ProPara.Fn)
                        {
                            //添加从节点
                            case 1: Format_Data_Afn11F1(frame, pro376); break;
                            //删除从节点
                            case 2: Format_Data_Afn11F2(frame, pro376); break;
                            //设置从节点固定中继路径
                            case 3: Format_Data_Afn11F3(frame, pro376); break;
                            //设置工作模式
                            case 4: Format_Data_Afn11F4(frame, pro376); break;
                            //激活从节点主动注册
                            case 5: Format_Data_Afn11F5(frame, pro376); break;
                            //设置网络规模 
                            case 100: Format_Data_Afn11F100(frame, pro376); break;

                            default:
                                break;
                        }
                        break;


                    // Any AFN not listed leaves the data unit empty; the CS and length steps still
                    // run.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Builders that do not catch their own errors end here; bytes they appended before
                // the throw stay in frame.
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议根据AFN和FN组帧异常: " + ex.Message);
            }

            return frame;
        }
        /// <summary>
        /// 格式化CS
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_CS(List<byte> frame)
        {
            // A byte accumulator: in the default unchecked context each addition wraps modulo 256.
            // Example: 0x41 and 0xC0 sum to 0x101, so CSum is 0x01.
            byte CSum = 0;
            try
            {
                // The sum covers every byte present at this point, that is C through the data
                // unit, because the 0x68 start and the length bytes are only inserted afterwards
                // by Format_Length.
                for (int i = 0; i < frame.Count; i++)
                {
                    CSum += frame[i];
                }
                // The checksum becomes the last body byte; Format_Length then adds 0x16 after it.
                frame.Add(CSum);
            }
            catch (Exception ex)
            {
                // Only logs: nothing is shown on the form and no checksum byte is added on
                // failure.
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
            }
            finally
            {

            }
            return frame;
        }
        /// <summary>
        /// 格式化L
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Length(List<byte> frame)
        {
            try
            {
                // The four extra bytes are the 0x68 start, the two length bytes and the 0x16 end,
                // all still to be added. Example: a frame with no address and an empty data unit
                // holds C, six info bytes, AFN, two DT bytes and CS, which is 11 bytes, so L is
                // 15, sent as 0x0F, 0x00.
                int frameLen = frame.Count + 4;
                // The low byte is inserted first, at index 1.
                int lenLow = frameLen & 0xff;
                int lenHigh = frameLen >> 8;

                // Inserts must run in this order: 0x68 at index 0 first, so that index 1 and index
                // 2 then fall right after it.
                frame.Insert(0, 0x68);
                // Convert.ToByte throws when frameLen >> 8 exceeds 255, that is for frames of 65536
                // bytes or more. The catch then leaves the frame without an end byte and possibly
                // without length bytes.
                frame.Insert(1, Convert.ToByte(lenLow));
                frame.Insert(2, Convert.ToByte(lenHigh));
                // Appended after the length inserts, so the 0x16 end byte follows the checksum.
                frame.Add(0x16);
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
            }
            finally
            {

            }
            return frame;
        }
        /// <summary>
        /// 设置信息域R
        /// </summary>
        public bool SetRSection(ProtocolDll pro376)
        {
            bool ret = false;

            // ipro refers to the same ProtocolPara object as pro376.ProPara, so reads through ipro
            // and writes through pro376.ProPara act on one instance.
            ProtocolDll.ProtocolPara ipro = pro376.ProPara;

            try
            {
                // A new six-byte array replaces any previous info field on each call, so values
                // from an earlier frame never leak into this one.
                pro376.ProPara.ByteArrayRinfo = new byte[6];


                int inTemp = 0;
                // Byte 0 packs RouteTag in bit 0, AttachedNodeTag in bit 1, CommunicationModuleTag
                // in bit 2, CollisonTest in bit 3 and RelayLevel from bit 4 up, without masking.
                // Example: RouteTag 1, CommunicationModuleTag 1, RelayLevel 2 gives 0x01 | 0x04 |
                // 0x20 = 0x25.
                pro376.ProPara.ByteArrayRinfo[inTemp] = ipro.ClassRinfoDownline.RouteTag;
                pro376.ProPara.ByteArrayRinfo[inTemp] |= (byte)(ipro.ClassRinfoDownline.AttachedNodeTag << 1);
                pro376.ProPara.ByteArrayRinfo[inTemp] |= (byte)(ipro.ClassRinfoDownline.CommunicationModuleTag << 2);
                pro376.ProPara.ByteArrayRinfo[inTemp] |= (byte)(ipro.ClassRinfoDownline.CollisonTest << 3);
                pro376.ProPara.ByteArrayRinfo[inTemp++] |= (byte)(ipro.ClassRinfoDownline.RelayLevel << 4);


                pro376.ProPara.ByteArrayRinfo[inTemp] = 0x00;
                // Byte 1 holds ChannelTag in the low bits and CorrectionCodeTag shifted into bit 4
                // and above.
                pro376.ProPara.ByteArrayRinfo[inTemp] = ipro.ClassRinfoDownline.ChannelTag;
                pro376.ProPara.ByteArrayRinfo[inTemp++] |= (byte)(ipro.ClassRinfoDownline.CorrectionCodeTag << 4);

                // Byte 2 is ExpectedRespondBytesNumber as given.
                pro376.ProPara.ByteArrayRinfo[inTemp++] = ipro.ClassRinfoDownline.ExpectedRespondBytesNumber;
                pro376.ProPara.ByteArrayRinfo[inTemp] = 0x00;

                // Bytes 3 and 4 carry Speed low byte first. Example: Speed 9600 (0x2580) gives
                // 0x80, then 0x25.
                pro376.ProPara.ByteArrayRinfo[inTemp++] = (byte)(ipro.ClassRinfoDownline.Speed & 0xff);
                pro376.ProPara.ByteArrayRinfo[inTemp] = 0x00;
                pro376.ProPara.ByteArrayRinfo[inTemp] |= (byte)((ipro.ClassRinfoDownline.Speed & 0xff00) >> 8);
                // SpeedUnitTag is ORed into bit 7 of byte 4, so Speed must stay below 0x8000;
                // otherwise its top bit merges with the unit flag. Example: Speed 9600 with
                // SpeedUnitTag 1 gives 0x25 | 0x80 = 0xA5.
                pro376.ProPara.ByteArrayRinfo[inTemp++] |= (byte)(ipro.ClassRinfoDownline.SpeedUnitTag << 7);

                // Byte 5 is PackageFrameCount.
                pro376.ProPara.ByteArrayRinfo[inTemp] = ipro.ClassRinfoDownline.PackageFrameCount;

                // Reached only when all six bytes were written; any exception above leaves ret
                // false.
                ret = true;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议设置信息域部分内容异常: " + ex.Message);
            }
            finally
            {
            }
            return ret;
        }
        #region AFN=00H 确认与否认

        #region 电网376.1下行
        /// <summary>
        /// 确认
        /// </summary>
        /// <param name="frame"></param>
        public List<byte> Format_Data_Afn00F1(List<byte> frame, ProtocolDll pro376)
        {
            try
            {
                // A fixed six-byte body, four 0xFF followed by two 0x00, with nothing taken from
                // pro376.
                frame.Add(0xff);
                frame.Add(0xff);
                frame.Add(0xff);
                frame.Add(0xff);
                frame.Add(0x00);
                frame.Add(0x00);
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议确认帧组帧异常: " + ex.Message);
            }
            return frame;
        }
        /// <summary>
        /// 否认
        /// </summary>
        /// <param name="frame"></param>
        public List<byte> Format_Data_Afn00F2(List<byte> frame, ProtocolDll pro376)
        {

            try
            {
                // The explicit cast keeps only the low eight bits of ErrorStatusWord.
                frame.Add((byte)pro376.StuAFN00F2Down.ErrorStatusWord);
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议否认帧组帧异常: " + ex.Message);
            }
            return frame;
        }
        #endregion 电网376.1

        #endregion AFN=00H 确认与否认

        #region AFN=02H 数据转发

        /// <summary>
        ///转发通信协议数据帧
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn02F1(List<byte> frame, ProtocolDll pro376)
        {
            try
            {
                byte[] tempData = null;
                // Body layout: CommuType, MessageLength, then the message bytes.
                frame.Add(pro376.StuAFN02F1Down.CommuType);
                

                // The length byte is taken from MessageLength as set by the caller, not counted
                // from ByteArrayMessageData, so the two must be filled consistently.
                frame.Add(pro376.StuAFN02F1Down.MessageLength);
                tempData = pro376.StuAFN02F1Down.ByteArrayMessageData;
                // The append runs inside the callback passed to SdkCommon.Basic_form_empty, so
                // whether the message bytes are added is decided by that helper.
                SdkCommon.Basic_form_empty(ref tempData, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate ()
                {
                    frame.AddRange(tempData);
                });
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议转发通信协议数据帧组帧异常: " + ex.Message);
            }


            return frame;
        }


        #endregion AFN=02H 数据转发

        #region 配置参数（AFN=03H）

        /// <summary>
        /// 查询从节点侦听信息
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn03F3(List<byte> frame, ProtocolDll pro376)
        {
            try
            {
                // Two single bytes: StartNodePoint, then NodeNumber.
                frame.Add(pro376.StuAFN03F3Down.StartNodePoint);
                frame.Add(pro376.StuAFN03F3Down.NodeNumber);
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议从节点侦听信息组帧异常: " + ex.Message);
            }
            return frame;
        }

        /// <summary>
        /// 查询主节点干扰状态
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn03F6(List<byte> frame, ProtocolDll pro376)
        {

            try
            {
                // A one-byte body holding DurationTime.
                frame.Add(pro376.StuAFN03F6Down.DurationTime);
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议查询主节点干扰状态组帧异常: " + ex.Message);
            }
            return frame;
        }

        /// <summary>
        /// 查询通信延时相关的广播时长
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn03F9(List<byte> frame, ProtocolDll pro376)
        {
            try
            {
                byte[] tempData = null;
                // Same layout as the AFN 0x02 Fn 1 body: CommuType, a caller-supplied
                // MessageLength, then the message bytes through Basic_form_empty.
                frame.Add(pro376.StuAFN03F9Down.CommuType);
                

                frame.Add(pro376.StuAFN03F9Down.MessageLength);
                tempData = pro376.StuAFN03F9Down.ByteArrayMessageData;
                SdkCommon.Basic_form_empty(ref tempData, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate ()
                {
                    frame.AddRange(tempData);
                });
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议查询通信延时相关的广播时长组帧异常: " + ex.Message);
            }


            return frame;
        }

        /// <summary>
        /// 查询本地通信模块AFN索引
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn03F11(List<byte> frame, ProtocolDll pro376)
        {

            try
            {
                // A one-byte body holding AfnFunctionCode.
                frame.Add(pro376.StuAFN03F11Down.AfnFunctionCode);
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议查询本地通信模块AFN索引组帧异常: " + ex.Message);
            }
            return frame;
        }

        /// <summary>
        /// 读取CCO发射功率
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_AfnF3F48(List<byte> frame, ProtocolDll pro376)
        {

            try
            {
                // A fixed seven-byte body: 0x04 followed by the band numbers 0 to 5; no caller
                // data is read.
                frame.Add(0x04);
                for (int i = 0; i < 6; i++)
                {
                    frame.Add((byte)i); //频段
                }

            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议读取CCO发射功率组帧异常: " + ex.Message);
            }

            return frame;
        }
        #endregion AFN=03H 数据转发

        #region AFN=04H 控制命令

        /// <summary>
        /// 发送测试
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn04F1(List<byte> frame, ProtocolDll pro376)
        {

            try
            {
                // A one-byte body holding DurationTime.
                frame.Add(pro376.StuAFN04F1Down.DurationTime);
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议发送测试组帧异常: " + ex.Message);
            }
            return frame;
        }
        /// <summary>
        /// 本地通信模块报文通信测试
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn04F3(List<byte> frame, ProtocolDll pro376)
        {

            try
            {
                byte[] tempData = null;
                // Body layout: Rate, six-byte destination address, CommuType, MessageLength,
                // message bytes; MessageLength is not derived from the message array.
                frame.Add(pro376.StuAFN04F3Down.Rate);

                // DesAddr is parsed as hex text and passed to Basic_check_enough_space with a
                // required size of 6; the callback flips the byte order with Array.Reverse before
                // appending.
                tempData = SdkCommon.HexStringToBuffer(pro376.StuAFN04F3Down.DesAddr, 16);
                SdkCommon.Basic_check_enough_space(ref tempData, 6, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate ()
                {
                    Array.Reverse(tempData);
                    frame.AddRange(tempData);
                });
                frame.Add(pro376.StuAFN04F3Down.CommuType);
                frame.Add(pro376.StuAFN04F3Down.MessageLength);
                tempData = pro376.StuAFN04F3Down.ByteArrayMessageData;
                SdkCommon.Basic_form_empty(ref tempData, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate ()
                {
                    frame.AddRange(tempData);
                });
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议本地通信模块报文通信测试组帧异常: " + ex.Message);
            }


            return frame;
        }


        #endregion AFN=04H 数据转发

        #region AFN=05H 控制命令

        /// <summary>
        /// 设置主节点地址
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn05F1(List<byte> frame, ProtocolDll pro376)
        {

            try
            {
                // StrAddress goes through the same path as other addresses: hex parse, six-byte
                // size check, then Array.Reverse before appending.
                byte[] tempData = SdkCommon.HexStringToBuffer(pro376.StuAFN05F1Down.StrAddress, 16);
                SdkCommon.Basic_check_enough_space(ref tempData, 6, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate ()
                {
                    Array.Reverse(tempData);
                    frame.AddRange(tempData);
                });
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议设置主节点地址组帧异常: " + ex.Message);
            }
            return frame;
        }

        /// <summary>
        /// 设置允许/禁止从节点主动上报
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn05F2(List<byte> frame, ProtocolDll pro376)
        {

            try
            {
                // A one-byte body holding Enable.
                frame.Add(pro376.StuAFN05F2Down.Enable);
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议设置允许/禁止从节点上报组帧异常: " + ex.Message);
            }
            return frame;
        }

        /// <summary>
        /// 启动广播
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn05F3(List<byte> frame, ProtocolDll pro376)
        {
            try
            {

                byte[] tempData = null;
                // ControlWord is always written; with no packet content the body is this single
                // byte, with no zero length byte after it.
                frame.Add(pro376.StuAFN05F3Down.ControlWord);
                if (pro376.StuAFN05F3Down.ByteArrayPacketContent != null && pro376.StuAFN05F3Down.ByteArrayPacketContent.Length > 0)
                {
                    //后续的报文长度字节数
                    tempData = new byte[] { (byte)pro376.StuAFN05F3Down.ByteArrayPacketContent.Length };
                    // The length byte is the content length cast to byte, so lengths of 256 or
                    // more wrap. Example: 300 bytes of content gives a length byte of 44, while
                    // all 300 bytes are still passed on to Basic_form_empty.
                    SdkCommon.Basic_check_enough_space(ref tempData, 1, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate ()
                    {
                        frame.AddRange(tempData);
                    });

                    // 报文内容
                    tempData = pro376.StuAFN05F3Down.ByteArrayPacketContent;
                    SdkCommon.Basic_form_empty(ref tempData, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate ()
                    {
                        frame.AddRange(tempData);
                    });

                }

                
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议启动广播组帧异常: " + ex.Message);
            }
            finally
            {
            }
            return frame;
        }

        /// <summary>
        /// 数据转发节点响应超时等待时间
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn05F4(List<byte> frame, ProtocolDll pro376)
        {

            try
            {
                // A one-byte body holding OverTime.
                frame.Add(pro376.StuAFN05F4Down.OverTime);
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议设置从节点监控最大超时时间组帧异常: " + ex.Message);
            }
            return frame;
        }

        /// <summary>
        /// 设置无线通信参数
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn05F5(List<byte> frame, ProtocolDll pro376)
        {
            try
            {
                // Two bytes: Channel, then TransmittedPower.
                frame.Add(pro376.StuAFN05F5Down.Channel);
                frame.Add(pro376.StuAFN05F5Down.TransmittedPower);
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议设置无线通信参数组帧异常: " + ex.Message);
            }
            return frame;
        }

        /// <summary>
        /// 设置允许/禁止台区识别
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn05F6(List<byte> frame, ProtocolDll pro376)
        {

            try
            {
                // A one-byte body holding Enable.
                frame.Add(pro376.StuAFN05F6Down.Enable);
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议设置允许/禁止台区识别组帧异常: " + ex.Message);
            }
            return frame;
        }


        /// <summary>
        /// 设置宽带载波通信参数
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn05F16(List<byte> frame, ProtocolDll pro376)
        {
            try
            {
                // A one-byte body holding Band.
                frame.Add(pro376.StuAFN05F16Down.Band);
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议设置宽带载波通信参数组帧异常: " + ex.Message);
            }
            return frame;
        }


        /// <summary>
        /// 设置无线频段
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn05F17(List<byte> frame, ProtocolDll pro376)
        {

            try
            {
                // Two bytes: modulationManner, then channelNum.
                frame.Add(pro376.StuAFN05F17Down.modulationManner);
                frame.Add(pro376.StuAFN05F17Down.channelNum);
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议设置无线频段组帧异常: " + ex.Message);
            }
            return frame;
        }

        /// <summary>
        /// 设置MAC地址
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn05F54(List<byte> frame, ProtocolDll pro376)
        {
            try
            {
                // StrAddress is parsed as hex, checked for six bytes, reversed and appended.
                byte[] tempData = SdkCommon.HexStringToBuffer(pro376.StuAFN05F54Down.StrAddress, 16);
                SdkCommon.Basic_check_enough_space(ref tempData, 6, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate ()
                {
                    Array.Reverse(tempData);
                    frame.AddRange(tempData);
                });
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议设置MAC地址组帧异常: " + ex.Message);
            }
            return frame;
        }

        #endregion AFN=05H 控制命令

        /// <summary>
        /// 设置场强门限
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn05F100(List<byte> frame, ProtocolDll pro376)
        {

            try
            {
                // A one-byte body holding FieldIntensityThreshold.
                frame.Add(pro376.StuAFN05F100Down.FieldIntensityThreshold);
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议设置场强门限组帧异常: " + ex.Message);
            }
            return frame;
        }

        /// <summary>
        /// 设置中心时间
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn05F101(List<byte> frame, ProtocolDll pro376)
        {

            try
            {
                // Six time bytes sent seconds first and year last, each appended exactly as stored
                // in StuAFN05F101Down.
                frame.Add(pro376.StuAFN05F101Down.BcdSecond);
                frame.Add(pro376.StuAFN05F101Down.BcdMinute);
                frame.Add(pro376.StuAFN05F101Down.BcdHour);
                frame.Add(pro376.StuAFN05F101Down.BcdDay);
                frame.Add(pro376.StuAFN05F101Down.BcdMonth);
                frame.Add(pro376.StuAFN05F101Down.BcdYear);
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议设置中心时间组帧异常: " + ex.Message);
            }
            return frame;
        }

        #region AFN=10H 查询

        /// <summary>
        /// 查询从节点信息
        /// </summary>
        /// <param name="frame"></param>
        public List<byte> Format_Data_Afn10F2(List<byte> frame, ProtocolDll pro376)
        {

            try
            {
                // NodeBegin is split low byte first. Convert.ToByte throws when NodeBegin >> 8
                // exceeds 255. Example: 70000 (0x11170) appends 0x70, then throws on 0x111.
                frame.Add(Convert.ToByte(pro376.StuAFN10F2Down.NodeBegin & 0xff));
                frame.Add(Convert.ToByte(pro376.StuAFN10F2Down.NodeBegin >> 8));
                frame.Add(Convert.ToByte(pro376.StuAFN10F2Down.SendFrameCount));
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议查询从节点信息组帧异常: " + ex.Message);
                // The three zeros follow any bytes already appended, so a throw after the low byte
                // leaves four data bytes, 0x70, 0x00, 0x00, 0x00 in the example above.
                frame.Add(0x00);
                frame.Add(0x00);
                frame.Add(0x00);
            }
            return frame;
        }

        /// <summary>
        ///指定从节点的上一级中继路由信息
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn10F3(List<byte> frame, ProtocolDll pro376)
        {

            try
            {
                // SlaveNodeAddr is parsed as hex, checked for six bytes, reversed and appended.
                byte[] tempData = SdkCommon.HexStringToBuffer(pro376.StuAFN10F3Down.SlaveNodeAddr, 16);
                SdkCommon.Basic_check_enough_space(ref tempData, 6, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate ()
                {
                    Array.Reverse(tempData);
                    frame.AddRange(tempData);
                });

            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议指定从节点的上一级中继路由信息组帧异常: " + ex.Message);
            }
            return frame;
        }

        /// <summary>
        /// 查询未抄读成功的从节点信息
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn10F5(List<byte> frame, ProtocolDll pro376)
        {

            try
            {
                // "x4" writes at least four lowercase hex digits. Example: 258 becomes "0102",
                // whose two parsed bytes are then flipped by Array.Reverse. Values above 65535
                // produce more than four digits.
                byte[] tempData = SdkCommon.HexStringToBuffer(pro376.StuAFN10F5Down.SlaveNodeNO.ToString("x4"), 16);
                SdkCommon.Basic_check_enough_space(ref tempData, 2, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate ()
                {
                    Array.Reverse(tempData);
                    frame.AddRange(tempData);
                });
                // The explicit cast keeps only the low eight bits of TotalSlaveNodeNum.
                frame.Add((byte)pro376.StuAFN10F5Down.TotalSlaveNodeNum);

                return frame;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议查询未抄读成功的从节点信息组帧异常: " + ex.Message);
                // Returning null signals failure, but any bytes already added stay in frame; the
                // caller in Format_Data ignores the return value.
                return null;
            }
        }

        /// <summary>
        /// 查询主动注册的从节点信息
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn10F6(List<byte> frame, ProtocolDll pro376)
        {

            try
            {
                // Same two-byte start number and one-byte count layout as the unread-node query.
                byte[] tempData = SdkCommon.HexStringToBuffer(pro376.StuAFN10F6Down.SlaveNodeNO.ToString("x4"), 16);
                SdkCommon.Basic_check_enough_space(ref tempData, 2, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate ()
                {
                    Array.Reverse(tempData);
                    frame.AddRange(tempData);
                });
                frame.Add((byte)pro376.StuAFN10F6Down.TotalSlaveNodeNum);

                return frame;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议查询主动注册的从节点信息组帧异常: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 查询从节点ID号信息
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn10F7(List<byte> frame, ProtocolDll pro376)
        {
            try
            {
                // "X4" gives uppercase digits, which parse to the same bytes as "x4".
                byte[] tempData = SdkCommon.HexStringToBuffer(pro376.StuAFN10F7Down.SlaveNodeStartNo.ToString("X4"), 16);
                SdkCommon.Basic_check_enough_space(ref tempData, 2, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate ()
                {
                    Array.Reverse(tempData);
                    frame.AddRange(tempData);
                });
                frame.Add((byte)pro376.StuAFN10F7Down.SlaveNodeNum);

                return frame;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议查询从节点ID号信息组帧异常: " + ex.Message);
                return null;
            }
        }


        /// <summary>
        /// 查询HPLC载波模块从节点信息
        /// </summary>
        /// <param name="frame"></param>
        public List<byte> Format_Data_Afn10F20(List<byte> frame, ProtocolDll pro376)
        {

            try
            {
                // Masking with 0xFF and 0xFF00 before shifting keeps both start-number bytes
                // between 0 and 255, so only the NodeNumber conversion can throw, when it exceeds
                // 255.
                frame.Add(Convert.ToByte(pro376.StuAFN10F20Down.NodeStartNo & 0xff));
                frame.Add(Convert.ToByte((pro376.StuAFN10F20Down.NodeStartNo & 0xff00) >> 8));
                frame.Add(Convert.ToByte(pro376.StuAFN10F20Down.NodeNumber));
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"查询双模网络拓扑信息组帧异常: " + ex.Message);
            }
            return frame;
        }

        /// <summary>
        /// 查询网络拓扑关系
        /// </summary>
        /// <param name="frame"></param>
        public List<byte> Format_Data_Afn10F21(List<byte> frame, ProtocolDll pro376)
        {
            try
            {
                frame.Add(Convert.ToByte(pro376.StuAFN10F21Down.NodeStartNo & 0xff));
                frame.Add(Convert.ToByte((pro376.StuAFN10F21Down.NodeStartNo & 0xff00) >> 8));
                frame.Add(Convert.ToByte(pro376.StuAFN10F21Down.NodeNumber));

            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议查询网络拓扑信息组帧异常: " + ex.Message);
            }
            return frame;
        }

        /// <summary>
        /// 查询相线信息AFN10F31
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn10F31(List<byte> frame, ProtocolDll pro376)
        {
            try
            {
                // BitConverter.GetBytes uses the machine byte order (BitConverter.IsLittleEndian),
                // low byte first on little-endian hosts, and is not reversed. The array length
                // follows the declared type of NodeStartNo, which Basic_check_enough_space checks
                // against 2.
                byte[] tempData = BitConverter.GetBytes(pro376.StuAFN10F31Down.NodeStartNo);
                SdkCommon.Basic_check_enough_space(ref tempData, 2, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate ()
                {
                    frame.AddRange(tempData);
                });

                // The node count byte follows the start number.
                frame.Add(pro376.StuAFN10F31Down.NodeNumber);
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议查询相线信息组帧异常: " + ex.Message);
            }
            return frame;
        }

        /// <summary>
        /// 查询ID信息
        /// </summary>
        /// <param name="frame"></param>
        public List<byte> Format_Data_Afn10F40(List<byte> frame, ProtocolDll pro376)
        {

            try
            {
                byte[] tempData = null;
                // Body layout: DeviceType, six-byte reversed NodeAddress, IdType.
                frame.Add(pro376.StuAFN10F40Down.DeviceType);

                tempData = SdkCommon.HexStringToBuffer(pro376.StuAFN10F40Down.NodeAddress, 16);
                SdkCommon.Basic_check_enough_space(ref tempData, 6, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate ()
                {
                    Array.Reverse(tempData);
                    frame.AddRange(tempData);
                });
                // IdType closes the body after the address.
                frame.Add(pro376.StuAFN10F40Down.IdType);
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议查询ID信息组帧异常: " + ex.Message);
            }
            return frame;
        }


        /// <summary>
        /// 查询微功率无线从节点信息
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn10F101(List<byte> frame, ProtocolDll pro376)
        {

            try
            {
                // Same three-byte layout as the other node-range queries: start number low, start
                // number high, count.
                frame.Add(Convert.ToByte(pro376.StuAFN10F101Down.NodeStartNo & 0xff));
                frame.Add(Convert.ToByte((pro376.StuAFN10F101Down.NodeStartNo & 0xff00) >> 8));
                frame.Add(Convert.ToByte(pro376.StuAFN10F101Down.NodeNumber));
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议查询微功率无线从节点信息组帧异常: " + ex.Message);
            }
            return frame;
        }

        /// <summary>
        /// 查询HPLC载波模块节点信息
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn10F104(List<byte> frame, ProtocolDll pro376)
        {

            try
            {
                // Same three-byte start-and-count layout; NodeNumber above 255 makes
                // Convert.ToByte throw.
                frame.Add(Convert.ToByte(pro376.StuAFN10F104Down.NodeStartNo & 0xff));
                frame.Add(Convert.ToByte((pro376.StuAFN10F104Down.NodeStartNo & 0xff00) >> 8));
                frame.Add(Convert.ToByte(pro376.StuAFN10F104Down.NodeNumber));
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议查询HPLC载波模块节点信息组帧异常: " + ex.Message);
            }
            return frame;
        }

        /// <summary>
        /// 查询宽带载波芯片信息
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn10F112(List<byte> frame, ProtocolDll pro376)
        {
            try
            {
                // NodeBegin uses GetBytes in machine order without reversal, like the phase-line
                // query, then a one-byte frame count.
                byte[] tempData = BitConverter.GetBytes(pro376.StuAFN10F112Down.NodeBegin);
                SdkCommon.Basic_check_enough_space(ref tempData, 2, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate ()
                {
                    frame.AddRange(tempData);
                });
                // The explicit cast keeps only the low eight bits of SendFrameCount.
                frame.Add((byte)pro376.StuAFN10F112Down.SendFrameCount);
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议查询宽带载波芯片信息组帧异常: " + ex.Message);
            }
            return frame;
        }

        #endregion AFN=10H 查询



        #region AFN=11H 控制
        /// <summary>
        /// 添加从节点
        /// </summary>
        /// <param name="frame"></param>
        public List<byte> Format_Data_Afn11F1(List<byte> frame, ProtocolDll pro376)
        {
            try
            {
                // The count byte comes from SendNodeNum, which also bounds the loop;
                // Convert.ToByte throws above 255.
                frame.Add(Convert.ToByte(pro376.StuAFN11F1Down.SendNodeNum));
                for (int i = 0; i < pro376.StuAFN11F1Down.SendNodeNum; i++)
                {
                    // Addresses for this command go through the ProData helper object rather than
                    // this class's FormatDataAddr. NodeAddr and ByteArrayTypeCommunication must
                    // each have at least SendNodeNum entries, or the loop throws into the catch.
                    this.ProData.FormatDataAddr(frame, pro376.StuAFN11F1Down.NodeAddr[i]);
                    // Each address is followed by its own communication-type byte.
                    frame.Add(pro376.StuAFN11F1Down.ByteArrayTypeCommunication[i]);
                }
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议添加从节点组帧异常: " + ex.Message);
            }
            return frame;
        }

        /// <summary>
        /// 删除从节点
        /// </summary>
        /// <param name="frame"></param>
        public List<byte> Format_Data_Afn11F2(List<byte> frame, ProtocolDll pro376)
        {
            try
            {
                byte[] tempData = null;

                // The count byte is NodeNum as given, while the loop runs over
                // ListStrNodeAddr.Count, so the byte matches the addresses only if the caller sets
                // both alike.
                frame.Add(pro376.StuAFN11F2Down.NodeNum);

                for(int i = 0; i < pro376.StuAFN11F2Down.ListStrNodeAddr.Count; i ++)
                {
                    // A fresh six-byte buffer per address keeps bytes from the previous address
                    // out of the next one.
                    tempData = new byte[6];
                    SdkCommon.ConvertStringToHexArray(pro376.StuAFN11F2Down.ListStrNodeAddr[i], ref tempData);
                        SdkCommon.Basic_check_enough_space(ref tempData, 6, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate ()
                        {
                            Array.Reverse(tempData);
                            frame.AddRange(tempData);
                        });
                }
              
               
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议删除从节点组帧异常: " + ex.Message);
            }
            return frame;
        }

        /// <summary>
        /// 设置从节点固定中继路径
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn11F3(List<byte> frame, ProtocolDll pro376)
        {
            try
            {
                // The target node address comes first, then the relay level, then one six-byte
                // address per relay.
                byte[] tempData = SdkCommon.HexStringToBuffer(pro376.StuAFN11F3Down.NodeAddr, 16);
                SdkCommon.Basic_check_enough_space(ref tempData, 6, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate ()
                {
                    Array.Reverse(tempData);
                    frame.AddRange(tempData);
                });
                // RelayLevel is written as given; the number of relay addresses that follow comes
                // from the array length, not from this byte.
                frame.Add(pro376.StuAFN11F3Down.RelayLevel);
                for (int i = 0; i < pro376.StuAFN11F3Down.StrArrayRelaySubNodeAddr.Length; i++)
                {
                    tempData = SdkCommon.HexStringToBuffer(pro376.StuAFN11F3Down.StrArrayRelaySubNodeAddr[i], 16);
                    SdkCommon.Basic_check_enough_space(ref tempData, 6, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate ()
                    {
                        Array.Reverse(tempData);
                        frame.AddRange(tempData);
                    });
                }
              
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议设置从节点固定中继路径组帧异常: " + ex.Message);
            }
            return frame;
        }

        /// <summary>
        /// 设置工作模式
        /// </summary>
        /// <param name="frame"></param>
        private void Format_Data_Afn11F4(List<byte> frame, ProtocolDll pro376)
        {
            try
            {
                byte[] tempData = null;
                // ErrorCorrectCode is written as binary text padded to four digits. PadLeft never
                // shortens text, so values above 15 give more than four digits.
                string strTemp = Convert.ToString(pro376.StuAFN11F4Down.WorkModel.ErrorCorrectCode, 2).PadLeft(4, '0');
                // The eight binary digits are the four code bits, two zero bits, RegistWork and
                // WorkState. Example: code 3, RegistWork 1, WorkState 0 gives "00110010" = 0x32.
                // RegistWork and WorkState must be 0 or 1, or the base-2 parse throws.
                string strWorkModel = strTemp + "00" + pro376.StuAFN11F4Down.WorkModel.RegistWork.ToString("d1") + pro376.StuAFN11F4Down.WorkModel.WorkState.ToString("d1");
                // Parsing more than eight binary digits overflows Convert.ToByte and lands in the
                // catch with no byte added.
                frame.Add(Convert.ToByte(strWorkModel, 2));

                // RateFormat becomes the top bit of a 16-bit value and Rate fills the lower 15
                // bits. Example: RateFormat 1, Rate 9600 gives 0xA580, which is then written as
                // hex text, parsed, reversed and appended.
                string rateTemp = pro376.StuAFN11F4Down.RateFormat.ToString("d1") +
                   Convert.ToString(pro376.StuAFN11F4Down.Rate, 2).PadLeft(15, '0');
                // "x4" gives at least four digits; a Rate at or above 0x8000 lengthens the binary
                // text and pushes the value past 16 bits.
                rateTemp = Convert.ToInt32(rateTemp, 2).ToString("x4");
                tempData = SdkCommon.HexStringToBuffer(rateTemp, 16);
                SdkCommon.Basic_check_enough_space(ref tempData, 2, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate ()
                {
                    Array.Reverse(tempData);
                    frame.AddRange(tempData);
                });

            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议设置工作模式组帧异常: " + ex.Message);
            }
        }

        /// <summary>
        /// 激活从节点主动注册
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn11F5(List<byte> frame, ProtocolDll pro376)
        {
            try
            {
                byte[] tempData = null;
                // DateTime.Parse uses the current culture; unparsable text throws and the method
                // returns null without adding any time bytes.
                DateTime tempDt = DateTime.Parse(pro376.StuAFN11F5Down.StartDateTime);
                // Builds twelve decimal digits: two-digit year, then month, day, hour, minute and
                // second, each padded to two places.
                string timeTemp = tempDt.Year.ToString("d4").Substring(2) + tempDt.Month.ToString("d2") + tempDt.Day.ToString("d2") + tempDt.Hour.ToString("d2") + tempDt.Minute.ToString("d2") + tempDt.Second.ToString("d2");
                // Parsing the decimal digits as hex turns each pair into one BCD byte. Example:
                // minute 30 becomes the byte 0x30.
                tempData = SdkCommon.HexStringToBuffer(timeTemp, 16);
                SdkCommon.Basic_check_enough_space(ref tempData, 6, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate ()
                {
                    // After Array.Reverse the time is sent seconds first and year last, the same
                    // order the clock-setting command uses.
                    Array.Reverse(tempData);
                    frame.AddRange(tempData);
                });

                // DurationTime uses GetBytes in machine order with no reversal, checked against 2
                // bytes.
                tempData = BitConverter.GetBytes(pro376.StuAFN11F5Down.DurationTime);
                SdkCommon.Basic_check_enough_space(ref tempData, 2, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate ()
                {
                    frame.AddRange(tempData);
                });

                // Two single bytes close the body: retransmission count, then the random wait
                // time-slice count.
                frame.Add(pro376.StuAFN11F5Down.SlaveNodeRetransTime);
                frame.Add(pro376.StuAFN11F5Down.RandomWaitTimeSliceCount);

                return frame;

            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议激活从节点主动注册组帧异常: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 设置网络规模
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn11F100(List<byte> frame, ProtocolDll pro376)
        {
            try
            {
                // NetworkModel is written as four hex digits, parsed and reversed into the
                // two-byte body.
                byte[] tempData = SdkCommon.HexStringToBuffer(pro376.StuAFN11F100Down.NetworkModel.ToString("X4"), 16);
                SdkCommon.Basic_check_enough_space(ref tempData, 2, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate ()
                {
                    Array.Reverse(tempData);
                    frame.AddRange(tempData);
                });

                return frame;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议设置网络规模组帧异常: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 设置CCO发射功率
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_AfnF5F48(List<byte> frame, ProtocolDll pro376)
        {

            try
            {
                // Body is 0x06 followed by six band and power pairs, thirteen bytes in all.
                frame.Add(0x06);
                for (int i = 0; i < 6; i++)
                {
                    frame.Add((byte)i); //频段
                    // BandSendPower needs at least six entries; a shorter array throws inside the
                    // loop, leaving the pairs already appended in frame and returning null.
                    frame.Add(pro376.StuAFNF5F48Down.BandSendPower[i]); //功率
                }

                return frame;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议设置CCO发射功率组帧异常: " + ex.Message);
                return null;
            }
        }


        /// <summary>
        /// 设置资产编号
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_AfnF5F52(List<byte> frame, ProtocolDll pro376)
        {

            try
            {
                byte[] tempData = null;

                // AssetNumber is first turned into hex text by SdkCommon.AsciiToHEX and then
                // parsed into bytes.
                string strTmp = SdkCommon.AsciiToHEX(pro376.StuAFNF5F52Down.AssetNumber);
                tempData = SdkCommon.HexStringToBuffer(strTmp, 16);

                // The checksum covers the first 24 bytes and is taken before the array is handed
                // to Basic_check_enough_space, so an array shorter than 24 bytes throws here and
                // nothing is appended.
                byte checkSum = SYS_STOR_GetFieldCheckSum(tempData, 24);
                SdkCommon.Basic_check_enough_space(ref tempData, 24, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate ()
                {
                    frame.AddRange(tempData);
                });
                // The check byte follows the 24 asset bytes.
                frame.Add(checkSum);

                return frame;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议设置资产编号组帧异常: " + ex.Message);
                return null;
            }
        }
        /// <summary>
        /// Check byte = (byte sum + byte XOR) XOR 0x5A over the first len bytes, with the sum
        /// wrapping modulo 256. Example: bytes 0x01 and 0x02 give sum 3 and XOR 3, so 6 ^ 0x5A =
        /// 0x5C. len must not exceed data.Length.
        /// </summary>
        public byte SYS_STOR_GetFieldCheckSum(byte[] data, int len)
        {
            byte sum = 0;
            byte xor = 0;

            for (int i = 0; i < len; i++)
            {
                sum += data[i];
                xor ^= data[i];
            }

            // With len 0 both sum and xor stay 0, so the result is 0x5A.
            byte check = (byte)(sum + xor);
            check ^= 0x5A;
            return check;
        }

        /// <summary>
        /// 设置MAC地址
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_AfnF5F54(List<byte> frame, ProtocolDll pro376)
        {
            try
            {
                // MACAddress is parsed as hex, checked for six bytes, reversed and appended.
                byte[] tempData = SdkCommon.HexStringToBuffer(pro376.StuAFNF5F54Down.MACAddress, 16);
                SdkCommon.Basic_check_enough_space(ref tempData, 6, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate ()
                {
                    Array.Reverse(tempData);
                    frame.AddRange(tempData);
                });

                return frame;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议设置MAC地址组帧异常: " + ex.Message);
                return null;
            }
        }
        #endregion AFN=11H 控制

        #region AFN=13H 路由数据
        /// <summary>
        /// 监控从节点
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn13F1(List<byte> frame, ProtocolDll pro376)
        {
            try
            {
                byte[] tempData = null;

                // Body layout: CommunicationType, DelayRelativeSign, node count, six bytes per
                // node, frame length byte, frame content.
                frame.Add(pro376.StuAFN13F1Down.CommunicationType);
                frame.Add(pro376.StuAFN13F1Down.DelayRelativeSign);
                // NodeCount also bounds the loop, so StrArrayNodeAddr must hold at least that many
                // entries; Convert.ToByte throws for counts above 255.
                frame.Add(Convert.ToByte(pro376.StuAFN13F1Down.NodeCount));
                for (int i = 0; i < pro376.StuAFN13F1Down.NodeCount; i++)
                {
                    // Uses this class's FormatDataAddr, which accepts addresses written with
                    // spaces.
                    this.FormatDataAddr(frame, pro376.StuAFN13F1Down.StrArrayNodeAddr[i]);
                }

                // FrameLength is sent as given and is not compared with the content array.
                frame.Add(Convert.ToByte(pro376.StuAFN13F1Down.FrameLength));
                tempData = pro376.StuAFN13F1Down.ByteArrayFrameContent;
                SdkCommon.Basic_form_empty(ref tempData, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate ()
                {
                    frame.AddRange(tempData);
                });
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议监控从节点组帧异常: " + ex.Message);
            }
            return frame;
        }
        #endregion AFN=13H 路由数据

        #region AFN=14H 请求实时主动上报
        /// <summary>
        /// 路由抄读
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn14F1(List<byte> frame, ProtocolDll pro376)
        {
            try
            {
                byte[] tempData = null;
                // A length byte of 0 is sent when the content is null or empty.
                byte dataContentLength = 0x00;
                frame.Add(pro376.StuAFN14F1Down.ReadSign);
                frame.Add(pro376.StuAFN14F1Down.CommunicationDelayRelatedSign);
               
                if (pro376.StuAFN14F1Down.ByteArrayPacketContent != null && pro376.StuAFN14F1Down.ByteArrayPacketContent.Length > 0)
                {
                    // The cast wraps at 256. Example: 256 bytes of content give a length of 0, and
                    // the content is then skipped entirely.
                    dataContentLength = (byte)pro376.StuAFN14F1Down.ByteArrayPacketContent.Length;
                }

                frame.Add(dataContentLength);

                // Content is appended only when the length byte is nonzero, so the byte and the
                // data stay consistent for content under 256 bytes.
                if (dataContentLength > 0x00)
                {
                    tempData = pro376.StuAFN14F1Down.ByteArrayPacketContent;
                    SdkCommon.Basic_form_empty(ref tempData, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), () => frame.AddRange(tempData));
                }
              
                // The attached-node count is the list count cast to byte, followed by one reversed
                // six-byte address per entry.
                frame.Add((byte)pro376.StuAFN14F1Down.ListStrAttachedNodeAddr.Count);

                for (int i = 0; i < pro376.StuAFN14F1Down.ListStrAttachedNodeAddr.Count; i++)
                {
                    tempData = SdkCommon.HexStringToBuffer(pro376.StuAFN14F1Down.ListStrAttachedNodeAddr[i], 16);
                    SdkCommon.Basic_check_enough_space(ref tempData, 6, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate ()
                    {
                        Array.Reverse(tempData);
                        frame.AddRange(tempData);
                    });
                }
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议路由抄读组帧异常: " + ex.Message);
                // Returns null on failure; bytes appended before the throw stay in frame.
                return null;
            }
            return frame;
        }

        /// <summary>
        /// 路由请求集中器时钟
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn14F2(List<byte> frame, ProtocolDll pro376)
        {
            try
            {
                // The current local clock replaces any time stored earlier in StuAFN14F2Down.
                string thisTimerNow = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // Splitting on '-', ':' and ' ' gives year, month, day, hour, minute and second as
                // six decimal strings.
                string[] tempDateTime = thisTimerNow.Split(new string[] { "-", ":", " " }, StringSplitOptions.RemoveEmptyEntries);

              
                // When the split does not give exactly six parts, the previously stored values are
                // sent unchanged.
                if(tempDateTime!= null && tempDateTime.Length == 6)
                {
                    // Each decimal string is parsed as hex, which yields BCD. Example: minute "45"
                    // becomes the byte 0x45. Only the last two year digits are kept.
                    pro376.StuAFN14F2Down.BcdYear = Convert.ToByte(tempDateTime[0].Substring(2), 16);
                    pro376.StuAFN14F2Down.BcdMonth = Convert.ToByte(tempDateTime[1], 16);
                    pro376.StuAFN14F2Down.BcdDay = Convert.ToByte(tempDateTime[2], 16);
                    pro376.StuAFN14F2Down.BcdHour = Convert.ToByte(tempDateTime[3], 16);
                    pro376.StuAFN14F2Down.BcdMinute = Convert.ToByte(tempDateTime[4], 16);
                    pro376.StuAFN14F2Down.BcdSec = Convert.ToByte(tempDateTime[5], 16);
                }


                // Sent seconds first and year last, from the values just stored back into
                // StuAFN14F2Down.
                frame.Add(pro376.StuAFN14F2Down.BcdSec);
                frame.Add(pro376.StuAFN14F2Down.BcdMinute);
                frame.Add(pro376.StuAFN14F2Down.BcdHour);
                frame.Add(pro376.StuAFN14F2Down.BcdDay);
                frame.Add(pro376.StuAFN14F2Down.BcdMonth);
                frame.Add(pro376.StuAFN14F2Down.BcdYear);


            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议路由请求集中器时钟组帧异常: " + ex.Message);
                return null;
            }
            return frame;
        }

        /// <summary>
        /// 请求依通信延时修正通信数据 
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn14F3(List<byte> frame, ProtocolDll pro376)
        {

            try
            {
                byte[] tempData = null;

                // DataLen is sent as given, not counted from the content array.
                frame.Add(pro376.StuAFN14F3Down.DataLen);
                tempData = pro376.StuAFN14F3Down.ByteArrayCorrectCommunicationDataContent;
                SdkCommon.Basic_form_empty(ref tempData, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate ()
                {
                    frame.AddRange(tempData);
                });

            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议请求依通信延时修正通信数据组帧异常: " + ex.Message);
                return null;
            }
            return frame;
        }

        /// <summary>
        /// 路由请求交采信息(A 相电流、电压、有功功率等)
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn14F4(List<byte> frame, ProtocolDll pro376)
        {

            try
            {
                byte[] tempData = null;
                // Body layout: DataItemType, four-byte DataItemIdentify, item content.
                frame.Add(pro376.StuAFN14F4Down.DataItemType);

                // GetBytes writes the identifier in machine order, without reversal, checked
                // against 4 bytes.
                tempData = BitConverter.GetBytes(pro376.StuAFN14F4Down.DataItemIdentify);
                SdkCommon.Basic_check_enough_space(ref tempData, 4, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate ()
                {
                    frame.AddRange(tempData);
                });
                // The item content follows through Basic_form_empty; its length is not written
                // into the body.
                tempData = pro376.StuAFN14F4Down.ByteArrayDataItemContent;
                SdkCommon.Basic_form_empty(ref tempData, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate ()
                {
                    frame.AddRange(tempData);
                });

            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议路由请求交采信息组帧异常: " + ex.Message);
                return null;
            }
            return frame;
        }
        #endregion AFN=14H 请求实时主动上报


        #region AFN=15H 文件传输
        /// <summary>
        /// 国网传输文件
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_Afn15F1(List<byte> frame, ProtocolDll pro376)
        {
            try
            {
                // Three single bytes, then four arrays appended as they are, in this order.
                frame.Add(pro376.StuAFN15F1Down.FileIdentity);
                frame.Add(pro376.StuAFN15F1Down.FileAttribute);
                frame.Add(pro376.StuAFN15F1Down.FileDirectives);
                // A null array makes AddRange throw ArgumentNullException, ending in the catch
                // with null returned and the earlier bytes left in frame.
                frame.AddRange(pro376.StuAFN15F1Down.FileSegmentNum);
                frame.AddRange(pro376.StuAFN15F1Down.SectionIdentity);
                frame.AddRange(pro376.StuAFN15F1Down.SectionDataLength);
                frame.AddRange(pro376.StuAFN15F1Down.FileData);
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议国网传输文件组帧异常: " + ex.Message);
                return null;
            }
            return frame;
        }
        #endregion AFN=15H 文件传输

        /// <summary>
        /// 并发抄表
        /// </summary>
        /// <param name="frame"></param>
        private List<byte> Format_Data_AfnF1F1(List<byte> frame, ProtocolDll pro376)
        {

            try
            {
                byte[] tempData = null;
                // Body layout: ProtocolType, node count, six bytes per node, two-byte packet
                // length, packet content.
                frame.Add(pro376.StuAFNF1F1Down.ProtocolType);
                // SlaveNodeCount is both the count byte and the loop bound, so SlaveNodeAddr needs
                // at least that many entries.
                frame.Add(pro376.StuAFNF1F1Down.SlaveNodeCount);
                for (int i = 0; i < pro376.StuAFNF1F1Down.SlaveNodeCount; i++)
                {
                    tempData = SdkCommon.HexStringToBuffer(pro376.StuAFNF1F1Down.SlaveNodeAddr[i], 16);
                    SdkCommon.Basic_check_enough_space(ref tempData, 6, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate ()
                    {
                        Array.Reverse(tempData);
                        frame.AddRange(tempData);
                    });
                }

                // PacketLen is written as four hex digits, parsed and reversed into two bytes; it
                // is not derived from the packet content.
                tempData = SdkCommon.HexStringToBuffer(pro376.StuAFNF1F1Down.PacketLen.ToString("x4"), 16);
                SdkCommon.Basic_check_enough_space(ref tempData, 2, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate ()
                {
                    Array.Reverse(tempData);
                    frame.AddRange(tempData);
                });

                // The packet content goes last, through Basic_form_empty.
                tempData = pro376.StuAFNF1F1Down.ByteArrayPacketContent;
                SdkCommon.Basic_form_empty(ref tempData, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate ()
                {
                    frame.AddRange(tempData);
                });

                return frame;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                pro376.form1.DoDisplayToRichBox(@"3762协议并发抄表组帧异常: " + ex.Message);
                return null;
            }

        }
        #region 地址域格式化
        public List<byte> FormatDataAddr(List<byte> frame, string strAddr)
        {

            try
            {
                // Spaces and surrounding whitespace are removed first, so "01 02 03 04 05 06"
                // parses the same as "010203040506".
                string temp = strAddr.Trim().Replace(" ", string.Empty);
                byte[] tempData = SdkCommon.HexStringToBuffer(temp, 16);
                // The six-byte check and Array.Reverse follow the same path as the other address
                // builders.
                SdkCommon.Basic_check_enough_space(ref tempData, 6, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate ()
                {
                    // 逆序发送
                    Array.Reverse(tempData);
                    frame.AddRange(tempData);
                });
            }
            catch (Exception ex)
            {
                // Only logs: this method has no ProtocolDll to report to the form, and a null
                // strAddr ends here with nothing appended.
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
            }
            return frame;
        }
        #endregion 地址域格式化

        /// <summary>
        /// Helper object that formats the node addresses for the add-node command; it is created
        /// with each ProtocolFormat instance.
        /// </summary>
        internal ProtocolFormatData ProData = new ProtocolFormatData();
    }
}
