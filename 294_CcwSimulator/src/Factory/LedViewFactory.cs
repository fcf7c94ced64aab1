/*
 * Builds the LED view-model from the LEDView node and creates its view by reflection. The node's
 * inner text is stored as Catalog and used unchanged as a type name in the Ccw.Simulator namespace
 * of Micro800Sim, unlike the UPM and expansion factories, which reshape the catalog first.
 */
#region using directives

using System;
using System.Windows;
using System.Xml;
using Ccw.Simulator.Interface;
using Ccw.Simulator.ViewModel;

#endregion using directives

namespace Ccw.Simulator.Factory
{
    public class LedViewFactory : SimulatorViewFactory
    {
        #region Public Methods and Operators

        public override UIElement CreateView(ISimulatorViewModel viewModel)
        {
            var ledViewModel = viewModel as ILedViewModel;
            if (ledViewModel == null)
            {
                return null;
            }

            var typeName = string.Format("Ccw.Simulator.{0}, Micro800Sim", ledViewModel.Catalog);
            var moduleType = Type.GetType(typeName);
            if (moduleType == null)
            {
                return null;
            }

            // The LED control type needs a constructor taking the view-model; an instance that
            // isn't a UIElement yields null.
            var instance = Activator.CreateInstance(moduleType, viewModel);
            return instance as UIElement;
        }

        public override ISimulatorViewModel CreateViewModel(XmlNode xmlNode)
        {
            var viewModel = new LedViewModel();
            var left = this.GetNodeAttributeValue(xmlNode, "Left");
            var top = this.GetNodeAttributeValue(xmlNode, "Top");
            var height = this.GetNodeAttributeValue(xmlNode, "Height");
            var width = this.GetNodeAttributeValue(xmlNode, "Width");
            viewModel.PositionLeft = double.Parse(left);
            viewModel.PositionTop = double.Parse(top);
            viewModel.ViewHeight = double.Parse(height);
            viewModel.ViewWidth = double.Parse(width);
            viewModel.Catalog = xmlNode.InnerText;
            return viewModel;
        }

        #endregion Public Methods and Operators
    }
}
