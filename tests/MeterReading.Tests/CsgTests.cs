/*
 * End-to-end xUnit tests of XtraForm1 in 南网 mode. Each test opens the form through Connect with a
 * reply table, presses buttons by caption, then waits for text boxes, the output pane, the grid or
 * the result tables to show the expected values. Frames are checked by reading them back from the
 * message pane: SentAll picks lines logged as sent under a label, and Received joins the received
 * lines and cuts them by the length field. Di and Seq read fields whose offset depends on the
 * address flag, and Frame builds module frames that tests feed straight into OnReceived.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MeterReading.帧格式;
using NPOI.XSSF.UserModel;
using Xunit;
using static MeterReading.Tests.Dlt645Tests;
using static MeterReading.Tests.FormHost;
using static MeterReading.Tests.ModuleHost;

namespace MeterReading.Tests
{
    public class CsgTests
    {
        // 主节点 123456789012，从节点 000000000001（相位A，645-2007）与 000000000002（相位C，645-1997）
        private const string Table =
            "E8000303 = 12 90 78 56 34 12\n" +
            "E8000301 = 42 41 44 43 15 10 24 05 01\n" +
            "E8000302 = 02 00 02 00 01 0A 12 90 78 56 34 12 F8 03 02 00 20 00 01 01 19 42 41 44 43 15 10 24 05 01\n" +
            "E8000305 = 02 00\n" +
            "E8030306 = E8040306: 02 00 02 01 00 00 00 00 00 02 00 00 00 00 00\n" +
            "E803030D = E804030D: 02 00 02 01 00 00 00 00 00 01 02 02 00 00 00 00 00 04 01\n" +
            "E8030365 = E8040365: 02 00 01 00 02 01 00 00 00 00 00 02 00 01 00 10 00 00 00 00 00 00 00 21 02 00 00 00 00 00 03 00 02 00 20 00 00 00 01 00 02 00 12\n" +
            "E8030313 = E8040313: 01 00 00 00 00 00 10 18 31 30 30 30 30 30 30 30 30 30 30 30 30 30 30 30 30 30 30 30 30 30 53 41\n";

        // 任务：确认；每个单播任务之后模块上报该表的 00010000 应答 012345.67
        private const string Tasks =
            "E8020103 = E8010001: 00 00\n" +
            "E8020208 = E8010001: 00 00\n" +
            "E8020209 = E8010001: 00 00\n" +
            "E8020201 = E8010001: 00 00 ; then E8050501 = 01 00 {645 67 45 23 01}\n";

        /// <summary>
        /// Succeeds once the tabs are enabled and the CCO address box shows 123456789012, the
        /// E8000303 reply 12 90 78 56 34 12 read low byte first; on failure the message pane is
        /// reported.
        /// </summary>
        private static XtraForm1 Open(string table)
        {
            XtraForm1 form = Connect("南网", table);
            Assert.True(WaitFor(() => form.xtraTabControl1.Enabled && form.txt_CCOAddress.Text == "123456789012"), Ui(() => form.richTextBoxMsg.Text));
            return form;
        }

        private static string Out(XtraForm1 form) => Ui(() => form.richTextBoxOutPut.Text);

        private static DataTable Grid(XtraForm1 form) => Ui(() => (DataTable)form.gridCsg.DataSource);

        /// <summary>
        /// 报文窗格中带某标签的全部发送帧
        /// </summary>
        private static List<byte[]> SentAll(XtraForm1 form, string label) =>
            Ui(() => form.richTextBoxMsg.Lines).Where(l => l.Contains("发送" + label + ": ")).Select(l => Hex(l.Substring(l.IndexOf("发送" + label + ": ") + label.Length + 4))).ToList();

        /// <summary>
        /// 收到的全部字节按南网帧长度切开
        /// </summary>
        private static List<byte[]> Received(XtraForm1 form)
        {
            // All received hex is joined before cutting, because one frame can be logged over
            // several receive lines when a reply arrives split.
            List<byte> all = Ui(() => form.richTextBoxMsg.Lines).Where(l => l.Contains("接收: ")).SelectMany(l => Hex(l.Substring(l.IndexOf("接收: ") + 4))).ToList();
            List<byte[]> frames = new List<byte[]>();
            // Each frame starts with 68, and its next two bytes, low byte first, give the whole
            // length from 68 to 16, which is also the step to the next frame; for example, 68 0C
            // 00 takes 12 bytes. Cutting stops at the first byte that is not 68.
            for (int i = 0; i + 3 <= all.Count && all[i] == 0x68; i += all[i + 1] | all[i + 2] << 8)
            {
                frames.Add(all.GetRange(i, all[i + 1] | all[i + 2] << 8).ToArray());
            }
            return frames;
        }

        /// <summary>
        /// When the address flag D5 of the control byte is set, the 12 address bytes move AFN, SEQ
        /// and DI from offsets 4, 5 and 6 to 16, 17 and 18; the DI is reversed to read high byte
        /// first.
        /// </summary>
        private static string Di(byte[] f) => BitConverter.ToString(f.Skip((f[3] & 0x20) != 0 ? 18 : 6).Take(4).Reverse().ToArray()).Replace("-", "");

        private static byte Seq(byte[] f) => f[(f[3] & 0x20) != 0 ? 17 : 5];

        /// <summary>
        /// 模块的应答帧（DIR 上行，无地址；c=0xC0 为模块启动的帧）
        /// </summary>
        private static byte[] Frame(string di, string data, byte c = 0x80)
        {
            byte[] d = Hex(di);
            // The body is C, AFN (the third DI byte), SEQ 1, the DI low byte first and then the
            // data. The length counts the body plus 68, two length bytes, CS and 16, and CS is the
            // body sum mod 256: Frame("E8060601", "", 0xC0) gives 68 0C 00 C0 06 01 01 06 06 E8 BC
            // 16.
            List<byte> body = new List<byte> { c, d[2], 1 };
            body.AddRange(d.Reverse());
            body.AddRange(Hex(data));
            int n = body.Count + 5;
            return new byte[] { 0x68, (byte)n, (byte)(n >> 8) }.Concat(body).Concat(new[] { (byte)body.Sum(x => x), (byte)0x16 }).ToArray();
        }

        /// <summary>
        /// Expects three archive rows, the master node and the two slave nodes of E8000302;
        /// clearing the results last leaves the caller counting only its own rows.
        /// </summary>
        private static void ReadArchive(XtraForm1 form)
        {
            Ui(() => { form.txt_Start.Text = "1"; form.txt_Count.Text = "10"; });
            Press("清空档案");
            Press("查询从节点信息");
            Assert.True(WaitFor(() => form.dataTable.Rows.Count == 3));
            Press("清空结果");
        }

        [Fact]
        public void ConnectShowsAddressAndEnablesTabsAndWithoutAnswerStaysDisabled()
        {
            XtraForm1 form = Open(Table);
            Assert.True(Ui(() => form.xtraTabControl1.TabPages.Contains(form.pageCsg) && !form.xtraTabControl1.TabPages.Contains(form.pageGw)));

            // With an empty table, the form reports error status 4 and the tabs stay disabled.
            Connect("南网", "");
            Assert.True(WaitFor(() => form.richTextBoxOutPut.Text.Contains("错误状态字：4 数据标识编码不存在")), Out(form));
            Assert.False(Ui(() => form.xtraTabControl1.Enabled));
        }

        [Fact]
        public void TimeRequestOfTheCcoIsAnsweredAsAnAnswerWithItsSeq()
        {
            XtraForm1 form = Open(Table);
            // C0 marks a frame started by the module, and Frame gives it SEQ 1, which the answer
            // must reuse.
            form.OnReceived(Frame("E8060601", "", 0xC0));
            Assert.True(WaitFor(() => SentAll(form, "集中器时间").Count == 1), Ui(() => form.richTextBoxMsg.Text));
            byte[] answer = SentAll(form, "集中器时间")[0];
            Assert.Equal((0x00, 1), (answer[3], Seq(answer)));                 // 从动站、下行、无地址
        }

        [Fact]
        public void VersionInBoxAndRunningModeDecodedInPane()
        {
            XtraForm1 form = Open(Table);
            Press("查询厂商版本");
            Assert.True(WaitFor(() => form.txt_CCOVersion.Text == "版本：24/10/15 0105 厂商 AB 芯片 CD"), Ui(() => form.txt_CCOVersion.Text));
            Press("查询运行模式");
            Assert.True(WaitFor(() => form.richTextBoxOutPut.Text.Contains("版本: 0105")), Out(form));
            string pane = Out(form);
            Assert.Contains("通信方式: 宽带电力线载波通信", pane);
            Assert.Contains("主节点地址: 123456789012", pane);
            Assert.Contains("厂商代码: AB", pane);
        }

        [Fact]
        public void TransformerAreaIdentifyStatusShowsTheRemainingTime()
        {
            // The reply ends in 2C 01, which is 300 read low byte first; the \n in the check keeps
            // a value such as 3000 from matching.
            XtraForm1 form = Open(Table + "E8030310 = E8040310: 01 2C 01\n");
            Press("查询台区识别状态");
            Assert.True(WaitFor(() => form.richTextBoxOutPut.Text.Contains("剩余时长: ")), Out(form));
            Assert.Contains("剩余时长: 300\n", Out(form));
        }

        [Fact]
        public void NodeCountAndNodeListFillTheArchive()
        {
            XtraForm1 form = Open(Table);
            Press("查询从节点数量");
            // The count 2 is the E8000305 reply 02 00, read low byte first.
            Assert.True(WaitFor(() => form.txt_NodeNum.Text.StartsWith("节点总数量:2")));
            ReadArchive(form);
            Assert.Equal(new[] { "123456789012/0", "000000000001/2", "000000000002/2" },
                Ui(() => form.dataTable.Rows.Cast<DataRow>().Select(r => r[0] + "/" + r[1]).ToArray()));
        }

        [Fact]
        public void PhasesAndTopologyFillTheGrid()
        {
            XtraForm1 form = Open(Table);
            Press("查询从节点相位");
            // TableName tells which query last filled the shared grid.
            Assert.True(WaitFor(() => form.gridCsg.DataSource is DataTable t && t.TableName == "从节点相位"));
            Assert.Equal(new[] { "000000000001|A相;;;|支持相线识别|DLT/645-2007", "000000000002|;;C相;|支持相线识别|DLT/645-1997" },
                Grid(form).Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)).ToArray());

            Press("查询网络拓扑");
            Assert.True(WaitFor(() => form.gridCsg.DataSource is DataTable t && t.TableName == "网络拓扑"));
            Assert.Equal(new[] { "000000000001|2|1|16|0|0|1|PCO", "000000000002|3|2|32|1|2|2|STA" },
                Grid(form).Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)).ToArray());
        }

        [Fact]
        public void AssetNumberOfOneNodeAndAssetInfoOfEachNode()
        {
            XtraForm1 form = Open(Table);
            ReadArchive(form);
            Ui(() => form.txt_address.Text = "000000000001");
            Press("查询资产编号");
            Assert.True(WaitFor(() => form.txt_AssetNumber.Text == "AS0000000000000000000001"), Ui(() => form.txt_AssetNumber.Text));

            Press("查询全部资产信息");
            Assert.True(WaitFor(() => form.richTextBoxOutPut.Text.Contains("全部节点资产信息查询完成")), Out(form));
            // Offset 10 is the first byte after the DI in a frame without an address field. The
            // values 01 and 02 are the low bytes of the two node addresses, so each node got one
            // request, in archive order.
            Assert.Equal(new[] { "01", "02" }, SentAll(form, "查询资产信息").Select(f => f[10].ToString("X2")).ToArray());
            Assert.True(WaitFor(() => ((DataTable)form.gridCsg.DataSource).Rows.Count == 2));
            // One E8030313 reply answers every node, so both rows carry the same asset code.
            Assert.All(Grid(form).Rows.Cast<DataRow>(), r => Assert.Equal("资产编码|AS0000000000000000000001", r[1] + "|" + r[2]));
        }

        [Fact]
        public void OneRoundReadOfTwoNodesIsAnsweredTabledAndExported()
        {
            XtraForm1 form = Open(Table + Tasks);
            ReadArchive(form);
            Ui(() => form.comboDataItem.Text = "00010000");
            // One second of slack below the start lets a start time stored without fractions of a
            // second still fall in range.
            DateTime before = DateTime.Now.AddSeconds(-1);
            Press("单轮抄表");
            Assert.True(WaitFor(() => form.richTextBoxOutPut.Text.Contains("单轮抄表 结束") && form.resultTable.Rows.Count == 2), Out(form));
            // Sorted by address so the check does not depend on the order in which results arrive.
            DataRow[] rows = Ui(() => form.resultTable.Rows.Cast<DataRow>().OrderBy(r => r["表地址"]).ToArray());
            Assert.Equal(new[] { "000000000001", "000000000002" }, rows.Select(r => r["表地址"].ToString()).ToArray());
            Assert.All(rows, r =>
            {
                Assert.Contains("012345.67", r["抄读结果"].ToString());
                Assert.InRange(DateTime.Parse(r["开始时间"].ToString()), before, DateTime.Now);
                Assert.Matches(@"^\d+ms$", r["抄读用时"].ToString());
            });

            // Each unicast task makes the module send one E8050501 report; each report must be
            // confirmed with its own SEQ, so the two SEQ lists are compared after sorting.
            List<byte[]> reports = Received(form).Where(f => Di(f) == "E8050501").ToList();
            Assert.Equal(2, reports.Count);
            Assert.True(WaitFor(() => SentAll(form, "确认").Count >= 2));
            Assert.Equal(reports.Select(Seq).OrderBy(s => s), SentAll(form, "确认").Select(Seq).OrderBy(s => s));

            // 导出：成功提示是界面线程上的模态框，文件写好后关掉提示框
            string file = Path.Combine(Path.GetTempPath(), "csg" + Guid.NewGuid().ToString("N") + ".xlsx");
            // BeginInvoke returns at once, leaving this thread free to find and close the box.
            form.BeginInvoke(new Action(() => PurifiedExcelHelper.TableToExcel(form.resultTable, file)));
            Assert.True(WaitFor(() =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "提示");
                box?.Close();
                return box != null;
            }, 20000), "导出成功提示未出现");
            // 提示框关后导出才返回、关闭文件
            Assert.True(WaitFor(() => { try { File.OpenRead(file).Dispose(); return true; } catch (IOException) { return false; } }));
            using (FileStream fs = File.OpenRead(file))
            {
                var sheet = new XSSFWorkbook(fs).GetSheetAt(0);
                Assert.Equal("表地址", sheet.GetRow(0).GetCell(0).StringCellValue);
                // LastRowNum is zero-based, so 2 means the header plus two data rows.
                Assert.Equal(2, sheet.LastRowNum);
                for (int i = 0; i < 2; i++)
                {
                    // Five columns are compared as strings, each cell against the ToString of the
                    // table value.
                    Assert.Equal(Ui(() => form.resultTable.Rows[i].ItemArray.Select(x => x.ToString()).ToArray()),
                        Enumerable.Range(0, 5).Select(c => sheet.GetRow(i + 1).GetCell(c).StringCellValue).ToArray());
                }
            }
        }

        [Fact]
        public void ThreeRoundReadRunsThreeRounds()
        {
            XtraForm1 form = Open(Table + Tasks);
            ReadArchive(form);
            Ui(() => form.txt_Count.Text = "3");
            Press("多轮抄表");
            Assert.True(WaitFor(() => form.richTextBoxOutPut.Text.Contains("多轮抄表 结束"), 20000), Out(form));
            // Three rounds of two nodes give six rows and six task frames.
            Assert.True(WaitFor(() => form.resultTable.Rows.Count == 6));
            string pane = Out(form);
            Assert.All(new[] { "第1轮 开始", "第2轮 开始", "第3轮 开始", "第3轮 抄读成功 2/2" }, s => Assert.Contains(s, pane));
            Assert.DoesNotContain("第4轮", pane);
            Assert.Equal(6, SentAll(form, "添加抄表任务").Count);

            // 表以645异常应答（C=D1）上报：记为解析失败，不计为成功
            Open(Table + Tasks.Replace("{645 67 45 23 01}", "0D 68 01 00 00 00 00 00 68 D1 01 35 D8 16"));
            Press("单轮抄表");
            Assert.True(WaitFor(() => form.richTextBoxOutPut.Text.Contains("单轮抄表 结束")), Out(form));
            Assert.Contains("第1轮 抄读成功 0/2", Out(form));
        }

        [Fact]
        public void StopEndsALoop()
        {
            XtraForm1 form = Open(Table + Tasks);
            ReadArchive(form);
            Press("循环抄表");
            Assert.True(WaitFor(() => form.resultTable.Rows.Count >= 4, 20000), Out(form));
            Press("停止任务");
            Assert.True(WaitFor(() => form.richTextBoxOutPut.Text.Contains("抄表已停止")), Out(form));
            // The first pause lets replies already under way land; the row count must then stay
            // the same for another 1.5 s.
            Thread.Sleep(1000);
            int rows = Ui(() => form.resultTable.Rows.Count);
            Thread.Sleep(1500);
            Assert.Equal(rows, Ui(() => form.resultTable.Rows.Count));
            Assert.False(form.IsReadMeter);
        }

        [Fact]
        public void GatherIntervalAndCurveReReadRunAfterTaskStart()
        {
            // The report now carries a 0x13-byte curve payload whose last four bytes hold the
            // reading 012345.67, low byte first.
            XtraForm1 form = Open(Table + Tasks.Replace("01 00 {645 67 45 23 01}", "01 00 13 02 02 00 00 10 15 10 24 01 0F 01 01 06 12 06 67 45 23 01"));
            Ui(() =>
            {
                form.txt_address.Text = "000000000001";
                form.txt_Value.Text = "15";
                form.comboDataItem.Text = "00010000";
            });
            Press("设置采集间隔");
            Assert.True(WaitFor(() => form.richTextBoxOutPut.Text.Contains("任务1 上报")), Out(form));
            Assert.Equal(Hex("01 00 C2 1E 00 03 02 01 0F"), SentAll(form, "采集间隔任务").Single().Skip(22).Take(9).ToArray());

            Ui(() => { form.txt_Value.Text = "2410151000"; form.txt_Count.Text = "1"; form.curveTable.Clear(); });
            Press("曲线补抄");
            Assert.True(WaitFor(() => form.curveTable.Rows.Count == 1), Out(form));
            // The start time 2410151000 typed into txt_Value appears in the frame as 00 10 15 10
            // 24, minute first, and in the row as 24-10-15-10-00.
            Assert.Equal(Hex("02 02 00 00 10 15 10 24 01 0F 01 01 06 12 06"), SentAll(form, "曲线补抄任务").Single().Skip(28).Take(15).ToArray());
            string row = Ui(() => form.curveTable.Rows[0][0].ToString());
            Assert.StartsWith("任务1 起始时间 24-10-15-10-00 点数 1 间隔 15分 06120601: ", row);
            Assert.Contains("012345.67", row);
            Assert.Same(form.curveTable, Grid(form));
        }

        [Fact]
        public void RegistrationStartsPollsAndStops()
        {
            // Starting is confirmed and followed by a report of two nodes, each address six bytes
            // low first, so 01 00 00 00 00 C1 shows as C10000000001; the progress query E8000307
            // answers 01.
            XtraForm1 form = Open(Table + "E8020405 = E8010001: 00 00 ; then E8050503 = 02 01 00 00 00 00 C1 02 00 00 00 00 C2\nE8020406 = E8010001: 00 00\nE8000307 = 01\n");
            Press("启动注册");
            Assert.True(WaitFor(() => form.richTextBoxOutPut.Text.Contains("从节点正在主动注册")), Out(form));
            Assert.True(WaitFor(() => form.richTextBoxOutPut.Text.Contains("从节点2地址: C20000000002")), Out(form));
            Assert.Contains("上报从节点数量: 2\n", Out(form));
            Assert.Contains("从节点1地址: C10000000001\n", Out(form));
            Assert.True(form.RegisteredSouthern);
            // Writes a new table to the file named after Port, with the progress answer now 00,
            // before stopping.
            File.WriteAllText(Port + ".txt", Table + "E8020406 = E8010001: 00 00\nE8000307 = 00\n");
            Press("停止注册");
            Assert.True(WaitFor(() => form.richTextBoxOutPut.Text.Contains("从节点主动注册结束")), Out(form));
            Assert.False(form.RegisteredSouthern);
            Assert.Equal("E8020405", Di(Sent("启动注册")));
            Assert.Equal("E8020406", Di(Sent("停止注册")));
            // Polls counted after the stop must not grow over the next 2.5 s.
            int polls = SentAll(form, "查询注册进度").Count;
            Thread.Sleep(2500);
            Assert.Equal(polls, SentAll(form, "查询注册进度").Count);
        }

        [Fact]
        public void UpgradeSendsFileInSegmentsEachAfterAConfirmation()
        {
            XtraForm1 form = Open(Table + Tasks + "E8020701 = E8010001: 00 00\nE8020702 = E8010001: 00 00\n");
            Press("清除下装文件");
            Assert.True(WaitFor(() => SentAll(form, "清除下装文件").Count == 1), Ui(() => form.richTextBoxMsg.Text));
            Assert.Equal(0, SentAll(form, "清除下装文件")[0][10]);

            // 300 bytes of varied values, so a lost or reordered segment changes the joined data.
            byte[] data = Enumerable.Range(0, 300).Select(i => (byte)(i * 7)).ToArray();
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, data);
            Ui(() => form.txt_UpdateFile.Text = file);
            Press("开始升级");
            Assert.True(WaitFor(() => form.txt_UpdateProgress.Text == "文件发送完成 3/3 段"), Ui(() => form.txt_UpdateProgress.Text + form.richTextBoxMsg.Text));

            List<byte[]> segments = SentAll(form, "文件段");
            // Offset 10 holds the low byte of the segment number, offsets 12 and 13 hold the
            // segment length low byte first, and the data starts at 14; joined in order, the
            // segments must equal the file.
            Assert.Equal(new[] { 0, 1, 2 }, segments.Select(f => (int)f[10]).ToArray());
            Assert.Equal(data, segments.SelectMany(f => f.Skip(14).Take(f[12] | f[13] << 8)).ToArray());
            string[] lines = Ui(() => form.richTextBoxMsg.Lines).Where(l => l.Contains("发送") || l.Contains("接收")).ToArray();
            int first = Array.FindLastIndex(lines, l => l.Contains("发送清除下装文件"));
            // Sends and receives become S and R, and runs of R are merged because one reply may be
            // logged over several receive lines. From the last clear on, five sends must each be
            // answered before the next.
            string order = System.Text.RegularExpressions.Regex.Replace(string.Concat(lines.Skip(first).Select(l => l.Contains("发送") ? "S" : "R")), "R+", "R");
            Assert.StartsWith("SRSRSRSRSR", order);
        }

        [Fact]
        public void EmptyOrNonNumberInputShowsTheError()
        {
            XtraForm1 form = Open(Table);
            Ui(() => form.txt_Start.Text = "");
            Press("查询从节点信息");
            Ui(() => { form.txt_Start.Text = "1"; form.txt_address.Text = "xyz"; });
            Press("查询资产编号");
            // Both errors must appear in the message pane, and the node-info query must send no
            // frame.
            Assert.True(WaitFor(() => form.richTextBoxMsg.Text.Contains("查询从节点信息异常") && form.richTextBoxMsg.Text.Contains("查询资产编号异常")));
            Assert.False(form.TheAssetNumberflag);
            Assert.Empty(SentAll(form, "查询从节点信息"));
        }

        [Fact]
        public void FrameSplitAcrossReadsIsParsedWhole()
        {
            XtraForm1 form = Open(Table);
            byte[] reply = Frame("E8000301", "42 41 44 43 15 10 24 99 09");
            // The first 7 bytes stop inside the DI, so nothing may be decoded until the rest
            // arrives; the reply differs from the table's version only in 99 09, which shows as
            // 0999.
            form.OnReceived(reply.Take(7).ToArray());
            Thread.Sleep(200);
            Assert.DoesNotContain("0999", Ui(() => form.txt_CCOVersion.Text));
            form.OnReceived(reply.Skip(7).ToArray());
            Assert.True(WaitFor(() => form.txt_CCOVersion.Text.Contains("0999")));
        }

        [Fact]
        public void FileRequestCarriesItsSendTimeoutAndDecodedRepliesReportSuccess()
        {
            _ = MainForm;
            // E8020701 的发送超时随帧发出
            byte[] request = ProtocolSDK.PcsgE8020701Down.Create(new ClassDTByAFNDI.Struct_07_E8020701_Dn
            {
                FileProperty = 1, FileId = 2, DestinationAddress = new byte[6], FileSegmentNum = new byte[2], FileSize = new byte[4], FileVerify = new byte[2], FileSendTimeOut = 0x1E
            }).GetData();
            // Ten header bytes (68, two length bytes, C, AFN, SEQ and four DI bytes) plus 17
            // content bytes (1+1+6+2+4+2+1) plus CS and 16; the timeout is the last content byte,
            // third from the end.
            Assert.Equal(10 + 17 + 2, request.Length);
            Assert.Equal(0x1E, request[request.Length - 3]);
            // 解出内容的应答报告成功
            foreach (string[] f in new[] { new[] { "E8000301", "42 41 44 43 15 10 24 05 01" }, new[] { "E8000305", "02 00" }, new[] { "E8000704", "00 00 00 00" } })
            {
                // Each reply carries content, and parsing must return true with a result object.
                Assert.True(Pcsg_base.Common_ParseClassProtocol(Frame(f[0], f[1]), out ClassDTByAFNDI dt), f[0]);
                Assert.NotNull(dt);
            }
        }
    }
}
