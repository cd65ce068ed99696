/*
 * Builds the tooling page for reading and writing a module's factory information. Each button
 * calls one FramingAndParseObj method and takes the address, password, operator code and value
 * from the page's boxes at the moment of the click. Replies come back through the public methods
 * at the end, which fill the same boxes on the UI thread. Because a read and its write share one
 * box per item, a value that was read can be edited and written straight back.
 */
using System;
using System.Windows.Forms;
using MeterReading.ToolingTools;

namespace MeterReading
{
    /// <summary>
    /// 工装页：STA模块出厂信息的读写
    /// </summary>
    public partial class XtraForm1
    {
        /// <summary>
        /// 双模命令已发出，应答按3字节数据标识解析
        /// </summary>
        public bool NetFlag = false;

        /// <summary>
        /// 等待模块主动请求地址，接收不足14字节的短帧；设置节点地址后清除
        /// </summary>
        public bool activeReporting = true;

        /// <summary>
        /// 资产编号帧带密码和操作者代码（模块主动写入），解析后回确认帧
        /// </summary>
        public bool ActiveassetNo = true;

        /// <summary>
        /// There is one box per version-info item. SearchVersionInfo fills them from a reply, and
        /// the matching write buttons send their current text.
        /// </summary>
        public TextBox txt_VendorCode = new TextBox(), txt_SoftInfo = new TextBox(), txt_BootloaderNum = new TextBox(),
            txt_RomsPostsData = new TextBox(), txt_MACAddress = new TextBox(), txt_HardwareVersionInfo = new TextBox(),
            txt_HardwarePublishData = new TextBox(), txt_SoftwareVersionNum = new TextBox(), txt_SoftwarePublishData = new TextBox(),
            txt_HardwareVersionNum = new TextBox(), txt_SetHardwarePublishData = new TextBox(), txt_ApplicationVersionNum = new TextBox(),
            txt_ZWChipID = new TextBox(), txt_ZWModuleID = new TextBox(), txt_ProductNum = new TextBox();

        /// <summary>
        /// These are labels rather than text boxes, so the dual-mode items are display only. The
        /// layout loop gives them a 3D border.
        /// </summary>
        public Label lb_ZWBootVersion = new Label(), lb_ZWBootloader = new Label(), lb_ZWPatch = new Label(), lb_CPU1NMData = new Label(),
            lb_CPU1NM = new Label(), lb_CPU1AppData = new Label(), lb_CPU1App = new Label(), lb_CPU0Data = new Label(), lb_CPU0 = new Label();

        /// <summary>
        /// Password and operator code start as eight zeros and are sent with every write that takes
        /// them. The read-only boxes only show replies and have no write command.
        /// </summary>
        public TextBox txt_Password = new TextBox { Text = "00000000" }, txt_OperatorCode = new TextBox { Text = "00000000" },
            txt_ChipVendorCode = new TextBox(), txt_AssetNo = new TextBox(), txt_ChipId = new TextBox(), txt_Band = new TextBox(),
            txt_TestSetUp = new TextBox(), txt_BuildNo = new TextBox { ReadOnly = true }, txt_Voltage = new TextBox { ReadOnly = true },
            txt_Phase = new TextBox { ReadOnly = true }, txt_Resetpin = new TextBox { ReadOnly = true }, txt_EVENTStatus = new TextBox { ReadOnly = true };

        /// <summary>
        /// The combo box keeps the default editable style, so ReadProductForm can show a value that
        /// is not in the list.
        /// </summary>
        public ComboBox cmb_ProductForm = new ComboBox();

