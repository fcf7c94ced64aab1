namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Capsulate the ouptut pin information.
    /// </summary>
    public class IOInformation
    {

        /// <summary>
        /// Define class OutputPinInformation. 
        /// </summary>
        /// <param name="ioSource">the output pin's source.</param>
        /// <param name="number">the pin's number.</param>
        public IOInformation(IOSource ioSource, byte number)
        {
            // The values are fixed after construction, so to change a terminal you replace the
            // whole object through SetIOInformation.
            IOTerminalSource = ioSource;
            TerminalNumber = number;
        }

        /// <summary>
        /// Get or set the output terminal source.
        /// </summary>
        public IOSource IOTerminalSource { get; private set; }

        /// <summary>
        /// Get or set the terminal number.
        /// </summary>
        public byte TerminalNumber { get; private set; }
    }
}
