using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TorvaZa.Client.Services.Query;
using TorvaZa.Client.Services.Query.AbstractItem;

namespace TorvaZa.UI.DIBQuery
{
    /// <summary>
    /// The data items that a client manager hands to the data item browser on a drill-in or a
    /// search. Items form a tree through GUITreeViewID and GUITreeViewParentID; an item whose
    /// parent ID is empty or names no item in the cache is a root.
    /// </summary>
    public class DIBQueryCache
    {
        private readonly List<DataItemBase> _dataItems = new List<DataItemBase>();
        private readonly object _lock = new object();

        /// <summary>
        /// A copy of the items in the order they were added.
        /// </summary>
        public ReadOnlyCollection<DataItemBase> DataItems
        {
            get
            {
                lock (_lock)
                {
                    return new List<DataItemBase>(_dataItems).AsReadOnly();
                }
            }
        }

        public void AddDataItem(DataItemBase dataItem)
        {
            if (dataItem == null)
            {
                throw new ArgumentNullException("dataItem");
            }
            lock (_lock)
            {
                _dataItems.Add(dataItem);
            }
        }

        public void AddDataItems(IEnumerable<DataItemBase> dataItems)
        {
            if (dataItems == null)
            {
                throw new ArgumentNullException("dataItems");
            }
            foreach (DataItemBase dataItem in dataItems)
            {
                AddDataItem(dataItem);
            }
        }

        public void ClearDataItems()
        {
            lock (_lock)
            {
                _dataItems.Clear();
            }
        }

        /// <summary>
        /// The items directly under the given tree ID, in the order they were added; a null or
        /// empty ID gives the roots.
        /// </summary>
        public IList<DataItemBase> GetChildren(string parentId)
        {
            List<DataItemBase> items = new List<DataItemBase>(DataItems);
            if (string.IsNullOrEmpty(parentId))
            {
                HashSet<string> ids = new HashSet<string>(items.Select(i => i.GUITreeViewID).Where(id => id != null), StringComparer.Ordinal);
                return items.Where(i => string.IsNullOrEmpty(i.GUITreeViewParentID) || !ids.Contains(i.GUITreeViewParentID)).ToList();
            }
            return items.Where(i => string.Equals(i.GUITreeViewParentID, parentId, StringComparison.Ordinal)).ToList();
        }

        /// <summary>
        /// The item whose tree ID is the text, else the first selectable item whose name is the
        /// text (case-insensitive), else null.
        /// </summary>
        public DataItemBase Find(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            List<DataItemBase> items = new List<DataItemBase>(DataItems);
            return items.FirstOrDefault(i => string.Equals(i.GUITreeViewID, text, StringComparison.OrdinalIgnoreCase))
                ?? items.FirstOrDefault(i => IsSelectable(i) && string.Equals(i.CommonName, text, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The items that meet the condition, in the order they were added.
        /// </summary>
        public IList<DataItemBase> Search(QueryConditionConfig condition)
        {
            return DataItems.Where(i => Matches(condition, i)).ToList();
        }

        public static bool IsSelectable(DataItemBase dataItem)
        {
            return string.Equals(dataItem.GUISupportsSelection, bool.TrueString, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A condition with no items matches everything. Each item compares the string-map value
        /// under its identifier (or its alternate identifier where the item has no value under the
        /// first) with the condition value, case-insensitively, as a whole or as a part; an item
        /// with nested items is a parenthesised group. Items are joined left to right, each by the
        /// operator of the item before it.
        /// </summary>
        public static bool Matches(QueryConditionConfig condition, DataItemBase dataItem)
        {
            return condition == null || Matches(condition.GetQueryConditionItems, dataItem);
        }

        private static bool Matches(IList<QueryConditionItem> items, DataItemBase dataItem)
        {
            if (items == null || items.Count == 0)
            {
                return true;
            }
            bool result = Matches(items[0], dataItem);
            for (int i = 1; i < items.Count; i++)
            {
                bool next = Matches(items[i], dataItem);
                result = items[i - 1].GetLogicOperator == LogicOperatorType.OR ? result || next : result && next;
            }
            return result;
        }

        private static bool Matches(QueryConditionItem item, DataItemBase dataItem)
        {
            if (item.GetQueryConditionItems.Count > 0)
            {
                return Matches(item.GetQueryConditionItems, dataItem);
            }
            string value = dataItem.GetStringMapValue(item.GetIdentifier) ?? dataItem.GetStringMapValue(item.GetAlternateIdentifier);
            if (value == null)
            {
                return false;
            }
            return item.IsExactMatch
                ? string.Equals(value, item.GetValue, StringComparison.OrdinalIgnoreCase)
                : value.IndexOf(item.GetValue, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
