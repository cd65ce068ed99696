/*
 * Builds request frames for a module, sends them through the main form, and parses the frames that
 * come back. Most request methods fill a FrameFormat with a six-byte address, a control code, a
 * data length and data that usually begins with a reversed data ID, then pass it to Framing.
 * Framing lays out 0x68, address, 0x68, control, length, the data with 0x33 added to each byte, a
 * one-byte sum and 0x16, and hands the bytes to the form's SendData. Analysis takes incoming
 * bytes, removes the 0x33 offset, fills a FrameFormat and checks the sum, and AnalysisDataByDataId
 * maps a data-ID string to a decoder that writes results into the form. The form's NetFlag,
 * ActiveassetNo and activeReporting flags are shared between the senders and the parser, so a
 * request that sets one changes how the next reply is read.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;

namespace MeterReading.ToolingTools
{
    public class FramingAndParse
    {
        /// <summary>
        /// The main form instance is fetched once when this object is created. Every send, every
        /// status message, the address text box, the decoded results and the three flags that link
        /// senders to the parser all go through this one reference.
        /// </summary>
        XtraForm1 form1 = XtraForm1.GetFormMainInstance();
        /// <summary>
        /// Holds the version record that AnalysisEditionInfo builds. Each edition reply replaces
        /// Id_048200FF with a new object, so the form gets a fresh record rather than one merged
        /// with an earlier reply.
        /// </summary>
        ClassDTByDataId classDTByDataId = new ClassDTByDataId();
        //组帧
        public void Framing(FrameFormat frameFormat, string text)
        {
            // Writes the same bytes into two buffers: pFrameBuf serves the checksum loop and sets
            // the size limit, and lisBuf is what gets sent. Any exception is caught and reported
            // here. A request method that calls Framing therefore never sees a framing failure in
            // its own catch block, and any code after the call still runs.
            try
            {
                // p is the write index into pFrameBuf. After the fixed header it is 10: 0x68, six
                // address bytes, 0x68, the control code and the length byte.
                int p = 0;

                int checksumStart = 0;
                int j = 0;
                byte checksum = 0;
                List<byte> lisBuf = new List<byte>();

                // The fixed size sets the largest frame. The end byte is written at index 11 +
                // DataLen, so DataLen can be at most 244. A larger value throws
                // IndexOutOfRangeException, which is caught below, and nothing is sent.
                byte[] pFrameBuf = new byte[256];

                checksumStart = p;

                // checksumStart is 0, so the checksum starts at this first 0x68. Anything placed
                // before it, such as wake-up bytes, would have to stay outside the summed range.
                pFrameBuf[p++] = 0x68;
                lisBuf.Add(0x68);

                // Array.Reverse changes, in place, the array that addr returns. The last address
                // byte therefore goes on the wire first. If a caller frames the same FrameFormat
                // twice, it must restore the order between the two calls.
                byte[] addr1 = frameFormat.addr;
                Array.Reverse(addr1);
                // lisBuf takes the whole address array, while pFrameBuf and the checksum take only
                // six bytes. The sent frame fits the checksum layout only when the array holds
                // exactly six bytes.
                lisBuf.AddRange(addr1);


                //地址域
                // Exactly 6 address bytes are read. A shorter addr array throws here.
                for (j = 0; j < 6; j++)
                {
                    pFrameBuf[p++] = addr1[j];
                }

                // The second 0x68 always sits at index 7. Analysis checks for it at frameStart + 7
                // when it accepts a reply.
                pFrameBuf[p++] = 0x68;
                lisBuf.Add(0x68);

                //控制码
                pFrameBuf[p++] = frameFormat.ctr_Code;
                lisBuf.Add(frameFormat.ctr_Code);

                //数据域长度由控制域的索引的下一个字节决定
                pFrameBuf[p++] = frameFormat.DataLen;
                // The length byte sits at index 9, and the data field starts at index 10. Analysis
                // reads data from those same positions.
                lisBuf.Add(frameFormat.DataLen);

                // Only Data[0] to Data[DataLen - 1] are read. With DataLen 0 the loop never
                // touches Data, so SendEnter can leave it unset. A Data array shorter than DataLen
                // throws, and the catch below reports the error.
                for (j = 0; j < frameFormat.DataLen; j++)
                {
                    // The 0x33 offset is added with byte wrap-around. For example, 0x05 becomes
                    // 0x38, and 0xFF becomes 0x32 because 0x132 is cut to its low byte. Analysis
                    // subtracts the same offset from every data byte it reads.
                    pFrameBuf[p++] = (byte)(frameFormat.Data[j] + 0x33);
                    lisBuf.Add((byte)(frameFormat.Data[j] + 0x33));
                }

                //计算校验和
                for (j = checksumStart; j < p; j++)
                {
                    // The sum runs from the first 0x68 through the last data byte, indexes 0 to 9
                    // + DataLen, and the byte type keeps only the low eight bits. For example,
                    // bytes that add up to 0x2A5 give a checksum of 0xA5.
                    checksum += pFrameBuf[j];
                }
                // The checksum lands at index 10 + DataLen, the same place where Analysis compares
                // its own sum with the received byte.
                pFrameBuf[p++] = checksum;
                lisBuf.Add(checksum);

                // p is not advanced after the end marker, so 0x16 is the final byte. The whole
                // frame is 12 + DataLen bytes long.
                pFrameBuf[p] = 0x16;
                lisBuf.Add(0x16);

                // The text is a label that the form shows with the outgoing bytes. When
                // AnalysisDataByDataId sends its automatic reply, the label is empty.
                form1.SendData(lisBuf.ToArray(), text);
            }
            catch (Exception ex)
            {
                // Logging and a message in the rich text box are the only signs of failure. The
                // caller cannot tell from Framing whether anything was sent.
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议组帧异常: " + ex.Message);

            }

        }

        public byte[] Framings(FrameFormat frameFormat)
        {
            // Uses the same layout and checksum rules as Framing, but returns the frame instead of
            // sending it. This lets a caller build several frames first and send them later. It
            // returns null after any exception, so a caller must check the result before sending
            // it.
            try
            {
                int p = 0;

                int checksumStart = 0;
                int j = 0;
                byte checksum = 0;
                List<byte> lisBuf = new List<byte>();

                // The same 256-byte limit applies here: a DataLen above 244 throws and the method
                // returns null.
                byte[] pFrameBuf = new byte[256];

                checksumStart = p;

                pFrameBuf[p++] = 0x68;
                lisBuf.Add(0x68);

                byte[] addr1 = frameFormat.addr;
                // The address is reversed in place here as well. SetZWChipID depends on this when
                // it reuses one FrameFormat for two frames.
                Array.Reverse(addr1);
                lisBuf.AddRange(addr1);

                //地址域
                for (j = 0; j < 6; j++)
                {
                    pFrameBuf[p++] = addr1[j];
                }

                pFrameBuf[p++] = 0x68;
                lisBuf.Add(0x68);

                //控制码
                pFrameBuf[p++] = frameFormat.ctr_Code;
                lisBuf.Add(frameFormat.ctr_Code);

                //数据域长度由控制域的索引的下一个字节决定
                pFrameBuf[p++] = frameFormat.DataLen;
                lisBuf.Add(frameFormat.DataLen);

                for (j = 0; j < frameFormat.DataLen; j++)
                {
                    pFrameBuf[p++] = (byte)(frameFormat.Data[j] + 0x33);
                    lisBuf.Add((byte)(frameFormat.Data[j] + 0x33));
                }

                //计算校验和
                for (j = checksumStart; j < p; j++)
                {
                    checksum += pFrameBuf[j];
                }
                pFrameBuf[p++] = checksum;
                lisBuf.Add(checksum);

                pFrameBuf[p] = 0x16;
                lisBuf.Add(0x16);

                // Only lisBuf is returned. pFrameBuf serves only to bound the frame and to compute
                // the checksum.
                return lisBuf.ToArray();
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议解析时触发异常: " + ex.Message);
                // Null is the only failure signal. Passing it on to SendData without a check hands
                // the send path a null array.
                return null;
            }

        }

        //组帧后发送操作
        //设置节点地址(应答)
        public void setNodeAddress(string nodeAddress)
        {
            // Sends control code 0x93 with the six address bytes as the data, addressed to that
            // same node address. The string is padded with leading zeros to 12 characters before
            // conversion.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(nodeAddress.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x93;
                frameFormat.DataLen = 0x06;
                // Data and addr are given the same array. If FrameFormat keeps that reference,
                // Framing's in-place reversal of addr also changes the order in which the data
                // bytes are read.
                frameFormat.Data = nodeAddressArr;
                //组帧后写入
                Framing(frameFormat, "设置节点地址");
                // Runs whether or not framing succeeded, because Framing catches its own
                // exceptions. While activeReporting is false, Analysis rejects any frame shorter
                // than 14 bytes.
                form1.activeReporting = false;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议设置节点地址组帧触发异常: " + ex.Message);
            }
        }
        //读取版本信息
        public void ReadEditionInfo(string nodeAddress)
        {
            // A read request: control code 0x11, a data length of 4, and a data field holding only
            // the data ID. The reply is decoded under the ID string "048200FF".
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(nodeAddress.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x11;
                frameFormat.DataLen = 0x04;
                byte[] dataId = new byte[] { 0x04, 0x82, 0x00, 0xFF };
                // Reversing puts the ID's last byte first. Here 04 82 00 FF becomes FF 00 82 04,
                // and after Framing adds 0x33 the wire bytes are 32 33 B5 37.
                Array.Reverse(dataId);
                frameFormat.Data = dataId;
                //组帧后写入
                Framing(frameFormat, "读取版本信息");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取版本信息组帧触发异常: " + ex.Message);
            }
        }
        //发送确认帧
        public void SendEnter()
        {
            // Sends control code 0x94 with no data to the address in the form's text box.
            // AnalysisAssetNo calls this after decoding an asset number while ActiveassetNo is
            // set.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                // The address comes from the text box, not from a parameter. It is padded with
                // leading zeros to 12 characters before conversion.
                byte[] nodeAddressArr = SdkCommon.strToHexByte(form1.txt_address.Text.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x94;
                frameFormat.DataLen = 0x00;
                Framing(frameFormat, "下发确认帧");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议下发确认帧组帧异常: " + ex.Message);
            }
        }
        //搜索厂商代码
        public void SearchVendorCode(string nodeAddress)
        {
            // A read request for the ID ending in 0x00. The reply is matched as "04820000" and
            // decoded by AnalysisVendorCode.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(nodeAddress.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x11;
                frameFormat.DataLen = 0x04;
                byte[] dataId = new byte[] { 0x04, 0x82, 0x00, 0x00 };
                Array.Reverse(dataId);
                frameFormat.Data = dataId;
                //组帧后写入
                Framing(frameFormat, "查询厂商代码");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议查询厂商代码组帧异常: " + ex.Message);
            }
        }
        //设置厂商代码 (self password operatorCode vendorCode)
        public void SetVendorCode(string nodeAddress, string passwordStr, string OperatorCodeStr, string VendorCodeStr)
        {
            // A write request, control code 0x14. The data field is the reversed data ID, then the
            // password, then the operator code, then the value, copied one after another into a
            // fixed buffer whose size matches DataLen.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(nodeAddress.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x14;
                // 0x0E is 14 bytes: 4 for the data ID, 4 for the password, 4 for the operator code
                // and 2 for the vendor code.
                frameFormat.DataLen = 0x0E;
                byte[] dataId = new byte[] { 0x04, 0x82, 0x00, 0x00 };
                Array.Reverse(dataId);
                // PadLeft only adds zeros and never shortens the string. A password longer than 8
                // characters produces more bytes than its slot, the later Array.Copy calls run
                // past the 14-byte buffer and throw, and the catch reports the error without
                // sending anything.
                byte[] passwordArr = SdkCommon.strToHexByte(passwordStr.PadLeft(8, '0'));
                byte[] operatorCodeArr = SdkCommon.strToHexByte(OperatorCodeStr.PadLeft(8, '0'));
                // Spaces are removed before the ASCII conversion, and the bytes are reversed to
                // match the reversed order of the rest of the field. A code shorter than two
                // characters leaves trailing zeros in the buffer; a longer one makes the last
                // Array.Copy throw.
                byte[] vendorCodeArr = SdkCommon.ConvertAsciiToByte(VendorCodeStr.Replace(" ", ""));
                Array.Reverse(vendorCodeArr);
                byte[] dataIdAndAll = new byte[14];
                Array.Copy(dataId, 0, dataIdAndAll, 0, dataId.Length);
                Array.Copy(passwordArr, 0, dataIdAndAll, dataId.Length, passwordArr.Length);
                Array.Copy(operatorCodeArr, 0, dataIdAndAll, passwordArr.Length + dataId.Length, operatorCodeArr.Length);
                // The offset adds up to 12 (4 + 4 + 4), so the vendor code fills indexes 12 and
                // 13, the last two bytes of the buffer.
                Array.Copy(vendorCodeArr, 0, dataIdAndAll, passwordArr.Length + dataId.Length + operatorCodeArr.Length, vendorCodeArr.Length);
                frameFormat.Data = dataIdAndAll;
                //组帧后写入
                Framing(frameFormat, "设置厂商代码");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议设置厂商代码组帧异常: " + ex.Message);
            }
        }
        //搜索Bootloader版本号
        public void SearchBootloaderVersionNum(string nodeAddress)
        {
            // A read request for the ID ending in 0x02. The reply is matched as "04820002" and
            // decoded by AnalysisBootLoaderVersion.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(nodeAddress.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x11;
                frameFormat.DataLen = 0x04;
                byte[] dataId = new byte[] { 0x04, 0x82, 0x00, 0x02 };
                Array.Reverse(dataId);
                frameFormat.Data = dataId;
                //组帧后写入
                Framing(frameFormat, "查询Bootloader版本号");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议查询Bootloader版本号组帧异常: " + ex.Message);
            }
        }
        //设置Bootloader版本号 (self password operatorCode BootloaderVersionNum)
        public void SetBootloaderVersionNum(string nodeAddress, string passwordStr, string OperatorCodeStr, byte BootloaderVersionNum)
        {
            // A write request with 13 data bytes: ID, password and operator code take 12, and the
            // version takes the last one.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(nodeAddress.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x14;
                frameFormat.DataLen = 0x0D;
                byte[] dataId = new byte[] { 0x04, 0x82, 0x00, 0x02 };
                Array.Reverse(dataId);
                byte[] passwordArr = SdkCommon.strToHexByte(passwordStr.PadLeft(8, '0'));
                byte[] operatorCodeArr = SdkCommon.strToHexByte(OperatorCodeStr.PadLeft(8, '0'));
                byte[] dataIdAndAll = new byte[13];
                Array.Copy(dataId, 0, dataIdAndAll, 0, dataId.Length);
                Array.Copy(passwordArr, 0, dataIdAndAll, dataId.Length, passwordArr.Length);
                Array.Copy(operatorCodeArr, 0, dataIdAndAll, dataId.Length + passwordArr.Length, operatorCodeArr.Length);
                // The version byte goes in as it is, with no string conversion or reversal. It
                // sits at index 12, right after the 12-byte prefix.
                dataIdAndAll[12] = BootloaderVersionNum;
                frameFormat.Data = dataIdAndAll;
                //组帧后写入
                Framing(frameFormat, "设置Bootloader版本号");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议设置Bootloader版本号组帧异常" + ex.Message);
            }
        }
        //搜索芯片厂商代码
        public void SearchChipVendorCode(string nodeAddress)
        {
            // A read request for the ID ending in 0x05. Its reply is matched as "04820005" and
            // decoded by AnalysisChipManu.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(nodeAddress.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x11;
                frameFormat.DataLen = 0x04;
                byte[] dataId = new byte[] { 0x04, 0x82, 0x00, 0x05 };
                Array.Reverse(dataId);
                frameFormat.Data = dataId;
                //组帧后写入
                Framing(frameFormat, "查询芯片厂商代码");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议查询芯片厂商代码组帧异常: " + ex.Message);
            }
        }
        //设置芯片厂商代码 (self password operatorCode chipVendorsCode)
        public void SetChipVendorsCode(string nodeAddress, string passwordStr, string OperatorCodeStr, string ChipVendorsCode)
        {
            // Uses the same 14-byte layout as SetVendorCode: the ID, password and operator code,
            // then a two-byte ASCII value with spaces removed and its bytes reversed.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(nodeAddress.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x14;
                frameFormat.DataLen = 0x0E;
                byte[] dataId = new byte[] { 0x04, 0x82, 0x00, 0x05 };
                Array.Reverse(dataId);
                byte[] passwordArr = SdkCommon.strToHexByte(passwordStr.PadLeft(8, '0'));
                byte[] operatorCodeArr = SdkCommon.strToHexByte(OperatorCodeStr.PadLeft(8, '0'));
                byte[] chipVendorsCodeArr = SdkCommon.ConvertAsciiToByte(ChipVendorsCode.Replace(" ", ""));
                Array.Reverse(chipVendorsCodeArr);
                byte[] dataIdAndAll = new byte[14];
                Array.Copy(dataId, 0, dataIdAndAll, 0, dataId.Length);
                Array.Copy(passwordArr, 0, dataIdAndAll, dataId.Length, passwordArr.Length);
                Array.Copy(operatorCodeArr, 0, dataIdAndAll, dataId.Length + passwordArr.Length, operatorCodeArr.Length);
                Array.Copy(chipVendorsCodeArr, 0, dataIdAndAll, dataId.Length + passwordArr.Length + operatorCodeArr.Length, chipVendorsCodeArr.Length);
                frameFormat.Data = dataIdAndAll;
                //组帧后写入
                Framing(frameFormat, "设置芯片厂商代码");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议设置芯片厂商代码组帧异常: " + ex.Message);
            }
        }
        //搜索软件版本信息
        public void SearchSoftVersioninfo(string nodeAddress)
        {
            // A read request for the ID ending in 0x01. The reply is matched as "04820001" and
            // decoded by AnalysisSoftVersioninfo.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(nodeAddress.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x11;
                frameFormat.DataLen = 0x04;
                byte[] dataId = new byte[] { 0x04, 0x82, 0x00, 0x01 };
                Array.Reverse(dataId);
                frameFormat.Data = dataId;
                //组帧后写入
                Framing(frameFormat, "查询软件版本信息");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议查询软件版本信息组帧异常: " + ex.Message);
            }
        }
        //设置软件版本信息
        public void SetSoftVersioninfo(string passwordStr, string OperatorCodeStr, string SoftInfoStr)
        {
            // Unlike most setters here, this one takes the node address from the form's text box
            // rather than from a parameter.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(form1.txt_address.Text.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x14;
                frameFormat.DataLen = 0x0E;
                byte[] dataId = new byte[] { 0x04, 0x82, 0x00, 0x01 };
                Array.Reverse(dataId);
                byte[] passwordArr = SdkCommon.strToHexByte(passwordStr.PadLeft(8, '0'));
                byte[] operatorCodeArr = SdkCommon.strToHexByte(OperatorCodeStr.PadLeft(8, '0'));
                // Spaces are removed before padding to 4 characters, so the value fills the
                // two-byte slot at indexes 12 and 13. Its bytes are then reversed, like the ID.
                byte[] softInfoArr = SdkCommon.strToHexByte(SoftInfoStr.Replace(" ", "").PadLeft(4, '0'));
                Array.Reverse(softInfoArr);
                byte[] dataIdAndAll = new byte[14];
                Array.Copy(dataId, 0, dataIdAndAll, 0, dataId.Length);
                Array.Copy(passwordArr, 0, dataIdAndAll, dataId.Length, passwordArr.Length);
                Array.Copy(operatorCodeArr, 0, dataIdAndAll, dataId.Length + passwordArr.Length, operatorCodeArr.Length);
                Array.Copy(softInfoArr, 0, dataIdAndAll, dataId.Length + passwordArr.Length + operatorCodeArr.Length, softInfoArr.Length);
                frameFormat.Data = dataIdAndAll;
                //组帧后写入
                Framing(frameFormat, "设置软件版本信息");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议设置软件版本信息组帧触发异常: " + ex.Message);
            }
        }
        //读取MAC地址
        public void ReadMACAddress(string nodeAddress)
        {
            // A read request for the ID ending in 0x08. The reply is matched as "04820008" and
            // decoded by AnalysisMACAddress.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(nodeAddress.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x11;
                frameFormat.DataLen = 0x04;
                byte[] dataId = new byte[] { 0x04, 0x82, 0x00, 0x08 };
                Array.Reverse(dataId);
                frameFormat.Data = dataId;
                //组帧后写入
                Framing(frameFormat, "读取MAC地址");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取MAC地址组帧触发异常: " + ex.Message);
            }
        }
        //设置MAC地址
        public void SetMACAddress(string passwordStr, string OperatorCodeStr, string dataInfo)
        {
            // A write request with 0x12, or 18, data bytes: the 12-byte prefix and a 6-byte MAC
            // value. The node address comes from the form's text box.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(form1.txt_address.Text.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x14;
                frameFormat.DataLen = 0x12;
                byte[] dataId = new byte[] { 0x04, 0x82, 0x00, 0x08 };
                Array.Reverse(dataId);
                byte[] passwordArr = SdkCommon.strToHexByte(passwordStr.PadLeft(8, '0'));
                byte[] operatorCodeArr = SdkCommon.strToHexByte(OperatorCodeStr.PadLeft(8, '0'));
                // Spaces are removed and the value is padded to 12 characters, which fills the
                // six-byte slot at indexes 12 to 17. Its bytes are then reversed.
                byte[] macAddressArr = SdkCommon.strToHexByte(dataInfo.Replace(" ", "").PadLeft(12, '0'));
                Array.Reverse(macAddressArr);
                byte[] dataIdAndAll = new byte[18];
                Array.Copy(dataId, 0, dataIdAndAll, 0, dataId.Length);
                Array.Copy(passwordArr, 0, dataIdAndAll, dataId.Length, passwordArr.Length);
                Array.Copy(operatorCodeArr, 0, dataIdAndAll, dataId.Length + passwordArr.Length, operatorCodeArr.Length);
                Array.Copy(macAddressArr, 0, dataIdAndAll, dataId.Length + passwordArr.Length + operatorCodeArr.Length, macAddressArr.Length);
                frameFormat.Data = dataIdAndAll;
                //组帧后写入
                Framing(frameFormat, "设置模块出厂地址");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议设置模块出厂地址组帧异常: " + ex.Message);
            }
        }
        //查询硬件版本信息(模块)
        public void SearchHardwareVersionInfo(string nodeAddress)
        {
            // A read request for the ID ending in 0x09. The reply is matched as "04820009" and
            // decoded by AnalysisHardwareVersionInfo.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(nodeAddress.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x11;
                frameFormat.DataLen = 0x04;
                byte[] dataId = new byte[] { 0x04, 0x82, 0x00, 0x09 };
                Array.Reverse(dataId);
                frameFormat.Data = dataId;
                //组帧后写入
                Framing(frameFormat, "查询硬件版本信息(模块)");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议查询硬件版本信息(模块)组帧异常: " + ex.Message);
            }
        }
        //设置硬件版本信息(模块)
        public void SetHardwareVersionInfo(string nodeAddress, string passwordStr, string OperatorCodeStr, string HardwareVersionInfo)
        {
            // Uses the 14-byte write layout, with a two-byte version value (spaces removed, padded
            // to 4 characters, reversed) after the 12-byte prefix.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(nodeAddress.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x14;
                frameFormat.DataLen = 0x0e;
                byte[] dataId = new byte[] { 0x04, 0x82, 0x00, 0x09 };
                Array.Reverse(dataId);
                byte[] passwordArr = SdkCommon.strToHexByte(passwordStr.PadLeft(8, '0'));
                byte[] operatorCodeArr = SdkCommon.strToHexByte(OperatorCodeStr.PadLeft(8, '0'));
                byte[] hardwareVersionInfoArr = SdkCommon.strToHexByte(HardwareVersionInfo.Replace(" ", "").PadLeft(4, '0'));
                Array.Reverse(hardwareVersionInfoArr);
                byte[] dataIdAndAll = new byte[14];
                Array.Copy(dataId, 0, dataIdAndAll, 0, dataId.Length);
                Array.Copy(passwordArr, 0, dataIdAndAll, dataId.Length, passwordArr.Length);
                Array.Copy(operatorCodeArr, 0, dataIdAndAll, dataId.Length + passwordArr.Length, operatorCodeArr.Length);
                Array.Copy(hardwareVersionInfoArr, 0, dataIdAndAll, dataId.Length + passwordArr.Length + operatorCodeArr.Length, hardwareVersionInfoArr.Length);
                frameFormat.Data = dataIdAndAll;
                //组帧后写入
                Framing(frameFormat, "设置硬件版本信息(模块)");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议设置硬件版本信息(模块)组帧异常: " + ex.Message);
            }
        }
        //查询硬件发布日期(模块)
        public void SearchHardwarePublishData(string nodeAddress)
        {
            // A read request for the ID ending in 0x0a. The reply is matched as "0482000A" and
            // decoded by AnalysisHardwarePublishData.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(nodeAddress.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x11;
                frameFormat.DataLen = 0x04;
                byte[] dataId = new byte[] { 0x04, 0x82, 0x00, 0x0a };
                Array.Reverse(dataId);
                frameFormat.Data = dataId;
                //组帧后写入
                Framing(frameFormat, "查询硬件发布日期(模块)");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议查询硬件发布日期(模块)组帧异常: " + ex.Message);
            }
        }
        //设置硬件发布日期(模块)
        public void SetHardwarePublishData(string nodeAddress, string passwordStr, string OperatorCodeStr, string HardwarePublishData)
        {
            // A write request with 0x0F, or 15, data bytes: the 12-byte prefix and a 3-byte value.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(nodeAddress.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x14;
                frameFormat.DataLen = 0x0F;
                byte[] dataId = new byte[] { 0x04, 0x82, 0x00, 0x0a };
                Array.Reverse(dataId);
                byte[] passwordArr = SdkCommon.strToHexByte(passwordStr.PadLeft(8, '0'));
                byte[] operatorCodeArr = SdkCommon.strToHexByte(OperatorCodeStr.PadLeft(8, '0'));
                // This value is neither padded nor stripped of spaces. After reversal it is copied
                // to index 12. If it yields fewer than three bytes, the rest of the slot stays
                // zero; if it yields more, the copy throws.
                byte[] HardwarePublishDataArr = SdkCommon.strToHexByte(HardwarePublishData);
                Array.Reverse(HardwarePublishDataArr);
                byte[] dataIdAndAll = new byte[15];
                Array.Copy(dataId, 0, dataIdAndAll, 0, dataId.Length);
                Array.Copy(passwordArr, 0, dataIdAndAll, dataId.Length, passwordArr.Length);
                Array.Copy(operatorCodeArr, 0, dataIdAndAll, dataId.Length + passwordArr.Length, operatorCodeArr.Length);
                Array.Copy(HardwarePublishDataArr, 0, dataIdAndAll, dataId.Length + passwordArr.Length + operatorCodeArr.Length, HardwarePublishDataArr.Length);
                frameFormat.Data = dataIdAndAll;
                //组帧后写入
                Framing(frameFormat, "设置硬件发布日期(模块)");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议设置硬件发布日期(模块)组帧异常: " + ex.Message);
            }
        }
        //查询软件版本号(芯片)
        public void SearchSoftwareVersionNum(string nodeAddress)
        {
            // A read request for the ID ending in 0x0b. The reply is matched as "0482000B" and
            // decoded by AnalysisSoftwareVersionNum.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(nodeAddress.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x11;
                frameFormat.DataLen = 0x04;
                byte[] dataId = new byte[] { 0x04, 0x82, 0x00, 0x0b };
                Array.Reverse(dataId);
                frameFormat.Data = dataId;
                //组帧后写入
                Framing(frameFormat, "查询软件版本号(芯片)");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取软件版本号(芯片)组帧异常: " + ex.Message);
            }
        }
        //设置软件版本号(芯片)
        public void SetSoftwareVersionNum(string nodeAddress, string passwordStr, string OperatorCodeStr, string SoftwareVersionNum)
        {
            // Uses the same 14-byte layout as SetHardwareVersionInfo, with the ID ending in 0x0b.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(nodeAddress.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x14;
                frameFormat.DataLen = 0x0e;
                byte[] dataId = new byte[] { 0x04, 0x82, 0x00, 0x0b };
                Array.Reverse(dataId);
                byte[] passwordArr = SdkCommon.strToHexByte(passwordStr.PadLeft(8, '0'));
                byte[] operatorCodeArr = SdkCommon.strToHexByte(OperatorCodeStr.PadLeft(8, '0'));
                byte[] SoftwareVersionNumArr = SdkCommon.strToHexByte(SoftwareVersionNum.Replace(" ", "").PadLeft(4, '0'));
                Array.Reverse(SoftwareVersionNumArr);
                byte[] dataIdAndAll = new byte[14];
                Array.Copy(dataId, 0, dataIdAndAll, 0, dataId.Length);
                Array.Copy(passwordArr, 0, dataIdAndAll, dataId.Length, passwordArr.Length);
                Array.Copy(operatorCodeArr, 0, dataIdAndAll, dataId.Length + passwordArr.Length, operatorCodeArr.Length);
                Array.Copy(SoftwareVersionNumArr, 0, dataIdAndAll, dataId.Length + passwordArr.Length + operatorCodeArr.Length, SoftwareVersionNumArr.Length);
                frameFormat.Data = dataIdAndAll;
                //组帧后写入
                Framing(frameFormat, "设置软件版本号(芯片)");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议设置软件版本号(芯片)组帧异常: " + ex.Message);
            }
        }
        //查询软件发布日期(芯片)
        public void SearchSoftwarePublishData(string nodeAddress)
        {
            // A read request for the ID ending in 0x0c. The reply is matched as "0482000C" and
            // decoded by AnalysisSoftwarePublishData.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(nodeAddress.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x11;
                frameFormat.DataLen = 0x04;
                byte[] dataId = new byte[] { 0x04, 0x82, 0x00, 0x0c };
                Array.Reverse(dataId);
                frameFormat.Data = dataId;
                //组帧后写入
                Framing(frameFormat, "查询软件发布日期(芯片)");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议查询软件发布日期(芯片)组帧异常: " + ex.Message);
            }
        }
        //设置软件发布日期(芯片)
        public void SetSoftwarePublishData(string nodeAddress, string passwordStr, string OperatorCodeStr, string SoftwarePublishData)
        {
            // A 15-byte write. As in SetHardwarePublishData, the three-byte value is converted
            // without padding or removing spaces, then reversed.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(nodeAddress.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x14;
                frameFormat.DataLen = 0x0f;
                byte[] dataId = new byte[] { 0x04, 0x82, 0x00, 0x0c };
                Array.Reverse(dataId);
                byte[] passwordArr = SdkCommon.strToHexByte(passwordStr.PadLeft(8, '0'));
                byte[] operatorCodeArr = SdkCommon.strToHexByte(OperatorCodeStr.PadLeft(8, '0'));
                byte[] SoftwarePublishDataArr = SdkCommon.strToHexByte(SoftwarePublishData);
                Array.Reverse(SoftwarePublishDataArr);
                byte[] dataIdAndAll = new byte[15];
                Array.Copy(dataId, 0, dataIdAndAll, 0, dataId.Length);
                Array.Copy(passwordArr, 0, dataIdAndAll, dataId.Length, passwordArr.Length);
                Array.Copy(operatorCodeArr, 0, dataIdAndAll, dataId.Length + passwordArr.Length, operatorCodeArr.Length);
                Array.Copy(SoftwarePublishDataArr, 0, dataIdAndAll, dataId.Length + passwordArr.Length + operatorCodeArr.Length, SoftwarePublishDataArr.Length);
                frameFormat.Data = dataIdAndAll;
                //组帧后写入
                Framing(frameFormat, "设置软件发布日期(芯片)");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议设置软件发布日期(芯片)组帧异常: " + ex.Message);
            }
        }
        //查询硬件版本号(芯片)
        public void SearchHardwareVersionNum(string nodeAddress)
        {
            // A read request for the ID ending in 0x0d. The reply is matched as "0482000D" and
            // decoded by AnalysisHardwareVersionNum.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(nodeAddress.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x11;
                frameFormat.DataLen = 0x04;
                byte[] dataId = new byte[] { 0x04, 0x82, 0x00, 0x0d };
                Array.Reverse(dataId);
                frameFormat.Data = dataId;
                //组帧后写入
                Framing(frameFormat, "查询硬件版本号(芯片)");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议查询硬件版本号(芯片)组帧异常: " + ex.Message);
            }
        }
        //设置硬件版本号(芯片)
        public void SetHardwareVersionNum(string nodeAddress, string passwordStr, string OperatorCodeStr, string HardwareVersionNum)
        {
            // A 14-byte write with a two-byte value (spaces removed, padded to 4 characters,
            // reversed) after the ID, password and operator code.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(nodeAddress.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x14;
                frameFormat.DataLen = 0x0e;
                byte[] dataId = new byte[] { 0x04, 0x82, 0x00, 0x0d };
                Array.Reverse(dataId);
                byte[] passwordArr = SdkCommon.strToHexByte(passwordStr.PadLeft(8, '0'));
                byte[] operatorCodeArr = SdkCommon.strToHexByte(OperatorCodeStr.PadLeft(8, '0'));
                byte[] HardwareVersionNumArr = SdkCommon.strToHexByte(HardwareVersionNum.Replace(" ", "").PadLeft(4, '0'));
                Array.Reverse(HardwareVersionNumArr);
                byte[] dataIdAndAll = new byte[14];
                Array.Copy(dataId, 0, dataIdAndAll, 0, dataId.Length);
                Array.Copy(passwordArr, 0, dataIdAndAll, dataId.Length, passwordArr.Length);
                Array.Copy(operatorCodeArr, 0, dataIdAndAll, dataId.Length + passwordArr.Length, operatorCodeArr.Length);
                Array.Copy(HardwareVersionNumArr, 0, dataIdAndAll, dataId.Length + passwordArr.Length + operatorCodeArr.Length, HardwareVersionNumArr.Length);
                frameFormat.Data = dataIdAndAll;
                //组帧后写入
                Framing(frameFormat, "设置硬件版本号(芯片)");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议设置硬件版本号(芯片)组帧异常: " + ex.Message);
            }
        }
        //查询硬件发布日期(芯片)
        public void HardwarePublishDataRead(string nodeAddress)
        {
            // A read request for the ID ending in 0x0e. The reply is matched as "0482000E" and
            // decoded by AnalysisHardwarePublishDataRead.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(nodeAddress.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x11;
                frameFormat.DataLen = 0x04;
                byte[] dataId = new byte[] { 0x04, 0x82, 0x00, 0x0e };
                Array.Reverse(dataId);
                frameFormat.Data = dataId;
                //组帧后写入
                Framing(frameFormat, "查询硬件发布日期(芯片)");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议查询硬件发布日期(芯片)组帧异常: " + ex.Message);
            }
        }
        //设置硬件发布日期(芯片)
        public void HardwarePublishDataSet(string nodeAddress, string passwordStr, string OperatorCodeStr, string HardwarePublishData)
        {
            // A 15-byte write with the ID ending in 0x0e, laid out like SetHardwarePublishData.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(nodeAddress.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x14;
                frameFormat.DataLen = 0x0F;
                byte[] dataId = new byte[] { 0x04, 0x82, 0x00, 0x0e };
                Array.Reverse(dataId);
                byte[] passwordArr = SdkCommon.strToHexByte(passwordStr.PadLeft(8, '0'));
                byte[] operatorCodeArr = SdkCommon.strToHexByte(OperatorCodeStr.PadLeft(8, '0'));
                byte[] HardwarePublishDataArr = SdkCommon.strToHexByte(HardwarePublishData);
                Array.Reverse(HardwarePublishDataArr);
                byte[] dataIdAndAll = new byte[15];
                Array.Copy(dataId, 0, dataIdAndAll, 0, dataId.Length);
                Array.Copy(passwordArr, 0, dataIdAndAll, dataId.Length, passwordArr.Length);
                Array.Copy(operatorCodeArr, 0, dataIdAndAll, dataId.Length + passwordArr.Length, operatorCodeArr.Length);
                Array.Copy(HardwarePublishDataArr, 0, dataIdAndAll, dataId.Length + passwordArr.Length + operatorCodeArr.Length, HardwarePublishDataArr.Length);
                frameFormat.Data = dataIdAndAll;
                //组帧后写入
                Framing(frameFormat, "设置硬件发布日期(芯片)");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议设置硬件发布日期(芯片)组帧异常: " + ex.Message);
            }
        }
        //查询应用程序版本号
        public void SearchApplicationVersionNum(string nodeAddress)
        {
            // A read request for the ID ending in 0x0f. The reply is matched as "0482000F" and
            // decoded by AnalysisApplicationVersionNum.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(nodeAddress.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x11;
                frameFormat.DataLen = 0x04;
                byte[] dataId = new byte[] { 0x04, 0x82, 0x00, 0x0f };
                Array.Reverse(dataId);
                frameFormat.Data = dataId;
                //组帧后写入
                Framing(frameFormat, "查询应用程序版本号");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议查询应用程序版本号组帧异常: " + ex.Message);
            }
        }
        //设置应用程序版本号
        public void SetApplicationVersionNum(string nodeAddress, string passwordStr, string OperatorCodeStr, string ApplicationVersionNum)
        {
            // A 14-byte write of a two-byte application version after the 12-byte prefix.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(nodeAddress.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x14;
                frameFormat.DataLen = 0x0e;
                byte[] dataId = new byte[] { 0x04, 0x82, 0x00, 0x0f };
                Array.Reverse(dataId);
                byte[] passwordArr = SdkCommon.strToHexByte(passwordStr.PadLeft(8, '0'));
                byte[] operatorCodeArr = SdkCommon.strToHexByte(OperatorCodeStr.PadLeft(8, '0'));
                // This value is padded to 4 characters but spaces are not removed first. Any
                // spaces are passed on to the conversion as they are, unlike the other two-byte
                // version setters.
                byte[] ApplicationVersionNumArr = SdkCommon.strToHexByte(ApplicationVersionNum.PadLeft(4, '0'));
                Array.Reverse(ApplicationVersionNumArr);
                byte[] dataIdAndAll = new byte[14];
                Array.Copy(dataId, 0, dataIdAndAll, 0, dataId.Length);
                Array.Copy(passwordArr, 0, dataIdAndAll, dataId.Length, passwordArr.Length);
                Array.Copy(operatorCodeArr, 0, dataIdAndAll, dataId.Length + passwordArr.Length, operatorCodeArr.Length);
                Array.Copy(ApplicationVersionNumArr, 0, dataIdAndAll, dataId.Length + passwordArr.Length + operatorCodeArr.Length, ApplicationVersionNumArr.Length);
                frameFormat.Data = dataIdAndAll;
                //组帧后写入
                Framing(frameFormat, "设置应用程序版本号");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议设置应用程序版本号组帧异常: " + ex.Message);
            }
        }

        //读取STA频段
        public void ReadBand() {

            // A read request with ID 7E FF 13 00, sent to the address in the text box. The reply
            // is matched as "7EFF1300" and decoded by AnalysisSTABand.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(form1.txt_address.Text.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x11;
                frameFormat.DataLen = 0x04;
                byte[] dataId = new byte[] { 0x7E, 0xFF, 0x13, 0x00 };
                Array.Reverse(dataId);
                frameFormat.Data = dataId;
                //组帧后写入
                Framing(frameFormat, "读取STA频段");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取STA频段异常: " + ex.Message);
            }
        }
        //设置STA频段
        public void SetBand(string bandStr, string passwordStr, string OperatorCodeStr)
        {
            // A 13-byte write: the 12-byte prefix and one band byte. bandStr is converted without
            // padding, so it must yield exactly one byte to fill the slot; more bytes make the
            // last Array.Copy throw.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(form1.txt_address.Text.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x14;
                frameFormat.DataLen = 0x0D;
                byte[] dataId = new byte[] { 0x7E, 0xFF, 0x13, 0x00 };
                Array.Reverse(dataId);
                byte[] passwordArr = SdkCommon.strToHexByte(passwordStr.PadLeft(8, '0'));
                byte[] operatorCodeArr = SdkCommon.strToHexByte(OperatorCodeStr.PadLeft(8, '0'));
                byte[] bandArr = SdkCommon.strToHexByte(bandStr);
                Array.Reverse(bandArr);
                byte[] dataIdAndAll = new byte[13];
                Array.Copy(dataId, 0, dataIdAndAll, 0, dataId.Length);
                Array.Copy(passwordArr, 0, dataIdAndAll, dataId.Length, passwordArr.Length);
                Array.Copy(operatorCodeArr, 0, dataIdAndAll, passwordArr.Length + dataId.Length, operatorCodeArr.Length);
                Array.Copy(bandArr, 0, dataIdAndAll, passwordArr.Length + dataId.Length + operatorCodeArr.Length, bandArr.Length);
                frameFormat.Data = dataIdAndAll;
                //组帧后写入
                Framing(frameFormat, "设置STA频段");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议设置STA频段触发异常: " + ex.Message);
            }
        }
        //查询固件发布日期(模块)
        public void SearchRomsPostsData(string nodeAddress)
        {
            // A read request for the ID ending in 0x06. The reply is matched as "04820006" and
            // decoded by AnalysisRomsPostsData.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(nodeAddress.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x11;
                frameFormat.DataLen = 0x04;
                byte[] dataId = new byte[] { 0x04, 0x82, 0x00, 0x06 };
                Array.Reverse(dataId);
                frameFormat.Data = dataId;
                //组帧后写入
                Framing(frameFormat, "查询固件发布日期(模块)");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议查询固件发布日期(模块)组帧异常: " + ex.Message);
            }
        }
        //设置固件发布日期(模块)
        public void SetRomsPostsData(string RomsPostsData, string OperatorCodeStr, string passwordStr)
        {
            // Note the parameter order: the data value comes first, then the operator code, then
            // the password. SetBand takes the value first but the password second. The frame
            // itself still places the password before the operator code.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(form1.txt_address.Text.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x14;
                frameFormat.DataLen = 0x0F;
                byte[] dataId = new byte[] { 0x04, 0x82, 0x00, 0x06 };
                Array.Reverse(dataId);
                byte[] passwordArr = SdkCommon.strToHexByte(passwordStr.PadLeft(8, '0'));
                byte[] operatorCodeArr = SdkCommon.strToHexByte(OperatorCodeStr.PadLeft(8, '0'));
                // The three-byte date value is converted without padding, reversed and copied to
                // index 12 of the 15-byte buffer.
                byte[] RomsPostsDataArr = SdkCommon.strToHexByte(RomsPostsData);
                Array.Reverse(RomsPostsDataArr);
                byte[] dataIdAndAll = new byte[15];
                Array.Copy(dataId, 0, dataIdAndAll, 0, dataId.Length);
                Array.Copy(passwordArr, 0, dataIdAndAll, dataId.Length, passwordArr.Length);
                Array.Copy(operatorCodeArr, 0, dataIdAndAll, dataId.Length + passwordArr.Length, operatorCodeArr.Length);
                Array.Copy(RomsPostsDataArr, 0, dataIdAndAll, passwordArr.Length + dataId.Length + operatorCodeArr.Length, RomsPostsDataArr.Length);
                frameFormat.Data = dataIdAndAll;
                //组帧后写入
                Framing(frameFormat, "设置固件发布日期(模块)");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议设置固件发布日期(模块)异常: " + ex.Message);
            }
        }
        //(查询)读取产品形态
        public void ReadProductForm() {
            // A read request with ID 04 82 AA 01. The reply is matched as "0482AA01" and decoded
            // by AnalysisProductForm.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(form1.txt_address.Text.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x11;
                frameFormat.DataLen = 0x04;
                byte[] dataId = new byte[] { 0x04, 0x82, 0xAA, 0x01 };
                Array.Reverse(dataId);
                frameFormat.Data = dataId;
                //组帧后写入
                Framing(frameFormat, "查询产品形态");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议查询产品形态异常: " + ex.Message);
            }
        }
        //设置产品形态
        public void SetProductForm(string ProductForm, string passwordStr, string OperatorCodeStr)
        {
            // A 13-byte write whose last byte is a code chosen from the product-form name.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(form1.txt_address.Text.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x14;
                frameFormat.DataLen = 0x0D;
                byte[] dataId = new byte[] { 0x04, 0x82, 0xAA, 0x01 };
                Array.Reverse(dataId);
                byte[] passwordArr = SdkCommon.strToHexByte(passwordStr.PadLeft(8, '0'));
                byte[] operatorCodeArr = SdkCommon.strToHexByte(OperatorCodeStr.PadLeft(8, '0'));
                byte productFormCode = 0;
                // "单相" maps to 0x01, "三相" to 0x02 and "二采" to 0x04. Any other text leaves the code
                // at 0, and that 0 is sent. AnalysisProductForm reverses this mapping when it
                // reads the value back.
                switch (ProductForm)
                {
                    case "单相":
                        productFormCode = 0x01;
                        break;
                    case "三相":
                        productFormCode = 0x02;
                        break;
                    case "二采":
                        productFormCode = 0x04;
                        break;
                }
                byte[] dataIdAndAll = new byte[13];
                Array.Copy(dataId, 0, dataIdAndAll, 0, dataId.Length);
                Array.Copy(passwordArr, 0, dataIdAndAll, dataId.Length, passwordArr.Length);
                Array.Copy(operatorCodeArr, 0, dataIdAndAll, dataId.Length + passwordArr.Length, operatorCodeArr.Length);
                dataIdAndAll[12] = productFormCode;
                frameFormat.Data = dataIdAndAll;
                //组帧后写入
                Framing(frameFormat, "设置产品形态");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议设置产品形态异常: " + ex.Message);
            }
        }
        //相位查询(外网)
        public void ReadPhase() {
            // A read request with ID 04 83 01 01, sent to the address in the text box. The reply
            // is decoded by AnalysisPhaseSearch.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(form1.txt_address.Text.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x11;
                frameFormat.DataLen = 0x04;
                byte[] dataId = new byte[] { 0x04, 0x83, 0x01, 0x01 };
                Array.Reverse(dataId);
                frameFormat.Data = dataId;
                //组帧后写入
                Framing(frameFormat, "相位查询");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议相位查询异常: " + ex.Message);
            }
        }
        //设置测试指令
        public void SetTestSetUp(string passwordStr, string OperatorCodeStr, string testSetUpStr) {
            // A 14-byte write with ID 04 82 04 01. The test value is padded to 4 characters,
            // reversed and placed at indexes 12 and 13.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(form1.txt_address.Text.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x14;
                frameFormat.DataLen = 0x0E;
                byte[] dataId = new byte[] { 0x04, 0x82, 0x04, 0x01 };
                Array.Reverse(dataId);
                byte[] passwordArr = SdkCommon.strToHexByte(passwordStr.PadLeft(8, '0'));
                byte[] operatorCodeArr = SdkCommon.strToHexByte(OperatorCodeStr.PadLeft(8, '0'));
                byte[] testSetUpStrArr = SdkCommon.strToHexByte(testSetUpStr.PadLeft(4, '0'));
                Array.Reverse(testSetUpStrArr);
                byte[] dataIdAndAll = new byte[14];
                Array.Copy(dataId, 0, dataIdAndAll, 0, dataId.Length);
                Array.Copy(passwordArr, 0, dataIdAndAll, dataId.Length, passwordArr.Length);
                Array.Copy(operatorCodeArr, 0, dataIdAndAll, passwordArr.Length + dataId.Length, operatorCodeArr.Length);
                Array.Copy(testSetUpStrArr, 0, dataIdAndAll, passwordArr.Length + dataId.Length + operatorCodeArr.Length, testSetUpStrArr.Length);
                frameFormat.Data = dataIdAndAll;
                //组帧后写入
                Framing(frameFormat, "设置测试指令");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议设置测试指令异常: " + ex.Message);
            }
        }
        //复位引脚(外网)
        public void SearchResetpin() {
            // A read request with ID 04 82 05 01. The reply is matched as "04820501" and decoded
            // by AnalysisResetpin.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(form1.txt_address.Text.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x11;
                frameFormat.DataLen = 0x04;
                byte[] dataId = new byte[] { 0x04, 0x82, 0x05, 0x01 };
                Array.Reverse(dataId);
                frameFormat.Data = dataId;
                //组帧后写入
                Framing(frameFormat, "查询复位引脚");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议查询复位引脚异常: " + ex.Message);
            }
        }
        //读取内部版本号(外网)
        public void SearchBuildNo() {
            // A read request with ID 04 82 01 01. The reply is matched as "04820101" and decoded
            // by AnalysisBuildNo.
            try {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(form1.txt_address.Text.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x11;
                frameFormat.DataLen = 0x04;
                byte[] dataId = new byte[] { 0x04, 0x82, 0x01, 0x01 };
                Array.Reverse(dataId);
                frameFormat.Data = dataId;
                //组帧后写入
                Framing(frameFormat, "读取内部版本号");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取内部版本号异常: " + ex.Message);
            }
        }
        //资产编号
        public void SearchAssetNo()
        {
            try
            {
                // Clearing the flag before sending changes how the reply is handled. Analysis then
                // reads the 0400140D reply with the plain layout (no password or operator fields),
                // and AnalysisAssetNo does not answer it with a confirm frame.
                form1.ActiveassetNo = false;
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(form1.txt_address.Text.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x11;
                frameFormat.DataLen = 0x04;
                // The asset-number ID 04 00 14 0D is the one data ID that Analysis checks by name
                // when it chooses a data layout.
                byte[] dataId = new byte[] { 0x04, 0x00, 0x14, 0x0D };
                Array.Reverse(dataId);
                frameFormat.Data = dataId;
                //组帧后写入
                Framing(frameFormat, "查询资产编号");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议查询资产编号异常: " + ex.Message);
            }
        }
        //设置资产编号
        public void SetAssetNo(string passwordStr, string OperatorCodeStr, string AssetNoStr)
        {
            // A write with 0x24, or 36, data bytes: the 12-byte prefix followed by a 24-byte asset
            // number.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(form1.txt_address.Text.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x14;
                frameFormat.DataLen = 0x24;
                byte[] dataId = new byte[] { 0x04, 0x00, 0x14, 0x0D };
                Array.Reverse(dataId);
                byte[] passwordArr = SdkCommon.strToHexByte(passwordStr.PadLeft(8, '0'));
                byte[] operatorCodeArr = SdkCommon.strToHexByte(OperatorCodeStr.PadLeft(8, '0'));
                // The text goes through AsciiToHEX and then HexStringToBuffer, and the result is
                // reversed. It is copied to index 12, so anything longer than 24 bytes makes the
                // copy throw, and shorter results leave zeros at the end.
                string assetNoHex = SdkCommon.AsciiToHEX(AssetNoStr);
                byte[] AssetNoStrArr = SdkCommon.HexStringToBuffer(assetNoHex, 16);
                Array.Reverse(AssetNoStrArr);
                byte[] dataIdAndAll = new byte[36];
                Array.Copy(dataId, 0, dataIdAndAll, 0, dataId.Length);
                Array.Copy(passwordArr, 0, dataIdAndAll, dataId.Length, passwordArr.Length);
                Array.Copy(operatorCodeArr, 0, dataIdAndAll, dataId.Length + passwordArr.Length, operatorCodeArr.Length);
                Array.Copy(AssetNoStrArr, 0, dataIdAndAll, passwordArr.Length + dataId.Length + operatorCodeArr.Length, AssetNoStrArr.Length);
                frameFormat.Data = dataIdAndAll;
                //组帧后写入
                Framing(frameFormat, "设置资产编号");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议设置资产编号异常: " + ex.Message);
            }
        }
        //查询芯片ID
        public void SearchChipId() {
            // A read request with ID 04 00 14 0E. The reply is matched as "0400140E" and decoded
            // by AnalysisReadChipId.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(form1.txt_address.Text.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x11;
                frameFormat.DataLen = 0x04;
                byte[] dataId = new byte[] { 0x04, 0x00, 0x14, 0x0E };
                Array.Reverse(dataId);
                frameFormat.Data = dataId;
                //组帧后写入
                Framing(frameFormat, "查询芯片ID");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议查询芯片ID异常: " + ex.Message);
            }
        }
        //设置芯片ID
        public void SetChipId(string passwordStr, string OperatorCodeStr, string chipIdStr) {
            // A 36-byte write: the 12-byte prefix and a 24-byte chip ID.
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(form1.txt_address.Text.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x14;
                frameFormat.DataLen = 0x24;
                byte[] dataId = new byte[] { 0x04, 0x00, 0x14, 0x0E };
                Array.Reverse(dataId);
                byte[] passwordArr = SdkCommon.strToHexByte(passwordStr.PadLeft(8, '0'));
                byte[] operatorCodeArr = SdkCommon.strToHexByte(OperatorCodeStr.PadLeft(8, '0'));
                // Spaces are removed and the value is padded to 48 characters, which fills the
                // 24-byte slot. The bytes are then reversed.
                byte[] chipIdStrArr = SdkCommon.strToHexByte(chipIdStr.Replace(" ","").PadLeft(48,'0'));
                Array.Reverse(chipIdStrArr);
                byte[] dataIdAndAll = new byte[36];
                Array.Copy(dataId, 0, dataIdAndAll, 0, dataId.Length);
                Array.Copy(passwordArr, 0, dataIdAndAll, dataId.Length, passwordArr.Length);
                Array.Copy(operatorCodeArr, 0, dataIdAndAll, dataId.Length + passwordArr.Length, operatorCodeArr.Length);
                Array.Copy(chipIdStrArr, 0, dataIdAndAll, passwordArr.Length + dataId.Length + operatorCodeArr.Length, chipIdStrArr.Length);
                frameFormat.Data = dataIdAndAll;
                //组帧后写入
                Framing(frameFormat, "设置芯片ID");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议设置芯片ID异常: " + ex.Message);
            }
        }
        //读取电压值(外网)
        public void SearchVoltage() {
            // A read request with ID 04 82 02 01. The reply is matched as "04820201" and decoded
            // by AnalysisVoltageNum.
            try {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(form1.txt_address.Text.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x11;
                frameFormat.DataLen = 0x04;
                byte[] dataId = new byte[] { 0x04, 0x82, 0x02, 0x01 };
                Array.Reverse(dataId);
                frameFormat.Data = dataId;
                //组帧后写入
                Framing(frameFormat, "读取电压值");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取电压值异常: " + ex.Message);
            }
        }
        //读取EVENT脚状态(外网)
        public void ReadEVENTStatus() {
            // A read request with ID 04 82 03 01. The reply is matched as "04820301" and decoded
            // by AnalysisEVENTStatus.
            try {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(form1.txt_address.Text.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x11;
                frameFormat.DataLen = 0x04;
                byte[] dataId = new byte[] { 0x04, 0x82, 0x03, 0x01 };
                Array.Reverse(dataId);
                frameFormat.Data = dataId;
                //组帧后写入
                Framing(frameFormat, "读取EVENT脚状态");
            }
            catch (Exception ex) {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取EVENT脚状态异常: "+ex.Message);
            }
        }
        //双模版本信息
        public void ReadZWEditionInfo(string nodeAddress)
        {
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                // NetFlag tells Analysis to read a 3-byte data ID instead of 4. Analysis clears it
                // on the next reply with data, answered or denied.
                form1.NetFlag = true;
                // Unlike the four-byte-ID requests, this address string is used exactly as given,
                // with no zero padding. Framing still reads six bytes from it.
                byte[] nodeAddressArr = SdkCommon.strToHexByte(nodeAddress);
                frameFormat.addr = nodeAddressArr;
                // Requests that use three-byte IDs ending in CC CC send control code 0x00 and a
                // data length equal to the ID plus any value.
                frameFormat.ctr_Code = 0x00;
                frameFormat.DataLen = 0x03;
                byte[] dataId = new byte[] { 0x0D, 0xCC, 0xCC };
                // 0D CC CC is reversed to CC CC 0D before sending. The reply ID is reversed back
                // and matched as "0DCCCC".
                Array.Reverse(dataId);
                frameFormat.Data = dataId;
                //组帧后写入
                Framing(frameFormat, "读取双模版本信息");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取双模版本信息异常: " + ex.Message);
            }
        }
        //读取双模模块ID
        public void ReadModuleID(string nodeAddress)
        {
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                // Raised before framing, so that the reply's ID is read as three bytes and matched
                // as "07CCCC".
                form1.NetFlag = true;
                byte[] nodeAddressArr = SdkCommon.strToHexByte(nodeAddress);
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x00;
                frameFormat.DataLen = 0x03;
                byte[] dataId = new byte[] { 0x07, 0xCC, 0xCC };
                Array.Reverse(dataId);
                frameFormat.Data = dataId;
                //组帧后写入
                Framing(frameFormat, "读取双模模块ID");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取双模模块ID异常: " + ex.Message);
            }
        }
        //设置双模模块ID
        public void SetModuleID(string nodeAddress, string ModuleID)
        {
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(nodeAddress);
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x00;
                // 15 bytes: the 3-byte ID and a 12-byte module ID. NetFlag is not raised here, so
                // any reply with data is read with a four-byte ID.
                frameFormat.DataLen = 15;
                byte[] dataId = new byte[] { 0x08, 0xCC, 0xCC };
                Array.Reverse(dataId);
                // The module ID is stripped of spaces but not padded, and is then reversed. Fewer
                // than 12 bytes leave trailing zeros; more make the copy throw.
                byte[] ModuleIDArr = SdkCommon.strToHexByte(ModuleID.Replace(" ", ""));
                Array.Reverse(ModuleIDArr);
                byte[] dataIdAndAll = new byte[15];
                Array.Copy(dataId, 0, dataIdAndAll, 0, dataId.Length);
                Array.Copy(ModuleIDArr, 0, dataIdAndAll, dataId.Length, ModuleIDArr.Length);
                frameFormat.Data = dataIdAndAll;
                //组帧后写入
                Framing(frameFormat, "设置双模模块ID");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议设置双模模块ID异常: " + ex.Message);
            }
        }
        //读取双模产品序列号
        public void ReadProductNum(string nodeAddress)
        {
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                // Raised before framing, so that the reply's three-byte ID is matched as "12CCCC"
                // and decoded by AnalysisProductNumZW.
                form1.NetFlag = true;
                byte[] nodeAddressArr = SdkCommon.strToHexByte(nodeAddress);
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x00;
                frameFormat.DataLen = 0x03;
                byte[] dataId = new byte[] { 0x12, 0xCC, 0xCC };
                Array.Reverse(dataId);
                frameFormat.Data = dataId;
                //组帧后写入
                Framing(frameFormat, "读取双模产品序列号");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取双模产品序列号异常: " + ex.Message);
            }
        }
        //设置双模产品序列号
        public void SetProductNum(string nodeAddress, string ProductNum)
        {
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                // This setter pads the address to 12 characters, unlike the dual-mode read
                // requests, which use it as given.
                byte[] nodeAddressArr = SdkCommon.strToHexByte(nodeAddress.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x00;
                // 16 bytes: the 3-byte ID and 13 bytes of serial number.
                frameFormat.DataLen = 16;
                byte[] dataId = new byte[] { 0x13, 0xCC, 0xCC };
                Array.Reverse(dataId);
                // Spaces are removed before padding, so input with spaces still gives 26 digits.
                byte[] ProductNumArr = SdkCommon.strToHexByte(ProductNum.Replace(" ", "").PadLeft(26,'0'));
                Array.Reverse(ProductNumArr);
                byte[] dataIdAndAll = new byte[16];
                Array.Copy(dataId, 0, dataIdAndAll, 0, dataId.Length);
                Array.Copy(ProductNumArr, 0, dataIdAndAll, dataId.Length, ProductNumArr.Length);
                frameFormat.Data = dataIdAndAll;
                //组帧后写入
                Framing(frameFormat, "设置双模产品序列号");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("设置双模产品序列号异常: " + ex.Message);
            }
        }
        //读取双模芯片ID
        public void ReadChipID(string nodeAddress)
        {
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                // Raised before framing, so that the reply is matched as "04CCCC" and decoded by
                // AnalysisReadChipIdZW.
                form1.NetFlag = true;
                byte[] nodeAddressArr = SdkCommon.strToHexByte(nodeAddress);
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x00;
                frameFormat.DataLen = 0x03;
                byte[] dataId = new byte[] { 0x04, 0xCC, 0xCC };
                Array.Reverse(dataId);
                frameFormat.Data = dataId;
                //组帧后写入
                Framing(frameFormat, "读取双模芯片ID");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("读取双模芯片ID异常: " + ex.Message);
            }
        }
        //设置双模芯片Id
        public void SetChipID(string nodeAddress, string ChipId)
        {
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(nodeAddress.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x00;
                // 27 bytes: the 3-byte ID and a 24-byte chip ID.
                frameFormat.DataLen = 27;
                byte[] dataId = new byte[] { 0x05, 0xCC, 0xCC };
                Array.Reverse(dataId);
                // Padded to 48 characters to fill the 24-byte slot. These bytes are copied in the
                // order strToHexByte returns them, with no reversal.
                byte[] ChipIdArr = SdkCommon.strToHexByte(ChipId.Replace(" ", "").PadLeft(48, '0'));
                byte[] dataIdAndAll = new byte[27];
                Array.Copy(dataId, 0, dataIdAndAll, 0, dataId.Length);
                Array.Copy(ChipIdArr, 0, dataIdAndAll, dataId.Length, ChipIdArr.Length);
                frameFormat.Data = dataIdAndAll;
                //组帧后写入
                Framing(frameFormat, "设置双模芯片Id");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("设置双模芯片Id异常: " + ex.Message);
            }
        }
        //写双模芯片Id
        public void SetZWChipID(string nodeAddress, string ChipId)
        {
            try
            {
                // Splits a long chip ID across two frames with IDs 19 CC CC and 1A CC CC. Both
                // frames are built with Framings before either is sent, so an exception while
                // building the second frame means neither is sent.
                FrameFormat frameFormat = new FrameFormat();
                byte[] nodeAddressArr = SdkCommon.strToHexByte(nodeAddress.PadLeft(12, '0'));
                frameFormat.addr = nodeAddressArr;
                frameFormat.ctr_Code = 0x00;
                // 203 bytes: the 3-byte ID and 200 bytes taken from the first 400 characters.
                frameFormat.DataLen = 203;
                byte[] dataId = new byte[] { 0x19, 0xCC, 0xCC };
                Array.Reverse(dataId);
                // Substring throws if the string is shorter than 400 characters. With the second
                // piece, the ID needs at least 692 characters in total. Any shortfall is caught
                // below.
                byte[] ChipIdArr = SdkCommon.strToHexByte(ChipId.Substring(0, 400));
                byte[] dataIdAndAll = new byte[203];
                Array.Copy(dataId, 0, dataIdAndAll, 0, dataId.Length);
                Array.Copy(ChipIdArr, 0, dataIdAndAll, dataId.Length, ChipIdArr.Length);
                frameFormat.Data = dataIdAndAll;
                // Framings returns null on failure, and that null would be passed to SendData
                // below unchanged.
                byte[] frame1= Framings(frameFormat);

                // The same FrameFormat is reused, so the control code 0x00 carries over. The
                // second frame holds 149 bytes: the 3-byte ID and the 146 bytes taken from
                // characters 400 to 691.
                frameFormat.DataLen = 149;
                byte[] dataId1 = new byte[] { 0x1A, 0xCC, 0xCC };
                Array.Reverse(dataId1);
                byte[] ChipIdArr1 = SdkCommon.strToHexByte(ChipId.Substring(400, 292));
                byte[] dataIdAndAll1 = new byte[149];
                Array.Copy(dataId1, 0, dataIdAndAll1, 0, dataId1.Length);
                Array.Copy(ChipIdArr1, 0, dataIdAndAll1, dataId1.Length, ChipIdArr1.Length);
                frameFormat.Data = dataIdAndAll1;
                Array.Reverse(frameFormat.addr); // Framings已将地址原地翻转, 翻回后再组第二段
                byte[] frame2 = Framings(frameFormat);
                // The two frames are sent one right after the other, with no wait for a reply to
                // the first.
                form1.SendData(frame1,"设置芯片ID第一段");
                form1.SendData(frame2,"设置芯片ID第二段");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("写双模芯片Id异常: " + ex.Message);
            }
        }
        //解析后操作
        public bool Analysis(byte[] inBuf, int len, ref FrameFormat outBuf)
        {
            try
            {
                // Fills outBuf from inBuf and returns true only when the summed bytes match the
                // received checksum. j is the read cursor, frameStart marks the first 0x68, and
                // len must be the data-field length, because the checksum position and the data
                // count both depend on it.
                int j = 0;
                int frameStart = 0;
                int i;
                byte cs = 0;
                // outBuf is always replaced with a new object, even when the method returns false.
                // After a rejected frame the caller holds a partly filled result.
                outBuf = new FrameFormat();
                // A complete frame with no data is 12 bytes long. Frames under 14 bytes are
                // refused unless activeReporting is set; then only the 4-byte minimum below
                // applies.
                if (inBuf.Length < 14 && !form1.activeReporting)
                {
                    return false;
                }
                if (inBuf.Length < 4)
                {
                    return false;
                }

                // Counts every 0xFE among the first four bytes, wherever it sits. For example, FE
                // FE 68 … gives j = 2, so the frame is taken to start at index 2.
                for (i = 0; i < 4; i++)
                {
                    if (inBuf[i] == 0xFE)
                    {
                        j++;
                    }
                }
                // frameStart keeps the frame start so the checksum can begin at the first 0x68.
                frameStart = j;

                // With frameStart 2, this checks for 0x68 at indexes 2 and 9 and for 0x16 as the
                // last byte. Any mismatch rejects the frame before any field is read.
                if (inBuf[j] != 0x68 || inBuf[j + 7] != 0x68 || inBuf[inBuf.Length - 1] != 0x16)
                {
                    return false;
                }
                // Moves past the first 0x68 to the first address byte.
                j++;

                // The address is copied only when enough bytes follow; otherwise outBuf.addr keeps
                // the values the constructor gave it. The bytes are stored in wire order and are
                // not reversed.
                if (inBuf.Length > j + 6)
                {
                    for (i = 0; i < 6; i++)
                    {
                        outBuf.addr[i] = inBuf[j++];
                    }
                }

                // Skips the second 0x68. j now points at the control code, frameStart + 8.
                j++;

                if (inBuf.Length > j + 1)
                {
                    outBuf.ctr_Code = inBuf[j++];
                }
                if (inBuf.Length > j + 1)
                {
                    outBuf.DataLen = inBuf[j++];
                }
                // With a zero data length, no ID is read and no data decoder runs, and NetFlag is
                // left as it was for a later reply.
                if (outBuf.DataLen > 0)
                {
                    // The flag is used up by the first reply that has data, so only one reply per
                    // request is read with a three-byte ID.
                    if (form1.NetFlag)
                    {
                        form1.NetFlag = false;
                        if (inBuf.Length > j + 3)
                        {
                            outBuf.DATA_ID = new byte[3];
                            for (i = 0; i < 3; i++)
                            {
                                // The 0x33 offset is removed with byte wrap-around. For example,
                                // 0x32 becomes 0xFF and 0x33 becomes 0x00.
                                outBuf.DATA_ID[i] = (byte)(inBuf[j++] - 0x33);
                            }
                        }
                    }
                    else
                    {
                        if (inBuf.Length > j + 4)
                        {
                            outBuf.DATA_ID = new byte[4];
                            for (i = 0; i < 4; i++)
                            {
                                outBuf.DATA_ID[i] = (byte)(inBuf[j++] - 0x33);
                            }
                        }
                    }
                    // Reversal restores the order used in the requests. For example, the wire
                    // bytes 32 33 B5 37 give FF 00 82 04 after the offset is removed, then 04 82
                    // 00 FF, which byteToHexStr turns into the ID string.
                    Array.Reverse(outBuf.DATA_ID);
                    string dataId = SdkCommon.byteToHexStr(outBuf.DATA_ID);
                    // Only the asset-number ID can use the layout with password and operator code.
                    // It does so only while ActiveassetNo is set; every other ID uses the plain
                    // layout.
                    if (dataId == "0400140D")
                    {
                        if (form1.ActiveassetNo)
                        {
                            AnalysisCIPHER(1, ref outBuf, inBuf, ref j, len);
                        }
                        else
                        {
                            AnalysisCIPHER(2, ref outBuf, inBuf, ref j, len);
                        }
                    }
                    else
                    {
                        AnalysisCIPHER(2, ref outBuf, inBuf, ref j, len);
                    }
                }

                // The checksum covers the frame from the first 0x68 to the end of its L data bytes.
                for (i = frameStart; i < frameStart + 10 + len; i++)
                {
                    cs += inBuf[i];
                }
                // The checksum byte is stored for the caller; a mismatch gives false.
                outBuf.CheckSum = inBuf[j];
                // Example: with frameStart 2 and len 4, the sum covers indexes 2 to 15 and is
                // compared with the byte at index 16.
                if (cs != inBuf[frameStart + 10 + len])
                {
                    outBuf.CheckSum = inBuf[j];
                    return false;
                }
                // On success, j has been moved by AnalysisCIPHER to the byte after the data, which
                // is the checksum when len matches the frame.
                outBuf.CheckSum = inBuf[j];
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, such as an index past the end of a short buffer, is reported, and
                // the frame is treated as rejected.
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议解析异常: " + ex.Message);
                return false;
            }
        }
        private void AnalysisCIPHER(int type, ref FrameFormat outBuf, byte[] inBuf, ref int j, int len)
        {
            // Reads the data field after the ID and moves j, passed by reference, past it, so
            // Analysis finds the checksum next. Type 1 reads 4 password bytes and 4 operator bytes
            // first, then len − 12 data bytes. For example, len 36 leaves 24 bytes, the size of an
            // asset number.
            if (type == 1)
            {
                for (int i = 0; i < 4; i++)
                {
                    outBuf.CIPHER[i] = (byte)(inBuf[j++] - 0x33);
                }
                for (int i = 0; i < 4; i++)
                {
                    outBuf.operator_Code[i] = (byte)(inBuf[j++] - 0x33);
                }
                for (int i = 0; i < len - 12; i++)
                {
                    outBuf.Data[i] = (byte)(inBuf[j++] - 0x33);
                }
            }
            else
            {
                // All data after the data ID (4 bytes, or 3 for dual-mode replies)
                for (int i = 0; i < len - outBuf.DATA_ID.Length; i++)
                {
                    // The count uses the length of DATA_ID. For example, len 6 with a three-byte
                    // ID reads 3 bytes, and with a four-byte ID reads 2.
                    outBuf.Data[i] = (byte)(inBuf[j++] - 0x33);
                }
            }
        }
        //根据数据标识解析数据域
        public void AnalysisDataByDataId(string dataId, byte[] Data)
        {
            try
            {
                // Matching is exact and case-sensitive against uppercase hex strings, so the ID
                // string must be built the same way. IDs not listed here are ignored without any
                // message.
                switch (dataId)
                {
                    case "048200FF"://查询版本信息
                        AnalysisEditionInfo(Data);
                        break;
                    case "04820000"://查询厂商代码
                        AnalysisVendorCode(Data);
                        break;
                    case "04820001"://查询软件版本信息
                        AnalysisSoftVersioninfo(Data);
                        break;
                    case "04820002"://查询bootloader版本
                        AnalysisBootLoaderVersion(Data);
                        break;
                    case "04820005"://芯片厂商代码搜索
                        AnalysisChipManu(Data);
                        break;
                    case "04820006"://查询固件发布日期(模块)
                        AnalysisRomsPostsData(Data);
                        break;
                    case "04820008"://读取MAC地址
                        AnalysisMACAddress(Data);
                        break;
                    case "04820009"://查询硬件版本信息(模块)
                        AnalysisHardwareVersionInfo(Data);
                        break;
                    case "0482000A"://查询硬件发布日期(模块)
                        AnalysisHardwarePublishData(Data);
                        break;
                    case "0482000B"://查询软件版本号(芯片)
                        AnalysisSoftwareVersionNum(Data);
                        break;
                    case "0482000C"://查询软件发布日期(芯片)
                        AnalysisSoftwarePublishData(Data);
                        break;
                    case "0482000D"://查询硬件版本号(芯片)
                        AnalysisHardwareVersionNum(Data);
                        break;
                    case "0482000E"://查询硬件发布日期(芯片)
                        AnalysisHardwarePublishDataRead(Data);
                        break;
                    case "0482000F"://查询应用程序版本号
                        AnalysisApplicationVersionNum(Data);
                        break;
                    case "0482AA01":
                        AnalysisProductForm(Data);    //产品形态
                        break;
                    case "0400140D"://读取资产编号
                        AnalysisAssetNo(Data);
                        break;
                    case "04830101":
                        AnalysisPhaseSearch(Data);//相位查询
                        break;
                    case "04820501":
                        AnalysisResetpin(Data);//复位引脚
                        break;
                    case "04820101":
                        AnalysisBuildNo(Data);//读取内部版本号
                        break;
                    case "04820201":
                        AnalysisVoltageNum(Data);//读取电压值
                        break;
                    case "04820301":
                        AnalysisEVENTStatus(Data);//读取EVENT脚状态
                        break;
                    case "0400140E":
                        AnalysisReadChipId(Data);
                        break;
                    case "04000705":
                        // This ID is not decoded. Instead, a frame with control code 0x9F and no
                        // data is sent at once to the address in the text box, with an empty
                        // display label.
                        FrameFormat frameFormat = new FrameFormat();
                        byte[] nodeAddressArr = SdkCommon.strToHexByte(form1.txt_address.Text.PadLeft(12, '0'));
                        frameFormat.addr = nodeAddressArr;
                        frameFormat.ctr_Code = 0x9F;
                        frameFormat.DataLen = 0x00;
                        Framing(frameFormat, "");
                        break;
                    case "7EFF1300":    //STA频段
                        AnalysisSTABand(Data);
                        break;
                    // The three-byte dual-mode IDs share this switch. They are only produced when
                    // NetFlag was set as the reply was parsed.
                    case "0DCCCC":  //双模读取版本信息
                        AnalysisEditionInfoZW(Data);
                        break;
                    case "04CCCC":  //双模读取芯片ID
                        AnalysisReadChipIdZW(Data);
                        break;
                    case "07CCCC":  //双模读取模块ID
                        AnalysisModuleIDZW(Data);
                        break;
                    case "12CCCC":  //双模读取产品序列号
                        AnalysisProductNumZW(Data);
                        break;              
                }
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议根据数据标识解析数据域异常：" + ex.Message);
            }
        }
        //读取版本信息
        private void AnalysisEditionInfo(byte[] info)
        {
            try
            {
                // A new record is created on every call, so fields missing from a short reply stay
                // at their defaults and are not carried over from an earlier reply.
                classDTByDataId.Id_048200FF = new ClassDTByDataId.DataId_048200FF();
                // ToArray makes a copy, so anything Basic_analysis does to b through its ref
                // parameter leaves the caller's Data array untouched. A null info is passed on as
                // null.
                byte[] b = info != null ? info.ToArray() : null;
                byte[] tempData = null;
                // Each call asks Basic_analysis for a byte count and runs the delegate on
                // tempData. The counts, in order, are 2, 2, 1, 2, 3, 6, 2, 3, 2, 3, 2, 3 and 2,
                // which add up to 33.
                SdkCommon.Basic_analysis(ref b, ref tempData, 2, delegate
                {
                    Array.Reverse(tempData);
                    classDTByDataId.Id_048200FF.VendorCode = SdkCommon.GetAsciiStringByBuffer(tempData);
                });
                SdkCommon.Basic_analysis(ref b, ref tempData, 2, delegate
                {
                    Array.Reverse(tempData);
                    classDTByDataId.Id_048200FF.SoftVersioninfo = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);

                });
                SdkCommon.Basic_analysis(ref b, ref tempData, 1, delegate
                {
                    Array.Reverse(tempData);
                    classDTByDataId.Id_048200FF.Version = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                });
                SdkCommon.Basic_analysis(ref b, ref tempData, 2, delegate
                {
                    Array.Reverse(tempData);
                    classDTByDataId.Id_048200FF.ChipManu = SdkCommon.GetAsciiStringByBuffer(tempData);
                });
                SdkCommon.Basic_analysis(ref b, ref tempData, 3, delegate
                {
                    Array.Reverse(tempData);
                    // The three-byte date fields are formatted with 10 instead of 16. The version
                    // and address fields use 16.
                    classDTByDataId.Id_048200FF.RomsPostsData = SdkCommon.ByteArrayToString(tempData, 10, string.Empty);

                });
                SdkCommon.Basic_analysis(ref b, ref tempData, 6, delegate
                {
                    Array.Reverse(tempData);
                    classDTByDataId.Id_048200FF.MACAddress = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);

                });
                SdkCommon.Basic_analysis(ref b, ref tempData, 2, delegate
                {
                    Array.Reverse(tempData);
                    classDTByDataId.Id_048200FF.HardWareInfo = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);

                });
                SdkCommon.Basic_analysis(ref b, ref tempData, 3, delegate
                {
                    Array.Reverse(tempData);
                    classDTByDataId.Id_048200FF.HardPostsData = SdkCommon.ByteArrayToString(tempData, 10, string.Empty);

                });
                SdkCommon.Basic_analysis(ref b, ref tempData, 2, delegate
                {
                    Array.Reverse(tempData);
                    classDTByDataId.Id_048200FF.SoftVersionNo = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);

                });
                SdkCommon.Basic_analysis(ref b, ref tempData, 3, delegate
                {
                    Array.Reverse(tempData);
                    classDTByDataId.Id_048200FF.SoftPostsData = SdkCommon.ByteArrayToString(tempData, 10, string.Empty);

                });
                SdkCommon.Basic_analysis(ref b, ref tempData, 2, delegate
                {
                    Array.Reverse(tempData);
                    classDTByDataId.Id_048200FF.HardWareVersionNo = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);

                });
                SdkCommon.Basic_analysis(ref b, ref tempData, 3, delegate
                {
                    Array.Reverse(tempData);
                    classDTByDataId.Id_048200FF.HardWarePostsData = SdkCommon.ByteArrayToString(tempData, 10, string.Empty);

                });
                SdkCommon.Basic_analysis(ref b, ref tempData, 2, delegate
                {
                    Array.Reverse(tempData);
                    classDTByDataId.Id_048200FF.Applicationversion = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);

                });
                // The whole record goes to the form in one call, after every field has been
                // attempted.
                form1.SearchVersionInfo(classDTByDataId.Id_048200FF);
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议解析版本数据域异常: " + ex.Message);
            }

        }
        //厂商代码
        private void AnalysisVendorCode(byte[] info)
        {
            try
            {
                // Two bytes are reversed and read as ASCII. VendorCode starts empty, so the text
                // box is cleared unless the delegate runs.
                byte[] b = info != null ? info.ToArray() : null;
                byte[] tempData = null;
                string VendorCode = string.Empty;
                SdkCommon.Basic_analysis(ref b, ref tempData, 2, delegate {
                    Array.Reverse(tempData);
                    VendorCode = SdkCommon.GetAsciiStringByBuffer(tempData);
                });
                form1.txt_VendorCode.Text = VendorCode;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取厂商代码解析数据域异常: " + ex.Message);
            }

        }
        //软件版本信息
        private void AnalysisSoftVersioninfo(byte[] info)
        {
            try
            {
                // Two bytes are reversed and formatted with 16 for the software-version box.
                byte[] b = info != null ? info.ToArray() : null;
                byte[] tempData = null;
                string SoftVersioninfo = string.Empty;
                SdkCommon.Basic_analysis(ref b, ref tempData, 2, delegate {
                    Array.Reverse(tempData);
                    SoftVersioninfo = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                });
                form1.txt_SoftInfo.Text = SoftVersioninfo;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取软件版本信息解析数据域异常: " + ex.Message);
            }
        }

        //Bootloader
        private void AnalysisBootLoaderVersion(byte[] info)
        {
            try
            {
                // A single byte is formatted with 16. Reversing one byte changes nothing, but the
                // pattern matches the other decoders.
                byte[] b = info != null ? info.ToArray() : null;
                byte[] tempData = null;
                string BootloaderVersion = string.Empty;
                SdkCommon.Basic_analysis(ref b, ref tempData, 1, delegate {
                    Array.Reverse(tempData);
                    BootloaderVersion = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                });
                form1.txt_BootloaderNum.Text = BootloaderVersion;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取Bootloader版本号解析数据域异常: " + ex.Message);
            }
        }
        //芯片厂商代码搜索
        private void AnalysisChipManu(byte[] info)
        {
            try
            {
                // Two bytes are reversed and read as ASCII text.
                byte[] b = info != null ? info.ToArray() : null;
                byte[] tempData = null;
                string ChipManu = string.Empty;
                SdkCommon.Basic_analysis(ref b, ref tempData, 2, delegate {
                    Array.Reverse(tempData);
                    ChipManu = SdkCommon.GetAsciiStringByBuffer(tempData);
                });
                form1.txt_BootloaderNum.Text = ChipManu;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取芯片厂商代码解析数据域异常: " + ex.Message);
            }
        }
        //查询固件发布日期(模块)
        private void AnalysisRomsPostsData(byte[] info)
        {
            try
            {
                // Three bytes are reversed and formatted with 10, like the date fields in
                // AnalysisEditionInfo.
                byte[] b = info != null ? info.ToArray() : null;
                byte[] tempData = null;
                string RomsPostsData = string.Empty;
                SdkCommon.Basic_analysis(ref b, ref tempData, 3, delegate {
                    Array.Reverse(tempData);
                    RomsPostsData = SdkCommon.ByteArrayToString(tempData, 10, string.Empty);
                });
                form1.txt_RomsPostsData.Text = RomsPostsData;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议查询固件发布日期(模块)解析数据域异常: " + ex.Message);
            }

        }
        //读取MAC地址
        private void AnalysisMACAddress(byte[] info)
        {
            try
            {
                // Six bytes are reversed and formatted with 16 and no separator.
                byte[] b = info != null ? info.ToArray() : null;
                byte[] tempData = null;
                string MAC = string.Empty;
                SdkCommon.Basic_analysis(ref b, ref tempData, 6, delegate
                {
                    Array.Reverse(tempData);
                    MAC = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                });
                form1.txt_MACAddress.Text = MAC;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取MAC地址解析数据域异常: " + ex.Message);
            }

        }
        //查询硬件版本信息(模块)
        private void AnalysisHardwareVersionInfo(byte[] info)
        {
            try
            {
                // Two bytes are reversed and formatted with 16 for the module hardware-version
                // box.
                byte[] b = info != null ? info.ToArray() : null;
                byte[] tempData = null;
                string hardwareVersion = string.Empty;
                SdkCommon.Basic_analysis(ref b, ref tempData, 2, delegate {
                    Array.Reverse(tempData);
                    hardwareVersion = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                });
                form1.txt_HardwareVersionInfo.Text = hardwareVersion;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取硬件版本信息(模块)解析数据域异常: " + ex.Message);
            }
        }
        //查询硬件发布日期(模块)
        private void AnalysisHardwarePublishData(byte[] info)
        {
            try
            {
                // Three bytes are reversed and formatted with 10 for the module hardware-date box.
                byte[] b = info != null ? info.ToArray() : null;
                byte[] tempData = null;
                string hardwarePublish = string.Empty;
                SdkCommon.Basic_analysis(ref b, ref tempData, 3, delegate {
                    Array.Reverse(tempData);
                    hardwarePublish = SdkCommon.ByteArrayToString(tempData, 10, string.Empty);
                });
                form1.txt_HardwarePublishData.Text = hardwarePublish;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取硬件发布日期(模块)解析数据域异常: " + ex.Message);
            }
        }
        //查询软件版本号(芯片)
        private void AnalysisSoftwareVersionNum(byte[] info)
        {
            try
            {
                // Two bytes are reversed and formatted with 16 for the chip software-version box.
                byte[] b = info != null ? info.ToArray() : null;
                byte[] tempData = null;
                string SoftVersionNo = string.Empty;
                SdkCommon.Basic_analysis(ref b, ref tempData, 2, delegate {
                    Array.Reverse(tempData);
                    SoftVersionNo = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                });
                form1.txt_SoftwareVersionNum.Text = SoftVersionNo;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取软件版本号(芯片)解析数据域异常: " + ex.Message);
            }
        }
        //查询软件发布日期(芯片)
        private void AnalysisSoftwarePublishData(byte[] info)
        {
            try
            {
                // Three bytes are reversed and formatted with 10 for the chip software-date box.
                byte[] b = info != null ? info.ToArray() : null;
                byte[] tempData = null;
                string SoftPublishData = string.Empty;
                SdkCommon.Basic_analysis(ref b, ref tempData, 3, delegate {
                    Array.Reverse(tempData);
                    SoftPublishData = SdkCommon.ByteArrayToString(tempData, 10, string.Empty);
                });
                form1.txt_SoftwarePublishData.Text = SoftPublishData;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取软件版本号(芯片)解析数据域异常: " + ex.Message);
            }
        }
        //查询硬件版本号(芯片)
        private void AnalysisHardwareVersionNum(byte[] info)
        {
            try
            {
                // Two bytes are reversed and formatted with 16 for the chip hardware-version box.
                byte[] b = info != null ? info.ToArray() : null;
                byte[] tempData = null;
                string HardWareVersionNo = string.Empty;
                SdkCommon.Basic_analysis(ref b, ref tempData, 2, delegate {
                    Array.Reverse(tempData);
                    HardWareVersionNo = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                });
                form1.txt_HardwareVersionNum.Text = HardWareVersionNo;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取硬件版本号(芯片)解析数据域异常: " + ex.Message);
            }
        }
        //查询硬件发布日期(芯片)
        private void AnalysisHardwarePublishDataRead(byte[] info)
        {
            try
            {
                // Three bytes are reversed and formatted with 10. The catch below shows a message
                // without the exception text.
                byte[] b = info != null ? info.ToArray() : null;
                byte[] tempData = null;
                string HardWarePostsData = string.Empty;
                SdkCommon.Basic_analysis(ref b, ref tempData, 3, delegate {
                    Array.Reverse(tempData);
                    HardWarePostsData = SdkCommon.ByteArrayToString(tempData, 10, string.Empty);
                });
                form1.txt_SetHardwarePublishData.Text = HardWarePostsData;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取硬件发布日期(芯片)解析数据域异常");
            }
        }
        //查询应用程序版本号
        private void AnalysisApplicationVersionNum(byte[] info)
        {
            try
            {
                // Two bytes are reversed and formatted with 16 for the application-version box.
                byte[] b = info != null ? info.ToArray() : null;
                byte[] tempData = null;
                string Applicationversion=string.Empty;
                SdkCommon.Basic_analysis(ref b, ref tempData, 2, delegate {
                    Array.Reverse(tempData);
                    Applicationversion = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                });
                form1.txt_ApplicationVersionNum.Text = Applicationversion;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取应用程序版本号解析数据域异常: " + ex.Message);
            }
        }
        //读取产品形态
        private void AnalysisProductForm(byte[] info)
        {
            try {
                byte[] b = info != null ? info.ToArray() : null;
                byte[] tempData = null;
                string productForm = string.Empty;
                // The byte is turned into decimal text and mapped back: 1 becomes "0", 2 becomes
                // "1" and 4 becomes "2", the reverse of SetProductForm's codes. Any other value is
                // passed on as its own decimal text, for example 8 as "8".
                SdkCommon.Basic_analysis(ref b, ref tempData, 1, delegate {
                    Array.Reverse(tempData);
                    productForm = tempData[0].ToString();
                    switch (productForm)
                    {
                        case "1":
                            productForm = "0";
                            break;
                        case "2":
                            productForm = "1";
                            break;
                        case "4":
                            productForm = "2";
                            break;
                    }
                });
                // productForm stays empty unless the delegate runs, and the form receives it
                // either way.
                form1.ReadProductForm(productForm);
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取产品形态解析数据域异常: " + ex.Message);
            }
        }
        //读取资产编号
        private void AnalysisAssetNo(byte[] info) 
        {
            try 
            {
                byte[] b = info != null ? info.ToArray() : null;
                byte[] tempData = null;
                string AssetNo = string.Empty;
                // The 24 bytes are reversed, turned into a hex string and then into ASCII, and
                // spaces are removed. This is the reverse of SetAssetNo's AsciiToHEX step.
                SdkCommon.Basic_analysis(ref b, ref tempData, 24, delegate {
                    Array.Reverse(tempData);
                    AssetNo = SdkCommon.ToHexStrFromByte(tempData);
                    AssetNo= SdkCommon.HexStringToASCII(AssetNo);
                    AssetNo = AssetNo.Replace(" ","");
                });
                form1.SearchAssetNo(AssetNo);
                // A confirm frame goes out only while ActiveassetNo is set, which SearchAssetNo
                // clears before its request. So a reply to that query is not confirmed, while
                // other 0400140D frames are.
                if (form1.ActiveassetNo)
                {
                    SendEnter();
                }
                // Sets the flag again after any asset-number reply, unless the baud-rate combo box
                // has index 1 selected. Later 0400140D frames then use the password-and-operator
                // layout in Analysis.
                if (form1.comboBaudrate.SelectedIndex != 1)
                {
                    form1.ActiveassetNo = true;
                }
                
            }
            catch (Exception ex) 
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取资产编号解析数据域异常: " + ex.Message);
            }
        }
        //读取相位
        private void AnalysisPhaseSearch(byte[] info) 
        {
            try 
            {
                byte[] b = info != null ? info.ToArray() : null;
                byte[] tempData = null;
                string phase = string.Empty;
                // Two bytes are reversed and formatted with 16 before being passed to the form.
                SdkCommon.Basic_analysis(ref b, ref tempData, 2, delegate {
                    Array.Reverse(tempData);
                    phase = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                });
                form1.ReadPhase(phase);
            }
            catch (Exception ex) 
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议相位查询解析数据域异常: "+ex.Message);
            }
        }
        //读取复位引脚
        private void AnalysisResetpin(byte[] info) 
        {
            try 
            {
                byte[] b = info != null ? info.ToArray() : null;
                byte[] tempData = null;
                string Resetpin = string.Empty;
                SdkCommon.Basic_analysis(ref b, ref tempData, 1, delegate {
                    Array.Reverse(tempData);
                    // The single byte is passed on as decimal text, for example 1 as "1".
                    Resetpin = tempData[0].ToString();
                });
                form1.ReadResetpin(Resetpin);
            }
            catch (Exception ex) 
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议复位引脚回复报文解析数据域异常: "+ex.Message);
            }
        }
        //读取内部版本号
        private void AnalysisBuildNo(byte[] info) 
        {
            try
            {
                byte[] b = info != null ? info.ToArray() : null;
                byte[] tempData = null;
                string Buildno = string.Empty;
                // The 17 bytes are not reversed. They go through a hex string into ASCII, and
                // spaces are removed.
                SdkCommon.Basic_analysis(ref b, ref tempData, 17, delegate {
                    string temp = SdkCommon.ToHexStrFromByte(tempData);
                    Buildno = SdkCommon.HexStringToASCII(temp);
                    Buildno = Buildno.Replace(" ","");
                });
                form1.SearchBuildNo(Buildno);
                
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取内部版本号解析数据域异常: " + ex.Message);
            }

        }
        //读取电压值
        private void AnalysisVoltageNum(byte[] info) 
        {
            try
            {
                byte[] b = info != null ? info.ToArray() : null;
                byte[] tempData = null;
                string Voltage = string.Empty;
                // Two bytes are reversed and formatted with 16. No scaling is applied here.
                SdkCommon.Basic_analysis(ref b, ref tempData, 2, delegate {
                    Array.Reverse(tempData);
                    Voltage = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                });
                form1.SearchVoltage(Voltage);

            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取电压值解析数据域异常: " + ex.Message);
            }

        }
        //读取EVENT脚状态
        private void AnalysisEVENTStatus(byte[] info) 
        {
            try
            {
                byte[] b = info != null ? info.ToArray() : null;
                byte[] tempData = null;
                string EVENT = string.Empty;
                SdkCommon.Basic_analysis(ref b, ref tempData, 1, delegate {
                    Array.Reverse(tempData);
                    // Zero shows as "低电平" and any other value as "高电平".
                    EVENT = tempData[0] == 0 ? "低电平" : "高电平";
                });
                form1.ReadEVENTStatus(EVENT);

            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取脚状态解析数据域异常: " + ex.Message);
            }
        }
        //读取功率
        private void AnalysisReadPower(byte[] info) 
        {
            try 
            {
                byte[] b = info != null ? info.ToArray() : null;
                byte[] tempData = null;
                string Power = string.Empty;
                SdkCommon.Basic_analysis(ref b, ref tempData, 2, delegate {
                    Array.Reverse(tempData);
                    Power = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                });
            }
            catch (Exception ex) 
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取功率解析数据域异常: " + ex.Message);
            }
        }
        //读取芯片ID
        private void AnalysisReadChipId(byte[] info) 
        {
            try
            {
                byte[] b = info != null ? info.ToArray() : null;
                byte[] tempData = null;
                string ChipId = string.Empty;

                // The 24 bytes are reversed and formatted with 16 and no separator, giving up to
                // 48 hex characters.
                SdkCommon.Basic_analysis(ref b, ref tempData, 24, delegate {
                    Array.Reverse(tempData);
                    ChipId = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);

                });
                form1.SearchChipId(ChipId);
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取芯片ID解析数据域异常: " + ex.Message);
            }
        }
        //读取STA频段
        private void AnalysisSTABand(byte[] info) {
            try
            {
                byte[] b = info != null ? info.ToArray() : null;
                byte[] tempData = null;
                int band=0;
                // The single byte is passed as an int with no reversal or text conversion, so
                // ReadSTABand receives the raw value 0 to 255.
                SdkCommon.Basic_analysis(ref b, ref tempData, 1, delegate {
                    band = tempData[0];
                });
                form1.ReadSTABand(band); 
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取STA频段解析数据域异常: " + ex.Message);
            }
        }
        //双模读取版本信息
        private void AnalysisEditionInfoZW(byte[] info)
        {
            try
            {
                byte[] b = info != null ? info.ToArray() : null;
                byte[] tempData = null;
                // Nine fields are requested in a fixed order, three of 5 bytes and six of 4 bytes,
                // 39 bytes in all. Each is reversed and formatted with 16 straight into a form
                // label.
                SdkCommon.Basic_analysis(ref b, ref tempData, 5, delegate {
                    Array.Reverse(tempData);
                    form1.lb_ZWBootVersion.Text= SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                });
                SdkCommon.Basic_analysis(ref b, ref tempData, 5, delegate {
                    Array.Reverse(tempData);
                    form1.lb_ZWBootloader.Text= SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                });
                SdkCommon.Basic_analysis(ref b, ref tempData, 5, delegate {
                    Array.Reverse(tempData);
                    form1.lb_ZWPatch.Text= SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                });
                SdkCommon.Basic_analysis(ref b, ref tempData, 4, delegate {
                    Array.Reverse(tempData);
                    form1.lb_CPU1NMData.Text= SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                });
                SdkCommon.Basic_analysis(ref b, ref tempData, 4, delegate {
                    Array.Reverse(tempData);
                    form1.lb_CPU1NM.Text = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                });
                SdkCommon.Basic_analysis(ref b, ref tempData, 4, delegate {
                    Array.Reverse(tempData);
                    form1.lb_CPU1AppData.Text= SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                });
                SdkCommon.Basic_analysis(ref b, ref tempData, 4, delegate {
                    Array.Reverse(tempData);
                    form1.lb_CPU1App.Text= SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                });
                SdkCommon.Basic_analysis(ref b, ref tempData, 4, delegate {
                    Array.Reverse(tempData);
                    form1.lb_CPU0Data.Text= SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                });
                SdkCommon.Basic_analysis(ref b, ref tempData, 4, delegate {
                    Array.Reverse(tempData);
                    form1.lb_CPU0.Text= SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                });
                // Analysis has already cleared NetFlag when it read the 3-byte ID.
                form1.NetFlag = false;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议双模版本信息解析数据域异常: " + ex.Message);
            }
        }
        //双模读取芯片ID
        private void AnalysisReadChipIdZW(byte[] info) 
        {
            try
            {
                byte[] b = info != null ? info.ToArray() : null;
                byte[] tempData = null;
                SdkCommon.Basic_analysis(ref b, ref tempData, 24, delegate {
                    // The 24 bytes are formatted in the order received, with no reversal, unlike
                    // the four-byte-ID chip decoder.
                    form1.txt_ZWChipID.Text = SdkCommon.ByteArrayToString(tempData, 16, string.Empty);
                });
                form1.NetFlag = false;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取双模芯片ID解析数据域异常: " + ex.Message);
            }

        }
        //双模读取模块ID
        private void AnalysisModuleIDZW(byte[] info)
        {
            try
            {
                byte[] b = info != null ? info.ToArray() : null;
                byte[] tempData = null;
                // Twelve bytes are reversed and formatted with 16, separated by spaces.
                // SetModuleID removes spaces before sending, so this text can be fed back to it.
                SdkCommon.Basic_analysis(ref b, ref tempData, 12, delegate {
                    Array.Reverse(tempData);
                    form1.txt_ZWModuleID.Text = SdkCommon.ByteArrayToString(tempData, 16, " ");
                });
                form1.NetFlag = false;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议双模读取模块ID解析数据域异常: "+ex.Message);
            }
        }
        //双模读取产品序列号
        private void AnalysisProductNumZW(byte[] info)
        {
            try
            {
                byte[] b = info != null ? info.ToArray() : null;
                byte[] tempData = null;
                // Thirteen bytes are reversed and shown space-separated. SetProductNum removes
                // spaces and pads to 26 characters, which matches these 13 bytes.
                SdkCommon.Basic_analysis(ref b, ref tempData, 13, delegate {
                    Array.Reverse(tempData);
                    form1.txt_ProductNum.Text = SdkCommon.ByteArrayToString(tempData, 16, " ");
                });
                form1.NetFlag = false;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取双模产品序列号解析数据域异常: " + ex.Message);
            }
        }


    }
}
