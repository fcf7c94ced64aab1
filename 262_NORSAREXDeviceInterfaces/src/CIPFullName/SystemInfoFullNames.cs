/*
 * Paths into the system information file object, whose key 00370101 matches
 * ConfigObjectKeys.SystemInfoFile, all under the HWStick struct. The first group addresses the
 * stick's own members by ordinal. The Cascade group repeats the same ordinals inside
 * STRUCT/30ARRAY/{0}STRUCT, so the first format argument picks the cascade entry and any second
 * one picks a byte. Multi-byte values such as serial numbers are fetched one byte per formatted
 * path.
 */
namespace NORSAREX.Device.Interfaces.CIPFullName
{
	public static class SystemInfoFullNames
	{
		/// <summary>
		/// Member 1 is itself a struct, so {0} picks one of its members rather than an array
		/// element; string.Format(CatalogNumber, 3) gives 00370101/HWStick/STRUCT/1STRUCT/3BYTE.
		/// </summary>
		public static readonly string CatalogNumber = "00370101/HWStick/STRUCT/1STRUCT/{0}BYTE";

		public static readonly string SerialNumber = "00370101/HWStick/STRUCT/2ARRAY/{0}BYTE";

		public static readonly string UniqueStickId = "00370101/HWStick/STRUCT/3ARRAY/{0}BYTE";

		public static readonly string ProductionDate = "00370101/HWStick/STRUCT/4ARRAY/{0}BYTE";

		/// <summary>
		/// ENUM carries no width in the path, unlike the BYTE, UINT and UDINT members.
		/// </summary>
		public static readonly string SeriesNumber = "00370101/HWStick/STRUCT/5ENUM";

		public static readonly string RevisionNumber = "00370101/HWStick/STRUCT/6BYTE";

		public static readonly string StickRole = "00370101/HWStick/STRUCT/7BYTE";

		public static readonly string SWAppVersion = "00370101/HWStick/STRUCT/8UDINT";

		public static readonly string DipswitchSettings = "00370101/HWStick/STRUCT/9UINT";

		public static readonly string PreDipswitchSettings = "00370101/HWStick/STRUCT/10UINT";

		public static readonly string ConfigConfirmedCounter = "00370101/HWStick/STRUCT/11BYTE";

		/// <summary>
		/// A byte array at ordinal 12, with one byte per {0}; the configuration file keeps its GPIO
		/// settings in a nested struct array instead.
		/// </summary>
		public static readonly string GpioFunction = "00370101/HWStick/STRUCT/12ARRAY/{0}BYTE";

		/// <summary>
		/// Ordinal 13 is skipped between the GPIO array and this member, and none of these paths
		/// addresses it.
		/// </summary>
		public static readonly string BottomPluginType = "00370101/HWStick/STRUCT/14BYTE";

		public static readonly string PreBottomPluginType = "00370101/HWStick/STRUCT/15BYTE";

		public static readonly string BottomPluginSeries = "00370101/HWStick/STRUCT/16BYTE";

		public static readonly string BottomPluginReversion = "00370101/HWStick/STRUCT/17BYTE";

		public static readonly string BottomPluginMajorVersion = "00370101/HWStick/STRUCT/18UINT";

		public static readonly string BottomPluginMinorVersion = "00370101/HWStick/STRUCT/19UINT";

		/// <summary>
		/// Serial numbers for both plugins are byte arrays, at ordinals 20 and 28, with each index
		/// {0} yielding one BYTE.
		/// </summary>
		public static readonly string BottomPluginSerialNumber = "00370101/HWStick/STRUCT/20ARRAY/{0}BYTE";

		/// <summary>
		/// Ordinal 21 is likewise skipped between the bottom and top plugin groups.
		/// </summary>
		public static readonly string TopPluginType = "00370101/HWStick/STRUCT/22BYTE";

		public static readonly string PreTopPluginType = "00370101/HWStick/STRUCT/23BYTE";

		public static readonly string TopPluginSeries = "00370101/HWStick/STRUCT/24BYTE";

		public static readonly string TopPluginReversion = "00370101/HWStick/STRUCT/25BYTE";

		public static readonly string TopPluginVersionMajor = "00370101/HWStick/STRUCT/26UINT";

		public static readonly string TopPluginVersionMinor = "00370101/HWStick/STRUCT/27UINT";

		public static readonly string TopPluginSerialNumber = "00370101/HWStick/STRUCT/28ARRAY/{0}BYTE";

		public static readonly string SystemInfomationChecksum = "00370101/HWStick/STRUCT/30UDINT";

