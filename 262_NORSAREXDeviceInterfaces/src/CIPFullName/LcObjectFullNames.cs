/*
 * Paths into the light curtain object, whose key 03AA0001 matches
 * ConfigObjectKeys.LightCurtainObj. Most are complete scalar paths; those with {0} or {1} are
 * string.Format templates, where an index picks an array element or the item after
 * BITWISE_INTERPRETER. Several attributes are addressed through more than one layout, so the
 * chosen path decides both which element is read and which type it is read as.
 */
namespace NORSAREX.Device.Interfaces.CIPFullName
{
	public static class LcObjectFullNames
	{
		/// <summary>
		/// Names the SystemDiagnosticState attribute as a USINT, while SystemDiagnosticState below
		/// names the same attribute as a UDINT.
		/// </summary>
		public static readonly string LockoutInformation = "03AA0001/SystemDiagnosticState/USINT";

		public static readonly string InterferenceCounter = "03AA0001/InterferenceCounter/UINT";

		public static readonly string SwitchOffReason = "03AA0001/SwitchOffReason/DYNAMIC_ARRAY/{0}BYTE";

		/// <summary>
		/// LockoutHistory is reached either as a flat UDINT array here or, in the next two paths,
		/// as a struct whose members 0 and 1 are each arrays.
		/// </summary>
		public static readonly string Lockout = "03AA0001/LockoutHistory/ARRAY/{0}UDINT";

		public static readonly string LockoutCpuB = "03AA0001/LockoutHistory/STRUCT/0ARRAY/{0}UDINT";

		public static readonly string LockoutCpuA = "03AA0001/LockoutHistory/STRUCT/1ARRAY/{0}UDINT";

		public static readonly string ErrorInformation = "03AA0001/ErrorInformation/USINT";

		public static readonly string OssdSwitchOffCount = "03AA0001/OSSDSwitchOffCounter/UDINT";

		public static readonly string ReginalZoneStatus = "03AA0001/ReginalBeamStatus/ARRAY/0BITWISE_INTERPRETER/{0}";

		public static readonly string SystemStatus = "03AA0001/SystemStatus/UINT";

		public static readonly string OssdState = "03AA0001/SystemOSSD/BITWISE_INTERPRETER/0";

		public static readonly string ConfigurationSelection = "03AA0001/ConfigurationSelection/USINT";

		/// <summary>
		/// Template form of the three fixed GPIO paths below: string.Format(GpioState, 1) produces
		/// exactly Gpio2State.
		/// </summary>
		public static readonly string GpioState = "03AA0001/SystemExternalGPIOs/BITWISE_INTERPRETER/{0}";

		public static readonly string Gpio1State = "03AA0001/SystemExternalGPIOs/BITWISE_INTERPRETER/0";

		public static readonly string Gpio2State = "03AA0001/SystemExternalGPIOs/BITWISE_INTERPRETER/1";

		public static readonly string Gpio3State = "03AA0001/SystemExternalGPIOs/BITWISE_INTERPRETER/2";

		public static readonly string OperatingRange = "03AA0001/OperatingRange/UINT";

		public static readonly string FirstBeamInterrupted = "03AA0001/Beams/STRUCT/0UINT";

		public static readonly string LastBeamInterrupted = "03AA0001/Beams/STRUCT/1UINT";

		public static readonly string InterruptedBeamCount = "03AA0001/Beams/STRUCT/2UINT";

		public static readonly string RuntimeCounter = "03AA0001/Runtime/UDINT";

		/// <summary>
		/// LockoutCounter likewise appears as one UINT here and as a two-member struct in the next
		/// two paths.
		/// </summary>
		public static readonly string LockoutCounter = "03AA0001/LockoutCounter/UINT";

		public static readonly string LockoutCounterCpuB = "03AA0001/LockoutCounter/STRUCT/0UINT";

		public static readonly string LockoutCounterCpuA = "03AA0001/LockoutCounter/STRUCT/1UINT";

		public static readonly string SystemDiagnosticState = "03AA0001/SystemDiagnosticState/UDINT";

		public static readonly string ConfirmationRequired = "03AA0001/ConfirmationRequired/BITWISE_INTERPRETER/{0}";

		/// <summary>
		/// The MeasuredMutingTimes struct spans members 0 to 4; only member 2 is a UDINT, and the
		/// rest are UINT.
		/// </summary>
		public static readonly string SensMeasured = "03AA0001/MeasuredMutingTimes/STRUCT/0UINT";

		public static readonly string EspeMeasured = "03AA0001/MeasuredMutingTimes/STRUCT/1UINT";

		public static readonly string MuteMeasured = "03AA0001/MeasuredMutingTimes/STRUCT/2UDINT";

		public static readonly string ActivationMeasured = "03AA0001/MeasuredMutingTimes/STRUCT/3UINT";

		public static readonly string DeactivationMeasured = "03AA0001/MeasuredMutingTimes/STRUCT/4UINT";

		public static readonly string SystemResponseTime = "03AA0001/SystemResponseTime/USINT";

		public static readonly string ResultingResolution = "03AA0001/ResultingResolution/ARRAY/{0}UINT";

		public static readonly string OIDFWMajorRevision = "03AA0001/OIDFWRevision/STRUCT/0USINT";

		public static readonly string OIDFWMinorRevision = "03AA0001/OIDFWRevision/STRUCT/1USINT";

		/// <summary>
		/// IndividualBeamStatus is an array of structs in which {0} picks the entry. Member 0 is a
		/// BYTE, member 1 is read bitwise at items 0 and 1, and member 2 is a byte array indexed by
		/// {1}.
		/// </summary>
		public static readonly string BeamsLength = "03AA0001/IndividualBeamStatus/ARRAY/{0}STRUCT/0BYTE";

		public static readonly string NumBeams = "03AA0001/IndividualBeamStatus/ARRAY/{0}STRUCT/1BITWISE_INTERPRETER/0";

		public static readonly string HasBottomCrossBeam = "03AA0001/IndividualBeamStatus/ARRAY/{0}STRUCT/1BITWISE_INTERPRETER/1";

		public static readonly string BeamStatus = "03AA0001/IndividualBeamStatus/ARRAY/{0}STRUCT/2ARRAY/{1}BYTE";

		/// <summary>
		/// Uses the same three-member layout as the beam status paths above, applied to
		/// IndividualBeamIntensity.
		/// </summary>
		public static readonly string BeamsIntensityLength = "03AA0001/IndividualBeamIntensity/ARRAY/{0}STRUCT/0BYTE";

		public static readonly string NumBeamsIntensity = "03AA0001/IndividualBeamIntensity/ARRAY/{0}STRUCT/1BITWISE_INTERPRETER/0";

		public static readonly string BeamIntensityHasBottomCrossBeam = "03AA0001/IndividualBeamIntensity/ARRAY/{0}STRUCT/1BITWISE_INTERPRETER/1";

		public static readonly string BeamIndividualBeamIntensity = "03AA0001/IndividualBeamIntensity/ARRAY/{0}STRUCT/2ARRAY/{1}BYTE";
	}
}
