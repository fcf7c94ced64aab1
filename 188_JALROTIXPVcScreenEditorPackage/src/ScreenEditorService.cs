/*
 * Exposes the screen editor operations through one service object that forwards nearly every call
 * to a second IScreenEditorService supplied later through SetServiceProvider. Until a provider is
 * set, or after it is set to null, each forwarding member gives a neutral answer: false, 0, a null
 * out list or no action. Event subscription and firing stay local, handled by an event publisher
 * created in the constructor, so handlers can be registered before any provider exists.
 * FlashDevice is the only member that also reaches another service, opening the screen editor
 * through the project organizer service before forwarding.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using JALROTIX.CommonLibrary.Designtime.Events;
using JALROTIX.CommonLibrary.Utility;
using JALROTIX.PanelDeviceLibrary.MetaObjects;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using JALROTIX.PVcReportViewerLibrary;
using IServiceProvider = System.IServiceProvider;
using Microsoft.VisualStudio.Shell;
using IVsHierarchy = Microsoft.VisualStudio.Shell.Interop.IVsHierarchy;

namespace JALROTIX.PVcScreenEditorPackage
{
    /// <summary>
    /// Interface members are implemented explicitly, so they can be called only through an
    /// IScreenEditorService reference; SetServiceProvider is the one public member reachable on a
    /// ScreenEditorService variable.
    /// </summary>
    public class ScreenEditorService : IScreenEditorService, SScreenEditorService
    {
        /// <summary>
        /// Target of the forwarded calls; null until SetServiceProvider runs, and every member that
        /// uses it checks it first.
        /// </summary>
        private IScreenEditorService m_SvcProvider;
        private Package m_Package;

        /// <summary>
        /// Holds the PanelDeviceSelectionChanged subscribers; it is created once per instance and
        /// never replaced, so subscriptions outlive a change of provider.
        /// </summary>
        private PVcScreenEditorEventPublisher m_PVcScreenEditorEventPublisher;

        /// <summary>
        /// Shell lookup used only by FlashDevice; internal and writable, so code in the same
        /// assembly can swap the object that resolves global services.
        /// </summary>
        internal IVisualStudioShell VSShellInstance = new VisualStudioShellInstance();

        /// <summary>
        /// Only the event publisher is created here; with no provider yet, every forwarding member
        /// returns its fallback until SetServiceProvider is called.
        /// </summary>
        public ScreenEditorService(Package package)
        {
            m_Package = package;
            m_PVcScreenEditorEventPublisher = new PVcScreenEditorEventPublisher();
        }

        /// <summary>
        /// Replaces any previous provider without notifying it; passing null puts every forwarding
        /// member back on its fallback result.
        /// </summary>
        public void SetServiceProvider(IScreenEditorService svcProvider)
        {
            m_SvcProvider = svcProvider;
        }

        /// <summary>
        /// Example: before SetServiceProvider, ShowScreen(3) returns false without touching any
        /// screen; afterwards it returns whatever the provider reports for screen 3.
        /// </summary>
        bool IScreenEditorService.ShowScreen(int screenNum)
        {
            if (m_SvcProvider == null)
            {
                return false;
            }

            return m_SvcProvider.ShowScreen(screenNum);
        }

        bool IScreenEditorService.DeleteScreen(int screenNum)
        {
            if (m_SvcProvider == null)
            {
                return false;
            }

            return m_SvcProvider.DeleteScreen(screenNum);
        }

        bool IScreenEditorService.SetScreenName(int screenNum, string screenName)
        {
          
            if (m_SvcProvider == null)
            {
                return false;
            }

            return m_SvcProvider.SetScreenName(screenNum, screenName);
        }

        /// <summary>
        /// Void form of the pattern: with no provider the request is dropped, and the caller gets
        /// no sign that nothing happened.
        /// </summary>
        void IScreenEditorService.ShowGrid()
        {
            if (m_SvcProvider != null)
            {
                m_SvcProvider.ShowGrid();
            }
        }

        bool IScreenEditorService.IsGridVisible()
        {
            if (m_SvcProvider == null)
            {
                return false;
            }

            return m_SvcProvider.IsGridVisible();
        }

        bool IScreenEditorService.AlignLeft()
        {
            if (m_SvcProvider == null)
            {
                return false;
            }

            return m_SvcProvider.AlignLeft();
        }

        bool IScreenEditorService.AlignRight()
        {
            if (m_SvcProvider == null)
            {
                return false;
            }

            return m_SvcProvider.AlignRight();
        }

        bool IScreenEditorService.AlignTop()
        {
            if (m_SvcProvider == null)
            {
                return false;
            }

            return m_SvcProvider.AlignTop();
        }

        bool IScreenEditorService.AlignBottom()
        {
            if (m_SvcProvider == null)
            {
                return false;
            }

            return m_SvcProvider.AlignBottom();
        }

        bool IScreenEditorService.AlignCenters()
        {
            if (m_SvcProvider == null)
            {
                return false;
            }

            return m_SvcProvider.AlignCenters();
        }

        bool IScreenEditorService.AlignMiddles()
        {
            if (m_SvcProvider == null)
            {
                return false;
            }

            return m_SvcProvider.AlignMiddles();
        }

        /// <summary>
        /// The Can* queries share the fallback, so with no provider they report the operation as
        /// unavailable instead of throwing.
        /// </summary>
        bool IScreenEditorService.CanAlign()
        {
            if (m_SvcProvider == null)
            {
                return false;
            }

            return m_SvcProvider.CanAlign();
        }

        bool IScreenEditorService.DistributeHorizontally()
        {
            if (m_SvcProvider == null)
            {
                return false;
            }

            return m_SvcProvider.DistributeHorizontally();
        }

        bool IScreenEditorService.DistributeVertically()
        {
            if (m_SvcProvider == null)
            {
                return false;
            }

            return m_SvcProvider.DistributeVertically();
        }

        bool IScreenEditorService.CanDistribute()
        {
            if (m_SvcProvider == null)
            {
                return false;
            }

            return m_SvcProvider.CanDistribute();
        }

        bool IScreenEditorService.BringToFront()
        {
            if (m_SvcProvider == null)
            {
                return false;
            }

            return m_SvcProvider.BringToFront();
        }

        bool IScreenEditorService.SendToBack()
        {
            if (m_SvcProvider == null)
            {
                return false;
            }

            return m_SvcProvider.SendToBack();
        }

        bool IScreenEditorService.BringForward()
        {
            if (m_SvcProvider == null)
            {
                return false;
            }

            return m_SvcProvider.BringForward();
        }

        bool IScreenEditorService.SendBackward()
        {
            if (m_SvcProvider == null)
            {
                return false;
            }

            return m_SvcProvider.SendBackward();
        }

        bool IScreenEditorService.CanReOrder()
        {
            if (m_SvcProvider == null)
            {
                return false;
            }

            return m_SvcProvider.CanReOrder();
        }

        bool IScreenEditorService.ZoomIn()
        {
            if (m_SvcProvider == null)
            {
                return false;
            }

            return m_SvcProvider.ZoomIn();
        }

        bool IScreenEditorService.ZoomOut()
        {
            if (m_SvcProvider == null)
            {
                return false;
            }

            return m_SvcProvider.ZoomOut();
        }

        bool IScreenEditorService.CanZoomIn()
        {
            if (m_SvcProvider == null)
            {
                return false;
            }

            return m_SvcProvider.CanZoomIn();
        }

        bool IScreenEditorService.CanZoomOut()
        {
            if (m_SvcProvider == null)
            {
                return false;
            }

            return m_SvcProvider.CanZoomOut();
        }

        bool IScreenEditorService.ShowUDOLib(bool bShow)
        {
            if (m_SvcProvider == null)
            {
                return false;
            }

            return m_SvcProvider.ShowUDOLib(bShow);
        }

        bool IScreenEditorService.RefreshUDOLib()
        {
            if (m_SvcProvider == null)
            {
                return false;
            }

            return m_SvcProvider.RefreshUDOLib();
        }

        bool IScreenEditorService.AddUDOToLibrary()
        {
            if (m_SvcProvider == null)
            {
                return false;
            }

            return m_SvcProvider.AddUDOToLibrary();
        }

        /// <summary>
        /// Returns 0 with no provider, the same value as an editor with nothing selected, so the
        /// two cases look alike to the caller.
        /// </summary>
        int IScreenEditorService.GetSelectedPanelDeviceCount()
        {
            if (m_SvcProvider != null)
            {
                return m_SvcProvider.GetSelectedPanelDeviceCount();
            }

            return 0;
        }

        bool IScreenEditorService.CreateUDO(int udoId)
        {
            if (m_SvcProvider == null)
            {
                return false;
            }

            return m_SvcProvider.CreateUDO(udoId);
        }

        /// <summary>
        /// The project organizer service is looked up by its SPVcPrjOrgService service type; if the
        /// lookup fails or the object isn't an IPVcPrjOrgService, the method returns before opening
        /// the editor or asking the provider to flash.
        /// </summary>
        void IScreenEditorService.FlashDevice(int deviceId)
        {
            var svc = VSShellInstance.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (svc == null)
            {
                return;
            }

            // The editor is opened first, and m_SvcProvider is read only after OpenScreenEditor
            // returns, so a provider set during that call is the one used.
            svc.OpenScreenEditor();

            if (m_SvcProvider != null)
            {
                m_SvcProvider.FlashDevice(deviceId);
            }
        }

        void IScreenEditorService.GetScreenReportData(out List<ScreenReportData> listScreenData)
        {
            // An out parameter must be assigned on every path, so null is set first; with a
            // provider, its own assignment overwrites it.
            listScreenData = null;

            if (m_SvcProvider != null)
            {
                m_SvcProvider.GetScreenReportData(out listScreenData);                
            }
        }

        /// <summary>
        /// Only PanelDeviceSelectionChanged is handled, the single member of
        /// PVcScreenEditorEventType; any other value is ignored.
        /// </summary>
        void IScreenEditorService.SubscribePVcScreenEditorEvent<T>(PVcScreenEditorEventType eventType, EventHandler<T> handler)
        {
            if (eventType == PVcScreenEditorEventType.PanelDeviceSelectionChanged)
            {
                // EventHandler<T> is a different delegate type from EventHandler<EventArgs> unless
                // T is EventArgs, so for any derived T the as-cast yields null and the handler is
                // dropped without error.
                EventHandler<EventArgs> eventHandler = handler as EventHandler<EventArgs>;
                if (eventHandler != null)
                {
                    m_PVcScreenEditorEventPublisher.PanelDeviceSelectionChangedEvent += eventHandler;
                }
            }
        }

        /// <summary>
        /// Uses the same event check and cast as subscribing, so only a handler that subscribing
        /// would have accepted can be removed.
        /// </summary>
        void IScreenEditorService.UnsubscribePVcScreenEditorEvent<T>(PVcScreenEditorEventType eventType, EventHandler<T> handler)
        {
            if (eventType == PVcScreenEditorEventType.PanelDeviceSelectionChanged)
            {
                EventHandler<EventArgs> eventHandler = handler as EventHandler<EventArgs>;
                if (eventHandler != null)
                {
                    m_PVcScreenEditorEventPublisher.PanelDeviceSelectionChangedEvent -= eventHandler;
                }
            }
        }

        /// <summary>
        /// Raises the event for handlers registered through this object; it doesn't read
        /// m_SvcProvider, so firing works with no provider set.
        /// </summary>
        void IScreenEditorService.FirePanelDeviceSelectionChangedEvent()
        {
            m_PVcScreenEditorEventPublisher.FirePanelDeviceSelectionChangedEvent();
        }
        
        /// <summary>
        /// Passes the selected hierarchy item to the provider; with no provider the selection is
        /// not tracked.
        /// </summary>
        void IScreenEditorService.TrackNodeSelection(IVsHierarchy hierarchy, uint itemId)
        {
            if (m_SvcProvider != null)
            {
                m_SvcProvider.TrackNodeSelection(hierarchy, itemId);
            }
        }
        
        /// <summary>
        /// Unlike the other bool members, this returns true whenever a provider exists and ignores
        /// the provider's own return value; the out lists hold whatever the provider assigned,
        /// which may still be null.
        /// </summary>
        bool IScreenEditorService.GetPannelDeviceMetaObjectFromScreen(out List<MetaObject> metaObject, out List<string> screenNamList)
        {
            metaObject = null;
            screenNamList = null;
            if (m_SvcProvider == null)
            {
                return false;
            }

            m_SvcProvider.GetPannelDeviceMetaObjectFromScreen(out metaObject, out screenNamList);

            return true;
        }

        /// <summary>
        /// Same rule as GetPannelDeviceMetaObjectFromScreen: true means only that the call reached
        /// a provider, not that outList was filled.
        /// </summary>
        bool IScreenEditorService.GetScreens(out List<ScreenMetaObject> outList)
        {
            outList = null;
            if (m_SvcProvider == null)
            {
                return false;
            }

            m_SvcProvider.GetScreens(out outList);

            return true;
        }

        bool IScreenEditorService.OpenAllScreens()
        {
            if (m_SvcProvider == null)
            {
                return false;
            }

            return m_SvcProvider.OpenAllScreens();
        }
    }
}
