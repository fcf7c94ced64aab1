/*
 * Declares a device-view source for target features and renders it with TargetFeaturesUC. It
 * attaches directly to the device-view root instead of the Resource node. Like the resource
 * sources, it yields one child view that shares the parent's element. Its overrides give the name,
 * localized caption, icon, Isa5Library project type, identifiers and priority.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.Workbench.Aam.Core.Authoring;
using ZalveLia.Workbench.DeviceView;
using ZalveLia.Workbench.DeviceView.Sources;
using ZalveLia.Workbench.Wpf.Utility;

namespace ZalveLia.ObviFen.Workbench.DeviceView.Sources {
    public class TargetFeaturesSource : BaseCompositeViewSource {
        public override IEnumerable<IWbCompositeView> OnParentBuild( IWbCompositeView parent, IWbCompositeViewContainer factory ) {
            // The new view takes the parent's element, so this page works on the same model object
            // as the node it sits under.
            IWbCompositeView compositeView = factory.CreateCompositeView();
            compositeView.Element = parent.Element;
            yield return compositeView;
        }

        public override string GetName( IWbCompositeView compositeView ) => Isa5DeviceViewIds.TargetFeaturesId;

        public override string GetDisplayText( IWbCompositeView compositeView ) => ZalveLia.ObviFen.Globalization.DeviceView.TargetFeatures;

        public override ImageSource GetImageSource( IWbCompositeView compositeView ) => ImageHelper.CreateBitmapSourceFromBitmap( Properties.Resources.TargetFeaturesImage );

        public override Type CamProjectType => typeof( Isa5Library );

        public override System.Windows.Controls.Control GetUserControl() => new Themes.TargetFeaturesUC();

        /// <summary>
        /// The parent is DeviceViewRoot, not the DeviceViewIds.Resource parent used by the two
        /// resource sources.
        /// </summary>
        public override Guid ParentSourceId => DeviceViewIds.DeviceViewRoot;

        public override Guid SourceId => Isa5DeviceViewIds.TargetFeatures;

        public override int GetPriority( IWbCompositeView compositeView ) => 400;
    }
}