		/// <summary>
		/// string.Format(CascadeCatalogNumber, 1, 4) gives
		/// 00370101/HWStick/STRUCT/30ARRAY/1STRUCT/1STRUCT/4BYTE, which is byte member 4 of cascade
		/// entry 1; member ordinal 1 matches CatalogNumber above.
		/// </summary>
		public static readonly string CascadeCatalogNumber = "00370101/HWStick/STRUCT/30ARRAY/{0}STRUCT/1STRUCT/{1}BYTE";

		public static readonly string CascadeSerialNumber = "00370101/HWStick/STRUCT/30ARRAY/{0}STRUCT/2ARRAY/{1}BYTE";

		public static readonly string CascadeUniqueStickId = "00370101/HWStick/STRUCT/30ARRAY/{0}STRUCT/3ARRAY/{1}BYTE";

		public static readonly string CascadeProductionDate = "00370101/HWStick/STRUCT/30ARRAY/{0}STRUCT/4ARRAY/{1}BYTE";

		/// <summary>
		/// Cascade paths without a byte-level array take only {0}, and string.Format ignores any
		/// extra argument.
		/// </summary>
		public static readonly string CascadeSeriesNumber = "00370101/HWStick/STRUCT/30ARRAY/{0}STRUCT/5ENUM";

		public static readonly string CascadeRevisionNumber = "00370101/HWStick/STRUCT/30ARRAY/{0}STRUCT/6BYTE";

		public static readonly string CascadeStickRole = "00370101/HWStick/STRUCT/30ARRAY/{0}STRUCT/7BYTE";

		public static readonly string CascadeSWAppVersion = "00370101/HWStick/STRUCT/30ARRAY/{0}STRUCT/8UDINT";

		public static readonly string CascadeDipswitchSettings = "00370101/HWStick/STRUCT/30ARRAY/{0}STRUCT/9UINT";

		public static readonly string CascadePreDipswitchSettings = "00370101/HWStick/STRUCT/30ARRAY/{0}STRUCT/10UINT";

		public static readonly string CascadeConfigConfirmedCounter = "00370101/HWStick/STRUCT/30ARRAY/{0}STRUCT/11BYTE";

		public static readonly string CascadeGpioFunction = "00370101/HWStick/STRUCT/30ARRAY/{0}STRUCT/12ARRAY/{1}BYTE";

		public static readonly string CascadeBottomPluginType = "00370101/HWStick/STRUCT/30ARRAY/{0}STRUCT/14BYTE";

		public static readonly string CascadePreBottomPluginType = "00370101/HWStick/STRUCT/30ARRAY/{0}STRUCT/15BYTE";

		public static readonly string CascadeBottomPluginSeries = "00370101/HWStick/STRUCT/30ARRAY/{0}STRUCT/16BYTE";

		public static readonly string CascadeBottomPluginReversion = "00370101/HWStick/STRUCT/30ARRAY/{0}STRUCT/17BYTE";

		public static readonly string CascadeBottomPluginMajorVersion = "00370101/HWStick/STRUCT/30ARRAY/{0}STRUCT/18UINT";

		public static readonly string CascadeBottomPluginMinorVersion = "00370101/HWStick/STRUCT/30ARRAY/{0}STRUCT/19UINT";

		public static readonly string CascadeBottomPluginSerialNumber = "00370101/HWStick/STRUCT/30ARRAY/{0}STRUCT/20ARRAY/{1}BYTE";

		public static readonly string CascadeTopPluginType = "00370101/HWStick/STRUCT/30ARRAY/{0}STRUCT/22BYTE";

		public static readonly string CascadePreTopPluginType = "00370101/HWStick/STRUCT/30ARRAY/{0}STRUCT/23BYTE";

		public static readonly string CascadeTopPluginSeries = "00370101/HWStick/STRUCT/30ARRAY/{0}STRUCT/24BYTE";

		public static readonly string CascadeTopPluginReversion = "00370101/HWStick/STRUCT/30ARRAY/{0}STRUCT/25BYTE";

		public static readonly string CascadeTopPluginMajorVersion = "00370101/HWStick/STRUCT/30ARRAY/{0}STRUCT/26UINT";

		public static readonly string CascadeTopPluginMinorVersion = "00370101/HWStick/STRUCT/30ARRAY/{0}STRUCT/27UINT";

		public static readonly string CascadeTopPluginSerialNumber = "00370101/HWStick/STRUCT/30ARRAY/{0}STRUCT/28ARRAY/{1}BYTE";

		/// <summary>
		/// Despite its prefix, this addresses member 29 of the top-level HWStick struct, not an
		/// element of the cascade array, and it takes no format argument.
		/// </summary>
		public static readonly string CascadeFakeValue = "00370101/HWStick/STRUCT/29UINT";
	}
}
