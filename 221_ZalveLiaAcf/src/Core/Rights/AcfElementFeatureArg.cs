/*
 * Wraps a single element as a serializable feature argument. The constructor rejects null, so
 * Element is non-null on any instance built through it, and the readonly field is set once.
 */
using System;
using ZalveLia.Acf;

namespace ZalveLia.Acf.Core.Rights
{
    [Serializable]
    public class AcfElementFeatureArg : AcfFeatureArgs, IAcfElementFeatureArg
    {
        #region Private Fields

        private readonly IAcfElement _element;

        #endregion

        #region Constructors

        public AcfElementFeatureArg(IAcfElement element)
        {
            if (element == null)
            {
                throw new System.ArgumentNullException("element");
            }

            _element = element;
        }

        #endregion

        #region IAcfElementFeatureArg Members

        public IAcfElement Element
        {
            get { return _element; }
        }

        #endregion
    }
}
