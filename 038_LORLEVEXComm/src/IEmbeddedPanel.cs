using System;
using System.Windows.Controls;

namespace LORLEVEX.Comm
{
	/// <summary>
	/// This is a WPF control hosted inside the browser; ConnectionPath is read once Continue is
	/// raised.
	/// </summary>
	public interface IEmbeddedPanel
	{
		event EventHandler Continue;

		event EventHandler Cancel;

		/// <summary>
		/// Returns the selected URI.
		/// </summary>
		string ConnectionPath { get; }

		/// <summary>
		/// Returns the panel to be embedded for use.
		/// </summary>
		Control PanelControl { get; }
	}
}
