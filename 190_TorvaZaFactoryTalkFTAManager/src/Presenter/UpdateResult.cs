/*
 * Per-item record of a binding ID, serial number, product name, version and error text, the
 * element type of IUserActionHandler.UpdateResults. Private setters fix every value at
 * construction, and no argument is checked, so any may be null.
 */
using TorvaZa.FactoryTalk.FTACore;

namespace TorvaZa.FactoryTalk.FTAManager.Presenter
{
	public class UpdateResult
	{
		public string BindingId { get; private set; }
		public string SerialNumber { get; private set; }
		public string ProductName { get; private set; }
		public string ProductVersion { get; private set; }
		public string ErrorText { get; private set; }

		public UpdateResult(
			string bindingId,
			string serialNumber,
			string productName,
			string productVersion,
			string errorText
			)
		{
			BindingId = bindingId;
			SerialNumber = serialNumber;
			ProductName = productName;
			ProductVersion = productVersion;
			ErrorText = errorText;
		}
	}
}
