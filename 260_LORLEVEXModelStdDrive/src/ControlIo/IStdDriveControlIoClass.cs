namespace LORLEVEX.Model.StdDrive.ControlIo
{
    using System.Runtime.InteropServices;
    using Core;

    /// <summary>
    /// The manager for all of the control indicator (status) and control command
    /// (reference) elements.
    /// </summary>
    [Guid("C383C13D-FEA1-4E10-AF08-E4A6EA47150E")]
    public interface IStdDriveControlIoClass : IStdDriveModuleData
    {
        /// <summary>
        /// The control item.  The command presented here is an import for dealing
        /// with other IO types, such as EtherNet IP.
        /// </summary>
        IStdDriveCommandValue Command { get; }

        /// <summary>
        /// Access to the reference (outputs from controller) information.
        /// </summary>
        IStdDriveReferenceItem Reference { get; }

        /// <summary>
        /// The status value.  Similar to the control item, there is an import
        /// for grabbing input data.
        /// </summary>
        IStdDriveStatusValue Status { get; }

        /// <summary>
        /// The status bar value.
        /// </summary>
        IStdDriveCommonStatusValue CommonStatus { get; }

        /// <summary>
        /// Access to the feedback (inputs) information.
        /// </summary>
        IStdDriveRefFdbkItem Feedback { get; }

        /// <summary>
        /// Detailed access to the control bar information
        /// </summary>
        IStdDriveControlBarValue ControlBar { get; }

        /// <summary>
        /// Access to the definition data version number that is read it from RawData.
        /// </summary>
        IChangingData<int> DefinitionDataUpdate { get; }
    }
}
