using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Management;
using System.Threading;

namespace TorvaZa.FactoryTalk.FTACommon
{
   /// <summary>
   /// Wraps DriveInfo with additional methods, and adds the ability to query additional drive information.
   /// </summary>
   public class DriveInfoPlus
   {
      DriveInfo baseInfo;

      private const string HKLMSubkey = @"SOFTWARE\Fenlevio Software\FactoryTalk Activation";
      /// <summary>
      /// Returns an empty string, never null, when the key or value is missing, the value is not a
      /// string, or reading throws.
      /// </summary>
      static string ReadRegistryString(string valueName)
      {
         string keyValue = string.Empty;
         try
         {
            Microsoft.Win32.RegistryKey key = null;
            using (key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(HKLMSubkey, Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree))
            {
               if (key != null)
               {
                  keyValue = key.GetValue(valueName, string.Empty) as string;
                  if (null == keyValue)
                     keyValue = string.Empty;
               }
            }
         }
         catch { }
         return keyValue;
      }
      /// <summary>
      /// Tokens are trimmed, upper-cased and appended; empty tokens are dropped and duplicates are
      /// kept. For example, "wibu; ;CodeMeter" adds "WIBU" and "CODEMETER".
      /// </summary>
      private static void UpdateModelsWithRegistryValue(string newModels, List<string> modelList)
      {
         // splits on ';'
         string[] tokens = newModels.Split(';');
         foreach (string token in tokens)
         {
            string modelString = token.Trim().ToUpperInvariant();
            if (!string.IsNullOrEmpty(modelString))
               modelList.Add(modelString);
         }
      }
      /// <summary>
      /// Tokens are read as hex with or without a "0x" prefix, and any "0X" inside a token is also
      /// removed. For example, "0x0529; 64f" adds 0x529 and 0x64F. Tokens that do not parse are
      /// skipped.
      /// </summary>
      private static void UpdateUsbVendorIDsWithRegistryValue(string newIDs, List<uint> usbVendorIDList)
      {
         // splits on ';'
         string[] tokens = newIDs.Split(';');
         foreach (string token in tokens)
         {
            string idString = token.Trim().ToUpperInvariant();
            idString = idString.Replace("0X", "");
            if (!string.IsNullOrEmpty(idString))
            {
               uint id = 0;
               if (uint.TryParse(idString, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out id))
               {
                  usbVendorIDList.Add(id);
               }
            }
         }
      }
      private static bool modelDataUpdated = false;
      /// <summary>
      /// The registry is read only once per process, on the first dongle check. Its entries add to
      /// the built-in lists and never replace them, so later registry edits are not seen until
      /// restart.
      /// </summary>
      private static void UpdateModelData()
      {
         if (!modelDataUpdated)
         {
            UpdateModelsWithRegistryValue(ReadRegistryString("FlexNetDriveModels"), FlexNetModels);
            UpdateUsbVendorIDsWithRegistryValue(ReadRegistryString("FlexNetUsbVendorIDs"), FlexNetUsbVendorIDs);
            UpdateModelsWithRegistryValue(ReadRegistryString("WibuDriveModels"), WibuModels);
            UpdateUsbVendorIDsWithRegistryValue(ReadRegistryString("WibuUsbVendorIDs"), WibuUsbVendorIDs);
            modelDataUpdated = true;
         }
      }

      /// <summary>
      /// These built-in entries always stay in the lists. Model entries are upper case because the
      /// checks compare them against an upper-cased drive model.
      /// </summary>
      private static List<string> FlexNetModels = new List<string> { "SAFENET HASP", "AKS HASP" };
      private static List<uint> FlexNetUsbVendorIDs = new List<uint> { 0x0529 };
      private static List<string> WibuModels = new List<string> { "WIBU" };
      private static List<uint> WibuUsbVendorIDs = new List<uint> { 0x064f };

