/*
 * Declares a state contract: an owning AStateManager, an in-progress flag, a successor state and a
 * next transaction.
 */
using SELDALOR.TransactionManager;

namespace SELDALOR.Micro800Controller
{
    public interface IState
    {
        AStateManager Manager { get; set; }

        bool InProgress { get; }

        IState NextState();

        ITransaction NextTransaction();
    }
}
