/*
 * Trigger setup: its type, an overflow flag, a condition and a time.
 */
using System;

namespace Trending.Dto
{
    public class TriggerConfiguration
    {
        public TriggerType TriggerType { get; set; }
        public bool AllowOverflow { get; set; } = false;
        public TriggerCondition Condition { get; set; }
        /// <summary>
        /// Holds DateTime.MinValue when it is never set.
        /// </summary>
        public DateTime Time {get; set;}
    }
}
