using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control;
using System.IO;
using System.Diagnostics;
using ZalveLia.DotNet.Util;
using ZalveLia.Acf.Core.Rights;
using System.Text.RegularExpressions;
using System.Text;

namespace ZalveLia.MLConverter
{
    /// <summary>
    /// Not a standard part of IDE extensibility. Using methods in this class allows direct
    /// access to documents in the running document table and code navigation.
    /// </summary>
    public static class DocumentNavigation
    {
        /// <summary>
        /// Gets the RDT document corresponding to the IAcfPou,	and displays it in the editor if the current flag is true.
        /// </summary>
        /// <param name="pou">The pou.</param>
        /// <param name="openIfNecessary">If set to <c>true</c>, then the document is opened if possible.</param>
        /// <param name="opened">Set true if the document was opened successfully.</param>
        /// <param name="docCookie">The running document cookie.</param>
        /// <returns>If successful, returns a valid document moniker.</returns>
        /// <exception cref="ArgumentNullException">pou</exception>
        public static IntPtr GetRdtDocument(IAcfPou pou, bool openIfNecessary, out bool opened, out uint docCookie)
        {
            if (pou == null)
            {
                throw new ArgumentNullException("pou");
            }

            opened = false;
            docCookie = 0;
            IntPtr punkDocData = IntPtr.Zero;
            // If no solution service is available, the result is IntPtr.Zero and nothing is
            // opened.
            var solution = Singleton<ServiceProviderContainer>.Instance.ServiceProvider.GetService(typeof(IAcfSolution)) as IAcfSolution;
            if (solution != null)
            {
                // step 1. first get ahold of the node corresponding to the IAcfPou we have
                IAcfTreeNode pouNode = solution.FindTreeNode(pou);
                if (pouNode == null)
                {
                    return punkDocData;
                }
                // step 2. check if RDT has the document corresponding to it; return that document if AAIS has it
                try
                {
                    punkDocData = BrowseVsRdtForDocument(pouNode, out docCookie);

                    // A document that is already open is returned as it is; opened stays false
                    // because this call did not open it.
                    if (punkDocData != IntPtr.Zero || !openIfNecessary) 
                    {
                        // If we have a document or we don't need to open it, return the obj. If
                        // we don't have the doc then execute OpenItem command to get the doc directly
                        // from AAIS.
                        return punkDocData;
                    }

                    IVsUIHierarchy pHier = pouNode.Hierarchy as IVsUIHierarchy;
                    if (pHier == null)
                    {
                        return punkDocData;

                    }
                    var gCmdGroup = VSConstants.GUID_VSStandardCommandSet97;
                    // The hierarchy Open command is used instead of opening a file, so the editor
                    // loads the document itself.
                    if (pHier.ExecCommand(
                            pouNode.ItemId,
                            ref gCmdGroup,
                            (uint) VSConstants.VSStd97CmdID.Open,
                            (uint) 0,
                            IntPtr.Zero,
                            IntPtr.Zero) != VSConstants.S_OK)
                    {
                        // Not an error condition. Some Acf nodes are not openable/executable
                        return punkDocData;
                    }
                    // step 3. Now that the execution succeeded, we know AAIS has the document, get the RDT object
                    punkDocData = BrowseVsRdtForDocument(pouNode, out docCookie);
                    
                    if (punkDocData != IntPtr.Zero)
                    {
                        opened = true;
                    }

                }
                catch (ArgumentException x)
                {
                    // Only ArgumentException is logged and swallowed, for example from
                    // MakeRelative; a COMException from the RDT lookup still propagates.
                    Log.GetLogger().Error(x);
                }
            }

            return punkDocData;
        }

        #region RDT Access Code (Reusable)

