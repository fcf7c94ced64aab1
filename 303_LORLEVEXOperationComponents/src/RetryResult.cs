/*
 * Result that marks a requested restart, with fixed logging and string text.
 * TaskTokenExtensions.ThrowRetry passes it to the token.
 */
using System.IO;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents
{
    public sealed class RetryResult : Result
    {
        public RetryResult() : base( "Retry" ) { }        

        public override void WriteLoggingMessage(TextWriter writer)
		{
			writer.Write( "Operation has been requested to restart" );
		}

		public override string ToString()
		{
			return "Retry";
		}
    }
}
