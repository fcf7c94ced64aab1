/*
 * Pairs a port arrangement with a single port number, as arrangement data.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;


namespace LORLEVEX.Model.StdDrive.Node
{
	public class MovePortData : IArrangementData
	{
		public FullPortArrangement Arrangement { get; set; }

		public byte PortNumber { get; set; }
	}
}
