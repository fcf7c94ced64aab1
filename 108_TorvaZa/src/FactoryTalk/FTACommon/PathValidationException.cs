/*
 * Exception that carries a PathElement.ValidationError, exposed read-only through ValidationError.
 */
using System;

namespace TorvaZa.FactoryTalk.FTACommon
{
    public class PathValidationException : Exception
    {
        private PathElement.ValidationError error;

        public PathElement.ValidationError ValidationError
        {
            get
            {
                return error;
            }
        }

        /// <summary>
        /// No message is passed to the base constructor, so Message is the default text.
        /// </summary>
        public PathValidationException(PathElement.ValidationError error)
        {
            this.error = error;
        }
    }
}
