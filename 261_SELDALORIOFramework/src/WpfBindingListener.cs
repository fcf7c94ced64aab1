using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Security.Permissions;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// Trace listener attached to the WPF data binding trace source.
    /// </summary>
    public sealed class WpfBindingListener : DefaultTraceListener
    {
        private const string BINDING_ERROR_MSG = "Binding error";

        /// <summary>
        /// Creates a new WpfBindingListener
        /// </summary>
        [SecurityCritical]
        [SuppressMessage(
            "Microsoft.Security",
            "CA2122:Do not indirectly expose methods with link demands",
            Justification = "Microsoft bug on conflict between CA2122 and CA2135")]
        public WpfBindingListener()
            : base()
        {
            // Refresh is called before attaching so that trace settings from the configuration are
            // reloaded first. The level set below then overrides them.
            PresentationTraceSources.Refresh();

            // Attached to a process-wide trace source, so until Dispose removes it, it stays
            // registered and receives binding errors from every window.
            PresentationTraceSources.DataBindingSource.Listeners.Add(this);

            // Only messages at Error level or above reach this listener. WriteLine discards them,
            // which keeps binding errors out of the default debug output.
            PresentationTraceSources.DataBindingSource.Switch.Level =
                System.Diagnostics.SourceLevels.Error;

            TraceOutputOptions = TraceOptions.None;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Detaching after base disposal makes sure the source no longer calls into this
            // listener once it is disposed.
            PresentationTraceSources.DataBindingSource.Listeners.Remove(this);
        }

        /// <summary>
        /// Ignores the written message.
        /// </summary>
        public override void WriteLine(string message)
        {
        }

        #region BindingError

        /// <summary>
        /// Represents a binding error.
        /// </summary>
        public class BindingError
        {
            /// <summary>
            /// Message
            /// </summary>
            public string Message
            {
                get;
                private set;
            }

            /// <summary>
            /// Creates a new BindingError
            /// </summary>
            /// <param name="message">message</param>
            public BindingError(string message)
            {
                this.Message = message;
            }
        }
        #endregion
    }
}