      #region Supplemental Drive Information
      private class SupplementalDriveInfo
      {
         public SupplementalDriveInfo(string interfaceType, string model, uint usbVendorID)
         {
            InterfaceType = interfaceType;
            Model = model;
            UsbVendorID = usbVendorID;
         }
         public string InterfaceType { get; private set; }
         public string Model { get; private set; }
         public uint UsbVendorID { get; private set; }
      }

      private static string GetPropertyString(ManagementObject mo, string propertyName)
      {
         string propertyValue = string.Empty;

         try
         {
            propertyValue = mo.GetPropertyValue(propertyName) as string;
            if (null == propertyValue)
               propertyValue = string.Empty;
         }
         catch (ManagementException)
         {
            propertyValue = string.Empty;
         }

         return propertyValue;
      }
      /// <summary>
      /// Only ManagementException is caught and traced, so a failed query yields no callbacks.
      /// Other exceptions, including ones thrown by the action, reach the caller.
      /// </summary>
      private static void ForEachQueryResult(string query, Action<ManagementObject> action)
      {
         try
         {
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);
            ManagementObjectCollection results = searcher.Get();
            searcher.Dispose();

            foreach (ManagementObject resultObject in results)
            {
               action(resultObject);
               resultObject.Dispose();
            }
            results.Dispose();
         }
         catch (ManagementException mex)
         {
            Trace.WriteLine(string.Format("DriveInfoPlus::ForEachQueryResult caught ManagementException: {0}", mex.Message));
         }
      }
      /// <summary>
      /// Builds a map from the upper-case drive letter to its disk's interface, model and USB
      /// vendor ID. The nested callbacks share the captured variables below. Each disk's values
      /// must be set before its partitions and logical disks are walked, because the innermost
      /// callback copies whatever the variables hold at that moment.
      /// </summary>
      private static Dictionary<string, SupplementalDriveInfo> GetSupplementalDriveInfo()
      {
         Dictionary<string, SupplementalDriveInfo> supplementalDriveInfoDictionary = new Dictionary<string, SupplementalDriveInfo>();

         // For Each DiskDrive
         //   For Each LogicalDisk on the DiskDrive
         //     Save the USB Vendor ID as associated with the LogicalDrive DeviceID

         // Capture information from received classes
         string interfaceType = string.Empty;
         string model = string.Empty;
         string pnpSerialNumber = string.Empty;
         uint usbVendorID = 0;

         Action<ManagementObject> saveLogicalDriveInfo = delegate (ManagementObject logicalDrive)
         {
            string deviceID = logicalDrive.GetPropertyValue("DeviceID") as string;
            if (!string.IsNullOrEmpty(deviceID))
            {
               // "E:" becomes "E", which matches the key built in GetDrives.
               string driveLetter = deviceID.Substring(0, 1).ToUpperInvariant();
               SupplementalDriveInfo driveInfo = new SupplementalDriveInfo(interfaceType, model, usbVendorID);
               supplementalDriveInfoDictionary[driveLetter] = driveInfo;
            }
         };

         Action<ManagementObject> forEachPartition = delegate (ManagementObject partition)
         {
            string partitionDeviceID = partition.GetPropertyValue("DeviceID") as string;
            if (!string.IsNullOrEmpty(partitionDeviceID))
            {
               // For Each Partition found
               // 
               string logicalQuery = string.Format("ASSOCIATORS OF {{Win32_DiskPartition.DeviceID=\"{0}\"}} WHERE AssocClass=Win32_LogicalDiskToPartition",
                   partitionDeviceID);

               ForEachQueryResult(logicalQuery, saveLogicalDriveInfo);
            }
         };

         Action<ManagementObject> forEachPnpDevice = delegate (ManagementObject pnpObject)
         {
            // Get VID of PNP Device based on device ID; PNP device ID has format "...\VID_[VID]&..., where "..." = any sequence of characters
            string deviceID = GetPropertyString(pnpObject, "DeviceID");
            if (!string.IsNullOrEmpty(deviceID))
            {
               string[] pnpSections = deviceID.Split('\\');

               // Only the hub entry whose last path segment equals the storage device's serial
               // number is used.
               if (pnpSections.Length >= 2 &&
                    pnpSerialNumber == pnpSections[pnpSections.Length - 1])
               {
                  // Takes the four hex digits after "VID_". For example,
                  // "USB\VID_0529&PID_0001\SN1" gives 0x0529. A failed parse sets the vendor ID to
                  // 0.
                  int vidIndex = deviceID.IndexOf("VID_");
                  uint.TryParse(deviceID.Substring(vidIndex + "VID_".Length, 4), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out usbVendorID);
               }
            }
         };

         Action<ManagementObject> forEachDrive = delegate (ManagementObject driveObject)
         {
            // Save drive information
            interfaceType = GetPropertyString(driveObject, "InterfaceType");
            model = GetPropertyString(driveObject, "Model");
            string deviceID = GetPropertyString(driveObject, "DeviceID");
            string pnpDeviceID = GetPropertyString(driveObject, "PNPDeviceID");
            // Reset for each disk so that a non-USB disk does not inherit the previous disk's
            // vendor ID.
            usbVendorID = 0;

            // Get VID of USB Device; PNPDeviceID has format "USBSTOR\DISK&VEN_[VEN]&PROD_[PROD]...\[SERIAL_NUMBER]&0", where "..." = any sequence of characters
            if (!string.IsNullOrEmpty(pnpDeviceID))
            {
               if (pnpDeviceID.ToUpperInvariant().StartsWith("USBSTOR"))
               {
                  string[] usbSections = pnpDeviceID.Split('\\', '&');

                  if (usbSections.Length >= 2)
                  {
                     // Splitting on both '\' and '&' makes the second-to-last token the serial
                     // number. For example, "...\ABC123&0" gives "ABC123".
                     pnpSerialNumber = usbSections[usbSections.Length - 2];

                     ForEachQueryResult("SELECT * from Win32_USBHub", forEachPnpDevice);
                  }
               }
            }

            if (!string.IsNullOrEmpty(deviceID))
            {
               // For Each DiskDrive
               // 
               // The '\\' are doubled in the ASSOCIATORS OF rule below because that is how we place them in the 
               // WMI query. The string from the QueryObject has two '\\' which need to be preserved in the rule.
               string driveQueryRule = deviceID.Replace("\\", "\\\\");

               string partitionQuery = string.Format("ASSOCIATORS OF {{Win32_DiskDrive.DeviceID=\"{0}\"}} WHERE AssocClass=Win32_DiskDriveToDiskPartition",
                   driveQueryRule);

               ForEachQueryResult(partitionQuery, forEachPartition);

            }
         };

         // On an STA thread the WMI walk runs on a thread-pool thread through BeginInvoke.
         // EndInvoke blocks until the walk completes and rethrows anything it threw, so the
         // dictionary is complete before it is returned.
         if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
         {
            Action<string, Action<ManagementObject>> f = ForEachQueryResult;
            IAsyncResult r = f.BeginInvoke("SELECT * FROM Win32_DiskDrive", forEachDrive, null, null);
            f.EndInvoke(r);
         }
         else
         {
            // For Each WIN32_DiskDrive
            ForEachQueryResult("SELECT * FROM Win32_DiskDrive", forEachDrive);
         }

         return supplementalDriveInfoDictionary;
      }
      #endregion Supplemental Drive Information

