/*
 * Moves the whole Micro800 resource through one fixed archive file. Export writes all content
 * silently to the archive, and Import reads it back silently with duplicates overwritten. Both use
 * one lazily created Isa5ImportExportService and the provider from Micro800Utility, and each does
 * nothing when that provider is null. Import only restores what a prior Export wrote to the same
 * path.
 */
using ZalveLia.Acf;
using ZalveLia.ObviFen.Core.DistributedComponents;
using ZalveLia.ObviFen.Workbench.ImportExport;
using SELDALOR.Micro800.Globalization;
using SELDALOR.CCWShellUtilities;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using System;


namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    public class ZalveLiaImportExportManager
    {
        /// <summary>
        /// Backing field for the lazily created service; it stays null until the
        /// Isa5ImportExportService property is first read.
        /// </summary>
        private Isa5ImportExportService isa5ImportExportService;

        public ZalveLiaImportExportManager()
        {
        }

        private string ZipFilePath
        {
            get
            {
                // Built on every read as the Personal folder plus "\CCW\temp.7z", so Export and
                // Import always share one file and each export replaces the last.
                return Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\CCW\temp.7z";
            }
        }

        private Isa5ImportExportService Isa5ImportExportService
        {
            get
            {
                // Created on first use and reused afterwards by both Import and Export on this
                // instance.
                if (isa5ImportExportService == null)
                {
                    isa5ImportExportService = new Isa5ImportExportService();
                }
                return isa5ImportExportService;
            }
        }
        public void Import()
        {
            // The status bar message appears even when no provider is found and nothing is
            // imported.
            StatusBarUtility.OutputToStatusBar(PresentationAndUIRes.ControllerChangeImportConfigMessage);
            ImportExportOptions importOptions = new ImportExportOptions();
            importOptions.Silent = true;
            importOptions.Content = ImportExportContent.ALL_;
            // Overwriting duplicates lets imported items replace existing configurations or
            // resources of the same name instead of conflicting with them.
            importOptions.OverwriteDuplicatesConfigurationOrResource = true;
            IAcfServiceProviderElement provider = this.GetIAcfServiceProviderElement();
            if (provider != null)
                Isa5ImportExportService.Import(ZipFilePath, provider, importOptions, null);
        }

        public void Export()
        {
            ImportExportOptions exportOptions = new ImportExportOptions();
            exportOptions.Silent = true;
            exportOptions.Content = ImportExportContent.ALL_;
            IAcfServiceProviderElement provider = this.GetIAcfServiceProviderElement();
            if (provider != null)
                Isa5ImportExportService.Export(ZipFilePath, provider, exportOptions, null);
        }

        private IAcfServiceProviderElement GetIAcfServiceProviderElement()
        {
            // Supplies the Micro800 resource as the import and export target; a null result makes
            // both operations skip.
            return Micro800Utility.GetMicro800Resource();
        }

    }

}
