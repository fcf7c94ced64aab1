using System;

namespace JALROTIX.PVcPrjOrgPackage.Interfaces.Events
{
    /// <summary>
    /// Represents the Project Organizer Event Publisher that raises the events to which the ecosystem can subscibe.
    /// </summary>
    public class PVcProjectOrganizerEventPublisher
    {
        /// <summary>
        /// Represents the PVcApplicationCreated event.
        /// </summary>
        private event EventHandler<EventArgs> m_PVcApplicationCreatedEvent;

        /// <summary>
        /// Represents the PVcScreenNumberChanged event.
        /// </summary>
        private event EventHandler<PVcScreenEventArgs> m_PVcScreenNumberChangedEvent;

        /// <summary>
        /// Represents the PVcScreenNameChanged event.
        /// </summary>
        private event EventHandler<PVcScreenEventArgs> m_PVcScreenNameChangedEvent;

        /// <summary>
        /// Represents the PVcScreenAdded event.
        /// </summary>
        private event EventHandler<PVcScreenEventArgs> m_PVcScreenAddedEvent;

        /// <summary>
        /// Represents the PVcScreenDeleted event.
        /// </summary>
        private event EventHandler<PVcScreenEventArgs> m_PVcScreenDeletedEvent;

        /// <summary>
        /// Represents the PVcApplicationClosed event.
        /// </summary>
        private event EventHandler<EventArgs> m_PVcApplicationClosedEvent;

        /// <summary>
        /// Represents the PVcApplicationSaved event.
        /// </summary>
        private event EventHandler<EventArgs> m_PVcApplicationSavedEvent;

        /// <summary>
        /// Represents the CCWHMINodeAdded event.
        /// </summary>
        private event EventHandler<EventArgs> m_CCWHMINodeAdded;

        /// <summary>
        /// Represents the CCWHMINodeRemoved event.
        /// </summary>
        private event EventHandler<EventArgs> m_CCWHMINodeRemoved;

        /// <summary>
        /// Represents the TagAddressDoubleClicked event.
        /// </summary>
        private event EventHandler<PVcTagEventArgs> m_TagAddressDoubleClicked;

        /// <summary>
        /// Represents the PVcValidityChangedEvent.
        /// </summary>
        private event EventHandler<EventArgs> m_PVcValidityChangedEvent;

        /// <summary>
        /// Represents the PVcApplicationNameChangedEvent.
        /// </summary>
        private event EventHandler<PVcNameEventArgs> m_PVcApplicationNameChangedEvent;

        /// <summary>
        /// Represents the PVcApplicationDirty event.
        /// </summary>
        private event EventHandler<EventArgs> m_PVcApplicationDirtyEvent;

        /// <summary>
        /// Represents the PVcApplicationUploadEvent.
        /// </summary>
        private event EventHandler<WorkflowEventArgs> m_PVcApplicationUploadEvent;        

        /// <summary>
        /// Represents the PVcChangeCatalogEvent.
        /// </summary>
        private event EventHandler<PVcChangeCatalogEventArgs> m_PVcChangeCatalogEvent;        

        /// <summary>
        /// Represents PDNameChangedEvent event.
        /// </summary>
        private event EventHandler<CommonLibrary.Designtime.Events.NameEventArgs> m_PVcPDNameChangedEvent;        

       /// <summary>
       /// Represents the PVcImportTags event.
       /// </summary>
        private event EventHandler<EventArgs> m_PVcImportTags;

        /// <summary>
        /// Represents the PVcValidityChanged event.
        /// </summary>
        public event EventHandler<EventArgs> PVcValidityChangedEvent
        {
            // Each public event forwards add and remove to a private backing event, so only this
            // class can raise or clear the handler list; callers can only attach or detach.
            add
            {
                // Adding the same handler twice subscribes it twice and it then runs twice per
                // raise; each registration needs its own remove.
                m_PVcValidityChangedEvent += value;
            }

            remove
            {
                // Removing a handler that was never added leaves the list unchanged and throws
                // nothing, by ordinary delegate rules.
                m_PVcValidityChangedEvent -= value;
            }
        }

        /// <summary>
        /// Represents the PVcApplicationDirty event.
        /// </summary>
        public event EventHandler<EventArgs> PVcApplicationDirtyEvent
        {
            // The dirty event carries plain EventArgs, so subscribers learn only that the
            // application changed, not what changed.
            add
            {
                m_PVcApplicationDirtyEvent += value;
            }

            remove
            {
                m_PVcApplicationDirtyEvent -= value;
            }
        }

