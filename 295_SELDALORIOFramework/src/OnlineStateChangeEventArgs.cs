/*
 * Event data with one flag, IsOnline, fixed by the constructor, giving listeners the new online
 * state.
 */
namespace SELDALOR.IOFramework
{
    using System;
    public class OnlineStateChangeEventArgs : EventArgs
    {
        public Boolean IsOnline
        {
            get;
            private set;
        }
        public OnlineStateChangeEventArgs(Boolean isOnline)
        {
            this.IsOnline = isOnline;
        }
    }
}
