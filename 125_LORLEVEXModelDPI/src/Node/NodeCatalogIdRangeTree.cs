using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Node
{
    /// <summary>
    /// A named group in a catalog hierarchy. Each node has its own range set and child groups, and
    /// lookups return the chain of group names leading to a match.
    /// </summary>
    internal class NodeCatalogIdRangeTree : FreezableBase
    {
        private NodeCatalogIdRangeSet m_rangeSet = new NodeCatalogIdRangeSet();
        private String m_groupName = String.Empty;
        private IList<NodeCatalogIdRangeTree> m_children = new List<NodeCatalogIdRangeTree>();

        public NodeCatalogIdRangeSet RangeSet => this.m_rangeSet;
        public String GroupName
        {
            get => this.m_groupName;
            set
            {
                Guard.ArgumentNotNull(value, nameof(value));
                base.FailIfImmutable();

                this.m_groupName = value;
            }
        }
        public IList<NodeCatalogIdRangeTree> Children => this.m_children;

        /// <summary>
        /// Children are frozen recursively after the list becomes read-only, so the whole subtree
        /// is frozen.
        /// </summary>
        protected override void OnFrozen()
        {
            base.OnFrozen();
            this.m_rangeSet.Freeze();
            this.m_children = this.m_children.AsReadOnly();
            foreach (var child in this.Children)
            {
                child.Freeze();
            }
        }

        /// <summary>
        /// GroupName is set through the property, so a null name is rejected here as well.
        /// </summary>
        public override IFreezable CloneUnfrozen()
        {
            var answer = new NodeCatalogIdRangeTree
            {
                m_rangeSet = (NodeCatalogIdRangeSet)this.m_rangeSet.CloneUnfrozen(),
                GroupName = this.GroupName
            };

            answer.m_children.AddRange(this.m_children.Select(a => (NodeCatalogIdRangeTree)a.CloneUnfrozen()));

            return answer;
        }

        /// <summary>
        /// The recursion builds names from the match upward. Reversing gives root-first order, e.g.
        /// a match in "Drives" &gt; "AC" yields ["Drives", "AC"].
        /// </summary>
        public bool IsFamilyCodeInRange(uint familyCode, out string[] groupNamePath)
        {
            var idGroupName = this.TryGetCatalogClassification(familyCode);
            if (idGroupName.IsNull())
            {
                // Null, not an empty array, signals no match; an empty array means a match with no
                // named groups.
                groupNamePath = null;
                return false;
            }
            idGroupName.Reverse();
            groupNamePath = idGroupName.ToArray();
            return true;
        }

        public bool IsConfigCodeInRange(uint familyCode, uint configCode, out string[] groupNamePath)
        {
            var idGroupName = this.TryGetCatalogClassification(familyCode, configCode);
            if (idGroupName.IsNull())
            {
                groupNamePath = null;
                return false;
            }
            idGroupName.Reverse();
            groupNamePath = idGroupName.ToArray();
            return true;
        }

        public bool TryGetGroupNamePath(DpiId id, out string[] groupNamePath)
        {
            var idGroupName = this.TryGetCatalogClassification(id);
            if (idGroupName.IsNull())
            {
                groupNamePath = null;
                return false;
            }
            idGroupName.Reverse();
            groupNamePath = idGroupName.ToArray();
            return true;
        }

        /// <summary>
        /// This method needs to return the concatenated
        /// group names as a *List* back
        /// to where it was called, since it is returning
        /// up the tree (or is a recursive method.)
        /// </summary>
        private List<String> TryGetCatalogClassification(DpiId id)
        {
            // NOTE: If any of the items in the RangeSet match, then return
            // the GroupName back into this method call chain.
            if (this.RangeSet.IsIdInRange(id))
            {
                var answer = new List<String>();

                // Unnamed groups add nothing to the path, so an unnamed root is left out of it.
                if (this.GroupName.HasContent())
                {
                    answer.Add(this.GroupName);
                }

                return answer;
            }
            else
            {
                foreach (var item in this.Children)
                {
                    var answer = item.TryGetCatalogClassification(id);

                    // If found above -- return it up to the next level.
                    if (answer.IsNotNull())
                    {
                        if (this.GroupName.HasContent())
                        {
                            // The parent appends its name after the child's, which is why callers
                            // must reverse the list.
                            answer.Add(this.GroupName);
                        }
                        return answer;
                    }
                }
            }

            // Not found.
            return null;
        }

        /// <summary>
        /// Same search as the DpiId overload, matching on family code only.
        /// </summary>
        private List<String> TryGetCatalogClassification(uint familyCode)
        {
            // NOTE: If any of the items in the RangeSet match, then return
            // the GroupName back into this method call chain.
            if (this.RangeSet.IsFamilyCodeInRange(familyCode))
            {
                var answer = new List<String>();

                if (this.GroupName.HasContent())
                {
                    answer.Add(this.GroupName);
                }

                return answer;
            }
            else
            {
                foreach (var item in this.Children)
                {
                    var answer = item.TryGetCatalogClassification(familyCode);

                    // If found above -- return it up to the next level.
                    if (answer.IsNotNull())
                    {
                        if (this.GroupName.HasContent())
                        {
                            answer.Add(this.GroupName);
                        }
                        return answer;
                    }
                }
            }

            // Not found.
            return null;
        }

        /// <summary>
        /// Same search as the DpiId overload, matching on family and config code.
        /// </summary>
        private List<String> TryGetCatalogClassification(uint familyCode, uint configCode)
        {
            // NOTE: If any of the items in the RangeSet match, then return
            // the GroupName back into this method call chain.
            if (this.RangeSet.IsConfigCodeInRange(familyCode, configCode))
            {
                var answer = new List<String>();

                if (this.GroupName.HasContent())
                {
                    answer.Add(this.GroupName);
                }

                return answer;
            }
            else
            {
                foreach (var item in this.Children)
                {
                    var answer = item.TryGetCatalogClassification(familyCode, configCode);

                    // If found above -- return it up to the next level.
                    if (answer.IsNotNull())
                    {
                        if (this.GroupName.HasContent())
                        {
                            answer.Add(this.GroupName);
                        }
                        return answer;
                    }
                }
            }

            // Not found.
            return null;
        }
    }
}
