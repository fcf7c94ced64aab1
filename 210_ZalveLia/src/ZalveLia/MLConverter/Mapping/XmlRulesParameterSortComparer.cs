using System;
using System.Collections.Generic;

namespace ZalveLia.MLConverter.Mapping
{
    class XmlRulesParameterSortComparer : IComparer<Parameter>
    {
        /// <summary>
        /// Compares the order of two parameters. 
        /// The order is defined by the XML rules.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public int Compare(Parameter x, Parameter y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }

                return -1;
            }

            if (y == null)
            {
                return 1;
            }

            // Ordinal comparison of the MLOrder strings goes character by character, so "10" sorts
            // before "9". Null parameters sort first.
            return string.Compare(x.MLOrder, y.MLOrder, StringComparison.Ordinal);
        }
    }
}
