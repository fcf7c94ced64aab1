using ZalveLia.Acf;

namespace ZalveLia.Acf.Control.Imperative.Sfc
{
    /// <summary>
    /// This interface is used to represent a transition at step level when its associated with an event.
    /// </summary>
    public interface IAcfEventTransition : IAcfTransition
    {
        #region properties

        /// <summary>
        /// Gets or sets the event of the transition.
        /// </summary>
        IAcfVariableAccess Event
        {
            // The event is a variable access rather than a plain value, so the transition refers
            // to a declared variable and follows its symbol.
            get;
            set;
        }
        #endregion
    }
}
