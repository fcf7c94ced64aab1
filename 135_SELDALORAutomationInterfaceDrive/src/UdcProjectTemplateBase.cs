namespace SELDALOR.AutomationInterface.Drive
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;

    /// <summary>
    /// Base class of the preprocessed text template UdcProjectTemplate: collects the written text.
    /// </summary>
    public class UdcProjectTemplateBase
    {
        private StringBuilder generationEnvironment;
        private CompilerErrorCollection errors;

        /// <summary>The text written so far.</summary>
        protected StringBuilder GenerationEnvironment
        {
            get { return generationEnvironment ?? (generationEnvironment = new StringBuilder()); }
        }

        /// <summary>Errors raised while transforming.</summary>
        public CompilerErrorCollection Errors
        {
            get { return errors ?? (errors = new CompilerErrorCollection()); }
        }

        /// <summary>Parameters handed to the template by name.</summary>
        public virtual IDictionary<string, object> Session { get; set; }

        public ToStringInstanceHelper ToStringHelper { get; } = new ToStringInstanceHelper();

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
                return formattable != null ? formattable.ToString(null, CultureInfo.InvariantCulture) : objectToConvert.ToString();
            }
        }
    }
}
