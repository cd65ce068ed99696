/*
 * Converts a four-byte object descriptor to and from its fields: two bytes of Oi, one byte split
 * into a low 5-bit part and a high 3-bit part, and an index byte.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MeterReading
{
    public class OAD : ObjectSixNineEight
    {
        public byte[] Oi = new byte[2];
        /// <summary>
        /// 属性标识
        /// </summary>
        public byte AttrIdAndStatus;
        /// <summary>
        /// 元素索引
        /// </summary>
        public byte AttrIndex;


        public byte AttrType;

        public string DataItem = string.Empty;


        public override byte[] GetData()
        {
            byte[] _temp = new byte[4];
            Oi.CopyTo(_temp, 0);
            // Packs AttrType into the high three bits and AttrIdAndStatus into the low five; e.g.
            // 2 and 1 give 2 + 32 = 34. The sum matches ParseData's split only while
            // AttrIdAndStatus stays below 32.
            _temp[2] = (byte)(AttrIdAndStatus + (AttrType << 5));
            _temp[3] = AttrIndex;

            return _temp;
        }

        /// <summary>
        /// 解析基础包
        /// </summary>
        /// <param name="data">数据链表</param>
        /// <returns>true:解析成功，false:解析失败</returns>
        public  bool ParseData(ref byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return false;
            }

            byte[] _tempData = null;
            byte[] localData = data?.ToArray();
            // Works on a copy of data; after Basic_analysis, data is replaced by whatever the copy
            // then holds.
            SdkCommon.Basic_analysis(ref localData, ref _tempData, 4, () =>
            {
                DataItem = SdkCommon.ByteArrayToHexString(_tempData, string.Empty);
                Oi[0] = _tempData[0];
                Oi[1] = _tempData[1];
                AttrIdAndStatus = (byte)(_tempData[2] & 0x1F);
                AttrType = (byte)(_tempData[2] >> 5);
                AttrIndex = _tempData[3];
            });
            data = localData?.ToArray();
            // Returns true for any non-empty input, whether or not the callback ran.
            return true;
        }
    }
}
