namespace ZalveLia.Acf.VsxBase.Automation
{
    using System;
    using System.Runtime.InteropServices;
    using EnvDTE;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell.Interop;
    using ZalveLia.Acf.VsxBase.Hierarchy;

    /// <summary>The automation (DTE) object of one node of a project.</summary>
    [ComVisible(true)]
    public class OAProjectItem : EnvDTE.ProjectItem
    {
        private readonly HierarchyNode _node;

        public OAProjectItem(HierarchyNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }
            _node = node;
        }

        public HierarchyNode HierarchyNode
        {
            get { return _node; }
        }

        public virtual string Name
        {
            get { return _node.Caption; }
            set { _node.SetEditLabel(value); }
        }

        public virtual short FileCount
        {
            get { return (short)(_node.GetMkDocument() != null ? 1 : 0); }
        }

        public virtual string get_FileNames(short index)
        {
            return _node.GetMkDocument();
        }

        public virtual ProjectItems ProjectItems
        {
            get { return null; }
        }

        public virtual Project ContainingProject
        {
            get { return _node.ManagerNode != null ? _node.ManagerNode.HierarchyRoot.GetAutomationObject() as Project : null; }
        }

        public virtual ProjectItems Collection
        {
            get { return null; }
        }

        public virtual object Object
        {
            get { return _node; }
        }

        public virtual string Kind
        {
            get { return EnvDTE.Constants.vsProjectItemKindPhysicalFile; }
        }

        public virtual DTE DTE
        {
            get { return _node.ManagerNode != null ? (DTE)_node.ManagerNode.GetService(typeof(DTE)) : null; }
        }

        public virtual Window Open(string ViewKind)
        {
            _node.DoDefaultAction();
            return null;
        }

        /// <summary>True when the node's document is open with changes not yet saved.</summary>
        public virtual bool IsDirty
        {
            get
            {
                IVsPersistDocData data = GetDocData() as IVsPersistDocData;
                return data != null && ErrorHandler.Succeeded(data.IsDocDataDirty(out int dirty)) && dirty != 0;
            }
            set { throw new NotSupportedException(); }
        }

        public virtual bool Saved { get { return !IsDirty; } set { throw new NotSupportedException(); } }
        public virtual Properties Properties { get { return null; } }
        public virtual bool get_IsOpen(string ViewKind) { return false; }
        public virtual void Remove() { throw new NotSupportedException(); }
        public virtual void Delete() { throw new NotSupportedException(); }
        public virtual void ExpandView() { _node.IsExpanded = true; }

        /// <summary>Saves the node's open document; with a file name, writes it to that file (as SaveAs).</summary>
        public virtual void Save(string FileName)
        {
            if (!string.IsNullOrEmpty(FileName)) SaveAs(FileName);
            else if (_node.GetDocumentManager() != null) _node.GetDocumentManager().Save(false);
        }

        /// <summary>
        /// Writes the node's open document to the file; the node keeps its own document (its name
        /// comes from the project tree). False when the document is not open or the editor refuses.
        /// </summary>
        public virtual bool SaveAs(string NewFileName)
        {
            IPersistFileFormat data = GetDocData() as IPersistFileFormat;
            return data != null && ErrorHandler.Succeeded(data.Save(NewFileName, 0, 0));
        }

        public virtual object ExtenderNames { get { return new string[0]; } }
        public virtual string ExtenderCATID { get { return string.Empty; } }
        public virtual object get_Extender(string ExtenderName) { return null; }
        public virtual ConfigurationManager ConfigurationManager { get { return null; } }
        public virtual FileCodeModel FileCodeModel { get { return null; } }
        public virtual Document Document { get { return null; } }
        public virtual Project SubProject { get { return null; } }

        /// <summary>The data of the node's open document in the running document table; null when it is not open.</summary>
        private object GetDocData()
        {
            IVsRunningDocumentTable rdt = _node.ManagerNode == null || !_node.IsDocumentOpen ? null
                : _node.ManagerNode.GetService(typeof(SVsRunningDocumentTable)) as IVsRunningDocumentTable;
            IntPtr docData = IntPtr.Zero;
            if (rdt == null || ErrorHandler.Failed(rdt.GetDocumentInfo(_node.DocCookie, out _, out _, out _, out _, out _, out _, out docData)) || docData == IntPtr.Zero)
            {
                return null;
            }
            try
            {
                return Marshal.GetObjectForIUnknown(docData);
            }
            finally
            {
                Marshal.Release(docData);
            }
        }
    }
}
