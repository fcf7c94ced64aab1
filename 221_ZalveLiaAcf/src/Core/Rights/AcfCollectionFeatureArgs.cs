/*
 * Carries a collection together with an optional list of elements as feature arguments. Both
 * constructors reject a null collection with ArgumentNullException, and the base class receives
 * the element list.
 */
using ZalveLia.Acf;

namespace ZalveLia.Acf.Core.Rights
{
    public class AcfCollectionFeatureArgs : AcfElementListFeatureArg, IAcfCollectionFeatureArgs
    {
        #region Private Fields

        private readonly IAcfCollection _collection;

        #endregion

        #region Constructors

        public AcfCollectionFeatureArgs(IAcfCollection collection, params IAcfElement[] elements)
            : base(elements)
        {
            if (collection == null)
            {
                throw new System.ArgumentNullException("collection");
            }

            _collection = collection;
        }

        /// <summary>
        /// Passes an empty array, rather than null, to the base when only a collection is given. A
        /// call with just a collection binds here, not to the params overload.
        /// </summary>
        public AcfCollectionFeatureArgs(IAcfCollection collection)
            : base(new IAcfElement[0])
        {
            if (collection == null)
            {
                throw new System.ArgumentNullException("collection");
            }

            _collection = collection;
        }

        #endregion

        #region IAcfCollectionFeatureArgs Members

        public IAcfCollection Collection
        {
            get { return _collection; }
        }

        #endregion
    }
}
