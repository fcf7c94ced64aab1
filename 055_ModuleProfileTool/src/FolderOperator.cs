/*
 * Deletes an installed module profile from disk. DeleteDirectory takes the path of the profile
 * file and asks IsGenericProfileRootFolder about the folder two levels up. Depending on the
 * answer, it removes either the file alone or the whole folder that holds it. Any failure shows an
 * error box and returns false.
 */
using ModuleProfileTool.Globalization;
using System;
using System.IO;
using System.Windows;

namespace ModuleProfileTool
{
    public class FolderOperator
    {
        /// <summary>
        /// About deleting directory method
        /// The 3 input path would be:
        /// \root_xx\ModuleLdr\Vendor_X\ModuleProfile_y\Module_Profile_z.xml
        /// (1)ModuleProfile_y --->Vendor_X\ModuleProfile_y\
        /// (2)Vendor_X        --->root_xx\Vendor_X      
        /// (3)root_xx         --->root_xx
        /// </summary>      
        /// <param name="moduleProfilePath"></param>
        public static bool DeleteDirectory(string moduleProfilePath)
        {
            if (string.IsNullOrWhiteSpace(moduleProfilePath))
            {
                return false;
            }

            string moduleProfileParentPath = Path.GetDirectoryName(moduleProfilePath);
            // A path with no parent folder, such as a bare root, returns false before anything is
            // deleted.
            if (string.IsNullOrWhiteSpace(moduleProfileParentPath))
            {
                return false;
            }
            
            try
            {
                // Example: for C:\x\GenericProfile\Vendor\Prof\p.xml the grandparent
                // C:\x\GenericProfile\Vendor contains GenericProfile, so the whole Prof folder
                // goes; for any other path only p.xml is removed.
                if (IsGenericProfileRootFolder(moduleProfileParentPath))
                {
                    File.Delete(moduleProfilePath);
                }
                else
                {
                    Directory.Delete(moduleProfileParentPath, true);
                }
                
                return true;
            }
            catch(Exception)
            {
                System.Windows.MessageBox.Show(
                    ModuleProfileTool.Globalization.ModuleProfileTool.MainWindowDeleteModuleFailedMessage,
                    "Module Profile Tool",
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
                return false;
            }
        }//End of DeleteDirectory

        private static bool IsGenericProfileRootFolder(string moduleProfileParentPath)
        {    
            string grandParentPath = Path.GetDirectoryName(moduleProfileParentPath);
            if(string.IsNullOrWhiteSpace(grandParentPath))
            {
                return true;
            }

            // True when there is no grandparent or when its path lacks GenericProfile. The match
            // is case-sensitive and can hit anywhere in the path.
            return (!grandParentPath.Contains("GenericProfile"));
        }//End of IsGenericProfileRootFolder
    }//End of class FolderOperator
}//end of namespace
