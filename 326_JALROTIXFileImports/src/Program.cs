/*
 * A command-line entry point imports one file into a destination folder and reports the outcome as
 * a numeric exit code taken from ImportResult. Main checks for administrator rights and at least
 * three arguments, parses the import type and force flag, then passes a new FileInformation to
 * ImportFile. ImportFile checks existence, then extension, then the destination lookup, and stops
 * at the first failure. It then copies the file and turns any exception into a result code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Principal;
using Microsoft.Win32;
using System.Security.AccessControl;


namespace JALROTIX.FileImports
{
    /// <summary> ImportType enum class </summary>
    public enum ImportType { ImportFont = 1, ImportImage = 2 };

    /// <summary> Import results enum class </summary>
    public enum ImportResult
    {
        ImportOK = 0,
        PermisionDeny = -1,
        SrcFileNotFound = -2,
        DstDirectoryNotFound = -3,
        CopyFailed = -4,
        ArgsError = -5,
        ExtentionError = -6,
        DstFileExist = -7,
        DefaultFileCouldNotOverWirte = -8
    };

    /// <summary> Program Class </summary>
    public class Program
    {
        /// <summary> Main </summary>
        /// <param name="args"> arg1 = ImportType(int) : 1 = ImportFont, 2 = ImportImage...\n
        ///                     arg2 = FilePath(string)\n
        ///                     arg3 = Force(bool)\n </param>
        /// <returns> Returns 
        ///         ImportOK,
        ///         SrcFileNotFound,
        ///         CopyFailed,
        ///         ArgsError,
        ///         ExtentionError </returns>
        /// <example> FileImport.exe "1" "C:\Fonts\userfont.ttf" "True"
        ///           FileImport.exe "2" "C:\Images\cat.bmp" "False"</example>
        public static int Main(string[] args)
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);

            // This check runs before the arguments are checked, so a non-administrator gets -1
            // even when the arguments are also wrong.
            if (!principal.IsInRole(WindowsBuiltInRole.Administrator))
            {
                return (-1); //Permision Deny
            }

            if (args.Count() < 3)
            {
                return (-5); //Args Error
            }

            try
            {
                // The enum cast does not validate, so an argument of "3" becomes ImportType 3,
                // which IsExtentionSupported rejects, giving ExtentionError rather than ArgsError.
                ImportType fileType = (ImportType)Convert.ToInt32(args[0]);
                // Convert.ToBoolean accepts only True or False, in any case, and anything else
                // throws and ends as ArgsError.
                bool force = Convert.ToBoolean(args[2]);

                return (int)ImportFile((new FileInformation()), fileType, args[1], force); // call ImportFile
            }
            catch (Exception)
            {
                return (int)ImportResult.ArgsError;
            }
        }

        /// <summary> ImportFile </summary>
        /// <param name="fileInfo">    FileInformation </param>
        /// <param name="fileType">    ImportType </param>
        /// <param name="srcPath">     File Path </param>
        /// <param name="force">       Force copy true / false </param>
        /// <example> ImportFile (new FileInformation(), ImportType.ImportImage, "C:\cat.bmp", false);
        ///           ImportFile (new FileInformation(), ImportType.ImportFont, "C:\catFont.ttf", true);</example>
        /// <returns> ImportResult </returns>
        public static ImportResult ImportFile(IFileInformation fileInfo, ImportType fileType, string srcPath, bool force = false)
        {
            ImportResult result = ImportResult.ImportOK;
            string distPath = string.Empty;
            try
            {
                fileInfo.SrcPath = srcPath;

                if (!fileInfo.Exists)
                {
                    result = ImportResult.SrcFileNotFound;
                    return result;
                }

                if (!fileInfo.IsExtentionSupported(fileType, fileInfo.Extension))
                {
                    result = ImportResult.ExtentionError;
                    return result;
                }

                if (!fileInfo.GetFontDstPath(out distPath))
                {
                    result = ImportResult.DstDirectoryNotFound;
                    return result;
                }

                // The looked-up folder ends with a backslash, so combining it with a Name such as
                // cat.ttf gives a path ending in Fonts\cat.ttf.
                distPath = Path.Combine(distPath, fileInfo.Name);


                fileInfo.CopyTo(distPath, force);
            }
            catch (System.Security.SecurityException)
            {
                result = ImportResult.PermisionDeny;
            }
            catch (DirectoryNotFoundException)
            {
                // DirectoryNotFoundException derives from IOException, so this handler must come
                // before the IOException one to be reached, and it prints the destination that
                // failed.
                result = ImportResult.DstDirectoryNotFound;

                Console.WriteLine(distPath);
            }
            catch (IOException)
            {
                // This is reached mainly when the target exists and force is false, but any other
                // I/O failure during the copy is reported the same way.
                result = ImportResult.DstFileExist;
            }
            catch (Exception)
            {
                // Everything else lands here, such as an invalid source path or denied access, and
                // is reported as CopyFailed.
                result = ImportResult.CopyFailed;
            }
            return result;
        }
    }
}
