using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SELDALOR.Logger;
using SELDALOR.MSP.Validation.Base;

namespace SELDALOR.MSP.Validation.Logic
{
    /// <summary>
    /// Shared plumbing of the rules: the issue list and a safe XML load.
    /// </summary>
    public abstract class ValidationRuleBase : IValidationRule
    {
        private readonly List<ValidationIssue> issues = new List<ValidationIssue>();

        protected ValidationRuleBase(ICCWLogger logger)
        {
            Logger = logger;
        }

        public abstract Guid RuleId { get; }

        protected ICCWLogger Logger { get; private set; }

        public IEnumerable<ValidationIssue> Validate()
        {
            issues.Clear();
            Check();
            return issues.ToArray();
        }

        protected abstract void Check();

        protected void AddIssue(string title, string description, string solution, ValidationIssueLevel level = ValidationIssueLevel.Error)
        {
            issues.Add(new ValidationIssue(title, description, solution, level));
            if (Logger != null)
            {
                Logger.WarnFormat("{0}: {1}", title, description);
            }
        }

        /// <summary>
        /// Null when the file is missing or is no well-formed XML; external entities stay off.
        /// </summary>
        protected XDocument TryLoad(string file)
        {
            try
            {
                using (var reader = System.Xml.XmlReader.Create(file, new System.Xml.XmlReaderSettings { DtdProcessing = System.Xml.DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    return XDocument.Load(reader);
                }
            }
            catch (Exception ex)
            {
                if (Logger != null)
                {
                    Logger.ErrorFormat("Loading {0} failed: {1}", file, ex.Message);
                }
                return null;
            }
        }
    }
}
