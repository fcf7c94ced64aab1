using System;

namespace ZalveLia.Acf.Core.Rights
{
    internal sealed partial class AcfFeatureMatrixImplementation
    {
        /// <summary>
        /// Like the global and local matrices, this factory answers no part-creation queries.
        /// </summary>
        public bool IsAllowCreatePart(Type objectType)
        {
            if (objectType == null)
            {
                throw new ArgumentNullException("objectType");
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// Like the global matrix, the implementation offers no lock object of its own.
        /// </summary>
        public object SyncRoot
        {
            get { throw new NotImplementedException(); }
        }
    }
}
