namespace ZalveLia.ObviFen
{
    using System;
    using System.Collections.Generic;

    using ZalveLia.Acf;

    /// <summary>
    /// Treats two symbolic elements as equal when their names match exactly, case included, for use
    /// in hash-based sets and Distinct.
    /// </summary>
    internal class Isa5SymbolicElementComparer<TSymbolic> : IEqualityComparer<TSymbolic>
        where TSymbolic : IAcfSymbolicElement
    {
        #region IEqualityComparer<TSymbolic> Members

        public bool Equals(TSymbolic x, TSymbolic y)
        {
            return x.Name.Equals(y.Name, StringComparison.Ordinal);
        }

        public int GetHashCode(TSymbolic obj)
        {
            // String hashing agrees with ordinal equality, so names equal under Equals always hash
            // alike.
            return obj.Name.GetHashCode();
        }

        #endregion
    }
}
