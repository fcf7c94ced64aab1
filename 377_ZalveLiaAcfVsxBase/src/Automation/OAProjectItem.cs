namespace ZalveLia.Acf.VsxBase.Automation
{
    using System;
    using System.Runtime.InteropServices;
    using EnvDTE;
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

        public virtual bool IsDirty { get { return false; } set { } }
        public virtual bool Saved { get { return true; } set { } }
        public virtual Properties Properties { get { return null; } }
        public virtual bool get_IsOpen(string ViewKind) { return false; }
        public virtual void Remove() { throw new NotSupportedException(); }
        public virtual void Delete() { throw new NotSupportedException(); }
        public virtual void ExpandView() { _node.IsExpanded = true; }
        public virtual void Save(string FileName) { }
        public virtual bool SaveAs(string NewFileName) { return false; }
        public virtual object ExtenderNames { get { return new string[0]; } }
        public virtual string ExtenderCATID { get { return string.Empty; } }
        public virtual object get_Extender(string ExtenderName) { return null; }
        public virtual ConfigurationManager ConfigurationManager { get { return null; } }
        public virtual FileCodeModel FileCodeModel { get { return null; } }
        public virtual Document Document { get { return null; } }
        public virtual Project SubProject { get { return null; } }
    }
}
