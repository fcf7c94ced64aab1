/*
 * Live data for a comm's Modbus master: a list of comm node bytes plus one Port/DriveNode pair per
 * slave. Freezing first seals each slave item and then swaps both lists for read-only wrappers.
 * Cloning builds fresh lists filled with unfrozen item copies, so editing the clone never touches
 * the frozen original.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DSI.MultiDrive_Modbus
{
	/// <summary>
	/// This is the live data for a PowerFlex comm's Modbus master.
	/// </summary>
	public class CommModbusLiveData : RecordInfo
	{
		public CommModbusLiveData()
		{
			CommNodes = new List<Byte>();
			SlaveData = new List<CommModbusLiveItemData>();
		}

		public IList<Byte> CommNodes { get; private set; }

		public IList<CommModbusLiveItemData> SlaveData { get; private set; }

		/// <summary>
		/// Items are frozen before the list is wrapped, so after freezing both the collection and
		/// each element refuse edits.
		/// </summary>
		protected override void OnFrozen()
		{
			SlaveData.ForEach(x => x.Freeze());
			SlaveData = SlaveData.AsReadOnly();
			CommNodes = CommNodes.AsReadOnly();

			base.OnFrozen();
		}

		/// <summary>
		/// A null or differently typed argument gives false. The contents are compared only when
		/// the Database flag is set; for any other record type, two instances of this class are
		/// equal. SequenceEqual is order-sensitive, so the same nodes in another order do not
		/// match.
		/// </summary>
		public override Boolean Equals(RecordInfo obj, RecordTypes recordType)
		{
			CommModbusLiveData equalsee = obj as CommModbusLiveData;

			if (equalsee.IsNull())
			{
				return false;
			}
			
			Boolean ret = true;

			if (recordType.HasFlag(RecordTypes.Database))
			{
				ret &= CommNodes.SequenceEqual(equalsee.CommNodes);
				ret &= SlaveData.SequenceEqual(equalsee.SlaveData);
			}

			return (ret);
		}

		/// <summary>
		/// Hashes both sequences regardless of record type.
		/// </summary>
		public override Int32 GetHashCode()
		{
			return (IntHashAlgorithm.GetHashCode(IntHashAlgorithm.GetSequenceHash(CommNodes), IntHashAlgorithm.GetSequenceHash(SlaveData)));
		}

		protected override RecordInfo CloneUnfrozenOverride()
		{
			return new CommModbusLiveData()
			{
				CommNodes = new List<Byte>(CommNodes),
				SlaveData = new List<CommModbusLiveItemData>(SlaveData.Select(x => (CommModbusLiveItemData)x.CloneUnfrozen()))
			};
		}
	}

	/// <summary>
	/// Pairs a port with a drive node; both setters refuse edits after freezing.
	/// </summary>
	public class CommModbusLiveItemData : FreezableBase
	{
		private Byte m_port = 0;
		public Byte Port
		{
			[DebuggerStepThrough]
			get { return m_port; }
			set
			{
				FailIfImmutable();
				m_port = value;
			}
		}

		private Byte m_driveNode = 0;
		public Byte DriveNode
		{
			[DebuggerStepThrough]
			get { return m_driveNode; }
			set
			{
				FailIfImmutable();
				m_driveNode = value;
			}
		}

		public override IFreezable CloneUnfrozen()
		{
			return new CommModbusLiveItemData() { Port = Port, DriveNode = DriveNode };
		}

		/// <summary>
		/// Two items are equal when Port and DriveNode both match, and GetHashCode combines the
		/// same two fields.
		/// </summary>
		public override Boolean Equals(object obj)
		{
			CommModbusLiveItemData comp = obj as CommModbusLiveItemData;

			if (comp.IsNull())
			{
				return false;
			}

			Boolean ret = true;

			ret &= (Port == comp.Port);
			ret &= (DriveNode == comp.DriveNode);

			return (ret);

		}

		public override Int32 GetHashCode()
		{
			return (IntHashAlgorithm.GetHashCode(Port, DriveNode));
		}
	}
}
