namespace SELDALOR.MSP.Globalization {
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class PackageValidatorResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PackageValidatorResource() {
        }
        
        /// <summary>
        ///    返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SELDALOR.MSP.Globalization.PackageValidatorResource", typeof(PackageValidatorResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///    使用此强类型资源类，为所有资源查找
        ///    重写当前线程的 CurrentUICulture 属性。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ConfigDataDefFileVersion_Empty {
            get {
                return ResourceManager.GetString("ConfigDataDefFileVersion_Empty", resourceCulture);
            }
        }
        
        public static string ConfigDataDefRuleSchemaIssueSolution {
            get {
                return ResourceManager.GetString("ConfigDataDefRuleSchemaIssueSolution", resourceCulture);
            }
        }
        
        public static string ConfigDataStructureRuleIssueTile {
            get {
                return ResourceManager.GetString("ConfigDataStructureRuleIssueTile", resourceCulture);
            }
        }
        
        public static string ERROR_CORRUPT_PACKAGE {
            get {
                return ResourceManager.GetString("ERROR_CORRUPT_PACKAGE", resourceCulture);
            }
        }
        
        public static string GetCCWVersionFailed {
            get {
                return ResourceManager.GetString("GetCCWVersionFailed", resourceCulture);
            }
        }
        
        public static string GetCCWVersionIssueSolution {
            get {
                return ResourceManager.GetString("GetCCWVersionIssueSolution", resourceCulture);
            }
        }
        
        public static string ManifestLoadFailedDesc {
            get {
                return ResourceManager.GetString("ManifestLoadFailedDesc", resourceCulture);
            }
        }
        
        public static string ManifestLoadFailedSln {
            get {
                return ResourceManager.GetString("ManifestLoadFailedSln", resourceCulture);
            }
        }
        
        public static string ManifestSchemaValidationSln {
            get {
                return ResourceManager.GetString("ManifestSchemaValidationSln", resourceCulture);
            }
        }
        
        public static string ManifestValidationTitle {
            get {
                return ResourceManager.GetString("ManifestValidationTitle", resourceCulture);
            }
        }
        
        public static string ModuleHelpTopicRuleEmptyDes {
            get {
                return ResourceManager.GetString("ModuleHelpTopicRuleEmptyDes", resourceCulture);
            }
        }
        
        public static string ModuleHelpTopicRuleEmptySln {
            get {
                return ResourceManager.GetString("ModuleHelpTopicRuleEmptySln", resourceCulture);
            }
        }
        
        public static string ModulePlugInPhysicalIDRuleComuniactionDesc {
            get {
                return ResourceManager.GetString("ModulePlugInPhysicalIDRuleComuniactionDesc", resourceCulture);
            }
        }
        
        public static string ModulePlugInPhysicalIDRuleIODesc {
            get {
                return ResourceManager.GetString("ModulePlugInPhysicalIDRuleIODesc", resourceCulture);
            }
        }
        
        public static string ModulePlugInPhysicalIDRuleSolution {
            get {
                return ResourceManager.GetString("ModulePlugInPhysicalIDRuleSolution", resourceCulture);
            }
        }
        
        public static string ModulePlugInPhysicalIDRulesSpecificDesc {
            get {
                return ResourceManager.GetString("ModulePlugInPhysicalIDRulesSpecificDesc", resourceCulture);
            }
        }
        
        public static string ModulePlugInPhysicalIDRuleTitle {
            get {
                return ResourceManager.GetString("ModulePlugInPhysicalIDRuleTitle", resourceCulture);
            }
        }
        
        public static string ModuleProfileDefaultInstanceSolution {
            get {
                return ResourceManager.GetString("ModuleProfileDefaultInstanceSolution", resourceCulture);
            }
        }
        
        public static string ModuleProfileDefaultInstanceTitle {
            get {
                return ResourceManager.GetString("ModuleProfileDefaultInstanceTitle", resourceCulture);
            }
        }
        
        public static string ModuleProfileHelpTopicTitle {
            get {
                return ResourceManager.GetString("ModuleProfileHelpTopicTitle", resourceCulture);
            }
        }
        
        public static string ModuleProfileMissingDefaultInstanceDesc {
            get {
                return ResourceManager.GetString("ModuleProfileMissingDefaultInstanceDesc", resourceCulture);
            }
        }
        
        public static string ModuleProfileMoreThanOneDefaultInstanceDesc {
            get {
                return ResourceManager.GetString("ModuleProfileMoreThanOneDefaultInstanceDesc", resourceCulture);
            }
        }
        
        public static string ModuleProfileNotAuthorizedCaption {
            get {
                return ResourceManager.GetString("ModuleProfileNotAuthorizedCaption", resourceCulture);
            }
        }
        
        public static string ModuleProfileNotAuthorizedSolution {
            get {
                return ResourceManager.GetString("ModuleProfileNotAuthorizedSolution", resourceCulture);
            }
        }
        
        public static string ModuleProfilePageDefinitionIssueDes {
            get {
                return ResourceManager.GetString("ModuleProfilePageDefinitionIssueDes", resourceCulture);
            }
        }
        
        public static string ModuleProfilePageDefinitionPageNameEmptyIssue {
            get {
                return ResourceManager.GetString("ModuleProfilePageDefinitionPageNameEmptyIssue", resourceCulture);
            }
        }
        
        public static string ModuleProfilePageDefinitionPageNameEmptySolution {
            get {
                return ResourceManager.GetString("ModuleProfilePageDefinitionPageNameEmptySolution", resourceCulture);
            }
        }
        
        public static string ModuleProfilePageDefinitionRuleDuplicateFeaturePageIDErrorDes {
            get {
                return ResourceManager.GetString("ModuleProfilePageDefinitionRuleDuplicateFeaturePageIDErrorDes", resourceCulture);
            }
        }
        
        public static string ModuleProfilePageDefinitionRuleDuplicateFeaturePageIDSolution {
            get {
                return ResourceManager.GetString("ModuleProfilePageDefinitionRuleDuplicateFeaturePageIDSolution", resourceCulture);
            }
        }
        
        public static string ModuleProfilePageDefinitionRuleEmbeddedInGeneralIErrorDes {
            get {
                return ResourceManager.GetString("ModuleProfilePageDefinitionRuleEmbeddedInGeneralIErrorDes", resourceCulture);
            }
        }
        
        public static string ModuleProfilePageDefinitionRuleEmbeddedInGeneralSolution {
            get {
                return ResourceManager.GetString("ModuleProfilePageDefinitionRuleEmbeddedInGeneralSolution", resourceCulture);
            }
        }
        
        public static string ModuleProfilePageDefinitionRuleIssueTitle {
            get {
                return ResourceManager.GetString("ModuleProfilePageDefinitionRuleIssueTitle", resourceCulture);
            }
        }
        
        public static string ModuleProfilePageDefinitionRuleSolution {
            get {
                return ResourceManager.GetString("ModuleProfilePageDefinitionRuleSolution", resourceCulture);
            }
        }
        
        public static string ModuleProfilePageDefinitionRuleWarningSolution {
            get {
                return ResourceManager.GetString("ModuleProfilePageDefinitionRuleWarningSolution", resourceCulture);
            }
        }
        
        public static string ModuleProfilePageDefinitionWarningDes {
            get {
                return ResourceManager.GetString("ModuleProfilePageDefinitionWarningDes", resourceCulture);
            }
        }
        
        public static string ModuleProfilePictureFormatErrorDesc {
            get {
                return ResourceManager.GetString("ModuleProfilePictureFormatErrorDesc", resourceCulture);
            }
        }
        
        public static string ModuleProfilePictureFormatErrorSolution {
            get {
                return ResourceManager.GetString("ModuleProfilePictureFormatErrorSolution", resourceCulture);
            }
        }
        
        public static string ModuleProfilePictureFormatErrorTitle {
            get {
                return ResourceManager.GetString("ModuleProfilePictureFormatErrorTitle", resourceCulture);
            }
        }
        
        public static string ModuleProfilePicturePreferredSizePlugInDesc {
            get {
                return ResourceManager.GetString("ModuleProfilePicturePreferredSizePlugInDesc", resourceCulture);
            }
        }
        
        public static string ModuleProfilePicturePreferredSizeSolution {
            get {
                return ResourceManager.GetString("ModuleProfilePicturePreferredSizeSolution", resourceCulture);
            }
        }
        
        public static string ModuleProfilePicturePreferredSizeTitle {
            get {
                return ResourceManager.GetString("ModuleProfilePicturePreferredSizeTitle", resourceCulture);
            }
        }
        
        public static string ModuleProfileRuleIssueTitle {
            get {
                return ResourceManager.GetString("ModuleProfileRuleIssueTitle", resourceCulture);
            }
        }
        
        public static string ModuleProfileRuleLoadIssueSolution {
            get {
                return ResourceManager.GetString("ModuleProfileRuleLoadIssueSolution", resourceCulture);
            }
        }
        
        public static string ModuleProfileRuleSchemaIssueSolution {
            get {
                return ResourceManager.GetString("ModuleProfileRuleSchemaIssueSolution", resourceCulture);
            }
        }
        
        public static string ModuleProfileRuleValidateSolution {
            get {
                return ResourceManager.GetString("ModuleProfileRuleValidateSolution", resourceCulture);
            }
        }
        
        public static string PackageHelpCfgFileLoadFailed {
            get {
                return ResourceManager.GetString("PackageHelpCfgFileLoadFailed", resourceCulture);
            }
        }
        
        public static string PackageHelpCfgFileLoadFailedSolution {
            get {
                return ResourceManager.GetString("PackageHelpCfgFileLoadFailedSolution", resourceCulture);
            }
        }
        
        public static string PackageHelpCfgFormtRuleIssueTitle {
            get {
                return ResourceManager.GetString("PackageHelpCfgFormtRuleIssueTitle", resourceCulture);
            }
        }
        
        public static string PackageHelpCfgInfoNotMatch {
            get {
                return ResourceManager.GetString("PackageHelpCfgInfoNotMatch", resourceCulture);
            }
        }
        
        public static string PackageHelpCfgInfoNotMatchSolution {
            get {
                return ResourceManager.GetString("PackageHelpCfgInfoNotMatchSolution", resourceCulture);
            }
        }
        
        public static string PackageResCCWCompatibilityRuleIssueDes {
            get {
                return ResourceManager.GetString("PackageResCCWCompatibilityRuleIssueDes", resourceCulture);
            }
        }
        
        public static string PackageResCCWCompatibilityRuleIssueSolution {
            get {
                return ResourceManager.GetString("PackageResCCWCompatibilityRuleIssueSolution", resourceCulture);
            }
        }
        
        public static string PackageResCCWCompatibilityRuleIssueTile {
            get {
                return ResourceManager.GetString("PackageResCCWCompatibilityRuleIssueTile", resourceCulture);
            }
        }
        
        public static string PkgUserManualCultureRepeatedDes {
            get {
                return ResourceManager.GetString("PkgUserManualCultureRepeatedDes", resourceCulture);
            }
        }
        
        public static string PkgUserManualCultureRepeatedSln {
            get {
                return ResourceManager.GetString("PkgUserManualCultureRepeatedSln", resourceCulture);
            }
        }
        
        public static string PkgUserManualInvalidCultureDes {
            get {
                return ResourceManager.GetString("PkgUserManualInvalidCultureDes", resourceCulture);
            }
        }
        
        public static string PkgUserManualInvalidCultureSln {
            get {
                return ResourceManager.GetString("PkgUserManualInvalidCultureSln", resourceCulture);
            }
        }
        
        public static string PkgUserManualLackOfNeturalDes {
            get {
                return ResourceManager.GetString("PkgUserManualLackOfNeturalDes", resourceCulture);
            }
        }
        
        public static string PkgUserManualLackOfNeturalSln {
            get {
                return ResourceManager.GetString("PkgUserManualLackOfNeturalSln", resourceCulture);
            }
        }
        
        public static string PkgUserManualLocalizationFailedDes {
            get {
                return ResourceManager.GetString("PkgUserManualLocalizationFailedDes", resourceCulture);
            }
        }
        
        public static string PkgUserManualLocalizationFailedSln {
            get {
                return ResourceManager.GetString("PkgUserManualLocalizationFailedSln", resourceCulture);
            }
        }
        
        public static string PkgUserManualTitleRepeatedDes {
            get {
                return ResourceManager.GetString("PkgUserManualTitleRepeatedDes", resourceCulture);
            }
        }
        
        public static string PkgUserManualTitleRepeatedSln {
            get {
                return ResourceManager.GetString("PkgUserManualTitleRepeatedSln", resourceCulture);
            }
        }
        
        public static string ProfileUniqueIdErrorDes {
            get {
                return ResourceManager.GetString("ProfileUniqueIdErrorDes", resourceCulture);
            }
        }
        
        public static string ProfileUniqueIdErrorSln {
            get {
                return ResourceManager.GetString("ProfileUniqueIdErrorSln", resourceCulture);
            }
        }
        
        public static string ProfileUniqueIdRuleTitle {
            get {
                return ResourceManager.GetString("ProfileUniqueIdRuleTitle", resourceCulture);
            }
        }
        
        public static string Schema_Validate_IssueFormat {
            get {
                return ResourceManager.GetString("Schema_Validate_IssueFormat", resourceCulture);
            }
        }
        
        public static string SchemaValidationNamespaceErrorDes {
            get {
                return ResourceManager.GetString("SchemaValidationNamespaceErrorDes", resourceCulture);
            }
        }
        
        public static string SchemaValidationNullDes {
            get {
                return ResourceManager.GetString("SchemaValidationNullDes", resourceCulture);
            }
        }
        
        public static string SchemaValidationNullSln {
            get {
                return ResourceManager.GetString("SchemaValidationNullSln", resourceCulture);
            }
        }
        
        public static string SDKVersionCCWCompatibilityRuleIssueDes {
            get {
                return ResourceManager.GetString("SDKVersionCCWCompatibilityRuleIssueDes", resourceCulture);
            }
        }
        
        public static string SDKVersionCCWCompatibilityRuleIssueTile {
            get {
                return ResourceManager.GetString("SDKVersionCCWCompatibilityRuleIssueTile", resourceCulture);
            }
        }
        
        public static string SDKVersionCCWCompatibilityRuleSolution {
            get {
                return ResourceManager.GetString("SDKVersionCCWCompatibilityRuleSolution", resourceCulture);
            }
        }
        
        public static string SOLUTION_CORRUPT_PACKAGE {
            get {
                return ResourceManager.GetString("SOLUTION_CORRUPT_PACKAGE", resourceCulture);
            }
        }
        
        public static string XamlBasicPackageFilesIssueDesc {
            get {
                return ResourceManager.GetString("XamlBasicPackageFilesIssueDesc", resourceCulture);
            }
        }
        
        public static string XamlBasicPackageFilesIssueSolution {
            get {
                return ResourceManager.GetString("XamlBasicPackageFilesIssueSolution", resourceCulture);
            }
        }
        
        public static string XamlBasicPackageFilesIssueTitle {
            get {
                return ResourceManager.GetString("XamlBasicPackageFilesIssueTitle", resourceCulture);
            }
        }
        
        public static string XamlBindingGrammarErrorDes {
            get {
                return ResourceManager.GetString("XamlBindingGrammarErrorDes", resourceCulture);
            }
        }
        
        public static string XamlBindingGrammarErrorSln {
            get {
                return ResourceManager.GetString("XamlBindingGrammarErrorSln", resourceCulture);
            }
        }
        
        public static string XamlBindingGrammarLoadXamlException {
            get {
                return ResourceManager.GetString("XamlBindingGrammarLoadXamlException", resourceCulture);
            }
        }
        
        public static string XamlBindingGrammarNotMSPIssueDes {
            get {
                return ResourceManager.GetString("XamlBindingGrammarNotMSPIssueDes", resourceCulture);
            }
        }
        
        public static string XamlBindingGrammarRuleTitle {
            get {
                return ResourceManager.GetString("XamlBindingGrammarRuleTitle", resourceCulture);
            }
        }
        
        public static string XamlConfgResRuleIssueTitle {
            get {
                return ResourceManager.GetString("XamlConfgResRuleIssueTitle", resourceCulture);
            }
        }
        
        public static string XamlConfgResRuleParseVersionSolution {
            get {
                return ResourceManager.GetString("XamlConfgResRuleParseVersionSolution", resourceCulture);
            }
        }
        
        public static string XamlConfgResRuleParseXmlVersionDesc {
            get {
                return ResourceManager.GetString("XamlConfgResRuleParseXmlVersionDesc", resourceCulture);
            }
        }
        
        public static string XamlConfgResRuleSchemaIssueSolution {
            get {
                return ResourceManager.GetString("XamlConfgResRuleSchemaIssueSolution", resourceCulture);
            }
        }
        
        public static string XamlConfgResRuleValidationSolution {
            get {
                return ResourceManager.GetString("XamlConfgResRuleValidationSolution", resourceCulture);
            }
        }
        
        public static string XamlConfigResBindingEmptyTextDesc {
            get {
                return ResourceManager.GetString("XamlConfigResBindingEmptyTextDesc", resourceCulture);
            }
        }
        
        public static string XamlConfigResBindingEmptyTextSln {
            get {
                return ResourceManager.GetString("XamlConfigResBindingEmptyTextSln", resourceCulture);
            }
        }
        
        public static string XamlConfigResBindingNoExistXamlDes {
            get {
                return ResourceManager.GetString("XamlConfigResBindingNoExistXamlDes", resourceCulture);
            }
        }
        
        public static string XamlConfigResBindingNoExistXamlSln {
            get {
                return ResourceManager.GetString("XamlConfigResBindingNoExistXamlSln", resourceCulture);
            }
        }
        
        public static string XamlConfigResBindingNullResFileDesc {
            get {
                return ResourceManager.GetString("XamlConfigResBindingNullResFileDesc", resourceCulture);
            }
        }
        
        public static string XamlConfigResBindingNullResFileSln {
            get {
                return ResourceManager.GetString("XamlConfigResBindingNullResFileSln", resourceCulture);
            }
        }
        
        public static string XamlConfigResBindingNullResMgrDesc {
            get {
                return ResourceManager.GetString("XamlConfigResBindingNullResMgrDesc", resourceCulture);
            }
        }
        
        public static string XamlConfigResBindingRuleIssueTitle {
            get {
                return ResourceManager.GetString("XamlConfigResBindingRuleIssueTitle", resourceCulture);
            }
        }
        
        public static string XamlDataSourceResBindingRuleIssueFormat {
            get {
                return ResourceManager.GetString("XamlDataSourceResBindingRuleIssueFormat", resourceCulture);
            }
        }
        
        public static string XamlDataSourceResBindingRuleSolution {
            get {
                return ResourceManager.GetString("XamlDataSourceResBindingRuleSolution", resourceCulture);
            }
        }
        
        public static string XamlDataSourceResBindingRuleTitle {
            get {
                return ResourceManager.GetString("XamlDataSourceResBindingRuleTitle", resourceCulture);
            }
        }
        
        public static string XamlPageDataSourceBindingRuleIssue_NoneDataSource {
            get {
                return ResourceManager.GetString("XamlPageDataSourceBindingRuleIssue_NoneDataSource", resourceCulture);
            }
        }
        
        public static string XamlPageDataSourceBindingRuleIssueFormat {
            get {
                return ResourceManager.GetString("XamlPageDataSourceBindingRuleIssueFormat", resourceCulture);
            }
        }
        
        public static string XamlPageDataSourceBindingRuleIssueTitle {
            get {
                return ResourceManager.GetString("XamlPageDataSourceBindingRuleIssueTitle", resourceCulture);
            }
        }
        
        public static string XamlPageDataSourceBindingRuleSolution {
            get {
                return ResourceManager.GetString("XamlPageDataSourceBindingRuleSolution", resourceCulture);
            }
        }
        
        public static string XamlPageLoadRuleIssueDesc {
            get {
                return ResourceManager.GetString("XamlPageLoadRuleIssueDesc", resourceCulture);
            }
        }
        
        public static string XamlPageLoadRuleIssueSolution {
            get {
                return ResourceManager.GetString("XamlPageLoadRuleIssueSolution", resourceCulture);
            }
        }
        
        public static string XamlPageLoadRuleIssueTitle {
            get {
                return ResourceManager.GetString("XamlPageLoadRuleIssueTitle", resourceCulture);
            }
        }
        
        public static string XamlPagePropertyInvalidDes {
            get {
                return ResourceManager.GetString("XamlPagePropertyInvalidDes", resourceCulture);
            }
        }
        
        public static string XamlPagePropertyMissingErrorDes {
            get {
                return ResourceManager.GetString("XamlPagePropertyMissingErrorDes", resourceCulture);
            }
        }
        
        public static string XamlPagePropertyMissingErrorSln {
            get {
                return ResourceManager.GetString("XamlPagePropertyMissingErrorSln", resourceCulture);
            }
        }
        
        public static string XamlPagePropertyPositiveSln {
            get {
                return ResourceManager.GetString("XamlPagePropertyPositiveSln", resourceCulture);
            }
        }
        
        public static string XamlPagePropertyRuleTitle {
            get {
                return ResourceManager.GetString("XamlPagePropertyRuleTitle", resourceCulture);
            }
        }
        
        public static string XamlResNamingInvalideCultureDes {
            get {
                return ResourceManager.GetString("XamlResNamingInvalideCultureDes", resourceCulture);
            }
        }
        
        public static string XamlResNamingLackOfNeutralResourceDes {
            get {
                return ResourceManager.GetString("XamlResNamingLackOfNeutralResourceDes", resourceCulture);
            }
        }
        
        public static string XamlResNamingMismatchDes {
            get {
                return ResourceManager.GetString("XamlResNamingMismatchDes", resourceCulture);
            }
        }
        
        public static string XamlResNamingMissingResourceDes {
            get {
                return ResourceManager.GetString("XamlResNamingMissingResourceDes", resourceCulture);
            }
        }
        
        public static string XamlResNamingNullList {
            get {
                return ResourceManager.GetString("XamlResNamingNullList", resourceCulture);
            }
        }
        
        public static string XamlResNamingRuleTitle {
            get {
                return ResourceManager.GetString("XamlResNamingRuleTitle", resourceCulture);
            }
        }
        
        public static string XmlLoadErrorDes {
            get {
                return ResourceManager.GetString("XmlLoadErrorDes", resourceCulture);
            }
        }
        
        public static string XmlLoadErrorSln {
            get {
                return ResourceManager.GetString("XmlLoadErrorSln", resourceCulture);
            }
        }
        
        public static string XmlLoadErrorTitle {
            get {
                return ResourceManager.GetString("XmlLoadErrorTitle", resourceCulture);
            }
        }
    }
}
