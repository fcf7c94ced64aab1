/*
 * For resource views of an Isa5Library project, shows ResourceInfoUC bound to the selected element
 * when the argument is a tree node whose selection is a resource. Every other case falls back to
 * the base control.
 */
using System;
using System.Windows.Controls;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.Workbench.DeviceView.Sources;
using ZalveLia.ObviFen.Workbench.DeviceView.Themes;

namespace ZalveLia.ObviFen.Workbench.DeviceView.Sources
{
    public class ISa5ResourceViewSource : ResourceCompositeViewSource {
        public override Type CamProjectType {
            get { return typeof (Isa5Library); }
        }
        public override System.Windows.Controls.Control GetUserControl(object element) {
            // A null or non-node argument gives a null node here, which skips straight to the base
            // class.
            var node = element as IAcfTreeNode;
            if(node!=null && node.Selection.Element is IAcfResource) {
                return new ResourceInfoUC {DataContext = node.Selection.Element};
            }
            return base.GetUserControl(element);
        }
    }
}
