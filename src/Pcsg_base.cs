/*
 * Static helpers for building and reading frames of a southern-grid protocol through
 * ClassProtocolInSouthSC and ClassBaseFrameInSouthSC. Two of them read raw reply bytes directly to
 * pull out the AFN and data identifier, or the Seq byte, without a full parse. Both drop a 3-byte
 * leading prefix, read the control code, and skip the 12-byte address field when the control code
 * says it is present. The rest set the address field, fill a send frame's application data area,
 * or hand a whole reply to the full parser. The instance field Seq is left for derived classes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MeterReading.帧格式;

namespace MeterReading
{
    /// <summary>
    /// 南网F2拼接报文合成进程 Base
    /// </summary>
    public abstract class Pcsg_base : Protocol_base
    {
        /// <summary>
        /// 帧序号Seq
        /// </summary>
        public byte Seq;

        /// <summary>
        /// 由通用数据区解析 获取回复帧的功能码标识
        /// 通讯前2个字节是无线模块特征码
        /// </summary>
        /// <param name="byteData">指定的报文数据</param>
        /// <param name="afn">AFN功能码标识</param>
        /// <param name="di">数据标识</param>
        /// <returns>处理是否成功</returns>
        public static bool Common_GetAfn_DiByData(byte[] byteData, out byte afn, out string di)
        {
            // Stays false when the frame is too short. Any exception, such as an index beyond the
            // array, is logged and the value held at that point is returned.
            var r = false;
            afn = 0;
            di = string.Empty;

            try
            {
                var classBaseFrameInSouthSc = new ClassBaseFrameInSouthSC();

                //去85 68
                //帧解析：控制码：A7-A0   A7：传输方向位，DIR、A6： 启动帧标志位，PRM、A5：帧计数有效位，FCV（源为采集器时有效，源为终端时无效）、A4：根据源站类型选择FCB或ACD，终端：预留 、A3-A0：功能码
                byteData = byteData.Skip(3).ToArray();
                // At least two bytes must remain after the prefix: the control code and one more.
                if (byteData != null && byteData.Length > 1)//85 68 33
                {
                    var list = new List<byte> { byteData[0] };

                    //控制码C
                    r = classBaseFrameInSouthSc.ClassCtrlCode.ParseData(list);

                    //去地址
                    //地址域：由6个字节的终端地址行政区划码（A1 ）、表地址（A2 ）和主站地址和组地址标志MSA（A3 ）组成 
                    byteData = byteData.Skip(1).ToArray();
                    // The control code's address flag decides where the AFN sits. With an address
                    // the AFN is at offset 13 after the prefix, which is offset 16 in the raw
                    // data. Without one it is at offset 1.
                    if (classBaseFrameInSouthSc.ClassCtrlCode.EnumADD == 帧格式.EnumADD.Yes)
                    {
                        //A1 
                        //A1：终端地址行政区划码，站地址由6个字节组成，采用BCD格式，精确到地区。
                        //A2：终端地址的地址码，地址域的第六个字节，“0”~“99”加10就可得到终端地址，0~253为常规地址，254为通信模块地址，255为广播地址。
                        //A3：表地址，由6个字节组成，采用BCD格式，为被集中器直接抄收电表的采集器、相应电表和485设备的通讯地址。
                        //MSA：A0 D7 为0时，8位MSA表示主站地址0…15，其他值保留；
                        byteData = byteData.Skip(12).ToArray();
                    }

                    //用户数据区（AFN）和数据标识
                    afn = byteData[0];

                    //数据标识DI   *前4字节是一个标识DI  CA用户采集表计号  +  040D检测点的状态 + E200 +8B01 
                    var dataDI = byteData.Skip(2).Take(4).ToArray();
                    // buffer refers to the same new array that ToArray made from the DI bytes, so
                    // reversing it leaves byteData unchanged.
                    var buffer = dataDI;
                
                    // The DI is stored low byte first, so it is reversed before it becomes text.
                    // For example, frame bytes 01 02 03 04 give the string for 04 03 02 01.
                    Array.Reverse(buffer);
                    // The bytes are turned into a base-16 string with no separator.
                    di = SdkCommon.ByteArrayToString(buffer, 16, "");
                    r = true;
                }
            }
            catch (Exception exception)
            {
                LogManage.WriteToErrorLogAsLog4Net(exception);
            }

            return r;
        }

        /// <summary>
        /// 由通用数据区解析 获取回复帧的功能码标识
        /// 通讯前2个字节是无线模块特征码
        /// </summary>
        /// <param name="byteData">指定的报文数据</param>
        /// <param name="seq">返回Seq</param>
        /// <returns>处理是否成功</returns>
        public static bool Common_GetSeqByData(byte[] byteData, out byte seq)
        {
            // Uses the same layout as Common_GetAfn_DiByData. Short frames return false, and
            // exceptions are logged.
            var r = false;
            seq = 0;

            try
            {
                var classBaseFrameInSouthSc = new ClassBaseFrameInSouthSC();
                byteData = byteData.Skip(3).ToArray();
                if (byteData != null && byteData.Length > 1)
                {
                    var list = new List<byte> { byteData[0] };

                    //控制码C
                    r = classBaseFrameInSouthSc.ClassCtrlCode.ParseData(list);

                    //去地址
                    //地址域：由6个字节的终端地址行政区划码（A1 ）、表地址（A2 ）和主站地址和组地址标志MSA（A3 ）组成 
                    byteData = byteData.Skip(1).ToArray();
                    if (classBaseFrameInSouthSc.ClassCtrlCode.EnumADD == 帧格式.EnumADD.Yes)
                    {
                        //A1 
                        //A1：终端地址行政区划码，站地址由6个字节组成，采用BCD格式，精确到地区。
                        //A2：终端地址的地址码，地址域的第六个字节，“0”~“99”加10就可得到终端地址，0~253为常规地址，254为通信模块地址，255为广播地址。
                        //A3：表地址，由6个字节组成，采用BCD格式，为被集中器直接抄收电表的采集器、相应电表和485设备的通讯地址。
                        //MSA：A0 D7 为0时，8位MSA表示主站地址0…15，其他值保留；
                        byteData = byteData.Skip(12).ToArray();
                    }

                    // Seq is the byte right after the AFN. This is why the DI parser skips two
                    // bytes to reach the DI.
                    seq = byteData[1];
                    r = true;
                }
            }
            catch (Exception exception)
            {
                LogManage.WriteToErrorLogAsLog4Net(exception);
            }

            return r;
        }

        /// <summary>
        /// 设置具备地址域
        /// </summary>
        /// <param name="addrDST">DST地址</param>
        /// <param name="addrSRC">SRC地址</param>
        /// <param name="classBaseFrameInSouthSC">类引用</param>
        public static void Common_SetHasAddrField(string addrDST, string addrSRC, ClassBaseFrameInSouthSC classBaseFrameInSouthSC)
        {
            // The address flag is set unless both addresses are empty strings. The address field
            // object is created in either case.
            classBaseFrameInSouthSC.ClassCtrlCode.EnumADD = 帧格式.EnumADD.Yes;
            if (addrDST == string.Empty && addrSRC == string.Empty)
            {
                classBaseFrameInSouthSC.ClassCtrlCode.EnumADD = 帧格式.EnumADD.No;
            }

            classBaseFrameInSouthSC.ClassAddrField = new ClassAddrField
            {
                ByteArrayAdst = SdkCommon.HexStringToBuffer(addrDST, 16),
                ByteArrayAsrc = SdkCommon.HexStringToBuffer(addrSRC, 16)
            };
        }

        /// <summary>
        /// 构建报文  没有DI标识
        /// </summary>
        /// <param name="afn">AFN功能码标识</param>
        /// <param name="di">数据标识</param>
        /// <param name="seq">CFG请求帧过程中一个自然数，在规约中包含次自然数（seq）的报文经集中器转发后将任然保留seq</param>
        /// <returns>返回结果</returns>
        public static byte[] Common_BuildNoDIContent(byte afn, string di, byte seq)
        {
            // Returns only the serialized bytes of a frame set up by Common_InitialClassProtocol.
            return Common_InitialClassProtocol(afn, di, seq).GetData().ToArray();
        }

        /// <summary>
        /// 按指定信息构建协议类
        /// </summary>
        /// <param name="afn">AFN功能码标识</param>
        /// <param name="di">数据标识</param>
        /// <param name="seq">CFG请求帧过程中一个自然数，在规约中包含次自然数（seq）的报文经集中器转发后将任然保留seq</param>
        /// <returns>返回结果</returns>
        public static ClassProtocolInSouthSC Common_InitialClassProtocol(byte afn, string di, byte seq)
        {
            var classProtocolInSouthSc = new ClassProtocolInSouthSC();

            //初始化  构建报文时
            classProtocolInSouthSc.InitialWhenBuildFrame();

            // InitialWhenBuildFrame runs first. Then the AFN, DI and seq are written into the send
            // frame's application data area.
            var d = classProtocolInSouthSc.ClassSendFrameInSC;
            d.ClassAppDataArea.AfnCode = afn;
            d.ClassAppDataArea.DiStr = di;
            d.ClassAppDataArea.Seq = seq;
            return classProtocolInSouthSc;
        }

        /// <summary>
        /// 解析回复的完整帧信息
        /// </summary>
        /// <param name="data">数据</param>
        /// <param name="classDtByAfnDi">根据AFN和DI的解析后信息</param>
        /// <param name="boardInfoTrunBcd">主板信息域 十六进制的解释方式 默认1</param>
        /// <returns>处理是否成功</returns>
        public static bool Common_ParseClassProtocol(byte[] data, out ClassDTByAFNDI classDtByAfnDi, string boardInfoTrunBcd = "1")
        {
            var r = false;

            classDtByAfnDi = null;

            // BoardInfoTrunBCD goes to the parser to choose how the board information field is
            // read. It defaults to "1".
            var classProtocolInSouthSc = new ClassProtocolInSouthSC
            {
                BoardInfoTrunBCD = boardInfoTrunBcd
            };

            // ParseData takes a List, so the array is copied into one.
            var list = new List<byte>();
            list.AddRange(data);
            if (classProtocolInSouthSc.ParseData(list))
            {
                // The output is set only when parsing succeeds. On failure it stays null and the
                // method returns false.
                classDtByAfnDi = classProtocolInSouthSc.ClassReceiveFrameInSC.ClassDTByAFNDI;
                r = true;
            }

            return r;
        }
    }
}
