/*
 * Loads a package's localized string tables from XML files that sit beside a neutral resource
 * file, and answers string lookups by culture. The constructor validates the path and then fills
 * PkgResources, keyed by LCID with -1 for the neutral file, before any lookup can run.
 * GetResourceFiles picks sibling files whose base name matches the neutral file's, optionally
 * followed by a valid culture tag, and LoadResources deserializes each one through
 * ResourceObjLoader. GetString and GetAllLocalizedText use the requested culture's table if it was
 * loaded, otherwise the neutral table.
 */
using SELDALOR.MSP.MspPkgResourceDef;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace SELDALOR.MSP.XamlConfig.ResourceLoader {
    using Base;

    public class PkgResMgr : IPkgResMgr {
        /// <summary>
        /// Unanchored, so Match finds the pattern anywhere in the name: "Pkg.de-DE.xml" gives
        /// ResourceName "Pkg" and LanguageName "de-DE", while "Pkg.xml" gives ResourceName "Pkg"
        /// and no language group.
        /// </summary>
        private const string PkgResFileRegExPattern = @"(?<ResourceName>\w{1,})(.(?<LanguageName>[a-z]{2}-[a-zA-Z]{2})){0,1}\.xml";
        private const string LanguageGrpName = "LanguageName";
        private const string ResourceGrpName = "ResourceName";
        private const string FileSearchPattern = "*.xml";
        private const int NeutralLcid = -1;

        private IEnumerable<string> resourceFiles;

        internal PkgResMgr(string file) {
            if(string.IsNullOrWhiteSpace(file)) {
                throw new ArgumentException(string.Format("Invalid file name: {0}", file));
            }

            if(!File.Exists(file)) {
                throw new IOException(string.Format("File does not exist: {0}", file));
            }

            NeutralResourceFileName = file;
            LoadResources();
        }

        private string NeutralResourceFileName { get; set; }

        private Dictionary<int, MspPkgResource> PkgResources { get; set; }

        public string GetString(string id, CultureInfo ci) {
            if(ci == null) {
                ci = CultureInfo.CurrentUICulture;
            }

            // Example: de-DE has LCID 1031; if no de-DE file was loaded, the key stays -1 and the
            // indexer below throws KeyNotFoundException when no neutral entry exists either.
            int lookupKey = NeutralLcid;
            if (IsSupportedLCID(ci.LCID))
            {
                lookupKey = ci.LCID;
            }

            // Ordinal, case-sensitive ID match; the first matching entry wins, and no match falls
            // through to an empty string.
            foreach(var str in PkgResources[lookupKey].Strings.String.Where(s => string.Equals(s.ID, id, StringComparison.Ordinal))) {
                return str.Text;
            }

            return string.Empty;
        }

        public IEnumerable<int> SupportedLCIDs {
            get {
                // A new list on each call, so callers cannot change PkgResources through it.
                var lcids = new List<int>();
                if(PkgResources.Count > 0) {
                    lcids.AddRange(PkgResources.Keys);
                }
                return lcids;
            }
        }

        public IDictionary<string, string> GetAllLocalizedText(CultureInfo ci) {
            if(ci == null) {
                ci = CultureInfo.CurrentUICulture;
            }

            var resStrings = new Dictionary<string, string>();

            var resource = IsSupportedLCID(ci.LCID) ? PkgResources[ci.LCID] : PkgResources[NeutralLcid];
            // Blank IDs are skipped, and for duplicate IDs the first entry is kept instead of Add
            // throwing.
            foreach(var str in resource.Strings.String.Where(str => !string.IsNullOrWhiteSpace(str.ID) && !resStrings.ContainsKey(str.ID))) {
                resStrings.Add(str.ID, str.Text);
            }
            
            return resStrings;
        }


        #region Private Members
        public IEnumerable<string> ResourceFiles {
            get { return resourceFiles; }
        }


        private void LoadResources() {
            PkgResources = new Dictionary<int, MspPkgResource>();
            resourceFiles = GetResourceFiles(NeutralResourceFileName);

            // Null results from the loader are skipped. When two files map to the same LCID, the
            // first one returned by the directory listing is kept.
            foreach(var f in resourceFiles) {
                var resFile = LoadResourceFile(f);
                if(resFile != null) {
                    var lcid = GetLcid(GetLanguageName(f));
                    if(!PkgResources.ContainsKey(lcid)) {
                        PkgResources.Add(lcid, resFile);
                    }
                }
            }
        }

        private static IEnumerable<string> GetResourceFiles(string file) {
            // An empty neutral name means only the regex match is checked here, not the language
            // part.
            if(!IsQualifiedResourceFileName(file, string.Empty)) {
                throw new ArgumentException(string.Format("Invalid file name specified: {0}", file));
            }

            var directoryName = GetDirectoryName(file);
            var resourceName = GetResourceName(file);
            // ToList runs the directory scan and the filtering once. Files whose language tag is
            // not a known culture are dropped here, so GetLcid does not throw for them later.
            return Directory.GetFiles(directoryName, FileSearchPattern).Where(f => IsQualifiedResourceFileName(file: f, neutralResourceName: resourceName, includeLanguage: true)).ToList();
        }

        private static bool IsQualifiedResourceFileName(string file, string neutralResourceName, bool includeLanguage = false) {

            var fName = GetFileName(file);
            var r = new Regex(PkgResFileRegExPattern);
            var m = r.Match(fName);

            //If it is not a regular match, then is not a resource file.
            if(!m.Success) {
                return false;
            }

            //If we specified a neutral file name, make sure it matches with our pattern.
            if(!string.IsNullOrWhiteSpace(neutralResourceName)) {
                // The comparison is ordinal, so "pkg" and "Pkg" are treated as different
                // resources.
                if(!string.Equals(m.Groups[ResourceGrpName].Value, neutralResourceName)) {
                    return false;
                }
            }

            //Check for a valid language name.
            return !includeLanguage || !m.Groups[LanguageGrpName].Success || IsValidLanguageName(m.Groups[LanguageGrpName].Value);
        }

        private static bool IsValidLanguageName(string languageName)
        {
            try {
                // The CultureInfo constructor throws for names it does not recognise, and that
                // exception is the rejection signal.
                var ci = new CultureInfo(languageName);
                return true;
            } catch { }
            return false;
        }

        private static int GetLcid(string languageName) {
            //Get LCID of a valid language name.

            if(string.IsNullOrWhiteSpace(languageName)) {
                return NeutralLcid;
            }

            if(!IsValidLanguageName(languageName)) {
                throw new ArgumentException(string.Format("{0} is not a valid language name", languageName));
            }

            // Builds the CultureInfo a second time after validation, this time to read its LCID.
            var ci = new CultureInfo(languageName);
            return ci.LCID;
        }

        private bool IsSupportedLCID(int lcid) {
            // Rebuilds the key list on every call, so each lookup scans all the loaded LCIDs.
            return SupportedLCIDs.Contains(lcid);
        }

        private MspPkgResource LoadResourceFile(string file)
        {
            var loader = new ResourceObjLoader();
            return loader.LoadXmlObject(file);
        }

        private static string GetDirectoryName(string file) {
            var fi = new FileInfo(file);
            // FullName resolves a relative path against the current directory.
            return fi.Directory.FullName;
        }

        private static string GetFileName(string file) {
            var fi = new FileInfo(file);
            return fi.Name;
        }

        private static string GetResourceName(string file) {
            var fName = GetFileName(file);
            var r = new Regex(PkgResFileRegExPattern);
            var m = r.Match(fName);
            if(m.Success && m.Groups[ResourceGrpName].Success) {
                return m.Groups[ResourceGrpName].Value;
            }

            return string.Empty;
        }

        private static string GetLanguageName(string file) {
            var fName = GetFileName(file);
            var r = new Regex(PkgResFileRegExPattern);
            var m = r.Match(fName);
            if(m.Success && m.Groups[LanguageGrpName].Success) {
                return m.Groups[LanguageGrpName].Value;
            }

            return string.Empty;
        }
        #endregion
    }
}
