using System;

namespace Ccw.Simulator
{
    /// <summary>
    /// Event args for adding a module
    /// </summary>
    public class AddModuleEventArgs : EventArgs
    {
        /// <summary>
        /// Target slot and catalog of the module to add.
        /// </summary>
        public ushort Slot { get; set; }
        public string Catalog { get; set; }
    }
}
