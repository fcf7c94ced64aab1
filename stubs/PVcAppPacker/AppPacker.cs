// Stand-in for the panel designer runtime's native application packer (PVcAppPacker.dll, its
// Package and Unpackage exports): an application (or user-defined object) folder is packed into
// one file (.cha for an application) and unpacked from it. The stand-in's file is a zip archive
// of the folder's content; the runtime's own file format is not rebuilt.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace PVcAppPacker
{
    public static class AppPacker
    {
        private const string ApplicationExtension = ".cha";

        /// <summary>
        /// Packs the folder unPackedAppSrcLocation\fileName into saveAsFullPathFilenameWithExt,
        /// replacing that file. False when the folder does not exist.
        /// </summary>
        public static bool Package(string fileName, string unPackedAppSrcLocation, string saveAsFullPathFilenameWithExt, bool bUDO)
        {
            string source = Path.Combine(unPackedAppSrcLocation, fileName);
            if (!Directory.Exists(source))
            {
                return false;
            }
            string target = Path.GetFullPath(saveAsFullPathFilenameWithExt);
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Delete(target);
            ZipFile.CreateFromDirectory(source, target);
            return true;
        }

        /// <summary>
        /// Unpacks the file fileName.cha (a user-defined object: the file fileName.*) of the folder
        /// srcFilePath into unPackedAppFolder, whose earlier content is replaced. False when there
        /// is no such file or it is no packed application.
        /// </summary>
        public static bool Unpackage(string fileName, string srcFilePath, string unPackedAppFolder, bool bUDO)
        {
            string archive = Path.Combine(srcFilePath, fileName + ApplicationExtension);
            if (bUDO && Directory.Exists(srcFilePath))
            {
                archive = Directory.GetFiles(srcFilePath, fileName + ".*").FirstOrDefault() ?? archive;
            }
            if (!File.Exists(archive))
            {
                return false;
            }
            if (Directory.Exists(unPackedAppFolder))
            {
                Directory.Delete(unPackedAppFolder, true);
            }
            try
            {
                ZipFile.ExtractToDirectory(archive, unPackedAppFolder);
            }
            catch (InvalidDataException)
            {
                return false;
            }
            return true;
        }
    }
}
