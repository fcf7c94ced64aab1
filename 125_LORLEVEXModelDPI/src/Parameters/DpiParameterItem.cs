/*
 * Models one numbered device parameter as a set of separately observable data items: name, units,
 * internal and scaled min/max/default, internal and scaled value, link, and the four scaling
 * factors. Every item gets a path id of the form "Param_<number>_<suffix>". TryGetInstance splits
 * such an id into number and suffix, and TryGetChangingData maps the suffix back to the item.
 * Create picks a concrete subclass from the descriptor's data type, and that subclass supplies
 * parsing, validation and internal/scaled conversion. After construction, UpdateReadSources
 * attaches the reader and writers. SetLanguageData fills in text, and the write-permission
 * properties report why a write would be refused.
 */
using System;
using System.Diagnostics;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.ControlIo;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Utilities;
using CultureInfo = System.Globalization.CultureInfo;

namespace LORLEVEX.Model.DPI.Parameters
{
	[DebuggerDisplay( "Par #{Number} - {Name.OfflineValue.Value}" )]
	internal abstract class DpiParameterItem : IDpiParameterItem, IDpiBasicParameterItem, IStdDriveParameterItem
	{
		#region Static Members
		/// <summary>
		/// Prefix of every path id built in the constructor. With the suffixes below it forms ids
		/// such as "Param_12_Name". Changing any of these strings changes the ids that
		/// TryGetInstance and TryGetChangingData accept.
		/// </summary>
		public const string PathIdParamPrefix = "Param_";
		public const string PathIdAnyInstanceDataSuffix = "AnyInstanceData";
		public const string PathIdOnlineFullSuffix = "OnlineFull";
		public const string PathIdNameSuffix = "Name";
		public const string PathIdUnitsSuffix = "Units";
		public const string PathIdInternalMinSuffix = "InternalMin";
		public const string PathIdInternalMaxSuffix = "InternalMax";
		public const string PathIdInternalDfltSuffix = "InternalDflt";
		public const string PathIdScaledMinSuffix = "ScaledMin";
		public const string PathIdScaledMaxSuffix = "ScaledMax";
		public const string PathIdScaledDfltSuffix = "ScaledDflt";
		public const string PathIdInternalValueSuffix = "InternalValue";
		public const string PathIdScaledValueSuffix = "ScaledValue";
		public const string PathIdLinkSuffix = "Link";
		public const string PathIdMultiplierSuffix = "Multiplier";
		public const string PathIdBaseSuffix = "Base";
		public const string PathIdDivisorSuffix = "Divisor";
		public const string PathIdOffsetSuffix = "Offset";
		#endregion

		#region Part of IDpiBasicParameterItem
		#region Private members
		/// <summary>
		/// Each data item is created once in the constructor and never replaced. The public and
		/// explicit interface properties below all return these same objects.
		/// </summary>
		private readonly DpiBasicParameterText m_Name;
		private readonly DpiBasicParameterText m_Units;
		private readonly ItemAnyData m_anyInstanceData;
		private readonly DpiOnlineFullValue m_OnlineFull;
		private readonly DpiMinMaxDfltInternalValue m_InternalMinimum;
		private readonly DpiMinMaxDfltInternalValue m_InternalMaximum;
		private readonly DpiMinMaxDfltInternalValue m_InternalDefault;
		private readonly DpiMinMaxDfltScaledValue m_ScaledMinimum;
		private readonly DpiMinMaxDfltScaledValue m_ScaledMaximum;
		private readonly DpiMinMaxDfltScaledValue m_ScaledDefault;
		private readonly DpiParameterInternalValue m_InternalValue;
		private readonly DpiParameterScaledValue m_ScaledValue;
		private readonly DpiLinkValue m_Link;
		private readonly DpiUScaleValue m_Multiplier;
		private readonly DpiUScaleValue m_Base;
		private readonly DpiUScaleValue m_Divisor;
		private readonly DpiSScaleValue m_Offset;
		#endregion
		#region Derived types use these
		/// <summary>
		/// Backing store for Instance and Number. It is internal rather than private so derived
		/// parameter types can read the parameter number directly.
		/// </summary>
		internal ushort m_number;
		#endregion

