using System;


namespace PVcBridgePackage.Interfaces
{
    /// <summary>
    /// The Communication Manager Interface provides methods and events for 
    /// controlling communication and receiving updated information about
    /// the PVc Advanced communications.  The PVc Runtime Engine (run time
    /// environment) provides standard (MODBUS/TCP) and advanced communication
    /// protocols (CIP EIP/DF1 Full & Limited Duplex, ...).
    /// </summary>
    public interface IPVcCommunicationManager
    {
        /// <summary>
        /// Sets the Modbus flag.
        /// This is used by the PVdCommunicationMessage control.
        /// </summary>
        /// <param name="value">True - Modbus Native mode. False - PVd mode.</param>
        void SetModbusFlag(bool value);

        /// <summary>
        /// A configuration developed for the specified Panel Device will be
        /// opened (if an associated startup application is found.
        /// </summary>
        /// <param name="panel">Panel Device for which to find the associated launch configuration</param>
        void LaunchPanelDeviceConfiguration(JALROTIX.PVcPanelDeviceLibrary.PVcPanelController panel);

        /// <summary>
        /// Stops and Unloads currently running application on the PVc runtime engine.
        /// This is equivalent to "Stop" on the Console Application interface.
        /// </summary>
        /// <returns></returns>
        bool StopRuntimeApplication();

        /// <summary>
        ////Sets all pages corresponding to the specified Object ID invisible 
        /// and focus to the first page in the list.
        /// </summary>
        /// <param name="udoName">Name of instance of user defined object</param>
        /// <param name="parentPage">Name of the parent page displaying the instance of the user defined object</param>
        /// <param name="focusChanges">Whether focus should change or stay on the current screen</param>
        void ClosePage(string udoName, string parentPage, bool focusChanges);

        /// <summary>
        /// Sets all pages corresponding to the specified ID invisible.
        /// </summary>
        /// <param name="udoName">Name of instance of user defined object</param>
        /// <param name="parentPage">Name of the parent page displaying the instance of the user defined object</param>
        void TogglePage(string udoName, string parentPage);

        /// <summary>
        /// Sets all pages corresponding to the specified ID invisible.
        /// </summary>
        /// <param name="udoName">Name of instance of user defined object</param>
        /// <param name="parentPage">Name of the parent page displaying the instance of the user defined object</param>
        /// <param name="focusChanges">Whether focus should change or stay on the current screen</param>
        void OpenPage(string udoName, string parentPage, bool focusChanges);

        /// <summary>
        /// Sets the opacity of a user defined object instance shown on the given parent page. The
        /// opacity value is passed through as given, and no range is checked here. Like the page
        /// methods above, the object is found by its instance name together with the name of its
        /// parent page, so the same name on two pages refers to two separate targets.
        /// </summary>
        void SetUDOOpacity(string udoName, string parentPage, int opacity);

        /// <summary>
        /// Requests non-blocking status refresh of all panels
        /// </summary>
        void RequestStatusForAllPanels();

        /// <summary>
        /// Requests a refresh of all tags associated with the specified panel
        /// </summary>
        /// <param name="ipAddress">IP address of the panel to be refreshed</param>
        /// <param name="protocolType">Protocol on which to connect to the panel</param>
        /// <param name="refreshAllTags">Whether to refresh all tags in the panel or only dynamic ones</param>
        void RequestStatusForPanel(string ipAddress, JALROTIX.CommonLibrary.Designtime.DataModel.ProtocolTypeEnum protocolType, bool refreshAllTags);

        /// <summary>
        /// Requests a refresh of all tags associated with the specified group and panel.
        /// </summary>
        /// <param name="ipAddress">IP address of the panel to be refreshed</param>
        /// <param name="protocolType">Protocol on which to connect to the panel</param>
        /// <param name="tagGroupName">Name of the tag group to be refreshed</param>
        /// <param name="refreshAllTags">Whether to refresh all tags in the panel or only dynamic ones</param>
        void RequestStatusForTagGroup(string ipAddress, JALROTIX.CommonLibrary.Designtime.DataModel.ProtocolTypeEnum protocolType, string tagGroupName, bool refreshAllTags);
    }
}
