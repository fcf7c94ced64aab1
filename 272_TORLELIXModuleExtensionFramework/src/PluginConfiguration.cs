/*
 * Tracks which plugin modules sit in a device's hardware slots and mirrors each change into the
 * active device configuration's CIP objects. PluginConfiguration builds a catalog of supported
 * modules from ModuleExtensionManager when constructed. It keeps a per-slot list sized from the
 * active device's slot count. On add or remove, it writes the module identity and revision into
 * the host or safety plugin CIP file, chosen by the slot's type, and then marks the working
 * configuration dirty. LoadPluginConfguration rebuilds the slot list by reading module IDs back
 * from those files, and debounce values are read and written per terminal through fixed
 * terminal-to-offset maps. PluginModule is the per-slot copy of a catalog entry;
 * PluginDefinitionRes looks up string resources, and PluginViewInfo pairs a slot index with a
 * module and a view creator.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;

using TORLELIX.ExtensionModules;
using TORLELIX.Logger;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ModelInterface.Module;
using TORLELIX.ModuleExtensionInterface;
using TORLELIX.ServicesProvider;
using TORLELIX.Utility;

namespace TORLELIX.ModuleExtensionFramework
{
    #region PluginConfiguration

    /// <summary>
    /// The implementation of the plugin configuration.
    /// </summary>
    public class PluginConfiguration : IPluginConfiguration
    {
        #region Constants
        /// <summary>
        /// The slot index of a host plugin module.
        /// </summary>
        private const int HostPluginSlot = 0;
        /// <summary>
        /// The slot index of a safety plugin module.
        /// </summary>
        private const int SafetyPluginSlot = 1;
        #endregion
        #region Properties
        /// <summary>
        /// Created on first read and cached in the static logger_, so every PluginConfiguration
        /// instance shares one logger. GetCurrentMethod runs inside this getter, so DeclaringType
        /// is PluginConfiguration and the logger is named after that class.
        /// </summary>
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        protected static GSRLogger Logger
        {
            get
            {
                if (logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }
        #endregion

        #region Members
        /// <summary>
        /// Logger for all Plugin-related classes. These should not contain logging informaiton on their own.
        /// </summary>
        private static GSRLogger logger_;
        /// <summary>
        /// The supported plugin modules.
        /// </summary>
        private Dictionary<UInt16, IModule> supportedModules_;
        /// <summary>
        /// Current plugin modules installed in this device.
        /// </summary>
        private List<IModule> currentModules_;
        /// <summary>
        /// Maps a host terminal number (0 to 7) to the CIP field offset of its debounce value in
        /// the host plugin file; filled by InitDebounceValueFieldOffsetMaps and handed out by
        /// GetPluginDebounceValueMap.
        /// </summary>
        private Dictionary<Byte, Int32> hostDebouceValueFieldOffsetMap_;
        /// <summary>
        /// Same role as the host map, but for the safety plugin file and covering terminals 0 to 3
        /// only; any other terminal number makes the debounce getter and setter throw for a safety
        /// slot.
        /// </summary>
        private Dictionary<Byte, Int32> safetyDebouceValueFieldOffsetMap_;
        #endregion

        #region Constructor
        /// <summary>
        /// Create a plugin configuration
        /// </summary>
        public PluginConfiguration( )
        {
            // Only the supported-module catalog and the debounce maps are built here; the slot
            // list waits until first use because its size comes from the active device
            // configuration.
            Init( );
        }
        #endregion

        #region Internal properties
        /// <summary>
        /// Get the Active Device configuration
        /// </summary>
        private IDeviceConfiguration ActiveDeviceConfig
        {
            get
            {
                // The service is looked up on every read, so everything that goes through this
                // property follows whichever device configuration is active at the moment of the
                // call; null comes back only when no IDeviceDataManager is provided.
                IDeviceDataManager deviceManager =
                    GsrServicesProvider.Instance.GetServiceProvider( typeof( IDeviceDataManager ) ) as IDeviceDataManager;

                if( deviceManager != null )
                {
                    return deviceManager.ActiveDeviceConfiguration;
                }
                return null;
            }
        }

        /// <summary>
        /// All supported plugin modules.
        /// </summary>
        private Dictionary<UInt16, IModule> SupportedModules
        {
            get
            {
                // Created lazily so the property never returns null; Init clears and then fills
                // it.
                if( supportedModules_ == null )
                {
                    supportedModules_ = new Dictionary<UInt16, IModule>( );
                }
                return supportedModules_;
            }
        }

        /// <summary>
        /// Current plugin modules installed in this device.
        /// </summary>
        private List<IModule> CurrentModules
        {
            get
            {
                if( currentModules_ == null )
                {
                    // Read only when the list is first built, so the list length matches the
                    // device that is active at that moment; after Clear, the next read builds the
                    // list again for the device active then.
                    int slotCount = ActiveDeviceConfig.MetaData.SlotCount;

                    // Every slot starts as null, meaning empty; with SlotCount 2 the list is
                    // {null, null} and the valid indexes are 0 and 1.
                    currentModules_ = new List<IModule>( new IModule[ slotCount ] );
                }
                return currentModules_;
            }
        }

        /// <summary>
        /// Get the host plugin file.
        /// </summary>
        private ICIPFile CIPHostPlugin
        {
            get
            {
                // Fetched from the active configuration on each read rather than cached; an object
                // that is missing or is not an ICIPFile is logged and turned into an exception,
                // which aborts the save or debounce call that needed it.
                ICIPFile plugin_host = this.ActiveDeviceConfig.GetCIPObj( CIPDefConsts.CIP_PluginHostFile ) as ICIPFile;

                if( plugin_host != null )
                {
                    return plugin_host;
                }
                else
                {
                    string errorMessage = "Can't create Host plugin file object.";
                    Logger.Error( errorMessage );
                    throw new Exception( errorMessage );
                }
            }
        }

        /// <summary>
        /// Get the safety plugin file.
        /// </summary>
        public ICIPSafetyConfigFile CIPSafetyPlugin
        {
            get
            {
                // Looked up under the CIP_PluginFileA key and must be an ICIPSafetyConfigFile;
                // otherwise the error is logged and thrown.
                ICIPSafetyConfigFile safety_plugin = ActiveDeviceConfig.GetCIPObj( CIPDefConsts.CIP_PluginFileA ) as ICIPSafetyConfigFile;

                if( safety_plugin != null )
                {
                    return safety_plugin;
                }
                else
                {
                    string errorMessage = "Can't create Safety plugin file object.";
                    Logger.Error( errorMessage );
                    throw new Exception( errorMessage );
                }
            }
        }
        #endregion

        #region Public Methods


        /// <summary>
        /// Get the supported modules from the specified hardware slot.
        /// </summary>
        /// <param name="slotIndex">The specified hardware slot.</param>
        /// <returns>The supported modules.</returns>
        public List<IModule> GetSupportedModules( int slotIndex )
        {
            // SupportedSlots holds one-based slot numbers while slotIndex is zero-based, hence the
            // +1: slotIndex 0 returns the catalog modules whose SupportedSlots contain 1.
            return SupportedModules.Values.Where( module => module.SupportedSlots.Contains( slotIndex + 1 ) ).ToList( );
        }

        /// <summary>
        /// Get a supported module by its module id.
        /// </summary>
        /// <param name="moduleId">The module id.</param>
        /// <returns>The supported module, or null if there is none.</returns>
        public IModule GetSupportedModule( UInt16 moduleId )
        {
            // Searches each value's Identity.ModuleID instead of indexing the dictionary; because
            // Init keys every entry by that same ID, the result matches a key lookup, and null
            // comes back when nothing matches.
            foreach( KeyValuePair<UInt16, IModule> pair in SupportedModules )
            {
                if( pair.Value.Identity.ModuleID == moduleId )
                {
                    return pair.Value;
                }
            }
            return null;
        }


        /// <summary>
        /// Get the plugin module
        /// </summary>
        /// <param name="slotIndex">The slot plugin located</param>
        /// <returns>The plugin object</returns>
        public IModule GetModule( int slotIndex )
        {
            // An empty slot returns null without error; only an index outside 0..SlotCount-1
            // throws, and that exception is logged at debug level and rethrown unchanged.
            try
            {
                return CurrentModules[ slotIndex ];
            }
            catch
            {
                Logger.DebugFormat( "Module {0} is not existing", slotIndex );
                throw;
            }
        }

        /// <summary>
        /// Add/insert a plugin module to a hardware slot.
        /// </summary>
        /// <param name="slotIndex">The hardware slot.</param>
        /// <param name="moduleID">The plugin module to be added/inserted.</param>
        public void AddModule( int slotIndex, UInt16 moduleID )
        {
            // Public adds always raise ModuleAddedEvent; the private overload lets loading from
            // the CIP files skip the event.
            AddModule( slotIndex, moduleID, true );
        }


        /// <summary>
        /// Checks first that the ID is in the supported catalog and then that the slot is empty,
        /// and throws on either failure without changing any slot. The stored module is a fresh
        /// PluginModule copy of the catalog entry, so changes to one slot's module don't reach the
        /// catalog or other slots. Storing it before the event lets handlers already see it through
        /// GetModule, and the CIP write that follows records its identity in the device
        /// configuration.
        /// </summary>
        private void AddModule( int slotIndex, UInt16 moduleID, Boolean triggerEvent )
        {
            if( !SupportedModules.ContainsKey( moduleID ) )
            {
                string errorMessage = string.Format( "The module which id {0} is not supported.", moduleID );
                Logger.Error( errorMessage );
                throw new Exception( errorMessage );
            }

            PluginModule module = new PluginModule(SupportedModules[moduleID]);
            Logger.DebugFormat( "Module {0} is added to slot {1}.", module.Identity.CatalogNumber, slotIndex );

            if( CurrentModules[ slotIndex ] == null )
            {
                CurrentModules[ slotIndex ] = module;
                if( triggerEvent )
                {
                    OnAddingModule( slotIndex, module );
                }

                //  Update the related IOs in hard configuration
                UpdatePluginConfiguration( slotIndex );
            }
            else
            {
                string errorMessage = string.Format( "There is already a plugin module in slot {0}", slotIndex );
                Logger.Debug( errorMessage );
                throw new Exception( errorMessage );
            }
        }

        /// <summary>
        /// Remove a plugin module from a hardware slot.
        /// </summary>
        /// <param name="slotIndex">The hardware slot.</param>
        public void RemoveModule( int slotIndex )
        {
            // Removing from an empty slot does nothing: no event, no CIP write and no dirty flag.
            // Otherwise ClearModule empties the slot and raises ModuleRemovedEvent, and the save
            // then finds the slot null and writes zeros into its identity fields.
            if( CurrentModules[ slotIndex ] != null )
            {
                ClearModule( slotIndex );

                //  Update the related IOs in hard configuration
                UpdatePluginConfiguration( slotIndex );
            }
        }

        /// <summary>
        /// Check if can add modules based on the max number limition in one controller
        /// </summary>
        /// <param name="module">the module will be added</param>
        /// <returns>true for able to add, false for not</returns>
        public Boolean CheckMaxNumOfModule( IModule module )
        {

            // A null module throws here rather than returning false.
            if( module == null )
            {
                throw( new Exception( "The module is null." ) );
            }
            // A null limit means the module may be fitted any number of times, so the slot scan is
            // skipped.
            if( module.MaxNumInController == null )
            {
                return true;//has no max limition
            }

            int fittedCount = 0;
            // This counts modules already fitted that are equal to the one given, comparing module
            // ID and revision. A module that is not yet fitted gives a count that excludes itself,
            // so with a limit of 2 and two already fitted, fittedCount is 2 and the check fails.
            for( int i = 0; i < ActiveDeviceConfig.MetaData.SlotCount; ++i )
            {
                // Equals here is PluginModule.Equals on the fitted copy, which is false unless the
                // argument's runtime type is exactly PluginModule, so a module of any other
                // IModule type is never counted.
                if(CurrentModules[i]!=null && CurrentModules[i].Equals(module) )
                    ++fittedCount;
            }

            // A count that has already reached the limit fails.
            if (fittedCount >= module.MaxNumInController.Value)
                return false;

            return true;
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Clear the plugin
        /// </summary>
        /// <param name="slotIndex">The slot plugin located</param>
        private void ClearModule( int slotIndex )
        {
            // Unlike RemoveModule, this writes nothing to the CIP file. The slot is nulled before
            // ModuleRemovedEvent is raised, so handlers already see it empty.
            if( CurrentModules[ slotIndex ] != null )
            {
                Logger.DebugFormat( "Module {0} in slot {1} is removed.", CurrentModules[ slotIndex ].Identity.CatalogNumber, slotIndex );
                CurrentModules[ slotIndex ] = null;
                OnRemovingModule( slotIndex );
            }
        }
        #endregion

        /// <summary>
        /// Drops the slot list without raising removal events, touching the CIP files or setting
        /// the dirty flag; the next CurrentModules read builds a fresh, all-empty list sized for
        /// the device active then.
        /// </summary>
        public void Clear( )
        {
            currentModules_ = null;
        }
        #region Events

        /// <summary>
        /// Event notifying a plugin module has been added.
        /// </summary>
        public event EventHandler<PluginEventArgs> ModuleAddedEvent;

        /// <summary>
        /// Event notifying a plugin module has been removed.
        /// </summary>
        public event EventHandler<PluginEventArgs> ModuleRemovedEvent;
        #endregion

        #region Init

        /// <summary>
        /// Initialize the plugin configuration.
        /// </summary>
        private void Init( )
        {
            SupportedModules.Clear( );

            try
            {
                // Only entries whose runtime type is PluginModule enter the catalog, keyed by
                // module ID. Dictionary.Add throws on a duplicate ID, and any exception here, that
                // one included, empties the whole catalog and is logged only at debug level.
                // Construction then still succeeds with no supported modules, and every later
                // AddModule fails its support check.
                foreach( IModule module in ModuleExtensionManager.GetModules( ) )
                {
                    PluginModule plugin = module as PluginModule;

                    if( plugin != null )
                    {
                        SupportedModules.Add( module.Identity.ModuleID, plugin );
                    }
                }
            }
            catch( Exception ex )
            {
                SupportedModules.Clear( );

                string errorMessage = string.Format( "Create module exception: {0}", ex.Message );
                Logger.Debug( errorMessage );
            }


            // Runs even when loading the catalog failed, so debounce access does not depend on the
            // catalog.
            InitDebounceValueFieldOffsetMaps( );
        }

        /// <summary>
        /// Keys are terminal numbers as passed to Get/SetDebounceValue, and values are field
        /// offsets into the matching CIP plugin file; a terminal number absent from a map is
        /// rejected with an exception rather than mapped to a nearby field.
        /// </summary>
        private void InitDebounceValueFieldOffsetMaps( )
        {
            //---------------------------------
            // Host Plugin         Terminal  
            //---------------------------------
            // PluginHost_DebounceValue1:0  
            // PluginHost_DebounceValue2:1   
            // PluginHost_DebounceValue3:2   
            // PluginHost_DebounceValue4:3   
            // PluginHost_DebounceValue5:4   
            // PluginHost_DebounceValue6:5   
            // PluginHost_DebounceValue7:6   
            // PluginHost_DebounceValue8:7  

            hostDebouceValueFieldOffsetMap_ = new Dictionary<Byte, Int32>( )
            {
                { 0,   PluginHostConsts.PluginHost_DebounceValue1},
                { 1,   PluginHostConsts.PluginHost_DebounceValue2},
                { 2,   PluginHostConsts.PluginHost_DebounceValue3},
                { 3,   PluginHostConsts.PluginHost_DebounceValue4},
                { 4,   PluginHostConsts.PluginHost_DebounceValue5},
                { 5,   PluginHostConsts.PluginHost_DebounceValue6},
                { 6,   PluginHostConsts.PluginHost_DebounceValue7},
                { 7,   PluginHostConsts.PluginHost_DebounceValue8}
            };


            //---------------------------------
            // Safety Plugin         Terminal  
            //---------------------------------
            // PluginSafetyA_DebounceValue1 : 0       
            // PluginSafetyA_DebounceValue2 : 1       
            // PluginSafetyA_DebounceValue3 : 2       
            // PluginSafetyA_DebounceValue4 : 3    
            safetyDebouceValueFieldOffsetMap_ = new Dictionary<Byte, Int32>( )
            {
                { 0,   PluginSafetyConsts.PluginSafetyA_DebounceValue1},
                { 1,   PluginSafetyConsts.PluginSafetyA_DebounceValue2},
                { 2,   PluginSafetyConsts.PluginSafetyA_DebounceValue3},
                { 3,   PluginSafetyConsts.PluginSafetyA_DebounceValue4}
            };

        }
        #endregion

        /// <summary>
        /// Takes the standard event-handler signature so it can be attached to an event; sender and
        /// e are not used.
        /// </summary>
        public void LoadPluginConfguration( Object sender, EventArgs e )
        {
            OnLoadPluginConfguration( );
        }

        private void OnLoadPluginConfguration( )
        {
            // Slots are emptied directly rather than through ClearModule, so no ModuleRemovedEvent
            // is raised and nothing is written to the CIP files before they are read back. Reading
            // CurrentModules here also builds the list if Clear left it null.
            for( int i = 0; i < ActiveDeviceConfig.MetaData.SlotCount; ++i )
            {
                CurrentModules[ i ] = null;
            }

            InitPluginModules( );
        }
        #region Private Methods

        /// <summary>
        /// Init plugin modules from CIP file, which includes host plugin module and safety plugin module.
        /// </summary>
        private void InitPluginModules( )
        {
            ushort moduleId = 0;

            // Walks every slot listed in the metadata and reads the module ID stored in the CIP
            // file for that slot's type; an ID equal to the default marks the slot as empty, and
            // the slot stays null.
            foreach( PluginSlotInfo slotInfo in ActiveDeviceConfig.MetaData.Slots )
            {
                switch( slotInfo.SlotType )
                {
                    //host plugin module
                    case DeviceSlotType.Host:
                        moduleId = GetPluginModuleIdFromCipFile( CIPHostPlugin, PluginHostConsts.PluginHost_ModuleID );
                        break;
                    //Safety plugin module
                    case DeviceSlotType.Safety:
                        moduleId = GetPluginModuleIdFromCipFile( CIPSafetyPlugin, PluginSafetyConsts.PluginSafetyA_ModuleID );
                        break;
                }

                if( moduleId != PluginDefConsts.DefaultModuleIdFromCipFile )
                {
                    // Passing false suppresses ModuleAddedEvent, but AddModule still runs
                    // UpdatePluginConfiguration, which writes the same identity back and sets
                    // IsWorkingConfigDirty. An ID missing from the catalog throws here and stops
                    // the remaining slots from loading.
                    AddModule( slotInfo.Index, moduleId, false );
                }
            }
        }

        /// <summary>
        /// Serves both files; the safety file is passed in as an ICIPFile.
        /// </summary>
        private UInt16 GetPluginModuleIdFromCipFile( ICIPFile cipFile, Int32 moduleIdOffset )
        {
            ICIPField cipField = cipFile.GetField( moduleIdOffset );

            // BitConverter reads the first two bytes of the field in the machine's byte order; on
            // a little-endian machine the buffer {0x05, 0x00} yields 5. A buffer shorter than two
            // bytes throws.
            return BitConverter.ToUInt16( cipField.GetBuffer( ), 0 );
        }

        #region Update
        private void UpdatePluginConfiguration( int slotIndex )
        {
            // The slot's type, not its index, picks which file is rewritten. Both save methods
            // rebuild all five identity fields from the slot list, so one call covers adds and
            // removals alike. Other slot types write nothing but still mark the configuration
            // dirty.
            switch( ActiveDeviceConfig.MetaData.Slots[ slotIndex ].SlotType )
            {
                //host plugin module
                case DeviceSlotType.Host:
                    SaveHostPlugin( );
                    break;

                //Safety plugin module
                case DeviceSlotType.Safety:
                    SaveSafetyPlugin( );
                    break;
            }

            //  Make the device modified
            ActiveDeviceConfig.IsWorkingConfigDirty = true;
        }
        #endregion
        #endregion
        #region Debounce Value
        /// <summary>
        /// The slot's type picks both the CIP file and the terminal map, so a slot that is neither
        /// Host nor Safety throws before the terminal is checked. The value is stored as decimal
        /// text in the field's DataType.Value; for example, 250 becomes "250".
        /// </summary>
        public void SetDebounceValue( Int32 slotIndex, Byte terminalNumber, UInt16 debounceValue )
        {
            ICIPFile plugCipFile = GetPluginCIPFile( slotIndex );
            Dictionary<Byte, Int32> debounceValueMap = GetPluginDebounceValueMap( slotIndex );

            if( !debounceValueMap.ContainsKey( terminalNumber ) )
            {
                string errorMessage = string.Format( "Unsupported Terminal Number:{0}, in Slot:{1}", terminalNumber, slotIndex );
                Logger.Error( errorMessage );
                throw new Exception( errorMessage );
            }

            ICIPField debFieldValue = plugCipFile.GetField( debounceValueMap[ terminalNumber ] );

            if( debFieldValue == null )
            {
                string errorMessage = string.Format( "Failed to find such CipField for debounce value. Slot:{0}, terminal:{1}", slotIndex, terminalNumber );
                Logger.Error( errorMessage );
                throw new Exception( errorMessage );
            }

            debFieldValue.DataType.Value = debounceValue.ToString( );
        }

        /// <summary>
        /// Uses the same lookups and error paths as SetDebounceValue, then parses the stored text
        /// back into a UInt16 with ConvertUtil.StringToNumber.
        /// </summary>
        public UInt16 GetDebounceValue( Int32 slotIndex, Byte terminalNumber )
        {
            ICIPFile plugCipFile = GetPluginCIPFile( slotIndex );
            Dictionary<Byte, Int32> debounceValueMap = GetPluginDebounceValueMap( slotIndex );

            if( !debounceValueMap.ContainsKey( terminalNumber ) )
            {
                string errorMessage = string.Format( "Unsupported Terminal Number:{0}, in Slot:{1}", terminalNumber, slotIndex );
                Logger.Error( errorMessage );
                throw new Exception( errorMessage );
            }

            UInt16 debounceValue;
            ICIPField debFieldValue = plugCipFile.GetField( debounceValueMap[ terminalNumber ] );

            if( debFieldValue == null )
            {
                string errorMessage = string.Format( "Failed to find such CipField for debounce value. Slot:{0}, terminal:{1}", slotIndex, terminalNumber );
                Logger.Error( errorMessage );
                throw new Exception( errorMessage );
            }

            ConvertUtil.StringToNumber( debFieldValue.DataType.Value, out debounceValue );
            return debounceValue;
        }

        /// <summary>
        /// Shared by both debounce methods. GetPluginDebounceValueMap uses the same switch on slot
        /// type, so for a given slot the file and the terminal map always belong together.
        /// </summary>
        private ICIPFile GetPluginCIPFile( Int32 slotIndex )
        {
            ICIPFile pluginFile;

            switch( ActiveDeviceConfig.MetaData.Slots[ slotIndex ].SlotType )
            {
                //host plugin module
                case DeviceSlotType.Host:
                    pluginFile = CIPHostPlugin;
                    break;

                //Safety plugin module
                case DeviceSlotType.Safety:
                    pluginFile = CIPSafetyPlugin;
                    break;

                default:
                    string errorMessage = string.Format( "Unsupported Slot Index:{0}", slotIndex );
                    Logger.Error( errorMessage );
                    throw new Exception( errorMessage );
            }
            return pluginFile;
        }

        /// <summary>
        /// Returns the map instance itself, not a copy, so the debounce methods only read from it.
        /// </summary>
        private Dictionary<Byte, Int32> GetPluginDebounceValueMap( Int32 slotIndex )
        {
            Dictionary<Byte, Int32> debounceValueMap;
            switch( ActiveDeviceConfig.MetaData.Slots[ slotIndex ].SlotType )
            {
                //host plugin module
                case DeviceSlotType.Host:
                    debounceValueMap = hostDebouceValueFieldOffsetMap_;
                    break;

                //Safety plugin module
                case DeviceSlotType.Safety:
                    debounceValueMap = safetyDebouceValueFieldOffsetMap_;
                    break;

                default:
                    string errorMessage = string.Format( "Unsupported Slot Index:{0}", slotIndex );
                    Logger.Error( errorMessage );
                    throw new Exception( errorMessage );
            }

            return debounceValueMap;
        }


        #endregion
        #region Save

        /// <summary>
        /// Reads slot 0 through the field rather than the property. It runs only from
        /// UpdatePluginConfiguration, after AddModule or RemoveModule has already read
        /// CurrentModules, so the list exists. An empty slot leaves every value null, and the
        /// setters then write zeros, which is how a removal is persisted.
        /// </summary>
        private void SaveHostPlugin( )
        {
            UInt16? module_id = null;
            UInt16? vendor_id = null;
            UInt16? product_type_id = null;
            UInt16? product_code = null;
            MajorMinorRevision rev = null;

            if( currentModules_[ 0 ] != null )
            {
                module_id = currentModules_[ 0 ].Identity.ModuleID;
                vendor_id = currentModules_[ 0 ].Identity.VendorID;
                product_type_id = currentModules_[ 0 ].Identity.ProductType;
                product_code = currentModules_[ 0 ].Identity.ProductCode;
                rev = currentModules_[ 0 ].Revision;
            }

            SetPluginFieldValue( CIPHostPlugin, PluginHostConsts.PluginHost_ModuleID, module_id );
            SetPluginFieldValue( CIPHostPlugin, PluginHostConsts.PluginHost_VendorID, vendor_id );
            SetPluginFieldValue( CIPHostPlugin, PluginHostConsts.PluginHost_ProductType, product_type_id );
            SetPluginFieldValue( CIPHostPlugin, PluginHostConsts.PluginHost_ProductCode, product_code );
            SetPluginRevision( CIPHostPlugin, PluginHostConsts.PluginHost_Revision, rev );
        }

        /// <summary>
        /// Same steps as SaveHostPlugin, but for the safety file, and reading the module at index
        /// 1.
        /// </summary>
        private void SaveSafetyPlugin( )
        {
            UInt16? module_id = null;
            UInt16? vendor_id = null;
            UInt16? product_type_id = null;
            UInt16? product_code = null;
            MajorMinorRevision rev = null;

            if( currentModules_[ 1 ] != null )
            {
                module_id = currentModules_[ 1 ].Identity.ModuleID;
                vendor_id = currentModules_[ 1 ].Identity.VendorID;
                product_type_id = currentModules_[ 1 ].Identity.ProductType;
                product_code = currentModules_[ 1 ].Identity.ProductCode;
                rev = currentModules_[ 1 ].Revision;
            }

            SetPluginFieldValue( CIPSafetyPlugin, PluginSafetyConsts.PluginSafetyA_ModuleID, module_id );
            SetPluginFieldValue( CIPSafetyPlugin, PluginSafetyConsts.PluginSafetyA_VendorID, vendor_id );
            SetPluginFieldValue( CIPSafetyPlugin, PluginSafetyConsts.PluginSafetyA_ProductType, product_type_id );
            SetPluginFieldValue( CIPSafetyPlugin, PluginSafetyConsts.PluginSafetyA_ProductCode, product_code );
            SetPluginRevision( CIPSafetyPlugin, PluginSafetyConsts.PluginSafetyA_Revision, rev );
        }

        /// <summary>
        ///  set the value of the field of the plugin. if fieldValue is null, set the value to 0.
        /// </summary>
        /// <param name="file"></param>
        /// <param name="fieldOffset"></param>
        /// <param name="fieldValue"></param>
        private void SetPluginFieldValue( ICIPFile file, Int32 fieldOffset, UInt16? fieldValue )
        {
            // A missing field throws rather than being skipped, so one absent offset stops the
            // rest of a save.
            ICIPField field = file.GetField( fieldOffset );

            if( field != null )
            {
                if( fieldValue == null )
                {
                    fieldValue = 0;
                }
                // GetBytes on a UInt16 yields two bytes in machine order; for example, 513 gives
                // {0x01, 0x02} on a little-endian machine.
                field.SetBuffer( BitConverter.GetBytes( fieldValue.Value ) );
            }
            else
            {
                string message = string.Format( "Failed to find the field of the plugin {0} offset {1}", file.InstanceID, fieldOffset );
                Logger.Error( message );
                throw new Exception( message );
            }
        }

        /// <summary>
        /// set the value of the field of the plugin. if fieldValue is null, set the value to 0.
        /// </summary>
        /// <param name="file"></param>
        /// <param name="fieldOffset"></param>
        /// <param name="fieldValue"></param>
        private void SetPluginRevision( ICIPFile file, Int32 fieldOffset, MajorMinorRevision fieldValue )
        {
            ICIPField field = file.GetField( fieldOffset );

            if( field != null )
            {
                if( fieldValue != null )
                {
                    // Each part is cast to a Byte, so revision 3.12 is written as {3, 12}, and a
                    // part above 255 keeps only its low eight bits.
                    field.SetBuffer( new Byte[ ]{ ( Byte )fieldValue.MajorRev, ( Byte )fieldValue.MinorRev } );
                }
                else
                {
                    field.SetBuffer( BitConverter.GetBytes( 0 ) );
                }
            }
            else
            {
                // Unlike SetPluginFieldValue, this failure is thrown without being logged first.
                throw new Exception( string.Format( "Failed to find the field of the plugin offset {0}", fieldOffset ) );
            }
        }
        #endregion

        #region Events

        private void OnAddingModule( int slotIndex, IModule module )
        {
            if( ModuleAddedEvent != null )
            {
                // SlotIndex is the zero-based list index, and Module is the slot's own copy, the
                // same object that GetModule returns afterwards.
                ModuleAddedEvent( this, new PluginEventArgs( ){ SlotIndex = slotIndex, Module = module } );
            }
        }

        private void OnRemovingModule( int slotIndex )
        {
            if( ModuleRemovedEvent != null )
            {
                // Module is left unset on removal, since the slot has already been nulled.
                ModuleRemovedEvent( this, new PluginEventArgs( ){ SlotIndex = slotIndex } );
            }
        }
        #endregion
    }
    #endregion


    #region PluginModule

    /// <summary>
    /// Every time a plugin module needs to be loaded, which looks for attribute signature and instantiate a certified 
    /// object. So maintaining the state among plugin modules does not making sense. For avoiding this, I define the
    /// plugin module's relationship to PluginConfiguration is USE rather than INHERIT. However, due to old casting
    /// issues, I could not use IXmlParser or ICloneable.
    /// </summary>
    /// 
    public class PluginModule : IModule, IComparable
    {
        #region Constant/fields
        /// <summary>
        /// Backing field for Identity; the getter fills it with an empty ModuleIdentity on first
        /// read, so Identity never returns null, even after null is assigned.
        /// </summary>
        private IModuleIdentity identity_;
        #endregion

        #region Constructor
        /// <summary>
        /// Leaves every member at its default; Identity becomes an empty ModuleIdentity on first
        /// read.
        /// </summary>
        public PluginModule( )
        {
        }

        /// <summary>
        /// Builds the per-slot copy of a catalog module. Identity, revision, slot list, family list
        /// and IO info are newly constructed objects, while the two strings and the nullable limit
        /// are plain values taken as they are. A null source yields the same empty object as the
        /// parameterless constructor.
        /// </summary>
        public PluginModule( IModule src )
        {
            if( src != null )
            {
                identity_ = new ModuleIdentity( src.Identity );

                if( src.Revision != null )
                {
                    this.Revision = new MajorMinorRevision( src.Revision.MajorRev, src.Revision.MinorRev );
                }

                if( src.SupportedSlots != null )
                {
                    this.SupportedSlots = new List<int>( src.SupportedSlots );
                }

                this.IsDefault = src.IsDefault;
                this.MaxNumInController = src.MaxNumInController;

                this.DeviceDetailImage = src.DeviceDetailImage;
                this.HelpTopic = src.HelpTopic;

                if( src.TargetFamily != null )
                {
                    this.TargetFamily = new List<DeviceCatagory>( src.TargetFamily );
                }

                if( src.ModuleIOInfo != null )
                {
                    this.ModuleIOInfo = new ModuleIO( src.ModuleIOInfo );
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Read only field. It is constructed from src members.
        /// </summary>
        public IModuleIdentity Identity
        {
            get
            {
                if( identity_ == null )
                {
                    identity_ = new ModuleIdentity( );
                }
                return identity_;
            }
            set
            {
                identity_ = value;
            }
        }

        /// <summary>
        /// The revision of this Module.
        /// Custom tag：PluginModule_Revision
        /// </summary>
        public MajorMinorRevision Revision
        {
            get;
            set;
        }

        /// <summary>
        /// The slots supported by this Module.
        /// Custom tag：PluginModule_SupportedSlots
        /// </summary>
        public List<int> SupportedSlots
        {
            get;
            set;
        }

        /// <summary>
        /// Whether this Module is the default module.
        /// Custom tag：PluginModule_IsDefault
        /// </summary>
        public Boolean IsDefault
        {
            get;
            set;
        }

        /// <summary>
        /// Get/Set the max number of modules (in a controller) in a device (controller)
        /// Custom Tag:"PluginModule_MaxNumInController"
        /// </summary>
        public Byte? MaxNumInController
        {
            get;
            set;
        }

        /// <summary>
        /// Detailed Module image
        /// Custom tag：PluginModule_DeviceDetailImage
        /// </summary>
        public String DeviceDetailImage
        {
            get;
            set;
        }

        /// <summary>
        /// Help Topic
        /// Custom tag：PluginModule_HelpTopic
        /// </summary>
        public String HelpTopic
        {
            get;
            set;
        }

        /// <summary>
        /// Supported controller families
        /// Custom tag：PluginModule_SupportedFamilies
        /// </summary>
        public List<DeviceCatagory> TargetFamily
        {
            get;
            set;
        }

        /// <summary>
        /// The configuration data for a module.
        /// </summary>
        public Byte[ ] DefaultConfigData
        {
            get;
            set;
        }

        /// <summary>
        /// The configuration data for a module.
        /// </summary>
        public IModuleIO ModuleIOInfo
        {
            get;
            set;
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Object method
        /// </summary>
        /// <returns>Module name</returns>
        public override String ToString( )
        {
            // Modules display by their catalog number.
            return Identity.CatalogNumber;
        }


        /// <summary>
        /// Two modules are equal when both are exactly PluginModule and share module ID and
        /// revision; catalog number and all other fields are ignored. CheckMaxNumOfModule counts
        /// fitted modules with this test.
        /// </summary>
        public override bool Equals( Object src )
        {
            PluginModule module = src as PluginModule;
            if( module == null )
            {
                return false;
            }

            if( src.GetType( ) != typeof( PluginModule ) )
            {
                return false;
            }
            if( Object.ReferenceEquals( this, src ) )
            {
                return true;
            }
            if( module.Identity.ModuleID == this.Identity.ModuleID && module.Revision.Equals( this.Revision ) )
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode( )
        {
            return base.GetHashCode( );
        }

        /// <summary>
        /// Orders by module ID and then by revision through MajorMinorRevision.Compare; for
        /// example, ID 3 sorts before ID 5 whatever their revisions. Returning 1 for a null or
        /// non-PluginModule argument places this instance after it.
        /// </summary>
        public int CompareTo( object src )
        {
            PluginModule module = src as PluginModule;
            if( module == null || module.Identity == null )
            {
                return 1;
            }
            if( src.GetType( ) != typeof( PluginModule ) )
            {
                return 1;
            }
            int ret = this.Identity.ModuleID.CompareTo( module.Identity.ModuleID );
            if( ret != 0 )
            {
                return ret;
            }
            return MajorMinorRevision.Compare( this.Revision, module.Revision );
        }
        #endregion

    }
    #endregion









    /// <summary>
    /// Gives typed access to the PluginDefinitionRes resources embedded in this assembly; the
    /// ResourceManager is created on first use and then cached.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class PluginDefinitionRes {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PluginDefinitionRes() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded resource's full name, or lookups throw
                    // MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TORLELIX.ModuleExtensionFramework.PluginDefinitionRes", typeof(PluginDefinitionRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Null by default, in which case lookups use the current UI culture.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string ModulesCollection {
            get {
                // Returns the string stored under ModulesCollection for the chosen culture, or
                // null when no such key exists.
                return ResourceManager.GetString("ModulesCollection", resourceCulture);
            }
        }
    }







    #region PluginViewInfo

    /// <summary>
    /// Holds what a slot's view needs: the slot index, the module shown there and the creator of
    /// its view. The latter two start as null and are assigned through their setters.
    /// </summary>
    public class PluginViewInfo
    {
        public PluginViewInfo(int slotIndex)
        {
            SlotIndex = slotIndex;
            Module = null;
            ViewCreator = null;
        }

        public int SlotIndex { get; set; }
        public IModule Module { get; set; }
        public PluginViewCreatorBase ViewCreator { get; set; }
    }

    #endregion
}
