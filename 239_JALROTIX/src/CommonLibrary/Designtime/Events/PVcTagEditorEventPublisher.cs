using System;
using JALROTIX.CommonLibrary.Designtime.Events;

namespace JALROTIX.CommonLibrary.Designtime.Events
{
    /// <summary>
    /// widget event publisher
    /// Widget Event Args classes are inherited from EventArgs
    /// </summary>
    public class TagEventArgs : EventArgs
    {
        /// <summary>
        /// Plain holder of the tag's id and name, with settable properties.
        /// </summary>
        public TagEventArgs(int id, string name)
        {
            Id = id;
            Name = name;
        }
        public int Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Both events have private backing fields, so only the two Fire methods can raise them.
    /// </summary>
    public class PVcTagEditorEventPublisher
    {
        private event EventHandler<TagEventArgs> m_TagAddressDoubleClicked;

        private event EventHandler<EventArgs> m_ImportTagsClicked;

        /// <summary>
        /// fire TagAddressDoubleClickedEvent
        /// </summary>
        public void FireTagAddressDoubleClickedEvent(int tagId, string tagName)
        {
            // The id and name are forwarded as given; subscribers decide what a double-click on
            // the address does.
            TagEventArgs args = new TagEventArgs(tagId, tagName);
            EventHelper.Fire(m_TagAddressDoubleClicked, this, args);
        }

        /// <summary>
        /// Fired when tag Address DoubleClicked
        /// </summary>
        public event EventHandler<TagEventArgs> TagAddressDoubleClickedEvent
        {
            add { m_TagAddressDoubleClicked += value; }
            remove { m_TagAddressDoubleClicked -= value; }
        }

        /// <summary>
        /// fire ImportTagsClickedEvent
        /// </summary>
        public void FireImportTagsClickedButton()
        {
            // Carries no data; the subscriber is expected to run the import itself.
            EventArgs args = new EventArgs();
            EventHelper.Fire(m_ImportTagsClicked, this, args);
        }

        /// <summary>
        /// Fired when Import Tags Clicked
        /// </summary>
        public event EventHandler<EventArgs> ImportTagsClickedEvent
        {
            add { m_ImportTagsClicked += value; }
            remove { m_ImportTagsClicked -= value; }
        }
    }
}
