namespace ZalveLia.Acf.VsxBase.Automation
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using EnvDTE;
    using ZalveLia.Acf.VsxBase.Hierarchy;

    /// <summary>The items (automation objects of the child nodes) under a node of a project.</summary>
    [ComVisible(true)]
    public class OANavigableProjectItemCollection : EnvDTE.ProjectItems
    {
        private readonly OAProject _project;
        private readonly HierarchyNode _nodeWithItems;

        public OANavigableProjectItemCollection(OAProject project, HierarchyNode nodeWithItems)
        {
            _project = project;
            _nodeWithItems = nodeWithItems;
        }

        protected HierarchyNode NodeWithItems
        {
            get { return _nodeWithItems; }
        }

        /// <summary>The automation objects of the child nodes that have one.</summary>
        protected virtual IList<EnvDTE.ProjectItem> GetListOfProjectItems()
        {
            List<EnvDTE.ProjectItem> items = new List<EnvDTE.ProjectItem>();
            if (_nodeWithItems != null)
            {
                foreach (HierarchyNode child in _nodeWithItems.Children)
                {
                    EnvDTE.ProjectItem item = child.GetAutomationObject() as EnvDTE.ProjectItem;
                    if (item != null)
                    {
                        items.Add(item);
                    }
                }
            }
            return items;
        }

        public virtual int Count
        {
            get { return GetListOfProjectItems().Count; }
        }

        /// <summary>An item by 1-based index or by name.</summary>
        public virtual EnvDTE.ProjectItem Item(object index)
        {
            IList<EnvDTE.ProjectItem> items = GetListOfProjectItems();
            if (index is string)
            {
                foreach (EnvDTE.ProjectItem item in items)
                {
                    if (string.Equals(item.Name, (string)index, StringComparison.OrdinalIgnoreCase))
                    {
                        return item;
                    }
                }
                throw new ArgumentException("index");
            }
            int position = Convert.ToInt32(index);
            if (position < 1 || position > items.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            return items[position - 1];
        }

        public virtual IEnumerator GetEnumerator()
        {
            return GetListOfProjectItems().GetEnumerator();
        }

        public virtual Project ContainingProject
        {
            get { return _project; }
        }

        public virtual object Parent
        {
            get { return _nodeWithItems != null ? _nodeWithItems.GetAutomationObject() : null; }
        }

        public virtual DTE DTE
        {
            get { return _project != null ? _project.DTE : null; }
        }

        public virtual string Kind
        {
            get { return EnvDTE.Constants.vsProjectItemsKindSolutionItems; }
        }

        public virtual EnvDTE.ProjectItem AddFromDirectory(string Directory) { throw new NotSupportedException(); }
        public virtual EnvDTE.ProjectItem AddFromTemplate(string FileName, string Name) { throw new NotSupportedException(); }
        public virtual EnvDTE.ProjectItem AddFolder(string Name, string Kind) { throw new NotSupportedException(); }
        public virtual EnvDTE.ProjectItem AddFromFileCopy(string FilePath) { throw new NotSupportedException(); }
        public virtual EnvDTE.ProjectItem AddFromFile(string FileName) { throw new NotSupportedException(); }
    }
}
