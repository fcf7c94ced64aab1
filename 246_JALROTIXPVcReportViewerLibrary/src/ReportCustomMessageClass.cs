/*
 * Supplies the ReportViewer WinForms control with its toolbar, menu, prompt and status texts by
 * implementing IReportViewerMessages, so the viewer shows this library's resource strings instead
 * of its built-in wording. Every property is a read-only getter that returns a
 * PVcReportViewerLibraryStrRes entry each time the viewer asks. Many properties share one
 * resource, usually the button tooltip and the menu item for the same command. An instance takes
 * effect only once it is assigned to the viewer's Messages property.
 */
using Microsoft.Reporting.WinForms;

namespace JALROTIX.PVcReportViewerLibrary
{
    /// <summary>
    /// The interface fixes these property names, so none can be renamed or removed without breaking
    /// the build. The getters hold no state, and one instance can serve any number of viewers.
    /// </summary>
    public class ReportCustomMessageClass : IReportViewerMessages
    {
        /// <summary>
        /// BackButtonToolTip and BackMenuItemText both read the Back resource, so editing that one
        /// string changes both places.
        /// </summary>
        public string BackButtonToolTip
        {
            get
            {
                return PVcReportViewerLibraryStrRes.Back;
            }
        }

        public string BackMenuItemText
        {
            get
            {
                return PVcReportViewerLibraryStrRes.Back;
            }
        }

        /// <summary>
        /// The credentials link text has its own ChangeCredentials resource.
        /// </summary>
        public string ChangeCredentialsText
        {
            get
            {
                return PVcReportViewerLibraryStrRes.ChangeCredentials;
            }
        }

        /// <summary>
        /// The current-page box tooltip reads CurrentPage, which is a different resource from the
        /// PageNo text used by PageOf.
        /// </summary>
        public string CurrentPageTextBoxToolTip
        {
            get
            {
                return PVcReportViewerLibraryStrRes.CurrentPage;
            }
        }

        /// <summary>
        /// The document map tooltip and menu item both return DocumentMap.
        /// </summary>
        public string DocumentMapButtonToolTip
        {
            get
            {
                return PVcReportViewerLibraryStrRes.DocumentMap;
            }
        }

        public string DocumentMapMenuItemText
        {
            get
            {
                return PVcReportViewerLibraryStrRes.DocumentMap;
            }
        }

        /// <summary>
        /// The export tooltip and menu item share the Export resource.
        /// </summary>
        public string ExportButtonToolTip
        {
            get
            {
                return PVcReportViewerLibraryStrRes.Export;
            }
        }

        public string ExportMenuItemText
        {
            get
            {
                return PVcReportViewerLibraryStrRes.Export;
            }
        }

        /// <summary>
        /// FalseValueText and TrueValueText give the wording for boolean values. They read separate
        /// False and True resources.
        /// </summary>
        public string FalseValueText
        {
            get
            {
                return PVcReportViewerLibraryStrRes.False;
            }
        }

        /// <summary>
        /// Find's button text and tooltip are the same string, and FindNext's two properties below
        /// share their own resource in the same way.
        /// </summary>
        public string FindButtonText
        {
            get
            {
                return PVcReportViewerLibraryStrRes.Find;
            }
        }

        public string FindButtonToolTip
        {
            get
            {
                return PVcReportViewerLibraryStrRes.Find;
            }
        }

        public string FindNextButtonText
        {
            get
            {
                return PVcReportViewerLibraryStrRes.FindNext;
            }
        }

        public string FindNextButtonToolTip
        {
            get
            {
                return PVcReportViewerLibraryStrRes.FindNext;
            }
        }

        /// <summary>
        /// Each page-navigation tooltip returns the resource named after its button: FirstPage,
        /// LastPage, NextPage or PreviousPage.
        /// </summary>
        public string FirstPageButtonToolTip
        {
            get
            {
                return PVcReportViewerLibraryStrRes.FirstPage;
            }
        }

        public string LastPageButtonToolTip
        {
            get
            {
                return PVcReportViewerLibraryStrRes.LastPage;
            }
        }

        public string NextPageButtonToolTip
        {
            get
            {
                return PVcReportViewerLibraryStrRes.NextPage;
            }
        }

        public string NoMoreMatches
        {
            get
            {
                return PVcReportViewerLibraryStrRes.NextPage;
            }
        }

        /// <summary>
        /// The null checkbox text, its tooltip and NullValueText all return the single Null
        /// resource.
        /// </summary>
        public string NullCheckBoxText
        {
            get
            {
                return PVcReportViewerLibraryStrRes.Null;
            }
        }

        public string NullCheckBoxToolTip
        {
            get
            {
                return PVcReportViewerLibraryStrRes.Null;
            }
        }

        public string NullValueText
        {
            get
            {
                return PVcReportViewerLibraryStrRes.Null;
            }
        }

