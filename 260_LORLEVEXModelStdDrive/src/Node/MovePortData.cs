using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.Core.Iuxml.Adapters;
using LORLEVEX.Utilities;

using Ui = LORLEVEX.Model.Core.Iuxml.UiDefinition;

namespace LORLEVEX.Model.StdDrive.Node
{
	/// <summary>
	/// Pairs a layout with one port number.
	/// </summary>
	public class MovePortData : IArrangementData
	{
		public FullPortArrangement Arrangement { get; set; }

		public byte PortNumber { get; set; }
	}
}
