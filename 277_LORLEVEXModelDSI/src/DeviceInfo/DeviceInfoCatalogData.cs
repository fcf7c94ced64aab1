/*
 * Holds a device's catalog details as a freezable record: an extra family text, four boolean flags
 * and a localized peripheral description. Every setter checks FailIfImmutable before writing, so
 * values can be set only while the object is unfrozen. Freezing also freezes the nested
 * LocalizedString. CloneUnfrozen copies all six members into a fresh mutable instance. Equals and
 * GetHashCode use the same six members, so two equal instances also produce equal hashes.
 */
using System;
using System.Collections.Generic;

using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.DeviceInfo
{
    public class DeviceInfoCatalogData : FreezableBase
    {
        #region Member Variables

        private string m_extraFamilyText = String.Empty;
        private bool m_isUnicastSupported = false;
        private bool m_isRefPresetGood = false;
        private bool m_isTemporaryDevice = false;
        private bool m_excludeResetToDefaults = false;
        /// <summary>
        /// The field is created once and is never replaced, because the property has no setter.
        /// Callers change it only through its own Strings list.
        /// </summary>
        private LocalizedString m_addPeriphDesc = new LocalizedString();
        #endregion

        #region Properties

        public string ExtraFamilyText
        {
            get { return m_extraFamilyText; }
            set
            {
                // The immutability check runs before the assignment, so a frozen instance keeps
                // its old value. The other setters follow the same pattern.
                FailIfImmutable();
                m_extraFamilyText = value;
            }
        }

        public bool IsUnicastSupported
        {
            get { return m_isUnicastSupported; }
            set
            {
                FailIfImmutable();
                m_isUnicastSupported = value;
            }
        }

        public bool IsRefPresetGood
        {
            get { return m_isRefPresetGood; }
            set
            {
                FailIfImmutable();
                m_isRefPresetGood = value;
            }
        }

        public bool IsTemporaryDevice
        {
            get { return m_isTemporaryDevice; }
            set
            {
                FailIfImmutable();
                m_isTemporaryDevice = value;
            }
        }

        public bool ExcludeResetToDefaults
        {
            get { return m_excludeResetToDefaults; }
            set
            {
                FailIfImmutable();
                m_excludeResetToDefaults = value;
            }
        }

        /// <summary>
        /// There is no setter, so the description is edited in place through this getter. For that
        /// reason OnFrozen must freeze it as well.
        /// </summary>
        public LocalizedString AddPeriphDesc
        {
            get { return m_addPeriphDesc; }
        }

        #endregion

        #region FreezableBase

        protected override void OnFrozen()
        {
            base.OnFrozen();
            // Without this call, a frozen catalog could still have its description changed through
            // the AddPeriphDesc getter.
            m_addPeriphDesc.Freeze();
        }

        public override IFreezable CloneUnfrozen()
        {
            // The object initializer goes through the public setters. This works because the new
            // clone is not frozen yet.
            DeviceInfoCatalogData clone = new DeviceInfoCatalogData()
            {
                ExtraFamilyText = ExtraFamilyText,
                IsRefPresetGood = IsRefPresetGood,
                IsTemporaryDevice = IsTemporaryDevice,
                IsUnicastSupported = IsUnicastSupported,
                ExcludeResetToDefaults = ExcludeResetToDefaults,
            };

            // The entries are added to the clone's own new list, so the list itself is not shared.
            // Later edits to one instance's Strings list leave the other's list unchanged.
            clone.AddPeriphDesc.Strings.AddRange(AddPeriphDesc.Strings);

            return clone;
        }

        public override bool Equals(object obj)
        {
            DeviceInfoCatalogData other = obj as DeviceInfoCatalogData;
            // A null argument, or one of another type, gives null from the as cast, and the method
            // returns false.
            if (other.IsNull())
            {
                return false;
            }

            return
                AddPeriphDesc.Equals(other.AddPeriphDesc) &&
                ExtraFamilyText == other.ExtraFamilyText &&
                IsRefPresetGood == other.IsRefPresetGood &&
                IsTemporaryDevice == other.IsTemporaryDevice &&
                IsUnicastSupported == other.IsUnicastSupported &&
                ExcludeResetToDefaults == other.ExcludeResetToDefaults;
        }

        public override int GetHashCode()
        {
            // The hash uses the same six members that Equals compares, which keeps equal objects
            // in the same hash bucket.
            return IntHashAlgorithm.GetHashCode(
                AddPeriphDesc,
                ExtraFamilyText,
                IsRefPresetGood,
                IsTemporaryDevice,
                IsUnicastSupported,
                ExcludeResetToDefaults);
        }

        #endregion
    }
}
