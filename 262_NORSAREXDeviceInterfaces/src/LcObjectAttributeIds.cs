/*
 * Integer attribute ids for the light curtain object. The two lists are mutable static fields, so
 * any code may add to or replace them. The Simplex list holds 36, which equals Runtime, and the
 * Flexi list starts empty.
 */
using System.Collections.Generic;

namespace NORSAREX.Device.Interfaces
{
	public static class LcObjectAttributeIds
	{
		public const int SwitchOffReason = 33;

		public const int BeamRegionalZoneStatusAttributeId = 6;

		public const int LockoutHistroyAttributeId = 35;

		public const int LockoutCounterAttributeId = 34;

		public const int Runtime = 36;

		public const int SystemStatus = 8;

		public const int ConfirmationRequired = 39;

		public const int SystemResponseTime = 55;

		public const int OidFwRevAttribute = 58;

		public static List<int> LowInternalAttributesSimplex = new List<int>
		{
			36
		};

		public static List<int> ConfimredRelatedAttributesFlexi = new List<int>();
	}
}