        /// <summary>
        /// 工装页：参数与结果框、读写按钮
        /// </summary>
        private void InitTooling()
        {
            // The item order fixes the indexes 0, 1 and 2 that ReadProductForm maps a reply onto.
            cmb_ProductForm.Items.AddRange(new object[] { "单相", "三相", "二采" });
            // Each pair adds two controls, so six columns hold three label-and-box pairs per row.
            // AutoScroll covers rows that overflow the page.
            TableLayoutPanel panel = new TableLayoutPanel { ColumnCount = 6, AutoScroll = true };
            foreach (var (text, box) in new (string, Control)[] {
                ("密码", txt_Password), ("操作者代码", txt_OperatorCode), ("厂商代码", txt_VendorCode),
                ("软件版本信息", txt_SoftInfo), ("Bootloader版本", txt_BootloaderNum), ("芯片厂商代码", txt_ChipVendorCode),
                ("固件发布日期(模块)", txt_RomsPostsData), ("MAC地址", txt_MACAddress), ("硬件版本信息(模块)", txt_HardwareVersionInfo),
                ("硬件发布日期(模块)", txt_HardwarePublishData), ("软件版本号(芯片)", txt_SoftwareVersionNum), ("软件发布日期(芯片)", txt_SoftwarePublishData),
                ("硬件版本号(芯片)", txt_HardwareVersionNum), ("硬件发布日期(芯片)", txt_SetHardwarePublishData), ("应用程序版本号", txt_ApplicationVersionNum),
                ("产品形态", cmb_ProductForm), ("资产编号", txt_AssetNo), ("芯片ID", txt_ChipId),
                ("STA频段", txt_Band), ("测试指令", txt_TestSetUp), ("内部版本号", txt_BuildNo),
                ("电压值", txt_Voltage), ("相位", txt_Phase), ("复位引脚", txt_Resetpin),
                ("EVENT脚状态", txt_EVENTStatus), ("双模模块ID", txt_ZWModuleID), ("双模产品序列号", txt_ProductNum),
                ("双模芯片ID", txt_ZWChipID), ("双模Boot版本", lb_ZWBootVersion), ("双模Bootloader", lb_ZWBootloader),
                ("双模Patch", lb_ZWPatch), ("CPU1 NM日期", lb_CPU1NMData), ("CPU1 NM版本", lb_CPU1NM),
                ("CPU1 App日期", lb_CPU1AppData), ("CPU1 App版本", lb_CPU1App), ("CPU0日期", lb_CPU0Data), ("CPU0版本", lb_CPU0) })
            {
                // The width applies to labels too, so the display-only items line up with the text
                // boxes.
                box.Width = 220;
                if (box is Label label)
                {
                    label.BorderStyle = BorderStyle.Fixed3D;
                }
                panel.Controls.Add(NewLabel(text));
                panel.Controls.Add(box);
            }

            // These local functions run on every click, so each command reads the boxes' current
            // text and the current FramingAndParseObj instead of values captured at setup.
            FramingAndParse F() => FramingAndParseObj;
            // The node address is padded with leading zeros to 12 digits, e.g. "1234" becomes
            // "000000001234". The address box already limits input to 12 characters.
            string A() => txt_address.Text.Trim().PadLeft(12, '0');
            string P() => txt_Password.Text.Trim();
            string O() => txt_OperatorCode.Text.Trim();
            // Reads mostly pass only the address, and writes add password and operator code. The
            // parameter order differs between methods: SetRomsPostsData, SetProductForm and
            // SetBand take the value first, and SetRomsPostsData puts the operator code before the
            // password, so keep each call's order when editing. The Bootloader value is parsed as
            // hex, e.g. "1A" gives 26. Text that is not hex, or a value above FF, throws, and
            // RunCommand reports it.
            AddCommands(pageTooling, panel,
                ("读版本信息", () => F().ReadEditionInfo(A())),
                ("设置节点地址", () => F().setNodeAddress(A())),
                ("读厂商代码", () => F().SearchVendorCode(A())),
                ("写厂商代码", () => F().SetVendorCode(A(), P(), O(), txt_VendorCode.Text)),
                ("读软件版本信息", () => F().SearchSoftVersioninfo(A())),
                ("写软件版本信息", () => F().SetSoftVersioninfo(P(), O(), txt_SoftInfo.Text)),
                ("读Bootloader版本", () => F().SearchBootloaderVersionNum(A())),
                ("写Bootloader版本", () => F().SetBootloaderVersionNum(A(), P(), O(), Convert.ToByte(txt_BootloaderNum.Text.Trim(), 16))),
                ("读芯片厂商代码", () => F().SearchChipVendorCode(A())),
                ("写芯片厂商代码", () => F().SetChipVendorsCode(A(), P(), O(), txt_ChipVendorCode.Text)),
                ("读固件发布日期", () => F().SearchRomsPostsData(A())),
                ("写固件发布日期", () => F().SetRomsPostsData(txt_RomsPostsData.Text.Trim(), O(), P())),
                ("读MAC地址", () => F().ReadMACAddress(A())),
                ("写MAC地址", () => F().SetMACAddress(P(), O(), txt_MACAddress.Text)),
                ("读硬件版本信息", () => F().SearchHardwareVersionInfo(A())),
                ("写硬件版本信息", () => F().SetHardwareVersionInfo(A(), P(), O(), txt_HardwareVersionInfo.Text)),
                ("读硬件发布日期(模块)", () => F().SearchHardwarePublishData(A())),
                ("写硬件发布日期(模块)", () => F().SetHardwarePublishData(A(), P(), O(), txt_HardwarePublishData.Text.Trim())),
                ("读软件版本号(芯片)", () => F().SearchSoftwareVersionNum(A())),
                ("写软件版本号(芯片)", () => F().SetSoftwareVersionNum(A(), P(), O(), txt_SoftwareVersionNum.Text)),
                ("读软件发布日期(芯片)", () => F().SearchSoftwarePublishData(A())),
                ("写软件发布日期(芯片)", () => F().SetSoftwarePublishData(A(), P(), O(), txt_SoftwarePublishData.Text.Trim())),
                ("读硬件版本号(芯片)", () => F().SearchHardwareVersionNum(A())),
                ("写硬件版本号(芯片)", () => F().SetHardwareVersionNum(A(), P(), O(), txt_HardwareVersionNum.Text)),
                ("读硬件发布日期(芯片)", () => F().HardwarePublishDataRead(A())),
                ("写硬件发布日期(芯片)", () => F().HardwarePublishDataSet(A(), P(), O(), txt_SetHardwarePublishData.Text.Trim())),
                ("读应用程序版本号", () => F().SearchApplicationVersionNum(A())),
                ("写应用程序版本号", () => F().SetApplicationVersionNum(A(), P(), O(), txt_ApplicationVersionNum.Text.Trim())),
                ("读产品形态", () => F().ReadProductForm()),
                ("写产品形态", () => F().SetProductForm(cmb_ProductForm.Text, P(), O())),
                ("读资产编号", () => F().SearchAssetNo()),
                ("写资产编号", () => F().SetAssetNo(P(), O(), txt_AssetNo.Text)),
                ("读芯片ID", () => F().SearchChipId()),
                ("写芯片ID", () => F().SetChipId(P(), O(), txt_ChipId.Text)),
                ("读STA频段", () => F().ReadBand()),
                ("写STA频段", () => F().SetBand(txt_Band.Text.Trim(), P(), O())),
                ("写测试指令", () => F().SetTestSetUp(P(), O(), txt_TestSetUp.Text.Trim())),
                ("读内部版本号", () => F().SearchBuildNo()),
                ("读电压值", () => F().SearchVoltage()),
                ("读相位", () => F().ReadPhase()),
                ("读复位引脚", () => F().SearchResetpin()),
                ("读EVENT脚状态", () => F().ReadEVENTStatus()),
                ("读双模版本信息", () => F().ReadZWEditionInfo(A())),
                ("读双模模块ID", () => F().ReadModuleID(A())),
                ("写双模模块ID", () => F().SetModuleID(A(), txt_ZWModuleID.Text)),
                ("读双模产品序列号", () => F().ReadProductNum(A())),
                ("写双模产品序列号", () => F().SetProductNum(A(), txt_ProductNum.Text.Trim())),
                ("读双模芯片ID", () => F().ReadChipID(A())),
                ("写双模芯片ID", () => F().SetChipID(A(), txt_ZWChipID.Text.Trim())),
                ("写双模芯片ID(两段)", () => F().SetZWChipID(A(), txt_ZWChipID.Text.Trim())));
        }

