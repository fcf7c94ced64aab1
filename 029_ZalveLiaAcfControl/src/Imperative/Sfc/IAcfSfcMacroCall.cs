using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control.Imperative.Sfc
{
    /// <summary>
    /// This interface represents a macro call action.
    /// </summary>
    public interface IAcfSfcMacroCall : IAcfSfcElement2
    {
        #region properties

        /// <summary>
        /// Gets or sets the name of the called SFC macro.
        /// </summary>
        string CalledSfcMacroName
        {
            // The macro is chosen by name, which lets the call be stored before the macro it names
            // is resolved.
            get;
            set;
        }

        /// <summary>
        /// Gets the called SFC macro.
        /// </summary>
        IAcfSfcMacro CalledSfcMacro
        {
            // Read-only: it is obtained from CalledSfcMacroName, so set the name to change which
            // macro is called.
            get;
        }
        #endregion
    }
}
