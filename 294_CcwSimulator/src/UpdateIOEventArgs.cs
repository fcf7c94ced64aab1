using System;

namespace Ccw.Simulator
{
    /// <summary>
    /// UpdateIOEventArgs
    /// </summary>
    public class UpdateIOEventArgs : EventArgs
    {
        /// <summary>
        /// IO Input value
        /// </summary>
        public ushort[] IOValues { get; set; }
    }
}
