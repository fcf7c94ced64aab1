using System;
using System.Collections.Generic;

using SELDALOR.MSP.ModuleProfileLoader.Base;

namespace SELDALOR.MSP.ModuleProfileLoader
{
	/// <summary>
	/// Class to store FeaturePageDefs data for later retrieval.
	/// </summary>
	public class FeaturePageDef : IFeaturePageDef
    {
		/// <summary>
		/// These fields are set once in the constructor. There are no setters.
		/// </summary>
		private string catalogName_;
		private Version fwOSMin_;
		private Version fwOSMax_;
		private IList<IPageLayoutDef> featurePages_;

		/// <summary>
		/// featurePages is kept by reference, not copied, so later changes to that list show
		/// through FeaturePages.
		/// </summary>
		public FeaturePageDef(string catalogName, Version fwOSMin, Version fwOSMax, IList<IPageLayoutDef> featurePages)
		{
			this.catalogName_ = catalogName;
			this.fwOSMin_ = fwOSMin;
			this.fwOSMax_ = fwOSMax;
			this.featurePages_ = featurePages;
		}

		/// <summary>
		/// Get the Module catalog name.
		/// </summary>
		public string CatalogName
		{
			get
			{
				return catalogName_;
			}
		}

		/// <summary>
		/// Get the Module FWOSMin.
		/// </summary>
		public Version FWOSMin
		{
			get
			{
				return fwOSMin_;
			}
		}

		/// <summary>
		/// Get the Module FWOSMax.
		/// </summary>
		public Version FWOSMax
		{
			get
			{
				return fwOSMax_;
			}
		}

		/// <summary>
		/// Get the Module FeaturePages collection.
		/// </summary>
		public IList<IPageLayoutDef> FeaturePages
		{
			get
			{
				return featurePages_;
			}
		}
	}
}
