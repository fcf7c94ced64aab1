/*
 * A language item that maps byte codes to enumeration text. The map is a ValidationDictionary
 * whose Validating event handler checks each entry passed to it: it rejects null text, refuses
 * changes once the item is frozen, and replaces the text with its TrimEndNullWhite result. Cloning
 * copies name, units and entries into a new unfrozen item. Equality and the hash both combine the
 * map with the base item data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Parameters
{
    public class ParameterLanguageItemEnumData : ParameterLanguageItemData
    {
        private IDictionary<byte, string> m_enumerations;
        public IDictionary<byte, string> Enumerations { get { return m_enumerations; } }
        
        public ParameterLanguageItemEnumData()
        {
            // Wrapping the dictionary routes entries through Enumerations_Validating, and the
            // handler is hooked up here in the constructor.
            ValidationDictionary<byte, string> tmpEnumerations = new ValidationDictionary<byte, string>(new Dictionary<byte, string>());
            m_enumerations = tmpEnumerations;
            tmpEnumerations.Validating += new EventHandler<ValidationDictionaryEventArgs<byte, string>>(Enumerations_Validating);
        }

        void Enumerations_Validating(object sender, ValidationDictionaryEventArgs<byte, string> e)
	    {
		    // The null check comes before the immutability check, so null text is reported as an
		    // argument error even on a frozen item.
		    Guard.ArgumentNotNull(e.Value, nameof(e.Value));
		    FailIfImmutable();
		    // Assigning e.Value changes the text that is stored, not just checks it.
		    e.Value = e.Value.TrimEndNullWhite();
	    }

        public override IFreezable CloneUnfrozen()
        {
            ParameterLanguageItemEnumData clone = new ParameterLanguageItemEnumData()
            {
                Name = Name,
                Units = Units
            };

            foreach (KeyValuePair<byte, string> kvp in Enumerations)
            {
                // Adding to the clone's map goes through the clone's own validation, which passes
                // because the clone is not frozen.
                clone.Enumerations.Add(kvp.Key, kvp.Value);
            }

            return clone;
        }

        public override bool Equals(object obj)
        {
            ParameterLanguageItemEnumData other = obj as ParameterLanguageItemEnumData;
            if (other.IsNull())
                return false;

            // SequenceEqual compares pairs in enumeration order, so maps holding the same pairs in
            // a different order may compare unequal.
            if (!Enumerations.SequenceEqual(other.Enumerations))
                return false;

            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // The hash is built from the base hash and then the map's entries.
            return IntHashAlgorithm.GetNextSequenceHash(base.GetHashCode(), Enumerations);
        }
    }
}
