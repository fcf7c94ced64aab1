using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using System;

namespace LORLEVEX.Model.DSI._520UsbApp
{
    /// <summary>
    /// Class to support exporting to the .pf5 file
    /// </summary>
    class ExportPf5 : IFileExport
    {
        public string FileExtension
        {
            get
            {
                return ".pf5";
            }
        }

        public string FileExtensionDescription
        {
            get
            {
                return LORLEVEX.Model.DSI.Properties.Resources.Export_Pf5_File_Ext_Desc;
            }
        }

        /// <summary>
        /// A module qualifies only if its node is a DSI node reporting IsPf52x and its ID is a
        /// DraroVioId. Any other kind of ID fails the cast and counts as incompatible.
        /// </summary>
        public FileCompatibility CanExport(IModule module)
        {
            DraroVioId driveID = module.ModuleId as DraroVioId;
            bool isDsiNode = module.Node is LORLEVEX.Model.DSI.Node.IDsiNode;
            bool isPf52x = false;
            if (isDsiNode)
            {
                isPf52x = ((LORLEVEX.Model.DSI.Node.IDsiNode)module.Node).IsPf52x;
            }
            if (!isDsiNode)
            {
                return FileCompatibility.Incompatible;
            }
            // A module whose ID is not a DraroVioId casts to null and is refused here.
            if (driveID.IsNull() || !isPf52x)
            {
                return FileCompatibility.Incompatible;
            }
            return FileCompatibility.Node;
        }

        /// <summary>
        /// Exports the .pf5 file
        /// </summary>
        /// <returns>Success if everything is okay, the appropriate failure otherwise</returns>
        public Result Export(IModule module, FileCompatibility exportType, string filePath)
        {
            // Failures from creating the file or writing the XML come back as a failed Result
            // rather than an exception.
            try
            {
                // The cast assumes CanExport passed, because only DSI node modules qualify.
                Pf5Writer docWriter = new Pf5Writer(filePath, (IDsiModule)module);
                return docWriter.WriteDocument();
            }
            catch (Exception ex)
            {
                return ex.GetAsResult();
            }
        }
    }
}
