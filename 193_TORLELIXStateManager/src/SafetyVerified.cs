/*
 * Chooses the state and the transaction that follow this one from the manager's current user
 * action and operation verb. NextState and NextTransaction branch on the same two values: for
 * Download or Verify, Success leads to the non-safety download step and Cancel leads to idle.
 */
using TORLELIX.ModelInterface.Comms;
namespace TORLELIX.StateManager
{
    public class SafetyVerified : StateBase
    {
        public SafetyVerified( GSRStateManager mgr ) : base( mgr ) { }

        /// <summary>
        /// Builds the state from the previous state, the form NextState uses when it passes this to
        /// the states it creates.
        /// </summary>
        public SafetyVerified( IState prevState ) : base( prevState ) { }

        /// <summary>
        /// This method determine the next state based on current state and associated our-action.
        /// </summary>
        /// <returns>The next state implementing the IState interface</returns>
        public override IState NextState()
        {
            // Any other user action, or any verb other than Success, Cancel or Fail, keeps this
            // same state.
            switch (Manager.CurrentUserAction) {
                case UserAction.Download:
                case UserAction.Verify:
                    switch (Manager.StateMachineOperation) {
                        case StateMachineVerbs.Success:
                            return new NonSafetyDownloadeded( this );
                        case StateMachineVerbs.Cancel:
                        case StateMachineVerbs.Fail:
                            return new IdleState( this);
                    }
                    break;
            }
            return this;
        }

        /// <summary>
        /// This method returns the transaction associated with next state.
        /// </summary>
        /// <returns>Instance of ITransaction interface</returns>
        public override ITransaction NextTransaction ()
        {
            switch (Manager.CurrentUserAction) {
                case UserAction.Download:
                case UserAction.Verify:
                    switch (Manager.StateMachineOperation) {
                        case StateMachineVerbs.Success:
                            return new DownloadNonSafetyTransaction ( Manager );
                        case StateMachineVerbs.Cancel:
                            return new IdleTransaction ( Manager );
                        // Fail moves NextState to IdleState, but this branch gives it no
                        // transaction.
                        default:
                            return null;
                    }
                case UserAction.GenerateSignature:
                default:
                    return null;
            }
        }
    }
}