		#region Abstract members
		/// <summary>
		/// Per-type behaviour that the subclass chosen by Create must supply: text parsing,
		/// validation, and conversion between internal and scaled forms for values and for
		/// min/max/default data.
		/// </summary>
		public abstract Result TryParseInternal( string internalString, DateTime utcTimeStamp, out Datum<DpiParameterData> internalData );
		public abstract Result TryParseScaled( string scaledString, DateTime utcTimeStamp, out Datum<DpiParameterData> scaledData );
		public abstract ValidateResponse<DpiParameterData> InstanceValidateInternal( DpiParameterData value );
		public abstract ValidateResponse<DpiParameterData> InstanceValidateScaled( Datum<DpiParameterData> scaledData, out Datum<DpiParameterData> internalValue );
		public abstract Datum<DpiParameterData> ConvertInternalToScaled( Datum<DpiParameterData> internalData, MMDVType valType );
		public abstract Result TryConvertScaledToInternal( Datum<DpiParameterData> scaledData, MMDVType valType, out Datum<DpiParameterData> internalData );
		public abstract Datum<DpiParameterData> GetFullInternalData( DpiParameterData internalValue, MMDVType valType, DateTime utcTime );
		public abstract Datum<DpiParameterData> GetFullScaledData( DpiParameterData scaledValue, MMDVType valType, DateTime utcTime );
		#endregion

		public IDpiParametersClass Manager { get; private set; }
		/// <summary>
		/// Per-item lock object, created in the constructor. GetScales_2 and SetLanguageData both
		/// lock on it.
		/// </summary>
		public object ItemSyncRoot { get; private set; }
		#region IDpiBasicParameterItem
		/// <summary>
		/// Returns the same Manager object, seen through the narrower basic-parameters interface.
		/// </summary>
		IDpiBasicParametersClass IDpiBasicParameterItem.Manager => Manager;
		#endregion
		#endregion

		#region Part of IBasicDeviceItem
		#region Part IItemMetaData
		#region Properties
		/// <summary>
		/// The parameter number. It is set only by the constructor through the private setter.
		/// </summary>
		public ushort Instance
		{
			get { return m_number; }
			private set { m_number = value; }
		}
		#endregion
		#endregion	// IItemMetaData
		#endregion	// IBasicDeviceItem

		#region Part of IStdDriveParameterItem
		#region Properties
		#region IDpiBasicParameter stuff

		public IDpiBasicParameterText Name => m_Name;
		public IDpiBasicParameterText Units => m_Units;
		public IItemAnyData AnyInstanceData => m_anyInstanceData;
		public IDpiOnlineReadFull OnlineReadFull => m_OnlineFull;
		#region IDpiBasicParameterItem members
		IDpiBasicOnlineReadFull IDpiBasicParameterItem.OnlineReadFull => m_OnlineFull;
		#endregion
		#endregion

