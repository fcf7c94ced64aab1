/*
 * Shows the vendor name of a DPI node's primary module, taken from its brand code when
 * RetrieveFromSourceObject runs; nothing is written back, as UpdateToSourceObject is empty.
 */
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System;
using System.Collections.Generic;

namespace LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList
{
	public class DpiPresentationModel_Vendor : NotifyPropertyChanged, IVendorInfo, LORLEVEX.PresentationModels.Repository.IRepositoryItem
	{
		public DpiPresentationModel_Vendor(IDpiNode node)
		{
			Node = node;
		}

        private IDpiNode Node { get; set; }

		public string NameText { get; set; }

		/// <summary>
		/// Not set here, so it stays null, as ShouldChangeSpacesToUnderscores stays false, unless a
		/// caller assigns them.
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
			NameText = Node.PrimaryModule.ModuleId.BrandCode.GetVendorName();	
		}

		public void UpdateToSourceObject()
		{
		}

		public IEnumerable<IValidationRule> Rules { get { return new List<IValidationRule>(); } }

		public bool IsNameEnabled { get { return true; } }
		/// <summary>
		/// ModelChanged subscriptions are held in this weak event rather than a plain delegate
		/// field.
		/// </summary>
		private WeakEvent<EventArgs> m_modelChangedEvent = new WeakEvent<EventArgs>();
	}
}
