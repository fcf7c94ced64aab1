/*
 * Exposes one fixed-layout feature record through read-only properties. FeatureInfoStruct is laid
 * out sequentially with one-byte packing and inline fixed-size string buffers, so it can be
 * marshaled to or from an unmanaged block of memory. The wrapper keeps one such struct from its
 * constructor, and each getter returns a field of that struct. The struct can also be built from
 * text, in which case the seven counters are parsed as integers.
 */
using System;
using System.Runtime.InteropServices;

namespace TorvaZa.FactoryTalk.FTACommon
{
    internal class FeatureInfoWrapper
    {
        /// <summary>
        /// The struct is a value type, so the wrapper holds its own copy, and later changes to the
        /// caller's struct are not seen here.
        /// </summary>
        private FeatureInfoStruct featureInfoStruct;

        public FeatureInfoWrapper(FeatureInfoStruct data)
        {
            featureInfoStruct = data;
        }

        public string FeatureName
        {
            get { return featureInfoStruct.feature; }
        }

        public string ExpiryDate
        {
            get { return featureInfoStruct.expiry_date; }
        }

        public string StartDate
        {
            get { return featureInfoStruct.start_date; }
        }

        public string Version
        {
            get { return featureInfoStruct.version; }
        }

        public string Serial
        {
            get { return featureInfoStruct.serial; }
        }

        public int NumLic
        {
            get { return featureInfoStruct.num_lic; }
        }

        public int UserCnt
        {
            get { return featureInfoStruct.user_cnt; }
        }

        public int TotalInUse
        {
            get { return featureInfoStruct.total_in_use; }
        }

        public int Demo
        {
            get { return featureInfoStruct.demo; }
        }

        public int FloatInUse
        {
            get { return featureInfoStruct.float_in_use; }
        }

        public int Dup
        {
            get { return featureInfoStruct.dup; }
        }

        public int Borrowed
        {
            get { return featureInfoStruct.borrowed; }
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct FeatureInfoStruct
        {
            /// <summary>
            /// Buffer sizes are in characters and include the terminating null. ByValTStr keeps at
            /// most SizeConst - 1 characters, so a feature name is cut to 30 characters when
            /// marshaled.
            /// </summary>
            public const int MAX_FEATURENAME_LENGTH = 31;
            public const int DATE_LENGTH = 12;
            public const int MAX_VERSION_LENGTH = 11;
            public const int MAX_SERIAL_LEN = 65;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_FEATURENAME_LENGTH)]
            public string feature;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DATE_LENGTH)]
            public string expiry_date;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DATE_LENGTH)]
            public string start_date;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_VERSION_LENGTH)]
            public string version;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_SERIAL_LEN)]
            public string serial;

            /// <summary>
            /// With Pack = 1 the integers directly follow the last string buffer, with no padding
            /// bytes between them.
            /// </summary>
            public int num_lic;
            public int user_cnt;
            public int total_in_use;
            public int demo;
            public int float_in_use;
            public int dup;
            public int borrowed;

            public FeatureInfoStruct(string feature,
                                      string expiry_date,
                                      string start_date,
                                      string version,
                                      string serial,
                                      string num_lic,
                                      string user_cnt,
                                      string total_in_use,
                                      string demo,
                                      string float_in_use,
                                      string dup,
                                      string borrowed)
            {
                // Resets every field to its default before the assignments below.
                this = new FeatureInfoStruct();
                this.feature = feature;
                this.expiry_date = expiry_date;
                this.start_date = start_date;
                this.version = version;
                this.serial = serial;

                // Convert.ToInt32 turns a null string into 0. It throws FormatException for text
                // such as "abc" and OverflowException for "3000000000", so one bad counter stops
                // the whole construction.
                this.num_lic = Convert.ToInt32(num_lic);
                this.user_cnt = Convert.ToInt32(user_cnt);
                this.total_in_use = Convert.ToInt32(total_in_use);
                this.demo = Convert.ToInt32(demo);
                this.float_in_use = Convert.ToInt32(float_in_use);
                this.dup = Convert.ToInt32(dup);
                this.borrowed = Convert.ToInt32(borrowed);
            }
        }
    }
}
