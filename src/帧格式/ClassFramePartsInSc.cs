/*
 * Builds and parses the parts of a 南网 frame: the control byte, the 12-byte address field and the
 * application data area. Each part overrides GetData, which returns its bytes in wire order, and
 * ParseData, which fills its public fields from a byte list and returns false when the list is
 * null or too short. Multi-byte values are kept high byte first in the fields and reversed on the
 * wire.
 */
using System.Collections.Generic;
using System.Linq;

namespace MeterReading.帧格式
{
    /// <summary>
    /// 南网报文各部分的基类: 组帧 GetData, 解析 ParseData
    /// </summary>
    public class ClassBaseObj
    {
        public virtual List<byte> GetData()
        {
            return new List<byte>();
        }

        public virtual bool ParseData(List<byte> byteData)
        {
            return false;
        }
    }

    /// <summary>
    /// 南网控制码C: D7 传输方向DIR, D6 启动标志PRM, D5 地址域标识ADD
    /// </summary>
    public class ClassCtrlCodeInSc : ClassBaseObj
    {
        public EnumDIR EnumDIR;
        public EnumPRM EnumPRM;
        public EnumADD EnumADD;

        public override List<byte> GetData()
        {
            // Only D7 to D5 are set and D4 to D0 are always 0; for example, DIR 1, PRM 1, ADD 0
            // gives 0xC0.
            return new List<byte> { (byte)(((int)EnumDIR << 7) | ((int)EnumPRM << 6) | ((int)EnumADD << 5)) };
        }

        public override bool ParseData(List<byte> byteData)
        {
            if (byteData == null || byteData.Count < 1)
                return false;
            // Only the first byte is read and its low five bits are dropped; 0xA0 gives DIR 1, PRM
            // 0, ADD 1.
            EnumDIR = (EnumDIR)((byteData[0] >> 7) & 1);
            EnumPRM = (EnumPRM)((byteData[0] >> 6) & 1);
            EnumADD = (EnumADD)((byteData[0] >> 5) & 1);
            return true;
        }
    }

    /// <summary>
    /// 南网地址域: 目的地址(6) + 源地址(6); 数组高字节在前, 报文中低字节在前
    /// </summary>
    public class ClassAddrField : ClassBaseObj
    {
        public byte[] ByteArrayAdst;
        public byte[] ByteArrayAsrc;

        /// <summary>
        /// Always yields 12 bytes. Null counts as empty, and an array longer than 6 keeps only its
        /// last (lowest) 6 bytes; {0x12, 0x34} goes out as 34 12 00 00 00 00.
        /// </summary>
        public override List<byte> GetData()
        {
            // 不足6字节的地址高位补0
            return (ByteArrayAdst ?? new byte[0]).Reverse().Concat(new byte[6]).Take(6)
                .Concat((ByteArrayAsrc ?? new byte[0]).Reverse().Concat(new byte[6]).Take(6)).ToList();
        }

        public override bool ParseData(List<byte> byteData)
        {
            if (byteData == null || byteData.Count < 12)
                return false;
            ByteArrayAdst = byteData.Take(6).Reverse().ToArray();
            ByteArrayAsrc = byteData.Skip(6).Take(6).Reverse().ToArray();
            return true;
        }
    }

    /// <summary>
    /// 南网应用数据域: AFN, SEQ, DI(4字节, 低字节在前), DI内容
    /// </summary>
    public class ClassAppDataArea : ClassBaseObj
    {
        public byte AfnCode;
        public byte Seq;
        /// <summary>
        /// 数据标识, 大写十六进制, 如 "E8010001"
        /// </summary>
        public string DiStr;
        public byte[] ByteArrayDiContent;

        public override List<byte> GetData()
        {
            var list = new List<byte> { AfnCode, Seq };
            list.AddRange(SdkCommon.HexStringToBuffer(DiStr, 16).Reverse());
            // Null content adds nothing, so the area is then just AFN, SEQ and DI.
            if (ByteArrayDiContent != null)
                list.AddRange(ByteArrayDiContent);
            return list;
        }

        /// <summary>
        /// 输入为AFN至帧尾的全部字节(含校验和CS与结束符16), DI内容不含最后2字节
        /// </summary>
        public override bool ParseData(List<byte> byteData)
        {
            // Eight is the least: AFN, SEQ, four DI bytes, CS and 16, which leaves the content
            // empty; with 10 bytes the content is the two bytes at 6 and 7.
            if (byteData == null || byteData.Count < 8)
                return false;
            AfnCode = byteData[0];
            Seq = byteData[1];
            // The DI is reversed so DiStr reads high byte first: 01 00 01 E8 on the wire gives
            // E8010001.
            DiStr = SdkCommon.ByteArrayToString(byteData.Skip(2).Take(4).Reverse().ToArray());
            ByteArrayDiContent = byteData.Skip(6).Take(byteData.Count - 8).ToArray();
            return true;
        }
    }
}
