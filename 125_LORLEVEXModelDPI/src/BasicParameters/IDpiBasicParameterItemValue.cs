using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.BasicParameters
{
    /// <summary>
    /// this is the base value interface for Live Data of DPI Parameters, i.e. Internal, Scaled, Any Instance etc...
    /// </summary>
    public interface IDpiBasicParameterItemValue : IChangingData
    {
        /// <summary>
        /// provides the parameter data for this interface
        /// </summary>
        IDpiBasicParameterItem ParameterItem { get; }
        /// <summary>
        /// Provides the module data this parameter belongs to.
        /// </summary>
        IDpiBasicParametersClass Manager { get; }
    }
}
