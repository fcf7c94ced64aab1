/*
 * Holds the package and command set Guids, as constant strings and as parsed Guid values, plus
 * fixed product and resource metadata.
 */
namespace ZalveLia.Acf {
    using System;

    public static class SetupInfo {
        public const string guidAcfVsxPkgString = "76ee56b9-6bf4-4fe9-b51c-56542fe1d0ee";

        public const string guidAcfVsxCmdSetString = "b5e53a6b-e2a6-421b-b1a3-42ecb6cfe4d8";

        public static readonly Guid guidAcfVsxPkg =
            new Guid(guidAcfVsxPkgString);

        /// <summary>
        /// Parsed from the constant string above, so both forms name the same Guid;
        /// NodeTypeResource builds its command ids on it.
        /// </summary>
        public static readonly Guid guidAcfVsxCmdSet =
            new Guid(guidAcfVsxCmdSetString);

        public const string MinimumVSEdition = "Standard";
        public const string ProductVersion = "1.0";
        public const string PackageName = "ZalveLia.Acf.AcfVsxPackage";
        public const string CompanyName = "ZalveLia";
        public const short PlkResourceId = 1; 
        public const string LocalizedProductName = "#110";
        public const string LocalizedProductDescription = "#112";
        public const int IconResourceId = 400;
    }
}
