/*
 * Read-only record of a binding ID, serial number, product name and error text, set once by the
 * constructor through private setters; no argument is checked, so any may be null.
 */
using TorvaZa.FactoryTalk.FTACore;

namespace TorvaZa.FactoryTalk.FTAManager.Presenter
{
	public class RefreshUpdateResult
	{
		public string BindingId { get; private set; }
		public string SerialNumber { get; private set; }
		public string ProductName { get; private set; }
		public string ErrorText { get; private set; }

		public RefreshUpdateResult(string bindingId, string serialNumber, string productName, string errorText)
		{
			BindingId = bindingId;
			SerialNumber = serialNumber;
			ProductName = productName;
			ErrorText = errorText;
		}
	}
}
