/*
 * Holds an internal class with no members. The using directives bring in the runtime, designtime
 * and panel-device namespaces.
 */
using JALROTIX.CommonLibrary.Runtime;
using JALROTIX.CommonLibrary.Runtime.AlarmManager;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.CommonLibrary.Runtime.LocaleManager;
using JALROTIX.CommonLibrary.Runtime.SettingsManager;
using JALROTIX.CommonLibrary.Runtime.ApplicationManager;
using JALROTIX.CommonLibrary.Runtime.SecurityManager;
using JALROTIX.PanelDeviceLibrary.MetaObjects;
using JALROTIX.CommonLibrary.Runtime.TagManager;
using static JALROTIX.PanelDeviceLibrary.DeviceManager;
using JALROTIX.CommonLibrary.Runtime.RecipeManager;
using JALROTIX.CommonLibrary.Designtime;


namespace JALROTIX.PVcBridgePackage.Interfaces
{
    /// <summary>
    /// With no access modifier, this class is internal to its assembly.
    /// </summary>
    class PVcUnittestHelper
    {
    }
}
