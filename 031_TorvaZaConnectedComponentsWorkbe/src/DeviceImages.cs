namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
	using System;
	using System.Collections.Generic;
	using System.Xml.Linq;
	using System.Reflection;
	using System.Drawing;
	using Res = SELDALOR.Micro800.Globalization.DataAndMetadataRes;

    using SELDALOR.ControlInfoCollector;
	
	/// <summary>
	/// Singleton dictionary for device images.
	/// </summary>
	internal class DeviceImages
	{
		static DeviceImages()
		{
			Instance = new DeviceImages();
		}

		public static DeviceImages Instance { get; private set; }

		private readonly Dictionary<string, string> deviceImageMap = new Dictionary<string, string>();

		/// <summary>
		/// Gets the dictionary of overlay regions keyed with the device image name
		/// by which it is associated.  The value in the dictionary is a chunk of
		/// XML with overlay region elements, which are expanded when the actual
		/// device image is constructed (i.e. per device, not per image.)
		/// </summary>
		private readonly Dictionary<string, XElement> overlayRegions = new Dictionary<string, XElement>();

		/// <summary>
		/// The root xml metadata element for the device images.
		/// </summary>
        private XElement root = XElement.Parse(Micro800DeviceDetailsMetadataRes.DeviceImages);

		/// <summary>
		/// The catalog id to folder id map cache.
		/// </summary>
		private readonly Dictionary<string, string> deviceImageFolderMap = new Dictionary<string, string>();

		/// <summary>
		/// Private constructor for singleton pattern.
		/// </summary>
		private DeviceImages()
		{
			// Merging runs before the maps are read so merged entries are indexed too.
			MergeManager.MergeDeviceImages(this.root);
			this.LoadDeviceImageMap();
			this.LoadOverlayRegions();
		}

		/// <summary>
		/// Gets the device to image name map, which maps catalog ID to an image name,
		/// which in turn corresponds to image and overlay regions.
		/// </summary>
		public IDictionary<string, string> DeviceImageMap
		{
			get
			{
				return this.deviceImageMap;
			}
		}

		/// <summary>
		/// Gets the dictionary of overlay regions keyed with the device image name
		/// by which it is associated.  The value in the dictionary is a chunk of
		/// XML with overlay region elements, which are expanded when the actual
		/// device image is constructed (i.e. per device, not per image.)
		/// </summary>
		public IDictionary<string, XElement> OverlayRegions
		{
			get
			{
				return this.overlayRegions;
			}
		}

		/// <summary>
		/// Gets the bitmap associated with a given controller catalog ID.
		/// </summary>
		public Image GetDeviceImage(string catalogID)
		{
			return this.LoadImage(catalogID, false);
		}

		public Image GetDeviceIcon(string catalogID)
		{
			// Icons are looked up under the image name plus "_ICO"; when absent, the full image is
			// returned instead.
			return this.LoadImage(catalogID, true) ?? this.LoadImage(catalogID, false);
		}

		/// <summary>
		/// Loads the device-to-image map, which maps catalog ID to image name.
		/// (Image names are independent of catatlog IDs, hence the names.)
		/// </summary>
		private void LoadDeviceImageMap()
		{
			XElement mapsElement = this.root.Element("DeviceImageMaps");
			if (mapsElement != null)
			{
				foreach (XElement map in mapsElement.Descendants("DeviceImageMap"))
				{
					XAttribute catIDAttr = map.Attribute("catalogID");
					XAttribute imageAttr = map.Attribute("image");
					if (catIDAttr == null || imageAttr == null)
					{
						throw new ApplicationException("Missing 'catalogID' or 'image' attribute in DeviceImageMap element.");
					}
					// Duplicate catalog IDs make Add throw, which aborts the singleton's
					// construction.
					this.DeviceImageMap.Add(catIDAttr.Value, imageAttr.Value);
					this.AddDeviceImageFolderMap(map);
				}
			}
			else
			{
				throw new ApplicationException(@"Could not find DeviceImageMaps element in DeviceImages.xml.");
			}
		}

		/// <summary>
		/// Loads an entry in catalog ID to folder map dictionary into <see cref="deviceImageFolderMap"/>.
		/// </summary>
		/// <param name="map">
		/// The Xml metadata element that represents the device image map.
		/// </param>
		private void AddDeviceImageFolderMap(XElement map)
		{
			XAttribute catIDAttr = map.Attribute("catalogID");
			XAttribute folderAttr = map.Attribute("folder");
			if (catIDAttr == null || folderAttr == null)
			{
				// Folder attributes are optional, so maps without one are skipped rather than
				// rejected.
				return;
			}

			this.deviceImageFolderMap.Add(catIDAttr.Value, folderAttr.Value);
		}

		/// <summary>
		/// Loads overlay regions for all images that define them.
		/// </summary>
		private void LoadOverlayRegions()
		{
			foreach (XElement ioe in root.Descendants("ImageOverlayRegions"))
			{
				// Every ImageOverlayRegions element must carry an image attribute and a unique
				// image name, or loading fails.
				OverlayRegions.Add(
					ioe.Attribute("image").Value,
					ioe);
			}
		}

		private Image LoadImage(string catalogID, bool isIcon)
		{
			if (string.IsNullOrWhiteSpace(catalogID))
			{
				return null;
			}

			Image image = null;
			if (this.DeviceImageMap.ContainsKey(catalogID))
			{
				string imageName = this.DeviceImageMap[catalogID];
				if (isIcon)
				{
					imageName += "_ICO";
				}

				// Resources of this assembly win; the external image manager is consulted only
				// when no resource matches.
				image = Res.ResourceManager.GetObject(imageName) as Image
					?? ControllerImageManager.GetControllerImage(imageName);

				if (image != null)
				{
					// The tag records catalog ID and resolved resource name, for example "X
					// (X_ICO)" for an icon.
					image.Tag = string.Format("{0} ({1})", catalogID, imageName);
				}
			}
			return image;
		}
	}
}
