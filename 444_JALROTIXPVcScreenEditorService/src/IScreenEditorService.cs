/*
 * Declares the screen editor contract that ScreenEditorService implements by forwarding: screen
 * display, deletion and naming, grid, alignment, distribution, z-order and zoom commands with
 * matching Can* queries, UDO library operations, selection count and device flashing, typed event
 * subscription, and screen data returned through out lists. The Guid attribute fixes the identity
 * that Type.GUID reports for the interface. A small enumeration names the event types that
 * subscription accepts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JALROTIX.PanelDeviceLibrary.MetaObjects;
using JALROTIX.PVcReportViewerLibrary;
using IVsHierarchy = Microsoft.VisualStudio.Shell.Interop.IVsHierarchy;

namespace JALROTIX.PVcScreenEditorPackage
{
    /// <summary>
    /// Service for screen editor interaction.
    /// </summary>
    [Guid("D11E213D-6BCF-40c4-8EB4-27ABEB33425A")]
    public interface IScreenEditorService
    {
        #region Screen Editor Docuement Window interface

        bool ShowScreen(int screenNum);

        bool DeleteScreen(int screenNum);

        bool SetScreenName(int screenNum, String screenName);

        void ShowGrid();

        bool IsGridVisible();

        bool AlignLeft();

        bool AlignRight();

        bool AlignTop();

        bool AlignBottom();

        bool AlignCenters();

        bool AlignMiddles();

        bool CanAlign();

        bool DistributeHorizontally();

        bool DistributeVertically();

        bool CanDistribute();

        bool BringToFront();

        bool BringForward();

        bool SendToBack();

        bool SendBackward();

        bool CanReOrder();

        bool ZoomIn();

        bool ZoomOut();

        bool CanZoomIn();

        bool CanZoomOut();

        bool ShowUDOLib(bool bShow);

        bool RefreshUDOLib();

        bool AddUDOToLibrary();

        int GetSelectedPanelDeviceCount();

        bool CreateUDO(int udoId);

        /// <summary>
        /// T is constrained to EventArgs, but ScreenEditorService registers the handler only when T
        /// is EventArgs itself.
        /// </summary>
        void SubscribePVcScreenEditorEvent<T>(PVcScreenEditorEventType eventType, EventHandler<T> handler) where T : EventArgs;

        void UnsubscribePVcScreenEditorEvent<T>(PVcScreenEditorEventType eventType, EventHandler<T> handler) where T : EventArgs;

        void FirePanelDeviceSelectionChangedEvent();

        void FlashDevice(int deviceId);

        void GetScreenReportData(out List<ScreenReportData> listScreenData);

        void TrackNodeSelection(IVsHierarchy hierarchy, uint itemId);

        /// <summary>
        /// Both lists are out parameters; ScreenEditorService sets them to null when it has no
        /// provider, and reports true even if the provider leaves them null.
        /// </summary>
        bool GetPannelDeviceMetaObjectFromScreen(out List<MetaObject> metaObject, out List<string> screenNamList);

        bool OpenAllScreens();

        bool GetScreens(out List<ScreenMetaObject> outList);

        #endregion
    }

    /// <summary>
    /// Defines the PVcScreenEditorEvents types that package publishes
    /// </summary>
    public enum PVcScreenEditorEventType
    {
        /// <summary>
        /// Value 0 is the enum default, so an uninitialized PVcScreenEditorEventType already means
        /// PanelDeviceSelectionChanged.
        /// </summary>
        PanelDeviceSelectionChanged = 0x00,
    }
}
