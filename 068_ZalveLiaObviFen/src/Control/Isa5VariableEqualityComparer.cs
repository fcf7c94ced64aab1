using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;

namespace ZalveLia.ObviFen.Control
{
    /// <summary>
    /// This class implements a variable equality comparer class.
    /// </summary>
    public class Isa5VariableEqualityComparer : IEqualityComparer<IAcfVariable>
    {
        #region IEqualityComparer<IAcfVariable> Members

        /// <summary>
        /// Determines equality of two variables.
        /// </summary>
        public bool Equals(IAcfVariable x, IAcfVariable y)
        {
            // Equality is an ordinal, case-sensitive comparison of FullName, so variables that
            // share a short name in different scopes are not equal. A null argument throws.
            return x.FullName.Equals(y.FullName);
        }

        /// <summary>
        /// Calculates the hash code of a meta-data variable.
        /// </summary>
        public int GetHashCode(IAcfVariable obj)
        {
            // The hash is taken from FullName, matching Equals. A null argument throws.
            return obj.FullName.GetHashCode();
        }
        #endregion
    }
}
