/*
 * Holds lazily built presentation models looked up by interface type. The host passes builder and
 * source pairs; Get<T> returns a held item assignable to T or, failing that, asks the builder
 * registered for exactly typeof(T) to create one from its source and caches it. Every item added,
 * whether built or supplied, is handed this repository's own EventAggregator if it is a
 * SubmitEventItem. SaveToSourceObjects and RetrieveFromSourceObjects then sync all held data
 * models in one pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;

namespace LORLEVEX.PresentationModels.Repository
{
    public class ModelRepository
    {
        /// <summary>
        /// Kept in insertion order; lookups walk it front to back, so the first item assignable to
        /// T wins.
        /// </summary>
        private ICollection<IRepositoryItem> m_repositoryItems = new List<IRepositoryItem>();
        /// <summary>
        /// Held by reference, not copied, so later changes to the host's collection are seen here.
        /// </summary>
        private ICollection<KeyValuePair<IRepositoryItemBuilder, object>> m_availableTypes;

        public EventAggregator EventAggregator { get; private set; }

        public ModelRepository(ICollection<KeyValuePair<IRepositoryItemBuilder, object>> hostRepositoryItems)
        {
            m_availableTypes = hostRepositoryItems;
            EventAggregator = new EventAggregator();
        }

        public T Get<T>()
        {
            Type type = typeof(T);
            // Cache first; a builder runs only on a miss, so repeated calls return the same
            // instance.
            IRepositoryItem theItem = this.GetItemFromRepository<T>();
            if (theItem == null)
            {
                theItem = this.AddItemToRepository(type);
            }
            // A miss with no usable builder leaves theItem null, and the cast then yields null for
            // reference types.
            return (T)(object)theItem;
        }

        /// <summary>
        /// Checks registered builders only, by exact type equality, not whether an item has been
        /// built yet.
        /// </summary>
        public bool ContainsType(Type type)
        {
            bool returnBool = false;
            foreach (KeyValuePair<IRepositoryItemBuilder, object> item in m_availableTypes)
            {
                if (item.Key.GetInterfaceItemType == type)
                {
                    returnBool = true;
                    break;
                }
            }
            return returnBool;
        }

        /// <summary>
        /// True as soon as any listed type has a builder; an empty list gives false.
        /// </summary>
        public bool ContainsTypes(List<Type> typeList)
        {
            bool returnBool = false;
            foreach (Type type in typeList)
            {
                if (this.ContainsType(type))
                {
                    returnBool = true;
                    break;
                }
            }
            return returnBool;
        }

        /// <summary>
        /// Adds the item to repository.
        /// </summary>
        /// <param name="newRepositoryItem">The new repository item.</param>
        public bool AddItemToRepository<T>(IRepositoryItem newRepositoryItem)
        {
            if (typeof (T) is IRepositoryItem)
            {
                return false;
            }
            // Drops any held item of T before adding the new one; the return value is whatever the
            // removal reports.
            bool returnBool = this.RemoveModelFromRepository<T>();
            // Supplied items get the shared aggregator just as built ones do.
            this.SetEventAggregatorProperty(newRepositoryItem);
            m_repositoryItems.Add(newRepositoryItem);
            return returnBool;
        }

        /// <summary>
        /// Looks up through Get&lt;T&gt;, so with no held item but a registered builder, an item is
        /// built and then removed, and the result is still true.
        /// </summary>
        public bool RemoveModelFromRepository<T>()
        {
            T model = this.Get<T>();
            if (model != null)
            {
                IRepositoryItem currentModel = model as IRepositoryItem;
                m_repositoryItems.Remove(currentModel);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes each held data model back to its source in insertion order; items that are not
        /// IDataPresentationModel are skipped.
        /// </summary>
        public void SaveToSourceObjects()
        {
            foreach (IRepositoryItem model in m_repositoryItems)
            {
                var item = model as IDataPresentationModel;
                item?.UpdateToSourceObject();
            }
        }

        /// <summary>
        /// Reloads each held data model from its source, with the same order and skipping as
        /// SaveToSourceObjects.
        /// </summary>
        public void RetrieveFromSourceObjects()
        {
            foreach (IRepositoryItem model in m_repositoryItems)
            {
                var item = model as IDataPresentationModel;
                item?.RetrieveFromSourceObject();
            }
        }

        private IRepositoryItem GetItemFromRepository<T>()
        {
            return m_repositoryItems.FirstOrDefault(x => x is T);
        }

        private IRepositoryItem AddItemToRepository(Type interfaceObjectType)
        {
            IRepositoryItem returnItem = null;
            // FirstOrDefault on a KeyValuePair yields a pair with null Key and Value when nothing
            // matches, hence the null checks below.
            KeyValuePair<IRepositoryItemBuilder, object> item =
                m_availableTypes.FirstOrDefault(x => x.Key.GetInterfaceItemType == interfaceObjectType);

            IRepositoryItemBuilder provider = item.Key;
            object instance = item.Value;
            // A registered builder with a null source is treated as unregistered, so nothing is
            // built or cached.
            if(provider !=null && instance != null)
            {
                returnItem = provider.Create(instance);
                this.SetEventAggregatorProperty(returnItem);
                m_repositoryItems.Add(returnItem);
            }
            return returnItem;
        }

        /// <summary>
        /// Only SubmitEventItem instances receive the aggregator; other items pass through
        /// unchanged.
        /// </summary>
        private void SetEventAggregatorProperty(object repositoryItem)
        {
            SubmitEventItem submitEventItem = repositoryItem as SubmitEventItem;
            if(submitEventItem.IsNotNull())
            {
                submitEventItem.RepositoryEventAggregator = this.EventAggregator;
            }
        }
    }
}