        /// <summary>
        /// Browses the vs RDT for a document url that matches the given url. If not null, moniker is the
        /// IUnknown pointer that should be released by clients.
        /// </summary>
        /// <param name="documentUri">The URL.</param>
        /// <param name="docCookie">The doc cookie.</param>
        /// <returns>If successful, returns a valid pointer to the document data.</returns>
        private static IntPtr BrowseVsRdtForDocument(string documentUri, out uint docCookie)
        {
            uint itemid;
            IVsHierarchy hier;
            return BrowseVsRdtForDocument(documentUri, out docCookie, out hier, out itemid);
        }

        /// <summary>
        /// Browses the vs RDT for a document url that matches the given url. If not null, moniker is the
        /// IUnknown pointer that should be released by clients.
        /// </summary>
        /// <param name="documentUri">The URL.</param>
        /// <param name="docCookie">The running document cookie.</param>
        /// <param name="ppHier">The hierarchy that corresponds to the document cookie.</param>
        /// <param name="pitemid">The item ID associated with the document cookie in the hierarchy.</param>
        /// <returns>If successful, returns a valid pointer to the document data.</returns>
        private static IntPtr BrowseVsRdtForDocument(string documentUri, out uint docCookie, out IVsHierarchy ppHier, out uint pitemid)
        {
            if (string.IsNullOrEmpty(documentUri))
            {
                throw new ArgumentException("documentUri");
            }

            docCookie = 0;
            ppHier = null;
            pitemid = 0;
            IntPtr punkDocData = IntPtr.Zero;

            // option 1. directly query from IVsRunningDocumentTable to get the document. Might succeed in all cases.
            var rdt = Singleton<ServiceProviderContainer>.Instance.ServiceProvider.GetService(typeof(SVsRunningDocumentTable)) as IVsRunningDocumentTable;

            if (rdt == null)
            {
                return punkDocData;
            }

            try
            {
                uint cEleFetched;
                uint[] rgelt = new uint[1];
                // The enumerator is fetched one cookie at a time; the loop ends on the first match
                // or when Next stops returning S_OK.
                ErrorHandler.ThrowOnFailure(rdt.GetRunningDocumentsEnum(out var docEnum));
                ErrorHandler.ThrowOnFailure(docEnum.Reset());
                int hr = docEnum.Next(1, rgelt, out cEleFetched);
                while (hr == VSConstants.S_OK)
                {
                    punkDocData = IntPtr.Zero;
                    string strMkDocument = String.Empty;
                    rdt.GetDocumentInfo(rgelt[0], out var flags, out var cRef, out var moniker, out strMkDocument, out var ppunkHier, out pitemid, out punkDocData);
                    // Only entries that have document data are considered, and the moniker must
                    // match exactly, including case.
                    if (punkDocData != IntPtr.Zero && strMkDocument == documentUri)
                    {
                        // We found the document in RDT. Return this hierarchy item.
                        docCookie = rgelt[0];
                        ppHier = ppunkHier;
                        // Ensure loop exits
                        hr = VSConstants.S_FALSE;
                    }
                    else 
                    {
                        if (punkDocData != IntPtr.Zero)
                        {
                            Marshal.Release(punkDocData);
                        }
                        hr = docEnum.Next(1, rgelt, out cEleFetched);
                        // Clears the data of a non-matching entry so the method returns
                        // IntPtr.Zero when nothing matches.
                        punkDocData = IntPtr.Zero;
                    }
                }
            }
            catch (COMException e)
            {
                Trace.WriteLine("Exception :" + e.Message);
                throw;
            }

            return punkDocData;
        }

        /// <summary>
        /// Browses the vs RDT for a document url that matches the given node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="docCookie">The doc cookie.</param>
        /// <returns>If successful, returns a valid pointer to the document data.</returns>
        private static IntPtr BrowseVsRdtForDocument(IAcfTreeNode node, out uint docCookie)
        {
            docCookie = 0;
            IntPtr punkDocData = IntPtr.Zero;
            string uri = GetVsRdtIdentifier(node);
            if (!string.IsNullOrEmpty(uri))
            {
                punkDocData = BrowseVsRdtForDocument(uri, out docCookie);
            }
            return punkDocData;
        }

