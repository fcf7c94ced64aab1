/*
 * Sends online messages only when TranslatorConnection reports the connection valid, and otherwise
 * answers the caller with a synthesized response carrying the failure Result. The single-message
 * methods cover asynchronous and blocking use. SendMultipleMessages issues a batch, gathers
 * interpreted results in input order, reports progress and stops on the first failure or on
 * cancellation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.Core
{
    public static class TranslatorExtensions
    {
        /// <summary>
        /// On failure the callback is still invoked, asynchronously through ThreadInvoker, with
        /// null Data, the failure Result, the caller's token, the original message and the current
        /// UTC time, so callers handle both paths through one callback.
        /// </summary>
        public static void SendIfValid(this IConnection connection, OnlineMessage message, Object token, Action<OnlineResponseMessage> callback)
        {
            Guard.ArgumentNotNull(callback, "callback");
            Result isValidResult = TranslatorConnection.IsValid(connection);
            if(!isValidResult.IsSuccess())
            {
                ThreadInvoker.BeginInvoke(callback, new OnlineResponseMessage{Data = null, Result = isValidResult, UserToken = token, OriginalMessage = message, SendTimeStamp = DateTime.UtcNow});
                return;
            }
            connection.SendMessage(message, token, callback);
        }

        /// <summary>
        /// Blocks the calling thread until SendMessage invokes the callback; the wait has no
        /// timeout. Invalid connections return at once with a null UserToken.
        /// </summary>
        public static OnlineResponseMessage SendSyncIfValid(this IConnection connection, OnlineMessage message)
        {
            Result isValidResult = TranslatorConnection.IsValid(connection);
            if(!isValidResult.IsSuccess())
            {
                return new OnlineResponseMessage{Data = null, Result = isValidResult, UserToken = null, OriginalMessage = message, SendTimeStamp = DateTime.UtcNow};
            }
            OnlineResponseMessage response = null;
            using(ManualResetEvent mre = new ManualResetEvent(false))
            {
                connection.SendMessage(message, null, r =>
                                                           {
                                                               response = r;
                                                               mre.Set();
                                                           });
                mre.WaitOne();
            }
            return response;
        }

        public static List<OnlineResponseMessage> SendMultipleMessages(this IConnection connection, TaskToken taskToken, IList<Tuple<OnlineMessage, String, Object>> messagesDescToken)
        {
            // The interpreter ignores the per-message token and wraps each raw response with its
            // ReceiveTimeStamp, so the list holds responses in message order.
            return SendMultipleMessages(connection, taskToken, messagesDescToken, (o, t) => new Response<OnlineResponseMessage>(o, o.ReceiveTimeStamp));
        }

        /// <summary>
        /// Each tuple holds the message, a progress label shown while it is pending, and a token
        /// handed to interpretResponse. Results land at the index of their message, whatever order
        /// responses arrive in.
        /// </summary>
        public static List<TData> SendMultipleMessages<TData>(this IConnection connection, TaskToken taskToken, IList<Tuple<OnlineMessage, String, Object>> messagesDescToken, Func<OnlineResponseMessage, Object, Response<TData>> interpretResponse)
        {
            // An empty batch reports full progress and returns an empty list without sending
            // anything.
            if(messagesDescToken.Count == 0)
            {
                taskToken.Progress.Report(1, String.Empty);
                return new List<TData>();
            }

            taskToken.Progress.Report(0.0, messagesDescToken[0].Item2);
            Int32 messageCount = messagesDescToken.Count;
            ManualResetEvent resetEvent = new ManualResetEvent(false);
            List<TData> retData = new List<TData>(messageCount);
            Int32 receivedMessages = 0;

            // Prefilling with defaults lets callbacks assign by index; slots for messages that
            // fail or never answer keep default(TData).
            for(int i = 0;i < messageCount;++i)
                retData.Add(default(TData));
            
            Result result = Result.GetSuccessResult();
            for(int i = 0;i < messageCount;++i)
            {
                // The loop index is the user token, which the callback casts back to find its slot
                // and tuple.
                connection.SendIfValid(messagesDescToken[i].Item1, i, response =>
                                    {
                                        Int32 messageIndex = (Int32)response.UserToken;
                                        // A cancelled task releases the wait without counting or
                                        // storing the response.
                                        if(taskToken.IsCancellationRequested)
                                        {
                                            resetEvent.Set();
                                            return;
                                        }
                                        // Locking retData serializes callbacks, so result and the
                                        // slots are updated by one response at a time.
                                        lock(retData)
                                        {
                                            Int32 messageNumber = Interlocked.Increment(ref receivedMessages);
                                            try
                                            {
                                                // After the first failure, later responses are still
                                                // counted but neither merged nor stored.
                                                if(!result.IsSuccess())
                                                    return;

                                                result |= response.Result;
                                                if(result.IsSuccess())
                                                {
                                                    Response<TData> data = interpretResponse(response, messagesDescToken[messageIndex].Item3);
                                                    result |= data.Result;
                                                    retData[messageIndex] = data.Data;
                                                }

                                                if(result.IsSuccess())
                                                {
                                                    // Progress counts responses, not indexes. Example:
                                                    // with 4 messages, the second response to arrive
                                                    // reports 0.5 and the label of the message after the
                                                    // one that answered, or null if that was the last.
                                                    Double progressValue = messageNumber*1.0/messageCount;
                                                    String progressStr = null;
                                                    if(messageIndex < messagesDescToken.Count - 1)
                                                        progressStr = messagesDescToken[messageIndex + 1].Item2;
                                                    taskToken.Progress.Report(progressValue, progressStr);
                                                }
                                            }
                                            catch(Exception e)
                                            {
                                                result |= e.GetAsResult();
                                            }
                                            finally
                                            {
                                                // The waiting thread is released once every message
                                                // has answered, or as soon as the result fails.
                                                if(messageNumber == messageCount || !result.IsSuccess())
                                                    resetEvent.Set();
                                            }
                                        }
                                    });
                // Sending stops early on failure or cancellation, and setting the event keeps the
                // wait below from depending on further callbacks.
                if(!result.IsSuccess() || taskToken.IsCancellationRequested)
                {
                    resetEvent.Set();
                    break;
                }
            }
            resetEvent.WaitOne();
            // The batch's messages are cancelled on the connection before the failure or
            // cancellation is surfaced.
            if(!result.IsSuccess() || taskToken.IsCancellationRequested)
                connection.Cancel(messagesDescToken.Select(t => t.Item1));
            // Hands the combined result to the token's ThrowIfEnding before progress is completed
            // and the list returned.
            taskToken.ThrowIfEnding(result);
            taskToken.Progress.Report(1, null);
            return retData;
        }

        /// <summary>
        /// Pairs a client token and callback with a translator token and callback; all four are set
        /// only in the constructor.
        /// </summary>
        private class CallbackData
        {
            public Object ClientToken
            {
                get;
                private set;
            }

            public Delegate ClientCallback
            {
                get;
                private set;
            }
            
            public Object TranslatorToken
            {
                get;
                private set;
            }

            public Delegate TranslatorCallback
            {
                get;
                private set;
            }

            public CallbackData(Object clientToken, Delegate clientCallback, Object translatorToken, Delegate translatorCallback)
            {
                ClientToken = clientToken;
                ClientCallback = clientCallback;
                TranslatorToken = translatorToken;
                TranslatorCallback = translatorCallback;
            }
        }
    }
}
