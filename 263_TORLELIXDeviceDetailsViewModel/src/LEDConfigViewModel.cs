using System.Collections.ObjectModel;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.Utility;

namespace TORLELIX.DeviceDetailsViewModel
{
    /// <summary>
    /// A view model class responsible for LED configuration, associating with RSLogix "LED View".
    /// </summary>
    public class LEDConfigViewModel : ViewModelBase
    {
        private ObservableCollection<LEDDataElement> ledInputTypeLists_ = new ObservableCollection<LEDDataElement>();
        private ObservableCollection<LEDDataElement> ledOutputTypeLists_ = new ObservableCollection<LEDDataElement>();

        /// <summary>
        /// Initializes a new instance of the LEDConfigViewModel class.
        /// </summary>
        /// <param name="deviceConfig">The device config.</param>
        /// <param name="metaData">The device meta data.</param>
        public LEDConfigViewModel(IDeviceConfiguration deviceConfig, IDeviceMetaData metaData)
            : base(deviceConfig, metaData)
        {
            IsDirtyTriggerEnabled = true;
            // Input and output settings are both read from this single file, with outputs after
            // inputs in one LED array.
            LedConfiguration = WorkingConfig.GetCIPObj(CIPDefConsts.CIP_LedConfigFileA) as ICIPFile;
        }

        protected override void Cleanup()
        {
            // Clears the file reference so any later list access fails, matching the disposed
            // state checked by the getters.
            this.LedConfiguration = null;
        }

        /// <summary>
        /// Gets the current configuration, could be T1 or device 
        /// </summary>
        private ICIPFile LedConfiguration { get; set; }

        /// <summary>
        /// Gets the LED input type list.
        /// </summary>
        /// <value>
        /// The LED input type list.
        /// </value>
        public ObservableCollection<LEDDataElement> LEDInputTypeLists
        {
            get
            {
                ThrowExceptionIfDisposed();

                // Each read rebuilds the list from the configuration, so binding refreshes see
                // current values at the cost of new elements on every get.
                ledInputTypeLists_.Clear();
                for (uint inputIndex = 0; inputIndex < LEDValueConstants.LEDInputCount; inputIndex++)
                {
                    //retrieve LED CIP data by "Input index" from the product architecture to the below CollectionView
                    ICIPComposeDataType ledConfig = LedConfiguration.GetField(LEDConstants.LED).DataType as ICIPComposeDataType; //retrieve the contents of LED CIP arrry
                    ICIPComposeDataType inputConfig = ledConfig.GetItem(inputIndex) as ICIPComposeDataType;
                    ledInputTypeLists_.Add(new LEDDataElement(WorkingConfig, LEDDataElement.LEDType.Input, inputIndex.ToString(), inputConfig));
                }
                return ledInputTypeLists_;
            }
        }

        /// <summary>
        /// Gets the LED output type list.
        /// </summary>
        /// <value>
        /// The LED output type list.
        /// </value>
        public ObservableCollection<LEDDataElement> LEDOutputTypeLists
        {
            get
            {
                ThrowExceptionIfDisposed();

                ledOutputTypeLists_.Clear();
                // Outputs sit after the inputs in the array, so the array position is
                // LEDInputCount plus the shown zero-based output number.
                for (uint outputIndex = LEDValueConstants.LEDInputCount; outputIndex < (LEDValueConstants.LEDInputCount + LEDValueConstants.LEDOutputCount); outputIndex++)
                {
					//retrieve LED CIP data by "Output index" from the product architecture to the below CollectionView
                    ICIPComposeDataType ledConfig = LedConfiguration.GetField(LEDConstants.LED).DataType as ICIPComposeDataType; 
					ICIPComposeDataType outputConfig = ledConfig.GetItem(outputIndex) as ICIPComposeDataType;
                    ledOutputTypeLists_.Add(new LEDDataElement(WorkingConfig, LEDDataElement.LEDType.Output, (outputIndex - LEDValueConstants.LEDInputCount).ToString(), outputConfig)); //RSLogix always displays 0 to 15 as index value
                }
                return ledOutputTypeLists_;
            }
        }

        /// <summary>
        /// Called when [configuration changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void WorkingConfig_ConfigurationChanged(object sender, System.EventArgs e)
        {
            // Notifying the list properties makes bindings read them again, and each read rebuilds
            // the lists from the changed configuration.
            OnPropertyChanged("LEDInputTypeLists");
            OnPropertyChanged("LEDOutputTypeLists");
        }
    }
}
