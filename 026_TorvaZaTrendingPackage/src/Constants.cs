/*
 * Holds shared names, paths, registry keys and registry value names used across the trending
 * package.
 */
namespace TorvaZa.TrendingPackage
{
    internal class Constants
    {
        internal const string CefExecutable = "CefSharp.BrowserSubprocess.exe";
        internal const string PackagesDir = @"PackagesToLoad\Trend";
        internal const string CcwSubFolder = "\\CCW";
        internal const string TemplateFilePath = "Templates\\ProjectTemplatesCache\\TorvaZa\\EmptyTrendProject.zip\\Project.vstemplate";
        internal const string ClientType = "clientType";
        internal const string DebugStartupUrl = "http://localhost:4200";
        internal const string ReleaseStartupUrl = "extendedfileprotocol:\\local-pc\\index.html";
        /// <summary>
        /// Matches the scheme at the start of ReleaseStartupUrl.
        /// </summary>
        internal const string FileProtocolSchemeName = "extendedfileprotocol";
        internal const string DefaultCCWProjectName = "Project";
        /// <summary>
        /// HelpViewer prepends this to every help topic, so the topic "Chart" becomes
        /// "TREND_Chart".
        /// </summary>
        internal const string TrendHelpIdPrefix = "TREND_";
        internal const string TrendProjectName = "Trend_Cam";
        internal const string TrendName = "Trend";
        /// <summary>
        /// TrendNodeSerializer names saved files with this extension and deletes only files
        /// matching "*.trend" in the project folder.
        /// </summary>
        internal const string TrendFileExtension = ".trend";
        internal const string TrendDataFileExtension = ".trenddata";
        /// <summary>
        /// TrendCatalogItem returns this string and the next one for every culture.
        /// </summary>
        internal const string CatalogItemDescription = "Description";
        internal const string CatalogItemAdditionalDescription = "Additional";
        internal const string TrendProjectPathRegKey = "ProjectLocation";
        internal const string DefaultProjectLocationRegValueName = "DefaultNewProjectLocation";
        internal const string DeveloperToolsRegKey = @"Software\TorvaZa\Trend\DeveloperMachine";
        internal const string DeveloperToolsRegValueName = "ShowDeveloperTools";
        internal const string FrontendServedFromHttpServer = "FrontendFromHttpServer";
        internal const string TestCompleteModeRegValueName = "TestCompleteMode";
        internal const string TestCompleteDLLPathRegValueName = "TestCompleteDLLPath";
        internal const int ConnectionStatusPollingFrequency = 3000;
        /// <summary>
        /// Compared with GetType().Name of cam projects, so it must equal the short class name
        /// exactly, case included.
        /// </summary>
        internal const string Micro800CamProjectTypeName = "Micro800CamLibrary";
    }
}
