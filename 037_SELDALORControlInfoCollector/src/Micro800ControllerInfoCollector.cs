/*
 * Discovers controller plug-ins with MEF and exposes what they provide. The constructor composes
 * this instance from assemblies in each immediate subfolder of ControllerToLoad under the install
 * path, filling the two ImportMany fields. GetControllerInfo and GetControllerImage then ask each
 * plug-in for one key and value and gather the results into dictionaries. Without an install path
 * no composition happens, the fields stay null and both methods return null.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using SELDALOR.Micro800.ControllerInfoProviderBase;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using ComposablePartCatalog = System.ComponentModel.Composition.Primitives.ComposablePartCatalog;
using Hosting = System.ComponentModel.Composition.Hosting;

namespace SELDALOR.ControlInfoCollector
{
  public class Micro800ControllerInfoCollector
  {
    [System.ComponentModel.Composition.ImportMany(typeof(IControllerInfoProvider))]
    private IEnumerable<System.Lazy<IControllerInfoProvider>> infoProviders;

    [System.ComponentModel.Composition.ImportMany(typeof(IControllerImageProvider))]
    private IEnumerable<System.Lazy<IControllerImageProvider>> imageProviders;

    public Micro800ControllerInfoCollector()
    {
      Compose();
    }

    public Dictionary<string, XElement> GetControllerInfo()
    {
      if (infoProviders == null)
      {
        return null;
      }

      // Reading Lazy.Value creates each plug-in instance on first access.
      var collectorXElements = infoProviders.Select(controllerInfoProvider => controllerInfoProvider.Value.GetControllerInfo());
      // Each plug-in contributes one pair, and ToDictionary throws ArgumentException if two
      // plug-ins return the same key.
      var infoDictionary = collectorXElements.ToDictionary(kmp => kmp.Key, kmp => kmp.Value);
      return infoDictionary;
    }

    public Dictionary<string, Image> GetControllerImage()
    {
      if (imageProviders == null)
      {
        return null;
      }

      var collectorControllerImages = imageProviders.Select(controllerImageProvider => controllerImageProvider.Value.GetControllerImage());
      var imagesDictionary = collectorControllerImages.ToDictionary(kmp => kmp.Key, kmp => kmp.Value);
      return imagesDictionary;
    }

    private void Compose()
    {
      // When the ControllerToLoad folder does not exist, this catalog stays empty. Composition
      // still runs, so the import fields become empty collections rather than null.
      Hosting::AggregateCatalog catalog = new Hosting::AggregateCatalog();

      string controllerDlls = this.GetControllerToLoadPath();
      if (string.IsNullOrWhiteSpace(controllerDlls))
      {
        return;
      }

      // Scan the directories for any additional ControllerInfoCollector DLLs that we would like to load.
      if (Directory.Exists(controllerDlls))
      {
        // Only immediate subfolders are cataloged, each as its own DirectoryCatalog; DLLs placed
        // directly in ControllerToLoad are not scanned.
        string[] subFolders = Directory.GetDirectories(controllerDlls);
        foreach (string folder in subFolders)
        {
          catalog.Catalogs.Add(new Hosting::DirectoryCatalog(folder));
        }
      }

      // Create the container with the discovered controller load locations.
      Hosting::CompositionContainer container = new Hosting::CompositionContainer(catalog);

      // Compose the parts
      container.ComposeParts(this);
    }

    private string GetControllerToLoadPath()
    {
      string ccwInstallPath = CcwInstallUtility.GetCcwInstallPath();
      if (!string.IsNullOrWhiteSpace(ccwInstallPath))
      {
        return Path.Combine(ccwInstallPath, "ControllerToLoad");
      }

      return string.Empty;
    }
  }
}
