/*
 * Supplies path templates for reading or writing members of the configuration file object, whose
 * key 00370100 equals ConfigObjectKeys.ConfigurationFile. Each path names the Configuration
 * attribute, then ARRAY/{0}STRUCT to pick one configuration entry, then a member ordinal joined to
 * a data type name such as BYTE, UINT or UDINT. The templates are filled with string.Format, and
 * entries with {1} address a second, nested array inside that entry. For example,
 * string.Format(OssdMinimalOffTime, 2) yields 00370100/Configuration/ARRAY/2STRUCT/3UINT. Member
 * ordinals run from 0 to 47 in declaration order, and the nested arrays sit at ordinals 1 and 25.
 */
namespace NORSAREX.Device.Interfaces.CIPFullName
{
	public static class ConfigurationFileFullNames
	{
		public static readonly string ConfigurationVersion = "00370100/Configuration/ARRAY/{0}STRUCT/0UDINT";

		/// <summary>
		/// Needs two format arguments: {0} picks the configuration entry and {1} the element of the
		/// nested array at ordinal 1, whose structs have members 0 to 3. For example,
		/// string.Format(GpioFunction, 0, 2) gives .../ARRAY/0STRUCT/1ARRAY/2STRUCT/0BYTE. Passing
		/// only one argument makes string.Format throw a FormatException.
		/// </summary>
		public static readonly string GpioFunction = "00370100/Configuration/ARRAY/{0}STRUCT/1ARRAY/{1}STRUCT/0BYTE";

		public static readonly string GpioInvertActive = "00370100/Configuration/ARRAY/{0}STRUCT/1ARRAY/{1}STRUCT/1BYTE";

		public static readonly string OffOnDebounceMs = "00370100/Configuration/ARRAY/{0}STRUCT/1ARRAY/{1}STRUCT/2BYTE";

		public static readonly string OnOffDebounceMs = "00370100/Configuration/ARRAY/{0}STRUCT/1ARRAY/{1}STRUCT/3BYTE";

		public static readonly string MinimumOffTimeOssdParameter = "00370100/Configuration/ARRAY/{0}STRUCT/2BYTE";

		public static readonly string OssdMinimalOffTime = "00370100/Configuration/ARRAY/{0}STRUCT/3UINT";

		public static readonly string OssdOffDelayTime = "00370100/Configuration/ARRAY/{0}STRUCT/4UINT";

		public static readonly string ExternalMachineTestSignal = "00370100/Configuration/ARRAY/{0}STRUCT/5BYTE";

		public static readonly string TestParameter = "00370100/Configuration/ARRAY/{0}STRUCT/6BYTE";

		public static readonly string BeamCodingActivated = "00370100/Configuration/ARRAY/{0}STRUCT/7BYTE";

		public static readonly string BeamCodingParameter = "00370100/Configuration/ARRAY/{0}STRUCT/8BYTE";

		public static readonly string EdmParameter = "00370100/Configuration/ARRAY/{0}STRUCT/9BYTE";

		public static readonly string EdmReactionTimeParameter = "00370100/Configuration/ARRAY/{0}STRUCT/10BYTE";

		public static readonly string StartReleaseParameter = "00370100/Configuration/ARRAY/{0}STRUCT/11BYTE";

		public static readonly string SafetyOverrideActivationParameter = "00370100/Configuration/ARRAY/{0}STRUCT/12BYTE";

		/// <summary>
		/// Ordinals 13 to 15 are UINT rather than BYTE, so values read through these three paths
		/// can exceed 255.
		/// </summary>
		public static readonly string MaxSafetyOverrideTime = "00370100/Configuration/ARRAY/{0}STRUCT/13UINT";

		public static readonly string FirstBeamForSafetyOverrideRegion = "00370100/Configuration/ARRAY/{0}STRUCT/14UINT";

		public static readonly string LastBeamForSafetyOverrideRegion = "00370100/Configuration/ARRAY/{0}STRUCT/15UINT";

		public static readonly string MultipleScanParameter = "00370100/Configuration/ARRAY/{0}STRUCT/16BYTE";

		public static readonly string InterruptIgnoreTimeParameter = "00370100/Configuration/ARRAY/{0}STRUCT/17BYTE";

		public static readonly string InterruptIgnoreTimeRegion = "00370100/Configuration/ARRAY/{0}STRUCT/18BYTE";

		public static readonly string OperatingRangeParameter = "00370100/Configuration/ARRAY/{0}STRUCT/19BYTE";

		public static readonly string LaserSwitchOffTimeout = "00370100/Configuration/ARRAY/{0}STRUCT/20BYTE";

		public static readonly string RelayAntichatterOnThreshold = "00370100/Configuration/ARRAY/{0}STRUCT/21UINT";

