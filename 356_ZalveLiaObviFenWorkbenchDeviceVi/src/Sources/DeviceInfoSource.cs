/*
 * Registers the configuration info composite view under the Device View root. It follows the same
 * pattern as CFunctionsSource but uses the Info name and label, an icon converted from a bitmap
 * resource, ConfigInfoUC as its control and priority 100. Each parent build yields one view bound
 * to the parent's element.
 */
using System;
using System.Collections.Generic;
using ZalveLia.ObviFen.Workbench.DeviceView.Properties;
using ZalveLia.ObviFen.Workbench.DeviceView.Themes;
using System.Windows.Controls;
using System.Windows.Media;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.Workbench.Aam.Core.Authoring;
using ZalveLia.Workbench.DeviceView;
using ZalveLia.Workbench.DeviceView.Sources;
using ZalveLia.Workbench.Wpf.Utility;

namespace ZalveLia.ObviFen.Workbench.DeviceView.Sources
{
    public class DeviceInfoSource : BaseCompositeViewSource
    {
        public override IEnumerable<IWbCompositeView> OnParentBuild(IWbCompositeView parent, IWbCompositeViewContainer factory)
        {
            var view = factory.CreateCompositeView();
            view.Element = parent.Element;
            yield return view;
        }

        public override string GetName(IWbCompositeView compositeView)
        {
            // Returns the text Info, which ResourceInfoId also uses; the SourceId Guid is what
            // tells the two views apart.
            return Isa5DeviceViewIds.ConfigInfoId;
        }

        public override string GetDisplayText(IWbCompositeView compositeView)
        {
            return ZalveLia.ObviFen.Globalization.DeviceView.Info;
        }

        public override ImageSource GetImageSource(IWbCompositeView compositeView)
        {
            // Converts the Info bitmap from the project resources into a WPF image source on every
            // call, unlike CFunctionsSource, which loads its icon from a pack URI.
            return ImageHelper.CreateBitmapSourceFromBitmap(Resources.Info);
        }

        public override Type CamProjectType
        {
            get { return typeof(Isa5Library); }
        }

        public override System.Windows.Controls.Control GetUserControl()
        {
            return new ConfigInfoUC();
        }

        public override Guid ParentSourceId
        {
            get { return DeviceViewIds.DeviceViewRoot; }
        }

        public override Guid SourceId
        {
            // Uses ConfigInfo rather than ResourceInfo, so this source is the one registered under
            // the config-info Guid.
            get { return Isa5DeviceViewIds.ConfigInfo; }
        }

        public override int GetPriority(IWbCompositeView compositeView)
        {
            // Fixed priority of 100, against 200 for CFunctionsSource.
            return 100;
        }
    }
}
