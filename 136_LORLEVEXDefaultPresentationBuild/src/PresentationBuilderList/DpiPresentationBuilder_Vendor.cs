/*
 * Creates the vendor presentation item for a DPI node, filled from the node before it is returned,
 * and files it under IVendorInfo; a source that is not an IDpiNode makes the cast throw.
 */
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using System;

namespace LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList
{
	public class DpiPresentationBuilder_Vendor : IRepositoryItemBuilder
	{
		public IRepositoryItem Create(object source)
		{
			DpiPresentationModel_Vendor model = new DpiPresentationModel_Vendor((IDpiNode)source);
			model.RetrieveFromSourceObject();
			
			return model;
		}
		public Type GetInterfaceItemType
		{
			get
			{
				return typeof (IVendorInfo);
			}
		}
	}
}
