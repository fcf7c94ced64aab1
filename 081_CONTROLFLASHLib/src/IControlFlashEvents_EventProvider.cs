/*
 * Bridges .NET event subscriptions to a COM connection point. Each add_ method looks up the
 * connection point on the wrapped container when none is held, advises a fresh sink helper
 * carrying that one handler, and keeps the helper in a list. Each remove_ method finds the first
 * helper whose delegate for that event equals the handler and unadvises it by cookie. When that
 * was the last subscription, it releases the connection point and drops the list, so the next add
 * starts over through Init. All this state is shared by the eight event kinds and changed only
 * under a lock on the provider.
 */
namespace CONTROLFLASHLib {
    using System;
    using System.Runtime.InteropServices;
    using System.Collections;
    
    
    internal sealed partial class IControlFlashEvents_EventProvider : IControlFlashEvents_Event, IDisposable {
        
        /// <summary>
        /// Set once by the constructor; Init queries it again each time the connection point has to
        /// be acquired.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Holds one sink helper per live subscription of any event kind. It is null before the
        /// first add and again after the last remove.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// A null value means no subscription is live, and each add_ method tests it to decide
        /// whether Init must run.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Called only under the lock from an add_ method. The fields are assigned only after
        /// FindConnectionPoint returns, so if the lookup throws both stay null and a later add can
        /// try again.
        /// </summary>
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tempConnectionPoint = null;
            Guid TempGUID;
            // These 16 bytes form the IID of the outgoing event interface requested below;
            // changing any byte asks the container for a different interface.
            TempGUID = new Guid(new Byte[16] {64, 20, 252, 95, 225, 202, 212, 17, 150, 120, 0, 80, 218, 200, 107, 82});
            this.m_ConnectionPointContainer.FindConnectionPoint(ref TempGUID, out tempConnectionPoint);
            this.m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(tempConnectionPoint));
            // A new empty list is created here. It can only have been null, because it is cleared
            // together with the connection point.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Each subscription, even a repeat of the same handler, gets its own sink and its own
        /// Advise, so the native side holds one connection per subscription.
        /// </summary>
        public void add_OnProgressChanged(IControlFlashEvents_OnProgressChangedEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                IControlFlashEvents_SinkHelper eventSinkHelper = new IControlFlashEvents_SinkHelper();
                int cookie = 0;
                // Advise runs before the helper is stored. If it throws, nothing is added, and the
                // lock statement still releases the lock.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                // The cookie stays with the helper because Unadvise needs it to disconnect exactly
                // this sink. An event that arrives between Advise and the delegate assignment
                // finds the delegate null and is ignored.
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_OnProgressChangedDelegate = handler;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }
        
