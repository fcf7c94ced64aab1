namespace Fenlevio.ServiceFramework.Messaging
{
  /// <summary>
  /// Base of the proxies through which a program talks to a service.
  /// </summary>
  public abstract class Proxy
  {
  }
}
