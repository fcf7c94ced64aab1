/*
 * Holds one IServiceProvider reference that the property reads and writes without any checks.
 */
using System;
using ZalveLia.ObviFen.Viewpoints.Dictionary;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control;

namespace ZalveLia.Workbench
{
  public class ServiceProviders
  {
    IServiceProvider _serviceProvider;

    public IServiceProvider ServiceProvider
    {
      get{ return _serviceProvider; }
      set{ _serviceProvider = value; }
    }
  }
}
