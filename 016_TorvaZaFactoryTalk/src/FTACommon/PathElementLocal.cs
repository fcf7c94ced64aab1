/*
 * Represents a folder on a local drive in the search path. The base constructor and the Text
 * setter pass every value through LocalClean, so the stored text is an absolute path with no
 * trailing separator unless it is a drive root. Comparisons on it are case-insensitive.
 * ValidateLocalPath checks a candidate before it is stored. Default looks up the public documents
 * folder through shell32 and caches the result. IsLocalDefault and IsHiddenElement compare Text
 * against that folder and against the fixed dongle folder under common application data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;

namespace TorvaZa.FactoryTalk.FTACommon
{
    public class PathElementLocal : PathElement
    {
        /// <summary>
        /// Paths longer than 260 characters after trimming are rejected.
        /// </summary>
        private const int MaxPath = 260;

        public PathElementLocal()
        {
        }

        public PathElementLocal(string text, bool selected)
            : base(text, selected)
        {
        }

        /// <summary>
        /// Checks that the path is a rooted local path that starts with a drive letter and holds no illegal characters.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static ValidationError ValidateLocalPath(string path)
        {
            // The checks run in order and the first failure is returned. For example, "d:\Data"
            // passes every check. "\\srv\share" fails the volume check because its second
            // character is a separator. "1:\x" fails the drive-letter check.
            string tempPath = path;
            if (string.IsNullOrEmpty(tempPath))
            {
                return ValidationError.OverallPathTooShort;
            }
            // The input is trimmed before the length checks, so "  C: " counts as two characters
            // and passes the minimum length.
            tempPath = tempPath.Trim();
            if (tempPath.Length < 2)
            {
                return ValidationError.OverallPathTooShort;
            }
            if (tempPath.Length > MaxPath)
            {
                return ValidationError.OverallPathTooLong;
            }
            string[] pathSplits = tempPath.Split(Path.DirectorySeparatorChar);
            // The wildcard characters are added to the framework's invalid-path list, so patterns
            // such as "C:\*.lic" are rejected.
            char[] invalidPathChars = new List<char>(Path.GetInvalidPathChars()) { '*', '?' }.ToArray();
            foreach (string s in pathSplits)
            {
                if (s.IndexOfAny(invalidPathChars) >= 0)
                {
                    return ValidationError.IllegalCharacters;
                }
            }
            char volChar = tempPath[1];
            if (volChar != Path.VolumeSeparatorChar)
            {
                return ValidationError.IllegalCharacters;
            }
            // The letter is upper-cased so lower-case drives such as "c:" pass the A to Z range
            // check.
            char driveChar = tempPath[0].ToString().ToUpper()[0];
            if (driveChar < 'A' || driveChar > 'Z')
            {
                return ValidationError.IllegalCharacters;
            }
            if (!Path.IsPathRooted(tempPath))
            {
                return ValidationError.PathNotRooted;
            }
            // GetFullPath throws on malformed paths; any exception it raises is reported as
            // PathNotRooted.
            try
            {
                Path.GetFullPath(tempPath);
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
            // The field is copied directly, which bypasses the Text setter, so Clean and
            // GetFullPath do not run again.
            return new PathElementLocal() { text = this.text, Selected = this.Selected };
        }

        public static string LocalClean(string path)
        {
            // Throws on null or malformed input because of GetFullPath; "C:\Foo\" becomes
            // "C:\Foo", so a trailing separator does not affect equivalence. A drive root such as
            // "C:\" keeps its separator.
            string fullPath = Path.GetFullPath(path.Trim());
            return fullPath == Path.GetPathRoot(fullPath) ? fullPath : fullPath.TrimEnd(Path.DirectorySeparatorChar);
        }

        public override string Clean(string path)
        {
            return LocalClean(path);
        }

        /// <summary>
        /// Both sides are cleaned before comparing, so "c:\foo\" and "C:\FOO" are equivalent.
        /// Either argument can make GetFullPath throw.
        /// </summary>
        public static bool IsEquivalentDestination(string path1, string path2)
        {
            return String.Compare(LocalClean(path1), LocalClean(path2), true) == 0;
        }
        public override bool EquivalentDestination(String otherPath)
        {
            return IsEquivalentDestination(Text, otherPath);
        }

        /// <summary>
        /// Compares the already-cleaned Text values without cleaning them again. A non-local
        /// element is never equivalent.
        /// </summary>
        public override bool EquivalentDestination(PathElement otherElement)
        {
            PathElementLocal otherLocal = otherElement as PathElementLocal;
            if (otherLocal == null)
            {
                return false;
            }
            return (String.Compare(this.Text, otherLocal.Text, true) == 0);
        }
        public static bool IsLocalDefaultPath(string pathToTest)
        {
            // Default ends with a separator from Path.Combine, so that separator is trimmed to
            // match a cleaned Text value, which has none.
            return Path.GetFullPath(Default).TrimEnd(Path.DirectorySeparatorChar).ToLower() == Path.GetFullPath(pathToTest).ToLower();
        }

        public override bool IsLocalDefault
        {
            get
            {
                return IsLocalDefaultPath(this.Text);
            }
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern int SHGetKnownFolderPath([MarshalAs(UnmanagedType.LPStruct)]Guid rfid, uint dwFlags, IntPtr hToken, out IntPtr pszPath); 
        
        private static Guid FOLDERID_PublicDocuments = new Guid("ED4824AF-DCE4-45A8-81E2-FC7965083634");
        /// <summary>
        /// With this flag the shell creates the folder if it does not exist yet.
        /// </summary>
        private const uint KF_FLAG_CREATE = 0x00008000;
                
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern int SHGetFolderPath(IntPtr hwnd, int nFolder, IntPtr hToken, uint dwFlags, [Out] StringBuilder pszPath);

        private const int CSIDL_COMMON_DOCUMENTS = 0x002e;
        private const uint SHGFP_TYPE_CURRENT = 0;

        /// <summary>
        /// Stays null until a lookup succeeds, so a failed lookup is retried on the next access.
        /// </summary>
        private static String preferredPathCache = null;
        public static String Default
        {
            get
            {
                if (preferredPathCache != null)
                {
                    return preferredPathCache;
                }
                
                int exitCode = 0;
                StringBuilder ret = null;
                try
                {
                    // Major version 6 and later use the known-folder API; older systems use the
                    // CSIDL-based call.
                    if (Environment.OSVersion.Version.Major >= 6)
                    {
                        IntPtr pathPtr;
                        exitCode = SHGetKnownFolderPath(FOLDERID_PublicDocuments, KF_FLAG_CREATE, IntPtr.Zero, out pathPtr);
                        if (exitCode == 0)
                        {
                            ret = new StringBuilder(Marshal.PtrToStringUni(pathPtr));
                        }
                        // The shell allocates the returned string with the COM task allocator, so
                        // the caller frees it here, whether or not the call succeeded.
                        Marshal.FreeCoTaskMem(pathPtr);
                    }
                    else
                    {
                        // A 512-character buffer that the shell fills with the folder path.
                        ret = new StringBuilder(512);
                        // https://msdn.microsoft.com/en-us/library/windows/desktop/bb762181(v=vs.85).aspx
                        exitCode = SHGetFolderPath(IntPtr.Zero, CSIDL_COMMON_DOCUMENTS, IntPtr.Zero, SHGFP_TYPE_CURRENT, ret);
                    }

                    if (exitCode == 0 && ret != null)
                    {
                        string path = ret.ToString();
                        // An empty folder path returns null without caching anything.
                        if (string.IsNullOrEmpty(path))
                        {
                            return null;
                        }
                        // The result keeps a trailing separator, for example "<public
                        // documents>\TorvaZa\Activations\".
                        preferredPathCache = Path.Combine(path, "TorvaZa\\Activations\\");
                    }

                }
                catch (Exception)
                {
                }
                // Any exception from the native calls is swallowed, so callers get either the
                // cached path or null.
                return preferredPathCache;
            }
        }

        public override bool IsHiddenElement
        {
            get
            {
                // Uses the same comparison as IsLocalDefaultPath, but against the dongle folder.
                // PathList.Add skips elements for which this is true.
                return Path.GetFullPath(HiddenDongleFolder).TrimEnd(Path.DirectorySeparatorChar).ToLower() == Path.GetFullPath(this.Text).ToLower();
            }
        }

        public static string HiddenDongleFolder
        {
            get
            {
                return hiddenDongleFolder;
            }
        }

        /// <summary>
        /// Computed once, when the type is initialised, from the common application data folder.
        /// </summary>
        private static string hiddenDongleFolder = String.Format("{0}\\TorvaZa\\Dongle", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
        /// <summary>
        /// PathList looks for this folder name at the root of each removable drive when it builds
        /// the rehost path.
        /// </summary>
        public const string RemovableActivationsFolder = @"Activations";

        /// <summary>
        /// A local folder has no server name, so this always returns an empty string.
        /// </summary>
        public override string GetRawServerName()
        {
            return "";
        }
    }
}