        /// <summary>
        /// Gets the URI which helps with identifying documents in RDT. If the object is part of the project beginning
        /// from Acf.Project, then the URI is built by traversing up the tree.
        /// <para/>
        /// Otherwise, if e.g., the thing is a reference, then the URI is similarly built (but begins from the workbench's
        /// url). Not clear what happens in another case when the node is not even near these two.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns></returns>
        private static string GetUrl(IAcfTreeNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            string url = null;
            if (node.Selection != null)
            {
                IAcfFileSystemBound acfFileSystemBound = node.Selection.Element as IAcfFileSystemBound;
                if (acfFileSystemBound != null)
                {
                    FileSystemInfo fileSystemPath = acfFileSystemBound.GetFileSystemPath(AcfFileSystemBindingKind.LogicalFileSystem);
                    if (fileSystemPath != null)
                    {
                        url = MakeRelative(Path.GetDirectoryName(node.Selection.Project.FullName), fileSystemPath.FullName);
                        // The project name is added in front so the result always begins with it.
                        if (!url.StartsWith(node.Selection.Project.Name))
                        {
                            url = Path.Combine(node.Selection.Project.Name, url);
                        }
                    }
                }
            }
            // A root node that is not file-bound uses its own UniqueId; other nodes are built
            // recursively from the parent's URL.
            if ((url == null) && (node.Parent == null))
            {
                url = node.UniqueId;
            }
            if (url == null)
            {
                url = GetUrl(node.Parent) + @"\" + node.UniqueId;
            }
            return url;
        }

        /// <summary>
        /// Gets the VS RDT identifier.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns></returns>
        private static string GetVsRdtIdentifier(IAcfTreeNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            string uri = GetUrl(node);

            // Splits on dots and both kinds of slash, then joins the pieces with dots, e.g.
            // "Proj\Folder\Pou.x" becomes "Proj.Folder.Pou.x".
            Regex r = new Regex(@"(?<Path>[^.\\\/]+)");
            List<string> list = new List<string>();
            foreach (Match m in r.Matches(uri))
            {
                list.Add(m.Value);
            }

            uri = string.Join(".", list.ToArray());
            return uri;
        }

        /// <summary>
        /// Makes the path.
        /// </summary>
        /// <param name="absolutePath">The absolute path.</param>
        /// <param name="relativeTo">The relative to.</param>
        /// <returns></returns>
        private static string MakeRelative(string absolutePath, string relativeTo)
        {
            string[] absoluteDirectories = absolutePath.Split('\\');
            string[] relativeDirectories = relativeTo.Split('\\');

            //Get the shortest of the two paths
            int length = absoluteDirectories.Length < relativeDirectories.Length ? absoluteDirectories.Length : relativeDirectories.Length;

            //Use to determine where in the loop we exited
            int lastCommonRoot = -1;
            int index;

            //Find common root
            for (index = 0; index < length; index++)
            {
                // Path segments are compared case-insensitively; at least the first segment must
                // match, or ArgumentException is thrown.
                if (!absoluteDirectories[index].Equals(relativeDirectories[index], StringComparison.InvariantCultureIgnoreCase))
                {
                    break;
                }
                lastCommonRoot = index;
            }
            if (lastCommonRoot == -1)
            {
                throw new ArgumentException("Paths do not have a common base");
            }

            //Build up the relative path
            StringBuilder relativePath = new StringBuilder();

            //Add on the ..
            for (index = lastCommonRoot + 1; index < absoluteDirectories.Length; index++)
            {
                // Empty segments, such as one left by a trailing backslash, do not add "..\".
                if (absoluteDirectories[index].Length > 0)
                {
                    relativePath.Append(@"..\");
                }
            }

            //Add on the folders
            for (index = lastCommonRoot + 1; index < relativeDirectories.Length - 1; index++)
            {
                relativePath.Append(relativeDirectories[index] + @"\");
            }
            // The last segment is added without a trailing separator.
            relativePath.Append(relativeDirectories[relativeDirectories.Length - 1]);

            return relativePath.ToString();
        }
        #endregion
    }
}
