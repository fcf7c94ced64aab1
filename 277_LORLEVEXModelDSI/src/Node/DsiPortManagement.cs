/*
 * Works out and applies port arrangements for a node: which peripherals can be added and where,
 * where an existing module can move, which config codes and versions a port could switch to, and
 * what deleting a port would leave behind. Each query builds a NodeInfo snapshot from the node,
 * clones and edits it for each candidate, and reads CurrentArrangement from the edited copy.
 * Candidates then go through ValidateWithoutChangeList, which runs basic primary-port and ID-type
 * checks before passing the survivors to the node's own Validate. SetData, under m_syncRoot,
 * stores an accepted arrangement, has the node rebuild its ports, puts cached config metadata back
 * onto modules whose IDs changed, and registers an update that carries both the new and the
 * reversed arrangement. The Task.Run queries read Data without taking the lock.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.DSI.HostInfo;
using LORLEVEX.Model.DSI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DSI.Node
{
	/// <summary>
	/// Holds the node's current port arrangement in Data and answers add, move, config, version and
	/// delete queries against it; any change takes effect only through SetData.
	/// </summary>
	internal class DsiPortManagement : IDsiPortManagement
	{
		/// <summary>
		/// Node path segment for this element, exposed through PathId.
		/// </summary>
		internal const string PathName = "PortManagement";


		/// <summary>
		/// Serializes SetData and is handed out through SyncRoot, so callers can group their own
		/// reads with a write.
		/// </summary>
		private object m_syncRoot = new object();
		private IDsiNode m_node;
		/// <summary>
		/// Used only in SetData, to rebuild the node's ports after an arrangement changes.
		/// </summary>
		private DsiNode.INodePortHelpers m_nodeHelpers;
		/// <summary>
		/// Source of the brand, group text strings, driver-code to ID-range map and hidden-device
		/// list used when listing candidate peripherals.
		/// </summary>
		private DsiXmlLimiting m_nodeXmlLimiting;

		public DsiPortManagement (DsiNode node, DsiXmlLimiting nodeXmlLimiting, DsiNode.INodePortHelpers helpers)
		{
			m_node = node;
			m_nodeXmlLimiting = nodeXmlLimiting;
			m_nodeHelpers = helpers;

			// Starts from the empty arrangement with a DateTime.MinValue timestamp, so Data.Value
			// can be read before the first SetData.
			Data = Default;
		}


		#region Add

		/// <summary>
		/// Returns the validated arrangement that would follow deleting the module at port. Returns
		/// null when the node is online, the port is empty, the port holds the primary module, the
		/// snapshot cannot be built, or validation fails.
		/// </summary>
		public FullPortArrangement TryGetDelete (byte port)
		{
			if (!m_node.Connection.IsOffline ())
			{
				return null;
			}

			IModule module = m_node.GetPort (port);
			if (module.IsNull ())
			{
				return null;
			}
			if (module.RefEquals (m_node.PrimaryModule))
			{
				return null;
			}

			Response<NodeInfo> initialConditionResponse = NodeInfo.Create (m_node);
			if (!initialConditionResponse.Result.IsSuccess ())
			{
				return null;
			}
			NodeInfo deleteCondition = initialConditionResponse.Data;
			deleteCondition.Delete (port);

			// On hosts with ordered ports a delete leaves a gap, so later modules shift left one
			// slot at a time. This continues while the slot being filled accepts every driver code
			// of the next catalog slot and the specific module's code. Example: deleting port 2
			// with modules at 3 and 4 moves 3 into 2, then 4 into 3. An empty catalog slot
			// advances only movingFromPosition, so the next module found still fills the gap.
			if (deleteCondition.HostInfo.IsOrderedPorts && deleteCondition.HostInfo.PeripheralInfo.ContainsKey (port))
			{
				// move stuff back left unless we can't
				byte currentPosition = port;
				byte movingFromPosition = (byte)(port + 1);
				PeripheralCatalogItemData portInfo;
				while (deleteCondition.HostInfo.PeripheralInfo.TryGetValue (movingFromPosition, out portInfo)
					&& deleteCondition.HostInfo.PeripheralInfo [currentPosition].DriverCodes.IsSupersetOf (portInfo.DriverCodes))
				{
					PortInfo nowInfo;
					if (!deleteCondition.CurrentCondition.TryGetValue (movingFromPosition, out nowInfo))
					{
						++movingFromPosition;
						continue;
					}

					// Stops shifting at the first module the gap slot cannot drive, and leaves it
					// and everything after it where they are.
					if (!deleteCondition.HostInfo.PeripheralInfo [currentPosition].DriverCodes.Contains (nowInfo.DriverCode))
					{
						break;
					}

					// Parks the module and restores it at the gap, so it is carried as the same
					// device moved to a new port rather than as a delete plus an add.
					deleteCondition.TemporaryRemove (movingFromPosition);
					deleteCondition.RestoreDevice (movingFromPosition, currentPosition);

					++currentPosition;
					++movingFromPosition;
				}
			}

			FullPortArrangement proposedArrangement = deleteCondition.CurrentArrangement;
			// Validates the single proposal and returns the arrangement held in the validation
			// response, not the raw proposal.
			ValidateResponse<FullPortArrangement> validateResponse = ValidateWithoutChangeList (proposedArrangement.ToEnumerable ()).First ();
			if (!validateResponse.Result.IsSuccess ())
			{
				return null;
			}
			return validateResponse.Data;
		}

		/// <summary>
		/// Resolves the requested ID to a PortInfo: either the exact ID, which needs an existing
		/// database, or the highest-version revision. It then looks for a host port with
		/// GetIfCanAdd. If that placement fails Validate, each family revision is tried in the
		/// order GetAllRev returns them, and the first one that places and validates is returned.
		/// If none does, the first placement is returned as is.
		/// </summary>
		public Response<AddPortData> GetNewPeripheral (DraroVioId periphId, bool exactIdMatch)
		{
			// Only DsiId is handled; any other DraroVioId, or null, fails here.
			DsiId periphToFind = periphId as DsiId;
			if (periphToFind.IsNull ())
			{
				return new Response<AddPortData> (new Result ("id is not a DsiId"));
			}

			Response<NodeInfo> currentConditionResponse = NodeInfo.Create (m_node);
			if (!currentConditionResponse.Result.IsSuccess ())
			{
				return new Response<AddPortData> (currentConditionResponse);
			}
			if (currentConditionResponse.Data.HostInfo.IsNull ())
			{
				return new Response<AddPortData> (new Result ("no known host information?"));
			}
			NodeInfo nodeInfo = currentConditionResponse.Data;

			PortInfo newPortInfo;
			if (exactIdMatch)
			{
				if (!DatabasesV2.DoesDatabaseExist (periphToFind))
				{
					return new Response<AddPortData> (new Result ("desired database does not exist", Resources.NoDb_Header, Resources.NoDb_Message));
				}

				newPortInfo = new PortInfo (null, periphToFind);
			}
			else
			{
				var newPortInfoResponse = GetNewPeripheral_BestRev (periphToFind);
				if (!newPortInfoResponse.Result.IsSuccess ())
				{
					return new Response<AddPortData> (newPortInfoResponse.Result);
				}
				newPortInfo = newPortInfoResponse.Data;
			}
			// A null result means no host port, including ones reached by shifting occupants,
			// accepts the peripheral's driver code.
			var response = GetIfCanAdd (newPortInfo, nodeInfo);
			if (response.IsNotNull ())
			{
				if(response.IsNotNull ())
				{
					ValidateResponse<FullPortArrangement> validateResponse = Validate (response.Arrangement);
					if (!validateResponse.Result.IsSuccess ())
					{
						List<DsiId> familyRevs = DsiId.GetAllRev (DatabasesV2.DefaultSearcher, newPortInfo.NewId);
						foreach (DsiId trial in familyRevs)
						{
							PortInfo tryPortInfo = new PortInfo (null, trial);
							AddPortData tryData = GetIfCanAdd (tryPortInfo, nodeInfo);
							if (tryData.IsNull ())
							{
								continue;
							}
							ValidateResponse<FullPortArrangement> tryValidateResponse = Validate (tryData.Arrangement);
							if (tryValidateResponse.Result.IsSuccess ())
							{
								return new Response<AddPortData> (tryData, DateTime.UtcNow);
							}
						}
					}
					return new Response<AddPortData> (response, DateTime.UtcNow);
				}
			}
			return new Response<AddPortData> (new Result ("cannot add peripheral"));
		}

		/// <summary>
		/// Runs in the background and lists every peripheral that could be added right now. Each
		/// early failure yields an empty list rather than a Result.
		/// </summary>
		public Task<List<AddPortData>> GetNewPeripherals ()
		{
			return Task.Run (() =>
			{

				List<AddPortData> retValue = new List<AddPortData> ();

				if (m_node.IsDisposed)
				{
					return retValue;
				}

				Response<NodeInfo> currentConditionResponse = NodeInfo.Create (m_node);
				if (!currentConditionResponse.Result.IsSuccess ())
				{
					return retValue;
				}
				if (currentConditionResponse.Data.HostInfo.IsNull ())
				{
					return retValue;
				}

				NodeInfo currentInfo = currentConditionResponse.Data;

				var familyLists = GetNewPeripherals_Family (currentInfo);
				if (familyLists.IsNull ())
				{
					return retValue;
				}

				// Groups keep the dictionary's enumeration order; sorting happens only inside each
				// group.
				foreach (var portInfos in familyLists.Values)
				{
					List<AddPortData> addEntries = new List<AddPortData> ();
					foreach (PortInfo portInfo in portInfos)
					{
						AddPortData tryEntry = GetIfCanAdd (portInfo, currentInfo);
						if (tryEntry.IsNotNull ())
						{
							addEntries.Add (tryEntry);
						}
					}
					// Natural ordering puts "Module 2" before "Module 10", which plain ordinal
					// comparison would reverse.
					addEntries.Sort ((a, b) => NaturalStringComparer.InvariantInstance.Compare (a.Name, b.Name));
					retValue.AddRange (addEntries);
				}

				List<AddPortData> preValidated = retValue;

				// Removing things that aren't currently allowed
				retValue = new List<AddPortData> ();
				// All candidates are validated in one batch. ValidateWithoutChangeList returns
				// exactly one response per input, in input order, so index i here matches
				// preValidated[i].
				List<ValidateResponse<FullPortArrangement>> validateResults = ValidateWithoutChangeList (preValidated.Select (a => a.Arrangement));
				for (int i = 0; i < validateResults.Count; ++i)
				{
					ValidateResponse<FullPortArrangement> innerResponse = validateResults [i];
					if (innerResponse.Result.IsSuccess ())
					{
						AddPortData info = preValidated [i];
						// Keeps the arrangement as returned by validation, which may differ from
						// the proposed one.
						info.Arrangement = innerResponse.Data;
						retValue.Add (info);
					}
				}

				return retValue;
			});
		}

		/// <summary>
		/// Scans host ports in catalog order for a slot for portInfo. A fit found at or after an
		/// empty port is returned at once. A fit at an occupied port seen earlier, which displaces
		/// the occupant, is kept as a fallback. Example with ordered ports 0 and 1 occupied and 2
		/// empty: a fit at 0 is held, and port 2 is then tried. If port 2 fits it wins; if not, the
		/// loop breaks on the next port and the fit at 0 is returned. Null when the ID has no
		/// description or nothing fits.
		/// </summary>
		private AddPortData GetIfCanAdd (PortInfo portInfo, NodeInfo nodeInfo)
		{
			bool potentialSpot = false;
			string description = Manager.Utility.GetDescription (portInfo.NewId, false);
			if (description.IsNullOrEmpty ()) // not expected on latest and an ID that isn't compatibile with modules
			{
				return null;
			}
			AddPortData retValue = null;

			foreach (PeripheralCatalogItemData portStuff in nodeInfo.HostInfo.PeripheralInfo.Values)
			{
				// On ordered hosts the search stops one slot past the first empty port, since
				// later ports cannot be filled without leaving a gap.
				if (nodeInfo.HostInfo.IsOrderedPorts & potentialSpot)
				{
					break; // we went too far
				}
				if (!nodeInfo.CurrentCondition.ContainsKey (portStuff.Port))
				{
					potentialSpot = true;
				}

				NodeInfo potentialCondition = TryAddPeripheralToPort (nodeInfo, portInfo, portStuff);

				if (potentialCondition.IsNotNull ()) // it fits
				{
					if (potentialSpot)
					{
						AddPortData data = new AddPortData()
						{
							Arrangement = potentialCondition.CurrentArrangement,
							PortNumber = portStuff.Port,
							Name = description,
						};
						string groupName;
						if (m_nodeXmlLimiting.TextStrings.TryGetText (portInfo.GroupCategory, out groupName))
						{
							data.GroupName = groupName;
						}
						return data;
					}

					if (retValue.IsNull ())
					{
						retValue = new AddPortData()
						{
							Arrangement = potentialCondition.CurrentArrangement,
							PortNumber = portStuff.Port,
							Name = description,
						};
						string groupName;
						if (m_nodeXmlLimiting.TextStrings.TryGetText (portInfo.GroupCategory, out groupName))
						{
							retValue.GroupName = groupName;
						}
					}
				}
			}
			return retValue;
		}

		/// <summary>
		/// Returns a cloned snapshot with toAdd placed at hostPort, or null. An occupant at that
		/// port is displaced and placed again by recursion. On ordered hosts it goes only to the
		/// next port number; on other hosts it goes to the first catalog port that takes it.
		/// Example: adding A at 1 while B is at 1 and C at 2 pushes B to 2 and C to 3. If port 3 is
		/// not in the catalog, the whole attempt returns null. The caller's snapshot is never
		/// changed, because every level works on its own clone.
		/// </summary>
		private NodeInfo TryAddPeripheralToPort (NodeInfo startingPoint, PortInfo startingToAdd, PeripheralCatalogItemData hostPort)
		{
			if (!hostPort.DriverCodes.Contains (startingToAdd.DriverCode))
			{
				return null;
			}

			NodeInfo condition = startingPoint.Clone ();
			PortInfo toAdd = startingToAdd.Clone ();

			PortInfo nowAtPort;

			if (condition.CurrentCondition.TryGetValue (hostPort.Port, out nowAtPort))
			{
				// An occupant that has already been moved or changed in this arrangement has no
				// known fallback spot, so it is not displaced.
				if (nowAtPort.IsModified)
				{
					return null; // can't because we don't know where to put it after
				}
				condition.TemporaryRemove (hostPort.Port);
			}

			// A displaced module still parked from its original port is restored, so it keeps its
			// identity. A new peripheral, built with a null original port, is added fresh.
			if (toAdd.OriginalPort.HasValue && condition.RemainderPorts.ContainsKey (toAdd.OriginalPort.Value))
			{
				condition.RestoreDevice (toAdd.OriginalPort.Value, hostPort.Port);
			}
			else
			{
				condition.Add (hostPort.Port, toAdd);
			}

			// Nothing was displaced, so the placement is complete.
			if (nowAtPort.IsNull ())
			{
				return condition;
			}

			List<PeripheralCatalogItemData> tryAfterPosts = new List<PeripheralCatalogItemData> ();
			if (condition.HostInfo.IsOrderedPorts)
			{
				PeripheralCatalogItemData nextPort;
				// Only the immediately next port is tried on ordered hosts; if it is missing from
				// the catalog the chain fails.
				if (condition.HostInfo.PeripheralInfo.TryGetValue ((byte)(hostPort.Port + 1), out nextPort))
				{
					tryAfterPosts.Add (nextPort);
				}
				else
				{
					return null;
				}
			}
			else
			{
				tryAfterPosts.AddRange (condition.HostInfo.PeripheralInfo.Values);
			}
			foreach (PeripheralCatalogItemData portStuff in tryAfterPosts)
			{
				NodeInfo response = TryAddPeripheralToPort (condition, nowAtPort, portStuff);
				if (response.IsNotNull ())
				{
					return response;
				}
			}
			return null;
		}

		/// <summary>
		/// Picks the highest Version among the known revisions, using the config-aware revision
		/// list when the ID has several config codes. When versions tie, the earliest entry is
		/// kept. No revisions at all gives a no-database failure.
		/// </summary>
		private Response<PortInfo> GetNewPeripheral_BestRev (DsiId id)
		{
			List<DsiId> possibleIds;
			if (Manager.Utility.IdHasMultipleConfigCodes (id))
			{
				possibleIds = DsiId.GetAllRevCfg (DatabasesV2.DefaultSearcher, id);
			}
			else
			{
				possibleIds = DsiId.GetAllRev (DatabasesV2.DefaultSearcher, id);
			}
			if (possibleIds.Count == 0)
			{
				return new Response<PortInfo> (new Result ("no known revisions for device", Resources.NoDb_Header, Resources.NoDb_Message));
			}
			DsiId resultId = possibleIds [0];
			foreach (DsiId checkId in possibleIds)
			{
				if (checkId.Version > resultId.Version)
				{
					resultId = checkId;
				}
			}

			return new Response<PortInfo> (new PortInfo (null, resultId), DateTime.UtcNow);
		}

		/// <summary>
		/// Collects candidate PortInfos from every family of the node's brand whose number fits in
		/// a byte and lies in the ID range of any driver code offered by any host port.
		/// Single-config families contribute one entry per config. Multi-config families contribute
		/// one best-revision entry. The familyAdded breaks ensure each family is added at most
		/// once, however many ports or codes match. The result is grouped by GroupCategory.
		/// </summary>
		private Dictionary<string, List<PortInfo>> GetNewPeripherals_Family (NodeInfo nodeInfo)
		{
			List<PortInfo> possiblePeripherals = new List<PortInfo> ();

			DatabaseV2Searcher searcher;
			if (!DsiId.TryGetBrand (DatabasesV2.DefaultSearcher, m_nodeXmlLimiting.Brand, out searcher))
			{
				return null;
			}

			foreach (DatabaseV2Searcher familySearcher in DsiId.GetAllFamilies (searcher))
			{
				if (familySearcher.CurrentLevel.Number > byte.MaxValue)
				{
					// This should only happen if we've allowed too many DB's in, which is validated against
					continue;
				}
				bool familyAdded = false;
				foreach (PeripheralCatalogItemData availableItemStuff in nodeInfo.HostInfo.PeripheralInfo.Values)
				{
					foreach (DsiDriverCode code in availableItemStuff.DriverCodes)
					{
						ModuleIdRangeSet rangeSet;
						if (m_nodeXmlLimiting.DriverCodeToIdRange.TryGetValue (code, out rangeSet))
						{
							if (rangeSet.IsFamilyInRange ((byte)familySearcher.CurrentLevel.Number))
							{
								// The family's config count is probed with a version-0, config-0
								// ID built from the family number.
								if (!Manager.Utility.IdHasMultipleConfigCodes (new DsiId (Math2.Version0, m_node.LegalBrand, (byte)familySearcher.CurrentLevel.Number, 0)))
								{
									possiblePeripherals.AddRange (GetNewPeripherals_Config (familySearcher));
								}
								else
								{
									DsiId id = GetBestRev_Family (familySearcher);
									if (id.IsNull ())
									{
										continue;
									}
									PortInfo portInfo = new PortInfo (null, id);
									if (portInfo.IsNotNull ())
									{
										possiblePeripherals.Add (portInfo);
									}
								}
								familyAdded = true;
								break;
							}
						}
					}
					if (familyAdded)
					{
						break;
					}
				}
			}

			// Descending by driver code: codes 5, 2, 9 end up as 9, 5, 2. Insertion order within
			// each group follows this order.
			possiblePeripherals.Sort ((a, b) => (int)b.DriverCode - (int)a.DriverCode);

			Dictionary<string, List<PortInfo>> retValue = new Dictionary<string, List<PortInfo>> ();

			// Group key for peripherals that have no GroupCategory.
			string commGroupName = "Comm_Modules";

			foreach (PortInfo portInfo in possiblePeripherals)
			{
				if (portInfo.GroupCategory.IsNull ())
				{
					if (!retValue.ContainsKey (commGroupName))
					{
						retValue.Add (commGroupName, new List<PortInfo> () { portInfo });
					}
					else
					{
						retValue [commGroupName].Add (portInfo);
					}
				}
				else
				{
					if (!retValue.ContainsKey (portInfo.GroupCategory))
					{
						retValue.Add (portInfo.GroupCategory, new List<PortInfo> () { portInfo });
					}
					else
					{
						retValue [portInfo.GroupCategory].Add (portInfo);
					}
				}
			}

			return retValue;
		}

		/// <summary>
		/// Starts from the family's first database ID and replaces it whenever some config's best
		/// version is newer. The result can therefore carry a different config code than the start.
		/// Returns null when the family has no database.
		/// </summary>
		private DsiId GetBestRev_Family (DatabaseV2Searcher familySearcher)
		{
			DsiId bestRev = DsiId.GetFirstDatabase (familySearcher);
			if (bestRev.IsNull ())
			{
				return bestRev;
			}

			DatabaseV2Searcher bestSearcher;
			Version newVerion = null;
			foreach (DatabaseV2Searcher configSearcher in DsiId.GetAllConfigs (familySearcher)) // Search through configs directly so we don't have as many search ranges to filter through
			{
				if (DsiId.TryGetBestVersion (configSearcher, out bestSearcher, out newVerion) && newVerion > bestRev.Version)
				{
					bestRev = new DsiId (newVerion, m_nodeXmlLimiting.Brand, (byte)familySearcher.CurrentLevel.Number, (byte)configSearcher.CurrentLevel.Number);
				}
			}
			return bestRev;
		}

		/// <summary>
		/// Produces one PortInfo per config that has a best version, skipping IDs the XML limiting
		/// marks hidden.
		/// </summary>
		private IEnumerable<PortInfo> GetNewPeripherals_Config (DatabaseV2Searcher familySearcher)
		{
			List<PortInfo> possiblePeripherals = new List<PortInfo> ();

			DatabaseV2Searcher bestSearcher;
			Version newVersion = null;
			foreach (DatabaseV2Searcher configSearcher in DsiId.GetAllConfigs (familySearcher))
			{
				if (DsiId.TryGetBestVersion (configSearcher, out bestSearcher, out newVersion))
				{
					DsiId id = new DsiId (newVersion, m_nodeXmlLimiting.Brand, (byte)familySearcher.CurrentLevel.Number, (byte)configSearcher.CurrentLevel.Number);
					PortInfo portInfo = new PortInfo (null, id);
					if (m_nodeXmlLimiting.IsDeviceHidden (id))
					{
						continue;
					}
					if (portInfo.IsNotNull ())
					{
						possiblePeripherals.Add (portInfo);
					}
				}
			}

			return possiblePeripherals;
		}

		#endregion


		#region Edit

		/// <summary>
		/// Runs in the background and lists the places the module at port could move to. The first
		/// entry is always the unchanged arrangement at the module's own port, and it is the only
		/// entry when the node is online, the port is empty or primary, or the snapshot fails. The
		/// list is sorted by port and validated, and the index of the own-port entry is passed on
		/// as the selection.
		/// </summary>
		public Task<List<MovePortData>> GetPortMoves (byte port)
		{
			return Task.Run (() =>
			{

				List<MovePortData> retValue = new List<MovePortData> ();
				retValue.Add (new MovePortData ()
				{
					Arrangement = Data.Value,
					PortNumber = port,
				});

				if (!m_node.Connection.IsOffline ())
				{
					return retValue;
				}

				IModule module = m_node.GetPort (port);
				if (module.IsNull ())
				{
					return retValue;
				}
				if (module.RefEquals (m_node.PrimaryModule))
				{
					return retValue;
				}

				Response<NodeInfo> currentConditionResponse = NodeInfo.Create (m_node);
				if (!currentConditionResponse.Result.IsSuccess ())
				{
					return retValue;
				}
				if (currentConditionResponse.Data.HostInfo.IsNull ())
				{
					return retValue;
				}

				NodeInfo currentConditionClone = currentConditionResponse.Data;
				bool potentialSpot = false;

				PortInfo moveInfo;
				if (!currentConditionClone.CurrentCondition.TryGetValue (port, out moveInfo))
				{
					return retValue;
				}

				foreach (PeripheralCatalogItemData portStuff in currentConditionClone.HostInfo.PeripheralInfo.Values)
				{
					// Once an empty port has been seen on an ordered host, the loop stops at the
					// following port.
					if (currentConditionClone.HostInfo.IsOrderedPorts & potentialSpot)
					{
						break; // we went too far
					}
					if (!currentConditionClone.CurrentCondition.ContainsKey (portStuff.Port))
					{
						potentialSpot = true;
					}

					// On ordered hosts an empty port above the module's own port ends the search
					// before it is tried. Example: with the module at 2, ports 0 to 3 occupied and
					// 4 empty, only 0, 1 and 3 are tried. An empty port below, such as 1, is tried
					// and then ends the search.
					if (currentConditionClone.HostInfo.IsOrderedPorts & potentialSpot && port < portStuff.Port)
					{
						break;
					}

					if (portStuff.Port == port)
					{
						continue; // this IS the port
					}

					NodeInfo potentialCondition = TryMovePeripheralToPort (currentConditionClone, moveInfo, portStuff);

					if (potentialCondition.IsNotNull ()) // it fits
					{
						retValue.Add (new MovePortData ()
						{
							Arrangement = potentialCondition.CurrentArrangement,
							PortNumber = portStuff.Port
						});
					}
				}

				// Sorting puts the own-port entry among the others by port number, so its index
				// must be found again afterwards.
				retValue.InsertionSort ((a, b) => a.PortNumber.CompareTo (b.PortNumber));

				List<ValidateResponse<FullPortArrangement>> resultsValidate = ValidateWithoutChangeList (retValue.Select (a => a.Arrangement));

				int currentIndex = retValue.IndexOf (a => a.PortNumber == port);
				retValue = StdDriveNodeUtility.GetListFromValidated (retValue, resultsValidate, currentIndex);
				return retValue;
			});
		}

		/// <summary>
		/// Moves portToMove into moveIntoData's port on a clone of the snapshot. If the destination
		/// is occupied, the two modules swap. This is allowed only if the occupant is unmodified
		/// and the mover's original port accepts the occupant's driver code. Returns null when any
		/// check fails.
		/// </summary>
		private NodeInfo TryMovePeripheralToPort (NodeInfo startingPoint, PortInfo portToMove, PeripheralCatalogItemData moveIntoData)
		{
			if (!moveIntoData.DriverCodes.Contains (portToMove.DriverCode))
			{
				return null;
			}

			NodeInfo condition = startingPoint.Clone ();
			PortInfo toMove = portToMove.Clone ();

			PortInfo previouslyAtDestination;
			if (condition.CurrentCondition.TryGetValue (moveIntoData.Port, out previouslyAtDestination))
			{
				if (previouslyAtDestination.IsModified)
				{
					return null; // can't because we don't know where to put it after
				}

				if (!toMove.OriginalPort.HasValue || !startingPoint.HostInfo.PeripheralInfo.TryGetValue (toMove.OriginalPort.Value, out PeripheralCatalogItemData originalPort) || !originalPort.DriverCodes.Contains (previouslyAtDestination.DriverCode))
				{
					return null; // can't because it will end up at the end
				}

				condition.TemporaryRemove (moveIntoData.Port);
			}
			
			// Parks the mover and restores it at the destination.
			condition.TemporaryRemove (toMove.OriginalPort.Value);
			condition.RestoreDevice (toMove.OriginalPort.Value, moveIntoData.Port);

			if (previouslyAtDestination.IsNull ())
			{
				return condition;
			}

			// Completes the swap by restoring the parked occupant into the mover's old port;
			// nothing should remain parked after this.
			condition.RestoreDevice (moveIntoData.Port, toMove.OriginalPort.Value);

			if (condition.RemainderPorts.Count != 0)
			{
				Logger.Instance.Warn ("Port management didn't clean up remainder ports");
			}

			return condition;
		}

		/// <summary>
		/// Runs the token-taking overload on a background task with a token scoped to this call.
		/// </summary>
		public Task<List<ConfigPortData>> GetPortConfigForVersion (byte port)
		{
			return Task.Run (() =>
			{
				using (TaskToken token = new TaskToken ())
				{
					return GetPortConfigForVersion (token, port);
				}
			});
		}

		/// <summary>
		/// Lists the other config codes available for the port's module at the same version. The
		/// first entry is the current config with the current arrangement. A failed snapshot, an
		/// empty port or a single-config ID gives just one entry with empty text. Other configs are
		/// kept only if their database exists and holds a device-info config record, whose
		/// ConfigText becomes the entry's label. The list is sorted by label and validated, and the
		/// current config's index is passed on as the selection.
		/// </summary>
		public List<ConfigPortData> GetPortConfigForVersion (TaskToken token, byte port)
		{
			List<ConfigPortData> retValue = new List<ConfigPortData> ();

			Response<NodeInfo> initializeResponse = NodeInfo.Create (m_node);
			if (!initializeResponse.Result.IsSuccess ())
			{
				retValue.Add (new ConfigPortData () { Arrangement = Data.Value, ConfigurationText = string.Empty });
				return retValue;
			}
			NodeInfo nodeInfo = initializeResponse.Data;

			IStdDriveModule module = m_node.GetPort (port);
			if (module.IsNull ())
			{
				retValue.Add (new ConfigPortData () { Arrangement = Data.Value, ConfigurationText = string.Empty });
				return retValue;
			}

			DsiId startId = (DsiId)module.ModuleId;
			bool isPrimary = module.RefEquals (m_node.PrimaryModule);
			bool multipleConfigs = Manager.Utility.IdHasMultipleConfigCodes (startId);
			if (!multipleConfigs)
			{
				retValue.Add (new ConfigPortData () { Arrangement = Data.Value, ConfigurationText = string.Empty });
				return retValue;
			}

			List<DsiId> searchConfigs = DsiId.GetAllCfgForRev (DatabasesV2.DefaultSearcher, startId);

			retValue.Add (new ConfigPortData () { Arrangement = Data.Value, ConfigurationCode = (uint)startId.ConfigCode, ConfigurationText = module.DeviceInfo.ConfigText });
			foreach (DsiId otherConfigId in searchConfigs)
			{
				if (otherConfigId.ConfigCode == startId.ConfigCode)
				{
					continue;
				}

				// Only configs of the same version are offered; version changes go through
				// GetPortVersions.
				if (otherConfigId.Version != startId.Version)
				{
					continue;
				}

				ModuleStore otherConfigInfo;
				if (!DatabasesV2.TryGetExistingModuleDb (otherConfigId, out otherConfigInfo))
				{
					continue;
				}

				UdcStoreHeader header;
				RecordInfo recordInfo;
				// Reads the device-info definition for that config database, which supplies the
				// configuration text shown for it.
				bool result = otherConfigInfo.TryGetModuleData (typeof (IDsiDeviceInfoClass).GUID, RecordTypes.ConfigNvsData, new DeviceInfoDefinitionIuxmlAdapter (), out header, out recordInfo);
				if (!result)
				{
					continue;
				}
				DeviceInfoDefinitionData recordInfoCasted = recordInfo as DeviceInfoDefinitionData;

				if (recordInfoCasted.IsNull ())
				{
					continue;
				}

				NodeInfo checkCondition = nodeInfo.Clone ();
				checkCondition.ChangeDeviceId (port, otherConfigId);

				ConfigPortData data = new ConfigPortData () { Arrangement = checkCondition.CurrentArrangement, ConfigurationCode = (uint)otherConfigId.ConfigCode, ConfigurationText = recordInfoCasted.ConfigText.Trim () };
				retValue.Add (data);
			}

			retValue.Sort ((a, b) => NaturalStringComparer.InvariantInstance.Compare (a.ConfigurationText, b.ConfigurationText));

			var results = ValidateWithoutChangeList (retValue.Select (i => i.Arrangement));
			int newSelectedIndex = retValue.IndexOf (a => a.ConfigurationCode == startId.ConfigCode);
			retValue = StdDriveNodeUtility.GetListFromValidated (retValue, results, newSelectedIndex);
			return retValue;
		}

		/// <summary>
		/// Builds the arrangement that swaps the module at port for a compatible ID at the same
		/// port. The result is not validated here.
		/// </summary>
		public Response<FullPortArrangement> GetPortReplacement (byte port, DraroVioId replacement)
		{
			DsiId idToUse = replacement as DsiId;
			if (idToUse.IsNull ())
			{
				return new Response<FullPortArrangement> (new Result ("replacement isn't a dpi id", Resources.CantReplace_Header, string.Empty));
			}

			IModule module = m_node.GetPort (port);
			if (module.IsNull ())
			{
				return new Response<FullPortArrangement> (new Result ("port doesn't exist", Resources.CantReplace_Header, string.Format (CultureInfo.CurrentCulture, Resources.NoPort_Message, port)));
			}

			if (!Manager.Utility.AreIdsCompatible (idToUse, module.ModuleId))
			{
				return new Response<FullPortArrangement> (new Result ("replacement isn't compatible with original port", Resources.CantReplace_Header, string.Empty));
			}

			Response<NodeInfo> currentConditionResponse = NodeInfo.Create (m_node);
			if (!currentConditionResponse.Result.IsSuccess ())
			{
				return new Response<FullPortArrangement> (currentConditionResponse);
			}
			NodeInfo conditionClone = currentConditionResponse.Data;
			conditionClone.ChangeDeviceId (port, idToUse);

			return new Response<FullPortArrangement> (conditionClone.CurrentArrangement, DateTime.UtcNow);
		}

		public Result ChangeConnectedComm (DraroVioId connectedModuleDriveId, ConnectedCommChange requestedChange)
		{
			return new Result ("ChangeConnectedComm is not implemented");
		}

		public Result IsReplaceConnectedCommAvailable (DraroVioId connectedModuleDriveId)
		{
			return new Result ("IsReplaceConnectedCommAvailable is not implemented");
		}
		#endregion


		#region IStandardDriveData

		public IDsiNode Manager
		{
			[System.Diagnostics.DebuggerStepThrough] get { return m_node; }
		}

		/// <summary>
		/// True whenever the owning node is present.
		/// </summary>
		public bool IsSupported
		{
			get
			{
				if(Manager.IsNull ())
				{
					return false;
				}
				return true;
			}
		}

		#endregion


		#region IChangingData Members

		#region Data

		/// <summary>
		/// Gets the value of the module
		/// </summary>
		public Datum<FullPortArrangement> Data
		{
			get;
			private set;
		}

		public Datum<FullPortArrangement> GetData (FullPortArrangement value, DateTime utcTimeStamp)
		{
			return new Datum<FullPortArrangement> (value, string.Empty, utcTimeStamp);
		}

		/// <summary>
		/// A new empty arrangement on each read, stamped with DateTime.MinValue.
		/// </summary>
		public Datum<FullPortArrangement> Default
		{
			get
			{
				return GetData (FullPortArrangement.GetEmpty (), DateTime.MinValue);
			}
		}

		#endregion


		#region DataSource

		IDataManager IChangingData.Manager
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_node; }
		}


		public string Description
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return Resources.PortManagement_Desc;
			}
		}


		Datum IChangingData.Data
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return Data;
			}
		}

		public IReadable ReadSource { get; set; }

		#endregion


		#region NodeElement

		public string PathId
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return PathName;
			}
		}

		#endregion


		#region SetData

		public bool SetData (Datum data, UpdatedDataSet updater)
		{
			using (TaskToken initializeToken = new TaskToken ())
			{
				return SetData (data, initializeToken, updater);
			}
		}

		/// <summary>
		/// Accepts two forms of datum. With no OldPorts it is treated as a target arrangement and
		/// diffed against the current one by the FullPortArrangement constructor. Otherwise it must
		/// be a change list that starts at the current arrangement. Anything else throws.
		/// </summary>
		public bool SetData (Datum data, TaskToken initializeToken, UpdatedDataSet updater)
		{
			lock (m_syncRoot)
			{
				Datum<FullPortArrangement> oldTypedData = Data;
				Datum<FullPortArrangement> returnTypedData = (Datum<FullPortArrangement>)data;

				FullPortArrangement newArrangement;
				if (returnTypedData.Value.OldPorts.Count == 0)
				{
					newArrangement = new FullPortArrangement (oldTypedData.Value, returnTypedData.Value, Manager.Utility);
				}
				else if (returnTypedData.Value.StartsAtArrangement (oldTypedData.Value))
				{
					newArrangement = returnTypedData.Value;
				}
				else
				{
					throw new InvalidOperationException ("Attempting to modify ports in unexpected way");
				}

				#region rememberStuffBeforeWeBlowItAwayWhenPortsChange
				IDsiModule tester;
				Dictionary<byte, ModuleRecordInfo> previousModuleInfos = new Dictionary<byte, ModuleRecordInfo> ();
				// Before the ports are rebuilt, captures the config metadata of each existing
				// module that moves to a new port with a different ID, keyed by its new port.
				// Deletions, ID-preserving moves and changes with no module at the original port
				// are skipped.
				foreach (PortChange change in newArrangement.Changes)
				{
					tester = m_node.GetPort (change.OriginalPort);
					if (tester.IsNull ())
					{
						continue;
					}


					if (!change.NewPort.HasValue)
					{
						continue;
					}

					if (change.NewId == change.OriginalId)
					{
						continue;
					}

					previousModuleInfos [change.NewPort.Value] = ModuleCacheAdapter.Instance.GetData (tester.Data, RecordTypes.ConfigMetadata);
				}
				#endregion
				// Data keeps the arrangement without its old-port data. The update info carries
				// the full change arrangement, and its reverse as the old value.
				returnTypedData = new Datum<FullPortArrangement> (newArrangement.GetWithoutOldData (), returnTypedData.String, returnTypedData.UtcTimeStamp);

				Datum<FullPortArrangement> newTypedData = new Datum<FullPortArrangement> (newArrangement, returnTypedData.String, returnTypedData.UtcTimeStamp);

				Datum<FullPortArrangement> oldTypedDataRev = new Datum<FullPortArrangement> (newArrangement.GetReverse (), oldTypedData.String, oldTypedData.UtcTimeStamp);

				UpdateInfo info = new UpdateInfo (this, newTypedData, oldTypedDataRev);
				Data = returnTypedData;

				// Ports are rebuilt only when the arrangement actually differs. An unchanged one
				// still registers an update below.
				if (!oldTypedData.Value.Equals (returnTypedData.Value))
				{
					m_nodeHelpers.UpdatePorts (newArrangement, initializeToken);

					DateTime now = DateTime.UtcNow;

					foreach (KeyValuePair<byte, ModuleRecordInfo> allPreviouslyStored in previousModuleInfos)
					{
						// Puts the captured metadata onto whichever module now sits at each
						// recorded new port, if any.
						if (m_node.Ports.TryGetValue (allPreviouslyStored.Key, out tester))
						{
							ModuleCacheAdapter.Instance.SetData (tester.Data, allPreviouslyStored.Value, default (SetLiveDataOptions), now, updater);
						}
					}
				}

				// The node is marked dirty only when the updater accepted this update.
				bool isAdded = updater.AddUpdate (info);
				if (isAdded)
				{
					updater.MakeNodeDirty = true;
				}
				return isAdded;
			}
		}
		#endregion



		public object SyncRoot
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return m_syncRoot;
			}
		}

		#endregion


		#region Versions

		/// <summary>
		/// Runs the token-taking overload on a background task with a token scoped to this call.
		/// </summary>
		public Task<List<VersionPortData>> GetPortVersions (byte port)
		{
			return Task.Run (() =>
			{
				using (TaskToken token = new TaskToken ())
				{
					return GetPortVersions (token, port);
				}
			});
		}

		/// <summary>
		/// Lists one arrangement per available version of the port's module, sorted ascending and
		/// validated, with the current version's index passed on as the selection. An empty port
		/// gives an empty list, and a failed snapshot gives just the current version. The token is
		/// checked once per version, so ending it throws partway through.
		/// </summary>
		public List<VersionPortData> GetPortVersions (TaskToken token, byte port)
		{
			List<VersionPortData> retValue = new List<VersionPortData> ();

			IModule module = m_node.GetPort (port);
			if (module.IsNull ())
			{
				return retValue;
			}

			DsiId startId = (DsiId)module.ModuleId;

			Response<NodeInfo> initializeResponse = NodeInfo.Create (m_node);
			if (!initializeResponse.Result.IsSuccess ())
			{
				retValue.Add (new VersionPortData () { Arrangement = Data.Value, Version = startId.Version });
				return retValue;
			}

			List<DsiId> searchIds;
			if (Manager.Utility.IdHasMultipleConfigCodes (startId)) // We STILL search them but just to remove potential duplicates
			{
				searchIds = DsiId.GetAllRevCfg (DatabasesV2.DefaultSearcher, startId);
			}
			else
			{
				searchIds = DsiId.GetAllRev (DatabasesV2.DefaultSearcher, startId);
			}

			// For each version the ID with the current config code wins, otherwise the first one
			// seen. Example: start v2 cfg2, found v1 cfg3, v1 cfg2, v2 cfg3 gives v1 to cfg2 and
			// v2 to cfg3. The line after this then forces v2 back to the start ID.
			Dictionary<Version, DsiId> allVersions = new Dictionary<Version, DsiId> ();
			foreach (DsiId id in searchIds)
			{
				if (id.ConfigCode == startId.ConfigCode)
				{
					allVersions [id.Version] = id;
				}
				else if (!allVersions.ContainsKey (id.Version))
				{
					allVersions [id.Version] = id;
				}
			}

			allVersions [startId.Version] = startId;

			foreach (KeyValuePair<Version, DsiId> pair in allVersions)
			{
				token.ThrowIfEnding ();
				if (pair.Value == startId)
				{
					retValue.Add (new VersionPortData () { Arrangement = Data.Value, Version = pair.Key });
					continue;
				}

				NodeInfo checkCondition = initializeResponse.Data.Clone ();
				checkCondition.ChangeDeviceId (port, pair.Value);

				retValue.Add (new VersionPortData () { Arrangement = checkCondition.CurrentArrangement, Version = pair.Key });
			}

			retValue.Sort ((a, b) => a.Version.CompareTo (b.Version));

			// Removing invalid entries
			var results = ValidateWithoutChangeList (retValue.Select (i => i.Arrangement));
			int newSelectedIndex = retValue.IndexOf (a => a.Version == startId.Version);
			retValue = StdDriveNodeUtility.GetListFromValidated (retValue, results, newSelectedIndex);
			return retValue;
		}

		#endregion


		#region Validation

		/// <summary>
		/// Validates a single arrangement. On success it prepends a description of each change
		/// after the first to SideEffects. The first change is already the response message, set in
		/// ValidateWithoutChangeList.
		/// </summary>
		public ValidateResponse<FullPortArrangement> Validate (FullPortArrangement value)
		{
			var result = ValidateWithoutChangeList (value.ToEnumerable ()).First ();
			if (result.Result.IsSuccess () && result.Data.Changes.Count > 0)
			{
				List<string> sideEffectLines = new List<string> ();
				for (int i = 1; i < result.Data.Changes.Count; ++i)
				{
					string message = GetChangeLine (result.Data.Changes [i]);
					if (message.IsNotNull ())
					{
						sideEffectLines.Add (message);
					}
				}
				result.SideEffects.InsertRange (0, sideEffectLines);
			}
			return result;
		}

		/// <summary>
		/// Describes a change as an add when there is no original port, a delete when there is no
		/// new port, a move when the ports differ, or an exchange when only the ID differs. A null
		/// change, as FirstOrDefault gives for an empty change list, yields an empty string.
		/// </summary>
		private string GetChangeLine (PortChange item)
		{
			if (item.IsNull ())
			{
				return string.Empty;
			}

			if (!item.OriginalPort.HasValue)
			{
				string newDescWithoutRating = GetDescriptionOnly (item.NewId, null, false);
				if (newDescWithoutRating.IsNotNull ())
				{
					return string.Format (CultureInfo.CurrentCulture, Resources.ConfirmAdd, newDescWithoutRating, item.NewPort.Value);
				}
			}
			else if (!item.NewPort.HasValue)
			{
				string oldDescWithoutRating = GetDescriptionOrName (item.OriginalId, item.OriginalPort);
				if (oldDescWithoutRating.IsNotNull ())
				{
					return string.Format (CultureInfo.CurrentCulture, Resources.ConfirmDelete, oldDescWithoutRating, item.OriginalPort.Value);
				}
			}
			else if (item.OriginalPort != item.NewPort || ((item.OriginalPort != null || item.NewPort != null) && (item.OriginalPort.Value != item.NewPort.Value)))
			{
				string theDescriptionName = GetDescriptionOrName (item.NewId, item.OriginalPort);
				if (theDescriptionName.IsNotNull ())
				{
					return string.Format (CultureInfo.CurrentCulture, Resources.ConfirmMove, theDescriptionName, item.OriginalPort, item.NewPort);
				}
			}
			else if (item.OriginalId != item.NewId)
			{
				string oldDescWithoutRating = GetDescriptionOnly (item.OriginalId, item.OriginalPort, true);
				string newDescWithoutRating = GetDescriptionOnly (item.NewId, null, true);
				if (oldDescWithoutRating.IsNotNull () && newDescWithoutRating.IsNotNull ())
				{
					return string.Format (CultureInfo.CurrentCulture, Resources.ConfirmExchange, oldDescWithoutRating, item.OriginalId.Version.ToStdDriveString (), newDescWithoutRating, item.NewId.Version.ToStdDriveString ());
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Uses the name of the module still at the original port when it carries the same ID;
		/// otherwise uses the ID's description with rating.
		/// </summary>
		private string GetDescriptionOrName (DraroVioId id, byte? originalPort)
		{
			if (originalPort.HasValue)
			{
				IModule originalModule = m_node.GetPort (originalPort);
				if (originalModule.IsNotNull () && originalModule.ModuleId == id)
				{
					return Manager.Utility.GetModuleName (originalModule);
				}
			}

			return Manager.Utility.GetDescription (id, true);
		}

		/// <summary>
		/// Same lookup as GetDescriptionOrName, but always returns a description, with or without
		/// the rating.
		/// </summary>
		private string GetDescriptionOnly (DraroVioId id, byte? originalPort, bool includeRating)
		{
			if (originalPort.HasValue)
			{
				IModule originalModule = m_node.GetPort (originalPort);
				if (originalModule.IsNotNull () && originalModule.ModuleId == id)
				{
					return Manager.Utility.GetDescription (originalModule, includeRating);
				}
			}

			return Manager.Utility.GetDescription (id, includeRating);
		}

		/// <summary>
		/// Returns one response per input arrangement, in the same order. Arrangements with ports
		/// must have a primary port that is set, present and compatible with the node, and every
		/// port ID must be a DsiId. Each failing check overwrites the previous Result, so the last
		/// failure's message wins. An arrangement with no ports skips the primary checks. Only
		/// passing responses go to m_node.Validate, and because they are the same objects as in the
		/// returned list, whatever it records on them shows up there.
		/// </summary>
		public List<ValidateResponse<FullPortArrangement>> ValidateWithoutChangeList (IEnumerable<FullPortArrangement> values)
		{
			List<ValidateResponse<FullPortArrangement>> retValue = new List<ValidateResponse<FullPortArrangement>> ();
			List<ValidateResponse<FullPortArrangement>> passesBasic = new List<ValidateResponse<FullPortArrangement>> ();
			foreach (FullPortArrangement value in values)
			{
				ValidateResponse<FullPortArrangement> response = new ValidateResponse<FullPortArrangement> (value, GetChangeLine (value.Changes.FirstOrDefault ()));
				retValue.Add (response);
				if (value.Ports.Count > 0 && !value.PrimaryPort.HasValue)
				{
					response.Result = new Result ("Primary port must be set");
				}
				if (value.Ports.Count > 0 && value.PrimaryPort.HasValue && !value.Ports.ContainsKey (value.PrimaryPort.Value))
				{
					response.Result = new Result ("Primary port must exist");
				}
				if (value.PrimaryPort.HasValue && value.Ports.ContainsKey (value.PrimaryPort.Value))
				{
					DraroVioId primaryModuleId = value.Ports [value.PrimaryPort.Value];
					if (!m_node.IsCompatiblePrimaryModule (primaryModuleId))
					{
						response.Result = new Result ("Primary port is not legal port type");
					}
				}
				foreach (DraroVioId port in value.Ports.Values)
				{
					if (!(port is DsiId))
					{
						response.Result = new Result ("Can only use DSI IDs");
						break;
					}
				}
				if (response.Result.IsSuccess ())
				{
					passesBasic.Add (response);
				}
			}
			m_node.Validate (this, passesBasic);

			return retValue;
		}
		#endregion


		#region SetAndGetValue
		/// <summary>
		/// Building an arrangement from a string is not supported; any call throws.
		/// </summary>
		public ValidateResponse<FullPortArrangement> TryGetValue (string valueString)
		{
			throw new System.NotSupportedException ();
		}
		#endregion


		#region IChagingData Members

		public IWritable<FullPortArrangement> WriteSource
		{
			get
			{
				return null;
			}
		}


		/// <summary>
		/// Writing is refused while the node is online; offline, the decision is left to the node.
		/// </summary>
		public Result CanWrite
		{
			get
			{
				if (!m_node.Connection.IsOffline ())
				{
					return new Result ("Cannot write DSI port info online");
				}
				return Manager.CanWrite (this);
			}
		}
		#endregion
	}
}
