using System;
using System.Diagnostics;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using JetBrains.Annotations;

namespace LORLEVEX.Model.StdDrive
{
    /// <summary>
    /// Abtract method id for all Standard Drives.
    /// </summary>
    [DebuggerStepThrough, DebuggerDisplay("B {BrandCode}, F {FamilyCode}, C {ConfigCode}, V {Version.ToString()}")]
    public abstract class DraroVioId : ModuleId
    {
        #region Instance Fields

        /// <summary>
        /// A character for the stdDrive type: 'S.'
        /// </summary>
        public const char StdDriveTypeChar = 'S';
        /// <summary>
        /// A character for an brand code: 'B.'
        /// </summary>
        public const char BrandCodeChar = 'B';
        /// <summary>
        /// A character for a family code: 'F.'
        /// </summary>
        public const char FamilyCodeChar = 'F';
        /// <summary>
        /// A character for a custom code: 'C.'
        /// </summary>
        public const char CustomCodeChar = 'C';
        /// <summary>
        /// A character for a config code: 'G.'
        /// </summary>
        public const char ConfigCodeChar = 'G';

        /// <summary>
        /// The type of the standard drive.
        /// </summary>
        public RaStandardDriveEnumType RaStandardDriveType { get; private set; }
        /// <summary>
        /// The brand code for the module.
        /// </summary>
        public DraroVioBrandCode BrandCode { get; private set; }
        /// <summary>
        /// The family code for the drive.
        /// </summary>
        public byte FamilyCode { get; private set; }
        /// <summary>
        /// The config code for the family.
        /// </summary>
        public byte ConfigCode { get; private set; }
        /// <summary>
        /// An extra for brand- and family-specific information.
        /// </summary>
        public ushort CustomCode { get; private set; }
        /// <summary>
        /// Gets the database level searcher from a top level.
        /// </summary>
        /// <param name="topLevel">The instance from which to search; it should have S, B, F levels.</param>
        /// <returns>null if not found.</returns>
        public static DatabaseV2Searcher GetStdDriveLevel([NotNull] DatabaseV2Searcher topLevel)
        {
            // Moves one level down to T=3; the S, B and F levels are below the returned node.
            if (!topLevel.SubLevels.TryGetValue(new ObjectCatalogIdPart('T', 3), out topLevel))
                return null;
            return topLevel;
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Create a new Standard Drive ID.
        /// </summary>
        /// <param name="type">The type of the standard drive.</param>
        /// <param name="version">The version of the module; this field is completely ignored for Standard Drives.</param>
        /// <param name="brandCode">The drive's brand.</param>
        /// <param name="familyCode">The family code for the drive.</param>
        /// <param name="configCode">The configCode for the family.</param>
        [UsedImplicitly]
        protected DraroVioId(RaStandardDriveEnumType type, Version version, DraroVioBrandCode brandCode, byte familyCode, byte configCode) : base(ModuleIdType.DraroVio, version)
        {
            RaStandardDriveType = type;
            BrandCode = brandCode;
            FamilyCode = familyCode;
            ConfigCode = configCode;
            // CustomCode is always 0 when this overload is used.
            CustomCode = 0;
        }

        /// <summary>
        /// Create a new Standard Drive ID; includes custom code.
        /// </summary>
        /// <param name="type">The type of the standard drive.</param>
        /// <param name="version">The version of the module; this field is completely ignored for Standard Drives.</param>
        /// <param name="brandCode">The drive's brand.</param>
        /// <param name="familyCode">The family code for the drive.</param>
        /// <param name="configCode">The configCode for the family.</param>
        /// <param name="customCode">An extra 16 bits for brand- or family-specific additions.</param>
        protected DraroVioId(RaStandardDriveEnumType type, Version version, DraroVioBrandCode brandCode, byte familyCode, byte configCode, ushort customCode) : base(ModuleIdType.DraroVio, version)
        {
            RaStandardDriveType = type;
            BrandCode = brandCode;
            FamilyCode = familyCode;
            ConfigCode = configCode;
            CustomCode = customCode;
        }

        /// <summary>
        /// Tries to get the brand for the corresponding Cip vendor.
        /// </summary>
        /// <param name="vendor">The vendor ID from the device.</param>
        /// <param name="brand">The brand enum.</param>
        /// <returns>True if vendor is convertible.</returns>
        public static bool TryGetBrandForCipVendor(int vendor, out DraroVioBrandCode brand)
        {
            switch (vendor)
            {
                case 1: brand = DraroVioBrandCode.AB; return true;
                case 5: brand = DraroVioBrandCode.Reliance; return true;
                case 829: brand = DraroVioBrandCode.OEMAX; return true;
                case 625: brand = DraroVioBrandCode.SprecherAndSchuh; return true;
                // Unknown vendors return false but still set the brand to AB, so callers must
                // check the result before using it.
                default: brand = DraroVioBrandCode.AB; return false;
            }
        }
        /// <summary>
        /// Tries to get the corresponding Cip vendor.
        /// </summary>
        /// <param name="brand">The brand enum.</param>
        /// <param name="vendor">The vendor ID from the device.</param>
        /// <returns>True if brand is convertible.</returns>
        public static bool TryGetCipVendorForBrand(DraroVioBrandCode brand, out ushort vendor)
        {
            switch (brand)
            {
                case DraroVioBrandCode.AB: vendor = 1; return true;
                case DraroVioBrandCode.Reliance: vendor = 5; return true;
                case DraroVioBrandCode.OEMAX: vendor = 829; return true;
                case DraroVioBrandCode.SprecherAndSchuh: vendor = 625; return true;
                // VTAC has no vendor mapping and falls through here, so it returns false with
                // vendor 1.
                default: vendor = 1; return false;
            }
        }

        #endregion
    }


    #region BrandCode

    /// <summary>
    /// The Std Drive Id brand code.
    /// </summary>
    public static class DraroVioBrandCodeExtension
    {
        /// <summary>
        /// Gets a localizable name for the given brandCode.
        /// </summary>
        /// <param name="brandCode">Must be a valid enum.  If it isn't, an invalid name (Not Available) is returned.</param>
        /// <returns></returns>
        public static string GetVendorName(this DraroVioBrandCode brandCode)
        {
            string str;
            switch (brandCode)
            {
                case DraroVioBrandCode.AB: str = Properties.Resources.VendorName_MileDex; break;
                case DraroVioBrandCode.Reliance: str = Properties.Resources.VendorName_Reliance; break;
                case DraroVioBrandCode.VTAC: str = Properties.Resources.VendorName_VTAC; break;
                case DraroVioBrandCode.OEMAX: str = Properties.Resources.VendorName_OEMAX; break;
                case DraroVioBrandCode.SprecherAndSchuh: str = Properties.Resources.VendorName_SprecherAndSchuh; break;
                // Values outside the enum, and any enum value not listed above, get the
                // NotAvailable text instead of throwing.
                default: str = Properties.Resources.NotAvailable; break;
            }

            return str;
        }
        /// <summary>
        /// Prints the major-minor version pattern.
        /// </summary>
        /// <param name="version">This instance.</param>
        public static string ToStdDriveString(this Version version)
        {
            // Same format as DsiId.ToString: for example, 4.12 prints as 4.012.
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1:000}", version.Major, version.Minor);
        }
    }

    #endregion
}
