/*
 * Creates a device node by taking the highest-version DSI id among the module's database
 * revisions, loading that configuration into a copied node and returning the node with its
 * data-initialisation result.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.Node {
	public class DsiNewDevice : DsiExactDevice {

		/// <summary>
		/// True by default: revisions are searched with GetAllRevCfg; false uses GetAllRev.
		/// </summary>
		private Boolean m_familyLevel = true;

		public DsiNewDevice(DsiNode manager, DsiId id) : base(manager, id) {
		}

		public DsiNewDevice(DsiNode manager, DsiId id, Boolean familyLevel) : base(manager, id) {
			m_familyLevel = familyLevel;
		}

		public override Response<INode> CreateMe(Action<INode> nodeInitialized) {
			DsiNode manager = CopyNode(nodeInitialized);
			DsiId moduleId = ModuleId;

			IEnumerable<DsiId> dsiList;
			if (m_familyLevel) {
				dsiList = DsiId.GetAllRevCfg(DatabasesV2.DefaultSearcher, moduleId);
			} else {
				dsiList = DsiId.GetAllRev(DatabasesV2.DefaultSearcher, moduleId);
			}
			
			// The module's own id is kept unless a strictly higher version turns up; from version
			// 1 with revisions 2, 5 and 3, version 5 is chosen.
			foreach (DsiId uId in dsiList) {
				if (uId.Version > moduleId.Version) {
					moduleId = uId;
				}
			}

			try {
				Result configLoadResult = manager.LoadConfigData(moduleId);
				if (!configLoadResult.IsSuccess()) {
					return new Response<INode>(configLoadResult);
				}
			} catch (Exception exception) {
				manager.Dispose();
				return new Response<INode>(exception.GetAsResult());
			}
			
			// On success the copied node travels in the response together with its
			// data-initialisation result.
			return new Response<INode>((Object)null, manager.DataInitResult.Result, manager, DateTime.UtcNow);
		}
	}
}
