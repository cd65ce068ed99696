namespace MeterReading.帧格式
{
    /// <summary>
    /// 下行通信的传输路径信息
    /// </summary>
    public class ClassRinfoDownline
    {
        /// <summary>中继级别0-15，0-直接communication</summary>
        public byte RelayLevel;

        /// <summary>冲突检测
        /// </summary>
        public byte CollisonTest;

        /// <summary>
        /// 通信模块标志
        /// </summary>
        public byte CommunicationModuleTag;

        /// <summary>
        /// 附属节点
        /// </summary>
        public byte AttachedNodeTag;

        /// <summary>
        /// 路由标志，有需中继时，为1.不中继为0
        /// </summary>
        public byte RouteTag;

        /// <summary>
        /// 载波信道特征字，根据出厂预定是几个信道决定
        /// (1)三信道： 1-第一信道  2-第二信道	 3-第三信道 其余备用
        /// </summary>
        public byte CorrectionCodeTag;

        /// <summary>
        /// 下一通道HPLC-1 RF-2其他预留
        /// </summary>
        public byte ChannelTag;

        /// <summary>
        /// 端口信息
        /// </summary>
        public byte ExpectedRespondBytesNumber;

        /// <summary>
        /// 速率单位 16-BPS
        /// </summary>
        public byte SpeedUnitTag;

        /// <summary>
        /// 数值的大小，低速有用
        /// </summary>
        public int Speed;

        /// <summary>
        /// Carries no range or meaning in this class; it is a plain byte, so values above 255
        /// cannot be stored.
        /// </summary>
        public byte PackageFrameCount;
    }

    /// <summary>
    /// 控制域
    /// </summary>
    public class ClassCtrlField
    {
        /// <summary>
        /// 下行通信 方向位 来源 请求的时候为0
        /// </summary>
        public byte DIR;
        /// <summary>
        /// 下行通信 启动标志 请求为1 应答为0
        /// </summary>
        public byte PRM;
        /// <summary>
        /// 1-广播  2-无应答 3-单播 4-交互
        /// </summary>
        public byte CommunicateMethod;
    }

    /// <summary>
    /// Upstream counterpart of ClassRinfoDownline. The fields are single bytes holding the small
    /// enumerated codes named in each comment, and values outside the listed codes are not rejected
    /// here.
    /// </summary>
    public class ClassRinfoUplines
    {
        /// <summary>
        /// 中继级别0-15，0-直接communication
        /// </summary>
        public byte RelayLevel;

        /// <summary>
        /// 通讯标志 1 存在传输错误
        /// </summary>
        public byte CommunicateFlag;

        /// <summary>
        /// 路由标识
        /// </summary>
        public byte RouteFlag;

        /// <summary>
        /// 通道标识 1- HPLC 2-Rf
        /// </summary>
        public byte ChanelFlag;

        /// <summary>
        /// 电表通道特征字 1-第一信道 2-第二信道 3-第三信道 其余备用
        /// </summary>
        public byte MeterChanelCharacter;

        /// <summary>
        /// 实测的信道 1-第一信道 2-第二通道 3-第三通道 其余备用
        /// </summary>
        public byte MeasuredPhaseLineFlag;

        /// <summary>
        /// 最终质量评价 0,次优，1最优
        /// </summary>
        public byte FinalResSignalQuality;

        /// <summary>
        /// 最终质量评价 0,次优，1最优
        /// </summary>
        public byte FinalCmdSignalQuality;

        /// <summary>
        /// 事件 0-无事件，1-有事件
        /// </summary>
        public byte EventFlag;

        /// <summary>
        /// 线路状态 0-双向  1-只有下行    
        /// </summary>
        public byte LineFlag;

        /// <summary>
        /// 台区标识 0-未识别，1-此表属于 2-不属于此表
        /// </summary>
        public byte TaiQuFlag;

        /// <summary>
        /// 时间 收到时 计算得到的 此表下发时 写上时间 PFC
        /// </summary>
        public byte PFC;
    }
}
