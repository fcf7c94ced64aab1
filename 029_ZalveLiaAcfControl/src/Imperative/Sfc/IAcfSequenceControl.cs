using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control.Imperative.Sfc
{
    /// <summary>
    /// This interface represents a sequence control action.
    /// </summary>
    public interface IAcfSequenceControl : IAcfSfcElement
    {
        #region properties

        /// <summary>
        /// Gets or sets the qualifier of the action control.
        /// </summary>
        AcfSequenceQualifier Qualifier
        {
            // The qualifier decides how this sequence control acts on the chart; it is the only
            // property this interface adds.
            get;
            set;
        }
        #endregion
    }
}