		public DpiParameterDescriptor Descriptor { get; private set; }
		public DpiParameterExtendedDescriptor ExtendedDescriptor { get; private set; }
		public ushort HelpObjectInstance { get; private set; }
		public byte FormulaNumber { get; private set; }
		public IDpiParameterMMDInternalValue MinimumInternalData => m_InternalMinimum;
		#region IDpiBasicParameterItem members
		IDpiBasicParameterOnOffInfo<DpiParameterData> IDpiBasicParameterItem.MinimumInternalData => m_InternalMinimum;
		#endregion
		public IDpiParameterMMDInternalValue MaximumInternalData => m_InternalMaximum;
		#region IDpiBasicParameterItem members
		IDpiBasicParameterOnOffInfo<DpiParameterData> IDpiBasicParameterItem.MaximumInternalData => m_InternalMaximum;
		#endregion
		public IDpiParameterMMDInternalValue DefaultInternalData => m_InternalDefault;
		#region IDpiBasicParameterItem members
		IDpiBasicParameterOnOffInfo<DpiParameterData> IDpiBasicParameterItem.DefaultInternalData => m_InternalDefault;
		#endregion
		public IDpiParameterMMDScaledValue MinimumScaledData => m_ScaledMinimum;
		#region IDpiBasicParameterItem members
		IDpiBasicParameterOnOffInfo<DpiParameterData> IDpiBasicParameterItem.MinimumScaledData => m_ScaledMinimum;
		#endregion
		public IDpiParameterMMDScaledValue MaximumScaledData => m_ScaledMaximum;
		#region IDpiBasicParameterItem members
		IDpiBasicParameterOnOffInfo<DpiParameterData> IDpiBasicParameterItem.MaximumScaledData => m_ScaledMaximum;
		#endregion
		public IDpiParameterMMDScaledValue DefaultScaledData => m_ScaledDefault;
		#region IDpiBasicParameterItem members
		IDpiBasicParameterOnOffInfo<DpiParameterData> IDpiBasicParameterItem.DefaultScaledData => m_ScaledDefault;
		#endregion
		public IDpiParameterInternalValue InternalValue => m_InternalValue;
		#region IDpiBasicParameterItem members
		IDpiBasicParameterInternalValue IDpiBasicParameterItem.InternalValue => m_InternalValue;
		#endregion
		public IDpiParameterScaledValue ScaledValue => m_ScaledValue;
		#region IDpiBasicParameterItem members
		IDpiBasicParameterScaledValue IDpiBasicParameterItem.ScaledValue => m_ScaledValue;
		#endregion
		/// <summary>
		/// Computed once in the constructor from the descriptor flags, so later changes to
		/// Descriptor are not reflected.
		/// </summary>
		public bool IsConfigParameter { get; private set; }
		public IDpiLinkValue Link => m_Link;
		public IDpiScalingValue<ushort> Multiplier => m_Multiplier;
		public IDpiScalingValue<ushort> Base => m_Base;
		public IDpiScalingValue<ushort> Divisor => m_Divisor;
		public IDpiScalingValue<short> Offset => m_Offset;
		#region IDpiBasicParameterItem members
		IDpiBasicParameterOnOffInfo<ushort> IDpiBasicParameterItem.Multiplier => m_Multiplier;
		IDpiBasicParameterOnOffInfo<ushort> IDpiBasicParameterItem.Base => m_Base;
		IDpiBasicParameterOnOffInfo<ushort> IDpiBasicParameterItem.Divisor => m_Divisor;
		IDpiBasicParameterOnOffInfo<short> IDpiBasicParameterItem.Offset => m_Offset;
		#endregion
		#endregion	// Properties

		#region Methods

		/// <summary>
		/// Builds internal data from a raw integer, typed by this parameter's Descriptor. The float
		/// overload wraps the value as a double in a DatumVariant first.
		/// </summary>
		public DpiParameterData GetInternalValue( uint value )
		{
			return DpiParameterData.Create( value, Descriptor );
		}
		public DpiParameterData GetInternalValue( float value )
		{
			return DpiParameterData.Create( new DatumVariant( value.ToDouble() ), Descriptor );
		}

		/// <summary>
		/// The uint is widened to long so the full unsigned range keeps its value inside the
		/// variant; for example, 4000000000 stays positive.
		/// </summary>
		public DpiParameterData GetScaledValue( uint value )
		{
			return DpiParameterData.CreateScaled( new DatumVariant( (long)value ), Descriptor );
		}
		public DpiParameterData GetScaledValue( float value )
		{
			return DpiParameterData.CreateScaled( new DatumVariant( (double)value ), Descriptor );
		}

		#region Base Class IDpiBasicParameter stuff

		#region IDpiBasicParameterItem members
		#region Methods

		/// <summary>
		/// Reads all four scaling values inside one lock on ItemSyncRoot, so other code holding the
		/// same lock cannot run between the reads. The out parameters are in a different order from
		/// the assignments, so callers must match them by name or position carefully.
		/// </summary>
		protected internal void GetScales_2( out ushort baseScale, out ushort multiplier, out ushort divisor, out short offset )
		{
			lock( ItemSyncRoot )
			{
				multiplier = Multiplier.Data.Value;
				baseScale = Base.Data.Value;
				divisor = Divisor.Data.Value;
				offset = Offset.Data.Value;
			}
		}

		#endregion
		#endregion
		#endregion

		#endregion	// Methods
		#endregion	// Part of IStdDriveParameterItem

		#region Interfaces

		#region From IDpiParameterItem
		#region IStdDriveParameterItem members

