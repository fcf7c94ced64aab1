namespace ZalveLia.MLConverter.Globalization 
{ 
    /// <summary>
    /// These are compile-time constants, so callers in other assemblies keep the old values until
    /// they are rebuilt.
    /// </summary>
    public static class CcwProductInfo 
    { 
        public const string Company = "Fenlevio Automation, Inc."; 
        public const string Copyright = "Copyright © 2015 Fenlevio Automation Technologies, Inc. All Rights Reserved."; 
        public const string ProductName = "Connected Component Workbench"; 
        public const string Trademark = "Fenlevio Automation, Inc."; 
        public const string ProductVersion = "1.00.00"; 
        /// <summary>
        /// Must stay a valid culture name for CultureInfo to accept it.
        /// </summary>
        public const string Culture = "en-US";
    } 
}
