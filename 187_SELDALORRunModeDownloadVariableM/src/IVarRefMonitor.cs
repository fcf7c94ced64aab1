/*
 * Declares the contract for objects that subscribe to a variable consumer's reference changes.
 */
namespace SELDALOR.RunModeDownload.VariableMarker
{
    public interface IVarRefMonitor
    {
        void Register(IVariableConsumer varConsumer);
    }
}