		IStdDriveParameterClass IStdDriveParameterItem.Manager => Manager;
		IStdDriveParameterTextValue IStdDriveParameterItem.Name => Name;
		IStdDriveParameterTextValue IStdDriveParameterItem.Units => Units;
		/// <summary>
		/// Alias of Instance, exposed for the standard-drive interface.
		/// </summary>
		public ushort Number => Instance;
		#endregion	// IStdDriveParameterItem members

		#endregion	// From IDpiParameterItem

		#endregion	// Interfaces

		#region Constructor/Factory Methodsw

		#region Constructor
		/// <summary>
		/// Order matters here. The lock object and Instance are set first, then the descriptors,
		/// then the data items. The scaled min/max/default items are built last because they wrap
		/// the internal ones and need the scaled type computed from the internal default.
		/// </summary>
		public DpiParameterItem(IDpiParametersClass owner, ushort parNumber, ParameterDefinitionItemData defData, StandardResourceStrings strings)
		{
			Manager = owner;
			ItemSyncRoot = new object();

			Instance = parNumber;
			// Common prefix for this parameter's item ids; for parNumber 7 it is "Param_7_".
			// TryGetInstance can only recover the number if this text parses with UInt16.TryParse.
			var path = PathIdParamPrefix + parNumber.ToDecString() + "_";

			// Save local parameters from the definition data
			var isVirtual = Manager.IsVirtualDevice;
			Descriptor = defData.Descriptor;
			ExtendedDescriptor = defData.ExtendedDescriptor;
			HelpObjectInstance = defData.HelpInstance;
			FormulaNumber = defData.FormulaNumber;
			// A parameter counts as configuration only if it is Writable and not flagged
			// NotRecallable. Writable with NotRecallable gives false, and so does a read-only
			// parameter.
			IsConfigParameter = !Descriptor.HasFlag( DpiParameterDescriptor.NotRecallable ) && Descriptor.HasFlag( DpiParameterDescriptor.Writable );

			// Create the parameter data

			m_anyInstanceData = new ItemAnyData( this, path + PathIdAnyInstanceDataSuffix, String.Format( CultureInfo.CurrentUICulture, strings.AnyInstance, Instance ) );
			m_OnlineFull = new DpiOnlineFullValue( this, path + PathIdOnlineFullSuffix );

			// Descriptions are formatted in the current UI culture, with the parameter number as
			// the format argument to the resource string chosen by StandardResourceStrings.
			m_Name = new DpiBasicParameterText( this, path + PathIdNameSuffix, String.Format( CultureInfo.CurrentUICulture, strings.Name, parNumber ) );
			m_Units = new DpiBasicParameterText( this, path + PathIdUnitsSuffix, String.Format( CultureInfo.CurrentUICulture, strings.Units, parNumber ) );

			m_Link = new DpiLinkValue( this, path + PathIdLinkSuffix, String.Format( CultureInfo.CurrentUICulture, strings.Link, parNumber ), defData.DefaultLink );

			// Each scaling item starts from the definition's offline value and is given the
			// definition's related instance for that factor.
			m_Base = new DpiUScaleValue( this, path + PathIdBaseSuffix, String.Format( CultureInfo.CurrentUICulture, strings.Base, parNumber ), defData.Base, defData.BaseInstance );
			m_Multiplier = new DpiUScaleValue( this, path + PathIdMultiplierSuffix, String.Format( CultureInfo.CurrentUICulture, strings.Multiplier, parNumber ), defData.Multiplier, defData.MultiplierInstance );
			m_Divisor = new DpiUScaleValue( this, path + PathIdDivisorSuffix, String.Format( CultureInfo.CurrentUICulture, strings.Divisor, parNumber ), defData.Divisor, defData.DivisorInstance );
			m_Offset = new DpiSScaleValue( this, path + PathIdOffsetSuffix, String.Format( CultureInfo.CurrentUICulture, strings.Offset, parNumber ), defData.Offset, defData.OffsetInstance );

			// Offline min/max/default raw values are turned into typed data with this parameter's
			// Descriptor. They are paired with the instance numbers from the definition data.
			m_InternalMinimum = new DpiMinMaxDfltInternalValue( this, MMDVType.Minimum, path + PathIdInternalMinSuffix, String.Format( CultureInfo.CurrentUICulture, strings.InternalMin, parNumber ), DpiParameterData.Create( defData.OfflineMinimum, Descriptor ), defData.MinimumInstance );
			m_InternalMaximum = new DpiMinMaxDfltInternalValue( this, MMDVType.Maximum, path + PathIdInternalMaxSuffix, String.Format( CultureInfo.CurrentUICulture, strings.InternalMax, parNumber ), DpiParameterData.Create( defData.OfflineMaximum, Descriptor ), defData.MaximumInstance );
			m_InternalDefault = new DpiMinMaxDfltInternalValue( this, MMDVType.Default, path + PathIdInternalDfltSuffix, String.Format( CultureInfo.CurrentUICulture, strings.InternalDflt, parNumber ), DpiParameterData.Create( defData.OfflineDefault, Descriptor ), defData.DefaultInstance );

			// The data usage for all scaled items is found by scaling the offline default with the
			// definition's base, multiplier, divisor, offset and the descriptor's decimal places.
			// This needs m_InternalDefault to exist already.
			var scaledType = m_InternalDefault.Default.Value.ScaleValue( defData.Base, defData.Multiplier, defData.Divisor, defData.Offset, Descriptor.GetDecimalPlaces() ).DataUsage;
			// The scaled min/max/default items wrap their internal counterparts rather than this
			// parameter directly, and all three share the scaledType computed above.
			m_ScaledMinimum = new DpiMinMaxDfltScaledValue( m_InternalMinimum, MMDVType.Minimum, path + PathIdScaledMinSuffix, String.Format( CultureInfo.CurrentUICulture, strings.ScaledMin, parNumber ), scaledType );
			m_ScaledMaximum = new DpiMinMaxDfltScaledValue( m_InternalMaximum, MMDVType.Maximum, path + PathIdScaledMaxSuffix, String.Format( CultureInfo.CurrentUICulture, strings.ScaledMax, parNumber ), scaledType );
			m_ScaledDefault = new DpiMinMaxDfltScaledValue( m_InternalDefault, MMDVType.Default, path + PathIdScaledDfltSuffix, String.Format( CultureInfo.CurrentUICulture, strings.ScaledDflt, parNumber ), scaledType );

			m_InternalValue = new DpiParameterInternalValue( this, path + PathIdInternalValueSuffix );
			m_ScaledValue = new DpiParameterScaledValue( this, path + PathIdScaledValueSuffix, scaledType );
		}
		#endregion	// Constructor

