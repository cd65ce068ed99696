/*
 * Exercises the tooling mode against an answer table keyed by data identifiers. Reads must land in
 * their text boxes, and writes must carry the meter address, password, operator code and value. An
 * empty address and a closed port must both be handled. Sent frames are checked byte by byte,
 * including the 0x33 offset applied to the data field.
 */
using System;
using System.Linq;
using Xunit;
using static MeterReading.Tests.FormHost;
using static MeterReading.Tests.ModuleHost;

namespace MeterReading.Tests
{
    public class ToolingTests
    {
        /// <summary>
        /// Most keys are four-byte identifiers; 04CCCC is three bytes, matching the dual-mode chip
        /// ID reply described below.
        /// </summary>
        private const string Table =
            "04820000 = 42 41\n" +
            "048200FF = 42 41 02 01 10 44 43 0F 0A 18 66 55 44 33 22 11 00 01 0F 0A 18 03 02 0F 0A 18 01 01 0F 0A 18 05 01\n" +
            "04820008 = 66 55 44 33 22 11\n" +
            "0482AA01 = 01\n" +
            "0400140D = 31 30 30 30 30 30 30 30 30 30 30 30 30 30 30 30 30 30 30 30 30 30 53 41\n" +
            "04CCCC = 00 01 02 03 04 05 06 07 08 09 0A 0B 0C 0D 0E 0F 10 11 12 13 14 15 16 17\n";

        [Fact]
        public void ReadsShowEachValueInItsBox()
        {
            XtraForm1 form = Connect("工装", Table);
            // The tooling page must be among the enabled tabs before any button is pressed.
            Assert.True(WaitFor(() => form.xtraTabControl1.Enabled && form.xtraTabControl1.TabPages.Contains(form.pageTooling)), Ui(() => form.richTextBoxMsg.Text));
            Ui(() => form.txt_address.Text = "000000000001");
            Press("读双模版本信息");                                            // 模块否认：之后的应答仍按4字节数据标识解析
            Press("读厂商代码");
            Assert.True(WaitFor(() => form.txt_VendorCode.Text == "AB"), form.richTextBoxMsg.Text);
            Press("读版本信息");
            Assert.True(WaitFor(() => form.txt_SoftwareVersionNum.Text == "0203" && form.txt_ChipVendorCode.Text == "CD"), Ui(() => form.txt_SoftwareVersionNum.Text + "|" + form.txt_ChipVendorCode.Text + form.richTextBoxMsg.Text));
            Press("读MAC地址");
            // Separators are stripped, so only the twelve hex digits are compared.
            Assert.True(WaitFor(() => form.txt_MACAddress.Text.Replace(":", "") == "112233445566"), Ui(() => form.txt_MACAddress.Text));
            Press("读产品形态");
            Assert.True(WaitFor(() => form.cmb_ProductForm.Text == "单相"));
            Press("读资产编号");
            Assert.True(WaitFor(() => form.txt_AssetNo.Text == "AS0000000000000000000001"), Ui(() => form.txt_AssetNo.Text + form.richTextBoxMsg.Text));
            Press("读双模芯片ID");                                              // 双模应答：3字节数据标识，24字节芯片ID
            Assert.True(WaitFor(() => form.txt_ZWChipID.Text == "000102030405060708090A0B0C0D0E0F1011121314151617"), Ui(() => form.txt_ZWChipID.Text));
        }

        [Fact]
        public void WritesCarryAddressPasswordOperatorAndValue()
        {
            XtraForm1 form = Connect("工装", Table);
            Ui(() =>
            {
                form.txt_address.Text = "112233445566";
                form.txt_Password.Text = "12345678";
                form.txt_OperatorCode.Text = "87654321";
                form.txt_AssetNo.Text = "AS0000000000000000000002";
                // 44 repeats of 16 characters give 704 characters, cut down to 692 hex characters,
                // which the two-part write sends in two frames.
                form.txt_ZWChipID.Text = string.Concat(Enumerable.Repeat("0123456789ABCDEF", 44)).Substring(0, 692);
            });
            Press("写资产编号");
            Press("写双模芯片ID(两段)");
            Assert.True(WaitFor(() => form.richTextBoxMsg.Text.Contains("设置芯片ID第二段")));

            byte[] asset = Sent("设置资产编号");
            // Bytes 1 to 6 hold the 12-digit address in reverse byte order: 112233445566 goes out
            // as 66 55 44 33 22 11.
            Assert.Equal(new byte[] { 0x66, 0x55, 0x44, 0x33, 0x22, 0x11 }, asset.Skip(1).Take(6).ToArray());
            // Byte 9 is the data length and the data starts at byte 10. Each data byte is sent
            // plus 0x33, so subtracting 0x33 restores it.
            byte[] data = asset.Skip(10).Take(asset[9]).Select(b => (byte)(b - 0x33)).ToArray();
            // The identifier 0400140D appears reversed as 0D 14 00 04, followed by the password
            // and then the operator code.
            Assert.Equal(Dlt645Tests.Hex("0D140004 12345678 87654321"), data.Take(12).ToArray());
            // The asset number follows as ASCII characters in reverse order.
            Assert.Equal("AS0000000000000000000002", new string(data.Skip(12).Reverse().Select(b => (char)b).ToArray()));

            byte[] first = Sent("设置芯片ID第一段");
            byte[] second = Sent("设置芯片ID第二段");
            // Both halves of the chip ID go to the same six address bytes.
            Assert.Equal(first.Skip(1).Take(6), second.Skip(1).Take(6));
            Assert.Equal(new byte[] { 0x66, 0x55, 0x44, 0x33, 0x22, 0x11 }, second.Skip(1).Take(6).ToArray());
        }
    
        [Fact]
        public void EmptyAddressIsPaddedAndClosedPortShowsError()
        {
            XtraForm1 form = Connect("工装", Table);
            Ui(() => form.txt_address.Text = "");
            Press("读厂商代码");
            // An empty address is padded to six zero bytes between the two 0x68 start bytes.
            Assert.Equal(Dlt645Tests.Hex("68 00 00 00 00 00 00 68"), Sent("查询厂商代码").Take(8).ToArray());

            // Clicking connect while the port is open closes it.
            Ui(() => form.btnConnect.PerformClick());
            Assert.False(Ui(() => form.serialPort.IsOpen));
            // Calls the read directly on the UI thread with the port closed; the message pane must
            // then report the closed port.
            Ui(() => form.FramingAndParseObj.SearchVendorCode("000000000001"));
            Assert.True(WaitFor(() => form.richTextBoxMsg.Text.Contains("串口未打开")));
        }
    }
}
