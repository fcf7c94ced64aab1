/*
 * Outcome of a trend operation, built only through the two static factories because both
 * constructors are private. GetSuccessfulResult sets IsSuccess with null error data, while
 * GetErrorResult sets IsError and wraps the header and body in TrendErrorEventArgs. The two flags
 * are always opposite and cannot be changed from outside.
 */
namespace Trending.Common
{
    public class TrendResult
    {
        public bool IsSuccess { get; private set; }
        public bool IsError { get; private set; }
        public TrendErrorEventArgs ErrorEventArgs { get; private set; }

        private TrendResult()
        {
            IsSuccess = true;
            IsError = false;
            ErrorEventArgs = null;
        }

        private TrendResult(string messageHeader, string messageBody)
        {
            IsSuccess = false;
            IsError = true;
            ErrorEventArgs = new TrendErrorEventArgs { Header = messageHeader, Message = messageBody };
        }

        public static TrendResult GetSuccessfulResult()
        {
            return new TrendResult();
        }

        public static TrendResult GetErrorResult(string messageHeader, string messageBody)
        {
            return new TrendResult(messageHeader, messageBody);
        }
    }
}
