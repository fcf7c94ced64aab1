/*
 * Represents and checks a local drive-letter path for the activation path list. ValidateLocalPath
 * maps a candidate string to a ValidationError, and Clean normalises it through Path.GetFullPath
 * before it is stored in Text, so comparisons run case-insensitively on the cleaned form. Default
 * locates the public documents folder through shell32 and caches the activation folder beneath it.
 * HiddenDongleFolder names a fixed folder under common application data, which PathList keeps out
 * of its visible entries.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using TorvaZa.FactoryTalk.FTACommon;

namespace TorvaZa.FactoryTalk.FTACommon
{
    /// <summary>
    /// Represents a local file location, such as an activation folder
    /// </summary>
    public class PathElementLocal : PathElement
    {
        /// <summary>
        /// Newer shell API, used by Default when the OS major version is 6 or higher; the shell
        /// allocates the returned string, and the caller frees it with Marshal.FreeCoTaskMem.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern int SHGetKnownFolderPath(
            ref Guid rfid,
            uint dwFlags,
            IntPtr hToken,
            out IntPtr pszPath);


        /// <summary>
        /// Older API, used by Default on earlier versions; it writes into a caller-supplied buffer.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        static extern int SHGetFolderPath(
            IntPtr hwnd, int nFolder,
            IntPtr hToken,
            uint dwFlags,
            [Out] StringBuilder pszPath);

        /// <summary>
        /// Upper length limit in characters, applied after trimming in ValidateLocalPath.
        /// </summary>
        const int MaxPath = 260;
        private static Guid FOLDERID_PublicDocuments = new Guid("ED4824AF-DCE4-45A8-81E2-FC7965083634");
        /// <summary>
        /// Null until Default first succeeds; the field is static, so all instances share it.
        /// </summary>
        private static string preferredPathCache = null;
        private const uint KF_FLAG_CREATE = 0x00008000;
        private const int CSIDL_COMMON_DOCUMENTS = 0x2e;
        private const uint SHGFP_TYPE_CURRENT = 0;
        /// <summary>
        /// Built once at type initialisation, as a Dongle subfolder under the common application
        /// data folder.
        /// </summary>
        private static string hiddenDongleFolder = string.Format(@"{0}\TorvaZa\Dongle", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
        /// <summary>
        /// PathList.LocalPathForRehost joins this name to each removable drive root.
        /// </summary>
        public const string RemovableActivationsFolder = "Activations";

        public PathElementLocal() { }

        public PathElementLocal(string text, bool selected) : base(text, selected)
        {
        }

        public override string GetRawServerName()
        {
            return "";
        }

        /// <summary>
        /// Checks in order: non-empty, 2 to MaxPath characters after trimming, no invalid path
        /// characters or wildcards, a letter A to Z followed by the volume separator, rooted, and
        /// accepted by Path.GetFullPath. For example "d:\act" passes. "\\server\share" fails with
        /// IllegalCharacters because its second character is not ':', and "1:\x" fails the letter
        /// test.
        /// </summary>
        public static PathElement.ValidationError ValidateLocalPath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return ValidationError.OverallPathTooShort;
            }

            path = path.Trim();

            if (path.Length < 2)
            {
                return ValidationError.OverallPathTooShort;
            }

            if (path.Length > MaxPath)
            {
                return ValidationError.OverallPathTooLong;
            }

            // individual path elements are >> probably just as constraining as MaxPath, will
            // just Path.GetFullPath and let .NET figure it out
            var pathElements = path.Split(Path.DirectorySeparatorChar);

            // '*' and '?' are not allowed here either
            var disallowedCharacters = new List<char>(Path.GetInvalidPathChars());
            disallowedCharacters.Add('*');
            disallowedCharacters.Add('?');

            foreach (var pathElement in pathElements)
            {
                if (pathElement.IndexOfAny(disallowedCharacters.ToArray()) >= 0)
                {
                    return ValidationError.IllegalCharacters;
                }
            }
            if (path[1] != Path.VolumeSeparatorChar)
            {
                return ValidationError.IllegalCharacters;
            }
            // Upper-cases the first character so that lower-case drive letters pass the range
            // test.
            var c = path[0].ToString().ToUpper()[0];
            if (c < 'A' || c > 'Z')
            {
                return ValidationError.IllegalCharacters;
            }

            if (!Path.IsPathRooted(path))
            {
                return ValidationError.PathNotRooted;
            }

            try
            {
                // Only whether this throws matters; any normalisation failure is reported as
                // PathNotRooted.
                Path.GetFullPath(path);
            }
            catch
            {
                return ValidationError.PathNotRooted;
            }

            return ValidationError.None;
        }

        public override ValidationError Validate(string path)
        {
            return ValidateLocalPath(path);
        }

        public override PathElement Clone()
        {
            // Copies text straight into the field, bypassing the Text setter so the
            // already-cleaned value is not cleaned again.
            return new PathElementLocal { text = text, Selected = Selected };
        }

        /// <summary>
        /// Normalizes the path and removes any trailing separators, so "d:\a\" and "d:\a" compare
        /// equal; a drive root such as "C:\" keeps its separator. Throws on null or an invalid path.
        /// </summary>
        public static string LocalClean(string path)
        {
            // GetFullPath also resolves relative segments, so "d:\a\..\b\" becomes "d:\b".
            var cleanedPath = Path.GetFullPath(path.Trim());
            return cleanedPath == Path.GetPathRoot(cleanedPath) ? cleanedPath : cleanedPath.TrimEnd(Path.DirectorySeparatorChar);
        }

        public override string Clean(string path)
        {
            return LocalClean(path);
        }

        public static bool IsEquivalentDestination(string path1, string path2)
        {
            // Compares both cleaned paths without regard to case, so "D:\Act\" and "d:\act" are
            // equivalent; a null or invalid argument throws from LocalClean.
            return 0 == string.Compare(LocalClean(path1), LocalClean(path2), true);
        }

        public override bool EquivalentDestination(string otherPath)
        {
            return IsEquivalentDestination(Text, otherPath);
        }

        /// <summary>
        /// Only another PathElementLocal can match. Both Text values were already cleaned by the
        /// setter, so they are compared directly, ignoring case.
        /// </summary>
        public override bool EquivalentDestination(PathElement otherElement)
        {
            var otherPathElementLocal = otherElement as PathElementLocal;
            if (null == otherPathElementLocal)
            {
                return false;
            }

            return 0 == string.Compare(Text, otherPathElementLocal.Text, true);
        }

        /// <summary>
        /// Compares the full path of pathToTest, ignoring case, with Default minus its trailing
        /// separator. pathToTest keeps its own trailing separator, so "...\Activations" matches and
        /// "...\Activations\" does not; Text values have already lost theirs in Clean.
        /// </summary>
        public static bool IsLocalDefaultPath(string pathToTest)
        {
            string defClean = Path.GetFullPath(Default);
            defClean = defClean.TrimEnd(Path.DirectorySeparatorChar);
            return defClean.ToLower() == Path.GetFullPath(pathToTest).ToLower();
        }

        public override bool IsLocalDefault
        {
            get
            {
                return IsLocalDefaultPath(Text);
            }
        }

        /// <summary>
        /// Public Documents\TorvaZa\Activations\, stored after the first success. A failure returns
        /// null and is tried again on the next call.
        /// </summary>
        public static string Default
        {
            get
            {
                if (preferredPathCache != null)
                {
                    return preferredPathCache;
                }
                Int32 hRes = 0;              // Result of SHGetFolderPath

                StringBuilder sbPath = null; // Used to receive the resulting folder path
                try
                {
                    if (Environment.OSVersion.Version.Major >= 6)
                    {
                        // Vista & later support for newer shell32 API call, known folders
                        IntPtr pathPtr;
                        hRes = SHGetKnownFolderPath(
                            ref FOLDERID_PublicDocuments,           // GUID for Folder to retrieve path
                            KF_FLAG_CREATE,                       // Options; set to create directory if it doesn't exist
                            IntPtr.Zero,                        // default user will do just fine, not inpersonation capabilities needed
                            out pathPtr);                         // our output, freed by the caller
                        // A zero HRESULT means success; pathPtr is freed whether or not the call
                        // succeeded.
                        if (hRes == 0)
                        {
                            sbPath = new StringBuilder(Marshal.PtrToStringUni(pathPtr));
                        }
                        Marshal.FreeCoTaskMem(pathPtr);
                    }
                    else // Windows XP must use shell32 SHGetFolderPath API
                    {
                        sbPath = new StringBuilder(512);
                        hRes = SHGetFolderPath(IntPtr.Zero, CSIDL_COMMON_DOCUMENTS,
                                    IntPtr.Zero, SHGFP_TYPE_CURRENT, sbPath);
                    }
                    if ((hRes != 0) || (sbPath == null))    // If error result...
                    {
                        // exit with failure result
                        return null;
                    }

                    string sCommonDocs = sbPath.ToString();
                    if (String.IsNullOrEmpty(sCommonDocs))
                    {
                        return null;
                    }
                    // Path.Combine keeps the trailing separator, which IsLocalDefaultPath trims
                    // before comparing.
                    preferredPathCache = Path.Combine(sCommonDocs, @"TorvaZa\Activations\");
                }

                catch (Exception)
                {
                }


                // Returns null when an exception was thrown before the cache was set.
                return preferredPathCache;
            }
        }

        /// <summary>
        /// Runs the same comparison as IsLocalDefaultPath, but against HiddenDongleFolder;
        /// PathList.Add uses it to drop this folder.
        /// </summary>
        public override bool IsHiddenElement
        {
            get
            {
                string defClean = Path.GetFullPath(HiddenDongleFolder);
                defClean = defClean.TrimEnd(Path.DirectorySeparatorChar);
                return defClean.ToLower() == Path.GetFullPath(Text).ToLower();
            }
        }

        public static string HiddenDongleFolder
        {
            get
            {
                return hiddenDongleFolder;
            }
        }
    }
}
