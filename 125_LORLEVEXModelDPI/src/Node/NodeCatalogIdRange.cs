/*
 * One entry of a catalog range set: a brand plus separate ranges for family, custom and config
 * codes and for version, which a module ID must all satisfy to match. The partial checks used for
 * family and config lookups test only those ranges. CloneUnfrozen deep-copies every range so the
 * copy can be edited.
 */
using System;
using Ra = LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Node
{
    internal class NodeCatalogIdRange : FreezableBase
    {
        private DraroVioBrandCode m_brand;
        private NodeCatalogValueRange<uint> m_familyCode = new NodeCatalogValueRange<uint>();
        private NodeCatalogValueRange<uint> m_customCode = new NodeCatalogValueRange<uint>();
        private NodeCatalogValueRange<uint> m_configCode = new NodeCatalogValueRange<uint>();
        private NodeCatalogValueRange<Version> m_version = new NodeCatalogValueRange<Version>();

        public DraroVioBrandCode Brand
        {
            get => this.m_brand;
            set
            {
                base.FailIfImmutable();
                this.m_brand = value;
            }
        }

        public NodeCatalogValueRange<uint> FamilyCode => this.m_familyCode;

        public NodeCatalogValueRange<uint> CustomCode => this.m_customCode;

        public NodeCatalogValueRange<uint> ConfigCode => this.m_configCode;

        /// <summary>
        /// Version uses System.Version ordering, so MinMax bounds compare major, minor, build and
        /// revision in turn.
        /// </summary>
        public NodeCatalogValueRange<Version> Version => this.m_version;

        public override IFreezable CloneUnfrozen()
        {
            // Each range is cloned rather than shared, so editing the copy's ranges leaves this
            // object's ranges unchanged.
            return new NodeCatalogIdRange
            {
                m_brand = this.m_brand,

                m_familyCode = (NodeCatalogValueRange<uint>)this.m_familyCode.CloneUnfrozen(),
                m_customCode = (NodeCatalogValueRange<uint>)this.m_customCode.CloneUnfrozen(),
                m_configCode = (NodeCatalogValueRange<uint>)this.m_configCode.CloneUnfrozen(),
                m_version = (NodeCatalogValueRange<Version>)this.m_version.CloneUnfrozen()
            };
        }

        /// <summary>
        /// Does this object contain a match for the inputted module ID.
        /// </summary>
        public bool IsInRange(DpiId id)
        {
            // The id must be a DraroVioId; any other DpiId makes the cast throw. Conditions
            // short-circuit left to right, so a brand mismatch skips the range checks.
            return
                (this.Brand == ((DraroVioId)id).BrandCode) &&
                (this.FamilyCode.IsInRange(((DraroVioId)id).FamilyCode)) &&
                (this.CustomCode.IsInRange(((DraroVioId)id).CustomCode)) &&
                (this.ConfigCode.IsInRange(((DraroVioId)id).ConfigCode)) &&
                (this.Version.IsInRange(((Ra.ModuleId)id).Version));
        }

        public bool IsFamilyCodeInRange(uint familyCode)
        {
            // Brand, custom code, config code and version are not checked here, so a module of any
            // brand matches.
            return this.FamilyCode.IsInRange(familyCode);
        }

        public bool IsConfigCodeInRange(uint familyCode, uint configCode)
        {
            // Both ranges must contain their code; for example, family Value 5 with config MinMax
            // 1..3 accepts (5, 2) but rejects (5, 4) and (6, 2).
            return (this.FamilyCode.IsInRange(familyCode) && this.ConfigCode.IsInRange(configCode));
        }
    }
}
