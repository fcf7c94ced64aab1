/*
 * Builds a view or a view model from XmlNode data, or a view from an existing view model.
 */
using System.Windows;
using System.Xml;

namespace Ccw.Simulator.Interface
{
	public interface ISimulatorViewFactory
	{
		UIElement CreateView(XmlNode node);
		ISimulatorViewModel CreateViewModel(XmlNode xmlNode);

		UIElement CreateView(ISimulatorViewModel viewModel);
	}
}
