using System.Collections.Generic;
using TorvaZa.Client.Services.Query.AbstractItem;

namespace TorvaZa.UI.Models
{
    /// <summary>
    /// One step of the browser's path: the item (null for the top level) and whether the browser
    /// drilled into it, i.e. shows its items as a list of its own.
    /// </summary>
    public interface IPathElement
    {
        DataItemBase DataItem { get; }

        bool IsActive { get; }
    }

    public class PathElement : IPathElement
    {
        public PathElement(DataItemBase dataItem, bool isActive)
        {
            DataItem = dataItem;
            IsActive = isActive;
        }

        public DataItemBase DataItem { get; private set; }

        public bool IsActive { get; private set; }
    }

    /// <summary>
    /// The path from the top level (the first element) to the item the browser stands on.
    /// </summary>
    public class Path
    {
        public Path(IEnumerable<IPathElement> items)
        {
            Items = new List<IPathElement>(items);
        }

        public List<IPathElement> Items { get; private set; }
    }
}
