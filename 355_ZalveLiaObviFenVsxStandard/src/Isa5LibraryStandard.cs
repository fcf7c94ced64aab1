/*
 * Extends Isa5Library so that a request for IAcfHelpLinkProvider returns an Isa5HelpLinkProvider,
 * created on the first such request and cached in a field. Every other service type goes to the
 * base lookup.
 */
using System;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Core.Authoring;

namespace ZalveLia.ObviFen.Vsx.Standard
{
    public class Isa5LibraryStandard : Isa5Library
    {
        private IAcfHelpLinkProvider _helpLinkProvider;
        public Isa5LibraryStandard(IServiceProvider provider)
            : base(provider)
        {
        }

        protected override object GetServiceCustomCore(Type serviceType)
        {
            // Once the field is set, the ?? operator skips InitializeHelpLinkProvider, so later
            // requests reuse the same instance.
            return typeof(IAcfHelpLinkProvider) == serviceType ? _helpLinkProvider ?? InitializeHelpLinkProvider() : base.GetServiceCustomCore(serviceType);
        }

        private IAcfHelpLinkProvider InitializeHelpLinkProvider()
        {
            _helpLinkProvider = new Isa5HelpLinkProvider() as IAcfHelpLinkProvider;
            return _helpLinkProvider;
        }

    }
}
