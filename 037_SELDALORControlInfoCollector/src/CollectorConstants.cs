/*
 * Element and attribute names shared by the provider and merge classes. They are used to find
 * sections in the plug-in controller XML and to find where those sections go in the target
 * documents. Lookups through LINQ to XML and XmlNode match names exactly, so each value must keep
 * the casing it has in the XML.
 */
namespace SELDALOR.ControlInfoCollector
{
  public static class CollectorConstants
  {
    public const string ControllerDetailInfoNodeName = "ControllerDetailInfo";
    public const string ControllerNodeName = "Controller";
    public const string ControllersNodeName = "Controllers";
    public const string MotionInfoNodeName = "MotionInfo";
    public const string MotionNodeName = "Motion";
    public const string ControllerImageNodeName = "ControllerImage";
    public const string DeviceImageMapNodeName = "DeviceImageMap";
    public const string DeviceImageMapsNodeName = "DeviceImageMaps";
    public const string ImageOverlayRegionsNodeName = "ImageOverlayRegions";
    public const string ControllerChangeInfoNodeName = "ControllerChangeInfo";
    public const string TargetsNodeName = "Targets";
    public const string TargetNodeName = "Target";
    public const string TargetGroupNodeName = "TargetGroup";
    public const string TargetGroupsNodeName = "TargetGroups";
    public const string FeatureGroupsNodeName = "FeatureGroups";
    public const string FeatureGroupNodeName = "FeatureGroup";
    public const string ControllerDescriptionNodeName = "ControllerDescription";
    public const string DeviceNodeName = "Device";
    public const string DevicesNodeName = "Devices";
    public const string IOObjectEmbeddedMappingNodeName = "IOObjectEmbeddedMapping";
    /// <summary>
    /// These are element names, not attribute names, despite lacking the NodeName suffix. Each list
    /// parent is paired with its child entry name when lists are collected per plug-in.
    /// </summary>
    public const string SupportedCipObjects = "SupportedCipObjects";
    public const string CipObject = "CipObject";
    public const string UnsupportedFeatures = "UnsupportedFeatures";
    public const string UnsupportedFeature = "UnsupportedFeature";

    // attribute
    public const string Name = "Name";
    public const string Id = "Id";
    /// <summary>
    /// Read as a child element with Element(), not as an attribute; when merged, its text is parsed
    /// as a comma-separated list of integers.
    /// </summary>
    public const string SupportedProjectVersion = "SupportedProjectVersion";
    public const string TypeCodeAttributeName = "TypeCode";
    public const string ImageAttributeName = "image";
    public const string UniqueKeyAttributName = "UniqueKey";
    public const string CatalogIDAttributeName = "catalogID";
  }
}
