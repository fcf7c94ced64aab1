/*
 * Builds the expansion-area view-model from one XML node and wraps it in an ExpansionView.
 * CreateViewModel reads the layout attributes first, because the later steps derive holder
 * geometry and list lengths from SlotsCount, SlotWidth, ViewHeight and PositionTop. It then loads
 * the end-cap image, builds the analog and digital module menus, lays out one empty holder per
 * slot side by side, and creates a module list of the same length filled with nulls.
 */
#region using directives

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Xml;
using Ccw.Simulator.Interface;
using Ccw.Simulator.Resources;
using Ccw.Simulator.ViewModel;

#endregion using directives

namespace Ccw.Simulator.Factory
{
    public class ExpansionViewFactory : SimulatorViewFactory
    {
        #region Public Methods and Operators

        public override UIElement CreateView(ISimulatorViewModel viewModel)
        {
            var expansionViewModel = viewModel as IExpansionViewModel;
            return expansionViewModel == null ? null : new ExpansionView(expansionViewModel);
        }

        public override ISimulatorViewModel CreateViewModel(XmlNode xmlNode)
        {
            var viewModel = new ExpansionViewModel();
            this.SetLayoutProperties(xmlNode, viewModel);
            this.SetEndCapImageResource(xmlNode, viewModel);
            this.SetSupportedModules(xmlNode, viewModel);
            this.SetModuleHolders(viewModel);
            this.SetExpansionModuleViewModels(viewModel);

            return viewModel;
        }

        #endregion Public Methods and Operators

        #region Methods

        /// <summary>
        /// Holders sit side by side at multiples of SlotWidth. Example: SlotWidth 40, Height 100
        /// and Top 20 give slot 2 a PositionLeft of 80, a ViewHeight of 98 and a PositionTop of 17.
        /// With SlotsCount 0 the collection stays empty.
        /// </summary>
        private void SetModuleHolders(IExpansionViewModel viewModel)
        {
            // An ObservableCollection raises change notifications when holders are later added or
            // removed.
            var moduleHolderViewModels = new ObservableCollection<IHolderViewModel>();
            for (var i = 0; i < viewModel.SlotsCount; i++)
            {
                var moduleHolderViewModel = new HolderViewModel
                {
                    PositionLeft = viewModel.SlotWidth * i,
                    IsEmpty = true,
                    DefaultViewWidth = viewModel.SlotWidth,
                    ViewWidth = viewModel.SlotWidth,
                    ViewHeight = viewModel.ViewHeight - 2.0,
                    PositionTop = viewModel.PositionTop - 3.0,
                    Slot = (ushort)i
                };

                moduleHolderViewModels.Add(moduleHolderViewModel);
            }

            viewModel.ModuleHolderViewModels = moduleHolderViewModels;
        }

        /// <summary>
        /// Same menu shape as the controller's supported-UPM menu, read from SupportedModules; a
        /// null Module item adds a sub-item with a null caption instead of being skipped.
        /// </summary>
        private void SetSupportedModules(XmlNode xmlNode, IExpansionViewModel viewModel)
        {
            var supportedModulesNode = this.GetChildNodeByName(xmlNode, "SupportedModules");
            var analogModulesNode = this.GetChildNodeByName(supportedModulesNode, "AnalogModules");
            var digitalModulesNode = this.GetChildNodeByName(supportedModulesNode, "DigitalModules");
            var analogModules = analogModulesNode.SelectNodes("Module");
            var analogMenuItemViewModel = new MenuItemViewModel(ResourceTexts.AnalogMenuItemCaption, null);
            var menuItemsViewModel = new ObservableCollection<IMenuItemViewModel>();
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
                var analogModuleCatalogNumber = analogModules.Item(i) != null ? analogModules.Item(i).InnerText : null;
                analogMenuItemViewModel.SubMenuItems.Add(new MenuItemViewModel(analogModuleCatalogNumber, null));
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
                var digitalModuleCatalogNumber = digitalModules.Item(i) != null ? digitalModules.Item(i).InnerText : null;
                digMenuItemViewModel.SubMenuItems.Add(new MenuItemViewModel(digitalModuleCatalogNumber, null));
            }

            // Assigned only here, so either early return leaves MenuItemViewModels unchanged.
            viewModel.MenuItemViewModels = menuItemsViewModel;
        }

        private void SetEndCapImageResource(XmlNode xmlNode, IExpansionViewModel viewModel)
        {
            var xmlResourceNode = this.GetChildNodeByName(xmlNode, "EndCapImageResource");
            // The resource name is Ccw.Simulator. plus the node text; the same node's Width
            // attribute becomes EndCapImageWidth.
            var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(string.Format("Ccw.Simulator.{0}", xmlResourceNode.InnerText));
            var endCapBitmapImage = new BitmapImage();
            endCapBitmapImage.BeginInit();
            endCapBitmapImage.StreamSource = stream;
            endCapBitmapImage.EndInit();
            viewModel.EndCapImage = endCapBitmapImage;
            var widthString = this.GetNodeAttributeValue(xmlResourceNode, "Width");
            viewModel.EndCapImageWidth = double.Parse(widthString);
        }

        private void SetLayoutProperties(XmlNode xmlNode, IExpansionViewModel viewModel)
        {
            var slotsCount = this.GetNodeAttributeValue(xmlNode, "SlotsCount");
            var slotWidth = this.GetNodeAttributeValue(xmlNode, "SlotWidth");
            var left = this.GetNodeAttributeValue(xmlNode, "Left");
            var top = this.GetNodeAttributeValue(xmlNode, "Top");
            var height = this.GetNodeAttributeValue(xmlNode, "Height");
            // SlotsCount and SlotWidth use int.Parse, so a fractional value such as 40.5 throws
            // FormatException, unlike the double fields.
            viewModel.SlotsCount = int.Parse(slotsCount);
            viewModel.SlotWidth = int.Parse(slotWidth);
            viewModel.PositionLeft = double.Parse(left);
            viewModel.PositionTop = double.Parse(top);
            // ViewWidth is set to 0 here and is not derived from the slot count anywhere in this
            // factory.
            viewModel.ViewWidth = 0.0;
            viewModel.ViewHeight = double.Parse(height);
        }

        /// <summary>
        /// One null entry per slot keeps ExpansionModuleViewModels indexable by the same slot
        /// numbers as ModuleHolderViewModels.
        /// </summary>
        private void SetExpansionModuleViewModels(IExpansionViewModel viewModel)
        {
            viewModel.ExpansionModuleViewModels = new List<IModuleViewModel>();
            for (var i = 0; i < viewModel.SlotsCount; i++)
            {
                viewModel.ExpansionModuleViewModels.Add(null);
            }
        }

        #endregion Methods
    }
}
