/*
 * A scoped validation request. ValidationResult starts as success, and each assignment merges
 * through Result's | operator instead of replacing it.
 */
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using System;

namespace LORLEVEX.Framework
{
    public class ValidateEventArgs : ScopedEventArgsBase
    {
        public Result ValidationResult
        {
            get => m_validationResult;
            set => m_validationResult |= value;
        }
        private Result m_validationResult = Result.GetSuccessResult();
        public ValidateEventArgs(Guid scopeIdentifier) : base(scopeIdentifier) { }
    }
}
