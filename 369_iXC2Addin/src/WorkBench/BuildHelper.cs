using System;
using System.Runtime.InteropServices;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

using EnvDTE;
using EnvDTE80;

using ZalveLia.Acf.Core.Authoring;

namespace iXC2Addin.WorkBench
{
	#region AddinDteUtil

	/// <summary>
	/// Utility class contain DTE helper functions not already on the DTE object.
	/// </summary>
	public static class AddinDteUtil
	{
		#region Public Methods

		/// <summary>
		/// Get the selection objects using the IVsShellService.
		/// </summary>
		/// <param name="serviceProvider">
		/// An object that implements IServiceProvider, and from which services can be retrieved.
		/// </param>
		/// <returns>
		/// An array of objects.
		/// </returns>
		public static object[] GetSelection(DTE2 serviceProvider)
		{
			// The selection container comes back as a raw COM pointer. Zero means nothing is
			// selected, and an empty array is returned.
			ServiceProvider sp = new ServiceProvider((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)serviceProvider);
			IVsMonitorSelection ms = (IVsMonitorSelection)sp.GetService(typeof(SVsShellMonitorSelection));
			IntPtr h;
			IntPtr p;
			uint u;
			IVsMultiItemSelect igms;
			ms.GetCurrentSelection(out h, out u, out igms, out p);
			if (p.ToInt32() != 0)
			{
				ISelectionContainer isc = Marshal.GetTypedObjectForIUnknown(p, typeof(ISelectionContainer)) as ISelectionContainer;
				return GetObjects(isc);
			}
			return new object[0];
		}


		/// <summary>
		/// get object of selectioned item
		/// </summary>
		/// <param name="container"></param>
		/// <returns></returns>
		public static object[] GetObjects(ISelectionContainer container)
		{
			// 1 is passed as the flag to both CountObjects and GetObjects, so both calls use the
			// same set and the array size matches the objects fetched.
			uint Z_ITEM = 1;
			uint pcObs = 0;
			int hr = container.CountObjects(Z_ITEM, out  pcObs);
			object[] ppObjs = new object[pcObs];
			hr = container.GetObjects(Z_ITEM, pcObs, ppObjs);
			return ppObjs;
		}


		/// <summary>
		/// get a new guid
		/// </summary>
		/// <returns></returns>
		public static string CreateNewGuid()
		{
			// The GUID is wrapped in braces.
			string newGuid = "{" + System.Guid.NewGuid().ToString() + "}";
			return newGuid;
		}

		public static object GetService(DTE2 serviceProvider, Type serviceType)
		{
			return GetService(serviceProvider, serviceType.GUID);
		}
		/// <summary>
		/// The service is asked for its IUnknown. A failing HRESULT is thrown as an
		/// exception, and a null pointer gives null.
		/// </summary>
		public static object GetService(DTE2 serviceProvider, Guid guid)
		{
			object result = null;
			IntPtr p;
			Guid jGuid = guid;
			Guid iid = new Guid("00000000-0000-0000-C000-000000000046");
			Microsoft.VisualStudio.OLE.Interop.IServiceProvider isp = (Microsoft.VisualStudio.OLE.Interop.IServiceProvider)serviceProvider;
			int hr = isp.QueryService(ref jGuid, ref iid, out p);
			if (hr != 0)
			{

				Marshal.ThrowExceptionForHR(hr);
			}
			else if (!p.Equals(IntPtr.Zero))
			{
				result = Marshal.GetObjectForIUnknown(p);
				// GetObjectForIUnknown takes its own reference, so the one returned by
				// QueryService is released here.
				Marshal.Release(p);
			}

			return result;
		}
		#endregion

	}
	#endregion

	#region BuildHelper
	/// <summary>
	/// provide AddinAam and Dte2Addin for each other
	/// </summary>
	internal class BuildHelper
	{

		#region fields

		//singelton class
		static BuildHelper instance;

		/// <summary>
		/// A single shared instance hands the host objects from Connect to the build tasks. The
		/// lazy creation has no locking.
		/// </summary>
		Connect connect;

		DTE2 _applicationObject;
		AddIn _addinInstance;
		EnvDTE.Window _toolWnd;

		#endregion

		#region property

		/// <summary>
		/// Gets BuildHelper uniq instance
		/// public property to make it available
		/// </summary>
		public static BuildHelper Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new BuildHelper();

				}
				return instance;

			}
		}

		/// <summary>
		/// Construct
		/// </summary>
		private BuildHelper()
		{

		}

		public Connect Connect
		{
			get { return connect; }
			set { connect = value; }
		}

		/// <summary>
		/// this is the only way to access a hosting DTE
		/// </summary>
		public DTE2 ApplicationObject
		{
			get { return _applicationObject; }
			set { _applicationObject = value; }
		}
		/// <summary>
		/// this is the only way to access a hosting AddIn
		/// </summary>
		public AddIn AddinInstance
		{
			get { return _addinInstance; }
			set { _addinInstance = value; }
		}

		public EnvDTE.Window ToolWnd
		{
			get { return _toolWnd; }
			set { _toolWnd = value; }
		}


		#endregion
	}
	#endregion
}
