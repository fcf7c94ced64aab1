using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using LORLEVEX.WpfViews.BaseTypes;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;


namespace LORLEVEX.WpfViews.ComponentViews
{
    /// <summary>
    /// The default device description view.
    /// </summary>
    public partial class DefaultDeviceDescriptionView : ComponentUserControl
    {
        #region Fields

        /// <summary>
        /// The Device Description view model
        /// </summary>
        private IDeviceDescriptionViewModel m_viewModel;
        
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the DefaultDeviceDescriptionView class.
        /// </summary>
        /// <param name="viewModel">The Device Description view model associated with this view.</param>
        public DefaultDeviceDescriptionView(IComponentViewModel viewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            this.InitializeComponent();

            this.EventScopes = eventScopes;
            this.FrameworkModalEventScope = frameworkModalEventScope;

            // The cast throws if the view model is not an IDeviceDescriptionViewModel.
            this.m_viewModel = (IDeviceDescriptionViewModel)viewModel;
            // XAML binds to this view, so changes must pass through DeviceDescription, which
            // validates them and marks the view dirty.
            this.DataContext = this;

            this.IsReadOnly = true;


            // The same rules set supplies both the keystroke filter and the validation for the
            // description property.
            var rules = this.m_viewModel.Rules;

            // customized rule param set for restricted characters
            m_deviceDescriptionRegex = rules.GetFilteredInputRegex("DeviceDescription");

            // Device description value
            m_deviceDescription = CreateNewProperty<string>("DeviceDescription"
                , deviceDescription => { this.m_viewModel.DeviceDescription = deviceDescription; }
                , this.m_viewModel.Rules
                , this.m_viewModel.DeviceDescription
                , false);

            // event handler for the properties raised in the view modle changed
            var vmnpc = viewModel as INotifyPropertyChanged;
            // Only view models that implement INotifyPropertyChanged can push description or
            // enabled-state changes back to this view; others leave it showing the initial values.
            if (vmnpc.IsNotNull())
            {
                vmnpc.PropertyChanged += DescriptionViewModel_PropertyChanged;
            }
        }

        /// <summary>
        /// This function captures the event when view modle raise the property changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DescriptionViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these two names are forwarded; other view model property changes do not refresh
            // this view.
            switch (e.PropertyName)
            {
                case "DeviceDescription":
                    {
                        this.RaisePropertyChanged("DeviceDescription");
                        break;
                    }
                case "IsDescriptionEnabled":
                   {
                    this.RaisePropertyChanged("IsDescriptionEnabled");
                     break;
                    }
            }
        }
        #endregion


        #region Properties

        /// <summary>
        /// Gets or sets the device description value.
        /// </summary>
        /// <value>The device description value.</value>
        public string DeviceDescription
        {
            // Reads come from the validation property, which holds the text as typed, not from the
            // view model.
            get { return m_deviceDescription.Value; }
            set
            {
                // The validation property passes the value on to the view model through the setter
                // given in the constructor.
                m_deviceDescription.Value = value;
                // Every keystroke marks the view dirty, because the text box updates on
                // PropertyChanged rather than on lost focus.
                this.PropertyDirty();
            }
        }

        /// <summary>
        /// Gets a value for the regular expression to use to filter out
        /// invalid keystrokes.
        /// </summary>
        /// <value>The device description regular string expression.</value>
        public string DeviceDescriptionRegex
        {
            get { return m_deviceDescriptionRegex; }
        }

        /// <summary>
        /// Gets or sets whether the DescriptionText text box has focus.
        /// <value>
        /// true if the DescriptionText text box has focus, false if it doesn't.
        /// </value>
        public bool IsDeviceDescriptionFocused
        {
            get { return m_deviceDescription.IsFocused; }
            set { m_deviceDescription.IsFocused = value; }
        }
        /// <summary>
        /// Gets the filteredInputTextBox.
        /// </summary>
        /// <value>
        /// The description filteredInputTextBox.
        /// </value>
        public FilteredInputTextBox FilteredInputTextBox
        {
            get { return this.DescriptionFilteredInputTextBox; }
        }
        /// <summary>
        /// Gets a value indicating whether the device description text box should
        /// be enabled.
        /// </summary>
        /// <value>
        /// true if the device description text box should be enabled, false if it 
        /// should be disabled.
        /// </value>
        public bool IsDescriptionEnabled
        {
            get 
            {
                return m_viewModel.IsDescriptionEnabled;
            }
        }

        #endregion

        /// <summary>
        /// This function is the component view factory method for the 
        /// LORLEVEX.WpfViews.DefaultDeviceDescriptionView.UserControl component view.
        /// </summary>
        /// <param name="componentViewModel"></param>
        /// <returns>
        /// Returns a reference to the IComponentView for the built component view.
        /// </returns>
        public static UserControl BuildDefaultDeviceDescriptionView(IComponentViewModel componentViewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            // Create an DefaultDeviceDescriptionView control as the view portion of this MVVM component

            Func<UserControl> createView = () => new DefaultDeviceDescriptionView(componentViewModel, eventScopes, frameworkModalEventScope);
            // A null or blank view model yields a collapsed BlankView and this constructor is not
            // run.
            UserControl defaultDeviceDescriptionView = componentViewModel.CreateNewComponentView(createView);

            return defaultDeviceDescriptionView;
        }
        #region Fields

        /// <summary>
        /// The device description value.  This field provides data validation.
        /// </summary>
        readonly private IValidationProperty<string> m_deviceDescription;

        /// <summary>
        /// Device Description Regular Expression used to discard illegal key presses.  This serves
        /// as a backup in case one leaks through.
        /// </summary>
        private readonly string m_deviceDescriptionRegex;
        #endregion
    }
}
