/*
 * Holds the rung nodes of a parse in a lazily created list. It reports them as children after the
 * base class's own children, so tree walkers see every non-null rung in insertion order.
 */
using System.Collections.Generic;
using ActiproSoftware.Text.Parsing;
using ActiproSoftware.Text.Parsing.Implementation;

namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast
{
    public class RungListAstNode : AstNodeBase
    {
        /// <summary>
        /// Stays null until Members is read or AddMember runs; HasMembers, RemoveMember and the
        /// enumerator test for null, so they never force creation.
        /// </summary>
        private IList<RungAstNode> membersValue;

        public override int Id
        {
            get
            {
                return LdAsciiAstNodeId.RungList;
            }
        }

        public IList<RungAstNode> Members
        {
            // Reading Members creates the list if it does not exist yet.
            get { return membersValue ?? (membersValue = new List<RungAstNode>()); }
        }

        /// <summary>
        /// Adds the rung, creating the list if it has not been created yet, because the list is
        /// created lazily.
        /// </summary>
        public void AddMember(RungAstNode rungAstNode)
        {
            Members.Add(rungAstNode);
        }

        /// <summary>
        /// Removing before any rung was added does nothing and does not create the list.
        /// </summary>
        public void RemoveMember(RungAstNode rungAstNode)
        {
            if (membersValue != null)
                membersValue.Remove(rungAstNode);
        }

        public bool HasMembers
        {
            get { return membersValue != null && membersValue.Count > 0; }
        }

        /// <summary>
        /// Yields the base children first, then the rungs, skipping null entries; an empty or
        /// never-created list adds nothing.
        /// </summary>
        protected override IEnumerator<IAstNode> GetChildrenEnumerator()
        {
            var baseEnumerator = base.GetChildrenEnumerator();
            if (baseEnumerator != null)
            {
                while (baseEnumerator.MoveNext())
                    yield return baseEnumerator.Current;
            }

            if (membersValue != null)
            {
                foreach (var member in membersValue)
                {
                    if (member != null)
                        yield return member;
                }
            }
        }

    }
}
