using LORLEVEX.Utilities.WPF;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces;
using System.Collections.Generic;
using System.ComponentModel;
using LORLEVEX.Utilities;
using System.Windows.Input;
using System;
using LORLEVEX.ParameterComponents.Properties;

namespace LORLEVEX.ParameterComponents.ViewModel
{
    /// <summary>
    /// ViewModel for the Parameter Properties dialog more details place
    /// </summary>
    public class ParameterPropertiesMoreDetailsViewModel : NotifyPropertyChanged
    {
        #region Fields

        private string m_accessLevel;

        private string m_maxDecimalPlaces;

        /// <summary>
        /// ParameterProperties model
        /// </summary>
        private IParameterProperties m_propertiesModel;

        private string m_significantFigures;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the access level
        /// </summary>
        public string AccessLevel
        {
            get
            {
                return m_accessLevel;
            }

            set
            {
                // Empty access level becomes null, which presumably lets the view hide the row;
                // any other value gets the label prefix.
                if (value == string.Empty)
                {
                    m_accessLevel = null;
                }
                else
                {
                    m_accessLevel = LORLEVEX.ParameterComponents.Properties.Resources.MoreDetailsAccessLevelDisplayName + " " + value;
                }
            }
        }

        /// <summary>
        /// Gets the data type
        /// </summary>
        public string DataType
        {
            get
            {
                return LORLEVEX.ParameterComponents.Properties.Resources.MoreDetailsDataTypeDisplayName + " " + m_propertiesModel.DataType;
            }
        }

        /// <summary>
        /// Gets the default value with units
        /// </summary>
        public string DefaultValueWithUnits { get; }

        /// <summary>
        /// Gets the descriptor attributes
        /// </summary>
        public List<Tuple<string, bool>> DescriptorAttributes
        {
            get
            {
                return m_propertiesModel.Attributes;
            }
        }
        /// <summary>
        /// Display extended attributes
        /// </summary>
        public bool DisplayExtendedAttributes
        {
            get
            {
                return m_propertiesModel.HasExtendedAttributes;
            }
        }

        /// <summary>
        /// Gets the extended descriptor attributes
        /// </summary>
        public List<Tuple<string, bool>> ExtendedDescriptorAttributes
        {
            get
            {
                return m_propertiesModel.ExtendedAttributes;
            }
        }

        /// <summary>
        /// Gets the link control content for accessing the communications connection dialog
        /// </summary>
        public object LinkControl
        {
            get
            {
                return m_propertiesModel.LinkControlContent;
            }
        }

        /// <summary>
        /// the state of the link values
        /// </summary>
        public bool LinkValuesEnabled
        {
            get
            {
                return m_propertiesModel.LinkValuesEnabled;
            }
        }

        /// <summary>
        /// Gets the maximum decimal places
        /// </summary>
        public string MaxDecimalPlaces
        {
            get
            {
                return m_maxDecimalPlaces;
            }

            set
            {
                // "0" is compared exactly as text, so it relies on ToLocalString writing zero as
                // "0"; a zero count is shown as no entry.
                if (value == "0")
                {
                    m_maxDecimalPlaces = null;
                }
                else
                {
                    m_maxDecimalPlaces = value + " " + LORLEVEX.ParameterComponents.Properties.Resources.MoreDetailsDecimalPlacesMaxDisplayName;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether [default is enabled].
        /// </summary>
        /// <value><c>true</c> if [default is enabled]; otherwise, <c>false</c>.</value>
        public bool DefaultIsEnabled { get; private set; }

        /// <summary>
        /// Gets the Set to default command
        /// </summary>
        public ICommand SetToDefaultCommand { get; }

        /// <summary>
        /// Gets the significant figures
        /// </summary>
        public string SignificantFigures
        {
            get
            {
                return m_significantFigures;
            }

            set
            {
                if (value == "0")
                {
                    m_significantFigures = null;
                }
                else
                {
                    m_significantFigures = value + " " + LORLEVEX.ParameterComponents.Properties.Resources.MoreDetailsSignificantDigitsDisplayName;
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterPropertiesMoreDetailsViewModel"/> class.
        /// </summary>
        /// <param name="propertiesModel">The properties model.</param>
        public ParameterPropertiesMoreDetailsViewModel(IParameterProperties propertiesModel)
        {
            //set properties
            m_propertiesModel = propertiesModel;

            // Computed once at construction; later default or unit changes on the model do not
            // update this text.
            DefaultValueWithUnits = propertiesModel.Default + " " + propertiesModel.Units;

            SetToDefaultCommand = new RelayCommand(SetToDefault);

            AccessLevel = propertiesModel.AccessLevel;
            MaxDecimalPlaces = Math2.ToLocalString(propertiesModel.DecimalPlacesMax);
            SignificantFigures = Math2.ToLocalString(propertiesModel.SignificantFigures);

            //if writable, can set default
            this.DefaultIsEnabled = propertiesModel.CanWrite;

            //listen for property changed
            propertiesModel.PropertyChanged += new PropertyChangedEventHandler(PropertiesModel_PropertyChanged);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Raises the PropertyChanged event
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The e.</param>
        private void PropertiesModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //send on
            RaisePropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Sets to default value.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void SetToDefault(object obj)
        {
            m_propertiesModel.SetToDefaults();
        }
        #endregion
    }
}
