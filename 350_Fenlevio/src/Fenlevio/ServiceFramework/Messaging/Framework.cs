using System;
using System.Reflection;
using System.IO;
using System.Collections.Generic;

namespace Fenlevio.ServiceFramework.Messaging
{
  /// <summary>
  /// Process-wide entry point that lazily loads rasf-dotnet-impl.dll from the folder of this
  /// assembly and creates client proxies through it.
  /// </summary>
  public class Framework
  {
    #region Public API
    
    /// <summary>
    /// Retrieve the singleton instance of Framework. 
    /// </summary>
    public static Framework instance()
    {
      return _instance;
    }

    public static void SetConfigurationFile(string configurationFile)
    {
      // Locks on the singleton, the same monitor initializeFrameworkImpl takes through lock(this),
      // so the configuration file cannot change while the implementation is loading.
      lock (_instance)
      {
        if (_instance.frameworkImpl == null)
        {
          _instance.kernelConfigFile = configurationFile;
        }
        else
        {
          throw new MessagingException("SetConfigurationFile called too late, after dotnet service framework has been initialized.");
        }
      }
    }
    
    /// <summary>
    /// Shut down the framework and clean up all rasf-dotnet resouces. It can be called only once, any
    /// subsequent calls will be a no-op. To use the framework again, a call to SetConfigurationFile
    /// followed by Framework.instance() must be made before using rasf-dotnet.
    /// </summary>
    public static void Shutdown()
    {
      lock(_instance)
      {
        if (_instance.frameworkImpl != null)
        {
          _instance.frameworkImpl.ShutdownFramework();
          // Clearing the reference lets the next initializeProxy load a fresh implementation using
          // the configuration file set in between.
          _instance.frameworkImpl = null;
        }
      }
    }
    
    #endregion

    public Framework() { }

    private static Framework _instance = new Framework();

    private IServiceFrameworkImpl frameworkImpl;

    private bool loadFailed;
    
    private String kernelConfigFile;
    
    /// <summary>
    /// Initialize rasf-dotnet-impl
    /// </summary>
    private void initializeFrameworkImpl()
    {
      lock (this)
      {
        // A failed load is sticky: later calls fail at once without retrying, and Shutdown does
        // not reset this flag.
        if (loadFailed)
        {
          throw new MessagingException("Failed to load rasf-dotnet-impl.dll");
        }

        // rasf-dotnet-impl support should be lazily initialized. Doing it late, also allows the
        // client application to specify its own policy for discovering rasf-dotnet-impl or other
        // settings.
        if (frameworkImpl == null)
        {
          string location = Assembly.GetExecutingAssembly().Location;
          if (string.IsNullOrEmpty(location))
          {
            throw new MessagingException("Failed to determine the folder from which rasf-dotnet.dll was loaded.");
          }
          try
          {
            FileInfo file = new FileInfo(location);
            // Only the folder is kept; the implementation DLL must sit beside rasf-dotnet.dll.
            location = file.Directory.FullName;
            if (Loggers.startup.IsInfoEnabled) Loggers.startup.InfoFormat("rasf-dotnet.dll was loaded from {0}", location);
          }
          catch (Exception err)
          {
            throw new MessagingException("Failed to determine the folder from which rasf-dotnet.dll was loaded.", err);
          }
          if (String.IsNullOrEmpty(kernelConfigFile))
          {
        	// With no configuration file set, the relative name kernelconf.xml is passed on,
        	// resolved by the implementation rather than against the DLL folder.
        	kernelConfigFile = "kernelconf.xml";
          }
          if(Loggers.startup.IsInfoEnabled)
          {
          	Loggers.startup.InfoFormat("Kernel Configuration File used: {0}.", kernelConfigFile);
          }
          string implPath = location + "\\rasf-dotnet-impl.dll";
          try
          {
            object[] args = {kernelConfigFile};
            // Constructs the implementation type by name with the configuration file as its single
            // constructor argument, so that type must expose a public constructor taking one
            // string.
            frameworkImpl = (IServiceFrameworkImpl)Assembly.LoadFrom(implPath).CreateInstance("Fenlevio.ServiceFramework.Messaging.FrameworkImpl", true, BindingFlags.CreateInstance, null, args, null, null);
          }
          catch (Exception err)
          {
            // Set before logging and rethrowing so that every later call reports the failure
            // instead of loading again.
            loadFailed = true;
            if (Loggers.startup.IsFatalEnabled) Loggers.startup.FatalFormat("Failed to load {0}: {1}", implPath, err.Message);
            throw new MessagingException("Failed to load rasf-dotnet-impl.dll: " + err.Message, err);
          }
        }
      }
    }
    
    
    public void initializeProxy(ClientProxy clientProxy, String serviceID, ServiceMethod[] methods, Dictionary<string, object> options)
    {
      // The first proxy created triggers the load, so a failure to find or load the implementation
      // shows up here.
      initializeFrameworkImpl();
      clientProxy.clientProxyImpl = frameworkImpl.CreateClientProxy(clientProxy, serviceID, methods, options);
    }
  }
}
