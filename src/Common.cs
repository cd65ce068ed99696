/*
 * Turns a meter read request into a DL/T 645 request frame and checks the reply frame against it.
 * GetReadMeterContent picks the 1997 or 2007 builder from the protocol type, and each builder maps
 * a data identifier string to its P645_..._Down class. For the reply, ParseReadDataByProtocolType
 * picks Parse97ReadData or Parse07ReadData. These map the same identifier to a P645_..._Up class,
 * copy out the meter address and value text only when the reply carries that identifier, and then
 * set the success flag. Request and reply must use the same protocol type and identifier, because
 * the parsers accept a reply only when its identifier equals the one given.
 */
using System;
using static MeterReading.ProtocolSDK;

namespace MeterReading
{
    /// <summary>
    /// 共用的方法
    /// </summary>
    public class Common
    {
        /// <summary>
        /// Nothing to set up here: every member is static and is called on the class.
        /// </summary>
        public Common()
        {
        }

        /// <summary>
        /// 根据协议类型获取报文
        /// </summary>
        /// <param name="staMac"></param>
        /// <param name="protocolType"></param>
        /// <param name="dataItem"></param>
        /// <returns></returns>
        public static byte[] GetReadMeterContent(string staMac, int protocolType, string dataItem)
        {
            // Only the two DL/T 645 versions in SdkCommon.EnumProtocolType are handled; any other
            // protocol type skips both branches and returns null.
            try
            {
                // Starts null and is passed into the builder, which hands it back unchanged when
                // the identifier is not in its table, so an unsupported identifier also yields
                // null.
                byte[] _content = null;

                if (protocolType == (int)SdkCommon.EnumProtocolType.DLT_645_1997)
                {
                    // frameContent is passed in and returned, not set by reference, so this
                    // assignment is what carries the built bytes back.
                    _content = Build97ReadData(staMac, dataItem, _content);
                }
                else if (protocolType == (int)SdkCommon.EnumProtocolType.DLT_645_2007)
                {
                    _content = Build07ReadData(staMac, dataItem, _content);
                }

                return _content;
            }
            catch (Exception ex)
            {
                // A failure is logged to the error log and reported as null. The caller gets the
                // same null for an unsupported protocol or identifier, so null alone does not tell
                // these cases apart.
                LogManage.WriteToErrorLogAsLog4Net(ex);

                return null;
            }
        }

        /// <summary>
        /// 根据数据标识编码生成97报文
        /// </summary>
        /// <param name="staMac"></param>
        /// <param name="dataItem"></param>
        /// <param name="frameContent"></param>
        private static byte[] Build97ReadData(string staMac, string dataItem, byte[] frameContent)
        {
            try
            {
                // Matching is an exact, case-sensitive string comparison, so "B611" builds a frame
                // while "b611" or "B611 " falls through to default.
                switch (dataItem)
                {
                    case "9010"://当前正向有功电能
                        // For the 1997 identifiers Create receives only the meter address; each
                        // class is used for exactly one identifier.
                        frameContent = P645_9010_Down.Create(staMac).GetData();
                        break;
                    case "902F":
                        frameContent = P645_902F_Down.Create(staMac).GetData();
                        break;
                    case "B611":
                        frameContent = P645_B611_Down.Create(staMac).GetData();
                        break;
                    case "901F":
                        frameContent = P645_901F_Down.Create(staMac).GetData();
                        break;
                    case "B621":
                        frameContent = P645_B621_Down.Create(staMac).GetData();
                        break;
                    default:
                        break;
                }
                // Reached both after a match and through default; on default frameContent still
                // holds what the caller passed, which is null when called from
                // GetReadMeterContent.
                return frameContent;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex);

                return null;
            }
        }

