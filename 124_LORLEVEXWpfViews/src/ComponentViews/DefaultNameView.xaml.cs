using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using LORLEVEX.WpfViews.BaseTypes;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.WpfViews.ComponentViews
{
    /// <summary>
    /// The default name view.
    /// </summary>
    public partial class DefaultNameView : ComponentUserControl
    {
        #region Fields

        /// <summary>
        /// The Name view model
        /// </summary>
        private INameViewModel m_viewModel;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the DefaultNameView class.
        /// </summary>
        /// <param name="viewModel">The Name view model associated with this view.</param>
        public DefaultNameView(IComponentViewModel viewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            this.InitializeComponent();

            this.EventScopes = eventScopes;
            this.FrameworkModalEventScope = frameworkModalEventScope;

            // The cast throws if the view model is not an INameViewModel.
            this.m_viewModel = (INameViewModel)viewModel;
            this.DataContext = this;

            this.IsReadOnly = true;

            // Name-change events stay off until a caller enables them, so edits made through this
            // view publish nothing by default.
            this.IsNameChangedEventEnabled = false;

            var rules = this.m_viewModel.Rules;

            // customized rule param set for restricted characters
            m_nameTextRegex = rules.GetFilteredInputRegex("NameText");

            // Name value
            m_nameText = CreateNewProperty<string>("NameText"
                , name => { this.m_viewModel.NameText = name; }
                , this.m_viewModel.Rules
                , this.m_viewModel.NameText
                , false);

            // A null maximum length means the name has no length limit; see the binding cleared
            // below.
            this.NameMaxLength = this.m_viewModel.NameMaxLength;     

            // event handler for the properties raised in the view modle changed
            var vmnpc = viewModel as INotifyPropertyChanged;
            if (vmnpc.IsNotNull())
            {
                vmnpc.PropertyChanged += NameViewModel_PropertyChanged;
            }

            // Without a maximum, the MaxLength binding is removed so the text box keeps its
            // default of no limit rather than being driven by a null value.
            if (!this.NameMaxLength.HasValue) {
                BindingOperations.ClearBinding(this.NameTextFilteredInputTextBox, TextBox.MaxLengthProperty);
            }

            // This is set after the validation property is created, so the initial name is not
            // converted; only later edits are.
            this.ShouldChangeSpacesToUnderscores = this.m_viewModel.ShouldChangeSpacesToUnderscores;

            // Subscribing to the shared aggregator keeps this view referenced by it for as long as
            // the subscription lasts.
            EventAggregatorSingleton.Instance.EventAggregator.Subscribe(this);
        }

        /// <summary>
        /// This function captures the event when view modle raise the property changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NameViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these two names are forwarded; other view model changes do not refresh this
            // view.
            switch (e.PropertyName)
            {
                case "NameText":
                    {
                        this.RaisePropertyChanged("NameText");
                        break;
                    }
                case "IsNameEnabled":
                    {
                        this.RaisePropertyChanged("IsNameEnabled");
                        break;
                    }
            }
        }
        #endregion


        #region Properties

        /// <summary>
        /// Gets or sets the Name value.
        /// </summary>
        /// <value>The Name value.</value>
        public string NameText
        {
            // Reads come from the view model, which already holds the text after any space
            // conversion.
            get { return m_viewModel.NameText; }
            set {
                // The view model is written first so the validation property below receives the
                // converted text, not the raw input. For example "Line 1 Pump" becomes
                // "Line_1_Pump" in both.
                m_viewModel.NameText = ChangeSpacesToUnderscores(value);
                m_nameText.Value = m_viewModel.NameText;
                this.PropertyDirty();
                // Publishing last means subscribers read the already updated and converted name
                // through NameText.
                FireNameChangedEvent();
            }
        }

        /// <summary>
        /// Whether or not to fire the NameChanged event.
        /// </summary>
        public bool IsNameChangedEventEnabled { get; set; }

        /// <summary>
        /// Fire an event indicating the name has changed.
        /// </summary>
        private void FireNameChangedEvent()
        {
            // Events are scoped to FrameworkModalEventScope so only subscribers in that scope
            // react to the change.
            if (this.IsNameChangedEventEnabled)
            {
                NameChangedArgs nameChangedArgs = new NameChangedArgs(FrameworkModalEventScope);
                nameChangedArgs.CurrentNameValue = this.NameText;

                EventAggregatorSingleton.Instance.EventAggregator.Publish<NameChangedArgs>(nameChangedArgs);
            }
        }

        /// <summary>
        /// Gets a value for the regular expression to use to filter out
        /// invalid keystrokes.
        /// </summary>
        /// <value>The Name regular string expression.</value>
        public string NameTextRegex
        {
            get { return m_nameTextRegex; }
        }

        /// <summary>
        /// Gets or sets whether the NameText text box has focus.
        /// <value>
        /// true if the NameText text box has focus, false if it doesn't.
        /// </value>
        public bool IsNameTextFocused
        {
            get { return m_nameText.IsFocused; }
            set { m_nameText.IsFocused = value; }
        }

        /// <summary>
        /// Gets or sets the max length of the Name text box value.
        /// </summary>
        /// <value>The name text box max length</value>
        public int? NameMaxLength { get; set; }

        /// <summary>
        /// Gets or sets whether to change spaces to underscores. 
        /// </summary>
        public bool ShouldChangeSpacesToUnderscores { get; set; }
        

        /// <summary>
        /// Gets a value indicating whether the name text box should
        /// be enabled.
        /// </summary>
        /// <value>
        /// true if the name text box should be enabled, false if it 
        /// should be disabled.
        /// </value>
        public bool IsNameEnabled
        {
            get 
            {
                return m_viewModel.IsNameEnabled;
            }
        }

        /// <summary>
        /// Gets or sets the AutomationName value.
        /// </summary>
        /// <value>The AutomationName value.</value>
        public string AutomationName { get; set; }

        #endregion

        /// <summary>
        /// This function is the component view factory method for the 
        /// LORLEVEX.WpfViews.DefaultNameView.UserControl component view.
        /// </summary>
        /// <param name="componentViewModel"></param>
        /// <returns>
        /// Returns a reference to the IComponentView for the built component view.
        /// </returns>
        public static UserControl BuildDefaultNameView(IComponentViewModel componentViewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            // Create an DefaultNameView control as the view portion of this MVVM component

            Func<UserControl> createView = () => new DefaultNameView(componentViewModel, eventScopes, frameworkModalEventScope);
            UserControl defaultNameView = componentViewModel.CreateNewComponentView(createView);

            return defaultNameView;
        }

        #region Public Methods 

        /// <summary>
        /// Checks for whether the view has validation errors
        /// </summary>
        /// <returns>True if errors are present, false otherwise</returns>
        public override bool HasValidationErrors()
        {
            // If the name is read only and the name field is disabled, there isn't a need for validation
            if (IsReadOnly == true && IsNameEnabled == false)
            {
                // A read-only view with a disabled name cannot be edited, so it never reports
                // errors.
                return false;
            }
            else
            {
                // Forcing error display shows the message even if the user never touched the
                // field.
                m_nameText.PerformValidation(LORLEVEX.Utilities.WPF.ValidationOptionsExtended.Full);
                // The base error state is returned, so errors from any property of this view
                // count, not only the name.
                return base.HasErrors;
            }
        }

        /// <summary>
        /// Sets the focus on a particular text box in the view
        /// </summary>
        public override void SetFocus()
        {
            // The change notification is needed because IsNameTextFocused is a plain property the
            // binding would not otherwise re-read.
            this.IsNameTextFocused = true;
            this.RaisePropertyChanged("IsNameTextFocused");
        }

        /// <summary>
        /// Replaces the spaces in the text with underscores when that is enabled.
        /// </summary>
        public string ChangeSpacesToUnderscores(string text) 
        {
            // Null and empty text are returned unchanged, as is any text when conversion is off.
            if (this.ShouldChangeSpacesToUnderscores) {
                if (!String.IsNullOrEmpty(text)) {
                    return text.Replace(" ", "_");
                } else {
                    return text;
                }
            } else {
                return text;
            }
        }

        #endregion


        #region Fields

        /// <summary>
        /// The Name value.  This field provides data validation.
        /// </summary>
        private readonly IValidationProperty<string> m_nameText;

        /// <summary>
        /// Name Regular Expression used to discard illegal key presses.  This serves
        /// as a backup in case one leaks through.
        /// </summary>
        private readonly string m_nameTextRegex;

        #endregion
    }
}
