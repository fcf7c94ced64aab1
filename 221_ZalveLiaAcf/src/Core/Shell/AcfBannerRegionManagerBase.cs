/*
 * Abstract service base that holds a banner region's bounds, required height and visibility, and
 * raises a change event for each. Every read, every write and every event subscription takes the
 * SyncRoot lock. A setter raises its event only when the new value differs from the stored one.
 * Bounds can be written only by derived classes through BoundsCore, while RequiredHeight and
 * Visible have public setters.
 */
using System;
using System.Drawing;

namespace ZalveLia.Acf.Core.Shell
{
    /// <summary>
    /// Classe de base pour les banner services des fenetre.
    /// </summary>
    public abstract class AcfBannerRegionManagerBase : AcfService, IAcfBannerRegionManager
    {
        /// <summary>
        /// Initialisation.
        /// </summary>
        /// <param name="provider"></param>
        public AcfBannerRegionManagerBase(IServiceProvider provider)
            : base(provider)
        {
            // These starting values are the baseline for change detection. Setting Visible to
            // false or RequiredHeight to 0 before any other change raises no event.
            _bounds = Rectangle.Empty;
            _requiredHeight = 0;
            _isVisible = false;
        }
        /// <summary>
        /// Set the bounds.
        /// </summary>
        protected Rectangle BoundsCore
        {
            // Example: assigning the same rectangle twice raises BoundsChanged only once, on the
            // first assignment.
            set
            {
                lock (SyncRoot)
                {
                    if (_bounds != value)
                    {
                        _bounds = value;
                        if (_boundsChanged != null)
                        {
                            // Handlers run while SyncRoot is still held. Because lock is
                            // re-entrant, a handler that reads Bounds on the same thread does not
                            // block.
                            _boundsChanged(this, EventArgs.Empty);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Private backing delegate. The public accessors below wrap += and -= in the same lock
        /// that is held while the event is raised.
        /// </summary>
        event EventHandler _boundsChanged;
        public event EventHandler BoundsChanged
        {
            add
            {
                lock (SyncRoot)
                {
                    _boundsChanged += value;
                }
            }
            remove
            {
                lock (SyncRoot)
                {
                    _boundsChanged -= value;
                }
            }
        }

        event EventHandler _requiredHeightChanged;
        public event EventHandler RequiredHeightChanged
        {
            add
            {
                lock (SyncRoot)
                {
                    _requiredHeightChanged += value;
                }
            }
            remove
            {
                lock (SyncRoot)
                {
                    _requiredHeightChanged -= value;
                }
            }
        }

        event EventHandler _visibleChanged;
        public event EventHandler VisibleChanged
        {
            add
            {
                lock (SyncRoot)
                {
                    _visibleChanged += value;
                }
            }
            remove
            {
                lock (SyncRoot)
                {
                    _visibleChanged -= value;
                }
            }
        }
        Rectangle _bounds;
        public Rectangle Bounds
        {
            get
            {
                lock (SyncRoot)
                {
                    // Read under the lock so that a reader never sees a Rectangle, a multi-field
                    // struct, halfway through an update.
                    return _bounds;
                }
            }
        }

        int _requiredHeight;
        public int RequiredHeight
        {
            get
            {
                lock (SyncRoot)
                {
                    return _requiredHeight;
                }
            }
            set
            {
                lock (SyncRoot)
                {
                    // Example: with RequiredHeight at 0, setting 40 raises RequiredHeightChanged,
                    // and setting 40 again raises nothing.
                    if (_requiredHeight != value)
                    {
                        _requiredHeight = value;
                        if (_requiredHeightChanged != null)
                        {
                            _requiredHeightChanged(this, EventArgs.Empty);
                        }
                    }
                }
            }
        }

        bool _isVisible;
        public bool Visible
        {
            get
            {
                lock (SyncRoot)
                {
                    return _isVisible;
                }
            }
            set
            {
                lock (SyncRoot)
                {
                    if (_isVisible != value)
                    {
                        // The field is updated before handlers run, so a handler that reads
                        // Visible sees the new value.
                        _isVisible = value;
                        if (_visibleChanged != null)
                        {
                            _visibleChanged(this, EventArgs.Empty);
                        }
                    }
                }
            }
        }
    }
}
