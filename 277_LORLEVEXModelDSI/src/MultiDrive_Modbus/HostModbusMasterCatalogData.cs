/*
 * Catalog numbers for a Modbus-master host: the drive-count parameter and its one-drive value, the
 * first slave parameter, the starting slave index, and an optional PF520 multi-drive parameter.
 * DsiHostModbusClass reads them in Initialize. Setters fail after freezing, and CloneUnfrozen
 * makes an editable copy.
 */
using System;
using System.Diagnostics;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.MultiDrive_Modbus
{
	internal class HostModbusMasterCatalogData : FreezableBase
	{
		private UInt16 m_driveCountParam = 0;
		public UInt16 DriveCountParam
		{
			[DebuggerStepThrough]
			get { return m_driveCountParam; }
			set
			{
				FailIfImmutable();
				m_driveCountParam = value;
			}
		}
		private UInt16 m_driveCountOneDrive = 0;
		public UInt16 DriveCountOneDrive
		{
			[DebuggerStepThrough]
			get { return m_driveCountOneDrive; }
			set
			{
				FailIfImmutable();
				m_driveCountOneDrive = value;
			}
		}
		private UInt16 m_slavesParam = 0;
		public UInt16 SlavesParam
		{
			[DebuggerStepThrough]
			get { return m_slavesParam; }
			set
			{
				FailIfImmutable();
				m_slavesParam = value;
			}
		}
		/// <summary>
		/// Slots below this index in DriveAddresses are null, and SlavesParam is the parameter for
		/// the slave at this index.
		/// </summary>
		private UInt16 m_slavesStart = 0;
		public UInt16 SlavesStart
		{
			[DebuggerStepThrough]
			get { return m_slavesStart; }
			set
			{
				FailIfImmutable();
				m_slavesStart = value;
			}
		}
		/// <summary>
		/// Zero means the host has no PF520 setting.
		/// </summary>
		private UInt16 m_pf520MultiDriveParam = 0;
		public UInt16 Pf520MultiDriveParam
		{
			[DebuggerStepThrough]
			get { return m_pf520MultiDriveParam; }
			set
			{
				FailIfImmutable();
				m_pf520MultiDriveParam = value;
			}
		}

		public override IFreezable CloneUnfrozen()
		{
			return new HostModbusMasterCatalogData()
			{
				DriveCountOneDrive = DriveCountOneDrive,
                DriveCountParam = DriveCountParam,
                Pf520MultiDriveParam = Pf520MultiDriveParam,
				SlavesParam = SlavesParam,
				SlavesStart = SlavesStart
			};
		}
	}
}
