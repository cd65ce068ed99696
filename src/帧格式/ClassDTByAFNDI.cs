/*
 * Holds the payload shapes for frames keyed by a two-digit group and an E8 identifier: one nested
 * class per identifier, and for most of them a public field of that class on the outer object.
 * There is no logic here, so any code that builds or parses a frame must assign the matching
 * object before it reads it. Classes ending in Dn mostly keep raw byte arrays ready to go into a
 * frame, while those ending in Up mostly keep decoded numbers and strings. Larger payloads nest
 * helper classes with suffixes such as 1, 2, Info or C1, and these are reached only through their
 * parent's members.
 */
using System;
using System.Collections.Generic;

namespace MeterReading.帧格式
{
    /// <summary>
    /// One instance holds at most one payload per identifier, so assigning a second payload of the
    /// same identifier replaces the reference to the first.
    /// </summary>
    public class ClassDTByAFNDI
    {
        /// <summary>
        /// Nothing is created here, so every payload field reads as null until a caller assigns it.
        /// </summary>
        public ClassDTByAFNDI()
        { 
        }

        /// <summary>
        /// The reply keeps WaitTime as an int, but the request below keeps WaitTime as a byte
        /// array, so converting between the two needs a width and byte order that this class does
        /// not record.
        /// </summary>
        public Struct_00_E8010001_Up Struct_00_E8010001UpObj;
        public class Struct_00_E8010001_Up
        {
            public int WaitTime;
        }

        public Struct_00_E8010001_Dn Struct_00_E8010001DnObj;
        public class Struct_00_E8010001_Dn
        {
            public byte[] WaitTime;
        }


        public Struct_00_E8010002_Up Struct_00_E8010002_UpObj;
        public class Struct_00_E8010002_Up
        {
            /// <summary>
            /// The raw status byte and its text form sit side by side, and nothing keeps them in
            /// step, so code that changes one must also update the other.
            /// </summary>
            public byte ErrorStatusWord;
            public string StrErrorStatusWord;
        }

        public Struct_00_E8010002_Dn Struct_00_E8010002DnObj;
        /// <summary>
        /// Same two members as the reply above, so the same pairing rule applies.
        /// </summary>
        public class Struct_00_E8010002_Dn
        {
            public byte ErrorStatusWord;
            public string StrErrorStatusWord;
        }



        public Struct_02_E8020201_Dn Struct_02_E8020201_DnObj;
        public class Struct_02_E8020201_Dn
        {
            /// <summary>
            /// The request keeps TaskId as raw bytes, while replies such as Struct_02_E8040205_Up
            /// keep a decoded int.
            /// </summary>
            public byte[] TaskId;
            public Struct_02_E8020201_Dn1 struct_02_E8020201_Dn1;
            public byte[] TimeOut;
            /// <summary>
            /// A single byte, so it can state at most 255; nothing ties it to Data.Length, so the
            /// two must be set together.
            /// </summary>
            public byte DataLength;
            public byte[] Data;
            /// <summary>
            /// This member and the two at the end are initialized when the object is created, so
            /// they are never null on a new instance, unlike struct_02_E8020201_Dn1, TaskId,
            /// TimeOut and Data.
            /// </summary>
            public Struct_02_E8020201_Dn2 Struct_ReadDataItems = new Struct_02_E8020201_Dn2();

            public byte BusinessCode;
            public byte FeatureCodes;
            public Struct_02_E8020201_Dn3 GatherInterval = new Struct_02_E8020201_Dn3();
            public Struct_02_E8020201_Dn4 PreciseTiming = new Struct_02_E8020201_Dn4();
        }


        /// <summary>
        /// Reached only through Struct_ReadDataItems; it has no field of its own on the outer
        /// class.
        /// </summary>
        public class Struct_02_E8020201_Dn2
        {
            public byte MeterType;
            public string StartTime;
            public byte GatherNum;
            public byte GatherTimeInterval;
            public byte DataItemNum;
            /// <summary>
            /// Holds one 32-bit identifier per entry, and DataItemNum, being a byte, can count at
            /// most 255 of them; nothing enforces that the two agree.
            /// </summary>
            public uint[] DataIdentity;
        }
        

        public class Struct_02_E8020201_Dn3
        {
            public byte Gather;
        }
        

        public class Struct_02_E8020201_Dn4
        {
            public byte[] TimingData;
        }
        


