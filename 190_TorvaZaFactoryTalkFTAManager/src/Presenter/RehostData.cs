/*
 * Bundles rehost items, receipts, bindings and a transport file, and turns each receipt into
 * RehostReceipt objects tied to the binding whose host ID matches the receipt.
 */
using TorvaZa.FactoryTalk.FTACore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TorvaZa.FactoryTalk.FTAManager.Presenter
{
	public sealed class RehostData
	{
		public IEnumerable<RehostInfo> RehostItems;
		public IEnumerable<ReceiptInfo> ReceiptItems;
		public IEnumerable<BindingInfo> BindingItems;
		public TransportFile Transport;

		public RehostData(RehostList rehostItems, IEnumerable<ReceiptInfo> receiptItems, BindingCollection bindingItems, TransportFile transport)
		{
			RehostItems = rehostItems;
			ReceiptItems = receiptItems;
			BindingItems = bindingItems.DefaultEnumerator;
			Transport = transport;
		}

		public IEnumerable<RehostReceipt> BuildRehostReceiptsFromData()
		{
			IList<RehostReceipt> receiptList = new List<RehostReceipt>();

			foreach (ReceiptInfo receiptInfo in ReceiptItems)
			{
				// CodeMeter bindings are tried first and match when the receipt's BindingId merely
				// contains the host ID, so a BindingId of "X-123" matches host ID "123"; FlexNet
				// bindings need an exact match, and the first hit wins in both cases.
				BindingInfo binding = BindingItems.FirstOrDefault(b => b.AsCodeMeter != null && receiptInfo.BindingId.Contains(b.AsCodeMeter.HostID));

				if (binding != null)
				{
					binding = binding.AsCodeMeter;
				}
				else
				{
					binding = BindingItems.FirstOrDefault(b => b.AsFlexNet != null && b.AsFlexNet.HostID == receiptInfo.BindingId);

					if (binding != null)
					{
						binding = binding.AsFlexNet;
					}
				}

				// A receipt with no matching binding adds nothing and raises no error.
				if (binding != null)
				{
					foreach (ContainerUpdateDetail receiptDetail in receiptInfo.Details)
					{
						// One receipt yields one RehostReceipt per detail, each sharing the same
						// binding and Transport and passing false for the fixed flag.
						receiptList.Add(new RehostReceipt(
							receiptDetail.SerialNumber,
							receiptDetail.ProductName,
							receiptDetail.ProductVersion,
							receiptDetail.SedbId,
							receiptDetail.ActivationSedbId,
							receiptDetail.RehostSedbIds,
							receiptDetail.Quantity,
							receiptDetail.Expiration,
							false,
							binding,
							Transport));
					}
				}
			}

			return receiptList;
		}
	}
}
