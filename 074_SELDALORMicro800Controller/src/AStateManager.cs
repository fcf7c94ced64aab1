/*
 * Keeps the shared state of a state manager for subclasses to fill in: the requested user action,
 * the current state object, a transaction, a user confirmation flag and a transaction manager.
 * Every public getter except Controller reads under stateLock_. A subclass must therefore assign
 * stateLock_ before any of these getters is called, because locking on null throws
 * ArgumentNullException.
 */
using System.Reflection;
using SELDALOR.Logger;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using SELDALOR.TransactionManager;

namespace SELDALOR.Micro800Controller
{
    public abstract class AStateManager
    {

        #region Fields

        public static CCWLogger logger_ = CCWLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Guards currentUserAction_, state_ and userOk_ for the getters below; subclasses that
        /// write them should take the same lock.
        /// </summary>
        protected object stateLock_;
        protected UserAction currentUserAction_;
        protected IState state_;
        protected ITransaction xaction_;
        protected bool userOk_;
        protected TransactionManager.TransactionManager xMgr_;
        #endregion Fields

        #region Public Methods

        /* - note to the state manager
         * return UserAction that the user has requested */
        public UserAction CurrentUserAction
        {
            get
            {
                lock (stateLock_)
                {
                    return this.currentUserAction_;
                }
            }
        }

        public bool InProgress
        {
            get
            {
                lock (stateLock_)
                {
                    // Delegates to state_, so state_ must also be set before InProgress is read.
                    return state_.InProgress;
                }
            }
        }

        public UserAction InProgressUserAction
        {
            get
            {
                lock (stateLock_)
                {
                    // Reads the same field as CurrentUserAction, so both properties always return
                    // the same value.
                    return currentUserAction_;
                }
            }
        }

        public bool UserOk
        {
            get
            {
                lock (stateLock_)
                {
                    return this.userOk_;
                }
            }
        }

        /// <summary>
        /// Not guarded by stateLock_, unlike the getters above.
        /// </summary>
        public ConnectedController Controller { get; set; }
        #endregion Public Methods
    }
}
