/*
 * Builds the controller view-model tree from one XML node and wraps it in a ControllerView.
 * CreateViewModel reads size and image, fills the module menus and UPM holders, then uses the
 * inherited CreateSubViewModel to build the embedded inputs, outputs, expansion, LED and switch
 * children from named child nodes, each through its own factory. Holder positions are finished
 * afterwards by adding the UPMView Left offset, and BindEvent is called last on the finished
 * model. Numeric attributes go through double.Parse, so an absent attribute, which reads as an
 * empty string, throws FormatException.
 */
#region using directives

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Xml;
using Ccw.Simulator.Interface;
using Ccw.Simulator.Resources;
using Ccw.Simulator.ViewModel;

#endregion using directives

namespace Ccw.Simulator.Factory
{
    public class ControllerViewFactory : SimulatorViewFactory
    {
        #region Public Methods and Operators

        /// <summary>
        /// Returns null for any view-model that isn't an IControllerViewModel, rather than
        /// throwing.
        /// </summary>
        public override UIElement CreateView(ISimulatorViewModel viewModel)
        {
            //This following code is added to support source code version.
            if (Application.Current == null)
            {
                // Loads App.xaml from the Micro800Sim assembly by relative URI when no WPF
                // Application exists yet.
                Application.LoadComponent(new System.Uri("/Micro800Sim;component/App.xaml", System.UriKind.Relative));
            }

            var controllerViewModel = viewModel as IControllerViewModel;
            if (controllerViewModel == null)
            {
                return null;
            }

            return new ControllerView(controllerViewModel);
        }

        /// <summary>
        /// The order matters: the LED step reads InputsViewModel and OutputsViewModel, so it must
        /// follow both, and the Left shift needs the holders SetUPMs has already made.
        /// </summary>
        public override ISimulatorViewModel CreateViewModel(XmlNode xmlNode)
        {
            var viewModel = new ControllerViewModel();
            this.SetProperty(xmlNode, viewModel);
            this.SetImageResource(xmlNode, viewModel);
            this.SetSuppertedUPMs(xmlNode, viewModel);
            this.SetUPMs(xmlNode, viewModel);
            this.SetInputsViewModel(xmlNode, viewModel);
            this.SetOutputsViewModel(xmlNode, viewModel);
            this.SetExpansionViewModel(xmlNode, viewModel);
            this.SetLedViewModel(xmlNode, viewModel);
            this.SetSwitchViewModel(xmlNode, viewModel);

            // Runs after SetUPMs because it shifts the holders that method created; calling it a
            // second time would add the offset again.
            this.ResSetHoldersLeftByUpmViewLeft(xmlNode, viewModel);

            // Called only after every child view-model has been assigned.
            BindEvent(viewModel);

            return viewModel;
        }

        #endregion Public Methods and Operators

        #region Methods

        private void BindEvent(IControllerViewModel viewModel)
        {
            viewModel.BindEvent();
        }

        /// <summary>
        /// Example: a Lable with Left 10 under a UPMView with Left 100 ends at PositionLeft 110, so
        /// Lable Left values act as offsets from the UPMView's left edge.
        /// </summary>
        private void ResSetHoldersLeftByUpmViewLeft(XmlNode xmlNode, IControllerViewModel viewModel)
        {
            var upmViewNode = this.GetChildNodeByName(xmlNode, "UPMView");
            var left = double.Parse(this.GetNodeAttributeValue(upmViewNode, "Left"));

            foreach (IHolderViewModel holderViewModel in viewModel.UpmHolderViewModels)
            {
                holderViewModel.PositionLeft += left;
            }
        }

        private void SetSwitchViewModel(XmlNode xmlNode, IControllerViewModel viewModel)
        {
            // The as-cast leaves SwitchViewModel null if the factory's result isn't an
            // ISwitchViewModel.
            viewModel.SwitchViewModel = this.CreateSubViewModel<SwitchViewFactory>(xmlNode, "SwitchView") as ISwitchViewModel;
        }

        private void SetLedViewModel(XmlNode xmlNode, IControllerViewModel viewModel)
        {
            viewModel.LedViewModel = this.CreateSubViewModel<LedViewFactory>(xmlNode, "LEDView") as ILedViewModel;
            if (viewModel.LedViewModel == null)
            {
                return;
            }

            // Hands the LED model the embedded inputs and outputs built just before; skipped when
            // the LEDView node gave no ILedViewModel.
            viewModel.LedViewModel.SetInputsOutputsViewModel(viewModel.InputsViewModel, viewModel.OutputsViewModel);
        }

        private void SetExpansionViewModel(XmlNode xmlNode, IControllerViewModel viewModel)
        {
            viewModel.ExpansionViewModel =
                this.CreateSubViewModel<ExpansionViewFactory>(xmlNode, "ExpansionView") as IExpansionViewModel;
        }

        private void SetOutputsViewModel(XmlNode xmlNode, IControllerViewModel viewModel)
        {
            viewModel.OutputsViewModel =
                this.CreateSubViewModel<InputsOutputsViewFactory>(xmlNode, "EmbeddedOutputsView") as
                IInputsOutputsViewModel;
        }

        private void SetInputsViewModel(XmlNode xmlNode, IControllerViewModel viewModel)
        {
            viewModel.InputsViewModel =
                this.CreateSubViewModel<InputsOutputsViewFactory>(xmlNode, "EmbeddedInputsView") as
                IInputsOutputsViewModel;
        }

