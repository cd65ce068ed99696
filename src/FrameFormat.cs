/*
 * Bundles public frame fields: three single bytes, fixed arrays of 6, 256, 4 and 4 bytes, and
 * DATA_ID, which starts null.
 */
using System.Numerics;
using System.Windows.Forms;

namespace MeterReading
{
    public class FrameFormat
    {
        public  byte ctr_Code;
        public byte DataLen;
        public byte CheckSum;
        public byte[] addr = new byte[6];
        public byte[] Data = new byte[256];
        public byte[] CIPHER = new byte[4];
        public byte[] operator_Code = new byte[4];
        public byte[] DATA_ID;
    }
}
