/*
 * Module data for a drive acting as a Modbus slave. Initialize binds the node address, data rate,
 * comm format and an optional PF520 multi-drive flag to parameters named by
 * DriveModbusCatalogData. The PF520 flag's true value follows the master type reported by the
 * node's primary module. It is recomputed through a SingleSync subscription whenever the node's
 * port arrangement changes. TryGetChangingData maps fixed path IDs to these bindings.
 * Node_TestCanWrite refuses internal or scaled value writes to any of their parameters, and a
 * static constructor registers the slave catalog adapter.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;
using System;
using System.Diagnostics;
using System.Timers;

namespace LORLEVEX.Model.DSI.MultiDrive_Modbus
{
	internal class DsiSlaveModbusClass : DsiModuleData, IDsiSlaveModbusClass
	{
		private DriveModbusCatalogData m_CatalogData = new DriveModbusCatalogData();

		private const string s_NodeAddrPathID = "NodeAddr";

		private const string s_DataRatePathID = "DataRate";

		private const string s_CommFormatPathID = "CommFormat";

		private const string s_Pf520MultidrivePathID = "Pf520Multidrive";

		internal const string IDsiDriveModbusGuid = "F9DD103B-55F2-402E-9270-CDC7D37592B3";

		private WritableByte m_nodeAddr;

		private WritableBool m_dataRate;

		private WritableBool m_commFormat;

		private WritableBool m_multiDriveCfg;
		private SingleSync m_portSync;

		public override Boolean IsSupported
		{
			get
			{
				return ((!DeviceInfo.SupportBits.Data.Value.HasFlag(DsiSupportBits.BootMode)) && Parameters.IsSupported);
			}
		}

		public DriveModbusCatalogData CatalogData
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

		static DsiSlaveModbusClass()
		{
			Adapters.CatalogAdapters[typeof(DsiSlaveModbusClass)] = (ICatalogAdapter)(new SlaveModbusCatalogAdapter());
		}

		public DsiSlaveModbusClass() : base(new Guid(IDsiDriveModbusGuid))
		{
		}

		public IWritableByte CommNodeAddr
		{
			[DebuggerStepThrough]
			get
			{
				return m_nodeAddr;
			}
		}

		public IWritableBool CommDataRate
		{
			[DebuggerStepThrough]
			get
			{
				return m_dataRate;
			}
		}

		public IWritableBool CommFormat
		{
			[DebuggerStepThrough]
			get
			{
				return m_commFormat;
			}
		}

		public IWritableBool Pf520Multidrive
		{
			[DebuggerStepThrough]
			get { return m_multiDriveCfg; }
		}

		/// <summary>
		/// Initialize returns this version on success.
		/// </summary>
		protected override Version ObjectVersion
		{
			[DebuggerStepThrough]
			get
			{
				return Version2_PF520;
			}
		}


		protected override Version Initialize(TaskToken token)
		{
			if (!IsSupported)
			{
				return Math2.Version0;
			}

			// The subscription is made before the flag exists; Node_PortsChanged null-checks the
			// flag, since it may be absent.
			m_portSync = SingleSync.Create<FullPortArrangement>(Node.PortManagement, Node_PortsChanged);

			IDsiParametersClass o = Parameters;

			m_nodeAddr = new WritableByte(this, o.Items[CatalogData.NodeAddrParam], s_NodeAddrPathID, Properties.Resources.ModbusNodeAddr_Desc);
			// The catalog's valid values become the true values of these two booleans.
			m_dataRate = new WritableBool(this, o.Items[CatalogData.DataRateParam], s_DataRatePathID, Properties.Resources.ModbusDataRate_Desc, CatalogData.DataRateValidVal);
			m_commFormat = new WritableBool(this, o.Items[CatalogData.CommFormatParam], s_CommFormatPathID, Properties.Resources.ModbusCommFormat_Desc, CatalogData.CommFormatValidVal);

			if (CatalogData.Pf520MultiDriveParam != 0)
			{
				m_multiDriveCfg = new WritableBool(this, o.Items[CatalogData.Pf520MultiDriveParam], s_Pf520MultidrivePathID, Properties.Resources.PF5320ModbusMaster_Desc, GetPF520MultidriveTrueValue());
			}

			return ObjectVersion;
		}

		/// <summary>
		/// On each port arrangement change, refreshes the flag's true value, stamps it with the
		/// current UTC time and passes the supplied updater through.
		/// </summary>
		private void Node_PortsChanged(Datum<FullPortArrangement> data, UpdatedDataSet updater)
		{
			if (m_multiDriveCfg.IsNotNull())
			{
				m_multiDriveCfg.SetTrueValue(GetPF520MultidriveTrueValue(), DateTime.UtcNow, updater);
			}
		}

		/// <summary>
		/// Returns the master's MasterType as Int32 only for a module on port 0 whose node has a
		/// primary module exposing IDsiCommModbusClass data; every other case gives 0. For example,
		/// a module on port 2 always gets 0, whatever the master reports.
		/// </summary>
		private int GetPF520MultidriveTrueValue()
		{
			if (Port > 0)
			{
				return 0;
			}

			IDsiNode node = Node;

			if (node.PrimaryModule.IsNull())
			{
				return 0;
			}

			IDsiCommModbusClass theMaster;

			if (node.PrimaryModule.Data.TryGetValue(out theMaster))
			{
				return (Int32)theMaster.MasterType;
			}
			else
				return 0;
		}

		protected override CacheableObject CloneWithoutData()
		{
			return new DsiSlaveModbusClass();
		}

		/// <summary>
		/// An unknown ID, or the PF520 ID when no flag was created, leaves changingData null and
		/// returns false.
		/// </summary>
		public override Boolean TryGetChangingData(String pathId, out IChangingData changingData)
		{
			changingData = null;

			switch (pathId)
			{
				case s_NodeAddrPathID:
					changingData = m_nodeAddr;
					break;
				case s_DataRatePathID:
					changingData = m_dataRate;
					break;
				case s_CommFormatPathID:
					changingData = m_commFormat;
					break;
				case s_Pf520MultidrivePathID:
					changingData = m_multiDriveCfg;
					break;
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

		/// <summary>
		/// Sets a failing Result when the writable is an internal or scaled value view of one of
		/// this module's parameters; other writables pass through unchanged.
		/// </summary>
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
		/// Dereferences the three bindings that are always created, so Initialize must have
		/// completed; only the PF520 flag may be null.
		/// </summary>
		private Boolean ModbusContainsParameter(IDsiParameterItem dsiParameterItem)
		{
			return ((m_commFormat.Parameter == dsiParameterItem) ||
					 (m_dataRate.Parameter == dsiParameterItem) ||
					 (m_multiDriveCfg.IsNotNull() && m_multiDriveCfg.Parameter == dsiParameterItem) ||
					 (m_nodeAddr.Parameter == dsiParameterItem));
		}
	}
}
