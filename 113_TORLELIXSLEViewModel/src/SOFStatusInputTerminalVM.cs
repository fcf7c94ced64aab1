/*
 * Input terminal variant whose TerminalNumber maps to an SOF status terminal: reading gives the
 * selected item's number or null, and writing looks the terminal up in IOVM by SOFStatus source,
 * Input type and number, or clears the selection on null.
 */
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    /// <summary>
    /// Safety Output Function input terminal VM
    /// </summary>
    public class SOFStatusInputTerminalVM: InputTerminalVM
    {

        public SOFStatusInputTerminalVM(VMBase parent) : base(parent)
        {

        }

        public override byte? TerminalNumber
        {
            get 
            {
                if (SelectedItem == null)
                {
                    return null;
                }
                return SelectedItem.Number; 
            }
            set
            {
                if (value.HasValue)
                {
                    //here select SOF status terminal with Source = 5 and PinType = Input
                    SelectedItem = IOVM.FindTerminalByNumber(IOSource.SOFStatus, IOPinType.Input, value.Value);
                }
                else
                {
                    SelectedItem = null;
                }
            }
        }
    }
}
