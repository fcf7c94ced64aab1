/*
 * An input terminal for SMF and SOF status signals. Its stored TerminalNumber is the UI item
 * number plus an offset from StatusInSMFParams that depends on the source. The getter adds the
 * offset for the selected item's Source. The setter splits a stored number back into a source and
 * a UI number through GetTerminalItemAttributes, then selects the matching input terminal from
 * IOVM.
 */
using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    public class SMFSOFStatusInputTerminalVM : InputTerminalVM
    {
        public SMFSOFStatusInputTerminalVM(VMBase parent)
            : base(parent)
        {
        }

        #region Properties

        public override byte? TerminalNumber
        {
            get
            {
                // No selection gives null. A Source other than SMFStatus or SOFStatus throws
                // GsrException instead of returning a number.
                if (SelectedItem == null)
                {
                    return null;
                }
           
                byte offset;
                switch (SelectedItem.Source)
                {
                    case IOSource.SMFStatus:
                        offset = StatusInSMFParams.SmfInputTerminalOffset;
                        break;
                    case IOSource.SOFStatus:
                        offset = StatusInSMFParams.SofInputTerminalOffset;
                        break;
                    default:
                        string error = string.Format("Unsupported Status-In SMF input type {0}", SelectedItem.Source);
                        throw new GsrException(GetType().Name, error);
                }

                return (byte)(SelectedItem.Number + offset);
            }
            set
            {
                IOSource source;
                byte? idNumber;
                bool isValid = GetTerminalItemAttributes(value, out source, out idNumber);
                // A null value, or an attributes lookup that yields no number, clears the
                // selection.
                if(isValid && idNumber != null)
                {
                    // Input terminals only
                    SelectedItem = IOVM.FindTerminalByNumber(source, IOPinType.Input, idNumber.Value);
                }
                else
                {
                    SelectedItem = null;
                }
            }
        }

        #endregion

        /// <summary>
        /// Numbers at or above the SOF offset are read as SOF status with that offset. Otherwise
        /// they count as SMF status with the SMF offset, and a number below the SMF offset throws
        /// GsrException. The UI number is the stored number minus the chosen offset, so a stored
        /// number of SOF offset + 3 gives SOF item 3. A null input returns false with SMFStatus and
        /// a null number.
        /// </summary>
        private bool GetTerminalItemAttributes(byte? terminalNumber, out IOSource source, out byte? numberOnUI)
        {
            source = IOSource.SMFStatus;
            numberOnUI = null;
            byte offset = StatusInSMFParams.SmfInputTerminalOffset;

            if (terminalNumber == null)
            {
                return false;
            }

            string error;
            if (terminalNumber >= StatusInSMFParams.SofInputTerminalOffset)
            {
                source = IOSource.SOFStatus;
                offset = StatusInSMFParams.SofInputTerminalOffset;
            }
            else if (terminalNumber < StatusInSMFParams.SmfInputTerminalOffset || terminalNumber >= (StatusInSMFParams.SofInputTerminalOffset + 16))
            {
                error = string.Format("The terminal number value '{0}' saved in safety configuration file for SMF&SOF status is not in the valid range", terminalNumber);
                throw new GsrException(GetType().Name, error);
            }

            numberOnUI = (byte)(terminalNumber - offset);

            return true;
        }
    }
}