        /// <summary>
        /// Reached only through struct_02_E8020201_Dn1, which starts null, so it must be created
        /// before its three flags are set.
        /// </summary>
        public class Struct_02_E8020201_Dn1
        {
            /// <summary>
            /// Byte is the same type as byte, so these three flags are all single bytes.
            /// </summary>
            public Byte TaskResponseFlag;
            public byte TaskLevel;
            public byte TaskTransferFlag;
        }

        public Struct_02_E8020202_Dn Struct_02_E8020202_DnObj;
        public class Struct_02_E8020202_Dn
        {
            public byte[] TaskId;
        }
     

        public Struct_02_E8000203_Up Struct_02_E8000203_UpObj;
        public class Struct_02_E8000203_Up
        {
            public int NoFinishTaskNum;
        }
       

        public Struct_02_E8030204_Dn Struct_02_E8030204_DnObj;
        /// <summary>
        /// StartIndex stays as raw bytes, while SearchNum is one byte and so asks for at most 255
        /// entries.
        /// </summary>
        public class Struct_02_E8030204_Dn
        {
            public byte[] StartIndex;
            public byte SearchNum;
        }

      

        public Struct_02_E8040204_Up Struct_02_E8040204_UpObj;
        public class Struct_02_E8040204_Up
        {          
            /// <summary>
            /// A count kept separately from TaskIdList; nothing links it to the array's length.
            /// </summary>
            public int ReportTaskNum;
            public Struct_02_E8040204_Up1[] TaskIdList;
        }
        public class Struct_02_E8040204_Up1
        {
            public int TaskId;
        }
        


        public Struct_02_E8030205_Dn Struct_02_E8030205_DnObj;
        public class Struct_02_E8030205_Dn
        {
            public byte[] TaskId;
        }

       
        public Struct_02_E8040205_Up Struct_02_E8040205_UpObj;
        public class Struct_02_E8040205_Up
        {
            public int TaskId;
            /// <summary>
            /// Decoded into three separate bytes rather than kept as one packed value.
            /// </summary>
            public Struct_02_E8040205_Up1 TaskPatternWord;
            public int DestinationAddressNum;
            public Struct_02_E8040205_Up2[] DestinationAddressList;
            /// <summary>
            /// One byte for the length, so a value from 0 to 255, held apart from Data.
            /// </summary>
            public byte DataLength;
            public byte[] Data;
        }
        public class Struct_02_E8040205_Up1
        {
            public byte TaskResponseFlag;
            public byte TaskLevel;
            public byte TaskPatternWordByte;
        }
        public class Struct_02_E8040205_Up2
        {
            public string DestinationAddress;
        }
        


        public Struct_02_E8000206_Up Struct_02_E8000206_UpObj;
        public class Struct_02_E8000206_Up
        {
            /// <summary>
            /// A ushort, so the value ranges from 0 to 65535.
            /// </summary>
            public ushort AssignableTaskNum;
        }

        public Struct_03_E8000301_Up Struct_03_E8000301_UpObj;
        public class Struct_03_E8000301_Up
        {
            public string VendorCodeStr;
            public string ChipCodeStr;
            public string VersionDate;
            public string Version;
        }

        public Struct_03_E8000302_Up Struct_03_E8000302_UpObj;
        public class Struct_03_E8000302_Up
        {
            /// <summary>
            /// For example, per the note, 0x54 (binary 01 01 01 00) gives a 1M rate in bits 7-6,
            /// high-speed local downlink in bits 5-4, high-speed local uplink in bits 3-2, a small
            /// frequency offset in bit1 and a small channel in bit0.
            /// </summary>
            public byte TelWay;//通信卡类型：宽带载波，窄带无线，窄带载波，路由模块，通信接口类型（低4位）和通信速率（高4位）
            public byte[] SupportDataLength;//报文扩展：支持数据长度上行S 1字节
            //报文扩展：支持数据长度下行R 1字节
            /* 支持数据长度上行S 1字节
            支持数据长度下行R 1字节
                bit7-5：表示数据长度类型，000 表示 64 字节，001 表示 128 字节，010 表示 256 字节,
                011 表示 512 字节，100 表示 1024 字节， 同时又占用 bit0-4 之间的 长度位来存储后，可变长度的数据长度
                bit4-0：1024 字节之后可变数据长度的后续数据域，比如需要 4096 字节，则此处应该展开二级后续数据
            */
            public byte[] Stu2; //握手秒数下行R 1字节：0 表示默认，延续前面的设置；非0 表示重新设置握手秒数
            /// <summary>
            /// Per the note below, 0x20, 0x40, 0x60, 0x80 and 0x00 carry 001, 010, 011, 100 and 000
            /// in bits 7-5, which read as 128, 256, 512, 1024 and 64 bytes respectively.
            /// </summary>
            public byte Stu3;//字节↓17bit7-6：载波从节点报文速率，00：0.5M，01：1M，10：1.5M，11：2M
                                //下行速率bit5-4：01：高速本地，10：高速远程，11：低速远程；上行速率bit3-2：01：高速本地，10：高速远程，11：低速远程
                                //载波信道bit1：0-小频偏，1-大频偏载波信道bit0：0-小信道，1-大信道
            public byte[] Stu4;//版本属性1上行A 1字节
            public byte[] Stu5;//版本属性2上行A 1字节
            public byte[] Stu6;//版本属性3上行A 1字节
            public byte[] Stu7;//版本属性4上行A 1字节
            public byte[] Stu8;//模块上线扩展属性上行：
            /// <summary>
            /// These four strings repeat the shape of Struct_03_E8000301_Up alongside the raw
            /// attribute bytes above.
            /// </summary>
            public string VendorCodeStr;
            public string ChipCodeStr;
            public string VersionDate;
            public string Version;
        }

