/*
 * Chooses the root view's detail control for an Isa5Library project, using the same rules as the
 * resources view source. A selected configuration gets ConfigInfoUC and a selected resource gets
 * ResourceInfoUC, each bound to that element. Any other input is passed to the base class.
 */
using System;
using System.Windows.Controls;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.Workbench.DeviceView.Sources;
using ZalveLia.ObviFen.Workbench.DeviceView.Themes;

namespace ZalveLia.ObviFen.Workbench.DeviceView.Sources
{
    public class Isa5RootTemplateSource : RootCompositeViewSource {
        public override Type CamProjectType {
            get { return typeof (Isa5Library); }
        }
        public override System.Windows.Controls.Control GetUserControl(object element) {
            var node = element as IAcfTreeNode;
            // Because configurations are tested before resources, an element matching both shows
            // the configuration control.
            if (node != null && node.Selection.Element is IAcfConfiguration) {
                return new ConfigInfoUC{DataContext = node.Selection.Element};
            }
            if (node != null && node.Selection.Element is IAcfResource) {
                return new ResourceInfoUC {DataContext = node.Selection.Element};
            }
            return base.GetUserControl(element);
        }
    }
}
