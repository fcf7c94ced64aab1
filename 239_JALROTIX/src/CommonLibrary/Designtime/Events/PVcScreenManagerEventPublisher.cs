/*
 * Publishes screen notifications for added, deleted, renamed and renumbered screens with
 * ScreenEventArgs, and UDO added and deleted notifications with NameEventArgs. Each public event
 * forwards add and remove to a private backing event. Each Fire method packs its parameters into a
 * new argument object and hands the backing event to EventHelper.Fire. An event with no
 * subscribers is therefore skipped, and a throwing handler does not stop the others. The publisher
 * keeps no screen state of its own; callers pick the Fire method that matches the change.
 */
using System;

namespace JALROTIX.CommonLibrary.Designtime.Events
{
    /// <summary>
    /// Arguments for screen events, holding an id, a number and a name. All three are set by the
    /// constructor and stay publicly settable. Because every handler of one fire receives the same
    /// object, a change made by one handler is seen by the handlers after it.
    /// </summary>
    public class ScreenEventArgs : EventArgs
    {
        public ScreenEventArgs(int id, int number, string name)
        {
            Id = id;
            Number = number;
            Name = name;
        }

        public int Id { get; set; }
        public int Number { get; set; }
        public string Name { get; set; }
    }

    public class PVcScreenManagerEventPublisher
    {
        /// <summary>
        /// Private backing events. The Fire methods use them directly because the public events
        /// below define their own accessors.
        /// </summary>
        private event EventHandler<ScreenEventArgs> m_ScreenNumberChangedEvent;

        private event EventHandler<ScreenEventArgs> m_ScreenNameChangedEvent;

        private event EventHandler<ScreenEventArgs> m_ScreenDeletedEvent;

        private event EventHandler<ScreenEventArgs> m_ScreenAddedEvent;

        private event EventHandler<NameEventArgs> m_UDOAddedEvent;

        private event EventHandler<NameEventArgs> m_UDODeletedEvent;

        /// <summary>
        /// All four screen Fire methods take the same id, number and name triple, so a handler
        /// receives the same three fields whichever change is reported.
        /// </summary>
        public void FireScreenNumberChangedEvent(int screenId, int screenNumber, string screenName)
        {
            ScreenEventArgs args = new ScreenEventArgs(screenId, screenNumber, screenName);
            EventHelper.Fire(m_ScreenNumberChangedEvent, this, args);
        }

        public void FireScreenNameChangedEvent(int screenId, int screenNumber, string screenName)
        {
            ScreenEventArgs args = new ScreenEventArgs(screenId, screenNumber, screenName);
            EventHelper.Fire(m_ScreenNameChangedEvent, this, args);
        }

        public void FireScreenDeletedEvent(int screenId, int screenNum, string screenName)
        {
            ScreenEventArgs args = new ScreenEventArgs(screenId, screenNum, screenName);
            EventHelper.Fire(m_ScreenDeletedEvent, this, args);
        }

        public void FireScreenAddedEvent(int screenId, int screenNumber, string screenName)
        {
            ScreenEventArgs args = new ScreenEventArgs(screenId, screenNumber, screenName);
            EventHelper.Fire(m_ScreenAddedEvent, this, args);
        }

        /// <summary>
        /// UDO events reuse NameEventArgs, carrying an id and a name but no number.
        /// </summary>
        public void FireUDODeletedEvent(int udoId, string udoName)
        {
            NameEventArgs args = new NameEventArgs(udoId, udoName);
            EventHelper.Fire(m_UDODeletedEvent, this, args);
        }

        public void FireUDOAddedEvent(int udoId, string udoName)
        {
            NameEventArgs args = new NameEventArgs(udoId, udoName);
            EventHelper.Fire(m_UDOAddedEvent, this, args);
        }

        /// <summary>
        /// Fired when the screen mumber change
        /// </summary>
        public event EventHandler<ScreenEventArgs> ScreenNumberChangedEvent
        {
            // Subscriptions go straight to the backing event, so adding the same handler twice
            // makes it run twice per fire.
            add { m_ScreenNumberChangedEvent += value; }
            remove { m_ScreenNumberChangedEvent -= value; }
        }

        /// <summary>
        /// Fired when the screen name change
        /// </summary>
        public event EventHandler<ScreenEventArgs> ScreenNameChangedEvent
        {
            add { m_ScreenNameChangedEvent += value; }
            remove { m_ScreenNameChangedEvent -= value; }
        }

        /// <summary>
        /// Fired when the screen deleted
        /// </summary>
        public event EventHandler<ScreenEventArgs> ScreenDeletedEvent
        {
            add { m_ScreenDeletedEvent += value; }
            remove { m_ScreenDeletedEvent -= value; }
        }

        /// <summary>
        /// Fired when the screen added
        /// </summary>
        public event EventHandler<ScreenEventArgs> ScreenAddedEvent
        {
            add { m_ScreenAddedEvent += value; }
            remove { m_ScreenAddedEvent -= value; }
        }

        /// <summary>
        /// Fired when UDO Added
        /// </summary>
        public event EventHandler<NameEventArgs> UDOAddedEvent
        {
            add { m_UDOAddedEvent += value; }
            remove { m_UDOAddedEvent -= value; }
        }

        /// <summary>
        /// Fired when UDO Deleted
        /// </summary>
        public event EventHandler<NameEventArgs> UDODeletedEvent
        {
            add { m_UDODeletedEvent += value; }
            remove { m_UDODeletedEvent -= value; }
        }

    }
}
