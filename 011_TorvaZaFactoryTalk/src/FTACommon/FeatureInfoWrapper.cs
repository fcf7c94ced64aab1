/*
 * Holds one feature's license record in a fixed-layout struct and exposes its fields through
 * read-only properties. The struct can be built from strings, with the count fields parsed to
 * integers. Its fixed-size inline strings let it be marshaled to or from unmanaged memory. The
 * wrapper copies the struct once at construction and never changes it.
 */
using System.Runtime.InteropServices;

namespace TorvaZa.FactoryTalk.FTACommon
{
    ///
    /// This class would populate FTA license informtion for all FTA packages 
    /// 
    internal class FeatureInfoWrapper
    {
        /// <summary>
        /// Pack = 1 removes padding. With the default ANSI char set, each inline string takes
        /// SizeConst bytes, giving 131 string bytes plus seven 4-byte ints, 159 bytes in all. Field
        /// order is the layout, so reordering breaks marshaling.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct FeatureInfoStruct
        {
            /// <summary>
            /// The attributes below repeat these sizes as literals, so changing a constant alone
            /// leaves the layout unchanged.
            /// </summary>
            public const int MAX_FEATURENAME_LENGTH = 31;
            public const int DATE_LENGTH = 12;
            public const int MAX_VERSION_LENGTH = 11;
            public const int MAX_SERIAL_LEN = 65;

            /// <summary>
            /// ByValTStr truncates longer text and keeps the last slot for the terminator, so at
            /// most 30 characters of the name survive marshaling.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
            public string feature;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 12)]
            public string expiry_date;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 12)]
            public string start_date;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
            public string version;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
            public string serial;
            public int num_lic;
            public int user_cnt;
            public int total_in_use;
            public int demo;
            public int float_in_use;
            public int dup;
            public int borrowed;

            public FeatureInfoStruct(string feature, string expiry_date, string start_date, string version, string serial, string num_lic, string user_cnt, string total_in_use, string demo, string float_in_use, string dup, string borrowed)
            {
                this.feature = feature;
                this.expiry_date = expiry_date;
                this.start_date = start_date;
                this.version = version;
                this.serial = serial;
                // Convert.ToInt32 turns a null string into 0, but throws on empty or non-numeric
                // text and on values beyond int range; "5" becomes 5.
                this.num_lic = System.Convert.ToInt32(num_lic);
                this.user_cnt = System.Convert.ToInt32(user_cnt);
                this.total_in_use = System.Convert.ToInt32(total_in_use);
                this.demo = System.Convert.ToInt32(demo);
                this.float_in_use = System.Convert.ToInt32(float_in_use);
                this.dup = System.Convert.ToInt32(dup);
                this.borrowed = System.Convert.ToInt32(borrowed);
            }
        }

        FeatureInfoStruct featureInfoStruct;

        /// <summary>
        /// The struct is a value type, so this stores a copy that later changes to the caller's
        /// variable do not reach.
        /// </summary>
        public FeatureInfoWrapper(FeatureInfoStruct data)
        {
            featureInfoStruct = data;
        }

        public string FeatureName { get { return featureInfoStruct.feature; } }
        public string ExpiryDate { get { return featureInfoStruct.expiry_date; } }
        public string StartDate { get { return featureInfoStruct.start_date; } }
        public string Version { get { return featureInfoStruct.version; } }
        public string Serial { get { return featureInfoStruct.serial; } }
        public int NumLic { get { return featureInfoStruct.num_lic; } }
        public int UserCnt { get { return featureInfoStruct.user_cnt; } }
        public int TotalInUse { get { return featureInfoStruct.total_in_use; } }
        public int Demo { get { return featureInfoStruct.demo; } }
        public int FloatInUse { get { return featureInfoStruct.float_in_use; } }
        public int Dup { get { return featureInfoStruct.dup; } }
        public int Borrowed { get { return featureInfoStruct.borrowed; } }
    }
}