      /// <summary>
      /// An ordinal comparison on the first letter means only letters after C count as possibly
      /// removable. "D:\" gives true; "A:\", "B:\" and "C:\" give false.
      /// </summary>
      private static bool IsPossiblyRemovableDrive(string driveName)
      {
         // Drives C and lower are non-removable
         string driveLetter = driveName.ToUpperInvariant()[0].ToString();
         if (0 > string.Compare("C", driveLetter, StringComparison.OrdinalIgnoreCase))
         {
            return true;
         }

         return false;
      }
      /// <summary>
      /// Retrives a list of all logical drives
      /// </summary>
      /// <returns>A list of DriveInfoPlus objects</returns>
      public static List<DriveInfoPlus> GetDrives()
      {
         // Drive name is the key
         Dictionary<string, SupplementalDriveInfo> supplementalDriveInfoDictionary = GetSupplementalDriveInfo();

         List<DriveInfoPlus> allDrives = new List<DriveInfoPlus>();
         foreach (DriveInfo baseDrive in DriveInfo.GetDrives())
         {
            string interfaceType = string.Empty;
            string model = string.Empty;
            uint usbVendorID = 0;

            // The key doesn't include any ':' characters that might be at the end of the drive letter(s)
            string key = baseDrive.Name.Substring(0, 1).ToUpperInvariant();
            if (supplementalDriveInfoDictionary.ContainsKey(key))
            {
               SupplementalDriveInfo supplementalDriveInfo = supplementalDriveInfoDictionary[key];
               interfaceType = supplementalDriveInfo.InterfaceType;
               model = supplementalDriveInfo.Model;
               usbVendorID = supplementalDriveInfo.UsbVendorID;
            }

            DriveInfoPlus driveInfo = new DriveInfoPlus(baseDrive, interfaceType, model, usbVendorID);
            allDrives.Add(driveInfo);
         }

         return allDrives;
      }
      /// <summary>
      /// Retrieves a list of removable drive objects
      /// </summary>
      /// <returns>A list of DriveInfoPlus objects</returns>
      public static List<DriveInfoPlus> GetRemovableDrives()
      {
         // This result is discarded; GetDrives runs its own WMI query.
         GetSupplementalDriveInfo();

         List<DriveInfoPlus> removableDrives = new List<DriveInfoPlus>();
         foreach (DriveInfoPlus driveInfo in GetDrives())
         {
            // A drive is kept only if it is past C, is Removable or is a Fixed USB disk, and is
            // ready. IsReady is checked last, after the cheaper tests.
            if (IsPossiblyRemovableDrive(driveInfo.Name))
            {
               // Check for Removable or USB Fixed Drive Type
               if (DriveType.Removable == driveInfo.DriveType ||
                   (DriveType.Fixed == driveInfo.DriveType &&
                    "USB" == driveInfo.InterfaceType.ToUpperInvariant()
                    )
                   )
               {
                  // Must be ready to check contents
                  if (driveInfo.IsReady)
                  {
                     removableDrives.Add(driveInfo);
                  }
               }
            }
         }
         return removableDrives;
      }
      /// <summary>
      /// Gets a list of the FlexNet dongle drives
      /// </summary>
      /// <returns>A list of DriveInfo objects</returns>
      public static List<DriveInfoPlus> GetFlexNetDongleDrives()
      {
         List<DriveInfoPlus> removableDrives = GetRemovableDrives();
         List<DriveInfoPlus> flexNetDongleDrives = new List<DriveInfoPlus>();
         foreach (DriveInfoPlus driveInfo in removableDrives)
         {
            if (driveInfo.IsFlexNetDongle)
            {
               flexNetDongleDrives.Add(driveInfo);
            }
         }
         return flexNetDongleDrives;
      }

