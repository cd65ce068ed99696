using System.Runtime.ExceptionServices;
using System.Windows.Forms;

namespace MeterReading.帧格式
{
    public partial class ProtocolAnalysis
    {
        /// <summary>
        /// Back-reference to the owning ProtocolDll, set only through SetParent; it stays null
        /// until that call is made.
        /// </summary>
        public ProtocolDll Parent;
        /// <summary>
        /// Overwrites any earlier owner; passing null clears the link.
        /// </summary>
        public void SetParent(ProtocolDll parent)
        {
            this.Parent = parent;
        }
    }
}
