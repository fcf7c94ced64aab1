using System.Collections.Generic;
using TorvaZa.Client.Services.Query.AbstractItem;

namespace TorvaZa.Client.Services.Query
{
    /// <summary>
    /// Define a delegate for a query chunk load callback.  This a callback that is invoked for every initial chunk-load of each
    /// matching DataItem of type T until the total set of items is reached.
    /// </summary>
    public delegate void QueryInitialChunkLoadCallback(List<DataItemBase> items, int count); 
}
