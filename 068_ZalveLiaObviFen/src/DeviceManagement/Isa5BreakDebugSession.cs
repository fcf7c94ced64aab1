/*
 * Adds a Break command to the debug session. Break calls the virtual BreakCore, which is empty
 * here, so a break has an effect only in a subclass that overrides it.
 */
namespace ZalveLia.ObviFen.DeviceManagement
{
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Fieldbus.Debug;
    using ZalveLia.ObviFen.Control.Iec61131;

    public class Isa5BreakDebugSession : Isa5DebugSession, IAcfBreakDebugSession, IAcfDebugSession, ZalveLia.Acf.Fieldbus.Monitor.IAcfOnlineSession, ZalveLia.Acf.DeviceManagement.IAcfSession, IAcfBreakpointCollectionProvider, IAcfStackFrameCollectionProvider, ZalveLia.Acf.IAcfServiceProviderElement, System.IServiceProvider, ZalveLia.Acf.IAcfCollectionProvider, ZalveLia.Acf.IAcfElement, ZalveLia.Acf.Core.Authoring.IAcfVerifiablePart, ZalveLia.Acf.Core.Authoring.IAcfCommentedPart, ZalveLia.Acf.IAcfNotifyChange, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, ZalveLia.Acf.IAcfViewpointProvider, ZalveLia.Acf.IAcfPartFactory, ZalveLia.Acf.IAcfFactory, ZalveLia.Acf.IAcfPart
    {
        /// <summary>
        /// Passes straight to the base constructor, which links an Isa5Resource back to this
        /// session.
        /// </summary>
        public Isa5BreakDebugSession(IAcfResource resource, string resourceFullName) : base(resource, resourceFullName)
        {
        }

        /// <summary>
        /// Override point for Break; it does nothing in this class.
        /// </summary>
        protected virtual void BreakCore()
        {
        }

        public void Break()
        {
            this.BreakCore();
        }
    }
}
