using System.Collections.Generic;

namespace ZalveLia.Acf.Control
{
    public interface IAcfParameterCollectionProvider
    {
        /// <summary>
        /// Gets the collection of connection parameters bound to the current instance
        /// </summary>
        IEnumerable<IAcfParameter> ConnectionParameters { get; }
       
    }
}
