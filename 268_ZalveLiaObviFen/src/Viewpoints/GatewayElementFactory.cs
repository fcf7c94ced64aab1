/*
 * Wraps a business part factory so that each part it builds is handed out as the viewpoint chosen
 * by one fixed Guid, while permission checks go unchanged to the business factory.
 */
using System;

using ZalveLia.Acf;

namespace ZalveLia.ObviFen.Viewpoints
{
    /// <summary>
    /// Part factory transforms a business element to viewpoint element.
    /// </summary>
    public sealed class GatewayElementFactory : AcfPartFactory
    {
        private readonly IAcfPartFactory _businessFactory;
        private readonly Guid _viewpointIdentifier;

        public GatewayElementFactory(IAcfPartFactory businessPartFactory, Guid viewpointIdentifier)
        {
            this._businessFactory = businessPartFactory;
            this._viewpointIdentifier = viewpointIdentifier;
        }

        protected override bool IsAllowCreatePartCore(Type objectType)
        {
            return ((IAcfFactory)this._businessFactory).IsAllowCreatePart(objectType);
        }

        protected override IAcfPart CreatePartCore(Type objectType)
        {
            // When the business factory yields nothing that is an IAcfElement, the base factory
            // creates the part instead.
            IAcfElement element = this.CreateBusinessElement(objectType);
            if (element == null)
            {
                return base.CreatePartCore(objectType);
            }
            else
            {
                // The cast throws if the element is not an IAcfViewpointProvider, and the result
                // is null when the viewpoint is not an IAcfPart.
                return ((IAcfViewpointProvider)element).GetViewpoint(this._viewpointIdentifier) as IAcfPart;
            }
        }

        private IAcfElement CreateBusinessElement(Type objectType)
        {
            return this._businessFactory.CreatePart(objectType) as IAcfElement;
        }
    }
}
