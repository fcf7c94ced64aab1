/*
 * Result that stands for a canceled operation: it logs a fixed cancellation message, prints as
 * Canceled, and is raised as OperationCanceledException when ThrowException is called.
 */
using System;
using System.IO;

namespace LORLEVEX.Utilities
{
    public sealed class CancelResult : Result
    {
        public override void WriteLoggingMessage(TextWriter writer)
        {
            writer.Write("Operation has been canceled");
        }

        public override string ToString()
        {
            return "Canceled";
        }

        public CancelResult()
            : base("Canceled")
        {
        }

        protected internal override void ThrowException()
        {
            throw new OperationCanceledException();
        }
    }
}