        public Struct_03_E8000303_Up Struct_03_E8000303_UpObj;
        public class Struct_03_E8000303_Up
        {
            /// <summary>
            /// Kept as text here, while the request Struct_04_E8020401_Dn carries CCO as a byte
            /// array.
            /// </summary>
            public string CCO;
        }

        public Struct_03_E8030306_Dn Struct_03_E8030306_DnObj;
        public class Struct_03_E8030306_Dn
        {
            /// <summary>
            /// The same StartIndex plus NodeCount pair recurs in the requests for 0365, 030E, 030F,
            /// 0311, 0312 and 030D, so paging requests of this group share one shape.
            /// </summary>
            public byte[] StartIndex;
            public byte NodeCount;
        }


        public Struct_03_E8040306_Up Struct_03_E8040306_UpObj;
        public class Struct_03_E8040306_Up
        {
            /// <summary>
            /// Two counts are kept: an int and a byte reply count, which can express at most 255;
            /// neither is tied to the length of NodeAddressArray.
            /// </summary>
            public int NodeCount;
            public byte ReplyNodeCount;
            public Struct_03_E8040306_Up1[] NodeAddressArray;
        }
        public class Struct_03_E8040306_Up1
        {
            public string NodeAddress;
        }


        public Struct_03_E8030365_Dn Struct_03_E8030365_DnObj;
        public class Struct_03_E8030365_Dn
        {
            public byte[] StartIndex;
            public byte NodeCount;
        }


        /// <summary>
        /// Its field on the outer class is declared further down, next to Struct_03_E803030E_DnObj.
        /// </summary>
        public class Struct_03_E8040365_Up
        {
            public int NodeCount;
            /// <summary>
            /// Decoded to an int, while the matching request keeps StartIndex as raw bytes.
            /// </summary>
            public int StartIndex;
            public byte ReplyNodeCount;
            public Struct_03_E8040365_Up1[] NodeList;
        }
        public class Struct_03_E8040365_Up1
        {
            public string NodeAddress;
            public Struct_03_E8040365_Up1C1 TopoInfo;
        }
        /// <summary>
        /// Per-node topology counters decoded to ints, with level and role nested one level deeper
        /// in NodeInfo.
        /// </summary>
        public class Struct_03_E8040365_Up1C1
        {
            public int NodeIdentity;
            public int ProxyNodeIdentity;
            public int NodeJoinNetTime;
            public int ProxyChangeTimes;
            public int OfflineTimes;
            public Struct_03_E8040365_Up1C1D1 NodeInfo;
        }
        public class Struct_03_E8040365_Up1C1D1
        {
            public byte NodeLevel;
            public string NodeRole;
        }


        public Struct_06_E8040602_Dn Struct_06_E8040602_DnObj;
        /// <summary>
        /// 搜表和广播校时时的参数 2017
        /// </summary>
        public class Struct_06_E8040602_Dn
        {
            public byte DataItemType;//数据项 0为搜表or精准校时；1为广播校时
            public uint Did;//58040400
            public byte[] DataItemContent;//数据项内容 BCD
        }
        public Struct_06_E8060601_Dn Struct_06_E8060601_DnObj;
        public class Struct_06_E8060601_Dn
        {
            /// <summary>
            /// Raw bytes; the layout of the date and time inside them is not described here.
            /// </summary>
            public byte[] NowDateTime;
        }


