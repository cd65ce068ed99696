/*
 * Exercises the main form's 376.2 features end to end. Each test connects with its own answer
 * table for the external module program, presses buttons as a user would, and waits on the form's
 * panes, grids and tables for the decoded replies. Connected prepends an AFN03F4 answer so the
 * concentrator address arrives and the tabs enable. Up3762 and Frame3762 build frames for tests
 * that feed bytes straight into OnReceived or the protocol DLL. Sent recovers transmitted frames
 * from the message pane for byte-level checks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using MeterReading.帧格式;
using Xunit;
using static MeterReading.Tests.FormHost;
using static MeterReading.Tests.ModuleHost;

namespace MeterReading.Tests
{
    public class Gw3762Tests
    {
        /// <summary>
        /// 以376.2打开串口，模块应答主节点地址和 table 中的命令，等各页可用
        /// </summary>
        private static XtraForm1 Connected(string table = "")
        {
            // The AFN03F4 line always comes first, because the tabs enable only once that answer
            // arrives; extra table lines follow after the newline.
            XtraForm1 form = Connect("376.2", "AFN03F4 = 12 90 78 56 34 12\n" + table);
            Assert.True(WaitFor(() => form.xtraTabControl1.Enabled), Ui(() => form.richTextBoxMsg.Text));
            return form;
        }

        /// <summary>
        /// 模块发出的376.2上行帧：68 L C(上行) R(6) AFN DT 数据 CS 16
        /// </summary>
        private static byte[] Up3762(byte afn, int fn, string data)
        {
            // DT1 is the bit (fn-1) mod 8 and DT2 is (fn-1)/8. For example, F1 gives DT1 0x01 and
            // DT2 0, and F10 gives DT1 0x02 and DT2 1.
            return Frame3762(new byte[] { 0x83, 0, 0, 0, 0, 0, 0, afn, (byte)(1 << ((fn - 1) % 8)), (byte)((fn - 1) / 8) }.Concat(Dlt645Tests.Hex(data)).ToArray());
        }

        /// <summary>
        /// 376.2帧：68 L 控制域至数据 CS 16
        /// </summary>
        private static byte[] Frame3762(byte[] body)
        {
            // Length counts the whole frame: start byte, two length bytes, checksum and end byte
            // add 5 to the body. The checksum is the low byte of the sum of the body bytes only,
            // and the length is written low byte first.
            int n = body.Length + 5;
            return new byte[] { 0x68, (byte)n, (byte)(n >> 8) }.Concat(body).Concat(new[] { (byte)body.Sum(b => b), (byte)0x16 }).ToArray();
        }

        private static string Output(XtraForm1 form) => Ui(() => form.richTextBoxOutPut.Text);

        private static DataTable GwList(XtraForm1 form) => Ui(() => (DataTable)form.gridGw.DataSource);

        private static void AddNodes(params string[] addresses)
        {
            // Clearing first means AddNodes() with no arguments simply empties the archive.
            Press("清空档案");
            foreach (string address in addresses)
            {
                Ui(() => { MainForm.txt_address.Text = address; MainForm.txt_Value.Text = ""; });
                Press("添加节点");
            }
        }

        [Fact]
        public void ConnectShowsCcoAddressAndEnablesTabsOnlyOnTheAnswer()
        {
            XtraForm1 form = Connect("376.2", "");
            // With no AFN03F4 answer in the table, the failure text appears and the tabs stay
            // disabled.
            Assert.True(WaitFor(() => form.richTextBoxOutPut.Text.Contains("执行失败,信息类不存在")), Output(form));
            Assert.False(Ui(() => form.xtraTabControl1.Enabled));

            form = Connected();
            Assert.True(WaitFor(() => form.txt_CCOAddress.Text == "123456789012"));
            // 376.2 mode shows the Gw page and leaves the Csg page out.
            Assert.True(Ui(() => form.xtraTabControl1.TabPages.Contains(form.pageGw) && !form.xtraTabControl1.TabPages.Contains(form.pageCsg)));
        }

        [Fact]
        public void VersionQueryShowsVendorAndVersion()
        {
            XtraForm1 form = Connected("AFN03F1 = 42 41 44 43 15 10 24 05 01");
            Press("查询厂商代码和版本(AFN03F1)");
            // Checks both the dedicated text boxes and the summary line in the output pane.
            Assert.True(WaitFor(() => form.txt_GwVendorCode.Text == "AB" && form.txt_GwChipCode.Text == "CD" && form.txt_GwVersion.Text == "0105"
                && form.txt_CCOVersion.Text.Contains("版本:0105")), Output(form));
            Assert.Contains("厂商代码:AB", Output(form));
        }

        [Fact]
        public void NodeListArrivesInPagesIntoTheArchive()
        {
            XtraForm1 form = Connected("AFN10F2 = 02 00 01 [0+1] 00 00 00 00 00 F0 11");   // 2个节点，每页1个，地址=起始序号
            AddNodes();
            Ui(() => { form.txt_Start.Text = "1"; form.txt_Count.Text = "10"; });
            Press("读取从节点档案(AFN10F2)");
            // Three rows are expected: the concentrator address shown on connect stays first,
            // followed by the two reported nodes.
            Assert.True(WaitFor(() => form.dataTable.Rows.Count == 3), Output(form));
            Assert.Equal(new[] { "123456789012", "000000000001", "000000000002" }, Ui(() => form.dataTable.Rows.Cast<DataRow>().Select(r => r["ColumnAddress"].ToString()).ToArray()));
            Assert.Equal(2, Ui(() => form.dataTable.Rows[2]["ColumnProtocol"]));
            // With two nodes at one per page, the form must request a second page after the first,
            // giving two send lines.
            Assert.Equal(2, Ui(() => form.richTextBoxMsg.Lines.Count(l => l.Contains("发送读取从节点档案"))));

            // 手工添加：非十六进制地址不入档案，小写地址存为大写
            AddNodes("12345G", "0000000000ab");
            Assert.Contains("添加节点异常: 节点地址须为12位十六进制数", Ui(() => form.richTextBoxMsg.Text));
            Assert.Equal(new[] { "123456789012", "0000000000AB" }, Ui(() => form.dataTable.Rows.Cast<DataRow>().Select(r => r["ColumnAddress"].ToString()).ToArray()));
        }

        [Fact]
        public void TopologyAndPhasesFillTheListGrid()
        {
            XtraForm1 form = Connected(
                "AFN10F21 = 02 00 01 00 02 12 90 78 56 34 12 01 00 00 00 40 01 00 00 00 00 00 02 00 01 00 21\n" +
                "AFN10F31 = 01 00 01 00 01 01 00 00 00 00 00 01 00");
            Press("查询网络拓扑信息(AFN10F21)");
            Assert.True(WaitFor(() => form.lbl_GwList.Text == "网络拓扑信息：共2个节点"), Output(form));
            DataRow sta = GwList(form).Rows[1];
            // ItemArray follows the grid's column order; index 1 is the second node of the
            // topology reply.
            Assert.Equal(new object[] { "000000000001", "2", "1", "1", "2" }, sta.ItemArray);
            Press("查询相线信息(AFN10F31)");
            Assert.True(WaitFor(() => form.lbl_GwList.Text == "相线信息：共1个节点"), Output(form));
            Assert.Equal("000000000001", GwList(form).Rows[0]["地址"]);
            Assert.StartsWith("A相", (string)GwList(form).Rows[0]["相位"]);
        }

        [Fact]
        public void RegistrationSortsReportedNodesAndStops()
        {
            // Answers are chained with "then": the activation is confirmed, two nodes are reported
            // through AFN06F1, and AFN06F3 follows, after which the form must send the stop
            // command.
            XtraForm1 form = Connected("AFN11F5 = AFN00F1: FF FF 00 00 ; then AFN06F1 = 02 01 00 00 00 00 00 02 1A 00 03 00 00 00 00 00 02 1B 00 ; then AFN06F3 = 02");
            AddNodes("000000000001");
            Ui(() => form.txt_Value.Text = "10");
            Press("激活从节点主动注册(AFN11F5)");
            Assert.True(WaitFor(() => form.richTextBoxMsg.Text.Contains("发送终止从节点主动注册")), Output(form));
            Assert.True(WaitFor(() => form.richTextBoxOutPut.Text.Contains("档案中从节点未主动注册个数：0")), Output(form));
            string output = Output(form);
            Assert.Contains("= 档案中从节点主动注册个数：1\n", output);
            Assert.Contains("= 未在档案中从节点主动注册个数：1\n", output);
            Assert.Contains("从节点1序号:26", output);                       // 序号 0x001A
            Assert.Contains("下发确认帧", output);
            // Node 000000000001 is archived and reported, while 000000000003 was reported but is
            // not archived. After stopping, the flag is cleared and the route-status timer is
            // released.
            Assert.Equal(new[] { "000000000001" }, form.exist_list);
            Assert.Equal(new[] { "000000000003" }, form.nonexist_list);
            Assert.False(form.nodeEnrolls);
            Assert.Null(form.TimerRouteStatus);
        }

        [Fact]
        public void RegistrationEndsAtTheTimeoutWithTheLists()
        {
            // Only one report arrives and nothing stops registration, so the end must come from
            // the route-status timer.
            XtraForm1 form = Connected("AFN11F5 = AFN00F1: FF FF 00 00 ; then AFN06F1 = 01 03 00 00 00 00 00 02 01 00");
            AddNodes("000000000001");
            Ui(() => form.txt_Value.Text = "10");
            Press("激活从节点主动注册(AFN11F5)");
            Assert.True(WaitFor(() => form.richTextBoxOutPut.Text.Contains("从节点1序号:1")), Output(form));
            Ui(() => form.TimerRouteStatus.Interval = 100);                     // 不等10分钟
            // The archived node 000000000001 never reported and 000000000003 is outside the
            // archive, so both timeout counts are 1.
            Assert.True(WaitFor(() => form.richTextBoxOutPut.Text.Contains("注册超时，档案中从节点未主动注册个数：1")), Output(form));
            Assert.Contains("注册超时，未在档案中从节点主动注册个数：1", Output(form));
            Assert.True(WaitFor(() => form.richTextBoxMsg.Text.Contains("发送终止从节点主动注册")));
            Assert.False(form.nodeEnrolls);
        }

        [Fact]
        public void ReadingThroughTheCcoRecordsEachNode()
        {
            XtraForm1 form = Connected("AFN13F1 = 00 00 02 {645 67 45 23 01}\nAFNF1F1 = 02 {645/2 67 45 23 01}");
            AddNodes("000000000001", "000000000002");
            Ui(() => form.comboDataItem.Text = "00010000");
            Press("清空结果");
            Press("抄表(AFN13F1)");
            // Each node is read once per button, so two rows appear after AFN13F1 and four after
            // AFNF1F1, in node order.
            Assert.True(WaitFor(() => form.resultTable.Rows.Count == 2), Ui(() => form.richTextBoxMsg.Text));
            Press("抄表(AFNF1F1)");
            Assert.True(WaitFor(() => form.resultTable.Rows.Count == 4), Ui(() => form.richTextBoxMsg.Text));
            DataRow[] rows = Ui(() => form.resultTable.Rows.Cast<DataRow>().ToArray());
            Assert.Equal(new[] { "000000000001", "000000000002", "000000000001", "000000000002" }, rows.Select(r => r["表地址"]));
            Assert.All(rows, r => Assert.Contains("012345.67", (string)r["抄读结果"]));
            // Elapsed time is stored as text with an ms suffix, which is stripped before the range
            // check.
            Assert.All(rows, r => Assert.InRange(int.Parse(((string)r["抄读用时"]).Replace("ms", "")), 0, 5000));

            Ui(() => form.comboDataItem.Text = "04000101");                   // 日期及星期
            Press("抄表(AFN13F1)");
            Assert.True(WaitFor(() => form.resultTable.Rows.Count == 6), Ui(() => form.richTextBoxMsg.Text));
            // Row index 5 is the second node of the third read.
            Assert.Contains("01234567", Ui(() => (string)form.resultTable.Rows[5]["抄读结果"]));
        }

        [Fact]
        public void UpgradeSendsEachSegmentAfterTheLastIsConfirmed()
        {
            XtraForm1 form = Connected("AFN15F1 = [5+4]");
            // 450 bytes split into 200-byte segments gives three segments, the last one 50 bytes
            // long.
            byte[] file = Enumerable.Range(0, 450).Select(i => (byte)i).ToArray();
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, file);
            Ui(() => form.txt_UpdateFile.Text = path);
            Press("开始升级(AFN15F1)");
            // The progress text reaches 3/3 only after the third segment is confirmed.
            Assert.True(WaitFor(() => form.txt_UpdateProgress.Text == "已确认 3/3 段"), Ui(() => form.txt_UpdateProgress.Text + form.richTextBoxMsg.Text));
            byte[] first = Sent("文件传输第1段"), last = Sent("文件传输第3段");
            // After the 10-byte frame head come AFN 15 and DT F1, then the header fields: a total
            // of 3 segments, segment index 0, and a length of 0xC8 = 200.
            Assert.Equal(Dlt645Tests.Hex("15 01 00 03 00 00 03 00 00 00 00 00 C8 00"), first.Skip(10).Take(14).ToArray());
            // The last segment differs in one header byte, has index 2, and has length 0x32 = 50.
            Assert.Equal(Dlt645Tests.Hex("15 01 00 03 01 00 03 00 02 00 00 00 32 00"), last.Skip(10).Take(14).ToArray());
            // The last segment carries file bytes 400 to 449 right after the 24-byte head.
            Assert.Equal(file.Skip(400), last.Skip(24).Take(50));
        }

        [Fact]
        public void BadOrEmptyInputShowsTheErrorAndSendsNothing()
        {
            XtraForm1 form = Connected();
            // An empty value, a non-numeric start and a five-digit address each make one of the
            // three commands report an exception before anything is sent.
            Ui(() => { form.txt_Value.Text = ""; form.txt_Start.Text = "x"; form.txt_address.Text = "12345"; });
            Press("设置宽带载波频段(AFN05F16)");
            Press("查询网络拓扑信息(AFN10F21)");
            Press("查询从节点上一级中继路由(AFN10F3)");
            Assert.True(WaitFor(() => form.richTextBoxMsg.Text.Contains("查询从节点上一级中继路由(AFN10F3)异常: 节点地址须为12位十六进制数")));
            string msg = Ui(() => form.richTextBoxMsg.Text);
            Assert.Contains("设置宽带载波频段(AFN05F16)异常: ", msg);
            Assert.Contains("查询网络拓扑信息(AFN10F21)异常: ", msg);
            Assert.DoesNotContain("发送设置宽带载波频段", msg);
            // Every test shares the one form, so the start box is set back to a number.
            Ui(() => form.txt_Start.Text = "1");
        }

        [Fact]
        public void ReplySplitAcrossTwoReadsStillDecodes()
        {
            XtraForm1 form = Connected();
            byte[] reply = Up3762(AFN03H_CMD.AFN, AFN03H.F1, "59 58 44 43 15 10 24 07 01");
            // The first chunk ends inside the frame head, so the receiver has to keep those seven
            // bytes and join them with the rest before it can decode.
            form.OnReceived(reply.Take(7).ToArray());
            form.OnReceived(reply.Skip(7).ToArray());
            Assert.True(WaitFor(() => form.txt_GwVendorCode.Text == "XY" && form.txt_GwVersion.Text == "0107"), Output(form) + Ui(() => form.richTextBoxMsg.Text));
        }

        [Fact]
        public void DenyFrameOfTheSdkCarriesTheCallersStatus()
        {
            XtraForm1 form = Connected();
            // A deny frame built by the SDK with status "5" must decode to the matching failure
            // text.
            form.OnReceived(ProtocolSDK.P3762_Afn00F1_Afn00F2_ConfirmOrDeny_down.Create(1, false, "5").GetData());
            Assert.True(WaitFor(() => form.richTextBoxOutPut.Text.Contains("执行失败,格式错误")), Output(form));
        }

        [Fact]
        public void DownlinkFrameWithARelayDecodesAndTheSplitEndsAfterIt()
        {
            ProtocolDll dll = MainForm.Protocol376;
            // 下行帧：R 中继级别1、通信模块标识1、速率96且单位标识1（字节4 D7），源、中继、目的地址，AFN00 F1
            byte[] frame = Frame3762(Dlt645Tests.Hex("43 14 00 00 60 80 01 010000000000 020000000000 030000000000 00 01 00 FF FF 00 00"));
            dll.Analysis376_2(frame, dll);
            Assert.Equal((AFN00H_CMD.AFN, AFN00H.F1), (dll.AFNVal_Recv, dll.FnVal_Recv));
            Assert.Equal((1, 96), (dll.RInfoDownlineVal.SpeedUnitTag, dll.RInfoDownlineVal.Speed));
            // With relay level 1, exactly one relay address is listed: the middle one of the three
            // addresses.
            Assert.Equal(new[] { "000000000002" }, dll.classAddrField.StrArrayRelayAddr);

            byte[] built = dll.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN00H_CMD.AFN, AFN00H.F1, dll, 0, 0, 1, byRelayLevel: 1, bySpeedUnitTag: 1).ToArray();
            // Building with relay level 1 and speed-unit tag 1 must set the high nibble of byte 4
            // and bit 7 of byte 8. These are the same bits that the decoded frame's R bytes 0x14
            // and 0x80 carry.
            Assert.Equal((0x10, 0x80), (built[4] & 0xF0, built[8] & 0x80));

            // An incomplete second frame is appended, so splitting must stop at the end of the
            // first frame and leave pos there.
            byte[] stream = frame.Concat(new byte[] { 0x68, 0x10 }).ToArray();
            List<byte[]> frames = new List<byte[]>();
            int pos = 0;
            string error = "";
            dll.Check376_2FrameOnMultiplePacket(ref stream, ref frames, ref pos, ref error);
            Assert.Equal(frame.Length, pos);
        }

        [Fact]
        public void SetCommandsCarryTheirValueUnderTheirOwnFn()
        {
            XtraForm1 form = Connected();
            Ui(() => form.txt_Value.Text = "2");
            Press("设置双模工作模式(AFN05F18)");
            // F18 gives DT1 = 1 << (17 % 8) = 0x02 and DT2 = 17 / 8 = 2, followed by the value
            // byte 2.
            Assert.Equal(Dlt645Tests.Hex("05 02 02 02"), Sent("设置双模工作模式").Skip(10).Take(4).ToArray());
            Ui(() => { form.txt_Value.Text = "1 AABB"; form.comboDataItem.Text = "00010000"; });
            Press("交采信息应答(AFN14F4)");
            // F4 gives DT1 = 1 << 3 = 0x08 and DT2 = 0; the bytes after it come from the value
            // text and the data item.
            Assert.Equal(Dlt645Tests.Hex("14 08 00 01 00 00 01 00 AA BB"), Sent("交采信息应答").Skip(10).Take(10).ToArray());
        }

        [Fact]
        public void RouteModeAndAnEmptyWirelessNodeListDecode()
        {
            XtraForm1 form = Connected(
                "AFN03F10 = 13 00 00 00 00 00 1E 3C 00 00 02 C8 00 0A 12 90 78 56 34 12 E8 03 02 00 01 01 13 01 01 13 42 41 44 43 15 10 24 05 01\n" +
                "AFN10F101 = 00 00 00");
            Press("查询本地通信模块运行模式信息(AFN03F10)");
            Assert.True(WaitFor(() => form.richTextBoxOutPut.Text.Contains("本地通信模块带有路由管理功能")), Output(form));
            Press("查询微功率无线从节点信息(AFN10F101)");
            // An AFN10F101 reply with no nodes still updates the list label, with a count of zero.
            Assert.True(WaitFor(() => form.lbl_GwList.Text == "微功率无线从节点信息：共0个节点"), Output(form));
        }
    }
}
