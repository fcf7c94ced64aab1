namespace ZalveLia.Acf.VsxBase.Automation
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using EnvDTE;
    using ZalveLia.Acf.VsxBase.Hierarchy;

    /// <summary>
    /// The automation properties of a node: the public properties of its browse object (what the
    /// Properties window shows for it).
    /// </summary>
    [ComVisible(true)]
    public class OAProperties : EnvDTE.Properties
    {
        private readonly HierarchyNode _node;
        private readonly Dictionary<string, EnvDTE.Property> _properties = new Dictionary<string, EnvDTE.Property>(StringComparer.OrdinalIgnoreCase);

        public OAProperties(HierarchyNode node)
        {
            _node = node;
            object target = node != null ? node.GetBrowseObject() : null;
            if (target != null)
            {
                foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(target))
                {
                    _properties[descriptor.Name] = new OAProperty(this, descriptor, target);
                }
            }
        }

        public HierarchyNode Node
        {
            get { return _node; }
        }

        public virtual EnvDTE.Property Item(object index)
        {
            if (index is string)
            {
                EnvDTE.Property property;
                if (_properties.TryGetValue((string)index, out property))
                {
                    return property;
                }
                throw new ArgumentException("index");
            }
            int position = Convert.ToInt32(index);
            List<EnvDTE.Property> list = new List<EnvDTE.Property>(_properties.Values);
            if (position < 1 || position > list.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            return list[position - 1];
        }

        public virtual int Count { get { return _properties.Count; } }
        public virtual IEnumerator GetEnumerator() { return _properties.Values.GetEnumerator(); }
        public virtual object Parent { get { return _node != null ? _node.GetAutomationObject() : null; } }
        public virtual object Application { get { return null; } }
        public virtual DTE DTE { get { return _node != null && _node.ManagerNode != null ? (DTE)_node.ManagerNode.GetService(typeof(DTE)) : null; } }

        /// <summary>One property of a node's browse object.</summary>
        [ComVisible(true)]
        public class OAProperty : EnvDTE.Property
        {
            private readonly OAProperties _parent;
            private readonly PropertyDescriptor _descriptor;
            private readonly object _target;

            public OAProperty(OAProperties parent, PropertyDescriptor descriptor, object target)
            {
                _parent = parent;
                _descriptor = descriptor;
                _target = target;
            }

            public string Name { get { return _descriptor.Name; } }
            public object Value { get { return _descriptor.GetValue(_target); } set { _descriptor.SetValue(_target, value); } }
            public object Object { get { return _target; } set { } }
            public EnvDTE.Properties Parent { get { return _parent; } }
            public EnvDTE.Properties Collection { get { return _parent; } }
            public DTE DTE { get { return _parent.DTE; } }
            public object Application { get { return null; } }
            public short NumIndices { get { return 0; } }
            public object get_IndexedValue(object Index1, object Index2, object Index3, object Index4) { return null; }
            public void set_IndexedValue(object Index1, object Index2, object Index3, object Index4, object Val) { }
            public void let_Value(object lppvReturn) { Value = lppvReturn; }
        }
    }
}
