/*
 * Builds the embedded input or output view-model from an EmbeddedInputsView or EmbeddedOutputsView
 * node and picks an InputsView or OutputsView for it. The node name sets the view type, the layout
 * comes from attributes, and each EmbeddedPoint child becomes a wireable point through
 * IOButtonFactory, which the container then links to itself.
 */
#region using directives

using Ccw.Simulator.Enum;
using Ccw.Simulator.Interface;
using Ccw.Simulator.ViewModel;
using System.Collections.Generic;
using System.Windows;
using System.Xml;

#endregion using directives

namespace Ccw.Simulator.Factory
{
    public class InputsOutputsViewFactory : SimulatorViewFactory
    {
        #region Public Methods and Operators

        public override UIElement CreateView(ISimulatorViewModel viewModel)
        {
            var viewModelTemp = viewModel as IInputsOutputsViewModel;
            if (viewModelTemp == null)
            {
                return null;
            }

            return viewModelTemp.ViewType == IOViewType.InputView ? new InputsView(viewModelTemp) : (UIElement)new OutputsView(viewModelTemp);
        }

        public override ISimulatorViewModel CreateViewModel(XmlNode xmlNode)
        {
            var viewModel = new InputsOutputsViewModel(this.GetViewType(xmlNode));
            this.SetLayoutProperties(xmlNode, viewModel);
            this.SetIOButtonModels(xmlNode, viewModel);

            return viewModel;
        }

        #endregion Public Methods and Operators

        #region Methods

        /// <summary>
        /// Every point starts false, takes the container's direction, has Slot fixed at -1, and
        /// forwards its OnShowHideWireLine event to the container's ShowHideWireLine handler.
        /// </summary>
        private void SetIOButtonModels(XmlNode xmlNode, IInputsOutputsViewModel viewModel)
        {
            var childNodes = xmlNode.SelectNodes("EmbeddedPoint");
            if (childNodes == null)
            {
                return;
            }

            var iOButtonModels = new List<IWireableElementViewModel>();
            for (var i = 0; i < childNodes.Count; i++)
            {
                // No sub-node name is passed, so IOButtonFactory receives the EmbeddedPoint node
                // itself.
                var ioButtonModel = this.CreateSubViewModel<IOButtonFactory>(childNodes.Item(i)) as IWireableElementViewModel;
                if (ioButtonModel != null)
                {
                    ioButtonModel.Parent = viewModel;
                    ioButtonModel.Value = false;
                    // Index is the position among all EmbeddedPoint children, so the first point
                    // is index 0.
                    ioButtonModel.Index = i;
                    ioButtonModel.Slot = -1;
                    ioButtonModel.IOType = viewModel.ViewType == IOViewType.InputView ? IOType.Input : IOType.Output;
                    ioButtonModel.OnShowHideWireLine += viewModel.ShowHideWireLine;
                    iOButtonModels.Add(ioButtonModel);
                }
            }

            viewModel.IOButtonModels = iOButtonModels;
        }

        private void SetLayoutProperties(XmlNode xmlNode, IInputsOutputsViewModel viewModel)
        {
            var left = this.GetNodeAttributeValue(xmlNode, "Left");
            var top = this.GetNodeAttributeValue(xmlNode, "Top");
            var height = this.GetNodeAttributeValue(xmlNode, "Height");
            var width = this.GetNodeAttributeValue(xmlNode, "Width");
            viewModel.PositionLeft = double.Parse(left);
            viewModel.PositionTop = double.Parse(top);
            viewModel.ViewHeight = double.Parse(height);
            viewModel.ViewWidth = double.Parse(width);
        }

        /// <summary>
        /// Only the exact name EmbeddedInputsView gives an input view; any other node name gives an
        /// output view.
        /// </summary>
        private IOViewType GetViewType(XmlNode xmlNode)
        {
            return xmlNode.Name == "EmbeddedInputsView" ? IOViewType.InputView : IOViewType.OutputView;
        }

        #endregion Methods
    }
}
