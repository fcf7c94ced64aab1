using System;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using System.Collections.Generic;



namespace TorvaZa.FactoryTalk.FTACommon
{
   /// <summary>
   /// This object represents a path element on the local machine
   /// </summary>
   public class PathElementLocal : PathElement
   {
      #region Imported Functions
      const int MaxPath = 260;
      const uint KF_FLAG_CREATE = 0x00008000;
      const int CSIDL_COMMON_DOCUMENTS = 46;
      const uint SHGFP_TYPE_CURRENT = 0;

      static Guid FOLDERID_PublicDocuments = new Guid("ED4824AF-DCE4-45A8-81E2-FC7965083634");

      [DllImport("shell32.dll", CharSet=CharSet.Unicode)]
      private static extern int SHGetKnownFolderPath(ref Guid rfid, uint dwFlags, IntPtr hToken, out StringBuilder pszPath);

      [DllImport("shell32.dll")]
      private static extern int SHGetKnownFolderPath(ref Guid rfid, uint dwFlags, IntPtr hToken, out IntPtr pszPath);

      // Deprecated but for compatibility we need to maintain it.
      [DllImport("shell32.dll", CharSet=CharSet.Unicode)]
      private static extern int SHGetFolderPath(IntPtr hwnd, int nFolder, IntPtr hToken, uint dwFlags, [Out] StringBuilder pszPath);
      
      #endregion Imported Functions

      #region Constructor
      /// <summary>
      /// Initializes a new instance of PathElementLocal
      /// </summary>
      public PathElementLocal() : base()
      {
         
      }

      /// <summary>
      /// Initializes a new instance of PathElementLocal with the containing text and the specified selected state.
      /// </summary>
      /// <param name="text">The containing text of this object.</param>
      /// <param name="selected">The selected state of this object.</param>
      public PathElementLocal(string text, Boolean selected)
         : base(text, selected)
      {
         
      }
      #endregion Constructors

      #region validation

      /// <summary>
      /// Local paths have no server name, so an empty string is returned
      /// </summary>
      /// <returns>An empty string</returns>
      public override string GetRawServerName()
      {
         return "";
      }

      /// <summary>
      /// Checks run in order and the first failure is returned. Empty or null input reports
      /// OverallPathTooShort, not Null. For example, "C:\a*b" gives IllegalCharacters and "1:\x"
      /// gives IllegalCharacters.
      /// </summary>
      public static ValidationError ValidateLocalPath(string path)
      {
         if (string.IsNullOrEmpty(path))
            return ValidationError.OverallPathTooShort;

         path = path.Trim();

         if (path.Length < 2)
         {
            return ValidationError.OverallPathTooShort;
         }

         if (path.Length > MaxPath)
         {
            return ValidationError.OverallPathTooLong;
         }

         // Splits only on '\', so '/' separators are not split out. Wildcards are rejected even
         // though GetInvalidPathChars does not list them.
         string[] pathElements = path.Split(Path.DirectorySeparatorChar);

         List<Char> invalidChars = new List<Char>(Path.GetInvalidPathChars());
         invalidChars.Add('*');
         invalidChars.Add('?');

         char[] invalidCharsInPath = invalidChars.ToArray();
         foreach (string pathElement in pathElements)
         {
            if (pathElement.IndexOfAny(invalidCharsInPath) >= 0)
               return ValidationError.IllegalCharacters;
         }

         // Only drive-letter paths pass; UNC paths fail here.
         if (path[1] != Path.VolumeSeparatorChar)
            return ValidationError.IllegalCharacters;

         char driveLetter = path[0].ToString().ToUpper()[0];
         if (driveLetter < 'A' || 'Z' < driveLetter)
            return ValidationError.IllegalCharacters;

         if (!Path.IsPathRooted(path))
            return ValidationError.PathNotRooted;

         try
         {
            // Used only because GetFullPath throws on malformed paths such as a colon after the
            // drive part.
            string testpath = Path.GetFullPath(path);
         }
         catch
         {
            return ValidationError.PathNotRooted;
         }
         return ValidationError.None;
      }
      
      /// <summary>
      /// Determine if a full path is valid, and how it is invalid
      /// </summary>
      /// <param name="path">The full path to validate</param>
      /// <returns>A validation error, or ValidationError.None if there is no error</returns>
      public override ValidationError Validate(string path)
      {
         return ValidateLocalPath(path);
      }

      #endregion validation

      #region Cloning
      /// <summary>
      /// Clones this path element.
      /// </summary>
      /// <returns>A cloned path element</returns>
      public override PathElement Clone()
      {
         return new PathElementLocal() { text = text, Selected = Selected };
      }
      #endregion Cloning

      #region cleaning and normalizing
      /// <summary>
      /// Clean up a local path for consistency and local system correctness
      /// </summary>
      /// <param name="path">The incoming path to clean</param>
      /// <returns>The cleaned version of the given path</returns>
      public static string LocalClean(string path)
      {
         // Trims and expands the path, then drops trailing separators; letter case is kept. For
         // example, " c:\foo\bar\ " becomes "c:\foo\bar". A drive root "C:\" keeps its separator.
         // Throws on input that GetFullPath rejects.
         string fullPath = Path.GetFullPath(path.Trim());
         return fullPath == Path.GetPathRoot(fullPath) ? fullPath : fullPath.TrimEnd(Path.DirectorySeparatorChar);
      }
      
