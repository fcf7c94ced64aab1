using System;
using ZalveLia.ObviFen.Control;

namespace ZalveLia.ObviFen.DeviceManagement.Internal
{
    /// <summary>
    /// type of resource mode
    /// </summary>
    public enum Isa5ResourceMode
    {
        ///<summary>
        ///unknow mode
        ///</summary>
        UnKnown,
        ///<summary>
        ///no resource
        ///</summary>
        NoResource,
        ///<summary>
        ///stored mode
        ///</summary>
        Stored,
        ///<summary>
        ///ready mode
        ///</summary>
        Ready,
        ///<summary>
        ///real time mode
        ///</summary>
        RealTime,
        ///<summary>
        ///single cycle mode
        ///</summary>
        SingleCycle,
        ///<summary>
        ///breakpoint mode
        ///</summary>
        Break,
        ///<summary>
        ///single step mode
        ///</summary>
        SingleStep,
        ///<summary>
        ///fatal error mode
        ///</summary>
        FatalError,
        ///<summary>
        ///step error mode
        ///</summary>
        StepError,
        ///<summary>
        ///step divizer zero mode
        ///</summary>
        StepDivZero,
        ///<summary>
        ///step bound mode
        ///</summary>
        StepBound,
        ///<summary>
        ///step max error mode
        ///</summary>
        StepMaxError
    };

    /// <summary>
    /// type of application code
    /// </summary>
    public enum Isa5ResourceCodeType
    {
        ///<summary>
        ///Code modified
        ///</summary>
        CModified,
        ///<summary>
        ///Code unmodified
        ///</summary>
        CUnModified,
        ///<summary>
        ///TicCode modified
        ///</summary>
        TicModified,
        ///<summary>
        ///TicCode unmodified
        ///</summary>
        TicUnModified
    }	

    /// <summary>
    /// The Management entity PouInformation interface
    /// <para>Stands for : Information about a program</para>
    /// </summary>
    /// <remarks>
    /// This interface is not CLSCompliant due to methods taking uint arguments.
    /// </remarks>
    [CLSCompliant(false)]
    public interface IIsa5PouInfo
    {
        /// <summary>
        /// The crc encoded value of the resource file
        /// </summary>
        uint Crc { get; }
        /// <summary>
        /// The size of the unsolicited distribution
        /// </summary>
        uint Size { get; }
        /// <summary>
        /// The attribute to indicate if the IEC resource image is up to date during online modification
        /// </summary>
        bool IsModified { get; }
    }
}
