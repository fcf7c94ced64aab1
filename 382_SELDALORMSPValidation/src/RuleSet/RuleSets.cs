using System;
using System.Collections.Generic;
using SELDALOR.Logger;
using SELDALOR.MSP.Validation.Base;
using SELDALOR.MSP.Validation.Logic;

namespace SELDALOR.MSP.Validation.RuleSet
{
    /// <summary>
    /// Install-time checks of the manifest: its content, and the globalization of its user manuals.
    /// </summary>
    public class ManifestInstallRuleSet : IRuleSet
    {
        public ManifestInstallRuleSet(string manifestPath, ICCWLogger logger)
        {
            Rules = new IValidationRule[]
            {
                new ManifestContentRule(manifestPath, logger),
                new UserManualGlobalizationRule(manifestPath, logger)
            };
        }

        public IEnumerable<IValidationRule> Rules { get; private set; }
    }

    /// <summary>
    /// Install-time checks of a XAML package: its files are there, and its resources and SDK
    /// version are compatible with this workbench (ccwVersion; null for the installed one).
    /// </summary>
    public class XamlInstallRuleSet : IRuleSet
    {
        public XamlInstallRuleSet(XamlPackageInfo packageInfo, Version ccwVersion, ICCWLogger logger)
        {
            Rules = new IValidationRule[]
            {
                new BasicPackageFilesRule(packageInfo, logger),
                new ResourceCCWCompatibilityRule(packageInfo, logger),
                new SDKVersionCCWCompatibilityRule(packageInfo, ccwVersion, logger)
            };
        }

        public IEnumerable<IValidationRule> Rules { get; private set; }
    }

    /// <summary>
    /// The checks that the workbench repeats when it loads an installed XAML package.
    /// </summary>
    public class XamlPackageLoadRuleSet : IRuleSet
    {
        public XamlPackageLoadRuleSet(XamlPackageInfo packageInfo, Version ccwVersion, ICCWLogger logger)
        {
            Rules = new XamlInstallRuleSet(packageInfo, ccwVersion, logger).Rules;
        }

        public IEnumerable<IValidationRule> Rules { get; private set; }
    }
}
