#pragma warning disable 1591

using System;
using Microsoft.Win32;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

namespace AxRSWHOLib
{
    /// <summary>
    /// The Clsid attribute carries the same class id that the constructor passes to AxHost.
    /// DefaultEvent makes SelChanged the event a designer wires up by default.
    /// </summary>
    [DesignTimeVisible(true)]
    [ClsidAttribute("{172c823f-7624-11d0-a1bf-0060b01a661c}")]
    [DefaultEvent("SelChanged")]
    public class AxRSWho : AxHost
    {

        /// <summary>
        /// Typed view of the hosted control, assigned only in AttachInterfaces. It is null until
        /// then, or for good if the cast there fails, and every member checks it before forwarding.
        /// </summary>
        private RSWHOLib._DRSWho ocx;

        /// <summary>
        /// Receives the control's COM event callbacks and relays them into the Raise methods below.
        /// It is created in CreateSink.
        /// </summary>
        private AxRSWhoEventMulticaster eventMulticaster;

        /// <summary>
        /// Connection between the control's event source and eventMulticaster, which DetachSink
        /// disconnects. It stays null if CreateSink fails before assigning it.
        /// </summary>
        private AxHost.ConnectionPointCookie cookie;

        /// <summary>
        /// AxHost uses the class id string to create the underlying control.
        /// </summary>
        public AxRSWho() : 
                base("172c823f-7624-11d0-a1bf-0060b01a661c")
        {
            // Registers AboutBox so AxHost can show the control's about dialog. That call still
            // throws if ocx has not been attached yet.
            SetAboutBoxDelegate(new AxHost.AboutBoxDelegate(AboutBox));
        }

