/*
 * Wraps one Net_ParametersRow as an element whose parent must be an Isa5NetworkInfo. Assigning a
 * parent links the row to that network's RefNet, first restoring a deleted row or adding a
 * detached one. Removing the parent clears RefNet, deletes the row and marks the status deleted.
 * Getters map null columns to an empty string, zero or false, and several setters do nothing.
 */
using System;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.FeatureMatrix.Features.DeviceManagement;
using System.Data;


namespace ZalveLia.ObviFen.DeviceManagement
{
	public class Isa5NetworkParameter : AcfElement, IIsa5NetworkParameter, IIsa5DatabaseWrapper
	{
		private ZalveLia.ObviFen.ProjectStructure.Net_ParametersRow _row;
		private AcfElementStatus _status = Isa5Element.DefaultStatus;

		internal void SetRow(ZalveLia.ObviFen.ProjectStructure.Net_ParametersRow row)
		{
			lock (SyncRoot)
			{
				_row = row;
			}
		}

		internal ZalveLia.ObviFen.ProjectStructure.Net_ParametersRow GetRow()
		{
			return _row;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_row = null;
			}

			base.Dispose(disposing);
		}

		protected override AcfElementStatus GetStatusCore()
		{
			_status = Isa5Element.FollowParentDenyAccesses(this, ref _status);
			return Isa5RowWrapper.UpdateStatus(_row, ref _status);
		}

		protected override void SetParentCore(IAcfElement newParent)
		{
			if (null == newParent)
			{
				DetachFromNetworkInfo();
			}
			else
			{
				// Any other parent type fails here with InvalidCastException.
				AttachToNetworkInfo((Isa5NetworkInfo)newParent);
			}

			if ((null != Parent) && (null == newParent))
			{
				Isa5RowWrapper.UpdateDeletedStatus(ref _status);
			}

			base.SetParentCore(newParent);
		}

		private void AttachToNetworkInfo(Isa5NetworkInfo networkInfo)
		{
			// A deleted row is restored; a row already in the table only takes a differing RefNet,
			// and only a detached row is added.
			if (DataRowState.Deleted == _row.RowState) _row.RejectChanges();
			if (DataRowState.Detached != _row.RowState)
			{
				// RejectChanges returns a row to its last accepted values, so RefNet is reassigned
				// only when that value is null or names another network.
				if (_row.IsRefNetNull() || _row.RefNet != networkInfo.GetRow().RefNet) _row.RefNet = networkInfo.GetRow().RefNet;
				return;
			}

			ProjectStructure db = ((IIsa5DatabaseWrapper)this).GetDatabase();
			// RefNet is set before the row is added, so the row enters the table already linked to
			// the network.
			_row.RefNet = networkInfo.GetRow().RefNet;
			db.Net_Parameters.AddNet_ParametersRow(_row);
		}

		private void DetachFromNetworkInfo()
		{
			// RefNet is cleared before Delete; a row in the Added state then leaves the table
			// entirely, while others stay as Deleted.
			_row.SetRefNetNull();
			_row.Delete();
		}

		public IAcfValue DefaultValue
		{
			get
			{
				if (_row.IsDefaultNull()) { return new AcfValue(string.Empty); }
				return new AcfValue(_row.Default);
			}
			// Assignments are ignored; the default comes only from the row.
			set
			{
			}
		}

		public Isa5Format Format
		{
			get
			{
				// A null RefFormat reads as Isa5Format 0; any other value is cast unchecked.
				if (_row.IsRefFormatNull()) return 0;
				return ((Isa5Format)_row.RefFormat);
			}
			set
			{
				_row.RefFormat = (Int32)value;
			}
		}

		public bool LocalNet
		{
			get
			{
				if (_row.IsLocalNetNull()) { return false; }
				return _row.LocalNet;
			}
			set
			{
				_row.LocalNet = value;
			}
		}

		public bool DistributedNet
		{
			get
			{
				if (_row.IsDistributedNetNull()) { return false; }
				return _row.DistributedNet;
			}
			set
			{
				_row.DistributedNet = value;
			}
		}

		/// <summary>
		/// Unlike the other columns, Name is read with no null check.
		/// </summary>
		public string Name
		{
			get
			{
				return _row.Name;
			}
			set
			{
				_row.Name = value;
			}
		}

		public string FullName
		{
			get
			{
				return string.Empty;
			}
		}

		protected override string GetCommentCore()
		{
			if (GetRow().IsSingleTextLineNull()) { return string.Empty; }
			return GetRow().SingleTextLine;
		}

		protected override void SetCommentCore(string comment)
		{
			_row.SingleTextLine = comment;
		}

		public int Order
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
		{
			lock (SyncRoot)
			{
				return (ProjectStructure)_row.Table.DataSet;
			}
		}
	}
}
