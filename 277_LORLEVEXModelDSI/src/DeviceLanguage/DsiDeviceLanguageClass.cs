/*
 * Provides the DSI device-language module. DsiDeviceLanguageClass owns one DsiLanguageValue,
 * DeviceLanguageCatalogData holds its catalog settings, and PreInitDeviceLanguageStep runs its
 * early set-up. Start-up has two phases. PreInitialize picks a read source for the connection type
 * and performs the opening read. Initialize then applies the catalog parameter, language list and
 * transpose flag, and tells the value when parameters are initialized. Both phases do nothing for
 * a device in boot mode.
 */
namespace LORLEVEX.Model.DSI.DeviceLanguage
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using LORLEVEX.Model.Core;
	using LORLEVEX.Model.DSI.DeviceInfo;
	using LORLEVEX.Model.DSI.Parameters;
	using LORLEVEX.Model.StdDrive;
	using LORLEVEX.Model.StdDrive.DeviceLanguage;
	using LORLEVEX.Utilities;
	using LORLEVEX.Utilities.Message;

	using LocalProperties = LORLEVEX.Model.DSI.Properties.Resources;

	internal class DsiDeviceLanguageClass : DsiModuleData, IDsiDeviceLanguageClass
	{
		#region Fields

		internal const string IDsiDeviceLanguageGuid = "56D4ECDB-C73D-493F-9946-0B0F834E4938";
		private const string s_LanguagePathId = "Language";

		private DsiLanguageValue m_language;

		#endregion

		#region Constructor

		/// <summary>
		/// Registers the catalog adapter for this type, and a DpiReadSourceFactory keyed by the
		/// language GUID paired with the DpiMessage GUID; PreInitialize builds its lookup key from
		/// DataGuid and the primary connection type.
		/// </summary>
		static DsiDeviceLanguageClass()
		{
			Guid deviceLanguageGuid = Guid.Parse(IDsiDeviceLanguageGuid);

			Adapters.CatalogAdapters[typeof(DsiDeviceLanguageClass)] = new DeviceLanguageCatalogAdapter();

			DataToConnectionId deviceLanguageReadDataToSrc = new DataToConnectionId(deviceLanguageGuid, typeof(DpiMessage).GUID);
			Adapters.ChangingDataToSourceAdapterFactories[deviceLanguageReadDataToSrc] = new DpiReadSourceFactory();
		}

		public DsiDeviceLanguageClass()
			: base(new Guid(IDsiDeviceLanguageGuid))
		{
			m_language = new DsiLanguageValue(this);
		}

		#endregion

		#region Initialization

		internal void PreInitialize(TaskToken token)
		{
			if (DeviceInfo.SupportBits.Data.Value.HasFlag(DsiSupportBits.BootMode))
			{
				return;
			}

			DataToConnectionId key = new DataToConnectionId(DataGuid, Connection.PrimaryConnectionType);
			object value;
			// A missing entry, or one that is not an IReadSourceFactory, leaves the value's
			// existing read source in place; the opening read below runs either way.
			Adapters.ChangingDataToSourceAdapterFactories.TryGetValue(key, out value);

			IReadSourceFactory readFactory = value as IReadSourceFactory;
			if (readFactory.IsNotNull())
			{
				m_language.ReadSource = readFactory.GetLanguageReader(m_language);
			}

			Language.OpeningRead(token);
		}

		protected override Version Initialize(TaskToken token)
		{
			if (DeviceInfo.SupportBits.Data.Value.HasFlag(DsiSupportBits.BootMode))
			{
				return Math2.Version0;
			}

			// Values come from CatalogData; its setter rejects null, so when no catalog data was
			// assigned the default empty instance is used.
			m_language.SetParameter(CatalogData.LanguageParameter);
			m_language.AddAvailableLanguages(CatalogData.LanguageValues);
			m_language.SetTransposeParameterValues(CatalogData.TransposeParameterValues);

			IDsiParametersClass parameters = Owner.Data.GetValue_NoInitialize<IDsiParametersClass>();
			// If parameters have already finished initializing, the value is notified now; the
			// handler attached below notifies it again once all module data is initialized, so
			// ParametersInitialized can run twice.
			if (parameters.InitResult.InitAmount == InitializedAmount.Succeeded)
			{
				m_language.ParametersInitialized();
			}

			Owner.AllModuleDataInitialized += Owner_AllModuleDataInitialized;

			return ObjectVersion;
		}

		private void Owner_AllModuleDataInitialized(object sender, EventArgs e)
		{
			m_language.ParametersInitialized();
		}

		#endregion

		#region CacheableObject Implementation

		protected override CacheableObject CloneWithoutData()
		{
			return new DsiDeviceLanguageClass();
		}

		#endregion

		#region IDsiDeviceLanguageClass Member

		public override bool IsSupported
		{
			get { return true; }
		}

		private DeviceLanguageCatalogData m_catalogData = new DeviceLanguageCatalogData();
		public DeviceLanguageCatalogData CatalogData
		{
			get { return m_catalogData; }
			set
			{
				if (value.IsNull())
				{
					throw new ArgumentNullException();
				}

				m_catalogData = value;
			}
		}

		public IDsiLanguageValue Language
		{
			get { return m_language; }
		}

		#endregion

		#region IChangingDataProvider Member

		/// <summary>
		/// Only the Language path yields data; any other path gives null and false.
		/// </summary>
		public override bool TryGetChangingData(string pathId, out IChangingData changingData)
		{
			changingData = null;
			switch (pathId)
			{
				case s_LanguagePathId:
					changingData = m_language;
					break;

				default:
					changingData = null;
					break;
			}

			return changingData.IsNotNull();
		}

		#endregion

		#region IModuleData Members

		public override string Description
		{
			get { return LocalProperties.DeviceLanguage_Description; }
		}

		public IEnumerable<Guid> SecondaryKeys
		{
			get { return new[] { typeof(IDsiDeviceLanguageClass).GUID, typeof(IStdDriveDeviceLanguageClass).GUID }; }
		}

		#endregion

		#region IStdDriveDeviceLanguageClass Members

		/// <summary>
		/// The explicit implementation exposes the same DsiLanguageValue under the standard-drive
		/// interface.
		/// </summary>
		IStdDriveLanguageValue IStdDriveDeviceLanguageClass.Language
		{
			get { return Language; }
		}

		#endregion
	}

	/// <summary>
	/// Catalog settings for the language module; each setter calls FailIfImmutable, so values can
	/// change only before the instance is frozen.
	/// </summary>
	public class DeviceLanguageCatalogData : FreezableBase
	{
		#region Fields

		private bool m_isSupported = false;
		private bool m_transposeParameterValues = false;
		private ushort m_languageParameter = 0;
		private IList<Tuple<int, StdDriveLanguage>> m_languageValues =
			new List<Tuple<int, StdDriveLanguage>>();

		#endregion

		#region Public Properties

		public bool IsSupported
		{
			get { return m_isSupported; }
			set
			{
				FailIfImmutable();
				m_isSupported = value;
			}
		}
		public bool TransposeParameterValues
		{
			get { return m_transposeParameterValues; }
			set
			{
				FailIfImmutable();
				m_transposeParameterValues = value;
			}
		}

		public ushort LanguageParameter
		{
			get { return m_languageParameter; }
			set
			{
				FailIfImmutable();
				m_languageParameter = value;
			}
		}
		public IList<Tuple<int, StdDriveLanguage>> LanguageValues
		{
			get { return m_languageValues; }
		}

		#endregion

		#region Protected Members

		protected override void OnFrozen()
		{
			base.OnFrozen();

			// Freezing also swaps the language list for a read-only wrapper, because
			// LanguageValues has no setter where FailIfImmutable could guard it.
			m_languageValues = m_languageValues.AsReadOnly();
		}

		#endregion

		#region IFreezeable Members

		/// <summary>
		/// The copy gets its own new list filled with the same tuples, so it can be edited without
		/// touching the frozen original.
		/// </summary>
		public override IFreezable CloneUnfrozen()
		{
			DeviceLanguageCatalogData clone = new DeviceLanguageCatalogData
			{
				IsSupported = IsSupported,
				LanguageParameter = LanguageParameter,
				TransposeParameterValues = TransposeParameterValues,
			};
			clone.LanguageValues.AddRange(LanguageValues);

			return clone;
		}

		#endregion

		#region Object Overrides

		/// <summary>
		/// Compares the three scalars and the language list in order; GetHashCode combines the same
		/// four inputs, so equal instances hash alike.
		/// </summary>
		public override bool Equals(object obj)
		{
			DeviceLanguageCatalogData target = obj as DeviceLanguageCatalogData;
			if (target.IsNull())
			{
				return false;
			}

			return (IsSupported == target.IsSupported)
				&& (LanguageParameter == target.LanguageParameter)
				&& (TransposeParameterValues == target.TransposeParameterValues)
				&& (LanguageValues.SequenceEqual(target.LanguageValues));
		}

		public override int GetHashCode()
		{
			return IntHashAlgorithm.GetHashCode(
				IsSupported,
				LanguageParameter,
				TransposeParameterValues,
				IntHashAlgorithm.GetSequenceHash(LanguageValues));
		}

		#endregion
	}

	/// <summary>
	/// A single shared instance runs PreInitialize on a module's language data, fetched without
	/// triggering initialization; modules without that data are skipped.
	/// </summary>
	public class PreInitDeviceLanguageStep : IInitializeModule
	{
		#region Singleton

		private static readonly PreInitDeviceLanguageStep s_Instance = new PreInitDeviceLanguageStep();

		public static PreInitDeviceLanguageStep Instance { get { return s_Instance; } }

		#endregion

		#region Constructor

		private PreInitDeviceLanguageStep()
		{

		}

		#endregion

		#region IInitializeModule Members

		public void Initialize(IModule module, TaskToken token)
		{
			IDsiDeviceLanguageClass language;
			if (module.Data.TryGetValue_NoInitialize<IDsiDeviceLanguageClass>(out language))
			{
				((DsiDeviceLanguageClass)language).PreInitialize(token);
			}
		}

		#endregion
	}
}
