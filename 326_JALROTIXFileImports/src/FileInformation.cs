/*
 * Wraps one source file path in a FileInfo and answers what an import needs: whether the file
 * exists, its name and extension, whether that extension is allowed for an import type, and where
 * to copy it. Setting SrcPath creates the FileInfo, so it must happen before any other member is
 * used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

namespace JALROTIX.FileImports
{
    /// <summary> FileInformation Class </summary>
    public class FileInformation : IFileInformation
    {
        private string srcPath;
        private FileInfo fileInfo;
        public FileInfo FileInfo { get { return fileInfo; } }

        public FileInformation() { }

        public FileInformation(string srcPath)
        {
            SrcPath = srcPath;
        }

        public string SrcPath
        {
            get { return srcPath; }
            // Every assignment replaces the FileInfo, and a null or malformed path makes its
            // constructor throw here.
            set { srcPath = value; fileInfo = new FileInfo(srcPath); }
        }

        public bool Exists { get { return FileInfo.Exists; } }

        public string Extension { get { return FileInfo.Extension; } }

        public string Name { get { return FileInfo.Name; } }


        public FileInfo CopyTo(string distPath, bool force = false)
        {
            // With force false, an existing file at distPath makes CopyTo throw an IOException;
            // with force true, that file is overwritten.
            return FileInfo.CopyTo(distPath, force);
        }

        public bool IsExtentionSupported(ImportType fileType, string extation)
        {
            string[] supportFontExation = { ".ac3", ".ttf", ".ttc" };
            string[] supportImageExatation = { ".bmp" };

            string[] supportExatation;

            switch(fileType)
            {
                case ImportType.ImportFont:
                    supportExatation = supportFontExation;
                    break;
                case ImportType.ImportImage:
                    supportExatation = supportImageExatation;
                    break;
                default:
                    supportExatation = new string[] { };
                    return false;
            }

            // Extension keeps its leading dot, so ".TTF" matches ".ttf" under the case-insensitive
            // comparison, and no match gives index -1.
            if (Array.FindIndex(supportExatation, 0, x => String.Equals(extation, x, StringComparison.OrdinalIgnoreCase)) < 0)
            {
                return false;
            }

            return true;
        }

        public bool GetFontDstPath(out string distPath)
        {
            distPath = string.Empty;
            // Opens the first App Paths key read-only and tries the second only if the first is
            // absent; if both are missing, there is no destination.
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\CCW.Shell.exe", false);

            if (rk == null)
            {
                rk = Registry.LocalMachine.OpenSubKey(
                        @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\DesignStationShell.exe", false);
                if (rk == null)
                {
                    return false;
                }
            }

            // The registry value is joined directly, so a Path of C:\App\ yields
            // C:\App\PVcRuntime\Fonts\.
            distPath = rk.GetValue("Path") + @"PVcRuntime\Fonts\";

            return true;
        }
    }
}
