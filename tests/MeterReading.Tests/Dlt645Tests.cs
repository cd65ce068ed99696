/*
 * Unit tests of DL/T 645 meter frames: building read requests, splitting a byte stream into
 * frames, and decoding meter replies through ClassProtocol645, ClassLike645Deal and Common. Hex
 * and MeterReply build the test bytes and are shared with CsgTests. Parse runs a reply through
 * Check645FrameOnMultiplePacket and then Parse645UplinePacket, and passes only when exactly one
 * frame is cut out and decoded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MeterReading.帧格式;
using Xunit;

namespace MeterReading.Tests
{
    public class Dlt645Tests
    {
        public static byte[] Hex(string h)
        {
            // Spaces are dropped, a trailing odd digit is ignored and a non-hex pair throws; "68
            // 01" gives 68 01.
            h = h.Replace(" ", "");
            return Enumerable.Range(0, h.Length / 2).Select(i => Convert.ToByte(h.Substring(2 * i, 2), 16)).ToArray();
        }

        /// <summary>
        /// 电表应答帧：FE×4 68 地址 68 C L (DI, 各值低字节在前)+33 CS 16
        /// </summary>
        public static byte[] MeterReply(string addr, byte c, string di, params string[] values)
        {
            // DI and values go low byte first and every data byte gets 0x33 added; CS sums from 68
            // through the data and leaves out the FE bytes. For "00010000" and "01234567" the data
            // is 33 33 34 33 9A 78 56 34 and L is 8.
            List<byte> d = new List<byte>(Hex(di).Reverse());
            foreach (string v in values)
            {
                d.AddRange(Hex(v).Reverse());
            }
            List<byte> f = new List<byte> { 0x68 };
            f.AddRange(Hex(addr).Reverse());
            f.Add(0x68);
            f.Add(c);
            f.Add((byte)d.Count);
            f.AddRange(d.Select(x => (byte)(x + 0x33)));
            f.Add((byte)f.Sum(x => x));
            f.Add(0x16);
            return new byte[] { 0xFE, 0xFE, 0xFE, 0xFE }.Concat(f).ToArray();
        }

        private static bool Parse(byte[] reply, out ClassProtocol645 c) => Parse(reply, out c, out _);

        private static bool Parse(byte[] reply, out ClassProtocol645 c, out string text)
        {
            c = new ClassProtocol645();
            int pos = 0, type = 0;
            string err = "";
            text = null;
            List<byte[]> frames = new List<byte[]>();
            c.Check645FrameOnMultiplePacket(ref reply, ref frames, ref pos, ref err);
            // A second frame, or none, fails the parse even when decoding alone would succeed.
            return frames.Count == 1 && c.Parse645UplinePacket(frames[0], out text, ref type, "1", false);
        }

        [Fact]
        public void ReadRequestIsAValid645Frame()
        {
            byte[] frame = new ClassProtocol645().Build_Stu_00010000_Downline("000000000001");
            // CS B3 is the low byte of 68+01+68+11+04+33+33+34+33 = 0x1B3; no FE bytes come before
            // the request.
            Assert.Equal(Hex("68 01 00 00 00 00 00 68 11 04 33 33 34 33 B3 16"), frame);
        }

        [Theory]
        [InlineData((byte)0x91, "00010000", new[] { "01234567" }, "012345.67 kWh")]
        [InlineData((byte)0x91, "0201FF00", new[] { "2201", "2210", "2199" }, "A相:220.1V;B相:221.0V;C相:219.9V;")]
        [InlineData((byte)0x91, "04000101", new[] { "24051503" }, "24051503")]
        [InlineData((byte)0x81, "9010", new[] { "01234567" }, "012345.67 kWh")]
        public void MeterRepliesDecodeWithUnits(byte c, string di, string[] values, string expected)
        {
            // 01234567 read low byte first with two decimals gives 012345.67 kWh; control 0x81
            // with the two-byte DI 9010 is the 1997 form.
            Assert.True(Parse(MeterReply("000000000001", c, di, values), out ClassProtocol645 p, out string text));
            Assert.Contains(expected, p.stu_645_Upline.StrValue);
            Assert.Contains(expected, text);
            Assert.Equal("000000000001", p.stu_645_Upline.MeterAddr);
        }

        [Fact]
        public void ReplyWithWrongChecksumIsRefused()
        {
            byte[] reply = MeterReply("000000000001", 0x91, "00010000", "01234567");
            // The second-to-last byte is CS, just before 16.
            reply[reply.Length - 2]++;
            Assert.False(Parse(reply, out _));
        }

        [Fact]
        public void SplitReportsTheEndOfTheLastFrameAndALongFrameIsChecked()
        {
            byte[] one = MeterReply("000000000001", 0x91, "00010000", "01234567");
            byte[] stream = one.Concat(Hex("68 01 00")).ToArray();
            List<byte[]> frames = new List<byte[]>();
            int pos = 0;
            string err = "";
            new ClassProtocol645().Check645FrameOnMultiplePacket(ref stream, ref frames, ref pos, ref err);
            Assert.Single(frames);
            // pos is the end of the last whole frame, counted from the start of the stream
            // including the FE bytes; the trailing 68 01 00 is left unread.
            Assert.Equal(one.Length, pos);

            // 数据域 250 字节：校验和的字节计数不得回绕
            Task<bool> parse = Task.Run(() => Parse(MeterReply("000000000001", 0x91, "00010000", new string('0', 484) + "01234567"), out _));
            // 484 zeros plus 8 digits make 246 value bytes, or 250 data bytes with the DI. Running
            // on a task with a 10 s wait turns a hang into a failure.
            Assert.True(parse.Wait(10000) && parse.Result);
        }

        [Fact]
        public void UnconfiguredItemAfterWakeUpBytesAndAnErrorReplyDoNotLinger()
        {
            ClassProtocol645 c = new ClassProtocol645();
            int type = 0;
            // DI B612 goes out as 45 E9 and value 0220 as 53 35, so the four frame bytes reversed
            // read 3553E945.
            Assert.True(c.Parse645UplinePacket(MeterReply("000000000001", 0x81, "B612", "0220"), out string text, ref type));
            Assert.Equal("3553E945", text);                                  // 未配置的1997数据项：帧内数据（含+33）倒序

            // An abnormal reply (0xDE) sets the flag, and the next normal reply must clear it.
            Assert.True(c.Parse645UplinePacket(MeterReply("000000000001", 0xDE, "02"), out text, ref type));
            Assert.True(c.StrucRecv.IsAbnormalAcknowlegeFrame);
            Assert.True(c.Parse645UplinePacket(MeterReply("000000000001", 0x91, "00010000", "01234567"), out text, ref type));
            Assert.False(c.StrucRecv.IsAbnormalAcknowlegeFrame);
        }

        [Fact]
        public void SouthernDataRegionDecodesSingleItemAndBlock()
        {
            ClassLike645Deal deal = new ClassLike645Deal();
            string di = deal.dicRelation["06120101"];
            Assert.Equal("02010100", di);
            // The southern data region has no 0x33 offset: 01 22 read low byte first is 2201,
            // shown as 220.1.
            Assert.True(deal.Get645PureDataContentInSingleDataRegion(Hex("0122"), di, out ClassLike645Deal.Stu_DataItemContent_Upline one));
            Assert.Equal("220.1", one.StrValue.Trim());

            // The block starts with DI 0201FF00 low byte first, followed by the three values 2201,
            // 2210 and 2199.
            Assert.True(deal.Get645PureDataContentInDataRegion(Hex("00FF0102 0122 1022 9921"), out ClassLike645Deal.Stu_DataItemContent_Upline block, true));
            Assert.Contains("220.1", block.StrValue);
            Assert.Contains("219.9", block.StrValue);
        }
    
        [Theory]
        [InlineData(1, "9010", (byte)0x81, "01234567", "012345.67")]
        [InlineData(2, "00010000", (byte)0x91, "01234567", "012345.67")]
        [InlineData(2, "02020200", (byte)0x91, "001234", "001.234")]
        public void CommonBuildsTheReadAndDecodesTheMetersReply(int protocol, string di, byte control, string reply, string expected)
        {
            byte[] request = Common.GetReadMeterContent("000000000007", protocol, di);
            // The first eight bytes (68, the address and 68) must match the 1997 read of the same
            // meter. From offset 10, after C and L, the DI follows with 0x33 added: two bytes for
            // 9010 and four for 2007 items.
            Assert.Equal(ProtocolSDK.P645_9010_Down.Create("000000000007").GetData().Take(8), request.Take(8));
            Assert.Equal(Hex(di).Reverse().Select(x => (byte)(x + 0x33)), request.Skip(10).Take(di.Length / 2));

            string value = null, mac = null;
            bool ok = false;
            Common.ParseReadDataByProtocolType(ref value, ref mac, ref ok, protocol, MeterReply("000000000007", control, di, reply), di, "000000000007", false);
            Assert.True(ok);
            Assert.Equal("000000000007", mac);
            Assert.Contains(expected, value);

            // ok is reset because it is passed by ref; a reply for DI 02010100 must not count as
            // success for a different requested DI.
            ok = false;
            Common.ParseReadDataByProtocolType(ref value, ref mac, ref ok, protocol, MeterReply("000000000007", 0x91, "02010100", "2201"), di, "000000000007", false);
            Assert.False(ok);
        }
    }
}
