using System.Collections.ObjectModel;
using System.Xml.Linq;
using System.Linq;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    /// <summary>
    /// Defines a collection which synchronizes itself with its parent XML node.
    /// </summary>
    /// <typeparam name="T">The collection type.</typeparam>
    public class XmlCollection<T> : Collection<T>
        where T : XmlBase, new()
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="parentElement">The parent XML node.</param>
        public XmlCollection(XElement parentElement)
        {
            this.ParentElement = parentElement;
        }

        /// <summary>
        /// Gets the containing XML node.
        /// </summary>
        /// <value>The parent <see cref="XElement"/>.</value>
        public XElement ParentElement
        {
            get { return this._parentElement; }
            // Setting the parent loads one item per matching child element; items already in the
            // collection are kept, so setting it twice duplicates entries.
            set
            {
                this._parentElement = value;

                // The elements are copied to an array first because item setup may change the
                // parent's child list during enumeration.
                foreach (var element in ParentElement.Elements(this._dummy.ElementName).ToArray())
                {
                    try
                    {
                        // The flag stops InsertItem from adding back an element that is already a
                        // child of the parent.
                        this._isSettingParentElement = true;

                        var item = new T();
                        item.Element = element;

                        base.Add(item);
                    }
                    finally
                    {
                        this._isSettingParentElement = false;
                    }
                }
            }
        }

        /// <summary>
        /// Overriden to remove XML nodes from the parent document when this collection is
        /// cleared.
        /// </summary>
        protected override void ClearItems()
        {
            // Each item's XML node is detached before the list is emptied, keeping the document
            // and the collection in step.
            foreach (var item in this)
            {
                item.Element.Remove();
            }

            base.ClearItems();
        }

        /// <summary>
        /// Overriden to add the new element into the parent XML node.
        /// </summary>
        /// <param name="index">Insertion index.</param>
        /// <param name="item">Inserted item.</param>
        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);

            // Items added by user code have their element appended at the end of the parent,
            // whatever the insertion index, so document order can differ from list order.
            if (this._isSettingParentElement == false)
            {
                this.ParentElement.Add(item.Element);
            }
        }

        /// <summary>
        /// Overriden to remove the given item's XML node from the parent XML node.
        /// </summary>
        /// <param name="index">Index of the item to remove.</param>
        protected override void RemoveItem(int index)
        {
            var item = base[index];
            item.Element.Remove();

            base.RemoveItem(index);
        }

        /// <summary>
        /// Overriden to update the parent XML node with the given item.
        /// </summary>
        /// <param name="index">Item index.</param>
        /// <param name="item">Item.</param>
        protected override void SetItem(int index, T item)
        {
            // The replacement's element is appended at the end of the parent, not at the old
            // element's position.
            var old = base[index];
            old.Element.Remove();

            this.ParentElement.Add(item.Element);
            base.SetItem(index, item);
        }

        private XElement _parentElement;

        private bool _isSettingParentElement;

        /// <summary>
        /// An instance created only to read ElementName, which selects the child elements that
        /// belong to this collection.
        /// </summary>
        private readonly T _dummy = new T();
    }
}