        /// <summary>
        /// Returns quietly when nothing was ever subscribed or everything has already been removed,
        /// because the list is null in both cases.
        /// </summary>
        public void remove_OnProgressChanged(IControlFlashEvents_OnProgressChangedEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers == null)) {
                    return;
                }
                // The count is read before any removal, so count <= 1 below means this was the
                // last helper. With two helpers the count is 2 and the connection point stays;
                // removing the remaining one later sees a count of 1 and releases it.
                int count = this.m_aEventSinkHelpers.Count;
                int index = 0;
                if ((0 < count)) {
                    do {
                        IControlFlashEvents_SinkHelper eventSinkHelper = ((IControlFlashEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Helpers made for other event kinds have this delegate null and are
                        // skipped. Equals compares target and method, so a new delegate built from
                        // the same method on the same object still matches.
                        if (((eventSinkHelper.m_OnProgressChangedDelegate != null) 
                                    && (((bool)(((object)(eventSinkHelper.m_OnProgressChangedDelegate)).Equals(handler)))) 
                                    == true)) {
                            // Only the first match is removed, so a handler added twice needs two
                            // removes. If nothing matches, the loop ends without any change.
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // Unadvise runs after RemoveAt. If it throws, the helper is already
                            // gone from the list, but the connection point is still held.
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if ((count <= 1)) {
                                // Releasing the runtime callable wrapper and nulling both fields
                                // puts the provider back in its starting state, so the next add_
                                // runs Init again.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                    while ((index < count));
                }
            }
        }
        
        /// <summary>
        /// Follows the same subscribe sequence as add_OnProgressChanged. Only
        /// m_OnEventChangedDelegate is set, so this helper forwards OnEventChanged calls and
        /// ignores the others.
        /// </summary>
        public void add_OnEventChanged(IControlFlashEvents_OnEventChangedEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                IControlFlashEvents_SinkHelper eventSinkHelper = new IControlFlashEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_OnEventChangedDelegate = handler;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }
        
        /// <summary>
        /// Mirrors remove_OnProgressChanged but matches on m_OnEventChangedDelegate. Helpers of
        /// every event kind share one list, so the last-helper test counts subscriptions of all
        /// kinds.
        /// </summary>
        public void remove_OnEventChanged(IControlFlashEvents_OnEventChangedEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers == null)) {
                    return;
                }
                int count = this.m_aEventSinkHelpers.Count;
                int index = 0;
                if ((0 < count)) {
                    do {
                        IControlFlashEvents_SinkHelper eventSinkHelper = ((IControlFlashEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((eventSinkHelper.m_OnEventChangedDelegate != null) 
                                    && (((bool)(((object)(eventSinkHelper.m_OnEventChangedDelegate)).Equals(handler)))) 
                                    == true)) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if ((count <= 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                    while ((index < count));
                }
            }
        }
        
        /// <summary>
        /// Same sequence again, storing the handler in m_OnDoneDelegate of a helper made for this
        /// subscription alone.
        /// </summary>
        public void add_OnDone(IControlFlashEvents_OnDoneEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                IControlFlashEvents_SinkHelper eventSinkHelper = new IControlFlashEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_OnDoneDelegate = handler;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }
        
        /// <summary>
        /// Example: with one OnDone helper and one OnEventChanged helper, the count is 2, so
        /// removing the OnDone handler unadvises its sink but keeps the connection point for the
        /// other.
        /// </summary>
        public void remove_OnDone(IControlFlashEvents_OnDoneEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers == null)) {
                    return;
                }
                int count = this.m_aEventSinkHelpers.Count;
                int index = 0;
                if ((0 < count)) {
                    do {
                        IControlFlashEvents_SinkHelper eventSinkHelper = ((IControlFlashEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((eventSinkHelper.m_OnDoneDelegate != null) 
                                    && (((bool)(((object)(eventSinkHelper.m_OnDoneDelegate)).Equals(handler)))) 
                                    == true)) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // The cookie saved by add_OnDone identifies which native connection to
                            // drop.
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if ((count <= 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                    while ((index < count));
                }
            }
        }
        
        /// <summary>
        /// Same sequence, storing the handler in m_OnProgressChangedMTDelegate; the sink receives
        /// the three-argument MT progress callback.
        /// </summary>
        public void add_OnProgressChangedMT(IControlFlashEvents_OnProgressChangedMTEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                IControlFlashEvents_SinkHelper eventSinkHelper = new IControlFlashEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_OnProgressChangedMTDelegate = handler;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }
        
        /// <summary>
        /// Matches on m_OnProgressChangedMTDelegate. A handler registered through
        /// add_OnProgressChanged is never found here, because that delegate field stays null on MT
        /// helpers.
        /// </summary>
        public void remove_OnProgressChangedMT(IControlFlashEvents_OnProgressChangedMTEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers == null)) {
                    return;
                }
                int count = this.m_aEventSinkHelpers.Count;
                int index = 0;
                if ((0 < count)) {
                    do {
                        IControlFlashEvents_SinkHelper eventSinkHelper = ((IControlFlashEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((eventSinkHelper.m_OnProgressChangedMTDelegate != null) 
                                    && (((bool)(((object)(eventSinkHelper.m_OnProgressChangedMTDelegate)).Equals(handler)))) 
                                    == true)) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if ((count <= 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                    while ((index < count));
                }
            }
        }
        
        /// <summary>
        /// Same sequence, storing the handler in m_OnEventChangedMTDelegate.
        /// </summary>
        public void add_OnEventChangedMT(IControlFlashEvents_OnEventChangedMTEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                IControlFlashEvents_SinkHelper eventSinkHelper = new IControlFlashEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_OnEventChangedMTDelegate = handler;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }
        
        /// <summary>
        /// Matches on m_OnEventChangedMTDelegate. The connection point is released only when this
        /// removal leaves no helpers of any kind.
        /// </summary>
        public void remove_OnEventChangedMT(IControlFlashEvents_OnEventChangedMTEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers == null)) {
                    return;
                }
                int count = this.m_aEventSinkHelpers.Count;
                int index = 0;
                if ((0 < count)) {
                    do {
                        IControlFlashEvents_SinkHelper eventSinkHelper = ((IControlFlashEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((eventSinkHelper.m_OnEventChangedMTDelegate != null) 
                                    && (((bool)(((object)(eventSinkHelper.m_OnEventChangedMTDelegate)).Equals(handler)))) 
                                    == true)) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if ((count <= 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                    while ((index < count));
                }
            }
        }
        
        /// <summary>
        /// Same sequence, storing the handler in m_OnDoneMTDelegate.
        /// </summary>
        public void add_OnDoneMT(IControlFlashEvents_OnDoneMTEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                IControlFlashEvents_SinkHelper eventSinkHelper = new IControlFlashEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_OnDoneMTDelegate = handler;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }
        
        /// <summary>
        /// Matches on m_OnDoneMTDelegate and removes only the first equal helper.
        /// </summary>
        public void remove_OnDoneMT(IControlFlashEvents_OnDoneMTEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers == null)) {
                    return;
                }
                int count = this.m_aEventSinkHelpers.Count;
                int index = 0;
                if ((0 < count)) {
                    do {
                        IControlFlashEvents_SinkHelper eventSinkHelper = ((IControlFlashEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((eventSinkHelper.m_OnDoneMTDelegate != null) 
                                    && (((bool)(((object)(eventSinkHelper.m_OnDoneMTDelegate)).Equals(handler)))) 
                                    == true)) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if ((count <= 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                    while ((index < count));
                }
            }
        }
        
        /// <summary>
        /// Same sequence, storing the handler in m_OnRelativeDeviceChangedDelegate.
        /// </summary>
        public void add_OnRelativeDeviceChanged(IControlFlashEvents_OnRelativeDeviceChangedEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                IControlFlashEvents_SinkHelper eventSinkHelper = new IControlFlashEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_OnRelativeDeviceChangedDelegate = handler;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }
        
        /// <summary>
        /// Matches on m_OnRelativeDeviceChangedDelegate and follows the same last-helper release
        /// rule as the other remove_ methods.
        /// </summary>
        public void remove_OnRelativeDeviceChanged(IControlFlashEvents_OnRelativeDeviceChangedEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers == null)) {
                    return;
                }
                int count = this.m_aEventSinkHelpers.Count;
                int index = 0;
                if ((0 < count)) {
                    do {
                        IControlFlashEvents_SinkHelper eventSinkHelper = ((IControlFlashEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((eventSinkHelper.m_OnRelativeDeviceChangedDelegate != null) 
                                    && (((bool)(((object)(eventSinkHelper.m_OnRelativeDeviceChangedDelegate)).Equals(handler)))) 
                                    == true)) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if ((count <= 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                    while ((index < count));
                }
            }
        }
        
        /// <summary>
        /// Same sequence, storing the handler in m_OnRelativeDeviceChangedMTDelegate.
        /// </summary>
        public void add_OnRelativeDeviceChangedMT(IControlFlashEvents_OnRelativeDeviceChangedMTEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                IControlFlashEvents_SinkHelper eventSinkHelper = new IControlFlashEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_OnRelativeDeviceChangedMTDelegate = handler;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }
        
        /// <summary>
        /// Matches on m_OnRelativeDeviceChangedMTDelegate. After the final removal, the list and
        /// the connection point are both null until the next add.
        /// </summary>
        public void remove_OnRelativeDeviceChangedMT(IControlFlashEvents_OnRelativeDeviceChangedMTEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers == null)) {
                    return;
                }
                int count = this.m_aEventSinkHelpers.Count;
                int index = 0;
                if ((0 < count)) {
                    do {
                        IControlFlashEvents_SinkHelper eventSinkHelper = ((IControlFlashEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((eventSinkHelper.m_OnRelativeDeviceChangedMTDelegate != null) 
                                    && (((bool)(((object)(eventSinkHelper.m_OnRelativeDeviceChangedMTDelegate)).Equals(handler)))) 
                                    == true)) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if ((count <= 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                    while ((index < count));
                }
            }
        }
        
        /// <summary>
        /// The container is cast immediately, so an object without IConnectionPointContainer fails
        /// here with InvalidCastException. No connection is made until the first add_ call.
        /// </summary>
        public IControlFlashEvents_EventProvider(object container) {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
        }

        /// <summary>
        /// Finalization is suppressed once the sinks are released, so cleanup does not run a second time.
        /// </summary>
        public void Dispose()
        {
            this.ReleaseSinks();
            GC.SuppressFinalize(this);
        }
    }
}
