/*
 * Builds the event-scope repository item: Create ignores its source and returns a new EventScopes
 * on every call, so each result has fresh scope Guids.
 */
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities.EventAggregator;
using System;

namespace LORLEVEX.WpfViews.EventAggregator
{
    public class EventScopesBuilder : IRepositoryItemBuilder
    {
        /// <summary>
        /// Creates a IEventScope item.
        /// </summary>
        public IRepositoryItem Create(object source)
        {
            return new EventScopes();
        }

        public Type GetInterfaceItemType
        {
            get { return typeof (IEventScopes);}
        }

    }
}
