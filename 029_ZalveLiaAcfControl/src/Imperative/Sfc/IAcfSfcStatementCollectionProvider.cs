using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control.Imperative.Sfc
{
    /// <summary>
    /// This interface is used to act as a collection of SFC statements (i.e. steps and transitions).
    /// </summary>
    public interface IAcfSfcStatementCollectionProvider : IAcfCollectionProvider
    {
        #region properties
        /// <summary>
        /// Gets the collection of SFC statements, each being a step or a transition.
        /// </summary>
        IAcfCollection<IAcfSfcElement> SfcStatements
        {
            // Both steps and transitions are kept here as IAcfSfcElement, so callers must check
            // each item's type to tell them apart.
            get;
        }
        #endregion
    }
}
