/*
 * Checks that a 698 OAD built from an eight-digit hex string serializes to its four bytes. It also
 * checks that parsing from a longer buffer takes exactly those four bytes and leaves the rest in
 * the ref array. Finally it checks that a PIID's one-byte encoding round-trips and keeps its top
 * bits after the service number wraps.
 */
using Xunit;

namespace MeterReading.Tests
{
    public class Dlt698Tests
    {
        [Fact]
        public void OadFromStringRoundTripsAndPiidAgrees()
        {
            OAD oad = new Class698BuildAndParsePackets().GetOADByString("40010200");
            byte[] data = oad.GetData();
            Assert.Equal(new byte[] { 0x40, 0x01, 0x02, 0x00 }, data);

            OAD back = new OAD();
            byte[] rest = new byte[] { 0x40, 0x01, 0x02, 0x00, 0x55 };
            Assert.True(back.ParseData(ref rest));
            Assert.Equal("40010200", back.DataItem);
            Assert.Equal(data, back.GetData());
            Assert.Equal(new byte[] { 0x55 }, rest);

            PIID piid = new PIID { ServerOrder = ServerOrder.Adv, ServerNo = 5 };
            PIID parsed = new PIID();
            parsed.ParseData(piid.GetData());
            // ServerOrder.Adv appears as bit 7 (0x80) and ServerNo 5 sits in the low bits, so the
            // byte is 0x85.
            Assert.Equal(0x85, piid.GetData());
            Assert.Equal(piid.GetData(), parsed.GetData());

            // Sixty-four increments carry the number past 63, so any carry into the high bits
            // would change the masked value.
            for (int i = 0; i < 64; i++)
            {
                piid.ServerNoINC();
            }
            Assert.Equal(0x80, piid.GetData() & 0xC0);                       // 服务序号1~63循环，不进入D6、D7
        }
    }
}
