using System;
using System.Collections.Generic;
using System.Diagnostics;
using ZalveLia.MLConverter.Globalization;

namespace ZalveLia.MLConverter
{
    /// <summary>
    /// 检查匹配。
    /// </summary>
    [DebuggerDisplay("{_versionDisplay}")]
    public class VersionMatch
    {
        /// <summary>
        /// Version display.
        /// </summary>
        private readonly string _versionDisplay;

        /// <summary>
        /// version.
        /// </summary>
        private readonly Version _version;

        /// <summary>
        /// Initializes a new instance of the <see cref="VersionMatch"/> class.
        /// </summary>
        /// <param name="version">The version.</param>
        public VersionMatch(string version)
        {
            // The raw text is kept for the debugger display even if it later fails validation.
            this._versionDisplay = version;
            if (string.IsNullOrEmpty(version))
            {
                throw new ArgumentNullException("version");
            }
            // Up to four dot-separated parts are accepted, matching major.minor.build.revision; a
            // fifth part is rejected here before Version parsing.
            var strVersionSplit = version.Split('.');
            if (strVersionSplit.Length > 4)
            {
                throw new ArgumentException(ConversionReportResource.InvalidVersionArgument, "version");
            }
            // System.Version needs at least two parts, so "3" becomes "3.0"; without this a bare
            // major number would throw.
            if (strVersionSplit.Length == 1)
            {
                version += ".0";
            }
            this._version = new Version(version);
        }

        /// <summary>
        /// Find the best version match.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="ccwVersionToMatch">The CCW version to match.</param>
        /// <returns>The matched instance</returns>
        public static VersionMatch FindBestMatch(IEnumerable<VersionMatch> source, Version ccwVersionToMatch)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (ccwVersionToMatch == null)
            {
                throw new ArgumentNullException("ccwVersionToMatch");
            }

            VersionMatch match = null;
            foreach (VersionMatch version in source)
            {
                // with patch and build compliant also.
                // 3.0.0.0 works for 3.0.0.1, 3.0.0.1 works for 3.0.0.2, and 3.0.5.0 works for 3.0.5.1
                bool isCcwMatchWithCurrentVersion = ccwVersionToMatch >= version._version;
                if (isCcwMatchWithCurrentVersion)
                {
                    // take the max version may match CCW.
                    if ((match == null) || (version._version > match._version))
                    {
                        match = version;
                    }
                }
            }
            // Null when no candidate is at or below the CCW version, or the source is empty.
            return match;
        }
    }
}
