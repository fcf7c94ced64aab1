namespace LORLEVEX.Utilities.WPF
{
    using System.Collections.Generic;    

    /// <summary>
    /// To be referred to as the 'IMultiTool' interface.
    /// Interface defines the methods and or properties that the implementing classes must provide in order to fullfill
    /// its role as a interface of type 'IMultiTool'.
    /// </summary>
    public interface IMultiTool : ITool
    {
        /// <summary>
        /// Groups several tools under one tool.
        /// </summary>
        ICollection<ITool> CollectionOfTools { get; set; }
    }
}