        /// <summary>
        /// Represents the PVcApplicationName Changed event.
        /// </summary>
        public event EventHandler<PVcNameEventArgs> PVcApplicationNameChangedEvent
        {
            // The name-changed handlers receive PVcNameEventArgs built from the application id and
            // new name passed to the raise method.
            add
            {
                m_PVcApplicationNameChangedEvent += value;
            }

            remove
            {
                m_PVcApplicationNameChangedEvent -= value;
            }
        }

        /// <summary>
        /// Gets or sets the PVcApplicationClosedEvent event.
        /// </summary>
        public event EventHandler<EventArgs> PVcApplicationClosedEvent
        {
            add
            {
                m_PVcApplicationClosedEvent += value;
            }

            remove
            {
                m_PVcApplicationClosedEvent -= value;
            }
        }

        /// <summary>
        /// Gets or sets the PVcApplicationSaved event.
        /// </summary>
        public event EventHandler<EventArgs> PVcApplicationSavedEvent
        {
            add
            {
                m_PVcApplicationSavedEvent += value;
            }

            remove
            {
                m_PVcApplicationSavedEvent -= value;
            }
        }

        /// <summary>
        /// Gets or sets the PVcApplicationCreated event.
        /// </summary>
        public event EventHandler<EventArgs> PVcApplicationCreatedEvent
        {
            add
            {
                m_PVcApplicationCreatedEvent += value;
            }

            remove
            {
                m_PVcApplicationCreatedEvent -= value;
            }
        }

        /// <summary>
        /// Gets or sets the PVcScreenNumberChanged event.
        /// </summary>
        public event EventHandler<PVcScreenEventArgs> PVcScreenNumberChangedEvent
        {
            // The four screen events all share PVcScreenEventArgs, so one handler can be attached
            // to several of them and tell them apart only by which event it is subscribed to.
            add
            {
                m_PVcScreenNumberChangedEvent += value;
            }

            remove
            {
                m_PVcScreenNumberChangedEvent -= value;
            }
        }

        /// <summary>
        /// Gets or sets the PVcScreenNameChanged event.
        /// </summary>
        public event EventHandler<PVcScreenEventArgs> PVcScreenNameChangedEvent
        {
            add
            {
                m_PVcScreenNameChangedEvent += value;
            }

            remove
            {
                m_PVcScreenNameChangedEvent -= value;
            }
        }

        /// <summary>
        /// Gets or sets the PVcScreenAdded event.
        /// </summary>
        public event EventHandler<PVcScreenEventArgs> PVcScreenAddedEvent
        {
            add
            {
                m_PVcScreenAddedEvent += value;
            }

            remove
            {
                m_PVcScreenAddedEvent -= value;
            }
        }

       
        /// <summary>
        /// Gets or sets the PVcScreenDeleted event.
        /// </summary>
        public event EventHandler<PVcScreenEventArgs> PVcScreenDeletedEvent
        {
            add
            {
                m_PVcScreenDeletedEvent += value;
            }

            remove
            {
                m_PVcScreenDeletedEvent -= value;
            }
        }

           /// <summary>
           /// Gets or sets the CCWHMINodeAddedEvent event.
           /// </summary>
           public event EventHandler<EventArgs> CCWHMINodeAddedEvent
           {
               // The CCW HMI node events carry no data; a subscriber must query the service for
               // the current state after being notified.
               add
               {
                   m_CCWHMINodeAdded += value;
               }

               remove
               {
                   m_CCWHMINodeAdded -= value;
               }
           }

           /// <summary>
           /// Gets or sets the CCWHMINodeRemovedEvent event.
           /// </summary>
           public event EventHandler<EventArgs> CCWHMINodeRemovedEvent
           {
               add
               {
                   m_CCWHMINodeRemoved += value;
               }

               remove
               {
                   m_CCWHMINodeRemoved -= value;
               }
           }

           /// <summary>
           /// Gets or sets the TagAddressDoubleClicked event.
           /// </summary>
           public event EventHandler<PVcTagEventArgs> TagAddressDoubleClickedEvent
           {
               // Handlers of this event receive the tag id and tag name supplied to
               // FireTagAddressDoubleClickedEvent.
               add
               {
                   m_TagAddressDoubleClicked += value;
               }

               remove
               {
                   m_TagAddressDoubleClicked -= value;
               }
           }

           
        /// <summary>
        /// Gets or sets the PVcImportTags event.
        /// </summary>
        public event EventHandler<EventArgs> ImportTagsEvent
        {
            // The public name ImportTagsEvent differs from its backing field and from the raise
            // method FireImportTagsClickedEvent; a search for any one name misses the others.
            add
            {
                m_PVcImportTags += value;
            }

            remove
            {
                m_PVcImportTags -= value;
            }
        }

