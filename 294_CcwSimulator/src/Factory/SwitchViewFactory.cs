/*
 * Builds the switch view-model from a SwitchView node's Left, Top, Width and Height attributes and
 * wraps it in a SwitchView.
 */
#region using directives

using Ccw.Simulator.Interface;
using Ccw.Simulator.ViewModel;
using System.Windows;
using System.Xml;

#endregion using directives

namespace Ccw.Simulator.Factory
{
    public class SwitchViewFactory : SimulatorViewFactory
    {
        #region Public Methods and Operators

        public override UIElement CreateView(ISimulatorViewModel viewModel)
        {
            var switchViewModel = viewModel as ISwitchViewModel;
            // Any view-model that isn't an ISwitchViewModel yields null rather than an exception.
            return switchViewModel == null ? null : new SwitchView(switchViewModel);
        }

        public override ISimulatorViewModel CreateViewModel(XmlNode xmlNode)
        {
            var switchViewModel = new SwitchViewModel();
            var left = this.GetNodeAttributeValue(xmlNode, "Left");
            var top = this.GetNodeAttributeValue(xmlNode, "Top");
            var width = this.GetNodeAttributeValue(xmlNode, "Width");
            var height = this.GetNodeAttributeValue(xmlNode, "Height");
            // All four attributes are required: a missing one reads as an empty string, which
            // double.Parse rejects.
            switchViewModel.PositionLeft = double.Parse(left);
            switchViewModel.PositionTop = double.Parse(top);
            switchViewModel.ViewWidth = double.Parse(width);
            switchViewModel.ViewHeight = double.Parse(height);
            return switchViewModel;
        }

        #endregion Public Methods and Operators
    }
}
