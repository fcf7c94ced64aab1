/*
 * Presents a DSI node's device type as read-only text with no selectable variations. Everything is
 * filled by RetrieveFromSourceObject, and nothing flows back: UpdateToSourceObject is empty and
 * assigning SelectedDeviceTypeVariation only stores the number.
 */
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList
{
	public class DsiPresentationModel_DeviceType : IDeviceType, LORLEVEX.PresentationModels.Repository.IRepositoryItem
	{
		public DsiPresentationModel_DeviceType(IDsiNode node)
		{
            Node = node;
        }

        private IDsiNode Node { get; set; }
		public string DeviceType { get; private set; }
		public ICollection<Datum<ushort>> DeviceTypeVariations { get; private set; }
		public ushort SelectedDeviceTypeVariation { get; set; }
		public bool IsDeviceTypeEnabled { get; private set; }

		public event EventHandler<EventArgs> ModelChanged
		{
			add { m_modelChangedEvent.Add(value); }
			remove { m_modelChangedEvent.Remove(value); }
		}

		public void RetrieveFromSourceObject()
		{
			DeviceType = Node.PrimaryModule.DeviceInfo.GetTypeString();
			// Each retrieve resets the variations to an empty list, the selection to 0 and the
			// enabled flag to true, discarding values a caller set.
			DeviceTypeVariations = new List<Datum<ushort>>();
			SelectedDeviceTypeVariation = 0;
			IsDeviceTypeEnabled = true;
		}
		public void UpdateToSourceObject()
		{
		}

		public IEnumerable<IValidationRule> Rules { get { return new List<IValidationRule>(); } }
		WeakEvent<EventArgs> m_modelChangedEvent = new WeakEvent<EventArgs>();
	}
}
