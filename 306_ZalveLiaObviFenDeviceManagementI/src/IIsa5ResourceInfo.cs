using System;

namespace ZalveLia.ObviFen.DeviceManagement.Internal
{
    /// <summary>
    /// The Management entity ResourceInformation interface
    /// <para>Stands for : Gets resource information</para>
    /// </summary>
    [CLSCompliant(false)]
    public interface IIsa5ResourceInfo
    {
        /// <summary>
        /// Field for unique number
        /// </summary>
        uint Number { get; }

        /// <summary>
        /// Field for Rdcc value
        /// </summary>
        uint Rdcc { get; }

        /// <summary>
        /// Field for RunningCrc value
        /// </summary>
        uint RunningCrc { get; }

        /// <summary>
        /// Field for ModuleCrc value
        /// </summary>
        uint ModuleCrc { get; }

        /// <summary>
        /// Field for ModuleSize expressed in bytes
        /// </summary>
        uint ModuleSize { get; }
  
        /// <summary>
        /// Field for RunningCompileDate value
        /// </summary>
        DateTime RunningCompileDate { get; }

        /// <summary>
        /// Field for RunningCompileVersion value
        /// </summary>
        uint RunningCompileVersion { get; }

        /// <summary>
        /// Field for UserVersion value
        /// </summary>
        uint UserVersion { get; }

        /// <summary>
        /// Field for CodeType
        /// </summary>
        Isa5ResourceCodeType CodeType { get; }

        /// <summary>
        /// Field for Mode
        /// </summary>
        Isa5ResourceMode Mode { get; }

        /// <summary>
        /// Field for Name of the resource instance
        /// </summary>
        string Name { get; }
    }
}
