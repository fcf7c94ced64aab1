/*
 * Presents one NetworkRow of the ProjectStructure DataSet as a symbolic element. Name and flag
 * properties read and write the row directly. The child collections are built lazily, either from
 * table rows that share the network's RefNet or from the row's own ResNetPara rows. Setting a
 * parent adds a detached row to the Network table, while clearing it deletes the row and marks the
 * status deleted. SetRow must run before other members, since nearly all of them dereference _row,
 * and SyncRoot guards the lazy setup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Network;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.FeatureMatrix.Features.DeviceManagement;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Core.Authoring;




namespace ZalveLia.ObviFen.DeviceManagement
{
	public class Isa5NetworkInfo
		: AcfSymbolicElement
		, IIsa5NetworkInfo
		, IIsa5ResourceNetworkParameterCollectionProvider
		, IIsa5VarNetParaCollectionProvider
		, IIsa5DatabaseWrapper
	{
		/// <summary>
		/// Backing row for every property, every RefNet filter and GetDatabase.
		/// </summary>
		private ZalveLia.ObviFen.ProjectStructure.NetworkRow _row;
		/// <summary>
		/// The child collections start null, are created on first access and are then kept.
		/// </summary>
		private IAcfCollection<IIsa5NetworkParameter> _networkParameters;
		private IAcfCollection<IIsa5ConnectionParameter> _connectionParameters;
		private IAcfCollection<IIsa5ResourceNetworkParameter> _resourceNetworkParameters;
		private IAcfCollection<ZalveLia.ObviFen.Control.IIsa5VarNetPara> _VarNetParas;
		/// <summary>
		/// Cached status, refreshed by GetStatusCore and switched to deleted when the parent is
		/// removed.
		/// </summary>
		private AcfElementStatus _status = Isa5Element.DefaultStatus;

		internal void SetRow(ZalveLia.ObviFen.ProjectStructure.NetworkRow row)
		{
			lock (SyncRoot)
			{
				_row = row;
			}
		}

		/// <summary>
		/// Read without SyncRoot; Isa5NetworkParameter calls it to read this network's RefNet.
		/// </summary>
		internal ZalveLia.ObviFen.ProjectStructure.NetworkRow GetRow()
		{
			return _row;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Isa5Element.DisposePart(_networkParameters);
				_networkParameters = null;
				Isa5Element.DisposePart(_connectionParameters);
				_connectionParameters = null;
				Isa5Element.DisposePart(_resourceNetworkParameters);
				_resourceNetworkParameters = null;
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// With no arguments, this element is wrapped in an AcfElementFeatureArg so the feature
		/// check has a subject.
		/// </summary>
		protected override bool DemandFeature(Guid featureId, IAcfFeatureArgs args)
		{
			return Isa5Element.ProcessDemandFeature(featureId, (AcfFeatureArgs.IsNullOrEmpty(args)) ? (new AcfElementFeatureArg(this)) : args);
		}

		protected override AcfElementStatus GetStatusCore()
		{
			// Deny-access flags from the parent are folded in first, then
			// Isa5RowWrapper.UpdateStatus combines the status with the row.
			_status = Isa5Element.FollowParentDenyAccesses(this, ref _status);
			return Isa5RowWrapper.UpdateStatus(_row, ref _status);
		}

		protected override void SetParentCore(IAcfElement newParent)
		{
			// The row is attached or deleted before base.SetParentCore, so Parent still holds the
			// old parent for the check below.
			if (null == newParent)
			{
				Detach();
			}
			else
			{
				Attach();
			}

			// Only a move from some parent to none counts as a deletion.
			if ((null != Parent) && (null == newParent))
			{
				Isa5RowWrapper.UpdateDeletedStatus(ref _status);
			}

			base.SetParentCore(newParent);
		}

		private void Attach()
		{
			// Only a detached row, such as one made with NewRow and never added, is put into the
			// Network table; a row in any other state, Deleted included, is left as it is.
			if (DataRowState.Detached != _row.RowState)
			{
				return;
			}

			ProjectStructure db = ((IIsa5DatabaseWrapper)this).GetDatabase();
			db.Network.AddNetworkRow(_row);
		}

		private void Detach()
		{
			// DataRow.Delete removes a row in the Added state outright; an Unchanged or Modified
			// row stays, marked Deleted.
			_row.Delete();
		}

		protected override string GetNameCore()
		{
			if (_row.IsNameNull()) { return string.Empty; }
			return _row.Name;
		}

		protected override IEnumerable<IAcfCollection> GetCollectionsCore()
		{
			// Appends the three inner collections to the base ones; enumerating the result builds
			// any of them not yet created.
			return base.GetCollectionsCore().Concat(GetInnerCollections());
		}

		private IEnumerable<IAcfCollection> GetInnerCollections()
		{
			yield return NetworkParameters;
			yield return ConnectionParameters;
			yield return GetResourceNetworkParameters();
		}

		public IAcfCollection<IIsa5NetworkParameter> NetworkParameters
		{
			get
			{
				// The lock makes the null check and the first build atomic, so concurrent readers
				// share one instance.
				lock (SyncRoot)
				{
					return (null == _networkParameters) ? InitializeNetworkParameters() : _networkParameters;
				}
			}
		}

		public IAcfCollection<IIsa5ConnectionParameter> ConnectionParameters
		{
			get
			{
				lock (SyncRoot)
				{
					return (null == _connectionParameters) ? InitializeConnectionParameters() : _connectionParameters;
				}
			}
		}

		private IAcfCollection<IIsa5NetworkParameter> InitializeNetworkParameters()
		{
			_networkParameters = CreateInitialNetworkParameters();
			PostInitializeChild(_networkParameters);
			return _networkParameters;
		}

		private IAcfCollection<IIsa5NetworkParameter> CreateInitialNetworkParameters()
		{
			IEnumerable<IIsa5NetworkParameter> parameters = GetInitialNetworkParameters();
			return new Isa5NetworkParameterCollection(parameters);
		}

		private IEnumerable<IIsa5NetworkParameter> GetInitialNetworkParameters()
		{
			ProjectStructure db = ((IIsa5DatabaseWrapper)this).GetDatabase();
			// Deferred query: it keeps the non-deleted Net_Parameters rows whose RefNet equals
			// this row's, so a network with RefNet 4 gets only rows with RefNet 4, each wrapped by
			// GetWrapper.
			var parameters = db.Net_Parameters.Where(row => ((row.RowState != DataRowState.Deleted) && (row.RefNet == this._row.RefNet))).Select(row => row.GetWrapper());
			return parameters;
		}

		private IAcfCollection<IIsa5ConnectionParameter> InitializeConnectionParameters()
		{
			_connectionParameters = CreateInitialConnectionParameters();
			PostInitializeChild(_connectionParameters);
			return _connectionParameters;
		}

		private IAcfCollection<IIsa5ConnectionParameter> CreateInitialConnectionParameters()
		{
			IEnumerable<IIsa5ConnectionParameter> parameters = GetInitialConnectionParameters();
			return new Isa5ConnectionParameterCollection(parameters);
		}

		private IEnumerable<IIsa5ConnectionParameter> GetInitialConnectionParameters()
		{
			ProjectStructure db = ((IIsa5DatabaseWrapper)this).GetDatabase();
			// Same selection as above, taken from the ConnectPara table.
			var parameters = db.ConnectPara.Where(row => ((row.RowState != DataRowState.Deleted) && (row.RefNet == this._row.RefNet))).Select(row => row.GetWrapper());
			return parameters;
		}

		public string MultiLineComment
		{
			get
			{
				return string.Empty;
			}
			set
			{
				// nothing, multi line comment are not supported.
			}
		}

		public string Help
		{
			get
			{
				return string.Empty;
			}
			set
			{
				// nothing, help at this level is not supported.
			}
		}

		/// <summary>
		/// These flag properties use the columns with no null check, unlike Isa5NetworkParameter,
		/// which maps null to false.
		/// </summary>
		public bool LocalNet
		{
			get
			{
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
				return _row.DistributedNet;
			}
			set
			{
				_row.DistributedNet = value;
			}
		}

		public bool UsedForBinding
		{
			get
			{
				return _row.UsedForBinding;
			}
			set
			{
				_row.UsedForBinding = value;
			}
		}

		public bool BindingService
		{
			get
			{
				return _row.BindingService;
			}
			set
			{
				_row.BindingService = value;
			}
		}

		public bool AllowWorkbenchCommunications
		{
			get
			{
				return _row.AllowWorkbenchCommunications;
			}
			set
			{
				_row.AllowWorkbenchCommunications = value;
			}
		}

		ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
		{
			lock (SyncRoot)
			{
				// Casts the DataSet of the row's table; a table owned by another DataSet type
				// throws InvalidCastException.
				return (ProjectStructure)_row.Table.DataSet;
			}
		}

		#region IIsa5ResourceNetworkParameterCollectionProvider Members

		public IAcfCollection<IIsa5ResourceNetworkParameter> ResourceNetworkParameters
		{
			get
			{
				lock (SyncRoot)
				{
					return GetResourceNetworkParameters();
				}
			}
		}

		/// <summary>
		/// These rows come from _row.GetResNetParaRows() instead of a RefNet filter over a whole
		/// table; deleted rows are skipped.
		/// </summary>
		private IEnumerable<IIsa5ResourceNetworkParameter> GetInitialResourceNetworkParameters()
		{
			var parameters = from row in _row.GetResNetParaRows() where (row.RowState != DataRowState.Deleted) select row.GetWrapper();
			return parameters;
		}

		private IAcfCollection<IIsa5ResourceNetworkParameter> GetResourceNetworkParameters()
		{
			// Takes no lock itself; the ResourceNetworkParameters property calls it inside
			// SyncRoot, while GetInnerCollections calls it directly.
			return (null != _resourceNetworkParameters) ? _resourceNetworkParameters : InitializeResourceNetworkParameters();
		}

		private IAcfCollection<IIsa5ResourceNetworkParameter> InitializeResourceNetworkParameters()
		{
			_resourceNetworkParameters = new Isa5ResourceNetworkParameterCollection(GetInitialResourceNetworkParameters());
			PostInitializeChild(_resourceNetworkParameters);
			return _resourceNetworkParameters;
		}

		public IIsa5ResourceNetworkParameter CreateNetworkParameter()
		{
			// Callers always get NotSupportedException.
			throw new NotSupportedException();
		}

		#endregion


		#region IIsa5VarNetParaCollectionProvider メンバ

		public IAcfCollection<ZalveLia.ObviFen.Control.IIsa5VarNetPara> VarNetParaCollection
		{
			get
			{
				lock (SyncRoot)
				{
					// Built on first access like the others, but not among the collections that
					// GetCollectionsCore reports.
					return GetVarNetPara();
				}
			}
		}

		private IAcfCollection<ZalveLia.ObviFen.Control.IIsa5VarNetPara> GetVarNetPara()
		{
			return (null != _VarNetParas) ? _VarNetParas : InitializeVarNetPara();
		}

		private IAcfCollection<ZalveLia.ObviFen.Control.IIsa5VarNetPara> InitializeVarNetPara()
		{
			_VarNetParas = CreateInitialVarNetPara();
			PostInitializeChild(_VarNetParas);
			return _VarNetParas;
		}

		private IAcfCollection<ZalveLia.ObviFen.Control.IIsa5VarNetPara> CreateInitialVarNetPara()
		{
			return new ZalveLia.ObviFen.ComponentModel.Isa5Collection<ZalveLia.ObviFen.Control.IIsa5VarNetPara>(GetInitialVarNetPara());
		}

		private IEnumerable<ZalveLia.ObviFen.Control.IIsa5VarNetPara> GetInitialVarNetPara()
		{
			ProjectStructure db = ((IIsa5DatabaseWrapper)this).GetDatabase();
			// Non-deleted VarNetPara rows whose RefNet matches this network's, wrapped by
			// GetWrapper.
			IEnumerable<ZalveLia.ObviFen.Control.IIsa5VarNetPara> parameters = db.VarNetPara.Where(row => ((row.RowState != DataRowState.Deleted) && (row.RefNet == this._row.RefNet))).Select(row => row.GetWrapper());
			return parameters;
		}

		#endregion


		protected override void SetNameCore(string newName)
		{
			_row.Name = newName;
		}
	}



	
}
