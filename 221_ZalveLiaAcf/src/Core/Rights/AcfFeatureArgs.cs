using System;

namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// Feature arguments that name nothing; derived classes add the element, elements, file or
    /// property that the checked feature acts on.
    /// </summary>
    [Serializable]
    public class AcfFeatureArgs : IAcfFeatureArgs
    {
        /// <summary>The arguments of a check that needs none.</summary>
        public static readonly AcfFeatureArgs Empty = new AcfFeatureArgs();

        /// <summary>True for no arguments or for the Empty ones.</summary>
        public static bool IsNullOrEmpty(IAcfFeatureArgs args)
        {
            return args == null || ReferenceEquals(args, Empty);
        }
    }
}
