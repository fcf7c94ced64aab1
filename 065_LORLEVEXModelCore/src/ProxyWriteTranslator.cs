using System;
using LORLEVEX.Utilities;


namespace LORLEVEX.Model.Core
{
    /// <summary>
    /// A translator that converts a value of type <typeparamref name="TData"/> to
    /// <typeparamref name="TProxyData"/>, routing the update to 
    /// a writable that can write that data type.
    /// </summary>
    /// <typeparam name="TData">The type of data which the enclosing changing data uses.</typeparam>
    /// <typeparam name="TProxyData">The type of data which the proxied writable uses.</typeparam>
    public abstract class ProxyWriteTranslator<TData, TProxyData> : IWritable<TData>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProxyWriteTranslator&lt;TData, TProxyData&gt;"/> class.
        /// </summary>
        /// <param name="proxiedWritable">The proxied writable.</param>
        public ProxyWriteTranslator(IWritable<TProxyData> proxiedWritable)
        {
            // A null proxied writable is rejected here, so later writes never need to check it.
            Guard.ArgumentNotNull (proxiedWritable, "proxiedWritable");

            m_proxiedWritable = proxiedWritable;
        }

        /// <summary>
        /// Gets the proxied writable.
        /// </summary>
        /// <value>The proxied writable.</value>
        public IWritable<TProxyData> ProxiedWritable
        {
            get { return m_proxiedWritable; }
        }

        /// <summary>
        /// Tries to create the proxy data value.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="proxyValue">The method call was successful, set to the proxy value.</param>
        /// <returns>
        /// Success result if the method call was successful, otherwise an error.
        /// </returns>
        protected abstract Result TryCreateProxyValue(TData value, out TProxyData proxyValue);

        /// <summary>
        /// Writes the specified value. When it is completed, the specified callback is invoked.
        /// </summary>
        /// <param name="value">The value to write.</param>
        /// <param name="userToken">The user token.</param>
        /// <param name="callback">The callback to invoke when the data has been written.</param>
        public void BeginWrite(TData value, object userToken, Action<Response> callback)
        {
            if (callback.IsNull())
            {
                // this is because the callee usually uses the DataAccessor
                // to get the current value, which uses the callback,
                // and so the callback can't be null
                throw new ArgumentNullException("callback", "callback must be used so that UpdatedDataSet can be disposed");
            }

            Result result = Result.GetSuccessResult();
            try
            {
                // TryCreateProxyValue might throw a NotSupportedException, which will cause the callback not to get called
                // so we need to have a decently constructed result set
                TProxyData proxyValue;
                // A failed conversion returns here without writing; the finally block still
                // reports the failure through the callback.
                result = this.TryCreateProxyValue(value, out proxyValue);
                if (!result.IsSuccess())
                {
                    return;
                }
                m_proxiedWritable.BeginWrite(proxyValue, userToken, callback);
                // Clearing the callback hands ownership to the proxied writable, so the finally
                // block does not invoke it a second time.
                callback = null;
            }
            catch (Exception e)
            {
                // An exception from the conversion or the proxied write becomes an error result,
                // so the caller is still called back.
                result = e.GetAsResult();
            }
            finally
            {
                if (callback.IsNotNull())
                {
                    // The callback runs asynchronously with a response stamped in UTC, on failure
                    // or exception alike.
                    ThreadInvoker.BeginInvoke<Response>(
                        callback, new Response(userToken, result, DateTime.UtcNow));
                }
            }
        }
        #region Member Variables

        IWritable<TProxyData> m_proxiedWritable;

        #endregion
    }
}
