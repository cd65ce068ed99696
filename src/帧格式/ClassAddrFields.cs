/*
 * Plain data holder with three public fields for source, destination and relay addresses, and no
 * logic.
 */
namespace MeterReading.帧格式
{
    /// <summary>
    /// 376.2 地址域: 源地址、中继地址、目的地址 (高字节在前的12位十六进制文本)
    /// </summary>
    public class ClassAddrFields
    {
        public string SourceAddr;
        public string DestinationAddr;
        public string[] StrArrayRelayAddr;
    }
}