        /// <summary>
        /// Each property carries the dispatch id of the matching member on the control. Hidden
        /// stops the designer from writing an assignment for the property into generated code, so a
        /// value must be set in code once the control exists.
        /// </summary>
        [DispId(-504)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual short BorderStyle
        {
            get
            {
                // Every member uses this guard. With no attached control the call fails with
                // InvalidActiveXStateException, which names the member and says whether it was a
                // get, a set or a method call, instead of failing with a NullReferenceException.
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("BorderStyle", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                // The value is read straight from the control and nothing is cached on this side,
                // so each read is a call into the COM object.
                return this.ocx.BorderStyle;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("BorderStyle", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.BorderStyle = value;
            }
        }


        [DispId(4)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int SplitterPosition
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("SplitterPosition", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.SplitterPosition;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("SplitterPosition", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.SplitterPosition = value;
            }
        }


        [DispId(1)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual short ViewStyle
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("ViewStyle", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ViewStyle;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("ViewStyle", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.ViewStyle = value;
            }
        }


        [DispId(2)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool BrowseEnabled
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("BrowseEnabled", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.BrowseEnabled;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("BrowseEnabled", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.BrowseEnabled = value;
            }
        }


        [DispId(3)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool CollectionsOnly
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("CollectionsOnly", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.CollectionsOnly;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("CollectionsOnly", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.CollectionsOnly = value;
            }
        }


        [DispId(11)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool DisplayRSWhoSpecificMenu
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("DisplayRSWhoSpecificMenu", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.DisplayRSWhoSpecificMenu;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("DisplayRSWhoSpecificMenu", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.DisplayRSWhoSpecificMenu = value;
            }
        }


        [DispId(12)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool DisplayNavigationMenu
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("DisplayNavigationMenu", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.DisplayNavigationMenu;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("DisplayNavigationMenu", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.DisplayNavigationMenu = value;
            }
        }


        [DispId(17)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool EdsAutoUploadEnabled
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("EdsAutoUploadEnabled", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.EdsAutoUploadEnabled;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("EdsAutoUploadEnabled", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.EdsAutoUploadEnabled = value;
            }
        }


        [DispId(18)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool EdsAutoUploadVisible
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("EdsAutoUploadVisible", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.EdsAutoUploadVisible;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("EdsAutoUploadVisible", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.EdsAutoUploadVisible = value;
            }
        }


        /// <summary>
        /// The control's result is passed back as a plain object, with no conversion.
        /// </summary>
        public virtual object GetPathToSelection()
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetPathToSelection", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            object RetVal = this.ocx.GetPathToSelection();
            return RetVal;
        }


        /// <summary>
        /// The path object goes to the control unchanged, and the control's bool result is returned
        /// as is. This wrapper adds no check of its own.
        /// </summary>
        public virtual bool SetSelectionFromPath(object path)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetSelectionFromPath", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool RetVal = this.ocx.SetSelectionFromPath(path);
            return RetVal;
        }


        /// <summary>
        /// String form of the same operation: the string and the bool result pass through
        /// untouched.
        /// </summary>
        public virtual bool SetSelectionFromPathString(string pathString)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetSelectionFromPathString", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool RetVal = this.ocx.SetSelectionFromPathString(pathString);
            return RetVal;
        }


        /// <summary>
        /// C# has no named indexed properties, so the control's column-indexed ColumnWidth is
        /// reached through this get_ and set_ pair. The column value is not range-checked here.
        /// </summary>
        public virtual int get_ColumnWidth(short column)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("get_ColumnWidth", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int RetVal = this.ocx.get_ColumnWidth(column);
            return RetVal;
        }


        /// <summary>
        /// param0 is the value to store for column, and it is forwarded to the control as is.
        /// </summary>
        public virtual void set_ColumnWidth(short column, int param0)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("set_ColumnWidth", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.set_ColumnWidth(column, param0);
        }


        /// <summary>
        /// Returns the path as a string, unlike GetPathToSelection, which returns an object.
        /// </summary>
        public virtual string GetPathStringToSelection()
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetPathStringToSelection", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string RetVal = this.ocx.GetPathStringToSelection();
            return RetVal;
        }


        /// <summary>
        /// Forwards serverName and returns the control's bool result unchanged.
        /// </summary>
        public virtual bool SetServer(string serverName)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetServer", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool RetVal = this.ocx.SetServer(serverName);
            return RetVal;
        }


        public virtual string GetOnlineNameToSelection()
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetOnlineNameToSelection", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string RetVal = this.ocx.GetOnlineNameToSelection();
            return RetVal;
        }


        public virtual string GetClassNameToSelection()
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetClassNameToSelection", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string RetVal = this.ocx.GetClassNameToSelection();
            return RetVal;
        }


        /// <summary>
        /// This is also the target of the delegate registered in the constructor.
        /// </summary>
        public virtual void AboutBox()
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("AboutBox", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.AboutBox();
        }

        /// <summary>
        /// AxHost calls this to hook up events. The connection is built on ocx, so it needs
        /// AttachInterfaces to have set ocx first.
        /// </summary>
        protected override void CreateSink()
        {
            {
                // Any failure here is swallowed and cookie stays unset. The control's properties
                // and methods still work, but none of the events below ever fire.
                try
                {
                    this.eventMulticaster = new AxRSWhoEventMulticaster(this);
                    // Registers eventMulticaster as a sink for the control's _DRSWhoEvents
                    // interface. The cookie is kept so that DetachSink can undo the registration.
                    this.cookie = new AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(RSWHOLib._DRSWhoEvents));
                }
                catch (System.Exception )
                {
                }
            }
        }


        /// <summary>
        /// AxHost calls this when the event connection is torn down.
        /// </summary>
        protected override void DetachSink()
        {
            // Every exception is swallowed, including the NullReferenceException raised when
            // cookie was never created because CreateSink failed.
            try
            {
                this.cookie.Disconnect();
            }
            catch (System.Exception )
            {
            }
        }


        /// <summary>
        /// AxHost calls this once the control exists. GetOcx returns the underlying COM object, and
        /// the cast selects the control's dispatch interface.
        /// </summary>
        protected override void AttachInterfaces()
        {
            // A failed cast is swallowed, so this method does not fail. Instead ocx stays null and
            // every member then throws InvalidActiveXStateException.
            try
            {
                this.ocx = ((RSWHOLib._DRSWho)(this.GetOcx()));
            }
            catch (System.Exception )
            {
            }
        }

        /// <summary>
        /// There is one backing delegate per event. The add and remove accessors below change them,
        /// and the Raise methods read them.
        /// </summary>
        private _DRSWhoEvents_SelChangedEventHandler _DRSWhoEvents_SelChangedEventEvent;

        private _DRSWhoEvents_EnterEventHandler _DRSWhoEvents_EnterEventEvent;

        private _DRSWhoEvents_DoubleClickEventHandler _DRSWhoEvents_DoubleClickEventEvent;

        private _DRSWhoEvents_RightClickEventHandler _DRSWhoEvents_RightClickEventEvent;

        private _DRSWhoEvents_ClientMenuItemSelectedEventHandler _DRSWhoEvents_ClientMenuItemSelectedEventEvent;

        public event _DRSWhoEvents_SelChangedEventHandler SelChanged
        {
            // Synchronized on an instance accessor locks this object. Because all these accessors
            // lock the same object, concurrent subscribes and unsubscribes cannot lose each
            // other's changes.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Delegate.Combine on a null field returns value itself, so the first subscriber
                // needs no special case.
                _DRSWhoEvents_SelChangedEventEvent = ((_DRSWhoEvents_SelChangedEventHandler)System.Delegate.Combine(_DRSWhoEvents_SelChangedEventEvent, value));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                // Removing a handler that is not in the list leaves the field unchanged. Removing
                // the last handler sets the field back to null.
                _DRSWhoEvents_SelChangedEventEvent = ((_DRSWhoEvents_SelChangedEventHandler)System.Delegate.Remove(_DRSWhoEvents_SelChangedEventEvent, value));
            }
        }


        /// <summary>
        /// AxRSWhoEventMulticaster calls this with this wrapper as sender. When there are no
        /// subscribers, nothing happens.
        /// </summary>
        internal void RaiseOnSelChanged(object sender, _DRSWhoEvents_SelChangedEvent e)
        {
            if ((_DRSWhoEvents_SelChangedEventEvent != null))
            {
                _DRSWhoEvents_SelChangedEventEvent(sender, e);
            }
        }

        /// <summary>
        /// The Event suffix on this and on DoubleClickEvent keeps them apart from the Enter and
        /// DoubleClick events inherited from Control.
        /// </summary>
        public event _DRSWhoEvents_EnterEventHandler EnterEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _DRSWhoEvents_EnterEventEvent = ((_DRSWhoEvents_EnterEventHandler)System.Delegate.Combine(_DRSWhoEvents_EnterEventEvent, value));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _DRSWhoEvents_EnterEventEvent = ((_DRSWhoEvents_EnterEventHandler)System.Delegate.Remove(_DRSWhoEvents_EnterEventEvent, value));
            }
        }


