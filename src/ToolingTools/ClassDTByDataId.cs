/*
 * Groups related text values into a nested class and exposes it through a single field that is
 * created along with the outer object, so callers can set its members without a null check.
 */
namespace MeterReading.ToolingTools
{
    public class ClassDTByDataId
    {
        /// <summary>
        /// 厂商代码及版本信息
        /// </summary>
        public DataId_048200FF Id_048200FF = new DataId_048200FF();

        public class DataId_048200FF
        {
            public string VendorCode;
            public string SoftVersioninfo;
            public string Version;
            public string ChipManu;


            /// <summary>
            /// Each member is a plain public string, so it holds whatever text a caller assigns,
            /// with no parsing or validation.
            /// </summary>
            public string RomsPostsData;

            public string MACAddress;

            public string HardWareInfo;
            public string HardPostsData;

            public string SoftVersionNo;
            public string SoftPostsData;

            public string HardWareVersionNo;
            public string HardWarePostsData;

            public string Applicationversion;
        }
    }
}
