/*
 * Packs and unpacks application archives and user-object (UDO) archives by file name. Each method
 * builds a working folder from the PVcApplication path helpers, creates a new AppPackerDll, and
 * returns its boolean result unchanged. Application calls pass false for the UDO flag and use the
 * process-specific temp path. UDO calls pass true and use the shared UserObjs folder.
 */
using System.Windows.Forms;

namespace JALROTIX.CommonLibrary.Runtime.ApplicationManager
{
    public class AppController
    {
      	public AppController()
		{
		
		}

        public bool AppUnPackFile(string fileName, string chaFilePath)
         {
             bool rc = false;
             // Unpacking targets a subfolder named after the file, while packing passes only the
             // parent folder. For example, with process number 2 and fileName "Line1", the unpack
             // target is CommonDocuments\CHMI_02\Applications\Line1.
             string tempAppPath = PVcApplication.GetApplicationTempPath()+fileName;
             AppPackerDll appPackerDll = new AppPackerDll();
             rc = appPackerDll.AppUnPackage(fileName, chaFilePath, tempAppPath, false);
             return rc;
         }

         public bool AppPackFile(string fileName, string saveAsFullPathFilenameWithExt)
         {
             bool rc = false;
             string tempAppPath = PVcApplication.GetApplicationTempPath();
             AppPackerDll appPackerDll = new AppPackerDll();
             rc  = appPackerDll.AppPackage(fileName, tempAppPath, saveAsFullPathFilenameWithExt, false);
             return rc;
         }

         public bool AppUnPackUDOFile(string fileName, string udoFilePath)
         {
             bool rc = false;
             string tempAppPath = PVcApplication.GetUDOPath() + fileName;
             AppPackerDll appPackerDll = new AppPackerDll();
             rc = appPackerDll.AppUnPackage(fileName, udoFilePath, tempAppPath, true);
             return rc;
         }

         public bool AppPackUDOFile(string fileName, string saveAsFullPathFilenameWithExt)
         {
             bool rc = false;
             string tempAppPath = PVcApplication.GetUDOPath();
             AppPackerDll appPackerDll = new AppPackerDll();
             rc = appPackerDll.AppPackage(fileName, tempAppPath, saveAsFullPathFilenameWithExt, true);
             return rc;
         }
    }
}
