/*
 * Event data carrying one dirty flag, fixed when the event args are constructed.
 */
using System;

namespace LORLEVEX.Model.Core
{
    public class DirtyEventArgs : EventArgs
    {
        public bool IsDirty
        {
            get;
            private set;
        }

        public DirtyEventArgs(bool isDirty)
        {
            this.IsDirty = isDirty;
        }
    }
}
