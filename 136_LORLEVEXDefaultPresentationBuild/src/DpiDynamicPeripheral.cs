/*
 * Presents one dynamic peripheral port of a DPI node as two linked drop-downs built from
 * enumerated parameters. Each choice is looked up in the item's mapping table to get a
 * family/config id, which is matched against installed databases. Changing a selection writes a
 * new full port arrangement to the node's port management. The constructor must build the primary
 * list before the secondary list, because secondary mapping lookups read the primary parameter's
 * current value. Both lists must exist before current selections are located and before the port
 * updater starts. Device port changes resync the selections, database updates rebuild the lists
 * and raise ModelChanged, and Dispose detaches every subscription the constructor made.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using LORLEVEX.DefaultPresentationBuilders.Properties;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.DynamicPeripheral;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.DeviceLogix;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities.WPF;

// ReSharper disable once CheckNamespace
namespace LORLEVEX.DefaultPresentationBuilders
{
   public class DpiDynamicPeripheral : NotifyPropertyChanged, IDynamicPeripheral
   {
      #region Members
      /// <summary>
      /// Holds ModelChanged subscribers through the custom event accessors; it is invoked only when
      /// the installed databases change.
      /// </summary>
      private WeakEvent<EventArgs> m_modelChangedEventArgs = new WeakEvent<EventArgs>();
      private IDpiDynamicPeripheralItem m_item;
      private IDynamicPeripheralSelection m_primarySelection;
      private IDynamicPeripheralSelection m_secondarySelection;
      private LORLEVEX.Utilities.Message.IConnection m_connection;
      private IDpiNode m_node;
      /// <summary>
      /// Subscription to port arrangement updates, created in the constructor and closed in
      /// Dispose.
      /// </summary>
      private SingleUpdater m_portsUpdater;

      #endregion Members

      #region Properties

      public IDynamicPeripheralSelection PrimaryPortSelection
      {
         get => m_primarySelection;
         set
         {
            // The field must be stored before the write, because TryWriteDynamicPortWrite reads
            // PrimaryPortSelection.Value to decide whether a null id may still be written.
            m_primarySelection = value;
            var requestedId = GetPrimaryId(value);
            TryWriteDynamicPortWrite( requestedId );
            // Secondary choices depend on the primary value, so the secondary list is rebuilt
            // after every primary change.
            GenerateSecondarySelections();
            RaisePropertyChanged(nameof(PrimaryPortSelection));
         }
      }

      public IDynamicPeripheralSelection SecondaryPortSelection
      {
         get => m_secondarySelection;
         set
         {
            // A null secondary selection is stored without writing any arrangement.
            if (value.IsNotNull())
            {
               var requestedId = GetSecondaryId(value.Value);
               TryWriteDynamicPortWrite( requestedId );
            }
            m_secondarySelection = value;
            RaisePropertyChanged(nameof(SecondaryPortSelections));
         }
      }

      public List<IDynamicPeripheralSelection> PrimaryPortSelections { get; private set; }
      public List<IDynamicPeripheralSelection> SecondaryPortSelections { get; private set; }

      public bool IsSecondaryPortSupported
      {
         get
         {
            // Parameter number 0 means the item has no secondary parameter; the secondary label,
            // the list generation, PortsChanged and FindCurrentSelections all test the same value.
            return m_item.SecondParameterNumber != 0;
         }
      }

      public string PrimaryPortLabel
      {
         get
         {
            var item = ((IDpiModuleData)m_item.Manager).Parameters.Items[m_item.FirstParameterNumber];
            // The label is the parameter name plus a colon, so a name "Port Type" becomes "Port
            // Type:".
            return $"{item.Name.Data.String}:";
         }
      }

      public string SecondaryPortLabel
      {
         get
         {
            var parameterNumber = m_item.SecondParameterNumber;
            if (parameterNumber == 0)
            {
               return string.Empty;
            }
            var item = ((IDpiModuleData)m_item.Manager).Parameters.Items[parameterNumber];
            return $"{item.Name.Data.String}:";
         }
      }

      public bool IsOnlineDatabaseMissing
      {
         get
         {
            // Offline this is always false; online it is true when the primary or secondary
            // selection is flagged read-only, meaning no database was found for its id.
            if (m_connection.IsOnline())
            {
               var result = m_primarySelection.IsReadOnly;
               if (m_secondarySelection.IsNotNull())
               {
                  result |= m_secondarySelection.IsReadOnly;
               }
               return result;
            }
            return false;
         }
      }

      public bool CanPortChangeType
      {
         get
         {
            // The CanWrite query runs inside a TaskToken scope that is disposed as soon as the
            // result is read.
            using (new TaskToken())
            {
               return m_node.PortManagement.CanWrite.IsSuccess();
            }
         }
      }

      public byte PortNumber => m_item.PortNumber;

      #region Rules

      public IEnumerable<IValidationRule> Rules
      {
         get
         {
            // A new collection is built on each read; both rules use the default IsValidOn
            // setting.
            return new Collection<IValidationRule>
            {
                new IsValidOnRule<IDynamicPeripheralSelection>(nameof(PrimaryPortSelection), default(IsValidOn), CheckPrimaryPortValid),
                new IsValidOnRule<IDynamicPeripheralSelection>(nameof(SecondaryPortSelection), default(IsValidOn), CheckSecondaryPortValid),
            };
         }
      }

      #endregion Rules

      #endregion Properties

      #region Constructor
      public DpiDynamicPeripheral(IDpiDynamicPeripheralItem item, LORLEVEX.Utilities.Message.IConnection connection)
      {
         m_item = item;
         m_node = item.Manager.Node;
         m_connection = connection;
         DatabasesV2.DatabasesUpdated += DatabasesV2_DatabasesUpdated;
         GeneratePrimarySelections();
         GenerateSecondarySelections();
         FindCurrentSelections(item);
         // Created last, after both lists and the current selections exist, since PortsChanged
         // searches those lists.
         m_portsUpdater = SingleUpdater.Create(m_node.PortManagement, Timeout.InfiniteTimeSpan, PortsChanged); 
         m_portsUpdater.CallbackData = CallbackData.AllReturned;
         m_node.CanWriteRefreshed += CanWriteRefreshed;
      }

      private void PortsChanged(Datum<FullPortArrangement> arg1, UpdateInfo arg2)
      {
         // Only changes that move a device onto or off this port number matter, whether as the
         // original or the new port.
         var needsUpdate =
            arg1.Value.Changes.Any( x => ( x.OriginalPort == m_item.PortNumber ) || ( x.NewPort == m_item.PortNumber ) );
         if( needsUpdate )
         {
            var primaryScaledValue = m_item.Manager.Parameters.Items[ m_item.FirstParameterNumber ].ScaledValue;
            // Selections are re-read from the device parameters rather than from the old selection
            // objects; Find yields null if no entry matches.
            m_primarySelection = PrimaryPortSelections.Find( x => x.Value == primaryScaledValue.Data.Value.GetUIntToWrite() );
            var parameterNumber = m_item.SecondParameterNumber;
            if( parameterNumber != 0 )
            {
               var secondaryScaledValue = m_item.Manager.Parameters.Items[ parameterNumber ].ScaledValue;
               var secondarySelection = SecondaryPortSelections.FirstOrDefault( x => x.Value == secondaryScaledValue.Data.Value.GetUIntToWrite() );
               // A missing secondary match means the list was built for a different primary value,
               // so the list is regenerated and searched again with the value captured beforehand.
               if( secondarySelection.IsNull() )
               {
                  var previousValue = secondaryScaledValue.Data.Value.GetUIntToWrite();
                  GenerateSecondarySelections();
                  m_secondarySelection = SecondaryPortSelections.Find( x => x.Value == previousValue );
               }
               else
               {
                  m_secondarySelection = secondarySelection;
               }
            }
            else
            {
               // With no secondary parameter, regenerating still yields an empty list and raises
               // the label and list notifications.
               GenerateSecondarySelections();
            }
            RaisePropertyChanged( nameof( PrimaryPortSelection ) );
            RaisePropertyChanged( nameof( SecondaryPortSelection ) );
            RaisePropertyChanged( nameof( IsOnlineDatabaseMissing ) );
         }
      }

      public bool ConfirmAndValidate(IDynamicPeripheralSelection value, bool isPrimary )
      {
         // The candidate arrangement is built exactly as a write would build it, so the validation
         // sees the same port map.
         var requestedId = isPrimary ? GetPrimaryId(value) : GetSecondaryId(value.Value);
         var arrangement = GetArrangement(requestedId);
         var result = m_node.PortManagement.Validate(arrangement);
         // Only validations that report side effects ask the user; a change without side effects
         // is accepted at once.
         if (result.SideEffects.Count > 0)
         {
            var request = new ImageStringMessage(result.MainChangeDescription,
               result.GetConfirmationMessage(), MessageInputButtonData.GetOkCancel());

            if (!m_node.UserConfirmation.RequestInput(request))
            {
               return true;
            }
            // When the user answers, the change proceeds only on OK.
            return request.Response == MessageInputButtons.OK;
         }
         return true;
      }
      #endregion Constructor

      #region primary selections
      private void GeneratePrimarySelections()
      {
         // A fresh list replaces the old one, so bindings see a new instance and old selection
         // objects are dropped.
         PrimaryPortSelections = new List<IDynamicPeripheralSelection>();
         foreach (var enumerationItem in GetPrimarySelectionEnumeration())
         {
            var data = FindDataBasedOnPrimaryPort(enumerationItem.Key);
            var requestedId = GetRequestedId(data);
            // A choice is read-only when no database id resolves for it, except key 0, which is
            // never read-only; for example, key 3 with no installed database gets the flag and key
            // 0 does not.
            PrimaryPortSelections.Add(new DpiDynamicPeripheralSelection(enumerationItem.Key, m_item.FirstParameterNumber, enumerationItem.Value, (requestedId.IsNull() && (enumerationItem.Key != 0))));
         }
      }

      private DynamicPeripheralDefinitionItemMappingTableData FindDataBasedOnPrimaryPort(uint value )
      {
         // First throws if no mapping row has this primary value, so every enumeration key needs a
         // matching row.
         return m_item.MappingData.First(x => x.FirstSelectionParameterValue == value);
      }

      private DynamicPeripheralDefinitionItemMappingTableData FindPrimaryPortMapping(IDynamicPeripheralSelection value)
      {
         return m_item.MappingData.First(x => x.FirstSelectionParameterValue == PrimaryPortSelection.Value && x.SecondSelectionParameterValue == value.Value);
      }

      private bool CheckPrimaryPortValid(IDynamicPeripheralSelection value, out object error)
      {
         // The database check runs before node validation, so an offline choice with no database
         // reports that error instead.
         if (!IsDatabaseInstalled(out error, value))
         {
            return false;
         }
         if (!ValidateValueChange(value, true, out error))
         {
            return false;
         }
         return true;
      }

      private DpiId GetPrimaryId(IDynamicPeripheralSelection value, bool getIdEvenIfNoDb = false)
      {
         var data = FindDataBasedOnPrimaryPort(value.Value);
         // With getIdEvenIfNoDb set, a missing database still yields a built id, so validation can
         // proceed.
         return GetRequestedId(data, getIdEvenIfNoDb);
      }

      private ReadOnlyCollection<KeyValuePair<byte, string>> GetPrimarySelectionEnumeration()
      {
         // The cast requires the first parameter to be an enumerated parameter; keys are the byte
         // values written to it.
         return ((IDpiBasicParameterItemEnum)((IDpiModuleData)m_item.Manager).Parameters.Items[m_item.FirstParameterNumber]).EnumValues.ToList().AsReadOnly();
      }

      #endregion primary selections

      #region secondary selections
      private void GenerateSecondarySelections()
      {
         SecondaryPortSelections = new List<IDynamicPeripheralSelection>();
         var secondParameter = m_item.SecondParameterNumber;
         // Without a second parameter the list stays empty.
         if (secondParameter != 0)
         {
            foreach (var enumerationItem in GetSecondarySelectionEnumeration(secondParameter))
            {
               var data = FindDataBasedOnSecondaryPort(enumerationItem.Key );
               var requestedId = GetRequestedId(data);
               SecondaryPortSelections.Add(new DpiDynamicPeripheralSelection(enumerationItem.Key, m_item.SecondParameterNumber, enumerationItem.Value, (requestedId.IsNull() && (enumerationItem.Key != 0))));
            }
         }
         RaisePropertyChanged(nameof(SecondaryPortLabel));
         RaisePropertyChanged(nameof(SecondaryPortSelections));
      }
      private DynamicPeripheralDefinitionItemMappingTableData FindDataBasedOnSecondaryPort( uint secondParameterValue )
      {
         var primaryScaledValue = ((IDpiModuleData)m_item.Manager).Parameters.Items[m_item.FirstParameterNumber].ScaledValue;
         // Rows are matched on both the primary parameter's current device value and the requested
         // secondary value; First throws if no row has that pair.
         return m_item.MappingData.First(x => x.FirstSelectionParameterValue == primaryScaledValue.Data.Value.GetUIntToWrite() && 
         x.SecondSelectionParameterValue == secondParameterValue);
      }

      private DynamicPeripheralDefinitionItemMappingTableData FindSecondaryPortMapping(IDynamicPeripheralSelection value)
      {
         return m_item.MappingData.First(x => x.FirstSelectionParameterValue == value.Value);
      }

      private bool CheckSecondaryPortValid(IDynamicPeripheralSelection value, out object error)
      {
         if (!IsDatabaseInstalled(out error, value))
         {
            return false;
         }
         if (!ValidateValueChange(value, false, out error))
         {
            return false;
         }
         return true;
      }

      private DpiId GetSecondaryId( uint value, bool getIdEvenIfNoDb = false )
      {
         var data = FindDataBasedOnSecondaryPort( value );
         return GetRequestedId( data, getIdEvenIfNoDb);
      }

      /// <summary>
      /// Like the primary enumeration, this requires an enumerated parameter at the given number.
      /// </summary>
      private ReadOnlyCollection<KeyValuePair<byte, string>> GetSecondarySelectionEnumeration( ushort secondParameter )
      {
         return ((IDpiBasicParameterItemEnum)((IDpiModuleData)m_item.Manager).Parameters.Items[ secondParameter ]).EnumValues.ToList().AsReadOnly();
      }

      #endregion secondary selections

      #region port management

      private void TryWriteDynamicPortWrite(DpiId requestedId)
      {
         // A null id is written only when the primary value is 0, which removes this port's entry
         // from the arrangement.
         if( requestedId.IsNotNull( ) || PrimaryPortSelection.Value == 0u )
         {
            var arrangement = GetArrangement(requestedId);

            // The write is started without awaiting; results come back through the port updater
            // and PortsChanged.
            m_node.PortManagement.WriteAsync(arrangement);
         }
      }

      private FullPortArrangement GetArrangement(DpiId requestedId)
      {
         // A copy of the current port map is changed, leaving the node's data untouched until the
         // write.
         var ports = new Dictionary<byte, DraroVioId>(m_node.PortManagement.Data.Value.Ports);
         // This port is always cleared first, so a null id leaves it empty; for example, ports {1:
         // A, 2: B} with port 2 and a null id become {1: A}.
         ports.Remove(m_item.PortNumber);
         if (requestedId.IsNotNull())
         {
            // The new id keeps the requested family, config and custom codes and versions, with
            // the brand set to AB.
            var newId = new DpiId(requestedId.NormalVersion, DraroVioBrandCode.AB, ((DraroVioId)requestedId).FamilyCode, ((DraroVioId)requestedId).ConfigCode, ((DraroVioId)requestedId).CustomCode, requestedId.CustomVersion);
            ports.Add(m_item.PortNumber, newId);
         }
         // Primary and connected ports are carried over unchanged from the current arrangement.
         return new FullPortArrangement(ports, m_node.PortManagement.Data.Value.PrimaryPort, m_node.PortManagement.Data.Value.ConnectedPort);
      }

      #endregion port management

      #region find current selections

      private void FindCurrentSelections( IDpiDynamicPeripheralItem item )
      {
         var primaryScaledValue = m_item.Manager.Parameters.Items[item.FirstParameterNumber].ScaledValue;
         // Matching is done on the raw value that would be written, not on the displayed
         // enumeration text.
         m_primarySelection = PrimaryPortSelections.Find( x => x.Value == primaryScaledValue.Data.Value.GetUIntToWrite() );
         var parameterNumber = m_item.SecondParameterNumber;
         if( parameterNumber != 0 )
         {
            var secondaryScaledValue = m_item.Manager.Parameters.Items[ parameterNumber ].ScaledValue;
            m_secondarySelection = SecondaryPortSelections.Find( x => x.Value == secondaryScaledValue.Data.Value.GetUIntToWrite() );
         }
      }

      #endregion find current selections

      private DpiSiId GetRequestedId(DynamicPeripheralDefinitionItemMappingTableData data, bool getIdEvenIfNoDb = false)
      {
         // The search key uses version 0 and custom code 0, so a matching database of any version
         // can be found.
         var id = new DpiId( Math2.Version0, DraroVioBrandCode.AB, data.FamilyCode, data.ConfigCode, 0, Math2.Version0);
         // Only the first configuration match is used; its second item is the resulting id, or
         // null when nothing matches.
         var siId = DpiId.GetAllDatabasesInConfigForId(DatabasesV2.DefaultSearcher, m_node.PrimaryModule.ModuleId, id, DpiIdType.Unspecified).FirstOrDefault()?.Item2;
         if (siId.IsNull() && getIdEvenIfNoDb)
         {
            siId = new DpiSiId(id, m_node.PrimaryModule.ModuleId);
         }
         return siId;
      }

      private bool IsDatabaseInstalled(out object error, IDynamicPeripheralSelection data)
      {
         // Only the offline, read-only case fails; online, a missing database is reported through
         // IsOnlineDatabaseMissing instead.
         if (m_connection.IsOffline() && data.IsReadOnly)
         {
            error = new Result("Database is not installed", Resources.NoDatabase_Header, Resources.NoDatabase_Message);
            return false;
         }
         error = null;
         return true;
      }

      private bool ValidateValueChange(IDynamicPeripheralSelection data, bool isPrimary, out object error)
      {
         // Ids are built even without a database, so the node checks the arrangement itself rather
         // than only checking that a database exists.
         var requestedId = isPrimary ? GetPrimaryId(data, true): GetSecondaryId(data.Value, true);
         var arrangement = GetArrangement(requestedId);
         var validateResponse = m_node.Validate(m_node.PortManagement, arrangement);
         if (!validateResponse.Result.IsSuccess())
         {
            error = validateResponse.Result;
            return false;
         }
         error = null;
         return true;
      }

      private void DatabasesV2_DatabasesUpdated(object sender, EventArgs e)
      {
         // Read-only flags depend on which databases are installed, so both lists are rebuilt,
         // primary first.
         GeneratePrimarySelections();
         GenerateSecondarySelections();
         m_modelChangedEventArgs.Invoke(this, e);
      }

      private void CanWriteRefreshed(object sender, EventArgs e)
      {
         RaisePropertyChanged(nameof(CanPortChangeType));
      }

      public void RetrieveFromSourceObject()
      {
      }

      public void UpdateToSourceObject()
      {
      }

      /// <summary>
      /// Subscriptions go through the weak event rather than a normal delegate field.
      /// </summary>
      public event EventHandler<EventArgs> ModelChanged
      {
         add
         {
            m_modelChangedEventArgs.Add(value);
         }
         remove
         {
            m_modelChangedEventArgs.Remove(value);
         }
      }

      public void Dispose()
      {
         // DatabasesUpdated is static, so this handler has to be removed here.
         DatabasesV2.DatabasesUpdated -= DatabasesV2_DatabasesUpdated;
         m_node.CanWriteRefreshed -= CanWriteRefreshed;
         m_portsUpdater.Close();
      }
   }
}
