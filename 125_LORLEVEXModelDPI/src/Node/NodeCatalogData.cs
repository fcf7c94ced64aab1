/*
 * Describes which module IDs a node catalog accepts, as one brand plus two group trees: one for
 * primary modules and one for peripheral modules. Each catalog-level question is answered by
 * handing codes or IDs to the matching tree, which searches its groups and returns the path of
 * group names above the match. Freezing the catalog freezes both trees, and CloneUnfrozen
 * deep-copies them so the copy can be edited again.
 */
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Node
{
    internal class NodeCatalogData : FreezableBase
    {
        private DraroVioBrandCode m_brand;
        private NodeCatalogIdRangeTree m_primaryModules = new NodeCatalogIdRangeTree();
        private NodeCatalogIdRangeTree m_peripheralModules = new NodeCatalogIdRangeTree();

        public DraroVioBrandCode Brand
        {
            get => this.m_brand;
            set
            {
                base.FailIfImmutable();
                this.m_brand = value;
            }
        }

        public NodeCatalogIdRangeTree PrimaryModules => this.m_primaryModules;

        public NodeCatalogIdRangeTree PeripheralModules => this.m_peripheralModules;

        protected override void OnFrozen()
        {
            base.OnFrozen();
            // The trees are frozen along with this object so that a frozen catalog cannot be
            // changed through the trees it exposes.
            this.m_primaryModules.Freeze();
            this.m_peripheralModules.Freeze();
        }

        public override IFreezable CloneUnfrozen()
        {
            return new NodeCatalogData
            {
                Brand = this.Brand,

                m_primaryModules = (NodeCatalogIdRangeTree)this.m_primaryModules.CloneUnfrozen(),
                m_peripheralModules = (NodeCatalogIdRangeTree)this.m_peripheralModules.CloneUnfrozen()
            };
        }

        public bool CanBePrimaryModule(uint familyCode)
        {
            string[] outGroupNamePath;
            // The group path is discarded; only whether some group in the primary tree matches the
            // family code matters.
            return this.PrimaryModules.IsFamilyCodeInRange(familyCode, out outGroupNamePath);
        }

        public bool CanBePrimaryModule(uint familyCode, uint configCode)
        {
            string[] outGroupNamePath;
            return this.PrimaryModules.IsConfigCodeInRange(familyCode, configCode, out outGroupNamePath);
        }

        public bool CanBePeripheralModule(uint familyCode, out string groupNameFoundIn)
        {
            groupNameFoundIn = string.Empty;
            string[] outGroupNamePath;
            var answer = this.PeripheralModules.IsFamilyCodeInRange(familyCode, out outGroupNamePath);
            // The tree reverses its leaf-first list before returning it, so index 0 is the
            // outermost named group: a match in "Frames" under "Drives" gives ["Drives", "Frames"]
            // and reports "Drives".
            if (answer && outGroupNamePath.Length > 0)
            {
                // The path can be empty if no group on the matching branch has a name, so the name
                // then stays empty.
                groupNameFoundIn = outGroupNamePath[0];
            }
            return answer;
        }

        public bool CanBePeripheralModule(uint familyCode, uint configCode, out string groupNameFoundIn)
        {
            groupNameFoundIn = string.Empty;
            string[] outGroupNamePath;
            var answer = this.PeripheralModules.IsConfigCodeInRange(familyCode, configCode, out outGroupNamePath);
            if (answer && outGroupNamePath.Length > 0)
            {
                groupNameFoundIn = outGroupNamePath[0];
            }
            return answer;
        }

        /// <summary>
        /// Gets the classification (device category) for the inputted module.
        /// </summary>
        public bool Try_GetCatalogClassification(DpiId id, out string[] classificationList)
        {
            // Only the primary tree is searched, so an ID that matches only peripheral groups
            // yields false and a null list.
            return this.PrimaryModules.TryGetGroupNamePath(id, out classificationList);
        }
    }
}
