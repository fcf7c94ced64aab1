/*
 * Analog trigger on one parameter. Each batch is filtered, in order, to reads whose Guid matches
 * the condition parameter, then scanned for a read that meets the comparison while the trigger is
 * armed. Firing also requires the next Hysteresis reads in the same batch to stay in range, and
 * the last of those reads becomes the cutoff.
 */
using System.Collections.Generic;
using System.Linq;
using Trending.Dto;

namespace Trending.Common.Triggers
{
    public class AnalogTrigger : ITrigger
    {
        private TriggerConfiguration configuration;
        /// <summary>
        /// Armed flag, set by a non-null read that fails the condition. It keeps its value between
        /// IsTriggered calls and is never cleared here, so a value already in range at the start
        /// must leave the range before the trigger can fire.
        /// </summary>
        private bool canBeTriggered;

        public AnalogTrigger(TriggerConfiguration configuration)
        {
            this.configuration = configuration;
        }

        public TriggerType Type
        {
            get { return TriggerType.Analog; }
        }

        /// <summary>
        /// With null reads, or with none for the parameter, the result is not triggered and has a
        /// null cutoff. Example: GreaterThan 10 with Hysteresis 2 on the values 5, 12, 13, 14. The
        /// 5 arms the trigger, 12 meets the condition, and 13 and 14 confirm it, so the trigger
        /// fires with the cutoff at 14.
        /// </summary>
        public IsTriggeredResponse IsTriggered(IEnumerable<ParameterData> reads)
        {
            IsTriggeredResponse response = new IsTriggeredResponse()
            {
                IsTriggered = false,
                DataCutoffPoint = null
            };

            if (reads != null)
            {
                // Filter reads to keep only the reads that are from the trace of interest.
                if (reads.Any(read => read.Guid == configuration.Condition.Parameter.Guid))
                {
                    // Let's change filtered reads to a type supporting index access.
                    List<ParameterData> readsWithOnlyCheckedTrace =
                        reads.Where(
                                read => read.Guid == configuration.Condition.Parameter.Guid)
                            .ToList();
                    // Every read that does not start a hysteresis check moves DataCutoffPoint to
                    // itself, so a batch that does not fire reports the latest such read.
                    for(int i = 0; i < readsWithOnlyCheckedTrace.Count; i++)
                    {
                        // Checking whether condition is met..
                        if (IsConditionMet(readsWithOnlyCheckedTrace[i].Value))
                        {
                            if (canBeTriggered)
                            {
                                // A Hysteresis of zero fires on the meeting read itself, and a
                                // negative one skips the confirmation loop entirely.
                                bool triggered = true;

                                // Checking whether in N next reads the trace is still is triggered range
                                for (int u = i + 1; u <= i + configuration.Condition.Hysteresis; u++)
                                {
                                    // If u reaches Count, the batch ran out before enough
                                    // confirming reads arrived. The candidate is dropped without
                                    // moving the cutoff, the scan continues, and the window never
                                    // spans batches.
                                    if (u == readsWithOnlyCheckedTrace.Count ||
                                        !IsConditionMet(readsWithOnlyCheckedTrace[u].Value))
                                    {
                                        triggered = false;
                                        break;
                                    }
                                }

                                if (triggered)
                                {
                                    response.IsTriggered = true;
                                    // The index is below Count here because every u up to it
                                    // passed. It can only be negative through a negative
                                    // Hysteresis, in which case the cutoff keeps its earlier
                                    // value.
                                    int index = i + configuration.Condition.Hysteresis;
                                    if (index >= 0)
                                    {
                                        response.DataCutoffPoint = readsWithOnlyCheckedTrace[index];
                                    }
                                    return response;
                                }
                            }
                            else
                            {
                                // Meeting the condition while unarmed does not fire; it only moves
                                // the cutoff.
                                response.DataCutoffPoint = readsWithOnlyCheckedTrace[i];
                            }
                        }
                        else
                        {
                            // when the condition is not met, and there is first tag -
                            // that means that we moved from N to Y condition, 
                            // that means that triggering is possible. 
                            if(readsWithOnlyCheckedTrace[i].Value != null)
                            {
                                // A null read that fails the condition does not arm the trigger,
                                // but it still becomes the cutoff below.
                                canBeTriggered = true;
                            }

                            response.DataCutoffPoint = readsWithOnlyCheckedTrace[i];
                        }
                    }
                }
            }

            return response;
        }

        /// <summary>
        /// The comparisons use lifted nullable operators, so with a null read every ordering
        /// comparison yields false. An operator outside this list never meets the condition.
        /// </summary>
        private bool IsConditionMet(double? value)
        {
            switch (configuration.Condition.Operator)
            {
                case ConditionOperator.Equal:
                    return value == configuration.Condition.Value;
                case ConditionOperator.GreaterThan:
                    return value > configuration.Condition.Value;
                case ConditionOperator.GreaterThanOrEqual:
                    return value >= configuration.Condition.Value;
                case ConditionOperator.LessThan:
                    return value < configuration.Condition.Value;
                case ConditionOperator.LessThanOrEqual:
                    return value <= configuration.Condition.Value;
                case ConditionOperator.NotEqual:
                    return value != configuration.Condition.Value;
                default:
                    return false;
            }
        }
    }
}
