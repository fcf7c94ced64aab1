/*
 * Builds the revision presentation item for a DPI node. DpiPresentationModel_Revision picks one of
 * two repository models from the node's extended support bits. The builder returns that inner
 * model, not the wrapper, after loading it through IDataPresentationModel. MajorIntersectFilter
 * forwards to the chosen model, which must implement IRevisionFilter or the cast throws.
 */
using LORLEVEX.DefaultPresentationBuilders.DpiNode;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using System;
using System.Collections.Generic;

namespace LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList
{
	public class DpiPresentationBuilder_Revision : IRepositoryItemBuilder
	{
		public IRepositoryItem Create(object source)
		{
            DpiPresentationModel_Revision dpiModel = new DpiPresentationModel_Revision((IDpiNode)source);            
            var model = dpiModel.RevisionRepositoryModel;
			((IDataPresentationModel)model).RetrieveFromSourceObject();
			return model;
		}

		public Type GetInterfaceItemType
		{
			get { return typeof (IRevision); }
        }
    }

    public class DpiPresentationModel_Revision
    {
        public IRepositoryItem RevisionRepositoryModel { get; private set; }

        public IEnumerable<int> MajorIntersectFilter
        {
            get { return ((IRevisionFilter)RevisionRepositoryModel).MajorIntersectFilter; }
            set { ((IRevisionFilter)RevisionRepositoryModel).MajorIntersectFilter = value; }
        }

        public DpiPresentationModel_Revision(IDpiNode dpiNode)
        {
            // Nodes whose primary module advertises the RatingTableObj constant option get
            // DpiModuleRatingManagement; all others get DpiRepositoryModuleDefinition.
            if(IsNodePowerflex75x(dpiNode))
                RevisionRepositoryModel = new DpiModuleRatingManagement(dpiNode);
            else
                RevisionRepositoryModel = new DpiRepositoryModuleDefinition(dpiNode);
        }

        private bool IsNodePowerflex75x(IDpiNode dpiNode)
        {
            var deviceInfo = dpiNode.PrimaryModule.DeviceInfo;
            return (dpiNode.PrimaryModule.DeviceInfo.ExtendedSupportBits.ConstantOptions.HasFlag(Model.DPI.DpiProductExtendedSupportOptions.RatingTableObj));
        }
    }
}
