/*
 * Finds and checks 645 frames in a byte buffer and turns their data into labelled text, using a
 * protocol XML file next to the assembly. Single_645_Recognize locates a frame by its 0x68 start,
 * length byte, SumCheck checksum and 0x16 end, then copies the frame out. Both parsing methods
 * load the XML into the static XFnInfoCollection, which Get645ObjFromXML searches to find the
 * item. They cut BCD values by the item's byte length and format them with DealSingleDataStyle or
 * the two-part format string. The result is wrapped in Stu_DataItemContent_Upline, and the
 * constructor fills lookup tables that link combined FF items and other codes to 2007 DIs.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using System.Resources;
namespace MeterReading.帧格式
{
    public class ClassLike645Deal
    {
        /// <summary>
        /// Filled in the constructor. Keys are eight-character codes such as 06120101 and values
        /// are four-byte 2007 DIs such as 02010100; each FF group key maps to its FF00 block DI.
        /// </summary>
        public Dictionary<string, string> dicRelation;//反射数据和DI ，前面是数据，后面是DI，没有户字
        /// <summary>
        /// Filled in the constructor with one entry per combined item in ThreePhaseMeterReadItemFF;
        /// the values are kept as strings.
        /// </summary>
        public Dictionary<string, string> dicRelationFF;//反射三相电表XML的DI，前面是数据，后面是DI，没有户字--配置的FF方法

        public Stu_DataItemContent_Upline
            Stu_DataItemContent_obj = new Stu_DataItemContent_Upline();//最新的数据内容  //数据项目和数据内容   Item和Content的组合


        /// <summary>
        /// Both parsing methods end here, so the returned DataDI is the DI as spelled in the XML
        /// sjbs attribute, not the DI read from the frame or passed in.
        /// </summary>
        private Stu_DataItemContent_Upline TransferAnalyzeResultToStructure(string dataDI, string strOut)//转化解析结果为结构体
        {
            Stu_DataItemContent_Upline stuResult = new Stu_DataItemContent_Upline
            {
                DataDI = dataDI,
                StrValue = strOut
            };
            return stuResult;
        }




        /// <summary>
        /// 解析645数据域（数据标识+数据）中的数据项内容
        /// </summary>
        /// <param name="byteDataRegion">数据域</param>
        /// <param name="stu_DataItemContent_obj">解析结果</param>
        /// <param name="is6452007">是否为2007规约</param>
        /// <returns>是否解析成功</returns>
        public bool Get645PureDataContentInDataRegion(byte[] byteDataRegion, out Stu_DataItemContent_Upline stu_DataItemContent_obj,
            bool is6452007)//这个是用来 解析 645总数据域中的 数据元素 和 数据项 用的
        {
            bool bSuccess = false;//成功标志
            string strOutValue = String.Empty;//输出数据值
            // Passed by ref to both reads in the ';' branch, so any advance made by the data read
            // carries over to the time read.
            int pos645 = 0;//数据域解帧的位置
            int nStep = 0;//每个数据项数据 的字节长度
            String strName = string.Empty;//结构体中的名称 ItemName

            String strUnit = string.Empty;//结构体中的单位 ItemUnit


            int diLength = 4;//数据项序列总长度个数

            //文件中 数据标识的字节的有顺序 


            strOutValue = String.Empty;//输出数据值

            stu_DataItemContent_obj = new Stu_DataItemContent_Upline();//定义结构体   //数据项目和数据内容   Item和Content的组合

            // 2007 DIs take four bytes and 1997 DIs take two, so this decides how many leading
            // bytes are cut off as the DI before the data starts.
            diLength = is6452007 ? 4 : 2;

            if ((byteDataRegion != null) && (byteDataRegion.Length > 0))//判断输入的数据域的数据是否 有效
            {
                byte[] byteDataDIArray = byteDataRegion.Take(diLength).ToArray();//从数据域中截取出   数据项目的DI的值

                String strDataDI = string.Empty;

                // The length differs only when the region is shorter than diLength; then the Skip
                // below leaves nothing and the method returns false before the empty strDataDI is
                // used.
                if (byteDataDIArray != null && byteDataDIArray.Length == diLength)
                {
                    // The DI bytes arrive low byte first, so reversing makes the hex text read
                    // high byte first; e.g. bytes 00 01 10 02 become 02100100.
                    Array.Reverse(byteDataDIArray);
                    strDataDI = SdkCommon.ByteArrayToHexString(byteDataDIArray, string.Empty);

                }

                // From here on, byteDataRegion holds only the data bytes that follow the DI.
                byteDataRegion = byteDataRegion.Skip(diLength).ToArray();//从254645中截取出 数据域

                if ((byteDataRegion == null) || (byteDataRegion.Length == 0))
                {
                    return false;
                }

                #region 数据XML配置文件

                // The XML file is read again on every call and stored in the static
                // XFnInfoCollection that Get645ObjFromXML searches, so the lookup below must come
                // after this assignment.
                XFnInfoCollection = GetXmlDataToPC();
                #endregion

                // A DI that is not in the XML gives null, which leaves bSuccess false and the out
                // value as the empty structure created above.
                ObjInfo645 objInfo645 = Get645ObjFromXML(strDataDI);//通过XML配置文件 获取 645的标志

                if (objInfo645 != null)//有信息
                {
                    // ItemLength, from the sjcd attribute, is the byte width of one value; zero or
                    // less skips all parsing and returns false with the empty structure.
                    nStep = objInfo645.ItemLength;//步长

                    strName = objInfo645.ItemName;


                    // The unit is cleared here and ItemUnit is not read, so every unit appended
                    // below is empty text.
                    strUnit = string.Empty;
                    string strDataFormat = objInfo645.ItemFormat;//数据格式

                    string strDataItem = objInfo645.ItemDI;//数据DI

                    // Comes from the XML type attribute and makes DealSingleDataStyle read the
                    // first hex digit as a sign.
                    bool bHasSignDigit = objInfo645.HasSignDigit;//有符号   int  而  uint 无符号


                    if (nStep > 0)//步长
                    {
                        #region 全天正向有功电能示值（总、费率1～M）
                        //步骤3得到的DataDIStr  比如   0x00000000得到的这个字符串可能 是这样的 00000000的字符串    如果 00000000= 000690Dh 
                        if ((strDataDI == strDataItem.ToUpper()))// 带出成功
                        {
                            string strCon = string.Empty;

                            //常规的 判断     D7  --D0的 bit标志 
                            if ((strDataFormat.Contains(";") == false))
                            {
                                // A DI containing FF (2007) or any F (1997) names a block of total
                                // and tariff values; e.g. 0201FF00 is a block, while 02010100 is
                                // one value.
                                if ((is6452007 && strDataDI.ToUpper().Contains("FF"))
                                    || ((is6452007 == false) && strDataDI.ToUpper().Contains("F")))//一大类型   比如   06120401FF 或者  061204FF
                                {
                                    strOutValue = String.Empty;//输出数据值

                                    // Trailing bytes that do not fill a whole step are dropped;
                                    // e.g. 22 data bytes with nStep 4 give nCount 5, and the last
                                    // 2 bytes are unused.
                                    int nCount = byteDataRegion.Length / nStep;

                                    for (int nIndex = 0; nIndex <nCount ; nIndex++)
                                    {
                                        pos645 = nIndex * nStep;

                                        // With nCount as computed, every start offset lies
                                        // within the region.
                                        if (pos645 < byteDataRegion.Length)
                                        {
                                            String strTemp = SdkCommon.GetBcdStringFromBuffer_New(byteDataRegion, pos645,
                                                     nStep, string.Empty);//转化

                                            // Each chunk is formatted on its own with the same
                                            // format, sign flag and DI.
                                            strCon = DealSingleDataStyle(strTemp, strDataFormat, strDataDI, bHasSignDigit);

                                            // Entry 0 is the total and later entries are numbered
                                            // tariffs; with nCount 3 the text is 总:a;分1:b;分2:c;
                                            // before the name is put in front of it.
                                            strCon = nIndex == 0 ? "总:" + strCon + strUnit + ";" :
                                                "分" + (nIndex).ToString() + ":" + strCon + strUnit + ";";

                                            strOutValue += strCon;
                                        }
                                    }

                                    strOutValue = strName + "：" + strOutValue + " ";
                                }
                                else
                                {
                                    // A single value is read from the start of the data; any bytes
                                    // after the first nStep are not used.
                                    int nbuffpos = 0;

                                    strOutValue = SdkCommon.GetBcdStringFromBuffer(byteDataRegion,
                                                ref nbuffpos, nStep, string.Empty);//转化

                                    strCon = DealSingleDataStyle(strOutValue, strDataFormat, strDataDI, bHasSignDigit);

                                    strOutValue = strCon;

                                    strOutValue = strOutValue + " " + strUnit;
                                }


                                // Success is reported even when the block loop made no entries,
                                // e.g. when fewer than nStep data bytes remain and only the name
                                // is output.
                                bSuccess = true;
                            }
                            else
                            {
                                //先是 数据    再是 时间
                                String[] strFormatNew = strDataFormat.Split(new string[] { ";" },
                                            StringSplitOptions.RemoveEmptyEntries);

                                //数据宽度
                                int nDataGsLen = strFormatNew[0].Replace(".", string.Empty).Length / 2;


                                //时钟宽度
                                int nTimeGsLen = strFormatNew[1].Replace(".", string.Empty).Length / 2;


                                // The data part is read first and the time part follows it
                                // directly in the buffer.
                                String strOut = SdkCommon.GetBcdStringFromBuffer(byteDataRegion,
                                            ref pos645, nDataGsLen, string.Empty);//转化


                                String strTimeOut = SdkCommon.GetBcdStringFromBuffer(byteDataRegion,
                                            ref pos645, nTimeGsLen, string.Empty);//转化



                                // Each part is formatted with its own format piece, and the two
                                // are then joined with ';'.
                                strOut = SdkCommon.GetFormatStr(strFormatNew[0], strOut);

                                strTimeOut = SdkCommon.GetFormatStr(strFormatNew[1], strTimeOut);


                                strOutValue = strOut + ";" + strTimeOut;


                                strOutValue = strName + "：" + strOutValue + " " + strUnit;

                                bSuccess = true;
                            }

                        }
                        #endregion



                        // This runs whenever nStep > 0, so the out structure carries the XML's DI
                        // and the text built above, which stays empty if no branch ran.
                        stu_DataItemContent_obj = TransferAnalyzeResultToStructure(strDataItem, strOutValue);

                    }
                }
            }

            return bSuccess;
        }

        /// <summary>
        /// 解析不含数据标识的纯数据域，数据标识由调用方给出
        /// </summary>
        /// <param name="bytePureDataRegion">纯数据域</param>
        /// <param name="strReadDi">数据标识</param>
        /// <param name="stu_DataItemContent_obj">解析结果</param>
        /// <returns>是否解析成功</returns>
        public bool Get645PureDataContentInSingleDataRegion(byte[] bytePureDataRegion, string strReadDi,
            out Stu_DataItemContent_Upline stu_DataItemContent_obj)
        {
            // Any exception, such as a format with no time part, is logged, and the method then
            // returns false with a null result.
            try
            {
                bool bSuccess = false;//成功标志
                int nPos = 0;//数据域解帧的位置
                int nStep = 0;//每个数据项数据 的字节长度
                String strName = string.Empty;//结构体中的名称 ItemName
                String strUnit = string.Empty;//结构体中的单位 ItemUnit
                string strDataFormat = string.Empty;//数据格式
                string strDataItem = string.Empty;//数据DI
                bool bHasSignDigit = false;//有符号

                // The protocol is judged from the DI text length, so eight hex characters mean
                // 2007 and any other length means 1997; e.g. 0201FF00 gives 8 / 2 = 4.
                bool is6452007 = strReadDi.Length / 2 == 4;//4字节标识为2007规约

                string strOutValue = String.Empty;//输出数据值

                stu_DataItemContent_obj = new Stu_DataItemContent_Upline();

                // Unlike Get645PureDataContentInDataRegion, no DI bytes are stripped here, because
                // the caller supplies the DI and the whole array is data.
                if ((bytePureDataRegion == null) || (bytePureDataRegion.Length == 0))
                {
                    return false;
                }

                // The XML is reloaded so that the static collection searched by Get645ObjFromXML
                // is current before the lookup.
                XFnInfoCollection = GetXmlDataToPC();

                // strReadDi is compared unchanged against the upper-cased sjbs attribute, so
                // lower-case hex finds nothing and the method returns false.
                ObjInfo645 objInfo645 = Get645ObjFromXML(strReadDi);//通过XML配置文件 获取 645的标志

                if (objInfo645 != null)//有信息
                {
                    nStep = objInfo645.ItemLength;//步长
                    strName = objInfo645.ItemName;
                    strUnit = string.Empty;
                    strDataFormat = objInfo645.ItemFormat;
                    strDataItem = objInfo645.ItemDI;
                    bHasSignDigit = objInfo645.HasSignDigit;

                    if (nStep > 0)//步长
                    {
                        // Whenever the lookup found an item, this comparison holds, for the same
                        // reason as in the method above.
                        if (strReadDi == strDataItem.ToUpper())
                        {
                            string strCon = string.Empty;

                            if (strDataFormat.Contains(";") == false)
                            {
                                if ((is6452007 && strReadDi.ToUpper().Contains("FF"))
                                    || ((is6452007 == false) && strReadDi.ToUpper().Contains("F")))//组合项   比如   0201FF00
                                {
                                    strOutValue = String.Empty;

                                    // Whole steps only; e.g. 12 bytes with nStep 4 give a total
                                    // and two tariffs, while 13 bytes give the same result.
                                    int nCount = bytePureDataRegion.Length / nStep;

                                    for (int nIndex = 0; nIndex < nCount; nIndex++)
                                    {
                                        nPos = nIndex * nStep;

                                        if (nPos < bytePureDataRegion.Length)
                                        {
                                            String strTemp = SdkCommon.GetBcdStringFromBuffer_New(bytePureDataRegion, nPos,
                                                     nStep, string.Empty);//转化

                                            strCon = DealSingleDataStyle(strTemp, strDataFormat, strReadDi, bHasSignDigit);

                                            // Labels match the other parser, with 总 for index 0
                                            // and 分n for index n.
                                            strOutValue += (nIndex == 0 ? "总:" : "分" + nIndex.ToString() + ":")
                                                + strCon + strUnit + ";";
                                        }
                                    }

                                    strOutValue = strName + "：" + strOutValue + " ";
                                }
                                else
                                {
                                    int nBuffPos = 0;

                                    strOutValue = SdkCommon.GetBcdStringFromBuffer(bytePureDataRegion,
                                                ref nBuffPos, nStep, string.Empty);//转化

                                    strCon = DealSingleDataStyle(strOutValue, strDataFormat, strReadDi, bHasSignDigit);

                                    strOutValue = strCon + " " + strUnit;

                                    // These two assignments are overwritten by the call after the
                                    // branch, which stores the XML's DI and the same value text.
                                    stu_DataItemContent_obj.DataDI = strReadDi;
                                    stu_DataItemContent_obj.StrValue = strOutValue;
                                }

                                bSuccess = true;
                            }
                            else
                            {
                                //先是 数据    再是 时间
                                String[] strFormatParts = strDataFormat.Split(new string[] { ";" },
                                            StringSplitOptions.RemoveEmptyEntries);

                                // Byte widths come from digit counts, as in the parser above; e.g.
                                // a time part of ten digits means 5 bytes.
                                int nDataLen = strFormatParts[0].Replace(".", string.Empty).Length / 2;//数据宽度
                                int nTimeLen = strFormatParts[1].Replace(".", string.Empty).Length / 2;//时钟宽度

                                // nPos is still 0 here, because the block loop that also uses nPos
                                // is on the other branch.
                                String strData = SdkCommon.GetBcdStringFromBuffer(bytePureDataRegion,
                                            ref nPos, nDataLen, string.Empty);//转化

                                String strTime = SdkCommon.GetBcdStringFromBuffer(bytePureDataRegion,
                                            ref nPos, nTimeLen, string.Empty);//转化

                                strData = SdkCommon.GetFormatStr(strFormatParts[0], strData);
                                strTime = SdkCommon.GetFormatStr(strFormatParts[1], strTime);

                                // Unlike the single-value branch, this text starts with the item
                                // name, followed by the data, ';' and the time.
                                strOutValue = strName + "：" + strData + ";" + strTime + " " + strUnit;
                                bSuccess = true;
                            }
                        }

                        stu_DataItemContent_obj = TransferAnalyzeResultToStructure(strDataItem, strOutValue);
                    }
                }

                return bSuccess;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                // The out parameter must still be assigned on this path, so callers get null here
                // rather than an empty structure.
                stu_DataItemContent_obj = null;
                return false;
            }
        }

        /// <summary>
        /// 从XML配置中获取数据标识对应的数据长度，未找到返回0
        /// </summary>
        /// <param name="strDi">数据标识</param>
        /// <returns>数据长度</returns>
        public int Get645DataItemLen(string strDi)
        {
            try
            {
                int nItemLen = 0;//数据长度

                // The XML is reloaded first; a DI that is not in the file, or a load failure that
                // leaves an empty collection, returns 0.
                XFnInfoCollection = GetXmlDataToPC();

                ObjInfo645 objInfo645 = Get645ObjFromXML(strDi);

                if (objInfo645 != null)
                {
                    nItemLen = objInfo645.ItemLength;
                }

                return nItemLen;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                return 0;
            }
        }

        /// <summary>
        /// Turns one BCD digit string into display text. It applies the sign rule or the
        /// paired-time split, then inserts a decimal point at the position the format shows.
        /// </summary>
        private static string DealSingleDataStyle(String strOut, string dataFormat, String strDi, bool bHasSignDigit)
        {
            string strOut_Upline = String.Empty;
            try
            {

                //有符号
                if (bHasSignDigit)
                {
                    // The first hex digit carries the sign bit, so digits 8 to F mark a negative
                    // value.
                    Int32 intData = Convert.ToInt32(strOut.Substring(0, 1), 16);//按16进制转换

                    String strBin = Convert.ToString(intData, 2);//转为2进制

                    if (intData >= 8)
                    {
                        // Dropping the leading binary digit clears the sign bit; e.g. 9500 gives
                        // digit 9 = 1001, then 0001 = 1, so the text becomes -1500.
                        strBin = "0" + strBin.Substring(1);
                        strOut_Upline = "-" + Convert.ToInt32(strBin, 2).ToString() + strOut.Substring(1);
                    }
                    else
                    {
                        // With the sign bit clear, the digits pass through unchanged.
                        strOut_Upline = strOut;
                    }
                }
                else
                {
                    // These DIs each hold two six-byte time stamps; for them the plain-value path
                    // is replaced by the time split below.
                    bool bIsTimeData = (strDi == "03110001")
                            || (strDi == "03110002")
                            || (strDi == "03110003")
                            || (strDi == "03110004")
                            || (strDi == "03110005")
                            || (strDi == "03110006")
                            || (strDi == "03110008")
                            || (strDi == "03110009")
                            || (strDi == "0311000A");//两个时间组合的数据项

                    if (bIsTimeData)
                    {
                        String strConOutT = string.Empty;
                        String strConOutD = string.Empty;
                        // Only a 24-digit value is split, so any other length leaves the result
                        // empty; the second 12 digits are printed before the first.
                        if (strOut.Length == 24)
                        {
                            strConOutT = strOut.Substring(12, 12);
                            strConOutD = strOut.Substring(0, 12);
                            strConOutT = SdkCommon.GetTimeStringOfThis(strConOutT);
                            strConOutD = SdkCommon.GetTimeStringOfThis(strConOutD);
                            strOut_Upline = strConOutT + " " + strConOutD;
                        }
                    }
                    else
                    {
                        strOut_Upline = strOut;
                    }
                }



                // The dot's index in the format is used as the digit position in the value; e.g.
                // format XX.XX with 1500 gives 15.00.
                if (dataFormat.Contains("."))
                {
                    int nIndex = dataFormat.IndexOf('.');

                    // The leading minus shifts the digits one place, so the dot goes one place
                    // further right; e.g. -1500 becomes -15.00.
                    if (strOut_Upline.StartsWith("-"))
                    {
                        strOut_Upline = strOut_Upline.Insert(nIndex + 1, ".");

                        strOut_Upline = "-" + strOut_Upline.Substring(1);
                    }
                    else
                    {
                        // A value no longer than the dot index is left without a dot.
                        if (strOut_Upline.Length > nIndex)
                        {
                            strOut_Upline = strOut_Upline.Insert(nIndex, ".");
                        }

                    }
                }


            }
            catch (Exception e)
            {
                // After an exception, the text built so far is returned, and it may be empty.
                LogManage.WriteToErrorLogAsLog4Net(e,"");
            }
            finally
            {
            }

            return strOut_Upline;
        }



        /// <summary>
        /// Static, so every instance shares the last collection loaded; the two parsers and
        /// Get645DataItemLen reload it before each lookup, while Get645ObjFromXML only reads it.
        /// </summary>
        public static IEnumerable<XElement> XFnInfoCollection = null;

        public Dictionary<string, string> DicRelation;
        public Dictionary<string, string> DicRelationFF;


        /// <summary>
        /// 函数名称：GetXMLDataToPC
        /// 函数功能：读取程序目录下的 645 协议 XML 配置文件，返回其中的 fn 元素集合。
        /// </summary>
        /// <returns></returns>
         private static IEnumerable<XElement> GetXmlDataToPC()//获取XML数据到软件中来
        {
            try
            {
                string strXMLDataFile = string.Empty;

                // CodeBase is a URI, so it is parsed with Uri; LocalPath then gives a file path
                // whose folder must hold Config_Protocol_645.xml.
                string strPath = System.Reflection.Assembly.GetCallingAssembly().CodeBase;//获取路径

                Uri url = new Uri(strPath);

                FileInfo fileInfo = new FileInfo(url.LocalPath);

                strXMLDataFile = Path.Combine(fileInfo.DirectoryName, "Config_Protocol_645.xml");

                // XDocument.Load reads the whole file now, so the deferred query below works on
                // the document in memory without reading the file again.
                XDocument xdoc = XDocument.Load(strXMLDataFile);


                //查询出XML文件中的 fn 节点
                IEnumerable<XElement> eleFns = from eleFn in xdoc.Descendants("fn")

                                               select eleFn;

                return eleFns;// 返回查询出的"fn" XML元素集合

            }
            catch (Exception ex)
            {
                // A missing or unreadable file gives an empty collection, so later lookups return
                // null instead of throwing.
                LogManage.WriteToErrorLogAsLog4Net(ex, "");

                return
                    new List<XElement>();// 返回空的查询出的"fn" XML元素集合
            }
        }



        /// <summary>
        /// 函数名称：Get645ObjFromXML
        /// 函数功能：根据传入的 645规约的数据标识(16进制字符串)，在所构建的645集合中查找对应的标识结构，未找到返回空
        /// 输　入：　string itemDI 
        /// 输　出：　ObjInfo645
        /// </summary>
        public static ObjInfo645 Get645ObjFromXML(string itemDI)
        {
            // Returns null when no element matches, and also when an attribute is missing or not a
            // number (the exception is logged).
            ObjInfo645 tryGetObj_645 = new ObjInfo645();

            try
            {
                // itemDI is compared as given, without upper-casing, so callers must pass
                // upper-case hex. XFnInfoCollection must be loaded first, otherwise the null
                // source makes the query throw and the method returns null.
                IEnumerable<XElement> eleFns = from eleFn in XFnInfoCollection

                                               where eleFn.Attribute("sjbs").Value.ToUpper() == itemDI//在xml中          

                                               select eleFn;


                // Only the first match is used, so if two fn elements share a DI, the later one is
                // ignored.
                XElement eleFirstFn = eleFns.FirstOrDefault();//同一个标识 只会有一个节点   前面的语句已经限定了条件查询了   所以这里不用在 循环查询了


                if (eleFirstFn != null)
                {
                    // ItemDI keeps the attribute's own case, because only the comparison
                    // upper-cases it.
                    tryGetObj_645.ItemDI = eleFirstFn.Attribute("sjbs").Value;      //数据DI标识

                    tryGetObj_645.ItemFormat = eleFirstFn.Attribute("sjgs").Value;  //数据格式格式例如xxx.xx

                    // sjcd is parsed as a decimal integer and becomes the byte step used by the
                    // parsers; text that is not a number sends the method to the catch and returns
                    // null.
                    tryGetObj_645.ItemLength = Convert.ToInt32(eleFirstFn.Attribute("sjcd").Value);     //数据长度

                    tryGetObj_645.ItemName = eleFirstFn.Attribute("name").Value;    //标识名称

                    tryGetObj_645.ItemUnit = eleFirstFn.Attribute("dataUnit").Value;//数据单位

                    tryGetObj_645.ReadOrSetFlag = Convert.ToInt32(eleFirstFn.Attribute("rw").Value);//操作类型,读、写、读后写...

                    // Only the exact text 1 marks the item as signed; any other value means
                    // unsigned.
                    tryGetObj_645.HasSignDigit = eleFirstFn.Attribute("type").Value == "1"; //是否有符合标识

                }
                else
                {
                    tryGetObj_645 = null;
                }
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                tryGetObj_645 = null;
            }
            finally
            {

            }

            return tryGetObj_645;
        }




        /// <summary>
        /// 单个帧  整帧  从数据中 提取  数据域 数据元素 和 数据项
        /// </summary>
        /// <param name="arrayInput"></param>
        /// <param name="nPos"></param>
        /// <param name="arrayResultFrame"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public bool Single_645_Recognize(byte[] arrayInput, ref int nPos, ref byte[] arrayResultFrame, ref string strError)//645单帧识别
        {
            // The method returns true only when a whole frame with a matching checksum is found;
            // the frame is then copied to arrayResultFrame and nPos is advanced.
            bool bIsExistedFrame = false;//帧是否存在
            bool bStepResult = false;//步骤结果

            //文件中 数据标识的字节的有顺序 

            int nBeginIndex = 0;//起始下标

            int nDataFieldLength = 0;//数据域字节长度


            bool bHasFoundBeginFlag = false;
            int nIndexOfBegin = 0;

            try
            {
                #region 关键错误检查
                if (arrayInput == null || arrayInput.Length == 0)
                {
                    return false;
                }
                #endregion



                // Bytes before the first 0x68 are discarded; if there is no 0x68, the input stays
                // as it is and fails the start check below.
                for (int nIndex = 0; nIndex < arrayInput.Length; nIndex++)
                {
                    if (arrayInput[nIndex] == 0x68)
                    {
                        nIndexOfBegin = nIndex;//记录起始下标

                        bHasFoundBeginFlag = true;//找到起始帧

                        break;
                    }
                }

                if (bHasFoundBeginFlag)//找到起始帧
                {
                    arrayInput = arrayInput.Skip(nIndexOfBegin).ToArray();
                }




                #region 关键错误检查
                if ((arrayInput == null || arrayInput.Length == 0))
                {
                    return false;
                }
                #endregion



                #region 帧识别
                // Only index 0 is checked for 0x68; the rest of the frame is judged by its length
                // byte, end byte and checksum.
                if (arrayInput.Length >= 1 && arrayInput[0] == 0x68)
                {
                    bStepResult = true;//帧 起始符号正常


                    if (bStepResult)//第三步处理
                    {
                        bStepResult = false;

                        // At least ten bytes are needed before the length byte at index 9 can be
                        // read.
                        if (arrayInput.Length < 10) //帧的长度规定 判断
                        {
                            return bIsExistedFrame = false;//这里不退出 会导致 下面的 出错误  下标 越界
                        }
                        // Assumed layout: 0x68, six address bytes, 0x68, a control byte, length L
                        // at index 9, L data bytes from index 10, the checksum at 10+L and 0x16 at
                        // 11+L.
                        nDataFieldLength = arrayInput[9];//第三步 获得数据域字节长度

                        bStepResult = true;
                    }


                    if (bStepResult)//第四步处理
                    {
                        bStepResult = false;

                        // The end byte at 11+L must exist; e.g. L = 4 needs at least 16 bytes.
                        if (arrayInput.Length > 11 + nDataFieldLength == false)//下标比长度大
                        {
                            return false;
                        }

                        if (arrayInput[11 + nDataFieldLength] != 0x16)//帧 结束符号 有问题
                        {
                            return bIsExistedFrame = false;//这里不退出 会导致 下面的 出错误  下标 越界
                        }

                        bStepResult = true;
                    }


                    if (bStepResult)//第五步处理
                    {
                        bStepResult = false;

                        // 如果没有错误，计算检验和
                        byte byte_SumReal = arrayInput[(nDataFieldLength + 10)];//实际的求和字节
                        byte byte_SumCalc = 0;//计算的求和字节

                        // Sums bytes 0 to 9+L, that is, everything before the checksum byte.
                        bool bComputeResult = SumCheck(arrayInput, nDataFieldLength, ref byte_SumCalc);



                        if (bComputeResult == false)
                        {
                            return false;
                        }

                        if (byte_SumReal == byte_SumCalc)
                        {
                            //“68H” + 地址码(6 个字节) + “68H” + 后续报文字节数(1 个字节) +
                            //传送方向(1)＋通信协议类型(5) +应用程序数据单元+ 数据单元标识(应用程序类型、服务器地址、客户机地址) +
                            //数据域+冗余域(有的协议为数据校验和，如：ASCII 码格式、DL/T634 5.04标准。有的协议为 LRC
                            //校验和，如 PROCOM 格式)+“16H” 

                            // 由一帧中长度定义求出数据段结尾下标
                            bStepResult = true;

                            bIsExistedFrame = true;
                            // The frame is L + 12 bytes long; e.g. L = 4 copies 16 bytes, and any
                            // bytes after the 0x16 are left out.
                            arrayResultFrame = arrayInput.Take(nDataFieldLength + 12).ToArray();

                            // nPos grows by the frame length only; bytes dropped before the 0x68
                            // are not counted in it.
                            nPos = nPos + (nDataFieldLength + 12);//数组的偏移    前面 数据前导字节 +数据域 + 数据域前面的 +  数据后的结束 16
                        }
                        else
                        {
                            // On a mismatch, the diagnostics are appended to any existing strError
                            // text and the method returns false.
                            strError += "帧内 校验和 为: " + byte_SumReal.ToString("X2") + "\r\n";
                            strError += "计算 校验和 为: " + byte_SumCalc.ToString("X2") + "\r\n";
                            strError += "其报文为: " + SdkCommon.ByteArrayToString(arrayInput, 16, " ");
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Exceptions are logged, and the method still returns its current flag.
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
            }
            finally
            {
            }

            return bIsExistedFrame;
        }



        /// <summary>
        /// 校验和的 计算
        /// </summary>
        /// <param name="byteInput"></param>
        /// <param name="nInputLen"></param>
        /// <param name="byteTotalSum"></param>
        /// <returns></returns>
        public bool SumCheck(byte[] byteInput, int nInputLen, ref byte byteTotalSum)//100检查的 求和程序
        {
            // The sum is a byte, so it wraps modulo 256; e.g. 0xF0 + 0x20 gives 0x10.
            bool bSuccessFlag = false;//成功标志

            try
            {
                // Fewer than two bytes is rejected without changing byteTotalSum.
                if ((byteInput == null) || (byteInput.Length < 2))
                {
                    return false;
                }

                byteTotalSum = 0;

                if ((byteInput != null) && (byteInput.Length != 0))
                {
                    bSuccessFlag = true;
                    // The loop reads 10 + nInputLen bytes, so the array must be at least that
                    // long; Single_645_Recognize checks for more than 11 + L bytes before calling
                    // this.
                    for (int i = 0; i < 10 + nInputLen; i++)
                    {
                        byteTotalSum += byteInput[i];
                    }
                }

            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
            }
            finally
            {

            }
            return bSuccessFlag;

        }



        /// <summary>
        /// The result record built by TransferAnalyzeResultToStructure, holding the DI text and the
        /// formatted value text.
        /// </summary>
        public class Stu_DataItemContent_Upline //DataItem Outer Content干脆 就称为 数据项序列模块
        {//数据项模块舍弃了CRC 校验和 字段
            public string DataDI;//数据项目 DataDI 字符串
            public string StrValue;//数据项内容 的 Value 值
        }



        /// <summary>
        /// Pairs a combined FF item code with the DIs of its member values, in the order they are
        /// listed.
        /// </summary>
        public struct ThreePhaseMeterReadItemFFS //三相电表  组合项 特殊的  写法
        {//DataDI
            public string DataItem;

            public string[] StrArrayDi;
        }

        /// <summary>
        /// Replaced in the constructor by the five-entry list built there.
        /// </summary>
        public List<ThreePhaseMeterReadItemFFS> ThreePhaseMeterReadItemFF =
            new List<ThreePhaseMeterReadItemFFS>();

        public ClassLike645Deal()
        {

            #region DI和数据项对应关系
            #region DI和数据项对应关系FF组合项数据
            // Built locally and then assigned to the field, so the field's initializer list is
            // replaced rather than added to.
            List<ThreePhaseMeterReadItemFFS> ThreePhaseMeterReadItemFF_ =
              new List<ThreePhaseMeterReadItemFFS>();

            ThreePhaseMeterReadItemFFS item061201FF = new ThreePhaseMeterReadItemFFS
            {
                DataItem = "061201FF",
                StrArrayDi = new string[] { "02010100", "02010200", "02010300" }
            };

            ThreePhaseMeterReadItemFFS item061202FF = new ThreePhaseMeterReadItemFFS
            {
                DataItem = "061202FF",
                StrArrayDi = new string[] { "02020100", "02020200", "02020300" }
            };

            //文件中 数据标识的字节的有顺序 
            ThreePhaseMeterReadItemFFS item061203FF = new ThreePhaseMeterReadItemFFS
            {
                DataItem = "061203FF",
                StrArrayDi = new string[] { "02030000", "02030100", "02030200", "02030300" }
            };

            ThreePhaseMeterReadItemFFS item061204FF = new ThreePhaseMeterReadItemFFS
            {
                DataItem = "061204FF",
                StrArrayDi = new string[] { "02040000", "02040100", "02040200", "02040300" }
            };

            // 061205FF uses the 0206 DIs, which matches its entries in dicRelation below.
            ThreePhaseMeterReadItemFFS item061205FF = new ThreePhaseMeterReadItemFFS
            {
                DataItem = "061205FF",
                StrArrayDi = new string[] { "02060000", "02060100", "02060200", "02060300" }
            };

            ThreePhaseMeterReadItemFF_.Add(item061201FF);
            ThreePhaseMeterReadItemFF_.Add(item061202FF);
            ThreePhaseMeterReadItemFF_.Add(item061203FF);
            ThreePhaseMeterReadItemFF_.Add(item061204FF);
            ThreePhaseMeterReadItemFF_.Add(item061205FF);

            ThreePhaseMeterReadItemFF = ThreePhaseMeterReadItemFF_;

            #endregion


            #region 加载主表信息
            // Each group pairs codes with single 2007 DIs, and its FF code with the matching block
            // DI, e.g. 061201FF to 0201FF00; keys must stay unique, because a duplicate makes the
            // initializer's Add throw and the constructor fail.
            dicRelation = new Dictionary<string, string>()
            {
                //正向有功电能示值(总、费率1-N)
                {"06120101","02010100"},{"06120102","02010200"},{"06120103","02010300"},{"061201FF","0201FF00"},

                //正向无功电能示值(总、费率1-N)
                {"06120201","02020100"},{"06120202","02020200"},{"06120203","02020300"},{"061202FF","0202FF00"},

                //正向视在电能示值(总、费率1-N)
                {"06120300","02030000"},{"06120301","02030100"},{"06120302","02030200"},{"06120303","02030300"},{"061203FF","0203FF00"},

                //反向有功电能示值(总、费率1-N)
                {"06120400","02040000"},{"06120401","02040100"},{"06120402","02040200"},{"06120403","02040300"},{"061204FF","0204FF00"},




                //反向无功电能示值(总、费率1-N)
                {"06120500","02060000"},{"06120501","02060100"},{"06120502","02060200"},{"06120503","02060300"},{"061205FF","0206FF00"},






                {"06120601","00010000"},{"06120602","00020000"},{"06120603","00030000"},{"06120604","00040000"},
                {"06120701","00050000"},{"06120702","00060000"},{"06120703","00070000"},{"06120704","00080000"},

                {"06120801","02800004"},{"06120802","02800005"},//日期

            };
            #endregion

            #region 加载组合数据

            #region FF数据情况

            // Keys are the same five combined codes that ThreePhaseMeterReadItemFF holds.
            dicRelationFF = new Dictionary<string, string>() {
                {"061201FF","6"},{"061202FF","9"},{"061203FF","12"},{"061204FF","12"},{"061205FF","8"}
            };
            #endregion

            #endregion

            #endregion
        }

    }

}
