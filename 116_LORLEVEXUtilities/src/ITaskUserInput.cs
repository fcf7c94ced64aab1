using System.Threading;

namespace LORLEVEX.Utilities
{
    // Used to get user input from a long running task
    public interface ITaskUserInput
    {
        // Signals back to the long running task to continue
        ManualResetEvent Finished { get; }
    }
}
