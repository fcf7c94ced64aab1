/*
 * Groups catalog ID ranges under an any-of rule: an ID or code pair matches the set when at least
 * one of its ranges matches, checked in list order and stopping at the first hit, and an empty set
 * matches nothing. Freezing makes the list read-only and freezes each range.
 */
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using System.Collections.Generic;
using System.Linq;

namespace LORLEVEX.Model.DPI.Node
{
    internal class NodeCatalogIdRangeSet : FreezableBase
    {
        private IList<NodeCatalogIdRange> m_ranges = new List<NodeCatalogIdRange>();

        public IList<NodeCatalogIdRange> Ranges => this.m_ranges;

        protected override void OnFrozen()
        {
            base.OnFrozen();
            // The list is wrapped before its items are frozen, so ranges can no longer be added or
            // removed once freezing starts.
            this.m_ranges = this.m_ranges.AsReadOnly();
            foreach (var item in this.m_ranges)
            {
                item.Freeze();
            }
        }

        public override IFreezable CloneUnfrozen()
        {
            var answer = new NodeCatalogIdRangeSet();

            // Each range is cloned unfrozen, so the copy's list and all of its ranges can be
            // edited.
            answer.Ranges.AddRange(this.Ranges.Select(a => (NodeCatalogIdRange)a.CloneUnfrozen()));

            return answer;
        }

        /// <summary>
        /// Does this object contain a match for the inputted module ID.
        /// </summary>
        public bool IsIdInRange(DpiId id)
        {
            foreach (var item in this.Ranges)
            {
                if (item.IsInRange(id))
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsFamilyCodeInRange(uint familyCode)
        {
            foreach (var item in this.Ranges)
            {
                if (item.IsFamilyCodeInRange(familyCode))
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsConfigCodeInRange(uint familyCode, uint configCode)
        {
            foreach (var range in this.Ranges)
            {
                if (range.IsFamilyCodeInRange(familyCode) &&
                    range.IsConfigCodeInRange(familyCode, configCode))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
