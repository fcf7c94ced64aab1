#pragma warning disable 1591

namespace ZalveLia.ObviFen
{
    using ZalveLia.ObviFen.Control;
    using Acf;


    /// <summary>
    /// An ZalveLia 5 Aam element factory.
    /// </summary>
    public abstract class Isa5PartFactory : AcfTypeDictionaryPartFactory
    {
        /// <summary>
        /// The context
        /// </summary>
        protected IAcfElement Context;
        private ProjectStructure _projectStructure;

        /// <summary>
        ///   Releases the unmanaged resources used by the <see cref="BasicFactory" /> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing"> <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override
             void Dispose(bool disposing)
        {
            if (disposing)
            {
                // References are dropped only on explicit disposal; the finalizer path leaves them
                // to the base.
                Context = null;
                _projectStructure = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>Initializes a new instance of the <see cref="Isa5PartFactory"/> class.</summary>
        /// <param name="dataContext">The data context.</param>
        protected Isa5PartFactory(IAcfElement dataContext)
        {
            Context = dataContext;

            // Only a context that wraps a database supplies a project structure; otherwise
            // ProjectDataset stays null.
            var wrapper = dataContext as IIsa5DatabaseWrapper;

            if (wrapper != null)
            {
                _projectStructure = wrapper.GetDatabase();
            }
        }

        /// <summary>
        /// Gets the project dataset.
        /// </summary>
        /// <value>The project dataset.</value>
        internal ProjectStructure ProjectDataset
        {
            get
            {
                return _projectStructure;
            }
        }
    }
}
