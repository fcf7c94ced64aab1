/*
 * Hosts an ActiveX control in Windows Forms so managed code can read and write its properties,
 * call its methods and receive its events. Calls go outward through the COM interface in ocx,
 * which AttachInterfaces takes from the hosted object. Until then, most members throw
 * InvalidActiveXStateException, while Font, BackColor and ForeColor fall back to the base
 * control's values. Events come inward: CreateSink connects an AxControlFlashEventMulticaster to
 * the control's IControlFlashEvents connection point. Each COM callback there wraps its arguments
 * in an event object and calls the matching internal Raise method, which invokes the handlers
 * stored by the public event's add accessor. CreateSink passes ocx as the event source, so it
 * depends on AttachInterfaces having set that field first.
 */
namespace AxCONTROLFLASHLib
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;


	/// <summary>
	/// The Clsid attribute names the same COM class that the public constructor passes to AxHost.
	/// DefaultEvent makes OnProgressChanged the event a designer wires up by default.
	/// </summary>
	[DesignTimeVisibleAttribute(true), DefaultEventAttribute("OnProgressChanged"), System.Windows.Forms.AxHost.ClsidAttribute("{86eb6e5e-89b2-11d4-b175-005004b56933}")]
	public class AxControlFlash : AxHost
	{
		/// <summary>
		/// Typed COM interface of the live control. It stays null until AttachInterfaces succeeds,
		/// and stays null if that cast fails, because the failure is swallowed. Every forwarding
		/// member checks it before use.
		/// </summary>
		private CONTROLFLASHLib.IControlFlash ocx;

		/// <summary>
		/// The sink object handed to the connection point. It is kept in a field so it stays
		/// referenced for as long as the connection exists.
		/// </summary>
		private AxControlFlashEventMulticaster eventMulticaster;

		/// <summary>
		/// Registration returned by the connection point in CreateSink and undone by DetachSink. If
		/// CreateSink never got this far, it is still null, and the Disconnect call in DetachSink
		/// throws an exception that is swallowed there.
		/// </summary>
		private AxHost.ConnectionPointCookie cookie;

		/// <summary>
		/// Each of the eight backing fields holds the combined handler list for one public event.
		/// The event accessors update it with compare-and-swap, and the matching Raise method reads
		/// it.
		/// </summary>
		private IControlFlashEvents_OnProgressChangedEventHandler _IControlFlashEvents_OnProgressChangedEventHandler;

		private IControlFlashEvents_OnEventChangedEventHandler _IControlFlashEvents_OnEventChangedEventHandler;

		private IControlFlashEvents_OnDoneEventHandler _IControlFlashEvents_OnDoneEventHandler;

		private IControlFlashEvents_OnProgressChangedMTEventHandler _IControlFlashEvents_OnProgressChangedMTEventHandler;

		private IControlFlashEvents_OnEventChangedMTEventHandler _IControlFlashEvents_OnEventChangedMTEventHandler;

		private IControlFlashEvents_OnDoneMTEventHandler _IControlFlashEvents_OnDoneMTEventHandler;

		private IControlFlashEvents_OnRelativeDeviceChangedEventHandler _IControlFlashEvents_OnRelativeDeviceChangedEventHandler;

		private IControlFlashEvents_OnRelativeDeviceChangedMTEventHandler _IControlFlashEvents_OnRelativeDeviceChangedMTEventHandler;

		/// <summary>
		/// AxHost creates the COM class with this identifier when the control is created.
		/// </summary>
		public AxControlFlash() : 
				base("86eb6e5e-89b2-11d4-b175-005004b56933")
		{
		}

		/// <summary>
		/// For wrappers of other ActiveX classes that expose IControlFlash (AxControlFlashMT).
		/// </summary>
		protected AxControlFlash(string clsid) :
				base(clsid)
		{
		}

		/// <summary>
		/// Font, BackColor and ForeColor override Control's own properties, so unlike the other
		/// properties they never throw when no control is attached. They answer from the base class
		/// instead, and their setters always store the value in the base class first.
		/// </summary>
		[DispId(-512), Bindable(BindableSupport.Yes), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ComAliasName("stdole.IFontDisp")]
		public override System.Drawing.Font Font
		{
			get
			{
				// PropsValid is AxHost's check that the control can be asked for properties at
				// this point. When it fails, or ocx is null, the base Font is returned.
				return ((this.ocx != null) && this.PropsValid() ? AxHost.GetFontFromIFont(this.ocx.Font) : base.Font);
			}
			set
			{
				// Storing the value in the base class first keeps it for Windows Forms even when
				// no COM control is attached yet. In that case the COM control never receives it
				// from this setter.
				base.Font = value;
				if ((this.ocx != null))
				{
					// GetIFontFromFont builds an OLE font object from the managed Font, and the
					// cast gives it the IFontDisp type the COM property expects.
					this.ocx.Font = ((stdole.IFontDisp)(AxHost.GetIFontFromFont(value)));
				}
			}
		}

		/// <summary>
		/// There is no base-class value to fall back on here, so a missing control is an error
		/// rather than a default.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Bindable(BindableSupport.Yes), DispId(-504)]
		public virtual int BorderStyle
		{
			get
			{
				if ((this.ocx == null))
				{
					// The exception records both the member name and whether it was a get or a
					// set. The other checked members follow the same pattern.
					throw new AxHost.InvalidActiveXStateException("BorderStyle", AxHost.ActiveXInvokeKind.PropertyGet);
				}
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

		/// <summary>
		/// ComAliasName System.UInt32 marks that the COM side stores an OLE color number. The
		/// getter and setter convert between that number and System.Drawing.Color.
		/// </summary>
		[Bindable(BindableSupport.Yes), DispId(-510), ComAliasName("System.UInt32"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Drawing.Color FillColor
		{
			get
			{
				if ((this.ocx == null))
				{
					throw new AxHost.InvalidActiveXStateException("FillColor", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				// GetColorFromOleColor turns the numeric OLE color into a Color. For example, a
				// system-color entry comes back as the matching system Color.
				return AxHost.GetColorFromOleColor(this.ocx.FillColor);
			}
			set
			{
				if ((this.ocx == null))
				{
					throw new AxHost.InvalidActiveXStateException("FillColor", AxHost.ActiveXInvokeKind.PropertySet);
				}
				// GetOleColorFromColor is the reverse conversion, so a Color read back through the
				// getter should equal the one set, apart from any alpha the OLE format cannot
				// hold.
				this.ocx.FillColor = AxHost.GetOleColorFromColor(value);
			}
		}

		/// <summary>
		/// The value is passed through unchanged as a short, and this wrapper checks no range.
		/// </summary>
		[Bindable(BindableSupport.Yes), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(-520)]
		public virtual short Appearance
		{
			get
			{
				if ((this.ocx == null))
				{
					throw new AxHost.InvalidActiveXStateException("Appearance", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.Appearance;
			}
			set
			{
				if ((this.ocx == null))
				{
					throw new AxHost.InvalidActiveXStateException("Appearance", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.Appearance = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Bindable(BindableSupport.Yes), Browsable(true), ComAliasName("System.UInt32"), DispId(-501)]
		public override System.Drawing.Color BackColor
		{
			get
			{
				// The same fallback as Font: with no control, or properties not yet valid, the
				// color comes from the base control.
				return ((this.ocx != null) && this.PropsValid() ? AxHost.GetColorFromOleColor(this.ocx.BackColor) : base.BackColor);
			}
			set
			{
				// Written to the base first, then converted and forwarded only if a control is
				// attached.
				base.BackColor = value;
				if ((this.ocx != null))
				{
					this.ocx.BackColor = AxHost.GetOleColorFromColor(value);
				}
			}
		}

		/// <summary>
		/// The value is forwarded as a plain int, and this wrapper applies no validation.
		/// </summary>
		[DispId(-502), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Bindable(BindableSupport.Yes)]
		public virtual int BackStyle
		{
			get
			{
				if ((this.ocx == null))
				{
					throw new AxHost.InvalidActiveXStateException("BackStyle", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.BackStyle;
			}
			set
			{
				if ((this.ocx == null))
				{
					throw new AxHost.InvalidActiveXStateException("BackStyle", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.BackStyle = value;
			}
		}

		[DispId(-513), Browsable(true), ComAliasName("System.UInt32"), Bindable(BindableSupport.Yes), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override System.Drawing.Color ForeColor
		{
			get
			{
				// The same fallback rule as BackColor.
				return ((this.ocx != null) && this.PropsValid() ? AxHost.GetColorFromOleColor(this.ocx.ForeColor) : base.ForeColor);
			}
			set
			{
				// Even when no control exists, the base keeps the color, so a later read returns
				// it.
				base.ForeColor = value;
				if ((this.ocx != null))
				{
					this.ocx.ForeColor = AxHost.GetOleColorFromColor(value);
				}
			}
		}

		/// <summary>
		/// The value is forwarded to the control without being cached here, so each read asks the
		/// control again.
		/// </summary>
		[DispId(1), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Bindable(BindableSupport.Yes)]
		public virtual bool ShowText
		{
			get
			{
				if ((this.ocx == null))
				{
					throw new AxHost.InvalidActiveXStateException("ShowText", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.ShowText;
			}
			set
			{
				if ((this.ocx == null))
				{
					throw new AxHost.InvalidActiveXStateException("ShowText", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.ShowText = value;
			}
		}

		/// <summary>
		/// Read-only. It returns whatever object the control supplies, and the wrapper neither
		/// inspects nor converts its type.
		/// </summary>
		[DispId(2), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual object Device
		{
			get
			{
				if ((this.ocx == null))
				{
					throw new AxHost.InvalidActiveXStateException("Device", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.Device;
			}
		}

		/// <summary>
		/// Subscribing here stores the handler in the backing field. The multicaster later reaches
		/// it through RaiseOnOnProgressChanged when the control reports progress.
		/// </summary>
		public event IControlFlashEvents_OnProgressChangedEventHandler OnProgressChanged
		{
			add
			{
				// The field is read once before the loop. Each retry then starts from the value
				// CompareExchange returned, not from a fresh read.
				IControlFlashEvents_OnProgressChangedEventHandler current = this._IControlFlashEvents_OnProgressChangedEventHandler;
				IControlFlashEvents_OnProgressChangedEventHandler original;
				do
				{
					original = current;
					// Delegate.Combine returns a new delegate and leaves original unchanged, so
					// original remains a valid snapshot to compare against.
					IControlFlashEvents_OnProgressChangedEventHandler updated = ((IControlFlashEvents_OnProgressChangedEventHandler)(System.Delegate.Combine(original, value)));
					// CompareExchange writes updated only if the field still equals original, and
					// it returns the field's earlier value. A different value means another thread
					// changed the field in between, so the loop repeats against that value instead
					// of overwriting its change.
					current = System.Threading.Interlocked.CompareExchange(ref this._IControlFlashEvents_OnProgressChangedEventHandler, updated, original);
				}
				while ((current != original));
			}
			remove
			{
				IControlFlashEvents_OnProgressChangedEventHandler current = this._IControlFlashEvents_OnProgressChangedEventHandler;
				IControlFlashEvents_OnProgressChangedEventHandler original;
				do
				{
					original = current;
					// Delegate.Remove drops the last occurrence of value's invocation list. If the
					// handler was never added, the result equals original and the exchange
					// succeeds unchanged. If it was the only handler, the result is null, which
					// the Raise method treats as no subscribers.
					IControlFlashEvents_OnProgressChangedEventHandler updated = ((IControlFlashEvents_OnProgressChangedEventHandler)(System.Delegate.Remove(original, value)));
					current = System.Threading.Interlocked.CompareExchange(ref this._IControlFlashEvents_OnProgressChangedEventHandler, updated, original);
				}
				while ((current != original));
			}
		}

		/// <summary>
		/// The same lock-free add and remove pattern, serving the control's event-and-status
		/// notifications.
		/// </summary>
		public event IControlFlashEvents_OnEventChangedEventHandler OnEventChanged
		{
			add
			{
				IControlFlashEvents_OnEventChangedEventHandler current = this._IControlFlashEvents_OnEventChangedEventHandler;
				IControlFlashEvents_OnEventChangedEventHandler original;
				do
				{
					original = current;
					IControlFlashEvents_OnEventChangedEventHandler updated = ((IControlFlashEvents_OnEventChangedEventHandler)(System.Delegate.Combine(original, value)));
					current = System.Threading.Interlocked.CompareExchange(ref this._IControlFlashEvents_OnEventChangedEventHandler, updated, original);
				}
				while ((current != original));
			}
			remove
			{
				IControlFlashEvents_OnEventChangedEventHandler current = this._IControlFlashEvents_OnEventChangedEventHandler;
				IControlFlashEvents_OnEventChangedEventHandler original;
				do
				{
					original = current;
					IControlFlashEvents_OnEventChangedEventHandler updated = ((IControlFlashEvents_OnEventChangedEventHandler)(System.Delegate.Remove(original, value)));
					current = System.Threading.Interlocked.CompareExchange(ref this._IControlFlashEvents_OnEventChangedEventHandler, updated, original);
				}
				while ((current != original));
			}
		}

		/// <summary>
		/// Completion event, which carries a single int result from the control. It uses the same
		/// compare-and-swap accessors.
		/// </summary>
		public event IControlFlashEvents_OnDoneEventHandler OnDone
		{
			add
			{
				IControlFlashEvents_OnDoneEventHandler current = this._IControlFlashEvents_OnDoneEventHandler;
				IControlFlashEvents_OnDoneEventHandler original;
				do
				{
					original = current;
					IControlFlashEvents_OnDoneEventHandler updated = ((IControlFlashEvents_OnDoneEventHandler)(System.Delegate.Combine(original, value)));
					current = System.Threading.Interlocked.CompareExchange(ref this._IControlFlashEvents_OnDoneEventHandler, updated, original);
				}
				while ((current != original));
			}
			remove
			{
				IControlFlashEvents_OnDoneEventHandler current = this._IControlFlashEvents_OnDoneEventHandler;
				IControlFlashEvents_OnDoneEventHandler original;
				do
				{
					original = current;
					IControlFlashEvents_OnDoneEventHandler updated = ((IControlFlashEvents_OnDoneEventHandler)(System.Delegate.Remove(original, value)));
					current = System.Threading.Interlocked.CompareExchange(ref this._IControlFlashEvents_OnDoneEventHandler, updated, original);
				}
				while ((current != original));
			}
		}

		/// <summary>
		/// The MT events mirror the plain ones, but each argument object also carries an int handle
		/// supplied by the control.
		/// </summary>
		public event IControlFlashEvents_OnProgressChangedMTEventHandler OnProgressChangedMT
		{
			add
			{
				IControlFlashEvents_OnProgressChangedMTEventHandler current = this._IControlFlashEvents_OnProgressChangedMTEventHandler;
				IControlFlashEvents_OnProgressChangedMTEventHandler original;
				do
				{
					original = current;
					IControlFlashEvents_OnProgressChangedMTEventHandler updated = ((IControlFlashEvents_OnProgressChangedMTEventHandler)(System.Delegate.Combine(original, value)));
					current = System.Threading.Interlocked.CompareExchange(ref this._IControlFlashEvents_OnProgressChangedMTEventHandler, updated, original);
				}
				while ((current != original));
			}
			remove
			{
				IControlFlashEvents_OnProgressChangedMTEventHandler current = this._IControlFlashEvents_OnProgressChangedMTEventHandler;
				IControlFlashEvents_OnProgressChangedMTEventHandler original;
				do
				{
					original = current;
					IControlFlashEvents_OnProgressChangedMTEventHandler updated = ((IControlFlashEvents_OnProgressChangedMTEventHandler)(System.Delegate.Remove(original, value)));
					current = System.Threading.Interlocked.CompareExchange(ref this._IControlFlashEvents_OnProgressChangedMTEventHandler, updated, original);
				}
				while ((current != original));
			}
		}

		/// <summary>
		/// A handle-carrying counterpart of OnEventChanged, with the same accessor pattern.
		/// </summary>
		public event IControlFlashEvents_OnEventChangedMTEventHandler OnEventChangedMT
		{
			add
			{
				IControlFlashEvents_OnEventChangedMTEventHandler current = this._IControlFlashEvents_OnEventChangedMTEventHandler;
				IControlFlashEvents_OnEventChangedMTEventHandler original;
				do
				{
					original = current;
					IControlFlashEvents_OnEventChangedMTEventHandler updated = ((IControlFlashEvents_OnEventChangedMTEventHandler)(System.Delegate.Combine(original, value)));
					current = System.Threading.Interlocked.CompareExchange(ref this._IControlFlashEvents_OnEventChangedMTEventHandler, updated, original);
				}
				while ((current != original));
			}
			remove
			{
				IControlFlashEvents_OnEventChangedMTEventHandler current = this._IControlFlashEvents_OnEventChangedMTEventHandler;
				IControlFlashEvents_OnEventChangedMTEventHandler original;
				do
				{
					original = current;
					IControlFlashEvents_OnEventChangedMTEventHandler updated = ((IControlFlashEvents_OnEventChangedMTEventHandler)(System.Delegate.Remove(original, value)));
					current = System.Threading.Interlocked.CompareExchange(ref this._IControlFlashEvents_OnEventChangedMTEventHandler, updated, original);
				}
				while ((current != original));
			}
		}

		/// <summary>
		/// A handle-carrying counterpart of OnDone, whose args hold both the handle and the result.
		/// </summary>
		public event IControlFlashEvents_OnDoneMTEventHandler OnDoneMT
		{
			add
			{
				IControlFlashEvents_OnDoneMTEventHandler current = this._IControlFlashEvents_OnDoneMTEventHandler;
				IControlFlashEvents_OnDoneMTEventHandler original;
				do
				{
					original = current;
					IControlFlashEvents_OnDoneMTEventHandler updated = ((IControlFlashEvents_OnDoneMTEventHandler)(System.Delegate.Combine(original, value)));
					current = System.Threading.Interlocked.CompareExchange(ref this._IControlFlashEvents_OnDoneMTEventHandler, updated, original);
				}
				while ((current != original));
			}
			remove
			{
				IControlFlashEvents_OnDoneMTEventHandler current = this._IControlFlashEvents_OnDoneMTEventHandler;
				IControlFlashEvents_OnDoneMTEventHandler original;
				do
				{
					original = current;
					IControlFlashEvents_OnDoneMTEventHandler updated = ((IControlFlashEvents_OnDoneMTEventHandler)(System.Delegate.Remove(original, value)));
					current = System.Threading.Interlocked.CompareExchange(ref this._IControlFlashEvents_OnDoneMTEventHandler, updated, original);
				}
				while ((current != original));
			}
		}

		/// <summary>
		/// Its args hold only an int index reported by the control.
		/// </summary>
		public event IControlFlashEvents_OnRelativeDeviceChangedEventHandler OnRelativeDeviceChanged
		{
			add
			{
				IControlFlashEvents_OnRelativeDeviceChangedEventHandler current = this._IControlFlashEvents_OnRelativeDeviceChangedEventHandler;
				IControlFlashEvents_OnRelativeDeviceChangedEventHandler original;
				do
				{
					original = current;
					IControlFlashEvents_OnRelativeDeviceChangedEventHandler updated = ((IControlFlashEvents_OnRelativeDeviceChangedEventHandler)(System.Delegate.Combine(original, value)));
					current = System.Threading.Interlocked.CompareExchange(ref this._IControlFlashEvents_OnRelativeDeviceChangedEventHandler, updated, original);
				}
				while ((current != original));
			}
			remove
			{
				IControlFlashEvents_OnRelativeDeviceChangedEventHandler current = this._IControlFlashEvents_OnRelativeDeviceChangedEventHandler;
				IControlFlashEvents_OnRelativeDeviceChangedEventHandler original;
				do
				{
					original = current;
					IControlFlashEvents_OnRelativeDeviceChangedEventHandler updated = ((IControlFlashEvents_OnRelativeDeviceChangedEventHandler)(System.Delegate.Remove(original, value)));
					current = System.Threading.Interlocked.CompareExchange(ref this._IControlFlashEvents_OnRelativeDeviceChangedEventHandler, updated, original);
				}
				while ((current != original));
			}
		}

		/// <summary>
		/// Its args pair a handle with a catalogNumber string rather than an index.
		/// </summary>
		public event IControlFlashEvents_OnRelativeDeviceChangedMTEventHandler OnRelativeDeviceChangedMT
		{
			add
			{
				IControlFlashEvents_OnRelativeDeviceChangedMTEventHandler current = this._IControlFlashEvents_OnRelativeDeviceChangedMTEventHandler;
				IControlFlashEvents_OnRelativeDeviceChangedMTEventHandler original;
				do
				{
					original = current;
					IControlFlashEvents_OnRelativeDeviceChangedMTEventHandler updated = ((IControlFlashEvents_OnRelativeDeviceChangedMTEventHandler)(System.Delegate.Combine(original, value)));
					current = System.Threading.Interlocked.CompareExchange(ref this._IControlFlashEvents_OnRelativeDeviceChangedMTEventHandler, updated, original);
				}
				while ((current != original));
			}
			remove
			{
				IControlFlashEvents_OnRelativeDeviceChangedMTEventHandler current = this._IControlFlashEvents_OnRelativeDeviceChangedMTEventHandler;
				IControlFlashEvents_OnRelativeDeviceChangedMTEventHandler original;
				do
				{
					original = current;
					IControlFlashEvents_OnRelativeDeviceChangedMTEventHandler updated = ((IControlFlashEvents_OnRelativeDeviceChangedMTEventHandler)(System.Delegate.Remove(original, value)));
					current = System.Threading.Interlocked.CompareExchange(ref this._IControlFlashEvents_OnRelativeDeviceChangedMTEventHandler, updated, original);
				}
				while ((current != original));
			}
		}

		/// <summary>
		/// It forwards the short name and returns the control's bool unchanged. The wrapper adds no
		/// meaning to a false result.
		/// </summary>
		public virtual bool LoadDevice(string driverShortName)
		{
			if ((this.ocx == null))
			{
				throw new AxHost.InvalidActiveXStateException("LoadDevice", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			bool res = this.ocx.LoadDevice(driverShortName);
			return res;
		}

		/// <summary>
		/// The returned object is passed back exactly as the control produced it.
		/// </summary>
		public virtual System.Object OpenNVSScript(string scriptFilePathName)
		{
			if ((this.ocx == null))
			{
				throw new AxHost.InvalidActiveXStateException("OpenNVSScript", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			System.Object res = this.ocx.OpenNVSScript(scriptFilePathName);
			return res;
		}

		/// <summary>
		/// The argument goes to the control as an untyped object. Any type checking is left to the
		/// COM side.
		/// </summary>
		public virtual void Run(object nVSScript)
		{
			if ((this.ocx == null))
			{
				throw new AxHost.InvalidActiveXStateException("Run", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			this.ocx.Run(nVSScript);
		}

		/// <summary>
		/// MessageBoxAdvise and MessageBoxUnadvise only forward to the control, and this wrapper
		/// keeps no record of what was advised.
		/// </summary>
		public virtual void MessageBoxAdvise(object pIMessageBoxUnk)
		{
			if ((this.ocx == null))
			{
				throw new AxHost.InvalidActiveXStateException("MessageBoxAdvise", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			this.ocx.MessageBoxAdvise(pIMessageBoxUnk);
		}

		public virtual void MessageBoxUnadvise()
		{
			if ((this.ocx == null))
			{
				throw new AxHost.InvalidActiveXStateException("MessageBoxUnadvise", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			this.ocx.MessageBoxUnadvise();
		}

		/// <summary>
		/// The six arguments reach the control in the same order. The five short values are not
		/// range-checked here.
		/// </summary>
		public virtual System.Object FindNVSFiles(string directory, short deviceVendorID, short deviceProductType, short deviceProductCode, short deviceMajorRev, short deviceMinorRev)
		{
			if ((this.ocx == null))
			{
				throw new AxHost.InvalidActiveXStateException("FindNVSFiles", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			System.Object res = this.ocx.FindNVSFiles(directory, deviceVendorID, deviceProductType, deviceProductCode, deviceMajorRev, deviceMinorRev);
			return res;
		}

		/// <summary>
		/// If either step throws, the exception is swallowed. The control then still works, but no
		/// events reach the public event handlers.
		/// </summary>
		protected override void CreateSink()
		{
			try
			{
				// A new multicaster is built on every call. It holds this control as its parent,
				// so callbacks can reach the Raise methods.
				this.eventMulticaster = new AxControlFlashEventMulticaster(this);
				// ConnectionPointCookie finds the connection point for IControlFlashEvents on ocx
				// and advises the multicaster. If ocx is null or lacks that point, the constructor
				// throws and cookie keeps its earlier value.
				this.cookie = new AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(CONTROLFLASHLib.IControlFlashEvents));
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Breaks the event connection made in CreateSink. Failures, including a null cookie, are
		/// swallowed, so detaching never stops the host from tearing down.
		/// </summary>
		protected override void DetachSink()
		{
			try
			{
				// After Disconnect, the COM control no longer calls the multicaster, even though
				// the multicaster field still refers to it.
				this.cookie.Disconnect();
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// GetOcx returns the hosted COM object. If the cast to IControlFlash fails, ocx keeps its
		/// previous value, which is null on first use, and checked members throw
		/// InvalidActiveXStateException.
		/// </summary>
		protected override void AttachInterfaces()
		{
			try
			{
				this.ocx = ((CONTROLFLASHLib.IControlFlash)(this.GetOcx()));
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Invokes every handler in the order they were combined, passing the sender and args it
		/// was given. An exception from a handler propagates back into the multicaster's COM
		/// callback.
		/// </summary>
		internal void RaiseOnOnProgressChanged(object sender, IControlFlashEvents_OnProgressChangedEvent e)
		{
			if ((this._IControlFlashEvents_OnProgressChangedEventHandler != null))
			{
				this._IControlFlashEvents_OnProgressChangedEventHandler(sender, e);
			}
		}

		/// <summary>
		/// The same null check then invoke pattern for event-and-status notifications.
		/// </summary>
		internal void RaiseOnOnEventChanged(object sender, IControlFlashEvents_OnEventChangedEvent e)
		{
			if ((this._IControlFlashEvents_OnEventChangedEventHandler != null))
			{
				this._IControlFlashEvents_OnEventChangedEventHandler(sender, e);
			}
		}

		/// <summary>
		/// It forwards the result object unchanged to every OnDone subscriber.
		/// </summary>
		internal void RaiseOnOnDone(object sender, IControlFlashEvents_OnDoneEvent e)
		{
			if ((this._IControlFlashEvents_OnDoneEventHandler != null))
			{
				this._IControlFlashEvents_OnDoneEventHandler(sender, e);
			}
		}

		/// <summary>
		/// The handle travels inside e, so handlers tell the reports apart by that field.
		/// </summary>
		internal void RaiseOnOnProgressChangedMT(object sender, IControlFlashEvents_OnProgressChangedMTEvent e)
		{
			if ((this._IControlFlashEvents_OnProgressChangedMTEventHandler != null))
			{
				this._IControlFlashEvents_OnProgressChangedMTEventHandler(sender, e);
			}
		}

		internal void RaiseOnOnEventChangedMT(object sender, IControlFlashEvents_OnEventChangedMTEvent e)
		{
			if ((this._IControlFlashEvents_OnEventChangedMTEventHandler != null))
			{
				this._IControlFlashEvents_OnEventChangedMTEventHandler(sender, e);
			}
		}

		internal void RaiseOnOnDoneMT(object sender, IControlFlashEvents_OnDoneMTEvent e)
		{
			if ((this._IControlFlashEvents_OnDoneMTEventHandler != null))
			{
				this._IControlFlashEvents_OnDoneMTEventHandler(sender, e);
			}
		}

		/// <summary>
		/// Called from the multicaster's OnRelativeDeviceChanged with the index wrapped in e.
		/// </summary>
		internal void RaiseOnOnRelativeDeviceChanged(object sender, IControlFlashEvents_OnRelativeDeviceChangedEvent e)
		{
			if ((this._IControlFlashEvents_OnRelativeDeviceChangedEventHandler != null))
			{
				this._IControlFlashEvents_OnRelativeDeviceChangedEventHandler(sender, e);
			}
		}

		/// <summary>
		/// The last of the eight Raise methods, called from OnRelativeDeviceChangedMT.
		/// </summary>
		internal void RaiseOnOnRelativeDeviceChangedMT(object sender, IControlFlashEvents_OnRelativeDeviceChangedMTEvent e)
		{
			if ((this._IControlFlashEvents_OnRelativeDeviceChangedMTEventHandler != null))
			{
				this._IControlFlashEvents_OnRelativeDeviceChangedMTEventHandler(sender, e);
			}
		}
	}

	/// <summary>
	/// Each delegate type below is paired with an argument class whose public fields hold the COM
	/// callback's parameters unchanged. Handlers can read them and also overwrite them.
	/// </summary>
	public delegate void IControlFlashEvents_OnProgressChangedEventHandler(object sender, IControlFlashEvents_OnProgressChangedEvent e);

	public class IControlFlashEvents_OnProgressChangedEvent
	{
		public int percentComplete;

		public string text;

		/// <summary>
		/// The fields are copied straight from the callback. percentComplete is not clamped, and
		/// text may be null if the control sends none.
		/// </summary>
		public IControlFlashEvents_OnProgressChangedEvent(int percentComplete, string text)
		{
			this.percentComplete = percentComplete;
			this.text = text;
		}
	}

	public delegate void IControlFlashEvents_OnEventChangedEventHandler(object sender, IControlFlashEvents_OnEventChangedEvent e);

	public class IControlFlashEvents_OnEventChangedEvent
	{
		/// <summary>
		/// Written with @ because event is a C# keyword. The field name is still event.
		/// </summary>
		public int @event;

		public int status;

		public string text;

		public IControlFlashEvents_OnEventChangedEvent(int @event, int status, string text)
		{
			this.@event = @event;
			this.status = status;
			this.text = text;
		}
	}

	public delegate void IControlFlashEvents_OnDoneEventHandler(object sender, IControlFlashEvents_OnDoneEvent e);

	public class IControlFlashEvents_OnDoneEvent
	{
		/// <summary>
		/// The int result reported on completion, stored without interpretation.
		/// </summary>
		public int retval;

		public IControlFlashEvents_OnDoneEvent(int retval)
		{
			this.retval = retval;
		}
	}

	public delegate void IControlFlashEvents_OnProgressChangedMTEventHandler(object sender, IControlFlashEvents_OnProgressChangedMTEvent e);

	public class IControlFlashEvents_OnProgressChangedMTEvent
	{
		/// <summary>
		/// The handle is the extra value that separates every MT argument class from its plain
		/// counterpart.
		/// </summary>
		public int handle;

		public int percentComplete;

		public string text;

		public IControlFlashEvents_OnProgressChangedMTEvent(int handle, int percentComplete, string text)
		{
			this.handle = handle;
			this.percentComplete = percentComplete;
			this.text = text;
		}
	}

	public delegate void IControlFlashEvents_OnEventChangedMTEventHandler(object sender, IControlFlashEvents_OnEventChangedMTEvent e);

	public class IControlFlashEvents_OnEventChangedMTEvent
	{
		public int handle;

		public int @event;

		public int status;

		public string text;

		public IControlFlashEvents_OnEventChangedMTEvent(int handle, int @event, int status, string text)
		{
			this.handle = handle;
			this.@event = @event;
			this.status = status;
			this.text = text;
		}
	}

	public delegate void IControlFlashEvents_OnDoneMTEventHandler(object sender, IControlFlashEvents_OnDoneMTEvent e);

	public class IControlFlashEvents_OnDoneMTEvent
	{
		public int handle;

		public int retval;

		public IControlFlashEvents_OnDoneMTEvent(int handle, int retval)
		{
			this.handle = handle;
			this.retval = retval;
		}
	}

	public delegate void IControlFlashEvents_OnRelativeDeviceChangedEventHandler(object sender, IControlFlashEvents_OnRelativeDeviceChangedEvent e);

	public class IControlFlashEvents_OnRelativeDeviceChangedEvent
	{
		/// <summary>
		/// The index is passed through as the control sent it. This wrapper does not check its
		/// range.
		/// </summary>
		public int index;

		public IControlFlashEvents_OnRelativeDeviceChangedEvent(int index)
		{
			this.index = index;
		}
	}

	public delegate void IControlFlashEvents_OnRelativeDeviceChangedMTEventHandler(object sender, IControlFlashEvents_OnRelativeDeviceChangedMTEvent e);

	public class IControlFlashEvents_OnRelativeDeviceChangedMTEvent
	{
		public int handle;

		/// <summary>
		/// Copied as the string the control supplied, so it may be empty or null.
		/// </summary>
		public string catalogNumber;

		public IControlFlashEvents_OnRelativeDeviceChangedMTEvent(int handle, string catalogNumber)
		{
			this.handle = handle;
			this.catalogNumber = catalogNumber;
		}
	}

	/// <summary>
	/// ClassInterface None means no class interface is generated. COM sees this object only through
	/// its IControlFlashEvents implementation, which the connection point calls.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class AxControlFlashEventMulticaster : CONTROLFLASHLib.IControlFlashEvents
	{
		/// <summary>
		/// The control that owns this sink. Every callback forwards to its internal Raise methods.
		/// </summary>
		private AxControlFlash parent;

		public AxControlFlashEventMulticaster(AxControlFlash parent)
		{
			this.parent = parent;
		}

		/// <summary>
		/// Each callback builds a new argument object and passes parent as the sender. Handlers
		/// therefore see the AxControlFlash, never the multicaster.
		/// </summary>
		public virtual void OnProgressChanged(int percentComplete, string text)
		{
			IControlFlashEvents_OnProgressChangedEvent e = new IControlFlashEvents_OnProgressChangedEvent(percentComplete, text);
			this.parent.RaiseOnOnProgressChanged(this.parent, e);
		}

		public virtual void OnEventChanged(int @event, int status, string text)
		{
			IControlFlashEvents_OnEventChangedEvent e = new IControlFlashEvents_OnEventChangedEvent(@event, status, text);
			this.parent.RaiseOnOnEventChanged(this.parent, e);
		}

		public virtual void OnDone(int retval)
		{
			IControlFlashEvents_OnDoneEvent e = new IControlFlashEvents_OnDoneEvent(retval);
			this.parent.RaiseOnOnDone(this.parent, e);
		}

		/// <summary>
		/// The handle is copied into the argument object together with the progress values before
		/// forwarding.
		/// </summary>
		public virtual void OnProgressChangedMT(int handle, int percentComplete, string text)
		{
			IControlFlashEvents_OnProgressChangedMTEvent e = new IControlFlashEvents_OnProgressChangedMTEvent(handle, percentComplete, text);
			this.parent.RaiseOnOnProgressChangedMT(this.parent, e);
		}

		public virtual void OnEventChangedMT(int handle, int @event, int status, string text)
		{
			IControlFlashEvents_OnEventChangedMTEvent e = new IControlFlashEvents_OnEventChangedMTEvent(handle, @event, status, text);
			this.parent.RaiseOnOnEventChangedMT(this.parent, e);
		}

		public virtual void OnDoneMT(int handle, int retval)
		{
			IControlFlashEvents_OnDoneMTEvent e = new IControlFlashEvents_OnDoneMTEvent(handle, retval);
			this.parent.RaiseOnOnDoneMT(this.parent, e);
		}

		public virtual void OnRelativeDeviceChanged(int index)
		{
			IControlFlashEvents_OnRelativeDeviceChangedEvent e = new IControlFlashEvents_OnRelativeDeviceChangedEvent(index);
			this.parent.RaiseOnOnRelativeDeviceChanged(this.parent, e);
		}

		/// <summary>
		/// The final callback follows the same wrap-and-forward rule, pairing the handle with
		/// catalogNumber.
		/// </summary>
		public virtual void OnRelativeDeviceChangedMT(int handle, string catalogNumber)
		{
			IControlFlashEvents_OnRelativeDeviceChangedMTEvent e = new IControlFlashEvents_OnRelativeDeviceChangedMTEvent(handle, catalogNumber);
			this.parent.RaiseOnOnRelativeDeviceChangedMT(this.parent, e);
		}
	}
}
