/*
 * Window identifiers kept twice, once as const strings and once as parsed Guid fields.
 */
using System;

namespace NORSAREX.Device.Interfaces
{
	public class Guids
	{
		public const string DetailWindowGuidString = "f7b5247f-a751-457d-81f7-50461c1680f4";

		public const string DiagnosticWindowGuidString = "1D870997-C9C2-4FE1-B382-08711F5E997C";

		public const string ParameterWindowGuidString = "1DCE9340-A5A7-44FF-A7F7-682FBCB15B23";

		/// <summary>
		/// Each Guid repeats its string's literal instead of referencing the const, so both must
		/// change together; Guid parsing ignores the difference in letter case.
		/// </summary>
		public static readonly Guid DetailWindowGuid = new Guid("f7b5247f-a751-457d-81f7-50461c1680f4");

		public static readonly Guid DiagnosticWindowGuid = new Guid("1D870997-C9C2-4FE1-B382-08711F5E997C");

		public static readonly Guid ParameterWindowGuid = new Guid("1DCE9340-A5A7-44FF-A7F7-682FBCB15B23");
	}
}
