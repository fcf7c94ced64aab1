using System;
using System.Collections.Generic;

namespace SELDALOR.MSP.Validation.Base
{
    /// <summary>
    /// A check of one aspect of a package, named by a GUID from ValidationRuleGUIDConst.
    /// </summary>
    public interface IValidationRule
    {
        Guid RuleId { get; }

        /// <summary>
        /// The issues found; empty when the package passes.
        /// </summary>
        IEnumerable<ValidationIssue> Validate();
    }

    /// <summary>
    /// The rules that one occasion (install, load) runs on a package.
    /// </summary>
    public interface IRuleSet
    {
        IEnumerable<IValidationRule> Rules { get; }
    }
}
