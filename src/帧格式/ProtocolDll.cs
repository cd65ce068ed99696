using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MeterReading.帧格式
{
    /// <summary>
    /// 帧协议对应的文件
    /// </summary>
    public class ProtocolDll
    {
        /// <summary>
        /// 调用主窗体对象
        /// </summary>
        public XtraForm1 form1 = XtraForm1.GetFormMainInstance();
        /// <summary>
        /// Shorter divider that Single_3762_Recognize puts at the head of its checksum-mismatch
        /// message.
        /// </summary>
        public string StrFrameDivideLineShort = "======================== ";
        /// <summary>
        /// Parameters for the next outgoing 3762 frame. Protocol_FormatFrame376_2 fills the
        /// direction, start flag, communication byte, addresses, AFN, Fn and module flag, SetRInfo
        /// replaces ClassRinfoDownline, and ProFormat.FormatFrame376_2 receives the owning
        /// ProtocolDll to read them.
        /// </summary>
        public class ProtocolPara
        {           
            /// <summary>
            /// Direction bit: 0 for the two PC-side Control3762Enum values and 1 for the two
            /// module-side values, as mapped in Protocol_FormatFrame376_2.
            /// </summary>
            public byte Dir;
            /// <summary>
            /// Start flag: 1 for the two active-send enum values and 0 for the two response values.
            /// </summary>
            public byte Prm;
            /// <summary>
            /// Copied from the byCommunication argument as given, with no range check.
            /// </summary>
            public byte Communication;
            /// <summary>
            /// Copied from comunicateFlag; the same value is also handed to SetRInfo as the R-info
            /// CommunicationModuleTag.
            /// </summary>
            public byte CommuIdentify;
            public int Pic;
            public int PicResponse;
            
            /// <summary>
            /// Replaced only when a non-null array is passed in, so a null argument leaves the
            /// address from an earlier call in place.
            /// </summary>
            public byte[] ByteArrayTerminalAddress;
            public string StrTerminalAddress;
            /// <summary>
            /// Same rule as the terminal address: a null argument keeps the previous meter address.
            /// </summary>
            public byte[] ByteArrayMeterAddress;
            public string MeterAddress;
            public byte Afn;
            public byte Fn;
            public byte[] ByteArrayRinfo;

            /// <summary>
            /// SetRInfo assigns a new object here on every call, so no R-info option carries over
            /// from the previous frame.
            /// </summary>
            public ClassRinfoDownline ClassRinfoDownline;
            public ClassRinfoUplines ClassRInfoUpline;
        }
        /// <summary>
        /// A single shared instance; each build overwrites its fields instead of creating a new
        /// ProtocolPara.
        /// </summary>
        public ProtocolPara ProPara = new ProtocolPara();

        /// <summary>
        /// Turns the filled parameters into bytes; Protocol_FormatFrame376_2 calls it only after
        /// every parameter has been set.
        /// </summary>
        public ProtocolFormat ProFormat = new ProtocolFormat();
        /// <summary>
        /// Control field of the last parsed frame, written by Analysis_CtrlField; Analysis376_2
        /// reads its DIR to choose between the uplink and downlink R-info parsers, and both R-info
        /// parsers check DIR again before writing text.
        /// </summary>
        public ClassCtrlField CtrlFieldVal = new ClassCtrlField();
        /// <summary>
        /// When true, the parsers append readable text to StrFrameSect and StrResultSection; when
        /// false they fill only the value fields, except Analysis_AFN and Analysis_Fn, which append
        /// to StrFrameSect either way.
        /// </summary>
        public bool IsAnalyze3762Frame = false;
        /// <summary>
        /// Raw hex of each frame part, one labelled line per part; Analysis376_2 clears it at the
        /// start of every parse.
        /// </summary>
        public string StrFrameSect = string.Empty;
        /// <summary>
        /// Decoded text built up by the parsers; Analysis376_2 does not clear it, so text from
        /// earlier frames stays until it is reset.
        /// </summary>
        public string StrResultSection = string.Empty;
        /// <summary>
        /// Divider placed in front of each section heading written to StrResultSection.
        /// </summary>
        public string StrFrameDivideLine = "=============================================== ";

        /// <summary>
        /// Written by Analysis_RInfoUpline; its fields are overwritten in place on each parse, so
        /// values from the previous uplink frame remain until then.
        /// </summary>
        public ClassRinfoUplines RInfoUplineVal = new ClassRinfoUplines();
        /// <summary>
        /// Written by Analysis_RInfoDownline; Analysis_AddrDownline takes its RelayLevel as the
        /// number of relay addresses between source and destination.
        /// </summary>
        public ClassRinfoDownline RInfoDownlineVal = new ClassRinfoDownline();
        /// <summary>
        /// Addresses of the last parsed frame; when a frame has no address field the parsers leave
        /// the previous frame's values here.
        /// </summary>
        public ClassAddrFields classAddrField = new ClassAddrFields();

        /// <summary>
        /// AFN of the last parsed frame; copied into a local by Analysis376_2 before the data unit
        /// is handed on.
        /// </summary>
        public byte AFNVal_Recv = 0;
        /// <summary>
        /// Fn number from GetFn, which is -1 when only one identifier byte was available; with no
        /// byte at all the previous value stays.
        /// </summary>
        public int FnVal_Recv = 0;
        /// <summary>
        /// Value of the little-endian length field, set by Analysis_FrameLen and displayed there
        /// without being compared to the array length.
        /// </summary>
        public int FrameTotalLen = 0;

        /// <summary>
        /// Field initializers run before this body, so ProAnalysis already exists when SetParent
        /// links it back to this instance, even though it is declared further down.
        /// </summary>
        public ProtocolDll()
        {
            ProAnalysis.SetParent(this);
        }

        /// <summary>
        /// 协议分析处理器类
        /// </summary>
        public ProtocolAnalysis ProAnalysis = new ProtocolAnalysis();

        #region 变量
        public class AFN00F2
        {
            public int ErrorStatusWord;
            public string ErrorStatus;
        }

        /// <summary>
        ///  确认或否认上行数据类
        /// </summary>
        public class AFN00F1
        {
            /// <summary>
            /// Fifteen per-channel status bytes listed from channel 15 down to channel 1; each
            /// channel has a whole byte rather than a single bit.
            /// </summary>
            public byte ChanelStatus_15;
            public byte ChanelStatus_14;
            public byte ChanelStatus_13;
            public byte ChanelStatus_12;
            public byte ChanelStatus_11;

            public byte ChanelStatus_10;
            public byte ChanelStatus_9;
            public byte ChanelStatus_8;
            public byte ChanelStatus_7;
            public byte ChanelStatus_6;

            public byte ChanelStatus_5;
            public byte ChanelStatus_4;
            public byte ChanelStatus_3;
            public byte ChanelStatus_2;
            public byte ChanelStatus_1;

            public byte CmdStatus;

            public int WaitTime;
        }

        /// <summary>
        /// 确认或否认数据对象
        /// </summary>
        public AFN00F2 StuAFN00F2Up = new AFN00F2();
        /// <summary>
        /// Up and Down instances are kept apart so a parsed reply and a prepared request of the
        /// same Fn never share fields.
        /// </summary>
        public AFN00F2 StuAFN00F2Down = new AFN00F2();
        public AFN00F1 StuAFN00F1Up = new AFN00F1();
        public AFN00F1 StuAFN00F1Down = new AFN00F1();


        /// <summary>
        /// AFN02F1类
        /// </summary>
        public class AFN02F1Up
        {
            public byte CommuType;
            /// <summary>
            /// MessageLength is a byte, so it holds at most 255, while ByteArrayMessageData is an
            /// array that starts null; nothing in the type keeps the two in step.
            /// </summary>
            public byte MessageLength;
            public byte[] ByteArrayMessageData;
        }
        public AFN02F1Up StuAFN02F1Up = new AFN02F1Up();

        /// <summary>
        /// Same three fields as AFN02F1Up but a separate type, so the uplink and downlink instances
        /// are filled independently.
        /// </summary>
        public class AFN02F1Down
        {
            public byte CommuType;
            public byte MessageLength;
            public byte[] ByteArrayMessageData;
        }
        public AFN02F1Down StuAFN02F1Down = new AFN02F1Down();


        /// <summary>
        /// AFN03F1上行类
        /// </summary>
        public class AFN03F1Up
        {
            /// <summary>
            /// Vendor, chip, version date and version are all kept as text; AFN03F10Up and
            /// AFN10F104Up reuse this type for their vendor blocks.
            /// </summary>
            public string VendorCodeStr;
            public string ChipCodeStr;
            public string VersionDate;
            public string Version;

        }
        public AFN03F1Up StuAFN03F1Up = new AFN03F1Up();


        /// <summary>
        /// AFN03F2上行类
        /// </summary>
        public class AFN03F2Up
        {
            public byte Noise;
        }
        public AFN03F2Up StuAFN03F2Up = new AFN03F2Up();

        //AFN03F3
        public class AFN03F3Down
        {
            /// <summary>
            /// Both values are bytes, so a request can start at most at node 255 and ask for at
            /// most 255 nodes.
            /// </summary>
            public byte StartNodePoint;
            public byte NodeNumber;
        }
        public AFN03F3Down StuAFN03F3Down = new AFN03F3Down();

        //AFN03F3节点信息
        public class AFN03F3UPNode
        {
            public string SlaveNodeAddr;
            public byte SignalQuality;
            public byte RelayLevel;
            public byte InterceptionCount;
        }
        //AFN03F3上行类
        public class AFN03F3Up
        {
            /// <summary>
            /// NodeInfo starts null; CurrentNodeNumber is stored on its own and is not tied to the
            /// array length by the type.
            /// </summary>
            public byte TotalNodeNumber;
            public byte CurrentNodeNumber;
            public AFN03F3UPNode[] NodeInfo;
        }
        public AFN03F3Up StuAFN03F3Up = new AFN03F3Up();

        //AFN03F4上行类
        public class AFN03F4Up
        {
            public string MasterNodeAddr;
        }
        public AFN03F4Up StuAFN03F4Up = new AFN03F4Up();

        //AFN03F5上行类
        public class AFN03F5Up
        {
            public byte ChannelNumber;
            public byte ReadDeviceMode;
            public byte MainChannelProperty;
            public byte TotalRateNumber;
            /// <summary>
            /// Speeds are Int16 (at most 32767) and their flags a separate byte array; both arrays
            /// start null and nothing here keeps their lengths equal.
            /// </summary>
            public Int16[] ShortArraySpeed;
            public byte[] ByteArraySpeedFlag;
        }
        public AFN03F5Up StuAFN03F5Up = new AFN03F5Up();

        //AFN03F6下行类
        public class AFN03F6Down
        {
            public byte DurationTime;
        }
        public AFN03F6Down StuAFN03F6Down = new AFN03F6Down();

        //AFN03F6
        public class AFN03F6Up
        {
            public byte InterfereSign;
        }
        public AFN03F6Up StuAFN03F6Up = new AFN03F6Up();

        //AFN03F7
        public class AFN03F7Up
        {
            public byte OverTime;
        }
        public AFN03F7Up StuAFN03F7Up = new AFN03F7Up();

        //AFN03F8
        public class AFN03F8Up
        {
            public byte Channel;
            public byte TransmittedPower;
        }
        public AFN03F8Up StuAFN03F8Up = new AFN03F8Up();

        /// <summary>
        /// AFN03F9下行
        /// </summary>
        public class AFN03F9Down
        {
            public byte CommuType;
            public byte MessageLength;
            public byte[] ByteArrayMessageData;
        }
        public AFN03F9Down StuAFN03F9Down = new AFN03F9Down();

        /// <summary>
        /// AFN03F9上行
        /// </summary>
        public class AFN03F9Up
        {
            /// <summary>
            /// Carries the three message fields of AFN03F9Down plus an Int16 DelayTime in front of
            /// them.
            /// </summary>
            public Int16 DelayTime;
            public byte CommuType;
            public byte MessageLength;
            public byte[] ByteArrayMessageData;
        }
        public AFN03F9Up StuAFN03F9Up = new AFN03F9Up();

        //AFN03F10
        public class AFN03F10_BYTE1
        {
            /// <summary>
            /// Each field holds one decoded part of a status byte as a whole byte; AFN03F10Up keeps
            /// one object of each of these small types.
            /// </summary>
            public byte CycleRecvMode;
            public byte SlaveNodeMode;
            public byte RouteMode;
            public byte CommuMode;
        }
        public class AFN03F10_BYTE2
        {
            public byte BroadcastActionMode;
            public byte BroadcastAckMode;
            public byte FailActionMode;
            public byte DelaySupportMode;
        }
        public class AFN03F10_BYTE3
        {
            public byte LowVoltNetMissInfo;
            public byte ChannelNum;
        }
        public class AFN03F10_RATE
        {
            /// <summary>
            /// One rate entry: an Int16 rate and its flag byte; AFN03F10Up keeps RateNum beside an
            /// array of these.
            /// </summary>
            public Int16 SRate;
            public byte ByRateFlag;
        }
        public class AFN03F10Up
        {
            /// <summary>
            /// These three nested objects, StructVendor and CommRateArray all start null, so each
            /// has to be created before any of its fields can be set.
            /// </summary>
            public AFN03F10_BYTE1 LocalCommModuleRunInfo;
            public AFN03F10_BYTE2 LocalRunMode;
            public AFN03F10_BYTE3 LocalRunModes;
            public byte RateNum;
            public byte SlaveNodeMaxOverTime;
            /// <summary>
            /// Values that can exceed 255 are Int16 here; the rest are single bytes.
            /// </summary>
            public Int16 BroadcastMaxOverTime;
            public Int16 MaxMessageLength;
            public Int16 MaxPackageLength;
            public byte UpgradeWaitTime;

            public string MainNodeAddress;
            public Int16 MaxNodeNum;
            public Int16 SlaveNodeNum;

            public string UseProtocolReleaseTime;
            public string UseProtocolArchiveTime;
            /// <summary>
            /// Reuses AFN03F1Up, so the vendor block has the same four text fields as the F1 reply.
            /// </summary>
            public AFN03F1Up StructVendor;
            public AFN03F10_RATE[] CommRateArray;
        }
        public AFN03F10Up StuAFN03F10Up = new AFN03F10Up();

        /// <summary>
        /// AFN03F11下行
        /// </summary>
        public class AFN03F11Down
        {
            public byte AfnFunctionCode;
        }
        public AFN03F11Down StuAFN03F11Down = new AFN03F11Down();

        /// <summary>
        /// AFN03F11上行
        /// </summary>
        public class AFN03F11Up
        {
            /// <summary>
            /// SupportBit is text and ByteArraySupport raw bytes; both start null.
            /// </summary>
            public byte AfnFunctionCode;
            public string SupportBit;
            public byte[] ByteArraySupport;
        }
        public AFN03F11Up StuAFN03F11Up = new AFN03F11Up();

        /// <summary>
        /// AFN03F12上行 厂商代码和版本信息(广播)
        /// </summary>
        public class AFN03F12Up
        {
            public string ManufactoryCode;
            /// <summary>
            /// IdLength is a byte while Id is a string, so the stored length and the text length
            /// are separate values.
            /// </summary>
            public byte IdLength;
            public byte IdStyle;
            public string Id ;
        }
        public AFN03F12Up StuAFN03F12Up = new AFN03F12Up();

        /// <summary>
        /// AFN03F16上行 本地通信模块工作频段信息(广播)
        /// </summary>
        public class AFN3F16Up
        {
            public byte FrequencyBand;
        }

        public AFN3F16Up StuAFN03F16Up= new AFN3F16Up();

        #region 1.7    AFN=03H、F17：本地通信模块调制解调方式（双模模块专用）
        /// <summary>
        /// Same two fields as AFN05F17Down, but a distinct type, so values move between a query
        /// reply and a set request field by field.
        /// </summary>
        public class AFN03F17Up
        {
            public byte modulationManner;
            public byte channelNum;
        }
        public AFN03F17Up StuAFN03F17Up = new AFN03F17Up();
        #endregion

        #region 1.8    AFN=03H、F18：本地通信模块双模工作模式（双模模块专用）
        public class AFN03F18Up
        {
            public byte DualModeNetManner;
        }
        public AFN03F18Up StuAFN03F18Up = new AFN03F18Up();
        #endregion

        /// <summary>
        /// AFN03F100上行 获取场强门限
        /// </summary>
        public class AFN03F100Up
        {
            public byte FieldIntensityThreshold;
        }
        public AFN03F100Up StuAFN03F100Up = new AFN03F100Up();

        /// <summary>
        /// AFN04F1
        /// </summary>
        public class AFN04F1Down
        {
            public byte DurationTime;
        }
        public AFN04F1Down StuAFN04F1Down = new AFN04F1Down();

        /// <summary>
        /// AFN04F3
        /// </summary>
        public class AFN04F3Down
        {
            /// <summary>
            /// DesAddr is kept as text while the message itself is a byte array with a one-byte
            /// length beside it.
            /// </summary>
            public byte Rate;
            public string DesAddr;
            public byte CommuType;
            public byte MessageLength;
            public byte[] ByteArrayMessageData;
        }
        public AFN04F3Down StuAFN04F3Down = new AFN04F3Down();

        /// <summary>
        /// AFN05F1
        /// </summary>
        public class AFN05F1Down
        {
            public string StrAddress;
        }
        public AFN05F1Down StuAFN05F1Down = new AFN05F1Down();

        /// <summary>
        /// AFN05F2
        /// </summary>
        public class AFN05F2Down
        {
            public byte Enable;
        }
        public AFN05F2Down StuAFN05F2Down = new AFN05F2Down();

        /// <summary>
        /// AFN05F3
        /// </summary>
        public class AFN05F3Down
        {
            public byte ControlWord;
            public byte PacketLen;
            public string DateTimeStr;
            public byte[] ByteArrayPacketContent;
            
        }
        public AFN05F3Down StuAFN05F3Down = new AFN05F3Down();


        /// <summary>
        /// AFN05F4下行
        /// </summary>
        public class AFN05F4Down
        {
            public byte OverTime;
        }
        public AFN05F4Down StuAFN05F4Down = new AFN05F4Down();

        /// <summary>
        /// AFN05F5
        /// </summary>
        public class AFN05F5Down
        {
            public byte Channel;
            public byte TransmittedPower;
        }
        public AFN05F5Down StuAFN05F5Down = new AFN05F5Down();

        /// <summary>
        /// AFN05F6下行
        /// </summary>
        public class AFN05F6Down
        {
            public byte Enable;
        }
        public AFN05F6Down StuAFN05F6Down = new AFN05F6Down();

        /// <summary>
        /// AFN05F16
        /// </summary>
        public class AFN05F16Down
        {
            public byte Band;
        }
        public AFN05F16Down StuAFN05F16Down = new AFN05F16Down();

        #region 2.8 AFN=05H、F17：设置本地通信模块调制解调方式（双模模块专用）
        public class AFN05F17Down
        {
            public byte modulationManner;
            public byte channelNum;
        }
        public AFN05F17Down StuAFN05F17Down = new AFN05F17Down();
        #endregion

        #region 2.9 AFN=05H、F18：设置本地通信模块双模工作模式（双模模块专用）
        public class AFN05F18Down
        {
            public byte DualModeNetManner;
        }
        public AFN05F18Down StuAFN05F18Down = new AFN05F18Down();
        #endregion

        //AFN05F54下行类
        public class AFN05F54Down
        {
            public string StrAddress;
        }
        public AFN05F54Down StuAFN05F54Down = new AFN05F54Down();

        /// <summary>
        /// AFN05F100 设置场强门限值
        /// </summary>
        public class AFN5F100Down
        {
            public byte FieldIntensityThreshold;
        }
        public AFN5F100Down StuAFN05F100Down = new AFN5F100Down();

        /// <summary>
        /// AFN05F101 数据总召测时间(下行)
        /// </summary>
        public class AFN5F101Down
        {
            /// <summary>
            /// Each byte holds two BCD digits, so 45 minutes is stored as 0x45 rather than 0x2D;
            /// the fields run from seconds up to year, lowest unit first.
            /// </summary>
            public byte BcdSecond; //BCD码
            public byte BcdMinute; //BCD码
            public byte BcdHour;   //BCD码
            public byte BcdDay;    //BCD码
            public byte BcdMonth;   //BCD码
            public byte BcdYear;    //BCD码
        }
        public AFN5F101Down StuAFN05F101Down = new AFN5F101Down();

        /// <summary>
        /// AFN=06H，主动上报
        /// </summary>
        public class AFN06F1Up
        {
            /// <summary>
            /// ReportNode starts null, and TotalNodeNumber is a byte, so at most 255 nodes can be
            /// counted.
            /// </summary>
            public byte TotalNodeNumber;
            public ClassSlaveNode[] ReportNode;
        }
        public class ClassSlaveNode
        {
            public string Address;
            public byte CommuType;
            public int NodeNumber;
        }
        public AFN06F1Up StuAFN06F1Up = new AFN06F1Up();

        /// <summary>
        /// 未上电感知
        /// </summary>
        public class AFN06F2Up
        {
            /// <summary>
            /// FrameLength is an int stored apart from the byte array, which starts null; nothing
            /// here ties one to the other.
            /// </summary>
            public int NodeNum;
            public byte CommunicationType;
            public int CommuTime;
            public int FrameLength;
            public byte[] ByteArray645Data;
        }
        public AFN06F2Up StuAFN06F2Up = new AFN06F2Up();

        /// <summary>
        /// AFN06f3，上报网络拓扑变化通知
        /// </summary>
        public class AFN06F3Up
        {
            public string RouteTaskTypeStr;
        }
        public AFN06F3Up StuAFN06F3Up = new AFN06F3Up();

        /// <summary>
        /// AFN06_F04上报从节点入网
        /// </summary>
        public class AFN06F4Up
        {
            /// <summary>
            /// StuChildAfn06f4 starts null; the counts beside it are bytes (0 to 255) while Index
            /// is an int.
            /// </summary>
            public byte RevNodeCount;
            public string NodeAddress;
            public byte CommunicationType;
            public int Index;
            public byte DevType;
            public byte ChildNodeCount;
            public byte ThisPacketTransNodeCount;
            public byte FrameCount;
            public AFN06F4CHILD[] StuChildAfn06f4;
        }
        public class AFN06F4CHILD
        {
            public string ChildNodeAddress;
            public byte ChildCommunicationType;
        }
        public AFN06F4Up StuAFN06F4Up = new AFN06F4Up();

        /// <summary>
        /// Keeps both the raw DeviceType and CommunicateType bytes and their text forms, plus two
        /// content objects, MsgContent and MsgContent_2, that start null.
        /// </summary>
        public class AFN06F5Up
        {
            public byte DeviceType;
            public string DeviceTypeStr;
            public byte CommunicateType;
            public string CommunicateTypeStr;
            public byte MessageLength;
            public byte[] ByteArrayMessageData;
            public MessageContent MsgContent;
            public MessageContent_2 MsgContent_2;
        }
        public class MessageContent
        {
            /// <summary>
            /// ComunicateEventType is the raw byte and ComunicateType its text; the two message
            /// shapes below are separate objects, each null until assigned.
            /// </summary>
            public byte ComunicateEventType;
            public string ComunicateType;
            public MsgWithSlaveNo0 StuMsgWithSlaveNo0;
            public MsgWithSlave0 StuMsgWithSlave0;
        }
        public class MsgWithSlaveNo0
        {
            public int HappenCount;
            public string[] StrArrayComunicateAddr;
        }
        public class MsgWithSlave0
        {
            public DefineAddrAndStatus[] StuDefineAddrAndStatus;
        }
        public class DefineAddrAndStatus
        {
            /// <summary>
            /// BytePowerStatus is the raw byte and StrPowerStatus its text form.
            /// </summary>
            public string MeterAddr;
            public byte BytePowerStatus;
            public string StrPowerStatus;
        }
        public class MessageContent_2
        {
            public Byte Number;
            public MsgWithSlave_2 StuMsgWithSlave_2;
        }
        public class MsgWithSlave_2
        {
            /// <summary>
            /// Two separate arrays, both null until assigned; the type does not force them to the
            /// same length.
            /// </summary>
            public string[] NodeAddressRejected;
            public byte[] NodeType;
        }
        public AFN06F5Up StuAFN06F5Up = new AFN06F5Up();

        //AFN10F1上行载波从节点监控最大超时时间和最大重发次数
        public class AFN10F1Up
        {
            public int RevNodeCount;
            public int RevRouteMaxCount;
        }
        public AFN10F1Up StuAFN10F1Up = new AFN10F1Up();

        //AFN10F2下行
        public class AFN10F2Down
        {
            public int NodeBegin;
            public int SendFrameCount;
        }
        public AFN10F2Down StuAFN10F2Down = new AFN10F2Down();

        /// <summary>
        /// Four one-byte node attributes; AFN10F2Up holds an array of these and AFN10F101Up1
        /// creates one with each entry.
        /// </summary>
        public class ClassSubNodeInfo
        {
            public byte WatchSignalQuality;
            public byte RelayLevel;
            public byte CommuProType;
            public byte Phase;
        }
        //AFN10F2上行
        public class AFN10F2Up
        {
            /// <summary>
            /// RevAddr and ArraySubNodeInfo are separate arrays, both null until assigned, and
            /// their elements are null until filled.
            /// </summary>
            public int RevAllCount;
            public int RevNodeCount;
            public string[] RevAddr;
            public ClassSubNodeInfo[] ArraySubNodeInfo;
        }
        public AFN10F2Up StuAFN10F2Up = new AFN10F2Up();


        //AFN10F3下行类
        public class AFN10F3Down
        {
            public string SlaveNodeAddr;
        }
        public AFN10F3Down StuAFN10F3Down = new AFN10F3Down();

        //AFN10F3上行子节点信息
        public class AFN10F3UPCHILD
        {
            public string SlaveNodeAddr;
            public byte SignalQuality;
            public byte RelayLevel;
            public byte PhasePosition;
            public byte CommunType;
        }
        //AFN10F3上行类
        public class AFN10F3Up
        {
            public byte TotalNumber;
            public AFN10F3UPCHILD[] NodeInfo;
        }
        public AFN10F3Up StuAFN10F3Up = new AFN10F3Up();

        /// <summary>
        /// AFN10F4上行终端抄表运行状态信息
        /// </summary>
        public class AFN10F4UPSTATE
        {
            public byte NodeEvent;
            public byte WorkSign;
            public byte RouteCompleteSign;
            public byte CorrectionCode;
        }

        public class AFN10F4UPWORK
        {
            public byte RegistEnable;
            public byte WorkState;
            public byte EventUploadStatus;
            public byte ZoneDetectEnable;
            public byte CurrentStatus;
        }
        public class AFN10F4Up
        {
            public AFN10F4UPSTATE RunStatus;
            public AFN10F4UPWORK WorkSwitch;
            public Int16 NodeTotalNum;
            public Int16 ReadNodeNum;
            public Int16 RelayReadNodeNum;
            public Int16 CommunicationRate;
            public byte RelayLevel1;
            public byte RelayLevel2;
            public byte RelayLevel3;
            public byte WorkStep1;
            public byte WorkStep2;
            public byte WorkStep3;
        }
        public AFN10F4Up StuAFN10F4Up = new AFN10F4Up();

        /// <summary>
        /// AFN10F5下行类
        /// </summary>
        public class AFN10F5Down
        {
            public int SlaveNodeNO;
            public int TotalSlaveNodeNum;
        }
        public AFN10F5Down StuAFN10F5Down = new AFN10F5Down();

        /// <summary>
        /// AFN10F5上行子类
        /// </summary>
        public class AFN10F5UPCHILD
        {
            /// <summary>
            /// Same five fields as AFN10F3UPCHILD and AFN10F6UPCHILD, except that the address field
            /// is named SlaveNodeAddress here.
            /// </summary>
            public string SlaveNodeAddress;
            public byte SignalQuality;
            public byte RelayLevel;
            public byte PhasePosition;
            public byte CommunType;
        }
        /// <summary>
        /// AFN10F5上行类
        /// </summary>
        public class AFN10F5Up
        {
            /// <summary>
            /// SlaveNodeNumber is an int but SlaveNodeRespondNumber a byte, so one reply can report
            /// at most 255 responding nodes.
            /// </summary>
            public int SlaveNodeNumber;
            public byte SlaveNodeRespondNumber;
            public AFN10F5UPCHILD[] NodeInfo;
        }
        public AFN10F5Up StuAFN10F5Up = new AFN10F5Up();

        /// <summary>
        /// AFN10F6下行类
        /// </summary>
        public class AFN10F6Down
        {
            public int SlaveNodeNO;
            public int TotalSlaveNodeNum;
        }
        public AFN10F6Down StuAFN10F6Down = new AFN10F6Down();

        /// <summary>
        /// AFN10F6上行子类
        /// </summary>
        public class AFN10F6UPCHILD
        {
            public string SlaveNodeAddr;
            public byte SignalQuality;
            public byte RelayLevel;
            public byte PhasePosition;
            public byte CommunType;
        }
        /// <summary>
        /// AFN10F6上行类
        /// </summary>
        public class AFN10F6Up
        {
            /// <summary>
            /// Same shape as AFN10F5Up: an int total, a byte count of responders and a child array
            /// that starts null.
            /// </summary>
            public int SlaveNodeNumber;
            public byte SlaveNodeRespondNumber;
            public AFN10F6UPCHILD[] NodeInfo;
        }
        public AFN10F6Up StuAFN10F6Up = new AFN10F6Up();

        /// <summary>
        /// AFN10F7下行类
        /// </summary>
        public class AFN10F7Down
        {
            public int SlaveNodeStartNo;
            public int SlaveNodeNum;
        }
        public AFN10F7Down StuAFN10F7Down = new AFN10F7Down();

        /// <summary>
        /// AFN10F7上行子类
        /// </summary>
        public class AFN10F7UPCHILD
        {
            /// <summary>
            /// Carries the same identity fields as AFN03F12Up (ManufactoryCode, IdLength, IdStyle,
            /// Id) plus the node address and node type.
            /// </summary>
            public string SlaveNodeAddr;
            public byte NodeType;
            public string ManufactoryCode;
            public byte IdLength;
            public byte IdStyle;
            public string Id;
        }
        /// <summary>
        /// AFN10F7上行类
        /// </summary>
        public class AFN10F7Up
        {
            public int TotalSlaveNodeNumber;
            public int SlaveNodeRespondNumber;
            public AFN10F7UPCHILD[] NodeInfo;
        }
        public AFN10F7Up StuAFN10F7Up = new AFN10F7Up();

        /// <summary>
        /// AFN10F9上行类
        /// </summary>
        public class AFN10F9Up
        {
            /// <summary>
            /// Same single int field as AFN10F100Up, in a separate type.
            /// </summary>
            public int NetWorkScale;
        }
        public AFN10F9Up StuAFN10F9Up = new AFN10F9Up();

        /// <summary>
        /// AFN10F20下行类
        /// </summary>
        public class AFN10F20Down
        {
            /// <summary>
            /// Start number and count as ints; AFN10F21Down, AFN10F101Down and AFN10F104Down have
            /// the same two fields.
            /// </summary>
            public int NodeStartNo;
            public int NodeNumber;
        }

        public AFN10F20Down StuAFN10F20Down = new AFN10F20Down();

        /// <summary>
        /// 网间拓扑上行
        /// </summary>
        public class DualModeClassNodeInfo
        {
            /// <summary>
            /// Adds NetChannel to the two fields of ClassNodeInfo, which AFN10F21Up uses instead.
            /// </summary>
            public int NetLevel;
            public int NetRole;
            public int NetChannel;
        }
        public class DualModeClassNetTopologyInfo
        {
            /// <summary>
            /// Adds ModuleType to the fields of ClassNetTopologyInfo; NodeInfo starts null and must
            /// be created before its fields are set.
            /// </summary>
            public int NodeFlag;
            public int ModuleType;
            public int AgentNodeFlag;
            public DualModeClassNodeInfo NodeInfo;
        }

        public class AFN10F20Up
        {
            public int NodeTotalCount;
            public int NodeBeginNum;
            public int RespondNodeCount;
            /// <summary>
            /// Address array and topology array are separate and both null until assigned.
            /// </summary>
            public string[] ArrayNodeAddr;
            public DualModeClassNetTopologyInfo[] ArrayNetTopologyInfo;
        }

        public AFN10F20Up StuAFN10F20Up = new AFN10F20Up();

        /// <summary>
        /// 网内拓扑下行
        /// </summary>
        public class AFN10F21Down
        {
            public int NodeStartNo;
            public int NodeNumber;
        }

        public AFN10F21Down StuAFN10F21Down = new AFN10F21Down();

        /// <summary>
        /// 网内拓扑上行
        /// </summary>
        public class ClassNodeInfo
        {
            public int NetLevel;
            public int NetRole;
        }
        public class ClassNetTopologyInfo
        {
            public int NodeFlag;
            public int AgentNodeFlag;
            public ClassNodeInfo NodeInfo;
        }

        public class AFN10F21Up
        {
            public int NodeTotalCount;
            public int NodeBeginNum;
            public int RespondNodeCount;
            public string[] ArrayNodeAddr;
            public ClassNetTopologyInfo[] ArrayNetTopologyInfo;
        }

        public AFN10F21Up StuAFN10F21Up = new AFN10F21Up();

        //AFN10F31下行
        public class AFN10F31Down
        {
            /// <summary>
            /// NodeStartNo is Int16 and NodeNumber a byte, unlike the int pairs used by the other
            /// node-range requests.
            /// </summary>
            public Int16 NodeStartNo;
            public byte NodeNumber;
        }
        public AFN10F31Down StuAFN10F31Down = new AFN10F31Down();

        //AFN10F31上行子层
        public class AFN10F31Up2
        {
            /// <summary>
            /// Each raw byte has a Str text partner; PhysicPhase has only a text form.
            /// </summary>
            public byte PhaseInfo;                  //相位信息
            public string StrPhaseInfo;
            public byte MeterType;                  //电表类型信息
            public string StrMeterType;
            public byte LineAnomaly;                //线路异常标志
            public string StrLineAnomaly;
            public byte TriphasePhaseSequenceType;  //三相电表相序类型
            public string StrTriphaseSequenceType;
            public string PhysicPhase;              //物理相位信息
        }

        //AFN10F31Up每个节点的子层
        public class AFN10F31Up1
        {
            public string NodeAddr;
            public string PhaseBitInfo;
            /// <summary>
            /// Created with each entry, so NodeInfoSub is ready as soon as an AFN10F31Up1 exists;
            /// the EveryNodeInfo array still starts null and its slots hold null until filled.
            /// </summary>
            public AFN10F31Up2 NodeInfoSub = new AFN10F31Up2();
        }

        public class AFN10F31Up
        {
            public int NodeNumber;
            public int NodeStartNo;
            /// <summary>
            /// A byte, so one reply can report at most 255 nodes, while NodeNumber and NodeStartNo
            /// are ints.
            /// </summary>
            public byte RespondNodeCount;
            public AFN10F31Up1[] EveryNodeInfo;
        }
        public AFN10F31Up StuAFN10F31Up = new AFN10F31Up();

        public class AFN10F40Down
        {
            /// <summary>
            /// DeviceType and IdType are raw bytes in the request, while AFN10F40Up keeps them only
            /// as text.
            /// </summary>
            public byte DeviceType;
            public string NodeAddress;
            public byte IdType;
        }
        public AFN10F40Down StuAFN10F40Down = new AFN10F40Down();

        public class AFN10F40Up
        {
            public string DeviceTypeStr;
            public string NodeAddress;
            public string IdTypeStr;
            public byte IdLen;
            /// <summary>
            /// The identity is kept both as a byte array and as a string, next to its one-byte
            /// length.
            /// </summary>
            public byte[] ByteArrayIDInfo;
            public string Id;
        }
        public AFN10F40Up StuAFN10F40Up = new AFN10F40Up();


        /// <summary>
        /// AFN10F100 查询网络规模(上行)
        /// </summary>
        public class AFN10F100Up
        {
            public int NetWorkScale;
        }
        public AFN10F100Up StuAFN10F100Up = new AFN10F100Up();

        /// <summary>
        /// AFN10F101下行
        /// </summary>
        public class AFN10F101Down
        {
            public int NodeStartNo;
            public int NodeNumber;
        }

        public AFN10F101Down StuAFN10F101Down = new AFN10F101Down();

        /// <summary>
        /// AFN10F101上行
        /// </summary>
        public class ClassSubNodeSoftWareInfo
        {
            /// <summary>
            /// BootLoaderProgramVersion is a byte and ApplicationProgramVersion an int.
            /// </summary>
            public byte BootLoaderProgramVersion;
            public int ApplicationProgramVersion;
        }

        public class AFN10F101Up1
        {
            public string SlaveNodeAddr;
            /// <summary>
            /// Both nested objects are created with each entry, unlike the nested objects in
            /// AFN03F10Up or AFN10F4Up, which start null.
            /// </summary>
            public ClassSubNodeInfo SlaveNodeInfo = new ClassSubNodeInfo();
            public ClassSubNodeSoftWareInfo SlaveNodeSoftWareInfo = new ClassSubNodeSoftWareInfo();
        }

        public class AFN10F101Up
        {
            public int SlaveNodeCount;
            public int RespondNodeCount;
            public AFN10F101Up1[] SlaveNodeTotalInfo;
        }
        public AFN10F101Up StuAFN10F101Up = new AFN10F101Up();

        /// <summary>
        /// AFN10F104下行
        /// </summary>
        public class AFN10F104Down
        {
            public int NodeStartNo;
            public int NodeNumber;
        }
        public AFN10F104Down StuAFN10F104Down = new AFN10F104Down();

        /// <summary>
        /// AFN10F104上行
        /// </summary>
        public class AFN10F104Up
        {
            public int SlaveNodeCount;
            public int RespondNodeCount;
            /// <summary>
            /// NodeAddress and StuAfn03F1 are separate arrays; the second reuses AFN03F1Up for each
            /// node's vendor text.
            /// </summary>
            public string[] NodeAddress;
            public AFN03F1Up[] StuAfn03F1;
        }
        public AFN10F104Up StuAFN10F104Up = new AFN10F104Up();

        /// <summary>
        /// AFN10F111上行
        /// </summary>
        public class AFN10F111Up
        {
            public byte MultiNetworkNodeTotalNumber;
            public string ShortNetworkIdOfThisNode;
            public string MainNodeAddressOfThisNode;
            public string[] StrArraySnidOfNeighbour;
        }
        public AFN10F111Up StuAFN10F111Up = new AFN10F111Up();

        /// <summary>
        /// AFN10F112下行
        /// </summary>
        public class AFN10F112Down
        {
            /// <summary>
            /// NodeBegin is Int16 while SendFrameCount is an int.
            /// </summary>
            public Int16 NodeBegin;
            public int SendFrameCount;
        }
        public AFN10F112Down StuAFN10F112Down = new AFN10F112Down();

        /// <summary>
        /// AFN10F112上行
        /// </summary>
        public class NodeChipIdInfo
        {
            /// <summary>
            /// Three single-byte parts, one byte array and several text fields;
            /// ByteArrayNodeChipNo4 starts null even though this object is pre-created inside
            /// AFN10F112Up1.
            /// </summary>
            public byte NodeChipNo1;
            public byte NodeChipNo2;
            public byte NodeChipNo3;
            public byte[] ByteArrayNodeChipNo4;
            public byte DeviceKind;
            public string DeviceKindStr;
            public string FactoryCode;
            public string ChipCode;
            public string DeviceNo;
            public string CheckCode;
        }
        public class AFN10F112Up1
        {
            public string NodeAddr;
            public byte NodeDeviceKind;
            public string NodeDeviceKindStr;
            public string ChipId;
            public NodeChipIdInfo NodeChipIdInfo  = new NodeChipIdInfo();
            public string NodeChipSoftWareVerInfo;

        }
        public class AFN10F112Up
        {
            public int NodeCount;
            public int NodeStartNo;
            /// <summary>
            /// Int16 here, while NodeCount and NodeStartNo are ints.
            /// </summary>
            public Int16 RespondNodeCount;
            public AFN10F112Up1[] NodeTotalInfo;

        }
        public AFN10F112Up StuAFN10F112Up = new AFN10F112Up();

        /// <summary>
        /// AFN11F1下行
        /// </summary>
        public class AFN11F1Down
        {
            /// <summary>
            /// NodeAddr and ByteArrayTypeCommunication are separate arrays that start null;
            /// SendNodeNum is stored apart from their lengths.
            /// </summary>
            public int SendNodeNum;
            public string[] NodeAddr;
            public byte[] ByteArrayTypeCommunication;
        }
        public AFN11F1Down StuAFN11F1Down = new AFN11F1Down();
        /// <summary>
        /// AFN11F2下行
        /// </summary>
        public class AFN11F2Down
        {
            public byte NodeNum;
            /// <summary>
            /// The list is created with the object, so addresses can be added at once; NodeNum is a
            /// separate byte, not derived from the list's Count.
            /// </summary>
            public List<string> ListStrNodeAddr = new List<string>();
        }
        public AFN11F2Down StuAFN11F2Down = new AFN11F2Down();

        /// <summary>
        /// AFN11F3下行
        /// </summary>
        public class AFN11F3Down
        {
            public string NodeAddr;
            public byte RelayLevel;
            public string[] StrArrayRelaySubNodeAddr;
        }
        public AFN11F3Down StuAFN11F3Down = new AFN11F3Down();

        /// <summary>
        /// AFN11F4下行
        /// </summary>
        public class AFN11F4WORK
        {
            public byte RegistWork;
            public byte WorkState;
            public byte ErrorCorrectCode;
        }
        public class AFN11F4Down
        {
            public int Rate;
            public byte RateFormat;
            /// <summary>
            /// Created with the object, so its three bytes can be set without a null check.
            /// </summary>
            public AFN11F4WORK WorkModel = new AFN11F4WORK();
        }
        public AFN11F4Down StuAFN11F4Down = new AFN11F4Down();

        /// <summary>
        /// AFN11F5下行
        /// </summary>
        public class AFN11F5Down
        {
            /// <summary>
            /// Start time is kept as text and the duration as Int16 (at most 32767).
            /// </summary>
            public string StartDateTime;
            public Int16 DurationTime;
            public byte SlaveNodeRetransTime;
            public byte RandomWaitTimeSliceCount;
        }
        public AFN11F5Down StuAFN11F5Down = new AFN11F5Down();

        /// <summary>
        /// AFN11F100
        /// </summary>
        public class AFN11F100Down
        {
            public int NetworkModel;
        }
        public AFN11F100Down StuAFN11F100Down = new AFN11F100Down();

        /// <summary>
        /// AFN13下行
        /// </summary>
        public class AFN13F1Down
        {
            /// <summary>
            /// FrameLength and NodeCount are stored apart from ByteArrayFrameContent and
            /// StrArrayNodeAddr; both arrays start null.
            /// </summary>
            public byte CommunicationType;
            public byte DelayRelativeSign;
            public int NodeCount;
            public byte[] ByteArrayFrameContent;
            public int FrameLength;
            public string[] StrArrayNodeAddr;
        }
        public AFN13F1Down StuAFN13F1Down = new AFN13F1Down();

        /// <summary>
        /// AFN13上行
        /// </summary>
        public class AFN13F1Up
        {
            public int CurLocalCommunicationUplineTime;
            public byte CommunicationProType;
            public int PacketLen;
            public byte[] ByteArrayPacketContent;
        }
        public AFN13F1Up StuAFN13F1Up = new AFN13F1Up();

        /// <summary>
        /// AFN14F1上行
        /// </summary>
        public class AFN14F1Up
        {
            public byte CommuPhase;
            public string NodeAddr;
            public int NodeNo;
        }
        public AFN14F1Up StuAFN14F1Up = new AFN14F1Up();

        /// <summary>
        /// AFN14F1下行
        /// </summary>
        public class AFN14F1Down
        {
            public byte ReadSign;
            public byte CommunicationDelayRelatedSign;
            public byte[] ByteArrayPacketContent;
            /// <summary>
            /// Created with the object, like the address list in AFN11F2Down.
            /// </summary>
            public List<string> ListStrAttachedNodeAddr = new List<string>();
        }

        public AFN14F1Down StuAFN14F1Down = new AFN14F1Down();
        #region DocMeterInfoCode
        /// <summary>
        /// No shared instance of this type is declared beside it, unlike the AFN types in this
        /// class.
        /// </summary>
        public class DocMeterInfo
        {
            public String StaMac;
            public int ProtocolType;
            public string DataItem;
            public byte ReadSign;
            public bool InProgress;
        }

        #endregion
        /// <summary>
        /// AFN14F2下行
        /// </summary>
        public class AFN14F2Down
        {
            /// <summary>
            /// Same six BCD time fields as AFN5F101Down, seconds first; each is one byte, so each
            /// field holds two decimal digits.
            /// </summary>
            public byte BcdSec;
            public byte BcdMinute;
            public byte BcdHour;
            public byte BcdDay;
            public byte BcdMonth;
            public byte BcdYear;
        }
        public AFN14F2Down StuAFN14F2Down = new AFN14F2Down();

        /// <summary>
        /// AFN14F3上行
        /// </summary>
        public class AFN14F3Up
        {
            public string NodeAddr;
            public int ExpectDelayTime;
            public byte ReadInfoLen;
            public byte[] ByteArrayReadInfoContent;
        }
        public AFN14F3Up StuAFN14F3Up = new AFN14F3Up();
        /// <summary>
        /// AFN14F3下行
        /// </summary>
        public class AFN14F3Down
        {
            public byte DataLen;
            public byte[] ByteArrayCorrectCommunicationDataContent;
        }
        public AFN14F3Down StuAFN14F3Down = new AFN14F3Down();

        /// <summary>
        /// AFN14F4上行
        /// </summary>
        public class AFN14F4Up
        {
            public byte DataItemType;
            public byte[] ByteArrayDataItemIdentify;
        }
        public AFN14F4Up StuAFN14F4Up = new AFN14F4Up();

        /// <summary>
        /// AFN14F4下行
        /// </summary>
        public class AFN14F4Down
        {
            public byte DataItemType;
            /// <summary>
            /// DataItemIdentify is an int here, while the uplink AFN14F4Up keeps the identifier as
            /// a byte array.
            /// </summary>
            public int DataItemIdentify;
            public byte[] ByteArrayDataItemContent;
        }
        public AFN14F4Down StuAFN14F4Down = new AFN14F4Down();

        /// <summary>
        /// AFNF1F1下行
        /// </summary>
        public class AFNF1F1Down
        {
            /// <summary>
            /// SlaveNodeCount is a byte and PacketLen an int, each stored beside its array.
            /// </summary>
            public byte ProtocolType;
            public byte SlaveNodeCount;
            public string[] SlaveNodeAddr;
            public int PacketLen;
            public byte[] ByteArrayPacketContent;
        }
        public AFNF1F1Down StuAFNF1F1Down = new AFNF1F1Down();

        /// <summary>
        /// AFNF1F1上行
        /// </summary>
        public class AFNF1F1Up
        {
            public byte ProtocolType;
            public int PacketLen;
            public byte[] ByteArrayPacketContent;
        }
        public AFNF1F1Up StuAFNF1F1Up = new AFNF1F1Up();



        #region 20230807

        #region AFN=03H,F48：本地通信模块最大允许发送功率（上行）
        public class AFNF3F48Up
        {
            /// <summary>
            /// The holder object is created, but the list inside starts null and has to be created
            /// before bytes are added; the same holds for AFNF5F48Down.
            /// </summary>
            public List<byte> BandSendPower;
        }
        public AFNF3F48Up StuAFNF3F48Up = new AFNF3F48Up();
        #endregion

        #region AFN=05H,F48：设置最大允许发送功率（下行）
        public class AFNF5F48Down
        {
            public List<byte> BandSendPower;
        }
        
        public AFNF5F48Down StuAFNF5F48Down = new AFNF5F48Down();
        #endregion
        #region AFN=05H,F52：设置资产编号（下行）
        public class AFNF5F52Down
        {
            /// <summary>
            /// 资产编号
            /// </summary>
            public string AssetNumber;
        }
        public AFNF5F52Down StuAFNF5F52Down = new AFNF5F52Down();
        #endregion
        #region AFN=05H,F54：设置MAC地址（下行）
        public class AFNF5F54Down
        {
            /// <summary>
            /// MAC地址
            /// </summary>
            public string MACAddress;
        }
        public AFNF5F54Down StuAFNF5F54Down = new AFNF5F54Down();
        #endregion

        #region AFN = 15H,F1：文件传输请求 F1 新规约超长帧透明转发
        public class AFN15F1Down
        {
           /// <summary>
           /// FileSegmentNum, SectionIdentity and SectionDataLength are byte arrays rather than
           /// numbers, so the type fixes neither their size nor their byte order; all start null.
           /// </summary>
           public byte FileIdentity;
           public byte FileAttribute;
           public byte FileDirectives;
           public byte[] FileSegmentNum;
           public byte[] SectionIdentity;
           public byte[] SectionDataLength;
           public byte[] FileData; 
        }
        public AFN15F1Down StuAFN15F1Down = new AFN15F1Down();
        public class AFN15F1Up
        {
            public string ReceiveSegmentIdentity;
        }
        public AFN15F1Up StuAFN15F1Up = new AFN15F1Up();
        #endregion
        #endregion
        #endregion




        /// <summary>
        /// 终端组3762协议帧的总接口函数
        /// </summary>
        /// <param name="ctrlEnum">终端的控制域</param>
        /// <param name="byTerminalAddress">终端地址</param>
        /// <param name="byMeterAddress">电表地址</param>
        /// <param name="byAFN">功能码</param>
        /// <param name="byFn">信息类标识编码</param>
        /// <param name="prodll">ProtocolDll的父类</param>
        /// <param name="routeInfo">路由信息标识和通信模块</param>
        /// <param name="comunicateFlag">通信信道标识</param>
        /// <param name="ByPackageFrameCount">报文计数</param>
        /// <param name="byCollisonTest">冲突检测</param>
        /// <param name="byRelayLevel">中继</param>
        /// <param name="byAttachedNodeTag">附属节点标识</param>
        /// <param name="byCorrectionCodeTag">纠错编码</param>
        /// <param name="byChannelTag">信道</param>
        /// <param name="byExpectedRespondBytesNumber">预计应答字符数</param>
        /// <param name="bySpeedUnitTag">速率单位标识</param>
        /// <param name="nSpeed">通信速率</param>
        /// <returns></returns>
        public List<byte> Protocol_FormatFrame376_2(Control3762Enum ctrlEnum, byte byCommunication, byte[] byTerminalAddress, byte[] byMeterAddress,
            byte byAFN, byte byFn, ProtocolDll prodll, byte routeInfo, byte comunicateFlag, byte byPackageFrameCount,
            byte byCollisonTest = 0, byte byRelayLevel = 0, byte byAttachedNodeTag = 0, byte byCorrectionCodeTag = 0, byte byChannelTag = 0,
            byte byExpectedRespondBytesNumber = 0, byte bySpeedUnitTag = 0, int nSpeed = 9600)
        {
            // Fills the shared parameter objects first and formats last: direction, start flag,
            // addresses, AFN and Fn go into this instance's ProPara, the R info goes into
            // prodll.ProPara through SetRInfo, and FormatFrame376_2 reads from prodll, so the two
            // sets meet in one object only when prodll is this instance. Any exception is logged,
            // shown on the form and returned as null, so a caller must test the result before
            // using it.
            try
            {
                // 2040 is only the starting capacity; the list still grows if FormatFrame376_2
                // adds more bytes.
                List<byte> listbyFrame = new List<byte>(2040); //协议中规定帧长不超过2040

                // Both start at 0, so a Control3762Enum value that matches none of the four
                // branches below produces Dir 0 and Prm 0, the same as PCResponse.
                byte byDir = 0;
                byte byPrm = 0;
                if (ctrlEnum == Control3762Enum.PCSendActive)
                {
                    byDir = 0;
                    byPrm = 1;
                }
                else if (ctrlEnum == Control3762Enum.PCResponse)
                {
                    byDir = 0;
                    byPrm = 0;
                }
                else if (ctrlEnum == Control3762Enum.ModuleSendActive)
                {
                    byDir = 1;
                    byPrm = 1;
                }
                else if (ctrlEnum == Control3762Enum.ModuleResponse)
                {
                    byDir = 1;
                    byPrm = 0;
                }
                // Overwritten on every call, so the direction, start flag, AFN and Fn of the
                // previous frame never remain.
                ProPara.Dir = byDir;
                ProPara.Prm = byPrm;
                ProPara.Communication = byCommunication;

                // Only a non-null array replaces the stored one, because ProPara is reused between
                // calls.
                if (byTerminalAddress != null)
                {
                    ProPara.ByteArrayTerminalAddress = byTerminalAddress;
                }
                if (byMeterAddress != null)
                {
                    ProPara.ByteArrayMeterAddress = byMeterAddress;
                }
                ProPara.Afn = byAFN;
                ProPara.Fn = byFn;
                ProPara.CommuIdentify = comunicateFlag;

                // Every R option of this method is passed on to SetRInfo.
                SetRInfo(prodll, routeInfo, comunicateFlag, byPackageFrameCount, byCollisonTest, byRelayLevel, byAttachedNodeTag,
                    byCorrectionCodeTag, byChannelTag, byExpectedRespondBytesNumber, bySpeedUnitTag, nSpeed);

                // The bytes are appended to listbyFrame in place; that same list object is what
                // the method returns.
                ProFormat.FormatFrame376_2(listbyFrame, prodll);

                return listbyFrame;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex);
                form1.DoDisplayToRichBox("3762协议组帧函数触发异常: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 终端给从节点设置RInfo
        /// </summary>
        /// <param name="prodll"></param>
        /// <param name="routeInfo"></param>
        /// <param name="comunicateFlag"></param>
        /// <param name="byPackageFrameCount"></param>
        /// <param name="byCollisonTest"></param>
        /// <param name="byRelayLevel"></param>
        /// <param name="byAttachedNodeTag"></param>
        /// <param name="byCorrectionCodeTag"></param>
        /// <param name="byChannelTag"></param>
        /// <param name="byExpectedRespondBytesNumber"></param>
        /// <param name="bySpeedUnitTag"></param>
        /// <param name="nSpeed"></param>
        public void SetRInfo(ProtocolDll prodll, byte routeInfo, byte comunicateFlag, byte byPackageFrameCount,
            byte byCollisonTest = 0, byte byRelayLevel = 0, byte byAttachedNodeTag = 0,
            byte byCorrectionCodeTag = 0, byte byChannelTag = 0, byte byExpectedRespondBytesNumber = 0, byte bySpeedUnitTag = 0, int nSpeed = 9600)
        {
            // Builds a fresh ClassRinfoDownline each time and stores it in prodll.ProPara, not in
            // this instance's ProPara.
            try
            {
                // Analysis_RInfoDownline reads speed back from 15 bits (0 to 32767), so an nSpeed
                // above that cannot be read back unchanged from a parsed frame.
                prodll.ProPara.ClassRinfoDownline = new ClassRinfoDownline
                {
                    RouteTag = routeInfo,
                    AttachedNodeTag = byAttachedNodeTag,
                    CommunicationModuleTag = comunicateFlag,
                    CollisonTest = byCollisonTest,
                    RelayLevel = byRelayLevel,
                    CorrectionCodeTag = byCorrectionCodeTag,
                    ChannelTag = byChannelTag,
                    ExpectedRespondBytesNumber = byExpectedRespondBytesNumber,
                    SpeedUnitTag = bySpeedUnitTag,
                    Speed = nSpeed,
                    PackageFrameCount = byPackageFrameCount
                };
            }
            catch(Exception ex)
            {
                // The exception is swallowed here, so Protocol_FormatFrame376_2 goes on to format
                // with whatever R info prodll already held.
                LogManage.WriteToErrorLogAsLog4Net(ex);
                form1.DoDisplayToRichBox("3762协议配置信息域组帧异常: " + ex.Message);
            }
        }


        /// <summary>
        /// 构建DI为00010000的下行报文
        /// </summary>
        /// <param name="pMeterAddr"></param>
        /// <returns></returns>
        public byte[] Build_Stu_00010000_Downline(String pMeterAddr)
        {
            // The address is padded here as well as inside SetPacketByStrDataUnit. The second
            // padding leaves a twelve-digit value unchanged.
            pMeterAddr = pMeterAddr.PadLeft(12, '0');
            // Request with ControlCode.Get and DI 00010000 but no data, so the data area holds
            // only the four DI bytes and the length byte comes out as 4.
            return SetPacketByStrDataUnit(pMeterAddr, (byte)ControlCode.Get, "00010000", null, 0);
        }

        /// <summary>
        /// 构建DI为00010000的下行报文
        /// </summary>
        public byte[] Build_Stu_00010000_Downline_91(String pMeterAddr, String strValue)
        {
            // Same DI as the request above, but built with ControlCode.GetResponse and with
            // strValue appended as data after the DI.
            List<byte> lbyData = new List<byte>();
            pMeterAddr = pMeterAddr.PadLeft(12, '0');
            // The hex value is reversed before it is added, so its last byte goes first: assuming
            // HexStringToBuffer keeps string order, 123456 goes out as 56 34 12 before the 0x33
            // offset.
            byte[] byPassword = SdkCommon.HexStringToBuffer(strValue, 16);
            Array.Reverse(byPassword);
            lbyData.AddRange(byPassword);
            // Passing lbyData.Count as the length makes the length test inside
            // SetPacketByStrDataUnit match whenever strValue yields at least one byte; an empty
            // value gives a frame with the DI alone.
            return SetPacketByStrDataUnit(pMeterAddr, (byte)ControlCode.GetResponse, "00010000", lbyData.ToArray(), lbyData.Count);
        }

        public byte[] SetPacketByStrDataUnit(string pMeterAddr, byte pControlCode, string pDi, byte[] pData, int pDataLen)
        {
            // The finished array is laid out as 0x68, six address bytes, 0x68, control code,
            // length, four DI bytes, optional data, sum byte and 0x16. The length byte counts DI
            // plus data, and every byte from the DI onwards is raised by 0x33 before the sum is
            // taken. On an exception it only logs, without writing to the form, and returns null.
            try
            {
                #region [变量声明，并预先赋值]
                byte[] tempData = null;
                // Byte-sized write cursor for the area that starts at index 10.
                byte varPos = 0;
                #endregion

                // Padding to 12 hex digits gives six address bytes; PadLeft does not shorten an
                // address longer than 12 characters.
                pMeterAddr = pMeterAddr.PadLeft(12, '0');
                // Oversized working buffer; Array.Resize cuts it to the real frame once the cursor
                // position is known.
                byte[] pacDataSent = new byte[1024];

                // The two 0x68 markers sit at indexes 0 and 7, around the six address bytes.
                pacDataSent[0] = 0x68;//帧起始符
                pacDataSent[7] = 0x68;

                pacDataSent[8] = pControlCode;

                // Reversing puts the last two digits first: assuming HexStringToBuffer keeps
                // string order, 000000000001 fills bytes 1 to 6 with 01 00 00 00 00 00.
                tempData = SdkCommon.HexStringToBuffer(pMeterAddr, 16);
                // Bytes 1 to 6 are written only inside the delegate handed to
                // Basic_check_enough_space with a size of 6; if that delegate does not run they
                // stay 0.
                SdkCommon.Basic_check_enough_space(ref tempData, 6, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate
                {
                    Array.Reverse(tempData);
                    pacDataSent[1] = tempData[0];
                    pacDataSent[2] = tempData[1];
                    pacDataSent[3] = tempData[2];
                    pacDataSent[4] = tempData[3];
                    pacDataSent[5] = tempData[4];
                    pacDataSent[6] = tempData[5];
                });

                // Index 10 follows the second 0x68 (7), the control code (8) and the length byte
                // (9), which is filled in later.
                varPos = 10;

                // The DI string is reversed the same way as the address, so 00010000 is written
                // with its last byte first.
                tempData = SdkCommon.HexStringToBuffer(pDi, 16);
                SdkCommon.Basic_check_enough_space(ref tempData, 4, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate
                {
                    Array.Reverse(tempData);
                    // Each write advances the cursor, so it stands at 14 once the four DI bytes
                    // are in.
                    pacDataSent[varPos++] = (tempData[0]);
                    pacDataSent[varPos++] = (tempData[1]);
                    pacDataSent[varPos++] = (tempData[2]);
                    pacDataSent[varPos++] = (tempData[3]);
                });

                // Data is copied only when pData is non-null, pDataLen is positive and equals
                // pData.Length; otherwise the frame is built with the DI alone and no error is
                // reported.
                if (pData != null)
                {
                    tempData = pData;
                    // The copy runs inside the delegate given to Basic_form_empty, so it also
                    // depends on that call running the delegate.
                    SdkCommon.Basic_form_empty(ref tempData, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), delegate
                    {
                        if (pDataLen > 0 && pData.Length == pDataLen)
                        {
                            for (int i = 0; i < pDataLen; i++)
                            {
                                pacDataSent[varPos++] = (pData[i]);
                            }
                        }
                    });
                }

                // Length byte = cursor minus 10, i.e. DI plus data: with 4 DI bytes and 6 data
                // bytes the cursor is 20 and the byte is 10.
                pacDataSent[9] = Convert.ToByte(varPos - 10);
                // Leaves room for exactly two more bytes, the sum at varPos and 0x16 after it; for
                // varPos 14 the array becomes 16 bytes long.
                Array.Resize(ref pacDataSent, varPos + 2);

                // The offset touches only the DI and data, not the header, address or length; a
                // byte 0x00 becomes 0x33 and 0xF0 wraps around to 0x23.
                for (int i = 10; i < varPos; i++)
                {
                    pacDataSent[i] += 0x33;
                }
                // The sum is computed after the offset loop, from index 0 with varPos as the
                // length passed to SdkCommon.SumCheck, so it covers the offset bytes; running
                // these two steps the other way round would change the checksum.
                pacDataSent[varPos] = SdkCommon.SumCheck(pacDataSent, 0, varPos);
                pacDataSent[varPos + 1] = 0x16;

                return pacDataSent;
            }
            catch (Exception ex)
            {
                // Failures are logged only, not shown on the form, and the caller gets null.
                LogManage.WriteToErrorLogAsLog4Net(ex);
                return null;
            }
        }

        public int Check3762FrameOnMultiplePacket(ref byte[] byteFrame, ref List<byte[]> list376_2Frame, ref int nWholeFramePos, ref string strError)
        {
            // Alternate name that forwards every argument unchanged to
            // Check376_2FrameOnMultiplePacket.
            return Check376_2FrameOnMultiplePacket(ref byteFrame, ref list376_2Frame, ref nWholeFramePos, ref strError);
        }

        public int Check376_2FrameOnMultiplePacket(ref byte[] byteFrame, ref List<byte[]> list376_2Frame, ref int nWholeFramePos, ref string strError)
        {
            // A new list is created before anything else, so frames from an earlier call are gone
            // from the caller's reference even when this call finds none.
            list376_2Frame = new List<byte[]>();
            // Return value: -1 when no valid frame was found, 0 once at least one was; the frames
            // themselves come back in list376_2Frame.
            int iWholeFrameSum = -1;
            List<byte> listByteData = new List<byte>();
            bool bFindOneFrame = false;
            // Counts the bytes of byteFrame consumed so far, both skipped junk and accepted
            // frames, so it is an offset into the original input.
            int nCurPos = 0;
            try
            {
                listByteData.AddRange(byteFrame);
                // Each pass either accepts one frame and removes it, or drops a single byte at the
                // nearest 0x68. Example: AA, a valid 15-byte frame, then BB: the first pass skips
                // AA and takes the frame, the offset reaches 16, and BB has no 0x68, so the loop
                // stops.
                while (listByteData.Count > 0)
                {
                    // Only the start byte is searched for; bytes before it are counted as skipped
                    // inside FindRightFrame3762.
                    int indexFirstTag = listByteData.FindIndex(x => x == 0x68);
                    if (indexFirstTag == -1)
                        break;

                    // FindRightFrame3762 trims listByteData to start at this 0x68 and adds the
                    // skipped bytes to nCurPos even when recognition fails.
                    bFindOneFrame = FindRightFrame3762(list376_2Frame, ref listByteData, indexFirstTag, ref nCurPos);
                    if (!bFindOneFrame)
                    {
                        // On failure the 0x68 itself is dropped so the next search starts one byte
                        // later; this is how a 0x68 inside data, or a frame cut off at the end of
                        // the buffer, is passed over.
                        listByteData = listByteData.Skip(1).ToList();
                        nCurPos++;
                        continue;
                    }
                    else
                    {
                        // 0 only signals that at least one frame was accepted; it is not a frame
                        // count.
                        iWholeFrameSum = 0;
                        // Also set inside the loop, because the test after the loop looks only at
                        // the result of the last attempt, which may have failed.
                        nWholeFramePos = nCurPos;
                    }
                }
                // nWholeFramePos ends just after the last frame found; it is left unchanged when
                // no frame was found.
                if (bFindOneFrame)
                {
                    nWholeFramePos = nCurPos;
                }
            }
            catch (Exception ex)
            {
                // On an exception the list keeps the frames accepted so far, and the return value
                // reflects them.
                LogManage.WriteToErrorLogAsLog4Net(ex);
                form1.DoDisplayToRichBox("645协议校验多条3762报文的正确性✔并分帧异常: " + ex.Message);
            }

            return iWholeFrameSum;
        }

        /// <summary>
        /// 得到分帧后剩余帧
        /// </summary>
        /// <param name="listSplitByteData"></param>
        /// <param name="listByteData"></param>
        /// <param name="indexfirstTag"></param>
        /// <param name="skipCount"></param>
        /// <returns></returns>
        private bool FindRightFrame3762(List<byte[]> listSplitByteData, ref List<byte> listByteData, int indexfirstTag, ref int skipCount)
        {
            bool bRecognizeSuccess = false;
            // Two copies from the first 0x68: an array for recognition and the trimmed list handed
            // back through ref, so the caller sees the leading junk removed whether or not a frame
            // is found.
            byte[] byteFrameArray = listByteData.Skip(indexfirstTag).ToArray();
            listByteData = listByteData.Skip(indexfirstTag).ToList();
            // skipCount grows by the number of junk bytes before the 0x68.
            skipCount = skipCount + indexfirstTag;

            int nFrameLen = 0;
            byte[] byte376_2Result = null;
            string strError = string.Empty;

            // The consumed length used below comes from the returned copy's Length.
            bool bGetOneRightFrame = Single_3762_Recognize(byteFrameArray, ref nFrameLen, ref byte376_2Result, ref strError);

            if (bGetOneRightFrame)
            {
                bRecognizeSuccess = true;
                listSplitByteData.Add(byte376_2Result);
                // The accepted frame is removed from the front of the list so the next search
                // starts right after it.
                listByteData = listByteData.Skip(byte376_2Result.Length).ToList();
                skipCount = skipCount + byte376_2Result.Length;
            }
            // On false the list still begins at the 0x68 that failed, and the caller drops that
            // byte.
            return bRecognizeSuccess;
        }

        /// <summary>
        /// 单帧3762识别
        /// </summary>
        /// <param name="arrayInput"></param>
        /// <param name="nPos"></param>
        /// <param name="arrayResultFrame"></param>
        /// <param name="pStrError"></param>
        /// <returns></returns>
        private bool Single_3762_Recognize( Byte[] arrayInput, ref int nPos, ref Byte[] arrayResultFrame, ref string strError)
        {
            bool bRecognizeSuccess = false;
            int nFrameLen = 0;
            try
            {
                // Checks run in order: start byte, length field, end byte, checksum; the first
                // failure returns false, and only a checksum mismatch also fills strError. A null
                // or empty input returns false at once.
                if (arrayInput != null && arrayInput.Length > 0)
                {
                    //1：识别帧头
                    if (arrayInput.Length >= 1 && arrayInput[0] != 0x68)
                        return false;
                    bool condition = true;

                    //2: 识别帧长
                    if (condition)
                    {
                        if (arrayInput.Length < 3)
                            return false;
                        // Little-endian length from bytes 1 and 2 that counts the whole frame,
                        // including the 0x68 and the 0x16: bytes 0F 00 give 15.
                        nFrameLen = arrayInput[1] + (arrayInput[2] << 8);
                        // Lengths below 3 are rejected before they are used to index the end and
                        // sum bytes.
                        if (nFrameLen < 3)
                            return false;
                        condition = true;
                    }

                    //3：识别帧尾
                    if (condition)
                    {
                        condition = false;
                        // A buffer shorter than the declared length returns false, so a frame that
                        // has not fully arrived is not accepted.
                        if (arrayInput.Length < nFrameLen)
                            return false;
                        // The end byte is looked for exactly at nFrameLen - 1, so extra bytes
                        // after the frame are allowed and stay with the caller.
                        if (arrayInput[nFrameLen - 1] == 0x16)
                            condition = true;
                    }

                    //4：校验和
                    if (condition)
                    {
                        // The stored sum is the byte just before the 0x16.
                        byte byteSumInFrame = arrayInput[nFrameLen - 2];
                        byte byteSumCalculated = 0;
                        // The calculated sum covers indexes 3 to nFrameLen - 3, from the control
                        // byte through the data unit, leaving out the 0x68, the two length bytes,
                        // the sum itself and the 0x16.
                        if (!SumCheck(arrayInput, nFrameLen, ref byteSumCalculated))
                            return false;

                        if (byteSumInFrame == byteSumCalculated)
                        {
                            bRecognizeSuccess = true;
                            // Only the declared length is copied out, so trailing bytes in
                            // arrayInput are not part of the result.
                            arrayResultFrame = new byte[nFrameLen];
                            Array.Copy(arrayInput, 0, arrayResultFrame, 0, nFrameLen);
                            // Advances the caller's position by the accepted frame length.
                            nPos = nPos + nFrameLen;
                        }
                        else
                        {
                            // The mismatch text shows both sums in hex and then the whole input
                            // buffer, not just the frame.
                            strError = StrFrameDivideLineShort + " 单帧校验和错误！！\r\n";
                            strError += "帧内 校验和 为: " + byteSumInFrame.ToString("X2") + "\r\n";
                            strError += "计算 校验和 为: " + byteSumCalculated.ToString("X2") + "\r\n";
                            strError += "其报文为: " + SdkCommon.ByteArrayToString(arrayInput, 16, " ");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex);
                form1.DoDisplayToRichBox("识别3762帧异常: " + ex.Message);
            }
            // bRecognizeSuccess is set only on a matching sum, so an exception or any failed check
            // returns false.
            return bRecognizeSuccess;
        }

        /// <summary>
        /// 组帧时的校验和
        /// </summary>
        /// <param name="byteInput"></param>
        /// <param name="nInputLen"></param>
        /// <param name="byteTotalSum"></param>
        /// <returns></returns>
        public bool SumCheck(byte[] byteInput, int nInputLen, ref byte byteTotalSum)
        {
            bool bCheck = false;
            try
            {
                // byteTotalSum is a byte, so the sum wraps modulo 256: 0x41 + 0x03 + 0xF0 = 0x134
                // is stored as 0x34.
                byteTotalSum = 0;
                if (byteInput != null && byteInput.Length > 0)
                {
                    bCheck = true;
                    // Starts at index 3 and stops before nInputLen - 2; for a 15-byte frame it
                    // adds indexes 3 to 12.
                    for (int i = 3; i < nInputLen - 2; i++)
                    {
                        byteTotalSum += byteInput[i];
                    }
                }
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex);
                form1.DoDisplayToRichBox("3762协议计算校验和异常: " + ex.Message);
            }

            // The caller compares byteTotalSum itself; the return value only says that the input
            // was non-empty.
            return bCheck;
        }

        /// <summary>
        /// 解析出控制域
        /// </summary>
        /// <param name="byteRemainFrame"></param>
        /// <param name="skipCount"></param>
        /// <returns></returns>
        public bool Analysis_CtrlField(byte[] byteRemainFrame, ref int skipCount)
        {
            try
            {
                // Reads the single byte at skipCount, the control field after the head and the two
                // length bytes.
                byte[] byteCtrlField = byteRemainFrame.Skip(skipCount).Take(1).ToArray();
                if (byteCtrlField != null && byteCtrlField.Length > 0)
                {
                    // Character 0 of the bit string is taken as D7, the order the R-info labels
                    // below also use: D7 is the direction, D6 the start flag and D5 to D0 the
                    // communication method, so 0x41 (01000001) gives DIR 0, PRM 1 and method 1.
                    string str = SdkCommon.GetBitStringFromByteArray(byteCtrlField)[0];
                    CtrlFieldVal.DIR = Convert.ToByte(str.Substring(0, 1), 2);  //方向位
                    CtrlFieldVal.PRM = Convert.ToByte(str.Substring(1, 1), 2);  //起始位
                    CtrlFieldVal.CommunicateMethod = Convert.ToByte(str.Substring(2), 2); //通信模块标识

                    if (IsAnalyze3762Frame)
                    {
                        StrFrameSect += "[控制域] " + SdkCommon.ByteArrayToString(byteCtrlField, 16, " ") + "\r\n";
                        StrResultSection += StrFrameDivideLine + "控制域\r\n";
                        StrResultSection += "方向位:" + CtrlFieldVal.DIR.ToString() + ":";
                        switch (CtrlFieldVal.DIR)
                        {
                            case 0:
                                StrResultSection += "下行报文";
                                break;
                            case 1:
                                StrResultSection += "上行报文";
                                break;
                        }
                        StrResultSection += "\r\n";

                        StrResultSection += "启动标志位:" + CtrlFieldVal.PRM.ToString() + ":";
                        switch (CtrlFieldVal.PRM)
                        {
                            case 0:
                                StrResultSection += "报文来自从动站";
                                break;
                            case 1:
                                StrResultSection += "报文来自启动站";
                                break;
                        }
                        StrResultSection += "\r\n";
                        StrResultSection += "通信方式:" + CtrlFieldVal.CommunicateMethod.ToString() + ":";
                        // The method has six bits (0 to 63); values above 20 match no case and get
                        // only the number.
                        switch (CtrlFieldVal.CommunicateMethod)
                        {
                            case 0:
                                StrResultSection += "保留";
                                break;
                            case 1:
                                StrResultSection += "集中式路由载波通信";
                                break;
                            case 2:
                                StrResultSection += "分布式路由载波通信";
                                break;
                            case 3:
                                StrResultSection += "宽带载波通信";
                                break;
                            case 4:
                                StrResultSection += "备用";
                                break;
                            case 5:
                                StrResultSection += "备用";
                                break;
                            case 6:
                                StrResultSection += "备用";
                                break;
                            case 7:
                                StrResultSection += "备用";
                                break;
                            case 8:
                                StrResultSection += "备用";
                                break;
                            case 9:
                                StrResultSection += "备用";
                                break;
                            case 10:
                                StrResultSection += "微功率无线通信";
                                break;
                            case 11:
                            case 12:
                            case 13:
                            case 14:
                            case 15:
                            case 16:
                            case 17:
                            case 18:
                            case 19:
                                StrResultSection += "备用";
                                break;
                            case 20:
                                StrResultSection += "以太网通信";
                                break;
                        }
                        StrResultSection += "\r\n";
                    }

                    // skipCount moves only when a byte was read; past the end of the array the
                    // method still returns true, with CtrlFieldVal left from the previous frame.
                    skipCount = skipCount + 1;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex);
                form1.DoDisplayToRichBox("3762协议解析得到控制域时异常: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 解析上行地址域
        /// </summary>
        /// <param name="byteRemainFrame"></param>
        /// <param name="skipCount"></param>
        /// <returns></returns>
        public bool Analysis_AddrUpline(byte[] byteRemainFrame, ref int skipCount)
        {
            try
            {
                // With the flag clear nothing is read, skipCount stays where it is and
                // classAddrField keeps the previous frame's addresses.
                if (RInfoUplineVal.CommunicateFlag != 0)
                {
                    // Take returns fewer than six bytes near the end of the frame without error;
                    // only a completely empty slice fails.
                    byte[] byteArrayAddr = byteRemainFrame.Skip(skipCount).Take(6).ToArray();
                    if (byteArrayAddr == null || byteArrayAddr.Length == 0)
                        return false;

                    if (IsAnalyze3762Frame)
                    {
                        StrFrameSect += "[源地址] " + SdkCommon.ByteArrayToString(byteArrayAddr, 16, " ") + "\r\n";
                    }

                    // Reversed after the raw hex is logged, so StrFrameSect shows wire order and
                    // SourceAddr the reversed order: 01 02 03 04 05 06 becomes 060504030201.
                    Array.Reverse(byteArrayAddr);
                    classAddrField.SourceAddr = SdkCommon.ByteArrayToString(byteArrayAddr, 16, string.Empty);

                    skipCount = skipCount + 6;

                    // The destination follows the source directly; on the uplink no relay
                    // addresses are read, whatever RelayLevel says.
                    byteArrayAddr = byteRemainFrame.Skip(skipCount).Take(6).ToArray();
                    if (byteArrayAddr == null || byteArrayAddr.Length == 0)
                        return false;

                    if (IsAnalyze3762Frame)
                    {
                        StrFrameSect += "[目的地址] " + SdkCommon.ByteArrayToString(byteArrayAddr, 16, " ") + "\r\n";
                    }

                    Array.Reverse(byteArrayAddr);
                    classAddrField.DestinationAddr = SdkCommon.ByteArrayToString(byteArrayAddr, 16, string.Empty);
                    skipCount = skipCount + 6;

                    if (IsAnalyze3762Frame)
                    {
                        StrResultSection += StrFrameDivideLine + "地址域\r\n";
                        StrResultSection += "\t源地址:" + classAddrField.SourceAddr + "\r\n";
                        StrResultSection += "\t目的地址:" + classAddrField.DestinationAddr + "\r\n";
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex);
                form1.DoDisplayToRichBox("3762协议解析地址域异常: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 解析下行地址域
        /// </summary>
        /// <param name="byteRemainFrame"></param>
        /// <param name="skipCount"></param>
        /// <returns></returns>
        public bool Analysis_AddrDownline(byte[] byteRemainFrame, ref int skipCount)
        {
            try
            {
                // Downlink order is source, then one six-byte relay address per RelayLevel, then
                // destination. Short or missing bytes are not rejected here; they only give
                // shorter address strings, and no raw hex is added to StrFrameSect.
                if (RInfoDownlineVal.CommunicationModuleTag != 0)
                {
                    byte[] byteArrayAddr = byteRemainFrame.Skip(skipCount).Take(6).ToArray();
                    Array.Reverse(byteArrayAddr);
                    classAddrField.SourceAddr = SdkCommon.ByteArrayToString(byteArrayAddr, 16, string.Empty);
                    skipCount = skipCount + 6;

                    // Cleared first so relay addresses from an earlier frame never appear for a
                    // frame without relays.
                    classAddrField.StrArrayRelayAddr = null;
                    // RelayLevel has four bits, so up to 15 relays: with level 2 the source is at
                    // skipCount, relays at +6 and +12, the destination at +18, and skipCount ends
                    // 24 bytes further on.
                    if (RInfoDownlineVal.RelayLevel > 0)
                    {
                        classAddrField.StrArrayRelayAddr = new string[RInfoDownlineVal.RelayLevel];
                        for (int i = 0; i < RInfoDownlineVal.RelayLevel; i++)
                        {
                            byteArrayAddr = byteRemainFrame.Skip(skipCount).Take(6).ToArray();
                            Array.Reverse(byteArrayAddr);
                            classAddrField.StrArrayRelayAddr[i] = SdkCommon.ByteArrayToString(byteArrayAddr, 16, string.Empty);
                            skipCount = skipCount + 6;
                        }
                    }

                    byteArrayAddr = byteRemainFrame.Skip(skipCount).Take(6).ToArray();
                    Array.Reverse(byteArrayAddr);
                    skipCount = skipCount + 6;
                    classAddrField.DestinationAddr = SdkCommon.ByteArrayToString(byteArrayAddr, 16, string.Empty);
                    if (IsAnalyze3762Frame)
                    {
                        StrResultSection += StrFrameDivideLine + "地址域\r\n";
                        StrResultSection += "\t源地址:" + classAddrField.SourceAddr + "\r\n";
                        // Relay lines are numbered from 1 in the text.
                        if (classAddrField.StrArrayRelayAddr != null && classAddrField.StrArrayRelayAddr.Length>0)
                        {
                            for (int i = 0; i < classAddrField.StrArrayRelayAddr.Length; i++)
                            {
                                StrResultSection += "\t中继地址" + (i + 1).ToString() + ":" + classAddrField.StrArrayRelayAddr[i] + "\r\n";
                            }
                        }
                        StrResultSection += "\t目的地址:" + classAddrField.DestinationAddr + "\r\n";
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex);
                form1.DoDisplayToRichBox("3762协议解析下行地址域异常: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 解析AFN
        /// </summary>
        /// <param name="byteRemainFrame"></param>
        /// <param name="skipCount"></param>
        /// <returns></returns>
        public bool Analysis_AFN(byte[] byteRemainFrame, ref int skipCount)
        {
            try
            {
                // Index 4 is the first R-info byte (after 0x68, two length bytes and the control
                // byte) in either direction; its D2 bit tells whether an address field is present.
                byte[] byteRInfo0 = byteRemainFrame.Skip(4).Take(1).ToArray();
                if (byteRInfo0 != null && byteRInfo0.Length > 0)
                {
                    if ((byteRInfo0[0] & 0x04) == 0x00)
                    {
                        // Offset 10 is 1 + 2 + 1 + 6, the byte right after the R info; with D2
                        // clear the address parsers, which test the same bit, did not move
                        // skipCount, so it also equals skipCount here.
                        byte[] byteAFN = byteRemainFrame.Skip(10).Take(1).ToArray();
                        if (byteAFN == null || byteAFN.Length == 0)
                            return false;
                        AFNVal_Recv = byteAFN[0];
                        // Added to StrFrameSect even when IsAnalyze3762Frame is false.
                        StrFrameSect += "[功能码] " + SdkCommon.ByteArrayToString(byteAFN, 16, " ") + "\r\n";
                    }
                    else if ((byteRInfo0[0] & 0x04) == 0x04)
                    {
                        // With addresses it follows the address field (12 bytes, and on the
                        // downlink 6 more for each relay level), where skipCount now stands.
                        byte[] byteAFN = byteRemainFrame.Skip(skipCount).Take(1).ToArray();
                        if (byteAFN == null || byteAFN.Length == 0)
                            return false;
                        AFNVal_Recv = byteAFN[0];
                        StrFrameSect += "[功能码] " + SdkCommon.ByteArrayToString(byteAFN, 16, " ") + "\r\n";
                    }

                    // One byte is skipped in both cases, keeping skipCount in step for
                    // Analysis_Fn.
                    skipCount = skipCount + 1;
                    if (IsAnalyze3762Frame)
                    {
                        StrResultSection += StrFrameDivideLine + "Afn（功能码): 0x" + AFNVal_Recv.ToString("X2") + ":";
                        // Values 0x07 to 0x0F and any value not listed get the same failure text.
                        switch (AFNVal_Recv)
                        {
                            case 0x00:
                                StrResultSection += "确认/否认";
                                break;
                            case 0x01:
                                StrResultSection += "初始化";
                                break;
                            case 0x02:
                                StrResultSection += "数据转发";
                                break;
                            case 0x03:
                                StrResultSection += "查询数据";
                                break;
                            case 0x04:
                                StrResultSection += "链路接口检测";
                                break;
                            case 0x05:
                                StrResultSection += "控制命令";
                                break;
                            case 0x06:
                                StrResultSection += "主动上报";
                                break;
                            case 0x07:
                            case 0x08:
                            case 0x09:
                            case 0x0A:
                            case 0x0B:
                            case 0x0C:
                            case 0x0D:
                            case 0x0E:
                            case 0x0F:
                                StrResultSection += "解析失效";
                                break;
                            case 0x10:
                                StrResultSection += "路由查询";
                                break;
                            case 0x11:
                                StrResultSection += "路由设置";
                                break;
                            case 0x12:
                                StrResultSection += "路由控制";
                                break;
                            case 0x13:
                                StrResultSection += "路由数据转发";
                                break;
                            case 0x14:
                                StrResultSection += "路由数据抄读";
                                break;
                            case 0x15:
                                StrResultSection += "文件传输";
                                break;
                            case 0xF0:
                                StrResultSection += "内部调试";
                                break;
                            case 0xF1:
                                StrResultSection += "并发抄表";
                                break;
                            default:
                                StrResultSection += "解析失效";
                                break;
                        }

                        StrResultSection += "\r\n";
                    }

                    return true;
                }
                // Reached only when the frame has no byte at index 4, that is, four bytes or
                // fewer.
                return false;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex);
                form1.DoDisplayToRichBox("3762协议解析AFN功能码异常: " + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// 解析Fn
        /// </summary>
        /// <param name="byteRemainFrame"></param>
        /// <param name="skipCount"></param>
        /// <returns></returns>
        public bool Analysis_Fn(byte[] byteRemainFrame, ref int skipCount)
        {
            try
            {
                // Same D2 test on byte 4 as Analysis_AFN; Fn is the two bytes after the AFN, at
                // fixed offset 11 without addresses or at skipCount with them.
                byte[] byteRInfo0 = byteRemainFrame.Skip(4).Take(1).ToArray();
                if (byteRInfo0 != null && byteRInfo0.Length > 0)
                {
                    if ((byteRInfo0[0] & 0x04) == 0x00)
                    {
                        byte[] byteFn = byteRemainFrame.Skip(11).Take(2).ToArray();
                        if (byteFn != null && byteFn.Length > 0)
                        {
                            // With only one byte available GetFn returns -1; with none, FnVal_Recv
                            // keeps its previous value and skipCount still moves by 2.
                            FnVal_Recv = GetFn(byteFn);
                            StrFrameSect += "[信息类标识] " + SdkCommon.ByteArrayToString(byteFn, 16, " ") + "\r\n";
                        }
                    }
                    else if ((byteRInfo0[0] & 0x04) == 0x04)
                    {
                        byte[] byteFn = byteRemainFrame.Skip(skipCount).Take(2).ToArray();
                        if (byteFn != null && byteFn.Length > 0)
                        {
                            FnVal_Recv = GetFn(byteFn);
                            StrFrameSect += "[信息类标识] " + SdkCommon.ByteArrayToString(byteFn, 16, " ") + "\r\n";
                        }
                    }

                    skipCount = skipCount + 2;
                    if (IsAnalyze3762Frame)
                    {
                        // Shows the Fn in decimal, which is -1 when GetFn had fewer than two
                        // bytes.
                        StrResultSection += StrFrameDivideLine + "Fn（信息类标识）: " + FnVal_Recv.ToString() + "\r\n";
                    }

                    return true;
                }
                // As in Analysis_AFN, false only when the frame has no byte at index 4.
                return false;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex);
                form1.DoDisplayToRichBox("3762协议解析Fn触发异常: " + ex.Message);
                return false;
            }
        }

        private int GetFn(byte[] byteArray)
        {
            // Returns -1 unless at least two bytes are given.
            int fn = -1;
            try
            {
                if (byteArray.Length > 1)
                {
                    // The first byte selects one of eight Fn values by its set bit and the second
                    // byte a group of eight: 01 00 gives F1, 04 01 gives 2 + 1 + 8 = F11, 80 0C
                    // gives 7 + 1 + 96 = F104. With several bits set, the truncated logarithm
                    // picks the highest one, so 05 00 gives F3.
                    fn = (int)Math.Log(byteArray[0], 2) + 1 + byteArray[1] * 8;
                }
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex);
                form1.DoDisplayToRichBox("3762协议获取Fn异常: " + ex.Message);
            }
            return fn;
        }

                        
        /// <summary>
        /// 3762解析入口函数
        /// </summary>
        /// <param name="frame"></param>
        /// <param name="pro376"></param>
        /// <param name="boardInfoTrunBCD"></param>
        /// <returns></returns>
        public string Analysis376_2(byte[] frame, ProtocolDll pro376, string boardInfoTrunBCD = "1")
        {
            // Each parser reads at skipCount and moves it past its field, so the calls below must
            // keep this order. Header steps return a short error text on failure; otherwise the
            // result is whatever ProAnalysis.Analysis376_2 returns for the data unit.
            int nAFNVal_Recv = 0;
            int nFnVal_Recv = 0;
            int skipCount = 0;
            // Only StrFrameSect is reset for the new frame.
            StrFrameSect = string.Empty;

            try
            {             
                // No checksum or end-byte check is made here; Single_3762_Recognize does that when
                // frames are split.
                if (frame == null || frame.Length == 0)
                    return "错误报文";

                if (!Analysis_FrameHead(frame, ref skipCount))
                    return "报文头部错误";

                if (!Analysis_FrameLen(frame, ref skipCount))
                    return "解析到报文长度错误";

                if (!Analysis_CtrlField(frame, ref skipCount))
                    return "控制域错误";

                // DIR is a single bit, so any value other than 1 takes the downlink path.
                if (CtrlFieldVal.DIR == 1)
                {
                    if (!Analysis_RInfoUpline(frame, ref skipCount))
                        return "上行信息域错误";
                    if (!Analysis_AddrUpline(frame, ref skipCount))
                        return "地址域错误";
                }
                else
                {
                    if (!Analysis_RInfoDownline(frame, ref skipCount))
                        return "下行的信息域错误";
                    if (!Analysis_AddrDownline(frame, ref skipCount))
                        return "目的地址错误";
                }

                // Without an address field AFN and Fn are found by fixed offsets inside the frame;
                // with one they follow it.
                if (!Analysis_AFN(frame, ref skipCount))
                    return "AFN错误";

                if (!Analysis_Fn(frame, ref skipCount))
                    return "FN错误";

                // Copied into locals for the call to ProAnalysis; if an exception stops parsing
                // before this point they stay 0.
                nAFNVal_Recv = AFNVal_Recv;
                nFnVal_Recv = FnVal_Recv;

                // From here on, frame starts at the data unit and still ends with the checksum
                // and 0x16.
                frame = frame.Skip(skipCount).ToArray();

                if (IsAnalyze3762Frame)
                {
                    // The last two bytes are the sum and the 0x16, so the content shown is
                    // everything between Fn and the sum.
                    byte[] byteSection = frame.Take(frame.Length - 2).ToArray();
                    if (byteSection != null && byteSection.Length > 0)
                    {
                        StrFrameSect += "[报文内容] " + SdkCommon.ByteArrayToString(byteSection, 16, " ") + "\r\n";

                        byteSection = frame.Skip(frame.Length - 2).Take(1).ToArray();
                        if (byteSection != null && byteSection.Length > 0)
                        {
                            StrFrameSect += "[校验和] " + SdkCommon.ByteArrayToString(byteSection, 16, " ") + "\r\n";
                        }

                        byteSection = frame.Skip(frame.Length - 1).Take(1).ToArray();
                        if (byteSection != null && byteSection.Length > 0)
                        {
                            StrFrameSect += "[报文尾部] " + SdkCommon.ByteArrayToString(byteSection, 16, " ") + "\r\n";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception here is only logged and shown; the method still goes on to call
                // ProAnalysis with what it has.
                LogManage.WriteToErrorLogAsLog4Net(ex);
                form1.DoDisplayToRichBox("3762协议解析函数接口异常: " + ex.Message);
            }

            if (IsAnalyze3762Frame)
            {
                StrResultSection += StrFrameDivideLine + "数据域内详细解析";
            }

            // Drops the sum and the 0x16 so ProAnalysis receives only the data unit;
            // boardInfoTrunBCD is passed on unchanged.
            frame = frame.Take(frame.Length - 2).ToArray();
            return ProAnalysis.Analysis376_2(frame, pro376, nAFNVal_Recv, nFnVal_Recv, boardInfoTrunBCD);
        }

        /// <summary>
        /// 解析返回的3762数据
        /// </summary>
        /// <param name="byteRemainFrame"></param>
        /// <returns></returns>
        public bool Analysis_FrameHead(byte[] byteRemainFrame, ref int skipCount)
        {
            try
            {
                // The start byte is shown but not checked; skipCount always advances by one.
                if (IsAnalyze3762Frame)
                {
                    byte[] byteHeader = byteRemainFrame.Take(1).ToArray();
                    if (byteHeader != null)
                    {
                        // An empty array makes byteHeader[0] throw, which the catch turns into
                        // false; Analysis376_2 rejects empty frames before this point.
                        StrFrameSect += "[报文头部] " + byteHeader[0].ToString("X2") + "\r\n";
                    }
                }

                skipCount = skipCount + 1;
                return true;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex);
                form1.DoDisplayToRichBox("3762协议解析报文头部异常: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 解析返回的3762数据
        /// </summary>
        /// <param name="byteClassNum"></param>
        /// <returns></returns>
        public bool Analysis_FrameLen(byte[] byteRemainFrame, ref int skipCount)
        {
            try
            {
                // The two length bytes right after the head; fewer than two left ends the parse
                // with a length error.
                byte[] byteLen = byteRemainFrame.Skip(skipCount).Take(2).ToArray();
                if (byteLen != null && byteLen.Length == 2)
                {
                    // Little-endian: 2D 00 gives 45, shown as 45: 0x002D.
                    FrameTotalLen = byteLen[0] + byteLen[1] * 0x100;

                    if (IsAnalyze3762Frame)
                    {
                        StrFrameSect += "[报文长度] " + SdkCommon.ByteArrayToString(byteLen, 16, " ") + "\r\n";
                        StrResultSection += StrFrameDivideLine + "原始报文\r\n";
                        // The whole input frame is dumped as hex at the top of the decoded text,
                        // before any field.
                        StrResultSection += SdkCommon.ByteArrayToString(byteRemainFrame, 16, " ") + "\r\n";

                        StrResultSection += StrFrameDivideLine + "报文解析开始\r\n";
                        StrResultSection += StrFrameDivideLine + "长度域\r\n";
                        StrResultSection += "报文长度:" + FrameTotalLen.ToString() + ": 0x" + FrameTotalLen.ToString("X4");
                        StrResultSection += "\r\n";
                    }

                    skipCount = skipCount + 2;
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex);
                form1.DoDisplayToRichBox("3762协议解析报文长度异常: " + ex.Message);
                return false;
            }
        }


        /// <summary>
        /// 1. 解析下行的信息域R
        /// </summary>
        /// <param name="byteRemainFrame"></param>
        /// <param name="skipCount"></param>
        /// <returns></returns>
        public bool Analysis_RInfoDownline(byte[] byteRemainFrame, ref int skipCount)
        {
            try
            {
                // Six R-info bytes in wire order, split into bits with character 0 as D7: byte 0
                // holds relay level (D7 to D4), collision test, module tag, attached-node tag and
                // route tag (D0); byte 1 correction code and channel; byte 2 expected reply bytes;
                // bytes 3 and 4 the speed; byte 5 the sequence number.
                byte[] byteArrayRInfo = byteRemainFrame.Skip(skipCount).Take(6).ToArray();
                // An empty slice returns true without moving skipCount; if the bit list has fewer
                // entries than are indexed below, the index throws and the catch returns false.
                if (byteArrayRInfo != null && byteArrayRInfo.Length > 0)
                {
                    if (IsAnalyze3762Frame)
                    {
                        StrFrameSect += "[信息域下行] " + SdkCommon.ByteArrayToString(byteArrayRInfo, 16, " ") + "\r\n";
                    }

                    List<string> listbyRinfo = SdkCommon.GetBitStringFromByteArray(byteArrayRInfo);
                    RInfoDownlineVal.RelayLevel = Convert.ToByte(listbyRinfo[0].Substring(0, 4), 2);
                    RInfoDownlineVal.CollisonTest = Convert.ToByte(listbyRinfo[0].Substring(4, 1), 2);
                    // This flag decides whether Analysis_AddrDownline reads any addresses.
                    RInfoDownlineVal.CommunicationModuleTag = Convert.ToByte(listbyRinfo[0].Substring(5, 1), 2);
                    RInfoDownlineVal.AttachedNodeTag = Convert.ToByte(listbyRinfo[0].Substring(6, 1), 2);
                    RInfoDownlineVal.RouteTag = Convert.ToByte(listbyRinfo[0].Substring(7, 1), 2);

                    RInfoDownlineVal.CorrectionCodeTag = Convert.ToByte(listbyRinfo[1].Substring(0, 4), 2);
                    RInfoDownlineVal.ChannelTag = Convert.ToByte(listbyRinfo[1].Substring(4, 4), 2);

                    // Byte 2 is read whole, so 0 to 255.
                    RInfoDownlineVal.ExpectedRespondBytesNumber = Convert.ToByte(listbyRinfo[2], 2);

                    // The unit flag is D7 of byte 4, the byte that also holds the upper speed
                    // bits.
                    RInfoDownlineVal.SpeedUnitTag = Convert.ToByte(listbyRinfo[4].Substring(0, 1), 2);

                    // Speed has 15 bits: the low seven bits of byte 4 in front of all eight of
                    // byte 3, so bytes 3 and 4 of 80 25 give 0x2580 = 9600 with unit flag 0.
                    RInfoDownlineVal.Speed = Convert.ToInt32(listbyRinfo[4].Substring(1, 7) + listbyRinfo[3], 2);
                    RInfoDownlineVal.PackageFrameCount = Convert.ToByte(listbyRinfo[5], 2);

                    if (IsAnalyze3762Frame)
                    {
                        StrResultSection += StrFrameDivideLine + "信息域 R\r\n";
                        // Text is written only for a downlink control field, which is the only
                        // case Analysis376_2 sends here.
                        if (CtrlFieldVal.DIR == 0)
                        {
                            StrResultSection += "[路由标识 Byte 0 D0]:" + RInfoDownlineVal.RouteTag.ToString() + ":";
                            switch (RInfoDownlineVal.RouteTag)
                            {
                                case 0:
                                    StrResultSection += "通信模块带路由或工作在路由模式";
                                    break;
                                case 1:
                                    StrResultSection += "通信模块不带路由或工作在旁路模式";
                                    break;
                            }
                            StrResultSection += "\r\n";

                            StrResultSection += "[附属节点标识 Byte 0 D1]:" + RInfoDownlineVal.AttachedNodeTag.ToString() + ":";
                            switch (RInfoDownlineVal.AttachedNodeTag)
                            {
                                case 0:
                                    StrResultSection += "无附加节点";
                                    break;
                                case 1:
                                    StrResultSection += "有附加节点;";
                                    break;
                            }
                            StrResultSection += "\r\n";

                            StrResultSection += "[通信模块标识 Byte 0 D2]:" + RInfoDownlineVal.CommunicationModuleTag.ToString() + ":";
                            switch (RInfoDownlineVal.CommunicationModuleTag)
                            {
                                case 0:
                                    StrResultSection += "对主节点的操作";
                                    break;
                                case 1:
                                    StrResultSection += "从从节点的操作";
                                    break;
                            }
                            StrResultSection += "\r\n";

                            StrResultSection += "[冲突检测 Byte 0 D3]:" + RInfoDownlineVal.CollisonTest.ToString() + ":";
                            switch (RInfoDownlineVal.CollisonTest)
                            {
                                case 0:
                                    StrResultSection += "不进行冲突检测;";
                                    break;
                                case 1:
                                    StrResultSection += "进行冲突检测;";
                                    break;
                            }
                            StrResultSection += "\r\n";

                            // Non-zero relay levels get only the number.
                            StrResultSection += "[中继级别 Byte 0 D7~D4]:" + RInfoDownlineVal.RelayLevel.ToString() + ":";
                            if (RInfoDownlineVal.RelayLevel == 0)
                            {
                                StrResultSection += "无中继";
                            }
                            StrResultSection += "\r\n";

                            StrResultSection += "[信道标识 Byte 1 D3~D0]:" + RInfoDownlineVal.ChannelTag.ToString() + ":";
                            if (RInfoDownlineVal.ChannelTag == 0)
                            {
                                StrResultSection += "不分信道";
                            }
                            else
                            {
                                StrResultSection += "第 " + RInfoDownlineVal.ChannelTag.ToString() + " 信道";
                            }
                            StrResultSection += "\r\n";

                            StrResultSection += "[纠错编码标识 Byte 1 D7~D4]:" + RInfoDownlineVal.CorrectionCodeTag.ToString() + ":";
                            if (RInfoDownlineVal.CorrectionCodeTag == 0)
                            {
                                StrResultSection += "信道未编码";
                            }
                            else if (RInfoDownlineVal.CorrectionCodeTag == 1)
                            {
                                StrResultSection += "RS编码";
                            }
                            else
                            {
                                StrResultSection += "保留";
                            }
                            StrResultSection += "\r\n";

                            StrResultSection += "[预计应答字节数 Byte 2]:" + RInfoDownlineVal.ExpectedRespondBytesNumber.ToString() + ":";
                            if (RInfoDownlineVal.ExpectedRespondBytesNumber == 0)
                            {
                                StrResultSection += "延时等待时间为默认时间。";
                            }
                            StrResultSection += "\r\n";

                            StrResultSection += "[速率单位标识 Byte 3 D7]:" + RInfoDownlineVal.SpeedUnitTag.ToString() + ":";
                            if (RInfoDownlineVal.SpeedUnitTag == 0)
                            {
                                StrResultSection += "bit/s";
                            }
                            else
                            {
                                StrResultSection += "kbit/s";
                            }
                            StrResultSection += "\r\n";

                            StrResultSection += "[通信速率 Byte 3 D6~D0 + Byte 4]:" + RInfoDownlineVal.Speed.ToString() + ":";
                            if (RInfoDownlineVal.Speed == 0)
                            {
                                StrResultSection += "默认通信速率";
                            }
                            StrResultSection += "\r\n";

                            StrResultSection += "[报文序列号 Byte 5]:" + RInfoDownlineVal.PackageFrameCount.ToString() + "";
                            StrResultSection += "\r\n";
                        }
                    }

                    skipCount = skipCount + 6;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex);
                form1.DoDisplayToRichBox("3762协议解析下行信息域异常: " + ex.Message);
                return false;
            }
        }


        /// <summary>
        /// 2. 解析上行的信息域R
        /// </summary>
        /// <param name="byteRemainFrame"></param>
        /// <param name="skipCount"></param>
        /// <returns></returns>
        public bool Analysis_RInfoUpline(byte[] byteRemainFrame, ref int skipCount)
        {
            try
            {
                // The uplink layout differs from the downlink: byte 0 relay level (D7 to D4),
                // module flag D2, route D0; byte 1 channel in D3 to D0; byte 2 meter channel
                // feature (D7 to D4) and measured phase (D3 to D0); byte 3 reply quality (D7 to
                // D4) and command quality (D3 to D0); byte 4 event D0, line D1, area D2; byte 5
                // sequence number.
                byte[] byteArrayRInfo = byteRemainFrame.Skip(skipCount).Take(6).ToArray();
                if (byteArrayRInfo != null && byteArrayRInfo.Length > 0)
                {
                    if (IsAnalyze3762Frame)
                    {
                        StrFrameSect += "[信息域上行] " + SdkCommon.ByteArrayToString(byteArrayRInfo, 16, " ") + "\r\n";
                    }

                    List<string> listbyRinfo = SdkCommon.GetBitStringFromByteArray(byteArrayRInfo);
                    RInfoUplineVal.RelayLevel = Convert.ToByte(listbyRinfo[0].Substring(0, 4), 2);
                    // This flag decides whether Analysis_AddrUpline reads the source and
                    // destination addresses.
                    RInfoUplineVal.CommunicateFlag = Convert.ToByte(listbyRinfo[0].Substring(5, 1), 2);
                    RInfoUplineVal.RouteFlag = Convert.ToByte(listbyRinfo[0].Substring(7, 1), 2);

                    RInfoUplineVal.ChanelFlag = Convert.ToByte(listbyRinfo[1].Substring(4, 4), 2);
                    RInfoUplineVal.MeterChanelCharacter = Convert.ToByte(listbyRinfo[2].Substring(0, 4), 2);
                    RInfoUplineVal.MeasuredPhaseLineFlag = Convert.ToByte(listbyRinfo[2].Substring(4, 4), 2);
                    RInfoUplineVal.FinalResSignalQuality = Convert.ToByte(listbyRinfo[3].Substring(0, 4), 2);
                    RInfoUplineVal.FinalCmdSignalQuality = Convert.ToByte(listbyRinfo[3].Substring(4, 4), 2);
                    RInfoUplineVal.EventFlag = Convert.ToByte(listbyRinfo[4].Substring(7, 1), 2);
                    RInfoUplineVal.LineFlag = Convert.ToByte(listbyRinfo[4].Substring(6, 1), 2);
                    RInfoUplineVal.TaiQuFlag = Convert.ToByte(listbyRinfo[4].Substring(5, 1), 2);
                    // The whole sixth byte, shown below in both decimal and hex.
                    RInfoUplineVal.PFC = Convert.ToByte(listbyRinfo[5], 2);

                    if (IsAnalyze3762Frame)
                    {
                        StrResultSection += StrFrameDivideLine + "信息域 R\r\n";
                        if (CtrlFieldVal.DIR == 1)
                        {
                            StrResultSection += "[路由标识 Byte 0 D0]:" + RInfoUplineVal.RouteFlag.ToString() + ":";
                            switch (RInfoUplineVal.RouteFlag)
                            {
                                case 0:
                                    StrResultSection += "通信模块带路由或工作在路由模式";
                                    break;
                                case 1:
                                    StrResultSection += "通信模块不带路由或工作在旁路模式";
                                    break;
                            }
                            StrResultSection += "\r\n";

                            StrResultSection += "[通信模块标识 Byte 0 D2]:" + RInfoUplineVal.CommunicateFlag.ToString() + ":";
                            switch (RInfoUplineVal.CommunicateFlag)
                            {
                                case 0:
                                    StrResultSection += "对主节点的操作";
                                    break;
                                case 1:
                                    StrResultSection += "从从节点的操作";
                                    break;
                            }
                            StrResultSection += "\r\n";

                            StrResultSection += "[中继级别 Byte 0 D7~D4]:" + RInfoUplineVal.RelayLevel.ToString() + ":";
                            if (RInfoUplineVal.RelayLevel == 0)
                            {
                                StrResultSection += "无中继";
                            }
                            StrResultSection += "\r\n";

                            StrResultSection += "[信道标识 Byte 1 D3~D0]:" + RInfoUplineVal.ChanelFlag.ToString() + ":";
                            if (RInfoUplineVal.ChanelFlag == 0)
                            {
                                StrResultSection += "不分信道";
                            }
                            else
                            {
                                StrResultSection += "第 " + RInfoUplineVal.ChanelFlag.ToString() + " 信道";
                            }
                            StrResultSection += "\r\n";

                            StrResultSection += "[实测相线标识 Byte 2 D3~D0]:" + RInfoUplineVal.MeasuredPhaseLineFlag.ToString() + ":";
                            if (RInfoUplineVal.MeasuredPhaseLineFlag == 0)
                            {
                                StrResultSection += "不确定";
                            }
                            else
                            {
                                StrResultSection += "第 " + RInfoUplineVal.MeasuredPhaseLineFlag.ToString() + " 相";
                            }
                            StrResultSection += "\r\n";

                            StrResultSection += "[电能表通道特征 Byte 2 D7~D4]:" + RInfoUplineVal.MeterChanelCharacter.ToString() + ":";
                            if (RInfoUplineVal.MeterChanelCharacter == 0)
                            {
                                StrResultSection += "保留";
                            }
                            else if (RInfoUplineVal.MeterChanelCharacter == 1)
                            {
                                StrResultSection += "物理信道为单相供电，逻辑信道为单信道";
                            }
                            else if (RInfoUplineVal.MeterChanelCharacter == 2)
                            {
                                StrResultSection += "物理信道为单相供电，逻辑信道为两信道";
                            }
                            else if (RInfoUplineVal.MeterChanelCharacter == 3)
                            {
                                StrResultSection += "物理信道为单相供电，逻辑信道为三信道";
                            }
                            else if (RInfoUplineVal.MeterChanelCharacter == 4)
                            {
                                StrResultSection += "物理信道为三相供电，逻辑信道为三信道";
                            }
                            else
                            {
                                StrResultSection += "保留";
                            }
                            StrResultSection += "\r\n";

                            // Quality values above 1 get only the number.
                            StrResultSection += "[末级命令信号品质 Byte 3 D3~D0]:" + RInfoUplineVal.FinalCmdSignalQuality.ToString() + ":";
                            if (RInfoUplineVal.FinalCmdSignalQuality == 0)
                            {
                                StrResultSection += "无信号品质";
                            }
                            else if (RInfoUplineVal.FinalCmdSignalQuality == 1)
                            {
                                StrResultSection += "最低品质";
                            }
                            StrResultSection += "\r\n";

                            StrResultSection += "[末级应答信号品质 Byte 3 D7~D4]:" + RInfoUplineVal.FinalResSignalQuality.ToString() + ":";
                            if (RInfoUplineVal.FinalResSignalQuality == 0)
                            {
                                StrResultSection += "无信号品质";
                            }
                            else if (RInfoUplineVal.FinalResSignalQuality == 1)
                            {
                                StrResultSection += "最低品质";
                            }
                            StrResultSection += "\r\n";

                            StrResultSection += "[事件标志 Byte 4 D0]:" + RInfoUplineVal.EventFlag.ToString() + ":";
                            if (RInfoUplineVal.EventFlag == 0)
                            {
                                StrResultSection += "无上报事件";
                            }
                            else if (RInfoUplineVal.EventFlag == 1)
                            {
                                StrResultSection += "有上报事件";
                            }
                            StrResultSection += "\r\n";

                            StrResultSection += "[线路标志 Byte 4 D1]:" + RInfoUplineVal.LineFlag.ToString() + ":";
                            if (RInfoUplineVal.LineFlag == 0)
                            {
                                StrResultSection += "从节点台区归属无异常";
                            }
                            else if (RInfoUplineVal.LineFlag == 1)
                            {
                                StrResultSection += "从节点台区归属有异常";
                            }
                            StrResultSection += "\r\n";

                            StrResultSection += "[台区标志 Byte 4 D2]:" + RInfoUplineVal.TaiQuFlag.ToString() + ":";
                            if (RInfoUplineVal.TaiQuFlag == 0)
                            {
                                StrResultSection += "台区归属无异常";
                            }
                            else if (RInfoUplineVal.TaiQuFlag == 1)
                            {
                                StrResultSection += "台区归属有异常";
                            }
                            StrResultSection += "\r\n";

                            StrResultSection += "[报文序列号 Byte 5]:" + RInfoUplineVal.PFC.ToString() + ":0x" + RInfoUplineVal.PFC.ToString("X2");
                            StrResultSection += "\r\n";
                        }
                    }

                    skipCount = skipCount + 6;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex);
                form1.DoDisplayToRichBox("3762协议解析上行信息域R异常: " + ex.Message);
                return false;
            }
        }


    }
}
