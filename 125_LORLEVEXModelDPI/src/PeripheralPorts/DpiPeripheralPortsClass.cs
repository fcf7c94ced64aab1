/*
 * Holds the peripheral-port settings of a drive, which exist only on port 0 and only outside boot
 * mode. The static constructor registers adapters under this class's GUID, alone or paired with
 * the DPI message GUID. Initialize must run before use: it applies any catalog XML override to the
 * definition data, builds the selection lists and one item per port instance, then wires the mask
 * and reference values to readers and writers from the registered factory. After that, rating
 * changes push compatible drivers to every item, while live, language and path lookups are handed
 * on to the items.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Xml;

using LORLEVEX.Model.Core;
using static LORLEVEX.Model.Core.Adapters;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.DPI.RatingTable;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
	internal class DpiPeripheralPortsClass : DpiModuleData, IDpiPeripheralPortsClass
	{
		/// <summary>
		/// Runs once, before the type is first used. Indexer assignment replaces any adapter
		/// already stored under the same key instead of throwing.
		/// </summary>
		static DpiPeripheralPortsClass()
		{
			Adapters.CatalogAdapters[typeof(DpiPeripheralPortsClass)] =
				new PeripheralPortCatalogAdapter();

			Guid ioClass = new Guid( IDpiPeripheralPortsGuid );

			IuxmlAdapters.IudxModuleDataDefinitionAdapters[ioClass] =
				new PeripheralPortsDefinitionIuxmlAdapter();

			// Initialize rebuilds this key from the connection's primary connection type, so the
			// factory registered below is found there only when that type equals the DpiMessage
			// GUID.
			DataToConnectionId definitionSource =
				new DataToConnectionId( ioClass, typeof( DpiMessage ).GUID );

			Adapters.ChangingDataToSourceAdapterFactories[definitionSource] =
				new DpiReadSourceFactory();
			Adapters.DefinitionConnectionAdapters[definitionSource] =
				new PeripheralPortsDefinitionDpiAdapter();

			StdDriveAdapters.ConnectionLangAdapters[definitionSource] =
				new PeripheralPortsLanguageDpiAdapter();

			StdDriveAdapters.IudxLangAdapters[ioClass] =
				new PeripheralPortsLanguageIuxmlAdapter();

			PeripheralPortsLiveIuxmlAdapter liveReadAdapter =
				new PeripheralPortsLiveIuxmlAdapter();

			IuxmlAdapters.IucxModuleDataLiveAdapters[ioClass] =
				liveReadAdapter;

			Adapters.LiveUtilityAdapters[ioClass] =
				new PeripheralPortsLiveUtilityAdapter();
		}

		/// <summary>
		/// Initializes a new <see cref="DpiPeripheralPortsClass"/>.
		/// </summary>
		public DpiPeripheralPortsClass() : base( new Guid(IDpiPeripheralPortsGuid) )
		{
			// Each value object gets this instance as owner. The path strings given here must
			// match the cases in TryGetChangingData, or lookups by path will miss the value.
			m_peripheralPorts = new SortedList<ushort, IDpiPeripheralPortItem>();
			m_logicMaskActive = new DpiMaskActiveValue(
				this, s_LogicMaskPath, Resources.LogicMaskActive );
			m_manualReferenceInfo = new DpiManualReferenceInformationValue( this );
			m_portMaskActive = new DpiMaskActiveValue(
				this, s_PortMaskPath, Resources.PortMaskActive );
			// This literal is repeated in TryGetChangingData and must stay identical to it.
			m_referenceAndFeedbackInfo = new DpiReferenceAndFeedbackValue(
				this, "ReferenceFeedback" );
			m_siReferenceAndFeedbackInfo = new DpiSIReferenceAndFeedbackValue( this );
			m_userSetCommandWrite = new DpiUserSetCommandValue( this );
			m_writeMaskActive = new DpiMaskActiveValue(
				this, s_WriteMaskPath, Resources.WriteMaskActive );
		}

		/// <summary>
		/// Returns null when the database has no record for the id. Returns the stored record
		/// unchanged when the catalog lookup fails or carries no override. Otherwise it returns a
		/// frozen copy with the override XML loaded on top. This repeats the override step of
		/// Initialize for any id, without needing an instance.
		/// </summary>
		static public PeripheralPortsDefinitionData GetCorrectedDefinitionData( DpiId id )
		{
			RecordInfo uploadedInfo;
			if ( !ModuleData.TryGetDatabaseInfo( id, typeof( IDpiPeripheralPortsClass ).GUID, out uploadedInfo ) )
			{
				return null;
			}
			PeripheralPortsDefinitionData uploadedDefData = (PeripheralPortsDefinitionData) uploadedInfo;

			Response<object> catalogResponse = ObjectCatalog.Default.GetCatalogData(
				id, typeof( IDpiPeripheralPortsClass ).GUID );
			if ( !catalogResponse.Result.IsSuccess() )
			{
				return uploadedDefData;
			}
			PeripheralPortCatalogData catalogData = (PeripheralPortCatalogData) catalogResponse.Data;

			if ( catalogData.DatabaseOverride.IsNullOrEmpty() )
			{
				return uploadedDefData;
			}

			using ( XmlReader xmlReader = XmlReader.Create(
				new StringReader( catalogData.DatabaseOverride ) ) )
			using ( XmlReaderEx readerEx = new XmlReaderEx( xmlReader ) )
			{
				// LoadData writes into the unfrozen clone, so the stored record is left as it was.
				// Freezing the clone puts the result back in the read-only state of the record it
				// came from.
				PeripheralPortsDefinitionData fixedDefData =
					(PeripheralPortsDefinitionData) uploadedDefData.CloneUnfrozen();

				PeripheralPortsDefinitionIuxmlAdapter.LoadData(
					readerEx, fixedDefData );

				fixedDefData.Freeze();

				return fixedDefData;
			}
		}

		/// <summary>
		/// When unsupported, returns Version0 before any setup. The port list and both selection
		/// lists then stay empty and no sources are wired.
		/// </summary>
		protected override System.Version Initialize( TaskToken token )
		{
			base.Initialize( token );

			token.Progress.Report( 0.0, Resources.SettingUpPeripheralPorts );
			if ( !this.IsSupported )
			{
				return Math2.Version0;
			}

			((IModuleNode) Owner).RecordCacheAdapters[this.DataGuid] = new PeripheralPortsLiveCacheAdapter( this );
			((IModuleNode) Owner).CompareCacheAdapters[this.DataGuid] = new PeripheralPortsLiveCacheAdapter( this );

			// One adapter instance serves upload and download, and it is registered in all four
			// collections under this class's DataGuid.
			PeripheralPortsUploadDownloadAdapter pportAdapter =
				new PeripheralPortsUploadDownloadAdapter( this );
			this.DeviceInfo.UploadPort.UploadAdapters.Add( pportAdapter );
			this.DeviceInfo.DownloadPort.DownloadAdapters.Add( pportAdapter );
			this.DeviceInfo.UploadPort.AllUploadAdapters.Add( this.DataGuid, pportAdapter );
			this.DeviceInfo.DownloadPort.AllDownloadAdapters.Add( this.DataGuid, pportAdapter );

			// The override must be applied before the loops below, so that selections and port
			// items are built from the corrected definition.
			if ( CatalogData.DatabaseOverride.HasContent() )
			{
				using ( XmlReader xmlReader = XmlReader.Create(
					new StringReader( CatalogData.DatabaseOverride ) ) )
				using ( XmlReaderEx readerEx = new XmlReaderEx( xmlReader ) )
				{
					PeripheralPortsDefinitionData newDefData =
						(PeripheralPortsDefinitionData) DefinitionData.CloneUnfrozen();

					PeripheralPortsDefinitionIuxmlAdapter.LoadData(
						readerEx, newDefData );

					newDefData.Freeze();

					this.DefinitionData = newDefData;
				}
			}

			// User-set text starts as the number itself. SetLanguageData can later replace it,
			// matched by list position.
			foreach ( ushort item in DefinitionData.UserSetSelections )
			{
				m_userSetSelections.Add( new SelectionChoice()
				{
					ChoiceValue = item,
					ChoiceText = item.ToString( CultureInfo.CurrentCulture )
				} );
			}
			// Access-level text is left empty on purpose: an empty first entry is the signal for
			// InitAccessLevelTextViaParam to fill the texts from the parameter.
			foreach ( ushort item in DefinitionData.AccessLevelSelections )
			{
				m_accessLevelSelections.Add( new SelectionChoice()
				{
					ChoiceValue = item,
					ChoiceText = String.Empty
				} );
			}

			IDpiParameterItem accessLevelParameter = null;
			// Zero means no access-level parameter, and each port item then receives null.
			if ( this.CatalogData.AccessLevelParameter != 0 )
			{
				accessLevelParameter = this.Parameters.Items[this.CatalogData.AccessLevelParameter];
			}

			var peripheralPortItemsData = DefinitionData.PeripheralPortItems;
			// A definition without items falls back to items built from the catalog XML and its
			// port bit flags.
			if ( peripheralPortItemsData.Count == 0 )
			{
				peripheralPortItemsData = PeripheralPortsDefinitionDpiAdapter.InitializePeripheralPortItemsFromCatalogXml(
					this.CatalogData, this.CatalogData.PortBitFlags );
			}

			foreach ( PeripheralPortsDefinitionItemData item in peripheralPortItemsData )
			{
				DpiPeripheralPortItem itemClass = new DpiPeripheralPortItem( 
					this, item.Instance, accessLevelParameter );
				itemClass.SetDefinitionData( item );
				// SortedList.Add throws on a duplicate instance number, so each definition item
				// must carry a distinct Instance.
				this.m_peripheralPorts.Add( item.Instance, itemClass );
			}

			DataToConnectionId definitionSourceId = new DataToConnectionId(
				new Guid( IDpiPeripheralPortsGuid ), this.Connection.PrimaryConnectionType );

			// If no factory is registered for this connection type, sourceObj stays null and the
			// as cast yields null. None of the values below are wired in that case.
			Object sourceObj;
			((IDictionary<DataToConnectionId, Object>) Adapters.ChangingDataToSourceAdapterFactories).TryGetValue(
				definitionSourceId, out sourceObj );

			IReadSourceFactory sourceFactory = sourceObj as IReadSourceFactory;
			if ( sourceFactory.IsNotNull() )
			{
				m_writeMaskActive.WriteSource =
					sourceFactory.GetActiveWriteMaskReaderWriter( m_writeMaskActive );
				// One object is used both to read and to write. The cast throws
				// InvalidCastException if the factory's writer is not also IReadable.
				m_writeMaskActive.ReadSource = (IReadable)m_writeMaskActive.WriteSource;

				m_portMaskActive.WriteSource =
					sourceFactory.GetActivePortMaskReaderWriter( m_portMaskActive );
				m_portMaskActive.ReadSource = (IReadable)m_portMaskActive.WriteSource;

				m_logicMaskActive.WriteSource =
					sourceFactory.GetActiveLogicMaskReaderWriter( m_logicMaskActive );
				m_logicMaskActive.ReadSource = (IReadable)m_logicMaskActive.WriteSource;

				m_referenceAndFeedbackInfo.ReadSource =
					sourceFactory.GetClassReferenceFeedbackAdapter( m_referenceAndFeedbackInfo );

				m_siReferenceAndFeedbackInfo.ReadSource =
					sourceFactory.GetSIClassReferenceFeedbackAdapter( m_siReferenceAndFeedbackInfo );

				m_manualReferenceInfo.ReadSource =
					sourceFactory.GetManualReferenceInformationAdapter( m_manualReferenceInfo );

				m_userSetCommandWrite.WriteSource =
					sourceFactory.GetUserSetCommandWriter( m_userSetCommandWrite );

				foreach ( IDpiPeripheralPortItem item in m_peripheralPorts.Values )
				{
					((DpiPeripheralPortItem) item).UpdateChangingDataAdapters( sourceFactory );
				}
			}

			// Runs after the sources are wired, so the opening read has a source to use.
			InitalizeWriteMask( token );
			InitializeRatingSynch();

			return DefinitionData.Version;
		}

		private void InitalizeWriteMask( TaskToken token )
		{
			// The opening read of the write mask happens only on an online connection and only
			// when the value is supported.
			if ( !Connection.IsOffline() && WriteMaskActive.IsSupported )
			{
				WriteMaskActive.OpeningRead( token );
			}
		}

		[SuppressMessage( "Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults",
			Justification = "Might as well store everything instead of let it go to garbage." )]
		private void InitializeRatingSynch()
		{
			m_ratingTable = Owner.RatingTable;
			if ( m_ratingTable.IsSupported )
			{
				m_ratingSync = SingleSync.Create<FullRatingData>(
					m_ratingTable.RatingManagement,
					Rating_Update );

				UpdatedDataSet emptyUpdater = new UpdatedDataSet( Node );
				this.UpdateForRating( m_ratingTable.RatingManagement.Data, emptyUpdater );
			}
		}

		internal const string IDpiPeripheralPortsGuid = "DE0256A2-451A-42A8-A55C-52613A022258";

		/// <summary>
		/// With family 5 mapped to an empty set, every config in family 5 is excluded. With family
		/// 5 mapped to {2, 3}, only configs 2 and 3 are. A family missing from the map is never
		/// excluded.
		/// </summary>
		public Boolean IsPeripheralExcluded( DpiId id )
		{
			ISet<uint> configCodes;
			if ( !CatalogData.ExcludedPeripherals.TryGetValue( id.FamilyCode, out configCodes ) )
			{
				return false;
			}

			if ( configCodes.Count == 0 )
			{
				return true; //The entire family is excluded
			}

			return configCodes.Contains( id.ConfigCode );
		}

		/// <summary>
		/// If the parameter text is not initialized, grab the values directly from the parameter
		/// to allow compare to work correctly.
		/// </summary>
		private void InitAccessLevelTextViaParam()
		{
			// Only the first entry's text is checked. Any non-empty first text, for example from
			// SetLanguageData, leaves all entries as they are.
			if ( m_accessLevelSelections.Count == 0 || !String.IsNullOrEmpty( m_accessLevelSelections[0].ChoiceText ) )
			{
				return;
			}

			lock ( m_lockObject )
			{
				if ( CatalogData.AccessLevelParameter != 0 )
				{
					IDpiParameterItem accessParamItem;
					if ( !Owner.Parameters.Items.TryGetValue( CatalogData.AccessLevelParameter, out accessParamItem ) )
					{
						return;
					}

					IDpiParameterItemEnum accessParamItemEnum = accessParamItem as IDpiParameterItemEnum;
					if ( accessParamItemEnum.IsNull() )
					{
						return;
					}

					String enumValue;
					foreach ( SelectionChoice item in m_accessLevelSelections )
					{
						// The choice value is cut to its low byte before the enum lookup, so
						// 0x0102 looks up key 2. A value with no enum text shows its number
						// instead.
						if ( accessParamItemEnum.EnumValues.TryGetValue( unchecked( (byte) item.ChoiceValue ), out enumValue ) )
						{
							item.ChoiceText = enumValue;
						}
						else
						{
							item.ChoiceText = item.ChoiceValue.ToString( CultureInfo.CurrentCulture );
						}
					}
				}
				else
				{
					foreach ( SelectionChoice item in m_accessLevelSelections )
					{
						item.ChoiceText = item.ChoiceValue.ToString( CultureInfo.CurrentCulture );
					}
				}
			}
		}

		protected override CacheableObject CloneWithoutData()
		{
			return new DpiPeripheralPortsClass();
		}

		public ReadOnlySortedList<ushort, IDpiPeripheralPortItem> PeripheralPorts
		{
			get
			{
				// Each call wraps the live sorted list again, so callers see later changes but
				// cannot add or remove ports.
				return new ReadOnlySortedList<ushort, IDpiPeripheralPortItem>( m_peripheralPorts );
			}
		}
		public IReadOnlyList<SelectionChoice> AccessLevelSelections
		{
			get
			{
				// Fills in missing access-level text on first read, before handing out the list.
				InitAccessLevelTextViaParam();
				return m_accessLevelSelections.AsReadOnly();
			}
		}
		public override Boolean IsSupported
		{
			get
			{
				//Only supported in the 0 port.
				//be careful of Start_Boot device classes
				return this.Port.Number == 0 &&
					!DpiInterpreter.IsInBootMode( DeviceInfo.SupportBits.Data.Value );
			}
		}
		public IDpiMaskActiveValue LogicMaskActive
		{
			get
			{
				return m_logicMaskActive;
			}
		}
		public IDpiManualReferenceInformationValue ManualReferenceInfo
		{
			get
			{
				return m_manualReferenceInfo;
			}
		}
		public IDpiMaskActiveValue PortMaskActive
		{
			get
			{
				return m_portMaskActive;
			}
		}
		public IDpiReferenceAndFeedbackValue ReferenceAndFeedbackInfo
		{
			get
			{
				return m_referenceAndFeedbackInfo;
			}
		}
		public PeripheralPortCatalogData CatalogData
		{
			[DebuggerStepThrough]
			get
			{
				return m_catalogData;
			}
			set
			{
				if ( value.IsNull() )
				{
					throw new ArgumentNullException();
				}

				m_catalogData = value;
			}
		}
		public Boolean IsPasswordObjSupported
		{
			get
			{
				return this.DeviceInfo.SupportBits.ConstantOptions.HasFlag(
					DpiProductSupportOptions.PasswordObj );
			}
		}

		public PeripheralPortsDefinitionData DefinitionData
		{
			[DebuggerStepThrough]
			get
			{
				return m_definitionData;
			}
			[DebuggerStepThrough]
			set
			{
				Guard.ArgumentNotNull( value, "value" );
				m_definitionData = value;
			}
		}
		/// <summary>
		/// Merges the definition bits with the rating bits. For example, definition 0x0001 combined
		/// with rating 0x0004 gives 0x0005.
		/// </summary>
		public RequiredVirtualDevices RequiredVirtualDevs
		{
			get
			{
				//Combine the definition and rating information
				return (RequiredVirtualDevices) (((ushort) DefinitionData.RequiredVirtualDevs) |
					m_ratingRequiredVirtuals);
			}
		}
		public IDpiSIClassReferenceAndFeedbackValue SIReferenceAndFeedbackInfo
		{
			get
			{
				return m_siReferenceAndFeedbackInfo;
			}
		}
		public IDpiUserSetCommandValue UserSetCommandWrite
		{
			get
			{
				return m_userSetCommandWrite;
			}
		}
		public IReadOnlyList<SelectionChoice> UserSetSelections
		{
			get
			{
				return m_userSetSelections.AsReadOnly();
			}
		}
		public IDpiMaskActiveValue WriteMaskActive
		{
			get
			{
				return m_writeMaskActive;
			}
		}

		/// <summary>
		/// Ports missing from the incoming data receive a default live item, so they are reset
		/// rather than left stale. Incoming entries with no matching port are ignored.
		/// </summary>
		public void SetLiveData( PeripheralPortsLiveData data, SetLiveDataOptions options,
			DateTime utcTimeStamp, UpdatedDataSet updater )
		{
			// We need to start out with all of the peripherals missing
			foreach (KeyValuePair<ushort, IDpiPeripheralPortItem> peripheralPort in this.PeripheralPorts)
			{
				PeripheralPortLiveItemData peripheralPortLiveItemData;
				if (data.PeripheralPorts.TryGetValue(peripheralPort.Key, out peripheralPortLiveItemData))
				{
					((DpiPeripheralPortItem) peripheralPort.Value).SetData(
						peripheralPortLiveItemData, options, utcTimeStamp, updater);
				}
				else
				{
					((DpiPeripheralPortItem) peripheralPort.Value).SetData(
						new PeripheralPortLiveItemData(), options, utcTimeStamp, updater);
				}
			}
		}

		public PeripheralPortsLiveData GetLiveData( RecordTypes loadTypes,
			GetLiveDataOptions options )
		{
			// Returns null when unsupported. Otherwise each port contributes its live item, keyed
			// by the instance that the item itself reports.
			if ( !this.IsSupported )
			{
				return null;
			}

			PeripheralPortsLiveData liveData = new PeripheralPortsLiveData();
			liveData.RecordType = loadTypes;
			liveData.Version = this.ObjectVersion;

			foreach ( IDpiPeripheralPortItem value in this.PeripheralPorts.Values )
			{
				PeripheralPortLiveItemData data = ((DpiPeripheralPortItem)value).GetLiveData();
				liveData.PeripheralPorts.Add( data.Instance, data );
			}

			return liveData;
		}

		public void SetLanguageData( PeripheralPortsLanguageData langData )
		{
			Guard.ArgumentNotNull( langData, "langData" );

			// The lock guards selection text against InitAccessLevelTextViaParam. All access texts
			// are cleared first, so with 3 selections and 2 strings the third text ends up empty.
			// User-set texts beyond the language count keep their earlier text.
			lock ( m_lockObject )
			{
				foreach ( SelectionChoice item in m_accessLevelSelections )
				{
					item.ChoiceText = String.Empty;
				}

				for ( Int32 index = 0; index < m_accessLevelSelections.Count && index < langData.AccessLevelSelections.Count; ++index )
				{
					m_accessLevelSelections[index].ChoiceText = langData.AccessLevelSelections[index];
				}

				for ( Int32 index = 0; index < m_userSetSelections.Count && index < langData.UserSetSelections.Count; ++index )
				{
					m_userSetSelections[index].ChoiceText = langData.UserSetSelections[index];
				}
			}
		}

		private void Rating_Update( Datum<FullRatingData> data, UpdatedDataSet updater )
		{
			// Skips the update unless the rating-management datum is marked changed in this update
			// set.
			if ( !updater[m_ratingTable.RatingManagement].IsDataChanged )
			{
				return;
			}
			this.UpdateForRating( data, updater );
		}
		/// <summary>
		/// Pushes the rating's compatible drivers to every port and records the rating's required
		/// virtual devices, or 0 when the rating does not define them.
		/// </summary>
		private void UpdateForRating( Datum<FullRatingData> data, UpdatedDataSet updater )
		{
			RatingInfoSet ratingTableInfo;
			// A rating code missing from the rating table is treated as no rating at all. Every
			// port gets an empty driver list, and the rating's virtual-device bits are cleared.
			if ( !m_ratingTable.RatingTableXml.RatingInfos.TryGetValue( data.Value.RatingCode, out ratingTableInfo ) )
			{
				//No rating = no drivers, no virtuals, no nothing
				ReadOnlySortedList<UInt16, IList<DriverInfo>> emptyDrivers =
					new ReadOnlySortedList<UInt16, IList<DriverInfo>>(
					new SortedList<UInt16, IList<DriverInfo>>() );

				foreach ( IDpiPeripheralPortItem item in PeripheralPorts.Values )
				{
					((DpiPeripheralPortItem) item).UpdateItemForRating( emptyDrivers );
				}
				m_ratingRequiredVirtuals = 0;
				return;
			}

			foreach ( IDpiPeripheralPortItem item in PeripheralPorts.Values )
			{
				((DpiPeripheralPortItem) item).UpdateItemForRating( ratingTableInfo.CompatibleDrivers );
			}
			if ( ratingTableInfo.RequiredVirtualDevicesDefined )
			{
				m_ratingRequiredVirtuals = ratingTableInfo.RequiredVirtualDevices;
			}
			else
			{
				m_ratingRequiredVirtuals = 0;
			}
		}

		public override Boolean TryGetChangingData(
			String pathId, out IChangingData changingData )
		{
			changingData = null;
			// Fixed names are tried first. Anything else must take the form
			// Item_<instance>_<rest>.
			switch ( pathId )
			{
				case s_LogicMaskPath:
					changingData = this.LogicMaskActive;
					break;
				case s_PortMaskPath:
					changingData = this.PortMaskActive;
					break;
				case s_WriteMaskPath:
					changingData = this.WriteMaskActive;
					break;
				case "ReferenceFeedback":
					changingData = this.ReferenceAndFeedbackInfo;
					break;
				case "ManualReferenceInformation":
					changingData = this.ManualReferenceInfo;
					break;
				case "SIRefFdbk":
					changingData = this.SIReferenceAndFeedbackInfo;
					break;
				case "UserSetCommand":
					changingData = this.UserSetCommandWrite;
					break;
			}

			if ( changingData.IsNotNull() )
			{
				return true;
			}

			if ( pathId.StartsWith( "Item_", StringComparison.Ordinal ) )
			{
				// For "Item_3_Status" the search starts at index 5 and finds '_' at 6, so the
				// instance text is "3" and "Status" is passed to port 3. "Item_3" has no second
				// '_' and "Item_3_" ends at the divider, so both return false.
				Int32 dividerIndex = pathId.IndexOf( '_', "Item_".Length );
				if ( dividerIndex < 0 || dividerIndex == pathId.Length - 1 )
				{
					return false;
				}
				int itemIndex;
				if ( !Math2.TryParseInteger( pathId.Substring( "Item_".Length,
					dividerIndex - "Item_".Length ), out itemIndex ) )
				{
					return false;
				}

				// The unchecked cast wraps out-of-range numbers, so a parsed 65537 becomes key 1.
				if ( !this.PeripheralPorts.ContainsKey( unchecked( (ushort) itemIndex ) ) )
				{
					return false;
				}

				return ((DpiPeripheralPortItem)
					this.PeripheralPorts[unchecked( (ushort) itemIndex )])
					.TryGetIChanging( pathId.Substring( dividerIndex + 1 ), out changingData );
			}

			return false;
		}

		public override String Description
		{
			get
			{
				return Resources.PeripheralPorts_Description;
			}
		}

		/// <summary>
		/// Returns the bit flags for required virtual devices based on the host id.
		/// </summary>
		public static RequiredVirtualDevices GetRequiredDevices( DpiId hostId )
		{
			RecordInfo rInfo;
			if ( !ModuleData.TryGetDatabaseInfo( hostId, typeof( IDpiPeripheralPortsClass ).GUID, out rInfo ) )
			{
				return RequiredVirtualDevices.None;
			}

			PeripheralPortsDefinitionData pPortDefs = (PeripheralPortsDefinitionData) rInfo;
			return pPortDefs.RequiredVirtualDevs;
		}

		/// <summary>
		/// Starts non-null, and the setter rejects null, so CatalogData is never null.
		/// </summary>
		private PeripheralPortCatalogData m_catalogData = new PeripheralPortCatalogData();
		private List<SelectionChoice> m_accessLevelSelections = new List<SelectionChoice>();
		private List<SelectionChoice> m_userSetSelections = new List<SelectionChoice>();

		/// <summary>
		/// Serializes writes to selection text between InitAccessLevelTextViaParam and
		/// SetLanguageData.
		/// </summary>
		private Object m_lockObject = new Object();

		private DpiMaskActiveValue m_logicMaskActive;
		private DpiManualReferenceInformationValue m_manualReferenceInfo;
		private DpiMaskActiveValue m_portMaskActive;
		private DpiReferenceAndFeedbackValue m_referenceAndFeedbackInfo;
		private DpiSIReferenceAndFeedbackValue m_siReferenceAndFeedbackInfo;
		private DpiUserSetCommandValue m_userSetCommandWrite;
		private DpiMaskActiveValue m_writeMaskActive;
		private SortedList<UInt16, IDpiPeripheralPortItem> m_peripheralPorts;

		/// <summary>
		/// Starts non-null, so DefinitionData can be read before Initialize replaces it.
		/// </summary>
		private PeripheralPortsDefinitionData m_definitionData = new PeripheralPortsDefinitionData();

		private IDpiRatingTableClass m_ratingTable;
		/// <summary>
		/// Rating bits that RequiredVirtualDevs merges with the definition bits. UpdateForRating
		/// sets them.
		/// </summary>
		private UInt16 m_ratingRequiredVirtuals;
		/// <summary>
		/// Holds the subscription created in InitializeRatingSynch. Nothing else in this class
		/// reads it.
		/// </summary>
		private SingleSync m_ratingSync;

		/// <summary>
		/// These path names are shared by the constructor and by TryGetChangingData.
		/// </summary>
		private const string s_LogicMaskPath = "LogicMaskActive";
		private const string s_PortMaskPath = "PortMaskActive";
		private const string s_WriteMaskPath = "WriteMaskActive";
	}
}