		#region Internal Factory Methods
		/// <summary>
		/// Parses a path id back into a parameter number and the remaining data id. For
		/// "Param_12_ScaledValue", the '_' search starts after the prefix and finds index 8. The
		/// text "12" gives parameter 12 and dataId becomes "ScaledValue". It returns false for
		/// null, a missing prefix, no '_' after the number, a trailing '_', or a number that is
		/// empty, non-numeric or above 65535.
		/// </summary>
		public static bool TryGetInstance( string pathId, out ushort parameter, out string dataId )
		{
			parameter = 0;
			dataId = null;
			// Both outputs are reset first, so every false return leaves dataId null. Parameter is
			// 0 on every false path, including a failed TryParse, which also writes 0.
			if( pathId.IsNull() ) { return false; }

			if( !pathId.StartsWith( PathIdParamPrefix, StringComparison.Ordinal ) ) { return false; }

			var delimIndex = pathId.IndexOf( '_', PathIdParamPrefix.Length );
			if( delimIndex < 0 || delimIndex == pathId.Length - 1 ) { return false; }
			if( !UInt16.TryParse( pathId.Substring( PathIdParamPrefix.Length, delimIndex - PathIdParamPrefix.Length ), out parameter ) ) { return false; }

			// Everything after the first '_' that follows the number becomes the data id, so a
			// suffix may itself contain underscores.
			dataId = pathId.Substring( delimIndex + 1 );
			return true;
		}
		#endregion	// Internal Factory Methods

		#region Internal methods, properties and fields

		#region Methods

