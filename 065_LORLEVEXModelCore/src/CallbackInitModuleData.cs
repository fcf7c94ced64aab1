/*
 * Wraps two delegates as a module data initialization step. GetInitRatio forwards to
 * GetInitRatioCallback, and the token that call hands out is what Initialize later passes on to
 * InitializeCallback. Both callbacks start as lambdas that do nothing.
 */
using System;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core
{
  /// <summary>
  /// An implementation of IInitializeModuleData that uses a delegate to do the initialization work.
  /// </summary>
  public class CallbackInitModuleData : IInitializeModuleData
  {
    public Action<Object, TaskToken, Object> InitializeCallback { get; set; }

    public GetInitRatioDel GetInitRatioCallback { get; set; }

    public CallbackInitModuleData()
    {
      InitializeCallback = (a,b,c)=>{};
      // The default reports a ratio of 0 and a null init token.
      GetInitRatioCallback = (object a, out object b)=>{b = null; return 0; };
    }

    public uint? GetInitRatio(IModuleData toInitialize, out object initToken)
    {
      return GetInitRatioCallback(toInitialize, out initToken);
    }

    public void Initialize(IModuleData toInitialize, TaskToken token, Object initToken)
    {
      InitializeCallback(toInitialize, token, initToken);
    }
  }
}
