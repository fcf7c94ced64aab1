namespace NORSAREX.Globalization {
    /// <summary>
    ///   Strongly typed access to the units of the muting page (MutingRes.resx).
    /// </summary>
    public class MutingRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal MutingRes() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("NORSAREX.Globalization.MutingRes", typeof(MutingRes).Assembly);
                }
                return resourceMan;
            }
        }
        
        public static global::System.Globalization.CultureInfo Culture { get; set; }
        
        public static string MilliSecondUnit {
            get {
                return ResourceManager.GetString("MilliSecondUnit", Culture);
            }
        }
        
        public static string SecondUnit {
            get {
                return ResourceManager.GetString("SecondUnit", Culture);
            }
        }
        
        public static string MinuteUnit {
            get {
                return ResourceManager.GetString("MinuteUnit", Culture);
            }
        }
        
        public static string HoursUnit {
            get {
                return ResourceManager.GetString("HoursUnit", Culture);
            }
        }
        
        public static string DayUnit {
            get {
                return ResourceManager.GetString("DayUnit", Culture);
            }
        }
    }
}
