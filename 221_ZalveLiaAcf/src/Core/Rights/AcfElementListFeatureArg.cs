using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// Feature arguments naming the elements that the checked feature acts on.
    /// </summary>
    [Serializable]
    public class AcfElementListFeatureArg : AcfFeatureArgs, IAcfElementListFeatureArg
    {
        private readonly IList<IAcfElement> _elements;

        public AcfElementListFeatureArg(params IAcfElement[] elements)
        {
            if (elements == null)
            {
                throw new ArgumentNullException("elements");
            }
            _elements = new ReadOnlyCollection<IAcfElement>(elements);
        }

        public IList<IAcfElement> Elements
        {
            get { return _elements; }
        }
    }
}
