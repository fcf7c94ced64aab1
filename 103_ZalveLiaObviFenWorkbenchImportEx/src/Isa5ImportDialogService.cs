/*
 * Runs an import of a zip file through a modal dialog. It seeds the dialog's session with the
 * destination and path, then inspects the first root item found in the source. From that item's
 * type it may move the destination up to the solution root or to the parent element. It returns
 * whether the dialog ended with a true result.
 */
using System;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.VsxBase.Shell;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.DataImport.Xml.Model;
using ZalveLia.ObviFen.Workbench.ImportExport.GUI.UI;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using IVsWindowFrame = Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame;

namespace ZalveLia.ObviFen.Workbench.ImportExport
{
    public class Isa5ImportDialogService: IISa5ImportDialogService
    {
        #region Implementation of IISa5ImportDialogService

        public bool ShowImportDialog(IAcfServiceProviderElement destination, string zipPath)
        {
            var dlg = new ImportDialog();
            var dataSession = dlg.Data;
            dataSession.SelectedDestination = destination;
            dataSession.SourcePath = zipPath;
            // Setting the path programmatically, so the path field is not shown to the user.
            dataSession.IsShowingPath = false;
            // A null source right after setting the path means the session could not open the
            // file.
            if (dataSession.Source == null)
            {
                throw new InvalidOperationException(Globalization.ImportExport.ImportSessionFailed);
            }

            var root = dataSession.RootItems.FirstOrDefault();
            // An archive with no root items returns false without ever showing the dialog.
            if (root == null) return false;

            // Project and configuration files retarget the destination to the root element;
            // resource files retarget it to the destination's parent.
            if (root.Element is XProjectFile)
            {
                //Project file to import in Solution
                dataSession.SelectedDestination = (IAcfServiceProviderElement)((IAcfElement) destination).Root;
            }
            else if (root.Element is XConfigurationFile)
            {
                //Configuration file to import in Solution
                dataSession.SelectedDestination = (IAcfServiceProviderElement)((IAcfElement) destination).Root;
            }
            else if (root.Element is XResourceFile)
            {
                //Resource file to import in the parent element
                dataSession.SelectedDestination = (IAcfServiceProviderElement)((IAcfElement) destination).Parent;
            }
            var result = dlg.ShowDialog();
            // A null dialog result, such as a window closed without a choice, counts as false.
            return result ?? false;
        }

        #endregion
    }
}
