using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using MeterReading.帧格式;

namespace MeterReading
{
    /// <summary>
    /// 376.2 页：命令、结果视图、注册、抄表与升级
    /// </summary>
    public partial class XtraForm1
    {
        private void InitGw()
        {
        }

        public void ShowCCOVendorCodeAndVersionInfo(ProtocolDll.AFN03F1Up up) { }
        public void ShowCCOModuleIDInfo(ProtocolDll.AFN03F12Up up) { }
        public void ShowWirelessBand(ProtocolDll.AFN03F17Up up) { }
        public void ShowDualModeNetManner(byte manner) { }
        public void SetDataGroundGW(ProtocolDll.AFN10F2Up up) { }
        public void SearchReadErrorNodeInfo(ProtocolDll.AFN10F5Up up) { }
        public void SearchActiveEnrollNodeInfo(ProtocolDll.AFN10F6Up up) { }
        public void ShowNodeModuleIDInfo(ProtocolDll.AFN10F7Up up) { }
        public void SearchTopoDualMode(ProtocolDll.AFN10F20Up up) { }
        public void SearchTopoStateGrid(ProtocolDll.AFN10F21Up up) { }
        public void SearchPhaseStateGrid(ProtocolDll.AFN10F31Up up) { }
        public void SearchMicropowerWirelessNodeInfo(ProtocolDll.AFN10F101Up up) { }
        public void ShowVendorCodeAndVersionInfo(ProtocolDll.AFN10F104Up up) { }
        public void ShowNodeChipIDInfo(ProtocolDll.AFN10F112Up up) { }
        public void ShowCCOSendPower(List<byte> bandSendPower) { }
        public void ShowSTASendPower(List<byte> bandSendPower) { }
        public void ParseAFN13F1(ProtocolDll.AFN13F1Up up, ClassAddrFields addr) { }
        public void ParseAFNF1F1(ProtocolDll.AFNF1F1Up up, ClassAddrFields addr) { }
        // 376.2 registration
        public bool nodeEnroll;
        public bool nodeEnrolls;
        public List<string> exist_list;
        public List<string> nonexist_list;
        public System.Timers.Timer TimerRouteStatus;
        public System.Timers.Timer TimerInit(System.Timers.Timer timer, int ms, System.Timers.ElapsedEventHandler elapsed, bool autoReset, bool enabled) { return null; }
        public void TimerDestroy(System.Timers.Timer timer) { }
        public void TheoutRouteStatus(object sender, System.Timers.ElapsedEventArgs e) { }
        // 376.2 upgrade
        public void GWStartUpdate() { }

    }
}
