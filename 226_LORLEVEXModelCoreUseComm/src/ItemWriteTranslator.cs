using System;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.Core.UseComm
{
    /// <summary>
    /// Adds writes to ItemTranslator: builds a write message and reports the interpreted reply to
    /// the caller.
    /// </summary>
    public abstract class ItemWriteTranslator<T> : ItemTranslator<T>, IWritable<T>
    {
        /// <summary>
        /// Called by the derived object to implement the write.
        /// </summary>
        /// <param name="value">The value to write</param>
        /// <param name="translatorToken">The translator token.</param>
        protected abstract OnlineMessage InitWrite(T value, out object translatorToken);
        /// <summary>
        /// Called by the derived object to interpret the write result
        /// </summary>
        /// <param name="response">The response.</param>
        /// <param name="writtenValue">The value written.</param>
        /// <param name="translatorToken">The translator token.</param>
        protected abstract Result InterpretWrite(OnlineResponseMessage response, T writtenValue, object translatorToken);
        /// <summary>
        /// Initializes a new instance of the <see cref="ItemWriteTranslator&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="connection">The connection.</param>
        public ItemWriteTranslator(IWritableData<T> owner, IConnection connection)
            : base(owner, connection)
        {
        }
        /// <summary>
        /// Respond to the write.
        /// </summary>
        /// <param name="response">The response.</param>
        private void WriteHandler(OnlineResponseMessage response)
        {
            // The user token is the WriteCallbackData built in BeginWrite.
            WriteCallbackData dat = response.UserToken as WriteCallbackData;
            Result result = response.Result;
            // The cast runs before the try block, so a failure here skips the callback.
            T writtenValue = (T)dat.WrittenValue;
            try
            {
                // The transport result is replaced by the derived class's verdict on the reply.
                result = this.InterpretWrite(response, writtenValue, dat.TranslatorToken);
            }
            catch (Exception ex)
            {
                result = ex.GetAsResult();
            }
            finally
            {
                // Called on every path within the try so each write gets exactly one completion.
                dat.ClientCallback(new Response(dat.ClientToken, result, response.ReceiveTimeStamp));
            }
        }
        /// <summary>
        /// Signifies the begining of a write of one or more of the <see cref="Datum{T}"/>s which 
        /// this class handles.
        /// </summary>
        /// <param name="value">The value to write</param>
        /// <param name="userToken">A usertoken to be used by the calling class.</param>
        /// <param name="callback">The callback taken to call the user upon completion of the write.</param>
        public void BeginWrite(T value, object userToken, Action<Response> callback)
        {
            // A callback is required; each write reports completion only through it.
            if (callback.IsNull())
            {
                throw new ArgumentNullException("callback", "callback must be used so that UpdatedDataSet can be disposed");
            }
            OnlineMessage msg;
            WriteCallbackData dat;
            try
            {
                object token;
                msg = this.InitWrite(value, out token);
                dat = new WriteCallbackData(value, userToken, token, callback);
            }
            catch (Exception ex)
            {
                // As with reads, setup errors come back asynchronously rather than being thrown.
                ThreadInvoker.BeginInvoke(callback, new Response(userToken, ex.GetAsResult(), DateTime.UtcNow));
                return;
            }
            //now send the message on the correct thread
            Connection.SendIfValid(msg, dat, this.WriteHandler);     
        }
    }
}
