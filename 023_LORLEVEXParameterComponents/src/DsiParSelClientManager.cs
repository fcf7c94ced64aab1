/*
 * Feeds the data item browser a drive's port 0 parameters, limited to a set of legal parameters,
 * first as a tree and then as a parameter grid. The LegalValues setter stores that set. DrillInFor
 * with a null item builds the root tree, and each drillable node keeps its parameter collection in
 * its ObjectMap. Drilling into such a node fills the grid through PopulateParameterList.
 * GetResourceTypeString labels items as "none" or "ParameterView", and GetDataViewTypeFor turns
 * those labels into a tree or grid view. StdDriveDibExtensions stores and reads back each item's
 * parameter and bit value under fixed ObjectMap keys.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;

using LORLEVEX.Model.Core;
using LORLEVEX.Framework;
using LORLEVEX.ParameterComponents.Properties;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Model.DSI.Diagnostics;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using FileGroups = LORLEVEX.Model.DSI.FileGroups;

using TorvaZa.UI.WindowsControl.DIBClient;
using TorvaZa.UI.DIBQuery;
using TorvaZa.UI.Views;
using TorvaZa.UI.ViewModels;
using TorvaZa.Client.Services.Query;
using TorvaZa.Client.Services.Query.AbstractItem;

using System.Windows.Threading;
using System.Windows;
using System.Windows.Controls;

namespace LORLEVEX.ParameterComponents
{
    public class DsiParSelClientManager : DIBClientManager, IStdParSelClientManager
    {
        /// <summary>
        /// String-map keys under which each grid row stores its number, name and units text.
        /// </summary>
        private const string s_NumberViewKey = "NumberName";
        private const string s_NameViewKey = "NameName";
        private const string s_UnitsViewKey = "UnitsName";
        /// <summary>
        /// ObjectMap key for the parameter collection a tree node shows when drilled into; both
        /// GetResourceTypeString and DrillInFor look for a value of type
        /// IEnumerable&lt;IStdDriveParameterItem&gt; under it.
        /// </summary>
        private const string s_ViewResource = "ViewResource";

        // IStdParSelClientManager
        public event EventHandler<EventArgs> DrilledIn;

        /// <summary>
        /// When non-null, the root level gets an extra selectable entry with this text and no
        /// parameter attached; null leaves that entry out.
        /// </summary>
        public string DisabledText
        {
            get;
            set;
        }

        string IStdParSelClientManager.InitialLaunchString
        {
            get { return base.InitialLaunchString; }
            set { base.InitialLaunchString = value; }
        }

        /// <summary>
        /// The setter replaces the whole legal set with the parameter stored in each item under
        /// "RefItem", and the HashSet merges duplicates; the getter builds new wrapper items on
        /// each call instead of returning the ones passed in.
        /// </summary>
        public IEnumerable<DataItemBase> LegalValues
        {
            set
            {
                m_parameters = new HashSet<IStdDriveParameterItem>();
                foreach (DataItemBase dataItem in value)
                {
                    m_parameters.Add(dataItem.GetParameterItem());
                }
            }

            get
            {
                var result = new HashSet<DataItemBase>();
                foreach (IStdDriveParameterItem item in m_parameters)
                {
                    var dataItem = new DataItemBase();
                    dataItem.SetParameterItem(item);
                    result.Add(dataItem);
                }

                return result;
            }
        }

        // Class instance variables
        private HashSet<IStdDriveParameterItem> m_parameters;
        /// <summary>
        /// m_parameters is assigned only by the LegalValues setter, so it must be set before any
        /// drill-in, because every populate step filters against it.
        /// </summary>
        private IDsiNode m_node;

        public DsiParSelClientManager(IDsiNode node)
        {
            Guard.ArgumentNotNull(node, "node");
            CustomAutoSearchTimerDelay = TimeSpan.FromMilliseconds(50); // zero isn't allowed, but smallest time checker interval is 50 by default
            m_node = node;
        }

        public override Stream GridColumnMetadata
        {
            get
            {
                // GetManifestResourceStream returns null when no embedded resource has exactly
                // this name.
                Assembly a = Assembly.GetExecutingAssembly();
                return a.GetManifestResourceStream(
                    "LORLEVEX.ParameterComponents.DeviceObjects.ParameterSelect.DsiParSelData.xml"
                    );
            }
        }

        /// <summary>
        /// A null item is the root, which maps to "none" and raises no event. Any other item raises
        /// DrilledIn and then needs a parameter collection under the view-resource key, or
        /// NotSupportedException is thrown.
        /// </summary>
        public override string GetResourceTypeString(DataItemBase dataItem)
        {
            if (dataItem.IsNull())
            {
                // root items are represented by None.
                // NOTE: you should not switch to blind mode while drilling into the root level items.
                return "none";
            }

            // Raised before the item is classified, so listeners are notified even when the method
            // then throws.
            EventHandlerExtensions.RaiseEvent(DrilledIn, this, EventArgs.Empty);

            object viewResources;
            if (dataItem.ObjectMap.TryGetValue(s_ViewResource, out viewResources))
            {
                if (viewResources is IEnumerable<IStdDriveParameterItem>)
                {
                    return "ParameterView";
                }
            }

            throw new NotSupportedException();
        }

        public override DIBGridViewModel createDIBGridViewModel(DataItemBrowserViewModel dibVM)
        {
            return new DibGridViewModelWithSort(dibVM);
        }
        /// <summary>
        /// A path with a single item is the root level.
        /// </summary>
        public override bool ShouldSearchViaQuery(TorvaZa.UI.Models.Path path)
        {
            if (path.Items.Count == 1)
            {
                // searching at the root level should always just populate the device tree.
                return true;
            }

            return base.ShouldSearchViaQuery(path);
        }

        public override ObservableCollection<FilterType> DefaultFilterTypes
        {
            get
            {
                return new ObservableCollection<FilterType>
                {
                    new FilterType("#", true, false),
                    new FilterType(Resources.ParameterList_ColumnHeader_Name, true, false),
                    new FilterType(Resources.ParameterList_ColumnHeader_Units, true, false)
                };
            }
        }

        /// <summary>
        /// Left empty, so the only browser results are the ones DrillInFor adds.
        /// </summary>
        public override void SearchFor(QueryConditionConfig queryConditionConfig, DIBQueryCache dibQueryCache)
        {
            //// NOTE: do not search. Should be all good.
        }

        /// <summary>
        /// "ParameterView" and "searchtags" both get a data grid; unknown strings fall through to
        /// the base mapping.
        /// </summary>
        public override IDIBDataViewType GetDataViewTypeFor(string resourceType)
        {
            switch (resourceType)
            {
                case "none":
                    return new DIBDataViewTypeTreeView();

                case "ParameterView":
                case "searchtags":
                    return new DIBDataViewTypeDataGrid();

                default:
                    return base.GetDataViewTypeFor(resourceType);
            }
        }
        /// <summary>
        /// A non-root item without a parameter collection adds nothing to the cache.
        /// </summary>
        public override void DrillInFor(DataItemBase dataItemToDrillInto, DIBQueryCache queryCache)
        {
            if (dataItemToDrillInto.IsNull())
            {
                PopulatePort0FileGroup(queryCache);
                return;
            }

            object viewResources;
            if (dataItemToDrillInto.ObjectMap.TryGetValue(s_ViewResource, out viewResources))
            {
                if (viewResources is IEnumerable<IStdDriveParameterItem>)
                {
                    PopulateParameterList(viewResources as IEnumerable<IStdDriveParameterItem>, queryCache);
                    return;
                }
            }
        }

        private void PopulatePort0FileGroup(DIBQueryCache queryCache)
        {
            // NOTE: we are in drive connection file, and are ignoring unbussing entirely.
            // Thus, here we will only show port 0 all organized into file groups (and no access to the diagnostics file).
            //  as said above, unbus ports should never be supported for writing.
            //  since we just need this one port, we can just hardcode it to port 0
            DataItemBase noEntry;

            const byte port0 = 0;
            // Only port 0 is read. Its device-info port number becomes the prefix of every tree ID
            // built below.
            IModule port = m_node.Ports[port0];
            IDsiDeviceInfoClass deviceInfo = port.Data.GetValue<IDsiDeviceInfoClass>();
            string port0Assumed = "Port_" + deviceInfo.PortNumber.ToDecString();

            // The disabled entry is added before the parameter nodes. It stores a null parameter,
            // so GetParameterItem on it returns null instead of failing on a missing key.
            string disabledText = DisabledText;
            if (disabledText.IsNotNull())
            {
                noEntry = new DataItemBase()
                {
                    CommonName = disabledText,
                    GUITreeViewID = "Disabled",
                    CommonDataType = "Disabled",
                    GUISupportsSelection = "True"
                };
                noEntry.SetParameterItem(null);
                queryCache.AddDataItem(noEntry);
            }

            IStdDriveParameterClass port0Params = port.Data.GetValue<IDsiParametersClass>();
            // The All Parameters node and the file groups appear only if at least one of the
            // port's parameters is legal. The node carries all of the port's parameters, and
            // PopulateParameterList filters them later.
            if (port0Params.Items.Values.Any(t => m_parameters.Contains(t)))
            {
                // All-Parameters Leaf
                noEntry = new DataItemBase()
                {
                    CommonName = Resources.AllParameters,
                    GUISupportsDrillIn = "True",
                    GUITreeViewID = port0Assumed + "_AllParameters",
                    CommonDataType = port0Assumed
                };
                noEntry.SetObjectMapValue(s_ViewResource, port0Params.Items.Values);
                queryCache.AddDataItem(noEntry);

                // Individual File Group Leaves
                FileGroups.IDsiFileGroupsClass fileGroups = port.Data.GetValue<FileGroups.IDsiFileGroupsClass>();

                // for each file
                foreach (FileGroups.IDsiFileItem fileItem in fileGroups.Files.Values)
                {
                    // select groups based on whether or not they hold any of the legal parameters ...

                    List<DataItemBase> parameterGroups = new List<DataItemBase>();

                    // ... for each group
                    foreach (FileGroups.IDsiGroupItem groupItem in fileItem.Groups.Values)
                    {
                        IEnumerable<IDsiParameterItem> gp = groupItem.CustomElements.GetGroupParameters();

                        if (gp.Any(t => m_parameters.Contains(t)))
                        {
                            // IDs join the prefix, file and group instances. If ToDecString gives
                            // "0", "3" and "2", the group ID is Port_0_F_3_G_2 and its parent ID
                            // is Port_0_F_3, which matches the file node's ID.
                            noEntry = new DataItemBase
                            {
                                CommonName = groupItem.Name,
                                GUITreeViewID = port0Assumed + "_F_" + fileItem.Instance.ToDecString()
                                        + "_G_" + groupItem.Instance.ToDecString(),
                                GUITreeViewParentID = port0Assumed + "_F_" + fileItem.Instance.ToDecString(),
                                GUISupportsDrillIn = "True",
                                CommonDataType = port0Assumed
                            };
                            noEntry.SetObjectMapValue(s_ViewResource, groupItem.CustomElements.GetGroupParameters());
                            parameterGroups.Add(noEntry);
                        }
                    }

                    if (parameterGroups.Count > 0)
                    {
                        noEntry = new DataItemBase
                        {
                            CommonName = fileItem.Name,
                            GUITreeViewID = port0Assumed + "_F_" + fileItem.Instance.ToDecString(),
                            CommonDataType = port0Assumed
                        };

                        queryCache.AddDataItem(noEntry);
                        queryCache.AddDataItems(parameterGroups);
                    }
                }
            }

            // The same variable now holds the diagnostics class, and a Diagnostics node is added
            // only if one of its items is legal.
            port0Params = port.Data.GetValue<IDsiDiagnosticsClass>();
            if (port0Params.Items.Values.Any(t => m_parameters.Contains(t)))
            {
                // Diagnostics Leaf
                noEntry = new DataItemBase()
                {
                    CommonName = Resources.Diagnostics,
                    GUISupportsDrillIn = "True",
                    GUITreeViewID = port0Assumed + "_Diagnostics",
                    CommonDataType = port0Assumed
                };
                noEntry.SetObjectMapValue(s_ViewResource, port0Params.Items.Values);
                queryCache.AddDataItem(noEntry);
            }
        }
        /// <summary>
        /// Only legal parameters become rows. Each row is selectable, shows the instance text and
        /// offline name and units, and keeps its parameter so a selection can be mapped back to it.
        /// </summary>
        private void PopulateParameterList(IEnumerable<IStdDriveParameterItem> parameters, DIBQueryCache queryCache)
        {
            foreach (IStdDriveParameterItem param in parameters.Where(t => m_parameters.Contains(t)))
            {
                var dataItem = new DataItemBase()
                {
                    CommonName = param.Instance.ToDecString(),
                    GUISupportsSelection = "True"
                };
                dataItem.SetStringMapValue(s_NumberViewKey, param.Instance.ToString(global::System.Globalization.CultureInfo.CurrentCulture));
                dataItem.SetStringMapValue(s_NameViewKey, param.Name.OfflineValue.Value);
                dataItem.SetStringMapValue(s_UnitsViewKey, param.Units.OfflineValue.Value);
                dataItem.SetParameterItem(param);
                queryCache.AddDataItem(dataItem);
            }
        }
    }

    /// <summary>
    /// Parameter and bit values are stored in and read from a DataItemBase's ObjectMap under fixed
    /// keys. Each getter casts what its setter stored.
    /// </summary>
    public static class StdDriveDibExtensions
    {
        const string s_RefItem = "RefItem";

        public static void SetParameterItem(this DataItemBase dibItem, IStdDriveParameterItem parItem)
        {
            Guard.ArgumentNotNull(dibItem, "dibItem");
            dibItem.ObjectMap[s_RefItem] = parItem;
        }

        public static IStdDriveParameterItem GetParameterItem(this DataItemBase dibItem)
        {
            Guard.ArgumentNotNull(dibItem, "dibItem");
            return (IStdDriveParameterItem)dibItem.ObjectMap[s_RefItem];
        }

        const string s_BitItem = "RefBit";

        public static void SetBitValue(this DataItemBase dibItem, byte bitValue)
        {
            Guard.ArgumentNotNull(dibItem, "dibItem");
            dibItem.ObjectMap[s_BitItem] = bitValue;
        }

        public static byte GetBitValue(this DataItemBase dibItem)
        {
            Guard.ArgumentNotNull(dibItem, "dibItem");
            // Unboxing needs the stored object to be a byte, which SetBitValue guarantees.
            return (byte)dibItem.ObjectMap[s_BitItem];
        }
    }
}
