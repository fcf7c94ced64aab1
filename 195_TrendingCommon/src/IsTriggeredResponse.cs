/*
 * Result of a trigger check: whether the trigger fired, and which read the trigger chose as the
 * data cutoff point.
 */
using Trending.Dto;

namespace Trending.Common
{
    public class IsTriggeredResponse
    {
        public bool IsTriggered { get; set; }
        public ParameterData DataCutoffPoint { get; set; }

        public IsTriggeredResponse()
        {
        }
    }
}
