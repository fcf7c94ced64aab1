namespace LORLEVEX.Model.StdDrive.Parameters
{
    using Utilities;

    /// <summary>
    /// A DPI parameter.  This is specific to information I/O 
    /// from a product.
    /// </summary>
    public interface IStdDriveParameterItem
    {
        /// <summary>
        /// Accessor for the parameter manager.
        /// </summary>
        IStdDriveParameterClass Manager { get; }

        /// <summary>
        /// The instance of the parameter (instances exist for arrays, such as 
        /// frequency, which can be Output Frequency, Commanded Frequency, etc.)
        /// Use one-based values when accessing this.  DPI is mostly zero based, 
        /// but parameters were created starting at 1, so this will be the 
        /// actual parameter number and do not need to be adjusted.  
        /// </summary>
        ushort Instance { get; }

        /// <summary>
        /// The parameter number (for instance, the number 19 for this drive).  This
        /// is a one-based number, unlike DPI.
        /// </summary>
        ushort Number { get; }

        /// <summary>
        /// Access to the object for synchronization purposes.
        /// </summary>
        object ItemSyncRoot { get; }

        /// <summary>
        /// Indicates whether the parameter is a configuration parameter.
        /// </summary>
        bool IsConfigParameter { get; }

        /// <summary>
        /// Indicates whether the parameter instance can be written for this 
        /// parameter by a DPI client.
        /// </summary>
        Result InstanceCanWrite { get; }

        /// <summary>
        /// The name of the parameter.
        /// </summary>
        IStdDriveParameterTextValue Name { get; }

        /// <summary>
        /// The units for the parameter, once the instance has been specified.
        /// </summary>
        IStdDriveParameterTextValue Units { get; }
    }
}
