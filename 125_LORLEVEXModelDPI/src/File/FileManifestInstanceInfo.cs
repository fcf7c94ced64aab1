/*
 * Holds one manifest entry: its instance number, file type and supported write command.
 * FileManifestParser returns lists of these, and the adapters read Instance and FileType from
 * them.
 */
namespace LORLEVEX.Model.DPI.File
{
    public class FileManifestInstanceInfo
    {
        public ushort Instance { get; }

        public FileInstance FileType { get; }

        public FileWriteCommand SupportedWriteCommand { get; }

        public FileManifestInstanceInfo(ushort instance, FileInstance fileType, FileWriteCommand writeCommand)
        {
            Instance = instance;
            FileType = fileType;
            SupportedWriteCommand = writeCommand;
        }
    }
}