      /// <summary>
      /// Cleans a path the local machine path format
      /// </summary>
      /// <param name="path">The path to clean</param>
      /// <returns>The cleaned path</returns>
      public override string Clean(string path)
      {
         return LocalClean(path);
      }
      
      #endregion cleaning and normalizing

      #region path comparison

      /// <summary>
      /// Determines if the two local paths are equal to each other
      /// </summary>
      /// <param name="path1">The first path for comparison</param>
      /// <param name="path2">The second path for comparison</param>
      /// <returns>True if they are equivalent</returns>
      public static Boolean IsEquivalentDestination(string path1, string path2)
      {
         // Normalize the paths that could differ in appearance due to lettercase or trailing slash
         path1 = LocalClean(path1);
         path2 = LocalClean(path2);

         // Perform a case insensitive comparison
         return (0 == string.Compare(path1, path2, true));
      }

      /// <summary>
      /// Determines if the path stored by this element is the same as another
      /// </summary>
      /// <param name="otherPath">The other path for comparison</param>
      /// <returns>True if they are equivalent</returns>
      public override Boolean EquivalentDestination(string otherPath)
      {
         return IsEquivalentDestination(this.Text, otherPath);
      }

      public override Boolean EquivalentDestination(PathElement otherElement)
      {
         // Only another local element can be equivalent. Comparing two UNC elements, or a local
         // one with a UNC one, gives false.
         if (null == (otherElement as PathElementLocal))
         {
            return false;
         }
         // Don't normalize since we are assuming these are full paths from the model that have been normalized already
         string comparePath = (otherElement as PathElementLocal).Text;

         // Perform a case insensitive comparison
         return (0 == string.Compare(Text, comparePath, true));
      }
      #endregion path comparison

      #region default activations folder

      /// <summary>
      /// Determines if the given local path is the same as the defined default path
      /// </summary>
      /// <param name="pathToTest">The path to test against</param>
      /// <returns>True if the path is the default local activation path</returns>
      public static Boolean IsLocalDefaultPath(string pathToTest)
      {
         // Default ends with a separator, so it is trimmed before comparing. The comparison is
         // case-insensitive through ToLower.
         return ((Path.GetFullPath(Default).TrimEnd(Path.DirectorySeparatorChar).ToLower()) == (Path.GetFullPath(pathToTest).ToLower()));
      }

      /// <summary>
      /// Determines if the PathElement refers to the default local activation path
      /// </summary>
      public override Boolean IsLocalDefault
      {
         get
         {
            return IsLocalDefaultPath(this.Text);
         }
      }

      /// <summary>
      /// Only a successful lookup is cached; failures return null and are retried on the next
      /// access.
      /// </summary>
      static string preferredPathCache = null;

      /// <summary>
      /// Gets the local machine default path (Public Documents)
      /// </summary>
      public static string Default
      {
         get 
         {
            if (null != preferredPathCache)
               return preferredPathCache;

            int error = 0;
            StringBuilder path = null;

            try
            {
               // Determine the version and call the appropriate function
            
               if(Environment.OSVersion.Version.Major >= 6)
               {
                  // Windows Vista or higher - Use SHGetKnownFolderPath()
                  IntPtr pathPtr = IntPtr.Zero;
                  try
                  {
                     error = SHGetKnownFolderPath(ref FOLDERID_PublicDocuments, KF_FLAG_CREATE, IntPtr.Zero, out pathPtr);
                     if (0 == error && IntPtr.Zero != pathPtr)
                        path = new StringBuilder(Marshal.PtrToStringUni(pathPtr));
                  }
                  finally
                  {
                     Marshal.FreeCoTaskMem(pathPtr);
                  }
               }
               else
               {
                  // Prior version (Windows XP) - Use SHGetFolderPath()
                  path = new StringBuilder(512);
                  error = SHGetFolderPath(IntPtr.Zero, CSIDL_COMMON_DOCUMENTS, IntPtr.Zero, SHGFP_TYPE_CURRENT, path);
               }

               if (0 == error && null != path)
               {
                  string computedPath = path.ToString();
                  if (string.IsNullOrEmpty(computedPath))
                  {
                     return null;
                  }
                  // The trailing separator is part of the cached value.
                  preferredPathCache = Path.Combine(computedPath, @"TorvaZa\Activations\");
               }
            }
            catch (Exception)
            {}

            return preferredPathCache;
         }
      }

      #endregion default activation folder

      #region removable activation folder

      public static string HiddenDongleFolder
      {
         get
         {
            return hiddenDongleFolder;
         }
      }

      public const string RemovableActivationsFolder = "Activations";

      /// <summary>
      /// Set once in the static initializer from the machine-wide application data folder.
      /// </summary>
      static string hiddenDongleFolder = string.Format(@"{0}\TorvaZa\Dongle", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
      
      /// <summary>
      /// Some paths are hidden from view in the listbox (like the activation folder on a removable device)
      /// This property determines if this instance of PathElement should be hidden from the user.
      /// </summary>
      public override Boolean IsHiddenElement
      {
         get 
         {
            // Compares case-insensitively with the hidden folder's trailing separator removed.
            return (Path.GetFullPath(HiddenDongleFolder).TrimEnd(Path.DirectorySeparatorChar).ToLower() == Path.GetFullPath(this.Text).ToLower());
         }
      }

      #endregion removable activation folder
   }
}
