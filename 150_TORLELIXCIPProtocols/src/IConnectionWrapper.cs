/*
 * Declares a single operation that runs an action and returns an integer result.
 */
namespace TORLELIX.CIPProtocols
{
    public interface IConnectionWrapper
    {
        int ExecuteAction();
    }
}
