using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control.Imperative.Sfc
{
    /// <summary>
    /// This interface is extension proposed in V5.2 of the interface IAcfSfcElement.
    /// See the interface IAcfSfcElement for long comments.
    /// </summary>
    public interface IAcfSfcElement2 : IAcfSfcElement
    {
        #region methods

        /// <summary>
        /// Updates symbol references within this SFC element.
        /// </summary>
        /// <param name="symbolsTable">The symbols table.</param>
        void UpdateReferences(IAcfSymbolicElementTable symbolsTable);
        #endregion
    }
}
