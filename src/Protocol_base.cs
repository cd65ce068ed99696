/*
 * Holds a raw byte buffer, null until assigned, which GetData returns unchanged.
 */
namespace MeterReading
{
    /// <summary>
    /// 协议基类。
    /// </summary>
    public class Protocol_base
    {
        public byte[] Data = null;

        public byte[] GetData()
        {
            return Data;
        }
    }
}
