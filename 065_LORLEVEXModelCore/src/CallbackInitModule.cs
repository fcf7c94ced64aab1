/*
 * Wraps a delegate as a module initialization step: Initialize hands the module and task token to
 * InitializeCallback, which does nothing by default.
 */
using System;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core
{
  public class CallbackInitModule : IInitializeModule
  {
    public Action<IModule, TaskToken> InitializeCallback { get; set; }

    public CallbackInitModule()
    {
      InitializeCallback = (a,b)=>{};
    }

    public void Initialize(IModule toInitialize, TaskToken token)
    {
      InitializeCallback(toInitialize, token);
    }
  }
}
