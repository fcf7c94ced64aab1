/*
 * Holds the large image of a DSI node for display. The image is read from the node only when
 * RetrieveFromSourceObject runs, and nothing is written back.
 */
using LORLEVEX.DefaultPresentationBuilders.DsiNode;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System;
using System.Collections.Generic;


namespace LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList
{
	public class DsiPresentationModel_DeviceImage : IDeviceImages, LORLEVEX.PresentationModels.Repository.IRepositoryItem
	{
		private IDsiNode m_node;

		public DsiPresentationModel_DeviceImage(IDsiNode node)
		{
			m_node = node;
		}

		public System.Drawing.Image DeviceImage { get; set; }

		public void RetrieveFromSourceObject()
		{
			// Later changes on the node are not picked up until this is called again.
			DeviceImage = m_node.LargeImage;
		}

		public void UpdateToSourceObject()
		{
		}

		public IEnumerable<IValidationRule> Rules { get { return new List<IValidationRule>(); } }

		public event EventHandler<EventArgs> ModelChanged
		{
			add { m_modelChangedEventArgs.Add(value); }
			remove { m_modelChangedEventArgs.Remove(value); }
		}

		/// <summary>
		/// ModelChanged subscriptions are held in this weak event rather than a plain delegate
		/// field.
		/// </summary>
		WeakEvent<EventArgs> m_modelChangedEventArgs = new WeakEvent<EventArgs>();

	}
}
