using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.StdDrive.CommIo;

namespace LORLEVEX.Model.DPI.CommIo
{
    /// <summary>
    /// This class is managed by parameters of type IoParameterSetType.
    /// </summary>
    [Guid("857FC86F-D81E-4BDE-B47E-1B4CFC03CA7F")]    
    public interface IDpiHostIoClass
        : IDpiModuleData, IDpiCommunicationClass
    {
        /// <summary>
        /// To Device Datalinks
        /// </summary>
        IReadOnlyList<IDpiEnableDatalinkValue> ToDeviceDatalinks { get; }
        /// <summary>
        /// To Netowrk Datalinks
        /// </summary>
        IReadOnlyList<IDpiEnableDatalinkValue> ToNetworkDatalinks { get; }
		/// <summary>
		/// the size of the packed datalinks in bytes
		/// </summary>
		[CLSCompliant(false)]
		UInt32 ByteSizeofDatalinks { get; }
		/// <summary>
		/// Checks to ensure no datalink paramters are Scale Gaps
		/// </summary>
		[CLSCompliant(false)]
        Boolean IsValidDatalinks { get; }
        /// <summary>
        /// The datalink parameters managed to create this class
        /// </summary>
        IReadOnlyCollection<IDpiBasicParameterItem> DatalinkParameters { get; }
        /// <summary>
        /// blocks / unblocks this class from being evaluated
        /// </summary>
		/// <param name="blockType">the type of parameters that are blocking this class from being evaluated</param>
        /// <param name="blockResult">the block result and reason to return</param>
        void BlockParameters(IoParameterSetType blockType, Utilities.Result blockResult);
        /// <summary>
        /// Sets/Restricts the criteria allowed to protect data link slots from becoming something else.
        /// </summary>
		[CLSCompliant(false)]
		IoParameterSetType CompareClassNotParameters { get; set; }
    }
}
