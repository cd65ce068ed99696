/*
 * Backs the meter-reading and upgrade pages: a node archive table and a result table, each bound
 * to a grid, plus read-only boxes for the master node's address, version, node count and band.
 * Every table or box change goes through RunOnUi, so these methods can be called from a background
 * thread. The archive keeps the master node in row 0 with protocol 0, and ClearArchive, AddNode
 * and ShowMAC each recreate or update that row before slave rows are touched.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace MeterReading
{
    /// <summary>
    /// 两种 CCO 共用：模块信息、节点档案、抄读结果与导出、升级文件
    /// </summary>
    public partial class XtraForm1
    {
        /// <summary>
        /// 主节点地址
        /// </summary>
        public string CCO;

        /// <summary>
        /// 连接握手中：收到第一个主节点地址应答时使能各页
        /// </summary>
        public bool Connect;

        public DateTime StartTime;
        public DateTime EndTime;

        /// <summary>
        /// 已选文件并开始升级，等模块应答后发送文件
        /// </summary>
        public bool StartSendFile;

        public TextBox txt_CCOAddress = new TextBox { Width = 110, ReadOnly = true };
        public TextBox txt_CCOVersion = new TextBox { Width = 300, ReadOnly = true };
        public TextBox txt_NodeNum = new TextBox { Width = 60, ReadOnly = true };
        public TextBox txt_CCOBand = new TextBox { Width = 60, ReadOnly = true };

        /// <summary>
        /// 节点档案：首行为主节点，其后为从节点（地址、规约 1=645-1997 2=645-2007）
        /// </summary>
        public DataTable dataTable = new DataTable("节点档案");

        /// <summary>
        /// 抄读结果（PurifiedExcelHelper.TableToExcel 导出这五列）
        /// </summary>
        public DataTable resultTable = new DataTable("抄读结果");

        public ComboBox comboDataItem = new ComboBox { Width = 100 };
        public TextBox txt_UpdateFile = new TextBox { Width = 400 };
        public TextBox txt_UpdateProgress = new TextBox { Width = 400, ReadOnly = true };

        private void InitReading()
        {
            dataTable.Columns.Add("ColumnAddress");
            // Typed as int, so the protocol passed to AddNode and the 0 used for the master row
            // are stored as numbers.
            dataTable.Columns.Add("ColumnProtocol", typeof(int));
            // These columns are added without a type, so they hold strings, and AddResult supplies
            // its values in exactly this order.
            foreach (string column in new[] { "表地址", "规约", "开始时间", "抄读用时", "抄读结果" })
            {
                resultTable.Columns.Add(column);
            }
            comboDataItem.Items.AddRange(new object[] { "00010000", "0001FF00", "0002FF00", "02010100", "0201FF00", "02020100", "0202FF00",
                "0206FF00", "02800001", "04000101", "04000102", "9010", "901F", "902F", "B611", "B621" });
            // Selecting the first item means a data item is chosen before the user touches the
            // list.
            comboDataItem.SelectedIndex = 0;

            FlowLayoutPanel info = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            info.Controls.AddRange(new Control[] { NewLabel("主节点地址"), txt_CCOAddress, NewLabel("版本信息"), txt_CCOVersion,
                NewLabel("节点数量"), txt_NodeNum, NewLabel("频段"), txt_CCOBand, NewLabel("抄读数据项"), comboDataItem });
            Controls.Add(info);
            // Docked controls are laid out from the highest child index down, and the constructor
            // has already added the filled split, the parameter row and the top row. Index 1 docks
            // this panel after both rows, so it sits just below them and above the tabs.
            Controls.SetChildIndex(info, 1);

            TableLayoutPanel grids = new TableLayoutPanel { ColumnCount = 2 };
            grids.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 35));
            grids.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 65));
            grids.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            grids.Controls.Add(NewGrid(dataTable), 0, 0);
            grids.Controls.Add(NewGrid(resultTable), 1, 0);
            // When the parameter box is empty the protocol defaults to 2. Non-numeric text makes
            // Convert.ToInt32 throw, which RunCommand catches and shows.
            AddCommands(pageRead, grids,
                ("清空档案", ClearArchive),
                ("添加节点", () => AddNode(GwAddr().ToUpper(), Convert.ToInt32(txt_Value.Text.Trim() == "" ? "2" : txt_Value.Text.Trim()))),
                ("清空结果", () => RunOnUi(() => resultTable.Rows.Clear())),
                ("导出结果", () => ExportTable(resultTable, PurifiedExcelHelper.TableToExcel)));

            FlowLayoutPanel file = new FlowLayoutPanel { AutoSize = true };
            file.Controls.AddRange(new Control[] { NewLabel("升级文件"), txt_UpdateFile, NewLabel("进度"), txt_UpdateProgress });
            AddCommands(pageUpdate, file, ("选择文件", () =>
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        txt_UpdateFile.Text = dialog.FileName;
                    }
                }
            }));
        }

        /// <summary>
        /// 清空档案，保留主节点
        /// </summary>
        public void ClearArchive()
        {
            RunOnUi(() =>
            {
                // Clearing also removes the master row, so it is re-added at once with CCO, or
                // with an empty address while CCO is still null.
                dataTable.Rows.Clear();
                dataTable.Rows.Add(CCO ?? string.Empty, 0);
            });
        }

        /// <summary>
        /// 档案中没有此地址时加入
        /// </summary>
        public void AddNode(string address, int protocol)
        {
            RunOnUi(() =>
            {
                // An empty archive gets its master row first, so slave nodes never land in row 0.
                if (dataTable.Rows.Count == 0)
                {
                    dataTable.Rows.Add(CCO ?? string.Empty, 0);
                }
                // Quotes are stripped so the address cannot end the filter's string literal early.
                // If any row, including the master row, already has this address, nothing is
                // added.
                if (dataTable.Select("ColumnAddress = '" + address.Replace("'", "") + "'").Length == 0)
                {
                    dataTable.Rows.Add(address, protocol);
                }
            });
        }

        /// <summary>
        /// 一条抄读结果
        /// </summary>
        public void AddResult(string address, int protocol, DateTime start, DateTime end, string result)
        {
            // Only the 645-1997 enum value gives "645-97", and every other protocol is labelled
            // "645-07". Duration is in whole milliseconds: a start of 10:00:00.000 and an end of
            // 10:00:01.2346 give "1235ms".
            RunOnUi(() => resultTable.Rows.Add(address, protocol == (int)SdkCommon.EnumProtocolType.DLT_645_1997 ? "645-97" : "645-07",
                start.ToString("yyyy-MM-dd HH:mm:ss.fff"), (end - start).TotalMilliseconds.ToString("0") + "ms", result));
        }

        /// <summary>
        /// 选择文件后导出表格
        /// </summary>
        public void ExportTable(DataTable table, Action<DataTable, string> export)
        {
            // The default name comes from the table name, e.g. 抄读结果.xlsx. The export runs only
            // after OK, and any exception it throws reaches the caller.
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "Excel文件|*.xlsx;*.xls", FileName = table.TableName + ".xlsx" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    export(table, dialog.FileName);
                }
            }
        }

        public void ShowMAC(string mac)
        {
            RunOnUi(() =>
            {
                txt_CCOAddress.Text = mac;
                // Row 0 is the master node: an empty archive gets a new row with protocol 0, and
                // otherwise only the address of row 0 is replaced.
                if (dataTable.Rows.Count == 0)
                {
                    dataTable.Rows.Add(mac, 0);
                }
                else
                {
                    dataTable.Rows[0]["ColumnAddress"] = mac;
                }
            });
        }

        public void ShowVersionInfo(string version)
        {
            // DisplayOutPut also writes the text to the normal log.
            DisplayOutPut("版本信息：" + version);
            RunOnUi(() => txt_CCOVersion.Text = version);
        }

        public void ShowNodeNum(string num) => RunOnUi(() => txt_NodeNum.Text = num);

        public void ShowBand(string band) => RunOnUi(() => txt_CCOBand.Text = band);
    }
}
