using System;
using System.ComponentModel.Design;
using System.Windows.Forms;

using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;

using ZalveLia.Acf.VsxBase.Shell;

namespace ZalveLia.Acf.Core.Shell
{
	/// <summary>
	/// Define base Vsx WindowPane.
	/// </summary>
	public abstract class AcfVsxWindowPane : WindowPane, IMouseWheelHelper
	{
		/// <summary>
		/// Create a new AcfVsxWindowPane instance base on IServiceProvider.
		/// </summary>
		/// <param name="provider">The service provider.</param>
		protected AcfVsxWindowPane(System.IServiceProvider provider) : base(provider)
		{

		}

		private IMenuCommandService nestedMenuCommandService;
		/// <summary>
		/// A menu command service used to host other service providers.
		/// </summary>
		public object InstanceMenuCommandService
		{
			get
			{
				if (nestedMenuCommandService == null)
				{
					// The service is created on first request and reused, so commands added
					// through it persist for the pane's life.
					nestedMenuCommandService = new AcfMenuCommandService(this);
				}
				return nestedMenuCommandService;
			}
		}

		/// <summary>
		/// Gets the service object of the specified type.
		/// </summary>
		/// <param name="serviceType">An object that specifies the type of service object to get.</param>
		/// <returns>A service object of type serviceType.-or- null if there is no service object of type serviceType.</returns>
		protected override object GetService(Type serviceType)
		{
			if (serviceType == null)
			{
				throw new ArgumentNullException("serviceType");
			}
			if (serviceType == typeof(IMenuCommandService))
			{
				return this.InstanceMenuCommandService;
			}
			if (serviceType == typeof(IOleCommandTarget))
			{
				// IOleCommandTarget is answered by the same menu command service when it
				// implements that interface; otherwise null is returned, never the base lookup.
				var pOleCommandTarget = GetService(typeof(IMenuCommandService));
				if (pOleCommandTarget is IOleCommandTarget)
				{
					return pOleCommandTarget;
				}
			}
			else
			{
				return base.GetService(serviceType);
			}
			return null;
		}

        private WindowPaneHelper _helper;

		WindowPaneHelper IMouseWheelHelper.Helper
		{
            get
            {
				if (_helper == null)
				{
					_helper = new WindowPaneHelper(this);
				}

				return _helper;
            }
		}

        /// <summary>Pre-process Windows messages.</summary>
        /// <param name="m">
        /// A value taken from the System.Windows.Forms.Message enumeration.
        /// </param>
        /// <returns>
        /// <value>True if pre-processed, false if not.</value>
        /// </returns>
        protected override bool PreProcessMessage(ref Message m)
        {
            // The mouse-wheel helper gets the message first; base processing runs only when the
            // helper does not consume it.
            return ((IMouseWheelHelper)this).Helper.PreProcessMessage(ref m) || base.PreProcessMessage(ref m);
        }
	}
}
