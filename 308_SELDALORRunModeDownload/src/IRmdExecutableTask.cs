/*
 * Contract for a task that runs through a single parameterless Execute call.
 */
namespace SELDALOR.RunModeDownload
{
    public interface IRmdExecutableTask
    {
        void Execute();
    }
}
