/*
 * Extends a connection with safety timing: nullable timeout and network delay multipliers with
 * fixed bounds, read-only limits, and a reaction time calculation.
 */
namespace LORLEVEX.PresentationModels.Models
{
    public interface ISafetyConnection : IConnection
    {
        int? ReactionLimit { get; }
        int? MaxObservedNetworkDelay { get; }
        int? TimeoutMultiplier {get; set; }
        int? NetworkDelayMultiplier { get; set; }

        int TimeoutMinimum { get; }
        int NetworkDelayMinimum { get; }
        int TimeoutMaximum { get; }
        int NetworkDelayMaximum { get; }

        string FixedRPIReason { get; }
        void ResetMaxNetworkDelay();
        bool IsResetEnabled { get; }
        /// <summary>
        /// The result is nullable, so callers must handle the case where no limit is computed.
        /// </summary>
        int? ComputeReactionTimeLimit(int timeout, int networkDelay, int rpiValue);
    }
}
