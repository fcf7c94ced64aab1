namespace ZalveLia.ObviFen.DeviceManagement
{
    using System;

    using ZalveLia.Acf;
    using ZalveLia.Acf.VsxBase.Shell;

    /// <summary>
    /// Represents extended services for a custom query in a target.
    /// </summary>
    public class Isa5TargetExecutionEvents : AcfPart, IIsa5TargetExecutionEvents
    {
        /// <summary>
        /// Represents the custom services of the BeforeInvoke event.
        /// </summary>
        public event EventHandler BeforeInvoke;

        /// <summary>
        /// Represents the custom services of the AfterInvoke event.
        /// </summary>
        public event EventHandler AfterInvoke;

        /// <summary>
        /// Gets or sets the extended service that provide information about a custom query.
        /// </summary>
        /// <value>The extended service that provide information about a custom query.</value>
        public IIsa5TargetCustomQuery CustomQuery
        {
            get;
            set;
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:ZalveLia.Acf.AcfDisposableObject"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clearing the delegates releases subscriber references so disposed targets do not
                // keep plug-ins alive.
                BeforeInvoke = null;
                AfterInvoke = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Calls the events subscribed to the BeforeInvoke event.
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="args">The arguments of the event</param>
        public void CallBeforeInvoke(AcfCamProjectMenuCommand sender, AcfCamProjectMenuCommandEventArgs args)
        {
            // With no subscriber the call is a no-op.
            if (BeforeInvoke != null)
            {
                // The delegate is read twice; a handler removed on another thread between the
                // check and the call could leave it null.
                BeforeInvoke(sender, args);
            }
        }

        /// <summary>
        /// Calls the events subscribed to the AfterInvoke event.
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="args">The arguments of the event</param>
        public void CallAfterInvoke(AcfCamProjectMenuCommand sender, AcfCamProjectMenuCommandEventArgs args)
        {
            // Same null guard as CallBeforeInvoke; handlers run synchronously on the caller's
            // thread.
            if (AfterInvoke != null)
            {
                AfterInvoke(sender, args);
            }
        }
    }
}