        /// <summary>
        /// 版本信息（048200FF）的各项
        /// </summary>
        public void SearchVersionInfo(ClassDTByDataId.DataId_048200FF info)
        {
            // Maps one parsed reply onto thirteen boxes in a single UI-thread call. Version goes
            // to the Bootloader box and ChipManu to the chip vendor box.
            RunOnUi(() =>
            {
                txt_VendorCode.Text = info.VendorCode;
                txt_SoftInfo.Text = info.SoftVersioninfo;
                txt_BootloaderNum.Text = info.Version;
                txt_ChipVendorCode.Text = info.ChipManu;
                txt_RomsPostsData.Text = info.RomsPostsData;
                txt_MACAddress.Text = info.MACAddress;
                txt_HardwareVersionInfo.Text = info.HardWareInfo;
                txt_HardwarePublishData.Text = info.HardPostsData;
                txt_SoftwareVersionNum.Text = info.SoftVersionNo;
                txt_SoftwarePublishData.Text = info.SoftPostsData;
                txt_HardwareVersionNum.Text = info.HardWareVersionNo;
                txt_SetHardwarePublishData.Text = info.HardWarePostsData;
                txt_ApplicationVersionNum.Text = info.Applicationversion;
            });
        }

        /// <summary>
        /// 产品形态：下拉框序号（0单相 1三相 2二采），其他值原样显示
        /// </summary>
        public void ReadProductForm(string productForm)
        {
            RunOnUi(() =>
            {
                // A number below the item count selects that item, e.g. "1" selects 三相. "5" or
                // non-numeric text is shown as typed text. A negative number such as "-1" also
                // passes the test and clears the selection.
                if (int.TryParse(productForm, out int index) && index < cmb_ProductForm.Items.Count)
                {
                    cmb_ProductForm.SelectedIndex = index;
                }
                else
                {
                    cmb_ProductForm.Text = productForm;
                }
            });
        }

        /// <summary>
        /// Each of these setters only writes one reply into its box through RunOnUi, so parsing
        /// code may call them from any thread.
        /// </summary>
        public void SearchAssetNo(string assetNo) => RunOnUi(() => txt_AssetNo.Text = assetNo);

        public void SearchBuildNo(string buildNo) => RunOnUi(() => txt_BuildNo.Text = buildNo);

        public void SearchChipId(string chipId) => RunOnUi(() => txt_ChipId.Text = chipId);

        public void SearchVoltage(string voltage) => RunOnUi(() => txt_Voltage.Text = voltage);

        public void ReadPhase(string phase) => RunOnUi(() => txt_Phase.Text = phase);

        public void ReadResetpin(string resetpin) => RunOnUi(() => txt_Resetpin.Text = resetpin);

        public void ReadEVENTStatus(string status) => RunOnUi(() => txt_EVENTStatus.Text = status);

        /// <summary>
        /// STA频段：按十六进制显示，与写STA频段的输入一致
        /// </summary>
        public void ReadSTABand(int band) => RunOnUi(() => txt_Band.Text = band.ToString("X2"));
    }
}
