using Xunit;
using ZalveLia.ObviFen.Workbench.ImportExport.GUI.Model;
using ZalveLia.Workbench.Aam.Core.Authoring;

namespace ObviFen.Tests
{
    /// <summary>
    /// The import/export tool window's model in the IDE: its messages go to the shell's message box
    /// (the ACF package's) and its status to the notification service (the ObviFen package's).
    /// </summary>
    public class ImportExportMessageTests
    {
        [Fact]
        public void ExportWithNothingSelectedSaysSoAndTheStatusReachesTheListeners()
        {
            AcfImportExportStatus heard = AcfImportExportStatus.Idle;
            Ide.Run(project =>
            {
                var service = (IWbImportExportNotificationService)ZalveLia.Acf.VsxBase.Utility.Utilities.GetGlobalService(typeof(IWbImportExportNotificationService));
                service.StatusUpdated += status => heard = status;
                new ImportExportData(null).ImportExportStatus = AcfImportExportStatus.ExportLaunched;
                new ExportedData(null).Export();
                return 0;
            }, Ide.AcfPackage, Ide.ObviFenPackage);

            Assert.Contains("window opened: MessageBoxForm \"Import/Export\": There is nothing to export.", Ide.Shell);
            Assert.Equal(AcfImportExportStatus.ExportLaunched, heard);
        }
    }
}
