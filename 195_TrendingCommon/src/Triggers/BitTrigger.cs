/*
 * Bit trigger on one parameter that uses the same scan as the analog trigger. Reads matching the
 * condition parameter's Guid are taken in order, and the trigger arms on a non-null read that
 * fails the condition. While armed, it fires once a read equals the condition value and the next
 * Hysteresis reads in the batch also equal it. Only Equal is accepted as the operator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Trending.Dto;

namespace Trending.Common.Triggers
{
    public class BitTrigger : ITrigger
    {
        private TriggerConfiguration configuration;
        /// <summary>
        /// Persists between calls and is never reset here, so once armed, a later batch can fire on
        /// its first matching read.
        /// </summary>
        private bool canBeTriggered;

        public BitTrigger(TriggerConfiguration configuration)
        {
            this.configuration = configuration;

            // The constructor rejects any other operator with ArgumentException, so a Bit
            // configuration cannot be created unless it uses Equal.
            if (this.configuration.Condition.Operator != ConditionOperator.Equal)
            {
                throw new ArgumentException("Invalid condition operator provided, expected 'Equal'.");
            }
        }

        public TriggerType Type
        {
            get { return TriggerType.Bit; }
        }

        /// <summary>
        /// Example: value 1 with Hysteresis 1 on the reads 0, 1, 1. The 0 arms the trigger, the
        /// first 1 matches and the second confirms it, so the trigger fires with the cutoff at the
        /// second 1. With reads 0, 1 only, the window runs off the end and the trigger does not
        /// fire.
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
                                read =>
                                    read.Guid == configuration.Condition.Parameter.Guid)
                             .ToList();

                    // Reads that do not begin a confirmation window set DataCutoffPoint to
                    // themselves, so a non-firing batch ends with its latest such read as the
                    // cutoff.
                    for (int i = 0; i < readsWithOnlyCheckedTrace.Count; i++)
                    {
                        // Checking whether condition is met..
                        if (IsConditionMet(readsWithOnlyCheckedTrace[i].Value))
                        {
                            if (canBeTriggered)
                            {
                                // A failed window leaves the cutoff unchanged and moves on to the
                                // next read, which may begin its own window.
                                bool triggered = true;

                                // Checking whether in N next reads the trace is still is triggered range
                                for (int u = i + 1; u <= i + configuration.Condition.Hysteresis; u++)
                                {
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
                                    // Every u up to this index passed, so it is within the list. A
                                    // Hysteresis of zero picks read i itself.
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
                                response.DataCutoffPoint = readsWithOnlyCheckedTrace[i];
                            }
                        }
                        else
                        {
                            // when the condition is not met, and there is first tag -
                            // that means that we moved from N to Y condition, 
                            // that means that triggering is possible. 
                            if (readsWithOnlyCheckedTrace[i].Value != null)
                            {
                                // A null read counts as not meeting the condition but cannot arm
                                // the trigger.
                                canBeTriggered = true;
                            }

                            response.DataCutoffPoint = readsWithOnlyCheckedTrace[i];
                        }
                    }
                }
            }

            return response;
        }

        private bool IsConditionMet(double? value)
        {
            // A null read never matches, even if the condition value is null.
            if (value == null)
            {
                return false;
            }

            return value == configuration.Condition.Value;
        }
    }
}
