
using LORLEVEX.Comm;


using LORLEVEX.Utilities;
using System;
using System.ComponentModel;
using System.Resources;

namespace LORLEVEX.OperationComponents
{
    /// <summary>
    /// Attributes describing an operation. 
    /// </summary>
    /// <remarks>Operations must be unique to a UL. Each operation may be available to an ancestor, in which case
    /// it's availablility is projected on to all UL's below.
    /// </remarks>
    [Flags]
    public enum OperationAttributes : uint
    {
        /// <summary>
        /// Every member is a single bit so values can be combined; a new member needs the next
        /// unused power of two, which after 0x8000 is 0x10000, still within the uint range.
        /// </summary>
        [LocalizedDisplayName(typeof(Properties.Resources), "Connect_Title")]
        Connect = 0x0001,
        [LocalizedDisplayName(typeof(Properties.Resources), "Disconnect_Title")]
        Disconnect = 0x0002,
        [LocalizedDisplayName(typeof(Properties.Resources), "Synchronize_Title")]
        Synchronize = 0x0004,        
        [LocalizedDisplayName(typeof(Properties.Resources), "Download_Title")]
        Download = 0x0008,
        [LocalizedDisplayName(typeof(Properties.Resources), "Upload_Title")]
        Upload = 0x0010,        
        [LocalizedDisplayName(typeof(Properties.Resources), "Import_Title")]
        Import = 0x0020,
        /// <summary>
        /// DirectToDeviceOperation is a mask, not a bit of its own: 0x0010 | 0x0020 | 0x0800 =
        /// 0x0830. Test it with a bitwise AND. Adding or renumbering any of these three members
        /// changes this mask.
        /// </summary>
        DirectToDeviceOperation = OperationAttributes.Upload | OperationAttributes.Import | OperationAttributes.Export, 
        /// <summary>
        /// The display resource key differs from the member name here, so renaming the member does
        /// not change its shown title.
        /// </summary>
        [LocalizedDisplayName(typeof(Properties.Resources), "VerifyDatabase_Title")]
        CreateDatabases = 0x0040,
        [LocalizedDisplayName(typeof(Properties.Resources), "CompareToDefault_Title")]
        CompareToDefault = 0x0080,
        [LocalizedDisplayName(typeof(Properties.Resources), "CompareToDevice_Title")]
        CompareToDevice = 0x0100,
        [LocalizedDisplayName(typeof(Properties.Resources), "CompareToFile_Title")]
        CompareToFile = 0x0200,
        [LocalizedDisplayName(typeof(Properties.Resources), "CommitProjectChanges_Title")]
        CommitProjectChanges = 0x0400,
        [LocalizedDisplayName(typeof(Properties.Resources), "Export_Title")]
        Export = 0x0800,
        [LocalizedDisplayName(typeof(Properties.Resources), "DeviceLogixLaunch_Title")]
        DeviceLogixLaunch = 0x1000,
        /// <summary>
        /// This member and DeviceLogixDownload share the "DeviceLogix" resource key, so they show
        /// the same title.
        /// </summary>
        [LocalizedDisplayName(typeof(Properties.Resources), "DeviceLogix")]
        DeviceLogixEditorOperation = 0x2000,
        [LocalizedDisplayName(typeof(Properties.Resources), "DeviceLogix")]
        DeviceLogixDownload = 0x4000,
        [LocalizedDisplayName(typeof(Properties.Resources), "SetupProjectChanges_Title")]
        SetupProjectChanges = 0x8000,
    }

    /// <summary>
    /// Well known Operation ID definitions.
    /// These are kept here as an attempt to keep the source definition identical to the Component definition
    /// which can sometimes be a challenge when the Operations are declared in the model exchange .xml.
    /// </summary>
    public static class OperationIds
    {
        /// <summary>
        /// These strings must match the operation identifiers declared in the model exchange XML
        /// exactly, so a change here must be made there too.
        /// </summary>
        public const string Connect = "Connect";
        public const string Disconnect = "Disconnect";
        public const string CreateDatabases = "CreateDatabases";
        public const string Download = "Download";
        /// <summary>
        /// Upload has one attribute bit but three identifiers (online, offline, device definition),
        /// so identifiers and attribute bits do not map one to one.
        /// </summary>
        public const string UploadOnline = "UploadOnline";
        public const string UploadOffline = "UploadOffline";
        public const string UploadDeviceDefinition = "UploadDeviceDefinition";
        public const string Synchronize = "Synchronize";
        public const string Import = "Import";
        public const string Export = "Export";
        public const string CompareToDefault = "CompareToDefault";
        public const string CompareToDevice = "CompareToDevice";
        public const string CompareToFile = "CompareToFile";
        public const string CommitProjectChanges = "CommitProjectChanges";
        public const string SetupProjectChanges = "SetupProjectChanges";
        public const string DeviceLogixLaunch = "DeviceLogixLaunch";
        public const string DeviceLogixEditorOperation = "DeviceLogixEditorOperation";
        public const string DeviceLogixDownload = "DeviceLogixDownload";
        public const string MergeData = "MergeData";
        public const string MoveDataToProject= "MoveDataToProject";
        public const string ConnectDevice = "ConnectDevice";
        /// <summary>
        /// These three check identifiers have no matching OperationAttributes member.
        /// </summary>
        public const string Download_CheckConfiguredDevice = "Download_CheckConfiguredDevice";
        public const string Online_CheckConfiguredDevice = "Online_CheckConfiguredDevice";
        public const string Offline_CheckConfiguredDevice = "Offline_CheckConfiguredDevice";
    }    

    /// <summary>
    /// Userinput options used in operation UI.
    /// </summary>
    public enum UserInput
    {
        /// <summary>
        /// Finish the Connect operation.
        /// </summary>
        Finish,
        /// <summary>
        /// Cancel the connect operation.
        /// </summary>
        Cancel,
        /// <summary>
        /// Try a new connect operation.
        /// </summary>
        Restart
    };
}
