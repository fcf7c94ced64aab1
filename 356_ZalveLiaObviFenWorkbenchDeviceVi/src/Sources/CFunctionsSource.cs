/*
 * Registers the composite view for C functions and function blocks as a child of the Device View
 * root. On each parent build it creates a single view bound to the parent's element. The other
 * overrides report the view's name, display label, icon, user control, project type and priority.
 * SourceId is the shared CFunctions Guid, and ParentSourceId places the view under the root.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ZalveLia.ObviFen.Workbench.DeviceView.Themes;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.Workbench.Aam.Core.Authoring;
using ZalveLia.Workbench.DeviceView;
using ZalveLia.Workbench.DeviceView.Sources;

namespace ZalveLia.ObviFen.Workbench.DeviceView.Sources
{
    public class CFunctionsSource : BaseCompositeViewSource
    {
        public override IEnumerable<IWbCompositeView> OnParentBuild(IWbCompositeView parent, IWbCompositeViewContainer factory)
        {
            // Exactly one child view is yielded for each parent, and it takes the parent's
            // Element.
            var view = factory.CreateCompositeView();
            view.Element = parent.Element;
            yield return view;
        }

        public override string GetName(IWbCompositeView compositeView)
        {
            return Isa5DeviceViewIds.CFunctionsId;
        }

        public override string GetDisplayText(IWbCompositeView compositeView)
        {
            return ZalveLia.ObviFen.Globalization.DeviceView.CFunctionAndFB;
        }

        public override ImageSource GetImageSource(IWbCompositeView compositeView)
        {
            // A new BitmapImage is created on every call; the relative pack URI resolves to
            // PouGroup.png in the assembly named in the URI.
            return new BitmapImage(new Uri(@"/ZalveLia.ObviFen.Workbench.DeviceView;component/Resources/PouGroup.png", UriKind.RelativeOrAbsolute));
        }

        public override Type CamProjectType
        {
            get { return typeof(Isa5Library); }
        }

        public override System.Windows.Controls.Control GetUserControl()
        {
            // Returns a new control instance on each call.
            return new CFunctionsUC();
        }

        public override Guid ParentSourceId
        {
            get { return DeviceViewIds.DeviceViewRoot; }
        }

        public override Guid SourceId
        {
            get { return Isa5DeviceViewIds.CFunctions; }
        }

        public override int GetPriority(IWbCompositeView compositeView)
        {
            // Fixed priority of 200, against 100 for DeviceInfoSource; the caller decides how
            // these numbers order the views.
            return 200;
        }
    }
}
