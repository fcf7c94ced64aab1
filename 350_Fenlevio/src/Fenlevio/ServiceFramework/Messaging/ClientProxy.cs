/*
 * Client-side facade whose public members all forward to the IClientProxyImpl in clientProxyImpl.
 * Framework.initializeProxy fills that field from the implementation it loads with
 * Assembly.LoadFrom, so it must run before any call here; until then each forward dereferences
 * null.
 */
using System;
using Google.ProtocolBuffers;

namespace Fenlevio.ServiceFramework.Messaging
{
  public class ClientProxy : Proxy
  {
    public void close()
    {
      clientProxyImpl.close();
    }

    public void open(IServiceFrameworkImpl framework, ServiceMethod[] methods, string serviceID)
    {
      clientProxyImpl.open(framework, methods, serviceID);
    }

    public Response invokeAsyncRaw(int operationIndex, IMessage requestMessage, RawResponseHandler handler)
    {
      return clientProxyImpl.invokeAsyncRaw(operationIndex, requestMessage, handler);
    }

    public FutureResponse<T> invokeAsync<T>(int operationIndex, IMessage requestMessage, ResponseHandler<T> handler)
        where T: IMessage
    {
      return clientProxyImpl.invokeAsync(operationIndex, requestMessage, handler);
    }

    public void invokeOneway(int operationIndex, IMessage requestMessage)
    {
      clientProxyImpl.invokeOneway(operationIndex, requestMessage);
    }

    public void AddRawEventHandler(int operationIndex, RawEventHandler eventHandler)
    {
      // Raw handlers go in the third argument with the typed slot null and IMessage as the type
      // argument; AddEventHandler below fills the typed slot instead.
      clientProxyImpl.AddEventHandler<IMessage>(operationIndex, null, eventHandler);
    }

    public void AddEventHandler<T>(int operationIndex, EventHandler<T> eventHandler) where T : IMessage
    {
      clientProxyImpl.AddEventHandler(operationIndex, eventHandler, null);
    }

    public void RemoveEventHandler(int operationIndex)
    {
      clientProxyImpl.RemoveEventHandler(operationIndex);
    }

    /// <summary>
    /// Write-only; the token cannot be read back through this class.
    /// </summary>
    public byte[] SessionSecurityToken
    {
      set
      {
        clientProxyImpl.SetSessionSecurityToken(value);
      }
    }

    /// <summary>
    /// Internal so that Framework.initializeProxy can assign it.
    /// </summary>
    internal IClientProxyImpl clientProxyImpl;

  }
}
