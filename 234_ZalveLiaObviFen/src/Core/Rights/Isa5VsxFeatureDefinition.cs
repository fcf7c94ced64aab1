/*
 * Holds identifiers used for feature checks: a package GUID kept both as a string constant and as
 * a parsed Guid, a separate GUID for the embedded-file import feature, and string names of
 * individual features. The strings are const, so their values are copied into any assembly that
 * references them, which must be rebuilt to see a change.
 */
using System;

namespace ZalveLia.ObviFen.Core.Rights
{
   public static class Isa5VsxFeatureDefinition
   {
      #region attributes
      public const string GuidIsa5VsxPkgString = "34B3408C-B3A7-4298-A707-04425181B5A0";
      /// <summary>
      /// Parsed once when the type is initialized from the string above; a malformed string would
      /// make the type initializer throw on first use of the class.
      /// </summary>
      public static readonly Guid GuidIsa5VsxPkg = new Guid(GuidIsa5VsxPkgString);

      /// <summary>
      /// The plug-in whose local feature matrix holds the embedded-file import feature.
      /// </summary>
      public static readonly Guid FeatureImportEmbeddedFilesGuid = new Guid("6E0B7C52-3D4A-4F1B-9A8E-2C5D7F1E4B93");

      public const string FeaturePassword = "Password";
      public const string FeatureTargetPassword = "Target Password";
      public const string FeatureConfigurationPassword = "Configuration Password";
      public const string FeatureSupportIEC61850Property = "Support IEC61850 Property";
      public const string FeatureMultipleDevice = "Multiple Device";
      public const string FeatureUploadDialog = "Upload Dialog";
      public const string FeatureCAM5Licensing = "CAM5 Licensing";
      public const string FeatureDeviceTargetProperty = "Device Target Property";
      public const string FeatureImportTargetMismatch = "Import Target Mismatch";

      public const string FeatureEnableCVT = "EnableCVT";
      public const string FeatureCheckUserAddressUniqueness = "Check UserAddress Uniqueness";

      public const string FeatureUserAddressColumn = "UserAddress Column";
      public const string FeatureDrvNameColumn = "DRV Name Column";
      public const string FeatureDrvCommentColumn = "DRV Comment Column";
      public const string FeatureWriteAccess = "WriteAccess Enabled";
      public const string FeatureSupportRetainFbIntance = "Support Retain For FB instances";

      #endregion
   }
}
