/*
 * Time-of-day trigger. The constructor fixes the next occurrence of the configured local time.
 * IsTriggered walks every read in the batch, whatever its parameter, comparing each ReadTime with
 * that moment. The first read at or after the moment fires only if an earlier read came before it
 * and armed the trigger, and that read becomes the cutoff.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Trending.Dto;

namespace Trending.Common.Triggers
{
    public class TimeTrigger : ITrigger
    {
        private TriggerConfiguration configuration;
        private bool canBeTriggered;
        private DateTime triggerTime;

        public DateTime? CaptureEndDate { get; set; }

        public TriggerType Type
        {
            get { return TriggerType.Time; }
        }

        public TimeTrigger(TriggerConfiguration configuration)
        {
            this.configuration = configuration;

            // Only the hour, minute and second are kept. Example: configured for 08:00 and built
            // at 09:30, it schedules tomorrow at 08:00; built at 07:00, it schedules today at
            // 08:00.
            DateTime sourceTime = configuration.Time.ToLocalTime();
            triggerTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day,
                sourceTime.Hour, sourceTime.Minute, sourceTime.Second);

            if (triggerTime.TimeOfDay <= DateTime.Now.TimeOfDay)
            {
                triggerTime = triggerTime.AddDays(1);
            }
        }

        public IsTriggeredResponse IsTriggered(IEnumerable<ParameterData> reads)
        {
            IsTriggeredResponse response = new IsTriggeredResponse()
            {
                IsTriggered = false,
                DataCutoffPoint = null
            };

            // The reads argument must not be null. The moment is fixed at construction and does
            // not move after firing.
            for (int i = 0; i < reads.Count(); i++)
            {
                if (IsConditionMet(reads.ElementAt(i).ReadTime))
                {
                    if (canBeTriggered)
                    {
                        response.IsTriggered = true;
                        response.DataCutoffPoint = reads.ElementAt(i);
                        return response;
                    }
                    else
                    {
                        response.DataCutoffPoint = reads.ElementAt(i);
                    }
                }
                else
                {
                    // capture started.
                    canBeTriggered = true;

                    // A read before the moment arms the trigger, and the flag is never cleared, so
                    // any later read at or past the moment fires.
                    response.DataCutoffPoint = reads.ElementAt(i);
                }
            }

            return response;
        }

        private bool IsConditionMet(DateTime value)
        {
            if (value >= triggerTime)
            {
                return true;
            }

            return false;
        }
    }
}
