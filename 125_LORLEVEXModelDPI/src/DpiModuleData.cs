/*
 * Data side of a DPI module. It reaches the module's device info, languages and parameters through
 * the owner cast to IDpiModule, and the port and real or virtual flags through the device info
 * viewed as IDpiModuleData. The IStdDriveModuleData members are implemented explicitly by
 * forwarding to these. Initialize checks the device info and device language initialisation
 * results against the token before reporting Version0. DdbLoadedData is a plain holder for support
 * bits and reload flags.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.DeviceLanguage;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.StdDrive.DisplayLanguage;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI
{
    public abstract class DpiModuleData : ModuleData, IDpiModuleData
    {
        public DpiModuleData(Guid dataGuid) : base(dataGuid)
        {
        }

        /// <summary>
        /// The DDB version constants run from 0.1 to 0.10; Version1 is what ObjectVersion reports.
        /// </summary>
        public static readonly Version VersionDdbV1 = new Version(0, 1);
        public static readonly Version VersionDdbV2 = new Version(0, 2);
        public static readonly Version VersionDdbV3 = new Version(0, 3);
        public static readonly Version VersionDdbV4 = new Version(0, 4);
        public static readonly Version VersionDdbV5 = new Version(0, 5);
        public static readonly Version VersionDdbV6 = new Version(0, 6);
        public static readonly Version VersionDdbV7 = new Version(0, 7);
        public static readonly Version VersionDdbV8 = new Version(0, 8);
        public static readonly Version VersionDdbV9 = new Version(0, 9);
        public static readonly Version VersionDdbV10 = new Version(0, 10);
        public static readonly Version Version1 = new Version(1, 0);
        public static readonly Version Version1_1 = new Version(1, 1);

        protected override Version ObjectVersion => Version1;

        protected override Version Initialize(TaskToken token)
        {
            // Device info is checked before device language; if either check throws, Version0 is
            // never returned.
            DeviceInfo.InitResult.Result.ThrowIfEnding(token);
            DeviceLanguage.InitResult.Result.ThrowIfEnding(token);

            return Math2.Version0;
        }

        /// <summary>
        /// This is a hard cast: an owner that is not an IDpiModule throws InvalidCastException on
        /// first use.
        /// </summary>
        public new IDpiModule Owner => (IDpiModule) base.Owner;
        IStdDriveModule IStdDriveModuleData.Owner => Owner;
        public IDpiDeviceInfoClass DeviceInfo => Owner.DeviceInfo;
        public IStdDriveDisplayLanguageClass DeviceDisplayLanguage => Owner.DisplayLanguage;
        public IDpiParametersClass Parameters => Owner.Parameters;
        public IDpiDeviceLanguageClass DeviceLanguage => Owner.DeviceLanguage;
        /// <summary>
        /// Port and both device flags require DeviceInfo to also implement IDpiModuleData, or the
        /// cast throws.
        /// </summary>
        public IDpiPort Port => ((IDpiModuleData) DeviceInfo).Port;
        /// <summary>
        /// Unlike Owner, this uses as, so a base node that is not an IDpiNode gives null.
        /// </summary>
        public new IDpiNode Node => base.Node as IDpiNode;

        public bool IsRealDevice => ((IDpiModuleData) DeviceInfo).IsRealDevice;
        public bool IsVirtualDevice => ((IDpiModuleData) DeviceInfo).IsVirtualDevice;

        #region IStdDriveModuleData Members

        IStdDriveDeviceInfoClass IStdDriveModuleData.DeviceInfo => DeviceInfo;
        byte IStdDriveModuleData.PortNumber => Port.Number;
        IStdDriveNode IStdDriveModuleData.Node => Node;

        #endregion

        /// <summary>
        /// The path comes from the port number and virtual flag, the same inputs the time adapters
        /// pass to this helper.
        /// </summary>
        public byte[] GetMessagePath() => DpiParsing.GetMessagePath(Port.Number, IsVirtualDevice);
    }

    class DdbLoadedData
    {
        public DpiProductSupportOptions SupportBits { get; set; }
        public DpiProductExtendedSupportOptions ExtendedSupportBits { get; set; }
        public bool DdbSupportBitsWereInvalid { get; set; }
        public bool ReloadNotTrustedDdbInfo { get; set; }
        public bool ReloadNotTrustedVirtualOnDualDdbInfo { get; set; }
    }
}
