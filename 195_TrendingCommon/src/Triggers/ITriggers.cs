/*
 * Trigger contract: each trigger reports its type and inspects a batch of reads, and the factory
 * builds one from a configuration.
 */
using System.Collections.Generic;
using Trending.Dto;

namespace Trending.Common.Triggers
{
    public interface ITrigger
    {
        TriggerType Type { get; }
        IsTriggeredResponse IsTriggered(IEnumerable<ParameterData> reads);
    }

    public interface ITriggerFactory
    {
        ITrigger Create(TriggerConfiguration configuration);
    }
}
