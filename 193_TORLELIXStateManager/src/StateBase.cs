/*
 * Common base of the states. It holds the manager shared along a chain of states, defaults
 * InProgress to true, and lets subclasses mark the user action successful.
 */
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.Logger;


namespace TORLELIX.StateManager
{
    /// <summary>
    /// An abstract class that defines the basic state interface
    /// </summary>
    public abstract class StateBase : IState
    {
        public abstract IState NextState();
        public abstract ITransaction NextTransaction();

        public StateBase(GSRStateManager mgr)
        {
            Manager = mgr;
        }

        public StateBase(IState prevState)
        {
            // prevState must be a StateBase, or the cast throws InvalidCastException.
            Manager = ((StateBase)prevState).Manager;
        }

        public GSRStateManager Manager { private set; get; }

        public virtual bool InProgress { get { return true; } }

        protected void SetUserActionSuccess()
        {
            Manager.IsUserActionSuccess = true;
        }

    }
}
