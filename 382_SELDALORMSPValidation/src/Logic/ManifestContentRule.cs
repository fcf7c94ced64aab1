using System;
using System.Linq;
using System.Xml.Linq;
using SELDALOR.Logger;
using SELDALOR.MSP.Globalization;

namespace SELDALOR.MSP.Validation.Logic
{
    /// <summary>
    /// The manifest (PackagingConfig.xml) loads, names its format version, identifies the package
    /// (vendor, version, name, module profile) and lists its help files and user manuals, which
    /// the installer and uninstaller read.
    /// </summary>
    public class ManifestContentRule : ValidationRuleBase
    {
        private static readonly string[] IdentifierChildren = { "Vendor", "Version", "PackageName", "ModuleProfile" };

        private readonly string manifestPath;

        public ManifestContentRule(string manifestPath, ICCWLogger logger) : base(logger)
        {
            this.manifestPath = manifestPath;
        }

        public override Guid RuleId
        {
            get { return ValidationRuleGUIDConst.PACKAGE_MANIFEST_CONTENT; }
        }

        protected override void Check()
        {
            var doc = TryLoad(manifestPath);
            if (doc == null)
            {
                AddIssue(PackageValidatorResource.ManifestValidationTitle,
                    string.Format(PackageValidatorResource.ManifestLoadFailedDesc, manifestPath),
                    PackageValidatorResource.ManifestLoadFailedSln);
                return;
            }

            var root = doc.Root;
            if (root.Attribute("version") == null)
            {
                Missing("version");
            }

            var identifier = root.Element("Identifier");
            if (identifier == null)
            {
                Missing("Identifier");
                return;
            }

            foreach (var name in IdentifierChildren.Where(n => string.IsNullOrWhiteSpace((string)identifier.Element(n))))
            {
                Missing(name);
            }

            Version version;
            var versionText = (string)identifier.Element("Version");
            if (!string.IsNullOrWhiteSpace(versionText) && !Version.TryParse(versionText, out version))
            {
                Missing("Version");
            }

            foreach (var name in new[] { "Helps", "UserManuals" }.Where(n => root.Element(n) == null))
            {
                Missing(name);
            }
        }

        private void Missing(string name)
        {
            AddIssue(PackageValidatorResource.ManifestValidationTitle,
                string.Format(PackageValidatorResource.Schema_Validate_IssueFormat, manifestPath, name),
                PackageValidatorResource.ManifestSchemaValidationSln);
        }
    }
}
