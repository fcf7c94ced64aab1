using System;
using SELDALOR.RunModeDownload.StateMachine.Transactions;
using SELDALOR.TransactionManager;
using ZalveLia.ObviFen;

namespace SELDALOR.RunModeDownload.StateMachine.State
{
    /// <summary>
    /// A base for states that provides common functionality and definitions for
    /// the state machine to use.
    /// </summary>
    internal abstract class StateBase : IState
    {
        /// <summary>
        /// Held as the interface; RmcStateManager casts it to RmcStateMgr and gives null for any
        /// other type.
        /// </summary>
        protected readonly IStateMgr _stateMgr;

        /// <summary>
        /// Returns true if there are outstanding requests for state management, otherwise false.  The controlling state machine
        /// will continue calling NextTransaction() until this state returns false.
        /// </summary>
        public virtual bool InProgress { get { return true; } }

        /// <summary>
        /// Determine the next state, if any, based upon current conditions whether finished fully processing
        /// (InProgress() == false) or not (InProgress() == true).
        /// </summary>
        /// <returns>
        /// The next state to use if/when the controlling state machine calls TransactionPending.
        /// The current state (this) if there is not a next state available.
        /// Null if this is is the last state.
        /// </returns>
        public abstract IState NextState();

        /// <summary>
        /// Create and return a new state change transaction.  This method will be called until it returns null.  Null will cause this
        /// state to then call for the next state (via NextState()), and when NextState returns not null it will continue.
        /// </summary>
        /// <returns>The state change transaction to execute.</returns>
        public abstract ITransaction NextTransaction();

        /// <summary>
        /// Only null is refused, not other types, despite the message; a non-RmcStateMgr manager
        /// makes RmcStateManager null.
        /// </summary>
        protected StateBase(IStateMgr stateMgr)
        {
            if (stateMgr == null)
            {
                throw new ArgumentException("null reference or invalid type: RmcStateMgr expected");
            }

            this._stateMgr = stateMgr;
        }

        protected RmcStateMgr RmcStateManager
        {
            get { return this._stateMgr as RmcStateMgr; }
        }

        /// <summary>
        /// Virtual so tests or subclasses can override the online and mode-availability checks.
        /// </summary>
        protected virtual bool IsOnline { get { return RmcStateManager.IsOnline; } }
        protected virtual bool IsRmcAvailable { get { return RmdUtilities.IsRmcAvailable(); } }

        /// <summary>
        /// Retrieve our state manager.
        /// </summary>
        public virtual IStateMgr StateMgr { get { return this._stateMgr; } }
    }
}
