namespace NORSAREX.OnlineActions.ActionExecutor
{
    #region Namespaces

    using NORSAREX.Base;
    using NORSAREX.Device.Interfaces.Comm;
    using NORSAREX.Logger;

    #endregion

    /// <summary>
    /// Executes the action for CIP objects.
    /// </summary>
    /// <seealso cref="NORSAREX.OnlineActions.ActionExecutor.ActionExecutorBase" />
    public class CIPObjectActionExecutor: ActionExecutorBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CIPObjectActionExecutor" /> class.
        /// </summary>
        /// <param name="action">The online action.</param>
        public CIPObjectActionExecutor(IOnlineAction action)
            :base(action)
        {
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// Executes the action.
        /// </summary>
        /// <returns></returns>
        public override int ExecuteAction()
        {
            return ExecuteActionInternal();
        }

        /// <summary>
        /// Determines whether the action is abort.
        /// </summary>
        /// <param name="cmd">The command.</param>
        /// <param name="result">The result.</param>
        /// <returns>
        ///   <c>true</c> if result is not zero.
        /// </returns>
        protected override bool IsActionAbort(ICIPServiceCommand cmd, int result)
        {
            // Any failed command stops the remaining commands.
            return result != 0;
        }

        #endregion
    }
}
