/*
 * Manual trigger that fires on any non-empty batch, whatever parameter its reads belong to, and
 * never sets a cutoff point.
 */
using System.Collections.Generic;
using System.Linq;
using Trending.Dto;

namespace Trending.Common.Triggers
{
    public class ManualTrigger : ITrigger
    {
        private TriggerConfiguration configuration;

        public ManualTrigger(TriggerConfiguration configuration)
        {
            this.configuration = configuration;
        }

        public TriggerType Type
        {
            get { return TriggerType.Manual; }
        }

        public IsTriggeredResponse IsTriggered(IEnumerable<ParameterData> reads)
        {
            // The reads argument must not be null, because Enumerable.Any throws
            // ArgumentNullException on null, whereas the analog and bit triggers return
            // not-triggered.
            if (reads.Any())
            {
                return new IsTriggeredResponse()
                {
                    IsTriggered = true,
                    DataCutoffPoint = null
                };
            }

            return new IsTriggeredResponse()
            {
                IsTriggered = false,
                DataCutoffPoint = null
            };
        }
    }
}
