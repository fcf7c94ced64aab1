using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;

namespace LORLEVEX.Comm.RSLinxEnterprise
{
  /// <summary>
  /// This class supports validation of a selected path in RSWho
  /// </summary>
  internal class RSLEPathValidation
  {
    private RSWhoWrapper m_rswho;
    private ReadOnlyDictionary<string, BrowserItemDependency> m_itemDependencyInjectionList;

    /// <summary>
    /// Constructor
    /// </summary>
    public RSLEPathValidation(RSWhoWrapper rswho, ReadOnlyDictionary<string, BrowserItemDependency> itemDependencyInjectionList)
    {
      m_rswho = rswho;
      m_itemDependencyInjectionList = itemDependencyInjectionList;
    }

    /// <summary>
    /// The text to display with the image
    /// </summary>
    public string ItemStatusText { get; private set; }

    /// <summary>
    /// An image of sufficient size to display status to the user
    /// </summary>
    public Image ItemStatusImage { get; private set; }

    /// <summary>
    /// Validate the selected device is properly configured.  If we can't find the
    /// OEM dependency component or the dependency component reports that the device is OK
    /// we will return true so that the caller can continue.
    /// </summary>
    /// <returns></returns>
    public bool ValidateSelection()
    {
      // Reset before checking, so an earlier selection's text and image never stay on screen after
      // a rejected or unplugged selection.
      ItemStatusImage = null;
      ItemStatusText = String.Empty;

      string deviceName;
      string assignedName;
      string dependencyKey;

      if (DeviceSelected(out deviceName, out assignedName, out dependencyKey))
      {
        // With no plugin list, or no plugin for this key, the device is accepted by default.
        if ( (m_itemDependencyInjectionList != null) &&
             (dependencyKey != null) &&
             (m_itemDependencyInjectionList.ContainsKey(dependencyKey)))
        {
          return ExecuteDependencyItemMethods(deviceName, assignedName, dependencyKey);
        }
        else
        {
          return true;   // The OEM doesn't have dependency for this item, let the caller continue
        }
      }
      else
      {
        return false;   // The selected object is not a device and not allowed in this instance
      }
    }

    /// <summary>
    /// Execute the dependency injection methods
    /// </summary>
    /// <param name="deviceName"></param>
    /// <param name="assignedName"></param>
    /// <param name="dependencyKey"></param>
    /// <returns></returns>
    private bool ExecuteDependencyItemMethods(string deviceName, string assignedName, string dependencyKey)
    {
      try
      {
        // The plugin is asked twice, first for a yes or no and then for the message. The second
        // call's return value sets the final result.
        if (m_itemDependencyInjectionList[dependencyKey].IsDeviceSelectedOK(
          deviceName,
          assignedName,
          m_rswho.SelectedNodePath))
        {
          // We will override this text with the dependency, or use the default text
          string localItemStatusText = string.Empty;
          Image localItemStatusImage = null;
          bool retVal = m_itemDependencyInjectionList[dependencyKey].DeviceSelectionMessage(
            deviceName, assignedName, m_rswho.SelectedNodePath,
            out localItemStatusText, out localItemStatusImage);

          if (Logger.Instance.IsDebugEnabled) Logger.Instance.Debug("Dependency Injection setting OK button to " + retVal.ToString());

          // Only set this text if its something other than the default, this way we will display the default only when needed.
          if (localItemStatusText != null)
          {
            ItemStatusText = localItemStatusText;
          }
          ItemStatusImage = localItemStatusImage;

          return retVal;
        }
        else
        {
          if (Logger.Instance.IsDebugEnabled) Logger.Instance.Debug("IsDeviceSelectedOK() returned false");
          return false;
        }
      }
      catch (Exception e)
      {
        Logger.Instance.Error("Dependency injection Exception in RSWho", e);
        // Logged, then rethrown, so a plugin failure reaches the caller rather than being read as
        // a rejection.
        throw;
      }
    }

    /// <summary>
    /// Based on the type of selection, determine if we should allow it
    /// Allow any device and ENET ports
    /// </summary>
    /// <param name="deviceName"></param>
    /// <param name="assignedName"></param>
    /// <param name="dependencyKey"></param>
    /// <returns></returns>
    private bool DeviceSelected(out string deviceName, out string assignedName, out string dependencyKey)
    {
      assignedName = String.Empty;
      deviceName = String.Empty;
      dependencyKey = String.Empty;

      string path = m_rswho.SelectedNodePath;
      string parentNetworkType;
      // A false result here means the node has no parent network, such as the workstation itself,
      // so it is not a device.
      bool ok = m_rswho.GetDeviceProperty(path, "ParentNetworkType", out parentNetworkType);
      if (!ok)
      {
        if (Logger.Instance.IsDebugEnabled) Logger.Instance.Debug("The selected node is not a device or the workstation is selected.");
        return false;
      }

      if (Logger.Instance.IsDebugEnabled)
      {
        if (parentNetworkType == null)
        {
          Logger.Instance.Debug("Parent Network Type = null");
        }
        else
        {
          Logger.Instance.Debug("Parent Network Type = " + parentNetworkType);
        }
      }

      // The exact string match is case sensitive. A null type, or any network not in this list,
      // rejects the selection.
      if (parentNetworkType != "misc=DeviceNet" &&     // Types of network that can have devices
          parentNetworkType != "misc=ControlNet" &&
          parentNetworkType != "misc=EtherNet" &&
          parentNetworkType != "cip=1:108:26" &&
          parentNetworkType != "cip=1:108:591" &&
          parentNetworkType != "cip=1:108:592" &&
          parentNetworkType != "cip=1:108:593" &&
          parentNetworkType != "misc=1_DF1P2P" &&
          parentNetworkType != "misc=1_DH485" &&
          parentNetworkType != "misc=1_DHPLUS" &&
          parentNetworkType != "cip=1:108:92:1.0" &&
          parentNetworkType != "cip=1:108:95" &&
          parentNetworkType != "cip=1:108:98" &&
          parentNetworkType != "cip=1:108:55"
        )
      {
        return false;   // This type of communication path is never allowed
      }

      // Looks Good
      assignedName = m_rswho.OnlineNameToSelection;
      // ClassNameToSelection may come back null, which is treated as an empty name.
      deviceName = CleanDeviceName(m_rswho.ClassNameToSelection ?? String.Empty);

      // Key is vendor, product type and product code, each as four uppercase hex digits, e.g. 1,
      // 12 and 54 give "0001000C0036". Plugin keys must use this exact format. Values above 0xFFFF
      // widen their part and shift the key.
      dependencyKey = m_rswho.DeviceVendorCode.ToString("X4", CultureInfo.InvariantCulture);
      dependencyKey += m_rswho.DeviceProductType.ToString("X4", CultureInfo.InvariantCulture);
      dependencyKey += m_rswho.DeviceProductCode.ToString("X4", CultureInfo.InvariantCulture);

      return true;
    }

    /// <summary>
    /// Sometimes we get prefaced device names.  Remove anything between () and trim just in case.
    /// </summary>
    /// <param name="deviceName"></param>
    private static string CleanDeviceName(string deviceName)
    {
      // Only the first '(' and the first ')' are used. For "A (x) B (y)" only "(x)" is removed,
      // and the result is "A  B (y)" after trimming.
      int openIndex = deviceName.IndexOf('(');
      int closeIndex = deviceName.IndexOf(')');
      if ((openIndex >= 0) && (closeIndex >= 0) && (closeIndex > openIndex))
      {
        deviceName = deviceName.Remove(openIndex, closeIndex - openIndex + 1);
      }
      return deviceName.Trim();
    }
  }
}
