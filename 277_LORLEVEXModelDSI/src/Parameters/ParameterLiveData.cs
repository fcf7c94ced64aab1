/*
 * Holds the live, unscaled values of a drive's parameters, keyed by a 16-bit number. Before
 * Freeze, the dictionary and each value can be changed. Afterwards, the dictionary becomes a
 * read-only view and every item is frozen, so setting a value fails. Cloning builds an unfrozen
 * copy item by item.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DSI.Parameters
{
    /// <summary>
    /// All parameters for a specific drive
    /// </summary>
    public class ParametersLiveData : RecordInfo
    {
        private IDictionary<UInt16, ParametersLiveItemData> m_parameters = new Dictionary<UInt16, ParametersLiveItemData>();
        /// <summary>
        /// All of the particular parameters and their values
        /// </summary>
        public IDictionary<UInt16, ParametersLiveItemData> Parameters { get { return m_parameters; } }

        /// <see cref="RecordInfo.Equals(RecordInfo,RecordTypes)" />
        public override bool Equals(RecordInfo obj, RecordTypes recordType)
        {
            ParametersLiveData other = obj as ParametersLiveData;
            if (other.IsNull())
                return false;
            bool isEqual = true;
            // Only the ConfigNvsData flag is compared. Without it, isEqual stays true, so any two
            // ParametersLiveData records compare equal.
            if (recordType.HasFlag(RecordTypes.ConfigNvsData))
            {
                isEqual &= this.Parameters.DictionaryEqual(other.Parameters);
            }
            return isEqual;
        }

        /// <see cref="object.GetHashCode"/>
        public override int GetHashCode()
        {
            // The hash covers all parameters, whatever record type is later passed to Equals.
            return IntHashAlgorithm.GetSequenceHash(m_parameters);
        }

        /// <see cref="RecordInfo.CloneUnfrozenOverride" />
        protected override RecordInfo CloneUnfrozenOverride()
        {
            ParametersLiveData r = new ParametersLiveData();
            
            // Each item is cloned unfrozen, so the copy can be edited even when this record is
            // frozen.
            foreach (KeyValuePair<UInt16, ParametersLiveItemData> kvp in m_parameters)
                r.Parameters.Add(kvp.Key, (ParametersLiveItemData)kvp.Value.CloneUnfrozen());
            return r;
        }

        /// <see cref="RecordInfo.OnFrozen" />
        protected override void OnFrozen()
        {
            base.OnFrozen();
            // The dictionary is wrapped read-only before the items are frozen. After this, both
            // adding keys and setting values fail.
            m_parameters = m_parameters.AsReadOnly();
            foreach (KeyValuePair<UInt16, ParametersLiveItemData> kvp in m_parameters)
                kvp.Value.Freeze();
        }

    }


    /// <summary>
    /// Single parameter within a ParametersLiveData
    /// </summary>
    public class ParametersLiveItemData : FreezableBase
    {
        /// <summary>
        /// Null means the parameter has no value yet.
        /// </summary>
        private UInt16? m_value = null;
        /// <summary>
        /// The unscaled value of the parameter element
        /// </summary>
        public UInt16? Value 
        { 
            get { return m_value; } 
            set 
            {
                // This fails once the item is frozen, so frozen records keep their values.
                FailIfImmutable();
                m_value = value; 
            } 
        }

        /// <see cref="object.Equals" />
        public override bool Equals(object obj)
        {
            ParametersLiveItemData other = obj as ParametersLiveItemData;
            if(other.IsNull())
                return false;
            // Values are compared as int?, so two nulls are equal but null differs from 0.
            return ((int?)this.Value) == ((int?)other.Value);
        }

        /// <see cref="object.GetHashCode"/>
        public override int GetHashCode()
        {
            // Null and 0 both hash to 0, which is only a collision since Equals still tells them
            // apart.
            return ((int?)this.Value).GetValueOrDefault();
        }

        /// <see cref="IFreezable.CloneUnfrozen" />
        public override IFreezable CloneUnfrozen()
        {
            return new ParametersLiveItemData() { Value = this.Value, };
        }
    }
}
