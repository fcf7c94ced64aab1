/*
 * Removes one file's entry from two XML project files. First it removes the File item from the
 * package project file, then the Compile item from the C# project file. Each step loads the
 * document, deletes the first matching element if there is one, and saves the file again. Because
 * the steps run in sequence, an exception in the first step leaves the C# project untouched.
 */
using System.Xml;

namespace JALROTIX.PVcPrjOrgPackage
{
    public class PVcMacroProjectFile
    {
        #region Methods        

        /// <summary>
        /// Delete file node from the project file and the C# project file
        /// </summary>
        public static void DeleteFileNode(string projectFilePath, string csProjectFilePath, string fileNodeName)
        {
            DeleteFileNodeInProject(projectFilePath, fileNodeName);

            DeleteFileNodeInCSProject(csProjectFilePath, fileNodeName);
        }

        private static void DeleteFileNodeInProject(string projectFilePath, string fileNodeName)
        {
            var doc = new XmlDocument();
            // Clearing the resolver stops the loader from fetching external DTDs or entities while
            // it parses the file.
            doc.XmlResolver = null;

            doc.Load(projectFilePath);

            var xmlnsManager = new XmlNamespaceManager(doc.NameTable);
            xmlnsManager.AddNamespace("cPrefix", "http://schemas.microsoft.com/codeprojectml/2010/08/main");
            xmlnsManager.AddNamespace("msbPrefix", "http://schemas.microsoft.com/developer/msbuild/2003");

            // The name must equal the Include attribute exactly, so "Macros\A.cs" does not match
            // "macros\a.cs".
            var expression = string.Format("//cPrefix:Project/msbPrefix:ItemGroup/msbPrefix:File[@Include=\"{0}\"]", fileNodeName);

            // Only the first match is removed, so a duplicate entry stays in the file.
            var nodeToDelete = doc.DocumentElement.SelectSingleNode(expression, xmlnsManager);

            if (nodeToDelete != null)
            {
                nodeToDelete.ParentNode.RemoveChild(nodeToDelete);
            }

            // The file is written back even when no node was found.
            doc.Save(projectFilePath);
        }

        private static void DeleteFileNodeInCSProject(string csProjectFilePath, string fileNodeName)
        {
            var doc = new XmlDocument();
            doc.XmlResolver = null;

            doc.Load(csProjectFilePath);

            var xmlnsManager = new XmlNamespaceManager(doc.NameTable);

            xmlnsManager.AddNamespace("xmlnsPrefix", "http://schemas.microsoft.com/developer/msbuild/2003");

            // Only Compile items match here; an entry stored under any other item type is left in
            // place.
            var expression = string.Format("//xmlnsPrefix:Project/xmlnsPrefix:ItemGroup/xmlnsPrefix:Compile[@Include=\"{0}\"]", fileNodeName);

            var nodeToDelete = doc.DocumentElement.SelectSingleNode(expression, xmlnsManager);

            if (nodeToDelete != null)
            {
                nodeToDelete.ParentNode.RemoveChild(nodeToDelete);
            }

            doc.Save(csProjectFilePath);
        }
        #endregion
    }
}
