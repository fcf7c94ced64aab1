using ZalveLia.ObviFen.Control;

namespace ZalveLia.ObviFen.Workbench.LCDDisplay.Aam
{
    /// <summary>
    /// Exposes services provided by ZalveLia Workbench for managing LCD Display on a Variable object.
    /// </summary>
    public interface IWbLCDDisplayService
    {
        /// <summary>
        /// Define the LCD Display value of a variable.
        /// </summary>
        /// <param name="variable">the variable</param>
        /// <param name="value">the new value</param>
        void SetLCDDisplay(IIsa5Variable variable, bool value);
    }
}
