/*
 * Holds two catalog settings for a comm's Modbus master: an optional port byte and a master type
 * that defaults to ClassicDsi. Each setter calls FailIfImmutable, so edits are refused once the
 * object is frozen, and CloneUnfrozen copies both values into a new editable instance.
 */
using System;
using System.Diagnostics;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace LORLEVEX.Model.DSI.MultiDrive_Modbus
{
	internal class CommModbusCatalogData : FreezableBase
	{
		/// <summary>
		/// Null until a port is assigned.
		/// </summary>
		private Byte? m_modbusMasterPort = null;

		public Byte? ModbusMasterPort
		{
			[DebuggerStepThrough]
			get { return m_modbusMasterPort; }
			set
			{
				FailIfImmutable();
				m_modbusMasterPort = value;
			}
		}


		private MultiDriveMaster m_masterType = MultiDriveMaster.ClassicDsi;

		public MultiDriveMaster MasterType
		{
			[DebuggerStepThrough]
			get { return m_masterType; }
			set
			{
				FailIfImmutable();
				m_masterType = value;
			}
		}

		public override IFreezable CloneUnfrozen()
		{
			CommModbusCatalogData newInstance = new CommModbusCatalogData()
			{
				MasterType = MasterType,
				ModbusMasterPort = ModbusMasterPort
			};

			return (newInstance);
		}
	}
}
