/*
 * Debug session that forwards resume and step commands to the matching Core methods, exposes
 * lazily created breakpoint and stack frame collections, and raises the Breaked and DebugCompleted
 * events. Both collections are built on first read under SyncRoot through Create...Core hooks. The
 * base versions of those hooks return null, so without an override the collections stay null and
 * creation is retried on each read. NotifyCompleted raises DebugCompleted and sends any exception
 * thrown by a handler to the UI shell service instead of letting it propagate.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.Fieldbus.Debug;
using ZalveLia.Acf.Fieldbus.Monitor;

namespace ZalveLia.Acf.DeviceManagement
{
    public partial class AcfDebugSession : AcfOnlineSession, IAcfDebugSession, IAcfStackFrameCollectionProvider, IAcfBreakpointCollectionProvider
    {
        private EventHandler breaked;

        private IAcfCollection<IAcfBreakpoint> breakpoints;
        private IAcfCollection<IAcfStackFrame> stackFrames;

        /// <summary>
        /// Backing delegate for the DebugCompleted event, combined and removed by its custom
        /// accessors.
        /// </summary>
        private AsyncCompletedEventHandler downloadCompleted = null;
        public event AsyncCompletedEventHandler DebugCompleted { add { this.downloadCompleted += value; } remove { this.downloadCompleted -= value; } }

        public event EventHandler Breaked { add { this.breaked += value; } remove { this.breaked -= value; } }

        public void Resume()
        {
            this.ResumeCore();
        }

        public void StepInto()
        {
            this.StepIntoCore();
        }

        public void StepOver()
        {
            this.StepOverCore();
        }

        public void StepOut()
        {
            this.StepOutCore();
        }

        /// <summary>
        /// Same lazy scheme as StackFrames: a null result from CreateBreakpointsCore is not cached.
        /// </summary>
        public IAcfCollection<IAcfBreakpoint> Breakpoints
        {
            get
            {
                lock (this.SyncRoot)
                {
                    return this.breakpoints ?? this.InitializeBreakpoints();
                }
            }
        }

        public IAcfCollection<IAcfStackFrame> StackFrames
        {
            get
            {
                lock (this.SyncRoot)
                {
                    return this.stackFrames ?? this.InitializeStackFrames();
                }
            }
        }

        protected virtual IAcfCollection<IAcfStackFrame> CreateStackFramesCore()
        {
            return null;
        }

        private IAcfCollection<IAcfStackFrame> InitializeStackFrames()
        {
            this.stackFrames = this.CreateStackFramesCore();
            return this.stackFrames;
        }

        protected virtual IAcfCollection<IAcfBreakpoint> CreateBreakpointsCore()
        {
            return null;
        }

        private IAcfCollection<IAcfBreakpoint> InitializeBreakpoints()
        {
            this.breakpoints = this.CreateBreakpointsCore();
            return this.breakpoints;
        }

        /// <summary>
        /// Raises Breaked with BreakEventArgs carrying the given breakpoint; with no subscribers
        /// nothing happens.
        /// </summary>
        public void NotifyBreaked(IAcfBreakpoint breakpoint)
        {
            if(this.breaked != null)
            {
                this.breaked(this, new BreakEventArgs(breakpoint));
            }
        }

        /// <summary>
        /// The suppression covers the catch of the general Exception type below.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031")]
        public void NotifyCompleted(Exception error, bool cancelled, object userState)
        {
            // A throwing handler stops later handlers in the invocation list from running, but the
            // exception does not reach the caller.
            try
            {
                if (this.downloadCompleted != null)
                {
                    this.downloadCompleted(this, new AsyncCompletedEventArgs(error, cancelled, userState));
                }
            }
            catch (Exception ex)
            {
                // If no IAcfUIShell service is available, the handler exception is dropped without
                // being reported.
                var uiShell = this.GetService(typeof(SAcfUIShell)) as IAcfUIShell;
                if (uiShell != null)
                {
                    uiShell.ReportFatalError("DownloadCompleted Event Handler Error", ex, this.GetType(), string.Empty);
                }
            }
        }
    }
}
