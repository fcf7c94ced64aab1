using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core
{
	///<summary>Provides extensions to an ObjectCatalog object to manipulate Catalog XML objects into the intended object.</summary>
	public static class CatalogExtensions
	{
		///<summary>Takes a catalog node to be returned as the object desired. Uses the generic nature of the catalog to allow the logic to carry between different objects.</summary>
		///<remarks>
		///<para>Requires the helper value, filePrefix, to give a filter to the underlying catalog for which file types to return.</para>
		///<para>This example is to return the ModuleData of a device.</para>
		///</remarks>
		///<param name='catalog'>Catalog instance to request from.</param>
		///<param name='id'>ModuleId of the device requested.</param>
		///<returns>Response</returns>
		public static Response<HashSet<ModuleData>> GetModuleData(this ObjectCatalog catalog, ModuleId id)
		{
			// Device module data is stored in files named with the "D_" prefix followed by the
			// hash in eight uppercase hex digits, so only those files are searched.
			return catalog.GetModuleData(id, s_DeviceFilePrefix);
		}

		public static Response<HashSet<ModuleData>> GetModuleDataForNode(this ObjectCatalog catalog, ModuleId id)
		{
			// Node files share the same naming scheme as device files but use the "N_" prefix, so
			// this returns module data stored alongside the node.
			return catalog.GetModuleData(id, s_NodeFilePrefix);
		}

		private static Response<HashSet<ModuleData>> GetModuleData(this ObjectCatalog catalog, ModuleId id, string filePrefix)
		{
			// The filter keeps only files whose name is exactly the prefix plus the hash as eight
			// uppercase hex digits; for example a hash of 0x1A2B gives "D_00001A2B".
			var response = catalog.GetObjects<ModuleData>(id.AllIdParts, (s, f) => s.Equals(filePrefix + f.Hash.ToString("X8", CultureInfo.InvariantCulture), StringComparison.Ordinal), "ModuleData");
			if (!response.Result.IsSuccess())
				return new Response<HashSet<ModuleData>>(response.Result);
			var moduleDataSet = new HashSet<ModuleData>();
			foreach (var item in response.Data)
			{
				ModuleData moduleData = item.Item;
				// A single empty entry fails the whole request, so callers never receive a partial
				// set.
				if (moduleData.IsNull())
				{
					if (Logger.Instance.IsWarnEnabled) Logger.Instance.Warn("No ModuleData for object specified in the XML file");
					return new Response<HashSet<ModuleData>>(new Result("No ModuleData for object specified in the XML file"));
				}
				// The entry ID must match the object's DataGuid written without braces or dashes
				// in any letter case; any mismatch fails the whole set.
				if (!string.Equals(item.ID, moduleData.DataGuid.ToString(string.Empty, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase))
				{
					if (Logger.Instance.IsWarnEnabled) Logger.Instance.Warn("ModuleData's GUID doesn't match the GUID in the XML file");
					return new Response<HashSet<ModuleData>>(new Result("ModuleData's GUID doesn't match the GUID in the XML file"));
				}
				ICatalogAdapter adapter;
				// Objects without a registered adapter are still returned, but without catalog
				// data applied to them.
				if(Adapters.CatalogAdapters.TryGetValue(moduleData.GetType(), out adapter))
				{
					object data = adapter.GetCatalogData(item.Node);
					adapter.SetCatalogData(data, moduleData);
				}
				moduleDataSet.Add(moduleData);
			}
			// DateTime.MinValue is used as the stamp on every successful catalog response here.
			return new Response<HashSet<ModuleData>>(moduleDataSet, DateTime.MinValue);
		}


		public static Response<object> GetCatalogData(this ObjectCatalog catalog, ModuleId moduleId, Guid dataGuid)
		{
			//Get all of the catalog objects information only no data loaded
			//Iterate through until the ID matches the requested
			//Load the data
			//Get the adapter to read the data
			//return it

			var response = catalog.GetObjectsInfoOnly(moduleId.AllIdParts, (s, f) => s.Equals(s_DeviceFilePrefix + f.Hash.ToString("X8", CultureInfo.InvariantCulture), StringComparison.Ordinal), "ModuleData");
			// This only reads the entry headers, so the matching entry's data is loaded just for
			// the requested GUID.
			if (!response.Result.IsSuccess())
				return new Response<object>(response.Result);

			try
			{
				foreach (var item in response.Data)
				{
					Guid guid;
					// IDs that are not GUIDs are skipped rather than failing the whole lookup.
					if(Guid.TryParse(item.ID, out guid) && guid == dataGuid)
					{
						var data = item.Item.GetObject();
						ICatalogAdapter adapter;
						// The adapter is looked up by the entry's stored type, and the data is
						// read again from the XML node instead of reusing the loaded object.
						if (!Adapters.CatalogAdapters.TryGetValue(item.Item.GetMyType(), out adapter))
						{
							return new Response<object>(new Result("No Adapter for given data."));
						}
						else
						{
							return new Response<object>(adapter.GetCatalogData(item.Node), DateTime.MinValue);
						}
					}
				}
				return new Response<object>(new Result("Requested dataGuid could not be found for the ModuleId."));
			}
			catch (Exception x)
			{
				return new Response<object>(x.GetAsResult());
			}
		}

		///<summary>Takes a catalog object and returns the specific object held in the file.</summary>
		///<remarks>
		///<para>Requires the helper value, filePrefix, to give a filter to the underlying catalog for which file types to return.</para>
		///<para>This example is to return a NodeUtility object, it is specific to them.</para>
		///</remarks>
		///<param name='catalog'>Catalog instance to request from.</param>
		///<param name='id'>ModuleId of the device requested.</param>
		///<returns>Response</returns>
		public static Response<INodeUtility> GetNodeUtility(this ObjectCatalog catalog, ModuleId id)
		{

			try
			{
				var response = catalog.GetObjects<INodeUtility>(id.AllIdParts, (s, f) => s.Equals(s_NodeFilePrefix + f.Hash.ToString("X8", CultureInfo.InvariantCulture), StringComparison.Ordinal), "NodeUtility");
				if (!response.Result.IsSuccess())
					return new Response<INodeUtility>(response.Result);

				foreach (var item in response.Data)
				{
					// The entry with an empty ID is the node-level one; any entries with an ID
					// belong to other data and are ignored.
					if (item.ID == string.Empty)
					{
						item.Item.Initialize(item.Node);
						return new Response<INodeUtility>(item.Item, DateTime.MinValue);
					}
				}
				return new Response<INodeUtility>(new Result("Unable to find Node for ID"));
			}
			catch (Exception x)
			{
				return new Response<INodeUtility>(x.GetAsResult());
			}
		}
		/// <summary>
		/// Retrieves a node from the catalog
		/// </summary>
		/// <param name="catalog"></param>
		/// <param name="id"></param>
		/// <param name="nodeInitialized">Method to subscribe to for recieving a notification whenever the node is succesfully initialized</param>
		/// <returns></returns>
		public static Response<INode> GetNode(this ObjectCatalog catalog, ModuleId id, Action<INode> nodeInitialized)
		{
			// Substituting a no-op lets the overload below invoke the callback without a null
			// check.
			if (nodeInitialized == null) nodeInitialized = a => { };
			return catalog.GetNode(id, new LORLEVEX.Utilities.Message.OfflineConnection(), nodeInitialized);
		}
		public static Response<INode> GetNode(this ObjectCatalog catalog, ModuleId id, LORLEVEX.Utilities.Message.IConnection connection, Action<INode> nodeInitialized)
		{
			try
			{
				var response = catalog.GetObjects<Node>(id.AllIdParts, (s, f) => s.Equals(s_NodeFilePrefix + f.Hash.ToString("X8", CultureInfo.InvariantCulture), StringComparison.Ordinal), "Node");
				if (!response.Result.IsSuccess())
					return new Response<INode>(response.Result);

				// The node cannot be built without its utility, so a failure to load the utility
				// fails the node lookup too.
				var responseUtility = catalog.GetNodeUtility(id);
				if (!responseUtility.Result.IsSuccess())
					return new Response<INode>(responseUtility.Result);

				foreach (var item in response.Data)
				{
					if (item.ID == string.Empty)
					{
						var node = item.Item;
						// All of these properties are set before Initialize, which can rely on
						// them and may fire nodeInitialized.
						node.CatalogNodePath = item.CatalogInstanceId;
						node.Utility = responseUtility.Data;
						node.ModuleId = id;
						node.Initialize(item.Node, nodeInitialized, connection);
						return new Response<INode>(node, DateTime.MinValue);
					}
				}
				return new Response<INode>(new Result("Unable to find Node for ID"));
			}
			catch (Exception x)
			{
				return new Response<INode>(x.GetAsResult());
			}
		}

		/// <summary>Takes a catalog node path to be returned.</summary>
		internal static Response<string> GetNodeCatalogPath(this ObjectCatalog catalog, ModuleId id)
		{
			try
			{
				var response = catalog.GetObjectsInfoOnly(id.AllIdParts, (s, f) => s.Equals(s_NodeFilePrefix + f.Hash.ToString("X8", CultureInfo.InvariantCulture), StringComparison.Ordinal), "Node");
				if (!response.Result.IsSuccess())
					return new Response<string>(response.Result);

				foreach (var item in response.Data)
				{
					if (item.ID == string.Empty)
					{
						return new Response<string>(item.CatalogInstanceId, DateTime.MinValue);
					}
				}
				return new Response<string>(new Result("Unable to find Node for ID"));
			}
			catch (Exception x)
			{
				return new Response<string>(x.GetAsResult());
			}
		}

		///<summary>Takes a catalog node from a PrefferedConnection tag.</summary>
		///<remarks>
		///<para>This example is to return the List of PreferredConnection GUIDs, it is specific to them.</para>
		///</remarks>
		///<param name='catalog'>Catalog instance to request from.</param>
		///<param name='id'>ModuleId of the device requested.</param>
		///<returns>Response</returns>
		public static Response<List<Guid>> GetPreferredConnectionTypes(this ObjectCatalog catalog, ModuleId id)
		{
			try
			{
				// Matches any file whose name starts with "PreferredConnection", not the
				// hash-based name, so several files can add to the list.
				var response = catalog.GetObjectsInfoOnly(id.AllIdParts, (s, f) => s.StartsWith("PreferredConnection", StringComparison.Ordinal), "PreferredConnection");
				if (!response.Result.IsSuccess())
					return new Response<List<Guid>>(response.Result);

				var result = new List<Guid>();
				foreach (var item in response.Data)
				{
					Guid guid;
					// Entries whose text is not a GUID are silently dropped, so an empty list is
					// still a success.
					if (item.ID == string.Empty && Guid.TryParse(item.Node.InnerText, out guid))
					{
						result.Add(guid);
					}
				}
				return new Response<List<Guid>>(result, DateTime.MinValue);
			}
			catch (Exception x)
			{
				return new Response<List<Guid>>(x.GetAsResult());
			}

		}

		public static Response<bool> GetIfCatalogExclude(this ObjectCatalog catalog, IList<ObjectCatalogIdPart> idParts, bool existingDeviceOnly = false)
		{
			try
			{
				var response = catalog.GetObjectsInfoOnly(idParts
					, (s,f)=>s.StartsWith("CatalogExclude", StringComparison.Ordinal), "CatalogExclude");
				if (!response.Result.IsSuccess())
					return new Response<bool>(response.Result);

				foreach (var item in response.Data)
				{
					if (item.ID == string.Empty)
					{
						// With existingDeviceOnly, a "CatalogOnly" child means the exclusion
						// applies only to the catalog, so an existing device is not excluded.
						if (existingDeviceOnly && item.Node.ChildNodes.Cast<XmlNode>().Any(a => a.Name == "CatalogOnly"))
							return new Response<bool>(false, DateTime.MinValue);

						return new Response<bool>(true, DateTime.MinValue);
					}
				}
				// No matching exclusion entry means the device is included.
				return new Response<bool>(false, DateTime.MinValue); //default result should be false
			}
			catch (Exception x)
			{
				return new Response<bool>(x.GetAsResult());
			}
		}

		/// <summary>
		/// Returns the GUIDs of the ModuleData of a module without loading the whole xml, stamped with the current UTC time
		/// </summary>
		/// <param name="catalog">Catalog used</param>
		/// <param name="id">ID of the module within the catalog</param>
		/// <returns>Returns the set of ModuleData GUIDs with the current UTC time</returns>
		public static Response<HashSet<Guid>> GetModuleDataGuid_NoVer(this ObjectCatalog catalog, ModuleId id)
		{
			// This reads the catalog passed in.
			var response = catalog.GetObjectsInfoOnly(id.AllIdParts, (s, f) => s.Equals(s_DeviceFilePrefix + f.Hash.ToString("X8", CultureInfo.InvariantCulture), StringComparison.Ordinal), "ModuleData");
			if (!response.Result.IsSuccess())
				return new Response<HashSet<Guid>>(response.Result);

			var itemSet = new HashSet<Guid>();

			foreach (var item in response.Data)
			{
                Guid g;
                if (!Guid.TryParse(item.ID, out g))
                {
                    // One unparsable ID fails the entire set.
                    return new Response<HashSet<Guid>>(new Exception("Unable to parse ModuleData ID as GUID").GetAsResult());
                }
                else
                {
                    itemSet.Add(g);
                }
			}

			// Unlike the other lookups this is stamped with the current UTC time rather than
			// MinValue.
			return new Response<HashSet<Guid>>(itemSet, DateTime.UtcNow);
		}


		#region Constants
		private const string s_DeviceFilePrefix = "D_";
		private const string s_NodeFilePrefix = "N_";
		#endregion

		#region Methods
		///<summary>Takes a list of all new nodes in the platform.</summary>
		public static IList<INewDeviceData> GetAllNewDevices(this ObjectCatalog catalog)
		{
			try
			{
				List<INewDeviceData> lNodes = new List<INewDeviceData>();

				var response = catalog.GetAllObjects<INodeUtility>((s, f) => s.Equals(s_NodeFilePrefix + f.Hash.ToString("X8", CultureInfo.InvariantCulture), StringComparison.Ordinal), "NodeUtility");
				// On failure this returns an empty list instead of an error, so callers cannot
				// tell failure from having no new devices.
				if (!response.Result.IsSuccess())
				{
					return lNodes;
				}
				foreach (var item in response.Data)
				{
					// A failure in one node's utility is logged and skipped so the remaining nodes
					// still contribute.
					try
					{
						if (item.ID == string.Empty)
						{
							item.Item.Initialize(item.Node);
							lNodes.AddRange(item.Item.GetNewNodes());
						}
					}
					catch (Exception x)
					{
						Logger.Instance.Error("Error getting new nodes: " + item.CatalogInstanceId, x);
					}
				}
				return lNodes;
			}
			catch (Exception x)
			{
				Logger.Instance.Error(x.GetAsResult());
				return new List<INewDeviceData>();
			}
		}

		#endregion
	}
}
