namespace ZalveLia.ObviFen.Build
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Text.RegularExpressions;

    using Microsoft.Build.Utilities;

    using ZalveLia.Acf.Core.Rights;

    using SKCLNET;

    /// <summary>
    /// Licence state shared by the build tasks and the licensing models: the product's licence
    /// file, the service provider the clean task asks for its cleaner, and the size checks run
    /// after a build.
    /// </summary>
    public static class LisensingGlobal
    {
        /// <summary>
        /// One configuration of the DevicesLimit build property, entries separated by '|':
        /// "Config:Path=dir;Resources=R1,R2;MemorySize=n;DataSize=n;RetainSize=n;CodeSize=n;EmbeddedFileSize=n".
        /// Each size is optional; -1 or a missing size means no check.
        /// </summary>
        public static readonly Regex regex = new Regex(
            @"(?<ConfigName>[^:|]+):Path=(?<Path>[^;|]*);Resources=(?<Resource>[^,;|]+)(,(?<Resource>[^,;|]+))*" +
            @"(;MemorySize=(?<MemorySize>[^;|]*))?(;DataSize=(?<DataSize>[^;|]*))?(;RetainSize=(?<RetainSize>[^;|]*))?" +
            @"(;CodeSize=(?<CodeSize>[^;|]*))?(;EmbeddedFileSize=(?<EmbeddedFileSize>[^;|]*))?");

        /// <summary>
        /// One resource of the EmbeddedFileFlags build property, entries separated by ';':
        /// "Config.Resource=symbolTableFlag,sourceFileFlag" with true/false flags.
        /// </summary>
        public static readonly Regex regexEmbeddedFlags = new Regex(
            @"(?<ConfigName>[^.;=]+)\.(?<ResourceName>[^;=]+)=(?<SymbolTargetFlag>[^,;]*),(?<SourceFileFlag>[^;]*)");

        /// <summary>
        /// Section of the compiler's link info file (an ini file) that holds the memory estimates.
        /// </summary>
        private const string SectionMemory = "MEMORY";

        private const string KeyMemoryUsageCode = "Memory Usage Estimate(Code)";

        private static readonly Dictionary<string, AcfFeaturePermissionAccess> LicensingFeatureMatrix = new Dictionary<string, AcfFeaturePermissionAccess>();

        /// <summary>
        /// The product's licence file.
        /// </summary>
        public static readonly LFile LicenseCam5 = new LFile();

        /// <summary>
        /// Services of the host that runs the build (the clean task gets its IIsa5Cleaner here).
        /// </summary>
        public static IServiceProvider _cam5ServiceProvider;

        /// <summary>
        /// Reads one memory estimate of the link info file, written as "0x" and hex digits. A
        /// missing file or key, or a value that does not parse, counts as 0.
        /// </summary>
        public static uint GetMemoryUsage(string linkInfoFile, string key)
        {
            if (!File.Exists(linkInfoFile))
            {
                return 0;
            }

            var inSection = false;
            foreach (var rawLine in File.ReadAllLines(linkInfoFile))
            {
                var line = rawLine.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), SectionMemory, StringComparison.OrdinalIgnoreCase);
                    continue;
                }

                var equal = line.IndexOf('=');
                if (inSection && equal > 0 && string.Equals(line.Substring(0, equal).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    var value = line.Substring(equal + 1).Trim();
                    uint result;
                    if (value.Length > 2 && uint.TryParse(value.Substring(2), NumberStyles.HexNumber, null, out result))
                    {
                        return result;
                    }

                    return 0;
                }
            }

            return 0;
        }

        /// <summary>
        /// Runs after code generation: checks the devices' memory limits (ValidateSize) and then
        /// the licence. Without an open, unexpired licence the build fails; a licence with a size
        /// limit fails it when the code of the configurations under projectDir\configFolder is
        /// larger.
        /// </summary>
        public static bool ValidateSizeLimit(string devicesLimit, string projectDir, Task task, string configFolder, bool generateSucceed, string embeddedFileFlags, string targetName)
        {
            if (!generateSucceed)
            {
                return false;
            }

            var validateSize = new ValidateSize { DevicesLimit = devicesLimit, EmbeddedFileFlags = embeddedFileFlags ?? string.Empty, BuildEngine = task.BuildEngine };
            var result = validateSize.Execute();

            if (!LicenseCam5.IsLFOpen || LicenseCam5.IsExpired)
            {
                task.Log.LogError(Globalization.Build.LicensingErrorSize);
                return false;
            }

            long sizeLimit;
            var limit = LicenseCam5.GetVarChar(SKGETVARCHAR.SKGETVARCHAR_LIMIT);
            if (!string.IsNullOrEmpty(limit) && long.TryParse(limit, out sizeLimit))
            {
                long codeSize = 0;
                var configDirectory = Path.Combine(projectDir, configFolder);
                if (Directory.Exists(configDirectory))
                {
                    foreach (var linkInfo in Directory.GetFiles(configDirectory, "*_LinkInfo.mtc", SearchOption.AllDirectories))
                    {
                        codeSize += GetMemoryUsage(linkInfo, KeyMemoryUsageCode);
                    }
                }

                if (codeSize > sizeLimit)
                {
                    task.Log.LogError(string.Format(Globalization.Build.LicensingErrorSizeWithParam, sizeLimit));
                    return false;
                }
            }

            return result;
        }

        /// <summary>
        /// Records the access that a licence code gave to one custom feature ("Licensing Custom n").
        /// </summary>
        public static void SetLicensingFeatureMatrixField(string featureName, AcfFeaturePermissionAccess access)
        {
            lock (LicensingFeatureMatrix)
            {
                LicensingFeatureMatrix[featureName] = access;
            }
        }
    }
}
