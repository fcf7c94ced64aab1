// Stand-in for rasf-dotnet-impl.dll, the service framework's kernel that Framework (rasf-dotnet)
// loads from its own folder, together with the services the kernel reaches. The services run in
// this process: each call's request message is encoded, handed on a pool thread to the service
// named by the proxy's service ID, and the encoded answer is decoded with the operation's message
// prototype. A service that fails answers with a fault, which the operation's exception factory
// turns into its exception. The kernel configuration file is not read: there is no kernel to set.
using System;
using System.Collections.Generic;
using System.Threading;
using Google.ProtocolBuffers;

namespace Fenlevio.ServiceFramework.Messaging
{
  public class FrameworkImpl : IServiceFrameworkImpl
  {
    /// <summary>The hosted services by service ID: each takes an operation name and a request body.</summary>
    private static readonly Dictionary<string, Func<string, ByteString, ByteString>> services =
        new Dictionary<string, Func<string, ByteString, ByteString>>
        {
          { ResourceServiceStandIn.ServiceID, ResourceServiceStandIn.Invoke }
        };

    private readonly List<ClientProxyImpl> proxies = new List<ClientProxyImpl>();

    public FrameworkImpl(string kernelConfigFile)
    {
      if (Loggers.startup.IsInfoEnabled) Loggers.startup.InfoFormat("Stand-in kernel started; {0} is not read.", kernelConfigFile);
    }

    public IClientProxyImpl CreateClientProxy(ClientProxy clientProxy, string serviceID, ServiceMethod[] methods, Dictionary<string, object> options)
    {
      ClientProxyImpl proxy = new ClientProxyImpl(options);
      proxy.open(this, methods, serviceID);
      lock (proxies)
      {
        proxies.Add(proxy);
      }
      return proxy;
    }

    /// <summary>Ends the session of every proxy still open.</summary>
    public void ShutdownFramework()
    {
      lock (proxies)
      {
        foreach (ClientProxyImpl proxy in proxies)
        {
          proxy.close();
        }
        proxies.Clear();
      }
    }

    internal static Func<string, ByteString, ByteString> FindService(string serviceID)
    {
      Func<string, ByteString, ByteString> service;
      if (serviceID == null || !services.TryGetValue(serviceID, out service))
      {
        throw new MessagingException("Service '" + serviceID + "' is not available.");
      }
      return service;
    }
  }

  /// <summary>Thrown by a hosted service to answer with a fault.</summary>
  public class ServiceFault : Exception
  {
    public ServiceFault(string message) : base(message)
    {
    }
  }

  internal class ClientProxyImpl : IClientProxyImpl
  {
    private readonly Dictionary<string, object> options;
    private readonly Dictionary<int, Delegate> eventHandlers = new Dictionary<int, Delegate>();
    private Func<string, ByteString, ByteString> service;
    private ServiceMethod[] methods;
    private string serviceID;

    internal ClientProxyImpl(Dictionary<string, object> options)
    {
      this.options = options ?? new Dictionary<string, object>();
    }

    public void open(IServiceFrameworkImpl framework, ServiceMethod[] methods, string serviceID)
    {
      service = FrameworkImpl.FindService(serviceID);
      this.methods = methods;
      this.serviceID = serviceID;
      if (Loggers.sessions.IsInfoEnabled) Loggers.sessions.InfoFormat("Session opened with {0}.", serviceID);
    }

    /// <summary>Ends the session; the session-terminated handler of the options hears of it.</summary>
    public void close()
    {
      if (service == null)
      {
        return;
      }
      service = null;
      if (Loggers.sessions.IsInfoEnabled) Loggers.sessions.InfoFormat("Session closed with {0}.", serviceID);
      object handler;
      if (options.TryGetValue("session_terminated_event_handler", out handler))
      {
        ((SessionTerminatedCallback)handler)(serviceID);
      }
    }

    public Response invokeAsyncRaw(int operationIndex, IMessage requestMessage, RawResponseHandler handler)
    {
      Response response = new Response();
      Dispatch(operationIndex, requestMessage, response, () => { if (handler != null) handler(response); });
      return response;
    }

    public FutureResponse<T> invokeAsync<T>(int operationIndex, IMessage requestMessage, ResponseHandler<T> handler) where T : IMessage
    {
      IMessage prototype = Method(operationIndex).messagePrototype;
      FutureResponse<T> response = new FutureResponse<T>(body => (T)prototype.WeakCreateBuilderForType().WeakMergeFrom(body).WeakBuild());
      Dispatch(operationIndex, requestMessage, response, () => { if (handler != null) handler(response); });
      return response;
    }

    public void invokeOneway(int operationIndex, IMessage requestMessage)
    {
      Dispatch(operationIndex, requestMessage, new Response(), () => { });
    }

    /// <summary>The hosted services raise no events, so the handlers are only kept.</summary>
    public void AddEventHandler<T>(int operationIndex, EventHandler<T> eventHandler, RawEventHandler rawEventHandler) where T : IMessage
    {
      lock (eventHandlers)
      {
        eventHandlers[operationIndex] = (Delegate)eventHandler ?? rawEventHandler;
      }
    }

    public void RemoveEventHandler(int operationIndex)
    {
      lock (eventHandlers)
      {
        eventHandlers.Remove(operationIndex);
      }
    }

    /// <summary>The hosted services check no session token.</summary>
    public void SetSessionSecurityToken(byte[] token)
    {
    }

    private ServiceMethod Method(int operationIndex)
    {
      if (methods == null || operationIndex < 0 || operationIndex >= methods.Length)
      {
        throw new MessagingException("No operation with index " + operationIndex + " on " + serviceID + ".");
      }
      return methods[operationIndex];
    }

    private void Dispatch(int operationIndex, IMessage requestMessage, Response response, Action completed)
    {
      Func<string, ByteString, ByteString> target = service;
      if (target == null)
      {
        throw new MessagingException("The session with " + serviceID + " is closed.");
      }
      ServiceMethod method = Method(operationIndex);
      ByteString request = requestMessage.ToByteString();
      if (Loggers.messages.IsDebugEnabled) Loggers.messages.DebugFormat("{0}.{1}: {2} bytes sent.", serviceID, method.name, request.Length);
      ThreadPool.QueueUserWorkItem(state =>
      {
        try
        {
          response.Complete(target(method.name, request), null);
        }
        catch (ServiceFault fault)
        {
          MessagingException error = method.exceptionFactory != null
              ? method.exceptionFactory(ByteString.Empty, fault.Message)
              : new MessagingException(fault.Message);
          response.Complete(null, error);
        }
        catch (Exception err)
        {
          response.Complete(null, new MessagingException(method.name + " failed: " + err.Message, err));
        }
        completed();
      });
    }
  }
}
