namespace ZalveLia.Acf.VsxBase.Utility
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text.RegularExpressions;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell.Interop;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.VsxBase.Extensions;

    /// <summary>The document monikers of the ACF tree nodes in the running document table.</summary>
    public static partial class Utilities
    {
        /// <summary>
        /// The url of a node: the path of its file relative to the project folder, led by the
        /// project name, for a node bound to a file; else the parent's url and the node's unique id.
        /// </summary>
        public static string GetUrl(IAcfTreeNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }
            string url = null;
            IAcfSelection selection = node.Selection;
            if (selection != null && selection.Project != null)
            {
                IAcfFileSystemBound bound = selection.Element as IAcfFileSystemBound;
                FileSystemInfo path = bound != null ? bound.GetFileSystemPath(AcfFileSystemBindingKind.Active) : null;
                if (path != null)
                {
                    url = PathExtensions.MakeRelative(Path.GetDirectoryName(selection.Project.FullName), path.FullName);
                    if (!url.StartsWith(selection.Project.Name))
                    {
                        url = Path.Combine(selection.Project.Name, url);
                    }
                }
            }
            if (url == null)
            {
                url = node.Parent == null ? node.UniqueId : GetUrl(node.Parent) + @"\" + node.UniqueId;
            }
            return url;
        }

        /// <summary>The moniker of a node's document: the pieces of its url joined by dots.</summary>
        public static string GetVsRdtIdentifier(IAcfTreeNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }
            List<string> pieces = new List<string>();
            foreach (Match m in Regex.Matches(GetUrl(node), @"[^.\\/]+"))
            {
                pieces.Add(m.Value);
            }
            return string.Join(".", pieces.ToArray());
        }

        /// <summary>The moniker of the document of an element (found through its tree node), or null.</summary>
        public static string GetVsRdtIdentifier(IAcfElement element)
        {
            IAcfTreeNode node = FindTreeNode(element);
            return node != null ? GetVsRdtIdentifier(node) : null;
        }

        public static IntPtr BrowseVsRdtForDocument(IAcfTreeNode node)
        {
            uint cookie;
            return BrowseVsRdtForDocument(node, out cookie);
        }

        public static IntPtr BrowseVsRdtForDocument(IAcfTreeNode node, out uint docCookie)
        {
            docCookie = 0;
            string moniker = GetVsRdtIdentifier(node);
            return string.IsNullOrEmpty(moniker) ? IntPtr.Zero : BrowseVsRdtForDocument(moniker, out docCookie);
        }

        /// <summary>
        /// The document data of a POU in the running document table. When it isn't open and
        /// <paramref name="openIfNecessary"/> is set, the node's Open command loads it, and
        /// <paramref name="opened"/> tells that this call opened it.
        /// </summary>
        public static IntPtr GetRdtDocument(IAcfPou pou, bool openIfNecessary, out bool opened, out uint docCookie)
        {
            if (pou == null)
            {
                throw new ArgumentNullException("pou");
            }
            opened = false;
            docCookie = 0;
            IAcfTreeNode node = FindTreeNode(pou);
            if (node == null)
            {
                return IntPtr.Zero;
            }
            IntPtr docData = BrowseVsRdtForDocument(node, out docCookie);
            if (docData != IntPtr.Zero || !openIfNecessary)
            {
                return docData;
            }
            IVsUIHierarchy hierarchy = node.Hierarchy as IVsUIHierarchy;
            if (hierarchy == null)
            {
                return docData;
            }
            Guid group = VSConstants.GUID_VSStandardCommandSet97;
            if (hierarchy.ExecCommand(node.ItemId, ref group, (uint)VSConstants.VSStd97CmdID.Open, 0, IntPtr.Zero, IntPtr.Zero) != VSConstants.S_OK)
            {
                // Some nodes have nothing to open.
                return docData;
            }
            docData = BrowseVsRdtForDocument(node, out docCookie);
            opened = docData != IntPtr.Zero;
            return docData;
        }

        private static IAcfTreeNode FindTreeNode(IAcfElement element)
        {
            IAcfSolution solution = GetGlobalService(typeof(IAcfSolution)) as IAcfSolution;
            return solution != null && element != null ? solution.FindTreeNode(element) : null;
        }
    }
}
