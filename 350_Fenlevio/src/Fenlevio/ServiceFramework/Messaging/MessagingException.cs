using Google.ProtocolBuffers;
using System;

namespace Fenlevio.ServiceFramework.Messaging
{
  public class MessagingException : ApplicationException
  {
    public MessagingException(string message) : base(message)
    {
    }

    public MessagingException(string message, Exception innerException) : base(message, innerException)
    {
    }
  }

  /// <summary>
  /// The base class for service specific exceptions. It carries the fault message parsed from
  /// the body of the faulted response.
  /// </summary>
  /// <typeparam name="F">The type of the fault message.</typeparam>
  public class RpcFaultException<F> : MessagingException where F : IMessage
  {
    /// <summary>
    /// Gets the fault message.
    /// </summary>
    public F FaultMessage { get { return faultMessage; } }

    /// <summary>
    /// The fault body is parsed eagerly here, so a malformed body makes the constructor throw
    /// instead of producing this exception.
    /// </summary>
    protected RpcFaultException(ByteString messageBody, string errMessage, MessageParser<F> parser) : base(errMessage)
    {
      faultMessage = parser.Invoke(messageBody);
    }

    private readonly F faultMessage;
  }
}
