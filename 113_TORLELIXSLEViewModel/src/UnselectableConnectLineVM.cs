/*
 * A connect line that always reports itself as not selectable and hides its context menu.
 */
namespace TORLELIX.SLE.ViewModel
{
    public class UnselectableConnectLineVM : ConnectLineVM
    {
        public UnselectableConnectLineVM(InputPinVM input, OutputPinVM output, float tunningPercent, VMBase parent)
            : base(input, output, tunningPercent, parent)
        {
            DisplayContextMenu = false;
        }

        /// <summary>
        /// Determine whether the connect line can be selected
        /// </summary>
        public override bool Selectable
        {
            get
            {
                return false;
            }
        }
    }
}
