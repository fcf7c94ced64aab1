namespace LORLEVEX.Model.StdDrive.ControlIo
{
    using System;
    
    /// <summary>
    /// Bit values that are interpretted out of the Control Io from the upload/download
    /// UDC file.
    /// </summary>
    [Flags]
    public enum StdDriveCommonStatuses : UInt16
    {
        /// <summary>
        /// No active status information on the drive.
        /// </summary>
        None = 0,
        
        /// <summary>
        /// The bit reports that the drive is faulted (tripped and waiting for a 
        /// fault action to perform).
        /// </summary>
        Fault = 1 << 0,
        
        /// <summary>
        /// The bit reports that the drive is ready for operation.
        /// </summary>
        Ready = 1 << 2,
        
        /// <summary>
        /// The bit reports that the drive is currently running.
        /// </summary>
        Active = 1 << 3,
        
        /// <summary>
        /// The bit reports that the direction is satisfying a forward direction
        /// (but rotation may be delayed due to an acceleration time or a 
        /// command bandwidth).
        /// </summary>
        CommandForward = 1 << 4,

        /// <summary>
        /// The bit reports that the drive is rotating in the forward direction.
        /// </summary>
        RotatingForward = 1 << 5,
    }
}
