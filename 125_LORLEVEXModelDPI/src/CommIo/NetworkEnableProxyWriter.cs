/*
 * Writes one enable value to several DPI parameters at once and reports a single combined
 * response. Each proxy's internal write source receives the same value converted for that proxy's
 * descriptor. The individual callbacks are counted under a lock, and the caller's callback runs
 * once, either after every proxy has answered or right away, on another thread, if starting the
 * writes throws.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Utilities;
namespace LORLEVEX.Model.DPI.CommIo
{
    internal class NetworkEnableProxyWriter : IWritable<DpiAbcdIoEnable>
    {
        public NetworkEnableProxyWriter(IList<IDpiParameterItem> parameterProxies)
        {
            Guard.ArgumentNotNull(parameterProxies, "parameterProxies");

            CheckWriteSources(parameterProxies);

            ParameterProxies = parameterProxies.AsReadOnly();
        }

        /// <summary>
        /// Throws only for the proxies whose internal value or write source is null; the Guard
        /// calls sit inside the if, so valid items pass silently.
        /// </summary>
        private void CheckWriteSources(IList<IDpiParameterItem> parameterProxies)
        {
            foreach (IDpiParameterItem item in parameterProxies)
            {
                if (item.InternalValue.IsNull() ||
                    item.InternalValue.WriteSource.IsNull())
                {
                    Guard.ArgumentNotNull(item.InternalValue, "item.InternalValue");
                    Guard.ArgumentNotNull(item.InternalValue.WriteSource, "item.InternalValue.WriteSource");
                }
            }
        }

        /// <summary>
        /// Lock shared by every BeginWrite on this instance. It protects the response counter, the
        /// combined result and the nulling of the callback.
        /// </summary>
        private object m_sync = new object();
        public IReadOnlyCollection<IDpiParameterItem> ParameterProxies
        { get; private set; }

        /// <summary>
        /// With zero proxies no write starts, so the count never matches and the callback is never
        /// called.
        /// </summary>
        public void BeginWrite(DpiAbcdIoEnable value, object userToken, Action<Response> callback)
        {
            Guard.ArgumentNotNull(callback, "callback");

            int returned = 0;
            Result result = Result.GetSuccessResult();
            // compose response and latch callback to do the user's callback exactly once!
            Action<Response> composedCallback =
                (r) =>
                {
                    Action<Response> latchedCallback = null;
                    lock (m_sync)
                    {
                        ++returned;
                        result |= r.Result;
                    
                        // reset the latched callback if all responses have arrived
                        if (returned == ParameterProxies.Count)
                        {
                            r.Result = result;
                            latchedCallback = callback;
                            // Clearing the captured callback means later responses, and the catch
                            // block, find nothing to invoke, which keeps the call to exactly one.
                            callback = null;
                        }
                    }
                    if (latchedCallback.IsNotNull())
                    {
                        latchedCallback(r);
                    }
                };
         
            try
            {
                foreach (IDpiParameterItem parameter in ParameterProxies)
                {
                    DpiParameterData paramWriteData = DpiParameterData.Create((uint)value,
                        parameter.Descriptor);

                    // do parameter internal value write, get back notified on callback
                    parameter.InternalValue.WriteSource.BeginWrite(paramWriteData,
                        userToken,
                        composedCallback);
                }
            }
            catch(Exception ex)
            {
                Action<Response> latchedCallback = null;
                lock (m_sync)
                {
                    // Here the exception's result replaces the combined result instead of being
                    // merged into it.
                    result = ex.GetAsResult(109, "C:\\Agent2\\_work\\6\\s\\UDC_Devices_Common\\Source\\Model\\DPI\\CommIo\\Adapters\\NetworkEnableProxyWriter.cs", "BeginWrite");
                    latchedCallback = callback; 
                    callback = null;
                }

                if (latchedCallback.IsNotNull())
                {
                    // The caller's callback is invoked asynchronously here, so it does not run on
                    // the thread that called BeginWrite.
                    ThreadInvoker.BeginInvoke(latchedCallback, new Response(userToken, result, DateTime.UtcNow));
                }
            }
        }
    }
}
