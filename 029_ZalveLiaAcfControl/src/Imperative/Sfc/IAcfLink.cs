using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control.Imperative.Sfc
{
    /// <summary>
    /// This interface represents a sfc link.
    /// </summary>
    public interface IAcfLink : IAcfSfcElement
    {
        #region properties

        /// <summary>
        /// Gets or sets the SFC element at the start the link.
        /// </summary>
        IAcfSfcElement From
        {
            // The link is directed: From is where flow leaves and To is where it arrives, so
            // swapping the two reverses the chart's flow.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the SFC element at the end the link.
        /// </summary>
        IAcfSfcElement To
        {
            // Both ends are typed as IAcfSfcElement, so the interface itself does not restrict
            // which kinds of element a link may join.
            get;
            set;
        }
        #endregion
    }
}
