/*
 * Carries one snapshot of DPI extension values between the module and its record adapters: the NVS
 * CRC and ADC configuration signature, each with a validity flag, plus the user text. Every setter
 * calls FailIfImmutable, so values must be assigned before the record is frozen, and
 * CloneUnfrozenOverride produces an editable copy. Equals compares fields only for the record
 * types the caller asks about, while GetHashCode always mixes in all five values.
 */
using System;
using LORLEVEX.Model.Core;                        //for RecordInfo
using LORLEVEX.Utilities;                         //for TrimEndNullWhite, IntHashAlgorithm
using LORLEVEX.Model.StdDrive;

namespace LORLEVEX.Model.DSI.DpiExtensions
{
    /// <summary>
    /// Record info for items gotten
    /// </summary>
    public class DpiExtensionsLiveData : RecordInfo
    {
        private uint m_nvsCrc = 0;
        public uint NvsCrc
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_nvsCrc; }
            set
            {
                FailIfImmutable();
                m_nvsCrc = value;
            }
        }
        private bool m_nvsCrcIsValid = false;

        public bool NvsCrcIsValid
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_nvsCrcIsValid; }
            set
            {
                FailIfImmutable();
                m_nvsCrcIsValid = value;
            }
        }

        private Guid m_adcConfigSignature = default(Guid);
        public Guid AdcConfigSignature
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_adcConfigSignature; }
            set
            {
                FailIfImmutable();
                m_adcConfigSignature = value;
            }
        }

        private bool m_adcConfigSignatureIsValid = false;
        public bool AdcConfigSignatureIsValid
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_adcConfigSignatureIsValid; }
            set
            {
                FailIfImmutable();
                m_adcConfigSignatureIsValid = value;
            }
        }

        private string m_userText = null;
        public string UserText
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_userText; }
            set
            {
                FailIfImmutable();
                // Trailing null and white characters are stripped when the text is stored, so
                // padded and unpadded forms of the same text compare equal in Equals; null stays
                // null.
                m_userText = value == null ? null : value.TrimEndNullWhite();
            }
        }

        #region Object Methods

        public override bool Equals(RecordInfo obj, RecordTypes recordType)
        {
            // The as cast yields null for any other record type, which makes the comparison return
            // false rather than throw.
            var info = obj as DpiExtensionsLiveData;
            if (info.IsNull())
                return false;

            // Starts true, so a record type without the ConfigMetadata flag compares equal
            // whatever the field values; each checked field can only clear it.
            bool result = true;

            if (recordType.HasFlag(RecordTypes.ConfigMetadata))
            {
                // string.Equals here is ordinal and treats two null texts as equal.
                result &= string.Equals(this.UserText, info.UserText);
            }
            if (recordType.HasFlag(RecordTypes.ConfigMetadata))
            {
                result &= NvsCrc.Equals(info.NvsCrc);
                result &= NvsCrcIsValid.Equals(info.NvsCrcIsValid);
                result &= AdcConfigSignature.Equals(info.AdcConfigSignature);
                result &= AdcConfigSignatureIsValid.Equals(info.AdcConfigSignatureIsValid);
            }


            return result;
        }

        public override int GetHashCode()
        {
            // Combines all five values in a fixed order, independent of the record type.
            return IntHashAlgorithm.GetHashCode(NvsCrc
                , this.NvsCrcIsValid, AdcConfigSignature
                , AdcConfigSignatureIsValid, UserText);
        }

        protected override RecordInfo CloneUnfrozenOverride()
        {
            // Copies every field through the setters onto a new unfrozen instance; UserText is
            // trimmed again, which leaves already-trimmed text unchanged.
            var result = new DpiExtensionsLiveData
           {
               NvsCrc = this.NvsCrc,
               NvsCrcIsValid = this.NvsCrcIsValid,
               AdcConfigSignature = this.AdcConfigSignature,
               AdcConfigSignatureIsValid = this.AdcConfigSignatureIsValid,
               UserText = this.UserText
           };

            return result;
        }
        #endregion
    }
}
