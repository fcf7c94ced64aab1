using System;

namespace SELDALOR.MSP.Validation
{
    /// <summary>
    /// The identities of the validation rules; PackageValidator keys its results by them.
    /// </summary>
    public static class ValidationRuleGUIDConst
    {
        /// <summary>The manifest (PackagingConfig.xml) loads and holds the package identity.</summary>
        public static readonly Guid PACKAGE_MANIFEST_CONTENT = new Guid("5D0F6A64-7B0B-4C55-9C31-2D1A8E0B6F01");

        /// <summary>Each user manual has a neutral file, valid and unrepeated cultures and titles.</summary>
        public static readonly Guid PACKAGE_USERMANUALS_GLOABALIZATION = new Guid("5D0F6A64-7B0B-4C55-9C31-2D1A8E0B6F02");

        /// <summary>The module profile and resource files that the package names are in it.</summary>
        public static readonly Guid PKG_BASIC_FILES = new Guid("5D0F6A64-7B0B-4C55-9C31-2D1A8E0B6F03");

        /// <summary>Every resource file has a version that this workbench has a loader for.</summary>
        public static readonly Guid PKG_RESOURCE_CCW_COMPATIBILITY = new Guid("5D0F6A64-7B0B-4C55-9C31-2D1A8E0B6F04");

        /// <summary>The SDK that built the package is not newer than this workbench.</summary>
        public static readonly Guid PKG_SDK_VERSION_CCW_COMPATIBILITY = new Guid("5D0F6A64-7B0B-4C55-9C31-2D1A8E0B6F05");
    }
}
