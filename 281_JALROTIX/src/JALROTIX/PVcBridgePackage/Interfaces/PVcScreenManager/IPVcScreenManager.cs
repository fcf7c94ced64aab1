/*
 * Declares a COM-visible contract for screens and UDOs. A screen carries both an int id and a
 * screen number. Lookups, property calls and deletion mostly take the id, while the current and
 * startup screens are set by number. GetScreenByNumber maps a number back to an id and name. UDOs
 * are built from panel-device ids on a screen, kept in a library, and placed back onto screens.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JALROTIX.CommonLibrary.Runtime;
using JALROTIX.PanelDeviceLibrary.MetaObjects;

namespace JALROTIX.PVcBridgePackage.Interfaces.PVcScreenManager
{
    /// <summary>
    /// Summary description for IPVcScreenManager.
    /// </summary>
    [ComVisibleAttribute(true), 
    Guid("A98CDBE5-CCA2-411d-B1FC-A5DCCC76DC6A")]
    public interface IPVcScreenManager
    {
        // Gets a list of screen device names and ids
        bool GetScreens(out List<Device> screens);
        // Gets the screen name and number for the screen with this Id
        bool GetScreen(int screenId, out string screenName, out int screenNum);

        /// <summary>
        /// This overload and the one at 281 take the meta object by ref, so the callee may replace
        /// the caller's instance.
        /// </summary>
        bool GetScreen(int screenId, ref ScreenMetaObject screenMetaObject);

        bool SetScreenProperty(int screenId, string propName, object propValue, System.Type metaObjectType);

        bool CreateScreen(out int screenId);

        bool GetScreenProperty(int screenId, string propName, ref ScreenMetaObject screenMetaObject);

        bool GetScreenProperty(int screenId, string propName, out object propValue);

        bool GetSpecialScreenProperty(int screenId, string propName, System.Type metaObjectType, out object propValue);

        bool SetCurrentScreenNumber(int screenNum);

        bool GetCurrentScreenNumber(out int screenNum);

        bool GetPanelDevices(int screenId, out List<Device> panelDevices);


        /// <summary>
        /// Deletion takes the id, the number and the name together, so the caller must already hold
        /// all three for the screen.
        /// </summary>
        bool DeleteScreen(int screenId, int screenNum, string screenName);


        bool SetStartupScreen(int screenNum);

        bool GetStartupScreen(out int screenNum);

        bool GetScreenByNumber(int screenNum, out int screenId, out string screenName);


        bool GetUDOCollection(out List<Device> udoDevices);


        bool AddUDOToLibrary(int screenId, List<int> panelDeviceIds, string udoName, out int udoId);


        bool RemoveUDOFromLibrary(int udoId, string udoName);


        bool GetUDOName(int deviceId, out string udoName);


        /// <summary>
        /// createTag defaults to 0 when omitted. The devices created are returned through
        /// udoDevices.
        /// </summary>
        bool CreateUDO(int screenId, int deviceId, int AbsX, int AbsY, out List<Device> udoDevices, int createTag=0);


        bool SetScreenPosition(int screenId, object AbsX,
             object AbsY,
             object AbsHeight,
            object AbsWidth,
            System.Type metaObjectType);

        /// <summary>
        /// This overload differs from GetScreens at 271 only in the element type of its out list,
        /// and C# resolves the call by that type.
        /// </summary>
        bool GetScreens(out List<ScreenMetaObject> screens);
    }
}
