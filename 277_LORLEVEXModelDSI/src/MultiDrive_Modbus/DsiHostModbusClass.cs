/*
 * Module data for a drive hosting a Modbus master. Initialize reads HostModbusMasterCatalogData to
 * bind a drive-count setting, slave address bytes and an optional PF520 multi-drive flag to the
 * node's parameters. Each binding gets a path ID that TryGetChangingData resolves. The static
 * constructor registers the catalog adapter for this type. Node_TestCanWrite, when attached to the
 * node's TestCanWrite event, refuses internal or scaled value writes to parameters these bindings
 * own, and Dispose detaches it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Diagnostics;
using System.Timers;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.StdDrive;
using System.Collections.ObjectModel;

namespace LORLEVEX.Model.DSI.MultiDrive_Modbus
{
	internal class DsiHostModbusClass : DsiModuleData, IDsiHostModbusClass
	{
		private HostModbusMasterCatalogData m_CatalogData = new HostModbusMasterCatalogData();
		
		private const string s_SlavePathIDPrefix = "Slave_";

		private const string s_Pf520MultidrivePathID = "Pf520Multidrive";

		internal const string IDsiHostModbusGuid = "CF4C8293-F77B-4E56-8755-B67E15E56F46";

		private DsiCommDriveCount m_driveCount;

		private ReadOnlyCollection<IWritableByte> m_driveAddresses;

		private WritableBool m_multiDriveCfg;

		/// <summary>
		/// False in boot mode or when parameters are unsupported. Initialize then creates nothing
		/// and returns Version0, leaving the bindings null.
		/// </summary>
		public override Boolean IsSupported
		{
			get
			{
				return ((!DeviceInfo.SupportBits.Data.Value.HasFlag(DsiSupportBits.BootMode)) && Parameters.IsSupported);
			}
		}

		public IDsiCommDriveCount DriveCount
		{
			[DebuggerStepThrough]
			get
			{
				return m_driveCount;
			}
		}

		public IWritableBool Pf520Multidrive
		{
			[DebuggerStepThrough]
			get { return m_multiDriveCfg; }
		}

		public HostModbusMasterCatalogData CatalogData
		{
			[DebuggerStepThrough]
			get
			{
				return m_CatalogData;
			}
			set
			{
				if (value.IsNull())
				{
					throw new ArgumentNullException();
				}

				m_CatalogData = value;
			}
		}

		public ReadOnlyCollection<IWritableByte> DriveAddresses
		{
			[DebuggerStepThrough]
			get
			{
				return m_driveAddresses;
			}
			private set { m_driveAddresses = value; }
		}

		static DsiHostModbusClass()
		{
			Adapters.CatalogAdapters[typeof(DsiHostModbusClass)] = (ICatalogAdapter)(new HostModbusMasterCatalogAdapter());
		}

		public DsiHostModbusClass() : base(new Guid(IDsiHostModbusGuid))
		{
		}

		protected override Version Initialize(TaskToken token)
		{
			if (!IsSupported)
			{
				return Math2.Version0;
			}

			IDsiParametersClass o = Parameters;

			m_driveCount = new DsiCommDriveCount(this, o.Items[CatalogData.DriveCountParam], CatalogData.DriveCountOneDrive);

			// An index in DriveAddresses equals the slave number: indices below SlavesStart hold
			// null, and the rest up to 4 hold bindings. For example, SlavesStart 1 gives null
			// followed by slaves 1 to 4. A SlavesStart of 5 or above leaves only nulls.
			UInt16 i = 0;
			List<IWritableByte> addresses = new List<IWritableByte>();

			for (UInt16 j = CatalogData.SlavesStart; i < j; i++)
			{
				addresses.Add(null);
			}

			for (; i < 5; i++)
			{
				// Slave i uses parameter SlavesParam + i - SlavesStart. For example, SlavesParam
				// 30 with SlavesStart 1 maps slaves 1 to 4 onto parameters 30 to 33.
				IDsiParameterItem parameter = o.Items[(UInt16)((CatalogData.SlavesParam + i) - CatalogData.SlavesStart)];

				// The path ID is the slave prefix plus the index, which TryGetChangingData matches
				// exactly.
				WritableByte addr = new WritableByte(this, parameter, s_SlavePathIDPrefix + Math2.ToDecString(i), String.Format(CultureInfo.CurrentCulture, Properties.Resources.ModbusSlaveAddr_Desc, i));
				addresses.Add(addr);
			}

			DriveAddresses = new ReadOnlyCollection<IWritableByte>(addresses);

			// A zero catalog value means there is no PF520 parameter, so the flag stays null.
			if (CatalogData.Pf520MultiDriveParam != 0)
			{
				m_multiDriveCfg = new WritableBool(this, o.Items[CatalogData.Pf520MultiDriveParam], s_Pf520MultidrivePathID, Properties.Resources.PF520ModbusIsMaster_Desc, 2);
			}

			return ObjectVersion;
		}

		protected override CacheableObject CloneWithoutData()
		{
			return new DsiHostModbusClass();
		}

		/// <summary>
		/// The PF520 ID is matched exactly, while any slave-prefixed ID is searched among the
		/// addresses, skipping null slots. Unknown IDs, or the PF520 ID when no flag exists, return
		/// false.
		/// </summary>
		public override Boolean TryGetChangingData(String pathId, out IChangingData changingData)
		{
			changingData = null;

			if (pathId == s_Pf520MultidrivePathID)
			{
				changingData = m_multiDriveCfg;
			}
			else if (pathId.StartsWith(s_SlavePathIDPrefix, StringComparison.Ordinal))
			{
				foreach (IWritableByte driveAddress in DriveAddresses)
				{
					if (driveAddress.IsNotNull() && driveAddress.PathId == pathId)
					{
						changingData = driveAddress;
						break;
					}
				}
			}

			return (changingData.IsNotNull());
		}

		public override string Description { get { return Properties.Resources.Modbus_Description; } }

		protected override void Dispose(bool disposing)
		{
			if (Node.IsNotNull())
			{
				Node.TestCanWrite -= Node_TestCanWrite;
			}

			base.Dispose(disposing);
		}

		private void Node_TestCanWrite(object sender, TestCanWriteEventArgs e)
		{
			if (CannotWriteInternalValue(e.Writable) || CannotWriteScaledValue(e.Writable))
			{
				e.CanWrite = new Result("Unable to write to Internal and Scaled Value for Modbus Parameters");
			}
		}

		private Boolean CannotWriteScaledValue(IChangingData changingData)
		{
			var scaledValueChanging = (changingData as IDsiParameterScaledValue);

			if (scaledValueChanging.IsNull())
			{
				return false;
			}

			return ModbusContainsParameter(scaledValueChanging.ParameterItem);
		}

		private Boolean CannotWriteInternalValue(IChangingData changingData)
		{
			var internalValueChanging = (changingData as IDsiParameterInternalValue);

			if (internalValueChanging.IsNull())
			{
				return false;
			}

			return ModbusContainsParameter(internalValueChanging.ParameterItem);
		}

		/// <summary>
		/// Checks the drive count, the flag when present and each non-null address. It dereferences
		/// m_driveCount and DriveAddresses, so Initialize must have run first.
		/// </summary>
		private Boolean ModbusContainsParameter(IDsiParameterItem dsiParameterItem)
		{
			return ((m_driveCount.Parameter == dsiParameterItem) ||
					 (m_multiDriveCfg.IsNotNull() && m_multiDriveCfg.Parameter == dsiParameterItem) ||
					 DriveAddresses.Any(x => x.IsNotNull() && x.Parameter.Equals(dsiParameterItem)));
		}
	}
}
