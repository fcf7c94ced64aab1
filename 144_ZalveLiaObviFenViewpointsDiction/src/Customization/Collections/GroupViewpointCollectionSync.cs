/*
 * Keeps a target collection in step with a source collection through weak collection-changed
 * events, turning each new source item into a VariableFieldGroupItem group element.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using ZalveLia.Acf;
using ZalveLia.ObviFen.Viewpoints;
using ZalveLia.ObviFen.Viewpoints.Dictionary.Customization.Variables;
using ZalveLia.ObviFen.Viewpoints.Dictionary.Utilities;

namespace ZalveLia.ObviFen.Viewpoints.Dictionary.Customization.Collections
{
    public class GroupViewpointCollectionSync : ViewpointCollectionSync
    {
        public GroupViewpointCollectionSync(Guid viewpoint)
            : base(viewpoint)
        { }

        public GroupViewpointCollectionSync(IAcfCollection target, INotifyCollectionChanged source, Guid viewpoint)
            : base(target, source, viewpoint)
        { }

        /// <summary>
        /// Returns false for managers other than CollectionChangedEventManager; for that manager it
        /// returns true even when the sender is not Source, but only Source events are processed.
        /// </summary>
        public override bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType != typeof(CollectionChangedEventManager))
                return false;


            if (sender == Source)
                ProcessSourceCollectionChangedEvent(sender, (NotifyCollectionChangedEventArgs)e);

            return true;
        }

        protected override void SyncInsertItems(object sender, NotifyCollectionChangedEventArgs e)
        {
            // New items are taken last to first and each is appended at the end of the target, so
            // source items A, B, C arrive as C, B, A, whatever the starting index.
            for (int i = e.NewItems.Count - 1; i >= 0; i--)
                Target.BindingList.Add(Transform(e.NewItems[i]));
        }

        protected override void SyncRemoveItems(object sender, NotifyCollectionChangedEventArgs e)
        {
            var enumerator = e.OldItems.GetEnumerator();

            // Removes at the old starting index once per removed item, stopping early once that
            // index passes the end of the target: three items removed at index 2 give three
            // RemoveAt(2) calls.
            while (enumerator.MoveNext() && e.OldStartingIndex < Target.BindingList.Count)
                Target.BindingList.RemoveAt(e.OldStartingIndex);
        }

        /// <summary>
        /// A source that is not an IAcfElement is passed to the factory as null.
        /// </summary>
        protected override object Transform(object source)
        {
            return FactoryUtilities.GetViewpointGroupElementFromFactory<VariableFieldGroupItem>(source as IAcfElement);
        }
    }
}
