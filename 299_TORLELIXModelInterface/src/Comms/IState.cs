/*
 * A state step that reports progress and yields the next state and transaction.
 */
namespace TORLELIX.ModelInterface.Comms
{
    public interface IState
    {
        bool InProgress { get; }
        IState NextState();

        ITransaction NextTransaction();
    }
}
