/*
 * Holds one basic frame: a length, control code, address field, application data area and DT
 * object, each created with the frame.
 */
using System.Windows.Forms;
using MeterReading.帧格式;

namespace MeterReading
{
    #region 基本帧格式

    public class ClassBaseFrameInSouthSC
    {
        public int Len;
        /// <summary>
        /// Head 0x68 and end 0x16 are static constants shared by every frame.
        /// </summary>
        public static byte PacketHead
        {
            get
            {
                return 0x68;
            }
        }
        public static byte PacketEnd
        {
            get
            {
                return 0x16;
            }
        }
        public ClassCtrlCodeInSc ClassCtrlCode = new ClassCtrlCodeInSc();
        public ClassAddrField ClassAddrField = new ClassAddrField();
        public ClassAppDataArea ClassAppDataArea = new ClassAppDataArea();
        public ClassDTByAFNDI ClassDTByAFNDI = new ClassDTByAFNDI();
    }
   
    #endregion
}
