/*
 * Base class for data items that belong to a DSI module. It gives them typed access to the owning
 * module's device info, device language and parameters classes, and to the port. Initialization
 * checks the device-info and then the device-language initialization results against the task
 * token before it returns version zero.
 */
using System;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.Core.AddIns.NameDescription;
using LORLEVEX.Model.DSI.DeviceLanguage;
using LORLEVEX.Model.DSI.DisplayLanguage;
using LORLEVEX.Model.DSI.Node;

using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.StdDrive.DisplayLanguage;
using LORLEVEX.Model.StdDrive.Node;

using ParametersDef = LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DSI
{
    public abstract class DsiModuleData : ModuleData, IDsiModuleData
    {
        public DsiModuleData( Guid dataGuid )
            : base( dataGuid )
        {
        }

        public static readonly Version Version1 = new Version( 1, 0 );
        public static readonly Version Version2_PF520 = new Version( 2, 0 );
        protected override Version ObjectVersion { get { return Version1; } }

        protected override Version Initialize( TaskToken token )
        {
            DeviceInfo.InitResult.Result.ThrowIfEnding( token );
            DeviceLanguage.InitResult.Result.ThrowIfEnding( token );

            return Math2.Version0;
        }

        /// <summary>
        /// This is a hard cast, so it throws if the owner is not an IDsiModule. Node below uses as
        /// instead and yields null.
        /// </summary>
        new public IDsiModule Owner { get { return (IDsiModule)base.Owner; } }
        IStdDriveModule IStdDriveModuleData.Owner { get { return Owner; } }
        public IDsiDeviceInfoClass DeviceInfo { [System.Diagnostics.DebuggerStepThrough]get { return Owner.DeviceInfo; } }
        public IDsiDeviceLanguageClass DeviceLanguage { [System.Diagnostics.DebuggerStepThrough]get { return Owner.DeviceLanguage; } }
        public IStdDriveDisplayLanguageClass DeviceDisplayLanguage { get { return Owner.DisplayLanguage; } }
        /// <summary>
        /// The port is read from the device info class, not from the owning module's PortNumber.
        /// </summary>
        public byte Port { [System.Diagnostics.DebuggerStepThrough]get { return DeviceInfo.PortNumber; } }
        new public IDsiNode Node { [System.Diagnostics.DebuggerStepThrough]get { return base.Node as IDsiNode; } }
        public IDsiParametersClass Parameters { [System.Diagnostics.DebuggerStepThrough]get { return Owner.Parameters; } }


        IStdDriveDeviceInfoClass IStdDriveModuleData.DeviceInfo { [System.Diagnostics.DebuggerStepThrough]get { return DeviceInfo; } }
        byte IStdDriveModuleData.PortNumber { [System.Diagnostics.DebuggerStepThrough]get { return Port; } }
        IStdDriveNode IStdDriveModuleData.Node { [System.Diagnostics.DebuggerStepThrough]get { return Node; } }
        /// <summary>
        /// The path is built from Port, so it depends on the owner's device info class.
        /// </summary>
        public byte[] GetMessagePath( )
        {
            return DpiParsing.GetMessagePath( Port );
        }
    }
}
