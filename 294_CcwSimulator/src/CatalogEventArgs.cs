using System;

namespace Ccw.Simulator
{
    /// <summary>
    /// CatalogEventArgs class
    /// </summary>
    public class CatalogEventArgs : EventArgs
    {
        /// <summary>
        /// Value of Catalog
        /// </summary>
        public string Catalog { get; set; }
    }
}