        public Struct_03_E8040365_Up Struct_03_E8040365_UpObj;
        public Struct_03_E803030E_Dn Struct_03_E803030E_DnObj;
        public class Struct_03_E803030E_Dn
        {
            public byte[] StartIndex;
            public byte NodeCount;
        }

        public Struct_03_E804030E_Up Struct_03_E804030E_UpObj;
        public class Struct_03_E804030E_Up
        {
            public int NodeCount;
            public byte ReplyNodeCount;
            /// <summary>
            /// Each entry pairs a node address string with one raw result byte.
            /// </summary>
            public Struct_03_E804030E_UpInfo[] NodeTransformerAreaIdentifyResults;
        }
        public class Struct_03_E804030E_UpInfo
        {
            public string NodeAddress;
            public byte TransformerAreaIdentifyResults;
        }

        public Struct_03_E803030F_Dn Struct_03_E803030F_DnObj;
        public class Struct_03_E803030F_Dn
        {
            public byte[] StartIndex;
            public byte NodeCount;
        }

        public Struct_03_E804030F_Up Struct_03_E804030F_UpObj;
        public class Struct_03_E804030F_Up
        {
            public int NodeCount;
            public byte ReplyNodeCount;
            public Struct_03_E804030F_UpInfo[] IdentityResults;
        }
        public class Struct_03_E804030F_UpInfo
        {
            public string NodeAddress;
            public string TransformerAreaCCO;
            /// <summary>
            /// An int here, while the similar Struct_03_E8040311_UpInfo keeps its Reserved member
            /// as a byte.
            /// </summary>
            public int Reserved;
        }



        public Struct_03_E8040310_Up Struct_03_E8040310_UpObj;
        public class Struct_03_E8040310_Up
        {
            public byte TransformerAreaIdentifyStatus;
            /// <summary>
            /// Two bytes, low byte first, so the remaining time ranges from 0 to 65535 in whatever
            /// unit the module reports.
            /// </summary>
            public int RemainingTime;
        }

        /// <summary>
        /// Same paging pair as the other node-list requests of this group.
        /// </summary>
        public Struct_03_E8030311_Dn Struct_03_E8030311_DnObj;
        public class Struct_03_E8030311_Dn
        {
            public byte[] StartIndex;
            public byte NodeCount;
        }

        public Struct_03_E8040311_Up Struct_03_E8040311_UpObj;
        public class Struct_03_E8040311_Up
        {
            public int NodeCount;
            public byte ReplyNodeCount;
            public Struct_03_E8040311_UpInfo[] NodeIdentityResultsInfo;
        }
        public class Struct_03_E8040311_UpInfo
        {
            public string NodeAddress;
            public byte TransformerAreaIdentifyResults;
            public byte Reserved;
            /// <summary>
            /// Each result carries the node address, a raw result byte, a reserved byte and the CCO
            /// as text.
            /// </summary>
            public string TransformerAreaCCO;
        }

        public Struct_03_E8030312_Dn Struct_03_E8030312_DnObj;
        public class Struct_03_E8030312_Dn
        {
            public byte[] StartIndex;
            public byte NodeCount;
        }

        public Struct_03_E8040312_Up Struct_03_E8040312_UpObj;
        public class Struct_03_E8040312_Up
        {
            public int NodeCount;
            public byte ReplyNodeCount;
            public Struct_03_E8040312_UpInfo[] NodeInfo;
        }
        public class Struct_03_E8040312_UpInfo
        {
            /// <summary>
            /// Version details per node are all kept as strings, matching the module-level shape in
            /// Struct_03_E8000301_Up.
            /// </summary>
            public string NodeAddress;
            public string VendorsCode;
            public string ChipCode;
            public string VersionTime;
            public string VersionNum;
        }



        public Struct_05_E8050501_Up Struct_05_E8050501_UpObj;
        public class Struct_05_E8050501_Up
        {
            public int TaskId;
            public byte DataLength;
            public byte[] DataByte;
            /// <summary>
            /// Mirrors the request Struct_02_E8020201_Dn: BusinessCode and FeatureCodes sit in
            /// Struct_05_E8050501_Up3, MeterType through DataItemNum sit in Struct_05_E8050501_Up4,
            /// and each DataItemResults entry pairs a Did with its decoded text instead of a bare
            /// uint list.
            /// </summary>
            public Struct_05_E8050501_Up2 LoadCurveGatherAndStorage;
        }

