/*
 * Queries over plug-in controller XML used by the merge classes. Each list method returns elements
 * to copy into a target document; the two dictionary methods return element lists keyed by
 * plug-in.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace SELDALOR.ControlInfoCollector
{
  public interface IInfoProvider
  {
    IEnumerable<XElement> GetControllersDetailInfo();

    IEnumerable<XElement> GetControllersMotionInfo();

    IEnumerable<XElement> GetDeviceImageMapInfo();

    IEnumerable<XElement> GetImageOverlayRegionsInfo();

    IEnumerable<XElement> GetTargetInfo();

    IEnumerable<XElement> GetFeatureGroupInfo();

    IEnumerable<XElement> GetTargetGroupInfo();

    IEnumerable<XElement> GetControllerDescriptionInfo();

    IEnumerable<XElement> GetIOObjectEmbeddedMappingInfo();

    Dictionary<string, IEnumerable<XElement>> GetSupportedCipObjectInfo();

    Dictionary<string, IEnumerable<XElement>> GetUnsupportedFeatureInfo();
  }
}
