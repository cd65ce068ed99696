/*
 * Builds the 376.2 page and drives its command traffic. InitGw turns each entry into a button
 * whose frame builder runs only on click, reading parameters from txt_Value, txt_address,
 * txt_Start/txt_Count and comboDataItem, and passes the bytes to SendData. Reply handlers called
 * from the parser fill the read-only info boxes or rebuild the shared grid through ShowGwList.
 * Three longer flows keep state in fields: active registration (flags, two address lists and a
 * one-shot timer, ended by StopEnroll); meter reading on a background thread that waits on
 * gwReadDone for each node; and file upgrade, which splits the file into gwFile, sends segment 0
 * and leaves the rest to GWStartUpdate.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using MeterReading.帧格式;
using static MeterReading.ProtocolSDK;

namespace MeterReading
{
    /// <summary>
    /// 376.2 页：命令、结果视图、注册、抄表与升级
    /// </summary>
    public partial class XtraForm1
    {
        /// <summary>
        /// Read-only boxes written only through the reply handlers below; GwBox fixes just width
        /// and ReadOnly, and InitGw places them in the info row.
        /// </summary>
        public TextBox txt_GwVendorCode = GwBox(50), txt_GwChipCode = GwBox(50), txt_GwVersionDate = GwBox(70), txt_GwVersion = GwBox(50),
            txt_GwModuleID = GwBox(220), txt_GwModulation = GwBox(120), txt_GwDualMode = GwBox(40), txt_GwCCOPower = GwBox(120), txt_GwSTAPower = GwBox(120);
        /// <summary>
        /// 列表结果（拓扑、相位、节点信息等）的标题与表格
        /// </summary>
        public Label lbl_GwList = new Label { Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(0, 4, 0, 4) };
        /// <summary>
        /// Created in InitGw; ShowGwList reads and replaces its DataSource, so InitGw must run
        /// before any list reply arrives.
        /// </summary>
        public GridControl gridGw;

        private const int GwSegmentSize = 200;          // 升级文件每段字节数
        /// <summary>
        /// Also reused by GWStartUpdate as the wait for each segment's confirmation.
        /// </summary>
        private const int GwReadTimeout = 30000;        // 抄表每个节点等待应答的毫秒数
        /// <summary>
        /// Written by the 10F2 button lambda at click time and advanced by SetDataGroundGW while it
        /// pages through the archive.
        /// </summary>
        private int gwNodeStart, gwNodeCount;           // 读取档案：本页起始序号与每页数量
        private List<byte[]> gwFile;                    // 升级文件各段
        /// <summary>
        /// Reset by the reading thread before each send and set by ParseGwRead once that node's
        /// reply is recorded.
        /// </summary>
        private readonly AutoResetEvent gwReadDone = new AutoResetEvent(false);
        /// <summary>
        /// gwReadAddress also acts as the pending flag: while it is null, ParseGwRead ignores any
        /// read reply.
        /// </summary>
        private string gwReadAddress, gwReadItem;       // 正在抄读的节点与数据项
        private int gwReadProtocol;
        /// <summary>
        /// Kept so GwReadMeters can refuse to start a second run while the previous thread is still
        /// alive.
        /// </summary>
        private Thread gwReadThread;

        private void InitGw()
        {
            FlowLayoutPanel info = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            info.Controls.AddRange(new Control[] { NewLabel("厂商代码"), txt_GwVendorCode, NewLabel("芯片代码"), txt_GwChipCode, NewLabel("版本日期"), txt_GwVersionDate,
                NewLabel("版本"), txt_GwVersion, NewLabel("模块ID"), txt_GwModuleID, NewLabel("调制方式"), txt_GwModulation, NewLabel("双模工作模式"), txt_GwDualMode,
                NewLabel("CCO发射功率"), txt_GwCCOPower, NewLabel("STA发射功率"), txt_GwSTAPower });
            // The grid is added first and info last; WinForms docks the last-added control first,
            // so info sits above lbl_GwList.
            Panel results = new Panel();
            results.Controls.Add(gridGw = NewGrid(null));
            results.Controls.Add(lbl_GwList);
            results.Controls.Add(info);
            // Each Gw entry is built now, but its create lambda runs only when the button is
            // clicked, so the text boxes are read at that moment. The bare tuples for 11F5, 11F6,
            // 13F1, 15F1 and F1F1 call methods that keep state across several frames instead of
            // sending a single frame.
            FlowLayoutPanel buttons = AddCommands(pageGw, results,
                Gw("硬件初始化", "01F1", () => P3762_Afn01F1_down.Create()),
                Gw("参数区初始化", "01F2", () => P3762_AFN01F2_down.Create()),
                Gw("数据区初始化", "01F3", () => P3762_AFN01F3_down.Create()),
                Gw("转发通信协议数据帧", "02F1", () => P3762_AFN02F1_down.Create(GwCco(), GwAddr(), (byte)GwProtocol(), GwMeterFrame())),
                Gw("查询厂商代码和版本", "03F1", () => P3762_AFN03F1_down.Create()),
                Gw("查询噪声值", "03F2", () => P3762_AFN03F2_down.Create()),
                Gw("查询从节点侦听信息", "03F3", () => P3762_AFN03F3_down.Create(Convert.ToByte(txt_Start.Text), Convert.ToByte(txt_Count.Text))),
                Gw("查询主节点地址", "03F4", () => P3762_AFN03F4_down.Create()),
                Gw("查询主节点状态字和通信速率", "03F5", () => P3762_AFN03F5_down.Create()),
                Gw("查询主节点干扰状态", "03F6", () => P3762_AFN03F6_down.Create(Convert.ToByte(GwValue(0)))),
                Gw("查询从节点监控最大超时时间", "03F7", () => P3762_AFN03F7_down.Create()),
                Gw("查询无线通信参数", "03F8", () => P3762_AFN03F8_down.Create()),
                Gw("查询通信延时相关广播通信时长", "03F9", () => P3762_AFN03F9_down.Create((byte)GwProtocol(), GwMeterFrame())),
                Gw("查询本地通信模块运行模式信息", "03F10", () => P3762_AFN03F10_down.Create()),
                Gw("查询本地通信模块AFN索引", "03F11", () => P3762_AFN03F11_down.Create(Convert.ToByte(GwValue(0), 16))),
                Gw("查询本地通信模块ID", "03F12", () => P3762_Afn03F12_down.Create()),
                Gw("查询宽带载波频段", "03F16", () => P3762_Afn03F16_down.Create()),
                Gw("查询调制方式", "03F17", () => P3762_Afn03F17_down.Create()),
                Gw("查询双模工作模式", "03F18", () => P3762_Afn03F18_down.Create()),
                Gw("查询场强门限", "03F100", () => P3762_Afn03F100_down.Create()),
                Gw("发送测试", "04F1", () => P3762_AFN04F1_down.Create(Convert.ToByte(GwValue(0)))),
                Gw("从节点点名", "04F2", () => P3762_AFN04F2_down.Create()),
                Gw("本地通信模块报文通信测试", "04F3", () => P3762_AFN04F3_down.Create(0, GwAddr(), (byte)GwProtocol(), GwMeterFrame())),
                Gw("设置主节点地址", "05F1", () => P3762_AFN05F1_down.Create(GwAddr())),
                Gw("允许禁止从节点上报", "05F2", () => P3762_AFN05F2_down.Create(Convert.ToByte(GwValue(0)))),
                Gw("启动广播", "05F3", () => P3762_Afn05F3_down.Create((byte)GwProtocol(), GwMeterFrame())),
                Gw("设置从节点监控最大超时时间", "05F4", () => P3762_Afn05F4_down.Create(Convert.ToByte(GwValue(0)))),
                Gw("设置无线通信参数", "05F5", () => P3762_Afn05F5_down.Create(Convert.ToByte(GwValue(0)), Convert.ToByte(GwValue(1)))),
                Gw("允许禁止台区识别", "05F6", () => P3762_Afn05F6_down.Create(Convert.ToByte(GwValue(0)))),
                Gw("设置宽带载波频段", "05F16", () => P3762_Afn05F16_down.Create(Convert.ToByte(GwValue(0)))),
                Gw("设置调制方式", "05F17", () => P3762_Afn05F17_down.Create(Convert.ToByte(GwValue(0)), Convert.ToByte(GwValue(1)))),
                Gw("设置双模工作模式", "05F18", () => P3762_Afn05F18_down.Create(Convert.ToByte(GwValue(0)))),
                Gw("设置场强门限", "05F100", () => P3762_Afn05F100_down.Create(Convert.ToByte(GwValue(0)))),
                Gw("设置中心节点时间", "05F101", () =>
                {
                    // One DateTime is taken so that all six fields come from the same instant.
                    DateTime t = DateTime.Now;
                    // Each two-digit field is parsed as hex, so its decimal digits become BCD: 37
                    // seconds gives "37" and the byte 0x37.
                    Func<string, byte> bcd = f => Convert.ToByte(t.ToString(f), 16);
                    return P3762_Afn05F101_down.Create(bcd("yy"), bcd("MM"), bcd("dd"), bcd("HH"), bcd("mm"), bcd("ss"));
                }),
                Gw("查询从节点数量", "10F1", () => P3762_AFN10F1_down.Create()),
                Gw("读取从节点档案", "10F2", () => P3762_AFN10F2_down.Create(gwNodeStart = Convert.ToInt32(txt_Start.Text), gwNodeCount = Convert.ToInt32(txt_Count.Text))),
                Gw("查询从节点上一级中继路由", "10F3", () => P3762_Afn10F3_down.Create(GwAddr())),
                Gw("查询路由运行状态", "10F4", () => P3762_Afn10F4_down.Create()),
                Gw("查询未抄读成功的从节点", "10F5", () => P3762_Afn10F5_down.Create(Convert.ToInt32(txt_Start.Text), Convert.ToInt32(txt_Count.Text))),
                Gw("查询主动注册的从节点", "10F6", () => P3762_Afn10F6_down.Create(Convert.ToInt32(txt_Start.Text), Convert.ToInt32(txt_Count.Text))),
                Gw("查询从节点ID信息", "10F7", () => P3762_Afn10F7_down.Create(Convert.ToUInt16(txt_Start.Text), Convert.ToByte(txt_Count.Text))),
                Gw("查询网络规模", "10F9", () => P3762_Afn10F9_down.Create()),
                Gw("查询双模网络拓扑", "10F20", () => P3762_Afn10F20_down.Create(Convert.ToUInt16(txt_Start.Text), Convert.ToByte(txt_Count.Text))),
                Gw("查询网络拓扑信息", "10F21", () => P3762_Afn10F21_down.Create(Convert.ToUInt16(txt_Start.Text), Convert.ToByte(txt_Count.Text))),
                Gw("查询相线信息", "10F31", () => P3762_Afn10F31_down.Create(Convert.ToInt16(txt_Start.Text), Convert.ToByte(txt_Count.Text))),
                Gw("查询设备ID信息", "10F40", () => P3762_Afn10F40_down.Create(Convert.ToByte(GwValue(0)), GwAddr(), Convert.ToByte(GwValue(1)))),
                Gw("查询网络规模", "10F100", () => P3762_Afn10F100_down.Create()),
                Gw("查询微功率无线从节点信息", "10F101", () => P3762_Afn10F101_down.Create(Convert.ToUInt16(txt_Start.Text), Convert.ToByte(txt_Count.Text))),
                Gw("查询从节点版本信息", "10F104", () => P3762_Afn10F104_down.Create(Convert.ToInt32(txt_Start.Text), Convert.ToInt32(txt_Count.Text))),
                Gw("查询多网络信息", "10F111", () => P3762_Afn10F111_down.Create()),
                Gw("查询宽带载波芯片信息", "10F112", () => P3762_Afn10F112_down.Create(Convert.ToInt16(txt_Start.Text), Convert.ToByte(txt_Count.Text))),
                Gw("添加从节点", "11F1", () => P3762_Afn11F1_down.Create(new List<string> { GwAddr() }, new List<byte> { (byte)GwProtocol() })),
                Gw("删除从节点", "11F2", () => P3762_Afn11F2_down.Create(new List<string> { GwAddr() })),
                Gw("设置从节点固定中继路径", "11F3", () => P3762_Afn11F3_down.Create(GwAddr(), (byte)GwValues().Length, GwValues())),
                Gw("设置路由工作模式", "11F4", () => P3762_Afn11F4_down.Create(new ProtocolDll.AFN11F4WORK { WorkState = Convert.ToByte(GwValue(0)), RegistWork = Convert.ToByte(GwValue(1)) }, 0, 0)),
                ("激活从节点主动注册(AFN11F5)", StartEnroll),
                ("终止从节点主动注册(AFN11F6)", () => StopEnroll("终止注册")),
                Gw("设置网络规模", "11F100", () => P3762_Afn11F100_down.Create(Convert.ToInt32(GwValue(0)))),
                Gw("启动网络维护", "11F101", () => P3762_Afn11F101_down.Create()),
                Gw("启动组网", "11F102", () => P3762_Afn11F102_down.Create()),
                Gw("路由重启", "12F1", () => P3762_Afn12F1_down.Create()),
                Gw("路由暂停", "12F2", () => P3762_Afn12F2_down.Create()),
                Gw("路由恢复", "12F3", () => P3762_Afn12F3_down.Create()),
                ("抄表(AFN13F1)", () => GwReadMeters(false)),
                Gw("路由请求抄读应答", "14F1", () => P3762_Afn14F1_down.Create(0x02, GwAddr(), GwProtocol(), null) + GwMeterFrame()),
                Gw("路由请求时钟应答", "14F2", () => P3762_AFN14F2_down.Create()),
                Gw("通信延时修正应答", "14F3", () => P3762_AFN14F3_down.Create(GwHex(GwValue(0)))),
                Gw("交采信息应答", "14F4", () => P3762_AFN14F4_down.Create(Convert.ToByte(GwValue(0)), Convert.ToInt32(comboDataItem.Text, 16), GwHex(GwValue(1)))),
                ("开始升级(AFN15F1)", StartGwUpdate),
                ("抄表(AFNF1F1)", () => GwReadMeters(true)),
                Gw("查询CCO发射功率", "F3F48", () => P3762_AFNF3F48_down.Create()),
                Gw("查询STA发射功率", "F3F49", () => P3762_AFNF3F49_down.Create()),
                Gw("设置CCO发射功率", "F5F48", () => P3762_AFNF5F48_down.Create(GwValues().Select(v => Convert.ToByte(v)).ToList())),
                Gw("设置STA发射功率", "F5F49", () => P3762_AFNF5F49_down.Create(GwValues().Select(v => Convert.ToByte(v)).ToList())),
                Gw("设置资产编号", "F5F52", () => P3762_AFNF5F52_down.Create(GwValue(0) != "" ? GwValue(0) : throw new FormatException("资产编号为空"))),
                Gw("设置MAC地址", "F5F54", () => P3762_AFNF5F54_down.Create(GwAddr())));
            // Gives the button column a fixed 560-pixel width with scrolling, because the button
            // list is longer than the page.
            buttons.AutoSize = false;
            buttons.Dock = DockStyle.Left;
            buttons.Width = 560;
            buttons.AutoScroll = true;
        }

        /// <summary>
        /// 一条命令：按钮“名称(AFNxxFn)”，发送所建的帧
        /// </summary>
        private (string, Action) Gw(string name, string code, Func<P3762_base> create)
        {
            // create() is evaluated before SendData is entered, so a FormatException from a bad
            // parameter is raised to the caller and is not caught by SendData's own handler.
            return (name + "(AFN" + code + ")", () => SendData(create().GetData(), name));
        }

        private static TextBox GwBox(int width) => new TextBox { Width = width, ReadOnly = true };

        /// <summary>
        /// 参数框中以空格或逗号分隔的第 i 个值（没有时为空串，转换时报错）
        /// </summary>
        private string GwValue(int i) => GwValues().ElementAtOrDefault(i) ?? "";

        /// <summary>
        /// Splits on space, ASCII comma and full-width comma and drops empty pieces. "3, 5" and
        /// "3，5" both give ["3","5"], and GwValue(2) then returns "".
        /// </summary>
        private string[] GwValues() => txt_Value.Text.Split(new[] { ' ', ',', '，' }, StringSplitOptions.RemoveEmptyEntries);

        /// <summary>
        /// Rejects an empty string up front. Any other text goes to HexStringToBuffer with radix
        /// 16.
        /// </summary>
        private static byte[] GwHex(string hex) => hex != "" ? SdkCommon.HexStringToBuffer(hex, 16) : throw new FormatException("参数为空");

        private string GwAddr()
        {
            string address = txt_address.Text.Trim();
            // Only exactly 12 hex digits after trimming pass. Anything else throws, which stops
            // the command before a frame is built.
            return Regex.IsMatch(address, "^[0-9A-Fa-f]{12}$") ? address : throw new FormatException("节点地址须为12位十六进制数");
        }

        /// <summary>
        /// Uses the known CCO address when set; otherwise twelve zero digits are put in its place.
        /// </summary>
        private string GwCco() => CCO ?? "000000000000";

        /// <summary>
        /// 所选数据项的规约：4位为645-1997，8位为645-2007
        /// </summary>
        private int GwProtocol() => (int)(comboDataItem.Text.Length == 4 ? SdkCommon.EnumProtocolType.DLT_645_1997 : SdkCommon.EnumProtocolType.DLT_645_2007);

        /// <summary>
        /// 节点地址、所选数据项的645抄读帧
        /// </summary>
        private byte[] GwMeterFrame() => Common.GetReadMeterContent(GwAddr(), GwProtocol(), comboDataItem.Text) ?? throw new FormatException("不支持的数据项: " + comboDataItem.Text);

        #region 结果视图
        public void ShowCCOVendorCodeAndVersionInfo(ProtocolDll.AFN03F1Up up)
        {
            // The four boxes are written in one UI call so that they change together.
            RunOnUi(() =>
            {
                txt_GwVendorCode.Text = up.VendorCodeStr;
                txt_GwChipCode.Text = up.ChipCodeStr;
                txt_GwVersionDate.Text = up.VersionDate;
                txt_GwVersion.Text = up.Version;
            });
        }

        public void ShowCCOModuleIDInfo(ProtocolDll.AFN03F12Up up) => GwText(txt_GwModuleID, "厂商:" + up.ManufactoryCode + " ID:" + up.Id);

        public void ShowWirelessBand(ProtocolDll.AFN03F17Up up) => GwText(txt_GwModulation, "调制方式:" + up.modulationManner + " 信道:" + up.channelNum);

        public void ShowDualModeNetManner(byte manner) => GwText(txt_GwDualMode, manner.ToString());

        /// <summary>
        /// A null power list shows as an empty box instead of failing in string.Join.
        /// </summary>
        public void ShowCCOSendPower(List<byte> bandSendPower) => GwText(txt_GwCCOPower, string.Join(" ", bandSendPower ?? new List<byte>()));

        public void ShowSTASendPower(List<byte> bandSendPower) => GwText(txt_GwSTAPower, string.Join(" ", bandSendPower ?? new List<byte>()));

        /// <summary>
        /// Every single-box handler goes through here, so each write runs via RunOnUi.
        /// </summary>
        private void GwText(TextBox box, string text) => RunOnUi(() => box.Text = text);

        /// <summary>
        /// 从节点档案的一页加入档案；未读完时读下一页
        /// </summary>
        public void SetDataGroundGW(ProtocolDll.AFN10F2Up up)
        {
            for (int i = 0; i < up.RevNodeCount; i++)
            {
                // RevAddr and ArraySubNodeInfo are read in step with the same index, and only the
                // first RevNodeCount entries are used.
                AddNode(up.RevAddr[i], up.ArraySubNodeInfo[i].CommuProType);
            }
            // Paging example: start 1, 10 per page, 25 in total. After 10 nodes next is 11, and 11
            // ≤ 25 requests 11. After 10 more, next is 21 and 21 is requested. After 5 more, next
            // is 26 > 25, so paging stops.
            int next = gwNodeStart + up.RevNodeCount;
            // An empty page ends paging, and so does a start of 0, because gwNodeStart > 0 fails
            // and that request is never continued.
            if (up.RevNodeCount > 0 && gwNodeStart > 0 && next <= up.RevAllCount)
            {
                gwNodeStart = next;
                // Math.Max keeps the follow-up request at one node or more when the count box held
                // 0.
                SendData(P3762_AFN10F2_down.Create(next, Math.Max(gwNodeCount, 1)).GetData(), "读取从节点档案");
            }
        }

        public void SearchReadErrorNodeInfo(ProtocolDll.AFN10F5Up up)
        {
            // Take limits the rows to the number of nodes the reply says it carries, not the
            // length of the NodeInfo array.
            ShowGwList("未抄读成功的从节点", 0, new[] { "地址", "中继级别", "信号品质", "相位", "规约" },
                up.NodeInfo.Take(up.SlaveNodeRespondNumber).Select(n => new object[] { n.SlaveNodeAddress, n.RelayLevel, n.SignalQuality, n.PhasePosition, GwProtocolText(n.CommunType) }));
        }

        public void SearchActiveEnrollNodeInfo(ProtocolDll.AFN10F6Up up)
        {
            ShowGwList("主动注册的从节点", 0, new[] { "地址", "中继级别", "信号品质", "相位", "规约" },
                up.NodeInfo.Take(up.SlaveNodeRespondNumber).Select(n => new object[] { n.SlaveNodeAddr, n.RelayLevel, n.SignalQuality, n.PhasePosition, GwProtocolText(n.CommunType) }));
        }

        public void ShowNodeModuleIDInfo(ProtocolDll.AFN10F7Up up)
        {
            ShowGwList("从节点ID信息", 0, new[] { "地址", "节点类型", "厂商代码", "ID长度", "ID格式", "ID" },
                up.NodeInfo.Take(up.SlaveNodeRespondNumber).Select(n => new object[] { n.SlaveNodeAddr, n.NodeType, n.ManufactoryCode, n.IdLength, n.IdStyle, n.Id }));
        }

        public void SearchTopoDualMode(ProtocolDll.AFN10F20Up up)
        {
            // Zip pairs each address with its topology entry and stops at the shorter array.
            // NodeBeginNum is passed as the start, so a page beyond the first appends to the shown
            // table.
            ShowGwList("双模网络拓扑", up.NodeBeginNum, new[] { "地址", "节点标识", "模块类型", "代理节点标识", "层级", "角色", "信道" },
                up.ArrayNodeAddr.Zip(up.ArrayNetTopologyInfo, (a, t) => new object[] { a, t.NodeFlag, t.ModuleType, t.AgentNodeFlag, t.NodeInfo?.NetLevel, t.NodeInfo?.NetRole, t.NodeInfo?.NetChannel }));
        }

        public void SearchTopoStateGrid(ProtocolDll.AFN10F21Up up)
        {
            // Unlike 10F20, each topology entry itself may be null here; the null-conditional
            // reads leave those cells empty instead of throwing.
            ShowGwList("网络拓扑信息", up.NodeBeginNum, new[] { "地址", "节点标识", "代理节点标识", "层级", "角色" },
                up.ArrayNodeAddr.Zip(up.ArrayNetTopologyInfo, (a, t) => new object[] { a, t?.NodeFlag, t?.AgentNodeFlag, t?.NodeInfo?.NetLevel, t?.NodeInfo?.NetRole }));
        }

        public void SearchPhaseStateGrid(ProtocolDll.AFN10F31Up up)
        {
            // Null node entries are skipped, so the row count can be lower than the array length.
            ShowGwList("相线信息", up.NodeStartNo, new[] { "地址", "相位", "电表类型", "线路异常", "相序类型", "物理相位" },
                up.EveryNodeInfo.Where(n => n != null).Select(n => new object[] { n.NodeAddr, n.NodeInfoSub.StrPhaseInfo, n.NodeInfoSub.StrMeterType, n.NodeInfoSub.StrLineAnomaly,
                    n.NodeInfoSub.StrTriphaseSequenceType, n.NodeInfoSub.PhysicPhase }));
        }

        public void SearchMicropowerWirelessNodeInfo(ProtocolDll.AFN10F101Up up)
        {
            // Start 0 means this list always replaces the grid, and every entry in
            // SlaveNodeTotalInfo becomes a row.
            ShowGwList("微功率无线从节点信息", 0, new[] { "地址", "信号品质", "中继级别", "规约", "相位", "bootloader版本", "应用程序版本" },
                up.SlaveNodeTotalInfo.Select(n => new object[] { n.SlaveNodeAddr, n.SlaveNodeInfo.WatchSignalQuality, n.SlaveNodeInfo.RelayLevel,
                    GwProtocolText(n.SlaveNodeInfo.CommuProType), n.SlaveNodeInfo.Phase, n.SlaveNodeSoftWareInfo.BootLoaderProgramVersion, n.SlaveNodeSoftWareInfo.ApplicationProgramVersion }));
        }

        public void ShowVendorCodeAndVersionInfo(ProtocolDll.AFN10F104Up up)
        {
            ShowGwList("从节点版本信息", 0, new[] { "地址", "厂商代码", "芯片代码", "版本日期", "版本" },
                up.NodeAddress.Zip(up.StuAfn03F1, (a, v) => new object[] { a, v.VendorCodeStr, v.ChipCodeStr, v.VersionDate, v.Version }).Take(up.RespondNodeCount));
        }

        public void ShowNodeChipIDInfo(ProtocolDll.AFN10F112Up up)
        {
            ShowGwList("宽带载波芯片信息", up.NodeStartNo, new[] { "地址", "设备类型", "厂商代码", "芯片型号", "设备序列号", "校验码", "芯片ID" },
                up.NodeTotalInfo.Take(up.RespondNodeCount).Select(n => new object[] { n.NodeAddr, n.NodeDeviceKindStr, n.NodeChipIdInfo.FactoryCode, n.NodeChipIdInfo.ChipCode,
                    n.NodeChipIdInfo.DeviceNo, n.NodeChipIdInfo.CheckCode, n.ChipId }));
        }

        private string GwProtocolText(byte protocol) => Protocol376.ProAnalysis.GetExplain_Protocol(protocol);

        /// <summary>
        /// 列表结果显示在 376.2 页的表格中；同一列表的后续页（起始序号大于1）接在后面
        /// </summary>
        private void ShowGwList(string title, int start, string[] columns, IEnumerable<object[]> rows)
        {
            // The table is built on the calling thread; only the swap into the grid and the label
            // update run on the UI thread.
            DataTable table = new DataTable(title);
            foreach (string column in columns)
            {
                table.Columns.Add(column);
            }
            foreach (object[] row in rows)
            {
                table.Rows.Add(row);
            }
            RunOnUi(() =>
            {
                // A table is merged only when the start number is above 1 and the grid already
                // shows a table with the same title. Example: a 10F21 page starting at 1 replaces
                // the grid, and the next page starting at 11 is merged into it. A page from a
                // different list always replaces the grid.
                if (start > 1 && gridGw.DataSource is DataTable shown && shown.TableName == title)
                {
                    shown.Merge(table);
                }
                else
                {
                    gridGw.DataSource = table;
                }
                // The count is read after merging, so it totals every page shown so far, not just
                // this reply.
                lbl_GwList.Text = title + "：共" + ((DataTable)gridGw.DataSource).Rows.Count + "个节点";
            });
        }
        #endregion

        #region 从节点主动注册
        /// <summary>
        /// StartEnroll sets both flags together and StopEnroll clears them together; StopEnroll
        /// tests nodeEnrolls so that its report appears only once per registration.
        /// </summary>
        public bool nodeEnroll;
        public bool nodeEnrolls;
        /// <summary>
        /// Cleared by StartEnroll and read by StopEnroll, which compares exist_list against the
        /// archive.
        /// </summary>
        public List<string> exist_list = new List<string>();
        public List<string> nonexist_list = new List<string>();
        public System.Timers.Timer TimerRouteStatus;

        /// <summary>
        /// 激活注册：置标志、清空两个列表、备好路由状态定时器（确认后由解析启动），发送AFN11F5（参数：持续时间 分钟）
        /// </summary>
        private void StartEnroll()
        {
            // The frame is built first, so a missing or invalid duration in GwValue(0) throws
            // before the lists are cleared or the flags set.
            P3762_Afn11F5_down frame = P3762_Afn11F5_down.Create(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), Convert.ToInt16(GwValue(0)), 1, 1);
            exist_list.Clear();
            nonexist_list.Clear();
            // One-shot, 600000 ms (10 minutes), created disabled; if it is later enabled and
            // fires, the registration ends with the timeout reason.
            TimerRouteStatus = TimerInit(TimerRouteStatus, 600000, TimeoutRouteStatus, false, false);
            nodeEnroll = nodeEnrolls = true;
            SendData(frame.GetData(), "激活从节点主动注册");
        }

        public System.Timers.Timer TimerInit(System.Timers.Timer timer, int ms, ElapsedEventHandler elapsed, bool autoReset, bool enabled)
        {
            timer = timer ?? new System.Timers.Timer();
            // Removing before adding keeps exactly one subscription when an existing timer is
            // reused.
            timer.Elapsed -= elapsed;
            timer.Elapsed += elapsed;
            timer.Interval = ms;
            timer.AutoReset = autoReset;
            timer.Enabled = enabled;
            return timer;
        }

        public void TimerDestroy(System.Timers.Timer timer)
        {
            if (timer == null)
            {
                return;
            }
            timer.Stop();
            // A disposed timer cannot be restarted, so the field is cleared below and the next
            // TimerInit receives null and creates a new timer.
            timer.Dispose();
            if (timer == TimerRouteStatus)
            {
                TimerRouteStatus = null;
            }
        }

        /// <summary>
        /// 注册超时：与AFN06F3一样结束注册
        /// </summary>
        public void TimeoutRouteStatus(object sender, ElapsedEventArgs e) => StopEnroll("注册超时");

        /// <summary>
        /// 结束注册：停定时器，发送终止注册，显示档案中/不在档案中注册的与档案中未注册的从节点
        /// </summary>
        private void StopEnroll(string reason)
        {
            try
            {
                // The timer is stopped first so that a manual stop does not also run the timeout
                // path later.
                TimerDestroy(TimerRouteStatus);
                // The terminate frame is sent on every call, even when no registration is active.
                SendData(P3762_Afn11F6_down.Create().GetData(), "终止从节点主动注册");
                // A second call, such as the timeout after a manual stop, returns here after
                // sending, so the lists are reported only once.
                if (!nodeEnrolls)
                {
                    return;
                }
                nodeEnroll = nodeEnrolls = false;
                // Archive addresses come from dataTable with its first row skipped, the same rows
                // GwReadMeters reads.
                List<string> archive = dataTable.Rows.Cast<DataRow>().Skip(1).Select(r => r["ColumnAddress"].ToString()).ToList();
                // Three reports are printed in turn. The third is archive minus exist_list: with
                // archive A, B, C and only A registered, it lists B and C.
                foreach (var (title, list) in new[] { ("档案中从节点主动注册", exist_list), ("未在档案中从节点主动注册", nonexist_list), ("档案中从节点未主动注册", archive.Except(exist_list).ToList()) })
                {
                    DisplayOutPut(reason + "，" + title + "个数：" + list.Count);
                    for (int i = 0; i < list.Count; i++)
                    {
                        DisplayOutPut("第" + (i + 1) + "个从节点地址：" + list[i]);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and shown in the output box instead of being passed on to
                // the caller or the timer thread.
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                DoDisplayToRichBox(reason + "异常: " + ex.Message);
            }
        }
        #endregion

        #region 经CCO抄表
        /// <summary>
        /// 在后台线程逐个抄读档案中的从节点（第1行起），每个等应答或超时后再抄下一个
        /// </summary>
        private void GwReadMeters(bool concurrent)
        {
            // The data item and node list are copied here, on the calling thread, so the worker
            // thread never reads the combo box or dataTable.
            string item = comboDataItem.Text;
            // Protocol comes from ColumnProtocol as an int; a value that does not convert throws
            // here, before any thread starts.
            var nodes = dataTable.Rows.Cast<DataRow>().Skip(1).Select(r => (Address: r["ColumnAddress"].ToString(), Protocol: Convert.ToInt32(r["ColumnProtocol"]))).ToList();
            // Starting with an empty archive or while a previous run is alive throws instead of
            // sending anything.
            if (nodes.Count == 0 || gwReadThread?.IsAlive == true)
            {
                throw new InvalidOperationException(nodes.Count == 0 ? "档案中没有从节点" : "正在抄表");
            }
            gwReadThread = new Thread(() =>
            {
                foreach (var node in nodes)
                {
                    // Support is checked per node because each node has its own protocol;
                    // unsupported nodes are reported and skipped without waiting.
                    byte[] content = Common.GetReadMeterContent(node.Address, node.Protocol, item);
                    if (content == null)
                    {
                        DoDisplayToRichBox(node.Address + " 的规约不支持数据项 " + item);
                        continue;
                    }
                    // The item and protocol are set before the address, so once ParseGwRead sees a
                    // non-null address, the other two already belong to that node.
                    gwReadItem = item;
                    gwReadProtocol = node.Protocol;
                    gwReadAddress = node.Address;
                    // Reset comes before the send, so that a Set left over from an earlier node
                    // cannot release this wait early.
                    gwReadDone.Reset();
                    StartTime = DateTime.Now;
                    // concurrent picks the F1F1 frame and otherwise the 13F1 frame; in both cases
                    // the meter content is attached to the frame before sending.
                    SendData(concurrent ? (P3762_AfnF1F1_down.Create(GwCco(), node.Address, node.Protocol, false) + content).GetData()
                        : (P3762_Afn13F1_down.Create(GwCco(), node.Address, node.Protocol, true) + content).GetData(), "抄表" + node.Address);
                    // If no reply arrives within GwReadTimeout, the node is recorded as "超时" and
                    // the loop moves on.
                    if (!gwReadDone.WaitOne(GwReadTimeout))
                    {
                        // Clearing the address first makes a reply that arrives after the timeout
                        // return early in ParseGwRead instead of being recorded against a later
                        // node.
                        gwReadAddress = null;
                        AddResult(node.Address, node.Protocol, StartTime, DateTime.Now, "超时");
                    }
                }
            }) { IsBackground = true };
            // Background thread, so an unfinished run does not keep the process alive after the
            // form closes.
            gwReadThread.Start();
        }

        public void ParseAFN13F1(ProtocolDll.AFN13F1Up up, ClassAddrFields addr) => ParseGwRead(up.ByteArrayPacketContent);

        public void ParseAFNF1F1(ProtocolDll.AFNF1F1Up up, ClassAddrFields addr) => ParseGwRead(up.ByteArrayPacketContent);

        /// <summary>
        /// 电表应答：解析所抄数据项，记入抄读结果（用时 = EndTime - 发送时间），放行下一个节点
        /// </summary>
        private void ParseGwRead(byte[] content)
        {
            // The address is copied once, so a timeout clearing the field during parsing does not
            // change which node is recorded.
            string address = gwReadAddress, result = null, mac = null;
            bool ok = false;
            if (address == null)
            {
                return;
            }
            // Parsing uses the item and protocol stored for the pending node; result, mac and ok
            // come back through ref.
            Common.ParseReadDataByProtocolType(ref result, ref mac, ref ok, gwReadProtocol, content, gwReadItem, address);
            if (mac != null && !ok)
            {
                return;     // 其他电表（上一个超时节点）的迟到应答
            }
            // The pending address is cleared before Set, so any further reply is ignored and the
            // worker thread can move to the next node.
            gwReadAddress = null;
            // A reply that parses but reports failure is still recorded, as "解析失败", and still
            // releases the next node.
            AddResult(address, gwReadProtocol, StartTime, EndTime, ok ? result : "解析失败");
            gwReadDone.Set();
        }
        #endregion

        #region 文件升级
        /// <summary>
        /// 读升级文件，分段，置 StartSendFile 并发送第1段；确认后由 GWStartUpdate 发送其余各段
        /// </summary>
        private void StartGwUpdate()
        {
            // Read errors, such as a missing path, are not caught here and propagate to the
            // button's caller.
            byte[] file = File.ReadAllBytes(txt_UpdateFile.Text);
            // Rounds up to whole segments: a 450-byte file gives (450 + 199) / 200 = 3 segments of
            // 200, 200 and 50 bytes.
            gwFile = Enumerable.Range(0, (file.Length + GwSegmentSize - 1) / GwSegmentSize).Select(i => file.Skip(i * GwSegmentSize).Take(GwSegmentSize).ToArray()).ToList();
            if (gwFile.Count == 0)
            {
                throw new InvalidOperationException("升级文件为空");
            }
            // The flag is set before segment 0 is sent.
            StartSendFile = true;
            SendGwSegment(0);
        }

        public void GWStartUpdate()
        {
            new Thread(() =>
            {
                // Entering with i = 1 means segment 0 is confirmed. Each pass shows progress,
                // sends segment i and waits for its confirmation; when i reaches the count, every
                // segment has been confirmed and the loop ends.
                for (int i = 1; i <= gwFile.Count; i++)
                {
                    GwText(txt_UpdateProgress, "已确认 " + i + "/" + gwFile.Count + " 段");
                    if (i == gwFile.Count)
                    {
                        DisplayOutPut("升级文件发送完成，共" + i + "段");
                        return;
                    }
                    SendGwSegment(i);
                    // Each segment gets its own deadline of GwReadTimeout milliseconds.
                    DateTime end = DateTime.Now.AddMilliseconds(GwReadTimeout);
                    // Confirmation is detected by polling the parser's last received segment
                    // identity as a string until it equals i.
                    while (Protocol376.StuAFN15F1Up.ReceiveSegmentIdentity != i.ToString())
                    {
                        if (DateTime.Now > end)
                        {
                            // The upgrade stops at the first unconfirmed segment, and no later
                            // segments are sent.
                            GwText(txt_UpdateProgress, "第" + (i + 1) + "段无确认，升级中止");
                            return;
                        }
                        Thread.Sleep(20);
                    }
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// AFN15F1 第 i 段：本地通信模块升级文件(03)，末段属性为1，段号从0起
        /// </summary>
        private void SendGwSegment(int i)
        {
            // For 3 segments, segment 2 has FileAttribute 1 and SectionDataLength 50.
            // FileSegmentNum and SectionDataLength take two bytes each from ushort values;
            // SectionIdentity comes from an int, so it takes four.
            ProtocolDll.AFN15F1Down segment = new ProtocolDll.AFN15F1Down
            {
                FileIdentity = 0x03,
                FileAttribute = (byte)(i == gwFile.Count - 1 ? 1 : 0),
                FileDirectives = 0x00,
                FileSegmentNum = BitConverter.GetBytes((ushort)gwFile.Count),
                SectionIdentity = BitConverter.GetBytes(i),
                SectionDataLength = BitConverter.GetBytes((ushort)gwFile[i].Length),
                FileData = gwFile[i]
            };
            // The label numbers segments from 1, while the frame numbers them from 0.
            SendData(P3762_Afn15F1_down.Create(segment).GetData(), "文件传输第" + (i + 1) + "段");
        }
        #endregion
    }
}
