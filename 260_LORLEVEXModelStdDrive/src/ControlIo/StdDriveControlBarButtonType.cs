namespace LORLEVEX.Model.StdDrive.ControlIo
{
    /// <summary>
    /// The type of control bar button.  For easier XML manipulation.
    /// </summary>
    public enum StdDriveControlBarButtonType : byte
    {
        /// <summary>
        /// A standard button that is not a separator or does not latch.
        /// </summary>
        Standard = 0,

        /// <summary>
        /// A button that is a separator (is possibly disabled, but meant as an empty space
        /// instead of a button that can be pressed for some action).
        /// </summary>
        Separator,

        /// <summary>
        /// A button that can remain in an on state without needed to be pressed
        /// repeatedly.
        /// </summary>
        Latching,
    }
}
