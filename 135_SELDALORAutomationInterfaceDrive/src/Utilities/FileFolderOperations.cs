/*
 * File helpers for drive projects: create an empty file, append a line to the library file, and
 * write a project file from scratch, replacing any existing one.
 */
using System.IO;

namespace SELDALOR.AutomationInterface.Drive.Utilities
{
    internal static class FileFolderOperations
    {
        internal static void CreateEmptyFile(string filename)
        {
            if (File.Exists(filename))
                File.Delete(filename);
            // Dispose closes the handle so later appends can open the file.
            File.Create(filename).Dispose();
        }

        internal static void WriteToUdcLibraryFile(string libraryFilePath, string message)
        {
            if (!File.Exists(libraryFilePath))
            {
                CreateEmptyFile(libraryFilePath);
            }

            // Each call appends one entry line and keeps the existing lines.
            using (var tw = File.AppendText(libraryFilePath))
            {
                tw.WriteLine(message);
            }
        }

        internal static void CreateProjectFile(string projectFilePath, string fileContents)
        {
            if (File.Exists(projectFilePath))
                File.Delete(projectFilePath);
            CreateEmptyFile(projectFilePath);
            using (var tw = File.AppendText(projectFilePath))
            {
                tw.WriteLine(fileContents);
            }
        }
    }
}
