/*
 * Answers queries over the controller XML gathered from plug-ins, held as a dictionary from
 * plug-in key to that plug-in's root element. Most queries return at most one element per plug-in:
 * the first match of a child name found under a section name. The CIP object and unsupported
 * feature queries instead return every match, grouped by plug-in key. A null dictionary, or an
 * exception while searching, yields an empty list or the list as it stood rather than an error, so
 * callers can iterate the result without checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SELDALOR.ControlInfoCollector
{
  public class ControllerInfoProvider : IInfoProvider
  {
    /// <summary>
    /// May be null when no plug-ins were composed; every query checks for that before searching.
    /// </summary>
    private readonly Dictionary<string, XElement> controllerInfoElement;

    public ControllerInfoProvider(Dictionary<string, XElement> controllerInfoElement)
    {
      this.controllerInfoElement = controllerInfoElement;
    }

    public IEnumerable<XElement> GetControllersDetailInfo()
    {
      return GetNodeElementsInfo(CollectorConstants.ControllerDetailInfoNodeName, CollectorConstants.ControllerNodeName);
    }

    public IEnumerable<XElement> GetControllersMotionInfo()
    {
      return GetNodeElementsInfo(CollectorConstants.MotionInfoNodeName, CollectorConstants.MotionNodeName);
    }

    public IEnumerable<XElement> GetDeviceImageMapInfo()
    {
      return GetNodeElementsInfo(CollectorConstants.ControllerImageNodeName, CollectorConstants.DeviceImageMapNodeName);
    }

    public IEnumerable<XElement> GetImageOverlayRegionsInfo()
    {
      return GetNodeElementsInfo(CollectorConstants.ControllerImageNodeName, CollectorConstants.ImageOverlayRegionsNodeName);
    }

    /// <summary>
    /// Takes the first childNodeName under nodeName from each plug-in; a plug-in that lacks one
    /// is skipped.
    /// </summary>
    private IEnumerable<XElement> GetNodeElementsInfo(string nodeName, string childNodeName)
    {
      List<XElement> controllerInfoList = new List<XElement>();
      if (controllerInfoElement != null)
      {
        try
        {
          // Descendants searches at any depth, so the first child found in document order is
          // taken. For a plug-in with two ControllerDescription sections, that is the first Device
          // under the first section that has one. Plug-ins with no match produce null and are
          // filtered out.
          controllerInfoList.AddRange(controllerInfoElement.Values.Select(value => value.Descendants(nodeName).Descendants(childNodeName).FirstOrDefault()).Where(element => element != null));
        }
        catch (Exception)
        {
          return controllerInfoList;
        }
      }

      return controllerInfoList;
    }

    private IEnumerable<XElement> GetNodeElementChildInfo(string uniqueKey, string nodeName, string childNodeName)
    {
      List<XElement> controllerInfoList = new List<XElement>();
      if (controllerInfoElement != null && controllerInfoElement.ContainsKey(uniqueKey))
      {
        try
        {
          XElement xmlElement = controllerInfoElement[uniqueKey];
          // Unlike the per-plug-in queries above, every matching child is kept, not just the
          // first.
          controllerInfoList.AddRange(xmlElement.Descendants(nodeName).Descendants(childNodeName));
        }
        catch
        {
          // ignored
        }
      }

      return controllerInfoList;
    }

    private Dictionary<string, IEnumerable<XElement>> GetChildNodesInfoDictionary(string nodeName, string childNodeName)
    {
      Dictionary<string, IEnumerable<XElement>> childNodesInfoDictionary = new Dictionary<string, IEnumerable<XElement>>();
      if (controllerInfoElement == null)
      {
        return childNodesInfoDictionary;
      }

      foreach (var keyValuePair in controllerInfoElement)
      {
        if (!childNodesInfoDictionary.ContainsKey(keyValuePair.Key))
        {
          // Every plug-in key appears in the result; a plug-in without the section maps to an
          // empty list.
          childNodesInfoDictionary.Add(keyValuePair.Key, GetNodeElementChildInfo(keyValuePair.Key, nodeName, childNodeName));
        }
      }

      return childNodesInfoDictionary;
    }

    public IEnumerable<XElement> GetTargetInfo()
    {
      // Picks the first Targets section per plug-in, then the first Target inside it. A Targets
      // section with no Target yields a null entry, which callers must skip.
      return GetNodeElementsInfo(CollectorConstants.ControllerChangeInfoNodeName, CollectorConstants.TargetsNodeName).Select(element => element.Descendants(CollectorConstants.TargetNodeName).FirstOrDefault()).ToList();
    }

    public IEnumerable<XElement> GetFeatureGroupInfo()
    {
      return GetNodeElementsInfo(CollectorConstants.ControllerChangeInfoNodeName, CollectorConstants.FeatureGroupsNodeName).Select(element => element.Descendants(CollectorConstants.FeatureGroupNodeName).FirstOrDefault()).ToList();
    }

    public IEnumerable<XElement> GetTargetGroupInfo()
    {
      // The TargetGroup itself is returned with its nested Target elements, so the merge can
      // either add it whole or copy its Targets into a matching existing group.
      return GetNodeElementsInfo(CollectorConstants.ControllerChangeInfoNodeName, CollectorConstants.TargetGroupNodeName);
    }

    public IEnumerable<XElement> GetControllerDescriptionInfo()
    {
      return GetNodeElementsInfo(CollectorConstants.ControllerDescriptionNodeName, CollectorConstants.DeviceNodeName);
    }

    public IEnumerable<XElement> GetIOObjectEmbeddedMappingInfo()
    {
      return GetNodeElementsInfo(CollectorConstants.IOObjectEmbeddedMappingNodeName, CollectorConstants.ControllerNodeName);
    }

    public Dictionary<string, IEnumerable<XElement>> GetSupportedCipObjectInfo()
    {
      return GetChildNodesInfoDictionary(CollectorConstants.SupportedCipObjects, CollectorConstants.CipObject);
    }

    public Dictionary<string, IEnumerable<XElement>> GetUnsupportedFeatureInfo()
    {
      return GetChildNodesInfoDictionary(CollectorConstants.UnsupportedFeatures, CollectorConstants.UnsupportedFeature);
    }
  }
}
