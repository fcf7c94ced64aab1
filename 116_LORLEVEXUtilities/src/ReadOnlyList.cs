using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// A read-only list holding its own copy of the items it was made from.
    /// </summary>
    public class ReadOnlyList<T> : ReadOnlyCollection<T>
    {
        public ReadOnlyList(IEnumerable<T> items) : base(items.ToArray())
        {
        }
    }
}
