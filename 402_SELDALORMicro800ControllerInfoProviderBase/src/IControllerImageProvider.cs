using System.Collections.Generic;
using System.Drawing;

namespace SELDALOR.Micro800.ControllerInfoProviderBase
{
  /// <summary>
  /// A controller plug-in's picture, exported through MEF; the key is the image name the catalogue uses.
  /// </summary>
  public interface IControllerImageProvider
  {
    KeyValuePair<string, Image> GetControllerImage();
  }
}
