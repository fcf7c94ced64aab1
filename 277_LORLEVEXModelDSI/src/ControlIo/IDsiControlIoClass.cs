namespace LORLEVEX.Model.DSI.ControlIo
{
    using System;
    using System.Runtime.InteropServices;

    using StdDrive.ControlIo;
    using Utilities;

    /// <summary>
    /// Defines properties and methods specific to the
    /// <see cref="IDsiControlIoClass"/>.
    /// </summary>
    [Guid("55F4EA9A-3679-4E79-972E-E193D5C0DC0D")]
    public interface IDsiControlIoClass : IStdDriveControlIoClass, IDsiModuleData
    {
        /// <summary>
        /// Holds the current value object referencing
        /// <see cref="ControlIoDefinitionData.ReferenceFeedback"/>.
        /// </summary>
        IDsiRefFdbkDefinitionValue ReferenceFeedback { get; }

        /// <summary>
        /// Holds the current value object corresponding to
        /// <see cref="ControlIoLiveData.CommonStatus"/>.
        /// </summary>
        IDsiCommonStatusValue DsiCommonStatus { get; }

        /// <summary>
        /// Holds the current value object corresponding to
        /// <see cref="ControlIoLiveData.CommonCommands"/>.
        /// </summary>
        IDsiCommonCommandsValue DsiCommonCommands { get; }
    }
}
