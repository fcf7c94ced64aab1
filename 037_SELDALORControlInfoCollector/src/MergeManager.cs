/*
 * Merges controller data collected from plug-ins into several target documents: controller and
 * motion entries, device image maps and overlay regions, controller change info and embedded I/O
 * mappings. It also passes through the CIP object and unsupported feature lists. A single provider
 * is built once, in the static constructor, and shared by every method. Most merges find the
 * destination section with GetParentElement, skip plug-in entries that lack the key attribute, and
 * add an entry only if no direct child of that section already has the same key value. A missing
 * destination section makes them add nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace SELDALOR.ControlInfoCollector
{
  /// <summary>
  /// This file collects tdb info for controller, and merge those info into tdb file
  /// </summary>
  public class MergeManager
  {
    private static readonly IInfoProvider InfoProvider;

    /// <summary>
    /// Runs once before the first use of any member, and plug-in discovery happens here. If the
    /// collector returns null, the provider simply returns empty lists.
    /// </summary>
    static MergeManager()
    {
      var collector = new Micro800ControllerInfoCollector();
      var controllerInfo = collector.GetControllerInfo();
      InfoProvider = new ControllerInfoProvider(controllerInfo);
    }

    public static void MergeSuperTdb(XElement superTdbElement)
    {
      XElement controllersNode = GetParentElement(superTdbElement, CollectorConstants.ControllersNodeName);
      foreach (var element in InfoProvider.GetControllersDetailInfo())
      {
        var uniqueKeyAttr = element.Attribute(CollectorConstants.UniqueKeyAttributName);
        // The UniqueKey comparison ignores case and looks only at direct Controller children of
        // the first Controllers section.
        if (uniqueKeyAttr != null && !IsElementExist(controllersNode, CollectorConstants.ControllerNodeName, CollectorConstants.UniqueKeyAttributName, uniqueKeyAttr.Value))
        {
          // The plug-in element already has a parent, so LINQ to XML adds a copy and leaves the
          // plug-in's own tree unchanged.
          controllersNode.Add(element);
        }
      }

      XElement motionInfoNode = GetParentElement(superTdbElement, CollectorConstants.MotionInfoNodeName);
      foreach (var element in InfoProvider.GetControllersMotionInfo())
      {
        // Motion entries are keyed by the Target attribute instead of UniqueKey.
        var motionInfoNodeAttribute = element.Attribute("Target");
        if (motionInfoNodeAttribute != null && !IsElementExist(motionInfoNode, CollectorConstants.MotionNodeName, "Target", motionInfoNodeAttribute.Value))
        {
          motionInfoNode.Add(element);
        }
      }
    }

    public static void MergeDeviceImages(XElement deviceImgElement)
    {
      XElement deviceImageMapsNode = GetParentElement(deviceImgElement, CollectorConstants.DeviceImageMapsNodeName);
      foreach (var element in InfoProvider.GetDeviceImageMapInfo())
      {
        var catalogIdAttr = element.Attribute(CollectorConstants.CatalogIDAttributeName);
        if (catalogIdAttr != null && !IsElementExist(deviceImageMapsNode, CollectorConstants.DeviceImageMapNodeName, CollectorConstants.CatalogIDAttributeName, catalogIdAttr.Value))
        {
          deviceImageMapsNode.Add(element);
        }
      }

      MergeImageOverlayRegionsInfo(deviceImgElement);
    }

    private static void MergeImageOverlayRegionsInfo(XElement deviceImgElement)
    {
      foreach (var element in InfoProvider.GetImageOverlayRegionsInfo())
      {
        var imageAttribute = element.Attribute(CollectorConstants.ImageAttributeName);
        if (imageAttribute == null)
        {
          continue;
        }

        string value = imageAttribute.Value;
        // Overlay regions are checked and added as direct children of deviceImgElement itself, not
        // of a descendant section.
        if (!IsElementExist(deviceImgElement, CollectorConstants.ImageOverlayRegionsNodeName, CollectorConstants.ImageAttributeName, value))
        {
          deviceImgElement.Add(element);
        }
      }
    }

    public static void MergeControllerChangeInfo(XElement controllerChangeElement)
    {
      MergeFeatureGroupElement(controllerChangeElement);
      MergeTargetElement(controllerChangeElement);
      MergeTargetGroupElement(controllerChangeElement);
    }

    public static void MergeEmbeddedInfo(XmlDocument xmlDoc)
    {
      // On an XmlDocument this selects the root element only when it is named Controllers;
      // otherwise nothing is merged.
      var controllersNode = xmlDoc.SelectSingleNode(CollectorConstants.ControllersNodeName);
      foreach (var element in InfoProvider.GetIOObjectEmbeddedMappingInfo())
      {
        var ownerDoc = new XmlDocument();
        ownerDoc.Load(element.CreateReader());
        if (ownerDoc.DocumentElement != null)
        {
          var controllerChild = ownerDoc.FirstChild;
          if (controllersNode != null && controllerChild != null && controllersNode.OwnerDocument != null)
          {
            // Duplicates are detected by TypeCode with an exact, case-sensitive comparison, unlike
            // the case-insensitive checks in the other merges.
            if (IsExistChildNode(controllerChild, controllersNode))
            {
              // A plug-in entry whose TypeCode already exists is skipped; later plug-in entries
              // are still added.
              continue;
            }

            controllersNode.AppendChild(controllersNode.OwnerDocument.ImportNode(controllerChild, true));
          }
        }
      }
    }

    public static Dictionary<string, IEnumerable<XElement>> GetSupportedCipObjectInfo()
    {
      return InfoProvider.GetSupportedCipObjectInfo();
    }

    public static Dictionary<string, IEnumerable<XElement>> GetUnsupportedFeatureInfo()
    {
      return InfoProvider.GetUnsupportedFeatureInfo();
    }

    private static bool IsExistChildNode(XmlNode childNode, XmlNode parent)
    {
      // Attributes is null for non-element nodes such as comments or text, and such a node is
      // never treated as a duplicate.
      if (childNode.Attributes == null)
      {
        return false;
      }

      string typeCode = childNode.Attributes[CollectorConstants.TypeCodeAttributeName].Value;
      return parent.ChildNodes.Cast<XmlNode>().Any(node => node.Attributes != null && node.Attributes["TypeCode"].Value == typeCode);
    }

    private static void MergeFeatureGroupElement(XElement controllerChange)
    {
      var featureGroupsNode = GetParentElement(controllerChange, CollectorConstants.FeatureGroupsNodeName);
      foreach (var targetInfo in InfoProvider.GetFeatureGroupInfo())
      {
        if (targetInfo != null)
        {
          var attribute = targetInfo.Attribute(CollectorConstants.Name);
          if (attribute != null && !IsElementExist(featureGroupsNode, CollectorConstants.FeatureGroupNodeName, CollectorConstants.Name, attribute.Value))
          {
            featureGroupsNode.Add(targetInfo);
          }
        }
      }
    }

    private static void MergeTargetElement(XElement controllerChange)
    {
      var targetsNode = GetParentElement(controllerChange, CollectorConstants.TargetsNodeName);
      foreach (var targetInfo in InfoProvider.GetTargetInfo())
      {
        // GetTargetInfo can yield null entries for Targets sections with no Target, so the null
        // check comes before the attribute is read.
        var attribute = targetInfo == null ? null : targetInfo.Attribute(CollectorConstants.UniqueKeyAttributName);
        if (attribute != null && !IsElementExist(targetsNode, CollectorConstants.TargetNodeName, CollectorConstants.UniqueKeyAttributName, attribute.Value))
        {
          targetsNode.Add(targetInfo);
        }
      }
    }

    private static void MergeTargetGroupElement(XElement controllerChange)
    {
      var targetGroups = GetParentElement(controllerChange, CollectorConstants.TargetGroupsNodeName);
      if (targetGroups == null)
      {
        return;
      }

      foreach (var element in InfoProvider.GetTargetGroupInfo())
      {
        var targetInfoAttribute = element.Attribute(CollectorConstants.Name);
        if (targetInfoAttribute == null)
        {
          continue;
        }

        string targetInfoValue = targetInfoAttribute.Value;
        XElement xElement = null;
        // Existing groups are searched at any depth under TargetGroups and matched by Name
        // ignoring case; the first match wins.
        foreach (var childElement in targetGroups.Descendants(CollectorConstants.TargetGroupNodeName))
        {
          var childAttribute = childElement.Attribute(CollectorConstants.Name);
          if (childAttribute != null && string.Equals(childAttribute.Value, targetInfoValue, System.StringComparison.OrdinalIgnoreCase))
          {
            xElement = childElement;
            break;
          }
        }

        if (xElement != null)
        {
          var expression = element.Descendants(CollectorConstants.TargetNodeName);
          // Every Target inside the plug-in group is appended to the existing group as a copy,
          // because each one still belongs to the plug-in tree.
          xElement.Add(expression);
        }
        else
        {
          // A missing TargetGroups node is skipped above, like the other merges.
          targetGroups.Add(element);
        }
      }
    }

    private static XElement GetParentElement(XElement element, string nodeName)
    {
      // Searches at any depth and returns the first match in document order, or null when there is
      // none.
      return element.Descendants(nodeName).FirstOrDefault();
    }

    private static bool IsElementExist(XElement fileContent, string childNodeName, string attributeId, string attributeValue)
    {
      if (fileContent == null)
      {
        // Reporting a missing parent as a match makes callers skip the Add that would otherwise be
        // called on null.
        return true;
      }

      // Only direct children named childNodeName are examined, and values compare without regard
      // to case. For example, an existing Controller with UniqueKey "abc" blocks a plug-in one
      // with "ABC".
      return fileContent.Elements(childNodeName).Attributes(attributeId).Any(att => string.Equals(att.Value, attributeValue, System.StringComparison.OrdinalIgnoreCase));
    }
  }
}