        /// <summary>
        /// 根据数据标识编码生成07报文
        /// </summary>
        /// <param name="staMac"></param>
        /// <param name="dataItem"></param>
        /// <param name="frameContent"></param>
        private static byte[] Build07ReadData(string staMac, string dataItem, byte[] frameContent)
        {
            
            try
            {
                // Same lookup as the 1997 builder, but with the eight-character 2007 identifiers;
                // some frame classes take a second string argument and others only the address.
                switch (dataItem)
                {
                    case "00010000"://当前正向有功电能
                        // This class and the 04000102 and 04000101 classes get an empty second
                        // argument, while the 0201/0202 item classes get the identifier itself.
                        frameContent = P645_00010000_Down.Create(staMac, "").GetData();
                        break;
                    case "0206FF00":
                        frameContent = P645_0206FF00_Down.Create(staMac).GetData();
                        break;
                    case "02020100":
                        // One class serves 02020100, 02020200 and 02020300; only the identifier
                        // passed as the second argument differs between these three cases.
                        frameContent = P645_02020100_Down.Create(staMac, "02020100").GetData();
                        break;
                    case "02020200":
                        frameContent = P645_02020100_Down.Create(staMac, "02020200").GetData();
                        break;
                    case "02020300":
                        frameContent = P645_02020100_Down.Create(staMac, "02020300").GetData();
                        break;
                    case "0001FF00"://当前正向有功电能块
                        // The block identifiers ending in FF00 each have a class of their own and
                        // take only the address.
                        frameContent = P645_0001FF00_Down.Create(staMac).GetData();
                        break;
                    case "02010100":
                        // Same pattern for 02010100, 02010200 and 02010300, all built by
                        // P645_02010100_Down with the identifier as second argument.
                        frameContent = P645_02010100_Down.Create(staMac, "02010100").GetData();
                        break;
                    case "02010200":
                        frameContent = P645_02010100_Down.Create(staMac, "02010200").GetData();
                        break;
                    case "02010300":
                        frameContent = P645_02010100_Down.Create(staMac, "02010300").GetData();
                        break;
                    case "02800001":
                        frameContent = P645_02800001_Down.Create(staMac).GetData();
                        break;
                    case "0002FF00":
                        frameContent = P645_0002FF00_Down.Create(staMac).GetData();
                        break;
                    case "0202FF00":
                        frameContent = P645_0202FF00_Down.Create(staMac).GetData();
                        break;
                    case "0201FF00":
                        frameContent = P645_0201FF00_Down.Create(staMac).GetData();
                        break;
                    case "04000102":
                        frameContent = P645_04000102_Down.Create(staMac, "").GetData();
                        break;
                    case "04000101":
                        frameContent = P645_04000101_Down.Create(staMac, "").GetData();
                        break;
                    default:
                        break;
                }
                // On default the caller's frameContent comes back unchanged.
                return frameContent;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex);

                return null;
            }
        }


        /// <summary>
        /// 根据返回报文解析并判断,若contain为True，判断抄读到的值是否包含mac
        /// </summary>
        /// <param name="strResult"></param>
        /// <param name="strResponseMac"></param>
        /// <param name="result"></param>
        /// <param name="protocolType"></param>
        /// <param name="content"></param>
        /// <param name="di"></param>
        /// <param name="mac"></param>
        public static void ParseReadDataByProtocolType(ref string strResult, ref string strResponseMac, ref bool result, int protocolType,
            byte[] content, string di, string mac, bool judgeMac = true)
        {
            // The flag result is only ever set to true, never to false, so the caller must start
            // it at false. strResult and strResponseMac likewise keep their incoming values when
            // no reply is accepted.
            try
            {
                // A protocol type other than the two below leaves every ref value as it came in,
                // apart from the colon trimming further down.
                if (protocolType == (int)SdkCommon.EnumProtocolType.DLT_645_1997)
                {
                    Parse97ReadData(ref strResult, ref strResponseMac, ref result,
                       content, di, mac, judgeMac);
                }
                else if (protocolType == (int)SdkCommon.EnumProtocolType.DLT_645_2007)
                {
                    Parse07ReadData(ref strResult, ref strResponseMac, ref result,
                      content, di, mac, judgeMac);
                }

                //返会值可能包含“4100倍数:20”，截取数值
                if (strResult != null && strResult.Contains("："))
                {
                    // The split uses the full-width colon "：". For "4100倍数：20" the parts are
                    // "4100倍数" and "20", so strResult becomes "20".
                    string[] strSplit = strResult.Split(new string[] { "：" }, StringSplitOptions.RemoveEmptyEntries);

                    if (strSplit.Length == 2)
                    {
                        strResult = strSplit[1];
                    }
                    else
                    {
                        // Any other part count blanks the value. "a：b：c" gives three parts, and
                        // "：20" gives one part because empty entries are removed, so both end as
                        // an empty string.
                        strResult = string.Empty;
                    }
                }

            }
            catch (Exception ex)
            {
                // Parse97ReadData and Parse07ReadData have no handler of their own, so their
                // exceptions land here; any ref value assigned before the throw is kept and the
                // call simply returns.
                LogManage.WriteToErrorLogAsLog4Net(ex);
            }
        }

        /// <summary>
        /// 根据返回报文解析07协议并判断
        /// </summary>
        /// <param name="strResult"></param>
        /// <param name="strResponseMac"></param>
        /// <param name="result"></param>
        /// <param name="content"></param>
        /// <param name="di"></param>
        /// <param name="mac"></param>
        public static void Parse07ReadData(ref string strResult, ref string strResponseMac, ref bool result,
            byte[] content, string di, string mac, bool judgeMac = true)
        {
            // Every case follows one shape: build the reply object from content, then accept it
            // only when it is not null and its DataDI equals di. A reply for a different
            // identifier leaves the outputs untouched.
            switch (di)
            {
                // These seven identifiers share the P645_00010000_Up parser, whereas 02010100 and
                // 02020100 have parsers of their own below.
                case "00010000":
                case "04000101":
                case "04000102":
                case "02010200":
                case "02010300":
                case "02020200":
                case "02020300":
                    P645_00010000_Up _00010000Up = ProtocolSDK.P645_00010000_Up.Create(content);
                    // The DataDI check is what rejects a well-formed reply to another request,
                    // e.g. a reply for 02010200 arriving while 02010300 was asked for.
                    if (_00010000Up != null && _00010000Up.Stu_Upline_obj.DataDI == di)
                    {
                        strResponseMac = _00010000Up.Stu_Upline_obj.MeterAddr;
                        strResult = _00010000Up.Stu_Upline_obj.StrValue;
                        // With judgeMac false, success means only that a reply with the requested
                        // identifier was parsed; the meter address is copied out but not compared.
                        if (!judgeMac)
                        {
                            result = true;
                        }
                    }
                    break;
                case "0001FF00":
                    P645_0001FF00_Up _0001FF00Up = ProtocolSDK.P645_0001FF00_Up.Create(content);
                    if (_0001FF00Up != null && _0001FF00Up.Stu_Upline_obj.DataDI == di)
                    {
                        strResponseMac = _0001FF00Up.Stu_Upline_obj.MeterAddr;
                        strResult = _0001FF00Up.Stu_Upline_obj.StrValue;
                        if (!judgeMac)
                        {
                            result = true;
                        }

                    }
                    break;
                case "0002FF00":
                    P645_0002FF00_Up _0002FF00Up = ProtocolSDK.P645_0002FF00_Up.Create(content);
                    // This reply class exposes its fields through Stu_Upline_Obj, spelled with a
                    // capital O, unlike the other reply classes.
                    if (_0002FF00Up != null && _0002FF00Up.Stu_Upline_Obj.DataDI == di)
                    {
                        strResponseMac = _0002FF00Up.Stu_Upline_Obj.MeterAddr;
                        strResult = _0002FF00Up.Stu_Upline_Obj.StrValue;
                        if (!judgeMac)
                        {
                            result = true;
                        }
                    }
                    break;
                case "02010100":
                    P645_02010100_Up _02010100Up = ProtocolSDK.P645_02010100_Up.Create(content);
                    if (_02010100Up != null && _02010100Up.Stu_Upline_obj.DataDI == di)
                    {
                        strResponseMac = _02010100Up.Stu_Upline_obj.MeterAddr;
                        strResult = _02010100Up.Stu_Upline_obj.StrValue;
                        if (!judgeMac)
                        {
                            result = true;
                        }
                    }
                    break;
                case "0201FF00":
                    P645_0201FF00_Up _0201FF00Up = ProtocolSDK.P645_0201FF00_Up.Create(content);
                    if (_0201FF00Up != null && _0201FF00Up.Stu_Upline_obj.DataDI == di)
                    {
                        strResponseMac = _0201FF00Up.Stu_Upline_obj.MeterAddr;
                        strResult = _0201FF00Up.Stu_Upline_obj.StrValue;
                        if (!judgeMac)
                        {
                            result = true;
                        }
                    }
                    break;
                case "02020100":
                    P645_02020100_Up _02020100Up = ProtocolSDK.P645_02020100_Up.Create(content);
                    if (_02020100Up != null && _02020100Up.Stu_Upline_obj.DataDI == di)
                    {
                        strResponseMac = _02020100Up.Stu_Upline_obj.MeterAddr;
                        strResult = _02020100Up.Stu_Upline_obj.StrValue;
                        if (!judgeMac)
                        {
                            result = true;
                        }
                    }
                    break;
                case "02800001":
                    P645_02800001_Up _02800001Up = ProtocolSDK.P645_02800001_Up.Create(content);
                    if (_02800001Up != null && _02800001Up.Stu_Upline_obj.DataDI == di)
                    {
                        strResponseMac = _02800001Up.Stu_Upline_obj.MeterAddr;
                        strResult = _02800001Up.Stu_Upline_obj.StrValue;
                        if (!judgeMac)
                        {
                            result = true;
                        }
                    }
                    break;

                case "0202FF00":
                    P645_0202FF00_Up _0202FF00Up = ProtocolSDK.P645_0202FF00_Up.Create(content);
                    if (_0202FF00Up != null && _0202FF00Up.Stu_Upline_obj.DataDI == di)
                    {
                        strResponseMac = _0202FF00Up.Stu_Upline_obj.MeterAddr;
                        strResult = _0202FF00Up.Stu_Upline_obj.StrValue;
                        if (!judgeMac)
                        {
                            result = true;
                        }
                    }
                    break;
                case "0206FF00":
                    P645_0206FF00_Up _0206FFUp = ProtocolSDK.P645_0206FF00_Up.Create(content);
                    if (_0206FFUp != null && _0206FFUp.Stu_Upline_obj.DataDI == di)
                    {
                        strResponseMac = _0206FFUp.Stu_Upline_obj.MeterAddr;
                        strResult = _0206FFUp.Stu_Upline_obj.StrValue;
                        if (!judgeMac)
                        {
                            result = true;
                        }
                    }

                    break;
                default:
                    break;
            }

            //包含mac
            if (judgeMac)
            {
                // With judgeMac true, success depends on the address alone: strResponseMac must
                // equal mac exactly. If no case assigned strResponseMac, the value the caller
                // passed in is what gets compared.
                if (strResponseMac == mac)
                {
                    // Set only to true here; a mismatch leaves result as it was.
                    result = true;
                }
            }
        }

        /// <summary>
        /// 根据返回报文解析97协议并判断
        /// </summary>
        /// <param name="strResult"></param>
        /// <param name="strResponseMac"></param>
        /// <param name="result"></param>
        /// <param name="content"></param>
        /// <param name="di"></param>
        /// <param name="mac"></param>
        public static void Parse97ReadData(ref string strResult, ref string strResponseMac, ref bool result,
            byte[] content, string di, string mac, bool judgeMac = true)
        {
            // Same shape as Parse07ReadData for the five 1997 identifiers. Each reply class is
            // used only for its own identifier, and the DataDI check rejects a reply carrying a
            // different one.
            switch (di)
            {
                case "9010":
                    P645_9010_Up _9010Up = ProtocolSDK.P645_9010_Up.Create(content);
                    if (_9010Up != null && _9010Up.Stu_Upline_obj.DataDI == di)
                    {
                        strResponseMac = _9010Up.Stu_Upline_obj.MeterAddr;
                        strResult = _9010Up.Stu_Upline_obj.StrValue;
                        if (!judgeMac)
                        {
                            result = true;
                        }
                    }
                    break;
                case "901F":
                    P645_901F_Up _901FUp = ProtocolSDK.P645_901F_Up.Create(content);
                    if (_901FUp != null && _901FUp.Stu_Upline_obj.DataDI == di)
                    {
                        strResponseMac = _901FUp.Stu_Upline_obj.MeterAddr;
                        strResult = _901FUp.Stu_Upline_obj.StrValue;
                        if (!judgeMac)
                        {
                            result = true;
                        }
                    }
                    break;
                case "902F":
                    P645_902F_Up _902FUp = ProtocolSDK.P645_902F_Up.Create(content);
                    if (_902FUp != null && _902FUp.Stu_Upline_obj.DataDI == di)
                    {
                        strResponseMac = _902FUp.Stu_Upline_obj.MeterAddr;
                        strResult = _902FUp.Stu_Upline_obj.StrValue;
                        if (!judgeMac)
                        {
                            result = true;
                        }
                    }
                    break;
                case "B611":
                    P645_B611_Up _B611Up = ProtocolSDK.P645_B611_Up.Create(content);
                    if (_B611Up != null && _B611Up.Stu_Upline_obj.DataDI == di)
                    {
                        strResponseMac = _B611Up.Stu_Upline_obj.MeterAddr;
                        strResult = _B611Up.Stu_Upline_obj.StrValue;
                        if (!judgeMac)
                        {
                            result = true;
                        }
                    }
                    break;
                case "B621":
                    P645_B621_Up _B621Up = ProtocolSDK.P645_B621_Up.Create(content);
                    if (_B621Up != null && _B621Up.Stu_Upline_obj.DataDI == di)
                    {
                        strResponseMac = _B621Up.Stu_Upline_obj.MeterAddr;
                        strResult = _B621Up.Stu_Upline_obj.StrValue;
                        if (!judgeMac)
                        {
                            result = true;
                        }
                    }
                    break;
                default:
                    break;
            }

            //包含mac
            if (judgeMac)
            {
                // Same address rule as the 2007 parser: an exact, case-sensitive comparison that
                // uses the caller's incoming value if no reply was accepted.
                if (strResponseMac == mac)
                {
                    result = true;
                }
            }
        }
    }
}
