using System;

namespace MeterReading.帧格式
{
    /// <summary>
    /// Describes one meter data item as plain fields. ItemLength is an int with no bounds check,
    /// and the string fields may be null until they are assigned.
    /// </summary>
    public class ObjInfo645
    {
        /// <summary>
        /// 数据项名称
        /// </summary>
        public String ItemName;
        /// <summary>
        /// 数据项标识
        /// </summary>
        public String ItemDI;
        /// <summary>
        /// 数据项格式
        /// </summary>
        public String ItemFormat;
        /// <summary>
        /// 数据单位
        /// </summary>
        public String ItemUnit;
        /// <summary>
        /// 数据项长度
        /// </summary>
        public int ItemLength;
        /// <summary>
        /// 该数据项的标签 1-读  2-设置，同时表示数据是否有符号位
        /// </summary>
        public int ReadOrSetFlag;
        /// <summary>
        /// 数据项中是否有最高位字节
        /// </summary>
        public bool HasSignDigit;
        /// <summary>
        /// 数据项中需要是否需要组合之用的
        /// </summary>
        public int WildCard;

    }
}
