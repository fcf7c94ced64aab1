/*
 * Reads the DefaultProjectPath setting through the base lookup, passing an empty-string fallback.
 */
using ZalveLia.Opc.ConfigurationInfo.DotNetUtil;

namespace ZalveLia.OPC.DA
{
  internal class Settings : BaseConfigSettings
  {
    public string DefaultProjectPath
    {
      get
      {
        return GetStringValue("DefaultProjectPath", string.Empty);
      }
    }
  }
}
