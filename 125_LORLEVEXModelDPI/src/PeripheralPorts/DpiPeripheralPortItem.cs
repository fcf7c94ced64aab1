/*
 * Represents one peripheral port instance and owns its three changing values: port allocation,
 * access level and reference/feedback. Their path IDs are "Item_<instance>_" plus a short name, so
 * instance 3 gets "Item_3_AccessLevel". The port's compatible drivers come from two lists. The
 * definition list, deduplicated by driver code, is used until UpdateItemForRating supplies a
 * rating list for this instance. UpdateChangingDataAdapters must run before the values can read or
 * write through a connection, since it assigns their read and write sources.
 */
namespace LORLEVEX.Model.DPI.PeripheralPorts
{
	using LORLEVEX.Model.Core;
	using LORLEVEX.Model.DPI.Parameters;
	using LORLEVEX.Model.DPI.Password;
	using LORLEVEX.Model.DPI.Properties;
	using LORLEVEX.Utilities;
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using System.Globalization;

	/// <summary>
	/// this implements IDpiPeripheralPortItem for itself
	/// </summary>
	class DpiPeripheralPortItem : IDpiPeripheralPortItem
	{
		public const string s_PathIdItemPrefix = "Item_";
		private ReadOnlyCollection<DriverInfo> m_definitionDriverList;
		private ReadOnlyCollection<DriverInfo> m_ratingDriverList;
		private DpiAccessLevelValue m_accessLevel;
		private DpiReferenceAndFeedbackValue m_referenceFeedbackValue;
		private DpiPortAllocationValue m_portAllocationValue;
		/// <summary>
		/// The access-level parameter may be null, and DpiAccessLevelValue then reads 0 and does
		/// not sync.
		/// </summary>
		public DpiPeripheralPortItem(DpiPeripheralPortsClass owner, ushort instance, IDpiParameterItem accessLevelParameter)
		{
			OwnerObject = owner;
			PortInstance = instance;
			// Instance 3 gives the prefix "Item_3_", which all three values share.
			var baseName = s_PathIdItemPrefix + instance.ToDecString() + "_";
			m_portAllocationValue = new DpiPortAllocationValue(this, baseName + DpiPortAllocationValue.PathName
				, String.Format(CultureInfo.CurrentCulture, Resources.Desc_PortAllocationX, instance));
			m_accessLevel = new DpiAccessLevelValue(this, baseName + DpiAccessLevelValue.PathName
				, String.Format(CultureInfo.CurrentCulture, Resources.Desc_AccessLevelX, instance)
				, accessLevelParameter);
			m_referenceFeedbackValue = new DpiReferenceAndFeedbackValue(this, baseName + "ReferenceFeedback"
				, String.Format(CultureInfo.CurrentCulture, Resources.RefFdbkInfo_DpiInstance, instance));
		}

		internal virtual void SetDefinitionData(PeripheralPortsDefinitionItemData itemData)
		{
			m_definitionDriverList = RemoveDuplicateDrivers(itemData.CompatibleDrivers);
		}

		/// <summary>
		/// Keeps the first driver seen for each DriverCode: codes 5, 7, 5 leave two drivers, and
		/// the first 5 wins.
		/// </summary>
		private static ReadOnlyCollection<DriverInfo> RemoveDuplicateDrivers(IList<DriverInfo> drivers)
		{
			Dictionary<ushort, DriverInfo> map = new Dictionary<ushort, DriverInfo>();
			foreach (var driver in drivers)
			{
				if (!map.ContainsKey(driver.DriverCode))
				{
					map.Add(driver.DriverCode, driver);
				}
			}
			return new ReadOnlyCollection<DriverInfo>(new List<DriverInfo>(map.Values));
		}

		public IDpiPeripheralPortsClass Manager
		{
			[DebuggerStepThrough]
			get { return OwnerObject; }
		}

		internal DpiPeripheralPortsClass OwnerObject { get; private set; }

		public ushort PortInstance { get; private set; }

		public IDpiPortAllocationValue PortAllocation
		{
			get { return this.m_portAllocationValue; }
		}

		public IDpiAccessLevelValue AccessLevel
		{
			get { return this.m_accessLevel; }
		}

		public IDpiItemReferenceAndFeedbackValue ReferenceAndFeedbackInformation
		{
			[DebuggerStepThrough]
			get { return m_referenceFeedbackValue; }
		}

		/// <summary>
		/// A rating list, when set, takes over from the definition list.
		/// </summary>
		public ReadOnlyCollection<DriverInfo> CompatibleDrivers
		{
			get
			{
				if (m_ratingDriverList.IsNotNull())
					return m_ratingDriverList;
				else
					return m_definitionDriverList;
			}
		}

		internal void UpdateItemForRating(IDictionary<ushort, IList<DriverInfo>> compatibleDrivers)
		{
			IList<DriverInfo> driverList;
			// If the rating map has no entry for this instance, the rating list is cleared so the
			// definition list applies again.
			if (!compatibleDrivers.TryGetValue(PortInstance, out driverList))
			{
				m_ratingDriverList = null;
			}
			else
			{
				m_ratingDriverList = driverList.AsReadOnly();
			}
		}

		internal void UpdateChangingDataAdapters(IReadSourceFactory factory)
		{
			m_referenceFeedbackValue.ReadSource = factory.GetItemReferenceFeedbackAdapter(m_referenceFeedbackValue);
			m_accessLevel.WriteSource = factory.GetAccessLevelReaderWriter(m_accessLevel);
			// The access level reads through the same adapter that writes it, so the factory's
			// object must also implement IReadable.
			m_accessLevel.ReadSource = (IReadable)m_accessLevel.WriteSource;
			m_portAllocationValue.ReadSource = factory.GetPortAllocationAdapter(PortAllocation);
		}

		/// <summary>
		/// The snapshot holds only the instance and the current access-level byte, so it is all
		/// that SetData can restore.
		/// </summary>
		internal PeripheralPortLiveItemData GetLiveData()
		{
			return new PeripheralPortLiveItemData()
			{
				Instance = PortInstance,
				AccessLevel = ((IChangingData<byte>)AccessLevel).Data.Value,
			};
		}

		internal void SetData(PeripheralPortLiveItemData toLoad, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
		{
			AccessLevel.SetDataOrDefault(toLoad.AccessLevel, options, utcTimeStamp, updater);
		}

		public bool TryGetIChanging(string pathId, out IChangingData changingData)
		{
			changingData = null;
			// Matches the short names without the "Item_<instance>_" prefix, and an unknown name
			// leaves null and returns false.
			switch (pathId)
			{
				case DpiPortAllocationValue.PathName: changingData = this.PortAllocation; break;
				case DpiAccessLevelValue.PathName: changingData = this.AccessLevel; break;
				case "ReferenceFeedback": changingData = this.ReferenceAndFeedbackInformation; break;
			}
			return changingData.IsNotNull();
		}

	}
}
