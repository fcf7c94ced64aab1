/*
 * Declares a device-view source under the same Resource parent id as the info source, showing
 * resource properties through ResourcePropertiesUC. It is built the same way: one child view per
 * parent, sharing the parent's element. Its overrides provide the name, localized caption, icon,
 * project type, identifiers and priority.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Workbench.Model;
using ZalveLia.Workbench.Aam.Core.Authoring;
using ZalveLia.Workbench.DeviceView;
using ZalveLia.Workbench.DeviceView.Sources;
using ZalveLia.Workbench.Wpf.Utility;

namespace ZalveLia.ObviFen.Workbench.DeviceView.Sources {
    public class ResourcePropertieSource : BaseCompositeViewSource {
        public override IEnumerable<IWbCompositeView> OnParentBuild( IWbCompositeView parent, IWbCompositeViewContainer factory ) {
            // This is an iterator, so the body runs only when the caller enumerates the result.
            // The single view it yields is bound to parent.Element.
            IWbCompositeView compositeView = factory.CreateCompositeView();
            compositeView.Element = parent.Element;
            yield return compositeView;
        }

        public override string GetName( IWbCompositeView compositeView ) => Isa5DeviceViewIds.ResourcePropertiesId;

        public override string GetDisplayText( IWbCompositeView compositeView ) => ZalveLia.ObviFen.Globalization.DeviceView.ResourceProperties;

        public override ImageSource GetImageSource( IWbCompositeView compositeView ) => ImageHelper.CreateBitmapSourceFromBitmap( Properties.Resources.Properties );

        public override Type CamProjectType => typeof( Isa5Library );

        public override System.Windows.Controls.Control GetUserControl() => new Themes.ResourcePropertiesUC();

        public override Guid ParentSourceId => DeviceViewIds.Resource;

        public override Guid SourceId => Isa5DeviceViewIds.ResourceProperties;

        /// <summary>
        /// A priority of 200 distinguishes this source from the info source's 100 under the same
        /// parent.
        /// </summary>
        public override int GetPriority( IWbCompositeView compositeView ) => 200;
    }
}