        /// <summary>
        /// Gets or sets the PVcApplicationUploadEvent event.
        /// </summary>
        public event EventHandler<WorkflowEventArgs> PVcApplicationUploadEvent
        {
            add
            {
                m_PVcApplicationUploadEvent += value;
            }

            remove
            {
                m_PVcApplicationUploadEvent -= value;
            }
        }

        /// <summary>
        /// Gets or sets the PVcChangeCatalogEvent event.
        /// </summary>
        public event EventHandler<PVcChangeCatalogEventArgs> PVcChangeCatalogEvent
        {
            // Catalog change handlers receive the application name and the catalog name, both as
            // strings.
            add
            {
                m_PVcChangeCatalogEvent += value;
            }

            remove
            {
                m_PVcChangeCatalogEvent -= value;
            }
        }

       /// <summary>
       /// Raises the PVcScreenNumberChanged event.
       /// </summary>
       /// <param name="screenId">Screen Id is the Unique screen Id.</param>
       /// <param name="screenNumber">Screen Number is the number of the screen.</param>
        /// <param name="screenName">Screen Name is the Name of the screen.</param>
       public void FirePVcScreenNumberChangedEvent(int screenId, int screenNumber, string screenName)
       {
           // Every raise builds fresh arguments from the parameters, so one subscriber's view of
           // the values is not shared with an earlier raise.
           PVcScreenEventArgs args = new PVcScreenEventArgs(screenId, screenNumber, screenName);
           // Raising goes through EventHelper.Fire with the backing field, which is null while
           // nobody is subscribed; the null case is left to that helper.
           EventHelper.Fire(m_PVcScreenNumberChangedEvent, this, args);
       }

       /// <summary>
       /// Raises the PVcScreenNameChanged event.
       /// </summary>
       /// <param name="screenId">Screen Id is the Unique screen Id.</param>
       /// <param name="screenNumber">Screen Number is the number of the screen.</param>
       /// <param name="screenName">Screen Name is the Name of the screen.</param>
       public void FirePVcScreenNameChangedEvent(int screenId, int screenNumber, string screenName)
       {
           PVcScreenEventArgs args = new PVcScreenEventArgs(screenId, screenNumber, screenName);
           EventHelper.Fire(m_PVcScreenNameChangedEvent, this, args);
       }

        /// <summary>
        /// Raises the Panel Device name changed event.
        /// </summary>
        /// <param name="Id">Id corresponds to PanelDevice Id.</param>
        /// <param name="Name">Name corresponds to PanelDevice Name.</param>
        public void FirePVcPannelDeviceNameChangedEvent(int Id, string Name)
        {
            // This uses the NameEventArgs from the common library, not PVcNameEventArgs, so it
            // cannot be handled by a PVcNameEventArgs handler.
            CommonLibrary.Designtime.Events.NameEventArgs args = new CommonLibrary.Designtime.Events.NameEventArgs(Id, Name);
            // No public add or remove accessor exposes this backing event, so from the code shown
            // nothing outside this class can subscribe to it.
            EventHelper.Fire(m_PVcPDNameChangedEvent, this, args);
        }
       
       /// <summary>
       /// Raises the PVcApplicationCreated event.
       /// </summary>
       public void FirePVcApplicationCreatedEvent()
       {
           // A new EventArgs instance is created on each raise even though it holds no data.
           EventArgs args = new EventArgs();
           EventHelper.Fire(m_PVcApplicationCreatedEvent, this, args);
       }

       /// <summary>
       /// Raises the PVcApplicationClosed event.
       /// </summary>
       public void FirePVcApplicationClosedEvent()
       {
          EventArgs args = new EventArgs();
          EventHelper.Fire(m_PVcApplicationClosedEvent, this, args);
       }

       /// <summary>
       /// Raises the PVcApplicationSaved event.
       /// </summary>
       public void FirePVcApplicationSavedEvent()
       {
          EventArgs args = new EventArgs();
          EventHelper.Fire(m_PVcApplicationSavedEvent, this, args);
       }

