using System;
using System.Collections.Generic;
using Google.ProtocolBuffers;

namespace Fenlevio.ServiceFramework.Messaging
{
  /// <summary>
  /// What Framework needs from the implementation it loads from rasf-dotnet-impl.dll (the type
  /// Fenlevio.ServiceFramework.Messaging.FrameworkImpl, built with the kernel configuration file).
  /// </summary>
  public interface IServiceFrameworkImpl
  {
    /// <summary>
    /// Creates the implementation behind a client proxy of the service serviceID; the options are
    /// the map of ProxyOptions.
    /// </summary>
    IClientProxyImpl CreateClientProxy(ClientProxy clientProxy, string serviceID, ServiceMethod[] methods, Dictionary<string, object> options);

    void ShutdownFramework();
  }

  /// <summary>
  /// The implementation behind ClientProxy, which forwards every call to it. Operation indexes are
  /// those of the ServiceMethod array the proxy was created with.
  /// </summary>
  public interface IClientProxyImpl
  {
    void close();

    void open(IServiceFrameworkImpl framework, ServiceMethod[] methods, string serviceID);

    Response invokeAsyncRaw(int operationIndex, IMessage requestMessage, RawResponseHandler handler);

    FutureResponse<T> invokeAsync<T>(int operationIndex, IMessage requestMessage, ResponseHandler<T> handler) where T : IMessage;

    void invokeOneway(int operationIndex, IMessage requestMessage);

    /// <summary>Exactly one of the two handlers is set: the typed one or the raw one.</summary>
    void AddEventHandler<T>(int operationIndex, EventHandler<T> eventHandler, RawEventHandler rawEventHandler) where T : IMessage;

    void RemoveEventHandler(int operationIndex);

    void SetSessionSecurityToken(byte[] token);
  }
}
