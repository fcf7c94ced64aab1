/*
 * Maps the configured TriggerType to the matching trigger class, and any other type returns null,
 * so callers must check. A Bit configuration whose operator is not Equal makes BitTrigger throw
 * ArgumentException from here.
 */
using Trending.Dto;

namespace Trending.Common.Triggers
{
    public class TriggerFactory : ITriggerFactory
    {
        public ITrigger Create(TriggerConfiguration configuration)
        {
            if (configuration.TriggerType == TriggerType.Manual)
            {
                return new ManualTrigger(configuration);
            }
            else if (configuration.TriggerType == TriggerType.Analog)
            {
                return new AnalogTrigger(configuration);
            }
            else if (configuration.TriggerType == TriggerType.Bit)
            {
                return new BitTrigger(configuration);
            }
            else if (configuration.TriggerType == TriggerType.Time)
            {
                return new TimeTrigger(configuration);
            }

            return null;
        }
    }
}