		/// <summary>
		/// Maps a data id from TryGetInstance to this parameter's item. The string switch is an
		/// exact, case-sensitive match. A null or unknown id returns false with changingData set to
		/// null.
		/// </summary>
		public bool TryGetChangingData( string dataPathId, out IChangingData changingData )
		{
			switch( dataPathId )
			{
			case PathIdAnyInstanceDataSuffix:
				changingData = m_anyInstanceData;
				return true;
			case PathIdOnlineFullSuffix:
				changingData = m_OnlineFull;
				return true;
			case PathIdNameSuffix:
				changingData = m_Name;
				return true;
			case PathIdUnitsSuffix:
				changingData = m_Units;
				return true;

			case PathIdInternalMinSuffix:
				changingData = m_InternalMinimum;
				return true;
			case PathIdInternalMaxSuffix:
				changingData = m_InternalMaximum;
				return true;
			case PathIdInternalDfltSuffix:
				changingData = m_InternalDefault;
				return true;
			case PathIdScaledMinSuffix:
				changingData = m_ScaledMinimum;
				return true;
			case PathIdScaledMaxSuffix:
				changingData = m_ScaledMaximum;
				return true;
			case PathIdScaledDfltSuffix:
				changingData = m_ScaledDefault;
				return true;

			case PathIdInternalValueSuffix:
				changingData = m_InternalValue;
				return true;
			case PathIdScaledValueSuffix:
				changingData = m_ScaledValue;
				return true;

			case PathIdLinkSuffix:
				changingData = m_Link;
				return true;
			case PathIdMultiplierSuffix:
				changingData = m_Multiplier;
				return true;
			case PathIdBaseSuffix:
				changingData = m_Base;
				return true;
			case PathIdDivisorSuffix:
				changingData = m_Divisor;
				return true;
			case PathIdOffsetSuffix:
				changingData = m_Offset;
				return true;
			default:
				changingData = null;
				return false;
			}
		}

		#endregion	// Methods
		#endregion
		#endregion	// Constructor/Factory Methods

		/// <summary>
		/// Factory that chooses the concrete subclass from the descriptor's data type. A definition
		/// without the ParameterExists flag is logged as an error but still built.
		/// </summary>
		internal static DpiParameterItem Create( IDpiParametersClass owner, ushort parNumber, ParameterDefinitionItemData defData, StandardResourceStrings strings )
		{
			if( !defData.Descriptor.HasFlag( DpiParameterDescriptor.ParameterExists ) )
			{
				Logger.Instance.Error( "Definition data for non-existing parameter found" );
			}

			switch( defData.Descriptor.ParameterType() )
			{
			default:
				break;
			case DpiParameterType.Bool_8:
			case DpiParameterType.Bool_16:
			case DpiParameterType.Bool_32:
				return new DpiParameterItemBit( owner, parNumber, defData, strings );
			case DpiParameterType.Byte:
			case DpiParameterType.Int16:
				// For Byte and Int16 the Enum flag is the only distinction; without it the
				// parameter is a plain integer.
				if( defData.Descriptor.HasFlag( DpiParameterDescriptor.Enum ) )
				{
					return new DpiParameterItemEnum( owner, parNumber, defData, strings );
				}
				return new DpiParameterItemInt( owner, parNumber, defData, strings );
			case DpiParameterType.Int32:
				// For Int32 the checks run in order: Enum first, then indirect, then extended
				// parameter reference. A descriptor with both Enum and an indirect extended
				// descriptor therefore becomes an enum item.
				if( defData.Descriptor.HasFlag( DpiParameterDescriptor.Enum ) )
				{
					return new DpiParameterItemEnum( owner, parNumber, defData, strings );
				}
				if( defData.ExtendedDescriptor.IsIndirect() )
				{
					return new DpiParameterItemIndirect( owner, parNumber, defData, strings );
				}
				if( defData.ExtendedDescriptor.HasFlag( DpiParameterExtendedDescriptor.ExtendedParameterRef ) )
				{
					return new DpiParameterItemExtParRef( owner, parNumber, defData, strings );
				}
				return new DpiParameterItemInt( owner, parNumber, defData, strings );
			case DpiParameterType.Char:
				return new DpiParameterItemChar( owner, parNumber, defData, strings );
			case DpiParameterType.Single:
				return new DpiParameterItemFloat( owner, parNumber, defData, strings );
			}
			// Reached for any data type not listed above, so unrecognised types fall back to the
			// integer item.
			return new DpiParameterItemInt( owner, parNumber, defData, strings );
		}

