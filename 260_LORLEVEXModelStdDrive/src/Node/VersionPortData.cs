using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.Core.Iuxml.Adapters;
using System;
using LORLEVEX.Utilities;

using Ui = LORLEVEX.Model.Core.Iuxml.UiDefinition;

namespace LORLEVEX.Model.StdDrive.Node
{
	/// <summary>
	/// Pairs a layout with a version.
	/// </summary>
	public class VersionPortData : IArrangementData
	{
		public FullPortArrangement Arrangement { get; set; }

		public Version Version { get; set; }
	}
}
