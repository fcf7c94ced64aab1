using System;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.Core.UseComm
{
    /// <summary>
    /// Turns an item read into a device message and hands the result to the caller's callback.
    /// </summary>
    public abstract class ItemTranslator<T> : IReadable
    {
        /// <summary>
        /// Gets the connection.
        /// </summary>
        /// <value>
        /// The connection.
        /// </value>
        public IConnection Connection { get; private set; }
        /// <summary>
        /// Implemented by the derived class to create the read message
        /// </summary>
        /// <param name="translatorToken">The translator token.</param>
        /// <returns>The message to send.</returns>
        protected abstract OnlineMessage InitRead(out object translatorToken);
        /// <summary>
        /// Gets the owner.
        /// </summary>
        /// <value>
        /// The owner.
        /// </value>
        public IChangingData<T> Owner { get; private set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="ItemTranslator&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="connection">The connection.</param>
        public ItemTranslator(IChangingData<T> owner, IConnection connection)
        {
            // Owner may be null here; then reads still run and report, but no datum is stored.
            if(connection.IsNull())
            {
                throw new ArgumentNullException("connection");
            }
            this.Owner = owner;
            this.Connection = connection;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemTranslator&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public ItemTranslator(IChangingData<T> owner)
        {
            if (owner.IsNull())
            {
                throw new ArgumentNullException("owner");
            }
            this.Owner = owner;
            // Takes the connection from the owner's manager, so the owner must be non-null.
            this.Connection = owner.Manager.Connection;
        }

        /// <summary>
        /// Response to the read.
        /// </summary>
        /// <param name="response">The response.</param>
        private void ReadHandler(OnlineResponseMessage response)
        {
            // The user token is the CallbackData2 built in BeginRead.
            CallbackData2 dat = response.UserToken as CallbackData2;
            Result result = response.Result;
            T val = default(T);
            try
            {
                // The transport result is replaced by the interpreted one, so the derived class
                // decides whether a reply counts as success.
                result = this.InterpretRead(response, dat.TranslatorToken, out val);
                if (result.IsSuccess() && this.Owner.IsNotNull())
                {
                    // The datum is stamped with the reply's receive time, not the time the read
                    // was begun.
                    Datum<T> resultDatum = Owner.GetData(val, response.ReceiveTimeStamp);
                    Owner.SetData(resultDatum, dat.Updater);
                }
            }
            catch (Exception ex)
            {
                result = ex.GetAsResult();
            }
            finally
            {
                // The callback runs on every path, including failures, so the caller can always
                // dispose the updater.
                dat.ClientCallback(new Response<UpdatedDataSet>(dat.ClientToken, result, dat.Updater, response.ReceiveTimeStamp));
            }
        }
        /// <summary>
        /// Called by the derived class to implement the interpretation of the read
        /// </summary>
        /// <param name="response">The response.</param>
        /// <param name="translatorToken">The translator token.</param>
        /// <param name="value">The value.</param>
        protected abstract Result InterpretRead(OnlineResponseMessage response, object translatorToken, out T value);

        /// <summary>
        /// Begins reading one of more datums defined by the item.
        /// </summary>
        /// <param name="updater">The updater which receives the read data.</param>
        /// <param name="userToken">A user token passed back with the callback.</param>
        /// <param name="callback">The callback called upon completion of the read.</param>
        public void BeginRead(UpdatedDataSet updater, object userToken, Action<Response<UpdatedDataSet>> callback)
        {
            // Throws before anything is sent, since without a callback the updater would never be
            // released.
            if (callback.IsNull())
            {
                throw new ArgumentNullException("callback", "callback must be used so that UpdatedDataSet can be disposed");
            }
            OnlineMessage msg;
            CallbackData2 dat;
            try
            {
                object token;
                msg = this.InitRead(out token);
                dat = new CallbackData2(updater, userToken, token, callback);
            }
            catch (Exception ex)
            {
                // Setup failures are reported asynchronously through ThreadInvoker, so the
                // callback never runs inside the BeginRead call.
                ThreadInvoker.BeginInvoke(callback, new Response<UpdatedDataSet>(userToken, ex.GetAsResult(), updater, DateTime.UtcNow));
                return;
            }
            //now send the message on the correct thread
            Connection.SendIfValid(msg, dat, this.ReadHandler);
        }
    }
}
