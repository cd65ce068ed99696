using MeterReading.帧格式.基表协议;
using MeterReading.帧格式.智能表DLT645Ac;
using MeterReading.帧格式.智能表CJ_T188;
using System.Runtime.ExceptionServices;
using MeterReading.帧格式.气表CJ_T188;
using MeterReading.帧格式.气表智能表OEM;
using MeterReading.帧格式.QGDW;
using System.Windows.Forms;
using MeterReading.帧格式.气表DLT645;
using MeterReading.帧格式.智能表DLT698;
using MeterReading.帧格式.智能表DLT698_SY;
using MeterReading.帧格式.智能表DLT698_TY;
using MeterReading.帧格式.智能表DLT698._45;

namespace MeterReading.帧格式
{
    public partial class ProtocolAnalysis
    {
        /// <summary>
        /// Back-reference to the owning ProtocolDll, set only through SetParentForm; it stays null
        /// until that call is made.
        /// </summary>
        public ProtocolDll ClassFather;
        /// <summary>
        /// Overwrites any earlier owner; passing null clears the link.
        /// </summary>
        public void SetParentForm(ProtocolDll classHere)
        {
            this.ClassFather = classHere;
        }
    }
}