        internal void RaiseOnEnterEvent(object sender, _DRSWhoEvents_EnterEvent e)
        {
            if ((_DRSWhoEvents_EnterEventEvent != null))
            {
                _DRSWhoEvents_EnterEventEvent(sender, e);
            }
        }

        public event _DRSWhoEvents_DoubleClickEventHandler DoubleClickEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _DRSWhoEvents_DoubleClickEventEvent = ((_DRSWhoEvents_DoubleClickEventHandler)System.Delegate.Combine(_DRSWhoEvents_DoubleClickEventEvent, value));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _DRSWhoEvents_DoubleClickEventEvent = ((_DRSWhoEvents_DoubleClickEventHandler)System.Delegate.Remove(_DRSWhoEvents_DoubleClickEventEvent, value));
            }
        }


        internal void RaiseOnDoubleClickEvent(object sender, _DRSWhoEvents_DoubleClickEvent e)
        {
            if ((_DRSWhoEvents_DoubleClickEventEvent != null))
            {
                _DRSWhoEvents_DoubleClickEventEvent(sender, e);
            }
        }

        /// <summary>
        /// The path and clientMenu objects from the control reach handlers untouched inside the
        /// event argument.
        /// </summary>
        public event _DRSWhoEvents_RightClickEventHandler RightClick
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _DRSWhoEvents_RightClickEventEvent = ((_DRSWhoEvents_RightClickEventHandler)System.Delegate.Combine(_DRSWhoEvents_RightClickEventEvent, value));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _DRSWhoEvents_RightClickEventEvent = ((_DRSWhoEvents_RightClickEventHandler)System.Delegate.Remove(_DRSWhoEvents_RightClickEventEvent, value));
            }
        }


        internal void RaiseOnRightClick(object sender, _DRSWhoEvents_RightClickEvent e)
        {
            if ((_DRSWhoEvents_RightClickEventEvent != null))
            {
                _DRSWhoEvents_RightClickEventEvent(sender, e);
            }
        }

        public event _DRSWhoEvents_ClientMenuItemSelectedEventHandler ClientMenuItemSelected
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _DRSWhoEvents_ClientMenuItemSelectedEventEvent = ((_DRSWhoEvents_ClientMenuItemSelectedEventHandler)System.Delegate.Combine(_DRSWhoEvents_ClientMenuItemSelectedEventEvent, value));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _DRSWhoEvents_ClientMenuItemSelectedEventEvent = ((_DRSWhoEvents_ClientMenuItemSelectedEventHandler)System.Delegate.Remove(_DRSWhoEvents_ClientMenuItemSelectedEventEvent, value));
            }
        }


        /// <summary>
        /// menuID keeps the short value exactly as the control supplied it.
        /// </summary>
        internal void RaiseOnClientMenuItemSelected(object sender, _DRSWhoEvents_ClientMenuItemSelectedEvent e)
        {
            if ((_DRSWhoEvents_ClientMenuItemSelectedEventEvent != null))
            {
                _DRSWhoEvents_ClientMenuItemSelectedEventEvent(sender, e);
            }
        }
    }


    /// <summary>
    /// Each argument class holds the raw callback values in public fields, with no conversion. A
    /// handler that changes a field does not affect the control, because the multicaster never
    /// reads the argument back after raising the event.
    /// </summary>
    public class _DRSWhoEvents_SelChangedEvent
    {
        public object selection;
        public _DRSWhoEvents_SelChangedEvent(object selection)
        {
            this.selection = selection;
        }
    }

    public class _DRSWhoEvents_EnterEvent
    {
        public object selection;
        public _DRSWhoEvents_EnterEvent(object selection)
        {
            this.selection = selection;
        }
    }

    public class _DRSWhoEvents_DoubleClickEvent
    {
        public object selection;
        public _DRSWhoEvents_DoubleClickEvent(object selection)
        {
            this.selection = selection;
        }
    }

    /// <summary>
    /// Holds both callback values in the order the control supplies them.
    /// </summary>
    public class _DRSWhoEvents_RightClickEvent
    {
        public object path;
        public object clientMenu;
        public _DRSWhoEvents_RightClickEvent(object path, object clientMenu)
        {
            this.path = path;
            this.clientMenu = clientMenu;
        }
    }

    /// <summary>
    /// Holds the path object and the control's short menu id.
    /// </summary>
    public class _DRSWhoEvents_ClientMenuItemSelectedEvent
    {
        public object path;
        public short menuID;
        public _DRSWhoEvents_ClientMenuItemSelectedEvent(object path, short menuID)
        {
            this.path = path;
            this.menuID = menuID;
        }
    }
}
