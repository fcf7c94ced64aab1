/*
 * One sampled reading of a traced parameter, tied to the trace by Guid. It carries DataContract
 * names and Avro NullableSchema marks, so the Microsoft.Hadoop.Avro serializer writes Value and
 * IsTriggerPoint as nullable fields. Equality compares the sample itself.
 */
using System;
using System.Runtime.Serialization;
using Microsoft.Hadoop.Avro;


namespace Trending.Dto
{
    [DataContract(Name = "ParameterData")]
    public class ParameterData
    {
        [DataMember(Name = "Guid")]
        public Guid Guid { get; set; }

        [DataMember(Name = "Value")]
        [NullableSchema]
        public double? Value { get; set; }

        [DataMember(Name = "ReadTime")]
        public DateTime ReadTime { get; set; }

        [DataMember(Name = "IsOverflowed")]
        public bool IsOverflowed { get; set; } = false;

        [DataMember(Name = "IsTriggerPoint")]
        [NullableSchema]
        public bool? IsTriggerPoint { get; set; } = null;

        /// <summary>
        /// Compares Guid, Value, ReadTime and IsOverflowed. IsTriggerPoint is left out, so two
        /// reads that differ only in that flag are equal. The "as" cast also accepts subclasses.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            var that = obj as ParameterData;

            if (that != null)
            {
                return this.Guid == that.Guid
                    && this.Value == that.Value
                    && this.ReadTime == that.ReadTime
                    && this.IsOverflowed == that.IsOverflowed;
            }

            return false;
        }

        /// <summary>
        /// The hash multiplies three hashes. A null Value hashes to 0, so every reading without a
        /// value hashes to 0. IsOverflowed is left out, which is allowed because equal objects
        /// still hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Guid.GetHashCode() * this.Value.GetHashCode() * this.ReadTime.GetHashCode();
        }
    }
}
