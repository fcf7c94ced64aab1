/*
 * Holds the catalog-file settings for a device's language: one parameter number and a map from
 * each language to an integer. Both can be changed only until the object is frozen. After
 * freezing, the map is swapped for a read-only wrapper. CloneUnfrozen makes an editable copy with
 * its own map.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.DeviceLogix;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceLanguage;
using System.Diagnostics.Contracts;

namespace LORLEVEX.Model.DPI.DeviceLanguage
{
    public class DeviceLanguageCatalogData : FreezableBase
    {
        /// <summary>
        /// Zero is the default, and ObjectOnly reports true while it stays zero.
        /// </summary>
        private UInt16 m_languageParameter = 0;
        private IDictionary<StdDriveLanguage,int> m_parameterLanguages
            = new Dictionary<StdDriveLanguage, int>();

        public UInt16 LanguageParameter
        {
            get
            {
                Contract.EndContractBlock();
                return m_languageParameter;
            }
            set
            {
                FailIfImmutable();

                m_languageParameter = value;
            }
        }

        public IDictionary<StdDriveLanguage, int> ParameterLanguages
        {
            get
            {
                Contract.EndContractBlock();
                return m_parameterLanguages;
            }
        }

        public bool ObjectOnly
        {
            get
            {
                return m_languageParameter == 0;
            }
        }

        protected override void OnFrozen()
        {
            base.OnFrozen();

            // From here on the getter returns the read-only wrapper. A reference fetched before
            // freezing still points at the original dictionary.
            m_parameterLanguages = m_parameterLanguages.AsReadOnly();
        }

        public override IFreezable CloneUnfrozen()
        {
            // The new instance is not frozen, so the setter's FailIfImmutable check passes.
            // Entries are copied into the clone's own dictionary, so editing the clone leaves this
            // object unchanged.
            DeviceLanguageCatalogData result = new DeviceLanguageCatalogData();

            result.LanguageParameter = LanguageParameter;

            result.ParameterLanguages.AddRange(ParameterLanguages);

            return result;
        }
    }
}
