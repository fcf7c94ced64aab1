/*
 * Adds an interrupts node under the resource node of the device view. OnParentBuild creates one
 * composite view for each parent, bound to the parent's element; the Get* overrides give its fixed
 * name, localized text, 16×16 icon and priority. GetUserControl builds a new InterruptsUC on every
 * call and moves a dispatcher exception handler onto it. That handler reports each unhandled
 * exception to the UI shell and marks it handled.
 */
#pragma warning disable 1591

namespace ZalveLia.ObviFen.Workbench.DeviceView.Sources
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Threading;

    using ZalveLia.Acf.Control.Iec61131;
    using ZalveLia.Acf.Core.Shell;
    using ZalveLia.ObviFen.Control.Iec61131;
    using ZalveLia.ObviFen.Globalization;
    using ZalveLia.ObviFen.Nodes;
    using ZalveLia.Workbench.Aam.Core.Authoring;
    using ZalveLia.Workbench.DeviceView;
    using ZalveLia.Workbench.DeviceView.Sources;
    using ZalveLia.Workbench.Wpf.Utility;

    using ZalveLia.ObviFen.Workbench.DeviceView.Themes;

    internal class InterruptsSource : BaseCompositeViewSource
    {
        /// <summary>
        /// Holds the most recently created control, kept so its dispatcher subscription can be
        /// removed when a new control replaces it.
        /// </summary>
        private System.Windows.Controls.Control _control;

        public override IEnumerable<IWbCompositeView> OnParentBuild(IWbCompositeView parent,
                                                                    IWbCompositeViewContainer factory)
        {
            // The iterator is lazy, so the view is created only when the result is enumerated, and
            // exactly one view is yielded per parent.
            var view = factory.CreateCompositeView();
            view.Element = parent.Element;
            yield return view;
        }

        public override string GetName(IWbCompositeView compositeView)
        {
            return Isa5DeviceViewIds.InterruptsId;
        }

        public override string GetDisplayText(IWbCompositeView compositeView)
        {
            return ZalveLia.ObviFen.Globalization.DeviceView.INTRPT;
        }

        public override ImageSource GetImageSource(IWbCompositeView compositeView)
        {
            // The icon is converted to a 16×16 bitmap source on each call.
            return ImageHelper.ConvertIconToBitmapSourceWithSize(NodeIcons.Interrupt, new Size(16, 16));
        }

        public override Type CamProjectType
        {
            get { return typeof (Isa5Library); }
        }

        public override System.Windows.Controls.Control GetUserControl()
        {
            // Removing the old subscription before adding a new one keeps a single registration on
            // the dispatcher, since controls on the same UI thread share one dispatcher and would
            // otherwise report each exception twice.
            if (_control != null)
                _control.Dispatcher.UnhandledException -= DispatcherUnhandledExceptionEventHandler;

            _control = new InterruptsUC();
            // Dispatcher.UnhandledException fires for any unhandled exception on that dispatcher's
            // thread, not only for ones raised in this control.
            _control.Dispatcher.UnhandledException += DispatcherUnhandledExceptionEventHandler;
            return _control;
        }

        private void DispatcherUnhandledExceptionEventHandler(object sender,
                                                              DispatcherUnhandledExceptionEventArgs e)
        {
            // If no UI shell service is available, nothing is reported, but the exception is still
            // marked handled.
            var shell = AcfShell.Shell.GetService(typeof (SAcfUIShell)) as IAcfUIShell;
            if (shell != null)
                shell.ReportError("Interrupts", e.Exception, GetType(), string.Empty);
            // Marking the exception handled stops the dispatcher from propagating it, so the
            // application keeps running after the error.
            e.Handled = true;
        }

        public override Guid ParentSourceId
        {
            // Links this source under the resource source, which is what places the node beneath a
            // resource.
            get { return DeviceViewIds.Resource; }
        }

        public override Guid SourceId
        {
            get { return Isa5DeviceViewIds.Interrupts; }
        }

        public override int GetPriority(IWbCompositeView compositeView)
        {
            // The priority is 200 whatever the composite view is.
            return 200;
        }
    }
}
