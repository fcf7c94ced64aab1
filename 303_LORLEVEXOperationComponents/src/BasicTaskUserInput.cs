/*
 * Minimal task user input whose Finished event starts unsignaled, so anything waiting on it blocks
 * until it is set.
 */
using System.Threading;

namespace LORLEVEX.OperationComponents
{
    using LORLEVEX.Utilities;

    public class BasicTaskUserInput : ITaskUserInput
    {
        public ManualResetEvent Finished { get; } = new ManualResetEvent( false );
    }
}
