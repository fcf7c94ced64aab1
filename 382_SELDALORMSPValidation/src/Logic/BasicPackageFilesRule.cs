using System;
using System.IO;
using SELDALOR.Logger;
using SELDALOR.MSP.Globalization;

namespace SELDALOR.MSP.Validation.Logic
{
    /// <summary>
    /// The module profile and every resource file that the package names exist.
    /// </summary>
    public class BasicPackageFilesRule : ValidationRuleBase
    {
        private readonly XamlPackageInfo packageInfo;

        public BasicPackageFilesRule(XamlPackageInfo packageInfo, ICCWLogger logger) : base(logger)
        {
            this.packageInfo = packageInfo;
        }

        public override Guid RuleId
        {
            get { return ValidationRuleGUIDConst.PKG_BASIC_FILES; }
        }

        protected override void Check()
        {
            CheckFile(packageInfo.ModuleProfileInfoPath);
            foreach (var file in packageInfo.ResourceFilePath ?? new string[0])
            {
                CheckFile(file);
            }
        }

        private void CheckFile(string file)
        {
            if (string.IsNullOrWhiteSpace(file) || !File.Exists(file))
            {
                AddIssue(PackageValidatorResource.XamlBasicPackageFilesIssueTitle,
                    string.Format(PackageValidatorResource.XamlBasicPackageFilesIssueDesc, file),
                    PackageValidatorResource.XamlBasicPackageFilesIssueSolution);
            }
        }
    }
}
