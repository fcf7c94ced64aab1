using System;
using System.Collections.Generic;

namespace ZenmeTro
{
    /// <summary>
    /// Event arguments for parameters values mark valid event.
    /// </summary>
    public class Parameters_ValIDEventArgs : System.EventArgs
    {
        /// <summary>
        /// List of the parameter info to be marked valid.
        /// </summary>
        public List<ParameterValue_ID> ParameterInfo;

        /// <summary>
        /// Gets the instance of the <see cref="Parameters_ValIDEventArgs"/> object.
        /// </summary>
        public Parameters_ValIDEventArgs(List<ParameterValue_ID> info)
        {
            // The caller's list is stored without copying. It is a public field, so handlers may
            // change it.
            this.ParameterInfo = info;
        }
    }
}
