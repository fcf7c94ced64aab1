/*
 * Wraps one DPM_NetworkRow of the ProjectStructure dataset as a device-management network element.
 * Giving it a parent adds the row to the dataset and creates one Instance_of_Net_parameters row
 * for each parameter of the linked network info. Removing the parent deletes the row. Parameter
 * instances and connections are loaded lazily on first access: parameters come from instance rows
 * matching RefDPMNetwork, and connections come from the first Isa5Library's connections whose
 * Network is this element. IsWorkbenchNetwork and Info edits pass through DemandFeature, which
 * checks IsFeatureAllowed first. SetRow has to run before most members, because they dereference
 * _row without a null check.
 */
namespace ZalveLia.ObviFen.DeviceManagement
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Linq;

	using ZalveLia.Acf;
	using ZalveLia.Acf.DeviceManagement;
	using ZalveLia.Acf.Control.Network;
	using ZalveLia.Acf.Core.Rights;
	using ZalveLia.Acf.Globalization;
	using ZalveLia.ObviFen.ComponentModel;
	using ZalveLia.ObviFen.Control.Iec61131;
	using ZalveLia.ObviFen.Globalization;
	using ZalveLia.Acf.Core;

	[TypeDescriptionProvider(typeof(TypeDescriptionProviderProxy))]
	public class Isa5DPMNetwork
		: AcfSymbolicElement, IIsa5Network, IAcfNetwork2, IIsa5DatabaseWrapper, IAcfIsFeatureAllowed
	{
		// NOTE: a network has not to be created independently but through the device management library,
		// because some network parameters has to be instantiated, not only linked
		private ProjectStructure.DPM_NetworkRow	_row;

		// collections of loosely coupled parts
		private IAcfCollection<IIsa5NetworkNetParameter>	_networkNetParameters;
		private IAcfCollection<IAcfConnection>				_connections;

		/// <summary>
		/// Built together with _connections in InitializeConnections and dropped on Dispose.
		/// </summary>
		private Isa5CollectionSyncAsym						_connectionSync;

		/// <summary>
		/// Holds the value passed to SetRefOfCurrentTarget, and -1 until then.
		/// </summary>
		private int				_refCurrTarget = -1;
		/// <summary>
		/// Mutated in place by GetStatusCore and by SetParentCore when the element is detached.
		/// </summary>
		private AcfElementStatus _status  = Isa5Element.DefaultStatus;

		public Isa5DPMNetwork()
			: base(AcfFeatures.EditNetwork)
		{
		}

		public void SetRefOfCurrentTarget(int refTarget)
		{
			this._refCurrTarget = refTarget;
		}

		internal void SetRow(ProjectStructure.DPM_NetworkRow row)
		{
			// Uses the same SyncRoot lock as GetDatabase and Info, while GetRow reads the field
			// without it.
			lock (SyncRoot)
			{
				this._row = row;
			}
		}

		internal ProjectStructure.DPM_NetworkRow GetRow()
		{
			return this._row;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Only the parameter collection is disposed, and only on explicit disposal; the
				// fields are cleared on both paths.
				Isa5Element.DisposePart(this._networkNetParameters);
			}

			this._networkNetParameters = null;
			this._connectionSync = null;
			this._row = null;
			this._networkNetParameters = null;

			base.Dispose(disposing);
		}

		protected override AcfElementStatus GetStatusCore()
		{
			// Parent deny flags are folded in first, then the row state decides the final status.
			Isa5Element.FollowParentDenyAccesses(this, ref this._status);

			// Reads the status from the row on each call rather than caching it.
			return Isa5RowWrapper.UpdateStatus(this._row, ref this._status);
		}

		protected override void SetParentCore(IAcfElement newParent)
		{
			if (newParent == this.Parent)
			{
				// Returning early keeps the same row from being added or deleted twice.
				return;
			}

			if (newParent == null)
			{
				this.DetachFromDataSet();
			}
			else
			{
				this.AttachToDataSet();
			}

			// Parent still holds the old parent here, because base.SetParentCore runs last, so
			// this branch fires only when a parented network is detached.
			if (this.Parent != null && newParent == null)
			{
				Isa5RowWrapper.UpdateDeletedStatus(ref this._status);
			}

			base.SetParentCore(newParent);
		}

		private void AttachToDataSet()
		{
			ProjectStructure project = ((IIsa5DatabaseWrapper)this).GetDatabase();

			ProjectStructure.DPM_NetworkRow row = this.GetRow();
			// Only a Detached row is added, so parameter instances are created once. A row that
			// was added and then deleted before AcceptChanges returns to Detached and is added
			// again, while a committed deleted row stays Deleted and is skipped.
			if (row.RowState != System.Data.DataRowState.Detached)
			{
				return;
			}

			project.DPM_Network.AddDPM_NetworkRow(row);

			// Info reads the row's NetworkRow, so the network info must be linked before the
			// element gets a parent.
			CreateNetworkParameterInstance((Isa5NetworkInfo)this.Info);
		}

		private void DetachFromDataSet()
		{
			// On an Added row, Delete removes it from the table outright; on a committed row, it
			// only marks it Deleted.
			this.GetRow().Delete();
		}

		private void CreateNetworkParameterInstance(Isa5NetworkInfo networkInfo)
		{
			ProjectStructure project = ((IIsa5DatabaseWrapper)networkInfo).GetDatabase();

			// Replaces any earlier collection; this one does not go through PostInitializeChild.
			this._networkNetParameters = new Isa5NetworkNetParameterCollection();

			EnumerableRowCollection<IIsa5NetworkParameter> networkParameters =
				project.Net_Parameters.Where(row => row.RowState != DataRowState.Deleted && row.RefNet == networkInfo.GetRow().RefNet).
				Select(row => (IIsa5NetworkParameter)row.GetWrapper());

			foreach (Isa5NetworkParameter networkParameter in networkParameters)
			{
				ProjectStructure.Instance_of_Net_parametersRow instance_of_Net_parametersRow = project.Instance_of_Net_parameters.NewInstance_of_Net_parametersRow();

				instance_of_Net_parametersRow.RefDPMNetwork = this._row.RefDPMNetwork;
				instance_of_Net_parametersRow.RefNetParameters = networkParameter.GetRow().RefNetParameters;
				instance_of_Net_parametersRow.Value = networkParameter.DefaultValue.ToString();

				// The return ends the whole loop, so once a row is reported as present, that
				// parameter and every later one get no instance.
				if (project.Instance_of_Net_parameters.Contains(instance_of_Net_parametersRow))
				{
					return;
				}

				project.Instance_of_Net_parameters.AddInstance_of_Net_parametersRow(instance_of_Net_parametersRow);

				// NOTE: no need to set the current row when initial database is empty
				IIsa5NetworkNetParameter networkNetParameter = instance_of_Net_parametersRow.GetWrapper();
				// The parent is set before the item joins the collection.
				networkNetParameter.Parent = this;
				this._networkNetParameters.Add(networkNetParameter);
			}
		}

		#region IIsa5Network Members

		public IAcfCollection<IIsa5NetworkNetParameter> NetworkParameters
		{
			// If AttachToDataSet already built the collection, that one is returned as is.
			get { return this._networkNetParameters ?? InitializeNetworkNetParameters(); }
		}

		public bool IsWorkbenchNetwork
		{
			get
			{
				if (this._row == null || this._row.RowState == DataRowState.Deleted)
				{
					return false;
				}
				// A null column counts as false.
				return (!this._row.IsIsWorkbenchNetworkNull()) && this._row.IsWorkbenchNetwork;
			}
			set
			{
				// A refusal, including one from IsFeatureAllowed when the info disallows workbench
				// communications, leaves the row unchanged and raises no notification.
				if (!DemandFeature("IsWorkbenchNetwork", AcfFeatures.EditNetwork, new AcfElementAndPropertyFeatureArgs(this, "IsWorkbenchNetwork")))
				{
					return;
				}
				this._row.IsWorkbenchNetwork = value;
				NotifyPropertyChanged("IsWorkbenchNetwork");
			}
		}

		public int RefDPMNetwork
		{
			get { return this._row.RefDPMNetwork; }
		}

		public int RefNet
		{
			get 
			{
				if (this._row.IsRefNetNull())
				{
					// -1 stands for a row with no network reference.
					return -1;
				}

				return this._row.RefNet;
			}
		}

		private IAcfCollection<IIsa5NetworkNetParameter> InitializeNetworkNetParameters()
		{
			this._networkNetParameters = CreateInitialNetworkNetParameters();
			this.PostInitializeChild(this._networkNetParameters);

			return this._networkNetParameters;
		}

		/// <summary>
		/// Create a set of parameters of this network.
		/// </summary>
		private IAcfCollection<IIsa5NetworkNetParameter> CreateInitialNetworkNetParameters()
		{
			// retreive the network parameters for this network
			var networkNetParameters = GetInitialNetworkNetParameters();

			// create a Net Parameter collection
			return new Isa5NetworkNetParameterCollection(networkNetParameters);
		}

		private IEnumerable<IIsa5NetworkNetParameter> GetInitialNetworkNetParameters()
		{
			ProjectStructure project = ((IIsa5DatabaseWrapper)this).GetDatabase();

			// This query is deferred and is evaluated when the collection constructor enumerates
			// it.
			var networkNetParameters = project.Instance_of_Net_parameters.
				Where(row => row.RowState != DataRowState.Deleted &&
					row.RefDPMNetwork == this._row.RefDPMNetwork).                
				Select(row => row.GetWrapper());

			return networkNetParameters;
		}

		#endregion

		protected override string GetNameCore()
		{
			if (!this._row.IsNameNull())
			{
				return this._row.Name;
			}

			return string.Empty;
		}

		protected override void SetNameCore(string newName)
		{
			this._row.Name = newName;
		}

		/// <summary>
		/// Example: parent full name "Lib" and Info.Name "Net" give "Lib.Net" while Name is empty,
		/// and "Lib.A" once Name is "A". Without Info, the prefix is empty, as in ".A".
		/// </summary>
		protected override string GetFullNameCore()
		{
			string name = string.Empty;
			string nameSpace = string.Empty;

			if (this.Info != null)
			{
				name = this.Info.Name;
				
				if (this.Info.ParentSymbolicElement != null)
				{
					nameSpace = this.Info.ParentSymbolicElement.FullName;
				}
			}

			if (this.Name == string.Empty)
			{
				return string.Format("{0}.{1}", nameSpace , name);
			}
			else
			{
				return string.Format("{0}.{1}", nameSpace, this.Name);
			}
		}

		#region IAcfNetwork Members

		protected virtual IAcfNetworkInfo GetInfoCore()
		{
			// Null when the row has no linked network row.
			if (this.GetRow().NetworkRow == null)
			{
				return null;
			}

			return this.GetRow().NetworkRow.GetWrapper();
		}

		protected virtual void SetInfoCore(IAcfNetworkInfo info)
		{
			// A value that is not an Isa5NetworkInfo throws InvalidCastException.
			this.GetRow().NetworkRow = ((Isa5NetworkInfo)info).GetRow();
		}

		#endregion

		#region IAcfNetwork Members

		protected virtual IAcfCollection<IAcfConnection> GetLibraryConnections()
		{
			// With no Isa5Library among the thread elements, an empty collection is returned, so
			// the network has no connections.
			Isa5Library library = GetThreadElements<Isa5Library>().FirstOrDefault();

			if (library == null)
			{
				return new Isa5ConnectionCollection();
			}

			return library.Connections;
		}

		#endregion

		#region IIsa5DatabaseWrapper Members

		ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
		{
			ProjectStructure project;
			lock (SyncRoot)
			{
				// A detached row created by NewRow still has its Table, so AttachToDataSet can
				// reach the dataset before the row is added.
				project = (ProjectStructure)this._row.Table.DataSet;
			}
			return project;
		}

		#endregion

		#region IAcfNetwork Members

		public IAcfNetworkInfo Info
		{
			get 
			{
				lock (SyncRoot)
				{
					return GetInfoCore();
				}
			}
			set
			{
				// A refused feature returns silently before the lock is taken.
				if (!DemandFeature("SetInfo", AcfFeatures.EditNetwork, AcfFeatureArgs.Empty))
				{
					return;
				}

				lock (SyncRoot)
				{
					SetInfoCore(value);
				}
			
			}
		}

		#endregion

		#region IAcfConnectionCollectionProvider Members

		public IAcfCollection<IAcfConnection> Connections
		{
			get { return this._connections ?? InitializeConnections(); }
		}

		public IAcfConnection CreateConnection(IAcfDeviceNode deviceNode)
		{
			Isa5Connection connection = (Isa5Connection)CreatePart(typeof(IAcfConnection));
			// The node must be an Isa5Configuration. The connection is returned without being
			// added to Connections.
			connection.SetConfigurationSilence((Isa5Configuration) deviceNode);

			return connection;
		}

		#endregion

		private IAcfCollection<IAcfConnection> InitializeConnections()
		{
			this._connections = CreateConnectionsCore();
			this.PostInitializeChild(this._connections);

			// Must run after _connections is assigned, because the sync uses that collection as
			// its Target.
			InitializeConnectionSync();

			return this._connections;
		}

		private void InitializeConnectionSync()
		{
			this._connectionSync = new Isa5CollectionSyncAsym();
			this._connectionSync.Source = new Isa5CollectionSyncAsym(GetLibraryConnections(), this._connectionSync);
			this._connectionSync.Target = this._connections;
			this._connectionSync.InitializeIndexes();

			// Filters by the collection's aggregator, so only connections of that network are
			// mirrored.
			this._connectionSync.Condition = (collection, item) =>
			{
				// only synchronize this network connections
				var network = (IAcfNetwork)collection.Aggregator;
				var connection = (IAcfConnection)item;

				return connection.Network == network;
			};
		}

		protected virtual IAcfCollection<IAcfConnection> CreateConnectionsCore()
		{
			// retreive the connections of this network
			var connections = GetInitialConnections();

			return new Isa5ConnectionCollection(connections);
		}

		protected IEnumerable<IAcfConnection> GetInitialConnections()
		{
			// For interface types, == compares references, so only connections pointing to this
			// exact instance match. The query is deferred.
			var connections 
				= GetLibraryConnections().
				Where(connection => connection.Network == this);

			return connections;
		}

		public bool IsFeatureAllowed(Guid feature, IAcfFeatureArgs args)
		{
			if (feature == AcfFeatures.EditNetwork)
			{
				// restrict the property editing 'Allowed in multi-network'
				// when device information don't authorize it
				var propertyFeatureArgs = args as IAcfPropertyFeatureArgs;
				// Example: editing IsWorkbenchNetwork on a network whose info has
				// AllowWorkbenchCommunications false is refused, while every other feature and
				// property is allowed.
				if (propertyFeatureArgs != null
					&& propertyFeatureArgs.PropertyName.Equals("IsWorkbenchNetwork")
					&& ((Isa5NetworkInfo)this.Info).AllowWorkbenchCommunications == false)
				{
					return false;
				}
			}

			return true;
		}

		protected override bool DemandFeature(Guid featureId, IAcfFeatureArgs args)
		{
			if (!IsFeatureAllowed(featureId, args))
			{
				return false;
			}

			// Empty args are replaced by an element argument for this network.
			return Isa5Element.ProcessDemandFeature(featureId, AcfFeatureArgs.IsNullOrEmpty(args) ? new AcfElementFeatureArg(this) : args);
		}

	}
}
