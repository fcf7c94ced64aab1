/*
 * Creates UPM view-models and views from a catalog string through reflection; the XML-based
 * overrides return null. It follows the expansion-module factory with the Upm prefix: the catalog
 * becomes a class-name fragment, and Ccw.Simulator.ViewModel.Upm<fragment>ViewModel and
 * Ccw.Simulator.Upm<fragment> are looked up in Micro800Sim, yielding null when absent.
 */
#region using directives

using System;
using System.Resources;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using Ccw.Simulator.Interface;
using Ccw.Simulator.Resources;
using Ccw.Simulator.Utility;
using Ccw.Simulator.ViewModel;

#endregion using directives

namespace Ccw.Simulator.Factory
{
    public class UpmViewFactory : SimulatorViewFactory
    {
        public override UIElement CreateView(ISimulatorViewModel viewModel)
        {
            return null;
        }

        public override ISimulatorViewModel CreateViewModel(XmlNode node)
        {
            return null;
        }

        public IModuleViewModel CreateUpmViewModel(string catalog, ushort slot, IControllerViewModel controllerViewModel)
        {
            // Example: catalog 12-AB3C looks up Upm12Ab3CViewModel and the tooltip key
            // Upm12Ab3CToolTip.
            var className = this.ConvterCatalogToClassName(catalog);
            var moduleViewModelTypeName = string.Format("Ccw.Simulator.ViewModel.Upm{0}ViewModel, Micro800Sim", className);
            var moduleType = Type.GetType(moduleViewModelTypeName);
            if (moduleType == null)
            {
                return null;
            }

            var toolTipKey = string.Format("Upm{0}ToolTip", className);
            var resourceManager = new ResourceManager("Ccw.Simulator.Resources.ResourceTexts", typeof(ResourceTexts).Assembly);
            var toolTip = resourceManager.GetString(toolTipKey, Thread.CurrentThread.CurrentUICulture);
            // Needs a constructor taking slot, catalog, tooltip and controller view-model in that
            // order; the tooltip is null if the resource key is absent.
            var target =
                Activator.CreateInstance(moduleType, slot, catalog, toolTip, controllerViewModel) as
                IModuleViewModel;
            return target;
        }

        public UIElement CreateView(IModuleViewModel upmViewModel, string catalog)
        {
            if (upmViewModel == null)
            {
                return null;
            }

            //This following code is added to support source code version.
            if (Application.Current == null)
            {
                Application.LoadComponent(new System.Uri("/Micro800Sim;component/App.xaml", System.UriKind.Relative));
            }

            var className = this.ConvterCatalogToClassName(catalog);
            var moduleTypeName = string.Format("Ccw.Simulator.Upm{0}, Micro800Sim", className);
            var moduleType = Type.GetType(moduleTypeName);
            if (moduleType == null)
            {
                return null;
            }

            // The control is named upm plus its slot, such as upm0, so each slot gets its own
            // name.
            var instance = Activator.CreateInstance(moduleType, upmViewModel);
            var userControl = instance as UserControl;
            if (userControl != null)
            {
                userControl.Name = string.Format("upm{0}", upmViewModel.Slot);
            }

            return instance as UIElement;
        }
    }
}
