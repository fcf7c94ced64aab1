/*
 * Holds parameter values keyed by ushort parameter number as a freezable record: freezing swaps
 * the map for a read-only view, cloning copies it into a fresh mutable dictionary, and equality
 * compares it only when config/NVS data is requested.
 */
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.CommIo
{
    public class HsDsiCommIoLiveData : RecordInfo
    {
        public IDictionary<ushort, ushort> ParameterValues
        {
            get { return m_parameterValues; }
        }
        IDictionary<ushort, ushort> m_parameterValues = new Dictionary<ushort, ushort>();

        protected override void OnFrozen()
        {
            base.OnFrozen();
            m_parameterValues = m_parameterValues.AsReadOnly();
        }

        protected override RecordInfo CloneUnfrozenOverride()
        {
            return new HsDsiCommIoLiveData()
            {
                m_parameterValues = new Dictionary<ushort,ushort>(this.ParameterValues)
            };
        }

        /// <summary>
        /// Any other record type yields false; without the ConfigNvsData flag any two instances
        /// compare equal, while GetHashCode still hashes the whole map.
        /// </summary>
        public override bool Equals(RecordInfo obj, RecordTypes recordType)
        {
            HsDsiCommIoLiveData castObj = obj as HsDsiCommIoLiveData;
            if (castObj.IsNull())
            {
                return false;
            }
            bool retVal = true;
            
            if (recordType.HasFlag(RecordTypes.ConfigNvsData))
            {
                retVal &= m_parameterValues.DictionaryEqual(castObj.m_parameterValues);
            }
            return retVal;
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetDictionaryHash(m_parameterValues);
        }
    }
}
