/*
 * Appends plug-in Device descriptions to the Devices node of a catalog detail document. The Device
 * entries from the provider are first folded so that each Id appears once, with the
 * SupportedProjectVersion lists of same-Id entries combined. Each surviving entry is then loaded
 * into a scratch XmlDocument and its top node is copied into the catalog document.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using SELDALOR.Logger;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities.AddDevice;

namespace SELDALOR.ControlInfoCollector
{
  public class MergeDetail : IMergeDetailBehavior
  {
    private readonly IInfoProvider infoProvider;

    public MergeDetail(IInfoProvider infoProvider)
    {
      this.infoProvider = infoProvider;
    }

    public void MergeDetailInfo(XmlElement catalogDetailElement)
    {
      Logger.Info("Start Merge Detail Info!");
      // Only a direct Devices child is selected; if it is missing, the loop still runs but nothing
      // is appended.
      var controllerParentNode = catalogDetailElement.SelectSingleNode(CollectorConstants.DevicesNodeName);
      foreach (var element in GetExtendedCatalogDetailElements())
      {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.Load(element.CreateReader());
        if (xmlDoc.DocumentElement != null)
        {
          var controllerChild = xmlDoc.FirstChild;
          if (controllerParentNode != null && controllerChild != null && controllerParentNode.OwnerDocument != null)
          {
            // ImportNode is needed because AppendChild rejects a node owned by another
            // XmlDocument; the deep import also copies all descendants.
            controllerParentNode.AppendChild(controllerParentNode.OwnerDocument.ImportNode(controllerChild, true));
          }
        }
      }
    }

    /// <summary>
    /// Gets the extended controller catalog details.
    /// catalogDetailElements merged only once, even if you have the same controllerDescription Id in ImportedController.xml and CIPConectionEditor.xml 
    /// ,but has different SupportedProjectVersion, those 2 controllers should be merged once, and merged the SupportedProjectVersion
    /// </summary>
    /// <returns>The extended catalog detail elements.</returns>
    private IEnumerable<XElement> GetExtendedCatalogDetailElements()
    {
      Logger.Info("Start Merge Extended Controller Catalog Detail Elements!");
      List<XElement> catalogDetailElements = new List<XElement>();
      foreach (var controllerDescriptionInfo in infoProvider.GetControllerDescriptionInfo())
      {
        bool controllerTypeIsExist = false;
        foreach (var element in catalogDetailElements)
        {
          var attribute = controllerDescriptionInfo.Attribute(CollectorConstants.Id);
          var detailAttribute = element.Attribute(CollectorConstants.Id);
          if (attribute == null || detailAttribute == null)
          {
              // An entry missing Id is never matched, so it is kept as an entry of its own.
              continue;
          }

          // Ids match regardless of case, so later entries with the same Id are folded into the
          // first one kept, which keeps its position in the list.
          if (detailAttribute.Value.Equals(attribute.Value, StringComparison.CurrentCultureIgnoreCase))
          {
            var supportedProjectVersion = controllerDescriptionInfo.Element(CollectorConstants.SupportedProjectVersion);
            var supportedProjectVersionNode = element.Element(CollectorConstants.SupportedProjectVersion);
            if (supportedProjectVersion == null || supportedProjectVersionNode == null)
            {
                // When either side lacks SupportedProjectVersion, the new entry is treated as
                // already present and dropped, with no version merge.
                controllerTypeIsExist = true;
                break;
            }

            // This edits the kept element in place, so the combined list is what gets appended
            // later.
            supportedProjectVersionNode.Value = MergeProjectVersion(supportedProjectVersionNode.Value, supportedProjectVersion.Value);
            controllerTypeIsExist = true;
            break;
          }
        }

        if (!controllerTypeIsExist)
        {
          catalogDetailElements.Add(controllerDescriptionInfo);
          Logger.Info("CatalogDetailElements Add merge xml for: " + controllerDescriptionInfo.Attribute(CollectorConstants.Id));
        }
      }

      Logger.Info("Merge Extended Controller Catalog Detail Elements Count " + catalogDetailElements.Count);
      return catalogDetailElements;
    }

    private string MergeProjectVersion(string existVersionList, string newVersion)
    {
      try
      {
        // For example, existing "3,1" and new "2" give "3,1,2", which is parsed to 3, 1, 2 and
        // sorted to "1,2,3". Duplicates are kept, so "1,2" and "2" give "1,2,2".
        List<int> existVersions = string.Format("{0},{1}", existVersionList, newVersion).Split(',').Select(int.Parse).ToList();
        existVersions.Sort();
        return string.Join(",", existVersions);   // make it compatible with current string formant, which is splitted by commo
      }
      catch (Exception)
      {
        // Any piece that is not an integer, including the empty piece produced by an empty
        // existing list, makes the whole merged value empty.
        return string.Empty;
      }
    }

    #region Logger

    private static CCWLogger logger;

    // <summary>Gets the logger.</summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static CCWLogger Logger
    {
      get
      {
        // Created on first use; GetCurrentMethod inside the getter reports MergeDetail as the
        // declaring type.
        return logger ?? (logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType));
      }
    }

    #endregion
  }
}
