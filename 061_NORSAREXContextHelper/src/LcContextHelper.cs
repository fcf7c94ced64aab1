namespace NORSAREX.ContextHelper
{
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell.Interop;
    using Microsoft.VisualStudio.VSHelp;
    using NORSAREX.Logger;
    using NORSAREX.ServiceProvider;
    using NORSAREX.ShellInterop;

    /// <summary>
    /// This class is used to call invoke Document Explorer help page
    /// </summary>
    public class LcContextHelper
    {
        /// <summary>
        /// Gets or sets the selection context.
        /// </summary>
        /// <value>The selection context.</value>
        public IVsUserContext SelectionContext { get; set; }

        /// <summary>
        /// Sets the help context keyword.
        /// </summary>
        /// <param name="keyword">The keyword.</param>
        public void SetHelpContextKeyword(string keyword)
        {
            // Without a selection context there is nowhere to store the F1 keyword, so the call
            // does nothing.
            if (this.SelectionContext == null)
            {
                return;
            }

            // Passing null for both name and value clears every attribute, so an empty keyword
            // leaves no stale F1 topic behind.
            this.SelectionContext.RemoveAttribute(null, null);
            if (!string.IsNullOrWhiteSpace(keyword))
            {
                // A failing HRESULT from adding the F1 lookup keyword is raised as an exception
                // here rather than ignored.
                ErrorHandler.ThrowOnFailure(
                    this.SelectionContext.AddAttribute(VSUSERCONTEXTATTRIBUTEUSAGE.VSUC_Usage_LookupF1, "keyword", keyword));
                // Marking the context dirty makes the shell pick up the new keyword.
                this.SelectionContext.SetDirty(1);
            }
        }

        /// <summary>
        /// Displays the help window with the specified keyword.
        /// </summary>
        /// <param name="keyword">The keyword.</param>
        public static void DisplayHelp(string keyword)
        {
            var dte = ShellUtils.ApplicationObject;
            if (dte == null)
            {
                LcLogger.Debug(typeof(LcContextHelper).ToString(), "Can't Get DTE2 services.");
                return;
            }

            // A blank keyword is logged and skipped instead of opening an empty help lookup.
            if (string.IsNullOrWhiteSpace(keyword))
            {
                LcLogger.DebugFormat("Help topic '{0}' cannot be found. ", keyword);
                return;
            }

            // The help object may be unavailable, so a null result is logged rather than
            // dereferenced.
            var help = dte.GetObject("Help") as Help;
            if (help != null)
            {
                // The topic with keyword is F1 link
                help.DisplayTopicFromF1Keyword(keyword);
            }
            else
            {
                LcLogger.DebugFormat("Cannot retrieve Help object while opening help topic '{0}'.", keyword);
            }
        }

        /// <summary>
        /// Sets the help keyword.
        /// </summary>
        /// <param name="keyword">The keyword.</param>
        public static void SetHelpKeyword(string keyword)
        {
            // The helper instance comes from the service provider; when none is registered the
            // keyword is logged as dropped, not set.
            var instance = LcServicesProvider.Instance.GetServiceProvider<LcContextHelper>();
            if (instance != null)
            {
                instance.SetHelpContextKeyword(keyword);
            }
            else
            {
                LcLogger.Debug(typeof(LcContextHelper).ToString(), "Can't find GSRContextHelper service instance.");
            }
        }
    }
}
