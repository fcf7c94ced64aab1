/*
 * Reports which embedded terminal type a mute-lamp output terminal is configured as. A chosen
 * output config item supplies its own type. Without one, the selected pin's type picks between the
 * external and regular mute-lamp types.
 */
namespace TORLELIX.SLE.ViewModel
{
    using GlobalRes = TORLELIX.SLE.Globalization.SafetyLogicEditorVMRes;
    using Interfaces;


    /// <summary>
    /// Similar to SMF Lamp output terminal, with mute lamp embedded terminal types
    /// </summary>
    public class MuteLampOutputTerminalVmV7 : OutputTerminalVM
    {
        #region Constructors and Destructor
        public MuteLampOutputTerminalVmV7(VMBase parent)
            : base(parent)
        { }
        #endregion

        #region properties
        public override EmbededTerminalType ConfiguredEmbeddedType
        {
            get
            {
                // In this fallback, SelectedItem is dereferenced, so it must not be null when no
                // output config item is chosen.
                if (null == this.SelectedOutputConfigItem)
                {
                    if (this.SelectedItem.Type == IOPinType.Output) //for External output
                    {
                        return EmbededTerminalType.Mute_Lamp_External_Output;
                    }

                    return EmbededTerminalType.Mute_Lamp_Regular_Output;
                }

                return this.SelectedOutputConfigItem.Type;
            }
        }
        #endregion        
    }
}
