using System.Collections.Generic;
using System.Xml.Linq;

namespace SELDALOR.Micro800.ControllerInfoProviderBase
{
  /// <summary>
  /// A controller plug-in's catalogue entry, exported through MEF from a ControllerToLoad subfolder;
  /// the key is the plug-in key that the merge keys its entries by.
  /// </summary>
  public interface IControllerInfoProvider
  {
    KeyValuePair<string, XElement> GetControllerInfo();
  }
}
