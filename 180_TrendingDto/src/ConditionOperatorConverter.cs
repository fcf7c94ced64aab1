/*
 * Maps ConditionOperator to and from a one-character JSON string with Newtonsoft.Json.
 * TriggerCondition.Operator names this converter in its attribute, so its Operator value goes
 * through ReadJson and WriteJson. Reading turns a symbol into an enum value. Writing turns an enum
 * value back into the same symbol, so a value that is written and then read comes back unchanged.
 * Equal, greater-than and less-than use plain ASCII. The other three operators use Unicode
 * symbols.
 */
using System;
using Newtonsoft.Json;

namespace Trending.Dto
{
    public class ConditionOperatorConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(string);
        }

        /// <summary>
        /// Casts the token value to string and matches it exactly. A null token gives a null string
        /// and falls to the default branch. A numeric token fails at the cast.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            switch ((string)reader.Value)
            {
                case "=":
                    return ConditionOperator.Equal;
                case ">":
                    return ConditionOperator.GreaterThan;
                case "≥":
                    return ConditionOperator.GreaterThanOrEqual;
                case "<":
                    return ConditionOperator.LessThan;
                case "≤":
                    return ConditionOperator.LessThanOrEqual;
                case "≠":
                    return ConditionOperator.NotEqual;
                default:
                    // Any other symbol, such as ">=", stops deserialization with this exception.
                    throw new Exception("Unrecognized ConditionOperator value.");
            }
        }

        /// <summary>
        /// Writes the symbol for each of the six members. It must stay the inverse of ReadJson.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            switch ((ConditionOperator)value)
            {
                case ConditionOperator.Equal:
                    writer.WriteValue("=");
                    break;
                case ConditionOperator.GreaterThan:
                    writer.WriteValue(">");
                    break;
                case ConditionOperator.GreaterThanOrEqual:
                    writer.WriteValue("≥");
                    break;
                case ConditionOperator.LessThan:
                    writer.WriteValue("<");
                    break;
                case ConditionOperator.LessThanOrEqual:
                    writer.WriteValue("≤");
                    break;
                case ConditionOperator.NotEqual:
                    writer.WriteValue("≠");
                    break;
            }
        }
    }
}
