/*
 * Keeps the node's port arrangement: which device id sits in each numbered port, and which ports
 * are primary and connected. Writes go through SetData under the write lock. It merges or checks
 * the incoming arrangement and saves live module data that must survive id changes. It then
 * publishes the new Data with an undo entry and asks the node helpers to rebuild ports, then
 * re-applies the saved data and syncs dynamic peripheral parameters. Queries (new peripherals,
 * moves, versions, configs, types, replacements) build candidates on cloned NodeInfo snapshots
 * under the read lock, then release it before ValidateWithoutChangeList, which takes the read lock
 * itself. Offline, rating and selection parameter syncs feed their changes back into SetData
 * within the same update set.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.AddIns;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.DynamicPeripheral;
using LORLEVEX.Model.DPI.PeripheralPorts;
using LORLEVEX.Model.DPI.RatingTable;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DPI.Properties;

namespace LORLEVEX.Model.DPI.Node
{
	internal class DpiPortManagement : Object, IDpiPortManagement
	{
		#region Class Private Data Members and Constructors
		/// <summary>
		/// Catalog data shared by all instances. It supplies the brand, the peripheral module
		/// groups and the CanBePeripheralModule checks used when listing candidates and validating
		/// arrangements. It stays an empty NodeCatalogData unless the static constructor finds a
		/// DpiNode in the catalog.
		/// </summary>
		private static NodeCatalogData s_dpiNodeXml;

		private IDpiNode m_node;
		private DpiNode.INodePortHelpers m_nodeHelpers;
		/// <summary>
		/// Exposed through SyncRoot and held inside the write lock for the whole of SetDataHelper,
		/// so code that locks SyncRoot never sees Data between its old and new values.
		/// </summary>
		private object m_syncRoot = new Object();
		/// <summary>
		/// Queries and validation share the read lock and SetData takes the write lock. The default
		/// constructor gives a lock without recursion, so a thread already holding it cannot take
		/// it again. For that reason the query methods exit the read lock before calling
		/// ValidateWithoutChangeList or Validate.
		/// </summary>
		private ReaderWriterLockSlim m_locker = new ReaderWriterLockSlim();
		/// <summary>
		/// Set only while offline with a primary module. It is closed and re-created on every port
		/// update, so at most one rating sync is alive.
		/// </summary>
		private SingleSync m_ratingSync;
		/// <summary>
		/// Created lazily the first time the primary module supports dynamic peripherals. Its item
		/// list is cleared on every port update and refilled only when offline.
		/// </summary>
		private MultiSync m_dynamicPeripheralParametersSync;
		/// <summary>
		/// Number of undisposed DisableSetData handles. While it is nonzero, SetData returns false
		/// and changes nothing. It is changed only through Interlocked.
		/// </summary>
		private int m_lockSetDataCount;

		static DpiPortManagement()
		{
			s_dpiNodeXml = new NodeCatalogData();
			// The callback passed to GetNode does nothing. When the response data is not a
			// DpiNode, the empty catalog data created above remains in use.
			var response = ObjectCatalog.Default.GetNode(DpiId.EmptyABId, n => { });
			if (response.Data is DpiNode nodeInfo)
			{
				s_dpiNodeXml = nodeInfo.CatalogData;
			}
		}

		/// <summary>
		/// Data starts as Default: an empty arrangement stamped with DateTime.MinValue. The
		/// ValidateValue subscription lets rating changes proposed on the primary module be checked
		/// against the ports they would affect.
		/// </summary>
		public DpiPortManagement(DpiNode node, DpiNode.INodePortHelpers helpers)
		{
			m_node = node;
			m_nodeHelpers = helpers;
			// Default builds a new empty arrangement each time it is read, so this instance is not
			// shared with any other caller.
			Data = Default;
			((INode)m_node).ValidateValue += Node_ValidateValue;
		}
		#endregion

		#region IChangingData Area
		internal const string PathName = @"PortManagement";

		public Datum<FullPortArrangement> Data
		{
			get; private set;
		}

		#region Writable Members
		/// <summary>
		/// Wraps an arrangement in a datum with empty text and the given timestamp. SetDataHelper
		/// also uses it to build the empty arrangement it falls back to on failure.
		/// </summary>
		public Datum<FullPortArrangement> GetData(FullPortArrangement value, DateTime utcTimeStamp) { return new Datum<FullPortArrangement>(value, string.Empty, utcTimeStamp); }
		public Datum<FullPortArrangement> Default { get { return GetData(FullPortArrangement.GetEmpty(), DateTime.MinValue); } }

		IDataManager IChangingData.Manager { get { return m_node; } }
		public string Description => Resources.PortManagement_Desc;
		/// <summary>
		/// True whenever the node this object was built with is present. No other condition is
		/// checked.
		/// </summary>
		public bool IsSupported { get { if (Manager.IsNull()) { return false; } return true; } }
		Datum IChangingData.Data => Data;
		public IReadable ReadSource { get; set; }
		public string PathId => PathName;
		#endregion
		#endregion

		#region IWritableData Area
		public bool SetData(Datum data, UpdatedDataSet updater)
		{
			// A private token is created for the write and disposed once the write returns.
			using (var initializeToken = new TaskToken())
			{
				return SetData(data, initializeToken, updater);
			}
		}

		public bool SetData(Datum data, TaskToken initializeToken, UpdatedDataSet updater)
		{
			// Turns a plain arrangement datum into an exact one with the same timestamp. The cast
			// throws InvalidCastException if the datum does not carry a FullPortArrangement.
			var exactData = new Datum<DpiExactArrangement>(new DpiExactArrangement(((Datum<FullPortArrangement>)data).Value), string.Empty, data.UtcTimeStamp);
			return SetData(exactData, initializeToken, updater);
		}

		/// <summary>
		/// Exact-arrangement entry point; every SetData overload ends here. The disable count is
		/// read before the write lock is taken, so only handles that already exist at that moment
		/// block the write.
		/// </summary>
		public bool SetData(Datum<DpiExactArrangement> exactData, TaskToken initializeToken, UpdatedDataSet updater)
		{
			if (m_lockSetDataCount != 0)
			{
				return false;
			}
			// The write lock keeps every read-locked query and validation out while the
			// arrangement is replaced. The inner lock on m_syncRoot serves code that synchronizes
			// on SyncRoot instead.
			m_locker.EnterWriteLock();
			try
			{
				lock (m_syncRoot)
				{
					return SetDataHelper(exactData, initializeToken, updater);
				}
			}
			finally
			{
				m_locker.ExitWriteLock();
			}
		}

		/// <summary>
		/// Applies one arrangement change. It normalizes the arrangement, saves live data,
		/// publishes Data together with an undo entry, and rebuilds ports through the node helpers.
		/// If that rebuild throws, it first falls back to an empty arrangement and then rethrows.
		/// The return value is whatever the updater reported when the undo entry was added.
		/// </summary>
		private bool SetDataHelper(Datum<DpiExactArrangement> exactData, TaskToken initializeToken,
			UpdatedDataSet updater)
		{
			DateTime oldTimeStamp = Data.UtcTimeStamp;
			FullPortArrangement oldValue = Data.Value;
			FullPortArrangement updateValue = exactData.Value.PortArrangement;
			FullPortArrangement updatedArrangement;
			// A partial update is merged onto the current value. A full update is accepted only if
			// it starts from the current value; for example, a full update built from a Data that
			// another write has since replaced is rejected with InvalidOperationException.
			if (!updateValue.HasFullUpdate)
			{
				updatedArrangement = new FullPortArrangement(oldValue, updateValue, Manager.Utility);
			}
			else if(updateValue.StartsAtArrangement(oldValue))
			{
				updatedArrangement = updateValue;
			}
			else
			{
				throw new InvalidOperationException(@"Attempting to modify ports in unexpected way");
			}

			IDpiPort port;
			// Keyed by the destination port. Holds the live data of the real and virtual modules
			// captured before the ports are rebuilt, which is written back to whatever modules sit
			// at that port afterwards.
			var originalModules = new Dictionary<byte, Tuple<ModuleRecordInfo, ModuleRecordInfo>>();
			// First pass: every change that keeps a port but carries a different id (a replacement
			// or a version change) records the old modules' live data under the new port. For
			// example, a device at port 4 whose id changes is saved under key 4 and restored onto
			// the new module at port 4.
			foreach (PortChange kvp in updatedArrangement.Changes)
			{
				port = m_node.GetPort(kvp.OriginalPort);
				if (port != null)
				{
					if ((kvp.NewPort != null) && (kvp.NewId != kvp.OriginalId))
					{
						originalModules[kvp.NewPort.Value] = new Tuple<ModuleRecordInfo, ModuleRecordInfo>(
							port.Real.IsNotNull() ? ModuleCacheAdapter.Instance.GetData(port.Real.Data, RecordTypes.AllLiveData, GetLiveDataOptions.None) : null,
							port.Virtual.IsNotNull() ? ModuleCacheAdapter.Instance.GetData(port.Virtual.Data, RecordTypes.AllLiveData, GetLiveDataOptions.None) : null);
					}
				}
			}
			// Second pass, over the exact per-port ids. A port that no change touches can still
			// get a different virtual id. When the new virtual id is compatible with the present
			// one, its live data is also saved so the swap on the virtual side keeps it.
			foreach (KeyValuePair<byte, Tuple<DpiId, DpiSiId>> kvp in exactData.Value.ExactIds)
			{
				if (!originalModules.ContainsKey(kvp.Key))
				{
					bool isUpdated = false;
					// This scan uses the changes of the incoming update, not the merged
					// arrangement, to decide whether the port was already handled.
					foreach (PortChange change in exactData.Value.PortArrangement.Changes)
					{
						if ((change.NewPort != null) && (change.NewPort == kvp.Key))
						{
							isUpdated = true;
							break;
						}
						if ((change.OriginalPort != null) && (change.OriginalPort == kvp.Key))
						{
							isUpdated = true;
							break;
						}
					}
					if (!isUpdated)
					{
						if (m_node.Ports.TryGetValue(kvp.Key, out port))
						{
							if ((port.VirtualId.IsNotNull()) && (port.VirtualId != kvp.Value.Item2) && (Manager.Utility.AreIdsCompatible(port.VirtualId, kvp.Value.Item2)))
							{
								originalModules[kvp.Key] = new Tuple<ModuleRecordInfo, ModuleRecordInfo>(
									port.Real.IsNotNull() ? ModuleCacheAdapter.Instance.GetData(port.Real.Data, RecordTypes.AllLiveData, GetLiveDataOptions.None) : null,
									port.Virtual.IsNotNull() ? ModuleCacheAdapter.Instance.GetData(port.Virtual.Data, RecordTypes.AllLiveData, GetLiveDataOptions.None) : null);
							}
						}
					}
				}
			}

			// Three datums. The new Data drops the old-arrangement history. The update entry keeps
			// that history. The inverse reverses the change and carries the old timestamp, so
			// undoing it also restores the earlier timestamp.
			var updatedInfo = new Datum<FullPortArrangement>(updatedArrangement.GetWithoutOldData(), string.Empty, exactData.UtcTimeStamp);
			var updateInfo = new Datum<FullPortArrangement>(updatedArrangement, string.Empty, exactData.UtcTimeStamp);
			var inverseInfo = new Datum<FullPortArrangement>(updatedArrangement.GetReverse(), string.Empty, oldTimeStamp);
			DpiExactArrangement exactArrangement = new DpiExactArrangement(exactData.Value, updatedArrangement);
			var updateAction = new UpdateInfo(this, updateInfo, inverseInfo);
			// Data is replaced before UpdatePorts runs, so helpers and validators that read Data
			// during the rebuild already see the new arrangement.
			Data = updatedInfo;
			// The updater's answer becomes the return value and also decides whether the node is
			// marked dirty at the end.
			bool updatedValue = updater.AddUpdate(updateAction);

			try
			{
				// Ports are rebuilt only when the value differs or the update lists changes.
				// Rewriting an identical arrangement that lists no changes skips the rebuild
				// entirely.
				if ((!oldValue.Equals(updateValue)) || (updateValue.Changes.Count > 0))
				{
					// The old rating sync is closed before UpdatePorts. Rating changes caused by
					// the port rebuild therefore do not reach SyncToRatingChange through the
					// previous sync; a new sync is made only after the rebuild.
					if (m_ratingSync.IsNotNull())
					{
						m_ratingSync.Close();
					}
					m_nodeHelpers.UpdatePorts(exactArrangement, initializeToken, updater);

					//if offline, and we just updated the ports (which would change the rating information in the 
					//device info), sync to the rating information so that it doesn't reset the port info
					if (m_node.Connection.IsOffline() && Manager.PrimaryModule.IsNotNull())
					{
						m_ratingSync =
							SingleSync.Create(
								(IChangingData<FullRatingData>)Manager.PrimaryModule.RatingTable.RatingManagement,
								SyncToRatingChange);
					}

					// Saved live data is written back with the write's own timestamp into the same
					// update set. Ports that no longer exist after the rebuild are skipped.
					var timestamp = exactData.UtcTimeStamp;
					foreach (KeyValuePair<byte, Tuple<ModuleRecordInfo, ModuleRecordInfo>> kvp in originalModules)
					{
						if (m_node.Ports.TryGetValue(kvp.Key, out port))
						{
							var realData = port.Real?.Data;
							if(realData.IsNotNull())
							{
								ModuleCacheAdapter.Instance.SetData(realData, kvp.Value.Item1, SetLiveDataOptions.None, timestamp, updater);
							}
							var virtualData = port.Virtual?.Data;
							if(virtualData.IsNotNull())
							{
								ModuleCacheAdapter.Instance.SetData(virtualData, kvp.Value.Item2, SetLiveDataOptions.None, timestamp, updater);
							}
						}
					}

					// Runs last, once the rebuilt ports exist. This lets the selection parameters
					// be derived from the devices now in place.
					SynchronizeDynamicPeripheralParametersFromPortChanges(updateInfo, updater);
				}
			}
			catch
			{
				// If the rebuild throws, an update that had ports is replaced by a recursive write
				// of an empty arrangement (no ports, no primary, no connected port), and then the
				// exception is rethrown. The recursion cannot repeat, because the empty update has
				// zero ports and takes no fallback of its own.
				if (updateValue.Ports.Count > 0)
				{
					Dictionary<byte, DraroVioId> failPorts = new Dictionary<byte, DraroVioId>();
					var failData = GetData(
						new FullPortArrangement(failPorts, null, null),
						exactData.UtcTimeStamp);
					var failAction = new Datum<DpiExactArrangement>(new DpiExactArrangement(failData.Value), string.Empty, failData.UtcTimeStamp);
					SetDataHelper(failAction, initializeToken, updater);
				}
				throw;
			}

			// The node is marked dirty only when the updater accepted the update.
			if (updatedValue)
			{
				updater.MakeNodeDirty = true;
			}
			return updatedValue;
		}

		/// <summary>
		/// Lists selection parameter writes for the primary module's dynamic ports. A dynamic port
		/// counts when a change moves to or from it, or when the arrangement has no old ports. Its
		/// current family and config codes pick a mapping row, and that row's selection values
		/// become the writes. Example: port 5 holds an id with family 3 and config 1, and the row
		/// (3,1) maps to 7 and 2, giving the pairs (first parameter, 7) and (second parameter, 2).
		/// An empty port looks for a row with codes 0 and 0.
		/// </summary>
		public List<Tuple<IDpiParameterInternalValue, byte>> GetPortChangeDynamicPortParameterWrites(FullPortArrangement updatedArrangement)
		{
			var ret = new List<Tuple<IDpiParameterInternalValue, byte>>();
			if(Manager.PrimaryModule.IsNull())
			{
				return ret;
			}
			var primaryHostData = Manager.PrimaryModule.DynamicPeripheral;
			if(!primaryHostData.IsSupported)
			{
				return ret;
			}
			var parameters = primaryHostData.Owner.Parameters;
			foreach(var dynamicPortInfo in primaryHostData.Items)
			{
				// Byte port numbers are cast to int? so they compare with the dynamic port number.
				// A null port never matches.
				var portWasMoved = updatedArrangement.Changes.Any(pc =>
				{
					if ((int?) pc.OriginalPort == dynamicPortInfo.PortNumber)
						return true;
					if ((int?) pc.NewPort == dynamicPortInfo.PortNumber)
						return true;
					return false;
				});
				// No old ports means the arrangement is being set from nothing, so every dynamic
				// port is processed whether or not it moved.
				if (portWasMoved || updatedArrangement.OldPorts.Count <= 0)
				{
					byte portFamilyCode = 0;
					byte portConfigCode = 0;
					if(updatedArrangement.Ports.TryGetValue(dynamicPortInfo.PortNumber, out var id ))
					{
						portFamilyCode = id.FamilyCode;
						portConfigCode = id.ConfigCode;
					}
					var mappingData = dynamicPortInfo.MappingData.FirstOrDefault(a =>
					{
						return a.FamilyCode == portFamilyCode &&
						       a.ConfigCode == portConfigCode;
					});
					if(!mappingData.IsNull())
					{
						IDpiParameterItem firstParameter;
						IDpiParameterItem secondParameter = null;
						// A second parameter number of 0 means the port has no second parameter.
						// If any referenced parameter is missing from the module, the port is
						// skipped with a debug log instead of producing a partial pair.
						if (!parameters.Items.TryGetValue(dynamicPortInfo.FirstParameterNumber, out firstParameter)
						    || ((dynamicPortInfo.SecondParameterNumber != 0) && (!parameters.Items.TryGetValue(dynamicPortInfo.SecondParameterNumber, out secondParameter))))
						{
							Logger.Instance.Debug($@"dynamic port parameters missing.  Port {Math2.ToDecString(dynamicPortInfo.PortNumber)}");
							continue;
						}
						ret.Add(new Tuple<IDpiParameterInternalValue, byte>(firstParameter.InternalValue, mappingData.FirstSelectionParameterValue));
						if (secondParameter.IsNotNull())
						{
							ret.Add(new Tuple<IDpiParameterInternalValue, byte>(secondParameter.InternalValue, mappingData.SecondSelectionParameterValue));
						}
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Makes the selection parameters agree with the new arrangement. Offline, it also
		/// registers those parameters so that later edits to them flow back into ports through the
		/// sync's Update event.
		/// </summary>
		private void SynchronizeDynamicPeripheralParametersFromPortChanges(Datum<FullPortArrangement> updatedData, UpdatedDataSet updater)
		{
			var timestamp = updatedData.UtcTimeStamp;

			if (m_dynamicPeripheralParametersSync.IsNotNull())
			{
				// Cleared first. Offline the list is rebuilt from scratch, and online it stays
				// empty, so an earlier offline registration does not linger.
				m_dynamicPeripheralParametersSync.Items.Clear();
			}

			if (Manager.PrimaryModule?.DynamicPeripheral is IDpiDynamicPeripheralClass dynamicPeripheralData
				&& dynamicPeripheralData.IsSupported)
			{
				if (m_dynamicPeripheralParametersSync.IsNull())
				{
					m_dynamicPeripheralParametersSync = new MultiSync(m_node);
					m_dynamicPeripheralParametersSync.Update += M_dynamicPeripheralParametersSync_Update;
				}
				var parametersToUpdate = GetPortChangeDynamicPortParameterWrites(updatedData.Value);
				for (int i = parametersToUpdate.Count - 1; i >= 0; --i)
				{
					// A write is issued only when the value the updater reports for the parameter
					// differs from the mapped value. This avoids redundant writes within the same
					// update set.
					if (parametersToUpdate[i].Item2 != updater.GetNewValue(parametersToUpdate[i].Item1).Value.GetUIntToWrite())
					{
						parametersToUpdate[i].Item1.SetData(
							parametersToUpdate[i].Item1.ParameterItem.GetInternalValue(parametersToUpdate[i].Item2), timestamp,
							updater);
					}
				}
				var parameters = dynamicPeripheralData.Owner.Parameters;
				// Only offline are the selection parameters watched. Both numbers of every dynamic
				// port are added, and a zero number is ignored.
				if (m_node.Connection.IsOffline())
				{
					foreach (var dynamicPortInfo in dynamicPeripheralData.Items)
					{
						AddParameterToDynamicPeriphSync(dynamicPortInfo.FirstParameterNumber, parameters);
						AddParameterToDynamicPeriphSync(dynamicPortInfo.SecondParameterNumber, parameters);
					}
				}
			}
		}

		/// <summary>
		/// A parameter number of 0 means "no parameter" and is skipped. A number the module does
		/// not define is logged as a warning and skipped.
		/// </summary>
		private void AddParameterToDynamicPeriphSync(ushort parameterNumber, IDpiParametersClass primaryParameters)
		{
			if (parameterNumber == 0)
			{
				return;
			}
			if (!primaryParameters.Items.TryGetValue(parameterNumber, out var parameter))
			{
				Logger.Instance.Warn(@"Dynamic Peripheral refers to reserved parameter");
				return;
			}
			m_dynamicPeripheralParametersSync.Items.Add(parameter.InternalValue);
		}

		/// <summary>
		/// Reverse direction of the parameter sync. The selection values now in the update set
		/// choose a mapping row for each dynamic port, and that row's family and config decide
		/// which device, if any, should occupy the port. The resulting arrangement is written into
		/// the same update set.
		/// </summary>
		private void M_dynamicPeripheralParametersSync_Update(object sender, EventArgs<UpdatedDataSet> e)
		{
			if (!e.Value.HasBeenUpdatedLess(this, m_dynamicPeripheralParametersSync.Items))
			{
				return;
			}
			if (m_node.PrimaryModule.IsNull())
			{
				return;
			}
			var response = NodeInfo.Create(m_node);
			if (!response.Result.IsSuccess())
			{
				return;
			}
			var primaryHostData = m_node.PrimaryModule.DynamicPeripheral;
			var parameters = primaryHostData.Owner.Parameters;
			foreach (var dynamicPortInfo in primaryHostData.Items)
			{
				var parameterOneData = parameters.Items[dynamicPortInfo.FirstParameterNumber].InternalValue;
				// Without a second parameter, the second selection value is taken as 0 when
				// matching rows.
				byte parameterTwoValue = 0;
				if (dynamicPortInfo.SecondParameterNumber > 0)
				{
					var parameterTwoData = parameters.Items[dynamicPortInfo.SecondParameterNumber].InternalValue;
					parameterTwoValue = (byte)e.Value.FindData(parameterTwoData).Value.GetUIntToWrite();
				}
				var parameterOneValue = (byte) e.Value.FindData(parameterOneData).Value.GetUIntToWrite();
				// Finds the row whose selection values equal the current ones. For example, values
				// 7 and 2 match a row mapping to family 3 and config 1. With no match, both codes
				// stay 0.
				var mappingData = dynamicPortInfo.MappingData.FirstOrDefault(m =>
				{
					return (m.FirstSelectionParameterValue == parameterOneValue) &&
					       (m.SecondSelectionParameterValue == parameterTwoValue);
				});
				byte newFamilyCode = 0;
				byte newConfigCode = 0;
				if (mappingData.IsNotNull())
				{
					newFamilyCode = mappingData.FamilyCode;
					newConfigCode = mappingData.ConfigCode;
				}
				// Codes of 0 and 0 (no matching row, or a row that maps to nothing) mean the port
				// should be empty, so any device on it is removed.
				if ((newFamilyCode == 0) && (newConfigCode == 0))
				{
					if (response.Data.CurrentCondition.ContainsKey(dynamicPortInfo.PortNumber))
					{
						response.Data.Delete(dynamicPortInfo.PortNumber);
					}
				}
				else
				{
					// Looks up virtual databases for an id built from the mapped family and config
					// codes, the brand of the device in port 0, and version 0. The device in port
					// 0 also serves as the host for the lookup. Only the first match is used.
					var allDatabasesInConfigForId = DpiId.GetAllDatabasesInConfigForId(DatabasesV2.DefaultSearcher, response.Data.CurrentCondition[0].NewId, new DpiId(Math2.Version0, ((DraroVioId)response.Data.CurrentCondition[0].NewId).BrandCode, newFamilyCode, newConfigCode, 0, Math2.Version0), DpiIdType.Virtual);
					var dpiSiId = allDatabasesInConfigForId.Select(a => a.Item2).FirstOrDefault();
					if (dpiSiId.IsNull())
					{
						if (response.Data.CurrentCondition.ContainsKey(dynamicPortInfo.PortNumber))
						{
							response.Data.Delete(dynamicPortInfo.PortNumber);
						}
					}
					else
					{
						// An occupied port gets its id changed only if it differs. An empty port
						// receives a new device hosted by the primary module.
						if (response.Data.CurrentCondition.ContainsKey(dynamicPortInfo.PortNumber))
						{
							if (dpiSiId.GetMainId() != response.Data.CurrentCondition[dynamicPortInfo.PortNumber].NewId)
							{
								response.Data.ChangeDeviceId(dynamicPortInfo.PortNumber, dpiSiId.GetMainId());
							}
						}
						else
						{
							var towAdd = new PortInfo(null, dpiSiId.GetMainId(), m_node.PrimaryModule.ModuleId);
							response.Data.Add(dynamicPortInfo.PortNumber, towAdd);
						}
					}
				}
			}
			// Nothing is written when the parameters already agree with the ports. Otherwise the
			// write uses the current time and joins the same update set as the parameter change.
			if (response.Data.Changes.Count == 0)
			{
				return;
			}
			this.SetData(response.Data.CurrentArrangement, DateTime.UtcNow, e.Value);
		}
		#endregion

		#region IValidateData Area
		public object SyncRoot { get { return m_syncRoot; } }

		public ValidateResponse<FullPortArrangement> TryGetValue(string valueString)
		{
			throw new NotSupportedException();
		}

		public IWritable<FullPortArrangement> WriteSource { get; set; }

		/// <summary>
		/// When the connection is not offline, writing requires a primary module that supports
		/// dynamic peripherals. Otherwise, and in every other case, the node decides through
		/// Manager.CanWrite.
		/// </summary>
		public Result CanWrite
		{
			get
			{
				if (!m_node.Connection.IsOffline())
				{
					if ((m_node.PrimaryModule.IsNull()) || (!m_node.PrimaryModule.DynamicPeripheral.IsSupported))
					{
						return new Result(@"Cannot write DPI port info offline");
					}
				}
				return Manager.CanWrite(this);
			}
		}
		#endregion

		#region ReWrite specific members
		public IDpiNode Manager
		{
			get { return m_node; }
		}

		/// <summary>
		/// Builds the arrangement that would remain after deleting a port, using a snapshot taken
		/// under the read lock. The lock is released before validation because validation takes it
		/// again. Returns null when the snapshot or the validation fails; otherwise returns the
		/// validated arrangement.
		/// </summary>
		public FullPortArrangement TryGetDelete(byte port)
		{
			m_locker.EnterReadLock();
			FullPortArrangement reducedArrangement;
			try
			{
				var nodeInfoResponse = NodeInfo.Create(m_node);
				if (!nodeInfoResponse.Result.IsSuccess())
				{
					return null;
				}
				var nodeInfo = nodeInfoResponse.Data;
				nodeInfo.Delete(port);
				reducedArrangement = nodeInfo.CurrentArrangement;
			}
			finally
			{
				m_locker.ExitReadLock();
			}
			var validateReponse = ValidateWithoutChangeList(reducedArrangement.ToEnumerable()).First();
			if (!validateReponse.Result.IsSuccess())
			{
				return null;
			}
			return validateReponse.Data;
		}

		public Task<List<AddPortData>> GetNewPeripherals()
		{
			// Runs on the thread pool with no target port. Devices displaced by a candidate are
			// re-placed rather than deleted.
			return Task.Run(() => GetNewPeripheralsInternal(false, null));
		}

		public Task<List<AddPortData>> GetPortReplacements(int port)
		{
			return Task.Run(() =>
			{
				using (var dummyToken = new TaskToken())
				{
					return GetPortReplacements(dummyToken, port);
				}
			});
		}

		public List<AddPortData> GetPortReplacements(TaskToken token, int port)
		{
			// Restricts candidates to the given port and deletes whatever the new device displaces
			// instead of relocating it.
			return GetNewPeripheralsInternal(true, (byte) port);
		}

		/// <summary>
		/// Builds one candidate arrangement per peripheral that fits somewhere. Groups appear in
		/// the order the catalog gives them, and entries within a group are sorted by name.
		/// Excluded ids and ids without a description are left out. After the lock is released,
		/// validation keeps only the candidates that pass and swaps in the validated arrangement.
		/// Pairing by index works because validation returns one response per input in input order.
		/// </summary>
		private List<AddPortData> GetNewPeripheralsInternal(bool deleteDisplaced, byte? portToAdd)
		{
			List<AddPortData> ret = new List<AddPortData>();
			m_locker.EnterReadLock();
			try
			{
				if (m_node.IsDisposed)
				{
					return ret;
				}

				var nodeInfoResponse = NodeInfo.Create(m_node);
				if (!nodeInfoResponse.Result.IsSuccess())
				{
					return ret;
				}
				var nodeInfo = nodeInfoResponse.Data;
				var availablePorts = GetNewPeripherals_Family();
				if (availablePorts.IsNull())
				{
					return ret;
				}
				foreach (var familyList in availablePorts.Values)
				{
					var peripherals = new List<AddPortData>();
					foreach (var portInfo in familyList)
					{
						if (!m_node.PrimaryModule.PeripheralPorts.IsPeripheralExcluded(portInfo.NewId))
						{
							var newPerhipheral = TestAddPeripheral(portInfo, nodeInfo, deleteDisplaced, portToAdd);
							if (newPerhipheral.IsNotNull())
							{
								peripherals.Add(newPerhipheral);
							}
						}
					}
					peripherals.Sort((a, b) => NaturalStringComparer.InvariantInstance.Compare(a.Name, b.Name));
					ret.AddRange(peripherals);
				}
			}
			finally
			{
				m_locker.ExitReadLock();
			}
			var prevalidateResults = ret;
			ret = new List<AddPortData>();
			var validateResults = ValidateWithoutChangeList(prevalidateResults.Select(a => a.Arrangement));
			for (int i = 0; i < validateResults.Count; ++i)
			{
				var validateResult = validateResults[i];
				if (validateResult.Result.IsSuccess())
				{
					var data = prevalidateResults[i];
					data.Arrangement = validateResult.Data;
					ret.Add(data);
				}
			}
			return ret;
		}


		/// <summary>
		/// The first entry is always the current arrangement at the port's own number. Online, that
		/// is the only entry. Offline, an empty port or the host's port gets no alternatives
		/// either. Otherwise, each other peripheral-capable port is tried on a fresh clone.
		/// Occupants there are relocated rather than deleted, and moves that cannot place
		/// everything are dropped.
		/// </summary>
		public Task<List<MovePortData>> GetPortMoves(byte port)
		{
			return Task.Run(() =>
			{
				List<MovePortData> ret = new List<MovePortData>();
				m_locker.EnterReadLock();
				try
				{
					ret.Add(new MovePortData()
					{
						Arrangement = Data.Value,
						PortNumber = port
					});
					if (!m_node.Connection.IsOffline())
					{
						return ret;
					}
					var nodeInfoResponse = NodeInfo.Create(m_node);
					if (!nodeInfoResponse.Result.IsSuccess())
					{
						return ret;
					}
					var nodeInfo = nodeInfoResponse.Data;
					if (!nodeInfo.CurrentCondition.ContainsKey(port))
					{
						return ret;
					}
					if (!nodeInfo.CurrentCondition.TryGetValue(port, out var actualPeripheral) ||
					    (m_node.GetPort(m_node.PrimaryModule, out var _).Number == port))
					{
						return ret;
					}
					foreach (var key in nodeInfo.PeripheralInfo.Keys)
					{
						// Each target starts from its own clone, so a failed or successful attempt
						// never affects the next one.
						var originalNodeInfo = nodeInfo.Clone();
						if (key != port)
						{
							var portInfo = originalNodeInfo.TemporaryRemove(port);
							var nodePossibility = TryAddPeripheralToPort(originalNodeInfo, portInfo, key,
								false);
							if (nodePossibility.IsNotNull())
							{
								ret.Add(new MovePortData()
								{
									Arrangement = nodePossibility.CurrentArrangement,
									PortNumber = key
								});
							}
						}
					}
					// After sorting by port number, the validated list is positioned on the entry
					// for the original port.
					ret.InsertionSort((a, b) => a.PortNumber.CompareTo(b.PortNumber));
				}
				finally
				{
					m_locker.ExitReadLock();
				}
				var validatedPorts = ValidateWithoutChangeList(from a in ret
					select a.Arrangement);
				var startingIndex = ret.IndexOf(a => a.PortNumber == port);
				ret = StdDriveNodeUtility.GetListFromValidated(ret, validatedPorts, startingIndex);
				return ret;
			});
		}

		public Task<List<VersionPortData>> GetPortVersions(byte port)
		{
			return Task.Run(() =>
			{
				using (var dummyToken = new TaskToken())
				{
					return GetPortVersions(dummyToken, port);
				}
			});
		}

		/// <summary>
		/// Offers one arrangement per version of the port's device. Related ids are gathered across
		/// the device's compatible families. For each version an id with the same family and config
		/// as the current one is preferred; otherwise the first id found is kept. The current id
		/// always fills its own version. Example: current v2 family 5 config 1, related v1 (5,1),
		/// v3 (6,1), v3 (5,1): the result is v1 (5,1), v2 current, v3 (5,1).
		/// </summary>
		public List<VersionPortData> GetPortVersions(TaskToken token, byte port)
		{
			DpiId startId;
			List<VersionPortData> ret = new List<VersionPortData>();
			m_locker.EnterReadLock();
			try
			{
				var portInfo = m_node.GetPort(port);
				if (portInfo.IsNull())
				{
					return ret;
				}
				startId = portInfo.BasicId;
				var nodeInfoResponse = NodeInfo.Create(m_node);
				// Without a snapshot, only the current arrangement and its version are returned.
				if (!nodeInfoResponse.Result.IsSuccess())
				{
					ret.Add(new VersionPortData()
					{
						Arrangement = Data.Value,
						Version = startId.Version
					});
					return ret;
				}

				IList<byte> familyCodes = new List<byte>();
				if (portInfo.DefaultModule.Data.TryGetValue<IDpiDeviceInfoClass>(out var deviceInfo))
				{
					familyCodes = deviceInfo.CompatibleFamilyCodes;
				}
				var allRelatedIds = GetRelatedIds(startId, m_node.PrimaryModule.ModuleId,
					familyCodes);

				Dictionary<Version, DpiId> versions = new Dictionary<Version, DpiId>();
				foreach (var id in allRelatedIds)
				{
					if ((id.FamilyCode == startId.FamilyCode) && (id.ConfigCode == startId.ConfigCode))
					{
						versions[id.Version] = id;
					}
					else if (!versions.ContainsKey(id.Version))
					{
						versions[id.Version] = id;
					}
				}
				versions[startId.Version] = startId;

				foreach (var ver in versions)
				{
					token.ThrowIfEnding();
					if (ver.Value == startId)
					{
						ret.Add(new VersionPortData
						{
							Arrangement = Data.Value,
							Version = ver.Key
						});
						continue;
					}
					var nodeInfo = nodeInfoResponse.Data.Clone();
					nodeInfo.ChangeDeviceId(port, ver.Value);
					// Changing the version of the primary module can invalidate peripherals. They
					// are rechecked against the new host, and the check may replace or delete
					// them.
					if (nodeInfo.PrimaryModule.NewPort == port)
					{
						nodeInfo = VerifyPeripheralsWithHost(nodeInfo);
					}
					ret.Add(new VersionPortData
					{
						Arrangement = nodeInfo.CurrentArrangement,
						Version = ver.Key
					});
				}
			}
			finally
			{
				m_locker.ExitReadLock();
			}
			// Sorted by ascending version, and positioned on the current version after validation.
			ret.Sort((a, b) => a.Version.CompareTo(b.Version));
			var validatedPorts = ValidateWithoutChangeList(from a in ret
				select a.Arrangement);
			var startingIndex = ret.IndexOf(a =>
				a.Version == startId.Version);
			ret = StdDriveNodeUtility.GetListFromValidated(ret, validatedPorts, startingIndex);
			return ret;
		}

		/// <summary>
		/// For each non-primary device, finds the related ids available under the new host. A
		/// device with none is deleted. A device whose exact id is not among them is replaced by
		/// the highest available version. It reads from the input snapshot and applies changes to a
		/// separate clone, which TryAddReplacement may swap for a new one.
		/// </summary>
		private NodeInfo VerifyPeripheralsWithHost(NodeInfo nodeInfo)
		{
			var ret = nodeInfo.Clone();
			foreach (var port in nodeInfo.CurrentCondition.Values)
			{
				if (!ReferenceEquals(port, nodeInfo.PrimaryModule))
				{
					var potentials = GetRelatedIds(port.NewId, nodeInfo.PrimaryModule.NewId, null);
					if (potentials.Count == 0)
					{
						ret.Delete(port.NewPort.Value);
					}
					else if (!potentials.Contains(port.NewId))
					{
						//too high
						var desiredReplacement = potentials.Max((a, b) => a.Version.CompareTo(b.Version));
						ret = TryAddReplacement(ret, port.NewPort.Value, desiredReplacement);
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// A device without a driver code is deleted. If the port supports the current device's
		/// driver code, the id is changed in place. Otherwise the device is removed and the
		/// replacement is placed at the first port, in preference order, where it fits without
		/// displacing others. If no port fits, the arrangement comes back without the device.
		/// </summary>
		private NodeInfo TryAddReplacement(NodeInfo nodeInfo, byte preferredPort, DpiId potentialReplacement)
		{
			var driverCode = nodeInfo.CurrentCondition[preferredPort].DriverCode;
			if(driverCode.IsNull())
			{
				nodeInfo.Delete(preferredPort);
				return nodeInfo;
			}
			if (nodeInfo.PeripheralInfo.TryGetValue(preferredPort, out var peripheralPort) &&
			    peripheralPort.DriverInfo.ContainsKey(driverCode.Value))
			{
				nodeInfo.ChangeDeviceId(preferredPort, potentialReplacement);
				return nodeInfo;
			}
			var removedNodeInfo = nodeInfo.Clone();
			removedNodeInfo.Delete(preferredPort);
			PortInfo toAdd = new PortInfo(null, potentialReplacement, m_node.PrimaryModule.ModuleId);
			var portOptions = new PreferenceSortedPortList(removedNodeInfo.PeripheralInfo.Values, removedNodeInfo, toAdd.PreferredDefaultPort);
			foreach (var potentialPort in portOptions)
			{
				var withNewPeripheral = TryAddPeripheralToPort(removedNodeInfo, toAdd, potentialPort.Port, false);
				if (withNewPeripheral.IsNotNull())
				{
					return withNewPeripheral;
				}
			}
			return removedNodeInfo;
		}

		/// <summary>
		/// Three search modes. An id without multiple config codes is searched at config level. An
		/// id with multiple config codes and known compatible families is searched at custom level
		/// once per family, keeping every other field. Otherwise the id itself is searched at
		/// custom level. Each hit yields its real id when present, else the main id of its virtual
		/// one. Results from several families are concatenated without removing duplicates.
		/// </summary>
		private List<DpiId> GetRelatedIds(DpiId startId, DpiId hostId, IList<byte> compatibleFamilies)
		{
			var idsToFind = new List<DpiId>();
			IEnumerable<Tuple<DpiId, DpiSiId>> possibleIds = Enumerable.Empty<Tuple<DpiId, DpiSiId>>();
			if (!Manager.Utility.IdHasMultipleConfigCodes(startId))
			{
				possibleIds = DpiId.GetAllDatabasesInConfigForId(DatabasesV2.DefaultSearcher, hostId, startId, DpiIdType.Unspecified);
			}
			else if ((compatibleFamilies.IsNotNull()) && (compatibleFamilies.Count > 0))
			{
				DpiId newStartId;
				List<IEnumerable<Tuple<DpiId, DpiSiId>>> possibles = new List<IEnumerable<Tuple<DpiId, DpiSiId>>>();
				foreach (var family in compatibleFamilies)
				{
					newStartId = new DpiId(startId.Version, startId.BrandCode, family, startId.ConfigCode,
						startId.CustomCode, startId.CustomVersion);
					possibles.Add(
						DpiId.GetAllDatabasesInCustomForId(DatabasesV2.DefaultSearcher, hostId, newStartId, DpiIdType.Unspecified));
				}
				possibleIds = possibles.SelectMany(a => a);
			}
			else
			{
				possibleIds = DpiId.GetAllDatabasesInCustomForId(DatabasesV2.DefaultSearcher, hostId, startId, DpiIdType.Unspecified);
			}
			foreach (var id in possibleIds)
			{
				idsToFind.Add(id.Item1.IsNotNull() ? id.Item1 : id.Item2.GetMainId());
			}
			return idsToFind;
		}

		public Task<List<ConfigPortData>> GetPortConfigForVersion(byte port)
		{
			return Task.Run(() =>
			{
				using (var dummyToken = new TaskToken())
				{
					return GetPortConfigForVersion(dummyToken, port);
				}
			});
		}

		/// <summary>
		/// Offers one arrangement per configuration of the port's device at its current version. An
		/// id without multiple config codes yields only the current entry. Alternatives without
		/// config text are skipped, and the current entry uses empty text when none exists. Entries
		/// are sorted naturally by text, then positioned on the current config code after
		/// validation.
		/// </summary>
		public List<ConfigPortData> GetPortConfigForVersion(TaskToken token, byte port)
		{
			DpiId startId;
			var ret = new List<ConfigPortData>();
			m_locker.EnterReadLock();
			try
			{
				var nodeInfoResponse = NodeInfo.Create(m_node);
				if (!nodeInfoResponse.Result.IsSuccess())
				{
					ret.Add(new ConfigPortData()
					{
						Arrangement = Data.Value,
						ConfigurationText = string.Empty
					});
					return ret;
				}
				var portInfo = m_node.GetPort(port);
				if (portInfo.IsNull())
				{
					ret.Add(new ConfigPortData()
					{
						Arrangement = Data.Value,
						ConfigurationText = string.Empty
					});
					return ret;
				}
				if (!DpiNodeUtility.TryGetConfigText(nodeInfoResponse.Data.CurrentCondition[port].NewId, out var currentText))
				{
					currentText = string.Empty;
				}
				startId = portInfo.BasicId;
				IList<byte> familyCodes = new List<byte>();
				if (portInfo.DefaultModule.Data.TryGetValue<IDpiDeviceInfoClass>(out var deviceInfo))
				{
					familyCodes = deviceInfo.CompatibleFamilyCodes;
				}

				if (!Manager.Utility.IdHasMultipleConfigCodes(startId))
				{
					ret.Add(new ConfigPortData()
					{
						Arrangement = Data.Value,
						ConfigurationText = currentText
					});
					return ret;
				}
				// Only ids sharing the current version are kept, so this list changes
				// configuration only and never version.
				var allRelatedIds = GetRelatedIds(startId, m_node.PrimaryModule.ModuleId, familyCodes).Where(a => a.Version == startId.Version).ToList();
				foreach (var id in allRelatedIds)
				{
					if (id == startId)
					{
						ret.Add(new ConfigPortData
						{
							Arrangement = Data.Value,
							ConfigurationText = currentText
						});
						continue;
					}
					var nodeInfo = nodeInfoResponse.Data.Clone();
					nodeInfo.ChangeDeviceId(port, id);
					if (DpiNodeUtility.TryGetConfigText(nodeInfo.CurrentCondition[port].NewId, out var text))
					{
						ret.Add(new ConfigPortData()
						{
							Arrangement = nodeInfo.CurrentArrangement,
							ConfigurationText = text
						});
					}
				}
				ret.Sort((a, b) => NaturalStringComparer.InvariantInstance.Compare(a.ConfigurationText, b.ConfigurationText));
			}
			finally
			{
				m_locker.ExitReadLock();
			}
			var validatedPorts = ValidateWithoutChangeList(from a in ret
				select a.Arrangement);
			var startingIndex = ret.IndexOf(a => a.ConfigurationCode == startId.ConfigCode);
			ret = StdDriveNodeUtility.GetListFromValidated(ret, validatedPorts, startingIndex);
			return ret;
		}

		/// <summary>
		/// Each bit i from 1 to 15 of the primary module's required-device flags marks port i as
		/// required. Example: a flags value of 36 has bits 2 and 5 set and yields ports 2 and 5.
		/// Bit 0 is never examined. A primary module without peripheral-ports data gives a failure
		/// result instead of a list.
		/// </summary>
		public Response<List<byte>> GetRequiredPorts()
		{
			m_locker.EnterReadLock();
			try
			{
				var ret = new List<byte>();
				m_node.PrimaryModule.Data.TryGetValue(out IDpiPeripheralPortsClass peripheral);
				if (peripheral == null)
				{
					return new Response<List<byte>>(new Result(@"Primary Module doesn't have PeripheralPort class", Resources.CantGetRequiredPortInfo_Header, Resources.CantGetPeripheralPortsObject_Message));
				}
				if(peripheral.RequiredVirtualDevs == RequiredVirtualDevices.None)
				{
					return new Response<List<byte>>(ret, DateTime.UtcNow);
				}
				for(byte i  = 1; i <= 15; i++)
				{
					if(peripheral.RequiredVirtualDevs.HasFlag((RequiredVirtualDevices)(1 << i)))
					{
						ret.Add(i);
					}
				}

				return new Response<List<byte>>(ret, DateTime.UtcNow);
			}
			finally
			{
				m_locker.ExitReadLock();
			}
		}

		public Task<List<TypePortData>> GetPortTypes(byte port)
		{
			return Task.Run(() =>
			{
				using (var dummyToken = new TaskToken())
				{
					return GetPortTypes(dummyToken, port);
				}
			});
		}

		/// <summary>
		/// Offers one arrangement per compatible type of the port's device. Each type is first
		/// tried at the port's current version, also keeping the current config when the type has
		/// multiple config codes. If that has no database or no valid replacement, the highest real
		/// version of the type under the host is tried instead. Types where both attempts fail are
		/// omitted. A device with no compatible types yields only the current arrangement with its
		/// family text.
		/// </summary>
		public List<TypePortData> GetPortTypes(TaskToken token, byte port)
		{
			m_locker.EnterReadLock();
			try
			{
				var ret = new List<TypePortData>();
				var portInfo = m_node.GetPort(port);
				if (portInfo.IsNull())
				{
					ret.Add(new TypePortData()
					{
						Arrangement = Data.Value,
						TypeText = string.Empty
					});
					return ret;
				}
				// ReSharper disable once TooWideLocalVariableScope
				bool isPure;
				var hostInfo = m_node.GetPort(m_node.PrimaryModule, out isPure);
				if (hostInfo.IsNull())
				{
					ret.Add(new TypePortData()
					{
						Arrangement = Data.Value,
						TypeText = string.Empty
					});
					return ret;
				}
				var deviceInfoClass = portInfo.DefaultModule.DeviceInfo;
				var compatibleTypes = deviceInfoClass.CompatibleTypes;
				if (compatibleTypes.Count == 0)
				{
					ret.Add(new TypePortData()
					{
						Arrangement = Data.Value,
						TypeText = deviceInfoClass.FamilyText
					});
					return ret;
				}
				foreach (var type in compatibleTypes)
				{
					DpiId betterType;
					if (Manager.Utility.IdHasMultipleConfigCodes(type))
					{
						betterType = new DpiId(portInfo.BasicId.Version, type.BrandCode, type.FamilyCode,
							portInfo.BasicId.ConfigCode, type.CustomCode, type.CustomVersion);
					}
					else
					{
						betterType = new DpiId(portInfo.BasicId.Version, type.BrandCode, type.FamilyCode,
							type.ConfigCode, type.CustomCode, type.CustomVersion);
					}

					if (ModuleData.TryGetDatabaseInfo(betterType, typeof(IDpiDeviceInfoClass).GUID,
							out var recordInfo))
					{
						// The internal replacement call is used because this method already holds
						// the read lock. The public GetPortReplacement would try to take it again.
						var arrangementResult = GetPortReplacementInternal(port, betterType);
						if (arrangementResult.Result.IsSuccess())
						{
							var data1 = (DeviceInfoCatalogData)ObjectCatalog.Default.GetCatalogData(betterType, typeof(IDpiDeviceInfoClass).GUID).Data;
							var data2 = (DeviceInfoDefinitionData)recordInfo;
							ret.Add(new TypePortData()
							{
								Arrangement = arrangementResult.Data,
								TypeText = GetTypeText(data1, data2)
							});
							continue;
						}
					}

					IEnumerable<Tuple<DpiId, DpiSiId>> possibleIds;
					if (Manager.Utility.IdHasMultipleConfigCodes(type))
					{
						possibleIds = DpiId.GetAllDatabasesInCustomForId(DatabasesV2.DefaultSearcher,
							hostInfo.BasicId, type, DpiIdType.Real);
					}
					else
					{
						possibleIds = DpiId.GetAllDatabasesInConfigForId(DatabasesV2.DefaultSearcher,
							hostInfo.BasicId, type, DpiIdType.Real);
					}

					if (!possibleIds.IsNullOrEmpty())
					{
						// Picks the candidate with the highest real-id version.
						betterType = possibleIds.Max((a, b) => a.Item1.Version.CompareTo(b.Item1.Version)).Item1;
						if (ModuleData.TryGetDatabaseInfo(betterType,
								typeof(IDpiDeviceInfoClass).GUID, out recordInfo))
						{
							var arrangementResult = GetPortReplacementInternal(port, betterType);
							if (arrangementResult.Result.IsSuccess())
							{
								var data1 = (DeviceInfoCatalogData)ObjectCatalog.Default.GetCatalogData(betterType, typeof(IDpiDeviceInfoClass).GUID).Data;
								var data2 = (DeviceInfoDefinitionData)recordInfo;
								ret.Add(new TypePortData()
								{
									Arrangement = arrangementResult.Data,
									TypeText = GetTypeText(data1, data2)
								});
							}
						}
					}

				}
				return ret;
			}
			finally
			{
				m_locker.ExitReadLock();
			}
		}

		/// <summary>
		/// Family text from the definition, followed by a space and the catalog's extra text when
		/// that text is present.
		/// </summary>
		private string GetTypeText(DeviceInfoCatalogData catalogData, DeviceInfoDefinitionData definitionData)
		{
			if (catalogData.ExtraFamilyText.HasContent())
			{
				return definitionData.FamilyText + " " + catalogData.ExtraFamilyText;
			}
			return definitionData.FamilyText;
		}

		public Result ChangeConnectedComm(DraroVioId connectedModuleDriveId, ConnectedCommChange requestedChange)
		{
			switch (requestedChange)
			{
				case ConnectedCommChange.Change:
					return ChangeConnectedComm(connectedModuleDriveId);
				case ConnectedCommChange.Add:
					return AddNewConnectedComm(connectedModuleDriveId);
				case ConnectedCommChange.Replace:
					return ReplaceConnectedComm(connectedModuleDriveId);
				default:
					// Any other enum value yields a failure result rather than an exception.
					return new Result(@"RequestedChange enumeration was not found");
			}
		}

		/// <summary>
		/// Resolves the best version of the requested device under the current primary module and
		/// swaps it into the connected port. The result is the validation result of that
		/// arrangement. An id that is not a DpiId, or one with no database, gives a
		/// missing-databases result.
		/// </summary>
		public Result IsReplaceConnectedCommAvailable(DraroVioId connectedModuleDriveId)
		{
			TryGetBestVersion(new Tuple<DpiId, DatabaseV2Searcher>(connectedModuleDriveId as DpiId,
					DatabasesV2.DefaultSearcher), out DpiId dpiIdToAdd);
			if (dpiIdToAdd.IsNotNull())
			{
				var portArragment = ConstructFullPortArragementWithNewConnectedComm(Manager, dpiIdToAdd);
				var validatedArrangement = Validate(portArragment);
				return validatedArrangement.Result;
			}
			return new Result(@"ConnectedModuleDriveId was not found in the database", Resources.MissingDatabases_Header, Resources.MissingDatabases_Message,
				new[] { Resources.MissingDatabases_Cause1, Resources.MissingDatabases_Cause2 }, new[] { Resources.MissingDatabases_Solution1 });
		}

		private Result ReplaceConnectedComm(DraroVioId connectedModuleDriveId)
		{
			TryGetBestVersion(new Tuple<DpiId, DatabaseV2Searcher>(connectedModuleDriveId as DpiId,
				DatabasesV2.DefaultSearcher), out DpiId dpiIdToAdd);
			var portArragment = ConstructFullPortArragementWithNewConnectedComm(Manager, dpiIdToAdd);
			return this.SynchronousWrite(portArragment);
		}

		/// <summary>
		/// Copies the current ports, replaces the id at the connected port, and keeps both the
		/// primary and connected port numbers. The current arrangement must have a connected port,
		/// because reading ConnectedPort.Value throws otherwise.
		/// </summary>
		private FullPortArrangement ConstructFullPortArragementWithNewConnectedComm(IDpiNode dpiNode, DpiId dpiIdToAdd)
		{
			var ports = new Dictionary<byte, DraroVioId>(dpiNode.PortManagement.Data.Value.Ports);
			ports.Remove(dpiNode.PortManagement.Data.Value.ConnectedPort.Value);
			ports.Add(dpiNode.PortManagement.Data.Value.ConnectedPort.Value, dpiIdToAdd);
			return new FullPortArrangement(ports, dpiNode.PortManagement.Data.Value.PrimaryPort, dpiNode.PortManagement.Data.Value.ConnectedPort.Value);
		}

		/// <summary>
		/// Places the best revision of the device where it fits first, then writes that arrangement
		/// with the port it landed on marked as connected.
		/// </summary>
		private Result AddNewConnectedComm(DraroVioId connectedModuleDriveId)
		{
			var newPeripheral = GetNewPeripheral(connectedModuleDriveId, false);
			if (!newPeripheral.Result.IsSuccess())
			{
				return newPeripheral.Result;
			}
			var portArragment = new FullPortArrangement(newPeripheral.Data.Arrangement.Ports, Data.Value.PrimaryPort, newPeripheral.Data.PortNumber);
			return this.SynchronousWrite(portArragment);
		}

		/// <summary>
		/// The first port, in the node's port enumeration order, whose effective id matches gets
		/// marked as connected. The effective id is the virtual id for pure virtual ports and the
		/// real id otherwise. No device is added or moved.
		/// </summary>
		private Result ChangeConnectedComm(DraroVioId requestedConnectedComm)
		{
			foreach (var port in m_node.Ports)
			{
				var idOfPort = port.Value.IsPureVirtual ? port.Value.VirtualId : port.Value.RealId;
				if (IsValidReplacement(requestedConnectedComm, idOfPort))
				{
					var portArragment = new FullPortArrangement(new Dictionary<byte, DraroVioId>(Data.Value.Ports), Data.Value.PrimaryPort, port.Key);
					return this.SynchronousWrite(portArragment);
				}
			}
			return new Result(@"Requested peripheral is not within the current device.");
		}

		/// <summary>
		/// Only family and config codes are compared. Brand, version and custom fields are ignored,
		/// so a different version of the same device type still matches.
		/// </summary>
		private bool IsValidReplacement(DraroVioId requestedConnectedComm, DraroVioId portId)
		{
			return requestedConnectedComm.FamilyCode == portId.FamilyCode && requestedConnectedComm.ConfigCode == portId.ConfigCode;
		}

		private Dictionary<string, List<PortInfo>> GetNewPeripherals_Family()
		{
			return GetNewPeripherals_Family(m_node.PrimaryModule.ModuleId);
		}

		/// <summary>
		/// Returns one list per catalog group, and groups with no candidates stay as empty lists.
		/// For each family/custom-level id of the catalog brand that may be a peripheral there are
		/// two cases. Without multiple config codes, every allowed config contributes its best
		/// version. With multiple config codes, a single entry holds the best version found across
		/// all configs.
		/// </summary>
		private Dictionary<string, List<PortInfo>> GetNewPeripherals_Family(DpiId hostId)
		{
			string groupName;

			var familyCustoms = DpiId.GetAllFamilyCustomForId(DatabasesV2.DefaultSearcher,
				s_dpiNodeXml.Brand);
			var list = new Dictionary<string, List<PortInfo>>();
			foreach (var group in s_dpiNodeXml.PeripheralModules.Children)
			{
				list[group.GroupName] = new List<PortInfo>();
			}

			foreach (var customLevelData in familyCustoms)
			{
				if (s_dpiNodeXml.CanBePeripheralModule(customLevelData.Item1.FamilyCode, out groupName))
				{
					if(!Manager.Utility.IdHasMultipleConfigCodes(customLevelData.Item1))
					{
						list[groupName].AddRange(GetNewPeripherals_Config(customLevelData, hostId));
					}
					else
					{
						var bestMatch = GetBestRev_Family(customLevelData, hostId);
						if (bestMatch.IsNotNull())
						{
							var portInfo = new PortInfo(null, bestMatch, hostId);
							if (portInfo.IsNotNull())
							{
								list[groupName].Add(portInfo);
							}
						}
					}
				}
			}
			return list;
		}


		/// <summary>
		/// A config contributes only if the catalog allows that family and config as a peripheral
		/// and at least one version has a database under the host.
		/// </summary>
		private IEnumerable<PortInfo> GetNewPeripherals_Config(Tuple<DpiId, DatabaseV2Searcher> customLevelData,
			DpiId hostId)
		{
			var ret = new List<PortInfo>();
			DpiId bestRev;

			foreach (var potentialId in DpiId.GetAllConfigs(customLevelData.Item2, customLevelData.Item1))
			{
				// ReSharper disable once UnusedVariable
				string groupName;
				if (s_dpiNodeXml.CanBePeripheralModule(potentialId.Item1.FamilyCode, potentialId.Item1.ConfigCode,
						out groupName) && TryGetBestVersion(potentialId, hostId, out bestRev))
				{
					var portInfo = new PortInfo(null, bestRev, hostId);
					ret.Add(portInfo);
				}
			}
			return ret;
		}

		private bool TryGetBestVersion(Tuple<DpiId, DatabaseV2Searcher> configSearcher, out DpiId bestId)
		{
			return TryGetBestVersion(configSearcher, m_node.PrimaryModule.ModuleId, out bestId);
		}
		/// <summary>
		/// Picks the highest version among the config-level databases for the host, comparing the
		/// real id when present and otherwise the virtual one. It returns the real id, or the
		/// virtual id's main id. With no databases it returns false and a null id.
		/// </summary>
		private bool TryGetBestVersion(Tuple<DpiId, DatabaseV2Searcher> configSearcher, DpiId hostId, out DpiId bestId)
		{
			bestId = null;
			var versions = DpiId.GetAllDatabasesAtConfigLevel(configSearcher.Item2,
				hostId, configSearcher.Item1, DpiIdType.Unspecified);
			if (versions.FirstOrDefault().IsNull())
			{
				return false;
			}
			var bestRev = versions.Max((a, b) => (a.Item1 ?? a.Item2).Version.CompareTo((b.Item1 ?? b.Item2).Version));
			bestId = bestRev.Item1 ?? bestRev.Item2.GetMainId();
			return true;
		}

		/// <summary>
		/// The highest best-version across all configs wins. On equal versions the first one found
		/// is kept, because the comparison is strict.
		/// </summary>
		private DpiId GetBestRev_Family(Tuple<DpiId, DatabaseV2Searcher> customLevelData, DpiId hostId)
		{
			DpiId ret = null;
			foreach (var potentialId in DpiId.GetAllConfigs(customLevelData.Item2, customLevelData.Item1))
			{
				if (TryGetBestVersion(potentialId, hostId, out var bestRev))
				{
					if ((ret.IsNull()) || (bestRev.Version > ret.Version))
					{
						ret = bestRev;
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// A peripheral whose description cannot be resolved under the current primary module is
		/// not offered. The group name comes from the catalog check for its family and config.
		/// </summary>
		private AddPortData TestAddPeripheral(PortInfo portInfo, NodeInfo nodeInfo, bool deleteDisplaced, byte? portToAdd)
		{
			var name = GetDescriptionOnly(portInfo.NewId, null, false, m_node.PrimaryModule.ModuleId);
			if (name.IsNullOrEmpty())
			{
				//couldn't get information
				return null;
			}
			byte portAdded;
			var ret = TestAddPeripheral(portInfo, nodeInfo, deleteDisplaced, portToAdd, out portAdded);
			if (ret.IsNotNull())
			{
				s_dpiNodeXml.CanBePeripheralModule(portInfo.NewId.FamilyCode,
					portInfo.NewId.ConfigCode, out string groupName);
				return new AddPortData()
				{
					Arrangement = ret.CurrentArrangement,
					PortNumber = portAdded,
					Name = name,
					GroupName = groupName
				};
			}
			return null;
		}

		/// <summary>
		/// Tries ports in preference order, optionally limited to one port, and the first
		/// successful placement wins. The out port is 0 on failure.
		/// </summary>
		private NodeInfo TestAddPeripheral(PortInfo portInfo, NodeInfo nodeInfo, bool deleteDisplaced, byte? portToAdd, out byte portAdded)
		{
			var portOptions = new PreferenceSortedPortList(nodeInfo.PeripheralInfo.Values, nodeInfo, portInfo.PreferredDefaultPort);

			foreach (var potentialPort in portOptions)
			{
				if ((portToAdd.HasValue) && (potentialPort.Port != portToAdd.Value))
				{
					continue;
				}
				var withNewPeripheral = TryAddPeripheralToPort(nodeInfo, portInfo, potentialPort.Port, deleteDisplaced);
				if (withNewPeripheral.IsNotNull())
				{
					portAdded = potentialPort.Port;
					return withNewPeripheral;
				}
			}
			portAdded = 0;
			return null;
		}

		/// <summary>
		/// Checks the driver first to avoid cloning when the port cannot take the device. It then
		/// removes the occupants of the target port and of its extra slots for the moment. Either
		/// the removed devices are deleted, or each is re-placed elsewhere; if any of them cannot
		/// be placed, null is returned for the whole attempt. Both snapshots are cloned, so the
		/// caller's objects are never changed.
		/// </summary>
		private NodeInfo TryAddPeripheralToPort(NodeInfo startingPoint, PortInfo startingToAdd, byte portNumber, bool deleteDisplaced)
		{
			if (!PreValidateDriverInfo_Add(startingPoint, portNumber, startingToAdd.DriverCode).IsSuccess())
			{
				return null;
			}
			var withNewPeripheral = startingPoint.Clone();
			var toAdd = startingToAdd.Clone();
			// DriverCode has a value here, because PreValidateDriverInfo_Add already rejected a
			// null code.
			var portsToAdd = PullPortsForNewPeripheral(withNewPeripheral, portNumber, startingToAdd.DriverCode.Value);
			if (!portsToAdd.Result.IsSuccess())
			{
				return null;
			}
			//if port was taken OUT of this node, and isn't only in another node, put it back there
			if (toAdd.OriginalPort.HasValue)
			{
				if (withNewPeripheral.RemainderPorts.ContainsKey(toAdd.OriginalPort.Value))
				{
					withNewPeripheral.RestoreDevice(toAdd.OriginalPort.Value, portNumber);
				}
				else
				{
					withNewPeripheral.Add(portNumber, toAdd);
				}
			}
			else
			{
				withNewPeripheral.Add(portNumber, toAdd);
			}
			if (deleteDisplaced)
			{
				withNewPeripheral.DeleteRemainder();
				return withNewPeripheral;
			}
			else if (portsToAdd.Data.IsNullOrEmpty())
			{
				return withNewPeripheral;
			}
			return AddTempRemovedPorts(withNewPeripheral, portsToAdd.Data);
		}

		/// <summary>
		/// Places each displaced device at the first port, in its own preference order, that takes
		/// it without displacing anything further. Each success becomes the base for the next
		/// device. If any device finds no port, null is returned and the candidate is rejected.
		/// </summary>
		private NodeInfo AddTempRemovedPorts(NodeInfo nodeInfo, List<PortInfo> portsToAdd)
		{
			foreach (var pureRemoval in portsToAdd)
			{
				var optionsForPlacement = new PreferenceSortedPortList(nodeInfo.PeripheralInfo.Values, nodeInfo, pureRemoval.PreferredDefaultPort);
				var removalDone = false;
				foreach (var newLocation in optionsForPlacement)
				{
					var options = TryAddPeripheralToPort(nodeInfo, pureRemoval, newLocation.Port, false);
					if (options.IsNotNull())
					{
						removalDone = true;
						nodeInfo = options;
						break;
					}
				}
				if (!removalDone)
				{
					return null;
				}
			}
			return nodeInfo;
		}

		/// <summary>
		/// AdditionalSlots is signed. A positive value extends the device's footprint upward, a
		/// negative value downward, and zero covers only the target. Example: port 3 with -2 checks
		/// ports 3, 2 and 1. Every occupant found is removed temporarily and returned. An occupant
		/// that already has a port change makes the whole pull fail.
		/// </summary>
		private Response<List<PortInfo>> PullPortsForNewPeripheral(NodeInfo nodeInfo, byte portNumber, ushort driverCode)
		{
			if (!nodeInfo.PeripheralInfo.TryGetValue(portNumber, out var portInstance))
			{
				return new Response<List<PortInfo>>(new Result(@"Port doesn't support any peripheral"));
			}
			if (!portInstance.DriverInfo.TryGetValue(driverCode, out var driverInfo))
			{
				return new Response<List<PortInfo>>(new Result(@"Driver code for device isn't supported by port"));
			}
			List<PortInfo> ret = new List<PortInfo>();
			PortInfo info;
			var delta = driverInfo.AdditionalSlots > 0 ? 1 : -1;
			var limit = Math.Abs(driverInfo.AdditionalSlots);
			for (var i = 0; i <= limit; ++i)
			{
				var checkPort = (byte) (portNumber + (i * delta));
				if (nodeInfo.CurrentCondition.TryGetValue(checkPort, out info))
				{
					if (info.HasPortChange)
					{
						return new Response<List<PortInfo>>(new Result(@"can't add to port that is already modified"));
					}
					nodeInfo.TemporaryRemove(checkPort);
					ret.Add(info);
				}
			}
			return new Response<List<PortInfo>>(ret, DateTime.UtcNow);
		}

		/// <summary>
		/// Resolves the id to its real or virtual form under the host. When the port's existing
		/// default module has exactly that id, the live module is described; otherwise the id alone
		/// is described. Returns an empty string when the id has no database pair under the host.
		/// </summary>
		private string GetDescriptionOnly(DraroVioId id, byte? originalPort, bool includeRating, DpiId hostId)
		{
			var moduleIds = DpiExtensions.GetIdsFromDpiId(id as DpiId, hostId);
			if (moduleIds.IsNull())
			{
				return string.Empty;
			}
			id = moduleIds.Item1 ?? moduleIds.Item2;
			if (originalPort.HasValue)
			{
				var port = m_node.GetPort(originalPort);
				IModule defaultModule = null;
				if (port.IsNotNull())
				{
					defaultModule = port.DefaultModule;
				}
				if (defaultModule.IsNotNull() && (defaultModule.ModuleId == id))
				{
					return Manager.Utility.GetDescription(defaultModule, includeRating);
				}
			}
			return Manager.Utility.GetDescription(id, includeRating);
		}

		/// <summary>
		/// Public entry that takes the read lock. Callers already holding it use the internal
		/// method instead.
		/// </summary>
		public Response<FullPortArrangement> GetPortReplacement(byte port, DraroVioId replacement)
		{
			m_locker.EnterReadLock();
			try
			{
				return GetPortReplacementInternal(port, replacement);

			}
			finally
			{
				m_locker.ExitReadLock();
			}
		}

		/// <summary>
		/// Both ids are normalized with AsDpiId before the compatibility check. When the replaced
		/// port holds the primary module, the snapshot's rating information is refreshed,
		/// peripherals are rechecked against the new host, and required ports that are still empty
		/// are filled.
		/// </summary>
		private Response<FullPortArrangement> GetPortReplacementInternal(byte port, DraroVioId replacement)
		{
			if (!(replacement is DpiId newId))
			{
				return new Response<FullPortArrangement>(new Result("replacement isn't a dpi id", Resources.CantReplace_Header));
			}
			var portInstance = m_node.GetPort(port);
			if (portInstance.IsNull())
			{
				return new Response<FullPortArrangement>(new Result(@"port doesn't exist", Resources.CantReplace_Header, string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.NoPort_Message, port)));
			}
			var defaultModule = portInstance.DefaultModule;
			// ReSharper disable once ConstantNullCoalescingCondition
			if (defaultModule == null)
			{
				return new Response<FullPortArrangement>(new Result(@"port doesn't exist", Resources.CantReplace_Header, string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.NoPort_Message, port)));
			}
			var defaultId = (DpiId) defaultModule.ModuleId;

			defaultId = defaultId.AsDpiId();
			newId = newId.AsDpiId();
			if (!Manager.Utility.AreIdsCompatible(newId, defaultId))
			{
				return new Response<FullPortArrangement>(new Result(@"replacement isn't compatible with original port", Resources.CantReplace_Header));
			}
			var nodeInfoResponse = NodeInfo.Create(m_node);
			if (!nodeInfoResponse.Result.IsSuccess())
			{
				return new Response<FullPortArrangement>(nodeInfoResponse);
			}
			var nodeInfo = nodeInfoResponse.Data;
			nodeInfo.ChangeDeviceId(port, newId);
			if (nodeInfo.PrimaryModule.NewPort == port)
			{
				nodeInfo.UpdateRatingInformation2();
				nodeInfo = VerifyPeripheralsWithHost(nodeInfo);
				nodeInfo = AddRequiredPorts(nodeInfo);
			}
			return new Response<FullPortArrangement>(nodeInfo.CurrentArrangement, DateTime.UtcNow);
		}

		/// <summary>
		/// For each required bit from 1 to 15 whose port is empty, the first candidate peripheral
		/// that has databases under the primary and fits on that port without displacing others is
		/// added. If none fits, the port stays empty.
		/// </summary>
		private NodeInfo AddRequiredPorts(NodeInfo nodeInfo)
		{
			nodeInfo = nodeInfo.Clone();
			if (nodeInfo.PrimaryModule?.NewId.IsNull() ?? true)
			{
				return nodeInfo;
			}
			var primaryId = nodeInfo.PrimaryModule.NewId;
			var requiredPorts = DpiPeripheralPortsClass.GetRequiredDevices(primaryId);
			if(requiredPorts == RequiredVirtualDevices.None)
			{
				return nodeInfo;
			}
			var peripherals = GetNewPeripherals_Family(primaryId).Values.SelectMany(a => a).ToList();
			for (byte portNumber = 1; portNumber <= 15; ++portNumber)
			{
				if (requiredPorts.HasFlag((RequiredVirtualDevices) (1 << portNumber)))
				{
					if (!nodeInfo.CurrentCondition.ContainsKey(portNumber))
					{
						// Candidates come in catalog group order and then catalog order, so the
						// earliest one that fits is used.
						var withNewPerhipheral = peripherals.Where(a => a.NewId.GetIdsFromDpiId(primaryId).IsNotNull()).Select(a => TryAddPeripheralToPort(nodeInfo, a, portNumber, false)).FirstOrDefault(a => a.IsNotNull());
						if (withNewPerhipheral.IsNotNull())
						{
							nodeInfo = withNewPerhipheral;
						}

					}
				}
			}
			return nodeInfo;
		}

		/// <summary>
		/// With an exact match, the requested id must have its own database. Otherwise the highest
		/// related revision is used. The device goes to its best-preferred port without displacing
		/// anything. The full validation runs after the lock is released, and its arrangement
		/// replaces the candidate's.
		/// </summary>
		public Response<AddPortData> GetNewPeripheral(DraroVioId periphId, bool exactIdMatch)
		{
			m_locker.EnterReadLock();
			AddPortData generatedData;
			try
			{
				if (!(periphId is DpiId requestedId))
				{
					return new Response<AddPortData>(new Result(@"id is not a DsiId"));
				}

				var nodeInfoResponse = NodeInfo.Create(m_node);
				if (!nodeInfoResponse.Result.IsSuccess())
				{
					return new Response<AddPortData>(nodeInfoResponse);
				}
				var nodeInfo = nodeInfoResponse.Data;

				PortInfo newInfo;
				if (exactIdMatch)
				{
					if (!DatabasesV2.DoesDatabaseExist(requestedId))
					{
						return new Response<AddPortData>(new Result(@"desired database does not exist", Resources.NoDb_Header, Resources.NoDb_Message));
					}
					newInfo = new PortInfo(null, requestedId, m_node.PrimaryModule.ModuleId);
				}
				else
				{
					var validRevision = GetNewPeripheral_BestRev(requestedId);
					if (!validRevision.Result.IsSuccess())
					{
						return new Response<AddPortData>(validRevision.Result);
					}
					newInfo = validRevision.Data;
				}

				generatedData = TestAddPeripheral(newInfo, nodeInfo, false, null);
			}
			finally
			{
				m_locker.ExitReadLock();
			}
			if (generatedData.IsNotNull())
			{
				var response = Validate(generatedData.Arrangement);
				if (!response.Result.IsSuccess())
				{
					return new Response<AddPortData>(response.Result);
				}
				generatedData.Arrangement = response.Data;
				return new Response<AddPortData>(generatedData, DateTime.UtcNow);
			}
			return new Response<AddPortData>(new Result("cannot add peripheral"));
		}

		private Response<PortInfo> GetNewPeripheral_BestRev(DpiId id)
		{
			// Searches related ids under the current primary with no family list, which means the
			// custom-level search when the id has multiple config codes.
			var revisions = GetRelatedIds(id, m_node.PrimaryModule.ModuleId, null);
			if (revisions.Count == 0)
			{
				return new Response<PortInfo>(new Result(@"no known revisions for device", Resources.NoDb_Header, Resources.NoDb_Message));
			}

			var bestRev = revisions.Max((a, b) => a.Version.CompareTo(b.Version));
			return new Response<PortInfo>(new PortInfo(null, bestRev, m_node.PrimaryModule.ModuleId), DateTime.UtcNow);
		}
		#endregion

		#region Rating Area
		/// <summary>
		/// Reacts only when the element being validated is the primary module's rating management.
		/// For each proposed rating, the port arrangement the rating would force is validated. A
		/// failure makes the rating validation fail. A success adds the port change text and its
		/// side effects to the rating's side effects.
		/// </summary>
		private void Node_ValidateValue(object sender, ValidateValueEventArgs e)
		{
			if (!ReferenceEquals(e.Element, m_node.PrimaryModule?.RatingTable.RatingManagement))
			{
				return;
			}
			foreach (IValidateResponse validate in e.ToValidate)
			{
				var portValidate = (ValidateResponse<FullRatingData>) validate;
				var nodeInfo = GetNodeUpdateForRatingChange(((IDpiRatingManagement) e.Element).Manager,
					portValidate.Data.RatingCode);
				if (!nodeInfo.IsNull())
				{
					var moreValidate = Validate(nodeInfo.CurrentArrangement);
					if (!moreValidate.Result.IsSuccess())
					{
						portValidate.Result = moreValidate.Result;
					}
					else
					{
						portValidate.SideEffects.Add(moreValidate.MainChangeDescription);
						portValidate.SideEffects.AddRange(moreValidate.SideEffects);
					}
				}
			}
		}

		/// <summary>
		/// Runs offline after a rating change that happened in this update set. The arrangement the
		/// rating forces is written into the same update set with the rating's timestamp.
		/// </summary>
		private void SyncToRatingChange(Datum<FullRatingData> data, UpdatedDataSet updater)
		{
			if(!updater.DidValueChange(m_ratingSync.SyncSource))
			{
				return;
			}
			var nodeInfo = GetNodeUpdateForRatingChange(
				(IDpiRatingTableClass) m_ratingSync.SyncSource.Manager, data.Value.RatingCode);
			if (!nodeInfo.IsNull())
			{
				this.SetData(nodeInfo.CurrentArrangement, data.UtcTimeStamp, updater);
			}
		}

		/// <summary>
		/// Rebuilds the snapshot with the driver lists for the new rating and drops devices over
		/// their quantity limits. Devices whose port or slot span no longer fits are moved
		/// elsewhere where possible and deleted otherwise. Returns null when the result has no
		/// changes.
		/// </summary>
		private NodeInfo GetNodeUpdateForRatingChange(IDpiRatingTableClass ratingTableClass, uint ratingCode)
		{
			var nodeInfo = SetUpNodeInfoWithNewDriverInfo(ratingTableClass, ratingCode);
			if (nodeInfo.IsNull())
			{
				return null;
			}
			nodeInfo = GetNodeUpdateForQuantityLimitCheck(nodeInfo);
			List<byte> toDelete = GetNodeDeletionsForRatingChange(nodeInfo);
			if (!toDelete.IsNullOrEmpty())
			{
				nodeInfo = TryMovePeripherals_DeleteRemainder(nodeInfo, toDelete);
			}

			// Was it really changed?
			if (nodeInfo.Changes.IsNullOrEmpty())
			{
				return null;
			}

			return nodeInfo;
		}

		/// <summary>
		/// For each non-primary device with a quantity limit, the other devices sharing its driver
		/// code are counted starting from 1, and every one beyond the limit is marked for deletion.
		/// Example: limit 2 and matching devices at ports 2, 3 and 4 seen in that order. While port
		/// 2 is checked the count reaches 3 at port 4, so port 4 is marked; port 4 itself is later
		/// skipped because it is marked.
		/// </summary>
		private NodeInfo GetNodeUpdateForQuantityLimitCheck(NodeInfo startingNodeInfo)
		{
			var nodeInfo = startingNodeInfo.Clone();
			var ret = new List<byte>();
			foreach (var port in nodeInfo.CurrentCondition.Values)
			{
				if (ret.Contains(port.OriginalPort.Value))
				{
					continue;
				}
				if ((ReferenceEquals(port, nodeInfo.PrimaryModule)) // do nothing to primary module
				    || (!nodeInfo.PeripheralInfo.TryGetValue(port.OriginalPort.Value, out var peripheralInfo)) //already being deleted
				    || (nodeInfo.CurrentCondition[port.OriginalPort.Value].DriverCode == null)
				    || (!peripheralInfo.DriverInfo.TryGetValue(nodeInfo.CurrentCondition[port.OriginalPort.Value].DriverCode.Value, out var driverInfo)) // already moved or deleted
				   )
				{
					continue;
				}
				else if (driverInfo.QuantityLimit > 0)
				{
					byte quantity = 1;
					foreach (var pi in nodeInfo.CurrentCondition.Values)
					{
						if (!ReferenceEquals(pi, port))
						{
							if (pi.DriverCode == driverInfo.DriverCode)
							{
								quantity++;
								if (quantity > driverInfo.QuantityLimit)
								{
									ret.Add(pi.OriginalPort.Value);
								}
							}
						}
					}
				}
			}
			foreach (var deleted in ret)
			{
				nodeInfo.Delete(deleted);
			}
			return nodeInfo;
		}

		/// <summary>
		/// Marks every non-primary device whose original port no longer supports peripherals or the
		/// device's driver code, or that lacks a driver code, or whose extra slots reach another
		/// device.
		/// </summary>
		private List<byte> GetNodeDeletionsForRatingChange(NodeInfo nodeInfo)
		{
			var ret = new List<byte>();
			foreach (var port in nodeInfo.CurrentCondition.Values)
			{
				if (ReferenceEquals(port, nodeInfo.PrimaryModule))
				{
					continue;
				}
				if (!nodeInfo.PeripheralInfo.TryGetValue(port.OriginalPort.Value, out var peripheralInfo))
				{
					ret.Add(port.OriginalPort.Value);
					continue;
				}
				var driverCode = nodeInfo.CurrentCondition[port.OriginalPort.Value].DriverCode;
				if (driverCode == null)
				{
					ret.Add(port.OriginalPort.Value);
					continue;
				}
				if (!peripheralInfo.DriverInfo.TryGetValue(driverCode.Value, out var driverInfo))
				{
					ret.Add(port.OriginalPort.Value);
					continue;
				}
				if (AreAdditionalSlotsUsed(nodeInfo, port.OriginalPort.Value, driverInfo.AdditionalSlots))
				{
					ret.Add(port.OriginalPort.Value);
				}
				// quantity limit currently only deleted from a deleted primary type note, so we do not need to delete errors for it
			}
			return ret;
		}

		/// <summary>
		/// Checks only the extra slots, starting next to the device's own port. Example: port 5
		/// with +2 checks ports 6 and 7 and returns true if either holds a different device. Zero
		/// slots always returns false.
		/// </summary>
		private bool AreAdditionalSlotsUsed(NodeInfo nodeInfo, byte startingPort, sbyte additionalSlotsNeeded)
		{
			if (additionalSlotsNeeded == 0)
			{
				return false;
			}
			var startingElement = nodeInfo.CurrentCondition[startingPort];
			PortInfo portInfo;
			var delta = additionalSlotsNeeded > 0 ? 1 : -1;
			var limit = Math.Abs(additionalSlotsNeeded);
			for (var i = 1; i <= limit; ++i)
			{
				var next = (byte) (startingPort + (i * delta));
				if (nodeInfo.CurrentCondition.TryGetValue(next, out portInfo))
				{
					if (!ReferenceEquals(portInfo, startingElement))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Each marked device is removed temporarily and re-placed without displacing others. A
		/// success becomes the base for the next device. When no port fits, DeleteRemainder drops
		/// what is still removed.
		/// </summary>
		private NodeInfo TryMovePeripherals_DeleteRemainder(NodeInfo startNodeInfo, List<byte> toFix)
		{
			var ret = startNodeInfo.Clone();
			foreach (var port in toFix)
			{
				var portInfo = ret.TemporaryRemove(port);
				byte portAdded;
				var attempt = TestAddPeripheral(portInfo, ret, false, null, out portAdded);
				if (attempt.IsNotNull())
				{
					ret = attempt;
				}
				else
				{
					ret.DeleteRemainder();
				}
			}
			return ret;
		}

		/// <summary>
		/// Starts from the host's own driver list for each port, then replaces whole port entries
		/// with the rating's compatible drivers for the ports that the rating lists. The
		/// rating-code indexer throws if the code is not in the rating table.
		/// </summary>
		private NodeInfo SetUpNodeInfoWithNewDriverInfo(IDpiRatingTableClass ratingTableClass, uint ratingCode)
		{
			var listDriverInfo = ratingTableClass.RatingTableXml.RatingInfos[ratingCode]
				.CompatibleDrivers;
			IDictionary<byte, PortInstanceData> hostPortInfo = new Dictionary<byte, PortInstanceData>();
			foreach (var port in m_node.PrimaryModule.PeripheralPorts.DefinitionData.PeripheralPortItems)
			{
				var instanceData = new PortInstanceData() { Port = (byte)port.Instance };
				foreach (var driver in port.CompatibleDrivers)
				{
					instanceData.DriverInfo[driver.DriverCode] = driver;
				}
				hostPortInfo.Add(instanceData.Port, instanceData);
			}
			foreach (var rating in listDriverInfo)
			{
				var instanceInfo = new PortInstanceData() { Port = (byte)rating.Key };
				foreach (var driver in rating.Value)
				{
					instanceInfo.DriverInfo[driver.DriverCode] = driver;
				}
				hostPortInfo[instanceInfo.Port] = instanceInfo;
			}
			return NodeInfo.Create(m_node, hostPortInfo);
		}
		#endregion

		#region Validation Area
		/// <summary>
		/// While any returned handle is undisposed, SetData returns false. Dispose releases the
		/// hold once, and so does the finalizer if the handle was never disposed.
		/// </summary>
		public IDisposable DisableSetData()
		{
			return new DisableSetDataClass(this);
		}

		private class DisableSetDataClass : IDisposable
		{
			private DpiPortManagement m_owner;
			private int m_isDisposed;

			public DisableSetDataClass(DpiPortManagement owner)
			{
				m_owner = owner;
				Interlocked.Increment(ref m_owner.m_lockSetDataCount);
			}

			/// <summary>
			/// The count is decremented whether this is called from Dispose or from the finalizer.
			/// </summary>
			protected virtual void Dispose(bool disposing)
			{
				Interlocked.Decrement(ref m_owner.m_lockSetDataCount);
			}

			~DisableSetDataClass()
			{
				// The exchange makes a second Dispose, or the finalizer after Dispose, do nothing,
				// so the count drops only once per handle.
				if (Interlocked.Exchange(ref m_isDisposed, 1) == 1)
				{
					return;
				}
				Dispose(false);
			}

			public void Dispose()
			{
				if (Interlocked.Exchange(ref m_isDisposed, 1) == 1)
				{
					return;
				}
				Dispose(true);
				GC.SuppressFinalize(this);
			}
		}
		/// <summary>
		/// Orders candidate ports for placement. The preferred port comes first when it is empty,
		/// then the other empty ports, then the preferred port when it is occupied, then the other
		/// occupied ports. Example: ports 1 to 4, preferred 3, occupied {1, 3} gives 2, 4, 3, 1.
		/// The preferred port is yielded only if it is among the candidates. Occupancy is read from
		/// the NodeInfo while the enumeration runs.
		/// </summary>
		private class PreferenceSortedPortList : IEnumerable<PortInstanceData>
		{
			private ICollection<PortInstanceData> m_toOrder;
			private NodeInfo m_currentCondition;
			private byte? m_preferredPort;

			public PreferenceSortedPortList(ICollection<PortInstanceData> toOrder, NodeInfo info,
				byte? preferredPort)
			{
				m_toOrder = toOrder;
				m_currentCondition = info;
				m_preferredPort = preferredPort;
			}

			public IEnumerator<PortInstanceData> GetEnumerator()
			{
				bool? preferredPortIsEmpty = null;
				PortInstanceData preferredPortInstance = null;
				if (m_preferredPort.HasValue)
				{
					preferredPortInstance = m_toOrder.FirstOrDefault(instance => instance.Port == m_preferredPort.Value);
					if(preferredPortInstance.IsNotNull())
					{
						preferredPortIsEmpty = !m_currentCondition.CurrentCondition.ContainsKey(m_preferredPort.Value);
					}
				}

				if (preferredPortIsEmpty == true)
				{
					yield return preferredPortInstance;
				}
				foreach (PortInstanceData instanceInfo in m_toOrder)
				{
					if ((instanceInfo.Port != m_preferredPort) && 
						(!m_currentCondition.CurrentCondition.ContainsKey(instanceInfo.Port)))
					{
						yield return instanceInfo;
					}
				}
				if (preferredPortIsEmpty == false)
				{
					yield return preferredPortInstance;
				}
				foreach (PortInstanceData instanceInfo in m_toOrder)
				{
					if ((instanceInfo.Port != m_preferredPort) && 
						(m_currentCondition.CurrentCondition.ContainsKey(instanceInfo.Port)))
					{
						yield return instanceInfo;
					}
				}
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}
		#endregion

		#region Subsettable PortManagement Area
		/// <summary>
		/// Validates one arrangement, then adds readable lines for every change after the first to
		/// the start of its side effects.
		/// </summary>
		public ValidateResponse<FullPortArrangement> Validate(FullPortArrangement value)
		{
			var ret = ValidateWithoutChangeList(value.ToEnumerable()).First();
			PopulateSideEffectsInValidate(ret);
			return ret;
		}

		private void PopulateSideEffectsInValidate(ValidateResponse<FullPortArrangement> validate)
		{
			m_locker.EnterReadLock();
			try
			{
				if (validate.Result.IsSuccess() && validate.Data.Changes.Count > 1)
				{
					var changeDescriptions = new List<string>();
					// Change 0 is already the main description, because ValidateWithoutChangeList
					// writes it for a single-arrangement call.
					for (int i = 1; i < validate.Data.Changes.Count; ++i) //skip the primary module
					{
						var changeLine = GetChangeLine(validate.Data.Changes[i], validate.Data);
						if (changeLine.HasContent())
						{
							changeDescriptions.Add(changeLine);
						}
					}
					validate.SideEffects.InsertRange(0, changeDescriptions);
				}
			}
			finally
			{
				m_locker.ExitReadLock();
			}
		}

		/// <summary>
		/// Returns exactly one response per input, in input order. Partial arrangements are merged
		/// onto the current Data, and each must start at the current Data. The snapshot is moved to
		/// the arrangement, and the checks run in list order, recording the first failure. All
		/// passing responses then go to the node's Validate together.
		/// </summary>
		public List<ValidateResponse<FullPortArrangement>> ValidateWithoutChangeList(IEnumerable<FullPortArrangement> values)
		{
			m_locker.EnterReadLock();
			try
			{
				// Change text and rating updates are computed only when the call holds at most one
				// arrangement. Batches from the query methods skip them.
				var singleIteration = values.AtMostXElements(1);
				var ret = new List<ValidateResponse<FullPortArrangement>>();
				var validated = new List<ValidateResponse<FullPortArrangement>>();

				// The order matters. ValidatePrimaryAndConnectedPorts runs first, so later checks
				// may read PrimaryPort.Value whenever ports exist.
				List<Func<FullPortArrangement, NodeInfo, Result>> passers = new List<Func<FullPortArrangement, NodeInfo, Result>>()
				{
					ValidatePrimaryAndConnectedPorts,
					ValidateIdsAreDpi,
					ValidateIdsHaveDatabases,
					ValidatePreviousArrangementIsValid,
					ValidateRequiredDevicesAreNotDeleted,
					ValidateDriverInfo,
					ValidateIdChangesAreCompatible,
					ValidateCanBePeripheralModule,
					ValidateDoesNotContainMultipleSafetyModules
				};
				foreach (var portArrangement in values)
				{
					var current = portArrangement;
					if (!current.HasFullUpdate)
					{
						current = new FullPortArrangement(Data.Value, current, Manager.Utility);
					}
					if (!current.StartsAtArrangement(Data.Value))
					{
						var badResult = new ValidateResponse<FullPortArrangement>(null,
							new Result("arrangement does not start at valid position"));
						ret.Add(badResult);
						continue;
					}

					var finalInfo = NodeInfo.Create(m_node);
					if (!finalInfo.Result.IsSuccess())
					{
						var badResult = new ValidateResponse<FullPortArrangement>(null,
							finalInfo.Result);
						ret.Add(badResult);
						continue;
					}
					// The snapshot is moved to the proposed arrangement, so the checks see its
					// driver info and slot use.
					finalInfo.Data.ChangeToArrangement(current);
					string oneLineText = string.Empty;
					if (singleIteration && (current.Changes.Count > 0))
					{
						oneLineText = GetChangeLine(current.Changes[0], current);
					}
					if (singleIteration)
					{
						finalInfo.Data.UpdateRatingInformation2();
					}
					var genValidate = new ValidateResponse<FullPortArrangement>(current, oneLineText);
					ret.Add(genValidate);
					////more costly
					foreach (var passer in passers)
					{
						var result = passer(current, finalInfo.Data);
						if (!result.IsSuccess())
						{
							genValidate.Result = result;
							break;
						}
					}

					if (genValidate.Result.IsSuccess())
					{
						validated.Add(genValidate);
					}
				}
				Manager.Validate(this, validated);
				return ret;
			}
			finally
			{
				m_locker.ExitReadLock();
			}
		}

		/// <summary>
		/// Counts ports whose catalog entry is flagged as a safety card and fails at the second
		/// one. Ports without device-info catalog data are not counted.
		/// </summary>
		private Result ValidateDoesNotContainMultipleSafetyModules(FullPortArrangement arrangement, NodeInfo nodeInfo)
		{
			int numSafetyModules = 0;
			foreach (var port in arrangement.Ports)
			{
				if (((ObjectCatalog.Default.GetCatalogData(port.Value, typeof(IDpiDeviceInfoClass).GUID).Data is DeviceInfoCatalogData deviceInfoData)))
				{
					if (deviceInfoData.IsSafetyCard)
					{
						numSafetyModules++;
					}
					if (numSafetyModules > 1)
					{
						return new Result(@"Can't have multiple safety modules", Resources.PortManagement_Validate_Header, Resources.PortManagement_Error_MultipleSafetyModules);
					}
				}
			}
			return Result.GetSuccessResult();
		}

		/// <summary>
		/// When ports exist, a primary port is required and must be present, a connected port (if
		/// given) must be present, and the node must accept the primary id. With no ports, neither
		/// a primary nor a connected port may be set.
		/// </summary>
		private Result ValidatePrimaryAndConnectedPorts(FullPortArrangement arrangement, NodeInfo nodeInfo)
		{
			if (arrangement.Ports.Count > 0)
			{
				if (!arrangement.PrimaryPort.HasValue)
				{
					return new Result(@"Primary port must exist if any ports exist", Resources.PortManagement_Validate_Header, Resources.PortManagement_Error_PrimaryPortNotFound);
				}
				if (!arrangement.Ports.ContainsKey(arrangement.PrimaryPort.Value))
				{
					return new Result(@"Primary port is specified to be in a port that doesn't exist", Resources.PortManagement_Validate_Header, Resources.PortManagement_Error_PrimaryPortNotFound);
				}
				if ((arrangement.ConnectedPort.HasValue) && (!arrangement.Ports.ContainsKey(arrangement.ConnectedPort.Value)))
				{
					return new Result(@"Connected port is specified to be in a port that doesn't exist", Resources.PortManagement_Validate_Header, Resources.PortManagement_Error_PrimaryPortNotFound);
				}
				var primaryValue = arrangement.Ports[arrangement.PrimaryPort.Value];
				if (!m_node.IsCompatiblePrimaryModule(primaryValue))
				{
					return new Result(@"Primary port is not legal port type", Resources.PortManagement_Validate_Header, Resources.PortManagement_Error_UnexpectedError);
				}
			}
			else
			{
				if (arrangement.PrimaryPort.HasValue)
				{
					return new Result(@"Cannot have primary module when no ports exist", Resources.PortManagement_Validate_Header, Resources.PortManagement_Error_PrimaryPortNotFound);
				}
				if (arrangement.ConnectedPort.HasValue)
				{
					return new Result(@"Cannot have connected module when no ports exist", Resources.PortManagement_Validate_Header, Resources.PortManagement_Error_PrimaryPortNotFound);
				}
			}
			return Result.GetSuccessResult();
		}

		/// <summary>
		/// Every id must be a DpiId but not a DpiSiId, because the virtual side is derived from the
		/// given id rather than given directly.
		/// </summary>
		private Result ValidateIdsAreDpi(FullPortArrangement arrangement, NodeInfo nodeInfo)
		{
			foreach (var portInfo in arrangement.Ports)
			{
				if (!(portInfo.Value is DpiId))
				{
					return new Result(@"Can only use DPI IDs", Resources.PortManagement_Validate_Header, Resources.PortManagement_Error_UnexpectedError);
				}
				if (portInfo.Value is DpiSiId)
				{
					return new Result(@"Can not specify virtual side explicitly", Resources.PortManagement_Validate_Header, Resources.PortManagement_Error_UnexpectedError);
				}
			}
			return Result.GetSuccessResult();
		}

		/// <summary>
		/// Checked only offline. Every change that is not a delete must have a database pair under
		/// the new primary id.
		/// </summary>
		private Result ValidateIdsHaveDatabases(FullPortArrangement arrangement, NodeInfo nodeInfo)
		{
			if (arrangement.Ports.Count == 0)
			{
				return Result.GetSuccessResult();
			}
			if (m_node.Connection.IsOnline())
			{
				return Result.GetSuccessResult();
			}
			var primaryPortValue = arrangement.Ports[arrangement.PrimaryPort.Value];
			foreach (PortChange port in arrangement.Changes)
			{
				if (!port.IsDelete)
				{
					if (((DpiId)port.NewId).GetIdsFromDpiId((DpiId)primaryPortValue).IsNull())
					{
						return new Result(@"Database does not exist for port ID",
							Resources.PortManagement_Validate_Header,
							string.Format(System.Globalization.CultureInfo.CurrentCulture,
								Resources.PortManagement_Error_MissingDatabase, port.NewPort));
					}
				}

			}
			return Result.GetSuccessResult();
		}

		/// <summary>
		/// An arrangement whose starting point is a full arrangement must start from the current
		/// Data.
		/// </summary>
		private Result ValidatePreviousArrangementIsValid(FullPortArrangement arrangement, NodeInfo nodeInfo)
		{
			if (arrangement.GetStartingArrangement().HasFullUpdate)
			{
				if (!arrangement.StartsAtArrangement(Data.Value))
				{
					return new Result(@"Cannot modify an arrangement when starting from different spots",
						Resources.PortManagement_Validate_Header,
						Resources.PortManagement_Error_UnexpectedError);
				}
			}
			return Result.GetSuccessResult();
		}

		/// <summary>
		/// The host can never be removed. A non-add change on a port whose bit is set in the host's
		/// required mask fails when that port is gone from the arrangement. Example: bit 4 set and
		/// port 4 deleted fails. The exception is online with dynamic peripherals listing that
		/// port.
		/// </summary>
		private Result ValidateRequiredDevicesAreNotDeleted(FullPortArrangement arrangement, NodeInfo nodeInfo)
		{
			if (arrangement.OldPrimaryPort.HasValue && !arrangement.PrimaryPort.HasValue)
			{
				return new Result(@"Cannot delete the host device", Resources.IllegalConfiguration_Header,
					Resources.IllegalConfiguration_Message);
			}
			if (!arrangement.PrimaryPort.HasValue)
			{
				return Result.GetSuccessResult();
			}
			var peripheral = DpiPeripheralPortsClass.GetCorrectedDefinitionData((DpiId)arrangement.Ports[arrangement.PrimaryPort.Value]);
			if (peripheral.IsNull())
			{
				return Result.GetSuccessResult();
			}
			foreach (PortChange port in arrangement.Changes)
			{
				if (!port.IsAdd)
				{
					if (arrangement.PrimaryPort != port.NewPort)
					{
						var currentPort = port.OriginalPort.Value;
						if ((((ushort) peripheral.RequiredVirtualDevs) & (1 << currentPort)) != 0)
						{
							if (!arrangement.Ports.ContainsKey(currentPort))
							{
								if (m_node.Connection.IsOnline() && m_node.PrimaryModule.DynamicPeripheral.IsSupported)
								{
									if (m_node.PrimaryModule.DynamicPeripheral.Items.Select(x => x.PortNumber)
										.Contains(currentPort))
									{
										continue;
									}
								}

								return new Result(@"Cannot delete a required peripheral",
									Resources.IllegalConfiguration_Header, Resources.IllegalConfiguration_Message);
							}
						}
					}
				}
			}
			return Result.GetSuccessResult();
		}

		/// <summary>
		/// For each added or moved non-primary device: it needs a driver code the port supports, an
		/// add must not exceed the quantity limit (the count already includes the new device), and
		/// its slot span must not overlap its neighbours.
		/// </summary>
		private Result ValidateDriverInfo(FullPortArrangement arrangement, NodeInfo nodeInfo)
		{
			foreach (PortInfo portItem in nodeInfo.Changes)
			{

				if (portItem.IsAdded || portItem.IsMoved)
				{
					// move overall peripheral
					if (arrangement.PrimaryPort != portItem.NewPort)
					{
						if(!portItem.DriverCode.HasValue)
						{
							return new Result(@"Unknown Peripheral device (no driver code) - cannot add", Resources.IllegalConfiguration_Header);
						}
						if (!nodeInfo.PeripheralInfo.TryGetValue(portItem.NewPort.Value, out var instance))
						{
							return new Result(@"Port doesn't support any peripheral", Resources.IllegalConfiguration_Header);
						}
						if (!instance.DriverInfo.TryGetValue(portItem.DriverCode.Value, out var info))
						{
							return new Result(@"Driver code for device isn't supported by port", Resources.IllegalConfiguration_Header);
						}
						if (portItem.IsAdded && (info.QuantityLimit != 0))
						{
							if(nodeInfo.CurrentCondition.Values.Where(a => a.DriverCode == portItem.DriverCode).Count() > info.QuantityLimit)
							{
								return new Result(@"Cannot add port - will exceed quantity limit", Resources.IllegalConfiguration_Header);
							}
						}
						// The first key above and below NewPort, in the dictionary's order, are
						// taken as neighbours. The default of 0 means there is no neighbour on
						// that side.
						var leftPort = arrangement.Ports.Keys.FirstOrDefault(a => a > portItem.NewPort);
						var rightPort = arrangement.Ports.Keys.LastOrDefault(a => a < portItem.NewPort);
						if (leftPort != 0)
						{
							if (nodeInfo.PeripheralInfo.TryGetValue(leftPort, out var leftInstance) && nodeInfo.CurrentCondition.TryGetValue(leftPort, out var leftCondition))
							{
								if (leftInstance.DriverInfo.TryGetValue(leftCondition.DriverCode.Value, out var leftInfo))
								{
									// Example: a neighbour at port 6 spanning -2 reaches port 4,
									// so a device at port 4 fails. A device at port 4 spanning +2
									// reaches 6 and fails the next check.
									var leftWidth = leftPort + leftInfo.AdditionalSlots;
									if (leftWidth <= portItem.NewPort)
									{
										return new Result(@"Device cannot go in port " + portItem.NewPort + @".  The next peripheral uses that slot too.", Resources.IllegalConfiguration_Header);
									}
									var width = portItem.NewPort + info.AdditionalSlots;
									if (width >= leftPort)
									{
										return new Result(@"Device cannot go in port " + portItem.NewPort + @".  It uses more slots than are available - the next peripheral is too close.", Resources.IllegalConfiguration_Header);
									}
								}
							}
						}
						if (rightPort != 0)
						{
							if (nodeInfo.PeripheralInfo.TryGetValue(rightPort, out var rightInstance) && nodeInfo.CurrentCondition.TryGetValue(rightPort, out var rightCondition))
							{
								if (rightInstance.DriverInfo.TryGetValue(rightCondition.DriverCode.Value, out var rightinfo))
								{
									// Example: a neighbour at port 2 spanning +1 reaches port 3,
									// so a device at port 3 fails. A device at port 3 spanning -1
									// reaches 2 and fails the next check.
									var rightWidth = rightPort + rightinfo.AdditionalSlots;
									if (rightWidth >= portItem.NewPort)
									{
										return new Result(@"Device cannot go in port " + portItem.NewPort + @".  The previous peripheral uses that slot too.", Resources.IllegalConfiguration_Header);
									}
									var width = portItem.NewPort + info.AdditionalSlots;
									if (width <= rightPort)
									{
										return new Result(@"Device cannot go in port " + portItem.NewPort + @".  It uses more slots than are available - the previous peripheral is too close.", Resources.IllegalConfiguration_Header);
									}
								}
							}
						}

					}
				}
			}
			return Result.GetSuccessResult();
		}

		/// <summary>
		/// The same driver and quantity checks as ValidateDriverInfo, done before cloning. The
		/// device is not in the snapshot yet, so one is added to the count. Example: limit 2 with
		/// two matching devices gives 3 &gt; 2 and fails.
		/// </summary>
		private Result PreValidateDriverInfo_Add(NodeInfo startingPoint, byte portToAddInto, ushort? driverCode)
		{
			if (!driverCode.HasValue)
			{
				return new Result(@"Unknown Peripheral device (no driver code) - cannot add", Resources.IllegalConfiguration_Header);
			}
			if (!startingPoint.PeripheralInfo.TryGetValue(portToAddInto, out var instance))
			{
				return new Result(@"Port doesn't support any peripheral", Resources.IllegalConfiguration_Header);
			}
			if (!instance.DriverInfo.TryGetValue(driverCode.Value, out var info))
			{
				return new Result(@"Driver code for device isn't supported by port", Resources.IllegalConfiguration_Header);
			}
			if (info.QuantityLimit == 0)
			{
				return Result.GetSuccessResult();
			}
			if (startingPoint.CurrentCondition.Values.Where(a => a.DriverCode == driverCode).Count() + 1 > info.QuantityLimit)
			{
				return new Result(@"Cannot add port - will exceed quantity limit", Resources.IllegalConfiguration_Header);
			}
			return Result.GetSuccessResult();
		}


		/// <summary>
		/// Every id change must be accepted by the node's compatibility check, for example a
		/// version change within the same device family.
		/// </summary>
		private Result ValidateIdChangesAreCompatible(FullPortArrangement arrangement, NodeInfo nodeInfo)
		{
			foreach (PortChange port in arrangement.Changes)
			{
				if (port.HasIdChange)
				{
					if (!Manager.Utility.AreIdsCompatible(port.OriginalId, port.NewId))
					{
						return new Result(@"Incompatible ID change: " + port.OriginalId + @" to " + port.NewId,
							Resources.IllegalConfiguration_Header);
					}
				}
			}
			return Result.GetSuccessResult();
		}

		/// <summary>
		/// Any added or re-identified non-primary id must have a family and config that the catalog
		/// allows as a peripheral.
		/// </summary>
		private Result ValidateCanBePeripheralModule(FullPortArrangement arrangement, NodeInfo nodeInfo)
		{
			foreach (PortChange port in arrangement.Changes)
			{
				if (port.HasIdChange || port.IsAdd)
				{
					if (arrangement.PrimaryPort != port.NewPort)
					{
						var result = s_dpiNodeXml.CanBePeripheralModule(port.NewId.FamilyCode, port.NewId.ConfigCode, out string groupName);
						if (!result)
						{
							return new Result(port.NewId + @" is not a valid DPI peripheral ID", Resources.IllegalConfiguration_Header);
						}
					}
				}
			}
			return Result.GetSuccessResult();
		}
		#endregion

		/// <summary>
		/// Builds a one-line confirmation text. Adds and moves use the new host and deletes use the
		/// old one. The id-change text is built only when none of the earlier branches returned.
		/// </summary>
		private string GetChangeLine(PortChange item, FullPortArrangement ownerArrangement)
		{
			if (item.IsAdd)
			{
				var hostId = GetHostId(ownerArrangement, true);
				string text;
				text = GetDescriptionOnly(item.NewId, null, false, hostId);
				if (text.IsNotNull())
				{
					return string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.ConfirmAdd, text, item.NewPort.Value);
				}
			}
			else if (item.IsDelete)
			{
				var hostId = GetHostId(ownerArrangement, false);
				string text;
				text = GetDescriptionOrName(item.OriginalId, item.OriginalPort, hostId);
				if (text.IsNotNull())
				{
					return string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.ConfirmDelete, text,
						item.OriginalPort.Value);
				}
			}
			else if (item.HasPortMove)
			{
				var hostId = GetHostId(ownerArrangement, true);
				string text;
				text = GetDescriptionOrName(item.NewId, item.OriginalPort, hostId);
				if (text.IsNotNull())
				{
					return string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.ConfirmMove, text,
						item.OriginalPort, item.NewPort);
				}
			}
			if (item.HasIdChange)
			{
				var oldHostId = GetHostId(ownerArrangement, false);
				var newHostId = GetHostId(ownerArrangement, true);
				if (oldHostId.IsNull() || newHostId.IsNull())
				{
					return string.Empty;
				}
				var oldInfo = DpiExtensions.GetIdsFromDpiId((DpiId)item.OriginalId, oldHostId);
				var newInfo = DpiExtensions.GetIdsFromDpiId((DpiId)item.NewId, newHostId);
				// When both ids resolve only to virtual databases and differ in nothing but
				// version, the change gets no line.
				if (oldInfo.IsNotNull() && newInfo.IsNotNull() && oldInfo.Item1.IsNull() && oldInfo.Item2.IsNotNull() &&
				    newInfo.Item1.IsNull() && newInfo.Item2.IsNotNull() &&
				    (item.OriginalId.BrandCode == item.NewId.BrandCode) &&
				    (item.OriginalId.FamilyCode == item.NewId.FamilyCode) &&
				    (item.OriginalId.CustomCode == item.NewId.CustomCode) &&
				    (item.OriginalId.ConfigCode == item.NewId.ConfigCode))
				{
					return string.Empty;
				}
				var oldText = GetDescriptionOnly(item.OriginalId, item.OriginalPort, true, oldHostId);
				var newText = GetDescriptionOnly(item.NewId, null, true, newHostId);
				if (oldText.IsNotNull() && newText.IsNotNull())
				{
					return string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.ConfirmExchange,
						oldText, item.OriginalId.Version.ToStdDriveString(), newText, item.NewId.Version.ToStdDriveString());
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Returns null when the chosen host port is missing or its id is not a DpiId.
		/// </summary>
		private DpiId GetHostId(FullPortArrangement arrangement, bool useNewHost)
		{
			var hostPort = useNewHost ? arrangement.PrimaryPort : arrangement.OldPrimaryPort;
			if (!hostPort.HasValue)
			{
				return null;
			}
			(useNewHost ? arrangement.Ports : arrangement.OldPorts).TryGetValue(hostPort.Value,
				out DraroVioId hostId);
			return hostId as DpiId;
		}

		/// <summary>
		/// Like GetDescriptionOnly, but an existing module with the same id is shown by its module
		/// name, and descriptions always include the rating.
		/// </summary>
		private string GetDescriptionOrName(DraroVioId id, byte? originalPort, DpiId hostId)
		{
			var moduleIds = DpiExtensions.GetIdsFromDpiId(id as DpiId, hostId);
			if (moduleIds.IsNull())
			{
				return string.Empty;
			}
			id = moduleIds.Item1 ?? moduleIds.Item2;
			if (originalPort.HasValue)
			{
				var port = m_node.GetPort(originalPort);
				IModule defaultModule = null;
				if (port.IsNotNull())
				{
					defaultModule = port.DefaultModule;
				}
				if (defaultModule.IsNotNull() && (defaultModule.ModuleId == id))
				{
					return Manager.Utility.GetModuleName(defaultModule);
				}
			}
			return Manager.Utility.GetDescription(id, true);
		}
	}
}
