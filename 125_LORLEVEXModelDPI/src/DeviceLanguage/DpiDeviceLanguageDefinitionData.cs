/*
 * Defines three freezable records for device language data. The first is one supported-language
 * entry, the second is live data holding an optional current language, and the third is definition
 * data holding the ordered list of supported entries. Equality is scoped by record-type flags:
 * live data compares its language only under ConfigNvsData, and definition data compares its list
 * only under Database. Under any other flags two instances of the same type compare equal. Cloning
 * yields unfrozen deep copies. Freezing definition data freezes each entry and replaces the list
 * with a read-only wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Model.StdDrive;

namespace LORLEVEX.Model.DPI.DeviceLanguage
{
    public class DeviceLanguageDefinitionSupportedLanguageData : FreezableBase
    {
        private StdDriveLanguage m_language;

        public StdDriveLanguage Language
        {
            get { return m_language; }
            set
            {
                FailIfImmutable();
                m_language = value;
            }
        }

        #region ICloneable Members

        public override IFreezable CloneUnfrozen()
        {
            return new DeviceLanguageDefinitionSupportedLanguageData()
            {
                Language = Language,
            };
        }

        #endregion

        #region Equality Members

        public override bool Equals(object obj)
        {
            // Null and objects of other types give false. Otherwise only Language is compared,
            // which matches GetHashCode.
            var right = obj as DeviceLanguageDefinitionSupportedLanguageData;

            if (right.RefEquals(null))
                return false;

            return
                 Language == right.Language
                ;
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(
                Language
                );
        }

        #endregion
    }

    public class DeviceLanguageLiveData : RecordInfo
    {
        private StdDriveLanguage? m_language;

        public StdDriveLanguage? Language
        {
            get { return m_language; }
            set
            {
                FailIfImmutable();
                m_language = value;
            }
        }

        public override bool Equals(RecordInfo obj, RecordTypes recordType)
        {
            var right = obj as DeviceLanguageLiveData;

            if (right.IsNull())
                return false;

            bool result = true;

            // Without the ConfigNvsData flag, any two live records compare equal. With it,
            // Nullable.Equals treats two missing languages as equal and does not throw when this
            // language is null.
            if (recordType.HasFlag(RecordTypes.ConfigNvsData))
            {
                result &=
                    Language.Equals(right.Language)
                    ;
            }

            return result;
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(
                Language);
        }

        #region ICloneable Members

        protected override RecordInfo CloneUnfrozenOverride()
        {
            // Only Language is set in this initializer. The new record starts unfrozen.
            return new DeviceLanguageLiveData()
            {
                Language = Language,
            };
        }

        #endregion
    }

    public class DeviceLanguageDefinitionData : RecordInfo
    {
        /// <summary>
        /// The setter is private so that freezing can swap in a read-only wrapper and the clone can
        /// assign its own list.
        /// </summary>
        public IList<DeviceLanguageDefinitionSupportedLanguageData> Languages
        {
            get;
            private set;
        }

        public DeviceLanguageDefinitionData()
        {
            Languages = new List<DeviceLanguageDefinitionSupportedLanguageData>();
        }

        public override bool Equals(RecordInfo obj, RecordTypes recordType)
        {
            var right = obj as DeviceLanguageDefinitionData;

            if (right.RefEquals((DeviceLanguageDefinitionData)null))
                return false;

            bool result = true;

            // SequenceEqual is order-sensitive and uses each entry's Equals. For example, [A, B]
            // and [B, A] differ under Database.
            if (recordType.HasFlag(RecordTypes.Database))
            {
                result &=
                    Languages.SequenceEqual(right.Languages);
            }

            return result;
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(
                IntHashAlgorithm.GetSequenceHash(Languages)
                );
        }

        #region ICloneable Members

        protected override RecordInfo CloneUnfrozenOverride()
        {
            // Each entry is cloned unfrozen, so the clone's list and its entries can be changed
            // without affecting this record.
            return new DeviceLanguageDefinitionData()
            {
                Languages = new List<DeviceLanguageDefinitionSupportedLanguageData>(
                    Languages.Select(x => (DeviceLanguageDefinitionSupportedLanguageData)x.CloneUnfrozen())),
            };
        }

        protected override void OnFrozen()
        {
            base.OnFrozen();

            // Entries are frozen before the list is wrapped, so no entry stays editable through a
            // frozen definition.
            foreach (var v in Languages)
            {
                v.Freeze();
            }

            Languages = Languages.AsReadOnly();
        }

        #endregion
    }
}
