/*
 * Holds the outcome of a rehost: a code of success, fail-and-retry or fail-but-continue, plus an
 * optional error message. The one-argument constructor leaves ErrorMessage null, and both values
 * are fixed.
 */
using TorvaZa.FactoryTalk.FTACore;

namespace TorvaZa.FactoryTalk.FTAManager.Presenter
{
	public enum RehostResultCode
	{
		Success,
		FailAndRetry,
		FailButContinue,
	};

	public class RehostResult
	{
		private RehostResultCode code;
		private string errorMessage;

		public RehostResult(RehostResultCode code)
		{
			this.code = code;
		}

		public RehostResult(RehostResultCode code, string errorMessage)
		{
			this.code = code;
			this.errorMessage = errorMessage;
		}

		public RehostResultCode Code
		{
			get { return code; }
		}

		public string ErrorMessage
		{
			get { return errorMessage; }
		}
	}
}
