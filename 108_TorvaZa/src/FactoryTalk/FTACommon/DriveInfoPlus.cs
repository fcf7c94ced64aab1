/*
 * Pairs each logical drive from DriveInfo with the disk's interface type, model and USB vendor ID
 * gathered through WMI, and classifies drives as removable or as dongles. GetSupplementalDriveInfo
 * walks Win32_DiskDrive, follows each disk to its partitions and then to their logical disks, and
 * keys the results by upper-case drive letter. GetDrives merges that map with DriveInfo.GetDrives.
 * GetRemovableDrives filters by letter, drive type, interface and readiness, and
 * GetFlexNetDongleDrives narrows that further with IsFlexNetDongle. The dongle tests compare
 * against static model-prefix and vendor-ID lists, which registry values extend the first time a
 * dongle test runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Management;
using System.Threading;

namespace TorvaZa.FactoryTalk.FTACommon
{
    /// <summary>
    /// Each instance wraps one DriveInfo; the standard properties delegate to it, while
    /// InterfaceType, Model and UsbVendorID are fixed at construction.
    /// </summary>
    public class DriveInfoPlus
    {
        /// <summary>
        /// Registry key under HKEY_LOCAL_MACHINE that ReadRegistryString opens read-only to find
        /// extra model names and vendor IDs.
        /// </summary>
        private const string HKLMSubkey = @"SOFTWARE\Fenlevio Software\FactoryTalk Activation";
        /// <summary>
        /// Holds the WMI data for one drive letter between the query in GetSupplementalDriveInfo
        /// and the merge in GetDrives.
        /// </summary>
        private class SupplementalDriveInfo
        {
            public string InterfaceType { get; private set; }
            public string Model { get; private set; }
            public UInt32 UsbVendorID { get; private set; }
            public SupplementalDriveInfo(string interfaceType, string model, UInt32 usbVendorID)
            {
                InterfaceType = interfaceType;
                Model = model;
                UsbVendorID = usbVendorID;
            }
        }
        /// <summary>
        /// Every pass-through property and the implicit conversion read this field, so it must not
        /// be null.
        /// </summary>
        private DriveInfo baseInfo;

        /// <summary>
        /// Returns the named string value under HKLMSubkey, or an empty string if the key or value
        /// is absent, the value is not a string, or any exception is thrown, so callers never
        /// receive null.
        /// </summary>
        private static string ReadRegistryString(string valueName)
        {
            string value = string.Empty;
            try
            {
                Microsoft.Win32.RegistryKey key = null;
                using (key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(HKLMSubkey, Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree))
                {
                    if (null != key)
                    {
                        value = key.GetValue(valueName, string.Empty) as string;
                        if (null == value)
                            value = string.Empty;
                    }
                }
            }
            catch { }

            return value;
        }

        /// <summary>
        /// Splits a semicolon-separated list and appends each non-blank entry, trimmed and
        /// upper-cased, to modelList. For example " abc ;;Def" adds "ABC" and "DEF", and an empty
        /// registry value adds nothing. Entries equal to existing ones are appended again.
        /// </summary>
        private static void UpdateModelsWithRegistryValue(string newModels, List<string> modelList)
        {
            string[] modelsFromRegistry = newModels.Split(new char[] {';'});
            foreach (string modelName in modelsFromRegistry)
            {
                // Upper-cased to match the dongle tests, which compare the upper-cased Model
                // against these prefixes.
                string trimmedModel = modelName.Trim().ToUpperInvariant();

                if (!string.IsNullOrEmpty(trimmedModel))
                    modelList.Add(trimmedModel);
            }
        }

        /// <summary>
        /// Parses a semicolon-separated list of hexadecimal IDs, with or without a 0x prefix, and
        /// appends each one that parses as UInt32. For example "0x1A2B; 3c ;zz" adds 0x1A2B and
        /// 0x3C. "zz" fails TryParse and is skipped, and so is any value longer than eight hex
        /// digits.
        /// </summary>
        private static void UpdateUsbVendorIDsWithRegistryValue(string newIDs, List<uint> usbVendorIDList)
        {
            string[] vendorIDsFromRegistry = newIDs.Split(new char[] {';'});
            foreach (string vendorID in vendorIDsFromRegistry)
            {
                string trimmedID = vendorID.Trim().ToUpperInvariant();
                // AllowHexSpecifier does not accept a 0x prefix, so it is removed after
                // upper-casing.
                trimmedID = trimmedID.Replace("0X", "");

                UInt32 numericID = 0;

                if (!string.IsNullOrEmpty(trimmedID) &&
                    (UInt32.TryParse(trimmedID, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture, out numericID)))
                    usbVendorIDList.Add(numericID);
            }
        }

        /// <summary>
        /// Set once UpdateModelData has merged the registry values, so later calls skip the
        /// registry reads and do not append the same entries again.
        /// </summary>
        private static bool modelDataUpdated = false;
        /// <summary>
        /// Default model prefixes for IsFlexNetDongle; UpdateModelData appends registry entries to
        /// this list and to FlexNetUsbVendorIDs.
        /// </summary>
        private static List<string> FlexNetModels = new List<string>(new string[] { "SAFENET HASP", "AKS HASP" });
        private static List<UInt32> FlexNetUsbVendorIDs = new List<UInt32>(new UInt32[] { 0x529 });

        /// <summary>
        /// These two lists play the same roles as the two above, for IsCodeMeterDongle.
        /// </summary>
        private static List<string> WibuModels = new List<string>(new string[] { "WIBU" });
        private static List<UInt32> WibuUsbVendorIDs = new List<UInt32>(new UInt32[] { 0x64F });

        /// <summary>
        /// On the first call only, appends the four registry values to the four static lists. A
        /// missing value reads as an empty string and adds nothing, so the built-in defaults stay
        /// in effect.
        /// </summary>
        private static void UpdateModelData()
        {
            if (!modelDataUpdated)
            {
                // update FlexNet data from registry
                string flexNetModels = ReadRegistryString("FlexNetDriveModels");

                UpdateModelsWithRegistryValue(flexNetModels, FlexNetModels);
                
                string flexNetUsbVendorIDs = ReadRegistryString("FlexNetUsbVendorIDs");

                UpdateUsbVendorIDsWithRegistryValue(flexNetUsbVendorIDs, FlexNetUsbVendorIDs);

                // update WIBU data from registry
                string wibuModels = ReadRegistryString("WibuDriveModels");

                UpdateModelsWithRegistryValue(wibuModels, WibuModels);

                string wibuUsbVendorIDs = ReadRegistryString("WibuUsbVendorIDs");

                UpdateUsbVendorIDsWithRegistryValue(wibuUsbVendorIDs, WibuUsbVendorIDs);

                modelDataUpdated = true;
            }
        }

        /// <summary>
        /// These properties delegate to the wrapped DriveInfo on every read, so values such as free
        /// space are current. Members that DriveInfo rejects on a drive that is not ready throw
        /// here in the same way.
        /// </summary>
        public long AvailableFreeSpace { get { return baseInfo.AvailableFreeSpace; } }
        public string DriveFormat { get { return baseInfo.DriveFormat; } }
        public DriveType DriveType { get { return baseInfo.DriveType; } }
        public bool IsReady { get { return baseInfo.IsReady; } }
        public string Name { get { return baseInfo.Name; } }
        public DirectoryInfo RootDirectory { get { return baseInfo.RootDirectory; } }
        public long TotalFreeSpace { get { return baseInfo.TotalFreeSpace; } }
        public long TotalSize { get { return baseInfo.TotalSize; } }
        public string VolumeLabel { get { return baseInfo.VolumeLabel; } }
        /// <summary>
        /// Set from the WMI map in GetDrives; a drive letter with no match gets empty strings and
        /// 0.
        /// </summary>
        public string InterfaceType { get; private set; }
        public string Model { get; private set; }
        public UInt32 UsbVendorID { get; private set; }

        /// <summary>
        /// True when the upper-cased Model starts with any entry of FlexNetModels, or UsbVendorID
        /// equals any entry of FlexNetUsbVendorIDs. A drive with no WMI match has an empty Model,
        /// which matches no non-empty prefix. Its vendor ID 0 matches only if a registry value
        /// added 0. Model must not be null; GetDrives never supplies null.
        /// </summary>
        public bool IsFlexNetDongle
        {
            get
            {
                UpdateModelData();

                foreach (string model in FlexNetModels)
                {
                    if (Model.ToUpperInvariant().StartsWith(model))
                        return true;
                }
                foreach (UInt32 vendorID in FlexNetUsbVendorIDs)
                {
                    if (vendorID == UsbVendorID)
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Runs the same test as IsFlexNetDongle, but against WibuModels and WibuUsbVendorIDs; one
        /// drive can satisfy both.
        /// </summary>
        public bool IsCodeMeterDongle
        {
            get
            {
                UpdateModelData();
                foreach (string model in WibuModels)
                {
                    if (Model.ToUpperInvariant().StartsWith(model))
                        return true;
                }
                foreach (UInt32 vendorID in WibuUsbVendorIDs)
                {
                    if (vendorID == UsbVendorID)
                        return true;
                }

                return false;
            }
        }

        public DriveInfoPlus(DriveInfo baseInfo, string interfaceType, string model, UInt32 usbVendorID)
        {
            this.baseInfo = baseInfo;
            InterfaceType = interfaceType;
            Model = model;
            UsbVendorID = usbVendorID;
        }

        /// <summary>
        /// Lets a DriveInfoPlus be passed wherever a DriveInfo is expected by returning the wrapped
        /// instance; a null argument throws NullReferenceException.
        /// </summary>
        public static implicit operator DriveInfo(DriveInfoPlus driveInfoPlus)
        {
            return driveInfoPlus.baseInfo;
        }

        /// <summary>
        /// Reads a WMI property as a string. It returns an empty string when the value is null or
        /// not a string, and also when the property does not exist, which raises
        /// ManagementException.
        /// </summary>
        private static string GetPropertyString(ManagementObject mo, string propertyName)
        {
            string value = string.Empty;

            try
            {
                value = mo.GetPropertyValue(propertyName) as string;
                if (null == value)
                {
                    value = string.Empty;
                }
            }
            catch (ManagementException)
            {
                value = string.Empty;
            }

            return value;
        }

        /// <summary>
        /// Runs the WQL query and calls action on each returned object, disposing each object after
        /// its action. A ManagementException from the query or from any action is written to the
        /// trace and ends the loop; objects already handled keep their effects, and other exception
        /// types propagate.
        /// </summary>
        private static void ForEachQueryResult(string query, Action<ManagementObject> action)
        {
            try
            {
                var searcher = new ManagementObjectSearcher(query);
                var results = searcher.Get();
                searcher.Dispose();

                foreach (ManagementObject result in results)
                {
                    action(result);
                    result.Dispose();
                }

                results.Dispose();
            }
            catch (ManagementException mex)
            {
                System.Diagnostics.Trace.WriteLine(string.Format("DriveInfoPlus::ForEachQueryResult caught ManagementException: {0}", mex.Message));
            }    
        }

        /// <summary>
        /// Builds a map from upper-case drive letter to interface type, model and USB vendor ID.
        /// The lambdas share the captured locals interfaceType, model, pnpSerialNumber and
        /// usbVendorID. saveDriveInfo sets them for one disk, then runs the hub and partition
        /// queries synchronously inside itself, so saveLogicalDriveInfo copies the current disk's
        /// values. This nesting order must stay: if the hub search ran after the partition query,
        /// each drive letter would be stored with vendor ID 0.
        /// </summary>
        private static Dictionary<string, SupplementalDriveInfo> GetSupplementalDriveInfo()
        {
            Dictionary<string, SupplementalDriveInfo> supplementalDriveInfoDictionary = new Dictionary<string, SupplementalDriveInfo>();

            string interfaceType = string.Empty;
            string model = string.Empty;
            string pnpSerialNumber = string.Empty;
            UInt32 usbVendorID = 0;

            Action<ManagementObject> saveLogicalDriveInfo = logicalDrive =>
            {
                string deviceId = logicalDrive.GetPropertyValue("DeviceID") as string;

                if (!string.IsNullOrEmpty(deviceId))
                {
                    // Only the first character of DeviceID, for example "E" from "E:", becomes the
                    // key; a later disk reporting the same letter overwrites the entry.
                    string driveLetter = deviceId.Substring(0, 1).ToUpperInvariant();
                    SupplementalDriveInfo extraInfo = new SupplementalDriveInfo(interfaceType, model, usbVendorID);
                    supplementalDriveInfoDictionary[driveLetter] = extraInfo;
                }
            };

            Action<ManagementObject> forEachPartition = partition =>
            {
                string deviceId = partition.GetPropertyValue("DeviceID") as string;

                if (!string.IsNullOrEmpty(deviceId))
                {
                    // Doubled braces make string.Format emit literal braces, giving for example
                    // ASSOCIATORS OF {Win32_DiskPartition.DeviceID="Disk #1, Partition #0"} WHERE
                    // AssocClass=Win32_LogicalDiskToPartition.
                    string partitionToLogicalDriveQuery = string.Format("ASSOCIATORS OF {{Win32_DiskPartition.DeviceID=\"{0}\"}} WHERE AssocClass=Win32_LogicalDiskToPartition", deviceId);
                    ForEachQueryResult(partitionToLogicalDriveQuery, saveLogicalDriveInfo);
                }
            };

            // Runs for every Win32_USBHub object while one USB disk is handled. It compares the
            // last backslash segment of the hub's DeviceID with pnpSerialNumber and, on a match,
            // parses the four characters after "VID_" as hex. Example:
            // "USB\VID_1234&PID_5678\ABC123" with serial "ABC123" sets usbVendorID to 0x1234.
            Action<ManagementObject> forEachPnpDevice = pnpObject =>
            {
                string deviceId = GetPropertyString(pnpObject, "DeviceID");
                if (!string.IsNullOrEmpty(deviceId))
                {
                    string[] elements = deviceId.Split(new char[] {'\\'});

                    if (elements.Length >= 2)
                    {
                        string deviceSerialNumber = elements[elements.Length - 1];

                        if (pnpSerialNumber == deviceSerialNumber)
                        {
                            int vidStart = deviceId.IndexOf("VID_");
                            // TryParse writes 0 to usbVendorID when the four characters are not
                            // hex.
                            UInt32.TryParse(deviceId.Substring(vidStart + "VID_".Length, 4), System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture, out usbVendorID);
                        }
                    }
                }
            };

            // Handles one Win32_DiskDrive. It records the interface type and model, finds the
            // vendor ID for USB storage devices, then walks partitions to logical disks and stores
            // the values under each drive letter.
            Action<ManagementObject> saveDriveInfo = driveObject =>
            {
                interfaceType = GetPropertyString(driveObject, "InterfaceType");
                model = GetPropertyString(driveObject, "Model");
                string deviceId = GetPropertyString(driveObject, "DeviceID");
                string pnpDeviceId = GetPropertyString(driveObject, "PNPDeviceID");

                // Reset so that a non-USB disk does not inherit the vendor ID found for the
                // previous disk.
                usbVendorID = 0;

                if (!string.IsNullOrEmpty(pnpDeviceId) && pnpDeviceId.ToUpperInvariant().StartsWith("USBSTOR"))
                {
                    // For "USBSTOR\DISK&VEN_X&PROD_Y&REV_1\0123456&0", splitting on '\' and '&'
                    // makes the second-to-last element "0123456" the serial to look for among the
                    // USB hubs.
                    string[] elements = pnpDeviceId.Split(new char[] { '\\', '&' });
                    if (elements.Length >= 2)
                    {
                        // seems to be a USB storage device - look for a matching USB hub

                        pnpSerialNumber = elements[elements.Length - 2];
                        ForEachQueryResult("SELECT * from Win32_USBHub", forEachPnpDevice);
                    }
                }

                if (!string.IsNullOrEmpty(deviceId))
                {
                    // Backslashes in a disk DeviceID such as \\.\PHYSICALDRIVE1 must be doubled
                    // inside the quoted WQL string.
                    string escapedDeviceId = deviceId.Replace("\\", "\\\\");
                    string driveToPartitionQuery = string.Format("ASSOCIATORS OF {{Win32_DiskDrive.DeviceID=\"{0}\"}} WHERE AssocClass=Win32_DiskDriveToDiskPartition", escapedDeviceId);
                    ForEachQueryResult(driveToPartitionQuery, forEachPartition);
                }
            };

            // For some strange reason, WMI queries don't always work on the UI thread.  So, if we're on the UI
            // thread, do the execution on a background thread and wait for it to finish.
            if (ApartmentState.STA == Thread.CurrentThread.GetApartmentState())
            {
                // BeginInvoke runs the query on a thread-pool thread, and EndInvoke blocks until
                // it finishes and rethrows any exception from it. The lambdas still write to the
                // same captured locals and dictionary.
                Action<string, Action<ManagementObject>> backgroundAction = ForEachQueryResult;
                var asyncResult = backgroundAction.BeginInvoke("SELECT * FROM Win32_DiskDrive", saveDriveInfo, null, null);
                backgroundAction.EndInvoke(asyncResult);
            }
            else
            {
                ForEachQueryResult("SELECT * FROM Win32_DiskDrive", saveDriveInfo);
            }

            return supplementalDriveInfoDictionary;
        }

        /// <summary>
        /// Drive letters after C, D through Z, are candidates, and A, B and C give false; for
        /// example "E:\" gives 'E' &gt; 'C', true. driveName must be non-empty.
        /// </summary>
        private static bool IsPossiblyRemovableDrive(string driveName)
        {
            char driveLetter = driveName.ToUpperInvariant()[0];
            char driveC = 'C';

            return driveLetter > driveC;
        }

        /// <summary>
        /// Lists drives in DriveInfo.GetDrives order and attaches WMI data by the first letter of
        /// each Name; drives with no WMI entry get empty strings and vendor ID 0. Every call runs a
        /// fresh WMI scan.
        /// </summary>
        public static List<DriveInfoPlus> GetDrives()
        {
            Dictionary<string, SupplementalDriveInfo> supplementalDriveInfoDictionary = GetSupplementalDriveInfo();

            List<DriveInfoPlus> allDrives = new List<DriveInfoPlus>();
            DriveInfo[] baseDriveList = DriveInfo.GetDrives();
            foreach (DriveInfo baseInfo in baseDriveList)
            {
                string interfaceType = string.Empty;
                string model = string.Empty;
                UInt32 usbVendorID = 0;

                string driveLetter = baseInfo.Name.Substring(0, 1).ToUpperInvariant();

                if (supplementalDriveInfoDictionary.ContainsKey(driveLetter))
                {
                    SupplementalDriveInfo extraInfo = supplementalDriveInfoDictionary[driveLetter];
                    interfaceType = extraInfo.InterfaceType;
                    model = extraInfo.Model;
                    usbVendorID = extraInfo.UsbVendorID;
                }

                DriveInfoPlus driveInfoPlus = new DriveInfoPlus(baseInfo, interfaceType, model, usbVendorID);
                allDrives.Add(driveInfoPlus);
            }

            return allDrives;
        }

        /// <summary>
        /// Returns ready drives after C whose type is Removable, or Fixed on an interface reported
        /// as USB. For example a Fixed E: on USB is included and a Fixed D: on IDE is not. A
        /// removable drive with no media fails IsReady and is left out.
        /// </summary>
        public static List<DriveInfoPlus> GetRemovableDrives()
        {
            GetSupplementalDriveInfo();

            List<DriveInfoPlus> removableDrives = new List<DriveInfoPlus>();
            List<DriveInfoPlus> drives = GetDrives();

            foreach (DriveInfoPlus drive in drives)
            {
                if (IsPossiblyRemovableDrive(drive.Name))
                {
                    // Some USB storage devices claim to be "Fixed" butFixed is not enough to differentiate
                    // local storage from a USB storage device.  Check the InterfaceType too - because local
                    // storage should never be on a USB interface.

                    // Logical devices may or may not be removable
                    // Our rule is:  anything claiming to be Removable is Removable, "fixed" USB devices are treated as Removable, and everything else is not
                    if (DriveType.Removable == drive.DriveType ||
                        ((DriveType.Fixed == drive.DriveType) && ("USB" == drive.InterfaceType.ToUpperInvariant())))
                    {
                        if (drive.IsReady)
                        {
                            removableDrives.Add(drive);
                        }
                    }
                }
            }

            return removableDrives;
        }

        /// <summary>
        /// Filters GetRemovableDrives through IsFlexNetDongle; the first call in a process also
        /// triggers the registry merge in UpdateModelData.
        /// </summary>
        public static List<DriveInfoPlus> GetFlexNetDongleDrives()
        {
            List<DriveInfoPlus> fnDrives = GetRemovableDrives();
            List<DriveInfoPlus> flexNetDongleDrives = new List<DriveInfoPlus>();

            foreach (DriveInfoPlus drive in fnDrives)
            {
                if (drive.IsFlexNetDongle)
                {
                    flexNetDongleDrives.Add(drive);
                }
            }

            return flexNetDongleDrives;
        }
    }
}
