namespace SELDALOR.AutomationInterface.CcwSolutionUtilities.T4Templates
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;

    /// <summary>
    /// Base class of the preprocessed text templates (CcwSolutionTemplate, and the safety and graphic
    /// terminal project templates): collects the written text.
    /// </summary>
    public class CcwSolutionTemplateBase
    {
        private StringBuilder _generationEnvironment;
        private CompilerErrorCollection _errors;
        private readonly ToStringInstanceHelper _toStringHelper = new ToStringInstanceHelper();

        /// <summary>The text written so far.</summary>
        protected StringBuilder GenerationEnvironment
        {
            get { return _generationEnvironment ?? (_generationEnvironment = new StringBuilder()); }
        }

        /// <summary>Errors raised while transforming.</summary>
        public CompilerErrorCollection Errors
        {
            get { return _errors ?? (_errors = new CompilerErrorCollection()); }
        }

        /// <summary>Parameters handed to the template by name.</summary>
        public virtual IDictionary<string, object> Session { get; set; }

        public ToStringInstanceHelper ToStringHelper
        {
            get { return _toStringHelper; }
        }

        /// <summary>Appends text to the output.</summary>
        public void Write(string textToAppend)
        {
            if (!string.IsNullOrEmpty(textToAppend))
                GenerationEnvironment.Append(textToAppend);
        }

        /// <summary>Turns values into text in the invariant culture.</summary>
        public class ToStringInstanceHelper
        {
            public string ToStringWithCulture(object objectToConvert)
            {
                if (objectToConvert == null)
                    throw new ArgumentNullException("objectToConvert");
                var formattable = objectToConvert as IFormattable;
                return formattable != null
                    ? formattable.ToString(null, CultureInfo.InvariantCulture)
                    : objectToConvert.ToString();
            }
        }
    }
}
