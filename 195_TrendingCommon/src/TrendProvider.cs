/*
 * Callback signatures for a pending read's value keyed by parameter id, and for a trigger
 * parameter update that passes a TraceDefinition.
 */
using System;

namespace Trending.Common
{
    public delegate void PendingReadsHandler(Guid parameterId, double? value);
    public delegate void TriggerParameterUpdatedHandler(Dto.TraceDefinition parameterId);
}