      #region DriveInfoPlus Object
      /// <summary>
      /// Initializes a new instance of the DriveInfoPlus class using the specified drive.
      /// </summary>
      /// <param name="baseInfo"></param>
      /// <param name="interfaceType"></param>
      /// <param name="model"></param>
      /// <param name="usbVendorID"></param>
      public DriveInfoPlus(DriveInfo baseInfo, string interfaceType, string model, uint usbVendorID)
      {
         this.baseInfo = baseInfo;
         this.InterfaceType = interfaceType;
         this.Model = model;
         this.UsbVendorID = usbVendorID;
      }
      /// <summary>
      /// Converts DriveInfoPlus back to a System.IO.DriveInfo object
      /// </summary>
      /// <param name="driveInfoPlus"></param>
      public static implicit operator DriveInfo(DriveInfoPlus driveInfoPlus)
      {
         return driveInfoPlus.baseInfo;
      }

      /// <summary>
      /// Indicates the amount of available free space on a drive, in bytes.
      /// </summary>
      public long AvailableFreeSpace
      {
         get
         {
            return this.baseInfo.AvailableFreeSpace;
         }
      }

      /// <summary>
      /// Gets the name of the file system, such as NTFS or FAT32.
      /// </summary>
      public string DriveFormat
      {
         get
         {
            return this.baseInfo.DriveFormat;
         }
      }


