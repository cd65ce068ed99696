/*
 * Builds outgoing DL/T 645 request frames and decodes meter replies into display text. Each
 * Build_Stu_* wrapper pads the meter address and passes an identifier, and sometimes a value, to
 * one of two frame builders. One builder takes a 2-byte identifier with control 0x01, the other a
 * 4-byte identifier with control 0x11 or 0x91. Received bytes are split into checksum-valid frames
 * by Check645FrameOnMultiplePacket, which uses FindRightFrame645 and Single_645_Recognize.
 * Parse645UplinePacket decodes the first valid frame into StrucRecv and chooses the 1997 or 2007
 * decoder by control code; both decoders look the identifier up in Config_DataItem.xml through
 * Get645ObjFromXML and turn its BCD data into text. Results are also copied into stu_645_Upline,
 * and the shared static element collection is reloaded from disk on every lookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using MeterReading.帧格式;

namespace MeterReading
{
    public class ClassProtocol645
    {
        #region//加载Config_DataItem.xml配置文件，并获取对象
        /// <summary>
        /// Static lazy query over the "fn" elements of Config_DataItem.xml, or null when loading
        /// failed. It is reassigned on every lookup, so all instances see whichever load ran last.
        /// </summary>
        public static IEnumerable<XElement> XFnInfoCollection;

        /// <summary>
        /// 加载config_dataitem.xml文件
        /// 并获取某个节点的信息
        /// </summary>
        public static void ClassProtocol645_InitConfig()
        {
            // Replaces the shared collection with a fresh load. Get645ObjFromXML calls this before
            // every lookup, so a change to the XML takes effect on the next decode, and a failed
            // load leaves the field null.
            XFnInfoCollection = GetXmlDataToPC();
        }
        /// <summary>
        /// 加载config_dataitem.xml文件并获取所有的数据项对象
        /// </summary>
        /// <returns></returns>
        private static IEnumerable<XElement> GetXmlDataToPC()
        {
            try
            {
                string xmlPath = string.Empty;
                // The XML is looked for in the directory of the assembly that GetCallingAssembly
                // reports for this method's caller. CodeBase is a URI, so it goes through
                // Uri.LocalPath to become a file system path before the directory is taken.
                string path = System.Reflection.Assembly.GetCallingAssembly().CodeBase;
                Uri urlPath = new Uri(path);
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(urlPath.LocalPath);
                string pathDir = fileInfo.DirectoryName;
                xmlPath = System.IO.Path.Combine(pathDir, "Config_DataItem.xml");
                // XDocument.Load throws on a missing or malformed file; the catch logs the
                // exception and returns null instead of rethrowing.
                XDocument xd = XDocument.Load(xmlPath);
                // Descendants matches "fn" elements at any depth and is evaluated lazily, each
                // time the sequence is enumerated.
                return xd.Descendants("fn");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex);
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Filled by Parse645UplinePacket. Each call resets some fields and overwrites the rest, so
        /// this object only describes the last frame it parsed.
        /// </summary>
        public FRAME_STRUC_645_2007 StrucRecv = new FRAME_STRUC_645_2007();

        /// <summary>
        /// Decoded view of one received frame: address bytes, control code, length, computed
        /// checksum, data region with the 0x33 offset removed, the data identifier and the error
        /// byte.
        /// </summary>
        public class FRAME_STRUC_645_2007
        {
            public byte FrameHead;

            public byte FrameEnd;

            /// <summary>
            /// Frame byte 1, the first address byte on the wire. AddressA1 to AddressA5 take frame
            /// bytes 2 to 6 in the same way.
            /// </summary>
            public byte AddressA0;

            public byte AddressA1;

            public byte AddressA2;

            public byte AddressA3;

            public byte AddressA4;

            public byte AddressA5;

            /// <summary>
            /// Twelve hex digits built from A5 down to A0, which reverses the wire order: wire
            /// bytes 12 90 78 56 34 12 give "123456789012".
            /// </summary>
            public string AddressStr;

            public byte ControlCode;

            /// <summary>
            /// Data field bytes with 0x33 subtracted, DataRegionLength long. It stays all zero when
            /// the control code is GetID.
            /// </summary>
            public byte[] ByteArrayDataRegion; //数据单元

            /// <summary>
            /// L from frame byte 9; the whole frame is L + 12 bytes long.
            /// </summary>
            public byte DataRegionLength;

            /// <summary>
            /// Holds the computed sum of bytes 0 to 9 + L, not the byte read from the frame. The
            /// two differ only for the accepted 20-byte special case.
            /// </summary>
            public byte CheckSum;

            /// <summary>
            /// Reset to false on every parse and set to true only for an ErrorResponse frame, whose
            /// first decoded data byte goes to ErrorInfo.
            /// </summary>
            public bool IsAbnormalAcknowlegeFrame;

            public byte ErrorInfo;

            /// <summary>
            /// Identifier text built from the leading region bytes in reverse order: 4 hex digits
            /// for 1997 replies, 8 for 2007 replies.
            /// </summary>
            public string DataIdStr;

            public string DataSingleStr;

            public byte[] ByteArrayData;

            public bool IsOk;

            /// <summary>
            /// Set to true at the start of every Parse645UplinePacket call, whatever the input.
            /// </summary>
            public bool IsSupported;
        }

        /// <summary>
        /// Last decoded result: meter address, identifier and display text.
        /// TransferAnalyzeResultToStructure overwrites all three each time a decoder reaches it.
        /// </summary>
        public Stu_645_Upline stu_645_Upline = new Stu_645_Upline();
        public class Stu_645_Upline
        {
            public string MeterAddr;                        //表地址，12位字符串

            public string DataDI;                           //数据项标识

            public string StrValue;                         //数据项值，已经是供显示的字符串
        }

        #region //读取或设置MD安时间

        /// <summary>
        ///  //读取电子式电表日期数据帧: 主动上送（9010）
        /// </summary>
        /// <param name="pMeterAddr"></param>
        /// <returns></returns>
        public byte[] Build_Stu_9010_Downline(string pMeterAddr)
        {
            //表地址，如果不足12位，前面补“0”到12位
            pMeterAddr = pMeterAddr.PadLeft(12, '0');  //左补零，补足12位

            // The builder pads the address again, which changes nothing. Control 0x01 with no data
            // gives a 14-byte frame whose data field is the identifier only: "9010" goes out as 10
            // 90, then 43 C3 after the +0x33 offset. A null address makes PadLeft throw to the
            // caller, whereas the builder itself would catch and return null.
            return SetPacketByStrDataUnit97(pMeterAddr, 0x01, "9010", null, 0);
        }

        /// <summary>
        /// //读取电子式电表时间数据帧: 主动上送（902F）
        /// </summary>
        /// <param name="pMeterAddr"></param>
        /// <returns></returns>
        public byte[] Build_Stu_902F_Downline(string pMeterAddr)
        {
            //表地址，如果不足12位，前面补“0”到12位
            pMeterAddr = pMeterAddr.PadLeft(12, '0');  //左补零，补足12位

            // "902F" is sent reversed as 2F 90, which becomes 62 C3 on the wire after the offset.
            return SetPacketByStrDataUnit97(pMeterAddr, 0x01, "902F", null, 0);
        }

        /// <summary>
        /// //读取电子式电表(0x68 XX B6 11)日期数据帧: 主动上送 B611
        /// </summary>
        /// <param name="pMeterAddr"></param>
        /// <returns></returns>
        public byte[] Build_Stu_B611_Downline(string pMeterAddr)
        {
            //表地址，如果不足12位，前面补“0”到12位
            pMeterAddr = pMeterAddr.PadLeft(12, '0');  //左补零，补足12位

            // "B611" becomes 11 B6 and then 44 E9 on the wire; the frame is 14 bytes, since L = 2.
            return SetPacketByStrDataUnit97(pMeterAddr, 0x01, "B611", null, 0);
        }

        /// <summary>
        /// //读取电子式电表时间数据帧: 主动上送  901F
        /// </summary>
        /// <param name="pMeterAddr"></param>
        /// <returns></returns>
        public byte[] Build_Stu_901F_Downline(string pMeterAddr)
        {
            //表地址，如果不足12位，前面补“0”到12位
            pMeterAddr = pMeterAddr.PadLeft(12, '0');  //左补零，补足12位

            // "901F" becomes 1F 90 and then 52 C3 on the wire.
            return SetPacketByStrDataUnit97(pMeterAddr, 0x01, "901F", null, 0);
        }

        /// <summary>
        /// //读取电子式电表1（0x68 XX B6 21）日期数据帧: 主动上送 B621
        /// </summary>
        /// <param name="pMeterAddr"></param>
        /// <returns></returns>
        public byte[] Build_Stu_B621_Downline(string pMeterAddr)
        {
            //表地址，如果不足12位，前面补“0”到12位
            pMeterAddr = pMeterAddr.PadLeft(12, '0');  //左补零，补足12位

            // "B621" becomes 21 B6 and then 54 E9 on the wire. Replies to this identifier get the
            // negative-value handling in Get6451997PureDataContent.
            return SetPacketByStrDataUnit97(pMeterAddr, 0x01, "B621", null, 0);
        }

        #endregion

        #region//SetPacketByStrDataUnit97
        /// <summary>
        /// 设置数据块，DL/T645_97规约
        /// </summary>
        /// <param name="pMeterAddr">表地址</param>
        /// <param name="pControlCode">控制码</param>
        /// <param name="pDi">数据标识–数据标识</param>
        /// <param name="pData">数据(必＋0x33)</param>
        /// <param name="pDataLen">数据长度</param>
        /// <returns></returns>
        public byte[] SetPacketByStrDataUnit97(string pMeterAddr, byte pControlCode, string pDi, byte[] pData, int pDataLen)
        {
            // Frame layout: 0x68, six address bytes, 0x68, control, L, L data bytes each +0x33,
            // the sum of all earlier bytes, then 0x16. Any exception is logged and null is
            // returned.
            try
            {
                byte[] tempData = null;
                //表地址，如果不足12位，前面补“0”到12位
                pMeterAddr = pMeterAddr.PadLeft(12, '0');  //左补零，补足12位

                // Scratch buffer, cut to its real size by Array.Resize once the end of the data is
                // known.
                Byte[] buffer = new byte[1024];
                buffer[0] = 0x68;
                buffer[7] = 0x68;
                buffer[8] = pControlCode;

                // The padded address is parsed as hex, and the copy lambda is passed to
                // Basic_check_enough_space with 6 as the required count. If the parse yields 12 34
                // 56 78 90 12, the reverse writes 12 90 78 56 34 12 into bytes 1 to 6, last pair
                // first.
                tempData = SdkCommon.HexStringToBuffer(pMeterAddr, 16);
                SdkCommon.Basic_check_enough_space(ref tempData, 6, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), () =>
                {
                    Array.Reverse(tempData);
                    buffer[1] = tempData[0];
                    buffer[2] = tempData[1];
                    buffer[3] = tempData[2];
                    buffer[4] = tempData[3];
                    buffer[5] = tempData[4];
                    buffer[6] = tempData[5];
                }
                );

                // The data field starts at byte 10. varPos is a Byte holding the next free slot,
                // so after the copies it equals 10 + L.
                Byte varPos = 10;
                // The 2-byte identifier is reversed the same way, so "9010" is written as 10 90.
                tempData = SdkCommon.HexStringToBuffer(pDi, 16);

                SdkCommon.Basic_check_enough_space(ref tempData, 2, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), () =>
                {
                    Array.Reverse(tempData);
                    buffer[varPos++] = tempData[0];
                    buffer[varPos++] = tempData[1];

                }
                );

                // Copies pDataLen bytes with no check against pData.Length. A shorter array throws
                // an index error here, which the catch turns into a null result.
                if (pData != null && pDataLen > 0)
                {
                    for (int i = 0; i < pDataLen; i++)
                    {
                        buffer[varPos++] = pData[i];
                    }
                }

                // L counts identifier plus data bytes, so it is 2 when no data is given.
                buffer[9] = Convert.ToByte(varPos - 10);
                // Final size is L + 12: ten header bytes, L data bytes, the checksum and the end
                // byte. With no data that is 14.
                Array.Resize<byte>(ref buffer, varPos + 2);

                // The +0x33 offset is added to every byte of the data field, identifier included,
                // wrapping past 0xFF. Header bytes 0 to 9 are left unchanged.
                for (int i = 10; i < varPos; i++)
                {
                    buffer[i] = (byte)(0x33 + buffer[i]);
                }

                // The sum covers bytes 0 to varPos - 1 and is taken after the offset, so it
                // matches the bytes actually sent.
                buffer[varPos] = SdkCommon.SumCheck(buffer, 0, varPos);
                buffer[varPos + 1] = 0x16;

                return buffer;

            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex);
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Control 0x11 with identifier 00010000 and no data gives a 16-byte frame. Its data field
        /// on the wire is 33 33 34 33: the reversed bytes 00 00 01 00, each plus 0x33.
        /// </summary>
        public byte[] Build_Stu_00010000_Downline(string pMeterAddr)
        {
            //表地址，如果不足12位，前面补“0”到12位
            pMeterAddr = pMeterAddr.PadLeft(12, '0');  //左补零，补足12位

            return SetPacketByStrDataUnit(pMeterAddr, 0x11, "00010000", null, 0);
        }

        /// <summary>
        /// Sends control 0x91 with a value placed after the 4-byte identifier.
        /// </summary>
        public byte[] Build_Stu_00010000_Downline_91(string pMeterAddr, string strValue)
        {
            List<byte> list = new List<byte>();
            //表地址，如果不足12位，前面补“0”到12位
            pMeterAddr = pMeterAddr.PadLeft(12, '0');  //左补零，补足12位

            // strValue is parsed as hex and reversed, so its last pair goes first; the builder
            // then adds 0x33 to each byte. The builder copies data only when the count equals the
            // array length, which holds here because both come from the same list.
            var bcdTemp = SdkCommon.HexStringToBuffer(strValue, 16);
            Array.Reverse(bcdTemp);
            list.AddRange(bcdTemp);

            return SetPacketByStrDataUnit(pMeterAddr, 0x91, "00010000", list.ToArray(), list.Count);

        }

        /// <summary>
        /// "0206FF00" is reversed to 00 FF 06 02 and goes out as 33 32 39 35. Its reply contains
        /// "FF", so the 2007 decoder splits it into several values.
        /// </summary>
        public byte[] Build_Stu_0206FF00_Downline(string pMeterAddr)
        {
            //表地址，如果不足12位，前面补“0”到12位
            pMeterAddr = pMeterAddr.PadLeft(12, '0');  //左补零，补足12位

            return SetPacketByStrDataUnit(pMeterAddr, 0x11, "0206FF00", null, 0);
        }

        /// <summary>
        /// The identifier comes from dataItem, so this can read any 8-digit identifier; the
        /// identifier in the method name is never placed in the frame.
        /// </summary>
        public byte[] Build_Stu_02020100_Downline(string pMeterAddr, string dataItem)
        {
            //表地址，如果不足12位，前面补“0”到12位
            pMeterAddr = pMeterAddr.PadLeft(12, '0');  //左补零，补足12位

            return SetPacketByStrDataUnit(pMeterAddr, 0x11, dataItem, null, 0);
        }

        /// <summary>
        /// The identifier contains "FF", so the reply's data field is split into per-item values by
        /// the 2007 decoder, labelled according to the configured wildcard.
        /// </summary>
        public byte[] Build_Stu_0001FF00_Downline(string pMeterAddr)
        {
            //表地址，如果不足12位，前面补“0”到12位
            pMeterAddr = pMeterAddr.PadLeft(12, '0');  //左补零，补足12位

            return SetPacketByStrDataUnit(pMeterAddr, 0x11, "0001FF00", null, 0);
        }

        /// <summary>
        /// Like Build_Stu_02020100_Downline, the frame carries whatever identifier dataItem holds,
        /// with control 0x11.
        /// </summary>
        public byte[] Build_Stu_02010100_Downline(string pMeterAddr, string dataItem)
        {
            //表地址，如果不足12位，前面补“0”到12位
            pMeterAddr = pMeterAddr.PadLeft(12, '0');  //左补零，补足12位

            return SetPacketByStrDataUnit(pMeterAddr, 0x11, dataItem, null, 0);
        }

        /// <summary>
        /// A reply to 02800001 goes through the negative-value handling in DealSingleDataStyle.
        /// </summary>
        public byte[] Build_Stu_02800001_Downline(string pMeterAddr)
        {
            //表地址，如果不足12位，前面补“0”到12位
            pMeterAddr = pMeterAddr.PadLeft(12, '0');  //左补零，补足12位

            return SetPacketByStrDataUnit(pMeterAddr, 0x11, "02800001", null, 0);
        }

        /// <summary>
        /// Another "FF" identifier, so its reply is decoded as a block of values.
        /// </summary>
        public byte[] Build_Stu_0002FF00_Downline(string pMeterAddr)
        {
            //表地址，如果不足12位，前面补“0”到12位
            pMeterAddr = pMeterAddr.PadLeft(12, '0');  //左补零，补足12位

            return SetPacketByStrDataUnit(pMeterAddr, 0x11, "0002FF00", null, 0);
        }

        /// <summary>
        /// "0202FF00" is both a block identifier and in DealSingleDataStyle's signed list, so each
        /// item of its reply can come out negative.
        /// </summary>
        public byte[] Build_Stu_0202FF00_Downline(string pMeterAddr)
        {
            //表地址，如果不足12位，前面补“0”到12位
            pMeterAddr = pMeterAddr.PadLeft(12, '0');  //左补零，补足12位

            return SetPacketByStrDataUnit(pMeterAddr, 0x11, "0202FF00", null, 0);
        }

        /// <summary>
        /// Block identifier; its reply is split into as many items as whole configured lengths fit
        /// in the data field.
        /// </summary>
        public byte[] Build_Stu_0201FF00_Downline(string pMeterAddr)
        {
            //表地址，如果不足12位，前面补“0”到12位
            pMeterAddr = pMeterAddr.PadLeft(12, '0');  //左补零，补足12位

            return SetPacketByStrDataUnit(pMeterAddr, 0x11, "0201FF00", null, 0);
        }



        /// <summary>
        /// Writes 04000102 with control 0x91 and the reversed value bytes.
        /// Build_Stu_04000102_Downline reads the same item with control 0x11.
        /// </summary>
        public byte[] Build_Stu_04000102_Downline_91(string pMeterAddr, string strValue)
        {
            List<byte> list = new List<byte>();
            //表地址，如果不足12位，前面补“0”到12位
            pMeterAddr = pMeterAddr.PadLeft(12, '0');  //左补零，补足12位

            var bcdTemp = SdkCommon.HexStringToBuffer(strValue, 16);
            Array.Reverse(bcdTemp);
            list.AddRange(bcdTemp);

            return SetPacketByStrDataUnit(pMeterAddr, 0x91, "04000102", list.ToArray(), list.Count);

        }
        /// <summary>
        /// Same as the 04000102 writer, but for identifier 04000101.
        /// </summary>
        public byte[] Build_Stu_04000101_Downline_91(string pMeterAddr, string strValue)
        {
            List<byte> list = new List<byte>();
            //表地址，如果不足12位，前面补“0”到12位
            pMeterAddr = pMeterAddr.PadLeft(12, '0');  //左补零，补足12位

            var bcdTemp = SdkCommon.HexStringToBuffer(strValue, 16);
            Array.Reverse(bcdTemp);
            list.AddRange(bcdTemp);

            return SetPacketByStrDataUnit(pMeterAddr, 0x91, "04000101", list.ToArray(), list.Count);

        }
        /// <summary>
        /// "04000101" reversed is 01 01 00 04, which goes out as 34 34 33 37.
        /// </summary>
        public byte[] Build_Stu_04000101_Downline(string pMeterAddr)
        {
            //表地址，如果不足12位，前面补“0”到12位
            pMeterAddr = pMeterAddr.PadLeft(12, '0');  //左补零，补足12位

            return SetPacketByStrDataUnit(pMeterAddr, 0x11, "04000101", null, 0);
        }
        /// <summary>
        /// "04000102" reversed is 02 01 00 04, which goes out as 35 34 33 37.
        /// </summary>
        public byte[] Build_Stu_04000102_Downline(string pMeterAddr)
        {
            //表地址，如果不足12位，前面补“0”到12位
            pMeterAddr = pMeterAddr.PadLeft(12, '0');  //左补零，补足12位

            return SetPacketByStrDataUnit(pMeterAddr, 0x11, "04000102", null, 0);
        }

        #region//SetPacketByStrDataUnit
        /// <summary>
        /// 设置数据块，DL/T645_2007规约
        /// </summary>
        /// <param name="pMeterAddr">表地址</param>
        /// <param name="pControlCode">控制码</param>
        /// <param name="pDi">数据标识–数据标识</param>
        /// <param name="pData">数据(必＋0x33)</param>
        /// <param name="pDataLen">数据长度</param>
        /// <returns></returns>
        public byte[] SetPacketByStrDataUnit(string pMeterAddr, byte pControlCode, string pDi,
            byte[] pData, int pDataLen)
        {
            // Same frame layout as SetPacketByStrDataUnit97, but the identifier must give 4 bytes.
            // Data are appended only through Basic_form_empty, and only when pDataLen is positive
            // and equals pData.Length. Any exception is logged and null is returned.
            try
            {
                byte[] tempData = null;
                //表地址，如果不足12位，前面补“0”到12位
                pMeterAddr = pMeterAddr.PadLeft(12, '0');  //左补零，补足12位

                Byte[] buffer = new byte[1024];
                buffer[0] = 0x68;
                buffer[7] = 0x68;
                buffer[8] = pControlCode;

                tempData = SdkCommon.HexStringToBuffer(pMeterAddr, 16);
                SdkCommon.Basic_check_enough_space(ref tempData, 6, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), () =>
                {
                    Array.Reverse(tempData);
                    buffer[1] = tempData[0];
                    buffer[2] = tempData[1];
                    buffer[3] = tempData[2];
                    buffer[4] = tempData[3];
                    buffer[5] = tempData[4];
                    buffer[6] = tempData[5];
                }
                );

                Byte varPos = 10;
                tempData = SdkCommon.HexStringToBuffer(pDi, 16);

                // Four identifier bytes, last pair first: "02800001" is written as 01 00 80 02 and
                // goes out as 34 33 B3 35.
                SdkCommon.Basic_check_enough_space(ref tempData, 4, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), () =>
                {
                    Array.Reverse(tempData);
                    buffer[varPos++] = tempData[0];
                    buffer[varPos++] = tempData[1];
                    buffer[varPos++] = tempData[2];
                    buffer[varPos++] = tempData[3];
                }
                );

                if (pData != null)
                {
                    tempData = pData;
                    SdkCommon.Basic_form_empty(ref tempData, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), () =>
                    {
                        // On a length mismatch the data are dropped without an error, and the
                        // frame still goes out with L = 4.
                        if (pDataLen > 0 && pData.Length == pDataLen)
                        {
                            for (int i = 0; i < pDataLen; i++)
                            {
                                buffer[varPos++] = pData[i];
                            }
                        }
                    });

                }

                // L is 4 plus the data count. For example, six data bytes give L = 10 and a
                // 22-byte frame.
                buffer[9] = Convert.ToByte(varPos - 10);
                Array.Resize<byte>(ref buffer, varPos + 2);

                for (int i = 10; i < varPos; i++)
                {
                    buffer[i] = (byte)(0x33 + buffer[i]);
                }

                // Same sum as in the 1997 builder, over bytes 0 to 9 + L after the offset,
                // followed by the 0x16 end byte.
                buffer[varPos] = SdkCommon.SumCheck(buffer, 0, varPos);
                buffer[varPos + 1] = 0x16;
                return buffer;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex);
                return null;
            }
        }
        #endregion

        #region//GetFrameMsg
        /// <summary>
        /// 检查多帧
        /// </summary>
        /// <param name="byteFrame"></param>
        /// <param name="list645Frame"></param>
        /// <param name="nWholeFramePos"></param>
        /// <param name="strError"></param>
        public void Check645FrameOnMultiplePacket(ref byte[] byteFrame, ref List<byte[]> list645Frame, ref int nWholeFramePos, ref string strError)
        {
            // The caller's list is replaced rather than appended to. byteFrame is only read, never
            // trimmed.
            list645Frame = new List<byte[]>();
            List<byte> listAddFrame = new List<byte>();
            int indexfirstTag = -1;		//首个68的下标
            bool isbGetRight = false;	//确认得到正确的一帧电表表明数据
            // Passed by ref to FindRightFrame645, which adds the junk it skips before each 0x68
            // and the length of each frame it accepts.
            int consumedCount = 0;
            try
            {
                listAddFrame.AddRange(byteFrame);

                while (listAddFrame.Count > 0)
                {
                    // With no 0x68 left no further frame can start, so the remaining bytes are not
                    // added to consumedCount.
                    indexfirstTag = listAddFrame.FindIndex(x => x == 0x68);
                    if (indexfirstTag == -1)
                    {
                        break;
                    }

                    //最近的68处理
                    isbGetRight = FindRightFrame645(list645Frame, ref listAddFrame, indexfirstTag, ref consumedCount);
                    // After a failed attempt, FindRightFrame645 has already cut the bytes before
                    // the 0x68, so the 0x68 is now first; dropping one byte lets the next search
                    // start past it. Example: for 68 00 68 followed by a 16-byte frame, if offset
                    // 0 fails, one byte is dropped, index 1 is skipped and the frame is found, so
                    // consumedCount reaches 2 + 16 = 18.
                    if (!isbGetRight)
                    {
                        listAddFrame = listAddFrame.Skip(1).ToList();
                        // consumedCount counts every byte consumed from the input: skipped junk,
                        // rejected 0x68 bytes and accepted frames.
                        consumedCount++;
                    }
                    else
                    {
                        // The end of each accepted frame is recorded at once, so later failed
                        // attempts on trailing bytes do not move nWholeFramePos.
                        nWholeFramePos = consumedCount;
                    }
                }
                // nWholeFramePos ends just after the last frame found; without a frame the
                // caller's value is left unchanged.
                if (isbGetRight)
                {
                    nWholeFramePos = consumedCount;
                }
            }
            catch (Exception exc)
            {
                // An exception is logged; any frames already found stay in list645Frame.
                LogManage.WriteToErrorLogAsLog4Net(exc);
            }
            finally
            {
            }
        }

        /// <summary>
        /// 对临时数据进行过滤，解析装入列表中
        /// </summary>
        /// <param name="listSplitByteData"></param>
        /// <param name="listByteData"></param>
        /// <returns></returns>
        private bool FindRightFrame645(List<byte[]> listSplitByteData, ref List<byte> listByteData, int indexfirstTag, ref int skipCount)
        {
            bool isFindFrameOk = false;//判断是否提取了数据帧
            byte[] arrayOneFrame = null;   //一个校验正确的帧
            // The candidate starts at the given 0x68. listByteData is cut to the same start
            // through ref, so the caller sees the junk removed even when no frame is recognised.
            arrayOneFrame = listByteData.Skip(indexfirstTag).ToArray();
            listByteData = listByteData.Skip(indexfirstTag).ToList();
            skipCount = skipCount + indexfirstTag;
            int nPosTest = 0;
            byte[] arrayOneFrameResult = null;
            string errorTemp = string.Empty;

            // Single_645_Recognize gets the whole remaining tail and returns only its first L + 12
            // bytes, which are then cut from the front of the list and counted.
            if (Single_645_Recognize(arrayOneFrame, ref nPosTest, arrayResultFrame: ref arrayOneFrameResult, strError: ref errorTemp))
            {
                isFindFrameOk = true;
                listSplitByteData.Add(arrayOneFrameResult);
                listByteData = listByteData.Skip(arrayOneFrameResult.Length).ToList();
                skipCount = skipCount + arrayOneFrameResult.Length;
            }
            return isFindFrameOk;
        }


        /// <summary>
        /// 识别645报文
        /// </summary>
        /// <param name="arrayInput">待检验报文</param>
        /// <param name="nPos">截取到的合法报文的长度</param>
        /// <param name="arrayResultFrame">存储一条合格报文的byte[]</param>
        /// <param name="strError">错误信息</param>
        /// <returns>是否识别有645帧</returns>
        public bool Single_645_Recognize(Byte[] arrayInput, ref int nPos, ref Byte[] arrayResultFrame, ref string strError)
        {
            Boolean isRecognized = false;
            Boolean isStepOk = false;
            int nMsgLen = 0;
            int indexfirstTag = 0;
            bool haveFoundFirstTag = false;
            try
            {
                // Null or empty input gives false without writing to strError.
                if (arrayInput == null || arrayInput.Length == 0)
                {
                    return false;
                }

                // Bytes before the first 0x68 are dropped. If there is none, the head check below
                // fails and false is returned.
                for (int i = 0; i < arrayInput.Length; i++)
                {
                    if (arrayInput[i] == 0x68)
                    {
                        indexfirstTag = i;
                        haveFoundFirstTag = true;
                        break;
                    }
                }
                if (haveFoundFirstTag)
                {
                    arrayInput = arrayInput.Skip(indexfirstTag).ToArray();
                }

                if (arrayInput != null && arrayInput.Length != 0)
                {
                    if (arrayInput.Length < 1 || arrayInput[0] != 0x68)
                    {
                        return false;
                    }
                    isStepOk = true;

                    //续判断
                    if (isStepOk)
                    {
                        isStepOk = false;
                        // L is read from offset 9, so at least 10 bytes are needed.
                        if (arrayInput.Length < 10)
                        {
                            return false;
                        }

                        nMsgLen = arrayInput[9];
                        isStepOk = true;   //数据域长度判断
                    }
                    if (isStepOk)
                    {
                        isStepOk = false;
                        // The end byte 0x16 must sit at 11 + L, so the input needs at least L + 12
                        // bytes: L = 4 needs 16. Bytes after the frame are allowed and ignored.
                        if (arrayInput.Length <= 11 + nMsgLen)
                        {
                            return false;
                        }
                        else
                        {
                            if (arrayInput[11 + nMsgLen] == 0x16)
                                isStepOk = true;
                        }
                    }

                    if (isStepOk)
                    {
                        isStepOk = false;
                        // The stored checksum is at 10 + L. A false return from SdkCommon.SumCheck
                        // rejects the frame before the sums are compared.
                        Byte bOriginalSumCheck = arrayInput[nMsgLen + 10];
                        Byte bNewSumCheck = 0x00;
                        //计算校验和帧格式部分[00 11][FEFEFEFE 68 1A 10 34 43 11 CC][06 01 03 35 33 33 33]
                        if (!SdkCommon.SumCheck(arrayInput, nMsgLen, ref bNewSumCheck)) { return false; }

                        // On a match nPos is increased, not set, by L + 12, so callers start it at
                        // 0 to get the frame length.
                        if (bOriginalSumCheck == bNewSumCheck)
                        {
                            isRecognized = true;
                            arrayResultFrame = arrayInput.Take(nMsgLen + 12).ToArray();
                            nPos = nPos + (nMsgLen + 12);
                        }
                        else if (arrayInput.Length == 20 && bOriginalSumCheck == 0x3A && bNewSumCheck == 0x8C)
                        {
                            isRecognized = true;
                            arrayResultFrame = arrayInput.Take(nMsgLen + 12).ToArray();
                            nPos = nPos + (nMsgLen + 12);
                        }
                        else
                        {
                            // A checksum mismatch is the only rejection that writes to strError,
                            // appending both sums and the input as hex; the structural checks
                            // return false silently.
                            strError += "帧内 校验和 为: " + bOriginalSumCheck.ToString("X2") + "\r\n";
                            strError += "计算 校验和 为: " + bNewSumCheck.ToString("X2") + "\r\n";
                            strError += "其报文为: " + SdkCommon.ByteArrayToString(arrayInput, 16, " ");
                        }
                    }
                }

            }
            catch (Exception exc)
            {
                // After a logged exception the method returns isRecognized, which is false unless
                // a frame had already been taken.
                LogManage.WriteToErrorLogAsLog4Net(exc);
            }
            finally
            {
            }
            return isRecognized;
        }
        #endregion

        #region//解析DL/T 645 报文帧
        #region//Parse645UplinePacket
        /// <summary>
        /// Accepts the first frame that is well formed and passes the checksum, and fills StrucRecv
        /// from it. protocolType becomes 1 for a 1997 reply and 0 for a 2007 reply. When
        /// isShaanXiCurveData is true, the hex fallback for unconfigured 2007 identifiers is
        /// skipped.
        /// </summary>
        public bool Parse645UplinePacket(byte[] byteArrayInputs, out string outStr, ref int protocolType, string boardInfoTrunBCD = "1", bool isShaanXiCurveData = false)
        {
            //接收完通令送到此函数分析
            bool bResult = false;  //返回值，
            Byte bTemp = 0;
            Byte bFactSumCheck = 0;
            Byte bLen = 0;
            string strOut = string.Empty;
            // 10 is the offset of the data field within a frame; it is passed to both decoders as
            // their start index.
            int nCount = 10;
            // These resets run before the empty-input check, so even a rejected call clears the
            // address and the error flag.
            StrucRecv.AddressStr = string.Empty;
            StrucRecv.IsSupported = true;
            StrucRecv.IsAbnormalAcknowlegeFrame = false;
            outStr = string.Empty;

            if (byteArrayInputs == null || byteArrayInputs.Length == 0)
            {
                return false;
            }

            // Every position is tried as a frame start. A frame needs 0x68 at ii and at ii + 7,
            // the length L at ii + 9, and 0x16 at ii + 11 + L.
            for (int ii = 0; ii < byteArrayInputs.Length; ii++)
            {
                int secondHeadPos = ii + 7;
                int lenBytePos = secondHeadPos + 2;
                // When fewer than ii + 10 bytes exist, the length byte cannot be read; ii only
                // grows, so the scan stops.
                if (byteArrayInputs.Length < secondHeadPos + 1 || byteArrayInputs.Length < lenBytePos + 1)
                {
                    break;
                }
                if (byteArrayInputs[ii] != 0x68)
                { continue; }
                if (byteArrayInputs[secondHeadPos] != 0x68)
                { continue; }
                int nLenForData = byteArrayInputs[lenBytePos];

                int endOffset = 9 + nLenForData + 2;
                // A frame whose end would lie past the input stops the whole scan rather than
                // trying a later start. For example, 0x68 at 0 and 7 with L = 4 needs 16 bytes
                // from position 0.
                if (byteArrayInputs.Length < endOffset + 1 + ii)
                {
                    break;
                }

                if (byteArrayInputs[endOffset + ii] != 0x16)
                { continue; }

                // The frame is copied without the bytes before it, so the indexes below are
                // offsets within the frame.
                byte[] byteRealFrame = new byte[endOffset + 1];
                Array.Copy(byteArrayInputs, ii, byteRealFrame, 0, endOffset + 1);
                bLen = byteRealFrame[9];
                bFactSumCheck = byteRealFrame[10 + bLen];
                bTemp = 0;
                // Sum of bytes 0 .. 9+L modulo 256.
                for (int k = 0; k < bLen + 10; k++)
                {
                    bTemp += byteRealFrame[k];
                }
                //0XFE68 CE 1834080200CE 10474446104C5A5A44434243 3205 1205 3754 16
                //[fe fe fe fe 68] [20 06 12 08 00 02] [68] [CE] [0E] [33 34 30 30 42] [A6 34 34 30 35 31 32 30 30 30 30 43 31 37 38 41 43 32 30 31 41 35 42]
                //[00] BDEADBB0 [00 12 12] 00 00 00 00 00 00 00 [36 33 33 33 41 34 35 33 36 33]
                //0xFE 68 CE 18340802 0ACE 10474439464746434A52584A434343 32050979 16

                bool isSpecialFrame = byteRealFrame.Length == 20 && bFactSumCheck == 0x3A && bTemp == 0x8C;
                // A mismatch skips this start and tries the next position, unless the pair is the
                // accepted special case.
                if (!(bFactSumCheck == bTemp || isSpecialFrame))
                { continue; }

                //按照Protocol_645中的定义解析
                //此帧通讯地址细分
                bResult = true;
                StrucRecv.DataRegionLength = bLen;
                StrucRecv.CheckSum = bTemp;
                StrucRecv.AddressA0 = byteRealFrame[1];
                StrucRecv.AddressA1 = byteRealFrame[2];
                StrucRecv.AddressA2 = byteRealFrame[3];
                StrucRecv.AddressA3 = byteRealFrame[4];
                StrucRecv.AddressA4 = byteRealFrame[5];
                StrucRecv.AddressA5 = byteRealFrame[6];
                StrucRecv.AddressStr = string.Empty;

                StrucRecv.AddressStr += StrucRecv.AddressA5.ToString("X2");
                StrucRecv.AddressStr += StrucRecv.AddressA4.ToString("X2");
                StrucRecv.AddressStr += StrucRecv.AddressA3.ToString("X2");
                StrucRecv.AddressStr += StrucRecv.AddressA2.ToString("X2");
                StrucRecv.AddressStr += StrucRecv.AddressA1.ToString("X2");
                StrucRecv.AddressStr += StrucRecv.AddressA0.ToString("X2");

                StrucRecv.ControlCode = byteRealFrame[8];

                outStr = outStr + StrucRecv.AddressStr + ";";
                StrucRecv.ByteArrayDataRegion = new byte[StrucRecv.DataRegionLength];

                // Enum.Parse on the numeric text returns an enum value for any byte, named or not.
                // Codes with no case fall to default, which leaves the text empty.
                ControlCode pCC = (ControlCode)(Enum.Parse(typeof(ControlCode), StrucRecv.ControlCode.ToString()));
                //无数据域的报文识别
                if (pCC != ControlCode.GetID)
                {
                    for (Byte k = 0; k < StrucRecv.DataRegionLength; k++)
                    {
                        // Subtracting 0x33 undoes the sender's offset with byte wrap, so 0x32
                        // becomes 0xFF.
                        StrucRecv.ByteArrayDataRegion[k] = (Byte)(byteRealFrame[10 + k] - 0x33);
                    }
                }

                switch (pCC)
                {
                    case ControlCode.GetResponse97:
                        protocolType = 1;
                        StrucRecv.DataIdStr = string.Empty;
                        // Region bytes 10 90 give "9010".
                        StrucRecv.DataIdStr += StrucRecv.ByteArrayDataRegion[1].ToString("X2");
                        StrucRecv.DataIdStr += StrucRecv.ByteArrayDataRegion[0].ToString("X2");
                        // The 1997 decoder receives the whole input array but does not read it.
                        if (!Get6451997PureDataContent(byteArrayInputs, ref outStr, nCount, StrucRecv.DataIdStr, StrucRecv.ByteArrayDataRegion, StrucRecv.AddressStr))     //规约没有不认识的数据项编码
                        {
                            // Fallback when the identifier is not configured: the raw data bytes
                            // (still carrying +0x33) are reversed and shown as hex.
                            // Offsets 9 and 10 are taken in the frame itself, after any wake-up bytes.
                            Byte dataLen = byteRealFrame[9];
                            Byte[] rawData = byteRealFrame.Skip(10).Take(dataLen).ToArray();
                            Array.Reverse(rawData);
                            outStr = SdkCommon.ByteArrayToString(rawData, 16, string.Empty);//否则按照简单数据解析
                        }
                        strOut = outStr;
                        break;
                    case ControlCode.GetResponse:
                        protocolType = 0;
                        StrucRecv.DataIdStr = string.Empty;
                        // Region bytes 00 00 01 00 give "00010000".
                        StrucRecv.DataIdStr += StrucRecv.ByteArrayDataRegion[3].ToString("X2");
                        StrucRecv.DataIdStr += StrucRecv.ByteArrayDataRegion[2].ToString("X2");
                        StrucRecv.DataIdStr += StrucRecv.ByteArrayDataRegion[1].ToString("X2");
                        StrucRecv.DataIdStr += StrucRecv.ByteArrayDataRegion[0].ToString("X2");
                        // byteArrayInputs is passed by ref, but the 2007 decoder only reads its
                        // length.
                        if (!Get6452007PureDataContent(ref byteArrayInputs, ref outStr, nCount, StrucRecv.DataIdStr, StrucRecv.ByteArrayDataRegion, StrucRecv.AddressStr) && !isShaanXiCurveData)         //规约没有不认识的数据项编码
                        {
                            // The decoded region is reversed and shown as hex.
                            Byte[] rawData = StrucRecv.ByteArrayDataRegion.ToArray(); //dataLen
                            if (rawData != null && rawData.Length != 0)
                            {
                                Array.Reverse(rawData);
                                outStr = SdkCommon.ByteArrayToHexString(rawData, string.Empty);//否则按照简单数据解析
                            }
                        }
                        strOut = outStr;
                        break;
                    case ControlCode.ErrorResponse:
                        StrucRecv.IsAbnormalAcknowlegeFrame = true;
                        // The first decoded data byte is the error word shown in the message.
                        StrucRecv.ErrorInfo = StrucRecv.ByteArrayDataRegion[0];
                        strOut = "从站异常应答，错误信息字：0x" + StrucRecv.ErrorInfo.ToString("X2");
                        break;
                    default:
                        break;
                }
                // Only the first accepted frame is decoded; any later frames in the same input are
                // ignored.
                break;
            }

            // The final outStr is strOut, so the address-prefixed text built above is replaced.
            outStr = strOut;
            // bResult is true once a frame passes the checks, even when its control code has no
            // case and the text is empty.
            return bResult;
        }
        #endregion

        #region//解析1997规约
        /// <summary>
        /// 解析97规约
        /// </summary>
        /// <param name="byteArrayInputs"></param>
        /// <param name="strOut"></param>
        /// <param name="index">原始报文的起始数据的位置</param>
        /// <param name="strDi">数据项标识</param>
        /// <param name="byteDataRegion">11个字节的数据域标识</param>
        /// <param name="strAddress"></param>
        /// <returns></returns>
        private bool Get6451997PureDataContent(byte[] byteArrayInputs, ref string strOut, int index, string strDi, Byte[] byteDataRegion, string strAddress)
        {
            bool bResult = false;
            int datalength = 0;
            string strItemName = string.Empty;
            string strUnit = string.Empty;
            string dataFormat = string.Empty;
            string itemDI = string.Empty;
            int nCountPos = index;
            // The config entry supplies the byte length, name, unit and format. The identifier
            // compare rejects an entry whose uppercased identifier differs from strDi.
            ObjInfo645 objInfo = Get645ObjFromXML(strDi);
            if (objInfo != null)
            {
                datalength = objInfo.ItemLength;
                strItemName = objInfo.ItemName;
                strUnit = objInfo.ItemUnit;
                dataFormat = objInfo.ItemFormat;
                itemDI = objInfo.ItemDI;
                if (datalength > 0)
                {
                    if (strDi == itemDI.ToUpper())
                    {
                        string strOutTemp = string.Empty;
                        //第一步处理数据（单个数据项的处理，或者是剔除单个数据项后的多个数据项的处理）

                        if (!dataFormat.Contains(";"))   //消除简单数据和复合数据的区别（暂时安徽电表测试如此）
                        {
                            int pos = 2;
                            // The BCD read starts at region offset 2, just past the 2-byte
                            // identifier, and covers the configured number of bytes.
                            strOut = SdkCommon.GetBcdStringFromBuffer(byteDataRegion, ref pos, datalength);
                            //需求项目:功率因数（反向有功功率因数）、无功功率、有功功率，是负值时需要处理
                            switch (strDi)
                            {
                                case "B621":
                                case "B622":
                                case "B623":
                                case "B630":
                                case "B631":
                                case "B632":
                                case "B633":
                                case "B640":
                                case "B641":
                                case "B642":
                                case "B643":
                                case "B650":
                                case "B651":
                                case "B652":
                                case "B653":
                                    // If the top hex digit is 8 or more its high bit is cleared
                                    // and a minus sign added: "A500" gives "-2500" and "8123"
                                    // gives "-0123".
                                    int tempValue = Convert.ToInt32(strOut.Substring(0, 1), 16);
                                    string toComplementValue = Convert.ToString(tempValue, 2);
                                    if (tempValue >= 8)
                                    {
                                        toComplementValue = "0" + toComplementValue.Substring(1);
                                        strOutTemp = "-" + Convert.ToInt32(toComplementValue, 2).ToString() + strOut.Substring(1);
                                    }
                                    else
                                    {
                                        strOutTemp = strOut;
                                    }

                                    break;
                                default:
                                    strOutTemp = strOut;
                                    break;
                            }

                            //带小数点格式化
                            if (dataFormat.Contains("."))
                            {
                                // The decimal point goes at the dot's index in the format. For a
                                // negative value it goes one place later, to step over the '-':
                                // with the dot at index 2, "-2500" becomes "-25.00" and "0123"
                                // becomes "01.23".
                                int index2 = dataFormat.IndexOf('.');
                                if (strOutTemp.StartsWith("-"))
                                {
                                    strOutTemp = strOutTemp.Insert(index2 + 1, ".");   //先插入小数位1为
                                    strOutTemp = "-" + strOutTemp.Substring(1);//截除负号
                                }
                                else
                                {
                                    strOutTemp = strOutTemp.Insert(index2, ".");
                                }
                            }
                            strOut = strOutTemp;
                            bResult = true;
                        }
                        else  //消除简单数据和复合数据的区别
                        {
                            // The format needs at least two parts separated by ";", or arraySps[1]
                            // throws; with no catch here the exception reaches the caller. Each
                            // part's byte count is its digits without the dot halved, so a
                            // 5-character part with one dot gives 2 bytes.
                            string[] arraySps = dataFormat.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);// 分类
                            int formatLength1 = arraySps[0].Replace(".", string.Empty).Length / 2;//有效数据1未格式化之前的字节长度
                            int formatLength2 = arraySps[1].Replace(".", string.Empty).Length / 2;//有效数据2未格式化之前的字节长度
                            // Both parts are read one after another from the decoded region after
                            // the 2-byte identifier, and nCountPos advances past the first part.
                            nCountPos = 2;
                            string temp1 = SdkCommon.GetBcdStringFromBuffer(byteDataRegion, ref nCountPos, formatLength1, string.Empty);
                            string temp2 = SdkCommon.GetBcdStringFromBuffer(byteDataRegion, ref nCountPos, formatLength2, string.Empty);
                            // Each part is formatted with its own pattern, and the two results are
                            // joined with ";".
                            temp1 = SdkCommon.GetFormatStr(arraySps[0], temp1);
                            temp2 = SdkCommon.GetFormatStr(arraySps[1], temp2);
                            strOut = temp1 + ";" + temp2;
                            bResult = true;
                        }

                        //第二步格式化数据（由数据单位和数据格式组合而成）
                        strOut = strOut + " " + strUnit;

                        //transfer to Module  
                        TransferAnalyzeResultToStructure(itemDI, strOut, strAddress);
                    }

                }
            }
            // A missing config entry, zero length or DI mismatch leave strOut untouched and give
            // false.
            return bResult;
        }


        #endregion

        #region//解析2007规约
        /// <summary>
        /// 解析2007规约
        /// </summary>
        /// <param name="byteArrayInputs"></param>
        /// <param name="strOut"></param>
        /// <param name="index">原始报文的起始数据的位置</param>
        /// <param name="strDi">数据项标识</param>
        /// <param name="byteDataRegion">11个字节的数据域标识</param>
        /// <param name="strAddress"></param>
        /// <returns></returns>
        private bool Get6452007PureDataContent(ref byte[] byteArrayInputs, ref string strOut, int index, string strDi, Byte[] byteDataRegion, string strAddress)
        {
            bool bResult = false;
            int nCountPos = index;
            int datalength = 0;
            string strItemName = string.Empty;
            string strUnit = string.Empty;
            string strFormat = string.Empty;
            string itemDI = string.Empty;
            bool isSigned = false;
            int wildCard = 0;

            // Same config lookup as the 1997 decoder; the returned entry also supplies the sign
            // flag and the wildcard labelling mode.
            ObjInfo645 objInfo = Get645ObjFromXML(strDi);
            if (objInfo != null)
            {
                datalength = objInfo.ItemLength;
                strItemName = objInfo.ItemName;
                strUnit = objInfo.ItemUnit;
                strFormat = objInfo.ItemFormat;
                itemDI = objInfo.ItemDI;
                isSigned = objInfo.HasSignDigit;
                wildCard = objInfo.WildCard;

                //数据项有效
                if (datalength > 0)
                {
                    //防止数据项错乱的处理
                    if (strDi == itemDI.ToUpper())
                    {
                        string strOutTemp = string.Empty;
                        //第一步处理数据（单个数据项的处理，或者是剔除单个数据项后的多个数据项的处理）
                        if (!strFormat.Contains(";"))   //消除简单数据和复合数据的区别
                        {
                            // Identifiers containing "FF" are decoded as a block of equal-length
                            // items, provided the whole input is longer than 10 bytes.
                            if ((strDi.ToUpper().Contains("FF")) && byteArrayInputs.Length - nCountPos > 0)
                            {
                                strOut = string.Empty;
                                int nZhongLen = 0;
                                if (byteDataRegion != null && byteDataRegion.Length != 0)
                                {
                                    // Region length minus the 4 identifier bytes. With an empty
                                    // region this stays 0 and no item is read.
                                    nZhongLen = byteDataRegion.Length - 4;//减去4（当前数据项的DI个数数为4，减去其值可以得到真实的数据域部分的个数）
                                }

                                // Integer division: 17 data bytes with length 4 give 4 items, and
                                // the leftover byte is ignored.
                                int nCount = nZhongLen / datalength;   //数据域中数据项的个数
                                for (int ii = 0; ii < nCount; ii++)
                                {
                                    // Item ii starts at region offset 4 + ii × length, so 4, 8, 12
                                    // and 16 for length 4; the bound is checked against the whole
                                    // input length.
                                    nCountPos = 4 + ii * datalength;
                                    if (nCountPos >= byteArrayInputs.Length - 1)
                                    {
                                        continue;
                                    }
                                    // Reads one item without moving a shared position, then
                                    // applies sign and decimal handling for this identifier.
                                    string bcdValue = SdkCommon.GetBcdStringFromBuffer_New(byteDataRegion, nCountPos, datalength, string.Empty);
                                    strOutTemp = DealSingleDataStyle(bcdValue, strFormat, strDi);

                                    switch (strDi)
                                    {
                                        default:
                                            // Wildcard 1 labels the items as total, then phases A,
                                            // B and C. Items past the fourth keep no label, unit
                                            // or ";".
                                            if (wildCard == 1)
                                            {
                                                switch (ii)
                                                {
                                                    case 0:
                                                        strOutTemp = "总:" + strOutTemp + strUnit + ";";
                                                        break;
                                                    case 1:
                                                        strOutTemp = "A相:" + strOutTemp + strUnit + ";";
                                                        break;
                                                    case 2:
                                                        strOutTemp = "B相:" + strOutTemp + strUnit + ";";
                                                        break;
                                                    case 3:
                                                        strOutTemp = "C相:" + strOutTemp + strUnit + ";";
                                                        break;
                                                }
                                            }
                                            // Wildcard 2 labels the first three items phase A, B
                                            // and C, with no total.
                                            if (wildCard == 2)
                                            {
                                                switch (ii)
                                                {
                                                    case 0:
                                                        strOutTemp = "A相:" + strOutTemp + strUnit + ";";
                                                        break;
                                                    case 1:
                                                        strOutTemp = "B相:" + strOutTemp + strUnit + ";";
                                                        break;
                                                    case 2:
                                                        strOutTemp = "C相:" + strOutTemp + strUnit + ";";
                                                        break;
                                                }
                                            }
                                            // Wildcard 3 labels the first item total and the rest
                                            // by rate number, e.g. "总:12.34kWh;费率1:...;" with no
                                            // space before the unit.
                                            if (wildCard == 3)
                                            {
                                                strOutTemp = ii == 0 ? "总:" + strOutTemp + strUnit + ";" : "费率" + ii.ToString() + ":" + strOutTemp + strUnit + ";";
                                            }

                                            break;
                                    }
                                    strOut = strOut + strOutTemp;
                                }
                                // The item name is put in front with a trailing space; the unit is
                                // already inside each item.
                                strOut = strItemName + ":" + strOut + " ";
                            }
                            else
                            {
                                // A single value is read from offset 4, after the 4-byte
                                // identifier, and then goes through sign and decimal handling.
                                int pos = 4;
                                strOut = SdkCommon.GetBcdStringFromBuffer(byteDataRegion, ref pos, datalength);
                                strOut = DealSingleDataStyle(strOut, strFormat, strDi);

                                strOut = strOut + " " + strUnit;
                            }
                            bResult = true;
                        }
                        else  //消除简单数据和复合数据的区别
                        {
                            // Split the same way as in the 1997 decoder, but the reads start after
                            // the 4-byte identifier, and the item name is added in front.
                            string[] arraySps = strFormat.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);// 分类
                            int formatLength1 = arraySps[0].Replace(".", string.Empty).Length / 2;//有效数据1未格式化之前的字节长度
                            int formatLength2 = arraySps[1].Replace(".", string.Empty).Length / 2;//有效数据2未格式化之前的字节长度
                            // As in the 1997 decoder, both parts are read from the decoded region,
                            // here after the 4-byte identifier.
                            nCountPos = 4;
                            string temp1 = SdkCommon.GetBcdStringFromBuffer(byteDataRegion, ref nCountPos, formatLength1, string.Empty);
                            string temp2 = SdkCommon.GetBcdStringFromBuffer(byteDataRegion, ref nCountPos, formatLength2, string.Empty);
                            temp1 = SdkCommon.GetFormatStr(arraySps[0], temp1);
                            temp2 = SdkCommon.GetFormatStr(arraySps[1], temp2);
                            strOut = temp1 + ";" + temp2;
                            strOut = strItemName + ":" + strOut + " " + strUnit;
                            bResult = true;
                        }
                    }

                    //transfer to Module  
                    TransferAnalyzeResultToStructure(itemDI, strOut, strAddress);
                }
            }
            else
            {
                // Shown only when no config entry matches. If loading the config threw,
                // Get645ObjFromXML returns an empty object instead, and its zero length skips
                // decoding with no message.
                System.Windows.Forms.MessageBox.Show("objInfo为空");
            }
            // TransferAnalyzeResultToStructure runs whenever the configured length is positive,
            // even when the identifier check fails and strOut still holds the caller's text.
            return bResult;
        }
        #endregion

        #region//DealSingleDataStyle
        /// <summary>
        /// Applies the identifier-specific sign or time handling, then the decimal point from
        /// dataFormat. An exception is logged, and the text built up to that point is returned.
        /// </summary>
        string DealSingleDataStyle(string strOut, string dataFormat, string strDi)
        {
            string strResultOut = string.Empty;

            try
            {
                switch (strDi)
                {
                    case "02020100":
                    case "02020200":
                    case "02020300":
                    case "0202FF00":
                    case "02800001":
                    case "02030000":
                    case "02030100":
                    case "02030200":
                    case "02030300":
                    case "0203FF00":
                    case "02040000":
                    case "02040100":
                    case "02040200":
                    case "02040300":
                    case "0204FF00":
                    case "0206FF00":
                    case "02060000":
                    case "02060100":
                    case "02060200":
                    case "02060300":
                        // Same sign rule as the 1997 decoder: "9876" has top digit 9, binary 1001
                        // becomes 0001, and the result is "-1876".
                        int tempValue = Convert.ToInt32(strOut.Substring(0, 1), 16);
                        string toComplementValue = Convert.ToString(tempValue, 2);
                        if (tempValue >= 8)
                        {
                            toComplementValue = "0" + toComplementValue.Substring(1);
                            strResultOut = "-" + Convert.ToInt32(toComplementValue, 2).ToString() + strOut.Substring(1);
                        }
                        else
                        {
                            strResultOut = strOut;
                        }
                        break;
                    case "03110001":
                    case "03110002":
                    case "03110003":
                    case "03110004":
                    case "03110005":
                    case "03110006":
                    case "03110008":
                    case "03110009":
                    case "0311000A":
                        string strTemp = string.Empty;
                        string strTime = string.Empty;
                        // Only a 24-digit value is split into two 12-digit halves, each passed to
                        // GetTimeStringOfThis, with the second half placed first. Any other length
                        // leaves the result empty, and the decimal step keeps it empty.
                        if (strOut.Length == 24)
                        {
                            strTemp = strOut.Substring(12, 12); //时间
                            strTime = strOut.Substring(0, 12);//需量
                            strTemp = SdkCommon.GetTimeStringOfThis(strTemp);
                            strTime = SdkCommon.GetTimeStringOfThis(strTime);
                            strResultOut = strTemp + " " + strTime;
                        }
                        break;
                    default:
                        strResultOut = strOut;
                        break;
                }

                //带小数点格式化
                if (dataFormat.Contains("."))
                {
                    int index = dataFormat.IndexOf('.');
                    if (strResultOut.StartsWith("-"))
                    {
                        // If the text is too short for this Insert, the catch returns the signed
                        // value without a decimal point.
                        strResultOut = strResultOut.Insert(index + 1, ".");   //先插入小数位1为
                        strResultOut = "-" + strResultOut.Substring(1);//截除负号
                    }
                    else if (strResultOut.Length > index)
                    {
                        // A positive value no longer than the dot index is returned without a
                        // decimal point.
                        strResultOut = strResultOut.Insert(index, ".");
                    }
                }
            }
            catch (Exception exc)
            {
                LogManage.WriteToErrorLogAsLog4Net(exc);
            }
            finally
            {
            }
            return strResultOut;
        }

        /// <summary>
        /// 规约10（仅仅对数据小数点进行格式话）
        /// </summary>
        /// <param name="strOut"></param>
        /// <param name="dataFormat"></param>
        /// <returns></returns>
        public string DealSingleDataStyle(string strOut, string dataFormat)
        {
            // Only inserts the decimal point at the dot's index in dataFormat: "12345" with the
            // dot at index 2 becomes "12.345". Negative values get the point one place later, to
            // step over the '-'.
            string strResultOut = string.Empty;

            try
            {
                strResultOut = strOut;
                bool isContainsRadix = dataFormat.Contains(".");
                if (isContainsRadix) //带小数点格式化
                {
                    //获取小数点位置
                    int index = dataFormat.IndexOf('.');
                    //判断首位是否为负数
                    bool isStartWithSub = strOut.StartsWith("-");
                    if (isStartWithSub)
                    {
                        strResultOut = strResultOut.Insert(index + 1, ".");   //先插入小数位1为
                        strResultOut = "-" + strResultOut.Substring(1);//截除负号
                    }
                    else
                    {
                        if (strOut.Length > index)  //数据量足够格式化
                        {
                            strResultOut = strResultOut.Insert(index, ".");
                        }
                    }
                }

            }
            catch (Exception exc)
            {
                LogManage.WriteToErrorLogAsLog4Net(exc);
            }
            finally
            {
            }

            return strResultOut;
        }
        #endregion

        #region//解析数据库-Config_DataItem
        public static ObjInfo645 Get645ObjFromXML(string itemDI)
        {
            // The result becomes null only when no element matches. After a load or attribute
            // failure the caller gets this object, with default values or partly filled.
            ObjInfo645 objInfo645 = new ObjInfo645();
            try
            {
                // Reloads the XML on every call, so each lookup reads the file from disk.
                ClassProtocol645_InitConfig();
                // The uppercased "sjbs" attribute is compared with itemDI as given, so itemDI must
                // already be uppercase; the first match wins. An element without that attribute
                // throws here, and the exception is logged.
                var fn = from eleFn in XFnInfoCollection
                         where eleFn.Attribute("sjbs").Value.ToUpper() == itemDI
                         select eleFn;
                var item = fn.FirstOrDefault();
                if (item != null)
                {
                    objInfo645.ItemDI = item.Attribute("sjbs").Value;
                    objInfo645.ItemFormat = item.Attribute("sjgs").Value;
                    // The length, the read/write flag and the wildcard are parsed as ints. A
                    // non-numeric value throws and is logged, which leaves only the fields set
                    // before it filled.
                    objInfo645.ItemLength = Convert.ToInt32(item.Attribute("sjcd").Value);
                    objInfo645.ItemName = item.Attribute("name").Value;
                    objInfo645.ItemUnit = item.Attribute("dataUnit").Value;
                    objInfo645.ReadOrSetFlag = Convert.ToInt32(item.Attribute("rw").Value);
                    // Only a "type" value of exactly "1" marks the item as signed.
                    objInfo645.HasSignDigit = item.Attribute("type").Value == "1";
                    objInfo645.WildCard = Convert.ToInt32(item.Attribute("wildcard").Value);
                }
                else { objInfo645 = null; }
            }
            catch (Exception exc)
            {
                LogManage.WriteToErrorLogAsLog4Net(exc);
            }
            finally
            {
            }

            return objInfo645;
        }
        #endregion

        #region //AddJudgingFunGetTag

        /// <summary>
        /// 将分析结果进行转化
        /// </summary>
        /// <param name="dataDI"></param>
        /// <param name="strOut"></param>
        private void TransferAnalyzeResultToStructure(string dataDI, string strOut, string strAddress)
        {
            // All three fields are overwritten together, so stu_645_Upline always reflects the
            // last decode that reached this method.
            stu_645_Upline.MeterAddr = strAddress;//表地址，12位字符串
            stu_645_Upline.DataDI = dataDI;       //数据项标识
            stu_645_Upline.StrValue = strOut;     //数据项值，已经是供显示的字符串
        }
        #endregion
        #endregion
    }
}
