/*
 * Implements IFileWrapper with direct calls to File, Directory and XmlDocument, adding no checks
 * or error handling of its own.
 */
using System.IO;
using System.Xml;
using Ccw.Simulator.Interface;

namespace Ccw.Simulator.Utility.Manager
{
    public class FileWrapper : IFileWrapper
    {
        public void SaveXmlDoc(XmlDocument xmlDoc, string path)
        {
            xmlDoc.Save(path);
        }

        public XmlDocument LoadXml(string path)
        {
            var xmlDoc = new XmlDocument();
            // A null XmlResolver keeps Load from fetching external DTDs or entities that the
            // document references.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(path);
            return xmlDoc;
        }

        public FileStream CreateStreamFile(string path)
        {
            // The caller owns the returned stream and must dispose it.
            return File.Create(path);
        }

        public bool GetFileExist(string path)
        {
            return File.Exists(path);
        }

        public FileStream OpenReadFile(string path)
        {
            return File.OpenRead(path);
        }

        public bool GetDirExist(string path)
        {
            return Directory.Exists(path);
        }

        public DirectoryInfo CreateDir(string path)
        {
            return Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Deletes only the files directly inside the folder; subfolders and the folder itself
        /// remain.
        /// </summary>
        public void DeleteFolder(string path)
        {
            var directoryInfo = new DirectoryInfo(path);
            foreach (var fileInfo in directoryInfo.EnumerateFiles())
            {
                this.DeleteFile(fileInfo.FullName);
            }
        }

        private void DeleteFile(string path)
        {
            File.Delete(path);
        }
    }
}
