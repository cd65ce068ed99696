/*
 * Decodes the data units of several AFN 10, 13 and 14 upstream replies of the 3762 protocol, as
 * the error texts call it, into result objects stored on the ProtocolDll instance passed in. Each
 * method copies the incoming bytes and replaces its own result object on prodll. It then walks the
 * fields in wire order through SdkCommon.Basic_analysis, handing over the remaining buffer and a
 * field length by ref and filling the result from tempData inside the callback. Counts and lengths
 * read early decide how many bytes later steps take, so the call order is part of the format. Any
 * exception is logged, shown through prodll.form1 and returned as false, and the result object
 * keeps whatever had been filled before the failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MeterReading.帧格式
{
    /*
    返回的参数：
    1. 为Bool型的，返回true或者false，代表成功或失败

    参数：
    1. byte[] byteUnitData，表示传入进来的，帧格式中的数据单元
    分析的处理，实例化一个对象后，直接调用即可
     */
    public partial class ProtocolAnalysis
    {
        #region 相位信息查询,F31:上行通信

        /// <summary>
        /// Decodes a phase information reply: a 2-byte node total, a 2-byte start number, a 1-byte
        /// count of nodes in this reply, then a 6-byte address and a 2-byte phase field for each
        /// node. Returns true when nothing in the try block threw.
        /// </summary>
        public bool Analysis_AFN10F31(byte[] byteUnitData, ProtocolDll prodll)   // byteUnitData为数据单元
        {
            try
            {
                // Parsing runs on a copy, so nothing done to data or its elements touches
                // byteUnitData; a null unit stays null, and what follows is left to
                // Basic_analysis.
                byte[] data = byteUnitData == null ? null : byteUnitData.ToArray();
                // tempData is handed to every Basic_analysis call by ref and reused for each
                // field, so a callback that keeps bytes past its own step copies them, as ToArray
                // does in the later methods.
                byte[] tempData = null;

                //创建存放终端抄读到的所有仪表的："数据标识编码"的结构体
                prodll.StuAFN10F31Up = new ProtocolDll.AFN10F31Up();
                

                #region "节点总数量 类型=BIN 长度=2"
                // Each call takes the remaining buffer and a field length, and its callback reads
                // that field from tempData; inserting, dropping or reordering a call shifts every
                // later field.
                SdkCommon.Basic_analysis(ref data, ref tempData, 2,
                    () =>
                    {
                        PrintAnalyzeDetail(tempData, "节点总数量");

                        // The total is decoded by ParseBytesToInt, unlike the later methods, which
                        // either reverse and hex-parse 2-byte values or combine them by shifting.
                        prodll.StuAFN10F31Up.NodeNumber = SdkCommon.ParseBytesToInt(tempData,false);
                    }
                );
                #endregion

                #region "节点起始序号 类型=BIN 长度=2"
                SdkCommon.Basic_analysis(ref data, ref tempData, 2,
                    () =>
                    {
                        PrintAnalyzeDetail(tempData, "节点起始序号");

                        prodll.StuAFN10F31Up.NodeStartNo = SdkCommon.ParseBytesToInt(tempData,false);
                    }
                );
                #endregion

                #region "本次应答的节点数量 类型=BIN 长度=1"
                SdkCommon.Basic_analysis(ref data, ref tempData, 1,
                   () =>
                   {
                       PrintAnalyzeDetail(tempData, "本次应答的节点数量");

                       // The reply count is one raw byte, 0 to 255, and it alone sizes the node
                       // array and the loop below; the total and the start number do not limit it.
                       prodll.StuAFN10F31Up.RespondNodeCount = tempData[0];
                   }
               );
                #endregion

                #region  "分析每个节点的数据信息"

                #region 根据节点个数，创建对应数量的结构体数组
                // A count of 0 gives an empty array, the loop never runs, and the method returns
                // true after the header.
                prodll.StuAFN10F31Up.EveryNodeInfo = new ProtocolDll.AFN10F31Up1[prodll.StuAFN10F31Up.RespondNodeCount];
                #endregion

                #region 开始分析所有节点的数据
                //开始分析所有节点的数据信息
                for (int i = 0; i < prodll.StuAFN10F31Up.EveryNodeInfo.Length; i++)
                {
                    #region "节点地址 类型=BIN 长度为6"
                    SdkCommon.Basic_analysis(ref data, ref tempData, 6,
                        () =>
                        {
                            PrintAnalyzeDetail(tempData, "节点地址");

                            // The node element is created here, inside the address callback, and
                            // the phase callback below writes into EveryNodeInfo[i], so the
                            // address step must stay ahead of the phase step.
                            prodll.StuAFN10F31Up.EveryNodeInfo[i] = new ProtocolDll.AFN10F31Up1();
                            // The 6 address bytes go to ParseMACAddress unreversed; the other
                            // methods reverse addresses before formatting them.
                            SdkCommon.ParseMACAddress(tempData, out string retStr);
                            prodll.StuAFN10F31Up.EveryNodeInfo[i].NodeAddr = retStr;
                        }
                    );
                    #endregion

                    #region "节点相位信息 类型=BIN 长度为2"
                    SdkCommon.Basic_analysis(ref data, ref tempData, 2,
                        () =>
                        {
                            PrintAnalyzeDetail(tempData, "节点相位信息");

                            #region 节点相位bit位信息
                            // A copy is reversed instead of tempData because tempData[0] is read
                            // below as the first wire byte for the bit fields; reversing in place
                            // would make that read take the other byte.
                            byte[] tempSwap = tempData.ToArray();
                            if (tempSwap != null)
                            {
                                //调转高低位
                                Array.Reverse(tempSwap);
                                // The two bytes are formatted high byte first in base 16 with no
                                // separator: wire bytes 0x34, 0x12 become 12 34 in the reversed
                                // copy.
                                prodll.StuAFN10F31Up.EveryNodeInfo[i].PhaseBitInfo = SdkCommon.ByteArrayToString(tempSwap, 16, string.Empty);
                            }
                            #endregion

                            #region 节点相位特征信息
                            //节点相位特征信息
                            prodll.StuAFN10F31Up.EveryNodeInfo[i].NodeInfoSub = new ProtocolDll.AFN10F31Up2();

                            // Only the first wire byte of the phase field feeds the feature bits;
                            // the second byte shows up only in PhaseBitInfo.
                            byte infoByte = tempData[0];

                            // Each mask picks a bit range and the shift moves it down to bit 0.
                            // For infoByte 0x2A (0010 1010) bits 0 to 2 give phase 2, bit 3 gives
                            // meter type 1, bit 4 gives line anomaly 0 and bits 5 to 7 give
                            // sequence type 1.
                            byte phaseInfo = (byte)(infoByte & 0x07); //0000 0111 - bit0~bit2
                            byte meterType = (byte)((infoByte & 0x08) >> 3); //0000 1000 - bit3
                            byte lineAnomaly = (byte)((infoByte & 0x10) >> 4); //0001 0000 - bit4
                            byte TriphasePhaseSequenceType = (byte)((infoByte & 0xE0) >> 5); //1110 0000 - bit5~bit7


                            //得到对应类型的字串
                            prodll.StuAFN10F31Up.EveryNodeInfo[i].NodeInfoSub.PhaseInfo = phaseInfo;
                            prodll.StuAFN10F31Up.EveryNodeInfo[i].NodeInfoSub.MeterType = meterType;
                            prodll.StuAFN10F31Up.EveryNodeInfo[i].NodeInfoSub.LineAnomaly = lineAnomaly;
                            prodll.StuAFN10F31Up.EveryNodeInfo[i].NodeInfoSub.TriphasePhaseSequenceType = TriphasePhaseSequenceType;

                            // GetPhysicalPhase gets the raw byte together with the four split
                            // values; its result is stored beside them, not in place of them.
                            prodll.StuAFN10F31Up.EveryNodeInfo[i].NodeInfoSub.PhysicPhase = GetPhysicalPhase(infoByte,phaseInfo, meterType, lineAnomaly, TriphasePhaseSequenceType);

                            #endregion
                        }
                    );
                    #endregion
                }
                #endregion

                #endregion
            }
            catch (Exception ex)
            {
                // Any exception in the try block, such as reading past the end of a short field,
                // ends here: it is logged, its message is shown through prodll.form1, and false is
                // returned while StuAFN10F31Up keeps the nodes filled so far.
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                prodll.form1.DoDisplayToRichBox("3762协议查询相位信息解析异常: " + ex.Message);
                return false;
            }

            // Reached only when nothing in the try block threw.
            return true;
        }
        #endregion

        #region ID信息查询--部分厂家所含的字节数前多了个字节0x00ff(4个字节)或0xffff(4个字节)
        /// <summary>
        /// 跳转到表箱测试界面查询ID
        /// </summary>
        /// <param name="byteUnitData"></param>
        /// <returns></returns>
        public bool Analysis_AFN10F40(byte[] byteUnitData, ProtocolDll prodll)   // byteUnitData为数据单元
        {
            // Decodes an ID reply: a device type byte, a 6-byte node address, an ID type byte, an
            // ID length byte and then the ID itself, which is as long as that length byte says.
            try
            {
                // Same copy-then-parse start as the phase reply; the result object below is
                // replaced before any field is read.
                byte[] data = byteUnitData == null ? null : byteUnitData.ToArray();
                byte[] tempData = null;

                prodll.StuAFN10F40Up = new ProtocolDll.AFN10F40Up();

                // strIDType stays empty unless the ID type byte is 1 or 2, so IdTypeStr is an
                // empty string for any other value.
                string strIDType = string.Empty;
                

                #region "设备类型 类型=BIN 长度为1"
                SdkCommon.Basic_analysis(ref data, ref tempData, 1,
                    () =>
                    {
                        // Any value outside 1 to 6, 0 included, leaves the default text in
                        // DeviceTypeStr; only the text is stored, not the raw byte.
                        string devType = "保留";
                        switch (tempData[0])
                        {
                            case 1:
                                devType = "抄控器";
                                break;
                            case 2:
                                devType = "集中器本地通信单元";
                                break;
                            case 3:
                                devType = "单相电表通信单元";
                                break;
                            case 4:
                                devType = "中继器";
                                break;
                            case 5:
                                devType = "II型采集器";
                                break;
                            case 6:
                                devType = "I型采集器";
                                break;
                        }

                        prodll.StuAFN10F40Up.DeviceTypeStr = devType;
                    }
                );
                #endregion

                #region "节点地址 类型=BIN 长度为6"
                SdkCommon.Basic_analysis(ref data, ref tempData, 6,
                    () =>
                    {
                        //调转高低位
                        Array.Reverse(tempData);
                        // After the in-place reversal the address is printed last wire byte first:
                        // wire bytes 01 02 03 04 05 06 are formatted in the order 06 05 04 03 02
                        // 01.
                        prodll.StuAFN10F40Up.NodeAddress = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                    }
                );
                #endregion

                #region "ID类型 类型=BIN 长度为1"
                //数据格式是2013,但此项在2005版中称为设备类型
                SdkCommon.Basic_analysis(ref data, ref tempData, 1,
                    () =>
                    {
                        switch (tempData[0])
                        {
                            case 1:
                                strIDType = "芯片ID";
                                break;
                            case 2:
                                strIDType = "模块ID";
                                break;
                        }
                        prodll.StuAFN10F40Up.IdTypeStr = strIDType;
                    }
                );
                #endregion

                #region "ID长度 类型=BIN 长度为1"
                SdkCommon.Basic_analysis(ref data, ref tempData, 1,
                    () =>
                    {
                        // IdLen sets how many bytes the next call takes, so this step must run
                        // before the ID step.
                        prodll.StuAFN10F40Up.IdLen = tempData[0];
                    }
                );
                #endregion

                #region "ID 类型=BIN 长度为IdLen"
                // The ID is the final field; any bytes left in data after it are not read.
                SdkCommon.Basic_analysis(ref data, ref tempData, prodll.StuAFN10F40Up.IdLen,
                    () =>
                    {
                        //调转高低位
                        Array.Reverse(tempData);

                        // ToArray keeps a separate copy in ByteArrayIDInfo, stored last wire byte
                        // first because of the reversal just above.
                        prodll.StuAFN10F40Up.ByteArrayIDInfo = tempData.ToArray();
                        // Id puts a space between bytes, unlike the address strings, which have no
                        // separator.
                        prodll.StuAFN10F40Up.Id = SdkCommon.ByteArrayToString(prodll.StuAFN10F40Up.ByteArrayIDInfo, 16, " ");
                    }
                );
                #endregion
            }
            catch (Exception ex)
            {
                // Same failure path as the phase reply: log, show the message, and return false
                // with StuAFN10F40Up partly filled.
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                prodll.form1.DoDisplayToRichBox("3762协议查询ID信息解析异常: " + ex.Message);
                return false;
            }

            return true;
        }
        #endregion

        #region 网络规模查询
        /// <summary>
        /// 找集中器网络规模用到的
        /// </summary>
        /// <param name="byteUnitData"></param>
        /// <returns></returns>
        public bool Analysis_AFN10F100(byte[] byteUnitData, ProtocolDll prodll)   // byteUnitData为数据单元
        {
            // Decodes a reply that holds a single 2-byte network size field.
            try
            {
                byte[] data = byteUnitData == null ? null : byteUnitData.ToArray();
                byte[] tempData = null;

                prodll.StuAFN10F100Up = new ProtocolDll.AFN10F100Up();
                
                #region "网络规模 类型=BIN 长度为2"
                SdkCommon.Basic_analysis(ref data, ref tempData, 2,
                    () =>
                    {
                        //调转高低位
                        Array.Reverse(tempData);

                        // Reversing, formatting in base 16 and parsing back in base 16 rebuilds
                        // the low-byte-first value: wire bytes 0x34, 0x12 become 12 34, the text
                        // 1234 and NetWorkScale 0x1234 = 4660.
                        prodll.StuAFN10F100Up.NetWorkScale = Convert.ToInt32(SdkCommon.ByteArrayToString(tempData, 16, string.Empty), 16);
                    }
                );
                #endregion
            }
            catch (Exception ex)
            {
                // An error in the single field is logged and shown, and false is returned.
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                prodll.form1.DoDisplayToRichBox("3762协议查询网络规模解析异常: " + ex.Message);
                return false;
            }
            return true;
        }
        #endregion

        #region 本地通信模块速率查询
        /// <summary>
        /// 找集中器通信速率用到的,微功率通信模块下所有的微功率从节点信息
        /// </summary>
        /// <param name="byteUnitData"></param>
        /// <returns></returns>
        public bool Analysis_AFN10F101(byte[] byteUnitData, ProtocolDll prodll)   // byteUnitData为数据单元
        {
            // Decodes a micro-power slave node list: a 2-byte total, a 1-byte reply count, then
            // for each node a 6-byte address, 2 bytes of info bits, a 2-byte application version
            // and a 1-byte boot loader version, 11 bytes in all per node.
            try
            {
                byte[] data = byteUnitData == null ? null : byteUnitData.ToArray();
                byte[] tempData = null;

                prodll.StuAFN10F101Up = new ProtocolDll.AFN10F101Up();
                
                #region "从节电数量 类型=BIN 长度为2"
                SdkCommon.Basic_analysis(ref data, ref tempData, 2,
                    () =>
                    {
                        //调转高低位
                        Array.Reverse(tempData);
                        // Decoded the same way as the network size; the total is only stored, and
                        // the loop is driven by the reply count.
                        prodll.StuAFN10F101Up.SlaveNodeCount = Convert.ToInt32(SdkCommon.ByteArrayToString(tempData, 16, string.Empty), 16);
                    }
                );
                #endregion

                #region "本次应答的节点数量 类型=BIN 长度为1"
                SdkCommon.Basic_analysis(ref data, ref tempData, 1,
                   () =>
                   {
                       prodll.StuAFN10F101Up.RespondNodeCount = tempData[0];
                   }
               );
                #endregion

                #region  "分析每个节点的数据信息"
                // The array is allocated even when the count is 0, so the guard below leaves an
                // empty array rather than null.
                prodll.StuAFN10F101Up.SlaveNodeTotalInfo = new ProtocolDll.AFN10F101Up1[prodll.StuAFN10F101Up.RespondNodeCount];
                if (prodll.StuAFN10F101Up.RespondNodeCount > 0)
                {

                    #region 开始分析所有节点的数据
                    //开始分析所有节点的数据信息
                    for (int i = 0; i < prodll.StuAFN10F101Up.RespondNodeCount; i++)
                    {
                        // The element is created before its callbacks run, so every callback in
                        // this iteration can write into SlaveNodeTotalInfo[i].
                        prodll.StuAFN10F101Up.SlaveNodeTotalInfo[i] = new ProtocolDll.AFN10F101Up1();

                        #region "从节点地址 类型=BIN 长度为6"
                        SdkCommon.Basic_analysis(ref data, ref tempData, 6,
                            () =>
                            {
                                //调转高低位
                                Array.Reverse(tempData);

                                prodll.StuAFN10F101Up.SlaveNodeTotalInfo[i].SlaveNodeAddr = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                            }
                        );
                        #endregion

                        #region "从节点信息 类型=BIN 长度为2"
                        // The info object must exist before the callback below fills its fields.
                        prodll.StuAFN10F101Up.SlaveNodeTotalInfo[i].SlaveNodeInfo = new ProtocolDll.ClassSubNodeInfo();
                        SdkCommon.Basic_analysis(ref data, ref tempData, 2,
                            () =>
                            {
                                //调转高低位
                                Array.Reverse(tempData);

                                // The list is built from the reversed bytes, and Convert.ToByte
                                // with base 2 parses the selected text, throwing on any other
                                // character. For a first entry 00101011, Substring(2, 3) is 101 so
                                // CommuProType is 5, and Substring(5) is 011 so Phase is 3. For a
                                // second entry 01110010, the first four characters 0111 give
                                // WatchSignalQuality 7 and the rest, 0010, give RelayLevel 2.
                                List<string> listString = SdkCommon.GetBitStringFromByteArray(tempData);
                                //第13~11位（通信协议类型）
                                prodll.StuAFN10F101Up.SlaveNodeTotalInfo[i].SlaveNodeInfo.CommuProType = Convert.ToByte(listString[0].Substring(2, 3), 2);
                                //第10~8位（相位）
                                prodll.StuAFN10F101Up.SlaveNodeTotalInfo[i].SlaveNodeInfo.Phase = Convert.ToByte(listString[0].Substring(5), 2);


                                //解析：第二字节，第7~4位(信号品质等级)
                                //当信号品质等级=0时，表明集中器没有可用的路由
                                prodll.StuAFN10F101Up.SlaveNodeTotalInfo[i].SlaveNodeInfo.WatchSignalQuality = Convert.ToByte(listString[1].Substring(0, 4), 2);
                                //解析：第二字节，第3,2,1,0位（中继等级）
                                //当中继等级=0时，表明不需要中继通信，可以直接通信
                                prodll.StuAFN10F101Up.SlaveNodeTotalInfo[i].SlaveNodeInfo.RelayLevel = Convert.ToByte(listString[1].Substring(4), 2);
                            }
                        );
                        #endregion

                        #region "节点软件版本 类型=结构体"
                        // The software info object has to exist before the two version steps write
                        // into it.
                        prodll.StuAFN10F101Up.SlaveNodeTotalInfo[i].SlaveNodeSoftWareInfo = new ProtocolDll.ClassSubNodeSoftWareInfo();

                        #region "应用程序版本 类型=BIN 长度为2"
                        SdkCommon.Basic_analysis(ref data, ref tempData, 2,
                            () =>
                            {
                                //调转高低位
                                Array.Reverse(tempData);

                                // Same reverse and hex round trip as the counts: wire bytes 0x25,
                                // 0x13 give ApplicationProgramVersion 0x1325 = 4901.
                                prodll.StuAFN10F101Up.SlaveNodeTotalInfo[i].SlaveNodeSoftWareInfo.ApplicationProgramVersion = Convert.ToInt32(SdkCommon.ByteArrayToString(tempData, 16, string.Empty), 16);
                            }
                        );
                        #endregion

                        #region "LoadleadProgram程序版本 类型=BIN 长度为1"
                        SdkCommon.Basic_analysis(ref data, ref tempData, 1,
                            () =>
                            {
                                // The boot loader version is stored as the raw byte, without
                                // conversion.
                                prodll.StuAFN10F101Up.SlaveNodeTotalInfo[i].SlaveNodeSoftWareInfo.BootLoaderProgramVersion = tempData[0];
                            }
                        );
                        #endregion
                        #endregion
                    }
                    #endregion
                }

                #endregion
            }
            catch (Exception ex)
            {
                // On failure the list keeps the nodes read so far, and false is returned.
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                prodll.form1.DoDisplayToRichBox("3762协议查询微功率无线从节点信息解析异常: " + ex.Message);
                return false;
            }
            return true;
        }
        #endregion

        #region 本地通信模块版本信息查询
        /// <summary>
        /// 升级本地通信模块后，获取当前模块的版本信息
        /// </summary>
        /// <param name="byteUnitData"></param>
        /// <returns></returns>
        public bool Analysis_AFN10F104(byte[] byteUnitData, ProtocolDll prodll)   // byteUnitData为数据单元
        {
            // Decodes module version info read after an upgrade: a 2-byte total, a 1-byte reply
            // count, then for each node a 6-byte address, a 2-byte version, a 3-byte version date,
            // a 2-byte vendor code and a 2-byte chip code, 15 bytes in all per node.
            try
            {
                byte[] data = byteUnitData == null ? null : byteUnitData.ToArray();
                byte[] tempData = null;

                prodll.StuAFN10F104Up = new ProtocolDll.AFN10F104Up();
                

                #region "从节电数量 类型=BIN 长度为2"
                SdkCommon.Basic_analysis(ref data, ref tempData, 2,
                    () =>
                    {
                        //调转高低位
                        Array.Reverse(tempData);
                        // The total is only stored; the loop below is bounded by the reply count.
                        prodll.StuAFN10F104Up.SlaveNodeCount = Convert.ToInt32(SdkCommon.ByteArrayToString(tempData, 16, string.Empty), 16);
                    }
                );
                #endregion

                #region "本次应答的节点数量 类型=BIN 长度为1"
                SdkCommon.Basic_analysis(ref data, ref tempData, 1,
                   () =>
                   {
                       //调转高低位
                       Array.Reverse(tempData);
                       // Reversing one byte changes nothing and the hex round trip gives back the
                       // same number, so RespondNodeCount equals the raw byte.
                       prodll.StuAFN10F104Up.RespondNodeCount = Convert.ToByte(SdkCommon.ByteArrayToString(tempData, 16, string.Empty),16);
                   }
               );
                #endregion

                #region  "分析每个节点的数据信息"

                #region 根据节点个数，创建对应数量的结构体数组
                // StuAfn03F1 and NodeAddress are parallel arrays of the same length; entry i of
                // each describes the same node.
                prodll.StuAFN10F104Up.StuAfn03F1 = new ProtocolDll.AFN03F1Up[prodll.StuAFN10F104Up.RespondNodeCount];
                prodll.StuAFN10F104Up.NodeAddress = new string[prodll.StuAFN10F104Up.RespondNodeCount];
                #endregion

                #region 开始分析所有节点的数据
                //开始分析所有节点的数据信息
                for (int i = 0; i < prodll.StuAFN10F104Up.RespondNodeCount; i++)
                {
                    // The version object is created before the callbacks that fill it; the address
                    // goes into the separate NodeAddress array.
                    prodll.StuAFN10F104Up.StuAfn03F1[i] = new ProtocolDll.AFN03F1Up();

                    #region "从节点地址 类型=BIN 长度为6"
                    SdkCommon.Basic_analysis(ref data, ref tempData, 6,
                        () =>
                        {
                            //调转高低位
                            Array.Reverse(tempData);

                            prodll.StuAFN10F104Up.NodeAddress[i] = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                        }
                    );
                    #endregion


                    #region  类型 类型=BIN 长度为2
                    SdkCommon.Basic_analysis(ref data, ref tempData, 2,
                        () =>
                        {
                            //调转高低位
                            Array.Reverse(tempData);
                            prodll.StuAFN10F104Up.StuAfn03F1[i].Version = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                            // A dot is inserted after the first two hex digits: wire bytes 0x23,
                            // 0x12 are reversed to 1223 and stored as 12.23. A string shorter than
                            // two characters makes Insert throw, which ends in the catch.
                            prodll.StuAFN10F104Up.StuAfn03F1[i].Version = prodll.StuAFN10F104Up.StuAfn03F1[i].Version.Insert(2, ".");
                        }
                    );
                    #endregion

                    #region  注册 类型=BIN 长度为3
                    SdkCommon.Basic_analysis(ref data, ref tempData, 3,
                        () =>
                        {
                            // The date is built from the three bytes in reverse index order
                            // without reversing the array, each as two lowercase hex digits: bytes
                            // 0x01, 0x02, 0x03 give 03/02/01.
                            prodll.StuAFN10F104Up.StuAfn03F1[i].VersionDate = tempData[2].ToString("x2") + "/" + tempData[1].ToString("x2") + "/" + tempData[0].ToString("x2");
                        }
                    );
                    #endregion

                    #region  厂家代码 类型=BIN 长度为2
                    SdkCommon.Basic_analysis(ref data, ref tempData, 2,
                        () =>
                        {
                            //调转高低位
                            Array.Reverse(tempData);
                            // If the text from GetAsciiStringByBuffer is two NUL characters, the
                            // literal text null is stored in its place; any other result is kept
                            // as returned.
                            prodll.StuAFN10F104Up.StuAfn03F1[i].VendorCodeStr = SdkCommon.GetAsciiStringByBuffer(tempData);
                            if (prodll.StuAFN10F104Up.StuAfn03F1[i].VendorCodeStr == "\0\0")
                                prodll.StuAFN10F104Up.StuAfn03F1[i].VendorCodeStr = "null";
                        }
                    );
                    #endregion

                    #region  芯片代码 类型=BIN 长度为2
                    SdkCommon.Basic_analysis(ref data, ref tempData, 2,
                        () =>
                        {
                            //调转高低位
                            Array.Reverse(tempData);
                            // Same rule as the vendor code: a result of two NUL characters is
                            // replaced by the text null.
                            prodll.StuAFN10F104Up.StuAfn03F1[i].ChipCodeStr = SdkCommon.GetAsciiStringByBuffer(tempData);
                            if (prodll.StuAFN10F104Up.StuAfn03F1[i].ChipCodeStr == "\0\0")
                                prodll.StuAFN10F104Up.StuAfn03F1[i].ChipCodeStr = "null";
                        }
                    );
                    #endregion
                }
                #endregion


                #endregion
            }
            catch (Exception ex)
            {
                // On failure both parallel arrays keep the entries filled so far, and false is
                // returned.
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                prodll.form1.DoDisplayToRichBox("3762协议查询升级后模块版本信息解析异常: " + ex.Message);
                return false;
            }

            return true;
        }
        #endregion

        #region F111、F112、F113这三项是宽带载波才有的命令

        #region 多网络信息
        /// <summary>
        /// 按数据单元格式解析多网络信息F111
        /// </summary>
        /// <param name="byteUnitData"></param>
        /// <returns></returns>
        public bool Analysis_AFN10F111(byte[] byteUnitData, ProtocolDll prodll)   // byteUnitData为数据单元
        {
            // Decodes multi-network info: a 1-byte neighbour count, this node's 3-byte short
            // network ID, its 6-byte address, then one 3-byte sn_id per neighbour.
            try
            {
                byte[] data = byteUnitData == null ? null : byteUnitData.ToArray();
                byte[] tempData = null;

                prodll.StuAFN10F111Up = new ProtocolDll.AFN10F111Up();
                

                #region "总有效邻居网络节点数量num 类型=BIN 长度为1"
                SdkCommon.Basic_analysis(ref data, ref tempData, 1,
                    () =>
                    {
                        // This first byte later sizes the neighbour array and the final loop, even
                        // though two fixed fields sit between them.
                        prodll.StuAFN10F111Up.MultiNetworkNodeTotalNumber = tempData[0];
                    }
                );
                #endregion

                #region "本节点N1 短帧帧头中的rf1字段。 类型=BIN 长度为3"
                SdkCommon.Basic_analysis(ref data, ref tempData, 3,
                   () =>
                   {
                       //调转高低位
                       Array.Reverse(tempData);
                       // The 3 bytes are reversed and formatted as hex with no separator, the same
                       // way as each neighbour sn_id below.
                       prodll.StuAFN10F111Up.ShortNetworkIdOfThisNode = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                   }
               );
                #endregion

                #region "本节点地址 类型=BIN 长度为6"
                SdkCommon.Basic_analysis(ref data, ref tempData, 6,
                    () =>
                    {
                        //调转高低位
                        Array.Reverse(tempData);

                        prodll.StuAFN10F111Up.MainNodeAddressOfThisNode = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                    }
                );
                #endregion


                // A count of 0 gives an empty array and the loop is skipped.
                prodll.StuAFN10F111Up.StrArraySnidOfNeighbour = new string[prodll.StuAFN10F111Up.MultiNetworkNodeTotalNumber];

                #region "网络识别码sn_id 类型=BIN 长度为3"
                for (int i = 0; i < prodll.StuAFN10F111Up.MultiNetworkNodeTotalNumber; i++)
                {
                    SdkCommon.Basic_analysis(ref data, ref tempData, 3,
                        () =>
                        {
                            //调转高低位
                            Array.Reverse(tempData);

                            // Each entry takes the next 3 bytes, so the neighbour IDs must be the
                            // last fields of the unit.
                            prodll.StuAFN10F111Up.StrArraySnidOfNeighbour[i] = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                        }
                    );
                }
                #endregion
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                prodll.form1.DoDisplayToRichBox("3762协议查询多网络信息解析异常: " + ex.Message);
                return false;
            }

            return true;
        }
        #endregion

        #region 宽带载波芯片信息
        /// <summary>
        /// 按数据单元格式解析宽带载波芯片信息F112
        /// </summary>
        /// <param name="byteUnitData"></param>
        /// <returns></returns>
        public bool Analysis_AFN10F112(byte[] byteUnitData, ProtocolDll prodll)   // byteUnitData为数据单元
        {
            // Decodes broadband carrier chip info: a 2-byte node count, a 2-byte start number, a
            // 1-byte reply count, then for each node a 6-byte address, a device kind byte, a
            // 24-byte chip ID and a 2-byte software version, 33 bytes in all per node.
            try
            {
                byte[] data = byteUnitData == null ? null : byteUnitData.ToArray();
                byte[] tempData = null;

                prodll.StuAFN10F112Up = new ProtocolDll.AFN10F112Up();

                #region "从节电数量 类型=BIN 长度为2"
                SdkCommon.Basic_analysis(ref data, ref tempData, 2,
                    () =>
                    {
                        //调转高低位
                        Array.Reverse(tempData);
                        prodll.StuAFN10F112Up.NodeCount = Convert.ToInt32(SdkCommon.ByteArrayToString(tempData, 16, string.Empty), 16);
                    }
                );
                #endregion

                #region "开始序号 类型=BIN 长度为2"
                SdkCommon.Basic_analysis(ref data, ref tempData, 2,
                    () =>
                    {
                        //调转高低位
                        Array.Reverse(tempData);
                        prodll.StuAFN10F112Up.NodeStartNo = Convert.ToInt32(SdkCommon.ByteArrayToString(tempData, 16, string.Empty), 16);
                    }
                );
                #endregion

                #region "本次应答的节点数量 类型=BIN 长度为1"
                SdkCommon.Basic_analysis(ref data, ref tempData, 1,
                   () =>
                   {
                       // Only this count bounds the node array and the loop; the node count and
                       // start number are stored as values.
                       prodll.StuAFN10F112Up.RespondNodeCount = tempData[0];
                   }
               );
                #endregion

                #region  "分析每个节点的数据信息"

                #region 根据节点个数，创建对应数量的结构体数组
                prodll.StuAFN10F112Up.NodeTotalInfo = new ProtocolDll.AFN10F112Up1[prodll.StuAFN10F112Up.RespondNodeCount];
                #endregion

                #region 开始分析所有节点的数据
                //开始分析所有节点的数据信息
                for (int i = 0; i < prodll.StuAFN10F112Up.RespondNodeCount; i++)
                {
                    // The node element is created before its callbacks run, so each step below can
                    // write into NodeTotalInfo[i].
                    prodll.StuAFN10F112Up.NodeTotalInfo[i] = new ProtocolDll.AFN10F112Up1();

                    #region "节点地址 类型=BIN 长度为6"
                    SdkCommon.Basic_analysis(ref data, ref tempData, 6,
                        () =>
                        {
                            //调转高低位
                            Array.Reverse(tempData);

                            // The hex text is parsed into a long and reformatted with x12, so the
                            // address is always 12 lowercase hex digits with leading zeros:
                            // reversed bytes 00 00 00 00 12 34 give 000000001234.
                            prodll.StuAFN10F112Up.NodeTotalInfo[i].NodeAddr = Convert.ToInt64(SdkCommon.ByteArrayToString(tempData, 16, string.Empty), 16).ToString("x12");
                        }
                    );
                    #endregion

                    #region "节点设备类型 类型=BIN 长度为1"
                    SdkCommon.Basic_analysis(ref data, ref tempData, 1,
                        () =>
                        {
                            prodll.StuAFN10F112Up.NodeTotalInfo[i].NodeDeviceKind = tempData[0];
                            // The raw kind byte is kept, and GetExplain_DeviceType_F112 turns it
                            // into text; the same helper reads the kind byte inside the chip ID.
                            prodll.StuAFN10F112Up.NodeTotalInfo[i].NodeDeviceKindStr = GetExplain_DeviceType_F112(prodll.StuAFN10F112Up.NodeTotalInfo[i].NodeDeviceKind);
                        }
                    );
                    #endregion

                    #region "节点芯片ID 类型=结构体"
                    prodll.StuAFN10F112Up.NodeTotalInfo[i].NodeChipIdInfo = new ProtocolDll.NodeChipIdInfo();

                    #region "设备号 类型=BIN 长度为24"
                    // The 24 bytes are reversed in place before they are split, so every offset
                    // below counts from the last wire byte. Pieces of 1, 1, 1, 3, 1, 2, 2, 5 and 8
                    // bytes at offsets 0, 1, 2, 3, 6, 7, 9, 11 and 16 cover all 24 bytes with no
                    // overlap.
                    SdkCommon.Basic_analysis(ref data, ref tempData, 24,
                        () =>
                        {
                            //调转高低位
                            Array.Reverse(tempData);

                            // ChipId keeps the whole reversed ID, with spaces between bytes, next
                            // to the split fields.
                            prodll.StuAFN10F112Up.NodeTotalInfo[i].ChipId = SdkCommon.ByteArrayToString(tempData, 16, " ");
                            prodll.StuAFN10F112Up.NodeTotalInfo[i].NodeChipIdInfo.NodeChipNo1 = tempData[0];
                            prodll.StuAFN10F112Up.NodeTotalInfo[i].NodeChipIdInfo.NodeChipNo2 = tempData[1];
                            prodll.StuAFN10F112Up.NodeTotalInfo[i].NodeChipIdInfo.NodeChipNo3 = tempData[2];

                            /*
                             * Skip方法：指定集合从哪个位置开始取值： 指定序列的起始索引（从2开始取值），并从跳过的索引开始返回序列中的元素。
                             * Take方法：从集合中过滤出（提取）指定数量的元素： 返回序列中从起点开始指定数量的结果 (从 起始索引开始提取1个元素)
                            */

                            //对应突发数据单元表13-1节点4
                            prodll.StuAFN10F112Up.NodeTotalInfo[i].NodeChipIdInfo.ByteArrayNodeChipNo4 = tempData.Skip(3).Take(3).ToArray();


                            //对应突发数据单元表13-1设备种类kind
                            prodll.StuAFN10F112Up.NodeTotalInfo[i].NodeChipIdInfo.DeviceKind = tempData[6];
                            prodll.StuAFN10F112Up.NodeTotalInfo[i].NodeChipIdInfo.DeviceKindStr = GetExplain_DeviceType_F112(prodll.StuAFN10F112Up.NodeTotalInfo[i].NodeChipIdInfo.DeviceKind);


                            //厂商代码vendor
                            prodll.StuAFN10F112Up.NodeTotalInfo[i].NodeChipIdInfo.FactoryCode = SdkCommon.ByteArrayToString(tempData.Skip(7).Take(2).ToArray(), 16, string.Empty);

                            //芯片代码chip
                            prodll.StuAFN10F112Up.NodeTotalInfo[i].NodeChipIdInfo.ChipCode = SdkCommon.ByteArrayToString(tempData.Skip(9).Take(2).ToArray(), 16, string.Empty);


                            // DeviceNo takes reversed offsets 11 to 15 and CheckCode takes offsets
                            // 16 to 23, both as unseparated hex.
                            prodll.StuAFN10F112Up.NodeTotalInfo[i].NodeChipIdInfo.DeviceNo = SdkCommon.ByteArrayToString(tempData.Skip(11).Take(5).ToArray(), 16, string.Empty);
                            prodll.StuAFN10F112Up.NodeTotalInfo[i].NodeChipIdInfo.CheckCode = SdkCommon.ByteArrayToString(tempData.Skip(16).Take(8).ToArray(), 16, string.Empty);
                        }
                   );
                    #endregion

                    #region "节点芯片软件版本 类型=BIN 长度为2"
                    SdkCommon.Basic_analysis(ref data, ref tempData, 2,
                        () =>
                        {
                            //调转高低位
                            Array.Reverse(tempData);

                            // The version is kept as a plain hex string without a dot, unlike the
                            // version text in the module version reply.
                            prodll.StuAFN10F112Up.NodeTotalInfo[i].NodeChipSoftWareVerInfo = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                        }
                    );
                    #endregion

                    #endregion
                }
                #endregion

                #endregion
            }
            catch (Exception ex)
            {
                // On failure the node list keeps the entries filled so far, and false is returned.
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                prodll.form1.DoDisplayToRichBox("3762协议查询宽带载波芯片信息解析异常: " + ex.Message);
                return false;
            }

            return true;
        }
        #endregion

        #region 监控从节点信息查询
        /// <summary>
        /// 按数据单元格式解析监控从节点信息响应AFN13F1
        /// </summary>
        /// <param name="byteUnitData"></param>
        /// <returns></returns>
        public bool Analysis_AFN13F1(byte[] byteUnitData, ProtocolDll prodll)   // byteUnitData为数据单元
        {
            // Decodes a monitored slave node reply: a 2-byte online time, a protocol type byte, a
            // packet length byte and then a packet of that length.
            try
            {
                byte[] data = byteUnitData == null ? null : byteUnitData.ToArray();
                byte[] tempData = null;

                prodll.StuAFN13F1Up = new ProtocolDll.AFN13F1Up();
             

                #region "本地通信实时在线时长 类型=BIN 长度为2"
                SdkCommon.Basic_analysis(ref data, ref tempData, 2,
                    () =>
                    {
                        // The low byte comes first and is combined by shifting: bytes 0x2C, 0x01
                        // give 0x012C = 300, the same value the reverse and hex route elsewhere
                        // produces.
                        prodll.StuAFN13F1Up.CurLocalCommunicationUplineTime = (tempData[1] << 8) + tempData[0];
                    }
                );
                #endregion

                #region "通信规约类型 类型=BIN 长度为1"
                SdkCommon.Basic_analysis(ref data, ref tempData, 1,
                    () =>
                    {
                        prodll.StuAFN13F1Up.CommunicationProType = tempData[0];
                    }
                );
                #endregion
                #region "报文长度 类型=BIN 长度为1"
                SdkCommon.Basic_analysis(ref data, ref tempData, 1,
                    () =>
                    {
                        // PacketLen, 0 to 255, sets how many bytes the next call takes, so it must
                        // be read first.
                        prodll.StuAFN13F1Up.PacketLen = tempData[0];
                    }
                );
                #endregion
                #region "报文内容 类型=BIN 长度为n"
                SdkCommon.Basic_analysis(ref data, ref tempData, prodll.StuAFN13F1Up.PacketLen,
                    () =>
                    {
                        // The packet is copied so the stored bytes stay separate from tempData.
                        prodll.StuAFN13F1Up.ByteArrayPacketContent = tempData.ToArray();
                    }
                );
                #endregion
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                prodll.form1.DoDisplayToRichBox("3762协议查询监控从节点信息解析异常: " + ex.Message);
                return false;
            }

            return true;
        }
        #endregion
        #endregion

        #region 路由信息查询
        /// <summary>
        /// 按数据单元格式解析路由请求抄读内容, AFN14F1
        /// </summary>
        /// <param name="byteUnitData"></param>
        /// <returns></returns>
        public bool Analysis_AFN14F1(byte[] byteUnitData, ProtocolDll prodll)   // byteUnitData为数据单元
        {
            // Decodes a route read request: a phase byte, a 6-byte node address and a 2-byte node
            // number.
            try
            {
                byte[] data = byteUnitData == null ? null : byteUnitData.ToArray();
                byte[] tempData = null;

                prodll.StuAFN14F1Up = new ProtocolDll.AFN14F1Up();

                #region "通信相位信息 类型=BIN 长度为1"
                SdkCommon.Basic_analysis(ref data, ref tempData, 1,
                    () =>
                    {
                        prodll.StuAFN14F1Up.CommuPhase = tempData[0];
                    }
                );
                #endregion

                #region "节点地址 类型=BIN 长度为6"
                  SdkCommon.Basic_analysis(ref data, ref tempData, 6,
                    () =>
                    {
                        //调转高低位
                        Array.Reverse(tempData);

                        prodll.StuAFN14F1Up.NodeAddr = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                    }
                );
                #endregion

                #region "节点序号 类型=BIN 长度为2"
                SdkCommon.Basic_analysis(ref data, ref tempData, 2,
                    () =>
                    {
                        // The low byte comes first: bytes 0x05, 0x01 give 5 + 256 = 261.
                        prodll.StuAFN14F1Up.NodeNo = tempData[0] + (tempData[1] << 8);
                    }
                );
                #endregion
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                prodll.form1.DoDisplayToRichBox("3762协议路由请求抄读内容解析异常: " + ex.Message);
                return false;
            }

            return true;
        }
        #endregion

        #region 请求依通信延时修正通信数据,F3
        /// <summary>
        /// 按数据单元格式解析请求依通信延时修正通信数据, AFN14F3
        /// </summary>
        /// <param name="byteUnitData"></param>
        /// <returns></returns>
        public bool Analysis_AFN14F3(byte[] byteUnitData, ProtocolDll prodll)   // byteUnitData为数据单元
        {
            // Decodes a request to correct data for communication delay: a 6-byte node address, a
            // 2-byte expected delay, a 1-byte command length and then the command of that length.
            try
            {
                byte[] data = byteUnitData == null ? null : byteUnitData.ToArray();
                byte[] tempData = null;

                prodll.StuAFN14F3Up = new ProtocolDll.AFN14F3Up();
                

                #region "节点地址 类型=BIN 长度为6"
                SdkCommon.Basic_analysis(ref data, ref tempData, 6,
                    () =>
                    {
                        //调转高低位
                        Array.Reverse(tempData);

                        prodll.StuAFN14F3Up.NodeAddr = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                    }
                );
                #endregion

                #region "期望的延时时间 类型=BIN 长度为2"
                SdkCommon.Basic_analysis(ref data, ref tempData, 2,
                    () =>
                    {
                        // The low byte comes first: bytes 0xE8, 0x03 give 0x03E8 = 1000.
                        prodll.StuAFN14F3Up.ExpectDelayTime = (tempData[1] << 8) + tempData[0];
                    }
                );
                #endregion

                #region "抄读命令的长度 类型=BIN 长度为1"
                SdkCommon.Basic_analysis(ref data, ref tempData, 1,
                    () =>
                    {
                        prodll.StuAFN14F3Up.ReadInfoLen = tempData[0];
                    }
                );
                #endregion

                #region "抄读命令的内容 类型=BIN 长度为n"
                // The length read just before sets how many bytes this call takes; the command is
                // the final field.
                SdkCommon.Basic_analysis(ref data, ref tempData, prodll.StuAFN14F3Up.ReadInfoLen,
                    () =>
                    {
                        // The command is copied so it stays separate from tempData.
                        prodll.StuAFN14F3Up.ByteArrayReadInfoContent = tempData.ToArray();
                    }
                );
                #endregion
            }
            catch (Exception ex)
            {
                // On failure the address and delay stay filled if they were read, and false is
                // returned.
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                prodll.form1.DoDisplayToRichBox("3762协议请求依通信延时修正通信数据解析异常: " + ex.Message);
                return false;
            }
            return true;
        }
        #endregion
    }
}
