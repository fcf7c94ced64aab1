namespace RADrvWizardControls
{
    /// <summary>
    /// Text box for a bit-field parameter: the drive's engineering text of such a parameter is
    /// its bits, and an edit is checked and cached like any ParameterTextBox.
    /// </summary>
    public class ParameterBit : ParameterTextBox
    {
    }
}
