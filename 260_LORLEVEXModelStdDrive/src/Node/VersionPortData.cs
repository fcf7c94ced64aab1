/*
 * Pairs a port arrangement with a Version, as arrangement data.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using System;
using LORLEVEX.Utilities;


namespace LORLEVEX.Model.StdDrive.Node
{
	public class VersionPortData : IArrangementData
	{
		public FullPortArrangement Arrangement { get; set; }

		public Version Version { get; set; }
	}
}