		public static readonly string RelayAntichatterOffThreshold = "00370100/Configuration/ARRAY/{0}STRUCT/22UINT";

		public static readonly string BlankingTypeParameter = "00370100/Configuration/ARRAY/{0}STRUCT/23BYTE";

		public static readonly string Guardshield440LStyleFloatingBlanking = "00370100/Configuration/ARRAY/{0}STRUCT/24BYTE";

		/// <summary>
		/// The next five templates share the nested array at ordinal 25, with one struct per zone
		/// holding members 0 to 4; {1} selects the zone within configuration entry {0}.
		/// </summary>
		public static readonly string TypeOfBlankingInZone = "00370100/Configuration/ARRAY/{0}STRUCT/25ARRAY/{1}STRUCT/0BYTE";

		public static readonly string FirstBeamBlankingZone = "00370100/Configuration/ARRAY/{0}STRUCT/25ARRAY/{1}STRUCT/1UINT";

		public static readonly string LastBeamBlankingZone = "00370100/Configuration/ARRAY/{0}STRUCT/25ARRAY/{1}STRUCT/2UINT";

		public static readonly string BlankingWidthZone = "00370100/Configuration/ARRAY/{0}STRUCT/25ARRAY/{1}STRUCT/3UINT";

		/// <summary>
		/// INT16 is the only signed type in this table, so this member can hold negative values
		/// while the other zone members are unsigned.
		/// </summary>
		public static readonly string BlankedBeamToleranceZone = "00370100/Configuration/ARRAY/{0}STRUCT/25ARRAY/{1}STRUCT/4INT16";

		public static readonly string MutingActivationParameter = "00370100/Configuration/ARRAY/{0}STRUCT/26BYTE";

		public static readonly string MutingModeSelection = "00370100/Configuration/ARRAY/{0}STRUCT/27BYTE";

		public static readonly string MutingTypeSelectionParameter = "00370100/Configuration/ARRAY/{0}STRUCT/28BYTE";

		public static readonly string MutingLcInterruptionMonitoringParameter = "00370100/Configuration/ARRAY/{0}STRUCT/29BYTE";

		public static readonly string MdoActivationParameter = "00370100/Configuration/ARRAY/{0}STRUCT/30BYTE";

		public static readonly string FirstBeamMuting = "00370100/Configuration/ARRAY/{0}STRUCT/31UINT";

		public static readonly string LastBeamMuting = "00370100/Configuration/ARRAY/{0}STRUCT/32UINT";

		public static readonly string MutingMaxTimeParameter = "00370100/Configuration/ARRAY/{0}STRUCT/33UDINT";

		public static readonly string MutingTimeBetweenSensorsParameter = "00370100/Configuration/ARRAY/{0}STRUCT/34BYTE";

		public static readonly string MutingTimeBetweenSensorLightCurtainParameter = "00370100/Configuration/ARRAY/{0}STRUCT/35BYTE";

		public static readonly string MutingMaxDependantOverrideTimeParameter = "00370100/Configuration/ARRAY/{0}STRUCT/36BYTE";

		public static readonly string MutingSensorActivationDelay = "00370100/Configuration/ARRAY/{0}STRUCT/37BYTE";

		public static readonly string MutingSensorDeactivationDelay = "00370100/Configuration/ARRAY/{0}STRUCT/38BYTE";

		public static readonly string AutomaticMutingTolerance = "00370100/Configuration/ARRAY/{0}STRUCT/39BYTE";

		public static readonly string AutomaticMutingMeasurementCycles = "00370100/Configuration/ARRAY/{0}STRUCT/40BYTE";

		public static readonly string StickOrientation = "00370100/Configuration/ARRAY/{0}STRUCT/41BYTE";

		public static readonly string CrossCascadingProtectionEnable = "00370100/Configuration/ARRAY/{0}STRUCT/42BYTE";

		/// <summary>
		/// These four keep ordinals 43 to 46 filled in the sequence. The checksum's ordinal is
		/// written into its own string, so it stays 47 whether or not these entries exist.
		/// </summary>
		public static readonly string UnusedA = "00370100/Configuration/ARRAY/{0}STRUCT/43UINT";

		public static readonly string UnusedB = "00370100/Configuration/ARRAY/{0}STRUCT/44UINT";

		public static readonly string UnusedC = "00370100/Configuration/ARRAY/{0}STRUCT/45UINT";

		public static readonly string UnusedD = "00370100/Configuration/ARRAY/{0}STRUCT/46UINT";

		/// <summary>
		/// The last member, ordinal 47, is read as a 32-bit unsigned UDINT.
		/// </summary>
		public static readonly string ConfigurationChecksum = "00370100/Configuration/ARRAY/{0}STRUCT/47UDINT";
	}
}