        /// <summary>
        /// PageOf reads the PageNo resource rather than a resource named after the property.
        /// </summary>
        public string PageOf
        {
            get
            {
                return PVcReportViewerLibraryStrRes.PageNo;
            }
        }

        /// <summary>
        /// The page setup tooltip and menu item share the PageSetup resource.
        /// </summary>
        public string PageSetupButtonToolTip
        {
            get
            {
                return PVcReportViewerLibraryStrRes.PageSetup;
            }
        }

        public string PageSetupMenuItemText
        {
            get
            {
                return PVcReportViewerLibraryStrRes.PageSetup;
            }
        }

        public string ParameterAreaButtonToolTip
        {
            get
            {
                return PVcReportViewerLibraryStrRes.ParameterArea;
            }
        }

        public string PasswordPrompt
        {
            get
            {
                return PVcReportViewerLibraryStrRes.UserName;
            }
        }

        public string PreviousPageButtonToolTip
        {
            get
            {
                return PVcReportViewerLibraryStrRes.PreviousPage;
            }
        }

        /// <summary>
        /// Print is used twice, here and in PrintMenuItemText further down, and both return the
        /// same resource.
        /// </summary>
        public string PrintButtonToolTip
        {
            get
            {
                return PVcReportViewerLibraryStrRes.Print;
            }
        }

        /// <summary>
        /// The print layout tooltip and menu item both return PrintLayout.
        /// </summary>
        public string PrintLayoutButtonToolTip
        {
            get
            {
                return PVcReportViewerLibraryStrRes.PrintLayout;
            }
        }

        public string PrintLayoutMenuItemText
        {
            get
            {
                return PVcReportViewerLibraryStrRes.PrintLayout;
            }
        }

        public string PrintMenuItemText
        {
            get
            {
                return PVcReportViewerLibraryStrRes.Print;
            }
        }

        /// <summary>
        /// The progress text shown by the viewer reads the ReportGenerated resource.
        /// </summary>
        public string ProgressText
        {
            get
            {
                return PVcReportViewerLibraryStrRes.ReportGenerated;
            }
        }

        /// <summary>
        /// The refresh tooltip and menu item share the Refresh resource.
        /// </summary>
        public string RefreshButtonToolTip
        {
            get
            {
                return PVcReportViewerLibraryStrRes.Refresh;
            }
        }

        public string RefreshMenuItemText
        {
            get
            {
                return PVcReportViewerLibraryStrRes.Refresh;
            }
        }

        public string SearchTextBoxToolTip
        {
            get
            {
                return PVcReportViewerLibraryStrRes.SearchText;
            }
        }

        /// <summary>
        /// SelectAValue reads SelectValue, and SelectAll has a resource of the same name.
        /// </summary>
        public string SelectAValue
        {
            get
            {
                return PVcReportViewerLibraryStrRes.SelectValue;
            }
        }

        public string SelectAll
        {
            get
            {
                return PVcReportViewerLibraryStrRes.SelectAll;
            }
        }

        /// <summary>
        /// The stop tooltip and menu item both return Stop.
        /// </summary>
        public string StopButtonToolTip
        {
            get
            {
                return PVcReportViewerLibraryStrRes.Stop;
            }
        }

        public string StopMenuItemText
        {
            get
            {
                return PVcReportViewerLibraryStrRes.Stop;
            }
        }

        public string TextNotFound
        {
            get
            {
                return PVcReportViewerLibraryStrRes.TextNotFound;
            }
        }

        public string TotalPagesToolTip
        {
            get
            {
                return PVcReportViewerLibraryStrRes.TotalPages;
            }
        }

        public string TrueValueText
        {
            get
            {
                return PVcReportViewerLibraryStrRes.True;
            }
        }

        public string UserNamePrompt
        {
            get
            {
                return PVcReportViewerLibraryStrRes.UserName;
            }
        }

        /// <summary>
        /// The view report button's text and tooltip are the same ViewReport string.
        /// </summary>
        public string ViewReportButtonText
        {
            get
            {
                return PVcReportViewerLibraryStrRes.ViewReport;
            }
        }

        public string ViewReportButtonToolTip
        {
            get
            {
                return PVcReportViewerLibraryStrRes.ViewReport;
            }
        }

        /// <summary>
        /// The zoom control tooltip and the zoom menu item share the Zoom resource.
        /// </summary>
        public string ZoomControlToolTip
        {
            get
            {
                return PVcReportViewerLibraryStrRes.Zoom;
            }
        }

        public string ZoomMenuItemText
        {
            get
            {
                return PVcReportViewerLibraryStrRes.Zoom;
            }
        }

        /// <summary>
        /// The two zoom presets read ZoomWidth and ZoomWhole, so their wording can differ from the
        /// Zoom label.
        /// </summary>
        public string ZoomToPageWidth
        {
            get
            {
                return PVcReportViewerLibraryStrRes.ZoomWidth;
            }
        }

        public string ZoomToWholePage
        {
            get
            {
                return PVcReportViewerLibraryStrRes.ZoomWhole;
            }
        }
    }
}
