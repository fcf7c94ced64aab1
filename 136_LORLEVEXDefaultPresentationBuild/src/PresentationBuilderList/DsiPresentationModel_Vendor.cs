/*
 * Shows a DSI node's vendor name, plus its primary module's type string in DeviceType, both read
 * from the node when RetrieveFromSourceObject runs. Nothing goes back to the node, and
 * IsNameEnabled is fixed at true.
 */
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System;
using System.Collections.Generic;

namespace LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList
{
	public class DsiPresentationModel_Vendor : NotifyPropertyChanged, IVendorInfo, LORLEVEX.PresentationModels.Repository.IRepositoryItem
	{
		public DsiPresentationModel_Vendor(IDsiNode node)
		{
			Node = node;
		}

		public string DeviceType { get; set; }
	    public string NameText { get; set; }
        private IDsiNode Node { get; set; }
		/// <summary>
		/// NameMaxLength and ShouldChangeSpacesToUnderscores are not set here, so they stay null
		/// and false unless a caller assigns them.
		/// </summary>
		public int? NameMaxLength { get; set; }
		public bool ShouldChangeSpacesToUnderscores { get; set; }

		public event EventHandler<EventArgs> ModelChanged
		{
			add { m_modelChangedEvent.Add(value); }
			remove { m_modelChangedEvent.Remove(value); }
		}
		
        public void RetrieveFromSourceObject()
		{						
			DeviceType = Node.PrimaryModule.DeviceInfo.GetTypeString();
			NameText = Node.PrimaryModule.ModuleId.BrandCode.GetVendorName();	
		}

		public void UpdateToSourceObject()
		{
		}

		public IEnumerable<IValidationRule> Rules { get { return new List<IValidationRule>(); } }

		public bool IsNameEnabled { get { return true; } }
		private WeakEvent<EventArgs> m_modelChangedEvent = new WeakEvent<EventArgs>();
	}
}
