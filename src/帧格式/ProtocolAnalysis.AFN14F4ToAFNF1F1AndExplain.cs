/*
 * Turns uplink Q/GDW 1376.2 ("3762") data units into structured results and readable Chinese text.
 * The Analysis_ methods copy the input and fill a fresh result object on the shared ProtocolDll
 * through a chain of SdkCommon.Basic_analysis calls, whose order and lengths decide which bytes
 * land in which field. The Parse methods split packed topology bytes into node fields through bit
 * strings. Many small GetExplain_ helpers map coded bytes or bit flags to labels.
 * PrintAnalyzeDetail collects per-field hex lines in Parent.StrFrameSect, and DealWithSectInfo
 * later splices that block into Parent.StrResultSection, so it must run after the field printing.
 */
using System;
using System.Linq;
using static MeterReading.帧格式.ProtocolDll;

using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace MeterReading.帧格式
{
    public partial class ProtocolAnalysis
    {




        #region AFN14H F4 路由请求交采信息
        /// <summary>
        /// 对外显示接口（交采数据抄读）
        /// </summary>
        /// <param name="byteUnitData"></param>
        public bool Analysis_AFN14F4(byte[] byteUnitData,ProtocolDll prodll)
        {
            byte[] byteData;
            bool lret;
            try
            {
                byteData = null;
                // ToArray makes a new array, so the array passed by ref to Basic_analysis is never
                // the caller's own. A null input leaves byteData null.
                if (byteUnitData != null) byteData = byteUnitData.ToArray();

                byte[] tempData = null; //临时数组
                // A new result object replaces the previous one on every call. If an exception
                // stops parsing midway, StuAFN14F4Up keeps only the fields filled before the
                // failure, not the earlier frame's values.
                prodll.StuAFN14F4Up = new AFN14F4Up();

                // The order of these calls is the field order: a 1-byte data item type first, then
                // a 4-byte data item identifier.
                SdkCommon.Basic_analysis(ref byteData, ref tempData, 1, () =>
                {
                    prodll.StuAFN14F4Up.DataItemType = tempData[0];
                });

                SdkCommon.Basic_analysis(ref byteData, ref tempData, 4, () =>
                {
                    // The identifier is copied with ToArray because tempData is a shared ref
                    // buffer that the next Basic_analysis call can reassign.
                    prodll.StuAFN14F4Up.ByteArrayDataItemIdentify = tempData.ToArray();
                });
        
                lret = true;
                
            }
            catch (Exception e)
            {
                LogManage.WriteToErrorLogAsLog4Net(e, "");
                // Besides the log entry, the failure is shown in the form's rich text box, and the
                // method reports false.
                prodll.form1.DoDisplayToRichBox("3762协议路由请求交采信息解析异常: " + e.Message);
                lret = false;
            }
            return lret;
        }




        #endregion



        #region AFN15H F1 文件传输应答
        
        /// <summary>
        /// 路由请求对时公共回复解析
        /// </summary>
        /// <param name="byteUnitData"></param>
        public bool Analysis_AFN15F1(byte[] byteUnitData, ProtocolDll prodll)
        {
        
            byte[] byteData;
            bool lret;
            try
            {
                byteData = null;
                if (byteUnitData != null) byteData = byteUnitData.ToArray();

                byte[] tempData = null; //临时数组
                // The previous AFN15F1 result is discarded before parsing, as in Analysis_AFN14F4.
                prodll.StuAFN15F1Up = new AFN15F1Up();
                SdkCommon.Basic_analysis(ref byteData, ref tempData, 4, () =>
                {
                    // BitConverter reads the four bytes in host order. On a little-endian host, 01
                    // 00 00 00 gives 1, which is stored as the decimal string "1".
                    prodll.StuAFN15F1Up.ReceiveSegmentIdentity = BitConverter.ToInt32(tempData, 0).ToString();
                });

                lret = true;

            }
            catch (Exception e)
            {
                LogManage.WriteToErrorLogAsLog4Net(e, "");
                // Unlike the other two analysers, this one shows only the exception message, with
                // no prefix.
                prodll.form1.DoDisplayToRichBox(e.Message);
                lret = false;
            }
            return lret;
        }

        #endregion

        #region 分析AFNF1F1
        /// <summary>
        /// 路由上报并发抄表结果处理
        /// </summary>
        public bool Analysis_AFNF1F1(byte[] byteUnitData, ProtocolDll prodll)
        {
            byte[] byteData;
            bool lret;
            try
            {
                byteData = null;
                if (byteUnitData != null) byteData = byteUnitData.ToArray();

                byte[] tempData = null; //临时数组

                // The result object is recreated here, so a failed parse never leaves fields from
                // an earlier frame.
                prodll.StuAFNF1F1Up = new AFNF1F1Up();

                SdkCommon.Basic_analysis(ref byteData, ref tempData, 1, () =>
                {
                    // Fields are read in this order: 1-byte protocol type, 2-byte packet length,
                    // then that many bytes of packet content.
                    prodll.StuAFNF1F1Up.ProtocolType = tempData[0];
                });
                SdkCommon.Basic_analysis(ref byteData, ref tempData, 2, () =>
                {
                    // The length is little-endian: low byte first. For example, bytes 0x10 0x01
                    // give 0x10 + (0x01 << 8) = 0x0110 = 272.
                    prodll.StuAFNF1F1Up.PacketLen = (Int16)(tempData[0] + (tempData[1] << 8));
                });
                // This call uses the length decoded just above, so it must stay after the length
                // call. The content length comes from the frame itself, not from a constant.
                SdkCommon.Basic_analysis(ref byteData, ref tempData, prodll.StuAFNF1F1Up.PacketLen, () =>
                {
                    // The content is copied out of the shared tempData buffer so later reuse of
                    // that buffer cannot change the stored bytes.
                    prodll.StuAFNF1F1Up.ByteArrayPacketContent = tempData.ToArray();
                });

                lret = true;
            }
            catch (Exception exc)
            {
                LogManage.WriteToErrorLogAsLog4Net(exc, "");
                prodll.form1.DoDisplayToRichBox("3762协议上行并发抄表结构解析异常: " + exc.Message);
                lret = false;
            }
            return lret;
        }

        #endregion
        /// <summary>
        /// 处理单个数据的格式
        /// </summary>
        /// <param name="strOut"></param>
        /// <param name="dataFormat"></param>
        /// <returns></returns>
        /// 
        private string DealSingleDataStyle(string strOut, string dataFormat)
        {
            // Places a decimal point in a digit string at the position of '.' in dataFormat. For
            // example, "12345" with format "XXX.XX" gives nIndex 3 and the result "123.45".
            string strResult = string.Empty;

            try
            {
                // strResult is set before any operation that can throw, so on an exception the
                // caller gets strOut unchanged. A format without '.' also returns strOut as it is.
                strResult = strOut;
                if (dataFormat.Contains("."))
                {
                    int nIndex = dataFormat.IndexOf('.');
                    if (strResult.StartsWith("-"))
                    {
                        // For a negative value, the insert position moves one place right to skip
                        // the sign. "-12345" with nIndex 3 becomes "-123.45". This branch has no
                        // length check, so a too-short string makes Insert throw, and the
                        // unchanged input is returned from the catch.
                        strResult = strResult.Insert(nIndex + 1, ".");
                        strResult = "-" + strResult.Substring(1);
                    }
                    else
                    {
                        // A non-negative string no longer than nIndex gets no point and is
                        // returned unchanged.
                        if (strResult.Length > nIndex)
                        {
                            strResult = strResult.Insert(nIndex, ".");
                        }
                    }
                    
                }

            }
            catch (Exception e)
            {
                LogManage.WriteToErrorLogAsLog4Net(e, "");
            }

            return strResult;
        }

        /// <summary>
        /// 获取物理相位
        /// </summary>
        /// <param name="bytePhaseInfoRaw"></param>
        /// <param name="bytePhaseInfo"></param>
        /// <param name="byteMeterType"></param>
        /// <param name="byteLineAnomaly"></param>
        /// <param name="byteTriphasePhaseSequenceType"></param>
        /// <returns></returns>
        private string GetPhysicalPhase(byte bytePhaseInfoRaw, byte bytePhaseInfo, byte byteMeterType,byte byteLineAnomaly,byte byteTriphasePhaseSequenceType)
        {
            // The checks run in order, and the first match wins. A raw phase info byte of 7 or
            // 0x0F reports "ABC" before the meter type or line state is looked at.
            try
            {
                if (bytePhaseInfoRaw == 7 || bytePhaseInfoRaw == 0x0F)
                {
                    return "ABC";
                }

                
                // A phase value of 0 with no line anomaly means recognition has not finished.
                if (bytePhaseInfo==0 && byteLineAnomaly==0)
                {
                    return "识别中";
                }
                // Only a three-phase meter (type 1) that reports an anomaly enters here. A
                // three-phase meter with anomaly 0 skips this branch and falls through to the last
                // else.
                if (byteMeterType ==1 && byteLineAnomaly==1)
                {
                    // Phase value 7 means all three phases are seen, so the sequence type names
                    // the wrong phase order. Codes 1 to 5 give the same labels as
                    // GetExplain_TriphasePhaseSequenceType.
                    if (bytePhaseInfo == 7) {
                        switch (byteTriphasePhaseSequenceType)
                        {
                            case 1:
                                return "ACB";
                            case 2:
                                return "BAC"; 
                            case 3:
                                return "BCA"; 
                            case 4:
                                return "CAB"; 
                            case 5:
                                return "CBA"; 
                            default:
                                return "线路异常"; 
                        }
                    }
                    else
                    {
                        // Without all three phases, sequence code 0 means phase loss, and 6 means
                        // phase loss with neutral and live reversed.
                        switch (byteTriphasePhaseSequenceType)
                        {
                            case 0:
                                return "断相";
                            case 6:
                                return "零火反接(断相)";
                            default:
                                return "线路异常";
                        }
                    }


                }
                else if (byteMeterType == 0)
                {
                    // A single-phase meter (type 0) with the anomaly flag and sequence 0 means
                    // neutral and live are reversed.
                    if (byteLineAnomaly == 1 && byteTriphasePhaseSequenceType==0)
                    {

                        return "零火反接";
                    }
                    else if (byteLineAnomaly == 0 && byteTriphasePhaseSequenceType == 0)
                    {
                        // With no anomaly, only a single phase bit is named: 0x01 is A, 0x02 is B,
                        // 0x04 is C. A mixed value such as 0x03 falls to the normal-or-unsupported
                        // label.
                        switch (bytePhaseInfo)
                        {
                            case 0x01:
                                return "A";
                            case 0x02:
                                return "B";
                            case 0x04:
                                return "C";
                            default:
                                return "线路正常或不支持";
                        }
                    }
                    else if(byteLineAnomaly==0)
                    {
                        return "线路正常或不支持";
                    }
                    else 
                    {
                        return "线路异常";
                    }
                }
                else
                {
                    
                    // This branch covers meter types other than 0, together with a three-phase
                    // meter that has anomaly 0. Only the anomaly flag decides the label here.
                    if (byteLineAnomaly == 0)
                    {
                        return "线路正常或不支持";
                    }
                    return "线路异常";
                }
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                // On an exception the caller gets an empty string, not a phase label.
                return "";
            }
            
        } 

        private string GetExplain_DataItem(byte byteInput)
        {
            // Protocol code 1 maps to DL/T645-2007 and 2 to DL/T698.45. Every other value is
            // reserved.
            switch(byteInput)
            {
                case 1:
                    return "DL/T645-2007";
                case 2:
                    return "DL/T698.45";
                default:
                    return "保留";
            }
        }
        /// <summary>
        /// 解析0x20上行报文节点提取
        /// </summary>
        /// <param name="byteInput"></param>
        /// <param name="topoInfo"></param>
        /// <returns></returns>
        public bool ParseDualModeTopoInfo(byte[] byteInput,out DualModeClassNetTopologyInfo topoInfo)
        {
            // lret stays false unless every step below finishes, while topoInfo always leaves the
            // method non-null.
            bool lret =false ;
            topoInfo = new DualModeClassNetTopologyInfo();
            byte[] byteData;
            try
            {
                // Bytes 0 and 1 hold the node flag and module type. They are reversed so the high
                // byte comes first in the combined bit string. An input shorter than two bytes
                // makes byteData[1] throw, so the method returns false.
                byteData = byteInput.Take(2).ToArray();
                if (byteData != null)
                {
                    Array.Reverse(byteData);
                    var bitString = SdkCommon.GetBitStringFormByte(byteData[0]);
                    bitString += SdkCommon.GetBitStringFormByte(byteData[1]);

                    // The first four characters of the 16-character bit string become ModuleType,
                    // and the remaining twelve become NodeFlag.
                    topoInfo.NodeFlag = Convert.ToInt32(bitString.Substring(4, 12), 2);
                    topoInfo.ModuleType = Convert.ToInt32(bitString.Substring(0, 4), 2);
                }

                byteData = byteInput.Skip(2).Take(2).ToArray();
                if (byteData != null)
                {
                    Array.Reverse(byteData);
                    // Bytes 2 and 3 are the agent node flag in little-endian order. After
                    // reversing, the hex text is parsed as base 16: 0x34 0x12 becomes "1234",
                    // which is 0x1234 = 4660.
                    topoInfo.AgentNodeFlag = Convert.ToInt32(SdkCommon.ByteArrayToString(byteData, 16,string.Empty),16);
                }

                // If the input has fewer than five bytes, this array is empty, byteData[0] throws,
                // and the method returns false. Fields set above stay in topoInfo.
                byteData = byteInput.Skip(4).Take(1).ToArray();
                if (byteData != null)
                {
                    // Byte 4 packs channel, role and level. It is handed to ParseDualModeNodeInfo, and
                    // NodeInfo is only assigned when that parse succeeds.
                    if(ParseDualModeNodeInfo(byteData[0], out DualModeClassNodeInfo nodeInfo))
                    {
                        topoInfo.NodeInfo = nodeInfo;
                    }
                }
                lret = true;
            }
            catch(Exception exc)
            {
                LogManage.WriteToErrorLogAsLog4Net(exc, "");
            } 
            return lret;

        }
        /// <summary>
        /// 解析0x20上行报文节点信息
        /// </summary>
        /// <param name="topo"></param>
        /// <param name="netNodeInfo"></param>
        /// <returns></returns>
        public bool ParseDualModeNodeInfo(byte topo,out DualModeClassNodeInfo netNodeInfo)
        {
            bool lret = false;
            // This default object is what the caller receives if the bit parsing throws.
            DualModeClassNodeInfo nodeInfo = new DualModeClassNodeInfo();
            try
            { 
                // The byte is split by bit-string position: first character is NetChannel, the
                // next three are NetRole, and the last four are NetLevel.
                var bitString = SdkCommon.GetBitStringFormByte(topo);
                nodeInfo = new DualModeClassNodeInfo
                {
                    NetChannel = Convert.ToInt32(bitString.Substring(0, 1), 2),
                    NetRole = Convert.ToInt32(bitString.Substring(1, 3), 2),
                    NetLevel = Convert.ToInt32(bitString.Substring(4, 4), 2)
                };
                lret = true;
            }
            catch (Exception exc)
            {
                LogManage.WriteToErrorLogAsLog4Net(exc, "");
            }
            finally
            {
                // The out value is assigned in finally, so the caller gets an object whether or
                // not the parse succeeded. A failure is signalled only by the false return.
                netNodeInfo = nodeInfo;
            }
            return lret;
        }

        /// <summary>
        /// 解析上行报文节点提取
        /// </summary>
        /// <param name="byteInput"></param>
        /// <param name="topoInfo"></param>
        /// <returns></returns>
        public bool ParseTopoInfo(byte[] byteInput, out ClassNetTopologyInfo topoInfo)
        {
            bool lret = false;
            // Same layout as ParseDualModeTopoInfo, except that bytes 0 and 1 form a plain 16-bit
            // node flag, with no module-type bits.
            topoInfo = new ClassNetTopologyInfo();
            byte[] byteData;
            try
            { 
                byteData = byteInput.Take(2).ToArray();
                if (byteData != null)
                {
                    Array.Reverse(byteData);
                    // The two little-endian bytes are reversed and read as hex. For example, 0x05
                    // 0x00 gives "0005", which is 5.
                    topoInfo.NodeFlag = Convert.ToInt32(SdkCommon.ByteArrayToString(byteData, 16, string.Empty), 16);
                }

                byteData = byteInput.Skip(2).Take(2).ToArray();
                if (byteData != null)
                {
                    Array.Reverse(byteData);
                    topoInfo.AgentNodeFlag = Convert.ToInt32(SdkCommon.ByteArrayToString(byteData, 16, string.Empty), 16);
                }

                byteData = byteInput.Skip(4).Take(1).ToArray();
                if (byteData != null)
                {
                    // NodeInfo is set only when ParseNodeInfo reports success. Otherwise it keeps
                    // the value from the ClassNodeInfo constructor.
                    if (ParseNodeInfo(byteData[0], out ClassNodeInfo nodeInfo))
                    {
                        topoInfo.NodeInfo = nodeInfo;
                    }
                }
                lret = true;
            }
            catch (Exception exc)
            {
                LogManage.WriteToErrorLogAsLog4Net(exc, "");
            } 
            return lret;

        }
        /// <summary>
        /// 解析节点信息
        /// </summary>
        /// <param name="topo"></param>
        /// <param name="netNodeInfo"></param>
        /// <returns></returns>
        public bool ParseNodeInfo(byte topo, out ClassNodeInfo netNodeInfo)
        {
            bool lret = false;
            ClassNodeInfo nodeInfo = new ClassNodeInfo();
            try
            {
               

                // Unlike the dual-mode layout, there is no channel bit. The first four bit
                // characters are NetRole and the last four are NetLevel.
                var bitString = SdkCommon.GetBitStringFormByte(topo);
                nodeInfo = new ClassNodeInfo
                {
                    NetRole = Convert.ToInt32(bitString.Substring(0, 4), 2),
                    NetLevel = Convert.ToInt32(bitString.Substring(4, 4), 2)
                };
                lret = true;
            }
            catch (Exception exc)
            {
                LogManage.WriteToErrorLogAsLog4Net(exc, "");
            }
            finally
            {
                // As in ParseDualModeNodeInfo, the out value is assigned on every path, and a
                // failed parse yields the default object.
                netNodeInfo = nodeInfo;
            }
            return lret;
        }


        /// <summary>
        /// 打印报文分析细节
        /// </summary>
        /// <param name="tempData"></param>
        /// <param name="strHint"></param>
        private void PrintAnalyzeDetail(byte[] tempData, string strHint)
        {
            // This only appends when frame analysis is switched on, and Parent must be set
            // before calling. Null or empty data adds no line, so empty fields leave no trace in
            // the section log.
            if(Parent.IsAnalyze3762Frame)
            {
                if (tempData != null)
                {
                    if (tempData.Length != 0)
                    {
                        // Each line reads "[hint] " followed by the bytes as space-separated hex.
                        // DealWithSectInfo later moves this text into the result section.
                        Parent.StrFrameSect += "[" + strHint + "] " + SdkCommon.ByteArrayToString(tempData, 16, " ") + "\r\n";
                    }
                }
            }
            

        }

        /// <summary>
        /// Integer overload: prints the value as hex padded to at least two digits, so 5 gives "05"
        /// and 300 gives "12C". Like the array overload, it relies on Parent being set.
        /// </summary>
        private void PrintAnalyzeDetail(int tempData, string strHint)
        {
            if(Parent.IsAnalyze3762Frame)
            {
                Parent.StrFrameSect += "[" + strHint + "] " + tempData.ToString("X2") + "\r\n";
            }
            

        }
        /// <summary>
        /// 处理抄读结果
        /// </summary>
        /// <param name="nInput"></param>
        /// <returns></returns>
        private string GetExplain_ErrorStatus(Int32 nInput)
        {
            try
            {
                string strResult;
                // Codes 0 to 12 and 109 to 111 have labels. Every other code, including 13 to 108,
                // is reported as an unknown error.
                switch (nInput)
                {
                    case 0x00:
                        strResult = "通信超时";
                        break;
                    case 0x01:
                        strResult = "无效数据单元";
                        break;
                    case 0x02:
                        strResult = "长度错";
                        break;
                    case 0x03:
                        strResult = "校验错误";
                        break;
                    case 4:
                        strResult = "信息类不存在";
                        break;
                    case 5:
                        strResult = "格式错误";
                        break;
                    case 6:
                        strResult = "表号重复";
                        break;
                    case 7:
                        strResult = "表号不存在";
                        break;
                    case 8:
                        strResult = "电表应用层无应答";
                        break;
                    case 9:
                        strResult = "CCO忙，不允许抄表";
                        break;
                    case 10:
                        strResult = "主节点不支持此命令";
                        break;
                    case 11:
                        strResult = "从节点不应答";
                        break;
                    case 12:
                        strResult = "从节点不在网内";
                        break;
                    case 109:
                        strResult = "超过最大并发数";
                        break;
                    case 110:
                        strResult = "超过单个 Q/GDW 1376.2 帧最大允许的电表协议报文条数";
                        break;
                    case 111:
                        strResult = "该表正在抄读中";
                        break;
                    default:
                        strResult = "未知错误";
                        break;
                }
                return strResult;
            }
            catch (Exception e)
            {
                LogManage.WriteToErrorLogAsLog4Net(e, "");
                return "";
            }
        }
        /// <summary>
        /// 针对一个字节的位格式解析
        /// </summary>
        /// <param name="byteInput"></param>
        /// <param name="strItemName"></param>
        /// <param name="strTab"></param>
        /// <param name="str0"></param>
        /// <param name="str1"></param>
        /// <returns></returns>
        /// 
        private string DealWithBitValue(byte byteInput, string strItemName, string strTab, string str0, string str1)
        {
            string strResult = string.Empty;

            // Builds tab + name + ":" + hex + ":" + meaning. For example, (1, "A", "\t", "off",
            // "on") gives "\tA:01:on". Values other than 0 and 1 leave nothing after the last
            // colon.
            strResult += strTab + strItemName + ":" + byteInput.ToString("X2") + ":";
            if (byteInput == 0)
            {
                strResult += str0;
            }
            else if (byteInput == 1)
            {
                strResult += str1;
            }
            return strResult;
        }
        /// <summary>
        /// 处理设备类型（子节点8090)
        /// </summary>
        /// <param name="byteInput"></param>
        /// <returns></returns>
        private string GetExplain_DeviceType_F112(byte byteInput)
        {
            try
            {
                string strResult;
                // Values 1 to 7 name device kinds. Zero and anything above 7 read as reserved.
                switch (byteInput)
                {
                    case 1: strResult = "抄控器"; break;
                    case 2: strResult = "集中器本地通信单元"; break;
                    case 3: strResult = "单相电表通信单元"; break;
                    case 4: strResult = "中继器"; break;
                    case 5: strResult = "II型采集器"; break;
                    case 6: strResult = "I型采集器"; break;
                    case 7: strResult = "三相电表通信单元"; break;
                    default: strResult = "保留"; break;
                }
                return strResult;
            }
            catch (Exception e)
            {
                LogManage.WriteToErrorLogAsLog4Net(e, "");
                return "";
            }
        }


        /// <summary>
        /// 处理协议选择（0x01）
        /// </summary>
        /// <param name="byteInput"></param>
        /// <returns></returns>
        public string GetExplain_Protocol(byte byteInput)
        {
            try
            {

                string strResult;
                // Protocol selection: 0 is transparent transfer, 1 and 2 are the two DL/T645
                // editions, and anything else is reserved.
                if (byteInput == 0)
                {
                    strResult = "透明传输";
                }
                else if (byteInput == 1)
                {
                    strResult = "DL/T645-1997";
                }
                else if (byteInput == 2)
                {
                    strResult = "DL/T645-2007";
                }
                else
                {
                    strResult = "保留";
                }
                return strResult;
            }
            catch (Exception e)
            {
                LogManage.WriteToErrorLogAsLog4Net(e, "");
                return "";
            }
        }

        /// <summary>
        /// 处理设备类型
        /// </summary>
        /// <param name="byteInput"></param>
        /// <returns></returns>
        public string GetExplain_DeviceType(byte byteInput)
        {
            try
            {
                string strResult;
                // Only 0, 1 and 2 are named. Every other byte is reserved.
                switch (byteInput)
                {
                    case 0: strResult = "透明传输"; break;
                    case 1: strResult = "电能表"; break;
                    case 2: strResult = "高速载波(HPLC)通信模块"; break;
                    default: strResult = "保留"; break;
                }
                return strResult;
            }
            catch (Exception e)
            {
                LogManage.WriteToErrorLogAsLog4Net(e, "");
                return "";
            }
        }

        /// <summary>
        /// 处理设备类型（8E06）
        /// </summary>
        /// <param name="byteInput"></param>
        /// <returns></returns>
        private string GetExplain_NodeType_ModuleType(byte byteInput)
        {
            try
            {
                string strResult;
                // 0 and 1 name the module kind, and 0x0F explicitly means unknown. Every other
                // value is reserved.
                switch (byteInput)
                {
                    case 0: strResult = "电表模块"; break;
                    case 1: strResult = "采集器模块"; break;
                    case 0x0F: strResult = "未知"; break;
                    default: strResult = "保留"; break;
                }
                return strResult;
            }
            catch (Exception e)
            {
                LogManage.WriteToErrorLogAsLog4Net(e, "");
                return "";
            }
        }

        /// <summary>
        /// 处理身份识别(0x8E06)
        /// </summary>
        /// <param name="byteInput"></param>
        /// <returns></returns>
        private string GetExplain_NodeType_IDStyle(byte byteInput)
        {
            try
            {
                string strResult;
                // The identity encoding style: 0 is combined mode, then BCD, BIN and ASCII for 1
                // to 3.
                switch (byteInput)
                {
                    case 0:
                        strResult = "组合模式";
                        break;
                    case 1:
                        strResult = "BCD码";
                        break;
                    case 2:
                        strResult = "BIN码";
                        break;
                    case 3:
                        strResult = "ASCII码";
                        break;
                    default:
                        strResult = "保留";
                        break;
                }
                return strResult;
            }
            catch (Exception e)
            {
                LogManage.WriteToErrorLogAsLog4Net(e, "");
                return "";
            }
        }


        /// <summary>
        /// 处理当前工作状态
        /// </summary>
        /// <param name="byteInput"></param>
        /// <returns></returns>
        private string GetExplain_CurrentStatus(byte byteInput)
        {
            try
            {
                string strResult;
                // Values 0 to 3 are work states, and anything higher reads as undefined.
                switch (byteInput)
                {
                    case 0:
                        strResult = "抄表";
                        break;
                    case 1:
                        strResult = "搜表";
                        break;
                    case 2:
                        strResult = "升级";
                        break;
                    case 3:
                        strResult = "其他";
                        break;
                    default:
                        strResult = "未定义";
                        break;
                }
                return strResult;
            }
            catch (Exception e)
            {
                LogManage.WriteToErrorLogAsLog4Net(e, "");
                return "";
            }
        }
        /// <summary>
        /// 处理工作步骤
        /// </summary>
        /// <param name="byteInput"></param>
        /// <returns></returns>
        private static string GetExplain_WorkStep(byte byteInput)
        {
            try
            {
                string strResult;
                // Steps are numbered from 1. Zero and values above 8 read as spare.
                switch (byteInput)
                {
                    case 1:
                        strResult = "初始状态";
                        break;
                    case 2:
                        strResult = "直抄";
                        break;
                    case 3:
                        strResult = "中继";
                        break;
                    case 4:
                        strResult = "监控状态";
                        break;
                    case 5:
                        strResult = "广播状态";
                        break;
                    case 6:
                        strResult = "广播召读电表";
                        break;
                    case 7:
                        strResult = "读侦听信息";
                        break;
                    case 8:
                        strResult = "空闲";
                        break;
                    default:
                        strResult = "备用";
                        break;
                }
                return strResult;
            }
            catch (Exception e)
            {
                LogManage.WriteToErrorLogAsLog4Net(e, "");
                return "";
            }
        }

        /// <summary>
        /// 处理相位信息
        /// </summary>
        /// <param name="byteInput"></param>
        /// <returns></returns>
        private static string GetExplain_Phase(byte byteInput)
        {
            try
            {
                string strResult;
                // Phase lines are numbered 1 to 3 for A to C. Zero and other values read as
                // unknown.
                switch (byteInput)
                {
                    case 1:
                        strResult = "1相/A相线";
                        break;
                    case 2:
                        strResult = "2相/B相线";
                        break;
                    case 3:
                        strResult = "3相/C相线";
                        break;
                    default:
                        strResult = "未知相线";
                        break;
                }
                return strResult;
            }
            catch (Exception e)
            {
                LogManage.WriteToErrorLogAsLog4Net(e, "");
                return "";
            }
        }

        /// <summary>
        /// 处理节点角色
        /// </summary>
        /// <param name="nInput"></param>
        /// <returns></returns>
        private string GetExplain_NodeRole(Int32 nInput)
        {
            try
            {
                string strResult;
                // Role codes start at 1, where 1 is invalid. Zero and values above 4 read as
                // undefined.
                switch (nInput)
                {
                    case 1:
                        strResult = "无效";
                        break;
                    case 2:
                        strResult = "末梢节点(STA)";
                        break;
                    case 3:
                        strResult = "代理节点(PCO)";
                        break;
                    case 4:
                        strResult = "主节点(CCO)";
                        break;
                    default:
                        strResult = "未定义";
                        break;
                }
                return strResult;
            }
            catch (Exception e)
            {
                LogManage.WriteToErrorLogAsLog4Net(e, "");
                return "";
            }
        }
        /// <summary>
        /// 获取扩展相位
        /// </summary>
        /// <param name="byteInput"></param>
        /// <returns></returns>
        public string GetExplain_Phase_Extra(byte byteInput)
        {
            try
            {
                string strOut = string.Empty;

                // Only the low three bits matter. If none is set, for example 0x08, the meter
                // either lacks support or is still identifying.
                if ((byteInput & 0x07) == 0)
                {
                    return "电表不支持或者正在识别中";
                }

                // Each of bits 0, 1 and 2 fills one slot, and an unset bit leaves only ";". This
                // keeps three separators, so 0x05 gives "A相;;C相;".
                if ((byteInput & 0x01) == 0x01)
                {
                    strOut += "A相;";
                }
                else
                {
                    strOut += ";";
                }

                if (((byteInput >> 1) & 0x01) == 0x01)
                {
                    strOut += "B相;";
                }
                else
                {
                    strOut += ";";
                }

                if (((byteInput >> 2) & 0x01) == 0x01)
                {
                    strOut += "C相;";
                }
                else
                {
                    strOut += ";";
                }

                return strOut;
            }
            catch (Exception e)
            {
                LogManage.WriteToErrorLogAsLog4Net(e, "");
                return "";
            }
        }
        /// <summary>
        /// 获取电表类型
        /// </summary>
        /// <param name="byteInput"></param>
        /// <returns></returns>
        public string GetExplain_MeterType(byte byteInput)
        {
            try
            {
                switch (byteInput)
                {
                    case 0x00:
                        return "单相表";
                    case 0x01:
                        return "三相表";
                    default:
                        return "未定义";
                }
            }
            catch (Exception e)
            {
                LogManage.WriteToErrorLogAsLog4Net(e, "");
                return "";
            }
        }
        /// <summary>
        /// 获取线路状态
        /// </summary>
        /// <param name="byteInput"></param>
        /// <param name="byteMeterType"></param>
        /// <returns></returns>
        public string GetExplain_LineAnomaly(byte byteInput, byte byteMeterType)
        {
            try
            {
                string strOut = string.Empty;
                switch (byteInput)
                {
                    case 0x00:
                        strOut = "无异常或不支持识别";
                        break;
                    case 0x01:
                        // For anomaly 1 the text depends on the meter type. A meter type other
                        // than 0 or 1 leaves strOut empty, so an empty string is returned.
                        switch (byteMeterType)
                        {
                            case 0x00:
                                strOut += "零火线反接";
                                break;
                            case 0x01:
                                strOut += "逆相序、断相、零火反接";
                                break;
                        }
                        break;
                    default:
                        strOut = "未定义";
                        break;
                }
                return strOut;
            }
            catch (Exception e)
            {
                LogManage.WriteToErrorLogAsLog4Net(e, "");
                return "";
            }
        }
        /// <summary>
        /// 获取三相相序类型
        /// </summary>
        /// <param name="byteInput"></param>
        /// <returns></returns>
        public string GetExplain_TriphasePhaseSequenceType(byte byteInput)
        {
            try
            {
                switch (byteInput)
                {
                    case 0:
                        return "ABC(正常相序)";
                    case 1:
                        return "ACB";
                    case 2:
                        return "BAC";
                    case 3:
                        return "BCA";
                    case 4:
                        return "CAB";
                    case 5:
                        return "CBA";
                    case 6:
                        return "零火反接";
                    default:
                        return "保留";
                }
            }
            catch (Exception e)
            {
                LogManage.WriteToErrorLogAsLog4Net(e, "");
                return "";
            }
        }

        /// <summary>
        /// 完成报文段的添加
        /// </summary>
        private void DealWithSectInfo()
        {
            try
            {

                string strFirst = Parent.StrFrameDivideLine + "报文分段 开始 (字节序)\r\n";
                string strLast = Parent.StrFrameDivideLine + "报文分段 结束\r\n";
                // The frame-section block is inserted just before the "报文解析开始" marker line. If the
                // marker is missing, IndexOf returns -1, Substring throws, and the exception is
                // logged with StrResultSection left unchanged.
                var nIndex = Parent.StrResultSection.IndexOf(Parent.StrFrameDivideLine + "报文解析开始");
                var strOut1 = Parent.StrResultSection.Substring(0, nIndex);
                var strOut2 = Parent.StrResultSection.Substring(nIndex);
                // Trim drops the trailing line break left by PrintAnalyzeDetail, and exactly one
                // is added back before the end line.
                Parent.StrResultSection = strOut1 + strFirst + Parent.StrFrameSect.Trim() + "\r\n" + strLast + strOut2;
                // The closing line is appended after the splice, so it ends up after the parse
                // text that followed the marker.
                Parent.StrResultSection += Parent.StrFrameDivideLineShort + "报文解析结束 " + Parent.StrFrameDivideLineShort + "\r\n";
            }
            catch (Exception exc)
            {
                LogManage.WriteToErrorLogAsLog4Net(exc, "");
            }
        }

        /// <summary>
        /// 获取通信方式
        /// </summary>
        /// <param name="byteInput"></param>
        /// <returns></returns>
        private string GetExplain_CommunicationMode(byte byteInput)
        {
            try
            {
                var strOut = string.Empty;
                // Codes 1 to 3 name the carrier or wireless kind. Zero and anything higher are
                // reserved.
                switch (byteInput)
                {
                    case 1:
                        strOut = "窄带电力线载波通信";
                        break;
                    case 2:
                        strOut = "宽带电力线载波通信";
                        break;
                    case 3:
                        strOut = "微功率无线通信";
                        break;
                    default:
                        strOut = "保留";
                        break;
                }
                return strOut;
            }
            catch (Exception e)
            {
                LogManage.WriteToErrorLogAsLog4Net(e, "");
                return "";
            }
        }
        /// <summary>
        /// 获取路由管理方式
        /// </summary>
        /// <param name="byteInput"></param>
        /// <returns></returns>
        private string GetExplain_RouteManageMode(byte byteInput)
        {
            try
            {
                var strOut = string.Empty;
                // RouteMode is one bit: 0 and 1 are named; every other value reads "保留".
                switch (byteInput)
                {
                    case 0:
                        strOut = "本地通信模块无路由管理功能,仅实现通信的调制解调功能";
                        break;
                    case 1:
                        strOut = "本地通信模块带有路由管理功能";
                        break;
                    default:
                        strOut = "保留";
                        break;
                }
                return strOut;
            }
            catch (Exception e)
            {
                LogManage.WriteToErrorLogAsLog4Net(e, "");
                return "";
            }
        }

        /// <summary>
        /// 获取周期抄表模式
        /// </summary>
        /// <param name="byteInput"></param>
        /// <returns></returns>
        private string GetExplain_CycleMeterReadMode(byte byteInput)
        {
            try
            {
                var strOut = string.Empty;
                // 1 and 2 each mean one leading party, and 3 means both modes are supported. That
                // reads as a two-bit mask.
                switch (byteInput)
                {
                    case 1:
                        strOut = "通信模块仅支持集中器主导的周期抄表模式";
                        break;
                    case 2:
                        strOut = "通信模块仅支持路由主导的周期抄表模式";
                        break;
                    case 3:
                        strOut = "通信模块对两种抄表模式都支持";
                        break;
                    default:
                        strOut = "保留";
                        break;
                }
                return strOut;
            }
            catch (Exception e)
            {
                LogManage.WriteToErrorLogAsLog4Net(e, "");
                return "";
            }
        }

        /// <summary>
        /// 是否支持传输延时参数
        /// </summary>
        /// <param name="byteInput"></param>
        /// <returns></returns>
        private string GetExplain_DelaySupportMode(byte byteInput)
        {
            try
            {
                var strOut = string.Empty;

                // Bits 0, 1 and 2 report delay-parameter support for route-led reading, node
                // monitoring and broadcast. For example, 0x05 marks the first and third as
                // supported and the second as not.
                strOut += "路由主动抄表:";
                if ((byteInput & 0x01) == 0x00)
                {
                    strOut += "不支持提供传输延时参数;";
                }
                else
                {
                    strOut += "支持提供传输延时参数;";
                }

                strOut += "从节点监控:";
                if (((byteInput >> 1) & 0x01) == 0x00)
                {
                    strOut += "不支持提供传输延时参数;";
                }
                else
                {
                    strOut += "支持提供传输延时参数;";
                }

                strOut += "广播:";
                if (((byteInput >> 2) & 0x01) == 0x00)
                {
                    strOut += "不支持提供传输延时参数;";
                }
                else
                {
                    strOut += "支持提供传输延时参数;";
                }

                return strOut;
            }
            catch (Exception e)
            {
                LogManage.WriteToErrorLogAsLog4Net(e, "");
                return "";
            }
        }


        /// <summary>
        /// Bits 0, 1 and 2 give the power-loss state of phases A, B and C, and each phase always
        /// appears in the output. For example, 0x02 reports only phase B as lost.
        /// </summary>
        private string GetExplain_LowVoltNetMissInfo(byte byteInput)
        {
            try
            {
                var strOut = string.Empty;

                strOut += "A相:";
                if ((byteInput & 0x01) == 0x00)
                {
                    strOut += "未掉电;";
                }
                else
                {
                    strOut += "掉电;";
                }

                strOut += "B相:";
                if (((byteInput >> 1) & 0x01) == 0x00)
                {
                    strOut += "未掉电;";
                }
                else
                {
                    strOut += "掉电;";
                }

                strOut += "C相:";
                if (((byteInput >> 2) & 0x01) == 0x00)
                {
                    strOut += "未掉电;";
                }
                else
                {
                    strOut += "掉电;";
                }
                return strOut;
            }
            catch (Exception e)
            {
                LogManage.WriteToErrorLogAsLog4Net(e, "");
                return "";
            }
        }

        /// <summary>
        /// 获取设备应具备的退出条件
        /// </summary>
        /// <param name="byteInput"></param>
        /// <returns></returns>
        private string GetExplain_FailActionMode(byte byteInput)
        {
            try
            {
                // Bit 0 is checked first. If bits 0 and 1 are both set, only the bit-0 text is
                // returned. With neither bit set the result is just ";".
                if ((byteInput & 0x01) == 0x01)
                {
                    return "通信模块自主切换特抄节点;";
                }
                else if (((byteInput >> 1) & 0x01) == 0x01)
                {
                    return "集中器发起通知通信模块切换待抄节点;";
                }
                return ";";
            }
            catch (Exception e)
            {
                LogManage.WriteToErrorLogAsLog4Net(e, "");
                return "";
            }

        }








        #region "小工具"
        /// <summary>
        /// A plain holder with preallocated buffers: a 6-byte addr, a 256-byte Data and three
        /// 4-byte arrays. The fields are public and have no checks.
        /// </summary>
        public class FrameFormat
        {

            public byte ctr_Code;
            public byte DataLen;
            public byte CheckSum;
            public byte[] addr = new byte[6];

            public byte[] Data = new byte[256];
            public byte[] CIPHER = new byte[4];
            public byte[] DATA_ID = new byte[4];
            public byte[] operator_Code = new byte[4];

        }
        #endregion
        /// <summary>
        /// Starts as null, and nothing in this part of the class assigns it.
        /// </summary>
        public byte[] ByteArrayDataRegion = null;

    }

}
