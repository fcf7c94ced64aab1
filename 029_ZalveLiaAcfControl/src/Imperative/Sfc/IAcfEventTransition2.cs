using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control.Imperative.Sfc
{
    /// <summary>
    /// This interface is used to represent a transition with an associated event in SFC.
    /// </summary>
    public interface IAcfEventTransition2 : IAcfTransition2
    {
        #region properties

        /// <summary>
        /// Gets or sets the event of the transition.
        /// </summary>
        IAcfVariableAccess Event
        {
            // Same shape as the Event of IAcfEventTransition, but this one extends
            // IAcfTransition2, so the context-taking Clear applies here.
            get;
            set;
        }
        #endregion
    }
}
