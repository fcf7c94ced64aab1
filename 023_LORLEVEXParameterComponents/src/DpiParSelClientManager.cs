/*
 * Builds the data item browser content for choosing drive parameters of one DPI node, limited to
 * the set assigned through LegalValues. That set, kept in m_parameters, filters every tree node,
 * parameter row and search result, so it must be assigned before the browser drills in or
 * searches. A null drill-in target builds the port, file and group tree. A node whose ObjectMap
 * holds "ViewResource" lists its parameters, and a node whose "RefItem" is a bit parameter lists
 * that parameter's bits. GetResourceTypeString reads the same two map keys to name the view, and
 * GetDataViewTypeFor turns that name into a tree, grid or search grid. SearchFor compiles the
 * query conditions into one predicate and lists the matching legal parameters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Controls;
using System.Xml.Serialization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.FileGroups;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Search;
using TorvaZa.Client.Services.Query;
using TorvaZa.Client.Services.Query.AbstractItem;
using TorvaZa.UI.DIBQuery;
using TorvaZa.UI.ViewModels;
using TorvaZa.UI.WindowsControl.DIBClient;

namespace LORLEVEX.ParameterComponents
{
   /// <summary>
   /// Custom DIB Grid View Model for Device Parameter Select
   /// </summary>
   public class DibGridViewModelWithSort : DIBGridViewModel
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="DibGridViewModelWithSort" /> class.
      /// </summary>
      /// <param name="dibVM">The DIB view model.</param>
      public DibGridViewModelWithSort( IDataItemBrowserViewModel dibVM )
         : base( dibVM )
      {
      }

      /// <summary>
      /// The "NumberName" column holds the instance numbers written by PopulateParameterList and
      /// PopulateBits, so it is sorted with NaturalStringComparer under the UI culture; every other
      /// column keeps the base comparer.
      /// </summary>
      protected override IComparer GetComparerForColumn( string columnName )
      {
         if ( columnName == "NumberName" )
            return NaturalStringComparer.UiCultureInstance;

         return base.GetComparerForColumn( columnName );
      }
   }

   /// <summary>
   /// Holds the node being browsed and the legal parameter set. DisabledText and SelectBit change
   /// what the root level and the parameter rows offer.
   /// </summary>
   public class DpiParSelClientManager : DIBClientManager, IStdParSelClientManager
   {
      /// <summary>
      /// These keys name the string-map columns of each row, the default filter types, and the
      /// identifiers tested by ItemMatches, so the three uses must stay the same.
      /// </summary>
      private const string s_PortViewKey = "PortName";
      private const string s_NumberViewKey = "NumberName";
      private const string s_NameViewKey = "NameName";
      private const string s_UnitsViewKey = "UnitsName";
      /// <summary>
      /// An ObjectMap entry under this key marks a tree node that carries a collection of parameter
      /// items to list on drill-in.
      /// </summary>
      private const string s_ViewResource = "ViewResource";

      /// <summary>
      /// Raised on every GetResourceTypeString call whose item is not null.
      /// </summary>
      private WeakEvent<EventArgs> m_drilledIn = new WeakEvent<EventArgs>();
      /// <summary>
      /// Null until LegalValues is set. Reading LegalValues, searching or drilling in before then
      /// throws.
      /// </summary>
      private HashSet<IStdDriveParameterItem> m_parameters;
      private IDpiNode m_node;

      public event EventHandler<EventArgs> DrilledIn
      {
         add { m_drilledIn.Add( value ); }
         remove { m_drilledIn.Remove( value ); }
      }

      public string DisabledText
      {
         get;
         set;
      }

      public IEnumerable<DataItemBase> LegalValues
      {
         // Each read builds a new set, wrapping every legal parameter in a fresh DataItemBase.
         get
         {
            var items = new HashSet<DataItemBase>();
            foreach ( var param in m_parameters )
            {
               var item = new DataItemBase();
               item.SetParameterItem( param );
               items.Add( item );
            }
            return items;
         }
         set
         {
            // Replaces the whole set. Items whose parameter is not an IDpiParameterItem, including
            // a null parameter, are dropped. A null value throws in the foreach.
            m_parameters = new HashSet<IStdDriveParameterItem>();
            foreach ( var item in value )
            {
               var parInfo = item.GetParameterItem();
               if ( null != ( parInfo as IDpiParameterItem ) )
                  m_parameters.Add( parInfo );
             }
         }
      }

      /// <summary>
      /// When true, parameter rows can be drilled into (to their bits) instead of being selected;
      /// see PopulateParameterList.
      /// </summary>
      public bool SelectBit
      {
         get;
         set;
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="T:DpiParSelClientManager"/> class.
      /// </summary>
      /// <param name="node">The DPI node whose ports are browsed</param>
      public DpiParSelClientManager( IDpiNode node )
      {
         Guard.ArgumentNotNull( node, "node" );
         // Shortens the delay before an automatic search starts to 50 ms.
         CustomAutoSearchTimerDelay = TimeSpan.FromMilliseconds( 50 );
         m_node = node;
      }

      /// <summary>
      /// Gets a stream that represents the grid column metadata xml.
      /// </summary>
      /// <value><see cref="T:System.IO.Stream"/> that represents the grid column metadata.</value>
      public override Stream GridColumnMetadata
      {
         get
         {
            // GetManifestResourceStream returns null if no resource has this exact name.
            return Assembly.GetExecutingAssembly().GetManifestResourceStream(
               "LORLEVEX.ParameterComponents.DeviceObjects.ParameterSelect.DpiParSelData.xml" );
         }
      }

      /// <summary>
      /// Returns "ParameterView" for a node carrying a parameter collection, "BitView" for a bit
      /// parameter, and "none" for a null item or anything else.
      /// </summary>
      public override string GetResourceTypeString( DataItemBase dataItem )
      {
         if ( dataItem.IsNull() )
            return "none";

         // The event fires before the item is inspected, so it is raised even when the result is
         // "none".
         m_drilledIn.Invoke( this, EventArgs.Empty );

         object obj;
         if ( dataItem.ObjectMap.TryGetValue( s_ViewResource, out obj ) )
         {
            if ( obj is IEnumerable<IStdDriveParameterItem> )
               return "ParameterView";
         }

         if ( dataItem.ObjectMap.TryGetValue( "RefItem", out obj ) )
         {
            if ( obj is IDpiBasicParameterItemBit )
               return "BitView";
         }

         return "none";
      }

      public override DIBGridViewModel createDIBGridViewModel( DataItemBrowserViewModel dibVM )
      {
         return new DibGridViewModelWithSort( dibVM );
      }

      /// <summary>
      /// "none" gives the port and file tree; both list views use a data grid; "searchtags" uses
      /// the search grid.
      /// </summary>
      public override IDIBDataViewType GetDataViewTypeFor( string resourceType )
      {
         switch ( resourceType )
         {
            case "none":
               return new DIBDataViewTypeTreeView();
            case "ParameterView":
            case "BitView":
               return new DIBDataViewTypeDataGrid();
            case "searchtags":
               return new DIBDataViewTypeSearchGrid();
            default:
               return base.GetDataViewTypeFor( resourceType );
         }
      }

      public override System.Collections.ObjectModel.ObservableCollection<FilterType> DefaultFilterTypes
      {
         get
         {
            // Each read builds a new collection with the Number, Name and Units filters all turned
            // on.
            var types = new ObservableCollection<FilterType>();
            types.Add( new FilterType( s_NumberViewKey, true ) );
            types.Add( new FilterType( s_NameViewKey, true ) );
            types.Add( new FilterType( s_UnitsViewKey, true ) );
            return types;
         }
      }

      /// <summary>
      /// Queries run only from the root: a null path or a path of at most one item, or a two-item
      /// path whose second item is inactive. Any deeper path returns false.
      /// </summary>
      public override bool ShouldSearchViaQuery( TorvaZa.UI.Models.Path path )
      {
         // Query on Parameter Item (file level or base level)
         if ( path.IsNull() || path.Items.Count <= 1 )
            return true;

         // Query on Parameter Item, with path being File level
         if ( path.Items.Count == 2 && path.Items[1].IsActive == false )
            return true;

         return false;
      }

      /// <summary>
      /// Search for a item that satisfies the specified <see cref="T:QueryConditionConfig"/>
      /// </summary>
      /// <param name="queryConditionConfig">The condition for the search</param>
      /// <param name="dibQueryCache">The <see cref="T:DIBQueryCache"/> object.</param>
      public override void SearchFor( QueryConditionConfig queryConditionConfig, DIBQueryCache dibQueryCache )
      {
         // GetTests returns null when no condition carries a value. The always-true predicate then
         // makes the search list every legal parameter.
         var tests = GetTests( queryConditionConfig.GetQueryConditionItems );
         if ( tests.IsNull() )
            tests = PredicateBuilder.True<IStdDriveParameterItem>();

         Func<IStdDriveParameterItem, bool> apt = tests.Compile();
         PopulateParameterList( m_parameters.Where( apt ), dibQueryCache );
      }

      /// <summary>
      /// Walks the condition tree recursively. A condition with a value becomes an ItemMatches
      /// test, and one without a value becomes its own sub-tree, combined through MergeExpr. Terms
      /// are folded left to right with no precedence. For example A, B (OR), C (AND) gives (A OR B)
      /// AND C, and the first term's operator is never used because MergeExpr returns it unchanged.
      /// </summary>
      private Expression<Func<IStdDriveParameterItem, bool>>
      GetTests( IEnumerable<QueryConditionItem> items )
      {
         Expression<Func<IStdDriveParameterItem, bool>> ret = null;

         if ( items.IsNotNull() )
         {
            foreach ( var item in items )
            {
               if ( item.GetValue.IsNotNull() )
               {
                  ret = MergeExpr( ret,
                     param => ItemMatches( param, item.GetIdentifier, item.GetValue ),
                     item.GetLogicOperator == LogicOperatorType.AND );
               }
               else
               {
                  ret = MergeExpr( ret, GetTests( item.GetQueryConditionItems ),
                     item.GetLogicOperator == LogicOperatorType.AND );
               }
            }
         }
         return ret;
      }

      /// <summary>
      /// A null side yields the other side unchanged, so empty sub-groups drop out instead of
      /// forcing the result to true or false.
      /// </summary>
      private Expression<Func<IStdDriveParameterItem, bool>>
      MergeExpr( Expression<Func<IStdDriveParameterItem, bool>> ret, Expression<Func<IStdDriveParameterItem, bool>> nextExpr, bool isAnd )
      {
         if ( ret.IsNull() )
            return nextExpr;

         if ( nextExpr.IsNull() )
            return ret;
         else if ( isAnd )
            return PredicateBuilder.And<IStdDriveParameterItem>( ret, nextExpr );
         else
            return PredicateBuilder.Or<IStdDriveParameterItem>( ret, nextExpr );
      }

      /// <summary>
      /// The Number test is a culture-sensitive, case-sensitive substring match on the instance
      /// text, so "1" matches instances 1, 12 and 21. The Name and Units tests ignore case. Any
      /// other identifier matches if any of the three matches. Name and Units values must be Datum,
      /// or the cast throws.
      /// </summary>
      private static bool ItemMatches( IStdDriveParameterItem item,
         string id, string searchText )
      {
         if ( id == s_NumberViewKey )
         {
             return item.Instance.ToString(CultureInfo.CurrentCulture).Contains(searchText);
         }
         else if ( id == s_NameViewKey )
         {
            return ( ( Datum )item.Name.OfflineValue ).String.IndexOf( searchText,
                StringComparison.CurrentCultureIgnoreCase ) >= 0;
         }
         else if ( id == s_UnitsViewKey )
         {
            return ( ( Datum )item.Units.OfflineValue ).String.IndexOf( searchText,
                StringComparison.CurrentCultureIgnoreCase ) >= 0;
         }
         else
         {
             if (item.Instance.ToString(CultureInfo.CurrentCulture).Contains(searchText)
                  || ((Datum)item.Name.OfflineValue).String.IndexOf(searchText, StringComparison.CurrentCultureIgnoreCase) >= 0
                  || ((Datum)item.Units.OfflineValue).String.IndexOf(searchText, StringComparison.CurrentCultureIgnoreCase) >= 0
                  )
                 return true;
             else return false;
         }
      }

      /// <summary>
      /// Drills into the specified <see cref="T:DataItemBase"/> object
      /// </summary>
      /// <param name="dataItemToDrillInto">The <see cref="T:DataItemBase"/> object to drill into</param>
      /// <param name="queryCache">The <see cref="T:DIBQueryCache"/> object.</param>
      public override void DrillInFor( DataItemBase dataItemToDrillInto, DIBQueryCache queryCache )
      {
         // A null item means the root level. ViewResource is checked first, and RefItem is read
         // only when ViewResource is absent.
         if ( dataItemToDrillInto.IsNull() )
         {
            PopulateAllPortFileGroup( queryCache );
         }
         else
         {
            object obj;
            if ( dataItemToDrillInto.ObjectMap.TryGetValue( s_ViewResource, out obj ) )
            {
               if ( obj is IEnumerable<IStdDriveParameterItem> )
                  PopulateParameterList( obj as IEnumerable<IStdDriveParameterItem>, queryCache );
            }
            else if ( dataItemToDrillInto.ObjectMap.TryGetValue( "RefItem", out obj ) )
            {
               if ( obj is IDpiBasicParameterItemBit )
                  PopulateBits( obj as IDpiBasicParameterItemBit, queryCache );
            }
         }
      }

      private void PopulateAllPortFileGroup( DIBQueryCache queryCache )
      {
         string disabledText = DisabledText;
         // When DisabledText is set, a selectable "Disabled" entry with a null parameter is added
         // before any port.
         if(disabledText.IsNotNull())
         {
            DataItemBase item = new DataItemBase
            {
               CommonName = disabledText,
               GUITreeViewID = "Disabled",
               CommonDataType = "Disabled",
               GUISupportsSelection = "True"
            };
            item.SetParameterItem( null );
            queryCache.AddDataItem( item );
         }

         // True when any legal parameter belongs to a port other than 0. It is passed on as
         // showPort, so port header nodes appear only in that case.
         bool showDisableText = m_parameters.Any( k => ( ( IStdDriveModuleData )k.Manager ).PortNumber != 0 );
         foreach ( var port in m_node.Ports.Values )
         {
            // Port 0 uses its Real module and other ports use their Virtual one. Ports without a
            // module are skipped.
            var activeModule = port.Virtual as IModule;
            if ( port.Number == 0 )
               activeModule = port.Real;
            if ( activeModule.IsNull() )
               continue;
            var parems = activeModule.Data.GetValue<IDpiParametersClass>();
            // Only ports whose module has at least one legal parameter get a subtree.
            if ( parems.Items.Values.Any( t => m_parameters.Contains( t ) ) )
               PopulatePortFileGroup( activeModule, queryCache, showDisableText );
         }
      }

      /// <summary>
      /// Tree IDs come from the port number. For a port whose number renders as 2, the header is
      /// "Port_2", the all-parameters node "Port_2_AllParameters", file 3 "Port_2_F_3" and its
      /// group 5 "Port_2_F_3_G_5".
      /// </summary>
      private void PopulatePortFileGroup( IModule module, DIBQueryCache queryCache, bool showPort )
      {
         DataItemBase item;
         var deviceInfo = module.Data.GetValue<IDpiDeviceInfoClass>();

         var portID = "Port_" + deviceInfo.PortNumber.ToDecString();
         var parentID = portID;
         if ( showPort )
         {
            var portName = String.Format( CultureInfo.CurrentCulture,
               Properties.Resources.PortDesc,
               deviceInfo.PortNumber,
               deviceInfo.FamilyText );

            item = new DataItemBase()
               {
                  CommonName = portName,
                  GUITreeViewID = portID,
                  CommonDataType = portID
               };
            queryCache.AddDataItem( item );
         }
         else
         {
            // Without a port header, the all-parameters node and the file nodes hang at the root
            // through an empty parent ID.
            parentID = string.Empty;
         }

         var parems = module.Data.GetValue<IDpiParametersClass>();
         bool showAllParamters = parems.Items.Values.Any( t => m_parameters.Contains( t ) );
         if ( showAllParamters )
         {
            item = new DataItemBase()
            {
               CommonName = Properties.Resources.AllParameters,
               GUISupportsDrillIn = "True",
               GUITreeViewID = portID + "_AllParameters",
               GUITreeViewParentID = parentID,
               CommonDataType = portID
            };
            // Stores every parameter of the module, not just the legal ones. PopulateParameterList
            // filters them against m_parameters when this node is opened.
            item.SetObjectMapValue( s_ViewResource, parems.Items.Values );
            queryCache.AddDataItem( item );

            var fileGrp = module.Data.GetValue<IDpiFileGroupsClass>();
            // File and group nodes are added only when the module reports file groups as
            // supported.
            if ( fileGrp.IsSupported )
            {
               foreach ( var file in fileGrp.Files.Values )
               {
                  // Groups are collected first, so a file node appears only if at least one of its
                  // groups holds a legal parameter. The file is added to the cache before its
                  // groups, so each parent comes before its children.
                  var files = new List<DataItemBase>();
                  foreach ( var group in file.Groups.Values )
                  {
                     if ( group.GroupParamters.Any( t => m_parameters.Contains( t ) ) )
                     {
                        item = new DataItemBase()
                        {
                           CommonName = group.Name,
                           GUITreeViewID = portID + "_F_" +
                              file.Instance.ToDecString() + "_G_" + group.Instance.ToDecString(),
                          GUITreeViewParentID = portID + "_F_" +
                              file.Instance.ToDecString(),
                           GUISupportsDrillIn = "True",
                           CommonDataType = portID
                        };
                        item.SetObjectMapValue( s_ViewResource, group.GroupParamters );
                        files.Add( item );
                     }
                  }

                  if ( files.Count > 0 )
                  {
                     item = new DataItemBase()
                     {
                        CommonName = file.Name,
                        GUITreeViewID = portID + "_F_" + file.Instance.ToDecString(),
                        GUITreeViewParentID = parentID,
                        CommonDataType = portID
                     };

                     queryCache.AddDataItem( item );
                     queryCache.AddDataItems( files );
                  }
               }
            }
         }
      }

      private void PopulateParameterList( IEnumerable<IStdDriveParameterItem> parameters, DIBQueryCache queryCache )
      {
         // The filter also applies to search results and to node collections that hold the whole
         // module's parameters.
         foreach ( IStdDriveParameterItem item in parameters.Where( t => m_parameters.Contains( t ) ) )
         {
            DataItemBase dataItem = new DataItemBase
            {
               CommonName = item.Instance.ToDecString(),
               GUITreeViewID = ( ( IStdDriveModuleData )item.Manager ).PortNumber.ToDecString() + "_" + item.Number.ToDecString(),
            };

            dataItem.SetStringMapValue( s_PortViewKey, ( ( IStdDriveModuleData )item.Manager ).PortNumber.ToString( CultureInfo.CurrentCulture ) );
            dataItem.SetStringMapValue( s_NumberViewKey, item.Instance.ToString( CultureInfo.CurrentCulture ) );
            dataItem.SetStringMapValue( s_NameViewKey, item.Name.OfflineValue.Value );
            dataItem.SetStringMapValue( s_UnitsViewKey, item.Units.OfflineValue.Value );
            dataItem.SetParameterItem( item );
            // The two flags are always opposite: with SelectBit set, a parameter row opens its
            // bits and cannot be picked itself.
            dataItem.GUISupportsSelection = SelectBit ? "False" : "True";
            dataItem.GUISupportsDrillIn = SelectBit ? "True" : "False";

            queryCache.AddDataItem( dataItem );
         }
      }

      private void PopulateBits( IDpiBasicParameterItemBit item, DIBQueryCache queryCache )
      {
         DataItemBase dataItem;
         // Adds one selectable row per EnumValues entry, with the key as the number column and the
         // value as the name column.
         foreach ( var bits in item.EnumValues )
         {
            dataItem = new DataItemBase
               {
                  CommonName = bits.Key.ToDecString(),
                  GUISupportsSelection = "True"
               };

            dataItem.SetStringMapValue( s_NumberViewKey, bits.Key.ToString( CultureInfo.CurrentCulture ) );
            dataItem.SetStringMapValue( s_NameViewKey, bits.Value );
            // Each bit row carries its parent parameter together with its bit key, so a selection
            // identifies both.
            dataItem.SetParameterItem( item );
            dataItem.SetBitValue( bits.Key );

            queryCache.AddDataItem( dataItem );
         }
      }

      /// <summary>
      /// The explicit interface implementation reads and writes the base class's
      /// InitialLaunchString.
      /// </summary>
      string IStdParSelClientManager.InitialLaunchString
      {
         get { return base.InitialLaunchString; }
         set { base.InitialLaunchString = value; }
      }
   }
}
