/*
 * Model of a device's DPI port verification object. It owns the class-level conflict bits and the
 * accept command, plus one item per instance that carries device information. Initialize runs only
 * when the device supports the object. It wires read and write sources from the registered
 * factory, creates instances 1 to MaxInstanceNumber, and starts the conflict-bits read.
 * TryGetChangingData resolves path ids to these nodes, passing "Item_n_" paths on to the matching
 * item.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Utilities;
using Math2 = LORLEVEX.Utilities.Math2;

namespace LORLEVEX.Model.DPI.PortVerification
{
	/// <summary>DPI port verification class</summary>
	internal partial class DpiPortVerificationClass : DpiModuleData, IDpiPortVerificationClass
	{
		internal const string IDpiPortVerificationGuid = "C9FFD24F-4433-428D-B5D7-374892424ADA";
		private const string s_PathToItemPrefix = "Item_";

		/// <summary>
		/// The list is filled only by Initialize; outside code sees it only through the read-only
		/// Items wrapper made over it.
		/// </summary>
		private List<IDpiPortVerificationItem> m_instances = new List<IDpiPortVerificationItem>();
		private PortVerificationDefinitionData m_definitionData = new PortVerificationDefinitionData();
		private DpiDeviceConflictBits m_deviceConflictBits;
		private DpiPortAcceptCommand m_acceptCommand;

		public DpiPortVerificationClass()
			: base(new Guid(IDpiPortVerificationGuid))
		{
			m_deviceConflictBits = new DpiDeviceConflictBits(this);
			m_acceptCommand = new DpiPortAcceptCommand(this);

			// Items wraps the live list, so instances that Initialize adds later appear in Items
			// as well.
			Items = new ReadOnlyCollection<IDpiPortVerificationItem>(m_instances);
		}

		protected override CacheableObject CloneWithoutData()
		{
			return new DpiPortVerificationClass();
		}

		/// <summary>Initialize (may update the data from connection)</summary>
		protected override Version Initialize(TaskToken token)
		{
			// For unsupported devices no items or sources are created, and the version returned is
			// zero.
			if (!IsSupported)
				return Utilities.Math2.Version0;
			var guid = new DataToConnectionId(DataGuid, Connection.PrimaryConnectionType);
			object objectToken;
			Adapters.ChangingDataToSourceAdapterFactories.TryGetValue(guid, out objectToken);
			var factory = objectToken as IReadSourceFactory;
			// If no factory is registered for this connection type, the sources stay unset, but
			// items are still created without readers.
			if (factory.IsNotNull())
			{
				m_deviceConflictBits.ReadSource = factory.GetDeviceConflictBitsReader(DeviceConflictBits);
				m_acceptCommand.WriteSource = factory.GetPortAcceptCommandWriter(PortAcceptCommand);
			}

			// Instance numbers are 1-based. With MaxInstanceNumber 3, items 1, 2 and 3 get the
			// prefixes "Item_1_", "Item_2_" and "Item_3_"; a maximum of zero creates none.
			for (int i = 1; i <= DefinitionData.MaxInstanceNumber; i++)
			{
				m_instances.Add(new DpiPortVerificationItem(this, (ushort)i, s_PathToItemPrefix + Utilities.Math2.ToDecString(i) + "_", factory));
			}

			DeviceConflictBits.OpeningRead(token);

			return DefinitionData.Version;
		}

		#region INodeCacheable Members

		public override bool IsSupported
		{
			get
			{
				// A device in boot mode is treated as unsupported, whatever its extended support
				// bits say.
				if (DpiInterpreter.IsInBootMode(((IChangingData<DpiProductSupportOptions>)DeviceInfo.SupportBits).Data.Value))
					return false;
				return DeviceInfo.ExtendedSupportBits.ConstantOptions.HasFlag(DpiProductExtendedSupportOptions.PortVerificationObj);
			}
		}

		#endregion
		#region IDpiPortVerificationClass Members

		public PortVerificationDefinitionData DefinitionData
		{
			get
			{
				return m_definitionData;
			}
			set
			{
				// A null definition is rejected, so Initialize can always read MaxInstanceNumber
				// and Version.
				Guard.ArgumentNotNull(value, "value");
				m_definitionData = value;
			}
		}

		public IDpiDeviceConflictBits DeviceConflictBits
		{
			get { return m_deviceConflictBits; }
		}

		public IDpiPortAcceptCommand PortAcceptCommand
		{
			get { return m_acceptCommand; }
		}

		public IReadOnlyList<IDpiPortVerificationItem> Items { get; private set; }

		#endregion
		#region IDataManager Members

		public override bool TryGetChangingData(string pathId, out IChangingData changingData)
		{
			changingData = null;
			// The class-level nodes are matched first by their exact path names.
			switch (pathId)
			{
				case DpiDeviceConflictBits.PathName:
					changingData = DeviceConflictBits;
					break;
				case DpiPortAcceptCommand.PathName:
					changingData = PortAcceptCommand;
					break;
			}

			if (changingData.IsNotNull()) return true;

			if (pathId.StartsWith(s_PathToItemPrefix, StringComparison.Ordinal))
			{
				// For "Item_3_DeviceInformation", the underscore after the 5-character prefix is
				// at index 6, which gives the number "3" and the rest "DeviceInformation".
				var indexDex = pathId.IndexOf('_', s_PathToItemPrefix.Length);
				// A path with no second underscore, or nothing after it, cannot name an item's
				// node.
				if (indexDex < 0 || indexDex == pathId.Length - 1) return false;
				int indexInt;
				if (!Math2.TryParseInteger(pathId.Substring(s_PathToItemPrefix.Length, indexDex - s_PathToItemPrefix.Length), out indexInt))
					return false;
				IDpiPortVerificationItem item;
				// Numbers are 1-based, so 0, or a number past the item count, finds no item.
				if (indexInt < 1 || !Items.TryGetAtReadOnly(indexInt - 1, out item))
					return false;
				return ((DpiPortVerificationItem)item).TryGetIChanging(pathId.Substring(indexDex + 1), out changingData);
			}
			return false;
		}

		public override string Description
		{
			get { return Resources.PortVerification_Description; }
		}

		#endregion
	}
}
