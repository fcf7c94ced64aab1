using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using JetBrains.Annotations;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
	/// <summary>
	/// Helper class for catalog information.
	/// </summary>
	public class DeviceInfoCatalogData : FreezableBase
	{
		//From AddPeriphDesc Index Item
		private LocalizedString m_addPeriphDesc = new LocalizedString();

		/// <summary>
		/// Defaults to empty so the NotNull contract on CompatibleFamilyName holds before anything
		/// is set.
		/// </summary>
		private string m_compatibleFamilyText = string.Empty; //From CompatibleFamyName NodeItem

		//From AttributeColNodeItem
		private bool m_badCfgUserText;
		private bool m_badRatingTable;
		private bool m_badTimeObject;
		private string m_defaultConfigText = string.Empty;
		private string m_extraFamilyText = string.Empty;
		private bool m_forceOverrideCfgText;
		private bool m_isTemporaryDevice;
		/// <summary>
		/// -1 is the "not set" default for both the driver code and the preferred port; zero is a
		/// real value.
		/// </summary>
		private int m_overrideSiDriverCode = -1;
		private int m_preferredDefaultPort = -1;
		/// <summary>
		/// Zero means the write mask is not shown to the user, as the property doc describes.
		/// </summary>
		private ushort m_writeMaskConfigParameter;
		private ushort m_peripheralsInHostQueues;
		private bool m_isSafetyCard;
		/// <summary>
		/// Null means the device has no Hz parameter; Equals and GetHashCode keep null apart from
		/// zero.
		/// </summary>
		private System.Nullable<ushort> m_hzConfigParameter;
		private System.Nullable<ushort> m_hzActualParameter;

		private bool m_knownGoodChecksum;
		private DpiXmlLoadOptions m_uploadOptions;
		private DpiXmlLoadOptions m_downloadOptions;
		private IList<byte> m_compatibleFamilyCodes = new List<byte>();
		private IList<DpiId> m_compatibleTypes = new List<DpiId>();
		private bool m_isUnicastSupported;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public DeviceInfoCatalogData()
		{
			// Created here and not in a field initializer because the property has a private
			// setter that OnFrozen replaces with a read-only wrapper.
			CustomMajorRevisions = new List<int>();
		}

		/// <summary>
		/// Indicates the extra name of the family, example: "SMC-3".
		/// </summary>
		[NotNull]
		public string ExtraFamilyText
		{
			[DebuggerStepThrough]
			get { return m_extraFamilyText; }
			// Every setter checks first, so once the object is frozen a set throws and the field
			// keeps its old value.
			set { FailIfImmutable();
			m_extraFamilyText = value; }
		}
		/// <summary>
		/// Indicates the name of the family, example: "SMC Flex".
		/// </summary>
		[NotNull]
		public string CompatibleFamilyName
		{
			[DebuggerStepThrough]
			get { return m_compatibleFamilyText; }
			set { FailIfImmutable();
			m_compatibleFamilyText = value; }
		}
		/// <summary>
		/// Indicates the expected configuration.
		/// </summary>
		[NotNull]
		public string DefaultConfigText
		{
			[DebuggerStepThrough]
			get { return m_defaultConfigText; }
			set { FailIfImmutable();
			m_defaultConfigText = value; }
		}
		/// <summary>
		/// Indicates if we should ask for a configuration if the text field is blank OR if the text field doesn't match our
		/// expected config value.
		/// </summary>
		public bool ForceOverrideCfgText
		{
			[DebuggerStepThrough]
			get { return m_forceOverrideCfgText; }
			set { FailIfImmutable();
			m_forceOverrideCfgText = value; }
		}
		/// <summary>
		/// Indicates if the device supports safety features.
		/// </summary>
		public bool IsSafetyCard
		{
			[DebuggerStepThrough]
			get { return m_isSafetyCard; }
			set { FailIfImmutable();
			m_isSafetyCard = value; }
		}

		/// <summary>
		/// Gets the additional peripheral description dictionary where the key is always the peripheral type as returned
		/// by <see cref="Peripheral.TypeQuery"/>.
		/// </summary>
		[NotNull]
		public LocalizedString AddPeriphDesc
		{
			// There is no setter; callers change the entries in place before freezing, and
			// OnFrozen freezes the same instance.
			[DebuggerStepThrough]
			get { return m_addPeriphDesc; }
		}
		/// <summary>
		/// Indicates the si driver code to use, this is mostly used for devices we don't know the exact code.
		/// </summary>
		public int OverrideSiDriverCode
		{
			[DebuggerStepThrough]
			get { return m_overrideSiDriverCode; }
			set { FailIfImmutable();
			m_overrideSiDriverCode = value; }
		}
		/// <summary>
		/// Indicates there is a known bad CFG text that matches conditions match. (normally manufacturer general
		/// data not project data.
		/// </summary>
		public bool KnownGoodChecksum
		{
			[DebuggerStepThrough]
			get { return m_knownGoodChecksum; }
			set { FailIfImmutable();
			m_knownGoodChecksum = value; }
		}
		/// <summary>
		/// Indicates if the config text is known to be BAD for specific project specific data
		/// (overrides <see cref="DeviceInfoCatalogData.KnownGoodChecksum" />.
		/// </summary>
		public bool BadCfgUserText
		{
			[DebuggerStepThrough]
			get { return m_badCfgUserText; }
			set { FailIfImmutable();
			m_badCfgUserText = value; }
		}
		/// <summary>
		/// Indicates the prefered default port.
		/// </summary>
		public int PreferredDefaultPort
		{
			[DebuggerStepThrough]
			get { return m_preferredDefaultPort; }
			set { FailIfImmutable();
			m_preferredDefaultPort = value; }
		}
		/// <summary>
		/// Indicates if the upload record types should be obtained from this device.
		/// </summary>
		public DpiXmlLoadOptions UploadOptions
		{
			[DebuggerStepThrough]
			get { return m_uploadOptions; }
			set { FailIfImmutable();
			m_uploadOptions = value; }
		}
		/// <summary>
		/// Indicates if the download record types should be obtained from this device.
		/// </summary>
		public DpiXmlLoadOptions DownloadOptions
		{
			[DebuggerStepThrough]
			get { return m_downloadOptions; }
			set { FailIfImmutable();
			m_downloadOptions = value; }
		}
		/// <summary>
		/// Indicates if the device has a bad time object.
		/// </summary>
		public bool BadTimeObject
		{
			[DebuggerStepThrough]
			get { return m_badTimeObject; }
			set { FailIfImmutable();
			m_badTimeObject = value; }
		}
		/// <summary>
		/// Indicates if the device has a bad rating table.
		/// </summary>
		public bool BadRatingTable
		{
			[DebuggerStepThrough]
			get { return m_badRatingTable;}
			set { FailIfImmutable(); m_badRatingTable = value; }
		}
		/// <summary>
		/// Indicates what family codes this is compatible with.
		/// </summary>
		[NotNull]
		public IList<byte> CompatibleFamilyCodes
		{
			[DebuggerStepThrough]
			get { return m_compatibleFamilyCodes; }
		}
		/// <summary>
		/// This is to indicate that we can see this temporarily this trip, this is mostly to override the cannot read
		/// on creation.
		/// </summary>
		public bool IsTemporaryDevice
		{
			[DebuggerStepThrough]
			get { return m_isTemporaryDevice;}
			set { FailIfImmutable(); m_isTemporaryDevice = value; }
		}
		/// <summary>
		/// Indicates a list of minor revisions that break the ability to communicate (due to new functionality)
		/// eg. calling the default ID_BROADCAST works on standard adapter but does not on custom adapter.
		/// </summary>
		// Because of a limitation in adaptation, we can't make this immutable
		public IList<int> CustomMajorRevisions
		{
			// The private setter lets OnFrozen swap in a read-only view after freezing; before
			// that, items can be added from outside.
			get; private set;
		}
		/// <summary>
		/// Indicates a list of DPI types that this device is compatible with. Some adapters appear to be flash-compatible
		/// with different adapters.
		/// </summary>
		// Because of a limitation in adaptation, we can't make this immutable
		public IList<DpiId> CompatibleTypes
		{
			// Not wrapped when frozen, so items can still be added after Freeze.
			[DebuggerStepThrough]
			get { return m_compatibleTypes; }
		}
		
		/// <summary>
		/// Indicates the configuration parameter index for the parameter that indicates if R/W configuration
		/// parameters, such as powerups, can be written or changed. If zero or not exposed the safety mask is not exposed to the user.
		/// </summary>
		public ushort WriteMaskConfigParameter
		{
			[DebuggerStepThrough]
			get { return m_writeMaskConfigParameter; }
			set { FailIfImmutable(); m_writeMaskConfigParameter = value; }
		}

		/// <summary>
		/// Gets the count of peripherals communicating with the host queues, if zero then no communications
		/// are currently going on.
		/// </summary>
		public ushort PeripheralsInHostQueues
		{
			[DebuggerStepThrough]
			get { return m_peripheralsInHostQueues; }
			set { FailIfImmutable(); m_peripheralsInHostQueues = value; }
		}

		/// <summary>
		/// Indicates unicast support (or not).
		/// </summary>
		public bool IsUnicastSupported
		{
			[DebuggerStepThrough]
			get { return m_isUnicastSupported; }
			set { FailIfImmutable(); m_isUnicastSupported = value; }
		}
		/// <summary>
		/// Gets the HZ config assembly instance number.
		/// </summary>
		public ushort? HzConfigParameter {
			[DebuggerStepThrough]
			get { return m_hzConfigParameter; }
			set { FailIfImmutable(); m_hzConfigParameter = value; }
		}

		/// <summary>
		/// Gets the actual HZ parameter.
		/// </summary>
		public ushort? HzActualParameter {
			[DebuggerStepThrough]
			get { return m_hzActualParameter; }
			set { FailIfImmutable(); m_hzActualParameter = value; }
		}

		#region FreezableBase

		/// <summary>
		/// Performs operations required when the object is frozen.
		/// </summary>
		protected override void OnFrozen()
		{
			base.OnFrozen();

			// Copied before wrapping so a caller who kept the old list reference can no longer
			// change the frozen data.
			m_compatibleFamilyCodes = new List<byte>(m_compatibleFamilyCodes).AsReadOnly();
			// Wraps the live list without a copy, so changes through another reference to the old
			// list stay visible.
			CustomMajorRevisions = CustomMajorRevisions.AsReadOnly();
			m_addPeriphDesc.Freeze();
		}

		/// <summary>
		/// Creates an unfrozen copy of this object.
		/// </summary>
		/// <returns>Unfrozen copy of this object. May be self.</returns>
		public override IFreezable CloneUnfrozen()
		{
			// Scalar properties are set through their setters, which is allowed because the new
			// copy is not frozen yet.
			var copy = new DeviceInfoCatalogData
			{
				BadCfgUserText = BadCfgUserText,
				BadTimeObject = BadTimeObject,
				BadRatingTable = BadRatingTable,
				DefaultConfigText = DefaultConfigText,
				DownloadOptions = DownloadOptions,
				ExtraFamilyText = ExtraFamilyText,
				CompatibleFamilyName = CompatibleFamilyName,
				ForceOverrideCfgText = ForceOverrideCfgText,
				IsTemporaryDevice = IsTemporaryDevice,
				KnownGoodChecksum = KnownGoodChecksum,
				OverrideSiDriverCode = OverrideSiDriverCode,
				PreferredDefaultPort = PreferredDefaultPort,
				UploadOptions = UploadOptions,
				IsSafetyCard = IsSafetyCard,
				WriteMaskConfigParameter = WriteMaskConfigParameter,
				PeripheralsInHostQueues = PeripheralsInHostQueues,
				IsUnicastSupported = IsUnicastSupported,
				HzConfigParameter = HzConfigParameter,
				HzActualParameter = HzActualParameter
			};

			// Collections are copied by value after construction so the copy never shares lists
			// with a frozen source.
			copy.AddPeriphDesc.Strings.AddRange(AddPeriphDesc.Strings);
			copy.CompatibleFamilyCodes.AddRange(CompatibleFamilyCodes);
			copy.CustomMajorRevisions.AddRange(CustomMajorRevisions);
			copy.CompatibleTypes.AddRange(CompatibleTypes);

			return copy;
		}
		/// <summary>
		/// Determines whether the specified <see cref="System.Object" /> is equal to this instance.
		/// </summary>
		/// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
		/// <returns>
		/// 	<c>true</c> if the specified <see cref="System.Object" /> is equal to this instance;
		/// otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals(object obj)
		{
			var rhs = obj as DeviceInfoCatalogData;

			if (rhs.IsNull())
				return false;

			// The lists compare by order, so the same items in a different order are unequal. The
			// nullable Hz values compare through int? so null equals only null.
			if (!AddPeriphDesc.Equals(rhs.AddPeriphDesc) ||
				BadCfgUserText != rhs.BadCfgUserText ||
				BadTimeObject != rhs.BadTimeObject ||
				BadRatingTable != rhs.BadRatingTable ||
				!CompatibleFamilyCodes.SequenceEqual(rhs.CompatibleFamilyCodes) ||
				DownloadOptions != rhs.DownloadOptions ||
				DefaultConfigText != rhs.DefaultConfigText ||
				CompatibleFamilyName != rhs.CompatibleFamilyName ||
				ExtraFamilyText != rhs.ExtraFamilyText ||
				IsTemporaryDevice != rhs.IsTemporaryDevice ||
				KnownGoodChecksum != rhs.KnownGoodChecksum ||
				OverrideSiDriverCode != rhs.OverrideSiDriverCode ||
				PreferredDefaultPort != rhs.PreferredDefaultPort ||
				UploadOptions != rhs.UploadOptions ||
				!CustomMajorRevisions.SequenceEqual(rhs.CustomMajorRevisions) ||
				!CompatibleTypes.SequenceEqual(rhs.CompatibleTypes) ||
				IsSafetyCard != rhs.IsSafetyCard ||
				WriteMaskConfigParameter != rhs.WriteMaskConfigParameter ||
				PeripheralsInHostQueues != rhs.PeripheralsInHostQueues ||
				IsUnicastSupported != rhs.IsUnicastSupported ||
				(int?)HzConfigParameter != (int?)rhs.HzConfigParameter ||
				(int?)HzActualParameter != (int?)rhs.HzActualParameter)
				return false;

			return true;
		}
		/// <summary>
		///                     Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		///                     A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
		/// </returns>
		public override int GetHashCode()
		{
			// CustomMajorRevisions and CompatibleTypes are passed as sequence hashes, as
			// CompatibleFamilyCodes is, so equal lists that are separate instances hash the
			// same.
			return IntHashAlgorithm.GetHashCode(AddPeriphDesc, BadCfgUserText, BadTimeObject, BadRatingTable,
				IntHashAlgorithm.GetSequenceHash(CompatibleFamilyCodes), DownloadOptions, DefaultConfigText,
				ExtraFamilyText, CompatibleFamilyName, IsTemporaryDevice, KnownGoodChecksum,
				OverrideSiDriverCode, PreferredDefaultPort, UploadOptions, IntHashAlgorithm.GetSequenceHash(CustomMajorRevisions),
				IntHashAlgorithm.GetSequenceHash(CompatibleTypes), IsSafetyCard, WriteMaskConfigParameter, PeripheralsInHostQueues,
				IsUnicastSupported, HzConfigParameter, HzActualParameter);
		}

		#endregion
	}
}
