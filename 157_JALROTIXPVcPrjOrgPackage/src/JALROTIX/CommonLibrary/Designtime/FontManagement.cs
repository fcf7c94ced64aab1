/*
 * Collects the distinct font names used by panel devices across every screen of the current
 * application at design time. The parameterless GetCurrentAppFontList gets the screen and device
 * services from the Visual Studio global service provider and passes them to the overload. That
 * overload walks each screen's panel devices and reads each device's font property through the
 * runtime name found by GetPropertyRuntimeAttrName. It then has CheckStatusFont add the font of
 * every state, and drops empty and duplicate names at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.CommonLibrary.Runtime;
using JALROTIX.PanelDeviceLibrary;
using JALROTIX.PanelDeviceLibrary.MetaObjects;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PanelDevices;
using JALROTIX.PVcBridgePackage.Interfaces.PVcScreenManager;
using Device = JALROTIX.CommonLibrary.Runtime.Device;

namespace JALROTIX.CommonLibrary.Designtime
{
  /// <summary>
  /// Class FontManagement.
  /// </summary>
  public class FontManagement
  {
    /// <summary>
    /// Method GetCurrentAppFontList
    /// </summary>
    /// <param name="screenService">The screen service.</param>
    /// <param name="deviceService">The device service.</param>
    /// <returns>List{System.String}.</returns>
    public virtual List<string> GetCurrentAppFontList(IPVcScreenManager screenService, IPVcPanelDevices deviceService)
    {
      var fontNameList = new List<string>();
      // If either service is missing, the result is an empty list rather than an exception.
      if (screenService == null || deviceService == null)
      {
        return fontNameList;
      }

      List<Device> screenList;
      if (!screenService.GetScreens(out screenList))
      {
        return fontNameList;
      }
      List<Device> panelDevices = null;
      object fontName = null;
      foreach (var screen in screenList)
      {
        // A screen whose panel devices cannot be read is skipped, and the other screens still
        // contribute.
        if (screenService.GetPanelDevices(screen.Id, out panelDevices))
        {
          foreach (var pd in panelDevices)
          {
            var designTimeType = DeviceManager.FindPanelDeviceInfoByDeviceType(pd.DeviceType);
            if (designTimeType == null)
            {
              // Device types without design-time info have no property metadata, so they add no
              // fonts.
              continue;
            }
            // The device service is queried by the RuntimePropertyAttribute name on the
            // design-time FontName property, not by the CLR name. An empty result means there is
            // no mapping, and the lookup is skipped.
            var propFontName = GetPropertyRuntimeAttrName(designTimeType.DesignTimeType, "FontName");
            if (!string.IsNullOrEmpty(propFontName) && deviceService.GetPanelDeviceProperty(screen.Id, pd.Id, propFontName, out fontName))
            {
              fontNameList.Add(fontName.ToString());
            }

            // This runs even when the device has no font property, so state fonts are still
            // gathered.
            CheckStatusFont(deviceService, designTimeType.DesignTimeType, screen, pd, ref fontNameList);
          }
        }
      }
      // Null and empty entries, such as states with no font set, are removed before deduplication.
      fontNameList.RemoveAll(string.IsNullOrEmpty);

      return fontNameList.Distinct().ToList();
    }

    /// <summary>
    /// Checks the status font.
    /// </summary>
    /// <param name="deviceService">The device service.</param>
    /// <param name="type">The type.</param>
    /// <param name="screen">The screen.</param>
    /// <param name="pd">The pd.</param>
    /// <param name="fontNames">The font names.</param>
    public virtual void CheckStatusFont(IPVcPanelDevices deviceService, Type type, Device screen, Device pd, ref List<string> fontNames)
    {
      var propState = type.GetProperty("States");
      if (null == propState)
      {
        return;
      }
      object[] constructorParams = new object[1];
      // Activator is given one null argument, so the type needs a one-parameter constructor that
      // accepts a reference type. Otherwise Activator throws.
      var instance = Activator.CreateInstance(type, constructorParams) as MetaObject;
      if (instance == null)
      {
        return;
      }
      instance.InitMyStates();
      var states = propState.GetValue(instance) as States;
      if (states == null)
      {
        return;
      }
      // The list of states is passed by ref, so the device service can replace or fill it with the
      // device's stored states.
      if (!deviceService.GetPanelDeviceStates(screen.Id, pd.Id, ref states))
      {
        return;
      }

      fontNames.AddRange(states.Items.Select(state => state.FontName));
    }

    /// <summary>
    /// Gets the current application font list.
    /// </summary>
    /// <returns>List{System.String}.</returns>
    public List<string> GetCurrentAppFontList()
    {
      // Both interfaces are cast from the same SPVcBridgeServices object. A failed cast gives
      // null, which makes the overload return an empty list.
      var screenService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcScreenManager;
      var deviceService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcPanelDevices;
      return GetCurrentAppFontList(screenService, deviceService);
    }

    /// <summary>
    /// Gets the name of the property runtime attribute.
    /// </summary>
    /// <param name="rtType">Type of the rt.</param>
    /// <param name="propName">Name of the property.</param>
    /// <returns>System.String.</returns>
    public virtual string GetPropertyRuntimeAttrName(Type rtType, string propName)
    {
      var rtPropName = string.Empty;

      var pi = rtType.GetProperty(propName);
      if (pi == null)
      {
        return rtPropName;
      }
      // Inherited attributes are included, and when several apply, the first one's Name is used.
      var runtimeItemAttrs = pi.GetCustomAttributes(typeof(RuntimePropertyAttribute), true) as RuntimePropertyAttribute[];
      if (runtimeItemAttrs != null && runtimeItemAttrs.Length > 0)
      {
        rtPropName = runtimeItemAttrs[0].Name;
      }
      return rtPropName;
    }
  }
}
