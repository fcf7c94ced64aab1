/*
 * Trigger rule: a trace, a comparison operator, a threshold and an integer hysteresis.
 */
using System;
using Newtonsoft.Json;

namespace Trending.Dto
{
    public class TriggerCondition
    {
        public TraceDefinition Parameter { get; set; }
        /// <summary>
        /// Serialized as a symbol such as "≥" rather than as a number.
        /// </summary>
        [JsonConverter(typeof(ConditionOperatorConverter))]
        public ConditionOperator Operator { get; set; }
        public double Value { get; set; }
        public Int32 Hysteresis { get; set; }
    }
}
