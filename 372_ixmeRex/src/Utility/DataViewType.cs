namespace ixmeRex.Utility
{
    /// <summary>
    /// DataView shown in PLC Communications IP file
    /// </summary>
    public enum DataViewType
    {
        /// <summary>
        /// Members have no explicit values, so ModbusDataView is 0 and order sets each value.
        /// </summary>
        ModbusDataView,         // Modbus DataView 
        EnronDataView,       // Enron (custom1) DataView
    }
}
