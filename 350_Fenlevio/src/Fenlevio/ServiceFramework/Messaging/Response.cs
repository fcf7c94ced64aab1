using System;
using System.Threading;
using Google.ProtocolBuffers;

namespace Fenlevio.ServiceFramework.Messaging
{
  /// <summary>Called once the response of an invokeAsync call has arrived (or the call failed).</summary>
  public delegate void ResponseHandler<T>(FutureResponse<T> response) where T : IMessage;

  /// <summary>Called once the response of an invokeAsyncRaw call has arrived (or the call failed).</summary>
  public delegate void RawResponseHandler(Response response);

  /// <summary>Receives the undecoded body of an event that the service raised.</summary>
  public delegate void RawEventHandler(object sender, ByteString eventBody);

  /// <summary>Called when the session of a proxy with its service ends.</summary>
  public delegate void SessionTerminatedCallback(string serviceID);

  /// <summary>Turns the fault body of a failed operation into its service-specific exception.</summary>
  public delegate MessagingException ExceptionFactory(ByteString faultBody, string errMessage);

  /// <summary>Decodes a message body, as the generated ParseFrom methods do.</summary>
  public delegate F MessageParser<F>(ByteString messageBody) where F : IMessage;

  /// <summary>
  /// An operation call in progress. The framework implementation completes it once, with the
  /// response body or with the error of the call.
  /// </summary>
  public class Response
  {
    private readonly ManualResetEvent completed = new ManualResetEvent(false);
    private ByteString body;
    private Exception error;

    /// <summary>Waits for the response; a failed call throws its error here.</summary>
    public ByteString Body
    {
      get
      {
        completed.WaitOne();
        if (error != null)
        {
          throw error;
        }
        return body;
      }
    }

    public void Complete(ByteString responseBody, Exception callError)
    {
      body = responseBody;
      error = callError;
      completed.Set();
    }
  }

  /// <summary>A call whose response is decoded to the message type T.</summary>
  public class FutureResponse<T> : Response where T : IMessage
  {
    private readonly MessageParser<T> parser;

    public FutureResponse(MessageParser<T> parser)
    {
      this.parser = parser;
    }

    /// <summary>Waits for the response and decodes it; a failed call throws its error here.</summary>
    public T Get()
    {
      return parser(Body);
    }
  }
}