        public class Struct_05_E8050501_Up2
        {
            public Struct_05_E8050501_Up3 BusinessCodeAndFeatureCodes;
            public Struct_05_E8050501_Up4 ReadDataItemInfo;
        }
       

        /// <summary>
        /// GatherNum, GatherTimeInterval and DataItemNum are single bytes, so each is limited to
        /// 255, and DataItemNum is not tied to the length of DataItemResults.
        /// </summary>
        public class Struct_05_E8050501_Up4
        {
            public byte MeterType;
            public string StartTime;
            public byte GatherNum;
            public byte GatherTimeInterval;
            public byte DataItemNum;
            public Struct_05_E8050501_Up5[] DataItemResults;
        }
        public class Struct_05_E8050501_Up5
        {
            public uint Did;
            public string Data;
        }

        public class Struct_05_E8050501_Up3
        {
            public byte BusinessCode;
            public byte FeatureCodes;
        }


        public Struct_05_E8050502_Up Struct_05_E8050502_UpObj;
        public class Struct_05_E8050502_Up
        {
            /// <summary>
            /// Keeps the raw length byte with the content and its parsed form as strings;
            /// ParseResultsList is a separate list.
            /// </summary>
            public byte DataLength;
            public string DataContent;
            public string ParseResults;
            public List<string> ParseResultsList;//仅在ParseResultIndex对应的Index不为0xFF时使用
        }
      


        public Struct_05_E8050503_Up Struct_05_E8050503_UpObj;
        public class Struct_05_E8050503_Up
        {
            /// <summary>
            /// One byte, so it can report at most 255 nodes; it is not tied to NodeAddressList's
            /// length.
            /// </summary>
            public byte ReportNodeNum;
            public Struct_05_E8050503_Up1[] NodeAddressList;
        }

        public class Struct_05_E8050503_Up1
        {
            public string NodeAddress;
        }


        public Struct_05_E8050505_Up Struct_05_E8050505_UpObj;
        public class Struct_05_E8050505_Up
        {
            public int TaskId;
            public string NodeAddress;
            public string StrTaskStatus;
        }


        public Struct_05_E8050580_Up Struct_05_E8050580_UpObj;
        public class Struct_05_E8050580_Up
        {
            public string NodeAddress;
            public byte DeviceType;
            /// <summary>
            /// One byte, so it can count at most 255 meters, kept apart from MeterAddressList.
            /// </summary>
            public byte MeterNum;
            public string TransformerAreaCCO;
            public Struct_05_E8050580_UpInfo[] MeterAddressList;
        }
        public class Struct_05_E8050580_UpInfo
        {
            public string MeterAddress;
        }



        public Struct_04_E8020401_Dn Struct_04_E8020401_DnObj;
        public class Struct_04_E8020401_Dn
        {
            public byte[] CCO;
        }



        public Struct_04_E8020402_Dn Struct_04_E8020402_DnObj;
        public class Struct_04_E8020402_Dn
        {
            /// <summary>
            /// NodeCount is a byte, while the nodes themselves are strings rather than raw bytes,
            /// unlike most requests here.
            /// </summary>
            public byte NodeCount;
            public string[] NodeList;
        }



        public Struct_04_E8020403_Dn Struct_04_E8020403_DnObj;
        public class Struct_04_E8020403_Dn
        {
            /// <summary>
            /// Same shape as Struct_04_E8020402_Dn: a byte count plus a string array whose length
            /// is not checked against it.
            /// </summary>
            public byte NodeCount;
            public string[] NodeArray;
        }



        public Struct_04_E8020404_Dn Struct_04_E8020404_DnObj;
        public class Struct_04_E8020404_Dn
        {
            public byte Flag;
        }


        /// <summary>
        /// Its outer field, Struct_03_E8030304_DnObj, is declared further down with
        /// Struct_03_E8030308_DnObj.
        /// </summary>
        public class Struct_03_E8030304_Dn
        {
            public byte[] CommAddress;
            public byte DataLength;
        }

        public class Struct_03_E8030308_Dn
        {
            public byte[] NodeAddress;
        }


        public Struct_04_E8020490_Dn Struct_04_E8020490_DnObj;
        public class Struct_04_E8020490_Dn
        {
            /// <summary>
            /// A single raw byte; its values are not described here.
            /// </summary>
            public byte Band;
        }


        public Struct_03_E8030304_Dn Struct_03_E8030304_DnObj;