		/// <summary>
		/// Stores language text as the offline name and units with a DateTime.MinValue timestamp,
		/// under the item lock. Only when the current name data is null or empty are both name and
		/// units re-initialised from those offline values.
		/// </summary>
		internal virtual void SetLanguageData( ParameterLanguageItemData langData )
		{
			lock( ItemSyncRoot )
			{
				m_Name.OfflineValue = m_Name.GetData( langData.Name, DateTime.MinValue );
				m_Units.OfflineValue = m_Units.GetData( langData.Units, DateTime.MinValue );
				if( m_Name.Data.Value.IsNullOrEmpty() )
				{
					m_Name.ReInitLanguage( m_Name.OfflineValue );
					m_Units.ReInitLanguage( m_Units.OfflineValue );
				}
			}
		}

		/// <summary>
		/// Asks the link and the four scaled items to reload their language data. Unlike
		/// SetLanguageData, this takes no lock.
		/// </summary>
		internal virtual void ReloadLinkLanguage()
		{
			m_Link.ReloadLanguageData();
			m_ScaledValue.ReloadLanguage();
			m_ScaledDefault.ReloadLanguage();
			m_ScaledMinimum.ReloadLanguage();
			m_ScaledMaximum.ReloadLanguage();
		}

		/// <summary>
		/// Checks are made in a fixed order and the first failure is returned. A read-only
		/// parameter reports the read-only reason even while the device is active. The
		/// active-device check applies only when the descriptor has NotWritableWhenEnabled and the
		/// control IO is supported.
		/// </summary>
		public virtual Result InstanceCanWrite
		{
			get
			{
				if( !Descriptor.HasFlag( DpiParameterDescriptor.Writable ) )
				{
					return new Result( "Cannot write to read-only parameter", Resources.ReadOnly_Header, Resources.ReadOnlyReason_ReadOnly );
				}

				if( Descriptor.HasFlag( DpiParameterDescriptor.NotWritableWhenEnabled ) )
				{
					var ctrlIo = Manager.Owner.ControlIo;
					if( ctrlIo.IsSupported && ctrlIo.CommonStatus.Data.Value.HasFlag( StdDriveCommonStatuses.Active ) )
					{
						return new Result( "Cannot write to run-read-only while device is active", Resources.ReadOnly_Header, Resources.ReadOnlyReason_Active );
					}
				}

				// Refused when any bit of ProtectionLevelMask is set in the device's protection
				// mode and the extended descriptor has NotWritableWhileIOActive; both conditions
				// are needed.
				if( Manager.DeviceInfo.ProtectionMode.Data.Value.HasAnyFlag( ProtectionLevels.ProtectionLevelMask ) &&
					ExtendedDescriptor.HasFlag( DpiParameterExtendedDescriptor.NotWritableWhileIOActive )
					)
				{
					return new Result( "Cannot write while Implicit Security is active", Resources.ReadOnly_Header, Resources.ReadOnlyReason_Security );
				}

				return Result.GetSuccessResult();
			}
		}

		/// <summary>
		/// Adds a link rule on top of InstanceCanWrite: a non-zero link blocks writing the value,
		/// while 0 means no link. Any failure from InstanceCanWrite is returned unchanged before
		/// the link is checked.
		/// </summary>
		public virtual Result InstanceValueCanWrite
		{
			get
			{
				var result = InstanceCanWrite;
				if( !result.IsSuccess() ) { return result; }

				if( Link.Data.Value != 0 )
				{
					// The linked parameter is looked up in the primary module's parameters so its
					// offline name can appear in the reason. If it is not found, a result with
					// only the plain message is returned.
					var owner = Manager.Node.PrimaryModule;
					if( owner.Parameters.Items.TryGetValue( Link.Data.Value, out var linkPar ) )
					{
						return new Result( "Cannot write to a value when the parameter link is non-0", Resources.ReadOnly_Header, String.Format( CultureInfo.CurrentCulture, Resources.ReadOnlyReason_Link, linkPar.Name.OfflineValue.Value ) );
					}

					return new Result( "Cannot write to a value when the parameter link is non-0" );
				}

				return Result.GetSuccessResult();
			}
		}

