namespace ZalveLia.ObviFen.DataImport.Xml 
{
    /// <summary>
    /// Class of useful string consts for Data Xml Imports.
    /// </summary>
    public static class FileVersions
    {
        public const string DXML_FILE_VERSION_200_0 = "200.00.000"; // version number of pre 2.0 (1.x) Data XML import and export. This version does not exist anymore.
        public const string DXML_FILE_VERSION_200_1 = "200.00.001"; // version number of Version 2.0 Data XML import and export. This version does not exist anymore.
        public const string DXML_FILE_VERSION_200_2 = "200.00.002"; // Version 200.00.002 adds support for character encoding in string dxml variables. This support has been added for the A9 compiler, but could be effective also for other targets.
        /// <summary>
        /// Each format change needs a new constant here and this alias moved to it; version
        /// 200.00.002 added character encoding for string variables.
        /// </summary>
        public const string DXML_FILE_VERSION_CURRENT = DXML_FILE_VERSION_200_2; // This version number is manually incremented at each modified version of the file format. All other modules should use this constant instead of DXML_FILE_VERSION_200_0.

        /// <summary>
        /// System.Version parses the three dotted parts, so "200.00.002" compares as 200.0.2;
        /// compare these objects, not the strings, to order file versions.
        /// </summary>
        public static System.Version FILE_VERSION_200_0 = new System.Version(DXML_FILE_VERSION_200_0); // version number of pre 2.0 (1.x) Data XML import and export. This version does not exist anymore.
        public static System.Version FILE_VERSION_200_1 = new System.Version(DXML_FILE_VERSION_200_1); // version number of Version 2.0 Data XML import and export. This version does not exist anymore.
        public static System.Version FILE_VERSION_200_2 = new System.Version(DXML_FILE_VERSION_200_2); 

        /// <summary>
        /// This version number is manually incremented at each modified version of the file format. All other modules should use this constant instead of DXML_FILE_VERSION_200_0.
        /// </summary>
        public static System.Version FILE_VERSION_CURRENT = new System.Version(DXML_FILE_VERSION_CURRENT); 
    }
}
