using System.Collections.Generic;
using System.Runtime.InteropServices;
using ZalveLia.Acf.Core;

namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// The GUID identifies this interface as a service and COM interface; keep it stable.
    /// </summary>
    [GuidAttribute("AD3797C6-0EC6-4c61-8874-F2FEEF3A1FC8")]
    [ComVisibleAttribute(true)]
    public interface IAcfFeatureMatrix : IAcfIdFactory, IAcfFactory, IAcfPart, INotifyFeaturePermissionAccessChanged
    {
        /// <summary>
        /// Get global feature matrix without context ids
        /// </summary>
        IAcfGlobalFeatureMatrix GetGlobalFeatureMatrix();
        /// <summary>
        /// Get global feature matrix with context ids
        /// </summary>
        IAcfGlobalFeatureMatrix GetGlobalFeatureMatrix(IAcfId contextId);
        /// <summary>
        /// Get global feature matrix with CAMContextId and DeviceContextId context ids
        /// </summary>
        IAcfGlobalFeatureMatrix GetGlobalFeatureMatrix(IAcfId CAMContextId, IAcfId DeviceContextId);
        /// <summary>
        /// All features
        /// </summary>
        IList<IAcfFeatureElement> Features { get; }
        /// <summary>
        /// All global feature matrices
        /// </summary>
        IList<IAcfGlobalFeatureMatrix> GlobalFeatureMatrices { get; }
    }
}
