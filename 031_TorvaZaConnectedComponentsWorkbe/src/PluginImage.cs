namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// Access to image of a plugin, cached according to catalog ID.
	/// </summary>
	public class PluginImage : DeviceImage
	{
		/// <summary>
		/// Accepted as a plugin catalog ID even when not listed among TDB plugins, so unknown
		/// modules still get an image.
		/// </summary>
		public static readonly string UnknownModuleImageName = "UNKNOWN_PLUGIN";

		public static PluginImage Get(string catalogID)
		{
			PluginImage pi = null;
			if (!String.IsNullOrEmpty(catalogID))
			{
				if (PluginImages.ContainsKey(catalogID))
				{
					pi = PluginImages[catalogID];
				}
				else
				{
					// Invalid IDs return null and are not cached, so later calls re-check
					// validity.
					if (IsValidCatalogID(catalogID))
					{
						pi = new PluginImage(catalogID);
						PluginImages.Add(catalogID, pi);
					}
				}
			}
			return pi;
		}

		/// <summary>
		/// Determines whether the given catalog ID has a valid TDB image.
		/// </summary>
		private static bool IsValidCatalogID(string catalogID)
		{
			return SuperTDB.Instance.Plugins.Contains(catalogID) || catalogID == UnknownModuleImageName;
		}

		/// <summary>
		/// Constructs a new instance with a given catalog ID, which is presumed valid.
		/// </summary>
		private PluginImage(string catalogID)
			: base(catalogID)
		{
			// Repeats the validity check so the private constructor cannot be misused from
			// elsewhere in the class.
			if (!IsValidCatalogID(catalogID))
			{
				throw new ArgumentException(
					String.Format("'{0}' is not a valid plugin catalog ID.", catalogID));
			}
		}

		private static Dictionary<string, PluginImage> PluginImages = new Dictionary<string, PluginImage>();
	}
}
