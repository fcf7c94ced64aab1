namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
	using System;
	using System.Collections.Generic;
	using System.Xml.Linq;
	using System.Diagnostics;
	using System.Drawing;
	using System.Reflection;
    using SELDALOR.Logger;
	using SELDALOR.UI.Framework;

	using TorvaZa.ConnectedComponentsWorkbench.Utilities;
	using System.Linq;
    
    /// <summary>
	/// An object of this type provides access to a device image and overlay regions.
	/// This object is the base type for PluginImage and ControllerImage, which are
	/// permitted to serve as drop targets for plugins.
	/// </summary>
	public class DeviceImage
	{
		private static CCWLogger logger;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private static CCWLogger Logger
		{
			get
			{
				if (logger == null)
				{
					logger = CCWLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
				}
				return logger;
			}
		}

		/// <summary>
		/// Protected constructor from which derived classes are constructed.
		/// </summary>
		protected DeviceImage(string catalogID)
		{
			// A null or empty catalog ID fails here before any lookup.
			Utility.VerifyParamNotNullOrEmpty(catalogID, "catalogID");
			this.CatalogID = catalogID;
			if (DeviceImages.Instance.DeviceImageMap.ContainsKey(catalogID))
			{
				this.ImageName = DeviceImages.Instance.DeviceImageMap[catalogID];
				this.Image = DeviceImages.Instance.GetDeviceImage(catalogID);

				XElement imageRegions = null;
				if (DeviceImages.Instance.OverlayRegions.ContainsKey(this.ImageName))
				{
					imageRegions = DeviceImages.Instance.OverlayRegions[this.ImageName];
				}

				// build overlay regions
				if (imageRegions != null)
				{

					// OverlayRegions stays null when the image name has no region block; callers
					// must expect null.
					this.OverlayRegions = new List<OverlayRegion>();
					foreach (XElement x in imageRegions.Descendants("OverlayRegion"))
					{
						OverlayRegion region = new OverlayRegion(x);
						this.OverlayRegions.Add(region);
					}
				}
				else
				{
					// Overlay regions are optional, so this is logged at debug level rather than
					// thrown.
					string errmsg = string.Format("No overlay regions defined for image name '{0}'.  (Missing ImageOverlayRegion element?)", this.ImageName);
					Logger.DebugFormat(errmsg);

					// Not all device images have overlay regions, so we don't throw an exception, just return without initializing the overlays.
					return;
				}
			}
			else
			{
				// A catalog ID with no image mapping is an error: logged and thrown, and no
				// instance is cached.
				string errmsg = String.Format(
					"No device-to-image mapping defined for catalog ID '{0}'.  (Missing DeviceImageMap element?)", catalogID);
				Logger.ErrorFormat(errmsg);
				throw new ApplicationException(errmsg);
			}
		}

		/// <summary>
		/// Gets the catalog ID used to construct the instance.
		/// </summary>
		public string CatalogID { get; private set; }

		/// <summary>
		/// Gets the device image.
		/// </summary>
		public Image Image { get; private set; }

		/// <summary>
		/// Gets the name of the image for the device, which is independent of catalog ID.
		/// </summary>
		protected string ImageName { get; private set; }

		/// <summary>
		/// Gets the overlay regions associated with the image.
		/// </summary>
		public IList<OverlayRegion> OverlayRegions { get; private set; }

		/// <summary>
		/// Icons fall back to the full image when no icon resource exists.
		/// </summary>
		public static Image GetDeviceIcon(string catalogID)
		{
			return DeviceImages.Instance.GetDeviceIcon(catalogID);
		}
	}
}
