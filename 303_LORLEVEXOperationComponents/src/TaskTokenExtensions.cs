/*
 * Task-token helpers for retrying an operation and for acting on the user's answer to an input
 * request.
 */
using System.Diagnostics;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents
{
    public static class TaskTokenExtensions
    {
        #region Retry

        public static void ThrowRetry(this TaskToken token )
        {
            token.ThrowIfEnding( new RetryResult() );
        }
        
        /// <summary>
        /// Returns a new retry result without throwing; the attribute makes the debugger step
        /// through it.
        /// </summary>
        [DebuggerStepThrough]
        public static Result GetRetryResult()
        {
            return new RetryResult();
        }

		#endregion

		/// <summary>
		/// Requests the input, then reads DesiredUserInput. Cancel throws a cancel, Restart throws
		/// via ThrowRetry, and any other choice returns normally.
		/// </summary>
		public static void AwaitUserInput(this TaskToken token, ProcessDialogUserInput userInput)
		{
			token.UserInput.RequestInput( userInput );
			if ( userInput.DesiredUserInput == UserInput.Cancel )
			{
				token.ThrowCancel();
			}
			else if ( userInput.DesiredUserInput == UserInput.Restart )
			{
				token.ThrowRetry();
			}
		}
    }
}
