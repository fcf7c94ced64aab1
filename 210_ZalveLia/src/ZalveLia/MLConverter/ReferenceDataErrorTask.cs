using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.DotNet.Util;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.MLConverter.CAMCCW;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
// The served shell SDK names the error-list entry type TaskListItem.
using Task = Microsoft.VisualStudio.Shell.TaskListItem;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace ZalveLia.MLConverter
{
    /// <summary>
    /// Represents a Task item for value code errors in .STF files.
    /// </summary>
    public sealed class ReferenceDataErrorTask : ErrorTask, IVsTaskItem
    {
        /// <summary>
        /// Both constructors run Init so that every task, however created, gets navigation and a
        /// hierarchy item.
        /// </summary>
        public ReferenceDataErrorTask(Exception ex)
            : base(ex)
        {
            Init();
        }

        public ReferenceDataErrorTask()
        {
            Init();
        }

        private static System.IServiceProvider ServiceProvider
        {
            get
            {
                // Resolved on each access, so the container must be filled before any task is
                // created or navigated.
                return Singleton<ServiceProviderContainer>.Instance.ServiceProvider;
            }
        }

        #region IVsTaskItem Members

        int IVsTaskItem.CanDelete(out int fdelete)
        {
            fdelete = CanDelete ? 1 : 0;
            return VSConstants.S_OK;
        }

        int IVsTaskItem.Category(VSTASKCATEGORY[] cat)
        {
            // The interface passes a one-element array as an out slot; a null array is tolerated
            // and nothing is written.
            if (cat != null)
                cat[0] = (VSTASKCATEGORY)this.Category;
            return VSConstants.S_OK;
        }

        int IVsTaskItem.Column(out int col)
        {
            // Task lines and columns are 1-based while the interface expects 0-based values, so a
            // column of 3 is reported as 2.
            col = this.Column - 1;

            // A column of 0 means no position was given; the caller is told E_NOTIMPL and the -1
            // written out should not be used.
            return this.Column != 0 ? VSConstants.S_OK : VSConstants.E_NOTIMPL;
        }

        int IVsTaskItem.Document(out string doc)
        {
            doc = this.Document;
            return VSConstants.S_OK;
        }

        int IVsTaskItem.HasHelp(out int fHelp)
        {
            fHelp = string.IsNullOrEmpty(HelpKeyword) ? 0 : 1; ;
            return VSConstants.S_OK;
        }

        int IVsTaskItem.ImageListIndex(out int index)
        {
            index = this.ImageIndex;
            return VSConstants.S_OK;
        }

        int IVsTaskItem.IsReadOnly(VSTASKFIELD field, out int fReadOnly)
        {
            bool res = true;

            switch (field)
            {
                case VSTASKFIELD.FLD_PRIORITY:
                    res = !IsPriorityEditable;
                    break;

                case VSTASKFIELD.FLD_CHECKED:
                    res = !IsCheckedEditable;
                    break;

                case VSTASKFIELD.FLD_DESCRIPTION: // the task text: the served SDK names the fields FLD_*
                    res = !IsTextEditable;
                    break;
            }

            fReadOnly = res ? 1 : 0;
            return VSConstants.S_OK;
        }

        int IVsTaskItem.Line(out int line)
        {
            // Same 1-based to 0-based shift as Column: line 10 is reported as 9, and 0 means no
            // line, answered with E_NOTIMPL.
            line = this.Line - 1;

            return this.Line != 0 ? VSConstants.S_OK : VSConstants.E_NOTIMPL;
        }

        int IVsTaskItem.NavigateTo()
        {
            OnNavigate(EventArgs.Empty);
            return VSConstants.S_OK;
        }

        int IVsTaskItem.NavigateToHelp()
        {
            OnHelp(EventArgs.Empty);
            return VSConstants.S_OK;
        }

        int IVsTaskItem.OnDeleteTask()
        {
            OnDeleted(EventArgs.Empty);
            return VSConstants.S_OK;
        }

        int IVsTaskItem.OnFilterTask(int f)
        {
            return VSConstants.S_OK;
        }

        int IVsTaskItem.SubcategoryIndex(out int index)
        {
            index = this.SubcategoryIndex;
            // A negative subcategory index is reported as a failure rather than passed through.
            if (index >= 0)
                return VSConstants.S_OK;

            return VSConstants.E_FAIL;
        }

        #endregion

        #region IVsTaskItem Members (Checked)
        int IVsTaskItem.get_Checked(out int f)
        {
            f = Checked ? 1 : 0;
            return VSConstants.S_OK;
        }
        #endregion

        #region IVsTaskItem Members (Priority)
        int IVsTaskItem.get_Priority(VSTASKPRIORITY[] pri)
        {
            if (pri != null)
                pri[0] = (VSTASKPRIORITY)Priority;

            return VSConstants.S_OK;
        }
        #endregion

        #region IVsTaskItem Members (Text)
        int IVsTaskItem.get_Text(out string text)
        {
            text = Text;
            return VSConstants.S_OK;
        }
        #endregion

        #region IVsTaskItem Members (Checked)
        int IVsTaskItem.put_Checked(int f)
        {
            Checked = (f == 0 ? false : true);
            return VSConstants.S_OK;
        }
        #endregion

        #region IVsTaskItem Members (Priority)
        int IVsTaskItem.put_Priority(VSTASKPRIORITY pri)
        {
            Priority = (TaskPriority)pri;
            return VSConstants.S_OK;
        }
        #endregion

        #region IVsTaskItem Members (Text)
        int IVsTaskItem.put_Text(string t)
        {
            Text = t;
            return VSConstants.S_OK;
        }
        #endregion

        private void Init()
        {
            // Init subscribes to Navigate, so clicking the task in the error list runs
            // NavigateHandler.
            this.Navigate += NavigateHandler;
            // Initialize the Hierarchy item necessary to be able to
            // remove all error tasks of the List Error Window.
            HierarchyItem = GetHierarchy();
        }

        // Called in the constructor to intialize the IVsHierarchy interface.
        // This interface is used to be able to remove all error task items.
        // If there is no IVsTaskItem::HierarchyItem set then it will not be removed.
        private IVsHierarchy GetHierarchy()
        {
            // Returns null when no project is loaded; the task then has no hierarchy item.
            IVsHierarchy hierarchy = null;

            IAcfProject ML5Project = CCWCamProvider.GetCCWProject();
            if (ML5Project == null)
            {
                Log.GetLogger().Warn("Cannot find IAcfProject.");
                return hierarchy;
            }

            // We need the CCW IVsHierarchy item to be able to add error tasks.
            IVsSolution solution = ServiceProvider.GetService(typeof(SVsSolution)) as IVsSolution;
            if (solution == null)
                throw new InvalidOperationException(@"SVsSolution service is unavailable.");
            // Throws if the solution does not know the project by its unique name.
            ErrorHandler.ThrowOnFailure(solution.GetProjectOfUniqueName(ML5Project.FullName, out hierarchy));

            return hierarchy;
        }

        private void NavigateHandler(object sender, EventArgs e)
        {
            Task task = sender as Task;
            if (task == null)
                throw new ArgumentException(@"sender parm cannot be null");

            // Catch null or empty document names
            if (string.IsNullOrEmpty(task.Document))
            {
                // Nothing we can do, we cannot navigate
                return;
            }

            // Execute command to display the document if it's not already open.
            IVsUIShellOpenDocument openDoc = ServiceProvider.GetService(typeof(IVsUIShellOpenDocument)) as IVsUIShellOpenDocument;
            if (openDoc == null)
                return;

            // The program unit editor is tried first; only when the path does not resolve to a
            // unit, or the unit cannot be shown, is the file opened as plain text.
            if (!OpenCam5Document(task, openDoc))
            {
                OpenDocument(task, openDoc);
            }
        }

        /// <summary>
        /// Navigate CCW document.
        /// </summary>
        /// <param name="task"></param>
        /// <param name="openDoc"></param>
        /// <returns>true: Navigate success;
        ///          false: Failed to navigate</returns>
        private bool OpenDocument(Task task, IVsUIShellOpenDocument openDoc)
        {
            IVsWindowFrame frame;
            Microsoft.VisualStudio.OLE.Interop.IServiceProvider sp;
            IVsUIHierarchy hier;
            uint id;
            Guid logView = VSConstants.LOGVIEWID_Code;

            // Any failure to open the file, or a missing frame, makes navigation quietly do
            // nothing.
            if (ErrorHandler.Failed(openDoc.OpenDocumentViaProject(task.Document, ref logView, out sp, out hier, out id, out frame)) || frame == null)
                return false;

            object docData;
            frame.GetProperty((int)__VSFPROPID.VSFPROPID_DocData, out docData);

            // Get a text buffer
            VsTextBuffer buffer = docData as VsTextBuffer;
            // Document data may be the buffer itself or only a provider of one; both shapes are
            // accepted.
            if (buffer == null)
            {
                IVsTextBufferProvider bufferProvider = docData as IVsTextBufferProvider;
                if (bufferProvider != null)
                {
                    IVsTextLines lines;
                    ErrorHandler.ThrowOnFailure(bufferProvider.GetTextBuffer(out lines));
                    buffer = lines as VsTextBuffer;
                    if (buffer == null)
                    {
                        return false;
                    }
                }
            }

            // Finally, perform the navigation.
            IVsTextManager mgr = ServiceProvider.GetService(typeof(VsTextManagerClass)) as IVsTextManager;
            if (mgr == null)
                return false;
            // The task's 1-based line and column are shifted to 0-based (0, no position, stays at
            // the start), and start and end are the same point, so the caret is placed without a
            // selection.
            int line = Math.Max(task.Line - 1, 0), column = Math.Max(task.Column - 1, 0);
            mgr.NavigateToLineAndColumn(buffer, ref logView, line, column, line, column);

            return true;
        }

        private IAcfPou FindPouFromFilename(string filename)
        {
            IAcfPou pou = null;
            // Only .STF paths are mapped to program units, compared without regard to case; any
            // other file falls back to plain text opening.
            if (!string.IsNullOrEmpty(filename) && 0 == string.Compare(Path.GetExtension(filename), @".STF", StringComparison.InvariantCultureIgnoreCase))
            {
                List<string> paths = filename.Split(Path.DirectorySeparatorChar).ToList();
                if (paths.Count >= 3)
                {
                    string pouName = Path.GetFileNameWithoutExtension(paths.Last());
                    paths.RemoveAt(paths.Count - 1);               // removed POU .STF

                    string resourceName = paths.Last();
                    paths.RemoveAt(paths.Count - 1);               // removed Resource name

                    string configName = paths.Last();
                    paths.RemoveAt(paths.Count - 1);               // removed Configuration name

                    // The unit is looked up in the library by configuration, then resource, then
                    // name, so the last three path segments must match those names exactly.
                    pou = CCWCamProvider.GetIsa5Pou(
                               CCWCamProvider.GetIsa5Resource(
                                   CCWCamProvider.GetIsa5Configuration(
                                       CCWCamProvider.GetIsa5Library(), configName), resourceName), pouName);
                }
            }
            return pou;
        }

        private bool OpenCam5Document(Task task, IVsUIShellOpenDocument openDoc)
        {
            IAcfPou pou = FindPouFromFilename(task.Document);
            int line = task.Line;
            int column = task.Column;
            int endLine = task.Line;
            int endColumn = task.Column;
            string subCategoryName = string.Empty;
            // The subcategory is empty, so the short Show overload is used and the end position is
            // ignored.
            return pou != null && DisplayMlgeReference(pou, line, column, endLine, endColumn, subCategoryName, true);
        }

        /// <summary>
        /// Checkes that the Pou wants to show is already opened. If so, the document is "made" active.
        /// </summary>
        /// <param name="pou"></param>
        /// <returns>null, no document</returns>
        private IAcfEditorDocument DisplayPou(IAcfPou pou)
        {
            IAcfEditorDocument document = null;

            // Null is rejected here as well as in the caller, since DisplayPou is callable on its
            // own.
            if (pou == null)
                throw new ArgumentNullException(@"pou");

            IntPtr doc = IntPtr.Zero;
            bool created;
            uint flags;
            // Passing true asks for the running document to be created if needed; created and
            // flags are not used.
            doc = DocumentNavigation.GetRdtDocument(pou, true, out created, out flags); // GetRdtDocument to allow rdt message caught by SD editors
            if (doc != IntPtr.Zero)
            {
                document = Marshal.GetObjectForIUnknown(doc) as IAcfEditorDocument;
            }
            return document;
        }

        /// <summary>Shows the selected element into its document and animate it if animation is started.</summary>
        /// <param name="pou">The element to show.</param>
        /// <param name="line">Line number</param>
        /// <param name="column">Column numer</param>
        /// <param name="endLine">Must be greater or equal to startLine</param>
        /// <param name="endColumn">When endLine==startLine, must be greater or equal to startColumn</param>
        /// <param name="subCategoryName">The language subcategory when needed else null if not needed or just pass null value. Must be provided when pou contains more than 1 language container.</param>
        /// <param name="highLight">hightlight the line</param>
        /// <returns>True if succeed to show the pou.</returns>
        /// <exception cref="System.ArgumentNullException">If the pou is null</exception>
        private bool DisplayMlgeReference(IAcfPou pou, int line, int column, int endLine, int endColumn, string subCategoryName, bool highLight)
        {
            bool success = false;

            if (pou == null)
                throw new ArgumentNullException(@"pou");

            IAcfEditorDocument isaDocument;
            isaDocument = DisplayPou(pou);

            if (isaDocument != null)
            {
                if (highLight)
                {
                    // highlight pou reference of "START END"
                    if (string.IsNullOrEmpty(subCategoryName))
                    {
                        // Only the first language container is shown, so a unit with several
                        // containers needs a subcategory name to reach the others.
                        success = isaDocument.Show(pou.LangageContainers[0], (uint)line, (uint)column, true);
                    }
                    else
                    {
                        success = isaDocument.Show(pou.LangageContainers[0], subCategoryName, (uint)line, (uint)column, (uint)endLine, (uint)endColumn, true);
                    }
                }
                // Once the document is found, success is reported even when highlighting was
                // skipped or Show returned false; only a missing document returns false.
                success = true;
            }

            return success;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