       /// <summary>
       /// Raises the PVcScreenAdded event.
       /// </summary>
       /// <param name="screenId">Screen Id is the Unique screen Id </param>
       /// <param name="screenNum">Screen Number is the number of the screen that was added.</param>
        /// <param name="screenName">Screen Name is the Name of the screen.</param>
       public void FirePVcScreenAddedEvent(int screenId, int screenNum, string screenName)
       {
           PVcScreenEventArgs args = new PVcScreenEventArgs(screenId, screenNum, screenName);
           EventHelper.Fire(m_PVcScreenAddedEvent, this, args);
       }

       /// <summary>
       /// Raises the PVcScreenDeleted event.
       /// </summary>
       /// <param name="screenId">Screen Id is the Unique screen Id </param>
       /// <param name="screenNum">Screen Number is the number of the screen that was deleted.</param>
        /// <param name="screenName">Screen Name is the Name of the screen.</param>
       public void FirePVcScreenDeletedEvent(int screenId, int screenNum, string screenName)
       {
           PVcScreenEventArgs args = new PVcScreenEventArgs(screenId, screenNum, screenName);
           EventHelper.Fire(m_PVcScreenDeletedEvent, this, args);
       }

        /// <summary>
        /// Raises the PVcApplicationNameChanged event.
        /// </summary>
        /// <param name="appId">App Id is the application id .</param>
        /// <param name="appName">App Name is the application name.</param>
        public void FirePVcApplicationNameChangedEvent(int appId, string appName)
        {
            PVcNameEventArgs args = new PVcNameEventArgs(appId, appName);
            EventHelper.Fire(m_PVcApplicationNameChangedEvent, this, args);
        }

        /// <summary>
        /// Raises the PVcValidityChanged event.
        /// </summary>
        public void FirePVcValidityChangedEvent()
       {
           // Validity changed carries no new state; subscribers have to read the validity from the
           // service themselves.
           EventArgs args = new EventArgs();
           EventHelper.Fire(m_PVcValidityChangedEvent, this, args);
       }

       /// <summary>
       /// Raises the PVcApplicationDirty event.
       /// </summary>
       public void FirePVcApplicationDirtyEvent()
       {
           EventArgs args = new EventArgs();
           EventHelper.Fire(m_PVcApplicationDirtyEvent, this, args);
       }



           /// <summary>
           /// Raises the CCWHMINodeAdded event.
           /// </summary>
           public void FireCCWHMINodeAddedEvent()
           {
               EventArgs args = new EventArgs();
               EventHelper.Fire(m_CCWHMINodeAdded, this, args);
           }

           /// <summary>
           /// Raises the CCWHMINodeRemoved event.
           /// </summary>
           public void FireCCWHMINodeRemovedEvent()
           {
               EventArgs args = new EventArgs();
               EventHelper.Fire(m_CCWHMINodeRemoved, this, args);
           }

           /// <summary>
           /// The tag id and tag name are passed through unchanged into PVcTagEventArgs.
           /// </summary>
           public void FireTagAddressDoubleClickedEvent(int tagId, string tagName)
           {
               PVcTagEventArgs args = new PVcTagEventArgs(tagId, tagName);
               EventHelper.Fire(m_TagAddressDoubleClicked, this, args);
           }

           /// <summary>
           /// Raises the  PVcApplicationUploadEvent.
           /// </summary>
           public void FirePVcApplicationUploadEvent(WorkflowEventArgs args)
           {
               // The caller's WorkflowEventArgs instance is handed on as is, so every subscriber
               // and the caller share that one object and see each other's changes to it.
               EventHelper.Fire(m_PVcApplicationUploadEvent, this, args);
           }

           /// <summary>
           /// Raises the PVcChangeCatalogEvent event.
           /// </summary>
           public void FirePVcChangeCatalogChangedEvent(string applicationName, string catalogName)
           {
               // The argument order is application name first, then catalog name, matching the
               // PVcChangeCatalogEventArgs constructor.
               PVcChangeCatalogEventArgs args = new PVcChangeCatalogEventArgs(applicationName, catalogName);
               EventHelper.Fire(m_PVcChangeCatalogEvent, this, args);
           }
           
           /// <summary>
           /// Raises the ImportTags event.
           /// </summary>
           public void FireImportTagsClickedEvent()
           {
               // Raising this event only notifies subscribers; the import itself is done by
               // whoever handles it.
               EventArgs args = new EventArgs();
               EventHelper.Fire(m_PVcImportTags, this, args);
           }
    }
}
