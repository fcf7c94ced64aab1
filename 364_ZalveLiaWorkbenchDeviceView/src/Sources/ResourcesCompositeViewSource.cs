/*
 * Adds a "Resources" page under the device view root. The page hosts a TreeNodeUC bound to a
 * TreeNodeConfigInfo built for the composite view's configuration. The page's data context exists
 * only when the solution can find a tree node for that configuration.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Workbench.Aam.Core.Authoring;
using ZalveLia.Workbench.Globalization;
using System.Windows.Media;

namespace ZalveLia.Workbench.DeviceView.Sources
{
    public class ResourcesCompositeViewSource : BaseCompositeViewSource
    {
        public override IEnumerable<IWbCompositeView> OnParentBuild(IWbCompositeView parent, IWbCompositeViewContainer factory)
        {
            // No child views are added under this page.
            return new List<IWbCompositeView>();
        }

        public override object GetDataContext(IWbCompositeView compositeView)
        {
            // The cast assumes the page's element is an IEC 61131 configuration; any other element
            // throws.
            var varResource = (ZalveLia.Acf.Control.Iec61131.IAcfConfiguration)compositeView.Element;
            var solution = (IAcfSolution)AcfShell.Shell.GetService(typeof(IAcfSolution));
            var node = solution.FindTreeNode(varResource);
            // Returns null when the solution has no tree node for the configuration, which leaves
            // the control without data.
            if (node == null)
                return null;
            return new TreeNodeConfigInfo(node, compositeView);
        }
        
        public override string GetName(IWbCompositeView compositeView)
        {
            // Fixed internal name, kept separate from the localized display text.
            return "Resources";
        }

        public override string GetDisplayText(IWbCompositeView compositeView)
        {
            return ResDevice.Resources;
        }

        public override ImageSource GetImageSource(IWbCompositeView compositeView)
        {
            var bitmap = ZalveLia.Workbench.DeviceView.Properties.Resources.ResourcesView;
            // Converts the embedded bitmap into a WPF image source each time it is requested.
            return ZalveLia.Workbench.Wpf.Utility.ImageHelper.CreateBitmapSourceFromBitmap(bitmap);
        }

        public override Control GetUserControl()
        {
            return new ZalveLia.Workbench.DeviceView.UI.TreeNodeUC();
        }

        public override System.Guid ParentSourceId
        {
            // Links this source under the device view root.
            get { return DeviceViewIds.DeviceViewRoot; }
        }

        public override System.Guid SourceId
        {
            get { return DeviceViewIds.Resources; }
        }

        public override int GetPriority(IWbCompositeView compositeView)
        {
            // Constant priority returned for every composite view.
            return 100;
        }
    }
}
