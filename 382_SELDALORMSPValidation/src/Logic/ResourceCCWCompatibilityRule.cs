using System;
using System.IO;
using SELDALOR.Logger;
using SELDALOR.MSP.Globalization;
using SELDALOR.MSP.XamlConfig.Base;
using SELDALOR.MSP.XamlConfig.ResourceLoader;

namespace SELDALOR.MSP.Validation.Logic
{
    /// <summary>
    /// Every resource file carries a Version that this workbench has a resource loader for.
    /// Missing files are the basic-files rule's finding.
    /// </summary>
    public class ResourceCCWCompatibilityRule : ValidationRuleBase
    {
        private static readonly ResourceLoaderFactory LoaderFactory = new ResourceLoaderFactory();

        private readonly XamlPackageInfo packageInfo;

        public ResourceCCWCompatibilityRule(XamlPackageInfo packageInfo, ICCWLogger logger) : base(logger)
        {
            this.packageInfo = packageInfo;
        }

        public override Guid RuleId
        {
            get { return ValidationRuleGUIDConst.PKG_RESOURCE_CCW_COMPATIBILITY; }
        }

        protected override void Check()
        {
            foreach (var file in packageInfo.ResourceFilePath ?? new string[0])
            {
                if (!File.Exists(file))
                {
                    continue;
                }

                var doc = TryLoad(file);
                var version = doc == null ? null : (string)doc.Root.Attribute("Version");
                if (!(LoaderFactory.GetFileLoader(version) is IPkgResourceLoader))
                {
                    AddIssue(PackageValidatorResource.PackageResCCWCompatibilityRuleIssueTile,
                        string.Format(PackageValidatorResource.PackageResCCWCompatibilityRuleIssueDes, file, version),
                        PackageValidatorResource.PackageResCCWCompatibilityRuleIssueSolution);
                }
            }
        }
    }
}
