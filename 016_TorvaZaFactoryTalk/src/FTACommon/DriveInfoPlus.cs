using System;
using System.Management;
using System.Collections.Generic;
using System.Security;
using System.Security.Permissions;
using System.Diagnostics;
using System.Threading;
using System.IO;
using System.Runtime.InteropServices;
using System.Globalization;
using Microsoft.Win32;

namespace TorvaZa.FactoryTalk.FTACommon
{
    // NOTE: These are FlexNet and Wibu SPECIFIC for Dongle ID of the drive!
    public class DriveInfoPlus
    {
        /// <summary>
        /// Dongle details for one drive letter, gathered from WMI before matching with DriveInfo.
        /// </summary>
        private class SupplementalDriveInfo
        {
            // Member Properties
            public string InterfaceType { get; private set; }
            public string Model { get; private set; }
            public uint UsbVendorID { get; private set; }

            // Constructors
            public SupplementalDriveInfo(string interfaceType, string model, uint usbVendorID)
            {
                InterfaceType = interfaceType;
                Model = model;
                UsbVendorID = usbVendorID;
            }
        }

        // Create some space for the base DriveInfo class
        private DriveInfo baseInfo;

        /// <summary>
        /// Defaults only. On first use, UpdateModelData adds the entries from the registry to these
        /// static lists, and it never removes any.
        /// </summary>
        private static List<string> FlexNetModels = new List<string>() { "SAFENET HASP", "AKS HASP" };
        private static List<uint> FlexNetUsbVendorIDs = new List<uint>() { 0x0529 }; //1321
        private static List<string> WibuModels = new List<string>() { "WIBU" };
        private static List<uint> WibuUsbVendorIDs = new List<uint>() { 0x064f }; //1615

        /// <summary>
        /// Set without a lock, so two threads that check the dongle properties for the first time
        /// could both add the registry entries, which would put duplicates in the lists.
        /// </summary>
        private static bool modelDataUpdated = false;

        #region Forwarded Members (from DriveInfo)

        public long AvailableFreeSpace
        {
            get { return baseInfo.AvailableFreeSpace; }
        }

        public string DriveFormat
        {
            get { return baseInfo.DriveFormat; }
        }

        public DriveType DriveType
        {
            get { return baseInfo.DriveType; }
        }

        public bool IsReady
        {
            get { return baseInfo.IsReady; }
        }

        public string Name
        {
            get { return baseInfo.Name; }
        }

        public DirectoryInfo RootDirectory
        {
            get { return baseInfo.RootDirectory; }
        }

        public long TotalFreeSpace
        {
            get { return baseInfo.TotalFreeSpace; }
        }

        public long TotalSize
        {
            get { return baseInfo.TotalSize; }
        }

        public string VolumeLabel
        {
            get { return baseInfo.VolumeLabel; }
        }

        #endregion


