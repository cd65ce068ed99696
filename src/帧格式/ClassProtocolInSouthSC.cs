/*
 * Builds outgoing frames and parses incoming ones for a framed protocol. A frame is a head byte, a
 * 2-byte little-endian total length, a control code, an optional 12-byte address field, an
 * application data area, a sum check and an end byte. To send, InitialWhenBuildFrame runs first,
 * then ClassSendFrameInSC's AFN, DI and per-DI structure are filled, then GetData builds the DI
 * content through BuildDIContentByAFNDI and wraps it with checksum and length.
 * CheckCsgFrameOnMultiplePacket cuts a byte stream into frames with the same recognizer that
 * ParseData uses. ParseData rebuilds ClassReceiveFrameInSC stage by stage, and ParseDIContent
 * decodes the DI content and reads and clears one-shot flags on the shared main form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MeterReading;

namespace MeterReading.帧格式
{
    /// <summary>
    /// 协议类 - 南网 - 报文
    /// </summary>
    public class ClassProtocolInSouthSC : ClassBaseObj
    {
        /// <summary>
        /// The protocol object writes all its output and state changes through the single main form
        /// instance.
        /// </summary>
        public XtraForm1 form1 = XtraForm1.GetFormMainInstance();

        public byte SEQ = 0; //序列号

        //台区信息
        public string BoardInfoTrunBCD;  //BCD
        //存放下行的报文
        public ClassBaseFrameInSouthSC ClassSendFrameInSC;
        /// <summary>
        /// Replies are matched against ClassSendFrameInSC; this second send frame is not used by
        /// the code shown.
        /// </summary>
        public ClassBaseFrameInSouthSC ClassSendFrameInSC1;
        //存放上行的报文
        public ClassBaseFrameInSouthSC ClassReceiveFrameInSC;

        #region 组帧代码
        /// <summary>
        /// 根据输入的各种参数初始化控制码，地址域，数据标识等，可以组建对应的帧结构
        /// </summary>
        /// <returns></returns>
        public bool InitialWhenBuildFrame()
        {
            try
            {
                // A fresh send frame is created on every call, so anything set on the previous
                // ClassSendFrameInSC is dropped. The required order is therefore: initialize, then
                // set AfnCode, DiStr and the per-DI structure, then call GetData. Reusing a frame
                // built earlier without calling this again keeps its old DI content.
                ClassSendFrameInSC = new ClassBaseFrameInSouthSC();
                InitialCtrlCode();
                // GetData serializes this area without a null check. Without this step the
                // serialization would throw inside GetData's try, and GetData would return only
                // the head and control code bytes.
                ClassSendFrameInSC.ClassAppDataArea = new ClassAppDataArea();
                return true;
            }
            catch (System.Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex);
                form1.DoDisplayToRichBox("南网协议初始化下行单元异常: " + ex.Message);
                // False is returned only when creating the frame or its control code threw. The
                // exception has already been logged and shown, so callers only need to stop
                // building.
                return false;
            }

        }

        /// <summary>
        /// 初始化控制码部分
        /// </summary>
        private void InitialCtrlCode()
        {
            // A downlink frame from the initiating station without an address field, so GetData
            // skips the address field unless EnumADD is changed afterwards.
            ClassSendFrameInSC.ClassCtrlCode = new ClassCtrlCodeInSc()
            {
                EnumDIR = EnumDIR.Downline,//设置下行属性
                EnumPRM = EnumPRM.FromBootStation,//设置为启动站报文
                EnumADD = EnumADD.No//设置为不带地址域
            };
        }


        /// <summary>
        /// 报文组帧
        /// </summary>
        /// <returns></returns>
        public override List<byte> GetData()
        {
            // Bytes are appended in wire order except the length field. Its value depends on the
            // final size, so it is inserted at the front after everything else is in place.
            List<byte> listByte = new List<byte>();//用于存放最终生产的报文
            try
            {

                // Without a send frame the method returns an empty list and does not throw, so an
                // empty result means InitialWhenBuildFrame was never called.
                if (ClassSendFrameInSC != null)
                {
                    listByte.Add(ClassBaseFrameInSouthSC.PacketHead);//添加帧头68

                    // InitialCtrlCode fixed the direction, origin and address flags. Whatever the
                    // control code object emits for them is copied here unchanged.
                    listByte.AddRange(ClassSendFrameInSC.ClassCtrlCode.GetData());//添加控制码

                    //添加地址域 当EnumADD是带地址域时
                    if (ClassSendFrameInSC.ClassCtrlCode.EnumADD == EnumADD.Yes)
                    {
                        // ClassAddrField is only read when the address flag is Yes, so frames
                        // without an address may leave it null. Setting EnumADD to Yes without
                        // assigning ClassAddrField throws here, and the catch below returns the
                        // partial list.
                        listByte.AddRange(ClassSendFrameInSC.ClassAddrField.GetData());//添加地址域或者地址域+帧序列域
                    }

                    // This has to run before the data area is serialized on the next line, because
                    // it writes ByteArrayDiContent into that same area. Moving it after the
                    // serialization would send the previous DI content.
                    BuildDIContentByAFNAndDI();//根据AFN、DI构建DI内容

                    listByte.AddRange(ClassSendFrameInSC.ClassAppDataArea.GetData());//添加报文域+附加域

                    //添加校验和
                    Byte byCheck = SdkCommon.SumCheck(listByte.ToArray(), 1, listByte.Count - 1);//跳过帧头，对其后的全部字节求和

                    // At this point the list holds head, control code, optional address, data area
                    // and nothing else, so the sum covers control code through data area. The
                    // length field is not in the list yet and so is not summed. This matches
                    // Single_Csg_Recognize, which skips the head and both length bytes when it
                    // checks the sum.
                    listByte.Add(byCheck);//添加校验和
                    // The end byte comes after the checksum and is not part of the sum.
                    listByte.Add(ClassBaseFrameInSouthSC.PacketEnd);//添加帧结束

                    //已经知道报文总长度了，可以添加长度字节了(加上长度域2字节)
                    ClassSendFrameInSC.Len = listByte.Count + 2;
                    // "x4" yields a 4-digit big-endian hex string, for example "000c" for 12,
                    // which becomes the bytes 00 0C. The reverse turns this into the little-endian
                    // order 0C 00 that the receiver reads.
                    byte[] arrBufLen = SdkCommon.HexStringToBuffer(ClassSendFrameInSC.Len.ToString("x4"), 16);
                    // Worked example: a control byte and a 6-byte data area give 10 listed bytes
                    // (head, control, 6 data, checksum, end). Adding 2 makes Len 12, and after the
                    // insert below the frame is exactly 12 bytes. The length therefore counts the
                    // whole frame, itself included.
                    Array.Reverse(arrBufLen);

                    // The length is inserted straight after the 0x68 head. It must be inserted
                    // last because the checksum above was computed without it.
                    listByte.InsertRange(1, arrBufLen);
                }


            }
            catch (System.Exception ex)
            {
                // The exception is logged and shown, and the partly built list is still returned.
                // A failed build can therefore produce a short frame with no checksum or length
                // rather than an empty list.
                LogManage.WriteToErrorLogAsLog4Net(ex);
                form1.DoDisplayToRichBox("南网协议组帧异常: " + ex.Message);
            }
            return listByte;
        }

        /// <summary>
        /// 根据AFN值、DI值构建DI内容变量
        /// </summary>
        private void BuildDIContentByAFNAndDI()
        {
            // This builds the DI content only for the AFN/DI pairs listed below and leaves every
            // other command without data.
            if (ClassSendFrameInSC.ClassAppDataArea == null)
                return;

            // This method has no catch of its own. A null array or missing structure in any case
            // below throws into GetData's handler, which logs it and returns the partial frame.
            byte byteAFN = ClassSendFrameInSC.ClassAppDataArea.AfnCode;
            // DiStr is matched with C# string equality, which is ordinal and case-sensitive.
            // "e8010001" therefore matches no case, and the DI content stays as it was.
            string strDI = ClassSendFrameInSC.ClassAppDataArea.DiStr;
            // This list holds only the DI content. GetData owns the separate list for the full
            // frame.
            List<byte> listByte = new List<byte>();
            // tempData is reused for every field. The helpers take it by ref, and the callbacks
            // capture the same local. Whatever array the helper leaves in tempData is the one the
            // callback reverses and appends.
            byte[] tempData = null;

            // The outer switch selects on AFN and the inner one on DI, so a DI string only takes
            // effect under the AFN it is listed with. An unlisted AFN leaves listByte empty.
            switch (byteAFN)
            {
                case 0x00:
                    switch (strDI)
                    {
                        case "E8010001":
                            {
                                // Multi-byte fields in this method are reversed before sending,
                                // making the stored high-first bytes go out low byte first. Fields
                                // appended without a reverse go out exactly as stored.
                                tempData = ClassSendFrameInSC.ClassDTByAFNDI.Struct_00_E8010001DnObj.WaitTime;
                                // The 2 is the field width in bytes. The callback reverses the
                                // stored wait time before appending it, so a stored 00 1E goes out
                                // as 1E 00.
                                SdkCommon.Basic_check_enough_space(ref tempData, 2, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), () => //报文放大处理
                                {
                                    Array.Reverse(tempData);
                                    listByte.AddRange(tempData);
                                });
                            }
                            break;
                    }
                    break;

                case 0x02:
                    switch (strDI)
                    {
                        case "E8020201":

                            {
                                // The DI content starts with a 2-byte task ID, then the mode byte,
                                // then a 2-byte timeout. Unlike E8020202 and E8030205, this task
                                // ID is appended without a reverse, so the stored array must
                                // already be in wire order.
                                tempData = ClassSendFrameInSC.ClassDTByAFNDI.Struct_02_E8020201_DnObj.TaskId;
                                SdkCommon.Basic_check_enough_space(ref tempData, 2, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), () => //报文放大处理
                                {
                                    listByte.AddRange(tempData);
                                });

                                // The three inputs of the mode word come from the nested
                                // struct_02_E8020201_Dn1, while the task ID, timeout and data come
                                // from the outer object. Both must be filled before GetData.
                                byte byteTaskResponseFlag = ClassSendFrameInSC.ClassDTByAFNDI.Struct_02_E8020201_DnObj.struct_02_E8020201_Dn1.TaskResponseFlag;
                                byte byteTaskLevel = ClassSendFrameInSC.ClassDTByAFNDI.Struct_02_E8020201_DnObj.struct_02_E8020201_Dn1.TaskLevel;
                                byte TaskTransferFlag = ClassSendFrameInSC.ClassDTByAFNDI.Struct_02_E8020201_DnObj.struct_02_E8020201_Dn1.TaskTransferFlag;
                                // Task mode word: bit 7 is the response flag, bit 6 is the
                                // transfer (data format) flag, and the low bits hold the priority.
                                // For example, response 1, format 0 and priority 2 give 0x82.
                                // Inputs are not masked, so a priority above 0x3F would spill into
                                // the flag bits.
                                byte byteTask = (byte)((byteTaskResponseFlag << 7) | (TaskTransferFlag << 6) | byteTaskLevel);
                                // The mode word is the third byte of the DI content, right after
                                // the 2-byte task ID.
                                listByte.Add(byteTask);

                                // The timeout is appended as stored, like the task ID, so a caller
                                // wanting it low byte first must store it that way.
                                tempData = ClassSendFrameInSC.ClassDTByAFNDI.Struct_02_E8020201_DnObj.TimeOut;
                                SdkCommon.Basic_check_enough_space(ref tempData, 2, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), () => //报文放大处理
                                {
                                    listByte.AddRange(tempData);
                                });

                                // Format 0 sends a length byte followed by the raw data. Format 1
                                // sends a length followed by a business-code TLV, and that length
                                // is only known after the body is written. Any other flag value
                                // adds no data after the timeout.
                                switch (TaskTransferFlag)
                                {
                                    // Format 0 overwrites DataLength with the actual data length,
                                    // so any value set by the caller is ignored. For example, 3
                                    // data bytes give 03 followed by those 3 bytes after the
                                    // timeout.
                                    case 0:
                                        {
                                            // DataLength is truncated to a byte, so data longer
                                            // than 255 bytes would be announced with a wrong
                                            // length.
                                            ClassSendFrameInSC.ClassDTByAFNDI.Struct_02_E8020201_DnObj.DataLength = (byte)ClassSendFrameInSC.ClassDTByAFNDI.Struct_02_E8020201_DnObj.Data.Length;
                                            tempData = ClassSendFrameInSC.ClassDTByAFNDI.Struct_02_E8020201_DnObj.Data;
                                            SdkCommon.Basic_form_empty(ref tempData, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), () => //报文放大处理
                                            {
                                                // The length byte and the data are both appended
                                                // inside the same callback, so they appear together
                                                // or not at all.
                                                listByte.Add(ClassSendFrameInSC.ClassDTByAFNDI.Struct_02_E8020201_DnObj.DataLength);
                                                listByte.AddRange(tempData);
                                            });

                                            break;
                                        }

                                    // Worked example: business code 0x01 with 4 data bytes gives
                                    // packetLen 1 + 4 = 5. The bytes after the timeout become 05,
                                    // 01 and the 4 data bytes, because the length is inserted in
                                    // front of the business code at the end.
                                    case 1:
                                        {
                                            //数据格式2 TLV
                                            int IndexIn_listByte = listByte.Count;//保存之前的位置,以便写一个总的长度

                                            //数据格式2的T
                                            byte packetLen = 1;//计算一共是多长，初始化值为1
                                            byte businessCode = ClassSendFrameInSC.ClassDTByAFNDI.Struct_02_E8020201_DnObj.BusinessCode;
                                            // The business code is the first byte counted in
                                            // packetLen, which is why packetLen starts at 1 rather
                                            // than 0.
                                            listByte.Add(businessCode);

                                            switch (businessCode)
                                            {
                                                // Business code 0x01 sends the raw Data array after
                                                // the code byte. Its length is added to packetLen
                                                // inside the callback.
                                                case 0x01:
                                                    {
                                                        tempData = ClassSendFrameInSC.ClassDTByAFNDI.Struct_02_E8020201_DnObj.Data;
                                                        SdkCommon.Basic_form_empty(ref tempData, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), () => //报文放大处理
                                                        {
                                                            listByte.AddRange(tempData);
                                                            // packetLen is a byte, so the cast and the sum wrap
                                                            // modulo 256. Content longer than 255 bytes is
                                                            // announced with the low byte of its length only.
                                                            packetLen += (byte)tempData.Length;
                                                        });

                                                        break;
                                                    }

                                                // Business code 0x02 sends a feature code and then
                                                // feature-specific fields. Worked example: feature
                                                // 0x01 gives business code, feature code and gather
                                                // interval, packetLen 3, plus the timing bytes
                                                // appended after the inner switch.
                                                case 0x02:
                                                    {
                                                        byte featureCodes = ClassSendFrameInSC.ClassDTByAFNDI.Struct_02_E8020201_DnObj.FeatureCodes;
                                                        listByte.Add(featureCodes);
                                                        // This counts the feature code byte.
                                                        packetLen++;
                                                        switch (featureCodes)
                                                        {
                                                            case 0x01:
                                                                {
                                                                    // The gather interval is a single byte, so this
                                                                    // branch adds exactly one byte to the content and to
                                                                    // packetLen.
                                                                    listByte.Add(ClassSendFrameInSC.ClassDTByAFNDI.Struct_02_E8020201_DnObj.GatherInterval.Gather);
                                                                    packetLen++;
                                                                    break;
                                                                }

                                                            // Feature 0x02 sends meter type, 5-byte start time,
                                                            // point count, interval, item count and then 4 bytes
                                                            // per data item. Worked example: DataItemNum 2 gives
                                                            // packetLen 1 + 1 + 9 + 8 = 19 before the timing
                                                            // bytes.
                                                            case 0x02:
                                                                {
                                                                    listByte.Add(ClassSendFrameInSC.ClassDTByAFNDI.Struct_02_E8020201_DnObj.Struct_ReadDataItems.MeterType);
                                                                    tempData = SdkCommon.HexStringToBuffer(ClassSendFrameInSC.ClassDTByAFNDI.Struct_02_E8020201_DnObj.Struct_ReadDataItems.StartTime, 16);
                                                                    // StartTime is a hex string whose ten digits make
                                                                    // the 5 bytes. The callback reverses them, so
                                                                    // "0102030405" goes out as 05 04 03 02 01.
                                                                    SdkCommon.Basic_check_enough_space(ref tempData, 5, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), () => //报文放大处理
                                                                    {
                                                                        Array.Reverse(tempData);
                                                                        listByte.AddRange(tempData);
                                                                    });

                                                                    listByte.Add(ClassSendFrameInSC.ClassDTByAFNDI.Struct_02_E8020201_DnObj.Struct_ReadDataItems.GatherNum);
                                                                    listByte.Add(ClassSendFrameInSC.ClassDTByAFNDI.Struct_02_E8020201_DnObj.Struct_ReadDataItems.GatherTimeInterval);
                                                                    // DataItemNum is sent as given and also bounds the
                                                                    // identifier loop below, so the count byte and the
                                                                    // number of identifiers sent always agree.
                                                                    listByte.Add(ClassSendFrameInSC.ClassDTByAFNDI.Struct_02_E8020201_DnObj.Struct_ReadDataItems.DataItemNum);
                                                                    // The 9 bytes are the meter type (1), the start time
                                                                    // (5), the point count, the interval and the data
                                                                    // item count (1 each).
                                                                    packetLen += 9;

                                                                    // DataItemNum, not the length of DataIdentity,
                                                                    // drives the loop, so DataIdentity must hold at
                                                                    // least that many entries.
                                                                    for (int i = 0; i < ClassSendFrameInSC.ClassDTByAFNDI.Struct_02_E8020201_DnObj.Struct_ReadDataItems.DataItemNum; i++)
                                                                    {
                                                                        // BitConverter uses the machine's byte order, which
                                                                        // is little-endian on the supported Windows
                                                                        // platforms, so the identifier goes out low byte
                                                                        // first without a reverse.
                                                                        tempData = BitConverter.GetBytes(ClassSendFrameInSC.ClassDTByAFNDI.Struct_02_E8020201_DnObj.Struct_ReadDataItems.DataIdentity[i]);

                                                                        // Each identifier takes 4 bytes here, the width of
                                                                        // the value BitConverter produced for it.
                                                                        SdkCommon.Basic_check_enough_space(ref tempData, 4, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), () => //报文放大处理
                                                                        {
                                                                            listByte.AddRange(tempData);
                                                                            packetLen += (byte)tempData.Length;
                                                                        });


                                                                    }
                                                                    break;
                                                                }
                                                        }
                                                        // The precise-timing bytes are appended after the
                                                        // feature-specific content for business code 0x02.
                                                        // Basic_form_empty wraps this append as it does the
                                                        // data appends above.
                                                        tempData = ClassSendFrameInSC.ClassDTByAFNDI.Struct_02_E8020201_DnObj.PreciseTiming.TimingData;
                                                        // This append runs for every feature code under
                                                        // business code 0x02, including codes with no inner
                                                        // case. Those send only the business code, the
                                                        // feature code and these timing bytes.
                                                        SdkCommon.Basic_form_empty(ref tempData, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), () =>  //报文放大处理
                                                        {
                                                            listByte.AddRange(tempData);
                                                            packetLen += (byte)tempData.Length;
                                                        });

                                                        break;
                                                    }

                                                // Any business code other than 0x01 and 0x02 falls
                                                // back to sending the raw Data array, exactly like
                                                // 0x01.
                                                default:
                                                    {
                                                        tempData = ClassSendFrameInSC.ClassDTByAFNDI.Struct_02_E8020201_DnObj.Data;
                                                        SdkCommon.Basic_form_empty(ref tempData, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), () => //报文放大处理
                                                        {
                                                            listByte.AddRange(tempData);
                                                            packetLen += (byte)tempData.Length;
                                                        });

                                                        break;
                                                    }
                                            }
                                            // Inserting at the saved index places the length byte
                                            // in front of the business code, not at the end of the
                                            // list.
                                            listByte.Insert(IndexIn_listByte, packetLen);　//数据格式2的T前添加长度    
                                            break;
                                        }
                                }
                                break;
                            }

                        case "E8020202":
                            {
                                // E8020202 sends only the 2-byte task ID, reversed here, unlike
                                // the unreversed task ID in E8020201.
                                tempData = ClassSendFrameInSC.ClassDTByAFNDI.Struct_02_E8020202_DnObj.TaskId;
                                SdkCommon.Basic_check_enough_space(ref tempData, 2, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), () => //报文放大处理
                                {
                                    Array.Reverse(tempData);
                                    listByte.AddRange(tempData);
                                });

                                break;
                            }

                        case "E8030204":
                            {
                                // E8030204 is listed under AFN 0x02, so it only takes effect when
                                // AfnCode is 0x02. The same DI string under AFN 0x03 adds nothing.
                                tempData = ClassSendFrameInSC.ClassDTByAFNDI.Struct_02_E8030204_DnObj.StartIndex;
                                SdkCommon.Basic_check_enough_space(ref tempData, 2, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), () => //报文放大处理
                                {
                                    Array.Reverse(tempData);
                                    listByte.AddRange(tempData);
                                });

                                // A one-byte count follows the 2-byte starting index. The same
                                // index-then-count layout is used by the paged queries below.
                                listByte.Add(ClassSendFrameInSC.ClassDTByAFNDI.Struct_02_E8030204_DnObj.SearchNum);
                                break;
                            }

                        case "E8030205":
                            {
                                // Like E8020202, this sends only the reversed 2-byte task ID. A
                                // stored 00 05 goes out as 05 00.
                                tempData = ClassSendFrameInSC.ClassDTByAFNDI.Struct_02_E8030205_DnObj.TaskId;
                                SdkCommon.Basic_check_enough_space(ref tempData, 2, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), () => //报文放大处理
                                {
                                    Array.Reverse(tempData);
                                    listByte.AddRange(tempData);
                                });

                                break;
                            }
                    }

                    break;

                case 0x03:
                    switch (strDI)
                    {
                        case "E8030304":
                            {
                                // The content is the 6-byte address reversed, then one data length
                                // byte, 7 bytes in all. A stored 00 00 00 00 00 01 goes out as 01
                                // 00 00 00 00 00.
                                tempData = ClassSendFrameInSC.ClassDTByAFNDI.Struct_03_E8030304_DnObj.CommAddress;
                                SdkCommon.Basic_check_enough_space(ref tempData, 6, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), () => //报文放大处理
                                {
                                    Array.Reverse(tempData);
                                    listByte.AddRange(tempData);
                                });

                                // The data length byte is copied as stored. Nothing else is
                                // appended for this DI.
                                listByte.Add(ClassSendFrameInSC.ClassDTByAFNDI.Struct_03_E8030304_DnObj.DataLength);
                                break;
                            }
                        case "E8030306":
                            {
                                // Paged node query: a 2-byte start index reversed plus a 1-byte
                                // count, 3 bytes in all. For example, index 00 01 and count 10 go
                                // out as 01 00 0A. E8030365, E803030D, E803030E, E803030F,
                                // E8030311 and E8030312 below build the same 3-byte layout from
                                // their own objects.
                                tempData = ClassSendFrameInSC.ClassDTByAFNDI.Struct_03_E8030306_DnObj.StartIndex;
                                SdkCommon.Basic_check_enough_space(ref tempData, 2, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), () => //报文放大处理
                                {
                                    Array.Reverse(tempData);
                                    listByte.AddRange(tempData);
                                });
                                listByte.Add(ClassSendFrameInSC.ClassDTByAFNDI.Struct_03_E8030306_DnObj.NodeCount);
                                break;
                            }
                        case "E8030308":
                            {
                                // Only the 6-byte node address is sent, reversed, so the DI
                                // content is exactly 6 bytes.
                                tempData = ClassSendFrameInSC.ClassDTByAFNDI.Struct_03_E8030308_DnObj.NodeAddress;
                                SdkCommon.Basic_check_enough_space(ref tempData, 6, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), () => //报文放大处理
                                {
                                    Array.Reverse(tempData);
                                    listByte.AddRange(tempData);
                                });
                                break;
                            }
                        case "E8030365":
                            {
                                tempData = ClassSendFrameInSC.ClassDTByAFNDI.Struct_03_E8030365_DnObj.StartIndex;
                                SdkCommon.Basic_check_enough_space(ref tempData, 2, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), () => //报文放大处理
                                {
                                    Array.Reverse(tempData);
                                    listByte.AddRange(tempData);
                                });
                                listByte.Add(ClassSendFrameInSC.ClassDTByAFNDI.Struct_03_E8030365_DnObj.NodeCount);
                                break;
                            }
                        case "E8030313":
                            {
                                // The content is the reversed 6-byte node address, the ElementNum
                                // byte, then one byte per info element. With two elements it is 6
                                // + 1 + 2 = 9 bytes.
                                tempData = ClassSendFrameInSC.ClassDTByAFNDI.Struct_03_E8030313_DnObj.NodeAddress;
                                SdkCommon.Basic_check_enough_space(ref tempData, 6, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), () => //报文放大处理
                                {
                                    Array.Reverse(tempData);//反填
                                    listByte.AddRange(tempData);
                                });

                                // ElementNum is written as stored and is never compared with the
                                // list below.
                                listByte.Add(ClassSendFrameInSC.ClassDTByAFNDI.Struct_03_E8030313_DnObj.ElementNum);
                                // InfoElement.Count, not ElementNum, decides how many bytes
                                // follow, so the two must agree for the receiver.
                                for (int i = 0; i < ClassSendFrameInSC.ClassDTByAFNDI.Struct_03_E8030313_DnObj.InfoElement.Count; i++)
                                {
                                    listByte.Add(ClassSendFrameInSC.ClassDTByAFNDI.Struct_03_E8030313_DnObj.InfoElement[i]);
                                }
                                break;
                            }
                        case "E803030D":
                            {
                                tempData = ClassSendFrameInSC.ClassDTByAFNDI.Struct_03_E803030D_DnObj.StartIndex;
                                SdkCommon.Basic_check_enough_space(ref tempData, 2, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), () => //报文放大处理
                                {
                                    Array.Reverse(tempData);
                                    listByte.AddRange(tempData);
                                });
                                listByte.Add(ClassSendFrameInSC.ClassDTByAFNDI.Struct_03_E803030D_DnObj.NodeCount);
                                break;
                            }
                        case "E803030E":
                            {
                                tempData = ClassSendFrameInSC.ClassDTByAFNDI.Struct_03_E803030E_DnObj.StartIndex;
                                SdkCommon.Basic_check_enough_space(ref tempData, 2, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), () => //报文放大处理
                                {
                                    Array.Reverse(tempData);
                                    listByte.AddRange(tempData);
                                });
                                listByte.Add(ClassSendFrameInSC.ClassDTByAFNDI.Struct_03_E803030E_DnObj.NodeCount);
                                break;
                            }
                        case "E803030F":
                            {
                                tempData = ClassSendFrameInSC.ClassDTByAFNDI.Struct_03_E803030F_DnObj.StartIndex;
                                SdkCommon.Basic_check_enough_space(ref tempData, 2, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), () => //报文放大处理
                                {
                                    Array.Reverse(tempData);
                                    listByte.AddRange(tempData);//反填
                                });
                                listByte.Add(ClassSendFrameInSC.ClassDTByAFNDI.Struct_03_E803030F_DnObj.NodeCount);
                                break;
                            }
                        case "E8030311":
                            {
                                tempData = ClassSendFrameInSC.ClassDTByAFNDI.Struct_03_E8030311_DnObj.StartIndex;
                                SdkCommon.Basic_check_enough_space(ref tempData, 2, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), () => //报文放大处理
                                {
                                    Array.Reverse(tempData);//反填
                                    listByte.AddRange(tempData);
                                });
                                listByte.Add(ClassSendFrameInSC.ClassDTByAFNDI.Struct_03_E8030311_DnObj.NodeCount);
                                break;
                            }
                        case "E8030312":
                            {
                                tempData = ClassSendFrameInSC.ClassDTByAFNDI.Struct_03_E8030312_DnObj.StartIndex;
                                SdkCommon.Basic_check_enough_space(ref tempData, 2, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), () => //报文放大处理
                                {
                                    Array.Reverse(tempData);
                                    listByte.AddRange(tempData);//反填
                                });
                                listByte.Add(ClassSendFrameInSC.ClassDTByAFNDI.Struct_03_E8030312_DnObj.NodeCount);
                                break;
                            }
                    }
                    break;

                case 0x04:
                    switch (strDI)
                    {
                        case "E8020401":
                            {
                                // The CCO address is the whole content: 6 bytes, reversed before
                                // sending.
                                tempData = ClassSendFrameInSC.ClassDTByAFNDI.Struct_04_E8020401_DnObj.CCO;
                                SdkCommon.Basic_check_enough_space(ref tempData, 6, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), () => //报文放大处理
                                {
                                    Array.Reverse(tempData);
                                    listByte.AddRange(tempData);
                                });
                                break;
                            }
                        case "E8020402":
                            {
                                // The count byte is written as given. The number of addresses
                                // actually sent comes from the array length.
                                listByte.Add(ClassSendFrameInSC.ClassDTByAFNDI.Struct_04_E8020402_DnObj.NodeCount);
                                // A null NodeList throws at the loop below, and GetData's handler
                                // catches it. An empty array sends only the count byte.
                                string[] nodeList = ClassSendFrameInSC.ClassDTByAFNDI.Struct_04_E8020402_DnObj.NodeList;
                                for (int i = 0; i < nodeList.Length; i++)
                                {
                                    // Each address is a 12-digit hex string turned into 6 bytes
                                    // and sent low byte first.
                                    tempData = SdkCommon.HexStringToBuffer(nodeList[i], 16);
                                    // Worked example: "000000000001" becomes 00 00 00 00 00 01 and
                                    // goes out as 01 00 00 00 00 00. Each address adds 6 bytes
                                    // after the count, so 3 addresses give 1 + 18 bytes.
                                    SdkCommon.Basic_check_enough_space(ref tempData, 6, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), () => //报文放大处理
                                    {
                                        //对数组反填
                                        Array.Reverse(tempData);
                                        listByte.AddRange(tempData);
                                    });
                                }
                                break;
                            }
                        case "E8020403":
                            {
                                // Same layout as E8020402: the count byte as given, then each hex
                                // address from NodeArray as 6 reversed bytes.
                                listByte.Add(ClassSendFrameInSC.ClassDTByAFNDI.Struct_04_E8020403_DnObj.NodeCount);

                                for (int i = 0; i < ClassSendFrameInSC.ClassDTByAFNDI.Struct_04_E8020403_DnObj.NodeArray.Length; i++)
                                {
                                    tempData = SdkCommon.HexStringToBuffer(ClassSendFrameInSC.ClassDTByAFNDI.Struct_04_E8020403_DnObj.NodeArray[i], 16);
                                    SdkCommon.Basic_check_enough_space(ref tempData, 6, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), () => //报文放大处理
                                    {
                                        //反填
                                        Array.Reverse(tempData);
                                        listByte.AddRange(tempData);
                                    });
                                }
                                break;
                            }
                        case "E8020404":
                            {
                                // This DI carries a single flag byte and nothing else.
                                listByte.Add(ClassSendFrameInSC.ClassDTByAFNDI.Struct_04_E8020404_DnObj.Flag);
                                break;
                            }

                        case "E8020490":
                            {
                                // The band is a single byte copied as stored.
                                listByte.Add(ClassSendFrameInSC.ClassDTByAFNDI.Struct_04_E8020490_DnObj.Band);
                                break;
                            }
                    }
                    break;

                case 0x06:
                    switch (strDI)
                    {
                        case "E8060601":
                            {
                                // The time bytes are copied in stored order with no reversal or
                                // length check.
                                for (int i = 0; i < ClassSendFrameInSC.ClassDTByAFNDI.Struct_06_E8060601_DnObj.NowDateTime.Length; i++)
                                {
                                    listByte.Add(ClassSendFrameInSC.ClassDTByAFNDI.Struct_06_E8060601_DnObj.NowDateTime[i]);
                                }
                                break;
                            }
                        case "E8040602":
                            {
                                // The content is the data item type byte, the 4-byte identifier in
                                // machine byte order, then the raw item content with no length
                                // prefix.
                                listByte.Add(ClassSendFrameInSC.ClassDTByAFNDI.Struct_06_E8040602_DnObj.DataItemType);
                                tempData = BitConverter.GetBytes(ClassSendFrameInSC.ClassDTByAFNDI.Struct_06_E8040602_DnObj.Did);
                                SdkCommon.Basic_check_enough_space(ref tempData, 4, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), () => //报文放大处理
                                {
                                    listByte.AddRange(tempData);
                                });

                                tempData = ClassSendFrameInSC.ClassDTByAFNDI.Struct_06_E8040602_DnObj.DataItemContent;
                                // The item content has no length byte of its own, so its size is
                                // implied by the frame length.
                                SdkCommon.Basic_form_empty(ref tempData, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), () =>  //报文放大处理
                                {
                                    listByte.AddRange(tempData);
                                });
                                break;
                            }
                    }
                    break;
                case 0x07:
                    switch (strDI)
                    {
                        // The file upgrade fields are appended as given, with no reversal or
                        // padding, so the caller must supply them already in wire order and at the
                        // correct sizes.
                        case "E8020701":
                            // The fields go out in this order: property, ID, destination address,
                            // segment count, size, verify, timeout. FileProperty, FileId and
                            // FileSendTimeOut are one byte each. The array fields add whatever
                            // length they hold.
                            listByte.Add(ClassSendFrameInSC.ClassDTByAFNDI.Struct_07_E8020701_DnObj.FileProperty);
                            listByte.Add(ClassSendFrameInSC.ClassDTByAFNDI.Struct_07_E8020701_DnObj.FileId);
                            listByte.AddRange(ClassSendFrameInSC.ClassDTByAFNDI.Struct_07_E8020701_DnObj.DestinationAddress);
                            listByte.AddRange(ClassSendFrameInSC.ClassDTByAFNDI.Struct_07_E8020701_DnObj.FileSegmentNum);
                            listByte.AddRange(ClassSendFrameInSC.ClassDTByAFNDI.Struct_07_E8020701_DnObj.FileSize);
                            listByte.AddRange(ClassSendFrameInSC.ClassDTByAFNDI.Struct_07_E8020701_DnObj.FileVerify);
                            listByte.Add(ClassSendFrameInSC.ClassDTByAFNDI.Struct_07_E8020701_DnObj.FileSendTimeOut);
                            break;
                        case "E8020702":
                            // A segment is index, length, content and verify, appended in that
                            // order and as stored. FileSegmentLength is not computed from the
                            // content here.
                            listByte.AddRange(ClassSendFrameInSC.ClassDTByAFNDI.Struct_07_E8020702_DnObj.FileSegmentIndex);
                            listByte.AddRange(ClassSendFrameInSC.ClassDTByAFNDI.Struct_07_E8020702_DnObj.FileSegmentLength);
                            listByte.AddRange(ClassSendFrameInSC.ClassDTByAFNDI.Struct_07_E8020702_DnObj.FileSegmentContent);
                            listByte.AddRange(ClassSendFrameInSC.ClassDTByAFNDI.Struct_07_E8020702_DnObj.FileSegmentVerify);
                            break;
                    }
                    break;
            }

            // When nothing was added, for example an unhandled AFN/DI or a command with no data,
            // ByteArrayDiContent keeps whatever value it had before.
            if (listByte.Count > 0)
                ClassSendFrameInSC.ClassAppDataArea.ByteArrayDiContent = listByte.ToArray();

        }
        #endregion

        #region 解析报文

        /// <summary>
        /// 根据接受的报文输入char[]，进行报文辨识后，返回是否合理，点抄的话会设置本类中的各个数据字段变量： eg. 控制码，AFN, DI, DI中的数据字段等
        /// </summary>
        /// <param name="byteData">输入的报文</param>
        /// <returns></returns>
        public override bool ParseData(List<byte> byteData)
        {
            bool bParseRst = false;
            try
            {
                // A fresh receive frame is created before recognition, so the previous parse
                // result is replaced even when this input is rejected.
                ClassReceiveFrameInSC = new ClassBaseFrameInSouthSC();

                int tempPacketPos = 0;
                byte[] tempProtocol = null;
                // The position, frame copy and error text are local here and are dropped after
                // recognition. Only the true or false result is used.
                string strErrMsg = string.Empty;
                // The recognizer only checks that a valid frame starts at index 0; ParseLength
                // below additionally requires the length field to equal the whole input length, so
                // input with trailing bytes after a valid frame passes recognition but leaves
                // bParseRst false.
                bool isRecognizeNormal = Single_Csg_Recognize(byteData.ToArray(), ref tempPacketPos, ref tempProtocol, ref strErrMsg);

                // When recognition fails, nothing below runs and false is returned with an empty
                // receive frame.
                if (isRecognizeNormal)
                {
                    //prepare data
                    byte[] byteRemainData = byteData.ToArray();

                    //按照顺序解析
                    ParseLength(byteData.ToArray(), ref bParseRst, ref byteRemainData);

                    // The stages must run in this order because each one advances byteRemainData
                    // past its own bytes: head 1, length 2, control code 1, then 12 address bytes
                    // when present. Each stage returns at once when the flag it receives is false,
                    // so the first failure skips all later stages.
                    ParseControlCode(ref bParseRst, ref byteRemainData);

                    ParseAddrArea(ref bParseRst, ref byteRemainData);

                    // The remaining bytes, everything after the control code and any address
                    // field, go to the data area parser. The end byte and checksum are still
                    // included at this point.
                    ParseUserDataField(ref bParseRst, ref byteRemainData, BoardInfoTrunBCD);
                }
            }
            catch (System.Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex);
                form1.DoDisplayToRichBox("南网协议解析异常: " + ex.Message);
            }
            // True requires every stage to pass, including a DI case that sets its own result. A
            // frame whose AFN/DI has no case in ParseDIContent returns false even though it is
            // well formed.
            return bParseRst;
        }


        /// <summary>
        /// 当识别到一条报文时，返回该报文的各项信息
        /// </summary>
        /// <param name="arrayInput">输入的全部报文</param>
        /// <param name="nPos">一条完整报文的起始位置</param>
        /// <param name="arrayResultFrame">返回的一条完整报文</param>
        /// <param name="strError">识别到的错误信息</param>
        /// <returns>是否识别到一条完整的报文</returns>
        public bool Single_Csg_Recognize(byte[] arrayInput, ref int nPos, ref byte[] arrayResultFrame, ref string strError)
        {
            bool isRecognizeOk = false;
            bool bIsContinue = false;
            int nLenVal = 0;
            try
            {
                // Null or empty input returns false without writing strError, so callers cannot
                // tell it from a wrong head byte.
                if ((arrayInput == null) || (arrayInput.Length == 0))
                    return false;

                //判断帧头是否是104
                if ((arrayInput.Length < 1) || (arrayInput[0] != ClassBaseFrameInSouthSC.PacketHead))
                {
                    // A wrong first byte returns false at once. This method never scans forward
                    // for a head; CheckCsgFrameOnMultiplePacket does that.
                    return false;
                }
                else
                {
                    bIsContinue = true;
                }

                //如果基本特征满足，则判断长度是否合法，并取出长度
                if (bIsContinue)
                {
                    bIsContinue = false;
                    // Three bytes are the minimum needed to read the head and both length bytes.
                    if (arrayInput.Length < 3)
                        return false;
                    // The length field is little-endian and counts the whole frame from the 0x68
                    // head to the 0x16 tail. For example, bytes 0x0C 0x00 give 12. Values below 3
                    // cannot even hold the head and the length field.
                    nLenVal = arrayInput[1] + (arrayInput[2] << 8);
                    if (nLenVal < 0x03)
                        return false;
                    else
                        bIsContinue = true;
                }

                //如果前面的帧头，长度等判断成功，则进一步判断帧尾 0x16
                if (bIsContinue)
                {
                    bIsContinue = false;
                    // A buffer shorter than the declared length is treated as incomplete and
                    // returns false with no error text. The splitter then drops one byte and
                    // searches on.
                    if (arrayInput.Length < nLenVal)
                        return false;
                    // The tail is looked for exactly at the position the length field implies, not
                    // by scanning, so a 0x16 inside the data is never mistaken for the end.
                    if (arrayInput[nLenVal - 1] == ClassBaseFrameInSouthSC.PacketEnd)     //判断报文的帧尾是否是 0x16
                        bIsContinue = true;
                }

                //如果帧尾判断成功，则判断校验和是否合法[需要判断是第几个0x16,0x68 的位置]
                if (bIsContinue)
                {
                    bIsContinue = false;
                    // The checksum sits just before the end byte. Both positions are derived from
                    // the declared length, not from the buffer end.
                    byte byteCheckSum = arrayInput[nLenVal - 2];//取报文中算出来的校验和
                    byte byteReturnCheckSum = 0;

                    // The checksum covers everything between the length field and the checksum
                    // byte: it skips the head and the 2 length bytes and leaves off the checksum
                    // and tail. For a 12-byte frame that is indexes 3 to 9, 7 bytes in all.
                    byte[] arrayTemp = arrayInput.Skip(3).Take(nLenVal - 3 - 2).ToArray();
                    // This SumCheck overload reports its own failure through the return value, and
                    // such a failure rejects the frame with no error text.
                    if (!SdkCommon.SumCheck(arrayTemp, arrayTemp.Length, ref byteReturnCheckSum))   //获取数据内容的校验和
                        return false;

                    if (byteCheckSum == byteReturnCheckSum)   //报文中算出来的校验和进行验证
                    {
                        isRecognizeOk = true;

                        // Exactly nLenVal bytes are copied out, so anything after the end byte
                        // stays in arrayInput for the caller.
                        arrayResultFrame = new byte[nLenVal];
                        Array.Copy(arrayInput, 0, arrayResultFrame, 0, nLenVal); //返回读取的报文
                        // nPos is advanced, not reset, so a caller that passes a running offset
                        // gets the position just past this frame.
                        nPos = nPos + nLenVal; //nPos加上这一条的长度
                    }
                    else
                    {
                        // The error text is only appended to, so repeated failures on one strError
                        // accumulate in order.
                        strError = strError + "帧内 校验和 为: " + byteCheckSum.ToString("X2") + "\r\n";
                        strError = strError + "计算 校验和 为: " + byteReturnCheckSum.ToString("X2") + "\r\n";
                        // The whole input buffer, not just the candidate frame, is dumped in hex,
                        // which helps locate a mismatch in a stream.
                        strError = strError + "其报文为: " + SdkCommon.ByteArrayToString(arrayInput, 16, " ");
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex);
                form1.DoDisplayToRichBox("识别南网协议帧合法性触发异常: " + ex.Message);
            }
            finally
            {
            }
            // False is also returned after an exception. strError, nPos and arrayResultFrame keep
            // whatever values they had before the failing step.
            return isRecognizeOk;
        }


        /// <summary>
        /// 判断接收到的报文的正确性(分帧)，并返回收到的多条报文，以及这些报文的末尾的下一个字节的位置
        /// </summary>
        /// <param name="byteFrame">输入的全部报文</param>
        /// <param name="listProtocolFrame">返回的一条完整报文</param>
        /// <param name="nWholeFramePos">一轮任务中用于取下一条报文的位置</param>
        /// <param name="strError">识别到的错误信息</param>
        /// <returns>是否识别到一条完整的报文</returns>
        public int CheckCsgFrameOnMultiplePacket(ref byte[] byteFrame, ref List<byte[]> listProtocolFrame, ref int nWholeFramePos, ref string strError)
        {
            // The caller's list is always replaced with a new one, so frames from an earlier call
            // are not kept.
            listProtocolFrame = new List<byte[]>(); //放到每一个单链报文
            // 0 means at least one frame was split out, and -1 means none was, including when an
            // exception occurs.
            int result = -1;
            // The input is copied, and byteFrame is never reassigned or changed even though it is
            // passed by ref. The caller keeps the full buffer and uses nWholeFramePos to know how
            // much was consumed.
            List<byte> list_dataChar = new List<byte>();

            int indexFind = -1;  ////找到的目标(68)在整个队列中的位置
            // bFlag always holds the outcome of the most recent candidate only. It is read after
            // the loop to decide whether nWholeFramePos is updated.
            bool bFlag = false; //判断报文是否正确

            // totalSkipCount counts every byte consumed from the start of the buffer, whether it
            // was junk or part of a frame.
            int totalSkipCount = 0; //记录所有需要跳过的字节数

            try
            {
                list_dataChar.AddRange(byteFrame); //把这次收到的数据放入到list_dataChar中
                // Worked trace: junk byte AA, a valid 12-byte frame, then 68 05. Pass 1 skips AA
                // (count 1) and takes the frame (count 13). Pass 2 finds 68 at index 0, but 2
                // bytes cannot hold a length, so one byte is dropped (count 14). Pass 3 finds no
                // head and stops. The result is 0 with one frame, and nWholeFramePos keeps its old
                // value because the last attempt failed.
                while (list_dataChar.Count > 0)
                {
                    // indexFind is the first 0x68 in what is left of the buffer. When none
                    // remains, the loop ends and any remaining bytes are not counted in
                    // totalSkipCount.
                    if ((indexFind = list_dataChar.FindIndex(new Predicate<byte>(x => x == ClassBaseFrameInSouthSC.PacketHead))) == -1) //-1表示没有找到 
                    {
                        // Bytes left without a head are neither consumed nor counted.
                        break; ////当没有找到时，退出
                    }


                    // On success FindRightFrameCsg has already removed the leading junk and the
                    // frame from list_dataChar, and added both to totalSkipCount, so the loop
                    // continues with the next candidate.
                    bFlag = FindRightFrameCsg(listProtocolFrame, ref list_dataChar, indexFind, ref totalSkipCount);
                    // FindRightFrameCsg always trims and counts the bytes before the found head,
                    // even when it then rejects the frame. After that, the rejected head is at
                    // index 0 here.
                    if (bFlag == false)
                    {
                        // A 0x68 that does not start a valid frame is dropped one byte at a time,
                        // after FindRightFrameCsg has already trimmed the bytes before it.
                        // totalSkipCount grows by one so the position still matches the original
                        // buffer.
                        list_dataChar = list_dataChar.Skip(1).ToList();
                        // Dropping one byte guarantees progress: the next search starts after the
                        // rejected head, so a stream with many bad heads still ends.
                        totalSkipCount++;
                    }
                    else
                    {
                        // result is set to 0 but never reset, so a later failure in the same call
                        // does not undo it.
                        result = 0; //处理成功
                    }
                }

                // nWholeFramePos is only written when the last attempt succeeded. A buffer ending
                // in an incomplete frame keeps the caller's previous position, so those bytes can
                // be retried once more data arrives.
                if (bFlag == true)
                    nWholeFramePos = totalSkipCount;
            }
            catch (System.Exception ex)
            {
                // After an exception, result keeps its value, so a call that split some frames
                // before failing still returns 0 with those frames listed.
                LogManage.WriteToErrorLogAsLog4Net(ex);
                form1.DoDisplayToRichBox("校验多条南网协议报文的正确性✔并分帧异常: " + ex.Message);
            }
            finally
            {
            }
            // The return value only says whether any frame was found. listProtocolFrame holds the
            // frames themselves.
            return result;
        }



        /// <summary>
        /// 判断找到的目标(68)最终能否构成一条合法的报文
        /// </summary>
        /// <param name="listSplitByteData">返回的识别到的一条合法的报文</param>
        /// <param name="listByteData">原始报文，返回的是提取了这条完整的报文之后，剩下的报文</param>
        /// <param name="indexfirstTag">目标68在原始队列中实际的位置</param>
        /// <param name="skipCount">需要跳过的字节数</param>
        /// <returns>找到的目标(68)最终能否构成一条合法的报文</returns>
        private bool FindRightFrameCsg(List<byte[]> listSplitByteData, ref List<byte> listByteData, int indexfirstTag, ref int skipCount)
        {
            try
            {

                // This stays false unless the recognizer accepts the candidate that starts at the
                // found head.
                bool bFlag = false;

                // The candidate frame and the returned remainder both start at the found 0x68. The
                // bytes before it are discarded and counted in skipCount even when no frame is
                // recognized.
                byte[] byteDataTemp = listByteData.Skip(indexfirstTag).ToArray();

                // listByteData is reassigned, which is why it is passed by ref. The caller's list
                // is replaced rather than modified.
                listByteData = listByteData.Skip(indexfirstTag).ToList();
                // skipCount grows by the number of junk bytes before the head, so it keeps
                // matching positions in the original buffer.
                skipCount = skipCount + indexfirstTag;

                int nPos = 0;
                byte[] arrayResultFrame = null;
                string strError = string.Empty;
                // A local nPos starting at 0 is used, so the recognizer's position output is not
                // passed on. The frame length is taken from arrayResultFrame instead.
                if (Single_Csg_Recognize(byteDataTemp, ref nPos, ref arrayResultFrame, ref strError))
                {
                    bFlag = true;
                    // The recognizer's own copy of the frame is stored, so later changes to
                    // listByteData cannot affect it.
                    listSplitByteData.Add(arrayResultFrame);

                    // Only the recognized frame's own length is removed, so bytes of a following
                    // frame stay in listByteData for the next pass.
                    listByteData = listByteData.Skip(arrayResultFrame.Length).ToList();
                    // After a success, skipCount points just past this frame, relative to the
                    // start of the original buffer.
                    skipCount = skipCount + arrayResultFrame.Length;
                }

                return bFlag;
            }
            catch (System.Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex);
                form1.DoDisplayToRichBox("判断合法的帧(中间函数)异常: " + ex.Message);
                // On an exception, listByteData and skipCount may already have advanced past the
                // leading bytes, and the caller then drops one more byte.
                return false;
            }
        }


        /// <summary>
        /// 解析用户数据域
        /// </summary>
        /// <param name="bParseRst"></param>
        /// <param name="byteRemainData"></param>
        /// <param name="boardInfoTrunBCD"></param>
        private void ParseUserDataField(ref bool bParseRst, ref byte[] byteRemainData, String boardInfoTrunBCD = "1")
        {
            try
            {
                //准备数据
                if (!bParseRst)
                    return;

                List<byte> listAll = new List<byte>();
                // The remaining bytes are copied into a list because the data area's ParseData
                // takes a List<byte>.
                listAll.AddRange(byteRemainData);

                //调用 AppDataArea.ParseData 解析剩下的报文内容
                ClassAppDataArea objAppArea = ClassReceiveFrameInSC.ClassAppDataArea;
                // The application data area parser sets AfnCode, DiStr and ByteArrayDiContent,
                // which the DI-specific parsing below reads.
                bParseRst = objAppArea.ParseData(listAll);
                // The data area parse decides the result first. A failure there leaves bParseRst
                // false and skips the DI step.
                if (bParseRst)//若解析成功，则进行具体的数据解析
                {
                    byte byteCode = ClassReceiveFrameInSC.ClassAppDataArea.AfnCode;
                    string strDI = ClassReceiveFrameInSC.ClassAppDataArea.DiStr;

                    // ByteArrayDiContent is read after the area parse, which is what fills it.
                    byte[] byteDIContent = ClassReceiveFrameInSC.ClassAppDataArea.ByteArrayDiContent;
                    // An empty or null DI content keeps the result of the area parse, so reply
                    // frames that carry no data still count as parsed.
                    if (byteDIContent != null && byteDIContent.Length != 0)
                    {
                        //下面开始解析DI部分内容
                        bParseRst = ParseDIContent(byteCode, strDI, byteDIContent, boardInfoTrunBCD);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // An exception leaves bParseRst as it was before the failing call, so an earlier
                // true can survive an exception raised inside the DI step's callers.
                LogManage.WriteToErrorLogAsLog4Net(ex);
                form1.DoDisplayToRichBox("南网协议解析用户数据域异常: " + ex.Message);
            }
        }

        /// <summary>
        /// 解析地址域
        /// </summary>
        /// <param name="bParseRst"></param>
        /// <param name="byteRemainData"></param>
        private void ParseAddrArea(ref bool bParseRst, ref byte[] byteRemainData)
        {
            try
            {
                // Every parse stage starts with this guard, so the stages can be called one after
                // another without checking in between.
                if (!bParseRst)
                    return;

                // The result is reset before the checks, so any early return below reports a
                // failure.
                bParseRst = false;
                // An empty remainder fails even for frames without an address field, because this
                // check comes before the flag test.
                if (byteRemainData == null || byteRemainData.Length == 0)
                    return;


                // The control code parsed in the previous stage decides whether the address field
                // exists, which is why this stage must run after ParseControlCode.
                if (ClassReceiveFrameInSC.ClassCtrlCode.EnumADD == EnumADD.Yes)//判断报文中有地址域
                {
                    // The address field is read as exactly 12 bytes and is only present when the
                    // control code's address flag is set. Fewer than 12 remaining bytes leave
                    // bParseRst false.
                    byte[] arrParseAddrArea = byteRemainData.Take(12).ToArray();//取控制码之后的12字节，进行地址域格式解析
                    // Take never returns null, so the length test is the real check: fewer than 12
                    // remaining bytes leave the flag false and the remainder untouched.
                    if (arrParseAddrArea != null && arrParseAddrArea.Length == 12)
                    {

                        List<byte> listAll = new List<byte>();
                        listAll.AddRange(arrParseAddrArea);

                        // The address field parser receives exactly the 12 bytes and decides the
                        // result of this stage.
                        bParseRst = ClassReceiveFrameInSC.ClassAddrField.ParseData(listAll);//南网地址域解析报文

                        // The 12 bytes are consumed whether or not the address parse succeeded. A
                        // failed parse still ends the pipeline through the flag.
                        byteRemainData = byteRemainData.Skip(12).ToArray();
                    }
                }
                else
                    bParseRst = true;
                // A frame without an address field passes this stage unchanged.
                //不带地址域时，解析结果为OK
            }
            catch (System.Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex);
                form1.DoDisplayToRichBox("南网协议解析地址域异常: " + ex.Message);
            }
        }

        /// <summary>
        /// 解析控制码域
        /// </summary>
        /// <param name="bParseRst"></param>
        /// <param name="byteRemainData"></param>
        private void ParseControlCode(ref bool bParseRst, ref byte[] byteRemainData)
        {
            try
            {
                //入口如果bParseRst为true,则开始进行控制码解析
                if (bParseRst)
                {
                    // The flag is reset first, so a remainder too short for the control code ends
                    // the pipeline here.
                    bParseRst = false;
                    // This drops the 2 length bytes. The head was already removed by ParseLength.
                    byteRemainData = byteRemainData.Skip(2).ToArray();

                    // At least one byte beyond the control code is required, so a frame made only
                    // of a control code fails.
                    if (byteRemainData != null && byteRemainData.Length > 1)//跳过长度域之后
                    {
                        List<byte> listTemp = new List<byte>();

                        // The control code is a single byte. Its parser sets the flags that
                        // ParseAddrArea reads next.
                        listTemp.Add(byteRemainData[0]); //传进控制码域

                        // The result of this stage is whatever the control code parser returns.
                        bParseRst = ClassReceiveFrameInSC.ClassCtrlCode.ParseData(listTemp); //调用南网控制域解析

                        // Only the one control byte is consumed here. The address field or data
                        // area starts at index 0 of the new remainder.
                        byteRemainData = byteRemainData.Skip(1).ToArray(); //获取剩余的报文
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex);
                form1.DoDisplayToRichBox("南网协议解析控制域异常: " + ex.Message);
            }
        }

        /// <summary>
        /// 解析长度域
        /// </summary>
        /// <param name="byteData"></param>
        /// <param name="bParseRst"></param>
        /// <param name="byteRemainData"></param>
        private void ParseLength(byte[] byteData, ref bool bParseRst, ref byte[] byteRemainData)
        {
            try
            {
                // Offsets below assume the head is one byte and the length field two bytes,
                // matching the recognizer.
                byteRemainData = byteRemainData.Skip(1).ToArray();//跳过帧头
                // After the head, more than 2 bytes must remain, or the flag stays false and the
                // later stages do nothing.
                if (byteRemainData == null || byteRemainData.Length <= 2)
                    return;

                //解析长度
                byte[] arrLength = byteRemainData.Take(2).ToArray();
                // Take(2) of a buffer with more than 2 bytes always yields 2, so this branch is
                // always taken once the check above has passed.
                if (arrLength != null && arrLength.Length == 2)
                {
                    // The wire order is little-endian. After the reverse the bytes are high-first,
                    // which Convert2ByteToInt expects.
                    Array.Reverse(arrLength); //转换为正常的

                    // Worked example: wire bytes 0C 00 are reversed to 00 0C, and the conversion
                    // gives 12. A 12-byte input passes; the same frame followed by one extra byte
                    // gives 13 bytes and fails.
                    ClassReceiveFrameInSC.Len = Convert2ByteToInt(arrLength);

                    // The declared length must equal the whole buffer. This is the only step that
                    // sets bParseRst to true, and the later stages depend on it.
                    if (ClassReceiveFrameInSC.Len == byteData.Length)
                        bParseRst = true;
                    //解析成功

                }
            }
            catch (System.Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex);
                form1.DoDisplayToRichBox("南网协议解析长度异常: " + ex.Message);
            }
        }

        /// <summary>
        /// Expects at least 2 bytes, high byte first. For example, 00 0C gives 12.
        /// </summary>
        public Int32 Convert2ByteToInt(byte[] tempData)
        {
            // The result ranges from 0 to 65535. Bytes after the first two are ignored, and fewer
            // than two throw an index exception.
            return ((tempData[0] << 8) | tempData[1]);
        }


        /// <summary>
        /// 根据具体的数据标识解析
        /// </summary>
        /// <param name="byteAFN"></param>
        /// <param name="strDI"></param>
        /// <param name="byteDIContent"></param>
        /// <returns></returns>
        public bool ParseDIContent(byte byteAFN, string strDI, byte[] byteDIContent, string boardInfoTrunBCD = "1")
        {
            // The result starts false, so an AFN or DI without a case below returns false, and
            // ParseData reports the whole frame as not parsed.
            bool bParseRst = false; //定义本函数标记

            try
            {

                // The content is copied into tempDataRemain, and each Basic_analysis call below
                // cuts the next field from its front. Field order in each case must therefore
                // match the wire order exactly.
                byte[] tempDataRemain = byteDIContent == null ? null : byteDIContent.ToArray(); //用于保存预解析的剩余数据
                // tempData receives each field cut from the remainder. Callbacks reverse it in
                // place before converting multi-byte fields, the opposite of what the builder does
                // on send.
                byte[] tempData = null; //临时变量
                // Dispatch is by AFN and then by DI string, the same scheme as
                // BuildDIContentByAFNDI, though the DI strings handled for replies differ from
                // those sent.
                switch (byteAFN)
                {
                    case 0x00:
                        switch (strDI)
                        {

                            case "E8010001": //路由表初始化
                                {
                                    // A new reply structure is created on each reply, so fields
                                    // not present in this reply stay at their defaults rather than
                                    // keeping the previous reply's values.
                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_00_E8010001UpObj = new ClassDTByAFNDI.Struct_00_E8010001_Up();
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        // Two wait-time bytes are read and reversed into
                                        // high-first order before conversion, the reverse of how
                                        // WaitTime is sent.
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_00_E8010001UpObj.WaitTime = SdkCommon.ParseBytesToInt(tempData, true);
                                    });

                                    #region 关于本地启动抄表开始,或任务启动结束之类的工作,执行统一的函数

                                    // These three start blocks only fire when IsStart was already
                                    // set before this reply, which is normally by the initialize
                                    // branch below on the previous E8010001 reply. The initialize
                                    // reply sends the start-task command, and its own reply then
                                    // starts the reading thread.
                                    if (form1.IsStart && form1.ReadType == 1) //初始化之后，进行抄读
                                    {
                                        // Worked trace for ReadType 1: the first E8010001 reply
                                        // with IsInitialize set skips this block, sets IsStart and
                                        // sends the start-task command. If neither GatherInterval
                                        // nor StartRead is set, IsStart stays true, and the next
                                        // E8010001 reply enters this block. IsStart is cleared
                                        // before the thread starts so that a further confirmation
                                        // does not start a second reader.
                                        form1.IsStart = false;
                                        form1.DisplayOutPut("单轮抄表 开始");
                                        form1.StartTime = System.DateTime.Now;
                                        form1.IsReadMeter = true;
                                        // The thread start is kept on the form, but the thread
                                        // object is not stored, so nothing in this method can join
                                        // or stop it.
                                        form1.threadStart = new System.Threading.ThreadStart(form1.ConcurrentReadMeter);//调用并发上台表
                                        (new System.Threading.Thread(form1.threadStart)).Start();
                                    }

                                    else if (form1.IsStart && form1.ReadType == 2) //初始化之后，进行抄读
                                    {
                                        // ReadType 2 repeats the ReadType 1 steps with a different
                                        // message. Any ReadType other than 1 to 3 starts nothing,
                                        // and IsStart stays set.
                                        form1.IsStart = false;
                                        form1.DisplayOutPut("循环超读 开始");
                                        form1.StartTime = System.DateTime.Now;
                                        form1.IsReadMeter = true;
                                        form1.threadStart = new System.Threading.ThreadStart(form1.ConcurrentReadMeter);//调用并发上台表
                                        (new System.Threading.Thread(form1.threadStart)).Start();
                                    }

                                    else if (form1.IsStart && form1.ReadType == 3) //初始化之后，进行抄读
                                    {
                                        // ReadType 3 also shows the current round number from
                                        // form1.Rounds before the reader thread starts.
                                        form1.IsStart = false;
                                        form1.DisplayOutPut("多轮超读 开始");
                                        form1.StartTime = System.DateTime.Now;
                                        form1.IsReadMeter = true;
                                        form1.DisplayOutPut("第" + form1.Rounds.ToString() + "轮 开始");
                                        form1.threadStart = new System.Threading.ThreadStart(form1.ConcurrentReadMeter);//调用并发上台表
                                        (new System.Threading.Thread(form1.threadStart)).Start();
                                    }

                                    //初始化之后，启动任务抄读
                                    if (form1.IsInitialize)
                                    {
                                        // Setting IsStart here also lets the gather-interval and
                                        // curve-reread blocks below run in this same call if their
                                        // flags are set. Reordering these blocks changes which
                                        // action follows an initialize.
                                        form1.IsStart = true;
                                        form1.IsInitialize = false; //确保是初始化后的响应,防止在开启停止任务时的响应也执行此函数(下同)

                                        // The start-task command is built by a separate SDK type
                                        // and sent straight to the form, not through GetData.
                                        ProtocolSDK.PcsgStartTaskDown pcsgStartTaskDown = ProtocolSDK.PcsgStartTaskDown.Create(); //启动任务
                                        form1.SendData(pcsgStartTaskDown.Data, "启动任务");
                                    }

                                    // Each one-shot flag is cleared before its action so that a
                                    // later confirmation does not repeat it.
                                    if (form1.IsStart && form1.GatherInterval)//抄采集间隔
                                    {
                                        // GatherInterval and IsStart are both cleared before the
                                        // call, so an interval request consumes the start, and no
                                        // reading thread follows on the next reply.
                                        form1.GatherInterval = false;
                                        form1.IsStart = false;
                                        form1.SetGatherInterval();
                                    }

                                    if (form1.IsStart && form1.StartRead)//电表曲线补抄
                                    {
                                        // This block is checked after the gather-interval block.
                                        // If both flags are set, only the interval runs, because
                                        // that block has already cleared IsStart.
                                        form1.StartRead = false;
                                        form1.IsStart = false;
                                        form1.ReadDataItems();
                                    }

                                    if (form1.ClearDownloadedFileFlag)//清空已下装文件
                                    {
                                        // This flag is not gated by IsStart, so it runs on any
                                        // E8010001 reply while it is set.
                                        form1.ClearDownloadedFileFlag = false;
                                        form1.SouthUpdateType();
                                    }

                                    if (form1.StartSendFile)//开始广播升级
                                    {
                                        // As with the clear-file flag, the upgrade starts on any
                                        // E8010001 reply once StartSendFile is set, and the flag
                                        // is cleared first.
                                        form1.StartSendFile = false;
                                        form1.StartUpdate();
                                    }
                                    #endregion


                                    // This runs on any E8010001 reply while StopTask is set,
                                    // independently of IsStart.
                                    if (form1.StopTask)//当按键已停止任务,在初始化任务阶段收到rsp(5字节),则执行如下代码.
                                    {
                                        form1.StopTask = false;
                                        form1.StopTasks();
                                    }

                                    // True is returned even when the wait-time bytes were missing,
                                    // because the flag actions above do not depend on them.
                                    bParseRst = true;
                                    break;
                                }

                            case "E8010002": //否认
                                {
                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_00_E8010002_UpObj = new ClassDTByAFNDI.Struct_00_E8010002_Up();
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                    {
                                        // The raw status byte is stored before it is decoded into
                                        // text, so callers can still switch on the number.
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_00_E8010002_UpObj.ErrorStatusWord = tempData[0];
                                        string strError = string.Empty;
                                        // Codes without a case, for example 18 to 0xDF, leave the
                                        // text empty, but the numeric code is still shown.
                                        switch (tempData[0])
                                        {
                                            case 0:
                                                strError = "通信超时";
                                                break;
                                            case 1:
                                                strError = "无效数据标识内容";
                                                break;
                                            case 2:
                                                strError = "长度错误";
                                                break;
                                            case 3:
                                                strError = "校验错误";
                                                break;
                                            case 4:
                                                strError = "数据标识编码不存在";
                                                break;
                                            case 5:
                                                strError = "格式错误";
                                                break;
                                            case 6:
                                                strError = "表号重复";
                                                break;
                                            case 7:
                                                strError = "表号不存在";
                                                break;
                                            case 8:
                                                strError = "电表应用层无应答";
                                                break;
                                            case 9:
                                                strError = "主节点忙";
                                                break;
                                            case 10:
                                                strError = "主节点不支持此命令";
                                                break;
                                            case 11:
                                                strError = "从节点不应答";
                                                break;
                                            case 12:
                                                strError = "从节点不在网内";
                                                break;
                                            case 13:
                                                strError = "添加任务时剩余可分配任务数不足";
                                                break;
                                            case 14:
                                                strError = "上报任务数据时任务不存在";
                                                break;
                                            case 15:
                                                strError = "任务ID重复";
                                                break;
                                            case 16:
                                                strError = "查询任务时模块没有此任务";
                                                break;
                                            case 17:
                                                strError = "任务ID不存在";
                                                break;
                                            case 0xE0:
                                                strError = "主节点地址不存在";
                                                break;
                                            case 0xFF:
                                                strError = "其他";
                                                break;
                                        }
                                        // Worked example: status 9 gives "错误状态字：9 主节点忙". An
                                        // unlisted code such as 20 gives "错误状态字：20 " with an empty
                                        // description.
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_00_E8010002_UpObj.StrErrorStatusWord = "错误状态字：" + tempData[0].ToString() + " " + strError;
                                    });

                                    // The error text is always displayed, even if the status byte
                                    // was missing, in which case the property holds whatever the
                                    // new structure defaults to.
                                    form1.DisplayOutPut(ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_00_E8010002_UpObj.StrErrorStatusWord);
                                    bParseRst = true;
                                    break;
                                }
                        }
                        break;

                    case 0x02:
                        switch (strDI)
                        {
                            case "E8000203":
                                {
                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_02_E8000203_UpObj = new ClassDTByAFNDI.Struct_02_E8000203_Up();
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        // A 2-byte count, reversed into high-first order before
                                        // conversion, is the only field of this reply.
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_02_E8000203_UpObj.NoFinishTaskNum = SdkCommon.ParseBytesToInt(tempData, true);
                                    });

                                    this.form1.DisplayOutPut("未完成任务数:" + ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_02_E8000203_UpObj.NoFinishTaskNum.ToString());

                                    bParseRst = true;
                                    break;
                                }

                            case "E8040204":
                                {
                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_02_E8040204_UpObj = new ClassDTByAFNDI.Struct_02_E8040204_Up();
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        // The 2-byte report count is stored but used only for
                                        // display by the receiver of the structure.
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_02_E8040204_UpObj.ReportTaskNum = SdkCommon.ParseBytesToInt(tempData, true);
                                    });

                                    int taskIdCount = 0;
                                    if (tempDataRemain != null)
                                    {
                                        // Whatever follows the 2-byte count is treated as a list
                                        // of 2-byte task IDs. For example, 6 remaining bytes give
                                        // 3 IDs, and an odd trailing byte is ignored. The count
                                        // field itself is not used to size the list.
                                        taskIdCount = tempDataRemain.Length / 2;
                                        // When no bytes remain, TaskIdList is left unset and
                                        // taskIdCount stays 0, so the form receives the structure
                                        // with no list.
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_02_E8040204_UpObj.TaskIdList = new ClassDTByAFNDI.Struct_02_E8040204_Up1[taskIdCount];
                                    }

                                    for (int i = 0; i < taskIdCount; i++)
                                    {

                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                        {
                                            Array.Reverse(tempData);
                                            // Each task ID is reversed and converted separately,
                                            // so an ID sent as 05 00 is read as 5.
                                            ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_02_E8040204_UpObj.TaskIdList[i] = new ClassDTByAFNDI.Struct_02_E8040204_Up1() { TaskId = SdkCommon.ParseBytesToUshortNew(tempData, true) };
                                        });


                                    }
                                    // The decoded structure is passed to the form, which handles
                                    // the unfinished task list.
                                    form1.GetUnFinishTaskList(ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_02_E8040204_UpObj);
                                    bParseRst = true;

                                    break;
                                }

                            case "E8040205":
                                {
                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_02_E8040205_UpObj = new ClassDTByAFNDI.Struct_02_E8040205_Up();
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        // The reply layout is task ID 2, mode word 1, address
                                        // count 2, 6 bytes per address, data length 1, then the
                                        // data.
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_02_E8040205_UpObj.TaskId = SdkCommon.ParseBytesToInt(tempData, true);
                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                    {
                                        byte byteTask = tempData[0];
                                        // Worked example: mode byte 0x82 gives response flag 1 and
                                        // priority 2, and the raw byte is kept as well.
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_02_E8040205_UpObj.TaskPatternWord = new ClassDTByAFNDI.Struct_02_E8040205_Up1
                                        {
                                            TaskResponseFlag = (byte)(byteTask >> 7),
                                            TaskLevel = (byte)(byteTask & 0x0f),
                                            TaskPatternWordByte = byteTask
                                        };
                                    });

                                    int addressCount = 0;
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        addressCount = SdkCommon.ParseBytesToInt(tempData, true);
                                        // The count is stored in the structure and also kept
                                        // locally to size the address array that follows.
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_02_E8040205_UpObj.DestinationAddressNum = addressCount;
                                    });

                                    // The array is sized from the 2-byte count read just above. If
                                    // that read found too few bytes, addressCount stays 0.
                                    ClassDTByAFNDI.Struct_02_E8040205_Up2[] structObj = new ClassDTByAFNDI.Struct_02_E8040205_Up2[addressCount];
                                    for (int j = 0; j < addressCount; j++)
                                    {

                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 6, () =>
                                        {
                                            Array.Reverse(tempData);
                                            // Each destination address is reversed and turned into
                                            // a hex string, so bytes 01 00 00 00 00 00 read as
                                            // "000000000001".
                                            structObj[j] = new ClassDTByAFNDI.Struct_02_E8040205_Up2
                                            {
                                                DestinationAddress = SdkCommon.ByteArrayToString(tempData, 16, string.Empty)
                                            };
                                        });
                                    }

                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_02_E8040205_UpObj.DestinationAddressList = structObj;

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                    {
                                        // The data length is a single byte, so at most 255 data
                                        // bytes follow.
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_02_E8040205_UpObj.DataLength = tempData[0];
                                    });

                                    // The data length byte read just before decides how many bytes
                                    // are taken as the message.
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_02_E8040205_UpObj.DataLength, () =>
                                    {
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_02_E8040205_UpObj.Data = tempData.ToArray();
                                    });

                                    // All fields are shown one per line. The address loop runs
                                    // over DestinationAddressNum, the same value used to size the
                                    // list.
                                    form1.DisplayOutPut("任务ID: " + ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_02_E8040205_UpObj.TaskId.ToString());
                                    form1.DisplayOutPut("任务响应标识: " + ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_02_E8040205_UpObj.TaskPatternWord.TaskResponseFlag.ToString());
                                    form1.DisplayOutPut("任务优先级: " + ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_02_E8040205_UpObj.TaskPatternWord.TaskLevel.ToString());
                                    form1.DisplayOutPut("任务模式字: " + ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_02_E8040205_UpObj.TaskPatternWord.TaskPatternWordByte.ToString());
                                    form1.DisplayOutPut("任务目的地址个数: " + ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_02_E8040205_UpObj.DestinationAddressNum.ToString());

                                    for (int i = 0; i < ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_02_E8040205_UpObj.DestinationAddressNum; i++)
                                    {
                                        form1.DisplayOutPut("第 " + (i + 1).ToString() + ": " + ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_02_E8040205_UpObj.DestinationAddressList[i].DestinationAddress);
                                    }

                                    form1.DisplayOutPut("报文长度: " + ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_02_E8040205_UpObj.DataLength.ToString());
                                    // The data is shown as space-separated hex bytes.
                                    form1.DisplayOutPut("报文内容: " + SdkCommon.ByteArrayToString(ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_02_E8040205_UpObj.Data, 16, " "));

                                    bParseRst = true;

                                    break;
                                }

                            case "E8000206":
                                {
                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_02_E8000206_UpObj = new ClassDTByAFNDI.Struct_02_E8000206_Up();
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        // A single 2-byte count forms this reply, shown as a
                                        // decimal number.
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_02_E8000206_UpObj.AssignableTaskNum = SdkCommon.ParseBytesToUshortNew(tempData, true);
                                    });

                                    form1.DisplayOutPut("剩余可分配任务数: " + ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_02_E8000206_UpObj.AssignableTaskNum.ToString());

                                    bParseRst = true;
                                    break;
                                }
                        }
                        break;

                    case 0x03:
                        switch (strDI)
                        {
                            case "E8000301":
                                {
                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8000301_UpObj = new ClassDTByAFNDI.Struct_03_E8000301_Up();
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        // The vendor code is 2 bytes, reversed and read as ASCII,
                                        // so bytes 32 31 read as "12". The chip code below uses
                                        // the same rule.
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8000301_UpObj.VendorCodeStr = SdkCommon.GetAsciiStringByBuffer(tempData);
                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8000301_UpObj.ChipCodeStr = SdkCommon.GetAsciiStringByBuffer(tempData);
                                    });

                                    // Two NUL characters mean the code is blank, and "null" is
                                    // shown instead.
                                    if (ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8000301_UpObj.VendorCodeStr == "\0\0")
                                    {
                                        // "null" replaces an all-zero code only for display. Any
                                        // other non-printable bytes are kept as they are.
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8000301_UpObj.VendorCodeStr = "null";
                                    }

                                    if (ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8000301_UpObj.ChipCodeStr == "\0\0")
                                    {
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8000301_UpObj.ChipCodeStr = "null";
                                    }



                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 3, () =>
                                    {
                                        // The three date bytes arrive in the order day, month,
                                        // year and are shown year first in hex. For example, 21 05
                                        // 23 is shown as "23/05/21".
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8000301_UpObj.VersionDate = tempData[2].ToString("x2") + "/" + tempData[1].ToString("x2") + "/" + tempData[0].ToString("x2");
                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        // The version is 2 bytes, reversed and shown in hex, so 02
                                        // 01 reads as "0102".
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8000301_UpObj.Version = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                                    });

                                    // The reply is 9 bytes in all: vendor 2, chip 2, date 3,
                                    // version 2. The combined text goes to the form's version
                                    // display.
                                    form1.ShowVersionInfo("版本：" + ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8000301_UpObj.VersionDate + " " + ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8000301_UpObj.Version + " 厂商 " + ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8000301_UpObj.VendorCodeStr + " 芯片 " + ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8000301_UpObj.ChipCodeStr);
                                    bParseRst = true;
                                    break;
                                }

                            case "E8000302":
                                {
                                    // The structure is created and assigned, but every field of
                                    // this reply is only displayed, not stored in it.
                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8000302_UpObj = new ClassDTByAFNDI.Struct_03_E8000302_Up();
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                    {
                                        // Only the low nibble holds the communication mode. Other
                                        // values print nothing.
                                        int commMode = tempData[0] & 0x0f;
                                        // The reply is 30 bytes in all: mode 1, max frame length
                                        // 2, max file packet 2, wait time 1, master address 6, max
                                        // nodes 2, current nodes 2, max per access 2, protocol
                                        // date 3, vendor 2, chip 2, version date 3, version 2.
                                        switch (commMode)
                                        {
                                            case 1:
                                                form1.DisplayOutPut("通信方式: 窄带电力线载波通信");
                                                break;
                                            case 2:
                                                form1.DisplayOutPut("通信方式: 宽带电力线载波通信");
                                                break;
                                            case 3:
                                                form1.DisplayOutPut("通信方式: 微功率无线通信");
                                                break;
                                            case 4:
                                                form1.DisplayOutPut("通信方式: 窄带+微功率无线");
                                                break;
                                            case 5:
                                                form1.DisplayOutPut("通信方式: 宽带+微功率无线");
                                                break;
                                        }
                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        form1.DisplayOutPut("最大支持的协议报文长度: " + SdkCommon.ParseBytesToInt(tempData, true).ToString());

                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        form1.DisplayOutPut("文件传输支持的最大单包长度: " + SdkCommon.ParseBytesToInt(tempData, true).ToString());

                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                    {
                                        form1.DisplayOutPut("升级操作等待时间: " + tempData[0].ToString() + "min");

                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 6, () =>
                                    {
                                        Array.Reverse(tempData);
                                        form1.DisplayOutPut("主节点地址: " + SdkCommon.ByteArrayToString(tempData, 16, string.Empty));
                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        form1.DisplayOutPut("支持的最大从节点数量: " + SdkCommon.ParseBytesToInt(tempData, true).ToString());
                                    });


                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        form1.DisplayOutPut("当前从节点数量: " + SdkCommon.ParseBytesToInt(tempData, true).ToString());
                                    });



                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        form1.DisplayOutPut("支持单次读写从节点信息的最大数量: " + SdkCommon.ParseBytesToInt(tempData, true).ToString());
                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 3, () =>
                                    {
                                        // The date bytes are shown last first in hex, as in
                                        // E8000301. They are not reversed in place.
                                        string strDate = tempData[2].ToString("x2") + "/" + tempData[1].ToString("x2") + "/" + tempData[0].ToString("x2");
                                        form1.DisplayOutPut("通信模块接口协议发布日期: " + strDate);
                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        form1.DisplayOutPut("厂商代码: " + SdkCommon.GetAsciiStringByBuffer(tempData));
                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        form1.DisplayOutPut("芯片代码: " + SdkCommon.GetAsciiStringByBuffer(tempData));
                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 3, () =>
                                    {
                                        string strDate = tempData[2].ToString("x2") + "/" + tempData[1].ToString("x2") + "/" + tempData[0].ToString("x2");
                                        form1.DisplayOutPut("版本日期: " + strDate);
                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        form1.DisplayOutPut("版本: " + SdkCommon.ByteArrayToString(tempData, 16, string.Empty));
                                    });


                                    bParseRst = true;
                                    break;
                                }

                            case "E8000303":
                                {
                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8000303_UpObj = new ClassDTByAFNDI.Struct_03_E8000303_Up();
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 6, () =>
                                    {
                                        Array.Reverse(tempData);
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8000303_UpObj.CCO = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                                    });

                                    // The CCO address is stored on the form before the connect
                                    // check, so it is updated on every reply, not only the first.
                                    form1.CCO = ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8000303_UpObj.CCO;
                                    // Connect is a one-shot flag: the first reply after connecting
                                    // enables the tabs and clears it, and later replies only
                                    // update the address display.
                                    if (form1.Connect)
                                    {
                                        form1.xtraTabControl1.Enabled = true;
                                        form1.ShowOrHideTab(true);
                                        form1.Connect = false;
                                    }
                                    bParseRst = true;
                                    form1.ShowMAC(ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8000303_UpObj.CCO);

                                    break;
                                }

                            case "E8040304":
                                {
                                    // The reply is address 6, delay 2 and length 1, 9 bytes in
                                    // all. Each field is displayed only.
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 6, () =>
                                    {
                                        Array.Reverse(tempData);
                                        form1.DisplayOutPut("通信目的地址: " + SdkCommon.ByteArrayToString(tempData, 16, string.Empty));

                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        form1.DisplayOutPut("通信延时时长: " + SdkCommon.ParseBytesToInt(tempData, true).ToString() + "秒");

                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                    {
                                        form1.DisplayOutPut("报文长度: " + tempData[0].ToString());

                                    });


                                    bParseRst = true;
                                    break;
                                }

                            case "E8000305":
                                {
                                    int totalNodeCount = 0;
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        // If the count bytes are missing, totalNodeCount stays 0
                                        // and 0 is shown.
                                        totalNodeCount = SdkCommon.ParseBytesToInt(tempData, true);
                                    });
                                    // The maximum shown is a fixed text and is not read from the
                                    // reply.
                                    form1.ShowNodeNum("节点总数量:" + totalNodeCount.ToString() + " 支持最大节点数量:1016");

                                    bParseRst = true;
                                    break;
                                }

                            case "E8000390":
                                {
                                    string band = ""; //频段信息         
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                    {
                                        // The band is shown as a decimal number. A missing byte
                                        // leaves the empty string, which is passed to the form as
                                        // is.
                                        band = tempData[0].ToString();
                                    });
                                    form1.ShowBand(band);
                                    bParseRst = true;
                                    break;
                                }

                            case "E8040306":
                                {
                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040306_UpObj = new ClassDTByAFNDI.Struct_03_E8040306_Up();
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        // Reply header: 2-byte total node count, then a 1-byte
                                        // count of addresses in this reply.
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040306_UpObj.NodeCount = SdkCommon.ParseBytesToInt(tempData, true);
                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                    {
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040306_UpObj.ReplyNodeCount = tempData[0];
                                    });

                                    List<ClassDTByAFNDI.Struct_03_E8040306_Up1> list = new List<ClassDTByAFNDI.Struct_03_E8040306_Up1>();
                                    // The loop runs ReplyNodeCount times, and each pass reads 6
                                    // bytes. The list only grows when a callback runs, so the
                                    // array length can be below the count.
                                    for (int i = 0; i < ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040306_UpObj.ReplyNodeCount; i++)
                                    {
                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 6, () =>
                                        {
                                            ClassDTByAFNDI.Struct_03_E8040306_Up1 item = new ClassDTByAFNDI.Struct_03_E8040306_Up1();
                                            Array.Reverse(tempData);
                                            item.NodeAddress = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                                            list.Add(item);
                                        });
                                    }

                                    // The collected addresses become the array the form displays
                                    // in its grid.
                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040306_UpObj.NodeAddressArray = list.ToArray();

                                    form1.SetDataGround(ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040306_UpObj);

                                    bParseRst = true;
                                    break;
                                }

                            case "E8000307":
                                {
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                    {
                                        // Status 0 means registration has stopped and 1 means it
                                        // is running. Other values print nothing.
                                        if (tempData[0] == 0)
                                        {
                                            form1.DisplayOutPut("从节点停止主动注册");
                                            // The stop routine only runs if a registration was
                                            // started from this tool.
                                            if (form1.RegisteredSouthern == true)
                                            {
                                                form1.StopRegisteredSouthern();//注册停止响应
                                            }
                                        }
                                        else if (tempData[0] == 1)
                                        {
                                            form1.DisplayOutPut("从节点正在主动注册");
                                        }
                                    });

                                    bParseRst = true;
                                    break;
                                }

                            case "E804030E":
                                {
                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E804030E_UpObj = new ClassDTByAFNDI.Struct_03_E804030E_Up();
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E804030E_UpObj.NodeCount = SdkCommon.ParseBytesToInt(tempData, true);
                                    });

                                    // The reply count is one byte, so one page holds at most 255
                                    // nodes. Each node here takes 6 address bytes plus 1 result
                                    // byte.
                                    byte numTempCount = 0;
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                    {
                                        // The count is stored and also copied to a local, which
                                        // sizes the result array and bounds the loop.
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E804030E_UpObj.ReplyNodeCount = tempData[0];
                                        numTempCount = tempData[0];
                                    });

                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E804030E_UpObj.NodeTransformerAreaIdentifyResults = new ClassDTByAFNDI.Struct_03_E804030E_UpInfo[numTempCount];
                                    for (int i = 0; i < numTempCount; i++)
                                    {
                                        // Each entry is created before its fields are read, so an
                                        // entry stays non-null even when its bytes are missing.
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E804030E_UpObj.NodeTransformerAreaIdentifyResults[i] = new ClassDTByAFNDI.Struct_03_E804030E_UpInfo();

                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 6, () =>
                                        {
                                            Array.Reverse(tempData);
                                            ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E804030E_UpObj.NodeTransformerAreaIdentifyResults[i].NodeAddress = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                                        });

                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                        {

                                            // The result byte is stored raw. Its meaning is left
                                            // to the form handler that receives the structure.
                                            ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E804030E_UpObj.NodeTransformerAreaIdentifyResults[i].TransformerAreaIdentifyResults = tempData[0];
                                        });
                                    }
                                    form1.SearchMeterFileTransformerAreaResults(ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E804030E_UpObj);

                                    bParseRst = true;
                                    break;
                                }

                            case "E804030F":
                                {
                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E804030F_UpObj = new ClassDTByAFNDI.Struct_03_E804030F_Up();
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E804030F_UpObj.NodeCount = SdkCommon.ParseBytesToInt(tempData, true);
                                        // The 2-byte total is the count of nodes outside this area
                                        // in the whole list. The 1-byte count below is only this
                                        // page.
                                        form1.DisplayOutPut("非本台区从节点总数量: " + ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E804030F_UpObj.NodeCount.ToString());
                                    });

                                    byte numTempCount = 0;
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                    {
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E804030F_UpObj.ReplyNodeCount = tempData[0];
                                        numTempCount = tempData[0];
                                        form1.DisplayOutPut("本次应答的非本台区节点总数量: " + numTempCount.ToString());
                                    });

                                    // The array is sized by the page count. Records are read in
                                    // order, and each fills the entry created just before it.
                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E804030F_UpObj.IdentityResults = new ClassDTByAFNDI.Struct_03_E804030F_UpInfo[numTempCount];
                                    for (int i = 0; i < numTempCount; i++)
                                    {
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E804030F_UpObj.IdentityResults[i] = new ClassDTByAFNDI.Struct_03_E804030F_UpInfo();
                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 6, () =>
                                        {
                                            Array.Reverse(tempData);
                                            ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E804030F_UpObj.IdentityResults[i].NodeAddress = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                                            form1.DisplayOutPut("从节点" + (i + 1).ToString() + "地址: " + ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E804030F_UpObj.IdentityResults[i].NodeAddress);
                                        });

                                        // Each record is 14 bytes: a node address, the address of
                                        // the master node of the area it should belong to, and 2
                                        // more bytes.
                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 6, () =>
                                        {
                                            Array.Reverse(tempData);
                                            // The second address in the record is shown as the
                                            // master node of the area the node should belong to.
                                            ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E804030F_UpObj.IdentityResults[i].TransformerAreaCCO = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                                            form1.DisplayOutPut("从节点" + (i + 1).ToString() + "地址的应属台区主节点地址: " + ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E804030F_UpObj.IdentityResults[i].TransformerAreaCCO);
                                        });

                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                        {
                                            ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E804030F_UpObj.IdentityResults[i].Reserved = SdkCommon.ParseBytesToInt(tempData, true);
                                        });
                                    }
                                    form1.SearchNotLocalTransformerAreaNodeResults(ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E804030F_UpObj);
                                    bParseRst = true;
                                    break;
                                }

                            case "E8040310":
                                {
                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040310_UpObj = new ClassDTByAFNDI.Struct_03_E8040310_Up();
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                    {
                                        // Any non-zero status is shown as identification in
                                        // progress. Only 0 gets the other text.
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040310_UpObj.TransformerAreaIdentifyStatus = tempData[0];
                                        if (ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040310_UpObj.TransformerAreaIdentifyStatus == 0)
                                        {
                                            form1.DisplayOutPut("台区识别状态: 未识别或识别完成或识别停止");
                                        }
                                        else
                                        {
                                            form1.DisplayOutPut("台区识别状态: 识别中");
                                        }
                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        // The remaining time is 2 bytes, reversed into high-first
                                        // order and shown as a plain number.
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040310_UpObj.RemainingTime = SdkCommon.ParseBytesToInt(tempData, true);
                                        form1.DisplayOutPut("剩余时长: " + ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040310_UpObj.RemainingTime.ToString());
                                    });

                                    bParseRst = true;
                                    break;
                                }

                            case "E8040311":
                                {
                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040311_UpObj = new ClassDTByAFNDI.Struct_03_E8040311_Up();
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040311_UpObj.NodeCount = SdkCommon.ParseBytesToInt(tempData, true);
                                        form1.DisplayOutPut("非本台区从节点总数量: " + ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040311_UpObj.NodeCount.ToString());
                                    });


                                    byte numTempCount = 0;
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                    {
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040311_UpObj.ReplyNodeCount = tempData[0];
                                        numTempCount = tempData[0];
                                        form1.DisplayOutPut("本次应答的非本台区节点总数量: " + numTempCount.ToString());
                                    });

                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040311_UpObj.NodeIdentityResultsInfo = new ClassDTByAFNDI.Struct_03_E8040311_UpInfo[numTempCount];
                                    for (int i = 0; i < numTempCount; i++)
                                    {
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040311_UpObj.NodeIdentityResultsInfo[i] = new ClassDTByAFNDI.Struct_03_E8040311_UpInfo();
                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 6, () =>
                                        {
                                            Array.Reverse(tempData);
                                            ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040311_UpObj.NodeIdentityResultsInfo[i].NodeAddress = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                                            form1.DisplayOutPut("从节点" + (i + 1).ToString() + "地址: " + ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040311_UpObj.NodeIdentityResultsInfo[i].NodeAddress);
                                        });
                                        // Each record is 14 bytes: address 6, result 1, reserved
                                        // 1, master node address 6.
                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                        {
                                            ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040311_UpObj.NodeIdentityResultsInfo[i].TransformerAreaIdentifyResults = tempData[0];
                                            // Result codes 0 to 4 have their own text. Every other
                                            // value is shown as reserved.
                                            switch (tempData[0])
                                            {
                                                case 0:
                                                    {
                                                        form1.DisplayOutPut("台区识别结果：该节点属于本台区");
                                                        break;
                                                    }

                                                case 1:
                                                    {
                                                        form1.DisplayOutPut("台区识别结果：该节点不属于本台区");
                                                        break;
                                                    }
                                                case 2:
                                                    {
                                                        form1.DisplayOutPut("台区识别结果：该节点无法通信");
                                                        break;
                                                    }

                                                case 3:
                                                    {
                                                        form1.DisplayOutPut("台区识别结果：未知");
                                                        break;
                                                    }

                                                case 4:
                                                    {

                                                        form1.DisplayOutPut("台区识别结果：不支持台区识别功能");
                                                        break;
                                                    }

                                                default:
                                                    {
                                                        form1.DisplayOutPut("台区识别结果：保留");
                                                        break;
                                                    }

                                            }
                                        });

                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                        {
                                            // The reserved byte is stored but not shown, and it
                                            // keeps the following master address aligned.
                                            ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040311_UpObj.NodeIdentityResultsInfo[i].Reserved = tempData[0];
                                        });

                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 6, () =>
                                        {
                                            Array.Reverse(tempData);
                                            ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040311_UpObj.NodeIdentityResultsInfo[i].TransformerAreaCCO = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                                            form1.DisplayOutPut("从节点" + (i + 1).ToString() + "地址的应属台区主节点地址: " + ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040311_UpObj.NodeIdentityResultsInfo[i].TransformerAreaCCO);
                                        });
                                    }
                                    form1.SearchExcessNodeTransformerAreaResults(ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040311_UpObj);

                                    bParseRst = true;
                                    break;
                                }

                            case "E8040312":
                                {
                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040312_UpObj = new ClassDTByAFNDI.Struct_03_E8040312_Up();
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040312_UpObj.NodeCount = SdkCommon.ParseBytesToInt(tempData, true);
                                    });

                                    byte numTempCount = 0;
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                    {
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040312_UpObj.ReplyNodeCount = tempData[0];
                                        numTempCount = tempData[0];
                                    });


                                    // The array length is the page count, so at most 255 nodes fit
                                    // in one reply.
                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040312_UpObj.NodeInfo = new ClassDTByAFNDI.Struct_03_E8040312_UpInfo[numTempCount];
                                    // Each node record is 15 bytes: address 6, vendor 2, chip 2,
                                    // date 3, version 2.
                                    for (int i = 0; i < numTempCount; i++)
                                    {
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040312_UpObj.NodeInfo[i] = new ClassDTByAFNDI.Struct_03_E8040312_UpInfo();
                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 6, () =>
                                        {
                                            Array.Reverse(tempData);
                                            ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040312_UpObj.NodeInfo[i].NodeAddress = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                                        });

                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                        {
                                            Array.Reverse(tempData);
                                            // Vendor and chip codes are reversed and read as
                                            // ASCII, as in E8000301.
                                            ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040312_UpObj.NodeInfo[i].VendorsCode = SdkCommon.GetAsciiStringByBuffer(tempData);
                                        });

                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                        {
                                            Array.Reverse(tempData);
                                            ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040312_UpObj.NodeInfo[i].ChipCode = SdkCommon.GetAsciiStringByBuffer(tempData);
                                        });

                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 3, () =>
                                        {
                                            Array.Reverse(tempData);
                                            // The 3 date bytes are reversed and turned into a
                                            // plain hex string with no separators. For example, 21
                                            // 05 23 reads as "230521".
                                            ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040312_UpObj.NodeInfo[i].VersionTime = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                                        });

                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                        {
                                            Array.Reverse(tempData);
                                            ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040312_UpObj.NodeInfo[i].VersionNum = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                                        });
                                    }
                                    form1.SearchVendorsCodeAndVersionInfo(ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040312_UpObj);
                                    bParseRst = true;
                                    break;
                                }

                            case "E8040365":
                                {
                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040365_UpObj = new ClassDTByAFNDI.Struct_03_E8040365_Up();
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        // The header is 5 bytes: total count 2, start index 2,
                                        // reply count 1. Each node then takes 19 bytes, the 6-byte
                                        // address plus the 13-byte record. A reply with 2 nodes
                                        // has 5 + 38 = 43 bytes.
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040365_UpObj.NodeCount = SdkCommon.ParseBytesToInt(tempData, true);
                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040365_UpObj.StartIndex = SdkCommon.ParseBytesToInt(tempData, true);
                                    });

                                    byte numTempCount = 0;
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                    {
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040365_UpObj.ReplyNodeCount = tempData[0];
                                        numTempCount = tempData[0];
                                    });

                                    // The array is sized from the one-byte count, so one reply
                                    // holds at most 255 topology entries.
                                    ClassDTByAFNDI.Struct_03_E8040365_Up1[] stuStruct_03_E8040365_Up1 = new ClassDTByAFNDI.Struct_03_E8040365_Up1[numTempCount];
                                    for (int n = 0; n < numTempCount; n++)
                                    {
                                        stuStruct_03_E8040365_Up1[n] = new ClassDTByAFNDI.Struct_03_E8040365_Up1();
                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 6, () =>
                                        {
                                            Array.Reverse(tempData);
                                            stuStruct_03_E8040365_Up1[n].NodeAddress = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                                        });





                                        ClassDTByAFNDI.Struct_03_E8040365_Up1C1 struct_03_E8040365_Up1C1Obj = new ClassDTByAFNDI.Struct_03_E8040365_Up1C1();

                                        // The topology record after the address is 13 bytes: node
                                        // ID 2, proxy ID 2, join time 4, proxy changes 2, offline
                                        // count 2, info byte 1.
                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                        {
                                            Array.Reverse(tempData);
                                            struct_03_E8040365_Up1C1Obj.NodeIdentity = SdkCommon.ParseBytesToInt(tempData, true);
                                        });

                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                        {
                                            Array.Reverse(tempData);
                                            struct_03_E8040365_Up1C1Obj.ProxyNodeIdentity = SdkCommon.ParseBytesToInt(tempData, true);
                                        });

                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 4, () =>
                                        {
                                            Array.Reverse(tempData);
                                            // The join time is the one 4-byte field of the record.
                                            // Like the 2-byte fields, it is reversed into
                                            // high-first order before conversion.
                                            struct_03_E8040365_Up1C1Obj.NodeJoinNetTime = SdkCommon.ParseBytesToInt(tempData, true);
                                        });

                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                        {
                                            Array.Reverse(tempData);
                                            struct_03_E8040365_Up1C1Obj.ProxyChangeTimes = SdkCommon.ParseBytesToInt(tempData, true);
                                        });

                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                        {
                                            Array.Reverse(tempData);
                                            struct_03_E8040365_Up1C1Obj.OfflineTimes = SdkCommon.ParseBytesToInt(tempData, true);
                                        });


                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                        {
                                            ClassDTByAFNDI.Struct_03_E8040365_Up1C1D1 struct_03_E8040365_Up1C1D1Obj = new ClassDTByAFNDI.Struct_03_E8040365_Up1C1D1();
                                            // The low nibble is the level and the high nibble is
                                            // the role. For example, 0x21 gives level 1 and role
                                            // PCO. Roles above 4 leave the text empty.
                                            struct_03_E8040365_Up1C1D1Obj.NodeLevel = (byte)(tempData[0] & 0x0f);
                                            byte NodeRole = (byte)(tempData[0] >> 4);
                                            string _Role = string.Empty;
                                            switch (NodeRole)
                                            {
                                                case 0:
                                                    _Role = "无效";
                                                    break;

                                                case 1:
                                                    _Role = "STA";
                                                    break;

                                                case 2:
                                                    _Role = "PCO";
                                                    break;

                                                case 3:
                                                    _Role = "保留";
                                                    break;

                                                case 4:
                                                    _Role = "CCO";
                                                    break;
                                            }

                                            struct_03_E8040365_Up1C1D1Obj.NodeRole = _Role;
                                            struct_03_E8040365_Up1C1Obj.NodeInfo = struct_03_E8040365_Up1C1D1Obj;
                                        });

                                        // The topology record is attached to its node after all
                                        // its fields are read. A record whose info byte was
                                        // missing keeps a null NodeInfo.
                                        stuStruct_03_E8040365_Up1[n].TopoInfo = struct_03_E8040365_Up1C1Obj;
                                    }
                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040365_UpObj.NodeList = stuStruct_03_E8040365_Up1;
                                    form1.SearchTopoSouthern(ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040365_UpObj);
                                    bParseRst = true;
                                    break;
                                }

                            case "E8040313":
                                {
                                    // A local structure is filled first and assigned to the
                                    // receive frame only after the whole element list is read.
                                    ClassDTByAFNDI.Struct_03_E8040313_Up struct_03_E8040313_UpObj = new ClassDTByAFNDI.Struct_03_E8040313_Up();
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 6, () =>
                                    {
                                        Array.Reverse(tempData);
                                        struct_03_E8040313_UpObj.NodeAddress = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                                    });

                                    struct_03_E8040313_UpObj.AssetInfoList = new List<ClassDTByAFNDI.Struct_03_E8040313_Up1>();
                                    // valueLength is declared outside the loop and only set by
                                    // known IDs. An unlisted ID reuses the width of the previous
                                    // element, or 0 if it comes first.
                                    int valueLength = 0;
                                    // Information elements are read as ID, length and value until
                                    // the content runs out. The value size comes from the ID table
                                    // below, not from the length byte.
                                    while (tempDataRemain != null && tempDataRemain.Length != 0)
                                    {
                                        ClassDTByAFNDI.Struct_03_E8040313_Up1 struct_03_E8040313_Up1 = new ClassDTByAFNDI.Struct_03_E8040313_Up1();
                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                        {
                                            struct_03_E8040313_Up1.InfoElementId = tempData[0];
                                        });

                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                        {
                                            // The length byte is stored but not used to size the
                                            // value. A device that sends a different length moves
                                            // every following element out of alignment.
                                            struct_03_E8040313_Up1.InfoElementLength = tempData[0];
                                        });

                                        // An unlisted ID leaves NFormatType and StrFieldName at
                                        // the defaults of the new element, so only its raw bytes
                                        // are stored.
                                        switch (struct_03_E8040313_Up1.InfoElementId)
                                        {
                                            case 0:
                                                {
                                                    struct_03_E8040313_Up1.NFormatType = 1;
                                                    struct_03_E8040313_Up1.StrFieldName = "厂商代码";
                                                    valueLength = 2;
                                                    break;
                                                }

                                            case 1:
                                                {
                                                    struct_03_E8040313_Up1.NFormatType = 2;
                                                    struct_03_E8040313_Up1.StrFieldName = "软件版本信息(模块)";
                                                    valueLength = 2;
                                                    break;
                                                }

                                            case 2:
                                                {
                                                    struct_03_E8040313_Up1.NFormatType = 3;
                                                    struct_03_E8040313_Up1.StrFieldName = "Bootloader版本号";
                                                    valueLength = 1;
                                                    break;
                                                }

                                            case 5:
                                                {
                                                    struct_03_E8040313_Up1.NFormatType = 1;
                                                    struct_03_E8040313_Up1.StrFieldName = "芯片厂商代码";
                                                    valueLength = 2;
                                                    break;
                                                }

                                            case 6:
                                                {
                                                    struct_03_E8040313_Up1.NFormatType = 4;
                                                    struct_03_E8040313_Up1.StrFieldName = "固件发布日期(模块)";
                                                    valueLength = 3;
                                                    break;
                                                }

                                            case 8:
                                                {
                                                    struct_03_E8040313_Up1.NFormatType = 3;
                                                    struct_03_E8040313_Up1.StrFieldName = "模块出厂MAC地址";
                                                    valueLength = 6;
                                                    break;
                                                }

                                            case 9:
                                                {
                                                    struct_03_E8040313_Up1.NFormatType = 2;
                                                    struct_03_E8040313_Up1.StrFieldName = "硬件版本信息(模块)";
                                                    valueLength = 2;
                                                    break;
                                                }

                                            case 10:
                                                {
                                                    struct_03_E8040313_Up1.NFormatType = 4;
                                                    struct_03_E8040313_Up1.StrFieldName = "硬件发布日期(模块)";
                                                    valueLength = 3;
                                                    break;
                                                }

                                            case 11:
                                                {
                                                    struct_03_E8040313_Up1.NFormatType = 2;
                                                    struct_03_E8040313_Up1.StrFieldName = "软件版本号(芯片)";
                                                    valueLength = 2;
                                                    break;
                                                }

                                            case 12:
                                                {
                                                    struct_03_E8040313_Up1.NFormatType = 4;
                                                    struct_03_E8040313_Up1.StrFieldName = "软件发布日期(芯片)";
                                                    valueLength = 3;
                                                    break;
                                                }

                                            case 13:
                                                {
                                                    struct_03_E8040313_Up1.NFormatType = 2;
                                                    struct_03_E8040313_Up1.StrFieldName = "硬件版本号(芯片)";
                                                    valueLength = 2;
                                                    break;
                                                }

                                            case 14:
                                                {
                                                    struct_03_E8040313_Up1.NFormatType = 4;
                                                    struct_03_E8040313_Up1.StrFieldName = "硬件发布日期(芯片)";
                                                    valueLength = 3;
                                                    break;
                                                }

                                            case 15:
                                                {
                                                    struct_03_E8040313_Up1.NFormatType = 2;
                                                    struct_03_E8040313_Up1.StrFieldName = "应用程序版本号";
                                                    valueLength = 2;
                                                    break;
                                                }

                                            case 16:
                                                {
                                                    struct_03_E8040313_Up1.NFormatType = 5;
                                                    struct_03_E8040313_Up1.StrFieldName = "资产编码";
                                                    valueLength = 24;
                                                    break;
                                                }
                                        }

                                        // NFormatType chooses how the value is shown: 1 ASCII
                                        // reversed, 2 BCD of the first two bytes, 3 hex reversed,
                                        // 4 decimal reversed, 5 hex turned into ASCII. 0 keeps
                                        // only the raw bytes.
                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, valueLength, () =>
                                        {
                                            // The raw bytes are copied before any reverse below,
                                            // so InfoElementData keeps wire order while StrValue1
                                            // holds the converted text.
                                            struct_03_E8040313_Up1.InfoElementData = tempData.ToArray();
                                            if (struct_03_E8040313_Up1.NFormatType != 0)
                                            {
                                                switch (struct_03_E8040313_Up1.NFormatType)//数据格式转换
                                                {
                                                    case 1:
                                                        {
                                                            Array.Reverse(tempData);
                                                            // Worked example: value bytes 31 32 are reversed to
                                                            // 32 31 and read as ASCII "21".
                                                            struct_03_E8040313_Up1.StrValue1 = SdkCommon.GetAsciiStringByBuffer(tempData);
                                                            break;
                                                        }

                                                    case 2:
                                                        {
                                                            // Format 2 uses only the first two bytes as BCD
                                                            // text, which matches the 2-byte width of every ID
                                                            // mapped to it.
                                                            struct_03_E8040313_Up1.StrValue1 = SdkCommon.GetBcdStringFromBuffer_New(tempData, 0, 2, string.Empty);
                                                            break;
                                                        }

                                                    case 3:
                                                        {
                                                            Array.Reverse(tempData);
                                                            struct_03_E8040313_Up1.StrValue1 = SdkCommon.ByteArrayToString(tempData, 16, " ");
                                                            break;
                                                        }

                                                    case 4:
                                                        {
                                                            Array.Reverse(tempData);
                                                            struct_03_E8040313_Up1.StrValue1 = SdkCommon.ByteArrayToString(tempData, 10, " ");
                                                            break;
                                                        }

                                                    case 5:
                                                        {
                                                            Array.Reverse(tempData);
                                                            // The 24 asset bytes are reversed, written as hex
                                                            // text, and that hex is decoded back to ASCII text.
                                                            string strAsciiTemp = SdkCommon.ToHexStrFromByte(tempData.ToArray());
                                                            struct_03_E8040313_Up1.StrValue1 = SdkCommon.HexStringToASCII(strAsciiTemp);
                                                            break;
                                                        }

                                                    case 255:
                                                        {
                                                            Array.Reverse(tempData);
                                                            struct_03_E8040313_Up1.StrValue1 = tempData[0].ToString("X2");
                                                            struct_03_E8040313_Up1.StrValue2 = tempData[1].ToString("X2");
                                                            break;
                                                        }
                                                }
                                            }
                                        });

                                        struct_03_E8040313_UpObj.AssetInfoList.Add(struct_03_E8040313_Up1);
                                    }
                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040313_UpObj = struct_03_E8040313_UpObj;
                                    // The same reply serves three callers. The first flag that is
                                    // set wins, and when neither is set the paged query moves on
                                    // to the next node.
                                    if (form1.TheAssetNumberflag)
                                    {
                                        form1.TheAssetNumberflag = false;
                                        // Only the first element's text is shown. A reply with no
                                        // elements throws here, the catch logs it, and false is
                                        // returned.
                                        form1.ShowAssetNumber(struct_03_E8040313_UpObj.AssetInfoList[0].StrValue1);
                                    }
                                    else if (form1.TheAssetInfoflag)
                                    {
                                        form1.TheAssetInfoflag = false;
                                        form1.ShowAssetInfo(ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040313_UpObj);
                                    }
                                    else
                                    {
                                        // Each plain reply is handed on, then the form's start
                                        // index is advanced and the next page is queried, which
                                        // chains the queries until the form stops it.
                                        form1.GetE8030313(ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E8040313_UpObj);
                                        form1.listInfoStart++;
                                        form1.SearchE8030313();
                                    }

                                    bParseRst = true;
                                    break;
                                }

                            case "E800030B":
                                {
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        // The reply is four 2-byte timeouts, one each for
                                        // priorities 0 to 3, shown in seconds in that order.
                                        form1.DisplayOutPut("优先级 0 的任务建议超时时间: " + SdkCommon.ParseBytesToInt(tempData, true).ToString() + "秒");
                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        form1.DisplayOutPut("优先级 1 的任务建议超时时间: " + SdkCommon.ParseBytesToInt(tempData, true).ToString() + "秒");
                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        form1.DisplayOutPut("优先级 2 的任务建议超时时间: " + SdkCommon.ParseBytesToInt(tempData, true).ToString() + "秒");
                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        form1.DisplayOutPut("优先级 3 的任务建议超时时间: " + SdkCommon.ParseBytesToInt(tempData, true).ToString() + "秒");
                                    });

                                    bParseRst = true;
                                    break;
                                }

                            case "E804030D":
                                {
                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E803030D_UpObj = new ClassDTByAFNDI.Struct_03_E803030D_Up();
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        // The header is a 2-byte total and a 1-byte reply count.
                                        // Each entry is then 8 bytes.
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E803030D_UpObj.NodeCount = SdkCommon.ParseBytesToInt(tempData, true);
                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                    {
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E803030D_UpObj.ReplyNodeCount = tempData[0];
                                    });

                                    // The array is sized by the one-byte reply count. Each entry
                                    // is 6 address bytes plus 2 phase bytes.
                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E803030D_UpObj.NodePhaseInfo = new ClassDTByAFNDI.Struct_03_E803030D_Up1[ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E803030D_UpObj.ReplyNodeCount];
                                    for (int i = 0; i < ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E803030D_UpObj.NodePhaseInfo.Length; i++)
                                    {

                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E803030D_UpObj.NodePhaseInfo[i] = new ClassDTByAFNDI.Struct_03_E803030D_Up1();
                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 6, () =>
                                        {
                                            Array.Reverse(tempData);
                                            ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E803030D_UpObj.NodePhaseInfo[i].NodeAddress = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                                        });

                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E803030D_UpObj.NodePhaseInfo[i].PhaseInfo = new ClassDTByAFNDI.Struct_03_E803030D_Up2();
                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                        {
                                            // Worked example: phase byte 0x09 gives "A相;;;" from
                                            // bits 0 to 2, and (0x09 >> 3) & 3 = 1 gives
                                            // "不支持相线识别".
                                            ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E803030D_UpObj.NodePhaseInfo[i].PhaseInfo.PhaseIdentity = GetExplain_Phase_Extra(tempData[0]);
                                            // Bits 3 and 4 of the first phase byte hold the
                                            // support state. A value of 3 leaves the text empty.
                                            byte PhaseFeatures = (byte)((tempData[0] >> 3) & 3);
                                            switch (PhaseFeatures)
                                            {
                                                case 0:
                                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E803030D_UpObj.NodePhaseInfo[i].PhaseInfo.PhaseFeatures = "支持相线识别";
                                                    break;

                                                case 1:
                                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E803030D_UpObj.NodePhaseInfo[i].PhaseInfo.PhaseFeatures = "不支持相线识别";
                                                    break;

                                                case 2:
                                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E803030D_UpObj.NodePhaseInfo[i].PhaseInfo.PhaseFeatures = "相线不确定";
                                                    break;
                                            }

                                            // The second byte of the entry is the protocol type.
                                            // Values 0 to 3 have names, and any other value is
                                            // shown as reserved.
                                            switch (tempData[1])
                                            {
                                                case 0:
                                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E803030D_UpObj.NodePhaseInfo[i].PhaseInfo.ProtocolType = "未知规约";
                                                    break;
                                                case 1:
                                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E803030D_UpObj.NodePhaseInfo[i].PhaseInfo.ProtocolType = "DLT/645-1997";
                                                    break;

                                                case 2:
                                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E803030D_UpObj.NodePhaseInfo[i].PhaseInfo.ProtocolType = "DLT/645-2007";
                                                    break;

                                                case 3:
                                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E803030D_UpObj.NodePhaseInfo[i].PhaseInfo.ProtocolType = "CJ/T188";
                                                    break;
                                                default:
                                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E803030D_UpObj.NodePhaseInfo[i].PhaseInfo.ProtocolType = "保留";
                                                    break;
                                            }
                                        });
                                    }
                                    // The phase structure is handed to the form even when some
                                    // entries' bytes were missing. Such entries keep their default
                                    // fields.
                                    form1.SearchPhaseSouthern(ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_03_E803030D_UpObj);
                                    bParseRst = true;
                                    break;
                                }
                        }
                        break;

                    case 0x05:
                        switch (strDI)
                        {
                            case "E8050501": //采集数据
                                {
                                    //TaskId
                                    form1.EndTime = System.DateTime.Now;
                                    // The data length is one byte, so the embedded payload is at
                                    // most 255 bytes.
                                    byte numPacketLen = 0;
                                    ClassDTByAFNDI.Struct_05_E8050501_Up struct_05_E8050501_UpObj = new ClassDTByAFNDI.Struct_05_E8050501_Up();
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        // The outer content is task ID 2, payload length 1, then
                                        // the payload.
                                        struct_05_E8050501_UpObj.TaskId = SdkCommon.ParseBytesToInt(tempData, true);
                                    });

                                    //报文帧长度
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                    {
                                        //上行报文的长度
                                        numPacketLen = tempData[0];
                                        // The length byte is kept locally to size the payload cut
                                        // that follows.
                                        struct_05_E8050501_UpObj.DataLength = numPacketLen;
                                    });

                                    bool bContinue = false;
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, numPacketLen, () =>
                                    {
                                        struct_05_E8050501_UpObj.DataByte = tempData.ToArray();
                                        // A payload that does not start with 0x68 is taken to be
                                        // data format 3 and decoded below. A payload starting with
                                        // 0x68 is kept only as raw bytes in DataByte.
                                        if (tempData[0] != 0x68)
                                        {
                                            bContinue = true;
                                            tempDataRemain = struct_05_E8050501_UpObj.DataByte.ToArray();
                                        }
                                    });

                                    // From here on the cursor runs over the embedded payload only,
                                    // not over the rest of the outer content.
                                    tempDataRemain = struct_05_E8050501_UpObj.DataByte?.ToArray();
                                    // tempData is cleared so that a skipped field below cannot
                                    // reuse bytes from the outer content.
                                    tempData = null;
                                    if (bContinue)
                                    {
                                        // Format 3 has an 11-byte header: business and feature
                                        // code 2, meter type 1, start time 5, point count 1,
                                        // interval 1, item count 1. The data items follow.
                                        struct_05_E8050501_UpObj.LoadCurveGatherAndStorage = new ClassDTByAFNDI.Struct_05_E8050501_Up2
                                        {
                                            BusinessCodeAndFeatureCodes = new ClassDTByAFNDI.Struct_05_E8050501_Up3(),
                                            ReadDataItemInfo = new ClassDTByAFNDI.Struct_05_E8050501_Up4()
                                        };

                                        //数据格式:数据格式3
                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                        {
                                            struct_05_E8050501_UpObj.LoadCurveGatherAndStorage.BusinessCodeAndFeatureCodes.BusinessCode = tempData[0];
                                            struct_05_E8050501_UpObj.LoadCurveGatherAndStorage.BusinessCodeAndFeatureCodes.FeatureCodes = tempData[1];
                                        });

                                        //电表类型
                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                        {
                                            struct_05_E8050501_UpObj.LoadCurveGatherAndStorage.ReadDataItemInfo.MeterType = tempData[0];
                                        });

                                        //采集起始时间
                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 5, () =>
                                        {
                                            // The 5 start time bytes are turned into BCD text with
                                            // "-" between bytes, without a reverse.
                                            struct_05_E8050501_UpObj.LoadCurveGatherAndStorage.ReadDataItemInfo.StartTime = SdkCommon.GetBcdStringFromBuffer_New(tempData, 0, 5, "-");
                                        });

                                        //点数
                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                        {
                                            struct_05_E8050501_UpObj.LoadCurveGatherAndStorage.ReadDataItemInfo.GatherNum = tempData[0];
                                        });

                                        //采集间隔
                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                        {
                                            struct_05_E8050501_UpObj.LoadCurveGatherAndStorage.ReadDataItemInfo.GatherTimeInterval = tempData[0];
                                        });


                                        //数据标识个数
                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                        {
                                            struct_05_E8050501_UpObj.LoadCurveGatherAndStorage.ReadDataItemInfo.DataItemNum = tempData[0];
                                        });

                                        // Results are only built when at least one point was
                                        // collected. Otherwise DataItemResults stays null.
                                        if (struct_05_E8050501_UpObj.LoadCurveGatherAndStorage.ReadDataItemInfo.GatherNum > 0)
                                        {
                                            // The result array is sized by the item count, and
                                            // each item below gathers the values of every point
                                            // into one text.
                                            struct_05_E8050501_UpObj.LoadCurveGatherAndStorage.ReadDataItemInfo.DataItemResults = new ClassDTByAFNDI.Struct_05_E8050501_Up5[struct_05_E8050501_UpObj.LoadCurveGatherAndStorage.ReadDataItemInfo.DataItemNum];
                                            ClassLike645Deal.Stu_DataItemContent_Upline stu_DataItemContent_obj = null;
                                            string strDiSc = string.Empty; //格式化后的数据标识(DI)
                                            string strDi645 = string.Empty; //数据标识,十六进制数值
                                            // The relation table maps the 4-byte identifier to a
                                            // 645 identifier, and it gives the value width used to
                                            // cut each point.
                                            ClassLike645Deal sc = new ClassLike645Deal();
                                            int nDataLen = 0;
                                            for (int itemIndex = 0; itemIndex < struct_05_E8050501_UpObj.LoadCurveGatherAndStorage.ReadDataItemInfo.DataItemNum; itemIndex++)
                                            {
                                                struct_05_E8050501_UpObj.LoadCurveGatherAndStorage.ReadDataItemInfo.DataItemResults[itemIndex] = new ClassDTByAFNDI.Struct_05_E8050501_Up5();
                                                List<ClassLike645Deal.ThreePhaseMeterReadItemFFS> threePhaseMeterReadItem = new List<ClassLike645Deal.ThreePhaseMeterReadItemFFS>();

                                                strDi645 = string.Empty;
                                                SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 4, () =>
                                                {
                                                    Array.Reverse(tempData);
                                                    // The 4 bytes are reversed and written as 8 hex
                                                    // digits, and that text is the key into the relation
                                                    // table.
                                                    strDiSc = SdkCommon.ByteArrayToHexString(tempData, string.Empty);
                                                    // An identifier missing from the relation table
                                                    // leaves nDataLen from the previous item, and Did
                                                    // stays unset.
                                                    if (sc.dicRelation.ContainsKey(strDiSc))
                                                    {
                                                        strDi645 = sc.dicRelation[strDiSc]; //数据标识,十六进制数值

                                                        //是FF设置的三相合一数据
                                                        if (strDiSc.Contains("FF"))
                                                        {
                                                            //例如: FF13 对应三相合一总功率因数
                                                            threePhaseMeterReadItem = sc.ThreePhaseMeterReadItemFF.Where(m => m.DataItem == strDiSc).ToList();

                                                            nDataLen = 0;

                                                            //计算包含了几个645基本数据块,是FF条款中的几个组合
                                                            //把几个FF条款中的基本数据块的数据内容长度加起来.
                                                            for (int i = 0; i < threePhaseMeterReadItem[0].StrArrayDi.Length; i++)
                                                            {
                                                                nDataLen = nDataLen + sc.Get645DataItemLen(threePhaseMeterReadItem[0].StrArrayDi[i]);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // A plain item's width comes straight from the 645
                                                            // table for the mapped identifier.
                                                            nDataLen = sc.Get645DataItemLen(strDi645);
                                                        }
                                                        struct_05_E8050501_UpObj.LoadCurveGatherAndStorage.ReadDataItemInfo.DataItemResults[itemIndex].Did = uint.Parse(strDiSc, System.Globalization.NumberStyles.AllowHexSpecifier);
                                                    }
                                                });

                                                for (int i = 0; i < struct_05_E8050501_UpObj.LoadCurveGatherAndStorage.ReadDataItemInfo.GatherNum; i++)
                                                {
                                                    if (strDiSc.Contains("FF"))
                                                    {
                                                        //对于FF,则需要解析出多个数据标识,因为会有多个645基本数据块含在其中.
                                                        int len = nDataLen / threePhaseMeterReadItem[0].StrArrayDi.Length;
                                                        for (int j = 0; j < threePhaseMeterReadItem[0].StrArrayDi.Length; j++)
                                                        {
                                                            SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, len, () =>
                                                            {
                                                                //处理成一个个1大项
                                                                sc.Get645PureDataContentInSingleDataRegion(tempData.ToArray(), threePhaseMeterReadItem[0].StrArrayDi[j], out stu_DataItemContent_obj);
                                                                // Sub-values of one point are joined with ";". With
                                                                // 2 points of 3 sub-items the final text reads
                                                                // "a;b;c,d;e;f", points separated by ",".
                                                                struct_05_E8050501_UpObj.LoadCurveGatherAndStorage.ReadDataItemInfo.DataItemResults[itemIndex].Data = struct_05_E8050501_UpObj.LoadCurveGatherAndStorage.ReadDataItemInfo.DataItemResults[itemIndex].Data + stu_DataItemContent_obj.StrValue + ";";
                                                            });

                                                        }
                                                        //去掉最后的";"，再以逗号分隔各点
                                                        struct_05_E8050501_UpObj.LoadCurveGatherAndStorage.ReadDataItemInfo.DataItemResults[itemIndex].Data = struct_05_E8050501_UpObj.LoadCurveGatherAndStorage.ReadDataItemInfo.DataItemResults[itemIndex].Data.TrimEnd(new char[] { ';' }) + ",";
                                                    }
                                                    else
                                                    {
                                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, nDataLen, () =>
                                                        {
                                                            //处理成一个个1大项
                                                            sc.Get645PureDataContentInSingleDataRegion(tempData.ToArray(), strDi645, out stu_DataItemContent_obj);
                                                            // Plain items add one value per point followed by
                                                            // ",". The trailing comma is trimmed after all
                                                            // points.
                                                            struct_05_E8050501_UpObj.LoadCurveGatherAndStorage.ReadDataItemInfo.DataItemResults[itemIndex].Data = struct_05_E8050501_UpObj.LoadCurveGatherAndStorage.ReadDataItemInfo.DataItemResults[itemIndex].Data + stu_DataItemContent_obj.StrValue + ",";
                                                        });

                                                    }
                                                }
                                                struct_05_E8050501_UpObj.LoadCurveGatherAndStorage.ReadDataItemInfo.DataItemResults[itemIndex].Data = struct_05_E8050501_UpObj.LoadCurveGatherAndStorage.ReadDataItemInfo.DataItemResults[itemIndex].Data.TrimEnd(new char[] { ',' });
                                            }
                                        }
                                    }

                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_05_E8050501_UpObj = struct_05_E8050501_UpObj;
                                    // ReadDataItem selects the handler and is not cleared here, so
                                    // every later collected-data reply also goes to
                                    // ParseReadDataItem until the form resets it.
                                    if (form1.ReadDataItem)
                                    {
                                        form1.ParseReadDataItem(ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_05_E8050501_UpObj);
                                    }
                                    else
                                    {
                                        form1.ParseE8050501(ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_05_E8050501_UpObj);
                                    }
                                    bParseRst = true;
                                    break;
                                }

                            case "E8050502": //数据主动上报
                                {
                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_05_E8050502_UpObj = new ClassDTByAFNDI.Struct_05_E8050502_Up();
                                    byte dataLength = 0;
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                    {
                                        dataLength = tempData[0];
                                        // The data length byte also sizes the next cut, which
                                        // covers the whole event block.
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_05_E8050502_UpObj.DataLength = dataLength;
                                    });

                                    byte byteFlag = 0;
                                    string strMsg = string.Empty;
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, dataLength, () =>
                                    {
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_05_E8050502_UpObj.DataContent = SdkCommon.ByteArrayToHexString(tempData, string.Empty);
                                        byteFlag = tempData[0];
                                        strMsg = "上报事件类型：";
                                        // The first content byte is the event type: 0x81 is power
                                        // off and 0x82 is power on. Other values are not stored in
                                        // ParseResults.
                                        if (byteFlag == 0x81)  //0x81=0x1000_0001=停电
                                        {
                                            strMsg += "停电";
                                        }
                                        else if (byteFlag == 0x82) //0x82=0x1000_0010,上电
                                        {
                                            strMsg += "上电";
                                        }
                                        else
                                        {
                                            strMsg += "保留";
                                        }
                                        if (!strMsg.Contains("保留"))
                                        {
                                            // Only power off and power on are stored. Other types
                                            // leave ParseResults unset while DataContent still
                                            // holds the hex.
                                            ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_05_E8050502_UpObj.ParseResults = strMsg;
                                        }
                                    });

                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_05_E8050502_UpObj.ParseResultsList = new List<string>();
                                    // What follows is a sequence of 7-byte records, each a device
                                    // kind byte and a 6-byte address, read until the content is
                                    // used up.
                                    while (tempDataRemain != null && tempDataRemain.Length != 0)
                                    {
                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                        {
                                            byteFlag = tempData[0];
                                            // strMsg restarts with each record's device kind text,
                                            // so each list entry is that text followed by the
                                            // 6-byte address in hex.
                                            strMsg = GetDeviceKindMsg(byteFlag);
                                        });

                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 6, () =>
                                        {
                                            Array.Reverse(tempData);
                                            string strTemp = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                                            strMsg += strTemp;
                                            // An entry is added only when its 6 address bytes are
                                            // read. A trailing partial record adds nothing.
                                            ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_05_E8050502_UpObj.ParseResultsList.Add(strMsg);
                                        });

                                    }

                                    bParseRst = true;
                                    break;
                                }

                            case "E8050503":
                                {
                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_05_E8050503_UpObj = new ClassDTByAFNDI.Struct_05_E8050503_Up();
                                    byte reportNodeNum = 0;
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                    {
                                        reportNodeNum = tempData[0];
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_05_E8050503_UpObj.ReportNodeNum = reportNodeNum;
                                        // The count is one byte, so up to 255 addresses follow, 6
                                        // bytes each.
                                        form1.DisplayOutPut("上报从节点数量: " + reportNodeNum.ToString());
                                    });

                                    ClassDTByAFNDI.Struct_05_E8050503_Up1[] struct_05_E8050503_Up1 = new ClassDTByAFNDI.Struct_05_E8050503_Up1[reportNodeNum];
                                    for (int i = 0; i < reportNodeNum; i++)
                                    {
                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 6, () =>
                                        {
                                            Array.Reverse(tempData);
                                            // Each address is reversed and stored as hex text, and
                                            // it is also displayed with its 1-based position.
                                            struct_05_E8050503_Up1[i] = new ClassDTByAFNDI.Struct_05_E8050503_Up1() { NodeAddress = SdkCommon.ByteArrayToString(tempData, 16, string.Empty) };
                                            form1.DisplayOutPut("从节点" + (i + 1) + "地址: " + struct_05_E8050503_Up1[i].NodeAddress);
                                        });

                                    }

                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_05_E8050503_UpObj.NodeAddressList = struct_05_E8050503_Up1;
                                    bParseRst = true;

                                    break;
                                }

                            case "E8050505":
                                {
                                    form1.EndTime = System.DateTime.Now;
                                    ClassDTByAFNDI.Struct_05_E8050505_Up struct_05_E8050505_UpObj = new ClassDTByAFNDI.Struct_05_E8050505_Up();
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        struct_05_E8050505_UpObj.TaskId = SdkCommon.ParseBytesToInt(tempData, true);
                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 6, () =>
                                    {
                                        Array.Reverse(tempData);
                                        // The reply is task ID 2, node address 6 and status 1, 9
                                        // bytes in all.
                                        struct_05_E8050505_UpObj.NodeAddress = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                    {
                                        string strTaskStatus = string.Empty;
                                        switch (tempData[0])
                                        {
                                            case 0:
                                                strTaskStatus = "成功";
                                                break;

                                            case 1:
                                                strTaskStatus = "从节点无响应";
                                                break;

                                            case 2:
                                                strTaskStatus = "数据不合法";
                                                break;

                                            case 255:
                                                strTaskStatus = "其他错误";
                                                break;
                                        }

                                        // Worked example: status 1 gives "从节点无响应（1）". An unlisted
                                        // code such as 3 gives "（3）" with no text.
                                        struct_05_E8050505_UpObj.StrTaskStatus = strTaskStatus + "（" + tempData[0].ToString() + "）";
                                    });

                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_05_E8050505_UpObj = struct_05_E8050505_UpObj;
                                    bParseRst = true;
                                    break;
                                }

                            case "E8050580":
                                {
                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_05_E8050580_UpObj = new ClassDTByAFNDI.Struct_05_E8050580_Up();
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 6, () =>
                                    {
                                        Array.Reverse(tempData);
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_05_E8050580_UpObj.NodeAddress = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                                        form1.DisplayOutPut("节点地址: " + ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_05_E8050580_UpObj.NodeAddress);
                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                    {
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_05_E8050580_UpObj.DeviceType = tempData[0];
                                        // Device type 0 is shown as a collector, and any other
                                        // value as a meter.
                                        form1.DisplayOutPut("设备类型: " + (ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_05_E8050580_UpObj.DeviceType == 0 ? "采集器" : "电表"));
                                    });


                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                    {
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_05_E8050580_UpObj.MeterNum = tempData[0];
                                        form1.DisplayOutPut("采集器下接电表数量: " + ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_05_E8050580_UpObj.MeterNum.ToString());
                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 6, () =>
                                    {
                                        Array.Reverse(tempData);
                                        // The header before the meter list is 16 bytes: node
                                        // address 6, device type 1, meter count 1, master address
                                        // 6 and 2 skipped bytes.
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_05_E8050580_UpObj.TransformerAreaCCO = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                                        form1.DisplayOutPut("应属台区主节点地址: " + ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_05_E8050580_UpObj.TransformerAreaCCO);
                                    });

                                    // These two bytes are consumed without being stored so that
                                    // the meter list that follows starts at the right offset.
                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                    });

                                    // The list is sized by the one-byte meter count read above.
                                    // Each meter takes 6 address bytes.
                                    ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_05_E8050580_UpObj.MeterAddressList = new ClassDTByAFNDI.Struct_05_E8050580_UpInfo[ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_05_E8050580_UpObj.MeterNum];
                                    for (int i = 0; i < ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_05_E8050580_UpObj.MeterNum; i++)
                                    {
                                        ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_05_E8050580_UpObj.MeterAddressList[i] = new ClassDTByAFNDI.Struct_05_E8050580_UpInfo();
                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 6, () =>
                                        {
                                            Array.Reverse(tempData);
                                            // Each meter address is reversed into hex text and
                                            // displayed with its 1-based position.
                                            ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_05_E8050580_UpObj.MeterAddressList[i].MeterAddress = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                                            form1.DisplayOutPut("节点地址" + (i + 1).ToString() + ": " + ClassReceiveFrameInSC.ClassDTByAFNDI.Struct_05_E8050580_UpObj.MeterAddressList[i].MeterAddress);
                                        });
                                    }

                                    bParseRst = true;
                                    break;
                                }
                        }
                        break;

                    case 0x07:
                        switch (strDI)
                        {
                            case "E8000703":
                                {
                                    ClassDTByAFNDI.Struct_07_E8000703_Up struct_07_E8000703_UpObj = new ClassDTByAFNDI.Struct_07_E8000703_Up();

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                    {
                                        // An unlisted property code leaves FileProperty unset. The
                                        // remaining fields are still read.
                                        switch (tempData[0])
                                        {
                                            case 0x00:
                                                struct_07_E8000703_UpObj.FileProperty = "清除下装文件";
                                                break;

                                            case 0x01:
                                                struct_07_E8000703_UpObj.FileProperty = "本地通信模块文件";
                                                break;

                                            case 0x02:
                                                struct_07_E8000703_UpObj.FileProperty = "从节点模块文件";
                                                break;

                                            case 0x03:
                                                struct_07_E8000703_UpObj.FileProperty = "采集器文件";
                                                break;
                                        }
                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                    {
                                        struct_07_E8000703_UpObj.FileId = tempData[0];
                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 6, () =>
                                    {
                                        Array.Reverse(tempData);
                                        struct_07_E8000703_UpObj.DestinationAddress = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        struct_07_E8000703_UpObj.FileSegmentNum = SdkCommon.ParseBytesToInt(tempData, true);
                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 4, () =>
                                    {
                                        Array.Reverse(tempData);
                                        // The reply is 18 bytes: property 1, ID 1, address 6,
                                        // segment count 2, size 4, verify 2, received segments 2.
                                        // The file size is the only 4-byte field.
                                        struct_07_E8000703_UpObj.FileSize = SdkCommon.ParseBytesToInt(tempData, true);
                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        struct_07_E8000703_UpObj.FileVerify = SdkCommon.ParseBytesToInt(tempData, true);
                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        struct_07_E8000703_UpObj.SuccessReceiveFileSegmentNum = SdkCommon.ParseBytesToInt(tempData, true);
                                    });

                                    // The whole file structure goes to the form. It is not stored
                                    // on the receive frame.
                                    this.form1.ShowFileInfo(struct_07_E8000703_UpObj);
                                    bParseRst = true;
                                    break;
                                }
                            case "E8000704":
                                {
                                    ClassDTByAFNDI.Struct_07_E8000704_Up struct_07_E8000704_UpObj = new ClassDTByAFNDI.Struct_07_E8000704_Up();

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                    {
                                        switch (tempData[0])
                                        {
                                            case 0x00:
                                                // Progress codes 0 to 2 have texts. Any other value
                                                // leaves FileProcessProgress unset, and that unset
                                                // value is shown.
                                                struct_07_E8000704_UpObj.FileProcessProgress = "全部成功，可以接收新文件";
                                                break;

                                            case 0x01:
                                                struct_07_E8000704_UpObj.FileProcessProgress = "正在处理，不能接收新文件";
                                                break;

                                            case 0x02:
                                                struct_07_E8000704_UpObj.FileProcessProgress = "未全部成功，存在失败节点";
                                                break;
                                        }
                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                    {
                                        switch (tempData[0])
                                        {
                                            case 0x01:
                                                struct_07_E8000704_UpObj.UnfinishedFileId = "正在处理";
                                                break;

                                            case 0x02:
                                                struct_07_E8000704_UpObj.UnfinishedFileId = "未全部成功";
                                                break;
                                        }
                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        // The reply is 4 bytes: progress 1, unfinished file state
                                        // 1, failed node count 2. Only the progress text is shown.
                                        struct_07_E8000704_UpObj.FailNodeNum = SdkCommon.ParseBytesToInt(tempData, true);
                                    });
                                    this.form1.ShowFileProcessProgress(struct_07_E8000704_UpObj.FileProcessProgress);
                                    bParseRst = true;
                                    break;
                                }
                            case "E8040705":
                                {
                                    ClassDTByAFNDI.Struct_07_E8030705_Up struct_07_E8030705_UpObj = new ClassDTByAFNDI.Struct_07_E8030705_Up();

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 2, () =>
                                    {
                                        Array.Reverse(tempData);
                                        // The header is a 2-byte total and a 1-byte reply count,
                                        // followed by 6 bytes per failed node address.
                                        struct_07_E8030705_UpObj.NodeCount = SdkCommon.ParseBytesToInt(tempData, true);
                                    });

                                    SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 1, () =>
                                    {
                                        struct_07_E8030705_UpObj.ReplyCount = tempData[0];
                                    });

                                    // One 6-byte address is read per reply entry, as given by the
                                    // one-byte count.
                                    struct_07_E8030705_UpObj.NodeAddress = new string[struct_07_E8030705_UpObj.ReplyCount];
                                    for (int i = 0; i < struct_07_E8030705_UpObj.ReplyCount; i++)
                                    {
                                        SdkCommon.Basic_analysis(ref tempDataRemain, ref tempData, 6, () =>
                                        {
                                            Array.Reverse(tempData);
                                            struct_07_E8030705_UpObj.NodeAddress[i] = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                                        });
                                    }
                                    // The failed node structure goes to the form and is not kept
                                    // on the receive frame.
                                    this.form1.ShowFailNode(struct_07_E8030705_UpObj);
                                    bParseRst = true;
                                    break;
                                }
                        }
                        break;
                }
            }
            catch (System.Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex);
                form1.DoDisplayToRichBox("南网协议根据具体的数据标识解析触发异常: " + ex.Message);
                // Structures assigned to the receive frame before the exception stay there partly
                // filled, while the result is forced to false.
                bParseRst = false;
            }
            // True means a case for this AFN/DI matched and ran to its end. It does not mean every
            // field's bytes were present.
            return bParseRst;
        }

        /// <summary>
        /// 从byteArrInput中切一段长度为nLen到byteArrOut变量中，剩下的字节存在byteArrInput中，这次切的取出来赋值给byteArrOut
        /// </summary>
        /// <param name="byteArrInput">输入的一段报文</param>
        /// <param name="byteArrOut">返回的切出来的部分报文</param>
        /// <param name="nLen">切出来的部分报文的长度</param>
        /// <returns></returns>
        private bool GetValueFromBuffer(ref byte[] byteArrInput, ref byte[] byteArrOut, int nLen)
        {
            bool bOK = false;
            // Worked example: with 5 input bytes and nLen 2, the first 2 are returned and 3
            // remain. With nLen 6, the 5 available bytes are returned, false is the result, and
            // the input is left whole.
            byteArrOut = byteArrInput.Take(nLen).ToArray();

            if (byteArrOut != null && byteArrOut.Length == nLen)
            {
                bOK = true;
                // The input is only advanced on a full cut, so a failed cut can be retried after
                // more bytes arrive.
                byteArrInput = byteArrInput.Skip(nLen).ToArray();
            }
            return bOK;
        }




        /// <summary>
        /// 返回拥有这个字段的具体含义内容
        /// </summary>
        /// <param name="byteDeviceKind">设备类型字段中的具体值</param>
        /// <returns></returns>
        private string GetDeviceKindMsg(byte byteDeviceKind)
        {
            try
            {
                string strResult = string.Empty;
                // The text starts with a space so it can follow other text directly. An unlisted
                // kind returns only this label.
                strResult += " 设备类型：";
                switch (byteDeviceKind)
                {
                    case 0x00:
                        strResult += "电能表";
                        break;

                    case 0x01:
                        strResult += "采集器";
                        break;

                    case 0x02:
                        strResult += "采集器下接电表";
                        break;
                }
                return strResult;
            }
            catch (System.Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex);
                form1.DoDisplayToRichBox("获取设备类型异常: " + ex.Message);
                return "";
            }
        }


        #endregion

        #region 其他辅助函数

        /// <summary>
        /// Compares the sequence numbers of the last sent and last received data areas. Both frames
        /// must exist.
        /// </summary>
        public bool JudgeSeqIsEqual()
        {
            bool isEqual = false;
            // Both frames and their data areas must exist. A null at any level throws, and with no
            // catch here the exception reaches the caller.
            if (ClassReceiveFrameInSC.ClassAppDataArea.Seq == ClassSendFrameInSC.ClassAppDataArea.Seq)
                isEqual = true;

            return isEqual;
        }

        #endregion


        #region Ⅱ类数据

        #region 相位识别

        /// <summary>
        /// 解析相线标识字节的具体含义
        /// </summary>
        /// <param name="byteInput"></param>
        /// <returns></returns>
        public string GetExplain_Phase_Extra(byte byteInput)
        {
            try
            {
                string strDescription = string.Empty;
                // If none of the three low bits is set, the phase is unsupported or still being
                // identified.
                if ((byteInput & 0x07) == 0x00)
                    return "电表不支持或者正在识别中";

                // Each of bits 0 to 2 adds its phase name or an empty slot. For example, 0x05
                // gives "A相;;C相;".
                strDescription = (byteInput & 0x01) != 0x01 ? (strDescription + ";") : (strDescription + "A相;");
                // Worked example: 0x03 gives "A相;B相;;" and 0x07 gives "A相;B相;C相;". Bits above bit
                // 2 are ignored.
                strDescription = (byteInput >> 1 & 0x01) != 0x01 ? (strDescription + ";") : (strDescription + "B相;");
                // The last bit completes the three-slot text, so any byte with a low bit set
                // yields exactly three ";" separators.
                return (byteInput >> 2 & 0x01) != 0x01 ? (strDescription + ";") : (strDescription + "C相;");
            }
            catch (System.Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex);
                form1.DoDisplayToRichBox("解析相线标识异常: " + ex.Message);
                // An empty string is returned only after an exception. Valid input always yields
                // one of the two texts above.
                return "";
            }
        }

        #endregion

        #endregion
    }
}