        public Struct_03_E8030308_Dn Struct_03_E8030308_DnObj;

        public Struct_03_E8030313_Dn Struct_03_E8030313_DnObj;
        public class Struct_03_E8030313_Dn
        {
            public byte[] NodeAddress;
            public byte ElementNum;
            /// <summary>
            /// A growable list, unlike the fixed arrays elsewhere; ElementNum is stored separately
            /// and nothing keeps it equal to InfoElement.Count.
            /// </summary>
            public List<byte> InfoElement;
        }



        public Struct_03_E8040313_Up Struct_03_E8040313_UpObj;
        public class Struct_03_E8040313_Up
        {
            public string NodeAddress;
            public List<Struct_03_E8040313_Up1> AssetInfoList;
        }
        /// <summary>
        /// Keeps the raw id, length and data read from the frame, plus four display members filled
        /// separately; InfoElementLength is one byte, so it can state at most 255.
        /// </summary>
        public class Struct_03_E8040313_Up1
        {
            public byte InfoElementId;
            public byte InfoElementLength;
            public byte[] InfoElementData;

            public string StrValue1;
            public string StrValue2;
            public int NFormatType;
            public string StrFieldName;
        }


        public Struct_03_E803030D_Dn Struct_03_E803030D_DnObj;
        public class Struct_03_E803030D_Dn
        {
            public byte[] StartIndex;
            public byte NodeCount;
        }
       

        public Struct_03_E803030D_Up Struct_03_E803030D_UpObj;
        public class Struct_03_E803030D_Up
        {
            public int NodeCount;
            public byte ReplyNodeCount;
            /// <summary>
            /// Each entry pairs an address with three strings of phase details in
            /// Struct_03_E803030D_Up2.
            /// </summary>
            public Struct_03_E803030D_Up1[] NodePhaseInfo;
        }
        public class Struct_03_E803030D_Up1
        {
            public string NodeAddress;
            public Struct_03_E803030D_Up2 PhaseInfo;
        }
        public class Struct_03_E803030D_Up2
        {
            public string PhaseIdentity;
            public string PhaseFeatures;
            public string ProtocolType;
        }

       

        public Struct_07_E8000704_Up Struct_07_E8000704_UpObj;
        public class Struct_07_E8000704_Up
        {
            /// <summary>
            /// Progress and the file id are kept as text, while the failed-node count is an int.
            /// </summary>
            public string FileProcessProgress;
            public string UnfinishedFileId;
            public int FailNodeNum;
        }

        public Struct_07_E8030705_Up Struct_07_E8030705_UpObj;
        public class Struct_07_E8030705_Up
        {
            /// <summary>
            /// An int total and a byte reply count, with the addresses as strings; the array length
            /// is not tied to either count.
            /// </summary>
            public int NodeCount;
            public byte ReplyCount;
            public string[] NodeAddress;
        }

        /// <summary>
        /// It has no field on the outer class, so code that uses it must create and hold its own
        /// instance.
        /// </summary>
        public class Struct_07_E8000703_Up
        {
            public string FileProperty;//文件质量
            public byte FileId;//文件标识
            public string DestinationAddress;
            public int FileSegmentNum;
            /// <summary>
            /// Decoded to ints, while Struct_07_E8020701_Dn carries FileSegmentNum, FileSize and
            /// FileVerify as byte arrays and FileProperty as a byte.
            /// </summary>
            public int FileSize;
            public int FileVerify;
            public int SuccessReceiveFileSegmentNum;
        }

        public Struct_07_E8020701_Dn Struct_07_E8020701_DnObj;
        public class Struct_07_E8020701_Dn
        {
            public byte FileProperty;
            public byte FileId;
            public byte[] DestinationAddress;
            public byte[] FileSegmentNum;
            public byte[] FileSize;
            public byte[] FileVerify;
            /// <summary>
            /// One byte, so the timeout ranges from 0 to 255.
            /// </summary>
            public byte FileSendTimeOut;
        }


        public Struct_07_E8020702_Dn Struct_07_E8020702_DnObj;
        public class Struct_07_E8020702_Dn
        {
            /// <summary>
            /// All four members are raw byte arrays; nothing checks FileSegmentContent's length
            /// against the value held in FileSegmentLength.
            /// </summary>
            public byte[] FileSegmentIndex;
            public byte[] FileSegmentLength;
            public byte[] FileSegmentContent;
            public byte[] FileSegmentVerify;
        }
    }
}
