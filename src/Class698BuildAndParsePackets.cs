/*
 * Reads an OAD from a hex string, slicing fixed-width fields, and keeps one PIID instance per
 * builder.
 */
using System;

namespace MeterReading
{
    public class Class698BuildAndParsePackets
    {
        public OAD GetOADByString(string oadStr)
        {
            OAD oad = new OAD();
            // Needs at least 8 characters, or Substring throws: "40010200" gives Oi from "4001",
            // AttrIdAndStatus 0x02, AttrIndex 0x00.
            oad.Oi = SdkCommon.HexStringToBuffer(oadStr.Substring(0, 4), 16);
            oad.AttrIdAndStatus = Convert.ToByte(oadStr.Substring(4, 2), 16);
            oad.AttrIndex = Convert.ToByte(oadStr.Substring(6, 2), 16);
            return oad;
        }

        public PIID Piid = new PIID();
    }
}
