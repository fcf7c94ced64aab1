/*
 * Pushes an F1 help keyword into the Visual Studio shell's selection context and opens help topics
 * directly by keyword. The static SetHelpKeyword gets the shared GSRContextHelper instance from
 * the services provider and forwards the keyword to SetHelpContextKeyword. That instance must
 * already have SelectionContext assigned, or the call does nothing. DisplayHelp instead goes
 * through the DTE Help object. When a service cannot be found, the failure is only logged at debug
 * level.
 */
using TORLELIX.Logger;
using System.Diagnostics;
using System.Reflection;
using TORLELIX.ServicesProvider;
using TORLELIX.Utility;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using EnvDTE80;
using Microsoft.VisualStudio.VSHelp;

namespace TORLELIX.ContextHelper
{
    public class GSRContextHelper
    {
        #region Logger Properties
        private static GSRLogger logger_;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static GSRLogger Logger
        {
            get
            {
                // Created lazily on first use and named after the declaring type.
                if (logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// While this is null, SetHelpContextKeyword does nothing.
        /// </summary>
        public IVsUserContext SelectionContext { get; set; }
        #endregion

        #region Public Methods
        public void SetHelpContextKeyword(string keyword)
        {
            if (SelectionContext != null)
            {
                //clear all existing attrbutes
                SelectionContext.RemoveAttribute(null, null);

                if (!string.IsNullOrWhiteSpace(keyword))
                {
                    //set user context attribute
                    ErrorHandler.ThrowOnFailure(SelectionContext.AddAttribute(VSUSERCONTEXTATTRIBUTEUSAGE.VSUC_Usage_LookupF1, "keyword", keyword));
                    // Marks the context as changed so the shell picks up the new attribute. If
                    // AddAttribute fails, ThrowOnFailure throws before this line runs.
                    SelectionContext.SetDirty(1);
                }
            }
        }

        public static void DisplayHelp(string keyword)
        {
            DTE2 applicationObject = ShellUtils.GetApplicationObject();
            if (applicationObject != null)
            {
                if (!string.IsNullOrWhiteSpace(keyword))
                {
                    Help helpObject = applicationObject.GetObject("Help") as Help;
                    if (helpObject != null)
                    {
                        helpObject.DisplayTopicFromF1Keyword(keyword);
                    }
                    else
                    {
                        Logger.DebugFormat("Cannot retrieve Help object while opening help topic '{0}'.", keyword);
                    }
                }
                else
                {
                    Logger.DebugFormat("Help topic '{0}' cannot be found. ", keyword);
                }
            }
            else
            {
                Logger.Debug("Can't Get DTE2 services.");
            }
        }

        public static void SetHelpKeyword(string Keyword)
        {
            //setup context attribute for F1 help
            GSRContextHelper helper = GsrServicesProvider.Instance.GetServiceProvider(typeof(GSRContextHelper)) as GSRContextHelper;
            // If no instance was registered for this type, the call returns after logging and
            // nothing else happens.
            if (helper != null)
            {
                helper.SetHelpContextKeyword(Keyword);
            }
            else
            {
                Logger.Debug("Can't find GSRContextHelper service instance.");
            }
        }
        #endregion
    }
}
