/*
 * Input and output word counts configured for one numbered slot.
 */
namespace JALROTIX.PVcValidationLibrary
{
    public class SLCSlotConfigData
    {
        public int  m_SlotNumber;
        public int  m_InputWords;
        public int  m_OutputWords;

        
    }
}
