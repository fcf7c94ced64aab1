/*
 * Event data naming the slot index and module an event concerns.
 */
using System;

namespace TORLELIX.ModuleExtensionInterface
{
    public class PluginEventArgs : EventArgs
    {
        public int SlotIndex { get; set; }

        public IModule Module { get; set; }
    }
}
