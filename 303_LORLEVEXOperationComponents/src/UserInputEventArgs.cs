/*
 * Event data carrying a single user-input choice, fixed at construction.
 */
using System;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.OperationComponents
{
    public class UserInputEventArgs : EventArgs
    {
        #region Properties
        public UserInput UserInput { get; }
        #endregion

        public UserInputEventArgs(UserInput input)
        {
            UserInput = input;
        }
    }
}
