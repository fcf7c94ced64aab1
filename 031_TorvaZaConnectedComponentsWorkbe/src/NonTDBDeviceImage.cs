namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// TBD, internal, or pseudo-images are accessed by this type rather than ControllerImage
	/// or PluginImage.  An example is the legacy SLC/highway appearance.
	/// </summary>
	public class NonTDBDeviceImage : DeviceImage
	{
		/// <summary>
		/// No validity check is made; a catalog ID without an image mapping throws from the base
		/// constructor.
		/// </summary>
		public static NonTDBDeviceImage Get(string catalogID)
		{
			NonTDBDeviceImage ndi = null;
			if (!String.IsNullOrEmpty(catalogID))
			{
				if (NonTDBDeviceImages.ContainsKey(catalogID))
				{
					ndi = NonTDBDeviceImages[catalogID];
				}
				else
				{
					ndi = new NonTDBDeviceImage(catalogID);
					// A constructor never yields null, so every successfully built image is
					// cached.
					if (ndi != null)
					{
						NonTDBDeviceImages.Add(catalogID, ndi);
					}
				}
			}
			return ndi;
		}

		private NonTDBDeviceImage(string catalogID)
			: base(catalogID)
		{
		}

		private static Dictionary<string, NonTDBDeviceImage> NonTDBDeviceImages = new Dictionary<string, NonTDBDeviceImage>();
	}
}