      /// <summary>
      /// Gets a drive type, such as CDRom, Fixed, Network, NoRootDirectory, Ram, Removable, or Unknown.
      /// </summary>
      public DriveType DriveType
      {
         get
         {
            return this.baseInfo.DriveType;
         }
      }

      /// <summary>
      /// Gets a value indicating whether a drive is ready.
      /// </summary>
      public bool IsReady
      {
         get
         {
            return this.baseInfo.IsReady;
         }
      }

      /// <summary>
      /// Gets the name of a drive, such as C:\.
      /// </summary>
      public string Name
      {
         get
         {
            return this.baseInfo.Name;
         }
      }

      /// <summary>
      /// Gets the root directory of a drive.
      /// </summary>
      public DirectoryInfo RootDirectory
      {
         get
         {
            return this.baseInfo.RootDirectory;
         }
      }

      /// <summary>
      /// Gets the total amount of free space available on a drive, in bytes.
      /// </summary>
      public long TotalFreeSpace
      {
         get
         {
            return this.baseInfo.TotalFreeSpace;
         }
      }

      /// <summary>
      /// Gets the total size of storage space on a drive, in bytes.
      /// </summary>
      public long TotalSize
      {
         get
         {
            return this.baseInfo.TotalSize;
         }
      }

      /// <summary>
      /// Gets the volume label of a drive.
      /// </summary>
      public string VolumeLabel
      {
         get
         {
            return this.baseInfo.VolumeLabel;
         }
      }


      /// <summary>
      /// Gets the interface of a drive. If it cannot be determined, an empty string is returned.
      /// 
      /// Possible values include "USB" and "SATA"
      /// </summary>
      public string InterfaceType { get; private set; }

      /// <summary>
      /// Gets the model name of a drive. If it cannot be determined, an empty string is returned.
      /// 
      /// Possible values include "SafeNet HASP", "AKS HASP", or "Wibu".
      /// </summary>
      public string Model { get; private set; }

      /// <summary>
      /// Gets the USB vendor ID of a drive. 
      /// This value is only available for USB drives.
      /// 
      /// Possible values include 1321 (0x0529)
      /// </summary>
      public uint UsbVendorID { get; private set; }

      /// <summary>
      /// Indicates if the drive is a connected FlexNet Dongle, if it can be determined
      /// </summary>
      public Boolean IsFlexNetDongle
      {
         // A drive matches if its model starts with any listed model or its vendor ID equals any
         // listed ID. An empty model never matches because empty entries are never added.
         get
         {
            UpdateModelData();

            foreach (string model in FlexNetModels)
            {
               if (Model.ToUpperInvariant().StartsWith(model))
               {
                  return true;
               }
            }

            foreach (uint id in FlexNetUsbVendorIDs)
            {
               if (id == UsbVendorID)
               {
                  return true;
               }
            }

            return false;
         }
      }

      /// <summary>
      /// Indicates if the drive is a connected CodeMeter (Wibu) Dongle, if it can be determined
      /// </summary>
      public Boolean IsCodeMeterDongle
      {
         // Uses the same matching rules as IsFlexNetDongle, but against the Wibu lists.
         get
         {
            UpdateModelData();

            foreach (string model in WibuModels)
            {
               if (Model.ToUpperInvariant().StartsWith(model))
               {
                  return true;
               }
            }

            foreach (uint id in WibuUsbVendorIDs)
            {
               if (id == UsbVendorID)
               {
                  return true;
               }
            }

            return false;
         }
      }
      #endregion DriveInfoPlus Object
   }
}
