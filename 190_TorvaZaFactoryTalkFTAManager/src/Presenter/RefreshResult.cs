/*
 * Holds the outcome of a refresh, a code of success or fail-but-continue, plus an optional error
 * message. The one-argument constructor leaves ErrorMessage null, and neither value can change
 * after construction.
 */
using TorvaZa.FactoryTalk.FTACore;

namespace TorvaZa.FactoryTalk.FTAManager.Presenter
{
	public enum RefreshResultCode
	{
		Success,
		FailButContinue,
	};

	public class RefreshResult
	{
		private RefreshResultCode code;
		private string errorMessage;

		public RefreshResult(RefreshResultCode code)
		{
			this.code = code;
		}

		public RefreshResult(RefreshResultCode code, string errorMessage)
		{
			this.code = code;
			this.errorMessage = errorMessage;
		}

		public RefreshResultCode Code
		{
			get { return code; }
		}

		public string ErrorMessage
		{
			get { return errorMessage; }
		}
	}
}
