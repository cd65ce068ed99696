/*
 * Decodes the data unit of a received frame by its AFN and FN codes. Each case passes the bytes to
 * a matching Analysis_ method, then reads the pro376 result structure for that code and writes its
 * fields to pro376.form1, either through DisplayOutPut or through a form Show/Search method.
 * Several cases also drive state held on form1. AFN00 F1 starts TimerRouteStatus when nodeEnroll
 * is set. While nodeEnrolls is set, AFN06 F1 and F4 sort reported addresses into exist_list and
 * nonexist_list and restart that timer. AFN06 F3 or an AFN00 F2 denial ends the enrollment. The
 * result is the text gathered in reStr, or the exception text when decoding fails.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using static MeterReading.ProtocolSDK;

namespace MeterReading.帧格式
{
    public partial class ProtocolAnalysis
    {
        /// <summary>
        /// Returns the text collected in reStr, which only the AFN03 F100 and AFN06 F1 cases fill.
        /// Every other successful path returns an empty string. If an exception is caught, its
        /// ToString() text comes back instead. An afn or fn value that matches no case leaves the
        /// result empty.
        /// </summary>
        public string Analysis376_2(byte[] dataUnit, ProtocolDll pro376, int afn, int fn, string boardInfoTrunBCD = "1")
        {
            // ToArray copies the incoming bytes, so ByteArrayDataRegion holds its own array while
            // each case still passes dataUnit itself to its parser. A null dataUnit throws here,
            // before the try block. That exception reaches the caller without being logged, and no
            // section markers are written.
            ByteArrayDataRegion = dataUnit.ToArray();
            // Collects text that is shown in one DisplayOutPut call after the switch and is also
            // returned. Most cases write straight to the form instead of adding here.
            string reStr = string.Empty;
            try
            {
                // This start marker pairs with the end marker in the finally block. The finally
                // block runs however the try block exits, including the catch path's return, so an
                // opened section is closed whenever the flag is still set.
                if (Parent.IsAnalyze3762Frame)
                {
                    Parent.StrResultSection += "\r\n";
                    Parent.StrFrameSect += Parent.StrFrameDivideLine + "数据域 详细分段 开始\r\n";
                }
                // Each outer case matches an AFN code and each inner switch matches an FN code. A
                // pair with no case does nothing beyond the trailing DisplayOutPut of the empty
                // reStr.
                switch (afn)
                {
                    case AFN00H_CMD.AFN: //确认/否认
                        switch (fn)
                        {
                            // F1 is a confirmation. If nodeEnroll is set, the flag is cleared so
                            // that only the first confirmation after it was set starts the timer.
                            // TimerRouteStatus is then set up with 600000 and started. nodeEnrolls
                            // is left set, so the AFN06 F1 and F4 cases keep restarting this
                            // timer, using the same 600 * 1000 interval, as reports arrive.
                            case AFN00H.F1: //确认
                                Analysis_AFN0F1(dataUnit, pro376); //处理
                                if (pro376.form1.nodeEnroll)
                                {
                                    pro376.form1.nodeEnroll = false;
                                    // The timer returned by TimerInit replaces the field. The
                                    // later Stop, Interval, Start and TimerDestroy calls in the
                                    // AFN06 cases therefore act on this returned instance.
                                    pro376.form1.TimerRouteStatus = pro376.form1.TimerInit(pro376.form1.TimerRouteStatus, 600000, pro376.form1.TimeoutRouteStatus, false, true);
                                    pro376.form1.TimerRouteStatus.Start();
                                }
                                break;
                            // A denial prints ErrorStatus. If nodeEnroll is set, it clears both
                            // nodeEnroll and nodeEnrolls. With nodeEnrolls false, the AFN06 cases
                            // stop recording reported addresses, and AFN06 F3 prints no enrollment
                            // summary.
                            case AFN00H.F2: //否认
                                Analysis_AFN0F2(dataUnit, pro376);
                                pro376.form1.DisplayOutPut("执行失败," + pro376.StuAFN00F2Up.ErrorStatus);
                                if (pro376.form1.nodeEnroll)
                                {
                                    pro376.form1.nodeEnroll = false;
                                    pro376.form1.nodeEnrolls = false;
                                }
                                break;

                        }
                        break;
                    // AFN02 has no inner FN switch, so every FN under this AFN goes through the F1
                    // parser and the StuAFN02F1Up fields.
                    case AFN02H_CMD.AFN: // 链路接口检测
                        Analysis_AFN2F1(dataUnit, pro376);
                        pro376.form1.DisplayOutPut("通信协议类型:" + pro376.StuAFN02F1Up.CommuType);
                        pro376.form1.DisplayOutPut("报文长度:" + pro376.StuAFN02F1Up.MessageLength);
                        pro376.form1.DisplayOutPut("报文的数据内容:" + SdkCommon.ByteArrayToString(pro376.StuAFN02F1Up.ByteArrayMessageData, 16, " "));
                        break;
                    case AFN03H_CMD.AFN: //查询显示信息
                        switch (fn)
                        {
                            // F1 output goes to three places: the output log line by line, one
                            // combined version line through ShowVersionInfo, and the whole
                            // StuAFN03F1Up structure through ShowCCOVendorCodeAndVersionInfo.
                            case AFN03H.F1:
                                Analysis_AFN3F1(dataUnit, pro376);
                                pro376.form1.DisplayOutPut("厂商代码:" + pro376.StuAFN03F1Up.VendorCodeStr);
                                pro376.form1.DisplayOutPut("芯片代码:" + pro376.StuAFN03F1Up.ChipCodeStr);
                                pro376.form1.DisplayOutPut("版本日期:" + pro376.StuAFN03F1Up.VersionDate);
                                pro376.form1.DisplayOutPut("版本:" + pro376.StuAFN03F1Up.Version);
                                pro376.form1.ShowVersionInfo("厂商代码:" + pro376.StuAFN03F1Up.VendorCodeStr + " 芯片代码:" + pro376.StuAFN03F1Up.ChipCodeStr+ " 版本日期:" + pro376.StuAFN03F1Up.VersionDate + " 版本:" + pro376.StuAFN03F1Up.Version);
                                pro376.form1.ShowCCOVendorCodeAndVersionInfo(pro376.StuAFN03F1Up);

                                break;
                            case AFN03H.F2:
                                Analysis_AFN3F2(dataUnit, pro376);
                                pro376.form1.DisplayOutPut("噪音数值:" + pro376.StuAFN03F2Up.Noise);
                                break;
                            case AFN03H.F3:
                                Analysis_AFN3F3(dataUnit, pro376);
                                pro376.form1.DisplayOutPut("从节点总数量：" + pro376.StuAFN03F3Up.TotalNodeNumber);
                                pro376.form1.DisplayOutPut("当前帧传输从节点数量：" + pro376.StuAFN03F3Up.CurrentNodeNumber);
                                // The loop bound is the NodeInfo array length, not
                                // CurrentNodeNumber. The lines printed follow how many entries the
                                // structure holds, even when the two counts differ.
                                for (var i = 0; i < pro376.StuAFN03F3Up.NodeInfo.Length; i++)
                                {
                                    pro376.form1.DisplayOutPut("从节点地址：" + pro376.StuAFN03F3Up.NodeInfo[i].SlaveNodeAddr);
                                    pro376.form1.DisplayOutPut("侦听信号品质：" + pro376.StuAFN03F3Up.NodeInfo[i].SignalQuality);
                                    pro376.form1.DisplayOutPut("中继级别：" + pro376.StuAFN03F3Up.NodeInfo[i].RelayLevel);
                                    pro376.form1.DisplayOutPut("数据侦听次数：" + pro376.StuAFN03F3Up.NodeInfo[i].InterceptionCount);
                                }
                                break;
                            // F4 stores the master node address in form1.CCO. Connect acts as a
                            // one-shot flag: the first F4 after it is set enables the tab control,
                            // shows the tabs and clears the flag. Later F4 replies only refresh
                            // CCO and the MAC display.
                            case AFN03H.F4:
                                Analysis_AFN3F4(dataUnit, pro376);
                                pro376.form1.CCO = pro376.StuAFN03F4Up.MasterNodeAddr;
                                if (pro376.form1.Connect)
                                {
                                    pro376.form1.xtraTabControl1.Enabled = true;
                                    pro376.form1.ShowOrHideTab(true);
                                    pro376.form1.Connect = false;
                                }
                                pro376.form1.ShowMAC(pro376.StuAFN03F4Up.MasterNodeAddr);
                                break;
                            case AFN03H.F5:
                                Analysis_AFN3F5(dataUnit, pro376);
                                pro376.form1.DisplayOutPut("信道数量：" + pro376.StuAFN03F5Up.ChannelNumber);
                                pro376.form1.DisplayOutPut("周期抄表模式：" + pro376.StuAFN03F5Up.ReadDeviceMode);
                                pro376.form1.DisplayOutPut("主节点信道特征：" + pro376.StuAFN03F5Up.MainChannelProperty);
                                pro376.form1.DisplayOutPut("速率数量：" + pro376.StuAFN03F5Up.TotalRateNumber);
                                // The loop runs TotalRateNumber times and indexes ShortArraySpeed
                                // and ByteArraySpeedFlag with the same i. If either array is
                                // shorter, the IndexOutOfRangeException is caught below. The
                                // method then returns the exception text, after the lines already
                                // printed.
                                for (int i = 0; i < pro376.StuAFN03F5Up.TotalRateNumber; i++)
                                {
                                    pro376.form1.DisplayOutPut("第" + (i + 1) + "个通信速率" + pro376.StuAFN03F5Up.ShortArraySpeed[i]);
                                    pro376.form1.DisplayOutPut("速率标识：" + pro376.StuAFN03F5Up.ByteArraySpeedFlag[i]);
                                }
                                break;
                            case AFN03H.F6:
                                Analysis_AFN3F6(dataUnit, pro376);
                                // An InterfereSign of 0 reads as no interference. Any other value
                                // is shown as interference.
                                pro376.form1.DisplayOutPut("干扰状态：" + (pro376.StuAFN03F6Up.InterfereSign == 0 ? "没有干扰" : "有干扰"));
                                break;
                            case AFN03H.F7:
                                Analysis_AFN3F7(dataUnit, pro376);
                                pro376.form1.DisplayOutPut("最大超时时间：" + pro376.StuAFN03F7Up.OverTime);
                                break;
                            case AFN03H.F8:
                                Analysis_AFN3F8(dataUnit, pro376);
                                pro376.form1.DisplayOutPut("无线信道组：" + pro376.StuAFN03F8Up.Channel);
                                pro376.form1.DisplayOutPut("无线主节点发射功率：" + pro376.StuAFN03F8Up.TransmittedPower);
                                break;
                            case AFN03H.F9:
                                Analysis_AFN3F9(dataUnit, pro376);
                                pro376.form1.DisplayOutPut("广播通讯延迟时间：" + pro376.StuAFN03F9Up.DelayTime);
                                pro376.form1.DisplayOutPut("通信协议类型：" + pro376.StuAFN03F9Up.CommuType);
                                pro376.form1.DisplayOutPut("报文长度：" + pro376.StuAFN03F9Up.MessageLength);
                                pro376.form1.DisplayOutPut("报文的数据内容：" + SdkCommon.ByteArrayToString(pro376.StuAFN03F9Up.ByteArrayMessageData, 16, " "));
                                break;
                            case AFN03H.F10:
                                // F10 output follows the structure's layout. It prints
                                // communication mode, route mode and cycle reading mode, each as a
                                // raw value then an explanation. Then come the run-mode bits,
                                // channel and power-loss data, the limits and counts, the vendor
                                // block, and finally one line per rate.
                                Analysis_AFN3F10(dataUnit, pro376);
                                pro376.form1.DisplayOutPut(pro376.StrFrameDivideLineShort + "F10 本地通信模块运行模式信息" + ";");
                                pro376.form1.DisplayOutPut("通信方式" + ":" + pro376.StuAFN03F10Up.LocalCommModuleRunInfo.CommuMode.ToString());
                                pro376.form1.DisplayOutPut(GetExplain_CommunicationMode(pro376.StuAFN03F10Up.LocalCommModuleRunInfo.CommuMode));
                                pro376.form1.DisplayOutPut("路由管理方式" + ":" + pro376.StuAFN03F10Up.LocalCommModuleRunInfo.RouteMode.ToString());
                                pro376.form1.DisplayOutPut(GetExplain_RouteManageMode(pro376.StuAFN03F10Up.LocalCommModuleRunInfo.RouteMode));
                                pro376.form1.DisplayOutPut(DealWithBitValue(pro376.StuAFN03F10Up.LocalCommModuleRunInfo.SlaveNodeMode, "从节点信息模式", "", "不需要下发从节点信息;", "需要下发从节点信息"));
                                pro376.form1.DisplayOutPut("周期抄表方式" + ":" + pro376.StuAFN03F10Up.LocalCommModuleRunInfo.CycleRecvMode.ToString());
                                pro376.form1.DisplayOutPut(GetExplain_CycleMeterReadMode(pro376.StuAFN03F10Up.LocalCommModuleRunInfo.CycleRecvMode));
                                // DelaySupportMode and LowVoltNetMissInfo are printed as two-digit
                                // hex through X2 before their explanations. For example, 5 prints
                                // as 05 and 26 as 1A.
                                pro376.form1.DisplayOutPut("传输延时参数支持(Hex)" + ":" + pro376.StuAFN03F10Up.LocalRunMode.DelaySupportMode.ToString("X2"));
                                pro376.form1.DisplayOutPut(GetExplain_DelaySupportMode(pro376.StuAFN03F10Up.LocalRunMode.DelaySupportMode));
                                pro376.form1.DisplayOutPut("失败节点切换发起方式" + ":" + pro376.StuAFN03F10Up.LocalRunMode.FailActionMode.ToString());
                                pro376.form1.DisplayOutPut(GetExplain_FailActionMode(pro376.StuAFN03F10Up.LocalRunMode.FailActionMode));
                                pro376.form1.DisplayOutPut(DealWithBitValue(pro376.StuAFN03F10Up.LocalRunMode.BroadcastAckMode, "广播命令确认方式", "",
                                    "广播命令在本地通信模块执行广播通信过程完毕后返回确认报文"
                                    , "广播命令在本地信道执行广播通信之前就返回确认报文，需要集中器等待的时间在确认报文的等待执行时间信息中体现"));

                                pro376.form1.DisplayOutPut(DealWithBitValue(pro376.StuAFN03F10Up.LocalRunMode.BroadcastActionMode, "广播命令信道执行方式", "",
                                    "执行广播命令不需要信道标识", "广播命令要根据报文中的信道标识逐个发送"));
                                pro376.form1.DisplayOutPut("信道数量" + ":" + pro376.StuAFN03F10Up.LocalRunModes.ChannelNum);
                                pro376.form1.DisplayOutPut("低压电网掉电信息(仅对带有多个逻辑信道的低压电力线载波有效)(Hex)" + ": " + pro376.StuAFN03F10Up.LocalRunModes.LowVoltNetMissInfo.ToString("X2"));
                                pro376.form1.DisplayOutPut(GetExplain_LowVoltNetMissInfo(pro376.StuAFN03F10Up.LocalRunModes.LowVoltNetMissInfo));
                                pro376.form1.DisplayOutPut(pro376.StrFrameDivideLineShort);
                                pro376.form1.DisplayOutPut("速率数量" + "： " + pro376.StuAFN03F10Up.RateNum);
                                pro376.form1.DisplayOutPut("从节点监控最大超时时间" + "(单位: s)" + " : " + pro376.StuAFN03F10Up.SlaveNodeMaxOverTime);
                                pro376.form1.DisplayOutPut("广播命令最大超时时间" + "(单位: s)" + " : " + pro376.StuAFN03F10Up.BroadcastMaxOverTime);
                                pro376.form1.DisplayOutPut("最大支持的报文长度" + ": " + pro376.StuAFN03F10Up.MaxMessageLength);
                                pro376.form1.DisplayOutPut("文件传输支持的最大单个数据包长度" + ": " + pro376.StuAFN03F10Up.MaxPackageLength);
                                pro376.form1.DisplayOutPut("升级操作等待时间(s)" + ": " + pro376.StuAFN03F10Up.UpgradeWaitTime);
                                pro376.form1.DisplayOutPut("主节点地址" + ": " + pro376.StuAFN03F10Up.MainNodeAddress);
                                pro376.form1.DisplayOutPut("支持的最大从节点数量" + ": " + pro376.StuAFN03F10Up.MaxNodeNum);
                                pro376.form1.DisplayOutPut("当前从节点数量" + ": " + pro376.StuAFN03F10Up.SlaveNodeNum);
                                pro376.form1.DisplayOutPut("通信模块使用的协议发布日期" + ": " + pro376.StuAFN03F10Up.UseProtocolReleaseTime);
                                pro376.form1.DisplayOutPut("通信模块使用的协议最后备案日期发布日期" + ": " + pro376.StuAFN03F10Up.UseProtocolArchiveTime);

                                pro376.form1.DisplayOutPut(pro376.StrFrameDivideLineShort);
                                pro376.form1.DisplayOutPut("通信模块厂商代码和版本信息" + " :");
                                pro376.form1.DisplayOutPut("当前厂商代码" + "：" + pro376.StuAFN03F10Up.StructVendor.VendorCodeStr);
                                pro376.form1.DisplayOutPut("当前芯片代码" + "：" + pro376.StuAFN03F10Up.StructVendor.ChipCodeStr);
                                pro376.form1.DisplayOutPut("当前版本日期" + "：" + pro376.StuAFN03F10Up.StructVendor.VersionDate);
                                pro376.form1.DisplayOutPut("当前版本" + "：" + pro376.StuAFN03F10Up.StructVendor.Version);

                                // Prints one line for each of the RateNum entries of
                                // CommRateArray. A ByRateFlag of 0 appends bit/s, 1 appends
                                // kbit/s, and any other value leaves the unit empty. For example,
                                // SRate 100 with flag 1 on the first entry prints "第 1 个通信速率: 100
                                // kbit/s".
                                for (var i = 0; i < pro376.StuAFN03F10Up.RateNum; i++)
                                {
                                    pro376.form1.DisplayOutPut(pro376.StrFrameDivideLineShort);
                                    string strByRateFlag = string.Empty;
                                    if (pro376.StuAFN03F10Up.CommRateArray[i].ByRateFlag == 0)
                                    {
                                        strByRateFlag = "bit/s";
                                    }
                                    else if (pro376.StuAFN03F10Up.CommRateArray[i].ByRateFlag == 1)
                                    {
                                        strByRateFlag = "kbit/s";
                                    }
                                    pro376.form1.DisplayOutPut("第 " + (i + 1).ToString() + " 个通信速率" + ": " + pro376.StuAFN03F10Up.CommRateArray[i].SRate + " " + strByRateFlag);
                                }
                                break;
                            case AFN03H.F11:
                                Analysis_AFN3F11(dataUnit, pro376);
                                pro376.form1.DisplayOutPut("Afn功能码：" + pro376.StuAFN03F11Up.AfnFunctionCode);
                                pro376.form1.DisplayOutPut("Fl~F255 等数据单元支持情况：" + pro376.StuAFN03F11Up.SupportBit);
                                // The support bitmap is shown twice: once as SupportBit and once
                                // as a spaced byte dump of ByteArraySupport.
                                pro376.form1.DisplayOutPut("字节形式：" + SdkCommon.ByteArrayToString(pro376.StuAFN03F11Up.ByteArraySupport, 16, " "));
                                break;
                            case AFN03H.F12:
                                Analysis_AFN3F12(dataUnit, pro376);
                                pro376.form1.DisplayOutPut("模块厂商代码：" + pro376.StuAFN03F12Up.ManufactoryCode);
                                pro376.form1.DisplayOutPut("模块ID长度：" + pro376.StuAFN03F12Up.IdLength);
                                pro376.form1.DisplayOutPut("模块ID格式：" + GetExplain_NodeType_IDStyle(pro376.StuAFN03F12Up.IdStyle));
                                pro376.form1.DisplayOutPut("模块ID：" + pro376.StuAFN03F12Up.Id);
                                // After the log lines, the whole StuAFN03F12Up structure is handed
                                // to ShowCCOModuleIDInfo.
                                pro376.form1.ShowCCOModuleIDInfo(pro376.StuAFN03F12Up);
                                break;
                            case AFN03H.F16:
                                Analysis_AFN3F16(dataUnit, pro376);
                                pro376.form1.DisplayOutPut("宽带载波频段：" + pro376.StuAFN03F16Up.FrequencyBand);
                                // The band is printed to the log and also passed to ShowBand as
                                // its ToString() text.
                                pro376.form1.ShowBand(pro376.StuAFN03F16Up.FrequencyBand.ToString());
                                break;
                            case AFN03H.F17:
                                // F17 and F18 print nothing to the log; their results go only to
                                // the form's display methods.
                                Analysis_AFN3F17(dataUnit, pro376);
                                pro376.form1.ShowWirelessBand(pro376.StuAFN03F17Up);
                                break;
                            case AFN03H.F18:
                                Analysis_AFN3F18(dataUnit, pro376);
                                pro376.form1.ShowDualModeNetManner(pro376.StuAFN03F18Up.DualModeNetManner);
                                break;
                            case AFN03H.F100:
                                Analysis_AFN3F100(dataUnit, pro376);
                                // Unlike the other AFN03 cases, F100 appends to reStr. Its line
                                // therefore appears in the single DisplayOutPut after the switch
                                // and in the returned string.
                                reStr += "场强门限：" + pro376.StuAFN03F100Up.FieldIntensityThreshold + "\r\n";
                                break;
                        }
                        break;
                    // Every AFN06 case calls Answer(pro376) after parsing. In F1, F2, F4 and F5
                    // this comes after the display and bookkeeping. In F3 it comes before the
                    // enrollment summary.
                    case AFN06H_CMD.AFN: //主动上报
                        switch (fn)
                        {
                            case AFN06H.F1:
                                Analysis_AFN06F1(dataUnit, pro376);
                                pro376.form1.DisplayOutPut(pro376.StrFrameDivideLineShort + "上报从节点信息：");
                                pro376.form1.DisplayOutPut("上报从节点的数量:" + pro376.StuAFN06F1Up.TotalNodeNumber);
                                // This display loop runs TotalNodeNumber times over ReportNode,
                                // while the enrollment loop below runs ReportNode.Length times.
                                for (int i = 0; i < pro376.StuAFN06F1Up.TotalNodeNumber; i++)
                                {
                                    pro376.form1.DisplayOutPut("从节点" + (i + 1) + "从节点地址:" + pro376.StuAFN06F1Up.ReportNode[i].Address);
                                    pro376.form1.DisplayOutPut("从节点" + (i + 1) + "通信协议类型:" + GetExplain_Protocol(pro376.StuAFN06F1Up.ReportNode[i].CommuType));
                                    pro376.form1.DisplayOutPut("从节点" + (i + 1) + "序号:" + pro376.StuAFN06F1Up.ReportNode[i].NodeNumber);
                                }
                                // This header goes into reStr, so it is also returned to the
                                // caller. The node details above go only to the output log.
                                reStr += pro376.StrFrameDivideLineShort + "上报从节点信息：" + ";";
                                // While enrollment is active, each reported address is matched
                                // against the archive table rows and sorted into the existing or
                                // non-existing list. Row 0 is skipped here. Each address goes
                                // into a list once, however often it is reported or matched.
                                if (pro376.form1.nodeEnrolls)
                                {
                                    // Node_exist is shared by all addresses and reset to false at
                                    // the end of each outer pass. A match for one address
                                    // therefore cannot mark the next address as found.
                                    bool Node_exist = false;
                                    for (int i = 0; i < pro376.StuAFN06F1Up.ReportNode.Length; i++)
                                    {
                                        // Several archive rows with the same address each set
                                        // Node_exist. The Contains check means they still add the
                                        // address only once.
                                        for (int j = 1; j < pro376.form1.dataTable.Rows.Count; j++)
                                        {
                                            if (pro376.form1.dataTable.Rows[j]["ColumnAddress"].ToString() == pro376.StuAFN06F1Up.ReportNode[i].Address)
                                            {
                                                Node_exist = true;
                                                if (!pro376.form1.exist_list.Contains(pro376.StuAFN06F1Up.ReportNode[i].Address))
                                                    pro376.form1.exist_list.Add(pro376.StuAFN06F1Up.ReportNode[i].Address);
                                            }
                                        }
                                        // An address goes to nonexist_list only when no archive
                                        // row from 1 onward matched it, and only if that list does
                                        // not already hold it.
                                        if (Node_exist == false && !pro376.form1.nonexist_list.Contains(pro376.StuAFN06F1Up.ReportNode[i].Address))
                                        {
                                            pro376.form1.nonexist_list.Add(pro376.StuAFN06F1Up.ReportNode[i].Address);
                                        }
                                        Node_exist = false;
                                    }
                                    // Stop, the Interval assignment and Start restart the 600 000
                                    // ms wait from this report. This matches the value given to
                                    // TimerInit in the AFN00 F1 case.
                                    pro376.form1.TimerRouteStatus.Stop();
                                    pro376.form1.TimerRouteStatus.Interval = 600 * 1000;
                                    pro376.form1.TimerRouteStatus.Start();
                                }
                                // Answer is called whether or not enrollment is active.
                                Answer(pro376);
                                break;
                            // F2 prints the node number, protocol type, upstream time, frame
                            // length and a hex dump of ByteArray645Data, then answers.
                            case AFN06H.F2:
                                Analysis_AFN06F2(dataUnit, pro376);
                                pro376.form1.DisplayOutPut(pro376.StrFrameDivideLineShort + "上报抄读数据");
                                pro376.form1.DisplayOutPut("从节点序号:" + pro376.StuAFN06F2Up.NodeNum);
                                pro376.form1.DisplayOutPut("通信协议类型:" + GetExplain_Protocol(pro376.StuAFN06F2Up.CommunicationType));
                                pro376.form1.DisplayOutPut("当前报文本地通讯上行时长(秒):" + pro376.StuAFN06F2Up.CommuTime);
                                pro376.form1.DisplayOutPut("报文长度" + pro376.StuAFN06F2Up.FrameLength);
                                pro376.form1.DisplayOutPut("报文内容" + SdkCommon.ByteArrayToString(pro376.StuAFN06F2Up.ByteArray645Data, 16, " "));
                                Answer(pro376);
                                break;
                            // F3 prints the route task change. When nodeEnrolls is set, it also
                            // closes the enrollment in this order: it passes the route timer to
                            // TimerDestroy, sends the frame built by P3762_Afn11F6_down.Create
                            // through SendData, prints both lists, then prints the archive rows
                            // that are not in exist_list. exist_list and nonexist_list are not
                            // emptied here.
                            case AFN06H.F3:
                                Analysis_AFN06F3(dataUnit, pro376);
                                pro376.form1.DisplayOutPut(pro376.StrFrameDivideLineShort + "上报路由工况变动信息");
                                pro376.form1.DisplayOutPut("路由工作任务变动类型:" + pro376.StuAFN06F3Up.RouteTaskTypeStr);
                                Answer(pro376);

                                if (pro376.form1.nodeEnrolls)
                                {
                                    pro376.form1.TimerDestroy(pro376.form1.TimerRouteStatus);
                                    P3762_Afn11F6_down StuAfn11F6 = P3762_Afn11F6_down.Create();//发送阻止注册命令
                                    pro376.form1.SendData(StuAfn11F6.Data, "终止从节点主动注册");
                                    pro376.form1.DisplayOutPut(pro376.StrFrameDivideLineShort + "档案中从节点主动注册个数：" + pro376.form1.exist_list.Count);
                                    for (int i = 0; i < pro376.form1.exist_list.Count; i++)
                                    {
                                        pro376.form1.DisplayOutPut("第" + (i + 1) + "个从节点地址：" + pro376.form1.exist_list[i]);
                                    }
                                    pro376.form1.DisplayOutPut(pro376.StrFrameDivideLineShort + "未在档案中从节点主动注册个数：" + pro376.form1.nonexist_list.Count);
                                    for (int i = 0; i < pro376.form1.nonexist_list.Count; i++)
                                    {
                                        pro376.form1.DisplayOutPut("第" + (i + 1) + "个从节点地址：" + pro376.form1.nonexist_list[i].ToString());
                                    }
                                    bool exist = false;
                                    // The unregistered count is the number of archive rows minus
                                    // one for row 0, minus the existing-list size. For example, 11
                                    // rows with 7 matches gives 10 - 7 = 3. A value of zero or less
                                    // skips the listing.
                                    pro376.form1.DisplayOutPut(pro376.StrFrameDivideLineShort + "档案中从节点未主动注册个数：" + ((pro376.form1.dataTable.Rows.Count - 1) - pro376.form1.exist_list.Count));
                                    if ((pro376.form1.dataTable.Rows.Count - 1) - pro376.form1.exist_list.Count > 0)
                                    {
                                        // index counts only the rows printed, so the numbering
                                        // runs 1, 2, 3 without gaps while i walks every row from
                                        // 1. For example, if rows 1 to 3 hold addresses A, B and C
                                        // and exist_list contains only B, A prints as the 1st and
                                        // C as the 2nd.
                                        int index = 0;
                                        for (int i = 1; i < pro376.form1.dataTable.Rows.Count; i++)
                                        {
                                            exist = false;
                                            // The inner scan stops at the first match in
                                            // exist_list. exist is reset to false for every row,
                                            // so each row is judged on its own.
                                            for (int j = 0; j < pro376.form1.exist_list.Count; j++)
                                            {
                                                if (pro376.form1.exist_list[j] == pro376.form1.dataTable.Rows[i]["ColumnAddress"].ToString())
                                                {
                                                    exist = true;
                                                    break;
                                                }
                                            }
                                            if (exist == false)
                                            {
                                                pro376.form1.DisplayOutPut("第" + (index + 1) + "个从节点地址：" + pro376.form1.dataTable.Rows[i]["ColumnAddress"]);
                                                index++;
                                            }
                                        }
                                    }
                                    // nodeEnrolls is cleared only after the listing, so the
                                    // summary prints once per enrollment. A later F3 with no new
                                    // enrollment prints only the route change line.
                                    pro376.form1.nodeEnrolls = false;
                                }
                                break;
                            // F4 reports one node with its device type and child nodes. The
                            // archive match runs before the display and checks only NodeAddress;
                            // the child addresses are not sorted into either list.
                            case AFN06H.F4:
                                Analysis_AFN06F4(dataUnit, pro376);
                                if (pro376.form1.nodeEnrolls)
                                {
                                    bool Node_exist = false;
                                    // Unlike the F1 case, this scan starts at row 0, so a match in
                                    // the first archive row also counts.
                                    for (int j = 0; j < pro376.form1.dataTable.Rows.Count; j++)
                                    {
                                        if (pro376.form1.dataTable.Rows[j]["ColumnAddress"].ToString() == pro376.StuAFN06F4Up.NodeAddress)
                                        {
                                            Node_exist = true;
                                            if (!pro376.form1.exist_list.Contains(pro376.StuAFN06F4Up.NodeAddress))
                                                pro376.form1.exist_list.Add(pro376.StuAFN06F4Up.NodeAddress);
                                        }
                                    }
                                    // As in F1, the address is added to nonexist_list only when no
                                    // row matched it, and at most once.
                                    if (Node_exist == false && !pro376.form1.nonexist_list.Contains(pro376.StuAFN06F4Up.NodeAddress))
                                    {
                                        pro376.form1.nonexist_list.Add(pro376.StuAFN06F4Up.NodeAddress);
                                    }
                                    // As in F1, the 600 000 ms wait restarts from this report.
                                    pro376.form1.TimerRouteStatus.Stop();
                                    pro376.form1.TimerRouteStatus.Interval = 600 * 1000;
                                    pro376.form1.TimerRouteStatus.Start();
                                }
                                pro376.form1.DisplayOutPut(pro376.StrFrameDivideLineShort + "上报从节点信息及设备类型");
                                // Only the first reported node is printed with its own fields.
                                // Then ThisPacketTransNodeCount child entries from StuChildAfn06f4
                                // follow, each with its address and explained protocol type.
                                pro376.form1.DisplayOutPut("上报从节点的数量" + ":" + pro376.StuAFN06F4Up.RevNodeCount);
                                pro376.form1.DisplayOutPut("从节点1通信地址" + ":" + pro376.StuAFN06F4Up.NodeAddress);
                                pro376.form1.DisplayOutPut("从节点1通信协议类型" + ":" + GetExplain_Protocol(pro376.StuAFN06F4Up.CommunicationType));
                                pro376.form1.DisplayOutPut("从节点1序号" + ":" + pro376.StuAFN06F4Up.Index);
                                pro376.form1.DisplayOutPut("从节点1设备类型" + ":" + GetExplain_DeviceType(pro376.StuAFN06F4Up.DevType));
                                pro376.form1.DisplayOutPut("从节点1下接从节点数量" + ":" + pro376.StuAFN06F4Up.ChildNodeCount);
                                pro376.form1.DisplayOutPut("本报文传输的节点数量" + ":" + pro376.StuAFN06F4Up.ThisPacketTransNodeCount);
                                for (int i = 0; i < pro376.StuAFN06F4Up.ThisPacketTransNodeCount; i++)
                                {
                                    pro376.form1.DisplayOutPut("下接从节点" + (i + 1) + "通信地址:" + pro376.StuAFN06F4Up.StuChildAfn06f4[i].ChildNodeAddress);
                                    pro376.form1.DisplayOutPut("下接从节点" + (i + 1) + "通信协议类型:" + GetExplain_Protocol(pro376.StuAFN06F4Up.StuChildAfn06f4[i].ChildCommunicationType));
                                }
                                Answer(pro376);
                                break;
                            // F5 prints the generic event fields first, then a detail block chosen
                            // by CommunicateType. A value of 4 gives power-off and power-restore
                            // events, 5 gives rejected nodes, and any other value has no detail
                            // block.
                            case AFN06H.F5:
                                Analysis_AFN06F5(dataUnit, pro376);
                                pro376.form1.DisplayOutPut(pro376.StrFrameDivideLineShort + "从节点事件上报");
                                pro376.form1.DisplayOutPut("从节点设备类型:" + pro376.StuAFN06F5Up.DeviceTypeStr);
                                pro376.form1.DisplayOutPut("通信协议类型:" + pro376.StuAFN06F5Up.CommunicateTypeStr);
                                pro376.form1.DisplayOutPut("报文长度:" + pro376.StuAFN06F5Up.MessageLength);
                                pro376.form1.DisplayOutPut("报文内容:" + SdkCommon.ByteArrayToString(pro376.StuAFN06F5Up.ByteArrayMessageData, 16, " "));
                                if (pro376.StuAFN06F5Up.CommunicateType == 4)
                                {
                                    pro376.form1.DisplayOutPut(pro376.StrFrameDivideLineShort + "从节点停、复电事件报文");
                                    pro376.form1.DisplayOutPut("通信单元事件类型" + ":" + pro376.StuAFN06F5Up.MsgContent.ComunicateType);
                                    // With a nonzero DeviceType, the count comes from HappenCount
                                    // and the addresses from StrArrayComunicateAddr. With
                                    // DeviceType 0, the count is the length of
                                    // StuDefineAddrAndStatus, and each address is printed with its
                                    // BytePowerStatus explanation.
                                    if (pro376.StuAFN06F5Up.DeviceType != 0)
                                    {
                                        pro376.form1.DisplayOutPut("发生该事件的节点数量" + ":" + pro376.StuAFN06F5Up.MsgContent.StuMsgWithSlaveNo0.HappenCount);
                                        for (int i = 0; i < pro376.StuAFN06F5Up.MsgContent.StuMsgWithSlaveNo0.HappenCount; i++)
                                        {
                                            pro376.form1.DisplayOutPut("第" + (i + 1) + " 个地址" + ":" + pro376.StuAFN06F5Up.MsgContent.StuMsgWithSlaveNo0.StrArrayComunicateAddr[i]);
                                        }
                                    }
                                    else
                                    {
                                        pro376.form1.DisplayOutPut("发生该事件的节点数量:" + pro376.StuAFN06F5Up.MsgContent.StuMsgWithSlave0.StuDefineAddrAndStatus.Length);
                                        for (int i = 0; i < pro376.StuAFN06F5Up.MsgContent.StuMsgWithSlave0.StuDefineAddrAndStatus.Length; i++)
                                        {
                                            pro376.form1.DisplayOutPut("第" + (i + 1) + "个地址" + ":" + pro376.StuAFN06F5Up.MsgContent.StuMsgWithSlave0.StuDefineAddrAndStatus[i].MeterAddr + " "
                                            + DealWithBitValue(pro376.StuAFN06F5Up.MsgContent.StuMsgWithSlave0.StuDefineAddrAndStatus[i].BytePowerStatus, "带电状态 ", "\t ", "停电", "未停电"));
                                        }
                                    }
                                }
                                else if (pro376.StuAFN06F5Up.CommunicateType == 5)
                                {
                                    pro376.form1.DisplayOutPut(pro376.StrFrameDivideLineShort + "拒绝节点信息上报报文");
                                    pro376.form1.DisplayOutPut("本次上报个数" + ":" + pro376.StuAFN06F5Up.MsgContent_2.Number);
                                    // The array length is read once into j. The loop bound is the
                                    // NodeAddressRejected length, not the Number field printed
                                    // above, and NodeType is read at the same index.
                                    for (int i = 0, j = pro376.StuAFN06F5Up.MsgContent_2.StuMsgWithSlave_2.NodeAddressRejected.Length; i < j; i++)
                                    {
                                        pro376.form1.DisplayOutPut("第" + (i + 1) + "个拒绝节点地址" + ":" + pro376.StuAFN06F5Up.MsgContent_2.StuMsgWithSlave_2.NodeAddressRejected[i]);
                                        pro376.form1.DisplayOutPut("第" + (i + 1) + "个节点类型" + ":" + GetExplain_DeviceType_F112(pro376.StuAFN06F5Up.MsgContent_2.StuMsgWithSlave_2.NodeType[i]));
                                    }
                                }
                                Answer(pro376);
                                break;
                        }
                        break;
                    // Many AFN10 cases print their fields and then pass the whole parsed structure
                    // to a form method for the form's own tables.
                    case AFN10H_CMD.AFN: //路由查询
                        switch (fn)
                        {
                            case AFN10H.F1:
                                Analysis_AFN10F1(dataUnit, pro376);
                                pro376.form1.DisplayOutPut("节点总数量：" + pro376.StuAFN10F1Up.RevNodeCount);
                                pro376.form1.DisplayOutPut("支持最大节点数量：" + pro376.StuAFN10F1Up.RevRouteMaxCount);
                                pro376.form1.ShowNodeNum("节点总数量：" + pro376.StuAFN10F1Up.RevNodeCount + "支持最大节点数量：" + pro376.StuAFN10F1Up.RevRouteMaxCount);
                                break;
                            case AFN10H.F2:
                                Analysis_AFN10F2(dataUnit, pro376);
                                pro376.form1.DisplayOutPut("从节点总数量：" + pro376.StuAFN10F2Up.RevAllCount);
                                pro376.form1.DisplayOutPut("本次应答的从节点数量：" + pro376.StuAFN10F2Up.RevNodeCount);
                                // RevAddr and ArraySubNodeInfo are read with the same i, so entry
                                // i in each describes the same node. Both arrays must hold at
                                // least RevNodeCount entries.
                                for (int i = 0; i < pro376.StuAFN10F2Up.RevNodeCount; i++)
                                {
                                    pro376.form1.DisplayOutPut("从节点地址" + (i + 1) + "：" + pro376.StuAFN10F2Up.RevAddr[i]);
                                    pro376.form1.DisplayOutPut("侦听信号品质：" + pro376.StuAFN10F2Up.ArraySubNodeInfo[i].WatchSignalQuality);
                                    pro376.form1.DisplayOutPut("中继级别：" + pro376.StuAFN10F2Up.ArraySubNodeInfo[i].RelayLevel);
                                    pro376.form1.DisplayOutPut("通信协议类型：" + GetExplain_Protocol(pro376.StuAFN10F2Up.ArraySubNodeInfo[i].CommuProType));
                                    pro376.form1.DisplayOutPut("相位：" + GetExplain_Phase(pro376.StuAFN10F2Up.ArraySubNodeInfo[i].Phase));
                                }
                                // SetDataGroundGW receives the whole structure after all the lines
                                // are printed.
                                pro376.form1.SetDataGroundGW(pro376.StuAFN10F2Up);
                                break;
                            case AFN10H.F3:
                                Analysis_AFN10F3(dataUnit, pro376);
                                pro376.form1.DisplayOutPut("提供路由的从节点总数量:" + pro376.StuAFN10F3Up.TotalNumber);
                                for (int i = 0; i < pro376.StuAFN10F3Up.TotalNumber; i++)
                                {
                                    pro376.form1.DisplayOutPut("提供路由的从节点" + (i + 1) + "地址:" + pro376.StuAFN10F3Up.NodeInfo[i].SlaveNodeAddr);
                                    pro376.form1.DisplayOutPut("提供路由的从节点" + (i + 1) + "中继级别:" + pro376.StuAFN10F3Up.NodeInfo[i].RelayLevel);
                                    pro376.form1.DisplayOutPut("提供路由的从节点" + (i + 1) + "侦听信号品质:" + pro376.StuAFN10F3Up.NodeInfo[i].SignalQuality);
                                    pro376.form1.DisplayOutPut("提供路由的从节点" + (i + 1) + "相位:" + GetExplain_Phase(pro376.StuAFN10F3Up.NodeInfo[i].PhasePosition));
                                    pro376.form1.DisplayOutPut("提供路由的从节点" + (i + 1) + "通信协议类型:" + GetExplain_Protocol(pro376.StuAFN10F3Up.NodeInfo[i].CommunType));
                                }
                                break;
                            // Prints, in order, the run-status bits, the node counts, the
                            // work-switch bits with current status and rate, then the relay level
                            // and work step for each of the three phases.
                            case AFN10H.F4:
                                Analysis_AFN10F4(dataUnit, pro376);
                                pro376.form1.DisplayOutPut(pro376.StrFrameDivideLineShort + "运行状态字" + ";");
                                pro376.form1.DisplayOutPut(DealWithBitValue(pro376.StuAFN10F4Up.RunStatus.RouteCompleteSign, "路由完成标志", "", "未完成", "路由学习完成"));
                                pro376.form1.DisplayOutPut(DealWithBitValue(pro376.StuAFN10F4Up.RunStatus.WorkSign, "工作标志", "", "停止工作", "正在工作"));
                                pro376.form1.DisplayOutPut(DealWithBitValue(pro376.StuAFN10F4Up.RunStatus.NodeEvent, "上报事件标志", "", "无从节点上报事件", "有从节点上报事件"));
                                pro376.form1.DisplayOutPut("纠错编码" + ":" + pro376.StuAFN10F4Up.RunStatus.CorrectionCode);
                                pro376.form1.DisplayOutPut("从节点总数量" + ":" + pro376.StuAFN10F4Up.NodeTotalNum);
                                pro376.form1.DisplayOutPut("己抄从节点数量" + ":" + pro376.StuAFN10F4Up.ReadNodeNum);
                                pro376.form1.DisplayOutPut("中继抄到从节点数量" + ":" + pro376.StuAFN10F4Up.RelayReadNodeNum);

                                pro376.form1.DisplayOutPut(pro376.StrFrameDivideLineShort);
                                pro376.form1.DisplayOutPut(DealWithBitValue(pro376.StuAFN10F4Up.WorkSwitch.WorkState, "工作状态", "", "抄表", "学习"));
                                pro376.form1.DisplayOutPut(DealWithBitValue(pro376.StuAFN10F4Up.WorkSwitch.RegistEnable, "注册允许状态", "", "不允许", "允许"));
                                pro376.form1.DisplayOutPut(DealWithBitValue(pro376.StuAFN10F4Up.WorkSwitch.EventUploadStatus, "事件上报状态标志", "", "不允许", "允许"));
                                pro376.form1.DisplayOutPut(DealWithBitValue(pro376.StuAFN10F4Up.WorkSwitch.ZoneDetectEnable, "台区识别使能标志", "", "不允许", "允许"));
                                pro376.form1.DisplayOutPut("当前状态" + GetExplain_CurrentStatus(pro376.StuAFN10F4Up.WorkSwitch.CurrentStatus));
                                pro376.form1.DisplayOutPut("通信速率" + ":" + pro376.StuAFN10F4Up.CommunicationRate);
                                // A relay level of 0 prints 无中继; any other value prints the
                                // number. The same rule repeats for phases 2 and 3.
                                if (pro376.StuAFN10F4Up.RelayLevel1 == 0)
                                {
                                    pro376.form1.DisplayOutPut("第" + " 1 " + "相" + "中继级别" + ": " + "无中继;");
                                }
                                else
                                {
                                    pro376.form1.DisplayOutPut("第" + " 1 " + "相" + "中继级别" + ": " + pro376.StuAFN10F4Up.RelayLevel1);
                                }

                                if (pro376.StuAFN10F4Up.RelayLevel2 == 0)
                                {
                                    pro376.form1.DisplayOutPut("第" + " 2 " + "相" + "中继级别" + ": " + "无中继;");
                                }
                                else
                                {
                                    pro376.form1.DisplayOutPut("第" + " 2 " + "相" + "中继级别" + ": " + pro376.StuAFN10F4Up.RelayLevel2);
                                }

                                if (pro376.StuAFN10F4Up.RelayLevel3 == 0)
                                {
                                    pro376.form1.DisplayOutPut("第" + " 3 " + "相" + "中继级别" + ": " + "无中继;");
                                }
                                else
                                {
                                    pro376.form1.DisplayOutPut("第" + " 3 " + "相" + "中继级别" + ": " + pro376.StuAFN10F4Up.RelayLevel3);
                                }

                                pro376.form1.DisplayOutPut("第" + " 1 " + "相" + "工作步骤" + ":" + GetExplain_WorkStep(pro376.StuAFN10F4Up.WorkStep1));
                                pro376.form1.DisplayOutPut("第" + " 2 " + "相" + "工作步骤" + ":" + GetExplain_WorkStep(pro376.StuAFN10F4Up.WorkStep2));
                                pro376.form1.DisplayOutPut("第" + " 3 " + "相" + "工作步骤" + ":" + GetExplain_WorkStep(pro376.StuAFN10F4Up.WorkStep3));
                                break;
                            case AFN10H.F5:
                                Analysis_AFN10F5(dataUnit, pro376);
                                pro376.form1.DisplayOutPut("从节点总数量:" + pro376.StuAFN10F5Up.SlaveNodeNumber);
                                pro376.form1.DisplayOutPut("本次应答的从节点数量:" + pro376.StuAFN10F5Up.SlaveNodeRespondNumber);
                                for (int i = 0; i < pro376.StuAFN10F5Up.SlaveNodeRespondNumber; i++)
                                {
                                    pro376.form1.DisplayOutPut("从节点" + (i + 1) + "地址:" + pro376.StuAFN10F5Up.NodeInfo[i].SlaveNodeAddress);
                                    pro376.form1.DisplayOutPut("中继级别:" + pro376.StuAFN10F5Up.NodeInfo[i].RelayLevel);
                                    pro376.form1.DisplayOutPut("侦听信号品质:" + pro376.StuAFN10F5Up.NodeInfo[i].SignalQuality);
                                    pro376.form1.DisplayOutPut("相位:" + GetExplain_Phase(pro376.StuAFN10F5Up.NodeInfo[i].PhasePosition));
                                    pro376.form1.DisplayOutPut("通信协议类型:" + GetExplain_Protocol(pro376.StuAFN10F5Up.NodeInfo[i].CommunType));
                                }
                                // F5 and F6 have the same shape. They differ in the address field
                                // name and in the form method that receives the structure.
                                pro376.form1.SearchReadErrorNodeInfo(pro376.StuAFN10F5Up);
                                break;
                            case AFN10H.F6:
                                Analysis_AFN10F6(dataUnit, pro376);
                                pro376.form1.DisplayOutPut("从节点总数量:" + pro376.StuAFN10F6Up.SlaveNodeNumber);
                                pro376.form1.DisplayOutPut("本次应答的从节点数量:" + pro376.StuAFN10F6Up.SlaveNodeRespondNumber);
                                for (int i = 0; i < pro376.StuAFN10F6Up.SlaveNodeRespondNumber; i++)
                                {
                                    pro376.form1.DisplayOutPut("从节点" + (i + 1) + "地址:" + pro376.StuAFN10F6Up.NodeInfo[i].SlaveNodeAddr);
                                    pro376.form1.DisplayOutPut("中继级别:" + pro376.StuAFN10F6Up.NodeInfo[i].RelayLevel);
                                    pro376.form1.DisplayOutPut("侦听信号品质:" + pro376.StuAFN10F6Up.NodeInfo[i].SignalQuality);
                                    pro376.form1.DisplayOutPut("相位:" + GetExplain_Phase(pro376.StuAFN10F6Up.NodeInfo[i].PhasePosition));
                                    pro376.form1.DisplayOutPut("通信协议类型:" + GetExplain_Protocol(pro376.StuAFN10F6Up.NodeInfo[i].CommunType));
                                }
                                pro376.form1.SearchActiveEnrollNodeInfo(pro376.StuAFN10F6Up);
                                break;
                            case AFN10H.F7:
                                Analysis_AFN10F7(dataUnit, pro376);
                                pro376.form1.DisplayOutPut("从节点总数量:" + pro376.StuAFN10F7Up.TotalSlaveNodeNumber);
                                pro376.form1.DisplayOutPut("本次应答的从节点数量n:" + pro376.StuAFN10F7Up.SlaveNodeRespondNumber);
                                for (int i = 0; i < pro376.StuAFN10F7Up.SlaveNodeRespondNumber; i++)
                                {
                                    pro376.form1.DisplayOutPut("从节点 " + (i + 1) + " 地址:" + pro376.StuAFN10F7Up.NodeInfo[i].SlaveNodeAddr);
                                    // NodeType and IdStyle go through explanation helpers, while
                                    // the vendor code, ID length and ID print as stored.
                                    pro376.form1.DisplayOutPut("从节点 " + (i + 1) + " 节点类型:" + GetExplain_NodeType_ModuleType(pro376.StuAFN10F7Up.NodeInfo[i].NodeType));
                                    pro376.form1.DisplayOutPut("从节点 " + (i + 1) + " 厂商代码:" + pro376.StuAFN10F7Up.NodeInfo[i].ManufactoryCode);
                                    pro376.form1.DisplayOutPut("从节点 " + (i + 1) + " ID号长度:" + pro376.StuAFN10F7Up.NodeInfo[i].IdLength);
                                    pro376.form1.DisplayOutPut("从节点 " + (i + 1) + " ID号格式:" + GetExplain_NodeType_IDStyle(pro376.StuAFN10F7Up.NodeInfo[i].IdStyle));
                                    pro376.form1.DisplayOutPut("从节点 " + (i + 1) + " ID号:" + pro376.StuAFN10F7Up.NodeInfo[i].Id);
                                }
                                pro376.form1.ShowNodeModuleIDInfo(pro376.StuAFN10F7Up);
                                break;
                            case AFN10H.F9:
                                Analysis_AFN10F9(dataUnit, pro376);
                                pro376.form1.DisplayOutPut("网络规模:" + pro376.StuAFN10F9Up.NetWorkScale);
                                break;
                            case AFN10H.F20:
                                Analysis_AFN10F20(dataUnit, pro376);
                                // F20 prints nothing to the log; the structure goes straight to
                                // SearchTopoDualMode.
                                pro376.form1.SearchTopoDualMode(pro376.StuAFN10F20Up);
                                break;
                            case AFN10H.F21:
                                Analysis_AFN10F21(dataUnit, pro376);
                                pro376.form1.DisplayOutPut("从节点总数量:" + pro376.StuAFN10F21Up.NodeTotalCount);
                                pro376.form1.DisplayOutPut("节点起始序号:" + pro376.StuAFN10F21Up.NodeBeginNum);
                                pro376.form1.DisplayOutPut("本次应答的节点数量:" + pro376.StuAFN10F21Up.RespondNodeCount);
                                // For each node, prints the address and the topology entry at the
                                // same index: TEI, agent TEI, network level and explained role.
                                for (int i = 0; i < pro376.StuAFN10F21Up.RespondNodeCount; i++)
                                {
                                    pro376.form1.DisplayOutPut("从节点" + (i + 1) + "地址:" + pro376.StuAFN10F21Up.ArrayNodeAddr[i]);
                                    pro376.form1.DisplayOutPut("节点" + (i + 1) + "网络拓扑信息:");
                                    pro376.form1.DisplayOutPut("节点标识(TEI)" + ":" + pro376.StuAFN10F21Up.ArrayNetTopologyInfo[i].NodeFlag);
                                    pro376.form1.DisplayOutPut("代理节点标识(TEI)" + ":" + pro376.StuAFN10F21Up.ArrayNetTopologyInfo[i].AgentNodeFlag);
                                    pro376.form1.DisplayOutPut("节点信息:");
                                    pro376.form1.DisplayOutPut("节点层级" + ":" + pro376.StuAFN10F21Up.ArrayNetTopologyInfo[i].NodeInfo.NetLevel);
                                    pro376.form1.DisplayOutPut("节点角色" + ":" + GetExplain_NodeRole(pro376.StuAFN10F21Up.ArrayNetTopologyInfo[i].NodeInfo.NetRole));

                                }
                                pro376.form1.SearchTopoStateGrid(pro376.StuAFN10F21Up);
                                break;
                            case AFN10H.F31:
                                Analysis_AFN10F31(dataUnit, pro376);
                                pro376.form1.DisplayOutPut("从节点总数量:" + pro376.StuAFN10F31Up.NodeNumber);
                                pro376.form1.DisplayOutPut("节点起始序号:" + pro376.StuAFN10F31Up.NodeStartNo);
                                pro376.form1.DisplayOutPut("本次应答的节点数量:" + pro376.StuAFN10F31Up.RespondNodeCount);
                                for (int i = 0; i < pro376.StuAFN10F31Up.RespondNodeCount; i++)
                                {
                                    // Each explanation string is computed twice: once for the log
                                    // and once stored in StrPhaseInfo, StrMeterType,
                                    // StrLineAnomaly or StrTriphaseSequenceType. The stores happen
                                    // before SearchPhaseStateGrid receives the structure, so the
                                    // structure it gets holds the explained text next to the raw
                                    // codes. LineAnomaly is explained together with MeterType.
                                    pro376.form1.DisplayOutPut("从节点" + (i + 1) + "地址:" + pro376.StuAFN10F31Up.EveryNodeInfo[i].NodeAddr);
                                    pro376.form1.DisplayOutPut("相位信息:" + GetExplain_Phase_Extra(pro376.StuAFN10F31Up.EveryNodeInfo[i].NodeInfoSub.PhaseInfo));
                                    pro376.StuAFN10F31Up.EveryNodeInfo[i].NodeInfoSub.StrPhaseInfo = GetExplain_Phase_Extra(pro376.StuAFN10F31Up.EveryNodeInfo[i].NodeInfoSub.PhaseInfo);
                                    pro376.form1.DisplayOutPut("电表类型:" + GetExplain_MeterType(pro376.StuAFN10F31Up.EveryNodeInfo[i].NodeInfoSub.MeterType));
                                    pro376.StuAFN10F31Up.EveryNodeInfo[i].NodeInfoSub.StrMeterType = GetExplain_MeterType(pro376.StuAFN10F31Up.EveryNodeInfo[i].NodeInfoSub.MeterType);
                                    pro376.form1.DisplayOutPut("线路异常:" + GetExplain_LineAnomaly(pro376.StuAFN10F31Up.EveryNodeInfo[i].NodeInfoSub.LineAnomaly, pro376.StuAFN10F31Up.EveryNodeInfo[i].NodeInfoSub.MeterType));
                                    pro376.StuAFN10F31Up.EveryNodeInfo[i].NodeInfoSub.StrLineAnomaly = GetExplain_LineAnomaly(pro376.StuAFN10F31Up.EveryNodeInfo[i].NodeInfoSub.LineAnomaly, pro376.StuAFN10F31Up.EveryNodeInfo[i].NodeInfoSub.MeterType);
                                    pro376.form1.DisplayOutPut("三相位相序类型:" + GetExplain_TriphasePhaseSequenceType(pro376.StuAFN10F31Up.EveryNodeInfo[i].NodeInfoSub.TriphasePhaseSequenceType));
                                    pro376.StuAFN10F31Up.EveryNodeInfo[i].NodeInfoSub.StrTriphaseSequenceType = GetExplain_TriphasePhaseSequenceType(pro376.StuAFN10F31Up.EveryNodeInfo[i].NodeInfoSub.TriphasePhaseSequenceType);

                                }
                                pro376.form1.SearchPhaseStateGrid(pro376.StuAFN10F31Up);
                                break;
                            case AFN10H.F40:
                                Analysis_AFN10F40(dataUnit, pro376);
                                pro376.form1.DisplayOutPut("设备类型:" + pro376.StuAFN10F40Up.DeviceTypeStr);
                                pro376.form1.DisplayOutPut("节点地址:" + pro376.StuAFN10F40Up.NodeAddress);
                                pro376.form1.DisplayOutPut("ID类型:" + pro376.StuAFN10F40Up.IdTypeStr);
                                pro376.form1.DisplayOutPut("ID长度:" + pro376.StuAFN10F40Up.IdLen);
                                pro376.form1.DisplayOutPut("ID:" + pro376.StuAFN10F40Up.Id);
                                break;
                            // F100, like F9 above, prints a network scale, but F100 reads it from
                            // StuAFN10F100Up.
                            case AFN10H.F100:
                                Analysis_AFN10F100(dataUnit, pro376);//解析数据单元
                                pro376.form1.DisplayOutPut("网络规模:" + pro376.StuAFN10F100Up.NetWorkScale);//展示解析结果
                                break;
                            case AFN10H.F101:
                                Analysis_AFN10F101(dataUnit, pro376);
                                pro376.form1.DisplayOutPut("从节点总数量:" + pro376.StuAFN10F101Up.SlaveNodeCount);
                                pro376.form1.DisplayOutPut("本次应答的节点数量:" + pro376.StuAFN10F101Up.RespondNodeCount);
                                // This loop runs over SlaveNodeTotalInfo.Length rather than
                                // RespondNodeCount. Phase is printed as the raw value, without
                                // GetExplain_Phase.
                                for (int i = 0; i < pro376.StuAFN10F101Up.SlaveNodeTotalInfo.Length; i++)
                                {
                                    pro376.form1.DisplayOutPut("从节点 " + (i + 1) + " 地址:" + pro376.StuAFN10F101Up.SlaveNodeTotalInfo[i].SlaveNodeAddr);
                                    pro376.form1.DisplayOutPut("从节点 " + (i + 1) + " 侦听信号品质:" + pro376.StuAFN10F101Up.SlaveNodeTotalInfo[i].SlaveNodeInfo.WatchSignalQuality);
                                    pro376.form1.DisplayOutPut("从节点 " + (i + 1) + " 中继级别:" + pro376.StuAFN10F101Up.SlaveNodeTotalInfo[i].SlaveNodeInfo.RelayLevel);
                                    pro376.form1.DisplayOutPut("从节点 " + (i + 1) + " 通信协议类型:" + GetExplain_Protocol(pro376.StuAFN10F101Up.SlaveNodeTotalInfo[i].SlaveNodeInfo.CommuProType));
                                    pro376.form1.DisplayOutPut("从节点 " + (i + 1) + " 相位:" + pro376.StuAFN10F101Up.SlaveNodeTotalInfo[i].SlaveNodeInfo.Phase);
                                    pro376.form1.DisplayOutPut("从节点 " + (i + 1) + " bootloader程序版本:" + pro376.StuAFN10F101Up.SlaveNodeTotalInfo[i].SlaveNodeSoftWareInfo.BootLoaderProgramVersion);
                                    pro376.form1.DisplayOutPut("从节点 " + (i + 1) + " 应用程序版本:" + pro376.StuAFN10F101Up.SlaveNodeTotalInfo[i].SlaveNodeSoftWareInfo.ApplicationProgramVersion);
                                }
                                pro376.form1.SearchMicropowerWirelessNodeInfo(pro376.StuAFN10F101Up);
                                break;
                            case AFN10H.F104:
                                Analysis_AFN10F104(dataUnit, pro376);
                                pro376.form1.DisplayOutPut("从节点总数量:" + pro376.StuAFN10F104Up.SlaveNodeCount);
                                pro376.form1.DisplayOutPut("本次应答的从节点总数量:" + pro376.StuAFN10F104Up.RespondNodeCount);
                                // NodeAddress and StuAfn03F1 are parallel arrays read with the
                                // same i, up to RespondNodeCount.
                                for (int i = 0; i < pro376.StuAFN10F104Up.RespondNodeCount; i++)
                                {
                                    pro376.form1.DisplayOutPut("节点 " + (i + 1) + " 地址:" + pro376.StuAFN10F104Up.NodeAddress[i]);
                                    pro376.form1.DisplayOutPut("节点 " + (i + 1) + " 厂商代码:" + pro376.StuAFN10F104Up.StuAfn03F1[i].VendorCodeStr);
                                    pro376.form1.DisplayOutPut("节点 " + (i + 1) + " 芯片代码:" + pro376.StuAFN10F104Up.StuAfn03F1[i].ChipCodeStr);
                                    pro376.form1.DisplayOutPut("节点 " + (i + 1) + " 版本日期:" + pro376.StuAFN10F104Up.StuAfn03F1[i].VersionDate);
                                    pro376.form1.DisplayOutPut("节点 " + (i + 1) + " 版本:" + pro376.StuAFN10F104Up.StuAfn03F1[i].Version);
                                }
                                pro376.form1.ShowVendorCodeAndVersionInfo(pro376.StuAFN10F104Up);
                                break;
                            case AFN10H.F111:
                                Analysis_AFN10F111(dataUnit, pro376);
                                pro376.form1.DisplayOutPut("多网络节点总数量:" + pro376.StuAFN10F111Up.MultiNetworkNodeTotalNumber);
                                pro376.form1.DisplayOutPut("本节点短网络标识号:" + pro376.StuAFN10F111Up.ShortNetworkIdOfThisNode);
                                pro376.form1.DisplayOutPut("本节点主节点地址:" + pro376.StuAFN10F111Up.MainNodeAddressOfThisNode);
                                // The neighbour loop runs MultiNetworkNodeTotalNumber times over
                                // StrArraySnidOfNeighbour.
                                for (int i = 0; i < pro376.StuAFN10F111Up.MultiNetworkNodeTotalNumber; i++)
                                {
                                    pro376.form1.DisplayOutPut("邻居节点 " + (i + 1) + "网络标识号:" + pro376.StuAFN10F111Up.StrArraySnidOfNeighbour[i]);
                                }
                                break;
                            case AFN10H.F112:
                                Analysis_AFN10F112(dataUnit, pro376);
                                pro376.form1.DisplayOutPut("节点总数量:" + pro376.StuAFN10F112Up.NodeCount);
                                pro376.form1.DisplayOutPut("节点起始序号:" + pro376.StuAFN10F112Up.NodeStartNo);
                                pro376.form1.DisplayOutPut("本次应答的节点数量:" + pro376.StuAFN10F112Up.RespondNodeCount);
                                for (int i = 0; i < pro376.StuAFN10F112Up.RespondNodeCount; i++)
                                {
                                    pro376.form1.DisplayOutPut("节点 " + (i + 1) + " 地址:" + pro376.StuAFN10F112Up.NodeTotalInfo[i].NodeAddr);
                                    pro376.form1.DisplayOutPut("节点 " + (i + 1) + " 设备类型:" + pro376.StuAFN10F112Up.NodeTotalInfo[i].NodeDeviceKindStr);
                                    // The three chip numbers print as two-digit hex, and the
                                    // fourth part prints as a spaced byte dump.
                                    pro376.form1.DisplayOutPut("序号1(Hex):" + pro376.StuAFN10F112Up.NodeTotalInfo[i].NodeChipIdInfo.NodeChipNo1.ToString("X2"));
                                    pro376.form1.DisplayOutPut("序号2(Hex):" + pro376.StuAFN10F112Up.NodeTotalInfo[i].NodeChipIdInfo.NodeChipNo2.ToString("X2"));
                                    pro376.form1.DisplayOutPut("序号3(Hex):" + pro376.StuAFN10F112Up.NodeTotalInfo[i].NodeChipIdInfo.NodeChipNo3.ToString("X2"));
                                    pro376.form1.DisplayOutPut("序号4(Hex):" + SdkCommon.ByteArrayToString(pro376.StuAFN10F112Up.NodeTotalInfo[i].NodeChipIdInfo.ByteArrayNodeChipNo4, 16, " "));
                                    pro376.form1.DisplayOutPut("设备类型:" + pro376.StuAFN10F112Up.NodeTotalInfo[i].NodeChipIdInfo.DeviceKindStr);
                                    pro376.form1.DisplayOutPut("厂商代码:" + pro376.StuAFN10F112Up.NodeTotalInfo[i].NodeChipIdInfo.FactoryCode);
                                    pro376.form1.DisplayOutPut("芯片型号:" + pro376.StuAFN10F112Up.NodeTotalInfo[i].NodeChipIdInfo.ChipCode);
                                    pro376.form1.DisplayOutPut("设备序列号:" + pro376.StuAFN10F112Up.NodeTotalInfo[i].NodeChipIdInfo.DeviceNo);
                                    pro376.form1.DisplayOutPut("校验码:" + pro376.StuAFN10F112Up.NodeTotalInfo[i].NodeChipIdInfo.CheckCode);
                                }
                                pro376.form1.ShowNodeChipIDInfo(pro376.StuAFN10F112Up);
                                break;
                        }
                        break;
                    case AFN13H_CMD.AFN: //路由运行
                        switch (fn)
                        {
                            // EndTime is stamped before parsing. The parsed structure and
                            // pro376.classAddrField then go to ParseAFN13F1. The AFNF1 F1 case
                            // below follows the same order.
                            case AFN13H.F1:
                                pro376.form1.EndTime = System.DateTime.Now;
                                Analysis_AFN13F1(dataUnit, pro376);
                                pro376.form1.ParseAFN13F1(pro376.StuAFN13F1Up, pro376.classAddrField);
                                break;
                        }
                        break;
                    case AFN14H_CMD.AFN: //请求抄读
                        switch (fn)
                        {
                            case AFN14H.F1:
                                Analysis_AFN14F1(dataUnit, pro376);
                                pro376.form1.DisplayOutPut(pro376.StrFrameDivideLineShort + "路由请求抄读内容" + ":");
                                pro376.form1.DisplayOutPut("通信相位" + GetExplain_Phase(pro376.StuAFN14F1Up.CommuPhase));
                                pro376.form1.DisplayOutPut("从节点地址" + pro376.StuAFN14F1Up.NodeAddr);
                                pro376.form1.DisplayOutPut("从节点序号" + pro376.StuAFN14F1Up.NodeNo);
                                break;
                            // F2 has no parser call; only the heading line is printed.
                            case AFN14H.F2:
                                pro376.form1.DisplayOutPut("路由请求集中器时钟数据单元" + ":");
                                break;
                            case AFN14H.F3:
                                Analysis_AFN14F3(dataUnit, pro376);
                                pro376.form1.DisplayOutPut("请求依通信延时修正通信数据" + ":");
                                pro376.form1.DisplayOutPut("从节点地址:" + pro376.StuAFN14F3Up.NodeAddr);
                                pro376.form1.DisplayOutPut("预计延时时间(秒):" + pro376.StuAFN14F3Up.ExpectDelayTime);
                                pro376.form1.DisplayOutPut("抄读信息长度:" + pro376.StuAFN14F3Up.ReadInfoLen);
                                pro376.form1.DisplayOutPut("抄读数据内容:" + SdkCommon.ByteArrayToString(pro376.StuAFN14F3Up.ByteArrayReadInfoContent, 16, " "));
                                break;
                            case AFN14H.F4:
                                Analysis_AFN14F4(dataUnit, pro376);
                                pro376.form1.DisplayOutPut("路由请求交采信息" + ":");
                                // The data item type is printed with its explanation, and the
                                // identifier bytes are dumped as hex.
                                pro376.form1.DisplayOutPut("数据项类型" + ":" + GetExplain_DataItem(pro376.StuAFN14F4Up.DataItemType));
                                pro376.form1.DisplayOutPut("交采数据项标识:" + SdkCommon.ByteArrayToString(pro376.StuAFN14F4Up.ByteArrayDataItemIdentify, 16, " "));
                                break;
                        }
                        break;
                    case AFN15H_CMD.AFN:
                        switch (fn)
                        {
                            // StartSendFile acts as a one-shot flag. The first AFN15 F1 after it
                            // is set clears it and calls GWStartUpdate. Later AFN15 F1 frames are
                            // parsed without starting anything.
                            case AFN15H.F1:
                                Analysis_AFN15F1(dataUnit, pro376);
                                if (pro376.form1.StartSendFile)
                                {
                                    pro376.form1.StartSendFile = false;
                                    pro376.form1.GWStartUpdate();
                                }
                                break;
                        }
                        break;
                    case AFNF1H_CMD.AFN:
                        switch (fn)
                        {
                            case AFNF1H.F1:
                                pro376.form1.EndTime = System.DateTime.Now;
                                Analysis_AFNF1F1(dataUnit, pro376);//解析数据单元
                                pro376.form1.ParseAFNF1F1(pro376.StuAFNF1F1Up, pro376.classAddrField);
                                break;
                        }
                        break;
                    case AFNF3H_CMD.AFN: //路由级通信相关
                        switch (fn)
                        {
                            // F48 and FN 49 share the same parser and both read
                            // StuAFNF3F48Up.BandSendPower. The FN only picks the target: F48 goes
                            // to ShowCCOSendPower and 49 to ShowSTASendPower.
                            case AFNF3H.F48:
                                Analysis_AFNF3F48(dataUnit, pro376);
                                pro376.form1.ShowCCOSendPower(pro376.StuAFNF3F48Up.BandSendPower);
                                break;
                            case 49:
                                Analysis_AFNF3F48(dataUnit, pro376);
                                pro376.form1.ShowSTASendPower(pro376.StuAFNF3F48Up.BandSendPower);
                                break;
                        }
                        break;
                }
                // Runs for every AFN that reaches this point, matched or not, so DisplayOutPut can
                // receive an empty string.
                pro376.form1.DisplayOutPut(reStr);
            }
            catch (Exception ex)
            {
                // An exception from any parser, display call or enrollment step is logged, and its
                // text is returned instead of reStr. Lines already written to the output stay
                // there, and the DisplayOutPut of reStr is skipped.
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                return ex.ToString();
            }
            finally
            {
                // The closing marker and DealWithSectInfo run after either return, when the flag
                // is set.
                if (Parent.IsAnalyze3762Frame)
                {
                    Parent.StrFrameSect += Parent.StrFrameDivideLine + "数据域 详细分段 结束\r\n";
                    DealWithSectInfo();
                }
            }
            // Reached only when no exception was caught.
            return reStr;
        }
    }
}
