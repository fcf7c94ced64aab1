using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control.Imperative.Sfc
{
    /// <summary>
    /// This interface represents a sfc jump action.
    /// </summary>
    public interface IAcfSfcJump : IAcfSfcElement
    {
        #region properties

        /// <summary>
        /// Gets or sets the step called.
        /// </summary>
        IAcfStep Step
        {
            // The target is an IAcfStep reference rather than a name, so the jump follows the step
            // object itself.
            get;
            set;
        }
        #endregion
    }
}
