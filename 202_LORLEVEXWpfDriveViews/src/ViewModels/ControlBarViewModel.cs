using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Media;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.AddIns.NameDescription;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.WpfDriveViews.ViewModels
{
    /// <summary>
    /// This view model controls the UI of an individual control bar.  When the module has no control bar, then the
    /// presentation model does not display any items - however, it still exists as a way to organize how the data
    /// set is split up among individual drives.  For example, because the params are per-drive, the control bar should
    /// also contain per-drive control.
    /// </summary>
    public class ControlBarViewModel : NotifyPropertyChanged
    {
        /// <summary>
        /// Set at the start of Initialize, even when Initialize then returns false.
        /// </summary>
        private IStdDriveModule m_module;

        /// <summary>
        /// This is the Control Bar presentation model's collection of items.
        /// </summary>
        /// <remarks>
        /// If the module designates itself as having no control bar, then this collection will never have any items.
        /// The collection is empty by default.
        /// </remarks>
        public IReadOnlyCollection<ILiveUpdates> Items { get; }

        /// <summary>
        /// Items wraps this list read-only, so items added later in Initialize appear through Items
        /// without being reassigned.
        /// </summary>
        private List<ILiveUpdates> m_items = new List<ILiveUpdates>();

        /// <summary>
        /// Gets the description of the drive, e.g. as displayed to the user.
        /// </summary>
        public string DriveName { get; private set; }

        /// <summary>
        /// Create the control bar view model, and initialize the Items Collection with no items.
        /// </summary>
        public ControlBarViewModel()
        {
            // Set an empty collection by default.
            Items = m_items.AsReadOnly();
        }

        // Fetch the drive's name description.
        private void SetDriveName()
        {
            // Falls back to the family text when the device name is empty or whitespace.
            var name = m_module.Data.GetValue<INameDescriptionClass>().DeviceName.Data.String;
            if (name.IsNullOrWhiteSpace())
            {
                name = m_module.DeviceInfo.FamilyText;
            }

            // The format gets the port number as its first argument and the name as its second.
            DriveName = string.Format(CultureInfo.CurrentCulture, Properties.Resources.ControlBarDeviceDescription, m_module.PortNumber, name);
        }

        /// <summary>
        /// Initialize the control bar view model.  This method will attempt to fetch the control bar information and create
        /// the corresponding user interface.  This method is usually called at the start of the application, and it is assumed
        /// that these parameters are not changed in typical operation.
        /// </summary>
        /// <returns>
        /// True if the initialization could be performed successfully, or otherwise meaningfully, False if the communication
        /// link is unresponsive or if the module has no control bar.
        /// </returns>
        /// <remarks>
        /// Parameters might change with firmware updates, at which point <see cref="IModuleData.Clear"/> would be called, so be
        /// careful when one plans not to initialize objects twice.
        /// </remarks>
        public bool Initialize(IStdDriveModule module)
        {
            // Store the control io model.
            m_module = module;

            // Do not proceed if the model is unsupported.
            if (!module.ControlIo.IsSupported || !module.ControlIo.InitResult.Result.IsSuccess())
            {
                // An unsupported or failed control I/O yields no bar; the caller drops this
                // instance.
                return false;
            }

            // This is the model (binding bracket) for the control bar with respect to the model.
            var controlBar = module.ControlIo.ControlBar;

            // Get the name description of the drive
            SetDriveName();
            // The name is set before the control bar read, so it is shown even if that read fails
            // later.
            RaisePropertyChanged(nameof(DriveName));

            // Get control bar info.
            var controlBarInfoResult = controlBar.SynchronousRead();

            // Do not bother creating the control bar view if we cannot obtain the definition of the module's control bar.
            if (!controlBarInfoResult.Result.IsSuccess())
            {
                // A failed read of the definition leaves the module without a bar.
                return false;
            }

            // This is the definition of the control bar.
            var controlBarInfo = controlBarInfoResult.Data.Value;

            // If the product-specific status is not supported, the checking logic of control bar is bypassed
            if (!controlBarInfo.ProdSpecStatusIncluded)
            {
                // Without the product-specific status, the default definition is used in place of
                // the one read.
                controlBarInfo = controlBar.Default.Value;
            }

            // If the module reports no control bar, skip the module's control bar logic.
            if (!controlBarInfo.ControlBarPresent)
            {
                // A definition without a control bar yields no bar either.
                return false;
            }

            // Create all control bar elements.
            CreateControlBarElements(controlBar, controlBarInfo);

            // True only when the elements were created.
            return true;
        }

        /// <summary>
        /// Start Controlling.
        /// </summary>
        /// <remarks>
        /// This method resets the control bar items into a default state for active control, and it starts the live updates.
        /// Also, the reference is reset to its default value when the control bar is turned on.
        /// </remarks>
        public void StartControl(TaskToken token)
        {
            // Get an easier name for the control bar
            var controlBar = m_module.ControlIo.ControlBar;
            // Reads the cached control bar definition.
            var info = controlBar.Data.Value;

            // Read the preload value; stop here if the task is ending.
            controlBar.Manager.Reference.PreloadInternalValue.SynchronousRead().Result.ThrowIfEnding(token);

            // Reset the reference to its default.
            using (var updater = new UpdatedDataSet(controlBar.Manager.Node))
            {
                // The update set is disposed before live updates start, so the default reference
                // takes effect first.
                controlBar.Manager.Reference.ScaledValue.ResetToDefault(DateTime.UtcNow, updater);
            }

            // Begin Live Updates.
            m_items.ForEach(a => a.EnableUpdates());
        }

        /// <summary>
        /// Stop the control bar.
        /// </summary>
        public void StopControl()
        {
            // Turn off Live Updates.
            m_items.ForEach(a => a.DisableUpdates());
        }

        /// <summary>
        /// Resume control if the control bar is already in control.
        /// </summary>
        /// <remarks>
        /// Unlike prior method, the this method only resumes the live updates, it does not start any
        /// data changes.
        /// </remarks>
        public void ResumeControl()
        {
            // Turn on Live Updates.
            m_items.ForEach(a => a.EnableUpdates());
        }

        // Create the set of control bar elements
        private void CreateControlBarElements(IStdDriveControlBarValue controlBar, IStdDriveControlBarInfo controlBarInfo)
        {
            // Create a button view model for each button in the control bar.
            m_items.AddRange(controlBarInfo.Buttons.Select(a => new ControlBarButtonViewModel(a, controlBar)));

            // Add additional controls, like the reference and feedback displays.
            m_items.Add(new ControlBarButtonViewModel(new SeparatorButton(), controlBar));
            // Takes the control I/O manager, not the bar, because it works on the reference and
            // feedback values.
            m_items.Add(new ReferenceSelectViewModel(controlBar.Manager));

            // If the direction indicator is supported, then create the direction view model.
            if (controlBarInfo.DirectionIndicatorIncluded)
            {
                // The separator is added only together with the direction indicator, so no
                // trailing separator is left over.
                m_items.Add(new ControlBarButtonViewModel(new SeparatorButton(), controlBar));
                // Shares the control bar's common status data.
                m_items.Add(new DirectionViewModel(controlBar));
            }
        }

        /// <summary>
        /// Support disposing the objects held by this presentation model.
        /// </summary>
        /// <remarks>
        /// This method exists so that timers used in the system can be disposed as the window closes.
        /// </remarks>
        public void Dispose()
        {
            // Only items that implement IDisposable are disposed; the buttons are not.
            foreach (var child in m_items.OfType<IDisposable>())
            {
                child.Dispose();
            }
        }

        /// <summary>
        /// This is the view model for a button separator, that is the visual space between buttons.  This separator
        /// is not the same as the DrivesPresentationModel.ControlBarSeparatorViewModel, which is about data - not
        /// visual elements.
        /// </summary>
        /// <remarks>
        /// This class is intentionally immmutable.
        /// </remarks>
        private class SeparatorButton : IStdDriveControlBarButtonInfo
        {
            /// <summary>
            /// Returns Separator.
            /// </summary>
            public StdDriveControlBarButtonType ButtonType { get; } = StdDriveControlBarButtonType.Separator;

            // Null Object
            public string ButtonText { get; }

            // Null Object
            public string ToolTipText { get; }

            // Null Object
            public System.Drawing.Image ButtonImage { get; }

            // Null Object
            public ushort LogicStatusMask { get; }

            // Null Object
            public ushort LogicCommandMask { get; }

            // Null Object
            public ushort PressedFalseCommand { get; }

            // Null Object
            public ushort PressedTrueCommand { get; }

            // Null Object
            public ushort ReleasedCommand { get; }
        }
    }
}