        /// <summary>
        /// Creates one holder per UPMView/Lables/Lable node: Width, Height and Top are read once
        /// from the Lables node and shared by every holder, while Left comes from each Lable. Slot
        /// is the Lable's position, so the third Lable becomes slot 2.
        /// </summary>
        private void SetUPMs(XmlNode xmlNode, IControllerViewModel viewModel)
        {
            var holderViewmodels = new List<IHolderViewModel>();
            var labelsNode = this.GetChildNodeByName(xmlNode, "UPMView/Lables");
            var width = this.GetNodeAttributeValue(labelsNode, "Width");
            var height = this.GetNodeAttributeValue(labelsNode, "Height");
            var top = this.GetNodeAttributeValue(labelsNode, "Top");

            var lablesNodes = xmlNode.SelectNodes("UPMView/Lables/Lable");
            if (lablesNodes == null)
            {
                return;
            }

            for (var i = 0; i < lablesNodes.Count; i++)
            {
                var viewModelUpm = new HolderViewModel();
                var left = this.GetNodeAttributeValue(lablesNodes.Item(i), "Left");
                viewModelUpm.PositionLeft = double.Parse(left);
                viewModelUpm.PositionTop = double.Parse(top);
                viewModelUpm.ViewWidth = double.Parse(width);
                viewModelUpm.ViewHeight = double.Parse(height);
                viewModelUpm.Slot = (ushort)i;
                holderViewmodels.Add(viewModelUpm);
            }

            viewModel.UpmHolderViewModels = holderViewmodels;
            // Starts with one null entry per holder, keeping UpmViewModels the same length as
            // UpmHolderViewModels so both are indexed by slot.
            viewModel.UpmViewModels = new List<IModuleViewModel>();
            for (var i = 0; i < lablesNodes.Count; i++)
            {
                viewModel.UpmViewModels.Add(null);
            }
        }

        /// <summary>
        /// Builds a two-level menu: an analog entry and a digital entry, each with one sub-item per
        /// Module node captioned with that node's text. A group is added only when it has at least
        /// one Module. MenuItemViewModels is assigned only at the end, so an early return leaves
        /// the view-model's menu unchanged.
        /// </summary>
        private void SetSuppertedUPMs(XmlNode xmlNode, IControllerViewModel viewModel)
        {
            var suppertedUPMs = this.GetChildNodeByName(xmlNode, "SuppertedUPMs");
            var analogModulesNode = this.GetChildNodeByName(suppertedUPMs, "AnalogModules");
            var digitalModulesNode = this.GetChildNodeByName(suppertedUPMs, "DigitalModules");
            var analogModules = analogModulesNode.SelectNodes("Module");
            var menuItemsViewModel = new ObservableCollection<IMenuItemViewModel>();
            var analogMenuItemViewModel = new MenuItemViewModel(ResourceTexts.AnalogMenuItemCaption, null);
            if (analogModules == null)
            {
                return;
            }

            if (analogModules.Count > 0)
            {
                menuItemsViewModel.Add(analogMenuItemViewModel);
            }

            for (var i = 0; i < analogModules.Count; i++)
            {
                var item = analogModules.Item(i);
                if (item != null)
                {
                    var innerText = item.InnerText;
                    analogMenuItemViewModel.SubMenuItems.Add(new MenuItemViewModel(innerText, null));
                }
            }

            var digitalModules = digitalModulesNode.SelectNodes("Module");
            if (digitalModules == null)
            {
                return;
            }

            var digMenuItemViewModel = new MenuItemViewModel(ResourceTexts.DigitalMenuItemCaption, null);
            if (digitalModules.Count > 0)
            {
                menuItemsViewModel.Add(digMenuItemViewModel);
            }

            for (var i = 0; i < digitalModules.Count; i++)
            {
                var item = digitalModules.Item(i);
                if (item != null)
                {
                    var innerText = item.InnerText;
                    digMenuItemViewModel.SubMenuItems.Add(new MenuItemViewModel(innerText, null));
                }
            }

            viewModel.MenuItemViewModels = menuItemsViewModel;
        }

        private void SetImageResource(XmlNode xmlNode, IControllerViewModel viewModel)
        {
            var xmlResourceNode = this.GetChildNodeByName(xmlNode, "ImageResource");
            // The resource name is Ccw.Simulator. followed by the ImageResource node text;
            // GetManifestResourceStream returns null when no resource has that name.
            var stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(string.Format("Ccw.Simulator.{0}", xmlResourceNode.InnerText));
            var imageBitmap = new System.Windows.Media.Imaging.BitmapImage();
            // StreamSource must be set between BeginInit and EndInit; the image is loaded at
            // EndInit.
            imageBitmap.BeginInit();
            imageBitmap.StreamSource = stream;
            imageBitmap.EndInit();
            viewModel.ControllerImage = imageBitmap;
        }

        private void SetProperty(XmlNode xmlNode, IControllerViewModel viewModel)
        {
            // Width and Height come from the controller node itself, not a child.
            var width = this.GetNodeAttributeValue(xmlNode, "Width");
            var height = this.GetNodeAttributeValue(xmlNode, "Height");
            viewModel.ViewWidth = double.Parse(width);
            viewModel.ViewHeight = double.Parse(height);
        }

        #endregion Methods
    }
}
