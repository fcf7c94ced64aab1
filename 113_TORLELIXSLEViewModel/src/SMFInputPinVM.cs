namespace TORLELIX.SLE.ViewModel
{
    using global::TORLELIX.SLE.Interfaces;
    using System;

    /// <summary>
    /// This class is used to present input pin view model of SMF Shape.
    /// </summary>
    public class SMFInputPinVM : InputPinVM
    {
        private SMFInputTerminalType inputTerminalTypes_;
        private bool showInputTerminalType_ = false;

        /// <summary>
        /// Initializes a new instance of the SMFInputPinVM class that support all SMF Input Terminal types
        /// </summary>
        public SMFInputPinVM(VMBase parent) : this(SMFInputTerminalType.All, null, parent)
        {
        }

        /// <summary>
        /// Initializes a new instance of the SMFInputPinVM class.
        /// </summary>
        /// <param name="inputTerminalTypes">the smf input terminal types.</param>
        /// <param name="inputPinLabel">The input pin label.</param>
        public SMFInputPinVM(SMFInputTerminalType inputTerminalTypes, string inputPinLabel, VMBase parent)
            : base(parent, inputPinLabel)
        {
            InputTerminalTypes = inputTerminalTypes;
        }

        /// <summary>
        /// Gets or sets the input terminal types.
        /// </summary>
        public SMFInputTerminalType InputTerminalTypes
        {
            get
            {
                return inputTerminalTypes_;
            }

            set
            {
                // The backing field is stored before the terminal list refresh so
                // UpdateTerminalList sees the new types.
                inputTerminalTypes_ = value;

                // Update the displayed input terminals based on the new selected input terminal type.
                if (this.ConnectLines.Count > 0)
                {
                    // Only the first connect line is examined; an input pin is assumed to be fed
                    // from at most one terminal.
                    InputTerminalVM inputTerminalVm = this.ConnectLines[0].VMOutput.VMParent as InputTerminalVM;
                    if (inputTerminalVm == null)
                    {
                        string errorMsg = "Cannot get the inputTerminalVm from the input terminal pin, so cannot UpdateTerminalList";
                        IOPinVMBase.Logger.Debug(errorMsg);
                        throw new Exception(errorMsg);
                    }

                    inputTerminalVm.UpdateTerminalList();
                }

                // Update the view so that the drop-down list label can be refreshed.
                OnPropertyChanged("TerminalList");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the input terminal type has to be shown
        /// </summary>
        public bool ShowInputTerminalType
        {
            get
            {
                return showInputTerminalType_;
            }
            set
            {
                if (showInputTerminalType_ != value)
                {
                    showInputTerminalType_ = value;
                    OnPropertyChanged("ShowInputTerminalType");
                }
            }
        }

        public EmbededTerminalType EmbeddedTerminalType
        {
            get 
            {
                 // Flags are tested in this order, so if several embedded variants are set, the
                 // plain embedded one wins, then LiveProbe, then 75mm.
                 if ((InputTerminalTypes & SMFInputTerminalType.NC) != 0)
                {
                    return EmbededTerminalType.InputNC;
                }
                else if ((InputTerminalTypes & SMFInputTerminalType.NO) != 0)
                {
                    return EmbededTerminalType.InputNO; 
                }
                else if ((InputTerminalTypes & SMFInputTerminalType.SingleWireSafety) != 0)
                {
                    return EmbededTerminalType.InputSingleWire;
                }
                else
                {
                    return EmbededTerminalType.NotConfigured;
                }
           }
        }

    }
}
