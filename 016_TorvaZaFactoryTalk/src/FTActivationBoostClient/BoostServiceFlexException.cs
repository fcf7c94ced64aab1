/*
 * Holds the numeric status and error-info fields of a flex error reply, plus its text, all exposed
 * read-only. BoostServiceFlexExceptionCheck supplies the values and substitutes 0 for any missing
 * number. The base Exception gets no message, so callers read the details from the properties, not
 * from Message.
 */
using System;

namespace TorvaZa.FactoryTalk.FTActivationBoostClient
{
    public class BoostServiceFlexException : Exception
    {
        private int status;
        private int statusContext;
        private int errorInfoMajorError;
        private int errorInfoMinorError;
        private int errorInfoSystemError;
        private string errorInfoString;

        public int Status { get { return status; } }
        public int StatusContext { get { return statusContext; } }
        public int ErrorInfoMajorError { get { return errorInfoMajorError; } }
        public int ErrorInfoMinorError { get { return errorInfoMinorError; } }
        public int ErrorInfoSystemError { get { return errorInfoSystemError; } }
        public string ErrorInfoString { get { return errorInfoString; } }

        public BoostServiceFlexException(int status, int statusContext, int errorInfoMajorError, int errorInfoMinorError, int errorInfoSystemError, string errorInfoString)
        {
            this.status = status;
            this.statusContext = statusContext;
            this.errorInfoMajorError = errorInfoMajorError;
            this.errorInfoMinorError = errorInfoMinorError;
            this.errorInfoSystemError = errorInfoSystemError;
            this.errorInfoString = errorInfoString;
        }
    }
}
