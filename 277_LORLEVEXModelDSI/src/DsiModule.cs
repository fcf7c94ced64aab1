/*
 * Presents a DSI module to the rest of the model. Each property read looks up one of the module's
 * data classes, such as parameters, faults or device info, in the module's Data container.
 * Explicit interface members return the same objects through the standard drive interfaces, so
 * callers holding IStdDriveModule reach DSI data without knowing its type. The port number is
 * resolved lazily from the node. That lazy lookup is rebuilt whenever the module moves in the node
 * tree.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.AddIns.NameDescription;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.DSI.Router;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.StdDrive.DisplayLanguage;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;
using ControlIo = LORLEVEX.Model.DSI.ControlIo;
using DeviceInfo = LORLEVEX.Model.DSI.DeviceInfo;
using DeviceLanguage = LORLEVEX.Model.DSI.DeviceLanguage;
using DiagnosticsDef = LORLEVEX.Model.DSI.Diagnostics;
using DisplayLanguage = LORLEVEX.Model.DSI.DisplayLanguage;
using DpiExtensions = LORLEVEX.Model.DSI.DpiExtensions;
using FaultsDef = LORLEVEX.Model.DSI.Faults;
using FileGroups = LORLEVEX.Model.DSI.FileGroups;
using Param = LORLEVEX.Model.DSI.Parameters;

using IStdDriveCommIo = LORLEVEX.Model.StdDrive.CommIo.IStdDriveCommIoClass;

namespace LORLEVEX.Model.DSI
{
    [System.Diagnostics.DebuggerStepThrough]
    public class DsiModule : Module, IDsiModule
    {
        public DsiModule( DsiId id )
            : base( id )
        {
            // Creates the lazy port lookup, so PortNumber can be read right after construction.
            MovedInNodeTree();
        }

        /// <summary>
        /// These getters hold no reference. Each read asks Data again for the class of the
        /// requested type.
        /// </summary>
        public ControlIo.IDsiControlIoClass ControlIo { get { return Data.GetValue<ControlIo.IDsiControlIoClass>( ); } }
        public DeviceInfo.IDsiDeviceInfoClass DeviceInfo { get { return Data.GetValue<DeviceInfo.IDsiDeviceInfoClass>( ); } }
        public DeviceLanguage.IDsiDeviceLanguageClass DeviceLanguage { get { return Data.GetValue<DeviceLanguage.IDsiDeviceLanguageClass>( ); } }
        public DiagnosticsDef.IDsiDiagnosticsClass Diagnostics { get { return Data.GetValue<DiagnosticsDef.IDsiDiagnosticsClass>(); } }
        public DisplayLanguage.IDsiDisplayLanguageClass DisplayLanguage { get { return Data.GetValue<DisplayLanguage.IDsiDisplayLanguageClass>(); } }
        public DpiExtensions.IDsiDpiExtensionsClass DpiExtensions { get { return Data.GetValue<DpiExtensions.IDsiDpiExtensionsClass>(); } }
        public FaultsDef.IDsiFaultsClass Faults { get { return Data.GetValue<FaultsDef.IDsiFaultsClass>(); } }
        public FileGroups.IDsiFileGroupsClass FileGroup { get { return Data.GetValue<FileGroups.IDsiFileGroupsClass>(); } }
        public Param.IDsiParametersClass Parameters { get { return Data.GetValue<Param.IDsiParametersClass>(); } }

        IStdDriveControlIoClass IStdDriveModule.ControlIo { get { return Data.GetValue<IStdDriveControlIoClass>(); } }
        IStdDriveDeviceInfoClass IStdDriveModule.DeviceInfo { get { return Data.GetValue<IStdDriveDeviceInfoClass>(); } }
        IStdDriveDisplayLanguageClass IStdDriveModule.DisplayLanguage { get { return Data.GetValue<IStdDriveDisplayLanguageClass>(); } }
        /// <summary>
        /// The stored module ID is cast to the type each interface expects. A hard cast throws
        /// InvalidCastException if the base ID is not of that type.
        /// </summary>
        DraroVioId IStdDriveModule.ModuleId { get { return (DraroVioId)base.ModuleId; } }
        DsiId IDsiModule.ModuleId { get { return (DsiId)base.ModuleId; } }
        /// <summary>
        /// Standard-drive callers get the DSI parameters class itself, seen through
        /// IStdDriveParameterClass.
        /// </summary>
        IStdDriveParameterClass IStdDriveModule.Parameters { get { return Data.GetValue< Param.IDsiParametersClass>(); } }

        /// <summary>
        /// Unlike the getters above, these use Data's Try lookup and return its success flag. They
        /// serve data classes that a module may not have.
        /// </summary>
        public bool TryGetCommIo( out IStdDriveCommIo commIo )
        {
            return Data.TryGetValue( out commIo );
        }
        public bool TryGetDeviceOtherInfo(out DeviceOtherInfo.IDsiDeviceOtherInfoClass otherInfo)
        {
            return Data.TryGetValue( out otherInfo );
        }

        public bool TryGetRouter( out IDsiRouterClass router )
        {
            return Data.TryGetValue( out router );
        }
        bool IStdDriveModule.TryGetRouter( out StdDrive.Router.IStdDriveRouterClass router )
        {
            return Data.TryGetValue( out router );
        }

        public INameDescriptionClass NameDescription { get { return Data.GetValue<INameDescriptionClass>(); } }
        IStdDriveNode IStdDriveModule.Node { get { return Node; } }
        /// <summary>
        /// Hides the base Node with the DSI node type. The cast throws if the base node is not an
        /// IDsiNode.
        /// </summary>
        new public IDsiNode Node { get { return (IDsiNode)base.Node; } }

        public byte PortNumber { get { return m_portInfo.Value; } }

        protected override void MovedInNodeTree()
        {
            base.MovedInNodeTree();

            // Replacing the Lazy drops any port read earlier, so the next PortNumber read after a
            // move asks the node again. Lazy runs the query at most once for each new Lazy.
            m_portInfo = new Lazy<byte>(() =>
            {
                return Node.GetPort( this ).Value;
            } );
        }

        Lazy<byte> m_portInfo;
    }
}
