using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace SELDALOR.ControlInfoCollector
{
  public class ControllerImageManager
  {
    /// <summary>
    /// Built once by the static constructor, so plug-in images are loaded only on first use; null
    /// when no image providers were composed.
    /// </summary>
    private static readonly Dictionary<string, Image> ImageProvider;

    static ControllerImageManager()
    {
      var collector = new Micro800ControllerInfoCollector();
      ImageProvider = collector.GetControllerImage();
    }

    public static Image GetControllerImage(string imageName)
    {
      if (ImageProvider == null)
      {
        return null;
      }

      // this loop is made instead of always using _imageProvider[imageName], because for comparsion TwoControllerMicro850Ethernet Controller with 2080-LC50-48QWB in ImageName xml
      // the casing was different and current method comdsnot return the image
      foreach (var image in ImageProvider.Where(image => image.Key.Equals(imageName, System.StringComparison.CurrentCultureIgnoreCase)))
      {
        return image.Value;
      }

      return null;
    }
  }
}
