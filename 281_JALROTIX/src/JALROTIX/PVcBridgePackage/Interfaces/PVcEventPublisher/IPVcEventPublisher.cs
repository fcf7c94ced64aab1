/*
 * Declares a COM-visible publish/subscribe contract grouped by manager: application, security,
 * tag, screen, locale and panel devices. Each manager has a Subscribe and Unsubscribe pair. Each
 * pair is keyed by that manager's event-type enum and takes a generic EventHandler<T>. T is
 * constrained to EventArgs, so each handler can receive its own argument type.
 */
using System;
using System.Runtime.InteropServices;

namespace JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher
{
    [ComVisibleAttribute(true),
    Guid("76809174-09F0-4f85-B596-C4DEA3F7F30B")]
    public interface IPVcEventPublisher
    {

        /// <summary>
        /// T appears only inside the handler, so callers either state it or let the compiler infer
        /// it from the handler they pass. It must fit the EventArgs type raised for the chosen
        /// event.
        /// </summary>
        void SubscribePVcApplicationManagerEvent<T> (PVcApplicationManagerEventType eventType, EventHandler<T> handler) where T : EventArgs;
        void UnsubscribePVcApplicationManagerEvent<T>(PVcApplicationManagerEventType eventType, EventHandler<T> handler) where T : EventArgs;

        void SubscribePVcSecurityManagerEvent<T>(PVcSecurityManagerEventType eventType, EventHandler<T> handler) where T : EventArgs;
        void UnsubscribePVcSecurityManagerEvent<T>(PVcSecurityManagerEventType eventType, EventHandler<T> handler) where T : EventArgs;

        void SubscribePVcTagManagerEvent<T>(PVcTagManagerEventType eventType, EventHandler<T> handler) where T : EventArgs;
        void UnsubscribePVcTagManagerEvent<T>(PVcTagManagerEventType eventType, EventHandler<T> handler) where T : EventArgs;

        void SubscribePVcScreenManagerEvent<T>(PVcScreenManagerEventType eventType, EventHandler<T> handler) where T : EventArgs;
        void UnsubscribePVcScreenManagerEvent<T>(PVcScreenManagerEventType eventType, EventHandler<T> handler) where T : EventArgs;

        void SubscribePVcLocaleManagerEvent<T>(PVcLocaleManagerEventType eventType, EventHandler<T> handler) where T : EventArgs;
        void UnsubscribePVcLocaleManagerEvent<T>(PVcLocaleManagerEventType eventType, EventHandler<T> handler) where T : EventArgs;

        void SubscribePVcPanelDevicesEvent<T>(PVcPanelDevicesEventType eventType, EventHandler<T> handler) where T : EventArgs;
        void UnsubscribePVcPanelDevicesEvent<T>(PVcPanelDevicesEventType eventType, EventHandler<T> handler) where T : EventArgs;
    }
}
