/*
 * Lists the operations ImportFile needs from a source file, so FileInformation or any other
 * implementation with the same members can drive it.
 */
using System.IO;


namespace JALROTIX.FileImports
{
    /// <summary> Interface IFileInformation </summary>
    public interface IFileInformation
    {
        string SrcPath { get; set; }
        bool Exists { get; }
        string Extension { get; }
        string Name { get; }


        FileInfo CopyTo(string distPath, bool force = false);
        FileInfo FileInfo { get; }

        bool GetFontDstPath(out string distPath);
        bool IsExtentionSupported(ImportType fileType, string extation);
    }
}
