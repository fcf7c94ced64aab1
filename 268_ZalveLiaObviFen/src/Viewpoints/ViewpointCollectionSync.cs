/*
 * Keeps a target collection in step with a changing source, storing each source item in the target
 * as its viewpoint for one Guid.
 */
using System.Collections.Specialized;

using ZalveLia.Acf;
using ZalveLia.ObviFen.ComponentModel;

namespace ZalveLia.ObviFen.Viewpoints
{
    public class ViewpointCollectionSync : Isa5CollectionSync
    {
        private readonly System.Guid _viewpoint;

        /// <summary>
        /// Unlike the other constructors, this one passes no target or source to the base class and
        /// only records the viewpoint.
        /// </summary>
        public ViewpointCollectionSync(System.Guid viewpoint)
        {
            this._viewpoint = viewpoint;
        }

        public ViewpointCollectionSync(IAcfCollection target, INotifyCollectionChanged source, System.Guid viewpoint)
            : base(target, source)
        {
            this._viewpoint = viewpoint;
        }

        public ViewpointCollectionSync(IAcfCollection target, INotifyCollectionChanged source, System.Guid viewpoint, bool targetIsTheMasterCollection)
            : base(target, source, targetIsTheMasterCollection)
        {
            this._viewpoint = viewpoint;
        }

        protected override object Transform(object source)
        {
            // Every source item must implement IAcfViewpointProvider, or the cast throws
            // InvalidCastException.
            return ((IAcfViewpointProvider)source).GetViewpoint(this._viewpoint);
        }
    }
}
