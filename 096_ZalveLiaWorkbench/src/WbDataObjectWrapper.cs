/*
 * Wraps drag-and-drop and clipboard data in an inner data object, created from a WbClipboard part
 * for the given context, so one instance serves both the WinForms and the WPF IDataObject
 * interfaces. Each constructor first creates the inner part. Initialize then hands it either the
 * supplied data or an empty WinForms DataObject, and caches the inner part cast to the WinForms
 * interface. Almost every member forwards to the inner part; only the WinForms three-argument
 * SetData goes through that cached cast. WrapDragEventArgs swaps a WinForms drag event's data for
 * a wrapper, runs a handler and copies the handler's chosen effect back.
 */
using System;
using System.Windows;
using System.ComponentModel.Composition;
using ZalveLia.Acf;
using ZalveLia.Workbench.Core.Shell;
using WForms = System.Windows.Forms;

namespace ZalveLia.Workbench
{
    public class WbDataObjectWrapper : WForms.IDataObject, IDataObjectWrapper, IDataObject, IAcfPart
    {
        /// <summary>The part itself is the object to lock on (IAcfPart).</summary>
        public object SyncRoot { get { return this; } }

        readonly IDataObjectWrapper _inner;
        /// <summary>
        /// The inner part cast to the WinForms interface, recomputed by each Initialize overload;
        /// it is null when the inner part does not implement that interface.
        /// </summary>
        WForms.IDataObject _innerForm;

        public WbDataObjectWrapper(IAcfElement context)
        {
            // An empty WinForms DataObject gives the inner part something to initialize with when
            // no data is passed.
            var emptyData = new System.Windows.Forms.DataObject();
            _inner = new WbClipboard(context).CreatePart(typeof(IDataObject)) as IDataObjectWrapper;
            Initialize(emptyData);
        }
        public WbDataObjectWrapper(IAcfElement context, IDataObject inner)
        {
            _inner = new WbClipboard(context).CreatePart(typeof(IDataObject)) as IDataObjectWrapper;
            Initialize(inner);
        }
        public WbDataObjectWrapper(IAcfElement context, WForms.IDataObject inner)
        {
            _inner = new WbClipboard(context).CreatePart(typeof(IDataObject)) as IDataObjectWrapper;
            Initialize(inner);
        }
        #region IDataObjectWrapper Members

        public void Initialize(IDataObject inner)
        {
            _inner.Initialize(inner);
            _innerForm = _inner as WForms.IDataObject;
        }
        public void Initialize(WForms.IDataObject inner)
        {
            _inner.Initialize(inner);
            _innerForm = _inner as WForms.IDataObject;
        }

        #endregion

        #region IDataObject Members

        public object GetData(string format, bool autoConvert)
        {
            // Only this overload returns null for a missing inner part; the other overloads call
            // through directly.
            if (_inner != null)
                return _inner.GetData(format, autoConvert);
            return null;
        }

        public object GetData(string format)
        {
            return _inner.GetData(format);
        }

        public object GetData(Type format)
        {
            return _inner.GetData(format);
        }

        public void SetData(string format, bool autoConvert, object data)
        {
            // Goes through the WinForms view of the inner part, so it throws
            // NullReferenceException when that cast failed.
            _innerForm.SetData(format, autoConvert, data);
        }

        public void SetData(string format, object data)
        {
            _inner.SetData(format, data);
        }

        public void SetData(Type format, object data)
        {
            _inner.SetData(format, data);
        }

        public void SetData(object data)
        {
            _inner.SetData(data);
        }

        public bool GetDataPresent(string format, bool autoConvert)
        {
            return _inner.GetDataPresent(format, autoConvert);
        }

        public bool GetDataPresent(string format)
        {
            return _inner.GetDataPresent(format);
        }

        public bool GetDataPresent(Type format)
        {
            return _inner.GetDataPresent(format);
        }

        public string[] GetFormats(bool autoConvert)
        {
            return _inner.GetFormats(autoConvert);
        }

        public string[] GetFormats()
        {
            return _inner.GetFormats();
        }

        /// <summary>
        /// Takes the WPF argument order (format, data, autoConvert) and forwards it unchanged; the
        /// WinForms order (format, autoConvert, data) is handled by the overload above.
        /// </summary>
        public void SetData(string format, object data, bool autoConvert)
        {
            _inner.SetData(format, data, autoConvert);
        }

        #endregion


        /// <summary>
        /// Lets a handler see the drag data through this wrapper while the original WinForms event
        /// keeps working. Example: if the handler sets Copy on the new args, the original args end
        /// up with Copy, which is what the drag source reads.
        /// </summary>
        public static void WrapDragEventArgs(IAcfElement context, WForms.DragEventArgs args, Action<WForms.DragEventArgs> action)
        {
            var wrapper = new WbDataObjectWrapper(context, args.Data);
            // Key state, cursor position, allowed effect and current effect are copied, so the
            // handler sees the same event apart from its data.
            var newargs = new WForms.DragEventArgs(
                                             wrapper,
                                             args.KeyState, args.X, args.Y, args.AllowedEffect, args.Effect);
            action(newargs);
            // Needed because the handler only changes the new args; without this copy its chosen
            // effect would be lost.
            args.Effect = newargs.Effect;
        }
    }
}
