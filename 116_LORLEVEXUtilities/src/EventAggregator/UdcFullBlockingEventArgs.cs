/*
 * Scoped event payload of settable values for subscribers to read: a close flag, untyped content
 * and filter objects, a WPF Thickness margin, a width, an integer mode and a modal flag.
 */
using System;
using System.Windows;

namespace LORLEVEX.Utilities.EventAggregator
{
    public class UdcFullBlockingEventArgs : ScopedEventArgsBase
    {
        public UdcFullBlockingEventArgs(Guid scopeIdentifier) : base(scopeIdentifier) { }
        public bool CloseModal { get; set; }
        public object BlockingContent { get; set; }
        public object BlockingFilter { get; set; }
        public Thickness Margin { get; set; }
        public double Width { get; set; }
        public int Mode { get; set; }
        public bool IsDeviceDefinitionModal { get; set; }
    }
}
