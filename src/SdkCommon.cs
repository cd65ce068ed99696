using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace MeterReading
{
    /// <summary>
    /// 报文解析与组帧的公共方法
    /// </summary>
    public static class SdkCommon
    {
        /// <summary>
        /// 规约类型（与376.2/南网的通信协议类型编码一致）
        /// </summary>
        public enum EnumProtocolType
        {
            DLT_645_1997 = 1,
            DLT_645_2007 = 2
        }

        /// <summary>
        /// 编程错误类型
        /// </summary>
        public enum EnumProgrammerError
        {
            Pass,
            InvalidLength
        }

        /// <summary>
        /// 从src截取前n个字节到field，src保留剩余部分，然后执行then；src为空或不足n字节时抛出异常
        /// </summary>
        public static void Basic_analysis(ref byte[] src, ref byte[] field, int n, XtraForm1.Analysis_basic_delegate then)
        {
            if (src == null || n < 0 || src.Length < n)
                throw new ArgumentException("数据长度不足: 需要" + n + "字节, 剩余" + (src == null ? 0 : src.Length) + "字节");
            field = src.Take(n).ToArray();
            src = src.Skip(n).ToArray();
            then?.Invoke();
        }

        /// <summary>
        /// d恰好为len字节时执行then，否则记录长度错误
        /// </summary>
        public static void Basic_check_enough_space(ref byte[] d, int len, string file, int line, XtraForm1.Analysis_basic_delegate then)
        {
            if (d != null && d.Length == len)
                then?.Invoke();
            else
                LogManage.WriteToErrorLogAsLog4Net(file, line, EnumProgrammerError.InvalidLength);
        }

        /// <summary>
        /// d非空时执行then，否则记录空指针错误
        /// </summary>
        public static void Basic_form_empty(ref byte[] d, string file, int line, XtraForm1.Analysis_basic_delegate then)
        {
            if (d != null && d.Length > 0)
                then?.Invoke();
            else
                LogManage.WriteToErrorLogAsLog4Net(file, line, EnumProgrammerError.Pass);
        }

        /// <summary>
        /// 调用者的源文件名（无pdb时为空）
        /// </summary>
        public static string GetFileName()
        {
            return new StackFrame(1, true).GetFileName() ?? string.Empty;
        }

        /// <summary>
        /// 调用者的行号（无pdb时为0）
        /// </summary>
        public static int GetLineNumber()
        {
            return new StackFrame(1, true).GetFileLineNumber();
        }

        /// <summary>
        /// 十六进制字符串转字节数组，"012C" → {0x01,0x2C}
        /// </summary>
        public static byte[] HexStringToBuffer(string hex, int radix)
        {
            if (hex.Length % 2 != 0)
                hex = "0" + hex;
            byte[] b = new byte[hex.Length / 2];
            for (int i = 0; i < b.Length; i++)
                b[i] = Convert.ToByte(hex.Substring(i * 2, 2), radix);
            return b;
        }

        /// <summary>
        /// 十六进制字符串转字节数组
        /// </summary>
        public static byte[] strToHexByte(string hex)
        {
            return HexStringToBuffer(hex, 16);
        }

        /// <summary>
        /// 字节数组转字符串：radix为16时每字节两位十六进制，为10时每字节的十进制值，以sep分隔
        /// </summary>
        public static string ByteArrayToString(byte[] b, int radix = 16, string sep = "")
        {
            return string.Join(sep, b.Select(x => radix == 16 ? x.ToString("X2") : x.ToString("D2")));
        }

        /// <summary>
        /// 字节数组转大写十六进制字符串，以sep分隔
        /// </summary>
        public static string ByteArrayToHexString(byte[] b, string sep)
        {
            return ByteArrayToString(b, 16, sep);
        }

        /// <summary>
        /// 字节数组转大写十六进制字符串
        /// </summary>
        public static string byteToHexStr(byte[] b)
        {
            return ByteArrayToString(b);
        }

        /// <summary>
        /// 字节数组转大写十六进制字符串
        /// </summary>
        public static string ToHexStrFromByte(byte[] b)
        {
            return ByteArrayToString(b);
        }

        /// <summary>
        /// 十六进制字符串转ASCII字符
        /// </summary>
        public static string HexStringToASCII(string hex)
        {
            return Encoding.ASCII.GetString(HexStringToBuffer(hex, 16));
        }

        /// <summary>
        /// ASCII字符串转其编码的十六进制字符串
        /// </summary>
        public static string AsciiToHEX(string s)
        {
            return ByteArrayToString(Encoding.ASCII.GetBytes(s));
        }

        /// <summary>
        /// ASCII字符串转字节数组
        /// </summary>
        public static byte[] ConvertAsciiToByte(string s)
        {
            return Encoding.ASCII.GetBytes(s);
        }

        /// <summary>
        /// 字节数组转ASCII字符串
        /// </summary>
        public static string GetAsciiStringByBuffer(byte[] b)
        {
            return Encoding.ASCII.GetString(b);
        }

        /// <summary>
        /// 十六进制字符串填入已定长的dst（不足左补0）
        /// </summary>
        public static void ConvertStringToHexArray(string hex, ref byte[] dst)
        {
            byte[] b = HexStringToBuffer(hex.PadLeft(dst.Length * 2, '0'), 16);
            Array.Copy(b, dst, Math.Min(b.Length, dst.Length));
        }

        /// <summary>
        /// 从pos起取len字节转BCD字符串（以sep分隔），pos后移len
        /// </summary>
        public static string GetBcdStringFromBuffer(byte[] b, ref int pos, int len, string sep = "")
        {
            // 按645低字节在前：从最后一个字节读起，高位在前（376.2/南网调用处已先反转时需再反转）
            string s = string.Join(sep, b.Skip(pos).Take(len).Reverse().Select(x => x.ToString("X2")));
            pos += len;
            return s;
        }

        /// <summary>
        /// 同GetBcdStringFromBuffer，不移动pos
        /// </summary>
        public static string GetBcdStringFromBuffer_New(byte[] b, int pos, int len, string sep)
        {
            return GetBcdStringFromBuffer(b, ref pos, len, sep);
        }

        /// <summary>
        /// 按格式（如"XXXXXX.XX"）插入小数点，"00012345" → "000123.45"
        /// </summary>
        public static string GetFormatStr(string format, string digits)
        {
            for (int i = format.IndexOf('.'); i >= 0 && i <= digits.Length; i = format.IndexOf('.', i + 1))
                digits = digits.Insert(i, ".");
            return digits;
        }

        /// <summary>
        /// "YYMMDDhhmmss" → "20YY-MM-DD hh:mm:ss"
        /// </summary>
        public static string GetTimeStringOfThis(string s)
        {
            if (s == null || s.Length != 12)
                return s;
            return "20" + s.Substring(0, 2) + "-" + s.Substring(2, 2) + "-" + s.Substring(4, 2) + " "
                + s.Substring(6, 2) + ":" + s.Substring(8, 2) + ":" + s.Substring(10, 2);
        }

        /// <summary>
        /// 从start起count个字节的累加和（模256）
        /// </summary>
        public static byte SumCheck(byte[] b, int start, int count)
        {
            byte sum = 0;
            for (int i = start; i < start + count; i++)
                sum += b[i];
            return sum;
        }

        /// <summary>
        /// 计算校验和：645整帧（68 A0..A5 68 C L ...）时len为数据域长度L，取68至数据域末共10+L字节；否则取前len字节
        /// </summary>
        public static bool SumCheck(byte[] frame, int len, ref byte sum)
        {
            sum = 0;
            if (frame == null || len < 0)
                return false;
            int n = frame.Length > 9 && frame[0] == 0x68 && frame[7] == 0x68 && frame[9] == len ? 10 + len : len;
            if (n > frame.Length)
                return false;
            sum = SumCheck(frame, 0, n);
            return true;
        }

        /// <summary>
        /// 每字节转8位"0"/"1"字符串，D7在前
        /// </summary>
        public static List<string> GetBitStringFromByteArray(byte[] b)
        {
            return b.Select(GetBitStringFormByte).ToList();
        }

        /// <summary>
        /// 字节转8位"0"/"1"字符串，D7在前
        /// </summary>
        public static string GetBitStringFormByte(byte b)
        {
            return Convert.ToString(b, 2).PadLeft(8, '0');
        }

        /// <summary>
        /// 字节数组转int；isBigEndian为true时高字节在前（调用处已反转），为false时低字节在前
        /// </summary>
        public static int ParseBytesToInt(byte[] b, bool isBigEndian)
        {
            int v = 0;
            foreach (byte x in isBigEndian ? b : Enumerable.Reverse(b))
                v = (v << 8) | x;
            return v;
        }

        /// <summary>
        /// 字节数组转ushort；isBigEndian含义同ParseBytesToInt
        /// </summary>
        public static ushort ParseBytesToUshortNew(byte[] b, bool isBigEndian)
        {
            return (ushort)ParseBytesToInt(b, isBigEndian);
        }

        /// <summary>
        /// 6字节地址（低字节在前）转12位十六进制地址，非6字节返回false
        /// </summary>
        public static bool ParseMACAddress(byte[] six, out string addr)
        {
            addr = string.Empty;
            if (six == null || six.Length != 6)
                return false;
            addr = ByteArrayToString(Enumerable.Reverse(six).ToArray());
            return true;
        }
    }
}
