/*
 * Plain data holders for meter reading. Two identical item classes each pair a data item name with
 * a 32-bit identifier. ReadDataItem describes one collection task for a station: its priority,
 * flags, timeout, interval, meter type, start time, count and the identifiers to read. Nothing
 * here keeps DataItemCount equal to the length of DID.
 */
using System;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace MeterReading
{
    #region struct
    public class ThreePhaseMeterReadItem
    {
        public string DataItem;         //数据项名称
        public uint DI;                 //数据标识编码[UInt32]
    }
    public class SinglePhaseMeterReadItem
    {
        public string DataItem;         //数据项名称
        public uint DI;                 //数据标识编码[UInt32]
    }
    public class ReadDataItem
    {
        public string StaMac;
        public ushort TaskId;                           //任务ID
        public byte TaskLevel;                          //等级
        public byte TaskTransferFlag;                   //透传标志
        public byte TaskResponseFlag;                   //响应标志
        public ushort TaskTimeout;                      //超时时间
        public byte SetCollectInterval;                 //标准采集间隔
        public byte MeterType;                          //电表类型[单/三相表]
        public string StartTime;                        //采集开始时间
        public byte CollectionCount;                    //采集次数

        /*数据项配置
         */
        public byte DataItemCount;      //数据项数量
        public uint[] DID;              //数据标识编码[UInt32]
    }
    #endregion
}