		/// <summary>
		/// One full reader, created from OnlineReadFull, is shared as the read source of every data
		/// item. Only the internal value and the link get their own writers from the factory.
		/// </summary>
		internal void UpdateReadSources( IReadSourceFactory readSourceFactory )
		{
			var fullRead = readSourceFactory.GetOnlineFullReader( OnlineReadFull );
			m_anyInstanceData.ReadSource = fullRead;
			m_OnlineFull.ReadSource = fullRead;
			m_Name.ReadSource = fullRead;
			m_Units.ReadSource = fullRead;
			m_InternalDefault.ReadSource = fullRead;
			m_ScaledDefault.ReadSource = fullRead;
			m_InternalMinimum.ReadSource = fullRead;
			m_ScaledMinimum.ReadSource = fullRead;
			m_InternalMaximum.ReadSource = fullRead;
			m_ScaledMaximum.ReadSource = fullRead;
			m_Multiplier.ReadSource = fullRead;
			m_Base.ReadSource = fullRead;
			m_Divisor.ReadSource = fullRead;
			m_Offset.ReadSource = fullRead;
			m_InternalValue.ReadSource = fullRead;
			m_ScaledValue.ReadSource = fullRead;
			m_Link.ReadSource = fullRead;

			m_InternalValue.WriteSource = readSourceFactory.GetValueWriter( InternalValue );
			m_Link.WriteSource = readSourceFactory.GetLinkWriter( Link );

			// The scaled value (ScaledValue) is an enhanced version of Internal Value. It offers the ability
			// to read the value as either internal or scaled. (But can only write either internal or scaled

			// The generic write does support specifying internal/scaled
			if( m_InternalValue.WriteSource.IsNotNull() )
			{
				// ScaledValue gets a writer only when an internal value writer exists. The scaled
				// writer wraps ScaledValue itself, so this check must follow the assignment of
				// m_InternalValue.WriteSource above.
				m_ScaledValue.WriteSource = new DpiBasicParameterScaledValue.ScaledValueWriter( ScaledValue );
			}
		}

		/// <summary>
		/// Holds the description format strings the constructor passes to String.Format, with the
		/// parameter number as the argument.
		/// </summary>
		internal class StandardResourceStrings
		{
			public string AnyInstance;
			public string Name;
			public string Units;
			public string InternalMin;
			public string InternalMax;
			public string InternalDflt;
			public string ScaledMin;
			public string ScaledMax;
			public string ScaledDflt;
			public string Link;
			public string Multiplier;
			public string Base;
			public string Divisor;
			public string Offset;

			/// <summary>
			/// Picks the host-specific resource strings when isVirtual is true and returns early;
			/// otherwise it uses the ordinary parameter strings. Both branches fill the same
			/// fields.
			/// </summary>
			public StandardResourceStrings( bool isVirtual )
			{
				if( isVirtual )
				{
					AnyInstance = Resources.Desc_ParHostAnyInstanceData;
					Name = Resources.Desc_ParHostName;
					Units = Resources.Desc_ParHostUnits;
					InternalMin = Resources.Desc_ParHostInternalMin;
					InternalMax = Resources.Desc_ParHostInternalMax;
					InternalDflt = Resources.Desc_ParHostInternalDflt;
					ScaledMin = Resources.Desc_ParHostScaledMin;
					ScaledMax = Resources.Desc_ParHostScaledMax;
					ScaledDflt = Resources.Desc_ParHostScaledDflt;
					Link = Resources.Desc_ParHostLink;
					Multiplier = Resources.Desc_ParHostMultiplier;
					Base = Resources.Desc_ParHostBase;
					Divisor = Resources.Desc_ParHostDivisor;
					Offset = Resources.Desc_ParHostOffset;
					return;
				}

				AnyInstance = Resources.Desc_ParAnyInstanceData;
				Name = Resources.Desc_ParName;
				Units = Resources.Desc_ParUnits;
				InternalMin = Resources.Desc_ParInternalMin;
				InternalMax = Resources.Desc_ParInternalMax;
				InternalDflt = Resources.Desc_ParInternalDflt;
				ScaledMin = Resources.Desc_ParScaledMin;
				ScaledMax = Resources.Desc_ParScaledMax;
				ScaledDflt = Resources.Desc_ParScaledDflt;
				Link = Resources.Desc_ParLink;
				Multiplier = Resources.Desc_ParMultiplier;
				Base = Resources.Desc_ParBase;
				Divisor = Resources.Desc_ParDivisor;
				Offset = Resources.Desc_ParOffset;
			}
		}
	}
}
