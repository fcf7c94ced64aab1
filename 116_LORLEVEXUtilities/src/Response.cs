using System;
using System.Diagnostics;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Oasis message type base, holds a user token, an error info, and a time stamp of when the information was gathered
    /// </summary>
    /// This type represents "responses" from asynchronous calls, explicated with a user token and time stamp..
    [DebuggerStepThrough]
    public class Response : EventArgs
    {
        /// <summary>
        /// Gets a possible error info or null indicating success
        /// </summary>
        public virtual Result Result
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a user token, the purpose of which is that the consumer of the oasis response may provide any argument
        /// in the consumer call that is persisted to the response, to aid in identification of the response it receives.
        /// </summary>
        public object UserToken
        {
            get;
            set;
        }

        /// <summary>
        /// Timestamp for when the response was generated.
        /// </summary>
        public DateTime ReceiveTimeStamp
        {
            get;
            set;
        }

        /// <summary>
        /// Constructs an Oasis response from a user token, an error info and a time stamp.
        /// </summary>
        /// <param name="userToken">Object to identify a response uniquely as a result of a request</param>
        /// <param name="errorInfo">Errors generated that occurred while attempting to fulfill the request</param>
        /// <param name="receiveTimeStamp">Time data was returned</param>
        public Response(object userToken, Result errorInfo, DateTime receiveTimeStamp)
        {
            this.UserToken = userToken;
            // Null here means success, following the convention of GetSuccessResult.
            this.Result = errorInfo;
            this.ReceiveTimeStamp = receiveTimeStamp;
        }
    }

    /// <summary>
    /// Oasis Response type, with a user-token, an error info, and a response data field.
    /// A Response is returned asynchronously from a Consumer (typically from a background thread)
    /// in response to a Request
    /// </summary>
    [DebuggerStepThrough]
    public class Response<TData> : Response
    {
        /// <summary>
        /// Payload data.
        /// </summary>
        public TData Data
        {
            get;
            set;
        }

        /// <summary>
        /// Constructor for a success data response message received now
        /// </summary>
        public Response(TData responseData) : this(responseData, DateTime.UtcNow)
        {
        }

        /// <summary>
        /// Constructs a response received now from the request's token, its result and its data
        /// </summary>
        public Response(object userToken, Result errorInfo, TData responseData) : this(userToken, errorInfo, responseData, DateTime.UtcNow)
        {
        }

        /// <summary>
        /// Constructor for a success data response message
        /// </summary>
        public Response(TData responseData, DateTime receiveTimeStamp) : base(null, Result.GetSuccessResult(), receiveTimeStamp)
        {
            this.Data = responseData;
        }

        /// <summary>
        /// Constructor for a success data response message
        /// </summary>
        /// <param name="userToken">Object to identify a response uniquely as a result of a request</param>
        /// <param name="responseData">Response data</param>
        /// <param name="receiveTimeStamp">Time data was returned</param>
        public Response(object userToken, TData responseData, DateTime receiveTimeStamp) : base(userToken, Result.GetSuccessResult(), receiveTimeStamp)
        {
            this.Data = responseData;
        }

        /// <summary>
        /// Constructor for a data response message with an error info
        /// </summary>
        public Response(Result errorInfo)
            : base(null, errorInfo, DateTime.UtcNow)
        {
            // Error responses carry no payload, so Data is left at the default value.
            this.Data = default(TData);
        }

        /// <summary>
        /// Constructor for a data response message with an error info
        /// </summary>
        /// <param name="userToken">Object to identify a response uniquely as a result of a request</param>
        /// <param name="errorInfo">Errors generated that occurred while attempting to fulfill the request</param>
        public Response(object userToken, Result errorInfo)
            : base(userToken, errorInfo, DateTime.UtcNow)
        {
            this.Data = default(TData);
        }

        /// <summary>
        /// Constructor for an error response message
        /// </summary>
        /// <param name="e"></param>
        public Response(Exception e)
            : base(null, e.GetAsResult(), DateTime.UtcNow)
        {
            this.Data = default(TData);
        }

        /// <summary>
        /// Constructor for an error response message, with an associated user token
        /// </summary>
        /// <param name="userToken"></param>
        /// <param name="e"></param>
        public Response(object userToken, Exception e)
            : base(userToken, e.GetAsResult(), DateTime.UtcNow)
        {
        }

        /// <summary>
        /// Constructor for an error response message based on an error response
        /// </summary>
        /// <param name="message"></param>
        public Response(Response message)
            : base(message.UserToken, message.Result, message.ReceiveTimeStamp)
        {
            this.Data = default(TData);
        }

        /// <summary>
        /// Constructor for an error response message based on an error response
        /// </summary>
        public Response(Response message, TData successData)
            : base(message.UserToken, message.Result, message.ReceiveTimeStamp)
        {
            // The payload is kept only on success, so callers cannot read data alongside a
            // failure.
            if (message.Result.IsSuccess())
            {
                this.Data = successData;
            }
            else
            {
                this.Data = default(TData);
            }
        }

        /// <summary>
        /// Success ctor with null user token
        /// </summary>
        public Response() : base(null, Result.GetSuccessResult(), DateTime.UtcNow)
        {
            this.Data = default(TData);
        }


        /// <summary>
        /// Constructs a response from information
        /// </summary>
        /// <param name="userToken">Object to identify a response uniquely as a result of a request</param>
        /// <param name="errorInfo">Errors generated that occurred while attempting to fulfill the request</param>
        /// <param name="responseData">Response data</param>
        /// <param name="receiveTimeStamp">Time data was returned</param>
        public Response(object userToken, Result errorInfo, TData responseData, DateTime receiveTimeStamp)
            : base(userToken, errorInfo, receiveTimeStamp)
        {
            this.Data = responseData;
        }

        /// <summary>
        /// Constructs an Oasis response based off of this one, intended for "Changing
        /// the data type of" the Oasis response.
        /// </summary>
        /// <typeparam name="OtherData"></typeparam>
        public Response<OtherData> To<OtherData>() where OtherData : TData
        {
            // The cast can fail at runtime with InvalidCastException if Data is not actually an
            // OtherData.
            return new Response<OtherData>(this.UserToken, this.Result, (OtherData)this.Data, this.ReceiveTimeStamp);
        }

        /// <summary>
        /// Constructs an Oasis response based off of this one, intended for "Changing
        /// the data type of" the Oasis response.
        /// </summary>
        /// <typeparam name="OtherData"></typeparam>
        public Response<OtherData> To<OtherData>(Func<TData, OtherData> converter)
        {
            // The converter runs even when Result is a failure and Data is the default value; the
            // Result is passed on unchanged.
            return new Response<OtherData>(this.UserToken, this.Result, converter(this.Data), this.ReceiveTimeStamp);
        }
    }
}
