using System;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.Core.UseComm
{
    /// <summary>
    /// Used to pass user data to the callback function during a write
    /// </summary>
    internal class WriteCallbackData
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
        public Action<Response> ClientCallback { get; private set; }
        /// <summary>
        /// Gets the translator token.
        /// </summary>
        /// <value>
        /// The translator token.
        /// </value>
        public object TranslatorToken { get; private set; }
        /// <summary>
        /// Gets the value of the write
        /// </summary>
        /// <value>
        /// The value written.
        /// </value>
        public object WrittenValue { get; private set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="WriteCallbackData"/> class.
        /// </summary>
        /// <param name="writtenValue">The value to be written</param>
        /// <param name="clientToken">A user token to be passed back to the client upon callback.</param>
        /// <param name="translatorToken">The token.</param>
        /// <param name="clientCallback">The callback take that will be called upon completion of the write.</param>
        public WriteCallbackData(object writtenValue, object clientToken, object translatorToken, Action<Response> clientCallback)
        {
            // Holds the value as object; WriteHandler casts it back to the translator's T.
            this.WrittenValue = writtenValue;
            this.ClientToken = clientToken;
            this.ClientCallback = clientCallback;
            this.TranslatorToken = translatorToken;
        }
    }
}
