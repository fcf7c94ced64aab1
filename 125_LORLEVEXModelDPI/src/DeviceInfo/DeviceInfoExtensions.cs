/*
 * Builds a device's type string from its definition data and catalog data. The string is a
 * customization text, or else a family name, and may be followed by a configuration text. The
 * configuration text comes from the definition data unless the catalog supplies a default that
 * takes over. A singleton initialization step looks up a module's device-info data with
 * TryGetValue_NoInitialize and, when it is found, calls PreInitialize on it.
 */
using System.Text;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.AddIns;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
  //=========================================================================

  public static class DeviceInfoExtensions
  {
    //------------------------------------------------------------------------
    public static string GetTypeString(this IDpiDeviceInfoClass devInfo)
    {
      // The config text is left out when the node's utility reports several config codes for this
      // port's basic id.
      return GetTypeString(devInfo.DefinitionData, devInfo.CatalogData,
        (((IDpiModuleData)devInfo).Node.Utility.IdHasMultipleConfigCodes((((IDpiModuleData)devInfo).Port.BasicId)) == true));
    }

    //------------------------------------------------------------------------
    public static string GetTypeString(DeviceInfoDefinitionData defData, DeviceInfoCatalogData auxData, bool multipleConfigCodes)
    {

      StringBuilder typeStringBuilder = new StringBuilder();
      string temp;

      // A non-empty customization text, after trimming, is used instead of any family name.
      temp = defData.CustomizationText.TrimNullWhite();
      if (!string.IsNullOrEmpty(temp))
      {
        typeStringBuilder.Append(temp);
      }
      else if (!string.IsNullOrEmpty(defData.FamilyText))
      {
        // When the catalog gives a compatible family name, it replaces the definition's family
        // text.
        if (auxData.CompatibleFamilyName.IsNullOrEmpty())
        {
          typeStringBuilder.Append(defData.FamilyText.TrimNullWhite());
        }
        else
        {
          typeStringBuilder.Append(auxData.CompatibleFamilyName.TrimNullWhite());
        }
      }

      // With several config codes or several compatible types, only the name part is returned,
      // with no config text.
      if ((multipleConfigCodes == true) || (auxData.CompatibleTypes.Count > 1))
      {
        return typeStringBuilder.ToString();
      }

      temp = GetConfigTextString(defData, auxData);
      if (!string.IsNullOrEmpty(temp))
      {
        // The space goes in only between two parts, so "X" and "Y" give "X Y", while an empty name
        // and "Y" give "Y".
        if (typeStringBuilder.Length > 0)
        {
          typeStringBuilder.Append(" ");
        }
        typeStringBuilder.Append(temp);
      }

      return typeStringBuilder.ToString();
    }

    //------------------------------------------------------------------------
    public static string GetConfigTextString(this IDpiDeviceInfoClass devInfo)
    {
      return GetConfigTextString(devInfo.DefinitionData, devInfo.CatalogData);
    }

    //------------------------------------------------------------------------
    public static string GetConfigTextString(DeviceInfoDefinitionData defData, DeviceInfoCatalogData auxData)
    {
      string temp = defData.ConfigText.TrimNullWhite();

      // The catalog default replaces the definition's config text when that text trims to empty or
      // when ForceOverrideCfgText is set.
      if ((string.IsNullOrEmpty(temp)) || (auxData.ForceOverrideCfgText == true))
      {
        temp = auxData.DefaultConfigText;
      }

      return temp;
    }

  }

  //=========================================================================
  public class PreInitDeviceInfoStep : IInitializeModule
  {
    //===========================================================================

    public static PreInitDeviceInfoStep Instance { [System.Diagnostics.DebuggerStepThrough] get { return s_Instance; } }

    //---------------------------------------------------------------------------

    private PreInitDeviceInfoStep() { }

    //---------------------------------------------------------------------------

    public void Initialize(IModule module, TaskToken token)
    {

      IDpiDeviceInfoClass deviceInfo;

      // Modules without device-info data are skipped.
      if (module.Data.TryGetValue_NoInitialize(out deviceInfo))
      {
        ((DpiDeviceInfoClass)deviceInfo).PreInitialize(token);
      }
    }

    //---------------------------------------------------------------------------

    private static readonly PreInitDeviceInfoStep s_Instance = new PreInitDeviceInfoStep();
  }
}
