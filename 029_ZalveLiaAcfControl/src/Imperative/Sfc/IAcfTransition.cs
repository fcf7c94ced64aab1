using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control.Imperative.Sfc
{
    /// <summary>
    /// This interface is used to represent a transition. Clients should try to use <see cref="IAcfTransition2"/>
    /// since this later has long been released.
    /// </summary>
    public interface IAcfTransition : IAcfSfcElement, IAcfLanguageContainerCollectionProvider
    {
        #region properties
        /// <summary>
        /// Gets or sets the priority.
        /// </summary>
        int Priority
        {
            // Priority decides which transition is taken when several could fire from the same
            // point.
            get;
            // IAcfTransition2 does not derive from this interface, so code written against one
            // type does not accept the other.
            set;
        }
        #endregion

        #region methods
        /// <summary>
        /// Clears all the language containers (that means, update the expression with an empty
        /// string to take into account all references). This method must be called when a symbol change must be taken into account
        /// in order to accurately handle references.
        /// </summary>
        void Clear();
        #endregion
    }

    /// <summary>
    /// This interface is used to represent a transition in SFC by default it has no associated event.
    /// </summary>
    public interface IAcfTransition2 : IAcfSfcElement, IAcfLanguageContainerCollectionProvider
    {
        #region properties
        /// <summary>
        /// Gets or sets the priority.
        /// </summary>
        int Priority
        {
            // Same meaning as IAcfTransition.Priority, declared again because the two interfaces
            // are unrelated.
            get;
            set;
        }
        #endregion

        #region methods

        /// <summary>
        /// Clears the language containers (that means, update the expressions with an empty
        /// string to take into account all references) for all the language containers contained by
        /// this instance.
        /// This method must be called when symbol changes must be taken into account in order to accurately handle references.
        /// </summary>
        ///  <param name="context">The context element (can be <c>null</c>).</param>
        void Clear(IAcfServiceProviderElement context);
        #endregion
    }
}
