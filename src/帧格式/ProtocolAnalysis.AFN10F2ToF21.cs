/*
 * Decodes the data units of several 3762-protocol AFN 10H query replies into result objects hung
 * on the ProtocolDll instance. Each Analysis_ method copies the input, replaces its result object,
 * then walks the bytes field by field through SdkCommon.Basic_analysis, handing it a byte count
 * and a delegate that turns tempData into fields. Multi-byte numbers arrive low byte first and are
 * decoded either by reversing and parsing hex text or by adding the high byte shifted left by 8. A
 * count read early sizes the arrays and the loop over per-node records, so the fields must be read
 * in exactly this order. Any exception is logged, shown in the form's rich text box and turns into
 * a false return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static MeterReading.帧格式.ProtocolDll;
using static MeterReading.XtraForm1;


namespace MeterReading.帧格式
{
    public partial class ProtocolAnalysis
    {
        #region HPLC载波查询AFN10H
        /// <summary>
        /// Reads a 2-byte total count and a 1-byte count of nodes carried in this reply, then that
        /// many 8-byte records, each a 6-byte address followed by 2 bytes of packed node info.
        /// Returns true only when every read and conversion finishes without an exception.
        /// </summary>
        public bool Analysis_AFN10F2(byte[] byteUnitData, ProtocolDll prodll)
        {
            bool bResult = false;
            // OriginalData stays null when byteUnitData is null; otherwise ToArray gives a copy,
            // so the ref calls below advance through this local array rather than the caller's
            // buffer.
            byte[] OriginalData = null;
            if (byteUnitData != null)
                OriginalData = byteUnitData.ToArray();
            try
            {
                byte[] tempData = null;
                // The result object is replaced before any byte is read, so after a caught
                // exception the caller holds a partly filled object alongside the false return.
                prodll.StuAFN10F2Up = new AFN10F2Up();
                SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 2, delegate
                {
                    // The reverse puts the high byte first so the hex text reads as a normal
                    // number: wire bytes 2C 01 become 01 2C, the text "012C", and the value 300.
                    Array.Reverse(tempData);
                    prodll.StuAFN10F2Up.RevAllCount = Convert.ToInt32(SdkCommon.ByteArrayToString(tempData, 16),16);
                });
                SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 1, delegate
                {
                    prodll.StuAFN10F2Up.RevNodeCount = tempData[0];
                });
                // Both arrays take their length from the 1-byte count, so they hold 0 to 255
                // entries; with a count of 0 the loop is skipped and the arrays stay empty.
                prodll.StuAFN10F2Up.RevAddr = new string[prodll.StuAFN10F2Up.RevNodeCount];
                prodll.StuAFN10F2Up.ArraySubNodeInfo = new ClassSubNodeInfo[prodll.StuAFN10F2Up.RevNodeCount];
                for (int i = 0; i < prodll.StuAFN10F2Up.RevNodeCount; i++)
                {
                    // The delegates capture the loop variable i and write into slot i, so they
                    // rely on running inside the Basic_analysis call of the same iteration.
                    SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 6, delegate
                    {
                        Array.Reverse(tempData);
                        prodll.StuAFN10F2Up.RevAddr[i] = SdkCommon.ByteArrayToString(tempData, 16);
                    });
                    prodll.StuAFN10F2Up.ArraySubNodeInfo[i] = new ClassSubNodeInfo();
                    SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 2, delegate
                    {
                        Array.Reverse(tempData);
                        // After the reverse, listStr[0] comes from the second byte on the wire and
                        // listStr[1] from the first. Read as eight bits with the most significant
                        // first, the substrings pick bits 5–3 and 2–0 of the high byte and the two
                        // nibbles of the low byte, the fields F3 takes with the masks 0x3800,
                        // 0x700, 0xF0 and 0xF.
                        List<string> listStr = SdkCommon.GetBitStringFromByteArray(tempData);
                        prodll.StuAFN10F2Up.ArraySubNodeInfo[i].CommuProType = Convert.ToByte(listStr[0].Substring(2, 3), 2);
                        prodll.StuAFN10F2Up.ArraySubNodeInfo[i].Phase = Convert.ToByte(listStr[0].Substring(5), 2);
                        prodll.StuAFN10F2Up.ArraySubNodeInfo[i].WatchSignalQuality = Convert.ToByte(listStr[1].Substring(0, 4), 2);
                        prodll.StuAFN10F2Up.ArraySubNodeInfo[i].RelayLevel = Convert.ToByte(listStr[1].Substring(4), 2);
                    });
                }
            }
            catch (Exception ex)
            {
                // Any exception thrown by the reads or conversions above ends the parse here, so
                // no later field is decoded.
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                prodll.form1.DoDisplayToRichBox("3762协议查询从节点信息解析异常: " + ex.Message);
                return bResult;
            }
            bResult = true;
            return bResult;
        }

        /// <summary>
        /// Reads a 1-byte node count, then per node a 6-byte address and 2 bytes of packed info,
        /// decoded by masks on a 16-bit value.
        /// </summary>
        public bool Analysis_AFN10F3(byte[] byteUnitData, ProtocolDll prodll)
        {
            bool bResult = false;
            byte[] OriginalData = null;
            if (byteUnitData != null)
                OriginalData = byteUnitData.ToArray();
            try
            {
                byte[] tempData = null;
                prodll.StuAFN10F3Up = new AFN10F3Up();
                SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 1, delegate
                {
                    prodll.StuAFN10F3Up.TotalNumber = tempData[0];
                });
                // The array length comes from the count byte, so the loop and array always agree,
                // including the empty case when the count is 0.
                prodll.StuAFN10F3Up.NodeInfo = new AFN10F3UPCHILD[prodll.StuAFN10F3Up.TotalNumber];
                for (int i = 0; i < prodll.StuAFN10F3Up.TotalNumber; i++)
                {
                    prodll.StuAFN10F3Up.NodeInfo[i] = new AFN10F3UPCHILD();
                    SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 6, delegate
                    {
                        Array.Reverse(tempData);
                        prodll.StuAFN10F3Up.NodeInfo[i].SlaveNodeAddr = SdkCommon.ByteArrayToString(tempData, 16);
                    });

                    //共2个字节
                    SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 2, delegate
                    {
                        Array.Reverse(tempData);
                        // Worked example: wire bytes 52 1A reverse to "1A52", so packedInfo is
                        // 0x1A52, SignalQuality is 5, RelayLevel is 2, CommunType is 3 and
                        // PhasePosition is 2.
                        int packedInfo = Convert.ToInt32(SdkCommon.ByteArrayToString(tempData, 16), 16);
                        prodll.StuAFN10F3Up.NodeInfo[i].SignalQuality = (byte)((packedInfo & 0xF0) >> 4);
                        prodll.StuAFN10F3Up.NodeInfo[i].RelayLevel = (byte)(packedInfo & 0xF);
                        // CommunType takes bits 13–11 and PhasePosition bits 10–8, which are the
                        // low bits of the second wire byte. Bits 14 and 15 are not read.
                        prodll.StuAFN10F3Up.NodeInfo[i].CommunType = (byte)((packedInfo & 0x3800) >> 11);
                        prodll.StuAFN10F3Up.NodeInfo[i].PhasePosition = (byte)((packedInfo & 0x700) >> 8);
                    });
                }
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                prodll.form1.DoDisplayToRichBox("3762协议指定从节点的上一级中继路由信息解析异常: " + ex.Message);
                return bResult;
            }
            bResult = true;
            return bResult;
        }

        /// <summary>
        /// Decodes a fixed 16-byte layout with no loop: a status byte, three 16-bit counters, a
        /// switch byte, a 16-bit rate, three relay-level bytes and three work-step bytes, read in
        /// that order.
        /// </summary>
        public bool Analysis_AFN10F4(byte[] byteUnitData, ProtocolDll prodll)
        {
            bool bResult = false;
            byte[] OriginalData = null;
            if (byteUnitData != null)
                OriginalData = byteUnitData.ToArray();
            try
            {
                byte[] tempData = null;
                prodll.StuAFN10F4Up = new AFN10F4Up();
                SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 1, delegate
                {
                    byte statusByte = tempData[0];
                    prodll.StuAFN10F4Up.RunStatus = new AFN10F4UPSTATE();
                    // Upper nibble, then bits 2, 1 and 0; bit 3 is not read. For 0x53 this gives
                    // CorrectionCode 5, NodeEvent 0, WorkSign 1 and RouteCompleteSign 1.
                    prodll.StuAFN10F4Up.RunStatus.CorrectionCode = (byte)((statusByte & 0xF0) >> 4);
                    prodll.StuAFN10F4Up.RunStatus.NodeEvent = (byte)((statusByte & 0x4) >> 2);
                    prodll.StuAFN10F4Up.RunStatus.WorkSign = (byte)((statusByte & 0x2) >> 1);
                    prodll.StuAFN10F4Up.RunStatus.RouteCompleteSign = (byte)((statusByte & 0x1));
                });

                SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 2, delegate
                {
                    // The low byte comes first on the wire, so wire bytes 10 27 give 0x2710, which
                    // is 10000.
                    prodll.StuAFN10F4Up.NodeTotalNum = (short)(tempData[0] + (tempData[1] << 8));
                });
                SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 2, delegate
                {
                    prodll.StuAFN10F4Up.ReadNodeNum = (short)(tempData[0] + (tempData[1] << 8));
                });
                SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 2, delegate
                {
                    prodll.StuAFN10F4Up.RelayReadNodeNum = (short)(tempData[0] + (tempData[1] << 8));
                });

                SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 1, delegate
                {
                    byte switchByte = tempData[0];// 解析每个字节的位

                    prodll.StuAFN10F4Up.WorkSwitch = new AFN10F4UPWORK();
                    // Bits 0 to 3 are single flags and bits 7–6 form CurrentStatus; bits 4 and 5
                    // are skipped. For 0xC5 this gives WorkState 1, RegistEnable 0,
                    // EventUploadStatus 1, ZoneDetectEnable 0 and CurrentStatus 3.
                    prodll.StuAFN10F4Up.WorkSwitch.WorkState = (byte)(switchByte & 0x1);
                    prodll.StuAFN10F4Up.WorkSwitch.RegistEnable = (byte)((switchByte >> 1) & 0x1);
                    prodll.StuAFN10F4Up.WorkSwitch.EventUploadStatus = (byte)((switchByte >> 2) & 0x1);
                    prodll.StuAFN10F4Up.WorkSwitch.ZoneDetectEnable = (byte)((switchByte >> 3) & 0x1);

                    prodll.StuAFN10F4Up.WorkSwitch.CurrentStatus = (byte)((switchByte >> 6) & 0x3);


                });


                // Same low-byte-first sum as the counters above.
                SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 2, delegate
                {
                    // 解析通讯速率
                    prodll.StuAFN10F4Up.CommunicationRate = (short)(tempData[0] + (tempData[1] << 8));
                });





                // Each of the six remaining fields is one raw byte, stored without conversion.
                SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 1, delegate
                {
                    //中继等级'第一级'
                    prodll.StuAFN10F4Up.RelayLevel1 = tempData[0];
                });
                SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 1, delegate
                {
                    //中继等级'第二级'
                    prodll.StuAFN10F4Up.RelayLevel2 = tempData[0];
                });
                SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 1, delegate
                {
                    //中继等级'第三级'
                    prodll.StuAFN10F4Up.RelayLevel3 = tempData[0];
                });
                SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 1, delegate
                {
                    //路由的工作阶段执行步骤： 1-注册Step
                    prodll.StuAFN10F4Up.WorkStep1 = tempData[0];
                });
                SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 1, delegate
                {
                    //路由的工作阶段执行步骤： 2-路由通讯延时测试 Step
                    prodll.StuAFN10F4Up.WorkStep2 = tempData[0];
                });
                SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 1, delegate
                {
                    //路由的工作阶段执行步骤： 3-抄表
                    prodll.StuAFN10F4Up.WorkStep3 = tempData[0];
                });

            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                prodll.form1.DoDisplayToRichBox("3762协议获取路由运行状态解析异常: " + ex.Message);
                return bResult;
            }
            bResult = true;
            return bResult;
        }

        /// <summary>
        /// Reads a 2-byte slave node number and a 1-byte count of records in this reply, then per
        /// record a 6-byte address and 2 bytes of packed info, the same record layout F3 uses.
        /// </summary>
        public bool Analysis_AFN10F5(byte[] byteUnitData, ProtocolDll prodll)
        {
            bool bResult = false;
            byte[] OriginalData = null;
            if (byteUnitData != null)
                OriginalData = byteUnitData.ToArray();
            try
            {
                byte[] tempData = null;
                prodll.StuAFN10F5Up = new AFN10F5Up();
                SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 2, delegate
                {
                    // Adding the high byte shifted by 8 gives the same value as reversing and
                    // parsing hex: 05 01 gives 261.
                    prodll.StuAFN10F5Up.SlaveNodeNumber = tempData[0] + (tempData[1] << 8);
                });
                SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 1, delegate
                {
                    prodll.StuAFN10F5Up.SlaveNodeRespondNumber = tempData[0];
                });
                // Only the 1-byte count sizes the array and the loop; the 2-byte number above is
                // stored and has no effect on them.
                prodll.StuAFN10F5Up.NodeInfo = new AFN10F5UPCHILD[prodll.StuAFN10F5Up.SlaveNodeRespondNumber];
                for (int i = 0; i < prodll.StuAFN10F5Up.SlaveNodeRespondNumber; i++)
                {
                    prodll.StuAFN10F5Up.NodeInfo[i] = new AFN10F5UPCHILD();
                    SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 6, delegate
                    {
                        Array.Reverse(tempData);
                        prodll.StuAFN10F5Up.NodeInfo[i].SlaveNodeAddress = SdkCommon.ByteArrayToString(tempData, 16);
                    });
                    SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 2, delegate
                    {
                        // With bit 15 set the short is negative and widens with sign extension,
                        // but every mask below stops at bit 13, so the four fields come out the
                        // same. Wire bytes 52 1A give 0x1A52, as in F3.
                        short packedInfo = (short)(tempData[0] + (tempData[1] << 8));

                        prodll.StuAFN10F5Up.NodeInfo[i].SignalQuality = (byte)((packedInfo & 0xF0) >> 4);

                        prodll.StuAFN10F5Up.NodeInfo[i].RelayLevel = (byte)((packedInfo & 0xF));

                        prodll.StuAFN10F5Up.NodeInfo[i].CommunType = (byte)((packedInfo & 0x3800) >> 11);

                        prodll.StuAFN10F5Up.NodeInfo[i].PhasePosition = (byte)((packedInfo & 0x700) >> 8);
                    });

                }
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                prodll.form1.DoDisplayToRichBox("3762协议查询未抄读成功的从节点信息解析异常: " + ex.Message);
                return bResult;
            }
            bResult = true;
            return bResult;
        }

        /// <summary>
        /// Same layout and decoding as F5, written into StuAFN10F6Up, with each address stored in
        /// SlaveNodeAddr.
        /// </summary>
        public bool Analysis_AFN10F6(byte[] byteUnitData, ProtocolDll prodll)
        {
            bool bResult = false;
            byte[] OriginalData = null;
            if (byteUnitData != null)
                OriginalData = byteUnitData.ToArray();
            try
            {
                byte[] tempData = null;
                prodll.StuAFN10F6Up = new AFN10F6Up();
                SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 2, delegate
                {
                    prodll.StuAFN10F6Up.SlaveNodeNumber = tempData[0] + (tempData[1] << 8);
                });
                SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 1, delegate
                {
                    prodll.StuAFN10F6Up.SlaveNodeRespondNumber = tempData[0];
                });
                prodll.StuAFN10F6Up.NodeInfo = new AFN10F6UPCHILD[prodll.StuAFN10F6Up.SlaveNodeRespondNumber];
                for (int i = 0; i < prodll.StuAFN10F6Up.SlaveNodeRespondNumber; i++)
                {
                    prodll.StuAFN10F6Up.NodeInfo[i] = new AFN10F6UPCHILD();
                    SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 6, delegate
                    {
                        Array.Reverse(tempData);
                        prodll.StuAFN10F6Up.NodeInfo[i].SlaveNodeAddr = SdkCommon.ByteArrayToString(tempData, 16);
                    });
                    SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 2, delegate
                    {
                        // The sum builds the 16-bit value low byte first, so no reverse is needed
                        // before masking.
                        short packedInfo = (short)(tempData[0] + (tempData[1] << 8));

                        prodll.StuAFN10F6Up.NodeInfo[i].SignalQuality = (byte)((packedInfo & 0xF0) >> 4);
                        prodll.StuAFN10F6Up.NodeInfo[i].RelayLevel = (byte)((packedInfo & 0xF));
                        prodll.StuAFN10F6Up.NodeInfo[i].CommunType = (byte)((packedInfo & 0x3800) >> 11);
                        prodll.StuAFN10F6Up.NodeInfo[i].PhasePosition = (byte)((packedInfo & 0x700) >> 8);
                    });
                }
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                prodll.form1.DoDisplayToRichBox("3762协议主动注册的从节点信息解析异常: " + ex.Message);
                return bResult;
            }
            bResult = true;
            return bResult;
        }

        /// <summary>
        /// Reads a 2-byte total and a 1-byte count, then per node a variable-length record: a
        /// 6-byte address, a type byte, a 2-byte manufacturer code, an ID length byte, an ID format
        /// byte and an ID of the given length.
        /// </summary>
        public bool Analysis_AFN10F7(byte[] byteUnitData, ProtocolDll prodll)
        {
            bool bResult = false;
            byte[] OriginalData = null;
            if (byteUnitData != null)
                OriginalData = byteUnitData.ToArray();
            try
            {
                byte[] tempData = null;
                prodll.StuAFN10F7Up = new AFN10F7Up();
                SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 2, delegate
                {
                    // The high byte is shifted and cast to short before the byte is added, so the
                    // sum is an int; wire bytes 05 01 give 261.
                    prodll.StuAFN10F7Up.TotalSlaveNodeNumber = tempData[0] + (short)(tempData[1] << 8);
                });
                SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 1, delegate
                {
                    prodll.StuAFN10F7Up.SlaveNodeRespondNumber = tempData[0];
                });
                // The 1-byte count decides how many variable-length records are read. Every
                // record's length depends on its own IdLength, so one misread length shifts all
                // the records after it.
                prodll.StuAFN10F7Up.NodeInfo = new AFN10F7UPCHILD[prodll.StuAFN10F7Up.SlaveNodeRespondNumber];
                for (int i = 0; i < prodll.StuAFN10F7Up.SlaveNodeRespondNumber; i++)
                {
                    prodll.StuAFN10F7Up.NodeInfo[i] = new AFN10F7UPCHILD();
                    {
                        //从节点地址 6
                        SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 6, delegate
                        {
                            Array.Reverse(tempData);
                            prodll.StuAFN10F7Up.NodeInfo[i].SlaveNodeAddr = SdkCommon.ByteArrayToString(tempData, 16);
                        });

                        //节点类型 1
                        SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 1, delegate
                        {
                            prodll.StuAFN10F7Up.NodeInfo[i].NodeType = tempData[0];
                        });

                        //厂商代码 2
                        SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 2, delegate
                        {
                            Array.Reverse(tempData);
                            // After the reverse, the second wire byte becomes the first character
                            // of the code.
                            prodll.StuAFN10F7Up.NodeInfo[i].ManufactoryCode = SdkCommon.GetAsciiStringByBuffer(tempData);
                        });

                        //ID号长度 1
                        SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 1, delegate
                        {
                            // Reversing a one-byte array changes nothing, so IdLength is the raw
                            // byte.
                            Array.Reverse(tempData);
                            // The value stored here becomes the byte count of the ID read two
                            // calls later. That argument is read when that call is made, so this
                            // delegate must already have run.
                            prodll.StuAFN10F7Up.NodeInfo[i].IdLength = tempData[0];
                        });

                        //ID号格式字节 1
                        SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 1, delegate
                        {
                            prodll.StuAFN10F7Up.NodeInfo[i].IdStyle = tempData[0];
                        });

                        //ID号
                        SdkCommon.Basic_analysis(ref OriginalData, ref tempData, prodll.StuAFN10F7Up.NodeInfo[i].IdLength, delegate
                        {
                            // This first reverse is the one kept for formats 0, 2 and 3.
                            Array.Reverse(tempData);
                            //ID号格式为BCD码
                            if (prodll.StuAFN10F7Up.NodeInfo[i].IdStyle == 1)
                            {
                                // Format 1 reverses a second time, restoring the received byte
                                // order before BCD decoding with a space between groups.
                                Array.Reverse(tempData);
                                int pos = 0;
                                prodll.StuAFN10F7Up.NodeInfo[i].Id = SdkCommon.GetBcdStringFromBuffer(tempData, ref pos, tempData.Length, " ");
                            }
                            else if ((prodll.StuAFN10F7Up.NodeInfo[i].IdStyle == 0) || (prodll.StuAFN10F7Up.NodeInfo[i].IdStyle == 2) || (prodll.StuAFN10F7Up.NodeInfo[i].IdStyle == 3))
                            {
                                // Formats 0, 2 and 3 keep the reversed order, so wire bytes 0A 0B
                                // 0C appear as 0C 0B 0A in the spaced hex text. Any other format
                                // value leaves Id unassigned, although its bytes are still
                                // consumed.
                                prodll.StuAFN10F7Up.NodeInfo[i].Id = SdkCommon.ByteArrayToString(tempData, 16, " ");
                            }
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                prodll.form1.DoDisplayToRichBox("3762协议查询从节点ID号信息解析异常: " + ex.Message);
                return bResult;
            }
            bResult = true;
            return bResult;
        }

        /// <summary>
        /// Reads only the 2-byte network scale. Success returns true from inside the try, so
        /// bResult is used only on the exception path.
        /// </summary>
        public bool Analysis_AFN10F9(byte[] byteUnitData, ProtocolDll prodll)
        {
            bool bResult = false;
            byte[] OriginalData = null;
            if (byteUnitData != null)
                OriginalData = byteUnitData.ToArray();
            try
            {

                byte[] tempData = null;
                prodll.StuAFN10F9Up = new AFN10F9Up();

                SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 2, delegate
                {
                    //主节点区域的规模
                    Array.Reverse(tempData);
                    // Wire bytes 00 04 reverse to "0400", giving a scale of 1024.
                    prodll.StuAFN10F9Up.NetWorkScale = Convert.ToInt32(SdkCommon.ByteArrayToString(tempData, 16), 16);
                });
                return true;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                prodll.form1.DoDisplayToRichBox("3762协议查询HPLC网络规模解析异常: " + ex.Message);
                return bResult;
            }


        }

        /// <summary>
        /// Reads a 5-byte header (a 2-byte total, a 2-byte start index and a 1-byte reply count),
        /// then one 11-byte record per node: a 6-byte address and 5 bytes of topology info. With a
        /// reply count of 3 the unit is 5 + 33 = 38 bytes.
        /// </summary>
        public bool Analysis_AFN10F21(byte[] byteUnitData, ProtocolDll prodll)
        {
            bool bResult = false;
            byte[] OriginalData = null;
            if (byteUnitData != null)
                OriginalData = byteUnitData.ToArray();
            try
            {
                byte[] tempData = null;
                prodll.StuAFN10F21Up = new AFN10F21Up();

                SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 2, delegate
                {
                    // The detail is printed before the reverse, so it shows the bytes in received
                    // order.
                    PrintAnalyzeDetail(tempData, "节点总数量");
                    Array.Reverse(tempData);
                    prodll.StuAFN10F21Up.NodeTotalCount = Convert.ToInt32(SdkCommon.ByteArrayToString(tempData, 16), 16);
                });
                SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 2, delegate
                {
                    PrintAnalyzeDetail(tempData, "节点起始序号");
                    Array.Reverse(tempData);
                    prodll.StuAFN10F21Up.NodeBeginNum = Convert.ToInt32(SdkCommon.ByteArrayToString(tempData, 16), 16);
                });
                SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 1, delegate
                {
                    PrintAnalyzeDetail(tempData, "本次应答的节点数量");
                    // Parsing the hex text of a single byte gives that byte's own value, 0 to 255.
                    prodll.StuAFN10F21Up.RespondNodeCount = Convert.ToByte(SdkCommon.ByteArrayToString(tempData, 16), 16);
                });

                // Neither array is pre-filled, so any slot whose parse below fails stays null.
                prodll.StuAFN10F21Up.ArrayNodeAddr = new string[prodll.StuAFN10F21Up.RespondNodeCount];
                prodll.StuAFN10F21Up.ArrayNetTopologyInfo = new ClassNetTopologyInfo[prodll.StuAFN10F21Up.RespondNodeCount];
                for (int i = 0; i < prodll.StuAFN10F21Up.RespondNodeCount; i++)
                {
                    //节点地址 6字节
                    SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 6, delegate
                    {
                        PrintAnalyzeDetail(tempData, "节点 " + (i + 1).ToString() + " 地址");
                        // When ParseMACAddress returns false, the address slot stays null. The six
                        // bytes are still consumed, so the next node stays aligned.
                        if (SdkCommon.ParseMACAddress(tempData, out string str))
                        {
                            prodll.StuAFN10F21Up.ArrayNodeAddr[i] = str;
                        }
                    });

                    //网络拓扑信息 5字节
                    SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 5, delegate
                    {
                        PrintAnalyzeDetail(tempData, "节点 " + (i + 1).ToString() + " 网络拓扑信息");
                        // A false result from ParseTopoInfo leaves this node's topology slot null
                        // while the five bytes are still consumed.
                        if (ParseTopoInfo(tempData, out ClassNetTopologyInfo topoInfo))
                        {
                            prodll.StuAFN10F21Up.ArrayNetTopologyInfo[i] = topoInfo;
                        }
                    });
                }


            }
            catch (Exception ex)
            {
                // Fields decoded before the exception stay on StuAFN10F21Up.
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                prodll.form1.DoDisplayToRichBox("3762协议查询网络拓扑信息解析异常: " + ex.Message);
                return bResult;

            }
            bResult = true;
            return bResult;
        }

        /// <summary>
        /// Decodes the dual-mode network topology reply. It has the same layout as the single-mode
        /// topology reply, but the 5-byte info is read with ParseDualModeTopoInfo.
        /// </summary>
        public bool Analysis_AFN10F20(byte[] byteUnitData, ProtocolDll prodll)
        {
            bool bResult = false;
            byte[] OriginalData = null;
            if (byteUnitData != null)
                OriginalData = byteUnitData.ToArray();

            try
            {
                byte[] tempData = null;
                prodll.StuAFN10F20Up = new AFN10F20Up();

                SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 2, delegate
                {
                    PrintAnalyzeDetail(tempData, "节点总数量");
                    Array.Reverse(tempData);
                    prodll.StuAFN10F20Up.NodeTotalCount = Convert.ToInt32(SdkCommon.ByteArrayToString(tempData, 16), 16);
                });
                SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 2, delegate
                {
                    PrintAnalyzeDetail(tempData, "节点起始序号");
                    Array.Reverse(tempData);
                    prodll.StuAFN10F20Up.NodeBeginNum = Convert.ToInt32(SdkCommon.ByteArrayToString(tempData, 16), 16);
                });
                SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 1, delegate
                {
                    PrintAnalyzeDetail(tempData, "本次应答的节点数量");
                    // The reply count read here sizes both arrays and the loop, exactly as in F21.
                    prodll.StuAFN10F20Up.RespondNodeCount = Convert.ToByte(SdkCommon.ByteArrayToString(tempData, 16), 16);
                });

                prodll.StuAFN10F20Up.ArrayNodeAddr = new string[prodll.StuAFN10F20Up.RespondNodeCount];
                prodll.StuAFN10F20Up.ArrayNetTopologyInfo = new DualModeClassNetTopologyInfo[prodll.StuAFN10F20Up.RespondNodeCount];
                for (int i = 0; i < prodll.StuAFN10F20Up.RespondNodeCount; i++)
                {
                    // Pre-creating each entry means a failed ParseDualModeTopoInfo leaves an empty
                    // default object in the slot rather than null, unlike F21 where the slot stays
                    // null.
                    prodll.StuAFN10F20Up.ArrayNetTopologyInfo[i] = new DualModeClassNetTopologyInfo();
                    //节点地址 6字节
                    SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 6, delegate
                    {
                        PrintAnalyzeDetail(tempData, "节点 " + (i + 1).ToString() + " 地址");
                        // On a false return the address slot stays null, and the next read still
                        // starts at the following record.
                        if (SdkCommon.ParseMACAddress(tempData, out string str))
                        {
                            prodll.StuAFN10F20Up.ArrayNodeAddr[i] = str;
                        }
                    });
                    //网络拓扑信息 5字节
                    SdkCommon.Basic_analysis(ref OriginalData, ref tempData, 5, delegate
                    {
                        PrintAnalyzeDetail(tempData, "节点 " + (i + 1).ToString() + " 网络拓扑信息");
                        // A successful parse replaces the pre-created entry with the object the
                        // parser returns.
                        if (ParseDualModeTopoInfo(tempData, out DualModeClassNetTopologyInfo dualModeTopoInfo))
                        {
                            prodll.StuAFN10F20Up.ArrayNetTopologyInfo[i] = dualModeTopoInfo;
                        }
                    });
                }


            }
            catch (Exception ex)
            {
                // Any exception ends the parse with StuAFN10F20Up partly filled and a false
                // return.
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                prodll.form1.DoDisplayToRichBox("查询双模网络拓扑信息解析异常: " + ex.Message);
                return bResult;

            }
            bResult = true;
            return bResult;
        }


        #endregion
    }
}
