using System.Runtime.ExceptionServices;
using System.Windows.Forms;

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
