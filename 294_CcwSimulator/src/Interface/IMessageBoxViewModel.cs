/*
 * Gives read-only data for a custom message box: the title, content, help URI, button set and type
 * image, plus one WPF Visibility for each of the five buttons.
 */
using Ccw.Simulator.Enum;
using System.Windows.Media;
using System.Windows;
using System.Xml.Schema;

namespace Ccw.Simulator.Interface
{
	public interface IMessageBoxViewModel
	{
		string WindowTitle { get; }
		string MsgContent { get; }
		string HelpUri { get; }
		SimMessageBoxButton Buttons { get; }
		ImageSource TypeImage { get; }
		Visibility ShowYes { get; }
		Visibility ShowNo { get; }
		Visibility ShowOk { get; }
		Visibility ShowCancel { get; }
		Visibility ShowHelp { get; }
	}
}
