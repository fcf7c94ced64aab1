using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control.Imperative.Sfc
{
    /// <summary>
    /// This interface is used to act as a collection of SFC macros.
    /// </summary>
    public interface IAcfSfcMacroCollectionProvider : IAcfCollectionProvider
    {
        #region properties

        /// <summary>
        /// Gets the collection of SFC macros.
        /// </summary>
        IAcfCollection<IAcfSfcMacro> SfcMacros
        {
            // Macros made by CreateSfcMacro do not appear here until they are added to this
            // collection.
            get;
        }
        #endregion

        #region methods

        /// <summary>
        /// Creates a new unattached SFC macro. Once it has been correctly initialized, you should
        /// attach it to the collection of SFC macros by using the Add method on the SfcMacros collection.
        /// </summary>
        /// <returns>The SFC macro</returns>
        IAcfSfcMacro CreateSfcMacro();
        #endregion
    }
}
