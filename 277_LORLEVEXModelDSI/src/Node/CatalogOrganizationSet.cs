/*
 * A named group in a tree of groups, each holding a set of module id ranges and a list of child
 * groups. Until freezing, callers fill the mutable list returned by Children directly. Freezing
 * locks the range set and the children list, then freezes each child in turn. CloneUnfrozen walks
 * the same tree to build a fully editable deep copy.
 */
using System.Collections.Generic;
using System.Diagnostics;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.Node
{
    public class CatalogOrganizationSet : FreezableBase
    {
        public string GroupName
        {
            [DebuggerStepThrough]
            get
            {
                return m_groupName;
            }

            set
            {
                Guard.ArgumentNotNull(value, "value");
                FailIfImmutable();
                m_groupName = value;
            }
        }

        public ModuleIdRangeSet RangeSet
        {
            [DebuggerStepThrough]
            get
            {
                return m_rangeSet;
            }
        }

        public IList<CatalogOrganizationSet> Children
        {
            [DebuggerStepThrough]
            get
            {
                return m_children;
            }
        }

        /// <exclude/>
        protected override void OnFrozen()
        {
            base.OnFrozen();
            RangeSet.Freeze();

            // The field is replaced with the AsReadOnly result, so it no longer refers to the
            // mutable list.
            m_children = Children.AsReadOnly();
            // Each child is frozen through this same override, so freezing the root freezes the
            // whole subtree.
            foreach (var child in Children)
            {
                child.Freeze();
            }
        }

        /// <exclude/>
        public override IFreezable CloneUnfrozen()
        {
            var ret = new CatalogOrganizationSet();
            ret.GroupName = GroupName;
            // The range set and each child are cloned rather than shared, so the copy stays
            // editable even when this instance is frozen.
            ret.m_rangeSet = (ModuleIdRangeSet)m_rangeSet.CloneUnfrozen();

            foreach (var child in Children)
            {
                ret.Children.Add((CatalogOrganizationSet)child.CloneUnfrozen());
            }

            return ret;
        }

        private string m_groupName = string.Empty;
        private ModuleIdRangeSet m_rangeSet = new ModuleIdRangeSet();
        private IList<CatalogOrganizationSet> m_children = new List<CatalogOrganizationSet>();
    }
}
