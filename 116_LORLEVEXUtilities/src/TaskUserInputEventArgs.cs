using System;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Passed to handlers when a task asks for user input. It carries the request and the caller's
    /// token.
    /// </summary>
    public class TaskUserInputEventArgs : EventArgs
    {
        /// <summary>
        /// A hack to allow some external code to say that they have inforcement code in to manage this input request.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public bool ClientWillHandleInput
        {
            get;
            private set;
        }

        /// <summary>
        /// The object that is to set a response for to finish setting up the initialization
        /// </summary>
        public ITaskUserInput InputRequest
        {
            get;
            private set;
        }

        /// <summary>
        /// The user token that was initially provided to the setup
        /// </summary>
        public object UserToken
        {
            get;
            private set;
        }

        /// <summary>
        /// There is no way to clear it. If handlers share one instance, a call by any of them is
        /// seen by the rest and by the raiser.
        /// </summary>
        public void WillHandleInput()
        {
            this.ClientWillHandleInput = true;
        }

        /// <summary>
        /// Internal, so only this assembly creates these args.
        /// </summary>
        internal TaskUserInputEventArgs(object userToken, ITaskUserInput inputRequest)
        {
            this.UserToken = userToken;
            this.InputRequest = inputRequest;
        }

    }
}
