/*
 * Builds the frames a host sends to a concentrator or its communication module, and decodes some
 * meter replies, as classes nested in ProtocolSDK whose static Create returns an object with the
 * frame bytes in Data. Pcsg_base frames come from Common_BuildNoDIContent, or from
 * Common_InitialClassProtocol plus a ClassDTByAFNDI body that GetData serializes. P3762_base
 * frames come from ProtocolDll.Protocol_FormatFrame376_2, and Protocol_base frames wrap DL/T 645
 * requests and replies handled by ClassProtocol645. The static counter Pfc is the shared state
 * most builders read and advance. Classes with a + operator need two calls: Create stores
 * addresses and flags, then adding a payload array builds Data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MeterReading.帧格式;

namespace MeterReading
{
   /// <summary>
   /// Serves only as a container: it has no instance members, so every frame type is reached as
   /// ProtocolSDK.Name and shares nothing but the static Pfc.
   /// </summary>
   public class ProtocolSDK
    {
        /// <summary>
        /// Sequence counter shared by the Pcsg and the P3762 builders, so their numbers interleave:
        /// if a P3762 frame takes 7, the next Pcsg frame takes 8. Each use reads the value and then
        /// increments it. As a byte it wraps from 255 to 0 in the default unchecked context, so
        /// numbers repeat after 256 builds. Builders handed a seq, or given a fixed value, leave it
        /// unchanged.
        /// </summary>
        public static byte Pfc = 1;

        #region 下行报文，Gecs获取主节点地址

        /// <summary>
        /// Builds a query for the main node address that has no data body; the sequence number is
        /// the only input that varies between calls.
        /// </summary>
        public class PcsgGetMainAddressDown : Pcsg_base
        {
            public static PcsgGetMainAddressDown Create()
            {
                // The initializer assigns Seq before the content is built, so the number embedded
                // in Data is the one stored on the object; reading Pfc again here would give the
                // next number instead.
                PcsgGetMainAddressDown pcsg = new PcsgGetMainAddressDown
                {
                    Seq = Pfc++
                };
                // In every Common_BuildNoDIContent and Common_InitialClassProtocol call in this
                // file, the numeric first argument equals the third byte of the DI string read as
                // hex: 3 with E8000303 here, 16 with E8031011 (0x10). A new builder that follows
                // the pattern keeps the two in step.
                pcsg.Data = Common_BuildNoDIContent(3, "E8000303", pcsg.Seq);
                return pcsg;
            }
        }
        #endregion
        #region 上下行报文，9010读表，当前费率电能示值,组合有、无功示值 用于测试
        /// <summary>
        /// Request builder for the 9010 item. The 645 builders take only a meter address and carry
        /// no sequence number, so none of them touches Pfc.
        /// </summary>
        public class P645_9010_Down : Protocol_base
        {
            public static P645_9010_Down Create(string pMeterAddr)
            {
                P645_9010_Down pro = new P645_9010_Down();
                // A fresh ClassProtocol645 per call means no builder state carries over between
                // requests.
                ClassProtocol645 c = new ClassProtocol645();
                // ToArray gives Data an array of its own, whatever collection the build method
                // returns.
                pro.Data = c.Build_Stu_9010_Downline(pMeterAddr).ToArray();
                return pro;
            }
        }
        /// <summary>
        /// Parses a reply taken as one whole frame. Create returns null when parsing fails, so
        /// callers test for null before reading Stu_Upline_obj.
        /// </summary>
        public class P645_9010_Up : Protocol_base
        {
            public static P645_9010_Up Create(byte[] data)
            {
                // Data is set before parsing, so a returned object carries exactly the bytes it
                // was parsed from.
                P645_9010_Up pro = new P645_9010_Up() { Data = data };
                ClassProtocol645 c = new ClassProtocol645();
                // strTest and n only satisfy the parser's out and ref parameters; their values are
                // not read afterwards.
                string strTest = string.Empty;
                int n = 0;
                // The parser leaves its result in c.stu_645_Upline. The bool decides whether that
                // state is copied out or dropped along with c.
                if (c.Parse645UplinePacket(data, out strTest, ref n, "1", false))
                {
                    pro.Stu_Upline_obj = c.stu_645_Upline;
                    return pro;
                }
                else
                {
                    return null;
                }

            }
            /// <summary>
            /// Decoded reply, filled from the parser's state only on the success path.
            /// </summary>
            public ClassProtocol645.Stu_645_Upline Stu_Upline_obj;
        }
        #endregion
        #region  上下行报文，902F读表，上月（上1结算日）电能示值,组合有、无功示值 用于测试
        /// <summary>
        /// Same request shape as the 9010 builder, producing the 902F item through its own
        /// ClassProtocol645 method.
        /// </summary>
        public class P645_902F_Down : Protocol_base
        {
            public static P645_902F_Down Create(string pMeterAddr)
            {
                P645_902F_Down pro = new P645_902F_Down();
                ClassProtocol645 c = new ClassProtocol645();
                // Only the build method differs from the 9010 request; the address string passes
                // through unchanged.
                pro.Data = c.Build_Stu_902F_Downline(pMeterAddr).ToArray();
                return pro;
            }
        }
        /// <summary>
        /// Mirrors P645_9010_Up: a single parse of the whole buffer, with null on failure.
        /// </summary>
        public class P645_902F_Up : Protocol_base
        {
            public static P645_902F_Up Create(byte[] data)
            {
                P645_902F_Up pro = new P645_902F_Up() { Data = data };
                ClassProtocol645 c = new ClassProtocol645();
                string strTest = string.Empty;
                int n = 0;
                // The trailing "1" and false are passed identically by every 645 parse call in
                // this file, so all replies are decoded under one configuration.
                if (c.Parse645UplinePacket(data, out strTest, ref n, "1", false))
                {
                    pro.Stu_Upline_obj = c.stu_645_Upline;
                    return pro;
                }
                else
                {
                    return null;
                }

            }
            public ClassProtocol645.Stu_645_Upline Stu_Upline_obj;
        }
        #endregion
        #region 上下行报文，B611 用于按次查询日冻结电能---冻结正向有功电能
        /// <summary>
        /// Builds the B611 request. Like the other 645 requests, it depends only on pMeterAddr.
        /// </summary>
        public class P645_B611_Down : Protocol_base
        {
            public static P645_B611_Down Create(string pMeterAddr)
            {
                P645_B611_Down pro = new P645_B611_Down();
                ClassProtocol645 c = new ClassProtocol645();
                pro.Data = c.Build_Stu_B611_Downline(pMeterAddr).ToArray();
                return pro;
            }
        }
        /// <summary>
        /// Parser for B611 replies. No item check is made here, so any buffer that parses as a
        /// frame is accepted.
        /// </summary>
        public class P645_B611_Up : Protocol_base
        {
            public static P645_B611_Up Create(byte[] data)
            {
                P645_B611_Up pro = new P645_B611_Up() { Data = data };
                ClassProtocol645 c = new ClassProtocol645();
                string strTest = string.Empty;
                int n = 0;
                // Success means the bytes parsed; the item carried by the reply is not compared
                // with B611 at this level.
                if (c.Parse645UplinePacket(data, out strTest, ref n, "1", false))
                {
                    pro.Stu_Upline_obj = c.stu_645_Upline;
                    return pro;
                }
                else
                {
                    return null;
                }

            }
            public ClassProtocol645.Stu_645_Upline Stu_Upline_obj;
        }
        #endregion
        #region 上下行报文，901F  读冻结----->正向有功总及当前费率
        /// <summary>
        /// Builds the 901F request from the meter address alone.
        /// </summary>
        public class P645_901F_Down : Protocol_base
        {
            public static P645_901F_Down Create(string pMeterAddr)
            {
                P645_901F_Down pro = new P645_901F_Down();
                ClassProtocol645 c = new ClassProtocol645();
                pro.Data = c.Build_Stu_901F_Downline(pMeterAddr).ToArray();
                return pro;
            }
        }
        /// <summary>
        /// Whole-buffer parser for 901F replies. A buffer holding several frames is handed to the
        /// parser as is, unlike the split-first parsers further down.
        /// </summary>
        public class P645_901F_Up : Protocol_base
        {
            public static P645_901F_Up Create(byte[] data)
            {
                P645_901F_Up pro = new P645_901F_Up() { Data = data };
                ClassProtocol645 c = new ClassProtocol645();
                string strTest = string.Empty;
                int n = 0;
                if (c.Parse645UplinePacket(data, out strTest, ref n, "1", false))
                {
                    pro.Stu_Upline_obj = c.stu_645_Upline;
                    return pro;
                }
                else
                {
                    return null;
                }

            }
            public ClassProtocol645.Stu_645_Upline Stu_Upline_obj;
        }
        #endregion
        #region 上下行报文，B621

        /// <summary>
        /// Builds the B621 request from the meter address.
        /// </summary>
        public class P645_B621_Down : Protocol_base
        {
            public static P645_B621_Down Create(string pMeterAddr)
            {
                P645_B621_Down pro = new P645_B621_Down();
                ClassProtocol645 c = new ClassProtocol645();
                pro.Data = c.Build_Stu_B621_Downline(pMeterAddr).ToArray();
                return pro;
            }
        }
        /// <summary>
        /// Whole-buffer parser for B621 replies, with null on failure.
        /// </summary>
        public class P645_B621_Up : Protocol_base
        {
            public static P645_B621_Up Create(byte[] data)
            {
                P645_B621_Up pro = new P645_B621_Up() { Data = data };
                ClassProtocol645 c = new ClassProtocol645();
                string strTest = string.Empty;
                int n = 0;
                if (c.Parse645UplinePacket(data, out strTest, ref n, "1", false))
                {
                    pro.Stu_Upline_obj = c.stu_645_Upline;
                    return pro;
                }
                else
                {
                    return null;
                }

            }
            public ClassProtocol645.Stu_645_Upline Stu_Upline_obj;
        }
        #endregion
        #region 上下行报文，00010000
        /// <summary>
        /// DL/T 645-2007 读取电表数据
        /// </summary>
        public class P645_00010000_Down : Protocol_base
        {
            /// <summary>
            /// With strValue null or empty, the plain 00010000 read is built; any other value
            /// selects the _91 builder and is passed to it unchanged. So Create(addr) and
            /// Create(addr, "") give the same frame, while a single space counts as a value.
            /// </summary>
            public static P645_00010000_Down Create(string pMeterAddr, string strValue = "")
            {
                P645_00010000_Down pro = new P645_00010000_Down();
                ClassProtocol645 c = new ClassProtocol645();
                if (string.IsNullOrEmpty(strValue))
                {
                    pro.Data = c.Build_Stu_00010000_Downline(pMeterAddr).ToArray();
                }
                else//组合有功、无功或者正向有功总电能
                {
                    pro.Data = c.Build_Stu_00010000_Downline_91(pMeterAddr, strValue).ToArray();
                }
                return pro;
            }
        }
        public class P645_00010000_Up : Protocol_base
        {
            /// <summary>
            /// Splits data into frames with Check645FrameOnMultiplePacket and returns the first
            /// frame that parses, without checking its data identifier. It returns null when the
            /// split finds no frame or none of them parses.
            /// </summary>
            public static P645_00010000_Up Create(byte[] data)
            {
                P645_00010000_Up pro = new P645_00010000_Up() { Data = data };
                ClassProtocol645 c = new ClassProtocol645();
                string strTest = string.Empty;
                // sfindex and res only satisfy the splitter's ref parameters; n is a single
                // variable shared by every parse in the loop.
                int n = 0, sfindex = 0;
                // content is passed by ref, so the splitter may reassign it; data and pro.Data
                // keep their own reference to the original buffer.
                var content = data;
                string res = string.Empty;
                List<byte[]> listOut = new List<byte[]>();
                // The splitter appends each complete frame it finds to listOut in order. With an
                // empty list the loop body never runs.
                c.Check645FrameOnMultiplePacket(ref content, ref listOut, ref sfindex, ref res);
                for (int i = 0; i < listOut.Count; i++)
                {
                    // The same c parses each frame in turn, so stu_645_Upline holds the frame just
                    // parsed at the moment it is copied.
                    if (c.Parse645UplinePacket(listOut[i], out strTest, ref n, "1", false))
                    {
                        pro.Stu_Upline_obj = c.stu_645_Upline;
                        return pro;
                    }
                }

                // Reached when listOut is empty or every frame failed; the partly built pro is
                // discarded.
                return null;
            }
            public ClassProtocol645.Stu_645_Upline Stu_Upline_obj;
        }
        #endregion
        #region 上下行报文 645 0001FF00
        /// <summary>
        /// Builds the 0001FF00 request from the meter address.
        /// </summary>
        public class P645_0001FF00_Down : Protocol_base
        {
            public static P645_0001FF00_Down Create(string pMeterAddr)
            {
                P645_0001FF00_Down pro = new P645_0001FF00_Down();
                ClassProtocol645 c = new ClassProtocol645();
                pro.Data = c.Build_Stu_0001FF00_Downline(pMeterAddr).ToArray();
                return pro;
            }
        }
        public class P645_0001FF00_Up : Protocol_base
        {
            /// <summary>
            /// Accepts the first split frame that parses and whose StrucRecv.DataIdStr is exactly
            /// "0001FF00". Frames for other items in the same buffer are passed over instead of
            /// returned.
            /// </summary>
            public static P645_0001FF00_Up Create(byte[] data)
            {
                P645_0001FF00_Up pro = new P645_0001FF00_Up() { Data = data };
                ClassProtocol645 c = new ClassProtocol645();
                string strTest = string.Empty;
                int n = 0, sfindex = 0;
                var content = data;
                string res = string.Empty;
                List<byte[]> listOut = new List<byte[]>();
                c.Check645FrameOnMultiplePacket(ref content, ref listOut, ref sfindex, ref res);
                for (int i = 0; i < listOut.Count; i++)
                {
                    // && short-circuits, so DataIdStr is read only after this frame parsed, and a
                    // failed frame cannot match on an id left by an earlier one. The string
                    // comparison is ordinal and case-sensitive, so "0001ff00" would not match.
                    if (c.Parse645UplinePacket(listOut[i], out strTest, ref n, "1", false) && c.StrucRecv.DataIdStr == "0001FF00")
                    {
                        pro.Stu_Upline_obj = c.stu_645_Upline;
                        return pro;
                    }
                }

                // Null when no split frame both parsed and carried 0001FF00.
                return null;
            }
            public ClassProtocol645.Stu_645_Upline Stu_Upline_obj;
        }
        #endregion
        #region 上下行报文 645 0206FF00
        /// <summary>
        /// Builds the 0206FF00 request from the meter address.
        /// </summary>
        public class P645_0206FF00_Down : Protocol_base
        {
            public static P645_0206FF00_Down Create(string pMeterAddr)
            {
                P645_0206FF00_Down pro = new P645_0206FF00_Down();
                ClassProtocol645 c = new ClassProtocol645();
                pro.Data = c.Build_Stu_0206FF00_Downline(pMeterAddr).ToArray();
                return pro;
            }
        }
        public class P645_0206FF00_Up : Protocol_base
        {
            /// <summary>
            /// Same split, parse and id check as the 0001FF00 parser, matching "0206FF00".
            /// </summary>
            public static P645_0206FF00_Up Create(byte[] data)
            {
                P645_0206FF00_Up pro = new P645_0206FF00_Up() { Data = data };
                ClassProtocol645 c = new ClassProtocol645();
                string strTest = string.Empty;
                int n = 0, sfindex = 0;
                var content = data;
                string res = string.Empty;
                List<byte[]> listOut = new List<byte[]>();
                c.Check645FrameOnMultiplePacket(ref content, ref listOut, ref sfindex, ref res);
                for (int i = 0; i < listOut.Count; i++)
                {
                    // The literal has to equal the id the parser writes into DataIdStr, including
                    // upper-case hex letters, because == compares exactly.
                    if (c.Parse645UplinePacket(listOut[i], out strTest, ref n, "1", false) && c.StrucRecv.DataIdStr == "0206FF00")
                    {
                        pro.Stu_Upline_obj = c.stu_645_Upline;
                        return pro;
                    }
                }

                return null;
            }
            public ClassProtocol645.Stu_645_Upline Stu_Upline_obj;
        }
        #endregion
        #region 上下行报文 645 02020100
        /// <summary>
        /// Builds a 02020100-family request with a caller-chosen dataItem, which goes to the build
        /// method unchanged.
        /// </summary>
        public class P645_02020100_Down : Protocol_base
        {
            public static P645_02020100_Down Create(string pMeterAddr, string dataItem)
            {
                P645_02020100_Down pro = new P645_02020100_Down();
                ClassProtocol645 c = new ClassProtocol645();
                pro.Data = c.Build_Stu_02020100_Downline(pMeterAddr, dataItem).ToArray();
                return pro;
            }
        }
        /// <summary>
        /// Split-first parser. Whatever dataItem the request used, only a reply whose DataIdStr is
        /// exactly "02020100" is returned; any other reply gives null.
        /// </summary>
        public class P645_02020100_Up : Protocol_base
        {
            public static P645_02020100_Up Create(byte[] data)
            {
                P645_02020100_Up pro = new P645_02020100_Up() { Data = data };
                ClassProtocol645 c = new ClassProtocol645();
                string strTest = string.Empty;
                int n = 0, sfindex = 0;
                var content = data;
                string res = string.Empty;
                List<byte[]> listOut = new List<byte[]>();
                c.Check645FrameOnMultiplePacket(ref content, ref listOut, ref sfindex, ref res);
                for (int i = 0; i < listOut.Count; i++)
                {
                    if (c.Parse645UplinePacket(listOut[i], out strTest, ref n, "1", false) && c.StrucRecv.DataIdStr == "02020100")
                    {
                        pro.Stu_Upline_obj = c.stu_645_Upline;
                        return pro;
                    }
                }

                return null;
            }
            public ClassProtocol645.Stu_645_Upline Stu_Upline_obj;
        }
        #endregion
        #region 上下行报文 02010100
        /// <summary>
        /// Builds the 02010100-family request, with dataItem passed through to the build method.
        /// </summary>
        public class P645_02010100_Down : Protocol_base
        {
            public static P645_02010100_Down Create(string pMeterAddr, string dataItem)
            {
                P645_02010100_Down pro = new P645_02010100_Down();
                ClassProtocol645 c = new ClassProtocol645();
                pro.Data = c.Build_Stu_02010100_Downline(pMeterAddr, dataItem).ToArray();
                return pro;
            }
        }
        /// <summary>
        /// Split-first parser that matches "02010100" exactly.
        /// </summary>
        public class P645_02010100_Up : Protocol_base
        {
            public static P645_02010100_Up Create(byte[] data)
            {
                P645_02010100_Up pro = new P645_02010100_Up() { Data = data };
                ClassProtocol645 c = new ClassProtocol645();
                string strTest = string.Empty;
                int n = 0, sfindex = 0;
                var content = data;
                string res = string.Empty;
                List<byte[]> listOut = new List<byte[]>();
                c.Check645FrameOnMultiplePacket(ref content, ref listOut, ref sfindex, ref res);
                for (int i = 0; i < listOut.Count; i++)
                {
                    if (c.Parse645UplinePacket(listOut[i], out strTest, ref n, "1", false) && c.StrucRecv.DataIdStr == "02010100")
                    {
                        pro.Stu_Upline_obj = c.stu_645_Upline;
                        return pro;
                    }
                }

                return null;
            }
            public ClassProtocol645.Stu_645_Upline Stu_Upline_obj;
        }
        #endregion
        #region 上下行报文 02800001
        /// <summary>
        /// Builds the 02800001 request from the meter address.
        /// </summary>
        public class P645_02800001_Down : Protocol_base
        {
            public static P645_02800001_Down Create(string pMeterAddr)
            {
                P645_02800001_Down pro = new P645_02800001_Down();
                ClassProtocol645 c = new ClassProtocol645();
                pro.Data = c.Build_Stu_02800001_Downline(pMeterAddr).ToArray();
                return pro;
            }
        }
        /// <summary>
        /// Split-first parser that matches "02800001" exactly.
        /// </summary>
        public class P645_02800001_Up : Protocol_base
        {
            public static P645_02800001_Up Create(byte[] data)
            {
                P645_02800001_Up pro = new P645_02800001_Up() { Data = data };
                ClassProtocol645 c = new ClassProtocol645();
                string strTest = string.Empty;
                int n = 0, sfindex = 0;
                var content = data;
                string res = string.Empty;
                List<byte[]> listOut = new List<byte[]>();
                c.Check645FrameOnMultiplePacket(ref content, ref listOut, ref sfindex, ref res);
                for (int i = 0; i < listOut.Count; i++)
                {
                    if (c.Parse645UplinePacket(listOut[i], out strTest, ref n, "1", false) && c.StrucRecv.DataIdStr == "02800001")
                    {
                        pro.Stu_Upline_obj = c.stu_645_Upline;
                        return pro;
                    }
                }

                return null;
            }
            public ClassProtocol645.Stu_645_Upline Stu_Upline_obj;
        }
        #endregion
        #region 上下行报文 0002FF00 日冻结--->正向有功总
        /// <summary>
        /// Builds the 0002FF00 request from the meter address.
        /// </summary>
        public class P645_0002FF00_Down : Protocol_base
        {
            public static P645_0002FF00_Down Create(string pMeterAddr)
            {
                P645_0002FF00_Down pro = new P645_0002FF00_Down();
                ClassProtocol645 c = new ClassProtocol645();
                pro.Data = c.Build_Stu_0002FF00_Downline(pMeterAddr).ToArray();
                return pro;
            }
        }
        /// <summary>
        /// Split-first parser that matches "0002FF00" exactly.
        /// </summary>
        public class P645_0002FF00_Up : Protocol_base
        {
            public static P645_0002FF00_Up Create(byte[] data)
            {
                P645_0002FF00_Up pro = new P645_0002FF00_Up() { Data = data };
                ClassProtocol645 c = new ClassProtocol645();
                string strTest = string.Empty;
                int n = 0, sfindex = 0;
                var content = data;
                string res = string.Empty;
                List<byte[]> listOut = new List<byte[]>();
                c.Check645FrameOnMultiplePacket(ref content, ref listOut, ref sfindex, ref res);
                for (int i = 0; i < listOut.Count; i++)
                {
                    if (c.Parse645UplinePacket(listOut[i], out strTest, ref n, "1", false) && c.StrucRecv.DataIdStr == "0002FF00")
                    {
                        pro.Stu_Upline_Obj = c.stu_645_Upline;
                        return pro;
                    }
                }

                return null;
            }
            /// <summary>
            /// The result field here is spelled Stu_Upline_Obj with a capital O, unlike
            /// Stu_Upline_obj in the sibling classes, so code reading it has to use this spelling.
            /// </summary>
            public ClassProtocol645.Stu_645_Upline Stu_Upline_Obj;
        }
        #endregion
        #region 上下行报文 0202FF00 组合无功电能当前总、当前组合无功1总
        /// <summary>
        /// Builds the 0202FF00 request from the meter address.
        /// </summary>
        public class P645_0202FF00_Down : Protocol_base
        {
            public static P645_0202FF00_Down Create(string pMeterAddr)
            {
                P645_0202FF00_Down pro = new P645_0202FF00_Down();
                ClassProtocol645 c = new ClassProtocol645();
                pro.Data = c.Build_Stu_0202FF00_Downline(pMeterAddr).ToArray();
                return pro;
            }
        }
        /// <summary>
        /// Split-first parser that matches "0202FF00" exactly.
        /// </summary>
        public class P645_0202FF00_Up : Protocol_base
        {
            public static P645_0202FF00_Up Create(byte[] data)
            {
                P645_0202FF00_Up pro = new P645_0202FF00_Up() { Data = data };
                ClassProtocol645 c = new ClassProtocol645();
                string strTest = string.Empty;
                int n = 0, sfindex = 0;
                var content = data;
                string res = string.Empty;
                List<byte[]> listOut = new List<byte[]>();
                c.Check645FrameOnMultiplePacket(ref content, ref listOut, ref sfindex, ref res);
                for (int i = 0; i < listOut.Count; i++)
                {
                    if (c.Parse645UplinePacket(listOut[i], out strTest, ref n, "1", false) && c.StrucRecv.DataIdStr == "0202FF00")
                    {
                        pro.Stu_Upline_obj = c.stu_645_Upline;
                        return pro;
                    }
                }

                return null;
            }
            public ClassProtocol645.Stu_645_Upline Stu_Upline_obj;
        }
        #endregion
        #region 上下行报文 0201FF00 当前组合有功总、组合有功1总、组合有功2总、组合有功3总、组合有功4总
        /// <summary>
        /// Builds the 0201FF00 request from the meter address.
        /// </summary>
        public class P645_0201FF00_Down : Protocol_base
        {
            public static P645_0201FF00_Down Create(string pMeterAddr)
            {
                P645_0201FF00_Down pro = new P645_0201FF00_Down();
                ClassProtocol645 c = new ClassProtocol645();
                pro.Data = c.Build_Stu_0201FF00_Downline(pMeterAddr).ToArray();
                return pro;
            }
        }
        /// <summary>
        /// Split-first parser that matches "0201FF00" exactly.
        /// </summary>
        public class P645_0201FF00_Up : Protocol_base
        {
            public static P645_0201FF00_Up Create(byte[] data)
            {
                P645_0201FF00_Up pro = new P645_0201FF00_Up() { Data = data };
                ClassProtocol645 c = new ClassProtocol645();
                string strTest = string.Empty;
                int n = 0, sfindex = 0;
                var content = data;
                string res = string.Empty;
                List<byte[]> listOut = new List<byte[]>();
                c.Check645FrameOnMultiplePacket(ref content, ref listOut, ref sfindex, ref res);
                for (int i = 0; i < listOut.Count; i++)
                {
                    if (c.Parse645UplinePacket(listOut[i], out strTest, ref n, "1", false) && c.StrucRecv.DataIdStr == "0201FF00")
                    {
                        pro.Stu_Upline_obj = c.stu_645_Upline;
                        return pro;
                    }
                }

                return null;
            }
            public ClassProtocol645.Stu_645_Upline Stu_Upline_obj;
        }
        #endregion
        #region 下行报文 均取第一相电压---04000102
        public class P645_04000102_Down : Protocol_base
        {
            /// <summary>
            /// Builds only a request. Null or empty strValue selects the plain 04000102 builder;
            /// any other value selects the _91 builder, with strValue passed through.
            /// </summary>
            public static P645_04000102_Down Create(string pMeterAddr, string strValue = "")
            {
                P645_04000102_Down pro = new P645_04000102_Down();
                ClassProtocol645 c = new ClassProtocol645();
                // buff starts null, and one of the two branches below always assigns it.
                byte[] buff = null;
                if (string.IsNullOrEmpty(strValue))
                {
                    buff = c.Build_Stu_04000102_Downline(pMeterAddr);
                }
                else//抄读负荷曲线数据项 04000102
                {
                    buff = c.Build_Stu_04000102_Downline_91(pMeterAddr, strValue);
                }

                // If the chosen builder returned null, ToArray would throw ArgumentNullException
                // here. Otherwise Data gets its own copy of the bytes.
                pro.Data = buff.ToArray();
                return pro;
            }
        }
        #endregion
        #region 下行报文 均取第一相电流04000101
        public class P645_04000101_Down : Protocol_base
        {
            /// <summary>
            /// Same branching as the 04000102 request: empty strValue picks the plain 04000101
            /// builder, and anything else picks the _91 one.
            /// </summary>
            public static P645_04000101_Down Create(string pMeterAddr, string strValue = "")
            {
                P645_04000101_Down pro = new P645_04000101_Down();
                ClassProtocol645 c = new ClassProtocol645();
                byte[] buff = null;
                if (string.IsNullOrEmpty(strValue))
                {
                    buff = c.Build_Stu_04000101_Downline(pMeterAddr);
                }
                else
                {
                    buff = c.Build_Stu_04000101_Downline_91(pMeterAddr, strValue);
                }
                // ToArray copies buff, so Data does not share the builder's array.
                pro.Data = buff.ToArray();

                return pro;
            }

        }
        #endregion

        #region 下行报文，E8020103 发送启动初始化报文
        /// <summary>
        /// 发送启动初始化报文
        /// </summary>
        public class PcsgInitialTaskDown : Pcsg_base
        {
            /// <summary>
            /// Builds the E8020103 frame with no body; Seq comes from Pfc before the content is
            /// built.
            /// </summary>
            public static PcsgInitialTaskDown Create()
            {
                PcsgInitialTaskDown pcsgInitialTask = new PcsgInitialTaskDown
                {
                    Seq = Pfc++
                };
                // The number 1 with E8020103 follows the third-byte pattern noted at the first
                // Pcsg builder.
                pcsgInitialTask.Data = Common_BuildNoDIContent(1, "E8020103", pcsgInitialTask.Seq);
                return pcsgInitialTask;
            }
        }
        #endregion

        #region 下行报文，E8020101 发送执行任务
        public class PcsgE8020101Down : Pcsg_base
        {
            /// <summary>
            /// Builds a no-body E8020101 frame; the only input is the next Pfc value.
            /// </summary>
            public static PcsgE8020101Down Create()
            {
                var pcsg = new PcsgE8020101Down
                {
                    Seq = Pfc++
                };
                pcsg.Data = Common_BuildNoDIContent(1, "E8020101", pcsg.Seq);
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，E8020480 组网跳转到无层级
        public class PcsgE8020480Down : Pcsg_base
        {
            /// <summary>
            /// Builds a no-body E8020480 frame with the number 4.
            /// </summary>
            public static PcsgE8020480Down Create()
            {
                var pcsg = new PcsgE8020480Down()
                {
                    Seq = Pfc++
                };
                pcsg.Data = Common_BuildNoDIContent(4, "E8020480", pcsg.Seq);
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，E8020481 组网跳转到一级
        public class PcsgE8020481Down : Pcsg_base
        {
            /// <summary>
            /// Identical to the E8020480 builder except for the DI E8020481.
            /// </summary>
            public static PcsgE8020481Down Create()
            {
                var pcsg = new PcsgE8020481Down()
                {
                    Seq = Pfc++
                };
                pcsg.Data = Common_BuildNoDIContent(4, "E8020481", pcsg.Seq);
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，E803030E 批量设置毫秒数
        public class PcsgE803030EDown : Pcsg_base
        {
            /// <summary>
            /// Builds a batch frame over a window of nodes: startIndex is the first node and
            /// nodeCount how many. Common_InitialClassProtocol creates the frame, the body struct
            /// is attached to its ClassDTByAFNDI, and only then does GetData serialize, so the body
            /// has to be set before GetData.
            /// </summary>
            public static PcsgE803030EDown Create(int startIndex, byte nodeCount)
            {
                var pcsg = new PcsgE803030EDown()
                {
                    Seq = Pfc++
                };
                var classProtocol = Common_InitialClassProtocol(3, "E803030E", pcsg.Seq);
                var classDtAfnDi = classProtocol.ClassSendFrameInSC.ClassDTByAFNDI;
                // startIndex is formatted as at least four upper-case hex digits before
                // conversion, so 300 becomes "012C". X4 is a minimum width: 70000 gives five
                // digits ("11170"), and a negative value gives eight, such as -1 as "FFFFFFFF".
                classDtAfnDi.Struct_03_E803030E_DnObj = new ClassDTByAFNDI.Struct_03_E803030E_Dn
                {
                    StartIndex = SdkCommon.HexStringToBuffer(startIndex.ToString("X4"), 16),
                    NodeCount = nodeCount
                };
                // GetData runs last, so the serialized bytes include the body set above.
                pcsg.Data = classProtocol.GetData().ToArray();
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，E803030F 批量设置秒数配置
        public class PcsgE803030FDown : Pcsg_base
        {
            /// <summary>
            /// Same window fields and X4 start index as E803030E, sent under DI E803030F.
            /// </summary>
            public static PcsgE803030FDown Create(int startIndex, byte nodeCount)
            {
                var pcsg = new PcsgE803030FDown()
                {
                    Seq = Pfc++
                };
                var classProtocol = Common_InitialClassProtocol(3, "E803030F", pcsg.Seq);
                var classDtAfnDi = classProtocol.ClassSendFrameInSC.ClassDTByAFNDI;
                classDtAfnDi.Struct_03_E803030F_DnObj = new ClassDTByAFNDI.Struct_03_E803030F_Dn
                {
                    StartIndex = SdkCommon.HexStringToBuffer(startIndex.ToString("X4"), 16),
                    NodeCount = nodeCount
                };
                pcsg.Data = classProtocol.GetData().ToArray();
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，E8030310 查读升级路径选择
        public class PcsgE8030310Down : Pcsg_base
        {
            /// <summary>
            /// No-body query under DI E8030310.
            /// </summary>
            public static PcsgE8030310Down Create()
            {
                PcsgE8030310Down pcsg = new PcsgE8030310Down
                {
                    Seq = Pfc++
                };
                pcsg.Data = Common_BuildNoDIContent(3, "E8030310", pcsg.Seq);
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，E8030311 批量设置升级路径选择
        public class PcsgE8030311Down : Pcsg_base
        {
            /// <summary>
            /// Same startIndex/nodeCount body and X4 formatting as the other batch frames, under
            /// E8030311.
            /// </summary>
            public static PcsgE8030311Down Create(int startIndex, byte nodeCount)
            {
                var pcsg = new PcsgE8030311Down()
                {
                    Seq = Pfc++
                };
                var classProtocol = Common_InitialClassProtocol(3, "E8030311", pcsg.Seq);
                var classDtAfnDi = classProtocol.ClassSendFrameInSC.ClassDTByAFNDI;
                classDtAfnDi.Struct_03_E8030311_DnObj = new ClassDTByAFNDI.Struct_03_E8030311_Dn
                {
                    StartIndex = SdkCommon.HexStringToBuffer(startIndex.ToString("X4"), 16),
                    NodeCount = nodeCount
                };
                pcsg.Data = classProtocol.GetData().ToArray();
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，E8030312 批量查读设置升级路径
        public class PcsgE8030312Down : Pcsg_base
        {
            /// <summary>
            /// Batch query under E8030312 with the usual window body.
            /// </summary>
            public static PcsgE8030312Down Create(int startIndex, byte nodeCount)
            {
                var pcsg = new PcsgE8030312Down()
                {
                    Seq = Pfc++
                };
                var classProtocol = Common_InitialClassProtocol(3, "E8030312", pcsg.Seq);
                var classDtAfnDi = classProtocol.ClassSendFrameInSC.ClassDTByAFNDI;
                classDtAfnDi.Struct_03_E8030312_DnObj = new ClassDTByAFNDI.Struct_03_E8030312_Dn
                {
                    StartIndex = SdkCommon.HexStringToBuffer(startIndex.ToString("X4"), 16),
                    NodeCount = nodeCount
                };
                pcsg.Data = classProtocol.GetData().ToArray();
                return pcsg;
            }
        }
        #endregion


        #region 下行报文，E8020201 添加单播抄表任务
        /// <summary>
        /// Task builder used in two steps. A Create overload records addresses, task settings and
        /// optional read items; adding a payload with + then serializes the E8020201 frame into
        /// Data.
        /// </summary>
        public class PcsgAddUnicastReadMeterTaskDown : Pcsg_base
        {
            //添加的类转换为组合抄读的成员
            public byte[] FrameContent;
            /// <summary>
            /// Address strings for Common_SetHasAddrField. They are read only when + runs, so
            /// changing them afterwards needs another + before the frame reflects it.
            /// </summary>
            public string CcoMac;
            public string StaMac;
            public int ProtocolType;
            /// <summary>
            /// Sent through BitConverter.GetBytes, which follows the machine's byte order: on a
            /// little-endian host 0x1234 goes out as 34 12.
            /// </summary>
            public ushort TaskId;
            /// <summary>
            /// Copied into the task flag sub-structure together with the response and transfer
            /// flags.
            /// </summary>
            public byte TaskLevel;
            public byte TaskResponseFlag;
            public byte TaskTransferFlag;
            /// <summary>
            /// Takes the same BitConverter path as TaskId: 500 (0x01F4) goes out as F4 01 on a
            /// little-endian host.
            /// </summary>
            public ushort TaskTimeout;
            /// <summary>
            /// BusinessCode is set by three Create overloads and ByteFunctionCode by two; where an
            /// overload leaves one unset, it goes out as 0.
            /// </summary>
            public byte BusinessCode;
            public byte ByteFunctionCode;
            public byte CollectInterval;
            public byte MeterType;
            /// <summary>
            /// A string the operator passes through unchanged. Only the ReadDataItem overload sets
            /// it, so elsewhere it is null.
            /// </summary>
            public string StartTime;
            public byte CollectionCount;
            public byte DataItemCount;
            /// <summary>
            /// Data identifiers for the read-item block. They stay null unless the ReadDataItem
            /// overload built the object.
            /// </summary>
            public uint[] Did;

            //操作符重载
            public static PcsgAddUnicastReadMeterTaskDown operator +(PcsgAddUnicastReadMeterTaskDown a, byte[] b)
            {
                // The operator mutates and returns the same instance, so task + payload changes
                // task itself. A second + rebuilds Data with the same Seq and the newer payload.
                a.FrameContent = b;
                // Uses the Seq stored by Create, so the sequence number is fixed when the object
                // is made, not when the payload is added.
                var classProtocol = Common_InitialClassProtocol(2, "E8020201", a.Seq);
                var frame = classProtocol.ClassSendFrameInSC;
                // The station address comes first, then the CCO address.
                Common_SetHasAddrField(a.StaMac, a.CcoMac, frame);
                var dt = frame.ClassDTByAFNDI;
                // DataLength is a byte, so payloads are limited to 255 bytes: a 300-byte payload
                // would be recorded as 44 (300 − 256).
                var struDnData = new ClassDTByAFNDI.Struct_02_E8020201_Dn
                {
                    TaskId = BitConverter.GetBytes(a.TaskId),
                    struct_02_E8020201_Dn1 = new ClassDTByAFNDI.Struct_02_E8020201_Dn1
                    {
                        TaskResponseFlag = a.TaskResponseFlag,
                        TaskLevel = a.TaskLevel,
                        TaskTransferFlag = a.TaskTransferFlag
                    },
                    TimeOut = BitConverter.GetBytes(a.TaskTimeout),
                    DataLength = (byte)b.Length,
                    Data = b,
                    BusinessCode = a.BusinessCode,
                    FeatureCodes = a.ByteFunctionCode
                };
                // CollectInterval feeds both the gather interval here and GatherTimeInterval below.
                struDnData.GatherInterval.Gather = a.CollectInterval;

                // The read-item block is filled whichever overload made the object, so fields that
                // overload did not set go out as 0 or null.
                struDnData.Struct_ReadDataItems.MeterType = a.MeterType;
                struDnData.Struct_ReadDataItems.StartTime = a.StartTime;
                struDnData.Struct_ReadDataItems.GatherNum = a.CollectionCount;
                struDnData.Struct_ReadDataItems.GatherTimeInterval = a.CollectInterval;
                struDnData.Struct_ReadDataItems.DataItemNum = a.DataItemCount;
                struDnData.Struct_ReadDataItems.DataIdentity = a.Did;

                // The body is attached before GetData, so the serialized bytes include it.
                dt.Struct_02_E8020201_DnObj = struDnData;
                // Each + replaces Data, and the previous bytes are dropped.
                a.Data = (classProtocol.GetData().ToArray());
                // Returning a lets the result of + be assigned or chained, but it is the same
                // object Create returned.
                return a;
            }

            /// <summary>
            /// 添加单播抄表任务
            /// </summary>
            public static PcsgAddUnicastReadMeterTaskDown Create(string ccoMac, string staMac, int protocolType,
                ushort taskId, byte taskLevel, byte taskTransferFlag, ushort taskTimeout, byte taskResFlag = 0x01)
            {
                // Overload that records addresses and task flags only. taskResFlag defaults to
                // 0x01, while collect interval, codes and read items stay 0 or null.
                return new PcsgAddUnicastReadMeterTaskDown()
                {
                    Seq = Pfc++,
                    CcoMac = ccoMac,
                    StaMac = staMac,
                    ProtocolType = protocolType,
                    TaskId = taskId,
                    TaskLevel = taskLevel,
                    TaskTransferFlag = taskTransferFlag,
                    TaskResponseFlag = taskResFlag,
                    TaskTimeout = taskTimeout
                };
            }

            /// <summary>
            /// 添加单播抄表任务
            /// </summary>
            public static PcsgAddUnicastReadMeterTaskDown Create(string ccoMac, ReadDataItem readDataItem)
            {
                // Overload driven by a ReadDataItem. It copies the item's station address, task
                // settings and read items, maps SetCollectInterval to CollectInterval, and fixes
                // ByteFunctionCode and BusinessCode at 0x02.
                return new PcsgAddUnicastReadMeterTaskDown()
                {
                    Seq = Pfc++,
                    StaMac = readDataItem.StaMac,
                    CcoMac = ccoMac,
                    TaskId = readDataItem.TaskId,
                    TaskLevel = readDataItem.TaskLevel,
                    TaskTransferFlag = readDataItem.TaskTransferFlag,
                    TaskResponseFlag = readDataItem.TaskResponseFlag,
                    TaskTimeout = readDataItem.TaskTimeout,
                    CollectInterval = readDataItem.SetCollectInterval,
                    ByteFunctionCode = 0x02,
                    BusinessCode = 0x02,
                    MeterType = readDataItem.MeterType,
                    StartTime = readDataItem.StartTime,
                    CollectionCount = readDataItem.CollectionCount,
                    DataItemCount = readDataItem.DataItemCount,
                    Did = readDataItem.DID
                };
            }

            /// <summary>
            /// 添加单播抄表任务
            /// </summary>
            public static PcsgAddUnicastReadMeterTaskDown Create(string ccoMac, string staMac, ushort taskId,
                byte taskLevel, byte taskTransferFlag, ushort taskTimeout, byte collectInterval, byte taskResponseFlag, string type)
            {
                // Overload with a collect interval but no read items. ByteFunctionCode is 0x01 and
                // BusinessCode 0x02, while Did and StartTime stay null.
                return new PcsgAddUnicastReadMeterTaskDown()
                {
                    Seq = Pfc++,
                    StaMac = staMac,
                    CcoMac = ccoMac,
                    TaskId = taskId,
                    TaskLevel = taskLevel,
                    TaskTransferFlag = taskTransferFlag,
                    TaskResponseFlag = taskResponseFlag,
                    TaskTimeout = taskTimeout,
                    CollectInterval = collectInterval,
                    ByteFunctionCode = 0x01,
                    BusinessCode = 0x02
                };
            }

            /// <summary>
            /// 添加单播抄表任务
            /// </summary>
            public static PcsgAddUnicastReadMeterTaskDown Create(string ccoMac, string staMac, ushort taskId,
                byte taskLevel, byte taskTransferFlag, ushort taskTimeout, byte taskResFlag, byte businessCode)
            {
                // Overload with a caller-chosen businessCode; ByteFunctionCode and CollectInterval
                // stay 0.
                return new PcsgAddUnicastReadMeterTaskDown()
                {
                    Seq = Pfc++,
                    CcoMac = ccoMac,
                    StaMac = staMac,
                    TaskId = taskId,
                    TaskLevel = taskLevel,
                    TaskTransferFlag = taskTransferFlag,
                    TaskResponseFlag = taskResFlag,
                    TaskTimeout = taskTimeout,
                    BusinessCode = businessCode
                };
            }
        }
        #endregion

        #region 下行报文，E8030365 批量查询节点与主节点关联性
        public class PcsgQueryNetTopoInfoDown : Pcsg_base
        {
            /// <summary>
            /// Window query under E8030365 with the usual X4-formatted start index.
            /// </summary>
            public static PcsgQueryNetTopoInfoDown Create(int startIndex, byte nodeCount)
            {
                var pcsg = new PcsgQueryNetTopoInfoDown()
                {
                    Seq = Pfc++,
                };
                var classProtocol = Common_InitialClassProtocol(3, "E8030365", pcsg.Seq);
                var classDtAfnDi = classProtocol.ClassSendFrameInSC.ClassDTByAFNDI;
                classDtAfnDi.Struct_03_E8030365_DnObj = new ClassDTByAFNDI.Struct_03_E8030365_Dn
                {
                    StartIndex = SdkCommon.HexStringToBuffer(startIndex.ToString("X4"), 16),
                    NodeCount = nodeCount
                };
                pcsg.Data = classProtocol.GetData().ToArray();
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，E8030306 批量查询从节点信息
        public class PcsgGetSlaveNodeInfoDown : Pcsg_base
        {
            /// <summary>
            /// Window query under E8030306 with the usual X4-formatted start index.
            /// </summary>
            public static PcsgGetSlaveNodeInfoDown Create(int startIndex, byte nodeCount)
            {
                var pcsg = new PcsgGetSlaveNodeInfoDown()
                {
                    Seq = Pfc++
                };
                var classProtocol = Common_InitialClassProtocol(3, "E8030306", pcsg.Seq);
                var classDtAfnDi = classProtocol.ClassSendFrameInSC.ClassDTByAFNDI;
                classDtAfnDi.Struct_03_E8030306_DnObj = new ClassDTByAFNDI.Struct_03_E8030306_Dn
                {
                    StartIndex = SdkCommon.HexStringToBuffer(startIndex.ToString("X4"), 16),
                    NodeCount = nodeCount
                };
                pcsg.Data = classProtocol.GetData().ToArray();
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，E8060601 向集中器下载时间
        /// <summary>
        /// 向集中器下载时间报文
        /// </summary>
        public class PcsgQueryConcentratorTimeDown : Pcsg_base
        {
            public ClassDTByAFNDI.Struct_06_E8060601_Dn Stu = new ClassDTByAFNDI.Struct_06_E8060601_Dn();

            /// <summary>
            /// Uses the caller's seq instead of Pfc, so the frame can carry the number of the
            /// request it answers; Pfc is unchanged.
            /// </summary>
            public static PcsgQueryConcentratorTimeDown Create(DateTime dt, byte seq)
            {
                PcsgQueryConcentratorTimeDown pcsg = new PcsgQueryConcentratorTimeDown()
                {
                    Seq = seq
                };
                var classProtocol = Common_InitialClassProtocol(6, "E8060601", pcsg.Seq);
                // An answer to the CCO's request: from the slave station, downlink, no address field.
                classProtocol.ClassSendFrameInSC.ClassCtrlCode = new ClassCtrlCodeInSc
                {
                    EnumPRM = EnumPRM.FromSlaveStation,
                    EnumDIR = EnumDIR.Downline,
                    EnumADD = EnumADD.No
                };
                var classDtAfnDi = classProtocol.ClassSendFrameInSC.ClassDTByAFNDI;
                // The custom format gives fourteen digits, from year through second.
                string timeText = dt.ToString("yyyyMMddHHmmss");
                // Substring(2) drops the first two year digits, leaving twelve digits in the order
                // yy MM dd HH mm ss.
                timeText = timeText.Substring(2);
                // The decimal digits are read as hex, so each two-digit field becomes a byte
                // holding the same digits (59 seconds becomes 0x59). Reverse then puts seconds
                // first and the two-digit year last.
                byte[] bcdTime = SdkCommon.HexStringToBuffer(timeText, 16).Reverse().ToArray();
                classDtAfnDi.Struct_06_E8060601_DnObj = new ClassDTByAFNDI.Struct_06_E8060601_Dn
                {
                    NowDateTime = bcdTime,
                };
                // GetData runs after both the control code and the body are set, so both appear in
                // Data.
                pcsg.Data = (classProtocol.GetData().ToArray());
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，E8020208 启动某个任务
        /// <summary>
        /// 下行报文，E8020208 启动某个任务
        /// </summary>
        public class PcsgStartTaskDown : Pcsg_base
        {
            /// <summary>
            /// No-body E8020208 frame that takes the next Pfc value.
            /// </summary>
            public static PcsgStartTaskDown Create()
            {
                PcsgStartTaskDown pcsg = new PcsgStartTaskDown
                {
                    Seq = Pfc++
                };
                pcsg.Data = Common_BuildNoDIContent(2, "E8020208", pcsg.Seq);
                return pcsg;
            }
        }
        #endregion

        #region 下行报文带精确延时时间确认报文，E8010001 确认
        /// <summary>
        /// 确认，并可设置当前通讯延时
        /// </summary>
        public class PcsgConfirmDown : Pcsg_base
        {
            /// <summary>
            /// Built with the caller's seqVal rather than Pfc, and with the same slave-station,
            /// downlink, no-address control code as the time frame above.
            /// </summary>
            public static PcsgConfirmDown Create(ushort waitTime, byte seqVal)
            {
                var pcsg = new PcsgConfirmDown
                {
                    Seq = seqVal
                };
                var classProtocol = Common_InitialClassProtocol(0, "E8010001", pcsg.Seq);
                var frame = classProtocol.ClassSendFrameInSC;

                // Replaces the control code that Common_InitialClassProtocol set up on the frame.
                frame.ClassCtrlCode = new ClassCtrlCodeInSc
                {
                    EnumPRM = EnumPRM.FromSlaveStation,
                    EnumDIR = EnumDIR.Downline,
                    EnumADD = EnumADD.No
                };

                var classDtAfnDi = frame.ClassDTByAFNDI;
                // A ushort always yields exactly four hex digits: 1000 becomes "03E8", and 65535
                // becomes "FFFF".
                classDtAfnDi.Struct_00_E8010001DnObj = new ClassDTByAFNDI.Struct_00_E8010001_Dn
                {
                    //上行报文预计延时上行时间
                    WaitTime = SdkCommon.HexStringToBuffer(waitTime.ToString("X4"), 16)
                };

                pcsg.Data = (classProtocol.GetData().ToArray());
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，E8020402 批量添加从节点
        public class PcsgAddSlaveNodeAddrDown : Pcsg_base
        {
            /// <summary>
            /// Adds slave nodes in one frame; the address strings go into NodeList as given.
            /// </summary>
            public static PcsgAddSlaveNodeAddrDown Create(string[] data)
            {
                PcsgAddSlaveNodeAddrDown pcsg = new PcsgAddSlaveNodeAddrDown
                {
                    Seq = Pfc++
                };
                var classProtocol = Common_InitialClassProtocol(4, "E8020402", pcsg.Seq);
                var classDtAfnDi = classProtocol.ClassSendFrameInSC.ClassDTByAFNDI;
                // NodeCount is data.Length cast to byte, so 256 addresses would be recorded as 0.
                // A null array throws NullReferenceException at data.Length.
                classDtAfnDi.Struct_04_E8020402_DnObj = new ClassDTByAFNDI.Struct_04_E8020402_Dn
                {
                    NodeCount = (byte)data.Length,
                    NodeList = data
                };
                pcsg.Data = (classProtocol.GetData().ToArray());
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，E8020403 批量删除从节点
        public class PcsgDeleteSlaveNodeAddrDown : Pcsg_base
        {
            /// <summary>
            /// nodeCount is sent as the count as given. It is not derived from addrArray, so the
            /// caller must keep the two equal.
            /// </summary>
            public static PcsgDeleteSlaveNodeAddrDown Create(byte nodeCount, string[] addrArray)
            {
                PcsgDeleteSlaveNodeAddrDown pcsg = new PcsgDeleteSlaveNodeAddrDown
                {
                    Seq = Pfc++
                };
                var classProtocol = Common_InitialClassProtocol(4, "E8020403", pcsg.Seq);
                var classDtAfnDi = classProtocol.ClassSendFrameInSC.ClassDTByAFNDI;
                classDtAfnDi.Struct_04_E8020403_DnObj = new ClassDTByAFNDI.Struct_04_E8020403_Dn
                {
                    NodeCount = nodeCount,  //从节点地址组数量
                    NodeArray = addrArray
                };
                pcsg.Data = (classProtocol.GetData().ToArray());
                return pcsg;
            }
        }
        #endregion


        #region 下行报文，E8020102  初始化任务参数表
        /// <summary>
        /// 初始化任务参数表
        /// </summary>
        public class PcsgInitialDocumentDown : Pcsg_base
        {
            /// <summary>
            /// No-body E8020102 frame that takes the next Pfc value.
            /// </summary>
            public static PcsgInitialDocumentDown Create()
            {
                PcsgInitialDocumentDown pcsgInitialTask = new PcsgInitialDocumentDown
                {
                    Seq = Pfc++
                };
                pcsgInitialTask.Data = Common_BuildNoDIContent(1, "E8020102", pcsgInitialTask.Seq);
                return pcsgInitialTask;
            }
        }
        #endregion

        #region 下行报文，E8020202 删除任务
        public class PcsgE8020202Down : Pcsg_base
        {
            /// <summary>
            /// Deletes one task by its id.
            /// </summary>
            public static PcsgE8020202Down Create(ushort taskId)
            {
                var pcsg = new PcsgE8020202Down()
                {
                    Seq = Pfc++
                };
                var classProtocol = Common_InitialClassProtocol(2, "E8020202", pcsg.Seq);
                var classDtAfnDi = classProtocol.ClassSendFrameInSC.ClassDTByAFNDI;
                // "x4" gives lower-case digits, unlike the "X4" used elsewhere, so 43981 becomes
                // "abcd". A ushort always yields exactly four digits.
                classDtAfnDi.Struct_02_E8020202_DnObj = new ClassDTByAFNDI.Struct_02_E8020202_Dn
                {
                    TaskId = SdkCommon.HexStringToBuffer(taskId.ToString("x4"), 16)
                };
                pcsg.Data = (classProtocol.GetData().ToArray());
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，E8000203 读取未完成任务表数量
        public class PcsgGetUnFinishTaskNumDown : Pcsg_base
        {
            /// <summary>
            /// No-body E8000203 query.
            /// </summary>
            public static PcsgGetUnFinishTaskNumDown Create()
            {
                PcsgGetUnFinishTaskNumDown pcsg = new PcsgGetUnFinishTaskNumDown
                {
                    Seq = Pfc++
                };
                pcsg.Data = Common_BuildNoDIContent(2, "E8000203", pcsg.Seq);
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，E8030204 批量获取未完成任务列表
        public class PcsgGetUnFinishTaskListDown : Pcsg_base
        {
            /// <summary>
            /// Requests count task entries starting at startIndex.
            /// </summary>
            public static PcsgGetUnFinishTaskListDown Create(ushort startIndex, byte count)
            {
                var pcsg = new PcsgGetUnFinishTaskListDown()
                {
                    Seq = Pfc++
                };
                var classProtocol = Common_InitialClassProtocol(2, "E8030204", pcsg.Seq);
                var classDtAfnDi = classProtocol.ClassSendFrameInSC.ClassDTByAFNDI;
                // Lower-case "x4" again; a ushort start always gives four digits, for example 10
                // as "000a".
                classDtAfnDi.Struct_02_E8030204_DnObj = new ClassDTByAFNDI.Struct_02_E8030204_Dn
                {
                    StartIndex = SdkCommon.HexStringToBuffer(startIndex.ToString("x4"), 16),
                    //下载获取的任务总数
                    SearchNum = count
                };
                pcsg.Data = (classProtocol.GetData().ToArray());
                return pcsg;
            }
        }
        #endregion
        #region 下行报文，E8030205 查询未完成任务详细信息
        public class PcsgGetUnFinishTaskDetailInfoDown : Pcsg_base
        {
            /// <summary>
            /// Requests details for one task id, formatted the same way as in the E8020202 builder.
            /// </summary>
            public static PcsgGetUnFinishTaskDetailInfoDown Create(ushort taskId)
            {
                var pcsg = new PcsgGetUnFinishTaskDetailInfoDown()
                {
                    Seq = Pfc++
                };
                var classProtocol = Common_InitialClassProtocol(2, "E8030205", pcsg.Seq);
                var classDtAfnDi = classProtocol.ClassSendFrameInSC.ClassDTByAFNDI;
                classDtAfnDi.Struct_02_E8030205_DnObj = new ClassDTByAFNDI.Struct_02_E8030205_Dn
                {
                    TaskId = SdkCommon.HexStringToBuffer(taskId.ToString("x4"), 16)
                };
                pcsg.Data = (classProtocol.GetData().ToArray());
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，E8000206 读取可添加任务数量
        public class PcsgGetCanGiveTaskNumDown : Pcsg_base
        {
            /// <summary>
            /// No-body E8000206 query.
            /// </summary>
            public static PcsgGetCanGiveTaskNumDown Create()
            {
                PcsgGetCanGiveTaskNumDown pcsg = new PcsgGetCanGiveTaskNumDown
                {
                    Seq = Pfc++
                };
                pcsg.Data = Common_BuildNoDIContent(2, "E8000206", pcsg.Seq);
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，E8020209 停止当前正在运行的任务
        public class PcsgE8020209Down : Pcsg_base
        {
            /// <summary>
            /// No-body E8020209 frame.
            /// </summary>
            public static PcsgE8020209Down Create()
            {
                PcsgE8020209Down pcsg = new PcsgE8020209Down()
                {
                    Seq = Pfc++
                };
                pcsg.Data = Common_BuildNoDIContent(2, "E8020209", pcsg.Seq);
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，E8000301 读取主节点地址
        public class PcsgE8000301Down : Pcsg_base
        {
            /// <summary>
            /// No-body E8000301 query, built with the same number 3 and the same no-body path as
            /// the E8000303 builder at the top.
            /// </summary>
            public static PcsgE8000301Down Create()
            {
                PcsgE8000301Down pcsg = new PcsgE8000301Down()
                {
                    Seq = Pfc++
                };
                pcsg.Data = Common_BuildNoDIContent(3, "E8000301", pcsg.Seq);
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，E8000302 读取从节点数量
        public class PcsgE8000302Down : Pcsg_base
        {
            /// <summary>
            /// No-body E8000302 query.
            /// </summary>
            public static PcsgE8000302Down Create()
            {
                PcsgE8000302Down pcsg = new PcsgE8000302Down()
                {
                    Seq = Pfc++
                };
                pcsg.Data = (Common_BuildNoDIContent(3, "E8000302", pcsg.Seq));
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，E8030304 读取指定从节点信息
        public class PcsgE8030304Down : Pcsg_base
        {
            /// <summary>
            /// Reads one slave node. The address is converted directly with HexStringToBuffer, with
            /// no Reverse, and length goes into DataLength as given.
            /// </summary>
            public static PcsgE8030304Down Create(string address, byte length)
            {
                var pcsg = new PcsgE8030304Down()
                {
                    Seq = Pfc++
                };
                var classProtocol = Common_InitialClassProtocol(3, "E8030304", pcsg.Seq);
                var dt = classProtocol.ClassSendFrameInSC.ClassDTByAFNDI;
                dt.Struct_03_E8030304_DnObj =
                    new ClassDTByAFNDI.Struct_03_E8030304_Dn
                    {
                        CommAddress = SdkCommon.HexStringToBuffer(address, 16),
                        DataLength = length
                    };
                pcsg.Data = (classProtocol.GetData().ToArray());
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，E8000305 查询MAC地址
        public class PcsgE8000305Down : Pcsg_base
        {
            public static PcsgE8000305Down Create()
            {
                PcsgE8000305Down pcsg = new PcsgE8000305Down()
                {
                    Seq = Pfc++
                };
                pcsg.Data = (Common_BuildNoDIContent(3, "E8000305", pcsg.Seq));
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，E8000307 读取从节点运行统计信息---统计GEC下总的通讯数量
        public class PcsgE8000307Down : Pcsg_base
        {
            public static PcsgE8000307Down Create()
            {
                PcsgE8000307Down pcsg = new PcsgE8000307Down()
                {
                    Seq = Pfc++
                };
                pcsg.Data = (Common_BuildNoDIContent(3, "E8000307", pcsg.Seq));
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，E8030308 读取节点软件版本信息
        public class PcsgE8030308Down : Pcsg_base
        {
            public static PcsgE8030308Down Create(string address)
            {
                PcsgE8030308Down pcsg = new PcsgE8030308Down()
                {
                    Seq = Pfc++
                };
                var classProtocol = Common_InitialClassProtocol(3, "E8030308", pcsg.Seq);
                var dt = classProtocol.ClassSendFrameInSC.ClassDTByAFNDI;
                // The node address is converted as given, with no byte reversal, unlike the 376.2
                // builders that reverse their MAC bytes.
                dt.Struct_03_E8030308_DnObj =
                    new ClassDTByAFNDI.Struct_03_E8030308_Dn { NodeAddress = SdkCommon.HexStringToBuffer(address, 16) };
                pcsg.Data = (classProtocol.GetData().ToArray());
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，E8030313 查询主节点指定厂商信息
        public class PcsgE8030313Down : Pcsg_base
        {
            /// <summary>
            /// Vendor-information query in which each byte of byteArrInfoId is one requested
            /// element.
            /// </summary>
            public static PcsgE8030313Down Create(string strNodeAddress, byte[] byteArrInfoId)
            {
                PcsgE8030313Down pcsg = new PcsgE8030313Down()
                {
                    Seq = Pfc++
                };
                var classProtocol = Common_InitialClassProtocol(3, "E8030313", pcsg.Seq);
                var dt = classProtocol.ClassSendFrameInSC.ClassDTByAFNDI;
                // ElementNum is the array length cast to byte, so 256 ids would be recorded as 0.
                // InfoElement is a new list copied from the array.
                dt.Struct_03_E8030313_DnObj =
                    new ClassDTByAFNDI.Struct_03_E8030313_Dn
                    {
                        NodeAddress = SdkCommon.HexStringToBuffer(strNodeAddress, 16),
                        ElementNum = (byte)byteArrInfoId.Length,
                        InfoElement = byteArrInfoId.ToList()
                    };
                pcsg.Data = (classProtocol.GetData().ToArray());
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，E800030B 读取集中器厂商特征字
        public class PcsgE800030BDown : Pcsg_base
        {
            /// <summary>
            /// No-body E800030B query.
            /// </summary>
            public static PcsgE800030BDown Create()
            {
                PcsgE800030BDown pcsg = new PcsgE800030BDown()
                {
                    Seq = Pfc++
                };
                pcsg.Data = (Common_BuildNoDIContent(3, "E800030B", pcsg.Seq));
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，E803030D 批量获取已存在路由的从节点操作信息
        public class PcsgE803030DDown : Pcsg_base
        {
            /// <summary>
            /// Window query under E803030D with the X4 start index.
            /// </summary>
            public static PcsgE803030DDown Create(int startIndex, byte nodeCount)
            {
                var pcsg = new PcsgE803030DDown()
                {
                    Seq = Pfc++
                };
                var classProtocol = Common_InitialClassProtocol(3, "E803030D", pcsg.Seq);
                var dt = classProtocol.ClassSendFrameInSC.ClassDTByAFNDI;

                dt.Struct_03_E803030D_DnObj =
                    new ClassDTByAFNDI.Struct_03_E803030D_Dn
                    {
                        StartIndex = SdkCommon.HexStringToBuffer(startIndex.ToString("X4"), 16),
                        NodeCount = nodeCount
                    };
                pcsg.Data = (classProtocol.GetData().ToArray());
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，NB采控器查询模组温度信息
        public class PcsgE8000390Down : Pcsg_base
        {
            /// <summary>
            /// No-body E8000390 query.
            /// </summary>
            public static PcsgE8000390Down Create()
            {
                PcsgE8000390Down pcsg = new PcsgE8000390Down
                {
                    Seq = Pfc++
                };

                pcsg.Data = Common_BuildNoDIContent(3, "E8000390", pcsg.Seq);
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，切换到指定频段
        public class PcsgE8020490Down : Pcsg_base
        {
            /// <summary>
            /// Sends the single band byte as the E8020490 body.
            /// </summary>
            public static PcsgE8020490Down Create(byte band)
            {
                var pcsg = new PcsgE8020490Down()
                {
                    Seq = Pfc++
                };
                var classProtocol = Common_InitialClassProtocol(4, "E8020490", pcsg.Seq);
                var dt = classProtocol.ClassSendFrameInSC.ClassDTByAFNDI;
                dt.Struct_04_E8020490_DnObj = new ClassDTByAFNDI.Struct_04_E8020490_Dn
                {
                    Band = band
                };
                pcsg.Data = classProtocol.GetData().ToArray();
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，设置主节点PLC频段
        public class PcsgE8020401Down : Pcsg_base
        {
            /// <summary>
            /// Converts the address as given into the CCO field, with no byte reversal.
            /// </summary>
            public static PcsgE8020401Down Create(string address)
            {
                var pcsg = new PcsgE8020401Down()
                {
                    Seq = Pfc++
                };
                var classProtocol = Common_InitialClassProtocol(4, "E8020401", pcsg.Seq);
                var dt = classProtocol.ClassSendFrameInSC.ClassDTByAFNDI;
                dt.Struct_04_E8020401_DnObj = new ClassDTByAFNDI.Struct_04_E8020401_Dn
                {
                    CCO = SdkCommon.HexStringToBuffer(address, 16)
                };
                pcsg.Data = classProtocol.GetData().ToArray();
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，设置主节点路由工作模式
        public class PcsgE8020404Down : Pcsg_base
        {
            /// <summary>
            /// Sends the single flag byte as the E8020404 body.
            /// </summary>
            public static PcsgE8020404Down Create(byte flag)
            {
                var pcsg = new PcsgE8020404Down()
                {
                    Seq = Pfc++
                };
                var classProtocol = Common_InitialClassProtocol(4, "E8020404", pcsg.Seq);
                var dt = classProtocol.ClassSendFrameInSC.ClassDTByAFNDI;
                dt.Struct_04_E8020404_DnObj = new ClassDTByAFNDI.Struct_04_E8020404_Dn
                {
                    Flag = flag
                };
                pcsg.Data = classProtocol.GetData().ToArray();
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，设置从节点最大允许文件到达升级时间
        public class PcsgE8020405Down : Pcsg_base
        {
            /// <summary>
            /// Create takes no parameters, so the E8020405 frame carries no value from the caller,
            /// only the DI.
            /// </summary>
            public static PcsgE8020405Down Create()
            {
                PcsgE8020405Down pcsg = new PcsgE8020405Down()
                {
                    Seq = Pfc++
                };
                pcsg.Data = (Common_BuildNoDIContent(4, "E8020405", pcsg.Seq));
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，设置从节点升级启动时间
        public class PcsgE8020406Down : Pcsg_base
        {
            /// <summary>
            /// Likewise parameterless, under E8020406.
            /// </summary>
            public static PcsgE8020406Down Create()
            {
                PcsgE8020406Down pcsg = new PcsgE8020406Down()
                {
                    Seq = Pfc++
                };
                pcsg.Data = (Common_BuildNoDIContent(4, "E8020406", pcsg.Seq));
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，E8000704 读从节点升级状态
        public class PcsgE8000704Down : Pcsg_base
        {
            /// <summary>
            /// No-body E8000704 query with the number 7.
            /// </summary>
            public static PcsgE8000704Down Create()
            {
                PcsgE8000704Down pcsg = new PcsgE8000704Down()
                {
                    Seq = Pfc++
                };
                pcsg.Data = Common_BuildNoDIContent(7, "E8000704", pcsg.Seq);
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，E8030705 主节点查询从节点升级过程传输状态
        /// <summary>
        /// 主节点查询从节点升级过程传输状态
        /// </summary>
        public class PcsgE8030705Down : Pcsg_base
        {
            /// <summary>
            /// No-body E8030705 query.
            /// </summary>
            public static PcsgE8030705Down Create()
            {
                PcsgE8030705Down pcsg = new PcsgE8030705Down()
                {
                    Seq = Pfc++
                };
                pcsg.Data = Common_BuildNoDIContent(7, "E8030705", pcsg.Seq);
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，E8000703 中继中断通讯
        public class PcsgE8000703Down : Pcsg_base
        {
            /// <summary>
            /// No-body E8000703 frame.
            /// </summary>
            public static PcsgE8000703Down Create()
            {
                PcsgE8000703Down pcsg = new PcsgE8000703Down()
                {
                    Seq = Pfc++
                };
                pcsg.Data = Common_BuildNoDIContent(7, "E8000703", pcsg.Seq);
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，E8020701   文件传输请求
        public class PcsgE8020701Down : Pcsg_base
        {
            /// <summary>
            /// Sends a file-transfer request built from the caller's struct.
            /// </summary>
            public static PcsgE8020701Down Create(ClassDTByAFNDI.Struct_07_E8020701_Dn struct_07_E8020701_Dn)
            {
                // Seq is a fixed value rather than Pfc, so every E8020701 frame carries the same
                // number and Pfc is left unchanged.
                PcsgE8020701Down pcsg = new PcsgE8020701Down()
                {
                    Seq = 0x54
                };
                var classProtocol = Common_InitialClassProtocol(7, "E8020701", pcsg.Seq);
                ClassDTByAFNDI classDtAfnDi = classProtocol.ClassSendFrameInSC.ClassDTByAFNDI;
                // The seven fields are copied into a new struct instead of attaching the caller's
                // object.
                classDtAfnDi.Struct_07_E8020701_DnObj = new ClassDTByAFNDI.Struct_07_E8020701_Dn
                {
                    FileProperty = struct_07_E8020701_Dn.FileProperty,
                    FileId = struct_07_E8020701_Dn.FileId,
                    DestinationAddress = struct_07_E8020701_Dn.DestinationAddress,
                    FileSegmentNum = struct_07_E8020701_Dn.FileSegmentNum,
                    FileSize = struct_07_E8020701_Dn.FileSize,
                    FileVerify = struct_07_E8020701_Dn.FileVerify,
                    FileSendTimeOut = struct_07_E8020701_Dn.FileSendTimeOut
                };
                pcsg.Data = classProtocol.GetData().ToArray();
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，E8020702 文件传输内容
        public class PcsgE8020702Down : Pcsg_base
        {
            public static PcsgE8020702Down Create(ClassDTByAFNDI.Struct_07_E8020702_Dn struct_07_E8020702_Dn)
            {
                // Also a fixed sequence value, different from the one used by E8020701; Pfc is
                // untouched.
                PcsgE8020702Down pcsg = new PcsgE8020702Down()
                {
                    Seq = 0x56
                };
                var classProtocol = Common_InitialClassProtocol(7, "E8020702", pcsg.Seq);
                ClassDTByAFNDI classDtAfnDi = classProtocol.ClassSendFrameInSC.ClassDTByAFNDI;
                // Segment index, length, content and check are copied into a new body, one field
                // at a time.
                classDtAfnDi.Struct_07_E8020702_DnObj = new ClassDTByAFNDI.Struct_07_E8020702_Dn
                {
                    FileSegmentIndex = struct_07_E8020702_Dn.FileSegmentIndex,
                    FileSegmentLength = struct_07_E8020702_Dn.FileSegmentLength,
                    FileSegmentContent = struct_07_E8020702_Dn.FileSegmentContent,
                    FileSegmentVerify = struct_07_E8020702_Dn.FileSegmentVerify
                };
                pcsg.Data = classProtocol.GetData().ToArray();
                return pcsg;
            }
        }
        #endregion


        #region 下行报文，E8031011 查询载波模块版本信息
        public class PcsgE8031011Down : Pcsg_base
        {
            /// <summary>
            /// No-body E8031011 query.
            /// </summary>
            public static PcsgE8031011Down Create()
            {
                PcsgE8031011Down pcsg = new PcsgE8031011Down()
                {
                    Seq = Pfc++
                };
                // 16 is 0x10, the third byte of E8031011.
                pcsg.Data = (Common_BuildNoDIContent(16, "E8031011", pcsg.Seq));
                return pcsg;
            }
        }
        #endregion

        #region 下行报文，00F1F1 确认或否认确认
        /// <summary>
        /// Builds the 376.2 acknowledgment: F1 to confirm, or F2 to deny with an error status word.
        /// </summary>
        public class P3762_Afn00F1_Afn00F2_ConfirmOrDeny_down : P3762_base
        {
            /// <summary>
            /// Confirm and ErrorStatus are stored in both branches, though ErrorStatus is encoded
            /// only when confirm is false.
            /// </summary>
            public bool Confirm;
            public string ErrorStatus;

            /// <summary>
            /// Uses the caller's pid rather than Pfc, and the PCResponse control value instead of
            /// the PCSendActive used by the other 376.2 builders.
            /// </summary>
            public static P3762_Afn00F1_Afn00F2_ConfirmOrDeny_down Create(byte pid, bool confirm, string errorStatus)
            {
                P3762_Afn00F1_Afn00F2_ConfirmOrDeny_down pro = new P3762_Afn00F1_Afn00F2_ConfirmOrDeny_down() { Pid = pid };
                ProtocolDll protocol3762 = new ProtocolDll();
                pro.Confirm = confirm;
                pro.ErrorStatus = errorStatus;
                byte[] buff = null;
                // Each branch fills only its own body member on the ProtocolDll, and the Fn passed
                // matches that member.
                if (confirm)
                {
                    protocol3762.StuAFN00F1Down = new ProtocolDll.AFN00F1();
                    buff = protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCResponse, 0x03, null, null, AFN00H_CMD.AFN, AFN00H.F1, protocol3762, 0, 0, pro.Pid).ToArray();
                }
                else
                {
                    protocol3762.StuAFN00F2Down = new ProtocolDll.AFN00F2();
                    // Convert.ToInt32 reads decimal text: "15" gives 15 and null gives 0, while ""
                    // or "0x0F" throws FormatException.
                    protocol3762.StuAFN00F2Down.ErrorStatusWord = Convert.ToInt32(errorStatus);
                    buff = protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCResponse, 0x03, null, null, AFN00H_CMD.AFN, AFN00H.F2, protocol3762, 0, 0, pro.Pid).ToArray();
                }
                pro.Data = buff;
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN=03H，F1请求查询节点消息
        public class P3762_AFN03F1_down : P3762_base
        {
            /// <summary>
            /// The protocol3762.Protocol_FormatFrame376_2 calls below take AFN then Fn as the fifth
            /// and sixth arguments. Here that is AFN 03H, F1. Two null addresses with the flag 0
            /// mean no address field.
            /// </summary>
            public static P3762_AFN03F1_down Create()
            {
                // Pid comes from the shared Pfc, so P3762 and Pcsg frames draw their numbers from
                // a single sequence.
                var pro = new P3762_AFN03F1_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll();
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN03H_CMD.AFN, AFN03H.F1, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文 AFN=01H 复位
        public class P3762_AFN01F2_down : P3762_base
        {
            /// <summary>
            /// Request with no body, using the literals 0x01 and 0x02 in the AFN and Fn positions
            /// instead of enum constants.
            /// </summary>
            public static P3762_AFN01F2_down Create()
            {
                var pro = new P3762_AFN01F2_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll();
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, 0x01, 0x02, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文 AFN=01H
        public class P3762_Afn01F1_down : P3762_base
        {
            /// <summary>
            /// The same no-body call with Fn 0x01.
            /// </summary>
            public static P3762_Afn01F1_down Create()
            {
                var pro = new P3762_Afn01F1_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll();
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, 0x01, 0x01, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN=01H，F3 硬件初始化
        public class P3762_AFN01F3_down : P3762_base
        {
            /// <summary>
            /// The same no-body call with Fn 0x03.
            /// </summary>
            public static P3762_AFN01F3_down Create()
            {
                var pro = new P3762_AFN01F3_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll();
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, 0x01, 0x03, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN=02H  报文转发
        public class P3762_AFN02F1_down : P3762_base
        {
            /// <summary>
            /// Forwards b to a station through the main node, with both converted addresses placed
            /// in the frame.
            /// </summary>
            public static P3762_AFN02F1_down Create(string CcoMac, string StaMac, byte ProtocolType, byte[] b)
            {
                var pro = new P3762_AFN02F1_down() { Pid = Pfc++ };

                var tmpCcoMac = SdkCommon.HexStringToBuffer(CcoMac, 16);
                // Array.Reverse flips the converted bytes in place: if CcoMac converts to 11 22 33
                // 44 55 66, the frame carries 66 55 44 33 22 11. The same is done to StaMac below.
                Array.Reverse(tmpCcoMac);
                var tmpStaMac = SdkCommon.HexStringToBuffer(StaMac, 16);
                Array.Reverse(tmpStaMac);

                // MessageLength is b.Length cast to byte, so a 300-byte message would be recorded
                // as 44; a null b throws at b.Length.
                var protocol3762 = new ProtocolDll
                {
                    StuAFN02F1Down = new ProtocolDll.AFN02F1Down
                    {
                        CommuType = ProtocolType,
                        MessageLength = (byte)(b.Length),
                        ByteArrayMessageData = b
                    }
                };
                // Both address arrays and the flag 1 put an address field in the frame, unlike the
                // null, null, 0 calls elsewhere in this section.
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, tmpCcoMac, tmpStaMac, AFN02H_CMD.AFN, 1, protocol3762, 0, 1, pro.Pid).ToArray());

                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN=03H，F2请求主节点通道和无线公网通信模块在线运行状态
        public class P3762_AFN03F2_down : P3762_base
        {
            /// <summary>
            /// No-body AFN 03H F2 request.
            /// </summary>
            public static P3762_AFN03F2_down Create()
            {
                var pro = new P3762_AFN03F2_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll();
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN03H_CMD.AFN,
                    AFN03H.F2, protocol3762, 0, 0, pro.Pid).ToArray());

                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN=03H，F3主节点地址
        public class P3762_AFN03F3_down : P3762_base
        {
            /// <summary>
            /// Sends startNodePoint and nodeNumber as the F3 body, unchanged.
            /// </summary>
            public static P3762_AFN03F3_down Create(byte startNodePoint, byte nodeNumber)
            {
                var pro = new P3762_AFN03F3_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFN03F3Down = new ProtocolDll.AFN03F3Down
                    {
                        StartNodePoint = startNodePoint,
                        NodeNumber = nodeNumber
                    }
                };
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN03H_CMD.AFN, AFN03H.F3, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN=03H，F4集中器主节点厂商代码和版本信息
        public class P3762_AFN03F4_down : P3762_base
        {
            /// <summary>
            /// No-body AFN 03H F4 request.
            /// </summary>
            public static P3762_AFN03F4_down Create()
            {
                var pro = new P3762_AFN03F4_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll();
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN03H_CMD.AFN, AFN03H.F4, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFNF3H，F48 查询集中器与中心站通道检测
        public class P3762_AFNF3F48_down : P3762_base
        {
            /// <summary>
            /// No-body AFN F3H F48 request.
            /// </summary>
            public static P3762_AFNF3F48_down Create()
            {
                var pro = new P3762_AFNF3F48_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll();
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFNF3H_CMD.AFN, AFNF3H.F48, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，EAFNF3H，F49查询集中器GPRS模块状态
        public class P3762_AFNF3F49_down : P3762_base
        {
            public static P3762_AFNF3F49_down Create()
            {
                var pro = new P3762_AFNF3F49_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll();
                // 0x31 is 49, the F49 of the region label, written as a literal rather than an
                // enum constant.
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFNF3H_CMD.AFN, 0x31, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFNF5H，F48 网络模式切换
        public class P3762_AFNF5F48_down : P3762_base
        {
            /// <summary>
            /// Puts the caller's BandSendPower list into an AFNF5F48Down body.
            /// </summary>
            public static P3762_AFNF5F48_down Create(List<byte> BandSendPower)
            {
                var pro = new P3762_AFNF5F48_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFNF5F48Down =
                        new ProtocolDll.AFNF5F48Down
                        {
                            BandSendPower = BandSendPower
                        }
                };
                // 0xF5 and 0x30 (48) are the literal AFN and Fn values.
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, 0xF5, 0x30, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFNF5H，F49频段设置
        public class P3762_AFNF5F49_down : P3762_base
        {
            /// <summary>
            /// Fills the same AFNF5F48Down body as the F48 builder but sends Fn 0x31.
            /// </summary>
            public static P3762_AFNF5F49_down Create(List<byte> BandSendPower)
            {
                var pro = new P3762_AFNF5F49_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFNF5F48Down =
                        new ProtocolDll.AFNF5F48Down
                        {
                            BandSendPower = BandSendPower
                        }
                };
                // 0x31 is 49, so this frame differs from the F48 one only in Fn.
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, 0xF5,
                    0x31, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFNF5H，F52 终端资产号设置
        public class P3762_AFNF5F52_down : P3762_base
        {
            /// <summary>
            /// Carries AssetNumber as a string in the F52 body.
            /// </summary>
            public static P3762_AFNF5F52_down Create(string AssetNumber)
            {
                var pro = new P3762_AFNF5F52_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFNF5F52Down =
                        new ProtocolDll.AFNF5F52Down
                        {
                            AssetNumber = AssetNumber
                        }
                };
                // 0x34 is 52, matching F52.
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, 0xF5,
                    0x34, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion
        #region 下行报文，AFNF5H，F54 电能表资产号自动匹配
        public class P3762_AFNF5F54_down : P3762_base
        {
            /// <summary>
            /// Carries the MAC string in the F54 body.
            /// </summary>
            public static P3762_AFNF5F54_down Create(string MAC)
            {
                var pro = new P3762_AFNF5F54_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFNF5F54Down =
                        new ProtocolDll.AFNF5F54Down
                        {
                            MACAddress = MAC
                        }
                };
                // 0x36 is 54, matching F54.
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, 0xF5,
                    0x36, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN=03H，F5请求集中器在抄从节点状态 
        public class P3762_AFN03F5_down : P3762_base
        {
            /// <summary>
            /// No-body AFN 03H F5 request.
            /// </summary>
            public static P3762_AFN03F5_down Create()
            {
                var pro = new P3762_AFN03F5_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll();
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN03H_CMD.AFN,
                    AFN03H.F5, protocol3762, 0, 0, pro.Pid).ToArray());

                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN=03H，F6请求在线操作时长
        public class P3762_AFN03F6_down : P3762_base
        {
            /// <summary>
            /// Sends durationTime as the F6 body.
            /// </summary>
            public static P3762_AFN03F6_down Create(byte durationTime)
            {
                var pro = new P3762_AFN03F6_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFN03F6Down = new ProtocolDll.AFN03F6Down
                    {
                        DurationTime = durationTime
                    }
                };
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN03H_CMD.AFN,
                    AFN03H.F6, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN=03H，F7请求集中器产品序列号
        public class P3762_AFN03F7_down : P3762_base
        {
            /// <summary>
            /// No-body AFN 03H F7 request.
            /// </summary>
            public static P3762_AFN03F7_down Create()
            {
                var pro = new P3762_AFN03F7_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll();
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN03H_CMD.AFN,
                    AFN03H.F7, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN=03H，F8请求电能表在线状态
        public class P3762_AFN03F8_down : P3762_base
        {
            /// <summary>
            /// No-body AFN 03H F8 request.
            /// </summary>
            public static P3762_AFN03F8_down Create()
            {
                var pro = new P3762_AFN03F8_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll();
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN03H_CMD.AFN,
                    AFN03H.F8, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN=03H，F9转发模块测试报文
        public class P3762_AFN03F9_down : P3762_base
        {
            /// <summary>
            /// Wraps a test message together with its communication type.
            /// </summary>
            public static P3762_AFN03F9_down Create(byte byCommuType, byte[] byteArrayMessageData)
            {
                var pro = new P3762_AFN03F9_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFN03F9Down = new ProtocolDll.AFN03F9Down { CommuType = byCommuType, ByteArrayMessageData = byteArrayMessageData }
                };
                // MessageLength is set only for a non-null array, so a null message leaves it at
                // the body's default. A 256-byte message would be recorded as 0.
                if (byteArrayMessageData != null)
                {
                    protocol3762.StuAFN03F9Down.MessageLength = (byte)(byteArrayMessageData.Length);
                }
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN03H_CMD.AFN, AFN03H.F9, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN=03H，F10请求主节点上次恢复出厂时间
        /// <summary>
        /// 请求主节点上次恢复出厂时间
        /// </summary>
        public class P3762_AFN03F10_down : P3762_base
        {
            /// <summary>
            /// No-body AFN 03H F10 request.
            /// </summary>
            public static P3762_AFN03F10_down Create()
            {
                var pro = new P3762_AFN03F10_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll();
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN03H_CMD.AFN,
                    AFN03H.F10, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN=03H，F11
        public class P3762_AFN03F11_down : P3762_base
        {
            /// <summary>
            /// Sends one AFN function code byte as the F11 body.
            /// </summary>
            public static P3762_AFN03F11_down Create(byte bAFNFunctionCode)
            {
                var pro = new P3762_AFN03F11_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFN03F11Down = new ProtocolDll.AFN03F11Down
                    {
                        AfnFunctionCode = bAFNFunctionCode
                    }
                };
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN03H_CMD.AFN,
                    AFN03H.F11, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，03F12请求集中器下接口信息
        public class P3762_Afn03F12_down : P3762_base
        {
            /// <summary>
            /// No-body AFN 03H F12 request.
            /// </summary>
            public static P3762_Afn03F12_down Create()
            {
                var pro = new P3762_Afn03F12_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll();
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN03H_CMD.AFN,
                    AFN03H.F12, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，03F16请求在线节点设备ID
        public class P3762_Afn03F16_down : P3762_base
        {
            /// <summary>
            /// No-body AFN 03H F16 request.
            /// </summary>
            public static P3762_Afn03F16_down Create()
            {
                var pro = new P3762_Afn03F16_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll();
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN03H_CMD.AFN,
                    AFN03H.F16, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，03F17请求集中器运行状态字
        /// <summary>
        /// 请求集中器运行状态字
        /// </summary>
        public class P3762_Afn03F17_down : P3762_base
        {
            /// <summary>
            /// No-body AFN 03H F17 request.
            /// </summary>
            public static P3762_Afn03F17_down Create()
            {
                var pro = new P3762_Afn03F17_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll();
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN03H_CMD.AFN,
                    AFN03H.F17, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，F18 请求网络拓扑变化上报标识
        public class P3762_Afn03F18_down : P3762_base
        {
            /// <summary>
            /// No-body AFN 03H F18 request.
            /// </summary>
            public static P3762_Afn03F18_down Create()
            {
                var pro = new P3762_Afn03F18_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll();
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN03H_CMD.AFN,
                    AFN03H.F18, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }

        #endregion


        #region 下行报文，AFN=03H，F100请求采集器状态
        /// <summary>
        /// 请求采集器状态
        /// </summary>
        public class P3762_Afn03F100_down : P3762_base
        {
            /// <summary>
            /// No-body AFN 03H F100 request.
            /// </summary>
            public static P3762_Afn03F100_down Create()
            {
                var pro = new P3762_Afn03F100_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll();
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN03H_CMD.AFN,
                    AFN03H.F100, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN04H，F1 主节点同时发现从节点
        public class P3762_AFN04F1_down : P3762_base
        {
            /// <summary>
            /// Sends durationTime as the AFN 04H F1 body.
            /// </summary>
            public static P3762_AFN04F1_down Create(byte durationTime)
            {
                var pro = new P3762_AFN04F1_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFN04F1Down = new ProtocolDll.AFN04F1Down
                    {
                        DurationTime = durationTime
                    }
                };
                // AFN 0x04 and Fn 0x1 are written as literals.
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, 0x04,
                    0x1, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，主节点停止同时发现从节点
        public class P3762_AFN04F2_down : P3762_base
        {
            /// <summary>
            /// No-body AFN 04H F2 frame.
            /// </summary>
            public static P3762_AFN04F2_down Create()
            {
                var pro = new P3762_AFN04F2_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll();
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, 0x04,
                    0x2, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，20AH，主节点通知资产号
        public class P3762_AFN04F3_down : P3762_base
        {
            /// <summary>
            /// Sends rate, destination address string, communication type and message in the F3
            /// body.
            /// </summary>
            public static P3762_AFN04F3_down Create(byte rate, string desAddr, byte byCommuType,
                byte[] byteArrayMessageData)
            {
                var pro = new P3762_AFN04F3_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFN04F3Down = new ProtocolDll.AFN04F3Down
                    {
                        Rate = rate,
                        DesAddr = desAddr,
                        CommuType = byCommuType,
                        ByteArrayMessageData = byteArrayMessageData
                    }
                };
                // Same null guard as F9: MessageLength stays at its default when the message is
                // null.
                if (byteArrayMessageData != null)
                {
                    protocol3762.StuAFN04F3Down.MessageLength = (byte)(byteArrayMessageData.Length);
                }
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, 0x04,
                    0x3, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN=05H，F1请求删除指定从节点
        public class P3762_AFN05F1_down : P3762_base
        {
            /// <summary>
            /// Sends one address string in the AFN 05H F1 body; no byte reversal happens here.
            /// </summary>
            public static P3762_AFN05F1_down Create(string address)
            {
                var pro = new P3762_AFN05F1_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFN05F1Down = new ProtocolDll.AFN05F1Down { StrAddress = address }
                };
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, 0x05, 0x01, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN=05H，F2请求使能/禁止主动注册
        public class P3762_AFN05F2_down : P3762_base
        {
            /// <summary>
            /// Sends the enable byte as the F2 body.
            /// </summary>
            public static P3762_AFN05F2_down Create(byte enable)
            {
                var pro = new P3762_AFN05F2_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFN05F2Down = new ProtocolDll.AFN05F2Down { Enable = enable }
                };
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, 0x05,
                    0x02, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN=05H，F3激活主动注册
        public class P3762_Afn05F3_down : P3762_base
        {
            /// <summary>
            /// Carries a control word and the packet content.
            /// </summary>
            public static P3762_Afn05F3_down Create(byte controlWord, byte[] byteArrayPacketContent)
            {
                var pro = new P3762_Afn05F3_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFN05F3Down = new ProtocolDll.AFN05F3Down
                    {
                        ControlWord = controlWord,
                        ByteArrayPacketContent = byteArrayPacketContent
                    }
                };
                // PacketLen is set only for non-null content, cast to byte, so 256 bytes would be
                // recorded as 0.
                if (byteArrayPacketContent != null)
                {
                    protocol3762.StuAFN05F3Down.PacketLen = (byte)(byteArrayPacketContent.Length);
                }
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, 0x05,
                    0x3, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN=05H，F4主节点点名查询超时时间
        public class P3762_Afn05F4_down : P3762_base
        {
            /// <summary>
            /// Sends overTime as the F4 body.
            /// </summary>
            public static P3762_Afn05F4_down Create(byte overTime)
            {
                var pro = new P3762_Afn05F4_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFN05F4Down = new ProtocolDll.AFN05F4Down
                    {
                        OverTime = overTime
                    }
                };
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, 0x05,
                    0x04, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN05H，F5设置主节点发射功率
        public class P3762_Afn05F5_down : P3762_base
        {
            /// <summary>
            /// Sends channel and transmitted power in the F5 body.
            /// </summary>
            public static P3762_Afn05F5_down Create(byte channel, byte transmittedPower)
            {
                var pro = new P3762_Afn05F5_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFN05F5Down = new ProtocolDll.AFN05F5Down
                    {
                        Channel = channel,
                        TransmittedPower = transmittedPower
                    }
                };
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, 0x05,
                    0x05, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN05H，F6 设置主节点工作状态
        /// <summary>
        /// 设置主节点工作状态
        /// </summary>
        public class P3762_Afn05F6_down : P3762_base
        {
            /// <summary>
            /// Sends flag as the Enable member of the F6 body.
            /// </summary>
            public static P3762_Afn05F6_down Create(byte flag)
            {
                var pro = new P3762_Afn05F6_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFN05F6Down = new ProtocolDll.AFN05F6Down
                    {
                        Enable = flag
                    }
                };
                pro.Data = protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, 0x05,
                    0x06, protocol3762, 0, 0, pro.Pid).ToArray();
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN=05H，F16设置主节点载波频段
        public class P3762_Afn05F16_down : P3762_base
        {
            /// <summary>
            /// Sends one band byte; Fn 0x10 is 16.
            /// </summary>
            public static P3762_Afn05F16_down Create(byte band)
            {
                var pro = new P3762_Afn05F16_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFN05F16Down = new ProtocolDll.AFN05F16Down
                    {
                        Band = band
                    }
                };
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, 0x05,
                    0x10, protocol3762, 0, 0, pro.Pid).ToArray());

                return pro;
            }
        }
        #endregion

        #region 下行报文，05F17 主节点设置下级节点允许接入数量
        /// <summary>
        /// 主节点设置下级节点允许接入数量
        /// </summary>
        public class P3762_Afn05F17_down : P3762_base
        {
            /// <summary>
            /// Sends modulationManner and channelNum; Fn 0x11 is 17.
            /// </summary>
            public static P3762_Afn05F17_down Create(byte modulationManner, byte channelNum)
            {
                var pro = new P3762_Afn05F17_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFN05F17Down = new ProtocolDll.AFN05F17Down
                    {
                        modulationManner = modulationManner,
                        channelNum = channelNum
                    }
                };
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, 0x05, 0x11, protocol3762, 0, 0, pro.Pid).ToArray());

                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN05H,F18 双模集中器模块运行工作方式
        public class P3762_Afn05F18_down : P3762_base
        {
            /// <summary>
            /// Sends the dual-mode network byte; Fn 0x12 is 18.
            /// </summary>
            public static P3762_Afn05F18_down Create(byte DualModeNetManner)
            {
                var pro = new P3762_Afn05F18_down() { Pid = Pfc++ };
                var protocol3762 = new ProtocolDll
                {
                    StuAFN05F18Down = new ProtocolDll.AFN05F18Down
                    {
                        DualModeNetManner = DualModeNetManner
                    }
                };
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, 0x05,
                    0x12, protocol3762, 0, 0, pro.Pid).ToArray());

                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN05H F100
        public class P3762_Afn05F100_down : P3762_base
        {
            /// <summary>
            /// Sends a field-intensity threshold byte; Fn 0x64 is 100.
            /// </summary>
            public static P3762_Afn05F100_down Create(byte fieldIntensityThreshold)
            {
                var pro = new P3762_Afn05F100_down() { Pid = Pfc++ };
               
                var protocol3762 = new ProtocolDll
                {
                    StuAFN05F100Down = new ProtocolDll.AFN5F100Down { FieldIntensityThreshold = fieldIntensityThreshold }
                };
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, 0x05,
                    0x64, protocol3762, 0, 0, pro.Pid).ToArray());

                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN=05H F101设置采集器时钟
        public class P3762_Afn05F101_down : P3762_base
        {
            /// <summary>
            /// Takes each time field as a byte already in BCD, so the caller encodes 59 seconds as
            /// 0x59. Nothing here converts or range-checks the values.
            /// </summary>
            public static P3762_Afn05F101_down Create(byte byteBCDYear, byte byteBCDMon, byte byteBCDDay, byte byteBCDHour, byte byteBCDMin, byte byteBCDSec)
            {
                var pro = new P3762_Afn05F101_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFN05F101Down = new ProtocolDll.AFN5F101Down
                    {
                        BcdYear = byteBCDYear,
                        BcdMonth = byteBCDMon,
                        BcdDay = byteBCDDay,
                        BcdHour = byteBCDHour,
                        BcdMinute = byteBCDMin,
                        BcdSecond = byteBCDSec
                    }
                };
                // Fn 0x65 is 101.
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, 0x05,
                    0x65, protocol3762, 0, 0, pro.Pid).ToArray());

                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN10H，F1对集中器的命令应答
        public class P3762_AFN10F1_down : P3762_base
        {
            /// <summary>
            /// No-body AFN 10H F1 request.
            /// </summary>
            public static P3762_AFN10F1_down Create()
            {
                var pro = new P3762_AFN10F1_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll();
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN10H_CMD.AFN, AFN10H.F1, protocol3762, 0, 0, pro.Pid).ToArray());

                return pro;
            }
        }
        #endregion

        #region 下行报文，10H，F2上报未注册的从节点
        public class P3762_AFN10F2_down : P3762_base
        {
            /// <summary>
            /// Sends nodeBegin and sendFrameCount as given.
            /// </summary>
            public static P3762_AFN10F2_down Create(int nodeBegin, int sendFrameCount)
            {
                var pro = new P3762_AFN10F2_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFN10F2Down = new ProtocolDll.AFN10F2Down
                    {
                        NodeBegin = nodeBegin,
                        SendFrameCount = sendFrameCount
                    }
                };
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN10H_CMD.AFN, AFN10H.F2, protocol3762, 0, 0, pro.Pid).ToArray());

                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN10H，F3表示停止上送新增节点，清除缓存
        /// <summary>
        /// 表示停止上送新增节点，清除缓存
        /// </summary>
        public class P3762_Afn10F3_down : P3762_base
        {
            /// <summary>
            /// Sends one slave node address string in the F3 body.
            /// </summary>
            public static P3762_Afn10F3_down Create(string slaveNodeAddr)
            {
                var pro = new P3762_Afn10F3_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFN10F3Down =
                        new ProtocolDll.AFN10F3Down
                        {
                            SlaveNodeAddr = slaveNodeAddr
                        }
                };
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN10H_CMD.AFN,
                    AFN10H.F3, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN10H，F4主节点主动将自己从网络中退网
        public class P3762_Afn10F4_down : P3762_base
        {
            /// <summary>
            /// No-body AFN 10H F4 frame.
            /// </summary>
            public static P3762_Afn10F4_down Create()
            {
                var pro = new P3762_Afn10F4_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll();
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN10H_CMD.AFN,
                    AFN10H.F4, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN10H，F5
        public class P3762_Afn10F5_down : P3762_base
        {
            /// <summary>
            /// Sends a slave node number and the total slave count.
            /// </summary>
            public static P3762_Afn10F5_down Create(int nSlaveNodeNo, int totalSlaveNodeNum)
            {
                var pro = new P3762_Afn10F5_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFN10F5Down = new ProtocolDll.AFN10F5Down
                    {
                        SlaveNodeNO = nSlaveNodeNo,
                        TotalSlaveNodeNum = totalSlaveNodeNum
                    }
                };
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN10H_CMD.AFN, AFN10H.F5, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN10H，F6
        public class P3762_Afn10F6_down : P3762_base
        {
            /// <summary>
            /// Same two fields as F5, under Fn F6.
            /// </summary>
            public static P3762_Afn10F6_down Create(int nSlaveNodeNO, int totalSlaveNodeNum)
            {
                var pro = new P3762_Afn10F6_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFN10F6Down = new ProtocolDll.AFN10F6Down
                    {
                        SlaveNodeNO = nSlaveNodeNO,
                        TotalSlaveNodeNum = totalSlaveNodeNum
                    }
                };
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN10H_CMD.AFN,
                    AFN10H.F6, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN10H，F7
        /// <summary>
        /// 查询主节点所有从节点列表
        /// </summary>
        public class P3762_Afn10F7_down : P3762_base
        {
            /// <summary>
            /// 查询主节点所有从节点列表
            /// </summary>
            public static P3762_Afn10F7_down Create(ushort startIndex, byte count)
            {
                // Sends startIndex and count unchanged as the F7 body.
                var pro = new P3762_Afn10F7_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFN10F7Down = new ProtocolDll.AFN10F7Down
                    {
                        SlaveNodeStartNo = startIndex,
                        SlaveNodeNum = count
                    }
                };
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN10H_CMD.AFN,
                    AFN10H.F7, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN10H，F9
        /// <summary>
        /// 查询最大支持的从节点数
        /// </summary>
        public class P3762_Afn10F9_down : P3762_base
        {
            /// <summary>
            /// No-body AFN 10H F9 request.
            /// </summary>
            public static P3762_Afn10F9_down Create()
            {
                var pro = new P3762_Afn10F9_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll();
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN10H_CMD.AFN, AFN10H.F9, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN10H，F20
        public class P3762_Afn10F20_down : P3762_base
        {
            /// <summary>
            /// Window request: start number and count as given.
            /// </summary>
            public static P3762_Afn10F20_down Create(ushort startIndex, byte count)
            {
                var pro = new P3762_Afn10F20_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFN10F20Down =
                        new ProtocolDll.AFN10F20Down
                        {
                            NodeStartNo = startIndex,
                            NodeNumber = count
                        }
                };
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN10H_CMD.AFN, AFN10H.F20, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN10H，F21
        /// <summary>
        /// 读取指定从节点详细信息
        /// </summary>
        public class P3762_Afn10F21_down : P3762_base
        {
            /// <summary>
            /// Window request with the same two fields, under F21.
            /// </summary>
            public static P3762_Afn10F21_down Create(ushort startIndex, byte count)
            {
                var pro = new P3762_Afn10F21_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFN10F21Down =
                        new ProtocolDll.AFN10F21Down
                        {
                            NodeStartNo = startIndex,
                            NodeNumber = count
                        }
                };
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN10H_CMD.AFN, AFN10H.F21, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN10H，F31读取在网络中从节点数量
        /// <summary>
        /// AFN=10H,F31 读取在网络中从节点数量
        /// </summary>
        public class P3762_Afn10F31_down : P3762_base
        {
            /// <summary>
            /// The start number is Int16, so it ranges up to 32767, unlike the ushort starts of the
            /// neighbouring windows.
            /// </summary>
            public static P3762_Afn10F31_down Create(Int16 shNodeStartNo, byte nNodeNumber)
            {
                var pro = new P3762_Afn10F31_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFN10F31Down =
                        new ProtocolDll.AFN10F31Down
                        {
                            NodeStartNo = shNodeStartNo,
                            NodeNumber = nNodeNumber
                        }
                };
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN10H_CMD.AFN, AFN10H.F31, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN10H，F40将从节点在线列表中设备类型为变送终端的模块设置为需要中继
        public class P3762_Afn10F40_down : P3762_base
        {
            /// <summary>
            /// Sends device type, node address string and id type.
            /// </summary>
            public static P3762_Afn10F40_down Create(byte DeviceType, string NodeAddress, byte IdType)
            {
                var pro = new P3762_Afn10F40_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFN10F40Down =
                        new ProtocolDll.AFN10F40Down
                        {
                            DeviceType = DeviceType,
                            NodeAddress = NodeAddress,
                            IdType = IdType
                        }
                };
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN10H_CMD.AFN, AFN10H.F40, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，10F100 查询文件传输通道频段和增益
        public class P3762_Afn10F100_down : P3762_base
        {
            /// <summary>
            /// No-body AFN 10H F100 request.
            /// </summary>
            public static P3762_Afn10F100_down Create()
            {
                var pro = new P3762_Afn10F100_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll();
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN10H_CMD.AFN, AFN10H.F100, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，10F101 读取指定从节点的学习信息
        public class P3762_Afn10F101_down : P3762_base
        {
            /// <summary>
            /// Window request under F101.
            /// </summary>
            public static P3762_Afn10F101_down Create(ushort startIndex, byte count)
            {
                var pro = new P3762_Afn10F101_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFN10F101Down =
                        new ProtocolDll.AFN10F101Down
                        {
                            NodeStartNo = startIndex,
                            NodeNumber = count
                        }
                };
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN10H_CMD.AFN, AFN10H.F101, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN10F104读取节点SNR值
        public class P3762_Afn10F104_down : P3762_base
        {
            /// <summary>
            /// Window request taking int start and count, unlike the ushort and byte used by the
            /// other windows.
            /// </summary>
            public static P3762_Afn10F104_down Create(int startIndex, int count)
            {
                var pro = new P3762_Afn10F104_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFN10F104Down =
                        new ProtocolDll.AFN10F104Down
                        {
                            NodeStartNo = startIndex,
                            NodeNumber = count
                        }
                };
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN10H_CMD.AFN, AFN10H.F104, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN10H，F111
        public class P3762_Afn10F111_down : P3762_base
        {
            /// <summary>
            /// No-body AFN 10H F111 request.
            /// </summary>
            public static P3762_Afn10F111_down Create()
            {
                var pro = new P3762_Afn10F111_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll();
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN10H_CMD.AFN, AFN10H.F111, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN10H，F112
        /// <summary>
        /// 查询从节点频段信息
        /// </summary>
        public class P3762_Afn10F112_down : P3762_base
        {
            /// <summary>
            /// Window request; in this body the fields are named NodeBegin and SendFrameCount.
            /// </summary>
            public static P3762_Afn10F112_down Create(Int16 startIndex, byte count)
            {
                var pro = new P3762_Afn10F112_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFN10F112Down =
                        new ProtocolDll.AFN10F112Down
                        {
                            NodeBegin = startIndex,
                            SendFrameCount = count
                        }
                };
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN10H_CMD.AFN, AFN10H.F112, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，11F3 / 11F4
        public class P3762_Afn11F3_down : P3762_base
        {
            /// <summary>
            /// Sends a node address, a relay level and the relay addresses as strings.
            /// </summary>
            public static P3762_Afn11F3_down Create(string strNodeAddr, byte relayLevel,
                string[] strRelaySubNodeAddr)
            {
                var pro = new P3762_Afn11F3_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFN11F3Down = new ProtocolDll.AFN11F3Down
                    {
                        NodeAddr = strNodeAddr,
                        RelayLevel = relayLevel,
                        StrArrayRelaySubNodeAddr = strRelaySubNodeAddr
                    }
                };
                // AFN 0x11 and Fn 0x3 are written as literals.
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, 0x11, 0x3, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN11H，F4 请求转发接口设置工作模式
        public class P3762_Afn11F4_down : P3762_base
        {
            /// <summary>
            /// 请求转发接口设置工作模式
            /// </summary>
            public static P3762_Afn11F4_down Create(ProtocolDll.AFN11F4WORK workModel, int nRate,
                byte bitRateFormat)
            {
                // Sends work mode, rate and rate format unchanged.
                var pro = new P3762_Afn11F4_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFN11F4Down =
                        new ProtocolDll.AFN11F4Down
                        {
                            WorkModel = workModel,
                            Rate = nRate,
                            RateFormat = bitRateFormat
                        }
                };
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, 0x11,
                    0x4, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN11H，F5 设置主节点限制的最大出帧长度（bytes）
        /// <summary>
        /// 主节点首次发现模块
        /// </summary>
        public class P3762_Afn11F5_down : P3762_base
        {
            /// <summary>
            /// Sends a start time string, a duration, a retransmission time and a count of random
            /// wait slices.
            /// </summary>
            public static P3762_Afn11F5_down Create(string strStartDateTime, Int16 shDurationTime,
                byte slaveNodeRetransTime, byte randomWaitTimeSliceCount)
            {
                var pro = new P3762_Afn11F5_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFN11F5Down = new ProtocolDll.AFN11F5Down
                    {
                        StartDateTime = strStartDateTime,
                        DurationTime = shDurationTime,
                        SlaveNodeRetransTime = slaveNodeRetransTime,
                        RandomWaitTimeSliceCount = randomWaitTimeSliceCount
                    }
                };
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, 0x11,
                    0x5, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN11H，F6 查询主节点限制的最大出帧长度（bytes）
        public class P3762_Afn11F6_down : P3762_base
        {
            /// <summary>
            /// No-body AFN 11H F6 request.
            /// </summary>
            public static P3762_Afn11F6_down Create()
            {
                var pro = new P3762_Afn11F6_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll();
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, 0x11,
                    0x6, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN11H，F100
        public class P3762_Afn11F100_down : P3762_base
        {
            /// <summary>
            /// Sends networkModel; Fn 0x64 is 100.
            /// </summary>
            public static P3762_Afn11F100_down Create(int networkModel)
            {
                var pro = new P3762_Afn11F100_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll
                {
                    StuAFN11F100Down =
                        new ProtocolDll.AFN11F100Down
                        {
                            NetworkModel = networkModel
                        }
                };
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, 0x11,
                    0x64, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN11H，F101
        public class P3762_Afn11F101_down : P3762_base
        {
            /// <summary>
            /// No-body AFN 11H frame with Fn 0x65 (101).
            /// </summary>
            public static P3762_Afn11F101_down Create()
            {
                var pro = new P3762_Afn11F101_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll();
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, 0x11, 0x65, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN11H，F102查询指定节点兼容从节点标志位列表
        public class P3762_Afn11F102_down : P3762_base
        {
            /// <summary>
            /// No-body AFN 11H frame with Fn 0x66 (102).
            /// </summary>
            public static P3762_Afn11F102_down Create()
            {
                var pro = new P3762_Afn11F102_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll();
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, 0x11, 0x66, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN12H，F1从节点批量到主节点的通知
        public class P3762_Afn12F1_down : P3762_base
        {
            /// <summary>
            /// 从节点批量到主节点的通知
            /// </summary>
            public static P3762_Afn12F1_down Create()
            {
                var pro = new P3762_Afn12F1_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll();
                // Sends no body under AFN 0x12, Fn 0x1.
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, 0x12, 0x1, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN12H，F2主节点上报未注册反码应答
        public class P3762_Afn12F2_down : P3762_base
        {
            /// <summary>
            /// 主节点上报未注册反码应答
            /// </summary>
            public static P3762_Afn12F2_down Create()
            {
                var pro = new P3762_Afn12F2_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll();
                // The same no-body call with Fn 0x2.
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, 0x12, 0x2, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN12H，F3请求确认节点地址
        public class P3762_Afn12F3_down : P3762_base
        {
            /// <summary>
            /// The same no-body call with Fn 0x3.
            /// </summary>
            public static P3762_Afn12F3_down Create()
            {
                var pro = new P3762_Afn12F3_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll();
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, 0x12, 0x3, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN13H 路由数据转发
        /// <summary>
        /// 路由数据转发
        /// </summary>
        public class P3762_Afn13F1_down : P3762_base
        {
            /// <summary>
            /// Stored by Create and read when + runs; changing them afterwards takes effect only on
            /// the next +.
            /// </summary>
            public string CcoMac;
            public string StaMac;
            public int ProtocolType;
            /// <summary>
            /// Defaults to true, but Create sets it from hasAddrFieldFlag.
            /// </summary>
            public bool HasAddrField = true;
            public byte[] FrameContent = null;
            /// <summary>
            /// Copied into the frame body by + unchanged.
            /// </summary>
            public byte DelayRelativeSign;

            //操作符重载
            public static P3762_Afn13F1_down operator +(P3762_Afn13F1_down a, byte[] b)
            {
                // Both addresses are converted and reversed before HasAddrField is checked, so
                // they are processed even when the frame omits them.
                a.FrameContent = b;

                // Reversed in place as in AFN02F1, so 11 22 33 44 55 66 goes out as 66 55 44 33 22
                // 11.
                var tmpCcoMac = SdkCommon.HexStringToBuffer(a.CcoMac, 16);
                Array.Reverse(tmpCcoMac);
                var tmpStaMac = SdkCommon.HexStringToBuffer(a.StaMac, 16);
                Array.Reverse(tmpStaMac);

                // FrameLength takes b.Length as an int, with no byte cast; a null b throws
                // NullReferenceException here.
                var protocol3762 = new ProtocolDll
                {
                    StuAFN13F1Down = new ProtocolDll.AFN13F1Down
                    {
                        CommunicationType = (byte)a.ProtocolType,
                        DelayRelativeSign = a.DelayRelativeSign,
                        FrameLength = b.Length,
                        ByteArrayFrameContent = b
                    }
                };
                // true attaches both reversed addresses with flag 1; false sends null, null and 0
                // for no address field.
                if (a.HasAddrField == true)
                {
                    a.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, tmpCcoMac,
                        tmpStaMac, AFN13H_CMD.AFN, AFN13H.F1, protocol3762, 0, 1, a.Pid).ToArray());
                }
                else
                {
                    a.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN13H_CMD.AFN,
                        AFN13H.F1, protocol3762, 0, 0, a.Pid).ToArray());
                }

                // Returns the same instance, so + mutates the object Create returned.
                return a;
            }
            /// <summary>
            /// 路由数据转发
            /// </summary>
            public static P3762_Afn13F1_down Create(string ccoMac, string staMac, int protocolType,
                bool hasAddrFieldFlag, byte delayRelativeSign = 0x00)
            {
                // Records addresses, protocol type and flags; Data stays unset until a payload is
                // added with +.
                return new P3762_Afn13F1_down
                {
                    Pid = Pfc++,
                    CcoMac = ccoMac,
                    StaMac = staMac,
                    ProtocolType = protocolType,
                    HasAddrField = hasAddrFieldFlag,
                    DelayRelativeSign = delayRelativeSign
                };
            }
        }
        #endregion

        #region 下行报文，AFN14H，F1切换波特率后抄读电表
        /// <summary>
        /// 切换波特率后抄读电表报文
        /// </summary>
        public class P3762_Afn14F1_down : P3762_base
        {
            public string StaMac;
            public string CcoMac;
            public int ProtocolType;
            /// <summary>
            /// Defaults to false, and Create also defaults hasAddrFieldFlag to false.
            /// </summary>
            public bool HasAddrField = false;
            public byte[] FrameContent = null;
            public List<byte[]> ListByteAttachedNodeAddr;  //一个从节点地址
            public byte CommunicationDelayRelatedSign;
            public byte ReadSign;

            //操作符重载
            public static P3762_Afn14F1_down operator +(P3762_Afn14F1_down a, byte[] b)
            {
                // Unlike the AFN13 operator, reversal is skipped when an address converts to null
                // or empty, so the default empty ccoMac can pass through.
                a.FrameContent = b;
                byte[] tmpCcoMac = SdkCommon.HexStringToBuffer(a.CcoMac, 16);
                if (tmpCcoMac != null && tmpCcoMac.Length != 0)
                {
                    Array.Reverse(tmpCcoMac);
                }

                byte[] tmpStaMac = SdkCommon.HexStringToBuffer(a.StaMac, 16);
                if (tmpStaMac != null && tmpStaMac.Length != 0)
                {
                    Array.Reverse(tmpStaMac);
                }

                // The body carries the payload with the read sign and delay sign;
                // ListStrAttachedNodeAddr starts as a new empty list.
                ProtocolDll protocol3762 = new ProtocolDll
                {
                    StuAFN14F1Down =
                        new ProtocolDll.AFN14F1Down
                        {
                            ByteArrayPacketContent = b,
                            ReadSign = a.ReadSign,
                            CommunicationDelayRelatedSign = a.CommunicationDelayRelatedSign,
                            ListStrAttachedNodeAddr = new List<string>()
                        }
                };
                // false sends no address field (null, null, 0); true sends both reversed addresses
                // with flag 1.
                if (a.HasAddrField == false)
                {
                    a.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN14H_CMD.AFN, AFN14H.F1,
                        protocol3762, 0, 0,
                        a.Pid).ToArray());
                }
                else
                {
                    a.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, tmpCcoMac, tmpStaMac,
                        AFN14H_CMD.AFN, AFN14H.F1, protocol3762, 0, 1, a.Pid).ToArray());
                }
                return a;
            }
            /// <summary>
            /// 切换波特率后抄读电表
            /// </summary>
            public static P3762_Afn14F1_down Create(byte readSign, string staMac, int type,
                List<byte[]> listByteAttachedNodeAddr, bool hasAddrFieldFlag = false, string ccoMac = "",
                byte communicationDelayRelatedSign = 0x00)
            {
                // readSign, staMac, type and the node list are required; hasAddrFieldFlag defaults
                // to false and ccoMac to "", so a call without them builds a frame with no address
                // field.
                return new P3762_Afn14F1_down
                {
                    Pid = Pfc++,
                    StaMac = staMac,
                    ProtocolType = type,
                    ListByteAttachedNodeAddr = listByteAttachedNodeAddr,
                    HasAddrField = hasAddrFieldFlag,
                    CcoMac = ccoMac,
                    CommunicationDelayRelatedSign = communicationDelayRelatedSign,
                    ReadSign = readSign
                };
            }
        }
        #endregion

        #region 下行报文，AFN14H，F2请求主节点集中器网络抄表结果重发
        /// <summary>
        /// 请求主节点集中器网络抄表结果重发
        /// </summary>
        public class P3762_AFN14F2_down : P3762_base
        {
            /// <summary>
            /// 请求主节点集中器网络抄表结果重发
            /// </summary>
            public static P3762_AFN14F2_down Create()
            {
                // No-body AFN 14H F2 request.
                var pro = new P3762_AFN14F2_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll();
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN14H_CMD.AFN, AFN14H.F2, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN14H，F3修正通信时间
        /// <summary>
        /// AFN=14H,F3修正通信时间
        /// </summary>
        public class P3762_AFN14F3_down : P3762_base
        {
            /// <summary>
            /// 修正通信时间
            /// </summary>
            public static P3762_AFN14F3_down Create(byte[] byteArrayCorrectCommunicationDataContent)
            {
                // Sends optional correction content.
                var pro = new P3762_AFN14F3_down() { Pid = Pfc++ };

                var protocol3762 = new ProtocolDll();
                // DataLen is set only for non-null, non-empty content, cast to byte (300 bytes
                // becomes 44); otherwise it keeps whatever the new ProtocolDll holds.
                if (byteArrayCorrectCommunicationDataContent != null && byteArrayCorrectCommunicationDataContent.Length != 0)
                {
                    protocol3762.StuAFN14F3Down.DataLen = (byte)byteArrayCorrectCommunicationDataContent.Length;
                }
                // The content is assigned even when it is null.
                protocol3762.StuAFN14F3Down.ByteArrayCorrectCommunicationDataContent = byteArrayCorrectCommunicationDataContent;
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN14H_CMD.AFN,
                    AFN14H.F3, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

        #region 下行报文，AFN14H，F4 设置/读取/停止集合数据项
        /// <summary>
        /// AFN=14H,F4设置集合数据项
        /// </summary>
        public class P3762_AFN14F4_down : P3762_base
        {
            /// <summary>
            /// Builds the F4 body and sends it with Fn 0x4.
            /// </summary>
            public static P3762_AFN14F4_down Create(byte dataItemType, int dataItemIdentify, byte[] byteArrayDataItemContent)
            {
                P3762_AFN14F4_down pro = new P3762_AFN14F4_down { Pid = Pfc++ };

                // dataItemIdentify is an int passed through unchanged, together with the type byte
                // and content.
                ProtocolDll protocol3762 = new ProtocolDll
                {
                    StuAFN14F4Down = new ProtocolDll.AFN14F4Down
                    {
                        DataItemType = dataItemType,
                        DataItemIdentify = dataItemIdentify,
                        ByteArrayDataItemContent = byteArrayDataItemContent
                    }
                };
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN14H_CMD.AFN, AFN14H.F4, protocol3762, 0, 0, pro.Pid).ToArray());

                return pro;
            }
        }
        #endregion


        #region  下行报文, 模块升级(静态)  ;操作符重载 A + B
        /// <summary>
        /// 模块升级(静态) 存在地址域AFNF1F1_Down
        /// </summary>
        public class P3762_AfnF1F1_down : P3762_base
        {
            /// <summary>
            /// Address strings that are read when + runs.
            /// </summary>
            public string CcoMac;
            public string StaMac;
            public int ProtocolType;
            /// <summary>
            /// Has no initializer, so it is false unless Create sets it.
            /// </summary>
            public bool HasAddrField;
            public byte[] FrameContent = null;

            //操作符重载
            public static P3762_AfnF1F1_down operator +(P3762_AfnF1F1_down a, byte[] b)
            {
                // As in the AFN13 operator, both addresses are converted and reversed before
                // HasAddrField is checked.
                a.FrameContent = b;

                var tmpCcoMac = SdkCommon.HexStringToBuffer(a.CcoMac, 16);
                Array.Reverse(tmpCcoMac);
                var tmpStaMac = SdkCommon.HexStringToBuffer(a.StaMac, 16);
                Array.Reverse(tmpStaMac);

                // SlaveNodeCount is fixed at 0, and PacketLen is b.Length as an int.
                var protocol3762 = new ProtocolDll
                {
                    StuAFNF1F1Down =
                        new ProtocolDll.AFNF1F1Down
                        {
                            ProtocolType = (byte)a.ProtocolType,
                            SlaveNodeCount = 0x00,
                            PacketLen = b.Length,
                            ByteArrayPacketContent = b
                        }
                };
                // true adds both reversed addresses with flag 1; false omits the address field.
                if (a.HasAddrField == true)
                {
                    a.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive,
                        0x03, tmpCcoMac, tmpStaMac, AFNF1H_CMD.AFN, AFNF1H.F1, protocol3762, 0, 1, a.Pid).ToArray());
                }
                else
                {
                    a.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive,
                        0x03, null, null, AFNF1H_CMD.AFN, AFNF1H.F1, protocol3762, 0, 0, a.Pid).ToArray());
                }

                return a;
            }

            /// <summary>
            /// 模块升级(静态)
            /// </summary>
            public static P3762_AfnF1F1_down Create(string ccoMac, string staMac, int protocolType,
                bool hasAddrFieldFlag)
            {
                // Records the settings; Data is built only when a payload is added with +.
                return new P3762_AfnF1F1_down
                {
                    Pid = Pfc++,
                    CcoMac = ccoMac,
                    StaMac = staMac,
                    ProtocolType = protocolType,
                    HasAddrField = hasAddrFieldFlag
                };
            }
        }
        #endregion
        #region http文件模板升级 ESL广播协议, 下行AF11F1
        /// <summary>
        /// 指定对象广播上报
        /// </summary>
        public class P3762_Afn11F1_down : P3762_base
        {
            /// <summary>
            /// Broadcasts to the listed addresses, each with an entry in the protocol type list.
            /// </summary>
            public static P3762_Afn11F1_down Create(List<string> list_address, List<byte> listProtocolType)
            {
                P3762_Afn11F1_down pro = new P3762_Afn11F1_down { Pid = Pfc++ };

                // SendNodeNum comes from the address list alone; the two lists are not compared,
                // so keeping their lengths equal is up to the caller.
                ProtocolDll protocol3762 = new ProtocolDll
                {
                    StuAFN11F1Down = new ProtocolDll.AFN11F1Down
                    {
                        SendNodeNum = list_address.Count,
                        NodeAddr = list_address.ToArray(),
                        ByteArrayTypeCommunication = listProtocolType.ToArray()
                    }
                };
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, 0x11,
                    0x1, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion
        #region http文件模板升级 ESL广播协议, 下行AFN11F2
        /// <summary>
        /// 指定对象广播退出
        /// </summary>
        public class P3762_Afn11F2_down : P3762_base
        {
            public static P3762_Afn11F2_down Create(List<string> list_address)
            {
                // Ends the broadcast for the listed addresses.
                P3762_Afn11F2_down pro = new P3762_Afn11F2_down { Pid = Pfc++ };

                // NodeNum is the address count cast to byte, so 256 addresses would be recorded as
                // 0; the caller's list object itself is stored as ListStrNodeAddr.
                ProtocolDll protocol3762 = new ProtocolDll
                {
                    StuAFN11F2Down = new ProtocolDll.AFN11F2Down
                    {
                        NodeNum = (byte)list_address.Count,
                        ListStrNodeAddr = list_address
                    }
                };
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, 0x11,
                    0x2, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion
        #region AFN15H F1 ---> 文件传输方式1
        /// <summary>
        /// 采集器文件变更
        /// </summary>
        public class P3762_Afn15F1_down : P3762_base
        {
            /// <summary>
            /// Builds one file-transfer segment from the caller's AFN15F1Down.
            /// </summary>
            public static P3762_Afn15F1_down Create(ProtocolDll.AFN15F1Down afn15F1Down)
            {
                P3762_Afn15F1_down pro = new P3762_Afn15F1_down { Pid = Pfc++ };

                // Copies each field into a new AFN15F1Down rather than attaching the caller's
                // object.
                ProtocolDll protocol3762 = new ProtocolDll
                {
                    StuAFN15F1Down = new ProtocolDll.AFN15F1Down
                    {
                        FileIdentity = afn15F1Down.FileIdentity,
                        FileAttribute = afn15F1Down.FileAttribute,
                        FileDirectives = afn15F1Down.FileDirectives,
                        FileSegmentNum = afn15F1Down.FileSegmentNum,
                        SectionIdentity = afn15F1Down.SectionIdentity,
                        SectionDataLength = afn15F1Down.SectionDataLength,
                        FileData = afn15F1Down.FileData
                    }
                };
                pro.Data = (protocol3762.Protocol_FormatFrame376_2(Control3762Enum.PCSendActive, 0x03, null, null, AFN15H_CMD.AFN,
                    AFN15H.F1, protocol3762, 0, 0, pro.Pid).ToArray());
                return pro;
            }
        }
        #endregion

    }
}
