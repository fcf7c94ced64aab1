/*
 * Turns the Peripherals list into a two-level tree for a data item browser. DrillInFor adds one
 * group item per category and one selectable child item per peripheral to the query cache. Each
 * child gets a fresh GUID, kept both in its StringMap and in m_toAddLookup. PathToString later
 * reports that GUID for the selected path, and GetPeripheral maps it back to the peripheral.
 * Peripherals must be set before DrillInFor runs, and only GUIDs from the latest DrillInFor
 * resolve, because each call clears the lookup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using LORLEVEX.DrivePresentationModels.Models;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities;
using TorvaZa.Client.Services.Query.AbstractItem;
using TorvaZa.UI;
using TorvaZa.UI.DIBQuery;
using TorvaZa.UI.Models;
using TorvaZa.UI.WindowsControl.DIBClient;

namespace LORLEVEX.WpfViews.PeripheralViewModels
{
    public class PeripheralAddDibClientManager : DIBClientManager
    {
        // -----------------------------------------------------------------------------------
        #region Constants

        private const string s_GuidKey = "GuidKey";
        #endregion

        // -----------------------------------------------------------------------------------
        public IEnumerable<IPeripheralToAdd> Peripherals
        {
            get; set;
        }

        // -----------------------------------------------------------------------------------
        public IPeripheralToAdd GetPeripheral(string guidForItem)
        {
            IPeripheralToAdd result;

            // An unknown GUID leaves result null, and so does a GUID issued before the last
            // DrillInFor cleared the lookup.
            m_toAddLookup.TryGetValue(guidForItem, out result);

            return result;
        }

        // -----------------------------------------------------------------------------------
        public override string GetResourceTypeString(DataItemBase dataItem)
        {
            // A null item yields the literal "none" instead of being passed to the base class.
            if (dataItem == null)
            {
                return "none";
            }

            return base.GetResourceTypeString(dataItem);
        }

        // -----------------------------------------------------------------------------------
        public override string PathToString(
            List<IPathElement> fullPath,
            string nameToSelect,
            VisualPerspectiveEnum browserPerspective)
        {
            // Only the last path element matters, and the path must hold at least one element,
            // since an empty list makes the index -1 and the list indexer throws.
            IPathElement lastElement = fullPath[fullPath.Count - 1];

            if (lastElement.DataItem.IsNull())
            {
                return string.Empty;
            }

            // Peripheral items carry the GUID key, so they report it; category group items have no
            // such key and fall back to their tree ID.
            if (lastElement.DataItem.StringMap.TryGetValue(s_GuidKey, out string guid))
            {
                return guid;
            }

            return lastElement.DataItem.GUITreeViewID;
        }

        // -----------------------------------------------------------------------------------
        public override Stream GridColumnMetadata
        {
            get
            {
                // Each read opens a new stream on the embedded resource, and
                // GetManifestResourceStream returns null if no resource has that name.
                return Assembly.GetExecutingAssembly().GetManifestResourceStream(
                "LORLEVEX.WpfViews.Resources.PeripheralAddDibData.xml");
            }
        }

        // -----------------------------------------------------------------------------------
        public override void DrillInFor(DataItemBase dataItemToDrillInto, DIBQueryCache queryCache)
        {
            // Serves only to detect the first occurrence of a category; its order follows the
            // order in which categories first appear in Peripherals.
            OrderedDictionary<string, List<IPeripheralToAdd>> peripheralGroups =
               new OrderedDictionary<string, List<IPeripheralToAdd>>();

            // Maps a category to the group item made for it, so later peripherals of the same
            // category attach to that same parent.
            Dictionary<string, DataItemBase> itemLookup = new Dictionary<string, DataItemBase>();

            // Starting fresh means GUIDs handed out by earlier calls stop resolving in
            // GetPeripheral.
            m_toAddLookup.Clear();

            // One counter numbers groups and items together, so every tree ID is unique within a
            // call; for A in X, B in Y and C in X the counter values are X=0, A=1, Y=2, B=3, C=4,
            // and C's parent is X's ID.
            int itemNum = 0;
            foreach (IPeripheralToAdd toAdd in Peripherals)
            {
                DataItemBase group;

                if (!peripheralGroups.TryGetValue(toAdd.Category, out List<IPeripheralToAdd> groupList))
                {
                    groupList = new List<IPeripheralToAdd>();
                    peripheralGroups.Add(toAdd.Category, groupList);

                    // The group is created expanded and, unlike the items, is not marked as
                    // selectable.
                    group = new DataItemBase()
                    {
                        CommonName = toAdd.Category,
                        GUIIsExpanded = "True",
                        GUITreeViewID = Math2.ToDecString(itemNum++)
                    };

                    itemLookup.Add(toAdd.Category, group);
                    queryCache.AddDataItem(group);
                }
                else
                {
                    group = itemLookup[toAdd.Category];
                }

                // A new GUID is drawn on every rebuild, so the same peripheral gets a different
                // key each time DrillInFor runs.
                string itemGuid = Guid.NewGuid().ToString();

                DataItemBase item = new DataItemBase()
                {
                    CommonName = toAdd.Name,
                    GUITreeViewID = Math2.ToDecString(itemNum++),
                    GUITreeViewParentID = group.GUITreeViewID,
                    GUISupportsSelection = "True"
                };
                // The tooltip is set only when a description exists.
                if (!toAdd.AddPeriphDesc.IsNullOrEmpty())
                    item.GUIToolTip = toAdd.AddPeriphDesc;
                item.StringMap.Add(s_GuidKey, itemGuid);
                queryCache.AddDataItem(item);

                // This is the same GUID as in the item's StringMap, which ties the tree row back
                // to its peripheral.
                m_toAddLookup.Add(itemGuid, toAdd);
            }
        }

        // -----------------------------------------------------------------------------------
        #region Member Variables

        private Dictionary<string, IPeripheralToAdd> m_toAddLookup = new Dictionary<string, IPeripheralToAdd>();

        #endregion
    }
}
