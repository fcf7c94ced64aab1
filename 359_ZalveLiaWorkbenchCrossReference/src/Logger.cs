using System;

namespace ZalveLia.Workbench.CrossReference
{
    public partial class Logger
    {
        /// <summary>
        /// Writes the message, and the exception when there is one, at the given level; returns the message.
        /// </summary>
        public string Logit(LogKind logKind, string msg, Exception ex)
        {
            switch (logKind)
            {
                case LogKind.Debug:
                    logger.Debug(msg, ex);
                    break;
                case LogKind.Info:
                    logger.Info(msg, ex);
                    break;
                case LogKind.Warn:
                    logger.Warn(msg, ex);
                    break;
                case LogKind.Error:
                    logger.Error(msg, ex);
                    break;
                default:
                    logger.Fatal(msg, ex);
                    break;
            }

            return msg;
        }
    }
}
