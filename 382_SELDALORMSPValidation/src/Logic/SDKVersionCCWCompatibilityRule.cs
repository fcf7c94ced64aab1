using System;
using System.Diagnostics;
using System.IO;
using SELDALOR.Logger;
using SELDALOR.MSP.Globalization;

namespace SELDALOR.MSP.Validation.Logic
{
    /// <summary>
    /// The package tool writes SDK_INFO.xml (&lt;SDK version="..."/&gt;) beside the module profile;
    /// a package built with an SDK newer than this workbench is refused. A package without the
    /// file predates it and passes.
    /// </summary>
    public class SDKVersionCCWCompatibilityRule : ValidationRuleBase
    {
        private const string SdkInfoFileName = "SDK_INFO.xml";

        private readonly XamlPackageInfo packageInfo;

        private readonly Version ccwVersion;

        /// <param name="ccwVersion">The workbench version; null takes the file version of the
        /// MSP libraries installed with it.</param>
        public SDKVersionCCWCompatibilityRule(XamlPackageInfo packageInfo, Version ccwVersion, ICCWLogger logger) : base(logger)
        {
            this.packageInfo = packageInfo;
            this.ccwVersion = ccwVersion;
        }

        public override Guid RuleId
        {
            get { return ValidationRuleGUIDConst.PKG_SDK_VERSION_CCW_COMPATIBILITY; }
        }

        protected override void Check()
        {
            if (string.IsNullOrWhiteSpace(packageInfo.ModuleProfileInfoPath))
            {
                return;
            }

            var sdkInfo = Path.Combine(Path.GetDirectoryName(packageInfo.ModuleProfileInfoPath), SdkInfoFileName);
            if (!File.Exists(sdkInfo))
            {
                return;
            }

            var doc = TryLoad(sdkInfo);
            Version sdkVersion;
            if (doc == null || !Version.TryParse((string)doc.Root.Attribute("version"), out sdkVersion))
            {
                AddIssue(PackageValidatorResource.SDKVersionCCWCompatibilityRuleIssueTile,
                    string.Format(PackageValidatorResource.SDKVersionCCWCompatibilityRuleIssueDes, "?", GetCcwVersion()),
                    PackageValidatorResource.SDKVersionCCWCompatibilityRuleSolution);
                return;
            }

            var current = GetCcwVersion();
            if (current == null)
            {
                AddIssue(PackageValidatorResource.SDKVersionCCWCompatibilityRuleIssueTile,
                    PackageValidatorResource.GetCCWVersionFailed, PackageValidatorResource.GetCCWVersionIssueSolution);
            }
            else if (sdkVersion > current)
            {
                AddIssue(PackageValidatorResource.SDKVersionCCWCompatibilityRuleIssueTile,
                    string.Format(PackageValidatorResource.SDKVersionCCWCompatibilityRuleIssueDes, sdkVersion, current),
                    PackageValidatorResource.SDKVersionCCWCompatibilityRuleSolution);
            }
        }

        private Version GetCcwVersion()
        {
            if (ccwVersion != null)
            {
                return ccwVersion;
            }

            Version version;
            // Read the way the package tool's SDKInfoEditor writes SDK_INFO.xml.
            var fileVersion = FileVersionInfo.GetVersionInfo(typeof(SDKVersionCCWCompatibilityRule).Assembly.Location).FileVersion;
            return Version.TryParse(fileVersion, out version) ? version : null;
        }
    }
}
