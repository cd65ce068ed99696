/*
 * Defines the main window and the helpers its pages share. The constructor starts the three log
 * writers and builds the connection row, parameter row, tab control and two output panes, then
 * InitTooling, InitReading, InitGw and InitCsg fill the pages. The output methods and RunOnUi let
 * background code update the UI. AddCommands routes every button through RunCommand, so exceptions
 * are logged and shown rather than escaping the click handler. GetFormMainInstance hands out one
 * shared instance, which it creates on first use.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraTab;

namespace MeterReading
{
    /// <summary>
    /// 主窗体：串口、规约选择、命令页和两个输出窗格
    /// </summary>
    public partial class XtraForm1 : XtraForm
    {
        /// <summary>
        /// SdkCommon解析字段后的回调
        /// </summary>
        public delegate void Analysis_basic_delegate();

        private static XtraForm1 formMain;

        /// <summary>
        /// 全程序唯一的主窗体
        /// </summary>
        public static XtraForm1 GetFormMainInstance()
        {
            if (formMain == null)
            {
                formMain = new XtraForm1();
            }
            return formMain;
        }

        public ComboBox comboPort = new ComboBox { Width = 130 };
        /// <summary>
        /// DropDownList limits both boxes to their listed items. Index 1 selects 9600 baud, and the
        /// protocol box starts on 376.2.
        /// </summary>
        public ComboBox comboBaudrate = new ComboBox { Width = 80, DropDownStyle = ComboBoxStyle.DropDownList };
        public ComboBox comboProtocol = new ComboBox { Width = 70, DropDownStyle = ComboBoxStyle.DropDownList };
        /// <summary>
        /// MaxLength 12 matches the 12-digit zero padding that the tooling commands apply.
        /// </summary>
        public TextBox txt_address = new TextBox { Width = 110, MaxLength = 12 };
        public Button btnConnect = new Button { Text = "打开串口", AutoSize = true };
        public TextBox txt_Start = new TextBox { Width = 50, Text = "1" };
        public TextBox txt_Count = new TextBox { Width = 50, Text = "10" };
        public TextBox txt_Value = new TextBox { Width = 260 };
        public RichTextBox richTextBoxOutPut = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true };
        public RichTextBox richTextBoxMsg = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true };
        public XtraTabControl xtraTabControl1 = new XtraTabControl { Dock = DockStyle.Fill, Enabled = false };
        /// <summary>
        /// Page texts match the protocol combo items, and ShowOrHideTab picks pages by comparing
        /// these strings, so the two must stay identical.
        /// </summary>
        public XtraTabPage pageGw = new XtraTabPage { Text = "376.2" };
        public XtraTabPage pageCsg = new XtraTabPage { Text = "南网" };
        public XtraTabPage pageTooling = new XtraTabPage { Text = "工装" };
        public XtraTabPage pageRead = new XtraTabPage { Text = "抄表" };
        public XtraTabPage pageUpdate = new XtraTabPage { Text = "升级" };

        public XtraForm1()
        {
            Text = "载波模块调试工具";
            Size = new Size(1280, 860);
            // The logs are started first, so the log objects exist before any command or output
            // method can use them.
            StartLogs();

            // The port list is read once here, so ports attached later do not appear.
            comboPort.Items.AddRange(SerialPort.GetPortNames());
            comboBaudrate.Items.AddRange(new object[] { "2400", "9600", "19200", "38400", "57600", "115200" });
            comboBaudrate.SelectedIndex = 1;
            comboProtocol.Items.AddRange(new object[] { "376.2", "南网", "工装" });
            comboProtocol.SelectedIndex = 0;

            FlowLayoutPanel top = NewRow();
            top.Controls.AddRange(new Control[] { NewLabel("串口"), comboPort, NewLabel("波特率"), comboBaudrate, NewLabel("规约"), comboProtocol,
                NewLabel("节点地址"), txt_address, btnConnect });
            FlowLayoutPanel param = NewRow();
            param.Controls.AddRange(new Control[] { NewLabel("起始序号"), txt_Start, NewLabel("数量"), txt_Count, NewLabel("参数"), txt_Value });

            SplitContainer panes = new SplitContainer { Dock = DockStyle.Fill };
            panes.Panel1.Controls.Add(richTextBoxOutPut);
            panes.Panel1.Controls.Add(NewLabel("解析结果", DockStyle.Top));
            panes.Panel2.Controls.Add(richTextBoxMsg);
            panes.Panel2.Controls.Add(NewLabel("报文与异常", DockStyle.Top));
            SplitContainer main = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            main.Panel1.Controls.Add(xtraTabControl1);
            xtraTabControl1.TabPages.AddRange(new XtraTabPage[] { pageGw, pageCsg, pageTooling, pageRead, pageUpdate });
            main.Panel2.Controls.Add(panes);
            // Docked controls lay out from the last added first. So top is docked highest, param
            // goes below it, and main fills the rest. InitReading relies on this order when it
            // inserts its info row at index 1.
            Controls.Add(main);
            Controls.Add(param);
            Controls.Add(top);

            btnConnect.Click += btnConnect_Click;
            // The Init methods run after the layout exists because they add content to the pages
            // and to the form.
            InitTooling();
            InitReading();
            InitGw();
            InitCsg();
            Load += (s, e) =>
            {
                // Sizes are final only at Load, so the splits are set here. The tabs take three
                // fifths of the height, e.g. 800 px gives 480, and the panes split the width
                // equally.
                main.SplitterDistance = main.Height * 3 / 5;
                panes.SplitterDistance = panes.Width / 2;
            };
            // Closing the window tells the log writer threads to stop.
            FormClosed += (s, e) => { LogManage.IsStop = true; };
        }

        /// <summary>
        /// 创建三个日志处理程序，各在后台线程写文件
        /// </summary>
        private void StartLogs()
        {
            LogManage.IsStop = false;
            LogManage.LogInfoObj = new LogInfoHandler();
            LogManage.LogDCUObj = new LogDcuHandler();
            LogManage.LogErrorObj = new LogErrorHandler();
            // Background threads cannot keep the process alive after the form closes.
            new Thread(LogManage.LogInfoObj.WriteLog) { IsBackground = true }.Start();
            new Thread(LogManage.LogDCUObj.WriteLog) { IsBackground = true }.Start();
            new Thread(LogManage.LogErrorObj.WriteLog) { IsBackground = true }.Start();
        }

        /// <summary>
        /// 解析结果输出（可在任意线程调用）
        /// </summary>
        public void DisplayOutPut(string str)
        {
            LogManage.WriteToNormalLogAsLog4Net(str);
            AppendLine(richTextBoxOutPut, str);
        }

        /// <summary>
        /// 报文、异常和工装信息输出（可在任意线程调用）
        /// </summary>
        public void DoDisplayToRichBox(string str)
        {
            AppendLine(richTextBoxMsg, str);
        }

        private void AppendLine(RichTextBox box, string str)
        {
            // Each line gets a time prefix, e.g. "[14:03:05.120] text".
            RunOnUi(() => box.AppendText("[" + DateTime.Now.ToString("HH:mm:ss.fff") + "] " + str + "\n"));
        }

        /// <summary>
        /// 在界面线程上执行
        /// </summary>
        public void RunOnUi(Action action)
        {
            // Before the handle exists, InvokeRequired is false and BeginInvoke cannot be used, so
            // the action runs directly. BeginInvoke queues the action without waiting, so a caller
            // on another thread continues before the UI changes.
            if (IsHandleCreated && InvokeRequired)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// 按所用规约显示命令页（工装无抄表与升级页）；false 时显示全部页
        /// </summary>
        public void ShowOrHideTab(bool show)
        {
            RunOnUi(() =>
            {
                // Pages are removed and re-added in a fixed order. With 工装 only the tooling page
                // stays. With 376.2 the 376.2, 抄表 and 升级 pages stay. Passing show as false adds
                // all five.
                string protocol = comboProtocol.Text;
                xtraTabControl1.TabPages.Clear();
                foreach (XtraTabPage page in new[] { pageGw, pageCsg, pageTooling, pageRead, pageUpdate })
                {
                    bool own = page.Text == protocol || (protocol != "工装" && (page == pageRead || page == pageUpdate));
                    if (!show || own)
                    {
                        xtraTabControl1.TabPages.Add(page);
                    }
                }
            });
        }

        /// <summary>
        /// 在命令页上加一排按钮（文本，动作）和结果区
        /// </summary>
        public FlowLayoutPanel AddCommands(XtraTabPage page, Control results, params (string Text, Action Action)[] commands)
        {
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            foreach (var command in commands)
            {
                Button button = new Button { Text = command.Text, AutoSize = true };
                // Each click runs through RunCommand, so an exception is caught instead of leaving
                // the handler.
                button.Click += (s, e) => RunCommand(command.Text, command.Action);
                buttons.Controls.Add(button);
            }
            if (results != null)
            {
                results.Dock = DockStyle.Fill;
                page.Controls.Add(results);
            }
            // Results are added before the buttons, so the buttons dock at the top and the results
            // fill the rest. A null results control leaves only the button row.
            page.Controls.Add(buttons);
            return buttons;
        }

        /// <summary>
        /// 执行一条命令，输入错误或发送失败时显示异常
        /// </summary>
        public void RunCommand(string text, Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                // Only exceptions thrown while the action runs are caught; work it posts through
                // RunOnUi runs later, outside this try. The error is logged, then shown as the
                // command text plus 异常 and the message.
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                DoDisplayToRichBox(text + "异常: " + ex.Message);
            }
        }

        /// <summary>
        /// 带行号的表格
        /// </summary>
        public GridControl NewGrid(object dataSource)
        {
            GridControl grid = new GridControl { Dock = DockStyle.Fill, DataSource = dataSource };
            grid.MainView.SetShowRowNo();
            return grid;
        }

        private static FlowLayoutPanel NewRow()
        {
            return new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, WrapContents = true };
        }

        private static Label NewLabel(string text, DockStyle dock = DockStyle.None)
        {
            // Six pixels of top padding push the text down beside the taller boxes in the same
            // row.
            return new Label { Text = text, AutoSize = true, Dock = dock, Padding = new Padding(0, 6, 0, 0) };
        }
    }
}
