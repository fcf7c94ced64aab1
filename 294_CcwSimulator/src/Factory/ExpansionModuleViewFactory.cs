/*
 * Creates expansion-module view-models and views from a catalog string through reflection; the
 * XML-based overrides here return null. The catalog is turned into a class-name fragment by
 * ConvterCatalogToClassName, then types named Ccw.Simulator.ViewModel.Expm<fragment>ViewModel and
 * Ccw.Simulator.Expm<fragment> are looked up in the Micro800Sim assembly. A type that isn't found
 * yields null rather than an exception.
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
    public class ExpansionModuleViewFactory : SimulatorViewFactory
    {
        public override UIElement CreateView(ISimulatorViewModel viewModel)
        {
            return null;
        }

        public override ISimulatorViewModel CreateViewModel(XmlNode node)
        {
            return null;
        }

        public UIElement CreateView(string catalog, IModuleViewModel viewModel)
        {
            if (viewModel == null)
            {
                return null;
            }

            //This following code is added to support source code version.
            if (Application.Current == null)
            {
                Application.LoadComponent(new System.Uri("/Micro800Sim;component/App.xaml", System.UriKind.Relative));
            }

            // Example: catalog 12-AB3C gives the fragment 12Ab3C and the type name
            // Ccw.Simulator.Expm12Ab3C, Micro800Sim.
            var className = this.ConvterCatalogToClassName(catalog);
            var moduleTypeName = string.Format("Ccw.Simulator.Expm{0}, Micro800Sim", className);
            var moduleType = Type.GetType(moduleTypeName);
            if (moduleType == null)
            {
                return null;
            }

            // The view type needs a constructor taking the view-model; a UserControl is then named
            // expm plus the slot, such as expm3.
            var instance = Activator.CreateInstance(moduleType, viewModel);
            var userControl = instance as UserControl;
            if (userControl != null)
            {
                userControl.Name = string.Format("expm{0}", viewModel.Slot);
            }

            return instance as UIElement;
        }

        public IModuleViewModel CreateViewModel(string catalog, ushort slot,
            IExpansionViewModel expansionViewModel)
        {
            var className = this.ConvterCatalogToClassName(catalog);
            var moduleViewModelTypeName = string.Format("Ccw.Simulator.ViewModel.Expm{0}ViewModel, Micro800Sim", className);
            var moduleType = Type.GetType(moduleViewModelTypeName);
            if (moduleType == null)
            {
                return null;
            }

            // The tooltip comes from ResourceTexts under the key Expm<fragment>ToolTip in the
            // current UI culture; GetString returns null when the key is absent.
            var toolTipKey = string.Format("Expm{0}ToolTip", className);
            var resourceManager = new ResourceManager("Ccw.Simulator.Resources.ResourceTexts", typeof(ResourceTexts).Assembly);
            var toolTip = resourceManager.GetString(toolTipKey, Thread.CurrentThread.CurrentUICulture);

            // The view-model type needs a constructor taking slot, catalog, tooltip and expansion
            // view-model in that order, or CreateInstance throws.
            var target = Activator.CreateInstance(moduleType, slot, catalog, toolTip, expansionViewModel) as IModuleViewModel;
            
            return target;
        }
    }
}
