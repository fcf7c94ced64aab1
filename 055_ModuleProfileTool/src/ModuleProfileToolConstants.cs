namespace ModuleProfileTool
{
    /// <summary>
    /// Define a constant class to store the global values which shall not be changed.
    /// </summary>
    public static class ModuleProfileToolConstants
    {
        /// <summary>
        /// Module profile tool's major version.
        /// Should be assigned to the icon's dll library.
        /// </summary>
        public static ushort ModuleProfileToolMajorVersion = 2;

        /// <summary>
        /// Module profile tool's minor version.
        /// </summary>
        public static ushort ModuleProfileToolMinorVersion = 0;

        /// <summary>
        /// profile revision starts from 1
        /// </summary>
        public static ushort MinProfileRevision = 1; 
        /// <summary>
        /// Profile revisions run from 1 to 999 inclusive. These limits are static fields rather
        /// than const, so any code can reassign them at run time.
        /// </summary>
        public static ushort MaxProfileRevision = 999;   

        /// <summary>
        /// Module Major revision has a range
        /// So far is the maximum value is 31, which need 5-bit to record.
        /// </summary>
        public static ushort MinMajorRevision = 0;         
        /// <summary>
        /// 31 is the largest value of the 5-bit major field that GetModuleMajorRevision reads from
        /// bits 5 to 9 of ModuleRevision.
        /// </summary>
        public static ushort MaxMajorRevision = 31;
        public static ushort MaxUPMajorRevision = 255;

        /// <summary>
        /// Module Minor Revision has a range
        /// So far, the maximum value is 15, which need 4-bit to record
        /// </summary>
        public static ushort MinMinorRevision = 0;        
        /// <summary>
        /// 15 is the largest value of the 4-bit minor field that GetModuleMinorRevision reads from
        /// bits 10 to 13 of ModuleRevision.
        /// </summary>
        public static ushort MaxMinorRevision = 15;
        public static ushort MaxUPMinorRevision = 255;


        /// <summary>
        /// Analog Module's Channel will have the below max and min value.
        /// </summary>
        public static ushort MinAnalogModuleChannel = 0;
        public static ushort MaxAnalogModuleChannel = 32;

        /// <summary>
        /// Define the minimum module FWOS.
        /// Should follow the EtherNetIP spec.
        /// </summary>
        public static ushort MinimumFWOSVersion = 9;
        public static ushort MinimumFWOSVersionForUPM = 11;

        /// <summary>
        /// Digital Module's Channel will have the below max and min value.
        /// </summary>
        public static ushort MinDigitalModuleChannel = 0;
        public static ushort MaxDigitalModuleChannel = 64;

        /// <summary>
        /// Define the default value
        /// </summary>
        public static string EnglishLCID = "1033";   //English
        /// <summary>
        /// Word lengths range from 0 to 128 inclusive.
        /// </summary>
        public static ushort MinWordLength = 0;
        public static ushort MaxWordLength = 128;
    }
}
