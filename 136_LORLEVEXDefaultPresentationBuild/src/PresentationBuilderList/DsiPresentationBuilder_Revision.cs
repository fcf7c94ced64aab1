/*
 * Builds the revision presentation item for a DSI node. DsiPresentationModel_Revision picks the
 * repository model, and the builder loads and returns that inner model rather than the wrapper.
 * MajorIntersectFilter forwards to the chosen model and throws InvalidCastException if it does not
 * implement IRevisionFilter.
 */
using LORLEVEX.DefaultPresentationBuilders.DsiNode;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using System;
using System.Collections.Generic;

namespace LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList
{
	public class DsiPresentationBuilder_Revision : IRepositoryItemBuilder
	{
		public IRepositoryItem Create(object source)
		{
            var dsiModel = new DsiPresentationModel_Revision((IDsiNode)source);
            var model = dsiModel.RevisionRepositoryModel;
			((IDataPresentationModel)model).RetrieveFromSourceObject();
			return model;
		}

		public Type GetInterfaceItemType
		{
			get { return typeof (IRevision); }
        }
    }

    public class DsiPresentationModel_Revision
    {
        public IRepositoryItem RevisionRepositoryModel { get; private set; }

        public IEnumerable<int> MajorIntersectFilter
        {
            get { return ((IRevisionFilter)RevisionRepositoryModel).MajorIntersectFilter; }
            set { ((IRevisionFilter)RevisionRepositoryModel).MajorIntersectFilter = value; }
        }

        public DsiPresentationModel_Revision(IDsiNode dsiNode)
        {
            // Modules the node judges to be drives, from the primary module's id, get
            // DsiRepositoryModuleDefinition; every other module gets DsiRepositoryRevisionModel.
            if(dsiNode.IsDrive(dsiNode.PrimaryModule.ModuleId))
                RevisionRepositoryModel = new DsiRepositoryModuleDefinition(dsiNode);
            else
                RevisionRepositoryModel = new DsiRepositoryRevisionModel(dsiNode);
        }
    }
}
