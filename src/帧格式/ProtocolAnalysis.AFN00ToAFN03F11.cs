/*
 * Decodes the data units of received 3762 upline frames for AFN 00H confirm and deny, AFN 02H
 * forwarded data and AFN 03H F1 to F11 queries, and builds the downlink confirm frame. Each
 * Analysis_ method copies its input, replaces the matching Stu... result object on the ProtocolDll
 * it is given, then makes a chain of SdkCommon.Basic_analysis calls, each given a byte count and a
 * callback that reads tempData into fields. Because byteArrayMsg and tempData are passed by ref
 * through these calls in sequence, call order is the payload's field order, and a count read early
 * (message length, node count, rate count) sizes later reads. Any exception is logged, shown
 * through form1.DoDisplayToRichBox and returned as false, leaving the new result object partly
 * filled. Analysis_AFN3F10 reuses Analysis_AFN3F1 for its embedded vendor block, which also
 * replaces StuAFN03F1Up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace MeterReading.帧格式
{
    public partial class ProtocolAnalysis
    {
        /// <summary>
        /// 下发确认帧
        /// </summary>
        public void Answer(ProtocolDll pro376)
        {
            // Writes a divider and label to the output view before sending, so the outgoing frame
            // appears under its own heading.
            pro376.form1.DisplayOutPut(pro376.StrFrameDivideLineShort + "下发确认帧:");
            // The frame is created from the PFC of the last parsed upline info
            // (pro376.RInfoUplineVal), so it must be called after that info is filled for the
            // frame being answered; true and null are passed unchanged to Create.
            ProtocolSDK.P3762_Afn00F1_Afn00F2_ConfirmOrDeny_down send3762 = ProtocolSDK.P3762_Afn00F1_Afn00F2_ConfirmOrDeny_down.Create(pro376.RInfoUplineVal.PFC, true, null);
            // Only the Data bytes of the built frame are sent; the second argument is an empty
            // string.
            pro376.form1.SendData(send3762.Data, "");
        }

        /// <summary>
        /// 否认应答
        /// </summary>
        public bool Analysis_AFN0F2(byte[] byteUnitData, ProtocolDll prodll)
        {
            try
            {
                // ToArray copies the caller's buffer, so the ref-based reads below consume the
                // copy and leave byteUnitData untouched; a null input is passed on as null.
                var byteArrayMsg = byteUnitData == null ? null : byteUnitData.ToArray();
                byte[] tempData = null;

                // The result object is replaced before parsing, so on failure StuAFN00F2Up holds a
                // fresh object with whatever fields were set before the exception, not the
                // previous frame's values.
                prodll.StuAFN00F2Up = new ProtocolDll.AFN00F2();

                // The deny unit is a single status byte; the raw byte is kept in ErrorStatusWord
                // and its text, from GetExplain_ErrorStatus, in ErrorStatus.
                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 1, () =>
                {
                    prodll.StuAFN00F2Up.ErrorStatusWord = tempData[0];
                    prodll.StuAFN00F2Up.ErrorStatus = GetExplain_ErrorStatus(prodll.StuAFN00F2Up.ErrorStatusWord);
                });
                return true;
            }
            catch (Exception ex)
            {
                // Catching here keeps a malformed frame from propagating; callers learn of the
                // failure only through the false return and the rich-box message.
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                prodll.form1.DoDisplayToRichBox("3762协议解析否认帧异常: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 确认应答
        /// </summary>
        public bool Analysis_AFN0F1(byte[] byteUnitData, ProtocolDll prodll)
        {
            try
            {
                // Holds one bit string per byte of the 2-byte status field, as produced by
                // GetBitStringFromByteArray.
                List<string> listBitStr = new List<string>();

                var byteArrayMsg = byteUnitData == null ? null : byteUnitData.ToArray();
                byte[] tempData = null;

                // Replaced before parsing, so a failure leaves a fresh, partly filled
                // StuAFN00F1Up.
                prodll.StuAFN00F1Up = new ProtocolDll.AFN00F1();

                // The first 2 bytes are a status bitmap: character 7 of the first byte's string
                // feeds CmdStatus, characters 6 down to 0 feed channels 1 to 7, and characters 7
                // down to 0 of the second byte's string feed channels 8 to 15.
                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 2, () =>
                {
                    listBitStr = SdkCommon.GetBitStringFromByteArray(tempData);

                    // Convert.ToByte with base 2 turns the single character "0" or "1" into 0 or
                    // 1; any other character throws a FormatException, which the catch below turns
                    // into false.
                    prodll.StuAFN00F1Up.ChanelStatus_15 = Convert.ToByte(listBitStr[1][0].ToString(), 2);
                    prodll.StuAFN00F1Up.ChanelStatus_14 = Convert.ToByte(listBitStr[1][1].ToString(), 2);
                    prodll.StuAFN00F1Up.ChanelStatus_13 = Convert.ToByte(listBitStr[1][2].ToString(), 2);
                    prodll.StuAFN00F1Up.ChanelStatus_12 = Convert.ToByte(listBitStr[1][3].ToString(), 2);
                    prodll.StuAFN00F1Up.ChanelStatus_11 = Convert.ToByte(listBitStr[1][4].ToString(), 2);
                    prodll.StuAFN00F1Up.ChanelStatus_10 = Convert.ToByte(listBitStr[1][5].ToString(), 2);
                    prodll.StuAFN00F1Up.ChanelStatus_9 = Convert.ToByte(listBitStr[1][6].ToString(), 2);
                    prodll.StuAFN00F1Up.ChanelStatus_8 = Convert.ToByte(listBitStr[1][7].ToString(), 2);
                    prodll.StuAFN00F1Up.ChanelStatus_7 = Convert.ToByte(listBitStr[0][0].ToString(), 2);
                    prodll.StuAFN00F1Up.ChanelStatus_6 = Convert.ToByte(listBitStr[0][1].ToString(), 2);
                    prodll.StuAFN00F1Up.ChanelStatus_5 = Convert.ToByte(listBitStr[0][2].ToString(), 2);
                    prodll.StuAFN00F1Up.ChanelStatus_4 = Convert.ToByte(listBitStr[0][3].ToString(), 2);
                    prodll.StuAFN00F1Up.ChanelStatus_3 = Convert.ToByte(listBitStr[0][4].ToString(), 2);
                    prodll.StuAFN00F1Up.ChanelStatus_2 = Convert.ToByte(listBitStr[0][5].ToString(), 2);
                    prodll.StuAFN00F1Up.ChanelStatus_1 = Convert.ToByte(listBitStr[0][6].ToString(), 2);
                    prodll.StuAFN00F1Up.CmdStatus = Convert.ToByte(listBitStr[0][7].ToString(), 2);
                });

                // The next 2 bytes are the wait time, sent low byte first.
                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 2, () =>
                {
                    Array.Reverse(tempData);//反序
                    // After the reverse the high byte leads, so the hex text parses straight to
                    // the value: received 2C 01 becomes 012C, which is 300.
                    prodll.StuAFN00F1Up.WaitTime = Convert.ToInt32(SdkCommon.ByteArrayToString(tempData, 16, string.Empty), 16);
                });

                return true;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                prodll.form1.DoDisplayToRichBox("3762协议解析确认帧异常: " + ex.Message);
                return false;
            }
        }

        #region AFN02H 用户数据转发  

        // 转发通信协议数据帧
        public bool Analysis_AFN2F1(byte[] byteUnitData, ProtocolDll prodll)
        {
            try
            {
                // Same copy-then-consume pattern as the other parsers; byteUnitData itself is
                // never consumed.
                var byteArrayMsg = byteUnitData == null ? null : byteUnitData.ToArray();
                byte[] tempData = null;

                prodll.StuAFN02F1Up = new ProtocolDll.AFN02F1Up();

                // Field order is communication type (1 byte), message length (1 byte), then the
                // message itself.
                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 1, () =>
                {
                    prodll.StuAFN02F1Up.CommuType = tempData[0];
                });

                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 1, () =>
                {
                    prodll.StuAFN02F1Up.MessageLength = tempData[0];
                });
                // MessageLength is evaluated when this call is made, so the length call above must
                // run first; being one byte, it limits the message to 0 to 255 bytes.
                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, prodll.StuAFN02F1Up.MessageLength, () =>
                {
                    // ToArray stores a copy, so later reuse of tempData cannot change the saved
                    // message.
                    prodll.StuAFN02F1Up.ByteArrayMessageData = tempData.ToArray();
                });

                return true;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                prodll.form1.DoDisplayToRichBox("3762协议解析转发通信协议数据帧异常: " + ex.Message);
                return false;
            }
        }

        #endregion

        #region AFN03H 路由查询/设置/控制/主动上报（广播）

        //查询厂商代码和版本信息
        public bool Analysis_AFN3F1(byte[] byteUnitData, ProtocolDll prodll)
        {
            try
            {
                var byteArrayMsg = byteUnitData == null ? null : byteUnitData.ToArray();
                byte[] tempData = null;

                // Replaced before parsing; Analysis_AFN3F10 also calls this method, so its vendor
                // block overwrites this field too.
                prodll.StuAFN03F1Up = new ProtocolDll.AFN03F1Up();

                // The vendor code is 2 bytes; reversing puts the last received byte first before
                // converting the bytes to ASCII text.
                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 2, () =>
                {
                    Array.Reverse(tempData);//反序
                    prodll.StuAFN03F1Up.VendorCodeStr = SdkCommon.GetAsciiStringByBuffer(tempData);
                });

                // The chip code follows with the same 2-byte, reversed ASCII layout.
                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 2, () =>
                {
                    Array.Reverse(tempData);//反序
                    prodll.StuAFN03F1Up.ChipCodeStr = SdkCommon.GetAsciiStringByBuffer(tempData);
                });

                // Two zero bytes give a string of two NUL characters; it is replaced by the text
                // "null" so the display does not show invisible characters.
                if (prodll.StuAFN03F1Up.VendorCodeStr == "\0\0") { prodll.StuAFN03F1Up.VendorCodeStr = "null"; }
                if (prodll.StuAFN03F1Up.ChipCodeStr == "\0\0") { prodll.StuAFN03F1Up.ChipCodeStr = "null"; }

                // 只显示日期 年月日
                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 3, () => { prodll.StuAFN03F1Up.VersionDate = tempData[2].ToString("x2") + "/" + tempData[1].ToString("x2") + "/" + tempData[0].ToString("x2"); });

                //x.xx
                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 2, () =>
                {
                    Array.Reverse(tempData);
                    prodll.StuAFN03F1Up.Version = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                });

                return true;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                prodll.form1.DoDisplayToRichBox("3762协议查询厂商代码和版本信息解析异常: " + ex.Message);
                return false;
            }
        }

        // 查询噪声值
        public bool Analysis_AFN3F2(byte[] byteUnitData, ProtocolDll prodll)
        {
            try
            {
                var byteArrayMsg = byteUnitData == null ? null : byteUnitData.ToArray();
                byte[] tempData = null;

                // Replaced before parsing; the whole unit is one noise byte.
                prodll.StuAFN03F2Up = new ProtocolDll.AFN03F2Up();

                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 1, () =>
                {
                    prodll.StuAFN03F2Up.Noise = tempData[0];
                });

                return true;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                prodll.form1.DoDisplayToRichBox("3762协议查询噪声值解析异常: " + ex.Message);
                return false;
            }
        }

        // 读取从节点监听信息
        public bool Analysis_AFN3F3(byte[] byteUnitData, ProtocolDll prodll)
        {
            try
            {
                // Shared with the callbacks to split the quality and relay byte into its two
                // nibbles.
                int tmp = 0;
                var byteArrayMsg = byteUnitData == null ? null : byteUnitData.ToArray();
                byte[] tempData = null;

                prodll.StuAFN03F3Up = new ProtocolDll.AFN03F3Up();

                // Two count bytes lead the unit; only the second, CurrentNodeNumber, decides how
                // many node records follow.
                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 1, () =>
                {
                    prodll.StuAFN03F3Up.TotalNodeNumber = tempData[0];
                });

                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 1, () =>
                {
                    prodll.StuAFN03F3Up.CurrentNodeNumber = tempData[0];
                });


                // NodeInfo is sized from the count just read, so a count of 0 gives an empty array
                // and no more bytes are read; each record then takes 8 bytes.
                prodll.StuAFN03F3Up.NodeInfo = new ProtocolDll.AFN03F3UPNode[prodll.StuAFN03F3Up.CurrentNodeNumber];

                for (int index = 0; index < prodll.StuAFN03F3Up.CurrentNodeNumber; index++)
                {
                    prodll.StuAFN03F3Up.NodeInfo[index] = new ProtocolDll.AFN03F3UPNode();

                    // Each record starts with a 6-byte node address, reversed so the last received
                    // byte leads the hex text.
                    SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 6, () =>
                    {
                        Array.Reverse(tempData);
                        prodll.StuAFN03F3Up.NodeInfo[index].SlaveNodeAddr = SdkCommon.ByteArrayToString(tempData, 16);
                    });

                    // The next byte packs two values: the high nibble is SignalQuality and the low
                    // nibble RelayLevel, so 0xA3 gives quality 10 and relay level 3.
                    SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 1, () =>
                    {
                        tmp = tempData[0];
                        prodll.StuAFN03F3Up.NodeInfo[index].SignalQuality = (byte)(tmp >> 4);
                        prodll.StuAFN03F3Up.NodeInfo[index].RelayLevel = (byte)(tmp & 0x0f);
                    });

                    // The last byte of each record is the listen count.
                    SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 1, () =>
                    {
                        prodll.StuAFN03F3Up.NodeInfo[index].InterceptionCount = tempData[0];
                    });

                }

                return true;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                prodll.form1.DoDisplayToRichBox("3762协议查询从节点侦听信息解析异常: " + ex.Message);
                return false;
            }
        }

        // 读取主节点地址
        public bool Analysis_AFN3F4(byte[] byteUnitData, ProtocolDll prodll)
        {
            try
            {
                var byteArrayMsg = byteUnitData == null ? null : byteUnitData.ToArray();
                byte[] tempData = null;

                prodll.StuAFN03F4Up = new ProtocolDll.AFN03F4Up();

                // The 6-byte address arrives low byte first; after the reverse the hex text reads
                // from the last received byte, so 01 02 03 04 05 06 becomes 060504030201.
                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 6, () =>
                {
                    Array.Reverse(tempData);
                    prodll.StuAFN03F4Up.MasterNodeAddr = SdkCommon.ByteArrayToString(tempData, 16);
                });

                return true;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                prodll.form1.DoDisplayToRichBox("3762协议查询主节点地址解析异常: " + ex.Message);
                return false;
            }
        }

        // 读取主节点状态字和通信速率
        public bool Analysis_AFN3F5(byte[] byteUnitData, ProtocolDll prodll)
        {
            try
            {
                // Holds the decoded 2-byte word for the bit masks in the callbacks below.
                int tmp = 0;
                var byteArrayMsg = byteUnitData == null ? null : byteUnitData.ToArray();
                byte[] tempData = null;

                prodll.StuAFN03F5Up = new ProtocolDll.AFN03F5Up();

                // The first 2 bytes are a packed status word, reversed into high-byte-first order
                // and parsed from hex.
                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 2, () =>
                {
                    Array.Reverse(tempData);
                    // The cast to short sign-extends values of 0x8000 and above when stored in the
                    // int tmp; the masks below only look at the low 16 bits, so the field values
                    // are unchanged.
                    tmp = (short)Convert.ToInt32(SdkCommon.ByteArrayToString(tempData, 16), 16);

                    // Bits 8 to 11 give ChannelNumber, bits 6 to 7 ReadDeviceMode, bits 4 to 5
                    // MainChannelProperty and bits 0 to 3 the rate count; received 51 02 gives
                    // 0x0251, so channel 2, mode 1, property 1 and one rate.
                    prodll.StuAFN03F5Up.ChannelNumber = (byte)((tmp & 0x0f00) >> 8);
                    prodll.StuAFN03F5Up.ReadDeviceMode = (byte)((tmp & 0xc0) >> 6);
                    prodll.StuAFN03F5Up.MainChannelProperty = (byte)((tmp & 0x30) >> 4);
                    prodll.StuAFN03F5Up.TotalRateNumber = (byte)(tmp & 0x0f);//速率数量
                });

                // Both arrays are sized by the rate count decoded above, so 0 to 15 rate entries
                // of 2 bytes each follow.
                prodll.StuAFN03F5Up.ShortArraySpeed = new short[prodll.StuAFN03F5Up.TotalRateNumber];
                prodll.StuAFN03F5Up.ByteArraySpeedFlag = new byte[prodll.StuAFN03F5Up.TotalRateNumber];


                for (int index = 0; index < prodll.StuAFN03F5Up.TotalRateNumber; index++)
                {
                    SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 2, () =>
                    {
                        Array.Reverse(tempData);
                        // Same reverse-and-parse as the status word; for 0x8005 the short cast
                        // gives -32763, but the masks below still give speed 5 and flag 1.
                        tmp = (short)Convert.ToInt32(SdkCommon.ByteArrayToString(tempData, 16), 16);

                        // Bit 15 is split off as a separate flag, leaving a 15-bit speed value.
                        prodll.StuAFN03F5Up.ShortArraySpeed[index] = (short)(tmp & 0x7fff);
                        prodll.StuAFN03F5Up.ByteArraySpeedFlag[index] = (byte)((tmp & 0x8000) >> 15);
                    });
                }

                return true;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                prodll.form1.DoDisplayToRichBox("3762协议查询主节点状态字和通信速率解析异常: " + ex.Message);
                return false;
            }
        }

        // 读取主节点干扰状态
        public bool Analysis_AFN3F6(byte[] byteUnitData, ProtocolDll prodll)
        {
            try
            {
                var byteArrayMsg = byteUnitData == null ? null : byteUnitData.ToArray();
                byte[] tempData = null;

                prodll.StuAFN03F6Up = new ProtocolDll.AFN03F6Up();

                // The whole unit is one interference status byte, stored unchanged.
                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 1, () =>
                {
                    prodll.StuAFN03F6Up.InterfereSign = tempData[0];
                });

                return true;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                prodll.form1.DoDisplayToRichBox("3762协议查询主节点干扰状态解析异常: " + ex.Message);
                return false;
            }
        }

        // 读取从节点监控最大超时时间
        public bool Analysis_AFN3F7(byte[] byteUnitData, ProtocolDll prodll)
        {
            try
            {
                var byteArrayMsg = byteUnitData == null ? null : byteUnitData.ToArray();
                byte[] tempData = null;

                prodll.StuAFN03F7Up = new ProtocolDll.AFN03F7Up();

                // One byte of timeout, stored unchanged with no unit conversion.
                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 1, () =>
                {
                    prodll.StuAFN03F7Up.OverTime = tempData[0];
                });

                return true;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                prodll.form1.DoDisplayToRichBox("3762协议读取从节点监控最大超时时间解析异常: " + ex.Message);
                return false;
            }
        }

        // 读取无线通信参数
        public bool Analysis_AFN3F8(byte[] byteUnitData, ProtocolDll prodll)
        {
            try
            {
                var byteArrayMsg = byteUnitData == null ? null : byteUnitData.ToArray();
                byte[] tempData = null;

                prodll.StuAFN03F8Up = new ProtocolDll.AFN03F8Up();

                // Two single bytes in order: channel, then transmit power.
                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 1, () =>
                {
                    prodll.StuAFN03F8Up.Channel = tempData[0];
                });
                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 1, () =>
                {
                    prodll.StuAFN03F8Up.TransmittedPower = tempData[0];
                });

                return true;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                prodll.form1.DoDisplayToRichBox("3762协议查询无线通信参数解析异常: " + ex.Message);
                return false;
            }
        }

        // 读取通信延时相关的广播通信时长
        public bool Analysis_AFN3F9(byte[] byteUnitData, ProtocolDll prodll)
        {
            try
            {
                var byteArrayMsg = byteUnitData == null ? null : byteUnitData.ToArray();
                byte[] tempData = null;

                prodll.StuAFN03F9Up = new ProtocolDll.AFN03F9Up();


                // BitConverter.ToInt16 reads the 2 bytes in the host's byte order; on a
                // little-endian host this is low byte first, the same order the
                // Array.Reverse-based fields assume.
                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 2, () =>
                {
                    prodll.StuAFN03F9Up.DelayTime = BitConverter.ToInt16(tempData, 0);
                });

                // The rest matches AFN02H F1: type byte, length byte, then that many message
                // bytes.
                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 1, () =>
                {
                    prodll.StuAFN03F9Up.CommuType = tempData[0];
                });

                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 1, () =>
                {
                    prodll.StuAFN03F9Up.MessageLength = tempData[0];
                });

                // MessageLength must already be set when this call is made, as it fixes how many
                // bytes are taken.
                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, prodll.StuAFN03F9Up.MessageLength, () =>
                {
                    prodll.StuAFN03F9Up.ByteArrayMessageData = tempData.ToArray();
                });

                return true;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                prodll.form1.DoDisplayToRichBox("3762协议查询通信延时相关广播通信时长解析异常: " + ex.Message);
                return false;
            }
        }

        // 读取本地通信模块运行模式信息
        public bool Analysis_AFN3F10(byte[] byteUnitData, ProtocolDll prodll)
        {
            try
            {
                // Holds each single mode byte so its bit fields can be masked out and passed to
                // PrintAnalyzeDetail.
                int tmp = 0;
                var byteArrayMsg = byteUnitData == null ? null : byteUnitData.ToArray();
                byte[] tempData = null;

                prodll.StuAFN03F10Up = new ProtocolDll.AFN03F10Up();

                #region 【1字节】 本地通信模块运行模式字１
                // Byte 1: bits 6 to 7 CycleRecvMode, bit 5 SlaveNodeMode, bit 4 RouteMode, bits 0
                // to 3 CommuMode; 0x92 gives 2, 0, 1 and 2.
                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 1, () =>
                {
                    tmp = tempData[0];

                    PrintAnalyzeDetail(tmp, "第 1 字节");
                    prodll.StuAFN03F10Up.LocalCommModuleRunInfo = new ProtocolDll.AFN03F10_BYTE1();
                    prodll.StuAFN03F10Up.LocalCommModuleRunInfo.CycleRecvMode = (byte)(tmp >> 6);
                    prodll.StuAFN03F10Up.LocalCommModuleRunInfo.SlaveNodeMode = (byte)((tmp & 32) >> 5);
                    prodll.StuAFN03F10Up.LocalCommModuleRunInfo.RouteMode = (byte)((tmp & 16) >> 4);
                    prodll.StuAFN03F10Up.LocalCommModuleRunInfo.CommuMode = (byte)(tmp & 0x0f);
                });
                #endregion

                #region 【2字节】 本地通信模块运行模式字２
                // Byte 2: bits 6 to 7 BroadcastActionMode, bit 5 BroadcastAckMode, bits 3 to 4
                // FailActionMode (mask 24), bits 0 to 2 DelaySupportMode (mask 7).
                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 1, () =>
                {
                    tmp = tempData[0];

                    PrintAnalyzeDetail(tmp, "第 2 字节");
                    prodll.StuAFN03F10Up.LocalRunMode = new ProtocolDll.AFN03F10_BYTE2();
                    prodll.StuAFN03F10Up.LocalRunMode.BroadcastActionMode = (byte)(tmp >> 6);
                    prodll.StuAFN03F10Up.LocalRunMode.BroadcastAckMode = (byte)((tmp & 32) >> 5);
                    prodll.StuAFN03F10Up.LocalRunMode.FailActionMode = (byte)((tmp & 24) >> 3);
                    prodll.StuAFN03F10Up.LocalRunMode.DelaySupportMode = (byte)(tmp & 7);
                });
                #endregion

                #region 【3字节】 本地通信模块运行模式字３

                // Byte 3 splits into nibbles: the low nibble is ChannelNum and the high nibble
                // LowVoltNetMissInfo.
                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 1, () =>
                {
                    tmp = tempData[0];

                    PrintAnalyzeDetail(tmp, "第 3 字节");
                    prodll.StuAFN03F10Up.LocalRunModes = new ProtocolDll.AFN03F10_BYTE3();
                    prodll.StuAFN03F10Up.LocalRunModes.ChannelNum = (byte)(tmp & 0x0f);
                    prodll.StuAFN03F10Up.LocalRunModes.LowVoltNetMissInfo = (byte)((tmp & 240) >> 4);
                });

                #endregion


                #region 【4字节】 速率数量

                // Only the low 3 bits count, so RateNum is 0 to 7; this value decides how many
                // rate entries are read at the end of the unit.
                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 1, () =>
                {
                    tmp = tempData[0];

                    PrintAnalyzeDetail(tmp, "第 4 字节");
                    prodll.StuAFN03F10Up.RateNum = (byte)(tmp & 7);
                });

                # endregion

                # region 【5-6字节】 备用
                // Bytes 5 and 6 are only read and printed; they must still be consumed so that
                // byte 7 lands on the timeout field.
                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 1, () =>
                {
                    tmp = tempData[0];

                    PrintAnalyzeDetail(tmp, "第 5 字节 备用");
                });


                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 1, () =>
                {
                    tmp = tempData[0];

                    PrintAnalyzeDetail(tmp, "第 6 字节 备用");
                });
                # endregion


                // 7-39共33字节，内容长度固定
                #region 【7字节】 从节点监控最大超时时间
                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 1, () =>
                {
                    tmp = tempData[0];

                    PrintAnalyzeDetail(tmp, "从节点监控最大超时时间");
                    prodll.StuAFN03F10Up.SlaveNodeMaxOverTime = (byte)tmp;
                });
                #endregion

                #region 【8~9字节】 广播命令最大超时时间

                // This and the other 2-byte counts below use BitConverter.ToInt16, so they follow
                // the host's byte order.
                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 2, () =>
                {

                    PrintAnalyzeDetail(tempData, "广播命令最大超时时间");
                    prodll.StuAFN03F10Up.BroadcastMaxOverTime = BitConverter.ToInt16(tempData, 0);
                });
                #endregion

                #region 【10-11字节】 最大支持的报文长度

                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 2, () =>
                {

                    PrintAnalyzeDetail(tempData, "最大支持的报文长度");
                    prodll.StuAFN03F10Up.MaxMessageLength = BitConverter.ToInt16(tempData, 0);
                });
                #endregion

                #region 【12-13字节】 文件传输支持的最大单个数据包长度

                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 2, () =>
                {

                    PrintAnalyzeDetail(tempData, "文件传输支持的最大单个数据包长度");
                    prodll.StuAFN03F10Up.MaxPackageLength = BitConverter.ToInt16(tempData, 0);
                });
                #endregion

                #region 【14字节】 升级操作等待时间 
                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 1, () =>
                {
                    tmp = tempData[0];

                    PrintAnalyzeDetail(tempData, "升级操作等待时间");
                    prodll.StuAFN03F10Up.UpgradeWaitTime = (byte)tmp;
                });
                # endregion

                #region 【15~20字节】 主节点地址
                // The 6-byte address is printed in received order first, then reversed for the
                // stored hex text.
                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 6, () =>
                {
                    PrintAnalyzeDetail(tempData, "主节点地址");
                    Array.Reverse(tempData);
                    prodll.StuAFN03F10Up.MainNodeAddress = SdkCommon.ByteArrayToString(tempData, 16);
                });
                # endregion

                #region 【21~22字节】 支持的最大从节点数量
                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 2, () =>
                {
                    PrintAnalyzeDetail(tempData, "支持的最大从节点数量");
                    prodll.StuAFN03F10Up.MaxNodeNum = BitConverter.ToInt16(tempData, 0);
                });
                #endregion

                #region 【23~24字节】 当前从节点数量
                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 2, () =>
                {
                    PrintAnalyzeDetail(tempData, "当前从节点数量");
                    prodll.StuAFN03F10Up.SlaveNodeNum = BitConverter.ToInt16(tempData, 0);
                });
                # endregion

                #region 【25~27字节】 通信模块使用的协议发布日期(BCD)
                // Both 3-byte BCD dates are reversed and stored as hex text, so each byte shows as
                // its two decimal digits, last received byte first.
                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 3, () =>
                {
                    PrintAnalyzeDetail(tempData, "通信模块使用的协议发布日期(BCD)");
                    Array.Reverse(tempData);
                    prodll.StuAFN03F10Up.UseProtocolReleaseTime = SdkCommon.ByteArrayToString(tempData, 16);
                });

                #endregion

                #region 【28~30字节】 通信模块使用的协议最后备案日期(BCD)
                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 3, () =>
                {
                    PrintAnalyzeDetail(tempData, "通信模块使用的协议最后备案日期(BCD)");
                    Array.Reverse(tempData);
                    prodll.StuAFN03F10Up.UseProtocolArchiveTime = SdkCommon.ByteArrayToString(tempData, 16);
                });
                #endregion

                #region 【31~39字节】
                // These 9 bytes have the same layout Analysis_AFN3F1 reads (2 vendor, 2 chip, 3
                // date, 2 version), so that method decodes them; its false return is ignored and
                // its errors are only logged inside it.
                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 9, () =>
                {
                    PrintAnalyzeDetail(tempData, "通信模块厂商代码及版本信息");
                    Analysis_AFN3F1(tempData, prodll);
                });

                // Runs after the callback above, so StructVendor refers to the object
                // Analysis_AFN3F1 just placed in StuAFN03F1Up; both fields point to the same
                // object.
                prodll.StuAFN03F10Up.StructVendor = prodll.StuAFN03F1Up;
                #endregion

                #region 【40字节起】 速率数组

                // With RateNum 0 nothing more is read and CommRateArray keeps whatever the new
                // AFN03F10Up object set it to.
                if (prodll.StuAFN03F10Up.RateNum == 0)
                {
                    //本模块没有配备通信速率字段
                }
                if (prodll.StuAFN03F10Up.RateNum > 0)
                {
                    // One entry per rate; each takes 2 bytes after byte 39.
                    prodll.StuAFN03F10Up.CommRateArray = new ProtocolDll.AFN03F10_RATE[prodll.StuAFN03F10Up.RateNum];
                    for (int index = 0; index < prodll.StuAFN03F10Up.RateNum; index++)
                    {
                        prodll.StuAFN03F10Up.CommRateArray[index] = new ProtocolDll.AFN03F10_RATE();
                        SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 2, () =>
                        {
                            // Read in host byte order; on a little-endian host bytes 60 89 give
                            // 0x8960, whose bit 15 is set, so SRate becomes 0x0960 (2400) with
                            // ByRateFlag 1.
                            prodll.StuAFN03F10Up.CommRateArray[index].SRate = BitConverter.ToInt16(tempData, 0);

                            //本字段占２字节，单位为bit/s，其中最高位比特15为速率单位标识位，置位时表示速率单位为byte/s，复位时表示速率单位为bit/s

                            if (prodll.StuAFN03F10Up.CommRateArray[index].SRate >> 15 != 0)
                            {
                                prodll.StuAFN03F10Up.CommRateArray[index].SRate &= 0x7fff;
                                prodll.StuAFN03F10Up.CommRateArray[index].ByRateFlag = 1;
                            }
                            else
                            {
                                prodll.StuAFN03F10Up.CommRateArray[index].ByRateFlag = 0;
                            }
                        });
                    }
                }
                #endregion

                return true;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                prodll.form1.DoDisplayToRichBox("3762协议查询本地通信模块运行模式信息解析异常: " + ex.Message);
                return false;
            }
        }

        // 读取本地通信模块AFN索引
        public bool Analysis_AFN3F11(byte[] byteUnitData, ProtocolDll prodll)
        {
            try
            {
                // Unit layout: one AFN code byte, then a 32-byte support bitmap covering 256 bits.
                var byteArrayMsg = byteUnitData == null ? null : byteUnitData.ToArray();
                byte[] tempData = null;

                prodll.StuAFN03F11Up = new ProtocolDll.AFN03F11Up();

                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 1, () =>
                {
                    prodll.StuAFN03F11Up.AfnFunctionCode = tempData[0];
                });

                SdkCommon.Basic_analysis(ref byteArrayMsg, ref tempData, 32, () =>
                {
                    // The copy is taken before Array.Reverse, so ByteArraySupport keeps received
                    // order while SupportBit shows the last received byte first; swapping these
                    // two lines would reverse the stored array.
                    prodll.StuAFN03F11Up.ByteArraySupport = tempData.ToArray();
                    Array.Reverse(tempData);
                    prodll.StuAFN03F11Up.SupportBit = SdkCommon.ByteArrayToString(tempData, 16);
                });

                return true;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                prodll.form1.DoDisplayToRichBox("3762协议查询本地通信模块AFN索引解析异常: " + ex.Message);
                return false;
            }
        }
        #endregion
    }
}
