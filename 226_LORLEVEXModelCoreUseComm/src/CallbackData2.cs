using System;

using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.Core.UseComm
{
    /// <summary>
    /// Used to pass user data to the callback function during a read
    /// </summary>
    public class CallbackData2
    {
        /// <summary>
        /// Gets the client token.
        /// </summary>
        /// <value>
        /// The client token.
        /// </value>
        public object ClientToken { get; private set; }
        /// <summary>
        /// Gets the client callback.
        /// </summary>
        /// <value>
        /// The client callback.
        /// </value>
        public Action<Response<UpdatedDataSet>> ClientCallback { get; private set; }
        /// <summary>
        /// Gets the translator token.
        /// </summary>
        /// <value>
        /// The translator token.
        /// </value>
        public object TranslatorToken { get; private set; }
        /// <summary>
        /// Gets the updater.
        /// </summary>
        /// <value>
        /// The updater.
        /// </value>
        public UpdatedDataSet Updater { get; private set; }
        /// <summary>
        /// Gets the value of the write
        /// </summary>
        /// <value>
        /// The value written
        /// </value>
        public object WrittenValue { get; private set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="CallbackData2"/> class.
        /// </summary>
        /// <param name="updater">The updater.</param>
        /// <param name="clientToken">The client token.</param>
        /// <param name="translatorToken">The translator token.</param>
        /// <param name="clientCallback">The client callback.</param>
        public CallbackData2(UpdatedDataSet updater, object clientToken, object translatorToken, Action<Response<UpdatedDataSet>> clientCallback)
            : this(null, updater, clientToken, translatorToken, clientCallback)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="CallbackData2"/> class.
        /// </summary>
        /// <param name="writtenValue">The value written</param>
        /// <param name="updater">The updater.</param>
        /// <param name="clientToken">The client token.</param>
        /// <param name="translatorToken">The translator token.</param>
        /// <param name="clientCallback">The client callback.</param>
        public CallbackData2(object writtenValue, UpdatedDataSet updater, object clientToken, object translatorToken, Action<Response<UpdatedDataSet>> clientCallback)
        {
            // Reads pass a null written value through the shorter constructor; only writes fill
            // it.
            this.WrittenValue = writtenValue;
            this.ClientToken = clientToken;
            this.ClientCallback = clientCallback;
            this.TranslatorToken = translatorToken;
            this.Updater = updater;
        }
    }
}
