using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SELDALOR.Logger;
using SELDALOR.MSP.Globalization;

namespace SELDALOR.MSP.Validation.Logic
{
    /// <summary>
    /// Each UserManual of the manifest has one neutral file (no CultureName), valid culture names,
    /// each culture once, and no title that another manual already uses in the same culture.
    /// </summary>
    public class UserManualGlobalizationRule : ValidationRuleBase
    {
        private readonly string manifestPath;

        public UserManualGlobalizationRule(string manifestPath, ICCWLogger logger) : base(logger)
        {
            this.manifestPath = manifestPath;
        }

        public override Guid RuleId
        {
            get { return ValidationRuleGUIDConst.PACKAGE_USERMANUALS_GLOABALIZATION; }
        }

        protected override void Check()
        {
            // A manifest that does not load is the manifest rule's finding.
            var doc = TryLoad(manifestPath);
            var manuals = doc == null ? null : doc.Root.Element("UserManuals");
            if (manuals == null)
            {
                return;
            }

            var titles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var manual in manuals.Elements())
            {
                var target = (string)manual.Attribute("Target") ?? string.Empty;
                var cultures = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (var file in manual.Elements())
                {
                    var culture = (string)file.Attribute("CultureName") ?? string.Empty;
                    if (culture.Length != 0 && !IsValidCulture(culture))
                    {
                        Add(PackageValidatorResource.PkgUserManualInvalidCultureDes, PackageValidatorResource.PkgUserManualInvalidCultureSln, culture, target);
                    }
                    else if (!cultures.Add(culture))
                    {
                        Add(PackageValidatorResource.PkgUserManualCultureRepeatedDes, PackageValidatorResource.PkgUserManualCultureRepeatedSln, culture, target);
                    }

                    var title = (string)file.Attribute("Title") ?? string.Empty;
                    if (!titles.Add(culture + "|" + title))
                    {
                        Add(PackageValidatorResource.PkgUserManualTitleRepeatedDes, PackageValidatorResource.PkgUserManualTitleRepeatedSln, title, target);
                    }
                }

                if (!cultures.Contains(string.Empty))
                {
                    Add(PackageValidatorResource.PkgUserManualLackOfNeturalDes, PackageValidatorResource.PkgUserManualLackOfNeturalSln, string.Empty, target);
                }
            }
        }

        private void Add(string description, string solution, string value, string target)
        {
            AddIssue(PackageValidatorResource.ManifestValidationTitle, string.Format(description, value, target), solution);
        }

        private static bool IsValidCulture(string name)
        {
            return CultureInfo.GetCultures(CultureTypes.AllCultures)
                .Any(c => c.Name.Length != 0 && string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
