namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
	using System;
	using System.Collections.Generic;

	using InfoModelBase;
	using SELDALOR.UI.Framework;
    using System.Linq;

    /// <summary>
	/// Access to image of a controller, cached according to catalog ID.
	/// </summary>
	public class ControllerImage : DeviceImage
	{
		public static ControllerImage Get(string catalogID)
		{
			ControllerImage ci = null;
			if (!String.IsNullOrEmpty(catalogID))
			{
				// Images are cached per catalog ID for the life of the process and never evicted.
				if (ControllerImages.ContainsKey(catalogID))
				{
					ci = ControllerImages[catalogID];
				}
				else
				{
                    // Select returns a non-null sequence, so this test passes for any catalog ID;
                    // construction fails only in the base constructor when no image map exists.
                    if (SuperTDB.ControllerProductIDs.Select(c => c.Name == catalogID) != null)
					{
						ci = new ControllerImage(catalogID);
						ControllerImages.Add(catalogID, ci);
					}
				}
			}
			return ci;
		}

		private ControllerImage(string catalogID)
			: base(catalogID)
		{
            if (SuperTDB.ControllerProductIDs.Select(c => c.Name == catalogID) == null)
			{
				throw new ArgumentException(
					String.Format("'{0}' is not a valid controller catalog ID.", catalogID));
			}
		}

		/// <summary>
		/// Gets the plugin overlay regions associated with the image,
		/// which is where PluginImages are drawn over the ControllerImage.
		/// </summary>
		public IList<OverlayRegion> PluginOverlays
		{
			get
			{
				// Returns null instead of an empty list when the image had no overlay regions.
				return this.OverlayRegions.OfCategory("plugin");
			}
		}
		/// <summary>
		/// Gets the LED overlay regions associated with the image,
		/// which are areas where status LEDs of various shapes are drawn.
		/// </summary>
		public IList<OverlayRegion> LEDOverlays
		{
			get
			{
				return this.OverlayRegions.OfCategory("LED");
			}
		}

		/// <summary>
		/// Gets the serial port overlay.
		/// </summary>
		public OverlayRegion SerialPortOverlay
		{
			get
			{
				return this.OverlayRegions.FirstOfCategory("port", "serial");
			}
		}

		/// <summary>
		/// Gets the USB port overlay.
		/// </summary>
		public OverlayRegion USBPortOverlay
		{
			get
			{
				return this.OverlayRegions.FirstOfCategory("port", "USB");
			}
		}

		/// <summary>
		/// Gets the Ethernet port overlay.
		/// </summary>
		public OverlayRegion EthernetPortOverlay
		{
			get
			{
				return this.OverlayRegions.FirstOfCategory("port", "Ethernet");
			}
		}

		/// <summary>
		/// Gets the LCD screen overlay.
		/// </summary>
		public OverlayRegion LCDOverlay
		{
			get
			{
				return this.OverlayRegions.FirstOfCategory("LCD");
			}
		}

		private static Dictionary<string, ControllerImage> ControllerImages = new Dictionary<string, ControllerImage>();
	}
}
