/*
 * Wraps one BoardListRow of a ProjectStructure dataset as an element that links a parent I/O
 * device to a second device. Before a parent is given, SetRow must supply the row and
 * SimpleIODevice must set RefSpeDevice. Attaching then copies the parent's RefDevice into
 * RefCpxDevice and adds the row to the BoardList table. Detaching nulls RefSpeDevice and deletes
 * the row. Status comes from the row state and the parent's access flags.
 */
using System;
using System.Data;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using BoardListRow = ZalveLia.ObviFen.ProjectStructure.BoardListRow;

namespace ZalveLia.ObviFen.Control
{
	[Serializable]
	public class Isa5IoDeviceReference : AcfElement, IIsa5BoardList, IIsa5OrderedElement, IIsa5DatabaseWrapper
	{
		private BoardListRow _row;

		/// <summary>
		/// Retorna o Order associado ao elemento.
		/// </summary>
		/// <seealso cref="IIsa5OrderedElement"/>
		public new Int32 Order
		{
			get
			{
				lock (SyncRoot)
				{
					// A null Order column reads as 0 instead of throwing.
					return GetRow().IsOrderNull() ? (Int32)0 : GetRow().Order;
				}
			}
			set
			{
				lock (SyncRoot)
				{
					GetRow().Order = value;
				}
			}
		}

		protected override void SetParentCore(IAcfElement newParent)
		{
			// Setting the same parent again returns early, so the row is not added or deleted
			// twice.
			if (newParent == Parent)
			{
				return;
			}

			if (newParent == null)
			{
				DetachFromIODevice();
			}
			else
			{
				AttachToIODevice((Isa5IODevice)newParent);
			}

			// Parent still holds the old value here because base.SetParentCore runs last. Only a
			// change from some parent to none marks the status deleted.
			if (Parent != null && newParent == null)
			{
				Isa5RowWrapper.UpdateDeletedStatus(ref _status);
			}

			base.SetParentCore(newParent);
		}

		protected override AcfElementStatus GetStatusCore()
		{
			Isa5Element.FollowParentDenyAccesses(this, ref _status);

			return Isa5RowWrapper.UpdateStatus(_row, ref _status);
		}

		private void AttachToIODevice(Isa5IODevice ioDevice)
		{
			ValidateIntegrity();

			var databases = ((IIsa5DatabaseWrapper)ioDevice).GetDatabase();
			// A row already in a table is left as it is. Only a detached row is stamped and added.
			if (_row.RowState != DataRowState.Detached)
			{
				return;
			}

			_row.RefCpxDevice = ioDevice.GetRow().RefDevice;
			databases.BoardList.AddBoardListRow(_row);
		}

		private void DetachFromIODevice()
		{
			_row.SetRefSpeDeviceNull();
			// In ADO.NET, Delete removes a row still in the Added state outright. Any other row
			// stays marked Deleted until changes are accepted.
			_row.Delete();
		}

		private void ValidateIntegrity()
		{
			if (_row.IsRefSpeDeviceNull())
			{
				throw new ConstraintException("Simple IO device prior be set.");
			}
		}

		/// <summary>
		/// Define a linha de tabela que será manipulada por esta classe.
		/// </summary>
		/// <param name="boardListRow">Linha que será utilizada.</param>
		internal void SetRow(BoardListRow boardListRow)
		{
			lock (SyncRoot)
			{
				_row = boardListRow;
			}
		}

		/// <summary>
		/// Retorna a linha de tabela associada a esta instância.
		/// </summary>
		internal new BoardListRow GetRow()
		{
			return _row;
		}

		#region IIsa5DatabaseWrapper Members

		ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
		{
			lock (SyncRoot)
			{
				return (ProjectStructure)_row.Table.DataSet;
			}
		}

		#endregion

		private AcfElementStatus _status = Isa5Element.DefaultStatus;

		public IIsa5IODevice SimpleIODevice
		{
			get
			{
				if (_row.IsRefSpeDeviceNull())
				{
					return null;
				}

				var projects = ((IIsa5DatabaseWrapper)this).GetDatabase();
				// SingleOrDefault throws if two I/O device rows share the RefDevice. No match
				// yields null.
				var row = projects._I_O_device.SingleOrDefault(rowT => rowT.RefDevice == _row.RefSpeDevice);

				if (row == null)
				{
					return null;
				}

				return row.GetWrapper();
			}
			set
			{
				// Only the device's RefDevice key is stored. The value must be an Isa5IODevice for
				// the cast.
				_row.RefSpeDevice = ((Isa5IODevice)value).GetRow().RefDevice;
			}
		}
	}
}