        #region New Members
        public string InterfaceType { get; private set; }
        public string Model { get; private set; }
        public uint UsbVendorID { get; private set; }
        public bool IsFlexNetDongle
        {
            get
            {
                UpdateModelData();

                // Compares against the model in upper case, so the entries in the list must be
                // upper case too. Entries read from the registry are made upper case.
                foreach (var dongleName in FlexNetModels) // 99.9% of the time, we'll drop out in the first iteration!
                    if (this.Model.ToUpperInvariant().StartsWith(dongleName))
                        return true;

                foreach (var vid in FlexNetUsbVendorIDs)    // Not so likely that this will run
                    if (vid == this.UsbVendorID)
                        return true;

                return false;
            }
        }
        public bool IsCodeMeterDongle
        {
            get
            {
                UpdateModelData();

                foreach (var dongleName in WibuModels)
                {// 99.9% of the time, we'll drop out in the first iteration!
                    if (this.Model.ToUpperInvariant().StartsWith(dongleName))
                    {
                        return true;
                    }
                }

                foreach (var vid in WibuUsbVendorIDs)
                {    // Not so likely that this will run
                    if (vid == this.UsbVendorID)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        #endregion

        public DriveInfoPlus(DriveInfo baseInfo, string interfaceType, string model, uint usbVendorID)
        {
            this.baseInfo = baseInfo;
            this.InterfaceType = interfaceType;
            this.Model = model;
            this.UsbVendorID = usbVendorID;
        }

        /// <summary>
        /// The wrapper converts implicitly to the DriveInfo it wraps. The extra WMI details are
        /// lost in the conversion.
        /// </summary>
        public static implicit operator DriveInfo(DriveInfoPlus driveInfoPlus)
        {
            return driveInfoPlus.baseInfo;
        }

        // Registry key to store our token
        private const string HKLMSubkey = @"SOFTWARE\Fenlevio Software\FactoryTalk Activation";

        /// <summary>
        /// Returns an empty string, never null, when the key or value is missing, is not a string,
        /// or fails to read.
        /// </summary>
        private static string ReadRegistryString(string valueName)
        {
            string value = string.Empty;
            try
            {
                RegistryKey regKey = null;
                // This call in not best practice, refer to
                // http://msdn.microsoft.com/en-us/library/microsoft.win32.registryhive.aspx
                using (regKey = Registry.LocalMachine.OpenSubKey(HKLMSubkey, RegistryKeyPermissionCheck.ReadSubTree))
                {
                    if (regKey != null)
                    {
                        value = regKey.GetValue(valueName, string.Empty) as string;
                        if (value == null)
                        {
                            value = string.Empty;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return value;
        }

        /// <summary>
        /// Entries are separated by ';'. For example, " foo ; ;bar" adds "FOO" and "BAR", and empty
        /// pieces are skipped.
        /// </summary>
        private static void UpdateModelsWithRegistryValue(string newModels, List<string> modelList)
        {
            // top trim and null check:
            string[] models = newModels.Split(';');
            foreach (string s in models)
            {
                string s_upper = s.Trim().ToUpperInvariant();
                if (!String.IsNullOrEmpty(s_upper))
                    modelList.Add(s_upper);
            }
        }

        private static void UpdateUsbVendorIDsWithRegistryValue(string newIDs, List<uint> usbVendorIDList)
        {
            // top trim and null check:
            string[] ids = newIDs.Split(';');
            foreach (string s in ids)
            {
                string s_upper = s.Trim().ToUpperInvariant();
                // we want to parse hex of the form "0X123456ABCDEF", and we're getting it as a string... remove the HEX header!
                s_upper = s_upper.Replace("0X", "");
                if (!String.IsNullOrEmpty(s_upper))
                {
                    uint i = 0;
                    if (UInt32.TryParse(s_upper, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture.NumberFormat, out i))
                        usbVendorIDList.Add(i);
                }
            }
        }

        private static void UpdateModelData()
        {
            if (!modelDataUpdated) // so we don't hit the registry every time
            {
                UpdateModelsWithRegistryValue(ReadRegistryString("FlexNetDriveModels"), DriveInfoPlus.FlexNetModels);
                UpdateUsbVendorIDsWithRegistryValue(ReadRegistryString("FlexNetUsbVendorIDs"), DriveInfoPlus.FlexNetUsbVendorIDs);
                UpdateModelsWithRegistryValue(ReadRegistryString("WibuDriveModels"), DriveInfoPlus.WibuModels);
                UpdateUsbVendorIDsWithRegistryValue(ReadRegistryString("WibuUsbVendorIDs"), DriveInfoPlus.WibuUsbVendorIDs);
                modelDataUpdated = true;
            }
        }

        private static string GetPropertyString(ManagementObject mo, string propertyName)
        {
            string value = string.Empty;

            // This except is here because of
            // DriveInfoPlusTests.FourDriveHarness_TwoDongles_TemporarilyForgedDongleModel_TestFlexNetSearchResults

            // Occurs in cases where mo comes from a drive in the list the first time
            // no one has called SearchForExistingDongle().
            try
            {
                value = mo.GetPropertyValue(propertyName) as string;
                if (null == value)
                {
                    // Returned a non-string value.  Treat it as empty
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
        /// Any failure of the query (no WMI, as under Mono, included) is caught. When the action
        /// throws, the result object and the collection are not disposed.
        /// </summary>
        private static void ForEachQueryResult(string query, Action<ManagementObject> action)
        {
            // Usual safety caveats.  Query string must not exceed buffer sizes, 
            // must be a reasonably intelligent syntax, escaping terminals, avoiding ^^^, etc.
            try
            {
                var divBySearcher = new ManagementObjectSearcher(query);
                var querySearchResultCollection = divBySearcher.Get();
                divBySearcher.Dispose();

                foreach (ManagementObject divByResult in querySearchResultCollection)
                {
                    action(divByResult);
                    divByResult.Dispose();
                }
                querySearchResultCollection.Dispose();
            }
            catch (Exception mde)
            {
                System.Diagnostics.Trace.WriteLine(string.Format("DriveInfoPlus::ForEachQueryResult caught {0}: {1}", mde.GetType().Name, mde.Message));
                // fail silently
            }
        }

        /// <summary>
        /// Returns drive letter mapped to its details. The actions share the captured variables
        /// below. forEachDrive sets interfaceType, model and usbVendorID, and the nested queries
        /// read them before the next drive replaces them, so the nesting order matters.
        /// </summary>
        private static Dictionary<string, SupplementalDriveInfo> GetSupplementalDriveInfo()
        {
            var values = new Dictionary<string, SupplementalDriveInfo>();

            // Captured variables.
            string interfaceType = string.Empty;
            string model = string.Empty;
            string pnpSerialNumber = string.Empty;
            uint usbVendorID = 0;

            // Nested functions.

            // For each logicalDrive object in a group of partition to logical drive associators
            // Save the ID and interface information into a dictionary we'll 
            // send back to the client as GetSupplementalDriveInfo()
            Action<ManagementObject> saveLogicalDriveInfo = logicalDrive =>
            {
                var deviceID = logicalDrive.GetPropertyValue("DeviceID") as string;
                if (!string.IsNullOrEmpty(deviceID))
                {
                    // Obtain the first letter of the Logical Drive
                    string driveName = deviceID.Substring(0, 1).ToUpperInvariant();

                    // We'll save interfaceType off and convert it to a driveinfo + physical device 
                    // info in GetDrives();

                    var sdi = new SupplementalDriveInfo(interfaceType, model, usbVendorID);
                    // Indexed by letter, so if several partitions map to the same letter, the last
                    // one written wins.
                    values[driveName] = sdi;
                }
            };

            // For each partition in all the partition to (physical) drive associators that we 
            // couldn't search for directly from Win32_DiskDrive
            Action<ManagementObject> forEachPartition = partition =>
            {
                // Get the disk drives caused by this partition via looking at the associators
                // of this partition on the system.
                var partitionDeviceID = partition.GetPropertyValue("DeviceID") as string;
                if (!string.IsNullOrEmpty(partitionDeviceID))
                {
                    string queryFormat = "ASSOCIATORS OF {{Win32_DiskPartition.DeviceID=\"{0}\"}} " +
                                                    "WHERE AssocClass=Win32_LogicalDiskToPartition";
                    string query = string.Format(queryFormat, partitionDeviceID);
                    ForEachQueryResult(query, saveLogicalDriveInfo);
                }
            };

            // For each PnP device
            Action<ManagementObject> forEachPnpDevice = pnpObject =>
            {
                string deviceID = GetPropertyString(pnpObject, "DeviceID");

                // This only works on USB (or perhaps interface types that set each drive PnPDeviceID in unison.
                // USB or other interface types with their own virtual device context will fail here.
                if (!string.IsNullOrEmpty(deviceID))
                {
                    // Just pull out the last two tidbits, rather than the cruft
                    // and recombine them after string replacement of some decimal
                    // digits..
                    // USB DeviceID has this format: \\?\USB#Vid_0529&Pid_0520#2028592E0A13&0#

                    var tidbitArray = deviceID.Split('\\');
                    if (2 <= tidbitArray.Length)
                    {
                        // Check for a match.
                        if (pnpSerialNumber == tidbitArray[tidbitArray.Length - 1])
                        {
                            int vidIndex = deviceID.IndexOf("VID_");
                            // Hex value 0x529 = Decimal value 1321
                            UInt32.TryParse(deviceID.Substring(vidIndex + "VID_".Length, 4), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture.NumberFormat, out usbVendorID);
                        }
                    }
                }
            };

            // For each disk that LogicalToPartition finds
            Action<ManagementObject> forEachDrive = driveObject =>
            {
                interfaceType = GetPropertyString(driveObject, "InterfaceType");

                model = GetPropertyString(driveObject, "Model");

                var deviceID = GetPropertyString(driveObject, "DeviceID");

                var pnpDeviceID = GetPropertyString(driveObject, "PNPDeviceID");
                usbVendorID = 0;
                if (!string.IsNullOrEmpty(pnpDeviceID) && pnpDeviceID.ToUpperInvariant().StartsWith("USBSTOR"))
                {
                    // A USBSTOR ID is split on '\' and '&'. The piece before the last one is taken
                    // as the device serial number that is matched against the hubs.
                    var tidbitArray = pnpDeviceID.Split('\\', '&');
                    if (2 <= tidbitArray.Length)
                    {
                        pnpSerialNumber = tidbitArray[tidbitArray.Length - 2];
                        // Queries all USB hubs once for each USB disk.
                        ForEachQueryResult("SELECT * from Win32_USBHub", forEachPnpDevice);
                    }
                }

                if (!string.IsNullOrEmpty(deviceID))
                {
                    // Backslashes have to be double escaped in a wql query string
                    var dblEscDeviceID = deviceID.Replace("\\", "\\\\");

                    // deviceID here is something like \\.\PHYSICALDRIVE3 in this method.
                    // So we can use it to get our logical partition mapping.
                    // Work our way to an actual disk drive letter if possible:
                    string partQuery = string.Format("ASSOCIATORS OF {{Win32_DiskDrive.DeviceID=\"{0}\"}} WHERE AssocClass=Win32_DiskDriveToDiskPartition", dblEscDeviceID);
                    ForEachQueryResult(partQuery, forEachPartition);
                }
            };

            // Synchronous Function Body.  Information bound to partitions and physical drives
            // is ultimately going to get saved(set) in a logical drive-letter context, all other
            // useful information about a drive should be available at the partition and/or 
            // physical drive context only, which as it happens
            // are the two query types we need to iterate in under GetSupplementalDriveInfo().
            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
            {
                // We need to MTA this STA-created thread and then join while it is still executing
                // ... because ManagementObjectSearcher is unsafe to call from an STA thread.
                var forAsyncAction = new Action<string, Action<ManagementObject>>(ForEachQueryResult);
                IAsyncResult asyncResult = forAsyncAction.BeginInvoke("SELECT * FROM Win32_DiskDrive", forEachDrive, null, null);
                forAsyncAction.EndInvoke(asyncResult);
            }
            else
            {
                ForEachQueryResult("SELECT * FROM Win32_DiskDrive", forEachDrive);
            }

            return values;
        }

        private static bool IsPossiblyRemovableDrive(string driveName)
        {
            // Never include C, allow everything from D: onward.
            return driveName.ToUpperInvariant()[0] > 'C';
        }

        public static List<DriveInfoPlus> GetDrives()
        {
            var supplementalDriveInfoDictionary = GetSupplementalDriveInfo();

            // GetSupplementalDriveInfo() is high latency, so grab all the drives first
            var driveInfoPlusList = new List<DriveInfoPlus>();
            // Drives with no WMI match keep an empty model and interface type and a vendor ID of
            // 0, so the dongle checks are false for them.
            foreach (var driveInfo in DriveInfo.GetDrives())
            {
                var interfaceType = string.Empty;
                var model = string.Empty;
                uint usbVendorId = 0;

                var driveNameIndex = driveInfo.Name.Substring(0, 1).ToUpperInvariant();
                if (supplementalDriveInfoDictionary.ContainsKey(driveNameIndex))
                {
                    var supplementalDriveInfo = supplementalDriveInfoDictionary[driveNameIndex];
                    interfaceType = supplementalDriveInfo.InterfaceType;
                    model = supplementalDriveInfo.Model;
                    usbVendorId = supplementalDriveInfo.UsbVendorID;
                }

                var driveInfoPlus = new DriveInfoPlus(driveInfo, interfaceType, model, usbVendorId);
                driveInfoPlusList.Add(driveInfoPlus);
            }

            return driveInfoPlusList;
        }

        public static List<DriveInfoPlus> GetRemovableDrives()
        {
            // The result is thrown away. GetDrives below runs the same WMI queries again.
            GetSupplementalDriveInfo(); // take the hit here in prepopulating with the drives

            var removableDrives = new List<DriveInfoPlus>();
            foreach (var drive in GetDrives()) // gets drive letters and their corresponding info
            {
                if (IsPossiblyRemovableDrive(drive.Name))
                {
                    if (DriveType.Removable == drive.DriveType
                        || (DriveType.Fixed == drive.DriveType && "USB" == drive.InterfaceType.ToUpperInvariant()))
                    {
                        // Make sure drive is accessible and not "substituted" or something.
                        if (drive.IsReady)
                        {
                            removableDrives.Add(drive);
                        }
                    }
                }
            }

            return removableDrives;
        }

        public static List<DriveInfoPlus> GetFlexNetDongleDrives()
        {
            var removableDrives = GetRemovableDrives(); // takes a hit (and expense) to get the drives
            var matchingDrives = new List<DriveInfoPlus>();
            foreach (var drive in removableDrives)
                if (drive.IsFlexNetDongle)
                    matchingDrives.Add(drive);
            return matchingDrives;
        }
    }
}
