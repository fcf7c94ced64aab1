using System;

namespace TORLELIX.Logger
{
    /// <summary>
    /// The communication layer's logger: as GSRLogger, but written to the log4net logger named
    /// "__BELMEMEXLogger__", so its level and appenders are set apart from the GSR log.
    /// </summary>
    public class BELMEMEXLogger : GSRLogger
    {
        private BELMEMEXLogger(string typeName)
            : base("__BELMEMEXLogger__", typeName)
        {
        }

        /// <summary>
        /// Gets a logger whose messages are prefixed with the given type's full name.
        /// </summary>
        public static new BELMEMEXLogger GetLogger(Type type)
        {
            return new BELMEMEXLogger(type == null ? null : type.ToString());
        }
    }
}
