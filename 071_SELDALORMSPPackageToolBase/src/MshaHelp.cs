using System;

namespace SELDALOR.MSP.PackageToolBase
{
    /// <summary>
    /// Holds class and href strings taken from help markup. Every value defaults to an empty
    /// string.
    /// </summary>
    public class MshaHelp
    {
        /// <summary>
        ///     The default constructor.
        /// </summary>
        public MshaHelp()
        {
            SpanClassValue = String.Empty;
            AClassHrefAttribute = String.Empty;
            AClassValue = String.Empty;
        }

        #region Public Properties

        public string SpanClassValue { get; set; } // Msha's span class value
        public string AClassHrefAttribute { get; set; } // Msha's a class href attribute
        public string AClassValue { get; set; } // Msha's a class value

        #endregion
    }
}
