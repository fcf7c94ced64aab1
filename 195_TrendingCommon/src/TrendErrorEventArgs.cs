/*
 * Event data carrying a header and a message that describe a trend error; TrendResult uses it for
 * failures.
 */
using System;

#pragma warning disable CA1003
namespace Trending.Common
{
    public class TrendErrorEventArgs : EventArgs
    {
        public string Header { get; set; }
        public string Message { get; set; }

        public TrendErrorEventArgs()
        {
        }
    }
}
#pragma warning restore CA1003
