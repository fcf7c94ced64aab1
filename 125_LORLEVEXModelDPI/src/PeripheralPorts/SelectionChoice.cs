namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    /// <summary>
    /// One choice of a selection list (user sets, access levels): the value sent to the device and
    /// the text shown for it.
    /// </summary>
    public class SelectionChoice
    {
        public ushort ChoiceValue { get; set; }

        public string ChoiceText { get; set; }

        public override string ToString()
        {
            return ChoiceText;
        }
    }
}
