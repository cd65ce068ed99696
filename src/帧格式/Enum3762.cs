/*
 * Declares the enumerations for frame fields: transfer direction, start flag, module flag, a
 * four-valued 3762 control code and a byte-valued control code.
 */
namespace MeterReading.帧格式
{
    /// <summary>
    ///  DIR传输方向.
    /// </summary>
    public enum EnumDIR
    {
        /// <summary>
        /// Direction, start flag and module flag each hold only the values 0 and 1, so each fits in
        /// one bit.
        /// </summary>
        Downline = 0, // 下行
        Upline = 1,   // 上行
    }

    /// <summary>
    ///  PRM启动标志位
    /// </summary>
    public enum EnumPRM
    {
        FromSlaveStation = 0,
        FromBootStation = 1,
    }

    /// <summary>
    ///  ADD通信模块标识
    /// </summary>
    public enum EnumADD
    {
        No = 0,
        Yes = 1,
    }

    /// <summary>
    ///  3762控制码
    /// </summary>
    public enum Control3762Enum
    {
        /// <summary>
        /// The four values run from 0 to 3, so they fit in two bits.
        /// </summary>
        PCSendActive = 0,
        ModuleSendActive = 1,
        ModuleResponse = 2,
        PCResponse = 3,
    }


    /// <summary>
    ///  控制码.
    /// </summary>
    public enum ControlCode
    {
        /// <summary>
        /// 遥控。
        /// </summary>
        Control = 0x1c,     // 遥控
        /// <summary>
        /// In most request, reply and error triples here, the reply is the request with 0x80 set
        /// and the error also sets 0x40, as in 0x1c, 0x9c and 0xdc.
        /// </summary>
        ControlOk = 0x9c,   // 应答帧
        ControlErr = 0xdc,  //错误应答帧

        EventUp = 0xb1,     // 事件上报

        /// <summary>
        /// 读取。
        /// </summary>
        Get = 0x11,         // 读取
        /// <summary>
        /// Under that pattern, GetResponse97 at 0x81 matches no request declared here.
        /// </summary>
        GetResponse97 = 0x81,
        GetResponse = 0x91,

        GetResponse2 = 0xb2,
        GetErr = 0xd1,

        GetResponse3 = 0x92,

        Set = 0x14,         // 设置
        SetResponse = 0x94,
        SetErr = 0xd4,

        GetNext = 0x12,

        GetAddrRequest = 0x13,

        GetAddrReturn = 0x93,

        Authen = 0x03,
        AuthenResponse = 0x83,
        AuthenErr = 0xC3,

        MeterClear = 0x1A,
        MeterClearResponse = 0x9A,
        MeterClearErr = 0xDA,

        MeterClearXl = 0x19,
        MeterClearXlResponse = 0x99,
        MeterClearXlErr = 0xd9,

        EventClear = 0x1B, // 事件清零
        EventClearResponse = 0x9B,
        EventClearErr = 0xDB,

        Dz = 0x1D,
        DzResponse = 0x9D,
        DzErr = 0xDD,

        RightResponse = 0x9E,
        ErrorResponse = 0xDE, // 错误应答

        GetID = 0x9F,
    }
}
