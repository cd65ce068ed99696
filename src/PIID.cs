namespace MeterReading
{
    /// <summary>
    /// PIID：对服务类元素的压缩编码
    /// </summary>
    public class PIID
    {
        /// <summary>
        /// 8位二进制，D7是请求记录/上报响应本次标志位。 如果请求的记录全部可以应答完，则D7置1。
        ///                              该描述应答请求
        ///                              如果请求的记录不能在一个应答帧中全部上送完，并且响应不要求客户机确认，则D7置0。本应答为跟随上报应答。
        ///                              如果请求的记录不能在一个应答帧中全部上送完，且响应要求客户机确认，则D7置0。本应答为需确认的跟随上报应答。
        /// </summary>
        public ServerOrder ServerOrder;

        /// <summary>
        /// 8位二进制，D0-D5，借用作服务序号域SEQNO（此时D6=0），1~63有效，用于服务器对多服务同时响应时使用。值为0时不进行附加信息校验。
        /// </summary>
        public int ServerNo;

        /// <summary>
        /// 获得报文数据
        /// </summary>
        /// <returns>报文数据</returns>
        public byte GetData()
        {
            // ServerNo is ORed in without a mask; ServerNoINC keeps it within 1~63.
            return (byte)((byte)ServerOrder | ServerNo);
        }

        /// <summary>
        /// 增加服务序号码
        /// </summary>
        /// <returns>服务序号码</returns>
        public int ServerNoINC()
        {
            // This returns the value before the increment; after 63 the number wraps back to 1.
            int serverNo = ServerNo;
            ServerNo = ServerNo % 63 + 1;
            return serverNo;
        }

        /// <summary>
        /// 解析报文
        /// </summary>
        /// <param name="data">报文数据</param>
        /// <returns>处理是否成功</returns>
        public bool ParseData(byte data)
        {
            // Only D0 to D5 are kept. For example, 0xC5 gives ServerNo 5 and an order of 0x80, and
            // D6 is dropped.
            ServerNo = data & 0x3f;
            ServerOrder = (ServerOrder)(data & 0x80);
            return true;
        }
    }
}
