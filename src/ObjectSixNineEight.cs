namespace MeterReading
{
    /// <summary>
    /// 698标准对象
    /// </summary>
    public class ObjectSixNineEight
    {
        /// <summary>
        /// 获取698标准对象二进制数据
        /// </summary>
        /// <returns>698标准对象二进制数据</returns>
        public virtual byte[] GetData()
        {
            return null;
        }
    }
}
