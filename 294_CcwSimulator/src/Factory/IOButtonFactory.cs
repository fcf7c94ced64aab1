/*
 * Builds one digital IO point view-model from an EmbeddedPoint node; no view is made, since
 * CreateView returns null.
 */
#region using directives

using System.Windows;
using System.Xml;
using Ccw.Simulator.Enum;
using Ccw.Simulator.Interface;
using Ccw.Simulator.ViewModel;

#endregion using directives

namespace Ccw.Simulator.Factory
{
    public class IOButtonFactory : SimulatorViewFactory
    {
        #region Public Methods and Operators

        public override UIElement CreateView(ISimulatorViewModel viewModel)
        {
            return null;
        }

        /// <summary>
        /// Only position, label text and tooltip come from XML; InputsOutputsViewFactory sets
        /// parent, value, index, slot and direction afterwards.
        /// </summary>
        public override ISimulatorViewModel CreateViewModel(XmlNode xmlNode)
        {
            var viewModel = new WireableElementViewModel();
            var positionLeftStr = this.GetNodeAttributeValue(xmlNode, "PositionLeft");
            var textBlockContent = this.GetNodeAttributeValue(xmlNode, "TextBlock");
            var toolTipContent = this.GetNodeAttributeValue(xmlNode, "Tooltip");
            viewModel.AdType = AdType.Digital;
            // A missing PositionLeft reads as an empty string, which double.Parse rejects.
            viewModel.PositionLeft = double.Parse(positionLeftStr);
            viewModel.TextBlockContent = textBlockContent;
            viewModel.ToolTipContent = toolTipContent;
            return viewModel;
        }

        #endregion Public Methods and Operators
    }
}
