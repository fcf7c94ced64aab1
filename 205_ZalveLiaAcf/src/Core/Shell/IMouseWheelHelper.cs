namespace ZalveLia.Acf.Core.Shell
{
    /// <summary>
    /// The IMouseWheelHelper interface defines membership 
    /// that support the MouselWheel handling 
    /// </summary>
    internal interface IMouseWheelHelper
    {
        /// <summary>
        /// The instance of a related WindowPaneHelper.
        /// </summary>
        WindowPaneHelper Helper { get; }
    }
}
